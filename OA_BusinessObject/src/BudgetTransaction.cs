/*
 * Loads, edits, checks and saves one budget transaction, which is a header row in OA_Transactions
 * with its entry rows in OA_ManagerialEntries, and also reads filtered, paged lists of such
 * transactions. Get, GetByID and Delete load through GetProperties, AddNew starts an empty record
 * through PrepareNewProperties, and Duplicate turns a loaded record into a new insert; each of
 * them sets ActiveDatabase, which every property setter then uses for its lookups. The user edits
 * EntriesView, whose row events keep cost unit IDs, codes, names and sequence numbers in step.
 * Update copies the fields into the header row, rebuilds EntriesDataTable from EntriesView, and
 * writes both in one database transaction; resource, commitment and agreement checks then run
 * against the saved data, and any failure rolls everything back. The Previous… and …BeforeUpdate
 * fields keep the loaded state, so those checks can weigh the old budget, cost centre and delay
 * against the new ones.
 */
using System;
using System.Data;
using GalmeBex;
using System.Data.Sql;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM, so its public members are also reachable from COM clients. One instance
    /// holds one transaction at a time: each Get, GetByID, AddNew, Duplicate or Delete call
    /// replaces the loaded tables, fields and snapshots, and later property writes and Update act
    /// on that state.
    /// </summary>
    [ComVisibleAttribute(true)]
    public class BudgetTransaction : IDisposable
    {
        /// <summary>
        /// Key of this operation's row in OA_TransactionTypes.
        /// GetTransactionTypeForTransferOperation resolves it to OA_TransactionTypesID, and
        /// ForceGetProperties looks for this text inside the stored view declaration and swaps in
        /// another type's key.
        /// </summary>
        private string GUID = "58840F4F-1719-423E-927E-2B4983ADE94C";
        /// <summary>
        /// Connection, transaction and error sink for every query. Only Get, GetByID, AddNew,
        /// Duplicate, Delete and ListFillData set it, so property setters that run lookups must not
        /// be used before one of those calls.
        /// </summary>
        private DataBase ActiveDatabase;
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Mode of the loaded record: insert, update or delete. The DocumentDate setter,
        /// SetProperties and all the check methods branch on it; GetProperties,
        /// PrepareNewProperties, Duplicate and RealDelete set it.
        /// </summary>
        public GalmeBex.ActionTypeENUM UpdateAction;
        private Budget MyBudget = new Budget();
        private CostUnit MyCostUnit = new CostUnit();
        private BudgetResults MyBudgetResults = new BudgetResults();
        private BudgetTools MyBudgetTools = new BudgetTools();
 
        // Checking the operation period
        private OperationPeriod MyCheckOperationPeriod = new OperationPeriod();

        /// <summary>
        /// Raised through OnBeforeOrdersOfTransferResetPrices, which first checks for subscribers.
        /// </summary>
        public event BeforeOrdersOfTransferResetPricesEventHandler BeforeOrdersOfTransferResetPrices;

        /// <summary>
        /// Header table of the current record, WorkingDataTable[0]: the OA_Transactions row read
        /// with SQLSelectForUpdate. SetProperties writes the edited fields into Rows[0] before a
        /// save. Several methods declare a local with the same name, and inside them that local
        /// hides this field.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        private DataTable ItemDT;

        public SalePriceChangingReasonENUM SalePriceChangingLastReason;

        // Structure data for store
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        /// <summary>
        /// Four tables filled in parallel with MySaveDataToDatabase: header, entries view,
        /// OA_ManagerialEntries, and a read-only extra. After a load the extra is the transaction
        /// view row; after AddNew it is the parameters row. The save call receives both arrays
        /// together, so the slot order must match.
        /// </summary>
        private DataTable[] WorkingDataTable;
        private DataTable DataTableForCheckProps= new DataTable();
        /// <summary>
        /// Two-slot read structures used only by CheckBudget, for the cost unit and budget lookups;
        /// they are recreated on each non-delete check.
        /// </summary>
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseCheck;
        private DataTable[] WorkingDataTableCheck;

        /// <summary>
        /// Filled through ref by DB_BeginTransaction and passed back to the matching commit or
        /// rollback call, so every begin must reach exactly one of them.
        /// </summary>
        private bool IsExternalDBTransaction;
        /// <summary>
        /// Links between this transaction and others. GetProperties loads them by _ID (by 0 for
        /// Duplicate), Update saves them under the record's ID inside the same database
        /// transaction, and RealDelete removes the link rows directly with SQL.
        /// </summary>
        public TransactionLinks TransactionLinks = new TransactionLinks();

        /// <summary>
        /// Set while the handlers write into a row themselves. OnColumnChanging ignores the nested
        /// ColumnChanging events that those writes raise, so it does not look up cost units again.
        /// </summary>
        private bool ResetingFlag = false;
        /// <summary>
        /// Entries grid read from ViewOA_BudgetTransactionEntries and never saved directly; it
        /// carries display columns such as Code and Cost unit. Its row events fill defaults,
        /// resolve cost units and renumber rows. Fill_EntriesDataTable copies its rows into
        /// EntriesDataTable before each save.
        /// </summary>
        public DataTable EntriesView = new DataTable();
        /// <summary>
        /// Updatable OA_ManagerialEntries rows saved together with the header;
        /// Fill_EntriesDataTable rebuilds them from EntriesView on every Update.
        /// </summary>
        public DataTable EntriesDataTable = new DataTable();

        /// <summary>
        /// Zero until a record is loaded or the GUID is resolved. SetProperties resolves it again
        /// before every write, so a saved record always carries this class's type.
        /// </summary>
        public int OA_TransactionTypesID;
        private int _ID;

        private bool _TransactionDelay;
        /// <summary>
        /// Delay flag as loaded, kept so Update can check both the old and the new effect of a
        /// change. A delayed transaction skips the resource, agreement and date checks on the side
        /// where it is delayed.
        /// </summary>
        private bool PreviousTransactionDelay = false;

        private int _BudgetTransactionType;

        // Document date
        public DateTime TransactionDate;
        /// <summary>
        /// Transaction date as loaded. When an existing record that is not delayed is updated,
        /// CheckProperties checks this old date against the operation period as well, so a record
        /// cannot be moved out of a closed period either.
        /// </summary>
        private DateTime PreviouseTransactionDate;
        private DateTime _DocumentDate;
        /// <summary>
        /// Document date and number as loaded. If an existing record's date moves to another year
        /// and then back, DocumentDate restores InitDocumentNumber instead of drawing a new number.
        /// </summary>
        private DateTime InitDocumentDate;
        // Document numbers
        private int InitDocumentNumber;
        public string Comment;
        /// <summary>
        /// Numeric number, kept apart from the free-text _TransactionDocumentNumber; the text
        /// follows it only while the text still reads as the same number.
        /// </summary>
        private int _DocumentNumber;
        private string _TransactionDocumentNumber;

        private int _OA_BudgetID;
        /// <summary>
        /// Budget, cost centre and agreement as loaded, or zero for new records. LocalCheckResource
        /// and LocalCheckAgreementCommitment use them to check again the combination that the saved
        /// record leaves behind.
        /// </summary>
        private int PreviousOA_BudgetID = 0;
        private string _Budget;
        private int _OA_CostCentreID;
        private int PreviousOA_CostCentreID = 0;
        private string _CostCentreName;
        private int _OA_AgreementsID;
        private int PreviousOA_AgreementsID = 0;
        private string _AgreementDocumentNumber;
        private double _AgreementAmount;
        private int _OA_DebitorCreditorID;
        private string _DebitorCreditor;
        private string _DebitorCreditorCode;
        /// <summary>
        /// Comma lists built by GetProperties from the loaded OA_ManagerialEntries rows, skipping
        /// zero IDs. The resource and commitment checks use them for the state before the save;
        /// after a delete they are the only record of which entries existed.
        /// </summary>
        private string OA_CostUnitIDsBeforeUpdate = "";
        private string OA_ManagerialEntriesIDBeforeUpdate = "";

        /// <summary>
        /// Comma lists rebuilt from EntriesView by Fill_EntriesDataTable on each Update; they
        /// describe the entries being saved.
        /// </summary>
        private string OA_CostUnitIDs = "";
        private string OA_ManagerialEntriesIDs = "";

        DPCCstruct MyDPCCstruct = new DPCCstruct();

        public string ViewName ="ViewOA_BudgetTransaction";
        public string TableName = "OA_Transactions";
        public string IDFieldName = "OA_TransactionsID";
        public DataSet ListDataSet;
        /// <summary>
        /// Top count from the last ListFillData call; ListRefresh hands it to GetViewDescription
        /// when it builds the list SELECT.
        /// </summary>
        private int SELECT_TOP_RecordsCount=0;
        private DebitorCreditor MyDebitorCreditor = new DebitorCreditor();

        // For list data
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// List read structures and tables. Slot 1 exists only when ListFillData was asked for
        /// related entries. PageCount and RowCount read slot 0 after the read.
        /// </summary>
        private System.Data.DataTable[] WorkingDataTableForList;

        /// <summary>
        /// Adapters passed by ref to ReadDataFromDatabase; the list reads and the CheckBudget
        /// lookups share them.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        /// <summary>
        /// Explicit column list for the updatable header slot. Loads and inserts both read
        /// OA_Transactions through it, so any column that SetProperties writes must appear here.
        /// </summary>
        private string SQLSelectForUpdate = "SELECT [OA_TransactionsID],[OA_TransactionTypesID],[Delay],[DocumentDate],[NumericDocumentNumber],[DocumentNumber],[Comment],[BudgetTransactionType],[OA_BudgetID],[TransactionDate],[CreateDate],[LastUpdateDate],[OA_DepartmentsID],[OA_UsersID],[OA_CostCentreID],[OA_AgreementsID],[Amount] FROM OA_Transactions";
        public string ActionSource = "";
        private Tools MyTools = new Tools();

        /// <summary>
        /// Standard dispose pattern: runs Dispose(true), then tells the runtime that no finalizer
        /// call is needed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        // Implementation of IDisposable pattern
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // All cleanup is managed; with disposing false nothing is done.
            if (disposing)
            {
                // The handlers were attached by GetProperties or PrepareNewProperties. Removing
                // them with new delegates works because C# matches delegates by target and method.
                if (EntriesView!=null)
                {
                    // For events.
                    EntriesView.TableNewRow -= new DataTableNewRowEventHandler(OnTableNewRow);
                    EntriesView.ColumnChanging -= new DataColumnChangeEventHandler(OnColumnChanging);

                    EntriesView.RowDeleted -= new DataRowChangeEventHandler(OnRowDelete);
                }

                // Release of tables
                WorkingDataTable = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                EntriesView = null;
                EntriesDataTable = null;
                ListDataSet = null;

                // Release of other objects
                MyORIS_Tools.Dispose();
                MyBudget.Dispose();
                MyCostUnit.Dispose();
                MyBudgetResults.Dispose();
                TransactionLinks.Dispose();
                MyDebitorCreditor.Dispose();
                MyCheckOperationPeriod.Dispose();
                MyTools.Dispose();
            }
        }

        /// <summary>
        /// Event BeforeOrdersOfTransferResetPrices
        /// </summary>
        protected virtual void OnBeforeOrdersOfTransferResetPrices(BeforeOrdersOfTransferResetPricesEventArgs e)
        {
            // Raised with this instance as sender, and only when at least one handler is attached.
            if (BeforeOrdersOfTransferResetPrices!=null)
            {
                BeforeOrdersOfTransferResetPrices(this, e);
            }
        }
        /// <summary>
        /// Budget transaction type
        /// </summary>
        public int BudgetTransactionType
        {
            get { return _BudgetTransactionType; }
            set
            {
                // Accepted range is 0 to 2, as the message lists. An out-of-range value is logged
                // to ActiveDatabase and ignored, so the previous type stays. GetProperties and
                // AddNew both go through this setter.
                if (value < 0 || value > 2)
                {
                    ActiveDatabase.ErrorAdd(51308, "", "<T>Budget transaction type</T>=["+value+"]. <T>Should be: 0-approved, 1-modification, 2-Commitment.</T>", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                    return;
                }
                else
                {
                    _BudgetTransactionType = value;
                }
            }
        }
        /// <summary>
        /// Transaction delay
        /// </summary>
        public bool TransactionDelay
        {
            get { return _TransactionDelay; }
            set
            {
                _TransactionDelay = value;
            }
        }
        /// <summary>
        /// Document date
        /// </summary>
        public DateTime DocumentDate
        {
            get { return _DocumentDate; }
            set
            {
                if (UpdateAction == ActionTypeENUM.ActionType_Insert)
                {
                    // New records get a fresh number whenever the year changes, because numbers
                    // are counted per type and year. Example: a record dated in year Y with number
                    // 12 is given a date in year Y+1, and its number becomes the maximum for Y+1
                    // plus one. A change within the same year keeps the number.
                    if (_DocumentDate.Year != value.Year)
                    {
                        DocumentNumber = GetNewNumericDocumentNumber(value);
                    }
                }
                else
                {
                    // Existing records go back to their loaded number when the date lands in the
                    // loaded year again, and draw a new number for any other year.
                    // GetNewNumericDocumentNumber receives the new value, because _DocumentDate is
                    // only stored after this step.
                    if (InitDocumentDate.Year == value.Year)
                    {
                        DocumentNumber = InitDocumentNumber;
                    }
                    else
                    {
                        DocumentNumber = GetNewNumericDocumentNumber(value);
                    }
                }
                _DocumentDate = value;
            }
        }
        /// <summary>
        /// Numeric document number
        /// </summary>
        public int DocumentNumber
        {
            get { return _DocumentNumber; }
            set
            {
                // The text number follows only while it still reads as the current numeric one.
                // Example: text "12" with number 12, set to 13, and the text becomes "13". Text
                // that the user typed and that does not read as 12 is left as typed.
                if (MyORIS_Tools.GetIntValue(_TransactionDocumentNumber) == _DocumentNumber)
                {
                    _TransactionDocumentNumber = value.ToString();
                }
                _DocumentNumber = value;
            }
        }
        /// <summary>
        /// Document number
        /// </summary>
        public string TransactionDocumentNumber
        {
            get { return _TransactionDocumentNumber; }
            // Line breaks are removed before the value is stored; a null value throws on Replace.
            set { _TransactionDocumentNumber = value.Replace(Environment.NewLine, ""); }
        }
        /// <summary>
        /// OA_BudgetID
        /// </summary>
        public int OA_BudgetID
        {
            get { return _OA_BudgetID; }
            set
            {
                // The name is reset first. An ID with no budget leaves an empty name, but the ID
                // itself is still stored.
                _Budget = "";
                if (MyBudget.GetByID(value, ActiveDatabase, true))
                {
                    _Budget = MyBudget.Name;
                }

                _OA_BudgetID = value;
                // Each change of budget, cost centre or agreement runs the agreement check against
                // EntriesView again. GetProperties writes the backing fields directly, so loading
                // a record does not trigger it.
                FillEntriesFromAgreement();
            }
        }
        /// <summary>
        /// Budget
        /// </summary>
        public string Budget
        {
            get { return _Budget; }
            set
            {
                // Lookup by name. An unknown name keeps the typed name with an ID of 0, and
                // CheckProperties later refuses that ID.
                _OA_BudgetID = 0;
                if (MyBudget.Get(value, ActiveDatabase, true))
                {
                    _OA_BudgetID = MyBudget.ID;
                }

                _Budget = value;
                FillEntriesFromAgreement();
            }
        }
        /// <summary>
        /// OA_CostCentreID
        /// </summary>
        public int OA_CostCentreID
        {
            get { return _OA_CostCentreID; }
            set
            {
                // Zero or a negative value clears the cost centre and returns at once, without the
                // agreement refresh that the other branches run.
                if (value < 1)
                {
                    _OA_CostCentreID = 0;
                    _CostCentreName = "";
                    return;
                }

                // The local table hides the field of the same name. The query reads the cost
                // centre's name by ID on whichever connection and transaction ActiveDatabase has
                // open.
                DataTable DataTable_ = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_CostCentre] WHERE [OA_CostCentreID]=" + value.ToString(), DataTable_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DataTable_.Rows.Count > 0)
                {
                    _OA_CostCentreID = value;
                    _CostCentreName = DataTable_.Rows[0]["Name"].ToString();
                }
                else
                {
                    _OA_CostCentreID = 0;
                    _CostCentreName = "";
                    // Not found: both fields are cleared, and a missing nonzero ID is logged
                    // against this record.
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CostCentreID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
                DataTable_ = null;

                FillEntriesFromAgreement();
            }
        }
        /// <summary>
        /// CostCentreName
        /// </summary>
        public string CostCentreName
        {
            get { return _CostCentreName; }
            set
            {
                DataTable DataTable_ = new DataTable();
                // Quotes are doubled so the name forms a valid N'' literal; if names repeat, the
                // first matching row wins.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_CostCentreID] FROM [OA_CostCentre] WHERE [Name]=N'" + value.Replace("'", "''") + "'", DataTable_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DataTable_.Rows.Count > 0)
                {
                    _OA_CostCentreID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostCentreID"].ToString());
                    _CostCentreName = value;
                }
                else
                {
                    // Goes through the OA_CostCentreID setter with 0, which clears both fields
                    // without a query. A non-blank name that matched nothing is then logged.
                    OA_CostCentreID = 0;
                    _CostCentreName = "";
                    if (value.Trim() != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Cost centre</T>=[" + value + "]", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
                DataTable_ = null;

                FillEntriesFromAgreement();
            }
        }
        /// <summary>
        /// OA_AgreementsID
        /// </summary>
        public int OA_AgreementsID
        {
            get { return _OA_AgreementsID; }
            set
            {
                // Zero or a negative value clears the agreement and every field derived from it,
                // then returns without the agreement refresh.
                if (value < 1)
                {
                    _OA_AgreementsID = 0;
                    _AgreementDocumentNumber = "";
                    _AgreementAmount = 0;
                    _OA_DebitorCreditorID = 0;
                    _DebitorCreditor = "";
                    _DebitorCreditorCode = "";
                    return;
                }

                DataTable DataTable_ = new DataTable();
                // The RIGHT JOIN keeps the agreement even when it has no matching debtor/creditor;
                // in that case Name and Code arrive empty. Amount is read through GetDoubleValue
                // with 8 as its second argument, as everywhere in this class.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_Agreements].[Number],[OA_Agreements].[Amount],[OA_Agreements].[OA_DebitorCreditorID],[OA_DebitorCreditor].[Name],[OA_DebitorCreditor].[Code] FROM [OA_DebitorCreditor] RIGHT JOIN [OA_Agreements] ON [OA_DebitorCreditor].[OA_DebitorCreditorID]=[OA_Agreements].[OA_DebitorCreditorID] WHERE [OA_AgreementsID]=" + value.ToString(), DataTable_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DataTable_.Rows.Count > 0)
                {
                    _OA_AgreementsID = value;
                    _AgreementDocumentNumber = MyORIS_Tools.GetStringValue(DataTable_.Rows[0]["Number"].ToString());
                    _AgreementAmount = MyORIS_Tools.GetDoubleValue(DataTable_.Rows[0]["Amount"].ToString(), 8);
                    _OA_DebitorCreditorID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_DebitorCreditorID"].ToString());
                    _DebitorCreditor = MyORIS_Tools.GetStringValue(DataTable_.Rows[0]["Name"].ToString());
                    _DebitorCreditorCode = MyORIS_Tools.GetStringValue(DataTable_.Rows[0]["Code"].ToString());
                }
                else
                {
                    _OA_AgreementsID = 0;
                    _AgreementDocumentNumber = "";
                    _AgreementAmount = 0;
                    _OA_DebitorCreditorID = 0;
                    _DebitorCreditor = "";
                    _DebitorCreditorCode = "";
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_AgreementsID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
                DataTable_ = null;

                FillEntriesFromAgreement();
            }
        }
        /// <summary>
        /// AgreementDocumentNumber
        /// </summary>
        public string AgreementDocumentNumber
        {
            get { return _AgreementDocumentNumber; }
            set
            {
                // An empty number clears the agreement and the derived fields without a query or a
                // refresh.
                if (value == "")
                {
                    _OA_AgreementsID = 0;
                    _AgreementDocumentNumber = "";
                    _AgreementAmount = 0;
                    _OA_DebitorCreditorID = 0;
                    _DebitorCreditor = "";
                    _DebitorCreditorCode = "";
                    return;
                }

                DataTable DataTable_ = new DataTable();
                // Matches on the agreement's Number text; if numbers repeat, the first row wins.
                // The debtor/creditor fields come from the same join as in OA_AgreementsID.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_Agreements].[OA_AgreementsID],[OA_Agreements].[Number],[OA_Agreements].[Amount],[OA_Agreements].[OA_DebitorCreditorID],[OA_DebitorCreditor].[Name],[OA_DebitorCreditor].[Code] FROM [OA_DebitorCreditor] RIGHT JOIN [OA_Agreements] ON [OA_DebitorCreditor].[OA_DebitorCreditorID]=[OA_Agreements].[OA_DebitorCreditorID] WHERE [OA_Agreements].[Number]=N'" + value.Replace("'", "''") + "'", DataTable_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DataTable_.Rows.Count > 0)
                {
                    _AgreementDocumentNumber = value;
                    _OA_AgreementsID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_AgreementsID"].ToString());
                    _AgreementAmount = MyORIS_Tools.GetDoubleValue(DataTable_.Rows[0]["Amount"].ToString(), 8);
                    _OA_DebitorCreditorID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_DebitorCreditorID"].ToString());
                    _DebitorCreditor = MyORIS_Tools.GetStringValue(DataTable_.Rows[0]["Name"].ToString());
                    _DebitorCreditorCode = MyORIS_Tools.GetStringValue(DataTable_.Rows[0]["Code"].ToString());
                }
                else
                {
                    _OA_AgreementsID = 0;
                    _AgreementDocumentNumber = "";
                    _AgreementAmount = 0;
                    _OA_DebitorCreditorID = 0;
                    _DebitorCreditor = "";
                    _DebitorCreditorCode = "";
                    if (value != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[Number]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
                DataTable_ = null;

                FillEntriesFromAgreement();
            }
        }
        /// <summary>
        /// AgreementAmount
        /// </summary>
        public double AgreementAmount
        {
            // These four read-only values are filled together by the two agreement setters and by
            // GetProperties, and they are cleared together whenever the agreement is cleared.
            get { return _AgreementAmount; }
        }
        /// <summary>
        /// OA_DebitorCreditorID
        /// </summary>
        public int OA_DebitorCreditorID
        {
            get { return _OA_DebitorCreditorID; }
        }
        /// <summary>
        /// DebitorCreditor
        /// </summary>
        public string DebitorCreditor
        {
            get { return _DebitorCreditor; }
        }
        /// <summary>
        /// DebitorCreditorCode
        /// </summary>
        public string DebitorCreditorCode
        {
            get { return _DebitorCreditorCode; }
        }
        /// <summary>
        /// PageCount
        /// </summary>
        public int PageCount
        {
            get {
                // Valid only after ListFillData: before that the array is null and reading this
                // throws. The page count comes from slot 0 as filled by the read.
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
        /// RowCount
        /// </summary>
        public int RowCount
        {
            get {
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
        /// Get DataTable of list
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            // Uses a fresh table on each call. The DPCC's Structure supplies the date range and ID
            // filters, and related entries are not requested.
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, pDPCC.Structure, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber);

            return ListDataTable;
        }
        /// <summary>
        /// Fill DataTable. This is a new and quick method!
        /// </summary>
        /// <param name="ListDataTable">Return result.</param>
        /// <param name="SELECT_TOP_RecordsCount">TOP reocords</param>
        /// <param name="Filter_String">Filter like SQL WHERE Example: WHERE IsActive=1 </param>
        /// <param name="SORT_String">Example: [IsActive] ASC, [OA_CurrencyID] ASC</param>
        /// <param name="GetRelatedTableInfo">True-relation table also</param>
        /// <returns></returns>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, DPCCstruct pDPCCstruct, int pSELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool GetRelatedTableInfo = false, int PageNumber = 0)
        {
            // List calls also set ActiveDatabase and the top count, which ListRefresh then reads.
            ActiveDatabase = pActiveDataBase;
            SELECT_TOP_RecordsCount = pSELECT_TOP_RecordsCount;

            // One slot holds the transaction list; a second, read-only slot holds entry rows when
            // related info is wanted.
            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[2];
                WorkingDataTableForList = new DataTable[2];
            }
            else
            {
                MySaveDataToDatabaseForList = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[1];
                WorkingDataTableForList = new DataTable[1];
            }

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // Filter_String is stored here, but ListRefresh replaces WHERE_String with the full
            // clause built by ConstrucesEntriesSELECT.
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList[1].TableName = "ViewOA_BudgetTransactionEntries";
                MySaveDataToDatabaseForList[1].ID_FieldName = "OA_EntriesID";
                MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;
            }

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, pDPCCstruct, GetRelatedTableInfo);
        }

        /// <summary>
        /// Refresh ListDataTable
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, DPCCstruct pDPCCstruct, bool GetRelatedTableInfo = false)
        {
            // InitDPCCstruct completes pDPCCstruct before its dates and ID lists are used below.
            MyORIS_Tools.InitDPCCstruct(ref pDPCCstruct, true, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // A blank sort falls back to [OA_TransactionsID], so every read carries an ORDER BY.
            if (SORT_String.Trim() == "")
            {
                MySaveDataToDatabaseForList[0].ORDERBY_String = "[OA_TransactionsID]";
            }
            else
            {
                MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            }

            // The base SELECT comes from the view description, with the top count applied there.
            MySaveDataToDatabaseForList[0].SQL_SELECT_String = MyORIS_Tools.GetViewDescription(ViewName, SELECT_TOP_RecordsCount, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

            // Combines the date range, the ID filters and the caller's filter. The following
            // checks may replace this with 1=2, a condition no row meets, which still returns the
            // columns.
            MySaveDataToDatabaseForList[0].WHERE_String = ConstrucesEntriesSELECT(pDPCCstruct, Filter_String);
            // Refusals come in this order: an unreadable table, then a period starting before the
            // accounting start date; otherwise GetViewPermission returns the clause used from here
            // on. The license check further down can still override any of these.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                Tools MySettingTools = new Tools();
                if (!MySettingTools.CheckStartDate(ActiveDatabase, pDPCCstruct.DiapazonStartDate))
                {
                    ActiveDatabase.ErrorAdd(51123, "", "<T>Period start date</T> <d>" + pDPCCstruct.DiapazonStartDate + "</d>\n<T>Start date</T> <d>" + MySettingTools.GetStartDate(ActiveDatabase) + "</d>\n\n<T>See [Start date] in menu: [Tasks] - [Accounting] - [Parameters] - [Start balances] - [Start balances by chart of accounts]</T>", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                    MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                }
                else
                {
                    MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, MySaveDataToDatabaseForList[0].WHERE_String, -1);
                }
                MySettingTools.Dispose();
                MySettingTools = null;
            }

            if (GetRelatedTableInfo)
            {
                string MyOA_TransactionsTable = "";
                // On Compact Edition the view's stored SQL from OA_Views is used as a derived
                // table aliased with the view name; on full SQL Server the view is named directly.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    string ViewDeclaration = MyORIS_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                    MyOA_TransactionsTable = " (" + ViewDeclaration + ") AS " + ViewName;
                }
                else
                {
                    MyOA_TransactionsTable = ViewName;
                }

                // Entries are limited to transactions that pass the same filter and date range.
                // When Filter_String is blank, the date range opens its own WHERE; otherwise it is
                // joined with AND after the glued filter.
                MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + MyOA_TransactionsTable + " " + MyORIS_Tools.GlueWHERE(Filter_String) + (Filter_String.Trim() == ""?" WHERE":" AND ") + " [ViewOA_BudgetTransaction].[Transaction date]>=" + MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition) + " AND [ViewOA_BudgetTransaction].[Transaction date]<" + MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition) + ")";
                MySaveDataToDatabaseForList[1].ORDERBY_String = MyORIS_Tools.GlueORDERBY(IDFieldName + ",[Sequence number]");
            }

            // Without the budget accounting license the error is logged and the list is forced
            // empty, whatever was built above.
            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51279, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }

            // On failure the error is logged, the WHERE is forced to 1=2 and the read is repeated,
            // so the caller still gets slot 0 with its columns and no rows; the method then
            // returns false.
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";

                // Get empty tables
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { }

                return false;
            }

            ListDataTable = WorkingDataTableForList[0];
            
            // With related info, both tables are also copied into ListDataSet; ListDataTable keeps
            // the slot 0 table.
            if (GetRelatedTableInfo)
            {
                fillAdditionalFields(ref ListDataTable);
            }

            return true;
        }

        private void fillAdditionalFields(ref DataTable ListDataTable)
        {
            // A new DataSet each time, holding copies, so later reads into the working tables do
            // not change it.
            ListDataSet = new DataSet();
            ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy());
        }
        /// <summary>
        /// Refresh DataTable after Update, Insert or Delete - row(s). 
        /// </summary>
        /// <param name="ActiveDatabase"></param>
        /// <param name="ListDataTable">What should be synchronized.</param>
        /// <param name="ViewName">View name</param>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            // Passes the table, the view name, this class's key column and the ID to
            // SynchronizeDataTableOneRecord on the given database's connections.
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        /// <summary>
        /// Construct the list WHERE clause
        /// </summary>
        private string ConstrucesEntriesSELECT(DPCCstruct pDPCCstruct, string Filter_String)
        {
            // The clause is built from three parts: a half-open date range, ID filters, and the
            // caller's filter. Currencies are filtered only under a multi-currency license and
            // when the list is not blank, 0 or -1; cost centres and budgets are filtered when
            // their lists are not blank or 0. Each list is placed as given inside IN (...).
            string ResultString = "";

            // Start is included and end is excluded. Example: start S and end E select S <= date <
            // E, so a transaction dated exactly on a period boundary is counted in only one of two
            // adjacent periods.
            ResultString = " WHERE [ViewOA_BudgetTransaction].[Transaction date]>=" + MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition) + " AND [ViewOA_BudgetTransaction].[Transaction date]<" + MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition) +

                (ActiveDatabase.LicenseType != LicenseTypeENUM.LicenseTypeENUM_SingleCurrency && MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "" && MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "0" && MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "-1" ? " AND [ViewOA_BudgetTransaction].[OA_CurrenciesID] IN (" + pDPCCstruct.CurrenciesIDs + ")" : "") +
                (MyORIS_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "" && MyORIS_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "0" ? " AND [ViewOA_BudgetTransaction].[OA_CostCentreID] IN (" + pDPCCstruct.CostCentreIDs + ")" : "") +
                (MyORIS_Tools.GetStringValue(pDPCCstruct.BudgetIDs) != "" && MyORIS_Tools.GetStringValue(pDPCCstruct.BudgetIDs) != "0" ? " AND [ViewOA_BudgetTransaction].[OA_BudgetID] IN (" + pDPCCstruct.BudgetIDs + ")" : "");

            // A caller filter may begin with WHERE; its first six characters are cut so it joins
            // with AND. Example: "WHERE IsActive=1" becomes " AND IsActive=1", and "IsActive=1" is
            // appended the same way.
            if (Filter_String.Trim() != "")
            {
                if (Filter_String.ToUpper().StartsWith("WHERE "))
                {
                    ResultString += " AND " + Filter_String.Substring(6);
                }
                else
                {
                    ResultString += " AND " + Filter_String;
                }
            }

            return ResultString;
        }
        /// <summary>
        /// Get by id
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Loads the record for update together with its transaction links; GetByID below does
            // exactly the same.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        /// <summary>
        /// Get by id
        /// </summary>
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        /// <summary>
        /// Get transaction type for transfer operation
        /// </summary>
        private bool GetTransactionTypeForTransferOperation()
        {
            // Looks the type up by GUID on every call. A missing type gives 0, which is logged and
            // makes the callers stop: numbering returns 0, the duplicate check returns false and
            // SetProperties fails.
            OA_TransactionTypesID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_TransactionTypesID", "OA_TransactionTypes", "[GUID]=N'" + GUID + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
            if (OA_TransactionTypesID == 0)
            {
                ActiveDatabase.ErrorAdd(0, "Can not get data!", "Unable to define transaction type for Budget transactions operations ([GUID]='" + GUID + "') !", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shared loader for Get, GetByID, Duplicate and Delete. It clears the state, reads four
        /// tables for _ID, hooks the grid events, then copies header and view values into fields
        /// and takes the snapshots that Update's checks compare against.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetTransactionLinks = true, bool pIgnoreError = true)
        {
            // Links are loaded before anything else, and a failure there stops the load. Duplicate
            // passes false, so links are read for ID 0 and start empty.
            if (!TransactionLinks.GetByID(GetTransactionLinks == true?_ID:0, ActiveDatabase, true))
            {
                return false;
            }

            // The mode is set before ClearPublicVariables, which zeroes _ID only for inserts and
            // so keeps the ID being loaded.
            UpdateAction = pUpdateAction;

            ClearPublicVariables();

            // An unreadable table stops the load without logging here; the caller gets false.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }

            // Tables for update etc.
            if (MySaveDataToDatabase == null)
            {
                // Data for detail list
                MySaveDataToDatabase = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[4];
                // The arrays are made once and reused on later loads; every slot's settings are
                // overwritten below.
                WorkingDataTable = new DataTable[4];
            }

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate;
            // Slot 0 holds the header row. Slot 1 holds the entry view rows in sequence order,
            // read-only. Slot 2 holds the updatable entries of the same transaction. Slot 3 holds
            // the transaction view row, read-only, for the display names.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableName = "ViewOA_BudgetTransactionEntries";
            MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[1].WHERE_String = "WHERE OA_TransactionsID = " + _ID;
            MySaveDataToDatabase[1].ORDERBY_String = "[Sequence number]";
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            MySaveDataToDatabase[2].TableName = "OA_ManagerialEntries";
            MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[2].WHERE_String = "WHERE OA_TransactionsID = " + _ID;
            MySaveDataToDatabase[2].ViewForPermission = "ViewOA_BudgetTransactionEntries";

            MySaveDataToDatabase[3].TableName = ViewName;
            MySaveDataToDatabase[3].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;

            // Read in update mode; a failure is logged and stops the load.
            if (!MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Update, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            // The fields now point at the freshly read tables.
            DataTable_ = WorkingDataTable[0];
            EntriesView = WorkingDataTable[1];
            EntriesDataTable = WorkingDataTable[2];

            // For events
            EntriesView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
            EntriesView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);

            EntriesView.RowDeleted += new DataRowChangeEventHandler(OnRowDelete);
            // End events ********************************************

            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                }
                return false;
            }

            // Fields are set directly rather than through the property setters, so loading neither
            // renumbers the document nor runs the agreement refresh. Null dates keep the values
            // that ClearPublicVariables set.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
            if (!DBNull.Value.Equals(DataTable_.Rows[0]["DocumentDate"]))
            {
                _DocumentDate = MyORIS_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["DocumentDate"], true);
                InitDocumentDate = _DocumentDate;
            }
            OA_TransactionTypesID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_TransactionTypesID"].ToString().Trim());
            if (!DBNull.Value.Equals(DataTable_.Rows[0]["TransactionDate"]))
            {
                TransactionDate = MyORIS_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["TransactionDate"], true);
                PreviouseTransactionDate = TransactionDate;
            }

            _TransactionDelay = MyORIS_Tools.GetBooleanValue(DataTable_.Rows[0]["Delay"].ToString().Trim());
            PreviousTransactionDelay = _TransactionDelay;

            Comment = DataTable_.Rows[0]["Comment"].ToString().Trim();
            _DocumentNumber = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["NumericDocumentNumber"].ToString().Trim());
            _TransactionDocumentNumber = DataTable_.Rows[0]["DocumentNumber"].ToString().Trim();
            // Snapshot used by the DocumentDate setter to restore the loaded number.
            InitDocumentNumber = DocumentNumber;
            // Goes through the validating setter: an out-of-range stored type is logged, and the
            // type held before this load stays.
            BudgetTransactionType = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["BudgetTransactionType"].ToString().Trim());
            _OA_CostCentreID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostCentreID"].ToString().Trim());
            PreviousOA_CostCentreID = _OA_CostCentreID;

            // If the view row is missing, ForceGetProperties tries to fill slot 3 another way. If
            // it stays empty, the budget, agreement and debtor/creditor fields keep their cleared
            // values.
            ForceGetProperties(GUID, OA_TransactionTypesID, WorkingDataTable[3], _ID);
            if (WorkingDataTable[3].Rows.Count != 0)
            {
                _OA_BudgetID = MyORIS_Tools.GetIntValue(WorkingDataTable[3].Rows[0]["OA_BudgetID"].ToString());
                PreviousOA_BudgetID = _OA_BudgetID;
                _Budget = MyORIS_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Budget"].ToString());
                _CostCentreName = MyORIS_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Cost centre"].ToString().Trim());
                _OA_AgreementsID = MyORIS_Tools.GetIntValue(WorkingDataTable[3].Rows[0]["OA_AgreementsID"].ToString().Trim());
                PreviousOA_AgreementsID = _OA_AgreementsID;
                _AgreementDocumentNumber = MyORIS_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Agreement document number"].ToString().Trim());
                _AgreementAmount = MyORIS_Tools.GetDoubleValue(WorkingDataTable[3].Rows[0]["Agreement amount"].ToString().Trim(), 8);
                _OA_DebitorCreditorID = MyORIS_Tools.GetIntValue(WorkingDataTable[3].Rows[0]["OA_DebitorCreditorID"].ToString().Trim());
                _DebitorCreditor = MyORIS_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Debitor/Creditor"].ToString().Trim());
                _DebitorCreditorCode = MyORIS_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Identification code"].ToString().Trim());
            }

            // Store OA_CostUnitIDs and OA_ManagerialEntriesIDs before update.
            OA_CostUnitIDsBeforeUpdate = "";
            // Example: entries with cost units 4, 0 and 9 give "4,9"; entry IDs are listed the
            // same way.
            OA_ManagerialEntriesIDBeforeUpdate = "";
            foreach (DataRow MyRow in EntriesDataTable.Rows)
            {
                if (MyORIS_Tools.GetIntValue(MyRow["OA_CostUnitID"].ToString()) != 0)
                {
                    OA_CostUnitIDsBeforeUpdate += (OA_CostUnitIDsBeforeUpdate == "" ? "" : ",") + MyRow["OA_CostUnitID"];
                }
                if (MyORIS_Tools.GetIntValue(MyRow["OA_ManagerialEntriesID"].ToString()) != 0)
                {
                    OA_ManagerialEntriesIDBeforeUpdate += (OA_ManagerialEntriesIDBeforeUpdate == "" ? "" : ",") + MyRow["OA_ManagerialEntriesID"];
                }
            }

            return true;
        }
        /// <summary>
        /// Get the information when there is not available in the operational table (something annulled) and there is a record ID (saved transaction)
        /// </summary>
        /// <param name="OperationGUID">operation GUID</param>
        /// <param name="OA_TransactionTypeID">OA_TransactionTypesID</param>
        /// <param name="ViewItemsDatatable">datatable to return goods</param>
        /// <param name="TransactionsID">OA_TransactionsID</param>
        private void ForceGetProperties(string OperationGUID, int OA_TransactionTypeID, DataTable ViewItemsDatatable, int TransactionsID)
        {
            // Acts only for a saved record whose view row came back empty.
            if (ViewItemsDatatable.Rows.Count != 0 || TransactionsID == 0)
            {
                return;
            }

            // Takes the view's stored SQL from OA_Views. If the record's type has no GUID, an OR
            // clause is appended so that rows without a type match too; otherwise this class's
            // GUID text inside the SQL is replaced with the record type's GUID.
            string SELECT = MyORIS_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
            string MyOperationGUID = MyORIS_Tools.GetValue("[GUID]", "[OA_TransactionTypes]", " [OA_TransactionTypesID] =" + OA_TransactionTypeID, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
            if (MyOperationGUID.Trim() == "")
            {
                SELECT += " OR [OA_Transactions].[OA_TransactionTypesID] IS NULL";
            }
            else
            {
                SELECT = SELECT.Replace(OperationGUID, MyOperationGUID);
            }

            // The edited SQL runs as a derived table under the view's name, filtered to this
            // transaction, and fills the given table.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM (" + SELECT + ") AS " + ViewName + " WHERE " + ViewName + ".OA_TransactionsID=" + TransactionsID + "", ViewItemsDatatable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
        }
        /// <summary>
        /// Add a new record
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase, int pBudgetTransactionType)
        {
            // The type is set first, through the validating setter, because ClearPublicVariables
            // picks the default transaction date from it.
            ActiveDatabase = pActiveDataBase;
            BudgetTransactionType = pBudgetTransactionType;
            return PrepareNewProperties(true);
        }
        /// <summary>
        /// Duplicate a record
        /// </summary>
        public bool Duplicate(DataBase pActiveDataBase, int pID)
        {
            ActiveDatabase = pActiveDataBase;
            _ID = pID;

            // Loaded without links so the copy starts with none; it then becomes a new insert with
            // ID 0.
            if (!GetProperties(ActionTypeENUM.ActionType_Update, false))
            {
                return false;
            }
            _ID = 0;
            UpdateAction = ActionTypeENUM.ActionType_Insert;

            // Entry IDs are set to NULL in both tables, so the rows no longer carry the original
            // entry IDs when Fill_EntriesDataTable matches them.
            ClearIDs(EntriesView, "OA_ManagerialEntriesID");

            ClearIDs(EntriesDataTable, "OA_ManagerialEntriesID");
            return true;
        }
        /// <summary>
        /// Clear value of a ID in related table
        /// </summary>
        private void ClearIDs(DataTable RelatedDT, string IDFieldNameInRelatedDT)
        {
            foreach (DataRow MyEntriesDataRow in RelatedDT.Rows)
            {
                MyEntriesDataRow[IDFieldNameInRelatedDT] = DBNull.Value;
            }
            // AcceptChanges marks the cleared rows unchanged, so the clearing does not count as a
            // pending edit.
            RelatedDT.AcceptChanges();
        }
        /// <summary>
        /// Clear public variables
        /// </summary>
        private void ClearPublicVariables()
        {
            // Only inserts lose the ID; a load keeps the ID it is about to read.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                _ID = 0;
            }
            // The document date defaults to the server's current time through MyTools, and that
            // date's year becomes the base year for renumbering.
            _DocumentDate = MyTools.GetServerDateTime(ActiveDatabase);
            InitDocumentDate=_DocumentDate;
            OA_TransactionTypesID = 0;
            Comment = "";
            _DocumentNumber = 0;
            _TransactionDelay = false;
            PreviousTransactionDelay = false;
            _TransactionDocumentNumber = "";

            // Type 0 defaults the transaction date to the first of January of the current local
            // year. Other types take the server's current time on full SQL Server, or local time
            // on Compact Edition or when that query or its parse fails.
            if (BudgetTransactionType == 0)
            {
                TransactionDate = new DateTime(DateTime.Now.Year, 1, 1, 0, 0, 0);
            }
            else
            {
                // Latest known date.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    TransactionDate = DateTime.Now;
                }
                else
                {
                    try
                    {
                        TransactionDate = MyORIS_Tools.GetDateTimeValue(DateTime.Parse(MyORIS_Tools.GetValue("SELECT GETDATE() AS DateTime ", ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans)), true);
                    }
                    catch
                    {
                        TransactionDate = DateTime.Now;
                    }
                }
            }

            // The cost centre defaults to the one ActiveDatabase carries. Previous IDs are zeroed,
            // so the old-state checks see no earlier budget, cost centre or agreement.
            _OA_CostCentreID = ActiveDatabase.OA_CostCentreID;
            _CostCentreName = ActiveDatabase.RegisterCostCentre;
            PreviousOA_CostCentreID = 0;

            _OA_AgreementsID = 0;
            PreviousOA_AgreementsID = 0;
            _AgreementDocumentNumber = "";
            _AgreementAmount = 0;
            _OA_DebitorCreditorID = 0;
            _DebitorCreditor = "";
            _DebitorCreditorCode = "";

            _Budget = "";
            _OA_BudgetID = 0;
            PreviousOA_BudgetID = 0;
        }
        /// <summary>
        /// Prepare a new record
        /// </summary>
        private bool PrepareNewProperties(bool GetByID)
        {
            UpdateAction = ActionTypeENUM.ActionType_Insert;

            ClearPublicVariables();

            // A number is drawn for the year of the server date, through the DocumentNumber
            // setter, so the text number follows by that setter's rule.
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);

            // Tables for update etc.
            MySaveDataToDatabase = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[4];
            WorkingDataTable = new DataTable[4];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate;
            // ID 0 selects no rows, which gives empty tables with the right columns for the header
            // and the entries. Slot 3 reads the parameters row with ID 1 instead of a transaction
            // view row.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableName = "ViewOA_BudgetTransactionEntries";
            MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[1].WHERE_String = "WHERE OA_ManagerialEntriesID = 0";
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            MySaveDataToDatabase[2].TableName = "OA_ManagerialEntries";
            MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[2].WHERE_String = "WHERE OA_ManagerialEntriesID = 0";
            MySaveDataToDatabase[2].ViewForPermission = "ViewOA_BudgetTransactionEntries";

            MySaveDataToDatabase[3].TableName = "ViewOA_ParametersBrief";
            MySaveDataToDatabase[3].ID_FieldName = "OA_ParametersID";
            MySaveDataToDatabase[3].WHERE_String = "WHERE OA_ParametersID = 1";
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;

            if (!MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Insert, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            
            DataTable_ = WorkingDataTable[0];

            EntriesView = WorkingDataTable[1];
            EntriesDataTable = WorkingDataTable[2];

            // For events
            EntriesView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
            EntriesView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);

            EntriesView.RowDeleted += new DataRowChangeEventHandler(OnRowDelete);
            // End events ********************************************

            return true;
        }
        /// <summary>
        /// Get new document number
        /// </summary>
        public int GetNewNumericDocumentNumber(DateTime DocumentDate)
        {
            string SQLCommand;
            int DocumentYear;

            // Numbers restart each year for each transaction type: the next number is that year's
            // maximum plus one.
            DocumentYear = DocumentDate.Year;

            // An unknown transaction type returns 0, after the error has been logged.
            if (!GetTransactionTypeForTransferOperation())
            {
                return 0;
            }

            // The year window runs from January 1 of the year to January 1 of the next, end
            // excluded. Example: earlier documents of the year numbered 3 and 7 make the next
            // number 8.
            SQLCommand = "SELECT MAX(NumericDocumentNumber) FROM [OA_Transactions] WHERE [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() + " AND [DocumentDate]>='" + DocumentYear.ToString() + "-1-1' AND [DocumentDate]<'" + (DocumentYear + 1).ToString() + "-1-1'";
            return MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue(SQLCommand, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString()) + 1;
        }
        /// <summary>
        /// Check numeric document number
        /// </summary>
        public bool AlreadyExistsNumericDocumentNumber(int ExcludeOA_TransactionsID, DateTime DocumentDate, int NumericDocumentNumber)
        {
            string SQLCommand;
            int DocumentYear;
            int AlreadyExists;

            DocumentYear = DocumentDate.Year;
            
            if (!GetTransactionTypeForTransferOperation())
            {
                return false;
            }

            // Counts rows of this type in the document's year whose text DocumentNumber equals
            // TransactionDocumentNumber, with null read as empty and quotes doubled.
            // ExcludeOA_TransactionsID is left out when it is not 0, so a record does not match
            // itself.
            SQLCommand = "SELECT COUNT(*) AS CNT FROM [OA_Transactions] WHERE [DocumentNumber]='" + (TransactionDocumentNumber ?? "").Replace("'", "''") + "' AND [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() + " AND [DocumentDate]>='" + DocumentYear.ToString() + "-1-1' AND [DocumentDate]<'" + (DocumentYear + 1).ToString() + "-1-1'" +
                (ExcludeOA_TransactionsID != 0 ? "  AND [OA_TransactionsID]<>" + ExcludeOA_TransactionsID.ToString() : "");
            AlreadyExists = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue(SQLCommand, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());

            if (AlreadyExists > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Set controled properties
        /// </summary>
        /// <returns></returns>
        private bool SetProperties()
        {
            // A missing header row is logged and the save is refused.
            if (DataTable_.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51146, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            // The type is resolved again on every save, so the stored OA_TransactionTypesID always
            // matches this class's GUID.
            if (!GetTransactionTypeForTransferOperation())
            {
                return false;
            }

            DataTable_.Rows[0]["TransactionDate"] = TransactionDate;
            DataTable_.Rows[0]["Delay"] = _TransactionDelay;
            DataTable_.Rows[0]["DocumentDate"] = _DocumentDate;
            DataTable_.Rows[0]["Comment"] = Comment;
            DataTable_.Rows[0]["NumericDocumentNumber"] = _DocumentNumber;
            DataTable_.Rows[0]["DocumentNumber"] = _TransactionDocumentNumber;
            DataTable_.Rows[0]["OA_TransactionTypesID"] = OA_TransactionTypesID;
            DataTable_.Rows[0]["BudgetTransactionType"] = BudgetTransactionType;
            // Zero IDs are stored as NULL rather than 0.
            if (OA_BudgetID == 0)
            {
                DataTable_.Rows[0]["OA_BudgetID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_BudgetID"] = OA_BudgetID;
            }
            // The agreement is kept only on commitment transactions (type 2); for other types it
            // is stored as NULL even when one is selected.
            if (_BudgetTransactionType == 2 && _OA_AgreementsID != 0)
            {
                DataTable_.Rows[0]["OA_AgreementsID"] = _OA_AgreementsID;
            }
            else
            {
                DataTable_.Rows[0]["OA_AgreementsID"] = DBNull.Value;
            }
            if (_OA_CostCentreID == 0)
            {
                DataTable_.Rows[0]["OA_CostCentreID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_CostCentreID"] = _OA_CostCentreID;
            }

            // Creator user and department are written once, on insert.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                DataTable_.Rows[0]["OA_UsersID"] = ActiveDatabase.OA_UsersID;
                DataTable_.Rows[0]["OA_DepartmentsID"] = ActiveDatabase.OA_DepartmentsID;
            }
            // LastUpdateDate uses the server clock on full SQL Server, local time on Compact
            // Edition or when the query fails, and NULL when the database does not keep these
            // timestamps.
            if (ActiveDatabase.SetTransactionCreateAndLastUpdateDateTime)
            {
                if (ActiveDatabase.isDBCompactEdition)
                {
                    DataTable_.Rows[0]["LastUpdateDate"] = DateTime.Now;
                }
                else
                {
                    try
                    {
                        DataTable_.Rows[0]["LastUpdateDate"] = MyORIS_Tools.GetDateTimeValue(DateTime.Parse(MyORIS_Tools.GetValue("SELECT GETDATE() AS DateTime ", ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans)), true);
                    }
                    catch
                    {
                        DataTable_.Rows[0]["LastUpdateDate"] = DateTime.Now;
                    }
                }
            }
            else
            {
                DataTable_.Rows[0]["LastUpdateDate"] = DBNull.Value;
            }
            // On insert CreateDate copies LastUpdateDate, so both show the same moment.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                if (ActiveDatabase.SetTransactionCreateAndLastUpdateDateTime)
                {
                    DataTable_.Rows[0]["CreateDate"] = DataTable_.Rows[0]["LastUpdateDate"];
                }
                else
                {
                    DataTable_.Rows[0]["CreateDate"] = DBNull.Value;
                }
            }

            // The header Amount is the sum of the entries as they stand in EntriesView.
            DataTable_.Rows[0]["Amount"] = CalculateAmoun();

            return true;
        }
        /// <summary>
        /// Save changes
        /// </summary>
        public bool Update()
        {
            // DataTable_ is not yet empty at this point, so SetProperties works SELECT is not needed repetitive
            if (!SetProperties())
            {
                return false;
            }

            // The header permission is checked after SetProperties has filled the row, because
            // IsActionEnable receives that row and the permission WHERE for slot 0.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            // Field checks run before the entries are rebuilt, so a refused save leaves
            // EntriesDataTable as it was.
            if (!CheckProperties(UpdateAction))
            {
                return false;
            }

            // Rebuilds the saved entries from the grid, together with the ID lists used by the
            // checks after the write; the entries permission check that follows needs the rebuilt
            // table.
            Fill_EntriesDataTable(UpdateAction, "OA_ManagerialEntriesID");

            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_BudgetTransactionEntries", "OA_ManagerialEntries", ref MySaveDataToDatabase[2].PermissionWHERE_String, EntriesDataTable))
            {
                return false;
            }

            // Everything from here runs in one database transaction: the write, the three balance
            // checks and the links. The checks come after the write so they query the data as
            // saved, and any failure rolls all of it back.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // Writes the header and the entries in one call, with _ID passed by ref.
            if (!MyORIS_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1, "Comment,TransactionDate", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name))
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "JaldaDor", 0);
                return false;
            }

            // The ID is read back from the header row, which holds the new key after an insert.
            if (!LocalCheckResource(UpdateAction, MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString())))
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }

            if (!LocalCheckCommitment(UpdateAction))
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }

            if (!LocalCheckAgreementCommitment(UpdateAction))
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }

            // Save transaction links. 
            TransactionLinks.ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            // Links are saved under the record's ID inside the transaction, so a failure there
            // undoes the whole save.
            if (!TransactionLinks.Update())
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // _ID is refreshed from the header row only after the commit.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return true;
        }
        /// <summary>
        /// Delete
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            // The license is checked before anything is loaded.
            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51279, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                return false;
            }

            // Loaded in delete mode. A missing record fails here, and the error is logged only
            // when pIgnoreError is false.
            if (!GetProperties(ActionTypeENUM.ActionType_Delete,true,pIgnoreError))
            {
                return false;
            }
            return RealDelete();
        }
        /// <summary>
        /// Real delete
        /// </summary>
        private bool RealDelete()
        {
            UpdateAction = ActionTypeENUM.ActionType_Delete;

            // Both the header and the entries must allow deletion before the transaction starts.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_BudgetTransactionEntries", "OA_ManagerialEntries", ref MySaveDataToDatabase[2].PermissionWHERE_String, EntriesDataTable))
            {
                return false;
            }

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            if (!MyORIS_Tools.SaveOneToManyDataToDatabase((int)ActionTypeENUM.ActionType_Delete, ref _ID, -1, "Code", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name))
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }

            // After the delete, resource and commitment balances are checked as they now stand,
            // and a failure undoes the delete. The agreement check that Update runs is not part of
            // this path.
            if (!LocalCheckResource(UpdateAction, _ID))
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }

            if (!LocalCheckCommitment(UpdateAction))
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }

            // Delete transaction links.
            MyORIS_Tools.RunSQLCommand("DELETE [OA_TransactionLinks] WHERE [OA_TransactionsIDLink]=" + _ID + " OR [OA_TransactionsID]=" + _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // The commit covers the header, the entries and the link rows on either side of this
            // transaction removed just above.
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }
        /// <summary>
        /// Check agreement commitment
        /// </summary>
        private bool LocalCheckAgreementCommitment(ActionTypeENUM UpdateAction)
        {
            // BudgetTools receives a copy of EntriesView's columns with no rows, so this check
            // leaves the grid untouched.
            DataTable DataTable_ = EntriesView.Clone();
            bool ReturnBool = true;

            // Insert: the new agreement, budget and cost centre are checked unless the transaction
            // is delayed.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                // From delayed to none delayed
                if (!TransactionDelay)
                {
                    ReturnBool = MyBudgetTools.CheckAgreementCommitment(ActiveDatabase, DataTable_, _OA_AgreementsID, _OA_BudgetID, _OA_CostCentreID, true);
                }
            }
            else if (UpdateAction == ActionTypeENUM.ActionType_Update)
            {
                // if not delayed - real change
                if (!PreviousTransactionDelay)
                {
                    // Update: the loaded combination is checked first if it was live, then the new
                    // one if it is live, which covers moves between budgets and into or out of
                    // delay. The first failure stops the check.
                    ReturnBool = MyBudgetTools.CheckAgreementCommitment(ActiveDatabase, DataTable_, PreviousOA_AgreementsID, PreviousOA_BudgetID, PreviousOA_CostCentreID, true);
                }
                if (!ReturnBool)
                {
                    DataTable_ = null;
                    return ReturnBool;
                }
                // From none delayed to delayed
                if (!TransactionDelay)
                {
                    ReturnBool = MyBudgetTools.CheckAgreementCommitment(ActiveDatabase, DataTable_, _OA_AgreementsID, _OA_BudgetID, _OA_CostCentreID, true);
                }
            }
            else
            {
                // Any other mode checks the current combination unless the transaction is delayed.
                if (!TransactionDelay)
                {
                    ReturnBool = MyBudgetTools.CheckAgreementCommitment(ActiveDatabase, DataTable_, _OA_AgreementsID, _OA_BudgetID, _OA_CostCentreID, true);
                }
            }

            DataTable_ = null;
            return ReturnBool; ;
        }

        /// <summary>
        /// Check resource for negative values.
        /// </summary>
        private bool LocalCheckResource(ActionTypeENUM UpdateAction, int pTransactionsID)
        {
            bool ReturnBool = true;

            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                // From delayed to none delayed
                if (!TransactionDelay)
                {
                    // Insert checks the new budget and cost centre for the cost units being saved,
                    // under the record's new ID.
                    ReturnBool = MyBudgetResults.CheckResources(ActiveDatabase, OA_BudgetID, _OA_CostCentreID, pTransactionsID, OA_CostUnitIDs, 0);
                }
            }
            else if (UpdateAction == ActionTypeENUM.ActionType_Update)
            {
                // if not delayed - real change
                if (!PreviousTransactionDelay)
                {
                    // Update first checks the loaded budget, cost centre and cost units again if
                    // the record was live, then the new ones if it is live and has any cost units.
                    ReturnBool = MyBudgetResults.CheckResources(ActiveDatabase, PreviousOA_BudgetID, PreviousOA_CostCentreID, pTransactionsID, OA_CostUnitIDsBeforeUpdate, 0);
                }
                if (!ReturnBool)
                {
                    return ReturnBool;
                }
                // From none delayed to delayed
                if (!TransactionDelay && OA_CostUnitIDs!="")
                {
                    ReturnBool = MyBudgetResults.CheckResources(ActiveDatabase, _OA_BudgetID, _OA_CostCentreID, pTransactionsID, OA_CostUnitIDs, 0);
                }
            }
            else
            {
                if (!TransactionDelay)
                {
                    // Delete checks the loaded cost units; the budget and cost centre fields still
                    // hold the loaded values at this point.
                    ReturnBool = MyBudgetResults.CheckResources(ActiveDatabase, OA_BudgetID, _OA_CostCentreID, pTransactionsID, OA_CostUnitIDsBeforeUpdate, 0);
                }
            }

            return ReturnBool;
        }

        /// <summary>
        /// Check operations for negative commitment values.
        /// </summary>
        private bool LocalCheckCommitment(ActionTypeENUM UpdateAction)
        {
            bool ReturnBool = true;

            // Only commitment transactions (type 2) are checked, and new commitments always pass.
            if (BudgetTransactionType != (int)BudgetTransactionTypeENUM.BudgetTransactionType_Commitment)
            {
                return true;
            }

            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                return true;
            }
            else if (UpdateAction == ActionTypeENUM.ActionType_Update)
            {
                // If there are some changes.
                // Because after the action "WRITE" in EntriesDataTable exist entires, which are absent in OA_ManagerialEntriesIDs.
                if (OA_ManagerialEntriesIDBeforeUpdate != "")
                {
                    // Update checks loaded and current entries together. Example: loaded "3,5" and
                    // current "5,8" give "3,5,5,8". The merged list replaces
                    // OA_ManagerialEntriesIDBeforeUpdate.
                    OA_ManagerialEntriesIDBeforeUpdate = OA_ManagerialEntriesIDBeforeUpdate + (OA_ManagerialEntriesIDs == ""?"":",") + OA_ManagerialEntriesIDs;
                }
                else
                {
                    OA_ManagerialEntriesIDBeforeUpdate = OA_ManagerialEntriesIDs;
                }
            }
            else
            {
                // A delete with no loaded entries has nothing to check.
                if (OA_ManagerialEntriesIDBeforeUpdate == "")
                {
                    return true;
                }
            }

            // Check resource. Negative values controll
            DataTable TBL_ = new DataTable();
            // GetSQLForCheckCommitment builds the query from the entry list. A RecCOunt above 0 in
            // the first row means negative commitment values, which are shown and refuse the save.
            MyORIS_Tools.FillDataTableFromDatabase(MyBudgetTools.GetSQLForCheckCommitment(OA_ManagerialEntriesIDBeforeUpdate), TBL_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // After delete OA_ManagerialEntriesIDs do not exist. EntriesDataTable pertial exist. So we have to use OA_ManagerialEntriesIDBeforeUpdate.
            if (TBL_.Rows.Count > 0 && MyORIS_Tools.GetIntValue(TBL_.Rows[0]["RecCOunt"].ToString()) > 0)
            {
                MyBudgetTools.MinusBudgetActualVisualization(ActiveDatabase, TBL_, RecordVisualizer());
                return false;
            }

            return ReturnBool;
        }
        /// <summary>
        /// Get Items DataTable
        /// </summary>
        public DataTable GetDataTableItems()
        {
            // Returns the live grid table itself, so callers edit the same rows whose events this
            // class handles.
            return EntriesView;
        }
        /// <summary>
        /// RecordVisualizer
        /// </summary>
        private string RecordVisualizer()
        {
            // Prefix for error texts. Example: ID 42 with number "A-7" gives "OA_TransactionsID=42
            // <T>Document number</T>[A-7]" followed by a newline.
            return IDFieldName + "=" + _ID.ToString() + " <T>Document number</T>[" + TransactionDocumentNumber + "]\n";
        }
        /// <summary>
        /// Check property
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Any error already logged on ActiveDatabase, such as a failed lookup in a setter,
            // blocks the save.
            if (ActiveDatabase.IsError())
            {
                return false;
            }

            if (ActiveDatabase.LicenseBudgetAccounting==0)
            {
                ActiveDatabase.ErrorAdd(51279, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }

            // Evaluation copies count transactions that are not start balances. An insert is
            // refused at 200 or more, so a 201st cannot be added; an update is refused only above
            // 200. Deletes are never limited.
            if (ActiveDatabase.EvaluationCopy && UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                string RecCount=MyORIS_Tools.GetValue("SELECT COUNT(*) FROM OA_Transactions WHERE IsStartBalance=0", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (UpdateAction == ActionTypeENUM.ActionType_Insert && MyORIS_Tools.GetIntValue(RecCount) >= 200 ||
                    UpdateAction == ActionTypeENUM.ActionType_Update && MyORIS_Tools.GetIntValue(RecCount) > 200)
                {
                    ActiveDatabase.ErrorAdd(51205, "", "<T>You have reached the maximum number of transactions allowed.</T> (200)", "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }
            }

            // If there is no changes - there is no reason to check - it is an opportunity to correct mistakes
            if (UpdateAction == ActionTypeENUM.ActionType_Update && TransactionDelay == true && PreviousTransactionDelay == true || UpdateAction != ActionTypeENUM.ActionType_Update && TransactionDelay == true)
            {
                // If delayed - there is no reason to check it
                return true;
            }


            // Reached only by live transactions: a delayed update that stays delayed, and any
            // delayed insert, returned true above. An agreement whose items for this budget are
            // marked ReflectInBudgetResource cannot also be booked here.
            if (OA_AgreementsID > 0 & OA_BudgetID > 0)
            {
                string AlreadyInResource = MyORIS_Tools.GetValue("SELECT [OA_AgreementsID] FROM [OA_AgreementItems] WHERE [ReflectInBudgetResource] IS NOT NULL AND [ReflectInBudgetResource]=1 " + " AND [OA_BudgetID]=" + OA_BudgetID + " AND [OA_AgreementsID]=" + OA_AgreementsID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyORIS_Tools.GetIntValue(AlreadyInResource) > 0)
                {
                    ActiveDatabase.ErrorAdd(51316, "", "<T>Agreement for this budget is marked as [Reflect in budget resource]!</T>\n" + RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }
            }

            // Both the old date, when the record was live, and the new date, when it will be live,
            // must fall in an open operation period.
            if (UpdateAction == ActionTypeENUM.ActionType_Update && PreviousTransactionDelay == false && !MyCheckOperationPeriod.CheckDate(PreviouseTransactionDate, ActiveDatabase))
            {
                return false;
            }
            if (TransactionDelay == false && !MyCheckOperationPeriod.CheckDate(TransactionDate, ActiveDatabase))
            {
                return false;
            }


            // Approved transactions (type 0) need a cost centre, and every type needs a budget.
            if (BudgetTransactionType == (int)BudgetTransactionTypeENUM.BudgetTransactionType_Approved && _OA_CostCentreID == 0)
            {
                ActiveDatabase.ErrorAdd(51030, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }
            if (_OA_BudgetID == 0)
            {
                ActiveDatabase.ErrorAdd(51283, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }

            // BudgetID
            if (!CheckBudget(UpdateAction))
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Check whether the progeny is a descendant of the root
        /// </summary>
        private bool CheckRootAndProgeny(string Root, string Progeny)
        {
            string ProgenyList = "";
            // Get the list of all descendants.
            MyORIS_Tools.GetProgeny(ref ProgenyList, "OA_CostUnit", "OA_CostUnitID", Root, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.ConnectionTimeout);
            // Commas around both the list and the value restrict the match to whole IDs. Example:
            // the list "3,12,15" becomes ",3,12,15,"; ",1," is not found there, and ",12," is.
            ProgenyList = "," + ProgenyList + ",";

            if (ProgenyList.IndexOf("," + Progeny + ",")==-1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check Budget
        /// </summary>
        private bool CheckBudget(ActionTypeENUM UpdateAction)
        {
            bool ReturnBool = true;

            // Check the cost units of the entries
            if (UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                // Fresh check structures are made on each call; deletes skip the entry checks.
                MySaveDataToDatabaseCheck = new ORIS_Tools.SaveDataToDatabasestruct[2];
                WorkingDataTableCheck = new DataTable[2];

                // Every row is checked before the method returns, so all rows that lack a cost
                // unit or a commitment cost unit are logged at once.
                for (int i = 0; i < EntriesView.Rows.Count; i++)
                {
                    // Check for cost unit
                    if (MyORIS_Tools.GetIntValue(EntriesView.Rows[i]["OA_CostUnitID"].ToString()) == 0)
                    {
                        ActiveDatabase.ErrorAdd(51144, "", "<T>Sequence number</T> [" + EntriesView.Rows[i]["Sequence number"].ToString() + "] " + RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                        ReturnBool = false;
                    }
                    // Commitment items.
                    if (BudgetTransactionType == (int)BudgetTransactionTypeENUM.BudgetTransactionType_Commitment && MyORIS_Tools.GetIntValue(EntriesView.Rows[i]["OA_CostUnitIDCommitment"].ToString()) == 0)
                    {
                        ActiveDatabase.ErrorAdd(51290, "", "<T>Sequence number</T> [" + EntriesView.Rows[i]["Sequence number"].ToString() + "] " + RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                        ReturnBool = false;
                    }
                }
                if (!ReturnBool)
                {
                    return false;
                }

                // For transaction type commitment check, whether commitment account in progeny branch.
                if (BudgetTransactionType == (int)BudgetTransactionTypeENUM.BudgetTransactionType_Commitment)
                {
                    ReturnBool = true;
                    // Distinct pairs make each cost unit and commitment cost unit pair go through
                    // the hierarchy check once; the commitment unit must appear among the cost
                    // unit's descendants from GetProgeny.
                    DataTable COSBThierarchy = EntriesView.DefaultView.ToTable(true, new string[] { "OA_CostUnitID", "OA_CostUnitIDCommitment" });
                    foreach (DataRow COSBR in COSBThierarchy.Rows)
                    {
                        if (!CheckRootAndProgeny(COSBR["OA_CostUnitID"].ToString(), COSBR["OA_CostUnitIDCommitment"].ToString()))
                        {
                            // On a mismatch, the code and name of both units are read for the
                            // message; if either is missing, the raw IDs are shown instead. All
                            // pairs are checked before the method returns.
                            MySaveDataToDatabaseCheck[0].SQL_SELECT_String = "SELECT [Code],[Name] FROM [OA_CostUnit] WHERE [OA_CostUnitID]=" + COSBR["OA_CostUnitID"].ToString();
                            MySaveDataToDatabaseCheck[1].SQL_SELECT_String = "SELECT [Code],[Name] FROM [OA_CostUnit] WHERE [OA_CostUnitID]=" + COSBR["OA_CostUnitIDCommitment"].ToString();
                            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseCheck, WorkingDataTableCheck, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                            {
                                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                                return false;
                            }
                            string ViewAdditionalInformation="OA_CostUnitID ["+COSBR["OA_CostUnitID"].ToString()+" - OA_CostUnitIDCommitment ["+COSBR["OA_CostUnitIDCommitment"].ToString();
                            if (WorkingDataTableCheck[0].Rows.Count!=0 && WorkingDataTableCheck[1].Rows.Count!=0)
                            {
                                ViewAdditionalInformation="<T>Cost unit</T> ["+WorkingDataTableCheck[0].Rows[0]["Code"].ToString()+" "+WorkingDataTableCheck[0].Rows[0]["Name"].ToString()+"] - <T>Commitment cost unit</T> ["+WorkingDataTableCheck[1].Rows[0]["Code"].ToString()+" "+WorkingDataTableCheck[1].Rows[0]["Name"].ToString()+"]";
                            }
                            ActiveDatabase.ErrorAdd(51287, "", ViewAdditionalInformation, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                            ReturnBool = false;
                        }
                    }
                    if (!ReturnBool)
                    {
                        return false;
                    }
                }
            }

            // Check if the budget period
            MySaveDataToDatabaseCheck[0].SQL_SELECT_String = "SELECT [PeriodStartDate],[PeriodEndDate],[Close] FROM [OA_Budget] WHERE [OA_BudgetID]=" + _OA_BudgetID;
            // The budget row is read through slot 0, and slot 1's SQL from the cost unit lookups
            // is cleared.
            MySaveDataToDatabaseCheck[1].SQL_SELECT_String = "";

            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseCheck, WorkingDataTableCheck, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                return false;
            }

            DataTable DTBudget = WorkingDataTableCheck[0];
            // A budget with no row is refused below as a date outside the budget period.
            if (DTBudget.Rows.Count != 0 && MyORIS_Tools.GetBooleanValue(DTBudget.Rows[0]["Close"].ToString()))
            {
                ActiveDatabase.ErrorAdd(51292, "", "<T>Budget</T>[" + _Budget + "]\n" + RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                return false;
            }

            // Budgeting
            DateTime PeriodStartDate = DateTime.MaxValue;
            // A missing start stays at MaxValue and a missing end at MinValue, so a budget row
            // without either date refuses every transaction date. The period is half open: start
            // included, end excluded.
            DateTime PeriodEndDate = DateTime.MinValue;
            if (DTBudget.Rows.Count != 0)
            {
                if (!DBNull.Value.Equals(DTBudget.Rows[0]["PeriodStartDate"]))
                {
                    PeriodStartDate = DateTime.Parse(DTBudget.Rows[0]["PeriodStartDate"].ToString().Trim());
                }
                if (!DBNull.Value.Equals(DTBudget.Rows[0]["PeriodEndDate"]))
                {
                    PeriodEndDate = DateTime.Parse(DTBudget.Rows[0]["PeriodEndDate"].ToString().Trim());
                }

                if (TransactionDate < PeriodStartDate || TransactionDate >= PeriodEndDate)
                {
                    string DisplayPeriodStartDate = "";
                    string DisplayPeriodEndDate = "";
                    // The placeholder extremes are shown as empty text.
                    if (PeriodStartDate != DateTime.MaxValue)
                    {
                        DisplayPeriodStartDate = PeriodStartDate.ToString();
                    }
                    if (PeriodEndDate != DateTime.MinValue)
                    {
                        DisplayPeriodEndDate = PeriodEndDate.ToString();
                    }

                    ActiveDatabase.ErrorAdd(51276, "", "<T>Transaction date</T>[<d>" + TransactionDate.ToString() + "</d>]. <T>Budget period</T> [<d>" + DisplayPeriodStartDate.ToString() + "</d>]-[<d>" + DisplayPeriodEndDate.ToString() + "</d>]\n" + RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                    return false;
                }
            }


            return ReturnBool;
        }

        private void OnTableNewRow(object sender, DataTableNewRowEventArgs args)
        {
            // The flag is set so that the defaults written into the new row are not treated as
            // user edits by OnColumnChanging.
            ResetingFlag = true;

            // Commitment rows copy the cost unit, code and name of the current last row;
            // modification rows get no copy.
            if (EntriesView.Rows.Count != 0)
            {
                switch (BudgetTransactionType)
                {
                    case (int)BudgetTransactionTypeENUM.BudgetTransactionType_Modification:
                    case (int)BudgetTransactionTypeENUM.BudgetTransactionType_Commitment:
                        DataRow LastDataRow = EntriesView.Rows[EntriesView.Rows.Count - 1];
                        if (BudgetTransactionType == (int)BudgetTransactionTypeENUM.BudgetTransactionType_Commitment)
                        { 
                            args.Row["OA_CostUnitID"] = LastDataRow["OA_CostUnitID"];
                            args.Row["Code"] = LastDataRow["Code"];
                            args.Row["Cost unit"] = LastDataRow["Cost unit"];
                        }
                        break;
                }
            }

            // NewRow fires before the row is added, so the count plus one is its number. Example:
            // with three rows the new row gets 4.
            int ToInt = EntriesView.Rows.Count + 1;
            args.Row["Sequence number"] = ToInt;

            ResetingFlag = false;
        }

        /// <summary>
        /// On delete row
        /// </summary>
        private void OnRowDelete(object sender, DataRowChangeEventArgs args)
        {
            // Any delete renumbers the whole grid.
            ReasignSequenceNumberSequenceNumber();
        }

        /// <summary>
        /// Where sequense number is incorrect, reasign it.
        /// </summary>
        private void ReasignSequenceNumberSequenceNumber()
        {
            // The first AcceptChanges drops deleted rows from Rows, so the loop numbers only the
            // remaining rows from 1 to n; the second call keeps the new numbers from counting as
            // pending edits. It also accepts every other pending change in EntriesView.
            EntriesView.AcceptChanges();
            for (int i = 0; i < EntriesView.Rows.Count; i++)
            {
                int ToInt = i + 1;
                EntriesView.Rows[i]["Sequence number"] = ToInt;
            }
            EntriesView.AcceptChanges();
        }

        /// <summary>
        /// Keeps the ID, code and name columns of an edited entry row in step, for both the main
        /// and the commitment cost unit.
        /// </summary>
        private void OnColumnChanging(object sender, DataColumnChangeEventArgs args)
        {
            // Writes made by these handlers, and by OnTableNewRow, arrive here again and are
            // ignored.
            if (ResetingFlag)
            {
                return;
            }

            try
            {
                switch (args.Column.ColumnName)
                {
                    // Cost unit by ID, name or code: the other two columns follow, and the
                    // commitment cost unit is cleared because it must sit under the cost unit. An
                    // empty or zero value clears the other two. An unknown value is rejected by
                    // putting the row's current value back as ProposedValue.
                    case "OA_CostUnitID":
                        if (MyORIS_Tools.GetIntValue(args.ProposedValue.ToString()) == 0)
                        {
                            ResetingFlag = true;
                            args.Row["Cost unit"] = "";
                            args.Row["Code"] = "";
                            ClearCommitment(args.Row);
                            break;
                        }
                        if (!MyCostUnit.Get(MyORIS_Tools.GetIntValue(args.ProposedValue.ToString()), ActiveDatabase, true))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                            break;
                        }
                        ResetingFlag = true;
                        args.Row["Cost unit"] = MyORIS_Tools.GetStringValue(MyCostUnit.CostUnitName);
                        args.Row["Code"] = MyORIS_Tools.GetStringValue(MyCostUnit.CostUnitCode);
                        ClearCommitment(args.Row);
                        break;
                    case "Cost unit":
                        if (MyORIS_Tools.GetStringValue(args.ProposedValue.ToString()) == "")
                        {
                            ResetingFlag = true;
                            args.Row["OA_CostUnitID"] = 0;
                            args.Row["Code"] = "";
                            ClearCommitment(args.Row);
                            break;
                        }
                        if (!MyCostUnit.Get(MyORIS_Tools.GetStringValue(args.ProposedValue.ToString()), ActiveDatabase, true, ""))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                            break;
                        }
                        ResetingFlag = true;
                        args.Row["OA_CostUnitID"] = MyORIS_Tools.GetIntValue(MyCostUnit.ID.ToString());
                        args.Row["Code"] = MyORIS_Tools.GetStringValue(MyCostUnit.CostUnitCode);
                        ClearCommitment(args.Row);
                        break;
                    case "Code":
                        if (MyORIS_Tools.GetStringValue(args.ProposedValue.ToString()) == "")
                        {
                            ResetingFlag = true;
                            args.Row["OA_CostUnitID"] = 0;
                            args.Row["Cost unit"] = "";
                            ClearCommitment(args.Row);
                            break;
                        }
                        if (!MyCostUnit.Get("", ActiveDatabase, true, MyORIS_Tools.GetStringValue(args.ProposedValue.ToString())))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                            break;
                        }
                        ResetingFlag = true;
                        args.Row["OA_CostUnitID"] = MyORIS_Tools.GetIntValue(MyCostUnit.ID.ToString());
                        args.Row["Cost unit"] = MyORIS_Tools.GetStringValue(MyCostUnit.CostUnitName);
                        ClearCommitment(args.Row);
                        break;
                    // Amounts are rounded to two decimals. Example: 10.456 becomes 10.46.
                    case "Amount":
                        ResetingFlag = true;
                        args.Row["Amount"] = Math.Round(MyORIS_Tools.GetDoubleValue(args.ProposedValue.ToString(),8),2);
                        break;
                    // Commitment cost unit by ID, code or name: the other two columns follow, an
                    // empty or zero value clears them, and unknown values are rejected the same
                    // way.
                    case "OA_CostUnitIDCommitment":
                        if (MyORIS_Tools.GetIntValue(args.ProposedValue.ToString()) == 0)
                        {
                            ResetingFlag = true;
                            args.Row["Commitment cost unit"] = "";
                            args.Row["Commitment cost unit code"] = "";
                            break;
                        }
                        if (!MyCostUnit.Get(MyORIS_Tools.GetIntValue(args.ProposedValue.ToString()), ActiveDatabase, true))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                            break;
                        }
                        ResetingFlag = true;
                        args.Row["Commitment cost unit"] = MyORIS_Tools.GetStringValue(MyCostUnit.CostUnitName);
                        args.Row["Commitment cost unit code"] = MyORIS_Tools.GetStringValue(MyCostUnit.CostUnitCode);
                        break;
                    case "Commitment cost unit code":
                        if (MyORIS_Tools.GetStringValue(args.ProposedValue.ToString()) == "")
                        {
                            ResetingFlag = true;
                            args.Row["OA_CostUnitIDCommitment"] = 0;
                            args.Row["Commitment cost unit"] = "";
                            break;
                        }
                        if (!MyCostUnit.Get("", ActiveDatabase, true, MyORIS_Tools.GetStringValue(args.ProposedValue.ToString())))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                            break;
                        }
                        ResetingFlag = true;
                        args.Row["OA_CostUnitIDCommitment"] = MyORIS_Tools.GetIntValue(MyCostUnit.ID.ToString());
                        args.Row["Commitment cost unit"] = MyORIS_Tools.GetStringValue(MyCostUnit.CostUnitName);
                        break;
                    case "Commitment cost unit":
                        if (MyORIS_Tools.GetStringValue(args.ProposedValue.ToString()) == "")
                        {
                            ResetingFlag = true;
                            args.Row["OA_CostUnitIDCommitment"] = 0;
                            args.Row["Commitment cost unit code"] = "";
                            break;
                        }
                        if (!MyCostUnit.Get(MyORIS_Tools.GetStringValue(args.ProposedValue.ToString()), ActiveDatabase, true, ""))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                            break;
                        }
                        ResetingFlag = true;
                        args.Row["OA_CostUnitIDCommitment"] = MyORIS_Tools.GetIntValue(MyCostUnit.ID.ToString());
                        args.Row["Commitment cost unit code"] = MyORIS_Tools.GetStringValue(MyCostUnit.CostUnitCode);
                        break;
                }
            }
            catch
            {
            }

            // Exceptions from the lookups are swallowed, and the flag is reset here on every path
            // so that the next edit is handled.
            ResetingFlag = false;
        }

        private void ClearCommitment(DataRow CurrentRow)
        {
            // If cost unit or code changes, the commitment cost unit is reset
            CurrentRow["OA_CostUnitIDCommitment"] = 0;
            CurrentRow["Commitment cost unit code"] = "";
            CurrentRow["Commitment cost unit"] = "";
        }
        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            // Key of the loaded or saved record. It is 0 for new records and duplicates until
            // Update commits.
            get { return _ID; }
        }
        /// <summary>
        /// Fill EntriesDataTable
        /// </summary>
        public void Fill_EntriesDataTable(ActionTypeENUM UpdateAction, string RelTableIdFieldName)
        {
            // Works in two passes. First, from the end backwards, rows with no ID or no
            // counterpart in EntriesView are deleted and accepted, which removes them from the
            // table. Second, each view row updates the row with its ID or becomes a new row.
            OA_CostUnitIDs = "";
            OA_ManagerialEntriesIDs = "";
            DataRow EntrieDataRow;

            for (int i = EntriesDataTable.Rows.Count - 1; i >= 0; i--)
            {
                if (MyORIS_Tools.GetIntValue(EntriesDataTable.Rows[i][RelTableIdFieldName].ToString()) == 0)
                {
                    EntriesDataTable.Rows[i].Delete();
                }
                else if (MyORIS_Tools.FindInDataTable(EntriesView, RelTableIdFieldName, EntriesDataTable.Rows[i][RelTableIdFieldName].ToString()) == -1)
                {
                    EntriesDataTable.Rows[i].Delete();
                }
            }
            EntriesDataTable.AcceptChanges();

            bool IsNew = false;
            for (int i = 0; i <= EntriesView.Rows.Count - 1; i++)
            {
                IsNew = false;
                int FindPos = -1;
                // Only positive IDs are looked up; view rows without one always become new rows.
                if (MyORIS_Tools.GetIntValue(EntriesView.Rows[i][RelTableIdFieldName].ToString()) > 0)
                {
                    FindPos = MyORIS_Tools.FindInDataTable(EntriesDataTable, RelTableIdFieldName, EntriesView.Rows[i][RelTableIdFieldName].ToString());
                }

                if (FindPos == -1)
                {
                    IsNew = true;
                }

                if (IsNew)
                {
                    EntrieDataRow = EntriesDataTable.NewRow();
                }
                else
                {
                    EntrieDataRow = EntriesDataTable.Rows[FindPos];
                }

                // Zero IDs become NULL, and the commitment cost unit is kept only for commitment
                // transactions.
                if (MyORIS_Tools.GetIntValue(EntriesView.Rows[i]["OA_TransactionsID"].ToString()) == 0)
                {
                    EntrieDataRow["OA_TransactionsID"] = DBNull.Value;
                }
                else
                {
                    EntrieDataRow["OA_TransactionsID"] = EntriesView.Rows[i]["OA_TransactionsID"];
                }

                if (MyORIS_Tools.GetIntValue(EntriesView.Rows[i]["OA_CostUnitID"].ToString()) == 0)
                {
                    EntrieDataRow["OA_CostUnitID"] = DBNull.Value;
                }
                else
                {
                    EntrieDataRow["OA_CostUnitID"] = EntriesView.Rows[i]["OA_CostUnitID"];
                    // Example: view rows with cost units 4 and 9 give OA_CostUnitIDs "4,9", which
                    // LocalCheckResource uses.
                    OA_CostUnitIDs += (OA_CostUnitIDs == ""?"":",") + EntriesView.Rows[i]["OA_CostUnitID"].ToString() ;
                }

                if (MyORIS_Tools.GetIntValue(EntriesView.Rows[i]["OA_CostUnitIDCommitment"].ToString()) == 0 || _BudgetTransactionType!=(int)BudgetTransactionTypeENUM.BudgetTransactionType_Commitment)
                {
                    EntrieDataRow["OA_CostUnitIDCommitment"] = DBNull.Value;
                }
                else
                {
                    EntrieDataRow["OA_CostUnitIDCommitment"] = EntriesView.Rows[i]["OA_CostUnitIDCommitment"];
                }

                EntrieDataRow["Amount"] = EntriesView.Rows[i]["Amount"];
                // The grid column "Sequence number" maps to SequenceNumber in the saved table.
                EntrieDataRow["SequenceNumber"] = EntriesView.Rows[i]["Sequence number"];

                // Entry IDs are collected only when not inserting; LocalCheckCommitment merges
                // them with the loaded list.
                if (UpdateAction != ActionTypeENUM.ActionType_Insert)
                {
                    if (MyORIS_Tools.GetIntValue(EntriesView.Rows[i]["OA_ManagerialEntriesID"].ToString()) != 0)
                    {
                        OA_ManagerialEntriesIDs += (OA_ManagerialEntriesIDs == ""?"":",") + EntriesView.Rows[i]["OA_ManagerialEntriesID"].ToString();
                    }
                }

                if (IsNew)
                {
                    EntriesDataTable.Rows.Add(EntrieDataRow);
                }
            }

            // At the end every row is accepted.
            EntriesDataTable.AcceptChanges();
        }
        /// <summary>
        /// TransactionsID message
        /// </summary>
        private string TransactionsIDMessage(string PrefixString = "")
        {
            // Example: prefix "Error" with ID 42 gives "Error\nOA_TransactionsID [42] "; a blank
            // prefix or a zero ID drops its part.
            return (PrefixString == ""?"":PrefixString + "\n") + (_ID==0?"":"OA_TransactionsID [" + _ID.ToString() + "] "); 
        }
        /// <summary>
        /// TransactionsID & Entry index message
        /// </summary>
        private string TransactionsID_AndManagerialEntryIndexMessage(DataRow CurrentRow, string PrefixString="")
        {
            // The row number is the row's position plus one. Example: the first row, with entry ID
            // 15 in transaction 42, gives "\n<T>Row number</T> [1] OA_ManagerialEntriesID [15]
            // OA_TransactionsID [42] ".
            int EntryNum = CurrentRow.Table.Rows.IndexOf(CurrentRow)+1;
            return "\n<T>Row number</T> ["+ EntryNum.ToString() + "]" + (MyORIS_Tools.GetIntValue(CurrentRow["OA_ManagerialEntriesID"].ToString()) == 0?"":" OA_ManagerialEntriesID [" + CurrentRow["OA_ManagerialEntriesID"].ToString() + "]") + (_ID == 0?"":" OA_TransactionsID [" + _ID.ToString() + "] ");
        }
        /// <summary>
        /// Fill Entries from agreemant
        /// </summary>
        public void FillEntriesFromAgreement()
        {
            // Runs the agreement check on the live grid with the current agreement, budget and
            // cost centre; the budget, cost centre and agreement setters call it after each
            // change.
            MyBudgetTools.CheckAgreementCommitment(ActiveDatabase, EntriesView, OA_AgreementsID, OA_BudgetID, OA_CostCentreID, true);
        }
        /// <summary>
        /// Calculate summ amount.
        /// </summary>
        private double CalculateAmoun()
        {
            double ResultAmoun = 0;
            foreach (DataRow MyRecord in EntriesView.Rows)
            {
                // Deleted rows are skipped, because reading their current values throws. Example:
                // amounts 100.5 and 20.25 sum to 120.75.
                if (MyRecord.RowState != DataRowState.Deleted)
                {
                    ResultAmoun = ResultAmoun + MyORIS_Tools.GetDoubleValue(MyRecord["Amount"].ToString().Trim(), 8);
                }
            }
            return ResultAmoun;
        }
    }
}
