/*
 * Maps one table of banks (an ID, a Code and a Name) onto an object that reads, inserts, updates
 * and deletes rows through ORIS_Tools against whichever DataBase the caller passes in. List reads
 * go through ViewName with the view permission folded into the WHERE clause, while single-row work
 * goes through TableName. Each Get, Delete or AddNew stores the DataBase in ActiveDatabase and
 * fills DataTable_ and the single-row arrays, which Update and RealDelete then rely on, so Update
 * must follow one of them. Writes run inside a transaction opened and closed through ORIS_Tools,
 * and failures are logged with ActiveDatabase.ErrorAdd and reported as a false return.
 */
using System;
using System.Data;
using System.Reflection;
using GalmeBex;
using System.IO;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

namespace OA_BusinessObject
{
    [ComVisible(true)]
    public class Banks : IDisposable
    {
        #region Variables        
        /// <summary>
        /// Shared helper for every read, save and transaction call; its ErrorNumber,
        /// ErrorDescription and ErrorCommand are read right after a failed call to build the logged
        /// error.
        /// </summary>
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Set by ListFillData, Get, GetByID, AddNew and Delete; every other member reads it, so
        /// calling ListRefresh or Update before one of those throws on a null reference.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Holds the single row loaded by GetProperties or the structure read by
        /// PrepareNewProperties; SetProperties writes into Rows[0] and Update reads the key back
        /// from it.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();

        // Constant declarations section
        public string ViewName = "ViewOA_Banks";
        /// <summary>
        /// Single-row reads and saves use the table, while list reads and permission checks use
        /// ViewName.
        /// </summary>
        public string TableName = "OA_Banks";
        public string IDFieldName = "OA_BanksID";
        public ActionTypeENUM UpdateAction;

        // File-scope variables section
        int _ID;
        private string _Code;
        public string Name;

        /// <summary>
        /// One-element request and result arrays for list reads, kept apart from
        /// MySaveDataToDatabase and WorkingDataTable so a list refresh does not replace the record
        /// being edited.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Both adapters are passed by ref only to the list read, so ORIS_Tools can create or reuse
        /// them across ListRefresh calls.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        /// <summary>
        /// Passed by ref to DB_BeginTransaction and then handed to the matching commit or rollback,
        /// so all three calls must see the same value.
        /// </summary>
        private bool IsExternalDBTransaction = false;
        #endregion

        #region  Dispose
        /// <summary>
        /// Releases the tables and the helper; the object must not be used afterwards because
        /// MyORIS_Tools has been disposed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // Called with false nothing is released, since only managed objects are held here.
            if (disposing)
            {
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTable_ = null;
                DataTableForCheckProps = null;
                MyORIS_Tools.Dispose();
            }
        }
        #endregion Dispose

        #region Public methods
        #region Code
        public string Code
        {
            get
            {
                return _Code;
            }
            set
            {
                // Line breaks are stripped on every assignment, including the ones from
                // GetProperties and the overloads taking pCode, so "B01" followed by a newline is
                // stored as "B01"; a null value throws.
                _Code = value.Replace(Environment.NewLine, "");
            }
        }
        #endregion Code
        #region PagingInfo
        /// <summary>
        /// Both paging properties read the first list request, so they are only valid after
        /// ListFillData; before it the array is null and the getter throws.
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
        #endregion PagingInfo
        #region Getting data

