/*
 * Loads, edits, saves and deletes one row of OA_Users through the GalmeBex ORIS_Tools helper, and
 * fills list tables from the users view, all against a DataBase object the caller supplies. List
 * reads go through ListFillData, which sets up a one-element list description; ListRefresh then
 * narrows it by department subtree and view permissions and reads it into the caller's table.
 * Single-record work starts with Get, GetByID or AddNew, which load a row or a blank template into
 * DataTable_ and the public fields; the caller edits those fields and calls Update, which copies
 * them back, validates, saves inside a transaction and may reconnect the session. Delete reloads
 * the row, removes dependent rows and then the user in one transaction. Every step reads the
 * ActiveDatabase and MySaveDataToDatabase state left by the entry point, so Update must follow a
 * load on the same instance.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Runtime.InteropServices;
using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// ComVisible exposes this class and its public members to COM clients as well as .NET callers.
    /// </summary>
    [ComVisible(true)]
    public class Users : IDisposable
    {
        #region Variables

        /// <summary>
        /// Connection, transaction, current-user and error context; each public entry point stores
        /// the DataBase it receives here and every private step reads it, so private methods and
        /// Update assume an earlier entry point on this instance has set it.
        /// </summary>
        DataBase ActiveDatabase;

        /// <summary>
        /// Set to Update or Delete by GetProperties, to Insert by PrepareNewProperties and to
        /// Delete by RealDelete; Update and RealDelete pass it to the save helper as an integer
        /// through GetHashCode.
        /// </summary>
        public ActionTypeENUM UpdateAction;

        // Private Variables
        private int _ID;
        /// <summary>
        /// Written only through the UserName property, so stored names never contain line breaks.
        /// </summary>
        private string _UserName;

        /// <summary>
        /// Shared helper for every database call; after a failed call its ErrorNumber,
        /// ErrorDescription and ErrorCommand are read, so they must be taken before the next helper
        /// call.
        /// </summary>
        GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        /// <summary>
        /// Single-record table: after a load it is the same object as WorkingDataTable[0], so the
        /// values SetProperties writes into it are the ones the save helper later sends to the
        /// database.
        /// </summary>
        DataTable DataTable_ = new DataTable();
        DataTable DataTableForCheckProps = new DataTable();

        // Public Variables
        public string Password = "";
        /// <summary>
        /// Plain-text password; after a load it is filled only for the current user or when the
        /// current user's DepartmentParentID is 0, and otherwise stays empty.
        /// </summary>
        public string ConfirmPassword = "";
        /// <summary>
        /// Zero stands for no department and is written to the database as NULL by SetProperties.
        /// </summary>
        public int OA_DepartmentsID = 0;
        /// <summary>
        /// Display name read from OA_Departments during a load; SetProperties never writes it back.
        /// </summary>
        public string Department = "";
        public bool Disable = false;
        public bool NeedsChange = true;
        public string Comment = "";
        public bool ShowUser = true;
        /// <summary>
        /// Zero stands for no question and is stored as NULL; Question and Answer are loaded and
        /// saved only when the record is the current user's own.
        /// </summary>
        public int Question = 0;
        public string Answer = "";

        //View and table names
        public string ViewName = "ViewOA_Users";
        /// <summary>
        /// TableName is the table that is read for single records and written by saves; ViewName
        /// feeds list reads and permission checks; IDFieldName is the key column used in every
        /// WHERE string.
        /// </summary>
        public string TableName = "OA_Users";
        public string IDFieldName = "OA_UsersID";

        /// <summary>
        /// List read state is kept apart from the single-record arrays, so refreshing a list does
        /// not disturb a record being edited.
        /// </summary>
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Both adapters are passed by reference to the read helper and kept on the instance
        /// between list refreshes.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter = null;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter = null;

        /// <summary>
        /// Single-record read and save description: slot 0 describes the OA_Users row, and after
        /// GetProperties slot 1 describes the read-only department row.
        /// </summary>
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        /// <summary>
        /// DB_BeginTransaction receives this by reference, and the same value then goes to
        /// DB_CommitTransaction or DB_RollbackTransaction.
        /// </summary>
        public bool IsExternalDBTransaction;        // Ако е true тогава транзакцията се стартира от друг, външен обект и този клас само я използва

        /// <summary>
        /// Text that GetProgeny fills for the current user's department; ListRefresh places it
        /// verbatim inside an IN(...) list.
        /// </summary>
        private string CombineParenIDs = "";

        #endregion

        #region IDisposable Methods
        /// <summary>
        /// Runs the managed cleanup below and then tells the garbage collector that no finalization
        /// is needed.
        /// </summary>
        public void Dispose()
        {
            //Do your cleanup here
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path does work: the tables are released and the helper is disposed,
        /// so this instance must not be used after Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTableForCheckProps = null;
                DataTable_ = null;

                MyORIS_Tools.Dispose();
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Read-only; it changes through Get or Delete by ID, through loading a row, and after a
        /// successful Update.
        /// </summary>
        public int ID
        {
            get { return _ID; }
        }

        public string UserName
        {
            get { return _UserName; }
            // Every Environment.NewLine sequence is removed, so on Windows "ann\r\nlee" becomes
            // "annlee"; assigning null throws a NullReferenceException from Replace.
            set { _UserName = value.Replace(System.Environment.NewLine, ""); }
        }


        //Combined Properties
        public int PageCount
        {
            // Reads the page count the list read left in slot 0; this needs ListFillData first,
            // because before that the array is null.
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].PageCount;
                else
                    return 0;
            }
        }
        /// <summary>
        /// Same source and precondition as PageCount, but returns the row count of the last list
        /// read.
        /// </summary>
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
        #endregion

        #region GetDataTable
        // SELECT_TOP_RecordsCount = 0 -> all records
        // SELECT_TOP_RecordsCount > 0 -> TOP records
        // PageNumber = 0 -> без странициране
        // PageNumber > 0 -> Записите започват от реда :SELECT_TOP_RecordsCount * PageNumber

        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            // Always returns a new table and drops ListFillData's boolean, so a failed read shows
            // up only as an empty table and an entry in ActiveDatabase's error list.
            DataTable TmpDataTable = new DataTable();

            ListFillData(pActiveDataBase, ref TmpDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);

            return TmpDataTable;
        }
        #endregion

        #region ListFillData
        // SELECT_TOP_RecordsCount = 0 -> all records
        // SELECT_TOP_RecordsCount > 0 -> TOP records
        // PageNumber = 0 -> без странициране
        // PageNumber > 0 -> Записите започват от реда :SELECT_TOP_RecordsCount * PageNumber

        public bool ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            // Each call replaces the list arrays, so the TOP count and page number given here hold
            // for every later ListRefresh until ListFillData is called again.
            ActiveDatabase = pActiveDatabase;

            MySaveDataToDatabaseForList = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];

            //Data Table for Reading
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            // ListRefresh can also be called on its own later to re-read with a new filter or sort
            // while keeping the paging set here.
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        private void FillCombineParenIDs()
        {
            // Cleared first so that a repeated call does not keep IDs from an earlier call.
            CombineParenIDs = "";

            // The Compact Edition and server paths differ only in the connection and transaction
            // pair they pass; both look up descendants of the current user's department in
            // OA_Departments.
            if (ActiveDatabase.isDBCompactEdition == true)
            {
                MyORIS_Tools.GetProgeny(ref CombineParenIDs, "OA_Departments", "OA_DepartmentsID", ActiveDatabase.OA_DepartmentsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.CommandTimeout);
            }
            else
            {
                MyORIS_Tools.GetProgeny(ref CombineParenIDs, "OA_Departments", "OA_DepartmentsID", ActiveDatabase.OA_DepartmentsID.ToString(), ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            }
        }

        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            // Non-administrators see only users in their department subtree: a filter "Disable=0"
            // becomes "Disable=0 AND  OA_DepartmentsID IN(<ids>)", and an empty filter becomes
            // just the IN clause.
            if (ActiveDatabase.UserIsAdministrator == false)
            {
                FillCombineParenIDs();

                // The Trim check stops a blank or whitespace-only filter from leaving a dangling
                // AND in front of the department clause.
                if (Filter_String.Trim() != "")
                    Filter_String = Filter_String + " AND ";
                Filter_String = Filter_String + " OA_DepartmentsID IN(" + CombineParenIDs + ")";
            }

            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;


            // When the view is not readable, "1=2" matches no row, so the read returns the columns
            // with no data; otherwise GetViewPermission builds the WHERE text from the view name
            // and the filter.
            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            else
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);

            // The helper receives both the Compact Edition and the server connection sets plus the
            // server version, and the adapters are updated by reference for later refreshes.
            if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                          ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                          ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans,
                                          ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion) == false)
            {
                // The failure is recorded in ActiveDatabase's error list with the helper's details
                // before the fallback read overwrites them.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                                        "ListRefresh", "JaldaDor");


                // Връща Empty Datatable при възникване на Exception при четене
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                // The fallback read uses the "1=2" filter and no ordering to get an empty table
                // with the view's columns; its result is not checked.
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                                  ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                                  ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans,
                                                  ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                // Whatever table the fallback read left is handed to the caller, and the method
                // still reports false.
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { }

                return false;
            }

            // The caller's reference is replaced by the helper's table; the table the caller
            // passed in is not filled in place.
            ListDataTable = WorkingDataTableForList[0];

            return true;
        }

        //Must be SELECT datatable for more specific query
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            // Re-reads from the given view the single row whose IDFieldName column equals
            // ID_Values and merges it into ListDataTable, using the connections and transactions
            // of the DataBase passed in rather than the stored one.
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values,
                                                       ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                       ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        #endregion

        #region Properties functions
        #region public bool Get(string pUserName, bool pIgnoreError = true)
        /// <summary>
        /// Looks the user up by name; GetProperties clears _ID first and then fills it from the row
        /// that is found.
        /// </summary>
        public bool Get(string pUserName, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            UserName = pUserName;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, false, pIgnoreError);
        }
        #endregion public bool Get(string pUserName, bool pIgnoreError = true)

        #region public bool Get(int pID, bool pIgnoreError = true)
        /// <summary>
        /// Looks the user up by key; UserName is cleared and then refilled from the row.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true) // За обекта от вида Get(pID ...)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        #endregion public bool Get(int pID, bool pIgnoreError = true)

        #region public bool GetByID(int pID, bool pIgnoreError = true)
        /// <summary>
        /// Follows exactly the same path as Get(int, ...).
        /// </summary>
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)  // специфичен метод за списъци с множество елементи, за да не се припокриват с обикновения Get(string pUserName)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        #endregion public bool GetByID(int pID, bool pIgnoreError = true)

        #region bool GetProperties(ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        /// <summary>
        /// Loads one user and that user's department into WorkingDataTable and copies the values
        /// into the public fields. It returns false when the view is not readable, when the read
        /// fails, or when no row matches.
        /// </summary>
        bool GetProperties(ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        {

            UpdateAction = pUpdateAction;
            // Keeps the key being searched (ID or UserName) and clears the other one, along with
            // the editable fields.
            ClearPublicVariables(GetValueByID);


            // An unreadable table returns false without adding any error.
            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
                return false;


            // Two read slots: the user row to edit and the department row that supplies the
            // display name.
            MySaveDataToDatabase = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTable = new DataTable[2];

            MySaveDataToDatabase[0].TableName = TableName;
            // The full column list, including the password and answer bytes, is read so that the
            // same row can later be saved back.
            MySaveDataToDatabase[0].SQL_SELECT_String = "SELECT [OA_UsersID],[UserName],[OA_DepartmentsID],[Disable],[ShowUser],[Comment],[Password],[Question],[Answer],[NeedsChange] FROM [OA_Users]";
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // By key, _ID 12 gives "WHERE OA_UsersID = 12"; by name, single quotes are doubled and
            // N marks a Unicode literal, so O'Neil gives "WHERE UserName  =N'O''Neil'".
            if (GetValueByID == true)
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            else
                MySaveDataToDatabase[0].WHERE_String = "WHERE UserName  =N'" + MyORIS_Tools.GetStringValue(UserName).Replace("'", "''") + "'";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;


            // The department slot is marked not for update, so the save helper is told to skip it;
            // its subquery finds the department of the same user as slot 0.
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[1].TableName = "OA_Departments";
            MySaveDataToDatabase[1].ID_FieldName = "OA_DepartmentsID";
            if (GetValueByID == true)
                MySaveDataToDatabase[1].WHERE_String = "WHERE OA_DepartmentsID IN (SELECT OA_DepartmentsID FROM OA_Users WHERE " + IDFieldName + " = " + _ID + ")";
            else
                MySaveDataToDatabase[1].WHERE_String = "WHERE OA_DepartmentsID IN (SELECT OA_DepartmentsID FROM OA_Users WHERE UserName  =N'" + UserName.Replace("'", "''") + "')";



            if (MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable,
                                                  ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                                  ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                                                  ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                                        "GetProperties", "JaldaDor");
                return false;
            }

            // From here on DataTable_ and WorkingDataTable[0] are the same object.
            DataTable_ = WorkingDataTable[0];

            // A missing row always returns false; the error is recorded only when pIgnoreError is
            // false, with the key or name that was searched.
            if ((UpdateAction != ActionTypeENUM.ActionType_Insert) && DataTable_.Rows.Count == 0)
            {
                if (pIgnoreError == false)
                    ActiveDatabase.ErrorAdd(51051, "", GetValueByID == true
                                                ? IDFieldName + " = " + _ID.ToString()
                                                : "UserName=" + UserName, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                                                "GetProperties", "JaldaDor");
                return false;
            }



            // The previous check ensures row 0 exists here, because GetProperties is only called
            // with Update or Delete actions.
            if (DataTable_.Rows.Count >= 0)
            {
                // Taking _ID and UserName from the row completes whichever key was not used for
                // the search.
                _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                UserName = DataTable_.Rows[0]["UserName"].ToString().Trim();
                OA_DepartmentsID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_DepartmentsID"].ToString());
                Department = "";
                // Department stays empty when the user has no department row.
                if (WorkingDataTable[1].Rows.Count > 0)
                    Department = MyORIS_Tools.GetStringValue(WorkingDataTable[1].Rows[0]["Name"].ToString().Trim());
                Disable = MyORIS_Tools.GetBooleanValue(DataTable_.Rows[0]["Disable"].ToString());
                NeedsChange = MyORIS_Tools.GetBooleanValue(DataTable_.Rows[0]["NeedsChange"].ToString());
                ShowUser = MyORIS_Tools.GetBooleanValue(DataTable_.Rows[0]["ShowUser"].ToString());
                Comment = DataTable_.Rows[0]["Comment"].ToString().Trim();


                // Secrets are reset first, so they keep a value only when one of the conditions
                // below holds.
                Password = "";
                ConfirmPassword = "";
                Answer = "";
                Question = 0;

                // The password is turned back into text only for the current user's own record or
                // when the current user's DepartmentParentID is 0; the DBNull check avoids a cast
                // failure on a NULL column.
                if ((ActiveDatabase.OA_UsersID == _ID) || (ActiveDatabase.DepartmentParentID == 0))
                {
                    if (DBNull.Value.Equals(DataTable_.Rows[0]["Password"]) == false)
                        Password = MyORIS_Tools.DecreptPassword((Byte[])DataTable_.Rows[0]["Password"]);
                    ConfirmPassword = Password;
                }

                // The security question and answer are loaded only for the current user's own
                // record.
                if (ActiveDatabase.OA_UsersID == _ID)
                {
                    Question = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["Question"].ToString());

                    if (DBNull.Value.Equals(DataTable_.Rows[0]["Answer"]) == false)
                        Answer = MyORIS_Tools.DecreptPassword((Byte[])DataTable_.Rows[0]["Answer"]);
                }

            }

            return true;
        }
        #endregion bool GetProperties(string pUpdateAction, bool GetValueByID, bool pIgnoreError = true)

        #region public bool AddNew()
        /// <summary>
        /// Prepares an insert: UpdateAction becomes Insert and DataTable_ gets the table layout,
        /// after which the caller sets fields and calls Update.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties(true);
        }
        #endregion public bool AddNew()

        #region void ClearPublicVariables(bool GetValueByID)
        /// <summary>
        /// GetValueByID true keeps _ID and clears UserName, false keeps UserName and clears _ID;
        /// Department is not touched here because GetProperties sets it on its own.
        /// </summary>
        void ClearPublicVariables(bool GetValueByID)
        {
            if (GetValueByID == true)
                UserName = "";
            else
                _ID = 0;

            Password = "";
            ConfirmPassword = "";
            OA_DepartmentsID = 0;
            Disable = false;
            NeedsChange = true;
            ShowUser = true;
            Comment = "";
            Question = 0;
            Answer = "";
        }
        #endregion void ClearPublicVariables(bool GetValueByID)

        #region bool PrepareNewProperties(bool GetAccountInfoByID)
        bool PrepareNewProperties(bool GetAccountInfoByID)
        {

            // Insert mode also affects SetProperties: on an insert the password is always written.
            UpdateAction = ActionTypeENUM.ActionType_Insert;

            ClearPublicVariables(GetAccountInfoByID);

            // A single read slot with an ID-0 filter; SetProperties later writes into Rows[0] of
            // the result, so Update after AddNew depends on this read leaving a row there.
            MySaveDataToDatabase = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            if (MyORIS_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable,
                                                  ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                                  ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                                                  ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                                        "PrepareNewProperties", "JaldaDor");
                return false;
            }

            // DataTable_ again aliases slot 0, so the values SetProperties writes go into the
            // table the save helper uses.
            DataTable_ = WorkingDataTable[0];

            return true;
        }
        #endregion bool PrepareNewProperties()
        #endregion Properties functions

        #region Table functions
        #region bool SetProperties()
        /// <summary>
        /// Copies the public fields into row 0 of DataTable_. Plain fields are always written; the
        /// password only for the user's own record, for an administrator or on insert; the question
        /// and answer only for the user's own record. It returns false when encrypting fails.
        /// </summary>
        bool SetProperties()
        {
            DataTable_.Rows[0]["UserName"] = UserName;
            // Zero becomes NULL; any other value is stored as it is.
            if (OA_DepartmentsID == 0)
                DataTable_.Rows[0]["OA_DepartmentsID"] = DBNull.Value;
            else
                DataTable_.Rows[0]["OA_DepartmentsID"] = OA_DepartmentsID;
            DataTable_.Rows[0]["Disable"] = Disable;
            DataTable_.Rows[0]["NeedsChange"] = NeedsChange;
            DataTable_.Rows[0]["ShowUser"] = ShowUser;
            DataTable_.Rows[0]["Comment"] = Comment;
            // When this condition is false, the Password column is left untouched, so the stored
            // bytes are saved back unchanged.
            if ((ActiveDatabase.OA_UsersID == _ID) || (ActiveDatabase.UserIsAdministrator == true) || (UpdateAction == ActionTypeENUM.ActionType_Insert))
            {
                Byte[] MyValue = MyORIS_Tools.EncreptPassword(Password);
                // EncreptPassword reports failure through ErrorNumber instead of throwing;
                // ClearError is needed so that the next helper call does not see this error.
                if (MyORIS_Tools.ErrorNumber != 0)
                {
                    ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "", "Maximum 128 char!", MyORIS_Tools.ErrorCommand,
                                            ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                                            "SetProperties", "JaldaDor");
                    MyORIS_Tools.ClearError();

                    return false;
                }
                else
                    DataTable_.Rows[0]["Password"] = MyValue;
            }
            // When the record is the current user's own, a Question of 0 is saved as NULL and the
            // answer is encrypted in the same way as the password.
            if (ActiveDatabase.OA_UsersID == _ID)
            {
                if (Question == 0)
                    DataTable_.Rows[0]["Question"] = DBNull.Value;
                else
                    DataTable_.Rows[0]["Question"] = Question;
                Byte[] MyValue = MyORIS_Tools.EncreptPassword(Answer);
                if (MyORIS_Tools.ErrorNumber != 0)
                {
                    ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "", "[Answer]. Maximum 128 char!", MyORIS_Tools.ErrorCommand,
                                            ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                                            "SetProperties", "JaldaDor");
                    MyORIS_Tools.ClearError();

                    return false;
                }
                else
                    DataTable_.Rows[0]["Answer"] = MyValue;
            }


            return true;
        }
        #endregion bool SetProperties()

        #region public bool Update()
        /// <summary>
        /// Order matters: the fields are copied into the row, then validated, and only then is a
        /// transaction opened, so a failed check leaves no transaction open. A load through Get,
        /// GetByID or AddNew must come first.
        /// </summary>
        public bool Update(bool ReconectDatabase = true)
        {
            if (SetProperties() == false)
                return false;

            if (CheckProperties(UpdateAction) == false)
                return false;


            // The transaction fields of ActiveDatabase are passed by reference so the helper can
            // set them for the calls that follow.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction,
                                             ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                             ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // Saves the slots described by MySaveDataToDatabase, receives the key through _ID, and
            // passes the action-log flag and the current user's ID for logging.
            bool WorkResult = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "UserName",
                                                                       MySaveDataToDatabase, WorkingDataTable,
                                                                       ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                                                       ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                                                                       ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog,
                                                                       ActiveDatabase.OA_UsersID, this.GetType().Name);

            // On failure the transaction is rolled back and the error text starts with
            // RecordVisualizer, for example "OA_UsersID=12 [ann]".
            if (WorkResult == false)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                                        "Update", "MelroRo");
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // After the commit, _ID is taken from the key column of the saved row.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            // Pass false to skip re-opening the connection after editing one's own account.
            if (ReconectDatabase == true)
            {
                if (ReconectDatabaseInCaseSameUser() == false)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// When the saved record is the current user's and its name or password differs from the
        /// session credentials, the connection is opened again with the new ones. It returns true
        /// when nothing needs doing or when the connection details are blank.
        /// </summary>
        private bool ReconectDatabaseInCaseSameUser()
        {
            if (ActiveDatabase.OA_UsersID == this.ID)
            {
                if ((ActiveDatabase.OA_UserName != this.UserName) ||
                    (ActiveDatabase.OA_UserPassword != this.Password))
                {
                    // Compact Edition reconnects only when DatabaseName is set; the server path
                    // reconnects when either SQLServer or ConnectionString is set, reusing the
                    // stored server settings.
                    if (ActiveDatabase.isDBCompactEdition == true)
                    {
                        if (ActiveDatabase.DatabaseName.Trim() != "")
                        {
                            if (ActiveDatabase.DatabaseConnection(ActiveDatabase.DatabaseName, this.UserName, this.Password,
                                                                    false, false, 4091, 0,
                                                                    false, false,
                                                                    "", "") == false)
                            {
                                return false;
                            }
                        }
                    }
                    else
                        if ((ActiveDatabase.SQLServer.Trim() != "") || (ActiveDatabase.ConnectionString.Trim() != ""))
                        {
                            if (ActiveDatabase.DatabaseConnection(ActiveDatabase.SQLServer, ActiveDatabase.UseWindowsAuthentication,
                                                                    ActiveDatabase.DatabaseUserName, ActiveDatabase.DatabaseUserPassword,
                                                                    ActiveDatabase.DatabaseName, ActiveDatabase.ConnectionTimeout, ActiveDatabase.CommandTimeout,
                                                                    this.UserName, this.Password,
                                                                    false, false, false, false,
                                                                    "", "", ActiveDatabase.ConnectionString) == false)
                            {
                                return false;
                            }
                        }
                }
            }

            return true;
        }
        #endregion public bool Update()

        #region Delete
        /// <summary>
        /// Изтриване по код
        /// </summary>
        public bool Delete(string pUserName, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Loads the row by name with the Delete action; any load failure stops the delete
            // before a transaction is opened.
            UserName = pUserName;
            ActiveDatabase = pActiveDataBase;


            if (GetProperties(ActionTypeENUM.ActionType_Delete, false, pIgnoreError) == false)
                return false;

            return RealDelete();
        }

        /// <summary>
        /// Изтриване по код
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Same as the name overload, but the row is loaded by key.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            if (GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError) == false)
                return false;

            return RealDelete();
        }

        private bool RealDelete()
        {
            // The checks run before the transaction begins, so a refused delete opens no
            // transaction.
            UpdateAction = ActionTypeENUM.ActionType_Delete;

            if (CheckProperties(UpdateAction) == false)
                return false;

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction,
                                             ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                             ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);


            // За да не даде грешка констрейнт от страна на таблица [OA_MenuDesable] трябва първо да изтрия наличните данни в нея
            MyORIS_Tools.RunSQLCommand("DELETE [OA_MenuDesable] WHERE " + IDFieldName + "=" + _ID, ActiveDatabase.DBCeConnection,
                                       ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans,
                                       ActiveDatabase.oTrans);
            // The other per-user tables are emptied in the same way inside the same transaction;
            // their results are not checked, and only the final save result decides between
            // rollback and commit.
            MyORIS_Tools.RunSQLCommand("DELETE [OA_OperPeriods] WHERE " + IDFieldName + "=" + _ID, ActiveDatabase.DBCeConnection,
                                       ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans,
                                       ActiveDatabase.oTrans);
            MyORIS_Tools.RunSQLCommand("DELETE [OA_TablePermissions] WHERE " + IDFieldName + "=" + _ID, ActiveDatabase.DBCeConnection,
                                       ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans,
                                       ActiveDatabase.oTrans);
            MyORIS_Tools.RunSQLCommand("DELETE [OA_ViewPermissions] WHERE " + IDFieldName + "=" + _ID, ActiveDatabase.DBCeConnection,
                                       ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans,
                                       ActiveDatabase.oTrans);
            MyORIS_Tools.RunSQLCommand("DELETE [OA_MacroDesable] WHERE " + IDFieldName + "=" + _ID, ActiveDatabase.DBCeConnection,
                                       ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans,
                                       ActiveDatabase.oTrans);



            // With the Delete action, the save helper removes the user row loaded by
            // GetProperties.
            bool WorkResult = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "UserName",
                                                                       MySaveDataToDatabase, WorkingDataTable,
                                                                       ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                                                       ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                                                                       ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog,
                                                                       ActiveDatabase.OA_UsersID, this.GetType().Name);

            // The rollback also undoes the dependent-row deletes above, because they ran on the
            // same transaction.
            if (WorkResult == false)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                                        "RealDelete", "MelroRo");
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);


            return true;
        }
        #endregion
        #endregion Table functions

        #region Common functions
        #region RecordVisualizer()
        /// <summary>
        /// Builds the record label used in error messages, for example ID 12 and name ann give
        /// "OA_UsersID=12 [ann]\n".
        /// </summary>
        string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + " [" + UserName + "]\n";
        }
        #endregion RecordVisualizer()

        #region CheckProperties(bool Delete = false)
        /// <summary>
        /// Checks business rules for the given action against the current user held in
        /// ActiveDatabase. Each broken rule adds one error and returns false at once, so only the
        /// first failure is reported.
        /// </summary>
        bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Any error already recorded on ActiveDatabase blocks the action, so errors from
            // earlier calls must be cleared before a save can go through.
            if (ActiveDatabase.IsError() == true)
                return false;

            // When the current user's DepartmentParentID is non-zero, a non-empty password on
            // someone else's record is refused; such a record loads with an empty password, so an
            // untouched one passes.
            if (UpdateAction == ActionTypeENUM.ActionType_Update)
                if ((ActiveDatabase.DepartmentParentID != 0) && (ActiveDatabase.OA_UsersID != _ID) && (Password != ""))
                {
                    ActiveDatabase.ErrorAdd(51081, "", "<T>You can change only your password.</T>\n<T>Only administrator can change other user password.</T>", "",
                                ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                                "CheckProperties", "MelroRo");
                    return false;
                }

            // Current users cannot move their own record to a different department from the one
            // ActiveDatabase holds for them.
            if (UpdateAction == ActionTypeENUM.ActionType_Update)
                if ((ActiveDatabase.OA_UsersID == _ID) && (ActiveDatabase.OA_DepartmentsID != OA_DepartmentsID))
                {
                    ActiveDatabase.ErrorAdd(51191, "", "<T>You can change [Department] field only for sub department users.</T>", "",
                                ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                                "CheckProperties", "MelroRo");
                    return false;
                }
            // Both fields load with the same value, so this check fails only when the caller sets
            // them differently.
            if ((UpdateAction == ActionTypeENUM.ActionType_Insert) || (UpdateAction == ActionTypeENUM.ActionType_Update))
            {
                if (ConfirmPassword != Password)
                {
                    ActiveDatabase.ErrorAdd(51082, "", "<T>Password and confirmed password must be equal.</T>", "",
                                ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                                "CheckProperties", "MelroRo");
                    return false;
                }
            }


            // Reads the stored Disable value; changing it is refused when the target user is in
            // the current user's own department, e.g. both in department 5 with stored false and
            // new true.
            if (UpdateAction == ActionTypeENUM.ActionType_Update)
            {
                bool isDisable = MyORIS_Tools.GetBooleanValue(MyORIS_Tools.GetValue("Disable", "OA_Users", "OA_UsersID=" + _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if ((isDisable != Disable) && (ActiveDatabase.OA_DepartmentsID == OA_DepartmentsID))
                {
                    ActiveDatabase.ErrorAdd(51191, "", "<T>You can change [Disable] field only for sub department users.</T>", "",
                                ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                                "CheckProperties", "MelroRo");
                    return false;
                }
            }

            // A new user cannot be placed in the department equal to the current user's
            // DepartmentParentID.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
                if (ActiveDatabase.DepartmentParentID == OA_DepartmentsID)
                {
                    ActiveDatabase.ErrorAdd(51083, "", "<T>You can add new user in child department(s).</T>", "",
                                ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                                "CheckProperties", "MelroRo");
                    return false;
                }


            // A delete is refused for one's own record and for users in the department equal to
            // the current user's DepartmentParentID.
            if (UpdateAction == ActionTypeENUM.ActionType_Delete)
            {
                if (ActiveDatabase.OA_UsersID == _ID)
                {
                    ActiveDatabase.ErrorAdd(51084, "", "<T>You can delete users in child department(s).</T>", "",
                                ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                                "CheckProperties", "MelroRo");
                    return false;
                }

                if (ActiveDatabase.DepartmentParentID == OA_DepartmentsID)
                {
                    ActiveDatabase.ErrorAdd(51085, "", "<T>You can delete users in child department(s).</T>", "",
                                ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                                "CheckProperties", "MelroRo");
                    return false;
                }
            }


            return true;
        }
        #endregion CheckProperties
        #endregion Common functions
    }
}
