/*
 * Wraps records of one table that have an integer ID and a Name, using a DataBase object for
 * connections, transactions, permissions and error logging, and the ORIS_Tools helper for the
 * actual reads and writes. Lists go through ListFillData, which stores the query settings, and
 * then ListRefresh, which applies read permission and the license check and reads from the view
 * into WorkingDataTableForList. A single record is loaded by Get or GetByID, or started by AddNew,
 * into DataTable_ and the public Name field; Update then copies Name back and saves inside a
 * transaction. Delete loads the record itself before removing it. Failures are not thrown; they
 * are recorded with ActiveDatabase.ErrorAdd and reported as a false return.
 */
using System;
using System.Reflection;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using GalmeBex;

namespace OA_BusinessObject
{
	[ComVisibleAttribute(true)]
	public class DocumentTypes : IDisposable
	{
		/// <summary>
		/// Set by every public entry point (ListFillData, Get, GetByID, AddNew, Delete); Update and
		/// ListRefresh rely on it having been set by one of them first.
		/// </summary>
		private DataBase ActiveDatabase;
		private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
		/// <summary>
		/// Chosen by the last load: Update for Get and GetByID, Insert for AddNew, Delete for
		/// Delete. Update passes it on to the permission check and the save.
		/// </summary>
		public ActionTypeENUM UpdateAction;

		/// <summary>
		/// Holds the single record loaded by GetProperties or PrepareNewProperties; SetProperties
		/// writes into its first row and Update reads the ID back from that row.
		/// </summary>
		private DataTable DataTable_ = new DataTable();
		private DataTable DataTableForCheckProps = new DataTable();
		//Variable properties
		private int _ID;
		public string Name; //nvarchar(50)
		//Const fields
		public string ViewName = "ViewOA_DocumentTypes";
		public string TableName = "OA_DocumentTypes";
		public string IDFieldName = "OA_DocumentTypesID";

		//ListFillData
		private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
		/// <summary>
		/// One-element arrays kept for the list query, so PageCount, RowCount and ListRefresh can
		/// reuse the settings of the last ListFillData call.
		/// </summary>
		private DataTable[] WorkingDataTableForList = null;

		//ORIS_Tools.ReadDataFromDatabase
		private SqlDataAdapter DBSqlDataAdapter;
		private SqlCeDataAdapter DBCeSqlCeDataAdapter;

		//ORIS_Tools.GetProperties
		private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
		/// <summary>
		/// One-element arrays for the single-record read; Update and Delete pass the same arrays to
		/// the save, so they must come from an earlier load.
		/// </summary>
		private DataTable[] WorkingDataTable;

		//Update+Delete
		private bool IsExternalDBTransaction;

		/// <summary>
		/// Standard dispose pattern: Dispose(true) does the work, and SuppressFinalize skips
		/// finalization for this object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Only the managed cleanup runs, and only when disposing is true: the table references are
		/// dropped and the ORIS_Tools instance is disposed.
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

		/// <summary>
		/// Reports the page count stored by the last list read; it depends on ListFillData having
		/// created the settings array.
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

