/*
 * Loads, creates, saves and deletes single gender records and fills paged list tables from the
 * gender view. It does this by handing one-element descriptor arrays to the ORIS_Tools helper,
 * together with the connections and transactions of the supplied DataBase. Get, Delete and AddNew
 * each store that DataBase in ActiveDatabase and rebuild MySaveDataToDatabase and
 * WorkingDataTable. Update and RealDelete then act on that same state, so one of those calls must
 * come first. The list side keeps its own descriptor and table array, which PageCount and RowCount
 * read after ListFillData. Failures are logged through ActiveDatabase.ErrorAdd and reported as a
 * false return.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;

using GalmeBex;

using ORIS_Tools = GalmeBex.ORIS_Tools;
using ErrorTypeENUM = OA_BusinessObject.ErrorTypeENUM;
using ActionTypeENUM = GalmeBex.ActionTypeENUM;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM so COM clients can create and call the object.
    /// </summary>
    [ComVisible(true)]
    public class Gender : IDisposable
    {
        /// <summary>
        /// Performs every read, save and transaction step; its ErrorNumber, ErrorDescription and
        /// ErrorCommand are read right after a failed call, and Dispose disposes it.
        /// </summary>
        private GalmeBex.ORIS_Tools MyORIS_Tools = new ORIS_Tools();

        /// <summary>
        /// Assigned by each public entry that takes a DataBase; ListRefresh, Update and RealDelete
        /// use it without a check, so one of those entries must run first.
        /// </summary>
        private DataBase ActiveDatabase;

        /// <summary>
        /// Starts as Insert; GetProperties sets Update or Delete and PrepareNewProperties sets
        /// Insert again, and Update passes whatever value it holds to the permission check and the
        /// save routine.
        /// </summary>
        public ActionTypeENUM UpdateAction = ActionTypeENUM.ActionType_Insert;

        /// <summary>
        /// After a read this is the same object as WorkingDataTable[0], so SetProperties writes
        /// straight into the table the save routine receives.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();

        /// <summary>
        /// The view is used for lists and permission checks, the table for single-record reads and
        /// saves, and IDFieldName is the key column in both.
        /// </summary>
        public string ViewName = "ViewOA_Gender";
        public string TableName = "OA_Gender";
        public string IDFieldName = "OA_GenderID";

        /// <summary>
        /// Set by the key-based entries, replaced by the loaded row's key, passed by ref to the
        /// save routine and read back from the row after Update commits.
        /// </summary>
        private int _ID;
        private int _Code;
        /// <summary>
        /// Used as the lookup value for the name-based Get and Delete; SetProperties stores a blank
        /// value as DBNull.
        /// </summary>
        public string Name;

        //------------------------------------
        #region "Dispose" 
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// The adapters are passed by ref to the list read, so the same variables carry across
        /// repeated ListRefresh calls.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        /// <summary>
        /// Filled by DB_BeginTransaction through ref and handed unchanged to the matching commit or
        /// rollback call.
        /// </summary>
        private bool IsExternalDBTransaction = false;
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// No finalizer exists, so the work only happens when disposing is true: the tables are
        /// dropped and the helper is disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTable_ = null;
                DataTableForCheckProps = null;
                MyORIS_Tools.Dispose();
            }
        }
        #endregion
        //------------------------------------


        public int Code
        {
            get
            {
                return this._Code;
            }

            set
            {
                this._Code = value;
            }
        }
        #region ListDataTable

        public int PageCount
        {
            get
            {
                // ListFillData always allocates exactly one element, so after it has run this
                // branch is always taken and the figures come from what the list read left in
                // descriptor 0.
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
        /// The table is returned even when the read fails; it is then the schema-only fallback
        /// table from ListRefresh.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable MyDataTable = new DataTable();
            this.ListFillData(pActiveDataBase, ref MyDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return MyDataTable;
        }
        /// <summary>
        /// The descriptor targets the view, not the table; the WHERE set here is replaced in
        /// ListRefresh, and the paging values go to the helper as given, including the 0 defaults.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;
            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            return this.ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        /// <summary>
        /// Can be called again to re-sort or re-filter while keeping the view, top count, page
        /// number and adapters set by ListFillData.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            //If not enable/permission.
            //Zero DataTable
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                // 1=2 is never true, so the read returns the view's columns with no rows, and the
                // caller still gets a usable empty table.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // The caller's filter goes through GetViewPermission, and its return value becomes
                // the whole WHERE clause that is sent.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // Logged before the second read so the entry carries the first read's error
                // details.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                // Retries with an always-false condition and no ordering so a schema-only table
                // can still be handed back; the retry's result is not checked.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { }
                // False is returned even when the fallback table has been handed back.
                return false;
            }
            ListDataTable = WorkingDataTableForList[0];
            return true;
        }
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            // Refreshes the row with key ID_Values in ListDataTable, using the connections and
            // transactions of the DataBase argument rather than ActiveDatabase.
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        #endregion
        public bool Get(string pName, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            this.Name = pName;
            ActiveDatabase = pActiveDataBase;
            // Loading under Update means a later Update call rewrites this row; with the default
            // pIgnoreError a missing row returns false and logs nothing.
            return this.GetProperties(ActionTypeENUM.ActionType_Update, false, pIgnoreError);
        }
        //------------------------------------
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Behaves the same as GetByID.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return this.GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        //------------------------------------
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return this.GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        //------------------------------------
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;
            // Clears the fields that are not the lookup value, so _ID or Name survives the reset
            // and is used in the WHERE clause built below.
            ClearPublicVariables(GetValueByID);
            //If not enable/permission.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                // Returns without logging, after UpdateAction has been set and the fields cleared.
                return false;
            }
            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            if (GetValueByID)
            {
                // For example, _ID 5 gives WHERE OA_GenderID = 5.
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                // Single quotes are doubled and the literal carries the N prefix for Unicode; for
                // example, a Name of a'b gives WHERE [Name]=N'a''b'.
                MySaveDataToDatabase[0].WHERE_String = "WHERE [Name]=N'" + MyORIS_Tools.GetStringValue(this.Name).Replace("'", "''") + "'";
            }
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            // GetProperties is only called with Update or Delete, so this branch always
            // applies. A missing row is then a failure, and it is reported only when the caller
            // passes pIgnoreError = false.
            if (this.UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError)
                {
                    // Error 51051 carries the lookup that found no row, either the key condition
                    // or Name=value.
                    ActiveDatabase.ErrorAdd(51051, "", GetValueByID == true ? this.IDFieldName + " = " + _ID : "Name=" + MyORIS_Tools.GetStringValue(this.Name), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                }
                return false;
            }
            if (DataTable_.Rows.Count > 0)
            {
                // Taking _ID from the row means a name lookup also yields the key that Update and
                // RealDelete use; Name is trimmed and Code is parsed from its text.
                _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                this.Name = DataTable_.Rows[0]["Name"].ToString().Trim();
                this.Code = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["Code"].ToString());
            }
            return true;
        }
        //------------------------------------
        public bool AddNew(DataBase pActiveDataBase)
        {
            // Starts an insert; passing true clears Code and Name but leaves _ID until Update
            // reads the saved row's key.
            ActiveDatabase = pActiveDataBase;
            return this.PrepareNewProperties(true);
        }
        //------------------------------------
        private void ClearPublicVariables(bool GetValueByID)
        {
            // A key lookup keeps _ID and clears Code and Name; a name lookup keeps Name and clears
            // only _ID.
            if (GetValueByID)
            {
                this.Code = 0;

                this.Name = "";
            }
            else
            {
                this._ID = 0;
            }
        }
        //------------------------------------
        private bool PrepareNewProperties(bool GetByID)
        {
            // UpdateAction marks an insert, and Update later hands that value unchanged to the
            // permission check and to the save routine as the action.
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables(GetByID);
            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // Key 0 is the filter used to fetch the table for a new record.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            if (!MyORIS_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            return true;
        }
        //------------------------------------
        private void SetProperties()
        {

            // A Name that is empty or only whitespace is stored as NULL; any other value is stored
            // untrimmed, so " A " is saved as " A ".
            if (Name.Trim() == "")
            {
                DataTable_.Rows[0]["Name"] = DBNull.Value;
            }
            else
            {

                DataTable_.Rows[0]["Name"] = Name;
            }
            // Code is always written, including 0.
            DataTable_.Rows[0]["Code"] = Code;

        }
        //------------------------------------
        public bool Update()//<<-----------------------------UPDATE
        {
            // Runs before the permission check so IsActionEnable sees the row with the new values;
            // the check also fills PermissionWHERE_String in the descriptor that the save then
            // uses.
            SetProperties();
            //If not enable/permission.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }
            //Check some things.
            else if (!this.CheckProperties(UpdateAction))
            {
                return false;
            }
            else//Update
            {
                MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
                // The action reaches the helper as its enum integer value from GetHashCode; the
                // key field is passed by ref and Code is named as a column.
                bool reresult = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Code", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);
                if (!reresult)
                {
                    MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                    // RecordVisualizer prefixes the key and code; for example, _ID 7 and Code 3
                    // give "OA_GenderID=7 [3]" and a newline.
                    ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "DBUpdateAction", "MelroRo", 0);
                    return false;
                }
                MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                // Read back after commit, so ID reports whatever key the row holds after the save.
                _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            }
            return true;
        }
        //------------------------------------
        public int ID
        {
            get { return this._ID; }
        }
        //------------------------------------
        public bool Delete(string pName, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            Name = pName;
            ActiveDatabase = pActiveDataBase;
            // Loads the row under Delete first, so a missing or unreadable row stops the delete
            // before any transaction begins.
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, false, pIgnoreError))
            {
                return false;
            }
            return this.RealDelete();

        }
        //------------------------------------
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError))
            {
                return false;
            }
            return this.RealDelete();
        }
        //------------------------------------
        private bool RealDelete()
        {
            // Already set by GetProperties; RealDelete relies on the row and descriptor that call
            // loaded.
            UpdateAction = ActionTypeENUM.ActionType_Delete;
            //If not enable/permission.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // The same save routine as Update, told apart only by the action value.
            bool reresult = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Code", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);
            if (!reresult)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            // _ID is not cleared, so ID still returns the removed record's key.
            return true;
        }
        //------------------------------------
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + " [" + this.Code + "]\n";
        }
        //------------------------------------
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            //Check.
            if (ActiveDatabase.IsError())
            {
                return false;
            }
            return true;
        }
    }
}
