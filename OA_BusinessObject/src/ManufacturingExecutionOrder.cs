/*
 * Loads, lists, creates, edits and deletes manufacturing execution order records through a
 * DataBase object. That object supplies a SQL Server connection, a SQL Server Compact connection
 * and their current transactions, and DORVOTRO_Tools does the actual reading and saving. A caller
 * first binds the object to a record with Get, GetByID, AddNew or Delete. Each of these sets
 * ActiveDatabase and fills MySaveDataToDatabase and WorkingDataTable, which Update and RealDelete
 * later reuse. Date, DocumentNumber, Comment, RedistributeTotalCost and the work-in-process
 * account hold the editable values, and SetProperties copies them into the loaded row just before
 * saving. Failures found here are recorded through ActiveDatabase.ErrorAdd and signalled by
 * returning false.
 */
using System;                          
using System.Collections.Generic;      
using System.Linq;                     
using System.Data;                     
using System.Data.SqlClient;           
using System.Data.SqlServerCe;         

using GalmeBex;
using System.Runtime.InteropServices;

namespace OA_BusinessObject
{
    /// <summary>
    /// ManufacturingExecutionOrder
    /// </summary>
    [ComVisible(true)]
    public class ManufacturingExecutionOrder : IDisposable
    {
        #region Variables

        /// <summary>
        /// Shared helper for every query, fill and save in this class. After a failed call its
        /// ErrorNumber, ErrorDescription and ErrorCommand are read to build the error entry, so no
        /// other call on it may come between the failure and ErrorAdd.
        /// </summary>
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Holds the row of the record being edited. GetProperties and PrepareNewProperties point
        /// it at WorkingDataTable[0], SetProperties writes into its first row, and Update reads the
        /// saved key back from it.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();
        /// <summary>
        /// Assigned by every public method that takes a DataBase. The two account setters also read
        /// its connections and transactions, so they can only run after one of those methods has
        /// assigned it.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Name used for list reads, for read-permission checks and as the permission view when
        /// saving.
        /// </summary>
        public string ViewName = "ViewOA_ManufacturingExecutionOrder";
        /// <summary>
        /// Name used for loading and saving single records and for the document number queries.
        /// </summary>
        public string TableName = "OA_ManufacturingExecutionOrder";
        /// <summary>
        /// Key column, used both in the view and in the table.
        /// </summary>
        public string IDFieldName = "OA_ManufacturingExecutionOrderID";
        /// <summary>
        /// Chooses what Update saves. GetProperties sets it to Update or Delete,
        /// PrepareNewProperties sets it to Insert, and Update passes its integer value to
        /// SaveOneToManyDataToDatabase.
        /// </summary>
        public ActionTypeENUM UpdateAction;

        /// <summary>
        /// Key of the bound record. It is zero for a new record until Update stores the key read
        /// back from the saved row.
        /// </summary>
        private int _ID;
        public DateTime Date;
        /// <summary>
        /// Kept in the NumericDocumentNumber column; numbers are checked for duplicates within one
        /// calendar year of Date.
        /// </summary>
        public int DocumentNumber;
        public bool RedistributeTotalCost;
        public string Comment;

        /// <summary>
        /// Read settings for the list (view, filter, sort, paging), kept apart from the edit
        /// settings so listing does not disturb a record being edited.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// Receives the list result; element 0 is handed to the caller as the list table.
        /// </summary>
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Adapters passed by ref on each list read, so whatever the helper stores in them survives
        /// from one ListRefresh to the next.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        /// <summary>
        /// Read and save settings for the bound record. Element 0 always describes the main table;
        /// after AddNew, elements 1 and 2 are read-only lookups for the default account.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        /// <summary>
        /// Parallel to MySaveDataToDatabase; element i receives the rows read for setting i.
        /// </summary>
        private DataTable[] WorkingDataTable;
        /// <summary>
        /// Filled by DB_BeginTransaction and handed back to the commit or rollback call, so both of
        /// those calls learn how the transaction was opened.
        /// </summary>
        private bool IsExternalDBTransaction;
        private Tools MyTools = new Tools();
        

