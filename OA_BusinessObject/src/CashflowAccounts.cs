/*
 * Loads, creates, updates and deletes cash flow account records and serves paged,
 * permission-filtered lists of them. Single-record work goes through one request array and working
 * table, and list work through a second, so a list refresh leaves a loaded record intact. A Get,
 * GetByID or AddNew call fills DataTable_ and sets UpdateAction, which Update then writes back
 * inside a transaction. DeleteByID and Delete load with the delete action first and only then
 * remove the row. The shared DataBase object supplies connections, transactions, permission checks
 * and the error list that every failure is reported to.
 */
using System;
using System.Data;
using System.Reflection;
using System.IO;
using System.Data.SqlServerCe;
using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM, so the public fields and methods are reachable from COM clients as well as
    /// from .NET code.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class CashflowAccounts : IDisposable
    {
        /// <summary>
        /// Shared helper for every read, save and transaction call, and its ErrorNumber,
        /// ErrorDescription and ErrorCommand are read right after a failed call.
        /// </summary>
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Holds the single record loaded by GetProperties or PrepareNewProperties, and
        /// SetProperties and Update write into its first row.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();
        /// <summary>
        /// Lists and permission checks use the view, while single-record reads and saves use the
        /// table named below.
        /// </summary>
        public String ViewName = "ViewOA_CashFlowAccounts";
        public String TableName = "OA_CashFlowAccounts";
        public string IDFieldName = "OA_CashFlowAccountsID";

        /// <summary>
        /// Request and result arrays for list reads, created by ListFillData, so PageCount,
        /// RowCount and ListRefresh need ListFillData to have run first.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList; //SaveToDatabase
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        private System.Data.SqlClient.SqlDataAdapter DBSqlDataAdapter;

        private DataBase ActiveDatabase;
        /// <summary>
        /// Set by the load methods and read by Update, so it decides whether Update inserts,
        /// updates or deletes.
        /// </summary>
        public ActionTypeENUM UpdateAction;

        // Interface for the public properties
        private int _ID;

        public string Account;
        public string AccountName;
        public int OA_AccountsID; 
        public bool NotMoneyAccount;


        /// <summary>
        /// Request and result arrays for single-record work, rebuilt on every load and then passed
        /// unchanged to the save call.
        /// </summary>
        ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        DataTable[] WorkingDataTable; //SaveToDatabase

        /// <summary>
        /// Filled by DB_BeginTransaction and handed back to the rollback or commit call that ends
        /// the same save.
        /// </summary>
        private Boolean IsExternalDBTransaction;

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
        /// Reads the page count from the list request after the last list read, and returns 0 if
        /// the array is empty.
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

        /// <summary>
        /// Wraps ListFillData for callers that want a fresh table back and do not need the success
        /// flag.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase,
            int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return ListDataTable;
        }
       
        /// <summary>
        /// Builds a one-entry list request against the view and then runs ListRefresh, which sets
        /// the sort and recomputes the WHERE clause.
        /// </summary>
        public Boolean ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable,
            int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;

            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];

            // The WHERE clause set here is replaced in ListRefresh, so the filter reaches the
            // query only as an argument to GetViewPermission.
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }
        /// <summary>
        /// Re-reads the list with the request built by ListFillData, so a caller can re-sort or
        /// re-filter without setting the paging values again.
        /// </summary>
        public Boolean ListRefresh(ref DataTable ListDataTable, string Filter_String
            , string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            // With no read right the query gets the always-false clause 1=2, so the caller
            // receives an empty result instead of an error.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // The permission-aware clause returned here replaces any earlier WHERE string, so
                // the user's filter and the view permission are merged in one place.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }

        
            // This overload takes the adapters by ref, so they are kept in the fields and reused
            // on later refreshes.
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                 ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                 ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                 ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                // After logging the failure it reads again with 1=2 and no ordering, so
                // ListDataTable still gets a table while the method returns false.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";

                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                     ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                     ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                     ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { }
                return false;
            }
            ListDataTable = WorkingDataTableForList[0];

            return true;
        }
        /// <summary>
        /// Refreshes one row of an already loaded list table through the helper, keyed by the
        /// IDFieldName field and the given ID value.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, System.Data.DataTable ListDataTable,
            string ViewName, string ID_FieldName, int ID_Values
            )
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(
               ListDataTable,
               ViewName, IDFieldName, ID_Values,
               ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
               ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout
               );
        }
   
        /// <summary>
        /// Looks a record up by account code and uses the update action, so a later Update call
        /// saves changes to the loaded row.
        /// </summary>
        public Boolean Get(string pAccount, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            this.Account = pAccount;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, false, false, pIgnoreError);
        }
        /// <summary>
        /// Looks a record up by its own key, and ClearPublicVariables keeps _ID because it is the
        /// search value.
        /// </summary>
        public Boolean GetByID(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, false, pIgnoreError);
        }
        /// <summary>
        /// Looks a record up by the linked OA_AccountsID.
        /// </summary>
        public Boolean Get(int pOA_AccountsID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            this.OA_AccountsID = pOA_AccountsID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, false, true, pIgnoreError);
        }

       
        // Read, update, delete
        private Boolean GetProperties(ActionTypeENUM pUpdateAction, Boolean GetValueByID, Boolean GetValueByAccountID = false, Boolean pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;
            // Clears whichever of _ID and Account is not the search key, so a failed lookup does
            // not leave values from an earlier record.
            ClearPublicVariables(GetValueByID);
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }
         
            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;

            // For example, _ID 5 gives "WHERE OA_CashFlowAccountsID = 5", and an account code A'1
            // gives the subquery with N'A''1' because single quotes are doubled and the code is
            // trimmed.
            if (GetValueByID)
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            else if (GetValueByAccountID)
                MySaveDataToDatabase[0].WHERE_String = "WHERE [OA_AccountsID]=" + MyORIS_Tools.GetStringValue(OA_AccountsID.ToString());
            else
                MySaveDataToDatabase[0].WHERE_String = "WHERE [OA_AccountsID] IN (SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [Account]=N'" + Account.Trim().Replace("'", "''") + "')";
            
            // Names the view whose permissions the helper applies to this table read.
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            // The enum's hash code is its underlying integer, so the helper receives the update
            // action code even when the caller asked for a delete.
            if (!MyORIS_Tools.ReadDataFromDatabase(ActionTypeENUM.ActionType_Update.GetHashCode(), MySaveDataToDatabase, WorkingDataTable,
                                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }


            DataTable_ = WorkingDataTable[0];

            // A missing row fails every action except insert, and the 51051 error is only logged
            // when pIgnoreError is false.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError)
                    ActiveDatabase.ErrorAdd(51051, "",
                        GetValueByID ? IDFieldName + " = " + _ID : GetValueByAccountID ? "[OA_AccountsID]=" + MyORIS_Tools.GetStringValue(OA_AccountsID.ToString()) : "[Account]='" + Account, "",
                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            // If the account-code subquery matches several rows, only the first row is copied into
            // the fields.
            if (DataTable_.Rows.Count > 0)
            {
                _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                NotMoneyAccount = MyORIS_Tools.GetBooleanValue(DataTable_.Rows[0]["NotMoneyAccount"].ToString().Trim());
                OA_AccountsID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_AccountsID"].ToString());
                // Account code and name are not in this table, so each needs its own lookup in
                // OA_Accounts by the linked key.
                Account = MyORIS_Tools.GetValue("Account","OA_Accounts","OA_AccountsID=" +OA_AccountsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                AccountName = MyORIS_Tools.GetValue("Name","OA_Accounts","OA_AccountsID=" +OA_AccountsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }

            return true;
        }

        // Insert
        public Boolean AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties(true);
        }

        // Clear ALL
        private void ClearPublicVariables(Boolean GetValueByID)
        {
            // When the ID is the key, only Account is cleared, and otherwise only _ID is cleared,
            // while OA_AccountsID keeps its value in both cases.
            if (GetValueByID)
            {
                Account = "";
            }
            else
            {
                _ID = 0;
            }
            NotMoneyAccount = false;
        }

        // Clear edition from GUI
        private Boolean PrepareNewProperties(Boolean GetByID)
        {
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables(GetByID);
            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            if (!MyORIS_Tools.ReadDataFromDatabase(UpdateAction.GetHashCode(), MySaveDataToDatabase, WorkingDataTable,
                                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            return true;
        }
        // Set values before Update
        private void SetProperties()
        {
            DataTable_.Rows[0]["NotMoneyAccount"] = NotMoneyAccount;
            DataTable_.Rows[0]["OA_AccountsID"] = OA_AccountsID;
        }
        // Create or update a cash flow account
        public Boolean Update()
        {
            SetProperties();

            // Does the user have permission 
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }
            if (!CheckProperties(UpdateAction))
            {
                return false;
            }

            // The same connections and transaction references on ActiveDatabase are used by the
            // save, rollback and commit calls that follow.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // _ID is passed by ref so the save can return a key, and the action's integer code
            // picks insert, update or delete.
            Boolean IsOK = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "NotMoneyAccount", MySaveDataToDatabase, WorkingDataTable,
                           ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog,
                            ActiveDatabase.OA_UsersID, GetType().Name
                        );

            if (!IsOK)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(
                    MyORIS_Tools.ErrorNumber,
                    "Error!",
                    RecordVisualizer() + MyORIS_Tools.ErrorDescription,
                    MyORIS_Tools.ErrorCommand
                    , ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "DBUpdateAction", "MelroRo", 0);
                return false;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // Update passed well
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return true;
        }
        // Delete a cash flow account
        public Boolean DeleteByID(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            this._ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, false, pIgnoreError))
                return false;

            return RealDelete();
        }

        public Boolean Delete(int pOA_AccountsID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            this.OA_AccountsID = pOA_AccountsID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, false, true, pIgnoreError))
                return false;

            return RealDelete();
        }
        /// <summary>
        /// Shared by both delete entry points, it needs DataTable_ and MySaveDataToDatabase from
        /// the GetProperties call that just ran.
        /// </summary>
        private Boolean RealDelete() { 

            // Set again here even though GetProperties already set it, so the permission check and
            // save always see the delete action.
            UpdateAction = ActionTypeENUM.ActionType_Delete;

            // Does the user have permission 
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }


            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
               ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);


            // Uses the same save routine as Update, with the delete action code choosing removal
            // of the loaded row.
            Boolean IsOK = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "NotMoneyAccount", MySaveDataToDatabase, WorkingDataTable,
                           ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog,
                            ActiveDatabase.OA_UsersID, GetType().Name);

            if (!IsOK)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(
                    MyORIS_Tools.ErrorNumber,
                    "Error!",
                    RecordVisualizer() + MyORIS_Tools.ErrorDescription,
                    MyORIS_Tools.ErrorCommand
                    , ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return true;
        }
        /// <summary>
        /// For example, _ID 7 and account 1000 give "OA_CashFlowAccountsID=7 [1000]" followed by a
        /// newline.
        /// </summary>
        private String RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + " [" + Account + "]\n";
        }

        /// <summary>
        /// Fails whenever the database already holds an error, so an unhandled error from an
        /// earlier call blocks the next Update.
        /// </summary>
        private Boolean CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Read-only key of the loaded or just saved record, set by the load methods and by Update.
        /// </summary>
        public int ID { get { return _ID; } }

    }
}
