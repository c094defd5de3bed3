/*
 * Loads, lists, inserts, updates and deletes records that link two account IDs and a note, and the
 * class is exposed to COM. List calls (GetDataTable, ListFillData, ListRefresh) read from the view
 * through a one-element request array whose WHERE clause comes from the database's view
 * permission, and fall back to an empty read when the first read fails. Single-record work shares
 * instance state: Get or AddNew loads a row into DataTable_ and sets UpdateAction, then Update
 * copies the public fields into that row and saves it inside a transaction. Delete loads the row
 * the same way and removes it at once. Failures of the helper reads and saves are recorded on the
 * DataBase object, and each method reports success as a bool.
 */
using System;
using System.IO;
using System.Reflection;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;


using GalmeBex;
using OA_BusinessObject;

namespace OA_BusinessObject
{
    /// <summary>
    /// Summary description for TrialBalanceCategories.
    /// </summary>
    [ComVisible(true)]
    public class TrialBalanceCategories : IDisposable
    {
        /********************************                                **************************************/
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /********************************                                **************************************/
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();

        /// <summary>
        /// Connection, transaction, permission and error-log holder. Each entry point
        /// (ListFillData, Get, GetByID, AddNew, Delete, DeleteByID) replaces it, so ListRefresh and
        /// Update work against whichever database was set last.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Set by the last load: Update for Get and GetByID, Insert for AddNew, Delete for the
        /// delete calls. Update passes it to the permission check and to the save, so it decides
        /// which kind of save happens.
        /// </summary>
        public ActionTypeENUM UpdateAction;

        /// <summary>
        /// Lists and permission checks read through this view, while single-record reads and saves
        /// go to TableName. All three names are public, so changing them before a call redirects
        /// that call.
        /// </summary>
        public string ViewName = "ViewOA_TrialBalanceCategories";
        public string TableName = "OA_TrialBalanceCategories";
        public string IDFieldName = "OA_TrialBalanceCategoriesID";

        /// <summary>
        /// Holds the requested key before a load and the stored key after it. After an insert it
        /// holds the key read back from the saved row.
        /// </summary>
        private int _ID;
        /// <summary>
        /// AccountsID1, AccountsID2 and Note mirror the columns of the same names. GetProperties
        /// fills them from the loaded row, and SetProperties writes them back before a save.
        /// </summary>
        public int AccountsID1;
        public int AccountsID2;
        public string Note;

        /// <summary>
        /// One-element request describing the list query: view, ID column, top count, page, WHERE
        /// and ORDER BY. ListFillData creates it, ListRefresh changes it, and PageCount and
        /// RowCount read back the counts the helper left in it.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// Receives the list result from the helper; ListRefresh hands element 0 to the caller.
        /// </summary>
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// The SQL Server and SQL Server Compact adapters are passed by reference to the list read
        /// and kept on the instance between refreshes.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private System.Data.SqlServerCe.SqlCeDataAdapter DBCeSqlCeDataAdapter;

