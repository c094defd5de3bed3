/*
 * Reads, lists, creates, changes and deletes records of a bank-transfer treasury code table, and
 * exposes one record's Code, Name and BackTaxation as public fields. Lists are read from ViewName
 * with the permission filter that ActiveDatabase supplies, while single records are read from and
 * saved to TableName. To edit, first call Get, GetByID or AddNew, then set the public fields, then
 * call Update. These calls share ActiveDatabase, UpdateAction, MySaveDataToDatabase,
 * WorkingDataTable and DataTable_, so Update only works on whatever the last loading call left
 * there. Delete loads the record itself and then removes it inside a transaction.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using GalmeBex;
using static GalmeBex.DORVOTRO_Tools;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM, so COM clients can also use the fields, the properties and the methods that
    /// take defaults.
    /// </summary>
    [ComVisible(true)]
    public class BankTransferTreasuryCodes : IDisposable
    {
        // Z. Obj definition
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Set by every public entry point; Update and RealDelete use the connection and
        /// transactions of the last one called.
        /// </summary>
        DataBase ActiveDatabase;

        /// <summary>
        /// Set to Insert, Update or Delete by the loading methods; Update passes it to the
        /// permission check and, through GetHashCode, to the save.
        /// </summary>
        public ActionTypeENUM UpdateAction;

        // Class public variables
        private int _ID;

        /// <summary>
        /// Plain public fields: they are filled from row 0 by GetProperties and only copied back
        /// into the row by SetProperties during Update.
        /// </summary>
        public string Code;
        public string Name;
        public bool BackTaxation;

        /// <summary>
        /// Holds the record being edited; every read and write of the fields uses row 0 of this
        /// table.
        /// </summary>
        DataTable DataTable_ = new DataTable();

        /// <summary>
        /// List state is kept apart from the record state below, so refreshing a list does not
        /// disturb a record being edited.
        /// </summary>
        SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        DataTable[] WorkingDataTableForList;
        SqlDataAdapter DBSqlDataAdapter;
        SqlCeDataAdapter DBCeSqlCeDataAdapter;

        /// <summary>
        /// Record descriptor and result tables, built by GetProperties or PrepareNewProperties and
        /// reused by Update and RealDelete.
        /// </summary>
        SaveDataToDatabasestruct[] MySaveDataToDatabase;
        DataTable[] WorkingDataTable;
        DataTable DataTableForCheckProps = new DataTable();

        /// <summary>
        /// The view serves lists and permission checks, the table serves single-record reads and
        /// saves, and the ID field is the key in both.
        /// </summary>
        public string ViewName = "ViewOA_BankTransfersTreasuryCodes";
        public string TableName = "OA_BankTransfersTreasuryCodes";
        public string IDFieldName = "OA_BankTransfersTreasuryCodesID";

        /// <summary>
        /// Filled by DB_BeginTransaction and passed back to commit and rollback, so both act on the
        /// same transaction state.
        /// </summary>
        bool IsExternalDBTransaction = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// There is no finalizer, so only the disposing branch does anything: it drops the table
        /// references and disposes MyORIS_Tools.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTable_ = null;
                DataTableForCheckProps = null;
                MyORIS_Tools.Dispose();
            }
        }

        #region Databse Edit

        // list readonly kotelezo
        public int PageCount
        {
            // Paging totals come from the list descriptor after ReadDataFromDatabase; an empty
            // descriptor array gives 0.
            get { if (MySaveDataToDatabaseForList.Length > 0) return MySaveDataToDatabaseForList[0].PageCount; return 0; }
        }

        // list readonly kotelezo
        public int RowCount
        {
            get { if (MySaveDataToDatabaseForList.Length > 0) return MySaveDataToDatabaseForList[0].RowCount; return 0; }
        }

        // LIST SQL Database feltoltese visszateresi ertekkel
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable dgDataTable = new DataTable();

            // If the read fails, the caller gets the schema-only table that ListRefresh assigns,
            // or this empty table if that read also fails.
            ListFillData(pActiveDataBase, ref dgDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);

            return dgDataTable;
        }

        // LIST SQL Database feltoltese
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;

            // Rebuilt on every call, so paging and TOP settings from an earlier list do not carry
            // over.
            MySaveDataToDatabaseForList = new SaveDataToDatabasestruct[1];

            WorkingDataTableForList = new DataTable[1];
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            // This filter is only provisional: ListRefresh replaces it with the
            // permission-filtered version.
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            // Filter_String is passed again because ListRefresh builds the final WHERE from it.
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        // LIST frissites
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            // ListRefresh can be called again to re-sort or re-filter with the same page settings,
            // but ListFillData must run first to build the descriptor.
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            // A view the user may not read gives the always-false filter 1=2, so the list comes
            // back empty but with its columns instead of failing.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            else
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);

            // Mode -1 is the list read; it also fills the adapters passed by ref and the page and
            // row counts.
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans,
                ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!",
                    MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);

                // After logging the failure, the code reads again with 1=2 and no sort, so the
                // caller still gets the column layout; the method returns false either way.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";

                if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                    ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                    ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans,
                    ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                    ListDataTable = WorkingDataTableForList[0];

                return false;
            }

            ListDataTable = WorkingDataTableForList[0];

            return true;
        }

        /// <summary>
        /// Refreshes the one row of an existing list table that has this ID value; the key column
        /// is always the class's IDFieldName.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans,
                ActiveDatabase.CommandTimeout);
        }

        #endregion

        #region Record handling (public)

        /// <summary>
        /// Get and GetByID do the same thing: they store the ID and database, then load the record
        /// as an update.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
        }

        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
        }

        private bool GetProperties(ActionTypeENUM pUpdateAction, bool pIgnoreError = true)
        {
            bool MyGetByID = true;

            UpdateAction = pUpdateAction;

            // Fields are cleared first, so after a failed read they are empty rather than holding
            // stale values; _ID is reset only for inserts.
            ClearPublicVariables();

            // When the table is unreadable the method returns false without logging an error.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
                return false;

            MySaveDataToDatabase = new SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            if (MyGetByID)
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            else
                MySaveDataToDatabase[0].WHERE_String = "WHERE [Code]=N'" + MyORIS_Tools.GetStringValue(Code).Replace("'", "''") + "'";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable,
                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!",
                    MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            DataTable_ = WorkingDataTable[0];

            // A missing row for update or delete returns false; the error is logged only when
            // pIgnoreError is false, and that parameter defaults to true.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError)
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name,
                        "GetProperties", "JaldaDor", 0);

                return false;
            }

            // Kiolvasom a tablabol
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
            Name = DataTable_.Rows[0]["Name"].ToString().Trim();
            Code = DataTable_.Rows[0]["Code"].ToString().Trim();
            // BackTaxation is read as text and turned into a bool by GetBooleanValue;
            // SetProperties writes it back as 1 or 0.
            BackTaxation = MyORIS_Tools.GetBooleanValue(DataTable_.Rows[0]["BackTaxation"].ToString());

            return true;
        }

        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;

            return PrepareNewProperties(true);
        }

        private void ClearPublicVariables()
        {
            // For updates and deletes _ID keeps the requested key, because GetProperties puts it
            // in the WHERE that follows.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
                _ID = 0;

            Code = "";
            Name = "";
            BackTaxation = false;
        }

        private bool PrepareNewProperties(bool GetByID)
        {
            // uj esetben tisztitjuk a global valtozokat
            UpdateAction = ActionTypeENUM.ActionType_Insert;

            ClearPublicVariables();

            MySaveDataToDatabase = new SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // Key 0 is used for a new record; the mode 0 read below prepares WorkingDataTable,
            // whose row 0 SetProperties later writes into.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            if (!MyORIS_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable,
                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!",
                    MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }

            DataTable_ = WorkingDataTable[0];

            return true;
        }

        /// <summary>
        /// Writes the public fields into row 0, so DataTable_ must hold a row, from GetProperties
        /// or from PrepareNewProperties.
        /// </summary>
        private void SetProperties()
        {
            DataTable_.Rows[0]["Name"] = Name;
            DataTable_.Rows[0]["Code"] = Code;

            if (BackTaxation)
                DataTable_.Rows[0]["BackTaxation"] = 1;
            else
                DataTable_.Rows[0]["BackTaxation"] = 0;
        }

        public bool Update()
        {
            // The fields are copied into the row first, so the permission check below sees the new
            // values in DataTable_.
            SetProperties();

            // The permission check may write a WHERE clause into the descriptor by ref, which the
            // save then uses.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
                return false;

            // CheckProperties fails if any error is already registered on ActiveDatabase,
            // including errors from earlier calls.
            if (!CheckProperties(UpdateAction))
                return false;

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // UpdateAction is passed as an int through GetHashCode, and "Code" is passed together
            // with the descriptor and tables.
            bool MyBool = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Code",
                    MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                    ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                    ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            if (!MyBool)
            {
                // The rollback happens before the error is logged, and the message is prefixed
                // with RecordVisualizer so the log names the record.
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription,
                    MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "DBUpdateAction", "MelroRo", 0);
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            // The ID is read back from row 0 after the commit, so after an insert ID gives
            // whatever key the save left in the row.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return true;
        }

        /// <summary>
        /// The record is loaded first because the permission check and the delete both work on the
        /// loaded row; a missing record returns false.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            if (!GetProperties(ActionTypeENUM.ActionType_Delete, pIgnoreError))
                return false;

            return RealDelete();
        }

        private bool RealDelete()
        {
            UpdateAction = ActionTypeENUM.ActionType_Delete;

            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
                return false;

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            bool MyBool = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Code",
                    MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                    ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                    ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            if (!MyBool)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription,
                    MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return true;
        }

        private string RecordVisualizer()
        {
            // For example, ID 5 with code "ABC" gives "OA_BankTransfersTreasuryCodesID=5 [ABC]"
            // followed by a newline.
            return IDFieldName + "=" + _ID.ToString() + " [" + Code + "]\n";
        }

        #endregion

        #region Check properties before Update

        /// <summary>
        /// Only checks that no error is registered on ActiveDatabase; the fields themselves are not
        /// validated here.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError())
                return false;

            return true;
        }

        #endregion

        /// <summary>
        /// Read-only: _ID changes only through Get, GetByID, Delete, AddNew or a successful Update.
        /// </summary>
        public int ID
        {
            get { return _ID; }
        }
    }
}
