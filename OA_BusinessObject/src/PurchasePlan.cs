/*
 * Wraps one record of OA_PurchasePlan as a COM-visible object and also reads lists through the
 * ViewOA_PurchasePlan view. A caller first hands in a DataBase through Get, GetByID, AddNew,
 * Delete or ListFillData; that object is kept in ActiveDatabase and is used by every later
 * property setter and by Update. Loading fills a descriptor array whose index 0 is the editable
 * table row and whose index 1 is the view row that supplies lookup names. Update copies the fields
 * back into that row and saves it inside a transaction through ORIS_Tools. Failures are recorded
 * with ActiveDatabase.ErrorAdd and signalled to the caller by a false return.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using GalmeBex;

namespace OA_BusinessObject
{
    [ComVisibleAttribute(true)]
    public class PurchasePlan : IDisposable
    {
        /// <summary>
        /// Runs every query and save for this object, and keeps ErrorNumber, ErrorDescription and
        /// ErrorCommand from its calls, which the error reports below pass on.
        /// </summary>
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();

        /// <summary>
        /// Set by Get, GetByID, AddNew, Delete and ListFillData, and dereferenced by the lookup
        /// setters, Year, Update and CheckProperties, so one of those entry points must run before
        /// any of them.
        /// </summary>
        DataBase ActiveDatabase;

        /// <summary>
        /// Mode handed to the permission check and the save: Insert after AddNew, Update after a
        /// load, Delete inside Delete.
        /// </summary>
        public ActionTypeENUM UpdateAction;

        int _ID;
        string _Name;
        public string Comment;
        public bool Close;
        string _PurchaseMeans;
        /// <summary>
        /// Zero stands for "no purchase means"; SetProperties stores DBNull in that case, and the
        /// same holds for _OA_PurchaseTypesID and _Year.
        /// </summary>
        int _OA_PurchaseMeansID;
        string _PurchaseTypes;
        int _Year;
        int _OA_PurchaseTypesID;

        /// <summary>
        /// After a load or AddNew this refers to WorkingDataTable[0], so the writes in
        /// SetProperties land in the same table that SaveOneToManyDataToDatabase saves.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        /// <summary>
        /// Single-entry descriptor for list reads; it stays null until ListFillData runs, so
        /// PageCount and RowCount need a list load first.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        private DataTable DataTableForCheckProps = new DataTable();

        /// <summary>
        /// Both adapters are passed by ref into the list read, so whatever ReadDataFromDatabase
        /// stores in them is kept across ListRefresh calls.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;                 //SQL Server
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;           //SQL Server Compact

        /// <summary>
        /// The view serves list reads, lookup names and permission checks, while TableName is the
        /// table actually written.
        /// </summary>
        public string ViewName = "ViewOA_PurchasePlan";
        public string TableName = "OA_PurchasePlan";
        public string IDFieldName = "OA_PurchasePlanID";

        /// <summary>
        /// Holds two entries after a load (table, then view) and one after AddNew; Update and
        /// Delete pass entry 0's PermissionWHERE_String by ref to the permission check.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;

        /// <summary>
        /// Filled in by DB_BeginTransaction and passed back to the commit and rollback calls, so
        /// they act on the transaction state the begin call reported.
        /// </summary>
        bool IsExternalDBTransaction;

        public void Dispose()
        {
            // Frees the managed members now; SuppressFinalize is a no-op cost saver because the
            // class declares no finalizer.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing,
        /// or resetting managed and unmanaged resources.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Only the managed branch does any work: the tables are dropped and the helper is
            // disposed.
            if (disposing)
            {
                WorkingDataTableForList = null;
                WorkingDataTable = null;

                DataTableForCheckProps = null;
                DataTable_ = null;
                MyORIS_Tools.Dispose();
            }
        }

        /// <summary>
        /// Nev
        /// </summary>
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // Line breaks are stripped, so "North\r\nWing" on Windows becomes "NorthWing";
                // Get(string) writes _Name directly and skips this step.
                _Name = value.Replace(Environment.NewLine, "");
            }
        }

        /// <summary>
        /// Source of financing megnevezéssel
        /// </summary>
        public string PurchaseMeans
        {
            get
            {
                return _PurchaseMeans;
            }
            set
            {
                // Resolves the name to its ID; single quotes are doubled so the value A'B is sent
                // as N'A''B'.
                string MyCommand = "SELECT [OA_PurchaseMeansID] FROM [OA_PurchaseMeans] WHERE [Name]=N'" + value.Replace("'", "''") + "'";

                DataTable DataTable_ = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase(MyCommand, DataTable_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                // When several rows share the name, the first one returned supplies the ID.
                if (DataTable_.Rows.Count > 0)
                {
                    _OA_PurchaseMeansID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_PurchaseMeansID"].ToString());
                    _PurchaseMeans = value.Replace(Environment.NewLine, "");
                }
                else
                {
                    // An unknown name clears both the ID and the name; the error is logged only
                    // for a non-empty value, so assigning "" is the quiet way to clear the means.
                    _OA_PurchaseMeansID = 0;
                    _PurchaseMeans = "";
                    if (value != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Source Of financing</T>=[" + value + "]" 
                            , MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                    }
                }
                DataTable_ = null;
            }
        }

        public int OA_PurchaseMeansID
        {
            get
            {
                return _OA_PurchaseMeansID;
            }
            set
            {
                // Reverse lookup from ID to name, so assigning the ID also refreshes the displayed
                // PurchaseMeans text.
                string MyCommand = "SELECT [Name] FROM [OA_PurchaseMeans] WHERE [OA_PurchaseMeansID]=" + value.ToString();

                DataTable DataTable_ = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase(MyCommand, DataTable_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                if (DataTable_.Rows.Count > 0)
                {
                    // The name is taken from the lookup table, which keeps the ID and the name
                    // consistent with each other.
                    _OA_PurchaseMeansID = value;
                    _PurchaseMeans = DataTable_.Rows[0]["Name"].ToString();
                }
                else
                {
                    _OA_PurchaseMeansID = 0;
                    _PurchaseMeans = "";
                    // Assigning 0 clears both fields without logging; any other ID without a
                    // matching row logs an error and leaves 0 behind.
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " [OA_PurchaseMeansID]=" + value.ToString()
                            , MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                    }
                }
                DataTable_ = null;
            }
        }

        /// <summary>
        /// Purchase type megnevezéssel
        /// </summary>
        public string PurchaseTypes
        {
            get
            {
                return _PurchaseTypes;
            }
            set
            {
                // Same name-to-ID lookup as PurchaseMeans, run against OA_PurchaseTypes.
                string MyCommand = "SELECT [OA_PurchaseTypesID] FROM [OA_PurchaseTypes] WHERE [Name]=N'" + value.Replace("'", "''") + "'";

                DataTable DataTable_ = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase(MyCommand, DataTable_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                if (DataTable_.Rows.Count > 0)
                {
                    _OA_PurchaseTypesID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_PurchaseTypesID"].ToString());
                    _PurchaseTypes = value.Replace(Environment.NewLine, "");
                }
                else
                {
                    _OA_PurchaseTypesID = 0;
                    _PurchaseTypes = "";
                    // As with PurchaseMeans, an empty value clears the type silently, while an
                    // unknown non-empty name logs an error.
                    if (value != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Source Of financing</T>=[" + value + "]"
                            , MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                    }
                }
                DataTable_ = null;
            }
        }

        public int Year
        {
            get
            {
                return _Year;
            }
            set
            {
                // Values outside 1800 to 3000 are logged as errors but still stored, so for
                // example 1799 ends up in _Year.
                if (value<1800 || value > 3000)
                {
                    ActiveDatabase.ErrorAdd(51151, "", RecordVisualizer() + " <T>Year</T>[" + value + "]", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                }
                _Year = value;
            }
        }

        public int OA_PurchaseTypesID
        {
            get
            {
                return _OA_PurchaseTypesID;
            }
            set
            {
                // Reverse lookup from type ID to its name, mirroring OA_PurchaseMeansID.
                string MyCommand = "SELECT [Name] FROM [OA_PurchaseTypes] WHERE [OA_PurchaseTypesID]=" + value.ToString();

                DataTable DataTable_ = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase(MyCommand, DataTable_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                if (DataTable_.Rows.Count > 0)
                {
                    _OA_PurchaseTypesID = value;
                    _PurchaseTypes = DataTable_.Rows[0]["Name"].ToString();
                }
                else
                {
                    _OA_PurchaseTypesID = 0;
                    _PurchaseTypes = "";
                    // Assigning 0 clears the purchase type without logging anything.
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " [OA_PurchaseTypesID]=" + value.ToString()
                            , MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                    }
                }
                DataTable_ = null;
            }
        }

        public int PageCount
        {
            get {
                // Reports the page count that the last list read stored in descriptor 0, or 0 when
                // that array is empty.
                if (MySaveDataToDatabaseForList.Length > 0) { return MySaveDataToDatabaseForList[0].PageCount; }
                else { return 0; }
            }
        }

        public int RowCount
        {
            get
            {
                // Reports the row count from the last list read in the same way as PageCount.
                if (MySaveDataToDatabaseForList.Length > 0) { return MySaveDataToDatabaseForList[0].RowCount; }
                else { return 0; }
            }
        }

        public DataTable GetDataTable(
            DataBase pActiveDataBase
            , int SELECT_TOP_RecordsCount = 0
            , string Filter_String = ""
            , string SORT_String = ""
            , int PageNumber = 0)
        {
            // The table is returned even when the read fails, because the result of ListFillData
            // is not checked here.
            DataTable ReturnDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ReturnDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return ReturnDataTable;
        }

        /// <summary>
        /// Lista feltöltése az adatbázisból
        /// </summary>
        public bool ListFillData(
              DataBase pActiveDatabase
            , ref DataTable ListDataTable
            , int SELECT_TOP_RecordsCount = 0
            , string Filter_String = ""
            , string SORT_String = ""
            , int PageNumber = 0)
        {
            // Builds a fresh one-entry descriptor for the view; the WHERE_String set here is
            // replaced by ListRefresh, which receives the same filter.
            ActiveDatabase = pActiveDatabase;

            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];
            
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            // ListRefresh can be called again after ListFillData to re-sort or re-filter, reusing
            // the top-count and page number stored earlier.
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                // 1=2 is a condition no row satisfies, so the read still runs but the list comes
                // back empty.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // The caller's filter goes through GetViewPermission, and its result becomes the
                // WHERE clause that is actually used.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }

            // The license check runs after the permission step, so a zero license empties the list
            // regardless of filter or rights.
            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51279, "", "You can not use this object.", ""
                    , ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }

            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");

                // On a failed read the list is read again with the always-false condition and no
                // ORDER BY, so the caller still gets a table, and false reports the failure.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                    ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                    ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try {  ListDataTable = WorkingDataTableForList[0]; } catch { }
                return false;
            }
            // On success the caller's reference is pointed at the helper's working table rather
            // than at a copy.
            ListDataTable = WorkingDataTableForList[0];
            return true;
        }

        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            // Refreshes one row of an existing list table by its ID; the ActiveDatabase parameter
            // shadows the field, so no earlier load is needed.
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// Betöltés ID-val
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError=true)
        {
            // Loads by primary key; with the default pIgnoreError=true a missing record just
            // returns false and logs nothing.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError, true);
        }

        /// <summary>
        /// Betöltés név alapján
        /// </summary>
        public bool Get(string pName, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Loads by exact name, keeping _Name as the search key while
            // ClearPublicVariables(false) zeroes _ID.
            _Name = pName;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError, false);
        }

        public bool GetByID(int pID, DataBase pActiveDataBase,bool pIgnoreError = true)
        {
            // Behaves the same as Get(int, ...).
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError, true);
        }
        
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool pIgnoreError , bool GetValueByID )
        {
            // Both loads use the Update mode, so Update after a load writes back to the existing
            // row.
            UpdateAction = pUpdateAction;

            /// beolvasás
            ClearPublicVariables(GetValueByID);

            // By this point ClearPublicVariables has reset every field except the search key, so a
            // failed load leaves default values behind.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName)) { return false; }

            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTable = new DataTable[2];
            
            /// 0 tábla rögzítéshez
            MySaveDataToDatabase[0].TableName = TableName;
            // Entry 0 is the editable table row.
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            if (GetValueByID)
            {
                // For example, _ID = 42 gives "WHERE OA_PurchasePlanID = 42".
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                // The name search doubles single quotes the same way the lookup setters do.
                MySaveDataToDatabase[0].WHERE_String = "WHERE [Name]=N'" + MyORIS_Tools.GetStringValue(Name).Replace("'","''") + "'";
            }
            // The view is named for the permission check that Update and Delete run later.
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            /// 1 tábla foreghashez           
            MySaveDataToDatabase[1].TableName = ViewName;
            // Entry 1 reads the same record from the view, only to get the lookup names.
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            if (GetValueByID)
            {
                MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                MySaveDataToDatabase[1].WHERE_String = "WHERE [Name]=N'" + MyORIS_Tools.GetStringValue(Name).Replace("'","''") + "'";
            }
            // The view entry carries the TableIsNotForUpdate flag, unlike the table entry.
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            /// Beolvasás
            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable,
                    ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                    ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                // A failed read logs the helper's error details and returns false, leaving the
                // cleared defaults in place.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }
            // From here on DataTable_ is the editable row table that SetProperties and Update use.
            DataTable_ = WorkingDataTable[0];

            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                // Missing records are reported only when the caller passes pIgnoreError=false; the
                // result is false either way.
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "" 
                        , ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                }
                return false;
            }
            
            // Key, name, Close, Comment and Year come from the table row, with each value trimmed.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
            _Name = MyORIS_Tools.GetStringValue(DataTable_.Rows[0]["Name"].ToString().Trim());
            Close = MyORIS_Tools.GetBooleanValue(DataTable_.Rows[0]["Close"].ToString().Trim());
            Comment = MyORIS_Tools.GetStringValue(DataTable_.Rows[0]["Comment"].ToString().Trim());
            _Year = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["Year"].ToString().Trim());
            
            // Lookup IDs and names come from the view row, using its "Purchase mean" and "Purchase
            // type" columns; if the view returns no row they keep the cleared values 0 and "".
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && WorkingDataTable[1].Rows.Count != 0)
            {
                _OA_PurchaseMeansID = MyORIS_Tools.GetIntValue(WorkingDataTable[1].Rows[0]["OA_PurchaseMeansID"].ToString().Trim());
                _PurchaseMeans = WorkingDataTable[1].Rows[0]["Purchase mean"].ToString().Trim();
                _OA_PurchaseTypesID = MyORIS_Tools.GetIntValue(WorkingDataTable[1].Rows[0]["OA_PurchaseTypesID"].ToString().Trim());
                _PurchaseTypes = WorkingDataTable[1].Rows[0]["Purchase type"].ToString().Trim();
            }
            
            return true;
        }

        /// <summary>
        /// Új rekord
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            // Starts a new record in Insert mode; the field values are sent to the database only
            // when Update is called.
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties(true);
        }

        /// <summary>
        /// A változók feltöltése 
        /// </summary>
        private void ClearPublicVariables(bool GetValueByID)
        {
            // The search key is kept: a load by ID keeps _ID and blanks _Name, and a load by name
            // keeps _Name and zeroes _ID.
            if (GetValueByID)
            {
                _Name = "";
            }
            else
            {
                _ID = 0;
            }

            Close = false;
            Comment = "";
            _OA_PurchaseMeansID = 0;
            _PurchaseMeans = "";
            _OA_PurchaseTypesID = 0;
            _PurchaseTypes = "";
            // New and reloaded objects default to the current calendar year from the local clock
            // until a row value replaces it.
            _Year = DateTime.Now.Year;
        }

        /// <summary>
        /// üres új objektum felépítése definiált alapértékkel
        /// </summary>
        private bool PrepareNewProperties(bool GetAccountInfoByID)
        {
            // ClearPublicVariables(true) blanks _Name but leaves _ID with whatever value it
            // already had.
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables(true);
            /// beolvasás
            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];
            /// 0 tábla rögzítéshez
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // The read uses key value 0, and SetProperties later writes into Rows[0] of the
            // result, so an Update after AddNew relies on this read producing one row.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            /// Beolvasás
            if (!MyORIS_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable
                , ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans
                , ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor");
                return false;
            }
            // As after a load, DataTable_ now refers to the working table that will be saved.
            DataTable_ = WorkingDataTable[0];
            return true;
        }

        private void SetProperties()
        {
            // Copies the in-memory fields into row 0 just before Update saves it.
            DataTable_.Rows[0]["Name"] = _Name;
            DataTable_.Rows[0]["Close"] = Close;
            DataTable_.Rows[0]["Comment"] = Comment;
            // The value 0 is written as DBNull, so _Year = 0 or an unset lookup ID ends up as NULL
            // in the column.
            if (_OA_PurchaseMeansID == 0) { DataTable_.Rows[0]["OA_PurchaseMeansID"] = DBNull.Value; } else { DataTable_.Rows[0]["OA_PurchaseMeansID"] = _OA_PurchaseMeansID; }
            if (_OA_PurchaseTypesID == 0) { DataTable_.Rows[0]["OA_PurchaseTypesID"] = DBNull.Value; } else { DataTable_.Rows[0]["OA_PurchaseTypesID"] = _OA_PurchaseTypesID; }
            if (_Year == 0) { DataTable_.Rows[0]["Year"] = DBNull.Value; } else { DataTable_.Rows[0]["Year"] = _Year; }
        }

        public bool Update()
        {

            // The row is filled first because IsActionEnable receives DataTable_ and may need the
            // new values for its check.
            SetProperties();

            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            // Validation runs after the permission check and before any transaction is opened.
            if (!CheckProperties(UpdateAction)) { return false; }

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction
                    , ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans
                    , ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // For an int-based enum, GetHashCode returns the underlying value, so the helper
            // receives the numeric action code; _ID is passed by ref.
            bool b = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable,
                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);

            if (!b)
            {
                // The rollback runs before the error is logged, and the log message is prefixed
                // with the record key from RecordVisualizer.
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction
                    , ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo");
                
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction
                    , ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // After the commit the key is read back from the saved row, so after an insert ID
            // holds the key now stored there.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            
            return true;
        }

        private string RecordVisualizer()
        {
            // For example, _ID = 7 gives "OA_PurchasePlanID=7" followed by a newline.
            return IDFieldName + "=" + _ID.ToString() + "\n";
        }

        /// <summary>
        /// Rekord törlése ID-val
        /// </summary>
        public bool Delete(int pID,DataBase pActiveDataBase,bool pIgnoreError=true)
        {
            // Delete loads the record first, so a missing ID fails here and only logs when
            // pIgnoreError is false.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            if (!GetProperties(ActionTypeENUM.ActionType_Delete, pIgnoreError, true)) { return false; }
            
            UpdateAction = ActionTypeENUM.ActionType_Delete;

            // In Delete the validation comes before the permission check, the reverse of the order
            // in Update; for a delete it only checks pending errors and the license.
            if (!CheckProperties(UpdateAction)) { return false; }

            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction
                    , ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans
                    , ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // Uses the same save routine as Update, which receives the Delete action code.
            bool b = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable,
                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);

            if (!b)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction
                    , ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo");
                return false;
            }

            // Deletion is confirmed only after this commit; nothing in the object is cleared
            // afterwards.
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction
                    , ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            
            return true;
        }

        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Any error already recorded on ActiveDatabase, for example from a failed lookup
            // setter, stops the save here.
            if (ActiveDatabase.IsError()) { return false; }
            // The same license gate as ListRefresh, applied here to every save and delete.
            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51279, "", "You can not use this object."
                    , "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                return false;
            }
            /// Módosítás esetén ellenoriznünk kell , hogy az évek nem változtak e. Ugyanis ha változtak akkor lehet, hogy sértjük az 
            ///     a 051. OA_Message (Purchase Plan cannot modified! Transaction refers to this Purchase Plan.!) üzenet ellenőrzéseit.
            if (UpdateAction == ActionTypeENUM.ActionType_Update)
            {
                // This local table shadows the DataTable_ field, so the record row is not touched
                // by this query.
                DataTable DataTable_ = new DataTable();
                // For Year = Y, the window runs from 1 January of Y (inclusive) to 1 January of
                // Y+1 (exclusive).
                DateTime StartDate = new DateTime(Year,1,1);
                DateTime EndDate = new DateTime(Year + 1, 1, 1);
                // Looks for transactions of one GUID-identified transaction type that point at
                // this plan but fall outside the window; any such row means the year can't be
                // changed.
                string MyCommand = "SELECT [TransactionDate],[OA_TransactionsID] FROM [OA_Transactions]" +
                    " WHERE [OA_TransactionTypesID]  IN (SELECT [OA_TransactionTypesID] FROM [OA_TransactionTypes] WHERE [GUID]=N'001A7FFF-755E-4408-84ED-6B4B94ED0AE2')" +
                    " AND [OA_PurchasePlanID]=" + ID +
                    " AND ([TransactionDate]<" + MyORIS_Tools.SQLDate(StartDate) + " OR [TransactionDate]>=" + MyORIS_Tools.SQLDate(EndDate) + ")";
                MyORIS_Tools.FillDataTableFromDatabase(MyCommand, DataTable_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                
                if (DataTable_.Rows.Count != 0)
                {
                    // Only the first offending transaction's date and ID are reported; the literal
                    // 051323 is plain decimal 51323 in C#.
                    ActiveDatabase.ErrorAdd(051323, "", "<T>Transaction date</T>[<d>" + DataTable_.Rows[0][0].ToString() + "</d>]." +
                        "\n<T>Purchase plan period</T> [<d>" + StartDate.ToString() + "</d>]-[<d>" + EndDate.ToString() + "</d>]" +
                        "\nOA_TransactionsID [" +DataTable_.Rows[0][1].ToString()+"]"
                        , "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Azonosító
        /// </summary>
        public int ID
        {
            get
            {
                // This is read-only to callers; it is set by the loads, by Delete, and read back
                // from the row after a save.
                return _ID;
            }
        }

    }
}
