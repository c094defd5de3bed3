/*
 * Loads, edits and saves one write-off document: a header row in OA_Transactions plus item lines
 * in OA_ManagerialEntries, with an accounting transaction (BOTransaction) that shares the header's
 * ID. Get, GetByID and Delete read through GetProperties; AddNew and Duplicate prepare an insert;
 * Update writes the header, the lines and the entries inside one database transaction. Item lines
 * are edited in ItemsView, whose DataTable events keep codes, units, accounts, cost centres and
 * stock columns in step. Before saving, Fill_ItemsDataTable copies ItemsView into the storable
 * ItemsDataTable. CreateTransactionEntries turns ItemsView into accounting entries linked back by
 * sequence number; one of the load calls must run first, because it sets ActiveDatabase.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using GalmeBex;

namespace OA_BusinessObject
{
	/// <summary>
	/// Exposed to COM. Holds one document at a time: each public loader replaces ActiveDatabase,
	/// UpdateAction and all working tables, so one instance can be reused for several documents in
	/// turn, but only after one of those loaders has run.
	/// </summary>
	[ComVisible(true)]
	public class WriteOffOperation : IDisposable
	{
		#region Data

		/// <summary>
		/// Connection and transaction context for every query. Get, GetByID, AddNew, Duplicate,
		/// Delete and ListFillData assign it. The lookup setters and Update dereference it, so
		/// calling them on a fresh instance ends in a NullReferenceException.
		/// </summary>
		DataBase ActiveDatabase;
		
		/// <summary>
		/// Set by the loaders: Update after Get, GetByID and the first step of Duplicate; Insert
		/// after AddNew and the end of Duplicate; Delete in Delete. It decides how the DocumentDate
		/// setter numbers the document, which permission IsActionEnable checks in Update, and which
		/// rules CheckProperties applies.
		/// </summary>
		public ActionTypeENUM UpdateAction;
		
		// This strings are for internal use only
		private string GUID = "D8EBEA85-FF7A-4459-8293-6F280D17A818";

		/// <summary>
		/// Helper through which every read, save, value conversion and transaction begin, commit or
		/// rollback goes. After a failed call, its ErrorNumber, ErrorDescription and ErrorCommand
		/// are copied into ActiveDatabase.ErrorAdd reports.
		/// </summary>
		DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
		
		/// <summary>
		/// Header table, taken from WorkingDataTable[0] after a load. SetProperties writes into
		/// Rows[0], so one row must exist when Update runs.
		/// </summary>
		private DataTable DataTable_ = new DataTable();
		private DataTable DataTableForCheckProps = new DataTable();
        private Parameters MyParameters = new Parameters();

        /// <summary>
        /// Item lines as shown to the user, read from ViewOA_WriteOffOperationItems. That slot is
        /// flagged TableIsNotForUpdate, so this table is never saved directly. The load methods
        /// attach the new-row, column-changing and row-deleted handlers that keep its derived
        /// columns consistent.
        /// </summary>
        public DataTable ItemsView = new DataTable();
        /// <summary>
        /// Storable rows of OA_ManagerialEntries. Before saving, Fill_ItemsDataTable deletes and
        /// adds rows so this table mirrors ItemsView.
        /// </summary>
        public DataTable ItemsDataTable = new DataTable();

        /// <summary>
        /// Together with ActiveDatabase.LicenseManagerialAccounting equal to 1, this lets
        /// ChangeFixedAssetQuantityAndCommodityStock fill the Stock column of lines that are not
        /// type 1. Type 1 lines get their balance whatever this flag holds.
        /// </summary>
        public Boolean FillStockOfGoods = true;

        AccountBalances MyAccountBalances = new AccountBalances();
        /// <summary>
        /// Filter for balance queries: date, cost centre IDs, currency IDs, cost unit IDs and
        /// whether stock values are shown. ChangeFixedAssetQuantityAndCommodityStock and
        /// CreateTransactionEntries overwrite it before each query, so nothing in it should be
        /// relied on between calls.
        /// </summary>
        DPCCstruct MyDPCCstruct = new DPCCstruct();
        /// <summary>
        /// Filled by MyAccountBalances.ListFillData with balance rows for one account, then
        /// filtered by cost centre. Each query replaces its contents.
        /// </summary>
        private DataTable AccountDatatable = new DataTable();
        Account MyAccount = new Account();
        Item MyItem = new Item();

        /// <summary>
        /// Used on type 1 lines to set or clear the asset's close date, and to read a fixed asset's
        /// cost centre when such an item is chosen.
        /// </summary>
        private FixedAssets MyFixedAssets = new FixedAssets();

		/// <summary>
		/// Names of the list view, the stored table and its key. They are used to build SQL text
		/// and to check view permissions.
		/// </summary>
		public String ViewName = "ViewOA_WriteOffOperations";
		public String TableName = "OA_Transactions";
		public String IDFieldName = "OA_TransactionsID";

		/// <summary>
		/// Accounting transaction for this document. It is loaded with the same ID in
		/// GetProperties. Update saves it first and copies its ID into the header. RealDelete
		/// deletes it last, after the item rows.
		/// </summary>
		public Transaction BOTransaction = new Transaction();

        private DebitorCreditor MyDebitorCreditor = new DebitorCreditor();

		// The properties, listed here, will have separate internal variables and separate public accesors :
		
		private Boolean _DocumentalConfirm;
		private int _ID;
		private int _OA_CostCentreID;
		private String _CostCentre;
		private int _OA_StatusID;
        private String _Status;
		/// <summary>
		/// InitDocumentDate and InitDocumentNumber keep the date and number as loaded. If the user
		/// moves the date to another year and back, the DocumentDate setter can then restore the
		/// original number instead of taking a new one.
		/// </summary>
		private DateTime _DocumentDate;
        private DateTime InitDocumentDate;
        private Int32 InitDocumentNumber;
		/// <summary>
		/// Read from the system option about reflecting information in accounting entries, in
		/// FillAccountsProps.
		/// </summary>
		public bool ReflectInformationInEntries;
        private int _OA_ExpenseForWriteOffAccountsID;
        private string _ExpenseForWriteOffAccount;
        private int _OA_ExpenseAccountForFixedAssetWriteOffID;
        private string _ExpenseAccountForFixedAssetWriteOff;
        /// <summary>
        /// Filled from the header row on load, then replaced by
        /// GetTransactionTypeForWriteOffOperation whenever a number is computed or SetProperties
        /// runs. SetProperties writes that looked-up value into the header.
        /// </summary>
        public int OA_TransactionTypesID;
        public String DocumentComment;
        /// <summary>
        /// _DocumentNumber is the numeric per-year counter. _TransactionDocumentNumber is the free
        /// text number. The DocumentNumber setter updates the text only while the text still equals
        /// the old counter.
        /// </summary>
        private int _DocumentNumber;
        private string _TransactionDocumentNumber;

		// The SQL SELECT string :
		
		private string SQLSelectForUpdate = @"SELECT " +
			"[OA_TransactionsID],[OA_TransactionTypesID],[DocumentDate],[TransactionDate],[IsStartBalance],[DocumentComment],[NumericDocumentNumber],[DocumentNumber],[OA_CostCentreID],[OA_ExpenseForWriteOffAccountsID],[OA_ExpenseAccountForFixedAssetWriteOffID],[OA_StatusID] FROM OA_Transactions";

		/// <summary>
		/// Five read/save slots, each paired with the WorkingDataTable entry of the same index: 0
		/// header, 1 item view (not saved), 2 OA_ManagerialEntries, 3 header view row or parameter
		/// brief, 4 write-off system options. Update and RealDelete save through slots 0 and 2.
		/// </summary>
		GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[5];
		DataTable[] WorkingDataTable = new DataTable[5];
        
        /// <summary>
        /// List-mode state: ListFillData sizes the arrays to one slot, or two when the related item
        /// rows are wanted. ListDataSet is filled only in the two-slot case.
        /// </summary>
        public DataSet ListDataSet;
        private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;

        /// <summary>
        /// Adapters passed by reference into ReadDataFromDatabase in list mode, so the helper can
        /// create them on the first call and keep them for later refreshes.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private System.Data.SqlServerCe.SqlCeDataAdapter DBCeSqlCeDataAdapter;

		Owner MyOwner = new Owner();
		Tools MyTools = new Tools();

        /// <summary>
        /// Filled by DB_BeginTransaction and handed unchanged to the matching commit or rollback
        /// call. Each begin in Update and RealDelete must therefore be closed on every exit path by
        /// one of those calls, which is why every failure after the begin rolls back before
        /// returning.
        /// </summary>
        private bool IsExternalDBTransaction;

        /// <summary>
        /// Re-entry guard for OnColumnChanging. Handlers set it to true before writing other
        /// columns of the same row, so those writes fire the event but return at once instead of
        /// running lookups again.
        /// </summary>
        bool ResetingFlag = false;

		#endregion Data

        #region Dispose patern

        //Implement IDisposable.
        public void Dispose()
        {
            // Releases owned objects, then removes this instance from the finalizer queue, as the
            // standard dispose pattern requires.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        //Protected implementation of Dispose pattern.
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching with freshly created delegates works, because C# delegate removal
                // compares target and method, not instances. Only ItemsView is detached here;
                // handlers attached to tables from earlier loads are not touched.
                if (ItemsView != null)
                {
                    ItemsView.TableNewRow -= new DataTableNewRowEventHandler(OnTableNewRow);
                    ItemsView.ColumnChanging -= new DataColumnChangeEventHandler(OnColumnChanging);
                    ItemsView.RowDeleted -= new DataRowChangeEventHandler(OnRowDelete);
                }
                // Dropping the table references lets the DataTables be collected. The helper
                // objects below were created by field initializers and are owned by this instance,
                // so they are disposed here.
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                ItemsView = null;
                ItemsDataTable = null;
                AccountDatatable = null;
                ListDataSet = null;
                MyDORVOTRO_Tools.Dispose();
                MyAccountBalances.Dispose();
                MyAccount.Dispose();
                MyItem.Dispose();
                MyFixedAssets.Dispose();
                BOTransaction.Dispose();
                MyDebitorCreditor.Dispose();
                MyOwner.Dispose();
                MyTools.Dispose();
                MyParameters.Dispose();
            }
        }
        #endregion Dispose patern

		#region Properties

		#region Public

		public DateTime DocumentDate 
		{
			get
			{
				return _DocumentDate;
			}
			set
			{
                // Insert: a new number is taken only when the year changes, because numbers
                // restart per calendar year. Example: document in year Y with number 5, new date
                // in Y keeps 5; new date in Y+1 gets MAX of Y+1 plus one.
                if(UpdateAction == ActionTypeENUM.ActionType_Insert)
                {
				    if (_DocumentDate.Year != value.Year)
                    {
                        DocumentNumber = GetNewNumericDocumentNumber(value);
                    }
                }
                else if(InitDocumentDate.Year == value.Year)
                {
                    DocumentNumber = InitDocumentNumber;
                }
                else
                {
                    DocumentNumber = GetNewNumericDocumentNumber(value);
                }
                
				// Assigned last, because the insert branch compares against the previous year held
				// in _DocumentDate.
				_DocumentDate = value;
			}
		}

        public int OA_ExpenseForWriteOffAccountsID
        {
            get
            {
                return _OA_ExpenseForWriteOffAccountsID;
            }
            set
            {
                // The ID is first cleared and kept only if an account text comes back for it. An
                // unknown ID leaves the ID at 0 and sets the name to whatever GetStringValue
                // returns for a missing value.
                _OA_ExpenseForWriteOffAccountsID = 0;
                _ExpenseForWriteOffAccount = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(),
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (_ExpenseForWriteOffAccount != "")
                {
                    _OA_ExpenseForWriteOffAccountsID = value;
                }
            }
        }

        public string ExpenseForWriteOffAccount
        {
            get
            {
                return _ExpenseForWriteOffAccount;
            }
            set
            {
                // Resolves the trimmed name to an account ID through the ID setter, which also
                // reloads the name from the database. The trimmed input then overwrites the name,
                // so an unknown name stays visible while the ID remains 0. Quotes are doubled so
                // the name is a valid N'...' literal.
                OA_ExpenseForWriteOffAccountsID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'",
                     ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                _ExpenseForWriteOffAccount = value.Trim();
            }
        }

        public int OA_ExpenseAccountForFixedAssetWriteOffID
        {
            get
            {
                return _OA_ExpenseAccountForFixedAssetWriteOffID;
            }
            set
            {
                // Same rule as the item write-off account: the ID survives only if a matching
                // account text is found, otherwise it becomes 0.
                _OA_ExpenseAccountForFixedAssetWriteOffID = 0;
                _ExpenseAccountForFixedAssetWriteOff = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), 
                     ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (_ExpenseAccountForFixedAssetWriteOff != "")
                {
                    _OA_ExpenseAccountForFixedAssetWriteOffID = value;
                }
            }
        }

        public string ExpenseAccountForFixedAssetWriteOff
        {
            get
            {
                return _ExpenseAccountForFixedAssetWriteOff;
            }
            set
            {
                // Name-to-ID lookup through the ID setter; the trimmed input is kept as the name
                // even when no account matched.
                OA_ExpenseAccountForFixedAssetWriteOffID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'",
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                _ExpenseAccountForFixedAssetWriteOff = value.Trim();
            }
        }

        public int OA_StatusID
        {
            get
            {
                return _OA_StatusID;
            }
            set
            {
                // Validates the status ID against OA_Status and loads its name. On a miss both
                // fields are cleared. An error is logged only for a non-zero value, so assigning 0
                // clears the status silently.
                DataTable MyViewItemDataTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_Status] WHERE [OA_StatusID]=" + value.ToString(), MyViewItemDataTable,
                                                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyViewItemDataTable.Rows.Count > 0)
                {
                    _OA_StatusID = value;
                    _Status = MyViewItemDataTable.Rows[0]["Name"].ToString();
                }
                else
                {
                    _OA_StatusID = 0;
                    _Status = "";
                    if (value != 0)
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " [OA_StatusID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "set property", "JaldaDor");
                }
                MyViewItemDataTable = null;
            }
        }

        public String Status
        {
            get
            {
                return _Status;
            }
            set
            {
                System.Data.DataTable MyViewItemDataTable = new System.Data.DataTable();
                // Looks up the status by name. On a miss it assigns 0 through the OA_StatusID
                // setter, which does not log for 0. The error here is raised only for a non-empty
                // name, so an empty string clears the status without an error.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_StatusID] FROM [OA_Status] WHERE [Name]=N'" + value.Replace("'","''") + "'", MyViewItemDataTable,
                                                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyViewItemDataTable.Rows.Count > 0)
                {
                    _OA_StatusID = MyDORVOTRO_Tools.GetIntValue(MyViewItemDataTable.Rows[0]["OA_StatusID"].ToString());
                    _Status = value;
                }
                else
                {
                    OA_StatusID = 0;
                    _Status = "";
                    if (value != "")
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Status</T>=[" + value + "]", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "set property", "JaldaDor");
                }
                MyViewItemDataTable = null;
            }
        }

		public int OA_CostCentreID // Cost centre from
		{
			get
			{
				return _OA_CostCentreID;
			}
			set
			{
                // IDs below 1 clear the cost centre without a query. This is the usual way to
                // reset it, and CheckProperties later rejects a document without a cost centre.
                if (value < 1)
                {
                    _OA_CostCentreID = 0;
                    _CostCentre = "";
                    return;
                }
				System.Data.DataTable MyViewItemDataTable = new System.Data.DataTable();
                // The ID is kept only when OA_CostCentre has a row for it; otherwise both fields
                // are cleared and no error is logged.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_CostCentre] WHERE [OA_CostCentreID]=" + value.ToString(), MyViewItemDataTable,
                                                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
				if (MyViewItemDataTable.Rows.Count > 0)
				{
					_OA_CostCentreID = value;
					_CostCentre = MyViewItemDataTable.Rows[0]["Name"].ToString();
				}
				else
				{
					_OA_CostCentreID = 0;
					_CostCentre = "";
				}
				MyViewItemDataTable = null;
			}
		}
		
		public String CostCentre
		{
			get
			{
				return _CostCentre;
			}
			set
			{
				System.Data.DataTable MyViewItemDataTable = new System.Data.DataTable();
                // Name lookup; a miss falls back to the ID setter with 0, which clears without
                // querying.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_CostCentreID] FROM [OA_CostCentre] WHERE [Name]=N'" + value.Replace("'", "''") + "'", MyViewItemDataTable,
                                                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
				if (MyViewItemDataTable.Rows.Count > 0)
				{
					_OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(MyViewItemDataTable.Rows[0]["OA_CostCentreID"].ToString());
					_CostCentre = value;
				}
				else
				{
					OA_CostCentreID = 0;
					_CostCentre = "";
				}
				MyViewItemDataTable = null;
			}
		}

		public int DocumentNumber
		{
			get
			{
				return _DocumentNumber;
			}
			set
            {
                // The text number follows the counter only while the text still converts to the
                // same value. Example: counter 17, text "17", set 18 gives text "18"; if the text
                // was edited to "20", setting 18 leaves "20" unchanged.
                if (MyDORVOTRO_Tools.GetIntValue(_TransactionDocumentNumber) == _DocumentNumber)
                {
                    _TransactionDocumentNumber = value.ToString();
                }

                _DocumentNumber = value;
            }
		}

        public string TransactionDocumentNumber
        {
            get
            {
                return _TransactionDocumentNumber;
            }
            set
            {
                // Removes every Environment.NewLine sequence, so a pasted multi-line value becomes
                // one line.
                _TransactionDocumentNumber = value.Replace(System.Environment.NewLine, "");
            }
        }

        public int PageCount
        {
            get
            { 
                // Reads the paging result of the last list read. ListFillData must have run first,
                // because it creates the array this reads.
                if(MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].PageCount; 
                return 0; 
            }
        }

        public int RowCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0) 
                    return MySaveDataToDatabaseForList[0].RowCount; 
                return 0;
            }
        }
		#endregion Public

		#endregion Properties

		#region Methods

        #region List actions
        public DataTable GetDataTable(DataBase pActiveDataBase, Int32 SELECT_TOP_RecordsCount = 0, String Filter_String = "", String SORT_String = "", Int32 PageNumber = 0)
        {
            // Convenience wrapper: fills a new table through ListFillData without related item
            // rows and returns it, even when the read failed, so a caller gets a possibly empty
            // table.
            DataTable MyDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref MyDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber);
            return MyDataTable;
        }

        public Boolean ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, Int32 SELECT_TOP_RecordsCount = 0, String Filter_String = "", String SORT_String = "", Boolean GetRelatedTableInfo = false, Int32 PageNumber = 0)
        {
            // Prepares list mode. Slot 0 reads the list view. Slot 1 is added only when related
            // item rows are wanted, and is flagged as not for update. The filter stored here is
            // replaced by the permission-filtered one in ListRefresh.
            ActiveDatabase = pActiveDataBase;
            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[2];
                WorkingDataTableForList = new DataTable[2];
            }
            else
            {
                MySaveDataToDatabaseForList = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[1];
                WorkingDataTableForList = new DataTable[1];
            }
            MySaveDataToDatabaseForList[0].TableName = this.ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = this.IDFieldName;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;


            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList[1].TableName = "ViewOA_WriteOffOperationItems";
                MySaveDataToDatabaseForList[1].ID_FieldName = "OA_ManagerialEntriesID";
                MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;
            }
            return this.ListRefresh(ref ListDataTable, Filter_String, SORT_String, GetRelatedTableInfo);
        }

        public Boolean ListRefresh(ref DataTable ListDataTable, String Filter_String, String SORT_String, Boolean GetRelatedTableInfo = false)
        {

            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // Without read permission, the WHERE becomes "1=2", which returns the columns but no
            // rows. Otherwise GetViewPermission combines the caller's filter with the user's row
            // permissions for this view.
            if (!ActiveDatabase.IsTableReadable(this.TableName, this.ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(this.ViewName, Filter_String, -1);
            }
            if (GetRelatedTableInfo)
            {
                // Related item rows are limited to headers that pass the same WHERE. On the
                // compact edition, the view's declaration text is taken from OA_Views and used as
                // a derived table; otherwise the view is queried by name. Items are ordered by
                // header ID.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    String wherestr = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + this.ViewName + "'",
                                                   ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + this.IDFieldName + " IN (SELECT " + this.IDFieldName + " FROM (" + wherestr + ") AS " + this.ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                else
                {
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + this.IDFieldName + " IN (SELECT " + this.IDFieldName + " FROM " + this.ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                MySaveDataToDatabaseForList[1].ORDERBY_String = MyDORVOTRO_Tools.GlueORDERBY(this.IDFieldName);
            }

            // When the read fails, the error is logged and the read is repeated with "1=2" and no
            // ordering, so the caller still gets a table with columns. The try/catch covers a
            // missing table in the array, and the method returns false either way.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, this.MySaveDataToDatabaseForList, this.WorkingDataTableForList,
                                                ActiveDatabase.DBCeConnection, ref this.DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                                ActiveDatabase.DBConnection, ref this.DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                        (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "ListRefresh", "JaldaDor");
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, this.MySaveDataToDatabaseForList, this.WorkingDataTableForList,
                                                   ActiveDatabase.DBCeConnection, ref this.DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                                   ActiveDatabase.DBConnection, ref this.DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = this.WorkingDataTableForList[0];
                }
                catch { }
                return false;
            }
            // On success the caller's reference points at the helper's working table itself, so a
            // later refresh may replace what it refers to.
            ListDataTable = this.WorkingDataTableForList[0];
            if (GetRelatedTableInfo)
                fillAdditionalFields(ref ListDataTable);

            return true;
        }

        private void fillAdditionalFields(ref DataTable ListDataTable)
        {
            // Names the two list tables and copies them into a new DataSet. Because DataTable.Copy
            // makes separate tables, later list refreshes do not change ListDataSet.
            ListDataSet = new System.Data.DataSet();
            WorkingDataTableForList[0].TableName = "WriteOffOperations";
            WorkingDataTableForList[1].TableName = "WriteOffOperationsItems";
            ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy());
        }

        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, String ViewName, String ID_FieldName, int ID_Values)
        {
            // Re-reads the single row whose key equals ID_Values from the given view into the list
            // table, using this class's ID field name as the key.
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable,
                    ViewName, this.IDFieldName, ID_Values,
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        #endregion List actions

        #region CRUD methods

        #region Get methods
        public Boolean Get(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            // Loads an existing document by ID in update mode, including its accounting
            // transaction. With pIgnoreError false, a missing row is also reported as an error.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true,pIgnoreError);
        }

        public Boolean GetByID(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        private bool GetTransactionTypeForWriteOffOperation()
        {
            // Finds this operation's transaction type by GUID and stores it in
            // OA_TransactionTypesID as a side effect. GetNewNumericDocumentNumber,
            // AlreadyExistsNumericDocumentNumber and SetProperties depend on this before they
            // build SQL. A result of 0 means no type row, and callers stop.
            OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_TransactionTypesID", "OA_TransactionTypes", "[GUID]=N'" + GUID + "'",
                                                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
            if (OA_TransactionTypesID == 0)
            {
                ActiveDatabase.ErrorAdd(0, "Can not get data!", "Unable to define transaction type for Transfer operations ([GUID]='" + GUID + "') !", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                        (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }
            return true;
        }

		private Boolean GetProperties (ActionTypeENUM pUpdateAction, Boolean GetBOTransaction = true, Boolean pIgnoreError = true)
		{
            // The accounting transaction is read first with the same ID; a failure there stops the
            // load before any working table is replaced. Duplicate passes false here and creates a
            // fresh transaction afterwards.
            if (GetBOTransaction && !BOTransaction.Get(_ID, this.ActiveDatabase, pIgnoreError))
            {
                return false;
            }
			// UpdateAction must be set before ClearPublicVariables, because that method clears _ID
			// only in insert mode. Here _ID must survive to build the WHERE clauses.
			UpdateAction = pUpdateAction;
			ClearPublicVariables();
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }
            // Slots are cleared before refilling, so no settings from a previous load or list call
            // remain. Slots 1 and 2 read the same item lines twice: once from the view for
            // display, once from the table for saving.
            MyDORVOTRO_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);
            MySaveDataToDatabase[0].TableName = this.TableName;
            MySaveDataToDatabase[0].ID_FieldName = this.IDFieldName;
            MySaveDataToDatabase[0].SQL_SELECT_String = this.SQLSelectForUpdate;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + this.IDFieldName + " = " + _ID;
            MySaveDataToDatabase[0].ViewForPermission = this.ViewName;


            MySaveDataToDatabase[1].TableName = "ViewOA_WriteOffOperationItems";
            MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[1].WHERE_String = "WHERE OA_TransactionsID = " + _ID;
            MySaveDataToDatabase[1].ORDERBY_String = "SequenceNumber";
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            MySaveDataToDatabase[2].TableName = "OA_ManagerialEntries";
            MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[2].WHERE_String = "WHERE OA_TransactionsID = " + _ID;
            MySaveDataToDatabase[2].ViewForPermission = "ViewOA_WriteOffOperationItems";

            MySaveDataToDatabase[3].TableName = ViewName;
            MySaveDataToDatabase[3].WHERE_String = "WHERE " + this.IDFieldName + " = " + _ID;
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;

            // The RIGHT JOIN returns the option rows under the 'Write off operations' section.
            // FillAccountsProps treats an empty result as a configuration error.
            MySaveDataToDatabase[4].SQL_SELECT_String = "SELECT [A].[KeyName],[A].[ValueString] FROM [OA_SystemOptions] AS [A] " +
                                                        "RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Write off operations'";
            MySaveDataToDatabase[4].TableIsNotForUpdate = true;
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1, this.MySaveDataToDatabase, this.WorkingDataTable,
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, 
                                                ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                        (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

			// At this point we have the all data, needed to make the work :
			
			DataTable_ = WorkingDataTable[0];

            // Handlers are attached to the freshly read tables. Tables from a previous load keep
            // their own handlers, and those are not removed here.
            ItemsView = WorkingDataTable[1];
            ItemsDataTable = WorkingDataTable[2];
            ItemsView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
            ItemsView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);
            ItemsView.RowDeleted += new DataRowChangeEventHandler(OnRowDelete);


            // A missing header row fails every mode except insert. The error is logged only when
            // pIgnoreError is false, so callers that probe for existence stay quiet.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if(!pIgnoreError)
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, 
                                            (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "GetProperties", "JaldaDor");
				return false;
            }

            // _ID is taken from the row itself, and the stored fields are read from the header
            // without going through the property setters, so no lookup queries or renumbering run
            // during load.
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][this.IDFieldName].ToString());

            // A NULL DocumentDate leaves the server date set by ClearPublicVariables in place.
            // InitDocumentDate records the loaded value for the year comparison in the
            // DocumentDate setter.
            if (!DBNull.Value.Equals(DataTable_.Rows[0]["DocumentDate"]))
            {
                _DocumentDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["DocumentDate"], true);
                InitDocumentDate = _DocumentDate;
            }
            _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostCentreID"].ToString());

            _OA_StatusID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_StatusID"].ToString());

            _OA_ExpenseForWriteOffAccountsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_ExpenseForWriteOffAccountsID"].ToString());
            _OA_ExpenseAccountForFixedAssetWriteOffID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_ExpenseAccountForFixedAssetWriteOffID"].ToString());
            OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_TransactionTypesID"].ToString());
            DocumentComment = DataTable_.Rows[0]["DocumentComment"].ToString();
            _DocumentNumber = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["NumericDocumentNumber"].ToString());
            _TransactionDocumentNumber = DataTable_.Rows[0]["DocumentNumber"].ToString();
            // Snapshot of the loaded number, read back by the DocumentDate setter when the date
            // returns to its original year.
            InitDocumentNumber = DocumentNumber;

            // If the view did not return the document, it is read again from the view declaration
            // adjusted to the document's own type. The display names below come from that view
            // row, and are left as cleared when it is still missing.
            ForceGetProperties(this.GUID, OA_TransactionTypesID, WorkingDataTable[3], _ID);
            if (WorkingDataTable[3].Rows.Count > 0)
            {
                _DocumentalConfirm = MyDORVOTRO_Tools.GetBooleanValue(WorkingDataTable[3].Rows[0]["Documental confirm"].ToString());
                _CostCentre = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Cost centre"].ToString());
                _Status = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Status"].ToString());
                _ExpenseForWriteOffAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Expense account for item write off"].ToString());
                _ExpenseAccountForFixedAssetWriteOff = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Expense account for fixed asset write off"].ToString());
            }

            // For an existing document, account names and IDs already come from the row, so only
            // the reflect-in-entries option is read. A missing options section still fails the
            // load.
            if (!FillAccountsProps(WorkingDataTable[4],true))
                return false;

			return true;
		}

        private void ForceGetProperties(string OperationGUID, int OA_TransactionTypeID, System.Data.DataTable ViewItemsDatatable, int TransactionsID)
        {
            // Runs only when the view produced no row for a saved document. The view text is read
            // from OA_Views. If the document's type has a GUID, this class's GUID is replaced by
            // it in the SQL; otherwise an OR clause admits rows with a NULL type. The result is
            // then filtered to the one transaction ID.
            if (ViewItemsDatatable.Rows.Count == 0 && TransactionsID != 0)
            {
                string SQLCommand = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'",
                        ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                string NewOperationGUID = MyDORVOTRO_Tools.GetValue("[GUID]", "[OA_TransactionTypes]", " [OA_TransactionTypesID] =" + OA_TransactionTypeID, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);

                if (NewOperationGUID.Trim() == "")
                {
                    SQLCommand = SQLCommand + " OR [OA_Transactions].[OA_TransactionTypesID] IS NULL";
                }
                else
                {
                    SQLCommand = SQLCommand.Replace(OperationGUID, NewOperationGUID);
                }

                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT * FROM (" + SQLCommand + ") AS " + ViewName + " WHERE " + ViewName + ".OA_TransactionsID=" + TransactionsID,
                                                        ViewItemsDatatable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }
        #endregion Get methods

        #region GetNew methods
        public bool AddNew(DataBase pActiveDataBase)
        {
            // Starts a new document: fresh accounting transaction, cleared fields, next number for
            // the current year, and empty working tables.
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties(true);
        }

        public bool Duplicate(DataBase pActiveDataBase, int pID, Boolean SetCurrentDate = true)
        {
            ActiveDatabase = pActiveDataBase;
            _ID = pID;
            // Loads the source document without its accounting transaction, then starts a fresh
            // one. Optionally it takes the server date, takes a new number for that year, clears
            // _ID and the confirm flag, switches to insert mode, and clears the line IDs so the
            // lines can be saved as new rows.
            if (!GetProperties(ActionTypeENUM.ActionType_Update, false))
            {
                return false;
            }
            BOTransaction.AddNew(ActiveDatabase, false);
            if (SetCurrentDate)
                _DocumentDate = MyTools.GetServerDateTime(ActiveDatabase);

            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);
            _ID = 0;
            _DocumentalConfirm = false;
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            // Line keys are cleared in both the display view and the storable table, so
            // Fill_ItemsDataTable finds no matches and builds new rows for all of them.
            ClearIDs(ItemsView, "OA_ManagerialEntriesID");
            ClearIDs(ItemsDataTable, "OA_ManagerialEntriesID");

            return true;
        }

        private void ClearIDs(System.Data.DataTable RelatedDT, String IDFieldNameInRelatedDT)
        {
            // Writes DBNull into the key of every row, then accepts changes so the rows count as
            // Unchanged rather than Modified.
            foreach (DataRow dr in RelatedDT.Rows)
            {
                dr[IDFieldNameInRelatedDT] = System.DBNull.Value;
            }
            RelatedDT.AcceptChanges();
        }
        #endregion GetNew methods

		private void ClearPublicVariables()
		{
			// Resets every field to its empty state. The date defaults to the server's current
			// time rather than the client clock. _ID is cleared only for inserts, so GetProperties
			// can still use it to query.
			MyOwner.Get(ActiveDatabase);

			if(UpdateAction == ActionTypeENUM.ActionType_Insert)
				_ID = 0;

			_DocumentDate = MyTools.GetServerDateTime(ActiveDatabase);
            InitDocumentDate = _DocumentDate;
			_OA_CostCentreID = 0;
			_CostCentre = "";
			_OA_StatusID = 0;
            _Status = "";
            _OA_ExpenseForWriteOffAccountsID = 0;
            _ExpenseForWriteOffAccount = "";
            _OA_ExpenseAccountForFixedAssetWriteOffID = 0;
            _ExpenseAccountForFixedAssetWriteOff = "";
            OA_TransactionTypesID = 0;
            DocumentComment = "";
            _DocumentNumber = 0;
            _TransactionDocumentNumber = "";

			_DocumentalConfirm = false;
        }

		private bool PrepareNewProperties(Boolean GetByID)
		{
		  
			// Order matters: the transaction is created and fields are cleared before numbering,
			// because GetNewNumericDocumentNumber uses the just-set server date. The slots then
			// use key value 0 so the reads return empty tables that still have columns.
			BOTransaction.AddNew(ActiveDatabase, false);

			UpdateAction = ActionTypeENUM.ActionType_Insert;
			ClearPublicVariables();

			DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);
			
            MyDORVOTRO_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);
            MySaveDataToDatabase[0].TableName = this.TableName;
            MySaveDataToDatabase[0].ID_FieldName = this.IDFieldName;
            MySaveDataToDatabase[0].SQL_SELECT_String = this.SQLSelectForUpdate;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + this.IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = this.ViewName;


            MySaveDataToDatabase[1].TableName = "ViewOA_WriteOffOperationItems";
            MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[1].WHERE_String = "WHERE OA_ManagerialEntriesID = 0";
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            MySaveDataToDatabase[2].TableName = "OA_ManagerialEntries";
            MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[2].WHERE_String = "WHERE OA_ManagerialEntriesID = 0";
            MySaveDataToDatabase[2].ViewForPermission = "ViewOA_WriteOffOperationItems";

            // Slot 3 reads parameter row 1 from ViewOA_ParametersBrief to supply a default cost
            // centre for new documents, in place of the header view row used for existing ones.
            MySaveDataToDatabase[3].TableName = "ViewOA_ParametersBrief";
            MySaveDataToDatabase[3].ID_FieldName = "OA_ParametersID";
            MySaveDataToDatabase[3].WHERE_String = "WHERE OA_ParametersID = 1";
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;

            MySaveDataToDatabase[4].SQL_SELECT_String = "SELECT [A].[KeyName],[A].[ValueString] FROM [OA_SystemOptions] AS [A] " +
                                                        "RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Write off operations'";
            MySaveDataToDatabase[4].TableIsNotForUpdate = true;
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(0, this.MySaveDataToDatabase, this.WorkingDataTable,
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, 
                                                ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                        (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), 
                                            this.GetType().Name, "PrepareNewProperties", "JaldaDor");
                return false;
            }

            // At this point we have the all data, needed to make the work :
			DataTable_ = WorkingDataTable[0];

            ItemsView = WorkingDataTable[1];
            ItemsDataTable = WorkingDataTable[2];
            ItemsView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
            ItemsView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);
            ItemsView.RowDeleted += new DataRowChangeEventHandler(OnRowDelete);


            // The default cost centre is taken from the parameter row when one exists; otherwise
            // it stays 0, and CheckProperties will require it before saving.
            if (WorkingDataTable[3].Rows.Count > 0)
            {
                this._OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[3].Rows[0]["OA_CostCentreID"].ToString());
                this._CostCentre = WorkingDataTable[3].Rows[0]["Cost centre name"].ToString();
            }

            // For a new document the expense account names come from the system options and are
            // resolved to IDs.
            if (!FillAccountsProps(WorkingDataTable[4], false))
                return false;


            return true;
		}

        private bool FillAccountsProps(DataTable ParDT,Boolean OmmitAccount = false)
        {
            // An empty options result is an error, because the default accounts and the reflect
            // flag are defined there. The logged command is slot 4's SELECT.
            if (ParDT.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51208, "", "", this.MySaveDataToDatabase[4].SQL_SELECT_String, ErrorTypeENUM.ErrorType_Error,
                                        (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)),
                                            this.GetType().Name, "PrepareNewProperties", "JaldaDor");
                return false;
            }
            // Option rows are matched by their KeyName text. In OmmitAccount mode the account
            // names are left as loaded, and only the boolean reflect option is read.
            foreach (DataRow dr in ParDT.Rows)
            {
                if (!OmmitAccount)
                {
                    if (dr["KeyName"].ToString() == "Expense account for item write off")
                    {
                        _ExpenseForWriteOffAccount = dr["ValueString"].ToString().Trim();
                    }

                    if (dr["KeyName"].ToString() == "Expense account for fixed asset write off")
                    {
                        _ExpenseAccountForFixedAssetWriteOff = dr["ValueString"].ToString().Trim();
                    }
                }

                if (dr["KeyName"].ToString() == "Always reflect information in accounting entries after performing a managerial operation")
                {
                    ReflectInformationInEntries = MyDORVOTRO_Tools.GetBooleanValue(dr["ValueString"].ToString());
                }
            }

            if (OmmitAccount)
                return true;

            System.Data.DataTable AccountDT = new System.Data.DataTable();
            // Both option account names are resolved in one query with an IN list, with quotes
            // doubled. A name that matches no account keeps its ID at the value
            // ClearPublicVariables set, which is 0.
            if (!MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID],[Account] FROM [OA_Accounts] WHERE [Account] IN (N'" + _ExpenseForWriteOffAccount.Trim().Replace("'", "''") + "',N'" + _ExpenseAccountForFixedAssetWriteOff.Trim().Replace("'", "''") + "')", 
                                                            AccountDT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                        (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)),
                                            this.GetType().Name, "PrepareNewProperties", "JaldaDor");
                AccountDT = null;
                return false;
            }

            // Each returned row is compared with both names, so if both options name the same
            // account, both IDs are set from that one row.
            foreach (DataRow dr in AccountDT.Rows)
            {
                if (dr["Account"].ToString() == _ExpenseForWriteOffAccount)
                {
                    _OA_ExpenseForWriteOffAccountsID = MyDORVOTRO_Tools.GetIntValue(dr["OA_AccountsID"].ToString());
                }
                if (dr["Account"].ToString() == _ExpenseAccountForFixedAssetWriteOff)
                {
                    _OA_ExpenseAccountForFixedAssetWriteOffID = MyDORVOTRO_Tools.GetIntValue(dr["OA_AccountsID"].ToString());
                }
            }
            AccountDT = null;

            return true;
        }

        public int GetNewNumericDocumentNumber(DateTime DocumentDate)
        {
            // Numbers restart every calendar year and are counted per transaction type. The result
            // is the highest stored number among this type's documents dated in the year, plus
            // one. Example: highest number in year Y is 41, so the call returns 42. If the type
            // cannot be found, it returns 0.
            int OA_DocumentDateYear = DocumentDate.Year;

            if (!GetTransactionTypeForWriteOffOperation())
            {
                return 0;
            }

            // The year range is written as 'Y-1-1' up to, but not including, '(Y+1)-1-1', so every
            // time of day on the last day of the year still counts.
            string Command = "SELECT MAX(NumericDocumentNumber) FROM [OA_Transactions] WHERE [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() +
                                " AND [DocumentDate]>='" + OA_DocumentDateYear.ToString() + "-1-1' AND [DocumentDate]<'" + (OA_DocumentDateYear + 1).ToString() + "-1-1'";

            return MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(Command, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString()) + 1;
        }

        public Boolean AlreadyExistsNumericDocumentNumber(int ExcludeOA_TransactionsID, DateTime DocumentDate, int NumericDocumentNumber)
        {
            // Checks for duplicates using the text number in TransactionDocumentNumber within the
            // same type and calendar year. The document with ExcludeOA_TransactionsID is left out,
            // so a saved document is not counted against itself. When the type is unknown, it
            // reports no duplicate.
            int OA_DocumentDateYear = DocumentDate.Year;

            if (!GetTransactionTypeForWriteOffOperation())
            {
                return false;
            }

            string Command = "SELECT COUNT(*) AS CNT FROM [OA_Transactions] WHERE [DocumentNumber]='" + (TransactionDocumentNumber ?? "").Replace("'", "''") + "' AND [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() +
                                " AND [DocumentDate]>='" + OA_DocumentDateYear.ToString() + "-1-1' AND [DocumentDate]<'" + (OA_DocumentDateYear + 1).ToString() + "-1-1'" +
                                ((ExcludeOA_TransactionsID != 0) ? "  AND [OA_TransactionsID]<>" + ExcludeOA_TransactionsID.ToString() : "");

            int CNT = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(Command, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());

            if (CNT > 0)
            {
                return true;
            }

            return false;
        }

        private bool SetProperties()
        {
            // Copies the in-memory fields into header row 0 before saving. It fails when no row
            // exists, and when the transaction type cannot be found, because that ID is written
            // below.
            if (DataTable_.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51146, "", this.RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error,
                                         (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            if (!GetTransactionTypeForWriteOffOperation())
            {
                return false;
            }

            
            DataTable_.Rows[0]["IsStartBalance"] = 0;
            DataTable_.Rows[0]["DocumentDate"] = this._DocumentDate;
            // While the accounting transaction has no entries, its date follows the document date;
            // once entries exist, the header's transaction date follows the transaction's own
            // date, so entry dates are not changed here.
            if (BOTransaction.EntriesListView.Rows.Count == 0)
            {
                DataTable_.Rows[0]["TransactionDate"] = _DocumentDate;
            }
            else
            {
                DataTable_.Rows[0]["TransactionDate"] = BOTransaction.TransactionDate;
            }

            if (BOTransaction.EntriesListView.Rows.Count == 0)
            {
                BOTransaction.TransactionDate = _DocumentDate;
            }

            DataTable_.Rows[0]["DocumentComment"] = DocumentComment;
            DataTable_.Rows[0]["NumericDocumentNumber"] = this._DocumentNumber;
            DataTable_.Rows[0]["DocumentNumber"] = this._TransactionDocumentNumber;
            // Zero IDs are stored as NULL so foreign keys are not broken. The properties are read
            // through their getters, which only return fields and run no lookup.
            if (this.OA_CostCentreID == 0)
            {
                DataTable_.Rows[0]["OA_CostCentreID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_CostCentreID"] = this.OA_CostCentreID;
            }

            if (this.OA_ExpenseForWriteOffAccountsID == 0)
            {
                DataTable_.Rows[0]["OA_ExpenseForWriteOffAccountsID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_ExpenseForWriteOffAccountsID"] = this.OA_ExpenseForWriteOffAccountsID;
            }

            if (this._OA_ExpenseAccountForFixedAssetWriteOffID == 0)
            {
                DataTable_.Rows[0]["OA_ExpenseAccountForFixedAssetWriteOffID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_ExpenseAccountForFixedAssetWriteOffID"] = this._OA_ExpenseAccountForFixedAssetWriteOffID;
            }

            DataTable_.Rows[0]["OA_TransactionTypesID"] = this.OA_TransactionTypesID;

            if (this.OA_StatusID == 0)
			    DataTable_.Rows[0]["OA_StatusID"] = System.DBNull.Value;
			else
			    DataTable_.Rows[0]["OA_StatusID"] = this.OA_StatusID;
            
            
            return true;


        }

        public Boolean Update()
        {
            
            // Steps run in a fixed order: copy fields into the header, check header permissions,
            // validate, and only then open the database transaction. The early failures therefore
            // need no rollback.
            if (!SetProperties())
            {
                return false;
            }

            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            if (!CheckProperties(UpdateAction))
            {
                return false;
            }
            
			MyDORVOTRO_Tools.DB_BeginTransaction(ref this.IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection,
											ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout);

            // Close dates are cleared for the fixed assets in the old saved lines before those
            // lines are rebuilt. Fill_AssetsInformation sets them again from the current lines
            // after saving, so removed assets end up with no close date.
            if (!Release_AssetsInformation())
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans);
                return false;
            }

            // Rebuilds the storable line rows from ItemsView, then checks permissions on the lines
            // for the same action.
            Fill_ItemsDataTable("OA_ManagerialEntriesID");

            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_WriteOffOperationItems", "OA_ManagerialEntries", ref MySaveDataToDatabase[2].PermissionWHERE_String, ItemsDataTable))
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans);
                return false;
            }
            BOTransaction.ActionSource = this.GetType().Name;
            // The accounting transaction is saved first, because its ID becomes the header's ID.
            // The header row and the line links are updated with it before the one-to-many save.
            if (!BOTransaction.Update(true,false))
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans);
                return false;
            }
            _ID = BOTransaction.ID;

            WorkingDataTable[0].Rows[0][IDFieldName] = this._ID;

            // Writes the new entry IDs into the line rows before they are saved, so each line
            // points at the entry created for it.
            SetOA_EntriesIDToItemsDataTable();

            bool Ok = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(1, ref _ID, -1, "", this.MySaveDataToDatabase, this.WorkingDataTable,
                                           ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                           ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);
            if (!Ok)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                         (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "Update", "JaldaDor");
                return false;
            }
            // Sets close dates only after the lines are saved. If this fails, everything since the
            // begin is rolled back, including the accounting transaction.
            if (!Fill_AssetsInformation())
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans);
                return false;
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans);
			return true;

        }

        private void SetOA_EntriesIDToItemsDataTable()
        {
            if (BOTransaction.EntriesListView.Columns.Contains("ManagerialSequenceNumber"))
            {
                for (int j = 0; j < ItemsDataTable.Rows.Count; j++)
                {
                    ItemsDataTable.Rows[j]["OA_EntriesID"] = System.DBNull.Value;
                }

                for (int i = 0; i < BOTransaction.EntriesListView.Rows.Count; i++)
                {
                    int MGSR = MyDORVOTRO_Tools.GetIntValue(BOTransaction.EntriesListView.Rows[i]["ManagerialSequenceNumber"].ToString());

                    if (MGSR >= 0)
                    {
                        DataRow[] drs = ItemsDataTable.Select("[SequenceNumber]=" + MGSR.ToString());
                        if (drs.Length > 0)
                        {
                            drs[0]["OA_EntriesID"] = BOTransaction.EntriesListView.Rows[i]["OA_EntriesID"];
                        }

                    }
                }
                // Accepting changes makes the new links count as the rows' current values.
                ItemsDataTable.AcceptChanges();
            }
        }

        private bool Fill_AssetsInformation()
        {
            // Without accounting entries no asset is closed. Otherwise every type 1 line in
            // ItemsView gets its fixed asset's close date set to the document date; the first
            // failed read or update stops the loop with false.
            if (BOTransaction.EntriesListView.Rows.Count == 0)
            {
                return true;
            }

            for (int i = 0; i < ItemsView.Rows.Count; i++)
            {
                if (ItemsView.Rows[i]["Item type"].ToString() == "1")
                {
                    if (!MyFixedAssets.GetByID(MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_ItemsID"].ToString()), ActiveDatabase, true))
                    {
                        return false;
                    }
                    MyFixedAssets.IsCloseDateNULL = false;
                    MyFixedAssets.CloseDate = _DocumentDate;
                    if (!MyFixedAssets.Update())
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private bool Release_AssetsInformation()
        {
            // Reverses Fill_AssetsInformation for the lines as stored in ItemsDataTable, reading
            // its ItemType column rather than the view's "Item type". It does nothing when the
            // transaction has no entries.
            if (!BOTransaction.HasEntries)
            {
                return true;
            }
            for (int i = 0; i < ItemsDataTable.Rows.Count; i++)
            {
                if (ItemsDataTable.Rows[i]["ItemType"].ToString() == "1")
                {
                    if (!MyFixedAssets.GetByID(MyDORVOTRO_Tools.GetIntValue(ItemsDataTable.Rows[i]["OA_ItemsID"].ToString()), ActiveDatabase, true))
                    {
                        return false;
                    }
                    MyFixedAssets.IsCloseDateNULL = true;
                    if (!MyFixedAssets.Update())
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public Boolean Delete(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
		{
			// Loads the document in delete mode, which also loads its accounting transaction, then
			// deletes through RealDelete. A failed load deletes nothing.
			_ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError))
            {
                return false;
            }
            return RealDelete();
        }

        private Boolean RealDelete()
        {
            // Permissions on both header and lines are checked before the transaction opens, so a
            // refusal needs no rollback.
            UpdateAction = ActionTypeENUM.ActionType_Delete;
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_WriteOffOperationItems", "OA_ManagerialEntries", ref MySaveDataToDatabase[2].PermissionWHERE_String, ItemsDataTable))
            {
                return false;
            }

			MyDORVOTRO_Tools.DB_BeginTransaction(ref this.IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection,
											ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout);

            // Fixed assets in the lines are reopened before their lines disappear, in the same
            // database transaction.
            if (!Release_AssetsInformation())
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans);
                return false;
            }

            // The header slot is flagged for permission checks only. The header ID is then passed
            // to BOTransaction.Delete, which runs after the lines are handled; any failure rolls
            // back the whole delete.
            MySaveDataToDatabase[0].OnlyCheckPermissions = true;
            bool Ok = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(2, ref _ID, -1, "Code", this.MySaveDataToDatabase, this.WorkingDataTable,
                                           ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);
            if (!Ok)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                         (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "RealDelete", "MelroRo");
                return false;
            }

            BOTransaction.ActionSource = this.GetType().Name;
            if (!BOTransaction.Delete(_ID, ActiveDatabase, true))
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans);
                return false;
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans);
			return true;

        }


        public DataTable GetDataTableItems()
        {
            // Returns the live table, not a copy, so edits made by the caller fire this class's
            // column and row handlers.
            return ItemsView;
        }

        public DataTable GetDataTableTransactionEntries()
        {
            // Returns the accounting transaction's live entry table, which
            // CreateTransactionEntries fills and Update saves.
            return BOTransaction.EntriesListView;
        }

        private String RecordVisualizer()
        {
            // Record label for error messages. Example: _ID 12 with text number "17" gives
            // "OA_TransactionsID=12 [17]" followed by a newline.
            return IDFieldName + "=" + _ID.ToString() + " [" + TransactionDocumentNumber + "]\n";
        }
        #endregion CRUD methods

        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Errors already queued on ActiveDatabase stop the save. Evaluation copies limit
            // non-start-balance transactions to 200: an insert is refused when 200 already exist,
            // and an update only when more than 200 exist. Example: with exactly 200 stored,
            // editing works but adding does not.
            if (ActiveDatabase.IsError())
                return false;

            if (ActiveDatabase.EvaluationCopy && UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                string cntStr = MyDORVOTRO_Tools.GetValue("SELECT COUNT(*) FROM OA_Transactions WHERE IsStartBalance=0", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (
                       ((UpdateAction == ActionTypeENUM.ActionType_Insert) && (MyDORVOTRO_Tools.GetIntValue(cntStr) >= 200))
                        ||
                        ((UpdateAction == ActionTypeENUM.ActionType_Update) && (MyDORVOTRO_Tools.GetIntValue(cntStr) > 200))
                    )
                {
                    ActiveDatabase.ErrorAdd(51205, "", "<T>You have reached the maximum number of transactions allowed.</T> (200)", "",
                            ErrorTypeENUM.ErrorType_Permission, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor");
                    return false;
                }
            }

            // Every insert or update needs a cost centre from 1 upward; deletes skip this rule.
            if (UpdateAction != ActionTypeENUM.ActionType_Delete && _OA_CostCentreID < 1)
            {
                ActiveDatabase.ErrorAdd(51174, "", "[" + _OA_CostCentreID.ToString() + "] " + TransactionsID_AndMessage(),
                        "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor");
                return false;
            }


            return true;
        }

        #region Ceborate emevents
        private void OnRowDelete(Object sender, DataRowChangeEventArgs args)
        {
            // Renumbers the lines after a deletion so SequenceNumber stays consecutive.
            ReasignSequenceNumberSequenceNumber();
        }

        private void ReasignSequenceNumberSequenceNumber()
        {
            ItemsView.AcceptChanges();
            for (int i = 0; i < ItemsView.Rows.Count; i++)
            {
                int tempVar = i + 1;
                ItemsView.Rows[i]["SequenceNumber"] = tempVar;
            }
            ItemsView.AcceptChanges();
        }
        private void OnTableNewRow(Object sender, DataTableNewRowEventArgs args)
        {

            // The new row is not yet in Rows, so Count+1 is its position at the end. Example: 3
            // lines give the new row number 4. The flag keeps this write out of the column
            // handler.
            ResetingFlag = true;
            int tempVar = ItemsView.Rows.Count + 1;
            args.Row["SequenceNumber"] = tempVar;
            ResetingFlag = false;

        }

        private void OnColumnChanging(Object sender, DataColumnChangeEventArgs args)
        {
            // Rates are filled by the unit setters and reset on each event.
            Double PrevRate = 1;
            Double NewRate = 1;

            // While a handler is writing other columns of the row, nested events return here.
            if (ResetingFlag)
            {
                return;
            }
            try
            {
                // Each case resolves the changed column and fills the paired columns. When a
                // setter fails, the proposed value is replaced by the column's current value,
                // which cancels the user's change. Exceptions from lookups or parsing are
                // swallowed, and the flag is always cleared at the end.
                switch (args.Column.ColumnName)
                {
                    case "OA_ItemsID":
                        if (!SetOA_ItemsID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        // Accepting changes after an item or unit change makes the filled-in
                        // values the row's current state.
                        ItemsView.AcceptChanges();
                        ResetingFlag = true;
                        break;
                    case "Code":
                        if (!SetItem(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ItemsView.AcceptChanges();
                        ResetingFlag = true;
                        break;
                    case "Unit":
                        if (!SetUnit(args.ProposedValue.ToString(), args.Row, ref PrevRate, ref NewRate))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ItemsView.AcceptChanges();
                        ResetingFlag = true;
                        break;
                    case "OA_StockUnitsID":
                        if (!SetOA_StockUnitsID(args.ProposedValue.ToString(), args.Row, ref PrevRate, ref NewRate))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ItemsView.AcceptChanges();
                        ResetingFlag = true;
                        break;
                    case "Quantity":
                        // The flag is set before writing, so the rounded quantity written here
                        // does not re-enter. CalculateStock then derives the quantity in register
                        // unit from the proposed text.
                        ResetingFlag = true;
                        args.Row["Quantity"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);


                        CalculateStock(args.ProposedValue.ToString(), args.Row);
                        
                        ItemsView.AcceptChanges();
                        break;
                    // The account name is resolved to an ID. An unknown name gives ID 0 and clears
                    // the proposed text, so the row never shows a name without an account. The
                    // stock figures are then refreshed, because they depend on the account.
                    case "Register parent account":
                        ResetingFlag = true;
                        args.Row["OA_AccountsID"] = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [Account] = N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(args.ProposedValue.ToString()) + "'",
                                                                                           ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                        if (MyDORVOTRO_Tools.GetIntValue(args.Row["OA_AccountsID"].ToString()) == 0)
                        {
                            args.ProposedValue = "";
                        }
                        ChangeFixedAssetQuantityAndCommodityStock(args.Row, MyDORVOTRO_Tools.GetStringValue(args.Row["Unit"].ToString()));
                        break;
                    // Reverse direction: the name is filled from the ID, the ID is normalised to
                    // an integer, and stock is refreshed.
                    case "OA_AccountsID":
                        ResetingFlag = true;
                        args.Row["Register parent account"] = MyDORVOTRO_Tools.GetValue("SELECT [Account] FROM [OA_Accounts] WHERE [OA_AccountsID] = " + MyDORVOTRO_Tools.GetIntValue(args.ProposedValue.ToString()).ToString(), 
                                                                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                        args.Row["OA_AccountsID"] = MyDORVOTRO_Tools.GetIntValue(args.ProposedValue.ToString());
                        ChangeFixedAssetQuantityAndCommodityStock(args.Row, MyDORVOTRO_Tools.GetStringValue(args.Row["Unit"].ToString()));
                        break;
                    case "Cost centre":
                        if (!SetCostCentre(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;
                    case "OA_CostCentreID":
                        if (!SetOA_CostCentreID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;
                    case "Item write-off expense account":
                        if (!ItemWriteOffExpenseAccount(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;
                    case "OA_AccountsIDExpenseAccount":
                        if (!SetOA_AccountsIDExpenseAccount(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;
                    case "Cost unit":
                        if (!SetCostUnit(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;
                    case "OA_CostUnitID":
                        if (!SetOA_CostUnitID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;
                }
            }
            catch { }
            ResetingFlag = false;
        }

        private bool SetCostUnit(string NewValue, DataRow CurrentRow)
        {
            // Fills OA_CostUnitID from a cost unit name. A blank name clears it to NULL and
            // succeeds; an unknown name logs an error and fails, so the caller restores the old
            // text.
            ResetingFlag = true;
            if ((NewValue.Trim() == ""))
            {
                CurrentRow["OA_CostUnitID"] = System.DBNull.Value;
                return true;
            }
            string DBValue = "";
            DBValue = MyDORVOTRO_Tools.GetValue("OA_CostUnitID", "OA_CostUnit", "Name =N'" + NewValue.Replace("'", "''") + "'",
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (DBValue == "")
            {
                ActiveDatabase.ErrorAdd(51052, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow),
                        "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetCostUnit", "JaldaDor");
                return false;
            }
            CurrentRow["OA_CostUnitID"] = int.Parse(DBValue);
            return true;
        }

        private bool SetOA_CostUnitID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            // Fills the cost unit name from an ID; "0" or blank clears the name and succeeds.
            if ((NewValue == "0") || (NewValue.Trim() == ""))
            {
                CurrentRow["Cost Unit"] = "";
                return true;
            }
            string DBValue = "";
            DBValue = MyDORVOTRO_Tools.GetValue("Name", "OA_CostUnit", "OA_CostUnitID = " + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(),
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (DBValue == "")
            {
                ActiveDatabase.ErrorAdd(51053, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow),
                        "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetOA_CostUnitID", "JaldaDor");
                return false;
            }
            CurrentRow["Cost Unit"] = DBValue;

            return true;
        }

        private bool ItemWriteOffExpenseAccount(string NewValue, DataRow CurrentRow)
        {
            // Per-line override of the item write-off expense account. A blank name clears the ID,
            // and CreateTransactionEntries then uses the header's account for that line.
            ResetingFlag = true;
            if ((NewValue.Trim() == ""))
            {
                CurrentRow["OA_AccountsIDExpenseAccount"] = System.DBNull.Value;
                return true;
            }
            string DBValue = "";
            DBValue = MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "Account =N'" + NewValue.Replace("'", "''") + "'",
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (DBValue == "")
            {
                ActiveDatabase.ErrorAdd(51004, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow),
                        "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetItemWriteOffExpenseAccount", "JaldaDor");
                return false;
            }
            CurrentRow["OA_AccountsIDExpenseAccount"] = int.Parse(DBValue);

            return true;
        }

        private bool SetOA_AccountsIDExpenseAccount(string NewValue, DataRow CurrentRow)
        {
            // Fills the per-line expense account name from an ID; "0" or blank clears it.
            ResetingFlag = true;
            if ((NewValue == "0") || (NewValue.Trim() == ""))
            {
                CurrentRow["Item write-off expense account"] = "";
                return true;
            }
            string DBValue = "";
            DBValue = MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID = " + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(), 
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (DBValue == "")
            {
                ActiveDatabase.ErrorAdd(51004, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow),
                        "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetOA_CostCentreID", "JaldaDor");
                return false;
            }
            CurrentRow["Item write-off expense account"] = DBValue;
            return true;
        }

        private bool SetCostCentre(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            // Per-line cost centre. A blank name clears it, so the header cost centre applies. Any
            // change refreshes stock and fixed-asset quantity, because balances are read per cost
            // centre.
            if ((NewValue.Trim() == ""))
            {
                CurrentRow["OA_CostCentreID"] = System.DBNull.Value;
                ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, MyDORVOTRO_Tools.GetStringValue( CurrentRow["Unit"].ToString()));
                
                return true;
            }
            string DBValue = "";
            DBValue = MyDORVOTRO_Tools.GetValue("OA_CostCentreID", "OA_CostCentre", "Name =N'" + NewValue.Replace("'", "''") + "'", 
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (DBValue == "")
            {
                ActiveDatabase.ErrorAdd(51052, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow),
                        "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetCostCentre", "JaldaDor");
                return false;
            }
            CurrentRow["OA_CostCentreID"] = int.Parse(DBValue);

            ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, MyDORVOTRO_Tools.GetStringValue( CurrentRow["Unit"].ToString()));

            return true;
        }

        private bool SetOA_CostCentreID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            // Fills the name from a cost centre ID and stores the ID as an integer. Stock is
            // refreshed in every successful branch, including clearing.
            if ((NewValue == "0") || (NewValue.Trim() == ""))
            {
                CurrentRow["Cost centre"] = "";
                ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, MyDORVOTRO_Tools.GetStringValue( CurrentRow["Unit"].ToString()));
                return true;
            }
            string DBValue = "";
            DBValue = MyDORVOTRO_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID = " + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(), 
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (DBValue == "")
            {
                ActiveDatabase.ErrorAdd(51053, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow),
                        "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetOA_CostCentreID", "JaldaDor");
                return false;
            }
            CurrentRow["Cost centre"] = DBValue;
            CurrentRow["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(NewValue);

            ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, MyDORVOTRO_Tools.GetStringValue(CurrentRow["Unit"].ToString()));

            return true;
        }

        private void CalculateStock( string NewValue, DataRow CurrentRow)
        {
            // Only items with a double registration unit get a quantity in register unit; others
            // get 0. The average uses the line's item account, and the header cost centre together
            // with that cost centre's group.
            if (!MyDORVOTRO_Tools.GetBooleanValue(CurrentRow["Has a double registration unit"].ToString()))
            {
                CurrentRow["Quantity in register unit"] = 0;
            }
            else
            {
                Double Stock = 0;

                CalculateAvarageStockByQuantity(MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_AccountsID"].ToString()), AccountCategoryENUM.Item,
                                                    MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()), ActiveDatabase, true), _OA_CostCentreID,
                                                    MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_CostCentreGroupID", "OA_CostCentre", "WHERE OA_CostCentreID=" + _OA_CostCentreID, 
                                                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans)),
                                                    MyDORVOTRO_Tools.GetDoubleValue(NewValue, 8), ref Stock);

                CurrentRow["Quantity in register unit"] = Stock;
            }
        }

        private bool CalculateAvarageStockByQuantity(int OA_AccountsID, int OA_CostCentreID, int OA_CostCentreGroupID, Double Quantity, ref Double Stock)
        {

            // Converts a quantity with the historical ratio of stock to quantity for the account.
            // Example: past entries total Stock 50 and Quantity 200, so a quantity of 8 gives 8 *
            // 50 / 200 = 2. If either total is 0 or no row comes back, the result is 0. The method
            // returns true in every case.
            Stock = 0;
            DataTable MyDatatable = new DataTable();
            MyDORVOTRO_Tools.FillDataTableFromDatabase(AvarageStockSQL_Command_FromPrevTrnsaction(OA_AccountsID, OA_CostCentreID, OA_CostCentreGroupID), MyDatatable,
                                                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (MyDatatable.Rows.Count != 0)
            {
                if (MyDORVOTRO_Tools.GetDoubleValue(MyDatatable.Rows[0]["Stock"].ToString(), 8) != 0 && MyDORVOTRO_Tools.GetDoubleValue(MyDatatable.Rows[0]["Quantity"].ToString(), 8) != 0)
                {
                    Stock = Math.Round(Quantity * MyDORVOTRO_Tools.GetDoubleValue(MyDatatable.Rows[0]["Stock"].ToString(), 8) / MyDORVOTRO_Tools.GetDoubleValue(MyDatatable.Rows[0]["Quantity"].ToString(), 8), 8);
                }
            }
            Stock = Math.Round(Stock, 8);

            MyDatatable = null;
            return true;
        }

        private string AvarageStockSQL_Command_FromPrevTrnsaction(int OA_AccountsID, int OA_CostCentreID, int OA_CostCentreGroupID)
        {
            // When the cost centre belongs to a group, entries of all its cost centres are summed,
            // leaving out transfers within the group (NULL counts as not a transfer). Otherwise
            // only the one cost centre is summed.
            if (OA_CostCentreGroupID > 0)
            {
                return @"SELECT SUM([E].[Stock]) as [Stock],SUM([E].[Quantity]) as [Quantity] FROM [OA_CostCentre] AS [W] INNER JOIN ([OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] " +
                        GetTransactionJoin() + @")ON [W].[OA_CostCentreID]=[E].[OA_CostCentreID] AND [W].[OA_CostCentreGroupID]=" + OA_CostCentreGroupID + @" WHERE ([E].[TransferWithinCostCentreGroup]=0 OR [E].[TransferWithinCostCentreGroup] IS NULL)" +
                        " AND [E].[OA_AccountsID]=" + OA_AccountsID.ToString();
            }
            else
            {
                return @"SELECT SUM([E].[Stock]) as [Stock],SUM([E].[Quantity]) as [Quantity] FROM [OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] " +
                        GetTransactionJoin() + @"WHERE [E].[OA_AccountsID]="
                       + OA_AccountsID.ToString() + @" AND [E].[OA_CostCentreID]=" + OA_CostCentreID;
            }
        }

        private string GetTransactionJoin()
        {
            // Limits entries to non-delayed transactions before this document. For a saved
            // document, that means an earlier date other than itself, or the same date with a
            // lower ID. Example: ID 40 counts ID 39 on the same date but not 41. For a new
            // document, everything up to and including the document date counts.
            return @" ON [T].[OA_TransactionsID]=[E].[OA_TransactionsID] AND [T].[Delay]=0 " +
                ((ID > 0) ? " AND (([T].[TransactionDate]<" + MyDORVOTRO_Tools.SQLDateTime(DocumentDate, ActiveDatabase.isDBCompactEdition) + " AND [T].[OA_TransactionsID]<>" + _ID.ToString() + ") OR " +
                            "([T].[TransactionDate]=" + MyDORVOTRO_Tools.SQLDateTime(DocumentDate, ActiveDatabase.isDBCompactEdition) + " AND [T].[OA_TransactionsID]<" + _ID.ToString() + " )) " :
                            " AND [T].[TransactionDate]<=" + MyDORVOTRO_Tools.SQLDateTime(DocumentDate, ActiveDatabase.isDBCompactEdition));
        }

        private bool SetOA_ItemsID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            // "0" or empty clears the item and every column derived from it, so no values from an
            // earlier item remain on the line.
            if ((NewValue == "0") || (NewValue == ""))
            {
                CurrentRow["OA_ItemsID"] = 0;
                CurrentRow["Code"] = "";
                CurrentRow["Item"] = "";
                CurrentRow["OA_StockUnitsID"] = 0;
                CurrentRow["Unit"] = "";
                CurrentRow["OA_CostUnitID"] = 0;
                CurrentRow["Cost unit"] = "";
                CurrentRow["OA_CostCentreID"] = 0;
                CurrentRow["Cost centre"] = "";
                CurrentRow["OA_AccountsID"] = 0;
                CurrentRow["Item type"] = 0;
                CurrentRow["Register parent account"] = "";

                CurrentRow["Has a double registration unit"] = System.DBNull.Value;
                CurrentRow["Register unit"] = "";
                CurrentRow["OA_StockUnitsIDRegisterUnit"] = System.DBNull.Value;
                CurrentRow["Quantity in register unit"] = System.DBNull.Value;

                return true;
            }
            // Loads the item and copies its code, name, unit, cost unit and accounts. int.Parse
            // throws on non-numeric text; OnColumnChanging's catch absorbs that and leaves the row
            // unchanged.
            if (MyItem.GetByID(int.Parse( NewValue),ActiveDatabase,  true,0))
            {
                CurrentRow["OA_ItemsID"] = MyItem.ID;
                CurrentRow["Code"] = MyItem.Code;
                CurrentRow["Item"] = MyItem.Name;
                CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID;
                CurrentRow["Unit"] = MyItem.Unit;
                if (MyItem.OA_CostUnitID != 0)
                {
                    CurrentRow["OA_CostUnitID"] = MyItem.OA_CostUnitID;
                    CurrentRow["Cost unit"] = MyItem.CostUnit;
                }
                // Fixed assets take the line's cost centre from their own record, read with the
                // item ID.
                if (MyItem.ItemType == ItemTypeENUM.FixedAsset)
                {
                    if (MyFixedAssets.GetByID(int.Parse(NewValue), ActiveDatabase, true))
                    {
                        CurrentRow["OA_CostCentreID"] = MyFixedAssets.OA_CostCentreID;
                        CurrentRow["Cost centre"] = MyFixedAssets.CostCentre;
                    }
                }
                CurrentRow["OA_AccountsID"] = MyItem.OA_AccountsID;
                CurrentRow["Item type"] = MyItem.ItemType;
                CurrentRow["Register parent account"] = MyItem.RegisterParentAccount;
                CurrentRow["OA_AccountsIDExpenseAccount"] = 0;
                CurrentRow["Item write-off expense account"] = "";

                // For items with two units, Unit shows the sale unit, while the register unit
                // columns keep the item's main unit. Other items have those columns cleared.
                if (MyItem.HasDoubleRegisterUnit)
                {
                    CurrentRow["Unit"] = MyItem.SaleUnit;
                    CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID_SaleUnit;

                    CurrentRow["Has a double registration unit"] = MyItem.HasDoubleRegisterUnit;
                    CurrentRow["Register unit"] = MyItem.Unit;
                    CurrentRow["OA_StockUnitsIDRegisterUnit"] = MyItem.OA_StockUnitsID;
                }
                else
                {
                    CurrentRow["Has a double registration unit"] = System.DBNull.Value;
                    CurrentRow["Register unit"] = "";
                    CurrentRow["OA_StockUnitsIDRegisterUnit"] = System.DBNull.Value;
                    CurrentRow["Quantity in register unit"] = System.DBNull.Value;
                }

                // The item's own expense account replaces the reset written above; an item without
                // one ends with whatever values the item reports.
                CurrentRow["OA_AccountsIDExpenseAccount"] = MyItem.OA_AccountsIDExpenseAccount;
                CurrentRow["Item write-off expense account"] = MyItem.ItemWriteOffExpenseAccount;
            }
            else
            {
                CurrentRow["OA_ItemsID"] = 0;
                CurrentRow["Code"] = "";
                CurrentRow["Item"] = "";
                return false;
            }

            // Quantity and stock are refreshed after an item change, because they depend on the
            // item's account, cost centre and unit.
            ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, MyDORVOTRO_Tools.GetStringValue(CurrentRow["Unit"].ToString()));

            return true;
        }

        private void ChangeFixedAssetQuantityAndCommodityStock(DataRow CurrentRow, String pUnit)
        {
            // Skips empty lines and item type 2. Type 1 lines get Quantity recomputed as their
            // stock balance; all other lines get Stock recomputed. The line's cost centre is used
            // when set, otherwise the header's.
            if ((MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()) != 0) && (CurrentRow["Item type"].ToString() != "2"))
            {
                if (CurrentRow["Item type"].ToString() == "1")
                {
                    CurrentRow["Quantity"] = 0;
                }
                CurrentRow["Stock"] = 0;
                if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_AccountsID"].ToString()) > 0)
                {
                    MyDPCCstruct.Date = _DocumentDate;
                    if ((MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_CostCentreID"].ToString()) != 0))
                    {
                        MyDPCCstruct.CostCentreIDs = CurrentRow["OA_CostCentreID"].ToString();
                    }
                    else
                    {
                        MyDPCCstruct.CostCentreIDs = OA_CostCentreID.ToString();
                    }
                    MyDPCCstruct.CurrenciesIDs = "";
                    MyDPCCstruct.CostUnitIDs = "";
                    MyDPCCstruct.ShowStockValues = true;
                    // The sale unit on MyAccountBalances is changed only for a non-empty unit, so
                    // an empty one leaves the previous value in place.
                    if (pUnit != "")
                    {
                        MyAccountBalances.SaleUnit = pUnit;
                    }
                    // The balance query runs for type 1 lines, or when the managerial accounting
                    // licence value is 1 and FillStockOfGoods is true. Rows are summed for the
                    // chosen cost centre. Example: two rows with stock balance 1 and 2 give Stock
                    // 3, and Quantity 3 on a type 1 line. If the query fails, the zeros written
                    // above remain.
                    if ((ActiveDatabase.LicenseManagerialAccounting == 1 && FillStockOfGoods) || CurrentRow["Item type"].ToString() == "1")
                    {
                        int OA_AccountsID = MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_AccountsID"].ToString()), AccountCategoryENUM.Item,
                                                                            MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()), ActiveDatabase, true);
                        if (!MyAccountBalances.ListFillData(ActiveDatabase, ref AccountDatatable, MyDPCCstruct, 0, _ID, 0,
                                    "[OA_AccountsID]=" + OA_AccountsID.ToString(), "", false, false, false, 0, pUnit))
                        {
                            return;
                        }

                        DataRow[] DefaultCurrencyDRs = AccountDatatable.Select("[OA_CostCentreID]=" + MyDPCCstruct.CostCentreIDs);
                        for (int k = 0; k < DefaultCurrencyDRs.Length; k++)
                        {
                            if (CurrentRow["Item type"].ToString() == "1")
                            {
                                CurrentRow["Quantity"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Quantity"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DefaultCurrencyDRs[k]["Stock balance"].ToString(), 8);
                            }
                            CurrentRow["Stock"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Stock"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DefaultCurrencyDRs[k]["Stock balance"].ToString(), 8);
                        }
                    }
                }
            }
        }

        private bool SetItem(string NewValue, DataRow CurrentRow)
        {
            // An empty code is accepted without change. The code is first tried as a code that
            // carries a weight. When that item is set, Quantity is written with the flag off, so
            // the Quantity case runs its rounding and register-unit step.
            ResetingFlag = true;
            string DBValue = "";

            if (NewValue == "")
            {
                return true;
            }
            double Weight = 0;
            DBValue=MyItem.GetIDAndWeightByCode(NewValue, ref Weight, ActiveDatabase);
            if(DBValue!="" && SetOA_ItemsID(DBValue,CurrentRow))
            {
                ResetingFlag=false;
                CurrentRow["Quantity"] = Weight;
                ResetingFlag =true;
                // Returning false makes OnColumnChanging replace the typed code with the row's
                // current Code, which SetOA_ItemsID has just set to the item's own code.
                return false;
            }

            // Plain code lookup; an unknown code logs an error and cancels the edit.
            DBValue = MyDORVOTRO_Tools.GetValue("OA_ItemsID", "OA_Items", "Code =N'" + NewValue.Replace("'", "''") + "'",
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            

            if (DBValue == "")
            {
                ActiveDatabase.ErrorAdd(51159, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow),
                        "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetItem", "JaldaDor");
                return false;
            }

            return SetOA_ItemsID(DBValue, CurrentRow);

        }

        private bool SetCode(string NewValue, DataRow CurrentRow)
        {
            // Resolves an item code to its ID and applies it through SetOA_ItemsID; an empty code
            // is accepted without change.
            ResetingFlag = true;
            if ((NewValue == ""))
            {
                return true;
            }
            string DBValue = "";
            DBValue = MyDORVOTRO_Tools.GetValue("OA_ItemsID", "OA_Items", "Code =N'" + NewValue.Replace("'", "''") + "'",
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (DBValue == "")
            {
                ActiveDatabase.ErrorAdd(51159, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow),
                        "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetCode", "JaldaDor");
                return false;
            }

            return SetOA_ItemsID(DBValue, CurrentRow);

        }

        private bool SetUnit(string NewValue, DataRow CurrentRow, ref Double PrevRate, ref Double NewRate)
        {
            // A unit needs an item and a non-empty name. The name must exist in OA_StockUnits.
            // Stock is refreshed for the new unit before RealSetStockUnit checks that the unit
            // belongs to the item.
            PrevRate = 1;
            NewRate = 1;
            ResetingFlag = true;
            int ItemID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString());
            if (ItemID == 0)
            {
                ActiveDatabase.ErrorAdd(51162, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow),
                        "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetUnit", "JaldaDor");
                return false;
            }

            if (NewValue == "")
            {
                ActiveDatabase.ErrorAdd(51144, "", TransactionsID_AndEntryIndexMessage(CurrentRow),
                        "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetUnit", "JaldaDor");
                return false;
            }
            String StockUnitID="";
            StockUnitID = MyDORVOTRO_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "Unit =N'" + NewValue.Replace("'", "''") + "'",
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (StockUnitID == "")
            {
                ActiveDatabase.ErrorAdd(51159, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow),
                        "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetUnit", "JaldaDor");
                return false;
            }
            ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, NewValue);

            return RealSetStockUnit(ItemID, StockUnitID, CurrentRow , ref PrevRate,ref NewRate);

        }

        private bool SetOA_StockUnitsID(string NewValue, DataRow CurrentRow, ref Double PrevRate, ref Double NewRate)
        {
            PrevRate = 1;
            NewRate = 1;
            // Same checks keyed by unit ID. The unit name is written into the row before
            // validation, so stock is computed with it.
            ResetingFlag = true;
            int ItemID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString());
            if (ItemID == 0)
            {
                ActiveDatabase.ErrorAdd(51162, "", "[" + NewValue + "] <T>Item should be specified before specifying unit !</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow),
                        "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetUnit", "JaldaDor");
                return false;
            }
            if (NewValue == "")
            {
                ActiveDatabase.ErrorAdd(51144, "", TransactionsID_AndEntryIndexMessage(CurrentRow),
                        "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetUnit", "JaldaDor");
                return false;
            }
            String Unit = "";
            Unit = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits", "OA_StockUnitsID =" + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(),
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            CurrentRow["Unit"] = Unit;
            ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, Unit);

            return RealSetStockUnit(ItemID, NewValue, CurrentRow, ref PrevRate, ref NewRate);
        }

        private bool RealSetStockUnit(int OA_ItemsID, string NewValue, DataRow CurrentRow, ref Double PrevRate, ref Double NewRate)
        {
            // For items with two units, the unit is forced back to the sale unit and false is
            // returned, so the caller also discards the proposed value. The unit of such items
            // cannot be changed here.
            if (!MyItem.GetByID(OA_ItemsID, ActiveDatabase, true, 0))
            {
                return false;
            }

            if (MyItem.HasDoubleRegisterUnit)
            {
                CurrentRow["Unit"] = MyItem.SaleUnit;
                CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID_SaleUnit;
                return false;
            }
            // Any unit other than the item's main one must be listed in the item's unit table;
            // otherwise the change is refused.
            if (MyDORVOTRO_Tools.GetIntValue(NewValue) != MyItem.OA_StockUnitsID)
            {
                if (MyItem.ItemUnitsView.Rows.Count == 0)
                {
                    ActiveDatabase.ErrorAdd(51161, "", "[" + NewValue + "] <T>Unit does not belong to item units!</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow),
                            "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetUnit", "JaldaDor");
                    return false;
                }
                DataRow[] DRs;
                DRs = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewValue + "'");
                if (DRs.Length == 0)
                {
                    ActiveDatabase.ErrorAdd(51161, "", "[" + NewValue + "] <T>Unit does not belong to item units!</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow),
                            "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetUnit", "JaldaDor");
                    return false;
                }
            }
            // Rates default to 1 for the main unit, or take the Measure of the matching unit row.
            // Example: a unit with Measure 12 gives NewRate 12.
            if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_StockUnitsID"].ToString()) != MyItem.OA_StockUnitsID)
            {
                DataRow[] DRs;
                DRs = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + CurrentRow["OA_StockUnitsID"].ToString() + "'");
                if (DRs.Length != 0)
                {
                    PrevRate = MyDORVOTRO_Tools.GetDoubleValue(DRs[0]["Measure"].ToString(), 8);
                }
            }
            if (MyDORVOTRO_Tools.GetIntValue(NewValue) != MyItem.OA_StockUnitsID)
            {
                DataRow[] DRs;
                DRs = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewValue + "'");
                if (DRs.Length != 0)
                {
                    NewRate = MyDORVOTRO_Tools.GetDoubleValue(DRs[0]["Measure"].ToString(), 8);
                }
            }
            return true;

        }

        private string TransactionsID_AndEntryIndexMessage(DataRow CurrentRow)
        {
            // Builds a message suffix with the 1-based line index, adding the document ID and the
            // line ID only when they are non-zero. Example: third line of document 12 gives "Entry
            // number [3]" after "OA_TransactionsID [12]".
            int CurrentIndex = CurrentRow.Table.Rows.IndexOf(CurrentRow);
            CurrentIndex = CurrentIndex + 1;
            return "\n" + MyDORVOTRO_Tools.GetStringValue((_ID == 0) ? "" : "OA_TransactionsID [" + _ID.ToString() + "] ") + " " +
                            ((MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ManagerialEntriesID"].ToString()) == 0) ? "" :"OA_ManagerialEntriesID [" + CurrentRow["OA_ManagerialEntriesID"].ToString() + "]") +
                             " <T>Entry number</T> [" + CurrentIndex.ToString() + "]";
        }

        private string TransactionsID_AndMessage()
        {
            // Suffix naming the document ID, or only a newline for an unsaved document.
            return "\n" + MyDORVOTRO_Tools.GetStringValue((_ID == 0) ? "" : "OA_TransactionsID [" + _ID.ToString() + "] ");
        }

        #endregion Ceborate emevents

        #region Separate internal variables and separate public accesors

        public  int ID
		{
			get
			{
				return _ID;
			}
		}

		public Boolean DocumentalConfirm
		{
			get
			{
				return _DocumentalConfirm;
			}

		}

        public void Fill_ItemsDataTable(string RelTableIdFieldName)
        {
            DataRow NewOperationRow;
            // Goes backwards so deleting does not shift rows that have not been visited yet.
            // Stored rows with key 0, or with no counterpart in ItemsView, are removed.
            // AcceptChanges then takes them out of the table before the rebuild.
            for (int j = ItemsDataTable.Rows.Count - 1; j >= 0; j--)
            {
                if (MyDORVOTRO_Tools.GetIntValue(ItemsDataTable.Rows[j][RelTableIdFieldName].ToString()) == 0)
                {
                    ItemsDataTable.Rows[j].Delete();
                }
                else if (MyDORVOTRO_Tools.FindInDataTable(ItemsView, RelTableIdFieldName, ItemsDataTable.Rows[j][RelTableIdFieldName].ToString(), 0, false) == -1)
                {
                    ItemsDataTable.Rows[j].Delete();
                }
            }
            ItemsDataTable.AcceptChanges();
            Boolean NewOperation = false;
            // Each view line updates the stored row with the same key, or adds a new row when it
            // has no key or no match. Zero IDs become NULL, and the double-unit quantity is kept
            // only for items that have one.
            for (int i = 0; i < ItemsView.Rows.Count; i++)
            {
                NewOperation = false;
                int HIndex = -1;
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i][RelTableIdFieldName].ToString()) > 0)
                {
                    HIndex = MyDORVOTRO_Tools.FindInDataTable(ItemsDataTable, RelTableIdFieldName, ItemsView.Rows[i][RelTableIdFieldName].ToString(), 0, false);
                }
                if (HIndex == -1)
                {
                    NewOperation = true;
                }
                if (NewOperation)
                {
                    NewOperationRow = ItemsDataTable.NewRow();
                }
                else
                {
                    NewOperationRow = ItemsDataTable.Rows[HIndex];
                }
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_TransactionsID"].ToString()) == 0)
                {
                    NewOperationRow["OA_TransactionsID"] = System.DBNull.Value;
                }
                else
                {
                    NewOperationRow["OA_TransactionsID"] = ItemsView.Rows[i]["OA_TransactionsID"];
                }
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_ItemsID"].ToString()) == 0)
                {
                    NewOperationRow["OA_ItemsID"] = System.DBNull.Value;
                }
                else
                {
                    NewOperationRow["OA_ItemsID"] = ItemsView.Rows[i]["OA_ItemsID"];
                }
                NewOperationRow["ItemType"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["Item type"].ToString());
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_StockUnitsID"].ToString()) == 0)
                {
                    NewOperationRow["OA_StockUnitsID"] = System.DBNull.Value;
                }
                else
                {
                    NewOperationRow["OA_StockUnitsID"] = ItemsView.Rows[i]["OA_StockUnitsID"];
                }
                NewOperationRow["Quantity"] = ItemsView.Rows[i]["Quantity"];
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_EntriesID"].ToString()) == 0)
                {
                    NewOperationRow["OA_EntriesID"] = System.DBNull.Value;
                }
                else
                {
                    NewOperationRow["OA_EntriesID"] = ItemsView.Rows[i]["OA_EntriesID"];
                }
                NewOperationRow["SequenceNumber"] = ItemsView.Rows[i]["SequenceNumber"];
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_AccountsID"].ToString()) == 0)
                {
                    NewOperationRow["OA_AccountsID"] = System.DBNull.Value;
                }
                else
                {
                    NewOperationRow["OA_AccountsID"] = ItemsView.Rows[i]["OA_AccountsID"];
                }
                if (MyDORVOTRO_Tools.GetBooleanValue(ItemsView.Rows[i]["Has a double registration unit"].ToString()))
                {
                    NewOperationRow["QuantityInRegisterUnit"] = MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[i]["Quantity in register unit"].ToString(), 8);
                }
                else
                {
                    NewOperationRow["QuantityInRegisterUnit"] = System.DBNull.Value;
                }
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostCentreID"].ToString()) == 0)
                {
                    NewOperationRow["OA_CostCentreID"] = System.DBNull.Value;
                }
                else
                {
                    NewOperationRow["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostCentreID"].ToString());
                }

                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_AccountsIDExpenseAccount"].ToString()) == 0)
                {
                    NewOperationRow["OA_AccountsIDExpenseAccount"] = System.DBNull.Value;
                }
                else
                {
                    NewOperationRow["OA_AccountsIDExpenseAccount"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_AccountsIDExpenseAccount"].ToString());
                }
                
                if (MyDORVOTRO_Tools.GetStringValue(ItemsView.Rows[i]["Comment"].ToString()) == "")
                {
                    NewOperationRow["Comment"] = System.DBNull.Value;
                }
                else
                {
                    NewOperationRow["Comment"] = ItemsView.Rows[i]["Comment"].ToString();
                }

                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostUnitID"].ToString()) == 0)
                {
                    NewOperationRow["OA_CostUnitID"] = System.DBNull.Value;
                }
                else
                {
                    NewOperationRow["OA_CostUnitID"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostUnitID"].ToString());
                }
                if (NewOperation)
                {
                    ItemsDataTable.Rows.Add(NewOperationRow);
                }
            }
            // Accepting changes leaves the rebuilt rows Unchanged before the one-to-many save
            // reads them.
            ItemsDataTable.AcceptChanges();
        }

        public bool ClearTransactionEntries()
        {
            // Deletes backwards so indexes stay valid, accepts the removals and clears the
            // transaction comment; the method returns true in every case.
            for (int j = BOTransaction.EntriesListView.Rows.Count - 1; j >= 0; j--)
            {
                BOTransaction.EntriesListView.Rows[j].Delete();
            }
            BOTransaction.EntriesListView.AcceptChanges();
            BOTransaction.TransactionComment = "";

            return true;
        }

        private bool PrevExpenceAccountIsDiff(int pOA_ExpenseForWriteOffAccountsID, int pOA_CostCentreID, int pOA_CostUnitID, ref int SavedOA_ExpenseForWriteOffAccountsID, ref int SavedOA_CostCentreID, ref int SavedOA_CostUnitID)
        {
            // Zero line values fall back to defaults: header item expense account, header cost
            // centre and the database's cost unit. When any resolved value differs from the saved
            // ones, the saved ones are updated and true starts a new group. Example: with equal
            // cost centre and unit, expense accounts 0, 0, 9 give true, false, true.
            int tmpOA_ExpenseForWriteOffAccountsID = pOA_ExpenseForWriteOffAccountsID;
            if (tmpOA_ExpenseForWriteOffAccountsID == 0)
                tmpOA_ExpenseForWriteOffAccountsID = OA_ExpenseForWriteOffAccountsID;

            int tmpOA_CostCentreID = pOA_CostCentreID;
            if (tmpOA_CostCentreID == 0)
                tmpOA_CostCentreID = OA_CostCentreID;

            int tmpOA_CostUnitID = pOA_CostUnitID;
            if (tmpOA_CostUnitID == 0)
                tmpOA_CostUnitID = ActiveDatabase.OA_CostUnitID;


            if (tmpOA_ExpenseForWriteOffAccountsID != SavedOA_ExpenseForWriteOffAccountsID || SavedOA_CostCentreID != tmpOA_CostCentreID || SavedOA_CostUnitID != tmpOA_CostUnitID)
            {
                SavedOA_ExpenseForWriteOffAccountsID = tmpOA_ExpenseForWriteOffAccountsID;
                SavedOA_CostCentreID = tmpOA_CostCentreID;
                SavedOA_CostUnitID = tmpOA_CostUnitID;

                return true;
            }

            return false;
        }

        public bool CreateTransactionEntries()
        {
            // Nothing is built when the inputs fail validation. Existing entries are cleared and
            // ManagerialSequenceNumber is added, so entries can be linked to lines by
            // SetOA_EntriesIDToItemsDataTable.
            if (!CheckInputsForTransaction())
            {
                return false;
            }

            int i;
            int OA_AccountsID;
            int OA_StockUnitsID;
            DataRow CurrentRow;
            Double CreditSum = 0;
            Double CreditSum2 = 0;

            MyDPCCstruct.Date = _DocumentDate;
            MyDPCCstruct.CostCentreIDs = OA_CostCentreID.ToString();
            MyParameters.Get(ActiveDatabase,true);
            MyDPCCstruct.CurrenciesIDs = MyParameters.RegisterCurrenciesID.ToString();
            MyDPCCstruct.CostUnitIDs = MyParameters.RegisterCostUnitID.ToString();

            if (BOTransaction.EntriesListView.Rows.Count > 0)
            {
                BOTransaction.EntriesListView.Clear();
            }
            if (!BOTransaction.EntriesListView.Columns.Contains("ManagerialSequenceNumber"))
                BOTransaction.EntriesListView.Columns.Add("ManagerialSequenceNumber", typeof(int));

            // Lines are renumbered 1..n first, because entries refer to lines by SequenceNumber.
            ReasignSequenceNumberSequenceNumber();

            // The transaction takes the document's date, trimmed comment, text number and this
            // operation's GUID, and is marked not delayed.
            BOTransaction.TransactionDate = _DocumentDate;
            BOTransaction.TransactionComment = this.DocumentComment.Trim();
            BOTransaction.TransactionDocumentNumber = TransactionDocumentNumber;
            BOTransaction.TransactionTypeGUID = GUID;
            BOTransaction.TransactionDelay = false;

            DataRow[] Dr;

            int OA_ExpenseForWriteOffAccountsID = 0;
            int OA_CostCentreID_PrevTable = 0;
            int OA_CostUnitID = 0;

            // Type 0 lines are processed in table order. Whenever the expense account, cost centre
            // or cost unit changes, a main entry with number -1 is added for the expense account.
            // Each line then gets a credit entry with its quantity on its item sub-account, at the
            // group's cost centre.
            Dr = ItemsView.Select("[Item type]=0 ");
            for (i = 0; i < Dr.Length; i++)
            {
                if (PrevExpenceAccountIsDiff(MyDORVOTRO_Tools.GetIntValue(Dr[i]["OA_AccountsIDExpenseAccount"].ToString()),
                                            MyDORVOTRO_Tools.GetIntValue(Dr[i]["OA_CostCentreID"].ToString()), MyDORVOTRO_Tools.GetIntValue(Dr[i]["OA_CostUnitID"].ToString()),
                                            ref OA_ExpenseForWriteOffAccountsID, ref OA_CostCentreID_PrevTable, ref OA_CostUnitID))
                {
                    CurrentRow = BOTransaction.EntriesListView.NewRow();
                    
                    BOTransaction.EntriesListView.Rows.Add(CurrentRow);
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_ExpenseForWriteOffAccountsID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreID_PrevTable;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = OA_CostUnitID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;
                }

                CurrentRow = BOTransaction.EntriesListView.NewRow();

                BOTransaction.EntriesListView.Rows.Add(CurrentRow);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = MyDORVOTRO_Tools.GetIntValue(Dr[i]["SequenceNumber"].ToString()); ;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(Dr[i]["OA_AccountsID"].ToString()), 
                                                                                                                                AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(Dr[i]["OA_ItemsID"].ToString()), ActiveDatabase, true);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreID_PrevTable;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_StockUnitsID"] = MyDORVOTRO_Tools.GetDoubleValue(Dr[i]["OA_StockUnitsID"].ToString(), 8);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit quantity"] = MyDORVOTRO_Tools.GetDoubleValue(Dr[i]["Quantity"].ToString(), 8);
                // For double-unit items, the register-unit quantity also becomes the credit stock.
                if (MyDORVOTRO_Tools.GetBooleanValue(Dr[i]["Has a double registration unit"].ToString()))
                {
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit stock"] = MyDORVOTRO_Tools.GetDoubleValue(Dr[i]["Quantity in register unit"].ToString(), 8);
                }
            }

            // Type 1 lines are written off at book values. The asset sub-account is credited with
            // its debit-equivalent balance, the wear sub-account is debited with its credit
            // balance when that is non-zero, and the expense account gets the difference. Example:
            // cost 1000 and wear 600 give credit 1000, debit 600 and expense 400.
            Dr = ItemsView.Select("[Item type]=1");
            if (Dr.Length > 0)
            {
                MyDPCCstruct.Date = _DocumentDate;
                MyDPCCstruct.CostCentreIDs = OA_CostCentreID.ToString();
                MyParameters.Get(ActiveDatabase, true);
                MyDPCCstruct.CurrenciesIDs = MyParameters.RegisterCurrenciesID.ToString();
                MyDPCCstruct.CostUnitIDs = MyParameters.RegisterCostUnitID.ToString();
               
                Int32 RegisterParentAccountID = 0;
                Double Debit = 0;
                Double Debit2 = 0;
                Double Quantity = 0;
                OA_StockUnitsID = 0;
                for (i = 0; i < Dr.Length; i++)
                {
                    RegisterParentAccountID = 0;
                    Debit = 0;
                    Debit2 = 0;
                    CreditSum = 0;
                    CreditSum2 = 0;
                    
                    CurrentRow = BOTransaction.EntriesListView.NewRow();
                    BOTransaction.EntriesListView.Rows.Add(CurrentRow);
                    OA_AccountsID = MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(Dr[i]["OA_AccountsID"].ToString()), AccountCategoryENUM.Item, 
                                                                    MyDORVOTRO_Tools.GetIntValue(Dr[i]["OA_ItemsID"].ToString()), ActiveDatabase, true);
                    Quantity = MyDORVOTRO_Tools.GetDoubleValue(Dr[i]["Quantity"].ToString(), 8);
                    OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(Dr[i]["OA_StockUnitsID"].ToString());
                    if ((MyDORVOTRO_Tools.GetIntValue(Dr[i]["OA_CostCentreID"].ToString()) != 0))
                    {
                        MyDPCCstruct.CostCentreIDs = Dr[i]["OA_CostCentreID"].ToString();
                    }
                    else
                    {
                        MyDPCCstruct.CostCentreIDs = OA_CostCentreID.ToString();
                    }

                    // If a balance query fails, false is returned with the entries built so far
                    // left in place.
                    if (!MyAccountBalances.ListFillData(ActiveDatabase, ref AccountDatatable, MyDPCCstruct, 0, _ID, 0, "[OA_AccountsID]=" + OA_AccountsID.ToString(), "",false,false,false))
                    {
                        return false;
                    }
                    DataRow[] DefaultCurrencyDRs = AccountDatatable.Select("[OA_CostCentreID]=" + MyDPCCstruct.CostCentreIDs);
                    for (int k = 0; k < DefaultCurrencyDRs.Length; k++)
                    {
                        CreditSum += MyDORVOTRO_Tools.GetDoubleValue(DefaultCurrencyDRs[k]["Debit equivalent"].ToString(), 8);
                        CreditSum2 += MyDORVOTRO_Tools.GetDoubleValue(DefaultCurrencyDRs[k]["Debit equivalent2"].ToString(), 8);
                    }
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = MyDORVOTRO_Tools.GetIntValue(Dr[i]["SequenceNumber"].ToString());
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_AccountsID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = CreditSum;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit equivalent2"] = CreditSum2;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit quantity"] = Quantity;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_StockUnitsID"] = OA_StockUnitsID;

                    if ((MyDORVOTRO_Tools.GetIntValue(Dr[i]["OA_CostCentreID"].ToString()) != 0))
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = Dr[i]["OA_CostCentreID"].ToString();
                    }
                    else
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreID;
                    }
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;

                    // The wear account comes from the item's TotalWearOA_AccountsID; without one,
                    // no wear entry is added and the expense takes the full book value.
                    RegisterParentAccountID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("TotalWearOA_AccountsID", "OA_Items", "OA_ItemsID=" + Dr[i]["OA_ItemsID"].ToString(),
                                                                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    if (RegisterParentAccountID > 0)
                    {
                        OA_AccountsID = MyAccount.GetAccountByParent(RegisterParentAccountID, AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(Dr[i]["OA_ItemsID"].ToString()), ActiveDatabase, true);
                        if (!MyAccountBalances.ListFillData(ActiveDatabase, ref AccountDatatable, MyDPCCstruct, 0, _ID, 0, "[OA_AccountsID]=" + OA_AccountsID.ToString(), "", false, false, false))
                        {
                            return false;
                        }
                        DefaultCurrencyDRs = AccountDatatable.Select("[OA_CostCentreID]=" + MyDPCCstruct.CostCentreIDs);
                        for (int k = 0; k < DefaultCurrencyDRs.Length; k++)
                        {
                            Debit += MyDORVOTRO_Tools.GetDoubleValue(DefaultCurrencyDRs[k]["Credit equivalent"].ToString(), 8);
                            Debit2 += MyDORVOTRO_Tools.GetDoubleValue(DefaultCurrencyDRs[k]["Credit equivalent2"].ToString(), 8);
                        }
                        if (Debit != 0 || Debit2 != 0)
                        {
                            CurrentRow = BOTransaction.EntriesListView.NewRow();
                            
                            BOTransaction.EntriesListView.Rows.Add(CurrentRow);
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_AccountsID;

                            if ((MyDORVOTRO_Tools.GetIntValue(Dr[i]["OA_CostCentreID"].ToString()) != 0))
                            {
                                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(Dr[i]["OA_CostCentreID"].ToString());
                            }
                            else
                            {
                                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreID;
                            }

                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;

                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = Debit;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit equivalent2"] = Debit2;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                        }
                    }

                    CurrentRow = BOTransaction.EntriesListView.NewRow();

                    BOTransaction.EntriesListView.Rows.Add(CurrentRow);
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;

                    // The line's own expense account wins; 0 falls back to the header's
                    // fixed-asset expense account. Cost unit comes from the line.
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = (MyDORVOTRO_Tools.GetIntValue(Dr[i]["OA_AccountsIDExpenseAccount"].ToString())==0)? _OA_ExpenseAccountForFixedAssetWriteOffID : MyDORVOTRO_Tools.GetIntValue(Dr[i]["OA_AccountsIDExpenseAccount"].ToString());
                    if ((MyDORVOTRO_Tools.GetIntValue(Dr[i]["OA_CostCentreID"].ToString()) != 0))
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(Dr[i]["OA_CostCentreID"].ToString());
                    }
                    else
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = OA_CostCentreID;
                    }
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = MyDORVOTRO_Tools.GetIntValue(Dr[i]["OA_CostUnitID"].ToString());
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = false;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = CreditSum - Debit;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit equivalent2"] = CreditSum2 - Debit2;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                }
            }
            // The transaction adjusts its balance and checks its properties after all entries are
            // added.
            BOTransaction.CorrectDisbalanceAndCheckProperties(true);

            return true;
        }

        private void FillExpenAccounts(System.Data.DataTable DistinctExpenseAcc, int ItemType, int OA_AccountsIDExpenseAccount)
        {
            // Collects distinct expense accounts for type 0 lines. The header's own account is
            // stored as 0, so lines that use the default and lines that name it explicitly count
            // as one.
            if (ItemType != 0)
            {
                return;
            }
            int AccInd = OA_AccountsIDExpenseAccount;
            if (OA_AccountsIDExpenseAccount == OA_ExpenseForWriteOffAccountsID)
            {
                AccInd = 0;
            }
            int Ind = MyDORVOTRO_Tools.FindInDataTable(DistinctExpenseAcc, "OA_AccountsIDExpenseAccount", AccInd.ToString(), 0, false);
            if (Ind == -1)
            {
                DistinctExpenseAcc.Rows.Add(AccInd);
            }
        }

        private bool CheckInputsForTransaction()
        {
            // Checks every line and collects all problems before returning, so the user sees them
            // together. A missing item is reported only once.
            bool Error = false;
            bool AlreadyGiveNoItemError = false;
            bool ItemAccountError = false;
            bool AssetItemAccountError = false;

            foreach (DataRow item in ItemsView.Rows)
            {
                if (MyDORVOTRO_Tools.GetIntValue(item["OA_ItemsID"].ToString()) == 0)
                {
                    if (!AlreadyGiveNoItemError)
                    {
                        AlreadyGiveNoItemError = true;
                        ActiveDatabase.ErrorAdd(51156, "", TransactionsID_AndManagerialEntryIndexMessage(item),
                                "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                this.GetType().Name, "CheckInputsForTransaction", "JaldaDor");
                        Error = true;
                    }
                }
                else
                {
                    // Type 0 and type 1 lines need an item account. Any such line also requires
                    // the header item write-off expense account, and type 1 lines additionally
                    // require the fixed-asset expense account.
                    if (MyDORVOTRO_Tools.GetIntValue(item["Item type"].ToString()) == 0)
                    {
                        if (MyDORVOTRO_Tools.GetIntValue(item["OA_AccountsID"].ToString()) == 0)
                        {
                            ActiveDatabase.ErrorAdd(51163, "", "<T>Item</T> [" + item["Code"].ToString() + "]" + item["Item"].ToString() + TransactionsID_AndManagerialEntryIndexMessage(item),
                                   "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckInputsForTransaction", "JaldaDor");
                            Error = true;
                        }
                        ItemAccountError = true;
                    }
                    if (MyDORVOTRO_Tools.GetIntValue(item["Item type"].ToString()) == 1)
                    {
                        if (MyDORVOTRO_Tools.GetIntValue(item["OA_AccountsID"].ToString()) == 0)
                        {
                            ActiveDatabase.ErrorAdd(51155, "", TransactionsID_AndManagerialEntryIndexMessage(item, "<T>Balance cost parent account</T>"),
                                    "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckInputsForTransaction", "JaldaDor");
                            Error = true;
                        }

                        ItemAccountError = true;
                        AssetItemAccountError = true;
                    }

                }

                // A double-unit item with a non-zero quantity must also have a non-zero
                // register-unit quantity.
                if (MyDORVOTRO_Tools.GetBooleanValue(item["Has a double registration unit"].ToString()) && MyDORVOTRO_Tools.GetDoubleValue(item["Quantity"].ToString(), 8) != 0 && MyDORVOTRO_Tools.GetDoubleValue(item["Quantity in register unit"].ToString(), 8) == 0)
                {
                    ActiveDatabase.ErrorAdd(51246, "", "<T>Item has a double registration unit.</T>\n" +
                                                       "<T>Item</T> [" + item["Code"].ToString() + "]" + item["Item"].ToString() + TransactionsID_AndEntryIndexMessage(item),
                    "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckInputsForTransaction", "JaldaDor");
                    Error = true;
                }
            }

            if (ItemAccountError && OA_ExpenseForWriteOffAccountsID < 1)
            {
                ActiveDatabase.ErrorAdd(51155, "", TransactionsIDMessage("<T>Expense account for item write off</T>\n OA_ExpenseForWriteOffAccountsID=0."),
                        "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckInputsForTransaction", "JaldaDor");
                Error = true;
            }

            if (AssetItemAccountError && _OA_ExpenseAccountForFixedAssetWriteOffID < 1)
            {
                ActiveDatabase.ErrorAdd(51155, "", TransactionsIDMessage("<T>Expense account for fixed asster write off</T>\n OA_ExpenseAccountForFixedAssetWriteOffID=0."),
                        "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckInputsForTransaction", "JaldaDor");
                Error = true;
            }

            if (Error)
            {
                return false;
            }


            // The header cost centre is checked only after the line checks pass.
            if (_OA_CostCentreID < 1)
            {
                ActiveDatabase.ErrorAdd(51155, "", TransactionsIDMessage("<T>Cost centre from</T>\n OA_CostCentreID=0."),
                        "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), 
                        this.GetType().Name, "CheckInputsForTransaction", "JaldaDor");
                Error = true;
            }

            if (Error)
            {
                return false;
            }



            return true;
        }

        private string TransactionsIDMessage(string PrefixString = "")
        {
            // Builds an optional prefix line followed by the document ID, or only the prefix for
            // an unsaved document.
            return ((PrefixString == "") ? "" : PrefixString + "\n") + ((_ID == 0) ? "" : "OA_TransactionsID [" + _ID.ToString() + "] ");
        }

        private string TransactionsID_AndManagerialEntryIndexMessage(DataRow CurrentRow, string PrefixString = "")
        {
            // Message suffix with the 1-based row number, plus the line ID and document ID when
            // they are non-zero.
            int CurrentIndex = CurrentRow.Table.Rows.IndexOf(CurrentRow);
            CurrentIndex = CurrentIndex + 1;
            return "\n" + "<T>Row number</T> [" + CurrentIndex.ToString() + "]" +
                        ((MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ManagerialEntriesID"].ToString()) == 0) ? "" :
                            " OA_ManagerialEntriesID [" + CurrentRow["OA_ManagerialEntriesID"].ToString() + "]") +
                         ((_ID == 0) ? "" : " OA_TransactionsID [" + _ID.ToString() + "] ");
        }

        #endregion  Separate internal variables and separate public accesors

        #endregion Methods
    }
}