        /// <summary>
        /// Convenience wrapper that returns the list table directly and drops the success flag from
        /// ListFillData.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "",
                                                        string SORT_String = "", int PageNumber = 0)
        {
            DataTable oDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref oDataTable,
                            SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return oDataTable;
        }

        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "",
                                         string SORT_String = "", int PageNumber = 0)
        {
            // The list request is rebuilt on each call, so paging and TOP settings from an earlier
            // call do not carry over.
            ActiveDatabase = pActiveDataBase;

            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount; ;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            // The WHERE_String set above is replaced inside ListRefresh, which passes
            // Filter_String on to the permission lookup.
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        /// <summary>
        /// Re-reads the list using the request ListFillData built, changing only sort and filter,
        /// so it must not be called first.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {

            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                // "1=2" matches no row, so a user without read rights gets an empty result instead
                // of an error.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // The caller's filter is not used directly; GetViewPermission builds the final
                // condition from the view, the filter and -1.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                                ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                                ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.MSSQLProductVersion))
            {
                // The failure is logged first, then a second read with a condition no row meets
                // and no ORDER BY is made, so a bad filter or sort text is not sent again.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
                                            MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                            GetType().Name, "ListRefresh", "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                                ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                                ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.MSSQLProductVersion);
                // Any exception from this assignment is swallowed; the method returns false
                // whether or not a table was handed back.
                try { ListDataTable = WorkingDataTableForList[0]; }
                catch { }

                return false;
            }
            ListDataTable = WorkingDataTableForList[0];
            return true;
        }

        /// <summary>
        /// The ActiveDatabase and ViewName parameters hide the fields of the same name, so this
        /// uses the database and view passed in; the key column comes from the IDFieldName field.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values,
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        #endregion

        #region Getting one row
        public bool Get(string pCode, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Going through the Code setter strips line breaks before the value is used in the
            // WHERE clause.
            Code = pCode;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, false, pIgnoreError);
        }
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        /// <summary>
        /// Identical in effect to Get(int, ...).
        /// </summary>
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        public int ID { get { return _ID; } }
        /// <summary>
        /// Loads one row into DataTable_ and the public fields, keyed by _ID when GetValueByID is
        /// true and by Code otherwise; returns false when the table is not readable, the read fails
        /// or no row is found.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;
            // Clears whichever of Code or _ID is not the lookup key, so the key set by the caller
            // survives the reset.
            ClearPublicVariables(GetValueByID);

            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                // Returns without logging anything, unlike the other failure paths here.
                return false;
            }

            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            if (GetValueByID)
            {
                // For _ID 7 this yields "WHERE OA_BanksID = 7".
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID; ;
            }
            else
            {
                // Quotes are doubled before being placed in an N'' literal, so the code O'Neil
                // becomes WHERE [Code]=N'O''Neil'.
                MySaveDataToDatabase[0].WHERE_String = "WHERE [Code]=N'" + MyORIS_Tools.GetStringValue(Code).Replace("'", "''") + "'";
            }
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            if (!MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Get, MySaveDataToDatabase, WorkingDataTable,
                                                ActiveDatabase.DBCeConnection,
                                            ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
                                            MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                                GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            // A missing row is an error for updates and deletes; it is logged with 51051 and the
            // search key only when pIgnoreError is false, but false is returned either way.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051, "",
                       GetValueByID ? IDFieldName + " = " + _ID : "Code=" + MyORIS_Tools.GetStringValue(Code),
                         "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                         GetType().Name, "GetProperties", "JaldaDor", 0);
                }
                return false;
            }

            if (DataTable_.Rows.Count > 0)
            {
                // Only the first row is used, so a Code shared by several rows loads whichever the
                // read returned first; the Code setter again strips line breaks.
                _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                Name = DataTable_.Rows[0]["Name"].ToString().Trim();
                Code = DataTable_.Rows[0]["Code"].ToString().Trim();
            }
            return true;
        }
        #endregion Getting one row
        #region Adding one record
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            // Passing true clears Code and Name but leaves _ID holding whatever it had before.
            return PrepareNewProperties(true);
        }
        #endregion Adding one record
        #region Updating
        /// <summary>
        /// Resets the editable fields before a load; the flag says which key the caller already set
        /// and so must be kept.
        /// </summary>
        private void ClearPublicVariables(bool GetValueByID)
        {
            if (GetValueByID)
            {
                Code = "";
            }
            else
            {
                _ID = 0;
            }
            Name = "";
        }

        /// <summary>
        /// Puts the object in insert mode and reads the table with a key of 0 into DataTable_,
        /// which Update later writes into.
        /// </summary>
        private bool PrepareNewProperties(bool GetByID)
        {
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables(GetByID);

            #region Get table structure
            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            if (!MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Insert,
                                             MySaveDataToDatabase, WorkingDataTable,
                                                ActiveDatabase.DBCeConnection,
                                                ActiveDatabase.oCeTrans,
                                                ActiveDatabase.DBConnection,
                                                ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
                                            MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                                Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                                GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            #endregion Get table structure
            return true;
        }
        /// <summary>
        /// Copies the public fields into the loaded row; it expects DataTable_ to hold at least one
        /// row, and with none Rows[0] throws.
        /// </summary>
        private void SetProperties()
        {

            DataTable_.Rows[0]["Name"] = Name;
            DataTable_.Rows[0]["Code"] = Code;

        }
        /// <summary>
        /// Saves the current fields as an insert or update depending on the UpdateAction left by
        /// Get or AddNew.
        /// </summary>
        public bool Update()
        {
            // The fields go into the row before the permission check, so IsActionEnable sees the
            // row as it will be saved; it may also fill PermissionWHERE_String.
            SetProperties();
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }
            // Checks run after the permission test and before the transaction opens, so a rejected
            // record never starts a transaction.
            if (!CheckProperties(UpdateAction)) return false;            
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                                             ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                             ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // _ID is passed by ref, so the save can change it.
            bool Result = MyORIS_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1, "Code", MySaveDataToDatabase, WorkingDataTable,
                                        ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                        ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                        ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            if (!Result)
            {
                // The rollback comes before ErrorAdd, and RecordVisualizer prefixes the key and
                // code to the helper's message.
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!",
                    RecordVisualizer() + MyORIS_Tools.ErrorDescription,
                                            MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                                Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                                GetType().Name, "DBUpdateAction", "MelroRo", 0);
                return false;
            }
            
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            // After the commit the key is read back from the row, so whatever value the save left
            // there becomes ID.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            return true;
        }
        #endregion Updating
        #region Delete

        /// <summary>
        /// Loads the row by code in delete mode, so the permission check in RealDelete sees the
        /// stored values; if nothing is found, nothing is deleted.
        /// </summary>
        public bool Delete(string pCode, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            Code = pCode;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, false, pIgnoreError))
            {
                return false;
            }
            return RealDelete();
        }
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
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
        /// Runs the same permission, transaction and save sequence as Update with the delete
        /// action, but skips SetProperties and CheckProperties; it relies on GetProperties having
        /// just filled DataTable_ and MySaveDataToDatabase.
        /// </summary>
        private bool RealDelete()
        {
            UpdateAction = ActionTypeENUM.ActionType_Delete;

            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                                             ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                             ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            bool Result = MyORIS_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1, "Code", MySaveDataToDatabase, WorkingDataTable,
                                        ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                        ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                        ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            if (!Result)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!",
                    RecordVisualizer() + MyORIS_Tools.ErrorDescription,
                                            MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                                Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                                GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }

            // _ID is not reset after a delete, so ID still returns the removed key.
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }
        #endregion Delete
        /// <summary>
        /// Builds the prefix for logged save errors; for key 7 and code B01 it returns
        /// "OA_BanksID=7 [B01]" followed by a newline.
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + " [" + _Code + "]" + "\n";
        }
        /// <summary>
        /// Only fails when ActiveDatabase already reports an error, so an error left over from an
        /// earlier call also blocks the save.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            #region Simple checks
            if (ActiveDatabase.IsError()) return false;
            #endregion Simple checks
           
            return true;
        }
        #endregion Public methods
    }
}
