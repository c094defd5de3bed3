/*
 * Loads, creates, updates and deletes one manufacturing planning order record, and lists records
 * from a view, handing all SQL work to the DORVOTRO_Tools helper. The helper uses whichever
 * compact or server connection and transaction the DataBase object holds. A caller first binds a
 * DataBase through ListFillData, Get, GetByID, AddNew or Delete; each of these sets
 * ActiveDatabase, which the property setters and later queries read. Get and AddNew fill the
 * one-element MySaveDataToDatabase and WorkingDataTable arrays and the DataTable_ row. The caller
 * then edits the public fields, and Update copies them back into the row and saves it inside a
 * transaction. The list path keeps its own arrays and adapters, so a list and an edited record can
 * live in one instance.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using GalmeBex;

namespace OA_BusinessObject
{
	/// <summary>
	/// ComVisible exposes the class to COM clients, which need the public parameterless constructor
	/// below to create it.
	/// </summary>
	[ComVisible(true)]
	public class ManufacturingPlanningOrder : IDisposable
	{
		/// <summary>
		/// Runs every query, read and save in this class; it is released in Dispose.
		/// </summary>
		GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
		/// <summary>
		/// Holds the single record row loaded by GetProperties or PrepareNewProperties;
		/// SetProperties writes into Rows[0], so Update needs a row here.
		/// </summary>
		DataTable DataTable_ = new DataTable();
		DataTable DataTableForCheckProps = new DataTable();

		/// <summary>
		/// The view is used for listing and permission checks, the table for reading and saving one
		/// record, and the ID column for both.
		/// </summary>
		public string ViewName = "ViewOA_ManufacturingPlanningOrder";
		public string TableName = "OA_ManufacturingPlanningOrder";
		public string IDFieldName = "OA_ManufacturingPlanningOrderID";
		Tools MyTools = new Tools();
		Currency MyCurrency = new Currency();
		
		public ManufacturingPlanningOrder()
		{
			
		}

		#region IDisposable support

		// IDisposable
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases the helper objects only when disposing is true; called with false it releases
		/// nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				MyCurrency.Dispose();
				WorkingDataTableForList = null;
				WorkingDataTable = null;

				DataTableForCheckProps = null;
				DataTable_ = null;
				
				MyDORVOTRO_Tools.Dispose();
				MyTools.Dispose();
			}
		}

		#endregion

		/// <summary>
		/// Set by ListFillData, Get, GetByID, AddNew and Delete; the OrdererCode and
		/// OA_DebitorCreditorID setters and Update dereference it, so one of those calls must come
		/// first.
		/// </summary>
		private DataBase ActiveDatabase;

		/// <summary>
		/// Chosen by GetProperties, PrepareNewProperties and RealDelete. Update passes it to the
		/// permission check and, cast to int, to the save helper, so a record from Get is saved as
		/// an update and one from AddNew as an insert.
		/// </summary>
		public ActionTypeENUM UpdateAction;

		//Properties:

		private int _ID;
		public DateTime Date;
		public int DocumentNumber;
		private int _OA_DebitorCreditorID;
		private string _OrdererCode;
		private string _Orderer;
		public string Comment;
		
		/// <summary>
		/// The setter looks the debtor/creditor up by ID, so a caller cannot set an ID without its
		/// code and name. All three fields are reset first, so an ID with no matching row leaves 0
		/// and two empty strings.
		/// </summary>
		public int OA_DebitorCreditorID
		{
			get { return _OA_DebitorCreditorID; }
			set
			{
				_OA_DebitorCreditorID = 0;
				_OrdererCode = ""; _Orderer = "";
				DataTable DT = new DataTable();
				MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_DebitorCreditorID],[Code],[Name] FROM [OA_DebitorCreditor] WHERE [OA_DebitorCreditorID]=" + value, DT, ActiveDatabase.DBCeConnection , ActiveDatabase.DBConnection , ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
				if (DT.Rows.Count > 0)
				{
					_OA_DebitorCreditorID = value;
					_OrdererCode = DT.Rows[0]["Code"].ToString();
					_Orderer = DT.Rows[0]["Name"].ToString();
				}
			}
		}
		/// <summary>
		/// Same lookup keyed by Code. Single quotes are doubled, so A'B is sent as N'A''B', and
		/// null is treated as an empty code. On a match, the ID and name come from the row while
		/// the code is kept exactly as given.
		/// </summary>
		public string OrdererCode
		{
			get { return _OrdererCode; }
			set
			{
				_OA_DebitorCreditorID = 0;
				_OrdererCode = ""; _Orderer = "";
				DataTable DT = new DataTable();
				MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_DebitorCreditorID],[Code],[Name] FROM [OA_DebitorCreditor] WHERE [Code]=N'" + (value ?? "").Replace("'", "''") + "'", DT, ActiveDatabase.DBCeConnection , ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
				if (DT.Rows.Count > 0)
				{
					_OA_DebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(DT.Rows[0]["OA_DebitorCreditorID"].ToString());
					_OrdererCode = value;
					_Orderer = MyDORVOTRO_Tools.GetStringValue(DT.Rows[0]["Name"].ToString());
				}
				DT = null;
			}
		}
		/// <summary>
		/// Read-only; it changes only through the two setters above.
		/// </summary>
		public string Orderer
		{
			get { return _Orderer; }
		}

		//Read only properties

		public int PageCount
		{
			// Reads the paging result that the list read stored in the first struct. The array is
			// created by ListFillData, so that must run before this or RowCount is read.
			get { if (MySaveDataToDatabaseForList.Length > 0) return MySaveDataToDatabaseForList[0].PageCount; else return 0; }
		}

		public int RowCount
		{
			get { if (MySaveDataToDatabaseForList.Length > 0) return MySaveDataToDatabaseForList[0].RowCount; else return 0; }
		}
		

		//ListFillData-val kezdodo valtozok

		private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
		/// <summary>
		/// The list path's result tables and adapters. The adapters are passed by ref to
		/// ReadDataFromDatabase, so whatever the helper assigns to them survives into the next
		/// ListRefresh.
		/// </summary>
		private DataTable[] WorkingDataTableForList;
		private SqlDataAdapter DBSqlDataAdapter;
		private SqlCeDataAdapter DBCeSqlCeDataAdapter;
		private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
		private DataTable[] WorkingDataTable;
		/// <summary>
		/// Written by DB_BeginTransaction and passed unchanged to the matching commit or rollback,
		/// so each begin must be paired with one of those on the same instance.
		/// </summary>
		private bool IsExternalDBTransaction;

		/// <summary>
		/// Returns the table even when the read fails. In that case it holds whatever ListRefresh's
		/// fallback read produced rather than an exception.
		/// </summary>
		public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
		{
			DataTable DT = new DataTable();
			ListFillData(pActiveDataBase, ref DT, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
			return DT;
		}

		/// <summary>
		/// Builds one read description against the view, not the table. The WHERE_String set here
		/// is replaced in ListRefresh, which receives Filter_String separately.
		/// </summary>
		public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
		{
			ActiveDatabase = pActiveDataBase;

			MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
			WorkingDataTableForList = new DataTable[1];
			MySaveDataToDatabaseForList[0].TableName = ViewName;
			MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
			MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
			MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
			MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
			MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

			return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
		}

		/// <summary>
		/// Can be called again after ListFillData to re-filter or re-sort while keeping the top
		/// count and page number. If the table is not readable, WHERE 1=2 gives an empty result
		/// that still has the view's columns. Otherwise the permission helper merges the caller's
		/// filter with the view permission.
		/// </summary>
		public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
		{
			MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
			if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
			{
				MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
			}
			else
			{
				MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
			}
			// On failure the error is logged, then the view is read again with 1=2 and no ORDER
			// BY. This lets the caller still get the column layout, while the method returns
			// false.
			if (MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion) == false)
			{
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);

				//Try to return a structured but empty dataset:
				MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
				MySaveDataToDatabaseForList[0].ORDERBY_String = "";
				MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
				try
				{
					ListDataTable = WorkingDataTableForList[0];
				}
				catch
				{ }
				return false;
			}
			else
			{
				ListDataTable = WorkingDataTableForList[0];
			}
			return true;
		}

		/// <summary>
		/// Refreshes one row of an existing list table by ID. The ActiveDatabase and ViewName
		/// parameters hide the fields of the same name. The field IDFieldName, not the ID_FieldName
		/// parameter, is what gets passed.
		/// </summary>
		public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
		{
			MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
		}
		//ListFillData vegu.

		public int ID
		{
			get
			{
				return _ID;
			}
		}

		//Get, GetByID // Get metodus elejev
		public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
		{
			//Vissza ad egy elemet.
			_ID = pID;
			ActiveDatabase = pActiveDataBase;
			return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
		}

		/// <summary>
		/// Same as Get. Both load with ActionType_Update, so a following Update saves the row as an
		/// update.
		/// </summary>
		public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
		{
			//Vissza ad egy elemet.
			_ID = pID;
			ActiveDatabase = pActiveDataBase;
			return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
		}

		//Get, GetByID // Get metodus vege.

		private bool GetProperties(ActionTypeENUM pUpdateAction, bool pIgnoreError = true)
		{
			// UpdateAction must be set before ClearPublicVariables, because that method zeroes _ID
			// only for inserts. For update and delete, the ID the caller just stored must survive.
			UpdateAction = pUpdateAction;
			ClearPublicVariables();
			// An unreadable table returns false without logging an error.
			if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
			{	return false;	}

			MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
			WorkingDataTable = new DataTable[1];
			MySaveDataToDatabase[0].TableName = TableName;
			MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
			// The filter is built from the int _ID, so at most the one record with that key is
			// read.
			MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
			MySaveDataToDatabase[0].ViewForPermission = ViewName;
			
			if (MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
			{
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
				return false;
			}
			else
			{
				DataTable_ = WorkingDataTable[0];
			}

			// For update and delete, a missing row means failure. Error 51051 is logged only when
			// pIgnoreError is false, and it defaults to true.
			if ((UpdateAction != ActionTypeENUM.ActionType_Insert) && (DataTable_.Rows.Count == 0))
			{
				if (!pIgnoreError)
				{
					ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
				}
				return false;
			}

			if (DataTable_.Rows.Count > 0)
			{
				_ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
				// The date goes through its string form and DateTime.Parse, so it is read in the
				// current culture's format.
				Date = DateTime.Parse(DataTable_.Rows[0]["Date"].ToString());
				DocumentNumber = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["NumericDocumentNumber"].ToString());
				// Assigned through the property, not the field, so the setter's lookup also fills
				// OrdererCode and Orderer. If the referenced row is gone, all three end up 0 or
				// empty.
				OA_DebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_DebitorCreditorID"].ToString());
				// Trimmed on load, so trailing spaces stored in the column are not carried back on
				// the next save.
				Comment = DataTable_.Rows[0]["Comment"].ToString().Trim();
			}
			return true;
		}

		/// <summary>
		/// Binds the database and prepares a blank record with a proposed document number; nothing
		/// is written until Update.
		/// </summary>
		public bool AddNew(DataBase pActiveDataBase)
		{
			ActiveDatabase = pActiveDataBase;
			return PrepareNewProperties();
		}

		/// <summary>
		/// Date defaults to the server's time rather than the local clock. The ID is kept unless
		/// the action is an insert.
		/// </summary>
		private void ClearPublicVariables()
		{
			if (UpdateAction == ActionTypeENUM.ActionType_Insert)
			{
				_ID = 0;
			}
			Date = MyTools.GetServerDateTime(ActiveDatabase);
			_OrdererCode = ""; _Orderer = "";
			_OA_DebitorCreditorID = 0;
			DocumentNumber = 0;
			Comment = "";
		}

		private bool PrepareNewProperties()
		{
			// Insert must be set before ClearPublicVariables so _ID is zeroed, and the clear must
			// run before the number is drawn because it resets DocumentNumber to 0.
			UpdateAction = ActionTypeENUM.ActionType_Insert;
			ClearPublicVariables();
			DocumentNumber = GetNewNumericDocumentNumber(Date);

			MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
			WorkingDataTable = new DataTable[1];
			MySaveDataToDatabase[0].TableName = TableName;
			MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
			// Requests ID 0 instead of an existing key. It also uses mode 0 where GetProperties
			// uses 1, so DataTable_ gets the record table's layout for the new record.
			MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
			MySaveDataToDatabase[0].ViewForPermission = ViewName;
			
			if (MyDORVOTRO_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
			{
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
				return false;
			}
			else
			{
				DataTable_ = WorkingDataTable[0];
			}

			return true;
		}

		/// <summary>
		/// Takes the table-wide maximum plus one and does not use DocumentDate; a maximum of 41
		/// gives 42. Update repeats this query inside its transaction when asked to generate the
		/// number.
		/// </summary>
		public int GetNewNumericDocumentNumber(DateTime DocumentDate)
		{
			string SQLStr = "SELECT MAX(NumericDocumentNumber) FROM [OA_ManufacturingPlanningOrder] ";
			return MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(SQLStr, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString()) + 1;
		}

		/// <summary>
		/// Counts orders with the same number in the same calendar year. For a date in year Y the
		/// range is Y-1-1 inclusive to (Y+1)-1-1 exclusive. A positive exclude ID leaves the record
		/// itself out, so saving an unchanged number is not a clash; a new record passes 0.
		/// </summary>
		public bool AlreadyExistsNumericDocumentNumber(int ExcludeOA_ManufacturingPlanningOrderID, DateTime DocumentDate, int NumericDocumentNumber)
		{
			int DocumentDateYear = DocumentDate.Year;
			string SQLStr;
			if (ExcludeOA_ManufacturingPlanningOrderID > 0)
			{
				SQLStr = "SELECT COUNT(*) AS CNT FROM [OA_ManufacturingPlanningOrder] WHERE [NumericDocumentNumber]=" + NumericDocumentNumber.ToString() + " AND [Date]>=\'" + DocumentDateYear.ToString() + "-1-1' AND [Date]<'" + (DocumentDateYear + 1).ToString() + "-1-1' AND [OA_ManufacturingPlanningOrderID]<>" + ExcludeOA_ManufacturingPlanningOrderID.ToString();
			}
			else
			{
				SQLStr = "SELECT COUNT(*) AS CNT FROM [OA_ManufacturingPlanningOrder] WHERE [NumericDocumentNumber]=" + NumericDocumentNumber.ToString() + " AND [Date]>=\'" + DocumentDateYear.ToString() + "-1-1' AND [Date]<'" + (DocumentDateYear + 1).ToString() + "-1-1'";
			}
			int i = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(SQLStr, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
			if (i > 0)
			{ return true; }
			else
			{ return false; }
		}

		/// <summary>
		/// Only the ID is stored for the orderer, not the code or name. An ID of 0 is written as
		/// DBNull so the column is NULL rather than pointing at a missing row.
		/// </summary>
		private void SetProperties()
		{
			DataTable_.Rows[0]["Date"] = Date;
			DataTable_.Rows[0]["NumericDocumentNumber"] = DocumentNumber;
			if (_OA_DebitorCreditorID == 0)
			{
				DataTable_.Rows[0]["OA_DebitorCreditorID"] = DBNull.Value;
			}
			else
			{
				DataTable_.Rows[0]["OA_DebitorCreditorID"] = _OA_DebitorCreditorID;
			}
			DataTable_.Rows[0]["Comment"] = Comment;
		}
		
		/// <summary>
		/// Requires an earlier Get or AddNew, since it uses DataTable_ and MySaveDataToDatabase[0].
		/// The steps run in order: copy the fields into the row, check the permission (which fills
		/// PermissionWHERE_String by ref), validate, then open the transaction. A false from either
		/// check returns before any transaction is begun.
		/// </summary>
		public bool Update(bool GenerateNewDocumentNumber = false, bool RecalculateEquivalents = false)
		{
			SetProperties();
			if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false)
			{
				return false;
			}
			if (CheckProperties(UpdateAction, GenerateNewDocumentNumber) == false)
			{
				return false;
			}

			MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

			// The number is drawn inside the transaction, so the read of the current maximum and
			// the save happen together. CheckProperties skipped the uniqueness check of the old
			// number, which is replaced here.
			if (GenerateNewDocumentNumber == true)
			{
				DocumentNumber = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("SELECT MAX(NumericDocumentNumber) FROM [OA_ManufacturingPlanningOrder] ", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans)) + 1;
				DataTable_.Rows[0]["NumericDocumentNumber"] = DocumentNumber;
			}
			
			// Prices are recalculated only for an existing order. The UPDATE statements get the
			// open transaction objects and run before the header save.
			if (UpdateAction == ActionTypeENUM.ActionType_Update)
			{
				if (RecalculateEquivalents)
				{
					RecalculateManufacturingPlanningBOMPrices();
				}
			}

			// _ID is passed by ref. On failure the transaction is rolled back and the error is
			// logged with the record's ID prefixed to the description.
			bool ResultValue = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(((int)UpdateAction), ref _ID, -1, "Comment", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
			if (!ResultValue)
			{
				MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo", 0);
				return false;
			}

			MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

			// After commit the ID is taken from the saved row, so callers read the stored key
			// through ID.
			_ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
			return true;
		}

		/// <summary>
		/// Finds the distinct currencies of the BOM lines under plannings of this order. For each
		/// currency it loads the rates valid on the order's Date and rewrites the rate and
		/// equivalents on lines whose rate is not fixed (0 or NULL). For example, a rate of 2.5 and
		/// a PurchaseAmount of 100 give a PurchaseEquivalent of 250. A currency whose GetByID fails
		/// is skipped without an error. ID must already hold the order's key.
		/// </summary>
		public void RecalculateManufacturingPlanningBOMPrices()
		{
			DataTable DT = new DataTable();
			if (MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT DISTINCT [OA_CurrenciesID] FROM [OA_ManufacturingPlanning] RIGHT JOIN [OA_ManufacturingPlanningBOM] ON [OA_ManufacturingPlanning].[OA_ManufacturingPlanningID]=[OA_ManufacturingPlanningBOM].[OA_ManufacturingPlanningID] WHERE [OA_ManufacturingPlanning].[OA_ManufacturingPlanningOrderID]=" + ID.ToString(), DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans))
			{
				foreach (DataRow DR in DT.Rows)
				{
					if (MyCurrency.GetByID(MyDORVOTRO_Tools.GetIntValue(DR[0].ToString()), Date, ActiveDatabase, true))
					{
						MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_ManufacturingPlanningBOM] SET [PurchaseRate]=" + MyDORVOTRO_Tools.SQLNumber(MyCurrency.CurrencyRate.ToString()) + ",[PurchaseEquivalent]=[PurchaseAmount]*" + MyDORVOTRO_Tools.SQLNumber(MyCurrency.CurrencyRate.ToString()) + ",[PurchaseEquivalentWithoutVAT]=[PurchaseAmountWithoutVAT]*" + MyDORVOTRO_Tools.SQLNumber(MyCurrency.CurrencyRate.ToString()) + ",[PurchaseRate2]=" + MyDORVOTRO_Tools.SQLNumber(MyCurrency.CurrencyRate2.ToString()) + ",[PurchaseEquivalent2]=[PurchaseAmount]*" + MyDORVOTRO_Tools.SQLNumber(MyCurrency.CurrencyRate2.ToString()) + ",[PurchaseEquivalent2WithoutVAT]=[PurchaseAmountWithoutVAT]*" + MyDORVOTRO_Tools.SQLNumber(MyCurrency.CurrencyRate2.ToString()) + " WHERE [OA_ManufacturingPlanningID] IN (SELECT [OA_ManufacturingPlanningID] FROM [OA_ManufacturingPlanning] WHERE [OA_ManufacturingPlanningOrderID]=" + ID.ToString() + ") AND [OA_CurrenciesID]=" + DR["OA_CurrenciesID"].ToString() + " AND ([PurchaseRateIsFixed]=0 OR [PurchaseRateIsFixed] IS NULL) ", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, true, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0);
					}
				}
			}
			
			DT = null;
		}

		/// <summary>
		/// Loads the record first, so the permission check and the save helper have the row to
		/// delete, then hands over to RealDelete.
		/// </summary>
		public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
		{
			_ID = pID;
			ActiveDatabase = pActiveDataBase;
			if (GetProperties(ActionTypeENUM.ActionType_Delete, pIgnoreError) == false)
			{
				return false;
			}
			return RealDelete();
		}

		/// <summary>
		/// Checks permission and the manufacturing license before opening the transaction. A
		/// failure in either returns false with nothing begun.
		/// </summary>
		private bool RealDelete()
		{
			UpdateAction = ActionTypeENUM.ActionType_Delete;

			if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false)
			{
				return false;
			}

			// A license value of 0 blocks deletion just as CheckProperties blocks saving.
			if (ActiveDatabase.LicenseManufacturing == 0)
			{
				ActiveDatabase.ErrorAdd(51228, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
				return false;
			}

			MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
			
			bool ResultValue = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(((int)UpdateAction), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
			if (!ResultValue)
			{
				MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo", 0);
				return false;
			}

			MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

			return true;
		}

		/// <summary>
		/// Gives a prefix for error descriptions, e.g. OA_ManufacturingPlanningOrderID=15 followed
		/// by a newline.
		/// </summary>
		private string RecordVisualizer()
		{
			return IDFieldName + "=" + _ID.ToString() + "\n";
		}

		/// <summary>
		/// Refuses to continue if the database already holds an error, if the manufacturing license
		/// is 0, or if the number is taken in the same year. The year check is skipped when Update
		/// will draw a fresh number. The UpdateAction parameter hides the field and is not read.
		/// </summary>
		private bool CheckProperties(ActionTypeENUM UpdateAction, bool GenerateNewDocumentNumber)
		{
			if (ActiveDatabase.IsError()) return false;
			if (ActiveDatabase.LicenseManufacturing == 0)
			{	ActiveDatabase.ErrorAdd(51228, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
				return false;
			}
			if (!GenerateNewDocumentNumber && AlreadyExistsNumericDocumentNumber(ID, Date, DocumentNumber))
			{
				ActiveDatabase.ErrorAdd(51259, "", RecordVisualizer() + "<T>Document date</T> [<d>" + Date.ToString() + "</d>] <T>Document number</T> [" + DocumentNumber + "]", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "JaldaDor", 0);
				return false;
			}
			return true;
		}

	}
}
