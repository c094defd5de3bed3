/*
 * Represents one cash income order: a row of OA_Transactions, listed and permission-filtered
 * through the ViewOA_CashIncomeOrders view, paired with a Transaction object that shares its ID
 * and holds the accounting entries. An entry method (Get, AddNew, Duplicate, Delete or
 * ListFillData) must run first, because it stores the DataBase that every lookup property setter
 * queries. Loading fills DataTable_ and three query slots, then pushes column values through
 * setters that resolve display names and codes. Update copies the fields back into that row with
 * SetProperties, checks permissions and limits, and saves BOTransaction before the row inside one
 * database transaction. CreateTransactionEntries turns the current fields into a two-row entry set
 * on BOTransaction.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using GalmeBex;
using System.Reflection;
using System.IO;


namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM. Instances keep state between calls: the last loaded row, the query slots
    /// used to save it, and list paging data, so every call on one instance acts on whichever
    /// record was loaded last.
    /// </summary>
    [ComVisible(true)]
    public class CashIncomeOrder : IDisposable
    {
        /// <summary>
        /// Assigned by each public entry method and used by every lookup setter, numbering query
        /// and save, so one of those methods must run before any property is set.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Fixed GUID used to find this order's row in OA_TransactionTypes and stamped on
        /// BOTransaction as its transaction type; numbering and duplicate checks are scoped to the
        /// type it resolves to.
        /// </summary>
        private string GUID = "E37A63A5-4A78-4A8A-870F-1D59AC9DC0AD";
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();

        /// <summary>
        /// After a load or AddNew this refers to WorkingDataTable[0]; its row 0 is the record
        /// SetProperties overwrites and the save writes back.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();

        /// <summary>
        /// Insert, Update or Delete. It decides whether ClearPublicVariables zeroes _ID, how
        /// DocumentDate renumbers, whether the Memorial option is applied, and which permission and
        /// evaluation-limit checks run.
        /// </summary>
        public ActionTypeENUM UpdateAction;

        /// <summary>
        /// View used for list reads and permission filtering, while TableName and IDFieldName
        /// address the underlying table for loads and saves.
        /// </summary>
        public string ViewName = "ViewOA_CashIncomeOrders";

        public string TableName = "OA_Transactions";
        public string IDFieldName = "OA_TransactionsID";

        private bool _DocumentalConfirm;
        private int _ID;
        private int _CashierID;
        private string _Cashier;
        private int _PayerID;
        private string _Payer;
        private int _OA_CurrenciesID;
        private string _Currency;
        private int _OA_CostCentreID;
        private string _CostCentreName;
        private int _OA_StatusID;
        private string _Status;
        private int _CashAccountInRegisterCurrencyID;
        private string _CashAccountInRegisterCurrency;
        private int _CashAccountInOtherCurrencyID;
        private string _CashAccountInOtherCurrency;
        private int _OA_CashflowCategoriesID;
        private string _CashflowCategories;
        private int _OA_AccountsID;
        private string _CorrAccount;
        private string _CorrAccountName;

        private DateTime _DocumentDate;
        /// <summary>
        /// Date and number as loaded; DocumentDate uses them to give an existing order back its own
        /// number when its date returns to the original year.
        /// </summary>
        private DateTime InitDocumentDate;
        private int InitDocumentNumber;

        public string Appendix;
        public string Base;

        private int _DocumentNumber;
        private string _TransactionDocumentNumber;

        public string PurposeCode;
        public string CashAccountNameInRegisterCurrency;
        public string CashAccountNameInOtherCurrency;
        public string CashflowCategoriesName;

        public int OA_TransactionTypesID;
        public double Amount;
        public int Memorial;
        private int _OA_ManagerialEntriesIDCommitment;
        private string _Commitment = "";
        private int _OA_CostUnitIDApprovedBudget;
        private string _ApprovedBudgetCostUnitCode = "";
        private string _ApprovedBudgetCostUnit = "";
        private int _OA_CostUnitID;
        private string _CostUnitCode = "";
        private string _CostUnit = "";
        private int _OA_BudgetID;
        private string _Budget = "";
        private int _OA_AgreementsID;
        private string _Agreement = "";

        /// <summary>
        /// List state built by ListFillData and reused by ListRefresh, PageCount and RowCount; one
        /// slot, aimed at the view.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Adapters handed by reference to each list read, one for the SqlCe connection and one for
        /// the SQL Server connection held by ActiveDatabase.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        /// <summary>
        /// Filled from the system option about always reflecting information in accounting entries;
        /// this class only reads the option into the field.
        /// </summary>
        public bool ReflectInformationInEntries;
        /// <summary>
        /// Written by DB_BeginTransaction and handed back to the matching rollback or commit, so
        /// Update and RealDelete end the transaction in the same mode they opened it.
        /// </summary>
        private bool IsExternalDBTransaction;

        /// <summary>
        /// Companion accounting transaction: it supplies the ID for new orders, carries the entries
        /// built by CreateTransactionEntries, and is saved or deleted together with the order row.
        /// </summary>
        public Transaction BOTransaction = new Transaction();

        /// <summary>
        /// Three query slots filled per load: [0] the editable order row, [1] a read-only
        /// DocumentalConfirm read, [2] the Cash income orders system options. WorkingDataTable
        /// holds the matching result tables at the same indexes.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[3];
        private DataTable[] WorkingDataTable = new DataTable[3];

        private Account MyAccount = new Account();

        /// <summary>
        /// Column list for slot 0; GetProperties and PrepareNewProperties add the WHERE on
        /// OA_TransactionsID. Every column SetProperties writes must appear in this list, or the
        /// row has no such column to assign.
        /// </summary>
        private string SQLSelectForUpdate = @"SELECT [OA_TransactionsID],[OA_TransactionTypesID],[DocumentDate],[TransactionDate],[OA_CashflowCategoriesID],[AdditionalInfo],[PayerID],[OA_AccountsID],[OA_CurrenciesID],[OA_CostCentreID],[NumericDocumentNumber],[DocumentNumber],[Payer],[PurposeCode],[TransactionReceiverCashAccountInRegisterCurrencyID],[TransactionReceiverCashAccountInOtherCurrencyID],[Amount],[DocumentComment],[DocumentalConfirm],[Delay],[IsStartBalance],[OA_StatusID],[Memorial],[CashierID],OA_ManagerialEntriesIDCommitment,OA_CostUnitIDApprovedBudget,OA_CostUnitID,OA_BudgetID,OA_AgreementsID FROM OA_Transactions";

        private Tools MyTools = new Tools();

        /// <summary>
        /// Dispose pattern: with disposing true it drops the table references and disposes the
        /// helper objects, the Account field and BOTransaction. Nothing runs for disposing false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Free other state (managed objects).
                WorkingDataTableForList = null;

                DataTableForCheckProps = null;
                WorkingDataTable = null;
                DataTable_ = null;
                MyORIS_Tools.Dispose();
                BOTransaction.Dispose();
                MyAccount.Dispose();
                MyTools.Dispose();
            }
        }

        /// <summary>
        /// Disposes managed members and suppresses finalization, since there is no finalizer work
        /// left to do.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Correspondent account by ID. The setter loads the account through a local Account
        /// instance, not the MyAccount field; on success it sets ID, number and name together,
        /// otherwise all three keep their previous values. CorrAccount does the same from an
        /// account number.
        /// </summary>
        public int OA_AccountsID
        {
            get
            {
                return _OA_AccountsID;
            }
            set
            {
                Account MyAccount = new Account();
                if (MyAccount.Get(value, ActiveDatabase,true))
                {
                    _OA_AccountsID = MyAccount.ID;
                    _CorrAccount = MyAccount.AccountNumber;
                    _CorrAccountName = MyAccount.AccountName;
                }
                MyAccount.Dispose();
                MyAccount = null;
            }
        }
        public string CorrAccountName
        {
            get
            {
                return _CorrAccountName;
            }
        }       

        /// <summary>
        /// Setting the date keeps the numeric document number consistent with the year, since
        /// numbers restart per calendar year (see GetNewNumericDocumentNumber). The number is
        /// computed from the incoming value before _DocumentDate changes, so the comparison still
        /// sees the old year.
        /// </summary>
        public DateTime DocumentDate
        {
            get
            {
                return _DocumentDate;
            }
            set
            {
                // New order: renumber only when the year changes; a date change within the same
                // year keeps the current number.
                if (UpdateAction == ActionTypeENUM.ActionType_Insert)
                {
                    if (_DocumentDate.Year != value.Year)
                    {
                        DocumentNumber = GetNewNumericDocumentNumber(value);
                    }
                }
                else
                {
                    // Existing order: moving back into the year it was loaded with restores
                    // InitDocumentNumber instead of taking a new number, so going to another year
                    // and back gives the order its own number again. Any other year takes the next
                    // free number of that year.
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
        /// Numeric part of the document number; the text number follows it only while the two
        /// agree.
        /// </summary>
        public int DocumentNumber
        {
            get
            {
                return _DocumentNumber;
            }
            set
            {
                // The text number is overwritten only when its integer value from GetIntValue
                // equals the old numeric number. E.g. text "12" with number 12, then set 13: the
                // text becomes "13". Text edited so that it no longer equals 12 under GetIntValue
                // is left as typed.
                if (MyORIS_Tools.GetIntValue(_TransactionDocumentNumber) == _DocumentNumber)
                {
                    _TransactionDocumentNumber = value.ToString();
                }
                _DocumentNumber = value;
            }
        }
        

        /// <summary>
        /// Text document number written to the DocumentNumber column and used by the duplicate
        /// check, the transaction header and error messages; the setter removes Environment.NewLine
        /// sequences.
        /// </summary>
        public string TransactionDocumentNumber
        {
            get
            {
                return _TransactionDocumentNumber;
            }
            set
            {
                _TransactionDocumentNumber = value.Replace(Environment.NewLine, "");
            }
        }
        /// <summary>
        /// Link to a managerial entry (commitment). Zero clears the link and its text. A nonzero ID
        /// is resolved to the DocumentNumber of the transaction owning that entry; if no row comes
        /// back, an error is logged on ActiveDatabase and both the ID and _Commitment keep their
        /// previous values.
        /// </summary>
        public int OA_ManagerialEntriesIDCommitment
        {
            get
            {
                return _OA_ManagerialEntriesIDCommitment;
            }
            set
            {

                if (value == 0)
                {
                    _Commitment = "";
                    _OA_ManagerialEntriesIDCommitment = value;
                    return;
                }
                DataTable TempDT = new DataTable();
                // The RIGHT JOIN keeps the entry row even when no transaction matches it, so a
                // found entry gives one row whose DocumentNumber may be empty.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_Transactions].[DocumentNumber] FROM [OA_Transactions] RIGHT JOIN [OA_ManagerialEntries] ON [OA_Transactions].[OA_TransactionsID]=[OA_ManagerialEntries].[OA_TransactionsID] WHERE [OA_ManagerialEntries].[OA_ManagerialEntriesID]=" + value.ToString(), TempDT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (TempDT.Rows.Count > 0)
                {
                    _Commitment = TempDT.Rows[0]["DocumentNumber"].ToString();
                    _OA_ManagerialEntriesIDCommitment = value;
                }
                else
                {
                    // On a miss the previous ID and text stay in place; the error text carries
                    // RecordVisualizer's record prefix and the rejected ID.
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_ManagerialEntriesID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor");
                }
                TempDT = null;
            }
        }
        public string Commitment
        {
            get
            {
                return _Commitment;
            }
        }
        /// <summary>
        /// Approved-budget cost unit, resolved from OA_CostUnit to code and name. Same pattern as
        /// the commitment: zero clears, a found ID sets all three fields, an unknown ID logs an
        /// error and changes nothing.
        /// </summary>
        public int OA_CostUnitIDApprovedBudget
        {
            get
            {
                return _OA_CostUnitIDApprovedBudget;
            }
            set
            {
                if (value == 0)
                {
                    _ApprovedBudgetCostUnitCode = "";
                    _ApprovedBudgetCostUnit = "";
                    _OA_CostUnitIDApprovedBudget = value;
                    return;
                }
                DataTable TempDT = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Code],[Name] FROM [OA_CostUnit] WHERE [OA_CostUnitID]=" + value.ToString(), TempDT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (TempDT.Rows.Count > 0)
                {
                    _ApprovedBudgetCostUnitCode = TempDT.Rows[0]["Code"].ToString();
                    _ApprovedBudgetCostUnit = TempDT.Rows[0]["Name"].ToString();
                    _OA_CostUnitIDApprovedBudget = value;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CostUnitID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property [OA_CostUnitIDApprovedBudget]", "JaldaDor");
                }
                TempDT = null;
            }
        }
        public string ApprovedBudgetCostUnitCode
        {
            get
            {
                return _ApprovedBudgetCostUnitCode;
            }
        }
        public string ApprovedBudgetCostUnit
        {
            get
            {
                return _ApprovedBudgetCostUnit;
            }
        }
        /// <summary>
        /// Cost unit, looked up in the same OA_CostUnit table as the approved-budget one but stored
        /// separately; zero clears, unknown IDs log an error and leave the fields unchanged.
        /// </summary>
        public int OA_CostUnitID
        {
            get
            {
                return _OA_CostUnitID;
            }
            set
            {
                if (value == 0)
                {
                    _CostUnitCode = "";
                    _CostUnit = "";
                    _OA_CostUnitID = value;
                    return;
                }
                DataTable TempDT = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Code],[Name] FROM [OA_CostUnit] WHERE [OA_CostUnitID]=" + value.ToString(), TempDT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (TempDT.Rows.Count > 0)
                {
                    _CostUnitCode = TempDT.Rows[0]["Code"].ToString();
                    _CostUnit = TempDT.Rows[0]["Name"].ToString();
                    _OA_CostUnitID = value;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CostUnitID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor");
                }
                TempDT = null;
            }
        }
        public string CostUnitCode
        {
            get
            {
                return _CostUnitCode;
            }
        }
        public string CostUnit
        {
            get
            {
                return _CostUnit;
            }
        }
        /// <summary>
        /// Budget link resolved to OA_Budget.Name, with the same zero, found and unknown behaviour
        /// as the cost unit setters.
        /// </summary>
        public int OA_BudgetID
        {
            get
            {
                return _OA_BudgetID;
            }
            set
            {
                if (value == 0)
                {
                    _Budget = "";
                    _OA_BudgetID = value;
                    return;
                }
                DataTable TempDT = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_Budget] WHERE [OA_BudgetID]=" + value.ToString(), TempDT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (TempDT.Rows.Count > 0)
                {
                    _Budget = TempDT.Rows[0]["Name"].ToString();
                    _OA_BudgetID = value;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_BudgetID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor");
                }
                TempDT = null;
            }
        }
        public string Budget
        {
            get
            {
                return _Budget;
            }
        }
        /// <summary>
        /// Agreement link resolved to its OA_Agreements.Number; zero clears, unknown IDs log an
        /// error and keep the previous values.
        /// </summary>
        public int OA_AgreementsID
        {
            get
            {
                return _OA_AgreementsID;
            }
            set
            {
                if (value == 0)
                {
                    _Agreement = "";
                    _OA_AgreementsID = value;
                    return;
                }
                DataTable TempDT = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Number] FROM [OA_Agreements] WHERE [OA_AgreementsID]=" + value.ToString(), TempDT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (TempDT.Rows.Count > 0)
                {
                    _Agreement = TempDT.Rows[0]["Number"].ToString();
                    _OA_AgreementsID = value;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_AgreementsID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor");
                }
                TempDT = null;
            }
        }
        public string Agreement
        {
            get
            {
                return _Agreement;
            }
        }


        /// <summary>
        /// Paging figures reported by the last list read, taken from list slot 0; they hold values
        /// only after ListFillData has built that slot, and an empty slot array gives 0.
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
        /// Fills a fresh table through ListFillData and returns it without the success flag; on
        /// failure the caller gets whatever table ListRefresh left in the reference.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable TempDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref TempDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return TempDataTable;
        }
        /// <summary>
        /// Stores the database and builds the single list slot against the view with the requested
        /// top count and page number, then reads through ListRefresh. The WHERE text set here is
        /// replaced inside ListRefresh by the permission-filtered one.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;

            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;

            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        /// <summary>
        /// Re-reads the list with a new sort and filter, reusing the slot from ListFillData. The
        /// effective WHERE always comes from the database's permission rules for the view, or is
        /// 1=2 when the table is unreadable, which returns the column layout with no rows.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);
            }

            // The adapters are passed by reference so the helper can assign them on this instance
            // and later refreshes receive the same objects.
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // On failure the error is logged, then the read is repeated with 1=2 and no ORDER
                // BY so the caller still receives a table with columns but no rows; false is
                // returned in any case.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                {
                }
                return false;
            }
            ListDataTable = WorkingDataTableForList[0];
            return true;

        }
        /// <summary>
        /// Refreshes one row of a list table from the view through the helper, keyed by this
        /// class's IDFieldName and the given ID.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// Resolves the cash income order transaction type from GUID and stores it in
        /// OA_TransactionTypesID. Returns false and logs an error when the lookup gives 0, so
        /// numbering, duplicate checks and SetProperties stop when the type row is missing.
        /// </summary>
        private bool GetTransactionTypeForCashDeskInOrder()
        {
            OA_TransactionTypesID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_TransactionTypesID", "OA_TransactionTypes", "[GUID]=N'" + GUID + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());

            if (OA_TransactionTypesID == 0)
            {
                ActiveDatabase.ErrorAdd(0, "Can not get data!","Unable to define transaction type for cash desk in orders ([GUID]='" + GUID + "') !", MyORIS_Tools.ErrorCommand,ErrorTypeENUM.ErrorType_Error,Path.GetFileName(Assembly.GetExecutingAssembly().Location),GetType().Name,"GetProperties", "JaldaDor");
                return false;
            }
            return true;

        }
        /// <summary>
        /// Loads the order with the given ID together with its BOTransaction, in update mode. With
        /// pIgnoreError true, a missing row returns false without logging.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        /// <summary>
        /// Identical to Get.
        /// </summary>
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        /// <summary>
        /// Central loader. BOTransaction loads first, then UpdateAction is set so
        /// ClearPublicVariables knows whether to keep _ID, and only then are the query slots built
        /// from _ID. Column values are pushed through the lookup setters, so display names and
        /// codes are refreshed from their tables as part of loading. Returns false on any failed
        /// step, with the fields already cleared.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetBOTransaction = true, bool pIgnoreError = true)
        {
            if (GetBOTransaction)
            {
                // Duplicate passes false here so the source order's transaction is not loaded
                // before a fresh one is created.
                if (!BOTransaction.Get(_ID, ActiveDatabase, pIgnoreError))
                {
                    return false;
                }
            }
            UpdateAction = pUpdateAction;
            ClearPublicVariables();
            // An unreadable table returns false after the fields have already been reset by
            // ClearPublicVariables.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }
            MyORIS_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            // Slot 1 reads DocumentalConfirm separately and, like slot 2, is flagged
            // TableIsNotForUpdate; only slot 0 carries the ID field and the permission view.
            MySaveDataToDatabase[1].TableName = TableName;
            MySaveDataToDatabase[1].SQL_SELECT_String = "SELECT DocumentalConfirm FROM OA_Transactions";
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            // Slot 2 collects child options (KeyName, ValueString) of the Cash income orders
            // section; FillAccountsProps fails when it returns no rows.
            MySaveDataToDatabase[2].SQL_SELECT_String = "SELECT [A].[KeyName],[A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Cash income orders'";
            MySaveDataToDatabase[2].TableIsNotForUpdate = true;

            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            // A missing row fails in every mode but Insert; the error is logged only when
            // pIgnoreError is false, so the default call returns false silently.
            if ((UpdateAction != ActionTypeENUM.ActionType_Insert) && (DataTable_.Rows.Count == 0))
            {
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                }
                return false;
            }
            if (WorkingDataTable[1].Rows.Count > 0)
            {
                // An empty result leaves DocumentalConfirm false as set by ClearPublicVariables.
                _DocumentalConfirm = MyORIS_Tools.GetBooleanValue((WorkingDataTable[1].Rows[0]["DocumentalConfirm"].ToString()).Trim());
            }
            if (DataTable_.Rows.Count > 0)
            {
                _ID = MyORIS_Tools.GetIntValue((DataTable_.Rows[0][IDFieldName].ToString()).Trim());
                // A null DocumentDate keeps the server date that ClearPublicVariables put into
                // both _DocumentDate and InitDocumentDate.
                if (!DBNull.Value.Equals(DataTable_.Rows[0]["DocumentDate"]))
                {
                    _DocumentDate = MyORIS_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["DocumentDate"], true);
                    InitDocumentDate = _DocumentDate;
                }
                
                _OA_CashflowCategoriesID = MyORIS_Tools.GetIntValue((DataTable_.Rows[0]["OA_CashflowCategoriesID"].ToString()).Trim());
                Appendix = (DataTable_.Rows[0]["AdditionalInfo"].ToString()).Trim();
                Base = (DataTable_.Rows[0]["DocumentComment"].ToString()).Trim();
                // _PayerID and _Payer are assigned to the fields, not through PayerID, so the
                // stored payer text is kept instead of being replaced by the name looked up for
                // the ID.
                _PayerID = MyORIS_Tools.GetIntValue((DataTable_.Rows[0]["PayerID"].ToString()).Trim());
                // These setters run database lookups to fill their name fields. An ID that no
                // longer resolves ends up 0, because ClearPublicVariables zeroed it first or the
                // setter resets it; the commitment, cost unit, budget, agreement and status
                // setters also log an error.
                CashierID = MyORIS_Tools.GetIntValue((DataTable_.Rows[0]["CashierID"].ToString()).Trim());
                OA_AccountsID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_AccountsID"].ToString());
                OA_CurrenciesID = MyORIS_Tools.GetIntValue((DataTable_.Rows[0]["OA_CurrenciesID"].ToString()).Trim());
                // Orders stored without a currency are treated as being in the register currency.
                if (OA_CurrenciesID==0)
                {
                    OA_CurrenciesID = ActiveDatabase.RegisterCurrenciesID;
                }
                OA_CostCentreID = MyORIS_Tools.GetIntValue((DataTable_.Rows[0]["OA_CostCentreID"].ToString()).Trim());
                OA_StatusID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_StatusID"].ToString());
                // Assigned to the field, not the DocumentNumber property, so the stored text
                // number is not rewritten; InitDocumentNumber then records it for DocumentDate.
                _DocumentNumber = MyORIS_Tools.GetIntValue((DataTable_.Rows[0]["NumericDocumentNumber"].ToString()).Trim());
                _TransactionDocumentNumber = (DataTable_.Rows[0]["DocumentNumber"].ToString()).Trim();
                InitDocumentNumber = DocumentNumber;
                _Payer = (DataTable_.Rows[0]["Payer"].ToString()).Trim();
                PurposeCode = (DataTable_.Rows[0]["PurposeCode"].ToString()).Trim();
                CashAccountInRegisterCurrencyID = MyORIS_Tools.GetIntValue((DataTable_.Rows[0]["TransactionReceiverCashAccountInRegisterCurrencyID"].ToString()).Trim());
                CashAccountInOtherCurrencyID = MyORIS_Tools.GetIntValue((DataTable_.Rows[0]["TransactionReceiverCashAccountInOtherCurrencyID"].ToString()).Trim());
                Amount = MyORIS_Tools.GetDoubleValue((DataTable_.Rows[0]["Amount"].ToString()).Trim(), 8);
                Memorial = MyORIS_Tools.GetIntValue((DataTable_.Rows[0]["Memorial"].ToString()).Trim());
                OA_ManagerialEntriesIDCommitment = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_ManagerialEntriesIDCommitment"].ToString());
                OA_CostUnitIDApprovedBudget = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostUnitIDApprovedBudget"].ToString());
                OA_CostUnitID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostUnitID"].ToString());
                OA_BudgetID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_BudgetID"].ToString());
                OA_AgreementsID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_AgreementsID"].ToString());
            }

            // OmmitAccount true: an existing order keeps the cash accounts read from its row, and
            // only the option flags are taken from slot 2.
            if (!FillAccountsProps(WorkingDataTable[2], true))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Starts a new, unsaved order on the given database; PrepareNewProperties does the work.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties();
        }
        /// <summary>
        /// Copies an existing order into a new unsaved one. The source is loaded in update mode
        /// without its transaction, then a fresh BOTransaction is created, the ID cleared, and
        /// amount, memorial, number and confirmation reset. DataTable_ still holds the source row
        /// afterwards, and SetProperties overwrites its columns on Update.
        /// </summary>
        public bool Duplicate(DataBase pActiveDataBase, int pID, bool SetCurrentDate = true)
        {
            ActiveDatabase = pActiveDataBase;

            _ID = pID;
            if (!GetProperties(ActionTypeENUM.ActionType_Update,false))
            {
                return false;
            }

            BOTransaction.AddNew(ActiveDatabase, false);

            _ID = 0;
            if (SetCurrentDate)
            {
                // With SetCurrentDate false the copy keeps the source's date, and the number below
                // is computed for that year.
                _DocumentDate = MyTools.GetServerDateTime(ActiveDatabase);
            }
            Amount = 0;
            // Zeroed rather than taken from the Memorial option, because FillAccountsProps ran in
            // update mode during the load.
            Memorial = 0;
            // Assigned through DocumentNumber so the text number follows when it matched the
            // source's numeric number; InitDocumentDate and InitDocumentNumber still hold the
            // source's values but are not consulted once the mode is Insert.
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);
            _DocumentalConfirm = false;
            // Set last so that Update and later DocumentDate changes treat the copy as an insert.
            UpdateAction = ActionTypeENUM.ActionType_Insert;

            return true;
        }        
        /// <summary>
        /// Resets every field to its empty state before a load or a new order. Several lines go
        /// through property setters that query ActiveDatabase, so it must already be assigned.
        /// </summary>
        private void ClearPublicVariables()
        {
            // _ID survives for Update and Delete because GetProperties builds its WHERE clause
            // from it after this call.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                _ID = 0;
            }
            // New orders default to the server's current date; PrepareNewProperties numbers
            // against the year of this date.
            _DocumentDate = MyTools.GetServerDateTime(ActiveDatabase);
            InitDocumentDate = _DocumentDate;
            _OA_CashflowCategoriesID = 0;
            Appendix = "";
            Base = "";
            _OA_AccountsID = 0;
            _CorrAccount = ""; _CorrAccountName = "";
            OA_CurrenciesID = 0;
            OA_CostCentreID = 0;
            _OA_StatusID = 0;
            _Status = "";
            _DocumentNumber = 0;
            _TransactionDocumentNumber = "";
            Payer = "";
            PurposeCode = "";
            CashAccountInRegisterCurrencyID = 0;
            CashAccountInOtherCurrencyID = 0;
            OA_TransactionTypesID = 0;
            Amount = 0;
            Memorial = 0;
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
        /// Builds a new order. BOTransaction.AddNew and Insert mode come before
        /// ClearPublicVariables so _ID is zeroed, and the number is taken for the server date's
        /// year. Slot 0 reads the table with ID 0 to get the editable table, slot 1 carries no
        /// query, and slot 2 loads the options that supply default cash accounts and Memorial.
        /// </summary>
        private bool PrepareNewProperties()
        {
            BOTransaction.AddNew(ActiveDatabase, false);
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables();
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);

            MyORIS_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            MySaveDataToDatabase[2].SQL_SELECT_String = @"SELECT [A].[KeyName],[A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Cash income orders'";
            MySaveDataToDatabase[2].TableIsNotForUpdate = true;

            if (!MyORIS_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor");
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            // OmmitAccount false: the default cash accounts come from the options and are resolved
            // to IDs.
            if (!FillAccountsProps(WorkingDataTable[2], false))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Applies the Cash income orders options and fails with an error when the section has no
        /// option rows. Cash account codes are read only when OmmitAccount is false, the
        /// reflect-in-entries flag is always read, and Memorial is applied only in Insert mode.
        /// Keys are matched by exact text.
        /// </summary>
        private bool FillAccountsProps(DataTable ParDT, bool OmmitAccount = false)
        {
                       
            if (ParDT.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51208, "", "", MySaveDataToDatabase[2].SQL_SELECT_String, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor");
                return false;
            }
            foreach (DataRow ParDR in ParDT.Rows )
            {
                if (!OmmitAccount)
                {
                    if (ParDR["KeyName"].ToString() == "Cash desk account in register currency") { _CashAccountInRegisterCurrency = ParDR["ValueString"].ToString().Trim(); }
                    if (ParDR["KeyName"].ToString() == "Cash account in other currency") { _CashAccountInOtherCurrency = ParDR["ValueString"].ToString().Trim(); }}

                if (ParDR["KeyName"].ToString() == "Always reflect information in accounting entries after performing a managerial operation") { ReflectInformationInEntries = MyORIS_Tools.GetBooleanValue(ParDR["ValueString"].ToString()); }
                if ((UpdateAction == ActionTypeENUM.ActionType_Insert) && (ParDR["KeyName"].ToString() == "Memorial")) { Memorial = MyORIS_Tools.GetIntValue(ParDR["ValueString"].ToString().Trim()); }
            }

            
            // Both account codes are resolved in one IN query with quotes doubled. Each returned
            // row is matched back to the register or other currency code by its account text, so
            // if both codes name the same account, both IDs get it. A code with no account leaves
            // its ID unchanged.
            if (!OmmitAccount)
            {
                DataTable Temp = new DataTable();
                if (!MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID],[Account] FROM [OA_Accounts] WHERE [Account] IN (N'" + _CashAccountInRegisterCurrency.Trim().Replace("'", "''") + "',N'" + _CashAccountInOtherCurrency.Trim().Replace("'", "''") + "')", Temp, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans))
                {
                    ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor");
                    Temp = null;
                    return false;
                }

                foreach (DataRow TempDR in Temp.Rows)
                {
                    if (TempDR["Account"].ToString() == _CashAccountInRegisterCurrency) { _CashAccountInRegisterCurrencyID = MyORIS_Tools.GetIntValue(TempDR["OA_AccountsID"].ToString()); }
                    if (TempDR["Account"].ToString() == _CashAccountInOtherCurrency) { _CashAccountInOtherCurrencyID = MyORIS_Tools.GetIntValue(TempDR["OA_AccountsID"].ToString()); }
                    
                }
                Temp = null;
            }
            return true;
        }
        /// <summary>
        /// Next number for this transaction type in the calendar year of DocumentDate:
        /// MAX(NumericDocumentNumber) over dates from Y-1-1 up to but not including (Y+1)-1-1, plus
        /// one. E.g. if the year's highest is 41, the result is 42. Returns 0 when the transaction
        /// type cannot be resolved, and refreshes OA_TransactionTypesID as a side effect.
        /// </summary>
        public int GetNewNumericDocumentNumber(DateTime DocumentDate)
        {
            int Year = DocumentDate.Year;
            if (!GetTransactionTypeForCashDeskInOrder()) return 0;
            string SELECTCommand = "SELECT MAX(NumericDocumentNumber) FROM [OA_Transactions] WHERE [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() + " AND [DocumentDate]>='" + Year.ToString() + "-1-1' AND [DocumentDate]<'" + (Year + 1).ToString() + "-1-1'";
            return MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue(SELECTCommand, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString()) + 1; 
        }
        /// <summary>
        /// Reports whether an order of this type in the same calendar year already uses the current
        /// TransactionDocumentNumber text. ExcludeOA_TransactionsID, when nonzero, leaves the order
        /// being edited out of the count; 0 counts every row. Returns false when the type cannot be
        /// resolved.
        /// </summary>
        public bool AlreadyExistsNumericDocumentNumber(int ExcludeOA_TransactionsID, DateTime DocumentDate, int NumericDocumentNumber)
        {
            int Year = DocumentDate.Year;
            if (!GetTransactionTypeForCashDeskInOrder()) return false;
            string SELECTCommand = "SELECT COUNT(*) AS CNT FROM [OA_Transactions] WHERE [DocumentNumber]='" + (TransactionDocumentNumber ?? "").Replace("'", "''") + "' AND [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() + " AND [DocumentDate]>='" + Year.ToString() + "-1-1' AND [DocumentDate]<'" + (Year + 1).ToString() + "-1-1'" + ((ExcludeOA_TransactionsID != 0) ? "  AND [OA_TransactionsID]<>" + ExcludeOA_TransactionsID.ToString() : "");
            int CNT = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue(SELECTCommand, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
            return CNT > 0;
        }
        /// <summary>
        /// Copies the fields into row 0 of DataTable_ before a save. Zero IDs become DBNull so the
        /// foreign key columns stay empty, while OA_AccountsID and NumericDocumentNumber are
        /// written as they are. Fails when no row was loaded or the transaction type cannot be
        /// resolved.
        /// </summary>
        private bool SetProperties()
        {
            if (DataTable_.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51146, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            if (!GetTransactionTypeForCashDeskInOrder()) return false;
            DataTable_.Rows[0]["DocumentDate"] = _DocumentDate;
            // With no entries yet, the transaction date follows the document date and
            // BOTransaction is given the same date; once entries exist, the row takes
            // BOTransaction's own date instead.
            if (BOTransaction.EntriesListView.Rows.Count == 0)
            {
                DataTable_.Rows[0]["TransactionDate"] = _DocumentDate;
            }
            else
            {
                DataTable_.Rows[0]["TransactionDate"] = BOTransaction.TransactionDate;
            }
            if (BOTransaction.EntriesListView.Rows.Count == 0) BOTransaction.TransactionDate = _DocumentDate;

            if (_OA_CashflowCategoriesID == 0)
            {
                DataTable_.Rows[0]["OA_CashflowCategoriesID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_CashflowCategoriesID"] = _OA_CashflowCategoriesID;
            }

            DataTable_.Rows[0]["AdditionalInfo"] = Appendix;
            DataTable_.Rows[0]["DocumentComment"] = Base;

            if (_PayerID == 0)
            {
                DataTable_.Rows[0]["PayerID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["PayerID"] = _PayerID;
            }
            if (_CashierID == 0)
            {
                DataTable_.Rows[0]["CashierID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["CashierID"] = _CashierID;
            }
            DataTable_.Rows[0]["Payer"] = _Payer;

            DataTable_.Rows[0]["OA_AccountsID"] = OA_AccountsID;

            if (_OA_CurrenciesID == 0)
            {
                DataTable_.Rows[0]["OA_CurrenciesID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_CurrenciesID"] = _OA_CurrenciesID;
            }
            if (_OA_CostCentreID == 0)
            {
                DataTable_.Rows[0]["OA_CostCentreID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_CostCentreID"] = _OA_CostCentreID;
            }
            
            DataTable_.Rows[0]["NumericDocumentNumber"] = _DocumentNumber;
            DataTable_.Rows[0]["DocumentNumber"] = _TransactionDocumentNumber;
            DataTable_.Rows[0]["PurposeCode"] = PurposeCode;
            if (_CashAccountInRegisterCurrencyID == 0)
            {
                DataTable_.Rows[0]["TransactionReceiverCashAccountInRegisterCurrencyID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["TransactionReceiverCashAccountInRegisterCurrencyID"] = _CashAccountInRegisterCurrencyID;
            }
            if (_CashAccountInOtherCurrencyID == 0)
            {
                DataTable_.Rows[0]["TransactionReceiverCashAccountInOtherCurrencyID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["TransactionReceiverCashAccountInOtherCurrencyID"] = _CashAccountInOtherCurrencyID;
            }
            DataTable_.Rows[0]["OA_TransactionTypesID"] = OA_TransactionTypesID;
            DataTable_.Rows[0]["Amount"] = Amount;

            // Defaults only for new rows (_ID 0): existing orders keep their stored confirmation,
            // delay and start-balance values.
            if (_ID == 0)
            {
                DataTable_.Rows[0]["DocumentalConfirm"] = false;
                DataTable_.Rows[0]["Delay"] = false;
                DataTable_.Rows[0]["IsStartBalance"] = 0;
            }

            if (OA_StatusID == 0)
            {
                DataTable_.Rows[0]["OA_StatusID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_StatusID"] = OA_StatusID;
            }

            // A Memorial of 0 is stored as NULL, like the zero IDs above.
            if (Memorial == 0)
            {
                DataTable_.Rows[0]["Memorial"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["Memorial"] = Memorial;
            }

            if (_OA_ManagerialEntriesIDCommitment == 0)
            {
                DataTable_.Rows[0]["OA_ManagerialEntriesIDCommitment"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_ManagerialEntriesIDCommitment"] = _OA_ManagerialEntriesIDCommitment;
            }
            if (_OA_CostUnitIDApprovedBudget == 0)
            {
                DataTable_.Rows[0]["OA_CostUnitIDApprovedBudget"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_CostUnitIDApprovedBudget"] = _OA_CostUnitIDApprovedBudget;
            }
            if (_OA_CostUnitID == 0)
            {
                DataTable_.Rows[0]["OA_CostUnitID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_CostUnitID"] = _OA_CostUnitID;
            }
            if (_OA_BudgetID == 0)
            {
                DataTable_.Rows[0]["OA_BudgetID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_BudgetID"] = _OA_BudgetID;
            }
            if (_OA_AgreementsID == 0)
            {
                DataTable_.Rows[0]["OA_AgreementsID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_AgreementsID"] = _OA_AgreementsID;
            }


            return true;
        }
        
        /// <summary>
        /// Saves the order. Steps run in order: SetProperties, the permission check (which also
        /// fills slot 0's PermissionWHERE_String), CheckProperties, then a database transaction in
        /// which BOTransaction is saved first and the order row second, because the row takes its
        /// key from the transaction's ID. Any failure inside the transaction rolls both back.
        /// </summary>
        public bool Update()
        {
            SetProperties();
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }
            if (!CheckProperties(UpdateAction))
            {
                return false;
            }

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction,ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            BOTransaction.ActionSource = this.GetType().Name;
            // ActionSource tags the transaction save with this class name.
            if (!BOTransaction.Update(true,true))
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }
            // The saved transaction's ID becomes the order's ID and is written into the row, so an
            // insert gets the same key as its transaction.
            _ID = BOTransaction.ID;
            WorkingDataTable[0].Rows[0][IDFieldName] = _ID;


            // Writes the slots inside the open transaction, with action logging controlled by
            // ActiveDatabase.MakeActionLog and attributed to the current user.
            bool OK = MyORIS_Tools.SaveOneToManyDataToDatabase(1, ref _ID, -1, "Comment", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            if (!OK)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "MelroRo");
                return false;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return true;
        }

        /// <summary>
        /// Loads the order in Delete mode, so _ID is kept, and then removes it; nothing is deleted
        /// if the load fails.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete,true,pIgnoreError))
            {
                return false;
            }
            return RealDelete();
        }

        /// <summary>
        /// Removes the order inside a database transaction: permission check, the slot save with
        /// OnlyCheckPermissions set on slot 0, BOTransaction.Delete, then the OA_TransactionLinks
        /// rows on either side of this ID. A failed slot save or transaction delete rolls back.
        /// </summary>
        private bool RealDelete()
        {
            UpdateAction = ActionTypeENUM.ActionType_Delete;
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            MySaveDataToDatabase[0].OnlyCheckPermissions = true;

            bool OK = MyORIS_Tools.SaveOneToManyDataToDatabase(2, ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            if (!OK)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "RealDelete", "MelroRo");
                return false;
            }

            BOTransaction.ActionSource = this.GetType().Name;
            if (!BOTransaction.Delete(_ID, ActiveDatabase,true))
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }

            // Link rows are removed whether this order is the linking or the linked side.
            MyORIS_Tools.RunSQLCommand("DELETE [OA_TransactionLinks] WHERE [OA_TransactionsIDLink]=" + _ID + " OR [OA_TransactionsID]=" + _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0);

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;

        }

        /// <summary>
        /// Prefix for error messages identifying the record, e.g. ID 15 with number "12" gives
        /// "OA_TransactionsID=15 [12]" followed by a newline.
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID + " [" + TransactionDocumentNumber + "]\n";
        }
        /// <summary>
        /// Pre-save checks. The save stops while ActiveDatabase.IsError() is true; the lookup
        /// setters above log their failures through ActiveDatabase.ErrorAdd. In an evaluation copy,
        /// inserts and updates are limited by the count of non-start-balance transactions.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError())
            {
                return false;
            }
            if (ActiveDatabase.EvaluationCopy && (UpdateAction != ActionTypeENUM.ActionType_Delete))
            {
                string CNT = MyORIS_Tools.GetValue("SELECT COUNT(*) FROM OA_Transactions WHERE IsStartBalance=0", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString();                
                // Insert is refused once the count reaches 200, update only when it exceeds 200:
                // at exactly 200 an existing order can still be edited but a new one cannot be
                // added.
                if ((((UpdateAction == ActionTypeENUM.ActionType_Insert) && (MyORIS_Tools.GetIntValue(CNT) >= 200))) || (((UpdateAction == ActionTypeENUM.ActionType_Update) && (MyORIS_Tools.GetIntValue(CNT) > 200))) )
                {
                    ActiveDatabase.ErrorAdd(51205, "", "<T>You have reached the maximum number of transactions allowed.</T> (200)", "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor");
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Empties BOTransaction's entries and comment. Rows are deleted from the end so earlier
        /// indexes stay valid; AcceptChanges then drops the deleted rows from the table. Always
        /// returns true.
        /// </summary>
        public bool ClearTransactionEntries()
        {
            for (int r = BOTransaction.EntriesListView.Rows.Count - 1; r >= 0; r--)
            {
                BOTransaction.EntriesListView.Rows[r].Delete();
            }

            BOTransaction.EntriesListView.AcceptChanges();
            BOTransaction.TransactionComment = "";

        return true;

        }
        /// <summary>
        /// Builds the accounting entries from the current fields: header data on BOTransaction,
        /// then row 0 as the cash debit of Amount and row 1 for the correspondent account. Requires
        /// a correspondent account. Existing entries are cleared first, so rows 0 and 1 are always
        /// the two rows added here.
        /// </summary>
        public bool CreateTransactionEntries()
        {
            if (!CheckInputsForTransaction()) return false;

            // Clear empties the table outright, unlike ClearTransactionEntries, which deletes rows
            // and then accepts changes.
            if (BOTransaction.EntriesListView.Rows.Count > 0)
            {
                BOTransaction.EntriesListView.Clear();
            }

            // The header mirrors the order: its date, a comment made of Appendix and Base joined
            // by a space, the text number and this order's type GUID, with no delay.
            BOTransaction.TransactionDate = _DocumentDate;
            BOTransaction.TransactionComment = Appendix.Trim() + " "+Base.Trim();
            BOTransaction.TransactionDocumentNumber = TransactionDocumentNumber;
            BOTransaction.TransactionTypeGUID = GUID;
            BOTransaction.TransactionDelay = false;

            DataRow NewDR = BOTransaction.EntriesListView.NewRow();
            BOTransaction.EntriesListView.Rows.Add(NewDR);
            BOTransaction.EntriesListView.Rows[0]["Debit amount"] = Amount;

            // The cash account depends on the currency code: the register-currency cash account
            // when the code equals the literal "GEL", otherwise the other-currency cash account.
            if (MyORIS_Tools.GetValue("Currency","OA_Currencies","OA_CurrenciesID="+_OA_CurrenciesID,ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) == "GEL")
            {
                BOTransaction.EntriesListView.Rows[0]["OA_AccountsID"] = _CashAccountInRegisterCurrencyID;
            }
            else
            {
                BOTransaction.EntriesListView.Rows[0]["OA_AccountsID"] = _CashAccountInOtherCurrencyID;

            }
            BOTransaction.EntriesListView.Rows[0]["OA_CurrenciesID"] = _OA_CurrenciesID;
            BOTransaction.EntriesListView.Rows[0]["OA_CostCentreID"] = _OA_CostCentreID;

            // Cash-flow category 0 becomes DBNull on the debit row.
            if (_OA_CashflowCategoriesID == 0)
            {
                BOTransaction.EntriesListView.Rows[0]["OA_CashflowCategoriesID"] = DBNull.Value;
            }
            else
            {
                BOTransaction.EntriesListView.Rows[0]["OA_CashflowCategoriesID"] = _OA_CashflowCategoriesID;
            }

            // A commitment link takes precedence: when set, the budget, cost unit and agreement
            // fields are not copied to the debit row.
            if (_OA_ManagerialEntriesIDCommitment != 0)
            {
                BOTransaction.EntriesListView.Rows[0]["OA_ManagerialEntriesIDCommitment"] = _OA_ManagerialEntriesIDCommitment;
            }
            else
            {
                // Without a commitment, each of budget, cost centre, cost units and agreement is
                // copied only when nonzero.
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


            // Row 1 gets the correspondent account and, when nonzero, Memorial; no amount is
            // assigned to it here.
            NewDR = BOTransaction.EntriesListView.NewRow();
            BOTransaction.EntriesListView.Rows.Add(NewDR);
            BOTransaction.EntriesListView.Rows[1]["OA_AccountsID"] = OA_AccountsID;
            if (Memorial!=0) 
            {
                BOTransaction.EntriesListView.Rows[1]["Memorial"] = Memorial;
            }
            return true;

        }
        /// <summary>
        /// The only input check before entries are built: a correspondent account must be set,
        /// otherwise an error is logged and false returned.
        /// </summary>
        private bool CheckInputsForTransaction()
        {
            if (_OA_AccountsID == 0)
            {
                ActiveDatabase.ErrorAdd(51262, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckInputsForTransaction", "JaldaDor");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Gives callers the entries table built by CreateTransactionEntries or loaded with
        /// BOTransaction.
        /// </summary>
        public DataTable GetDataTableTransactionEntries()
        {
            return BOTransaction.EntriesListView;
        }
        /// <summary>
        /// Loaded ID; 0 for a new or duplicated order until Update takes BOTransaction's ID.
        /// </summary>
        public int ID
        {
            get
            {
                return _ID;
            }
        }
        /// <summary>
        /// Read from the separate slot 1 query on load; false for new and duplicated orders.
        /// </summary>
        public bool DocumentalConfirm
        {
            get
            {
                return _DocumentalConfirm;
            }
        }

        public string Cashier
        {
            get
            {
                return _Cashier;
            }

        }
        /// <summary>
        /// Cashier, an employee whose name comes from the linked OA_DebitorCreditor row. An unknown
        /// ID resets both ID and name to empty without logging an error.
        /// </summary>
        public int CashierID
        {
            get
            {
                return _CashierID;
            }
            set
            { 
                DataTable TempDataTable = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_DebitorCreditor].[Name] FROM [OA_DebitorCreditor] RIGHT JOIN [OA_Employee] ON [OA_DebitorCreditor].[OA_DebitorCreditorID]=[OA_Employee].[OA_DebitorCreditorID] WHERE [OA_EmployeeID]=" + value.ToString(), TempDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (TempDataTable.Rows.Count > 0)
                {
                    _CashierID = value;
                    _Cashier = TempDataTable.Rows[0]["Name"].ToString();
 
                }
                else
                {
                    _CashierID = 0;
                    _Cashier  = "";
                }
                TempDataTable = null;

            }
        }
        /// <summary>
        /// Free-text payer; setting it leaves PayerID as it is, and SetProperties writes both
        /// columns.
        /// </summary>
        public string Payer
        {
            get
            {
                return _Payer;
            }
            set
            {
                _Payer = value;
   
            }
        }
        /// <summary>
        /// Sets the payer ID and replaces the payer text with that debtor or creditor's Name,
        /// discarding any text set before.
        /// </summary>
        public int PayerID
        {
            get
            {
                return _PayerID;
            }
            set
            { _PayerID = value;
              _Payer = MyORIS_Tools.GetValue("Name", "OA_DebitorCreditor", "[OA_DebitorCreditorID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }


        /// <summary>
        /// Currency code and ID are kept in step: setting the code looks up its ID, and
        /// OA_CurrenciesID looks up the code. No error is logged when a lookup finds nothing.
        /// </summary>
        public string Currency
        {
            get
            {
                return _Currency;
            }
            set
            {
                _Currency = value;
                _OA_CurrenciesID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_CurrenciesID", "OA_Currencies", "[Currency]=N'" + (value ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                
            }
        }
        public int OA_CurrenciesID
        {
            get
            {
                return _OA_CurrenciesID;
            }
            set
            {
                _OA_CurrenciesID = value;
                _Currency = MyORIS_Tools.GetValue("Currency", "OA_Currencies", "[OA_CurrenciesID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            }
        }

        /// <summary>
        /// Status by ID; an unknown ID resets ID and name and logs an error, except for 0, which
        /// only clears.
        /// </summary>
        public int OA_StatusID
        {
            get
            {
                return _OA_StatusID;
            }
            set
            {
                DataTable TempDataTable = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_Status] WHERE [OA_StatusID]=" + value.ToString(), TempDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (TempDataTable.Rows.Count > 0)
                {
                    _OA_StatusID = value;
                    _Status = TempDataTable.Rows[0]["Name"].ToString();
                }
                else
                {
                    _OA_StatusID = 0;
                    _Status = "";
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " [OA_StatusID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor");
                    }
                }
                TempDataTable = null;
            }
        }
        /// <summary>
        /// Status by name, with quotes doubled. An unknown name clears the status through the
        /// OA_StatusID setter and logs an error unless the name is empty.
        /// </summary>
        public string Status
        {
            get
            {
                return _Status;
            }
            set
            {
                DataTable TempDataTable = new DataTable();

                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_StatusID] FROM [OA_Status] WHERE [Name]=N'" + (value).Replace("'", "''")+"'", TempDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (TempDataTable.Rows.Count > 0)
                {
                    _OA_StatusID = MyORIS_Tools.GetIntValue(TempDataTable.Rows[0]["OA_StatusID"].ToString());
                    _Status = value;
                }
                else
                {
                    OA_StatusID = 0;
                    _Status = "";
                    if (value !="")
                    { 
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Status</T>=[" + value + "]", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor");
                    }
                }
                TempDataTable = null;
            }
        }
        /// <summary>
        /// Cost centre ID and name kept in step by mutual lookup in OA_CostCentre, with no error on
        /// a miss.
        /// </summary>
        public int OA_CostCentreID
        {
            get
            {
                return _OA_CostCentreID;
            }
            set
            {
                _OA_CostCentreID = value;
                _CostCentreName = MyORIS_Tools.GetValue("Name", "OA_CostCentre", "[OA_CostCentreID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }
        public string CostCentreName
        {
            get
            {
                return _CostCentreName;
            }
            set
            {
                _CostCentreName = value;
                _OA_CostCentreID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_CostCentreID", "OA_CostCentre", "[Name]=N'" + (value ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());

            }
        }
        /// <summary>
        /// Register-currency cash account by account code: resolves its ID from OA_Accounts and its
        /// display name from ViewOA_Accounts.
        /// </summary>
        public string CashAccountInRegisterCurrency
        {
            get
            {
                return _CashAccountInRegisterCurrency;
            }
            set
            {
                _CashAccountInRegisterCurrency = value;
                _CashAccountInRegisterCurrencyID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + (value ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                CashAccountNameInRegisterCurrency = MyORIS_Tools.GetValue("Name", "ViewOA_Accounts", "[Account]=N'" + (value ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            }
        }
        /// <summary>
        /// Reverse of the above: the ID is resolved to account code and name. ClearPublicVariables
        /// and GetProperties both go through this setter.
        /// </summary>
        public int CashAccountInRegisterCurrencyID
        {
            get
            {
                return _CashAccountInRegisterCurrencyID;
            }
            set
            {
                _CashAccountInRegisterCurrencyID = value;
                _CashAccountInRegisterCurrency = MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                CashAccountNameInRegisterCurrency = MyORIS_Tools.GetValue("Name", "ViewOA_Accounts", "[OA_AccountsID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            }
        }

        /// <summary>
        /// Other-currency cash account, with the same code, ID and name pairing as the
        /// register-currency properties.
        /// </summary>
        public string CashAccountInOtherCurrency
        {
            get
            {
                return _CashAccountInOtherCurrency;
            }
            set
            {
                _CashAccountInOtherCurrency = value;
                _CashAccountInOtherCurrencyID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + (value ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                CashAccountNameInOtherCurrency = MyORIS_Tools.GetValue("Name", "ViewOA_Accounts", "[Account]=N'" + (value ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }
        public int CashAccountInOtherCurrencyID
        {
            get
            {
                return _CashAccountInOtherCurrencyID;
            }
            set
            {
                _CashAccountInOtherCurrencyID = value;
                _CashAccountInOtherCurrency = MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                CashAccountNameInOtherCurrency = MyORIS_Tools.GetValue("Name", "ViewOA_Accounts", "[OA_AccountsID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }

        /// <summary>
        /// Cash-flow category by its Abridgment code; resolves the ID and the Comment used as its
        /// display name.
        /// </summary>
        public string CashflowCategories
        {
            get
            {
                return _CashflowCategories;
            }
            set
            {
                _CashflowCategories = value;
                _OA_CashflowCategoriesID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_CashflowCategoriesID", "OA_CashflowCategories", "[Abridgment]=N'" + (value ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                CashflowCategoriesName = MyORIS_Tools.GetValue("Comment", "OA_CashflowCategories", "[Abridgment]=N'" + (value ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }
        /// <summary>
        /// Reverse lookup from ID to Abridgment and Comment. GetProperties and ClearPublicVariables
        /// assign the underlying field directly, so the code and name are not refreshed on load.
        /// </summary>
        public int OA_CashflowCategoriesID
        {
            get
            {
                return _OA_CashflowCategoriesID;
            }
            set
            {
                _OA_CashflowCategoriesID = value;
                _CashflowCategories = MyORIS_Tools.GetValue("Abridgment", "OA_CashflowCategories", "[OA_CashflowCategoriesID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                CashflowCategoriesName = MyORIS_Tools.GetValue("Comment", "OA_CashflowCategories", "[OA_CashflowCategoriesID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            }
        }

        /// <summary>
        /// Sets the correspondent account by account number through Account.Get; on success ID,
        /// number and name change together, on failure nothing changes.
        /// </summary>
        public string CorrAccount
        {
            get
            {
                return _CorrAccount;
            }
            set
            {
                Account MyAccount = new Account();
                if (MyAccount.Get(MyORIS_Tools.GetStringValue(value), ActiveDatabase,true))
                {
                    _OA_AccountsID = MyAccount.ID;
                    _CorrAccount = MyAccount.AccountNumber;
                    _CorrAccountName = MyAccount.AccountName;

                }
                MyAccount.Dispose();
                MyAccount = null;
            }
        }

    }
}
