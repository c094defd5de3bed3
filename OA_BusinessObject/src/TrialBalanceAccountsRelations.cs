/*
 * Maps rows of the OA_TrialBalanceAccountsRelations table to public fields and back: a main
 * account ID, a correspondent account ID and a 0/1 debit/credit flag. Lists are read through the
 * view, with a permission-adjusted WHERE text. A single record is loaded by key into a one-row
 * DataTable, and its values are copied into the fields. The caller edits the fields and calls
 * Update. Update writes them back into the row, checks permission and the database error state,
 * and saves inside a transaction that is rolled back if the save fails. Get, GetByID or AddNew
 * must run before Update, because they set ActiveDatabase, UpdateAction and the working tables
 * that Update reads.
 */
using System;
using System.ComponentModel.Design;
using System.Data;
using System.IO;
using System.Reflection;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Runtime.InteropServices;
using GalmeBex;

// TrialBalanceAccountsRelations
namespace OA_BusinessObject
{
    /// <summary>
    /// Exposes the class to COM clients as well as .NET callers.
    /// </summary>
    [ComVisible(true)]
    public class TrialBalanceAccountsRelations : IDisposable
    {
        /// <summary>
        /// Does every read, save and transaction step; after a failed call its ErrorNumber,
        /// ErrorDescription and ErrorCommand are copied into the database's error list.
        /// </summary>
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Replaced by each public method that takes a DataBase; Update and RealDelete act on
        /// whichever database the last load set.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Holds the record table from GetProperties or PrepareNewProperties; SetProperties writes
        /// into Rows[0], so it must contain a row before Update.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();
        /// <summary>
        /// Selects insert, update or delete for the permission check and the save; set by
        /// GetProperties, PrepareNewProperties and RealDelete.
        /// </summary>
        public ActionTypeENUM UpdateAction;


        //Access specifiers
        //Public
        public string ViewName = "ViewOA_TrialBalanceAccountsRelations";
        /// <summary>
        /// Single-record loads and saves use this table, while lists read ViewName and permissions
        /// are checked against the view.
        /// </summary>
        public string TableName = "OA_TrialBalanceAccountsRelations";
        public string IDFieldName = "OA_TrialBalanceAccountsRelationsID";//Tipos: INT

        /// <summary>
        /// Record key, exposed read-only through ID; passed by reference to the save and re-read
        /// from the row afterwards, so an insert ends with the stored key.
        /// </summary>
        private int _ID;
        public int MainAccountID;
        public int CorrAccountID;
        /// <summary>
        /// Holds 0 or 1; GetProperties turns the column text "False" into 0 and any other text into
        /// 1.
        /// </summary>
        public byte DebitCredit;

        /// <summary>
        /// One-element query descriptor and result table for the list path, built by ListFillData
        /// and reused by each ListRefresh.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;

        /// <summary>
        /// Passed by reference only to the list read in ListRefresh, so the helper may set or
        /// replace them there.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        /// <summary>
        /// One-element descriptor and table for the single-record path, rebuilt on every load;
        /// Update and RealDelete read element 0.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;

        /// <summary>
        /// Set by reference in DB_BeginTransaction and handed unchanged to the matching commit or
        /// rollback.
        /// </summary>
        private bool IsExternalDBTransaction = false;

        public void Dispose()
        {
            // Clean up all native and managed resources.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only managed cleanup happens here; with disposing false nothing is released.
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

        /// <summary>
        /// Call only after ListFillData, which creates the descriptor read here; an empty
        /// descriptor array gives 0.
        /// </summary>
        public int PageCount
        {
            get
            {
                int ReturnValue = 0;
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    ReturnValue = MySaveDataToDatabaseForList[0].PageCount;
                }

                return ReturnValue;
            }

        }

        public int RowCount
        {
            get
            {
                int ReturnValue = 0;
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    ReturnValue = MySaveDataToDatabaseForList[0].RowCount;
                }

                return ReturnValue;
            }
        }

