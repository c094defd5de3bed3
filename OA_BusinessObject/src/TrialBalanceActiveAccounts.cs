/*
 * Loads, lists, inserts, updates and deletes rows of the trial-balance accounts table whose Type
 * is 0, and checks permissions through the DataBase object. Single-record work starts with Get,
 * GetByID, AddNew, Delete or DeleteByID, which set ActiveDatabase and fill DataTable_; Update then
 * copies the public fields into row 0 of that table and saves them in a transaction.
 * SequenceNumber works as an ordering position: an insert moves rows at or after the new position
 * up by one, and a delete moves later rows down by one, in the same transaction. List reads use
 * their own struct and table arrays, so they leave the loaded record alone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using GalmeBex;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;

namespace OA_BusinessObject
{
    [ComVisible(true)]
    public class TrialBalanceActiveAccounts: IDisposable 
    {
        #region IDisposable
        /// <summary>
        /// Dispose Object
        /// </summary>
        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }
        ////Implementation of dispose pattern. See http://msdn.microsoft.com/en-us/library/b1yfkh5e(VS.71).aspx
        protected virtual void Dispose(bool disposing)
        {
            // Drops the table references and disposes the tools helper, so the object cannot be
            // used again afterwards.
            if (disposing)
            {
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                MyORIS_Tools.Dispose();
            }
        }
        #endregion IDisposable

        #region List methods
        /// <summary>
        /// A shared helper that runs every read, save and transaction call; its ErrorNumber,
        /// ErrorDescription and ErrorCommand are read right after a failed call to build the logged
        /// error.
        /// </summary>
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        /// <summary>
        /// Set by GetProperties, PrepareNewProperties and RealDelete; it decides what Update saves
        /// (insert or update) and whether ClearPublicVariables resets _ID.
        /// </summary>
        public GalmeBex.ActionTypeENUM UpdateAction;

        public int PageCount
        {
            get
            {
                // Both counts come from the list struct that the last list read filled, and are 0
                // before any ListFillData call.
                if (MySaveDataToDatabaseForList != null && MySaveDataToDatabaseForList.Length > 0) return MySaveDataToDatabaseForList[0].PageCount; else return 0;
            }
        }

        public int RowCount
        {
            get
            {
                if (MySaveDataToDatabaseForList != null && MySaveDataToDatabaseForList.Length > 0) return MySaveDataToDatabaseForList[0].RowCount; else return 0;
            }
        }

        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable ListDataTable_t = new DataTable();

            // The table is passed by ref, so the caller gets whatever ListRefresh assigns,
            // including the empty result it falls back to when the read fails.
            ListFillData(pActiveDataBase, ref ListDataTable_t, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);

            return ListDataTable_t;
        }
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            // The database is kept in a field because ListRefresh uses it and has no database
            // parameter.
            ActiveDatabase = pActiveDataBase;
            //----------------------------------------------------------
            MySaveDataToDatabaseForList = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];

            // Lists read from the view, not the base table, so the rows come from the view's
            // column set and filter.
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;

            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            // ListRefresh replaces this value with a permission-wrapped version of the same
            // filter, so what gets queried is the result of GetViewPermission.
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            return ListRefresh(ref ListDataTable, Filter_String, "[SequenceNumber]");
        }
        /// <summary>
        /// Refreshing data
        /// </summary>
        /// <param name="ListDataTable"></param>
        /// <param name="Filter_String">ورودی بدون کلمه کلیدی
        /// where
        /// </param>
        /// <param name="SORT_String">ورودی بدون کلمه کلیدی
        /// order by
        /// </param>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            // Ordering is fixed to SequenceNumber here, whatever sort text is passed in.
            MySaveDataToDatabaseForList[0].ORDERBY_String = "[SequenceNumber]";

            // Without read permission the query still runs, but the always-false "1=2" condition
            // returns no rows, so the caller gets an empty table and not a missing one.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // GetViewPermission merges the caller's filter with the view's permission
                // condition, e.g. a filter "[SequenceNumber]>5" becomes whatever combined
                // condition it returns.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);
            }

            // The data adapters are passed by ref and kept in fields, so later refreshes of the
            // same list reuse them.
            if (!MyORIS_Tools.ReadDataFromDatabase(-1,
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
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!",
                    MyORIS_Tools.ErrorDescription,
                    MyORIS_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");

                // After logging the error, the read is repeated with a "1=2" condition and no
                // ordering, so the caller can still get an empty table with columns before false
                // is returned.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";

                MyORIS_Tools.ReadDataFromDatabase(-1,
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
                // The catch swallows a failure of this fallback assignment, so ListDataTable may
                // keep its previous value in that case.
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
        /// Refreshes one row of an existing list table by its id; the key column comes from this
        /// object's IDFieldName, while the view and database come from the arguments.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        #endregion List methods
        #region Properties
        /// <summary>
        /// رکورد مشخص کننده مادر
        /// </summary>
        public int OA_AccountsID;
        /// <summary>
        /// توضیحات1
        /// </summary>
        public string Comment1;
        /// <summary>
        /// توضیحات2
        /// </summary>
        public string Comment2;
        /// <summary>
        /// شماره ترتیب
        /// </summary>
        public int SequenceNumber;


        private int _ID = 0;
        public int ID
        {
            get { return _ID; }
        }
        #endregion
        #region Class methods

        /// <summary>
        /// Get and GetByID run the same steps: store the id and database, then load the record in
        /// update mode, so a following Update saves changes to that row.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            this._ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);

        }
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;
            // Clears the public fields before the read, so a failed or empty read leaves them at 0
            // or "" and not at the values of the previous record. _ID is kept here because the
            // mode is not insert.
            ClearPublicVariables();

            if (!GetValueByID) return false;
            ///Checking permission
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))   ///The result of have not permission
            {
                return false;
            }

            //-----------------
            MySaveDataToDatabase = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            if (GetValueByID)
            {
                // For example, id 15 gives "WHERE OA_TrialBalanceAccountsID = 15".
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            //-------اخذ اطلاعات از دیتابیس
            if (!MyORIS_Tools.ReadDataFromDatabase(1,
                MySaveDataToDatabase,
                WorkingDataTable,
                ActiveDatabase.DBCeConnection,
                ActiveDatabase.oCeTrans,
                ActiveDatabase.DBConnection,
                ActiveDatabase.oTrans,
                ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!",
                    MyORIS_Tools.ErrorDescription,
                    MyORIS_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties","JaldaDor");
                return false;
            }
            DataTable_ = WorkingDataTable[0];

            // Any mode other than insert needs an existing row; error 51051 is logged only when
            // the caller turns off pIgnoreError.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties","JaldaDor");
                }
                return false;
            }
            //----
            if (DataTable_.Rows.Count >= 0)
            {
                // Each value is read as trimmed text; the integer columns go through GetIntValue,
                // and _ID is reset from the row actually read.
                this._ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                this.OA_AccountsID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_AccountsID"].ToString().Trim());
                this.Comment1 = DataTable_.Rows[0]["Comment1"].ToString().Trim();
                this.Comment2 = DataTable_.Rows[0]["Comment2"].ToString().Trim();
                this.SequenceNumber = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["SequenceNumber"].ToString().Trim());
            }
            return true;
        }

        /// <summary>
        /// Prepares the object for a new record; the caller then sets the public fields and calls
        /// Update.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties(true);
        }

        private void ClearPublicVariables()
        {
            // _ID is cleared only in insert mode, so loads and deletes keep the id that the caller
            // just set.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
                this._ID = 0;
            this.OA_AccountsID = 0;
            this.Comment1 = "";
            this.Comment2 = "";
            this.SequenceNumber = 0;
        }

        private bool PrepareNewProperties(bool GetByID)
        {
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables();
            //-----------------
            MySaveDataToDatabase = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // Asks for id 0 so that the read gives the table's structure for the new record and no
            // existing row.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            //-------اخذ اطلاعات از دیتابیس
            if (!MyORIS_Tools.ReadDataFromDatabase(0,
                MySaveDataToDatabase,
                WorkingDataTable,
                ActiveDatabase.DBCeConnection,
                ActiveDatabase.oCeTrans,
                ActiveDatabase.DBConnection,
                ActiveDatabase.oTrans,
                ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!",
                    MyORIS_Tools.ErrorDescription,
                    MyORIS_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties","JaldaDor");
                return false;
            }

            DataTable_ = WorkingDataTable[0];

            return true;
        }
        private void SetProperties()
        {
            // An OA_AccountsID of 0 is stored as NULL. Type is always written as 0, and that
            // matches the Type=0 conditions used in the sequence shifts and in the Comment1 check.
            if (this.OA_AccountsID == 0) DataTable_.Rows[0]["OA_AccountsID"] = DBNull.Value; else DataTable_.Rows[0]["OA_AccountsID"] = this.OA_AccountsID;
            DataTable_.Rows[0]["Type"] = 0;
            DataTable_.Rows[0]["Comment1"] = this.Comment1;
            DataTable_.Rows[0]["Comment2"] = this.Comment2;
            DataTable_.Rows[0]["SequenceNumber"] = this.SequenceNumber;
        }

        /// <summary>
        /// Update Mode:
        /// AddNewRecord
        /// UpdateRecord
        /// </summary>
        public bool Update()
        {
            // The fields are copied into the row before the permission check, so IsActionEnable
            // sees the values that are about to be saved. SetProperties writes to row 0, so
            // DataTable_ must already hold a row.
            SetProperties();
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)) return false;
            if (!CheckProperties(UpdateAction)) return false;
            // The flag set here is passed to every rollback and commit below, and those calls act
            // on the same ActiveDatabase transaction objects.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                // Opens a slot before the new row is saved, so the new row itself is not shifted.
                // For example, with rows 1, 2 and 3, inserting at 2 turns the old 2 and 3 into 3
                // and 4, and the new row then takes 2.
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_TrialBalanceAccounts] SET [SequenceNumber]=[SequenceNumber]+1 WHERE [Type]=0 AND [SequenceNumber]>=" + SequenceNumber.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, GetType().Name, TableName);
                if (MyORIS_Tools.ErrorNumber > 0)
                {
                    MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                    ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!",
                    RecordVisualizer() + MyORIS_Tools.ErrorDescription,
                     MyORIS_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update","MelroRo");
                    return false;
                }
            }
            // The action is passed as an integer through GetHashCode. _ID is passed by ref so the
            // save can write the key it uses back into this object.
            bool ResultBoolean_t = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref this._ID, -1, "Type", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (!ResultBoolean_t)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!",
                    RecordVisualizer() + MyORIS_Tools.ErrorDescription,
                     MyORIS_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update","MelroRo");
                return false;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            //------رفرش فیلدهایی که در رکورد جدید سمت دیتابیس آپدیت شده اند.فقط جدول مادر نیاز به این عملیات دارد
            this._ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            return true;
        }
        public bool UpdateTreeStructure(DataTable pDatatable)
        {
            // Uses the permission context of the record currently loaded in DataTable_, so a
            // record should have been loaded first.
            if (!ActiveDatabase.IsActionEnable(ActionTypeENUM.ActionType_Update, ViewName, TableName, DataTable_)) return false;

            // Saves the hierarchy described by the supplied table, with null for both transaction
            // arguments and no begin or commit in this method.
            if (!MyORIS_Tools.SaveTreeStructure(pDatatable, TableName, IDFieldName, ActiveDatabase.DBCeConnection, null, ActiveDatabase.DBConnection, null, ActiveDatabase.CommandTimeout, ActiveDatabase.OA_UsersID, this.GetType().Name, true))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "UpdateTreeStructure","JaldaDor");
                return false;
            }
            return true;
        }

        /// <summary>
        /// DeleteByID and Delete run the same steps: load the row in delete mode (which also loads
        /// its SequenceNumber), then call RealDelete.
        /// </summary>
        public bool DeleteByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            this._ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError)) return false;
            return RealDelete();
        }
        /// <summary>
        /// retries record from database and set all of properties.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            this._ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError)) return false;
            return RealDelete();
        }
        private bool RealDelete()
        {
            UpdateAction = ActionTypeENUM.ActionType_Delete;
            // The permission check runs on the row that GetProperties loaded, before any
            // transaction is opened.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)) return false;
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            bool ResultBoolean_t = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref this._ID, -1, "Type", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (!ResultBoolean_t)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!",
                    RecordVisualizer() + MyORIS_Tools.ErrorDescription,
                     MyORIS_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "RealDelete","MelroRo");
                return false;
            }
            // Closes the gap the deleted row leaves, using the SequenceNumber loaded before the
            // delete. For example, deleting 2 from rows 1 to 4 turns 3 and 4 into 2 and 3. It runs
            // inside the same transaction, so a failure rolls back the delete too.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_TrialBalanceAccounts] SET [SequenceNumber]=[SequenceNumber]-1 WHERE [Type]=0 AND [SequenceNumber]>" + SequenceNumber.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, GetType().Name, TableName);
            if (MyORIS_Tools.ErrorNumber > 0)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!",
                RecordVisualizer() + MyORIS_Tools.ErrorDescription,
                 MyORIS_Tools.ErrorCommand,
                ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update","MelroRo");
                return false;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }
        #endregion
        #region Helper Methods
        /// <summary>
        /// قبل از دیلت استفاده شود و لاگ تهیه شود
        /// </summary>
        private string RecordVisualizer()
        {
            // For id 15 this gives "OA_TrialBalanceAccountsID=15" and a line break, placed in
            // front of the error description in logged save errors.
            return IDFieldName + "=" + this._ID.ToString() + "\n";
        }
        //-----------------
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Stops at once if the database object already holds errors, for example from an
            // earlier failed step.
            if (ActiveDatabase.IsError()) return false;
          
            // An empty Comment1 skips the uniqueness check, so any number of records may leave it
            // blank.
            if (this.Comment1.Trim() != "")
            {
                DataTable DataTableForCheckProps = new DataTable();
                // Looks for another Type 0 row with the same Comment1; on update the record's own
                // id is left out so it does not clash with itself. Single quotes are doubled for
                // the N'...' literal, so A'B becomes N'A''B'.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_TrialBalanceAccountsID],[Comment1] FROM [OA_TrialBalanceAccounts] WHERE [Comment1]=N'" + this.Comment1.Replace("'", "''") + "' AND [Type]=0" + (UpdateAction == ActionTypeENUM.ActionType_Update ? " AND [OA_TrialBalanceAccountsID]<>" + this.ID.ToString() : ""), DataTableForCheckProps, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DataTableForCheckProps.Rows.Count > 0)
                {
                    // The duplicate is logged as a permission-type error that names the clashing
                    // value and the id of the existing row.
                    ActiveDatabase.ErrorAdd(51233, "", "<T>Comment1</T>[" + Comment1 + "]\nOA_TrialBalanceAccountsID [" + DataTableForCheckProps.Rows[0]["OA_TrialBalanceAccountsID"].ToString() + "]\n", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties","JaldaDor");
                    DataTableForCheckProps = null;
                    return false;
                }
                DataTableForCheckProps = null;
            }

            return true;
        }

        #endregion
        #region Variables
        private DataBase ActiveDatabase;
        /// <summary>
        /// Holds the single record being loaded or edited; Update, RealDelete and
        /// UpdateTreeStructure all work from it.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();

        /// <summary>
        /// The view is used for list reads and read-permission checks, and the table is used for
        /// writes; both are public and are read on every call.
        /// </summary>
        public string ViewName = "ViewOA_ActiveTrialBalanceAccounts";
        public string TableName = "OA_TrialBalanceAccounts";
        public string IDFieldName = "OA_TrialBalanceAccountsID";
        
        //------اطلاعات به صورت خودکار در لیستها دیس پُز میشوند درصورت ارسال اخطار در انتهای فراخوانی های خصوصیات
        //----------------------------------------
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// The list arrays are kept apart from the single-record arrays below, so a list read does
        /// not replace the record that Update will save.
        /// </summary>
        private DataTable[] WorkingDataTableForList;
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        //----------------------------
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        /// <summary>
        /// Filled by DB_BeginTransaction and passed to the matching commit or rollback in the same
        /// method.
        /// </summary>
        private bool IsExternalDBTransaction = false;
        #endregion
    }
}
