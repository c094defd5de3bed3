/*
 * Loads, creates, copies, saves and deletes a return to supplier. The document is held in two
 * places: the five WorkingDataTable parts, and BOTransaction, which holds the accounting
 * transaction and its entries. GetProperties (for a saved document) or PrepareNewProperties (for a
 * new one) fills the fields and tables and hooks the item-line events. Update writes the fields
 * back, turns the item view lines into OA_ManagerialEntries rows, and saves the transaction and
 * the lines in one database transaction; Delete removes them the same way. While lines are edited,
 * the item-line handlers keep each row's sequence number, totals, unit and stock figures in step.
 * All reads and writes use ActiveDatabase's connections and transaction objects.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using GalmeBex;

namespace OA_BusinessObject
{
    // Reading, saving and deleting a return to supplier, written after ReturnFromCustomer, whose
    // document has the same layout: [0] OA_Transactions, [1] items view, [2] OA_ManagerialEntries,
    // [3] the operation's view row (ParametersBrief for a new one), [4] the 'Return to supplier
    // operations' options; the item line handlers after WriteOffOperation's (both take stock out).
    public partial class ReturnToSupplier : IDisposable
    {
        /// <summary>
        /// Reads a saved document into the fields and WorkingDataTable. It returns false when the
        /// transaction, the read permission, the read itself or the header row is missing. With
        /// GetPropertiesFromTheBase false, BOTransaction is not reloaded; Duplicate uses this to
        /// read the lines before turning BOTransaction into a new transaction. pIgnoreError only
        /// decides whether a missing header row is logged; a failed read is always logged.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetPropertiesFromTheBase = true, bool pIgnoreError = true)
        {
            if (GetPropertiesFromTheBase)
            {
                // BOTransaction is loaded first; if it can't be read, the document is not read
                // either.
                if (BOTransaction.Get(_ID, ActiveDatabase, pIgnoreError) == false)
                {
                    return false;
                }
            }
            // UpdateAction must be set before ClearPublicVariables, which zeroes _ID only for an
            // insert. An update or delete therefore keeps _ID, and the WHERE strings below are
            // built from it.
            UpdateAction = pUpdateAction;
            this.ClearPublicVariables();
            // When IsTableReadable reports false, the method returns false without adding an error
            // of its own.
            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
            {
                return false;
            }
            // The first four parts are filtered on _ID: the header row, the item view lines in
            // SequenceNumber order, the editable OA_ManagerialEntries rows, and the header's view
            // row. Parts marked TableIsNotForUpdate are only read. OA_ManagerialEntries takes its
            // permission from the items view.
            MyORIS_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);
            MySaveDataToDatabase[0].TableName = TableName; MySaveDataToDatabase[0].ID_FieldName = IDFieldName; MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate; MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID; MySaveDataToDatabase[0].ViewForPermission = ViewName;
            MySaveDataToDatabase[1].TableName = "ViewOA_ReturnToSupplierOperationItems"; MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID"; MySaveDataToDatabase[1].WHERE_String = "WHERE OA_TransactionsID = " + _ID; MySaveDataToDatabase[1].ORDERBY_String = "SequenceNumber"; MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[2].TableName = "OA_ManagerialEntries"; MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID"; MySaveDataToDatabase[2].WHERE_String = "WHERE OA_TransactionsID = " + _ID; MySaveDataToDatabase[2].ViewForPermission = "ViewOA_ReturnToSupplierOperationItems";
            MySaveDataToDatabase[3].TableName = ViewName; MySaveDataToDatabase[3].WHERE_String = "WHERE " + IDFieldName + " = " + _ID; MySaveDataToDatabase[3].TableIsNotForUpdate = true;
            // The RIGHT JOIN keeps the section row even when it has no child options, so an
            // existing section always returns at least one row, with a null KeyName when it has no
            // options.
            MySaveDataToDatabase[4].SQL_SELECT_String = "SELECT [A].[KeyName],[A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Return to supplier operations'"; MySaveDataToDatabase[4].TableIsNotForUpdate = true;
            // On failure the tools' error number, description and failing command are logged, and
            // nothing below runs.
            if (MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            // The three tables are taken by position, so the part order above must match.
            // ItemsView holds the lines callers edit through GetDataTableItems; ItemsDataTable
            // holds the rows saved to OA_ManagerialEntries.
            DataTable_ = WorkingDataTable[0];
            ItemsView = WorkingDataTable[1];
            ItemsDataTable = WorkingDataTable[2];
            // These handlers react to edits of ItemsView: a new line gets the next SequenceNumber,
            // and a deleted line triggers totals and renumbering.
            ItemsView.TableNewRow += new DataTableNewRowEventHandler(this.OnTableNewRow);
            ItemsView.ColumnChanging += new DataColumnChangeEventHandler(this.OnColumnChanging);
            ItemsView.RowDeleted += new DataRowChangeEventHandler(this.OnRowDelete);
            // An insert may have no header row. For an update or delete, a missing row means the
            // ID was not found; this is logged only when pIgnoreError is false.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!(pIgnoreError))
                {
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                }
                return false;
            }
            // The WHERE string selects a single ID, so row 0 is the document. A null DocumentDate
            // keeps the server time that ClearPublicVariables set.
            DataRow Row = DataTable_.Rows[0];
            if (!(System.DBNull.Value.Equals(Row["DocumentDate"])))
            {
                _DocumentDate = MyORIS_Tools.GetDateTimeValue((System.DateTime)Row["DocumentDate"], true);
                InitDocumentDate = _DocumentDate;
            }
            // IsDueDateNULL is cleared only when a due date is stored. While it stays true,
            // SetProperties writes DBNull back.
            if (!(System.DBNull.Value.Equals(Row["DueDate"])))
            {
                IsDueDateNULL = false;
                _DueDate = MyORIS_Tools.GetDateTimeValue((System.DateTime)Row["DueDate"], true);
            }
            // ID columns are read as text through GetIntValue. On saving, SetProperties turns a 0
            // ID back into DBNull through IDOrNull.
            _SellerID = MyORIS_Tools.GetIntValue(Row["SellerID"].ToString());
            _SupplierID = MyORIS_Tools.GetIntValue(Row["SupplierID"].ToString());
            SupplierAddress = Row["SupplierAddress"].ToString().Trim();
            _SupplierAddressesID = MyORIS_Tools.GetIntValue(Row["SupplierAddressID"].ToString());
            Receiver = Row["Receiver"].ToString().Trim();
            ReceiverAddress = Row["ReceiverAddress"].ToString().Trim();
            _ReceiverAddressesID = MyORIS_Tools.GetIntValue(Row["ReceiverAddressID"].ToString());
            _OA_CostCentreID = MyORIS_Tools.GetIntValue(Row["OA_CostCentreID"].ToString());
            _Amount = MyORIS_Tools.GetDoubleValue(Row["Amount"].ToString(), 8);
            _OA_CurrenciesID = MyORIS_Tools.GetIntValue(Row["OA_CurrenciesID"].ToString());
            // A document stored without a currency falls back to the register currency. The
            // currency name set here is replaced by the view's Currency column when row 3 exists.
            if (_OA_CurrenciesID == 0)
            {
                _OA_CurrenciesID = ActiveDatabase.RegisterCurrenciesID;
                _Currency = ActiveDatabase.RegisterCurrency;
            }
            Rate = MyORIS_Tools.GetDoubleValue(Row["Rate"].ToString(), 8);
            IsRateFixed = MyORIS_Tools.GetBooleanValue(Row["IsRateFixed"].ToString());
            // In the register currency the rate is always 1 and never fixed, whatever was stored.
            // SetProperties applies the same rule before saving.
            if (_OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
            {
                IsRateFixed = false;
                Rate = 1;
            }
            OA_TransactionTypesID = MyORIS_Tools.GetIntValue(Row["OA_TransactionTypesID"].ToString());
            DocumentComment = Row["DocumentComment"].ToString().Trim();
            // NumericDocumentNumber is the yearly counter that GetNewNumericDocumentNumber
            // continues; DocumentNumber is the text kept in _TransactionDocumentNumber.
            // InitDocumentNumber keeps the counter as loaded.
            _DocumentNumber = MyORIS_Tools.GetIntValue(Row["NumericDocumentNumber"].ToString());
            _TransactionDocumentNumber = Row["DocumentNumber"].ToString().Trim();
            InitDocumentNumber = _DocumentNumber;
            _OA_ParentAccountOfSupplierID = MyORIS_Tools.GetIntValue(Row["OA_ParentAccountOfSupplierID"].ToString());
            _OA_PurchasedItemReturnAccountID = MyORIS_Tools.GetIntValue(Row["OA_PurchasedItemReturnAccountID"].ToString());
            _OA_ExpenseForWriteOffAccountsID = MyORIS_Tools.GetIntValue(Row["OA_ExpenseForWriteOffAccountsID"].ToString());
            _OA_ExpenseAccountForFixedAssetWriteOffID = MyORIS_Tools.GetIntValue(Row["OA_ExpenseAccountForFixedAssetWriteOffID"].ToString());
            _OA_PayedVATAccountID = MyORIS_Tools.GetIntValue(Row["OA_PayedVATAccountID"].ToString());
            _OA_PayedExciseAccountsID = MyORIS_Tools.GetIntValue(Row["OA_PayedExciseAccountsID"].ToString());
            // _ID is re-read from the row itself, so after the read it holds the stored value.
            _ID = MyORIS_Tools.GetIntValue(Row[IDFieldName].ToString());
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
            _OA_StatusID = MyORIS_Tools.GetIntValue(Row["OA_StatusID"].ToString());

            // Display names (codes, names, account texts) come only from the view row. When that
            // row is missing they keep the empty values ClearPublicVariables gave them.
            if (WorkingDataTable[3].Rows.Count > 0)
            {
                DataRow ViewRow = WorkingDataTable[3].Rows[0];
                _DocumentalConfirm = MyORIS_Tools.GetBooleanValue(ViewRow["Documental confirm"].ToString());
                _SellerCode = ViewRow["Seller code"].ToString().Trim();
                _SellerName = ViewRow["Seller name"].ToString().Trim();
                _SupplierCode = ViewRow["Supplier code"].ToString().Trim();
                _SupplierName = ViewRow["Supplier name"].ToString().Trim();
                _CostCentreName = MyORIS_Tools.GetStringValue(ViewRow["Cost centre"].ToString().Trim());
                _Status = MyORIS_Tools.GetStringValue(ViewRow["Status"].ToString());
                _Currency = MyORIS_Tools.GetStringValue(ViewRow["Currency"].ToString().Trim());
                _ParentAccountOfSupplier = MyORIS_Tools.GetStringValue(ViewRow["Parent account of supplier"].ToString().Trim());
                _PurchasedItemReturnAccount = MyORIS_Tools.GetStringValue(ViewRow["Purchased item return account"].ToString().Trim());
                _ExpenseForWriteOffAccount = MyORIS_Tools.GetStringValue(ViewRow["Expense account for item write off"].ToString().Trim());
                _ExpenseAccountForFixedAssetWriteOff = MyORIS_Tools.GetStringValue(ViewRow["Expense account for fixed asset write off"].ToString().Trim());
                _PayedVATAccount = MyORIS_Tools.GetStringValue(ViewRow["Payed VAT account"].ToString().Trim());
                _PayedExciseAccount = MyORIS_Tools.GetStringValue(ViewRow["Payed excise account"].ToString().Trim());
            }
            // A saved document keeps the account IDs read above. With OmmitAccount true,
            // FillAccountsProps reads only the reflect flag and the saved parent account of
            // supplier.
            if (FillAccountsProps(WorkingDataTable[4], true) == false) { return false; };
            return true;
        }

        /// <summary>
        /// Starts a new document on the given database. All defaults come from
        /// PrepareNewProperties, whose result is returned.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties();
        }

        /// <summary>
        /// Copies a saved document into a new, unsaved one. Lines and fields are read under an
        /// update action without reloading BOTransaction, and AddNew then makes BOTransaction a
        /// fresh transaction. The date becomes the server's current date without its time, unless
        /// SetCurrentDate is false. Confirmation and all RS links are cleared.
        /// </summary>
        public bool Duplicate(DataBase pActiveDataBase, int pID, bool SetCurrentDate = true)
        {
            ActiveDatabase = pActiveDataBase;
            _ID = pID;
            if (GetProperties(ActionTypeENUM.ActionType_Update, false) == false) { return false; }
            BOTransaction.AddNew(ActiveDatabase, false);
            if (SetCurrentDate)
            {
                _DocumentDate = MyTools.GetServerDateTime(ActiveDatabase).Date;
            }
            // The number is taken after the date is settled, because numbering restarts each year:
            // a copy dated into a new year gets that year's next number.
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);
            _DocumentalConfirm = false;
            RS_Waybill_ID = 0; RS_Waybill_Number = "";
            RS_VAT_ID = 0; RS_VAT_Number = "";
            RS_TaxDocument_ID = 0; RS_TaxDocument_Number = "";
            // With _ID 0 and an insert action, Update saves a new header. Clearing the line IDs
            // below makes every line a new OA_ManagerialEntries row.
            _ID = 0;
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            // Both tables lose their IDs. Fill_ItemsDataTable then drops the ItemsDataTable rows
            // whose ID reads as 0 and adds one new row per view line.
            ClearIDs(ItemsView, "OA_ManagerialEntriesID");
            ClearIDs(ItemsDataTable, "OA_ManagerialEntriesID");
            return true;
        }

        /// <summary>
        /// Sets the given ID column of every row to DBNull, then calls AcceptChanges so the cleared
        /// rows are Unchanged and carry no pending edit.
        /// </summary>
        private void ClearIDs(DataTable RelatedDT, string IDFieldNameInRelatedDT)
        {
            foreach (DataRow Row in RelatedDT.Rows)
            {
                Row[IDFieldNameInRelatedDT] = System.DBNull.Value;
            }
            RelatedDT.AcceptChanges();
        }

        /// <summary>
        /// Resets every field to the values of an empty document. Owner data is fetched first
        /// because Receiver, ReceiverAddress and the owner VAT type come from MyOwner. _ID survives
        /// unless the action is an insert.
        /// </summary>
        private void ClearPublicVariables()
        {
            MyOwner.Get(ActiveDatabase, true);
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                _ID = 0;
            }
            // The document date starts as the server's date and time, not the client's.
            _DocumentDate = MyTools.GetServerDateTime(ActiveDatabase);
            InitDocumentDate = _DocumentDate;
            _SellerID = 0; _SellerCode = ""; _SellerName = "";
            _SupplierID = 0; _SupplierCode = ""; _SupplierName = "";
            SupplierAddress = ""; _SupplierAddressesID = 0;
            Receiver = MyOwner.Name;
            ReceiverAddress = MyOwner.Address; _ReceiverAddressesID = 0;
            _OA_CostCentreID = 0; _CostCentreName = "";
            _OA_StatusID = 0; _Status = "";
            _OA_CurrenciesID = 0; _Currency = "";
            _OA_ParentAccountOfSupplierID = 0; _ParentAccountOfSupplier = "";
            _OA_ParentAccountOfSupplierIDSaved = 0; _ParentAccountOfSupplierSaved = "";
            _OA_PurchasedItemReturnAccountID = 0; _PurchasedItemReturnAccount = "";
            _OA_ExpenseForWriteOffAccountsID = 0; _ExpenseForWriteOffAccount = "";
            _OA_ExpenseAccountForFixedAssetWriteOffID = 0; _ExpenseAccountForFixedAssetWriteOff = "";
            _OA_PayedVATAccountID = 0; _PayedVATAccount = "";
            _OA_PayedExciseAccountsID = 0; _PayedExciseAccount = "";
            IsRateFixed = false; Rate = 0;
            _Amount = 0; _VAT = 0; _Excise = 0;
            OA_TransactionTypesID = 0;
            DocumentComment = "";
            _DocumentNumber = 0; _TransactionDocumentNumber = "";
            // The due date starts equal to the document date but is flagged null, so no due date
            // is stored until IsDueDateNULL is cleared.
            _DueDate = _DocumentDate;
            IsDueDateNULL = true;
            RS_Waybill_ID = 0; RS_Waybill_Number = "";
            RS_VAT_ID = 0; RS_VAT_Number = "";
            RS_TaxDocument_ID = 0; RS_TaxDocument_Number = "";
            _DocumentalConfirm = false;
            _OwnerVATType = (int)MyOwner.VATType;
            _DebitorCreditorVATType = 0;
        }

        /// <summary>
        /// Builds an empty new document. BOTransaction becomes a new transaction and the fields are
        /// reset and numbered. Every part is then read against ID 0, the value _ID holds for a new
        /// document. Defaults come from the parameters row with OA_ParametersID 1 and from the
        /// section's options.
        /// </summary>
        private bool PrepareNewProperties()
        {
            BOTransaction.AddNew(ActiveDatabase, false);
            // Insert must be set before ClearPublicVariables so that _ID is zeroed. The document
            // number then uses the server date that call set.
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            this.ClearPublicVariables();
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);
            MyORIS_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);
            MySaveDataToDatabase[0].TableName = TableName; MySaveDataToDatabase[0].ID_FieldName = IDFieldName; MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate; MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0"; MySaveDataToDatabase[0].ViewForPermission = ViewName;
            MySaveDataToDatabase[1].TableName = "ViewOA_ReturnToSupplierOperationItems"; MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID"; MySaveDataToDatabase[1].WHERE_String = "WHERE OA_ManagerialEntriesID = 0"; MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[2].TableName = "OA_ManagerialEntries"; MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID"; MySaveDataToDatabase[2].WHERE_String = "WHERE OA_ManagerialEntriesID = 0"; MySaveDataToDatabase[2].ViewForPermission = "ViewOA_ReturnToSupplierOperationItems";
            // Part 3 differs from GetProperties: instead of the document's view row, it reads the
            // parameters brief. Its cost centre, register currency and owner are copied below.
            MySaveDataToDatabase[3].TableName = "ViewOA_ParametersBrief"; MySaveDataToDatabase[3].ID_FieldName = "OA_ParametersID"; MySaveDataToDatabase[3].WHERE_String = "WHERE OA_ParametersID = 1"; MySaveDataToDatabase[3].TableIsNotForUpdate = true;
            MySaveDataToDatabase[4].SQL_SELECT_String = "SELECT [A].[KeyName],[A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Return to supplier operations'"; MySaveDataToDatabase[4].TableIsNotForUpdate = true;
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
            if (WorkingDataTable[3].Rows.Count > 0)
            {
                _OA_CostCentreID = MyORIS_Tools.GetIntValue(WorkingDataTable[3].Rows[0]["OA_CostCentreID"].ToString());
                _CostCentreName = WorkingDataTable[3].Rows[0]["Cost centre name"].ToString();
                _OA_CurrenciesID = MyORIS_Tools.GetIntValue(WorkingDataTable[3].Rows[0]["RegisterCurrenciesID"].ToString());
                _Currency = WorkingDataTable[3].Rows[0]["Register currency"].ToString();
                // The default currency is the register currency, so the rate is 1.
                Rate = 1;
                Receiver = WorkingDataTable[3].Rows[0]["Owner name"].ToString().Trim();
                ReceiverAddress = WorkingDataTable[3].Rows[0]["Owner Address"].ToString().Trim();
            }
            // A new document takes all its accounts from the options, so OmmitAccount is false
            // here.
            return FillAccountsProps(WorkingDataTable[4], false);
        }

        // Takes the accounts named in the 'Return to supplier operations' options; with OmmitAccount
        // only the flag and the saved parent account of supplier are read (the document keeps its own accounts).
        private bool FillAccountsProps(DataTable ParDT, bool OmmitAccount = false)
        {
            // Zero rows means the 'Return to supplier operations' section itself is missing; the
            // logged error carries the options query.
            if (ParDT.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51208, "", "", MySaveDataToDatabase[4].SQL_SELECT_String, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            // Keys not handled here are ignored. When a key appears twice, the later row wins.
            foreach (DataRow DR in ParDT.Rows)
            {
                // Keys are compared exactly, including case and spacing; values are trimmed first.
                string KeyName = DR["KeyName"].ToString();
                string Value = DR["ValueString"].ToString().Trim();
                if (OmmitAccount == false)
                {
                    if (KeyName == "Parent account of supplier") { _ParentAccountOfSupplier = Value; }
                    if (KeyName == "Purchased item return account") { _PurchasedItemReturnAccount = Value; }
                    if (KeyName == "Expense account for item write off") { _ExpenseForWriteOffAccount = Value; }
                    if (KeyName == "Expense account for fixed asset write off") { _ExpenseAccountForFixedAssetWriteOff = Value; }
                    if (KeyName == "Payed VAT account") { _PayedVATAccount = Value; }
                    if (KeyName == "Payed excise account") { _PayedExciseAccount = Value; }
                }
                // The reflect flag is read in both modes, and the parent account of supplier is
                // always also kept as the saved value.
                if (KeyName == "Always reflect information in accounting entries after performing a managerial operation")
                {
                    ReflectInformationInEntries = MyORIS_Tools.GetBooleanValue(Value);
                }
                if (KeyName == "Parent account of supplier") { _ParentAccountOfSupplierSaved = Value; }
            }
            if (OmmitAccount)
            {
                // Only the saved parent account text is turned into an ID, with quotes doubled
                // inside the N'...' literal. The document's own account IDs stay as GetProperties
                // read them.
                _OA_ParentAccountOfSupplierIDSaved = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + _ParentAccountOfSupplierSaved.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                return true;
            }
            DataTable DT = new DataTable();
            // Each account text is quoted for the IN list with its quotes doubled: the texts A'B
            // and 631 give N'A''B',N'631'. An empty option still enters the list, as N''.
            string[] Accounts = { _ParentAccountOfSupplier, _PurchasedItemReturnAccount, _ExpenseForWriteOffAccount, _ExpenseAccountForFixedAssetWriteOff, _PayedVATAccount, _PayedExciseAccount };
            string InList = "";
            foreach (string Account in Accounts)
            {
                InList += (InList == "" ? "" : ",") + "N'" + Account.Replace("'", "''") + "'";
            }
            // When the lookup fails, the error is logged, false is returned, and the account IDs
            // stay at the zeros ClearPublicVariables set.
            if (MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID],[Account] FROM [OA_Accounts] WHERE [Account] IN (" + InList + ")", DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            // IDs are matched back by text, not by position. Two options naming the same account
            // both get its ID, and a text with no account keeps ID 0. The parent account's ID is
            // also copied to the saved ID.
            foreach (DataRow DR in DT.Rows)
            {
                string Account = DR["Account"].ToString();
                int AccountID = MyORIS_Tools.GetIntValue(DR["OA_AccountsID"].ToString());
                if (Account == _ParentAccountOfSupplier) { _OA_ParentAccountOfSupplierID = AccountID; _OA_ParentAccountOfSupplierIDSaved = AccountID; }
                if (Account == _PurchasedItemReturnAccount) { _OA_PurchasedItemReturnAccountID = AccountID; }
                if (Account == _ExpenseForWriteOffAccount) { _OA_ExpenseForWriteOffAccountsID = AccountID; }
                if (Account == _ExpenseAccountForFixedAssetWriteOff) { _OA_ExpenseAccountForFixedAssetWriteOffID = AccountID; }
                if (Account == _PayedVATAccount) { _OA_PayedVATAccountID = AccountID; }
                if (Account == _PayedExciseAccount) { _OA_PayedExciseAccountsID = AccountID; }
            }
            return true;
        }

        /// <summary>
        /// Returns the next counter for this document's type and year: the highest
        /// NumericDocumentNumber among OA_Transactions of that type in the year, plus one. If the
        /// highest is 41, the result is 42. It returns 0 when the transaction type can't be
        /// resolved.
        /// </summary>
        public int GetNewNumericDocumentNumber(System.DateTime DocumentDate)
        {
            int CurrentYear = DocumentDate.Year;
            if (GetTransactionTypeForReturnToSupplierOperation() == false)
            {
                return 0;
            }
            // The year bounds are written as Y-1-1 literals, the lower inclusive and the upper
            // exclusive, so any time on the year's last day still counts.
            string SQL_Expr = "SELECT MAX(NumericDocumentNumber) FROM [OA_Transactions] WHERE [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() + " AND [DocumentDate]>='" + CurrentYear.ToString() + "-1-1' AND [DocumentDate]<'" + (CurrentYear + 1).ToString() + "-1-1'";
            return MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue(SQL_Expr, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString()) + 1;
        }

        /// <summary>
        /// Counts OA_Transactions of this type, in the document date's year, whose DocumentNumber
        /// text equals the current TransactionDocumentNumber (null is treated as empty). A nonzero
        /// ExcludeOA_TransactionsID leaves that transaction out, so a saved document does not match
        /// itself. Returns false when the type can't be resolved.
        /// </summary>
        public bool AlreadyExistsNumericDocumentNumber(int ExcludeOA_TransactionsID, System.DateTime DocumentDate, int NumericDocumentNumber)
        {
            int CurrentYear = DocumentDate.Year;
            if (GetTransactionTypeForReturnToSupplierOperation() == false)
            {
                return false;
            }
            string SQL_Expr = "SELECT COUNT(*) AS CNT FROM [OA_Transactions] WHERE [DocumentNumber]='" + (TransactionDocumentNumber ?? "").Replace("'", "''") + "' AND [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() + " AND [DocumentDate]>='" + CurrentYear.ToString() + "-1-1' AND [DocumentDate]<'" + (CurrentYear + 1).ToString() + "-1-1'" + ((ExcludeOA_TransactionsID != 0) ? "  AND [OA_TransactionsID]<>" + ExcludeOA_TransactionsID.ToString() : "");
            return MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue(SQL_Expr, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString()) > 0;
        }

        /// <summary>
        /// Maps the unset ID 0 to DBNull, so optional foreign key columns are stored empty instead
        /// of as 0; any other value is returned boxed, unchanged.
        /// </summary>
        private static object IDOrNull(int ID)
        {
            return ID == 0 ? (object)System.DBNull.Value : ID;
        }

        /// <summary>
        /// Copies the fields into the header row before saving. It fails with a logged error when
        /// DataTable_ has no row, and returns false when the transaction type can't be resolved.
        /// </summary>
        private bool SetProperties()
        {
            if (DataTable_.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51146, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            if (GetTransactionTypeForReturnToSupplierOperation() == false)
            {
                return false;
            }
            DataRow Row = DataTable_.Rows[0];
            // The header is always saved as an ordinary transaction, never a start balance, so it
            // counts toward the evaluation limit in CheckProperties.
            Row["IsStartBalance"] = 0;
            Row["DocumentDate"] = _DocumentDate;
            // While BOTransaction has no entries, the transaction date follows the document date.
            // Once entries exist, the transaction's own date is kept.
            if (BOTransaction.EntriesListView.Rows.Count == 0)
            {
                Row["TransactionDate"] = _DocumentDate;
                BOTransaction.TransactionDate = _DocumentDate;
            }
            else
            {
                Row["TransactionDate"] = BOTransaction.TransactionDate;
            }
            Row["SellerID"] = IDOrNull(_SellerID);
            Row["SupplierID"] = IDOrNull(_SupplierID);
            Row["SupplierAddress"] = SupplierAddress;
            Row["SupplierAddressID"] = IDOrNull(_SupplierAddressesID);
            Row["Receiver"] = Receiver;
            Row["ReceiverAddress"] = ReceiverAddress;
            Row["ReceiverAddressID"] = IDOrNull(_ReceiverAddressesID);
            Row["OA_CostCentreID"] = IDOrNull(_OA_CostCentreID);
            Row["Amount"] = _Amount;
            Row["OA_CurrenciesID"] = IDOrNull(_OA_CurrenciesID);
            // As in GetProperties, a register-currency document is saved with rate 1 and not
            // fixed, and the fields themselves are changed too.
            if (_OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
            {
                IsRateFixed = false;
                Rate = 1;
            }
            Row["Rate"] = Rate; Row["IsRateFixed"] = IsRateFixed;
            Row["DocumentComment"] = DocumentComment;
            Row["NumericDocumentNumber"] = _DocumentNumber;
            Row["DocumentNumber"] = _TransactionDocumentNumber;
            Row["OA_TransactionTypesID"] = OA_TransactionTypesID;
            Row["OA_ParentAccountOfSupplierID"] = IDOrNull(_OA_ParentAccountOfSupplierID);
            Row["OA_PurchasedItemReturnAccountID"] = IDOrNull(_OA_PurchasedItemReturnAccountID);
            Row["OA_ExpenseForWriteOffAccountsID"] = IDOrNull(_OA_ExpenseForWriteOffAccountsID);
            Row["OA_ExpenseAccountForFixedAssetWriteOffID"] = IDOrNull(_OA_ExpenseAccountForFixedAssetWriteOffID);
            Row["OA_PayedVATAccountID"] = IDOrNull(_OA_PayedVATAccountID);
            Row["OA_PayedExciseAccountsID"] = IDOrNull(_OA_PayedExciseAccountsID);
            Row["RS_Waybill_ID"] = IDOrNull(RS_Waybill_ID);
            // Empty RS numbers are stored as DBNull, like zero IDs.
            Row["RS_Waybill_Number"] = string.IsNullOrEmpty(RS_Waybill_Number) ? (object)System.DBNull.Value : RS_Waybill_Number;
            Row["RS_VAT_ID"] = IDOrNull(RS_VAT_ID);
            Row["RS_VAT_Number"] = string.IsNullOrEmpty(RS_VAT_Number) ? (object)System.DBNull.Value : RS_VAT_Number;
            Row["RS_TaxDocument_ID"] = IDOrNull(RS_TaxDocument_ID);
            Row["RS_TaxDocument_Number"] = string.IsNullOrEmpty(RS_TaxDocument_Number) ? (object)System.DBNull.Value : RS_TaxDocument_Number;
            Row["VAT"] = _VAT;
            Row["Excise"] = _Excise;
            Row["DebitorCreditorVATType"] = _DebitorCreditorVATType;
            Row["OwnerVATType"] = _OwnerVATType;
            // DueDate is stored as DBNull while IsDueDateNULL is set, whatever _DueDate holds.
            if (IsDueDateNULL) { Row["DueDate"] = System.DBNull.Value; } else { Row["DueDate"] = _DueDate; }
            Row["OA_StatusID"] = IDOrNull(_OA_StatusID);
            return true;
        }

        /// <summary>
        /// Saves the document. Totals come first, so the header's Amount, VAT and Excise equal the
        /// sums of the undeleted lines. Header fields, permissions and checks follow, all before
        /// any database transaction begins. Returns false at the first failing step; failures after
        /// the transaction begins roll it back.
        /// </summary>
        public bool Update()
        {
            this.CalculateAmountAndExpenceSums(ref _Amount, ref _VAT, ref _Excise);
            if (SetProperties() == false) { return false; }
            // Permission is checked against the header row just written, and part 0's
            // PermissionWHERE_String is passed by reference for the save.
            if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false) { return false; };
            if (this.CheckProperties(UpdateAction) == false) { return false; };

            // Lines are rebuilt into ItemsDataTable before their permission check, because that
            // check is given ItemsDataTable.
            Fill_ItemsDataTable("OA_ManagerialEntriesID");
            if (ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_ReturnToSupplierOperationItems", "OA_ManagerialEntries", ref MySaveDataToDatabase[2].PermissionWHERE_String, ItemsDataTable) == false) { return false; };
            // Begin fills IsExternalDBTransaction, which every rollback and the commit below
            // receive.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            BOTransaction.ActionSource = this.GetType().Name;
            // The accounting transaction is saved first: its ID becomes this document's ID, and
            // its entries' IDs are linked to the lines next.
            if (BOTransaction.Update(true, false) == false)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }
            // A new document gets its ID only here; writing it into row 0 makes the header save
            // under the transaction's ID.
            _ID = BOTransaction.ID;
            WorkingDataTable[0].Rows[0][IDFieldName] = _ID;

            // This must follow BOTransaction.Update, after which the entries carry their
            // OA_EntriesID. SaveOneToManyDataToDatabase then saves the parts.
            this.SetOA_EntriesIDToItemsDataTable();
            bool SaveOK = MyORIS_Tools.SaveOneToManyDataToDatabase(1, ref _ID, -1, "", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            // A failure here also rolls back the BOTransaction changes, since both ran inside the
            // same database transaction.
            if (SaveOK == false)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "JaldaDor", 0);
                return false;
            }
            // The commit runs only when both saves succeeded.
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

        // Links each item line to the entry CreateTransactionEntries made for it (ManagerialSequenceNumber).
        private void SetOA_EntriesIDToItemsDataTable()
        {
            // Nothing changes when the entries list has no ManagerialSequenceNumber column.
            // Otherwise every line's OA_EntriesID is cleared first, so a line with no matching
            // entry ends with none.
            if (BOTransaction.EntriesListView.Columns.Contains("ManagerialSequenceNumber"))
            {
                for (int J = 0; J < ItemsDataTable.Rows.Count; J++)
                {
                    ItemsDataTable.Rows[J]["OA_EntriesID"] = System.DBNull.Value;
                }
                for (int J = 0; J < BOTransaction.EntriesListView.Rows.Count; J++)
                {
                    int OperationSequenceNumberOfEntry = MyORIS_Tools.GetIntValue(BOTransaction.EntriesListView.Rows[J]["ManagerialSequenceNumber"].ToString());
                    // Entries numbered below 0 are skipped. An entry numbered 3 is written to the
                    // first line whose SequenceNumber is 3.
                    if (OperationSequenceNumberOfEntry >= 0)
                    {
                        DataRow[] FoundItemRow = ItemsDataTable.Select("[SequenceNumber]=" + OperationSequenceNumberOfEntry);
                        if (FoundItemRow.Length > 0)
                        {
                            FoundItemRow[0]["OA_EntriesID"] = BOTransaction.EntriesListView.Rows[J]["OA_EntriesID"];
                        }
                    }
                }
                // AcceptChanges leaves the linked rows Unchanged.
                ItemsDataTable.AcceptChanges();
            }
        }

        /// <summary>
        /// Deletes a saved document. It is read first, reloading BOTransaction, and both permission
        /// checks run on the rows read. The lines and the transaction are then removed in one
        /// database transaction, committed only when both deletions succeed.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            // A delete starts from a fresh read, so the rows checked and deleted are the stored
            // ones, not edits held in memory.
            if (GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError) == false) { return false; }
            UpdateAction = ActionTypeENUM.ActionType_Delete;
            if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false) { return false; };
            if (ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_ReturnToSupplierOperationItems", "OA_ManagerialEntries", ref MySaveDataToDatabase[2].PermissionWHERE_String, ItemsDataTable) == false) { return false; };
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // Part 0 is flagged OnlyCheckPermissions. The transaction row itself is removed by
            // BOTransaction.Delete below, after the lines that refer to it by OA_TransactionsID.
            MySaveDataToDatabase[0].OnlyCheckPermissions = true;
            bool SaveOK = MyORIS_Tools.SaveOneToManyDataToDatabase(2, ref _ID, -1, "Code", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (SaveOK == false)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Delete", "JaldaDor", 0);
                return false;
            }
            BOTransaction.ActionSource = this.GetType().Name;
            // If deleting the transaction fails, the line deletion is rolled back with it.
            if (BOTransaction.Delete(_ID, ActiveDatabase, true) == false)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

        /// <summary>
        /// Returns the live ItemsView, not a copy, so edits made through it fire the line handlers
        /// and feed Update.
        /// </summary>
        public DataTable GetDataTableItems()
        {
            return ItemsView;
        }

        /// <summary>
        /// Returns BOTransaction's own entries table, the same one SetProperties and
        /// SetOA_EntriesIDToItemsDataTable read.
        /// </summary>
        public DataTable GetDataTableTransactionEntries()
        {
            return BOTransaction.EntriesListView;
        }

        /// <summary>
        /// Builds the record label placed before save and delete error texts: the ID field name,
        /// "=", the ID, the document number in brackets, and a line break.
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + " [" + TransactionDocumentNumber + "]\n";
        }

        /// <summary>
        /// Runs after SetProperties. Any error already pending on ActiveDatabase stops the save.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError() == true)
            {
                return false;
            }
            // An evaluation copy allows 200 transactions that are not start balances. With 200
            // stored, an insert is refused, while an update is refused only above 200, because the
            // edited document is already counted. Deletes are never limited.
            if (ActiveDatabase.EvaluationCopy && UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                int CurCount = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT COUNT(*) FROM OA_Transactions WHERE IsStartBalance=0", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if ((UpdateAction == ActionTypeENUM.ActionType_Insert && CurCount >= 200) || (UpdateAction == ActionTypeENUM.ActionType_Update && CurCount > 200))
                {
                    ActiveDatabase.ErrorAdd(51205, "", "<T>You have reached the maximum number of transactions allowed.</T> (200)", "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }
            }
            // Only dates are compared: a due date on an earlier calendar day than the document
            // date is refused, and the same day is allowed whatever the times.
            if (!IsDueDateNULL && _DueDate.Date < _DocumentDate.Date)
            {
                ActiveDatabase.ErrorAdd(51234, "", "<T>Due date</T> [" + _DueDate.ToString("dd.MM.yyyy") + "] < <T>Document date</T> [" + _DocumentDate.ToString("dd.MM.yyyy"), "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Totals are reported only when a handler is attached to ae. AcceptChanges first drops
        /// rows deleted from ItemsView, then ae receives the amount, VAT and excise sums.
        /// </summary>
        private void RiseTotalsEvent()
        {
            if (ae != null)
            {
                ItemsView.AcceptChanges();
                this.CalculateAmountAndExpenceSums(ref _Amount, ref _VAT, ref _Excise);
                ae(_Amount, _VAT, _Excise);
            }
        }

        /// <summary>
        /// Deleted rows are skipped because ADO.NET throws when their current values are read. For
        /// example, lines of 100 and 50 with the 50 line deleted give Amount 100. VAT and Excise
        /// are summed the same way.
        /// </summary>
        public void CalculateAmountAndExpenceSums(ref double Amount, ref double VAT, ref double Excise)
        {
            Amount = 0;
            VAT = 0;
            Excise = 0;
            foreach (DataRow Row in ItemsView.Rows)
            {
                if (Row.RowState != DataRowState.Deleted)
                {
                    Amount += MyORIS_Tools.GetDoubleValue(Row["Amount"].ToString(), 8);
                    VAT += MyORIS_Tools.GetDoubleValue(Row["VAT"].ToString(), 8);
                    Excise += MyORIS_Tools.GetDoubleValue(Row["Excise"].ToString(), 8);
                }
            }
        }

        /// <summary>
        /// Runs after a line is deleted: totals first, then numbering.
        /// </summary>
        private void OnRowDelete(object sender, DataRowChangeEventArgs args)
        {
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

        /// <summary>
        /// The new row is not in Rows yet, so Count + 1 is the next number: with 3 lines, the new
        /// one gets 4. ResetingFlag is true only while the number is written.
        /// </summary>
        private void OnTableNewRow(object sender, DataTableNewRowEventArgs args)
        {
            ResetingFlag = true;
            args.Row["SequenceNumber"] = ItemsView.Rows.Count + 1;
            ResetingFlag = false;
        }

        // Called by the form after the supplier's VAT type changed: each row's VAT rate follows the
        // new types, and unless pKeepPrice its price is taken out of VAT as a newly chosen item's is.
        public void RecalculateVATRateAndPrice(bool pKeepPrice = false)
        {
            foreach (DataRow Row in ItemsView.Rows)
            {
                int ItemVATType = MyDORVOTRO_Tools.GetIntValue(Row["Item VAT type"].ToString());
                // Each call without pKeepPrice divides the stored price again: 118 becomes 100,
                // and a second call makes about 84.75.
                if (!pKeepPrice)
                    Row["Price"] = GeneratePriceWithoutVAT(_OwnerVATType, ItemVATType, _DebitorCreditorVATType, MyDORVOTRO_Tools.GetDoubleValue(Row["Price"].ToString(), 8));
                Row["VATRate"] = GenerateVATRate(_OwnerVATType, ItemVATType, _DebitorCreditorVATType);
            }
        }

        // The default rate applies when owner and item are VAT-registered (0) and the supplier is
        // registered or undefined (0, -1); other combinations carry no VAT.
        private int GenerateVATRate(int OwnerVATType, int ItemVATType, int DebitorCreditorVATType)
        {
            if (OwnerVATType != (int)VATTypeENUM.Standard || ItemVATType != (int)VATTypeItemENUM.Standard
                || (DebitorCreditorVATType != (int)VATTypeENUM.Standard && DebitorCreditorVATType != (int)VATTypeENUM.Undefined))
            {
                return 0;
            }
            return VATRate;
        }

        // A VAT-inclusive price loses its VAT when owner and item are registered and the supplier
        // is zero-rated or untaxed: 118 at 18 becomes 100.
        private double GeneratePriceWithoutVAT(int OwnerVATType, int ItemVATType, int DebitorCreditorVATType, double Price)
        {
            if (OwnerVATType != (int)VATTypeENUM.Standard || ItemVATType != (int)VATTypeItemENUM.Standard
                || (DebitorCreditorVATType != (int)VATTypeENUM.ZeroRate && DebitorCreditorVATType != (int)VATTypeENUM.Untaxed))
            {
                return Price;
            }
            // VATRate is divided by 100.0 so the division happens in floating point; an integer 18
            // / 100 would give 0.
            return Price / (1 + VATRate / 100.0);
        }

        /// <summary>
        /// 0 for a new or duplicated document until Update saves it.
        /// </summary>
        public int ID
        {
            get { return _ID; }
        }

        /// <summary>
        /// Read from the view's Documental confirm column; false for new and duplicated documents.
        /// </summary>
        public bool DocumentalConfirm
        {
            get { return _DocumentalConfirm; }
        }

        /// <summary>
        /// Fills the line's item columns from an item ID given as text. "0" or "" clears the item,
        /// unit, cost unit, cost centre, account and register-unit columns and succeeds. An unknown
        /// ID clears only the ID, code and name and returns false. Any other text must be numeric,
        /// since int.Parse throws otherwise.
        /// </summary>
        private bool SetOA_ItemsID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if ((NewValue == "0") || (NewValue == ""))
            {
                CurrentRow["OA_ItemsID"] = 0;
                CurrentRow["Code"] = "";
                CurrentRow["Item"] = "";
                CurrentRow["OA_StockUnitsID"] = 0;
                CurrentRow["Unit"] = "";
                CurrentRow["OA_CostUnitID"] = 0;
                CurrentRow["Cost unit"] = "";
                CurrentRow["OA_CostCentreID"] = 0;
                CurrentRow["Cost centre"] = "";
                CurrentRow["OA_AccountsID"] = 0;
                CurrentRow["Item type"] = 0;
                CurrentRow["Register parent account"] = "";

                CurrentRow["Has a double registration unit"] = System.DBNull.Value;
                CurrentRow["Register unit"] = "";
                CurrentRow["OA_StockUnitsIDRegisterUnit"] = System.DBNull.Value;
                CurrentRow["Quantity in register unit"] = System.DBNull.Value;

                return true;
            }
            if (MyItem.GetByID(int.Parse( NewValue),ActiveDatabase,  true,0))
            {
                CurrentRow["OA_ItemsID"] = MyItem.ID;
                CurrentRow["Code"] = MyItem.Code;
                CurrentRow["Item"] = MyItem.Name;
                CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID;
                CurrentRow["Unit"] = MyItem.Unit;
                // The cost unit is written only when the item has one; otherwise the line keeps
                // its previous cost unit.
                if (MyItem.OA_CostUnitID != 0)
                {
                    CurrentRow["OA_CostUnitID"] = MyItem.OA_CostUnitID;
                    CurrentRow["Cost unit"] = MyItem.CostUnit;
                }
                // For a fixed asset, the cost centre comes from MyFixedAssets loaded with the same
                // ID. If that load fails, the line's cost centre is left as it was.
                if (MyItem.ItemType == ItemTypeENUM.FixedAsset)
                {
                    if (MyFixedAssets.GetByID(int.Parse(NewValue), ActiveDatabase, true))
                    {
                        CurrentRow["OA_CostCentreID"] = MyFixedAssets.OA_CostCentreID;
                        CurrentRow["Cost centre"] = MyFixedAssets.CostCentre;
                    }
                }
                CurrentRow["OA_AccountsID"] = MyItem.OA_AccountsID;
                CurrentRow["Item type"] = MyItem.ItemType;
                CurrentRow["Register parent account"] = MyItem.RegisterParentAccount;
                CurrentRow["OA_AccountsIDExpenseAccount"] = 0;
                CurrentRow["Item write-off expense account"] = "";

                // For an item with a double register unit, Unit and OA_StockUnitsID show its sale
                // unit, and the item's own unit moves to the register-unit columns. Otherwise
                // those columns are emptied.
                if (MyItem.HasDoubleRegisterUnit)
                {
                    CurrentRow["Unit"] = MyItem.SaleUnit;
                    CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID_SaleUnit;

                    CurrentRow["Has a double registration unit"] = MyItem.HasDoubleRegisterUnit;
                    CurrentRow["Register unit"] = MyItem.Unit;
                    CurrentRow["OA_StockUnitsIDRegisterUnit"] = MyItem.OA_StockUnitsID;
                }
                else
                {
                    CurrentRow["Has a double registration unit"] = System.DBNull.Value;
                    CurrentRow["Register unit"] = "";
                    CurrentRow["OA_StockUnitsIDRegisterUnit"] = System.DBNull.Value;
                    CurrentRow["Quantity in register unit"] = System.DBNull.Value;
                }

                CurrentRow["OA_AccountsIDExpenseAccount"] = MyItem.OA_AccountsIDExpenseAccount;
                CurrentRow["Item write-off expense account"] = MyItem.ItemWriteOffExpenseAccount;
            }
            else
            {
                CurrentRow["OA_ItemsID"] = 0;
                CurrentRow["Code"] = "";
                CurrentRow["Item"] = "";
                return false;
            }

            // Once the item and unit are in place, the line's stock figures are recomputed with
            // the unit now in the row.
            ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, MyDORVOTRO_Tools.GetStringValue(CurrentRow["Unit"].ToString()));

            return true;
        }

        /// <summary>
        /// Recomputes the line's Stock from account balances at the document date. Rows without an
        /// item, or with Item type "2", are left alone; Item type "1" also has Quantity reset and
        /// refilled from the same balances. Balances are looked up only for items with an account,
        /// in the line's cost centre or else the document's.
        /// </summary>
        private void ChangeFixedAssetQuantityAndCommodityStock(DataRow CurrentRow, String pUnit)
        {
            if ((MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()) != 0) && (CurrentRow["Item type"].ToString() != "2"))
            {
                if (CurrentRow["Item type"].ToString() == "1")
                {
                    CurrentRow["Quantity"] = 0;
                }
                CurrentRow["Stock"] = 0;
                if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_AccountsID"].ToString()) > 0)
                {
                    MyDPCCstruct.Date = _DocumentDate;
                    if ((MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_CostCentreID"].ToString()) != 0))
                    {
                        MyDPCCstruct.CostCentreIDs = CurrentRow["OA_CostCentreID"].ToString();
                    }
                    else
                    {
                        MyDPCCstruct.CostCentreIDs = OA_CostCentreID.ToString();
                    }
                    MyDPCCstruct.CurrenciesIDs = "";
                    MyDPCCstruct.CostUnitIDs = "";
                    MyDPCCstruct.ShowStockValues = true;
                    // An empty unit leaves MyAccountBalances.SaleUnit as an earlier call set it.
                    if (pUnit != "")
                    {
                        MyAccountBalances.SaleUnit = pUnit;
                    }
                    // Balances are read for Item type "1", or for other types only when
                    // LicenseManagerialAccounting is 1 and FillStockOfGoods is set; otherwise
                    // Stock stays 0.
                    if ((ActiveDatabase.LicenseManagerialAccounting == 1 && FillStockOfGoods) || CurrentRow["Item type"].ToString() == "1")
                    {
                        int OA_AccountsID = MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_AccountsID"].ToString()), AccountCategoryENUM.Item,
                                                                            MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()), ActiveDatabase, true);
                        // The item's own account under its parent account is found, and balances
                        // for this document's _ID are read, filtered on that account. On failure
                        // the method stops, leaving the zeros set above.
                        if (!MyAccountBalances.ListFillData(ActiveDatabase, ref AccountDatatable, MyDPCCstruct, 0, _ID, 0,
                                    "[OA_AccountsID]=" + OA_AccountsID.ToString(), "", false, false, false, 0, pUnit))
                        {
                            return;
                        }

                        // Balance rows of the chosen cost centre are summed: rows of 5 and 3 give
                        // Stock 8.
                        DataRow[] DefaultCurrencyDRs = AccountDatatable.Select("[OA_CostCentreID]=" + MyDPCCstruct.CostCentreIDs);
                        for (int k = 0; k < DefaultCurrencyDRs.Length; k++)
                        {
                            if (CurrentRow["Item type"].ToString() == "1")
                            {
                                CurrentRow["Quantity"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Quantity"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DefaultCurrencyDRs[k]["Stock balance"].ToString(), 8);
                            }
                            CurrentRow["Stock"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Stock"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DefaultCurrencyDRs[k]["Stock balance"].ToString(), 8);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the line's item from a code; an empty code changes nothing and returns true. The
        /// code is first tried with GetIDAndWeightByCode. When that yields an item, the line takes
        /// the item and the returned weight as Quantity, and false is returned. Otherwise the code
        /// is looked up in OA_Items, and an unknown code is logged.
        /// </summary>
        private bool SetItem(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            string DBValue = "";

            if (NewValue == "")
            {
                return true;
            }
            double Weight = 0;
            DBValue=MyItem.GetIDAndWeightByCode(NewValue, ref Weight, ActiveDatabase);
            if(DBValue!="" && SetOA_ItemsID(DBValue,CurrentRow))
            {
                // ResetingFlag is false only while the weight is written to Quantity, then set
                // back to true.
                ResetingFlag=false;
                CurrentRow["Quantity"] = Weight;
                ResetingFlag =true;
                return false;
            }

            // The fallback looks only at OA_Items.Code, with the code's quotes doubled. DBValue is
            // the item ID as text, or empty when nothing matched.
            DBValue = MyDORVOTRO_Tools.GetValue("OA_ItemsID", "OA_Items", "Code =N'" + NewValue.Replace("'", "''") + "'",
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            

            if (DBValue == "")
            {
                ActiveDatabase.ErrorAdd(51159, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow),
                        "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetItem", "JaldaDor");
                return false;
            }

            return SetOA_ItemsID(DBValue, CurrentRow);

        }

        /// <summary>
        /// Sets the line's unit by name. PrevRate and NewRate start at 1. An item must already be
        /// set and the name must exist in OA_StockUnits; otherwise an error is logged and false
        /// returned. Stock is recomputed for the new unit, then RealSetStockUnit checks the found
        /// unit ID against the item.
        /// </summary>
        private bool SetUnit(string NewValue, DataRow CurrentRow, ref Double PrevRate, ref Double NewRate)
        {
            PrevRate = 1;
            NewRate = 1;
            ResetingFlag = true;
            // The unit can only follow the item, whose ID is read from the row.
            int ItemID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString());
            if (ItemID == 0)
            {
                ActiveDatabase.ErrorAdd(51162, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow),
                        "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetUnit", "JaldaDor");
                return false;
            }

            if (NewValue == "")
            {
                ActiveDatabase.ErrorAdd(51144, "", TransactionsID_AndEntryIndexMessage(CurrentRow),
                        "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetUnit", "JaldaDor");
                return false;
            }
            String StockUnitID="";
            StockUnitID = MyDORVOTRO_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "Unit =N'" + NewValue.Replace("'", "''") + "'",
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (StockUnitID == "")
            {
                ActiveDatabase.ErrorAdd(51159, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow),
                        "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetUnit", "JaldaDor");
                return false;
            }
            ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, NewValue);

            return RealSetStockUnit(ItemID, StockUnitID, CurrentRow , ref PrevRate,ref NewRate);

        }

        /// <summary>
        /// Works like SetUnit but takes the unit ID. The unit's name is looked up and written to
        /// Unit before stock is recomputed and the unit is checked.
        /// </summary>
        private bool SetOA_StockUnitsID(string NewValue, DataRow CurrentRow, ref Double PrevRate, ref Double NewRate)
        {
            PrevRate = 1;
            NewRate = 1;
            ResetingFlag = true;
            int ItemID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString());
            if (ItemID == 0)
            {
                ActiveDatabase.ErrorAdd(51162, "", "[" + NewValue + "] <T>Item should be specified before specifying unit !</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow),
                        "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetUnit", "JaldaDor");
                return false;
            }
            if (NewValue == "")
            {
                ActiveDatabase.ErrorAdd(51144, "", TransactionsID_AndEntryIndexMessage(CurrentRow),
                        "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetUnit", "JaldaDor");
                return false;
            }
            String Unit = "";
            Unit = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits", "OA_StockUnitsID =" + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(),
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            CurrentRow["Unit"] = Unit;
            ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, Unit);

            return RealSetStockUnit(ItemID, NewValue, CurrentRow, ref PrevRate, ref NewRate);
        }

        /// <summary>
        /// Checks that NewValue, a unit ID, is the item's stock unit or one of its related units in
        /// ItemUnitsView, and reports the Measure of the previous and the new unit. An item with a
        /// double register unit is instead put back on its sale unit, and false is returned.
        /// Example: the previous unit is the stock unit (PrevRate 1) and the new unit has Measure
        /// 12, so NewRate is 12.
        /// </summary>
        private bool RealSetStockUnit(int OA_ItemsID, string NewValue, DataRow CurrentRow, ref Double PrevRate, ref Double NewRate)
        {
            if (!MyItem.GetByID(OA_ItemsID, ActiveDatabase, true, 0))
            {
                return false;
            }

            if (MyItem.HasDoubleRegisterUnit)
            {
                CurrentRow["Unit"] = MyItem.SaleUnit;
                CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID_SaleUnit;
                return false;
            }
            // A unit other than the item's stock unit must appear in ItemUnitsView; when
            // ItemUnitsView is empty, every other unit is refused.
            if (MyDORVOTRO_Tools.GetIntValue(NewValue) != MyItem.OA_StockUnitsID)
            {
                if (MyItem.ItemUnitsView.Rows.Count == 0)
                {
                    ActiveDatabase.ErrorAdd(51161, "", "[" + NewValue + "] <T>Unit does not belong to item units!</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow),
                            "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetUnit", "JaldaDor");
                    return false;
                }
                DataRow[] DRs;
                DRs = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewValue + "'");
                if (DRs.Length == 0)
                {
                    ActiveDatabase.ErrorAdd(51161, "", "[" + NewValue + "] <T>Unit does not belong to item units!</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow),
                            "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetUnit", "JaldaDor");
                    return false;
                }
            }
            // The row's OA_StockUnitsID still holds the previous unit here, since neither caller
            // has written the new ID yet; that unit's Measure becomes PrevRate.
            if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_StockUnitsID"].ToString()) != MyItem.OA_StockUnitsID)
            {
                DataRow[] DRs;
                DRs = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + CurrentRow["OA_StockUnitsID"].ToString() + "'");
                if (DRs.Length != 0)
                {
                    PrevRate = MyDORVOTRO_Tools.GetDoubleValue(DRs[0]["Measure"].ToString(), 8);
                }
            }
            if (MyDORVOTRO_Tools.GetIntValue(NewValue) != MyItem.OA_StockUnitsID)
            {
                DataRow[] DRs;
                DRs = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewValue + "'");
                if (DRs.Length != 0)
                {
                    NewRate = MyDORVOTRO_Tools.GetDoubleValue(DRs[0]["Measure"].ToString(), 8);
                }
            }
            return true;

        }


        /// <summary>
        /// Builds the location part of line error messages: the transaction ID when saved, the
        /// line's OA_ManagerialEntriesID when it has one, and its 1-based position, so the third
        /// row reads Entry number [3].
        /// </summary>
        private string TransactionsID_AndEntryIndexMessage(DataRow CurrentRow)
        {
            string Message = "\n" + ((_ID == 0) ? "" : "OA_TransactionsID [" + _ID.ToString() + "] ");
            if (CurrentRow == null)
            {
                return Message;
            }
            return Message + ((MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ManagerialEntriesID"].ToString()) == 0) ? "" : "OA_ManagerialEntriesID [" + CurrentRow["OA_ManagerialEntriesID"].ToString() + "]") +
                             " <T>Entry number</T> [" + (CurrentRow.Table.Rows.IndexOf(CurrentRow) + 1).ToString() + "]";
        }

        // Sums the net return value per (cost centre, cost unit); empty parts take the document's
        // cost centre and the database's cost unit.
        private void FillIncomeAccs(DataTable IncomeAccs, double ItemIncomes, int pOA_CostCentreID, int pOA_CostUnitID)
        {
            int OA_CostCentreID_Local = pOA_CostCentreID;
            if (OA_CostCentreID_Local == 0) OA_CostCentreID_Local = OA_CostCentreID;
            int OA_CostUnitID_Local = pOA_CostUnitID;
            if (OA_CostUnitID_Local == 0) OA_CostUnitID_Local = ActiveDatabase.OA_CostUnitID;
            // Two lines, one in cost centre 0 and one in 5, with document centre 5 and database
            // cost unit 2, both add to the (5, 2) row: 100 and 50 give 150.
            DataRow[] FindRow = IncomeAccs.Select("[OA_CostCentreID]=" + OA_CostCentreID_Local + " AND [OA_CostUnitID]=" + OA_CostUnitID_Local);
            if (FindRow.Length == 0)
            {
                DataRow NewRow = IncomeAccs.NewRow();
                NewRow["OA_CostCentreID"] = OA_CostCentreID_Local;
                NewRow["OA_CostUnitID"] = OA_CostUnitID_Local;
                NewRow["IncomeValue"] = ItemIncomes;
                IncomeAccs.Rows.Add(NewRow);
            }
            else
            {
                FindRow[0]["IncomeValue"] = MyORIS_Tools.GetDoubleValue(FindRow[0]["IncomeValue"].ToString(), 8) + ItemIncomes;
            }
        }

        // True when the line's write-off account, cost centre or cost unit (empty parts taken from
        // the document) differs from the previous line's, which it then stores.
        private bool PrevExpenceAccountIsDiff(int pOA_ExpenseForWriteOffAccountsID, int pOA_CostCentreID, int pOA_CostUnitID,
            ref int SavedOA_ExpenseForWriteOffAccountsID, ref int SavedOA_CostCentreID, ref int SavedOA_CostUnitID)
        {
            int OA_ExpenseForWriteOffAccountsID_Local = pOA_ExpenseForWriteOffAccountsID;
            if (OA_ExpenseForWriteOffAccountsID_Local == 0) OA_ExpenseForWriteOffAccountsID_Local = OA_ExpenseForWriteOffAccountsID;
            int OA_CostCentreID_Local = pOA_CostCentreID;
            if (OA_CostCentreID_Local == 0) OA_CostCentreID_Local = OA_CostCentreID;
            int OA_CostUnitID_Local = pOA_CostUnitID;
            if (OA_CostUnitID_Local == 0) OA_CostUnitID_Local = ActiveDatabase.OA_CostUnitID;
            // With saved values (10, 5, 2), a line with account 0 (document write-off account 10),
            // centre 5 and unit 2 gives false. A line in centre 6 gives true, and the saved values
            // become (10, 6, 2).
            if ((OA_ExpenseForWriteOffAccountsID_Local != SavedOA_ExpenseForWriteOffAccountsID) ||
                (SavedOA_CostCentreID != OA_CostCentreID_Local) ||
                (SavedOA_CostUnitID != OA_CostUnitID_Local))
            {
                SavedOA_ExpenseForWriteOffAccountsID = OA_ExpenseForWriteOffAccountsID_Local;
                SavedOA_CostCentreID = OA_CostCentreID_Local;
                SavedOA_CostUnitID = OA_CostUnitID_Local;
                return true;
            }
            return false;
        }

        // Brings the item lines of the view into OA_ManagerialEntries rows (as ReturnFromCustomer does).
        public void Fill_ItemsDataTable(string RelTableIdFieldName)
        {
            DataRow Row;
            int J;
            //First delete rows from ItemsDataTable
            for (J = ItemsDataTable.Rows.Count - 1; J >= 0; J += -1)
            {
                // Rows are visited from the end, because deleting a row in state Added removes it
                // from the collection at once. Rows without an ID, and rows whose ID is no longer
                // in ItemsView, are deleted.
                if (MyORIS_Tools.GetIntValue(ItemsDataTable.Rows[J][RelTableIdFieldName].ToString()) == 0)
                {
                    ItemsDataTable.Rows[J].Delete();
                }
                else
                {
                    if (MyORIS_Tools.FindInDataTable(ItemsView, RelTableIdFieldName, ItemsDataTable.Rows[J][RelTableIdFieldName].ToString()) == (-1))
                    {
                        ItemsDataTable.Rows[J].Delete();
                    }
                }
            }
            // AcceptChanges removes the deleted rows from ItemsDataTable itself, leaving only rows
            // still matched to a view line.
            ItemsDataTable.AcceptChanges();
            bool AddRow = false;
            // Second pass, one ItemsDataTable row per view line: a line with a positive ID found
            // in ItemsDataTable updates that row, and any other line gets a new row added at the
            // end.
            for (int I = 0; I < ItemsView.Rows.Count; I++)
            {
                AddRow = false;
                int FindRes = -1;
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[I][RelTableIdFieldName].ToString()) > 0)
                {
                    FindRes = MyORIS_Tools.FindInDataTable(ItemsDataTable, RelTableIdFieldName, ItemsView.Rows[I][RelTableIdFieldName].ToString());
                }
                if (FindRes == (-1))
                {
                    AddRow = true;
                }
                if (AddRow == true)
                {
                    Row = ItemsDataTable.NewRow();
                }
                else
                {
                    Row = ItemsDataTable.Rows[FindRes];
                }
                // Zero IDs are written as DBNull, as IDOrNull does in SetProperties; amounts,
                // prices and rates are copied as they stand.
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[I]["OA_TransactionsID"].ToString()) == 0)
                {
                    Row["OA_TransactionsID"] = System.DBNull.Value;
                }
                else
                {
                    Row["OA_TransactionsID"] = ItemsView.Rows[I]["OA_TransactionsID"];
                }
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[I]["OA_ItemsID"].ToString()) == 0)
                {
                    Row["OA_ItemsID"] = System.DBNull.Value;
                }
                else
                {
                    Row["OA_ItemsID"] = ItemsView.Rows[I]["OA_ItemsID"];
                }
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[I]["OA_StockUnitsID"].ToString()) == 0)
                {
                    Row["OA_StockUnitsID"] = System.DBNull.Value;
                }
                else
                {
                    Row["OA_StockUnitsID"] = ItemsView.Rows[I]["OA_StockUnitsID"];
                }
                Row["Amount"] = ItemsView.Rows[I]["Amount"];
                Row["Price"] = ItemsView.Rows[I]["Price"];
                Row["Excise"] = ItemsView.Rows[I]["Excise"];
                Row["ExciseRate"] = ItemsView.Rows[I]["ExciseRate"];
                Row["Quantity"] = ItemsView.Rows[I]["Quantity"];
                Row["VAT"] = ItemsView.Rows[I]["VAT"];
                Row["VATRate"] = ItemsView.Rows[I]["VATRate"];
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[I]["OA_EntriesID"].ToString()) == 0)
                {
                    Row["OA_EntriesID"] = System.DBNull.Value;
                }
                else
                {
                    Row["OA_EntriesID"] = ItemsView.Rows[I]["OA_EntriesID"];
                }
                Row["SequenceNumber"] = ItemsView.Rows[I]["SequenceNumber"];
                // View columns with display names map to table columns: Unit prime cost to
                // UnitPrimeCost, and the RS item code, name and unit to ItemCode, Item and Unit,
                // with empty texts stored as DBNull.
                Row["UnitPrimeCost"] = ItemsView.Rows[I]["Unit prime cost"];
                Row["PrimeCost"] = ItemsView.Rows[I]["Prime cost"];
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[I]["OA_AccountsID"].ToString()) == 0) { Row["OA_AccountsID"] = System.DBNull.Value; } else { Row["OA_AccountsID"] = ItemsView.Rows[I]["OA_AccountsID"]; }
                Row["ItemType"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[I]["Item type"].ToString());
                if (ItemsView.Rows[I]["RS item code"].ToString() == "") { Row["ItemCode"] = System.DBNull.Value; } else { Row["ItemCode"] = ItemsView.Rows[I]["RS item code"]; }
                if (ItemsView.Rows[I]["RS item name"].ToString() == "") { Row["Item"] = System.DBNull.Value; } else { Row["Item"] = ItemsView.Rows[I]["RS item name"]; }
                if (ItemsView.Rows[I]["RS item unit"].ToString() == "") { Row["Unit"] = System.DBNull.Value; } else { Row["Unit"] = ItemsView.Rows[I]["RS item unit"]; }
                Row["ItemVATType"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[I]["Item VAT type"].ToString());
                Row["RSItemVATType"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[I]["RS item VAT type"].ToString());
                // QuantityInRegisterUnit is kept only for items with a double registration unit.
                if (MyORIS_Tools.GetBooleanValue(ItemsView.Rows[I]["Has a double registration unit"].ToString()))
                {
                    Row["QuantityInRegisterUnit"] = MyORIS_Tools.GetDoubleValue(ItemsView.Rows[I]["Quantity in register unit"].ToString(), 8);
                }
                else
                {
                    Row["QuantityInRegisterUnit"] = System.DBNull.Value;
                }
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[I]["OA_CostCentreID"].ToString()) == 0)
                {
                    Row["OA_CostCentreID"] = System.DBNull.Value;
                }
                else
                {
                    Row["OA_CostCentreID"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[I]["OA_CostCentreID"].ToString());
                }
                if (MyORIS_Tools.GetStringValue(ItemsView.Rows[I]["Comment"].ToString()) == "")
                {
                    Row["Comment"] = System.DBNull.Value;
                }
                else
                {
                    Row["Comment"] = ItemsView.Rows[I]["Comment"].ToString();
                }
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[I]["OA_CostUnitID"].ToString()) == 0)
                {
                    Row["OA_CostUnitID"] = System.DBNull.Value;
                }
                else
                {
                    Row["OA_CostUnitID"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[I]["OA_CostUnitID"].ToString());
                }
                if (AddRow == true)
                {
                    ItemsDataTable.Rows.Add(Row);
                }
            }
            // The final AcceptChanges leaves every row Unchanged.
            ItemsDataTable.AcceptChanges();
        }
    }
}
