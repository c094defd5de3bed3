/*
 * Reads, edits, deletes and appends rows of the OA_Log table, and expands ID tags in log text into
 * readable names. All database work goes through a DORVOTRO_Tools instance, which is passed both
 * the SQL Server Compact and the SQL Server connections and transactions of a DataBase object. The
 * list path (ListFillData, then ListRefresh) reads the view into a DataTable with permission
 * filtering and paging. The single-record path (Get, edit the public fields, then Update; or
 * Delete) keeps the loaded row in DataTable_ and its read descriptor in MySaveDataToDatabase so
 * the save can write it back. The DataBase given to ListFillData, Get or Delete is kept in
 * ActiveDatabase and reused by later calls, while AddNew uses only the DataBase passed to it.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Reflection;
using GalmeBex;
using System.Runtime.InteropServices;
using System.Globalization;

namespace OA_BusinessObject
{
    /// <summary>
    /// ComVisible exposes this type and its public members to COM clients as well as to .NET
    /// callers.
    /// </summary>
    [ComVisible(true)]
    public class Log : IDisposable
    {
        /// <summary>
        /// Releases the tables and the tools instance; SuppressFinalize tells the garbage collector
        /// no finalization is needed afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        //Dispose(bool disposing) executes in two distinct scenarios
        // disposing=true : when user code directly or indirectly
        // disposing=false: when the garbage collector invokes the finalizer
        protected virtual void Dispose(bool disposing)
        {
            // Managed members are touched only on the explicit Dispose path, since they may
            // already have been collected when a finalizer runs.
            if (disposing)
            {
                //Managed objects
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                MyDORVOTRO_Tools.Dispose();
            }
        }

        //Properties owned by Class, instantiated with create
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Holds the single row read by GetProperties; starts empty, so SetProperties and Update
        /// fail on Rows[0] until a successful Get has filled it.
        /// </summary>
        DataTable DataTable_ = new DataTable();
        DataTable DataTableForCheckProps = new DataTable();
        /// <summary>
        /// Set by ListFillData, Get and Delete, then reused by ListRefresh, Update and
        /// GetMoreDetaledLog, which have no DataBase parameter of their own.
        /// </summary>
        DataBase ActiveDatabase;

        /// <summary>
        /// Reads and permission checks use the view, while writes and row loads use the table. Both
        /// are public fields, so a caller can point the object elsewhere.
        /// </summary>
        public string ViewName = "ViewOA_Log";
        public string TableName = "OA_Log";
        public string IDFieldName = "OA_LogID";

        /// <summary>
        /// Chosen by GetProperties from the calling path (Update from Get, Delete from Delete) and
        /// passed to the permission check and the save.
        /// </summary>
        public ActionTypeENUM UpdateAction;

        //Properties owned by User
        int _ID;
        public string Action;
        public string Comment;
        public string ActionSource;

        public int RecordID;
        public DateTime Date;
        public string Table_Name;

        //Paging result varaibles
        public int PageCount
        {
            // The paging totals are filled in by the tools read inside ListRefresh; before any
            // list call the descriptor array is null and 0 is returned.
            get
            {
                if (MySaveDataToDatabaseForList != null && MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].PageCount;
                else
                    return 0;
            }
        }
        public int RowCount
        {
            get
            {
                if (MySaveDataToDatabaseForList != null && MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].RowCount;
                else
                    return 0;
            }
        }


        /// <summary>
        /// Prepares a one-element read descriptor for the view, then delegates the actual read to
        /// ListRefresh. SELECT_TOP_RecordsCount and PageNumber default to 0 and are passed on
        /// unchanged to the tools read.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref System.Data.DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;

            // Fresh arrays on each call, so paging totals from an earlier list are discarded.
            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            // ListRefresh replaces the WHERE_String set above with the permission-processed
            // filter.
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        /// <summary>
        /// Needs ListFillData to have run first, because it indexes MySaveDataToDatabaseForList[0]
        /// and uses ActiveDatabase. Can be called again with a new filter or sort to re-read the
        /// same list.
        /// </summary>
        public bool ListRefresh(ref System.Data.DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // Without read rights the filter becomes 1=2, which matches no row, so the caller gets
            // an empty result instead of an error.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            else
                MySaveDataToDatabaseForList[0].WHERE_String =
                    ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);

            // The ref adapters are kept in fields so later refreshes pass the same adapter objects
            // back to the tools.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection,
                ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!",
                    MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "JaldaDor");

                // After logging the failure, a second read with the always-false filter and no
                // sort is attempted so the caller may still get a table with no rows.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection,
                    ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                // If that second read also failed, the assignment is skipped silently and the
                // caller's table is left as it was; false is returned either way.
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                { }
                return false;
            }

            ListDataTable = WorkingDataTableForList[0];
            return true;
        }
        /// <summary>
        /// Refreshes one row of an already filled list table from the view by its ID. The lookup
        /// uses this object's IDFieldName field, not the ID_FieldName argument.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable,
            string ViewName, string ID_FieldName, int ID_Values)
        {
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, 
                ViewName, IDFieldName, ID_Values, 
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// List-side state, kept apart from MySaveDataToDatabase so a list read does not disturb a
        /// loaded single record.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        /// <summary>
        /// Loads one record into the public fields and tags the object for a later Update. Returns
        /// false if the table is unreadable, the read fails or no row has this ID.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            return GetProperties(ActionTypeENUM.ActionType_Update);
        }

        //Variables needed for Update
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        /// <summary>
        /// One DataTable per descriptor; index 0 receives the row read by GetProperties and is
        /// handed back to the save in Update and Delete.
        /// </summary>
        private DataTable[] WorkingDataTable;

        /// <summary>
        /// Set by DB_BeginTransaction and passed to commit or rollback, so those two act according
        /// to whether begin found a transaction already open.
        /// </summary>
        private bool IsExternalDBTransaction = false;

        /// <summary>
        /// Shared by Get and Delete; leaves DataTable_ and MySaveDataToDatabase ready for Update or
        /// the delete save.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction)
        {
            UpdateAction = pUpdateAction;
            // Runs after UpdateAction is set: only an insert resets _ID, so for Update and Delete
            // the requested ID survives and is used in the WHERE below.
            ClearPublicVariables();
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
                return false;

            MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // With _ID 42 this gives "WHERE OA_LogID = 42"; unlike the list filter, this string
            // includes the WHERE keyword.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Get, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection,
                ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!",
                    MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "JaldaDor");
                return false;
            }

            // Kept as a field so SetProperties can write edits into this same row and the save
            // sees them.
            DataTable_ = WorkingDataTable[0];

            // Exactly one row is expected. An ID that matches nothing leaves Rows empty, and
            // the method then returns false.
            if (DataTable_.Rows.Count == 0)
                return false;
            // _ID is re-read from the row itself rather than kept from the argument.
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
            Action = DataTable_.Rows[0]["Action"].ToString().Trim();
            Comment = DataTable_.Rows[0]["Comment"].ToString().Trim();
            ActionSource = DataTable_.Rows[0]["ActionSource"].ToString().Trim();
            RecordID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["RecordID"].ToString());
            // The date is turned into text and parsed back with the current culture before being
            // passed to GetDateTimeValue.
            Date = MyDORVOTRO_Tools.GetDateTimeValue(DateTime.Parse(DataTable_.Rows[0]["Date"].ToString()), true);
            Table_Name = DataTable_.Rows[0]["TableName"].ToString().Trim();

            return true;
        }
        /// <summary>
        /// Appends a log row in one INSERT without loading anything into this object, so it needs
        /// no prior Get and does not set ActiveDatabase. RecordID is not written.
        /// </summary>
        public void AddNew(DataBase pActiveDatabase, string Action, string Comment="", string ActionSource="", string TableName = "")
        {
            // Single quotes are doubled so text such as it's becomes it''s inside the SQL literal.
            // Comment uses an N'' literal so Unicode text is kept, and the date is UTC in the
            // sortable "u" format.
            string sqlStr = "INSERT INTO [OA_Log] " +
                "([Action],[Comment],[Date],[OA_UsersID],[ActionSource],[TableName])" +
                "VALUES " +
                "('" + Action.Replace("'","''") + "',"+
                "N'" + Comment.Replace("'", "''") + "'," +
                "'" + DateTime.Now.ToUniversalTime().ToString("u") + "'," +
                pActiveDatabase.OA_UsersID + "," +
                "'" + ActionSource.Replace("'","''") + "'," +
                "'" + TableName.Replace("'", "''") + "'" +
                ")";
            // Runs inside whatever Compact or SQL Server transaction the DataBase currently holds.
            MyDORVOTRO_Tools.RunSQLCommand(sqlStr, pActiveDatabase.DBCeConnection,
            pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, false, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
        }



        /// <summary>
        /// Resets the public fields before a load so values from an earlier record cannot leak into
        /// a failed read.
        /// </summary>
        private void ClearPublicVariables()
        {
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
                _ID = 0;
            Comment = "";

            Action = "";
            Comment = "";
            ActionSource = "";
            RecordID = 0;
            Date = DateTime.Now;
            Table_Name = "";
        }
        /// <summary>
        /// Copies the public fields into the loaded row; the ID column is left untouched.
        /// </summary>
        private void SetProperties()
        {
            DataTable_.Rows[0]["Comment"] = Comment;

            DataTable_.Rows[0]["Action"] = Action;
            DataTable_.Rows[0]["ActionSource"] = ActionSource;
            DataTable_.Rows[0]["RecordID"] = RecordID;
            DataTable_.Rows[0]["Date"] = Date;
            DataTable_.Rows[0]["TableName"] = Table_Name;
        }

        /// <summary>
        /// Saves edits to the record loaded by Get, so Get must have succeeded first. Returns false
        /// if permission or checks fail or the save fails, and rolls back in that last case.
        /// </summary>
        public bool Update()
        {
            // Fields are copied into the row first, so the permission check below sees the edited
            // values.
            SetProperties();

            // May fill PermissionWHERE_String in the descriptor, which the save then uses.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
                return false;

            // Refuses to save while ActiveDatabase already holds an error.
            if (!CheckProperties(UpdateAction))
                return false;

            // The transaction begins only after all checks pass, so an early false return leaves
            // no transaction open.
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, 
                ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
                
            // The save receives _ID by ref and may change it.
            bool result = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1,
            "ActionSource",MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, 
                ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            // On failure the rollback happens before the error is logged, and the message is
            // prefixed with the record's ID from RecordVisualizer.
            if (!result)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!",
                    RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "MelroRo");
                return false;
            }

            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // The ID is taken back from the saved row once the commit is done.
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            return true;
        }

        /// <summary>
        /// Yields for example "OA_LogID=42" and a newline, used to mark which record an error
        /// refers to.
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID + "\n";
        }
        /// <summary>
        /// Loads the record first so the permission check can judge the actual row, then saves it
        /// with the delete action in its own transaction.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            // Returns false without logging if the table is unreadable or no row has this ID.
            if (!GetProperties(ActionTypeENUM.ActionType_Delete))
                return false;

            UpdateAction = ActionTypeENUM.ActionType_Delete;
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName,
                ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
                return false;

            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, 
                ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
                
            bool result = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1,
            "ActionSource", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, 
                ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            if (!result)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                // Errors from this path are reported under the fixed method name "RealDelete".
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!",
                    MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "RealDelete", "MelroRo");
                return false;
            }

            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return true;
        }

        /// <summary>
        /// Only blocks the save when ActiveDatabase already holds an error; the record's own values
        /// are not examined.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError())
                return false;

            return true;
        }

        /// <summary>
        /// Replaces the integer between each known opening and closing tag with a name looked up
        /// through the tools, keeping the tags. For "x&lt;OA_UsersID&gt;5&lt;/OA_UsersID&gt;" the
        /// lookup is GetValue("UserName", "OA_Users", "OA_UsersID=5"), and the 5 is replaced by the
        /// result. Uses ActiveDatabase, so a Get, Delete or ListFillData call must have set it.
        /// </summary>
        public string GetMoreDetaledLog(string LogStr, string TableName)
        {
            string ReplaceID_Str = LogStr;

            // Columns: opening tag, closing tag, column to return, table, ID column. The ParentID
            // row has no lookup of its own; TableName chooses a row from the others instead.
            string[,] Tags = {
                {"<ParentID>","</ParentID>","???","???","???"},
                {"<OA_AccountsID>","</OA_AccountsID>","Account","OA_Accounts","OA_AccountsID"},
                {"<OA_CashflowCategoriesID>","</OA_CashflowCategoriesID>","Abridgment","OA_CashflowCategories","OA_CashflowCategoriesID"},
                {"<OA_CostCentreID>","</OA_CostCentreID>","Name","OA_CostCentre","OA_CostCentreID"},
                {"<OA_CostUnitID>","</OA_CostUnitID>","Name","OA_CostUnit","OA_CostUnitID"},
                {"<OA_CurrenciesID>","</OA_CurrenciesID>","Currency","OA_Currencies","OA_CurrenciesID"},
                {"<OA_DepartmentsID>","</OA_DepartmentsID>","Name","OA_Departments","OA_DepartmentsID"},
                {"<OA_ItemsID>","</OA_ItemsID>","Name","OA_Items","OA_ItemsID"},
                {"<OA_DebitorCreditorID>","</OA_DebitorCreditorID>","Name","OA_DebitorCreditor","OA_DebitorCreditorID"},
                {"<OA_StockUnitsID>","</OA_StockUnitsID>","Unit","OA_StockUnits","OA_StockUnitsID"},
                {"<OA_TransactionTypesID>","</OA_TransactionTypesID>","Name","OA_TransactionTypes","OA_TransactionTypesID"},
                {"<OA_UsersID>","</OA_UsersID>","UserName","OA_Users","OA_UsersID"}
            };

            // Each tag type is scanned separately over the whole string, and later passes see the
            // replacements made by earlier ones.
            for (int t = 0; t < Tags.GetLength(0); t++)
            {
                int SearchPos = 0;

                do
                {
                    // Search
                    SearchPos = ReplaceID_Str.IndexOf(Tags[t, 0], SearchPos);
                    // Stops this tag type when no further opening tag, or no matching closing tag,
                    // is found.
                    if (SearchPos == -1)
                        break;
                    int SearchPos_end = ReplaceID_Str.IndexOf(Tags[t, 1], SearchPos);
                    if (SearchPos_end == -1)
                        break;

                    // With the tag at 1 and the closing tag at 14, the text starts at 1 + 12 = 13
                    // and is 14 - 1 - 12 = 1 character long.
                    string IDValueStr = ReplaceID_Str.Substring(SearchPos + Tags[t, 0].Length, SearchPos_end - SearchPos - Tags[t, 0].Length);

                    int IDValue;
                    // Non-integer contents are left as they are and the scan resumes at the
                    // closing tag. Only the parsed invariant form of the number is placed into the
                    // lookup condition.
                    if (!int.TryParse(IDValueStr, NumberStyles.Integer, CultureInfo.InvariantCulture, out IDValue))
                    {
                        SearchPos = SearchPos_end;
                        continue;
                    }
                    string IDValueSQL = IDValue.ToString(CultureInfo.InvariantCulture);

                    //Construce SQL command
                    string SQLStr = "";
                    // A ParentID is resolved against the table named by the TableName argument
                    // rather than a fixed table.
                    if (Tags[t, 0] == "<ParentID>")
                        SQLStr = ConstruceSQLForLogParent(Tags, TableName, IDValueSQL);
                    else
                        SQLStr = MyDORVOTRO_Tools.GetValue(Tags[t, 2], Tags[t, 3], Tags[t, 4] + "=" + IDValueSQL, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                            ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    // An empty lookup result leaves the ID in place.
                    if (SQLStr != "")
                    {
                        //Replace
                        string str = Tags[t, 0] + IDValueStr + Tags[t, 1];
                        string str_new = Tags[t, 0] + SQLStr + Tags[t, 1];
                        // The replacement text can differ in length from the ID, so the string is
                        // rebuilt around the original span.
                        ReplaceID_Str = ReplaceID_Str.Substring(0, SearchPos) + str_new + ReplaceID_Str.Substring(SearchPos + str.Length);
                        // Continues after the inserted name so text inside it is not scanned
                        // again.
                        SearchPos += str_new.Length;
                    }
                    else
                    {
                        // Resumes at the closing tag, which lies past the current opening tag, so
                        // each step moves forward.
                        SearchPos = SearchPos_end;
                    }
                    
                } while (SearchPos < ReplaceID_Str.Length);
            }


            return ReplaceID_Str;
        }

        /// <summary>
        /// Finds the Tags row whose table matches TableName and looks the parent ID up there.
        /// Returns an empty string, meaning no replacement, when no table matches.
        /// </summary>
        private string ConstruceSQLForLogParent(string[,] Tags, string TableName, string ParentIDValue)
        {
            // Starts at 1 to skip the ParentID row itself.
            for (int p = 1; p < Tags.GetLength(0); p++)
                if (Tags[p, 3] == TableName)
                {
                    return MyDORVOTRO_Tools.GetValue(Tags[p, 2], Tags[p, 3], Tags[p, 4] + "=" + ParentIDValue, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                            ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }

            return "";
        }

        /// <summary>
        /// Read-only; set by Get, Delete and Update.
        /// </summary>
        public int ID
        {
            get { return _ID; }
        }

        public Log()
        { }
    }
}