        /// <summary>
        /// Standard dispose pattern: the public call runs the cleanup path and tells the garbage
        /// collector not to run a finalizer for this object.
        /// </summary>
        public void Dispose()
        {
            // Call the virtual method
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only this object's own state is released: the table references are dropped and
                // the helper object is disposed. The DataBase passed in by callers is not disposed
                // here.
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                MyDORVOTRO_Tools.Dispose();
            }
        }
        /******************************************************************************************************/
        /*                                          DataTable Methodes                                        */
        /******************************************************************************************************/
        public int PageCount
        {
            // Valid only after ListFillData or GetDataTable has built the list request, because
            // the array is null before that. The value is what the helper stored in the request
            // during the last list read.
            get
            {
                if (this.MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].PageCount;
                }
                return 0;
            }
        }
        /******************************************************************************************************/
        public int RowCount
        {
            // Same source and precondition as PageCount: the row count recorded by the last list
            // read.
            get
            {
                if (this.MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].RowCount;
                }
                return 0;
            }
        }
        /******************************************************************************************************/
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            // The new table is replaced by the one ListFillData returns through the ref parameter.
            // The bool result is dropped, so callers cannot tell a failed read from an empty one
            // without checking the errors on the DataBase.
            DataTable MyDataTable = new DataTable();
            this.ListFillData(pActiveDataBase, ref MyDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return MyDataTable;
        }
        /******************************************************************************************************/
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            // Stores the database so this read and later ListRefresh calls use it, then builds a
            // new one-element request. Calling this again discards the earlier request and its
            // page and row counts.
            this.ActiveDatabase = pActiveDataBase;

            this.MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            this.WorkingDataTableForList = new DataTable[1];
            // The list reads from the view, not the table. The WHERE set here is replaced in
            // ListRefresh, so the caller's filter reaches the query only through
            // GetViewPermission.
            this.MySaveDataToDatabaseForList[0].TableName = ViewName;
            this.MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            this.MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            this.MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            this.MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            this.MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }
        /******************************************************************************************************/
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            // Can be called again to re-sort or re-filter, but only after ListFillData, which
            // creates the request array and sets ActiveDatabase. Only ORDER BY and WHERE are
            // replaced; the top count and page number stay as ListFillData set them.
            this.MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            // A view the user may not read still produces a query, but with a condition no row
            // satisfies, so the caller receives an empty result instead of an error.
            if (!this.ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                this.MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // The WHERE string is built by GetViewPermission from the view name and the
                // caller's filter; the -1 argument is passed as it stands.
                this.MySaveDataToDatabaseForList[0].WHERE_String = this.ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }

            // The list read receives both the Compact and SQL Server connections and transactions,
            // the adapters by reference, the command timeout and the server product version.
            if (
                !this.MyDORVOTRO_Tools.ReadDataFromDatabase(-1,
                                                                    this.MySaveDataToDatabaseForList,
                                                                    this.WorkingDataTableForList,
                                                                    ActiveDatabase.DBCeConnection,
                                         ref DBCeSqlCeDataAdapter,
                                                                    ActiveDatabase.oCeTrans,
                                                                    ActiveDatabase.DBConnection,
                                         ref DBSqlDataAdapter,
                                                                    ActiveDatabase.oTrans,
                                                                    ActiveDatabase.CommandTimeout,
                                                                    ActiveDatabase.MSSQLProductVersion
                                                                    )
                )
            {
                // On failure the helper's error number, text and command are logged. The read is
                // then repeated with a no-row condition and no ordering, so the caller can still
                // receive an empty table.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber,
                                                            "Can not get data!",
                                                             MyDORVOTRO_Tools.ErrorDescription,
                                                            MyDORVOTRO_Tools.ErrorCommand,
                                                            ErrorTypeENUM.ErrorType_Error,
                                                            Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                                            this.GetType().Name,
                                                            "ListRefresh",
                                                            "JaldaDor"
                                                            );
                this.MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                this.MySaveDataToDatabaseForList[0].ORDERBY_String = "";

                this.MyDORVOTRO_Tools.ReadDataFromDatabase(-1,
                                                                    this.MySaveDataToDatabaseForList,
                                                                    this.WorkingDataTableForList,
                                                                    ActiveDatabase.DBCeConnection,
                                         ref DBCeSqlCeDataAdapter,
                                                                    ActiveDatabase.oCeTrans,
                                                                    ActiveDatabase.DBConnection,
                                         ref DBSqlDataAdapter,
                                                                    ActiveDatabase.oTrans,
                                                                    ActiveDatabase.CommandTimeout,
                                                                    ActiveDatabase.MSSQLProductVersion
                                                                    );
                // Any exception while handing over the fallback table is swallowed. The method
                // reports false whatever the second read returned.
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                { }
                return false;
            }

            // On success the caller's reference is pointed at the helper's result table, replacing
            // whatever table the caller passed in.
            ListDataTable = WorkingDataTableForList[0];
            return true;
        }
        /******************************************************************************************************/
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            // Refreshes the single row with the given key in a list table that is already loaded,
            // reading it from the view. It uses the connections and transactions of the DataBase
            // parameter, which shadows the stored field.
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable,
                                                                    ViewName,
                                                                    IDFieldName,
                                                                    ID_Values,

                                                                    ActiveDatabase.DBCeConnection,
                                                                    ActiveDatabase.DBConnection,

                                                                    ActiveDatabase.oCeTrans,
                                                                    ActiveDatabase.oTrans,
                                                                    ActiveDatabase.CommandTimeout
                                                                   );
        }
        /******************************************************************************************************/
        public int ID
        {
            get { return _ID; }
        }
        /******************************************************************************************************/
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Get and GetByID behave the same. They store the key and database, then load with
            // action Update so that a following Update changes this row. With pIgnoreError true, a
            // missing row returns false without logging.
            this._ID = pID;
            this.ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        /******************************************************************************************************/
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            this._ID = pID;
            this.ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        /******************************************************************************************************/
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        /// <summary>
        /// WorkingDataTable receives the single-record read. Element 0 is also held as DataTable_,
        /// and the same array is passed to the save, so edits made through DataTable_ are what gets
        /// saved.
        /// </summary>
        private DataTable[] WorkingDataTable;
        /// <summary>
        /// Filled by DB_BeginTransaction and handed to the matching commit or rollback, so all
        /// three calls act on the same transaction state.
        /// </summary>
        private bool IsExternalDBTransaction;
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        {
            // UpdateAction must be set before ClearPublicVariables. That method zeroes _ID only
            // for inserts, so for Update and Delete the key stored by the caller survives to build
            // the WHERE clause.
            this.UpdateAction = pUpdateAction;

            ClearPublicVariables();
            // Every caller here passes true. With false, the fields are cleared and nothing is
            // read.
            if (!GetValueByID)
            {
                return false;
            }

            // If the table is unreadable, the fields stay cleared and false is returned without an
            // error being logged here.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }

            MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];

            MySaveDataToDatabase[0].TableName = this.TableName;
            MySaveDataToDatabase[0].ID_FieldName = this.IDFieldName;
            if (GetValueByID)
            {
                // The key is concatenated as an integer: _ID 17 gives "WHERE
                // OA_TrialBalanceCategoriesID = 17". ViewForPermission carries the view name to
                // the helper.
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + this.IDFieldName + " = " + this._ID;
            }
            MySaveDataToDatabase[0].ViewForPermission = this.ViewName;

            if (
                !MyDORVOTRO_Tools.ReadDataFromDatabase(1,
                                                                this.MySaveDataToDatabase,
                                                                this.WorkingDataTable,

                                                                ActiveDatabase.DBCeConnection,
                                                                ActiveDatabase.oCeTrans,
                                                                ActiveDatabase.DBConnection,
                                                                ActiveDatabase.oTrans,
                                                                ActiveDatabase.CommandTimeout
                                                                )
                )
            {
                // A failed read logs the helper's error, and DataTable_ keeps the table from any
                // earlier load.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber,
                                                            "Can not get data!",
                                                             MyDORVOTRO_Tools.ErrorDescription,
                                                            MyDORVOTRO_Tools.ErrorCommand,
                                                            ErrorTypeENUM.ErrorType_Error,
                                                            Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                                            this.GetType().Name,
                                                            "GetProperties",
                                                            "JaldaDor"
                                                            );

                return false;
            }
            DataTable_ = WorkingDataTable[0];
            // A missing row ends an Update or Delete load with false. Error 51051 with text such
            // as "OA_TrialBalanceCategoriesID = 17" is logged only when pIgnoreError is false.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051,
                                                                "",
                                                                IDFieldName + " = " + _ID,
                                                                "",
                                                                ErrorTypeENUM.ErrorType_Error,
                                                                Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                                                this.GetType().Name,
                                                                "GetProperties",
                                                                "JaldaDor"
                                                                );
                }
                return false;
            }

            if (DataTable_.Rows.Count >= 0)
            {
                // Fields come from the first row. int.Parse needs both account columns to hold
                // integer text, while the key goes through the helper's GetIntValue and Note takes
                // the column's string form as it is.
                _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                AccountsID1 = int.Parse(DataTable_.Rows[0]["AccountsID1"].ToString().Trim());
                AccountsID2 = int.Parse(DataTable_.Rows[0]["AccountsID2"].ToString().Trim());
                Note = DataTable_.Rows[0]["Note"].ToString();
            }
            return true;
        }
        /******************************************************************************************************/
        public bool AddNew(DataBase pActiveDataBase)
        {
            // Starts a new record. After a true result, set AccountsID1, AccountsID2 and Note,
            // then call Update to insert it.
            this.ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties(true);
        }

        /******************************************************************************************************/
        private void ClearPublicVariables()
        {
            // Only inserts reset the key. Update and Delete keep _ID because it is the key they
            // read by.
            if (this.UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                _ID = 0;
            }

            AccountsID1 = 0;
            AccountsID2 = 0;
            Note = "";
        }
        /******************************************************************************************************/
        private bool PrepareNewProperties(bool GetByID)
        {
            // Insert mode is set first, so the clear below also zeroes _ID.
            this.UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables();

            MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];

            MySaveDataToDatabase[0].TableName = this.TableName;
            MySaveDataToDatabase[0].ID_FieldName = this.IDFieldName;
            // Reads with key 0 into a new working table. Update later writes into Rows[0] of this
            // table, so it relies on this read leaving one row to fill.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + this.IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = this.ViewName;

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(0,
                                                                    this.MySaveDataToDatabase,
                                                                    this.WorkingDataTable,

                                                                    ActiveDatabase.DBCeConnection,
                                                                    ActiveDatabase.oCeTrans,
                                                                    ActiveDatabase.DBConnection,
                                                                    ActiveDatabase.oTrans,
                                                                    ActiveDatabase.CommandTimeout
                                                                    ))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber,
                                                            "Can not get data!",
                                                             MyDORVOTRO_Tools.ErrorDescription,
                                                            MyDORVOTRO_Tools.ErrorCommand,
                                                            ErrorTypeENUM.ErrorType_Error,
                                                            Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                                            this.GetType().Name,
                                                            "PrepareNewProperties",
                                                            "MelroRo"
                                                            );
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            return true;
        }
        /******************************************************************************************************/
        private void SetProperties()
        {
            // Requires a prior Get, GetByID or AddNew, which places the row in DataTable_; the
            // fields are copied into that row's columns.
            DataTable_.Rows[0]["AccountsID1"] = AccountsID1;
            DataTable_.Rows[0]["AccountsID2"] = AccountsID2;
            DataTable_.Rows[0]["Note"] = Note;
        }

        /******************************************************************************************************/
        public bool Update()
        {
            // Order matters. The fields are copied first so the permission check sees the new
            // values in DataTable_ and can fill the request's permission WHERE slot. Validation
            // runs next, and the transaction opens only after both pass, so a refusal leaves
            // nothing to roll back.
            this.SetProperties();

            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            if (!CheckProperties(this.UpdateAction))
            {
                return false;
            }

            // The flag filled here by reference is passed unchanged to the rollback or commit
            // below. The transaction objects on ActiveDatabase are passed by reference so the
            // helper can set them.
            MyDORVOTRO_Tools.DB_BeginTransaction
                                            (
                                            ref this.IsExternalDBTransaction,
                                            ActiveDatabase.isDBCompactEdition,
                                            ActiveDatabase.DBCeConnection,
                                            ActiveDatabase.DBConnection,

                                            ref ActiveDatabase.oCeTrans,
                                            ref ActiveDatabase.oTrans,
                                            ActiveDatabase.CommandTimeout
                                            );


            // Saves the row for the current action. The action goes in as an integer through
            // GetHashCode, and _ID is passed by reference so the helper can set it. The logging
            // flag, user ID and this class's name go along for the action log.
            bool Ok = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase
                                        (
                                        UpdateAction.GetHashCode(),
                                        ref this._ID,
                                        -1,
                                        "Note",

                                        MySaveDataToDatabase,
                                        WorkingDataTable,

                                        ActiveDatabase.DBCeConnection,
                                        ActiveDatabase.oCeTrans,
                                        ActiveDatabase.DBConnection,
                                        ActiveDatabase.oTrans,
                                        ActiveDatabase.CommandTimeout,
                                        this.ActiveDatabase.MakeActionLog,
                                        this.ActiveDatabase.OA_UsersID,
                                        this.GetType().Name
                                        );
            if (!Ok)
            {

                // Rollback happens before logging. The message starts with RecordVisualizer, for
                // example "OA_TrialBalanceCategoriesID=17" and a newline, followed by the helper's
                // error text.
                this.MyDORVOTRO_Tools.DB_RollbackTransaction(this.IsExternalDBTransaction,
                                                                            ActiveDatabase.isDBCompactEdition,
                                                                            ref ActiveDatabase.oCeTrans,
                                                                            ref ActiveDatabase.oTrans
                                                                            );

                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber,
                                                    "Error!",
                                                    RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription,
                                                     MyDORVOTRO_Tools.ErrorCommand,
                                                    ErrorTypeENUM.ErrorType_Error,
                                                    Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                                    this.GetType().Name,
                                                    "Update",
                                                    "MelroRo"
                                                    );
                return false;
            }


            this.MyDORVOTRO_Tools.DB_CommitTransaction(this.IsExternalDBTransaction,
                                                                    ActiveDatabase.isDBCompactEdition,
                                                                    ref ActiveDatabase.oCeTrans,
                                                                    ref ActiveDatabase.oTrans
                                                                    );

            // After commit the key is re-read from the saved row, so after an insert _ID holds the
            // key now stored in that row.
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return true;
        }
        /******************************************************************************************************/

        public bool DeleteByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // DeleteByID and Delete are identical. They load the row with action Delete, which
            // keeps the given key, then remove it. A missing or unreadable row returns false
            // before any transaction starts.
            this._ID = pID;
            this.ActiveDatabase = pActiveDataBase;

            if (!this.GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError))
            {
                return false;
            }

            return RealDelete();
        }
        /******************************************************************************************************/
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            this._ID = pID;
            this.ActiveDatabase = pActiveDataBase;

            if (!this.GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError))
            {
                return false;
            }

            return RealDelete();
        }
        /******************************************************************************************************/

        private bool RealDelete()
        {
            // The action is set again before the permission check, which receives the loaded row
            // in DataTable_ and the permission WHERE slot of the request built by GetProperties.
            this.UpdateAction = ActionTypeENUM.ActionType_Delete;
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }
            MyDORVOTRO_Tools.DB_BeginTransaction
                                            (
                                            ref this.IsExternalDBTransaction,
                                            ActiveDatabase.isDBCompactEdition,
                                            ActiveDatabase.DBCeConnection,
                                            ActiveDatabase.DBConnection,

                                            ref ActiveDatabase.oCeTrans,
                                            ref ActiveDatabase.oTrans,
                                            ActiveDatabase.CommandTimeout
                                            );


            // Same save call as Update, driven by the Delete action and the request and table from
            // the load. On failure the transaction is rolled back and the error is logged with the
            // key.
            bool Ok = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase
                                        (
                                        UpdateAction.GetHashCode(),
                                        ref this._ID,
                                        -1,
                                        "Type",

                                        MySaveDataToDatabase,
                                        WorkingDataTable,

                                        ActiveDatabase.DBCeConnection,
                                        ActiveDatabase.oCeTrans,
                                        ActiveDatabase.DBConnection,
                                        ActiveDatabase.oTrans,
                                        ActiveDatabase.CommandTimeout,
                                        this.ActiveDatabase.MakeActionLog,
                                        ActiveDatabase.OA_UsersID,
                                        this.GetType().Name
                                        );
            if (!Ok)
            {

                this.MyDORVOTRO_Tools.DB_RollbackTransaction(this.IsExternalDBTransaction,
                                                                            ActiveDatabase.isDBCompactEdition,
                                                                            ref ActiveDatabase.oCeTrans,
                                                                            ref ActiveDatabase.oTrans
                                                                            );

                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber,
                                                    "Error!",
                                                    RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription,
                                                     MyDORVOTRO_Tools.ErrorCommand,
                                                    ErrorTypeENUM.ErrorType_Error,
                                                    Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                                    this.GetType().Name,
                                                    "RealDelete",
                                                    "MelroRo"
                                                    );
                return false;
            }


            // After commit, the fields and _ID still hold the deleted row's values.
            this.MyDORVOTRO_Tools.DB_CommitTransaction(this.IsExternalDBTransaction,
                                                                    ActiveDatabase.isDBCompactEdition,
                                                                    ref ActiveDatabase.oCeTrans,
                                                                    ref ActiveDatabase.oTrans
                                                                    );
            return true;
        }
        /******************************************************************************************************/
        private string RecordVisualizer()
        {
            // Identifies the record in error messages: key 17 gives
            // "OA_TrialBalanceCategoriesID=17" followed by a newline.
            return IDFieldName + "=" + _ID.ToString() + "\n";
        }
        /******************************************************************************************************/
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Validation hook whose only rule is that no error is already pending on
            // ActiveDatabase, so any error logged earlier on that object stops the save.
            if (ActiveDatabase.IsError() == true)
            {
                return false;
            }
            return true;
        }
        /******************************************************************************************************/
    }
}
