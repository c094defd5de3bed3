/*
 * Reads, lists, creates, updates and deletes OA_Comments records, keeping one record's ID and
 * Comment text in fields between calls. ListFillData limits list rows to the current user, and
 * ListRefresh adds view permissions and reads the page. Get, GetByID or Delete load a single
 * record into DataTable_ through GetProperties, while AddNew prepares a new one. Update then
 * writes Comment and the current user into the first row of DataTable_ and saves it inside a
 * transaction. The UpdateAction those loaders set decides whether Update inserts or updates.
 */
using System;
using System.IO;
using System.Reflection;
using GalmeBex;

namespace OA_BusinessObject
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class Comments : IDisposable
    {
        private ORIS_Tools
            MyORIS_Tools = new ORIS_Tools();

        private DataBase ActiveDatabase;

        /// <summary>
        /// Set by GetProperties, PrepareNewProperties and Delete. Update and Delete pass it to the
        /// permission check and the save.
        /// </summary>
        public ActionTypeENUM UpdateAction;

        /// <summary>
        /// Key of the current record. Callers of GetProperties set it before the read, and it is
        /// reset to 0 only for an insert.
        /// </summary>
        private int
            _ID;

        public string
            Comment;

        private System.Data.DataTable
            DataTable_ = new System.Data.DataTable();

        private System.Data.DataTable
            DataTableForCheckProps = new System.Data.DataTable();

        public string 
            ViewName = "ViewOA_Comments";

        public string 
            TableName = "OA_Comments";

        public string 
            IDFieldName = "OA_CommentsID";

        private ORIS_Tools.SaveDataToDatabasestruct[] 
            MySaveDataToDatabaseForList;

        private System.Data.DataTable[] 
            WorkingDataTableForList;

        private System.Data.SqlClient.SqlDataAdapter 
            DBSqlDataAdapter;

        private System.Data.SqlServerCe.SqlCeDataAdapter 
            DBCeSqlCeDataAdapter;

        /// <summary>
        /// The single-record slot, filled by GetProperties or PrepareNewProperties. Update and
        /// Delete pass its PermissionWHERE_String by ref to IsActionEnable.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] 
            MySaveDataToDatabase;

        private System.Data.DataTable[] 
            WorkingDataTable;

        /// <summary>
        /// Filled by DB_BeginTransaction and passed to the matching commit or rollback.
        /// </summary>
        private bool IsExternalDBTransaction;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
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
        /// Paging of the last list read. It needs ListFillData to have run first, because the array
        /// is unset before that.
        /// </summary>
        public int PageCount
        {
            get
            {
                return MySaveDataToDatabaseForList.Length > 0 ? MySaveDataToDatabaseForList[0].PageCount : 0;
            }
        }

        public int RowCount
        {
            get
            {
                return MySaveDataToDatabaseForList.Length > 0 ? MySaveDataToDatabaseForList[0].RowCount : 0;
            }
        }

        /// <summary>
        /// Returns a new table filled by ListFillData and drops its bool result. After a failed
        /// read the table is whatever the always-false retry in ListRefresh returned.
        /// </summary>
        public System.Data.DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            System.Data.DataTable ListDataTable = new System.Data.DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return ListDataTable;
        }

        public bool ListFillData(DataBase pActiveDatabase, ref System.Data.DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDatabase;

            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new System.Data.DataTable[1];

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            // A non-blank Filter_String is joined with AND to the owner condition. Example: filter
            // [Comment] <> '' with user 7 gives [Comment] <> '' AND [OA_UsersID] = 7.
            MySaveDataToDatabaseForList[0].WHERE_String = (Filter_String.Trim() == "" ? "" : Filter_String.Trim() + " AND ") +
            "[OA_UsersID] = " + pActiveDatabase.OA_UsersID;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            // ListRefresh builds on the WHERE_String set here, so ListFillData must run before any
            // ListRefresh.
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        public bool ListRefresh(ref System.Data.DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            // An unreadable table gets an always-false filter, so no rows are returned. Otherwise
            // the view's permission filter is combined with the filter already in the slot.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            else
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, MySaveDataToDatabaseForList[0].WHERE_String, -1);
            
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection,
                ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!",
                MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                GetType().Name, "ListRefresh", "JaldaDor");

                // After a failed read the slot gets an always-false filter with no ordering and is
                // read again, so the caller can still receive a table without rows. The slot keeps
                // this filter, so later ListRefresh calls combine the permission filter with it.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";

                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection,
                    ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                    ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);

                // The second read's result is not checked. Any exception from the assignment is
                // swallowed, and false is returned either way.
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }

                catch
                { }

                return false;
            }

            ListDataTable = WorkingDataTableForList[0];
            return true;
        }

        /// <summary>
        /// Refreshes the row of ListDataTable whose key equals ID_Values. It reads from the view
        /// named by the ViewName argument, matches on the class's IDFieldName and uses the
        /// connections of the ActiveDatabase argument.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase,System.Data.DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, 
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout); 
        }

        public int ID
        {
            get { return _ID; }
        }

        /// <summary>
        /// Loads record pID for updating, exactly as GetByID does. Returns false if the table is
        /// unreadable, the read fails or the record is missing.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
        }

        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
        }

        /// <summary>
        /// _ID must be set before this runs, because ClearPublicVariables keeps it for update and
        /// delete and the WHERE clause uses it. An unreadable table returns false without logging
        /// anything.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;

            ClearPublicVariables();

            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
                return false;

            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new System.Data.DataTable[1];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection,
                                                    ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!",
                    MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            DataTable_ = WorkingDataTable[0];

            // A missing record is logged as error 51051 only when pIgnoreError is false. The
            // method returns false either way.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError)
                    ActiveDatabase.ErrorAdd(51051, "",
                    IDFieldName + " = " + _ID, "",
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "GetProperties", "JaldaDor");

                return false;
            }

            // The key and the Comment are read back from the first row, both trimmed.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
            Comment = DataTable_.Rows[0]["Comment"].ToString().Trim();

            return true;
        }

        /// <summary>
        /// Prepares an insert: UpdateAction becomes Insert, _ID becomes 0 and Comment becomes
        /// empty. DataTable_ then holds the result read for key 0, which Update fills in.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties(true);
        }

        /// <summary>
        /// Comment is always emptied, but _ID only for an insert, because update and delete read by
        /// the _ID set beforehand.
        /// </summary>
        private void ClearPublicVariables()
        {
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
                _ID = 0;

            Comment = "";
        }

        private bool PrepareNewProperties(bool GetAccountInfoByID)
        {
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables();

            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new System.Data.DataTable[1];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            // Reads key 0 with read mode 0, not the mode 1 used by GetProperties. The result
            // becomes DataTable_ for the new record.
            if (!MyORIS_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection,
                                                    ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!",
                    MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "PrepareNewProperties", "JaldaDor");
                return false;
            }

            DataTable_ = WorkingDataTable[0];
            return true;
        }

        /// <summary>
        /// Writes the public Comment and the current user into the first row of DataTable_, so a
        /// saved record belongs to the user who saves it. That row must already exist.
        /// </summary>
        private void SetProperties()
        {
            DataTable_.Rows[0]["Comment"] = Comment;
            DataTable_.Rows[0]["OA_UsersID"] = ActiveDatabase.OA_UsersID;
        }

        /// <summary>
        /// Update properties
        /// </summary>
        public bool Update()
        {
            // Needs Get, GetByID or AddNew first, because SetProperties and the save use
            // DataTable_, MySaveDataToDatabase and UpdateAction from those calls.
            SetProperties();

            // The permission check sees the row with its new values and receives the slot's
            // PermissionWHERE_String by ref before the save.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            // CheckProperties fails whenever ActiveDatabase already holds an error, so any earlier
            // error also blocks the save.
            if (!CheckProperties(UpdateAction))
                return false;

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, 
                                                ActiveDatabase.DBCeConnection, 
                                                ActiveDatabase.DBConnection, 
                                                ref  ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // The enum's GetHashCode supplies its underlying number as the action code, and _ID is
            // passed to the save by ref.
            if (!MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Comment",
                MySaveDataToDatabase, WorkingDataTable, 
                                                            ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, 
                                                            ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, 
                                                            ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name))
            {
                // On failure the transaction is rolled back, and the logged text starts with
                // RecordVisualizer's output, e.g. OA_CommentsID=12 and a line break before the
                // helper's description.
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo");
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // _ID is read back from the saved row, so after an insert it holds the key the row has
            // once saved.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return true;
        }

        /// <summary>
        /// Visualize Action
        /// </summary>
        private String RecordVisualizer()
        {
            return this.IDFieldName + "=" + _ID.ToString() + "\n";
        }

        /// <summary>
        /// Loads record pID with the Delete action, which keeps _ID and fails if the record is
        /// missing. It then checks the delete permission and saves the delete in a transaction;
        /// unlike Update, it does not call CheckProperties.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            if (!GetProperties(ActionTypeENUM.ActionType_Delete, pIgnoreError))
                return false;

            UpdateAction = ActionTypeENUM.ActionType_Delete;

            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                                                ActiveDatabase.DBCeConnection,
                                                ActiveDatabase.DBConnection,
                                                ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            if (!MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Comment",
                MySaveDataToDatabase, WorkingDataTable,
                                                            ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                                            ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                                            ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name))
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo");
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return true;
        }

        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Returns false while ActiveDatabase reports an error, and true otherwise.
            if (ActiveDatabase.IsError())
                return false;

            return true;
        }
    }
}
