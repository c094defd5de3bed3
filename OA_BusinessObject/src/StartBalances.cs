/*
 * Keeps opening balances of accounts as entries of one opening transaction flagged IsStartBalance,
 * and lists them flat or rolled up over the chart of accounts. The chart listing adds each entry
 * into its account row, carries the sums up to parent accounts and keeps a Statistics total.
 * Editing runs Get, which loads the entry for an account and its currency, cost centre and cost
 * unit into public fields and working tables, then a setter, then Update, which validates and
 * saves that row and creates the opening transaction if missing. SetStartDate moves the opening
 * date and can recalculate equivalents; Delete removes one entry.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;
using GalmeBex;

namespace OA_BusinessObject
{
    //
    // StartBalances class
    //
    /// <summary>
    /// This class can be used as supermodel for StartBalance actions autopilot programming
    /// and as template for debugging of this module. 
    /// 
    /// StartBalance can be set general - per Account only or per Account plus Currency.
    /// Tag 'Nonbalance' is used for automatic back to balance procedure. 
    /// Parent account setting ('Nonbalance=true') means this account is 
    /// never add automatically to balance. When 'Nonbalance=false' this account
    /// is back to balance with parent account.
    /// </summary>
    [ComVisible(true)]
    public class StartBalances : IDisposable
    {
        #region PublicData

        //DataBase related
        private DataBase ActiveDatabase;

        //make data tables
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Second helper, used to read error numbers in InsertStartMessage and to build the account
        /// and dimension descriptions that SetAccount and AddErrordescription put into error texts.
        /// It lives as long as the instance and is disposed in Dispose.
        /// GetStartdateFromOA_Transaction creates its own short-lived Tools instance rather than
        /// using this one.
        /// </summary>
        private Tools MyDORVOTRO_BO_Tools = new Tools();
        /// <summary>
        /// Currency helper shared by both SetStartBalance overloads, which call its GetRate and
        /// read CurrencyRate and CurrencyRate2 right after. SetStartDate declares a local variable
        /// of the same name and works with that instance instead, so this field is not touched
        /// there.
        /// </summary>
        private Currency MyCurrency = new Currency();

        //Dataset related
        public DataTable TransacitonsDataTable_ = new DataTable();

        /// <summary>
        /// Action kind passed to the permission check in DBUpdateAction and tested by the zero-row
        /// rule in SetProperties. GetProperties sets it to update, every public Set method switches
        /// it to insert before calling Update, and Delete sets it to delete.
        /// </summary>
        public ActionTypeENUM UpdateAction = new ActionTypeENUM();
        /// <summary>
        /// ID of the opening transaction as read by GetProperties. Zero means no opening
        /// transaction exists yet; DBUpdateAction then inserts one and stores its new ID here
        /// before the entry row is linked to it and saved.
        /// </summary>
        public int OA_TransactionsID = new int();

        /// <summary>
        /// ID of the loaded opening entry, taken from the first row GetProperties read.
        /// DBUpdateAction updates when it is above 0 and inserts otherwise, and the save routine
        /// hands the new ID back through it. SetAccount compares it with the entry being edited to
        /// detect a taken combination.
        /// </summary>
        public int OA_EntriesID = new int();
        /// <summary>
        /// Opening date. The list refreshes and GetProperties set it from the oldest opening
        /// transaction or, when there is none, from the database start date; SetStartDate
        /// overwrites it. DBUpdateAction checks it against the operation period and writes it when
        /// it creates the opening transaction.
        /// </summary>
        public DateTime TransactionDate = new DateTime();

        /// <summary>
        /// Item row of the loaded account, holding the item's register unit in OA_StockUnitsID.
        /// GetProperties fills it from read slot 3; GetStartStockRegisterRate treats a unit found
        /// here as the register unit with rate 1.
        /// </summary>
        public DataTable Items_ = new DataTable();
        /// <summary>
        /// Other units of the account's item with their StockRegisterRate, from read slot 4 of
        /// GetProperties. GetStartStockRegisterRate takes the rate from the row whose
        /// RelatedOA_StockUnitsID equals the requested unit.
        /// </summary>
        public DataTable ItemStockUnits_ = new DataTable();
        /// <summary>
        /// The opening entry being edited. GetProperties points it at read slot 0, so SetProperties
        /// writes into the very table the save routine later stores. Only row 0 is ever used; the
        /// Set methods add an empty row 0 when none was read.
        /// </summary>
        public DataTable StartBalanceDataTable_ = new DataTable();
        /// <summary>
        /// Export list of opening entries from ViewAllStartBalances, sorted by currency, cost
        /// centre, cost unit and account. FillAdditionalAccounts can append blank rows for accounts
        /// that have no entry.
        /// </summary>
        public DataTable EntriesForExport=new DataTable();

        public DataTable Entries = new DataTable();
        /// <summary>
        /// Opening entries read by ListRefreshByChartOfAccounts, ordered by OA_AccountsID.
        /// FillBalancesByID walks them in that order and adds each into its account row of the
        /// chart list.
        /// </summary>
        public DataTable EntriesForBalance = new DataTable();
        public DataTable EntriesByParent = new DataTable();
        /// <summary>
        /// Totals table with exactly one row. AddStatisticsFields builds or clears it on each chart
        /// refresh, SumUp adds root rows through SumBalanceStatistics, and SyncrinizeStatistic adds
        /// the negated values of a changed account.
        /// </summary>
        public DataTable Statistics = new DataTable();
        /// <summary>
        /// Currency list read by ListRefresh as the second of its three slots; it is only refreshed
        /// by that method.
        /// </summary>
        public DataTable CurrencyList = new DataTable();

        //Essential fields Key fields
        public string ViewName = "ViewStartBalances";       // Name of view formoulated for listing

        /// <summary>
        /// Table and view used by GetProperties for its readability check. ListFillData switches
        /// them to OA_Entries and ViewAllStartBalances, and ListFillDataByChartOfAccounts sets
        /// ViewName back to ViewStartBalances, so the pair depends on which list was filled last.
        /// </summary>
        public string TableName = "OA_Accounts";
        public string IDFieldName = "OA_AccountsID";
        /// <summary>
        /// Backing field of Account. It is only written when the lookup in the setter returned a
        /// nonzero ID.
        /// </summary>
        private string _Account;

        /// <summary>
        /// Backing fields of the Currency, CostCentre and CostUnit properties; each is only written
        /// when its lookup returned a nonzero ID, so they can lag behind the ID fields.
        /// </summary>
        private string _Currency;
        private string _CostCentre;
        private string _CostUnit;
        /// <summary>
        /// Stock unit name given to SetStartBalance. For Category 1 accounts SetProperties resolves
        /// it to OA_StockUnitsID and, for a unit other than the item's register unit, to the
        /// Measure rate. An empty string means the item's register unit with rate 1.
        /// </summary>
        private string StockUnit = "";
        /// <summary>
        /// Whether the entry keeps its own equivalents. When false, the SetStartBalance overloads
        /// derive equivalents from the currency rate, and the recalculation in SetStartDate only
        /// touches entries stored with IsRateFixed=0.
        /// </summary>
        public bool IsRateFixed = new bool();

        /// <summary>
        /// Account of the combination being edited. GetProperties overwrites it with the ID read
        /// from the account table and, when an entry exists, with the entry's own account, so after
        /// Get it reflects the database rather than the argument.
        /// </summary>
        public int OA_AccountsID = new int();
        /// <summary>
        /// Currency, cost centre and cost unit of the combination, set by Get from the DPCC
        /// structure. GetProperties uses database defaults for zeros only inside its query and
        /// leaves these fields at 0, so CheckProperties then refuses the save with 51026, 51030 or
        /// 51144.
        /// </summary>
        public int OA_CurrenciesID = new int();
        public int OA_CostCentreID = new int();
        public int OA_CostUnitID = new int();

        /// <summary>
        /// Amount held as two non-negative numbers. GetProperties splits the signed Amount column
        /// into them, SetProperties joins them back, and CheckMinusValues refuses a negative value
        /// on either side.
        /// </summary>
        public double DebitStartBalance = new double();
        public double CreditStartBalance = new double();

        /// <summary>
        /// Equivalent column held as a debit and credit pair like the amount. Without a fixed rate,
        /// SetStartBalance computes each side as the amount times CurrencyRate, rounded to 8
        /// places.
        /// </summary>
        public double DebitStartEquivalent = new double();
        public double CreditStartEquivalent = new double();

        /// <summary>
        /// Equivalent2 column with the same debit and credit split; without a fixed rate it is
        /// derived from CurrencyRate2.
        /// </summary>
        public double DebitStartEquivalent2 = new double();
        public double CreditStartEquivalent2 = new double();

        /// <summary>
        /// Stock value and available stock. For Category 1 accounts SetProperties writes Stock as
        /// quantity times register rate, not from this field, while StockAvailable is written from
        /// the available field as given.
        /// </summary>
        public double StartStockBalance = new double();
        public double StartStockAvalableBalance = new double();

        /// <summary>
        /// Quantity in the chosen stock unit and the rate converting it into stock.
        /// GetStartStockRegisterRate sets the rate from the item's unit list or to 1 for the
        /// register unit, and stock equals quantity times rate.
        /// </summary>
        public double StartQuantityBalance = new double();
        public double StartStockRegisterRate = new double();

        /// <summary>
        /// Stock unit of the entry as an ID; SetProperties writes 0 as NULL.
        /// </summary>
        public int OA_StockUnitsID = new int();

        /// <summary>
        /// Passed by reference to DB_BeginTransaction and then handed to the matching commit or
        /// rollback. Update clears it before each save, so the begin call decides anew whether the
        /// transaction is started here.
        /// </summary>
        private bool IsExternalDBTransaction = new bool();
        /// <summary>
        /// Descriptors and result tables of the last list read. PageCount and RowCount are taken
        /// from descriptor 0, and both list fill methods replace the whole array.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[0];
        private System.Data.DataTable[] WorkingDataTableForList = new System.Data.DataTable[0];
        /// <summary>
        /// Data adapters passed by reference to the list reads in ListRefresh and
        /// ListRefreshByChartOfAccounts; the other reads in this class call the overload without
        /// adapters.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter = new SqlDataAdapter();
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        /// <summary>
        /// Descriptors and tables of the five reads in GetProperties. DBUpdateAction saves through
        /// this same pair, and the Check methods read the account row from WorkingDataTable[2], so
        /// both are only meaningful after a Get.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[0];
        private System.Data.DataTable[] WorkingDataTable = new System.Data.DataTable[0];
        /// <summary>
        /// Descriptor and result of the single read in Delete; the row read there is what the save
        /// routine receives for deletion.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MyDataToDatabaseForDelete = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[0];
        private System.Data.DataTable[] WorkingDataTableForDelete = new System.Data.DataTable[0];

        /// <summary>
        /// One descriptor when only entries are exported, six when accounts without balances are
        /// added; the meaning of each slot is set in ListFillDataForExport.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MyDataToDatabaseForExport = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[0];
        private System.Data.DataTable[] WorkingDataTableForExport = new System.Data.DataTable[0];

        /// <summary>
        /// Error number collected by CheckMinusValues. A nonzero value means a negative amount was
        /// found; it is reset to 0 after the error is reported.
        /// </summary>
        int ErrorNumber = 0;

        #endregion PublicData

        /// <summary>
        /// Operation period checker used by SetStartDate, DBUpdateAction and Delete before anything
        /// is written; disposed with the instance.
        /// </summary>
        private OperationPeriod MyCheckOperationPeriod = new OperationPeriod();

        /// <summary>
        /// Text that CheckMinusValues and AddErrordescription build up into one combined error
        /// message.
        /// </summary>
        private string ErrorComment = "";

        private DataTable CurrenciesForImport = new DataTable();
        private DataTable CostCentreForImport = new DataTable();
        private DataTable CostUnitForImport = new DataTable();

        /// <summary>
        /// DPCC kept between calls of SetStartBalanceByNames. It is created on first use and all
        /// three dimension ID strings are set again on every call, so no value carries over.
        /// </summary>
        private DPCC lDPCC;

        #region constructor, deconstructor, properties

        /// <summary>
        ///  Constructor
        /// </summary>
        public StartBalances()
        {

        }

        //
        // Deconstructor -- we need to dispose of our objects properly, as they were not allocated using the 'using' statement
        //
        public void Dispose()
        {
            // The finalizer call is suppressed because disposing here already releases the helper
            // objects.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the true branch does any work; a call with false releases nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Tables are only dropped by reference, and the helper objects get their own Dispose.
            if (disposing)
            {

                // The tables are dropped by setting the fields to null, so tables already handed
                // to callers, such as a list returned by GetDataTable, stay usable by them.
                WorkingDataTableForList = null;
                WorkingDataTableForExport = null;
                WorkingDataTableForDelete = null;
                TransacitonsDataTable_ = null;
                Items_ = null;
                ItemStockUnits_ = null;
                StartBalanceDataTable_ = null;
                EntriesForExport = null;
                Entries = null;
                EntriesForBalance = null;
                EntriesByParent = null;
                Statistics = null;
                CurrencyList = null;
                CurrenciesForImport = null;
                CostCentreForImport = null;
                CostUnitForImport = null;

                // The helper objects are disposed after the tables are dropped. After Dispose, the
                // table fields are null and the helpers are disposed, so the instance cannot serve
                // further calls.
                MyDORVOTRO_Tools.Dispose();
                MyDORVOTRO_BO_Tools.Dispose();
                MyCurrency.Dispose();
                MyCheckOperationPeriod.Dispose();
            }
        }

        /// <summary>
        /// This set/get property repair OA_AccountsID when Account is set. If account is not found
        /// then property is not changed.
        /// </summary>
        public string Account
        {
            get
            {
                return _Account;
            }
            set
            {
                // The ID is overwritten by every assignment, but the name is only stored when an
                // account was found. After an unknown name, the name and the ID can therefore
                // disagree.
                OA_AccountsID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [Account]=N'" + MyDORVOTRO_Tools.GetStringValue(value).Replace("'", "''") + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.ConnectionTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
                // The name is embedded in an N'' literal after single quotes are doubled, so an
                // account name containing an apostrophe still matches. Any nonzero ID counts as
                // found.
                if (OA_AccountsID != 0)
                {
                    _Account = value;
                }
            }
        }

        /// <summary>
        /// This set/get property repair OA_CurrenciesID when Currency is set. If Currency is not found
        /// then property is not changed. 
        /// </summary>
        public string Currency
        {
            get
            {
                return _Currency;
            }
            // Same pattern as Account: the ID is replaced on every assignment and the name only
            // when the currency is found, so after an unknown name OA_CurrenciesID is 0 while
            // Currency still shows the previous value.
            set
            {
                OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("SELECT [OA_CurrenciesID] FROM [OA_Currencies] WHERE [Currency]=N'" + MyDORVOTRO_Tools.GetStringValue(value).Replace("'", "''") + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.ConnectionTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
                if (OA_CurrenciesID != 0)
                {
                    _Currency = value;
                }
            }
        }

        public string CostCentre
        {
            get
            {
                return _CostCentre;
            }
            set
            {
                // An empty name means the default cost centre from OA_Parameters rather than a
                // lookup by name.
                if (value == "")
                {
                    OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("SELECT [OA_CostCentreID] FROM [OA_Parameters]", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.ConnectionTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
                }
                else
                {
                    OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("SELECT [OA_CostCentreID] FROM [OA_CostCentre] WHERE [Name]=N'" + MyDORVOTRO_Tools.GetStringValue(value).Replace("'", "''") + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.ConnectionTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
                }
                // A zero result from either the default lookup or the name lookup leaves the
                // stored name as it was, while OA_CostCentreID is already 0.
                if (OA_CostCentreID != 0)
                {
                    _CostCentre = value;
                }
            }
        }

        public string CostUnit
        {
            get
            {
                return _CostUnit;
            }
            set
            {
                // An empty name means the default cost unit from OA_Parameters.
                if (value == "")
                {
                    OA_CostUnitID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("SELECT [OA_CostUnitID] FROM [OA_Parameters]", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.ConnectionTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
                }
                else
                {
                    OA_CostUnitID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("SELECT [OA_CostUnitID] FROM [OA_CostUnit] WHERE [Name]=N'" + MyDORVOTRO_Tools.GetStringValue(value).Replace("'", "''") + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.ConnectionTimeout, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans));
                }
                // As for the cost centre, the name only follows a nonzero ID; an empty name
                // resolves to the OA_Parameters default, and a missing default leaves the old name
                // with a zero ID.
                if (OA_CostUnitID != 0)
                {
                    _CostUnit = value;
                }
            }
        }

        /// <summary>
        /// PageCount is valid number generated during last refresh ViewListRefreh. 
        /// For data not from SQL server number 0 is returned.
        /// PageCounnt is used to proré-help generation of icons for grids of data in 
        /// FormControlConnector Plugin. 
        /// </summary>
        public int PageCount
        {
            get
            {
                // The counts come from the last list read. Before any read, 0 is returned.
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    // Descriptor 0 is the view read, the only one that receives SELECT_PageNumber
                    // in ListFillData, so it carries the page count back.
                    return MySaveDataToDatabaseForList[0].PageCount;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// RowCount is valid number generated during last refresh ViewListRefreh. 
        /// For data not from SQL server number 0 is returned.
        /// PageCount is used to proré-help generation of icons for grids of data in
        /// FormControlConnector Plugin.
        /// </summary>

        public int RowCount
        {
            get
            {
                // Same source as PageCount: the first descriptor of the last list read.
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
        #endregion constructor, deconstructor, properties

        #region Action methods

        /// <summary>
        /// Function for refreshing content of sorted  ViewAllStartBalances-view 
        /// Returns new data table filled with filter. 
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            // A fresh table is created on each call, so the caller owns what is returned. The bool
            // result of ListFillData is not passed on; after a failed read the caller gets the
            // zero-row table from the fallback read in ListRefresh.
            DataTable EntriesDataTable = new DataTable();
            this.ListFillData(pActiveDataBase, ref EntriesDataTable, pDPCC.Structure, SELECT_TOP_RecordsCount, Filter_String
                                                                , SORT_String
                                                                , PageNumber);
            return EntriesDataTable;
        }

        /// <summary>
        /// Function for refreshing content of sorted  ViewAllStartBalances-view 
        /// Fills data table passed over parameter with filter. 
        /// When SELECT_TOP_RecordsCount>0 Limits max records count 
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase
                               , ref DataTable ListDataTable
                               , DPCCstruct pDPCCstruct
                               , int SELECT_TOP_RecordsCount = 0
                               , string Filter_String = ""
                               , string SORT_String = ""
                               , int PageNumber = 0)
        {

            //Set additional parameters
            ViewName = "ViewAllStartBalances";
            // These fields also steer GetProperties' readability check, so after this list is
            // filled a later Get checks OA_Entries and ViewAllStartBalances.
            TableName = "OA_Entries";
            IDFieldName = "OA_EntriesID";
            // Kept on the object because ListRefresh, which is public, reads the connection and
            // transactions from this field rather than from a parameter.
            ActiveDatabase = pActiveDataBase;

            // Three reads run together: slot 0 the page of the view, slot 1 the currency list,
            // slot 2 the opening transactions used to find the opening date.
            this.MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[3];
            this.WorkingDataTableForList = new System.Data.DataTable[3];
            this.MySaveDataToDatabaseForList[0].TableName = "ViewAllStartBalances";
            this.MySaveDataToDatabaseForList[0].ID_FieldName = "OA_EntriesID";
            this.MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            this.MySaveDataToDatabaseForList[0].TableIsNotForUpdate = true;
            this.MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            // Only the view read is paged; PageCount and RowCount later come back on this same
            // descriptor.
            this.MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            this.MySaveDataToDatabaseForList[1].TableName = "OA_Currencies";
            this.MySaveDataToDatabaseForList[1].ID_FieldName = "OA_CurrenciesID";
            this.MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;

            this.MySaveDataToDatabaseForList[2].TableName = "OA_Transactions";
            this.MySaveDataToDatabaseForList[2].ID_FieldName = "OA_TransactionsID";
            // Only ID and date are selected. GetStartDate uses the first row, which is the lowest
            // ID because of the ORDERBY set below.
            this.MySaveDataToDatabaseForList[2].SQL_SELECT_String = "SELECT [OA_TransactionsID],[TransactionDate] FROM  [OA_Transactions]";
            this.MySaveDataToDatabaseForList[2].WHERE_String = "WHERE [IsStartBalance]=1 ";
            this.MySaveDataToDatabaseForList[2].ORDERBY_String = "[OA_TransactionsID]";
            this.MySaveDataToDatabaseForList[2].TableIsNotForUpdate = true;

            // Sort, permission filter and dimension filter are applied in ListRefresh, so a caller
            // can refresh with new filters on the same descriptors without rebuilding them.
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, pDPCCstruct);
        }

        /// <summary>
        /// Function is called within  ListFillData() functions.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable
                              , string Filter_String
                              , string SORT_String
                              , DPCCstruct pDPCCstruct
                                )
        {
            // ListFillData must have run first, since this method writes into the descriptors it
            // created and uses ActiveDatabase as set there.
            this.MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // The view's WHERE text is whatever GetViewPermission returns for the caller's filter;
            // the dimension filter is appended to it below.
            this.MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            // The permission filter and the dimension filter are joined with AND, and the
            // connector is left out when the permission filter is empty.
            if (this.ConstructEntriesWHERE(pDPCCstruct) != "")
            {
                // Example: a permission text of [A]=1 and currency IDs "3,5" give "[A]=1 AND
                // [ViewAllStartBalances].[OA_CurrenciesID] IN (3,5)". ConstructEntriesWHERE is
                // evaluated twice with the same input, once for the test and once for the text.
                this.MySaveDataToDatabaseForList[0].WHERE_String += (this.MySaveDataToDatabaseForList[0].WHERE_String == "" ? "" : " AND ") + this.ConstructEntriesWHERE(pDPCCstruct);
            }
            // All three descriptors and their result slots are handed to the tool in one call,
            // together with both connection kinds, their transactions and the adapters.
            if (!this.MyDORVOTRO_Tools.ReadDataFromDatabase
                        (-1
                       , this.MySaveDataToDatabaseForList
                       , this.WorkingDataTableForList
                       , this.ActiveDatabase.DBCeConnection
                       , ref this.DBCeSqlCeDataAdapter
                       , this.ActiveDatabase.oCeTrans
                       , this.ActiveDatabase.DBConnection
                       , ref this.DBSqlDataAdapter
                       , this.ActiveDatabase.oTrans
                       , this.ActiveDatabase.CommandTimeout
                       , this.ActiveDatabase.MSSQLProductVersion
                        )
               )
            {
                // The error is logged on the database object before the fallback read, so the
                // caller can see it even though a table is still returned.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                // After a failed read, the query is repeated with a condition that is always
                // false. Callers then still receive a table with the view's columns but no rows.
                this.MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                this.MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                // The result of this second read is not checked; the method returns false in any
                // case.
                this.MyDORVOTRO_Tools.ReadDataFromDatabase
                        (-1
                       , this.MySaveDataToDatabaseForList
                       , this.WorkingDataTableForList
                       , this.ActiveDatabase.DBCeConnection
                       , ref this.DBCeSqlCeDataAdapter
                       , this.ActiveDatabase.oCeTrans
                       , this.ActiveDatabase.DBConnection
                       , ref this.DBSqlDataAdapter
                       , this.ActiveDatabase.oTrans
                       , this.ActiveDatabase.CommandTimeout
                       , this.ActiveDatabase.MSSQLProductVersion
                        );
                try { ListDataTable = WorkingDataTableForList[0]; }
                catch { }
                // False tells the caller that the rows do not reflect its filter, even though
                // ListDataTable has been replaced by the zero-row fallback.
                return false;
            }

            // Slot order matches the descriptors: the view rows go to the caller, while the
            // currency list and the opening date stay on the object.
            ListDataTable = WorkingDataTableForList[0];
            CurrencyList = WorkingDataTableForList[1];
            // With no opening transaction, the date comes from the database start date returned by
            // Tools.
            TransactionDate = GetStartDate(WorkingDataTableForList[2], ActiveDatabase);

            return true;
        }

        /// <summary>
        /// Keeps only the parts that parse as integers, so the result can be placed in an IN list.
        /// Example: "3, x,5" gives "3,5". An empty input gives an empty string.
        /// </summary>
        private string IDList(string pIDs)
        {
            System.Collections.Generic.List<string> lIDs = new System.Collections.Generic.List<string>();
            foreach (string lPart in MyDORVOTRO_Tools.GetStringValue(pIDs).Split(','))
            {
                int lID;
                // Parsing and printing the number again drops spaces and any non-numeric text, so
                // only integers reach the SQL. Example: " 7 " becomes "7", and "7a" is dropped.
                if (int.TryParse(lPart.Trim(), out lID))
                {
                    lIDs.Add(lID.ToString());
                }
            }
            // An empty result is tested by the export queries, which then use 1=0 in place of an
            // IN list.
            return string.Join(",", lIDs);
        }

        /// <summary>
        /// Builds the dimension part of the flat list filter on ViewAllStartBalances. With
        /// SetNullIfIDIsEmpty, an empty cost centre or cost unit list becomes an IS NULL condition
        /// instead of no condition; ListFillDataForExport uses that, ListRefresh does not. Example:
        /// currency "2", cost centre "", cost unit "4" with the flag give "
        /// [ViewAllStartBalances].[OA_CurrenciesID] IN (2)AND
        /// [ViewAllStartBalances].[OA_CostCentreID] IS NULL AND
        /// [ViewAllStartBalances].[OA_CostUnitID] IN (4)".
        /// </summary>
        private string ConstructEntriesWHERE(DPCCstruct pDCPWstruct, bool SetNullIfIDIsEmpty = false)
        {
            string WHERE = "";
            // The values "0" and "-1" mean all currencies, so no currency condition is added.
            if (MyDORVOTRO_Tools.GetStringValue(pDCPWstruct.CurrenciesIDs) != "" && pDCPWstruct.CurrenciesIDs != "0" && pDCPWstruct.CurrenciesIDs != "-1")
            {
                WHERE = " [ViewAllStartBalances].[OA_CurrenciesID] IN (" + IDList(pDCPWstruct.CurrenciesIDs) + ")";
            }
            if (MyDORVOTRO_Tools.GetStringValue(pDCPWstruct.CostCentreIDs) != "")
            {
                // "AND" is written without spaces because each following fragment begins with a
                // space and the previous one ends with ")".
                if (WHERE != "") { WHERE += "AND"; }
                WHERE += " [ViewAllStartBalances].[OA_CostCentreID] IN (" + IDList(pDCPWstruct.CostCentreIDs) + ")";
            }
            else
                if (SetNullIfIDIsEmpty)
                {
                    if (WHERE != "") { WHERE += "AND"; }
                    WHERE += " [ViewAllStartBalances].[OA_CostCentreID] IS NULL ";
                }
            if (MyDORVOTRO_Tools.GetStringValue(pDCPWstruct.CostUnitIDs) != "")
            {
                if (WHERE != "") { WHERE += "AND"; }
                WHERE += " [ViewAllStartBalances].[OA_CostUnitID] IN (" + IDList(pDCPWstruct.CostUnitIDs) + ")";
            }
            else
                if (SetNullIfIDIsEmpty)
                {
                    if (WHERE != "") { WHERE += "AND"; }
                    WHERE += " [ViewAllStartBalances].[OA_CostUnitID] IS NULL ";
                }
            return WHERE;
        }

        /// <summary>
        /// FIll data for account-balance statistics 
        /// Took into account only valid entries 
        /// Sumup result until account tree root account
        /// Can not be used for set startBalace directly.
        /// </summary>
        public bool ListFillDataByChartOfAccounts(DataBase pActiveDataBase
                                                , ref DataTable ListDataTable
                                                , DPCCstruct pDPCCstruct
                                                , int SELECT_TOP_RecordsCount = 0
                                                , string Filter_String = ""
                                                , string SORT_String = ""
                                                 )
        {
            //Set additional parameters 
            ActiveDatabase = pActiveDataBase;

            // Three reads: slot 0 the chart rows from ViewStartBalances, slot 1 the opening
            // entries to add into them, slot 2 the opening transactions for the date.
            this.MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[3];
            this.WorkingDataTableForList = new System.Data.DataTable[3];
            ViewName = "ViewStartBalances";
            IDFieldName = "OA_AccountsID";
            this.MySaveDataToDatabaseForList[0].TableName = ViewName;
            this.MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            // Unlike ListFillData, no page number is set, and the chart rows are not marked
            // TableIsNotForUpdate.
            this.MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;

            this.MySaveDataToDatabaseForList[1].TableName = "ViewAllStartBalances";
            this.MySaveDataToDatabaseForList[1].ID_FieldName = "OA_EntriesID";
            this.MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;

            this.MySaveDataToDatabaseForList[2].TableName = "OA_Transactions";
            this.MySaveDataToDatabaseForList[2].ID_FieldName = "OA_TransactionsID";
            this.MySaveDataToDatabaseForList[2].SQL_SELECT_String = "SELECT [OA_TransactionsID],[TransactionDate] FROM  [OA_Transactions]";
            this.MySaveDataToDatabaseForList[2].WHERE_String = "WHERE [IsStartBalance]=1 ";
            this.MySaveDataToDatabaseForList[2].ORDERBY_String = "[OA_TransactionsID]";
            this.MySaveDataToDatabaseForList[2].TableIsNotForUpdate = true;

            // The ViewName set above is the view whose permission rule
            // ListRefreshByChartOfAccounts asks GetViewPermission for.
            return ListRefreshByChartOfAccounts(ref ListDataTable, Filter_String, SORT_String, pDPCCstruct);
        }

        /// <summary>
        /// Function is called within  ListFillDataByChartOfAccounts() function.
        /// </summary>
        public bool ListRefreshByChartOfAccounts(ref DataTable ListDataTable
                                       , string Filter_String
                                       , string SORT_String
                                       , DPCCstruct pDPCCstruct
                                        )
        {
            // Without an explicit sort, the chart is ordered by account number.
            this.MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String == "" ? "[Account]" : SORT_String;
            this.MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            // The entries filter always carries a cost centre and a cost unit condition, so with
            // no IDs given only entries with NULL in those columns are summed.
            this.MySaveDataToDatabaseForList[1].WHERE_String = this.ConstructEntriesWHEREByChartOfAccounts(pDPCCstruct);
            // FillBalancesByID depends on this order, because its search starts at the last
            // matched position instead of the first row.
            this.MySaveDataToDatabaseForList[1].ORDERBY_String = "[OA_AccountsID]";

            if (!this.MyDORVOTRO_Tools.ReadDataFromDatabase
                        (-1
                       , this.MySaveDataToDatabaseForList
                       , this.WorkingDataTableForList
                       , this.ActiveDatabase.DBCeConnection
                       , ref this.DBCeSqlCeDataAdapter
                       , this.ActiveDatabase.oCeTrans
                       , this.ActiveDatabase.DBConnection
                       , ref this.DBSqlDataAdapter
                       , this.ActiveDatabase.oTrans
                       , this.ActiveDatabase.CommandTimeout
                       , this.ActiveDatabase.MSSQLProductVersion
                        )
            )
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                // On failure the caller's table is left as it was passed in, unlike ListRefresh,
                // which hands back an empty fallback table.
                return false;
            }
            #region fill todate data

            ListDataTable = WorkingDataTableForList[0];
            EntriesForBalance = WorkingDataTableForList[1];
            TransactionDate = GetStartDate(WorkingDataTableForList[2], ActiveDatabase);
            // The order matters: each step reads the columns the previous one filled. Statistics
            // are reset, entries are added to their accounts, sums are carried up the tree, and
            // then empty rows are removed.
            AddStatisticsFields(pDPCCstruct);
            // The chart table must already carry the columns written here and in SumUp, such as
            // HasResult and the Start columns, since this path adds none of them.
            FillBalancesByID(ref ListDataTable, pDPCCstruct);
            SumUp(ref ListDataTable, pDPCCstruct);
            RemoveZeroResults(ref ListDataTable, pDPCCstruct);
            // AcceptChanges commits the computed values and drops the rows RemoveZeroResults
            // marked deleted, so the caller receives only the remaining rows, all unchanged.
            ListDataTable.AcceptChanges();

            #endregion fill todate data

            return true;
        }

        /// <summary>
        /// Builds the entries filter for the chart listing. Unlike ConstructEntriesWHERE, an empty
        /// cost centre or cost unit list always becomes IS NULL, and the connectors carry spaces.
        /// Example: currency "0", cost centre "1", cost unit "" give "
        /// [ViewAllStartBalances].[OA_CostCentreID] IN (1) AND
        /// [ViewAllStartBalances].[OA_CostUnitID] IS NULL ".
        /// </summary>
        private string ConstructEntriesWHEREByChartOfAccounts(DPCCstruct pDCPWstruct)
        {
            string WHERE = "";
            if (MyDORVOTRO_Tools.GetStringValue(pDCPWstruct.CurrenciesIDs) != "" && pDCPWstruct.CurrenciesIDs != "0" && pDCPWstruct.CurrenciesIDs != "-1")
            {
                WHERE = " [ViewAllStartBalances].[OA_CurrenciesID] IN (" + IDList(pDCPWstruct.CurrenciesIDs) + ")";
            }
            if (MyDORVOTRO_Tools.GetStringValue(pDCPWstruct.CostCentreIDs) != "")
            {
                WHERE += (WHERE == "" ? "" : " AND") + " [ViewAllStartBalances].[OA_CostCentreID] IN (" + IDList(pDCPWstruct.CostCentreIDs) + ")";
            }
            else
            {
                WHERE += (WHERE == "" ? "" : " AND") + " [ViewAllStartBalances].[OA_CostCentreID] IS NULL ";
            }
            if (MyDORVOTRO_Tools.GetStringValue(pDCPWstruct.CostUnitIDs) != "")
            {
                // No emptiness test is needed before this AND, because the cost centre part above
                // always adds text.
                WHERE += " AND [ViewAllStartBalances].[OA_CostUnitID] IN (" + IDList(pDCPWstruct.CostUnitIDs) + ")";
            }
            else
            {
                WHERE += " AND [ViewAllStartBalances].[OA_CostUnitID] IS NULL ";
            }
            return WHERE;
        }

        /// <summary>
        /// Gets begining date and date of start balance for period. If start balance is not exist then 
        /// date of opening of oerations with database is returned. 
        /// </summary>
        /// <returns></returns>
        private DateTime GetStartDate(DataTable TransactionDataTable, DataBase pActiveDataBase)
        {
            DateTime StartDate;

            // The cell is turned into text and parsed back with DateTime.Parse, which uses the
            // current culture on both sides.
            if (TransactionDataTable.Rows.Count > 0)
            {
                // The rows are ordered by OA_TransactionsID, so the oldest opening transaction
                // decides the date. Without any row, the database's operation start date is used.
                StartDate = DateTime.Parse(TransactionDataTable.Rows[0]["TransactionDate"].ToString());
            }
            else
            {
                StartDate = GetStartdateFromOA_Transaction(pActiveDataBase);
            }
            return StartDate;
        }

        /// <summary>
        /// Gets begining date and date of start balance for period. If start balance is not exist then 
        /// date of opening of oerations with database is returned. 
        /// </summary>
        /// <returns></returns>
        public DateTime GetStartDate(DataBase pActiveDataBase)
        {
            // Unlike the private overload, no transaction table is consulted here; the date comes
            // straight from Tools.GetStartDate.
            return GetStartdateFromOA_Transaction(pActiveDataBase);
        }

        // ----------------------------------
        // Get Start Date
        // ----------------------------------
        private DateTime GetStartdateFromOA_Transaction(DataBase pActiveDatabase)
        {
            // A separate Tools instance is created and disposed on every call instead of using the
            // MyDORVOTRO_BO_Tools field.
            Tools MyDORVOTRO_BO_Start_Tools = new Tools();

            DateTime lStartDate = MyDORVOTRO_BO_Start_Tools.GetStartDate(pActiveDatabase);
            MyDORVOTRO_BO_Start_Tools.Dispose();
            MyDORVOTRO_BO_Start_Tools = null;
            return lStartDate;
        }

        /// <summary>
        /// sumup the amount and recalculate balance for account, currency, PL, cost centre and cost unit where already table contains data for that dimensions.
        /// Add negative for opposite amount
        /// </summary>
        public void SyncronizeStartBalance(ref DataTable ListDataTable,
                                            int pOA_AccountsID,
                                            DPCCstruct pDPCCstruct,
                                            DataBase pActiveDataBase)
        {
            // Any exception inside is caught and ignored, so the method never reports a failure to
            // its caller.
            try
            {
                // The row is found by OA_AccountsID; -1 means the account is not in the list and
                // nothing changes.
                int ListLineIndex = MyDORVOTRO_Tools.FindInDataTable(ListDataTable, "OA_AccountsID", pOA_AccountsID.ToString(), 0, false);
                if (ListLineIndex != -1)
                {
                    // SumToUp is given this account's own ID rather than its parent's, so the walk
                    // starts at this row, bringing it to zero and netting it, before it goes on to
                    // each ancestor.
                    DataRow DR_To = ListDataTable.Rows[ListLineIndex];

                    // Every value is taken negated. SumToUp then removes this account's current
                    // contribution from all its ancestors, and SyncrinizeStatistic removes it from
                    // the totals row. Example: a stored debit of 100 is added to the parent as
                    // -100.
                    DebitStartBalance = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit balance"].ToString()) * -1, 8);
                    CreditStartBalance = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit balance"].ToString()) * -1, 8);

                    StartStockBalance = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start stock"].ToString()) * -1, 8);
                    StartStockAvalableBalance = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start stock available"].ToString()) * -1, 8);

                    DebitStartEquivalent = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent"].ToString()) * -1, 8);
                    CreditStartEquivalent = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent"].ToString()) * -1, 8);

                    DebitStartEquivalent2 = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent2"].ToString()) * -1, 8);
                    CreditStartEquivalent2 = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent2"].ToString()) * -1, 8);

                    // Quantity and register rate are only taken from leaf accounts; parent rows
                    // carry no meaningful quantity.
                    if (DR_To["Leaf"].ToString() == "True")
                    {
                        StartQuantityBalance = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start quantity"].ToString()) * -1, 8);
                        StartStockRegisterRate = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start stock register rate"].ToString()) * -1, 8);
                    }
                    //Add to parent
                    SumToUp(ref ListDataTable
                          , DR_To["OA_AccountsID"].ToString()
                          , DebitStartBalance
                          , CreditStartBalance

                          , StartStockBalance
                          , StartStockAvalableBalance

                          , DebitStartEquivalent
                          , CreditStartEquivalent

                          , DebitStartEquivalent2
                          , CreditStartEquivalent2
                           );
                    // The negated values are also subtracted from the totals row, so it stays
                    // consistent with the tree.
                    SyncrinizeStatistic();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sumup values from FillBalanceByID procedure to static statistic
        /// </summary>
        private void SyncrinizeStatistic()
        {
            // Statistics row 0 must exist, as AddStatisticsFields creates it on each chart
            // refresh; each column gets the matching instance field added.
            Statistics.Rows[0]["Start debit balance"] = MyDORVOTRO_Tools.GetDoubleValue(Statistics.Rows[0]["Start debit balance"].ToString()) + DebitStartBalance;
            Statistics.Rows[0]["Start credit balance"] = MyDORVOTRO_Tools.GetDoubleValue(Statistics.Rows[0]["Start credit balance"].ToString()) + CreditStartBalance;

            Statistics.Rows[0]["Start debit equivalent"] = MyDORVOTRO_Tools.GetDoubleValue(Statistics.Rows[0]["Start debit equivalent"].ToString()) + DebitStartEquivalent;
            Statistics.Rows[0]["Start credit equivalent"] = MyDORVOTRO_Tools.GetDoubleValue(Statistics.Rows[0]["Start credit equivalent"].ToString()) + CreditStartEquivalent;

            Statistics.Rows[0]["Start debit equivalent2"] = MyDORVOTRO_Tools.GetDoubleValue(Statistics.Rows[0]["Start debit equivalent2"].ToString()) + DebitStartEquivalent2;
            Statistics.Rows[0]["Start credit equivalent2"] = MyDORVOTRO_Tools.GetDoubleValue(Statistics.Rows[0]["Start credit equivalent2"].ToString()) + CreditStartEquivalent2;

            Statistics.Rows[0]["Start stock"] = MyDORVOTRO_Tools.GetDoubleValue(Statistics.Rows[0]["Start stock"].ToString()) + StartStockBalance;
            Statistics.Rows[0]["Start stock available"] = MyDORVOTRO_Tools.GetDoubleValue(Statistics.Rows[0]["Start stock available"].ToString()) + StartStockAvalableBalance;

            Statistics.Rows[0]["Start quantity"] = MyDORVOTRO_Tools.GetDoubleValue(Statistics.Rows[0]["Start quantity"].ToString()) + StartStockBalance;
            // The register rate of the totals row is set to 1, not summed.
            Statistics.Rows[0]["Start stock register rate"] = 1d;

            // AcceptChanges marks the totals row unchanged after the update.
            Statistics.AcceptChanges();
        }

        /// <summary>
        /// Fills start balances for export. Optionally adds accounts without start balance.
        /// </summary>
        public bool ListFillDataForExport(DataBase pActiveDatabase, DPCCstruct pDPCCstruct, string Filter_String = "", bool FillAccountsWithoutStartBalances = false)
        {
            // Without the extra accounts only the entries are read. With them, five more reads
            // supply the account list and the names shown for the selected or default dimensions.
            if (!FillAccountsWithoutStartBalances)
            {
                this.MyDataToDatabaseForExport = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[1];
                this.WorkingDataTableForExport = new System.Data.DataTable[1];
            }
            else
            {
                this.MyDataToDatabaseForExport = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[6];
                this.WorkingDataTableForExport = new System.Data.DataTable[6];
            }
            // Slot 0 is always read: opening entries sorted by currency, cost centre, cost unit
            // and account.
            this.MyDataToDatabaseForExport[0].TableName = "ViewAllStartBalances";
            this.MyDataToDatabaseForExport[0].ID_FieldName = "OA_EntriesID";
            this.MyDataToDatabaseForExport[0].ORDERBY_String = "[Currency],[Cost centre],[Cost unit],[Account]";

            // ViewName here is whichever view the last list fill set, and it selects the
            // permission rule applied to the caller's filter.
            this.MyDataToDatabaseForExport[0].WHERE_String = pActiveDatabase.GetViewPermission(ViewName,Filter_String);
            // The connector is added without testing the dimension part, which is never empty here
            // because SetNullIfIDIsEmpty makes cost centre and cost unit always add a condition.
            this.MyDataToDatabaseForExport[0].WHERE_String += (this.MyDataToDatabaseForExport[0].WHERE_String == "" ? "" : " AND ") + this.ConstructEntriesWHERE(pDPCCstruct, true);
            this.MyDataToDatabaseForExport[0].TableIsNotForUpdate = true;
            if (FillAccountsWithoutStartBalances)
            {
                // Slot 1 is the account list, filtered only by the caller's filter and sorted by
                // ID, which the merge in FillAdditionalAccounts requires.
                this.MyDataToDatabaseForExport[1].TableName = "ViewOA_Accounts";
                this.MyDataToDatabaseForExport[1].ORDERBY_String = "[OA_AccountsID]";
                this.MyDataToDatabaseForExport[1].WHERE_String = Filter_String;
                // Slots 2 to 4 fetch the names of the selected dimensions. With no valid ID the
                // condition is 1=0, so no row returns and the default name from slot 5 stays in
                // use.
                this.MyDataToDatabaseForExport[2].SQL_SELECT_String = "SELECT [Currency] FROM [OA_Currencies] WHERE " + (IDList(pDPCCstruct.CurrenciesIDs) == "" ? "1=0" : "[OA_CurrenciesID] IN (" + IDList(pDPCCstruct.CurrenciesIDs) + ")");
                this.MyDataToDatabaseForExport[3].SQL_SELECT_String = "SELECT [Name] FROM [OA_CostCentre] WHERE " + (IDList(pDPCCstruct.CostCentreIDs) == "" ? "1=0" : "[OA_CostCentreID] IN (" + IDList(pDPCCstruct.CostCentreIDs) + ")");
                this.MyDataToDatabaseForExport[4].SQL_SELECT_String = "SELECT [Name] FROM [OA_CostUnit] WHERE " + (IDList(pDPCCstruct.CostUnitIDs) == "" ? "1=0" : "[OA_CostUnitID] IN (" + IDList(pDPCCstruct.CostUnitIDs) + ")");
                // Slot 5 starts from OA_Parameters and right-joins the currency, cost centre and
                // cost unit tables to it, so a parameter row still comes back when a default is
                // not set, with NULL in that name.
                this.MyDataToDatabaseForExport[5].SQL_SELECT_String = "SELECT [C1].[Currency] AS [CurrenciesForShow],[C2].[Name] AS [CostCentreForShow],"
                                                     + "[C3].[Name] AS [CostUnitForShow] FROM [OA_Currencies] AS [C1] "
                                                     + "RIGHT JOIN ([OA_CostCentre] AS [C2] RIGHT JOIN ([OA_CostUnit] AS [C3] RIGHT JOIN [OA_Parameters] "
                                                     + " ON [C3].[OA_CostUnitID] = [OA_Parameters].[OA_CostUnitID] ) ON [C2].[OA_CostCentreID] = [OA_Parameters].[OA_CostCentreID] "
                                                     + " ) ON [C1].[OA_CurrenciesID] = [OA_Parameters].[RegisterCurrenciesID]  ";
            }
            // All descriptors are read in one call; on failure the method returns false and
            // EntriesForExport keeps its previous content.
            if
            (
                !this.MyDORVOTRO_Tools.ReadDataFromDatabase(
                -1
                , this.MyDataToDatabaseForExport
                , this.WorkingDataTableForExport
                , pActiveDatabase.DBCeConnection
                , pActiveDatabase.oCeTrans
                , pActiveDatabase.DBConnection
                , pActiveDatabase.oTrans
                , pActiveDatabase.CommandTimeout
                )
            )
            {
                pActiveDatabase.ErrorAdd(this.MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", this.MyDORVOTRO_Tools.ErrorDescription, this.MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                return false;
            }
            EntriesForExport = WorkingDataTableForExport[0];
            // Blank rows are only added when the account read returned rows; otherwise the export
            // holds only the existing entries.
            if (FillAccountsWithoutStartBalances && WorkingDataTableForExport[1].Rows.Count != 0)
            {
                string CurrenciesForShow = "";
                string CostCentreForShow = "";
                string CostUnitForShow = "";
                // Names of the default dimensions from OA_Parameters are used first; selected
                // dimensions then replace them where a row was found.
                if (WorkingDataTableForExport[5].Rows.Count != 0)
                {
                    CurrenciesForShow = WorkingDataTableForExport[5].Rows[0]["CurrenciesForShow"].ToString();
                    CostCentreForShow = WorkingDataTableForExport[5].Rows[0]["CostCentreForShow"].ToString();
                    CostUnitForShow = WorkingDataTableForExport[5].Rows[0]["CostUnitForShow"].ToString();
                }
                if (WorkingDataTableForExport[2].Rows.Count != 0)
                {
                    CurrenciesForShow = WorkingDataTableForExport[2].Rows[0]["Currency"].ToString();
                }
                if (WorkingDataTableForExport[3].Rows.Count != 0)
                {
                    CostCentreForShow = WorkingDataTableForExport[3].Rows[0]["Name"].ToString();
                }
                if (WorkingDataTableForExport[4].Rows.Count != 0)
                {
                    CostUnitForShow = WorkingDataTableForExport[4].Rows[0]["Name"].ToString();
                }

                // Example: defaults EUR, Main and General with cost centre 4 selected and named
                // Shop give blank rows showing EUR, Shop and General.
                FillAdditionalAccounts(pDPCCstruct, CurrenciesForShow, CostCentreForShow, CostUnitForShow);
            }
            return true;
        }

        /// <summary>
        /// Procedure for retreave all existing or selected accounts and join it with existing data for ViewManageStartBalances 
        /// </summary>
        private void FillAdditionalAccounts(DPCCstruct pDPCCstruct, string CurrenciesForShow, string CostCentreForShow, string CostUnitForShow)
        {
            // The export entries and the account list are merged like two sorted lists. Both are
            // ordered ascending by OA_AccountsID, and only accounts with no entry get a blank row
            // appended. With no entries at all, nothing is added.
            if (EntriesForExport.Rows.Count == 0)
            {
                return;
            }
            // Select with an empty filter returns all rows sorted by OA_AccountsID, so the merge
            // does not depend on the view's own row order.
            DataRow[] EntryDRs = EntriesForExport.Select("", "OA_AccountsID");
            int EntryDRsLastIndex = 0;
            int EntryDRsCount = EntryDRs.Length;
            // Account rows are taken in stored order, which the ORDERBY on slot 1 makes ascending
            // by ID.
            int AccountsCount = WorkingDataTableForExport[1].Rows.Count;
            DataRow AccountsDR;
            int OA_AccountsID_1 = 0;
            int OA_AccountsID_2 = 0;
            bool break_for = false;
            // Example: entries for accounts 2 and 5, accounts 1 to 6. Account 1 is below 2 and
            // gets a row; 2 matches and the index moves to entry 5; 3 and 4 are below 5 and get
            // rows; 5 matches, the index reaches 2 and is clamped back to 1; 6 is above 5, the
            // scan from index 2 finds nothing, and 6 gets a row.
            for (int i1 = 0; i1 < AccountsCount; i1++)
            {
                AccountsDR = WorkingDataTableForExport[1].Rows[i1];
                OA_AccountsID_1 = MyDORVOTRO_Tools.GetIntValue(AccountsDR["OA_AccountsID"].ToString());
                OA_AccountsID_2 = MyDORVOTRO_Tools.GetIntValue(EntryDRs[EntryDRsLastIndex]["OA_AccountsID"].ToString());
                // The account lies below the current entry's account, so it has no entry and gets
                // an empty row.
                if (OA_AccountsID_1 < OA_AccountsID_2)
                {
                    AddRecord(AccountsDR, pDPCCstruct, CurrenciesForShow, CostCentreForShow, CostUnitForShow);
                }
                else if (OA_AccountsID_1 == OA_AccountsID_2)
                {
                    // A match only advances the index by one. Further entries for the same account
                    // are passed later by the forward scan of the next, larger account.
                    EntryDRsLastIndex++;
                }
                else
                {
                    // The account lies above the current entry position. The loop scans forward
                    // for a matching entry: a match moves past it, and a larger ID stops the scan,
                    // meaning the account has none.
                    break_for = false;
                    for (int i2 = EntryDRsLastIndex + 1; i2 < EntryDRsCount; i2++)
                    {
                        OA_AccountsID_2 = MyDORVOTRO_Tools.GetIntValue(EntryDRs[i2]["OA_AccountsID"].ToString());
                        if (OA_AccountsID_1 > OA_AccountsID_2)
                        {
                            // Entries for accounts below the current one are skipped, since no
                            // later account in ascending order can match them.
                            EntryDRsLastIndex = i2;
                        }
                        else if (OA_AccountsID_1 == OA_AccountsID_2)
                        {
                            EntryDRsLastIndex = i2 + 1;
                            break_for = true;
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (!break_for)
                    {
                        AddRecord(AccountsDR, pDPCCstruct, CurrenciesForShow, CostCentreForShow, CostUnitForShow);
                    }
                }

                // The index is kept inside the entry array, because the comparison at the top of
                // the loop reads it without a bounds check.
                if (EntryDRsLastIndex >= EntryDRsCount)
                {
                    // Once all entries are used, each remaining account is compared with the last
                    // entry, falls into the larger-ID branch, finds nothing in the scan and gets a
                    // blank row.
                    EntryDRsLastIndex = EntryDRsCount - 1;
                }
            }
        }

        /// <summary>
        /// Creates one blank export row for an account without an opening entry. Amounts,
        /// equivalents and quantities are zero, the entry and transaction IDs are 0, names and item
        /// data come from the account row, and the display names are the ones resolved in
        /// ListFillDataForExport. The row is added to EntriesForExport only, not to the database.
        /// </summary>
        private void AddRecord(DataRow AccountsDR, DPCCstruct pDPCCstruct, string CurrenciesForShow, string CostCentreForShow, string CostUnitForShow)
        {
            DataRow NewRow = EntriesForExport.NewRow();

            NewRow["OA_EntriesID"] = 0;
            NewRow["Account"] = AccountsDR["Account"];
            NewRow["Account name"] = AccountsDR["Name"];
            NewRow["Start debit balance"] = 0d;
            NewRow["Start credit balance"] = 0d;

            NewRow["Currency"] = CurrenciesForShow;
            NewRow["Start stock available"] = 0d;

            NewRow["Start debit equivalent"] = 0d;
            NewRow["Start credit equivalent"] = 0d;
            NewRow["Start debit equivalent2"] = 0d;
            NewRow["Start credit equivalent2"] = 0d;
            NewRow["Is rate fixed"] = false;
            NewRow["Cost centre"] = CostCentreForShow;
            NewRow["Cost unit"] = CostUnitForShow;
            NewRow["Start quantity"] = 0d;
            NewRow["Unit"] = AccountsDR["Unit"];
            NewRow["OA_AccountsID"] = AccountsDR["OA_AccountsID"];

            // The new row stores the selected dimension ID strings as given, so it belongs to the
            // same combination as the export filter.
            NewRow["OA_CurrenciesID"] = pDPCCstruct.CurrenciesIDs;
            // Transaction ID 0 leaves the row unlinked to any opening transaction.
            NewRow["OA_TransactionsID"] = 0;
            NewRow["OA_CostCentreID"] = pDPCCstruct.CostCentreIDs;
            NewRow["OA_CostUnitID"] = pDPCCstruct.CostUnitIDs;
            NewRow["IsStartBalance"] = true;
            NewRow["OA_ItemsID"] = AccountsDR["OA_ItemsID"];
            NewRow["Item type"] = AccountsDR["Item type"];

            NewRow["OA_DebitorCreditorID"] = AccountsDR["OA_DebitorCreditorID"];
            NewRow["Is person"] = AccountsDR["Is person"];
            NewRow["Start quantity"] = 0d;
            NewRow["Stock register rate"] = 0d;
            NewRow["Category"] = AccountsDR["Category"];
            NewRow["OA_StockUnitsID"] = AccountsDR["OA_StockUnitsID"];

            // The row is appended after the entry rows, so blank rows follow the sorted entries
            // instead of being merged into their order.
            EntriesForExport.Rows.Add(NewRow);
        }

        //
        // Set Zakljucno stanje per Account
        //

        /// <summary>
        /// Sets transaction date of start balance transaction. If no start balance transaction is exist then it is added at pres time of funcion  
        /// call. 
        /// </summary>
        /// <returns></returns>
        public bool SetStartDate(DateTime StartDate, bool RecalculateEquivalent, bool RecalculateEquivalent2, DataBase pActiveDatabase)
        {
            // Stays true unless a lookup leaves an error text or a command fails.
            bool retVal = true;

            //Check is transaction date less or equal than not start balance transactoins
            string GreaterStartDate = MyDORVOTRO_Tools.GetValue("[TransactionDate]", 
                                                            "[OA_Transactions]",
                                                            "[Delay]=0 AND [IsStartBalance]=0 AND [TransactionDate]<=" 
                                                            + this.MyDORVOTRO_Tools.SQLDateTime(StartDate, pActiveDatabase.isDBCompactEdition),
                                                            pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            // Any ordinary transaction (Delay 0, not an opening one) dated on or before the new
            // date blocks the change with 51024. Example: with an invoice on the 10th, a new
            // opening date of the 10th fails and the 9th passes.
            if(GreaterStartDate != "")
            {
                pActiveDatabase.ErrorAdd(51024, "", "<T>Detect transaction with date</T> [<D>" + GreaterStartDate + "</D>] <T>which is less or equal than</T> [<D>" + StartDate + "</D>]", 
                                         "", ErrorTypeENUM.ErrorType_Error,
                                         Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetStartDate", "JaldaDor", 0);
                return false;
            }

            // Only the first opening transaction's ID is needed; an empty result means none exists
            // and one is inserted below.
            string ExistingOA_TransactionsID = MyDORVOTRO_Tools.GetValue(   "[OA_TransactionsID]", 
                                                                        "[OA_Transactions]", 
                                                                        "[IsStartBalance]=1", 
                                                                        pActiveDatabase.DBCeConnection,
                                                                        pActiveDatabase.DBConnection,
                                                                        pActiveDatabase.CommandTimeout,
                                                                        pActiveDatabase.oCeTrans,
                                                                        pActiveDatabase.oTrans);


            // An error description left on the tool after the lookup makes the result false.
            if (MyDORVOTRO_Tools.ErrorDescription != "")
            {
                retVal = false;
            }
            else if (ExistingOA_TransactionsID == "")
            {
                // The period is checked for the new date alone here, since there is no old opening
                // date to compare.
                if (!MyCheckOperationPeriod.CheckDate(StartDate, pActiveDatabase))
                {
                    // An operation period failure carrying error 51070 is cleared and the change
                    // goes ahead. Any other failure gets the note added by InsertStartMessage and
                    // stops the call.
                    if (pActiveDatabase.Error_IsErrorNumberExists(51070) > -1)
                    {
                        pActiveDatabase.ErrorClear();
                    }
                    else
                    {
                        this.InsertStartMessage(pActiveDatabase);
                        return false;
                    }
                }
                // The new opening transaction gets IsStartBalance 1 and Delay 0; SQLDateTime
                // formats the date for the edition in use.
                retVal = MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_Transactions] ([IsStartBalance],[Delay],[TransactionDate]) VALUES(1,0," +MyDORVOTRO_Tools.SQLDateTime(StartDate, pActiveDatabase.isDBCompactEdition) + ")",
                                                pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.MakeActionLog, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans,
                                                pActiveDatabase.OA_UsersID, "StartBalance", "OA_Transactions", 0, false);
                if (!retVal)
                {
                    pActiveDatabase.ErrorAdd(51024, "", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                                    Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                                                    "SetStartDate", "JaldaDor", 0);
                    return retVal;
                }
            }
            else
            {
                string oldTransactionDate = MyDORVOTRO_Tools.GetValue("SELECT [TransactionDate] From [OA_Transactions] WHERE [OA_TransactionsID] ="
                                                + ExistingOA_TransactionsID, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);

                // The check compares the old opening date with the new one, so both have to lie in
                // an allowed period.
                DateTime TransactionDate = MyDORVOTRO_Tools.GetDateTimeValue(DateTime.Parse(oldTransactionDate), true);

                if (!MyCheckOperationPeriod.Check(false, false, TransactionDate, StartDate, pActiveDatabase, null, null))
                {
                    if (pActiveDatabase.Error_IsErrorNumberExists(51070) > -1)
                    {
                        pActiveDatabase.ErrorClear();
                    }
                    else
                    {
                        this.InsertStartMessage(pActiveDatabase);
                        return false;
                    }
                }
                // The UPDATE matches every opening transaction by its flag, while the found ID is
                // only passed along for the action log.
                retVal = MyDORVOTRO_Tools.RunSQLCommand( "UPDATE [OA_Transactions] SET [TransactionDate]=" + MyDORVOTRO_Tools.SQLDate(StartDate)
                                                    + " WHERE [IsStartBalance]=1",
                                                     pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout,
                                                     pActiveDatabase.MakeActionLog, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans, pActiveDatabase.OA_UsersID, "StartBalance",
                                                     "OA_Transactions", MyDORVOTRO_Tools.GetIntValue(ExistingOA_TransactionsID.ToString()), false);
                if (!retVal)
                {
                    pActiveDatabase.ErrorAdd(51024, "", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                                    Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                                                    "SetStartDate", "JaldaDor", 0);
                    return retVal;
                }
            }
            // The field keeps the new date, so a later Update on this instance checks and writes
            // it.
            TransactionDate = StartDate;
            if (RecalculateEquivalent || RecalculateEquivalent2)
            {
                Currency MyCurrency = new Currency();
                DataTable CurrenciesDataTable = new DataTable();
                // The filter starts with " AND" because it is appended to an existing WHERE
                // clause. It limits the recalculation to opening entries that do not use a fixed
                // rate.
                string Filter = " AND [IsRateFixed]=0"
                                + " AND [OA_TransactionsID] IN (SELECT [OA_TransactionsID] FROM [OA_Transactions] WHERE [IsStartBalance]=1)";
                // Only the date is set on the structure passed to the currency list.
                DPCCstruct DPCC = new DPCCstruct();
                DPCC.Date = StartDate;
                // If the currency list cannot be read, no equivalents change and the result of the
                // date change is returned.
                if (!MyCurrency.ListFillData(pActiveDatabase, ref CurrenciesDataTable,DPCC, 0, "", ""))
                {
                    MyCurrency.Dispose();
                    MyCurrency = null;
                    CurrenciesDataTable = null;
                    return retVal;
                }
                // Each currency row issues one UPDATE per requested equivalent across all its
                // opening entries; retVal holds the result of the last command that ran.
                foreach (System.Data.DataRow DataRow in CurrenciesDataTable.Rows)
                {
                    if (RecalculateEquivalent)
                    {
                        // Equivalent = Amount × NumberOfUnits × Rate of the currency on the new
                        // start date. Example: 100 × 1 × 1.95 = 195. Entries with IsRateFixed=1
                        // are left unchanged.
                        retVal = MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Entries] SET [Equivalent]=[Amount] * "
                                                    + MyDORVOTRO_Tools.SQLNumber(MyDORVOTRO_Tools.GetDoubleValue(DataRow["NumberOfUnits"].ToString()).ToString())
                                                    + " * " + MyDORVOTRO_Tools.SQLNumber(MyDORVOTRO_Tools.GetDoubleValue(DataRow["Rate"].ToString()).ToString())
                                                    + " WHERE [OA_CurrenciesID]=" + DataRow["OA_CurrenciesID"] + Filter,
                                                    pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout,
                                                    pActiveDatabase.MakeActionLog, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans, pActiveDatabase.OA_UsersID, "RecalculateStartBaalances",
                                                    "OA_Entries", 0, false);
                    }
                    // Equivalent2 uses the same formula with NumberOfUnits2 and Rate2.
                    if (RecalculateEquivalent2)
                    {
                        retVal = MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Entries] SET [Equivalent2]=[Amount] * "
                                                    + MyDORVOTRO_Tools.SQLNumber(MyDORVOTRO_Tools.GetDoubleValue(DataRow["NumberOfUnits2"].ToString()).ToString())
                                                    + " * " + MyDORVOTRO_Tools.SQLNumber(MyDORVOTRO_Tools.GetDoubleValue(DataRow["Rate2"].ToString()).ToString())
                                                    + " WHERE [OA_CurrenciesID]=" + DataRow["OA_CurrenciesID"] + Filter,
                                                    pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout,
                                                    pActiveDatabase.MakeActionLog, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans, pActiveDatabase.OA_UsersID, "RecalculateStartBaalances",
                                                    "OA_Entries", 0, false);
                    }
                }
                // After recalculation, opening entries that carry no value at all are deleted so
                // that no empty rows remain.
                retVal = MyDORVOTRO_Tools.RunSQLCommand("DELETE [OA_Entries] WHERE [OA_TransactionsID] IN (SELECT [OA_TransactionsID] FROM [OA_Transactions] WHERE [IsStartBalance]=1) AND [Amount]=0 AND [Equivalent]=0 AND [Equivalent2]=0 AND [Quantity]=0 AND [Stock]=0 AND [StockAvailable]=0 AND [IsRateFixed]=0 AND [Rate]=0 AND [Rate2]=0",
                                                pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout,
                                                pActiveDatabase.MakeActionLog, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans, pActiveDatabase.OA_UsersID, "RecalculateStartBaalances",
                                                "OA_Entries", 0, false);

                MyCurrency.Dispose();
                MyCurrency = null;
                CurrenciesDataTable = null;
            }
            return retVal;
        }

        private void InsertStartMessage(DataBase pActiveDatabase)
        {
            // This walks the error list and prefixes every 51071 error with a hint about the
            // operation period. It does not add new rows.
            for (int i = (pActiveDatabase.ErrorDataTable.Rows.Count-1);i>=0;i--)
            {
                if (MyDORVOTRO_BO_Tools.GetInt(pActiveDatabase.ErrorDataTable.Rows[i]["ErrorNumber"].ToString()) == 51071)
                {
                    pActiveDatabase.ErrorDataTable.Rows[i]["Comment"] = "<T>For changing start date or start balance please set operation period as [unlimmeted]!</T>\n" + pActiveDatabase.ErrorDataTable.Rows[i]["Comment"].ToString();
                }    
            }
        }
        /// <summary>
        /// This function gets properties for account stored in account Database. 
        /// </summary>
        /// <returns></returns>

        public bool SetAccount(int pOA_AccountsID, DPCCstruct pDPCCstruct, int pOA_EntryesID, DataBase pActiveDatabase)
        {
            // The first Get runs with entry ID 0 and only finds whichever entry already exists for
            // this account, currency, cost centre and cost unit. If that entry is not the one
            // being edited, the combination is already taken and error 51025 is raised instead of
            // creating a second opening entry. The second Get then loads the entry actually being
            // edited.
            if (!Get(pOA_AccountsID, pDPCCstruct, pActiveDatabase, 0))
            {
                return false;
            }
            // OA_EntriesID comes from the first Get and identifies an entry already stored for
            // this combination.
            if (OA_EntriesID != 0 && OA_EntriesID != pOA_EntryesID)
            {
                pActiveDatabase.ErrorAdd(51025, "", "<T>Account</T>=" + MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + pOA_AccountsID, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection,
                pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans) + MyDORVOTRO_BO_Tools.ConstructDPCCString(pDPCCstruct, pActiveDatabase), "", ErrorTypeENUM.ErrorType_Error,
                System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetAccountsID", "JaldaDor", 0);
                return false;
            }
            if (!Get(pOA_AccountsID, pDPCCstruct, pActiveDatabase, pOA_EntryesID))
            {
                return false;
            }
            // Update writes into row 0 of both tables, so a missing row is created before saving a
            // new entry.
            if (TransacitonsDataTable_.Rows.Count == 0)
            {
                TransacitonsDataTable_.Rows.Add();
            }
            if (StartBalanceDataTable_.Rows.Count == 0)
            {
                StartBalanceDataTable_.Rows.Add();
            }
            // The key is set again after Get, because GetProperties replaces OA_AccountsID with
            // the account stored on the loaded entry.
            OA_AccountsID = pOA_AccountsID;
            // CurrenciesIDs is expected to hold a single ID here; GetIntValue converts it.
            OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(pDPCCstruct.CurrenciesIDs.ToString());
            // A null cost centre or cost unit keeps the value Get derived from the structure.
            if (pDPCCstruct.CostCentreIDs != null)
            {
                OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(pDPCCstruct.CostCentreIDs.ToString());
            }
            if (pDPCCstruct.CostUnitIDs != null)
            {
                OA_CostUnitID = MyDORVOTRO_Tools.GetIntValue(pDPCCstruct.CostUnitIDs.ToString());
            }
            // Insert is chosen even when an entry exists. DBUpdateAction chooses update or insert
            // by OA_EntriesID, and this value only feeds the permission check and keeps the
            // zero-row rule in SetProperties from deleting the row.
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            // The amounts loaded by Get are saved unchanged, so the entry moves to the new account
            // and dimensions together with its values.
            if (!Update(pOA_EntryesID, false))
            {
                return false;
            }
            return true;
        }

        //
        // Set Zakljucno stanje per Account, Currency, Cost Centre and Cost unit
        //

        /// <summary>
        /// This function gets properties for account stored in account Database. 
        /// 
        /// </summary>
        /// <returns></returns>

        public bool SetAccount(string pAccount,DPCCstruct pDPCCstruct,int pOA_EntryesID,DataBase pActiveDatabase)
        {
            // The first Get runs with entry ID 0 and only detects an existing entry for the same
            // account and dimensions. A different existing entry means the combination is taken,
            // and the call fails with 51025.
            if (!Get(pAccount, pDPCCstruct, pActiveDatabase, 0))
            {
                return false;
            }
            // Same duplicate test as the ID overload, with the account shown by the name given.
            if (OA_EntriesID != 0 && OA_EntriesID != pOA_EntryesID)
            {
                pActiveDatabase.ErrorAdd(51025, "", "<T>Account</T>=" + pAccount + MyDORVOTRO_BO_Tools.ConstructDPCCString(pDPCCstruct, pActiveDatabase), "", ErrorTypeENUM.ErrorType_Error,
                System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetAccountsID", "JaldaDor", 0);
                return false;
            }
            if (!Get(pAccount, pDPCCstruct, pActiveDatabase, pOA_EntryesID))
            {
                return false;
            }
            if (TransacitonsDataTable_.Rows.Count == 0)
            {
                TransacitonsDataTable_.Rows.Add();
            }
            if (StartBalanceDataTable_.Rows.Count == 0)
            {
                StartBalanceDataTable_.Rows.Add();
            }
            // The account ID is looked up by name again, since Get leaves OA_AccountsID at the
            // account stored on the loaded entry.
            OA_AccountsID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "Account=N'" + pAccount.Replace("'", "''") +"'",pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection,pActiveDatabase.CommandTimeout,pActiveDatabase.oCeTrans,pActiveDatabase.oTrans));
            OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(pDPCCstruct.CurrenciesIDs.ToString());
            if (pDPCCstruct.CostCentreIDs != null)
            {
                OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(pDPCCstruct.CostCentreIDs.ToString());
            }
            if (pDPCCstruct.CostUnitIDs != null)
            {
                OA_CostUnitID = MyDORVOTRO_Tools.GetIntValue(pDPCCstruct.CostUnitIDs.ToString());
            }
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            if (!Update(pOA_EntryesID, false))
            {
                return false;
            }
            return true;
        }

        //
        // Set Zakljucno stanje per Account, Currency, Cost Centre and Cost unit
        //

        /// <summary>
        /// Sets start balance by names of account, currency, cost centre and cost unit.
        /// </summary>
        /// <returns></returns>
        public bool SetStartBalanceByNames(
                                            DataBase pActiveDatabase
                                          , string pAccount
                                          , string pCuerrency
                                          , string pCostCentre
                                          , string pCostUnit
                                          , double pDebitStartBalance
                                          , double pCreditStartBalance
                                          , bool pIsRateFixed
                                          , double pDebitStartEquivalent
                                          , double pCreditStartEquivalent
                                          , double pDebitStartEquivalent2
                                          , double pCreditStartEquivalent2
                                          , double pStartStockBalance
                                          , double pStartStockAvalableBalance
                                          , string pStockUnit
                                          , int pOA_EntriesID = 0)
        {
            // The DPCC object is kept between calls, and every dimension is set again each time.
            // Empty names fall back to the database defaults.
            if(lDPCC == null) {lDPCC = new DPCC();}
            if (pCuerrency == "")
            {
                // The default currency is the database's register currency.
                lDPCC.CurrenciesIDs = pActiveDatabase.RegisterCurrenciesID.ToString();
            }
            else
            {
                // An empty result from the name lookup means no such currency exists.
                lDPCC.CurrenciesIDs = MyDORVOTRO_Tools.GetValue("[OA_CurrenciesID]", "[OA_Currencies]", "WHERE [Currency]=N'" + MyDORVOTRO_Tools.GetStringValue(pCuerrency).Replace("'", "''") + "'", 
                                                            pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
                // An unknown currency name stops the call with 51058 before anything is saved.
                if (lDPCC.CurrenciesIDs == "")
                {
                    pActiveDatabase.ErrorAdd(51058, "", "<T>Currency</T> [" + pCuerrency + "]", "", ErrorTypeENUM.ErrorType_Error,
                                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetStartBalanceByNames", "JaldaDor", 0);
                    return false;
                }
            }
            if (pCostCentre == "")
            {
                lDPCC.CostCentreIDs = pActiveDatabase.OA_CostCentreID.ToString();
            }
            else
            {
                lDPCC.CostCentreIDs = MyDORVOTRO_Tools.GetValue("[OA_CostCentreID]", "[OA_CostCentre]", "WHERE [Name]=N'" + MyDORVOTRO_Tools.GetStringValue(pCostCentre).Replace("'", "''") + "'", pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection,
                pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
                if (lDPCC.CostCentreIDs == "")
                {
                    pActiveDatabase.ErrorAdd(51052, "", "<T>Cost centre</T> [" + pCostCentre + "]", "", ErrorTypeENUM.ErrorType_Error, 
                                                Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetStartBalanceByNames", "JaldaDor", 0);
                    return false;
                }
            }
            if (pCostUnit == "")
            {
                lDPCC.CostUnitIDs = pActiveDatabase.OA_CostUnitID.ToString();
            }
            else
            {
                lDPCC.CostUnitIDs = MyDORVOTRO_Tools.GetValue("[OA_CostUnitID]", "[OA_CostUnit]", "WHERE [Name]=N'" + MyDORVOTRO_Tools.GetStringValue(pCostUnit).Replace("'", "''") + "'", pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection,
                pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
                if (lDPCC.CostUnitIDs == "")
                {
                    pActiveDatabase.ErrorAdd(51055, "", "<T>Cost unit</T> [" + pCostUnit + "]", "", ErrorTypeENUM.ErrorType_Error,
                                             Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetStartBalanceByNames",
                                             "JaldaDor", 0);
                    return false;
                }
            }

            // The resolved IDs travel in lDPCC; SetStartBalance reads them through its Structure.
            return SetStartBalance(pActiveDatabase
                                 , pAccount
                                 , lDPCC
                                 , pDebitStartBalance
                                 , pCreditStartBalance
                                 , pIsRateFixed
                                 , pDebitStartEquivalent
                                 , pCreditStartEquivalent
                                 , pDebitStartEquivalent2
                                 , pCreditStartEquivalent2
                                 , pStartStockBalance
                                 , pStartStockAvalableBalance
                                 , pStockUnit
                                 , pOA_EntriesID);

        }

        /// <summary>
        /// Stores a complete opening entry for an account name and the given dimensions. Get loads
        /// the existing entry, or zeros when none exists, the given values replace the loaded ones,
        /// and Update saves. With pOA_EntriesID 0 the entry is found by account and dimensions; a
        /// nonzero ID loads that entry. An empty account name fails with 51023 before anything is
        /// read.
        /// </summary>
        public bool SetStartBalance(DataBase pActiveDatabase
                                   , string pAccount
                                   , DPCC pDPCC
                                   , double pDebitStartBalance
                                   , double pCreditStartBalance
                                   , bool pIsRateFixed
                                   , double pDebitStartEquivalent
                                   , double pCreditStartEquivalent
                                   , double pDebitStartEquivalent2
                                   , double pCreditStartEquivalent2
                                   , double pStartStockBalance
                                   , double pStartStockAvalableBalance
                                   , string pStockUnit
                                   , int pOA_EntriesID = 0)
        {
            if (pAccount == "")
            {
                pActiveDatabase.ErrorAdd(51023, "", "<T>Account</T> [" + pAccount + "]", "", ErrorTypeENUM.ErrorType_Error,
                                Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetStartBalanceByNames", "JaldaDor", 0);
                return false;
            }
            // Get also sets ActiveDatabase, which Update needs.
            if (!Get(pAccount, pDPCC.Structure, pActiveDatabase, pOA_EntriesID))
            {
                return false;
            }
            if (TransacitonsDataTable_.Rows.Count == 0)
            {
                TransacitonsDataTable_.Rows.Add();
            }
            if (StartBalanceDataTable_.Rows.Count == 0)
            {
                StartBalanceDataTable_.Rows.Add();
            }
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            IsRateFixed = pIsRateFixed;
            DebitStartBalance = pDebitStartBalance;
            CreditStartBalance = pCreditStartBalance;
            // Without a fixed rate, equivalents are derived from the currency rate valid on the
            // opening date and rounded to 8 places. Example: 100 at a rate of 1.5 gives 150.
            if (!IsRateFixed)
            {
                // The rate date comes from the public GetStartDate, so it is the date from
                // Tools.GetStartDate rather than the TransactionDate loaded by Get.
                MyCurrency.GetRate(GetStartDate(pActiveDatabase), MyDORVOTRO_Tools.GetIntValue(pDPCC.Structure.CurrenciesIDs), pActiveDatabase, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
                DebitStartEquivalent = Math.Round(pDebitStartBalance * MyCurrency.CurrencyRate, 8);
                CreditStartEquivalent = Math.Round(pCreditStartBalance * MyCurrency.CurrencyRate, 8);
                DebitStartEquivalent2 = Math.Round(pDebitStartBalance * MyCurrency.CurrencyRate2, 8);
                CreditStartEquivalent2 = Math.Round(pCreditStartBalance * MyCurrency.CurrencyRate2, 8);
            }
            else
            {
                // With a fixed rate, the equivalents are stored exactly as given.
                DebitStartEquivalent = pDebitStartEquivalent;
                CreditStartEquivalent = pCreditStartEquivalent;
                DebitStartEquivalent2 = pDebitStartEquivalent2;
                CreditStartEquivalent2 = pCreditStartEquivalent2;
            }

            // Quantity, stock and available stock all start from the stock value with register
            // rate 1. Available stock is then replaced by its own parameter.
            StartQuantityBalance = pStartStockBalance;
            StartStockBalance = pStartStockBalance;
            StartStockAvalableBalance = pStartStockBalance;
            StartStockRegisterRate = 1;
            StockUnit = pStockUnit;
            StartStockAvalableBalance = pStartStockAvalableBalance;

            if (!Update(pOA_EntriesID, false))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Set Zakljucno stanje per Account, Currency, Cost Centre and Cost unit as input parameter ID.
        /// 
        /// </summary>
        public bool SetStartBalance(int pOA_AccountsID,
                                    DPCCstruct pDPCCstruct
                                  , double pDebitStartBalance
                                  , double pCreditStartBalance
                                  , int pOA_EntryesID
                                  , DataBase pActiveDatabase
                                  , bool RemoveZeroResultRecord
                                  )
        {
            // Get loads the entry, or zero values when none exists, before the new amounts are
            // applied.
            if (!Get(pOA_AccountsID, pDPCCstruct, pActiveDatabase, pOA_EntryesID))
            {
                return false;
            }
            if (TransacitonsDataTable_.Rows.Count == 0)
            {
                TransacitonsDataTable_.Rows.Add();
            }
            if (StartBalanceDataTable_.Rows.Count == 0)
            {
                StartBalanceDataTable_.Rows.Add();
            }
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            DebitStartBalance = pDebitStartBalance;
            // When the stored entry has a fixed rate, the equivalents loaded by Get are kept
            // unchanged.
            CreditStartBalance = pCreditStartBalance;
            // IsRateFixed here is the value loaded by Get from the stored entry. The rate lookup
            // uses the date given in the DPCC structure, not the opening date.
            if (!IsRateFixed)
            {
                MyCurrency.GetRate(pDPCCstruct.Date, MyDORVOTRO_Tools.GetIntValue(pDPCCstruct.CurrenciesIDs), pActiveDatabase, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
                DebitStartEquivalent = Math.Round(pDebitStartBalance * MyCurrency.CurrencyRate, 8);
                CreditStartEquivalent = Math.Round(pCreditStartBalance * MyCurrency.CurrencyRate, 8);
                DebitStartEquivalent2 = Math.Round(pDebitStartBalance * MyCurrency.CurrencyRate2, 8);
                CreditStartEquivalent2 = Math.Round(pCreditStartBalance * MyCurrency.CurrencyRate2, 8);
            }
            // Entry ID 0 is passed, yet an entry loaded by Get is still updated, because
            // DBUpdateAction looks at OA_EntriesID. With RemoveZeroResultRecord, all-zero values
            // make SetProperties delete the row.
            if (!Update(0, RemoveZeroResultRecord))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Set is rate fixed as input parameter ID.
        /// 
        /// </summary>
        public bool SetIsRateFixed(bool pIsRateFixed,int pOA_AccountsID,DPCCstruct pDPCCstruct, DataBase pActiveDataBase)
        {
            // With entry ID 0, Get finds the entry by account and dimensions. When none exists, a
            // new entry with zero amounts is stored that carries only the flag, since the insert
            // action keeps the zero-row rule from removing it.
            if (!Get(pOA_AccountsID, pDPCCstruct, pActiveDataBase, 0))
            {
                return false;
            }
            if (TransacitonsDataTable_.Rows.Count == 0)
            {
                TransacitonsDataTable_.Rows.Add();
            }
            if (StartBalanceDataTable_.Rows.Count == 0)
            {
                StartBalanceDataTable_.Rows.Add();
            }
            IsRateFixed = pIsRateFixed;
            // The key is set again after Get, as in SetAccount, because Get may take the account
            // from the stored row.
            OA_AccountsID = pOA_AccountsID;
            OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(pDPCCstruct.CurrenciesIDs.ToString());
            if (pDPCCstruct.CostCentreIDs !=null)
            {
                OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(pDPCCstruct.CostCentreIDs.ToString());
            }
            if (pDPCCstruct.CostUnitIDs != null)
            {
                OA_CostUnitID = MyDORVOTRO_Tools.GetIntValue(pDPCCstruct.CostUnitIDs.ToString());
            }
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            if (!Update(0, false))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Set is rate fixed per Account, Currency, Cost Centre and Cost unit as input parameter name.
        /// 
        /// </summary>
        public bool SetIsRateFixed(bool pIsRateFixed,string pAccount,DPCCstruct pDPCCstruct,DataBase pActiveDatabase)
        {
            // Same as the ID overload, with the account ID looked up by name after Get.
            if (!Get(pAccount, pDPCCstruct, pActiveDatabase, 0))
            {
                return false;
            }
            if (TransacitonsDataTable_.Rows.Count == 0)
            {
                TransacitonsDataTable_.Rows.Add();
            }
            if (StartBalanceDataTable_.Rows.Count == 0)
            {
                StartBalanceDataTable_.Rows.Add();
            }
            IsRateFixed = pIsRateFixed;
            OA_AccountsID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "Account=N'" + pAccount.Replace("'", "''") + "'",pActiveDatabase.DBCeConnection,
            pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans,pActiveDatabase.oTrans));
            OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(pDPCCstruct.CurrenciesIDs.ToString());
            if (pDPCCstruct.CostCentreIDs != null)
            {
                OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(pDPCCstruct.CostCentreIDs.ToString());
            }
            if (pDPCCstruct.CostUnitIDs != null)
            {
                OA_CostUnitID = MyDORVOTRO_Tools.GetIntValue(pDPCCstruct.CostUnitIDs.ToString());
            }
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            if (!Update(0, false))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Set Zakljucno stanje per Account, Currency, Cost Centre and Cost unit as input parameter ID.
        /// 
        /// </summary>
        public bool SetStartBalanceEquivalent(int pOA_AccountsID,DPCCstruct pDPCCstruct,double pDebitStartEquivalent,double pCreditStartEquivalent,int pOA_EntryesID,DataBase pActiveDataBase,bool RemoveZeroResultRecord)
        {
            // Only the first equivalent changes; amount and Equivalent2 keep the values Get
            // loaded, and no rate is applied.
            if (!Get(pOA_AccountsID, pDPCCstruct, pActiveDataBase, pOA_EntryesID))
            {
                return false;
            }
            if (TransacitonsDataTable_.Rows.Count == 0)
            {
                TransacitonsDataTable_.Rows.Add();
            }
            if (StartBalanceDataTable_.Rows.Count == 0)
            {
                StartBalanceDataTable_.Rows.Add();
            }
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            DebitStartEquivalent = pDebitStartEquivalent;
            CreditStartEquivalent = pCreditStartEquivalent;
            if (!Update(0, RemoveZeroResultRecord))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Set Zakljucno stanje per Account, Currency, Cost Centre and Cost unit as input parameter ID.
        /// 
        /// </summary>
        public bool SetStartBalanceEquivalent2(int pOA_AccountsID,DPCCstruct pDPCCstruct,double pDebitStartEquivalent2,double pCreditStartEquivalent2,int pOA_EntryesID,DataBase pActiveDataBase,bool RemoveZeroResultRecord)
        {
            // Only Equivalent2 changes; the other values keep what Get loaded.
            if (!Get(pOA_AccountsID, pDPCCstruct, pActiveDataBase, pOA_EntryesID))
            {
                return false;
            }
            if (TransacitonsDataTable_.Rows.Count == 0)
            {
                TransacitonsDataTable_.Rows.Add();
            }
            if (StartBalanceDataTable_.Rows.Count == 0)
            {
                StartBalanceDataTable_.Rows.Add();
            }
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            DebitStartEquivalent2 = pDebitStartEquivalent2;
            CreditStartEquivalent2 = pCreditStartEquivalent2;
            if (!Update(0, RemoveZeroResultRecord))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Set start stock unit 
        /// 
        /// </summary>
        public bool SetStartStockUnit(int pOA_AccountsID,DPCCstruct pDPCCstruct,string pStockUnit,int pOA_EntryesID, DataBase pActiveDatabase)
        {
            if (!Get(pOA_AccountsID, pDPCCstruct, pActiveDatabase, pOA_EntryesID))
            {
                return false;
            }
            // The unit name must exist in OA_StockUnits, otherwise the call fails with 51120
            // before anything else changes.
            string SearchOA_StockUnitsID = MyDORVOTRO_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "[Unit]=N'" + MyDORVOTRO_Tools.GetStringValue(pStockUnit).Replace("'", "''") + "'", pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection,
                pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            if (SearchOA_StockUnitsID == "")
            {
                pActiveDatabase.ErrorAdd(51120, "", "<T>Check stock units list!</T> <T>Unit</T> [" + pStockUnit + "]", "", ErrorTypeENUM.ErrorType_Error,
                Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetStartStockUnit", "JaldaDor", 0);
                return false;
            }
            // The unit must belong to the item before any value changes, and the rate lookup also
            // recalculates stock from the current quantity.
            if (!GetStartStockRegisterRate(MyDORVOTRO_Tools.GetIntValue(SearchOA_StockUnitsID), pActiveDatabase))
            {
                return false;
            }
            if (TransacitonsDataTable_.Rows.Count == 0)
            {
                TransacitonsDataTable_.Rows.Add();
            }
            if (StartBalanceDataTable_.Rows.Count == 0)
            {
                StartBalanceDataTable_.Rows.Add();
            }
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(SearchOA_StockUnitsID);
            if (!Update(0, false))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Set start stock unit 
        /// 
        /// </summary>
        public bool SetStartOA_StockUnitsID(int pOA_AccountsID
                                            , DPCCstruct pDPCCstruct
                                            , int pOA_StockUnitsID
                                            , int pOA_EntryesID
                                            , DataBase pActiveDataBase)
        {
            // Same as SetStartStockUnit, but the unit is given as an ID, so there is no name
            // lookup and no 51120 error.
            if (!Get(pOA_AccountsID, pDPCCstruct, pActiveDataBase, pOA_EntryesID))
            {
                return false;
            }
            if (!GetStartStockRegisterRate(pOA_StockUnitsID, pActiveDataBase))
            {
                return false;
            }
            if (TransacitonsDataTable_.Rows.Count == 0)
            {
                TransacitonsDataTable_.Rows.Add();
            }
            if (StartBalanceDataTable_.Rows.Count == 0)
            {
                StartBalanceDataTable_.Rows.Add();
            }
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            OA_StockUnitsID = pOA_StockUnitsID;
            if (!Update(0, false))
            {
                return false;
            }
            return true;
        }


        //
        // Get rate for start stock unit
        //

        /// <summary>
        /// Set start stock unit 
        /// 
        /// </summary>
        private bool GetStartStockRegisterRate(int pRelatedOA_StockUnitsID, DataBase pActiveDatabase)
        {
            // Get must have run first, because the rate comes from ItemStockUnits_ and Items_ as
            // it filled them. A unit from the item's unit list uses that list's rate. The item's
            // own register unit uses rate 1. Any other unit fails with 51060.
            StartStockRegisterRate = 0;
            // -1 means the unit is not among the item's other units.
            int ItemStockUnitsIndex = MyDORVOTRO_Tools.FindInDataTable(this.ItemStockUnits_, "RelatedOA_StockUnitsID", pRelatedOA_StockUnitsID.ToString(), 0, false);
            if (ItemStockUnitsIndex != -1)
            {
                // Example: a unit with StockRegisterRate 12 and a loaded quantity of 3 give stock
                // 36.
                StartStockRegisterRate = MyDORVOTRO_Tools.GetDoubleValue(this.ItemStockUnits_.Rows[ItemStockUnitsIndex]["StockRegisterRate"].ToString());

                // Stock and available stock are both recalculated from the current quantity at the
                // new rate.
                StartStockBalance = StartQuantityBalance * StartStockRegisterRate;
                StartStockAvalableBalance = StartStockBalance;
                return true;
            }
            // Items_ holds the item's register unit, so a match there means the unit is the
            // register unit itself.
            int ItemsIndex = MyDORVOTRO_Tools.FindInDataTable(this.Items_, "OA_StockUnitsID", pRelatedOA_StockUnitsID.ToString(), 0, false);
            if (ItemsIndex != -1)
            {
                StartStockRegisterRate = 1d;
                StartStockBalance = Math.Round(StartQuantityBalance * StartStockRegisterRate, 8);
                StartStockAvalableBalance = StartStockBalance;
                return true;
            }
            // The account shown comes from WorkingDataTable[2], the account row read by the last
            // Get.
            pActiveDatabase.ErrorAdd(51060, "", "<T>Check register unit and other units list for item.</T> <T>Account</T>"
                                        + (WorkingDataTable[2].Rows.Count > 0 ? "\n<T>Account</T> " + WorkingDataTable[2].Rows[0]["Account"].ToString() : ""), "", ErrorTypeENUM.ErrorType_Error,
            Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetStartStockUnit", "JaldaDor", 0);
            return false;
        }

        /// <summary>
        /// Set start stock unit 
        /// 
        /// </summary>
        public bool SetStartStockQuantity(int pOA_AccountsID, DPCCstruct pDPCCstruct, double pStartStockQuantity, int pOA_StockUnitsID, int pOA_EntryesID, DataBase pActiveDataBase)
        {
            // The order matters: Get fills the item tables the rate lookup reads, the lookup
            // recomputes stock from the loaded quantity, and the new quantity then overwrites
            // quantity and stock.
            if (!Get(pOA_AccountsID, pDPCCstruct, pActiveDataBase, pOA_EntryesID))
            {
                return false;
            }
            if (!GetStartStockRegisterRate(pOA_StockUnitsID, pActiveDataBase))
            {
                return false;
            }
            if (TransacitonsDataTable_.Rows.Count == 0)
            {
                TransacitonsDataTable_.Rows.Add();
            }
            if (StartBalanceDataTable_.Rows.Count == 0)
            {
                StartBalanceDataTable_.Rows.Add();
            }
            UpdateAction = ActionTypeENUM.ActionType_Insert;

            StartQuantityBalance = pStartStockQuantity;


            // Stock follows from quantity and rate, rounded to 8 places. Example: 2.5 × 4 = 10.
            StartStockBalance = Math.Round(pStartStockQuantity * StartStockRegisterRate, 8);
            StartStockAvalableBalance = StartStockBalance;
            if (!Update(0, false))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Set start stock balance 
        /// 
        /// </summary>
        public bool SetStartStockBalance(int pOA_AccountsID, DPCCstruct pDPCCstruct, double pStartStockBalance,int pOA_EntryesID, DataBase pActiveDataBase)
        {
            if (!Get(pOA_AccountsID, pDPCCstruct, pActiveDataBase, pOA_EntryesID))
            {
                return false;
            }
            if (TransacitonsDataTable_.Rows.Count == 0)
            {
                TransacitonsDataTable_.Rows.Add();
            }
            if (StartBalanceDataTable_.Rows.Count == 0)
            {
                StartBalanceDataTable_.Rows.Add();
            }
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            // Setting stock also sets available stock to the same value.
            StartStockBalance = pStartStockBalance;
            StartStockAvalableBalance = pStartStockBalance;
            if (!Update(0, false))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Set start stock available 
        /// 
        /// </summary>
        public bool SetStartStockAvalableBalance(int pOA_AccountsID, DPCCstruct pDPCCstruct, double pStartStockAvalableBalance, int pOA_EntryesID, DataBase pActiveDataBase)
        {
            if (!Get(pOA_AccountsID, pDPCCstruct, pActiveDataBase, pOA_EntryesID))
            {
                return false;
            }
            if (TransacitonsDataTable_.Rows.Count == 0)
            {
                TransacitonsDataTable_.Rows.Add();
            }
            if (StartBalanceDataTable_.Rows.Count == 0)
            {
                StartBalanceDataTable_.Rows.Add();
            }
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            // Only available stock changes; stock and quantity keep the values Get loaded.
            StartStockAvalableBalance = pStartStockAvalableBalance;
            if (!Update(0, false))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This function gets properties for account stored in account Database. 
        /// </summary>
        /// <returns></returns>

        public bool Get(string pAccount, DPCCstruct pDPCCstruct, DataBase pActiveDataBase, int pOA_EntriesID = 0)
        {
            OA_AccountsID = 0;
            ActiveDatabase = pActiveDataBase;
            // ActiveDatabase must be set before this, because the Account setter queries it. The
            // ID is reset first so an unknown account name leaves OA_AccountsID at whatever the
            // setter's lookup returns.
            Account = pAccount;
            // Each dimension is converted as a single number; GetProperties replaces zeros with
            // database defaults only inside its query.
            OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(pDPCCstruct.CurrenciesIDs);
            OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(pDPCCstruct.CostCentreIDs);
            OA_CostUnitID = MyDORVOTRO_Tools.GetIntValue(pDPCCstruct.CostUnitIDs);
            // False makes GetProperties filter the account by name rather than by ID.
            return GetProperties(ActionTypeENUM.ActionType_Update, false, pOA_EntriesID);
        }

        /// <summary>
        /// This function gets properties for account stored in account Database. 
        /// </summary>
        /// <returns></returns>

        public bool Get(int pOA_AccountsID, DPCCstruct pDPCCstruct, DataBase pActiveDataBase, int pOA_EntriesID = 0)
        {

            // No property setter runs here, so the order of these assignments relative to
            // ActiveDatabase does not matter.
            OA_AccountsID = pOA_AccountsID;
            OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(pDPCCstruct.CurrenciesIDs);
            OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(pDPCCstruct.CostCentreIDs);
            OA_CostUnitID = MyDORVOTRO_Tools.GetIntValue(pDPCCstruct.CostUnitIDs);
            ActiveDatabase = pActiveDataBase;
            // True makes GetProperties filter every read by OA_AccountsID.
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pOA_EntriesID);
        }

        /// <summary>
        /// Zeroes the entry and transaction IDs and every amount, equivalent and stock field.
        /// IsRateFixed, OA_StockUnitsID and the key IDs are left alone, so after a read that finds
        /// no entry they keep the values they had before.
        /// </summary>
        private void ClearPublicVariables()
        {
            OA_TransactionsID = 0;
            OA_EntriesID = 0;
            DebitStartBalance = 0d;
            CreditStartBalance = 0d;
            DebitStartEquivalent = 0d;
            CreditStartEquivalent = 0d;
            DebitStartEquivalent2 = 0d;
            CreditStartEquivalent2 = 0d;
            StartStockBalance = 0d;
            StartStockAvalableBalance = 0d;
            StartQuantityBalance = 0d;
            StartStockRegisterRate = 0d;
        }
        /// <summary>
        /// The five read tables have fixed positions used throughout the class: [0] the opening
        /// entry, [1] the opening transaction, [2] the account, [3] the item's register unit, and
        /// [4] the item's other units with their rates.
        /// </summary>
        private bool GetProperties(GalmeBex.ActionTypeENUM pUpdateAction, bool AccountGetValueByID, int pOA_EntriesID = 0)
        {
            // UpdateAction is set before any check, so it changes even when the read fails.
            this.UpdateAction = pUpdateAction;

            // Public values are cleared first, so a failed or empty read leaves zeros rather than
            // figures from the previous account.
            ClearPublicVariables();

            // The check uses TableName and ViewName, which depend on the list fill that ran last.
            if (!this.ActiveDatabase.IsTableReadable(this.TableName, this.ViewName))
            {
                return false;
            }

            this.MySaveDataToDatabase = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[5];
            this.WorkingDataTable = new System.Data.DataTable[5];
            this.MySaveDataToDatabase[0].TableName = "OA_Entries";
            this.MySaveDataToDatabase[0].ID_FieldName = "OA_EntriesID";
            // With an explicit entry ID, only that entry is read. An unknown ID fails with 51261
            // instead of falling back to a new record.
            if (pOA_EntriesID != 0)
            {
                if (this.MyDORVOTRO_Tools.GetValue("OA_EntriesID", "OA_Entries", "OA_EntriesID=" + pOA_EntriesID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) == "")
                {
                    ActiveDatabase.ErrorAdd(51261, "", "OA_EntriesID=" + pOA_EntriesID.ToString(), this.MyDORVOTRO_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                    return false;
                }
                this.MySaveDataToDatabase[0].WHERE_String = "WHERE OA_EntriesID = " + pOA_EntriesID;
            }
            else
            {
                if (AccountGetValueByID)
                {
                    // By ID, the entry filter uses the account ID directly; by name, a subquery on
                    // OA_Accounts matches the name.
                    this.MySaveDataToDatabase[0].WHERE_String = "WHERE OA_AccountsID=" + this.OA_AccountsID;
                }
                else
                {
                    this.MySaveDataToDatabase[0].WHERE_String = "WHERE OA_AccountsID IN (SELECT OA_AccountsID FROM [OA_Accounts] WHERE [Account] = N'" + this.MyDORVOTRO_Tools.GetStringValue(Account).Replace("'", "''") + "')";
                }
                // Dimensions given as 0 fall back to the database defaults: register currency,
                // default cost centre and default cost unit. This is the same combination that
                // SetProperties saves.
                this.MySaveDataToDatabase[0].WHERE_String += " AND OA_CurrenciesID=" + (this.OA_CurrenciesID == 0 ? ActiveDatabase.RegisterCurrenciesID : OA_CurrenciesID) 
                                                                                   + " AND OA_CostCentreID=" + (this.OA_CostCentreID == 0 ? ActiveDatabase.OA_CostCentreID : OA_CostCentreID) 
                                                                                   + " AND OA_CostUnitID=" + (this.OA_CostUnitID == 0 ? ActiveDatabase.OA_CostUnitID : OA_CostUnitID)
                                                                                   +" AND [OA_TransactionsID] IN (SELECT [OA_TransactionsID] FROM [OA_Transactions] WHERE [IsStartBalance]=1)";
            }
            this.MySaveDataToDatabase[0].ViewForPermission = this.ViewName;
            this.MySaveDataToDatabase[1].TableName = "OA_Transactions";
            this.MySaveDataToDatabase[1].ID_FieldName = "OA_TransactionsID";
            this.MySaveDataToDatabase[1].SQL_SELECT_String = "SELECT [OA_TransactionsID],[TransactionDate],[OA_TransactionTypesID] FROM  [OA_Transactions]";
            // All opening transactions are read; the lowest ID supplies OA_TransactionsID and the
            // date.
            this.MySaveDataToDatabase[1].WHERE_String = "WHERE [IsStartBalance]=1 ";
            this.MySaveDataToDatabase[1].ORDERBY_String = "[OA_TransactionsID]";
            this.MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            this.MySaveDataToDatabase[2].TableName = "OA_Accounts";
            // Leaf, Category and Close from this row drive the checks in CheckProperties.
            this.MySaveDataToDatabase[2].SQL_SELECT_String = "SELECT [OA_AccountsID],[Account],[Leaf],[Category],[Type],[Close] From [OA_Accounts]";
            if (AccountGetValueByID)
            {
                this.MySaveDataToDatabase[2].WHERE_String = "WHERE [OA_AccountsID]=" + this.OA_AccountsID;
            }
            else
            {
                this.MySaveDataToDatabase[2].WHERE_String = "WHERE [Account]=N'" + this.MyDORVOTRO_Tools.GetStringValue(Account).Replace("'", "''") + "'";
            
            }
            this.MySaveDataToDatabase[2].TableIsNotForUpdate = true;
            
            // Item and item units are found through the account's OA_ItemsID; for an account
            // without an item both reads return no rows.
            this.MySaveDataToDatabase[3].TableName = "OA_Items";
            this.MySaveDataToDatabase[3].SQL_SELECT_String = "SELECT [OA_StockUnitsID] FROM [OA_Items]";
            if (AccountGetValueByID)
            {
                this.MySaveDataToDatabase[3].WHERE_String = "WHERE [OA_ItemsID] IN (SELECT [OA_ItemsID] FROM [OA_Accounts] WHERE [OA_AccountsID]=" + this.OA_AccountsID + ")";
            }
            else
            {
                this.MySaveDataToDatabase[3].WHERE_String = "WHERE [OA_ItemsID] IN (SELECT [OA_ItemsID] FROM [OA_Accounts] WHERE [Account]=N'" + this.MyDORVOTRO_Tools.GetStringValue(Account).Replace("'", "''") + "')";
            }
            this.MySaveDataToDatabase[3].TableIsNotForUpdate = true;

            this.MySaveDataToDatabase[4].TableName = "OA_ItemStockUnits";
            this.MySaveDataToDatabase[4].SQL_SELECT_String = "SELECT [RelatedOA_StockUnitsID],[StockRegisterRate] FROM [OA_ItemStockUnits] ";
            if (AccountGetValueByID)
            {
                this.MySaveDataToDatabase[4].WHERE_String = "WHERE [OA_ItemsID] IN (SELECT [OA_ItemsID] FROM [OA_Accounts] WHERE [OA_AccountsID]=" + this.OA_AccountsID + ")";
            }
            else
            {
                this.MySaveDataToDatabase[4].WHERE_String = "WHERE [OA_ItemsID] IN (SELECT [OA_ItemsID] FROM [OA_Accounts] WHERE [Account]=N'" + this.MyDORVOTRO_Tools.GetStringValue(Account).Replace("'", "''") + "')";
            }
            this.MySaveDataToDatabase[4].TableIsNotForUpdate = true;

            // Slot 0 is the only descriptor not marked TableIsNotForUpdate, so it is the table
            // DBUpdateAction saves later.
            if (
                !this.MyDORVOTRO_Tools.ReadDataFromDatabase
                (
                    1
                   , this.MySaveDataToDatabase
                   , this.WorkingDataTable
                   , ActiveDatabase.DBCeConnection
                   , ActiveDatabase.oCeTrans
                   , ActiveDatabase.DBConnection
                   , ActiveDatabase.oTrans
                   , ActiveDatabase.CommandTimeout
                )
           )
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            // A null array after a successful read counts as failure without an error entry.
            if (WorkingDataTable == null)
            {
                return false;
            }
            StartBalanceDataTable_ = this.WorkingDataTable[0];
            TransacitonsDataTable_ = this.WorkingDataTable[1];
            if (StartBalanceDataTable_.Rows.Count != 0)
            {
                // The entry ID is taken from row 0 before extra rows are removed below, so it
                // names the row that is kept.
                OA_EntriesID = MyDORVOTRO_Tools.GetIntValue(StartBalanceDataTable_.Rows[0]["OA_EntriesID"].ToString().Trim());
            }
            if (TransacitonsDataTable_.Rows.Count != 0)
            {
                OA_TransactionsID = MyDORVOTRO_Tools.GetIntValue(TransacitonsDataTable_.Rows[0]["OA_TransactionsID"].ToString().Trim());
            }
            // The ID from the account table replaces the given one; with a name lookup this is how
            // OA_AccountsID gets its value.
            if (WorkingDataTable[2].Rows.Count != 0)
            {
                OA_AccountsID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[2].Rows[0]["OA_AccountsID"].ToString());
            }
            TransactionDate = GetStartDate(TransacitonsDataTable_, ActiveDatabase);
            Items_ = WorkingDataTable[3];
            ItemStockUnits_ = WorkingDataTable[4];
            // When no entry exists, the call still succeeds with zero values. The next Update then
            // inserts a new entry.
            if (WorkingDataTable[0].Rows.Count == 0)
            {
                return true;
            }
            if (WorkingDataTable[0].Rows.Count > 1)
            {
                // Only the first entry for the combination is kept. Extra rows are removed from
                // the working table only, not from the database.
                for (int i = 1; i < WorkingDataTable[0].Rows.Count; i++)
                {
                    WorkingDataTable[0].Rows[i].Delete();
                }
                WorkingDataTable[0].AcceptChanges();
            }
            // The account stored on the entry wins, which matters when the entry was loaded by its
            // own ID.
            OA_AccountsID = MyDORVOTRO_Tools.GetIntValue(StartBalanceDataTable_.Rows[0]["OA_AccountsID"].ToString());

            DebitStartBalance = 0d;
            CreditStartBalance = 0d;

            DebitStartEquivalent = 0d;
            CreditStartEquivalent = 0d;

            DebitStartEquivalent2 = 0d;
            CreditStartEquivalent2 = 0d;

            StartStockBalance = 0d;
            StartStockAvalableBalance = 0d;

            StartQuantityBalance = 0d;
            StartStockRegisterRate = 0d;

            // Amount, Equivalent and Equivalent2 are stored signed: a positive value is debit and
            // a negative value is credit. Here they are split into two non-negative properties.
            // Example: Amount -250 gives CreditStartBalance 250 and DebitStartBalance 0.
            if (MyDORVOTRO_Tools.GetDoubleValue(StartBalanceDataTable_.Rows[0]["Amount"].ToString()) > 0)
            {
                DebitStartBalance = MyDORVOTRO_Tools.GetDoubleValue(StartBalanceDataTable_.Rows[0]["Amount"].ToString().Trim());
            }
            if (MyDORVOTRO_Tools.GetDoubleValue(StartBalanceDataTable_.Rows[0]["Amount"].ToString()) < 0)
            {
                CreditStartBalance = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(StartBalanceDataTable_.Rows[0]["Amount"].ToString().Trim()) * -1, 8);
            }

            if (MyDORVOTRO_Tools.GetDoubleValue(StartBalanceDataTable_.Rows[0]["Equivalent"].ToString()) > 0)
            {
                DebitStartEquivalent = MyDORVOTRO_Tools.GetDoubleValue(StartBalanceDataTable_.Rows[0]["Equivalent"].ToString().Trim());
            }
            if (MyDORVOTRO_Tools.GetDoubleValue(StartBalanceDataTable_.Rows[0]["Equivalent"].ToString()) < 0)
            {
                CreditStartEquivalent = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(StartBalanceDataTable_.Rows[0]["Equivalent"].ToString().Trim()) * -1, 8);
            }
            if (MyDORVOTRO_Tools.GetDoubleValue(StartBalanceDataTable_.Rows[0]["Equivalent2"].ToString()) > 0)
            {
                DebitStartEquivalent2 = MyDORVOTRO_Tools.GetDoubleValue(StartBalanceDataTable_.Rows[0]["Equivalent2"].ToString().Trim());
            }
            if (MyDORVOTRO_Tools.GetDoubleValue(StartBalanceDataTable_.Rows[0]["Equivalent2"].ToString()) < 0)
            {
                CreditStartEquivalent2 = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(StartBalanceDataTable_.Rows[0]["Equivalent2"].ToString().Trim()) * -1, 8);
            }
            // Stock unit, stock and quantity columns are copied as stored, without any debit or
            // credit split.
            OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(StartBalanceDataTable_.Rows[0]["OA_StockUnitsID"].ToString().Trim());

            StartStockBalance = MyDORVOTRO_Tools.GetDoubleValue(StartBalanceDataTable_.Rows[0]["Stock"].ToString().Trim());
            StartStockAvalableBalance = MyDORVOTRO_Tools.GetDoubleValue(StartBalanceDataTable_.Rows[0]["StockAvailable"].ToString().Trim());
            
            StartQuantityBalance = MyDORVOTRO_Tools.GetDoubleValue(StartBalanceDataTable_.Rows[0]["Quantity"].ToString().Trim());
            StartStockRegisterRate = MyDORVOTRO_Tools.GetDoubleValue(StartBalanceDataTable_.Rows[0]["StockRegisterRate"].ToString().Trim());

            // IsRateFixed is only read when an entry exists.
            IsRateFixed = MyDORVOTRO_Tools.GetBooleanValue(StartBalanceDataTable_.Rows[0]["IsRateFixed"].ToString().Trim());
            return true;
        }

        #endregion Action methods

        #region Specific database methods

        /// <summary>
        /// This function insert record or recods in database table OATransactions and update record in table OAEntries
        /// </summary>
        /// <returns></returns>
        public bool Update(int pOA_EntriesID=0, bool RemoveZeroResultRecord = false)
        {
            // The flag is cleared before each save so the begin call decides freshly whether to
            // start a transaction.
            IsExternalDBTransaction = false;
            return DBUpdateAction(pOA_EntriesID, RemoveZeroResultRecord);
        }

        /// <summary>
        /// Copies the public fields into row 0 of StartBalanceDataTable_ before saving. It either
        /// deletes the row under the two all-zero rules below or writes signed amounts, stock data
        /// for Category 1 accounts, the rate flag and the key IDs. It returns false only when the
        /// stock-unit reads or lookups fail. Row 0 must exist, which every Set method ensures.
        /// </summary>
        private bool SetProperties(int pOA_EntriesID=0, bool RemoveZeroResultRecord = false)
        {
            // Every numeric column is reset first. A side that is now zero then cannot keep a
            // value from the previously loaded record.
            StartBalanceDataTable_.Rows[0]["MainEntry"] = 0;
            StartBalanceDataTable_.Rows[0]["Amount"] = 0;
            StartBalanceDataTable_.Rows[0]["Equivalent"] = 0;
            StartBalanceDataTable_.Rows[0]["Equivalent2"] = 0;
            StartBalanceDataTable_.Rows[0]["Rate"] = 0;
            StartBalanceDataTable_.Rows[0]["Rate2"] = 0;
            StartBalanceDataTable_.Rows[0]["IsRateFixed"] = 0;
            StartBalanceDataTable_.Rows[0]["ActionInCaseDisbalance"] = 0;
            StartBalanceDataTable_.Rows[0]["OA_StockUnitsID"] = DBNull.Value;
            StartBalanceDataTable_.Rows[0]["Quantity"] = 0;
            StartBalanceDataTable_.Rows[0]["StockRegisterRate"] = 0;
            StartBalanceDataTable_.Rows[0]["Stock"] = 0;
            StartBalanceDataTable_.Rows[0]["StockAvailable"] = 0;
            StartBalanceDataTable_.Rows[0]["InternalTurnOver"] = 0;
            StartBalanceDataTable_.Rows[0]["TransferWithinCostCentreGroup"] = 0;
            StartBalanceDataTable_.Rows[0]["IsReverseEntry"] = 0;
            // A new entry (no entry ID) whose values are all zero is not stored; the row is marked
            // deleted, so saving writes nothing for it. This only applies when UpdateAction is not
            // ActionType_Insert.
            if (UpdateAction!=ActionTypeENUM.ActionType_Insert && pOA_EntriesID==0 && DebitStartBalance == 0 && CreditStartBalance == 0 && DebitStartEquivalent == 0 && CreditStartEquivalent == 0 &&
            DebitStartEquivalent2 == 0 && CreditStartEquivalent2 == 0 && StartStockBalance == 0 && StartStockAvalableBalance == 0)
            {
                StartBalanceDataTable_.Rows[0].Delete();
                // AcceptChanges removes the deleted row from the table, so the table is left
                // without rows.
                StartBalanceDataTable_.AcceptChanges();
            }
            else if (RemoveZeroResultRecord && DebitStartBalance == 0 && CreditStartBalance == 0 && DebitStartEquivalent == 0 && CreditStartEquivalent == 0 &&
            DebitStartEquivalent2 == 0 && CreditStartEquivalent2 == 0 && StartStockBalance == 0 && StartStockAvalableBalance == 0)
            {
                StartBalanceDataTable_.Rows[0].Delete();
                StartBalanceDataTable_.AcceptChanges();
            }
            else
            {
                // This reverses the split done in GetProperties: debit is written as positive and
                // credit as negative. If both sides are positive, the credit assignment comes
                // later and its value stays in the column.
                if (DebitStartBalance > 0)
                {
                    // Example: debit 0 and credit 80 store Amount as -80; debit 120 and credit 0
                    // store 120.
                    StartBalanceDataTable_.Rows[0]["Amount"] = DebitStartBalance;
                }
                if (CreditStartBalance > 0)
                {
                    StartBalanceDataTable_.Rows[0]["Amount"] = Math.Round(CreditStartBalance * -1, 8);
                }
                if (DebitStartEquivalent > 0)
                {
                    StartBalanceDataTable_.Rows[0]["Equivalent"] = DebitStartEquivalent;
                }
                if (CreditStartEquivalent > 0)
                {
                    StartBalanceDataTable_.Rows[0]["Equivalent"] = Math.Round(CreditStartEquivalent * -1, 8);
                }
                if (DebitStartEquivalent2 > 0)
                {
                    StartBalanceDataTable_.Rows[0]["Equivalent2"] = DebitStartEquivalent2;
                }
                if (CreditStartEquivalent2 > 0)
                {
                    StartBalanceDataTable_.Rows[0]["Equivalent2"] = Math.Round(CreditStartEquivalent2 * -1, 8);
                }
                // Only accounts of Category 1 carry stock figures. For all other accounts
                // Quantity, Stock and StockAvailable stay at the zero written above.
                if (OA_AccountsID != 0 && MyDORVOTRO_Tools.GetValue("[Category]", "[OA_Accounts]", "[OA_AccountsID]=" + OA_AccountsID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) == "1")
                {
                    // The rate starts at 1 for the register unit and is replaced below for any
                    // other unit.
                    StartStockRegisterRate = 1d;
                    // These locals shadow the fields of the same name, so the GetProperties tables
                    // that DBUpdateAction saves are not replaced.
                    GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[3];
                    System.Data.DataTable[] WorkingDataTable = new System.Data.DataTable[3];
                    // Three reads: slot 0 the item's register unit, slot 1 the Measure of the
                    // named unit in the item's unit list, slot 2 the ID of the named unit.
                    MySaveDataToDatabase[0].SQL_SELECT_String = "SELECT [OA_StockUnitsID] FROM [OA_Items] WHERE [OA_ItemsID] IN (SELECT [OA_ItemsID] FROM [OA_Accounts] WHERE [OA_AccountsID]=" + OA_AccountsID + ")";
                    MySaveDataToDatabase[1].SQL_SELECT_String = "SELECT [Measure] FROM [OA_ItemStockUnits] WHERE [RelatedOA_StockUnitsID] IN (SELECT [OA_StockUnitsID] FROM [OA_StockUnits] WHERE [Unit]=N'" + MyDORVOTRO_Tools.GetStringValue(StockUnit).Replace("'", "''") + "') AND [OA_ItemsID] IN (SELECT [OA_ItemsID] FROM [OA_Accounts] WHERE [OA_AccountsID]=" + OA_AccountsID + ")";
                    MySaveDataToDatabase[2].SQL_SELECT_String = "SELECT [OA_StockUnitsID] FROM [OA_StockUnits] WHERE [Unit]=N'" + MyDORVOTRO_Tools.GetStringValue(StockUnit).Replace("'", "''") + "'";
                    if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
                    {
                        ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                        return false;
                    }
                    // A Category 1 account whose item has no row cannot be saved.
                    if (WorkingDataTable[0].Rows.Count == 0)
                    {
                        ActiveDatabase.ErrorAdd(-1, "Can not get data!", "", MySaveDataToDatabase[0].SQL_SELECT_String,
                                                ErrorTypeENUM.ErrorType_Error,
                                                Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                        return false;
                    }
                    if (WorkingDataTable[0].Rows.Count == 0)
                    {
                        ActiveDatabase.ErrorAdd(-1, "Can not get data!", "", MySaveDataToDatabase[2].SQL_SELECT_String,
                                                ErrorTypeENUM.ErrorType_Error,
                                                Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                        return false;
                    }
                    // Without a named stock unit, the item's own register unit is used and the
                    // register rate stays 1.
                    if (StockUnit == "")
                    {
                        // Example: an empty StockUnit with item register unit 7 gives
                        // OA_StockUnitsID 7 and rate 1.
                        OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[0].Rows[0][0].ToString());
                    }
                    else
                    {
                        // A named unit missing from OA_StockUnits fails with 51120.
                        if (WorkingDataTable[2].Rows.Count == 0)
                        {
                            ActiveDatabase.ErrorAdd(51120, "","<T>Unit</T>[" + StockUnit + "]", "",ErrorTypeENUM.ErrorType_Error, 
                                                    Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                            return false;
                        }
                        OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[2].Rows[0][0].ToString());
                    }

                    // For any unit other than the item's register unit, the rate is the Measure
                    // from the item's unit list. Without such a row the save is refused.
                    if (StockUnit != "" && WorkingDataTable[0].Rows[0][0].ToString() != OA_StockUnitsID.ToString())
                    {
                        if (WorkingDataTable[1].Rows.Count == 0)
                        {
                            ActiveDatabase.ErrorAdd(-1, "Can not get data!", "", MySaveDataToDatabase[1].SQL_SELECT_String,
                                                ErrorTypeENUM.ErrorType_Error,
                                                Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                            return false;
                        }
                        // Measure becomes StartStockRegisterRate, which is written below and
                        // multiplies the quantity into Stock.
                        StartStockRegisterRate = MyDORVOTRO_Tools.GetDoubleValue(WorkingDataTable[1].Rows[0][0].ToString());
                    }

                    StartBalanceDataTable_.Rows[0]["Quantity"] = StartQuantityBalance;
                    if (OA_StockUnitsID == 0)
                    {
                        StartBalanceDataTable_.Rows[0]["OA_StockUnitsID"] = DBNull.Value;
                    }
                    else
                    {
                        StartBalanceDataTable_.Rows[0]["OA_StockUnitsID"] = OA_StockUnitsID;
                    }
                    StartBalanceDataTable_.Rows[0]["StockRegisterRate"] = StartStockRegisterRate;
                    // Stock is recalculated as quantity times register rate. Example: 5 units with
                    // a rate of 12 give a Stock of 60.
                    StartBalanceDataTable_.Rows[0]["Stock"] = (StartQuantityBalance * StartStockRegisterRate);
                    // Available stock is written as given, not derived from quantity.
                    StartBalanceDataTable_.Rows[0]["StockAvailable"] = (StartStockAvalableBalance);
                }
                // The rate flag is written for every account, whatever its category.
                StartBalanceDataTable_.Rows[0]["IsRateFixed"] = IsRateFixed;
                // Zero IDs are written as NULL. CheckProperties later refuses a zero currency,
                // cost centre or cost unit, so only the account can be NULL in a saved row.
                if (OA_AccountsID == 0)
                {
                    StartBalanceDataTable_.Rows[0]["OA_AccountsID"] = DBNull.Value;
                }
                else
                {
                    StartBalanceDataTable_.Rows[0]["OA_AccountsID"] = OA_AccountsID;
                }
                if (OA_CurrenciesID == 0)
                {
                    StartBalanceDataTable_.Rows[0]["OA_CurrenciesID"] = DBNull.Value;
                }
                else
                {
                    StartBalanceDataTable_.Rows[0]["OA_CurrenciesID"] = OA_CurrenciesID;
                }
                if (OA_CostCentreID == 0)
                {
                    StartBalanceDataTable_.Rows[0]["OA_CostCentreID"] = DBNull.Value;
                }
                else
                {
                    StartBalanceDataTable_.Rows[0]["OA_CostCentreID"] = OA_CostCentreID;
                }
                if (OA_CostUnitID == 0)
                {
                    StartBalanceDataTable_.Rows[0]["OA_CostUnitID"] = DBNull.Value;
                }
                else
                {
                    StartBalanceDataTable_.Rows[0]["OA_CostUnitID"] = OA_CostUnitID;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs the save in a fixed order: SetProperties fills the row, IsActionEnable checks
        /// permission, CheckProperties validates, the operation period is checked, and then inside
        /// a transaction the opening transaction is created if needed and the entry is saved. A
        /// failure before the transaction returns false with nothing written; a failure inside
        /// rolls back.
        /// </summary>
        private bool DBUpdateAction(int pOA_EntriesID=0, bool RemoveZeroResultRecord = false)
        {
            if (!SetProperties(pOA_EntriesID, RemoveZeroResultRecord))
            {
                return false;
            }
            bool retVal = true;
            // The permission check sees the row as SetProperties has already filled it.
            if (!ActiveDatabase.IsActionEnable(this.UpdateAction, "ViewStartBalances", "OA_Entries", this.StartBalanceDataTable_))
            {
                return false;
            }

            // Validation runs after SetProperties, so the checks see the final IDs; a failure
            // leaves the row changed in memory but nothing written.
            if (!CheckProperties(UpdateAction))
            {
                return false;
            }
            // Saving is refused when the opening date lies outside the operation period, unless
            // the only failure is 51070, which is cleared.
            if (!MyCheckOperationPeriod.CheckDate(TransactionDate, ActiveDatabase))
            {
                if (ActiveDatabase.Error_IsErrorNumberExists(51070) > -1)
                {
                    ActiveDatabase.ErrorClear();
                }
                else
                {
                    this.InsertStartMessage(ActiveDatabase);
                    return false;
                }
            }
            // The tool decides whether a transaction is already open and records that in
            // IsExternalDBTransaction. Commit and rollback below pass that flag back so they act
            // only on a transaction opened here.
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            //
            //writes OA_Transaction DataTable into database table OA_Transaction if record with OA_TransactionsID doesn't exist
            //The start balance operation-transaction
            //

            if (OA_TransactionsID == 0)
            {
                string Columns = "";
                string Data = "";
                // The transaction type is looked up by a fixed GUID. If that type does not exist,
                // the transaction is inserted without a type instead of failing.
                string OA_TransactionTypesID = MyDORVOTRO_Tools.GetValue("[OA_TransactionTypesID]", "[OA_TransactionTypes]", "[GUID]='05BACCC9-B1AB-4130-B347-D4EB160F7FE6'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (OA_TransactionTypesID != "")
                {
                    Columns = "[TransactionDate],[Delay],[IsStartBalance],[Comment],[OA_TransactionTypesID]";
                    // Values must be in the same order as Columns: date, Delay 0, IsStartBalance
                    // 1, empty comment, then the type ID.
                    Data = MyDORVOTRO_Tools.SQLDate(TransactionDate) + ",0,1,''," + OA_TransactionTypesID;
                }
                else
                {
                    Columns = "[TransactionDate],[Delay],[IsStartBalance],[Comment]";
                    Data = MyDORVOTRO_Tools.SQLDate(TransactionDate) + ",0,1,''";
                }
                // Exactly one of the two inserts runs, on the connection of the edition in use.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    OA_TransactionsID = MyDORVOTRO_Tools.InsertRecordIntoDB("OA_Transactions", "OA_TransactionsID", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, Columns, Data);
                }
                if (!ActiveDatabase.isDBCompactEdition)
                {
                    OA_TransactionsID = MyDORVOTRO_Tools.InsertRecordIntoDB("OA_Transactions", "OA_TransactionsID", ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans, Columns, Data);
                }
                // An insert that returns no ID makes the whole save fail and roll back.
                if (OA_TransactionsID == 0)
                {
                    retVal = false;
                }
            }
            // A row marked deleted by SetProperties cannot be written to; the save then only
            // removes it.
            if (StartBalanceDataTable_.Rows.Count > 0 && StartBalanceDataTable_.Rows[0].RowState != DataRowState.Deleted)
            {
                // The entry is linked to the opening transaction found or just created.
                StartBalanceDataTable_.Rows[0]["OA_TransactionsID"] = OA_TransactionsID;
            }
            if (OA_EntriesID > 0)
            {
                // Mode 1 updates the existing entry, and mode 0 inserts a new one and returns its
                // ID through OA_EntriesID.
                if (retVal)
                {
                    retVal = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(1, ref OA_EntriesID, -1, "Comment", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                    ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);
                }
            }
            else if (retVal)
            {
                retVal = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(0, ref OA_EntriesID, -1, "Comment", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                    ActiveDatabase.MakeActionLog
                   , ActiveDatabase.OA_UsersID, this.GetType().Name);
            }

            if (!retVal)
            {
                // The inserted opening transaction ran on the same database transaction as the
                // entry save.
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "DBUpdateAction", "JaldaDor", 0);
                return false;
            }

            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

        /// <summary>
        /// Checkproperties before add of changing them in database.
        /// 
        /// </summary>
        /// <returns></returns>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Errors already collected on the database object stop the save before any further
            // check runs.
            if (ActiveDatabase.IsError())
            {
                return false;
            }
            // The checks run in this order and stop at the first failure, so each save adds at
            // most one error from them.
            if (!CheckAccountClose())
            {
                return false;
            }
            if (!CheckCurrency())
            {
                return false;
            }
            if (!CheckAccountExistance())
            {
                return false;
            }
            if (!CheckAccountIsLeaf())
            {
                return false;
            }
            if (!CheckCostCentre())
            {
                return false;
            }
            if (!CheckCostUnit())
            {
                return false;
            }
            // The item-category check only runs when some stock value is not zero, so ordinary
            // accounts can be saved with empty stock fields.
            if (StartQuantityBalance != 0 || StartStockBalance != 0 || StartStockAvalableBalance != 0)
            {
                if (!CheckStockAccount())
                {
                    return false;
                }
            }
            // Negative values are checked last, after all key checks have passed.
            if (!CheckMinusValues())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Check Error conditions for currency 
        /// </summary>
        /// <returns></returns>
        private bool CheckCurrency()
        {
            // The field is tested first; the licence rule then reads the currency from the filled
            // row.
            if (OA_CurrenciesID == 0)
            {
                ActiveDatabase.ErrorAdd(51026, "", "<T>Set existing currency.</T>"
                                           + (WorkingDataTable[2].Rows.Count > 0 ? "\n<T>Account</T> " + WorkingDataTable[2].Rows[0]["Account"].ToString() : ""), "", ErrorTypeENUM.ErrorType_Error,
                                           Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetStartStockUnit", "JaldaDor", 0);
                return false;
            }
            // Under a register-currency licence, only entries in the register currency can be
            // saved.
            if (StartBalanceDataTable_.Rows.Count != 0 && ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency
                && ActiveDatabase.RegisterCurrenciesID != MyDORVOTRO_Tools.GetIntValue(StartBalanceDataTable_.Rows[0]["OA_CurrenciesID"].ToString()))
            {
                ActiveDatabase.ErrorAdd(51117, "", "<T>Only registration currency is allowed.</T>\n<T>Register currency</T> [" + ActiveDatabase.RegisterCurrency + "] ", "", ErrorTypeENUM.ErrorType_Error,
                                        Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, 
                                        "CheckCurrency", "JaldaDor", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Check possible error conditionms for account
        /// </summary>
        /// <returns></returns>
        private bool CheckAccountClose()
        {   
            // Dataset WorkingDataTable[2] -- OA_Account definition for account Start balance
            if (OA_AccountsID > 0 && WorkingDataTable[2].Rows.Count == 0)
            {
                // The message shows the account query that returned no row; a zero account ID
                // skips this check.
                ActiveDatabase.ErrorAdd(51028, "", "SQL command:" + MySaveDataToDatabase[2].SQL_SELECT_String + " " + MySaveDataToDatabase[2].WHERE_String, "", ErrorTypeENUM.ErrorType_Error,
                                               Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                                               "SetStartStockUnit", "JaldaDor", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Check does account exist.
        /// </summary>
        private bool CheckAccountExistance()
        {
            // This reads row 0 of the account table; CheckAccountClose runs first and fails if an
            // account ID is set but no row was read.
            if (OA_AccountsID > 0 && MyDORVOTRO_Tools.GetBooleanValue(WorkingDataTable[2].Rows[0]["Close"].ToString()))
            {
                // A true Close flag on the account row blocks the save with 51038.
                ActiveDatabase.ErrorAdd(51038, "", "<T>Account</T> [" + WorkingDataTable[2].Rows[0]["Account"].ToString() + "]", "", ErrorTypeENUM.ErrorType_Error,
                                                Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetStartStockUnit",
                                                "JaldaDor", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Check does account is leaf.
        /// </summary>
        private bool CheckAccountIsLeaf()
        {
            // Leaf is compared as text with True; a NULL Leaf gives an empty string and so counts
            // as not a leaf.
            if (OA_AccountsID > 0 && WorkingDataTable[2].Rows[0]["Leaf"].ToString() != "True")
            {
                ActiveDatabase.ErrorAdd(51029, "", "<T>Start balance can set only for leaf account.</T>"
                                                + (WorkingDataTable[2].Rows.Count > 0 ? "\n<T>Account</T> " + WorkingDataTable[2].Rows[0]["Account"].ToString() : ""), "", ErrorTypeENUM.ErrorType_Error,
                                                Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetStartStockUnit", "JaldaDor", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Check does account is category Item.
        /// </summary>
        private bool CheckStockAccount()
        {
            // Category 1 is the item category here: only such accounts may carry quantity or
            // stock.
            if (OA_AccountsID > 0 && MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[2].Rows[0]["Category"].ToString()) != 1)
            {
                ActiveDatabase.ErrorAdd(51027,"","<T>Stock start balancea can set only for Item category account.</T>"
                                                + (WorkingDataTable[2].Rows.Count > 0 ? "\n<T>Account</T> " + WorkingDataTable[2].Rows[0]["Account"].ToString() : ""),"", ErrorTypeENUM.ErrorType_Error,
                                                Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetStartStockUnit", "JaldaDor", 0);
                return false;
            }
            return true;
        }

        private bool CheckCostCentre()
        {
            // The defaults that GetProperties uses in its query are not copied into this field, so
            // an empty cost centre fails here unless the caller resolved a default, as
            // SetStartBalanceByNames does.
            if (OA_CostCentreID == 0)
            {
                ActiveDatabase.ErrorAdd(51030,"","<T>Choose cost centre!</T>"
                                                + (WorkingDataTable[2].Rows.Count>0 ?"\n<T>Account</T> "+WorkingDataTable[2].Rows[0]["Account"].ToString() :"")
                                        ,"",ErrorTypeENUM.ErrorType_Error,
                                        Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),this.GetType().Name,"SetStartStockUnit","JaldaDor",0);
                return false;
            }
            return true;
        }

        private bool CheckCostUnit()
        {
            // Same rule as for the cost centre: a zero cost unit fails with 51144.
            if (OA_CostUnitID == 0)
            {
                ActiveDatabase.ErrorAdd(51144, "", "<T>Choose cost unit!</T>"
                                                + (WorkingDataTable[2].Rows.Count > 0 ? "\n<T>Account</T> " + WorkingDataTable[2].Rows[0]["Account"].ToString() : ""), "", ErrorTypeENUM.ErrorType_Error,
                                                Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetStartStockUnit", "JaldaDor", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Check does Start balance is minus value
        /// </summary>
        private bool CheckMinusValues()
        {
            // All negative values are collected before reporting. The comment gathers every case,
            // while the error number kept is the last one found. Both are reset after reporting so
            // the next call starts clean.
            if (DebitStartBalance < 0)
            {
                ErrorNumber = 51031;
                ErrorComment = "<T>Move this value (as positive value) to credit side.</T> " + DebitStartBalance;
                // Each negative value appends its own line with the account and dimensions.
                this.AddErrordescription();
            }
            if (CreditStartBalance < 0)
            {
                ErrorNumber = 51031;
                ErrorComment = "<T>Move this value (as positive value) to debit side.</T> " + CreditStartBalance;
                this.AddErrordescription();
            }
            if (DebitStartEquivalent < 0)
            {
                ErrorNumber = 51032;
                ErrorComment = "<T>Move this value (as positive value) to credit side.</T> " + DebitStartEquivalent;
                this.AddErrordescription(); 
            }
            if (CreditStartEquivalent < 0)
            {
                ErrorNumber = 51032;
                ErrorComment = "<T>Move this value (as positive value) to debit side.</T> " + CreditStartEquivalent;
                this.AddErrordescription(); 
            }
            if (DebitStartEquivalent2 < 0)
            {
                ErrorNumber = 51033;
                ErrorComment = "<T>Move this value (as positive value) to credit side.</T> " + DebitStartEquivalent2;
                this.AddErrordescription(); 
            }
            if (CreditStartEquivalent2 < 0)
            {
                ErrorNumber = 51033;
                ErrorComment = "<T>Move this value (as positive value) to debit side.</T> " + CreditStartEquivalent2;
                this.AddErrordescription(); 
            }
            if (ErrorNumber != 0)
            {
                    ActiveDatabase.ErrorAdd(ErrorNumber, "", this.ErrorComment, "", ErrorTypeENUM.ErrorType_Error,
                                            Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetStartStockUnit", "JaldaDor", 0);
                    ErrorNumber = 0; ErrorComment = "";
                    return false;
            }
            return true;
        }

        private void AddErrordescription()
        {
            // Reads the key IDs from row 0 of the entry table filled by GetProperties and
            // SetProperties, so that row must still exist.
            ErrorComment += "\n" + MyDORVOTRO_BO_Tools.ConstructAccountCurrencyCostString(MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[0].Rows[0]["OA_AccountsID"].ToString()),
                                                                                       MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[0].Rows[0]["OA_CurrenciesID"].ToString()),
                                                                                       MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[0].Rows[0]["OA_CostCentreID"].ToString()),
                                                                                       MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[0].Rows[0]["OA_CostUnitID"].ToString()),
                                                                                       ActiveDatabase);
        }

        /// <summary>
        /// This deletes record in database table OA_Entries with OA_EntriesID=pOA_EntriesID
        /// </summary>
        public bool Delete(int pOA_AccountsID, int pOA_EntriesID, DPCCstruct pDPCCstruct, DataBase pActiveDatabase)
        {
            // The operation period is only checked when a single entry is named. Deleting by
            // account and dimensions runs without this date check.
            if (pOA_EntriesID != 0)
            {
                // The entry's date is read through its transaction, so the period check uses the
                // date of the entry's transaction.
                string OldTransactionDate = MyDORVOTRO_Tools.GetValue("SELECT [TransactionDate] From [OA_Transactions] RIGHT JOIN [OA_Entries] ON [OA_Transactions].[OA_TransactionsID] = [OA_Entries].[OA_TransactionsID] WHERE [OA_Entries].[OA_EntriesID] =" + pOA_EntriesID.ToString(), pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);

                DateTime TransactionDate = MyDORVOTRO_Tools.GetDateTimeValue(DateTime.Parse(OldTransactionDate), true);

                if (!MyCheckOperationPeriod.CheckDate(TransactionDate, pActiveDatabase))
                {
                    if (pActiveDatabase.Error_IsErrorNumberExists(51070) > -1)
                    {
                        pActiveDatabase.ErrorClear();
                    }
                    else
                    {
                        this.InsertStartMessage(pActiveDatabase);
                        return false;
                    }
                }
            }

            // One read selects the row to delete from the join of transactions and entries.
            this.MyDataToDatabaseForDelete = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            this.WorkingDataTableForDelete = new System.Data.DataTable[1];
            this.MyDataToDatabaseForDelete[0].TableName = "OA_Entries";
            this.MyDataToDatabaseForDelete[0].ID_FieldName = "OA_EntriesID";
            this.MyDataToDatabaseForDelete[0].SQL_SELECT_String = "SELECT *" +
                                                                  "  FROM [OA_Transactions] AS [T] RIGHT JOIN [OA_Entries] AS [E] ON [T].[OA_TransactionsID] = [E].[OA_TransactionsID] ";
            // With an account ID, the entry is chosen by account and dimensions, and missing cost
            // centre or cost unit match NULL. Otherwise it is chosen by entry ID. Only
            // opening-balance entries can match.
            if(pOA_AccountsID!=0)
            {
                this.MyDataToDatabaseForDelete[0].WHERE_String = " WHERE [T].[IsStartBalance] = 1 AND [E].[OA_AccountsID]=" + pOA_AccountsID.ToString() + " "
                                                             + this.ConstructEntriesTableWHERE(pDPCCstruct, true);
            }
            else
            {
                this.MyDataToDatabaseForDelete[0].WHERE_String = " WHERE [T].[IsStartBalance] = 1 AND [E].[OA_EntriesID]=" + pOA_EntriesID.ToString();
            }

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase
                        (-1
                       , this.MyDataToDatabaseForDelete
                       , this.WorkingDataTableForDelete
                       , pActiveDatabase.DBCeConnection
                       , pActiveDatabase.oCeTrans
                       , pActiveDatabase.DBConnection
                       , pActiveDatabase.oTrans
                       , pActiveDatabase.CommandTimeout
                       ))
            {
                pActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                return false;
            }
            // Nothing to delete counts as success.
            if (WorkingDataTableForDelete[0].Rows.Count == 0)
            {
                return true;
            }

            // Only the first matching row's ID is passed to the save routine.
            int CurrentOA_EntriesID = MyDORVOTRO_Tools.GetIntValue(this.WorkingDataTableForDelete[0].Rows[0]["OA_EntriesID"].ToString());
            this.UpdateAction = GalmeBex.ActionTypeENUM.ActionType_Delete;
            // The permission check gets no row, only the action, view and table.
            if (!pActiveDatabase.IsActionEnable(this.UpdateAction, "ViewStartBalances", "OA_Entries", null))
            {
                return false;
            }

            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, pActiveDatabase.isDBCompactEdition,
             pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, ref pActiveDatabase.oCeTrans, ref pActiveDatabase.oTrans, pActiveDatabase.CommandTimeout);
            // The action's GetHashCode value is passed as the save mode, instead of the 0 or 1
            // that DBUpdateAction uses, together with the first matching entry's ID.
            bool retVal = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref CurrentOA_EntriesID, -1, "Name", this.MyDataToDatabaseForDelete, this.WorkingDataTableForDelete, pActiveDatabase.DBCeConnection, pActiveDatabase.oCeTrans,
                                                                pActiveDatabase.DBConnection, pActiveDatabase.oTrans, pActiveDatabase.CommandTimeout, pActiveDatabase.MakeActionLog, pActiveDatabase.OA_UsersID, this.GetType().Name);
            if (!retVal)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, pActiveDatabase.isDBCompactEdition, ref pActiveDatabase.oCeTrans, ref pActiveDatabase.oTrans);
                pActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, pActiveDatabase.isDBCompactEdition, ref pActiveDatabase.oCeTrans, ref pActiveDatabase.oTrans);
            return true;
        }

        /// <summary>
        /// Builds the dimension part of the delete query on alias E; every part starts with AND
        /// because it follows the account condition. Example: currency "3", empty cost centre and
        /// cost unit with SetIDIsNull give " AND [E].[OA_CurrenciesID] IN (3) AND
        /// [E].[OA_CostCentreID] IS NULL  AND [E].[OA_CostUnitID] IS NULL ".
        /// </summary>
        private string ConstructEntriesTableWHERE(DPCCstruct pDCPCstruct, bool SetIDIsNull = false)
        {
            string WHERE = "";
            if (MyDORVOTRO_Tools.GetStringValue(pDCPCstruct.CurrenciesIDs) != "" && pDCPCstruct.CurrenciesIDs != "0" && pDCPCstruct.CurrenciesIDs != "-1")
            {
                WHERE += " AND [E].[OA_CurrenciesID] IN (" + IDList(pDCPCstruct.CurrenciesIDs) + ")";
            }
            if (MyDORVOTRO_Tools.GetStringValue(pDCPCstruct.CostCentreIDs) != "")
            {
                WHERE += " AND [E].[OA_CostCentreID] IN (" + IDList(pDCPCstruct.CostCentreIDs) + ")";
            }
            else
                if (SetIDIsNull)
                {
                    WHERE += " AND [E].[OA_CostCentreID] IS NULL ";
                }
            if (MyDORVOTRO_Tools.GetStringValue(pDCPCstruct.CostUnitIDs) != "")
            {
                WHERE += " AND [E].[OA_CostUnitID] IN (" + IDList(pDCPCstruct.CostUnitIDs) + ")";
            }
            else
                if (SetIDIsNull)
                {
                    WHERE += " AND [E].[OA_CostUnitID] IS NULL ";
                }
            return WHERE;
        }

        //Add all additional fields fieldname return  value
        //for statistic property setting fieldname +c is statistics
        //And first row in Startistic table is created.
        //
        private void AddAdditionalFields(ref System.Data.DataTable ListDataTable, DPCCstruct pDCPCstruct)
        {

            try
            {
                // Adding a column that already exists throws; the empty catch lets repeated calls
                // leave the table unchanged.
                ListDataTable.Columns.Add("ParentIDs", typeof(string));
                ListDataTable.Columns.Add("HasResult", typeof(bool));
                ListDataTable.Columns.Add("Start debit balance", typeof(double));
                ListDataTable.Columns.Add("Start credit balance", typeof(double));
                ListDataTable.Columns.Add("Start stock", typeof(double));
                ListDataTable.Columns.Add("Start stock available", typeof(double));
                ListDataTable.Columns.Add("Start debit equivalent", typeof(double));
                ListDataTable.Columns.Add("Start credit equivalent", typeof(double));
                ListDataTable.Columns.Add("Start debit equivalent2", typeof(double));
                ListDataTable.Columns.Add("Start credit equivalent2", typeof(double));
                ListDataTable.Columns.Add("Start quantity", typeof(double));
                ListDataTable.Columns.Add("Start stock register rate", typeof(double));
                ListDataTable.Columns.Add("Is rate fixed", typeof(bool));
            }
            catch
            {
            }
        }

        private void AddStatisticsFields(DPCCstruct pDCPCstruct)
        {
            // Statistics always holds exactly one totals row. It is rebuilt empty on every chart
            // refresh.
            if (Statistics.Columns.Count == 0)
            {
                try
                {
                    // Column names match the chart list's value columns, because
                    // SumBalanceStatistics looks up each totals column by name in the account row.
                    Statistics.Columns.Add("Start debit balance", typeof(double));
                    Statistics.Columns.Add("Start credit balance", typeof(double));
                    Statistics.Columns.Add("Start stock", typeof(double));
                    Statistics.Columns.Add("Start stock available", typeof(double));
                    Statistics.Columns.Add("Start debit equivalent", typeof(double));
                    Statistics.Columns.Add("Start credit equivalent", typeof(double));
                    Statistics.Columns.Add("Start debit equivalent2", typeof(double));
                    Statistics.Columns.Add("Start credit equivalent2", typeof(double));
                    Statistics.Columns.Add("Start quantity", typeof(double));
                    Statistics.Columns.Add("Start stock register rate", typeof(double));
                }
                catch
                {
                }
            }
            else
            {
                // Clear removes the old totals row and keeps the columns.
                Statistics.Clear();
            }
            // This empty row is the one every summing method addresses as Rows[0].
            Statistics.Rows.Add();
        }

        /// <summary>
        /// Fill for data table passed for parameter ListDataTable (which is structured as account-chart-data table) with summary balance 
        /// amounts, IDs, and all additional fields.  
        /// </summary>
        private void FillBalancesByID(ref System.Data.DataTable ListDataTable, DPCCstruct pDCPCstruct)
        {
            // Both sides are ordered by OA_AccountsID: the list array here, and EntriesForBalance
            // through its ORDERBY. Each search can therefore start at the last match index instead
            // of row zero. Several entries for one account, such as different currencies, add up
            // into the same list row.
            DataRow[] ListDataRowArray = ListDataTable.Select("", "[OA_AccountsID]");

            int Index = 0;
            for (int i = 0; i < EntriesForBalance.Rows.Count; i++)
            {
                // The search starts at Index, the last matched position, so the pass stays linear;
                // an entry whose account is not in the chart leaves Index unchanged.
                int ListLineIndex = MyDORVOTRO_Tools.FindInDataTable(ListDataRowArray, "OA_AccountsID", EntriesForBalance.Rows[i]["OA_AccountsID"].ToString(), Index, false);
                if (ListLineIndex > -1)
                {
                    Index = ListLineIndex;
                    // Example: two entries for account 10 with debits 50 and 30 leave 80 in its
                    // row.
                    ListDataRowArray[Index]["Start debit balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(ListDataRowArray[Index]["Start debit balance"].ToString())
                                                                            + MyDORVOTRO_Tools.GetDoubleValue(EntriesForBalance.Rows[i]["Start debit balance"].ToString()), 8);

                    ListDataRowArray[Index]["Start credit balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(ListDataRowArray[Index]["Start credit balance"].ToString())
                                                                            + MyDORVOTRO_Tools.GetDoubleValue(EntriesForBalance.Rows[i]["Start credit balance"].ToString()), 8);

                    ListDataRowArray[Index]["Start debit equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(ListDataRowArray[Index]["Start debit equivalent"].ToString())
                                                                            + MyDORVOTRO_Tools.GetDoubleValue(EntriesForBalance.Rows[i]["Start debit equivalent"].ToString()), 8);

                    ListDataRowArray[Index]["Start credit equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(ListDataRowArray[Index]["Start credit equivalent"].ToString())
                                                                            + MyDORVOTRO_Tools.GetDoubleValue(EntriesForBalance.Rows[i]["Start credit equivalent"].ToString()), 8);

                    ListDataRowArray[Index]["Start debit equivalent2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(ListDataRowArray[Index]["Start debit equivalent2"].ToString())
                                                                            + MyDORVOTRO_Tools.GetDoubleValue(EntriesForBalance.Rows[i]["Start debit equivalent2"].ToString()), 8);

                    ListDataRowArray[Index]["Start credit equivalent2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(ListDataRowArray[Index]["Start credit equivalent2"].ToString())
                                                                            + MyDORVOTRO_Tools.GetDoubleValue(EntriesForBalance.Rows[i]["Start credit equivalent2"].ToString()), 8);

                    // Unit and unit ID are overwritten, so with several entries the last one's
                    // unit remains.
                    ListDataRowArray[Index]["OA_StockUnitsID"]=EntriesForBalance.Rows[i]["OA_StockUnitsID"];
                    ListDataRowArray[Index]["Unit"]=EntriesForBalance.Rows[i]["Unit"];
                    ListDataRowArray[Index]["Start stock"]=Math.Round(MyDORVOTRO_Tools.GetDoubleValue(ListDataRowArray[Index]["Start stock"].ToString()) 
                                                                           + MyDORVOTRO_Tools.GetDoubleValue(EntriesForBalance.Rows[i]["Start stock"].ToString()), 8);
                    ListDataRowArray[Index]["Start stock available"]=Math.Round(MyDORVOTRO_Tools.GetDoubleValue(ListDataRowArray[Index]["Start stock available"].ToString()) 
                                                                           + MyDORVOTRO_Tools.GetDoubleValue(EntriesForBalance.Rows[i]["Start stock available"].ToString()), 8);
                    ListDataRowArray[Index]["Start quantity"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(ListDataRowArray[Index]["Start quantity"].ToString())
                                                                           + MyDORVOTRO_Tools.GetDoubleValue(EntriesForBalance.Rows[i]["Start quantity"].ToString()), 8);
                    // The register rate is overwritten, not summed, so with several entries the
                    // last one's rate remains.
                    ListDataRowArray[Index]["Start stock register rate"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(EntriesForBalance.Rows[i]["Stock register rate"].ToString()), 8);
                    ListDataRowArray[Index]["Is rate fixed"] = MyDORVOTRO_Tools.GetBooleanValue(EntriesForBalance.Rows[i]["Is rate fixed"].ToString());
                    // HasResult marks the row for SumUp and keeps RemoveZeroResults from deleting
                    // it.
                    ListDataRowArray[Index]["HasResult"] = true;
                }
            }
        }

        /// <summary>
        /// Sumup values in refreshed and prepared list data table  
        /// </summary>
        private void SumUp(ref System.Data.DataTable ListDataTable, DPCCstruct pDCPCstruct)
        {
            // Rows are sorted by Level and then ParentID, and the loop walks that order backwards,
            // so rows with the highest Level value are handled first. A child's totals are added
            // to its parent before the parent itself is visited and passes its own totals further
            // up; walking the other way would leave parents passing on incomplete sums.
            DataRow[] ListDataRowArray = ListDataTable.Select("", "[Level],[ParentID]");

            int ParentID = -1;
            int ParentOA_AccountsID = -1;
            for (int i = (ListDataRowArray.Length - 1); i >= 0; i--)
            {
                if (MyDORVOTRO_Tools.GetBooleanValue(ListDataRowArray[i]["HasResult"].ToString()))
                {
                    // The parent row lookup is repeated only when the parent changes. Siblings are
                    // adjacent in the sort order and share the result.
                    if (ParentID != MyDORVOTRO_Tools.GetIntValue(ListDataRowArray[i]["ParentID"].ToString()))
                    {
                        // The value kept is the parent's row index in ListDataTable, which
                        // SumToParent uses to address the row; -1 means no parent row.
                        ParentOA_AccountsID = MyDORVOTRO_Tools.FindInDataTable(ListDataTable, "OA_AccountsID", ListDataRowArray[i]["ParentID"].ToString());
                    }
                    if (ParentOA_AccountsID != -1)
                    {
                        // Stock values are passed as 0, so only amounts and equivalents roll up
                        // the tree.
                        SumToParent(ref ListDataTable, ParentOA_AccountsID, MyDORVOTRO_Tools.GetDoubleValue(ListDataRowArray[i]["Start debit balance"].ToString()),
                                                                            MyDORVOTRO_Tools.GetDoubleValue(ListDataRowArray[i]["Start credit balance"].ToString()),
                                                                            0, 0,
                                                                            MyDORVOTRO_Tools.GetDoubleValue(ListDataRowArray[i]["Start debit equivalent"].ToString()),
                                                                            MyDORVOTRO_Tools.GetDoubleValue(ListDataRowArray[i]["Start credit equivalent"].ToString()),
                                                                            MyDORVOTRO_Tools.GetDoubleValue(ListDataRowArray[i]["Start debit equivalent2"].ToString()),
                                                                            MyDORVOTRO_Tools.GetDoubleValue(ListDataRowArray[i]["Start credit equivalent2"].ToString()));
                    }
                    else
                    {
                        // Rows without a parent in the list are roots, and their totals go into
                        // the statistics row.
                        SumBalanceStatistics(ListDataRowArray[i]);
                    }
                    ParentID = MyDORVOTRO_Tools.GetIntValue(ListDataRowArray[i]["ParentID"].ToString());
                }
            }
        }

        /// <summary>
        /// Adds one child's values into the parent row at the given row index, marks it HasResult
        /// so SumUp passes it on when it reaches that row, and nets debit against credit. Example:
        /// parent debit 100 plus child credit 40 gives debit 100 and credit 40, netted to debit 60.
        /// </summary>
        private void SumToParent(ref System.Data.DataTable ListDataTable, int Index, double StartDebitBalance, double StartCreditBalance,
                                                                             double StartStockBalance, double StartStockAvailableBalance,
                                                                             double StartDebitEquivalent, double StartCreditEquivalent,
                                                                             double StartDebitEquivalent2, double StartCreditEquivalent2)
        {
            DataRow DR_To = ListDataTable.Rows[Index];

            DR_To["Start debit balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit balance"].ToString()) + StartDebitBalance, 8);
            DR_To["Start credit balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit balance"].ToString()) + StartCreditBalance, 8);

            DR_To["Start stock"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start stock"].ToString()) + StartStockBalance, 8);
            DR_To["Start stock available"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start stock available"].ToString()) + StartStockAvailableBalance, 8);

            DR_To["Start debit equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start Debit equivalent"].ToString()) + StartDebitEquivalent, 8);
            DR_To["Start credit equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start Credit equivalent"].ToString()) + StartCreditEquivalent, 8);

            DR_To["Start debit equivalent2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start Debit equivalent2"].ToString()) + StartDebitEquivalent2, 8);
            DR_To["Start credit equivalent2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start Credit equivalent2"].ToString()) + StartCreditEquivalent2, 8);

            DR_To["HasResult"] = true;

            BalanceAndCorrect(DR_To);
        }

        /// <summary>
        /// Balance account and correct  balances  
        /// </summary>
        private void BalanceAndCorrect(DataRow DR_To)
        {
            double Balance = 0;

            // Debit and credit are netted onto one side. Example: debit 300 and credit 500 become
            // debit 0 and credit 200. A zero balance ends up as credit 0.
            Balance = MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit balance"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit balance"].ToString());
            if (Balance > 0)
            {
                DR_To["Start debit balance"] = Balance;
                DR_To["Start credit balance"] = 0;
            }
            else
            {
                DR_To["Start debit balance"] = 0;
                DR_To["Start credit balance"] = Balance * -1;
            }
            Balance = MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent"].ToString());
            if (Balance > 0)
            {
                DR_To["Start debit equivalent"] = Balance;
                DR_To["Start credit equivalent"] = 0;
            }
            else
            {
                DR_To["Start debit equivalent"] = 0;
                DR_To["Start credit equivalent"] = Balance * -1;
            }
            Balance = MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent2"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent2"].ToString());
            if (Balance > 0)
            {
                DR_To["Start debit equivalent2"] = Balance;
                DR_To["Start credit equivalent2"] = 0;
            }
            else
            {
                DR_To["Start debit equivalent2"] = 0;
                DR_To["Start credit equivalent2"] = Balance * -1;
            }
        }

        private void SumBalanceStatistics(DataRow DR_To)
        {
            // Accounts marked Nonbalance are kept out of the overall totals.
            if (DR_To["Nonbalance"].ToString() == "False")
            {
                // Every totals column is looked up by name in the account row, so the row must
                // hold all ten; the register rate is summed here as well.
                for (int i = 0; i < Statistics.Columns.Count; i++)
                {
                    Statistics.Rows[0][i] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Statistics.Rows[0][i].ToString()) + MyDORVOTRO_Tools.GetDoubleValue(DR_To[Statistics.Columns[i].ColumnName].ToString()), 8);
                }
            }
        }

        /// <summary>
        /// Sumup values for all custimizes currency in refreshed and prepared list data table  
        /// </summary>
        ///
        private void SumToUp(ref System.Data.DataTable ListDataTable, string ParentOA_AccountsID, double StartDebitBalance, double StartCreditBalance,
                                                                             double StartStockBalance, double StartStockAvailableBalance,
                                                                             double StartDebitEquivalent, double StartCreditEquivalent,
                                                                             double StartDebitEquivalent2, double StartCreditEquivalent2)
        {
            // ParentID "0" marks a root account, so the upward recursion stops here.
            if (ParentOA_AccountsID == "0")
            {
                return;
            }
            // -1 ends the walk without any change.
            int ListLineIndex = MyDORVOTRO_Tools.FindInDataTable(ListDataTable, "OA_AccountsID", ParentOA_AccountsID);
            if (ListLineIndex > -1)
            {
                DataRow DR_To = ListDataTable.Rows[ListLineIndex];

                DR_To["Start debit balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit balance"].ToString()) + StartDebitBalance, 8);
                DR_To["Start credit balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit balance"].ToString()) + StartCreditBalance, 8);

                DR_To["Start stock"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start stock"].ToString()) + StartStockBalance, 8);
                DR_To["Start stock available"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start stock available"].ToString()) + StartStockAvailableBalance, 8);

                DR_To["Start debit equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start Debit equivalent"].ToString()) + StartDebitEquivalent, 8);
                DR_To["Start credit equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start Credit equivalent"].ToString()) + StartCreditEquivalent, 8);

                DR_To["Start debit equivalent2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start Debit equivalent2"].ToString()) + StartDebitEquivalent2, 8);
                DR_To["Start credit equivalent2"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start Credit equivalent2"].ToString()) + StartCreditEquivalent2, 8);
                // Quantity and register rate are only added on leaf rows.
                if (DR_To["Leaf"].ToString() == "True")
                {
                    // The quantity and rate added come from the instance fields set by
                    // SyncronizeStartBalance, not from parameters.
                    DR_To["Start quantity"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start quantity"].ToString()) + StartQuantityBalance, 8);
                    DR_To["Start stock register rate"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start stock register rate"].ToString()) + StartStockRegisterRate, 8);
                }
                DR_To["HasResult"] = true;


                //balance and recalculate
                if (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit balance"].ToString()) > MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit balance"].ToString()))
                {
                    DR_To["Start debit balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit balance"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit balance"].ToString()), 8);
                    DR_To["Start credit balance"] = 0;
                }
                else
                {
                    DR_To["Start credit balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit balance"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit balance"].ToString()), 8);
                    DR_To["Start debit balance"] = 0;
                }
                if (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent"].ToString()) > MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent"].ToString()))
                {
                    DR_To["Start debit equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent"].ToString()), 8);
                    DR_To["Start credit equivalent"] = 0;
                }
                else
                {
                    DR_To["Start credit equivalent"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent"].ToString()), 8);
                    DR_To["Start debit equivalent"] = 0;
                }
                if (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent2"].ToString()) > MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent2"].ToString()))
                {
                    DR_To["Start debit equivalent2"] = MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent2"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent2"].ToString());
                    DR_To["Start credit equivalent2"] = 0;
                }
                else
                {
                    DR_To["Start credit equivalent2"] = MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent2"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent2"].ToString());
                    DR_To["Start debit equivalent2"] = 0;
                }
                // The recursion passes on the original deltas, not this row's netted totals. Each
                // ancestor therefore gets the same change once, and quantity and stock deltas are
                // passed as zero above the first parent.
                SumToUp(ref ListDataTable, DR_To["ParentID"].ToString(), StartDebitBalance, StartCreditBalance, 0, 0, StartDebitEquivalent, StartCreditEquivalent,
                                                                      StartDebitEquivalent2, StartCreditEquivalent2);
            }
        }

        /// <summary>
        /// Runs only when zero results are not wanted. Walking backwards keeps the loop valid
        /// whether Delete removes a row at once or only marks it.
        /// </summary>
        private void RemoveZeroResults(ref System.Data.DataTable ListDataTable, DPCCstruct pDCPCstruct)
        {
            if (!pDCPCstruct.ShowZeroResults)
            {
                for (int i = (ListDataTable.Rows.Count - 1); i >= 0; i--)
                {
                    // HasResult is still DBNull for accounts that got no entry and no child sum,
                    // so only those rows are removed.
                    if (ListDataTable.Rows[i]["HasResult"].ToString() == "")
                    {
                        ListDataTable.Rows[i].Delete();
                    }
                }
            }
        }
        #endregion Simple actions

    }
}
