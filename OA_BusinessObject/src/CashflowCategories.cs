/*
 * Manages records of a self-referencing cashflow category tree, where each row points to its
 * parent through ParentID. There are two paths. The first is list reads through the view, filtered
 * by read permission and with paging. The second is single-record work: a load by key or by
 * abridgment, or preparing a new record, followed by Update or Delete inside a transaction. The
 * single-record path shares ActiveDatabase, UpdateAction, MySaveDataToDatabase, WorkingDataTable,
 * DataTable_ and ParentDataTable_ between calls. So Get, GetByID or AddNew must run before the
 * public fields are edited and Update is called. ListFillData must run before ListRefresh,
 * PageCount or RowCount.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Data.OleDb;
using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// One instance holds one current record, its parent row and a separate list state. Loading or
    /// preparing another record replaces the arrays that Update and Delete work on.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class CashflowCategories : IDisposable
    {
        /// <summary>
        /// Releases the tables and the helper object through the protected overload. After this the
        /// instance should not be reused, because MyDORVOTRO_Tools has been disposed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // Only the managed references are dropped, and only when called from Dispose. The
            // false path does nothing.
            if (disposing)
            {
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTable_ = null;
                ParentDataTable_ = null;
                DataTableForCheckProps = null;
                MyDORVOTRO_Tools.Dispose();
            }
        }
        /// <summary>
        /// Helper used for every read, save, permission-free query and transaction call. After a
        /// failed call, its ErrorNumber, ErrorDescription and ErrorCommand are copied into
        /// ActiveDatabase.ErrorAdd.
        /// </summary>
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Stored by each public entry point. Update and the check methods rely on the value left
        /// by the last Get, GetByID, AddNew or Delete.
        /// </summary>
        DataBase ActiveDatabase;
        /// <summary>
        /// Set to Update by the Get methods, to Insert by AddNew and to Delete by Delete. Update
        /// passes it to the permission check, CheckProperties and the save call.
        /// </summary>
        public GalmeBex.ActionTypeENUM UpdateAction;
        /// <summary>
        /// Holds the single record row that SetProperties writes into and that Update saves.
        /// </summary>
        System.Data.DataTable DataTable_ = new System.Data.DataTable();
        /// <summary>
        /// Read-only parent row of the current record. FillParentProperties takes ParentAbridgment
        /// and CashflowParentID from it.
        /// </summary>
        System.Data.DataTable ParentDataTable_ = new System.Data.DataTable();
        System.Data.DataTable DataTableForCheckProps = new System.Data.DataTable();

        /// <summary>
        /// The view is used for list reads and for permission lookups. TableName is used for
        /// single-record reads, saves and the checks.
        /// </summary>
        public string ViewName = "ViewOA_CashflowCategories";
        public string TableName = "OA_CashflowCategories";
        public string IDFieldName = "OA_CashflowCategoriesID";

        /// <summary>
        /// Single-entry configuration and result array for list reads. ListFillData recreates them,
        /// and PageCount and RowCount read them back.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private System.Data.DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Adapters are passed by ref into ReadDataFromDatabase, so the ones it creates stay on the
        /// instance between list refreshes.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        public int PageCount
        {
            get
            {
                // Returns the page count the list read left in entry 0. If the array is empty, it
                // returns 0.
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
                // Same as PageCount, but for the total row count reported by the last list read.
                if (MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].RowCount;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Convenience wrapper around ListFillData. It returns the table even when the read failed,
        /// in which case it may hold only the view's columns and no rows.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            System.Data.DataTable ListDataTable = new System.Data.DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return ListDataTable;
        }

        /// <summary>
        /// Builds a fresh one-entry list configuration, so paging values from an earlier list are
        /// discarded. It then delegates the actual read to ListRefresh.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref System.Data.DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;

            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new System.Data.DataTable[MySaveDataToDatabaseForList.Length];

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;// Set WHERE_String also here so as it can be reset if there is not permission for reading
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            // The filter is passed again because ListRefresh always rebuilds WHERE_String from it,
            // after checking read permission.
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }
        /// <summary>
        /// Re-reads the list with a new filter and sort, keeping the table name, top count and page
        /// number stored by ListFillData. Reusing the stored adapters lets repeated refreshes share
        /// them.
        /// </summary>
        public bool ListRefresh(ref System.Data.DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // Without read permission the condition 1=2 matches nothing, so the caller gets an
            // empty result instead of an error.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2"; // Return no data Records because there is no permission for reading
            else
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter,
                ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // The failure is logged first. A second read with the always-false condition and
                // no sort then fills ListDataTable with the view's columns but no rows, so callers
                // bound to it still see the schema.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Assembly.Location),
                    this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                // Return no data Records because there is error in current record
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                // Get Empty columns from ViewOA_CashflowCategories
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter,
                    ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { }
                // Returns false even though ListDataTable has been replaced by the empty-schema
                // table.
                return false;
            }

            // Success hands the caller the table produced by the read, replacing whatever table
            // reference was passed in.
            ListDataTable = WorkingDataTableForList[0];
            return true;
        }

        /// <summary>
        /// Refreshes the row for ID_Values inside an already loaded list table. The ActiveDatabase
        /// parameter hides the field of the same name, so the connection and transactions passed in
        /// are used, not those stored by ListFillData.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, System.Data.DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// Looks up the record by its abridgment text instead of the numeric key, and loads it for
        /// editing.
        /// </summary>
        public bool Get(string pAbridgment, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            CashflowAbridgment = pAbridgment;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, false, pIgnoreError);
        }
        /// <summary>
        /// Loads the record with key pID for editing. Fields from any earlier record are
        /// overwritten or cleared by GetProperties.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        /// <summary>
        /// Does exactly what Get(int, ...) does.
        /// </summary>
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        /// <summary>
        /// Reads two entries in one call. Entry 0 is the record itself, which can be updated and
        /// has its permission filter taken from the view. Entry 1 is the read-only parent, selected
        /// through a subquery on the record's ParentID. Returns false if the table is unreadable or
        /// if no record matched for a non-insert action.
        /// </summary>
        private bool GetProperties(GalmeBex.ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;

            // Keeps the key being searched on and clears the other one, so a stale ID or
            // abridgment cannot leak into the query.
            ClearPublicVariables(GetValueByID);

            // If there is not permission for reading, Return false
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
                return false;

            MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTable = new System.Data.DataTable[MySaveDataToDatabase.Length];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            if (GetValueByID)
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            else
                MySaveDataToDatabase[0].WHERE_String = "WHERE [Abridgment]=N'" + CashflowAbridgment.Trim().Replace("'", "''") + "'";
            MySaveDataToDatabase[0].ViewForPermission = ViewName; // Whene use this field, Load permissions from view and set to PermissionWHERE_String

            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[1].TableName = TableName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            // For ID 15 the parent condition becomes WHERE OA_CashflowCategoriesID IN (SELECT
            // ParentID FROM OA_CashflowCategories WHERE OA_CashflowCategoriesID=15). This yields
            // the parent row, or no row for a top-level record.
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT ParentID FROM " + TableName;
            if (GetValueByID)
                MySaveDataToDatabase[1].WHERE_String = MySaveDataToDatabase[1].WHERE_String + " WHERE " + IDFieldName + "=" + _ID + ")";
            else
                MySaveDataToDatabase[1].WHERE_String = MySaveDataToDatabase[1].WHERE_String + " WHERE [Abridgment]=N'" + MyDORVOTRO_Tools.GetStringValue(CashflowAbridgment).Trim().Replace("'", "''") + "')";

            // A failed read is logged here but does not return, so the method continues with the
            // tables left in WorkingDataTable.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection,
                 ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Assembly.Location),
                    this.GetType().Name, "GetProperties", "JaldaDor", 0);
            }
            DataTable_ = WorkingDataTable[0];
            ParentDataTable_ = WorkingDataTable[1];
            // A missing record makes Update and Delete loads fail. Error 51051 is recorded only
            // when pIgnoreError is false, and the default of true fails silently.
            if (UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError)
                    ActiveDatabase.ErrorAdd(51051, "", (GetValueByID ? IDFieldName + " = " + _ID : "[Abridgment]=N'" + CashflowAbridgment), "",
                        ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Assembly.Location),
                        this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            // Get data from tables in properties
            if (DataTable_.Rows.Count > 0)
            {
                _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                // The backing field is assigned directly so the CashflowComment setter does not
                // rebuild the abridgment. The stored abridgment is then loaded from the row on the
                // next lines.
                _CashflowComment = DataTable_.Rows[0]["Comment"].ToString().Trim();
                CashflowAlternativeComment = DataTable_.Rows[0]["AlternativeComment"].ToString().Trim();
                CashflowParentID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ParentID"].ToString());
                // Captures the ParentID stored in the row before FillParentProperties overwrites
                // CashflowParentID. This lets Update and Delete pass both the old and the new
                // parent to SetLeafAndLevelProperties.
                PreviousParentID = CashflowParentID;
                CashflowAbridgment = DataTable_.Rows[0]["Abridgment"].ToString().Trim();
                CashflowIsLeaf = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["Leaf"].ToString());
            }
            // Takes ParentAbridgment and the parent key from the parent row. A top-level record
            // ends with ParentAbridgment empty and CashflowParentID 0.
            FillParentProperties();
            return true;
        }

        private void FillParentProperties()
        {
            // Both values are reset first, so a missing parent row always yields the top-level
            // values "" and 0.
            ParentAbridgment = "";
            CashflowParentID = 0;
            if (ParentDataTable_.Rows.Count > 0)
            {
                ParentAbridgment = ParentDataTable_.Rows[0]["Abridgment"].ToString().Trim();
                CashflowParentID = int.Parse(ParentDataTable_.Rows[0][IDFieldName].ToString());
            }
        }



        /// <summary>
        /// Prepares a new child under the parent with that abridgment. An empty string prepares a
        /// top-level category.
        /// </summary>
        public bool AddNew(string pParentAbridgment, DataBase pActiveDataBase)
        {
            ParentAbridgment = pParentAbridgment;
            ActiveDatabase = pActiveDataBase;

            return PrepareNewProperties(false);
        }
        /// <summary>
        /// Prepares a new child under the parent with that key. A value of 0 prepares a top-level
        /// category.
        /// </summary>
        public bool AddNew(int pCashflowParentID, DataBase pActiveDataBase)
        {
            CashflowParentID = pCashflowParentID;
            ActiveDatabase = pActiveDataBase;

            return PrepareNewProperties(true);
        }

        /// <summary>
        /// Clears the key that was not supplied: the abridgment when working by ID, the ID
        /// otherwise. CashflowComment, CashflowParentID and ParentAbridgment are left untouched.
        /// </summary>
        private void ClearPublicVariables(bool GetValueByID)
        {
            if (GetValueByID)
                CashflowAbridgment = "";
            else
                _ID = 0;
            PreviousParentID = 0;
            CashflowAlternativeComment = "";
        }

        /// <summary>
        /// Sets the action to Insert. Entry 0 reads the record table with the condition key = 0,
        /// and entry 1 reads the parent either by key or by abridgment, which is the reverse of
        /// GetProperties, where the parent is found through the child.
        /// </summary>
        private bool PrepareNewProperties(bool GetAccountInfoByID)
        {
            UpdateAction = GalmeBex.ActionTypeENUM.ActionType_Insert;

            ClearPublicVariables(GetAccountInfoByID);
            // The ID is zeroed whichever lookup is used, because ClearPublicVariables(true) clears
            // only the abridgment.
            _ID = 0;

            MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTable = new System.Data.DataTable[MySaveDataToDatabase.Length];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName; // Whene use this field, Load permissions from view and set to PermissionWHERE_String

            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[1].TableName = TableName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            if (GetAccountInfoByID)
                MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + "=" + CashflowParentID;
            else
                MySaveDataToDatabase[1].WHERE_String = "WHERE [Abridgment]=N'" + ParentAbridgment.Trim().Replace("'", "''") + "'";

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection,
                 ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Assembly.Location),
                    this.GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            ParentDataTable_ = WorkingDataTable[1];
            // A requested parent that does not exist fails with error 51001. Asking for parent 0
            // or for an empty abridgment skips this check and gives a top-level record.
            if (((GetAccountInfoByID && CashflowParentID > 0) || (!GetAccountInfoByID && ParentAbridgment != "")) && ParentDataTable_.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51001, "", "<T>Parent</T>" + (GetAccountInfoByID ? " ID [" + CashflowParentID + "]" : "[" + ParentAbridgment + "]"),
                    MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Assembly.Location),
                    this.GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            // On the abridgment path this also fills CashflowParentID from the parent row that was
            // found. On the ID path it confirms ParentAbridgment, which the CashflowComment setter
            // needs.
            FillParentProperties();
            return true;
        }

        /// <summary>
        /// Copies the editable public fields into row 0 of the record table before saving.
        /// CashflowIsLeaf and the ID are not written back.
        /// </summary>
        private void SetProperties()
        {
            DataTable_.Rows[0]["Comment"] = CashflowComment;
            DataTable_.Rows[0]["AlternativeComment"] = CashflowAlternativeComment;
            DataTable_.Rows[0]["Abridgment"] = CashflowAbridgment;
            DataTable_.Rows[0]["ParentID"] = CashflowParentID;
        }

        /// <summary>
        /// Order matters. Fields go into the row first, then the permission check runs against that
        /// row, then the business checks, then the save and the leaf/level update run in one
        /// transaction. A failure at any step returns false with the error recorded on
        /// ActiveDatabase.
        /// </summary>
        public bool Update()
        {
            SetProperties();

            // PermissionWHERE_String is passed by ref, so the permission check can change the
            // condition the save will use.
            if(ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false)
                return false;
            if (!CheckProperties(UpdateAction)) return false;

            int IDTemp = -1;

            // The flag set here by ref is handed to the rollback and commit calls below, so both
            // must see the same value.
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // For an int-based enum, GetHashCode returns its numeric value, so the save receives
            // the action as an integer. _ID is passed by ref and may be changed by the save.
            bool OK = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, IDTemp, "Comment", MySaveDataToDatabase, WorkingDataTable,
                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);

            // Runs only after a successful save, inside the same transaction. It gets both the new
            // parent and the parent the record had when it was loaded.
            if (OK) OK = MyDORVOTRO_Tools.SetLeafAndLevelProperties(TableName, IDFieldName, _ID, CashflowParentID, PreviousParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            if (!OK)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                // Set ErrorNumber, ErrorDescription, ErrorCommand because mean maby Permission Error or some unexpected error!
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Assembly.Location),
                    this.GetType().Name, "DBUpdateAction", "MelroRo", 0);
                return false;
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // Reads the key back from the saved row, so after an insert ID reflects what the row
            // holds.
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            return true;
        }
        private string RecordVisualizer()
        {
            // For key 15 and abridgment {Sal} this gives "OA_CashflowCategoriesID=15 [{Sal}]"
            // followed by a newline.
            return IDFieldName + "=" + _ID + " [" + CashflowAbridgment + "]\n";
        }

        /// <summary>
        /// Loads the record with the Delete action, which fails if it does not exist. It then
        /// checks delete permission and refuses while child categories exist, before removing the
        /// row and updating leaf and level data in one transaction.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            if (!GetProperties(GalmeBex.ActionTypeENUM.ActionType_Delete, true, pIgnoreError)) return false;
            UpdateAction = GalmeBex.ActionTypeENUM.ActionType_Delete;
            if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false)
                return false;
            if (!CheckSubAccountExistance()) return false;

            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            int IDTemp = -1;
            // Passes the same field name that Update uses for this argument.
            string Last_UpdatedFieldValues = "Comment";
            bool OK = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, IDTemp, Last_UpdatedFieldValues, MySaveDataToDatabase, WorkingDataTable,
                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);

            // After the load, CashflowParentID and PreviousParentID both hold the removed record's
            // parent, which is the node whose leaf state may change.
            if (OK) OK = MyDORVOTRO_Tools.SetLeafAndLevelProperties(TableName, IDFieldName, _ID, CashflowParentID, PreviousParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            if (!OK)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                // Set ErrorNumber, ErrorDescription, ErrorCommand because mean maby Permission Error or some unexpected error!
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Assembly.Location),
                    this.GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }



        private bool CheckProperties(GalmeBex.ActionTypeENUM UpdateAction)
        {
            // Any error already recorded on ActiveDatabase, including one logged during the
            // earlier load, blocks the save.
            if (ActiveDatabase.IsError()) return false;

            if (UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Delete)
            {
                // Looks for another row with the same abridgment, excluding the current key. For a
                // new record with ID 0, the condition <>0 checks every existing row.
                string sorDB = MyDORVOTRO_Tools.GetValue("SELECT [OA_CashflowCategoriesID] FROM [OA_CashflowCategories] WHERE [Abridgment]=N'" + CashflowAbridgment.Replace("'", "''") + "' AND " + IDFieldName + "<>" + ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (sorDB != "")
                {
                    // Error 51134 reports the clashing abridgment together with the comment and
                    // key of the row that already uses it.
                    ActiveDatabase.ErrorAdd(51134, "", "<T>Abridgment</T> [" + CashflowAbridgment + "]\n<T>Comment</T> [" + MyDORVOTRO_Tools.GetValue("SELECT [Comment] FROM [OA_CashflowCategories] WHERE [OA_CashflowCategoriesID]=" + sorDB, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) + "]\nOA_CashflowCategoriesID [" + sorDB + "]", "", ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Assembly.Location),
                        this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }
            }

            if (!CheckParent()) return false;

            // The descendant check runs only for updates, because a record being inserted cannot
            // yet have descendants.
            if (UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Update)
                if (!CheckParentInProgeny()) return false;

            return true;
        }

        /// <summary>
        /// Rejects a parent that lies below the record in the tree, since that would create a
        /// cycle. The query runs only for the compact edition. For the other connection the method
        /// returns true without checking.
        /// </summary>
        private bool CheckParentInProgeny()
        {
            // Check whene parentID is not descendant to edited record.
            if (ActiveDatabase.isDBCompactEdition)
            {
                if ((MyDORVOTRO_Tools.ExistsIDInProgeny(CashflowParentID, TableName, IDFieldName, _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout)))
                {
                    ActiveDatabase.ErrorAdd(51006, "", "<T>Parent can not be descendant!</T>\n<T>Parent ID</T> " + CashflowParentID + "\n<T>Cashflow</T> [" + CashflowAbridgment + "]", "",
                        ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Assembly.Location),
                        this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }
        private bool CheckParent()
        {
            // Self-parenting is checked only for saved records. A new record has _ID 0, so it
            // cannot match here.
            if (CashflowParentID == _ID && _ID > 0)
            {
                ActiveDatabase.ErrorAdd(51008, "", "<T>Parent can not be itself.</T>\n ID = " + _ID + " ,  ParentID = " + CashflowParentID + " ", "", ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Assembly.Location),
                    this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }
            // Check parent Exists or not but not for Delete
            if (UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Delete && CashflowParentID != 0
                && MyDORVOTRO_Tools.GetValue(IDFieldName, TableName, IDFieldName + "=" + CashflowParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) == "")
            {
                ActiveDatabase.ErrorAdd(51001, "", "CashflowParentID=" + CashflowParentID, "", ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Assembly.Location),
                    this.GetType().Name, "CheckParent", "JaldaDor", 0);
                return false;
            }
            return true;
        }
        private bool CheckSubAccountExistance()
        {
            string Values;
            // Both branches yield the string "1" when at least one row has this record as its
            // parent. The server form always returns 1 or 0 through IF EXISTS.
            if (ActiveDatabase.isDBCompactEdition)
                Values = MyDORVOTRO_Tools.GetValue("1", TableName, " [ParentID] =" + _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
            else
                Values = MyDORVOTRO_Tools.GetValue(" IF EXISTS(SELECT * FROM " + TableName + " WHERE [ParentID] =" + _ID + " ) SELECT 1 ELSE SELECT 0", ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
            // Deletion is refused while children exist, so callers must delete a subtree from the
            // leaves upward.
            if (Values == "1")
            {
                ActiveDatabase.ErrorAdd(51015, "", "[" + CashflowAbridgment.Trim() + "] <T>Category has sub category(s).</T>\n<T>First delete sub category(s).</T>", "", ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Assembly.Location),
                    this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }

            return true;
        }

        #region MyRegion

        /// <summary>
        /// 0 for a record prepared by AddNew until Update reads the saved key back.
        /// </summary>
        private int _ID;
        public int ID
        {
            get { return _ID; }
        }
        /// <summary>
        /// Holds the ParentID read from the loaded row. Both new records and by-ID loads start it
        /// at 0.
        /// </summary>
        public int PreviousParentID; // For Update Levels
        private string _CashflowComment;
        /// <summary>
        /// مبین شرح گردش وجه میالغ فی
        /// <para>برای نوشتن در فیلد نوع شرح گردش وجه استفاده می شود.</para>
        /// </summary>
        public string CashflowComment
        {
            get { return _CashflowComment; }
            // Setting the comment rebuilds the abridgment from ParentAbridgment, so this must be
            // assigned after Get or AddNew has filled the parent. For example, Salary with no
            // parent gives {Sal}, and with parent {Inc} it gives {Inc/Sal}.
            set
            {
                _CashflowComment = value;

                if (ParentAbridgment == null)
                    ParentAbridgment = "";
                // Comments shorter than three characters are used whole. For example, Tx gives
                // {Tx}, and an empty comment gives {}.
                int lenthOfSubstring = 3;
                if (_CashflowComment.Length < 3)
                    lenthOfSubstring = _CashflowComment.Length;
                if (ParentAbridgment.Trim() == "")
                    CashflowAbridgment = "{" + _CashflowComment.Substring(0, lenthOfSubstring) + "}";
                else
                    CashflowAbridgment = ParentAbridgment.Replace("}", "").Trim() + "/" + _CashflowComment.Substring(0, lenthOfSubstring) + "}";
            }
        }
        /// <summary>
        /// مبین شرح جایگزین گردش وجه میالغ فی
        /// برای نوشتن در فیلد نوع شرح جایگزین گردش وجه استفاده می شود.
        /// </summary>
        public string CashflowAlternativeComment;
        /// <summary>
        /// Two-entry configuration built by GetProperties or PrepareNewProperties. Entry 0 is the
        /// record and entry 1 is its parent, and Update and Delete save through it.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private System.Data.DataTable[] WorkingDataTable;
        /// <summary>
        /// Filled by DB_BeginTransaction and read back by the matching commit or rollback.
        /// </summary>
        private bool IsExternalDBTransaction;
        /// <summary>
        ///  مبین شماره  صفت گردش وجه میباشد
        ///  <para>برای نوشتن در فیلد نوع صفت گردش وجه استفاده می شود.</para>
        /// </summary>
        public int CashflowParentID;
        /// <summary>
        ///  مبین اصطلاح مخفف گردش وجه میالغ فی
        ///  <para>این فیلد به صورت خودکار ایجاد شده و در جدول ثبت می شود و غیر قابل تغییر است.</para>   
        /// </summary>
        public string CashflowAbridgment;

        /// <summary>
        ///  مبین اصطلاح مخفف صفت گردش وجه میباشد
        /// </summary>
        public string ParentAbridgment;
        /// <summary>
        /// Filled only from the Leaf column during a load. SetProperties never writes it; leaf
        /// state is changed through SetLeafAndLevelProperties.
        /// </summary>
        public bool CashflowIsLeaf;//Do not change this variable. Because not set in CheckProperty. For determine End path of changes in Activity

        #endregion
    }
}