        /// <summary>
        /// Key of the work-in-process account. The property setters keep it paired with
        /// _WorkInProcessAccount, and zero means no account.
        /// </summary>
        private int _WorkInProcessOA_AccountsID;
        /// <summary>
        /// Account text matching _WorkInProcessOA_AccountsID; it is empty when no account is set.
        /// </summary>
        private string _WorkInProcessAccount;
        #endregion
        
        #region Dispose Class

        /// <summary>
        /// Releases the managed objects and tells the garbage collector there is no finalization
        /// left to do.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing true, it drops the tables and disposes both helper objects; with false it
        /// does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                //Dispose all ManagedResources
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                MyDORVOTRO_Tools.Dispose();
                MyTools.Dispose();
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Page count of the last list read. MySaveDataToDatabaseForList is only created by
        /// ListFillData, so this getter relies on a list having been loaded first.
        /// </summary>
        public int PageCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].PageCount;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Row count of the last list read, with the same reliance on ListFillData as PageCount.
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

        public int WorkInProcessOA_AccountsID
        {
            get { return _WorkInProcessOA_AccountsID; }
            // Looks the key up in OA_Accounts and keeps it only if a row exists. For example,
            // setting 15 when no account 15 exists leaves the key 0 and the text empty.
            set
            {
                // Reset first, so a failed lookup never leaves the previous account behind.
                _WorkInProcessOA_AccountsID = 0;
                _WorkInProcessAccount = "";
                DataTable DataS = new DataTable();

                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID],[Account] FROM [OA_Accounts] WHERE [OA_AccountsID]=" + value.ToString(), DataS, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                if (DataS.Rows.Count > 0)
                {
                    _WorkInProcessOA_AccountsID = value;
                    _WorkInProcessAccount = DataS.Rows[0]["Account"].ToString();
                }
            }
        }

        public string WorkInProcess_Account
        {
            get { return _WorkInProcessAccount; }
            // Looks the account up by its text and, on a match, stores the key taken from the row.
            set
            {
                _WorkInProcessOA_AccountsID = 0;
                _WorkInProcessAccount = "";
                DataTable DataS = new DataTable();

                // Null is searched as an empty string, and single quotes are doubled inside the
                // N'...' literal. For example, O'Neil is sent as N'O''Neil'.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID],[Account] FROM [OA_Accounts] WHERE [Account]=N'" + (value ?? "").Replace("'", "''") + "'", DataS, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                if (DataS.Rows.Count > 0)
                {
                    _WorkInProcessOA_AccountsID = MyDORVOTRO_Tools.GetIntValue(DataS.Rows[0]["OA_AccountsID"].ToString());
                    // The text is kept exactly as given, not as read back from the row.
                    _WorkInProcessAccount = value;
                }

                DataS = null;
            }
        }
        
        #endregion
        
        #region Methods

        #region Main List methods
        
        /// <summary>
        /// Wrapper that returns a new table filled by ListFillData; read failures show only through
        /// ActiveDatabase's error list and an empty result.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, 
                                       int SELECT_TOP_RecordsCount = 0,
                                       string Filter_String = "", 
                                       string SORT_String = "",
                                       int PageNumber = 0)
        {
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return ListDataTable;
        }

        public bool ListFillData(DataBase pActiveDataBase, 
                                 ref DataTable ListDataTable,
                                 int SELECT_TOP_RecordsCount = 0,
                                 string Filter_String = "",
                                 string SORT_String = "",
                                 int PageNumber = 0)
        {
            // Binds the database for the later ListRefresh calls and the PageCount and RowCount
            // getters.
            ActiveDatabase = pActiveDataBase;

            //Prepare SaveDataToDatabasestruct list
            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String; 
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            // The WHERE_String set above is replaced inside ListRefresh, which rebuilds it from
            // Filter_String and the view permission.
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }
        
        /// <summary>
        /// Re-reads the list with the paging settings already stored by ListFillData, so it can be
        /// called again with a new filter or sort. It needs ListFillData to have run first.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable,
                                string Filter_String, 
                                string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // Without read rights, the condition 1=2 matches no row, so the caller gets an empty
            // table rather than an error.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // GetViewPermission turns the caller's filter into the WHERE text that is actually
                // used.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);
            }

            // The list read passes both adapters and the server version, unlike the single-record
            // reads further down.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1,
                                            MySaveDataToDatabaseForList,
                                            WorkingDataTableForList,
                                            ActiveDatabase.DBCeConnection, 
                                            ref DBCeSqlCeDataAdapter, 
                                            ActiveDatabase.oCeTrans, 
                                            ActiveDatabase.DBConnection, 
                                            ref DBSqlDataAdapter, 
                                            ActiveDatabase.oTrans, 
                                            ActiveDatabase.CommandTimeout,
                                            ActiveDatabase.MSSQLProductVersion))
            {
                // The error is recorded before the retry below, because the retry would replace
                // the helper's error details.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, 
                                        "Can not get data!", 
                                        MyDORVOTRO_Tools.ErrorDescription, 
                                        MyDORVOTRO_Tools.ErrorCommand, 
                                        ErrorTypeENUM.ErrorType_Error, 
                                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                        GetType().Name,
                                        "ListRefresh",
                                        "JaldaDor");

                // A second read with 1=2 and no sort is meant to hand back an empty table with the
                // view's columns. Any exception while taking its result is swallowed, so the
                // method still returns false.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1,
                                            MySaveDataToDatabaseForList,
                                            WorkingDataTableForList,
                                            ActiveDatabase.DBCeConnection,
                                            ref DBCeSqlCeDataAdapter,
                                            ActiveDatabase.oCeTrans,
                                            ActiveDatabase.DBConnection,
                                            ref DBSqlDataAdapter,
                                            ActiveDatabase.oTrans,
                                            ActiveDatabase.CommandTimeout,
                                            ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { }

                return false;
            }
            else
            {
                ListDataTable = WorkingDataTableForList[0];
            }

            return true;
        }

        /// <summary>
        /// Refreshes the list row whose key equals ID_Values in an already loaded list table. The
        /// DataBase and view name come from the parameters, not from this object's fields.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase,
                                             DataTable ListDataTable, 
                                             string ViewName, 
                                             string ID_FieldName,
                                             int ID_Values)
        {
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, 
                                                        ViewName, 
                                                        IDFieldName, 
                                                        ID_Values, 
                                                        ActiveDatabase.DBCeConnection, 
                                                        ActiveDatabase.DBConnection,
                                                        ActiveDatabase.oCeTrans, 
                                                        ActiveDatabase.oTrans, 
                                                        ActiveDatabase.CommandTimeout);
        }

        #endregion
        
        #region Main Update methods
        /// <summary>
        /// Binds the object to an existing record in update mode. It returns false if the table is
        /// unreadable, the read fails or no row has this key.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            this._ID = pID;
            this.ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
        }

        /// <summary>
        /// Same as Get.
        /// </summary>
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            this._ID = pID;
            this.ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
        }

        /// <summary>
        /// Loads the record with key _ID into DataTable_ and copies its columns into the public
        /// fields.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool pIgnoreError = true)
        {
            // UpdateAction is set before ClearPublicVariables because that method zeroes _ID only
            // for Insert. Update and Delete keep the key needed for the WHERE below.
            UpdateAction = pUpdateAction;
            // Cleared first, so a failed load leaves default values rather than those of an
            // earlier record.
            ClearPublicVariables();

            // Returns false without adding an error entry.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }

            MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // For example, _ID 12 gives "WHERE OA_ManufacturingExecutionOrderID = 12".
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
                       
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1,
                                            MySaveDataToDatabase,
                                            WorkingDataTable,
                                            ActiveDatabase.DBCeConnection,
                                            ActiveDatabase.oCeTrans, 
                                            ActiveDatabase.DBConnection, 
                                            ActiveDatabase.oTrans,
                                            ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, 
                                        "Can not get data!", 
                                        MyDORVOTRO_Tools.ErrorDescription, 
                                        MyDORVOTRO_Tools.ErrorCommand, 
                                        ErrorTypeENUM.ErrorType_Error, 
                                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                        GetType().Name,
                                        "GetProperties",
                                        "JaldaDor");
                return false;
            }

            DataTable_ = WorkingDataTable[0];

            // A missing record only adds error 51051 when pIgnoreError is false. With the default
            // true, the caller sees just the false result.
            if ((UpdateAction != ActionTypeENUM.ActionType_Insert) && (DataTable_.Rows.Count<=0))
            {
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051,
                                            "",
                                            IDFieldName + " = " + _ID,
                                            "",
                                            ErrorTypeENUM.ErrorType_Error,
                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                            GetType().Name,
                                            "GetProperties",
                                            "JaldaDor");
                }
                return false;
            }

            if (DataTable_.Rows.Count>0)
            {
                // The key is re-read from the row rather than trusted from the argument.
                _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
                // Date is parsed from the cell's string form, so the cell must hold a date.
                Date = DateTime.Parse(DataTable_.Rows[0]["Date"].ToString());
                DocumentNumber = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["NumericDocumentNumber"].ToString());
                // This goes through the property setter, which queries OA_Accounts again to fill
                // the account text.
                WorkInProcessOA_AccountsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_AccountsID"].ToString()); 
                Comment = DataTable_.Rows[0]["Comment"].ToString().Trim();
                RedistributeTotalCost = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["RedistributeTotalCost"].ToString());
            }
            return true;
        }
        
        /// <summary>
        /// Binds the object to a new, unsaved record with default values; Update then inserts it.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            this.ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties();
        }

        /// <summary>
        /// Inicialize public varible with default value
        /// </summary>
        private void ClearPublicVariables()
        {
            if (UpdateAction==ActionTypeENUM.ActionType_Insert)
            {
                _ID = 0;
            }
            // The default date comes from the database server through MyTools, not from the local
            // clock.
            Date = MyTools.GetServerDateTime(ActiveDatabase);
            _WorkInProcessAccount = "";
            _WorkInProcessOA_AccountsID = 0;
            DocumentNumber = 0;
            Comment = "";
            RedistributeTotalCost = false;
        }

        /// <summary>
        /// Create new record properties
        /// </summary>
        /// <returns>False if error will occur</returns>
        private bool PrepareNewProperties()
        {
            // Insert mode makes ClearPublicVariables reset _ID to 0.
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables();
            // The starting number is MAX+1 at this moment. Another insert before Update can take
            // the same number, and CheckProperties then rejects the duplicate unless Update is
            // asked to regenerate it.
            DocumentNumber = GetNewNumericDocumentNumber(Date);

            MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[3];
            WorkingDataTable = new DataTable[3];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // Selects by key 0, the value ClearPublicVariables gives _ID for an insert, so that
            // index 0 holds the main table's columns for the new row.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            // Finds the account used on the current user's most recent transaction that is linked
            // to an execution order. TOP (1) with ORDER BY OA_TransactionsID DESC picks the
            // latest, and the account text comes through the join to OA_Accounts.
            MySaveDataToDatabase[1].SQL_SELECT_String =
                                                        "SELECT TOP (1) " +
                                                            "[M].[OA_AccountsID]," +
                                                            "[A].[Account]  " +
                                                        "FROM " +
                                                            "[OA_Accounts] AS [A] RIGHT JOIN " +
                                                            "([OA_ManufacturingExecutionOrder] AS [M] RIGHT JOIN [OA_Transactions] AS [T] " +
                                                            "ON [M].[OA_ManufacturingExecutionOrderID]=[T].[OA_ManufacturingExecutionOrderID]) " +
                                                        "ON  [A].[OA_AccountsID]=[M].[OA_AccountsID] " +
                                                        " WHERE [T].[OA_ManufacturingExecutionOrderID] IS NOT NULL AND [T].[OA_ManufacturingExecutionOrderID]>0 AND [T].[OA_UsersID]=" + ActiveDatabase.OA_UsersID + " " +
                                                        "ORDER BY [T].[OA_TransactionsID] DESC";
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
 
            // Fallback default: the manufacturing account named 'Work in process'.
            MySaveDataToDatabase[2].TableName = "ViewOA_ManufacturingAccounts";
            MySaveDataToDatabase[2].ID_FieldName = "OA_ManufacturingAccountsID";
            MySaveDataToDatabase[2].WHERE_String = "WHERE [Name]='Work in process'";
            MySaveDataToDatabase[2].TableIsNotForUpdate = true;

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(0,
                                            MySaveDataToDatabase,
                                            WorkingDataTable,
                                            ActiveDatabase.DBCeConnection,
                                            ActiveDatabase.oCeTrans,
                                            ActiveDatabase.DBConnection,
                                            ActiveDatabase.oTrans,
                                            ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, 
                                        "Can not get data!", 
                                        MyDORVOTRO_Tools.ErrorDescription, 
                                        MyDORVOTRO_Tools.ErrorCommand, 
                                        ErrorTypeENUM.ErrorType_Error, 
                                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                        GetType().Name,
                                        "PrepareNewProperties",
                                        "JaldaDor");
                return false;
            }

            DataTable_ = WorkingDataTable[0];

            // The user's last used account wins. Otherwise the 'Work in process' account is used
            // if its Account is not null. If neither exists, the account stays empty with key 0.
            if (WorkingDataTable[1].Rows.Count!=0)
            {
                _WorkInProcessOA_AccountsID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[1].Rows[0]["OA_AccountsID"].ToString());
                _WorkInProcessAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[1].Rows[0]["Account"].ToString());
            }else if (WorkingDataTable[2].Rows.Count != 0 && !DBNull.Value.Equals(WorkingDataTable[2].Rows[0]["Account"]))
            {
                _WorkInProcessOA_AccountsID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[2].Rows[0]["OA_AccountsID"].ToString());
                _WorkInProcessAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[2].Rows[0]["Account"].ToString());
            }

            return true;
        }


        /// <summary>
        /// Returns one more than the largest NumericDocumentNumber in the whole table. For example,
        /// a largest number of 41 gives 42.
        /// </summary>
        public int GetNewNumericDocumentNumber(DateTime DocumentDate)
        {
            string SelectSql = "SELECT MAX(NumericDocumentNumber) FROM [" + TableName + "] ";

            int SelectResult = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(SelectSql, 
                                                                                ActiveDatabase.DBCeConnection, 
                                                                                ActiveDatabase.DBConnection, 
                                                                                ActiveDatabase.CommandTimeout,
                                                                                ActiveDatabase.oCeTrans,
                                                                                ActiveDatabase.oTrans).ToString());

            return SelectResult + 1; 
        }

        /// <summary>
        /// Counts other records with this number whose Date falls in the same calendar year as
        /// DocumentDate.
        /// </summary>
        public bool AlreadyExistsNumericDocumentNumber(int ExcludeOA_ManufacturingExecutionOrderID, DateTime DocumentDate, int NumericDocumentNumber)
        {
            int DocumentYear = DocumentDate.Year;

            string SelectSql;
            // A positive key excludes the record itself, so re-saving a record with its own number
            // is not counted as a duplicate. New records have key 0, so nothing is excluded.
            if (ExcludeOA_ManufacturingExecutionOrderID>0)
            {
                // For a document in year Y, the range runs from Y-1-1 inclusive to (Y+1)-1-1
                // exclusive.
                SelectSql = "SELECT COUNT(*) AS CNT FROM [" + TableName + "] WHERE [NumericDocumentNumber]=" + NumericDocumentNumber.ToString() + " AND [Date]>='" + DocumentYear.ToString() + "-1-1' AND [Date]<'" + (DocumentYear + 1).ToString() + "-1-1' AND [OA_ManufacturingExecutionOrderID]<>" + ExcludeOA_ManufacturingExecutionOrderID.ToString();
            }
            else
            {
                SelectSql = "SELECT COUNT(*) AS CNT FROM [" + TableName + "] WHERE [NumericDocumentNumber]=" + NumericDocumentNumber.ToString() + " AND [Date]>='" + DocumentYear.ToString() + "-1-1' AND [Date]<'" + (DocumentYear + 1).ToString() + "-1-1'";
            }
            int SelectResult = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(SelectSql, 
                                                            ActiveDatabase.DBCeConnection, 
                                                            ActiveDatabase.DBConnection, 
                                                            ActiveDatabase.CommandTimeout,
                                                            ActiveDatabase.oCeTrans,
                                                            ActiveDatabase.oTrans).ToString());
            if (SelectResult > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes the public fields into the first row of DataTable_, so a row must already exist
        /// there.
        /// </summary>
        private void SetProperties()
        {
            DataTable_.Rows[0]["Date"] = Date;
            DataTable_.Rows[0]["NumericDocumentNumber"] = DocumentNumber;
            // A key of 0 is stored as DBNull, so the order can be saved with no work-in-process
            // account.
            if (_WorkInProcessOA_AccountsID ==0)
            {
                DataTable_.Rows[0]["OA_AccountsID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_AccountsID"] = _WorkInProcessOA_AccountsID;
            }
            DataTable_.Rows[0]["Comment"] = Comment;
            DataTable_.Rows[0]["RedistributeTotalCost"] = RedistributeTotalCost;
        }

        /// <summary>
        /// Generate SQL to update/insert/delete database data and Update data 
        /// </summary>
        /// <param name="GenerateNewDocumentNumber">true - new document number</param>
        /// <returns>False if error will occur</returns>
        public bool Update(bool GenerateNewDocumentNumber = false)
        {
            // Copies the fields into the row before the permission check, which is given
            // DataTable_ and so sees the values about to be saved.
            SetProperties();

            // IsActionEnable may fill PermissionWHERE_String by ref directly into the first save
            // setting, which the save below then uses.
            if (!(ActiveDatabase.IsActionEnable(UpdateAction,ViewName,TableName,ref MySaveDataToDatabase[0].PermissionWHERE_String,DataTable_)))
            {
                return false;
            }

            // License and duplicate checks run before a transaction is opened, so failing them
            // leaves nothing to roll back.
            if (!CheckProperties(UpdateAction, GenerateNewDocumentNumber))
            {
                return false;
            }

            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction,
                                                ActiveDatabase.isDBCompactEdition, 
                                                ActiveDatabase.DBCeConnection, 
                                                ActiveDatabase.DBConnection, 
                                                ref ActiveDatabase.oCeTrans, 
                                                ref ActiveDatabase.oTrans,
                                                ActiveDatabase.CommandTimeout);

            // The new number is read after the transaction has started and passed its
            // transactions, so the MAX query and the save go through the same transaction. Because
            // SetProperties has already run, the row cell is overwritten as well as the field.
            if (GenerateNewDocumentNumber)
            {
                DocumentNumber = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("SELECT MAX(NumericDocumentNumber) FROM [" + TableName + "] ",
                                                                            ActiveDatabase.DBCeConnection,
                                                                            ActiveDatabase.DBConnection,
                                                                            ActiveDatabase.CommandTimeout, 
                                                                            ActiveDatabase.oCeTrans, 
                                                                            ActiveDatabase.oTrans))+1;  
                DataTable_.Rows[0]["NumericDocumentNumber"] = DocumentNumber;
            }
                        
            // For this enum, GetHashCode returns its underlying integer value, which is what the
            // helper expects as the action code. _ID is passed by ref, so the helper can change
            // it.
            bool Result =
                        MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(),                    //0
                                                                ref _ID,                                        //1
                                                                -1,                                             //2
                                                                "Comment",                                    //3
                                                                MySaveDataToDatabase,                           //4
                                                                WorkingDataTable,                               //5
                                                                ActiveDatabase.DBCeConnection,                  //6
                                                                ActiveDatabase.oCeTrans,                        //7
                                                                ActiveDatabase.DBConnection,                    //8
                                                                ActiveDatabase.oTrans,                          //9
                                                                ActiveDatabase.CommandTimeout,                  //10
                                                                ActiveDatabase.MakeActionLog,                   //11
                                                                ActiveDatabase.OA_UsersID,                      //12
                                                                GetType().Name);                                //13
             
            // Rolls back before recording the error; the message is prefixed with the key line
            // from RecordVisualizer.
            if (!Result)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, 
                                        "Error!", 
                                        RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription,
                                        MyDORVOTRO_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error, 
                                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                        GetType().Name,
                                        "Update",
                                        "MelroRo");
                return false;
            }

            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // Re-reads the key from the saved row, so after an insert the ID property returns the
            // key the row was saved with.
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return true;
        }


        /// <summary>
        /// Delete current item 
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase,bool pIgnoreError = true)
        {
            this._ID = pID;
            this.ActiveDatabase = pActiveDataBase;
            // Loads the record in delete mode, so DataTable_ and the save settings describe the
            // row to delete. A missing or unreadable record stops here.
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, pIgnoreError))
            {
                return false;
            }

            return RealDelete();
        }

        /// <summary>
        /// Delete current item
        /// </summary>
        private bool RealDelete()
        {
            // Set again here, even though GetProperties already set it, so this method always
            // saves as a delete.
            UpdateAction = ActionTypeENUM.ActionType_Delete;

            // Same permission check as Update, but for the delete action.
            if (!(ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String,DataTable_)))
            {
                return false;
            }

            // A LicenseManufacturing value of 0 blocks deleting, just as CheckProperties blocks
            // saving.
            if (ActiveDatabase.LicenseManufacturing == 0)
            {
                ActiveDatabase.ErrorAdd(51228,
                                        "",
                                        "You can not use this object.",
                                        "",
                                        ErrorTypeENUM.ErrorType_Error,
                                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                        GetType().Name,
                                        "ListRefresh",
                                        "JaldaDor");
                return false;
            }

            // The delete is saved inside a transaction, which is committed or rolled back below.
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction,
                                            ActiveDatabase.isDBCompactEdition, 
                                            ActiveDatabase.DBCeConnection, 
                                            ActiveDatabase.DBConnection, 
                                            ref ActiveDatabase.oCeTrans, 
                                            ref ActiveDatabase.oTrans,
                                            ActiveDatabase.CommandTimeout);

            bool Result =
                        MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(),                //0
                                                                ref _ID,                                    //1
                                                                -1,                                         //2
                                                                "Name",                                     //3
                                                                MySaveDataToDatabase,                       //4
                                                                WorkingDataTable,                           //5
                                                                ActiveDatabase.DBCeConnection,              //6
                                                                ActiveDatabase.oCeTrans,                    //7
                                                                ActiveDatabase.DBConnection,                //8
                                                                ActiveDatabase.oTrans,                      //9
                                                                ActiveDatabase.CommandTimeout,              //10
                                                                ActiveDatabase.MakeActionLog,               //11
                                                                ActiveDatabase.OA_UsersID,                  //12
                                                                GetType().Name);                            //13

            // Same rollback and error handling as in Update.
            if (!Result)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber,
                                        "Error!",
                                        RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription,
                                        MyDORVOTRO_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error,
                                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                        GetType().Name,
                                        "RealDelete",
                                        "MelroRo");
                return false;
            }

            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return true;
        }


        #endregion

        #region Common Methods

        /// <summary>
        /// Builds the key line put in front of error texts. For example, key 12 gives
        /// "OA_ManufacturingExecutionOrderID=12" followed by a newline.
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + "\n";
        }

        /// <summary>
        /// Check nbecessary condition before database update
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction, bool GenerateNewDocumentNumber)
        {
            // Any error already recorded on ActiveDatabase blocks the save, including one left by
            // an earlier, unrelated call.
            if (ActiveDatabase.IsError())
            {
                return false;
            }

            if (ActiveDatabase.LicenseManufacturing == 0)
            {
                ActiveDatabase.ErrorAdd(51228,
                                        "",
                                        "You can not use this object.",
                                        "",
                                        ErrorTypeENUM.ErrorType_Error,
                                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                        GetType().Name,
                                        "ListRefresh",
                                        "JaldaDor");
                return false;
            }

            // The duplicate check is skipped when a new number will replace the current one. For
            // example, editing key 12 with number 42 while another record in the same year also
            // has 42 gives a count of 1, which raises error 51259.
            if (!GenerateNewDocumentNumber && AlreadyExistsNumericDocumentNumber(ID, Date, DocumentNumber))
            {
                ActiveDatabase.ErrorAdd(51259,
                                        "",
                                        RecordVisualizer() + "<T>Document date</T> [<d>" + Date.ToString() + "</d>] <T>Document number</T> [" + DocumentNumber + "]",
                                        MyDORVOTRO_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error,
                                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                        GetType().Name,
                                        "RealDelete",
                                        "JaldaDor");
                return false;
            }
            return true;

        }

        #endregion

        /// <summary>
        /// Read-only key of the bound record, set by Get, GetByID and Delete and refreshed by
        /// Update.
        /// </summary>
        public int ID
        {
            get { return _ID; }
        }


        #endregion
    }
}
