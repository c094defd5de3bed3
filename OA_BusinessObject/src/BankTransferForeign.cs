/*
 * Loads, edits, numbers and saves foreign-currency bank transfer documents stored as
 * OA_Transactions rows, alongside a Transaction object that holds the shared header and its
 * accounting entries. Get, GetByID, Duplicate and Delete read a row through GetProperties, and
 * AddNew builds an empty one through PrepareNewProperties. Both paths read the options section
 * that FillAccountsProps turns into the receiver parent account and ReflectInformationInEntries.
 * Many setters resolve IDs, codes and names by querying ActiveDatabase, so a load call must come
 * first. Update copies fields back through SetProperties and saves header then row in one database
 * transaction; CreateTransactionEntries builds the two entry rows in memory.
 */
using System;
using System.IO;
using System.Reflection;
using System.Data;
using GalmeBex;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace OA_BusinessObject
{
    /// <summary>
    /// One instance carries a single document. Get, GetByID, AddNew, Duplicate and Delete overwrite
    /// its fields, and Update saves whatever they hold at that moment. Most property setters run
    /// queries through ActiveDatabase, so one of those entry points must run before any setter is
    /// used.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class BankTransferForeign : IDisposable  
    {
        /// <summary>
        /// GetTransactionTypeForPaymentOrders resolves OA_TransactionTypesID from this value before
        /// numbering, duplicate checks and saving, and CreateTransactionEntries stamps it on
        /// BOTransaction. If no type row carries it, numbering returns 0 and saving stops.
        /// </summary>
        private string GUID = "229D16CA-96C9-4AB2-8BE9-C61FA8B724E6";//must exists in table [OA_TransactionTypes]
        /// <summary>
        /// Assigned by ListFillData, Get, GetByID, AddNew, Duplicate and Delete. Every query in the
        /// class, including those inside setters, uses its connections, open transactions and
        /// timeout.
        /// </summary>
        private DataBase ActiveDatabase;
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Mode of the loaded document. DocumentDate's setter picks its numbering rule by it,
        /// ClearPublicVariables keeps _ID unless it is Insert, and Update hands it to the
        /// permission check.
        /// </summary>
        public ActionTypeENUM UpdateAction;
        /// <summary>
        /// Read only from the second query of GetProperties. There is no setter, and Duplicate
        /// resets it to false for the copy.
        /// </summary>
        private bool _DocumentalConfirm;
        private int _ID;
        private string _Payer;
        public int PayerID;
        public string PayerCode;
        public string PayerAddress;
        public int PayerBankID;
        private string _PayerBankCode;
        public string PayerBankName;
        public string TaxPayerCode;
        public string TaxPayerName;
        private int _ReceiverID;
        private string _Receiver;
        private int _ReceiverBankID;
        /// <summary>
        /// Set when the receiving account belongs to the owner. The ReceiverBankID and
        /// OA_OwnerBankAccountsIDReceiver setters keep the two IDs exclusive. When this one is
        /// nonzero, CreateTransactionEntries takes the second entry's account from the owner bank
        /// account row.
        /// </summary>
        private int _OA_OwnerBankAccountsIDReceiver;
        private string _ReceiverBankCode;
        public string ReceiverBankName;
        private string _ReceiverBankAccount;
        public string TreasuryCode;
        public double Amount;
        private int _OA_CostCentreID;
        private string _CostCentreName;
        private string _Currency;
        private int _CurrencyID;
        public string Comment;
        public string AdditionalInfo;
        public int OA_TransactionTypesID;
        private System.DateTime _DocumentDate;
        /// <summary>
        /// Date and number as read by GetProperties. DocumentDate's setter compares the new year
        /// with InitDocumentDate's year to give an edited document back its original number.
        /// </summary>
        private System.DateTime InitDocumentDate;
        private int InitDocumentNumber;
        private int _DocumentNumber;
        private int _OA_StatusID;
        private string _Status;
        private string _TransactionDocumentNumber;
        /// <summary>
        /// Row buffer for the document. GetProperties and PrepareNewProperties point it at
        /// WorkingDataTable[0], SetProperties writes field values into its first row, and Update
        /// saves that same table. Several setters declare a local with the same name, which hides
        /// this field inside them.
        /// </summary>
        private System.Data.DataTable DataTable_ = new System.Data.DataTable();
        private System.Data.DataTable DataTableForCheckProps = new System.Data.DataTable();
        private string _BankAccount;
        private int _BankAccountsID;
        public string BankAccountName;
        /// <summary>
        /// Fallback receiver parent account. FillAccountsProps seeds it from the options section.
        /// The ReceiverParentAccount and ReceiverParentAccountsID setters restore it after a failed
        /// lookup, and ReceiverID uses it when the chosen receiver has no account of its own.
        /// </summary>
        private string _ReceiverParentAccount;
        private string _ReceiverParentAccountSaved;
        private int _ReceiverParentAccountsID;
        private int _ReceiverParentAccountsIDSaved;
        public string ReceiverParentAccountName;
        public string BeneficiaryBankSWIFT;
        public string ReceiverAddress;
        public string IntermediateBankName;
        public string IntermediateBankSWIFT;
        public string IntermediateBankServiceType;
        public string DebitAmountAccount;
        public string DebitTransferAccount;
        public string RegistrationCountryCode;
        public string CountryCode;
        public string City;
        public string ReportingValue;
        /// <summary>
        /// ViewName feeds the list, permission and readability checks; TableName and IDFieldName
        /// drive loading and saving of the row.
        /// </summary>
        public string ViewName = "ViewOA_BankTransferForeign";
        public string TableName = "OA_Transactions";
        public string IDFieldName = "OA_TransactionsID";
        /// <summary>
        /// Shared transaction header and its entry list. Its ID becomes this document's key on
        /// insert, and it is saved and deleted inside the same database transaction as the row.
        /// </summary>
        public Transaction BOTransaction = new Transaction();
        private Account MyAccount = new Account();
        private string _Commitment = "";
        private int _OA_ManagerialEntriesIDCommitment;
        private string _ApprovedBudgetCostUnitCode = "";
        private string _ApprovedBudgetCostUnit = "";
        private int _OA_CostUnitIDApprovedBudget;
        private string _CostUnitCode = "";
        private string _CostUnit = "";
        private int _OA_CostUnitID;
        private string _Budget = "";
        private int _OA_BudgetID;
        private string _Agreement = "";
        private int _OA_AgreementsID;

        /// <summary>
        /// Columns of the row buffer. Every column name indexed in GetProperties and SetProperties
        /// must be listed here, since indexing a DataRow by a column name it lacks throws.
        /// </summary>
        private string SQLSelectForUpdate = "SELECT OA_TransactionsID,PayerID,Payer,PayerAddress,PayerCode,PayerBankID,PayerBankCode,PayerBankName,TaxPayerCode,TaxPayerName,ReceiverID,Receiver,ReceiverBankID,ReceiverBankCode,ReceiverBankName,ReceiverBankAccount,TreasuryCode,Amount,Currency,DocumentComment,AdditionalInfo,OA_TransactionTypesID,NumericDocumentNumber,DocumentNumber,BankAccountsID,ReceiverParentAccountsID,OA_CostCentreID,ReceiverBankSWIFT,ReceiverAddress,IntermediateBankName,IntermediateBankSWIFT,IntermediateBankServiceType,DebitAmountAccount,DebitTransfersAccount,DocumentDate,TransactionDate,RegistrationCountryCode,CountryCode,City,ReportingValue,OA_StatusID,OA_ManagerialEntriesIDCommitment,OA_CostUnitIDApprovedBudget,OA_CostUnitID,OA_BudgetID,OA_AgreementsID,OA_OwnerBankAccountsIDReceiver FROM OA_Transactions";
        private Tools MyTools = new Tools();
        /// <summary>
        /// List counterparts, sized to one slot by ListFillData. PageCount, RowCount and
        /// ListRefresh assume ListFillData has already run.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// Three load slots: [0] the editable document row, [1] the DocumentalConfirm column read
        /// on its own and never saved, [2] the key/value pairs of the options section for
        /// foreign-currency transfers. WorkingDataTable receives one table per slot at the same
        /// index.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1 + 2];
        private System.Data.DataTable[] WorkingDataTableForList;
        private System.Data.DataTable[] WorkingDataTable = new System.Data.DataTable[1 + 2];

        /// <summary>
        /// Adapters passed by ref to ReadDataFromDatabase on every ListRefresh.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        /// <summary>
        /// Passed by ref to DB_BeginTransaction and then to the matching commit or rollback in
        /// Update and RealDelete.
        /// </summary>
        private bool IsExternalDBTransaction;

        /// <summary>
        /// Two slots used by fillDebCredAndParentAccInfo: [0] the debitor/creditor with its
        /// account, [1] the receiver parent account option.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForParent = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
        private System.Data.DataTable[] WorkingDataTableForParent = new System.Data.DataTable[2];

        private Owner MyOwner = new Owner();
        private string ParentAccountFromParametes;
        private string ParentAccountNameFromParametes;
        private int OA_ParentAccounIDtFromParametes;

        /// <summary>
        /// Filled from the options section by FillAccountsProps on every load. ClearPublicVariables
        /// does not reset it, so it keeps its previous value when the key is absent.
        /// </summary>
        public bool ReflectInformationInEntries;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing branch does work: it drops the table references and disposes the five
        /// helper objects the class created. No finalizer is declared, so within this class the
        /// method is only reached with true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                WorkingDataTableForParent = null;
                DataTable_ = null;
                DataTableForCheckProps = null;
                MyDORVOTRO_Tools.Dispose();
                BOTransaction.Dispose();
                MyAccount.Dispose();
                MyTools.Dispose();
                MyOwner.Dispose();
            }
        }

        /// <summary>
        /// Prepares a value for an N'...' literal by doubling single quotes, so a'b becomes a''b. A
        /// null value becomes the empty string rather than throwing.
        /// </summary>
        private string EscapeQuotes(string Value)
        {
            return Value == null ? "" : Value.Replace("'", "''");
        }

        public System.DateTime DocumentDate
        {
            get
            {
                return _DocumentDate;
            }
            set//changing DocumentDate implicates changing NumericDocumentNumber for a new year
            {
                // For a new document the number is redrawn only when the year changes; within the
                // same year it keeps whatever number it had. Example: if the year moves and the
                // largest stored number for the new year is 41, the document becomes 42.
                if (UpdateAction == ActionTypeENUM.ActionType_Insert)
                {
                    if (_DocumentDate.Year != value.Year)
                    {
                        DocumentNumber = GetNewNumericDocumentNumber(value);
                    }
                }
                else
                {
                    // For a loaded document, coming back to the loaded year restores
                    // InitDocumentNumber. Moving a document out of its year and back therefore
                    // leaves its number as it was; any other year draws a new one.
                    if (InitDocumentDate.Year == value.Year)
                    {
                        DocumentNumber = InitDocumentNumber;
                    }
                    else
                    {
                        DocumentNumber = GetNewNumericDocumentNumber(value);
                    }
                }
                // Stored last so the comparisons above still see the previous date.
                _DocumentDate = value;
            }
        }

        public int DocumentNumber
        {
            get
            {
                return _DocumentNumber;
            }
            set
            {
                // The text number follows the numeric one only while it still mirrors it. Example:
                // with 7 and "7", setting 8 gives 8 and "8". If the text was changed to something
                // GetIntValue does not read as 7, the text is kept and only the numeric value
                // changes.
                if (MyDORVOTRO_Tools.GetIntValue(_TransactionDocumentNumber) == _DocumentNumber)
                {
                    _TransactionDocumentNumber = value.ToString();
                }

                _DocumentNumber = value;
            }

        }

        public string TransactionDocumentNumber
        {
            get { return _TransactionDocumentNumber; }
            // Line breaks are removed so the number stays on one line in the stored row and in
            // RecordVisualizer output.
            set { _TransactionDocumentNumber = value.Replace(Environment.NewLine, ""); }
        }

        public int ReceiverBankID
        {
            get
            {
                return _ReceiverBankID;
            }
            set
            {
                // Writes the owner account field directly, so no setter runs in return. A nonzero
                // bank ID clears the owner bank account link; zero leaves it alone.
                _ReceiverBankID = value;
                if (value != 0)
                {
                    _OA_OwnerBankAccountsIDReceiver = 0;
                }
            }
        }

        public int OA_OwnerBankAccountsIDReceiver
        {
            get
            {
                return _OA_OwnerBankAccountsIDReceiver;
            }
            set
            {
                // Setting ReceiverBankID to 0 ends the exchange, because that setter only clears
                // this field for nonzero values.
                _OA_OwnerBankAccountsIDReceiver = value;

                if (value != 0)
                {
                    ReceiverBankID = 0;
                }
            }
        }

        public string ReceiverBankAccount
        {
            get { return _ReceiverBankAccount; }
            // Besides storing the account text, decides whether it is one of the owner's bank
            // accounts and records that link in the owner account field. The currency must
            // therefore be set before this property for currency filtering to apply.
            set
            {
                // Without a resolved currency, the match is by account text alone.
                if (_CurrencyID == 0)
                {
                    _OA_OwnerBankAccountsIDReceiver = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_OwnerBankAccountsID", "OA_OwnerBankAccounts", "[Account]=N'" + EscapeQuotes(value) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                }
                else
                {
                    // With a currency, rows for that currency or for no currency qualify. SQL
                    // Server sorts NULLs lowest, so descending order puts a row tied to the
                    // currency ahead of a currency-neutral row for the same account.
                    _OA_OwnerBankAccountsIDReceiver = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("SELECT [OA_OwnerBankAccountsID] FROM [OA_OwnerBankAccounts]" +
                                                                "WHERE ([OA_CurrenciesID] IS NULL OR [OA_CurrenciesID]=" + _CurrencyID + ") AND" +
                                                                "[Account]=N'" + EscapeQuotes(value) + "' ORDER BY [OA_CurrenciesID] DESC", ActiveDatabase.DBCeConnection,
                                                                ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                }

                // An owner account means the money goes to the owner, so the receiver's name is
                // replaced with the owner name from OA_Parameters.
                if (_OA_OwnerBankAccountsIDReceiver != 0)
                {
                    //update receiver data
                    Receiver = MyDORVOTRO_Tools.GetValue("OwnerName", "OA_Parameters", "", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString();
                }


                // The text is stored even when no owner account matched.
                _ReceiverBankAccount = value;
            }
        }

        public int OA_ManagerialEntriesIDCommitment
        {

            get { return _OA_ManagerialEntriesIDCommitment; }

            set
            {

                // Zero clears the link and its display text without a query.
                if (value == 0)
                {
                    _Commitment = "";
                    _OA_ManagerialEntriesIDCommitment = value;
                    return;
                }

                // This local hides the row-buffer field of the same name, so the lookup leaves the
                // document row untouched.
                DataTable DataTable_ = new DataTable();
                // The RIGHT JOIN keeps the managerial entry even without a matching transaction.
                // In that case a row still comes back and its DocumentNumber is empty.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_Transactions].[DocumentNumber] FROM [OA_Transactions] RIGHT JOIN [OA_ManagerialEntries] ON [OA_Transactions].[OA_TransactionsID]=[OA_ManagerialEntries].[OA_TransactionsID] WHERE [OA_ManagerialEntries].[OA_ManagerialEntriesID]=" + value.ToString(), DataTable_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                if (DataTable_.Rows.Count > 0)
                {
                    _Commitment = DataTable_.Rows[0]["DocumentNumber"].ToString();
                    _OA_ManagerialEntriesIDCommitment = value;
                }
                else
                {
                    // An unknown ID is logged, and the previous ID and text stay as they were.
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_ManagerialEntriesID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                }
                DataTable_ = null;

            }
        }
        public string Commitment
        {
            get { return _Commitment; }
        }
        public int OA_CostUnitIDApprovedBudget
        {

            get { return _OA_CostUnitIDApprovedBudget; }

            set
            {

                // Same pattern as OA_ManagerialEntriesIDCommitment: zero clears, a found cost unit
                // sets ID, code and name together, and an unknown ID is logged while the previous
                // values stay.
                if (value == 0)
                {
                    _ApprovedBudgetCostUnitCode = "";
                    _ApprovedBudgetCostUnit = "";
                    _OA_CostUnitIDApprovedBudget = value;
                    return;
                }

                DataTable DataTable_ = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Code],[Name] FROM [OA_CostUnit] WHERE [OA_CostUnitID]=" + value.ToString(), DataTable_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                if (DataTable_.Rows.Count > 0)
                {
                    _ApprovedBudgetCostUnitCode = DataTable_.Rows[0]["Code"].ToString();
                    _ApprovedBudgetCostUnit = DataTable_.Rows[0]["Name"].ToString();
                    _OA_CostUnitIDApprovedBudget = value;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CostUnitID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property [OA_CostUnitIDApprovedBudget]", "JaldaDor", 0);
                }

                DataTable_ = null;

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

        public int OA_CostUnitID
        {

            get { return _OA_CostUnitID; }

            set
            {

                // Reads the same OA_CostUnit table as OA_CostUnitIDApprovedBudget but fills the
                // separate plain cost unit fields. Zero clears them, and an unknown ID is logged
                // with the old values kept.
                if (value == 0)
                {
                    _CostUnitCode = "";
                    _CostUnit = "";
                    _OA_CostUnitID = value;
                    return;
                }

                DataTable DataTable_ = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Code],[Name] FROM [OA_CostUnit] WHERE [OA_CostUnitID]=" + value.ToString(), DataTable_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                if (DataTable_.Rows.Count > 0)
                {
                    _CostUnitCode = DataTable_.Rows[0]["Code"].ToString();
                    _CostUnit = DataTable_.Rows[0]["Name"].ToString();
                    _OA_CostUnitID = value;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CostUnitID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                }

                DataTable_ = null;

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

        public int OA_BudgetID
        {

            get { return _OA_BudgetID; }

            set
            {

                // Zero clears. Otherwise the budget name is read from OA_Budget, and an unknown ID
                // is logged without changing the current values.
                if (value == 0)
                {
                    _Budget = "";
                    _OA_BudgetID = value;
                    return;
                }

                DataTable DataTable_ = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_Budget] WHERE [OA_BudgetID]=" + value.ToString(), DataTable_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                if (DataTable_.Rows.Count > 0)
                {
                    _Budget = DataTable_.Rows[0]["Name"].ToString();
                    _OA_BudgetID = value;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_BudgetID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                }

                DataTable_ = null;

            }
        }

        public string Budget
        {
            get { return _Budget; }
        }

        public int OA_AgreementsID
        {

            get { return _OA_AgreementsID; }

            set
            {

                // The displayed agreement is its Number column, not a name; zero and unknown IDs
                // are handled as in the other lookups.
                if (value == 0)
                {
                    _Agreement = "";
                    _OA_AgreementsID = value;
                    return;
                }

                DataTable DataTable_ = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Number] FROM [OA_Agreements] WHERE [OA_AgreementsID]=" + value.ToString(), DataTable_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                if (DataTable_.Rows.Count > 0)
                {
                    _Agreement = DataTable_.Rows[0]["Number"].ToString();
                    _OA_AgreementsID = value;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_AgreementsID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                }

                DataTable_ = null;

            }
        }

        public string Agreement
        {
            get { return _Agreement; }
        }

        /// <summary>
        /// Reports paging data from the list slot. It depends on ListFillData having created that
        /// slot, and an empty slot array gives 0.
        /// </summary>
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

        /// <summary>
        /// Row count from the same list slot, under the same precondition as PageCount.
        /// </summary>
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

        /// <summary>
        /// Fills a new table through ListFillData and returns it whatever ListFillData returns; the
        /// boolean result is discarded.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable TableDetails = new DataTable();
            ListFillData(pActiveDataBase, ref TableDetails, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return TableDetails;
        }

        /// <summary>
        /// Starts a fresh list query over ViewName. A new one-slot array is created on each call,
        /// so page and row counts describe the latest list. Filter_String also goes to ListRefresh,
        /// which replaces the WHERE string set here with a permission-filtered version.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref System.Data.DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {

            ActiveDatabase = pActiveDataBase;
            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new System.Data.DataTable[1];
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);

        }

        /// <summary>
        /// Re-reads the list with the current slot and a new sort order. It can be called again
        /// after ListFillData to re-sort without rebuilding the slot.
        /// </summary>
        public bool ListRefresh(ref System.Data.DataTable ListDataTable, string Filter_String, string SORT_String)
        {

            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // An unreadable view still returns a table with its columns but no rows, because 1=2
            // is never true.
            if (!(ActiveDatabase.IsTableReadable(TableName, ViewName)))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // GetViewPermission combines the caller's filter with the user's view permissions
                // for ViewName.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }

            // On a failed read the error is logged and the list is read again with 1=2, to obtain
            // an empty table of the right shape. The try guards the hand-back in case that second
            // read also left nothing usable, and the method still reports false.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { }
                return false;

            }
            ListDataTable = WorkingDataTableForList[0];
            return true;
        }

        /// <summary>
        /// Refreshes a single row of an already filled list table by its ID instead of re-reading
        /// the whole list. The row is matched on this class's IDFieldName.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase pActiveDatabase, System.Data.DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans, pActiveDatabase.CommandTimeout);
        }

        //don't use MyOwner within!
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Loads document pID together with its BOTransaction for editing. With pIgnoreError
            // false, a missing row is reported through ErrorAdd.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Does exactly what Get does.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        /// <summary>
        /// Resolves the transaction type from GUID into OA_TransactionTypesID. A zero result is
        /// logged and returns false, so numbering returns 0, the duplicate check returns false and
        /// SetProperties stops.
        /// </summary>
        private bool GetTransactionTypeForPaymentOrders()
        {
            OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_TransactionTypesID", "OA_TransactionTypes", "[GUID]=N'" + GUID + "'",
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
            if (OA_TransactionTypesID == 0)
            {
                ActiveDatabase.ErrorAdd(0, "Can not get data!", "Unable to define transaction type for bank transfers ([GUID]='" + GUID + "') !", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shared loader for Get, GetByID, Duplicate and Delete. It optionally loads BOTransaction,
        /// clears all fields, and reads the row, its DocumentalConfirm flag and the options section
        /// in one call. It then copies columns into fields and finishes with FillAccountsProps.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetBOTransaction = true, bool pIgnoreError = true)
        {

            //read common part of transaction
            if ((GetBOTransaction == true) && (!BOTransaction.Get(_ID, ActiveDatabase, pIgnoreError)))
            {
                return false;
            }

            // UpdateAction is set before ClearPublicVariables because that method zeroes _ID only
            // for inserts. Here the ID just assigned by the caller survives and is used in the
            // WHERE strings below.
            UpdateAction = pUpdateAction;
            ClearPublicVariables();

            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }
            // Slot 0 is the editable row, checked against ViewName permissions.
            MyDORVOTRO_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableName = TableName;
            // DocumentalConfirm is read in a separate read-only slot, which keeps it out of the
            // saved column list.
            MySaveDataToDatabase[1].SQL_SELECT_String = "SELECT DocumentalConfirm FROM OA_Transactions";
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            // The RIGHT JOIN returns at least one row whenever the section header exists, even
            // with no keys under it. If the section is absent there are no rows, and
            // FillAccountsProps fails.
            MySaveDataToDatabase[2].SQL_SELECT_String = "SELECT [A].[KeyName],[A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Bank transfers (foreign currency)'";
            MySaveDataToDatabase[2].TableIsNotForUpdate = true;

            if (!(MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout)))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
            }

            DataTable_ = WorkingDataTable[0];
            // Outside insert mode a missing row ends the load; pIgnoreError only controls whether
            // that is logged.
            if ((UpdateAction != ActionTypeENUM.ActionType_Insert) && (DataTable_.Rows.Count == 0))
            {
                if (pIgnoreError == false)
                {
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                }

                return false;
            }

            if (WorkingDataTable[1].Rows.Count > 0)
            {
                _DocumentalConfirm = MyDORVOTRO_Tools.GetBooleanValue(WorkingDataTable[1].Rows[0]["DocumentalConfirm"].ToString().Trim());
            }


            if (DataTable_.Rows.Count > 0)
            {

                // Re-reads the key from the row so _ID matches what was actually loaded.
                _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());

                // A null DocumentDate keeps the server date set by ClearPublicVariables.
                if (!(DBNull.Value.Equals(DataTable_.Rows[0]["DocumentDate"])))
                {
                    _DocumentDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["DocumentDate"], true);
                    InitDocumentDate = _DocumentDate;
                }

                PayerID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["PayerID"].ToString().Trim());

                _Payer = DataTable_.Rows[0]["Payer"].ToString().Trim();
                PayerAddress = DataTable_.Rows[0]["PayerAddress"].ToString().Trim();
                PayerCode = DataTable_.Rows[0]["PayerCode"].ToString().Trim();
                // PayerBankID holds an owner bank account ID, the same kind of value
                // PrepareNewProperties takes from OA_OwnerBankAccountsID.
                PayerBankID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["PayerBankID"].ToString().Trim());
                _PayerBankCode = DataTable_.Rows[0]["PayerBankCode"].ToString().Trim();
                PayerBankName = DataTable_.Rows[0]["PayerBankName"].ToString().Trim();
                TaxPayerCode = DataTable_.Rows[0]["TaxPayerCode"].ToString().Trim();
                TaxPayerName = DataTable_.Rows[0]["TaxPayerName"].ToString().Trim();

                _ReceiverID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ReceiverID"].ToString().Trim());
                _Receiver = DataTable_.Rows[0]["Receiver"].ToString().Trim();

                // Both receiver IDs are written to their fields directly, so the setters' mutual
                // clearing does not run on load and the stored combination is kept as is.
                _ReceiverBankID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ReceiverBankID"].ToString().Trim());

                _OA_OwnerBankAccountsIDReceiver = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_OwnerBankAccountsIDReceiver"].ToString().Trim());

                _ReceiverBankCode = DataTable_.Rows[0]["ReceiverBankCode"].ToString().Trim();
                ReceiverBankName = DataTable_.Rows[0]["ReceiverBankName"].ToString().Trim();
                _ReceiverBankAccount = DataTable_.Rows[0]["ReceiverBankAccount"].ToString().Trim();
                TreasuryCode = DataTable_.Rows[0]["TreasuryCode"].ToString().Trim();
                Amount = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["Amount"].ToString().Trim(), 8);
                // Assigned through the property so _CurrencyID is resolved as well. An empty
                // currency falls back to the database's register currency.
                Currency = DataTable_.Rows[0]["Currency"].ToString().Trim();
                if (Currency == "")
                {
                    Currency = ActiveDatabase.RegisterCurrency;
                }
                Comment = DataTable_.Rows[0]["DocumentComment"].ToString().Trim();
                AdditionalInfo = DataTable_.Rows[0]["AdditionalInfo"].ToString().Trim();

                OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_TransactionTypesID"].ToString().Trim());

                // Numeric and text numbers are written to their fields, bypassing DocumentNumber's
                // syncing. InitDocumentNumber records the loaded number for DocumentDate's setter.
                _DocumentNumber = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["NumericDocumentNumber"].ToString().Trim());
                _TransactionDocumentNumber = DataTable_.Rows[0]["DocumentNumber"].ToString().Trim();
                InitDocumentNumber = DocumentNumber;
                // These assignments go through setters that look up the related account, cost
                // centre and status texts, so each one costs a query.
                BankAccountsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["BankAccountsID"].ToString().Trim());
                ReceiverParentAccountsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ReceiverParentAccountsID"].ToString().Trim());
                OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostCentreID"].ToString().Trim());
                OA_StatusID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_StatusID"].ToString());
                BeneficiaryBankSWIFT = DataTable_.Rows[0]["ReceiverBankSWIFT"].ToString().Trim();
                ReceiverAddress = DataTable_.Rows[0]["ReceiverAddress"].ToString().Trim();
                IntermediateBankName = DataTable_.Rows[0]["IntermediateBankName"].ToString().Trim();
                IntermediateBankSWIFT = DataTable_.Rows[0]["IntermediateBankSWIFT"].ToString().Trim();
                IntermediateBankServiceType = DataTable_.Rows[0]["IntermediateBankServiceType"].ToString().Trim();
                DebitAmountAccount = DataTable_.Rows[0]["DebitAmountAccount"].ToString().Trim();
                DebitTransferAccount = DataTable_.Rows[0]["DebitTransfersAccount"].ToString().Trim();

                RegistrationCountryCode = DataTable_.Rows[0]["RegistrationCountryCode"].ToString().Trim();
                CountryCode = DataTable_.Rows[0]["CountryCode"].ToString().Trim();
                City = DataTable_.Rows[0]["City"].ToString().Trim();
                ReportingValue = DataTable_.Rows[0]["ReportingValue"].ToString().Trim();


                // These setters also query their display texts. An ID that no longer resolves is
                // logged and stays at the cleared value from ClearPublicVariables.
                OA_ManagerialEntriesIDCommitment = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_ManagerialEntriesIDCommitment"].ToString());
                OA_CostUnitIDApprovedBudget = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostUnitIDApprovedBudget"].ToString());
                OA_CostUnitID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostUnitID"].ToString());
                OA_BudgetID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_BudgetID"].ToString());
                OA_AgreementsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_AgreementsID"].ToString());
            }

            // OmmitAccount true keeps the receiver parent account loaded from the row and only
            // refreshes the saved fallback and ReflectInformationInEntries.
            if (!FillAccountsProps(WorkingDataTable[2], true)) { return false; }

            return true;
        }

        /// <summary>
        /// Prepares a blank insert. The two optional account texts pick which owner bank accounts
        /// fill the debit-amount and transfer-charges fields; when empty, the owner's first bank
        /// account is used.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase, string pDebitAmountAccount = "", string pDebitTransferChargesAccount = "")
        {
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties(true, pDebitAmountAccount, pDebitTransferChargesAccount);

        }

        //don't use MyOwner within!
        public bool Duplicate(DataBase pActiveDataBase, int pID, bool SetCurrentDate = true)
        {

            // Copies an existing document into a new insert. Fields are loaded without
            // BOTransaction, which then gets a fresh header, and the key, amount, confirmation
            // flag and number are reset.
            ActiveDatabase = pActiveDataBase;
            _ID = pID;
            if (!GetProperties(ActionTypeENUM.ActionType_Update, false))
            {
                return false;
            }
            BOTransaction.AddNew(ActiveDatabase, false);
            _ID = 0;
            // Assigns the field, bypassing DocumentDate's setter; the number is drawn explicitly
            // below for whichever date is now set.
            if (SetCurrentDate) { _DocumentDate = MyTools.GetServerDateTime(ActiveDatabase); }

            Amount = 0;
            // Per DocumentNumber's setter, the copy's text number follows this new numeric one
            // only if it mirrored the source's numeric number.
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);
            _DocumentalConfirm = false;
            // Set last, because GetProperties left the mode at Update; Update later uses this
            // value in its permission check.
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            return true;
        }

        /// <summary>
        /// Resets every document field before a load or a new document. Most are cleared directly
        /// to avoid queries. Currency, BankAccountsID, ReceiverParentAccountsID and OA_CostCentreID
        /// go through their setters, which run lookups even for empty values.
        /// </summary>
        private void ClearPublicVariables()
        {

            // The key survives in update and delete mode because GetProperties needs it for the
            // WHERE strings built afterwards.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                _ID = 0;
            }

            // Server time becomes the default date, and InitDocumentDate follows it, so a new
            // document's year comparison starts from there.
            _DocumentDate = MyTools.GetServerDateTime(ActiveDatabase);
            InitDocumentDate = _DocumentDate;

            _Payer = "";
            PayerID = 0;
            _Payer = "";
            PayerCode = "";
            PayerBankID = 0;
            _PayerBankCode = "";
            PayerBankName = "";
            TaxPayerCode = "";
            TaxPayerName = "";

            _ReceiverID = 0;
            _Receiver = "";
            _ReceiverBankID = 0;
            _OA_OwnerBankAccountsIDReceiver = 0;
            _ReceiverBankCode = "";
            ReceiverBankName = "";
            _ReceiverBankAccount = "";
            TreasuryCode = "";
            Amount = 0;
            Currency = "";
            Comment = "";
            AdditionalInfo = "";
            OA_TransactionTypesID = 0;
            _DocumentNumber = 0;
            _TransactionDocumentNumber = "";
            BankAccountsID = 0;
            // Going through the setter with 0 also resets the saved fallback whenever the lookup
            // finds no account, before FillAccountsProps seeds it again.
            ReceiverParentAccountsID = 0;
            OA_CostCentreID = 0;
            _OA_StatusID = 0;
            _Status = "";
            BeneficiaryBankSWIFT = "";
            ReceiverAddress = "";

            PayerAddress = "";
            IntermediateBankName = "";
            IntermediateBankSWIFT = "";
            IntermediateBankServiceType = "";
            DebitAmountAccount = "";
            DebitTransferAccount = "";

            RegistrationCountryCode = "";
            CountryCode = "";
            City = "";
            ReportingValue = "";

            _DocumentalConfirm = false;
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
        /// Builds a new document: a fresh BOTransaction header, cleared fields, payer data and bank
        /// accounts taken from the owner, a number for the current year, then an empty row buffer
        /// and the options section.
        /// </summary>
        private bool PrepareNewProperties(bool GetByID, string pDebitAmountAccount, string pDebitTransferChargesAccount)
        {
            BOTransaction.AddNew(ActiveDatabase, false);
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables();
            // Payer goes through its setter, so PayerCode and PayerAddress are looked up by the
            // owner name.
            MyOwner.Get(ActiveDatabase, true);
            Payer = MyOwner.Name;
            DataRow[] OwnerBARows;
            // The transfer-charges account is the requested one if it is found among the owner's
            // accounts, else the first listed. A requested account that is not found leaves the
            // field empty.
            if (MyOwner.OwnerBankAccountsView.Rows.Count > 0)
            {
                if (pDebitTransferChargesAccount != "")
                {
                    OwnerBARows = MyOwner.OwnerBankAccountsView.Select("Account='" + EscapeQuotes(pDebitTransferChargesAccount) + "'");
                }
                else
                {
                    OwnerBARows = new DataRow[1];
                    OwnerBARows[0] = MyOwner.OwnerBankAccountsView.Rows[0];
                }
                if (OwnerBARows.Length != 0)
                {
                    DebitTransferAccount = MyDORVOTRO_Tools.GetStringValue(OwnerBARows[0]["Account"].ToString());
                }
            }

            // Same selection for the debited account. It also supplies the payer bank data and the
            // related accounting account that CreateTransactionEntries credits.
            if (MyOwner.OwnerBankAccountsView.Rows.Count > 0)
            {
                if (pDebitAmountAccount != "")
                {
                    OwnerBARows = MyOwner.OwnerBankAccountsView.Select("Account='" + EscapeQuotes(pDebitAmountAccount) + "'");
                }
                else
                {
                    OwnerBARows = new DataRow[1];
                    OwnerBARows[0] = MyOwner.OwnerBankAccountsView.Rows[0];
                }
                if (OwnerBARows.Length != 0)
                {
                    PayerBankID = MyDORVOTRO_Tools.GetIntValue(OwnerBARows[0]["OA_OwnerBankAccountsID"].ToString());
                    // The PayerBankCode setter looks up a name by code, and the next line then
                    // overwrites it with the name from the owner row.
                    PayerBankCode = OwnerBARows[0]["Bank code"].ToString();
                    PayerBankName = OwnerBARows[0]["Bank name"].ToString();
                    DebitAmountAccount = MyDORVOTRO_Tools.GetStringValue(OwnerBARows[0]["Account"].ToString());
                    // The BankAccount setter two lines below resolves the ID again from the
                    // account text, replacing the value assigned here.
                    _BankAccountsID = MyDORVOTRO_Tools.GetIntValue(OwnerBARows[0]["OA_AccountsID"].ToString());
                    BankAccount = MyDORVOTRO_Tools.GetStringValue(OwnerBARows[0]["Related accounting account"].ToString());
                    BankAccountName = MyDORVOTRO_Tools.GetStringValue(OwnerBARows[0]["Related accounting name"].ToString());
                }
            }


            // The year comes from the server date set in ClearPublicVariables.
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);

            MyDORVOTRO_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate;
            // Key 0 selects no stored row, which yields a buffer with the document's columns for a
            // new row.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            // Slot 1 has no query here, because a new document has no DocumentalConfirm to read.
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[2].SQL_SELECT_String = "SELECT [A].[KeyName],[A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Bank transfers (foreign currency)'";
            MySaveDataToDatabase[2].TableIsNotForUpdate = true;

            if (!(MyDORVOTRO_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout)))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }

            DataTable_ = WorkingDataTable[0];


            // OmmitAccount false makes the option's parent account the default for the new
            // document.
            if (!FillAccountsProps(WorkingDataTable[2])) { return false; }


            return true;
        }

        //при редактировании OmmitAccount=true
        private bool FillAccountsProps(DataTable ParDT, bool OmmitAccount = false)
        {

            // Reads the options rows: the receiver parent account and whether entries always
            // reflect managerial operations. A new document also gets its current parent account
            // and ID from them; a loaded one only resolves the saved fallback ID. No rows means
            // the options section is missing, which ends both loading paths with an error.
            if (ParDT.Rows.Count == 0)
            {

                ActiveDatabase.ErrorAdd(51208, "", "", MySaveDataToDatabase[2].SQL_SELECT_String, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }

            foreach (DataRow Key in ParDT.Rows)
            {
                // Only a new document takes the option as its current account; an edited one keeps
                // what GetProperties read.
                if (OmmitAccount == false)
                    if (Key["KeyName"].ToString() == "Receiver parent account")
                    {
                        _ReceiverParentAccount = Key["ValueString"].ToString().Trim();
                    }

                // Parsed with GetBooleanValue from the option text.
                if (Key["KeyName"].ToString() == "Always reflect information in accounting entries after performing a managerial operation")
                {
                    ReflectInformationInEntries = MyDORVOTRO_Tools.GetBooleanValue(Key["ValueString"].ToString());
                }

                // The saved fallback is taken from the option in both modes.
                if (Key["KeyName"].ToString() == "Receiver parent account")
                {
                    _ReceiverParentAccountSaved = Key["ValueString"].ToString().Trim();
                }


            }

            // Editing: only the fallback ID is resolved, leaving the current ID from the row.
            if (OmmitAccount == true)
            {
                _ReceiverParentAccountsIDSaved = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + EscapeQuotes(_ReceiverParentAccountSaved.Trim()) + "'",
                                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
            }
            else
            {
                DataTable AccountsTable = new DataTable();
                // The IN list holds one value. A failed read is logged and stops the load.
                if (!MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID],[Account] FROM [OA_Accounts] WHERE [Account] IN (N'" + EscapeQuotes(_ReceiverParentAccount.Trim()) + "')", AccountsTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans))
                {
                    ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                    return false;
                }


                // Rows are checked in C# against the trimmed option value. On a match the current
                // and fallback IDs are both set; otherwise they keep their earlier values.
                foreach (DataRow Row in AccountsTable.Rows)
                {
                    if (Row["Account"].ToString() == _ReceiverParentAccount)
                    {
                        _ReceiverParentAccountsID = MyDORVOTRO_Tools.GetIntValue(Row["OA_AccountsID"].ToString());
                        _ReceiverParentAccountsIDSaved = _ReceiverParentAccountsID;
                    }

                }
                AccountsTable = null;
            }
            return true;

        }

        /// <summary>
        /// Returns the next number for this transaction type within the calendar year of
        /// TransactionDate: the largest stored NumericDocumentNumber in that year plus one.
        /// Example: with 41 as the largest in year Y, rows from Y-1-1 up to but not including
        /// (Y+1)-1-1 are scanned and 42 is returned. If the type cannot be resolved, the result is
        /// 0.
        /// </summary>
        public int GetNewNumericDocumentNumber(System.DateTime TransactionDate)
        {

            int CurrentYear = TransactionDate.Year;

            if (!GetTransactionTypeForPaymentOrders()) { return 0; }

            // The upper bound is exclusive and set at the next year's first day, so documents on
            // the last day of the year are counted whatever their time of day.
            string CommandText = "SELECT MAX(NumericDocumentNumber) FROM [OA_Transactions] WHERE [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() +
                              " AND [DocumentDate]>='" + CurrentYear.ToString() + "-1-1' AND [DocumentDate]<'" + (CurrentYear + 1).ToString() + "-1-1'";
            return MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(CommandText, ActiveDatabase.DBCeConnection,
                                            ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans,
                                            ActiveDatabase.oTrans).ToString()) + 1;

        }

        /// <summary>
        /// Reports whether another document of this type in the same calendar year already uses the
        /// current text number. ExcludeOA_TransactionsID leaves out the document being edited, and
        /// 0 excludes nothing. It returns false when the type cannot be resolved.
        /// </summary>
        public bool AlreadyExistsNumericDocumentNumber(int ExcludeOA_TransactionsID, System.DateTime TransactionDate, int NumericDocumentNumber)
        {
            int CurrentYear = TransactionDate.Year;

            if (!GetTransactionTypeForPaymentOrders()) { return false; }

            string CommandText = "SELECT COUNT(*) AS CNT FROM [OA_Transactions] WHERE [DocumentNumber]='" + EscapeQuotes(TransactionDocumentNumber) + "'" +
                     " AND [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() +
                     " AND [DocumentDate]>='" + CurrentYear.ToString() + "-1-1' AND [DocumentDate]<'" + (CurrentYear + 1).ToString() + "-1-1'" +
                     (ExcludeOA_TransactionsID != 0 ? "  AND [OA_TransactionsID]<>" + ExcludeOA_TransactionsID.ToString() : "");
            int CNT = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(CommandText, ActiveDatabase.DBCeConnection,
                                                ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans,
                                                ActiveDatabase.oTrans).ToString());
            if (CNT > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Copies the fields into the row buffer's first row before saving, converting each zero ID
        /// into DBNull so optional references are stored as NULL.
        /// </summary>
        private bool SetProperties()
        {

            if (DataTable_.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51146, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            // Refreshes OA_TransactionTypesID so the row is always saved with the type found by
            // GUID, whatever was loaded.
            if (!GetTransactionTypeForPaymentOrders()) { return false; }

            DataTable_.Rows[0]["DocumentDate"] = _DocumentDate;
            // Once entries exist, the transaction date is taken from the header and not from the
            // document date. Until then both follow the document date, and the header is updated
            // to match.
            if (BOTransaction.EntriesListView.Rows.Count == 0)
            {
                DataTable_.Rows[0]["TransactionDate"] = _DocumentDate;

            }
            else
            {
                DataTable_.Rows[0]["TransactionDate"] = BOTransaction.TransactionDate;
            }
            if (BOTransaction.EntriesListView.Rows.Count == 0)
            {
                BOTransaction.TransactionDate = _DocumentDate;
            }

            // Zero means no reference: PayerID 0 is written as DBNull, any other value as is. The
            // same rule applies to every ID below.
            if (PayerID == 0) { DataTable_.Rows[0]["PayerID"] = DBNull.Value; } else { DataTable_.Rows[0]["PayerID"] = PayerID; }
            DataTable_.Rows[0]["Payer"] = _Payer;
            DataTable_.Rows[0]["PayerAddress"] = PayerAddress;
            if (PayerBankID == 0) { DataTable_.Rows[0]["PayerBankID"] = DBNull.Value; } else { DataTable_.Rows[0]["PayerBankID"] = PayerBankID; }
            DataTable_.Rows[0]["PayerCode"] = PayerCode;
            DataTable_.Rows[0]["PayerBankCode"] = _PayerBankCode;
            DataTable_.Rows[0]["PayerBankName"] = PayerBankName;
            DataTable_.Rows[0]["TaxPayerCode"] = TaxPayerCode;
            DataTable_.Rows[0]["TaxPayerName"] = TaxPayerName;

            if (_ReceiverID == 0) { DataTable_.Rows[0]["ReceiverID"] = DBNull.Value; } else { DataTable_.Rows[0]["ReceiverID"] = _ReceiverID; }
            DataTable_.Rows[0]["Receiver"] = _Receiver;
            if (_ReceiverBankID == 0) { DataTable_.Rows[0]["ReceiverBankID"] = DBNull.Value; } else { DataTable_.Rows[0]["ReceiverBankID"] = _ReceiverBankID; }

            if (_OA_OwnerBankAccountsIDReceiver == 0) { DataTable_.Rows[0]["OA_OwnerBankAccountsIDReceiver"] = DBNull.Value; } else { DataTable_.Rows[0]["OA_OwnerBankAccountsIDReceiver"] = _OA_OwnerBankAccountsIDReceiver; }

            DataTable_.Rows[0]["ReceiverBankCode"] = _ReceiverBankCode;
            DataTable_.Rows[0]["ReceiverBankName"] = ReceiverBankName;
            DataTable_.Rows[0]["ReceiverBankAccount"] = _ReceiverBankAccount;


            DataTable_.Rows[0]["TreasuryCode"] = TreasuryCode;
            DataTable_.Rows[0]["Amount"] = Amount;
            // _Currency is written directly; the currency ID is not a column of this row.
            DataTable_.Rows[0]["Currency"] = _Currency;

            DataTable_.Rows[0]["DocumentComment"] = Comment;
            DataTable_.Rows[0]["AdditionalInfo"] = AdditionalInfo;
            DataTable_.Rows[0]["OA_TransactionTypesID"] = OA_TransactionTypesID;

            DataTable_.Rows[0]["NumericDocumentNumber"] = _DocumentNumber;
            DataTable_.Rows[0]["DocumentNumber"] = _TransactionDocumentNumber;

            DataTable_.Rows[0]["ReceiverBankSWIFT"] = BeneficiaryBankSWIFT;
            DataTable_.Rows[0]["ReceiverAddress"] = ReceiverAddress;

            DataTable_.Rows[0]["IntermediateBankName"] = IntermediateBankName;
            DataTable_.Rows[0]["IntermediateBankSWIFT"] = IntermediateBankSWIFT;
            DataTable_.Rows[0]["IntermediateBankServiceType"] = IntermediateBankServiceType;
            DataTable_.Rows[0]["DebitAmountAccount"] = DebitAmountAccount;
            DataTable_.Rows[0]["DebitTransfersAccount"] = DebitTransferAccount;
            DataTable_.Rows[0]["RegistrationCountryCode"] = RegistrationCountryCode;
            DataTable_.Rows[0]["CountryCode"] = CountryCode;
            DataTable_.Rows[0]["City"] = City;
            DataTable_.Rows[0]["ReportingValue"] = ReportingValue;

            if (_BankAccountsID == 0) { DataTable_.Rows[0]["BankAccountsID"] = DBNull.Value; } else { DataTable_.Rows[0]["BankAccountsID"] = _BankAccountsID; }
            if (_ReceiverParentAccountsID == 0) { DataTable_.Rows[0]["ReceiverParentAccountsID"] = DBNull.Value; } else { DataTable_.Rows[0]["ReceiverParentAccountsID"] = _ReceiverParentAccountsID; }
            if (_OA_CostCentreID == 0) { DataTable_.Rows[0]["OA_CostCentreID"] = DBNull.Value; } else { DataTable_.Rows[0]["OA_CostCentreID"] = _OA_CostCentreID; }
            if (OA_StatusID == 0) { DataTable_.Rows[0]["OA_StatusID"] = DBNull.Value; } else { DataTable_.Rows[0]["OA_StatusID"] = OA_StatusID; }

            if (_OA_ManagerialEntriesIDCommitment == 0) { DataTable_.Rows[0]["OA_ManagerialEntriesIDCommitment"] = DBNull.Value; } else { DataTable_.Rows[0]["OA_ManagerialEntriesIDCommitment"] = _OA_ManagerialEntriesIDCommitment; }
            if (_OA_CostUnitIDApprovedBudget == 0) { DataTable_.Rows[0]["OA_CostUnitIDApprovedBudget"] = DBNull.Value; } else { DataTable_.Rows[0]["OA_CostUnitIDApprovedBudget"] = _OA_CostUnitIDApprovedBudget; }
            if (_OA_CostUnitID == 0) { DataTable_.Rows[0]["OA_CostUnitID"] = DBNull.Value; } else { DataTable_.Rows[0]["OA_CostUnitID"] = _OA_CostUnitID; }
            if (_OA_BudgetID == 0) { DataTable_.Rows[0]["OA_BudgetID"] = DBNull.Value; } else { DataTable_.Rows[0]["OA_BudgetID"] = _OA_BudgetID; }
            if (_OA_AgreementsID == 0) { DataTable_.Rows[0]["OA_AgreementsID"] = DBNull.Value; } else { DataTable_.Rows[0]["OA_AgreementsID"] = _OA_AgreementsID; }

            return true;
        }

        /// <summary>
        /// Saves the document. It fills the row and checks permission and limits, then in one
        /// database transaction saves BOTransaction first and the row second. It rolls back if
        /// either fails and commits only when both succeed.
        /// </summary>
        public bool Update()
        {

            if (!SetProperties()) { return false; }

            // IsActionEnable receives the row and fills the permission WHERE string of slot 0 by
            // ref for the save that follows.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)) { return false; }
            if (!CheckProperties(ActionTypeENUM.ActionType_Update)) { return false; }
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);


            BOTransaction.ActionSource = GetType().Name;
            // The header is saved first because its ID is the key of this row; on an insert that
            // ID only exists after this call.
            if (!BOTransaction.Update(true, true))
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }

            _ID = BOTransaction.ID;
            // The key is copied into the row before the save, so an insert writes the header's ID.
            WorkingDataTable[0].Rows[0][IDFieldName] = _ID;


            // Saves the row inside the open transaction; the action-log flag and user ID come from
            // ActiveDatabase.
            bool TableSaveResult = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(1, ref _ID, -1, "Comment", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (!(TableSaveResult))
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "DBUpdateAction", "JaldaDor", 0);
                return false;
            }

            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);



            // Re-reads the key from the saved row.
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return true;
        }

        /// <summary>
        /// Loads the row without its header, so the permission check sees the stored values, then
        /// removes it through RealDelete.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;

            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, false, pIgnoreError))
            {
                return false;
            }


            return RealDelete();
        }


        /// <summary>
        /// Deletes in one database transaction: a pass over the row with permission checking, the
        /// BOTransaction removal by the same ID, then the links. A failure in either of the first
        /// two steps rolls everything back.
        /// </summary>
        private bool RealDelete()
        {

            UpdateAction = ActionTypeENUM.ActionType_Delete;
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)) { return false; }
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            MySaveDataToDatabase[0].OnlyCheckPermissions = true;
            bool TableSaveResult = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(2, ref _ID, -1, "Code", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (!(TableSaveResult))
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }

            BOTransaction.ActionSource = GetType().Name;
            if (!BOTransaction.Delete(_ID, ActiveDatabase))
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }

            // Links are removed where this document is either the source or the target of the
            // link.
            MyDORVOTRO_Tools.RunSQLCommand("DELETE [OA_TransactionLinks] WHERE [OA_TransactionsIDLink]=" + _ID +
                " OR [OA_TransactionsID]=" + _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, false,
                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);


            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;

        }

        /// <summary>
        /// Prefix for error messages, e.g. OA_TransactionsID=15 [15] followed by a newline.
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + " [" + TransactionDocumentNumber + "]" + "\n";
        }

        /// <summary>
        /// Stops when ActiveDatabase already holds an error, and on an evaluation copy caps regular
        /// transactions. Example with 200 stored: an insert is refused because 200 &gt;= 200, while
        /// an update passes because 200 is not above 200. The parameter hides the field of the same
        /// name.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {

            if (ActiveDatabase.IsError()) { return false; }

            if ((ActiveDatabase.EvaluationCopy == true) && (UpdateAction != ActionTypeENUM.ActionType_Delete))
            {
                // IsStartBalance=0 leaves opening-balance transactions out of the count.
                string CommandText = "SELECT COUNT(*) FROM OA_Transactions WHERE IsStartBalance=0";
                string CNT = MyDORVOTRO_Tools.GetValue(CommandText, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (((UpdateAction == ActionTypeENUM.ActionType_Insert) && (MyDORVOTRO_Tools.GetIntValue(CNT) >= 200)) || ((UpdateAction == ActionTypeENUM.ActionType_Update) && (MyDORVOTRO_Tools.GetIntValue(CNT) > 200)))
                {
                    ActiveDatabase.ErrorAdd(51205, "", "<T>You have reached the maximum number of transactions allowed.</T> (200)", "",
                        ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        /// Empties BOTransaction's entry list and comment in memory only. Rows are deleted from the
        /// end because deleting a newly added row removes it from the collection and shifts later
        /// indexes. AcceptChanges then drops any rows left in the Deleted state.
        /// </summary>
        public bool ClearTransactionEntries()
        {
            for (int i = BOTransaction.EntriesListView.Rows.Count - 1; i >= 0; i--)
            {
                BOTransaction.EntriesListView.Rows[i].Delete();
            }
            BOTransaction.EntriesListView.AcceptChanges();

            BOTransaction.TransactionComment = "";

            return true;
        }

        /// <summary>
        /// Rebuilds BOTransaction's entries from the document. The header takes the date, comment,
        /// number and type; row 0 credits the payer's accounting account with the amount and
        /// dimensions; row 1 names the receiver-side account. Nothing is saved until Update.
        /// </summary>
        public bool CreateTransactionEntries()
        {
            if (!CheckInputsForTransaction()) { return false; }

            if (BOTransaction.EntriesListView.Rows.Count > 0)
            {
                BOTransaction.EntriesListView.Clear();
            }

            BOTransaction.TransactionDate = _DocumentDate;
            // Comment and additional info are joined with one space, so an empty AdditionalInfo
            // leaves a trailing space: "Fee" and "" give "Fee ".
            BOTransaction.TransactionComment = Comment.Trim() + " " + AdditionalInfo.Trim();
            BOTransaction.TransactionDocumentNumber = TransactionDocumentNumber;
            BOTransaction.TransactionTypeGUID = GUID;
            BOTransaction.TransactionDelay = false;

            DataRow NewRow = BOTransaction.EntriesListView.NewRow();
            BOTransaction.EntriesListView.Rows.Add(NewRow);
            BOTransaction.EntriesListView.Rows[0]["OA_AccountsID"] = _BankAccountsID;
            BOTransaction.EntriesListView.Rows[0]["Credit amount"] = Amount;
            BOTransaction.EntriesListView.Rows[0]["Currency"] = _Currency;
            BOTransaction.EntriesListView.Rows[0]["OA_CostCentreID"] = _OA_CostCentreID;
            // A linked commitment replaces the budget, cost unit and agreement dimensions on the
            // credit row; without one, each nonzero dimension is copied.
            if (_OA_ManagerialEntriesIDCommitment != 0)
            {
                BOTransaction.EntriesListView.Rows[0]["OA_ManagerialEntriesIDCommitment"] = _OA_ManagerialEntriesIDCommitment;
            }
            else
            {
                if (_OA_BudgetID != 0)
                {
                    BOTransaction.EntriesListView.Rows[0]["OA_BudgetID"] = _OA_BudgetID;
                }
                if (_OA_CostCentreID != 0)
                {
                    BOTransaction.EntriesListView.Rows[0]["OA_CostCentreID"] = _OA_CostCentreID;
                }
                if (_OA_CostUnitIDApprovedBudget != 0)
                {
                    BOTransaction.EntriesListView.Rows[0]["OA_CostUnitIDApprovedBudget"] = _OA_CostUnitIDApprovedBudget;
                }
                if (_OA_CostUnitID != 0)
                {
                    BOTransaction.EntriesListView.Rows[0]["OA_CostUnitID"] = _OA_CostUnitID;
                }
                if (_OA_AgreementsID != 0)
                {
                    BOTransaction.EntriesListView.Rows[0]["OA_AgreementsID"] = _OA_AgreementsID;
                }
            }

            NewRow = BOTransaction.EntriesListView.NewRow();
            BOTransaction.EntriesListView.Rows.Add(NewRow);

            // Money to the owner's own bank account uses that account's linked accounting account.
            // Otherwise Account.GetAccountByParent supplies the receiver's account under the
            // receiver parent account.
            if (_OA_OwnerBankAccountsIDReceiver != 0)
            {
                string BankAccount = MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_OwnerBankAccounts", "OA_OwnerBankAccountsID=" + _OA_OwnerBankAccountsIDReceiver, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString();
                BOTransaction.EntriesListView.Rows[1]["OA_AccountsID"] = MyDORVOTRO_Tools.GetIntValue(BankAccount);
            }
            else
            {
                BOTransaction.EntriesListView.Rows[1]["OA_AccountsID"] = MyAccount.GetAccountByParent(_ReceiverParentAccountsID, AccountCategoryENUM.DebitorCreditor, _ReceiverID, ActiveDatabase, true, false);
            }

            return true;
        }


        /// <summary>
        /// Both inputs are needed to build the entries: the payer's accounting account, and a
        /// receiver that is either a debitor/creditor or an owner bank account.
        /// </summary>
        private bool CheckInputsForTransaction()
        {


            if (_BankAccountsID == 0)
            {
                ActiveDatabase.ErrorAdd(51262, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                return false;
            }

            if ((_ReceiverID == 0) && (_OA_OwnerBankAccountsIDReceiver == 0))
            {
                ActiveDatabase.ErrorAdd(51263, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Returns BOTransaction's own entry table, so edits made through it change the entries
        /// that Update saves.
        /// </summary>
        public DataTable GetDataTableTransactionEntries()
        {
            return BOTransaction.EntriesListView;
        }
        public int ID
        {
            get { return _ID; }
        }
        public bool DocumentalConfirm
        {
            get { return _DocumentalConfirm; }
        }

        /// <summary>
        /// Stores the name and looks up the owner's code and address by that name in OA_Parameters.
        /// </summary>
        public string Payer
        {
            get { return _Payer; }
            set
            {
                _Payer = value;
                PayerCode = MyDORVOTRO_Tools.GetValue("OwnerCode", "OA_Parameters", "[OwnerName]=N'" + EscapeQuotes(value) + "'", ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                PayerAddress = MyDORVOTRO_Tools.GetValue("OwnerAddress", "OA_Parameters", "[OwnerName]=N'" + EscapeQuotes(value) + "'", ActiveDatabase.DBCeConnection,
                   ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }

        /// <summary>
        /// Stores the code and replaces PayerBankName with the name found for that code in
        /// OA_Banks.
        /// </summary>
        public string PayerBankCode
        {
            get { return _PayerBankCode; }
            set
            {
                _PayerBankCode = value;
                PayerBankName = MyDORVOTRO_Tools.GetValue("Name", "OA_Banks", "[Code]=N'" + EscapeQuotes(value) + "'", ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }

        /// <summary>
        /// Loads a debitor/creditor with its linked account, by ID when ParentID is nonzero and
        /// otherwise by code. It also loads the receiver parent account option with that account's
        /// ID and name. Returns false only when the combined read fails.
        /// </summary>
        private bool fillDebCredAndParentAccInfo(int ParentID = 0, string ParentAcc = "")
        {
            ParentAccountFromParametes = "";
            ParentAccountNameFromParametes = "";
            OA_ParentAccounIDtFromParametes = 0;

            MySaveDataToDatabaseForParent[0].SQL_SELECT_String = "SELECT [OA_DebitorCreditor].[OA_DebitorCreditorID],[OA_DebitorCreditor].[Code],[OA_DebitorCreditor].[Name],[OA_DebitorCreditor].[Address],[OA_DebitorCreditor].[OA_AccountsID],[OA_Accounts].[Account],[OA_Accounts].[Name] AS [Account name]"
                                                 + "FROM [OA_Accounts] RIGHT JOIN [OA_DebitorCreditor] ON [OA_Accounts].[OA_AccountsID]=[OA_DebitorCreditor].[OA_AccountsID] ";

            if (ParentID != 0)
            {
                MySaveDataToDatabaseForParent[0].SQL_SELECT_String += "WHERE [OA_DebitorCreditor].[OA_DebitorCreditorID]=" + ParentID;
            }
            else
            {
                MySaveDataToDatabaseForParent[0].SQL_SELECT_String += "WHERE [OA_DebitorCreditor].[Code]=N'" + ParentAcc.Replace("'", "''") + "'";
            }
            MySaveDataToDatabaseForParent[1].SQL_SELECT_String = "SELECT [A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Bank transfers (foreign currency)' AND [A].[KeyName] ='Receiver parent account'";

            if (!(MyDORVOTRO_Tools.ReadDataFromDatabase(0, MySaveDataToDatabaseForParent, WorkingDataTableForParent, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout)))
            {
                return false;
            }
            // The option's account text is resolved to an ID and name in OA_Accounts; without the
            // option these fields stay cleared.
            if (WorkingDataTableForParent[1].Rows.Count != 0)
            {
                ParentAccountFromParametes = MyDORVOTRO_Tools.GetStringValue(WorkingDataTableForParent[1].Rows[0][0].ToString());

                DataTable MyDataTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID],[Name] FROM [OA_Accounts] WHERE [Account]='" + EscapeQuotes(ParentAccountFromParametes.Trim()) + "' ", MyDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyDataTable.Rows.Count != 0)
                {
                    OA_ParentAccounIDtFromParametes = MyDORVOTRO_Tools.GetIntValue(MyDataTable.Rows[0]["OA_AccountsID"].ToString());
                    ParentAccountNameFromParametes = MyDORVOTRO_Tools.GetStringValue(MyDataTable.Rows[0]["Name"].ToString());
                }
                MyDataTable = null;
            }
            return true;
        }

        /// <summary>
        /// Looks up the debitor/creditor and copies its ID, name and address. Its own account
        /// becomes the receiver parent account when it has one. Otherwise the saved fallback from
        /// the options, or from the last valid setting, is used and the account name is cleared.
        /// </summary>
        public int ReceiverID
        {
            get { return _ReceiverID; }
            set
            {
                if (fillDebCredAndParentAccInfo(value))
                {
                    // The ID is taken from the row that was read, not from value.
                    _ReceiverID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_DebitorCreditorID"].ToString());
                    _Receiver = MyDORVOTRO_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Name"].ToString());
                    ReceiverAddress = MyDORVOTRO_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Address"].ToString());
                    if (MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString()) != 0)
                    {
                        _ReceiverParentAccountsID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString());
                        _ReceiverParentAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Account"].ToString());
                        ReceiverParentAccountName = MyDORVOTRO_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Account name"].ToString());
                    }
                    else
                    {
                        _ReceiverParentAccountsID = _ReceiverParentAccountsIDSaved;
                        _ReceiverParentAccount = _ReceiverParentAccountSaved;
                        ReceiverParentAccountName = "";
                    }
                }

            }
        }
        /// <summary>
        /// Unlike ReceiverID, this changes only the displayed name and leaves the receiver ID and
        /// accounts untouched.
        /// </summary>
        public string Receiver
        {
            get { return _Receiver; }
            set
            {
                _Receiver = value;

            }
        }
        /// <summary>
        /// Resolves the bank ID and name from the code. The ID is written to the field directly, so
        /// the owner bank account link set through OA_OwnerBankAccountsIDReceiver is left as it is.
        /// </summary>
        public string ReceiverBankCode
        {
            get { return _ReceiverBankCode; }
            set
            {
                _ReceiverBankCode = value;
                _ReceiverBankID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_BanksID", "OA_Banks", "[Code]=N'" + EscapeQuotes(value) + "'", ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                ReceiverBankName = MyDORVOTRO_Tools.GetValue("Name", "OA_Banks", "[Code]=N'" + EscapeQuotes(value) + "'", ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }


        /// <summary>
        /// Accepts only IDs found in OA_Status; anything else resets ID and name to 0 and empty.
        /// Only a nonzero unknown ID is logged, so 0 clears silently.
        /// </summary>
        public int OA_StatusID
        {
            get { return _OA_StatusID; }
            set
            {
                DataTable DataTable_ = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_Status] WHERE [OA_StatusID]=" + value.ToString(), DataTable_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DataTable_.Rows.Count > 0)
                {
                    _OA_StatusID = value;
                    _Status = DataTable_.Rows[0]["Name"].ToString();
                }
                else
                {
                    _OA_StatusID = 0;
                    _Status = "";
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " [OA_StatusID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }


                }
                DataTable_ = null;
            }
        }

        /// <summary>
        /// Reverse of OA_StatusID: the name is matched in OA_Status. An unknown name clears through
        /// the OA_StatusID setter, and only a non-empty unknown name is logged.
        /// </summary>
        public string Status
        {
            get { return _Status; }
            set
            {
                DataTable DataTable_ = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_StatusID] FROM [OA_Status] WHERE [Name]=N'" + value.Replace("'", "''") + "'", DataTable_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DataTable_.Rows.Count > 0)
                {
                    _OA_StatusID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_StatusID"].ToString());
                    _Status = value;
                }
                else
                {
                    OA_StatusID = 0;
                    _Status = "";
                    if (value != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Status</T>=[" + value + "]", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
                DataTable_ = null;
            }
        }

        /// <summary>
        /// Stores the ID first, then reads the cost centre name; the ID is kept even when no name
        /// is found.
        /// </summary>
        public int OA_CostCentreID
        {
            get { return _OA_CostCentreID; }
            set
            {
                _OA_CostCentreID = value;
                _CostCentreName = MyDORVOTRO_Tools.GetValue("Name", "OA_CostCentre", "[OA_CostCentreID]=N'" + value + "'", ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }
        /// <summary>
        /// Reverse lookup: the ID is resolved from the name, and the name is stored whether or not
        /// it resolves.
        /// </summary>
        public string CostCentreName
        {
            get { return _CostCentreName; }
            set
            {
                _CostCentreName = value;
                _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_CostCentreID", "OA_CostCentre", "[Name]=N'" + EscapeQuotes(value) + "'", ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
            }
        }

        /// <summary>
        /// Stores the account text and resolves its ID from OA_Accounts and its name from
        /// ViewOA_Accounts. This is the account CreateTransactionEntries credits.
        /// </summary>
        public string BankAccount
        {
            get { return _BankAccount; }
            set
            {
                _BankAccount = value;
                _BankAccountsID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + EscapeQuotes(value) + "'", ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                BankAccountName = MyDORVOTRO_Tools.GetValue("Name", "ViewOA_Accounts", "[Account]=N'" + EscapeQuotes(value) + "'", ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }

        /// <summary>
        /// Reverse of BankAccount: the text and name are read for the ID, and the ID is kept
        /// regardless.
        /// </summary>
        public int BankAccountsID
        {
            get { return _BankAccountsID; }
            set
            {
                _BankAccountsID = value;
                _BankAccount = MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=N'" + value + "'", ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                BankAccountName = MyDORVOTRO_Tools.GetValue("Name", "ViewOA_Accounts", "[OA_AccountsID]=N'" + value + "'", ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }

        /// <summary>
        /// A known account becomes both the current account and the saved fallback. An unknown
        /// non-empty one is logged and the fallback is restored. An empty value clears both.
        /// </summary>
        public string ReceiverParentAccount
        {
            get { return _ReceiverParentAccount; }
            set
            {

                _ReceiverParentAccountsID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + EscapeQuotes(value) + "'",
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                if (_ReceiverParentAccountsID != 0)
                {
                    _ReceiverParentAccount = value;
                    _ReceiverParentAccountsIDSaved = _ReceiverParentAccountsID;
                    _ReceiverParentAccountSaved = _ReceiverParentAccount;
                }
                else
                {
                    if (value.Trim() != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_ParentAccountForSellerID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                        _ReceiverParentAccountsID = _ReceiverParentAccountsIDSaved;
                        _ReceiverParentAccount = _ReceiverParentAccountSaved;
                    }
                    else
                    {
                        if (value.Trim() == "")
                        {
                            _ReceiverParentAccountsID = 0;
                            _ReceiverParentAccount = "";
                            _ReceiverParentAccountsIDSaved = _ReceiverParentAccountsID;
                            _ReceiverParentAccountSaved = _ReceiverParentAccount;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Same rule keyed by ID. Example: with fallback 12, setting 999 for which no account text
        /// comes back logs an error and restores 12; setting 0 clears both current and fallback to
        /// 0.
        /// </summary>
        public int ReceiverParentAccountsID
        {
            get { return _ReceiverParentAccountsID; }
            set
            {
                {
                    _ReceiverParentAccount = MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=N'" + value + "'", ActiveDatabase.DBCeConnection,
                        ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (_ReceiverParentAccount.Trim() != "")
                    {
                        _ReceiverParentAccountsID = value;
                        _ReceiverParentAccountsIDSaved = _ReceiverParentAccountsID;
                        _ReceiverParentAccountSaved = _ReceiverParentAccount;
                    }
                    else
                    {
                        if (value != 0)
                        {
                            ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_ParentAccountForSellerID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                            _ReceiverParentAccountsID = _ReceiverParentAccountsIDSaved;
                            _ReceiverParentAccount = _ReceiverParentAccountSaved;
                        }
                        else
                        {
                            if (value == 0)
                            {
                                _ReceiverParentAccountsID = 0;
                                _ReceiverParentAccount = "";
                                _ReceiverParentAccountsIDSaved = _ReceiverParentAccountsID;
                                _ReceiverParentAccountSaved = _ReceiverParentAccount;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Stores the code and resolves _CurrencyID, which ReceiverBankAccount's setter uses to
        /// choose among owner bank accounts.
        /// </summary>
        public string Currency
        {
            get { return _Currency; }
            set
            {
                _Currency = value;
                _CurrencyID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_CurrenciesID", "OA_Currencies", "[Currency]=N'" + EscapeQuotes(value) + "'", ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());

            }
        }


        /// <summary>
        /// Reverse of Currency: the code is read for the ID, and the ID is kept even if nothing is
        /// found.
        /// </summary>
        public int CurrencyID
        {
            get { return _CurrencyID; }
            set
            {
                _CurrencyID = value;
                _Currency = MyDORVOTRO_Tools.GetValue("Currency", "OA_Currencies", "[OA_CurrenciesID]=N'" + value + "'", ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            }
        }





    }
}
