using System;
using System.Windows;
using GalmeBex;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using OA_BusinessObject;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;

namespace OA_BusinessObject
{
        /// <summary>
        /// Класс для реализации основных методов сущности в DORVOTRO
        /// </summary>
	[ComVisible(true)]
	public class Vehicles : IDisposable
	{
		private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();

		public string ViewName = "ViewOA_Vehicles";
		private DataTable DataTable_ = new DataTable();
		public string TableName = "OA_Vehicles";
		public string IDFieldName = "OA_VehiclesID";
		private DataTable DataTableForCheckProps = new DataTable();
        private DataBase ActiveDatabase;
        public GalmeBex.ActionTypeENUM UpdateAction;

		private int _ID;		
		private string _Number;		
		public string Mark;		
		private string _Trailer;		
        public string Comment;

		private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
		private DataTable[] WorkingDataTableForList;
		private SqlDataAdapter DBSqlDataAdapter;
		private SqlCeDataAdapter DBCeSqlCeDataAdapter;
		private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
		private DataTable[] WorkingDataTable;
		private bool IsExternalDBTransaction;

        #region  IDisposable Members

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Only the references are released. The shared DataBase object is not disposed,
			// because it belongs to the caller.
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

		#region  Public properties 

		public string Number
		{
			get { return _Number; }
			set { _Number = value.Replace(Environment.NewLine, ""); }
		}
		public string Trailer
		{
			get { return _Trailer; }
			set { _Trailer = value.Replace(Environment.NewLine, ""); }
		}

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

		#endregion

        /// <summary>
        /// Получение таблицы записей, отвечающих условиям
        /// </summary>
        /// <param name="pActiveDataBase">Текущее подключение к базе данных</param>
        /// <param name="SELECT_TOP_RecordsCount">Количество получаемых записей</param>
        /// <param name="Filter_String">Условие отбора</param>
        /// <param name="SORT_String">Сортировка</param>
        /// <param name="PageNumber">Номер страницы отображения</param>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable ResultDataTable = new DataTable();

            ListFillData(pActiveDataBase, ref ResultDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);

            return ResultDataTable;
        }

        /// <summary>
        /// Заполнение данными таблицы записей (начнется сначала, независимо от предыдущих действий)
        /// </summary>
        /// <param name="pActiveDataBase">Текущее подключение к базе данных</param>
        /// <param name="ListDataTable">Переменная для возвращения результирующего набора данных</param>
        /// <param name="SELECT_TOP_RecordsCount">Количество записей ограниченное условием TOP</param>
        /// <param name="Filter_String">Условия фильтра данных</param>
        /// <param name="SORT_String">Сортировка данных</param>
        /// <param name="PageNumber">Номер страницы отображения</param>
        public bool ListFillData(DataBase pActiveDataBase, ref System.Data.DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;

            // The list structures are rebuilt here on every call, so each call starts from scratch
            // and drops any filter, sort or page settings kept from earlier calls.
            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        /// <summary>
        /// Подготовка списка (обновление данных) согласно сформированной структуре
        /// </summary>
        /// <param name="ListDataTable">Переменная для возвращения результирующего набора данных</param>
        /// <param name="Filter_String">Условия фильтра данных</param>
        /// <param name="SORT_String">Сортировка данных</param>
        public bool ListRefresh(ref System.Data.DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            // The sort is stored before the permission check so that both the normal read and the
            // empty read below use the same structure.
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
		
			if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
			{
				// The condition 1=2 matches no row, so a user without read access still gets a
				// table with the view's columns but no records, and not a null table.
				MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
			}
			else
			{
				// The caller's filter is passed through GetViewPermission, so any permission
				// condition is combined with it before the query runs.
				MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
			}


			if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
			{
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");

				// After a failed read, the query is run again with a filter that matches nothing
				// and with no sort, so the caller can still get an empty table with the view's
				// columns. The result of this second read is not checked.
				MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
				MySaveDataToDatabaseForList[0].ORDERBY_String = "";
				MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);

				// If the second read also fails, the slot may hold no table. The assignment is
				// then skipped, ListDataTable keeps the value the caller passed in, and the method
				// returns false in either case.
				try
				{
					ListDataTable = WorkingDataTableForList[0];
				}
				catch
				{}

				return false;
			}

			ListDataTable = WorkingDataTableForList[0];

			return true;
		}

        /// <summary>
        /// Синхронизация одной записи данных, находящихся в таблице записей
        /// </summary>
        /// <param name="ActiveDatabase">Текущее подключение к базе данных</param>
        /// <param name="ListDataTable">Таблица записей, в которой синхронизируется запись</param>
        /// <param name="ViewName">Имя представления, в котором ожидается изменение записи</param>
        /// <param name="ID_FieldName">Название первичного ключа в представлении</param>
        /// <param name="ID_Values">Значение первичного ключа (номер записи)</param>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, System.Data.DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
			// The IDFieldName field of this class is passed here, not the ID_FieldName parameter,
			// so the key column is always OA_VehiclesID whatever the caller supplies.
			MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

