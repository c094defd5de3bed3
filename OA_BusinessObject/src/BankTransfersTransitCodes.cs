using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Runtime.InteropServices;
using GalmeBex;

namespace OA_BusinessObject
{
    [ComVisible(true)]
    public class BankTransfersTransitCodes : IDisposable
    {
        #region Private Fields

        private readonly ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();

        #endregion

        #region Public Vars

        #region Fields

        public string ViewName = "ViewOA_BankTransfersTransitCodes";
        public string TableName = "OA_BankTransfersTransitCodes";
        public string IDFieldName = "OA_BankTransfersTransitCodesID";

        #endregion

        #endregion

        #region Memory management & flush

        /// <summary>Cleanup our mess</summary>
        public void Dispose()
        {
            // Standard dispose pattern: the tables are released and the tool object is disposed
            // once, and finalization is skipped because there is nothing left to clean up.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clearing the references lets the tables be collected even if this object stays
                // alive.
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                MyORIS_Tools.Dispose();
            }
        }

        #endregion

        #region Public properties
        /// <summary>
        /// Number of pages of database
        /// </summary>
        public int PageCount
        {
            get
            {
                // Returns 0 until a list has been loaded through ListFillData.
                if (MySaveDataToDatabaseForList != null && MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].PageCount;
                }
                return 0;
            }
        }

        /// <summary>
        /// Number of records returned from Database
        /// </summary>
        public int RowCount
        {
            get
            {
                // Returns 0 until a list has been loaded through ListFillData.
                if (MySaveDataToDatabaseForList != null && MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].RowCount;
                }
                return 0;
            }
        }

        #endregion
        #region Get Filled DataTable

        /// <summary>
        /// Gives you an item or a collection from the Database. <br/>
        /// If it is a collection, then you can sort it, filter it and/or group it. 
        /// You can see the result of these bare in mind that you can change the visual 
        /// properties of this view.
        /// </summary>
        /// <param name="pActiveDataBase">Set this variable to the Active Database.</param>
        /// <param name="SELECT_TOP_RecordsCount">If this variable set to a positive number - say 10 - it will get the
        /// first 10 records as a maximum from database.</param>
        /// <param name="Filter_String">This variable set the WHERE condition - if any.</param>
        /// <param name="SORT_String">This variable set the ORDER BY condition - if any.</param>
        /// <param name="PageNumber">Which page of database you want to get. (Zero is first page)</param>
        /// <returns>The .NET DataTable variable filled with data from Database.</returns>
        public DataTable GetDataTable(DataBase pActiveDataBase,
                                      int SELECT_TOP_RecordsCount = 0,
                                      string Filter_String = "",
                                      string SORT_String = "",
                                      int PageNumber = 0)
        {
            // This wrapper returns the table that ListFillData fills; on failure it may be empty
            // or have no columns.
            DataTable ReturnTable = new DataTable();
            ListFillData(pActiveDataBase, ref ReturnTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return ReturnTable;
        }
        #endregion
        #region Get All records & Refresh
        /// <summary>
        /// Gives you an item or a collection from the Database. <br/>
        /// If it is a collection, then you can sort it, filter it and/or group it. 
        /// You can see the result of these bare in mind that you can change the visual 
        /// properties of this view.
        /// </summary>
        /// <param name="pActiveDataBase">Set this variable to the Active Database.</param>
        /// <param name="SELECT_TOP_RecordsCount">If this variable set to a positive number - say 10 - it will get the
        /// first 10 records as a maximum from database.</param>
        /// <param name="Filter_String">This variable set the WHERE condition - if any.</param>
        /// <param name="SORT_String">This variable set the ORDER BY condition - if any.</param>
        /// <param name="PageNumber">Which page of database you want to get. (Zero is first page)</param>
        /// <returns>See description</returns>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable,
                                                   [Optional, DefaultParameterValue(0)] int SELECT_TOP_RecordsCount,
                                                   [Optional, DefaultParameterValue("")] string Filter_String,
                                                   [Optional, DefaultParameterValue("")] string SORT_String,
                                                   [Optional, DefaultParameterValue(0)] int PageNumber)
        {
            // Stored on the object so that later ListRefresh, Update and Delete calls use this
            // database and its open transactions.
            ActiveDatabase = pActiveDataBase;

            // Un solo elemento
            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];

            // Name of the View
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;

            // WHERE
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;

            // TOP
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;

            // PAGINATION
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;


            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        /// <summary>
        /// Gives you an item or a collection from the Database. <br/>
        /// If it is a collection, then you can sort it, filter it and/or group it. 
        /// You can see the result of these bare in mind that you can change the visual 
        /// properties of this view.
        /// </summary>
        /// <param name="ListDataTable">Set this to a clean DataTable</param>
        /// <param name="Filter_String">This variable set the WHERE condition - if any.</param>
        /// <param name="SORT_String">This variable set the ORDER BY condition - if any.</param>
        /// <returns>See description</returns>
        public bool ListRefresh(ref DataTable ListDataTable,
                                               string Filter_String,
                                               string SORT_String)
        {
            // ListRefresh depends on ActiveDatabase and on the list settings array built by
            // ListFillData, so ListFillData must run at least once before it.
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            // Check security
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                // A WHERE condition that can never be true still returns the view's columns but no
                // rows, so a caller without read permission gets an empty table rather than none.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // The permission filter is merged with the caller's filter here, so the WHERE set
                // in ListFillData is always replaced on each refresh.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }

            // Get Data From Database

            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                                   (SqlCeConnection)ActiveDatabase.DBCeConnection,
                                                   ref DBCeSqlCeDataAdapter,
                                                   (SqlCeTransaction)ActiveDatabase.oCeTrans,
                                                   (SqlConnection)ActiveDatabase.DBConnection,
                                                   ref DBSqlDataAdapter,
                                                   (SqlTransaction)ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                                   ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");

                // Exit
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                                        (SqlCeConnection)ActiveDatabase.DBCeConnection,
                                                        ref DBCeSqlCeDataAdapter,
                                                        (SqlCeTransaction)ActiveDatabase.oCeTrans,
                                                        (SqlConnection)ActiveDatabase.DBConnection,
                                                        ref DBSqlDataAdapter,
                                                        (SqlTransaction)ActiveDatabase.oTrans,
                                                        ActiveDatabase.CommandTimeout,
                                                        ActiveDatabase.MSSQLProductVersion))
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                // The result is false even when the empty retry succeeded, so callers must check
                // the return value and not the table.
                return false;
            }

            ListDataTable = WorkingDataTableForList[0];
            return true;
        }

        /// <summary>
        /// Synchronizes the ListDataTable with database for one record ID
        /// </summary>
        /// <param name="ActiveDatabase">The active database</param>
        /// <param name="ListDataTable">The ListDataTable to update</param>
        /// <param name="ViewName">The associated view we used to get the data</param>
        /// <param name="ID_Values">The record ID to update</param>
        /// <param name="ID_FieldName">The ID_FieldName that belongs to the Database.TableName</param>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values,
                                                        (SqlCeConnection)ActiveDatabase.DBCeConnection, (SqlConnection)ActiveDatabase.DBConnection,
                                                        (SqlCeTransaction)ActiveDatabase.oCeTrans, (SqlTransaction)ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        #endregion
        #region ID business
        private int _ID;
        public int ID
        {
            get { return _ID; }
        }
        #region Get

        /// <summary>
        /// Gets all properties from database.
        /// </summary>
        /// <param name="pID">Set this variable to your ID</param>
        /// <param name="pActiveDataBase">Set this variable to Active Database</param>
        /// <returns>True in case of success, False in case of failure</returns>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            // Loading with the update action means a later Update call saves changes to this
            // record instead of inserting a new one.
            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
        }

        /// <summary>
        /// Gets ID by ID.
        /// </summary>
        /// <param name="pID">Set this variable to your ID</param>
        /// <param name="pActiveDataBase">Set this variable to Active Database</param>
        /// <returns>True in case of success, False in case of failure</returns>
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            // Same behavior as Get; both load the record for updating.
            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
        }

        private bool GetProperties(ActionTypeENUM pUpdateAction,
                                   [Optional, DefaultParameterValue(true)] bool pIgnoreError)
        {
            UpdateAction = pUpdateAction;
            ClearPublicVariables();

            // Check security
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }

            // Un solo elemento
            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];

            // Properties Name
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;

            // WHERE
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;

            // ViewForPermission
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            // Get From Database
            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable,
                                                        ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                                        ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");

                return false;
            }

            DataTable_ = WorkingDataTable[0];

            // A new record is allowed to have no row. For a read, update or delete, a missing row
            // is a failure, and it is logged only when pIgnoreError is false.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                }
                return false;
            }

            // The ID is read back from the row, so _ID reflects the stored record and not only the
            // value that was passed in.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
            Name = DataTable_.Rows[0]["Name"].ToString().Trim();
            Code = DataTable_.Rows[0]["Code"].ToString().Trim();
            return true;
        }

        #endregion
        #region DBUpdateAction

        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            // This sets the insert action, so the next Update adds a new record.
            return PrepareNewProperties(true);
        }

        private void ClearPublicVariables()
        {
            // Only an insert resets the ID. A read or delete keeps the _ID set by the caller,
            // because the WHERE clause built next depends on it.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                _ID = 0;
            }
            Code = "";
            Name = "";
        }

        private bool PrepareNewProperties(bool GetByID)
        {
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables();

            // Único elemento
            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];

            // Properties Name
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // No existing record is expected with ID 0; the returned table gives the shape for the
            // new record. SetProperties later writes to Rows[0], so Update needs this table to
            // hold a row.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";

            // ViewForPermission
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            // Get From Database
            if (!MyORIS_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable,
                                                        ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                                        ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor");

                return false;
            }

            DataTable_ = WorkingDataTable[0];
            return true;
        }

        private void SetProperties()
        {
            DataTable_.Rows[0]["Name"] = Name;
            DataTable_.Rows[0]["Code"] = Code;
        }

        /// <summary>
        /// Updates your object.
        /// </summary>
        /// <returns>True in case of success, False in case of failure</returns>
        public bool Update()
        {
            // The edited Code and Name are copied into the row before the permission check,
            // because IsActionEnable receives that row and judges the values that are about to be
            // saved.
            SetProperties();
            // Check Security
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            // Check Errors
            if (!CheckProperties(UpdateAction))
            {
                return false;
            }

            // Save Data
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                (SqlCeConnection)ActiveDatabase.DBCeConnection, (SqlConnection)ActiveDatabase.DBConnection,
                ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // GetHashCode on an enum returns its underlying integer, which is the action code
            // passed to the save. _ID is passed by ref, so the save can change it.
            bool SaveResult = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Code",
                                                    MySaveDataToDatabase, WorkingDataTable,
                                                    (SqlCeConnection)ActiveDatabase.DBCeConnection,
                                                    (SqlCeTransaction)ActiveDatabase.oCeTrans,
                                                    (SqlConnection)ActiveDatabase.DBConnection,
                                                    (SqlTransaction)ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                                    ActiveDatabase.MakeActionLog,
                                                    ActiveDatabase.OA_UsersID, GetType().Name);
            if (!SaveResult)
            {
                // The rollback comes before the error is logged, so the failed change is undone
                // before RecordVisualizer reads the current ID and Code.
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "DBUpdateAction", "MelroRo");
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            // The ID is read from the saved row, so after an insert _ID holds the key the new
            // record was given.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            return true;
        }

        /// <summary>
        /// Deletes your object.
        /// </summary>
        /// <param name="pID">Set this variable to your ID</param>
        /// <param name="pActiveDataBase">Set this variable to Active Database</param>
        /// <param name="pIgnoreError">True to deletes the object ignoring the error.</param>
        /// <returns>True in case of success, False in case of failure</returns>
        public bool Delete(int pID, DataBase pActiveDataBase,
                                [Optional, DefaultParameterValue(true)] bool pIgnoreError)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            // Loading first makes sure the record exists and is readable, and it fills DataTable_,
            // which the permission check in RealDelete receives.
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, pIgnoreError))
            {
                return false;
            }

            return RealDelete();
        }

        private bool RealDelete()
        {
            // The action is set again here so that RealDelete always checks delete permission and
            // saves with the delete action code.
            UpdateAction = ActionTypeENUM.ActionType_Delete;
            // Check Security
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            // Save Data
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                (SqlCeConnection)ActiveDatabase.DBCeConnection, (SqlConnection)ActiveDatabase.DBConnection,
                ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            bool SaveResult = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Code",
                                                            MySaveDataToDatabase, WorkingDataTable,
                                                            (SqlCeConnection)ActiveDatabase.DBCeConnection,
                                                            (SqlCeTransaction)ActiveDatabase.oCeTrans,
                                                            (SqlConnection)ActiveDatabase.DBConnection,
                                                            (SqlTransaction)ActiveDatabase.oTrans,
                                                            ActiveDatabase.CommandTimeout,
                                                            ActiveDatabase.MakeActionLog,
                                                            ActiveDatabase.OA_UsersID, GetType().Name);
            if (!SaveResult)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo");
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

        #endregion
        #endregion
        #region P inkyHelper
        /// <summary>
        /// Adds IDFieldName, ID, Code and a new line to info text.
        /// </summary>
        /// <returns>A text with some info about object.</returns>
        private string RecordVisualizer()
        {
            // For ID 7 and Code "AB" this gives "OA_BankTransfersTransitCodesID=7 [AB]" followed
            // by a newline, and the text is placed before the tool's error description.
            return IDFieldName + "=" + _ID.ToString() + " [" + Code + "]\n";
        }

        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError())
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Public Fields

        public ActionTypeENUM UpdateAction;

        #endregion

        #region Private Fields

        private DataBase ActiveDatabase;

        #region Data
        #region ListRefreshStruct

        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        #endregion
        #region DBUpdateActionStruct

        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        private bool IsExternalDBTransaction;

        #endregion
        #endregion
        #region PROPERTIES BUSINESS

        public string Code;
        public string Name;

        #endregion

        #endregion
    }
}
