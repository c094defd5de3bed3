/*
 * Reads, lists, inserts, updates and deletes rows of the OA_City table through a DORVOTRO_Tools
 * helper, using the connections, transactions and permission checks of a DataBase object passed to
 * each entry point. Listing runs GetDataTable, then ListFillData, then ListRefresh against the
 * view, and the permission check there decides the WHERE string. Single records are loaded by Get,
 * GetByID or AddNew, which fill DataTable_ and set UpdateAction. The caller then sets Name,
 * OA_CountryID or CountryName and calls Update, which copies them into the row, checks permission
 * and duplicate names, and saves inside a transaction. ActiveDatabase, the descriptor arrays and
 * _ID are shared across calls, so Update only works after a successful load or AddNew.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using GalmeBex;
using System.Reflection;
using System.Runtime.InteropServices;


namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM. One instance keeps a list buffer and a single-record buffer side by side, so
    /// listing does not disturb a loaded record.
    /// </summary>
    [ComVisible(true)]
    public class City: IDisposable
    {
        public City() { }
 
        /// <summary>
        /// Runs every read, save and transaction call in this class; Dispose(true) disposes it.
        /// </summary>
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Assigned by ListFillData, Get, GetByID, AddNew and Delete. ListRefresh, Update,
        /// RealDelete, CheckProperties and the CountryName setter read it, so one of those entry
        /// points must have run first.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Holds the rows of the last single-record read or the schema read; SetProperties and
        /// Update work on Rows[0].
        /// </summary>
        DataTable DataTable_ = new DataTable();
        DataTable DataTableForCheckProps = new DataTable();
        /// <summary>
        /// Set to update by GetProperties, insert by PrepareNewProperties and delete by RealDelete;
        /// Update passes it to the permission check, CheckProperties and the save.
        /// </summary>
        public ActionTypeENUM UpdateAction;
        private string _CountryName;
        private int _ID;
        private string _Name;
        /// <summary>
        /// 0 means no country: SetProperties writes DBNull when this is not positive.
        /// </summary>
        public int OA_CountryID;

        /// <summary>
        /// One-element descriptor and result arrays used only by the list methods, rebuilt on every
        /// ListFillData call.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private System.Data.DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Passed by ref to the list read, so the helper can hand back the adapter it used.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        /// <summary>
        /// Single-record descriptor; IsActionEnable fills element 0's PermissionWHERE_String by ref
        /// before each save.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private System.Data.DataTable[] WorkingDataTable;
        /// <summary>
        /// DB_BeginTransaction sets this by ref, and the same value goes to commit or rollback, so
        /// both agree on who owns the transaction.
        /// </summary>
        private bool IsExternalDBTransaction;
        
        /// <summary>
        /// The view is used for listing and permission checks; TableName is used for single-record
        /// reads and saves.
        /// </summary>
        public string ViewName = "ViewOA_City";
        public string TableName = "OA_City";
        public string IDFieldName = "OA_CityID";
 
        #region Dispose
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false nothing happens, as the class keeps only managed references.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList = null;
                DataTableForCheckProps = null;
                WorkingDataTable = null;
                DataTable_ = null;
                MyDORVOTRO_Tools.Dispose();
            }
        }
        #endregion

        #region GetProp
        public string Name
        {
            set
            {
                 // Strips Environment.NewLine, e.g. "Rome\r\nX" becomes "RomeX" on Windows; a null
                 // value throws, because Replace is called on it.
                 _Name = value.Replace(Environment.NewLine, "");
            }
            get
            {
                return _Name;
            }
        }

        public int PageCount // get PageCount of table
        {
            get
            {
                // Valid only after ListFillData has built the list descriptor; it reports what the
                // last list read stored there.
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
        /// Same source as PageCount: the row count the last list read left in the descriptor, or 0
        /// for an empty array.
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

        #endregion GetProp

        #region ListData
        /// <summary>
        /// The bool from ListFillData is dropped, so a failed read still returns a table; errors
        /// are left on pActiveDataBase.
        /// </summary>
        public System.Data.DataTable GetDataTable(OA_BusinessObject.DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            System.Data.DataTable ListDataTable = new System.Data.DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return ListDataTable;
        }

        public bool ListFillData(OA_BusinessObject.DataBase pActiveDataBase, ref System.Data.DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;
            
            // New arrays each call, so results of an earlier list read are discarded.
            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new System.Data.DataTable[1];

            // Lists read from the view, while single records read from TableName.
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;

            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            // Sorting and permission filtering are done in ListRefresh, so it can be called again
            // later to re-sort or re-filter the same list.
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }
        #endregion ListData

        #region ListRefresh
        /// <summary>
        /// Reuses the descriptor built by ListFillData and only replaces its ORDER BY and WHERE
        /// strings before reading again.
        /// </summary>
        public bool ListRefresh(ref System.Data.DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            // Permissions
            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
            {
                // "1=2" is never true, so without read permission the view is queried for its
                // columns only and the caller gets an empty table, not an error.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // GetViewPermission receives the caller's filter and returns the WHERE string
                // actually used.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);
            }
            if (
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1
                            , MySaveDataToDatabaseForList
                            , WorkingDataTableForList
                            , ActiveDatabase.DBCeConnection
                            , ref DBCeSqlCeDataAdapter
                            , ActiveDatabase.oCeTrans
                            , ActiveDatabase.DBConnection
                            , ref DBSqlDataAdapter
                            , ActiveDatabase.oTrans
                            , ActiveDatabase.CommandTimeout,
                            ActiveDatabase.MSSQLProductVersion) == false)
            {
                // The failure is logged with the helper's error fields before the fallback read
                // runs.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");
                // Fallback read with an always-false filter and no ordering, so the caller still
                // gets the view's columns even if the filter or sort made the first read fail.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase( -1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,ActiveDatabase.MSSQLProductVersion);
                // The fallback read's result is not checked; whatever table it left is handed
                // back, and the method still returns false.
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

            return true;
        }
        #endregion ListRefresh

        #region ListSynchronizeOneRecord
        /// <summary>
        /// The ActiveDatabase and ViewName parameters hide the fields of the same names, and the
        /// key column passed on is the IDFieldName field; the ActiveDatabase field is not changed
        /// here.
        /// </summary>
        public void ListSynchronizeOneRecord(OA_BusinessObject.DataBase ActiveDatabase, System.Data.DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        #endregion ListSynchronizeOneRecord

        #region Get
        /// <summary>
        /// Goes through the Name setter, so newlines are stripped before the lookup. Loading with
        /// the update action means a later Update saves changes to this row.
        /// </summary>
        public bool Get(string pName, OA_BusinessObject.DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            Name = pName;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update
                            , false
                            , pIgnoreError);
        }
        #endregion Get

        #region Get by ID value
        /// <summary>
        /// Same behaviour as GetByID: load by key with the update action.
        /// </summary>
        public bool Get(int pID, OA_BusinessObject.DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update
                            , true
                            , pIgnoreError);
        }
        #endregion Get by ID value

        #region GetByID
        public bool GetByID(int pID, OA_BusinessObject.DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update
                            , true
                            , pIgnoreError);
        }
        #endregion GetByID

        #region GetProperties
        /// <summary>
        /// Shared loader for Get, GetByID and Delete. It clears the non-key fields, checks read
        /// permission, reads by key or name, and copies the first row into the fields.
        /// </summary>
        private Boolean GetProperties(ActionTypeENUM pUpdateAction, Boolean GetValueByID, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;

            // Keeps the value being searched on: a lookup by ID keeps _ID and clears Name, and a
            // lookup by name keeps Name and zeroes _ID.
            ClearPublicVariables(GetValueByID);

            // Permissions
            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
            {
                // Returns false without logging anything here when the table is not readable.
                return false;
            }

            //---------------------------------------- GET DATA ----------------------------------------
            MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new System.Data.DataTable[1];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            if (GetValueByID == true)
            {
                // For example, _ID 42 gives "WHERE OA_CityID = 42".
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                // Single quotes are doubled inside an N'' Unicode literal, e.g. Name O'Hara gives
                // WHERE [Name]=N'O''Hara'.
                MySaveDataToDatabase[0].WHERE_String = "WHERE [Name]=N'" + MyDORVOTRO_Tools.GetStringValue(Name).Replace("'", "''") +"'";
            }
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            if (
                MyDORVOTRO_Tools.ReadDataFromDatabase(1
                                , MySaveDataToDatabase
                                , WorkingDataTable
                                , ActiveDatabase.DBCeConnection
                                , ActiveDatabase.oCeTrans
                                , ActiveDatabase.DBConnection
                                , ActiveDatabase.oTrans
                                , ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }
            DataTable_ = WorkingDataTable[0];

            // For update or delete, no row means not found. The error is logged only when
            // pIgnoreError is false, so with the default the caller just gets false.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (pIgnoreError == false)
                {
                    // The error detail shows the lookup that found nothing, e.g. "OA_CityID = 42"
                    // for a lookup by key.
                    ActiveDatabase.ErrorAdd(51051, "", (GetValueByID == true ? IDFieldName + " = " + _ID : "[Name]='" + MyDORVOTRO_Tools.GetStringValue(Name)), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                }
                return false;
            }
            // Only Rows[0] is used, so if several rows share a name, the first one returned wins.
            if (DataTable_.Rows.Count > 0)
            {
                // The key is read back from the row, so a lookup by name ends with _ID set for the
                // Update or Delete that follows.
                _ID = MyDORVOTRO_Tools.GetIntValue((DataTable_.Rows[0][IDFieldName]).ToString().Trim());
                Name = DataTable_.Rows[0]["Name"].ToString().Trim();

                OA_CountryID = MyDORVOTRO_Tools.GetIntValue((DataTable_.Rows[0]["OA_CountryID"]).ToString().Trim());
                // The country name is fetched with a separate query keyed on the row's
                // OA_CountryID.
                _CountryName = MyDORVOTRO_Tools.GetValue("Name", "OA_Country", "OA_CountryID=" + OA_CountryID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }

            return true;
        }
        #endregion GetProperties

        #region AddNew
        /// <summary>
        /// Starts a new record: after this, Update inserts instead of updating.
        /// </summary>
        public bool AddNew(OA_BusinessObject.DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            // Passing true makes ClearPublicVariables clear Name; _ID is zeroed right after in any
            // case.
            return PrepareNewProperties(true);
        }
        #endregion AddNew

        #region ClearPublicVariables
        private void ClearPublicVariables(Boolean GetValueByID)
        {
            if (GetValueByID == true)
            {
                Name = "";
            }
            else
            {
                _ID = 0;
            }
            OA_CountryID = 0;
            _CountryName = "";
        }
        #endregion ClearPublicVariables
         
        #region PrepareNewProperties
        /// <summary>
        /// Sets the insert action, clears every field and reads TableName with a key of 0 to get
        /// the table's columns into DataTable_ for the new record.
        /// </summary>
        private Boolean PrepareNewProperties(Boolean GetByID)
        {
            UpdateAction = ActionTypeENUM.ActionType_Insert;

            ClearPublicVariables(GetByID);
            // Needed because ClearPublicVariables(true) keeps _ID; with 0, the duplicate check in
            // CheckProperties excludes nothing real.
            _ID = 0;
            
            //---------------------------------------- GET SCHEMA OF TABLE ----------------------------------------
            MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new System.Data.DataTable[1];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            if (
                MyDORVOTRO_Tools.ReadDataFromDatabase(0
                            , MySaveDataToDatabase
                            , WorkingDataTable
                            , ActiveDatabase.DBCeConnection
                            , ActiveDatabase.oCeTrans
                            , ActiveDatabase.DBConnection
                            , ActiveDatabase.oTrans
                            , ActiveDatabase.CommandTimeout
                            ) == false)
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor");
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            

            return true;
        }
        #endregion PrepareNewProperties

        #region SetProperties
        /// <summary>
        /// Copies the public fields into Rows[0] of DataTable_, so the row the save reads matches
        /// what the caller set.
        /// </summary>
        private void SetProperties()
        {
            DataTable_.Rows[0]["Name"] = Name;
            // For example, OA_CountryID 5 stores 5, while 0 or a negative value stores NULL.
            if (OA_CountryID > 0)
            {
                DataTable_.Rows[0]["OA_CountryID"] = OA_CountryID;
            }
            else
            {
                DataTable_.Rows[0]["OA_CountryID"] = DBNull.Value;
            }
        }
        #endregion SetProperties

        #region Update
        /// <summary>
        /// Properties are copied first so IsActionEnable sees the new values in DataTable_; then
        /// permission, then validation, then a transaction around the save.
        /// </summary>
        public bool Update()
        {
            SetProperties();

            // Permissions
            if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false)
            {
                return false;
            }

            // Fails if any error is already recorded on ActiveDatabase, for example one logged by
            // the CountryName setter, or if another row has the same name.
            if (CheckProperties(UpdateAction) == false)
            {
                return false;
            }

            // SQL transaction command
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // GetHashCode on an enum returns its underlying integer, so the helper receives the
            // action as a number; _ID goes by ref so the helper can change it.
            Boolean SaveOK = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode()
                                 , ref _ID
                                 , -1
                                 , "Name"
                                 , MySaveDataToDatabase
                                 , WorkingDataTable
                                 , ActiveDatabase.DBCeConnection
                                 , ActiveDatabase.oCeTrans
                                 , ActiveDatabase.DBConnection
                                 , ActiveDatabase.oTrans
                                 , ActiveDatabase.CommandTimeout
                                 , ActiveDatabase.MakeActionLog
                                 , ActiveDatabase.OA_UsersID
                                 , this.GetType().Name);
            if (SaveOK == false)
            {
                // The transaction is rolled back before the error is logged, and the message is
                // prefixed with the record's key and name from RecordVisualizer.
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "MelroRo");
                return false;
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // _ID is taken again from the saved row, so after an insert it holds the key the row
            // ended up with.
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return true;
        }
        #endregion Update

        #region Delete
        /// <summary>
        /// Loads by name with the delete action first; if no row is found, nothing reaches the
        /// permission check or the save.
        /// </summary>
        public bool Delete(string pName, OA_BusinessObject.DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            Name = pName;
            ActiveDatabase = pActiveDataBase;
            if (GetProperties(ActionTypeENUM.ActionType_Delete
                            , false
                            , pIgnoreError) == false)
            {
                return false;
            }
            return RealDelete();
        }

        /// <summary>
        /// Same as the name overload, but looks the row up by key.
        /// </summary>
        public bool Delete(int pID, OA_BusinessObject.DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (GetProperties(ActionTypeENUM.ActionType_Delete
                            , true
                            , pIgnoreError) == false)
            {
                return false;
            }
            return RealDelete();
        }

        #endregion Delete

        #region RealDelete
        /// <summary>
        /// Same transaction pattern as Update, but with no SetProperties or CheckProperties step,
        /// so errors already recorded on ActiveDatabase do not block a delete.
        /// </summary>
        bool RealDelete()
        {
            UpdateAction = ActionTypeENUM.ActionType_Delete;

            // Permissions
            if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false)
            {
                return false;
            }

            // SQL transaction command
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            Boolean SaveOK = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode()
                                 , ref _ID
                                 , -1
                                 , "Name"
                                 , MySaveDataToDatabase
                                 , WorkingDataTable
                                 , ActiveDatabase.DBCeConnection
                                 , ActiveDatabase.oCeTrans
                                 , ActiveDatabase.DBConnection
                                 , ActiveDatabase.oTrans
                                 , ActiveDatabase.CommandTimeout
                                 , ActiveDatabase.MakeActionLog
                                 , ActiveDatabase.OA_UsersID
                                 , this.GetType().Name);
            if (SaveOK == false)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "RealDelete", "MelroRo");
                return false;
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return true;
        }
        #endregion RealDelete

        #region RecordVisualizer
        /// <summary>
        /// For example, _ID 42 and Name Rome give "OA_CityID=42 [Rome]\n".
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + " [" + Name + "]" + "\n";
        }
        #endregion RecordVisualizer

        #region CheckProperties
        /// <summary>
        /// The UpdateAction parameter hides the field of the same name; Update passes the field's
        /// value.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // check errors
            if (ActiveDatabase.IsError())
            {
                return false;
            }

            // The duplicate-name rule applies to inserts and updates only.
            if (UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                // Looks for another row with the same name and a different key. For example,
                // renaming city 7 to Rome while city 3 is named Rome returns "3"; for a new
                // record, ID is 0, so any existing Rome matches.
                string A = MyDORVOTRO_Tools.GetValue("SELECT [OA_CityID] "
                                               + "FROM [OA_City] "
                                               + "WHERE [Name]=N'" + Name.Replace("'", "''") + "'"
                                               + " AND " + IDFieldName + "<>" + ID.ToString()
                            , ActiveDatabase.DBCeConnection
                            , ActiveDatabase.DBConnection
                            , ActiveDatabase.CommandTimeout
                            , ActiveDatabase.oCeTrans
                            , ActiveDatabase.oTrans);
                // An empty string means no other row has this name.
                if (A != "")
                {
                    // The detail names the clashing name and the key of the row that already holds
                    // it.
                    ActiveDatabase.ErrorAdd(51243, "", "<T>Name</T> [" + Name + "]"
                                                    + "\nOA_CityID [" + A + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor");
                    return false;
                }
            }

            return true;
        }
        #endregion CheckProperties

        /// <summary>
        /// Read-only; only the loads, AddNew and Update change it.
        /// </summary>
        public int ID
        {
            get
            {
                return _ID;
            }
        }

        /// <summary>
        /// The setter resolves a country name to OA_CountryID; it never writes _CountryName, so the
        /// getter still returns the name from the last load.
        /// </summary>
        public string CountryName
        {
            set
            {
                // Reset first, so a blank or unknown name leaves the record with no country.
                OA_CountryID = 0;
                // A blank value clears the country without logging an error; a null value throws,
                // because Trim is called on it.
                if (value.Trim() == "")
                {
                    return;
                }

                string CurrectyIDValue;
                CurrectyIDValue = MyDORVOTRO_Tools.GetValue("OA_CountryID", "OA_Country", "Name = N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (CurrectyIDValue == "")
                {
                    // The logged error also makes the next Update fail in CheckProperties, because
                    // that checks ActiveDatabase.IsError first.
                    ActiveDatabase.ErrorAdd(51212, "", "[" + value.Trim() + "] <T>Record is not in table.</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetEntryOA_StockUnitsID", "JaldaDor");
                    return;
                }
                else
                {
                    // The lookup returns text, which GetIntValue turns into the key stored in
                    // OA_CountryID.
                    OA_CountryID = MyDORVOTRO_Tools.GetIntValue(CurrectyIDValue);
                }
            }
            get
            {
                return _CountryName;
            }
        }
    }
}
