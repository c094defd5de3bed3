/*
 * Loads, lists, creates, updates and deletes records of a purchase-means table through ORIS_Tools
 * helper routines. Lists are read from a view and single records from the table. Each operation
 * first stores the caller's DataBase in ActiveDatabase, then fills a one-element descriptor array
 * (table, ID field, WHERE, ORDER BY) that ORIS_Tools reads from or saves to; results land in a
 * matching one-element DataTable array. A single record goes through a fixed order: Get, GetByID
 * or AddNew loads DataTable_ and UpdateAction, the caller sets Name, then Update copies Name into
 * the row, checks permission and license, and saves inside a transaction that is rolled back on
 * failure. Failures are logged on the DataBase through ErrorAdd and signalled by a false return.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Data;
using System.Runtime.InteropServices;
using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// Holds the last loaded record between calls, so Update and the ID and Name properties act on
    /// whatever Get, GetByID, AddNew or Delete loaded most recently.
    /// </summary>
    [ComVisible(true)]
    public class PurchaseMeans : IDisposable
    {

        /// <summary>
        /// Helper that runs every read, save and transaction call; it reports its own failures
        /// through ErrorNumber, ErrorDescription and ErrorCommand, which are copied into ErrorAdd,
        /// and Dispose disposes it.
        /// </summary>
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Set by GetProperties, PrepareNewProperties and Delete; Update passes it to the
        /// permission check and the save to choose between insert and update.
        /// </summary>
        public ActionTypeENUM UpdateAction;
        private DataBase ActiveDatabase;
        DataTable DataTable_ = new DataTable();
        DataTable DataTableForCheckProps = new DataTable();
        /// <summary>
        /// ViewName is the source for list reads and permission lookups, while TableName is used
        /// for single-record reads and writes.
        /// </summary>
        public string ViewName = "ViewOA_PurchaseMeans";
        public string TableName = "OA_PurchaseMeans";
        public string IDFieldName = "OA_PurchaseMeansID";

        #region Properties


        int _ID;
        string _Name; 
        
        /// <summary>
        /// The list descriptor and table are kept apart from MySaveDataToDatabase and
        /// WorkingDataTable, so refreshing a list does not replace the record loaded for editing.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// These adapters are passed by ref to the list read and kept across calls, so a later
        /// ListRefresh gets back whatever adapter the previous read left there.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        /// <summary>
        /// Filled by DB_BeginTransaction and handed back to the rollback and commit calls, so all
        /// three calls work on the same transaction state.
        /// </summary>
        bool IsExternalDBTransaction = false;


        #region Implementing IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path does any work: it drops the table references and disposes the
        /// helper, so a call with false releases nothing.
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
        #endregion


        #region Improoved Properties
        public int ID
        {
            get
            {
                return _ID;
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // Every Environment.NewLine is stripped rather than replaced, so on Windows
                // "Card\r\nCash" becomes "CardCash".
                _Name = value.Replace(System.Environment.NewLine, "");
            }
        }

        /// <summary>
        /// Reads the paging result of the last list read, so ListFillData must run first; until
        /// then the descriptor array is null and this getter throws.
        /// </summary>
        public int PageCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return (MySaveDataToDatabaseForList[0].PageCount);
                }
                else
                {
                    return (0);
                }
            }
        }

        public int RowCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return (MySaveDataToDatabaseForList[0].RowCount);
                }
                else
                {
                    return (0);
                }
            }
        }
        #endregion



        /// <summary>
        /// Runs ListFillData into a fresh table and returns it; the success flag is dropped, so on
        /// failure the caller gets whatever table ListRefresh left, possibly the empty fallback.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase
            , int SELECT_TOP_RecordsCount = 0
            , string Filter_String = ""
            , string SORT_String = ""
            , int PageNumber = 0)
        {
            DataTable RetDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref RetDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);

            return (RetDataTable);
        }


        /// <summary>
        /// Builds a new list descriptor on the view each time, then delegates the query to
        /// ListRefresh, which recomputes WHERE from Filter_String and sets the ORDER BY.
        /// </summary>
        public bool ListFillData(DataBase pActiveDatabase
            , ref DataTable ListDataTable
            , int SELECT_TOP_RecordsCount = 0
            , string Filter_String = ""
            , string SORT_String = ""
            , int PageNumber = 0)
        {
            ActiveDatabase = pActiveDatabase;
            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            // ListDataTable is passed on by ref, so the table ListRefresh produces replaces the
            // caller's reference.
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }



        /// <summary>
        /// Can be called again after ListFillData to re-run the same view query with a new filter
        /// or sort, keeping the TOP count and page number already stored.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
            {
                // A condition that never holds yields an empty result that still carries the
                // view's columns, so callers get a bound but empty table rather than nothing.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // The caller's filter is combined with the user's view permission here, so
                // Filter_String never reaches the query unfiltered.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);
            }


            // This check comes after the permission step, so a zero license overrides any filter
            // and still forces the empty result after logging the error.
            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51279, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "ListRefresh", "JaldaDor");

                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }



            #region Get saved data
            if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "ListRefresh", "JaldaDor");

                MySaveDataToDatabaseForList[0].WHERE_String = "1=2"; //Go for empty table
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";//Go for empty table
                // The retry's own result is ignored; its only purpose is to give the caller a
                // column layout.
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                // The assignment is guarded, so even when the retry produced nothing the method
                // still reaches its false return.
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                {
                }
                return false;
            }

            // On success the caller's reference is replaced by the table the helper filled.
            ListDataTable = WorkingDataTableForList[0];
            #endregion Get saved data

            return true;
        }

        /// <summary>
        /// Re-reads one row by ID into an already loaded list table, so a list shown to the user
        /// can be updated after a single save without a full ListRefresh.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase
            , DataTable ListDataTable
            , string ViewName
            , string ID_FieldName
            , int ID_Values)
        {

            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout );
        }
        /// <summary>
        /// Loads by ID; with the default pIgnoreError of true a missing row returns false without
        /// logging an error.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return (GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError, GetValueByID: true));
        }
        /// <summary>
        /// Loads by exact Name; if several rows share the name, only the first row returned is
        /// used.
        /// </summary>
        public bool Get(String pName, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _Name = pName;
            ActiveDatabase = pActiveDataBase;
            return (GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError, GetValueByID: false));
        }

        /// <summary>
        /// Does the same as Get(int, ...), loading by ID.
        /// </summary>
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return (GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError, GetValueByID: true));
        }

        /// <summary>
        /// Clears the field not used as key, reads at most the matching record from the table, and
        /// on success copies its ID and Name back into the fields, so a name lookup also fills ID
        /// and an ID lookup also fills Name.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool pIgnoreError, bool GetValueByID)
        {
            UpdateAction = pUpdateAction;
            // Keeps the lookup key intact: a lookup by ID clears only _Name, and a lookup by name
            // clears only _ID.
            ClearPublicVariables(GetValueByID);

            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false) return (false);

            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            if (GetValueByID == true)
            {
                // With _ID = 7 the condition becomes "WHERE OA_PurchaseMeansID = 7".
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                // Single quotes are doubled inside the N'' literal, so the name Bank's becomes
                // WHERE [Name]=N'Bank''s'.
                MySaveDataToDatabase[0].WHERE_String = "WHERE [Name]=N'" + MyORIS_Tools.GetStringValue(Name).Replace("'", "''") + "'";
            }

            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            if (MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }
            this.DataTable_ = WorkingDataTable[0];

            // An empty result counts as failure for every action except insert; the callers here
            // pass update or delete, so a missing record always returns false.
            if ((UpdateAction != ActionTypeENUM.ActionType_Insert) && (DataTable_.Rows.Count == 0))
            {
                if (pIgnoreError == false)
                {
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name, "GetProperties", "JaldaDor");
                    //SourceObject, SourceFunction, SourceProject
                }
                return false;
            }


            // Values are trimmed, so trailing spaces stored in the database are not carried into
            // Name.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
            _Name = DataTable_.Rows[0]["Name"].ToString().Trim();

            return (true);
        }

        /// <summary>
        /// Prepares an insert: the next Update call saves a new record with whatever Name is set in
        /// between.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            return (PrepareNewProperties(true));
        }

        /// <summary>
        /// Only the field not used as lookup key is reset; see GetProperties.
        /// </summary>
        private void ClearPublicVariables(bool GetValueByID)
        {
            if (GetValueByID == true)
            {
                _Name = "";
            }
            else
            {
                _ID = 0;

            }
        }

        /// <summary>
        /// Marks the object for insert, clears Name, and reads the table's layout into DataTable_
        /// by asking for ID 0.
        /// </summary>
        private bool PrepareNewProperties(bool GetAccountInfoByID)
        {
            UpdateAction = ActionTypeENUM.ActionType_Insert;

            ClearPublicVariables(GetValueByID: true);

            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // The query asks for ID 0 to get the table's columns, which SetProperties and the save
            // step then work with.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            if (MyORIS_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "PrepareNewProperties", "JaldaDor");
                return false;
            }
            this.DataTable_ = WorkingDataTable[0];

            return (true);
        }

        /// <summary>
        /// Writes into Rows[0], so a row must already exist in DataTable_, from a load or from the
        /// insert preparation.
        /// </summary>
        private void SetProperties()
        {
            DataTable_.Rows[0]["Name"] = _Name;
        }

        /// <summary>
        /// Sequence is copy Name into the row, permission check, property check, transaction, save,
        /// then commit or rollback; any early false return happens before a transaction is opened.
        /// </summary>
        public bool Update()
        {
            // Runs first so the permission check sees the row with the new Name.
            SetProperties();

            // The permission check can fill the descriptor's PermissionWHERE_String by ref, and
            // that value then travels with the descriptor into the save.
            if (ActiveDatabase.IsActionEnable(UpdateAction
                , ViewName
                , TableName
                , ref MySaveDataToDatabase[0].PermissionWHERE_String
                , DataTable_) == false) return (false);


            //Check parameters:
            if (CheckProperties(UpdateAction) == false)
            {
                return false;
            }

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            //Save in databases
            bool isFunctionResultSucesssfull;
            // _ID is passed by ref, so the save can change it; "Name" is passed as a field name
            // for the helper's use.
            isFunctionResultSucesssfull = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable
                , ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans
                , ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout
                , ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name
                );

            if (isFunctionResultSucesssfull == false)
            {
                // The rollback happens before logging, so the error entry is written after the
                // transaction has been undone.
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans
                    );
                // RecordVisualizer prefixes the message with the record key, for example
                // "OA_PurchaseMeansID=7\n" before the helper's description.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "Update", "MelroRo");
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            
            // After commit the ID is taken from the saved row rather than from the field.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return (true);
        }

        /// <summary>
        /// Produces the key prefix used in the Update error text, ending in a newline so the
        /// helper's description starts on its own line.
        /// </summary>
        private string RecordVisualizer()
        {
            return (IDFieldName + "=" + _ID + "\n");
        }

        /// <summary>
        /// Loads the record by ID with the delete action, so a missing record returns false before
        /// any checks or transaction.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            if (GetProperties(ActionTypeENUM.ActionType_Delete, pIgnoreError, GetValueByID: true) == false)
            {
                return false;
            }

            UpdateAction = ActionTypeENUM.ActionType_Delete;

            //Check parameters:
            if (CheckProperties(UpdateAction) == false)
            {
                return false;
            }

            if (ActiveDatabase.IsActionEnable(UpdateAction
                , ViewName
                , TableName
                , ref MySaveDataToDatabase[0].PermissionWHERE_String
                , DataTable_) == false) return (false);

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            //Save in databases
            bool isFunctionResultSucesssfull;
            // The same save routine as in Update is used; the delete action value selects the
            // removal.
            isFunctionResultSucesssfull = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable
                , ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans
                , ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout
                , ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name
                );

            if (isFunctionResultSucesssfull == false)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "RealDelete", "MelroRo");
                return false;
            }


            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return (true);
        }



        /// <summary>
        /// Blocks writes when the DataBase already holds any recorded error, so an earlier failure,
        /// such as a refused permission, stops the save; it also blocks when the license value is
        /// zero.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError()) return (false);

            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51279, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "ListRefresh", "JaldaDor");

                return false;
            }


            return (true);
        }


    }
}
