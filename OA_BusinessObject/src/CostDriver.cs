using System;
using System.Reflection;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Runtime.InteropServices;
using System.IO;
using GalmeBex;

namespace OA_BusinessObject
{
	[ComVisible(true)]
	public class CostDriver : IDisposable
	{
		#region Private vars

		private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
		private DataTable DataTable_ = new DataTable();
		private DataBase ActiveDatabase;

		public ActionTypeENUM UpdateAction = new ActionTypeENUM();

		public DataTable CostDriverProductsView = new DataTable();
		public DataTable CostDriverProductsDataTable = new DataTable();
		private Item MyItem = new Item();

		private ItemTypeENUM _ItemType = new ItemTypeENUM();

		#endregion

		#region Implementation of IDisposable

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(Boolean disposing)
		{
			if (disposing)
			{
				if (CostDriverProductsView != null)
				{
					CostDriverProductsView.ColumnChanging -= OnColumnChanging;
					CostDriverProductsView.TableNewRow -= OnTableNewRow;
					CostDriverProductsView.RowDeleted -= OnRowDeleting;
				}
				WorkingDataTableForList = null;
				WorkingDataTable = null;
				this.DataTable_ = null;
				this.CostDriverProductsView = null;
				this.CostDriverProductsDataTable = null;
				this.MyDORVOTRO_Tools.Dispose();
				this.MyItem.Dispose();
			}
		}

		#endregion

		#region Public variables

		#region Name of classes' parameters
		public string ViewName = "ViewOA_CostDriver";
		public string TableName = "OA_CostDriver";
		public string IDFieldName = "OA_CostDriverID";
		#endregion

		public string Description;

		private int _ID = 0;
		private int _OA_ItemsID = 0;
		private string _Unit;
		private string _Code;
		private string _Name;

		#endregion

		#region Properties from database

		public int ID
		{
			get { return _ID; }
		}

		public string Code
		{
			get { return _Code; }
		}

		public string Name
		{
			get { return _Name; }
		}

