/*
 * Loads, saves and deletes currency records and their dated exchange rates through a
 * DORVOTRO_Tools helper. It works on either a SQL Server Compact or a SQL Server connection, both
 * held by the supplied DataBase object. Get, AddNew and Delete store that DataBase in
 * ActiveDatabase and fill the one-row DataTable_, which Update and RealDelete later write back, so
 * a Get or AddNew must come before Update. The list methods read the currency view together with
 * OA_Parameters, pick up the two register currency IDs, and can add rate columns filled for a
 * date. Rate lookups take the newest OA_Rates row on or before a date and leave its values in
 * public fields, which the CurrencyRate properties divide by the unit counts, while
 * RecalculateSecondRate rewrites Rate2 for a whole day inside its own transaction.
 */
using System;
using System.IO;
using System.Data;
using System.Reflection;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using GalmeBex;
using System.Runtime.InteropServices;
using System.Data.OleDb;
using System.Collections.Generic;



namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM, so its public fields and methods are reachable from COM callers. One
    /// instance carries the state of the last Get, AddNew, list read or rate lookup, and later
    /// calls build on that state.
    /// </summary>
    [ComVisible(true)]
    public class Currency : IDisposable
    {
        /// <summary>
        /// Database, transactions and error sink set by each public entry point. Update,
        /// RealDelete, ListRefresh and the private readers use it as is, so one of Get, AddNew,
        /// Delete or ListFillData must have run first.
        /// </summary>
        DataBase ActiveDatabase;

        /// <summary>
        /// Action handed to the permission check and to the save helper. RealGetProperties sets it
        /// from its caller, PrepareNewProperties sets it to insert, and RealDelete sets it to
        /// delete.
        /// </summary>
        public ActionTypeENUM UpdateAction;

        /// <summary>
        /// DORVOTRO_Tools
        /// </summary>
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();

        /// <summary>
        /// View name for get data
        /// </summary>
        public String ViewName = "ViewOA_Currencies";
        /// <summary>
        /// Table name
        /// </summary>
        public String TableName = "OA_Currencies";

        /// <summary>
        /// ID Field Name
        /// </summary>
        public String IDFieldName = "OA_CurrenciesID";

        /// <summary>
        /// Key of the loaded currency. Get by ID and Delete by ID set it before the read,
        /// RealGetProperties reloads it from the row, and Update reads it back from the saved row
        /// so an insert ends with the new key.
        /// </summary>
        private int _ID = 0;

        /// <summary>
        /// Backing field of Currency_; all writes go through the property so line breaks are
        /// stripped.
        /// </summary>
        private string _Currency_ = "";

        // not a primery key (because default currency guid is IdRegisterCurrency )
        public string Name = "";

        /// <summary>
        /// Raw bytes of the Image column; stays null when the column holds DBNull or after
        /// ClearPublicVariables.
        /// </summary>
        public byte[] Image = null;

        /// <summary>
        /// IDs of the two register currencies, read from the first OA_Parameters row by the list,
        /// rate-save and recalculation methods. GetRate copies them from the DataBase while either
        /// is still 0. A currency equal to the first gets Rate 1 and one equal to the second gets
        /// Rate2 1.
        /// </summary>
        public int RegisterCurrenciesID = 0;
        public int RegisterCurrenciesID2 = 0;

        #region Data Tables For List

        /// <summary>
        /// Query settings for list reads: slot 0 is the view and slot 1 is OA_Parameters.
        /// ListFillData rebuilds them, ListRefresh reuses them, and PageCount and RowCount read
        /// slot 0.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// Tables the helper fills in the same slot order as MySaveDataToDatabaseForList.
        /// </summary>
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Passed by reference into ReadDataFromDatabase, so whatever adapter the helper assigns
        /// stays on the instance between list refreshes.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;///for Sql Data Adapter
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;///for Ce Sql Data Adapter

        #endregion

        #region Data Tables For Currency

        /// <summary>
        /// One-row table for the loaded or new currency. SetProperties writes the public fields
        /// into its first row, Update saves it, and Update reads the key back from it.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        /// <summary>
        /// Single slot describing OA_Currencies for the current record. Its PermissionWHERE_String
        /// is passed by reference to IsActionEnable before every save or delete.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForCurrency;
        private DataTable[] WorkingDataTableForCurrency;

        private DataTable DataTableForCheckProps = new DataTable();

        #endregion

        #region Data Tables For Recalculation

        /// <summary>
        /// Two slots used only by RecalculateSecondRate: the OA_Rates rows of one date and the
        /// register IDs from OA_Parameters.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataForRecalc;
        private DataTable[] WorkingDataTableForRecalc;

        #endregion

        #region Transaction Variables

        /// <summary>
        /// Filled by DB_BeginTransaction through a reference and handed unchanged to the rollback
        /// or commit that ends the same operation. Each method begins and ends its own transaction
        /// before returning.
        /// </summary>
        bool IsExternalDBTransaction;



        #endregion

        

        #region Rate

        #region Rate Fields
        /// <summary>
        /// Key of the rate row being saved; 0 tells PrepareRateforSave to insert a new row.
        /// </summary>
        public int OA_RatesID;

        /// <summary>
        /// Date of the rate last found by GetRate. PrepareRateforSave keys the save on it, and
        /// FillRates writes it into the register currency row, so set it before Update(true).
        /// </summary>
        public DateTime RateDate;

        /// <summary>
        /// Currency of the last rate GetRate found; left unchanged when no row matched.
        /// </summary>
        private int _RateOA_CurrenciesID;

        /// <summary>
        /// Unit counts that Rate and Rate2 are quoted for. GetRate resets both to 1 before each
        /// lookup, so a missing rate leaves 1 rather than 0.
        /// </summary>
        public int NumberOfUnits;
        public int NumberOfUnits2;
        /// <summary>
        /// Price of NumberOfUnits of the currency in the register currency. Rate2 is the same quote
        /// against the second register currency, as RecalculateSecondRate derives it.
        /// </summary>
        public double Rate;
        public double Rate2;
        /// <summary>
        /// Sale and buy prices stored in the SaleRate and BuyRate columns, per NumberOfUnits like
        /// Rate.
        /// </summary>
        public double RateSale;
        public double RateBuy;

        #endregion

        #region Rate DataTables

        /// <summary>
        /// Scratch table shared by GetRate, which leaves the found rate row in it, and by
        /// AddRateFieldsIntoCurrencyDT, which reads the OA_Rates layout into it. FillRates copies
        /// its first row right after each GetRate call.
        /// </summary>
        private DataTable DTRateForOneCurrency = new DataTable();
        /// <summary>
        /// Rate rows for RateDate and the current currency, read by PrepareRateforSave and then
        /// saved by Update.
        /// </summary>
        private DataTable RateTable_ = new DataTable();

        /// <summary>
        /// Two slots for the rate save: OA_Rates for one date and currency, and OA_Parameters,
        /// which is read only.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForRate;
        private DataTable[] WorkingDataTableForRate;

        #endregion

        #endregion

        #region Dispose

        /// <summary>
        /// Standard dispose pattern: releases the table references and the helper. The instance
        /// should not be reused afterwards, because the shared helper has been disposed.
        /// </summary>
        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Only the managed path does any work; with disposing false nothing is touched.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dropping the arrays and tables lets the DataTables be collected even while the
                // instance itself is still referenced.
                WorkingDataTableForList = null;
                WorkingDataTableForCurrency = null;
                WorkingDataTableForRate = null;
                WorkingDataTableForRecalc = null;

                DataTable_ = null;
                DataTableForCheckProps = null;
                DTRateForOneCurrency = null;
                RateTable_ = null;

                // The helper is disposed last, after every table that came from it has been
                // released.
                MyDORVOTRO_Tools.Dispose();
            }
        }

        #endregion

        #region Class Custom Properties

        /// <summary>
        /// Currency code of the record. Used in WHERE clauses by Get, CheckProperties and the error
        /// texts.
        /// </summary>
        public string Currency_
        {
            get { return _Currency_; }
            set
            {
                // Removes every Environment.NewLine, so "US" + NewLine + "D" becomes "USD". A null
                // value throws, because Replace is called on it.
                _Currency_ = (value).Replace(Environment.NewLine, ""); ;
            }
        }


        /// <summary>
        /// Read only; only GetRate sets the backing field.
        /// </summary>
        public int RateOA_CurrenciesID
        {
            get { return _RateOA_CurrenciesID; }
        }


        #endregion

        #region List Methods

        /// <summary>
        /// Page count that the helper stored in slot 0 during the last list read. Needs an earlier
        /// ListFillData, since the slot array is created there.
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
        /// Row count from the same slot 0 as PageCount, with the same need for an earlier
        /// ListFillData.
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

        /// <summary>
        /// return Datatable for list.
        /// </summary>
        /// <param name="SELECT_TOP_RecordsCount">Select top - default 0</param>
        /// <param name="Filter_String">Filter</param>
        /// <param name="SORT_String">Sort</param>
        /// <param name="PageNumber">Page number - default 0</param>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, String Filter_String = "", String SORT_String = "", int PageNumber = 0)
        {
            // Only a holder for the reference; ListRefresh replaces it with the helper's table, so
            // the caller receives WorkingDataTableForList[0], not this object.
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return ListDataTable;
        }

        /// <summary>
        /// Builds the two list slots and delegates to ListRefresh. ListRefresh later replaces the
        /// filter set here with the permission-filtered string, so it can be called again with a
        /// new filter or sort without rebuilding the slots.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, String Filter_String = "", String SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;


            MySaveDataToDatabaseForList = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTableForList = new DataTable[2];

            #region MySaveDataToDatabaseForList[0]

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            // Page 0, the default, together with a top count of 0, is passed to the helper
            // unchanged.
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            #endregion

            // OA_Parameters is read with every list, so the register IDs stay current. Because it
            // is marked not for update, the helper treats it as read only.
            MySaveDataToDatabaseForList[1].TableName = "OA_Parameters";
            MySaveDataToDatabaseForList[1].ID_FieldName = "OA_ParametersID";
            MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);

        }


        /// <summary>
        /// Reuses the slots from the last ListFillData. The caller's filter goes through
        /// GetViewPermission, and the string it returns is the WHERE clause actually used.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, String Filter_String, String SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);

            // Both slots are read in one call, so the currency list and the parameters row come
            // from the same connection and transaction.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,ActiveDatabase.MSSQLProductVersion))
            {
                #region Error
                // The helper's error number, description and command are logged before the
                // fallback read below overwrites them.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, "JaldaDor");
                #endregion
                #region clear DataTable
                // 1=2 is always false, so the repeat read returns the view's columns with no rows.
                // The caller then gets an empty list instead of the last one, and the result of
                // this read is not checked.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                #endregion
                // Any exception while taking the table is swallowed, so the method still returns
                // false.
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

            // The register IDs change only when OA_Parameters returns a row; otherwise the values
            // from earlier calls stay.
            if (WorkingDataTableForList[1].Rows.Count > 0)
            {
                // Converted through GetIntValue from the cell text rather than cast, so the cell's
                // column type does not matter here.
                RegisterCurrenciesID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForList[1].Rows[0]["RegisterCurrenciesID"].ToString());
                RegisterCurrenciesID2 = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForList[1].Rows[0]["RegisterCurrenciesID2"].ToString());
            }
            return true;
        }

        /// <summary>
        /// Same list as GetDataTable, but with rate columns added and filled for pDPCC's date.
        /// There is no page number, so the full result up to the top count is returned.
        /// </summary>
        public DataTable GetDataTableWithRates(DataBase pActiveDataBase, DPCC pDPCC, int SELECT_TOP_RecordsCount =0, string Filter_String = "", string SORT_String = "")
        {
            DataTable ListDataTable = new DataTable();
            // Calls the overload that takes the structure; the helper table replaces ListDataTable
            // as in GetDataTable.
            ListFillData(pActiveDataBase, ref ListDataTable, pDPCC.Structure, SELECT_TOP_RecordsCount, Filter_String, SORT_String);
            return ListDataTable;
        }

        /// <summary>
        /// Builds the same two slots as the paging overload, but without a page number, and hands
        /// the structure on to the rate-filling ListRefresh.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, GalmeBex.DPCCstruct pDPCCstruct, int SELECT_TOP_RecordsCount = 0, String Filter_String = "", String SORT_String = "")
        {
            ActiveDatabase = pActiveDataBase;


            MySaveDataToDatabaseForList = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTableForList = new DataTable[2];

            #region MySaveDataToDatabaseForList[0]

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;

            #endregion

            MySaveDataToDatabaseForList[1].TableName = "OA_Parameters";
            MySaveDataToDatabaseForList[1].ID_FieldName = "OA_ParametersID";
            MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;


            // The sort and filter set above are set again inside ListRefresh; only the table
            // names, key names and top count come from here.
            return ListRefresh(ref ListDataTable, pDPCCstruct, Filter_String, SORT_String);

        }

        /// <summary>
        /// Same read as the plain ListRefresh, then rate columns for pDPCCstruct.Date are added and
        /// filled. The whole result is true only if the currency read succeeded.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, GalmeBex.DPCCstruct pDPCCstruct, String Filter_String, String SORT_String)
        {
            // InitDPCCstruct runs first, with the active connections and transactions, before
            // pDPCCstruct.Date is used for the rates below.
            MyDORVOTRO_Tools.InitDPCCstruct(ref pDPCCstruct, false,ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

           
            // Unlike the plain overload, a table the user may not read gives 1=2, so the list
            // comes back with columns but no rows. The call can still return true.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                #region Error
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, "JaldaDor");
                #endregion
                #region clear DataTable
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                #endregion
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                {
                }
                return false;
            }

            // From here on ListDataTable is the helper's table, so the rate columns added below
            // land in the table the caller receives.
            ListDataTable = WorkingDataTableForList[0];

            // The register IDs must be current before FillRates, because FillRates compares every
            // row with RegisterCurrenciesID.
            if (WorkingDataTableForList[1].Rows.Count > 0)
            {
                RegisterCurrenciesID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForList[1].Rows[0]["RegisterCurrenciesID"].ToString());
                RegisterCurrenciesID2 = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForList[1].Rows[0]["RegisterCurrenciesID2"].ToString());
            }

            // Columns must exist before FillRates writes Date, Rate and the other rate fields by
            // name; reversing these two calls would fail on a missing column.
            AddRateFieldsIntoCurrencyDT(pDPCCstruct.Date, ref ListDataTable, ActiveDatabase, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            FillRates(pDPCCstruct.Date, ref ListDataTable, ActiveDatabase, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return true;
        }


        /// <summary>
        /// The ActiveDatabase parameter hides the field, so this works only on the database passed
        /// in. Rates are refilled for every row at RateDate, then the helper re-reads the one
        /// record whose key is ID_Values.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, String ViewName, String ID_FieldName, int ID_Values, DateTime RateDate)
        {
            AddRateFieldsIntoCurrencyDT(RateDate, ref ListDataTable, ActiveDatabase, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            FillRates(RateDate, ref ListDataTable, ActiveDatabase, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            // Uses the class's IDFieldName for the key, while the view name passed in goes to the
            // helper as the view to read.
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        #endregion

        #region Sorop Methods

        /// <summary>
        /// Get Curency Type properties.
        /// </summary>
        /// <param name="pCurrency">Currency</param>
        /// <param name="pIgnoreError">Don't save error if true</param>
        public bool Get(String pCurrency, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            // Set through the property, so line breaks are stripped before the code is used in the
            // WHERE clause.
            Currency_ = pCurrency;

            ActiveDatabase = pActiveDataBase;
            // The update action and a lookup by code (GetValueID false) read the row that a later
            // Update will write back.
            return GetProperties(ActionTypeENUM.ActionType_Update, false, pIgnoreError);
        }

        public bool Get(String pCurrency, DateTime RateDate, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            // Same lookup by code as the plain Get, but the newest rate on or before RateDate is
            // also loaded into the rate fields.
            Currency_ = pCurrency;

            ActiveDatabase = pActiveDataBase;

            // Chooses the GetProperties overload that also reads the rate.
            return GetProperties(ActionTypeENUM.ActionType_Update, false, RateDate, pIgnoreError);
        }

        /// <summary>
        /// Get Curency Type properties.
        /// </summary>
        /// <param name="pID">ID for get</param>
        /// <param name="pIgnoreError">Don't save error if true</param>
        public bool Get(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            // Lookup by key; RealGetProperties builds the WHERE clause from _ID.
            _ID = pID;

            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        public bool GetByID(int pID, DateTime RateDate, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            // Same as Get by ID, plus the rate on or before RateDate.
            _ID = pID;

            ActiveDatabase = pActiveDataBase;

            return GetProperties(ActionTypeENUM.ActionType_Update, true, RateDate, pIgnoreError);
        }


        /// <summary>
        /// Control permission and get properties.
        /// </summary>
        private Boolean GetProperties(ActionTypeENUM pUpdateAction, Boolean GetValueID, Boolean pIgnoreError = true)
        {
            if (!RealGetProperties(pUpdateAction, GetValueID, pIgnoreError))
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// The rate is read only after the currency read succeeded, because GetRateProperties takes
        /// the currency key from the first row of DataTable_.
        /// </summary>
        private Boolean GetProperties(ActionTypeENUM pUpdateAction, Boolean GetValueID, DateTime RateDate, Boolean pIgnoreError = true)
        {
            if (!RealGetProperties(pUpdateAction, GetValueID, pIgnoreError))
            {
                return false;
            }

            if (!GetRateProperties(GetValueID, RateDate))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get data from database
        /// </summary>
        private Boolean RealGetProperties(ActionTypeENUM pUpdateAction, Boolean GetValueID, Boolean pIgnoreError = true)
        {

            UpdateAction = pUpdateAction;

            // Keeps the key being searched for: a lookup by ID keeps _ID and clears Currency_, a
            // lookup by code keeps Currency_ and sets _ID to 0.
            ClearPublicVariables(GetValueID);

            // A missing read permission ends the call with no error logged, so callers see only
            // false.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }
          

            #region Databtable setting for Save

            MySaveDataToDatabaseForCurrency = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForCurrency = new DataTable[1];

            MySaveDataToDatabaseForCurrency[0].TableName = TableName;
            MySaveDataToDatabaseForCurrency[0].ID_FieldName = IDFieldName;
            if (GetValueID)
            {
                // Key lookup: with _ID 7 the clause is WHERE OA_CurrenciesID = 7.
                MySaveDataToDatabaseForCurrency[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID.ToString();

            }
            else
            {
                // Code lookup as a Unicode literal with single quotes doubled; a code O'X becomes
                // N'O''X'.
                MySaveDataToDatabaseForCurrency[0].WHERE_String = "WHERE Currency  =N'" + MyDORVOTRO_Tools.GetStringValue(Currency_).Replace("'", "''") + "'";
            }
            // The view named here is used by the helper for permission filtering of the table
            // read.
            MySaveDataToDatabaseForCurrency[0].ViewForPermission = ViewName;

            #endregion

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabaseForCurrency, WorkingDataTableForCurrency, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                #region Error
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, "JaldaDor");
                #endregion
                return false;
            }

            // From here on DataTable_ holds the freshly read row, which Update and RealDelete
            // later write.
            DataTable_ = WorkingDataTableForCurrency[0];
            // A missing record is an error for update and delete. It is logged only when
            // pIgnoreError is false, so the default Get overloads fail silently.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                #region Error

                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051, "", (GetValueID ? IDFieldName + " = " + _ID.ToString() : " Currency=" + MyDORVOTRO_Tools.GetStringValue(Currency_)), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                }
                #endregion
                return false;
            }
            // Callers in this class pass only update or delete, so the check above has already
            // made sure a row exists before row 0 is read.
            if (DataTable_.Rows.Count >= 0)
            {
                #region Get Accesable Fields

                _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
                // Code and name are trimmed, which drops padding that fixed-width columns would
                // otherwise carry into later WHERE clauses.
                Currency_ = DataTable_.Rows[0]["Currency"].ToString().Trim();
                Name = DataTable_.Rows[0]["Name"].ToString().Trim();
                // A DBNull image leaves Image null, as ClearPublicVariables set it.
                if (!DBNull.Value.Equals(DataTable_.Rows[0]["Image"]))
                {
                    Image = (byte[])DataTable_.Rows[0]["Image"];
                }
                #endregion
            }
            return true;
        }

        /// <summary>
        /// Loads the rate for the currency in the first row of DataTable_. GetRate's result is
        /// ignored, so this returns true even when no rate exists, leaving the defaults GetRate
        /// set: units 1, and rate 0 or 1 for a register currency.
        /// </summary>
        private bool GetRateProperties(bool GetValueID, DateTime DateForRate)
        {

            GetRate(DateForRate, int.Parse(DataTable_.Rows[0]["OA_CurrenciesID"].ToString()), ActiveDatabase, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            return true;
        }

        #endregion

        /// <summary>
        /// Starts an insert: stores the database and prepares an empty record, which Update then
        /// saves.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;

            // Passing true clears Currency_ and leaves _ID as it is.
            return PrepareNewProperties(true);
        }


        /// <summary>
        /// Clear public variables
        /// </summary>
        private void ClearPublicVariables(Boolean GetValueByID)
        {
            if (GetValueByID)
            {
                Currency_ = "";
            }
            else
            {
                _ID = 0;
            }

            Name = "";

            Image = null;
        }

        /// <summary>
        /// Sets the insert action and reads the OA_Currencies table with key 0 into DataTable_, so
        /// that Update has a table to write the new record into.
        /// </summary>
        private Boolean PrepareNewProperties(Boolean GetAccountInfoByID)
        {
            //for save
            UpdateAction = ActionTypeENUM.ActionType_Insert;

            //clear variables
            ClearPublicVariables(GetAccountInfoByID);

            #region Databtable setting for Save

            MySaveDataToDatabaseForCurrency = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForCurrency = new DataTable[1];

            MySaveDataToDatabaseForCurrency[0].TableName = TableName;
            MySaveDataToDatabaseForCurrency[0].ID_FieldName = IDFieldName;
            // Selects by key 0; Update later writes into the first row of the resulting table
            // through SetProperties.
            MySaveDataToDatabaseForCurrency[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabaseForCurrency[0].ViewForPermission = ViewName;

            #endregion

            // The first argument, 0, differs from the 1 used for reads of an existing record.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(0, MySaveDataToDatabaseForCurrency, WorkingDataTableForCurrency, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                #region Error
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, "JaldaDor");
                #endregion
                return false;
            }

            // DataTable_ now holds the new record's table; Update must follow for anything to be
            // stored.
            DataTable_ = WorkingDataTableForCurrency[0];
            return true;
        }

        /// <summary>
        /// Write public properties into the data table
        /// </summary>
        private void SetProperties()
        {
            DataTable_.Rows[0]["Currency"] = Currency_;
            DataTable_.Rows[0]["Name"] = Name;
            DataTable_.Rows[0]["Image"] = Image;
        }

        /// <summary>
        /// Update data in database
        /// </summary>
        public Boolean Update(bool SaveRate = false)
        {
            //write public propertis
            SetProperties();

            #region Check EditPermission

            // The permission check sees DataTable_ after SetProperties, so the new values are what
            // is checked. The returned permission clause is stored in the currency slot for the
            // save.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabaseForCurrency[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            #endregion

            // Rejects the save when an error is already pending or the code of a new record is
            // already taken.
            if (!CheckProperties(UpdateAction, SaveRate))
            {
                return false;
            }

            // The two branches differ only in passing the Compact connection and transaction or
            // the SQL Server ones to the save helper.
            if (ActiveDatabase.isDBCompactEdition)
            {
                MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

                // The currency key is passed by reference, so an insert can return the new key
                // through _ID.
                if (!MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1, "Currency", ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.CommandTimeout, MySaveDataToDatabaseForCurrency, WorkingDataTableForCurrency
                    , ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name))
                {
                    // Rollback comes before logging, so the logged error describes a transaction
                    // that is already closed.
                    MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                    #region Error
                    ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, "MelroRo");
                    #endregion
                    return false;
                }
                // The key is re-read from the saved row, so after an insert the rate row below
                // gets the new currency key as OA_CurrenciesID.
                _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

                // The rate is written in the same transaction, so a failed rate save also undoes
                // the currency save.
                if (SaveRate)
                {
                
                    int RateUpdateAction = 0;

                    // Reads or creates the rate row and sets RateUpdateAction to 0 for a new row
                    // or 1 for an existing one; these are raw values, unlike the cast UpdateAction
                    // used for the currency.
                    bool SaveOk = PrepareRateforSave(ref RateUpdateAction);

                    if (SaveOk)
                    {
                        // OA_RatesID is passed by reference, so a newly inserted rate row can
                        // report its key back.
                        SaveOk = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(RateUpdateAction, ref OA_RatesID, -1, "Comment", ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.CommandTimeout, MySaveDataToDatabaseForRate, WorkingDataTableForRate, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
                    }
                    if (!SaveOk)
                    {
                        MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                        #region Error
                        ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, "MelroRo");
                        #endregion
                        return false;
                    }
                }

                // Commit happens only after both saves succeeded.
                MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);





            }
            else
            {

                // SQL Server branch: the same steps as the Compact branch, with DBConnection and
                // oTrans.
                MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
                if (!MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1, "Currency", ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, MySaveDataToDatabaseForCurrency, WorkingDataTableForCurrency
                    , ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name))
                {
                    MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                    #region Error
                    ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, "MelroRo");
                    #endregion
                    return false;
                }
                // As in the Compact branch, the new key must be known before PrepareRateforSave
                // uses _ID.
                _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
                if (SaveRate)
                {
                    int RateUpdateAction = 0;

                    // Same preparation as in the Compact branch; a false result is treated like a
                    // failed save.
                    bool SaveOk = PrepareRateforSave(ref RateUpdateAction);

                    if (SaveOk)
                    {
                        // The rate save uses the same SQL Server transaction as the currency save.
                        SaveOk = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(RateUpdateAction, ref OA_RatesID, -1, "Comment", ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, MySaveDataToDatabaseForRate, WorkingDataTableForRate, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
                    }
                    if (!SaveOk)
                    {
                        MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                        #region Error
                        ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, "MelroRo");
                        #endregion
                        return false;
                    }
                }

                // Commit happens only after both saves succeeded.
                MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            }


            return true;
        }

        /// <summary>
        /// Loads the record by code with the delete action, then removes it together with all its
        /// rates. Failing to find or read the record returns false before any transaction starts.
        /// </summary>
        public Boolean Delete(String pCurrency, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            Currency_ = pCurrency;

            ActiveDatabase = pActiveDataBase;
            // The row must be loaded first, because RealDelete checks permission against
            // DataTable_ and deletes by _ID.
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, false, pIgnoreError))
            {
                return false;
            }
            return RealDelete();
        }
        /// <summary>
        /// Delete data from database
        /// </summary>
        public Boolean Delete(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            _ID = pID;

            ActiveDatabase = pActiveDataBase;

            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError))
            {
                return false;
            }
            return RealDelete();
        }

        /// <summary>
        /// Deletes all OA_Rates rows of the currency and then the currency row, in one transaction;
        /// if the currency delete fails, the rate deletes are rolled back as well.
        /// </summary>
        Boolean RealDelete()
        {
            //write public propertis
            UpdateAction = ActionTypeENUM.ActionType_Delete;

            #region Check EditPermission

            // The permission check runs before the transaction opens, so a refusal needs no
            // rollback.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabaseForCurrency[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            #endregion

            // for Transaction
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // Delete rates
            if (!MyDORVOTRO_Tools.RunSQLCommand("DELETE OA_Rates WHERE " + IDFieldName + "=" + _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, "Currency", "", 0,false))
            {
                // Reached when deleting the currency's OA_Rates rows fails; nothing of the
                // currency has been touched yet.
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                #region Error
                // RecordVisualizer puts the record's key and code in front of the helper's
                // message, so the log shows which currency failed.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, "MelroRo");
                #endregion
                return false;
            }

            // This overload of the save helper takes the slot arrays before both connections and
            // transactions, unlike the calls in Update.
            Boolean SaveOk = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1, "Currency", MySaveDataToDatabaseForCurrency, WorkingDataTableForCurrency, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout
                , ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            if (!SaveOk)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                #region Error
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, "MelroRo");
                #endregion
                return false;
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return true;
        }

        /// <summary>
        /// return current record ID and Name 
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + " [" + Currency_ + "]\n" ;
        }

        /// <summary>
        /// Loads the OA_Rates row for RateDate and the current _ID, or creates one, and fills it
        /// from the public rate fields. RateUpdateAction returns 0 for an insert and 1 for an
        /// update, and the result is false only when the read fails.
        /// </summary>
        private bool PrepareRateforSave(ref int RateUpdateAction)
        {
            #region Databtable setting for Save

            MySaveDataToDatabaseForRate = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTableForRate = new DataTable[2];

            MySaveDataToDatabaseForRate[0].TableName = "OA_Rates";
            MySaveDataToDatabaseForRate[0].ID_FieldName = "OA_RatesID";
            // The row is matched on the exact date formatted by SQLDate and on the currency key,
            // so a currency has at most one row per date that this method updates.
            MySaveDataToDatabaseForRate[0].WHERE_String = "WHERE [Date] = " + MyDORVOTRO_Tools.SQLDate(RateDate) + " AND [OA_CurrenciesID] = " + _ID.ToString();

            MySaveDataToDatabaseForRate[1].TableName = "OA_Parameters";
            MySaveDataToDatabaseForRate[1].ID_FieldName = "OA_ParametersID";
            MySaveDataToDatabaseForRate[1].TableIsNotForUpdate = true;

            #endregion

            // The read error is logged here; Update then rolls back and logs its own error as
            // well.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabaseForRate, WorkingDataTableForRate, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                #region Error
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, "JaldaDor");
                #endregion
                return false;
            }
            RateTable_ = WorkingDataTableForRate[0];

            // The register IDs are refreshed from the parameters row read with the rate, so the
            // overrides below use current values.
            if (WorkingDataTableForRate[1].Rows.Count > 0)
            {
                RegisterCurrenciesID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForRate[1].Rows[0]["RegisterCurrenciesID"].ToString());
                RegisterCurrenciesID2 = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForRate[1].Rows[0]["RegisterCurrenciesID2"].ToString());
            }

            // A register currency is always stored with 1 unit at rate 1, whatever the caller set;
            // with _ID equal to RegisterCurrenciesID and Rate 3.5, the row still gets Rate 1.
            if (RegisterCurrenciesID == _ID) // for registers currencies
            {
                NumberOfUnits = 1;
                Rate = 1;
            }
            // The same override for the second register currency, on the Rate2 side.
            if (RegisterCurrenciesID2 == _ID) // for registers currencies
            {
                NumberOfUnits2 = 1;
                Rate2 = 1;
            }

            DataRow RateDataRow;
            // No row for that date means insert: the key is set to 0 and a detached new row is
            // filled.
            if (RateTable_.Rows.Count == 0)
            {
                OA_RatesID = 0;
                RateDataRow = RateTable_.NewRow();

            }
            else
            {
                RateDataRow = RateTable_.Rows[0];
                // An existing row keeps its key, which the save helper uses to update that row.
                OA_RatesID = int.Parse(RateTable_.Rows[0]["OA_RatesID"].ToString());
            }

            RateDataRow["OA_CurrenciesID"] = _ID;
            // Only the date part is stored, so a RateDate with a time of day still matches the
            // date-only lookup.
            RateDataRow["Date"] = RateDate.Date;
            RateDataRow["NumberOfUnits"] = NumberOfUnits;
            RateDataRow["NumberOfUnits2"] = NumberOfUnits2;
            RateDataRow["Rate"] = Rate;
            RateDataRow["Rate2"] = Rate2;
            RateDataRow["SaleRate"] = RateSale;
            RateDataRow["BuyRate"] = RateBuy;

            // The default is update; it becomes insert only for a row that has no key yet.
            RateUpdateAction = 1;

            if (OA_RatesID == 0)
            {
                RateUpdateAction = 0;
                // The new row is added only after all its fields are set.
                RateTable_.Rows.Add(RateDataRow);
            }

            return true;
        }

        /// <summary>
        /// For every rate of pRateDate, recomputes Rate2 as the price against the second register
        /// currency, using that currency's rate on the same date. Passing a currency ID narrows the
        /// read to that currency plus both register currencies. Finding nothing to change, or
        /// missing parameters or rates, rolls back and returns true.
        /// </summary>
        public bool RecalculateSecondRate(DateTime pRateDate, DataBase pActiveDatabase, int RecalculateRate2ForOA_CurenciesID = 0)
        {

            #region Databtable setting for Save

            MySaveDataForRecalc = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTableForRecalc = new DataTable[2];

            MySaveDataForRecalc[0].TableName = "OA_Rates";
            MySaveDataForRecalc[0].ID_FieldName = "OA_RatesID";
            // With ID 5, the clause becomes the date plus "AND ([OA_CurrenciesID]=5 OR ... OR
            // ...)" with the two register IDs from the DataBase; with 0, all currencies of the
            // date are read.
            MySaveDataForRecalc[0].WHERE_String = "WHERE [Date] = " + MyDORVOTRO_Tools.SQLDate(pRateDate) + (RecalculateRate2ForOA_CurenciesID == 0 ? "" : " AND ([OA_CurrenciesID]=" + RecalculateRate2ForOA_CurenciesID + " OR [OA_CurrenciesID]=" + pActiveDatabase.RegisterCurrenciesID + " OR [OA_CurrenciesID]=" + pActiveDatabase.RegisterCurrenciesID2 + ")");


            MySaveDataForRecalc[1].TableName = "OA_Parameters";
            // An explicit SELECT limits the parameters read to the two register columns.
            MySaveDataForRecalc[1].SQL_SELECT_String = "SELECT [RegisterCurrenciesID],[RegisterCurrenciesID2] FROM [OA_Parameters]";
            MySaveDataForRecalc[1].ID_FieldName = "OA_ParametersID";
            MySaveDataForRecalc[1].TableIsNotForUpdate = true;

            #endregion

            // Local transaction variables: this method does not use the DataBase's own oCeTrans
            // and oTrans, and its reads run on the transaction begun here.
            SqlCeTransaction oCeTrans = null;
            SqlTransaction oTrans = null;

            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, pActiveDatabase.isDBCompactEdition, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, ref oCeTrans, ref oTrans, pActiveDatabase.CommandTimeout);

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataForRecalc, WorkingDataTableForRecalc, pActiveDatabase.DBCeConnection, oCeTrans, pActiveDatabase.DBConnection, oTrans, pActiveDatabase.CommandTimeout))
            {
                #region Error
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, pActiveDatabase.isDBCompactEdition, ref oCeTrans, ref oTrans);

                pActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareRateforSave", "JaldaDor");
                #endregion
                return false;
            }




            // Without a parameters row there is nothing to compute against, so the empty
            // transaction is rolled back and success is reported.
            if (WorkingDataTableForRecalc[1].Rows.Count > 0)
            {
                RegisterCurrenciesID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForRecalc[1].Rows[0]["RegisterCurrenciesID"].ToString());
                RegisterCurrenciesID2 = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForRecalc[1].Rows[0]["RegisterCurrenciesID2"].ToString());
            }
            else
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, pActiveDatabase.isDBCompactEdition, ref oCeTrans, ref oTrans);

                return true;
            }

            // The second register currency must have a row on exactly this date; if it does not,
            // the day is left as is and true is returned.
            int currentRow = MyDORVOTRO_Tools.FindInDataTable(WorkingDataTableForRecalc[0], "OA_CurrenciesID", RegisterCurrenciesID2.ToString());
            if (currentRow == -1)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, pActiveDatabase.isDBCompactEdition, ref oCeTrans, ref oTrans);

                return true;
            }

            // Price of one unit of the second register currency. For example, Rate 4 for 10 units
            // gives 0.4; with 0 units the raw Rate is used.
            double rateFor2ndcur = 0;
            if (MyDORVOTRO_Tools.GetDoubleValue(WorkingDataTableForRecalc[0].Rows[currentRow]["NumberOfUnits"].ToString(), 8) != 0)
            {
                rateFor2ndcur = MyDORVOTRO_Tools.GetDoubleValue(WorkingDataTableForRecalc[0].Rows[currentRow]["Rate"].ToString(), 8) / MyDORVOTRO_Tools.GetDoubleValue(WorkingDataTableForRecalc[0].Rows[currentRow]["NumberOfUnits"].ToString(), 8);
            }
            else
            {
                rateFor2ndcur = MyDORVOTRO_Tools.GetDoubleValue(WorkingDataTableForRecalc[0].Rows[currentRow]["Rate"].ToString(), 8);
            }


            // Unit count of the second register currency, which the first register currency's
            // NumberOfUnits2 is set to.
            double NumOfUnits2 = MyDORVOTRO_Tools.GetDoubleValue(WorkingDataTableForRecalc[0].Rows[currentRow]["NumberOfUnits"].ToString(), 8);

            bool changedFlag = false;

            // The first register currency's Rate2 is the number of second-currency units that one
            // register unit buys, times their unit count: 10 / 0.4 = 25.
            int RegisterRateRow = MyDORVOTRO_Tools.FindInDataTable(WorkingDataTableForRecalc[0], "OA_CurrenciesID", RegisterCurrenciesID.ToString());
            DataRow dataRow;
            if (RegisterRateRow == -1)
            {
                // Adds a rate row for the first register currency with rate 1 for 1 unit, zero
                // sale and buy rates, and the computed Rate2.
                WorkingDataTableForRecalc[0].Rows.Add();
                RegisterRateRow = WorkingDataTableForRecalc[0].Rows.Count - 1;
                
                WorkingDataTableForRecalc[0].Rows[RegisterRateRow]["Date"] = pRateDate.Date;
                WorkingDataTableForRecalc[0].Rows[RegisterRateRow]["OA_CurrenciesID"] = RegisterCurrenciesID;
                WorkingDataTableForRecalc[0].Rows[RegisterRateRow]["NumberOfUnits"] = 1;
                WorkingDataTableForRecalc[0].Rows[RegisterRateRow]["Rate"] = 1;
                WorkingDataTableForRecalc[0].Rows[RegisterRateRow]["SaleRate"] = 0;
                WorkingDataTableForRecalc[0].Rows[RegisterRateRow]["BuyRate"] = 0;
                WorkingDataTableForRecalc[0].Rows[RegisterRateRow]["NumberOfUnits2"] = NumOfUnits2;
                if (rateFor2ndcur != 0)
                {
                    // A zero rateFor2ndcur would divide by zero, so Rate2 becomes 0 in that case
                    // instead.
                    WorkingDataTableForRecalc[0].Rows[RegisterRateRow]["Rate2"] = NumOfUnits2 / rateFor2ndcur;
                }
                else
                {
                    WorkingDataTableForRecalc[0].Rows[RegisterRateRow]["Rate2"] = 0;
                }
                changedFlag = true;
                
            }
            else
            {
                // The value is rounded to 8 places for the comparison, so differences beyond the
                // 8th decimal do not count as changes.
                decimal usdrate2 = 0;
                if (rateFor2ndcur != 0)
                {
                    usdrate2 = (decimal)(NumOfUnits2 / rateFor2ndcur);
                }

                // The row is rewritten only when its stored Rate2 or NumberOfUnits2 differs from
                // the new values.
                if ((MyDORVOTRO_Tools.GetDoubleValue(WorkingDataTableForRecalc[0].Rows[RegisterRateRow]["Rate2"].ToString(), 8) != double.Parse(MyDORVOTRO_Tools.Round(usdrate2, 8).ToString()))
                    || (MyDORVOTRO_Tools.GetDoubleValue(WorkingDataTableForRecalc[0].Rows[RegisterRateRow]["NumberOfUnits2"].ToString(), 8) != NumOfUnits2)
                   )
                {
                
                    WorkingDataTableForRecalc[0].Rows[RegisterRateRow]["NumberOfUnits2"] = NumOfUnits2;
                    if (rateFor2ndcur != 0)
                    {
                        WorkingDataTableForRecalc[0].Rows[RegisterRateRow]["Rate2"] = NumOfUnits2 / rateFor2ndcur;
                    }
                    else
                    {
                        WorkingDataTableForRecalc[0].Rows[RegisterRateRow]["Rate2"] = 0;
                    }

                    changedFlag = true;
                }

            }

            



            // Pass over all rows read: the second register currency gets Rate2 1, the first
            // register currency is skipped because it was handled above, and every other currency
            // is converted through rateFor2ndcur.
            for (int i = 0; i < WorkingDataTableForRecalc[0].Rows.Count; i++)
            { 
                dataRow =  WorkingDataTableForRecalc[0].Rows[i];
                if (MyDORVOTRO_Tools.GetIntValue(dataRow["OA_CurrenciesID"].ToString()) == RegisterCurrenciesID2)
                {
                    // Reset only when it differs, so an already correct row does not mark the day
                    // as changed.
                    if (MyDORVOTRO_Tools.GetDoubleValue(dataRow["Rate2"].ToString(), 8) != 1)
                    {
                        dataRow["Rate2"] = 1;
                        changedFlag = true;
                    }

                }
                else
                {
                    if (MyDORVOTRO_Tools.GetIntValue(dataRow["OA_CurrenciesID"].ToString()) != RegisterCurrenciesID)
                    {
                        // Uses the public Rate2 field as a work variable, so after this method it
                        // holds the last value computed in the loop.
                        Rate2 = 0;
                        if (rateFor2ndcur != 0 && MyDORVOTRO_Tools.GetDoubleValue(dataRow["NumberOfUnits"].ToString(), 8) != 0)
                        {
                            // Per-unit rate divided by rateFor2ndcur, scaled back to the row's
                            // units. For Rate 30 for 100 units and rateFor2ndcur 0.4: 0.3 / 0.4 *
                            // 100 = 75, with NumberOfUnits2 set to 100.
                            Rate2 = (MyDORVOTRO_Tools.GetDoubleValue(dataRow["Rate"].ToString(), 8) / MyDORVOTRO_Tools.GetDoubleValue(dataRow["NumberOfUnits"].ToString(), 8)) / rateFor2ndcur * MyDORVOTRO_Tools.GetDoubleValue(dataRow["NumberOfUnits"].ToString(), 8);
                        }

                        // Compared after rounding to 8 places, as for the register row above.
                        if (MyDORVOTRO_Tools.GetDoubleValue(dataRow["Rate2"].ToString(), 8) != double.Parse(MyDORVOTRO_Tools.Round((decimal)Rate2, 8).ToString()))
                        {
                            dataRow["NumberOfUnits2"] = dataRow["NumberOfUnits"];
                            dataRow["Rate2"] = Rate2;
                            changedFlag = true;
                        }
                    }
                }
                        

            }

            // With nothing changed, the transaction is rolled back and the day's rates stay as
            // read.
            if (!changedFlag)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, pActiveDatabase.isDBCompactEdition, ref oCeTrans, ref oTrans);
                return true;
            }
            
            WorkingDataTableForRecalc[0].AcceptChanges();

            // The save uses the Compact or SQL Server connection, together with the local
            // transaction begun above.
            if (pActiveDatabase.isDBCompactEdition)
            {
                if (!MyDORVOTRO_Tools.SaveDataToDatabase(pActiveDatabase.DBCeConnection, oCeTrans, pActiveDatabase.CommandTimeout, MySaveDataForRecalc, WorkingDataTableForRecalc,true,pActiveDatabase.OA_UsersID, GetType().Name))
                {
                    MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, pActiveDatabase.isDBCompactEdition, ref oCeTrans, ref oTrans);
                    #region Error
                    pActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, "JaldaDor");
                    #endregion
                    return false;
                }
            }
            else
            {
                if (!MyDORVOTRO_Tools.SaveDataToDatabase(pActiveDatabase.DBConnection, oTrans, pActiveDatabase.CommandTimeout, MySaveDataForRecalc, WorkingDataTableForRecalc,true,pActiveDatabase.OA_UsersID, GetType().Name))
                {
                    MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, pActiveDatabase.isDBCompactEdition, ref oCeTrans, ref oTrans);
                    #region Error
                    pActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, "JaldaDor");
                    #endregion
                    return false;
                }


            }


                // Commit happens only after the save succeeded.
                MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, pActiveDatabase.isDBCompactEdition, ref oCeTrans, ref oTrans);


            return true;
        }


        /// <summary>
        /// Validation before Update writes anything. Any error already pending on ActiveDatabase
        /// blocks the save. For inserts only, the currency code must not already exist in
        /// OA_Currencies.
        /// </summary>
        private Boolean CheckProperties(ActionTypeENUM UpdateAction, bool SaveRate)
        {
            if (ActiveDatabase.IsError())
            {
                return false;
            }

            // Only inserts are checked for a duplicate code.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                // We can`t have two rows Currency like pvuser account
                string ExistingCurrenciesID = MyDORVOTRO_Tools.GetValue("SELECT [OA_CurrenciesID] FROM [OA_Currencies] WHERE [Currency]=N'" + Currency_.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // A non-empty result is taken as an existing currency with the same code. The
                // logged message includes that currency's code, name and key.
                if (ExistingCurrenciesID != "")
                {
                    #region Error
                    ActiveDatabase.ErrorAdd(51129, "", "<T>Currency</T> [" + Currency_ + "]\n" + "<T>Name</T> [" + MyDORVOTRO_Tools.GetValue("SELECT [Name] FROM [OA_Currencies] WHERE [OA_CurrenciesID]=" + ExistingCurrenciesID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) + "]" + "\nOA_CurrenciesID [" + ExistingCurrenciesID + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, "JaldaDor");
                    #endregion
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Insert columns and data into DataTable for GetProperties and Refresh methods
        /// </summary>
        /// <param name="Date">Rate Date</param>
        /// <param name="CurrencyListDataTable">DataTable for copy Columns and Data</param>
        private void AddRateFieldsIntoCurrencyDT(DateTime Date, ref DataTable CurrencyListDataTable, DataBase pActiveDatabase, ref SqlCeTransaction oCeTrans, ref SqlTransaction oTrans)
        {
            // Get columns
            if (pActiveDatabase.isDBCompactEdition)
            {
                // The Compact query writes TOP with parentheses; the result of the fill is not
                // checked, and DTRateForOneCurrency keeps whatever columns it already had.
                if (MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT TOP (1) * FROM [OA_Rates] WHERE 1=2", DTRateForOneCurrency, pActiveDatabase.DBCeConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans))
                {
                }
            }
            else
            {
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT TOP 1 * FROM [OA_Rates] WHERE 1=2", DTRateForOneCurrency, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oTrans);
            }

            // Add rates
            foreach (DataColumn RateColumn in DTRateForOneCurrency.Columns)
            {
                // Columns are matched by name, so a view column named like a rate column keeps its
                // own type and is reused for the rate values.
                if (!MyDORVOTRO_Tools.CheckColumnExistanceInDataTable(CurrencyListDataTable, RateColumn.ColumnName))
                {
                    CurrencyListDataTable.Columns.Add(RateColumn.ColumnName, RateColumn.DataType);
                }
            }
        }

        /// <summary>
        /// Fill column values
        /// </summary>
        /// <param name="Date">Rate Date</param>
        /// <param name="CurrencyListDataTable">DataTable for copy Columns and Data</param>
        private void FillRates(DateTime Date, ref DataTable CurrencyListDataTable, DataBase pActiveDataBase, ref SqlCeTransaction oCeTrans, ref SqlTransaction oTrans)
        {
            // Each row costs one database query through GetRate, so long lists mean as many
            // queries.
            for (int i = 0; i < CurrencyListDataTable.Rows.Count; i++)
            {
                // The register currency row first gets the field RateDate and 1 for units, rate,
                // sale and buy, so it shows values even when it has no stored rate; int.Parse
                // throws on an empty key.
                if (int.Parse(CurrencyListDataTable.Rows[i]["OA_CurrenciesID"].ToString()) == RegisterCurrenciesID)
                {
                    CurrencyListDataTable.Rows[i]["Date"] = RateDate;
                    CurrencyListDataTable.Rows[i]["NumberOfUnits"] = 1;
                    CurrencyListDataTable.Rows[i]["Rate"] = 1;
                    CurrencyListDataTable.Rows[i]["SaleRate"] = 1;
                    CurrencyListDataTable.Rows[i]["BuyRate"] = 1;
                }

                // GetRate refills DTRateForOneCurrency and the rate fields for this row's
                // currency; when it finds nothing, the row keeps what it had.
                if (GetRate(Date, int.Parse(CurrencyListDataTable.Rows[i]["OA_CurrenciesID"].ToString()), pActiveDataBase, oCeTrans, oTrans))
                {
                    if (DTRateForOneCurrency.Rows.Count > 0)
                    {
                        foreach (DataColumn RateColumn in DTRateForOneCurrency.Columns)
                        {
                            // Copies every OA_Rates column, so stored values replace the register
                            // defaults set above whenever a rate row exists.
                            CurrencyListDataTable.Rows[i][RateColumn.ColumnName] = DTRateForOneCurrency.Rows[0][RateColumn.ColumnName];
                        }
                    }
                    else
                    {
                        CurrencyListDataTable.Rows[i]["Date"] = RateDate;
                        CurrencyListDataTable.Rows[i]["NumberOfUnits"] = NumberOfUnits;
                        CurrencyListDataTable.Rows[i]["NumberOfUnits2"] = NumberOfUnits2;
                        CurrencyListDataTable.Rows[i]["Rate"] = Rate;
                        CurrencyListDataTable.Rows[i]["Rate2"] = Rate2;
                        CurrencyListDataTable.Rows[i]["SaleRate"] = RateSale;
                        CurrencyListDataTable.Rows[i]["BuyRate"] = RateBuy;

                    }
                }
            }
        }

        #region Return one Rate

        /// <summary>
        /// Looks up the currency key by code, then returns the raw Rate for its unit count, not the
        /// per-unit CurrencyRate. Returns 0 when no rate is found on or before Date.
        /// </summary>
        public double GetRate(string pCurrency, DateTime Date, DataBase pActiveDatabase)
        {
            
            // The code is trimmed and single quotes are doubled before it goes into the Unicode
            // literal.
            string OACurrencyID = MyDORVOTRO_Tools.GetValue("OA_CurrenciesID","OA_Currencies","WHERE [Currency]=N'" + pCurrency.Trim().Replace("'", "''") + "'", pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);

            int intOACurrencyID = MyDORVOTRO_Tools.GetIntValue(OACurrencyID);

            // Runs on the DataBase's own transactions, so uncommitted changes made in them are
            // visible to the lookup.
            if (GetRate(Date,intOACurrencyID, pActiveDatabase, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans) )
            {
                
                return Rate;
            }
            return 0;
        }

        /// <summary>
        /// Same as the code overload but by key: the raw Rate, or 0 when no rate is found on or
        /// before Date.
        /// </summary>
        public double GetRate(int pOA_CurrenciesID, DateTime Date, DataBase pActiveDatabase)
        {
            if (GetRate(Date, pOA_CurrenciesID, pActiveDatabase, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans))
            {

                return Rate;
            }
            return 0;
        }

        /// <summary>
        /// Get rates only from DB
        /// </summary>
        /// <param name="Date">Rate Date</param>
        /// <param name="pCurrency">getting rate for this currency</param>
        /// <param name="oCeTrans">only for edition</param>
        public bool GetRate(DateTime Date, String pCurrency, DataBase pActiveDatabase, SqlCeTransaction oCeTrans = null, SqlTransaction oTrans = null)
        {
        
            string OACurrencyID = MyDORVOTRO_Tools.GetValue("OA_CurrenciesID", "OA_Currencies", "WHERE [Currency]=N'" + pCurrency.Trim().Replace("'", "''") + "'", pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, oCeTrans, oTrans);

            // The looked-up value is text; GetIntValue turns it into the key passed to the key
            // overload.
            int intOACurrencyID = MyDORVOTRO_Tools.GetIntValue(OACurrencyID);

            return GetRate(Date, intOACurrencyID, pActiveDatabase, oCeTrans, oTrans);
        }
        /// <param name="Date">Date for rate</param>
        /// <param name="pFromCurrency">From Text</param>
        /// <param name="pToCurrency">To Text</param>
        /// <returns>Rate for calculation 1 pFromCurency to pToCurrency</returns>
        public double GetCrossRate(DateTime Date, string pFromCurrency ,string pToCurrency, DataBase pActiveDatabase, SqlCeTransaction oCeTrans = null, SqlTransaction oTrans = null)
        {
            // Plain string equality, which is case-sensitive, so "usd" and "USD" are treated as
            // different currencies.
            if (pFromCurrency == pToCurrency)
            {
                return 1;
            }

            if (pFromCurrency == pActiveDatabase.RegisterCurrency)
            {
                // CurrencyRate reads the fields that the GetRate call just set, so the rate is
                // taken right after its own lookup.
                double ToUsdRate = GetRate(pToCurrency, Date, pActiveDatabase) != 0 ? CurrencyRate : 0;
                if (ToUsdRate != 0)
                {
                    return 1 / ToUsdRate;
                }
            }
            else if (pToCurrency == pActiveDatabase.RegisterCurrency)
            {
                // From some currency to the register currency is simply the per-unit rate of From.
                return  GetRate(pFromCurrency, Date, pActiveDatabase) != 0 ? CurrencyRate : 0;
            }
            else
            {
                // The To rate is captured into a local first, because the following GetRate for
                // From overwrites the shared rate fields.
                double ToUsdRate = GetRate(pToCurrency, Date, pActiveDatabase) != 0 ? CurrencyRate : 0;
                if (ToUsdRate != 0)
                {
                    return (GetRate(pFromCurrency, Date, pActiveDatabase) != 0 ? CurrencyRate : 0) / ToUsdRate;
                }
            }
            return 0;
        }

        /// <summary>
        /// Get rates only from DB from OA_CurrenciesID
        /// </summary>
        public bool GetRate(DateTime Date, int pOA_CurrenciesID, DataBase pActiveDatabase, SqlCeTransaction oCeTrans = null, SqlTransaction oTrans = null)
        {
            NumberOfUnits = 1;
            Rate = 0;
            RateSale = 0;
            RateBuy = 0;

            NumberOfUnits2 = 1;
            Rate2 = 0;

            #region Definitions for Edit
            // Register IDs read earlier from OA_Parameters take precedence; the DataBase values
            // fill in only while they are still 0.
            if (RegisterCurrenciesID == 0)
            {
                RegisterCurrenciesID = pActiveDatabase.RegisterCurrenciesID;
            }

            if (RegisterCurrenciesID2 == 0)
            {
                RegisterCurrenciesID2 = pActiveDatabase.RegisterCurrenciesID2;
            }

            // Register defaults are set before the query, so a register currency without any
            // stored rate still reports 1; a stored row overwrites them.
            if (pOA_CurrenciesID == RegisterCurrenciesID) // for registers currencies
            {
                // for registers currencies
                Rate = 1;
                RateSale = 1;
                RateBuy = 1;
            }
            if (pOA_CurrenciesID == RegisterCurrenciesID2) // for registers currencies
            {
                // for registers currencies
                Rate2 = 1;
            }
            #endregion


            if (pActiveDatabase.isDBCompactEdition == true)
            {
                // ORDER BY Date DESC with TOP 1 picks the latest rate not after Date; a rate dated
                // after Date is never used.
                if (!MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT TOP (1) * FROM [OA_Rates] WHERE [OA_CurrenciesID]=" + pOA_CurrenciesID + " AND [Date]<=" + MyDORVOTRO_Tools.SQLDate(Date) + " ORDER BY [Date] DESC", DTRateForOneCurrency, pActiveDatabase.DBCeConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans))
                {
                    return false;
                }
            }
            else
            {
                if (!MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT TOP 1 * FROM [OA_Rates] WHERE [OA_CurrenciesID]=" + pOA_CurrenciesID + " AND [Date]<=" + MyDORVOTRO_Tools.SQLDate(Date) + " ORDER BY [Date] DESC", DTRateForOneCurrency, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oTrans))
                {
                    return false;
                }
            }

            // No rate on or before Date: returns false, and RateDate and _RateOA_CurrenciesID keep
            // their previous values.
            if (DTRateForOneCurrency.Rows.Count == 0)
            {
                return false;
            }

            // Records which currency the loaded rate belongs to.
            _RateOA_CurrenciesID = pOA_CurrenciesID;
            RateDate = DateTime.Parse(DTRateForOneCurrency.Rows[0]["Date"].ToString());
            // Unit counts are read as integers through GetIntValue, while the rates are read as
            // doubles.
            NumberOfUnits = MyDORVOTRO_Tools.GetIntValue(DTRateForOneCurrency.Rows[0]["NumberOfUnits"].ToString());
            Rate = MyDORVOTRO_Tools.GetDoubleValue(DTRateForOneCurrency.Rows[0]["Rate"].ToString());
            RateSale = MyDORVOTRO_Tools.GetDoubleValue(DTRateForOneCurrency.Rows[0]["SaleRate"].ToString());
            RateBuy = MyDORVOTRO_Tools.GetDoubleValue(DTRateForOneCurrency.Rows[0]["BuyRate"].ToString());
            NumberOfUnits2 = MyDORVOTRO_Tools.GetIntValue(DTRateForOneCurrency.Rows[0]["NumberOfUnits2"].ToString());
            Rate2 = MyDORVOTRO_Tools.GetDoubleValue(DTRateForOneCurrency.Rows[0]["Rate2"].ToString());

            
            return true;
        }

        #endregion


        /// <summary>
        /// Key of the loaded or last saved currency.
        /// </summary>
        public int ID
        {
            get { return _ID; }
        }

        /// <summary>
        /// returns currency rate Rate/Number of units
        /// </summary>
        public Double CurrencyRate
        {
            // Price per single unit: Rate 25 for 10 units gives 2.5. With 0 units the raw Rate is
            // returned instead of dividing by zero.
            get
            {
                if (NumberOfUnits != 0)
                {
                    return ((Double)Rate / NumberOfUnits);
                }
                else
                {
                    return Rate;
                }
            }
            
        }


        /// <summary>
        /// Sale price per unit, divided by the same NumberOfUnits as Rate.
        /// </summary>
        public Double CurrencyRateSale
        {
            get
            {
                if (NumberOfUnits != 0)
                {
                    return ((Double)RateSale / NumberOfUnits);
                }
                else
                {
                    return RateSale;
                }
            }

        }

        /// <summary>
        /// Buy price per unit, divided by the same NumberOfUnits as Rate.
        /// </summary>
        public Double CurrencyRateBuy
        {
            get
            {
                if (NumberOfUnits != 0)
                {
                    return ((Double)RateBuy / NumberOfUnits);
                }
                else
                {
                    return RateBuy;
                }
            }

        }

        /// <summary>
        /// Second rate per unit; it divides by NumberOfUnits2, not by NumberOfUnits.
        /// </summary>
        public Double CurrencyRate2
        {
            get
            {
                if (NumberOfUnits2 != 0)
                {
                    return ((Double)Rate2 / NumberOfUnits2);
                }
                else
                {
                    return Rate2;
                }
            }

        }

        /// <summary>
        /// Stores an image given as an object, for callers such as COM clients. A byte array or
        /// null is taken as is, and any other type leaves Image unchanged, because the failed cast
        /// is swallowed.
        /// </summary>
        public void SetFlag(Object FlagImage)
        {
            try
            {
                this.Image = (byte[])FlagImage;
            }
            catch
            {
            }
        }


        
    }
}
