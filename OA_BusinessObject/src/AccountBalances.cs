/*
 * Produces a balance listing for leaf accounts as of the date in a DPCCstruct. It reads an account
 * view, sums the entries per account, cost centre, cost unit and currency, and writes those sums
 * back into the view rows. ListFillData sets up five read slots. ListRefresh then runs PreAction
 * to load the first row's item and unit conversion, builds the entries SQL and reads all slots in
 * one call. FillBalancesByID splits each account into one row per entry group, and
 * RemoveZeroResults drops rows without a result. Shared fields carry the database, the read slots,
 * the unit settings and the name-lookup caches between these steps, so a refresh must go through
 * ListFillData first.
 */
using System;
using System.Data;
using GalmeBex;

namespace OA_BusinessObject
{
    //BO_BusinessObject
    //Description: BusinessObject for view AccountBalances
    //Created by ORIS_BO_Generator v2.1.0.1⚡ on 2015.05.18. 13:17.

    ///	<summary>
    /// This object created to work with account balance data in Actual period.
    /// Column names:
    ///		ID Account
    ///		Account,
    ///		Name,
    ///     Opening balance di
    ///     Opening balance cr
    ///     Opening equivalent di
    ///     Opening equivalent cr
    ///     Opening equivalent2 di
    ///     Opening equivalent2 cr
    ///     Op. balance
    ///     Op. equivalent
    ///     Op. equivalent2
	///		Debit balance,
	///		Credit balance,
	///		Debit equivalent,
	///		Credit equivalent,
	///		Debit equivalent2,
	///		Credit equivalent2,
    ///     Balance
    ///     Equivalent
    ///     Equivalent2,
	///		Stock balance,
	///		Is checked
    ///     Unit cost
    ///     Unit cost by equivalent
    ///     Unit cost by equivalent2
    ///     HasResult
	///</summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class AccountBalances : IDisposable
	{
        /// <summary>
        /// Helper used for every database read, rollback, value parse and row lookup in this class;
        /// it is disposed in Dispose.
        /// </summary>
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();

        private DataTable Entries = new DataTable();
        
        /// <summary>
        /// Name lists for cost centres, cost units and currencies. ListRefresh replaces them with
        /// the tables read in slots 2 to 4, and the Get methods below search them by ID.
        /// </summary>
        private DataTable CostCentres = new DataTable();
        private DataTable CostUnits = new DataTable();
        private DataTable Currencies = new DataTable();

        /// <summary>
        /// Grouped entry sums from slot 1 of the last refresh, one row per account, cost centre,
        /// cost unit and currency; FillBalancesByID selects from it by account ID.
        /// </summary>
        public DataTable EntriesForBalance = new DataTable();

        /// <summary>
        /// View read for the account list. It is also used in the entries subquery and, on Compact
        /// Edition, as the key for fetching the view's SQL text from OA_Views.
        /// </summary>
        public string ViewName = "ViewAccountBalances";
        public string TableName = "OA_Accounts";
        public string IDFieldName = "OA_AccountsID";

        /// <summary>
        /// Set by ListFillData; every later step reads its connections, transactions, timeout and
        /// license type.
        /// </summary>
        private DataBase ActiveDatabase;
        private bool IsExternalDBTransaction;

        /// <summary>
        /// Five read slots and their result tables, index for index: the settings of slot i fill
        /// WorkingDataTableForList[i] when ReadDataFromDatabase runs.
        /// </summary>
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;

        /// <summary>
        /// Two-slot pair for PreAction's one-row header read; only slot 0 is configured.
        /// </summary>
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForPreList;
        private DataTable[] WorkingDataTableForPreList;

        /// <summary>
        /// Both adapters are passed by reference to each read, so they are kept on the object
        /// between calls.
        /// </summary>
        private System.Data.SqlClient.SqlDataAdapter DBSqlDataAdapter;              //Az SQL adaptere. Ezt el kell tárolni a widgetben
        private System.Data.SqlServerCe.SqlCeDataAdapter DBCeSqlCeDataAdapter;      //A CE adaptere. Ezt el kell tárolni a widgetben

        /// <summary>
        /// Unit list of the item found by PreAction. It is replaced by the item's own view on a
        /// successful load and cleared only when the header read finds a row.
        /// </summary>
        public DataTable ItemUnitsView = new DataTable();
        private Item MyItem = new Item();
        public string SaleUnit = "";
        public string StockUnit = "";
        /// <summary>
        /// Sale-unit ID, stock divisor and double-unit flag of that item. PreAction resets them to
        /// 0, 1 and false before each load so that values from an earlier call do not carry into
        /// the next report.
        /// </summary>
        private int OA_StockUnitsID_SaleUnit;
        private double StockRegisterRate = 1;
        bool HasDoubleRegisterUnit;

        #region Közös segéd ok
        //Őket minden alkalommal frissíteni kell
        private string lCostCentre = "";
        private string lCostUnit = "";
        private string lCurrency = "";
        /// <summary>
        /// Last looked-up ID for each name list, paired with the name fields above, so a repeated
        /// ID skips the search.
        /// </summary>
        private string lOA_CostCentreID = "";
        private string lOA_CostUnitID = "";
        private string lOA_CurrenciesID = "";
        private string AllCombineParenIDs;
        #endregion


        #region //Destructor

        /// <summary>
        /// Clean up any resources being used.
        /// This scheme here is from "BEST PRACTICE"
        /// This will be IDENTICAL for every managed object
        /// </summary>
        /// <filterpriority>2</filterpriority>
        public void Dispose()
        {
            // Call our other cleanup function passing the "true" flag telling
            // it that we are calling it explicitly as opposed to via the finalizable route
            Dispose(true);

            // Tell the garbage collector that we need not run our finalizer method (which we don't have)
            // this will save some garbage collection time for us (which should be done on a clean up
            // like this anyway since this clean-up is EXPLICIT)

            GC.SuppressFinalize(this);
        }

        /// called for explicit clean up also (since param flag = true)
        /// would be called with flags = false through the
        /// finalizable route (as was created with the constructor)
        protected virtual void Dispose(bool disposing)
        {
            // Only managed objects are released. After a refresh, the name-list fields hold the
            // tables ListRefresh read, so those result tables are disposed through them.
            if (disposing)
            {
                // The arrays and the public entries table are dropped rather than disposed.
                WorkingDataTableForList = null;
                WorkingDataTableForPreList = null;
                EntriesForBalance = null;
                MyORIS_Tools.Dispose();
                Entries.Dispose();
                CostCentres.Dispose();
                CostUnits.Dispose();
                Currencies.Dispose();
                MyItem.Dispose();
            } // managed resources
        }

        #endregion //Destructor

        #region //public values

        /// <summary>
        /// Paging figure for slot 0, the account-list read of the last ListFillData call; an empty
        /// slot array gives 0.
        /// </summary>
        public int PageCount
        {
          get
          {
            if (MySaveDataToDatabaseForList.Length > 0)
            {
              return MySaveDataToDatabaseForList[0].PageCount;
            }

            return 0;
          }
        }

        /// <summary>
        /// Row count reported by the helper for slot 0, read the same way as PageCount.
        /// </summary>
        public int RowCount
        {
          get
          {
            if (MySaveDataToDatabaseForList.Length > 0)
            {
              return MySaveDataToDatabaseForList[0].RowCount;
            }

            return 0;
          }
        }

        #endregion //public values

        #region //ListKészítő

        /// <summary>
        /// Forwards its arguments to ListFillData in that method's order, moving ReportType ahead
        /// of the exclusion ID and taking the structure from pDPCC. The success flag is discarded.
        /// A caller therefore gets whatever table ListRefresh assigned, which after a failure may
        /// be empty or still hold unprocessed view rows.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, int pExcludeOA_TransactionsID = 0, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool IgnoreCheckStartDate = false,
          bool IncludeBalanceDateTransactions = false, int ReportType = 0, bool ShowResultsInSaleUnit = false, int PageNumber = 0, string ShowResultsInUnit = "")
        {
          DataTable dates = new DataTable();
          ListFillData(pActiveDataBase, ref dates, pDPCC.Structure, ReportType, pExcludeOA_TransactionsID, SELECT_TOP_RecordsCount, Filter_String, SORT_String, IgnoreCheckStartDate, IncludeBalanceDateTransactions, ShowResultsInSaleUnit, PageNumber, ShowResultsInUnit);
          return dates;
        }