		/// <summary>
		/// Like PageCount, this reads the row count left in the list settings by the last
		/// ListFillData or ListRefresh.
		/// </summary>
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
		/// Convenience wrapper that builds a new table and fills it through ListFillData; on
		/// failure the error is logged and the table may be empty or replaced by the fallback read.
		/// </summary>
		public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0,
		                              string Filter_String = "", string SORT_String = "", int PageNumber = 0)
		{
			DataTable ListDataTable = new DataTable();
			ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount,
			             Filter_String, SORT_String, PageNumber);
			return ListDataTable;
		}

		/// <summary>
		/// Replaces the list settings with a fresh one-element array on each call, so earlier
		/// filter, paging and top-count values do not carry over; the sort string is set later by
		/// ListRefresh.
		/// </summary>
		public bool ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0,
		                         string Filter_String = "", string SORT_String = "", int PageNumber = 0)
		{
			ActiveDatabase = pActiveDatabase;
			MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
			WorkingDataTableForList = new DataTable[1];
			MySaveDataToDatabaseForList[0].TableName = ViewName;
			MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
			MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
			MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
			MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
			return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
		}

		/// <summary>
		/// Refreshes the list with the WHERE_String already stored in the settings; the
		/// Filter_String argument does not change the query here.
		/// </summary>
		public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
		{
			MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
			// If the table or view may not be read, the condition 1=2, which is never true, makes
			// the query return no rows instead of failing.
			if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
			{
				MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
			}
			else
			{
				MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName,
				                                                                               MySaveDataToDatabaseForList[0].
				                                                                               WHERE_String, -1);
			}
			// A LicenseManagerialAccounting value of 0 blocks the list: an error is logged and the
			// query is again forced to return no rows.
			if (ActiveDatabase.LicenseManagerialAccounting==0)
			{
				ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "",
				                        ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
				                        GetType().Name, "ListRefresh", "JaldaDor", 0);
				MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
			}
			// On failure the error is logged, the filter and sort are cleared, and the empty query
			// is run again so the caller can still receive a table object; any exception from that
			// copy is ignored and false is returned.
			if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
			                                      ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
			                                      ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans,
			                                      ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion) == false)
			{
				ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
				                        MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
				                        System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh",
				                        "JaldaDor", 0);
				MySaveDataToDatabaseForList[0].WHERE_String = "1=2"; //Clear..
				MySaveDataToDatabaseForList[0].ORDERBY_String = "";
				MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
				                                  ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter,
				                                  ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter,
				                                  ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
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
		/// Refreshes one row of an existing list table from the database by its ID, using the
		/// current connections and transactions of the given database.
		/// </summary>
		public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName,
		                                     string ID_FieldName, int ID_Values)
		{
			MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values,
			                                           ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
			                                           ActiveDatabase.oCeTrans, ActiveDatabase.oTrans,
			                                           ActiveDatabase.CommandTimeout);
		}

		public int ID
		{
			get { return _ID; }
		}

		/// <summary>
		/// Stores the ID and database, then loads the record with the Update action so that a later
		/// Update call saves changes to it.
		/// </summary>
		public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
		{
			_ID = pID;
			ActiveDatabase = pActiveDataBase;
			return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
		}
		
		/// <summary>
		/// Same steps as Get.
		/// </summary>
		public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
		{
			_ID = pID;
			ActiveDatabase = pActiveDataBase;
			return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
		}

		/// <summary>
		/// Returns false without logging when the table is not readable, and logs error 51051 for a
		/// missing row only when pIgnoreError is false.
		/// </summary>
		private bool GetProperties(ActionTypeENUM pUpdateAction, bool pIgnoreError = true)
		{
			UpdateAction = pUpdateAction;
			// ClearPublicVariables keeps _ID for every action except Insert, which matters because
			// the WHERE clause below is built from _ID.
			ClearPublicVariables();
			if (!ActiveDatabase.IsTableReadable(TableName,ViewName))
			{
				return false;
			}
			MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
			WorkingDataTable = new DataTable[1];
			MySaveDataToDatabase[0].TableName = TableName;
			MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
			// For example, with _ID = 42 the condition becomes "WHERE OA_DocumentTypesID = 42".
			MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
			MySaveDataToDatabase[0].ViewForPermission = ViewName;
			if (MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable,
			                                      ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection,
			                                      ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
			{
				ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
				                        MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
				                        System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties",
				                        "JaldaDor", 0);
				return false;
			}
			DataTable_ = WorkingDataTable[0];

			// An empty result counts as a missing record, except for Insert.
			if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
			{
				if (pIgnoreError == false)
				{
					ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error,
					                        System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name,
					                        "GetProperties", "JaldaDor", 0);
				}
				return false;
			}

			// The ID is taken back from the loaded row, and Name is trimmed of surrounding spaces.
			_ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
			Name = DataTable_.Rows[0]["Name"].ToString().Trim();
			return true;
		}

		public bool AddNew(DataBase pActiveDataBase)
		{
			ActiveDatabase = pActiveDataBase;
			return PrepareNewProperties(true);
		}

		/// <summary>
		/// For Insert the ID is reset to 0; for other actions it is kept because it identifies the
		/// record to load.
		/// </summary>
		private void ClearPublicVariables()
		{
			if (UpdateAction == ActionTypeENUM.ActionType_Insert)
			{
				_ID = 0;
			}
			Name = "";
		}

		/// <summary>
		/// Sets the Insert action and reads with ID 0, so DataTable_ receives the table layout for
		/// a new record; the GetAccountInfoByID argument is not read here.
		/// </summary>
		private bool PrepareNewProperties(Boolean GetAccountInfoByID)
		{
			UpdateAction = ActionTypeENUM.ActionType_Insert;
			ClearPublicVariables();
			MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
			WorkingDataTable = new DataTable[1];
			MySaveDataToDatabase[0].TableName = TableName;
			MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
			MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
			MySaveDataToDatabase[0].ViewForPermission = ViewName;
			if (MyORIS_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable,
			                                      ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection,
			                                      ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
			{
				ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
				                        MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
				                        System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name,
				                        "PrepareNewProperties", "JaldaDor", 0);
				return false;
			}
			DataTable_ = WorkingDataTable[0];
			return true;
		}

		/// <summary>
		/// Writes into the first row of DataTable_, so a record must have been loaded or prepared
		/// before Update is called.
		/// </summary>
		private void SetProperties()
		{
			DataTable_.Rows[0]["Name"] = Name;
		}

		/// <summary>
		/// Order matters: the values are copied into the row first so that the permission check
		/// sees them, then CheckProperties runs, and the transaction is opened only once both
		/// checks pass.
		/// </summary>
		public bool Update()
		{
			SetProperties();

			if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName,
			                                  ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false)
			{
				return false;
			}

			if (CheckProperties(UpdateAction) == false)
			{
				return false;
			}
			MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
			                                 ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans,
			                                 ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
			// The save receives _ID by reference. After commit, _ID is read again from the row so
			// that a new record reports the ID it received.
			bool Result = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase,
			                                                       WorkingDataTable, ActiveDatabase.DBCeConnection,
			                                                       ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection,
			                                                       ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
			                                                       ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
			// On failure the transaction is rolled back and the logged message starts with the
			// record's ID line from RecordVisualizer.
			if (!Result)
			{
				MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
				                                    ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
				ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!",
				                        RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
				                        ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
				                        GetType().Name, "Update", "MelroRo", 0);
				return false;
			}
			MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans,
			                                  ref ActiveDatabase.oTrans);
			_ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
			return true;
		}

		/// <summary>
		/// Produces a line such as "OA_DocumentTypesID=42" followed by a newline, used as a prefix
		/// for error text.
		/// </summary>
		private String RecordVisualizer()
		{
			return IDFieldName + "=" + _ID.ToString() + "\n";
		}

		/// <summary>
		/// The license check comes first, then the record is loaded with the Delete action, so a
		/// missing row or an unreadable table stops the delete before any permission check or
		/// transaction.
		/// </summary>
		public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
		{
			_ID = pID;
			ActiveDatabase = pActiveDataBase;

			if (ActiveDatabase.LicenseManagerialAccounting==0)
			{
				ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "",
				                        ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
				                        GetType().Name, "ListRefresh", "JaldaDor", 0);
				return false;
			}
			if (!GetProperties(ActionTypeENUM.ActionType_Delete, pIgnoreError))
			{
				return false;
			}

			UpdateAction = ActionTypeENUM.ActionType_Delete;
			// The permission check receives the loaded row and may fill PermissionWHERE_String,
			// which the save then uses.
			if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName,
			                                  ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false)
			{
				return false;
			}
			MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
			                                 ActiveDatabase.DBCeConnection,
			                                 ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans,
			                                 ActiveDatabase.CommandTimeout);
			// The same save routine as Update is used, with the Delete action deciding what it
			// does; failure rolls back and logs, success commits.
			bool Result = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase,
			                                                       WorkingDataTable, ActiveDatabase.DBCeConnection,
			                                                       ActiveDatabase.oCeTrans,
			                                                       ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
			                                                       ActiveDatabase.CommandTimeout,
			                                                       ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
			if (!Result)
			{
				MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
				                                    ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
				ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription,
				                        MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
				                        System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete",
				                        "MelroRo",
				                        0);
				return false;
			}
			MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans,
			                                  ref ActiveDatabase.oTrans);
			return true;
		}

		/// <summary>
		/// Called only from Update. It fails when the license value is 0, or when ActiveDatabase
		/// already holds an error, for example one raised by an earlier step.
		/// </summary>
		private bool CheckProperties(ActionTypeENUM UpdateAction)
		{
			if (ActiveDatabase.LicenseManagerialAccounting==0)
			{
				ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "",
				                        ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
				                        GetType().Name, "ListRefresh", "JaldaDor", 0);
				return false;
			}
			if (ActiveDatabase.IsError())
			{
				return false;
			}
			return true;
		}
	}
}