		public int OA_ItemsID
		{
			get { return _OA_ItemsID; }
			set
			{
				_OA_ItemsID = 0;
				_Code = "";
				_Name = "";
				var DataTableItem = new DataTable();
				MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_Items].[Code],[OA_Items].[Name]" +
											" FROM [OA_Items] WHERE [OA_ItemsID]=" + value,
											DataTableItem,
											ActiveDatabase.DBCeConnection,
											ActiveDatabase.DBConnection,
											ActiveDatabase.ConnectionTimeout,
											ActiveDatabase.oCeTrans,
											ActiveDatabase.oTrans);
				if (DataTableItem.Rows.Count > 0)
				{
					_OA_ItemsID = value;
					_Code = DataTableItem.Rows[0]["Code"].ToString();
					_Name = DataTableItem.Rows[0]["Name"].ToString();
				}
				DataTableItem = null;
			}
		}

		#endregion

		#region Public properties and fuctions

		/// <summary>
		/// Retrieve PageCount parameter of selected list
		/// </summary>
		public Int32 PageCount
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
		/// Retrieve RowCount parameter of selected list
		/// </summary>
		public Int32 RowCount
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

		/// <summary>
		/// fill a DataTable with data, that needed for listing 
		/// </summary>
		/// <returns>it returns the appropriate DataTable</returns>
		public DataTable GetDataTable(DataBase pActiveDataBase,
			int SELECT_TOP_RecordsCount = 0,
			string Filter_String = "",
			string SORT_String = "",
			int PageNumber = 0)
		{
			var ListDataTable = new DataTable();
			ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber);
			return ListDataTable;
		}

		/// <summary>
		/// fill a DataTable with data, that needed for listing 
		/// </summary>
		/// <returns>it returns true on success, otherwise returns false</returns>
		public bool ListFillData(DataBase pActiveDataBase,
			ref DataTable ListDataTable,
			int SELECT_TOP_RecordsCount = 0,
			string Filter_String = "",
			string SORT_String = "",
			bool GetRelatedTableInfo = false,
			int PageNumber = 0)
		{
			ActiveDatabase = pActiveDataBase;

			if (GetRelatedTableInfo)
			{
				//refresh the list + refresh the adjacent masters
				MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
				WorkingDataTableForList = new DataTable[2];
			}
			else
			{
				//refresh the list 
				MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
				WorkingDataTableForList = new DataTable[1];
			}
			//view of list
			MySaveDataToDatabaseForList[0].TableName = ViewName;
			MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
			//"WHERE" is added
			MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
			MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
			MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

			if (GetRelatedTableInfo)
			{
				//tables that are related to the list's rows (for example user groups for user by list of users)
				// ATTENTION: It is a master-detail relation
				MySaveDataToDatabaseForList[1].TableName = "ViewOA_CostDriverProducts";
				MySaveDataToDatabaseForList[1].ID_FieldName = "OA_CostDriverProductsID";
				MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;
			}

			return ListRefresh(ref ListDataTable, Filter_String, SORT_String, GetRelatedTableInfo);
		}

		/// <summary>
		/// fill a DataTable with data, that needed for listing 
		/// </summary>
		/// <returns>it returns true on success, otherwise returns false</returns>
		public bool ListRefresh(ref DataTable ListDataTable,
			string Filter_String,
			string SORT_String,
			bool GetRelatedTableInfo = false)
		{
			//in this case: we need only part of data, that refreshed 
			MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;


			//check if the table's read doesn't have Owner type permissions
			if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
			{
				//if there is no reading permission in a table -> we get only one line
				// the "use" of operators are needed, because "WHERE" is the parameter in the next sentens (in other case an error ocures)
				MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
			}
			else
			{
				//determine relationship filter between user and data
				MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
			}
			if (GetRelatedTableInfo)
			{
				if (ActiveDatabase.isDBCompactEdition)
				{
					string viewDeclaration = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
					MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM (" + viewDeclaration + ") AS " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
				}
				else
				{
					MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
				}
				MySaveDataToDatabaseForList[1].ORDERBY_String = MyDORVOTRO_Tools.GlueORDERBY(IDFieldName);
			}

			//get data from database
			if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1,              //show all lines AND redefine the WHERE_STRING
										   MySaveDataToDatabaseForList,//DORVOTRO_Tools.SaveDataToDatabasestruct[] it has got structure type
										   WorkingDataTableForList, //DataTable it is full before using procedure
										   ActiveDatabase.DBCeConnection,
										   ref DBCeSqlCeDataAdapter,
										   ActiveDatabase.oCeTrans,
										   ActiveDatabase.DBConnection,
										   ref DBSqlDataAdapter,
										   ActiveDatabase.oTrans,
										   ActiveDatabase.CommandTimeout,
										   ActiveDatabase.MSSQLProductVersion))
			{
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber,
					   "Can not get data!",
					   MyDORVOTRO_Tools.ErrorDescription,
					   MyDORVOTRO_Tools.ErrorCommand,
					   ErrorTypeENUM.ErrorType_Error,
					   Path.GetFileName(Assembly.GetExecutingAssembly().Location),
					   GetType().Name,
					   "ListRefresh",
					   "JaldaDor",
					   0);
				//no record is selected

				MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
				MySaveDataToDatabaseForList[0].ORDERBY_String = "";

				MyDORVOTRO_Tools.ReadDataFromDatabase(-1,              //show all lines AND redefine the WHERE_STRING
										   MySaveDataToDatabaseForList,//DORVOTRO_Tools.SaveDataToDatabasestruct[] it has got structure type
										   WorkingDataTableForList, //DataTable it is full before using procedure
										   ActiveDatabase.DBCeConnection,
										   ref DBCeSqlCeDataAdapter,
										   ActiveDatabase.oCeTrans,
										   ActiveDatabase.DBConnection,
										   ref DBSqlDataAdapter,
										   ActiveDatabase.oTrans,
										   ActiveDatabase.CommandTimeout,
										   ActiveDatabase.MSSQLProductVersion);
				try
				{
					ListDataTable = WorkingDataTableForList[0];
				}
				catch { }
				return false;
			}

			ListDataTable = WorkingDataTableForList[0];

			if (GetRelatedTableInfo)
			{
				fillAdditionalFields(ref ListDataTable);

			}
			return true;
		}

		/// <summary>
		/// Set additional fields in ListDataSet and etc...
		/// </summary>
		private void fillAdditionalFields(ref DataTable ListDataTable)
		{
			ListDataSet = new DataSet();

			//give name to the data table
			WorkingDataTableForList[0].TableName = "CostDriver";
			WorkingDataTableForList[1].TableName = "CostDriverProducts";

			ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
			ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy());
		}

		public DataSet ListDataSet;

		private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;//having the info for a database SELECT actions
		private DataTable[] WorkingDataTableForList;

		private SqlDataAdapter DBSqlDataAdapter;
		private SqlCeDataAdapter DBCeSqlCeDataAdapter;

		public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
		{
			MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
		}

		/// <summary>
		/// Get data from database by ID
		/// </summary>
		public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
		{
			_ID = pID;
			ActiveDatabase = pActiveDataBase;
			return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
		}

		/// <summary>
		/// Get data from database by ID
		/// </summary>
		public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
		{
			_ID = pID;
			ActiveDatabase = pActiveDataBase;
			return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
		}

		private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;//having the info for a database SELECT action
		private DataTable[] WorkingDataTable;


		private bool GetProperties(ActionTypeENUM pUpdateAction, bool pIgnoreError = true)
		{
			UpdateAction = pUpdateAction;
			ClearPublicVariables();

			//check if the table's read doesn't have Owner type permissions
			if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
			{
				return false;
			}

			if (MySaveDataToDatabase == null)
			{
				//nedd three tables 
				MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[3];
				WorkingDataTable = new DataTable[3];
			}

			MySaveDataToDatabase[0].TableName = TableName;
			MySaveDataToDatabase[0].ID_FieldName = IDFieldName;

			//"WHERE" is added
			MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
			MySaveDataToDatabase[0].ViewForPermission = ViewName;

			MySaveDataToDatabase[1].TableName = "OA_CostDriverProducts";
			MySaveDataToDatabase[1].ID_FieldName = "OA_CostDriverProductsID";
			MySaveDataToDatabase[1].ORDERBY_String = "OA_CostDriverProductsID";
			//"WHERE" is added
			MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;


			//for control
			MySaveDataToDatabase[2].TableName = "ViewOA_CostDriverProducts";
			MySaveDataToDatabase[2].ID_FieldName = "OA_CostDriverProductsID";
			//"WHERE" is added
			MySaveDataToDatabase[2].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
			MySaveDataToDatabase[2].TableIsNotForUpdate = true;


			//get data from database
			if (!MyDORVOTRO_Tools.ReadDataFromDatabase(UpdateAction.GetHashCode(),  //0 or 1 or 2? doesn't matter
										   MySaveDataToDatabase,            //DORVOTRO_Tools.SaveDataToDatabasestruct[] it has got structure type
										   WorkingDataTable,                //DataTable it's complete before calling procedure
										   ActiveDatabase.DBCeConnection,
										   ActiveDatabase.oCeTrans,
										   ActiveDatabase.DBConnection,
										   ActiveDatabase.oTrans,
										   ActiveDatabase.CommandTimeout))
			{
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber,
					   "Can not get data!",
					   MyDORVOTRO_Tools.ErrorDescription,
					   MyDORVOTRO_Tools.ErrorCommand,
					   ErrorTypeENUM.ErrorType_Error,
					   Path.GetFileName(Assembly.GetExecutingAssembly().Location),
					   GetType().Name,
					   "GetProperties",
					   "JaldaDor",
					   0);

				return false;
			}

			DataTable_ = WorkingDataTable[0];
			CostDriverProductsDataTable = WorkingDataTable[1];
			CostDriverProductsView = WorkingDataTable[2];

			CostDriverProductsView.ColumnChanging += OnColumnChanging;
			CostDriverProductsView.TableNewRow += OnTableNewRow;
			CostDriverProductsView.RowDeleted += OnRowDeleting;

			//if update action is MODIFY or COPY and there is not needed record??????
			if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0 && _ID != 0)
			{
				if (!pIgnoreError)
				{
					//there is no needed record
					ActiveDatabase.ErrorAdd(51051,
						"",
						IDFieldName + " = " + _ID,
						"",
						ErrorTypeENUM.ErrorType_Error,
						Path.GetFileName(Assembly.GetExecutingAssembly().Location),
						GetType().Name,
						"GetProperties",
						"JaldaDor",
						0);
				}
				return false;
			}

			// public properies
			if (UpdateAction == ActionTypeENUM.ActionType_Update && DataTable_.Rows.Count > 0)
			{
				_ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());

				_OA_ItemsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_ItemsID"].ToString().Trim());

				Description = MyDORVOTRO_Tools.GetStringValue(DataTable_.Rows[0]["Description"].ToString());
			}


			return true;
		}

		/// <summary>
		/// Prepare a new record
		/// </summary>
		public bool AddNew(DataBase pActiveDataBase)
		{
			ActiveDatabase = pActiveDataBase;
			_ID = 0;
			return GetProperties(ActionTypeENUM.ActionType_Insert);
		}

		/// <summary>
		/// fill the default values 
		/// </summary>
		private void ClearPublicVariables()
		{
			_OA_ItemsID = 0;
			_Code = "";
			_Name = "";

			Description = "";
		}

		/// <summary>
		/// Fill a DataTable columns with values from public properties
		/// </summary>
		private void SetProperties()
		{
			if (_OA_ItemsID == 0)
			{
				DataTable_.Rows[0]["OA_ItemsID"] = DBNull.Value;
			}
			else
			{
				DataTable_.Rows[0]["OA_ItemsID"] = _OA_ItemsID;
			}

			DataTable_.Rows[0]["Description"] = Description;
		}

		/// <summary>
		/// Update or addnew a database record
		/// </summary>
		/// <returns>it returns true on success, otherwise returns false</returns>
		public bool Update(bool FillIDsInCostDriverProducts = false)
		{
			SetProperties();

			if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
			{
				//if the operation can not done because of the eroor, can not be saved
				return false;
			}

			if (!CheckProperties(UpdateAction))
			{
				//errors in values in public properties
				return false;
			}

			Fill_CostDriverProductsDataTable();

			//for using nested transactions (in this way it is not allowed nested multiple transactions)
			MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

			//store data in database
			bool ret = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(),  //0 or 1 or 2?
											  ref _ID,										   //MAIN Table ID 
											  -1,                                              //redefine the WHERE_STRING
											  "",                                              //If record is being deleted (not used here)
											  MySaveDataToDatabase,                            //DORVOTRO_Tools.SaveDataToDatabasestruct[] it has got structure type
											  WorkingDataTable,                                //DataTable it's complete before calling procedure
											  ActiveDatabase.DBCeConnection,
											  ActiveDatabase.oCeTrans,
											  ActiveDatabase.DBConnection,
											  ActiveDatabase.oTrans,
											  ActiveDatabase.CommandTimeout,
											  ActiveDatabase.MakeActionLog,
											  ActiveDatabase.OA_UsersID,
											  this.GetType().Name);
			if (!ret)
			{
				MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

				ActiveDatabase.ErrorAdd(
					MyDORVOTRO_Tools.ErrorNumber,
					"Error!",
					RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription,
					MyDORVOTRO_Tools.ErrorCommand,
					ErrorTypeENUM.ErrorType_Error,
					Path.GetFileName(Assembly.GetExecutingAssembly().Location),
					GetType().Name,
					"Update",
					"MelroRo",
					0);

				return false;
			}

			// commit transaction
			MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
			_ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

			//for IN NEW action the tables are not synchronized
			//ID are not the same (for new rows)
			if (FillIDsInCostDriverProducts)
			{
				DataTable dt = new DataTable();
				MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_CostDriverProductsID],[SequenceNumber] FROM [OA_CostDriverProducts] WHERE [" + IDFieldName + "]=" + _ID.ToString(),
												dt,
												ActiveDatabase.DBCeConnection,
												ActiveDatabase.DBConnection,
												ActiveDatabase.ConnectionTimeout,
												ActiveDatabase.oCeTrans,
												ActiveDatabase.oTrans);
				int Index_ = 0;
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					Index_ = MyDORVOTRO_Tools.FindInDataTable(CostDriverProductsView, "SequenceNumber", dt.Rows[i]["SequenceNumber"].ToString(), 0, false);
					if (Index_ != -1)
					{
						CostDriverProductsView.Rows[Index_]["OA_CostDriverProductsID"] = dt.Rows[i]["OA_CostDriverProductsID"];
					}

					Index_ = MyDORVOTRO_Tools.FindInDataTable(CostDriverProductsDataTable, "SequenceNumber", dt.Rows[i]["SequenceNumber"].ToString(), 0, false);
					if (Index_ != -1)
					{
						CostDriverProductsDataTable.Rows[Index_]["OA_CostDriverProductsID"] = dt.Rows[i]["OA_CostDriverProductsID"];
					}
				}

				CostDriverProductsView.AcceptChanges();
				dt = null;
			}
			return true;
		}



		#region Private functions of class

		/// <summary>
		/// Check for errors in values of public properties wich are needed to save  
		/// </summary>
		/// <returns>it returns true if no error found, otherwise returns false</returns>
		private bool CheckProperties(ActionTypeENUM UpdateAction)
		{
			// at the begining it is considered that there is no errors
			if (ActiveDatabase.IsError()) { return false; }

			if (ActiveDatabase.LicenseManufacturing == 0)
			{
				ActiveDatabase.ErrorAdd(51228,
										"",
										"You can not use this object.",
										"",
										ErrorTypeENUM.ErrorType_Error,
										Path.GetFileName(Assembly.GetExecutingAssembly().Location),
										GetType().Name,
										"ListRefresh",
										"JaldaDor",
										0);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Use for visualize a current record in case of error when record will be writen
		/// </summary>
		private string RecordVisualizer()
		{
			return IDFieldName + "=" + _ID.ToString() + "\n";
		}

		#endregion

		public DataTable GetDataTableCostDriverProducts()
		{
			return CostDriverProductsView;
		}

		/// <summary>
		/// Delete a requested record from database
		/// </summary>
		public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
		{
			_ID = pID;
			ActiveDatabase = pActiveDataBase;
			if (!GetProperties(ActionTypeENUM.ActionType_Delete, pIgnoreError))
			{
				return false;
			}

			return RealDelete();

		}

		private bool RealDelete()
		{
			UpdateAction = ActionTypeENUM.ActionType_Delete;


			if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
			{
				//if the operation can not done because of the eroor, can not be saved
				return false;
			}

			if (ActiveDatabase.LicenseManufacturing == 0)
			{
				ActiveDatabase.ErrorAdd(51228,
										"",
										"You can not use this object.",
										"",
										ErrorTypeENUM.ErrorType_Error,
										Path.GetFileName(Assembly.GetExecutingAssembly().Location),
										GetType().Name,
										"ListRefresh",
										"JaldaDor",
										0);
				return false;
			}

			// for using nested transactions (in this way it is not allowed nested multiple transactions)
			MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

			//store data in database
			bool ret = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(),    //0 or 1 or 2?
											  ref _ID,                                           //MAIN Table ID 
											  -1,                                                //redefine the WHERE_STRING
											  "Name",                                            //If record is being deleted (we need a human readable name of the reacord)
											  MySaveDataToDatabase,                              //DORVOTRO_Tools.SaveDataToDatabasestruct[] it has got structure type
											  WorkingDataTable,                                  //DataTable it's complete before calling procedure
											  ActiveDatabase.DBCeConnection,
											  ActiveDatabase.oCeTrans,
											  ActiveDatabase.DBConnection,
											  ActiveDatabase.oTrans,
											  ActiveDatabase.CommandTimeout,
											  ActiveDatabase.MakeActionLog,
											  ActiveDatabase.OA_UsersID,
											  this.GetType().Name);
			if (!ret)
			{
				MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

				ActiveDatabase.ErrorAdd(
					MyDORVOTRO_Tools.ErrorNumber,
					"Error!",
					RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription,
					MyDORVOTRO_Tools.ErrorCommand,
					ErrorTypeENUM.ErrorType_Error,
					Path.GetFileName(Assembly.GetExecutingAssembly().Location),
					GetType().Name,
					"RealDelete",
					"MelroRo",
					0);
				return false;
			}

			// commit transaction
			MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
			return true;
		}

		public void Fill_CostDriverProductsDataTable()
		{
			// 1) Remove deleted rows
			for (int i = CostDriverProductsDataTable.Rows.Count - 1; i >= 0; i--)
			{
				if (CostDriverProductsDataTable.Rows[i].RowState == DataRowState.Deleted) continue;
				// unsynchronized new rows can not be deleted - they are deleted (it is impossible to delete rows that are not exist - error will occur)
				if (MyDORVOTRO_Tools.GetIntValue(CostDriverProductsDataTable.Rows[i]["OA_CostDriverProductsID"].ToString()) == 0)
				{
					CostDriverProductsDataTable.Rows[i].Delete();
					continue;
				}

				// if there is no record in CostDriverProductsView, that removed and deleted in CostDriverProductsDataTable
				if (MyDORVOTRO_Tools.FindInDataTable(CostDriverProductsView, "OA_CostDriverProductsID", CostDriverProductsDataTable.Rows[i]["OA_CostDriverProductsID"].ToString(), 0, false) == -1)
				{
					CostDriverProductsDataTable.Rows[i].Delete();
				}
			}

			int Index_ = 0;
			bool IsNew = false;
			DataRow CurrentRow;
			for (int i = 0; i < CostDriverProductsView.Rows.Count; i++)
			{
				IsNew = false;
				Index_ = -1;
				if (MyDORVOTRO_Tools.GetIntValue(CostDriverProductsView.Rows[i]["OA_CostDriverProductsID"].ToString()) > 0)
				{
					Index_ = MyDORVOTRO_Tools.FindInDataTable(CostDriverProductsDataTable, "OA_CostDriverProductsID", CostDriverProductsView.Rows[i]["OA_CostDriverProductsID"].ToString(), 0, false);
				}

				if (Index_ == -1) { IsNew = true; }

				// more rows for a same OA_CostDriverProductsID are not possible
				// combination of the next thre rows ensures treatiment of last row of CostDriverProducts, that is deleted in CostDriverProductsView 
				if (IsNew)
				{
					CurrentRow = CostDriverProductsDataTable.NewRow();
				}
				else
				{
					CurrentRow = CostDriverProductsDataTable.Rows[Index_];
				}

				if (MyDORVOTRO_Tools.GetIntValue(CostDriverProductsView.Rows[i]["OA_ItemsID"].ToString()) == 0)
				{
					CurrentRow["OA_ItemsID"] = DBNull.Value;
				}
				else
				{
					CurrentRow["OA_ItemsID"] = CostDriverProductsView.Rows[i]["OA_ItemsID"];
				}

				if (MyDORVOTRO_Tools.GetIntValue(CostDriverProductsView.Rows[i]["OA_StockUnitsID"].ToString()) == 0)
				{
					CurrentRow["OA_StockUnitsID"] = DBNull.Value;
				}
				else
				{
					CurrentRow["OA_StockUnitsID"] = CostDriverProductsView.Rows[i]["OA_StockUnitsID"];
				}
				CurrentRow["Coefficient"] = CostDriverProductsView.Rows[i]["Coefficient"];

				CurrentRow["Quantity"] = CostDriverProductsView.Rows[i]["Quantity"];
				CurrentRow["SequenceNumber"] = CostDriverProductsView.Rows[i]["SequenceNumber"];
				if (IsNew)
				{
					CostDriverProductsDataTable.Rows.Add(CurrentRow);
				}

			}

		}

		private void OnColumnChanging(Object sender, DataColumnChangeEventArgs args)
		{
			if (SecondSetValue) return;

			try
			{
				switch (args.Column.ColumnName)
				{
					case "OA_ItemsID":
						if (!SetOA_ItemsID(args.ProposedValue.ToString(), args.Row))
						{
							args.ProposedValue = args.Row[args.Column.ColumnName];
							SecondSetValue = true;
						}
						break;
					case "OA_StockUnitsID":
						if (!SetOA_StockUnitsID(args.ProposedValue.ToString(), args.Row))
						{
							args.ProposedValue = args.Row[args.Column.ColumnName];
							SecondSetValue = true;
						}
						break;
				}
			}
			catch { }

			SecondSetValue = false;
		}

		private bool SetOA_ItemsID(string NewValue, DataRow CurrentRow)
		{
			SecondSetValue = true;

			if (NewValue != "" && NewValue != "0")
			{

				if (MyItem.GetByID(MyDORVOTRO_Tools.GetIntValue(NewValue), ActiveDatabase, true, 0))
				{
					CurrentRow["Code"] = MyItem.Code;
					CurrentRow["Product name"] = MyItem.Name;

					CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID;
					CurrentRow["Unit"] = MyItem.Unit;
					CurrentRow["Quantity"] = 1;
					CurrentRow["Coefficient"] = 1;
				}
			}
			else
			{
				CurrentRow["Code"] = "";
				CurrentRow["Product name"] = "";
				CurrentRow["OA_StockUnitsID"] = 0;
				CurrentRow["Unit"] = "";
				CurrentRow["Quantity"] = 0;
				CurrentRow["Coefficient"] = 0;
			}

			return true;
		}

		private bool SetOA_StockUnitsID(string NewValue, DataRow CurrentRow)
		{
			SecondSetValue = true;

			if (NewValue != "" && NewValue != "0")
			{
				CurrentRow["Unit"] = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits", "[OA_StockUnitsID]=" + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
			}
			else
			{
				CurrentRow["Unit"] = "";
			}

			return true;
		}

		private void OnTableNewRow(Object sender, DataTableNewRowEventArgs args)
		{
			int LeastSeqNum = 0;
			for (int i = 0; i < CostDriverProductsView.Rows.Count; i++)
			{
				if (MyDORVOTRO_Tools.GetIntValue(CostDriverProductsView.Rows[i]["SequenceNumber"].ToString()) > LeastSeqNum)
				{
					LeastSeqNum = MyDORVOTRO_Tools.GetIntValue(CostDriverProductsView.Rows[i]["SequenceNumber"].ToString());
				}
			}
			args.Row["SequenceNumber"] = LeastSeqNum + 1;
			args.Row["OA_CostDriverID"] = _ID;
		}


		private void OnRowDeleting(Object sender, DataRowChangeEventArgs args)
		{
		}


		private bool SecondSetValue = false;

		private bool IsExternalDBTransaction = false;

		#endregion

	}
}
