/*
 * Loads, lists, inserts, updates and deletes records of OA_BankTransfersTaxDepartCodes, a table
 * with Code and Name, through a DORVOTRO_Tools helper and a caller-supplied DataBase. List reads
 * go through ListFillData, which must run before ListRefresh, PageCount or RowCount. A single
 * record is loaded by Get, GetByID or Delete, or prepared blank by AddNew. Each of these sets
 * UpdateAction and, on success, fills MySaveDataToDatabase and DataTable_, which Update and
 * RealDelete then reuse. Update copies the public Code and Name into the loaded row, checks
 * permissions, then saves inside a transaction that is rolled back on failure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using GalmeBex;
using System.Reflection;
using System.IO;

namespace OA_BusinessObject
{
	/// <summary>
	/// BankTransfersTaxDepartCodes class
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class BankTransfersTaxDepartCodes : IDisposable
	{
		/// <summary>
		/// One helper instance makes every read, save and transaction call for this object and is
		/// disposed with it.
		/// </summary>
		private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();

		/// <summary>
		/// Set by ListFillData, Get, GetByID, AddNew and Delete; ListRefresh, Update and RealDelete
		/// use whichever database was set last.
		/// </summary>
		private DataBase ActiveDatabase;

		/// <summary>
		/// Action of the current single-record load: Insert after AddNew, Update after Get or
		/// GetByID, Delete after Delete. Update passes it to the permission check and the save, so
		/// it decides whether Update inserts or updates.
		/// </summary>
		public ActionTypeENUM UpdateAction;

		/// <summary>
		/// Holds the single loaded record and is the same object as WorkingDataTable[0], so edits
		/// made through it are what the save writes.
		/// </summary>
		DataTable DataTable_ = new DataTable();
		DataTable DataTableForCheckProps = new DataTable();

		///DB members
        public string ViewName = "ViewOA_BankTransfersTaxDepartCodes";
        public string TableName = "OA_BankTransfersTaxDepartCodes";
        public string IDFieldName = "OA_BankTransfersTaxDepartCodesID";
		private int _ID;

		///Client members
        public string Code;
        public string Name;

        /// <summary>
        /// One-element query descriptor and result table for list reads; ListFillData creates both
        /// and ListRefresh reuses them.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Passed by ref to ReadDataFromDatabase for list reads and kept between refreshes.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        // Dublicated for ListRefresh() procedure, because CreditTransfer classes are Global and are used in ListRefresh
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;

		/// <summary>
		/// Set by DB_BeginTransaction and handed unchanged to the matching commit or rollback.
		/// </summary>
		private Boolean IsExternalDBTransaction = false;

		///Dispose
		///https://www.codeproject.com/Articles/29534/IDisposable-What-Your-Mother-Never-Told-You-About
		public void Dispose()
		{
			// Frees the tables and helper, then suppresses finalization as in the usual dispose
			// pattern.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				WorkingDataTableForList = null;
				WorkingDataTable = null;
				DataTable_ = null;
				DataTableForCheckProps = null;
				MyDORVOTRO_Tools.Dispose();
			}
		}

		/// <summary>
		/// Returns total page count.
		/// </summary>
        public int PageCount
		{
			get
			{
				// The array exists only after ListFillData, so read this after a list load; the
				// value comes from the first list descriptor.
				if (MySaveDataToDatabaseForList.Length > 0)
				{
					return MySaveDataToDatabaseForList[0].PageCount;
				}
				return 0;
			}
		}

		/// <summary>
		/// Returns total record count.
		/// </summary>
        public int RowCount
		{
			get
			{
				// Same source and precondition as PageCount.
				if (MySaveDataToDatabaseForList.Length > 0)
				{
					return MySaveDataToDatabaseForList[0].RowCount;
				}
				return 0;
			}
		}

		/// <summary>
		/// Get Data Table
		/// </summary>
		/// <param name="pActiveDataBase"></param>
		/// <param name="SELECT_TOP_RecordsCount">Set to 0 - ignore</param>
		/// <param name="Filter_String"></param>
		/// <param name="ORDER_By_String"></param>
		/// <param name="PageNumber">Set to 0 - ignore</param>
		/// <returns></returns>
		public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, String Filter_String = "", String SORT_String = "", int PageNumber = 0)
		{
			DataTable ListDataTable = new DataTable();
			// The Boolean result is dropped, so on failure the caller gets whatever table
			// ListRefresh could assign.
			ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
			return ListDataTable;
		}

		/// <summary>
		/// Fill Data Table
		/// </summary>
		/// <param name="DataTable_"></param>
		/// <returns>Returns true if successful</returns>
		public Boolean ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, String Filter_String = "", String SORT_String = "", int PageNumber = 0)
		{
			ActiveDatabase = pActiveDataBase;

			// A fresh descriptor is built on each call, and it reads from ViewName rather than
			// TableName.
			MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
			WorkingDataTableForList = new DataTable[1];

			MySaveDataToDatabaseForList[0].TableName = ViewName;
			MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;

			MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
			// ListRefresh overwrites WHERE_String, so the filter reaches the query through the
			// Filter_String passed on below.
			MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
			MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
			MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

			return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="DataTable_"></param>
		/// 
		/// 
		/// <returns></returns>
		public Boolean ListRefresh(ref DataTable ListDataTable, String Filter_String, String SORT_String)
		{
			// Relies on ActiveDatabase and the descriptor set by ListFillData, so it runs after
			// that call, for example to re-sort or re-filter the same list.
			MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

			//Checks
			if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
			{
				// A condition that is never true returns no rows but still gives the caller a
				// table with the view's columns.
				MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
			}
			else
			{
				//Apply permission
				MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
			}

			//Load all records
			if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
			{
				// After recording the error, the view is read again with no rows and no ordering
				// so the caller still gets an empty table with columns. The second read's result
				// is not checked, and false is returned either way.
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
				MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
				MySaveDataToDatabaseForList[0].ORDERBY_String = "";
				MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);

				try
				{
					ListDataTable = WorkingDataTableForList[0];
				}
				catch
				{
				}

				return false;
			}
			else
			{
				ListDataTable = WorkingDataTableForList[0];
				return true;
			}
		}

		/// <summary>
		/// Synchronize One Record.
		/// </summary>
		/// <param name="oDatabase"></param>
		/// <param name="DataTable_"></param>
		/// <param name="ViewName"></param>
		/// <param name="ID_FieldName"></param>
		/// <param name="ID_Values"></param>
		/// <returns></returns>
		public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, String ViewName, String ID_FieldName, int ID_Values)
		{
			// Refreshes the row with ID_Values in ListDataTable from the view passed as ViewName,
			// which hides the class field of that name. It uses the class IDFieldName as key
			// column and does not store the passed database.
			MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
		}

		/// <summary>
		/// Loads one record by ID with the Update action, so a following Update writes changes back
		/// to it; GetByID does exactly the same.
		/// </summary>
		public Boolean Get(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
		{
			_ID = pID;
			ActiveDatabase = pActiveDataBase;

			return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
		}

		public Boolean GetByID(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
		{
			_ID = pID;
			ActiveDatabase = pActiveDataBase;

			return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
		}

		///Private
        private Boolean GetProperties(ActionTypeENUM pUpdateAction, Boolean pIgnoreError = true)
        {
			Boolean UseID = true;
			// UpdateAction is set before clearing because ClearPublicVariables resets _ID only for
			// Insert, so with Update or Delete the caller's ID survives. For example, Get(42, db)
			// keeps _ID = 42 and builds WHERE OA_BankTransfersTaxDepartCodesID = 42.
			UpdateAction = pUpdateAction;

			///Clear
			ClearPublicVariables();

            ///Checks
			if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
			{
				// Returns false without recording an error, leaving Code and Name empty.
				return false;
			}

			MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
			WorkingDataTable = new DataTable[1];

			MySaveDataToDatabase[0].TableName = TableName;
			MySaveDataToDatabase[0].ID_FieldName = IDFieldName;

			if (UseID)
			{
				MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
			}
			else
			{
				MySaveDataToDatabase[0].WHERE_String = "WHERE [Code]=N'" + MyDORVOTRO_Tools.GetStringValue(Code).Replace("'", "''") + "'";
			}

			MySaveDataToDatabase[0].ViewForPermission = ViewName;

			if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
			{
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
				return false;
			}

			DataTable_ = WorkingDataTable[0];

			// An empty result is a failure here, and error 51051 is recorded only when the caller
			// asks not to ignore errors.
			if ((UpdateAction != ActionTypeENUM.ActionType_Insert) && (DataTable_.Rows.Count == 0))
			{
				if (!pIgnoreError)
				{
					ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
				}

				return false;
			}

			///Set public vars
			_ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
            // Values are trimmed, so Code and Name hold the stored text without surrounding
            // blanks; _ID is re-read from the row just above.
            Name = DataTable_.Rows[0]["Name"].ToString().Trim();
            Code = DataTable_.Rows[0]["Code"].ToString().Trim();

			return true;
        }

		public Boolean AddNew(DataBase pActiveDataBase)
		{
			ActiveDatabase = pActiveDataBase;
			// Prepares a blank record; the caller then sets Code and Name and calls Update to
			// store it.
			return PrepareNewProperties(true);
		}

		private void ClearPublicVariables()
		{
			///Clear
			if (UpdateAction == ActionTypeENUM.ActionType_Insert) //This is because this function is called by other functions
			{
				///DB members
				_ID = 0;
			}

			///Client members
            Code = "";
            Name = "";
		}

		private Boolean PrepareNewProperties(Boolean GetByID)
		{
			// ActionType_Insert marks an insert. It also makes ClearPublicVariables reset _ID to 0,
			// so a later Update cannot overwrite the record loaded earlier.
			UpdateAction = ActionTypeENUM.ActionType_Insert;

			///Clear
			ClearPublicVariables();

			MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
			WorkingDataTable = new DataTable[1];

			MySaveDataToDatabase[0].TableName = TableName;
			MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
			// Reads the table with ID 0 to get its columns for the new record. SetProperties later
			// writes into Rows[0], so this read must leave a row in the table for Update to
			// succeed.
			MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
			MySaveDataToDatabase[0].ViewForPermission = ViewName;

			if (!MyDORVOTRO_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
			{
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
				return false;
			}

			// DataTable_ and WorkingDataTable[0] now refer to one table, which is how
			// SetProperties' edits reach the save.
			DataTable_ = WorkingDataTable[0];

			return true;
		}

		private void SetProperties()
		{
			// Writes the public members into row 0 of the shared table, so a record must have been
			// loaded or prepared first.
			DataTable_.Rows[0]["Name"] = Name;
            DataTable_.Rows[0]["Code"] = Code;
		}

		public Boolean Update()
		{
			// Values are copied before the permission check, which is given DataTable_, so the
			// check judges the new values.
			SetProperties();

			//Check permissions
			if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
			{
				return false;
			}

			// CheckProperties fails when ActiveDatabase already holds any error, so an earlier
			// failure on the same database blocks this save.
			if (!CheckProperties(UpdateAction))
			{
				return false;
			}

			// The begin call records in IsExternalDBTransaction the state that the rollback and
			// commit below are handed.
			MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

			// _ID goes by ref, so the helper may change it; after commit, _ID is taken again from
			// the row's ID column.
			Boolean pSuccessfully = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Code", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

			if (!pSuccessfully)
			{
				MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
				// RecordVisualizer prefixes the ID and Code so the logged error names the record.
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "DBUpdateAction", "MelroRo", 0);
				return false;
			}

			MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

			///Set public vars
			_ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
                        
			return true;
		}

		/// <summary>
		/// Delete object from database. Pass ID.
		/// </summary>
		/// <param name="pID"></param>
		/// <param name="pActiveDataBase"></param>
		/// <param name="pIgnoreError"></param>
		/// <returns></returns>
        public Boolean Delete(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
			_ID = pID;
			ActiveDatabase = pActiveDataBase;

			// Loading with the Delete action keeps the given ID and fills DataTable_ and the
			// descriptor that RealDelete needs. It stops here if the record is missing or
			// unreadable.
			if (!GetProperties(ActionTypeENUM.ActionType_Delete, pIgnoreError))
			{
				return false;
			}

			return RealDelete();
        }

		///Private
        private Boolean RealDelete()
        {
			// Unlike Update, this runs no CheckProperties and writes no client members; it relies
			// on GetProperties having filled MySaveDataToDatabase and DataTable_.
			UpdateAction = ActionTypeENUM.ActionType_Delete;

			//Check permissions
			if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
			{
				return false;
			}

			MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

			Boolean pSuccessfully = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Code", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

			if (!pSuccessfully)
			{
				MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo", 0);
				return false;
			}

			MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

			return true;
        }

		private String RecordVisualizer()
		{
            // For example, _ID 7 and Code A1 give OA_BankTransfersTaxDepartCodesID=7 [A1] followed
            // by a newline.
            return IDFieldName + "=" + _ID.ToString() + " [" + Code + "]\n";
		}

		/// <summary>
		/// Check object Properties before Update
		/// </summary>
		/// <returns></returns>
		private Boolean CheckProperties(ActionTypeENUM UpdateAction)
		{
			// Only the database's error state is checked; Code and Name are not validated.
			if (ActiveDatabase.IsError())
			{
				return false;
			}

			return true;
		}

		public int ID
		{
			// Zero after AddNew until Update succeeds; otherwise the ID of the last loaded or
			// saved record.
			get { return _ID; }
		}
	}
}
