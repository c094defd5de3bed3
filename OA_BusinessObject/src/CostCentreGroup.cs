/*
 * Keeps one cost centre group record in memory and moves it between the OA_CostCentreGroup table
 * and the caller, reading lists from the ViewOA_CostCentreGroup view. List reads go ListFillData →
 * ListRefresh and use their own query descriptor and table array, which PageCount and RowCount
 * then report on. Single-record work goes Get/AddNew/Delete → GetProperties or
 * PrepareNewProperties, which fill ActiveDatabase, MySaveDataToDatabase, WorkingDataTable and
 * DataTable_. Update and RealDelete depend on that loaded state. Saves check permission, then run
 * SaveOneToManyDataToDatabase inside a transaction that is committed on success or rolled back on
 * failure. Failures are reported through ActiveDatabase.ErrorAdd, and the methods return false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Reflection;
using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM. An instance holds at most one loaded record, plus one list query, at a time.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]

    public class CostCentreGroup : IDisposable
    {
        /// <summary>
        /// Releases the table references and the ORIS_Tools helper through Dispose(bool). After
        /// this DataTable_ is null, so the instance cannot load or save again.
        /// </summary>
        public void Dispose()
        {
            // Call the virtual method that performs the actual cleanup.
            Dispose(true);

            // Take this object off the finalization queue.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Performs every read, save, lookup and transaction step. After a failed call its
        /// ErrorNumber, ErrorDescription and ErrorCommand are copied into ActiveDatabase's error
        /// list.
        /// </summary>
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Set by every public method that takes a DataBase. Update reuses it, so Update only works
        /// after Get, GetByID or AddNew has run.
        /// </summary>
        private DataBase ActiveDatabase;

        /// <summary>
        /// Chooses what Update does. GetProperties sets it to Update (or Delete),
        /// PrepareNewProperties to Insert, and RealDelete to Delete.
        /// </summary>
        public ActionTypeENUM UpdateAction = ActionTypeENUM.ActionType_Insert;

        /// <summary>
        /// Holds the loaded or prepared record. SetProperties writes into its row 0, and Update
        /// reads the key back from that row.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();

        private int _ID;
        private string _Name;

        /// <summary>
        /// Query descriptor for lists, kept apart from MySaveDataToDatabase so that refreshing a
        /// list leaves a loaded record untouched.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Passed by ref into ReadDataFromDatabase, so any adapter it stores there stays in these
        /// fields across later ListRefresh calls.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        /// <summary>
        /// Filled by DB_BeginTransaction and handed back to the DB_CommitTransaction or
        /// DB_RollbackTransaction call of the same save.
        /// </summary>
        private bool IsExternalDBTransaction;

        // NOTE: the next strings must be editted manual if the table is changed
        public string ViewName = "ViewOA_CostCentreGroup";
        /// <summary>
        /// Single-record reads and all saves use TableName. List reads and permission checks use
        /// ViewName.
        /// </summary>
        public string TableName = "OA_CostCentreGroup";
        public string IDFieldName = "OA_CostCentreGroupID";

        /// <summary>
        /// Only the disposing path does work. The instance holds no unmanaged state of its own to
        /// free on finalization.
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
        /// No database is bound here; each loading method receives its DataBase as an argument.
        /// </summary>
        public CostCentreGroup() { /// Constructor
        }

        public string Name
        {
            get { return _Name; }
            // Line breaks are removed, so "North" + Environment.NewLine + "East" becomes
            // "NorthEast". A null value throws because Replace is called on it.
            set { _Name = value.Replace(Environment.NewLine, ""); }
        } // (N)

        public string Comment;

        /// <summary>
        /// Reads the list descriptor created by ListFillData. Before any ListFillData call the
        /// array is null, so this property must not be read yet.
        /// </summary>
        public int PageCount
        {
            get
            {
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

        /// <summary>
        /// Same precondition as PageCount: it is only meaningful after ListFillData has run.
        /// </summary>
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
        /// The local DataTable_ hides the field of the same name, so building a list here never
        /// replaces the loaded record's table.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable DataTable_ = new DataTable();
            ListFillData(pActiveDataBase, ref DataTable_, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return DataTable_;
        }

        /// <summary>
        /// Builds a fresh one-entry descriptor against the view, with paging and top-count
        /// settings, then delegates to ListRefresh. The stored filter is replaced there by the
        /// permission-checked clause.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
            /// Get all data TOPx in DataTable
        {
            ActiveDatabase = pActiveDataBase;
            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        /// <summary>
        /// Can be called again after ListFillData to re-run the same view and paging with a new
        /// filter or sort. On failure it still tries to hand back an empty table and returns false.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // A view the user may not read gets the always-false condition "1=2". The caller then
            // receives the column layout with no rows instead of an error.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // The WHERE clause is whatever GetViewPermission returns for this view and the
                // caller's filter. The raw filter stored in ListFillData is not used as it stands.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }

            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                { ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0); };
                // After logging the error, the read is repeated with "1=2" so that ListDataTable
                // can still be given a table. This second read's result is not checked.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { };
                return false;
            }
            else
            {
                ListDataTable = WorkingDataTableForList[0];
                return true;
            }
        }

        /// <summary>
        /// Reloads the single row whose key equals ID_Values inside an already filled list table,
        /// so a list can show one saved change without a full ListRefresh.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// Loads by name with the Update action, so a later Update modifies this row. With
        /// pIgnoreError true, a missing record returns false without logging.
        /// </summary>
        public bool Get(string pName, DataBase pActiveDataBase, bool pIgnoreError = true)
        { /// Get by name property
            Name = pName;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, false, pIgnoreError);
        }

        /// <summary>
        /// Loads by key with the Update action. GetByID below does exactly the same.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        { /// Get by ID property
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        { /// Get by ID property
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        /// <summary>
        /// ClearPublicVariables keeps the field used as the lookup key and clears the other. The
        /// WHERE clause is then built from that key, one row is read, and its values are copied
        /// into the fields.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;
            ClearPublicVariables(GetValueByID);
            // An unreadable table returns false without adding an error.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName)) { return false; }

            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            if (GetValueByID)
            {
                // The key is numeric and concatenated directly; for example, _ID 7 gives "WHERE
                // OA_CostCentreGroupID = 7".
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                // Single quotes are doubled inside an N'' Unicode literal, so O'Neil becomes
                // N'O''Neil'.
                MySaveDataToDatabase[0].WHERE_String = "WHERE [Name]=N'" + MyORIS_Tools.GetStringValue(Name).Replace("'", "''") + "'";
            }

            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            else
            {
                DataTable_ = WorkingDataTable[0];
                // For loads other than Insert, zero rows means the record does not exist. This
                // returns false, and the error is only logged when pIgnoreError is false.
                if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
                {
                    if (!pIgnoreError)
                    {
                        ActiveDatabase.ErrorAdd(51051, "", (GetValueByID ? IDFieldName + " = " + _ID : "[Name]=N'" + MyORIS_Tools.GetStringValue(Name)), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                    }
                    return false;
                }

                if (DataTable_.Rows.Count >= 0)
                {
                    // Row values replace the fields. A lookup by name therefore fills _ID, and
                    // Name passes through its setter again, so newlines are stripped.
                    _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                    Comment = DataTable_.Rows[0]["Comment"].ToString().Trim();
                    Name = DataTable_.Rows[0]["Name"].ToString().Trim();
                }
                return true;
            }
        }

        /// <summary>
        /// Prepares an empty record with the Insert action. The caller then sets Name and Comment
        /// and calls Update to insert the row.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        { /// Add new
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties(true);
        }

        /// <summary>
        /// Called with true when the key is the ID (Name is cleared), and with false when the key
        /// is the name (_ID is cleared). Comment is cleared in both cases.
        /// </summary>
        private void ClearPublicVariables(bool GetValueByID)
        { /// Clear public variables
            if (GetValueByID)
            {
                Name = "";
            }
            else
            {
                _ID = 0;
            }
            Comment = "";
        }

        /// <summary>
        /// Reads against key 0 with a row argument of 0, instead of the 1 used by GetProperties.
        /// Update later writes into Rows[0], so this read must leave the table with one row to
        /// fill.
        /// </summary>
        private bool PrepareNewProperties(bool GetByID)
        { /// Prepare empty table row

            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables(GetByID);
            // Needed because ClearPublicVariables(true) clears only Name. A leftover ID would
            // otherwise make CheckProperties exclude the wrong row.
            _ID = 0;

            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            if (!MyORIS_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            else
            {
                DataTable_ = WorkingDataTable[0];
                return true;
            }
        }

        /// <summary>
        /// Copies the public values into row 0 of the loaded table. This needs a prior successful
        /// load or AddNew.
        /// </summary>
        private void SetProperties()
        { /// Prepare general properties for save to database
            DataTable_.Rows[0]["Comment"] = Comment;
            DataTable_.Rows[0]["Name"] = Name;
        }

        /// <summary>
        /// SetProperties runs first so that IsActionEnable sees the new values in DataTable_;
        /// IsActionEnable may also fill PermissionWHERE_String by ref. Then duplicate checking
        /// runs, and the save happens inside a transaction.
        /// </summary>
        public bool Update()
        { /// Save to database
            SetProperties();
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            if (!CheckProperties(UpdateAction)) { return false; }

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // Receives _ID by ref and "Name" as a column name, together with the same descriptor
            // and table array that the load filled.
            if (!MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1
                                               , "Name", MySaveDataToDatabase, WorkingDataTable
                                               , ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans
                                               , ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name))
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                // RecordVisualizer puts the record's key and name in front of the helper's error
                // text.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "MelroRo", 0);
                return false;
            }
            else
            {
                MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                // Reads the key back from the saved row, so after an insert ID holds the new key
                // and no longer 0.
                _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
                return true;
            }
        }

        /// <summary>
        /// Loads with the Delete action so that a missing record stops before RealDelete.
        /// RealDelete then uses the row and descriptor this load filled.
        /// </summary>
        public bool Delete(string pName, DataBase pActiveDataBase, bool pIgnoreError = true)
        { /// Delete record by name
            Name = pName;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, false, pIgnoreError))
            {
                return false;
            }
            return RealDelete();
        }

        /// <summary>
        /// Same as the name overload, but the lookup uses the key.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        { /// Delete record by ID
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError))
            {
                return false;
            }
            return RealDelete();
        }

        /// <summary>
        /// Runs the permission check, then the same transaction and save sequence as Update,
        /// passing the Delete action. No duplicate-name check is involved.
        /// </summary>
        private bool RealDelete()
        { /// Delete record
            UpdateAction = ActionTypeENUM.ActionType_Delete;

            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            if (!MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1
                                               , "Name", MySaveDataToDatabase, WorkingDataTable
                                               , ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans
                                               , ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name))
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

        /// <summary>
        /// For example, _ID 7 with Name "Sales" gives "OA_CostCentreGroupID=7 [Sales]\n".
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + " [" + Name + "]" + "\n";
        }

        /// <summary>
        /// Read-only from outside. It changes only through Get, Delete, loads and saves.
        /// </summary>
        public int ID
        {
            get { return _ID; }
        } // (RO) OA_CostCentreGroupID

        /// <summary>
        /// Stops at once if ActiveDatabase already holds an error, so a failure from an earlier
        /// step blocks the save.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        { /// Check for internal use
            if (ActiveDatabase.IsError()) { return false; }

            if (UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                // Looks for another row with the same name but a different key. For an insert the
                // key is 0, so any existing row with that name counts; an empty result means the
                // name is free.
                string CheckID = MyORIS_Tools.GetValue("SELECT [OA_CostCentreGroupID] FROM [OA_CostCentreGroup] WHERE [Name]=N'" + Name.Replace("'", "''") + "' AND " + IDFieldName + "<>" + ID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (CheckID != "")
                {
                    // The existing row's key is included so the conflict can be located.
                    ActiveDatabase.ErrorAdd(51131, "", "<T>Name</T> [" + Name + "]\nOA_CostCentreGroupID [" + CheckID + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }
            }

            return true;
        }
    } // public class CostCentreGroup : IDisposable
} // namespace OA_BusinessObject
