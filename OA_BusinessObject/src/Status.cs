/*
 * Loads, lists, creates, updates and deletes rows of the OA_Status table, each with an integer ID
 * and a Name, through the ORIS_Tools helper and a caller-supplied DataBase that carries the
 * connections, transactions, permission checks and error list. Lists are read from the
 * ViewOA_Status view: ListFillData stores the query settings and ListRefresh runs them, so
 * ListRefresh can later be re-run with a new filter and sort. A single record is loaded by Get,
 * GetByID or AddNew into a one-element table array and edited through Name. Update writes it back
 * and must follow one of those loads, because it reuses the stored table, query settings and
 * UpdateAction. Delete loads the record itself and then removes it in a transaction, and failures
 * are reported to the DataBase's error list and signalled by a false return.
 */
using System;

using System.IO;
using System.Reflection;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Runtime.InteropServices;

using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// ComVisible(true) exposes the class to COM clients, and IDisposable lets callers release the
    /// helper and the cached tables.
    /// </summary>
    [ComVisible(true)]
    public class Status : IDisposable
    {
        #region Private Variables

        /// <summary>
        /// Helper that performs every read, save, transaction and lookup; its ErrorNumber,
        /// ErrorDescription and ErrorCommand hold the details of its last failure, which the error
        /// reports read right after a failed call.
        /// </summary>
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();

        #endregion

        #region Public Variables

        /// <summary>
        /// Table of the single record loaded by GetProperties or PrepareNewProperties;
        /// SetProperties and Update read and write its first row.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();

        /// <summary>
        /// Set by each public entry point (ListFillData, Get, GetByID, AddNew, Delete);
        /// ListRefresh, Update and CheckProperties rely on it already being set.
        /// </summary>
        private DataBase ActiveDatabase;
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Drops the references to the tables and disposes the helper; with disposing false nothing
        /// is released.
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

        #endregion

        #region ClassStatus Method

        public Status()
        {
        }

        #endregion

        #region Properties

        public int ID
        {
            get { return _ID; }
        }

        public string Name
        {
            get { return _Name; }
            // Removes every occurrence of Environment.NewLine, so a name typed over two lines,
            // such as "Open" + NewLine + "Item", is stored as "OpenItem".
            set { _Name = value.Replace(Environment.NewLine, ""); }
        }

        public int PageCount
        {
            // Paging figures come from the list settings filled by the last
            // ListFillData/ListRefresh read; an empty settings array gives 0.
            get { if (MySaveDataToDatabaseForList.Length > 0) return MySaveDataToDatabaseForList[0].PageCount; else return 0; }
        }

        public int RowCount
        {
            get { if (MySaveDataToDatabaseForList.Length > 0) return MySaveDataToDatabaseForList[0].RowCount; else return 0; }
        }

        /// <summary>
        /// Action chosen by the last load: Update for Get and GetByID, Delete for Delete, Insert
        /// for AddNew; Update passes it on to the permission check, the duplicate check and the
        /// save.
        /// </summary>
        public ActionTypeENUM UpdateAction;

        /// <summary>
        /// Lists and permission checks use this view, while the single-record reads and saves work
        /// on TableName.
        /// </summary>
        public string ViewName = "ViewOA_Status";
        public string TableName = "OA_Status";
        public string IDFieldName = "OA_StatusID";
        private int _ID;
        private string _Name;

        #endregion

        #region Lists

        /// <summary>
        /// Get Data into DataTable
        /// </summary>
        /// <param name="pActiveDataBase"></param>
        /// <param name="SELECT_TOP_RecordsCount">If it is different from Zero Select will contain TOP X records</param>
        /// <param name="Filter_String">Filter String</param>
        /// <param name="SORT_String">Sorting String</param>
        /// <param name="PageNumber">Page number</param>
        /// <returns></returns>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable MyListTable = new DataTable();
            // The bool result of ListFillData is dropped, so callers must check the DataBase error
            // list to tell a failed read from an empty one.
            ListFillData(pActiveDataBase, ref MyListTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return MyListTable;
        }

        /// <summary>
        /// Geting data and returning first filled page
        /// </summary>
        /// <param name="ListDataTable"></param>
        /// <param name="SELECT_TOP_RecordsCount">If it is different from Zero Select will contain TOP X records</param>
        /// <param name="Filter_String">Filter String</param>
        /// <param name="SORT_String">Sorting String</param>
        /// <param name="PageNumber">Page number</param>
        /// <returns></returns>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;

            // A fresh one-element settings array and result array are created on each call, so the
            // TOP count and page number of an earlier list are not kept.
            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new System.Data.DataTable[1];

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            // ListRefresh builds the final WHERE text from Filter_String and sets the sort.
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        /// <summary>
        /// Applying new filter and sort, returning first filled page
        /// </summary>
        /// <param name="ListDataTable"></param>
        /// <param name="Filter_String">Filter String</param>
        /// <param name="SORT_String">Sorting String</param>
        /// <returns></returns>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            // Needs a prior ListFillData, which allocates the settings arrays and sets
            // ActiveDatabase; the TOP count and page number stored there are reused, so only the
            // filter and sort change here.
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                // "1=2" matches no row, so an unreadable view still goes through the read and
                // yields an empty result.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // The WHERE text returned by GetViewPermission for this view and filter replaces
                // the filter as the caller gave it.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, (int)ActionTypeENUM.ActionType_None);
            }

            // The list overload also takes both data adapters by reference and the server product
            // version.
            if (!MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_None, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                // After logging, the read is retried with a no-match filter and no sort so the
                // caller is handed an empty result; the retry's own result is ignored.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_None, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                // Any exception from this assignment is swallowed so the method still returns
                // false.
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
        /// Synchronize one record into list DataTable i.e. after creating new record or updating one record. No need to refresh/rellocate whole table
        /// </summary>
        /// <param name="ActiveDatabase"></param>
        /// <param name="ListDataTable"></param>
        /// <param name="ViewName"></param>
        /// <param name="ID_FieldName"></param>
        /// <param name="ID_Values"></param>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            // Refreshes the row with ID ID_Values inside ListDataTable from ViewName, using this
            // class's IDFieldName and the connections and transactions of the DataBase passed in
            // rather than the stored ActiveDatabase.
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        #endregion

        #region Get, Save, Update

        #region Data Get

        /// <summary>
        /// List settings and results are kept apart from the single-record pair below, so
        /// refreshing a list does not disturb a record being edited.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;

        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;

        /// <summary>
        /// Kept between list reads and passed by reference, so the helper can assign them.
        /// </summary>
        SqlDataAdapter DBSqlDataAdapter;
        SqlCeDataAdapter DBCeSqlCeDataAdapter;

        /// <summary>
        /// Lookup by Name: GetProperties clears the ID first and refills it from the row found.
        /// </summary>
        public bool Get(string pName, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            Name = pName;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, false, pIgnoreError);
        }

        /// <summary>
        /// Get(int) and GetByID behave the same: lookup by ID, with Name cleared first and refilled
        /// from the row.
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

        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;

            //Vrednosti javnih promenljivih setuju se na 0 ili String.Empty:
            ClearPublicVariables(GetValueByID);

            //Ako tabela nije dostupna izlazi se
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                // An unreadable table returns false with the properties already cleared and no
                // error logged.
                return false;
            }

            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new System.Data.DataTable[1];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // The ID is an int and is appended directly, e.g. "WHERE OA_StatusID = 12"; a Name has
            // its single quotes doubled and an N prefix, so O'Neil becomes N'O''Neil'.
            if (GetValueByID) MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID; //Normalno trazenje po ID
            else MySaveDataToDatabase[0].WHERE_String = "WHERE [Name]=N'" + MyORIS_Tools.GetStringValue(Name).Replace("'", "''") + "'"; //Trazenje po Name
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            // Single-record read with the Update action; ViewForPermission tells the helper which
            // view the permissions come from.
            if (!MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Update, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            // Only Update and Delete loads fail on no rows; error 51051 is logged just when
            // pIgnoreError is false, and its default of true makes a missing record a silent
            // false.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError) ActiveDatabase.ErrorAdd(51051, "", GetValueByID ? (IDFieldName + " = " + _ID) : ("[Name]='" + MyORIS_Tools.GetStringValue(Name)), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            else
            {
                if (DataTable_.Rows.Count > 0)
                {
                    // Copies the first row back, so a lookup by Name fills the ID and a lookup by
                    // ID fills the Name, both trimmed.
                    _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                    Name = DataTable_.Rows[0]["Name"].ToString().Trim();


                }
            }
            return true;
        }

        #endregion

        #region Prepare for new Record

        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            // Passing true makes ClearPublicVariables blank the Name.
            return PrepareNewProperties(true);
        }

        /// <summary>
        /// Clears only the property that is not the lookup key, keeping the key the caller just
        /// set: an ID lookup clears Name, a Name lookup clears the ID.
        /// </summary>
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

        }

        private bool PrepareNewProperties(bool GetByID)
        {
            UpdateAction = ActionTypeENUM.ActionType_Insert;

            //Vrednosti javnih promenljivih setuju se na 0 ili String.Empty
            ClearPublicVariables(GetByID);
            // ClearPublicVariables(true) leaves the ID as is, so it is reset here and a new record
            // starts with ID 0.
            _ID = 0;

            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new System.Data.DataTable[1];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // The ID 0 read with the Insert action prepares the table that becomes DataTable_ and
            // that Update later writes through.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            if (!MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Insert, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            return true;
        }

        #endregion

        #region Update

        private void SetProperties()
        {
            // Only Name is copied into the row; the ID is handled by the save.
            DataTable_.Rows[0]["Name"] = Name;
        }

        /// <summary>
        /// Uses DataTable_, MySaveDataToDatabase, UpdateAction and ActiveDatabase as a prior Get,
        /// GetByID or AddNew on this instance left them.
        /// </summary>
        public bool Update()
        {
            SetProperties();

            // The permission check can write a permission WHERE into the settings through the ref
            // argument; a refusal returns before any transaction starts.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }
            // Blocks the save when another row already has this Name.
            if (!CheckProperties(UpdateAction))
            {
                return false;
            }

            // IsExternalDBTransaction is filled here and passed unchanged to the rollback or
            // commit, so both end the transaction this begin set up.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // GetHashCode of an int-based enum returns its underlying value, so this passes the
            // action's number like the casts used elsewhere; _ID goes by reference so the save can
            // change it.
            bool Result = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, (int)ActionTypeENUM.ActionType_None, "Name",
                                                                      MySaveDataToDatabase, WorkingDataTable,
                                                                      ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                                                                      ActiveDatabase.CommandTimeout,
                                                                      ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);

            if (!Result)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                // RecordVisualizer prefixes the helper's message with the record, e.g.
                // "OA_StatusID=0 [Open]\n" for a failed insert.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "MelroRo", 0);
                return false;
            }
            else
            {
                MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            }

            // Reads the ID back from the row after the commit, so a newly inserted record reports
            // its new ID.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return true;
        }


        #endregion

        #region Delete

        /// <summary>
        /// The record is loaded with the Delete action first; if it is not found, false is returned
        /// before any transaction.
        /// </summary>
        public bool Delete(string pName, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            Name = pName;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, false, pIgnoreError)) return false;
            return RealDelete();
        }

        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError)) return false;
            return RealDelete();
        }

        /// <summary>
        /// No CheckProperties call here, since duplicate names only matter for inserts and updates.
        /// </summary>
        private bool RealDelete()
        {
            UpdateAction = ActionTypeENUM.ActionType_Delete;

            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            bool Result = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, (int)ActionTypeENUM.ActionType_None, "Name",
                                                                      MySaveDataToDatabase, WorkingDataTable,
                                                                      ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                                                                      ActiveDatabase.CommandTimeout,
                                                                      ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);

            if (!Result)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }
            else
            {
                MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            }
            return true;
        }

        #endregion

        #region Common funcitons

        /// <summary>
        /// Shared by the begin and the commit or rollback in Update and RealDelete.
        /// </summary>
        private bool IsExternalDBTransaction;
        #region RecordVisualizer
        /// <summary>
        /// Builds a one-line record label for error text, e.g. ID 5 and Name "Open" give
        /// "OA_StatusID=5 [Open]\n".
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + " [" + Name + "]" + "\n";
        }
        #endregion RecordVisualizer

        #endregion

        #endregion

        #region Check
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Any error the DataBase already reports through IsError stops the save before the
            // duplicate query.
            if (ActiveDatabase.IsError()) return false;
            if (UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                // Looks for another row with the same Name and a different ID; for an insert the
                // ID is 0, so any row with that Name counts, and renaming ID 3 to a Name held by
                // ID 7 returns "7".
                string str = MyORIS_Tools.GetValue("SELECT [OA_StatusID] FROM [OA_Status] WHERE [Name]=N'" + Name.Replace("'", "''") + "'" + " AND " + IDFieldName + "<>" + ID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // A non-empty result is treated as a clash and logged as error 51133 with the Name
                // and the conflicting ID.
                if (str != "")
                {
                    ActiveDatabase.ErrorAdd(51133, "", "<T>Name</T> [" + Name + "]" + "\n" + "OA_StatusID [" + str + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }
        #endregion
    }
}
