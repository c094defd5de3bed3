/*
 * Builds a detailed statement for one account. It reads the account's opening balance from
 * Balances as of the day before the period start, then queries the entries view, filtered by
 * period, currency, cost centre, cost unit and the account (or the accounts under its parents). It
 * then adds a "Start" row, sorts the rows and writes running balances into each entry, with a
 * closing "Final" row. ListFillData sets up the single query descriptor and has to run before
 * ListRefresh, PageCount or RowCount, which all read it. ListRefresh sets ActiveDatabase,
 * ViewName, AccountType and AccountCategory, and RecalculatesAccountStatement reads them. SortType
 * orders the rows: 0 for the start row, 1 for entries and 2 for the final row.
 */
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
    [ComVisible(true)]
    public class AccountStatementDetailed : IDisposable
    {
        /// <summary>
        /// Chooses the branch in RecalculatesAccountStatement. ListRefresh overwrites it from the
        /// balance row's "Type", and AddStartBalances sets it again.
        /// </summary>
        public AccountTypeENUM AccountType = AccountTypeENUM.Active;
        /// <summary>
        /// Assigned only when a balance row is found and its "Category" converts, so otherwise it
        /// keeps the value from an earlier call. Item switches ListRefresh to the stock view and
        /// turns on stock tracking.
        /// </summary>
        public AccountCategoryENUM AccountCategory;

        /// <summary>
        /// ListRefresh switches it between the plain and the stock view. ConstrucesEntriesWHERE
        /// uses it to qualify every column it filters on.
        /// </summary>
        public string ViewName = "ViewOA_AccountStatementDetailed";
        /// <summary>
        /// Used only for the IsTableReadable permission check, together with ViewName.
        /// </summary>
        public string TableName = "OA_Entries";
        /// <summary>
        /// Given to the query descriptor as its ID field, and to SynchronizeDataTableOneRecord as
        /// the key column.
        /// </summary>
        public string IDFieldName = "OA_EntriesID";

        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        private DataBase ActiveDatabase = new DataBase();
        private Balances MyBalances = new Balances();
        private Tools MyTools = new Tools();

        /// <summary>
        /// A one-element array, because ReadDataFromDatabase works on arrays of descriptors. Index
        /// 0 is the only query, and its paging results feed PageCount and RowCount.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// Receives the result of ReadDataFromDatabase at index 0, in step with
        /// MySaveDataToDatabaseForList.
        /// </summary>
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Holds the opening-balance row from Balances. ListRefresh reads its Type, Category,
        /// ParentIDs and OA_AccountsID, and AddStartBalances copies its amounts.
        /// </summary>
        private DataTable BalancesDatatable;

        /// <summary>
        /// Passed by ref to ReadDataFromDatabase for SQL Server reads; the next field plays the
        /// same part for Compact Edition. Both stay on the instance across reads.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        private DataTable ListDataTable;
        private int SELECT_TOP_RecordsCount;

        /// <summary>
        /// Standard dispose pattern: managed cleanup, then the finalizer call is suppressed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Drops the cached tables and disposes the helper objects created with this instance.
        /// ActiveDatabase and the data adapters are not disposed here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList = null;
                BalancesDatatable = null;
                MyDORVOTRO_Tools.Dispose();
                MyBalances.Dispose();
                MyTools.Dispose();
            }
        }

        /// <summary>
        /// Read from descriptor 0 after a read has filled it. Gives 0 when the array is empty, and
        /// needs ListFillData to have created the array.
        /// </summary>
        public int PageCount
        {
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
        /// Same source and rules as PageCount, returning the row count held in descriptor 0.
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
        /// Wrapper that starts a new table, stores it in the ListDataTable field and fills it
        /// through ListFillData. The SELECT_TOP_RecordsCount parameter hides the field of the same
        /// name. On failure the returned table is whatever ListRefresh left in it.
        /// </summary>
        public System.Data.DataTable GetDataTable(
            DataBase pActiveDataBase,
            DPCC pDPCC,
            string Account = "",
            int pExcludeOA_TransactionsID = 0,
            bool IncludeBalanceDateTransactions = false,
            int SELECT_TOP_RecordsCount = 0,
            int PageNumber = 0
            )
        {
            ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, pDPCC.Structure, Account, pExcludeOA_TransactionsID, IncludeBalanceDateTransactions, SELECT_TOP_RecordsCount, PageNumber);
            return ListDataTable;
        }

        /// <summary>
        /// Resets descriptor 0 (view, ID field, empty WHERE and ORDER BY, top count, page number),
        /// then builds and runs the query through ListRefresh. Its return value is ListRefresh's
        /// result.
        /// </summary>
        public bool ListFillData(
            DataBase pActiveDataBase,
            ref System.Data.DataTable ListDataTable,
            GalmeBex.DPCCstruct pDPCCstruct,
            string Account = "",
            int pExcludeOA_TransactionsID = 0,
            bool IncludeBalanceDateTransactions = false,
            int SELECT_TOP_RecordsCount = 0,
            int PageNumber = 0
            )
        {
            // Kept for later ListRefresh, MoveTransactionUp and MoveTransactionDown calls, which
            // all use this database.
            ActiveDatabase = pActiveDataBase;

            // Recreated on each call, so WHERE text or paging from an earlier query does not carry
            // over.
            MySaveDataToDatabaseForList = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].ORDERBY_String = "";
            MySaveDataToDatabaseForList[0].WHERE_String = "";
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            return ListRefresh(ref ListDataTable, Account, pDPCCstruct, pExcludeOA_TransactionsID, IncludeBalanceDateTransactions);
        }

        /// <summary>
        /// Can run again on its own after ListFillData, to reload with new filters. It returns
        /// false if the balance read or both data reads fail, and true otherwise. With an empty
        /// Account it returns an empty result without start or final rows. pForOneOA_TransactionsID
        /// narrows the statement to one transaction.
        /// </summary>
        public bool ListRefresh(
            ref System.Data.DataTable ListDataTable,
            string Account,
            GalmeBex.DPCCstruct pDPCCstruct,
            int pExcludeOA_TransactionsID = 0,
            bool IncludeBalanceDateTransactions = false,
            int pForOneOA_TransactionsID = 0
            )
        {
            // InitDPCCstruct gets the database's connections, transactions and timeout along with
            // pDPCCstruct by ref. It runs before the balance settings are derived from pDPCCstruct
            // below.
            MyDORVOTRO_Tools.InitDPCCstruct(
                    ref pDPCCstruct,
                    true,
                    ActiveDatabase.LicenseType,
                    ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection,
                    ActiveDatabase.oCeTrans,
                    ActiveDatabase.oTrans,
                    ActiveDatabase.CommandTimeout);

            // A new table on each call, so an earlier account's opening balance is not reused. It
            // stays empty when Account is empty.
            BalancesDatatable = new System.Data.DataTable();
            GalmeBex.DPCCstruct BalanceOni_DPCCstruct = pDPCCstruct;
            try
            {
                // The opening balance is taken on the day before the period starts: a period
                // starting on the first of a month reads the balance at the last day of the
                // previous month. AddDays throws when the start is DateTime.MinValue; the catch
                // then leaves Date unchanged.
                BalanceOni_DPCCstruct.Date = BalanceOni_DPCCstruct.DiapazonStartDate.AddDays(-1);
            }
            catch
            {
            }
            // The balance query asks for the single Date above rather than the period range, with
            // zero results included.
            BalanceOni_DPCCstruct.ShowDiapazon = false;
            BalanceOni_DPCCstruct.ShowDate = true;
            BalanceOni_DPCCstruct.ShowZeroResults = true;
            // Single quotes in Account are doubled so that the name stays inside the N'...'
            // literal. If the balance read fails, the method returns false before the entries are
            // queried, and ListDataTable is left as it was.
            if (MyDORVOTRO_Tools.GetStringValue(Account) != "")
            {
                if (!MyBalances.ListFillData(
                        ActiveDatabase,
                        ref BalancesDatatable,
                        BalanceOni_DPCCstruct,
                        0,
                        "WHERE [ViewBalances].[Account]=N'" + Account.Replace("'", "''") + "'",
                        "",
                        true
                        ))
                {
                    return false;
                }
            }

            // Will hold the account restriction, starting with "WHERE". It stays empty when no
            // balance row came back, and then the entries query is not limited by account.
            string w_ParentIDs = "";
            // Reset before reading "Type", so a missing row or a conversion that throws leaves the
            // account Active.
            AccountType = AccountTypeENUM.Active;

            // "1=2" never holds, so the read that follows returns no rows.
            if (MyDORVOTRO_Tools.GetStringValue(Account) == "")
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                if (BalancesDatatable.Rows.Count > 0)
                {
                    try
                    {
                        // Converts the row's Type text to an int and casts it to the enum. If that
                        // throws, the catch keeps Active.
                        AccountType = (AccountTypeENUM)MyDORVOTRO_Tools.GetIntValue(BalancesDatatable.Rows[0]["Type"].ToString());
                    }
                    catch
                    {
                    }

                    try
                    {
                        AccountCategory = (AccountCategoryENUM)MyDORVOTRO_Tools.GetIntValue(BalancesDatatable.Rows[0]["Category"].ToString());
                    }
                    catch
                    {
                    }
                }

                // The plain view is restored on every call, so an Item account from an earlier
                // call does not keep the stock view.
                ViewName = "ViewOA_AccountStatementDetailed";
                MySaveDataToDatabaseForList[0].TableName = ViewName;

                if (AccountCategory == AccountCategoryENUM.Item)
                {
                    ViewName = "ViewOA_AccountStatementDetailedStock";
                    MySaveDataToDatabaseForList[0].TableName = ViewName;
                }

                if (BalancesDatatable.Rows.Count > 0)
                {
                    // With a ParentIDs list, every account whose ParentID is in that list is
                    // included: "3,7" gives ParentID IN(3,7). Otherwise only this account's
                    // OA_AccountsID is included.
                    if (BalancesDatatable.Rows[0]["ParentIDs"].ToString().Trim() != "")
                    {
                        w_ParentIDs = "WHERE [" + ViewName + "].[OA_AccountsID] IN (SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [ParentID] IN(" + BalancesDatatable.Rows[0]["ParentIDs"].ToString() + "))";
                    }
                    else
                    {
                        w_ParentIDs = "WHERE [" + ViewName + "].[OA_AccountsID]=" + BalancesDatatable.Rows[0]["OA_AccountsID"].ToString() + " ";
                    }

                    // ANDed after the account restriction so that only that transaction's entries
                    // are read.
                    if (pForOneOA_TransactionsID != 0)
                    {
                        w_ParentIDs = w_ParentIDs + " AND [" + ViewName + "].[OA_TransactionsID]=" + pForOneOA_TransactionsID.ToString() + " ";
                    }
                }

                MySaveDataToDatabaseForList[0].ORDERBY_String = "";

                // Without read permission the query gets "1=2" and returns no rows, and no error
                // is added.
                if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
                {
                    MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                }
                else
                {
                    // The period start is checked against the configured start date. On failure an
                    // error is added that names both dates, and the query is blanked with "1=2".
                    Tools w = new Tools();
                    if (!w.CheckStartDate(ActiveDatabase, pDPCCstruct.DiapazonStartDate))
                    {
                        ActiveDatabase.ErrorAdd(51123, "", "<T>Period start date</T> <d>" + pDPCCstruct.DiapazonStartDate + "</d>\n" +
                                                                                  "<T>Start date</T> <d>" + w.GetStartDate(ActiveDatabase) + "</d>\n\n" +
                                                                                  "<T>See [Start date] in menu: [Tasks] - [Accounting] - [Parameters] - [Start balances] - [Start balances by chart of accounts]</T>"
                            , MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error
                            , Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                        MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                    }
                    else
                    {
                        // Cleared so that the test further down can tell whether the Compact
                        // Edition join form was built.
                        MySaveDataToDatabaseForList[0].SQL_SELECT_String = "";

                        MySaveDataToDatabaseForList[0].WHERE_String = "";
                        // On Compact Edition with a parent list, the IN subquery is replaced by a
                        // full SELECT. It joins the view text, filtered by period and permissions,
                        // to the list of child accounts. w_ParentIDs is cleared so that the inner
                        // WHERE carries only the period and dimension filters.
                        if (ActiveDatabase.isDBCompactEdition)
                        {
                            if (BalancesDatatable.Rows.Count > 0 && BalancesDatatable.Rows[0]["ParentIDs"].ToString().Trim() != "")
                            {
                                w_ParentIDs = "";
                                // The text from GetViewDescription is used as the inner query
                                // body. WHERE_String is still "" when it is passed to
                                // GetViewPermission here.
                                MySaveDataToDatabaseForList[0].SQL_SELECT_String = "SELECT * FROM (" + MyDORVOTRO_Tools.GetViewDescription(ViewName, 0, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout) + ConstrucesEntriesWHERE(pDPCCstruct, w_ParentIDs, pExcludeOA_TransactionsID, IncludeBalanceDateTransactions) + ActiveDatabase.GetViewPermission(ViewName, MySaveDataToDatabaseForList[0].WHERE_String) + ") AS [E1]  JOIN (SELECT [OA_AccountsID] AS [OA_AccountsID2] FROM [OA_Accounts] WHERE [ParentID] IN(" + BalancesDatatable.Rows[0]["ParentIDs"].ToString() + ")) AS [E2] ON [E1].[OA_AccountsID]=[E2].[OA_AccountsID2]";
                            }
                        }

                        // In every other case the account restriction is merged into the period
                        // and dimension WHERE, and GetViewPermission then applies its rules to
                        // that text.
                        if (MySaveDataToDatabaseForList[0].SQL_SELECT_String == "")
                        {
                            MySaveDataToDatabaseForList[0].WHERE_String = ConstrucesEntriesWHERE(pDPCCstruct, w_ParentIDs, pExcludeOA_TransactionsID, IncludeBalanceDateTransactions);
                            MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, MySaveDataToDatabaseForList[0].WHERE_String);
                        }
                    }
                    // Disposed after both start-date outcomes, once the WHERE is built.
                    w.Dispose();
                    w = null;
                }
            }

            // On failure the error is recorded and the query is run again with "1=2", so that the
            // caller still gets a table with no rows. The method still returns false. If that
            // second read also fails, ListDataTable keeps its earlier value.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");

                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";

                if (MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                    ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                return false;
            }

            // The raw rows from the view, before the start row, sorting and running balances.
            ListDataTable = WorkingDataTableForList[0];

            // An empty account returns the raw (empty) result as it is, without start or final
            // rows.
            if (string.IsNullOrEmpty(Account))
            {
                return true;
            }

            // The order matters: SetZeroBalancesAndSortType marks every existing row with SortType
            // 1 and zero balances. AddStartBalances must come after it, or its start row would be
            // zeroed as well.
            SetZeroBalancesAndSortType(ref ListDataTable);
            AddStartBalances(ref ListDataTable, BalancesDatatable);

            // The table is empty only when there are no entries and no balance row.
            // RecalculatesAccountStatement reads Rows[0], so it is skipped here, and no Final row
            // is added.
            if (ListDataTable.Rows.Count == 0)
            {
                return true; ;
            }

            // Sorts by SortType, then date, then transaction ID: the start row (0) first, entries
            // in date order with ties broken by ID. ToTable makes a new table in that order,
            // because the recalculation walks Rows by index.
            DataView DW = ListDataTable.DefaultView;
            DW.Sort = "SortType,[Transaction date],[OA_TransactionsID]";
            ListDataTable = DW.ToTable();
            RecalculatesAccountStatement(ref ListDataTable);
            return true;
        }

        /// <summary>
        /// Clears the balance columns that come from the view, so that every running balance is
        /// computed in RecalculatesAccountStatement. It also marks each row as an entry (SortType
        /// 1). Unlike ClearBalanceFileds, it zeroes Stock balance too.
        /// </summary>
        private void SetZeroBalancesAndSortType(ref System.Data.DataTable ListDataTable)
        {
            foreach (DataRow DR in ListDataTable.Rows)
            {
                DR["Debit balance"] = 0;
                DR["Credit balance"] = 0;
                DR["Debit equivalent balance"] = 0;
                DR["Credit equivalent balance"] = 0;
                DR["Debit equivalent2 balance"] = 0;
                DR["Credit equivalent2 balance"] = 0;
                DR["Stock balance"] = 0;
                DR["SortType"] = 1;
            }
        }

        /// <summary>
        /// Appends one start row built from the balance row. The source columns "Debit equivalent"
        /// and the rest map to the "... balance" columns here. Type 1 makes the account Passive and
        /// any other value Active; this overrides the enum cast in ListRefresh, so a Type of 2 ends
        /// up Active. The row is added last, and the sort moves it to the front through SortType 0.
        /// </summary>
        private void AddStartBalances(ref System.Data.DataTable ListDataTable, System.Data.DataTable BalancesDatatable)
        {
            if (BalancesDatatable.Rows.Count > 0)
            {
                AccountType = AccountTypeENUM.Active;
                if (MyDORVOTRO_Tools.GetIntValue(BalancesDatatable.Rows[0]["Type"].ToString()) == 1)
                {
                    AccountType = AccountTypeENUM.Passive;
                }
                DataRow SB = ListDataTable.NewRow();
                SB["Debit balance"] = BalancesDatatable.Rows[0]["Debit balance"];
                SB["Credit balance"] = BalancesDatatable.Rows[0]["Credit balance"];
                SB["Debit equivalent balance"] = BalancesDatatable.Rows[0]["Debit equivalent"];
                SB["Credit equivalent balance"] = BalancesDatatable.Rows[0]["Credit equivalent"];
                SB["Debit equivalent2 balance"] = BalancesDatatable.Rows[0]["Debit equivalent2"];
                SB["Credit equivalent2 balance"] = BalancesDatatable.Rows[0]["Credit equivalent2"];
                SB["Stock balance"] = BalancesDatatable.Rows[0]["Stock balance"];
                SB["Correspondent account"] = "Start";
                SB["SortType"] = 0;
                SB["Main entry"] = false;
                SB["Delay"] = false;
                SB["Documental confirm"] = false;
                ListDataTable.Rows.Add(SB);
            }
        }

        /// <summary>
        /// Zeroes the six money balance columns, so that only the side written afterwards (debit or
        /// credit) holds the running value. Stock balance is written directly and is not cleared.
        /// </summary>
        private void ClearBalanceFileds(DataRow DR)
        {
            DR["Debit balance"] = 0;
            DR["Credit balance"] = 0;
            DR["Debit equivalent balance"] = 0;
            DR["Credit equivalent balance"] = 0;
            DR["Debit equivalent2 balance"] = 0;
            DR["Credit equivalent2 balance"] = 0;
        }

        /// <summary>
        /// First drops a Final row from an earlier run, so that it is not counted as an entry. It
        /// needs a non-empty table whose row 0 is the opening balance. It then walks the entries
        /// and writes running balances, adds up debit and credit turnover, and appends a new Final
        /// row. Rows with Delay "True" are shown, but they change neither the balances nor the
        /// totals.
        /// </summary>
        public void RecalculatesAccountStatement(ref System.Data.DataTable ListDataTable)
        {
            RemoveFinalRow(ref ListDataTable);
            DataRow NewRow;

            double DebitBalance = 0,
                    DebitEquivalentBalance = 0,
                    DebitEquivalent2Balance = 0,
                    DebitAmount = 0,
                    DebitEquivalent = 0,
                    DebitEquivalent2 = 0,
                    CreditAmount = 0,
                    CreditEquivalent = 0,
                    CreditEquivalent2 = 0,
                    StockBalance = 0,
                    DebitStock = 0,
                    CreditStock = 0,
                    AmountEntry = 0,
                    EquivalentEntry = 0,
                    Equivalent2Entry = 0,
                    StockEntry = 0;

            // After the sort in ListRefresh, row 0 is the start row, and the loops below skip it.
            DataRow SB = ListDataTable.Rows[0];
            if (AccountType == AccountTypeENUM.Active)
            {
                // Active accounts keep balance as debit minus credit: a start of Debit 500 and
                // Credit 200 gives 300.
                DebitBalance = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(SB["Debit balance"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(SB["Credit balance"].ToString(), 8), 8);
                DebitEquivalentBalance = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(SB["Debit equivalent balance"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(SB["Credit equivalent balance"].ToString(), 8), 8);
                DebitEquivalent2Balance = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(SB["Debit equivalent2 balance"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(SB["Credit equivalent2 balance"].ToString(), 8), 8);
                // Stock is tracked only for Item accounts. For others it stays 0, and the column
                // keeps the zero set earlier.
                if (AccountCategory == AccountCategoryENUM.Item)
                {
                    StockBalance = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(SB["Stock balance"].ToString(), 8), 8);
                }
                // Starts at 1 so that the start row is not counted as an entry.
                for (int i = 1; i < ListDataTable.Rows.Count; i++)
                {
                    DataRow Entry = ListDataTable.Rows[i];
                    // Signed net amounts for each entry. They are computed for delayed rows too,
                    // because the unit cost below uses them.
                    AmountEntry = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Entry["Debit amount"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(Entry["Credit amount"].ToString(), 8), 8);
                    EquivalentEntry = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Entry["Debit equivalent"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(Entry["Credit equivalent"].ToString(), 8), 8);
                    Equivalent2Entry = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Entry["Debit equivalent2"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(Entry["Credit equivalent2"].ToString(), 8), 8);
                    StockEntry = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Entry["Debit stock"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(Entry["Credit stock"].ToString(), 8), 8);
                    // A bool column's ToString gives "True", so delayed entries leave the running
                    // balances unchanged.
                    if (Entry["Delay"].ToString() != "True")
                    {
                        DebitBalance = Math.Round(DebitBalance + AmountEntry, 8);
                        DebitEquivalentBalance = Math.Round(DebitEquivalentBalance + EquivalentEntry, 8);
                        DebitEquivalent2Balance = Math.Round(DebitEquivalent2Balance + Equivalent2Entry, 8);
                        if (AccountCategory == AccountCategoryENUM.Item)
                        {
                            StockBalance = Math.Round(StockBalance + StockEntry, 8);
                        }
                    }
                    // The sign picks the column. If the running balance is 300 and an entry
                    // credits 450, the result is −150, written as Credit balance 150 with Debit
                    // balance 0. A balance of exactly zero goes to Credit balance as 0.
                    ClearBalanceFileds(Entry);
                    if (DebitBalance > 0)
                    {
                        Entry["Debit balance"] = DebitBalance;
                    }
                    else
                    {
                        Entry["Credit balance"] = -DebitBalance;
                    }

                    if (DebitEquivalentBalance > 0)
                    {
                        Entry["Debit equivalent balance"] = DebitEquivalentBalance;
                    }
                    else
                    {
                        Entry["Credit equivalent balance"] = -DebitEquivalentBalance;
                    }

                    if (DebitEquivalent2Balance > 0)
                    {
                        Entry["Debit equivalent2 balance"] = DebitEquivalent2Balance;
                    }
                    else
                    {
                        Entry["Credit equivalent2 balance"] = -DebitEquivalent2Balance;
                    }

                    if (AccountCategory == AccountCategoryENUM.Item)
                    {
                        Entry["Stock balance"] = StockBalance;
                    }

                    // Amount per unit moved: a debit of 120 for 4 units gives 30. When StockEntry
                    // is 0 the costs are set to 0, which avoids a double division that would give
                    // infinity or NaN.
                    if (StockEntry == 0)
                    {
                        Entry["Unit cost"] = 0;
                        Entry["Unit cost by equivalent"] = 0;
                        Entry["Unit cost by equivalent2"] = 0;
                    }
                    else
                    {
                        Entry["Unit cost"] = AmountEntry / StockEntry;
                        Entry["Unit cost by equivalent"] = EquivalentEntry / StockEntry;
                        Entry["Unit cost by equivalent2"] = Equivalent2Entry / StockEntry;
                    }

                    // Turnover adds up each side on its own, leaving out delayed entries and the
                    // start row. The Final row shows these totals.
                    if (Entry["Delay"].ToString() != "True")
                    {
                        DebitAmount = DebitAmount + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Entry["Debit amount"].ToString(), 8), 8);
                        DebitEquivalent = DebitEquivalent + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Entry["Debit equivalent"].ToString(), 8), 8);
                        DebitEquivalent2 = DebitEquivalent2 + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Entry["Debit equivalent2"].ToString(), 8), 8);
                        DebitStock = DebitStock + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Entry["Debit stock"].ToString(), 8), 8);

                        CreditAmount = CreditAmount + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Entry["Credit amount"].ToString(), 8), 8);
                        CreditEquivalent = CreditEquivalent + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Entry["Credit equivalent"].ToString(), 8), 8);
                        CreditEquivalent2 = CreditEquivalent2 + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Entry["Credit equivalent2"].ToString(), 8), 8);
                        CreditStock = CreditStock + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Entry["Credit stock"].ToString(), 8), 8);
                    }

                }

                // The closing row uses the same sign rule as the entries, applied to the last
                // running balance, and carries the turnover totals.
                NewRow = ListDataTable.NewRow();
                if (DebitBalance > 0)
                {
                    NewRow["Debit balance"] = DebitBalance;
                }
                else
                {
                    NewRow["Credit balance"] = -DebitBalance;
                }

                if (DebitEquivalentBalance > 0)
                {
                    NewRow["Debit equivalent balance"] = DebitEquivalentBalance;
                }
                else
                {
                    NewRow["Credit equivalent balance"] = -DebitEquivalentBalance;
                }

                if (DebitEquivalent2Balance > 0)
                {
                    NewRow["Debit equivalent2 balance"] = DebitEquivalent2Balance;
                }
                else
                {
                    NewRow["Credit equivalent2 balance"] = -DebitEquivalent2Balance;
                }

                if (AccountCategory == AccountCategoryENUM.Item)
                {
                    NewRow["Stock balance"] = StockBalance;
                }

                NewRow["Debit amount"] = DebitAmount;
                NewRow["Debit equivalent"] = DebitEquivalent;
                NewRow["Debit equivalent2"] = DebitEquivalent2;
                NewRow["Debit stock"] = DebitStock;

                NewRow["Credit amount"] = CreditAmount;
                NewRow["Credit equivalent"] = CreditEquivalent;
                NewRow["Credit equivalent2"] = CreditEquivalent2;
                NewRow["Credit stock"] = CreditStock;
            }
            else
            {
                // Passive accounts keep balance as credit minus debit; the variables keep their
                // Debit names. A start of Credit 800 and Debit 300 gives 500, which is shown as
                // Credit balance. This branch tracks no stock and sets no unit cost.
                DebitBalance = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(SB["Credit balance"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(SB["Debit balance"].ToString(), 8), 8);
                DebitEquivalentBalance = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(SB["Credit equivalent balance"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(SB["Debit equivalent balance"].ToString(), 8), 8);
                DebitEquivalent2Balance = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(SB["Credit equivalent2 balance"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(SB["Debit equivalent2 balance"].ToString(), 8), 8);

                // Same walk as the Active branch, from row 1, with the signs turned around.
                for (int i = 1; i < ListDataTable.Rows.Count; i++)
                {
                    DataRow Entry = ListDataTable.Rows[i];
                    if (Entry["Delay"].ToString() != "True")
                    {
                        DebitBalance = Math.Round(DebitBalance + MyDORVOTRO_Tools.GetDoubleValue(Entry["Credit amount"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(Entry["Debit amount"].ToString(), 8), 8);
                        DebitEquivalentBalance = Math.Round(DebitEquivalentBalance + MyDORVOTRO_Tools.GetDoubleValue(Entry["Credit equivalent"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(Entry["Debit equivalent"].ToString(), 8), 8);
                        DebitEquivalent2Balance = Math.Round(DebitEquivalent2Balance + MyDORVOTRO_Tools.GetDoubleValue(Entry["Credit equivalent2"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(Entry["Debit equivalent2"].ToString(), 8), 8);
                    }
                    ClearBalanceFileds(Entry);
                    // A positive credit-based balance goes to the credit column; zero or below
                    // goes to the debit column as a positive amount.
                    if (DebitBalance > 0)
                    {
                        Entry["Credit balance"] = DebitBalance;
                    }
                    else
                    {
                        Entry["Debit balance"] = -DebitBalance;
                    }

                    if (DebitEquivalentBalance > 0)
                    {
                        Entry["Credit equivalent balance"] = DebitEquivalentBalance;
                    }
                    else
                    {
                        Entry["Debit equivalent balance"] = -DebitEquivalentBalance;
                    }

                    if (DebitEquivalent2Balance > 0)
                    {
                        Entry["Credit equivalent2 balance"] = DebitEquivalent2Balance;
                    }
                    else
                    {
                        Entry["Debit equivalent2 balance"] = -DebitEquivalent2Balance;
                    }

                    // Turnover totals are gathered exactly as in the Active branch.
                    if (Entry["Delay"].ToString() != "True")
                    {
                        DebitAmount = DebitAmount + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Entry["Debit amount"].ToString(), 8), 8);
                        DebitEquivalent = DebitEquivalent + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Entry["Debit equivalent"].ToString(), 8), 8);
                        DebitEquivalent2 = DebitEquivalent2 + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Entry["Debit equivalent2"].ToString(), 8), 8);
                        DebitStock = DebitStock + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Entry["Debit stock"].ToString(), 8), 8);

                        CreditAmount = CreditAmount + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Entry["Credit amount"].ToString(), 8), 8);
                        CreditEquivalent = CreditEquivalent + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Entry["Credit equivalent"].ToString(), 8), 8);
                        CreditEquivalent2 = CreditEquivalent2 + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Entry["Credit equivalent2"].ToString(), 8), 8);
                        CreditStock = CreditStock + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Entry["Credit stock"].ToString(), 8), 8);
                    }

                }

                // The closing row mirrors the Active branch, with debit and credit sides swapped.
                NewRow = ListDataTable.NewRow();
                if (DebitBalance > 0)
                {
                    NewRow["Credit balance"] = DebitBalance;
                }
                else
                {
                    NewRow["Debit balance"] = -DebitBalance;
                }

                if (DebitEquivalentBalance > 0)
                {
                    NewRow["Credit equivalent balance"] = DebitEquivalentBalance;
                }
                else
                {
                    NewRow["Debit equivalent balance"] = -DebitEquivalentBalance;
                }

                if (DebitEquivalent2Balance > 0)
                {
                    NewRow["Credit equivalent2 balance"] = DebitEquivalent2Balance;
                }
                else
                {
                    NewRow["Debit equivalent2 balance"] = -DebitEquivalent2Balance;
                }

                NewRow["Debit amount"] = DebitAmount;
                NewRow["Debit equivalent"] = DebitEquivalent;
                NewRow["Debit equivalent2"] = DebitEquivalent2;
                NewRow["Debit stock"] = DebitStock;

                NewRow["Credit amount"] = CreditAmount;
                NewRow["Credit equivalent"] = CreditEquivalent;
                NewRow["Credit equivalent2"] = CreditEquivalent2;
                NewRow["Credit stock"] = CreditStock;
            }

            // SortType 2 lets RemoveFinalRow find this row on the next recalculation. Because the
            // row is added last, it stays after all entries.
            NewRow["Main entry"] = false;
            NewRow["Correspondent account"] = "Final";
            NewRow["Delay"] = false;
            NewRow["Documental confirm"] = false;
            NewRow["SortType"] = 2;
            ListDataTable.Rows.Add(NewRow);
        }

        /// <summary>
        /// Removes the last row only when its SortType is 2, so a table without a Final row is left
        /// as it is. AcceptChanges is needed because Delete on a row that is not newly added only
        /// marks it deleted: it would stay in Rows, and reading its fields would throw.
        /// </summary>
        private void RemoveFinalRow(ref System.Data.DataTable ListDataTable)
        {
            if (ListDataTable.Rows.Count == 0)
            {
                return;
            }

            if (MyDORVOTRO_Tools.GetIntValue(ListDataTable.Rows[ListDataTable.Rows.Count - 1]["SortType"].ToString()) == 2)
            {
                ListDataTable.Rows[ListDataTable.Rows.Count - 1].Delete();
                ListDataTable.AcceptChanges();
            }
        }

        /// <summary>
        /// Reloads the row whose key is ID_Values from the given view into ListDataTable, using the
        /// connections and transactions of the database passed in. The ActiveDatabase and ViewName
        /// parameters hide the fields of the same names.
        /// </summary>
        public void ListSynchronizeOneRecord(
            DataBase ActiveDatabase
            , System.Data.DataTable ListDataTable
            , string ViewName
            , string ID_FieldName
            , int ID_Values)
        {
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values
                , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// When ShowDiapazon is false, CurretWHERE comes back unchanged. Otherwise it builds a
        /// WHERE on the transaction date, adds currency, cost centre and cost unit filters, and
        /// ANDs in CurretWHERE. The end date is exclusive unless one of the options below changes
        /// it.
        /// </summary>
        private string ConstrucesEntriesWHERE(
            GalmeBex.DPCCstruct pDPCCstruct,
            string CurretWHERE = "",
            int pExcludeOA_TransactionsID = 0,
            bool IncludeBalanceDateTransactions = false
            )
        {
            string w = "";
            if (pDPCCstruct.ShowDiapazon)
            {
                DateTime w_DiapazonEndDate;
                // The end date is cut to midnight and moved one day on, so "<" takes in the whole
                // end day: an end of 15:30 on a given day becomes 00:00 on the next day.
                if (IncludeBalanceDateTransactions)
                {
                    DateTime DT = new DateTime(pDPCCstruct.DiapazonEndDate.Year, pDPCCstruct.DiapazonEndDate.Month, pDPCCstruct.DiapazonEndDate.Day);
                    w_DiapazonEndDate = DT.AddDays(1);
                    w = "WHERE [" + ViewName + "].[Transaction date]>=" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition) + " AND [" +
                        ViewName + "].[Transaction date]<" + MyDORVOTRO_Tools.SQLDateTime(w_DiapazonEndDate, ActiveDatabase.isDBCompactEdition);
                }
                else
                {
                    // Also keeps transactions dated exactly at the end date whose ID is below the
                    // excluded one: with 120, IDs under 120 on that date are kept, and 120 and
                    // above are left out.
                    if (pExcludeOA_TransactionsID != 0)
                    {
                        w = "WHERE (([" + ViewName + "].[Transaction date]>=" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition) + " AND [" +
                            ViewName + "].[Transaction date]<" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition) + ") OR" +
                            " ([" + ViewName + "].[Transaction date]=" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition) +
                            " AND [" + ViewName + "].[OA_TransactionsID]<" + pExcludeOA_TransactionsID.ToString() + "))";
                    }
                    else
                    {
                        w = "WHERE [" + ViewName + "].[Transaction date]>=" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition) + " AND [" +
                            ViewName + "].[Transaction date]<" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition);
                    }
                }

                // The currency filter is skipped for "", "0" and "-1" and compares with "=". Cost
                // centres and cost units use IN lists. All three lists go through ToIntegerList
                // first.
                w = w + (MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "" && MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "0" && MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "-1" ? " AND [" + ViewName + "].[OA_CurrenciesID] =" + ToIntegerList(MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs)) : "") +
                         (MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "" ? " AND [" + ViewName + "].[OA_CostCentreID] IN (" + ToIntegerList(MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostCentreIDs)) + ")" : "") +
                         (MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostUnitIDs) != "" ? " AND [" + ViewName + "].[OA_CostUnitID] IN (" + ToIntegerList(MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostUnitIDs)) + ")" : "");

                // CurretWHERE is ANDed in inside parentheses. A leading "WHERE " is stripped, in
                // any case, and only when the text is longer than 6 characters: "WHERE [V].[A]=5"
                // becomes " AND ([V].[A]=5)".
                if (CurretWHERE.Trim() != "")
                {
                    bool HasWhere = false;
                    if (CurretWHERE.Trim().Length > 6)
                    {
                        if (CurretWHERE.Trim().Substring(0, 6).ToUpper() == "WHERE ")
                        {
                            HasWhere = true;
                        }
                    }

                    if (HasWhere)
                    {
                        w = w + " AND (" + CurretWHERE.Trim().Substring(6) + ")";
                    }
                    else
                    {
                        w = w + " AND (" + CurretWHERE.Trim() + ")";
                    }
                }
            }
            else
            {
                w = CurretWHERE;
            }
            return w;
        }

        /// <summary>
        /// Turns a comma-separated ID list into plain invariant integers: " 4, 12" becomes "4,12".
        /// If any part fails to parse, including an empty one as in "1,,2", the whole result is
        /// "NULL". "IN (NULL)" then matches no row.
        /// </summary>
        private string ToIntegerList(string IDs)
        {
            string[] Parts = IDs.Split(',');
            for (int i = 0; i < Parts.Length; i++)
            {
                long Value;
                if (!long.TryParse(Parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out Value))
                {
                    return "NULL";
                }
                Parts[i] = Value.ToString(CultureInfo.InvariantCulture);
            }
            return string.Join(",", Parts);
        }

        /// <summary>
        /// Passed to Tools along with the database set by the last ListFillData call.
        /// </summary>
        public bool MoveTransactionUp(
            System.Data.DataTable ListDataTable,
            int CurrenctIndex,
            ref string WarningText
            )
        {
            return MyTools.MoveTransactionUp(ActiveDatabase, ListDataTable, CurrenctIndex, ref WarningText);
        }

        /// <summary>
        /// Same pattern as MoveTransactionUp, in the other direction.
        /// </summary>
        public bool MoveTransactionDown(
            System.Data.DataTable ListDataTable,
            int CurrenctIndex,
            ref string WarningText
            )
        {
            return MyTools.MoveTransactionDown(ActiveDatabase, ListDataTable, CurrenctIndex, ref WarningText);
        }
    }
}
