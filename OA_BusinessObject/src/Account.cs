using System;
using System.Data.SqlServerCe;
using System.Data;
using System.Collections.Generic;
using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// Marks the class visible to COM, so COM clients can create it and reach its public fields,
    /// properties and methods directly; the public fields below are part of that outside surface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class Account : IDisposable
    {
        /// <summary>
        /// Helper through which every query, save, transaction call and value lookup runs; after a
        /// failed call its ErrorNumber, ErrorDescription and ErrorCommand are read right away and
        /// passed to ActiveDatabase.ErrorAdd. It is disposed in Dispose(bool).
        /// </summary>
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Used only by ChecEnums, to list the allowed names of an enum in its error text.
        /// </summary>
        Tools MyTools = new Tools();
        /// <summary>
        /// Database context shared by all methods: connections, transactions, permissions and the
        /// error list. Every public entry point sets it from its parameter, but Update and the
        /// AccountParentID and ParentAccountNumber setters use it without setting it, so a Get,
        /// AddNew or Delete call must come first.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Holds the single account row that Update saves; GetProperties and PrepareNewProperties
        /// point it at WorkingDataTable[0], and SetProperties writes the public fields into its
        /// first row.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        /// <summary>
        /// Parent account row, taken from WorkingDataTable[1] or from the parent query of
        /// PreparePropertiesByParent; FillParentProperties and CalculateAccountNumber read its
        /// first row.
        /// </summary>
        private DataTable ParentDataTable_ = new DataTable();
        /// <summary>
        /// One-row result of a COUNT(*) over the children of the chosen parent;
        /// CalculateAccountNumber uses it as the fallback sequence number.
        /// </summary>
        private DataTable SubAccountsCount = new DataTable();
        /// <summary>
        /// Account column of one child of the parent: the TOP 1 row by OA_AccountsID descending, so
        /// it is the child with the highest ID, not necessarily the highest number.
        /// CalculateAccountNumber derives the next number from it.
        /// </summary>
        private DataTable MaxSubAccount = new DataTable();
        /// <summary>
        /// Public row of the item or debitor-creditor record an AddNew call resolved;
        /// PrepareNewProperties sets it to null for financial accounts and otherwise reads the new
        /// link ID from its first row.
        /// </summary>
        public DataTable CategoryDataTable = new DataTable();
        /// <summary>
        /// Action the next save will use: Update after Get, Insert after AddNew, Delete inside
        /// Delete. Update passes it to the permission check and to CheckProperties, and passes its
        /// hash code, which for an int-backed enum equals its numeric value, to the save helper.
        /// </summary>
        public ActionTypeENUM UpdateAction;
        /// <summary>
        /// Scratch table that the check methods refill one after another; its rows describe only
        /// the query of the method that filled it last.
        /// </summary>
        private DataTable DataTableForCheckProps = new DataTable();
        /// <summary>
        /// List reads and permission checks use this view, while saves and single-record reads use
        /// TableName. The fields are public, but most SQL in the methods names [OA_Accounts]
        /// directly, so changing them does not redirect those queries.
        /// </summary>
        public string ViewName = "ViewOA_Accounts";
        public string TableName = "OA_Accounts";
        /// <summary>
        /// Key column name passed to the read, save, progeny and leaf-level helpers and used in the
        /// RecordVisualizer label.
        /// </summary>
        public string IDFieldName = "OA_AccountsID";
        /// <summary>
        /// A second Tools instance, used only in Update to read the server date and time for an
        /// item's CloseDate; it is disposed separately from MyTools.
        /// </summary>
        Tools BOTools = new Tools();
        /// <summary>
        /// Lookup table and filter chosen in PrepareNewProperties for the linked record;
        /// CategoryTWHERE is also appended to the not-found error text, e.g. [OA_ItemsID]=57.
        /// </summary>
        public string CategoryTable = "";
        private string CategoryTWHERE = "";
        /// <summary>
        /// Working values used only by CheckAccountNonBalaceAndLevel, for its parent query text and
        /// its success flag.
        /// </summary>
        private string SQLCommand = "";
        private bool RezultBoolean = true;
        /// <summary>
        /// Filled by ref in DB_BeginTransaction and handed unchanged to the matching
        /// DB_CommitTransaction or DB_RollbackTransaction, so begin and end act on the same
        /// transaction state; Update and RealDelete both reuse this one field.
        /// </summary>
        private bool IsExternalDBTransaction;
        /// <summary>
        /// Public cleanup entry: runs Dispose(true) and then tells the garbage collector not to run
        /// finalization for this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With true, drops the references to every working table and disposes the three helper
        /// objects; with false nothing happens. Afterwards the table fields are null, so calling
        /// Update directly, for example, dereferences the null DataTable_ in SetProperties.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                ParentWorkingDataTable = null;

                DataTable_ = null;
                ParentDataTable_ = null;
                SubAccountsCount = null;
                MaxSubAccount = null;
                CategoryDataTable = null;
                DataTableForCheckProps = null;

                // Helpers are disposed after the table references are dropped; MyTools and BOTools
                // are distinct instances, each disposed on its own.
                MyTools.Dispose();
                MyDORVOTRO_Tools.Dispose();
                BOTools.Dispose();
            }
        }
        #region private members
        /// <summary>
        /// Primary key of the loaded record; 0 stands for no record, as set by
        /// ClearPublicVariablesByParent before an insert, and the save helper writes the saved key
        /// back into it by ref.
        /// </summary>
        private int _ID;
        /// <summary>
        /// Current parent key that SetProperties writes to ParentID; 0 means a root account.
        /// </summary>
        private int _AccountParentID;
        /// <summary>
        /// Parent key as loaded, kept beside the current one so that after a save or delete
        /// SetLeafAndLevelProperties receives both the old and the new parent ID. GetProperties and
        /// FillParentProperties set it; the AccountParentID and ParentAccountNumber setters leave
        /// it unchanged.
        /// </summary>
        private int _PreviousParentID;
        private string _ParentAccountNumber;
        private string _ParentAccountName;
        private bool _ParentNonbalance;
        private bool _ParentAccountIsClosed;
        private bool _ParentAccountEnableMinusStockBalance;
        /// <summary>
        /// Each parent attribute is kept as an integer and as an enum cast from the same value;
        /// PrepareNewProperties copies the integer forms onto a new account.
        /// </summary>
        private int _ParentAccountTypeInt;
        private int _ParentAccountWriteOffMethodInt;
        private AccountTypeENUM _ParentAccountType;
        private int _ParentAccountCategoryInt;
        private AccountCategoryENUM _ParentAccountCategory;
        private AccountWriteOffMethodENUM _ParentAccountWriteOffMethod;
        /// <summary>
        /// Links to an item or a debitor-creditor record; after either public setter runs with a
        /// non-zero value, the other link is 0, since each setter clears the other.
        /// </summary>
        private int _OA_ItemsID;
        private int _OA_DebitorCreditorID;
        /// <summary>
        /// Item type and IsPerson flag are read-only details loaded by GetProperties from the
        /// linked item or debitor-creditor row; they stay 0 or false when no such row exists.
        /// </summary>
        private int _ItemType;
        private bool _IsPerson;
        #endregion
        #region properties
        public int ID { get { return _ID; } }
        /// <summary>
        /// Setting a parent by ID goes through PreparePropertiesByParent, which, besides locating
        /// the parent, overwrites the account's type, non-balance, closed and negative-stock flags
        /// with the parent's values and recomputes AccountNumber. Example: setting 0 looks for an
        /// account with an empty number, and when none is found the call still succeeds and the
        /// account becomes a root.
        /// </summary>
        public int AccountParentID
        {
            get { return _AccountParentID; }
            set 
            { 
                if(PreparePropertiesByParent(value, ""))
                {
                     // Stored only on success; for a found parent PreparePropertiesByParent has
                     // already written the ID read from the parent row, which equals this value.
                     _AccountParentID = value;
                }
                else
                {
                    // When the parent was simply not found, PreparePropertiesByParent had already
                    // reset the parent fields to defaults, so the account is left with parent ID
                    // 0; the error text names the rejected value.
                    ActiveDatabase.ErrorAdd(51001, "", RecordVisualizer() + "[" + "AccountParentID" + "]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
                }
            }
        }
        public int PreviousParentID { get { return _PreviousParentID; } }

        /// <summary>
        /// Same flow keyed by account number, passed with parent ID 0; an empty string makes the
        /// account a root in the same way as a parent ID of 0.
        /// </summary>
        public string ParentAccountNumber
        {
            get { return _ParentAccountNumber; }
            set 
            { 
                if (PreparePropertiesByParent(0, value))
                {
                    // For a found parent PreparePropertiesByParent already stored the number read
                    // from the database; this line replaces it with the text the caller gave,
                    // which is not trimmed even though the query used the trimmed form.
                    _ParentAccountNumber = value;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(51001, "", RecordVisualizer() + "ParentAccountNumber=[" + value.ToString() + "]", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
                }
            }
        }
        /// <summary>
        /// Parent details are read-only to callers; FillParentProperties fills them after a load or
        /// AddNew, and PreparePropertiesByParent when a parent is assigned.
        /// </summary>
        public string ParentAccountName { get { return _ParentAccountName; } }
        public bool ParentNonbalance { get { return _ParentNonbalance; } }
        public bool ParentAccountIsClosed { get { return _ParentAccountIsClosed; } }
        public bool ParentAccountEnableMinusStockBalance { get { return _ParentAccountEnableMinusStockBalance; } }
        public int ParentAccountTypeInt { get { return _ParentAccountTypeInt; } }
        public int ParentAccountWriteOffMethodInt { get { return _ParentAccountWriteOffMethodInt; } }
        public AccountTypeENUM ParentAccountType { get { return _ParentAccountType; } }
        public int ParentAccountCategoryInt { get { return _ParentAccountCategoryInt; } }
        public AccountCategoryENUM ParentAccountCategory { get { return _ParentAccountCategory; } }
        public AccountWriteOffMethodENUM ParentAccountWriteOffMethod { get { return _ParentAccountWriteOffMethod; } }
        /// <summary>
        /// Editable account fields: SetProperties copies them into the row at the start of Update,
        /// and the reload after a successful save refills them from the database.
        /// </summary>
        public string AccountName;
        /// <summary>
        /// Background color as an integer; SetProperties stores 0 as NULL in the BackColor column.
        /// </summary>
        public int AccountBackColor;
        public string AccountComment;
        public bool AccountIsClosed;
        public bool AccountIsLeaf;
        public bool AccountEnableMinusStockBalance;
        public bool AccountNonbalance;
        /// <summary>
        /// Type, write-off method and category each exist as an integer and an enum; SetProperties
        /// saves only the integer forms, so changing just the enum field leaves the stored value
        /// unchanged.
        /// </summary>
        public int AccountTypeInt;
        public int AccountWriteOffMethodInt;
        public AccountTypeENUM AccountType;
        public AccountWriteOffMethodENUM AccountWriteOffMethod;
        private string _AccountNumber;
        /// <summary>
        /// Account number text; queries match it against the Account column, and child numbers are
        /// built from a parent number plus a space and a sequence or link ID.
        /// </summary>
        public string AccountNumber
        {
            get
            {
                return _AccountNumber;
            }
            set
            {
                // Removes every Environment.NewLine sequence and trims, e.g. a space, 2110 5 and a
                // trailing line break give 2110 5; a null value throws on Replace, so callers pass
                // an empty string instead.
                _AccountNumber = value.Replace(System.Environment.NewLine, "").Trim();
            }
        }
        /// <summary>
        /// Category as stored; SetProperties, ChecEnums, CheckParent and CheckChangeCategory all
        /// test this integer, not the AccountCategory enum.
        /// </summary>
        public int AccountCategoryInt; 
        /// <summary>
        /// Category enum; PrepareNewProperties and CalculateAccountNumber branch on it, and every
        /// AddNew overload sets it before preparing.
        /// </summary>
        public AccountCategoryENUM AccountCategory; 
        /// <summary>
        /// Level value written by SetProperties; CheckAccountNonBalaceAndLevel sets it from the
        /// parent's Level column, or 0 for a root.
        /// </summary>
        public int AccountLevel;
        // Ommit checking properties
        public bool OmmitCheckProperties;
        /// <summary>
        /// Linking an item switches the account to the Item category and derives its number from
        /// the parent, so a parent number must already be known; while _ParentAccountNumber is
        /// still null the Trim call throws. Setting 0 stores 0 and changes nothing else.
        /// </summary>
        public int OA_ItemsID
        {
            get { return _OA_ItemsID; }
            set
            {
                _OA_ItemsID = value;
                if (_OA_ItemsID != 0)
                {
                    // Example: parent number 2110 with a trailing space and item 57 give 2110 57;
                    // only the parent number is trimmed before the space is added.
                    AccountNumber = _ParentAccountNumber.Trim() + " " + _OA_ItemsID.ToString();
                    AccountCategory = AccountCategoryENUM.Item;
                    AccountCategoryInt = (int)AccountCategoryENUM.Item;
                    // Item and debitor-creditor links exclude each other, so the other link is
                    // cleared through its backing field without running its setter.
                    _OA_DebitorCreditorID = 0;
                }
            }
        }
        /// <summary>
        /// Mirror of OA_ItemsID for debitor-creditor links: a non-zero value sets the
        /// DebitorCreditor category, rebuilds the number from the parent and clears the item link.
        /// </summary>
        public int OA_DebitorCreditorID
        {
            get { return _OA_DebitorCreditorID; }
            set
            {
                _OA_DebitorCreditorID = value;
                if (_OA_DebitorCreditorID != 0)
                {
                    // Example: parent 4410 and debitor-creditor 12 give 4410 12.
                    AccountNumber = _ParentAccountNumber.Trim() + " " + _OA_DebitorCreditorID.ToString();
                    AccountCategory = AccountCategoryENUM.DebitorCreditor;
                    AccountCategoryInt = (int)AccountCategoryENUM.DebitorCreditor;
                    _OA_ItemsID = 0;
                }
            }
        }
        public int ItemType { get { return _ItemType; } }
        public bool IsPerson { get { return _IsPerson; } }
        #endregion
        #region List DataTable members
        /// <summary>
        /// Page count reported for the last list query; valid only after ListFillData, because
        /// before that the descriptor array is null and reading its Length throws.
        /// </summary>
        public int PageCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].PageCount;
                }
                return 0;
            }
        }
        /// <summary>
        /// Row count of the last list query, with the same precondition as PageCount; an empty
        /// descriptor array gives 0.
        /// </summary>
        public int RowCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].RowCount;
                }
                return 0;
            }
        }
        #endregion

        /// <summary>
        /// One-element descriptor array for list reads; ListFillData recreates it on every call, so
        /// paging settings never carry over from an earlier list.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;

        /// <summary>
        /// Receives the list result table at index 0, which ListRefresh hands to the caller by ref.
        /// </summary>
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Adapters are passed by ref into ReadDataFromDatabase, so the helper can assign them and
        /// later list refreshes on this instance reuse whatever it stored here.
        /// </summary>
        private System.Data.SqlClient.SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        /// <summary>
        /// Convenience wrapper that discards the success flag: the caller gets whatever table
        /// ListFillData assigned, with no sign of whether the read succeeded.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
        DataTable MyDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref MyDataTable,  SELECT_TOP_RecordsCount,Filter_String,  SORT_String,  PageNumber);
            return(MyDataTable);
        }
        /// <summary>
        /// Fills list DataTable with data
        /// No error if fails, DataTable will contain no rows.
        /// </summary>
        /// <param name="pActiveDataBase"></param>
        /// <param name="ListDataTable"></param>
        /// <param name="SELECT_TOP_RecordsCount"></param>
        /// <param name="Filter_String"></param>
        /// <param name="SORT_String"></param>
        /// <param name="PageNumber"></param>
        /// <returns>TRUE if all OK</returns>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            // Keeps the passed database for later calls such as ListRefresh, then builds a fresh
            // descriptor that reads from the view rather than the table.
            ActiveDatabase = pActiveDataBase;
            MySaveDataToDatabaseForList = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];
            //*******List DataTable*************
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            // Top count and page number are copied unchanged into the descriptor; their meaning,
            // including the 0 defaults, belongs to the read helper.
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            // Filter and sort are not stored here but go straight to ListRefresh, which can be
            // called again later with new values while reusing these settings.
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }
        /// <summary>
        /// Refreshes list DataTable with new data by provided SQL filter
        /// </summary>
        /// <returns>Returns TRUE if subroutine carried out successfully.</returns>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            // An empty sort string falls back to ordering by [Account]; only "" is tested, so null
            // passes through as given.
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String == "" ? "[Account]" : SORT_String;

            #region Check table read permission
            // When the table is not readable the filter becomes 1=2, which matches no row, so the
            // caller receives a table with no rows instead of an error.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                //Return an empty DataTable. Unable to read records.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // Otherwise the WHERE string is whatever GetViewPermission builds from the view
                // name and the caller's filter.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }
            #endregion
            // Both connections and both transactions are handed to the helper with the command
            // timeout and server version, and the adapters travel by ref.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // A failed read is logged first, while the helper's error details still describe
                // it, and then the same descriptor is run again with 1=2 and no ORDER BY so the
                // caller gets an empty result rather than stale rows.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                // Return empty DataTable if error.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                // The result of this fallback read is ignored; if it fails too, the try block
                // below hands back whatever sits in the array, and any exception there is
                // swallowed.
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                { }
                return(false);
            }
            // On success the caller's reference is replaced with the helper's table; the table
            // passed in is not filled in place.
            ListDataTable = WorkingDataTableForList[0];
            
            return(true);
        }
        /// <summary>
        /// Synchronize one record of DataTable with data from database.
        /// </summary>
        /// <param name="ActiveDatabase">Database object</param>
        /// <param name="ListDataTable">DataTable will be synchronized</param>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            // Uses the ActiveDatabase parameter, which shadows the field, so this call does not
            // change the database the object keeps for other methods; the helper reloads the
            // single row keyed by ID_Values in the given table.
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// Descriptor array for single-record work: GetProperties fills entries 0 to 3 (account,
        /// parent, item type, IsPerson) and PrepareNewProperties four or five entries; Update and
        /// RealDelete pass this same array to the save helper, with the lookup entries marked
        /// TableIsNotForUpdate.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;

        /// <summary>
        /// Result tables in the same order as MySaveDataToDatabase; index 0 becomes DataTable_ and
        /// index 1 ParentDataTable_.
        /// </summary>
        private DataTable[] WorkingDataTable;

        /// <summary>
        /// Separate descriptor and result arrays for PreparePropertiesByParent, so assigning a
        /// parent does not replace the arrays that Update saves.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MyParentSaveDataToDatabase;

        private DataTable[] ParentWorkingDataTable;

        /// <summary>
        /// Gets properties from database. 
        /// </summary>
        /// <param name="pAccountNumber">Account number.</param>
        /// <param name="pActiveDataBase">Active database.</param>
        /// <param name="pIgnoreError">Do not report an error if record not found.</param>
        /// <returns>Returns TRUE if subroutine carried out successfully.</returns>
        public bool Get(string pAccountNumber, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Loads by account number: the number goes through the AccountNumber setter, so
            // surrounding spaces and line breaks are removed before it reaches the query.
            ActiveDatabase = pActiveDataBase;
            this.AccountNumber = pAccountNumber;
            // Loaded in Update mode, so a following Update() call rewrites this record;
            // pIgnoreError defaults to true, which makes a missing record a silent false.
            return(GetProperties(ActionTypeENUM.ActionType_Update, false, pIgnoreError));
        }
        /// <summary>
        /// Loads by primary key; the body is identical to GetByID.
        /// </summary>
        public bool Get(int pOA_AccountsID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            this._ID = pOA_AccountsID;
            ActiveDatabase = pActiveDataBase;
            return (GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError));
        }
        /// <summary>
        /// Same body as Get(int, DataBase, bool).
        /// </summary>
        public bool GetByID(int pOA_AccountsID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            this._ID = pOA_AccountsID;
            ActiveDatabase = pActiveDataBase;
            return (GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError));
        }
        /// <summary>
        /// Clears the fields, checks read permission, builds four queries (the account, its parent,
        /// the linked item's type and the linked debitor-creditor's IsPerson flag), reads them in
        /// one helper call, validates the stored enum values and copies the row into the fields
        /// before refreshing parent details. Each failure returns false, adding an error except for
        /// missing permission and an ignored not-found.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        {
            this.UpdateAction = pUpdateAction;
            // Clear class properties------------------------------
            ClearPublicVariables(GetValueByID);

            #region Check table read permission
            // Returns false with no error added; ClearPublicVariables has already run, so the
            // fields are empty afterwards.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {//Return an null. Unable to read records.
                return(false);
            }
            #endregion
            // Select section
            if (MySaveDataToDatabase == null)
            {
                // Arrays are created only when none exist; otherwise the existing ones, possibly
                // sized to five by PrepareNewProperties, are reused and their first four entries
                // overwritten.
                MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[4];
                WorkingDataTable = new DataTable[4];
            }
            // Entry 0 reads the account from the table itself, while ViewForPermission names the
            // view used for permission rules.
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            if (GetValueByID)
            {
                MySaveDataToDatabase[0].WHERE_String = "WHERE OA_AccountsID = " + _ID;
            }
            else
            {
                // Lookup by number doubles every apostrophe inside an N'' Unicode literal, e.g.
                // the number A'1 becomes N'A''1'.
                MySaveDataToDatabase[0].WHERE_String = "WHERE Account =N'" + AccountNumber.Replace("'", "''") + "'";
                
            }
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            // Parent properties
            MySaveDataToDatabase[1].TableName = "OA_Accounts";
            MySaveDataToDatabase[1].ID_FieldName = "OA_AccountsID";
            // The parent is selected through the account's own ParentID; one of the two branches
            // below closes the subquery, e.g. for ID 42: WHERE OA_AccountsID IN (SELECT ParentID
            // FROM [OA_Accounts] WHERE [OA_AccountsID]=42).
            MySaveDataToDatabase[1].WHERE_String = "WHERE OA_AccountsID IN (SELECT ParentID FROM [OA_Accounts]";
            if (GetValueByID)
            {
                MySaveDataToDatabase[1].WHERE_String += " WHERE [OA_AccountsID]=" + _ID + ")";
            }
            else
            {
                MySaveDataToDatabase[1].WHERE_String += " WHERE [Account]=N'" + MyDORVOTRO_Tools.GetStringValue(AccountNumber).Trim().Replace("'", "''") + "')";
            }
            // Marked TableIsNotForUpdate, as are entries 2 and 3 below.
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            
            // Check Item Type
            MySaveDataToDatabase[2].SQL_SELECT_String = "SELECT [ItemType] FROM [OA_Items]";
            // Item type comes from OA_Items through the account's OA_ItemsID; an account without
            // an item link yields no row and _ItemType stays 0.
            if (GetValueByID)
            {
                MySaveDataToDatabase[2].WHERE_String = " WHERE [OA_ItemsID] IN (SELECT [OA_ItemsID] FROM [OA_Accounts] WHERE [OA_AccountsID]=" + _ID + ")";
            }
            else
            {
                MySaveDataToDatabase[2].WHERE_String = " WHERE [OA_ItemsID] IN (SELECT [OA_ItemsID] FROM [OA_Accounts] WHERE [Account]=N'" + MyDORVOTRO_Tools.GetStringValue(AccountNumber).Trim().Replace("'", "''") + "')";
            }
            MySaveDataToDatabase[2].ORDERBY_String = "";
            MySaveDataToDatabase[2].TableIsNotForUpdate = true;

            // Check Is Person
            MySaveDataToDatabase[3].SQL_SELECT_String = "SELECT [IsPerson] FROM [OA_DebitorCreditor] ";
            // IsPerson is read the same way through OA_DebitorCreditorID; without a link no row
            // comes back and _IsPerson stays false.
            if (GetValueByID)
            {
                MySaveDataToDatabase[3].WHERE_String = " WHERE [OA_DebitorCreditorID] IN (SELECT [OA_DebitorCreditorID] FROM [OA_Accounts] WHERE [OA_AccountsID]=" + _ID + ")";
            }
            else
            {
                MySaveDataToDatabase[3].WHERE_String = " WHERE [OA_DebitorCreditorID] IN (SELECT [OA_DebitorCreditorID] FROM [OA_Accounts] WHERE [Account]=N'" + MyDORVOTRO_Tools.GetStringValue(AccountNumber).Trim().Replace("'", "''") + "')";
            }
            MySaveDataToDatabase[3].ORDERBY_String = "";
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;


            //Fills DataTable from database
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                // A failed read is logged with the helper's error details and returns false,
                // leaving the fields in their cleared state.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return(false);
            }
            // The result tables are adopted by reference; entries 2 and 3 are read straight from
            // WorkingDataTable below.
            DataTable_ = WorkingDataTable[0];
            ParentDataTable_ = WorkingDataTable[1];
            // Insert mode may have no row; the callers shown pass Update or Delete, so for them a
            // missing record always returns false.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert)
            {
                if (DataTable_.Rows.Count == 0)
                {
                    // The not-found error is added only when the caller asked for it; its text
                    // names either the ID or the account number that was searched.
                    if (!pIgnoreError)
                    {
                        ActiveDatabase.ErrorAdd(51051, "", (GetValueByID ? IDFieldName + " = " + _ID : "<T>Account</T> [" + AccountNumber + "]"), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                    }
                    return(false);
                }
            }
            //Copies data from datatable to public variables
            if (DataTable_.Rows.Count > 0)
            {
                // The key is re-read from the row, so a lookup by number also fills _ID, and the
                // parent ID just read becomes the previous parent.
                this._ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_AccountsID"].ToString().Trim());
                this._AccountParentID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ParentID"].ToString().Trim());
                this._PreviousParentID = this._AccountParentID;
                this.AccountNumber = DataTable_.Rows[0]["Account"].ToString().Trim();
                // Check Account Type
                if (!Enum.IsDefined(typeof(AccountTypeENUM), MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["Type"].ToString())))
                {
                    // Stored Type, Category and WriteOffMethod values must be defined enum
                    // members; if one is not, loading stops with an error after the ID, parent and
                    // number have already been copied, so those fields hold the rejected record's
                    // values.
                    ActiveDatabase.ErrorAdd(51065, "", "<T>Invalid</T> " + "<T>" + "Type" + "</T> [" + DataTable_.Rows[0]["Type"].ToString() + "].\n<T>Available</T> <T>Value</T> [0,1].\n<T>Account</T>: " + this.AccountNumber, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                    return(false);
                }
                // Check Account Category
                if (!Enum.IsDefined(typeof(AccountCategoryENUM), MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["Category"].ToString())))
                {
                    ActiveDatabase.ErrorAdd(51065, "", "<T>Invalid</T> " + "<T>" + "Category" + "</T> [" + DataTable_.Rows[0]["Category"].ToString() + "].\n<T>Available</T> <T>Value</T> [0,1,2].\n<T>Account</T>: " + this.AccountNumber, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                    return (false);
                }
                // Check Account Write Off method
                if (!Enum.IsDefined(typeof(AccountWriteOffMethodENUM), MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["WriteOffMethod"].ToString())))
                {
                    ActiveDatabase.ErrorAdd(51065, "", "<T>Invalid</T> " + "<T>" + "Write-off method" + "</T> [" + DataTable_.Rows[0]["WriteOffMethod"].ToString() + "].\n<T>Available</T> <T>Value</T> [0,1,2,3].\n<T>Account</T>: " + this.AccountNumber, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                    return (false);
                }
                // Text fields are trimmed; boolean columns are converted from their string form
                // through GetBooleanValue.
                this.AccountName = DataTable_.Rows[0]["Name"].ToString().Trim();
                this.AccountComment = DataTable_.Rows[0]["Comment"].ToString().Trim();
                this.AccountIsClosed = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["Close"].ToString());
                this.AccountIsLeaf = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["Leaf"].ToString());
                this.AccountEnableMinusStockBalance = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["EnableMinusStockBalance"].ToString());
                this.AccountNonbalance = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["Nonbalance"].ToString());
                // Level is copied as stored; during Update, CheckAccountNonBalaceAndLevel sets
                // AccountLevel again from the parent.
                this.AccountLevel = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["Level"].ToString());
                //AccountType
                this.AccountTypeInt = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["Type"].ToString());
                // Integer and enum forms are assigned from the same integer, and the enum checks
                // above guarantee that the casts name defined members.
                this.AccountType = (AccountTypeENUM)AccountTypeInt;
                //AccountCategory
                this.AccountCategoryInt = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["Category"].ToString());
                this.AccountCategory = (AccountCategoryENUM)AccountCategoryInt;
                this.AccountWriteOffMethodInt = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["WriteOffMethod"].ToString());
                this.AccountWriteOffMethod = (AccountWriteOffMethodENUM)AccountWriteOffMethodInt;
                // Link IDs go to the backing fields directly, bypassing the setters, so loading
                // neither rebuilds AccountNumber nor changes the category.
                this._OA_ItemsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_ItemsID"].ToString());
                this._OA_DebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_DebitorCreditorID"].ToString());
                this.AccountBackColor = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["BackColor"].ToString());
                // AccountName is overwritten with the Name column of ViewOA_Accounts for this ID,
                // so callers see the view's value, not the table's; SetProperties stores an empty
                // Name in the table for non-financial accounts.
                this.AccountName = MyDORVOTRO_Tools.GetValue("Name", "ViewOA_Accounts", "OA_AccountsID=" + this._ID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // Item type
                if (WorkingDataTable[2].Rows.Count > 0)
                {
                    // Set only when the lookup returned a row; otherwise the value cleared by
                    // ClearPublicVariables stays.
                    _ItemType = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[2].Rows[0]["ItemType"].ToString());
                }
                // Is person 
                if (WorkingDataTable[3].Rows.Count > 0)
                {
                    _IsPerson = MyDORVOTRO_Tools.GetBooleanValue(WorkingDataTable[3].Rows[0]["IsPerson"].ToString());
                }
            }
            // Parent fields are refreshed from ParentDataTable_; for a root account the parent
            // query returns no row and the parent ID and number reset to 0 and empty.
            FillParentProperties();
            return (true);
        }
        /// <summary>
        /// Initializes class for creating a new recotd by parent account number.
        /// Propoerties of class can be changed.
        /// </summary>
        /// <param name="pParentAccountNumber"></param>
        /// <param name="pActiveDataBase"></param>
        public bool AddNew(string pParentAccountNumber, DataBase pActiveDataBase, AccountCategoryENUM pAccountCategory = AccountCategoryENUM.Financial, string ItemOrOrganizationOrPerson_Code = "")
        {
            // Each AddNew overload stores the parent key, the database and the category before
            // PrepareNewProperties, because that method chooses its queries and the number format
            // from the category. An empty parent number prepares a root account.
            this._ParentAccountNumber = pParentAccountNumber;
            ActiveDatabase = pActiveDataBase;
            AccountCategory = pAccountCategory;
            // A code with link ID 0 means the item or debitor-creditor is found by its Code
            // column.
            return (PrepareNewProperties(false, ItemOrOrganizationOrPerson_Code, 0));
        }
        /// <summary>
        /// Initializes class for creating a new recotd by parent account ID.
        /// Propoerties of class can be changed.
        /// </summary>
        /// <param name="pParentID"></param>
        /// <param name="pActiveDataBase"></param>
        public bool AddNew(int pParentID, DataBase pActiveDataBase, AccountCategoryENUM pAccountCategory = AccountCategoryENUM.Financial, string ItemOrOrganizationOrPerson_Code = "")
        {
            // Parent given by ID; ClearPublicVariablesByParent then clears the parent number, so
            // the ID alone identifies the parent.
            this._AccountParentID = pParentID;
            ActiveDatabase = pActiveDataBase;
            AccountCategory = pAccountCategory;
            return (PrepareNewProperties(true, ItemOrOrganizationOrPerson_Code, 0));
        }
        /// <summary>
        /// Overloads that take an int find the item or debitor-creditor by its ID instead of its
        /// code.
        /// </summary>
        public bool AddNew(string pParentAccountNumber, DataBase pActiveDataBase, AccountCategoryENUM pAccountCategory, int ItemOrOrganizationOrPersonID)
        {
            this._ParentAccountNumber = pParentAccountNumber;
            ActiveDatabase = pActiveDataBase;
            AccountCategory = pAccountCategory;
            return (PrepareNewProperties(false, "", ItemOrOrganizationOrPersonID));
        }
        /// <summary>
        /// Initializes class for creating a new recotd by parent account ID.
        /// Propoerties of class can be changed.
        /// </summary>
        /// <param name="pParentID"></param>
        /// <param name="pActiveDataBase"></param>
        public bool AddNew(int pParentID, DataBase pActiveDataBase, AccountCategoryENUM pAccountCategory, int ItemOrOrganizationOrPersonID)
        {
            this._AccountParentID = pParentID;
            ActiveDatabase = pActiveDataBase;
            AccountCategory = pAccountCategory;
            return(PrepareNewProperties(true, "", ItemOrOrganizationOrPersonID));
        }

        /// <summary>
        /// Prepares an insert: clears the fields except the chosen parent key, reads an empty
        /// account set, the parent, the child count, the most recently added child and, for
        /// non-financial categories, the linked record. It then rejects a missing parent, a missing
        /// linked record or an Item parent, proposes a number and copies type, write-off method,
        /// non-balance, closed and negative-stock settings from the parent.
        /// </summary>
        private bool PrepareNewProperties(bool GetAccountInfoByID, string ItemOrOrganizationOrPerson_Code, int ItemOrOrganizationOrPersonID)
        {
            
            // Set update action
            this.UpdateAction = ActionTypeENUM.ActionType_Insert;
            // Clear class properties------------------------------
            ClearPublicVariablesByParent(GetAccountInfoByID);
            // Select section
            if (AccountCategory == AccountCategoryENUM.Financial)
            {
                // Financial accounts need four queries; item and debitor-creditor accounts need a
                // fifth for their linked record.
                MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[4];
                WorkingDataTable = new DataTable[4];
            }
            else
            {
                MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[5];
                WorkingDataTable = new DataTable[5];
            }
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // The account entry filters on OA_AccountsID = 0, the value this class uses for no
            // record, and the DataTable_ taken from it is what Update later saves with the Insert
            // action.
            MySaveDataToDatabase[0].WHERE_String = "WHERE OA_AccountsID = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            // Parent properties
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[1].TableName = TableName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            if (GetAccountInfoByID)
            {
                // Parent row found by ID or by trimmed number, depending on which AddNew overload
                // ran.
                MySaveDataToDatabase[1].WHERE_String = "WHERE [OA_AccountsID]=" + _AccountParentID;
            }
            else
            {
                MySaveDataToDatabase[1].WHERE_String = "WHERE [Account]=N'" + _ParentAccountNumber.Trim().Replace("'", "''") + "'";
            }
            // #############################################################################
            // sub accounts count
            // #############################################################################
            MySaveDataToDatabase[2].TableIsNotForUpdate = true;
            // The child count gives CalculateAccountNumber its fallback sequence number.
            MySaveDataToDatabase[2].SQL_SELECT_String = "SELECT COUNT(*) AS CountOfSubAccounts FROM [OA_Accounts]";
            if (GetAccountInfoByID)
            {
                MySaveDataToDatabase[2].WHERE_String = "WHERE ParentID = " + _AccountParentID;
            }
            else
            {
                if (_ParentAccountNumber.Trim() == "")
                {
                    // With no parent number, the count covers root accounts, whose ParentID is 0.
                    MySaveDataToDatabase[2].WHERE_String = "WHERE ParentID = '0'";
                }
                else
                {
                    // Children of a parent given by number are found through a subquery on that
                    // number.
                    MySaveDataToDatabase[2].WHERE_String = "WHERE ParentID IN (SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [Account]=N'" + _ParentAccountNumber.Trim().Replace("'", "''") + "')";
                }
            }
            // #############################################################################
            // sub accounts max number 
            // #############################################################################
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;
            // The Compact edition receives the TOP (1) form, SQL Server the TOP 1 form.
            if (ActiveDatabase.isDBCompactEdition)
            {
                MySaveDataToDatabase[3].SQL_SELECT_String = "SELECT TOP (1) [Account] FROM [OA_Accounts]";
            }
            else
            {
                MySaveDataToDatabase[3].SQL_SELECT_String = "SELECT TOP 1 [Account] FROM [OA_Accounts]";
            }
            if (GetAccountInfoByID)
            {
                MySaveDataToDatabase[3].WHERE_String = "WHERE ParentID = " + _AccountParentID;
            }
            else
            {
                if (_ParentAccountNumber.Trim() == "")
                {
                    MySaveDataToDatabase[3].WHERE_String = "WHERE ParentID = '0'";
                }
                else
                {
                    MySaveDataToDatabase[3].WHERE_String = "WHERE ParentID IN (SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [Account]=N'" + _ParentAccountNumber.Trim().Replace("'", "''") + "')";
                }
            }
            // Ordering by ID descending makes the TOP row the most recently inserted child, whose
            // number CalculateAccountNumber extends.
            MySaveDataToDatabase[3].ORDERBY_String = " [OA_AccountsID] DESC";

            if (AccountCategory != AccountCategoryENUM.Financial) // For item or organization get characteristics
            {
                // CategoryTWHERE is reset on each call, while CategoryTable keeps its earlier
                // value until a branch below sets it.
                CategoryTWHERE = "";

                MySaveDataToDatabase[4].TableIsNotForUpdate = true;
                // Set SQL
                if (ItemOrOrganizationOrPersonID > 0)
                {
                    // A positive ID wins over a code and is matched against the key column, e.g.
                    // category Item with ID 57 gives [OA_Items] and [OA_ItemsID]=57.
                    switch (AccountCategory)
                    {
                        case AccountCategoryENUM.Item:
                            CategoryTable = "[OA_Items]";
                            CategoryTWHERE = "[OA_ItemsID]=" + ItemOrOrganizationOrPersonID.ToString();
                            break;
                        case AccountCategoryENUM.DebitorCreditor:
                            CategoryTable = "[OA_DebitorCreditor]";
                            CategoryTWHERE = "[OA_DebitorCreditorID]=" + ItemOrOrganizationOrPersonID.ToString();
                            break;
                    }
                }
                else
                {
                    // Without a positive ID, a non-empty code is matched against the Code column,
                    // with apostrophes doubled.
                    if (ItemOrOrganizationOrPerson_Code != "")
                    {
                        switch (AccountCategory)
                        {
                            case AccountCategoryENUM.Item:
                                CategoryTable = "[OA_Items]";
                                CategoryTWHERE = "[Code]=N'" + ItemOrOrganizationOrPerson_Code.Replace("'", "''") + "'";
                                break;
                            case AccountCategoryENUM.DebitorCreditor:
                                CategoryTable = "[OA_DebitorCreditor]";
                                CategoryTWHERE = "[Code]=N'" + ItemOrOrganizationOrPerson_Code.Replace("'", "''") + "'";
                                break;
                        }
                    }
                }
                
                // The fifth query reads all columns of the linked record; entry 4 becomes
                // CategoryDataTable below.
                MySaveDataToDatabase[4].SQL_SELECT_String = "SELECT * FROM " + CategoryTable + " WHERE " + CategoryTWHERE;
            }
            //Fills DataTable from database
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                // On failure the helper's error is logged and false returned; DataTable_ and the
                // other tables keep their earlier references.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return (false);
            }
            // Result tables are adopted in descriptor order; CalculateAccountNumber reads
            // ParentDataTable_, SubAccountsCount and MaxSubAccount.
            DataTable_ = WorkingDataTable[0];
            ParentDataTable_ = WorkingDataTable[1];
            SubAccountsCount = WorkingDataTable[2];
            MaxSubAccount = WorkingDataTable[3];
            // If parent exists in table
            if (((GetAccountInfoByID && _AccountParentID > 0) || (!GetAccountInfoByID && _ParentAccountNumber != "")) && ParentDataTable_.Rows.Count == 0)
            {
                // A parent that was asked for but not found stops preparation; a parent ID of 0 or
                // an empty parent number skips this test and prepares a root account.
                ActiveDatabase.ErrorAdd(51001, "", "<T>Parent</T>" + (GetAccountInfoByID ? " ID [" + _AccountParentID.ToString() + "]" : "[" + _ParentAccountNumber + "]"), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return (false);
            }
            // Cleared first, so a financial account never keeps the linked row from an earlier
            // AddNew.
            CategoryDataTable = null;
            if (AccountCategory != AccountCategoryENUM.Financial) // For item or organization get characteristics
            {
                CategoryDataTable = WorkingDataTable[4];
                // No linked record found: the error text names the filter used, e.g. [Code]=N'A1',
                // and preparation stops.
                if (CategoryDataTable.Rows.Count == 0)
                {
                    switch (AccountCategory)
                    {
                        case AccountCategoryENUM.Item:
                            ActiveDatabase.ErrorAdd(51111, "", " " + CategoryTWHERE, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                            break;
                        case AccountCategoryENUM.DebitorCreditor:
                            ActiveDatabase.ErrorAdd(51148, "", " " + CategoryTWHERE, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                            break;
                    }
                    return (false);
                }
            }
            // Accounts cannot be created under an Item account; the parent's category is only
            // known once FillParentProperties has read it.
            FillParentProperties();
            if (_ParentAccountCategory == AccountCategoryENUM.Item)
            {
                ActiveDatabase.ErrorAdd(51125, "", "<T>Account</T> [" + _ParentAccountNumber + "] " + _ParentAccountNumber, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return (false);
            }
            // The category integer starts at 0 and is set below only for Item and DebitorCreditor,
            // so a financial account keeps 0.
            AccountCategoryInt = 0;
            // For linked categories this first pass still sees link IDs of 0, e.g. parent 2110
            // gives 2110 0; the OA_ItemsID or OA_DebitorCreditorID setter below rebuilds it,
            // giving 2110 57 for item 57.
            AccountNumber = CalculateAccountNumber();
            if (AccountCategory != AccountCategoryENUM.Financial) // For item or organization get characteristics
            {
                switch (AccountCategory)
                {
                    case AccountCategoryENUM.Item:
                        AccountCategoryInt = (int)AccountCategoryENUM.Item;
                        // The key comes from the linked row, so an account created from a code
                        // ends up holding the numeric ID.
                        OA_ItemsID = MyDORVOTRO_Tools.GetIntValue(CategoryDataTable.Rows[0]["OA_ItemsID"].ToString());
                        break;
                    case AccountCategoryENUM.DebitorCreditor:
                        AccountCategoryInt = (int)AccountCategoryENUM.DebitorCreditor;
                        OA_DebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(CategoryDataTable.Rows[0]["OA_DebitorCreditorID"].ToString());
                        break;
                }
            } 

            // Type, the write-off method integer, non-balance, closed and negative-stock flags are
            // taken from the parent fields FillParentProperties filled; only the integer form of
            // the write-off method is copied, and that is the form SetProperties saves.
            AccountType = _ParentAccountType;
            AccountTypeInt = _ParentAccountTypeInt;
            AccountWriteOffMethodInt = _ParentAccountWriteOffMethodInt;
            AccountNonbalance = _ParentNonbalance;
            AccountIsClosed = _ParentAccountIsClosed;
            AccountEnableMinusStockBalance = _ParentAccountEnableMinusStockBalance;
            return (true);
        }
        /// <summary>
        /// Gets parent properties.
        /// </summary>
        /// <param name="pParentID"></param>
        /// <param name="pParenAccNumber"></param>
        /// <returns></returns>
        private bool PreparePropertiesByParent(int pParentID = 0, string pParenAccNumber="")
        {
            // Locates a parent by ID when non-zero, otherwise by number, reads its row, its child
            // count and its most recently added child, resets the parent fields, copies the
            // parent's settings onto the account and recomputes AccountNumber. Fresh arrays are
            // built on every call, so the arrays Update saves are left alone.
            MyParentSaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[3];
            ParentWorkingDataTable = new DataTable[3];
            MyParentSaveDataToDatabase[0].TableName = TableName;
            MyParentSaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // Only the listed columns are read, so this parent row has no Category column and
            // _ParentAccountCategory keeps its previous value.
            MyParentSaveDataToDatabase[0].SQL_SELECT_String = "SELECT [OA_AccountsID],[Account],[Name],[Type],[Nonbalance],[WriteOffMethod],[Close],[EnableMinusStockBalance] FROM [OA_Accounts]";
            // Any non-zero ID, negative values included, selects by key; only ID 0 falls back to
            // the trimmed number.
            if (pParentID != 0)
            {
                MyParentSaveDataToDatabase[0].WHERE_String = "WHERE [OA_AccountsID] = " + pParentID;
            }
            else
            {
                MyParentSaveDataToDatabase[0].WHERE_String = "WHERE [Account]=N'" + pParenAccNumber.Trim().Replace("'","''") + "'" ;
            }
            //  Sub account count
            MyParentSaveDataToDatabase[1].SQL_SELECT_String = "SELECT COUNT(*) AS CountOfSubAccounts FROM [OA_Accounts]";
            if (pParentID != 0)
            {
                MyParentSaveDataToDatabase[1].WHERE_String = "WHERE [ParentID] = " + pParentID;
            }
            else
            {
                MyParentSaveDataToDatabase[1].WHERE_String = "WHERE ParentID IN (SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [Account]=N'" + pParenAccNumber.Trim().Replace("'", "''") + "')";
            }
            // Same Compact and server TOP forms as in PrepareNewProperties.
            if (ActiveDatabase.isDBCompactEdition)
            {
                MyParentSaveDataToDatabase[2].SQL_SELECT_String = "SELECT TOP (1) [Account] FROM [OA_Accounts]";
            }
            else
            {
                MyParentSaveDataToDatabase[2].SQL_SELECT_String = "SELECT TOP 1 [Account] FROM [OA_Accounts]";
            }
            if (pParentID != 0)
            {
                MyParentSaveDataToDatabase[2].WHERE_String = "WHERE ParentID = " + pParentID;
            }
            else
            {
                MyParentSaveDataToDatabase[2].WHERE_String = "WHERE ParentID IN (SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [Account]=N'" + pParenAccNumber.Trim().Replace("'", "''") + "')";
            }
            // Highest ID first, as in PrepareNewProperties.
            MyParentSaveDataToDatabase[2].ORDERBY_String = " [OA_AccountsID] DESC";
            //Fills DataTable from database
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MyParentSaveDataToDatabase, ParentWorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                // A failed read is logged under the name PrepareNewProperties and leaves every
                // field unchanged.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return (false);
            }

            // Parent fields and the inherited account flags are reset before the row count is
            // checked, so a parent that is not found leaves the account with default parent
            // values.
            _AccountParentID = 0;
            _ParentAccountNumber = "";
            _ParentAccountName = "";
            _ParentAccountTypeInt = 0;
            _ParentAccountType = (AccountTypeENUM)_ParentAccountTypeInt;
            AccountTypeInt = _ParentAccountTypeInt;
            AccountType = (AccountTypeENUM)AccountTypeInt;
            _ParentNonbalance = false;
            AccountNonbalance = _ParentNonbalance;
            _ParentAccountIsClosed = false;
            AccountIsClosed = false;
            _ParentAccountEnableMinusStockBalance = false;
            AccountEnableMinusStockBalance = false;
            // If parent exists in table
            if (ParentWorkingDataTable[0].Rows.Count > 0)
            {
                // For a found parent, its type, non-balance, closed and negative-stock settings
                // are both stored as parent details and copied onto the account.
                _AccountParentID = MyDORVOTRO_Tools.GetIntValue(ParentWorkingDataTable[0].Rows[0]["OA_AccountsID"].ToString());
                _ParentAccountNumber = MyDORVOTRO_Tools.GetStringValue(ParentWorkingDataTable[0].Rows[0]["Account"].ToString());
                _ParentAccountName = MyDORVOTRO_Tools.GetStringValue(ParentWorkingDataTable[0].Rows[0]["Name"].ToString());
                _ParentAccountTypeInt = MyDORVOTRO_Tools.GetIntValue(ParentWorkingDataTable[0].Rows[0]["Type"].ToString());
                _ParentAccountType = (AccountTypeENUM)_ParentAccountTypeInt;
                AccountTypeInt = _ParentAccountTypeInt;
                AccountType = (AccountTypeENUM)AccountTypeInt;
                _ParentNonbalance = MyDORVOTRO_Tools.GetBooleanValue(ParentWorkingDataTable[0].Rows[0]["Nonbalance"].ToString());
                AccountNonbalance = _ParentNonbalance;
                _ParentAccountIsClosed = MyDORVOTRO_Tools.GetBooleanValue(ParentWorkingDataTable[0].Rows[0]["Close"].ToString());
                AccountIsClosed = _ParentAccountIsClosed;
                _ParentAccountEnableMinusStockBalance = MyDORVOTRO_Tools.GetBooleanValue(ParentWorkingDataTable[0].Rows[0]["EnableMinusStockBalance"].ToString());
                AccountEnableMinusStockBalance = _ParentAccountEnableMinusStockBalance;
                // The write-off method is inherited only by financial accounts; for other
                // categories the parent and account write-off fields keep their earlier values.
                if (AccountCategory == AccountCategoryENUM.Financial)
                {
                    _ParentAccountWriteOffMethodInt = MyDORVOTRO_Tools.GetIntValue(ParentWorkingDataTable[0].Rows[0]["WriteOffMethod"].ToString());
                    _ParentAccountWriteOffMethod = (AccountWriteOffMethodENUM)_ParentAccountWriteOffMethodInt;
                    AccountWriteOffMethodInt = _ParentAccountWriteOffMethodInt;
                    AccountWriteOffMethod = (AccountWriteOffMethodENUM)AccountWriteOffMethodInt;
                }
            }
            else
            {
                // A missing parent row is a failure only when a parent was asked for; with ID 0
                // and an empty number the account becomes a root and the method goes on.
                if (pParentID != 0 || pParenAccNumber != "")
                {
                    return (false);
                }
            }
            // These tables replace those from the last Get or AddNew, so CalculateAccountNumber
            // below works from the new parent's children.
            ParentDataTable_ = ParentWorkingDataTable[0];
            SubAccountsCount = ParentWorkingDataTable[1];
            MaxSubAccount = ParentWorkingDataTable[2];

            // The number is proposed again from the new parent, using the current AccountCategory
            // to choose between sequence and link numbering.
            AccountNumber = CalculateAccountNumber();
            return (true);
        }

        /// <summary>
        /// Resets fields before a load while keeping the key the lookup needs: the ID for a lookup
        /// by ID, the account number otherwise. Category, level, back color, leaf flag and most
        /// parent details are not reset here; a successful load overwrites most of them.
        /// </summary>
        private void ClearPublicVariables(bool GetValueByID)
        {
            if (GetValueByID)
            {
                this.AccountNumber = "";
            }
            else
            {
                this._ID = 0;
            }
            this.AccountName = "";
            this.AccountComment = "";
            this.AccountIsClosed = false;
            this.AccountEnableMinusStockBalance = false;
            this.AccountNonbalance = false;
            this.AccountType = AccountTypeENUM.Active;
            this.AccountTypeInt = 0;
            this.AccountWriteOffMethodInt = 0;
            this._OA_ItemsID = 0;
            this._OA_DebitorCreditorID = 0;
            this._ParentAccountNumber = "";
            this._AccountParentID = 0;
            this._ItemType = 0;
            this._IsPerson = false;
        }
        /// <summary>
        /// Resets fields before an insert while keeping the parent key the chosen AddNew overload
        /// set: the parent ID when preparing by ID, the parent number otherwise. AccountCategory is
        /// left untouched because AddNew has just set it.
        /// </summary>
        private void ClearPublicVariablesByParent(bool GetValueByID)
        {
            if (GetValueByID)
            {
                this._ParentAccountNumber = "";
            }
            else
            {
                this._AccountParentID = 0;
            }
            // The ID is always cleared, so the prepared record counts as new.
            this.AccountNumber = "";
            this._ID = 0;
            this.AccountName = "";
            this.AccountComment = "";
            this.AccountIsClosed = false;
            this.AccountEnableMinusStockBalance = false;
            this.AccountNonbalance = false;
            this.AccountType = AccountTypeENUM.Active;
            this.AccountTypeInt = 0;
            this.AccountWriteOffMethodInt = 0;
            this._OA_ItemsID = 0;
            this._OA_DebitorCreditorID = 0;
        }
        /// <summary>
        /// Puts class public variable data into DataTable
        /// </summary>
        private void SetProperties()
        {
            // Without a row nothing is written and the method returns quietly.
            if (DataTable_.Rows.Count == 0)
                return;
            //Sets datatable.
            DataTable_.Rows[0]["Account"] = AccountNumber;
            // Name is stored only for the financial category integer; item and debitor-creditor
            // accounts get an empty Name in the table.
            if (AccountCategoryInt == (int)AccountCategoryENUM.Financial)
            {
                DataTable_.Rows[0]["Name"] = AccountName;
            }
            else
            {
                DataTable_.Rows[0]["Name"] = "";
            }
            DataTable_.Rows[0]["Comment"] = AccountComment;
            // Parent, flags, level and the integer forms of type, category and write-off method
            // are written as they stand.
            DataTable_.Rows[0]["ParentID"] = _AccountParentID;
            DataTable_.Rows[0]["Close"] = AccountIsClosed;
            DataTable_.Rows[0]["EnableMinusStockBalance"] = AccountEnableMinusStockBalance;
            DataTable_.Rows[0]["Nonbalance"] = AccountNonbalance;
            // Level is whatever AccountLevel holds when Update calls this method;
            // CheckAccountNonBalaceAndLevel runs later in Update.
            DataTable_.Rows[0]["Level"] = AccountLevel;
            DataTable_.Rows[0]["Type"] = AccountTypeInt;
            DataTable_.Rows[0]["Category"] = AccountCategoryInt;
            DataTable_.Rows[0]["WriteOffMethod"] = AccountWriteOffMethodInt;
            // 0 means no color and is stored as NULL.
            if (AccountBackColor == 0)
            {
                DataTable_.Rows[0]["BackColor"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["BackColor"] = AccountBackColor;
            }
            // Unlinked accounts store NULL rather than 0 in the link columns, e.g. a financial
            // account has NULL in both OA_ItemsID and OA_DebitorCreditorID.
            if (_OA_ItemsID == 0)
            {
                DataTable_.Rows[0]["OA_ItemsID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_ItemsID"] = _OA_ItemsID;
            }
            if (_OA_DebitorCreditorID == 0)
            {
                DataTable_.Rows[0]["OA_DebitorCreditorID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_DebitorCreditorID"] = _OA_DebitorCreditorID;
            }
        }
        /// <summary>
        /// Updates database record with data from public variables.
        /// DataTable_ is saved in database
        /// //*******
        /// Actions are:
        /// -AddNew;
        /// -Update
        /// //*******
        /// For correct working properties variable should be set.
        /// OmmitCheckProperties property if true calling check pproperties will be ommited, else check of properties will be carried out.  
        /// after calling this class Properties can be changed. Once, an update action is completed it is possible to create a new secord with 
        /// returned data by calling GetProperties() method or initialize class by calling AddNew() method.
        /// </summary>
        /// <returns>Returns TRUE if subroutine carried out successfully.</returns>
        public bool Update()
        {
            // Fields are copied into DataTable_ first, so the permission check below sees the new
            // values.
            SetProperties();

            // IsActionEnable receives the row and fills entry 0's PermissionWHERE_String by ref; a
            // refusal returns false, with any message left to that method.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return (false);
            }

            // Validation runs before this method opens a transaction, and the first failing rule
            // stops the save.
            if (!CheckProperties(UpdateAction))
            {
                return (false);
            }
            // The transaction opens only after the checks pass; the failure branch below rolls it
            // back.
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            bool GoodTransaction;
            // Saves the descriptor array with the action's numeric value; _ID is passed by ref, so
            // an insert receives its new key here.
            GoodTransaction = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if(GoodTransaction)
            {
                // Leaf and level data are recomputed only after a successful save, from the record
                // ID and the current and previously loaded parent IDs.
                GoodTransaction = MyDORVOTRO_Tools.SetLeafAndLevelProperties(TableName, IDFieldName, _ID, _AccountParentID, _PreviousParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            }
            if(!GoodTransaction) 
            {
                // Rollback comes before logging; the error text combines the RecordVisualizer
                // label with the helper's description.
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "DBUpdateAction", "MelroRo", 0);
                return (false);
            }
            //Update Items(if account for items)
            if (_OA_ItemsID != 0) // Its item
            {
                    // For item accounts, the item's CloseDate is brought in line with
                    // AccountIsClosed inside the same transaction.
                    DataTable ItemDT = new DataTable();
                    MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [CloseDate] FROM [OA_Items] WHERE [OA_ItemsID]=" + _OA_ItemsID.ToString(), ItemDT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (ItemDT.Rows.Count > 0)
                    {
                        // Mismatch test: DBNull.Value.Equals is true when CloseDate is NULL, so
                        // the update runs when the date is NULL and the account is closed, or when
                        // a date is set and the account is open; e.g. an open account whose item
                        // has a CloseDate gets Null.
                        if (System.DBNull.Value.Equals(ItemDT.Rows[0][0]) == AccountIsClosed)
                        {
                            // Closing stamps the server's current date and time through BOTools;
                            // reopening writes Null.
                            MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Items] SET [CloseDate] =" + (AccountIsClosed ? MyDORVOTRO_Tools.SQLDateTime(BOTools.GetServerDateTime(ActiveDatabase), true) : " Null ") + "WHERE [OA_ItemsID]=" + _OA_ItemsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, GetType().Name, "OA_Items", _OA_ItemsID, false);
                        }
                    }
                    ItemDT = null;
            }
            // Commit follows the account save, the leaf-level update and the item update.
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // The key is re-read from the saved row and the record reloaded, so the fields,
            // PreviousParentID and the name from the view match the database; Update then returns
            // true.
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_AccountsID"].ToString());
            Get(_ID, ActiveDatabase, true);
           
            return (true);
        }

        /// <summary>
        /// Deletes record from database table.
        /// </summary>
        /// <returns>Returns TRUE if subroutine carried out successfully.</returns>
        public bool Delete(string pAccountNumber, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Delete by number first loads the record in Delete mode; a missing or unreadable
            // record returns false before anything is removed.
            AccountNumber = pAccountNumber;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, false, pIgnoreError))
            {
                return (false);
            }
            return (RealDelete());
        }
        public bool Delete(int pOA_AccountsID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Same flow keyed by primary key.
            _ID = pOA_AccountsID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError))
            {
                return (false);
            }
            return (RealDelete());
        }
        /// <summary>
        /// Checks delete permission and that the account has no children, then deletes inside a
        /// transaction and recomputes leaf and level data for the parent IDs loaded by
        /// GetProperties.
        /// </summary>
        private bool RealDelete()
        {
            this.UpdateAction = ActionTypeENUM.ActionType_Delete;
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return (false);
            }
            // Children block deletion; the check itself reports the account number.
            if (!CheckSubAccountExistance())  // If has at least one sub account
            {
                return (false);
            }

            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            bool GoodTransaction;
            // The same save helper performs the delete, driven by the Delete action's numeric
            // value.
            GoodTransaction = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (GoodTransaction)
            {
                // After the delete, leaf and level data are recomputed with the deleted ID and its
                // current and previous parent IDs.
                GoodTransaction = MyDORVOTRO_Tools.SetLeafAndLevelProperties(TableName, IDFieldName, _ID, _AccountParentID, _PreviousParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            }
            if (!GoodTransaction)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "RealDelete", "MelroRo", 0);
                return (false);
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return(true);
        }
        /// <summary>
        /// Builds the record label that starts several error texts, e.g. ID 42 and number 2110 7
        /// give OA_AccountsID=42, the marked word Account and [2110 7], followed by a line break.
        /// </summary>
        private string RecordVisualizer()
        {
            return (IDFieldName + "=" + _ID.ToString() + " " + "<T>Account</T>" + " [" + AccountNumber + "]" + "\n");
        }

        /// <summary>
        /// Returns code and name joined by a space, e.g. code A1 and name Bolt give A1 Bolt, or an
        /// empty string when no item has that ID; it uses the database parameter and leaves
        /// ActiveDatabase unchanged.
        /// </summary>
        public string GetItemName(DataBase pActiveDatabase, int pOA_ItemsID)
        {
            DataTable ItemDT = new DataTable();
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Code],[Name] FROM [OA_Items] WHERE [OA_ItemsID]=" + pOA_ItemsID.ToString(), ItemDT, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            if (ItemDT.Rows.Count > 0)
            {
                string Name = ItemDT.Rows[0][0].ToString() + " " + ItemDT.Rows[0][1].ToString();
                ItemDT = null;
                return(Name);
            }
            ItemDT = null;
            return("");
        }
        /// <summary>
        /// Same lookup against OA_DebitorCreditor, returning code and name or an empty string.
        /// </summary>
        public string GetOrganizationName(DataBase pActiveDatabase, int pOA_DebitorCreditorID)
        {
            DataTable ItemDT = new DataTable();
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Code],[Name] FROM [OA_DebitorCreditor] WHERE [OA_DebitorCreditorID]=" + pOA_DebitorCreditorID.ToString(), ItemDT, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            if (ItemDT.Rows.Count > 0)
            {
                string Name = ItemDT.Rows[0][0].ToString() + " " + ItemDT.Rows[0][1].ToString();
                ItemDT = null;
                return (Name);
            }
            ItemDT = null;
            return ("");
        }

        /// <summary>
        /// Same query and result shape as GetOrganizationName.
        /// </summary>
        public string GetPersonName(DataBase pActiveDatabase, int pOA_DebitorCreditorID)
        {
            DataTable ItemDT = new DataTable();
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Code],[Name] FROM [OA_DebitorCreditor] WHERE [OA_DebitorCreditorID]=" + pOA_DebitorCreditorID.ToString(), ItemDT, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            if (ItemDT.Rows.Count > 0)
            {
                string Name = ItemDT.Rows[0][0].ToString() + " " + ItemDT.Rows[0][1].ToString();
                ItemDT = null;
                return (Name);
            }
            ItemDT = null;
            return ("");
        }

        
        /// <summary>
        /// Proposes the next account number from the tables the last preparation read. Financial: a
        /// missing count row gives 1, otherwise the number of the most recently added child is
        /// extended, with count plus one as fallback; linked categories join the parent number and
        /// link ID; any other category gives an empty string.
        /// </summary>
        private string CalculateAccountNumber()
        {
            switch (AccountCategory)
            {
                case AccountCategoryENUM.Financial:
                    // A COUNT query without grouping returns one row whenever it succeeds, so this
                    // branch only covers a missing result.
                    if (SubAccountsCount.Rows.Count == 0)
                    {
                        return ("1");
                    }
                    // Despite its name this starts as the child count, e.g. 3 for three children.
                    int MaxSubAccNumInt = MyDORVOTRO_Tools.GetIntValue(SubAccountsCount.Rows[0][0].ToString());
                    if (MaxSubAccNumInt > 0)
                    {
                        // Taken only when children exist; reads the number of the child with the
                        // highest ID.
                        string MaxSubAccountNumInt = MyDORVOTRO_Tools.GetStringValue(MaxSubAccount.Rows[0][0].ToString());
                        // The last space separates the parent part from the sequence part, e.g.
                        // 2110 7 splits before the 7.
                        int MaxSubAccountNumInt1 = MaxSubAccountNumInt.LastIndexOf(' ');
                        if (MaxSubAccountNumInt1 != -1)
                        {
                            // Substring keeps the space itself, so the tested text is e.g. a space
                            // followed by 7; whether that counts as a number is decided by
                            // IsStringNumber.
                            MaxSubAccountNumInt = MaxSubAccountNumInt.Substring(MaxSubAccountNumInt1);
                            if (MyDORVOTRO_Tools.IsStringNumber(MaxSubAccountNumInt))
                            {
                                // When it does, e.g. last child 2110 7 gives 8, and the loop then
                                // tries 2110 8, 2110 9 and so on.
                                MaxSubAccNumInt = MyDORVOTRO_Tools.GetIntValue(MaxSubAccountNumInt);
                                MaxSubAccNumInt++;
                                int MaxSubAccNumIntOriginal;
                                MaxSubAccNumIntOriginal = MaxSubAccNumInt;
                                // Up to 100 candidates are tried; if all are taken,
                                // MaxSubAccNumInt stays at the first candidate, which is returned
                                // anyway.
                                for (int i = 0; i < 100; i++)
                                {
                                    MaxSubAccNumIntOriginal = MaxSubAccNumInt + i;
                                    // Candidates are built from the parent row's Account column as
                                    // stored, without trimming, plus a space and the sequence
                                    // value.
                                    string TempSubAccount = 
                                    MyDORVOTRO_Tools.GetValue(
                                    "OA_AccountsID", // result column
                                    "OA_Accounts", // From
                                    "WHERE [Account]=N'" + (ParentDataTable_.Rows[0]["Account"].ToString() + " " +  MaxSubAccNumIntOriginal.ToString()).Replace("'", "''") + "'",
                                    ActiveDatabase.DBCeConnection,
                                    ActiveDatabase.DBConnection,
                                    ActiveDatabase.ConnectionTimeout,
                                    ActiveDatabase.oCeTrans,
                                    ActiveDatabase.oTrans
                                    );
                                    // A lookup yielding no ID, read as 0, means the number is
                                    // free, and the loop stops with it.
                                    if (MyDORVOTRO_Tools.GetIntValue(TempSubAccount) == 0)
                                    {
                                        MaxSubAccNumInt = MaxSubAccNumIntOriginal;
                                        break;
                                    }
                                }
                                return(ParentDataTable_.Rows[0]["Account"].ToString() + " " + MaxSubAccNumInt.ToString());
                            }
                        }
                        else
                        {
                            // A child number without a space, as at root level, is incremented on
                            // its own, e.g. 15 gives 16 with no parent prefix.
                            if (MyDORVOTRO_Tools.IsStringNumber(MaxSubAccountNumInt))
                            {
                                MaxSubAccNumInt = MyDORVOTRO_Tools.GetIntValue(MaxSubAccountNumInt);
                                MaxSubAccNumInt++;
                                return(MaxSubAccNumInt.ToString());
                            }
                        }
                    }
                    // Fallback when there are no children or the last child's tail is not accepted
                    // as a number: count plus one, e.g. no children under 2110 gives 2110 1, and
                    // three children whose latest tail is rejected gives 2110 4.
                    MaxSubAccNumInt++;
                    if (ParentDataTable_.Rows.Count > 0)
                    {
                        return (ParentDataTable_.Rows[0]["Account"].ToString() + " " + MaxSubAccNumInt.ToString());
                    }
                    // Without a parent row, as for the first root account, the bare number is
                    // returned, e.g. 1.
                    return (MaxSubAccNumInt.ToString());
                // Linked accounts join the trimmed parent number and the link ID, e.g. 2110 and 57
                // give 2110 57; while the link is still 0 the result ends in 0.
                case AccountCategoryENUM.Item:
                    return (_ParentAccountNumber.Trim() + " " + _OA_ItemsID.ToString());
                case AccountCategoryENUM.DebitorCreditor:
                    return (_ParentAccountNumber.Trim() + " " + _OA_DebitorCreditorID.ToString());
                default:
                    return ("");
            }
        }
        //*****************************************************
        /// <summary>
        /// Copy to public variable Account[x].ParntAccountxx variables.
        /// </summary>
        private void FillParentProperties()
        {
            // Set defaults
            _AccountParentID = 0;
            // Resets ID, previous ID, number, name, type, category and write-off integer to
            // defaults, then fills them from the first parent row when there is one. The
            // non-balance, closed and negative-stock flags and the write-off enum are not reset,
            // so without a parent row they keep earlier values.
            _PreviousParentID = 0;
            _ParentAccountNumber = "";
            _ParentAccountName = "";
            _ParentAccountType = AccountTypeENUM.Active;
            _ParentAccountCategory = AccountCategoryENUM.Financial;
            _ParentAccountTypeInt = 0;
            _ParentAccountCategoryInt = 0;
            _ParentAccountWriteOffMethodInt = 0;
            // If parent exists in table
            if (ParentDataTable_.Rows.Count > 0)
            {
                // int.Parse is used here, so a non-numeric key throws instead of becoming 0;
                // PreviousParentID receives the same value, marking it as the loaded parent.
                _AccountParentID = int.Parse(ParentDataTable_.Rows[0]["OA_AccountsID"].ToString());
                _PreviousParentID = _AccountParentID;
                _ParentAccountNumber = ParentDataTable_.Rows[0]["Account"].ToString().Trim();
                _ParentAccountName = ParentDataTable_.Rows[0]["Name"].ToString().Trim();
                _ParentNonbalance = MyDORVOTRO_Tools.GetBooleanValue(ParentDataTable_.Rows[0]["Nonbalance"].ToString().Trim());
                _ParentAccountIsClosed = MyDORVOTRO_Tools.GetBooleanValue(ParentDataTable_.Rows[0]["Close"].ToString().Trim());
                _ParentAccountEnableMinusStockBalance = MyDORVOTRO_Tools.GetBooleanValue(ParentDataTable_.Rows[0]["EnableMinusStockBalance"].ToString().Trim());
                // If in range
                if (ParentDataTable_.Rows[0]["Type"] != null && ParentDataTable_.Rows[0]["Type"].ToString() != "" &&
                    int.Parse(ParentDataTable_.Rows[0]["Type"].ToString()) >= 0 && int.Parse(ParentDataTable_.Rows[0]["Type"].ToString()) <= 3)
                {
                    // Only values from 0 to 3 are accepted; a NULL column reads as an empty string
                    // and, like an out-of-range value such as 7, leaves the default set above.
                    _ParentAccountType = (AccountTypeENUM)int.Parse(ParentDataTable_.Rows[0]["Type"].ToString());
                    _ParentAccountTypeInt = int.Parse(ParentDataTable_.Rows[0]["Type"].ToString());
                }
                if (ParentDataTable_.Rows[0]["Category"] != null && ParentDataTable_.Rows[0]["Category"].ToString() != "" &&
                    int.Parse(ParentDataTable_.Rows[0]["Category"].ToString()) >= 0 && int.Parse(ParentDataTable_.Rows[0]["Category"].ToString()) <= 3)
                {
                    // Category and write-off method pass the same 0-to-3 test before being cast.
                    _ParentAccountCategory = (AccountCategoryENUM)int.Parse(ParentDataTable_.Rows[0]["Category"].ToString());
                    _ParentAccountCategoryInt = int.Parse(ParentDataTable_.Rows[0]["Category"].ToString());
                    
                }
                if (ParentDataTable_.Rows[0]["WriteOffMethod"] != null && ParentDataTable_.Rows[0]["WriteOffMethod"].ToString() != "" &&
                    int.Parse(ParentDataTable_.Rows[0]["WriteOffMethod"].ToString()) >= 0 && int.Parse(ParentDataTable_.Rows[0]["WriteOffMethod"].ToString()) <= 3)
                {
                    _ParentAccountWriteOffMethod = (AccountWriteOffMethodENUM)int.Parse(ParentDataTable_.Rows[0]["WriteOffMethod"].ToString());
                    _ParentAccountWriteOffMethodInt = int.Parse(ParentDataTable_.Rows[0]["WriteOffMethod"].ToString());
                }

            }
        }
        /// <summary>
        /// Check correctness of public class variable data..
        /// </summary>
        /// <param name="UpdateAction"></param>
        /// <returns>Returns TRUE if subroutine carried out successfully.Otherwise False</returns>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // OmmitCheckProperties skips every check below, including the pending-error test.
            if (OmmitCheckProperties)
            {
                return true;
            }
            // Any error already in the database's list, even one from an earlier call, stops the
            // save.
            if (ActiveDatabase.IsError())
            {
                return (false);
            }
            // Checks run in a fixed order and the first failure ends the chain: number present,
            // parent rules, parent entries, uniqueness, non-balance and level, category change,
            // then the per-action checks and enum ranges.
            if (!CheckZeroAccount()) // If account number is empty.
            {
                return (false);
            }
            if (!CheckParent())  // If account parent is itself
            {
                return (false);
            }
            // Rejects a parent that already has entries in transactions with Delay 0.
            if (!CheckParentTransactionExistance()) // If account parent has related transaction
            {
                return (false);
            }
            if (!CheckAccountExistance()) // If account unique.
                return (false);
            // Also sets AccountLevel from the parent; it runs after the uniqueness check, so a
            // duplicate number is reported first.
            if (!CheckAccountNonBalaceAndLevel())  //If account has the same Non-balance and level properties as its parent
            {
                return (false);
            }
            if (!CheckChangeCategory()) // If account category can be changed
            {
                return (false);
            }
            // The progeny test applies only to updates, where a new parent could lie below the
            // account itself.
            if (UpdateAction == ActionTypeENUM.ActionType_Update) // If account parent is in account progeny
            {
                if (!CheckParentInProgeny())
                {
                    return (false);
                }
            }
            // Link checks run only for inserts, where a second account for the same item or
            // debitor-creditor under one parent is refused.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert) // If item or debitor creditor exists and has no account under this parent
            {
                if (!CheckIemOrDebCredExistance())
                {
                    return (false);
                }
            }
            if (!ChecEnums())
            {
                return (false);
            }
            return (true);
        }
        /// <summary>
        /// Collects every invalid integer among type, write-off method and category into one
        /// message, each followed by the allowed names, and reports them as a single error.
        /// </summary>
        private bool ChecEnums()
        {
            string ErrorDescription = "";
            //Check AccountType enum
            if (!Enum.IsDefined(typeof(AccountTypeENUM), AccountTypeInt))
            {
                ErrorDescription += "<T>" + "Type" + "</T> [" + AccountTypeInt + "] <> " + MyTools.GetEnumAllValueNames("AccountTypeENUM");
            }
            //Check AccountWriteOffMethod enum
            if (!Enum.IsDefined(typeof(AccountWriteOffMethodENUM), AccountWriteOffMethodInt))
            {
                ErrorDescription += "<T>" + "Write-off method" + "</T> [" + AccountWriteOffMethodInt + "] <> " + MyTools.GetEnumAllValueNames("AccountWriteOffMethodENUM");
            }
            //Check AccountCategory enum
            if (!Enum.IsDefined(typeof(AccountCategoryENUM), AccountCategoryInt))
            {
                ErrorDescription += "<T>" + "Category" + "</T> [" + AccountCategoryInt + "] <> " + MyTools.GetEnumAllValueNames("AccountCategoryENUM");
            }
            if (ErrorDescription != "")
            {
                ActiveDatabase.ErrorAdd(51056, "", ErrorDescription + "\n" + RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                return (false);
            }
            return (true);
        }
        /// <summary>
        /// For inserts: an Item account's item must exist, and no account under the same parent may
        /// already link that item; the same two tests apply to debitor-creditor links, and the
        /// duplicate message names the existing account number.
        /// </summary>
        private bool CheckIemOrDebCredExistance()
        {
            string TempS = "";
            // GetValue with column, table and filter; an empty result means no matching item.
            if (AccountCategoryInt == (int)AccountCategoryENUM.Item)
            {
                TempS = MyDORVOTRO_Tools.GetValue("[OA_ItemsID]", "[OA_Items]", "[OA_ItemsID]=" + _OA_ItemsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (TempS == "")
                {
                    ActiveDatabase.ErrorAdd(51111, "", "[OA_ItemsID]=" + _OA_ItemsID.ToString(), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return (false);
                }
            }
            // The duplicate test uses the single-command GetValue form and runs for any non-zero
            // item ID, whatever the category integer.
            if (_OA_ItemsID != 0)
            {
                TempS = MyDORVOTRO_Tools.GetValue("SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [ParentID]=" + _AccountParentID.ToString() + " AND [OA_ItemsID]=" + _OA_ItemsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (TempS != "")
                {
                    ActiveDatabase.ErrorAdd(51202, "", "[OA_ItemsID]=" + _OA_ItemsID.ToString() + "\n<T>Already existed account number is</T> [" + MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + TempS, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return (false);
                }
            }
            if (AccountCategoryInt == (int)AccountCategoryENUM.DebitorCreditor)
            {
                TempS = MyDORVOTRO_Tools.GetValue("[OA_DebitorCreditorID]", "[OA_DebitorCreditor]", "[OA_DebitorCreditorID]=" + _OA_DebitorCreditorID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (TempS == "")
                {
                    ActiveDatabase.ErrorAdd(51148, "", "[OA_DebitorCreditorID]=" + _OA_DebitorCreditorID.ToString(), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return (false);
                }
            }
            if (_OA_DebitorCreditorID != 0)
            {
                TempS = MyDORVOTRO_Tools.GetValue("SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [ParentID]=" + _AccountParentID.ToString() + " AND [OA_DebitorCreditorID]=" + _OA_DebitorCreditorID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (TempS != "")
                {
                    ActiveDatabase.ErrorAdd(51203, "", "[OA_DebitorCreditorID]=" + _OA_DebitorCreditorID.ToString() + "\n<T>Already existed account number is</T> [" + MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + TempS, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return (false);
                }
            }
            return (true);
        }

        /// <summary>
        /// Refuses a parent that is one of the account's own descendants, e.g. moving 2110 under
        /// 2110 7; the test runs only on the Compact edition and returns true on SQL Server.
        /// </summary>
        private bool CheckParentInProgeny()
        {
            // The check is carried out for the Compact edition only.
            if (ActiveDatabase.isDBCompactEdition)
            {
                if (MyDORVOTRO_Tools.ExistsIDInProgeny(_AccountParentID, TableName, IDFieldName, _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
                {
                    ActiveDatabase.ErrorAdd(51006, "", "<T>Descendant could not be as parent!</T>\n" + "<T>Account</T>" + " [" + AccountNumber + "]\n<T>Parent</T> [" + MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + _AccountParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return (false);
                }
            }
            return (true);
        }
        /// <summary>
        /// GetStringValue is applied before Trim, so a blank number, even one made of spaces, is
        /// rejected with an error.
        /// </summary>
        private bool CheckZeroAccount()
        {
            if (MyDORVOTRO_Tools.GetStringValue(AccountNumber).Trim() == "")
            {
                ActiveDatabase.ErrorAdd(51007, "Incorrect account number!", "<T>Account number required.</T>", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Parent rules: category integers 1 and 2 may not sit at root level, a parent whose stored
        /// Category is 1 is refused, and an existing account may not be its own parent. A new
        /// record has ID 0, so the self-parent test never fires for inserts, e.g. account 42 with
        /// parent 42 is refused.
        /// </summary>
        private bool CheckParent()
        {
            if (_AccountParentID == 0)
            {
                if (AccountCategoryInt == 1 || AccountCategoryInt == 2)
                {
                        ActiveDatabase.ErrorAdd(51210, "", "OA_AccountsID = " + _ID + " ,  ParentAccountID = " + _AccountParentID + " ", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                        return false;
                }   
            }
            // The category lookup also runs for a root, with OA_AccountsID=0 as its filter.
            string TempS = MyDORVOTRO_Tools.GetValue("Category", "OA_Accounts", "OA_AccountsID=" + _AccountParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (TempS == "1")
            {
                ActiveDatabase.ErrorAdd(51143, "", "OA_AccountsID = " + _ID + " ,  ParentAccountID = " + _AccountParentID + " ", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }
            if (_AccountParentID == _ID && _ID > 0)
            {
                ActiveDatabase.ErrorAdd(51008, "", "<T>Account parent can not be itself.</T>\n OA_AccountsID = " + _ID + " ,  ParentAccountID = " + _AccountParentID + " ", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }
        //Check Account Nonbalance and Level------------------------
        private bool CheckAccountNonBalaceAndLevel()
        {
            // Level starts at 0 for a root and is otherwise copied from the parent's Level column
            // as stored.
            AccountLevel = 0;
            if (_AccountParentID > 0)
            {
                SQLCommand = "SELECT [Nonbalance],[Level],[Account] FROM [OA_Accounts] WHERE OA_AccountsID=" + _AccountParentID;
                RezultBoolean = MyDORVOTRO_Tools.FillDataTableFromDatabase(SQLCommand, DataTableForCheckProps, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (!RezultBoolean)
                {
                    ActiveDatabase.ErrorAdd(51009, "", "SQL command:" + SQLCommand, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return (false);
                }
                // Non-balance must equal the parent's, e.g. a parent with non-balance true and an
                // account with false gives an error; the bool.Parse round trip yields
                // AccountNonbalance unchanged.
                if (MyDORVOTRO_Tools.GetBooleanValue(DataTableForCheckProps.Rows[0]["Nonbalance"].ToString()) != bool.Parse(AccountNonbalance.ToString()))
                {
                    ActiveDatabase.ErrorAdd(51010, "", "<T>Account [Nonbalance] property must be identical to parent according property.</T>\n" + "<T>Parent Account</T>" + " [" + DataTableForCheckProps.Rows[0]["Account"].ToString() + "] " + "<T>Nonbalance property value</T> [" + MyDORVOTRO_Tools.GetBooleanValue( DataTableForCheckProps.Rows[0]["Nonbalance"].ToString()) + "]\n" + "<T>Account</T>" + " [" + AccountNumber + "] " + "<T>Nonbalance property value</T> [" + AccountNonbalance.ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return (false);
                }
                // Reached only when the flags match.
                AccountLevel = MyDORVOTRO_Tools.GetIntValue(DataTableForCheckProps.Rows[0]["Level"].ToString());
            }
            return (true);
        }
        //Check Account exists---------------------------------------------
        private bool CheckAccountExistance()
        {
            // Account numbers must be unique: for an insert any row with the same number
            // conflicts, for an update any other row; the number is trimmed and apostrophes
            // doubled.
            bool Result = true;
            string TSQLCommand = "SELECT [Account],[OA_AccountsID],[Name],[Category] FROM [OA_Accounts] ";
            switch (UpdateAction)
            {
                case ActionTypeENUM.ActionType_Insert:
                    TSQLCommand += "WHERE Account=N'" + AccountNumber.Trim().Replace("'", "''") + "'";
                    break;
                case ActionTypeENUM.ActionType_Update:
                    TSQLCommand += "WHERE OA_AccountsID <> " + _ID + " AND Account =N'" + AccountNumber.Trim().Replace("'", "''") + "'";
                    break;
            }
            // A failed query is logged with its SQL text and counts as a failure.
            Result = MyDORVOTRO_Tools.FillDataTableFromDatabase(TSQLCommand, DataTableForCheckProps, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (!Result)
            {
                ActiveDatabase.ErrorAdd(51011, "", "SQL command:" + TSQLCommand, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                return (false);
            }
            if (DataTableForCheckProps.Rows.Count > 0)
            {
                ActiveDatabase.ErrorAdd(51012, "", "<T>Account number must be unique.</T>\n" + "<T>Already existed account number is</T>" + " [" + DataTableForCheckProps.Rows[0]["Account"].ToString() + "] OA_AccountsID [" + DataTableForCheckProps.Rows[0]["OA_AccountsID"].ToString() + "]\n" + "<T>Name</T> [" + DataTableForCheckProps.Rows[0]["Name"].ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                return (false);
            }
            return (true);
        }
        
        /// <summary>
        /// Applies only to updates of accounts that already have entries in OA_Entries; for them a
        /// change into or out of the Item category is refused, while changes between the other
        /// categories pass.
        /// </summary>
        private bool CheckChangeCategory()
        {
            if (UpdateAction != ActionTypeENUM.ActionType_Update)
            {
                return true;
            }
            if (!MyDORVOTRO_Tools.IsRecordExists("OA_Entries","[OA_AccountsID] = " + _ID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                return true;
            }
            bool Result = true;
            string TSQLCommand = "SELECT [Category] FROM [OA_Accounts] WHERE [OA_AccountsID] = " + _ID.ToString();
            Result = MyDORVOTRO_Tools.FillDataTableFromDatabase(TSQLCommand, DataTableForCheckProps, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (!Result)
            {
                ActiveDatabase.ErrorAdd(51011, "", "SQL command:" + TSQLCommand, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                return (false);
            }
            // With no stored row the check passes.
            if (DataTableForCheckProps.Rows.Count == 0)
            {
                return true;
            }
            // Example: stored Item and new DebitorCreditor gives an error; stored Financial and
            // new DebitorCreditor passes.
            if (int.Parse(DataTableForCheckProps.Rows[0]["Category"].ToString()) != AccountCategoryInt)
            {
                //Cant change if previous category is Item or category after change is Item 
                if (int.Parse(DataTableForCheckProps.Rows[0]["Category"].ToString()) == (int)AccountCategoryENUM.Item ||
                    AccountCategoryInt == (int)AccountCategoryENUM.Item)
                {
                    ActiveDatabase.ErrorAdd(51142, "", "<T>Can't change account categoty.</T>\n<T>Previuos category</T> [<T>" + ((AccountCategoryENUM)int.Parse(DataTableForCheckProps.Rows[0]["Category"].ToString())) + "</T>] <T>New category</T> [<T>" + ((AccountCategoryENUM)AccountCategoryInt) + "</T>]"  , "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return (false);
                }
            } 
            return true;
        }

        /// <summary>
        /// Refuses deletion when any account has this account's ID as ParentID; both branches
        /// produce the text 1 when such a row exists.
        /// </summary>
        private bool CheckSubAccountExistance()  // If has at least one sub account
        {
            string TempString;
            // Compact edition has no IF EXISTS, so a plain value lookup is used.
            if (ActiveDatabase.isDBCompactEdition)
            {
                TempString = MyDORVOTRO_Tools.GetValue("1", "[OA_Accounts]", " [ParentID] =" + _ID,  ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
            }
            else
            {
                TempString = MyDORVOTRO_Tools.GetValue(" IF EXISTS(SELECT * FROM [OA_Accounts] WHERE [ParentID] =" + _ID + " ) SELECT 1 ELSE SELECT 0", ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
            }
            // Only the exact string 1 blocks; an empty or 0 result lets deletion continue.
            if (TempString == "1")
            {
                ActiveDatabase.ErrorAdd(51014, "", "[" + AccountNumber.Trim() + "] <T>Account has sub account(s).</T>\n<T>First delete sub account(s).</T>", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                return (false);
            }
            return (true);
        }
        
        /// <summary>
        /// Refuses a parent that has an entry in a transaction with Delay 0; the first such entry
        /// picks the error number, which differs when its transaction is flagged as a start
        /// balance, and the message spells out steps built from the parent's and grandparent's
        /// numbers.
        /// </summary>
        private bool CheckParentTransactionExistance()  // If account parent has entries
        {
            // Check entries of parent account
            bool Result = true;
            string TempList = "TOP 1";
            if (ActiveDatabase.isDBCompactEdition) { TempList = "TOP (1)"; }
            // The WHERE condition on [OA_Transactions].[Delay] only matches entries that have a
            // transaction, so the RIGHT JOIN keeps no orphan entries; one matching row is enough.
            string TSQLCommand = "SELECT " + TempList + " [OA_Entries].[OA_EntriesID],[OA_Entries].[OA_TransactionsID] FROM [OA_Transactions] RIGHT JOIN [OA_Entries] ON [OA_Transactions].[OA_TransactionsID]=[OA_Entries].[OA_TransactionsID] WHERE [OA_Transactions].[Delay]=0 AND [OA_Entries].[OA_AccountsID] = " + _AccountParentID;
            Result = MyDORVOTRO_Tools.FillDataTableFromDatabase(TSQLCommand, DataTableForCheckProps, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (!Result)
            {
                ActiveDatabase.ErrorAdd(51011, "", "SQL command:" + TSQLCommand, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                return (false);
            }
            if (DataTableForCheckProps.Rows.Count > 0)
            {
                string StartBalanceFlag = MyDORVOTRO_Tools.GetValue("[IsStartBalance]", "[OA_Transactions]", "WHERE [OA_TransactionsID] = " + DataTableForCheckProps.Rows[0]["OA_TransactionsID"].ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                int Err1 = 51103;
                if (MyDORVOTRO_Tools.GetBooleanValue(StartBalanceFlag)) 
                { 
                    Err1 = 51104; 
                }
                // Side effect: _ParentAccountNumber is overwritten with the parent's number read
                // here, so the error text and later code see the stored value.
                _ParentAccountNumber = MyDORVOTRO_Tools.GetValue("[Account]", "[OA_Accounts]", "WHERE [OA_AccountsID] = " + _AccountParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // The grandparent number is needed for the second suggested step; it is found
                // through the parent's ParentID.
                string TempStringID = MyDORVOTRO_Tools.GetValue("[ParentID]", "[OA_Accounts]", "WHERE [OA_AccountsID] = " + _AccountParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                string TempStringParentAccountNumber = MyDORVOTRO_Tools.GetValue("[Account]", "[OA_Accounts]", "WHERE [OA_AccountsID] = " + TempStringID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(Err1, "", "<T>Account</T>" + " [" + _ParentAccountNumber + "].\r\n<T>For adding sub account, under account which has entry, you can do following:</T>\r\n1. <T>For account</T>" + " [" + _ParentAccountNumber + "] <T>change account number on</T> [" + _ParentAccountNumber + "-0].\r\n2. <T>For account</T> [" + TempStringParentAccountNumber + "] <T>add new sub account</T> [" + _ParentAccountNumber + "].\r\n3. <T>For account</T> [" + _ParentAccountNumber + "-0] <T>set parent</T> [" + _ParentAccountNumber + "].\r\n<T>4. After this, for account</T> [" + _ParentAccountNumber + "] <T>it is possible to add new sub account.</T>", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// Find item account by parent account. If not exist  add newaccount.
        /// </summary>
        /// <param name="ParentAccount">Parent account.</param>
        /// <param name="OA_ItemsID">OA_Items table ID-it is link to item.</param>
        /// <param name="pActiveDataBase">Database.</param>
        /// <param name="AddnewAccountIfNotExists">Add new account if not exits.(Optional)</param>
        /// <param name="RaiseError">Return error,if account not found.(Optional)</param>
        /// <returns>ID of finded account, 0 if not exixts</returns>
        public int GetItemAccountByParent(string ParentAccount, int OA_ItemsID, DataBase pActiveDataBase, bool AddnewAccountIfNotExists = false, bool RaiseError = false)
        {
            // Finds the account linked to an item under a parent given by number; when none exists
            // and AddnewAccountIfNotExists is true it creates one through AddNew and Update,
            // otherwise a found account is loaded into this object. Returns the account ID, or 0.
            ActiveDatabase = pActiveDataBase;
            int aID = GetAccountIDByParent(0, ParentAccount, AccountCategoryENUM.Item,  OA_ItemsID, "", RaiseError);
            if (aID == 0)  // not exists
            {
                if (AddnewAccountIfNotExists)  //Add account
                {
                    // The returned ID is whatever _ID holds after Update; any failure is left in
                    // ActiveDatabase's error list.
                    AddNew(ParentAccount, ActiveDatabase, AccountCategoryENUM.Item, OA_ItemsID);
                    this.Update();
                    aID = this._ID;
                }
            }
            else  //Exixts
            {
                // An existing account is loaded into this object, so its fields describe that
                // account after the call.
                this.Get(aID, pActiveDataBase, true);
                
            }
            return (aID);

        }

        /// <summary>
        /// Find debitor creditor account by parent account. If not exist  add newaccount.
        /// </summary>
        /// <param name="ParentAccount">Parent account.</param>
        /// <param name="DebitorCreditorID">OA_DebitorCreditorIDs table ID-it is link to organization.</param>
        /// <param name="pActiveDataBase">Database.</param>
        /// <param name="AddnewAccountIfNotExists">Add new account if not exits.(Optional)</param>
        /// <param name="RaiseError">Return error,if account not found.(Optional)</param>
        /// <returns>ID of finded account, 0 if not exixts</returns>
        public int GetDebitorCreditorAccountByParent(string ParentAccount, int DebitorCreditorID, DataBase pActiveDataBase, bool AddnewAccountIfNotExists = false, bool RaiseError = false)
        {
            // Debitor-creditor version of GetItemAccountByParent, with the same find, create or
            // load flow.
            int aID = 0;
            ActiveDatabase = pActiveDataBase;
            aID = GetAccountIDByParent(0, ParentAccount, AccountCategoryENUM.DebitorCreditor, DebitorCreditorID, "", RaiseError);
            if (aID == 0)  // not exists
            {
                if (AddnewAccountIfNotExists)  //Add account
                {
                    AddNew(ParentAccount, ActiveDatabase, AccountCategoryENUM.DebitorCreditor, DebitorCreditorID);
                    this.Update();
                    aID = this._ID;
                }
            }
            else  //Exixts
            {
                this.Get(aID, pActiveDataBase, true);
                
            }
            return (aID);

        }
        /// <summary>
        /// Finds by parent number and item or debitor-creditor code, creating or loading the
        /// account as GetItemAccountByParent does.
        /// </summary>
        public int GetAccountByParent(string ParentAccount, AccountCategoryENUM pAccountCategory, string ItemOrOrganizationOrPerson_Code, DataBase pActiveDataBase, bool AddnewAccountIfNotExists = false, bool RaiseError = false)
        {
            ActiveDatabase = pActiveDataBase;
            int aID = GetAccountIDByParent(0, ParentAccount, pAccountCategory, 0, ItemOrOrganizationOrPerson_Code, RaiseError);
            if (aID == 0)  // not exists
            {
                if (AddnewAccountIfNotExists)  //Add account
                {
                    AddNew(ParentAccount, ActiveDatabase, pAccountCategory, ItemOrOrganizationOrPerson_Code);
                    this.Update();
                    aID = this._ID;
                }
            }
            else  //Exixts
            {
                this.Get(aID, pActiveDataBase, true);
                
            }
            return (aID);

        }
        /// <summary>
        /// Variant keyed by parent ID and code.
        /// </summary>
        public int GetAccountByParent(int ParenAccountID, AccountCategoryENUM pAccountCategory, string ItemOrOrganizationOrPerson_Code, DataBase pActiveDataBase, bool AddnewAccountIfNotExists = false, bool RaiseError = false)
        {
            ActiveDatabase = pActiveDataBase;
            int aID = GetAccountIDByParent(ParenAccountID, "", pAccountCategory, 0, ItemOrOrganizationOrPerson_Code, RaiseError);
            if (aID == 0)  // not exists
            {
                if (AddnewAccountIfNotExists)  //Add account
                {
                    AddNew(ParenAccountID, ActiveDatabase, pAccountCategory, ItemOrOrganizationOrPerson_Code);
                    this.Update();
                    aID = this._ID;
                }
            }
            else  //Exixts
            {
                this.Get(aID, pActiveDataBase, true);
            }
            return (aID);

        }
        /// <summary>
        /// Variant keyed by parent number and link ID.
        /// </summary>
        public int GetAccountByParent(string ParentAccount, AccountCategoryENUM pAccountCategory, int ItemOrDebitorCreditorID, DataBase pActiveDataBase, bool AddnewAccountIfNotExists = false, bool RaiseError = false)
        {
            ActiveDatabase = pActiveDataBase;
            int aID = GetAccountIDByParent(0, ParentAccount, pAccountCategory, ItemOrDebitorCreditorID, "", RaiseError);
            if (aID == 0)  // not exists
            {
                if (AddnewAccountIfNotExists)  //Add account
                {
                    AddNew(ParentAccount, ActiveDatabase, pAccountCategory, ItemOrDebitorCreditorID);
                    this.Update();
                    aID = this._ID;
                }
            }
            else  //Exixts
            {
                this.Get(aID, pActiveDataBase, true);
            }
            return (aID);

        }
        /// <summary>
        /// Variant keyed by parent ID and link ID; here the not-found test and the add flag are
        /// combined in one condition.
        /// </summary>
        public int GetAccountByParent(int ParenAccountID, AccountCategoryENUM pAccountCategory, int ItemOrDebitorCreditorID, DataBase pActiveDataBase, bool AddnewAccountIfNotExists = false, bool RaiseError = false)
        {
            ActiveDatabase = pActiveDataBase;
            int aID = GetAccountIDByParent(ParenAccountID, "", pAccountCategory, ItemOrDebitorCreditorID, "", RaiseError);
            if (aID == 0 && AddnewAccountIfNotExists)  // not exists, add account
            {
                AddNew(ParenAccountID, ActiveDatabase, pAccountCategory, ItemOrDebitorCreditorID);
                this.Update();
                aID = this._ID;
            }
            else
            {
                // Otherwise the object is reloaded through GetByID with aID, with errors ignored.
                this.GetByID(aID, ActiveDatabase, true);
            }
            return (aID);

        }
        /// <summary>
        /// Resolves the account linked to an item or debitor-creditor under a parent: validates the
        /// input, turns a code into the linked record's ID, turns a parent number into its ID, then
        /// looks up the child with that ParentID and link. Any miss returns 0, and errors are added
        /// only when RaiseError is true.
        /// </summary>
        private int GetAccountIDByParent(int ParenAccountID, string ParentAccount, AccountCategoryENUM pAccountCategory, int ItemOrDebitorCreditorID, string ItemOrOrganizationOrPerson_Code, bool RaiseError = false)
        {
            //Variables
            string SQLSTRING = "";
            int ItemOrOrganizationOrPersonID = 0;
            int ParentAccountID_Temp = 0;

            //Check
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {//Account is not readable record
                if (RaiseError)
                {
                    ActiveDatabase.ErrorAdd(51021, "", "[" + TableName + "] " + "Table readable is false.", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetAccountIDByParent", "JaldaDor", 0);
                }
                return (0);
            }
            // A parent is required: an ID above 0 or a non-blank number.
            if (ParenAccountID <= 0 && ParentAccount.Trim() == "")
            {
                if (RaiseError)
                {
                    ActiveDatabase.ErrorAdd(51008, "", "ParenAccountID = [" + ParenAccountID + "] or ParentAccount [" + ParentAccount + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetAccountIDByParent", "JaldaDor", 0);
                }
                return (0);
            }
            if (pAccountCategory != AccountCategoryENUM.Item && pAccountCategory != AccountCategoryENUM.DebitorCreditor)
            {
                if (RaiseError)
                {
                    ActiveDatabase.ErrorAdd(51008, "", "Wrong account catgory ", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetAccountIDByParent", "JaldaDor", 0);
                }
                return (0);
            }
            // A link is required: a non-blank code or a non-zero ID.
            if (ItemOrOrganizationOrPerson_Code.Trim() == "" && ItemOrDebitorCreditorID == 0)
            {
                if (RaiseError)
                {
                    ActiveDatabase.ErrorAdd(51008, "", "Item Or debitorCreditor is 0.", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetAccountIDByParent", "JaldaDor", 0);
                }
                return (0);
            }

            // Item--------------------------------------
            if (pAccountCategory == AccountCategoryENUM.Item)
            {
                // A non-zero ID is used as is; otherwise the code is matched, e.g. code A1 gives
                // WHERE [Code] = N'A1'.
                if (ItemOrDebitorCreditorID != 0)
                {
                    SQLSTRING = "WHERE [OA_ItemsID] = " + ItemOrDebitorCreditorID;
                }
                else
                {
                    SQLSTRING = "WHERE [Code] = N'" + ItemOrOrganizationOrPerson_Code.Replace("'", "''") + "'";
                }
                // Either way the ID is re-read from OA_Items, so an ID that does not exist
                // resolves to 0 and ends the search.
                ItemOrOrganizationOrPersonID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_ItemsID", "OA_Items", SQLSTRING, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (ItemOrOrganizationOrPersonID == 0)
                {
                    if (RaiseError)
                    {
                        ActiveDatabase.ErrorAdd(51111, "", "", SQLSTRING, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetAccountIDByParent", "JaldaDor", 0);
                    }
                    return (0); // No such item record
                }
                if (ParenAccountID > 0)
                {
                    SQLSTRING = "WHERE [ParentID] = " + ParenAccountID + " AND [OA_ItemsID] = " + ItemOrOrganizationOrPersonID;
                }
                else
                {
                    // A parent given by number is resolved first; an unknown number returns 0
                    // without an error even when RaiseError is true.
                    SQLSTRING = "WHERE [Account] = N'" + ParentAccount.Replace("'","''") + "'";
                    ParenAccountID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", SQLSTRING, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    if (ParenAccountID == 0)
                    {
                        return(0);
                    }
                    SQLSTRING = "WHERE [ParentID] = " + ParenAccountID + " AND [OA_ItemsID] = " + ItemOrOrganizationOrPersonID;
                }
                // Despite its name this holds the child account's ID: the account whose ParentID
                // and OA_ItemsID both match, e.g. parent 12 and item 57.
                ParentAccountID_Temp = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", SQLSTRING, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (ParentAccountID_Temp == 0)
                {
                    
                    if (RaiseError)
                    {
                        ActiveDatabase.ErrorAdd(51188, "", "", SQLSTRING, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetAccountIDByParent", "JaldaDor", 0);
                    }
                }
                return (ParentAccountID_Temp);
            }

            // Debitor Creditor--------------------------------------
            if (pAccountCategory == AccountCategoryENUM.DebitorCreditor)
            {
                // The debitor-creditor branch mirrors the item branch against OA_DebitorCreditor
                // and its OA_DebitorCreditorID column.
                if (ItemOrDebitorCreditorID != 0)
                {
                    SQLSTRING = "WHERE [OA_DebitorCreditorID] = " + ItemOrDebitorCreditorID;
                }
                else
                {
                    SQLSTRING = "WHERE [Code] = N'" + ItemOrOrganizationOrPerson_Code.Replace("'","''") + "'";
                }
                ItemOrOrganizationOrPersonID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_DebitorCreditorID", "OA_DebitorCreditor", SQLSTRING, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (ItemOrOrganizationOrPersonID == 0)
                {
                    if (RaiseError)
                    {
                        ActiveDatabase.ErrorAdd(51148, "", "", SQLSTRING, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetAccountIDByParent", "JaldaDor", 0);
                    }
                    return (0); // No such debitor creditor record
                }
                if (ParenAccountID > 0)
                {
                    SQLSTRING = "WHERE [ParentID] = " + ParenAccountID + " AND [OA_DebitorCreditorID] = " + ItemOrOrganizationOrPersonID;
                }
                else
                {
                    SQLSTRING = "WHERE [Account] = N'" + ParentAccount.Replace("'", "''") + "'";
                    ParenAccountID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", SQLSTRING, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    if (ParenAccountID == 0)
                    {
                        return (0);
                    }
                    SQLSTRING = "WHERE [ParentID] = " + ParenAccountID + " AND [OA_DebitorCreditorID] = " + ItemOrOrganizationOrPersonID;
                }
                ParentAccountID_Temp = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", SQLSTRING, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (ParentAccountID_Temp == 0)
                {

                    if (RaiseError)
                    {
                        ActiveDatabase.ErrorAdd(51188, "", "", SQLSTRING, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetAccountIDByParent", "JaldaDor", 0);
                    }
                }
                return (ParentAccountID_Temp);
            }
            return (0);
        }

        /// <summary>
        /// Find all progeny ID by parentID.
        /// </summary>
        /// <param name="ParentID">Account parent ID.</param>
        /// <param name="pActiveDatabase">Database.</param>
        /// <returns>String where ID are seprated with comma.
        /// </returns>
        public string GetProgenyOA_AccountsIDs(int ParentID, DataBase pActiveDatabase)
        {
            // GetProgeny fills strTemp by ref; null is passed for both transactions instead of the
            // database's open ones, and ConnectionTimeout is used as the timeout.
            string strTemp = "";
            MyDORVOTRO_Tools.GetProgeny(ref strTemp, "[OA_Accounts]", "[OA_AccountsID]", ParentID.ToString(), pActiveDatabase.DBCeConnection, (SqlCeTransaction)null, pActiveDatabase.DBConnection, (System.Data.SqlClient.SqlTransaction)null, pActiveDatabase.ConnectionTimeout);
            return (strTemp);
        }

        /// <summary>
        /// Looks only at direct children: rows whose ParentID equals the given ID and whose
        /// OA_ItemsID is above 0.
        /// </summary>
        public bool AccountHasAtLeastOneProgenyItem(int pParentID, DataBase pActiveDatabase)
        {
            string TempString = "0";
            // Compact edition has no IF EXISTS, so a plain value lookup is used.
            if (pActiveDatabase.isDBCompactEdition)
            {
                // The Compact branch returns 1 when a matching row exists; a NULL OA_ItemsID fails
                // the > 0 comparison, so unlinked children do not count.
                TempString = MyDORVOTRO_Tools.GetValue("1", "[OA_Accounts]", " [OA_ItemsID]>0 AND [ParentID] =" + pParentID, pActiveDatabase.DBCeConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans);
            }
            else
            {
                // The SQL Server branch maps NULL to 0 with ISNULL and returns 1 or 0 through IF
                // EXISTS.
                TempString = MyDORVOTRO_Tools.GetValue(" IF EXISTS(SELECT * FROM [OA_Accounts] WHERE ISNULL([OA_ItemsID],0)>0 AND [ParentID] =" + pParentID + " ) SELECT 1 ELSE SELECT 0", pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oTrans);
            }
            if (TempString == "1")
            {
                return (true);
            }
            return (false);
        }
        /// <summary>
        /// Same test with the parent identified by its account number through a subquery; the
        /// number is not trimmed before it is used.
        /// </summary>
        public bool AccountHasAtLeastOneProgenyItem(string pParentAccountNumber, DataBase pActiveDatabase)
        {
            string TempString = "0";
            // Compact edition has no IF EXISTS, so a plain value lookup is used.
            if (pActiveDatabase.isDBCompactEdition)
            {
                TempString = MyDORVOTRO_Tools.GetValue("1", "[OA_Accounts]", " [OA_ItemsID]>0 AND [ParentID] IN (SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [Account]=N'" + pParentAccountNumber.Replace("'","''") + "')", pActiveDatabase.DBCeConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans);
            }
            else
            {
                TempString = MyDORVOTRO_Tools.GetValue(" IF EXISTS(SELECT * FROM [OA_Accounts] WHERE ISNULL([OA_ItemsID],0)>0 AND [ParentID] IN (SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [Account]=N'" + pParentAccountNumber.Replace("'", "''") + "')) SELECT 1 ELSE SELECT 0", pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oTrans);
            }
            if (TempString == "1")
            {
                return (true);
            }
            return (false);
        }
    }
}
