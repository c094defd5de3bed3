/*
 * Loads, lists, inserts, updates and deletes records of a one-field name table through ORIS_Tools,
 * keeping the DataBase passed to each entry point in a shared field. List reads go against
 * ViewName, filtered by the database's view permission. They are blanked with the always-false
 * condition 1=2 when the table is unreadable, the budget accounting license is zero, or the read
 * fails. Single-record work is stateful: Get, GetByID or AddNew must run first to fill DataTable_,
 * UpdateAction and the save descriptors that Update then uses. Update and Delete check permission
 * and license, then save inside a transaction begun, committed or rolled back through ORIS_Tools,
 * reporting failure by recording an error on the DataBase and returning false.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Reflection;
using System.IO;
using GalmeBex;

namespace OA_BusinessObject
{
    [ComVisible(true)]
    public class SourceOfFinancing : IDisposable
    {
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();

        /// <summary>
        /// Holds the record loaded by GetProperties or PrepareNewProperties; SetProperties and
        /// Update read and write its first row.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();
        private DataBase ActiveDatabase;

        /// <summary>
        /// Set by Get, AddNew or Delete and read by Update, so it decides whether Update inserts,
        /// updates or deletes.
        /// </summary>
        public ActionTypeENUM UpdateAction;

        private int _ID;
        private string _Name;

        #region IDisposable implementation

        /// <summary>
        /// Releases references to the working tables and disposes the ORIS_Tools helper; the
        /// DataBase passed in is left to its owner.
        /// </summary>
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
        #endregion

        /// <summary>
        /// List reads query the view, while single-record reads and saves use the table and pass
        /// the view only for permission checks.
        /// </summary>
        public string ViewName = "ViewOA_SourceOfFinancing";
        public string TableName = "OA_SourceOfFinancing";
        public string IDFieldName = "OA_SourceOfFinancingID";

        #region variables for ListFillData

        /// <summary>
        /// One-element descriptor for the list query; ListFillData creates it, ListRefresh reuses
        /// it, and PageCount and RowCount read element 0 after a read.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Handed by ref to each list read and kept in fields between refreshes.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        #endregion variables for ListFillData

        #region Object Properties
        //---------------------------------------------------------//
        //------------------- Object Properties----------------//
        //---------------------------------------------------------//

        public int ID
        {
            get { return _ID; }
        }

        public string Name
        {
            get { return _Name; }
            // Strips every Environment.NewLine, e.g. on Windows "A\r\nB" becomes "AB"; a null
            // value throws because Replace is called on it.
            set { _Name = value.Replace(Environment.NewLine, ""); }
        }

        /// <summary>
        /// Valid only after ListFillData has run; before that the descriptor array is null and this
        /// getter throws.
        /// </summary>
        public int PageCount
        {
            get 
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].PageCount;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Same precondition as PageCount; the count comes from the last list read.
        /// </summary>
        public int RowCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].RowCount;
                else
                    return 0;
            }
        }
        #endregion Object Properties

        #region Merhods for Manage of the List object
        //----------------------------------------------------------------------------------//
        //------------------ Merhods for Manage of the List object ---------------//
        //----------------------------------------------------------------------------------//

        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            // Wraps ListFillData for callers that want the table as a return value; the bool
            // result is dropped, so a failed read yields an empty table instead.
            DataTable LocalListTable = new DataTable();
            ListFillData(pActiveDataBase, ref LocalListTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return LocalListTable;
        }

        /// <summary>
        /// Starts a fresh query descriptor and stores the database, so later ListRefresh calls
        /// reuse the TOP count, page number and ID field set here; the WHERE set here is always
        /// replaced in ListRefresh.
        /// </summary>
        public bool ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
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
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;


            // The condition 1=2 matches no row, so an unreadable table still produces an empty
            // result rather than skipping the read.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // GetViewPermission combines the caller's filter with the view permission and
                // supplies the final WHERE text.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);
            }

            // Checked after the permission step so a zero license overrides any filter; error
            // 51279 is recorded and the list comes back empty.
            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51279, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }

            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // On failure the error is recorded, then the read is repeated with 1=2 and no
                // ORDER BY so the caller still gets an empty table where possible; that second
                // read's result is not checked, any exception from taking its table is swallowed,
                // and false is returned.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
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

        /// <summary>
        /// Delegates to SynchronizeDataTableOneRecord for the record whose key is ID_Values, using
        /// the DataBase passed in rather than the stored one.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        #endregion Merhods for Manage of the List object
        
        #region single object Update methods
        //----------------------------------------------------------------------------------//
        //------------------ single object Update methods ---------------//
        //----------------------------------------------------------------------------------//

        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        /// <summary>
        /// Single-record counterparts of the list fields, filled by GetProperties or
        /// PrepareNewProperties and handed to the save in Update and Delete.
        /// </summary>
        private DataTable[] WorkingDataTable;
        /// <summary>
        /// Filled by DB_BeginTransaction and passed back to the commit or rollback so both act on
        /// the same transaction setup.
        /// </summary>
        private bool IsExternalDBTransaction;

        
        #region Get object

        /// <summary>
        /// Loads by key, exactly as GetByID does, and leaves UpdateAction at update so a following
        /// Update saves changes to this row.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError, true);
        }

        /// <summary>
        /// Loads by name: _ID is cleared to 0 first, and if several rows share the name, row 0
        /// supplies the key.
        /// </summary>
        public bool Get(string pName, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _Name = pName;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError, false);
        }

        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError, true);
        }

        private bool GetProperties(ActionTypeENUM pUpdateAction, bool pIgnoreError, bool GetValueByID)
        {
            UpdateAction = pUpdateAction;

            // Clears whichever field is not the lookup key, so a failed load does not leave an ID
            // paired with another record's name.
            ClearPublicVariables(GetValueByID);

            // Returns false without recording any error when the table is not readable.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
                return false;

            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;

            // Example: _ID 7 gives WHERE OA_SourceOfFinancingID = 7, while the name it's gives
            // WHERE [Name]=N'it''s', with quotes doubled for the SQL literal.
            if (GetValueByID)
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            else
                MySaveDataToDatabase[0].WHERE_String = "WHERE [Name]=N'" + MyORIS_Tools.GetStringValue(Name).Replace("'", "''") + "'";
            
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            if (!MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Update, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }
            DataTable_ = WorkingDataTable[0];

            // Only an insert-mode read may come back empty; otherwise a missing row fails, and
            // error 51051 naming the key is recorded only when pIgnoreError is false.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError)
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            // Both fields are reloaded from row 0, so a name lookup fills _ID and a key lookup
            // fills _Name.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
            _Name = DataTable_.Rows[0]["Name"].ToString().Trim();

            return true;
        }
        #endregion Get object

        #region Add object

        /// <summary>
        /// Prepares a record for insertion; set Name afterwards and call Update to save it.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties(true);
        }

        /// <summary>
        /// true clears _Name (key lookup or new record), false clears _ID (name lookup).
        /// </summary>
        private void ClearPublicVariables(bool GetValueByID)
        {
            if (GetValueByID )
                _Name = "";
            else
                _ID = 0;
        }

        private bool PrepareNewProperties(bool GetAccountInfoByID)
        {
            UpdateAction = ActionTypeENUM.ActionType_Insert;

            ClearPublicVariables(true);

            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // The insert-mode read uses key 0 as its condition; Update later writes Name into
            // Rows[0] of the resulting table.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            if (!MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Insert, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor");
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            return true;
        }
        #endregion Add object

        #region update object
        /// <summary>
        /// Needs a prior Get or AddNew, since DataTable_ has no row otherwise.
        /// </summary>
        private void SetProperties()
        {
            DataTable_.Rows[0]["Name"] = _Name;
        }

        public bool Update()
        {
            // Runs before the permission check so IsActionEnable sees the row as it will be saved.
            SetProperties();

            // The permission WHERE text is passed by ref into the save descriptor, so the save
            // uses whatever the check sets there.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
                return false;

            if (!CheckProperties(UpdateAction))
                return false;

            // Begin, save and commit or rollback share the database's transaction fields by ref,
            // so the save runs on the transaction opened here.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // _ID goes by ref, so the save can hand back a new key.
            if (!MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name))
            {
                // Rolls back before recording the error, whose description is prefixed with the
                // key from RecordVisualizer.
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo");
                return false;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // Re-read from the saved row so an inserted record reports its assigned key.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return true;
        }
        private string RecordVisualizer()
        {
            // For example, _ID 42 gives OA_SourceOfFinancingID=42 followed by a newline.
            return IDFieldName + "=" + _ID.ToString() + "\n";
        }

        #endregion update object
        
        #region Delette object

        /// <summary>
        /// Loads the record in delete mode first; a missing row or unreadable table ends the call
        /// with false before any transaction is opened.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;

            ActiveDatabase = pActiveDataBase;

            if (!GetProperties(ActionTypeENUM.ActionType_Delete, pIgnoreError, true))
                return false;

            UpdateAction = ActionTypeENUM.ActionType_Delete;

            // Here the license and prior-error check runs before the permission check, the reverse
            // of the order in Update.
            if (!CheckProperties(UpdateAction))
                return false;

            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
                return false;

            // Same transaction pattern as Update, with the delete action passed to the save.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            if (!MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name))
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo");
                return false;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }
        #endregion Delette object
        #endregion single object Update methods

        #region object Methods
        //----------------------------------------------------------------------------------//
        //------------------ Helper Methods ---------------//
        //----------------------------------------------------------------------------------//
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Refuses to save while IsError reports a recorded error, so an earlier failure on the
            // same DataBase blocks later writes.
            if (ActiveDatabase.IsError())
                return false;

            // Same license rule as ListRefresh: a zero license records error 51279 and blocks the
            // save.
            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51279, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                return false;
            }

            return true;
        }

        #endregion object Methods
    }
}
