/*
 * Loads, prepares, duplicates, saves and deletes one supply operation held as five tables in
 * WorkingDataTable, with its transaction header kept by BOTransaction. GetProperties and
 * PrepareNewProperties fill MySaveDataToDatabase, read all slots in one call and copy the header
 * row into private fields. They also hook the items view events that keep line numbers and totals
 * current, and FillAccountsProps then adds the option flags and account IDs. Update writes the
 * fields back, saves BOTransaction first to learn the key, links item lines to their entries, and
 * saves the other tables in the same transaction. Delete removes the rows through the saver and
 * then the transaction through BOTransaction.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using GalmeBex;

namespace OA_BusinessObject
{
    // Reading, saving and deleting a supply operation, written after ReturnFromCustomer, whose
    // document has the same layout: [0] OA_Transactions, [1] items view, [2] OA_ManagerialEntries,
    // [3] the operation's view row (ParametersBrief for a new one), [4] the 'Supply operations' options.
    public partial class SupplyOperation : IDisposable
    {
        /// <summary>
        /// Loads an existing document for update or delete. With GetBOTransaction the transaction
        /// object is read first, so a missing transaction stops the load before anything is
        /// cleared. Duplicate passes false because it replaces that object with a new one.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetBOTransaction = true, bool pIgnoreError = true)
        {
            if (GetBOTransaction)
            {
                if (BOTransaction.Get(_ID, ActiveDatabase, pIgnoreError) == false)
                {
                    return false;
                }
            }
            // UpdateAction is set before clearing because ClearPublicVariables keeps _ID unless
            // the action is an insert, and the WHERE texts below are built from _ID.
            UpdateAction = pUpdateAction;
            this.ClearPublicVariables();
            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
            {
                return false;
            }
            // All five slots are reset before being filled, so no setting from an earlier load
            // carries over.
            MyORIS_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);
            MySaveDataToDatabase[0].TableName = TableName; MySaveDataToDatabase[0].ID_FieldName = IDFieldName; MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate; MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID; MySaveDataToDatabase[0].ViewForPermission = ViewName;
            // The items view is sorted by SequenceNumber. It and the entries table are both
            // selected by OA_TransactionsID, which equals this operation's key.
            MySaveDataToDatabase[1].TableName = "ViewOA_SupplyOperationItems"; MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID"; MySaveDataToDatabase[1].WHERE_String = "WHERE OA_TransactionsID = " + _ID; MySaveDataToDatabase[1].ORDERBY_String = "SequenceNumber"; MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[2].TableName = "OA_ManagerialEntries"; MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID"; MySaveDataToDatabase[2].WHERE_String = "WHERE OA_TransactionsID = " + _ID; MySaveDataToDatabase[2].ViewForPermission = "ViewOA_SupplyOperationItems";
            MySaveDataToDatabase[3].TableName = ViewName; MySaveDataToDatabase[3].WHERE_String = "WHERE " + IDFieldName + " = " + _ID; MySaveDataToDatabase[3].TableIsNotForUpdate = true;
            // The RIGHT JOIN keeps the section row itself. A section with no options still returns
            // one row with null KeyName and ValueString, so zero rows means the section is
            // missing.
            MySaveDataToDatabase[4].SQL_SELECT_String = "SELECT [A].[KeyName],[A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Supply operations'"; MySaveDataToDatabase[4].TableIsNotForUpdate = true;
            if (MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            // The indexes follow the slot order. Slot 0 is the header, slot 1 the items view that
            // callers edit, and slot 2 the OA_ManagerialEntries rows.
            DataTable_ = WorkingDataTable[0];
            ItemsView = WorkingDataTable[1];
            ItemsDataTable = WorkingDataTable[2];
            // The handlers go on the items view just read. They renumber lines and refresh totals
            // as lines are added or deleted.
            ItemsView.TableNewRow += new DataTableNewRowEventHandler(this.OnTableNewRow);
            ItemsView.ColumnChanging += new DataColumnChangeEventHandler(this.OnColumnChanging);
            ItemsView.RowDeleted += new DataRowChangeEventHandler(this.OnRowDelete);
            // Outside insert mode a missing header row fails the load. Error 51051 is logged only
            // when pIgnoreError is false.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!(pIgnoreError))
                {
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                }
                return false;
            }
            DataRow Row = DataTable_.Rows[0];
            // A NULL DocumentDate leaves the server time set by ClearPublicVariables.
            // InitDocumentDate records the loaded value.
            if (!(System.DBNull.Value.Equals(Row["DocumentDate"])))
            {
                _DocumentDate = MyORIS_Tools.GetDateTimeValue((System.DateTime)Row["DocumentDate"], true);
                InitDocumentDate = _DocumentDate;
            }
            // A non-null DueDate clears IsDueDateNULL. Otherwise the due date keeps the document
            // date's value but stays flagged as empty, and it is saved as NULL.
            if (!(System.DBNull.Value.Equals(Row["DueDate"])))
            {
                IsDueDateNULL = false;
                _DueDate = MyORIS_Tools.GetDateTimeValue((System.DateTime)Row["DueDate"], true);
            }
            SupplierID = MyORIS_Tools.GetIntValue(Row["SupplierID"].ToString());
            Supplier = Row["Supplier"].ToString().Trim();
            SupplierAddress = Row["SupplierAddress"].ToString().Trim();
            _SupplierAddressesID = MyORIS_Tools.GetIntValue(Row["SupplierAddressID"].ToString());
            ReceiverAddress = Row["ReceiverAddress"].ToString().Trim();
            _ReceiverAddressesID = MyORIS_Tools.GetIntValue(Row["ReceiverAddressID"].ToString());
            _OA_CostCentreID = MyORIS_Tools.GetIntValue(Row["OA_CostCentreID"].ToString());
            _Amount = MyORIS_Tools.GetDoubleValue(Row["Amount"].ToString(), 8);
            _OA_CurrenciesID = MyORIS_Tools.GetIntValue(Row["OA_CurrenciesID"].ToString());
            // A document with no currency is treated as being in the register currency, taking
            // that currency's ID and name from ActiveDatabase.
            if (_OA_CurrenciesID == 0)
            {
                _OA_CurrenciesID = ActiveDatabase.RegisterCurrenciesID;
                _Currency = ActiveDatabase.RegisterCurrency;
            }
            _Rate = MyORIS_Tools.GetDoubleValue(Row["Rate"].ToString(), 8);
            _IsRateFixed = MyORIS_Tools.GetBooleanValue(Row["IsRateFixed"].ToString());
            // For the register currency the rate is forced to 1 and never fixed, whatever the row
            // holds. A stored rate of 2.5 becomes 1.
            if (_OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
            {
                _IsRateFixed = false;
                _Rate = 1;
            }
            OA_TransactionTypesID = MyORIS_Tools.GetIntValue(Row["OA_TransactionTypesID"].ToString());
            DocumentComment = Row["DocumentComment"].ToString().Trim();
            // The numeric number and the text DocumentNumber are kept separately.
            // InitDocumentNumber keeps the numeric value as loaded.
            _DocumentNumber = MyORIS_Tools.GetIntValue(Row["NumericDocumentNumber"].ToString());
            _TransactionDocumentNumber = Row["DocumentNumber"].ToString().Trim();
            InitDocumentNumber = _DocumentNumber;
            _OA_ParentForBuyerAccountsID = MyORIS_Tools.GetIntValue(Row["OA_ParentForBuyerAccountsID"].ToString());
            _OA_IncomesAccountForSupplyID = MyORIS_Tools.GetIntValue(Row["OA_IncomesAccountForSupplyID"].ToString());
            _OA_IncomesAccountForZeroVATID = MyORIS_Tools.GetIntValue(Row["OA_IncomeAccountForZeroVATID"].ToString());
            _OA_IncomesAccountForUntaxedID = MyORIS_Tools.GetIntValue(Row["OA_IncomeAccountForUntaxedID"].ToString());
            _OA_ExpenseAccountForFreeSupplyID = MyORIS_Tools.GetIntValue(Row["OA_ExpenseAccountForFreeSupplyID"].ToString());
            _OA_ExpenseForWriteOffAccountsID = MyORIS_Tools.GetIntValue(Row["OA_ExpenseForWriteOffAccountsID"].ToString());
            _OA_PayableVATAccountsID = MyORIS_Tools.GetIntValue(Row["OA_PayableVATAccountsID"].ToString());
            _OA_PayableExciseAccountsID = MyORIS_Tools.GetIntValue(Row["OA_PayableExciseAccountsID"].ToString());
            _OA_ExpenseAccountForFixedAssetWriteOffID = MyORIS_Tools.GetIntValue(Row["OA_ExpenseAccountForFixedAssetWriteOffID"].ToString());
            _ID = MyORIS_Tools.GetIntValue(Row[IDFieldName].ToString());
            _BuyerID = MyORIS_Tools.GetIntValue(Row["BuyerID"].ToString());
            _ReceiverID = MyORIS_Tools.GetIntValue(Row["ReceiverID"].ToString());
            RS_Waybill_ID = MyORIS_Tools.GetIntValue(Row["RS_Waybill_ID"].ToString());
            RS_Waybill_Number = MyORIS_Tools.GetStringValue(Row["RS_Waybill_Number"].ToString());
            RS_VAT_ID = MyORIS_Tools.GetIntValue(Row["RS_VAT_ID"].ToString());
            RS_VAT_Number = MyORIS_Tools.GetStringValue(Row["RS_VAT_Number"].ToString());
            RS_TaxDocument_ID = MyORIS_Tools.GetIntValue(Row["RS_TaxDocument_ID"].ToString());
            RS_TaxDocument_Number = MyORIS_Tools.GetStringValue(Row["RS_TaxDocument_Number"].ToString());
            _VAT = MyORIS_Tools.GetDoubleValue(Row["VAT"].ToString(), 8);
            _Excise = MyORIS_Tools.GetDoubleValue(Row["Excise"].ToString(), 8);
            _OwnerVATType = MyORIS_Tools.GetIntValue(Row["OwnerVATType"].ToString());
            _DebitorCreditorVATType = MyORIS_Tools.GetIntValue(Row["DebitorCreditorVATType"].ToString());
            _OA_SalePriceTypesID = MyORIS_Tools.GetIntValue(Row["OA_SalePriceTypesID"].ToString());
            _OA_StatusID = MyORIS_Tools.GetIntValue(Row["OA_StatusID"].ToString());

            // The display names that go with the IDs come from the operation's view row. If the
            // view returns no row, they stay cleared.
            if (WorkingDataTable[3].Rows.Count > 0)
            {
                DataRow ViewRow = WorkingDataTable[3].Rows[0];
                _DocumentalConfirm = MyORIS_Tools.GetBooleanValue(ViewRow["Documental confirm"].ToString());
                _BuyerCode = ViewRow["Buyer code"].ToString().Trim();
                _BuyerName = ViewRow["Buyer name"].ToString().Trim();
                _ReceiverCode = ViewRow["Receiver code"].ToString().Trim();
                _ReceiverName = ViewRow["Receiver name"].ToString().Trim();
                _CostCentreName = MyORIS_Tools.GetStringValue(ViewRow["Cost centre"].ToString().Trim());
                _Status = MyORIS_Tools.GetStringValue(ViewRow["Status"].ToString());
                _Currency = MyORIS_Tools.GetStringValue(ViewRow["Currency"].ToString().Trim());
                _SalePriceType = MyORIS_Tools.GetStringValue(ViewRow["Price type"].ToString());
                _ParentForBuyerAccount = MyORIS_Tools.GetStringValue(ViewRow["Parent account for a buyer"].ToString().Trim());
                _IncomesAccountForSupply = MyORIS_Tools.GetStringValue(ViewRow["Incomes account for supply"].ToString().Trim());
                _IncomesAccountForZeroVAT = MyORIS_Tools.GetStringValue(ViewRow["Incomes account for zero VAT supply"].ToString());
                _IncomesAccountForUntaxed = MyORIS_Tools.GetStringValue(ViewRow["Incomes account for untaxed supply"].ToString());
                _ExpenseAccountForFreeSupply = MyORIS_Tools.GetStringValue(ViewRow["Expense account for free supply"].ToString());
                _ExpenseForWriteOffAccount = MyORIS_Tools.GetStringValue(ViewRow["Expense account for item write off"].ToString().Trim());
                _PayableVATAccount = MyORIS_Tools.GetStringValue(ViewRow["Payable VAT account"].ToString().Trim());
                _PayableExciseAccount = MyORIS_Tools.GetStringValue(ViewRow["Payable excise account"].ToString().Trim());
                _ExpenseAccountForFixedAssetWriteOff = MyORIS_Tools.GetStringValue(ViewRow["Expense account for fixed asset write off"].ToString().Trim());
            }
            // Passing true keeps the document's own accounts and reads only the flags and the
            // saved parent account for buyers.
            if (FillAccountsProps(WorkingDataTable[4], true) == false) { return false; };
            return true;
        }

        /// <summary>
        /// Starts a new document through PrepareNewProperties, after which Update inserts it.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties();
        }

        /// <summary>
        /// Turns a loaded copy of an existing document into a new, unsaved one. The data is read
        /// without BOTransaction, which then gets a fresh transaction through AddNew.
        /// </summary>
        public bool Duplicate(DataBase pActiveDataBase, int pID, bool SetCurrentDate = true)
        {
            ActiveDatabase = pActiveDataBase;
            _ID = pID;
            if (GetProperties(ActionTypeENUM.ActionType_Update, false) == false) { return false; }
            BOTransaction.AddNew(ActiveDatabase, false);
            if (SetCurrentDate)
            {
                // Takes the date part of the server time, so the copy is dated on the current day
                // with no time.
                _DocumentDate = MyTools.GetServerDateTime(ActiveDatabase).Date;
            }
            // The number is computed from the date after the optional change, so a copy dated in
            // another year gets that year's next number.
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);
            // Confirmation and all RS_ references are cleared, since they belonged to the source
            // document.
            _DocumentalConfirm = false;
            RS_Waybill_ID = 0; RS_Waybill_Number = "";
            RS_VAT_ID = 0; RS_VAT_Number = "";
            RS_TaxDocument_ID = 0; RS_TaxDocument_Number = "";
            // A zero key and insert mode make Update save the copy as a new record.
            _ID = 0;
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            // Item keys become DBNull in both the view and the entries table, so no line stays
            // tied to a row of the source document.
            ClearIDs(ItemsView, "OA_ManagerialEntriesID");
            ClearIDs(ItemsDataTable, "OA_ManagerialEntriesID");
            return true;
        }

        private void ClearIDs(DataTable RelatedDT, string IDFieldNameInRelatedDT)
        {
            foreach (DataRow Row in RelatedDT.Rows)
            {
                Row[IDFieldNameInRelatedDT] = System.DBNull.Value;
            }
            // AcceptChanges makes the cleared keys the rows' current state rather than pending
            // edits.
            RelatedDT.AcceptChanges();
        }

        /// <summary>
        /// Resets every field to a new-document state. The supplier defaults to the owner, so
        /// MyOwner is loaded first. _ID is zeroed only for inserts, which lets update and delete
        /// loads keep the key they query by.
        /// </summary>
        private void ClearPublicVariables()
        {
            MyOwner.Get(ActiveDatabase, true);
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                _ID = 0;
            }
            // The document date is the full server time. The due date copies it, but IsDueDateNULL
            // marks it as empty.
            _DocumentDate = MyTools.GetServerDateTime(ActiveDatabase);
            InitDocumentDate = _DocumentDate;
            SupplierID = 0;
            Supplier = MyOwner.Name;
            SupplierAddress = MyOwner.Address; _SupplierAddressesID = 0;
            _BuyerID = 0; _BuyerCode = ""; _BuyerName = "";
            _ReceiverID = 0; _ReceiverCode = ""; _ReceiverName = ""; ReceiverAddress = ""; _ReceiverAddressesID = 0;
            _OA_CostCentreID = 0; _CostCentreName = "";
            _OA_StatusID = 0; _Status = "";
            _OA_SalePriceTypesID = 0; _SalePriceType = "";
            _OA_CurrenciesID = 0; _Currency = "";
            _OA_ParentForBuyerAccountsID = 0; _ParentForBuyerAccount = "";
            _OA_ParentForBuyerAccountsIDSaved = 0; _ParentForBuyerAccountSaved = "";
            _OA_IncomesAccountForSupplyID = 0; _IncomesAccountForSupply = "";
            _OA_IncomesAccountForZeroVATID = 0; _IncomesAccountForZeroVAT = "";
            _OA_IncomesAccountForUntaxedID = 0; _IncomesAccountForUntaxed = "";
            _OA_ExpenseAccountForFreeSupplyID = 0; _ExpenseAccountForFreeSupply = "";
            _OA_ExpenseForWriteOffAccountsID = 0; _ExpenseForWriteOffAccount = "";
            _OA_PayableVATAccountsID = 0; _PayableVATAccount = "";
            _OA_PayableExciseAccountsID = 0; _PayableExciseAccount = "";
            _OA_ExpenseAccountForFixedAssetWriteOffID = 0; _ExpenseAccountForFixedAssetWriteOff = "";
            _IsRateFixed = false; _Rate = 0;
            _Amount = 0; _VAT = 0; _Excise = 0;
            OA_TransactionTypesID = 0;
            DocumentComment = "";
            _DocumentNumber = 0; _TransactionDocumentNumber = "";
            _DueDate = _DocumentDate;
            IsDueDateNULL = true;
            RS_Waybill_ID = 0; RS_Waybill_Number = "";
            RS_VAT_ID = 0; RS_VAT_Number = "";
            RS_TaxDocument_ID = 0; RS_TaxDocument_Number = "";
            _DocumentalConfirm = false;
            // The owner's VAT type comes from MyOwner, and the counterparty's type starts at 0.
            _OwnerVATType = (int)MyOwner.VATType;
            _DebitorCreditorVATType = 0;
        }

        private bool PrepareNewProperties()
        {
            // A new BOTransaction comes first, and UpdateAction is set before clearing, so _ID
            // becomes 0. The number below is then computed for the server date that
            // ClearPublicVariables set.
            BOTransaction.AddNew(ActiveDatabase, false);
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            this.ClearPublicVariables();
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);
            MyORIS_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);
            // The keyed slots filter on ID 0. Slot 3 reads row 1 of ViewOA_ParametersBrief instead
            // of the operation view, and slot 4 runs the same options query as a load.
            MySaveDataToDatabase[0].TableName = TableName; MySaveDataToDatabase[0].ID_FieldName = IDFieldName; MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate; MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0"; MySaveDataToDatabase[0].ViewForPermission = ViewName;
            MySaveDataToDatabase[1].TableName = "ViewOA_SupplyOperationItems"; MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID"; MySaveDataToDatabase[1].WHERE_String = "WHERE OA_ManagerialEntriesID = 0"; MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[2].TableName = "OA_ManagerialEntries"; MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID"; MySaveDataToDatabase[2].WHERE_String = "WHERE OA_ManagerialEntriesID = 0"; MySaveDataToDatabase[2].ViewForPermission = "ViewOA_SupplyOperationItems";
            MySaveDataToDatabase[3].TableName = "ViewOA_ParametersBrief"; MySaveDataToDatabase[3].ID_FieldName = "OA_ParametersID"; MySaveDataToDatabase[3].WHERE_String = "WHERE OA_ParametersID = 1"; MySaveDataToDatabase[3].TableIsNotForUpdate = true;
            MySaveDataToDatabase[4].SQL_SELECT_String = "SELECT [A].[KeyName],[A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Supply operations'"; MySaveDataToDatabase[4].TableIsNotForUpdate = true;
            if (MyORIS_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            ItemsView = WorkingDataTable[1];
            ItemsDataTable = WorkingDataTable[2];
            ItemsView.TableNewRow += new DataTableNewRowEventHandler(this.OnTableNewRow);
            ItemsView.ColumnChanging += new DataColumnChangeEventHandler(this.OnColumnChanging);
            ItemsView.RowDeleted += new DataRowChangeEventHandler(this.OnRowDelete);
            // The parameters supply the default cost centre, the register currency at rate 1, and
            // the owner as supplier. These replace the values ClearPublicVariables set.
            if (WorkingDataTable[3].Rows.Count > 0)
            {
                _OA_CostCentreID = MyORIS_Tools.GetIntValue(WorkingDataTable[3].Rows[0]["OA_CostCentreID"].ToString());
                _CostCentreName = WorkingDataTable[3].Rows[0]["Cost centre name"].ToString();
                _OA_CurrenciesID = MyORIS_Tools.GetIntValue(WorkingDataTable[3].Rows[0]["RegisterCurrenciesID"].ToString());
                _Currency = WorkingDataTable[3].Rows[0]["Register currency"].ToString();
                _Rate = 1;
                Supplier = WorkingDataTable[3].Rows[0]["Owner name"].ToString().Trim();
                SupplierAddress = WorkingDataTable[3].Rows[0]["Owner Address"].ToString().Trim();
            }
            // Passing false means the option values also choose the accounts and their IDs for the
            // new document.
            return FillAccountsProps(WorkingDataTable[4], false);
        }

        // Takes the accounts named in the 'Supply operations' options; with OmmitAccount only the
        // flags and the saved parent account for buyer are read (the document keeps its own accounts).
        private bool FillAccountsProps(DataTable ParDT, bool OmmitAccount = false)
        {
            // Zero rows means the 'Supply operations' section itself is missing. Error 51208 is
            // logged with the options query as its command.
            if (ParDT.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51208, "", "", MySaveDataToDatabase[4].SQL_SELECT_String, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            foreach (DataRow DR in ParDT.Rows)
            {
                string KeyName = DR["KeyName"].ToString();
                string Value = DR["ValueString"].ToString().Trim();
                // Keys that match none of these texts are ignored, including the null key returned
                // for a section without options.
                if (OmmitAccount == false)
                {
                    if (KeyName == "Parent account for buyer") { _ParentForBuyerAccount = Value; }
                    if (KeyName == "Incomes account for supply") { _IncomesAccountForSupply = Value; }
                    if (KeyName == "Incomes account for zero VAT supply") { _IncomesAccountForZeroVAT = Value; }
                    if (KeyName == "Incomes account for untaxed supply") { _IncomesAccountForUntaxed = Value; }
                    if (KeyName == "Expense account for free supply") { _ExpenseAccountForFreeSupply = Value; }
                    if (KeyName == "Expense account for item write off") { _ExpenseForWriteOffAccount = Value; }
                    if (KeyName == "Payable VAT account") { _PayableVATAccount = Value; }
                    if (KeyName == "Payable excise account") { _PayableExciseAccount = Value; }
                    if (KeyName == "Expense account for fixed asset write off") { _ExpenseAccountForFixedAssetWriteOff = Value; }
                }
                if (KeyName == "Always reflect information in accounting entries after performing a managerial operation")
                {
                    ReflectInformationInEntries = MyORIS_Tools.GetBooleanValue(Value);
                }
                if (KeyName == "Show cost of goods") { ShowCostOfGoods = MyORIS_Tools.GetBooleanValue(Value); }
                if (KeyName == "Allow goods to be supplied for less than cost") { AllowGoodsToBeSuppliedForLessThanCost = MyORIS_Tools.GetBooleanValue(Value); }
                // The buyer parent account is also copied into the Saved field in both modes.
                if (KeyName == "Parent account for buyer") { _ParentForBuyerAccountSaved = Value; }
            }
            if (OmmitAccount)
            {
                // Only the saved parent account is resolved to an ID here, with quotes doubled.
                // The document's other account IDs stay as loaded.
                _OA_ParentForBuyerAccountsIDSaved = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + _ParentForBuyerAccountSaved.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                return true;
            }
            DataTable DT = new DataTable();
            string[] Accounts = { _ParentForBuyerAccount, _IncomesAccountForSupply, _IncomesAccountForZeroVAT, _IncomesAccountForUntaxed, _ExpenseAccountForFreeSupply, _ExpenseForWriteOffAccount, _PayableVATAccount, _PayableExciseAccount, _ExpenseAccountForFixedAssetWriteOff };
            string InList = "";
            foreach (string Account in Accounts)
            {
                // Builds a Unicode IN list, so accounts 1410 and 6110 give N'1410',N'6110'. An
                // option left empty adds N'', and quotes inside names are doubled.
                InList += (InList == "" ? "" : ",") + "N'" + Account.Replace("'", "''") + "'";
            }
            if (MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID],[Account] FROM [OA_Accounts] WHERE [Account] IN (" + InList + ")", DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            // The checks are not exclusive, so one account named in several options fills each of
            // their IDs. Names with no matching account keep ID 0, which IDOrNull later saves as
            // NULL.
            foreach (DataRow DR in DT.Rows)
            {
                string Account = DR["Account"].ToString();
                int AccountID = MyORIS_Tools.GetIntValue(DR["OA_AccountsID"].ToString());
                // The parent account's ID goes both to the document and to the Saved copy.
                if (Account == _ParentForBuyerAccount) { _OA_ParentForBuyerAccountsID = AccountID; _OA_ParentForBuyerAccountsIDSaved = AccountID; }
                if (Account == _IncomesAccountForSupply) { _OA_IncomesAccountForSupplyID = AccountID; }
                if (Account == _IncomesAccountForZeroVAT) { _OA_IncomesAccountForZeroVATID = AccountID; }
                if (Account == _IncomesAccountForUntaxed) { _OA_IncomesAccountForUntaxedID = AccountID; }
                if (Account == _ExpenseAccountForFreeSupply) { _OA_ExpenseAccountForFreeSupplyID = AccountID; }
                if (Account == _ExpenseForWriteOffAccount) { _OA_ExpenseForWriteOffAccountsID = AccountID; }
                if (Account == _PayableVATAccount) { _OA_PayableVATAccountsID = AccountID; }
                if (Account == _PayableExciseAccount) { _OA_PayableExciseAccountsID = AccountID; }
                if (Account == _ExpenseAccountForFixedAssetWriteOff) { _OA_ExpenseAccountForFixedAssetWriteOffID = AccountID; }
            }
            return true;
        }

        /// <summary>
        /// Returns the yearly maximum number for the supply operation transaction type plus one, or
        /// 0 when that type can't be resolved.
        /// </summary>
        public int GetNewNumericDocumentNumber(System.DateTime DocumentDate)
        {
            int CurrentYear = DocumentDate.Year;
            if (GetTransactionTypeForSupplyOperation() == false)
            {
                return 0;
            }
            // For a date in year Y the range runs from Y-1-1 inclusive to (Y+1)-1-1 exclusive. If
            // the maximum in that range is 41, the result is 42.
            string SQL_Expr = "SELECT MAX(NumericDocumentNumber) FROM [OA_Transactions] WHERE [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() + " AND [DocumentDate]>='" + CurrentYear.ToString() + "-1-1' AND [DocumentDate]<'" + (CurrentYear + 1).ToString() + "-1-1'";
            return MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue(SQL_Expr, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString()) + 1;
        }

        /// <summary>
        /// Compares the text TransactionDocumentNumber with other documents of the same type and
        /// year. A null number is compared as empty, and an unresolved type gives false.
        /// </summary>
        public bool AlreadyExistsNumericDocumentNumber(int ExcludeOA_TransactionsID, System.DateTime DocumentDate, int NumericDocumentNumber)
        {
            int CurrentYear = DocumentDate.Year;
            if (GetTransactionTypeForSupplyOperation() == false)
            {
                return false;
            }
            // A non-zero ExcludeOA_TransactionsID leaves the document itself out of the count, so
            // saving an edited document does not find its own number.
            string SQL_Expr = "SELECT COUNT(*) AS CNT FROM [OA_Transactions] WHERE [DocumentNumber]='" + (TransactionDocumentNumber ?? "").Replace("'", "''") + "' AND [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() + " AND [DocumentDate]>='" + CurrentYear.ToString() + "-1-1' AND [DocumentDate]<'" + (CurrentYear + 1).ToString() + "-1-1'" + ((ExcludeOA_TransactionsID != 0) ? "  AND [OA_TransactionsID]<>" + ExcludeOA_TransactionsID.ToString() : "");
            return MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue(SQL_Expr, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString()) > 0;
        }

        private static object IDOrNull(int ID)
        {
            // Zero marks an unset reference and is stored as DBNull. Any other value is stored as
            // the ID.
            return ID == 0 ? (object)System.DBNull.Value : ID;
        }

        /// <summary>
        /// Copies the fields into header row 0. It fails with error 51146 when no row was loaded,
        /// and it also fails when the transaction type can't be resolved.
        /// </summary>
        private bool SetProperties()
        {
            if (DataTable_.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51146, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            if (GetTransactionTypeForSupplyOperation() == false)
            {
                return false;
            }
            DataRow Row = DataTable_.Rows[0];
            // The document is always saved as an ordinary transaction, not an opening balance.
            Row["IsStartBalance"] = 0;
            Row["DocumentDate"] = _DocumentDate;
            // While BOTransaction has no entries, the transaction date follows the document date
            // and is pushed to BOTransaction. Once entries exist, BOTransaction's own date is
            // kept.
            if (BOTransaction.EntriesListView.Rows.Count == 0)
            {
                Row["TransactionDate"] = _DocumentDate;
                BOTransaction.TransactionDate = _DocumentDate;
            }
            else
            {
                Row["TransactionDate"] = BOTransaction.TransactionDate;
            }
            Row["SupplierID"] = IDOrNull(SupplierID);
            Row["Supplier"] = Supplier;
            Row["SupplierAddress"] = SupplierAddress;
            Row["SupplierAddressID"] = IDOrNull(_SupplierAddressesID);
            Row["BuyerID"] = IDOrNull(_BuyerID);
            Row["ReceiverID"] = IDOrNull(_ReceiverID);
            Row["ReceiverAddress"] = ReceiverAddress;
            Row["ReceiverAddressID"] = IDOrNull(_ReceiverAddressesID);
            Row["OA_CostCentreID"] = IDOrNull(_OA_CostCentreID);
            Row["Amount"] = _Amount;
            Row["OA_CurrenciesID"] = IDOrNull(_OA_CurrenciesID);
            // The register-currency rule from the load is applied again here, in case the currency
            // changed since then.
            if (_OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
            {
                _IsRateFixed = false;
                _Rate = 1;
            }
            Row["Rate"] = _Rate; Row["IsRateFixed"] = _IsRateFixed;
            Row["DocumentComment"] = DocumentComment;
            Row["NumericDocumentNumber"] = _DocumentNumber;
            Row["DocumentNumber"] = _TransactionDocumentNumber;
            Row["OA_TransactionTypesID"] = OA_TransactionTypesID;
            Row["OA_ParentForBuyerAccountsID"] = IDOrNull(_OA_ParentForBuyerAccountsID);
            Row["OA_IncomesAccountForSupplyID"] = IDOrNull(_OA_IncomesAccountForSupplyID);
            Row["OA_IncomeAccountForZeroVATID"] = IDOrNull(_OA_IncomesAccountForZeroVATID);
            Row["OA_IncomeAccountForUntaxedID"] = IDOrNull(_OA_IncomesAccountForUntaxedID);
            Row["OA_ExpenseAccountForFreeSupplyID"] = IDOrNull(_OA_ExpenseAccountForFreeSupplyID);
            Row["OA_ExpenseForWriteOffAccountsID"] = IDOrNull(_OA_ExpenseForWriteOffAccountsID);
            Row["OA_PayableVATAccountsID"] = IDOrNull(_OA_PayableVATAccountsID);
            Row["OA_PayableExciseAccountsID"] = IDOrNull(_OA_PayableExciseAccountsID);
            Row["OA_ExpenseAccountForFixedAssetWriteOffID"] = IDOrNull(_OA_ExpenseAccountForFixedAssetWriteOffID);
            Row["RS_Waybill_ID"] = IDOrNull(RS_Waybill_ID);
            // Empty RS numbers are saved as NULL, like zero IDs.
            Row["RS_Waybill_Number"] = string.IsNullOrEmpty(RS_Waybill_Number) ? (object)System.DBNull.Value : RS_Waybill_Number;
            Row["RS_VAT_ID"] = IDOrNull(RS_VAT_ID);
            Row["RS_VAT_Number"] = string.IsNullOrEmpty(RS_VAT_Number) ? (object)System.DBNull.Value : RS_VAT_Number;
            Row["RS_TaxDocument_ID"] = IDOrNull(RS_TaxDocument_ID);
            Row["RS_TaxDocument_Number"] = string.IsNullOrEmpty(RS_TaxDocument_Number) ? (object)System.DBNull.Value : RS_TaxDocument_Number;
            Row["VAT"] = _VAT;
            Row["Excise"] = _Excise;
            Row["DebitorCreditorVATType"] = _DebitorCreditorVATType;
            Row["OwnerVATType"] = _OwnerVATType;
            Row["OA_SalePriceTypesID"] = IDOrNull(_OA_SalePriceTypesID);
            // The due date is written only when it is set, and NULL otherwise.
            if (IsDueDateNULL) { Row["DueDate"] = System.DBNull.Value; } else { Row["DueDate"] = _DueDate; }
            Row["OA_StatusID"] = IDOrNull(_OA_StatusID);
            return true;
        }

        public bool Update()
        {
            // The steps run in a fixed order. Totals are summed from the items first so the header
            // carries them. Header and item permissions are checked before any transaction opens.
            // BOTransaction is saved before the detail tables because its ID becomes this
            // document's key.
            this.CalculateTotals();
            if (SetProperties() == false) { return false; }
            if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false) { return false; };
            if (this.CheckProperties(UpdateAction) == false) { return false; };

            // Called before the items permission check, which receives ItemsDataTable.
            Fill_ItemsDataTable("OA_ManagerialEntriesID");
            if (ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_SupplyOperationItems", "OA_ManagerialEntries", ref MySaveDataToDatabase[2].PermissionWHERE_String, ItemsDataTable) == false) { return false; };
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            BOTransaction.ActionSource = this.GetType().Name;
            // A BOTransaction failure is rolled back without adding an error here.
            if (BOTransaction.Update(true, false) == false)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }
            _ID = BOTransaction.ID;
            // The key goes into header row 0 before the save, and the saver also receives it by
            // reference.
            WorkingDataTable[0].Rows[0][IDFieldName] = _ID;

            // Links are set only after BOTransaction.Update, whose entries list then holds the
            // OA_EntriesID values.
            this.SetOA_EntriesIDToItemsDataTable();
            bool SaveOK = MyORIS_Tools.SaveOneToManyDataToDatabase(1, ref _ID, -1, "", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (SaveOK == false)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "JaldaDor", 0);
                return false;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

        // Links each item line to the entry CreateTransactionEntries made for it (ManagerialSequenceNumber).
        private void SetOA_EntriesIDToItemsDataTable()
        {
            // Nothing changes when the entries list lacks ManagerialSequenceNumber. Otherwise all
            // links are cleared first, so a line whose entry is gone ends up with DBNull.
            if (BOTransaction.EntriesListView.Columns.Contains("ManagerialSequenceNumber"))
            {
                for (int J = 0; J < ItemsDataTable.Rows.Count; J++)
                {
                    ItemsDataTable.Rows[J]["OA_EntriesID"] = System.DBNull.Value;
                }
                for (int J = 0; J < BOTransaction.EntriesListView.Rows.Count; J++)
                {
                    int OperationSequenceNumberOfEntry = MyORIS_Tools.GetIntValue(BOTransaction.EntriesListView.Rows[J]["ManagerialSequenceNumber"].ToString());
                    // Negative numbers link to no line. An entry numbered 3 links to the item
                    // whose SequenceNumber is 3, and only to the first such item.
                    if (OperationSequenceNumberOfEntry >= 0)
                    {
                        DataRow[] FoundItemRow = ItemsDataTable.Select("[SequenceNumber]=" + OperationSequenceNumberOfEntry);
                        if (FoundItemRow.Length > 0)
                        {
                            FoundItemRow[0]["OA_EntriesID"] = BOTransaction.EntriesListView.Rows[J]["OA_EntriesID"];
                        }
                    }
                }
                // Makes the new link values the rows' current state.
                ItemsDataTable.AcceptChanges();
            }
        }

        /// <summary>
        /// Loads the whole document with its BOTransaction and checks delete permission on the
        /// header and the items. It then runs the saver and deletes the transaction in one database
        /// transaction, and either failure rolls everything back.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError) == false) { return false; }
            UpdateAction = ActionTypeENUM.ActionType_Delete;
            if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false) { return false; };
            if (ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_SupplyOperationItems", "OA_ManagerialEntries", ref MySaveDataToDatabase[2].PermissionWHERE_String, ItemsDataTable) == false) { return false; };
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // Slot 0 is flagged OnlyCheckPermissions for this save. The transaction itself is
            // deleted afterwards by BOTransaction.Delete.
            MySaveDataToDatabase[0].OnlyCheckPermissions = true;
            bool SaveOK = MyORIS_Tools.SaveOneToManyDataToDatabase(2, ref _ID, -1, "Code", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (SaveOK == false)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Delete", "JaldaDor", 0);
                return false;
            }
            BOTransaction.ActionSource = this.GetType().Name;
            if (BOTransaction.Delete(_ID, ActiveDatabase, true) == false)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

        /// <summary>
        /// Returns the live items view, so edits on it fire the handlers attached at load.
        /// </summary>
        public DataTable GetDataTableItems()
        {
            return ItemsView;
        }

        /// <summary>
        /// Returns the entries list of the current BOTransaction.
        /// </summary>
        public DataTable GetDataTableTransactionEntries()
        {
            return BOTransaction.EntriesListView;
        }

        private string RecordVisualizer()
        {
            // Gives the key field, the ID and the text document number in brackets, followed by a
            // newline.
            return IDFieldName + "=" + _ID.ToString() + " [" + TransactionDocumentNumber + "]\n";
        }

        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError() == true)
            {
                return false;
            }
            // Evaluation copies allow at most 200 ordinary transactions. With 200 existing, an
            // insert is refused but an update passes. With 201 existing, both are refused, and
            // deletes are never limited.
            if (ActiveDatabase.EvaluationCopy && UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                int CurCount = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT COUNT(*) FROM OA_Transactions WHERE IsStartBalance=0", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if ((UpdateAction == ActionTypeENUM.ActionType_Insert && CurCount >= 200) || (UpdateAction == ActionTypeENUM.ActionType_Update && CurCount > 200))
                {
                    ActiveDatabase.ErrorAdd(51205, "", "<T>You have reached the maximum number of transactions allowed.</T> (200)", "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }
            }
            // Only the date parts are compared, so a due date on the document's own day passes
            // even when its time is earlier.
            if (!IsDueDateNULL && _DueDate.Date < _DocumentDate.Date)
            {
                ActiveDatabase.ErrorAdd(51234, "", "<T>Due date</T> [" + _DueDate.ToString("dd.MM.yyyy") + "] < <T>Document date</T> [" + _DocumentDate.ToString("dd.MM.yyyy"), "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }

        // With "Allow goods to be supplied for less than cost" off, no line may be priced under
        // the unit cost that GetUnitCost put on it.
        private bool CheckCostOfGoods()
        {
            // Deleted lines and lines without a unit cost are skipped. The first line priced below
            // cost, such as 9.5 against 10, logs an error and stops the check.
            if (AllowGoodsToBeSuppliedForLessThanCost)
            {
                return true;
            }
            foreach (DataRow Row in ItemsView.Rows)
            {
                if (Row.RowState != DataRowState.Deleted && Row["Unit cost"] != System.DBNull.Value
                    && MyORIS_Tools.GetDoubleValue(Row["Price"].ToString(), 8) < MyORIS_Tools.GetDoubleValue(Row["Unit cost"].ToString(), 8))
                {
                    ActiveDatabase.ErrorAdd(0, "", "<T>Goods can not be supplied for less than cost.</T>" + TransactionsID_AndEntryIndexMessage(Row), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckCostOfGoods", "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }

        private void RiseTotalsEvent()
        {
            // When ak is not null, pending item changes are accepted, the totals are recalculated,
            // and the three totals are passed to ak.
            if (ak != null)
            {
                ItemsView.AcceptChanges();
                this.CalculateTotals();
                ak(_Amount, _VAT, _Excise);
            }
        }

        private void CalculateTotals()
        {
            // Sums Amount, VAT and Excise over lines that are not deleted, replacing the previous
            // totals.
            _Amount = 0;
            _VAT = 0;
            _Excise = 0;
            foreach (DataRow Row in ItemsView.Rows)
            {
                if (Row.RowState != DataRowState.Deleted)
                {
                    _Amount += MyORIS_Tools.GetDoubleValue(Row["Amount"].ToString(), 8);
                    _VAT += MyORIS_Tools.GetDoubleValue(Row["VAT"].ToString(), 8);
                    _Excise += MyORIS_Tools.GetDoubleValue(Row["Excise"].ToString(), 8);
                }
            }
        }

        private void OnRowDelete(object sender, DataRowChangeEventArgs args)
        {
            // After a deletion the totals are refreshed first, then the numbering.
            this.RiseTotalsEvent();
            this.ReasignSequenceNumberSequenceNumber();
        }

        private void ReasignSequenceNumberSequenceNumber()
        {
            ItemsView.AcceptChanges();
            for (int i = 0; i < ItemsView.Rows.Count; i++)
            {
                ItemsView.Rows[i]["SequenceNumber"] = i + 1;
            }
            ItemsView.AcceptChanges();
        }

        private void OnTableNewRow(object sender, DataTableNewRowEventArgs args)
        {
            ResetingFlag = true;
            // The new row is not yet in Rows, so Count + 1 gives the next number: with 4 lines it
            // gets 5. ResetingFlag is true only during this assignment.
            args.Row["SequenceNumber"] = ItemsView.Rows.Count + 1;
            ResetingFlag = false;
        }

        // The default rate applies when owner and item are VAT-registered (0) and the buyer is
        // registered or undefined (0, -1); other combinations carry no VAT.
        private int GenerateVATRate(int OwnerVATType, int ItemVATType, int DebitorCreditorVATType)
        {
            // Any single failing condition gives 0. A zero-rated buyer gets 0 even when owner and
            // item are both registered.
            if (OwnerVATType != (int)VATTypeENUM.Standard || ItemVATType != (int)VATTypeItemENUM.Standard
                || (DebitorCreditorVATType != (int)VATTypeENUM.Standard && DebitorCreditorVATType != (int)VATTypeENUM.Undefined))
            {
                return 0;
            }
            return VATRate;
        }

        // A VAT-inclusive price loses its VAT when owner and item are registered and the buyer is
        // zero-rated or untaxed: 118 at 18 becomes 100.
        private double GeneratePriceWithoutVAT(int OwnerVATType, int ItemVATType, int DebitorCreditorVATType, double Price)
        {
            // With no buyer (_BuyerID 0) the price is always kept. The 100.0 keeps the division in
            // floating point.
            if (_BuyerID == 0 || OwnerVATType != (int)VATTypeENUM.Standard || ItemVATType != (int)VATTypeItemENUM.Standard
                || (DebitorCreditorVATType != (int)VATTypeENUM.ZeroRate && DebitorCreditorVATType != (int)VATTypeENUM.Untaxed))
            {
                return Price;
            }
            return Price / (1 + VATRate / 100.0);
        }
    }
}
