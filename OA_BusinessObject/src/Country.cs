/*
 * Loads, edits, inserts and deletes single rows of OA_Country, and reads lists from the
 * ViewOA_Country view, doing all database work through GalmeBex.ORIS_Tools. Single-record work
 * starts in GetProperties or PrepareNewProperties, which fill DataTable_ and the
 * MySaveDataToDatabase descriptor. Callers then change Name, CountryCode and NumericCode and call
 * Update, which copies them into row 0 and saves inside a transaction. List work uses ListFillData
 * and then ListRefresh, which keep their own descriptor and table, so one instance can hold a list
 * and a record at the same time. Connections, transactions, permissions and error logging all come
 * from the DataBase object passed in.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace OA_BusinessObject
{
    [ComVisible(true)]
    public class Country : IDisposable
    {
        /// <summary>
        /// Set by each public entry point and reused by Update, ListRefresh and RealDelete, so one
        /// of those entry points must run first.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Set to Update or Delete by GetProperties and to Insert by PrepareNewProperties; Update
        /// saves with this action, so a record read with Get is updated and one from AddNew is
        /// inserted.
        /// </summary>
        public GalmeBex.ActionTypeENUM UpdateAction;
        private int _ID;
        private string _Name;
        public string CountryCode;
        public string NumericCode;
        /// <summary>
        /// One-element descriptor and result table used only by the list methods, kept apart from
        /// MySaveDataToDatabase and WorkingDataTable, which hold the single record.
        /// </summary>
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        /// <summary>
        /// Filled by DB_BeginTransaction and handed back to the matching commit or rollback call.
        /// </summary>
        private bool IsExternalDBTransaction;
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        /// <summary>
        /// The single record's table; SetProperties writes row 0 and Update saves it.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();
        /// <summary>
        /// ViewName drives reads, permissions and lists; TableName drives readability checks and
        /// saving; IDFieldName is the key column in both.
        /// </summary>
        public string ViewName = "ViewOA_Country";
        public string TableName = "OA_Country";
        public string IDFieldName = "OA_CountryID";

        public Country()
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Drops the working tables and disposes MyORIS_Tools; DataTable_ is null afterwards, so
        /// the object is not usable after Dispose.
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
            }
        }

        public int ID
        {
            get { return _ID; }
        }

        public string Name
        {
            get { return _Name; }
            // Strips the platform newline, so with "\r\n" as NewLine, "Fr\r\nance" becomes
            // "France". A null value throws NullReferenceException.
            set { _Name = value.Replace(Environment.NewLine, ""); }
        }

        public int PageCount
        {
            get
            {
                // Both counts come from the list descriptor filled by the last list read, and are
                // 0 before ListFillData has run.
                if (MySaveDataToDatabaseForList != null && MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].PageCount;
                }
                return 0;
            }
        }

        public int RowCount
        {
            get
            {
                if (MySaveDataToDatabaseForList != null && MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].RowCount;
                }
                return 0;
            }
        }

        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable result = new DataTable();
            ListFillData(pActiveDataBase, ref result, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return result;
        }

        /// <summary>
        /// Builds a fresh one-element list descriptor on the view and hands off to ListRefresh,
        /// which works out the final WHERE from the filter and the user's view permission.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;
            MySaveDataToDatabaseForList = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        /// <summary>
        /// Needs ListFillData to have run first, because it reuses ActiveDatabase and
        /// MySaveDataToDatabaseForList. It can be called again later with a new filter or sort.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                // "1=2" is a condition no row satisfies, so an unreadable table gives an empty
                // list instead of an error.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }

            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                // After logging the failure, the read is retried with a condition that matches
                // nothing and with no sort. Any exception from taking the resulting table is
                // swallowed, and false is returned either way.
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
        /// The ActiveDatabase and ViewName used here are the parameters, which hide the fields,
        /// while the key column is always this object's IDFieldName field.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// Looks the record up by name. Get(int) and GetByID look it up by key in the same way. All
        /// three mark it for Update.
        /// </summary>
        public bool Get(string pName, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            Name = pName;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, false, pIgnoreError);
        }

        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        /// <summary>
        /// Reloads the record into DataTable_ and the public fields. It keeps only the lookup key
        /// (Name or _ID), clears the rest, and returns false without logging when the table is not
        /// readable.
        /// </summary>
        private bool GetProperties(GalmeBex.ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;
            ClearPublicVariables(GetValueByID);
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }

            MySaveDataToDatabase = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            if (GetValueByID)
            {
                // For example, _ID 7 gives "WHERE OA_CountryID = 7".
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                // Quotes are doubled, so the name O'Neil gives "WHERE [Name]=N'O''Neil'".
                MySaveDataToDatabase[0].WHERE_String = "WHERE [Name]=N'" + MyORIS_Tools.GetStringValue(Name).Replace("'", "''") + "'";
            }
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            DataTable_ = WorkingDataTable[0];
            // No matching row is a failure for Update and Delete. pIgnoreError only decides
            // whether that failure is logged.
            if (UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051, "", GetValueByID ? IDFieldName + " = " + _ID : "[Name]='" + MyORIS_Tools.GetStringValue(Name), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                }
                return false;
            }

            if (DataTable_.Rows.Count > 0)
            {
                // Copies row 0 back into the fields. On a name lookup this sets _ID, so a later
                // Update or Delete acts on that key, and Name goes back through its
                // newline-stripping setter.
                _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                Name = DataTable_.Rows[0]["Name"].ToString().Trim();
                CountryCode = MyORIS_Tools.GetStringValue(DataTable_.Rows[0]["CountryCode"].ToString());
                NumericCode = DataTable_.Rows[0]["NumericCode"].ToString();
            }
            return true;
        }

        /// <summary>
        /// Starts a new record: clear the fields, set them, then call Update to insert.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties(true);
        }

        private void ClearPublicVariables(bool GetValueByID)
        {
            if (GetValueByID)
            {
                Name = "";
            }
            else
            {
                _ID = 0;
            }
            CountryCode = "";
            NumericCode = "";
        }

        /// <summary>
        /// Marks the object for Insert, clears every field including _ID, and reads with key 0 so
        /// that DataTable_ gets the table's columns for the new record.
        /// </summary>
        private bool PrepareNewProperties(bool GetByID)
        {
            UpdateAction = GalmeBex.ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables(GetByID);
            _ID = 0;
            MySaveDataToDatabase = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            if (!MyORIS_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }

            DataTable_ = WorkingDataTable[0];
            return true;
        }

        /// <summary>
        /// Writes to row 0, so the table loaded by Get or AddNew must hold a row at this point; an
        /// empty table throws IndexOutOfRangeException.
        /// </summary>
        private void SetProperties()
        {
            DataTable_.Rows[0]["Name"] = Name;
            DataTable_.Rows[0]["CountryCode"] = CountryCode;
            DataTable_.Rows[0]["NumericCode"] = NumericCode;
        }

        public bool Update()
        {
            // The values are written into the row before the permission check, so IsActionEnable
            // sees the edited record.
            SetProperties();
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }
            if (!CheckProperties(UpdateAction))
            {
                return false;
            }

            // Begin, save, then either rollback with logging or commit. The order matters: after a
            // failed save, the rollback has to come before returning.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            bool saved = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (!saved)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo", 0);
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            // The key is read back from the saved row, so after an insert ID holds the new
            // record's key.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            return true;
        }

        /// <summary>
        /// Loads the record with the Delete action and then runs the permission check and the
        /// delete. The record must exist, or false is returned.
        /// </summary>
        public bool Delete(string pName, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            Name = pName;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(GalmeBex.ActionTypeENUM.ActionType_Delete, false, pIgnoreError))
            {
                return false;
            }
            return RealDelete();
        }

        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(GalmeBex.ActionTypeENUM.ActionType_Delete, true, pIgnoreError))
            {
                return false;
            }
            return RealDelete();
        }

        /// <summary>
        /// Unlike Update, this does not call CheckProperties; it goes straight from the permission
        /// check to the transactional save with the Delete action.
        /// </summary>
        private bool RealDelete()
        {
            UpdateAction = GalmeBex.ActionTypeENUM.ActionType_Delete;
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            bool deleted = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (!deleted)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

        /// <summary>
        /// Puts the key and name in front of error text, for example "OA_CountryID=7 [France]\n".
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + " [" + Name + "]\n";
        }

        /// <summary>
        /// The parameter hides the UpdateAction field. The check fails at once if ActiveDatabase
        /// already holds an error.
        /// </summary>
        private bool CheckProperties(GalmeBex.ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError())
            {
                return false;
            }
            if (UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Delete)
            {
                // Looks for another row with the same name and a different key. A new record has
                // ID 0, so any existing row named "France" counts as a clash; an edited record 7
                // is only compared with rows other than 7.
                string existingID = MyORIS_Tools.GetValue("SELECT [OA_CountryID] FROM [OA_Country] WHERE [Name]=N'" + Name.Replace("'", "''") + "' AND " + IDFieldName + "<>" + ID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // Any non-empty result is treated as a duplicate name and logged with the clashing
                // key.
                if (existingID != "")
                {
                    ActiveDatabase.ErrorAdd(51133, "", "<T>Name</T> [" + Name + "]\nOA_CountryID [" + existingID + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }
    }
}
