/*
 * Reads, lists, creates, saves and deletes rows of OA_SalaryAccruedFields, where each row's Name
 * is also the name of a column of OA_SalaryAccrueds. ListFillData stores the list query settings,
 * and ListRefresh runs them against the view. ListRefresh then adds a Type column holding the
 * matching column's data type, and ListSynchronizeOneRecord refreshes one listed row the same way.
 * Get, GetByID and AddNew load one record into DataTable_ and the public fields, and Update writes
 * the fields back inside a transaction. Delete also drops the named column and rebuilds the stored
 * view over OA_SalaryAccrueds, and the real view too outside the compact edition.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Runtime.InteropServices;
using OA_BusinessObject;


namespace OA_BusinessObject
{
	// **********************************
	// * This class is the structur for *
	// * the table:                     *
	// * OA_SalaryAccruedFields      *
	// **********************************
    [ComVisible(true)]
    public class SalaryAccruedFields : IDisposable
	{
		private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
		/// <summary>
		/// Set by every public entry point, and all later calls use its connections, open
		/// transactions, timeout and error list. Update, the list properties and ListRefresh
		/// therefore need a call that set it first.
		/// </summary>
		private DataBase ActiveDatabase;
		/// <summary>
		/// Holds the record table read by GetProperties or PrepareNewProperties. SetProperties
		/// writes into its row 0, and Update reads the saved key back from that row.
		/// </summary>
		private DataTable DataTable_ = new DataTable();
		private DataTable DataTableForCheckProps = new DataTable();
		/// <summary>
		/// Set by the last load to update, delete or insert, then passed to the permission check
		/// and the saver in Update.
		/// </summary>
		public GalmeBex.ActionTypeENUM UpdateAction;
		/// <summary>
		/// The record key. GetProperties and Update refill it from the row, so a delete by name
		/// learns it only after GetProperties has run.
		/// </summary>
		private int _ID;
		private string _Name;
		public string Declaration;
		public bool RepeatableField;
		public string ViewName = "ViewOA_SalaryAccruedFields";
		public string TableName = "OA_SalaryAccruedFields";
		public string IDFieldName = "OA_SalaryAccruedFieldsID";
		/// <summary>
		/// List query settings, allocated by ListFillData and reused by ListRefresh, PageCount and
		/// RowCount.
		/// </summary>
		private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
		private DataTable[] WorkingDataTableForList;
		private SqlDataAdapter DBSqlDataAdapter;
		private SqlCeDataAdapter DBCeSqlCeDataAdapter;
		/// <summary>
		/// Single-slot settings for the record read. The same array goes to the saver, together
		/// with the PermissionWHERE_String that IsActionEnable fills by reference.
		/// </summary>
		private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
		private DataTable[] WorkingDataTable;
		/// <summary>
		/// Filled by DB_BeginTransaction and handed back to the matching commit or rollback.
		/// </summary>
		private bool IsExternalDBTransaction;

        #region IDisposable Members
        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing branch does work. It drops the table references and disposes
        /// MyORIS_Tools, so later calls would reach a disposed helper.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
				WorkingDataTableForList=null;
				WorkingDataTable=null;
				DataTableForCheckProps = null;
				DataTable_ = null;
				MyORIS_Tools.Dispose();
			}
        }

        #endregion

		public string Name
		{
			get { return _Name;}
			// Removes every occurrence of Environment.NewLine, so a name entered on two lines is
			// stored joined. Setting null throws, because Replace is called on the value.
			set { _Name = value.Replace(Environment.NewLine,"");}
		}

		/// <summary>
		/// Takes the page count from the list settings, so it needs ListFillData to have allocated
		/// the array first. An empty array gives 0.
		/// </summary>
		public int PageCount{
			get {				
					if (MySaveDataToDatabaseForList.Length>0){
						return MySaveDataToDatabaseForList[0].PageCount;
					} else {
						return 0;
					}
				}
		}

		/// <summary>
		/// Uses the same source and the same precondition as PageCount, and gives the row count
		/// reported by the last list read.
		/// </summary>
		public int RowCount{
			get {				
					if (MySaveDataToDatabaseForList.Length>0){
						return MySaveDataToDatabaseForList[0].RowCount;
					} else {
						return 0;
					}
				}
		}


		//********************************************************
		// Get data as a DataTable (including permission control
		//********************************************************
		public DataTable GetDataTable(DataBase pActiveDataBase , int SELECT_TOP_RecordsCount=0, string Filter_String="", string SORT_String="", int PageNumber=0)
		{
			// Wraps ListFillData for callers that want a return value. A failed read is seen only
			// in ActiveDatabase's error list, and the table returned is then whatever ListRefresh
			// fell back to.
			DataTable ListDataTable = new DataTable();

			ListFillData(pActiveDataBase , ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);

			return ListDataTable;
		}

		//********************************************************
		// Get data as a DataTable (including permission control
		//******************************************************** 
		public bool ListFillData(DataBase pActiveDataBase , ref DataTable ListDataTable , int SELECT_TOP_RecordsCount=0, string Filter_String="", string SORT_String="", int PageNumber=0)
		{
			ActiveDatabase=pActiveDataBase;

			// Builds a one-slot query against the view rather than the table, holding the top
			// count, filter and page number. ListRefresh replaces WHERE_String with the
			// permission-filtered text, so the filter set here is kept only until that call.
			MySaveDataToDatabaseForList = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[1];
			WorkingDataTableForList = new DataTable[1];

			MySaveDataToDatabaseForList[0].TableName = ViewName;
			MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
			MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
			MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
			MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
			MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

			return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
		}

		//********************************************************
		// Get data as a DataTable (including permission control
		//******************************************************** 
		public bool ListRefresh(ref DataTable ListDataTable , string Filter_String , string SORT_String)
		{
			// Apart from the WHERE text, the sort order is the only setting ListRefresh changes
			// itself. A caller can therefore re-sort or re-filter without calling ListFillData
			// again.
			MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

			// Without read permission the filter becomes 1=2, which matches no row. The caller
			// then gets an empty table with the view's columns instead of an error.
			if (!ActiveDatabase.IsTableReadable(TableName , ViewName))
			{
				MySaveDataToDatabaseForList[0].WHERE_String="1=2";
			} else {
				// The caller's filter goes through GetViewPermission, and the result replaces
				// WHERE_String.
				MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName,Filter_String,-1);
			}

			if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList 
				, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans 
				, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout 
				, ActiveDatabase.MSSQLProductVersion))
			{
				// On failure the tool's error number, text and command are logged. A second read
				// with an always-false filter and no ordering then tries to hand back an empty
				// table of the right shape, and the method still returns false.
				ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber , "Can not get data!" , MyORIS_Tools.ErrorDescription
					, MyORIS_Tools.ErrorCommand , ErrorTypeENUM.ErrorType_Error
					, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location) 
					, GetType().Name, "ListRefresh" ,"JaldaDor", 0);

				MySaveDataToDatabaseForList[0].WHERE_String="1=2";
				MySaveDataToDatabaseForList[0].ORDERBY_String="";
				MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList 
					, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans 
					, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout 
					, ActiveDatabase.MSSQLProductVersion);

				// Any exception from this assignment is discarded, which leaves ListDataTable as
				// it was.
				try {
					ListDataTable = WorkingDataTableForList[0] ;
				}  catch{
				}

				return false;
			} else {
				ListDataTable = WorkingDataTableForList[0] ;
				
				// Type is added after the read, so it is not a database column. Each row's value
				// comes from the OA_SalaryAccrueds column named by that row's Name.
				ListDataTable.Columns.Add("Type", typeof(string));

				DatabaseTools MyDB = new DatabaseTools();
				// This local DataTable_ hides the field of the same name, so the record table held
				// by the object is not touched. It lists the columns of OA_SalaryAccrueds with
				// COLUMN_NAME and DATA_TYPE.
				DataTable DataTable_= MyDB.DBTableColumnNames("OA_SalaryAccrueds",ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
				if (DataTable_!=null){
					int i;
					foreach(System.Data.DataRow MyDataRow in ListDataTable.Rows)
					{
						// A row whose Name is Bonus gets the DATA_TYPE of the Bonus column. When
						// no column matches, FindInDataTable returns -1 and Type stays DBNull.
						i = MyORIS_Tools.FindInDataTable(DataTable_, "COLUMN_NAME",MyDataRow["Name"].ToString(),0,false);
						if (i!=-1){
							MyDataRow["Type"] = DataTable_.Rows[i]["DATA_TYPE"].ToString();
						}
					}
				}
				MyDB.Dispose();
				MyDB =null;
			}

			return true;
		}

		//********************************************************
		// Synchronize one record on the List (to this record) 
		//********************************************************
		public void ListSynchronizeOneRecord(DataBase ActiveDatabase , DataTable ListDataTable , string ViewName, string ID_FieldName, int ID_Values)
		{
			// Refreshes one row of an existing list from the view by key, then refills Type for
			// every row. ListDataTable must therefore already have the Type column that
			// ListRefresh adds. The ActiveDatabase parameter hides the field, and the field is
			// left unchanged.
			MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable , ViewName, IDFieldName,ID_Values
				, ActiveDatabase.DBCeConnection , ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans
				, ActiveDatabase.oTrans , ActiveDatabase.CommandTimeout);

			DatabaseTools MyDB = new DatabaseTools();
			DataTable DataTable_= MyDB.DBTableColumnNames("OA_SalaryAccrueds",ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
			if (DataTable_!=null){
				int i;
				foreach(System.Data.DataRow MyDataRow in ListDataTable.Rows)
				{
					i = MyORIS_Tools.FindInDataTable(DataTable_, "COLUMN_NAME",MyDataRow["Name"].ToString(),0,false);
					if (i!=-1){
						MyDataRow["Type"] = DataTable_.Rows[i]["DATA_TYPE"].ToString();
					}
				}
			}
			// The column list was created only for this refill, so it is disposed here.
			if (DataTable_!=null) DataTable_.Dispose();
			DataTable_=null;
		}

		/// <summary>
		/// Looks a record up by name. Name is set first, with newlines stripped, and GetProperties
		/// builds its WHERE text from it.
		/// </summary>
		public bool Get(string pName, DataBase pActiveDataBase, bool pIgnoreError=true)
		{

		    Name = pName;
			ActiveDatabase=pActiveDataBase;
			return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, false, pIgnoreError);
		}
		
		/// <summary>
		/// Both ID overloads set _ID and read with GetValueByID true. Name is cleared before the
		/// read and refilled from the row.
		/// </summary>
		public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
		{
            _ID = pID;
			ActiveDatabase=pActiveDataBase;
            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        /// <summary>
        /// Takes the same steps as Get(int).
        /// </summary>
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
		{
            _ID = pID;
			ActiveDatabase=pActiveDataBase;
            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

		/// <summary>
		/// Loads one record into DataTable_ and the fields. It returns false when the table is
		/// unreadable, when the read fails, or when no row matches outside insert mode.
		/// </summary>
		private bool GetProperties(GalmeBex.ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError=true)
		{

			UpdateAction = pUpdateAction;

			// Fields are cleared before the permission check, so a refused read still leaves them
			// cleared. The lookup key survives because ClearPublicVariables keeps _ID or Name,
			// depending on GetValueByID.
			ClearPublicVariables(GetValueByID);
			
			if (!ActiveDatabase.IsTableReadable(TableName , ViewName))
			{
				return false;
			}
			
			MySaveDataToDatabase = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[1];		 // number of tables
			WorkingDataTable = new DataTable[1]; // (number of tables)

			MySaveDataToDatabase[0].TableName = TableName;
			MySaveDataToDatabase[0].ID_FieldName = IDFieldName;

            if (GetValueByID)
			{
				// A read by ID yields, for example, WHERE OA_SalaryAccruedFieldsID = 12.
				MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID.ToString();
			}
			else
			{
                // A read by name quotes the text as a Unicode literal with single quotes doubled,
                // so O'Neil becomes N'O''Neil'.
                MySaveDataToDatabase[0].WHERE_String = "WHERE [Name]=N'" + MyORIS_Tools.GetStringValue(Name).Replace("'", "''") + "'";
			}

			MySaveDataToDatabase[0].ViewForPermission=ViewName;

			if (!MyORIS_Tools.ReadDataFromDatabase((int)GalmeBex.ActionTypeENUM.ActionType_Update, MySaveDataToDatabase, WorkingDataTable
				, ActiveDatabase.DBCeConnection , ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans
				, ActiveDatabase.CommandTimeout))
			{
				ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber , "Can not get data!" , MyORIS_Tools.ErrorDescription
					, MyORIS_Tools.ErrorCommand , ErrorTypeENUM.ErrorType_Error
					, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location) 
					, GetType().Name, "GetProperties" ,"JaldaDor", 0);
				return false;
			}
		
			DataTable_ = WorkingDataTable[0];

			// A missing row is an error only for update and delete loads. Error 51051 is logged
			// with the key used only when pIgnoreError is false, but false is returned either way.
			if (  (UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Insert) && (DataTable_.Rows.Count == 0) )
			{
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051, "", GetValueByID ? IDFieldName + " = " + _ID : "Name=" + MyORIS_Tools.GetStringValue(Name),
                        "", ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        GetType().Name, "GetProperties" ,"JaldaDor", 0);
                }
                return false;
			}


			if (DataTable_.Rows.Count>0)
			{
				// Values are read back trimmed. The key goes through GetIntValue and the flag
				// through GetBooleanValue, both from their text form.
				_ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
				Name = DataTable_.Rows[0]["Name"].ToString().Trim();
				Declaration = DataTable_.Rows[0]["Declaration"].ToString().Trim();
				RepeatableField = MyORIS_Tools.GetBooleanValue(DataTable_.Rows[0]["RepeatableField"].ToString().Trim());
			}

			return true;
		}

		/// <summary>
		/// Prepares an insert, so the next Update writes a new row.
		/// </summary>
		public bool AddNew(DataBase pActiveDataBase)
		{
			ActiveDatabase=pActiveDataBase;
			return PrepareNewProperties(true);
		}

		/// <summary>
		/// Keeps the lookup key and clears the other one. A read by ID clears Name and keeps _ID,
		/// and a read by name zeroes _ID and keeps Name. Declaration and RepeatableField are always
		/// reset.
		/// </summary>
		private void ClearPublicVariables(bool GetValueByID)
		{
			if (GetValueByID)
			{
                Name = "";
            }
            else
			{
                _ID = 0;
			}

			Declaration = "";
			RepeatableField = false;

		}
		
		//******************************************************
		// Get the property filds with default value from the database
		//******************************************************
		private bool PrepareNewProperties(bool GetByID)
		{
			// Insert mode is set first, so Update later passes it to the permission check and the
			// saver.
			UpdateAction = GalmeBex.ActionTypeENUM.ActionType_Insert;

			// Called with true from AddNew, so Name is cleared and _ID keeps its current value.
			ClearPublicVariables(GetByID);

			MySaveDataToDatabase = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[1];		 // number of tables
			WorkingDataTable = new DataTable[1]; // (number of tables)

			MySaveDataToDatabase[0].TableName = TableName;
			MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
			// Filters on ID 0 and reads with the insert action. SetProperties later writes into
			// row 0, so Update needs this table to contain a row.
			MySaveDataToDatabase[0].WHERE_String="WHERE " + IDFieldName + " = 0";
			
			MySaveDataToDatabase[0].ViewForPermission=ViewName;

			if (!MyORIS_Tools.ReadDataFromDatabase((int)GalmeBex.ActionTypeENUM.ActionType_Insert,MySaveDataToDatabase,WorkingDataTable
				,ActiveDatabase.DBCeConnection , ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection
						, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
			{
				ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber , "Can not get data!" , MyORIS_Tools.ErrorDescription
					, MyORIS_Tools.ErrorCommand , ErrorTypeENUM.ErrorType_Error
					, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location) 
					, GetType().Name, "PrepareNewProperties" ,"JaldaDor", 0);
				return false;
			}
			
			DataTable_ = WorkingDataTable[0];

			return true;
		}
		
		//********************************************
		// Set the property fields to the DataTable
		//********************************************
		private void SetProperties()
		{
			// Writes into row 0 only. The key column is left for the save, after which Update
			// reads it back.
			DataTable_.Rows[0]["Name"] = Name;
			DataTable_.Rows[0]["Declaration"] = Declaration;
			DataTable_.Rows[0]["RepeatableField"] = (RepeatableField);
		}
		
		//**************************************************
		// Update the DataTable_ rowset
		//**************************************************
		public bool Update()
		{
			// The fields go into the row before the permission check, which receives DataTable_
			// holding the new values.
			SetProperties();
			
			// IsActionEnable may fill PermissionWHERE_String of slot 0 by reference, and that slot
			// is then passed to the saver.
			if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName,ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
				return false;
			
			// CheckProperties fails only when ActiveDatabase already holds an error, so an earlier
			// failure blocks the write.
			if (!CheckProperties(UpdateAction))
				return false;

            // The transaction opens only after every check, so a refused update leaves no
            // transaction to close.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection
						, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

			// The save runs inside the transaction opened above. On failure it is rolled back, and
			// the error is logged with RecordVisualizer's line in front of the tool's description.
			bool Successful = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase ,WorkingDataTable
				, ActiveDatabase.DBCeConnection ,ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans
				, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

			if (!Successful) 
			{
				MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
				ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription , MyORIS_Tools.ErrorCommand
					, ErrorTypeENUM.ErrorType_Error
					, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location) 
					, GetType().Name, "DBUpdateAction" ,"MelroRo", 0);
				return false;
			}

			MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
			// The key is read back from the saved row after commit, so ID now gives the key of a
			// newly inserted record.
			_ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
			return true;
		}

		/// <summary>
		/// Deletes by name, and that name is also the OA_SalaryAccrueds column RealDelete drops.
		/// </summary>
		public bool Delete(string pCode, DataBase pActiveDataBase, bool pIgnoreError=true)
		{
			Name = pCode;
			ActiveDatabase=pActiveDataBase;

			if (!GetProperties(GalmeBex.ActionTypeENUM.ActionType_Delete, false, pIgnoreError))
				return false;

			return RealDelete();
		}

		public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError=true)
		{
			_ID = pID;			
			ActiveDatabase=pActiveDataBase;

			if (!GetProperties(GalmeBex.ActionTypeENUM.ActionType_Delete, true, pIgnoreError))
				return false;

			return RealDelete();
		}

		/// <summary>
		/// Deletes the record, its column and its view field, then rebuilds the view, all in one
		/// transaction. Any failing step sets Successful to false, and everything is rolled back at
		/// the end.
		/// </summary>
		private bool RealDelete()
		{
			UpdateAction = GalmeBex.ActionTypeENUM.ActionType_Delete;

			if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String,DataTable_))
				return false;

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection
						, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

			// The record row is removed first. Its result is kept in Successful, and later steps
			// only ever turn that to false. The dropped column is bracket-quoted with ] doubled,
			// so Net]Pay becomes [Net]]Pay].
			bool Successful = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase ,WorkingDataTable
				, ActiveDatabase.DBCeConnection ,ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans
				, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

			// delete SalaryAccrued column
			if (!MyORIS_Tools.RunSQLCommand("ALTER TABLE [OA_SalaryAccrueds] DROP COLUMN [" + Name.Replace("]", "]]") + "]"
				, ActiveDatabase.DBCeConnection , ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout
                , ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false))
			{
				Successful = false;
			}

            // delete OA_ViewFields.Field
            string MyViewsID ="";
            // Looks up the key of the ViewOA_SalaryAccrueds row in OA_Views. The same text is
            // spliced into the statements that follow.
            MyViewsID = MyORIS_Tools.GetValue("SELECT [OA_ViewsID] FROM [OA_Views] WHERE ViewName = 'ViewOA_SalaryAccrueds'",
				ActiveDatabase.DBCeConnection , ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // Removes the view field whose Field equals the deleted name, with quotes doubled as
            // in the name lookup.
            if (!MyORIS_Tools.RunSQLCommand("DELETE FROM [OA_ViewFields] WHERE Field = N'" + Name.Replace("'", "''") + "' AND OA_ViewsID = " + MyViewsID
                , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout
                , ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false))
            {
                Successful = false;
            }
            else
			{
				// because OA_SalaryAccruedFields.name is the column name, the view must be recreated
				string MyViewColumnsField = "";
                System.Data.DataTable ViewFieldsDataTable = new System.Data.DataTable();
				// Loads the remaining fields of that view, so ConstructSQLForView builds a SELECT
				// without the dropped column.
				if (!MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM [OA_ViewFields] WHERE [OA_ViewsID]=" + MyViewsID.ToString()
					,ViewFieldsDataTable,ActiveDatabase.DBCeConnection , ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout
					, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans))
				{
					Successful = false;
				}
				else
				{
					MyViewColumnsField = MyORIS_Tools.ConstructSQLForView("OA_SalaryAccrueds","OA_SalaryAccruedsID",ViewFieldsDataTable
						,ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout
						,ActiveDatabase.oCeTrans,ActiveDatabase.oTrans, "");
					// Stores the new SELECT as ViewDeclaration with its quotes doubled. The return
					// value of this call is not tested.
					MyORIS_Tools.RunSQLCommand("UPDATE [OA_Views] SET [ViewDeclaration] = '" + MyViewColumnsField.Replace("'", "''") + "' WHERE [OA_ViewsID]=" + MyViewsID.ToString()
						, ActiveDatabase.DBCeConnection , ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout
                        , ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);

                    // on non-CE databases the real VIEW is recreated as well
                    if (!ActiveDatabase.isDBCompactEdition)
					{
						// recreate the visual VIEW beacuse its not auto-update :(
						MyORIS_Tools.RunSQLCommand("IF EXISTS (SELECT TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS WHERE TABLE_NAME = 'ViewOA_SalaryAccrueds') DROP VIEW [ViewOA_SalaryAccrueds]"
								, ActiveDatabase.DBCeConnection , ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout
                            , ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
						// CREATE VIEW receives the same SELECT with newline characters removed,
						// after any existing view of that name was dropped.
						MyORIS_Tools.RunSQLCommand("CREATE VIEW [ViewOA_SalaryAccrueds] AS " + MyViewColumnsField.Replace("\n","")
								, ActiveDatabase.DBCeConnection , ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout
                            , ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
					}
				
					// The return values of the UPDATE, DROP and CREATE calls are ignored. A
					// failure among them is caught only through ErrorNumber being non-zero here.
					if (MyORIS_Tools.ErrorNumber!=0)
					{
						Successful = false;
					}
				}
				ViewFieldsDataTable=null;
			}


            // One rollback covers the record delete, the column drop and the view changes, because
            // all of them were run with ActiveDatabase's transaction objects.
            if (!Successful) 
			{
				MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
				ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription , MyORIS_Tools.ErrorCommand
					, ErrorTypeENUM.ErrorType_Error
					, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location) 
					, GetType().Name, "RealDelete" ,"MelroRo", 0);
				return false;
			}

			MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
			return true;
		}

		/// <summary>
		/// Read-only. It is set by the loads and refreshed after a successful Update.
		/// </summary>
		public int ID {
			get {return _ID;}
		}

		//***********************************************************************
		// * In the event of an error, it returns the following line of data     *
		//   * describing the record.																				  *
		//***********************************************************************
		private string RecordVisualizer()
		{
			// Produces, for example, OA_SalaryAccruedFieldsID=7 [Bonus] followed by a newline,
			// which is placed before the tool's error text.
			return IDFieldName + "=" + _ID.ToString() + " [" + Name + "]\n"  ;
		}
		
		//***********************************************************************
		//   * Checks the entered properties                        *
		//***********************************************************************
		private bool CheckProperties(GalmeBex.ActionTypeENUM UpdateAction)
		{
			// No field is checked. The only rule is that ActiveDatabase must not already report an
			// error.
			if (ActiveDatabase.IsError())
				return false;
			
			return true;
		}

	}
}
