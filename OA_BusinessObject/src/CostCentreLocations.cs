/*
 * Loads, lists, creates, saves and deletes cost centre location records. Reads go through a
 * permission-checked view, and every database call goes through the DORVOTRO_Tools helper. List
 * calls (GetDataTable, ListFillData, ListRefresh) keep their own descriptor and table arrays,
 * separate from the single-record arrays used by Get, AddNew, Update and Delete. A record must
 * first be loaded by Get/GetByID or prepared by AddNew, which set ActiveDatabase, UpdateAction,
 * the descriptors and DataTable_; Update then copies the public fields into that row and saves it
 * inside a transaction. Failures are added to ActiveDatabase's error list and reported by
 * returning false.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// ComVisible(true) exposes the class to COM clients, and IDisposable lets them release the
    /// helper object through Dispose.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class CostCentreLocations: IDisposable
    {
        /// <summary>
        /// Runs every read, save and transaction call; its ErrorNumber, ErrorDescription and
        /// ErrorCommand are read right after a failed call, so they describe that call.
        /// </summary>
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Assigned by GetDataTable/ListFillData, Get, GetByID, AddNew and both Delete overloads;
        /// it must be set before using the cost centre setters, ListRefresh or Update, since they
        /// dereference it.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Editable base-table rows for the current record; row 0 is what SetProperties writes and
        /// the save sends.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        /// <summary>
        /// View rows read next to DataTable_ by GetProperties, used only for the cost centre id,
        /// name and address.
        /// </summary>
        private DataTable DataView = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();
        /// <summary>
        /// Source for lists, permission checks and the joined single-record read; it must expose
        /// the IDFieldName column.
        /// </summary>
        public string ViewName = "ViewOA_CostCentreLocations";
        public string TableName = "OA_CostCentreLocations";
        public string IDFieldName = "OA_CostCentreLocationsID";
        /// <summary>
        /// Insert after AddNew, Update after Get/GetByID, Delete during deletion; Update() passes
        /// it to the permission check, CheckProperties and the save.
        /// </summary>
        public ActionTypeENUM UpdateAction;
        /// <summary>
        /// Overwritten from the loaded row and again after a successful save, so a newly inserted
        /// record picks up its generated id.
        /// </summary>
        private int _ID;
        // public properties...''''''''''''
        public string Location;
        /// <summary>
        /// Copied to and from the Comment column; trimmed when loaded.
        /// </summary>
        public string Comment;
        
        /// <summary>
        /// The three cost centre fields are kept together: both setters clear all three and fill
        /// them only when the lookup finds a row.
        /// </summary>
        private string _CostCentreAddress;
        private int _OA_CostCentreID;
        private string _CostCentre;

        #region "    Clean variables and dispose object   "

        /// <summary>
        /// One-element list descriptor, built by ListFillData and reused by ListRefresh; PageCount
        /// and RowCount read it, so they need ListFillData to have run first.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Both adapters are passed by ref to the list read, so the helper may assign them and they
        /// persist between refreshes.
        /// </summary>
        private System.Data.SqlClient.SqlDataAdapter DBSqlDataAdapter;
        private System.Data.SqlServerCe.SqlCeDataAdapter DBCeSqlCeDataAdapter;

        /// <summary>
        /// Single-record descriptors: two entries (base table, then view) after GetProperties, one
        /// after PrepareNewProperties; entry 0 also carries PermissionWHERE_String filled by
        /// IsActionEnable.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        /// <summary>
        /// Set by DB_BeginTransaction and passed unchanged to the matching commit or rollback call.
        /// </summary>
        private bool IsExternalDBTransaction;


        // Dispose
        public void Dispose()

        {
            // Runs the managed cleanup, then tells the runtime not to finalize this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the disposing path does work: dropping the table references lets them be
            // collected, and the helper gets its own Dispose.
            if (disposing)
            {
                if (WorkingDataTableForList != null) WorkingDataTableForList = null;
                if (WorkingDataTable != null) WorkingDataTable = null;
                if (DataTableForCheckProps != null) DataTableForCheckProps = null;
                if (DataTable_ != null) DataTable_ = null;

                // Clean MyDORVOTRO_Tools object
                MyDORVOTRO_Tools.Dispose();
            }
        }

        #endregion
        
        /// <summary>
        /// Read-only; filled only by the two cost centre setters and GetProperties.
        /// </summary>
        public string CostCentreAddress => _CostCentreAddress;

        public int OA_CostCentreID
        {
            get => _OA_CostCentreID;
            set
            {
                // Clearing first means a lookup miss leaves id 0 and empty strings; e.g. setting
                // 99 with no matching row gives OA_CostCentreID 0, which CheckProperties then
                // rejects.
                _OA_CostCentreID = 0;
                _CostCentre = "";
                _CostCentreAddress = "";

                // get address
                System.Data.DataTable AddressDataTable = new System.Data.DataTable();
                // The value is an int, so it lands in the SQL as a plain number; the query runs on
                // whichever connection is active and inside any open transaction.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_CostCentreID],[Name],[Address] FROM [OA_CostCentre] WHERE [OA_CostCentreID]=" + value, AddressDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (AddressDataTable.Rows.Count > 0)
                {
                    // The id is stored only after a matching row confirms it exists.
                    _OA_CostCentreID = value;
                    _CostCentreAddress = MyDORVOTRO_Tools.GetStringValue(AddressDataTable.Rows[0]["Address"].ToString());
                    _CostCentre = MyDORVOTRO_Tools.GetStringValue(AddressDataTable.Rows[0]["Name"].ToString());
                }

                AddressDataTable = null;
            }
        }

        public string CostCentre
        {
            get => _CostCentre;
            set
            {
                // Same reset-then-fill rule as the id setter, but the lookup is by cost centre
                // name.
                _OA_CostCentreID = 0;
                _CostCentre = "";
                _CostCentreAddress = "";

                // get address
                System.Data.DataTable AddressDataTable = new System.Data.DataTable();
                // Null is treated as empty, single quotes are doubled (O'Brien becomes
                // N'O''Brien') and the N prefix keeps the literal Unicode.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_CostCentreID],[Name],[Address] FROM [OA_CostCentre] WHERE [Name]=N'" + (value ?? "").Replace("'", "''") + "'", AddressDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (AddressDataTable.Rows.Count > 0)
                {
                    // If several cost centres share the name, the first returned row supplies the
                    // id and address.
                    _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(AddressDataTable.Rows[0]["OA_CostCentreID"].ToString());
                    // Keeps the text the caller passed rather than the Name column read back.
                    _CostCentre = value;
                    _CostCentreAddress = MyDORVOTRO_Tools.GetStringValue(AddressDataTable.Rows[0]["Address"].ToString());
                }

                AddressDataTable = null;
            }
        }

        public int PageCount
        {
            get
            {
                // Page and row totals come from descriptor entry 0, which the helper fills during
                // the list read.
                if (MySaveDataToDatabaseForList.Length > 0)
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
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].RowCount;
                }

                return 0;
            }
        }

        //  ''''''''''''''''  LIST OBJECT   ''''''''''''''''''''

        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable RetDataTable = new DataTable(); ;
            // The table is returned even when ListFillData returns false; in that case it comes
            // from the fallback read.
            ListFillData(pActiveDataBase, ref RetDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return RetDataTable;
        }

        /// <summary>
        /// Rebuilds the list descriptor on every call, storing the view, id column, TOP count and
        /// page number, then hands over to ListRefresh.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            // pActiveDataBase - Active database
            // ListDataTable - DataTable for return data
            // ViewName - View name for display - it mast have IDFieldName !!!
            // IDFieldName - ID table column name
            // SELECT_TOP_RecordsCount - Sql TOP(ENUM - SelectCount)
            // Filter_String - Text for where in select
            // SORT_String - ORDER BY in select

            ActiveDatabase = pActiveDataBase;

            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];

            // The list reads the view, not the base table.
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;

            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            // ListRefresh replaces the WHERE set above with the permission-filtered one and
            // applies the sort.
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        /// <summary>
        /// Can be called again after ListFillData to re-read with a new filter or sort, keeping the
        /// same database, TOP count and page.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
            {
                // "1=2" matches nothing, so an unreadable table yields an empty result that still
                // has the view's columns.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // GetViewPermission combines the caller's filter with the user's row permissions,
                // and the result becomes the WHERE clause.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);
            }

            // Managerial accounting
            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                // Runs after the permission step so it overrides it: the error is recorded but the
                // read still runs with "1=2", and the method can still return true with an empty
                // table.
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }

            // Read from database to dataset
            if (MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion) == false)
            {
                // On a failed read the error is logged first, before the helper's error fields
                // change again.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                // Retries with no rows and no ORDER BY so the caller still gets a table with
                // columns; the retry's own result is not checked.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                {
                    // ignored
                }
                // Signals failure even though ListDataTable may hold the empty fallback table.
                return false;
            }

            // Return result DataTable
            ListDataTable = WorkingDataTableForList[0];
            return true;
        }

        /// <summary>
        /// The ActiveDatabase and ViewName parameters shadow the fields of the same name, so the
        /// values passed in are the ones used.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            //'''' SYNCHRONIZE ONE RECORD ''''''''''''''''''''''''''''''''''
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        // '''''''''''''''''''''''  GET OBJECT  '''''''''''''''''''''''''''''''''


        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Get and GetByID do the same thing: load by id with the Update action, so a later
            // Update() modifies this record.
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
        /// GetValueByID picks the key: true selects by _ID, false by the current Location text.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;
            // Clears everything except the key used for the lookup, so stale values never survive
            // a failed load.
            ClearPublicVariables(GetValueByID);

            // Returns false here without adding an error of its own.
            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false) return false;

            // Entry 0 is the editable base table and entry 1 the read-only view.
            MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTable = new DataTable[2];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            if (GetValueByID)
            {
                // E.g. _ID 7 gives "WHERE OA_CostCentreLocationsID = 7".
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                // Location is quoted the same way as in the CostCentre setter.
                MySaveDataToDatabase[0].WHERE_String = "WHERE [Location]=N'" + MyDORVOTRO_Tools.GetStringValue(Location).Replace("'", "''") + "'";
            }
            // Lets the helper apply the view's permissions to the base-table read.
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            // For select data 
            MySaveDataToDatabase[1].TableName = ViewName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            // The view is matched by id, so a Location lookup goes through a subquery on the base
            // table, keeping both reads on the same record.
            MySaveDataToDatabase[1].WHERE_String = GetValueByID
                ? "WHERE " + IDFieldName + " = " + _ID
                : "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + TableName + " WHERE [Location]=N'" + MyDORVOTRO_Tools.GetStringValue(Location).Replace("'", "''") + "')";
            // Marks the view as read-only for the save, so only entry 0 is written.
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            // Read from database to dataset
            if (MyDORVOTRO_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Update, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            // Fill public variables
            DataTable_ = WorkingDataTable[0];
            DataView = WorkingDataTable[1];

            // Only Update and Delete reach here; for them a missing row is a failure, reported
            // only when pIgnoreError is false (the default true fails silently).
            if (UpdateAction != ActionTypeENUM.ActionType_Insert)
            {
                if (DataTable_.Rows.Count == 0)
                {
                    if (pIgnoreError == false)
                    {
                        ActiveDatabase.ErrorAdd(51051, "", GetValueByID ? IDFieldName + " = " + _ID : "[Name]=" + MyDORVOTRO_Tools.GetStringValue(Location), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                    }

                    return false;
                }
            }

            if (DataTable_.Rows.Count >= 0)
            {
                // Reading the id back lets a load by Location learn the record's id.
                _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                Comment = (DataTable_.Rows[0]["Comment"].ToString().Trim());
                Location = (DataTable_.Rows[0]["Location"].ToString().Trim());
                // Writes the backing fields directly, so the setters' extra lookups don't run; the
                // name comes from the view's "Cost centre" column.
                _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(DataView.Rows[0]["OA_CostCentreID"].ToString());
                _CostCentre = MyDORVOTRO_Tools.GetStringValue(DataView.Rows[0]["Cost centre"].ToString());
                _CostCentreAddress = MyDORVOTRO_Tools.GetStringValue(DataView.Rows[0]["Address"].ToString());
            }

            return true;
        }

        // '''''''''''''''''''''''  PREPARE NEW OBJECT  '''''''''''''''''''''''''''''''''
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            // Passing true clears Location but leaves _ID as it was; Update replaces _ID after a
            // successful insert.
            return PrepareNewProperties(true);
        }

        // '''''''''''''  CLEAR and SET PUBLIC VARIABLES '''''''''''''''''''''''''''''''''''
        private void ClearPublicVariables(bool GetValueByID)
        {
            // Keeps whichever key selects the record and clears the other.
            if (GetValueByID) Location = "";
            else _ID = 0;

            Comment = "";
            _OA_CostCentreID = 0;
            _CostCentre = "";
            _CostCentreAddress = "";
        }

        /// <summary>
        /// Reads the base table with id 0 to get its column structure; SetProperties later writes
        /// Rows[0], so the Insert-mode read must leave a row there.
        /// </summary>
        private bool PrepareNewProperties(bool GetByID = true)
        {
            // Clear public parameters
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables(GetByID);

            // Read table with structure (return empty table)
            MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // Matches nothing as long as no record has id 0.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            // Read from database to dataset
            if (MyDORVOTRO_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Insert, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor");
                return false;
            }

            // Fill public variables
            DataTable_ = WorkingDataTable[0];

            return true;
        } 


        /// <summary>
        /// Copies the public fields into row 0; only the cost centre id is stored, since the name
        /// and address come from the view.
        /// </summary>
        private void SetProperties()
        {
            DataTable_.Rows[0]["Comment"] = Comment;
            DataTable_.Rows[0]["Location"] = Location;

            // Zero means no cost centre, so it is stored as NULL rather than as a zero reference.
            if (_OA_CostCentreID == 0) DataTable_.Rows[0]["OA_CostCentreID"] = DBNull.Value;
            else DataTable_.Rows[0]["OA_CostCentreID"] = _OA_CostCentreID;
        }

        // '''''''''''''''''''''''  SAVE DATA  '''''''''''''''''''''''''''''''''
        public bool Update()
        {
            // Properties are written first so the permission check sees the values about to be
            // saved.
            SetProperties();

            // Also fills PermissionWHERE_String on descriptor entry 0, which the save then uses.
            if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false)
            {
                return false;
            }

            // Check properties...
            if (CheckProperties(UpdateAction) == false)
            {
                return false;
            }

            // Begin, save, then commit or roll back, with IsExternalDBTransaction passed between
            // the calls.
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // _ID is passed by ref so the helper can return the id it assigns.
            var ret = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Location", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            if (ret == false)
            {
                // Rolls back before logging; the message starts with RecordVisualizer's text so
                // the failing record can be identified.
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo");
                return false;
            }

            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // Update object ID
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return true;
        }

        // '''''''''''''''''''''''  DELETE OBJECT  '''''''''''''''''''''''''''''''''
        public bool Delete(string pLocation, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Loads by Location, not id; the license check here comes before any read.
            Location = pLocation;
            ActiveDatabase = pActiveDataBase;

            // Managerial accounting
            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                return false;
            }


            // Uses the Delete action, so a missing row makes GetProperties fail and nothing is
            // deleted.
            if (GetProperties(ActionTypeENUM.ActionType_Delete, false, pIgnoreError) == false) return false;
            return RealDelete();
        }

        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            // This overload goes straight to the id lookup with no license check of its own.
            if (GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError) == false) return false;
            return RealDelete();
        }

        private bool RealDelete()
        {
            // Relies on MySaveDataToDatabase, WorkingDataTable and DataTable_ from the
            // GetProperties call just made by Delete.
            UpdateAction = ActionTypeENUM.ActionType_Delete;

            // Only permission is checked; CheckProperties is not called on the delete path.
            if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false)
            {
                return false;
            }

            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // Same save call as Update, with the Delete action code.
            var ret = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Location", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            if (ret == false)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo");
                return false;
            }

            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return true;
        }

        // '''''''''''''''''''''''''''   Private  '''''''''''''''''''''''''''''''''''

        // ''''''''''  RECORD VISUALIZER '''''''''''''''''
        private string RecordVisualizer()
        {
            // E.g. _ID 12 and Location "Store A" give "OA_CostCentreLocationsID=12 [Store A]" plus
            // a newline.
            return IDFieldName + "=" + _ID + " [" + Location + "]\n";
        }


        // Check properties
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // An error already recorded on ActiveDatabase blocks the save.
            if (ActiveDatabase.IsError()) return false;

            // Managerial accounting
            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                return false;
            }

            // Required fields are checked only for inserts and updates; the parameter shadows the
            // field but Update passes the same value.
            if (UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                // Check Required items
                if (_OA_CostCentreID==0)
                {
                    ActiveDatabase.ErrorAdd(51030, "", "<T>Location</T> [" + Location + "]\nOA_CostCentreLocationsID [" + _ID + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor");
                    return false;
                }

                // Whitespace-only Location counts as missing.
                if (Location.Trim() == "")
                {
                    ActiveDatabase.ErrorAdd(51030, "", "<T>Location</T> [" + Location + "]\nOA_CostCentreLocationsID [" + _ID + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor");
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// Reflects the loaded record, or the id assigned after a successful insert.
        /// </summary>
        public int ID => _ID;
    }
}
