/*
 * Reads, creates, edits and deletes one task row of OA_Diary and the marked-day rows of
 * OA_DiaryDedicatedDays through the ORIS_Tools helper, against the SQL Server CE or SQL Server
 * connection and transaction that the supplied DataBase holds. Get or AddNew loads a row into
 * DataTable_ and the public fields. The caller edits those fields, and Update writes them back
 * into the row, checks permission and saves inside a transaction. Delete loads the row with the
 * delete action and saves it the same way. The dedicated-day methods follow the same path through
 * their own DD fields, and ListFillData and ListRefresh fill a caller's table from the view under
 * the user's view permission.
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
    /// <summary>
    /// The user's tasks (OA_Diary) and the days marked in the diary calendar (OA_DiaryDedicatedDays).
    /// </summary>
    [ComVisible(true)]
    public class Diary : IDisposable
    {
        #region Variables
        /// <summary>
        /// One helper serves every call on this object, and its ErrorNumber, ErrorDescription and
        /// ErrorCommand are read straight after a failed call, so they describe the last helper
        /// call made.
        /// </summary>
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Every public method that takes pActiveDataBase sets this field. Update, ListRefresh,
        /// ListSynchronizeOneRecord and Update_DiaryDedicatedDays use whichever database was set
        /// last, so one of the setting methods must run first.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Holds the task row loaded by GetProperties, or the table AddNew reads for an insert.
        /// SetProperties and Update read and write Rows[0] of it.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        /// <summary>
        /// The dedicated-day counterpart of DataTable_, filled by GetDiaryDedicatedDaysProperties
        /// and written at Rows[0] by Update_DiaryDedicatedDays.
        /// </summary>
        private DataTable DataTableDD_ = new DataTable();
        /// <summary>
        /// Replaced as a whole by Get_DiaryDedicatedDays on a successful read.
        /// </summary>
        public DataTable DiaryDedicatedDaysDataTable = new DataTable();

        /// <summary>
        /// Reads of lists and permission checks go through the view, while row reads and saves go
        /// through the table named below.
        /// </summary>
        public string ViewName = "ViewOA_Diary";
        public string TableName = "OA_Diary";
        public string IDFieldName = "OA_DiaryID";
        public string DiaryDedicatedDaysTableName = "OA_DiaryDedicatedDays";
        public string DiaryDedicatedDaysIDFieldName = "OA_DiaryDedicatedDaysID";
        /// <summary>
        /// Set by GetProperties (update or delete) or AddNew (insert). Update passes it on to the
        /// permission check and the save, so the same Update call inserts after AddNew and updates
        /// after Get.
        /// </summary>
        public ActionTypeENUM UpdateAction;
        /// <summary>
        /// Set by GetDiaryDedicatedDaysProperties and used by SaveDiaryDedicatedDays for both the
        /// permission check and the save.
        /// </summary>
        public ActionTypeENUM UpdateActionDiaryDedicatedDays;

        /// <summary>
        /// Set from the argument of Get or Delete and reread from the row after each load or
        /// successful Update, so after an insert it holds the new key.
        /// </summary>
        int _ID;
        /// <summary>
        /// Zero for a day created by AddNew_DiaryDedicatedDays, and the argument of
        /// Delete_DiaryDedicatedDays otherwise.
        /// </summary>
        int _OA_DiaryDedicatedDaysID;
        public int OA_UsersID;
        public string Task;
        /// <summary>
        /// Maps to the table's "Date" column in both GetProperties and SetProperties.
        /// </summary>
        public DateTime DiaryDate;
        public bool Done;
        /// <summary>
        /// Only Update_DiaryDedicatedDays copies this value into the row.
        /// </summary>
        public DateTime DiaryDedicatedDaysDate;

        /// <summary>
        /// The list read state persists between ListFillData and ListRefresh, so a refresh reuses
        /// the table name, the top count and the ID field set on the first fill.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// These adapters are passed by reference only to the list read overload.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        /// <summary>
        /// The single-row read structures are reused by the save. IsActionEnable fills their
        /// PermissionWHERE_String by reference before SaveInTransaction runs.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseDD;
        private DataTable[] WorkingDataTableDD;
        /// <summary>
        /// DB_BeginTransaction sets this value by reference, and the same value is handed to the
        /// rollback or commit that follows, which pairs the three calls through this field.
        /// </summary>
        private bool IsExternalDBTransaction = false;
        #endregion

        #region  Dispose
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only the disposing path does any work: it drops the table references and disposes the
        /// helper, so tables read from the public fields afterwards are null.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                WorkingDataTableDD = null;
                DataTable_ = null;
                DataTableDD_ = null;
                DiaryDedicatedDaysDataTable = null;
                MyORIS_Tools.Dispose();
            }
        }
        #endregion Dispose

        #region Getting data
        /// <summary>
        /// Prepares a one-slot read of the view with the row limit, then delegates to ListRefresh.
        /// ListRefresh replaces the WHERE set here with its own permission-filtered condition.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount, string Filter_String,
                                         string SORT_String)
        {
            ActiveDatabase = pActiveDataBase;

            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        /// <summary>
        /// Requires an earlier ListFillData, because it writes into MySaveDataToDatabaseForList[0]
        /// and reads through ActiveDatabase, both of which ListFillData sets.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // A view the user cannot read is still queried, with "1=2", which returns no rows but
            // a table with the view's columns.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // GetViewPermission builds the WHERE condition from the caller's filter combined
                // with the permission rules for the view.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                                ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                                ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.MSSQLProductVersion))
            {
                // The failure is recorded on the DataBase with the helper's own error details
                // before any retry, because the retry may overwrite them.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
                                            MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                            GetType().Name, "ListRefresh", "JaldaDor", 0);
                // The retry uses a condition that matches no row and drops the ordering, which can
                // itself fail. Its result is not checked, so the caller can still get an empty
                // table with the right columns.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                                ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                                ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.MSSQLProductVersion);
                try { ListDataTable = WorkingDataTableForList[0]; }
                catch { }

                // Returns false even when ListDataTable now holds the empty fallback table.
                return false;
            }
            ListDataTable = WorkingDataTableForList[0];
            return true;
        }

        /// <summary>
        /// Refreshes the single row with key ID_Values in the caller's list table, reading it again
        /// through the view name passed in.
        /// </summary>
        public void ListSynchronizeOneRecord(DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values,
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        #endregion

        #region Getting one row
        /// <summary>
        /// Loads the task with key pID for editing. With pIgnoreError left true, a missing row
        /// returns false without recording an error.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
        }
        public int ID { get { return _ID; } }

        /// <summary>
        /// The fields are cleared before anything else, so on any failure they stay at 0, "",
        /// DateTime.MinValue and false.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;
            ClearPublicVariables();

            // A table the user cannot read returns false here with no error recorded by this
            // method.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }

            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // Built from the integer key, for example _ID 42 gives "WHERE OA_DiaryID = 42".
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            // The read always uses the get action code, even though UpdateAction may be update or
            // delete.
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
            // No matching row counts as failure, and error 51051 with the key is recorded only
            // when the caller asked not to ignore it.
            if (DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID,
                         "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                         GetType().Name, "GetProperties", "JaldaDor", 0);
                }
                return false;
            }

            // The key is taken back from the row, trimmed and parsed by GetIntValue.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
            OA_UsersID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_UsersID"].ToString());
            Task = DataTable_.Rows[0]["Task"].ToString();
            DiaryDate = MyORIS_Tools.GetDateTimeValue(DataTable_.Rows[0]["Date"].ToString());
            Done = MyORIS_Tools.GetBooleanValue(DataTable_.Rows[0]["Done"].ToString());
            return true;
        }
        #endregion Getting one row

        #region Adding one record
        /// <summary>
        /// A new task belongs to the current user and falls on today until the caller sets its date.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            // A new task gets the logged-in user's ID from the DataBase and today's date as
            // defaults.
            ActiveDatabase = pActiveDataBase;
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables();
            OA_UsersID = ActiveDatabase.OA_UsersID;
            DiaryDate = DateTime.Today;

            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // Key 0 is the WHERE for the insert read. Update later writes Rows[0] of this table,
            // so it depends on this insert read leaving a row there.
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
                                                GetType().Name, "AddNew", "JaldaDor", 0);
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            return true;
        }
        #endregion Adding one record

        #region Updating
        /// <summary>
        /// Resets the editable fields to the defaults that GetProperties and AddNew start from.
        /// </summary>
        private void ClearPublicVariables()
        {
            OA_UsersID = 0;
            Task = "";
            DiaryDate = DateTime.MinValue;
            Done = false;
        }

        private void SetProperties()
        {
            // A user ID of 0 is stored as NULL rather than 0.
            if (OA_UsersID == 0)
                DataTable_.Rows[0]["OA_UsersID"] = DBNull.Value;
            else
                DataTable_.Rows[0]["OA_UsersID"] = OA_UsersID;
            DataTable_.Rows[0]["Task"] = Task;
            DataTable_.Rows[0]["Date"] = DiaryDate;
            DataTable_.Rows[0]["Done"] = Done;
        }

        /// <summary>
        /// Requires an earlier Get or AddNew, which set ActiveDatabase, DataTable_,
        /// MySaveDataToDatabase and UpdateAction.
        /// </summary>
        public bool Update()
        {
            // The fields are copied into the row first, because the permission check receives
            // DataTable_ and judges the new values.
            SetProperties();
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }
            // Any error already recorded on the DataBase, including one from an unrelated earlier
            // call, stops the save.
            if (ActiveDatabase.IsError()) return false;
            if (!SaveInTransaction(UpdateAction, ref _ID, "Task", MySaveDataToDatabase, WorkingDataTable, IDFieldName, "Update")) return false;
            // After an insert the row carries the key the database assigned, so _ID now holds it.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            return true;
        }
        #endregion Updating

        #region Delete
        /// <summary>
        /// Loading with the delete action sets UpdateAction to delete and fills the fields as a
        /// side effect. A missing row or a refused permission returns false before anything is
        /// written.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, pIgnoreError))
            {
                return false;
            }
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }
            return SaveInTransaction(UpdateAction, ref _ID, "Task", MySaveDataToDatabase, WorkingDataTable, IDFieldName, "Delete");
        }
        #endregion Delete

        // The save of a task or a dedicated day (Action says which save) in one transaction; an error is recorded under Method.
        private bool SaveInTransaction(ActionTypeENUM Action, ref int pID, string CheckFieldName, ORIS_Tools.SaveDataToDatabasestruct[] SaveStructs, DataTable[] SaveTables, string pIDFieldName, string Method)
        {
            // The transaction objects live on the DataBase and are passed by reference, so the
            // helper can open them there for the save to use.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                                             ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                             ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // The "Task" or "Date" column name is passed as CheckFieldName, and pID by reference
            // points at the caller's own key field.
            bool Result = MyORIS_Tools.SaveOneToManyDataToDatabase((int)Action, ref pID, -1, CheckFieldName, SaveStructs, SaveTables,
                                        ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                        ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                        ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (!Result)
            {
                // Rolls back before recording the error. The description is prefixed with the key,
                // for example "OA_DiaryID=42" followed by a newline and the helper's text.
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!",
                    pIDFieldName + "=" + pID.ToString() + "\n" + MyORIS_Tools.ErrorDescription,
                                            MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                                Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                                GetType().Name, Method, "JaldaDor", 0);
                return false;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

        #region Dedicated days
        /// <summary>
        /// Fills DiaryDedicatedDaysDataTable with every marked day.
        /// </summary>
        public bool Get_DiaryDedicatedDays(DataBase pActiveDataBase)
        {
            // Local arrays are used instead of the DD fields, so reading the list does not disturb
            // a dedicated day being added or deleted.
            ActiveDatabase = pActiveDataBase;
            ORIS_Tools.SaveDataToDatabasestruct[] DataStruct = new ORIS_Tools.SaveDataToDatabasestruct[1];
            DataTable[] WorkingDataTableDays = new DataTable[1];
            DataStruct[0].TableName = DiaryDedicatedDaysTableName;
            DataStruct[0].ID_FieldName = DiaryDedicatedDaysIDFieldName;
            // No WHERE condition is set, so every row of the table is read.
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, DataStruct, WorkingDataTableDays,
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                                ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
                                            MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                            GetType().Name, "Get_DiaryDedicatedDays", "JaldaDor", 0);
                return false;
            }
            DiaryDedicatedDaysDataTable = WorkingDataTableDays[0];
            return true;
        }

        /// <summary>
        /// Unlike GetProperties, the caller's action code goes straight to the read, and no
        /// readability check is made first.
        /// </summary>
        private bool GetDiaryDedicatedDaysProperties(ActionTypeENUM pUpdateAction)
        {
            UpdateActionDiaryDedicatedDays = pUpdateAction;
            MySaveDataToDatabaseDD = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableDD = new DataTable[1];
            MySaveDataToDatabaseDD[0].TableName = DiaryDedicatedDaysTableName;
            MySaveDataToDatabaseDD[0].ID_FieldName = DiaryDedicatedDaysIDFieldName;
            // For an insert the key is 0, so the condition is "WHERE OA_DiaryDedicatedDaysID = 0".
            MySaveDataToDatabaseDD[0].WHERE_String = "WHERE " + DiaryDedicatedDaysIDFieldName + " = " + _OA_DiaryDedicatedDaysID;
            // Permission for dedicated days is checked against the diary view, not a view of their
            // own.
            MySaveDataToDatabaseDD[0].ViewForPermission = ViewName;
            if (!MyORIS_Tools.ReadDataFromDatabase((int)pUpdateAction, MySaveDataToDatabaseDD, WorkingDataTableDD,
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                                ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
                                            MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                            GetType().Name, "GetDiaryDedicatedDaysProperties", "JaldaDor", 0);
                return false;
            }
            DataTableDD_ = WorkingDataTableDD[0];
            // An empty result is accepted only for an insert, and otherwise error 51051 is always
            // recorded, since there is no flag to ignore it.
            if (pUpdateAction != ActionTypeENUM.ActionType_Insert && DataTableDD_.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51051, "", DiaryDedicatedDaysIDFieldName + " = " + _OA_DiaryDedicatedDaysID, "",
                                            ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                            GetType().Name, "GetDiaryDedicatedDaysProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Prepares a new marked day for today, and Update_DiaryDedicatedDays must follow to store
        /// it.
        /// </summary>
        public bool AddNew_DiaryDedicatedDays(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            _OA_DiaryDedicatedDaysID = 0;
            DiaryDedicatedDaysDate = DateTime.Today;
            return GetDiaryDedicatedDaysProperties(ActionTypeENUM.ActionType_Insert);
        }

        /// <summary>
        /// Requires AddNew_DiaryDedicatedDays first, because it writes Rows[0] of DataTableDD_ and
        /// saves with the action and structures that method set.
        /// </summary>
        public bool Update_DiaryDedicatedDays()
        {
            DataTableDD_.Rows[0]["Date"] = DiaryDedicatedDaysDate;
            return SaveDiaryDedicatedDays("Update_DiaryDedicatedDays");
        }

        /// <summary>
        /// Loads the day with the delete action, which records 51051 if pID does not exist, then
        /// saves.
        /// </summary>
        public bool Delete_DiaryDedicatedDays(int pID, DataBase pActiveDataBase)
        {
            _OA_DiaryDedicatedDaysID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetDiaryDedicatedDaysProperties(ActionTypeENUM.ActionType_Delete))
                return false;
            return SaveDiaryDedicatedDays("Delete_DiaryDedicatedDays");
        }

        private bool SaveDiaryDedicatedDays(string MethodName)
        {
            // The permission check receives the dedicated-day table name but the diary view, and
            // on refusal returns false before a transaction is opened.
            if (!ActiveDatabase.IsActionEnable(UpdateActionDiaryDedicatedDays, ViewName, DiaryDedicatedDaysTableName, ref MySaveDataToDatabaseDD[0].PermissionWHERE_String, DataTableDD_))
                return false;
            return SaveInTransaction(UpdateActionDiaryDedicatedDays, ref _OA_DiaryDedicatedDaysID, "Date", MySaveDataToDatabaseDD, WorkingDataTableDD, DiaryDedicatedDaysIDFieldName, MethodName);
        }
        #endregion Dedicated days
    }
}
