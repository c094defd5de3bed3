/*
 * Models a cash outlay order stored as a row of OA_Transactions and keeps it in step with a
 * Transaction object, BOTransaction, which carries the ledger header and entries. Get, GetByID and
 * Delete load through GetProperties, AddNew goes through PrepareNewProperties, and Duplicate
 * copies a loaded order into a new one; each of these first stores the DataBase that every later
 * query, permission check and error report goes through. Most ID properties look up their display
 * text in their setters, so they query the database and need ActiveDatabase set first. Update
 * copies the fields into the loaded row with SetProperties, checks permission and the error list,
 * then saves BOTransaction and the order row inside one database transaction, and the order takes
 * the transaction's ID. CreateTransactionEntries turns the order into a credit entry on a cash
 * account and an entry on the correspondent account, while ListFillData with ListRefresh serve the
 * list view separately.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Net.Mail;
using System.Xml.Serialization;
using GalmeBex;

namespace OA_BusinessObject
{
	/// <summary>
	/// Marked visible to COM, so COM clients can create the class and reach its public members, the
	/// public fields included; Dispose is how such callers release the helper objects it owns.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class CashOutLayOrder:IDisposable
    {
        /// <summary>
        /// Runs every query, value conversion and save in this class. After a failed call, its
        /// ErrorNumber, ErrorDescription and ErrorCommand are read and copied into the database's
        /// error list, so they have to be read before the next call replaces them.
        /// </summary>
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
		/// <summary>
		/// Key of the transaction type row for these orders in OA_TransactionTypes. It is also
		/// written to BOTransaction.TransactionTypeGUID when entries are built, so the order and
		/// its transaction point at the same type.
		/// </summary>
		string GUID = "FB8EB091-B40A-459E-986B-336C4EEC0E48";
		/// <summary>
		/// Set by every public entry point (Get, GetByID, AddNew, Duplicate, Delete, ListFillData).
		/// It supplies both connection kinds, their open transactions, the timeouts, the permission
		/// checks and the error list; property setters read it too, so it must be assigned before
		/// any of them runs.
		/// </summary>
		private DataBase ActiveDatabase;
		 
		/// <summary>
		/// Decides how the DocumentDate setter renumbers, whether FillAccountsProps applies the
		/// default Memorial, and which permission and limit checks Update runs. GetProperties,
		/// PrepareNewProperties, Duplicate and RealDelete set it.
		/// </summary>
		public ActionTypeENUM UpdateAction;
		/// <summary>
		/// Read from its own query in GetProperties and exposed read-only; new rows are saved with
		/// false and Duplicate resets it to false.
		/// </summary>
		private bool _DocumentalConfirm;
        private int _ID;
        private int _OA_AccountsID;
        private string _CorrAccount;
        private string _CorrAccountName;
        private int _CashierID;
        private string _Cashier;
        private int _ReceiverID;
        private string _Receiver;
        private int _OA_CashflowCategoriesID;
        private string _CashflowCategories;
        private int _OA_CostCentreID;
        private string _CostCentreName;
        private int _OA_StatusID;
        private string _Status;
        private int _OA_CurrenciesID;
        private string _Currency;
        private int _CashAccountInRegisterCurrencyID;
        private string _CashAccountInRegisterCurrency;
        private int _CashAccountInOtherCurrencyID;
        private string _CashAccountInOtherCurrency;
        /// <summary>
        /// Current document date. Its year decides the numbering range used by
        /// GetNewNumericDocumentNumber and AlreadyExistsNumericDocumentNumber.
        /// </summary>
        private DateTime _DocumentDate;
        /// <summary>
        /// Date as loaded or as first set when cleared. The DocumentDate setter compares its year
        /// with the new one to decide whether the loaded number may be reused.
        /// </summary>
        private DateTime InitDocumentDate;
        /// <summary>
        /// Numeric number as loaded, restored by the DocumentDate setter when an existing order's
        /// date returns to its original year.
        /// </summary>
        private int InitDocumentNumber;
        /// <summary>
        /// Saved to AdditionalInfo. CreateTransactionEntries puts it, trimmed, before Base in the
        /// transaction comment, with one space between them.
        /// </summary>
        public string Appendix;
        /// <summary>
        /// Saved to DocumentComment and appended after Appendix in the transaction comment.
        /// </summary>
        public string Base;
        /// <summary>
        /// Numeric counter within the transaction type and calendar year, saved to
        /// NumericDocumentNumber.
        /// </summary>
        private int _DocumentNumber;
        /// <summary>
        /// Text number saved to DocumentNumber and copied to the transaction. It is the value
        /// AlreadyExistsNumericDocumentNumber matches and RecordVisualizer shows.
        /// </summary>
        private string _TransactionDocumentNumber;
        public string PurposeCode;
        /// <summary>
        /// Public, but it is overwritten from the GUID lookup before every numbering, duplicate
        /// check and save, and zeroed by ClearPublicVariables, so a value set from outside does not
        /// reach the database.
        /// </summary>
        public int OA_TransactionTypesID;
        /// <summary>
        /// Written as the credit amount of the first entry by CreateTransactionEntries. Duplicate
        /// resets it to 0.
        /// </summary>
        public double Amount;
        /// <summary>
        /// Zero is saved as NULL and is left off the second entry. New orders take their default
        /// from the Memorial option; Duplicate sets it to 0 instead.
        /// </summary>
        public int Memorial;
        public string Document;
        public string DateAndPlace;
        public string CashflowCategoriesName;
        public string CashAccountNameInRegisterCurrency;
        public string CashAccountNameInOtherCurrency;
        /// <summary>
        /// Managerial entry the order is committed against, with its transaction's document number
        /// kept in _Commitment; 0 means none.
        /// </summary>
        private int _OA_ManagerialEntriesIDCommitment;
        private string _Commitment = "";
        /// <summary>
        /// Cost unit of the approved budget, with its code and name cached beside it; 0 means none.
        /// </summary>
        private int _OA_CostUnitIDApprovedBudget;
        private string _ApprovedBudgetCostUnitCode = "";
        private string _ApprovedBudgetCostUnit = "";
        /// <summary>
        /// Cost unit of the order itself. It is looked up in the same OA_CostUnit table as the
        /// approved budget unit but is kept separately.
        /// </summary>
        private int _OA_CostUnitID;
        private string _CostUnitCode = "";
        private string _CostUnit = "";
        private int _OA_BudgetID;
        private string _Budget = "";
        private int _OA_AgreementsID;
        private string _Agreement = "";
        /// <summary>
        /// Filled from the matching option by FillAccountsProps each time the options are read;
        /// nothing else in this class sets it.
        /// </summary>
        public bool ReflectInformationInEntries;

        /// <summary>
        /// Follows the usual dispose pattern: the managed cleanup runs once, and finalization is
        /// suppressed because the class defines no finalizer work of its own.
        /// </summary>
        public void Dispose()
        { // implement IDisposable
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing branch does anything. Tables are just let go, and the helpers that
        /// implement Dispose are disposed. The MyAccount here is the field; the setters use their
        /// own local Account objects and dispose those themselves.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            { // get rid of managed resources
                // Setting these to null only drops the references; the DataTable objects
                // themselves are not disposed here.
                if (WorkingDataTableForList != null) WorkingDataTableForList = null;
                if (WorkingDataTable != null) WorkingDataTable = null;
                if (DataTableForCheckProps != null) DataTableForCheckProps = null;
                if (DataTable_ != null) DataTable_ = null;
                if (MyDORVOTRO_Tools != null) MyDORVOTRO_Tools.Dispose();
                if (BOTransaction != null) BOTransaction.Dispose();
                if (MyAccount != null) MyAccount.Dispose();
                if (MyTools != null) MyTools.Dispose();
            }
        }

        /////------------------------------------------------ PROPS --- Start
        public int OA_AccountsID
        {
            // Zero until an account is found through this setter or CorrAccount;
            // ClearPublicVariables sets the field back to 0 directly.
            get { return _OA_AccountsID; }
            set
            {
                // A local Account that hides the field of the same name; it is created and
                // disposed for this one lookup.
                Account MyAccount = new Account();
                // An ID that is not found leaves the previous account unchanged, with no error.
                if (MyAccount.Get(value, ActiveDatabase))
                {
                    // ID, number and name are taken together from the loaded account, so the three
                    // stay consistent with each other.
                    _OA_AccountsID = MyAccount.ID;
                    _CorrAccount = MyAccount.AccountNumber;
                    _CorrAccountName = MyAccount.AccountName;
                }
                MyAccount.Dispose(); MyAccount = null;
            }
        }
        /// <summary>
        /// Read-only; it changes only through OA_AccountsID, CorrAccount or ClearPublicVariables.
        /// </summary>
        public string CorrAccountName
        {
            get { return _CorrAccountName; }
        }
        /// <summary>
        /// The setter renumbers through the DocumentNumber setter, so the text number follows too
        /// while it still equals the old numeric number.
        /// </summary>
        public DateTime DocumentDate
        {
            get { return _DocumentDate; }
            set
            {
                if (UpdateAction == ActionTypeENUM.ActionType_Insert)
                {
                    // New orders renumber only when the year changes, because numbering restarts
                    // each calendar year. Example: moving a new order from one date in a year to
                    // another date in the same year keeps its number, while moving it into the
                    // next year takes the next free number of that year.
                    if (_DocumentDate.Year != value.Year) DocumentNumber = GetNewNumericDocumentNumber(value);
                }
                else
                {
                    // An existing order returning to the year it was loaded with gets its original
                    // number back instead of a fresh one, so editing the date back and forth does
                    // not use up numbers.
                    if (InitDocumentDate.Year == value.Year) DocumentNumber = InitDocumentNumber;
                    else DocumentNumber = GetNewNumericDocumentNumber(value);
                }
                // Stored last on purpose: the insert branch compares the old year with the new
                // one, so storing first would make the years always equal and stop renumbering.
                _DocumentDate = value;
            }
        }
        /// <summary>
        /// The setter works out the text number first and only then stores the numeric one.
        /// </summary>
        public int DocumentNumber
        {
            get { return _DocumentNumber; }
            set
            {
                // The text number follows the numeric one only while it still equals it. Example:
                // with DocumentNumber 7 and text "7", setting 8 makes the text "8"; with text
                // "7-A", the text is kept as typed.
                if (MyDORVOTRO_Tools.GetIntValue(_TransactionDocumentNumber) == _DocumentNumber) _TransactionDocumentNumber = value.ToString();
                // Stored after the comparison, which has to see the old numeric value.
                _DocumentNumber = value;
            }
        }
        /// <summary>
        /// The getter returns the text as stored. The setter calls Replace on the value directly,
        /// so it expects a non-null string.
        /// </summary>
        public string TransactionDocumentNumber
        {
            get { return _TransactionDocumentNumber; }
            // Line breaks are removed so the number stays a single line in lists and in ledger
            // entries.
            set { _TransactionDocumentNumber = value.Replace(Environment.NewLine, ""); }
        }
        /// <summary>
        /// Its query uses a RIGHT JOIN from OA_ManagerialEntries, so an existing managerial entry
        /// whose transaction is missing still returns a row. The ID is then accepted, and
        /// Commitment is empty because the null number converts to an empty string.
        /// </summary>
        public int OA_ManagerialEntriesIDCommitment
        {
            get { return _OA_ManagerialEntriesIDCommitment; }
            set
            {
                // Zero clears the link without querying. An ID that is not found logs error 51190
                // and keeps the old value.
                if (value == 0)
                {
                    _Commitment = "";
                    _OA_ManagerialEntriesIDCommitment = value;
                    return;
                } 

                DataTable MyValueDataTable = new DataTable();
                // The ID is put into the SQL as an integer, and the query runs inside whatever
                // transaction ActiveDatabase currently has open.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_Transactions].[DocumentNumber] FROM [OA_Transactions] RIGHT JOIN [OA_ManagerialEntries] ON [OA_Transactions].[OA_TransactionsID]=[OA_ManagerialEntries].[OA_TransactionsID] WHERE [OA_ManagerialEntries].[OA_ManagerialEntriesID]=" + value.ToString(), MyValueDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyValueDataTable.Rows.Count > 0)
                {
                    // Rows[0] is safe because the count was checked just above.
                    _Commitment = MyValueDataTable.Rows[0]["DocumentNumber"].ToString();
                    _OA_ManagerialEntriesIDCommitment = value;
                }
                else ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_ManagerialEntriesID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor");
                MyValueDataTable = null;
            }
        }
        public string Commitment
        {
            get { return _Commitment; }
        }
        /// <summary>
        /// Same pattern as the other lookup setters: 0 clears the code and name, a found ID stores
        /// all three values, and an unknown ID logs 51190 and keeps the previous values. Example:
        /// setting 5 where cost unit 5 exists stores its Code and Name; setting 99 with no such row
        /// leaves the old values and adds an error that later blocks Update.
        /// </summary>
        public int OA_CostUnitIDApprovedBudget
        {
            get { return _OA_CostUnitIDApprovedBudget; }
            set
            {
                if (value == 0)
                {
                    _ApprovedBudgetCostUnitCode = "";
                    _ApprovedBudgetCostUnit = "";
                    _OA_CostUnitIDApprovedBudget=value;
                    return;
                }  

                DataTable MyValueDataTable = new DataTable();
                // Reads both Code and Name in one query, so a found ID fills both cached texts at
                // once.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Code],[Name] FROM [OA_CostUnit] WHERE [OA_CostUnitID]=" + value.ToString(), MyValueDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyValueDataTable.Rows.Count > 0)
                {
                    _ApprovedBudgetCostUnitCode = MyValueDataTable.Rows[0]["Code"].ToString();
                    _ApprovedBudgetCostUnit = MyValueDataTable.Rows[0]["Name"].ToString();
                    _OA_CostUnitIDApprovedBudget = value;
                }
                else ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CostUnitID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property [OA_CostUnitIDApprovedBudget]", "JaldaDor");
                MyValueDataTable = null;
            } 
        }
        public string ApprovedBudgetCostUnitCode
        {
            get { return _ApprovedBudgetCostUnitCode; }
        } 
        public string ApprovedBudgetCostUnit
        {
            get { return _ApprovedBudgetCostUnit; }
        }
        /// <summary>
        /// Uses the same lookup as OA_CostUnitIDApprovedBudget but fills its own fields, so the two
        /// cost units can differ.
        /// </summary>
        public int OA_CostUnitID
        {
            get { return _OA_CostUnitID; }
            set
            {
                if (value == 0)
                {
                    _CostUnitCode = "";
                    _CostUnit = "";
                    _OA_CostUnitID = value;
                    return;
                }

                DataTable MyValueDataTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Code],[Name] FROM [OA_CostUnit] WHERE [OA_CostUnitID]=" + value.ToString(), MyValueDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyValueDataTable.Rows.Count > 0)
                {
                    _CostUnitCode = MyValueDataTable.Rows[0]["Code"].ToString();
                    _CostUnit = MyValueDataTable.Rows[0]["Name"].ToString();
                    _OA_CostUnitID = value;
                }
                else ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CostUnitID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor");
                MyValueDataTable = null;
            }
        } 
        public string CostUnitCode
        {
            get { return _CostUnitCode; }
        }
        public string CostUnit
        {
            get { return _CostUnit; }
        }
        /// <summary>
        /// 0 clears the budget name. Otherwise the Name from OA_Budget is cached; an unknown ID
        /// logs 51190 and keeps the old budget.
        /// </summary>
        public int OA_BudgetID
        {
            get { return _OA_BudgetID; }
            set
            {
                if (value == 0)
                {
                    _Budget = "";
                    _OA_BudgetID = value;
                    return;
                }

                DataTable MyValueDataTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_Budget] WHERE [OA_BudgetID]=" + value.ToString(), MyValueDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyValueDataTable.Rows.Count > 0)
                {
                    _Budget = MyValueDataTable.Rows[0]["Name"].ToString();
                    _OA_BudgetID = value;
                }
                else ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_BudgetID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor");
                MyValueDataTable = null;
            }
        } 
        public string Budget
        {
            get { return _Budget; }
        }
        /// <summary>
        /// Caches the agreement's Number, not a name. An unknown ID logs 51190 and keeps the
        /// previous agreement.
        /// </summary>
        public int OA_AgreementsID
        {
            get { return _OA_AgreementsID; }
            set
            {
                if (value == 0)
                {
                    _Agreement = "";
                    _OA_AgreementsID = value;
                    return;
                }

                DataTable MyValueDataTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Number] FROM [OA_Agreements] WHERE [OA_AgreementsID]=" + value.ToString(), MyValueDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyValueDataTable.Rows.Count > 0)
                {
                    _Agreement = MyValueDataTable.Rows[0]["Number"].ToString();
                    _OA_AgreementsID = value;
                }
                else ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_AgreementsID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor");
                MyValueDataTable = null;
            }
        } 
        public string Agreement
        {
            get { return _Agreement; }
        }

        /////------------------------------------------------ PROPS --- End

        /////------------------------------------------------ LIST --- Start
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// A single-slot array for the list query, created fresh by each ListFillData call.
        /// </summary>
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Passed by reference into ReadDataFromDatabase, which can create and keep the adapters
        /// across later ListRefresh calls.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        /// <summary>
        /// Reads the paging data that the last list read left in slot 0. The array exists only
        /// after ListFillData has run, so ListFillData must be called first.
        /// </summary>
        public int PageCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                    return (MySaveDataToDatabaseForList[0].PageCount);
                else return 0;
            }
        }
        /// <summary>
        /// Total rows as reported for the last list read; it has the same precondition as
        /// PageCount.
        /// </summary>
        public int RowCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                    return (MySaveDataToDatabaseForList[0].RowCount);
                else return 0;
            }
        }
        /// <summary>
        /// Convenience wrapper that returns a new table filled by ListFillData. The bool result is
        /// dropped, so on failure the caller gets whatever the fallback read left, normally an
        /// empty result.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable MyDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref MyDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return MyDataTable;
        }
        /// <summary>
        /// Sets up one list query against the view, with top count and page number, and leaves
        /// filtering and sorting to ListRefresh. ListRefresh rebuilds the WHERE text from the
        /// permission check, so the filter assigned below is replaced there.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;

            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];

            // The list reads from ViewName, while TableName is used only for the readability
            // check.
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }
        /// <summary>
        /// Can be called again after ListFillData with a new filter or sort. It reuses the stored
        /// top count and page number.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            // A view that cannot be read still runs the query, with the always-false condition
            // 1=2, so the caller receives the view's columns and no rows instead of an error.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // The caller's filter is handed to GetViewPermission, and its result becomes the
                // WHERE text, so permission restrictions and the filter reach the query together.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");

                // The fallback reads again with 1=2 and no ORDER BY, so a bad filter or sort does
                // not block the second read; the result is an empty table for the caller.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                // The assignment is wrapped so the failure path still returns false rather than
                // throwing.
                try { ListDataTable = WorkingDataTableForList[0]; } catch { }
                return false;
            }

            ListDataTable = WorkingDataTableForList[0];
            return true;
        }
        /// <summary>
        /// Refreshes one row of an already loaded list table by its ID. It uses the DataBase passed
        /// in, which hides the field of the same name, so ActiveDatabase is not changed. The key
        /// column comes from the IDFieldName field.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        /////------------------------------------------------ LIST --- End


        bool IsExternalDBTransaction;
		/// <summary>
		/// Three query slots used by GetProperties and PrepareNewProperties: slot 0 is the
		/// updatable order row, slot 1 reads DocumentalConfirm, and slot 2 reads the cash outlay
		/// order options; the last two are marked not for update.
		/// </summary>
		DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[3];
		/// <summary>
		/// Points at WorkingDataTable[0] after each load. SetProperties writes into its first row,
		/// which is the row Update saves.
		/// </summary>
		DataTable DataTable_ = new DataTable();
		DataTable DataTableForCheckProps = new DataTable();
		/// <summary>
		/// Receives one result table per slot of MySaveDataToDatabase, in the same order.
		/// </summary>
		DataTable[] WorkingDataTable = new DataTable[3];
        
        private bool GetTransactionTypeForOutlayOrder()
        {
            // The transaction type is looked up through this class's fixed GUID, and every save,
            // number and duplicate check depends on it.
            this.OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_TransactionTypesID", "OA_TransactionTypes", "[GUID]=N'" + this.GUID + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            // A zero ID means the GUID matched no row, and the caller stops.
            if (OA_TransactionTypesID == 0)
            {
                ActiveDatabase.ErrorAdd(0, "Can not get data!", "Unable to define transaction type for cash desk in orders ([GUID]='" + this.GUID + "') !",MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
				return false;
            }
            return true;
        }
        //<COM VISIBLE>
        /////------------------------------------------------ COM VISIBLE <- FUNCTIONS --- Start
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Get and GetByID do the same thing: they remember the ID and database, then load the
            // order as an update together with its transaction.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update,true,pIgnoreError);
        }
        /// <summary>
        /// Same steps as Get; pIgnoreError true keeps a missing ID from being logged as an error.
        /// </summary>
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update,true,pIgnoreError);
        }
        /// <summary>
        /// Order of work: load BOTransaction, switch the action, clear the fields, check read
        /// permission, run the three queries, fill the fields, then read the options. A false
        /// result at any step leaves the object partly cleared.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetBOTransaction = true, bool pIgnoreError = true)
        {
            // When GetBOTransaction is true, a transaction that cannot be loaded ends the call
            // before anything on this object changes. Duplicate passes false and creates a fresh
            // transaction afterwards.
            if (GetBOTransaction && !BOTransaction.Get(_ID, ActiveDatabase, pIgnoreError)) return false;

            // Set before ClearPublicVariables because that method reads UpdateAction to decide
            // whether to keep _ID.
            UpdateAction = pUpdateAction;
            // ClearPublicVariables has to run before the fields are filled, because it resets the
            // date to the server time, and rows with a null DocumentDate keep that value.
            ClearPublicVariables();

            // Returns false without adding an error of its own, after the fields have already been
            // cleared.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }

            MyDORVOTRO_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate;
            // Filters on _ID, so slot 0 returns at most the one order row.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            
            MySaveDataToDatabase[1].TableName = TableName;
            // Reads the confirmation flag of the same transaction through its own read-only query.
            MySaveDataToDatabase[1].SQL_SELECT_String = "SELECT DocumentalConfirm FROM OA_Transactions";
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            // The RIGHT JOIN keeps the section row even when it has no child options, so the
            // result is empty only when the section itself is missing. A section without options
            // yields one row with null key and value, which matches no key in FillAccountsProps.
            MySaveDataToDatabase[2].SQL_SELECT_String = "SELECT [A].[KeyName],[A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Cash outlay orders'";
            MySaveDataToDatabase[2].TableIsNotForUpdate = true;
            
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            // DataTable_ shares the table with WorkingDataTable[0], so edits made through either
            // one are the same edits.
            DataTable_ = WorkingDataTable[0];

            // For updates and deletes, a missing row is a failure. Error 51051 is logged only when
            // pIgnoreError is false, and Get, GetByID and Delete default it to true, so by default
            // a wrong ID just returns false.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert)
            {
                if (DataTable_.Rows.Count == 0)
                {
                    if (!pIgnoreError) ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                    return false;
                }
            }
            // Rows.Count is never negative, so this test always passes and Rows[0] is read even
            // when the query returned nothing.
            if (WorkingDataTable[1].Rows.Count >= 0)
            {
                _DocumentalConfirm = MyDORVOTRO_Tools.GetBooleanValue(WorkingDataTable[1].Rows[0]["DocumentalConfirm"].ToString().Trim());
            }

            // An insert with no row skips this block and keeps the values set by
            // ClearPublicVariables.
            if (DataTable_.Rows.Count > 0)
            {
                // The ID is taken back from the row so it matches the stored key exactly.
                _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                if (!DBNull.Value.Equals(DataTable_.Rows[0]["DocumentDate"]))
                {
                    _DocumentDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["DocumentDate"],true);
                    InitDocumentDate = this._DocumentDate;
                }
                // Stored straight into the field, so the abridgment and comment lookups of the
                // OA_CashflowCategoriesID setter do not run here.
                _OA_CashflowCategoriesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CashflowCategoriesID"].ToString().Trim());
                Appendix = DataTable_.Rows[0]["AdditionalInfo"].ToString().Trim();
                Base = DataTable_.Rows[0]["DocumentComment"].ToString().Trim();
                // The receiver ID goes straight into the field, and the receiver text is read from
                // the row below instead of through the ReceiverID lookup.
                _ReceiverID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ReceiverID"].ToString().Trim());
                // CashierID and the following properties are assigned through their setters so the
                // display names are looked up too. Each setter runs its own database query.
                CashierID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["CashierID"].ToString().Trim());
                // ClearPublicVariables has already set the account to 0, so a stored account ID
                // that no longer exists loads as 0, because that setter keeps the old value when
                // the ID is not found.
                OA_AccountsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_AccountsID"].ToString()); ;
                OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CurrenciesID"].ToString().Trim());
                // A missing currency falls back to the register currency of the database.
                if(OA_CurrenciesID==0) OA_CurrenciesID=ActiveDatabase.RegisterCurrenciesID;
                OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostCentreID"].ToString().Trim());
                // An unknown nonzero status adds error 51190, and CheckProperties then refuses the
                // next Update of this object.
                OA_StatusID =  MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_StatusID"].ToString());
                // Both numbers go straight into their fields, bypassing the DocumentNumber setter,
                // so a text number such as "7-A" is loaded as stored.
                _DocumentNumber = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["NumericDocumentNumber"].ToString().Trim());
                _TransactionDocumentNumber = DataTable_.Rows[0]["DocumentNumber"].ToString().Trim();
                // Keeps the loaded number so that the DocumentDate setter can restore it when the
                // date is moved back into the original year.
                InitDocumentNumber = this.DocumentNumber;
                _Receiver = DataTable_.Rows[0]["Receiver"].ToString().Trim();
                PurposeCode = DataTable_.Rows[0]["PurposeCode"].ToString().Trim();
                // Each of these setters also loads the account code and the account name.
                CashAccountInRegisterCurrencyID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["TransactionReceiverCashAccountInRegisterCurrencyID"].ToString().Trim());
                CashAccountInOtherCurrencyID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["TransactionReceiverCashAccountInOtherCurrencyID"].ToString().Trim());
                Amount = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["Amount"].ToString().Trim(), 8);
                Memorial = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["Memorial"].ToString());
                Document = DataTable_.Rows[0]["Document"].ToString().Trim();
                DateAndPlace = DataTable_.Rows[0]["DateAndPlace"].ToString().Trim();
                // These setters add error 51190 for an unknown nonzero ID, so a row that points at
                // deleted data loads but cannot be saved until the value is changed.
                OA_ManagerialEntriesIDCommitment = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_ManagerialEntriesIDCommitment"].ToString());
                OA_CostUnitIDApprovedBudget = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostUnitIDApprovedBudget"].ToString());
                OA_CostUnitID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostUnitID"].ToString());
                OA_BudgetID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_BudgetID"].ToString());
                OA_AgreementsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_AgreementsID"].ToString());
            }

            // For an existing order the stored cash accounts are kept, so OmmitAccount is true and
            // the option values only set the flags.
            if (!FillAccountsProps(WorkingDataTable[2], true))return false;
            
            return true;
        }
        
        /// <summary>
        /// Starts a new order on the given database; see PrepareNewProperties for the steps.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties();
        }
        /// <summary>
        /// Loads the source order without its transaction, with errors ignored, then turns the
        /// object into an unsaved copy. Example: a source with DocumentNumber 7 and text "7"
        /// becomes the next free number N of its year with text "N"; a source with text "7-A" gets
        /// the numeric N but keeps the text "7-A".
        /// </summary>
        public bool Duplicate(DataBase pActiveDataBase, int pID, bool SetCurrentDate = true)
        {
            ActiveDatabase = pActiveDataBase;
            _ID = pID;
            if (!GetProperties(ActionTypeENUM.ActionType_Update, false, true)) return false;
            // The copy gets a new BOTransaction, so the entries of the original are not carried
            // over.
            BOTransaction.AddNew(ActiveDatabase, false);
            // With _ID at 0, SetProperties writes the defaults for new rows on the next save.
            _ID = 0;
            // _DocumentDate is set directly, bypassing the setter, so the number is worked out
            // explicitly just below.
            if (SetCurrentDate) _DocumentDate = MyTools.GetServerDateTime(ActiveDatabase);
            // Amount and Memorial are not copied; the copy starts at 0 for both.
            Amount = 0.0;
            Memorial=0;
            // The number is taken from the year of _DocumentDate, which is either the server date
            // or the source's date when SetCurrentDate is false.
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);
            _DocumentalConfirm = false;
            // The action is switched to insert last, so later date changes renumber by the insert
            // rules of the DocumentDate setter.
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            return true;
        }
        /////------------------------------------------------ COM VISIBLE <- FUNCTIONS --- End
        //</COM VISIBLE>
        
        // Clear Public Variables
        private void ClearPublicVariables()
        {
            // An update keeps _ID so that reloading reads the same row.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert) _ID = 0;
            // Every clear starts the date from GetServerDateTime, and InitDocumentDate gets the
            // same value, so an unsaved order compares against its own starting year.
            _DocumentDate = MyTools.GetServerDateTime(ActiveDatabase);
            InitDocumentDate = this._DocumentDate;
            _OA_CashflowCategoriesID = 0;
            Appendix = "";
            Base = "";
            _OA_AccountsID = 0;
            _CorrAccount = "";
            _CorrAccountName = "";
            // OA_CurrenciesID and OA_CostCentreID go through their setters, which query the
            // database, so ActiveDatabase must already be set.
            OA_CurrenciesID = 0;
            OA_CostCentreID = 0;
            _OA_StatusID = 0;
            _Status = "";
            _DocumentNumber = 0;
            _TransactionDocumentNumber = "";
            // Only the receiver text is cleared. _ReceiverID, _CashierID and the cash account code
            // texts are not touched here, so on an object that is used again they keep earlier
            // values until a load or the options set them.
            Receiver = "";
            PurposeCode = "";
            // These two setters look up the account code and name for ID 0 as well.
            CashAccountInRegisterCurrencyID = 0;
            CashAccountInOtherCurrencyID = 0;
            OA_TransactionTypesID = 0;
            Amount = 0.0;
            Memorial=0;
            Document = "";
            DateAndPlace = "";
            _DocumentalConfirm = false;
            // These go to the fields directly, so no lookups or errors happen for the commitment,
            // cost units, budget or agreement.
            _OA_ManagerialEntriesIDCommitment = 0;
            _Commitment = "";
            _OA_CostUnitIDApprovedBudget = 0;
            _ApprovedBudgetCostUnitCode = "";
            _ApprovedBudgetCostUnit = "";
            _OA_CostUnitID = 0;
            _CostUnitCode = "";
            _CostUnit = "";
            _OA_BudgetID = 0;
            _Budget = "";
            _OA_AgreementsID = 0;
            _Agreement = "";
        }
       
        /// <summary>
        /// The fresh transaction is created first, then the object is switched to insert and
        /// cleared. Numbering comes after clearing, so it uses the cleared date's year.
        /// </summary>
        private bool PrepareNewProperties()
        {
            this.BOTransaction.AddNew(ActiveDatabase,false);
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables();
            // After clearing, both numbers are empty or 0, so the text number follows the new
            // numeric one, for example 15 and "15".
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);
            
            MyDORVOTRO_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate;
            // No order row has ID 0, so slot 0 brings the column layout with no data.
            // SetProperties needs a row there and fails with 51146 if none is present.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            // Slot 1 keeps its place with no query, so the slot indexes stay the same as in
            // GetProperties.
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            
            MySaveDataToDatabase[2].SQL_SELECT_String = "SELECT [A].[KeyName],[A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Cash outlay orders'";
            MySaveDataToDatabase[2].TableIsNotForUpdate = true;
            
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!",MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor");
                return false;
            }

            DataTable_ = WorkingDataTable[0];
            
            // Called without OmmitAccount, so a new order takes the cash account codes and IDs
            // from the options.
            if (!FillAccountsProps(WorkingDataTable[2]))return false;
            
            return true;
        }
        /// <summary>
        /// Reads the cash order options. If the options section is empty the method fails with
        /// error 51208, whether the order is new or existing.
        /// </summary>
        private bool FillAccountsProps(DataTable ParDT, bool OmmitAccount=false)
        {
            if (ParDT.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51208, "", "", this.MySaveDataToDatabase[2].SQL_SELECT_String, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor");
                return false;
            }
            // Keys are matched by exact text, and options with other keys are ignored.
            foreach (DataRow dr in ParDT.Rows)
            {
                // For existing orders the cash account codes come from the stored IDs through
                // their setters, so only new orders read them from the options here.
                if (!OmmitAccount)
                {
                    if (dr["KeyName"].ToString() == "Cash desk account in register currency") this._CashAccountInRegisterCurrency = dr["ValueString"].ToString().Trim();
                    if (dr["KeyName"].ToString() == "Cash account in other currency") this._CashAccountInOtherCurrency = dr["ValueString"].ToString().Trim();
                }
                if (dr["KeyName"].ToString() == "Always reflect information in accounting entries after performing a managerial operation")
                {
                    this.ReflectInformationInEntries = MyDORVOTRO_Tools.GetBooleanValue(dr["ValueString"].ToString());
                }
                // The default Memorial value applies only to new orders, so a value that is
                // already saved is not overwritten.
                if (UpdateAction == ActionTypeENUM.ActionType_Insert && dr["KeyName"].ToString() == "Memorial") Memorial = MyDORVOTRO_Tools.GetIntValue(dr["ValueString"].ToString().Trim());
            }
            // For existing orders the stored cash account IDs are kept, so the account lookup
            // below is skipped.
            if (OmmitAccount)return true;
            
            DataTable Del =new DataTable();
            // Both account codes are resolved with one IN query, and the IDs are matched back by
            // code. A code that is not found leaves its ID unchanged.
            if (!MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID],[Account] FROM [OA_Accounts] WHERE [Account] IN (N'" + _CashAccountInRegisterCurrency.Trim().Replace("'", "''") + "',N'" + _CashAccountInOtherCurrency.Trim().Replace("'", "''") + "')", Del, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor");
                Del = null;
                return false;
            }
            // Each found code is matched back to its own ID. Example: if both options name the
            // same account code, one row comes back and both IDs get that account.
            foreach (DataRow dr in Del.Rows)
            {
                if (dr["Account"].ToString() == _CashAccountInRegisterCurrency) this._CashAccountInRegisterCurrencyID = MyDORVOTRO_Tools.GetIntValue(dr["OA_AccountsID"].ToString());
                if (dr["Account"].ToString() == _CashAccountInOtherCurrency) this._CashAccountInOtherCurrencyID = MyDORVOTRO_Tools.GetIntValue(dr["OA_AccountsID"].ToString());
            }
            Del = null;
            return true;
        }

        /// <summary>
        /// Also refreshes OA_TransactionTypesID as a side effect, through
        /// GetTransactionTypeForOutlayOrder.
        /// </summary>
        public int GetNewNumericDocumentNumber(DateTime DocumentDate)
        {
            int Year = DocumentDate.Year;
            // Returns 0 when the transaction type cannot be found; the error has already been
            // logged by GetTransactionTypeForOutlayOrder.
            if (!GetTransactionTypeForOutlayOrder()) return 0;

            // The next number is the highest numeric number of this transaction type within the
            // calendar year of the date, plus one. When the year has no orders the maximum is
            // empty, and the result is 1 as long as GetIntValue reads empty as 0. Two users
            // numbering at the same moment can get the same value, because nothing here reserves
            // it.
            string SQLCommandTxt = "SELECT MAX(NumericDocumentNumber) FROM [OA_Transactions] WHERE [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() + " AND [DocumentDate]>='" + Year.ToString() + "-1-1' AND [DocumentDate]<'" + (Year + 1).ToString() + "-1-1'";
            // Example: if orders of this type in the year hold numbers 1 to 14, the maximum is 14
            // and the result is 15. The date range runs from January 1 of the year up to, but not
            // including, January 1 of the next.
            return MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(SQLCommandTxt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString()) + 1;
        }
        /// <summary>
        /// Used to find a clash of the text number within the same type and year; the numeric
        /// argument is accepted but the match is made on the text.
        /// </summary>
        public bool AlreadyExistsNumericDocumentNumber(int ExcludeOA_TransactionsID, DateTime DocumentDate, int NumericDocumentNumber)
        {
            int Year = DocumentDate.Year;
            // Returns false, meaning "no duplicate", when the type cannot be found, so callers
            // have to check the error list as well.
            if (!GetTransactionTypeForOutlayOrder()) return false;

            // The match is on the text TransactionDocumentNumber, not the NumericDocumentNumber
            // argument, restricted to the same type and calendar year. The order being edited is
            // left out by its ID, so it does not count against itself.
            string SQLCommandTxt = "SELECT COUNT(*) AS CNT FROM [OA_Transactions] WHERE [DocumentNumber]='" + (TransactionDocumentNumber ?? "").Replace("'", "''") + "' AND [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() + " AND [DocumentDate]>='" + Year.ToString() + "-1-1' AND [DocumentDate]<'" + (Year + 1).ToString() + "-1-1'" + (ExcludeOA_TransactionsID != 0 ? "  AND [OA_TransactionsID]<>" + ExcludeOA_TransactionsID.ToString() : "");
            // Example: when editing order 12 whose text is "15", another order with "15" in the
            // same year gives a count of 1 and true, while order 12 itself is left out.
            // ExcludeOA_TransactionsID 0, as for a new order, excludes nothing.
            int C = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(SQLCommandTxt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
            if (C > 0) return true;
            else return false;
        }
        
        /// <summary>
        /// Copies the object's fields into the first row of DataTable_, so Update saves what the
        /// object holds. Foreign keys of 0 are written as NULL, while OA_AccountsID is written as
        /// it is.
        /// </summary>
        private bool SetProperties()
        {
            if (DataTable_.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51146, "", RecordVisualizer(),"",ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }
            // The type is refreshed here so the row always carries this class's transaction type.
            if (!GetTransactionTypeForOutlayOrder()) return false;

            // The document date is always written; the transaction date depends on whether entries
            // exist.
            DataTable_.Rows[0]["DocumentDate"] = _DocumentDate;
            // Once entries exist, the transaction keeps its own date. Without entries, the date
            // follows the document date.
            if (BOTransaction.EntriesListView.Rows.Count == 0)
            {
                DataTable_.Rows[0]["TransactionDate"] = _DocumentDate;
            }
            else
            {
                DataTable_.Rows[0]["TransactionDate"] = this.BOTransaction.TransactionDate;
            }
            // Keeps BOTransaction's own date equal to the document date while it has no entries,
            // matching what was just written to the row.
            if (this.BOTransaction.EntriesListView.Rows.Count == 0)
            {
                this.BOTransaction.TransactionDate = _DocumentDate;
            }
            if (_OA_CashflowCategoriesID == 0 ) DataTable_.Rows[0]["OA_CashflowCategoriesID"] = DBNull.Value; else DataTable_.Rows[0]["OA_CashflowCategoriesID"] = _OA_CashflowCategoriesID;
            DataTable_.Rows[0]["AdditionalInfo"] = this.Appendix;
            DataTable_.Rows[0]["DocumentComment"] = this.Base;
            if (_ReceiverID == 0) DataTable_.Rows[0]["ReceiverID"] = DBNull.Value; else DataTable_.Rows[0]["ReceiverID"] = _ReceiverID;
            DataTable_.Rows[0]["Receiver"] = _Receiver;
            DataTable_.Rows[0]["OA_AccountsID"] = this.OA_AccountsID;
            if (_OA_CurrenciesID == 0 ) DataTable_.Rows[0]["OA_CurrenciesID"] = DBNull.Value; else DataTable_.Rows[0]["OA_CurrenciesID"] = _OA_CurrenciesID;
            if (_OA_CostCentreID == 0 ) DataTable_.Rows[0]["OA_CostCentreID"] = DBNull.Value; else DataTable_.Rows[0]["OA_CostCentreID"] = _OA_CostCentreID;
            if (_CashierID == 0) DataTable_.Rows[0]["CashierID"] = DBNull.Value; else DataTable_.Rows[0]["CashierID"] = _CashierID;
            // Both numbers are saved as they are, with no duplicate check here.
            DataTable_.Rows[0]["NumericDocumentNumber"] = _DocumentNumber;
            DataTable_.Rows[0]["DocumentNumber"] = _TransactionDocumentNumber;
            DataTable_.Rows[0]["PurposeCode"] = PurposeCode;
            if (_CashAccountInRegisterCurrencyID == 0) DataTable_.Rows[0]["TransactionReceiverCashAccountInRegisterCurrencyID"] = DBNull.Value; else DataTable_.Rows[0]["TransactionReceiverCashAccountInRegisterCurrencyID"] = _CashAccountInRegisterCurrencyID;
            if (_CashAccountInOtherCurrencyID == 0) DataTable_.Rows[0]["TransactionReceiverCashAccountInOtherCurrencyID"] = DBNull.Value; else DataTable_.Rows[0]["TransactionReceiverCashAccountInOtherCurrencyID"] = _CashAccountInOtherCurrencyID;
            DataTable_.Rows[0]["OA_TransactionTypesID"] = OA_TransactionTypesID;
            DataTable_.Rows[0]["Amount"] = Amount;
            DataTable_.Rows[0]["Document"] = Document;
            DataTable_.Rows[0]["DateAndPlace"] = DateAndPlace;
            // Only new rows get the defaults for the confirmation, delay and start balance flags;
            // existing rows keep their stored values.
            if (_ID == 0)
            {
                DataTable_.Rows[0]["DocumentalConfirm"] = false;
                DataTable_.Rows[0]["Delay"] = false;
                DataTable_.Rows[0]["IsStartBalance"] = 0;
            }
            // Reads through the property, which returns the field; 0 means no status and is saved
            // as NULL.
            if (OA_StatusID == 0)DataTable_.Rows[0]["OA_StatusID"] = DBNull.Value; else DataTable_.Rows[0]["OA_StatusID"] = OA_StatusID;
            if (Memorial == 0) DataTable_.Rows[0]["Memorial"] = DBNull.Value; else DataTable_.Rows[0]["Memorial"] = Memorial;
            if (_OA_ManagerialEntriesIDCommitment == 0) DataTable_.Rows[0]["OA_ManagerialEntriesIDCommitment"] = DBNull.Value; else DataTable_.Rows[0]["OA_ManagerialEntriesIDCommitment"] = _OA_ManagerialEntriesIDCommitment;
            if (_OA_CostUnitIDApprovedBudget==0) DataTable_.Rows[0]["OA_CostUnitIDApprovedBudget"] = DBNull.Value; else DataTable_.Rows[0]["OA_CostUnitIDApprovedBudget"] = _OA_CostUnitIDApprovedBudget;
            if (_OA_CostUnitID==0) DataTable_.Rows[0]["OA_CostUnitID"] = DBNull.Value; else DataTable_.Rows[0]["OA_CostUnitID"] = _OA_CostUnitID;
            if (_OA_BudgetID==0) DataTable_.Rows[0]["OA_BudgetID"] =DBNull.Value; else  DataTable_.Rows[0]["OA_BudgetID"] = _OA_BudgetID;
            if (_OA_AgreementsID==0) DataTable_.Rows[0]["OA_AgreementsID"] = DBNull.Value; else DataTable_.Rows[0]["OA_AgreementsID"] = _OA_AgreementsID;
            return true;
        }
//<COM VISIBLE>
		public bool Update()
        {
            // The result of SetProperties is not checked. An empty row or a missing transaction
            // type shows up in the error list, which CheckProperties then checks.
            SetProperties();

            // The permission check works on DataTable_ and can fill the permission WHERE text in
            // slot 0, which the save then uses.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)) return false;
            if (!CheckProperties(UpdateAction)) return false;

            // DB_BeginTransaction takes IsExternalDBTransaction by reference, and the rollback and
            // commit calls below pass it back, so they act on the transaction state that the begin
            // call recorded.
            MyDORVOTRO_Tools.DB_BeginTransaction(ref this.IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            
            // Tags the transaction with this class's name before it saves.
            BOTransaction.ActionSource = GetType().Name;
            // The transaction is saved first inside the same database transaction, so a failure in
            // either save rolls back both.
            if (!BOTransaction.Update(true, true))
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(this.IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }
            // The new or existing transaction ID becomes the order's ID.
            _ID = BOTransaction.ID;
            // The order shares its primary key with the transaction row written just before.
            WorkingDataTable[0].Rows[0][IDFieldName] = _ID;

            // Saves the order row with the key just copied in; on failure the rollback runs before
            // the error is logged.
            var MyResult = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(1, ref _ID, -1, "Comment", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection,  ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog,ActiveDatabase.OA_UsersID,this.GetType().Name);
            if (!MyResult)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(this.IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "MelroRo");
                return false;
            }
            // The commit happens only after both saves have succeeded.
            MyDORVOTRO_Tools.DB_CommitTransaction(this.IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            
            // _ID is read back from the saved row so it matches what the save left there.
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            return true;
        }
        
        /// <summary>
        /// Loads the order and its transaction as a delete and then removes them. With pIgnoreError
        /// true by default, a missing ID returns false without an error.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true,pIgnoreError)) return false;
            return RealDelete();
        }
        /// <summary>
        /// Permission is checked twice: first through IsActionEnable, then through the save helper
        /// inside the transaction. The transaction links are removed last, before the commit.
        /// </summary>
        private bool RealDelete()
        {
            UpdateAction = ActionTypeENUM.ActionType_Delete;
            // A refused delete returns before any database transaction starts.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)) return false;

            MyDORVOTRO_Tools.DB_BeginTransaction(ref  this.IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // The save helper only checks permissions here; the row itself is removed through
            // BOTransaction.Delete.
            MySaveDataToDatabase[0].OnlyCheckPermissions = true;
            
            var MyResult = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(2, ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);
            if (!MyResult)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(this.IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "RealDelete", "MelroRo");
                return false;
            }
           
            BOTransaction.ActionSource = GetType().Name;
            // The transaction is deleted only after the permission-only save has passed; a failure
            // rolls back everything done in this call.
            if (!BOTransaction.Delete(_ID, ActiveDatabase))
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(this.IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }

            // The result is not checked, so a failure here does not stop the commit.
            MyDORVOTRO_Tools.RunSQLCommand("DELETE [OA_TransactionLinks] WHERE [OA_TransactionsIDLink]=" + _ID + " OR [OA_TransactionsID]=" + _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            MyDORVOTRO_Tools.DB_CommitTransaction(this.IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }
        /// <summary>
        /// Builds the record prefix used in error texts. Example: ID 12 with text number "15" gives
        /// "OA_TransactionsID=12 [15]" followed by a newline.
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + " [" + TransactionDocumentNumber + "]\n";
        }

		/// <summary>
		/// The parameter hides the field of the same name, so callers decide which action's rules
		/// apply.
		/// </summary>
		private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Errors logged earlier, for example by property setters or SetProperties, block the
            // save.
            if (ActiveDatabase.IsError())return false;
            // On an evaluation copy, adding is refused at 200 or more transactions that are not
            // start balances, and updating is refused only above 200. Example: with 200
            // transactions, an edit is allowed but a new order is not.
            if (ActiveDatabase.EvaluationCopy && UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                // Counts non-start-balance transactions of every type, not only these orders,
                // against the 200 limit.
                string Result_ = MyDORVOTRO_Tools.GetValue("SELECT COUNT(*) FROM OA_Transactions WHERE IsStartBalance=0", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if ((UpdateAction == ActionTypeENUM.ActionType_Insert && MyDORVOTRO_Tools.GetIntValue(Result_) >= 200) || 
                    (UpdateAction == ActionTypeENUM.ActionType_Update && MyDORVOTRO_Tools.GetIntValue(Result_) > 200))
                {
                    ActiveDatabase.ErrorAdd(51205, "","<T>You have reached the maximum number of transactions allowed.</T> (200)", "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor");
                    return false;
                }
            }

			return true;
		}
        /////------------------------------------------------ CUSTOM FUNCTION --- START
        public bool ClearTransactionEntries()
        {
            // Rows are deleted from the end so that removing one does not shift the indexes still
            // to be visited.
            for (int i = BOTransaction.EntriesListView.Rows.Count - 1; i >= 0; i--)
            {
                // Delete only marks a row; the AcceptChanges call below takes the marked rows out
                // of the table.
                BOTransaction.EntriesListView.Rows[i].Delete();
            }
            // After this the entry table has no rows and no pending changes, so the cleared
            // entries are not left waiting as deletions.
            BOTransaction.EntriesListView.AcceptChanges();
            BOTransaction.TransactionComment = "";
            return true;
        }
        /// <summary>
        /// Fills BOTransaction's header from the order and builds two entries: row 0 with the
        /// amount on the cash account, and row 1 with the correspondent account. It needs an
        /// account set and replaces any entries already there.
        /// </summary>
        public bool CreateTransactionEntries()
        {
            if (!CheckInputsForTransaction()) return false;
            // Emptying the table first is what makes the row indexes 0 and 1 below refer to the
            // rows added here.
            if (BOTransaction.EntriesListView.Rows.Count > 0) BOTransaction.EntriesListView.Clear();
        
            // The header takes its date, comment, text number and type GUID from the order.
            BOTransaction.TransactionDate = _DocumentDate;
            BOTransaction.TransactionComment = Appendix.Trim() + " " + Base.Trim();
            BOTransaction.TransactionDocumentNumber = TransactionDocumentNumber;
            BOTransaction.TransactionTypeGUID = GUID;
            BOTransaction.TransactionDelay = false;
           

            DataRow NewRow = BOTransaction.EntriesListView.NewRow();
            BOTransaction.EntriesListView.Rows.Add(NewRow);
            // Only the first entry gets an amount, as a credit.
            BOTransaction.EntriesListView.Rows[0]["Credit amount"] = this.Amount;
            // The cash account is chosen by currency code: GEL uses the register currency account,
            // and any other currency uses the other currency account.
            if (MyDORVOTRO_Tools.GetValue("Currency", "OA_Currencies", "OA_CurrenciesID=" + _OA_CurrenciesID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) == "GEL")
            {
                BOTransaction.EntriesListView.Rows[0]["OA_AccountsID"] = this._CashAccountInRegisterCurrencyID;
            }
            else
            {
                BOTransaction.EntriesListView.Rows[0]["OA_AccountsID"] = this._CashAccountInOtherCurrencyID;
            }
            // Currency and cost centre are written on every first entry, whatever the commitment
            // case.
            BOTransaction.EntriesListView.Rows[0]["OA_CurrenciesID"] = this._OA_CurrenciesID;
            BOTransaction.EntriesListView.Rows[0]["OA_CostCentreID"] = this._OA_CostCentreID;
            
            if (_OA_CashflowCategoriesID == 0 ) BOTransaction.EntriesListView.Rows[0]["OA_CashflowCategoriesID"] = DBNull.Value; else BOTransaction.EntriesListView.Rows[0]["OA_CashflowCategoriesID"] = this._OA_CashflowCategoriesID;
            // When a commitment is set, only the commitment is written; budget, cost unit and
            // agreement are left to come from it. The cost centre is still written above.
            if (_OA_ManagerialEntriesIDCommitment != 0) 
            {
                BOTransaction.EntriesListView.Rows[0]["OA_ManagerialEntriesIDCommitment"] = _OA_ManagerialEntriesIDCommitment;
            }
            else
            {
                if (this._OA_BudgetID != 0) BOTransaction.EntriesListView.Rows[0]["OA_BudgetID"] = _OA_BudgetID;
                if (this._OA_CostCentreID != 0) BOTransaction.EntriesListView.Rows[0]["OA_CostCentreID"] = _OA_CostCentreID;
                if (this._OA_CostUnitIDApprovedBudget!=0) BOTransaction.EntriesListView.Rows[0]["OA_CostUnitIDApprovedBudget"] = _OA_CostUnitIDApprovedBudget;
                if (this._OA_CostUnitID != 0) BOTransaction.EntriesListView.Rows[0]["OA_CostUnitID"] = _OA_CostUnitID;
                if (this._OA_AgreementsID != 0) BOTransaction.EntriesListView.Rows[0]["OA_AgreementsID"] = _OA_AgreementsID;
            }

            NewRow = BOTransaction.EntriesListView.NewRow();
            BOTransaction.EntriesListView.Rows.Add(NewRow);
            // The second entry carries the correspondent account and, if set, Memorial; no amount
            // is written to it here.
            BOTransaction.EntriesListView.Rows[1]["OA_AccountsID"] = this.OA_AccountsID;
            if (Memorial != 0) BOTransaction.EntriesListView.Rows[1]["Memorial"] = this.Memorial; 
            
            return true;
        }
        /// <summary>
        /// The only input required before building entries is the correspondent account.
        /// </summary>
        private bool CheckInputsForTransaction()
        {
            if (_OA_AccountsID == 0)
            {
                // Logged with the permission error type, and the call returns false.
                ActiveDatabase.ErrorAdd(51262, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckInputsForTransaction", "JaldaDor");
                return false;
            } 
            
            return true;
        }
        /// <summary>
        /// Returns the live entry table of BOTransaction, so rows changed by the caller are the
        /// rows that get saved.
        /// </summary>
        public DataTable GetDataTableTransactionEntries()
        {
            return BOTransaction.EntriesListView;
        }
		/// <summary>
		/// Read-only; it changes through loads, Duplicate, ClearPublicVariables on insert, and
		/// Update.
		/// </summary>
		public int ID
		{
			get { return _ID; }
		}
        public bool DocumentalConfirm
        {
            get { return _DocumentalConfirm; }
        }
        /// <summary>
        /// Free text saved to the Receiver column. Setting ReceiverID later replaces it with the
        /// looked-up name.
        /// </summary>
        public string Receiver
        {
            get { return _Receiver; }
            set { _Receiver = value; }
        }
        public int ReceiverID
        {
            get { return _ReceiverID; }
            set {   _ReceiverID = value;
                    // The ID is stored even when no name is found; in that case the name comes
                    // back from the lookup as whatever GetValue returns for no row.
                    _Receiver = MyDORVOTRO_Tools.GetValue("Name","OA_DebitorCreditor", "[OA_DebitorCreditorID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
        }
        public string Cashier
        {
            get { return _Cashier; }
        }
        /// <summary>
        /// The RIGHT JOIN from OA_Employee means an employee without a linked debtor-creditor row
        /// is still accepted, with an empty name.
        /// </summary>
        public int CashierID
        {
            get { return _CashierID; }
            set
            {
                DataTable MyValueDataTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_DebitorCreditor].[Name] FROM [OA_DebitorCreditor] RIGHT JOIN [OA_Employee] ON [OA_DebitorCreditor].[OA_DebitorCreditorID]=[OA_Employee].[OA_DebitorCreditorID] WHERE [OA_EmployeeID]=" + value.ToString(), MyValueDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyValueDataTable.Rows.Count > 0)
                {
                    _CashierID = value;
                    _Cashier = MyValueDataTable.Rows[0]["Name"].ToString();
                }
                else
                {
                    // An unknown employee resets the cashier to none and logs no error.
                    _CashierID = 0;
                    _Cashier = "";
                }
                MyValueDataTable = null;
            }
        }

		/// <summary>
		/// The text is stored as given, and the ID and description come from two separate lookups
		/// on Abridgment. A null value is looked up as empty text.
		/// </summary>
		public string CashflowCategories
		{
			get { return _CashflowCategories; }
			set
			{
				this._CashflowCategories = value;
                this._OA_CashflowCategoriesID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_CashflowCategoriesID", "OA_CashflowCategories", "[Abridgment]=N'" + (value ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                this.CashflowCategoriesName = MyDORVOTRO_Tools.GetValue("Comment", "OA_CashflowCategories", "[Abridgment]=N'" + (value ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
			}
		}
		/// <summary>
		/// Stores the ID as given and reads its abridgment and comment with two lookups; the ID is
		/// not checked for existence.
		/// </summary>
		public int OA_CashflowCategoriesID
		{
			get { return _OA_CashflowCategoriesID; }
			set
			{
				this._OA_CashflowCategoriesID = value;
                this._CashflowCategories = MyDORVOTRO_Tools.GetValue("Abridgment", "OA_CashflowCategories", "[OA_CashflowCategoriesID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                this.CashflowCategoriesName = MyDORVOTRO_Tools.GetValue("Comment", "OA_CashflowCategories", "[OA_CashflowCategoriesID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
			}
		}
		public int OA_StatusID
		{
			get { return _OA_StatusID; }
			set
			{
                DataTable MyValueDataTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_Status] WHERE [OA_StatusID]=" + value.ToString(), MyValueDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyValueDataTable.Rows.Count > 0)
                {
                    _OA_StatusID = value;
                    _Status = MyValueDataTable.Rows[0]["Name"].ToString();
                }
                else
                {
                    // An unknown status resets to none. An error is logged only for a nonzero ID,
                    // so setting 0 clears the status quietly.
                    _OA_StatusID = 0;
                    _Status = "";
                    if(value!=0) ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " [OA_StatusID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor");
                }
                MyValueDataTable = null;
			}
		}
		/// <summary>
		/// Finds the status by name. A name that is not found goes through the OA_StatusID setter
		/// with 0, which clears the status without an error, and only a non-empty name logs 51190.
		/// </summary>
		public string Status
		{
			get { return _Status; }
            set
            {
                DataTable MyValueDataTable = new DataTable();
                // Replace is called on the value directly, so this setter expects a non-null
                // string.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_StatusID] FROM [OA_Status] WHERE [Name]=N'" + value.Replace("'","''") + "'", MyValueDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyValueDataTable.Rows.Count > 0)
                {
                    _OA_StatusID = MyDORVOTRO_Tools.GetIntValue(MyValueDataTable.Rows[0]["OA_StatusID"].ToString());
                    _Status = value;
                }
                else
                {
                    OA_StatusID = 0;
                    _Status = "";
                    if(value!="")ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Status</T>=[" + value + "]", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor");
                }
                MyValueDataTable = null;
            }
		}
		/// <summary>
		/// Stores the ID even when no cost centre has it; only the name lookup depends on it.
		/// </summary>
		public int OA_CostCentreID
		{
			get { return _OA_CostCentreID; }
			set 
            { 
                _OA_CostCentreID = value;
                this._CostCentreName = MyDORVOTRO_Tools.GetValue("Name", "OA_CostCentre", "[OA_CostCentreID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
		}
		/// <summary>
		/// The name is stored as typed, and the ID is whatever the name lookup converts to.
		/// </summary>
		public string CostCentreName
		{
			get { return _CostCentreName; }
			set
			{
                this._CostCentreName = value;
                this._OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_CostCentreID", "OA_CostCentre", "[Name]=N'" + (value ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
			}
		}
		/// <summary>
		/// The currency code set here is what CreateTransactionEntries compares when it chooses the
		/// cash account.
		/// </summary>
		public string Currency
		{
			get { return _Currency; }
			set
			{
                this._Currency = value;
                this._OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_CurrenciesID", "OA_Currencies", "[Currency]=N'" + (value ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
			}
		}
		/// <summary>
		/// Stores the ID as given and loads its currency code; GetProperties uses this setter, so
		/// loading an order also loads the code.
		/// </summary>
		public int OA_CurrenciesID
		{
            get { return _OA_CurrenciesID; }
			set
			{
                this._OA_CurrenciesID = value;
                this._Currency = MyDORVOTRO_Tools.GetValue("Currency", "OA_Currencies", "[OA_CurrenciesID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
			}
		}
		/// <summary>
		/// Each cash account setter keeps the code, ID and name together: the ID and code come from
		/// OA_Accounts and the name from ViewOA_Accounts.
		/// </summary>
		public string CashAccountInRegisterCurrency
		{
			get { return _CashAccountInRegisterCurrency; }
			set
			{  
                this._CashAccountInRegisterCurrency = value;
                this._CashAccountInRegisterCurrencyID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + (value ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                this.CashAccountNameInRegisterCurrency = MyDORVOTRO_Tools.GetValue("Name", "ViewOA_Accounts", "[Account]=N'" + (value ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
			}
		}
		/// <summary>
		/// Used by GetProperties and ClearPublicVariables; the account code and name follow the ID.
		/// </summary>
		public int CashAccountInRegisterCurrencyID
		{
			get { return _CashAccountInRegisterCurrencyID; }
			set
			{
                this._CashAccountInRegisterCurrencyID = value;
                this._CashAccountInRegisterCurrency = MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                this.CashAccountNameInRegisterCurrency = MyDORVOTRO_Tools.GetValue("Name", "ViewOA_Accounts", "[OA_AccountsID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
			}
		}
		public string CashAccountInOtherCurrency
		{
			get { return _CashAccountInOtherCurrency; }
			set
			{
                this._CashAccountInOtherCurrency = value;
                this._CashAccountInOtherCurrencyID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + (value ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                this.CashAccountNameInOtherCurrency = MyDORVOTRO_Tools.GetValue("Name", "ViewOA_Accounts", "[Account]=N'" + (value ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
			}
		}
		public int CashAccountInOtherCurrencyID
		{
			get { return _CashAccountInOtherCurrencyID; }
			set
			{
                this._CashAccountInOtherCurrencyID = value;
                this._CashAccountInOtherCurrency = MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                this.CashAccountNameInOtherCurrency = MyDORVOTRO_Tools.GetValue("Name", "ViewOA_Accounts", "[OA_AccountsID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
			}
		}
        /// <summary>
        /// Unlike the other lookups, the search is by account code through Account.Get, and a match
        /// replaces the ID, number and name together.
        /// </summary>
        public string CorrAccount
        {
            get { return _CorrAccount; }
            set
            {
                Account MyAccount = new Account();
                // An account code that is not found leaves the previous account unchanged, with no
                // error.
                if (MyAccount.Get(MyDORVOTRO_Tools.GetStringValue(value), ActiveDatabase))
                {
                    _OA_AccountsID = MyAccount.ID;
                    _CorrAccount = MyAccount.AccountNumber;
                    _CorrAccountName = MyAccount.AccountName;
                }
                MyAccount.Dispose(); MyAccount = null;
            }
        }
        /////------------------------------------------------ CUSTOM FUNCTION --- END
        /////------------------------------------------------ CUSTOM FUNCTION --- START

        public string ViewName = "ViewOA_CashOutlayOrders";
        /// <summary>
        /// Public and writable; every query, permission check and save in this class is built from
        /// these names, so changing them redirects all of them.
        /// </summary>
        public string TableName = "OA_Transactions";
        public string IDFieldName = "OA_TransactionsID";
        /// <summary>
        /// SetProperties writes to these columns, so any column it sets, such as Delay and
        /// IsStartBalance, has to appear in this list.
        /// </summary>
        string SQLSelectForUpdate = "SELECT [OA_TransactionsID],[OA_TransactionTypesID],[DocumentDate],[TransactionDate],[OA_CashflowCategoriesID],[AdditionalInfo],[ReceiverID],[OA_AccountsID],[OA_CurrenciesID],[OA_CostCentreID],[NumericDocumentNumber],[DocumentNumber],[Receiver],[PurposeCode],[TransactionReceiverCashAccountInRegisterCurrencyID],[TransactionReceiverCashAccountInOtherCurrencyID],[Amount],[DocumentComment],[DocumentalConfirm],[Delay],[IsStartBalance],[Document],[DateAndPlace],[OA_StatusID],[Memorial],[CashierID],OA_ManagerialEntriesIDCommitment,OA_CostUnitIDApprovedBudget,OA_CostUnitID,OA_BudgetID,OA_AgreementsID  FROM OA_Transactions";
        /// <summary>
        /// This transaction holds the ledger header and entries for the order and is saved and
        /// deleted together with it.
        /// </summary>
        public Transaction BOTransaction = new Transaction();
        /// <summary>
        /// Disposed in Dispose; the account setters create their own local Account objects instead
        /// of using this one.
        /// </summary>
        Account MyAccount = new Account();
        /// <summary>
        /// Gives the server date that ClearPublicVariables and Duplicate use to start the document
        /// date.
        /// </summary>
        Tools MyTools = new Tools();
        /////------------------------------------------------ CUSTOM FUNCTION --- END
    }
}
