/*
 * Loads, edits, saves and deletes salary account records and the department accounts attached to
 * them, and fills list tables of both for display. Each public entry point that takes a DataBase
 * stores it in ActiveDatabase, and later calls such as ListRefresh, Update or Delete then work
 * against that stored object. Single records follow a fixed order: Get or AddNew reads the row
 * into DataTable_ and the public fields, the caller edits the fields, and Update copies them back
 * with SetProperties, checks permissions and constraints, and saves inside a transaction that is
 * then committed or rolled back. The department account half repeats this pattern with its own
 * descriptors, table and action field, but shares the OA_AccountsID and CreateSubAccounts fields
 * with the salary account half. Failures are recorded through ActiveDatabase.ErrorAdd and reported
 * as a false return rather than as exceptions.
 */
using System;
using System.Data;
using System.Linq;
using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// Business object for one salary account and its department accounts, exposed to COM; one
    /// instance keeps the record last loaded and the lists last filled, so a single instance should
    /// not be used for two records at once.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class SalaryAccounts : IDisposable
    {
        /// <summary>
        /// Database wrapper for the current operation, replaced by every public method that takes a
        /// DataBase argument; ListRefresh, Update and the column change handlers read it without
        /// receiving it again, so they need an earlier Get, AddNew or ListFillData call.
        /// </summary>
        private DataBase ActiveDatabase;

        /// <summary>
        /// Standard dispose pattern: releases the references held by this object and then the tools
        /// helper.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Asks the garbage collector to skip finalization of this object, since the cleanup
            // has already been done here.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When disposing is false nothing is released, so only the Dispose() path clears the
        /// tables and disposes MyORIS_Tools.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dropping the references to the cached tables and descriptor arrays lets them be
                // collected once no bound control still holds them.
                WorkingDataTableForList = null;
                WorkingDataTableForListDA = null;
                WorkingDataTableDA = null;
                WorkingDataTable = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                DataTableDA_ = null;

                // The helper is disposed last because it is the only member that is disposed
                // rather than just set to null.
                MyORIS_Tools.Dispose();
            }
        }

        // ORIS_Tools
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();

        /// <summary>
        /// Action of the salary account record now loaded: Update after Get, Insert after AddNew,
        /// Delete during Delete; Update uses it to choose between insert and update.
        /// </summary>
        public ActionTypeENUM UpdateAction;
        /// <summary>
        /// Same role as UpdateAction, but for the department account record held in DataTableDA_.
        /// </summary>
        public ActionTypeENUM UpdateActionDepartmentAccount;

        /// <summary>
        /// Single-row table of the salary account loaded by GetProperties or PrepareNewProperties;
        /// SetProperties writes into its first row and the save reads from it.
        /// </summary>
        DataTable DataTable_ = new DataTable();
        /// <summary>
        /// Single-row table of the department account loaded by GetDepartmentAccountProperties or
        /// PrepareNewPropertiesDepartmentAccounts.
        /// </summary>
        DataTable DataTableDA_ = new DataTable();
        DataTable DataTableForCheckProps = new DataTable();

        /// <summary>
        /// The view is used for list reads and permission checks, and the table for single-record
        /// reads and writes.
        /// </summary>
        public string ViewName = "ViewOA_SalaryAccounts";
        public string TableName = "OA_SalaryAccounts";
        public string IDFieldName = "OA_SalaryAccountsID";
        /// <summary>
        /// Key column of the department account table, used to build its WHERE clause and to read
        /// its ID back.
        /// </summary>
        public string IDDepartmentFieldName = "OA_SalaryDepartmentAccountsID";

        /// <summary>
        /// Key of the salary account; set by Get or Delete, replaced by the value read from the
        /// row, and exposed read-only through ID.
        /// </summary>
        private int _ID;
        /// <summary>
        /// Key of the department account, exposed read-only through OA_SalaryDepartmentAccountsID.
        /// </summary>
        private int _OA_SalaryDepartmentAccountsID;
        public string Name;
        public string Description;
        /// <summary>
        /// Shared by both halves: GetProperties and GetDepartmentAccountProperties both overwrite
        /// it, so loading a department account replaces the account ID of a loaded salary account.
        /// </summary>
        public int OA_AccountsID;
        /// <summary>
        /// Also shared by both halves and reset by both clear methods, for the same reason as
        /// OA_AccountsID.
        /// </summary>
        public bool CreateSubAccounts;
        public int OA_EmployeeDepartmentID;
        /// <summary>
        /// Parent salary account of the department account; ClearDepartmentAccountsPublicVariables
        /// leaves it alone, so a value set by AddNewDepartmentAccounts survives the clear.
        /// </summary>
        public int OA_SalaryAccountsID;       
        /// <summary>
        /// Has no public setter; it only changes when a record is read, so a new record always has
        /// it false.
        /// </summary>
        private bool _IsDefault;

        /// <summary>
        /// One-element descriptor array for the salary account list; it is rebuilt by ListFillData
        /// and read by ListRefresh, PageCount and RowCount.
        /// </summary>
        ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Both adapters are passed by reference to the list reads and are shared by the salary
        /// account list and the department account list.
        /// </summary>
        System.Data.SqlClient.SqlDataAdapter DBSqlDataAdapter;
        System.Data.SqlServerCe.SqlCeDataAdapter DBCeSqlCeDataAdapter;

        ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForListDA;
        DataTable[] WorkingDataTableForListDA;

        /// <summary>
        /// One-element descriptor array for single-record salary account work; Update and
        /// RealDelete pass its PermissionWHERE_String by reference to the permission check.
        /// </summary>
        ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        DataTable[] WorkingDataTable;

        /// <summary>
        /// Counterpart of MySaveDataToDatabase for the department account record.
        /// </summary>
        ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseDA;
        DataTable[] WorkingDataTableDA;

        /// <summary>
        /// Set by DB_BeginTransaction and passed on to the commit or rollback call, so that both
        /// act on the same transaction state.
        /// </summary>
        bool IsExternalDBTransaction = false;

        /// <summary>
        /// Read-only; a default account can't be renamed by Update or deleted by Delete.
        /// </summary>
        public bool IsDefault
        {
            get { return _IsDefault; }
        }

        /// <summary>
        /// Reads the page count from the list descriptor, so it needs ListFillData to have run
        /// first; an empty descriptor array gives 0.
        /// </summary>
        public int PageCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].PageCount;
                return 0;
            }
        }
        /// <summary>
        /// Same source and precondition as PageCount, returning the row count stored in the list
        /// descriptor.
        /// </summary>
        public int RowCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].RowCount;
                return 0;
            }
        }

        /// <summary>
        /// Provides a table filled with data.
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, int PageNumber = 0)
        {
            // A fresh table is passed by reference, and ListFillData replaces it with the table it
            // reads, so the new instance only matters if that read fails.
            var DataTable = new DataTable();
            // The bool result of ListFillData is discarded; on failure the caller receives
            // whatever table the fallback read produced, and the error is left in ActiveDatabase.
            ListFillData(pActiveDataBase, ref DataTable, SELECT_TOP_RecordsCount, PageNumber);

            return DataTable;
        }

        /// <summary>
        /// Provides a table filled with data.
        /// </summary>
        /// <param name="ListDataTable"></param>
        /// <param name="SELECT_TOP_RecordsCount"></param>
        /// <param name="PageNumber"></param>
        /// <returns></returns>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, int PageNumber = 0)
        {
            // Stored here so that ListRefresh, which the caller may invoke again later, uses the
            // same database.
            ActiveDatabase = pActiveDataBase;

            // Descriptors are rebuilt on each fill, so paging settings from an earlier call never
            // leak into this one.
            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];

            WorkingDataTableForList = new DataTable[1];

            // The list reads the view rather than the table, keyed by the salary account ID.
            MySaveDataToDatabaseForList[0].TableName = "ViewOA_SalaryAccounts";
            MySaveDataToDatabaseForList[0].ID_FieldName = "OA_SalaryAccountsID";
            // 0 for both paging arguments is their default and is passed to the read unchanged.
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            // The WHERE clause is set inside ListRefresh, so a later refresh re-applies the
            // current view permissions with the same paging.
            return ListRefresh(ref ListDataTable);
        }
        /// <summary>
        /// Procedure called when the user changes something in the list.
        /// Sometimes (like when binding a DataTable with ToolBox through DataView) 
        /// it only remains in garbage collector if belonging to any object.
        /// </summary>
        /// <returns>true if success, otherwise false</returns>
        public bool ListRefresh(ref DataTable ListDataTable)
        {
            // If the table can't be read, "1=2" is a WHERE condition that matches no row, so the
            // read still returns the list columns but no records.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            else
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, "", -1);

            // Reads the view into WorkingDataTableForList[0] using whichever connection,
            // transaction and adapter the database object provides, passing the timeout and server
            // version as well.
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // Records the failure with the helper's error number, description and command
                // before falling back.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                // Retries with a filter that matches no row so the caller can still get a table
                // with the list columns.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                // The result of this retry is ignored; the method returns false either way.
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);

                // The retry may leave no table at index 0, so the assignment is guarded and the
                // caller's table stays as it was if it fails.
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                {
                    // Nothings in the table, cannot do nothing if it is empty
                }

                // False tells the caller that the list is empty because of an error, not because
                // there were no matching records.
                return false;
            }
            else
            {
                // The caller's reference is replaced with the table just read, so earlier handlers
                // and bindings stay on the old table.
                ListDataTable = WorkingDataTableForList[0];

                // add events
                ListDataTable.ColumnChanging += new System.Data.DataColumnChangeEventHandler(this.OnColumnChanging);
            }

            // The column change handler is attached only on success, so the fallback empty table
            // never triggers account lookups.
            return true;
        }
        /// <summary>
        /// Actions on fields that are changing
        /// </summary>
        private void OnColumnChanging(object sender, System.Data.DataColumnChangeEventArgs args)
        {
            // Only the "Account" column has an action; changes to other columns pass through
            // untouched.
            switch (args.Column.ColumnName)
            {
                case "Account":
                    // Looks up the account ID for the proposed account code; single quotes are
                    // doubled so the code stays inside the N'...' literal, for example O'Neil
                    // becomes O''Neil.
                    string OA_AccountsID = MyORIS_Tools.GetValue("[OA_AccountsID]", "[OA_Accounts]", "[Account]=N'" + args.ProposedValue.ToString().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    // An empty result means no account has that code, so the foreign key is
                    // cleared rather than left pointing at the old account.
                    if (OA_AccountsID == "")
                    {
                        args.Row["OA_AccountsID"] = DBNull.Value;
                    }
                    else
                        args.Row["OA_AccountsID"] = OA_AccountsID;
                    break;
            }
        }
        /// <summary>
        /// Synkchronizes one record from the database to the DataTable. Only needed when fetching data to
        /// DataTable not from the DataBase object but in a different way.
        /// </summary>
        /// <param name="ListDataTable">DataTable to modify</param>
        /// <param name="ViewName">View name</param>
        /// <param name="ID_FieldName">ID field, what identificates a record</param>
        /// <param name="ID_Values">Value to match</param>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, String ViewName, String ID_FieldName, int ID_Values)
        {
            // Re-reads one record from the given view into the given table, matching on this
            // class's IDFieldName and the given ID value through the passed database's connections
            // and transactions.
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// Gets all properties from database and places to public variables.
        /// To create ID property you should use AddNew() method through this public variable ID.
        /// </summary>
        /// <param name="ID">ID of the Bussiness Object in the database</param>
        /// <returns>Return "true" if success, otherwise - "false"</returns>
        public Boolean Get(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            // _ID must be set before GetProperties, which builds its WHERE clause from it.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            // Loads with the Update action, so a later Update call saves changes to this existing
            // record.
            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
        }
        /// <summary>
        /// Gets all properties from database and places to public variables.
        /// </summary>
        /// <param name="UpdateAction">0-AddNew, 1-Update, 2-Delete</param>
        /// <returns>Return "true" if success, otherwise - "false"</returns>
        private Boolean GetProperties(ActionTypeENUM pUpdateAction, Boolean pIgnoreError = true)
        {
            // Stored so that Update and the row-count check below know which action the loaded row
            // is for.
            UpdateAction = pUpdateAction;

            // Fields are cleared first, so a failed or empty read leaves defaults rather than
            // values from an earlier record.
            ClearPublicVariables();

            // Returns false without recording an error when the table isn't readable.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
                return false;

            // Data table
            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // For example, with _ID 15 the filter is "WHERE OA_SalaryAccountsID = 15".
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            // The view is named so that the read can take its permissions into account.
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            // Reads the single record through the plain table read with the Update action, without
            // the list adapters.
            if (!MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Update, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);

                return false;
            }
            else
            {
                // The read table becomes the working record that SetProperties and the save use.
                DataTable_ = WorkingDataTable[0];
            }

            // A missing row is only an error for existing records; an insert starts from no stored
            // row.
            if ((int)UpdateAction != (int)ActionTypeENUM.ActionType_Insert)
            {
                if (DataTable_.Rows.Count == 0)
                {
                    // With the default pIgnoreError true, a missing record gives false with no
                    // error recorded; false records error 51051 with the searched key.
                    if (!pIgnoreError)
                    {
                        ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                    }

                    return false;
                }
            }

            // Public fields are filled from the first row only.
            if (DataTable_.Rows.Count > 0)
            {
                // The key is read back from the row, so ID reflects the stored record.
                _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                Name = DataTable_.Rows[0]["Name"].ToString().Trim();
                Description = DataTable_.Rows[0]["Description"].ToString().Trim();
                // The raw value is converted through the helper rather than cast.
                OA_AccountsID = MyORIS_Tools.GetIntValue( DataTable_.Rows[0]["OA_AccountsID"].ToString() );
                // Flags are stored as text and turned back into booleans by the helper, including
                // IsDefault below.
                CreateSubAccounts = MyORIS_Tools.GetBooleanValue(DataTable_.Rows[0]["CreateSubAccounts"].ToString());
                _IsDefault = MyORIS_Tools.GetBooleanValue(DataTable_.Rows[0]["IsDefault"].ToString());
            }

            return true;
        }


        /// <summary>
        /// Prepares new properties.
        /// </summary>
        /// <returns>Return "true" if success, otherwise - "false"</returns>
        public Boolean AddNew(DataBase pActiveDataBase)
        {
            // Stores the database and prepares an empty record; the new record gets its key only
            // when Update saves it.
            ActiveDatabase = pActiveDataBase;

            return PrepareNewProperties();
        }
        /// <summary>
        /// Clears public properties.
        /// </summary>
        private void ClearPublicVariables()
        {
            // Reset values used before each load: empty strings, 0 IDs and false flags.
            Name = "";
            Description = "";
            OA_AccountsID = 0;
            CreateSubAccounts = false;
            _IsDefault = false;
        }
        /// <summary>
        /// Prepares new properties.
        /// </summary>
        /// <returns>Return "true" if success, otherwise - "false"</returns>
        private Boolean PrepareNewProperties()
        {
            // Insert makes a later Update add a new row instead of changing one.
            UpdateAction = ActionTypeENUM.ActionType_Insert;

            // Leaves defaults that the caller then overwrites before calling Update.
            ClearPublicVariables();

            // Data table
            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // Key 0 is used for the new record, and the read is made with the Insert action, which
            // gives the table with the record's columns.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            // The same single-record read as in GetProperties, but with the Insert action.
            if (!MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Insert, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);

                return false;
            }
            else
            {
                // DataTable_ now holds the table of the new record; SetProperties will write into
                // its first row.
                DataTable_ = WorkingDataTable[0];
            }

            return true;
        }
        /// <summary>
        /// Prepares DataTables to back to server
        /// </summary>
        private void SetProperties()
        {
            // SetProperties writes into the first row of DataTable_, so it needs an earlier Get or
            // AddNew that left such a row.
            DataTable_.Rows[0]["Name"] = Name;
            DataTable_.Rows[0]["Description"] = Description;

            // 0 means no account: it is stored as DBNull instead of a key of 0; for example
            // OA_AccountsID 7 is stored as 7, and 0 as NULL.
            if (OA_AccountsID == 0)
                DataTable_.Rows[0]["OA_AccountsID"] = DBNull.Value;
            else
                DataTable_.Rows[0]["OA_AccountsID"] = OA_AccountsID;

            // CreateSubAccounts is always written as a boolean, true or false.
            DataTable_.Rows[0]["CreateSubAccounts"] = CreateSubAccounts;

            // IsDefault is written as true or as DBNull, never as false.
            if (_IsDefault == true)
                DataTable_.Rows[0]["IsDefault"] = _IsDefault;
            else
                DataTable_.Rows[0]["IsDefault"] = DBNull.Value;
        }

        /// <summary>
        /// Checks user permissions and updates properties to database
        /// </summary>
        /// <returns>Result - true if success, otherwise false</returns>
        public Boolean Update()
        {
            // Copies the public fields into the row first, so the permission check and the save
            // see the edited values.
            SetProperties();

            // Checks that the user may perform the loaded action on this row; the permission
            // filter is written back into the descriptor by reference.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
                return false;

            // Always called with the Update action, even for new records; a new record has
            // _IsDefault false, so its rename check is skipped.
            if (!CheckProperties(ActionTypeENUM.ActionType_Update))
                return false;

            // Starts a transaction on the active connection; the flag is set by the helper and
            // used by the commit or rollback below.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // Inserts or updates the row according to UpdateAction, passing _ID by reference along
            // with the action-log setting and the current user ID.
            bool isOk = MyORIS_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (!isOk)
            {
                // Rolls back before the error is recorded, so no partial write is committed.
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                // The error text starts with the record description, such as
                // OA_SalaryAccountsID=15 [Base], followed by the helper's own description.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "DBUpdateAction", "MelroRo", 0);
                return false;
            }

            // Commits only after a successful save.
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // The ID is read from the saved row after the commit, so the ID property reflects the
            // key the row holds.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            return true;
        }

        /// <summary>
        /// Deletes record from a database
        /// </summary>
        /// <returns>Returns True if success, otherwise - false</returns>
        public Boolean Delete(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            // The record is loaded first so the delete has a full row and the current IsDefault
            // value to check.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            // Loads with the Delete action; with pIgnoreError true a missing record just returns
            // false.
            if (!GetProperties(GalmeBex.ActionTypeENUM.ActionType_Delete, pIgnoreError))
                return false;

            return RealDelete();
        }
        /// <summary>
        /// Checks whether the record may be deleted.
        /// </summary>
        private Boolean CheckDeleteProperties()
        {
            // The default account can't be deleted; error 51239 is recorded with the record
            // description.
            if (_IsDefault)
            {
                ActiveDatabase.ErrorAdd(51239, "", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "JaldaDor", 0);

                return false;
            }

            return true;
        }
        /// <summary>
        /// Deletes record from database after all checks are successful.
        /// </summary>
        /// <returns>Returns True if success, otherwise - false</returns>
        private Boolean RealDelete()
        {
            // Sets the action to Delete before the permission check and the save use it.
            UpdateAction = ActionTypeENUM.ActionType_Delete;

            // The delete permission is checked against the row loaded by GetProperties.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
                return false;

            // Runs after the permission check, so the default account test is reached only for
            // users allowed to delete.
            if (!CheckDeleteProperties())
                return false;

            // The same begin, save, then commit or rollback sequence as Update, but with the
            // Delete action.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // With the Delete action the helper removes the record identified by _ID in the loaded
            // row.
            bool isOk = MyORIS_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (!isOk)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // _ID is left as it was, so ID still gives the key of the deleted record.
            return true;
        }

        /// <summary>
        /// Converts a record to a string.
        /// </summary>
        /// <returns>Returns a string with a record ID and some more informations</returns>
        private String RecordVisualizer()
        {
            // For example, _ID 15 and Name "Base" give "OA_SalaryAccountsID=15 [Base]" followed by
            // a newline.
            return IDFieldName + "=" + _ID.ToString() + " [" + Name + "]\n";
        }

        /// <summary>
        /// Checks all constrains during Save() or Delete() operations.
        /// </summary>
        /// <param name="UpdateAction">0-AddNew, 1-Update, 2-Delete</param>
        /// <returns>Returns True if success, otherwise - false</returns>
        private Boolean CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Any error already recorded on the database object stops the save, even one from an
            // earlier, unrelated call.
            if (ActiveDatabase.IsError())
                return false;

            // The default account check applies only to the Update action.
            if (UpdateAction == ActionTypeENUM.ActionType_Update)
            {
                // A default account may be saved only if its name is unchanged.
                if (_IsDefault)
                {
                    // Reads the stored name of this record by its ID to compare it with the edited
                    // Name.
                    string NameDefault = MyORIS_Tools.GetValue("Name", "OA_SalaryAccounts", "OA_SalaryAccountsID=" + ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans,  ActiveDatabase.oTrans);
                    // The comparison is case- and space-sensitive, so "Base " differs from "Base"
                    // and is refused with error 51239.
                    if (Name != NameDefault)
                    {
                        ActiveDatabase.ErrorAdd(51239, "", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "JaldaDor", 0);
                        return false;
                    }
                }
            }

            return true;
        }

        // Get / Set

        public int ID
        {
            // Read-only; set by Get, Delete, GetProperties and the ID read back after a save.
            get { return _ID; }
        }

        // =====================================================================================================================
        // ===== D E P A R T M E N T  A C C O U N T S ==========================================================================
        // =====================================================================================================================
        /// <summary>
        /// Provides a table filled with data.
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataTableSalaryDepartmentAccounts(DataBase pActiveDataBase, int OA_SalaryAccountsID)
        {
            // Same pattern as GetDataTable, but lists the department accounts of one salary
            // account, with no paging.
            var DataTable = new DataTable();
            // The bool result is discarded; on failure the table may stay the fresh empty
            // instance.
            ListFillDataSalaryDepartmentAccounts(pActiveDataBase, ref DataTable, OA_SalaryAccountsID);

            return DataTable;
        }

        /// <summary>
        /// Provides a table filled with data.
        /// </summary>
        /// <param name="ListDataTable"></param>
        /// <param name="OA_SalaryAccountsID"></param>
        /// <returns></returns>
        public bool ListFillDataSalaryDepartmentAccounts(DataBase pActiveDataBase, ref DataTable ListDataTable, int OA_SalaryAccountsID)
        {
            // Stores the database for later refreshes and the department column change handler.
            ActiveDatabase = pActiveDataBase;

            // Rebuilt on each fill, like the salary account list descriptors.
            MySaveDataToDatabaseForListDA = new ORIS_Tools.SaveDataToDatabasestruct[1];

            WorkingDataTableForListDA = new DataTable[1];

            // Department accounts are listed from their own view, keyed by their own ID.
            MySaveDataToDatabaseForListDA[0].TableName = "ViewOA_SalaryDepartmentAccounts";
            MySaveDataToDatabaseForListDA[0].ID_FieldName = "OA_SalaryDepartmentAccountsID";

            // The parent ID is not stored, so a caller refreshing later must pass it again.
            return ListRefreshSalaryDepartmentAccounts(ref ListDataTable, OA_SalaryAccountsID);
        }
        /// <summary>
        /// Procedure called when the user changes something in the list.
        /// Sometimes (like when binding a DataTable with ToolBox through DataView) 
        /// it only remains in garbage collector if belonging to any object.
        /// </summary>
        /// <returns>true if success, otherwise false</returns>
        public bool ListRefreshSalaryDepartmentAccounts(ref DataTable ListDataTable, int OA_SalaryAccountsID)
        {
            // Readability is checked on the salary account table and view names, not on the
            // department ones.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
                MySaveDataToDatabaseForListDA[0].WHERE_String = "1=2";
            else
                MySaveDataToDatabaseForListDA[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, "[OA_SalaryAccountsID]="+ OA_SalaryAccountsID.ToString(), -1);

            // Reads through the same shared adapters as the salary account list.
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForListDA, WorkingDataTableForListDA, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // Records the failure before falling back to an empty result.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefreshSalaryDepartmentAccounts", "JaldaDor", 0);
                // Fallback filter that matches no row, so the read gives the list columns but no
                // records.
                MySaveDataToDatabaseForListDA[0].WHERE_String = "1=2";
                // Clears the sort order along with the filter for the retry.
                MySaveDataToDatabaseForListDA[0].ORDERBY_String = "";
                // The caller's table is replaced only if the retry succeeds; otherwise it keeps
                // what it had.
                if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForListDA, WorkingDataTableForListDA, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                    ListDataTable = WorkingDataTableForListDA[0];
                // False is returned whether or not the retry worked.
                return false;
            }
            else
            {
                // On success the caller's reference is replaced by the table read.
                ListDataTable = WorkingDataTableForListDA[0];

                // As in ListRefresh, the account lookup handler is attached only to a successfully
                // read table.
                ListDataTable.ColumnChanging += new System.Data.DataColumnChangeEventHandler(this.OnColumnChangingDepartmentAccounts);
            }

            return true;
        }
        /// <summary>
        /// Actions on fields that are changing
        /// </summary>
        private void OnColumnChangingDepartmentAccounts(object sender, System.Data.DataColumnChangeEventArgs args)
        {
            // Only changes to the "Account" column trigger a lookup.
            switch (args.Column.ColumnName)
            {
                case "Account":
                    // The looked-up value is written as it comes back, except that an unknown code
                    // stores DBNull rather than the empty string.
                    string OA_AccountsID = MyORIS_Tools.GetValue("[OA_AccountsID]", "[OA_Accounts]", "[Account]=N'" + args.ProposedValue.ToString().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    // An empty lookup result clears the foreign key with DBNull.
                    if (OA_AccountsID == "")
                        args.Row["OA_AccountsID"] = DBNull.Value;
                    else
                        args.Row["OA_AccountsID"] = OA_AccountsID;
                    break;
            }
        }
        /// <summary>
        /// Synkchronizes one record from the database to the DataTable. Only needed when fetching data to
        /// DataTable not from the DataBase object but in a different way.
        /// </summary>
        /// <param name="ListDataTable">DataTable to modify</param>
        /// <param name="ViewName">View name</param>
        /// <param name="ID_FieldName">ID field, what identificates a record</param>
        /// <param name="ID_Values">Value to match</param>
        public void ListSynchronizeOneRecordSalaryDepartmentAccounts(DataBase ActiveDatabase, DataTable ListDataTable, String ViewName, String ID_FieldName, int ID_Values)
        {
            // Re-reads one record into the given table, matching on the ID field name and value
            // passed by the caller.
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, ID_FieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// Gets all properties from database and places to public variables.
        /// To create ID property you should use AddNew() method through this public variable ID.
        /// </summary>
        /// <param name="ID">ID of the Bussiness Object in the database</param>
        /// <returns>Return "true" if success, otherwise - "false"</returns>
        public Boolean GetDepartmentAccount(int pID, DataBase pActiveDataBase)
        {
            // The key must be set before GetDepartmentAccountProperties builds its WHERE clause
            // from it.
            _OA_SalaryDepartmentAccountsID = pID;
            ActiveDatabase = pActiveDataBase;

            // Loads with the Update action; unlike Get there is no option to suppress the missing
            // record error.
            return GetDepartmentAccountProperties(ActionTypeENUM.ActionType_Update);
        }
        /// <summary>
        /// Gets all properties from database and places to public variables.
        /// </summary>
        /// <param name="UpdateAction">0-AddNew, 1-Update, 2-Delete</param>
        /// <returns>Return "true" if success, otherwise - "false"</returns>
        private Boolean GetDepartmentAccountProperties(ActionTypeENUM pUpdateAction)
        {
            // Stores the action for the department account only; UpdateAction of the salary
            // account is not touched.
            UpdateActionDepartmentAccount = pUpdateAction;

            // Resets the shared OA_AccountsID and CreateSubAccounts along with the department ID,
            // so any values loaded for a salary account are lost.
            ClearDepartmentAccountsPublicVariables();

            // Readability is checked on the salary account table and view names.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
                return false;

            // Data table
            MySaveDataToDatabaseDA = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableDA = new DataTable[1];

            // The department table is read directly, by its own key.
            MySaveDataToDatabaseDA[0].TableName = "OA_SalaryDepartmentAccounts";
            MySaveDataToDatabaseDA[0].ID_FieldName = IDDepartmentFieldName;
            // For example, key 8 gives "WHERE OA_SalaryDepartmentAccountsID = 8".
            MySaveDataToDatabaseDA[0].WHERE_String = "WHERE " + IDDepartmentFieldName + " = " + _OA_SalaryDepartmentAccountsID;

            // The same single-record read as GetProperties, but with the department descriptors.
            if (!MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Update, MySaveDataToDatabaseDA, WorkingDataTableDA, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetDepartmentAccountProperties", "JaldaDor", 0);

                return false;
            }
            else
            {
                // The read table becomes the working department record.
                DataTableDA_ = WorkingDataTableDA[0];
            }

            // ar teisinga? patikrinsime
            if (UpdateActionDepartmentAccount != ActionTypeENUM.ActionType_Insert)
            {
                // For non-insert actions a missing row always records error 51051 and returns
                // false.
                if (WorkingDataTableDA[0].Rows.Count == 0)
                {
                    ActiveDatabase.ErrorAdd(51051, "", IDDepartmentFieldName + " = " + _OA_SalaryDepartmentAccountsID, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetDepartmentAccountProperties", "JaldaDor", 0);

                    return false;
                }
            }

            // Public fields are filled from the first row only.
            if (DataTableDA_.Rows.Count > 0)
            {
                // The key is read back from the row, along with the parent ID, account, department
                // and flag.
                _OA_SalaryDepartmentAccountsID = MyORIS_Tools.GetIntValue(DataTableDA_.Rows[0][IDDepartmentFieldName].ToString().Trim());
                OA_SalaryAccountsID = MyORIS_Tools.GetIntValue(DataTableDA_.Rows[0]["OA_SalaryAccountsID"].ToString().Trim());
                OA_AccountsID = MyORIS_Tools.GetIntValue( DataTableDA_.Rows[0]["OA_AccountsID"].ToString().Trim());
                OA_EmployeeDepartmentID = MyORIS_Tools.GetIntValue(DataTableDA_.Rows[0]["OA_EmployeeDepartmentID"].ToString().Trim());
                // Like the salary account flags, the value is converted from text by the helper.
                CreateSubAccounts = MyORIS_Tools.GetBooleanValue(DataTableDA_.Rows[0]["CreateSubAccounts"].ToString());
            }

            return true;
        }


        /// <summary>
        /// Prepares new properties.
        /// </summary>
        /// <returns>Return "true" if success, otherwise - "false"</returns>
        public Boolean AddNewDepartmentAccounts(DataBase pActiveDataBase, int pOA_SalaryAccountsID)
        {
            // The parent ID is set before the prepare step, and the clear inside it does not reset
            // it, so the new record is linked to this parent.
            OA_SalaryAccountsID = pOA_SalaryAccountsID;
            ActiveDatabase = pActiveDataBase;

            // Prepares an empty department record; the key is assigned when
            // UpdateDepartmentAccounts saves it.
            return PrepareNewPropertiesDepartmentAccounts();
        }
        /// <summary>
        /// Clears public properties.
        /// </summary>
        private void ClearDepartmentAccountsPublicVariables()
        {
            // The parent ID OA_SalaryAccountsID is not reset here.
            OA_AccountsID = 0;
            OA_EmployeeDepartmentID = 0;
            CreateSubAccounts = false;
        }
        /// <summary>
        /// Prepares new properties.
        /// </summary>
        /// <returns>Return "true" if success, otherwise - "false"</returns>
        private Boolean PrepareNewPropertiesDepartmentAccounts()
        {
            // Insert makes the next UpdateDepartmentAccounts add a new row.
            UpdateActionDepartmentAccount = ActionTypeENUM.ActionType_Insert;

            ClearDepartmentAccountsPublicVariables();

            // Data table
            MySaveDataToDatabaseDA = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableDA = new DataTable[1];

            MySaveDataToDatabaseDA[0].TableName = "OA_SalaryDepartmentAccounts";
            MySaveDataToDatabaseDA[0].ID_FieldName = "OA_SalaryDepartmentAccountsID";
            // Key 0 is used for the new record, as in PrepareNewProperties.
            MySaveDataToDatabaseDA[0].WHERE_String = "WHERE [OA_SalaryDepartmentAccountsID] = 0";
            // The permission view named here is the salary account view.
            MySaveDataToDatabaseDA[0].ViewForPermission = ViewName;

            // Read with the Insert action, giving the department table's columns for the new
            // record.
            if (!MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Insert, MySaveDataToDatabaseDA, WorkingDataTableDA, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewPropertiesDepartmentAccounts", "JaldaDor", 0);

                return false;
            }
            else
            {
                // DataTableDA_ now holds the table that SetPropertiesDepartmentAccounts writes
                // into.
                DataTableDA_ = WorkingDataTableDA[0];
            }

            return true;
        }
        /// <summary>
        /// Prepares DataTables to back to server
        /// </summary>
        private void SetPropertiesDepartmentAccounts()
        {
            // SetPropertiesDepartmentAccounts needs a first row in DataTableDA_; each ID of 0
            // below is stored as DBNull instead of 0.
            if (OA_SalaryAccountsID == 0)
                DataTableDA_.Rows[0]["OA_SalaryAccountsID"] = DBNull.Value;
            else
                DataTableDA_.Rows[0]["OA_SalaryAccountsID"] = OA_SalaryAccountsID;

            if (OA_AccountsID == 0)
                DataTableDA_.Rows[0]["OA_AccountsID"] = DBNull.Value;
            else
                DataTableDA_.Rows[0]["OA_AccountsID"] = OA_AccountsID;

            // For example, OA_EmployeeDepartmentID 0 becomes NULL and 4 stays 4.
            if (OA_EmployeeDepartmentID == 0)
                DataTableDA_.Rows[0]["OA_EmployeeDepartmentID"] = DBNull.Value;
            else
                DataTableDA_.Rows[0]["OA_EmployeeDepartmentID"] = OA_EmployeeDepartmentID;

            // The flag is always stored as true or false, never as DBNull.
            DataTableDA_.Rows[0]["CreateSubAccounts"] = CreateSubAccounts;
        }

        /// <summary>
        /// Checks user permissions and updates properties to database
        /// </summary>
        /// <returns>Result - true if success, otherwise false</returns>
        public Boolean UpdateDepartmentAccounts()
        {
            // Copies the public fields into the row before the permission check and the save.
            SetPropertiesDepartmentAccounts();

            // Permissions are checked on the department view and table, with the filter written
            // back into the descriptor.
            if (!ActiveDatabase.IsActionEnable(UpdateActionDepartmentAccount, "ViewOA_SalaryDepartmentAccounts", "OA_SalaryDepartmentAccounts", ref MySaveDataToDatabaseDA[0].PermissionWHERE_String, DataTableDA_))
                return false;

            // The check receives the stored action and always returns true.
            if (!CheckPropertiesDepartmentAccounts(UpdateActionDepartmentAccount))
                return false;

            // Same transaction sequence as Update, using the shared IsExternalDBTransaction flag.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // Saves according to UpdateActionDepartmentAccount; the fourth argument is "" here,
            // where Update passes "Name".
            bool isOk = MyORIS_Tools.SaveOneToManyDataToDatabase((int)UpdateActionDepartmentAccount, ref _OA_SalaryDepartmentAccountsID, -1, "", MySaveDataToDatabaseDA, WorkingDataTableDA, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (!isOk)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                // The error text uses the salary account description, built from _ID and Name.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "UpdateDepartmentAccounts", "MelroRo", 0);
                return false;
            }

            // Commits only when the save succeeded.
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // The key is read from the saved row, so OA_SalaryDepartmentAccountsID reflects the
            // key the row holds.
            _OA_SalaryDepartmentAccountsID = MyORIS_Tools.GetIntValue(DataTableDA_.Rows[0]["OA_SalaryDepartmentAccountsID"].ToString());
            return true;
        }

        /// <summary>
        /// Deletes record from a database
        /// </summary>
        /// <returns>Returns True if success, otherwise - false</returns>
        public Boolean DeleteDepartmentAccounts(int pID, DataBase pActiveDataBase)
        {
            // The key is set first so the load below can find the record.
            _OA_SalaryDepartmentAccountsID = pID;
            ActiveDatabase = pActiveDataBase;

            // Loads with the Delete action; a missing record records error 51051 and stops the
            // delete.
            if (!GetDepartmentAccountProperties(GalmeBex.ActionTypeENUM.ActionType_Delete))
                return false;

            // There is no default account check for department accounts.
            return RealDeleteDepartmentAccounts();
        }

        /// <summary>
        /// Deletes record from database after all checks are successful.
        /// </summary>
        /// <returns>Returns True if success, otherwise - false</returns>
        private Boolean RealDeleteDepartmentAccounts()
        {
            // Sets the action to Delete before the permission check and the save read it.
            UpdateActionDepartmentAccount = ActionTypeENUM.ActionType_Delete;

            // The delete permission is checked on the department view and table against the loaded
            // row.
            if (!ActiveDatabase.IsActionEnable(UpdateActionDepartmentAccount, "ViewOA_SalaryDepartmentAccounts", "OA_SalaryDepartmentAccounts", ref MySaveDataToDatabaseDA[0].PermissionWHERE_String, DataTableDA_))
                return false;

            // Same begin, save, then commit or rollback sequence as UpdateDepartmentAccounts.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            bool isOk = MyORIS_Tools.SaveOneToManyDataToDatabase((int)UpdateActionDepartmentAccount, ref _OA_SalaryDepartmentAccountsID, -1, "Name", MySaveDataToDatabaseDA, WorkingDataTableDA, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (!isOk)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                // The error text is built from the department record description rather than the
                // salary account one.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizerDepartmentAccounts() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDeleteDepartmentAccounts", "MelroRo", 0);
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return true;
        }

        /// <summary>
        /// Converts a record to a string.
        /// </summary>
        /// <returns>Returns a string with a record ID and some more informations</returns>
        private String RecordVisualizerDepartmentAccounts()
        {
            // Combines the department key with the salary account Name, since department accounts
            // have no name field here; for example "OA_SalaryDepartmentAccountsID=8 [Base]" and a
            // newline.
            return IDDepartmentFieldName + "=" + _OA_SalaryDepartmentAccountsID.ToString() + " [" + Name + "]\n";
        }

        /// <summary>
        /// Checks all constrains during Save() or Delete() operations.
        /// </summary>
        /// <param name="UpdateAction">0-AddNew, 1-Update, 2-Delete</param>
        /// <returns>Returns True if success, otherwise - false</returns>
        private Boolean CheckPropertiesDepartmentAccounts(ActionTypeENUM UpdateActionDepartmentAccount)
        {
            // There are no department account constraints; every action passes.
            return true;
        }

        // Get / Set

        public int OA_SalaryDepartmentAccountsID
        {
            // Read-only; set by GetDepartmentAccount, DeleteDepartmentAccounts and the value read
            // back after a save.
            get { return _OA_SalaryDepartmentAccountsID; }
        }
    }
}
