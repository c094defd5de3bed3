/*
 * Loads, lists, creates and saves transaction-type rows (name, comment, GUID, a managerial flag
 * and an image) through the DORVOTRO_Tools helper. Listing goes through ListFillData and then
 * ListRefresh, which applies the database's read permission to the view and fills the caller's
 * DataTable; PageCount and RowCount then report paging figures from that same list descriptor. A
 * single record is loaded by Get or AddNew into DataTable_ and the public fields. Update copies
 * the fields back into row 0, checks permission and uniqueness, and saves inside a
 * begin-then-commit-or-rollback transaction. ActiveDatabase, MySaveDataToDatabase,
 * WorkingDataTable and DataTable_ are set by the loading call, so Update must follow a successful
 * Get or AddNew on the same instance.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Security.Cryptography;
using System.IO;

using GalmeBex;

namespace OA_BusinessObject
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class TransactionTypes : IDisposable 
    {
        #region "Public Variables"

        public string ViewName = "ViewOA_TransactionTypes";
        public string TableName = "OA_TransactionTypes";
        public string IDFieldName = "OA_TransactionTypesID";

        /// <summary>
        /// Set by ListFillData, Get, GetByGUID, AddNew and Delete; ListRefresh, Update and
        /// CheckProperties use it without receiving a database of their own.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Action chosen by the last load (Update after Get, Insert after AddNew, Delete after
        /// Delete); Update passes it to the permission check, CheckProperties and the save.
        /// </summary>
        public GalmeBex.ActionTypeENUM UpdateAction;

        /// <summary>
        /// Record key: kept across loads by ID, reset to 0 only when an insert is prepared, and
        /// re-read from the row after Update saves.
        /// </summary>
        int _ID;
        string _Name;
        public string Comment;
        public string GUID;
        public bool ContainsManagerialInformation;
        public byte[] Image;

        #endregion

        #region "Private Variables"

        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();

        /// <summary>
        /// List-side descriptor and result array, rebuilt by ListFillData and kept apart from the
        /// single-record pair below, so listing does not replace a record being edited.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Passed by ref into the list reads, so the helper can create or reuse them between
        /// ListRefresh calls.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        /// <summary>
        /// Filled by DB_BeginTransaction and handed to the matching commit or rollback, so those
        /// three calls must keep using this same field.
        /// </summary>
        private bool IsExternalDBTransaction = false;

        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();

        #endregion "Private Variables"

        #region "Destructor"

        public void Dispose()
        {
            // Dispose of the managed, but not un-managed, resources.
            Dispose(true);
            // Take object off the finalization queue to prevent finalization code for this object.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                MyDORVOTRO_Tools.Dispose();
            }
        }
        #endregion

        #region "General procedures"

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // Line breaks are removed on assignment; on Windows, where NewLine is \r\n,
                // "A\r\nB" becomes "AB", while a lone \n is left in place.
                this._Name = value.Replace(Environment.NewLine, "");
            }
        }

        /// <summary>
        /// Usable only after ListFillData: before that the descriptor array is null and reading
        /// Length throws; afterwards it reports the figure left by the last list read.
        /// </summary>
        public int PageCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].PageCount;
                }
                else
                {
                    return 0;
                }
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
                else
                {
                    return 0;
                }
            }

        }

        /// <summary>
        /// Returns a fresh table filled by ListFillData; the success flag is dropped, so failures
        /// surface only as errors recorded on the database object.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, Int32 SELECT_TOP_RecordsCount = 0, String Filter_String = "", String SORT_String = "", Int32 PageNumber = 0)
        {
            DataTable ReturnData = new DataTable();
            ListFillData(pActiveDataBase, ref ReturnData, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return ReturnData;
        }

        /// <summary>
        /// Builds a one-slot descriptor against the view rather than the table, with the requested
        /// top count and page number, and remembers the database for later ListRefresh calls.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, Int32 SELECT_TOP_RecordsCount = 0, String Filter_String = "", String SORT_String = "", Int32 PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;
            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];

            MySaveDataToDatabaseForList[0].TableName = this.ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = this.IDFieldName;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            // ListRefresh recomputes WHERE_String from Filter_String, so the filter assigned above
            // is replaced before the read.
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        /// <summary>
        /// Can be called again after ListFillData to re-sort or re-filter, reusing the stored
        /// database, top count and page number.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, String Filter_String, String SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            if (!ActiveDatabase.IsTableReadable(this.TableName, this.ViewName))
            {
                // Without read rights the always-false condition 1=2 makes the read return no rows
                // instead of failing.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // The WHERE passed to the read is built by GetViewPermission from the caller's
                // filter and the view's permission settings.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(this.ViewName, Filter_String, -1);
            }

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_None, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // On a failed read the error is logged, then a second read with 1=2 and no
                // ordering is tried so the caller can still receive a table; the method returns
                // false either way.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                if (MyDORVOTRO_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_None, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                return false;
            }

            ListDataTable = WorkingDataTableForList[0];
            return true;
        }

        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, String ViewName, String ID_FieldName, Int32 ID_Values)
        {
            // Refreshes the row whose key equals ID_Values inside ListDataTable from ViewName,
            // matching on this class's IDFieldName.
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, this.IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// Loads by key; with pIgnoreError true a missing row just returns false, with false it
        /// also logs error 51051.
        /// </summary>
        public bool Get(Int32 pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        /// <summary>
        /// Loads by GUID exactly as GetByGUID below does; both use the GUID field set here as the
        /// lookup value.
        /// </summary>
        public bool Get(String pGUID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            GUID = pGUID;
            ActiveDatabase = pActiveDataBase;

            return GetProperties(ActionTypeENUM.ActionType_Update, false, pIgnoreError);
        }

        public bool GetByGUID(String pGUID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            GUID = pGUID;
            ActiveDatabase = pActiveDataBase;

            return GetProperties(ActionTypeENUM.ActionType_Update, false, pIgnoreError);
        }

        /// <summary>
        /// Shared loader for Get and Delete: clears the fields, checks read rights, reads one row
        /// by key or GUID into DataTable_, then copies that row into the public fields.
        /// </summary>
        private bool GetProperties(GalmeBex.ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;
            // For Update and Delete this keeps _ID, which the key-based WHERE below depends on;
            // Name and GUID are not cleared here either.
            ClearPublicVariables();

            if (!ActiveDatabase.IsTableReadable(this.TableName, this.ViewName))
            {
                return false;
            }

            MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];

            MySaveDataToDatabase[0].TableName = this.TableName;
            MySaveDataToDatabase[0].ID_FieldName = this.IDFieldName;
            if (GetValueByID)
            {
                // For example _ID 7 gives WHERE OA_TransactionTypesID = 7.
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                MySaveDataToDatabase[0].WHERE_String = "WHERE [GUID]=N'" + MyDORVOTRO_Tools.GetStringValue(this.GUID) + "'";
            }
            MySaveDataToDatabase[0].ViewForPermission = this.ViewName;

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Update, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            DataTable_ = WorkingDataTable[0];

            // A missing row fails both Update and Delete loads; the Insert exemption does not
            // apply because GetProperties is only called with Update or Delete.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051, "", (GetValueByID) ? IDFieldName + " = " + _ID : "[GUID]=" + MyDORVOTRO_Tools.GetStringValue(GUID), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                }

                return false;
            }

            if (DataTable_.Rows.Count >= 0)
            {
                // Fields are refreshed from row 0; Name goes through its setter, so stored line
                // breaks are stripped again.
                _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                this.Name = DataTable_.Rows[0]["Name"].ToString().Trim();
                this.Comment = DataTable_.Rows[0]["Comment"].ToString().Trim();
                this.GUID = DataTable_.Rows[0]["GUID"].ToString().Trim();
                ContainsManagerialInformation = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["ContainsManagerialInformation"].ToString());
                // Image was set to null by ClearPublicVariables and stays null when the column
                // holds DBNull.
                if (!DBNull.Value.Equals(DataTable_.Rows[0]["Image"]))
                {
                    Image = (Byte[])DataTable_.Rows[0]["Image"];
                }
            }

            return true;
        }

        //Property to set default values in new record during insert operation
        public bool AddNew(DataBase pActiveDataBase)
        {
            // Prepares an insert: the stored database is used by PrepareNewProperties and by the
            // later Update.
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties(true);
        }

        /// <summary>
        /// Name is not reset here, so after AddNew it keeps whatever the instance last held until
        /// the caller assigns it.
        /// </summary>
        private void ClearPublicVariables()
        {
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                _ID = 0;
            }
            this.ContainsManagerialInformation = false;
            this.Comment = "";
            this.Image = null;
        }

        private bool PrepareNewProperties(bool GetAccountInfoByID)
        {
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables();
            // Each new record gets a fresh GUID in the default hyphenated 36-character form,
            // uppercased.
            GUID = Guid.NewGuid().ToString().ToUpper();

            MyDORVOTRO_Tools.SetTableIdentityZero(this.TableName, this.IDFieldName, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // The identity call's ErrorNumber is checked before the read; any non-zero value stops
            // the insert preparation with false.
            if (MyDORVOTRO_Tools.ErrorNumber != 0)
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can set identity as 0!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }

            MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];

            MySaveDataToDatabase[0].TableName = this.TableName;
            MySaveDataToDatabase[0].ID_FieldName = this.IDFieldName;
            // Key 0 is used for the insert-mode read; SetProperties later writes to Rows[0] of
            // this table, so Update depends on that read leaving a row.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = this.ViewName;

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Insert, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }

            DataTable_ = WorkingDataTable[0];

            return true;
        }

        private void SetProperties()
        {
            // Copies the public fields into row 0; Update runs this before IsActionEnable, which
            // receives DataTable_ and so sees the values about to be saved.
            DataTable_.Rows[0]["Name"] = this.Name;
            DataTable_.Rows[0]["Comment"] = this.Comment;
            DataTable_.Rows[0]["GUID"] = this.GUID;
            DataTable_.Rows[0]["ContainsManagerialInformation"] = this.ContainsManagerialInformation;
            DataTable_.Rows[0]["Image"] = this.Image;
        }

        public bool Update()
        {
            SetProperties();
            // The permission check may fill PermissionWHERE_String on the same descriptor the save
            // uses afterwards.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, this.ViewName, this.TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            if (!CheckProperties(UpdateAction))
            {
                return false;
            }

            // The transaction opens only after both checks pass, so a rejected update returns with
            // nothing to roll back.
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            bool Successful;
            // GetHashCode on the enum yields its integer value, the form the helper takes; _ID is
            // passed by ref alongside the descriptor and working tables.
            Successful = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, (int)ActionTypeENUM.ActionType_None, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            if (!Successful)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo", 0);
                return false;
            }

            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // ID is re-read from row 0 after saving, so it matches what the save left in
            // DataTable_.
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return true;
        }

        public bool Delete(String pGUID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Loads the record by GUID in Delete mode first; a missing or unreadable row returns
            // false before RealDelete runs.
            GUID = pGUID;
            ActiveDatabase = pActiveDataBase;

            if (!GetProperties(ActionTypeENUM.ActionType_Delete, false, pIgnoreError))
            {
                return false;
            }

            return RealDelete();
        }

        public bool Delete(Int32 pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Loads the record by key in Delete mode first; a missing or unreadable row returns
            // false before RealDelete runs.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError))
            {
                return false;
            }

            return RealDelete();
        }

        private bool RealDelete()
        {
            UpdateAction = ActionTypeENUM.ActionType_Delete;

            if (UpdateAction == ActionTypeENUM.ActionType_Delete)
            {
                this.ActiveDatabase.ErrorAdd(51114, "", "<T>Table</T> [<T>" + this.TableName + "</T>]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "DeleteAction", "JaldaDor", 0);
                return false;
            }

            if (!ActiveDatabase.IsActionEnable(UpdateAction, this.ViewName, this.TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            bool Successful;
            Successful = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, (int)ActionTypeENUM.ActionType_None, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);
            if (!Successful)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }

            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

        private string RecordVisualizer()
        {
            // For example _ID 5 and Name Sale give "OA_TransactionTypesID=5 [Sale]" plus a
            // newline, which is prefixed to the save error text.
            return IDFieldName + "=" + _ID.ToString() + " [" + this.Name + "]\n";
        }

        /// <summary>
        /// Validation run by Update before the transaction opens; any failure records an error on
        /// the database and returns false.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Any error already recorded on the database fails the check, so an earlier failure
            // blocks the save.
            if (ActiveDatabase.IsError())
            {
                return false;
            }

            if (UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                // Rejects a GUID used by another row; excluding the record's own ID lets it keep
                // its GUID, and for an insert ID is 0, so all rows with a non-zero key are
                // compared.
                string OA_TransactionTypesIDstr = MyDORVOTRO_Tools.GetValue("SELECT [OA_TransactionTypesID] FROM [OA_TransactionTypes] WHERE [GUID]=N'" + (GUID ?? "").Replace("'", "''") + "' AND " + IDFieldName + "<>" + ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if(OA_TransactionTypesIDstr!="")
                {
                    ActiveDatabase.ErrorAdd(51138, "", "<T>GUID</T> [" + GUID + "]\nOA_TransactionTypesID [" + OA_TransactionTypesIDstr + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }
                // For example, inserting Name "Sale" with ID 0 while row 5 is named Sale returns
                // "5", so error 51260 is recorded and the save stops.
                OA_TransactionTypesIDstr = MyDORVOTRO_Tools.GetValue("SELECT [OA_TransactionTypesID] FROM [OA_TransactionTypes] WHERE [Name]=N'" + Name.Replace("'", "''") + "' AND " + IDFieldName + "<>" + ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (OA_TransactionTypesIDstr != "")
                {
                    ActiveDatabase.ErrorAdd(51260, "", "<T>Name</T> [" + Name + "]\nOA_TransactionTypesID [" + OA_TransactionTypesIDstr + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region "Public Procedures"

        public Int32 ID
        {
            get
            {
                return _ID;
            }
        }

        /// <summary>
        /// A value that is not a byte array is ignored and Image keeps its previous value; null
        /// clears Image, since casting null to byte[] succeeds.
        /// </summary>
        public void SetImage(Object IconImage)
        {
            try
            {
                Image = (Byte[])IconImage;
            }
            catch
            {
            }
        }

        #endregion
    }
}
