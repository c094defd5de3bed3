/*
 * Loads, lists, inserts, updates and deletes manufacturer records. It works through an ORIS_Tools
 * helper and a DataBase object that supplies connections, transactions, permissions, licence flags
 * and an error log. List calls go GetDataTable to ListFillData to ListRefresh: they read the
 * permission-filtered view into a caller's table and keep paging data in a one-element descriptor
 * array. Get, GetByID or AddNew loads one table row into DataTable_ and stores the database and
 * action, and Update then saves through that state, so one of them must run first. Delete loads
 * its record itself. Failures are logged with ActiveDatabase.ErrorAdd and reported as a false
 * return.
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
    /// <summary>
    /// Exposed to COM, so the public members below are callable from COM clients as well as .NET.
    /// </summary>
    [ComVisible(true)]
    public class Manufacturers : IDisposable
    {
        /// <summary>
        /// Set by ListFillData, Get, GetByID, AddNew and Delete, and reused by ListRefresh, Update
        /// and CheckProperties, which rely on an earlier call having set it.
        /// </summary>
        DataBase               ActiveDatabase;
        /// <summary>
        /// Chosen by GetProperties, PrepareNewProperties or Delete. Update passes it to the
        /// permission check and the save, so it decides whether the loaded row is inserted or
        /// updated.
        /// </summary>
        public ActionTypeENUM  UpdateAction;
        ORIS_Tools             MyORIS_Tools = new ORIS_Tools();

        private int            _ID;
        private string         _Name;
        /// <summary>
        /// Holds the single record loaded by GetProperties or PrepareNewProperties. SetProperties
        /// writes into row 0, and Update reads the ID back from it.
        /// </summary>
        DataTable              DataTable_   = new DataTable();
        DataTable              DataTableForCheckProps = new DataTable();

        /// <summary>
        /// One descriptor and one result table for list queries. ListFillData recreates them, and
        /// PageCount and RowCount read back from them.
        /// </summary>
        ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        DataTable[]                           WorkingDataTableForList;
        /// <summary>
        /// Passed by ref to ReadDataFromDatabase so it can assign them, and as fields they carry
        /// over between list refreshes on this instance.
        /// </summary>
        SqlDataAdapter         DBSqlDataAdapter;
        SqlCeDataAdapter       DBCeSqlCeDataAdapter;


        /// <summary>
        /// Single-record descriptor and result table. GetProperties or PrepareNewProperties builds
        /// them, and Update and Delete save through them.
        /// </summary>
        ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        DataTable[]              WorkingDataTable;
       /// <summary>
       /// Filled by DB_BeginTransaction and handed unchanged to the matching commit or rollback, so
       /// both see the state recorded when the transaction began.
       /// </summary>
       private bool             IsExternalDBTransaction;

        /// <summary>
        /// The view serves lists and permission checks, and the table serves single-record loads
        /// and saves. They are public fields, so changing them redirects every query built here.
        /// </summary>
        public string            ViewName  = "ViewOA_Manufacturers";
        public string            TableName = "OA_Manufacturers";
        public string            IDFieldName = "OA_ManufacturersID";

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only managed cleanup: drops the table references and disposes the ORIS_Tools helper.
        /// With disposing false nothing happens.
        /// </summary>
        protected virtual void Dispose (bool disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList = null;
                WorkingDataTable        = null; 

                DataTableForCheckProps  = null;
                DataTable_              = null;


                MyORIS_Tools.Dispose();
            }

        }

        public string Name
        {
            get { return _Name; }
            // Only the exact Environment.NewLine sequence is removed; where it is \r\n, "A\r\nB"
            // becomes "AB". A null value throws, because Replace is called on it.
            set { _Name = value.Replace(Environment.NewLine, ""); }//ForRemoveEnters
        }
      
        public int ID
        {
            get { return _ID; }
        }


        /// <summary>
        /// Read from the first list descriptor after a list read. ListFillData creates that array,
        /// so reading this before any list call dereferences null.
        /// </summary>
        public int PageCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0) { return MySaveDataToDatabaseForList[0].PageCount; }
                else { return 0; }
            }
        }
        /// <summary>
        /// Same source and precondition as PageCount.
        /// </summary>
        public int RowCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0) { return MySaveDataToDatabaseForList[0].RowCount; }
                else { return 0; }
            }
        }

        /// <summary>
        /// Returns a new table filled by ListFillData. The boolean result is dropped, so a failed
        /// read shows only through the error log and the possibly empty table.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "",
                                                           string SORT_String = "", int PageNumber = 0)
        {
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return ListDataTable;
        }

        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "",
                                                            string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;
            // Fresh one-element arrays on every call, so settings from an earlier list on this
            // instance do not carry over.
            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList     = new DataTable[1];

            MySaveDataToDatabaseForList[0].TableName         = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName      = IDFieldName;
            MySaveDataToDatabaseForList[0].WHERE_String      = "[OA_ManufacturersID] = " + ID;
            // The TOP count and page number stay on the descriptor, so later ListRefresh calls
            // reuse them with new filter or sort text.
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        /// <summary>
        /// Can be called again after ListFillData to re-run the same list with a different filter
        /// and sort. The WHERE text is rebuilt on each call.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {            
            MySaveDataToDatabaseForList[0].ORDERBY_String     = SORT_String;

            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                // The always-false condition 1=2 still returns the view's columns but no rows, so
                // callers get an empty, correctly shaped table.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";                
            }
            else
            {
                // The caller's filter reaches the query only through GetViewPermission, which
                // combines it with the view's permissions.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }
            // Runs after the permission step and overrides it: with LicenseManagerialAccounting 0
            // an error is logged and the list is forced empty, though the read below still runs.
            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "",
                                                            ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            

            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection,
                                                                   ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                                              Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);

                // Retries with 1=2 and no ORDER BY so the caller still receives a table with the
                // view's columns. The retry's own result is not checked.
                MySaveDataToDatabaseForList[0].WHERE_String           = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String         = "";

                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection,
                                                                       ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                // If reading the result slot throws, the exception is swallowed and the caller's
                // table is left as it was.
                try
                {
                    ListDataTable           = WorkingDataTableForList[0];
                }
                catch { }

                return false;
            }

            ListDataTable    = WorkingDataTableForList[0];

            return true;
        }

        /// <summary>
        /// ActiveDatabase and ViewName here are the parameters, which shadow the fields of the same
        /// names. So this needs no earlier list call and only refreshes the one row with ID_Values
        /// in an existing list table.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values,
                                                       ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// Loads one record by ID for editing. With the default pIgnoreError true, a missing record
        /// returns false without logging. GetByID behaves identically.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
        }
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true) {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError); }


        /// <summary>
        /// UpdateAction is set before ClearPublicVariables because that method zeroes _ID only for
        /// inserts. An ID stored by Get or Delete therefore survives the reset while Name is
        /// cleared.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;

            ClearPublicVariables();

            // No error is logged for an unreadable table; the caller only sees false.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName)) { return false; }

            MySaveDataToDatabase              = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable                  = new DataTable[1];
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // Unlike the list descriptors, this WHERE text includes the keyword itself: ID 5 gives
            // "WHERE OA_ManufacturersID = 5".
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            if (!MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Update, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_ = WorkingDataTable[0];

            // For update and delete, zero rows means the ID does not exist. Error 51051 is logged
            // only when pIgnoreError is false.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", 
                                            ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                }
                return false;
            }

            // Reloads _ID and Name from the row. Name is trimmed and then passes through the
            // setter, which also strips line breaks.
            _ID                         = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim()); 
            Name                        = DataTable_.Rows[0]["Name"].ToString().Trim();

            return true;
        }


        /// <summary>
        /// Prepares an insert. Afterwards, set Name and call Update.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties(true);
        }

        private void ClearPublicVariables()
        {
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
               _ID                     = 0;
            }

            Name                       = "";
        }

        /// <summary>
        /// Reads with ID 0 to obtain a table for the new record. Unlike GetProperties, it checks
        /// neither readability nor row count.
        /// </summary>
        private bool PrepareNewProperties(bool GetAccountInfoByID)
        {
            UpdateAction = ActionTypeENUM.ActionType_Insert;

            ClearPublicVariables();

            MySaveDataToDatabase                             = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable                                 = new DataTable[1];
            MySaveDataToDatabase[0].TableName                = TableName;
            MySaveDataToDatabase[0].ID_FieldName             = IDFieldName;
            MySaveDataToDatabase[0].WHERE_String             = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission        = ViewName;

            if (!MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Insert, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_ = WorkingDataTable[0];
                        
            return true;
        }

        /// <summary>
        /// Name is the only value copied back, so every other column keeps what was read from the
        /// database.
        /// </summary>
        private void SetProperties()
        {
            DataTable_.Rows[0]["Name"] = Name;

        }

        /// <summary>
        /// Steps run in order: copy Name into the row, check action permission, then check logged
        /// errors and licence, then save inside a transaction. The permission check may fill the
        /// descriptor's PermissionWHERE_String through ref. Permission and validation failures
        /// return before any transaction starts.
        /// </summary>
        public bool Update()
        {
            SetProperties();

            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            { return false; }
            
            if (!CheckProperties(UpdateAction)) { return false; }
            

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // _ID is passed by ref, so the save may change it.
            bool Saved = MyORIS_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            if (!Saved)
            {
                // Rolls back before logging. The message is prefixed by RecordVisualizer, e.g.
                // "OA_ManufacturersID=5 [Acme]" and a newline.
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, 
                                             ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo", 0);
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // Re-reads the ID from row 0 after commit, so an inserted record's key becomes
            // available through ID.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return true;
        }

        private string RecordVisualizer() { return IDFieldName + "=" + _ID.ToString() + " [" + Name + "]\n"; }

        /// <summary>
        /// Loads the record itself, so no earlier Get is needed. The licence check comes first and
        /// stops before any read.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID            = pID;
            ActiveDatabase = pActiveDataBase;

            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "",
                                                            ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                return false;
            }

            // A missing ID returns false here, logged only when pIgnoreError is false.
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, pIgnoreError)) { return false; }
            
            UpdateAction = ActionTypeENUM.ActionType_Delete;
            // Delete does not call CheckProperties, so errors already in the log do not block it
            // as they block Update.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            { return false; }

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            bool Saved = MyORIS_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            if (!Saved)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

        /// <summary>
        /// Any error already recorded on ActiveDatabase, even from an unrelated earlier call, makes
        /// this return false and stops the save.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError())
            {                
                return false;
            }
            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "",
                                                            ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                return false;
            }


            return true;
        }

    }
}