        /// <summary>
        /// Discards ListFillData's result; after a failed read the caller still gets whatever table
        /// ListRefresh assigned, possibly the fresh empty one.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable ReturnDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ReturnDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return ReturnDataTable;
        }

        /// <summary>
        /// Builds the list descriptor against the view; ListRefresh then replaces the stored filter
        /// with the permission-adjusted one before reading.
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

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }
        /// <summary>
        /// Can be called again after ListFillData to re-read with a new filter or sort, keeping the
        /// top count and page number already stored.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // An unreadable table gets the filter "1=2", which matches no row but still returns
            // the view's column layout.
            if (ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                // GetViewPermission receives the caller's filter and returns the WHERE text used
                // for the read.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, (int)ActionTypeENUM.ActionType_None);
            }
            else
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }

            if (!MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_None, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);

                // Retries with a no-row filter and no ordering so the caller still receives a
                // table shaped like the view; the retry's result is ignored.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_None, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                // Any exception here is swallowed, leaving ListDataTable as the caller passed it,
                // and the method still reports failure.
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
        /// Refreshes one row of an existing list table in place. The ActiveDatabase and ViewName
        /// parameters shadow the fields, but the key column is always this class's IDFieldName.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// Same as GetByID: loads the record for update, and with pIgnoreError true a missing
        /// record returns false without adding an error.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        /// <summary>
        /// Shared loader for Get, GetByID, Delete and DeleteByID. It clears the fields, reads the
        /// row matching _ID, and copies its columns back into the fields.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;
            // Clears the fields so a failed load never leaves values from an earlier record; _ID
            // survives here because UpdateAction is not insert.
            ClearPublicVariables();

            if (!GetValueByID)
            {
                return false;
            }
            // Returns false without recording an error when the table is not readable.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }
            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // Builds the key filter by concatenation; _ID 42 gives "WHERE
            // OA_TrialBalanceAccountsRelationsID = 42".
            if (GetValueByID) { MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID; }
            MySaveDataToDatabase[0].ViewForPermission = ViewName;


            // The read is issued as an update-type read whatever pUpdateAction is.
            if (!MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Update, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_ = WorkingDataTable[0];

            // For update and delete, no matching row means failure; error 51051 with detail "key =
            // value" is recorded only when pIgnoreError is false.
            if ((UpdateAction != ActionTypeENUM.ActionType_Insert) & (DataTable_.Rows.Count == 0))
            {
                if (!pIgnoreError) { ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0); }
                return false;
            }


            if (DataTable_.Rows.Count >= 0)
            {
                // int.Parse throws on empty or non-numeric text, so a null account column raises
                // an exception instead of returning false.
                _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                MainAccountID = int.Parse(DataTable_.Rows[0]["MainAccountID"].ToString().Trim());
                CorrAccountID = int.Parse(DataTable_.Rows[0]["CorrAccountID"].ToString().Trim());

                // A bit column converts to the text "True" or "False"; any text other than
                // "False", including empty, becomes 1.
                if (DataTable_.Rows[0]["DebitCredit"].ToString().Trim() == "False")
                {
                    DebitCredit = 0;
                }
                else
                {
                    DebitCredit = 1;
                }
            }

            return true;
        }

        /// <summary>
        /// Prepares an insert. Set the fields after this, then call Update.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties(true);
        }

        /// <summary>
        /// Keeps _ID for update and delete so the loaded key is not lost; only an insert resets it
        /// to 0.
        /// </summary>
        private void ClearPublicVariables()
        {
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                _ID = 0;
            }

            MainAccountID = 0;
            CorrAccountID = 0;
            DebitCredit = 0;
        }

        /// <summary>
        /// Switches the object to insert mode and reads an insert-type table. Update later writes
        /// the fields into its Rows[0].
        /// </summary>
        private bool PrepareNewProperties(bool GetByID)
        {
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables();

            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // Key 0 is the query handed to the helper for the insert-type read.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            if (!MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Insert, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            return true;
        }
        /// <summary>
        /// Throws if DataTable_ has no row, so a successful load or AddNew must come first.
        /// </summary>
        private void SetProperties()
        {
            DataTable_.Rows[0]["MainAccountID"] = MainAccountID;
            DataTable_.Rows[0]["CorrAccountID"] = CorrAccountID;
            DataTable_.Rows[0]["DebitCredit"] = DebitCredit;
        }

        //----------InsertOrUpdate
        public bool Update()
        {
            // Copies the fields into the row before the permission check, so the check sees the
            // edited values.
            SetProperties();

            // The permission call can write a WHERE text into the descriptor by reference for the
            // save to use.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }


            // Fails only when the database already holds an error, from this object or from
            // earlier work.
            if (!CheckProperties(UpdateAction))
            {
                return false;
            }
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // _ID goes by reference so an insert can receive the key the save assigns.
            bool BoolResult = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "DebitCredit", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            if (!BoolResult)
            {
                // Rolls back before logging, so the logged error describes a save that left no
                // changes; the message is prefixed with the record's key.
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "MelroRo", 0);
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            // Re-reads the key from the saved row, making a newly inserted record's key available
            // through ID.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            return true;
        }

        //----------DeletePermanent
        public bool DeleteByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Same as Delete: loads the record in delete mode and, if found, removes it; a missing
            // record returns false before any transaction starts.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError))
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
        /// Shared by Delete and DeleteByID after a successful load; deletes through the same
        /// permission check, transaction and save helper that Update uses.
        /// </summary>
        private bool RealDelete()
        {
            UpdateAction = ActionTypeENUM.ActionType_Delete;

            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // Same save call as Update, now carrying the delete action, so the loaded row is
            // removed.
            bool BoolResult = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Type", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            if (!BoolResult)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }

            // No key re-read after a delete; _ID keeps the deleted record's key.
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }
        /// <summary>
        /// For _ID 42 returns "OA_TrialBalanceAccountsRelationsID=42" followed by a newline, placed
        /// before the helper's error text.
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + "\n";
        }
        /// <summary>
        /// Adds no field validation; any error already recorded on the database blocks the save.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError()) { return false; }
            return true;
        }

        /// <summary>
        /// Read-only key: 0 after AddNew until Update succeeds, otherwise the loaded or saved
        /// record's key.
        /// </summary>
        public int ID
        {
            get { return _ID; }

        }



    }//End of class TrialBalanceAccountsRelations
}//End of namespace OA_BusinessObject
