/*
 * Loads, lists, saves and deletes exchange-rate records of the OA_Rates table, along with the
 * OA_Currencies rows they refer to, through the ORIS_Tools helper on either a SQL Server CE or a
 * SQL Server connection held by a DataBase object. Every public entry point first stores the
 * DataBase it receives in ActiveDatabase, and the Currency_ and OA_CurrenciesID setters, Update
 * and the list methods all read from it. Single-record work uses the
 * MySaveDataToDatabase/WorkingDataTable pair: GetProperties or PrepareNewProperties fill it, the
 * caller edits the public fields, and Update copies them back through SetProperties inside a
 * transaction. Lists use a separate pair filled by ListFillData and reread by ListRefresh. GetRate
 * and GetCrossRate find the latest rate on or before a date and convert between currencies through
 * the register currency.
 */
using System;
using System.Data;
using GalmeBex;
using System.Data.SqlServerCe;

namespace OA_BusinessObject
{
    /// <summary>
    /// ComVisible(true) exposes the public members of this class to COM clients as well as .NET
    /// callers.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class CurrencyRates:IDisposable
    {
        /// <summary>
        /// Dispose pattern: the managed cleanup runs only when disposing is true. The four table
        /// references are dropped, and the two helper objects this instance created are disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                MyORIS_Tools.Dispose();
                MyCurrency.Dispose();
            }
        }
        public void Dispose()
        {
            // SuppressFinalize follows the standard pattern. No finalizer is declared here, so the
            // call only keeps the pattern intact for subclasses.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Helper shared by every query in this class. Its ErrorNumber, ErrorDescription and
        /// ErrorCommand properties are read right after a failed call to build the logged error.
        /// </summary>
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();
        /// <summary>
        /// Set by every public entry point before any query runs. The property setters dereference
        /// it, so they throw if it is used before AddNew, Get, GetByID, GetRate, Delete or
        /// ListFillData.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Used only after a successful save in Update, to recalculate the second rate for the
        /// saved date and currency.
        /// </summary>
        private Currency MyCurrency = new Currency();
        //----------------------------------------------------------------------------------------------//
        public ActionTypeENUM UpdateAction = ActionTypeENUM.ActionType_Insert;
        //-----------------------------------------------------------------------------------------//
        private int _ID = 0;
        public int ID
        {
            get { return _ID; }
        }
        //-----------------------------------------------------------------------------------------//
        private string _Currency_;
        /// <summary>
        /// Setting a currency code resolves it to its ID. Both backing fields are cleared first, so
        /// an unknown code leaves Currency_ as "" and OA_CurrenciesID as 0 rather than keeping the
        /// previous currency.
        /// </summary>
        public string Currency_
        {
            get { return this._Currency_; }
            set
            {
                this._Currency_ = "";
                this._OA_CurrenciesID = 0;
                DataTable DataTable1 = new DataTable();
                // Single quotes are doubled so the code sits inside an N'...' string literal. For
                // example, a value of O'X becomes N'O''X'.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_CurrenciesID] FROM [OA_Currencies] WHERE [Currency]=N'" + value.ToString().Replace("'", "''") + "'", DataTable1, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DataTable1.Rows.Count > 0)
                {
                    // Only the first matching row is used. If a code appears more than once, the
                    // first row the database returns wins.
                    this._OA_CurrenciesID = MyORIS_Tools.GetIntValue(DataTable1.Rows[0]["OA_CurrenciesID"].ToString());
                    this._Currency_ = value;
                }
                DataTable1 = null;
            }
        }
        //-----------------------------------------------------------------------------------------//
        private int _OA_CurrenciesID = 0;
        /// <summary>
        /// Reverse of Currency_: setting an ID looks up its code. An ID with no row (for example 0
        /// or -1) leaves both fields empty or zero, and SetProperties would then write 0 as the
        /// currency.
        /// </summary>
        public int OA_CurrenciesID
        {
            get { return this._OA_CurrenciesID; }
            set
            {
                this._Currency_ = "";
                this._OA_CurrenciesID = 0;
                DataTable DataTable1 = new DataTable();
                // The integer is concatenated straight into the SQL text with no quoting, which is
                // valid because value is an int.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Currency] FROM [OA_Currencies] WHERE [OA_CurrenciesID]=" + value.ToString(), DataTable1, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DataTable1.Rows.Count > 0)
                {
                    this._Currency_ = MyORIS_Tools.GetStringValue(DataTable1.Rows[0]["Currency"].ToString());
                    this._OA_CurrenciesID = value;
                }
                DataTable1 = null;
            }
        }
        //-----------------------------------------------------------------------------------------//
        public String Name;
        public Byte[] Image;
        //-----------------------------------------------------------------------------------------//
        public DateTime RateDate;
        /// <summary>
        /// NumberOfUnits is the quantity that Rate and RateSale/RateBuy are quoted for, and
        /// NumberOfUnits2 plays the same role for Rate2. The Currency* properties at the end divide
        /// by them.
        /// </summary>
        public Int32 NumberOfUnits;
        public Int32 NumberOfUnits2;
        public Double Rate;
        public Double Rate2;
        public Double RateSale;
        public Double RateBuy;
        //-----------------------------------------------------------------------------------------//
        public string ViewName = "ViewOA_Rates";
        public string TableName = "OA_Rates";
        public string IDFieldName = "OA_RatesID";
        //-----------------------------------------------------------------------------------------//
        public Int32 PageCount
        {
            // Reads the page count that the last list read left in entry 0 of the list
            // configuration. ListFillData must have run first, because before that the array is
            // null.
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].PageCount;
                }
                return 0;
            }
        }
        //-----------------------------------------------------------------------------------------//
        public Int32 RowCount
        {
            // Same source as PageCount: the row total reported for the view query in entry 0, or 0
            // when the array is empty.
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].RowCount;
                }
                return 0;
            }
        }
        //-----------------------------------------------------------------------------------------//
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            // Thin wrapper over ListFillData for callers that only want the rate list. The
            // currency-image table is discarded, and on failure the returned table is empty or
            // unchanged, with no flag to tell the two cases apart.
            DataTable RateListDataTable = new DataTable();
            DataTable CurrencyImageDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref RateListDataTable, pDPCC.Structure, ref CurrencyImageDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return RateListDataTable;
        }
        //-----------------------------------------------------------------------------------------//
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable RateListDataTable, DPCCstruct pDPCCstruct, ref DataTable CurrencyImageDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            // Rebuilds the two-entry list configuration on every call, so earlier list state is
            // dropped. Entry 0 reads the rate view with paging and TOP; entry 1 reads currency
            // images.
            ActiveDatabase = pActiveDataBase;
            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTableForList = new DataTable[2];
            //
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            // Paging values are stored here. The WHERE string is replaced in ListRefresh before
            // any read happens, so this assignment does not reach the query.
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            //
            MySaveDataToDatabaseForList[1].TableName = "OA_Currencies";
            MySaveDataToDatabaseForList[1].ID_FieldName = "OA_CurrenciesID";
            MySaveDataToDatabaseForList[1].SQL_SELECT_String = "SELECT [OA_CurrenciesID],[Image] FROM [OA_Currencies]";
            // Marked not for update so the image table is only read and never written back.
            MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;
            //
            return ListRefresh(ref RateListDataTable, pDPCCstruct, ref CurrencyImageDataTable, Filter_String, SORT_String);
        }
        //-----------------------------------------------------------------------------------------//
        public bool ListRefresh(ref DataTable ListDataTable, DPCCstruct pDPCCstruct, ref DataTable CurrencyImageDataTable, string Filter_String, string SORT_String)
        {
            // Prepares the filter struct against the active connection before ConstrucesRateSELECT
            // reads its date range and currency IDs.
            MyORIS_Tools.InitDPCCstruct(ref pDPCCstruct, true, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            //
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                // "1=2" matches nothing. A user without read rights still gets a table with the
                // view's columns but no rows.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // The date, currency and caller filters are combined first, then handed to
                // GetViewPermission, which returns the WHERE text actually used.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, ConstrucesRateSELECT(pDPCCstruct, Filter_String));
            }
            //
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");
                // error: return empty data table
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                //
                try
                {
                    // Only the rate table is handed back on failure. CurrencyImageDataTable keeps
                    // whatever the caller passed in.
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { }
                return false;
            }
            // On success, index 0 is the rate view and index 1 the currency images, matching the
            // order set in ListFillData.
            ListDataTable = WorkingDataTableForList[0];
            CurrencyImageDataTable = WorkingDataTableForList[1];
            return true;
        }
        //-----------------------------------------------------------------------------------------//
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            // Refreshes the single row ID_Values inside an already loaded list table, so the
            // caller avoids reloading the whole list after a save. The key column passed is this
            // object's IDFieldName field.
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        //-----------------------------------------------------------------------------------------//
        public Double GetRate(string pCurrency, DateTime pRateDate, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            // The backing field is assigned directly, skipping the Currency_ setter and its
            // lookup. The currency is resolved inside GetProperties by code instead.
            this._Currency_ = pCurrency;
            // The time part is dropped, so a call at 15:30 on a given day still matches a rate
            // stored for that day.
            this.RateDate = pRateDate.Date;
            this.ActiveDatabase = pActiveDataBase;
            // The lookup runs without ID (false) under the Update action, so a currency with no
            // rate on or before the date fails. For example, with rates on the 1st and the 10th, a
            // date of the 5th returns the rate of the 1st.
            if (GetProperties(ActionTypeENUM.ActionType_Update, false, pIgnoreError))
            {
                // Returns the raw Rate, not the per-unit CurrencyRate. A real rate of 0 is
                // indistinguishable from "not found".
                return this.Rate;
            }
            return 0;
        }
        //-----------------------------------------------------------------------------------------//
        public Double GetCrossRate(DateTime Date, string pFromCurrency, string pToCurrency, DataBase pActiveDatabase)
        {
            // Identical codes give 1 without any database access.
            if (pFromCurrency == pToCurrency)
            {
                return 1;
            }
            //
            if (pFromCurrency == pActiveDatabase.RegisterCurrency)
            {
                // When converting from the register currency, the result is the reciprocal of the
                // target's per-unit rate. For example, if the target's CurrencyRate is 2.5, the
                // cross rate is 1 / 2.5 = 0.4.
                Double ToCurrencyRate = GetRate(pToCurrency, Date, pActiveDatabase, true) != 0 ? CurrencyRate : 0;
                if (ToCurrencyRate != 0)
                {
                    return 1 / ToCurrencyRate;
                }
            }
            else if (pToCurrency == pActiveDatabase.RegisterCurrency)
            {
                // When converting into the register currency, the source's per-unit rate is
                // returned directly. GetRate's 0 result maps to 0.
                return GetRate(pFromCurrency, Date, pActiveDatabase, true) != 0 ? CurrencyRate : 0;
            }
            else
            {
                // Neither side is the register currency, so both go through it. For example, a
                // source rate of 3.0 and a target rate of 1.5 give 3.0 / 1.5 = 2.0.
                Double ToCurrencyRate = GetRate(pToCurrency, Date, pActiveDatabase, true) != 0 ? CurrencyRate : 0;
                if (ToCurrencyRate != 0)
                {
                    // This GetRate call overwrites every rate field loaded for the target
                    // currency. This is harmless only because ToCurrencyRate was already copied
                    // into a local.
                    return (GetRate(pFromCurrency, Date, pActiveDatabase, true) != 0 ? CurrencyRate : 0) / ToCurrencyRate;
                }
            }
            // Reached when a needed rate is missing or zero, so 0 means "no conversion possible"
            // to callers.
            return 0;
        }
        //-----------------------------------------------------------------------------------------//
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Get and GetByID behave identically. Each loads one rate record by primary key,
            // together with its currency row, ready for Update or reading.
            _ID = pID;
            this.ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        //-----------------------------------------------------------------------------------------//
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            this.ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        //-----------------------------------------------------------------------------------------//
        ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        private System.Data.SqlClient.SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        private bool IsExternalDBTransaction;
        /// <summary>
        /// Central loader for one rate row (entry 0) and its currency row (entry 1). GetnfoByID
        /// chooses between a lookup by _ID and a lookup by currency code plus RateDate. It leaves
        /// DataTable_, WorkingDataTable and MySaveDataToDatabase set up for a later Update or
        /// Delete.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetnfoByID, Boolean pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;
            // Resets the rate fields to their defaults before loading, so a failed load leaves
            // defaults rather than the previous record's values.
            ClearPublicVariables(GetnfoByID);
            // Without read permission nothing is queried, and the method returns false without
            // logging an error.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }
            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTable = new DataTable[2];
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            if (GetnfoByID)
            {
                // By-ID lookups give only a WHERE clause, so ORIS_Tools builds the SELECT around
                // it.
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                // The lookup by code supplies a full SELECT instead: TOP(1) with ORDER BY [Date]
                // DESC picks the newest rate whose date is not after RateDate.
                MySaveDataToDatabase[0].SQL_SELECT_String = "SELECT TOP(1) * FROM " + TableName + " WHERE " +
                    "OA_CurrenciesID IN (SELECT OA_CurrenciesID FROM OA_Currencies WHERE Currency=N'" + this._Currency_.Replace("'", "''") + "') AND Date <= " + MyORIS_Tools.SQLDateTime(RateDate)+" ORDER BY [Date] DESC";
            }
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            //
            MySaveDataToDatabase[1].TableName = "OA_Currencies";
            MySaveDataToDatabase[1].ID_FieldName = "OA_CurrenciesID";
            if (GetnfoByID)
            {
                // The currency row is found through the rate row's foreign key, so the caller does
                // not need to know the currency in advance.
                MySaveDataToDatabase[1].WHERE_String = "WHERE OA_CurrenciesID IN (SELECT OA_CurrenciesID FROM OA_Rates WHERE " + IDFieldName + " = " + _ID + ")";
            }
            else
            {
                MySaveDataToDatabase[1].WHERE_String = "WHERE Currency=N'" + MyORIS_Tools.GetStringValue(this._Currency_).Replace("'", "''") + "'";
            }
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            //
            if (!MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Update, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                getCurrencyInfo();
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            //
            //
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051, "", (GetnfoByID == true) ? IDFieldName + " = " + _ID : "Currency=" + this._Currency_ + " AND Date<=" + MyORIS_Tools.GetDateTimeValue(RateDate), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                }
                return false;
            }
            else if (DataTable_.Rows.Count >= 0)
            {
                // Copies the first row into the public fields. _ID and RateDate are overwritten,
                // so a lookup by code also tells the caller which stored record and date were
                // used.
                _ID = this.MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                RateDate = DateTime.Parse(DataTable_.Rows[0]["Date"].ToString());
                NumberOfUnits = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["NumberOfUnits"].ToString());
                NumberOfUnits2 = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["NumberOfUnits2"].ToString());
                Rate = MyORIS_Tools.GetDoubleValue(DataTable_.Rows[0]["Rate"].ToString());
                Rate2 = MyORIS_Tools.GetDoubleValue(DataTable_.Rows[0]["Rate2"].ToString());
                RateSale = MyORIS_Tools.GetDoubleValue(DataTable_.Rows[0]["SaleRate"].ToString());
                RateBuy = MyORIS_Tools.GetDoubleValue(DataTable_.Rows[0]["BuyRate"].ToString());
            }
            // The currency fields are filled last, so Currency_ and OA_CurrenciesID reflect the
            // stored currency row, including its exact spelling.
            getCurrencyInfo();
            return true;
        }
        private void getCurrencyInfo()
        {
            // Nothing changes when no currency row came back. Image is assigned only for a
            // non-null value, so a currency without an image keeps the Image value from an earlier
            // load.
            if (WorkingDataTable[1].Rows.Count > 0)
            {
                this._Currency_ = WorkingDataTable[1].Rows[0]["Currency"].ToString().Trim();
                this._OA_CurrenciesID = int.Parse(WorkingDataTable[1].Rows[0]["OA_CurrenciesID"].ToString().Trim());
                this.Name = WorkingDataTable[1].Rows[0]["Name"].ToString().Trim();
                if (!DBNull.Value.Equals(WorkingDataTable[1].Rows[0]["Image"]))
                {
                    this.Image = (Byte[])WorkingDataTable[1].Rows[0]["Image"];
                }
            }
        }
        //-----------------------------------------------------------------------------------------//
        public bool AddNew(DataBase pActiveDataBase)
        {
            // Starts a new record: the loaded table gets insert semantics, and the caller then
            // sets the currency and rates before calling Update.
            this.ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties(true);
        }
        //----------------------------------------------------------------------------------------------//
        void ClearPublicVariables(bool GetValueByID)
        {
            // A by-ID load keeps _ID and clears the currency; a load by code keeps the currency
            // and clears _ID. Rates reset to Rate 1 with one unit each, and the other rates to 0.
            if (GetValueByID)
                _Currency_ = "";
            else
                _ID = 0;
            NumberOfUnits = 1;
            NumberOfUnits2 = 1;
            Rate = 1;
            Rate2 = 0;
            RateSale = 0;
            RateBuy = 0;
        }
        //----------------------------------------------------------------------------------------------//
        private bool PrepareNewProperties(Boolean GetAccountInfoByID)
        {
            // Unlike GetProperties, this sets up only the rate table. There is no currency entry,
            // so the currency must be set afterwards through Currency_ or OA_CurrenciesID.
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables(GetAccountInfoByID);
            // New records default to today's date with no time part.
            RateDate = DateTime.Now.Date;
            //
            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];
            //
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // The "= 0" condition only fetches the table's column layout under the insert action.
            // SetProperties later writes to Rows[0], so this read must leave a row there for
            // Update to succeed.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            //
            if (!MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Insert, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor");
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            return true;
        }
        //-----------------------------------------------------------------------------------------//
        private void SetProperties()
        {
            // Copies the public fields into row 0 of DataTable_. The row must exist, which means
            // GetProperties or AddNew must have succeeded first.
            DataTable_.Rows[0]["OA_CurrenciesID"] = _OA_CurrenciesID;
            DataTable_.Rows[0]["Date"] = RateDate;
            DataTable_.Rows[0]["NumberOfUnits"] = NumberOfUnits;
            DataTable_.Rows[0]["NumberOfUnits2"] = NumberOfUnits2;
            // A rate for the register currency itself is always stored as 1, whatever Rate holds.
            // The same applies to Rate2 and the second register currency below.
            if (_OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
            {
                DataTable_.Rows[0]["Rate"] = 1;
            }
            else
            {
                DataTable_.Rows[0]["Rate"] = Rate;
            }
            if (_OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID2)
            {
                DataTable_.Rows[0]["Rate2"] = 1;
            }
            else
            {
                DataTable_.Rows[0]["Rate2"] = Rate2;
            }
            DataTable_.Rows[0]["SaleRate"] = RateSale;
            DataTable_.Rows[0]["BuyRate"] = RateBuy;
        }
        //-----------------------------------------------------------------------------------------//
        private void RecalculateSeconRate()
        {
            // Runs the query for the second register currency's latest rate on or before RateDate,
            // then releases the table without reading from it.
            DataTable DataTable1 = new DataTable();
            MyORIS_Tools.FillDataTableFromDatabase("SELECT TOP (1) [NumberOfUnits],[Rate] FROM [OA_Rates] WHERE [Date]<='" + MyORIS_Tools.SQLDate(RateDate) + "' AND [OA_CurrenciesID]=" + ActiveDatabase.RegisterCurrenciesID2, DataTable1, ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans,ActiveDatabase.oTrans);
            DataTable1 = null;
        }
        //-----------------------------------------------------------------------------------------//
        public bool Update()
        {
            // Order matters here: the fields go into the row first, then permissions are checked
            // against that row, then earlier errors are checked, and only then does the
            // transaction start.
            SetProperties();
            //
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }
            //
            if (!CheckProperties(UpdateAction))
            {
                return false;
            }
            //
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // UpdateAction's hash code serves as the action number passed to the save routine. _ID
            // is passed by ref so an insert can receive its new key.
            if (!MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Comment", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name))
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "MelroRo");
                return false;
            }
            // The rate row is committed before the second rate is recalculated, so a later failure
            // is logged but the saved rate remains.
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            if (!MyCurrency.RecalculateSecondRate(RateDate, ActiveDatabase, _OA_CurrenciesID))
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "MelroRo");
                return false;
            }
            // The key is reread from the row after saving, so after an insert _ID holds the new
            // record's ID.
            _ID = this.MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            return true;
        }
        private string RecordVisualizer()
        {
            // Prefixes save errors with the record being written, for example "OA_RatesID=12
            // [EUR]" followed by a newline.
            return IDFieldName + "=" + _ID + " [" + _Currency_ + "]\n";
        }
        //-----------------------------------------------------------------------------------------//
        public Boolean Delete(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            // The record is loaded first, under the Delete action and by ID, so a missing ID fails
            // here and the permission check below sees the real row.
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError))
            {
                return false;
            }
            UpdateAction = ActionTypeENUM.ActionType_Delete;
            //
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }
            //
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // The save routine receives the Delete action and removes the loaded rate row. The
            // currency entry is marked not for update and is left untouched.
            if (!MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Comment", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name))
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "RealDelete", "MelroRo");
                return false;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }
        //-----------------------------------------------------------------------------------------//
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Validation consists only of checking whether ActiveDatabase has recorded any error.
            if (ActiveDatabase.IsError())
            {
                return false;
            }
            return true;
        }
        //-----------------------------------------------------------------------------------------//
        private string ConstrucesRateSELECT(DPCCstruct pDPCCstruct, string Filter_String)
        {
            // Builds the WHERE body, without the keyword, for the list query. The date range is
            // half-open: start is included and end is excluded, so consecutive ranges never share
            // a day.
            string WHEREString = Filter_String;
            //
            WHEREString = " [ViewOA_Rates].[Date] >= " + MyORIS_Tools.SQLDate(pDPCCstruct.DiapazonStartDate) + " AND [ViewOA_Rates].[Date] <" + MyORIS_Tools.SQLDate(pDPCCstruct.DiapazonEndDate);
            //
            if (MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "" && pDPCCstruct.CurrenciesIDs != "0" && pDPCCstruct.CurrenciesIDs != "-1")
            {
                WHEREString += " AND [ViewOA_Rates].[OA_CurrenciesID] IN (" + pDPCCstruct.CurrenciesIDs + ")";
            }
            // A caller filter may start with "WHERE " in any letter case. The keyword is stripped
            // and the rest is wrapped in parentheses, so "WHERE Rate > 2" adds " AND (Rate > 2)".
            if (Filter_String.Length > 5 && Filter_String.TrimStart().Substring(0, 6).ToUpper() == "WHERE ")
            {
                WHEREString += " AND (" + Filter_String.Substring(6).Trim() + ")";
                return WHEREString;
            }
            else if (Filter_String.Trim().Length > 0)
            {
                // A filter without the keyword is added in parentheses in the same way. A blank
                // filter adds nothing.
                WHEREString += " AND (" + Filter_String.Trim() + ")";
            }
            return WHEREString;
        }
        //-----------------------------------------------------------------------------------------//
        public Double CurrencyRate
        {
            // Per-unit rate: Rate divided by NumberOfUnits. For example, 250 per 100 units gives
            // 2.5. When NumberOfUnits is 0, the raw Rate is returned instead of dividing by zero.
            get
            {
                if (NumberOfUnits!=0)
                    return Rate / NumberOfUnits;
                else
                    return Rate;
            }
        }
        //-----------------------------------------------------------------------------------------//
        public Double CurrencyRateSale
        {
            // Sale rate per unit, divided by the same NumberOfUnits as Rate, with the raw value
            // returned when units are 0.
            get
            {
                if (NumberOfUnits != 0)
                    return RateSale / NumberOfUnits;
                else
                    return RateSale;
            }
        }
        //-----------------------------------------------------------------------------------------//
        public Double CurrencyRateBuy
        {
            // Buy rate per unit, computed the same way as the sale rate.
            get
            {
                if (NumberOfUnits != 0)
                    return RateBuy / NumberOfUnits;
                else
                    return RateBuy;
            }
        }
        //-----------------------------------------------------------------------------------------//
        public Double CurrencyRate2
        {
            // Second rate per unit. It uses NumberOfUnits2, so Rate2 can be quoted for a different
            // quantity than Rate.
            get
            {
                if (NumberOfUnits2 != 0)
                    return Rate2 / NumberOfUnits2;
                else
                    return Rate2;
            }
        }
    }
}
