/*
 * Loads the single system-parameters row from a table and its companion view, exposes the columns
 * as properties, and writes the edited values back. Get must run first, because it stores the
 * database and builds the save descriptors and working tables. Update, SetProperties and the
 * pass-through properties all rely on that state. Update checks for an administrator, copies
 * fields into the row, checks permission and validation, then saves inside a transaction and rolls
 * back on failure. The two clear methods run administrator-only bulk SQL on the database they are
 * given. Failures are recorded through the database's ErrorAdd and returned as false, not thrown.
 */
using System;
using System.IO;
using System.Data;
using System.Reflection;
using GalmeBex;

namespace OA_BusinessObject
{
	[System.Runtime.InteropServices.ComVisible(true)]
	public class Parameters : IDisposable
	{
		#region "Public class variables"

		/// <summary>
		/// Default and floor for the combo list size. GetProperties raises any stored value below
		/// 10 to 10, so a stored 4 becomes 10, and CheckProperties refuses to save a value below
		/// 10.
		/// </summary>
		public int ComboButtonListItemsCount = 10;

		/// <summary>
		/// The view is read for display columns such as currency names and images, and it is also
		/// the permission view; only TableName is written.
		/// </summary>
		public string ViewName  = "ViewOA_Parameters";
		public string TableName = "OA_Parameters";
		/// <summary>
		/// The ID column name is shared by the table and the view descriptors.
		/// </summary>
		public string IDFieldName = "OA_ParametersID";

		#endregion

		#region "Private class variables"

		/// <summary>
		/// Set only by Get. Update and the pass-through properties dereference it, so using them
		/// before Get throws a NullReferenceException.
		/// </summary>
		private DataBase ActiveDatabase;		
		private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
		private DataTable DataTable_ = new DataTable();
		
		/// <summary>
		/// GetProperties sets this to ActionType_Update. Update passes it to the permission check
		/// and to the save call.
		/// </summary>
		public ActionTypeENUM UpdateAction;
		
		private int _ID;
		private int _RegisterCurrenciesID;
		private int _RegisterCurrenciesID2;
		private int _RegisterCostCentreID;
		private int _RegisterCostUnitID;
		private string _RegisterCurrency;
		private string _RegisterCurrency2;
		private string _RegisterCurrencyName;
		private string _RegisterCurrencyName2;
		private string _RegisterCostCentre;
		private int _DatabaseType;
		private int _DatabaseLanguage;
		private byte[] _RegisterCurrencyImage;
		private byte[] _RegisterCurrencyImage2;

		public bool MakeActionLog;
		public bool SetTransactionCreateAndLastUpdateDateTime;
		
		/// <summary>
		/// DB_BeginTransaction fills this by ref, and it is handed unchanged to the matching commit
		/// or rollback call so both see the same value.
		/// </summary>
		private bool IsExternalDBTransaction;
		
		private int _Major;
		private int _Minor;
		private int _Revision;
		private int _BuildNumber;

		public bool ComboButtonListEnableItemCodeContecstSearch;

		/// <summary>
		/// Entry 0 describes the updatable table and entry 1 the read-only view. WorkingDataTable
		/// holds the rows read for each, in the same order.
		/// </summary>
		private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
		private DataTable[] WorkingDataTable;

		#endregion
		
		#region "Dispose"

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Drops the table references and disposes the tools instance. The class declares no
		/// finalizer, so the false path does nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if(disposing)
			{
				WorkingDataTable = null;
				DataTable_ = null;
				MyORIS_Tools.Dispose();
			}
		}

		#endregion

		#region "General properties"

		public int Major
		{
			get {return _Major;}
		}
	
		public int Minor
		{
			get {return _Minor;}
		}

		public int Revision
		{
			get {return _Revision;}
		}

		public int BuildNumber
		{
			get {return _BuildNumber;}
		}

		#endregion



		#region "Get"
	
