/*
 * Loads, creates, saves and deletes one change-of-responsible-person record. It also keeps the
 * item's current responsible person in step with the latest such change. GetProperties reads the
 * table row to save and the view row that supplies display values, while AddNew prepares a row for
 * insertion instead. Update writes the fields into that row, checks permission and rules, and
 * saves inside a transaction. It then applies the latest responsible person to OA_Items or
 * OA_ItemResponsiblePerson before committing. RealCheckLastChangeOfResponsiblePerson and
 * GetLastRepoInfo decide before the save what to apply, and RealChangeOfResponsiblePerso applies
 * it afterward. The list methods return pages of the view for browsing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Reflection;
using GalmeBex;

namespace OA_BusinessObject
{
	public partial class ItemChangeOfResponsiblePerson : IDisposable
	{

		/// <summary>
		/// List query state, kept apart from the single-record arrays so refreshing a list does not
		/// disturb a loaded record.
		/// </summary>
		private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
		private DataTable[] WorkingDataTableForList;
		private SqlDataAdapter DBSqlDataAdapter;
		private SqlCeDataAdapter DBCeSqlCeDataAdapter;
		/// <summary>
		/// Index 0 describes the table row that gets saved; index 1 describes the view row, read
		/// only for display values.
		/// </summary>
		private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
		private DataTable[] WorkingDataTable;
		/// <summary>
		/// Filled by DB_BeginTransaction through its ref argument and handed back to commit and
		/// rollback, so both act on the same transaction state.
		/// </summary>
		private bool IsExternalDBTransaction;

		/// <summary>
		/// Call only after ListFillData, which creates the array that PageCount and RowCount read.
		/// </summary>
		public int PageCount {
			get {
				if ((MySaveDataToDatabaseForList.Length > 0)) {
					return MySaveDataToDatabaseForList[0].PageCount;
				}
				return 0;
			}
		}

		public int RowCount {
			get {
				if ((MySaveDataToDatabaseForList.Length > 0)) {
					return MySaveDataToDatabaseForList[0].RowCount;
				}
				return 0;
			}
		}

		#region Method GetDataTable()
		/// <summary>
		/// Returns the view rows. If the read fails, it returns the table from ListRefresh's empty
		/// retry, or the fresh empty table if nothing could be assigned.
		/// </summary>
		public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
		{

			DataTable DT = new DataTable();
			ListFillData(pActiveDataBase, ref DT, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
			return DT;
		}
		#endregion

		#region Method: ListFillData()
		/// <summary>
		/// Rebuilds the list query for the view. The TOP count and page number are stored as given
		/// and interpreted by ReadDataFromDatabase; later ListRefresh calls reuse them.
		/// </summary>
		public bool ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
		{
			this.ActiveDatabase = pActiveDatabase;
			this.MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
			this.WorkingDataTableForList = new DataTable[1];
			this.MySaveDataToDatabaseForList[0].TableName = this.ViewName;
			this.MySaveDataToDatabaseForList[0].ID_FieldName = this.IDFieldName;
			this.MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
			this.MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

			return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
		}
		#endregion

		#region Method: ListRefresh()
		public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
		{
			this.MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
			// Without read rights, the predicate 1=2 makes the query return no rows instead of
			// failing, and Filter_String is ignored.
			if (!this.ActiveDatabase.IsTableReadable(this.TableName, this.ViewName)) {
				this.MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
			} else {
				// The caller's filter is combined with the user's view permission by
				// GetViewPermission.
				this.MySaveDataToDatabaseForList[0].WHERE_String = this.ActiveDatabase.GetViewPermission(this.ViewName, Filter_String, -1);
			}

			// On failure the error is logged and the query is rerun with 1=2 and no ORDER BY. The
			// caller still gets an empty result, but false is returned either way.
			if (!(this.MyDORVOTRO_Tools.ReadDataFromDatabase(-1, this.MySaveDataToDatabaseForList, this.WorkingDataTableForList, this.ActiveDatabase.DBCeConnection, ref this.DBCeSqlCeDataAdapter, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.DBConnection, ref this.DBSqlDataAdapter, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.MSSQLProductVersion))) {
				ActiveDatabase.ErrorAdd((MyDORVOTRO_Tools.ErrorNumber), "Can not get data!", (MyDORVOTRO_Tools.ErrorDescription), (MyDORVOTRO_Tools.ErrorCommand), ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
				this.MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
				this.MySaveDataToDatabaseForList[0].ORDERBY_String = "";
				MyDORVOTRO_Tools.ReadDataFromDatabase(-1, this.MySaveDataToDatabaseForList, this.WorkingDataTableForList, this.ActiveDatabase.DBCeConnection, ref this.DBCeSqlCeDataAdapter, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.DBConnection, ref this.DBSqlDataAdapter, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.MSSQLProductVersion);
				try {
					ListDataTable = this.WorkingDataTableForList[0];
				} catch {
				}
				return false;
			}

			ListDataTable = this.WorkingDataTableForList[0];
			return true;

		}
		#endregion

		#region Method: ListSynchronizeOneRecord()
		public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
		{
			// The ActiveDatabase parameter shadows the field, so this refreshes one row of a
			// loaded list table without a prior Get.
			this.MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, this.IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
		}
		#endregion

		#region Method: Get()
		/// <summary>
		/// Loads with the Update action so the record can be edited and then saved by Update;
		/// GetByID does exactly the same.
		/// </summary>
		public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true, bool pCheckLastChangeOfResponsiblePerson = true)
		{

			this._ID = pID;
			this.ActiveDatabase = pActiveDataBase;
            this.CheckLastChangeOfResponsiblePerson = pCheckLastChangeOfResponsiblePerson;

            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
        }
        #endregion

        #region Method: GetByID()
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true, bool pCheckLastChangeOfResponsiblePerson = true)
        {

            this._ID = pID;
            this.ActiveDatabase = pActiveDataBase;
            this.CheckLastChangeOfResponsiblePerson = pCheckLastChangeOfResponsiblePerson;

            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);

        }
        #endregion

        #region Method: GetProperties()
        /// <summary>
        /// Clears the fields, checks read rights, and reads the table row and view row by _ID. It
        /// then copies view values into the backing fields, bypassing the setters so no lookups
        /// run.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool pIgnoreError = true)
		{

			this.UpdateAction = pUpdateAction;

			// Clearing first means a failed read leaves empty fields rather than values from an
			// earlier record; _ID survives because the action is not Insert.
			ClearPublicVariables();

			if (!this.ActiveDatabase.IsTableReadable(this.TableName, this.ViewName)) {
				return false;
			}

			this.MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
			this.WorkingDataTable = new DataTable[2];

			this.MySaveDataToDatabase[0].TableName = this.TableName;
			this.MySaveDataToDatabase[0].ID_FieldName = this.IDFieldName;
			// Both entries use the same _ID filter; the view entry is flagged not for update, so
			// only the table row is saved.
			this.MySaveDataToDatabase[0].WHERE_String = "WHERE " + this.IDFieldName + " = " + this._ID;
			this.MySaveDataToDatabase[0].ViewForPermission = this.ViewName;

			this.MySaveDataToDatabase[1].TableName = this.ViewName;
			this.MySaveDataToDatabase[1].ID_FieldName = this.IDFieldName;
			this.MySaveDataToDatabase[1].WHERE_String = "WHERE " + this.IDFieldName + " = " + this._ID;
			this.MySaveDataToDatabase[1].ViewForPermission = this.ViewName;
			this.MySaveDataToDatabase[1].TableIsNotForUpdate = true;

			if (!this.MyDORVOTRO_Tools.ReadDataFromDatabase((int)(ActionTypeENUM.ActionType_Update), this.MySaveDataToDatabase, this.WorkingDataTable, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.DBConnection, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout)) {
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", (MyDORVOTRO_Tools.ErrorDescription), (MyDORVOTRO_Tools.ErrorCommand), ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
				return false;
			}

			this.DataTable_ = this.WorkingDataTable[0];

			// Callers pass Update or Delete, so a missing table row always returns false here; the
			// error is logged only when pIgnoreError is false.
			if (((this.UpdateAction != ActionTypeENUM.ActionType_Insert) && (DataTable_.Rows.Count == 0))) {
				if (!pIgnoreError) {
					ActiveDatabase.ErrorAdd(51051, "", this.IDFieldName + " = " + this._ID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
				}
				return false;
			}

			// If the table row exists but the view shows none, the fields stay cleared and the
			// method still returns true.
			if ((this.WorkingDataTable[1].Rows.Count != 0)) {
				this._ID = MyDORVOTRO_Tools.GetIntValue(this.WorkingDataTable[1].Rows[0][this.IDFieldName].ToString().Trim());

				this.Comment = MyDORVOTRO_Tools.GetStringValue(this.WorkingDataTable[1].Rows[0]["Comment"].ToString().Trim());

				this._OA_ItemsID = MyDORVOTRO_Tools.GetIntValue(this.WorkingDataTable[1].Rows[0]["OA_ItemsID"].ToString().Trim());
				this._ItemCode = MyDORVOTRO_Tools.GetStringValue(this.WorkingDataTable[1].Rows[0]["Item code"].ToString().Trim());
				this._InventoryNumber = MyDORVOTRO_Tools.GetStringValue(this.WorkingDataTable[1].Rows[0]["Item inventory number"].ToString().Trim());
				this._ItemType = MyDORVOTRO_Tools.GetIntValue(this.WorkingDataTable[1].Rows[0]["Item type"].ToString());
				this._ItemName = MyDORVOTRO_Tools.GetStringValue(this.WorkingDataTable[1].Rows[0]["Item name"].ToString().Trim());

				this._OA_DebitorCreditorIDPrevious = MyDORVOTRO_Tools.GetIntValue(this.WorkingDataTable[1].Rows[0]["OA_DebitorCreditorIDPrevious"].ToString().Trim());
				this._PreviousResponsiblePersonIdentityNumber = MyDORVOTRO_Tools.GetStringValue(this.WorkingDataTable[1].Rows[0]["Previous responsible person identity number"].ToString().Trim());
				this._PreviousResponsiblePerson = MyDORVOTRO_Tools.GetStringValue(this.WorkingDataTable[1].Rows[0]["Previous responsible person"].ToString().Trim());

				this._OA_DebitorCreditorIDNext = MyDORVOTRO_Tools.GetIntValue(this.WorkingDataTable[1].Rows[0]["OA_DebitorCreditorIDNext"].ToString().Trim());
				this._NextResponsiblePersonIdentityNumber = MyDORVOTRO_Tools.GetStringValue(this.WorkingDataTable[1].Rows[0]["Next responsible person identity number"].ToString().Trim());
				this._NextResponsiblePerson = MyDORVOTRO_Tools.GetStringValue(this.WorkingDataTable[1].Rows[0]["Next responsible person"].ToString().Trim());

				// A NULL Transmetted keeps the time set by ClearPublicVariables.
				if (!(DBNull.Value.Equals(this.WorkingDataTable[1].Rows[0]["Transmetted"]))) {
					this.Transmetted = DateTime.Parse(this.WorkingDataTable[1].Rows[0]["Transmetted"].ToString());
				}

				this._CostCentreName = MyDORVOTRO_Tools.GetStringValue(this.WorkingDataTable[1].Rows[0]["Cost centre"].ToString().Trim());
				this._OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(this.WorkingDataTable[1].Rows[0]["OA_CostCentreID"].ToString().Trim());
			}

			return true;

		}
		#endregion

		#region Method: AddNew()
		/// <summary>
		/// Starts an insert: the caller then sets properties and calls Update.
		/// </summary>
		public bool AddNew(DataBase pActiveDataBase, bool pCheckLastChangeOfResponsiblePerson = true)
		{
			this.ActiveDatabase = pActiveDataBase;
            this.CheckLastChangeOfResponsiblePerson = pCheckLastChangeOfResponsiblePerson;
            return PrepareNewProperties(true);
        }
        #endregion

        #region Method: ClearPublicVariables()
        /// <summary>
        /// Resets every field and sets Transmetted to the current time; _ID is zeroed only for an
        /// insert, so a reload keeps the requested ID.
        /// </summary>
        private void ClearPublicVariables()
		{
			if (this.UpdateAction == ActionTypeENUM.ActionType_Insert) {
				this._ID = 0;
			}

			this.Comment = "";

			this._OA_ItemsID = 0;
			this._ItemCode = "";
			this._ItemType = 0;
			this._InventoryNumber = "";
			this._ItemName = "";

			this._OA_DebitorCreditorIDPrevious = 0;
			this._PreviousResponsiblePersonIdentityNumber = "";
			this._PreviousResponsiblePerson = "";

			this._OA_DebitorCreditorIDNext = 0;
			this._NextResponsiblePersonIdentityNumber = "";
			this._NextResponsiblePerson = "";

			this._OA_CostCentreID = 0;
			this._CostCentreName = "";

			if (this.ActiveDatabase.isDBCompactEdition) {
				this.Transmetted = DateTime.Now;
			} else {
				try {
					// Using the server's GETDATE keeps timestamps on the server clock; if the
					// query or parse fails, the local clock is used instead.
					this.Transmetted = MyDORVOTRO_Tools.GetDateTimeValue(DateTime.Parse(MyDORVOTRO_Tools.GetValue("SELECT GETDATE() AS DateTime ", this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oTrans)), true);
				} catch {
					this.Transmetted = DateTime.Now;
				}
			}

		}
        #endregion

        #region Method: PrepareNewProperties()
        /// <summary>
        /// Reads with ID 0 under the Insert action. SetProperties later writes Rows[0] of the
        /// resulting table, so this read must leave one row there.
        /// </summary>
        private bool PrepareNewProperties(bool GetAccountInfoByID)
		{

			this.UpdateAction = ActionTypeENUM.ActionType_Insert;

			ClearPublicVariables();

			MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
			WorkingDataTable = new DataTable[2];

			MySaveDataToDatabase[0].TableName = this.TableName;
			MySaveDataToDatabase[0].ID_FieldName = this.IDFieldName;
			MySaveDataToDatabase[0].WHERE_String = "WHERE " + this.IDFieldName + " = 0";
			MySaveDataToDatabase[0].ViewForPermission = this.ViewName;

			MySaveDataToDatabase[1].TableName = this.ViewName;
			MySaveDataToDatabase[1].ID_FieldName = this.IDFieldName;
			MySaveDataToDatabase[1].WHERE_String = "WHERE " + this.IDFieldName + " = 0";
			MySaveDataToDatabase[1].ViewForPermission = this.ViewName;
			MySaveDataToDatabase[1].TableIsNotForUpdate = true;


			if (!this.MyDORVOTRO_Tools.ReadDataFromDatabase((int)(this.UpdateAction), this.MySaveDataToDatabase, this.WorkingDataTable, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.DBConnection, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout)) {
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", (MyDORVOTRO_Tools.ErrorDescription), (MyDORVOTRO_Tools.ErrorCommand), ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
				return false;
			}

			this.DataTable_ = this.WorkingDataTable[0];

			return true;
		}
        #endregion

        #region Method: SetProperties()
        /// <summary>
        /// Copies the fields into the table row. Zero keys for previous person, next person and
        /// cost centre become DBNull, so those columns are stored as NULL. OA_ItemsID is written
        /// even when 0, because CheckProperties rejects that afterward.
        /// </summary>
        private void SetProperties()
		{
			this.DataTable_.Rows[0]["Transmetted"] = Transmetted;

			this.DataTable_.Rows[0]["OA_ItemsID"] = this._OA_ItemsID;
			if ((this._OA_DebitorCreditorIDPrevious == 0)) {
				this.DataTable_.Rows[0]["OA_DebitorCreditorIDPrevious"] = DBNull.Value;
			} else {
				this.DataTable_.Rows[0]["OA_DebitorCreditorIDPrevious"] = this._OA_DebitorCreditorIDPrevious;
			}
			if ((this._OA_DebitorCreditorIDNext == 0)) {
				this.DataTable_.Rows[0]["OA_DebitorCreditorIDNext"] = DBNull.Value;
			} else {
				this.DataTable_.Rows[0]["OA_DebitorCreditorIDNext"] = this._OA_DebitorCreditorIDNext;
			}
			if ((this._OA_CostCentreID == 0)) {
				this.DataTable_.Rows[0]["OA_CostCentreID"] = DBNull.Value;
			} else {
				this.DataTable_.Rows[0]["OA_CostCentreID"] = this._OA_CostCentreID;
			}

			this.DataTable_.Rows[0]["Comment"] = Comment;

		}
        #endregion

        #region Method: Update()
        public bool Update()
		{

			// Runs before the permission check so IsActionEnable sees the edited row in
			// DataTable_.
			SetProperties();

			if (!ActiveDatabase.IsActionEnable(UpdateAction, this.ViewName, this.TableName, ref this.MySaveDataToDatabase[0].PermissionWHERE_String, this.DataTable_)) {
				return false;
			}

			// Also runs RealCheckLastChangeOfResponsiblePerson, whose queries must see the
			// database before this save.
			if (!CheckProperties(this.UpdateAction)) {
				return false;
			}

			// The transaction opens only after every check has passed, so a rejected record never
			// starts one.
			MyDORVOTRO_Tools.DB_BeginTransaction(ref this.IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout);

			bool ReturnValue = false;
			ReturnValue = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(this.UpdateAction.GetHashCode(), ref this._ID, -1, "Comment", this.MySaveDataToDatabase, this.WorkingDataTable, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.DBConnection, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.MakeActionLog, this.ActiveDatabase.OA_UsersID, this.GetType().Name);

			if (!ReturnValue) {
				MyDORVOTRO_Tools.DB_RollbackTransaction(this.IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans);
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + (MyDORVOTRO_Tools.ErrorDescription), (MyDORVOTRO_Tools.ErrorCommand), ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo", 0);
				return false;
			} else {
				// Runs inside the transaction before the commit, so the item's responsible person
				// is saved together with the record.
				RealChangeOfResponsiblePerso();

				MyDORVOTRO_Tools.DB_CommitTransaction(this.IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans);
				// For an insert, the new ID is read from the saved row.
				this._ID = MyDORVOTRO_Tools.GetIntValue(this.DataTable_.Rows[0][this.IDFieldName].ToString());
				return true;
			}

		}

        #endregion

        #region Method: RealChangeOfResponsiblePerso()
        /// <summary>
        /// When the check is on and ForceChangeOfResponsiblePerson is true, it applies the chosen
        /// responsible person. Without a cost centre, it writes LastResponsiblePersonID (NULL for
        /// 0) and LastTransmetted to the item. With a cost centre, it updates the existing
        /// OA_ItemResponsiblePerson row, or else inserts one from this record's next person and
        /// Transmetted. Example: inserting the newest record with no cost centre, next person 9,
        /// leaves Last at 9 and this time, so the item gets person 9.
        /// </summary>
        private bool RealChangeOfResponsiblePerso()
		{
			if (CheckLastChangeOfResponsiblePerson) {

				if (((this._OA_CostCentreID == 0) && ForceChangeOfResponsiblePerson)) {
					MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Items] SET [OA_DebitorCreditorID]=" + (LastResponsiblePersonID == 0 ? " NULL " : LastResponsiblePersonID.ToString()) + ",[Transmetted]=" + MyDORVOTRO_Tools.SQLDateTime(LastTransmetted) + " WHERE [OA_ItemsID]=" + this._OA_ItemsID, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
				}
				if (((this._OA_CostCentreID != 0) && ForceChangeOfResponsiblePerson)) {
					if ((this.OA_ItemResponsiblePersonID != 0)) {
						MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_ItemResponsiblePerson] SET [OA_DebitorCreditorID]=" + LastResponsiblePersonID + ",[Transmetted]=" + MyDORVOTRO_Tools.SQLDateTime(LastTransmetted) + " WHERE [OA_ItemResponsiblePersonID]=" + this.OA_ItemResponsiblePersonID, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
					} else {
						MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_ItemResponsiblePerson] ([OA_ItemsID],[OA_CostCentreID],[OA_DebitorCreditorID],[Transmetted])  VALUES (" + this._OA_ItemsID + "," + this._OA_CostCentreID + "," + this._OA_DebitorCreditorIDNext + "," + this.MyDORVOTRO_Tools.SQLDateTime(this.Transmetted, true) + ")", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
					}
				}
			}
			return true;
		}
		#endregion

		#region Method: Delete()
		/// <summary>
		/// Loads the record with the Delete action, computes the responsible person that remains
		/// once it is gone, then deletes in a transaction. CheckProperties is not run here.
		/// </summary>
		public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true, bool pCheckLastChangeOfResponsiblePerson = true)
		{

			this._ID = pID;
			this.ActiveDatabase = pActiveDataBase;
            this.CheckLastChangeOfResponsiblePerson = pCheckLastChangeOfResponsiblePerson;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, pIgnoreError)) {
				return false;
			}

			this.UpdateAction = ActionTypeENUM.ActionType_Delete;

			// Must run before the delete, while this record is still in the database;
			// GetLastRepoInfo then removes it from its in-memory copy.
			RealCheckLastChangeOfResponsiblePerson(this.UpdateAction);

			if (!this.ActiveDatabase.IsActionEnable(this.UpdateAction, this.ViewName, this.TableName, ref this.MySaveDataToDatabase[0].PermissionWHERE_String, this.DataTable_)) {
				return false;
			}

			MyDORVOTRO_Tools.DB_BeginTransaction(ref this.IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout);

			bool ReturnValue = false;
			ReturnValue = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(this.UpdateAction.GetHashCode(), ref this._ID, -1, "Comment", this.MySaveDataToDatabase, this.WorkingDataTable, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.DBConnection, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.MakeActionLog, this.ActiveDatabase.OA_UsersID, this.GetType().Name);

			if (!ReturnValue) {
				MyDORVOTRO_Tools.DB_RollbackTransaction(this.IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans);
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", (MyDORVOTRO_Tools.ErrorDescription), (MyDORVOTRO_Tools.ErrorCommand), ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo", 0);
				return false;
			} else {
				RealChangeOfResponsiblePerso();
				MyDORVOTRO_Tools.DB_CommitTransaction(this.IsExternalDBTransaction, this.ActiveDatabase.isDBCompactEdition, ref this.ActiveDatabase.oCeTrans, ref this.ActiveDatabase.oTrans);
				return true;
			}

		}
		#endregion

		#region Method: RecordVisualizer()
		private string RecordVisualizer()
		{
			// Prefix for error messages, e.g. ID 7 gives OA_ItemChangeOfResponsiblePersonID=7
			// followed by a newline.
			return this.IDFieldName + "=" + this._ID.ToString() + "\n";
		}
		#endregion

		#region Method: CheckProperties()
		private bool CheckProperties(ActionTypeENUM UpdateAction)
		{
			// Any error already logged, such as a failed setter lookup, blocks the save.
			if (ActiveDatabase.IsError())
				return false;


			if (this._OA_ItemsID == 0) {
				ActiveDatabase.ErrorAdd(51329, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "DBUpdateAction", "JaldaDor", 0);
				return false;
			}

			// Equal keys are rejected, including both 0, so at least one side must name a person
			// and the two must differ.
			if (this._OA_DebitorCreditorIDPrevious == _OA_DebitorCreditorIDNext) {
				ActiveDatabase.ErrorAdd(51332, "", RecordVisualizer() + "\nOA_DebitorCreditorIDPrevious [" + this._OA_DebitorCreditorIDPrevious + "] = OA_DebitorCreditorIDNext [" + this._OA_DebitorCreditorIDNext + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "DBUpdateAction", "JaldaDor", 0);
				return false;
			}

			if (((this._OA_CostCentreID != 0) && (this._ItemType == 1))) {
				ActiveDatabase.ErrorAdd(51333, "", RecordVisualizer() + "\nOA_CostCentreID [" + this._OA_CostCentreID + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "DBUpdateAction", "JaldaDor", 0);
				return false;
			}

			RealCheckLastChangeOfResponsiblePerson(UpdateAction);

			return true;

		}
		#endregion

		#region Method: RealCheckLastChangeOfResponsiblePerson()
		/// <summary>
		/// Starts from defaults where this record itself is applied: force on, last person is the
		/// next person, and last time is its own Transmetted. These remain if the read fails or no
		/// history exists.
		/// </summary>
		private void RealCheckLastChangeOfResponsiblePerson(ActionTypeENUM UpdateAction)
		{
			if (!CheckLastChangeOfResponsiblePerson) {
				return;
			}

			DORVOTRO_Tools.SaveDataToDatabasestruct[] SaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[3];
			DataTable[] WorkingDataTable = new DataTable[3];

			ForceChangeOfResponsiblePerson = true;
			OA_ItemResponsiblePersonID = 0;
			LastResponsiblePersonID = _OA_DebitorCreditorIDNext;
			LastTransmetted = (DateTime?)(Transmetted);

			switch (UpdateAction) {
				case ActionTypeENUM.ActionType_Insert:
					// For an insert, any record for the same item and cost centre (NULL when 0)
					// with a later Transmetted turns the force off, so the newer record stays in
					// effect.
					SaveDataToDatabase[0].SQL_SELECT_String = "SELECT TOP (1) [OA_ItemChangeOfResponsiblePersonID] FROM [OA_ItemChangeOfResponsiblePerson] WHERE [OA_ItemsID]=" + this._OA_ItemsID + (this._OA_CostCentreID != 0 ? " AND [OA_CostCentreID]=" + _OA_CostCentreID : "  AND [OA_CostCentreID] IS NULL ") + " AND [Transmetted] > " + MyDORVOTRO_Tools.SQLDateTime(Transmetted, ActiveDatabase.isDBCompactEdition);
					// With no cost centre this compares with 0, but its result is only used in the
					// cost-centre branch of RealChangeOfResponsiblePerso.
					SaveDataToDatabase[1].SQL_SELECT_String = "SELECT TOP (1) [OA_ItemResponsiblePersonID] FROM [OA_ItemResponsiblePerson] WHERE [OA_ItemsID]=" + this._OA_ItemsID + " AND [OA_CostCentreID]=" + this._OA_CostCentreID;

					if (MyDORVOTRO_Tools.ReadDataFromDatabase(-1, SaveDataToDatabase, WorkingDataTable, this.ActiveDatabase.DBCeConnection, ref this.DBCeSqlCeDataAdapter, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.DBConnection, ref this.DBSqlDataAdapter, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.MSSQLProductVersion)) {
						if ((WorkingDataTable[0].Rows.Count != 0 && MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[0].Rows[0][0].ToString()) != 0)) {
							ForceChangeOfResponsiblePerson = false;
						}
						if ((WorkingDataTable[1].Rows.Count != 0 && MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[1].Rows[0][0].ToString()) != 0)) {
							OA_ItemResponsiblePersonID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[1].Rows[0][0].ToString());
						}
					}
					break;
				default:
					// For update or delete, it loads every record for the item and cost centre,
					// the existing responsibility row, and the item's current person, then lets
					// GetLastRepoInfo choose.
					SaveDataToDatabase[0].SQL_SELECT_String = "SELECT [OA_ItemChangeOfResponsiblePersonID],[OA_DebitorCreditorIDNext],[Transmetted] FROM [OA_ItemChangeOfResponsiblePerson] WHERE [OA_ItemsID]=" + this._OA_ItemsID + (this._OA_CostCentreID != 0 ? " AND [OA_CostCentreID]=" + _OA_CostCentreID : "  AND [OA_CostCentreID] IS NULL ");
					SaveDataToDatabase[1].SQL_SELECT_String = "SELECT [OA_ItemResponsiblePersonID] FROM [OA_ItemResponsiblePerson] WHERE [OA_ItemsID]=" + this._OA_ItemsID + " AND [OA_CostCentreID]=" + this._OA_CostCentreID;
					SaveDataToDatabase[2].SQL_SELECT_String = "SELECT [OA_DebitorCreditorID] FROM [OA_Items] WHERE [OA_ItemsID]=" + this._OA_ItemsID;
					if (MyDORVOTRO_Tools.ReadDataFromDatabase(-1, SaveDataToDatabase, WorkingDataTable, this.ActiveDatabase.DBCeConnection, ref this.DBCeSqlCeDataAdapter, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.DBConnection, ref this.DBSqlDataAdapter, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.MSSQLProductVersion)) {
						GetLastRepoInfo(UpdateAction, WorkingDataTable[0], WorkingDataTable[2]);
						if ((WorkingDataTable[1].Rows.Count != 0 && MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[1].Rows[0][0].ToString()) != 0)) {
							OA_ItemResponsiblePersonID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[1].Rows[0][0].ToString());
						}
					}
					break;
			}
			WorkingDataTable = null;
			SaveDataToDatabase = null;
		}
		#endregion

		#region Method: GetLastRepoInfo()
		/// <summary>
		/// Works on in-memory copies only. For Update it patches this record's row with the new
		/// time and next person; otherwise it deletes that row. It then takes the row with the
		/// latest Transmetted as the responsible person to apply. Example: records at 10:00 with
		/// person 5 and at 12:00 with person 8, and the 12:00 one is deleted; the 10:00 row wins,
		/// so the item goes back to person 5.
		/// </summary>
		private void GetLastRepoInfo(ActionTypeENUM UpdateAction, DataTable RespDT, DataTable ItemDT)
		{
			if ((RespDT.Rows.Count != 0)) {
				DataRow[] DRs = null;
				int RespDTindex = 0;

				if (UpdateAction == ActionTypeENUM.ActionType_Update) {
					DRs = RespDT.Select("[OA_ItemChangeOfResponsiblePersonID]=" + ID);
					if ((DRs.Length != 0)) {
						DRs[0]["Transmetted"] = (object)Transmetted;
						DRs[0]["OA_DebitorCreditorIDNext"] = this._OA_DebitorCreditorIDNext;
						// Commits the edit only in this DataTable so the following sort sees it;
						// nothing is written to the database here.
						RespDT.AcceptChanges();
					}
				} else {
					RespDTindex = MyDORVOTRO_Tools.FindInDataTable(RespDT, "OA_ItemChangeOfResponsiblePersonID", ID.ToString(), 0);
					if (((RespDTindex >= 0))) {
						RespDT.Rows[RespDTindex].Delete();
					}
				}

				// Select leaves out rows marked deleted, so a record removed for Delete cannot be
				// chosen.
				DRs = RespDT.Select("", "[Transmetted] DESC");
				if ((DRs.Length != 0)) {

					if ((this._OA_CostCentreID == 0)) {
						// Without a cost centre, the force turns off only when the latest row
						// already names the item's current person at this record's time, meaning
						// nothing would change.
						if ((MyDORVOTRO_Tools.GetIntValue(DRs[0]["OA_DebitorCreditorIDNext"].ToString()) == MyDORVOTRO_Tools.GetIntValue(ItemDT.Rows[0]["OA_DebitorCreditorID"].ToString()))) {
							if ((LastTransmetted == MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DRs[0]["Transmetted"], true))) {
								ForceChangeOfResponsiblePerson = false;
							}
						}
						LastResponsiblePersonID = MyDORVOTRO_Tools.GetIntValue(DRs[0]["OA_DebitorCreditorIDNext"].ToString());
						if (DBNull.Value.Equals(DRs[0]["Transmetted"])) {
							LastTransmetted = null;
						} else {
							LastTransmetted = (DateTime?)(MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DRs[0]["Transmetted"], true));
						}
					} else {
						// With a cost centre the force stays on, and only the person and time of
						// the latest row are taken.
						LastResponsiblePersonID = MyDORVOTRO_Tools.GetIntValue(DRs[0]["OA_DebitorCreditorIDNext"].ToString());
						if (DBNull.Value.Equals(DRs[0]["Transmetted"])) {
							LastTransmetted = null;
						} else {
							LastTransmetted = (DateTime?)(MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DRs[0]["Transmetted"], true));
						}
					}

				}

			}

		}
		#endregion

	}
}
