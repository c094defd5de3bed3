/*
 * Loads inventory operation documents, either as a filtered, sorted and paged list or as one full
 * record ready for editing, and keeps sale price type and document number properties consistent
 * when they change. The list path goes ListFillData, then ListRefresh, then
 * MyDORVOTRO_Tools.ReadDataFromDatabase, with permission and licence filters merged in along the
 * way. The single-record path goes Get or Duplicate, then GetProperties, which reads six table
 * slots and copies the header row into the private fields. ClearPublicVariables resets those
 * fields before every load, so a field that a load does not fill keeps its default.
 */
using System;
using GalmeBex;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Reflection;
using System.IO;

namespace OA_BusinessObject
{
	public partial class InventoryOperation : IDisposable
	{
		public int OA_SalePriceTypesID
		{
			get { return _OA_SalePriceTypesID; }
			set
			{
				// Looks up the price type by id. If no row matches, both the id and the
				// description become 0 and "", so the pair never disagrees. For example, setting 5
				// with no row 5 leaves 0 and "" and then resets prices for type 0.
				DataTable QueryDT = new DataTable();
				MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_SalePriceTypesID],[Description] FROM [OA_SalePriceTypes] WHERE [OA_SalePriceTypesID]=" + value.ToString(),
													   QueryDT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
													   ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

				if (QueryDT.Rows.Count > 0)
				{
					_OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(QueryDT.Rows[0]["OA_SalePriceTypesID"].ToString());
					_SalePriceType = MyDORVOTRO_Tools.GetStringValue(QueryDT.Rows[0]["Description"].ToString());
				}
				else
				{
					_OA_SalePriceTypesID = 0;
					_SalePriceType = "";
				}
				QueryDT = null;
				// Prices are recalculated every time this is set, even to the current value or to
				// an id that does not exist.
				ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.InsteadCostCentreFieldSalePriceType);
			}
		}

		public string SalePriceType
		{
			get { return _SalePriceType; }
			set
			{
				// Same lookup as OA_SalePriceTypesID, but keyed by description. Null is treated as
				// "" and single quotes are doubled, so "Retail's" becomes N'Retail''s' in the
				// WHERE clause.
				DataTable QueryDT = new DataTable();
				MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_SalePriceTypesID],[Description] FROM [OA_SalePriceTypes] WHERE [Description]=N'" + (value ?? "").Replace("'", "''") + "'",
													  QueryDT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
													  ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

				if (QueryDT.Rows.Count > 0)
				{
					_OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(QueryDT.Rows[0]["OA_SalePriceTypesID"].ToString());
					_SalePriceType = MyDORVOTRO_Tools.GetStringValue(QueryDT.Rows[0]["Description"].ToString());
				}
				else
				{
					_OA_SalePriceTypesID = 0;
					_SalePriceType = "";
				}
				QueryDT = null;
				ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.InsteadCostCentreFieldSalePriceType);
			}
		}

		public int DocumentNumber
		{
			get { return _DocumentNumber; }
			set
			{
				// The text number is kept in step only while it still equals the numeric number.
				// With 12 and "12", setting 13 makes both 13. If the text was changed by hand to
				// something else, it is left alone.
				if (MyDORVOTRO_Tools.GetIntValue(TransactionDocumentNumber) == _DocumentNumber)
				{
					TransactionDocumentNumber = value.ToString();
				}

				_DocumentNumber = value;
			}
		}

		public string TransactionDocumentNumber
		{
			get { return _TransactionDocumentNumber; }
			// Line breaks are stripped so the number stays on one line. The value must not be
			// null, because Replace is called on it directly.
			set { _TransactionDocumentNumber = value.Replace(Environment.NewLine, ""); }
		}

		public int PageCount
		{
			get
			{
				// Paging figures come from the first list slot that ListRefresh filled. They are 0
				// when the slot array is empty.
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

		public event TotalsChange TotalsChangedEvent;

		public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
		{
			// Fills without related item lines and returns the table even when ListFillData
			// reports failure, so the caller may get an empty table.
			DataTable ListDataTable = new DataTable();
			ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber);
			return ListDataTable;
		}

		public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool GetRelatedTableInfo = false, int PageNumber = 0)
		{
			// The database is stored on the instance because ListRefresh and
			// ListSynchronizeOneRecord read it later without taking it as an argument.
			ActiveDatabase = pActiveDataBase;

			// Slot 0 is always the header view. Slot 1, the item lines view, exists only when
			// related info is wanted, and the array size must match because ReadDataFromDatabase
			// walks every slot.
			if (GetRelatedTableInfo)
			{
				MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
				WorkingDataTableForList = new DataTable[2];
			}
			else
			{
				MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
				WorkingDataTableForList = new DataTable[1];
			}
			MySaveDataToDatabaseForList[0].TableName = ViewName;
			MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
			MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;

			MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
			MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

			if (GetRelatedTableInfo)
			{
				MySaveDataToDatabaseForList[1].TableName = "ViewOA_InventoryOperationItems";
				MySaveDataToDatabaseForList[1].ID_FieldName = "OA_ManagerialEntriesID";
				// Item lines are read-only in the list and are loaded only for display alongside
				// the headers.
				MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;
			}

			// Filter_String is passed again because ListRefresh rebuilds the WHERE from it and
			// overwrites the value set above.
			return ListRefresh(ref ListDataTable, Filter_String, SORT_String, GetRelatedTableInfo);
		}

		public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, bool GetRelatedTableInfo = false)
		{
			// ListRefresh can be called again on its own with a new sort or filter, reusing the
			// slots prepared by ListFillData.
			MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

			if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
			{
				// "1=2" matches no rows, so the read still returns the column layout but no data
				// when the user cannot read the table.
				MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
			}
			else
			{
				// The caller's filter is combined with the user's view permissions, so the list
				// never widens past what the user may see.
				MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
			}

			if (GetRelatedTableInfo)
			{
				// This path runs the query against SQL Server Compact. It takes the view text
				// stored in OA_Views and inlines it as a derived table, so item lines can be
				// filtered with the same condition as the header list.
				if (ActiveDatabase.isDBCompactEdition)
				{
					string SQLCeViewQuery = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'",
																  ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);

					// Item lines are limited to headers that pass the same permission-merged
					// WHERE, through an IN subquery over the inlined view text.
					MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN " +
																  "(SELECT " + IDFieldName + " FROM " +
																  "(" + SQLCeViewQuery + ") " +
																  "AS " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
				}
				else
				{
					MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN " +
																  "(SELECT " + IDFieldName + " FROM " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
				}
				// Item lines are sorted by the header id so that each document's lines stay
				// grouped together.
				MySaveDataToDatabaseForList[1].ORDERBY_String = MyDORVOTRO_Tools.GlueORDERBY(IDFieldName);
			}

			// Without the managerial accounting licence, an error is logged and the read still
			// runs with "1=2". The caller then gets an empty table with its columns, and the
			// method goes on to return true.
			if (ActiveDatabase.LicenseManagerialAccounting == 0)
			{
				ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error,
										Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);

				MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
			}


			if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection,
													ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter,
													ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
			{
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
										Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);

				// After a failed read, the read is tried again with no filter rows and no sort.
				// This gives ListDataTable a valid empty schema instead of leaving it unset.
				MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
				MySaveDataToDatabaseForList[0].ORDERBY_String = "";

				MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection,
													ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter,
													ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
				// The second read may also fail and leave slot 0 unusable, so the assignment is
				// guarded and the old table is kept in that case.
				try
				{
					ListDataTable = WorkingDataTableForList[0];
				}
				catch
				{ }

				return false;
			}

			// The caller receives the working table itself, not a copy, so edits to it also change
			// WorkingDataTableForList[0].
			ListDataTable = WorkingDataTableForList[0];

			if (GetRelatedTableInfo)
			{
				fillAdditionalFields(ref ListDataTable);
			}

			return true;
		}

		private void fillAdditionalFields(ref DataTable ListDataTable)
		{
			ListDataSet = new DataSet();
			// The names given here become the DataSet table names that consumers of ListDataSet
			// use.
			WorkingDataTableForList[0].TableName = "InventoryOperations";
			WorkingDataTableForList[1].TableName = "InventoryOperationsItems";

			// Copies are added because a DataTable can belong to only one DataSet. Later edits to
			// ListDataSet therefore do not reach the working tables.
			ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
			ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy());
		}

		/// <summary>
		/// The ActiveDatabase parameter hides the field, so the connection and transactions passed
		/// in are used instead of the instance's. The key column comes from IDFieldName, not from
		/// the ID_FieldName argument.
		/// </summary>
		public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
		{
			MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values,
													   ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
													   ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
		}

		public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
		{
			// The id and database must be set before GetProperties, which builds its WHERE clauses
			// from _ID. The record is loaded in update mode together with its BOTransaction.
			_ID = pID;
			ActiveDatabase = pActiveDataBase;
			return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
		}

		public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
		{
			_ID = pID;
			ActiveDatabase = pActiveDataBase;
			return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
		}

		private bool GetTransactionTypeForInventoryOperation()
		{
			// Finds the transaction type whose GUID matches this object's GUID. A missing row is
			// read as 0.
			OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_TransactionTypesID", "OA_TransactionTypes",
																				   "[GUID]=N'" + GUID + "'",
																				   ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
																				   ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans,
																				   ActiveDatabase.oTrans).ToString());


			// An id of 0 means no matching type exists, so the error is logged and false is
			// returned.
			if (OA_TransactionTypesID == 0)
			{
				ActiveDatabase.ErrorAdd(0, "Can not get data!", "Unable to define transaction type for Inventory operations ([GUID]='" + GUID + "') !", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
										Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);

				return false;
			}

			return true;
		}

		private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetBOTransaction = true, bool pIgnoreError = true)
		{
			if (GetBOTransaction)
			{
				// The base transaction is loaded first. If it fails, nothing on this object is
				// cleared or changed.
				if (!BOTransaction.Get(_ID, ActiveDatabase, pIgnoreError))
				{
					return false;
				}
			}

			// UpdateAction must be set before ClearPublicVariables, which resets _ID only when it
			// is Insert.
			UpdateAction = pUpdateAction;

			ClearPublicVariables();

			if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
			{
				return false;
			}

			// The slots are cleared before use so that no table name, filter or sort from an
			// earlier load carries over.
			MyDORVOTRO_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);
			//1
			MySaveDataToDatabase[0].TableName = TableName;
			MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
			MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate;
			MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
			MySaveDataToDatabase[0].ViewForPermission = ViewName;
			//2
			MySaveDataToDatabase[1].TableName = "ViewOA_InventoryOperationItems";
			MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID";
			MySaveDataToDatabase[1].WHERE_String = "WHERE OA_TransactionsID = " + _ID;
			MySaveDataToDatabase[1].ORDERBY_String = "SequenceNumber";
			MySaveDataToDatabase[1].TableIsNotForUpdate = true;
			//3
			MySaveDataToDatabase[2].TableName = "OA_ManagerialEntries";
			MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID";
			MySaveDataToDatabase[2].WHERE_String = "WHERE OA_TransactionsID = " + _ID;
			MySaveDataToDatabase[2].ViewForPermission = "ViewOA_InventoryOperationItems";
			//4
			MySaveDataToDatabase[3].TableName = ViewName;
			MySaveDataToDatabase[3].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
			MySaveDataToDatabase[3].TableIsNotForUpdate = true;
			//5
			MySaveDataToDatabase[4].SQL_SELECT_String = "SELECT [A].[KeyName],[A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Inventory operations'";
			MySaveDataToDatabase[4].TableIsNotForUpdate = true;
			MySaveDataToDatabase[5].TableIsNotForUpdate = true;

			if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable,
													ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
													ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
													ActiveDatabase.CommandTimeout))
			{
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
										Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
				return false;
			}

			DataTable_ = WorkingDataTable[0];
			ItemsView = WorkingDataTable[1];
			ItemsDataTable = WorkingDataTable[2];

			// Handlers are attached to the newly read ItemsView, so every load wires up its own
			// table for new-row, column-change and delete events.
			ItemsView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
			ItemsView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);
			ItemsView.RowDeleted += new DataRowChangeEventHandler(OnRowDelete);

			// A missing header row is a failure except when inserting. The error is logged only
			// when pIgnoreError is false.
			if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
			{
				if (!pIgnoreError)
				{
					ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error,
											Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
				}

				return false;
			}

			// The id is re-read from the row, so _ID now reflects what the database returned.
			_ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
			if (!DBNull.Value.Equals(DataTable_.Rows[0]["DocumentDate"]))
			{
				// InitDocumentDate keeps the loaded date so later code can compare it against any
				// change.
				_DocumentDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["DocumentDate"], true);
				InitDocumentDate = _DocumentDate;
			}
			// OrderDate falls back to the local clock when the stored value is NULL.
			OrderDate = DateTime.Now;
			if (!DBNull.Value.Equals(DataTable_.Rows[0]["OrderDate"]))
			{
				OrderDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["OrderDate"], true);
			}
			OrderNumber = MyDORVOTRO_Tools.GetStringValue(DataTable_.Rows[0]["OrderNumber"].ToString());
			_OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostCentreID"].ToString());
			_OA_StatusID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_StatusID"].ToString());
			_OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CurrenciesID"].ToString().Trim());
			// A document with no currency falls back to the register currency of the database.
			if (_OA_CurrenciesID == 0)
			{
				_OA_CurrenciesID = ActiveDatabase.RegisterCurrenciesID;
				_Currency = ActiveDatabase.RegisterCurrency;
			}
			if (_OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
			{
				_IsRateFixed = false;
				_Rate = 1;
			}
			_OA_ParentForResponsiblePersonsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_ParentForBuyerAccountsID"].ToString());
			_OA_IncomesAccountForSupplyID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_IncomesAccountForSupplyID"].ToString());
			_OA_NonOperatingProfitAccountID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_NonOperatingProfitAccountID"].ToString());
			_OA_ProfitTaxPayableAccountID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_ProfitTaxPayableAccountID"].ToString());
			_OA_CorrespondentExpenseAccountID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CorrespondentExpenseAccountID"].ToString());
			ProfitTaxRate = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["ProfitTaxRate"].ToString(), 8);
			_OA_IncomesAccountForZeroVATID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_IncomeAccountForZeroVATID"].ToString());
			_OA_IncomesAccountForUntaxedID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_IncomeAccountForUntaxedID"].ToString());
			_OA_ExpenseForWriteOffAccountsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_ExpenseForWriteOffAccountsID"].ToString());
			_OA_ExpenseAccountForFixedAssetWriteOffID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_ExpenseAccountForFixedAssetWriteOffID"].ToString());
			_OA_PayableVATAccountsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_PayableVATAccountsID"].ToString());
			_OA_PayableExciseAccountsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_PayableExciseAccountsID"].ToString());
			_Amount = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["Amount"].ToString(), 8);
			_VAT = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["VAT"].ToString(), 8);
			_Excise = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["Excise"].ToString(), 8);
			// Rate and IsRateFixed are read from the row here, after the currency checks above.
			_Rate = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["Rate"].ToString().Trim(), 8);
			_IsRateFixed = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["IsRateFixed"].ToString().Trim());
			Supplier = DataTable_.Rows[0]["Supplier"].ToString();
			OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_TransactionTypesID"].ToString());
			_OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_SalePriceTypesID"].ToString());
			DocumentComment = DataTable_.Rows[0]["DocumentComment"].ToString();
			_DocumentNumber = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["NumericDocumentNumber"].ToString());
			_TransactionDocumentNumber = DataTable_.Rows[0]["DocumentNumber"].ToString();
			// InitDocumentNumber keeps the loaded number so later code can compare it against any
			// change.
			InitDocumentNumber = DocumentNumber;

			_OwnerVATType = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OwnerVATType"].ToString().Trim());

			// Runs before the display names are read, so that an empty slot 3 can be refilled
			// first.
			ForceGetProperties(GUID, OA_TransactionTypesID, WorkingDataTable[3], _ID);

			// Display names are filled only when the view returned a row. Otherwise they keep the
			// "" set by ClearPublicVariables.
			if (WorkingDataTable[3].Rows.Count > 0)
			{
				_DocumentalConfirm = MyDORVOTRO_Tools.GetBooleanValue(WorkingDataTable[3].Rows[0]["Documental confirm"].ToString());
				_CostCentreName = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Cost centre"].ToString());
				_Status = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Status"].ToString());
				_Currency = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Currency"].ToString().Trim());
				_SalePriceType = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Price type"].ToString().Trim());
				_ParentForResponsiblePerson = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Parent account for a buyer"].ToString());
				_IncomesAccountForSupply = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Incomes account for Supply"].ToString());
				_NonOperatingProfitAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Non-operating profit account"].ToString());
				_ProfitTaxPayableAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Profit tax payable account"].ToString());
				_CorrespondentExpenseAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["correspondent expense account"].ToString());
				_IncomesAccountForZeroVAT = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Incomes account for zero VAT Supply"].ToString());
				_IncomesAccountForUntaxed = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Incomes account for untaxed Supply"].ToString());
				_ExpenseForWriteOffAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Expense account for item write off"].ToString());
				_ExpenseAccountForFixedAssetWriteOff = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Expense account for fixed asset write off"].ToString());
				_PayableVATAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Payable VAT account"].ToString());
				_PayableExciseAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Payable excise account"].ToString());
			}

			// A failure while reading account settings from the system options makes the whole
			// load fail, even though the fields are already filled.
			if (!FillAccountsProps(WorkingDataTable[4], true))
			{
				return false;
			}

			return true;
		}

		private void ForceGetProperties(string OperationGUID, Int32 OA_TransactionTypeID, DataTable ViewItemsDatatable, Int32 TransactionsID)
		{
			// Acts only when the normal view read returned no row and the transaction has an id.
			if (ViewItemsDatatable.Rows.Count != 0)
			{
				return;
			}

			if (TransactionsID != 0)
			{
				string SQLViewQuery = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'",
															 ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);

				string OA_TransactionTypeGUID = MyDORVOTRO_Tools.GetValue("[GUID]", "[OA_TransactionTypes]", " [OA_TransactionTypesID] =" + OA_TransactionTypeID, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
				// The stored view text is rewritten to use the document's own transaction type
				// GUID, so a record of another type is still found. If that type has no GUID, rows
				// with a NULL type are let through as well.
				if (OA_TransactionTypeGUID.Trim() == "")
				{
					SQLViewQuery = SQLViewQuery + " OR [OA_Transactions].[OA_TransactionTypesID] IS NULL";
				}
				else
				{
					SQLViewQuery = SQLViewQuery.Replace(OperationGUID, OA_TransactionTypeGUID);
				}

				// Fills the passed table in place, and GetProperties then reads the display names
				// from it.
				MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT *" +
													   " FROM" +
													 " (" + SQLViewQuery + ") AS " + ViewName +
													   " WHERE " + ViewName + ".OA_TransactionsID=" + TransactionsID,
													   ViewItemsDatatable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
													   ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
			}
		}

		public bool AddNew(DataBase pActiveDataBase)
		{
			ActiveDatabase = pActiveDataBase;
			// Unlike Get, this prepares a new record without loading anything from the database.
			return PrepareNewProperties(true);
		}

		public bool Duplicate(DataBase pActiveDataBase, int pID, bool SetCurrentDate = true)
		{
			ActiveDatabase = pActiveDataBase;
			_ID = pID;
			// The source is loaded without its BOTransaction, and a fresh one is created below
			// instead of being copied.
			if (!GetProperties(ActionTypeENUM.ActionType_Update, false))
			{
				return false;
			}

			BOTransaction.AddNew(ActiveDatabase, false);

			if (SetCurrentDate)
			{
				_DocumentDate = MyTools.GetServerDateTime(ActiveDatabase);
			}

			// This goes through the DocumentNumber setter, so the text number follows the new
			// number when the two were in step.
			DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);
			OrderDate = DateTime.Now;
			OrderNumber = "";
			// With the id cleared and the action set to Insert, saving creates a new document
			// instead of overwriting the source.
			_ID = 0;
			_DocumentalConfirm = false;
			UpdateAction = ActionTypeENUM.ActionType_Insert;

			// Both item tables lose their entry ids so that the copied lines are not linked to the
			// source document's entries.
			ClearIDs(ItemsView, "OA_ManagerialEntriesID");
			ClearIDs(ItemsDataTable, "OA_ManagerialEntriesID");

			return true;
		}

		private void ClearIDs(DataTable RelatedDT, string IDFieldNameInRelatedDT)
		{
			foreach (DataRow ViewDR in RelatedDT.Rows)
			{
				ViewDR[IDFieldNameInRelatedDT] = DBNull.Value;
			}

			// AcceptChanges commits the cleared ids, so the rows show as Unchanged rather than
			// Modified.
			RelatedDT.AcceptChanges();
		}

		private void ClearPublicVariables()
		{
			// The owner is reloaded first because the default Supplier and VAT type come from it.
			MyOwner.Get(ActiveDatabase, true);

			if (UpdateAction == ActionTypeENUM.ActionType_Insert)
			{
				_ID = 0;
			}

			// The document date comes from the server clock, while OrderDate below uses the local
			// clock.
			_DocumentDate = MyTools.GetServerDateTime(ActiveDatabase);
			InitDocumentDate = _DocumentDate;
			OrderDate = DateTime.Now;
			OrderNumber = "";
			Supplier = MyOwner.Name;
			_OA_CostCentreID = 0;
			_CostCentreName = "";
			_OA_StatusID = 0;
			_Status = "";
			_IsRateFixed = false;
			_Rate = 0;
			_OA_CurrenciesID = 0;
			_Currency = "";
			_OA_ParentForResponsiblePersonsID = 0;
			_ParentForResponsiblePerson = "";
			_OA_IncomesAccountForSupplyID = 0;
			_IncomesAccountForSupply = "";
			_OA_NonOperatingProfitAccountID = 0;
			_NonOperatingProfitAccount = "";
			_OA_ProfitTaxPayableAccountID = 0;
			_ProfitTaxPayableAccount = "";
			_OA_CorrespondentExpenseAccountID = 0;
			_CorrespondentExpenseAccount = "";
			ProfitTaxRate = 0;
			_OA_IncomesAccountForZeroVATID = 0;
			_IncomesAccountForZeroVAT = "";
			_OA_IncomesAccountForUntaxedID = 0;
			_IncomesAccountForUntaxed = "";
			_OA_ExpenseForWriteOffAccountsID = 0;
			_ExpenseForWriteOffAccount = "";
			_OA_ExpenseAccountForFixedAssetWriteOffID = 0;
			_ExpenseAccountForFixedAssetWriteOff = "";
			_OA_PayableVATAccountsID = 0;
			_PayableVATAccount = "";
			_OA_PayableExciseAccountsID = 0;
			_PayableExciseAccount = "";
			_Amount = 0;
			_VAT = 0;
			_Excise = 0;
			OA_TransactionTypesID = 0;
			_SalePriceType = "";
			DocumentComment = "";
			_DocumentNumber = 0;
			_TransactionDocumentNumber = "";
			_DocumentalConfirm = false;
			// The VAT type defaults to the owner's. GetProperties later overwrites it with the
			// stored value.
			_OwnerVATType = (int)MyOwner.VATType;
		}
	}
}