		#region  Main procedures 

        /// <summary>
        /// Получение свойств для сущности по номеру автомобиля
        /// </summary>
        /// <param name="pNumber">Номер автомобиля</param>
        /// <param name="pActiveDataBase">Текущее подключение к базе данных</param>
        /// <param name="pIgnoreError">Игнорировать ошибку, если записи не существует</param>
		public bool Get(string pNumber, DataBase pActiveDataBase, bool pIgnoreError = true)
		{
			// The Number setter strips line breaks, so the lookup uses the plate number without
			// line breaks, not the raw argument.
			Number = pNumber;

			ActiveDatabase = pActiveDataBase;

			return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, false, pIgnoreError);
		}

        /// <summary>
        /// Получение свойств для сущности по ID
        /// </summary>
        /// <param name="pID">Идентификатор сущности</param>
        /// <param name="pActiveDataBase">Текущее подключение к базе данных</param>
        /// <param name="pIgnoreError">Игнорировать ошибку, если записи не существует</param>
		public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
		{
			_ID = pID;

			ActiveDatabase = pActiveDataBase;

			return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, true, pIgnoreError);
		}
        
        /// <summary>
        /// Поиск автомобиля по ID
        /// </summary>
        /// <param name="pID">Идентификатор автомобиля</param>
        /// <param name="pActiveDataBase">Текущее подключение к базе данных</param>
        /// <param name="pIgnoreError">Игнорировать ошибку, если записи не существует</param>
		public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
		{
			_ID = pID;
			
			ActiveDatabase = pActiveDataBase;

			return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, true, pIgnoreError);
		}

		
		/// <summary>
        /// Получение данных по автомобилю из базы; если getValueByID = 1, по id, иначе по Number
        /// </summary>
        /// <param name="pUpdateAction">Тип действия с данными</param>
        /// <param name="GetValueByID">Флаг, указывающий о необходимости найти данные по ID</param>
        /// <param name="pIgnoreError">Игнорировать ошибку, если записи не существует</param>
        private bool GetProperties(GalmeBex.ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
		{
			UpdateAction = pUpdateAction;
	
			// Only the key that is not being searched on is cleared. _ID or Number must keep the
			// value the caller just set, because the WHERE clause below is built from it.
			ClearPublicVariables(GetValueByID);

			if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
			{
				return false;
			}

			MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
			WorkingDataTable = new DataTable[1];

			MySaveDataToDatabase[0].TableName = TableName;
			MySaveDataToDatabase[0].ID_FieldName = IDFieldName;

			if (GetValueByID)
			{
				// _ID is an int, so it can be joined into the SQL text directly.
				MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;//Not process
			}
			else
			{
				// Single quotes are doubled so that a plate number such as O'1 stays inside the
				// N'...' literal. The N prefix keeps non-ASCII plate numbers as Unicode.
				MySaveDataToDatabase[0].WHERE_String = "WHERE [Number]=N'" + Number.Replace("'", "''") + "'";//Not process
			}
			MySaveDataToDatabase[0].ViewForPermission = ViewName;

			if (!MyDORVOTRO_Tools.ReadDataFromDatabase((int)GalmeBex.ActionTypeENUM.ActionType_Update, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
			{
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
				return false;
			}

			DataTable_ = WorkingDataTable[0];

			// A missing row counts as a failure for every action except Create. For a lookup by
			// Number, the error text shows the ID as 0, because ClearPublicVariables has reset it.
			if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)//Записи по этому условию не найдены
			{
				if (!pIgnoreError)
				{
					// 51051 is the error number this code uses for a record that was not found. It
					// is logged only when the caller asks for the error, through pIgnoreError =
					// false.
					ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
				}
				return false;
			}
			// If more than one row matches, only the first row is used to fill the properties.
			if (DataTable_.Rows.Count > 0)
			{
				// The ID is read back from the row so that a lookup by Number also sets _ID for a
				// later Update or Delete.
				_ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
				Number = DataTable_.Rows[0]["Number"].ToString().Trim();
				Mark = DataTable_.Rows[0]["Mark"].ToString().Trim();
				Trailer = DataTable_.Rows[0]["Trailer"].ToString().Trim();
				Comment = DataTable_.Rows[0]["Comment"].ToString().Trim();
			}
			
			return true;
		}
		#endregion

		#region  New procedures 

        /// <summary>
        /// Подготовка для заведения новой сущности
        /// </summary>
        /// <param name="pActiveDataBase">Текущее подключение к базе данных</param>
		public bool AddNew(DataBase pActiveDataBase)
		{
			ActiveDatabase = pActiveDataBase;
			
			return PrepareNewProperties(true);
		}
		#endregion

        /// <summary>
        /// Метод устанавливает значения всех полей свойств по умолчанию
        /// </summary>
        /// <param name="GetValueByID">Если 1 - обнуляются по полям, выбирающим по ID, Иначе - по Number</param>
		private void ClearPublicVariables(bool GetValueByID)
		{
            // When looking up by ID, Number is cleared; when looking up by Number, _ID is cleared.
            // The other key is then filled from the row that is read.
            if (GetValueByID)
			{
				Number = "";
			}
			else
			{
				_ID = 0;
			}

			Mark = "";
			Trailer = "";
			Comment = "";
		}

        /// <summary>
        /// Подготовка новой записи
        /// </summary>
        /// <param name="GetAccountInfoByID">Если 1 - обнуляются по полям, выбирающим по ID, Иначе - по Number</param>
		private bool PrepareNewProperties(bool GetAccountInfoByID)
		{
			UpdateAction = GalmeBex.ActionTypeENUM.ActionType_Insert;

			ClearPublicVariables(GetAccountInfoByID);

			MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
			WorkingDataTable = new DataTable[1];

			MySaveDataToDatabase[0].TableName = TableName;
			MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
			// This reads with a zero key, which returns the table structure for a new record. The
			// Create action passed to the read is what allows a new row to be written. ID is 0
			// until Update succeeds.
			MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";//Not process
			MySaveDataToDatabase[0].ViewForPermission = ViewName;

			if (!MyDORVOTRO_Tools.ReadDataFromDatabase((int)GalmeBex.ActionTypeENUM.ActionType_Insert, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
			{
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor");
				return false;
			}

			DataTable_ = WorkingDataTable[0];

			return true;
		}

        /// <summary>
        /// Перенос свойств автомобиля в строку данных
        /// </summary>
		private void SetProperties()
		{
			// This writes into row 0, so Update needs a prior call to Get, GetByID or AddNew.
			// Those calls load DataTable_ and the save structure that Update uses.
			DataTable_.Rows[0]["Number"] = Number;
			DataTable_.Rows[0]["Mark"] = Mark;
			DataTable_.Rows[0]["Trailer"] = Trailer;
			DataTable_.Rows[0]["Comment"] = Comment;
		}

        /// <summary>
        /// Запись основных данных в таблицу базы данных
        /// </summary>
		public bool Update()
		{
            SetProperties();

			// The permission check runs after SetProperties, so any row-level rule is tested
			// against the values being saved, not the ones that were loaded.
			if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
			{
				return false;
			}

			// CheckProperties only tests whether errors are already recorded on the connection, so
			// any earlier error on that connection blocks the save.
			if (!CheckProperties(UpdateAction))
			{
				return false;
			}

			// If the caller already has a transaction open, IsExternalDBTransaction is set. The
			// commit and rollback calls below then get that flag, so the caller's transaction is
			// left for the caller to finish.
			MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // _ID is passed by reference so that the save can set the new key on Create. The
            // action is passed as its GetHashCode value, which for an enum is its underlying
            // integer value.
            if (!MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Comment", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name))
			{
				// The rollback is done before the error is logged. The logged text starts with the
				// record's key, so the failed row can be found.
				MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "MelroRo");
				return false;
			}

			MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

			// The ID is read back from the saved row, so after a Create it holds the key given by
			// the database, not 0.
			_ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

			return true;
		}

        /// <summary>
        /// Строка идентификации записи
        /// </summary>
		private string RecordVisualizer()
		{
			return IDFieldName + "=" + _ID.ToString() + "\n";
		}
		#region  Delete procedures 
        /// <summary>
        /// Удаление записи о транспортном средстве
        /// </summary>
        /// <param name="pID">Идентификатор автомобиля</param>
        /// <param name="pActiveDataBase">Текущее подключение к базе данных</param>
        /// <param name="pIgnoreError">Игнорировать ошибку, если записи не существует</param>
		public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
		{
			_ID = pID;

			ActiveDatabase = pActiveDataBase;

			// The record is loaded before deleting, so the permission check can see the row's
			// values. A missing record ends the call here, and no error is logged unless
			// pIgnoreError is false.
			if (!GetProperties(GalmeBex.ActionTypeENUM.ActionType_Delete, true, pIgnoreError))
			{
				return false;
			}

			// GetProperties has already set the Remove action. This line sets it again before the
			// permission check and the save.
			UpdateAction = ActionTypeENUM.ActionType_Delete;


			if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
			{
				return false;
			}

			MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            if (!MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Comment", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name))
			{
				MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "RealDelete", "MelroRo");
				return false;
			}

			MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

			return true;
		}
		#endregion

        /// <summary>
        /// Проверка возможности работы с данными в таблице записей
        /// </summary>
        /// <param name="UpdateAction">Тип действия с данными</param>
		private bool CheckProperties(GalmeBex.ActionTypeENUM UpdateAction)
		{
			// This returns false whenever the connection already has an error recorded, including
			// errors left from earlier operations.
			if (ActiveDatabase.IsError())
			{
				return false;
			}

			return true;
		}

		
		public int ID
		{
			get
			{
				return _ID;
			}
		}
	}

}