		/// <summary>
		/// With the default pIgnoreError of true, a missing parameters row makes this return false
		/// without logging an error.
		/// </summary>
		public bool Get(DataBase pActiveDataBase, bool pIgnoreError = true)
		{
			ActiveDatabase = pActiveDataBase;
			return (GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError));
		}
			
		/// <summary>
		/// Fails quietly if the table is not readable. It then builds the two descriptors, reads
		/// both sources in one call, and copies row 0 into the fields.
		/// </summary>
		private bool GetProperties(ActionTypeENUM pUpdateAction, bool pIgnoreError = true)
		{
			UpdateAction = pUpdateAction;
			if(!(ActiveDatabase.IsTableReadable(TableName, ViewName)))
			{
				return false;
			}

			MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[2];
			WorkingDataTable = new DataTable[2];

			MySaveDataToDatabase[0].TableName = TableName;
			MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
			MySaveDataToDatabase[0].ViewForPermission = ViewName;

			MySaveDataToDatabase[1].TableName = ViewName;
			MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
			MySaveDataToDatabase[1].TableIsNotForUpdate = true;

			// On a read failure, the tools instance's error number, description and command are
			// copied into the database error list.
			if(!MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Update,
				MySaveDataToDatabase,
				WorkingDataTable,
				ActiveDatabase.DBCeConnection,
				ActiveDatabase.oCeTrans,
				ActiveDatabase.DBConnection,
				ActiveDatabase.oTrans,
				ActiveDatabase.CommandTimeout))
			{
				ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
				return false;
			}

			// Row 0 of this table is the row SetProperties edits and Update saves.
			DataTable_ = WorkingDataTable[0];

			// UpdateAction is always Update here, so an empty table returns false. When errors are
			// wanted, 51051 is logged with the current _ID, for example "OA_ParametersID = 0" on a
			// fresh instance.
			if((UpdateAction != ActionTypeENUM.ActionType_Insert) && (DataTable_.Rows.Count == 0))
			{
				if(!(pIgnoreError))
				{
					ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
				}
				return false;
			}

			if(DataTable_.Rows.Count > 0)
			{
				_ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
				_RegisterCurrenciesID					=	MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["RegisterCurrenciesID"].ToString());
				_RegisterCurrenciesID2					=	MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["RegisterCurrenciesID2"].ToString().Trim());
				_RegisterCostCentreID					=	MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostCentreID"].ToString().Trim());
				_RegisterCostUnitID						=	MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostUnitID"].ToString().Trim());
				MakeActionLog							=	MyORIS_Tools.GetBooleanValue(DataTable_.Rows[0]["MakeActionLog"].ToString().Trim());
				SetTransactionCreateAndLastUpdateDateTime =	MyORIS_Tools.GetBooleanValue(DataTable_.Rows[0]["SetTransactionCreateAndLastUpdateDateTime"].ToString().Trim());

				// WorkingDataTable[0] is the same table as DataTable_.
				_DatabaseType							=	MyORIS_Tools.GetIntValue(WorkingDataTable[0].Rows[0]["DatabaseType"].ToString());
				_DatabaseLanguage						=	MyORIS_Tools.GetIntValue(WorkingDataTable[0].Rows[0]["DatabaseLanguage"].ToString());
				// These columns come from the view's row 0, so the view must return a row whenever
				// the table does, or the indexing throws.
				_RegisterCurrency						=	WorkingDataTable[1].Rows[0]["Register currency"].ToString();
				_RegisterCurrency2						=	WorkingDataTable[1].Rows[0]["Register currency2"].ToString();
				_RegisterCostCentre						=	WorkingDataTable[1].Rows[0]["Cost centre"].ToString();
				_RegisterCurrencyName					=	WorkingDataTable[1].Rows[0]["Register currency name"].ToString();
				_RegisterCurrencyName2					=	WorkingDataTable[1].Rows[0]["Register currency name2"].ToString();

				// A cast of DBNull to byte[] would throw. A null image therefore leaves the
				// previous value in place, which is null on a fresh instance.
				if(!(DBNull.Value.Equals(WorkingDataTable[1].Rows[0]["Register currency image"])))
				{
					_RegisterCurrencyImage				=	(byte[])WorkingDataTable[1].Rows[0]["Register currency image"];
				}
				if(!(DBNull.Value.Equals(WorkingDataTable[1].Rows[0]["Register currency image2"])))
				{
					_RegisterCurrencyImage2				=	(byte[])WorkingDataTable[1].Rows[0]["Register currency image2"];
				}
				
				_Major									=	MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["Major"].ToString());
				_Minor									=	MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["Minor"].ToString());
				_Revision								=	MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["Revision"].ToString());
				_BuildNumber							=	MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["BuildNumber"].ToString());

				// The column may be absent. In that case the field keeps its default of 10, and
				// SetProperties skips writing it.
				if(MyORIS_Tools.CheckColumnExistanceInDataTable(DataTable_, "ComboButtonListItemsCount"))
				{
						ComboButtonListItemsCount			=	MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["ComboButtonListItemsCount"].ToString());
						if(ComboButtonListItemsCount < 10)
						{
							ComboButtonListItemsCount = 10;
						}
				}

				if(MyORIS_Tools.CheckColumnExistanceInDataTable(DataTable_, "ComboButtonListEnableItemCodeContecstSearch"))
				{
					ComboButtonListEnableItemCodeContecstSearch = MyORIS_Tools.GetBooleanValue(DataTable_.Rows[0]["ComboButtonListEnableItemCodeContecstSearch"].ToString());
				}

			}

			return true;
		}
		#endregion

		#region "DBClearLogAction"
		/// <summary>
		/// Uses the database passed in rather than ActiveDatabase, so it works without Get; _ID is
		/// 0 in that case. It returns true once the administrator check passes, and the command's
		/// own outcome is not inspected here.
		/// </summary>
		public bool ClearLog(DataBase pActiveDatabase)
		{
			if(!pActiveDatabase.UserIsAdministrator)
			{
				pActiveDatabase.ErrorAdd(51189, "", "<T>Clear existing system log.</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name,  "ClearLog", "MelroRo");
				return false;
			}

			// Deletes every row of the log table, with no filter.
			MyORIS_Tools.RunSQLCommand(	"DELETE [OA_Log]",
				pActiveDatabase.DBCeConnection,
				pActiveDatabase.DBConnection,
				pActiveDatabase.ConnectionTimeout,
				pActiveDatabase.MakeActionLog,
				pActiveDatabase.oCeTrans,
				pActiveDatabase.oTrans,
				pActiveDatabase.OA_UsersID,
				GetType().Name,
				"OA_Parameters",
				_ID,
				false); 

			return true;
		}
		/// <summary>
		/// Same pattern as ClearLog, but the statement nulls both timestamp columns on every
		/// transaction row.
		/// </summary>
		public bool ClearCreateAndLastUpdateDateTimeInTransactions(DataBase pActiveDatabase)
		{
			if(!pActiveDatabase.UserIsAdministrator)
			{
				pActiveDatabase.ErrorAdd(51189, "", "<T>Clear create and last update datetime in existing transactions.</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name,  "ClearLog", "MelroRo");
				return false;
			}

			MyORIS_Tools.RunSQLCommand(	"UPDATE [OA_Transactions] SET [CreateDate]=Null,[LastUpdateDate]=Null", 
				pActiveDatabase.DBCeConnection, 
				pActiveDatabase.DBConnection, 
				pActiveDatabase.ConnectionTimeout, 
				pActiveDatabase.MakeActionLog,
				pActiveDatabase.oCeTrans, 
				pActiveDatabase.oTrans, 
				pActiveDatabase.OA_UsersID, 
				GetType().Name, 
				"OA_Parameters", 
				_ID, 
				false); 

			return true;
		}
		#endregion
		
		#region "MySaveData"
		/// <summary>
		/// Order matters: the administrator check comes first, then fields are copied to the row,
		/// then permission, then validation, and only then the transaction.
		/// </summary>
		public bool Update()
		{
			if(!ActiveDatabase.UserIsAdministrator)
			{
				ActiveDatabase.ErrorAdd(51189, "", "<T>System parameters</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name,  "Update", "MelroRo");
				return false;
			}

			// Copies the fields into the row first, so the permission check, the validation and
			// the save all see the edited values.
			SetProperties();

			// Passed by ref, so the permission check can fill entry 0's WHERE string, which the
			// save call then uses.
			if(!(ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)))
			{
				return false;
			}

			if(!(CheckProperties(UpdateAction)))
			{
				return false;
			}

			// Any failure before this point returns without opening a transaction.
			MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, 
				ActiveDatabase.isDBCompactEdition, 
				ActiveDatabase.DBCeConnection, 
				ActiveDatabase.DBConnection, 
				ref ActiveDatabase.oCeTrans, 
				ref ActiveDatabase.oTrans, 
				ActiveDatabase.CommandTimeout);

			// _ID is passed by ref, so the save can change it.
			if(!(MyORIS_Tools.SaveOneToManyDataToDatabase(((int)UpdateAction), 
				ref _ID, 
				-1,
				"Code",
				MySaveDataToDatabase,
				WorkingDataTable,
				ActiveDatabase.DBCeConnection,
				ActiveDatabase.oCeTrans,
				ActiveDatabase.DBConnection,
				ActiveDatabase.oTrans,
				ActiveDatabase.CommandTimeout,
				ActiveDatabase.MakeActionLog,
				ActiveDatabase.OA_UsersID,
				GetType().Name)))
			{
				// Rolls back before logging, so the recorded error describes a state with nothing
				// committed.
				MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
				ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "DBUpdateAction", "MelroRo");
				return false;
			}
			
			MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

			// Rereads the ID from the saved row to keep _ID in step with it.
			_ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

			return true;
		}
		#endregion

		#region "SystemFunctions"
		/// <summary>
		/// Writes only the ID columns and flag columns. Version, database type and language, and
		/// the view-derived texts and images are not written back, so their setters change only the
		/// in-memory copy.
		/// </summary>
		private void SetProperties()
		{
			DataTable_.Rows[0]["RegisterCurrenciesID"]			=	_RegisterCurrenciesID;
			DataTable_.Rows[0]["RegisterCurrenciesID2"]			=	_RegisterCurrenciesID2;
			DataTable_.Rows[0]["OA_CostCentreID"]				=	_RegisterCostCentreID;
			DataTable_.Rows[0]["OA_CostUnitID"]					=	_RegisterCostUnitID;
			DataTable_.Rows[0]["MakeActionLog"]					=	MakeActionLog;
			DataTable_.Rows[0]["SetTransactionCreateAndLastUpdateDateTime"] = SetTransactionCreateAndLastUpdateDateTime;

			if(MyORIS_Tools.CheckColumnExistanceInDataTable(DataTable_, "ComboButtonListItemsCount"))
			{
				DataTable_.Rows[0]["ComboButtonListItemsCount"] = ComboButtonListItemsCount;
			}

			if(MyORIS_Tools.CheckColumnExistanceInDataTable(DataTable_, "ComboButtonListEnableItemCodeContecstSearch"))
			{
				DataTable_.Rows[0]["ComboButtonListEnableItemCodeContecstSearch"] = ComboButtonListEnableItemCodeContecstSearch;
			}
		}
		
		/// <summary>
		/// Fails at once if any error is already recorded on the database. Otherwise it rejects a
		/// list size below 10: 8 gives error 51218 and false, while 10 passes.
		/// </summary>
		private bool CheckProperties(ActionTypeENUM UpdateAction)
		{
			if(ActiveDatabase.IsError())
			{
				return false;
			}
			if(ComboButtonListItemsCount < 10)
			{
				ActiveDatabase.ErrorAdd(51218, "",  "ComboButtonListItemsCount must be more than 10", "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor");
				return false;
			}

			return true;
		}

		#endregion

		#region "Public properties"

		public int ID 
		{
			get {return _ID;}
		}
		public int DatabaseType
		{
			get	{return _DatabaseType;}
		}
		public int DatabaseLanguage
		{
			get {return _DatabaseLanguage;}
		}
		public int RegisterCurrenciesID
		{
			get {return _RegisterCurrenciesID;}
			set {_RegisterCurrenciesID = value;}
		}
		public int RegisterCurrenciesID2
		{
			get {return _RegisterCurrenciesID2;}
			set {_RegisterCurrenciesID2 = value;}
		}
		public int RegisterCostCentreID
		{
			get {return _RegisterCostCentreID;}
			set {_RegisterCostCentreID = value;}
		}
		public int RegisterCostUnitID
		{
			get {return _RegisterCostUnitID;}
			set {_RegisterCostUnitID = value;}
		}
		/// <summary>
		/// The setter changes only this field; Update does not save it.
		/// </summary>
		public string RegisterCurrency
		{
			get {return _RegisterCurrency;}
			set {_RegisterCurrency = value;}
		}
		public string RegisterCurrency2
		{
			get {return _RegisterCurrency2;}
			set {_RegisterCurrency2 = value;}
		}
		public string RegisterCostCentre
		{
			get {return _RegisterCostCentre;}
			set {_RegisterCostCentre = value;}
		}
		public string RegisterCurrencyName
		{
			get {return _RegisterCurrencyName;}
			set {_RegisterCurrencyName = value;}
		}
		public string RegisterCurrencyName2
		{
			get {return _RegisterCurrencyName2;}
			set {_RegisterCurrencyName2 = value;}
		}
		/// <summary>
		/// Read-only copy of the view image; stays null when the view column is DBNull.
		/// </summary>
		public byte[] RegisterCurrencyImage
		{
			get {return _RegisterCurrencyImage;}
		}
		public byte[] RegisterCurrencyImage2
		{
			get {return _RegisterCurrencyImage2;}
		}

		/// <summary>
		/// These pass-through properties read the database given to Get and need Get to have run
		/// first.
		/// </summary>
		public int OA_UsersID
		{
			get {return ActiveDatabase.OA_UsersID;}
		}
		public string UserName
		{
			get {return ActiveDatabase.OA_UserName;}
		}
		public bool UserIsAdministrator
		{
			get {return ActiveDatabase.UserIsAdministrator;}
		}
		public string DatabaseName
		{
			get {return ActiveDatabase.DatabaseName;}
		}
		public string DataBaseLanguage
		{
			get {return ActiveDatabase.DatabaseLanguage;}
		}
		public int LicenseManagerialAccounting
		{
			get {return ActiveDatabase.LicenseManagerialAccounting;}
		}
		public int LicenseBudgetAccounting
		{
			get {return ActiveDatabase.LicenseBudgetAccounting;}
		}
		public int LicenseManufacturing
		{
			get {return ActiveDatabase.LicenseManufacturing;}
		}
		public int LicenseProgramming
		{
			get {return ActiveDatabase.LicenseProgramming;}
		}
		public int LicenseCreateTablesAndViews
		{
			get {return ActiveDatabase.LicenseCreateTablesAndViews;}
		}
		public int LicenseType
		{
			// Exposed as int by casting the database's license type.
			get {return ((int)ActiveDatabase.LicenseType);}
		}
		public DateTime LicensePurchaseDate
		{
			get {return ActiveDatabase.HASPDate;}
		}

		#endregion
	}
}