        /// <param name="ReportType">0=sep;1=comb</param>
        public bool ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, DPCCstruct pDPCCstruct, int ReportType = 0 , int pExcludeOA_TransactionsID = 0, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool IgnoreCheckStartDate = false,
          bool IncludeBalanceDateTransactions = false, bool ShowResultsInSaleUnit = false, int PageNumber = 0, string ShowResultsInUnit = "")
        {
            // Configures the five read slots and delegates to ListRefresh. Slot 0 reads the
            // account view with paging, filter and sort (Account when SORT_String is empty). Slot
            // 1 is the entries table, whose SQL ListRefresh builds. Slots 2 to 4 load the cost
            // centre, cost unit and currency name lists. Every slot is marked not for update.
            ActiveDatabase = pActiveDatabase;
            // This object never opens a transaction itself, so any open one belongs to the caller.
            IsExternalDBTransaction = true;

            // New arrays on each call, so settings from an earlier refresh never carry over.
            MySaveDataToDatabaseForList = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[5];
            WorkingDataTableForList = new System.Data.DataTable[5];

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String == "" ? " [Account] " : SORT_String;
            // ListRefresh replaces this raw filter with the permission-adjusted one before the
            // entries SQL is built from it.
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;

            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;

            MySaveDataToDatabaseForList[0].TableIsNotForUpdate = true;

            MySaveDataToDatabaseForList[1].TableName = "OA_Entries";
            MySaveDataToDatabaseForList[1].ID_FieldName = "OA_EntriesID";
            MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;

            // Slots 2 to 4 read whole lists without a filter, so the name lookups can resolve any
            // ID the entries return.
            MySaveDataToDatabaseForList[2].SQL_SELECT_String = "SELECT OA_CostCentreID,Name From OA_CostCentre";
            MySaveDataToDatabaseForList[2].TableIsNotForUpdate = true;

            MySaveDataToDatabaseForList[3].SQL_SELECT_String = "SELECT OA_CostUnitID,Name From OA_CostUnit";
            MySaveDataToDatabaseForList[3].TableIsNotForUpdate = true;

            MySaveDataToDatabaseForList[4].SQL_SELECT_String = "SELECT OA_CurrenciesID,Currency From OA_Currencies";
            MySaveDataToDatabaseForList[4].TableIsNotForUpdate = true;

          // Filter and sort are passed again because PreAction builds its own one-row read from
          // them.
          return ListRefresh(ref ListDataTable, Filter_String, SORT_String, pDPCCstruct, ReportType ,pExcludeOA_TransactionsID ,IgnoreCheckStartDate, IncludeBalanceDateTransactions, ShowResultsInSaleUnit, ShowResultsInUnit);
        }

        /// <summary>
        /// Prepares header data and item units
        /// </summary>
        bool PreAction(string Filter_String, string SORT_String, bool ShowResultsInSaleUnit, string ShowResultsInUnit)
        {
            // Reads the first account-view row matching the filter to find its item, then loads
            // that item to set the unit names and the divisor for stock quantities. It returns
            // false only when the read fails. When no row matches or the item fails to load, the
            // defaults reset here stay in place and true is still returned.
            SaleUnit = "";
            OA_StockUnitsID_SaleUnit = 0;
            StockRegisterRate = 1;
            HasDoubleRegisterUnit = false;

            MySaveDataToDatabaseForPreList = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTableForPreList = new DataTable[2];

            MySaveDataToDatabaseForPreList[0].TableName = ViewName;
            MySaveDataToDatabaseForPreList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForPreList[0].ORDERBY_String = SORT_String == "" ? " [Account] " : SORT_String;
            MySaveDataToDatabaseForPreList[0].WHERE_String = Filter_String;

            // One row is enough, because the item ID is taken from the first match only.
            MySaveDataToDatabaseForPreList[0].SELECT_TOP_RecordsCount = 1;
            MySaveDataToDatabaseForPreList[0].TableIsNotForUpdate = true;

            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForPreList, WorkingDataTableForPreList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // A failed header read rolls back only a transaction this object owns before the
                // error is logged.
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                GetType().Name, "ListRefresh", "JaldaDor", 0);

                return false;
            }

            // With no matching row there is no item, so SaleUnit stays empty and StockRegisterRate
            // stays 1.
            if (WorkingDataTableForPreList[0].Rows.Count != 0)
            {
                ItemUnitsView.Clear();
                int OA_ItemsID = MyORIS_Tools.GetIntValue(WorkingDataTableForPreList[0].Rows[0]["OA_ItemsID"].ToString());

                if (MyItem.Get(OA_ItemsID, ActiveDatabase, true, 0))
                {
                    SaleUnit = MyItem.SaleUnit;
                    StockUnit = MyItem.Unit;
                    OA_StockUnitsID_SaleUnit = MyItem.OA_StockUnitsID_SaleUnit;
                    HasDoubleRegisterUnit = MyItem.HasDoubleRegisterUnit;

                    // The sale unit takes precedence. With ShowResultsInSaleUnit set and a
                    // sale-unit ID present, that unit's rate is used. If the item has no sale unit
                    // (ID 0), a non-empty ShowResultsInUnit is used instead. Otherwise the rate
                    // stays 1.
                    if (ShowResultsInSaleUnit && OA_StockUnitsID_SaleUnit != 0)
                    {
                        StockRegisterRate = MyItem.StockRegisterRate(OA_StockUnitsID_SaleUnit);
                    }
                    else if (ShowResultsInUnit != "")
                    {
                        StockRegisterRate = MyItem.StockRegisterRate(OA_ItemsID, 0, ActiveDatabase, ShowResultsInUnit);
                    }

                    ItemUnitsView = MyItem.ItemUnitsView;
                }
            }

            return true;
        }

        /// <summary>
        /// Creates balance for an account
        /// </summary>
        /// <param name="ReportType">0=sep;1=comb</param>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, DPCCstruct pDPCCstruct, int ReportType ,int pExcludeOA_TransactionsID = 0, bool IgnoreCheckStartDate = false,
          bool IncludeBalanceDateTransactions = false, bool ShowResultsInSaleUnit = false, string ShowResultsInUnit = "")
        {
            // Runs the whole refresh on slots prepared by ListFillData, in this order: header and
            // units, permission filter, entries SQL, start-date check, one combined read, the Leaf
            // test, balance filling and zero-row removal. Every false return is preceded by an
            // error logged to ActiveDatabase.
            MyORIS_Tools.InitDPCCstruct(ref pDPCCstruct, false, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            //Loads parameters and a few settings
            if (!PreAction(Filter_String, SORT_String, ShowResultsInSaleUnit, ShowResultsInUnit))
            {
                return false;
            }

            //Stock data are only for Accounts. Search for account children.
            MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            MySaveDataToDatabaseForList[1].SQL_SELECT_String = ConstrucesEntriesSELECTForBalances(pDPCCstruct, pExcludeOA_TransactionsID, IncludeBalanceDateTransactions,(HasDoubleRegisterUnit && ShowResultsInSaleUnit));

            // When CheckStartDate rejects the report date, an error is logged and the account list
            // is forced empty with 1=2. The entries SQL is already built, so slot 1 is still read,
            // but no list rows exist to receive balances.
            if (!IgnoreCheckStartDate)
            {
            Tools MyTools = new Tools();
            if (!MyTools.CheckStartDate(ActiveDatabase, pDPCCstruct.Date))
              {
              ActiveDatabase.ErrorAdd(51124, "", "<T>Date</T> <d>" + pDPCCstruct.Date + "</d>" +
                                               "\n<T>Start date</T> <d>" + MyTools.GetStartDate(ActiveDatabase) + "</d>", MyORIS_Tools.ErrorCommand,
                  ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                  GetType().Name, "ListRefresh", "JaldaDor", 0);
              MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
              }//if
            MyTools.Dispose();
            MyTools = null;
            }//if

            // A single call reads all five slots. EntriesForBalance and the name lists are
            // replaced only after it succeeds.
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                GetType().Name, "ListRefresh", "JaldaDor", 0);

                // After a failed read, the list slot is re-read with an always-false filter and no
                // order, while slots 1 to 4 are blanked, to hand back an empty list table. Any
                // failure in that hand-off is swallowed, and false is returned either way.
                MySaveDataToDatabaseForList[0].WHERE_String = " 1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                for (int a = 1; a < MySaveDataToDatabaseForList.Length; a++)
                {
                    MySaveDataToDatabaseForList[a].TableName = "";
                    MySaveDataToDatabaseForList[a].SQL_SELECT_String = "";
                }//for
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);

                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                {
                }//try
                return false;
            }

            ListDataTable = WorkingDataTableForList[0];

            // Only the first row's Leaf flag is tested. When it is not a leaf, error 51029 is
            // logged and false is returned, with ListDataTable already holding the unprocessed
            // view rows.
            if (ListDataTable.Rows.Count > 0)
                if (!MyORIS_Tools.GetBooleanValue(ListDataTable.Rows[0]["Leaf"].ToString()))
                {
                    ActiveDatabase.ErrorAdd(51029, "", MyORIS_Tools.ErrorDescription, Filter_String,
                            ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);

                    return false;
                }//if

            // Replacing these fields drops the previous refresh's tables without disposing them;
            // FillBalancesByID resets the lookup caches to match.
            EntriesForBalance = WorkingDataTableForList[1];
            CostCentres = WorkingDataTableForList[2];
            CostUnits = WorkingDataTableForList[3];
            Currencies = WorkingDataTableForList[4];

            //Azonosítók alapján a balancesok kiolvasása és felhelyezése
            FillBalancesByID(ref ListDataTable, pDPCCstruct, ReportType, ShowResultsInSaleUnit, ShowResultsInUnit);

            RemoveZeroResults(ref ListDataTable,pDPCCstruct);

            // Commits the deletions made by RemoveZeroResults, so those rows leave the table and
            // every remaining row, including split rows appended during filling, reads as
            // unchanged.
            ListDataTable.AcceptChanges();

            return true;
        }

        /// <summary>
        /// Builds the grouped entries query. It sums amount, equivalents, quantity and stock per
        /// account, cost centre, cost unit and currency, limited to leaf accounts that pass the
        /// list filter and to transactions chosen by ConstructEntriesWHERE. The RIGHT JOINs start
        /// from the entries, but the WHERE conditions on [A] and [T] columns discard entries whose
        /// account or transaction row is missing, since comparisons with NULL are not true in SQL.
        /// </summary>
        private string ConstrucesEntriesSELECTForBalances(DPCCstruct pDPCCstruct, int pExcludeOA_TransactionsID, bool IncludeBalanceDateTransactions, bool ShowResultsInSaleUnit)
        {
            //Creates a balance for an account
            string Mystring = "SELECT SUM(E.Amount) AS Amount,SUM(E.Equivalent) AS Equivalent,SUM(E.Equivalent2) AS Equivalent2,SUM(E.Quantity) AS Quantity,SUM(E.Stock) AS Stock,E.OA_AccountsID,E.OA_CurrenciesID,E.OA_CostCentreID,E.OA_CostUnitID FROM [OA_Accounts] AS [A] RIGHT JOIN ([OA_Transactions] AS [T] RIGHT JOIN [OA_Entries] AS [E] ON [T].[OA_TransactionsID] = [E].[OA_TransactionsID]) ON [A].[OA_AccountsID] = [E].[OA_AccountsID]";

            // GlueWHERE's output is followed by AND [Leaf]=1, so it must yield a complete WHERE
            // clause. An empty filter gets a bare WHERE [Leaf]=1 instead.
            if (MySaveDataToDatabaseForList[0].WHERE_String != "")
            {
                Mystring += " WHERE [A].[OA_AccountsID] IN (SELECT [OA_AccountsID] FROM ";
                // On SQL Server Compact Edition, the view's SQL from getViewDeclaration is inlined
                // as a derived table aliased with the view name; other databases query the view by
                // name.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    Mystring += " (" + getViewDeclaration() + ") AS " + MySaveDataToDatabaseForList[0].TableName + " " + MyORIS_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + " AND [Leaf]=1 )";
                }
                else
                {
                    Mystring += " " + MySaveDataToDatabaseForList[0].TableName + " " + MyORIS_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + " AND [Leaf]=1 )";
                }//if
            }
            else
            {
                Mystring += " WHERE [A].[OA_AccountsID] IN (SELECT [OA_AccountsID] FROM ";

                if (ActiveDatabase.isDBCompactEdition)
                {
                    Mystring += " (" + getViewDeclaration() + ") AS " + MySaveDataToDatabaseForList[0].TableName + " WHERE [Leaf]=1 )";
                }
                else
                {
                    Mystring += " " + MySaveDataToDatabaseForList[0].TableName + " WHERE [Leaf]=1) ";
                }//if
            }

            // The returned fragment starts with AND, so it must follow the WHERE built above.
            Mystring += ConstructEntriesWHERE(pDPCCstruct, pExcludeOA_TransactionsID, IncludeBalanceDateTransactions);

            Mystring += " GROUP BY E.OA_AccountsID,E.OA_CostCentreID,E.OA_CostUnitID,E.OA_CurrenciesID";
            Mystring += " ORDER BY E.OA_AccountsID,E.OA_CostCentreID,E.OA_CostUnitID,E.OA_CurrenciesID";

            return Mystring;
        }


        /// <summary>
        /// Fetches the stored SQL text for ViewName from OA_Views over the Compact Edition
        /// connection, doubling any single quote in the name for the N'' literal.
        /// </summary>
        string getViewDeclaration()
        {
            return MyORIS_Tools.GetValue("ViewDeclaration","OA_Views", " ViewName =N'" + (ViewName ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
        }

        /// <summary>
        /// Builds the transaction part of the entries filter, counting only transactions with
        /// [Delay]=0. Three cases are checked in order. IncludeBalanceDateTransactions takes
        /// everything before the midnight after the report date. Otherwise, a nonzero exclusion ID
        /// takes transactions before the date, or on it with a smaller transaction ID. Otherwise,
        /// everything up to and including the date is taken.
        /// </summary>
        private string ConstructEntriesWHERE(DPCCstruct pDPCCstruct, int pExcludeOA_TransactionsID, bool IncludeBalanceDateTransactions)
        {
            string WHERE_String = "";
            WHERE_String += " AND [T].[Delay]=0 ";

            if (IncludeBalanceDateTransactions)
            {
                // The time of day is dropped and one day added, so a Date late in some day becomes
                // the next midnight and all of that day's transactions count, whatever their time.
                DateTime tomorrow = new DateTime(pDPCCstruct.Date.Year, pDPCCstruct.Date.Month, pDPCCstruct.Date.Day).AddDays(1);
                WHERE_String += " AND [T].[TransactionDate]<" + MyORIS_Tools.SQLDateTime(tomorrow, ActiveDatabase.isDBCompactEdition);
            }
            // if we need to get balance without this item for editing
            else if (pExcludeOA_TransactionsID != 0)
            {
                // For exclusion ID 500, a transaction dated exactly at Date with ID 499 counts,
                // one with ID 501 does not, and any earlier-dated transaction counts regardless of
                // ID. The comparison uses the full Date value, time included.
                WHERE_String += " AND ([T].[TransactionDate]<" + MyORIS_Tools.SQLDateTime(pDPCCstruct.Date, ActiveDatabase.isDBCompactEdition) +
                                " OR ([T].[TransactionDate]=" + MyORIS_Tools.SQLDateTime(pDPCCstruct.Date, ActiveDatabase.isDBCompactEdition) +
                                " AND [T].[OA_TransactionsID]<" + pExcludeOA_TransactionsID.ToString() + "))";
            }
            else
            {
                WHERE_String += " AND [T].[TransactionDate]<=" + MyORIS_Tools.SQLDateTime(pDPCCstruct.Date, ActiveDatabase.isDBCompactEdition);
            }

            // if we need to get balance without this item for editing
            if (pExcludeOA_TransactionsID != 0)
            {
                // This clause applies after every branch. With IncludeBalanceDateTransactions set,
                // only the excluded transaction itself leaves the sums, while later ones on the
                // same day stay in.
                WHERE_String += " AND [T].[OA_TransactionsID]<>" + pExcludeOA_TransactionsID.ToString();
            }

            return WHERE_String;
        }

        /// <summary>
        /// Writes the grouped entry sums into the list rows. Each list row is matched to its
        /// account's entry groups. The first group fills the row itself, and every further group
        /// (another cost centre, cost unit or currency) gets a copy of that row, filled the same
        /// way and appended to the table. Rows whose account has no entries keep their view values
        /// and receive no HasResult.
        /// </summary>
        private void FillBalancesByID(ref DataTable ListDataTable,DPCCstruct pDPCCstruct, int ReportType,bool ShowResultsInSaleUnit, string ShowResultsInUnit)
        {
            // The caches start empty on each run because ListRefresh has just replaced
            // CostCentres, CostUnits and Currencies.
            lCostCentre = "";
            lCostUnit = "";
            lCurrency = "";

            lOA_CostCentreID = "";
            lOA_CostUnitID = "";
            lOA_CurrenciesID = "";

            #region //Minden sorra kiszámolja az egyenlegeket

            // The count is fixed before the loop, so rows appended for extra groups are not
            // visited again. For example, an account with groups in two currencies keeps its row
            // for the first currency and gains one appended row for the second.
            int Vi = ListDataTable.Rows.Count;

            for (int i = 0; i < Vi; i++)
            {
              DataRow SourceDataRow = ListDataTable.Rows[i];

              DataRow[] InDataRow = EntriesForBalance.Select("OA_AccountsID = '" + SourceDataRow["OA_AccountsID"].ToString() + "'");

              if (InDataRow.Length > 0)
              {
                for(int ii = 0; ii< InDataRow.Length;ii++)
                {
                  if (ii != 0)
                  {
                    SourceDataRow = ListDataTable.NewRow();
                    MyORIS_Tools.CopyDataTableRow(ListDataTable, i, SourceDataRow);
                    // The copy carries the values just written for the first group. Clearing the
                    // columns written below stops them showing through, which matters in
                    // ReportType 0, where only one column of each debit/credit pair is written per
                    // group.
                    if (ReportType == 0)
                    {
                      SourceDataRow["Debit balance"] = DBNull.Value;
                      SourceDataRow["Credit balance"] = DBNull.Value;
                      SourceDataRow["Debit equivalent"] = DBNull.Value;
                      SourceDataRow["Credit equivalent"] = DBNull.Value;
                      SourceDataRow["Debit equivalent2"] = DBNull.Value;
                      SourceDataRow["Credit equivalent2"] = DBNull.Value;
                    }
                    else
                    {
                      SourceDataRow["Balance"] = DBNull.Value;
                      SourceDataRow["Equivalent"] = DBNull.Value;
                      SourceDataRow["Equivalent2"] = DBNull.Value;
                    }//if
                    // Unit costs are written only when Stock is nonzero, so they must be cleared
                    // here too; HasResult is recomputed anyway.
                    SourceDataRow["Stock balance"] = DBNull.Value;
                    SourceDataRow["Unit cost"] = DBNull.Value;
                    SourceDataRow["Unit cost by equivalent"] = DBNull.Value;
                    SourceDataRow["Unit cost by equivalent2"] = DBNull.Value;
                    SourceDataRow["HasResult"] = DBNull.Value;
                  }//if

                  SourceDataRow["OA_AccountsID"] = InDataRow[ii]["OA_AccountsID"];
                  SourceDataRow["OA_CurrenciesID"] = InDataRow[ii]["OA_CurrenciesID"];
                  SourceDataRow["OA_CostCentreID"] = InDataRow[ii]["OA_CostCentreID"];
                  SourceDataRow["OA_CostUnitID"] = InDataRow[ii]["OA_CostUnitID"];

                  SourceDataRow["Cost centre"] = GetCostCentre(InDataRow[ii]["OA_CostCentreID"].ToString());
                  SourceDataRow["Cost unit"] = GetCostUnit(InDataRow[ii]["OA_CostUnitID"].ToString());
                  SourceDataRow["Currency"] = GetCurrency(InDataRow[ii]["OA_CurrenciesID"].ToString());

                  // ReportType 0 splits each sum by sign. An Amount of 250 goes to Debit balance
                  // as 250, one of -80 goes to Credit balance as 80, and zero lands in the credit
                  // column. ReportType 1 stores the signed sums as they are.
                  if (ReportType == 0)
                  {
                    if (MyORIS_Tools.GetDoubleValue(InDataRow[ii]["Amount"].ToString()) > 0)
                    {
                      SourceDataRow["Debit balance"] = MyORIS_Tools.GetDoubleValue(InDataRow[ii]["Amount"].ToString());
                    }
                    else
                    {
                      SourceDataRow["Credit balance"] = Math.Round(MyORIS_Tools.GetDoubleValue(InDataRow[ii]["Amount"].ToString()) * -1, 8);
                    }
                    if (MyORIS_Tools.GetDoubleValue(InDataRow[ii]["Equivalent"].ToString()) > 0)
                    {
                      SourceDataRow["Debit equivalent"] = MyORIS_Tools.GetDoubleValue(InDataRow[ii]["Equivalent"].ToString());
                    }
                    else
                    {
                      SourceDataRow["Credit equivalent"] = Math.Round(MyORIS_Tools.GetDoubleValue(InDataRow[ii]["Equivalent"].ToString()) * -1, 8);
                    }
                    if (MyORIS_Tools.GetDoubleValue(InDataRow[ii]["Equivalent2"].ToString()) > 0)
                    {
                      SourceDataRow["Debit equivalent2"] = MyORIS_Tools.GetDoubleValue(InDataRow[ii]["Equivalent2"].ToString());
                    }
                    else
                    {
                      SourceDataRow["Credit equivalent2"] = Math.Round(MyORIS_Tools.GetDoubleValue(InDataRow[ii]["Equivalent2"].ToString()) * -1, 8);
                    }
                  }
                  else
                  {
                    SourceDataRow["Balance"] = MyORIS_Tools.GetDoubleValue(InDataRow[ii]["Amount"].ToString());
                    SourceDataRow["Equivalent"] = MyORIS_Tools.GetDoubleValue(InDataRow[ii]["Equivalent"].ToString());
                    SourceDataRow["Equivalent2"] = MyORIS_Tools.GetDoubleValue(InDataRow[ii]["Equivalent2"].ToString());
                  }//if

                  //Ha ki akarjuk íratni a mennyiséget is
                  if (ShowResultsInSaleUnit)
                  {
                    SourceDataRow["Unit"] = MyItem.SaleUnit;
                    if (MyORIS_Tools.GetBooleanValue(SourceDataRow["Has a double registration unit"].ToString()))
                    {
                      SourceDataRow["Stock balance"] = MyORIS_Tools.GetDoubleValue(InDataRow[ii]["Quantity"].ToString());
                      if (MyORIS_Tools.GetIntValue(SourceDataRow["OA_StockUnitsID_SaleUnit"].ToString()) != 0)
                        SourceDataRow["Unit"] = SourceDataRow["Sale unit"].ToString(); //Ez lesz a sale unit!!!!
                    }
                    else
                    {
                      if (StockRegisterRate != 0)
                      {
                        // With a rate of 12, a Stock sum of 24 shows as 2; a zero rate shows 0
                        // instead of dividing.
                        SourceDataRow["Stock balance"] = MyORIS_Tools.GetDoubleValue(InDataRow[ii]["Stock"].ToString()) / StockRegisterRate;
                      }//if
                      else
                      {
                        SourceDataRow["Stock balance"] = 0;
                      }//if
                    }//if
                  }
                  else if (ShowResultsInUnit != "")
                  {
                    SourceDataRow["Unit"] = ShowResultsInUnit;

                    if (StockRegisterRate != 0)
                    {
                      SourceDataRow["Stock balance"] = MyORIS_Tools.GetDoubleValue(InDataRow[ii]["Stock"].ToString()) / StockRegisterRate;
                    }//if
                    else
                    {
                      SourceDataRow["Stock balance"] = 0;
                    }//if
                  }
                  else
                  {
                    SourceDataRow["Stock balance"] = MyORIS_Tools.GetDoubleValue(InDataRow[ii]["Stock"].ToString());
                  }//if

                  // Unit costs use the unconverted Stock sum, so Amount 1500 over Stock 3 gives
                  // 500 whatever unit the stock balance is shown in. Zero stock leaves them unset.
                  if (MyORIS_Tools.GetDoubleValue(InDataRow[ii]["Stock"].ToString()) != 0)
                  {

                    SourceDataRow["Unit cost"] = Math.Round(MyORIS_Tools.GetDoubleValue(InDataRow[ii]["Amount"].ToString()) / MyORIS_Tools.GetDoubleValue(InDataRow[ii]["Stock"].ToString()), 8);
                    SourceDataRow["Unit cost by equivalent"] = Math.Round(MyORIS_Tools.GetDoubleValue(InDataRow[ii]["Equivalent"].ToString()) / MyORIS_Tools.GetDoubleValue(InDataRow[ii]["Stock"].ToString()), 8);
                    SourceDataRow["Unit cost by equivalent2"] = Math.Round(MyORIS_Tools.GetDoubleValue(InDataRow[ii]["Equivalent2"].ToString()) / MyORIS_Tools.GetDoubleValue(InDataRow[ii]["Stock"].ToString()), 8);
                  }//if

                  // Computed after every other column is filled, since the test reads the written
                  // values.
                  SourceDataRow["HasResult"] = DetectHasRezult(SourceDataRow ,pDPCCstruct, ReportType);

                  // The first group reuses row i, which is already in the table.
                  if (ii != 0 )
                    ListDataTable.Rows.Add(SourceDataRow);
                }//for
              }//if
            }//for

            #endregion //Minden sorra kiszámolja az egyenlegeket
        }

        /// <summary>
        /// Decides whether a filled row has anything to show, returning true at the first nonzero
        /// value tested. A nonzero stock balance counts first when stock values are shown.
        /// CurrenciesIDs then chooses the columns. "0" tests the equivalents. "-1" tests only the
        /// equivalent2 columns. Any other value, "0" included since it is not "-1", tests balances
        /// and equivalents, plus equivalent2 under the dual-register-currency license.
        /// </summary>
        private bool DetectHasRezult(DataRow Dr, DPCCstruct pDPCCstruct, int ReportType)
        {
            if (pDPCCstruct.ShowStockValues)
            {
                if (MyORIS_Tools.GetDoubleValue(Dr["Stock balance"].ToString()) != 0)
                    return true;
            }

            if (ReportType == 0)
            {
                // For example, with CurrenciesIDs "0", both equivalents 0 and Debit balance 10,
                // the result is true through the later else branch.
                if (pDPCCstruct.CurrenciesIDs == "0")
                {
                    if (MyORIS_Tools.GetDoubleValue(Dr["Debit equivalent"].ToString()) != 0)
                        return true;

                    if (MyORIS_Tools.GetDoubleValue(Dr["Credit equivalent"].ToString()) != 0)
                        return true;
                }

                if (pDPCCstruct.CurrenciesIDs == "-1")
                {
                    if (MyORIS_Tools.GetDoubleValue(Dr["Debit equivalent2"].ToString()) != 0)
                        return true;

                    if (MyORIS_Tools.GetDoubleValue(Dr["Credit equivalent2"].ToString()) != 0)
                        return true;
                }
                else
                {
                    if (MyORIS_Tools.GetDoubleValue(Dr["Debit balance"].ToString()) != 0)
                        return true;

                    if (MyORIS_Tools.GetDoubleValue(Dr["Credit balance"].ToString()) != 0)
                        return true;

                    if (MyORIS_Tools.GetDoubleValue(Dr["Debit equivalent"].ToString()) != 0)
                        return true;

                    if (MyORIS_Tools.GetDoubleValue(Dr["Credit equivalent"].ToString()) != 0)
                        return true;

                    if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency)
                    {
                        if (MyORIS_Tools.GetDoubleValue(Dr["Debit equivalent2"].ToString()) != 0)
                            return true;

                        if (MyORIS_Tools.GetDoubleValue(Dr["Credit equivalent2"].ToString()) != 0)
                            return true;
                    }
                }
            }
            else
            {
              // ReportType 1 applies the same currency choices to the signed Balance, Equivalent
              // and Equivalent2 columns.
              if (pDPCCstruct.CurrenciesIDs == "0")
                if (MyORIS_Tools.GetDoubleValue(Dr["Equivalent"].ToString()) != 0)
                  return true;

              if (pDPCCstruct.CurrenciesIDs == "-1")
              {
                if (MyORIS_Tools.GetDoubleValue(Dr["Equivalent2"].ToString()) != 0)
                  return true;
              }
              else
              {
                if (MyORIS_Tools.GetDoubleValue(Dr["Balance"].ToString()) != 0)
                  return true;

                if (MyORIS_Tools.GetDoubleValue(Dr["Equivalent"].ToString()) != 0)
                    return true;

                if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency)
                  if (MyORIS_Tools.GetDoubleValue(Dr["Equivalent2"].ToString()) != 0)
                    return true;
              }
            }

            return false;
        }

        #region //Retujsak id alapján stringben

        /// <summary>
        /// Returns the cost centre name for an ID, remembering the last hit so consecutive groups
        /// with the same ID skip the search. An ID that is not found returns an empty string and
        /// leaves the cache unchanged.
        /// </summary>
        private string GetCostCentre(string pOA_CostCentreID)
        {
            if (lOA_CostCentreID == pOA_CostCentreID)
            {
                return lCostCentre;
            }
            else
            {
                int PosC = MyORIS_Tools.FindInDataTable(CostCentres, "OA_CostCentreID", pOA_CostCentreID);
                if (PosC != -1)
                {
                    lCostCentre = CostCentres.Rows[PosC]["Name"].ToString();
                    lOA_CostCentreID = pOA_CostCentreID;
                    return lCostCentre;
                }
            }

            return "";

        }

        /// <summary>
        /// Uses the same single-entry cache as GetCostCentre, for the cost unit list.
        /// </summary>
        private string GetCostUnit(string pOA_CostUnitID)
        {
            if (lOA_CostUnitID == pOA_CostUnitID)
            {
                return lCostUnit;
            }
            else
            {
                int PosU = MyORIS_Tools.FindInDataTable(CostUnits, "OA_CostUnitID", pOA_CostUnitID);
                if (PosU != -1)
                {
                    lCostUnit = CostUnits.Rows[PosU]["Name"].ToString();
                    lOA_CostUnitID = pOA_CostUnitID;
                    return lCostUnit;
                }
            }

            return "";
        }

        /// <summary>
        /// Uses the same cache, for currencies, returning the Currency column instead of a name.
        /// </summary>
        private string GetCurrency(string pOA_CurrenciesID)
        {
            if (lOA_CurrenciesID == pOA_CurrenciesID)
            {
                return lCurrency;
            }
            else
            {
                int PosV = MyORIS_Tools.FindInDataTable(Currencies, "OA_CurrenciesID", pOA_CurrenciesID);
                if (PosV != -1)
                {
                    lCurrency = Currencies.Rows[PosV]["Currency"].ToString();
                    lOA_CurrenciesID = pOA_CurrenciesID;
                    return lCurrency;
                }
            }
            return "";
        }

        #endregion //Retujsak id alapján stringben

        /// <summary>
        /// When zero results are hidden, marks for deletion every row whose HasResult does not read
        /// as true; the deletions take effect at AcceptChanges in ListRefresh.
        /// </summary>
        private void RemoveZeroResults(ref DataTable ListDataTable,DPCCstruct pDPCCstruct)
        {
          if (!pDPCCstruct.ShowZeroResults)
          {
            // Walking backwards keeps indices valid, since Delete removes a newly added row, such
            // as one appended during filling, from the collection immediately.
            for (int ii = ListDataTable.Rows.Count - 1; ii >= 0; ii--)
            {
                if (!MyORIS_Tools.GetBooleanValue(ListDataTable.Rows[ii]["HasResult"].ToString()))
                  ListDataTable.Rows[ii].Delete();
            }
          }
        }

        #endregion //ListKészítő
	}
}
