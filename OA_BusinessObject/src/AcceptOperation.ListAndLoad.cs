/*
 * Reads accept operation records from the database into data tables and instance fields, in two
 * ways. ListRefresh fills a list from a view under the user's view permission and, on request,
 * also fills two related tables limited to the same record IDs, then copies all three into
 * ListDataSet. GetProperties loads one record by _ID: it resets every field, reads seven queries
 * into the shared MySaveDataToDatabase and WorkingDataTable slot arrays, hooks change events on
 * the item tables and copies the main row into fields. Duplicate reuses that load and then turns
 * the result into an unsaved insert. ActiveDatabase and _ID must be set before GetProperties runs,
 * since both the reset and the queries read them.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using GalmeBex;

namespace OA_BusinessObject
{								
    public partial class AcceptOperation: IDisposable
	{
        #region ListMethods

        /// <summary>
        /// Returns true and the filled list table on success. On a failed read it returns false and
        /// hands back an empty table with the list's columns. Slot 0 of MySaveDataToDatabaseForList
        /// is the main list; slots 1 and 2 are used only when GetRelatedTableInfo is true.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, String Filter_String, String SORT_String, Boolean GetRelatedTableInfo = false)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // When the table can't be read, the filter "1=2" still runs the query but returns no
            // rows. Callers then get the column layout but no data. Otherwise the permission
            // filter for the view is merged with Filter_String.
            if (!ActiveDatabase.IsTableReadable(TableName, this.ViewName))
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            else
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(this.ViewName, Filter_String, -1);

            // Slots 1 and 2 are limited to IDs that the main list query would return, with the
            // same permission filter. The related rows then match the listed records exactly.
            if (GetRelatedTableInfo)
            {
                // SQL Server Compact has no views, so the view's SQL text is read from OA_Views.
                // It is inlined as a derived table under the view's name, which keeps the column
                // references in the filter valid.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    String ViewDeclaration = this.MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + this.ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + this.IDFieldName + " IN (SELECT " + this.IDFieldName + " FROM (" + ViewDeclaration + ") AS " + this.ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                else
                {
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + this.IDFieldName + " IN (SELECT " + this.IDFieldName + " FROM " + this.ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";

                }
                // Related rows are ordered by the record ID, so rows of one record come together.
                MySaveDataToDatabaseForList[1].ORDERBY_String = MyDORVOTRO_Tools.GlueORDERBY(this.IDFieldName);

                // Repeats the slot 1 logic for slot 2, with the same ID subquery and the same
                // order.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    String ViewDeclaration = this.MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + this.ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                    MySaveDataToDatabaseForList[2].WHERE_String = "WHERE " + this.IDFieldName + " IN (SELECT " + this.IDFieldName + " FROM (" + ViewDeclaration + ") AS " + this.ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                else
                {
                    MySaveDataToDatabaseForList[2].WHERE_String = "WHERE " + this.IDFieldName + " IN (SELECT " + this.IDFieldName + " FROM " + this.ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";

                }
                MySaveDataToDatabaseForList[2].ORDERBY_String = MyDORVOTRO_Tools.GlueORDERBY(this.IDFieldName);
            }

            // Fills WorkingDataTableForList with one table per configured slot, in slot order.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1,
                                    MySaveDataToDatabaseForList,
                                    WorkingDataTableForList,
                                    ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                    ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans,
                                    ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // The error is logged with the tool's own number, description and failing command
                // before the fallback query runs.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!",
                    MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    GetType().Name,
                    "ListRefresh", "JaldaDor", 0);

                // Re-runs the read with a filter that matches nothing and no sort order. The
                // caller still gets a table with the right columns instead of stale or missing
                // data.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1,
                                                  MySaveDataToDatabaseForList,
                                                  WorkingDataTableForList,
                                                  ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                                  ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans,
                                                  ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                // Any exception from taking slot 0 is swallowed, so the method still reaches its
                // false return.
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { }

                return false;
            }
            // The caller receives the shared working table itself, not a copy. A later ListRefresh
            // refills the same slot.
            ListDataTable = WorkingDataTableForList[0];

            if (GetRelatedTableInfo)
            {
                // Runs only here, so slots 1 and 2 are known to have been filled by the same read.
                fillAdditionalFields(ref ListDataTable);
            }

            return true;
        }
        /// <summary>
        /// Builds a new ListDataSet from copies of the three list tables, so later refreshes of the
        /// working tables don't change it. The ListDataTable argument is not changed.
        /// </summary>
        private void fillAdditionalFields(ref DataTable ListDataTable)
        {
            ListDataSet = new System.Data.DataSet();

            // The working tables themselves are renamed before copying, so each copy in the data
            // set carries its name.
            WorkingDataTableForList[0].TableName = "AcceptOperations";
            WorkingDataTableForList[1].TableName = "AcceptOperationsItems";
            WorkingDataTableForList[2].TableName = "InvoiceExpensesItems";

            ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[2].Copy());
            
        }
        /// <summary>
        /// Refreshes a single row of ListDataTable, the one whose ID equals ID_Values. It uses the
        /// connections and transactions of the passed database and this object's IDFieldName.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, String ViewName, String ID_FieldName, Int32 ID_Values)
        {
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, this.IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Loads record pID as an existing record, including its business transaction. It returns
        /// false when the load fails or the row doesn't exist; with pIgnoreError false, a missing
        /// row is also logged.
        /// </summary>
        public Boolean Get(System.Int32 pID, DataBase pActiveDataBase, System.Boolean pIgnoreError = true)
        {
            this._ID = pID;
            ActiveDatabase = pActiveDataBase;

            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        /// <summary>
        /// Does exactly what Get does: it sets the ID and database, then loads for update with the
        /// business transaction.
        /// </summary>
        public Boolean GetByID(System.Int32 pID, DataBase pActiveDataBase, System.Boolean pIgnoreError = true)
        {
            this._ID = pID;
            ActiveDatabase = pActiveDataBase;

            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        /// <summary>
        /// Looks up the transaction type ID by this object's GUID. A result of 0 is treated as not
        /// found: error text naming the GUID is logged and false is returned.
        /// </summary>
        private bool GetTransactionTypeForAcceptOperation()
        {
            OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_TransactionTypesID", "OA_TransactionTypes", "[GUID]=N'"
                                                   + GUID + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
            if (OA_TransactionTypesID == 0)
            {
                ActiveDatabase.ErrorAdd(0, "Can not get data!",
                    "Unable to define transaction type for Accept operations ([GUID]='" + GUID + "') !",
                    MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    GetType().Name,
                    "GetProperties", "JaldaDor", 0);
                return false;
            }
            else
                return true;
        }
        
        /// <summary>
        /// Order matters here. The business transaction is loaded first, then UpdateAction is set,
        /// because ClearPublicVariables reads it. Fields are then reset, the permission is checked,
        /// and only then are the queries built, read and copied into fields. Any early false leaves
        /// the fields at their reset defaults.
        /// </summary>
        private Boolean GetProperties(ActionTypeENUM pUpdateAction, 
            System.Boolean GetBOTransaction = true, 
            System.Boolean pIgnoreError = true)
		{
            if(GetBOTransaction)
            {
                // A failed business transaction load stops here, before any field of this object
                // is touched.
                if (!(BOTransaction.Get(this._ID, ActiveDatabase, pIgnoreError)))
                    return false;
            }

			UpdateAction = pUpdateAction;
			
			ClearPublicVariables();

			// Returns false without logging an error. The fields are already cleared at this
			// point.
			if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
				return false;				

			// Clears the slot structs first, so nothing from an earlier load carries into these
			// queries.
			MyDORVOTRO_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);
			
			// Slot 0 is the record's own table row, read with the update select for the ID. _ID is
			// an integer, so it is placed in the WHERE text directly.
			MySaveDataToDatabase[0].TableName = this.TableName;
			MySaveDataToDatabase[0].ID_FieldName = this.IDFieldName;
			MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate;
			MySaveDataToDatabase[0].WHERE_String = "WHERE " + this.IDFieldName + " = " + _ID;
			MySaveDataToDatabase[0].ViewForPermission = ViewName;

			// Slot 1 is the read-only item view, ordered by SequenceNumber. Slot 2 is the
			// updatable item table behind it, with its permission checked against that view.
			MySaveDataToDatabase[1].TableName = "ViewOA_AcceptOperationItems";
			MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID";
			MySaveDataToDatabase[1].WHERE_String = "WHERE OA_TransactionsID = " + _ID;
			MySaveDataToDatabase[1].ORDERBY_String = "SequenceNumber";
			MySaveDataToDatabase[1].TableIsNotForUpdate = true;

			MySaveDataToDatabase[2].TableName = "OA_ManagerialEntries";
			MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID";
			MySaveDataToDatabase[2].WHERE_String = "WHERE OA_TransactionsID = " + _ID;
			MySaveDataToDatabase[2].ViewForPermission = "ViewOA_AcceptOperationItems";

			// Slot 3 is the updatable invoice expense item table. Slot 4 is its read-only view.
			MySaveDataToDatabase[3].TableName = "OA_InvoiceExpensesItems";
			MySaveDataToDatabase[3].ID_FieldName = "OA_InvoiceExpensesItemsID";
			MySaveDataToDatabase[3].WHERE_String = "WHERE OA_TransactionsID = " + _ID;
			MySaveDataToDatabase[3].ViewForPermission = "ViewOA_InvoiceExpensesItems";

			MySaveDataToDatabase[4].TableName = "ViewOA_InvoiceExpensesItems";
			MySaveDataToDatabase[4].ID_FieldName = "OA_InvoiceExpensesItemsID";
			MySaveDataToDatabase[4].WHERE_String = "WHERE OA_TransactionsID = " + _ID;
			MySaveDataToDatabase[4].TableIsNotForUpdate = true;

			// Slot 5 is the record's row from the main view, which gives display names such as
			// seller, supplier and account names.
			MySaveDataToDatabase[5].TableName = this.ViewName;
			MySaveDataToDatabase[5].WHERE_String = "WHERE " + this.IDFieldName + " = " + _ID;
			MySaveDataToDatabase[5].TableIsNotForUpdate = true;

			// Reads the key/value options stored under the section named 'Accept operations'.
			// Because of the RIGHT JOIN, the section row still comes back, with null key and
			// value, when it has no child options.
			MySaveDataToDatabase[6].SQL_SELECT_String = "SELECT [A].[KeyName],[A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Accept operations'";
			MySaveDataToDatabase[6].TableIsNotForUpdate = true;


			// The slot indexes set above must match the WorkingDataTable indexes read below.
			if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1, 
					MySaveDataToDatabase, WorkingDataTable,  
					ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                    ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
			{
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", 
					MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, 
						System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        GetType().Name,
						"GetProperties", "JaldaDor", 0);
				return false;
			}
			
			DataTable_ = WorkingDataTable[0];
			
			// Change events are attached only to the read-only item view and the read-only invoice
			// expense view. The updatable tables in slots 2 and 3 get no handlers.
			ItemsView = WorkingDataTable[1];
			ItemsDataTable = WorkingDataTable[2];

			InvoiceExpensesItemsDataTable = WorkingDataTable[3];
			InvoiceExpensesItemsView = WorkingDataTable[4]; 

			ItemsView.TableNewRow += new System.Data.DataTableNewRowEventHandler(OnTableNewRow);
			ItemsView.ColumnChanging += new System.Data.DataColumnChangeEventHandler(OnColumnChanging);
			ItemsView.RowDeleted += new System.Data.DataRowChangeEventHandler(OnRowDelete);

			InvoiceExpensesItemsView.ColumnChanging += new System.Data.DataColumnChangeEventHandler(OnInvoiceExpensesColumnChanging);

			// A missing row always returns false, but error 51051 is logged only when pIgnoreError
			// is false.
			if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
			{
				if (!pIgnoreError)
                             ActiveDatabase.ErrorAdd(51051,"", 
                                                    IDFieldName + " = " + _ID, 
                                                    "", ErrorTypeENUM.ErrorType_Error, 
                                                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                    GetType().Name,
                                                    "GetProperties", 
                                                    "JaldaDor", 0);
				return false;				
			}
			
			// A null date leaves the reset default: today's server date for the document date, and
			// the document date for the due date with IsDueDateNULL still true.
			if (!System.DBNull.Value.Equals(DataTable_.Rows[0]["DocumentDate"]))
			{
				_DocumentDate = MyDORVOTRO_Tools.GetDateTimeValue((System.DateTime)DataTable_.Rows[0]["DocumentDate"], true);
				InitDocumentDate = _DocumentDate;
			}

			if (!System.DBNull.Value.Equals(DataTable_.Rows[0]["DueDate"]))
			{
				IsDueDateNULL = false;
				_DueDate = MyDORVOTRO_Tools.GetDateTimeValue((System.DateTime)DataTable_.Rows[0]["DueDate"], true);
			}
			
			SupplierAddress = DataTable_.Rows[0]["SupplierAddress"].ToString().Trim();
			Receiver = DataTable_.Rows[0]["Receiver"].ToString().Trim();						//Information Panel only
			ReceiverAddress = DataTable_.Rows[0]["ReceiverAddress"].ToString().Trim();			//Information Panel only
			
			_Rate = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["Rate"].ToString().Trim(), 8);
			IsRateFixed = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["IsRateFixed"].ToString().Trim());
			
			_Amount = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["Amount"].ToString().Trim(), 8);
			_VAT = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["VAT"].ToString().Trim(), 8);
			_Excise = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["Excise"].ToString().Trim(), 8);
			_RedistributableInvoiceExpense = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["RedistributableInvoiceExpense"].ToString().Trim(), 8);
			
			OA_TransactionTypesID =	MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_TransactionTypesID"].ToString().Trim());
			DocumentComment = DataTable_.Rows[0]["DocumentComment"].ToString().Trim();
			
			// The numeric number and the text document number are read from separate columns.
			// InitDocumentNumber keeps the loaded value for later comparison.
			_DocumentNumber = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["NumericDocumentNumber"].ToString().Trim());
			_TransactionDocumentNumber = DataTable_.Rows[0]["DocumentNumber"].ToString().Trim();
			
			InitDocumentNumber = _DocumentNumber;
			_ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][this.IDFieldName].ToString().Trim());
			
			_SellerID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["SellerID"].ToString().Trim());
			_SupplierID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["SupplierID"].ToString().Trim());
			_OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostCentreID"].ToString().Trim());
			_OA_AgreementsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_AgreementsID"].ToString().Trim());
			_OA_StatusID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_StatusID"].ToString());
			
			_OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CurrenciesID"].ToString().Trim());
			// A stored currency ID of 0 means the register currency. For example, if the stored
			// currency is 0 and the stored rate is 2.5, the currency becomes the register currency
			// and the next check sets the rate to 0.
			if (_OA_CurrenciesID == 0)
			{
				_OA_CurrenciesID = ActiveDatabase.RegisterCurrenciesID;
				_Currency = ActiveDatabase.RegisterCurrency;
			}
			// For the register currency the stored rate and fixed flag are ignored: the rate is
			// always 0 and not fixed.
			if (_OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
			{
				IsRateFixed = false;
				_Rate = 0;
			}

			_OA_ParentAccountForSellerID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_ParentAccountForSellerID"].ToString().Trim());
			_OA_PayedVATAccountID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_PayedVATAccountID"].ToString().Trim());
			
			_SupplierAddressesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["SupplierAddressID"].ToString().Trim());
            _OA_IncomesAccountForFreeAcceptID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_IncomeAccountForFreeSupplyID"].ToString());
            _OA_PayedExciseAccountID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_PayedExciseAccountID"].ToString().Trim());
			_OA_IncomeTaxAccountID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_IncomeTaxAccountID"].ToString().Trim());
			_OA_IncomeTaxExpenseAccountID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_IncomeTaxExpenseAccountID"].ToString().Trim());
			_OA_AccumulatedPensionAccountID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_AccumulatedPensionAccountID"].ToString().Trim());
			_OA_AccumulatedPensionExpenseAccountID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_AccumulatedPensionExpenseAccountID"].ToString().Trim());
			Receiver = DataTable_.Rows[0]["Receiver"].ToString().Trim();						//Information Panel only
			ReceiverAddress = DataTable_.Rows[0]["ReceiverAddress"].ToString().Trim();			//Information Panel only
			_ReceiverAddressesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ReceiverAddressID"].ToString().Trim());

			RS_Waybill_ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["RS_Waybill_ID"].ToString());
			RS_Waybill_Number = MyDORVOTRO_Tools.GetStringValue(DataTable_.Rows[0]["RS_Waybill_Number"].ToString());
			RS_VAT_ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["RS_VAT_ID"].ToString());
			RS_VAT_Number = MyDORVOTRO_Tools.GetStringValue(DataTable_.Rows[0]["RS_VAT_Number"].ToString());
			RS_TaxDocument_ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["RS_TaxDocument_ID"].ToString());
			RS_TaxDocument_Number = MyDORVOTRO_Tools.GetStringValue(DataTable_.Rows[0]["RS_TaxDocument_Number"].ToString());

			_OwnerVATType = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OwnerVATType"].ToString().Trim());
			_DebitorCreditorVATType = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["DebitorCreditorVATType"].ToString().Trim());
					
			// Fills slot 5 with a second query when the view returned no row for this record.
			ForceGetProperties(GUID, OA_TransactionTypesID, WorkingDataTable[5], _ID);
					
			// If slot 5 is still empty, all display names and account names keep their cleared
			// empty values.
			if (WorkingDataTable[5].Rows.Count > 0)
			{
				_DocumentalConfirm = MyDORVOTRO_Tools.GetBooleanValue(WorkingDataTable[5].Rows[0]["Documental confirm"].ToString().Trim());
				_ExpenseSharingType = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[5].Rows[0]["Expense sharing type"].ToString().Trim());
				
				_AgreementNumber = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[5].Rows[0]["Agreement number"].ToString().Trim());
				_SellerCode = WorkingDataTable[5].Rows[0]["Seller code"].ToString().Trim();
				_SellerName = WorkingDataTable[5].Rows[0]["Seller"].ToString().Trim();
				_SupplierCode = WorkingDataTable[5].Rows[0]["Supplier code"].ToString().Trim();
				_SupplierName = WorkingDataTable[5].Rows[0]["Supplier"].ToString().Trim();
				_CostCentreName = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[5].Rows[0]["Cost centre"].ToString().Trim());
				_Status = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[5].Rows[0]["Status"].ToString());
				_Currency = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[5].Rows[0]["Currency"].ToString().Trim());

				_ParentAccountForSeller = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[5].Rows[0]["Parent account for seller"].ToString().Trim());
				_PayedVATAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[5].Rows[0]["Payed VAT account"].ToString().Trim());
				_IncomesAccountForFreeAccept = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[5].Rows[0]["Incomes account for free accept"].ToString());
				_PayedExciseAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[5].Rows[0]["Payed excise account"].ToString().Trim());
				_IncomeTaxAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[5].Rows[0]["Income tax account"].ToString().Trim());
				_IncomeTaxExpenseAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[5].Rows[0]["Income tax expense account"].ToString().Trim());
				_AccumulatedPensionAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[5].Rows[0]["Accumulated pension account"].ToString().Trim());
				_AccumulatedPensionExpenseAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[5].Rows[0]["Accumulated pension expense account"].ToString().Trim());
				
				
				// The seller's income tax and pension settings are read only when the seller is a
				// person. Otherwise they stay false and 0.
				if (MyDORVOTRO_Tools.GetBooleanValue(WorkingDataTable[5].Rows[0]["Is person"].ToString()))
				{
					_SellerIncomeTax = MyDORVOTRO_Tools.GetBooleanValue(WorkingDataTable[5].Rows[0]["Income tax"].ToString().Trim());
					_SellerIncomeTaxRate = MyDORVOTRO_Tools.GetDoubleValue(WorkingDataTable[5].Rows[0]["Income tax rate"].ToString().Trim(), 8);
					_SellerAccumulatedPension = MyDORVOTRO_Tools.GetBooleanValue(WorkingDataTable[5].Rows[0]["Accumulated pension"].ToString().Trim());
				}
			}

			// The final result depends on how the options from slot 6 are applied.
			if (!FillAccountsProps(WorkingDataTable[6], true))
				return false;

			return true;
		}
		/// <summary>
		/// Runs only when the view row is missing and the record has a real ID. The view's SQL is
		/// rewritten so that it can return this record even if the record has a different
		/// transaction type. The result is then selected into ViewItemsDatatable.
		/// </summary>
		private void ForceGetProperties(string OperationGUID, Int32 OA_TransactionTypeID, DataTable ViewItemsDatatable, int TransactionsID)
		{
			if ((ViewItemsDatatable.Rows.Count != 0) || (TransactionsID == 0))
				return;

			String ViewDeclaration = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

			// Looks up the GUID of the record's own transaction type.
			String TransactionGUI = MyDORVOTRO_Tools.GetValue("[GUID]", "[OA_TransactionTypes]", " [OA_TransactionTypesID] =" + OA_TransactionTypeID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
			
			
			// When no GUID is found, rows with no transaction type are also allowed. Otherwise
			// every occurrence of this operation's GUID text in the view SQL is replaced by the
			// record's type GUID. For example, a view filtering on GUID G1, for a record whose
			// type has GUID G2, is rewritten to filter on G2.
			if (TransactionGUI.Trim() == "")
				ViewDeclaration = ViewDeclaration + " OR [OA_Transactions].[OA_TransactionTypesID] IS NULL";
			else
				ViewDeclaration = ViewDeclaration.Replace(OperationGUID, TransactionGUI);
			
			// Selects only the one transaction row from the rewritten view, aliased under the
			// view's name.
			MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT * FROM (" + ViewDeclaration + ") AS " + ViewName + " WHERE " + ViewName + ".OA_TransactionsID=" + TransactionsID
                , ViewItemsDatatable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
		}

		/// <summary>
		/// Sets the database, then prepares a new unsaved record and returns the result of that
		/// preparation.
		/// </summary>
		public bool AddNew(DataBase pActiveDataBase)
		{
			ActiveDatabase = pActiveDataBase;
			
			return PrepareNewProperties(true);
		}

		/// <summary>
		/// Loads pID without its business transaction, then turns the loaded data into an unsaved
		/// copy. That means a new business transaction, a new number, a cleared confirmation,
		/// cleared RS links, ID 0 and Insert mode. Returns false only when the load fails.
		/// </summary>
		public Boolean Duplicate(DataBase pActiveDataBase, System.Int32 pID, bool SetCurrentDate = true)
		{
			ActiveDatabase = pActiveDataBase;
			this._ID = pID;

			if (!(GetProperties(ActionTypeENUM.ActionType_Update, false, true)))
				return false;

			BOTransaction.AddNew(ActiveDatabase, false);

			// The document date is set before the number is drawn, because the new number is
			// derived from that date.
			if (SetCurrentDate)
				_DocumentDate = MyTools.GetServerDateTime(ActiveDatabase).Date;

			DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);

			_DocumentalConfirm = false;

			RS_Waybill_ID = 0;
			RS_Waybill_Number = "";
			RS_VAT_ID = 0;
			RS_VAT_Number = "";
			RS_TaxDocument_ID = 0;
			RS_TaxDocument_Number = "";

			this._ID = 0;
			UpdateAction = ActionTypeENUM.ActionType_Insert;
			
			// Clears the item and invoice expense IDs in both the updatable tables and their
			// views, so no copied row keeps the source record's IDs.
			ClearIDs(ItemsView, "OA_ManagerialEntriesID");
			ClearIDs(ItemsDataTable, "OA_ManagerialEntriesID");
			ClearIDs(InvoiceExpensesItemsDataTable, "OA_InvoiceExpensesItemsID");
			ClearIDs(InvoiceExpensesItemsView, "OA_InvoiceExpensesItemsID");
						
			return true;
		}
		/// <summary>
		/// Sets the ID column of every row to DBNull, then calls AcceptChanges. That marks all rows
		/// as Unchanged, so the cleared IDs are not recorded as pending edits.
		/// </summary>
		private void ClearIDs(System.Data.DataTable RelatedDT, string IDFieldNameInRelatedDT)
		{
			foreach (DataRow DR in RelatedDT.Rows)
				DR[IDFieldNameInRelatedDT] = System.DBNull.Value;
			
			RelatedDT.AcceptChanges();
		}
		/// <summary>
		/// Resets every record field to its default for a blank record. The owner is loaded first,
		/// because the receiver name, address and VAT type defaults come from it. ActiveDatabase
		/// must already be set.
		/// </summary>
		private void ClearPublicVariables()
		{
			this.MyOwner.Get(ActiveDatabase, true);

			// _ID is kept for updates, because GetProperties calls this after setting the ID it is
			// about to load.
			if (UpdateAction == ActionTypeENUM.ActionType_Insert)
				this._ID = 0;
			
			_DocumentDate = MyTools.GetServerDateTime(ActiveDatabase).Date;
			InitDocumentDate = _DocumentDate;
			
			Receiver = MyOwner.Name;
			ReceiverAddress = MyOwner.Address;
			_ReceiverAddressesID = 0;
			
			_SellerID = 0;
			_SellerCode = "";
			_SellerName = "";
			_SellerIncomeTax = false;
			_SellerIncomeTaxRate = 0;
			_SellerAccumulatedPension = false;

			_SupplierID = 0;
			_SupplierCode = "";
			_SupplierName = "";
			SupplierAddress = "";
			_SupplierAddressesID = 0;
			
			_OA_CostCentreID = 0;
			_CostCentreName = "";
			
			_OA_AgreementsID = 0;
			_AgreementNumber = "";
			_OA_StatusID = 0;
            _Status = "";
            
			_OA_CurrenciesID = 0;
			_Currency = "";
			
			_OA_ParentAccountForSellerID = 0;
			_ParentAccountForSeller = "";

			_OA_ParentAccountForSellerIDSaved = 0;
			_ParentAccountForSellerSaved = "";

			_OA_PayedVATAccountID = 0;
			_PayedVATAccount = "";

			_OA_PayedExciseAccountID = 0;
			_PayedExciseAccount = "";

            _OA_IncomeTaxAccountID = 0;
            _OA_IncomeTaxExpenseAccountID = 0;
            _OA_AccumulatedPensionAccountID = 0;
            _OA_AccumulatedPensionExpenseAccountID = 0;
			_IncomeTaxAccount = "";
			_IncomeTaxExpenseAccount = "";
			_AccumulatedPensionAccount = "";
			_AccumulatedPensionExpenseAccount = "";

			_OA_IncomesAccountForFreeAcceptID = 0;
			_IncomesAccountForFreeAccept = "";

			IsRateFixed = false;
			_Rate = 0;
			
			_Amount = 0;
			_VAT = 0;
			_Excise = 0;
			
			_RedistributableInvoiceExpense = 0;
			
			OA_TransactionTypesID = 0;
			DocumentComment = "";
			
			_DocumentNumber = 0;
			_TransactionDocumentNumber = "";
			InitDocumentNumber = 0;
			
			// The due date defaults to the document date but is flagged as null until a stored
			// value replaces it.
			_DueDate = _DocumentDate;
			IsDueDateNULL = true;
			RS_Waybill_ID = 0;
			RS_Waybill_Number = "";
			RS_VAT_ID = 0;
			RS_VAT_Number = "";
			RS_TaxDocument_ID = 0;
			RS_TaxDocument_Number = "";
						
			_DocumentalConfirm = false;
			_ExpenseSharingType = 0;
			
			_OwnerVATType = (int)MyOwner.VATType;

			this._DebitorCreditorVATType = 0;
		}
        #endregion
    }
}
