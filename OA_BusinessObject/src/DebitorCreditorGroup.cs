/*
 * Loads, creates, saves and deletes single rows of a debitor/creditor group table, and lists rows
 * of its view for display. A single-record cycle starts with Get, GetByID or AddNew, which store
 * the DataBase, read the row into DataTable_ and copy its ID and Name into fields. The caller then
 * changes Name and calls Update, or calls Delete with an ID. Update and Delete reuse the
 * MySaveDataToDatabase and WorkingDataTable arrays that a load step builds, so Update needs a load
 * first. The list side keeps its own arrays, filled by ListFillData and reused by ListRefresh,
 * PageCount and RowCount, and failures go to ActiveDatabase.ErrorAdd instead of being thrown.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Reflection;
using System.IO;
using GalmeBex;

namespace OA_BusinessObject
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class DebitorCreditorGroup : IDisposable
    {
        /// <summary>
        /// Set by each public entry method from its DataBase argument. Every later step reads
        /// connections, transactions and permissions from it, so it must be assigned before any
        /// private helper runs.
        /// </summary>
        private DataBase ActiveDatabase;
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Records whether the loaded record is to be inserted, updated or deleted. GetProperties,
        /// PrepareNewProperties and Delete set it, and Update passes it to both the permission
        /// check and the save.
        /// </summary>
        public ActionTypeENUM UpdateAction = new ActionTypeENUM();
        /// <summary>
        /// Holds the one record being edited: the first table read by GetProperties or
        /// PrepareNewProperties. SetProperties writes into it, and Update reads the ID back from it
        /// after saving.
        /// </summary>
        private DataTable DataTable_ = new DataTable();

        private DataTable DataTableForCheckProps = new DataTable();
        /// <summary>
        /// The list methods and the permission checks read from this view, while single-record
        /// reads and writes go to TableName.
        /// </summary>
        public string ViewName = "ViewOA_DebitorCreditorGroup";
        public string TableName = "OA_DebitorCreditorGroup";

        public string IDFieldName = "OA_DebitorCreditorGroupID";

        private int _ID;
        private string _Name;

        /// <summary>
        /// Descriptor array for list reads, holding one entry. ListFillData creates it, and
        /// ListRefresh, PageCount and RowCount read slot 0, so all three need ListFillData to have
        /// run first.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// Receives the list query result in slot 0, which ListRefresh hands back to the caller.
        /// </summary>
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Passed by ref on every list read, so ORIS_Tools can set it and get it back again on the
        /// next refresh.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        // OneToMany Part Start

        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;

        /// <summary>
        /// Result tables for the single-record path. Slot 0 becomes DataTable_, and the whole array
        /// is passed to the save in Update and Delete.
        /// </summary>
        private DataTable[] WorkingDataTable;

        // If IsExternalDBTransaction = false then It is Full DB Transacrion Management
        private bool IsExternalDBTransaction;

         // Dispose Section

        public void Dispose()
        {
            // Call the dispose method with a flag value to indicate that 
            // the dispose method is being called directly by code. 
            Dispose(true);
            // Take this object off the finalization queue and prevent 
            // finalization code on this object from executing twice.
            GC.SuppressFinalize(this);
        }

        // Applications should only call Dispose. This method has the flag value 
        // to clean up all system resources.

        protected virtual void Dispose(bool disposing)
        {

            // Only managed references are released here; a call with false does nothing.
            if (disposing)
            {
                // object section Start

                this.WorkingDataTableForList = null;
                this.WorkingDataTable = null;
                this.DataTableForCheckProps = null;
                this.DataTable_ = null;
                this.MyORIS_Tools.Dispose();
                // object section End
            }
        }


        // Public Properties Read Write

        public string Name
        {
            get { return this._Name; }
            // Strips every occurrence of the platform newline sequence, so on Windows a pasted
            // "Retail\r\nGroup" is stored as "RetailGroup". Replace cannot run on null, so callers
            // must pass a string, even an empty one.
            set { this._Name = value.Replace(Environment.NewLine, ""); }
        }


        // Public Properties Read Only (Sorting & Filtering Tools)

        public int PageCount
        {
            get
            {
                // Before ListFillData has run the array is null and this throws. After it, slot 0
                // carries the paging figures set by the last read.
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
        /// Builds a fresh table, fills it through ListFillData and returns it even when the read
        /// failed. In that case the table may be empty and the error is recorded in ActiveDatabase.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase
            , int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable ListDataTable = new DataTable();
            this.ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return (ListDataTable);
        }


        // List functions

        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable
            , int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            // Each call rebuilds the one-slot descriptor, so settings from an earlier call do not
            // carry over. ListRefresh then replaces the WHERE text with the permission filter
            // before reading.
            ActiveDatabase = pActiveDataBase;
            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].WHERE_String = "[OA_DebitorCreditorGroupID] = " + ID;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            // PageNumber and the top count are stored only here, and ListRefresh reuses them, so a
            // refresh stays on the same page.
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        /// <summary>
        /// Can be called again after ListFillData to re-sort or re-filter with the same database
        /// and paging. It returns false on a failed read but still tries to hand the caller a
        /// table.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // Without read rights on the table and view, the filter becomes 1=2, which no row
            // satisfies. The query still runs and yields an empty list instead of an error.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            else
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);

            // A false result means the read failed. The error number, text and command are left on
            // MyORIS_Tools for the error entry below.
            if (!this.MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList
                        , this.ActiveDatabase.DBCeConnection, ref this.DBCeSqlCeDataAdapter, this.ActiveDatabase.oCeTrans
                            , this.ActiveDatabase.DBConnection, ref this.DBSqlDataAdapter, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout
                            , this.ActiveDatabase.MSSQLProductVersion))


            {
                this.ActiveDatabase.ErrorAdd(this.MyORIS_Tools.ErrorNumber, "Can not get data!", this.MyORIS_Tools.ErrorDescription, this.MyORIS_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);

                // A second read with a filter that matches nothing and no ORDER BY, so slot 0 can
                // still be set up for the caller after the first read failed.
                this.MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                this.MySaveDataToDatabaseForList[0].ORDERBY_String = ""; // Load has not ORDER BY
                this.MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList
                        , this.ActiveDatabase.DBCeConnection, ref this.DBCeSqlCeDataAdapter, this.ActiveDatabase.oCeTrans
                            , this.ActiveDatabase.DBConnection, ref this.DBSqlDataAdapter, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout
                            , this.ActiveDatabase.MSSQLProductVersion);

                try
                {
                    // The caller receives whatever the fallback read left in slot 0, and the
                    // method still returns false.
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { }

                return (false);
            }
            ListDataTable = WorkingDataTableForList[0];

            return true;
        }

        /// <summary>
        /// Refreshes the one row keyed by ID_Values in ListDataTable from the database, for example
        /// after an Update, without reloading the whole list. The ActiveDatabase parameter hides
        /// the field of the same name, so the object's stored database is neither used nor changed.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            this.MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values
                , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans
                , ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        /// <summary>
        /// Looks a record up by Name rather than ID. The name passes through the Name setter first,
        /// so line breaks in pName never reach the query.
        /// </summary>
        public bool Get(string pName, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            this.Name = pName;
            ActiveDatabase = pActiveDataBase;
            return (this.GetProperties(ActionTypeENUM.ActionType_Update, GetValueByID: false, pIgnoreError: pIgnoreError));
        }

        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            this._ID = pID;
            ActiveDatabase = pActiveDataBase;
            return (this.GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError));
        }

        /// <summary>
        /// Same steps as Get(int, ...): loads by ID with the update action.
        /// </summary>
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            this._ID = pID;
            ActiveDatabase = pActiveDataBase;
            return (this.GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError));
        }

        /// <summary>
        /// Loads one record by ID or by Name into DataTable_ and the fields, and sets up the
        /// single-record descriptor that Update and Delete later reuse. It returns false without
        /// logging when the table is not readable, and logs and returns false when the read fails.
        /// For a missing record it logs error 51051 only when pIgnoreError is false.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetValueByID = true, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;
            // Clears whichever field is not the lookup key, so a stale Name or ID from an earlier
            // load cannot survive when the record is not found.
            ClearPublicVariables(GetValueByID);

            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
                return false;

            this.MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            this.WorkingDataTable = new DataTable[1];
            this.MySaveDataToDatabase[0].TableName = TableName;
            this.MySaveDataToDatabase[0].ID_FieldName = IDFieldName;

            // By ID the filter reads, for example, "WHERE OA_DebitorCreditorGroupID = 7". By name
            // every single quote is doubled, so a Name of A'B becomes [Name]=N'A''B', a whole
            // Unicode literal.
            if (GetValueByID)
                this.MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            else
                this.MySaveDataToDatabase[0].WHERE_String = "WHERE [Name]=N'" + MyORIS_Tools.GetStringValue(Name).Replace("'", "''") + "'";

            // The view is given separately so the read can apply the view's permissions while the
            // data comes from the table.
            this.MySaveDataToDatabase[0].ViewForPermission = ViewName;
      

            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable
                    , ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans
                    , ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                this.ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return (false);
            }


            DataTable_ = WorkingDataTable[0];

            // An empty result counts as failure for update and delete; an insert needs no existing
            // row.
            if ((UpdateAction != ActionTypeENUM.ActionType_Insert) && (DataTable_.Rows.Count == 0))
            {
                if (!pIgnoreError)
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "",
                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return (false);
            }
            // The key fields are refreshed from the row itself, so a lookup by Name also fills _ID
            // and a lookup by ID fills Name. Surrounding spaces are trimmed from both.
            this._ID = this.MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
            this.Name = DataTable_.Rows[0]["Name"].ToString().Trim();
            return (true);
        }


        /// <summary>
        /// Prepares a new record. After this, set Name and call Update, which inserts because
        /// PrepareNewProperties sets UpdateAction to insert.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            this.ActiveDatabase = pActiveDataBase;
            return (this.PrepareNewProperties(GetAccountInfoByID: true));
        }

        // Private function

        private void ClearPublicVariables(bool GetValueByID)
        {
            // True clears Name and keeps _ID; false clears _ID and keeps Name.
            if (GetValueByID)
                Name = "";
            else
                _ID = 0;
        }

        /// <summary>
        /// Sets up the same descriptor as GetProperties, but with the insert action and a filter on
        /// ID 0. Update later writes Name into row 0 of the table read here, so that table must
        /// hold a row when Update runs.
        /// </summary>
        private bool PrepareNewProperties(bool GetAccountInfoByID)
        {
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables(GetAccountInfoByID);

            this.MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            this.WorkingDataTable = new DataTable[1];
            this.MySaveDataToDatabase[0].TableName = TableName;
            this.MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            this.MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            this.MySaveDataToDatabase[0].ViewForPermission = ViewName;
            if (!MyORIS_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable
                        , ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans
                        , ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                this.ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return (false);
            }
            this.DataTable_ = this.WorkingDataTable[0];

            return (true);
        }

        /// <summary>
        /// Copies the edited field back into the record row. This is the only place where field
        /// changes reach DataTable_, so Update calls it before any check or save.
        /// </summary>
        private void SetProperties()
        {
            DataTable_.Rows[0]["Name"] = Name;
        }


        /// <summary>
        /// Saves the loaded or new record inside a transaction begun through ORIS_Tools; the begin
        /// call sets IsExternalDBTransaction, which is then handed to commit or rollback. A failed
        /// permission check or CheckProperties returns false before any transaction starts, and a
        /// failed save is rolled back and logged.
        /// </summary>
        public bool Update()
        {
            SetProperties();
            // The permission check gets the row after SetProperties, so it sees the new Name. The
            // descriptor's PermissionWHERE_String, later used by the save, is passed by ref so the
            // check can set it.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
                return false;
            // CheckProperties refuses only when ActiveDatabase already holds an error, so an error
            // logged by an earlier call blocks this save.
            if (!CheckProperties(UpdateAction))
                return false;
            //TransactionActions
            this.MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection
                   , ActiveDatabase.DBConnection
                   , ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // Update
            bool DB_ErrorStatus = this.MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(),
                                            ref _ID,
                                            -1,
                                            "Name",
                                            MySaveDataToDatabase,
                                            WorkingDataTable,
                                            ActiveDatabase.DBCeConnection,
                                            ActiveDatabase.oCeTrans,
                                            ActiveDatabase.DBConnection,
                                            ActiveDatabase.oTrans,
                                            ActiveDatabase.CommandTimeout,
                                            ActiveDatabase.MakeActionLog,
                                            ActiveDatabase.OA_UsersID,
                                            this.GetType().Name);

            // A false result from the save means it failed. The transaction is rolled back before
            // the error is logged, and the logged text starts with RecordVisualizer output to show
            // which record was involved.
            if (!DB_ErrorStatus)
            {
                this.MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "MelroRo", 0);
                return (false);
            }
            // After the commit, _ID is read from row 0 of DataTable_, the row that was saved, so
            // after an insert the object reports that row's key.
            this.MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // Get ID
            _ID = this.MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return (true);
        }

        /// <summary>
        /// Builds the record prefix for error messages. For example, ID 7 and Name "Retail" give
        /// "OA_DebitorCreditorGroupID=7 [Retail]" followed by a newline.
        /// </summary>
        private string RecordVisualizer()
        {
            return (IDFieldName + "=") + _ID.ToString() + " [" + Name + "]\n";
        }

        /// <summary>
        /// Loads the record with the delete action, so a missing ID returns false, logged only when
        /// pIgnoreError is false. It then checks delete permission and removes the record through
        /// the same save call as Update, inside its own transaction.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError))
                return false;

            UpdateAction = ActionTypeENUM.ActionType_Delete;
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
                return false;

            //TransactionActions
            this.MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection
                   , ActiveDatabase.DBConnection
                   , ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

                // Save 
                bool DB_ErrorStatus = this.MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(),
                        ref _ID,
                        -1,
                        "Name",
                        MySaveDataToDatabase,
                        WorkingDataTable,
                        ActiveDatabase.DBCeConnection,
                        ActiveDatabase.oCeTrans,
                        ActiveDatabase.DBConnection,
                        ActiveDatabase.oTrans,
                        ActiveDatabase.CommandTimeout,
                        ActiveDatabase.MakeActionLog,
                        ActiveDatabase.OA_UsersID,
                        this.GetType().Name);

            if (!DB_ErrorStatus)
                {
                    this.MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                    // Errors from this method are logged under the method name "RealDelete", which
                    // is the name to look for in the error list.
                    ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "RealDelete", "MelroRo", 0);
                    return (false);
                }
                this.MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                return (true);
           
        }

        /// <summary>
        /// Accepts the record unless an error is already pending in ActiveDatabase.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError())
                return false ;
            return true;
        }

        // Public Properties Read Only

        public int ID
        {
            get { return this._ID; }
        }
    }
}
