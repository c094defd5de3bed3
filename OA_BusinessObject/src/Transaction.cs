/*
 * Loads one transaction with its entries into a set of DataTables, builds filtered list queries
 * over the transactions view, and tracks the budget combinations its entries use. Get and AddNew
 * store the target ID and database, then call GetProperties. GetProperties configures ten read
 * slots, reads them in one ReadDataFromDatabase call and maps the results onto the public and
 * private tables. For inserts it also seeds a first entry from the parameters row, then rebuilds
 * the budget check table. ListFillData must run before ListRefresh, PageCount or RowCount, because
 * it allocates the list slots they read; ActiveDatabase is likewise shared by every method after
 * whichever call last set it.
 */
using System.Runtime.InteropServices;
using System;
using System.Data;
using System.Reflection;
using System.Collections.Generic;
using System.IO;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace OA_BusinessObject
{
    [ComVisible(true)]
    public partial class Transaction : IDisposable
    {
        /// <summary>
        /// Releases the tables and helper objects this instance holds, then tells the runtime that
        /// no finalization work remains for it.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// All cleanup sits under disposing being true; a call with false does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The three handlers are detached before the reference is dropped, so the entries
                // table no longer holds delegates that point back to this object. The null check
                // covers a table that an earlier Dispose has already cleared.
                if (EntriesListView != null)
                {
                    EntriesListView.TableNewRow -= this.OnTableNewRow;
                    EntriesListView.ColumnChanging -= this.OnColumnChanging;
                    EntriesListView.RowDeleted -= this.OnRowDeleting;
                }
                // Data tables are only set to null here, while the helper objects and CurrencyList
                // get an explicit Dispose call.
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTable_ = null;
                EntriesDataTable = null;
                FIFOLIFODataTable = null;
                CheckStockDataTable = null;
                MyAccountProperties = null;
                MyItemProperties = null;
                MyAccountProps = null;
                EntriesListView = null;
                EntriesFieldsDataTable = null;
                ParametersView = null;
                ListDataSet = null;
                MyManagerialEntriesCommitment = null;
                CheckResourceBd_DR = null;
                MyDORVOTRO_Tools.Dispose();
                MyTools.Dispose();
                MyCheckOperationPeriod.Dispose();
                this.TransactionLinks.Dispose();
                MyCurrency.Dispose();
                CurrencyList.Dispose();
                MyPurchasePlanTools.Dispose();
                MyBudgetResults.Dispose();
            }
        }
        #region AfterTransactionCompleteEvent
        public event AfterTransactionCompleteEventHandler AfterTransactionComplete;
        /// <summary>
        /// The event is raised only when at least one handler is subscribed; the null check avoids
        /// a NullReferenceException when there are none.
        /// </summary>
        protected virtual void OnAfterTransactionComplete(AfterTransactionCompleteEventArgs e)
        {
            if (AfterTransactionComplete != null)
            {
                AfterTransactionComplete(this, e);
            }
        }
        #endregion

        /// <summary>
        /// Set by Get, AddNew and ListFillData; ListRefresh, GetProperties and the other helpers
        /// read it without checking it for null.
        /// </summary>
        private DataBase ActiveDatabase;
        private DataTable CheckResourceBd_DR;
        public GalmeBex.ActionTypeENUM UpdateAction;
        #region variables region

        string _TransactionType;
        string _TransactionTypeGUID;
        int _OA_TransactionTypesID;
        bool _ContainsManagerialInformation;
        int _ID;
        DateTime _TransactionDate;
        /// <summary>
        /// The Previous* fields hold the values as read from the stored row in GetProperties, so
        /// they keep the loaded state even after the matching current field is changed.
        /// </summary>
        public DateTime PreviousTransactionDate;
        bool _TransactionDelay;
        public bool PreviousTransactionDelay;
        bool _TransactionDocumentalConfirm;
        public bool PreviousTransactionDocumentalConfirm;
        string _TransactionComment;
        string _TransactionDocumentNumber;
        public Double Amount;
        public Int32 OA_CurrenciesID;
        public bool AutoFillAmountAndOA_CurrenciesID;
        public bool EnableChangeEquivalents;
        bool _PreviouseTransactionHasEntries;
        int _EntryIndex;

        bool ExistsRateFixInNonMaimEntry;
        bool isDiffCurrency;
        int MainDebitMustBeExists;
        int SaveOA_CurrenciesID;
        double DebitAmount;
        double CreditAmount;
        double DebitEquivalente;
        double CreditEquivalente;
        double DebitEquivalente2;
        double CreditEquivalente2;
        double MainDebit;
        double MainCredit;
        double MainDebitEquivalente;
        double MainCreditEquivalente;
        double MainDebitEquivalente2;
        double MainCreditEquivalente2;
        int ForUpdateEntriesMainEntryID;
        int ForUpdateEntriesOA_AccountsID;
        int SELECT_TOP_RecordsCount;
        int OA_CostCentreGroupIDInMain;
        int OA_CostCentreIDInMain;
        bool IsTransferWithinCostCentreGroup;
        bool IsInternalTurnOver;
        bool CheckStockAfterTransaction;
        public bool ForceCheckStockBalance;
        int CurrenctManEntryIndexInEntriesList;

        #endregion variables region

        /// <summary>
        /// Reads the paging totals from the first list slot. The array stays null until
        /// ListFillData allocates it, so this property needs ListFillData to have run; an empty
        /// array gives 0.
        /// </summary>
        public int PageCount
        {
            get { if (MySaveDataToDatabaseForList.Length > 0) { return MySaveDataToDatabaseForList[0].PageCount; } else { return 0; } }

        }
        public int RowCount
        {
            get { if (MySaveDataToDatabaseForList.Length > 0) { return MySaveDataToDatabaseForList[0].RowCount; } else { return 0; } }

        }
        /// <summary>
        /// An inverted view of SecondSetValue. GetProperties sets SecondSetValue to true while it
        /// writes the seeded first entry, so this property reads false during that time.
        /// </summary>
        public bool AnalizeEntriesColumnUpdates
        {
            get { return !SecondSetValue; }
            set { SecondSetValue = !value; }
        }
        private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private System.Data.DataTable[] WorkingDataTableForList;
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        public System.Data.DataSet ListDataSet;

        /// <summary>
        /// Wraps ListFillData with a fresh table and no related entries. The bool result is
        /// discarded, so a failed read looks the same to the caller as an empty list; the error is
        /// recorded on the database object.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool ReadStartBalanceRecord = false, int PageNumber = 0)
        {
            DataTable pListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref pListDataTable, pDPCC.Structure, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, ReadStartBalanceRecord, PageNumber);
            return pListDataTable;
        }

        /// <summary>
        /// Allocates one read slot, or two when related entry rows are wanted, and stores the row
        /// limit in a field that ListRefresh reads. Slot 0 reads the transactions view and slot 1
        /// reads the entries view as read-only.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, GalmeBex.DPCCstruct pDPCCstruct, int pSELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool GetRelatedTableInfo = false, bool ReadStartBalanceRecord = false, int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;
            SELECT_TOP_RecordsCount = pSELECT_TOP_RecordsCount;

            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[2];
                WorkingDataTableForList = new DataTable[2];
            }
            else
            {
                MySaveDataToDatabaseForList = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[1];
                WorkingDataTableForList = new DataTable[1];
            }

            // ListRefresh replaces the ORDER BY and WHERE values set here, so these act only as
            // initial values.
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList[1].TableName = "ViewOA_TransactionEntries";
                MySaveDataToDatabaseForList[1].ID_FieldName = "OA_EntriesID";
                MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;
            }

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, pDPCCstruct, GetRelatedTableInfo, ReadStartBalanceRecord);
        }

        /// <summary>
        /// Builds the final query in a fixed order: period structure, sort, SELECT text, filter,
        /// then the readability and start-date gates that may blank the filter, then the
        /// related-entries query. It finishes with the read.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, GalmeBex.DPCCstruct pDPCCstruct, bool GetRelatedTableInfo = false, bool ReadStartBalanceRecord = false)
        {
            // pDPCCstruct is a struct passed by value, so the ref call fills this method's copy,
            // and that copy supplies the period dates used below.
            MyDORVOTRO_Tools.InitDPCCstruct(ref pDPCCstruct, true, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // A blank or whitespace-only sort falls back to transaction date, then ID. The ID
            // gives a fixed order to transactions that share a date.
            if (SORT_String.Trim() == "")
            {
                MySaveDataToDatabaseForList[0].ORDERBY_String = "[Transaction date],[OA_TransactionsID]";
            }
            else { MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String; }

            MySaveDataToDatabaseForList[0].SQL_SELECT_String = MyDORVOTRO_Tools.GetViewDescription(ViewName, SELECT_TOP_RecordsCount, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            MySaveDataToDatabaseForList[0].WHERE_String = ConstrucesEntriesSELECT(pDPCCstruct, Filter_String, ReadStartBalanceRecord);

            // "1=2" is never true, so the read still runs but returns no rows. An unreadable table
            // therefore produces an empty list rather than a failed call.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // This local Tools instance hides the MyTools field and is disposed once the
                // start-date check is done.
                Tools MyTools = new Tools();
                // When the period start fails the start-date check, error 51123 records both dates
                // and the list is emptied with "1=2".
                if (!MyTools.CheckStartDate(ActiveDatabase, pDPCCstruct.DiapazonStartDate))
                {
                    ActiveDatabase.ErrorAdd(51123, "", "<T>Period start date</T> <d>" + pDPCCstruct.DiapazonStartDate + "</d>\n" +
                            "<T>Start date</T> <d>" + MyTools.GetStartDate(ActiveDatabase) + "</d>\n\n" +
                            "<T>See [Start date] in menu: [Tasks] - [Accounting] - [Parameters] - [Start balances] - [Start balances by chart of accounts]</T>", MyDORVOTRO_Tools.ErrorCommand,
                            ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");

                    MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                }
                else
                {
                    // Without ReadStartBalanceRecord, the filter is narrowed to rows whose [Is
                    // start balance] is 0. Either way, GetViewPermission then applies the user's
                    // view permission to the condition.
                    if (!ReadStartBalanceRecord)
                    { MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, MySaveDataToDatabaseForList[0].WHERE_String + " AND [" + ViewName + "].[Is start balance]=0", -1); } //exclude if start balance
                    else
                    { MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, MySaveDataToDatabaseForList[0].WHERE_String, -1); } //include if start balance

                }
                MyTools.Dispose();
                MyTools = null;
            }

            if (GetRelatedTableInfo)
            {
                string GetRelatedTable = "";

                // GetRelatedTableInfo only for ViewOA_Transactions for now
                if (ActiveDatabase.isDBCompactEdition)
                {
                    string pViewDeclaration = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                    GetRelatedTable = " (" + pViewDeclaration + ") AS " + ViewName;
                }
                else
                { GetRelatedTable = ViewName; }
                // Selects entries whose transaction passes the caller's filter and falls in the
                // half-open period from start date up to but not including end date. A blank
                // filter makes the date test open its own WHERE; otherwise it is joined with AND.
                MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + GetRelatedTable + " " + MyDORVOTRO_Tools.GlueWHERE(Filter_String)
                                        + ((Filter_String.Trim() == "") ? " WHERE" : " AND ") + " [ViewOA_Transactions].[Transaction date]>=" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition) + " AND [ViewOA_Transactions].[Transaction date]<" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition) + ")";

                // Sorting by transaction ID, then sequence number, keeps each transaction's
                // entries together and in their stored order.
                MySaveDataToDatabaseForList[1].ORDERBY_String = MyDORVOTRO_Tools.GlueORDERBY(IDFieldName + ",[Sequence number]");
            }

            // On a failed read the error is recorded, slot 0 is forced to "1=2" and the read is
            // repeated so that the caller can still receive an empty table. The guarded assignment
            // swallows any failure of that second step, and the method returns false either way.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");

                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                { ListDataTable = WorkingDataTableForList[0]; }
                catch { }
                return false;
            }

            // The caller receives the working table itself rather than a copy.
            ListDataTable = WorkingDataTableForList[0];
            if (GetRelatedTableInfo)
            {
                fillAdditionalFields(ref ListDataTable);
            }


            return true;

        }

        /// <summary>
        /// ListDataSet gets copies of both working tables, transactions at index 0 and entries at
        /// index 1, so edits to the list table do not reach these rows. No relation between the two
        /// tables is added.
        /// </summary>
        private void fillAdditionalFields(ref DataTable ListDataTable)
        {
            ListDataSet = new DataSet();
            ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy());
        }

        // Synchronize List DataTable Record after AfterKeyPress and AfterSelectFromList events
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            // Re-reads the single row with the given ID into ListDataTable using the caller's
            // database connections and transactions. The key column comes from the IDFieldName
            // field, not from the ID_FieldName parameter.
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private System.Data.DataTable[] WorkingDataTable;

        private bool IsExternalDBTransaction; // used when resave transaction after update

        #region Set/Get Methods

        /// <summary>
        /// Loads an existing transaction as an update, with its links. CreateFirstEntry only
        /// matters for inserts, so passing true has no effect here. With pIgnoreError true, a
        /// missing row returns false without recording an error.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, true, true, true, pIgnoreError);
        }
        private bool SecondSetValue;
        /// <summary>
        /// Configures ten read slots, reads them all in one call, maps the results onto fields,
        /// loads the header values for non-inserts and seeds a first entry for inserts. It ends by
        /// rebuilding the budget check table.
        /// </summary>
        private bool GetProperties(GalmeBex.ActionTypeENUM pUpdateAction, bool GetValueByID, bool CreateFirstEntry = true, bool GetTransactionLinks = true, bool pIgnoreError = true)
        {
            // Links load first, and a failure here returns before UpdateAction or any cleared
            // field is changed.
            if (!TransactionLinks.GetByID((GetTransactionLinks ? _ID : 0), ActiveDatabase, true)) { return false; }

            UpdateAction = pUpdateAction;
            ClearPublicVariables();

            // This check runs after ClearPublicVariables, so a refused read leaves the instance
            // with cleared values and false.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName)) { return false; }

            // Both arrays are created on the first call and reused afterwards, and each call
            // rewrites the slot settings it relies on.
            if (MySaveDataToDatabase == null)
            {
                MySaveDataToDatabase = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[10];
                WorkingDataTable = new DataTable[10];
            }

            MySaveDataToDatabase[0].TableName = TableName;
            // For GetDefaultValues the explicit column list for slot 0 is left empty; every other
            // action reads the fixed list of header columns.
            if (pUpdateAction == GalmeBex.ActionTypeENUM.ActionType_GetDefaultValues) // when copier is using as template
            { MySaveDataToDatabase[0].SQL_SELECT_String = ""; }
            else
            {
                MySaveDataToDatabase[0].SQL_SELECT_String = "SELECT OA_TransactionsID,Comment,DocumentalConfirm,Delay,DocumentNumber,TransactionDate,CreateDate,LastUpdateDate,OA_UsersID,OA_TransactionTypesID,OA_DepartmentsID,IsStartBalance,Amount,OA_CurrenciesID,HasEntries FROM OA_Transactions ";
            }
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            // Slots 1 and 7 run a query that returns no rows, and this method never maps their
            // tables to any field.
            MySaveDataToDatabase[1].SQL_SELECT_String = "SELECT 1 WHERE 1=2";

            // Slot 2 holds the updatable entry rows, and slot 3 holds the same entries through the
            // view with display columns, read-only.
            MySaveDataToDatabase[2].TableName = "OA_Entries";
            MySaveDataToDatabase[2].ID_FieldName = "OA_EntriesID";
            MySaveDataToDatabase[2].ORDERBY_String = "SequenceNumber";
            MySaveDataToDatabase[2].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[2].ViewForPermission = "ViewOA_TransactionEntries";

            MySaveDataToDatabase[3].TableName = "ViewOA_TransactionEntries";
            MySaveDataToDatabase[3].ID_FieldName = "OA_EntriesID";
            MySaveDataToDatabase[3].ORDERBY_String = "[Sequence number]";
            MySaveDataToDatabase[3].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;

            MySaveDataToDatabase[4].TableName = "OA_ViewFields";
            MySaveDataToDatabase[4].ID_FieldName = "OA_ViewFieldsID";
            // Slot 4 reads the field metadata of the entries view. Slot 5 reads the parameters
            // view with no WHERE, and the insert path below uses its first row.
            MySaveDataToDatabase[4].WHERE_String = "OA_ViewsID in (SELECT OA_ViewsID FROM OA_Views WHERE ViewName ='ViewOA_TransactionEntries')";
            MySaveDataToDatabase[4].TableIsNotForUpdate = true;

            MySaveDataToDatabase[5].TableName = "ViewOA_ParametersBrief";
            MySaveDataToDatabase[5].ID_FieldName = "OA_ParametersID";
            MySaveDataToDatabase[5].TableIsNotForUpdate = true;

            MySaveDataToDatabase[6].TableName = "OA_FIFOLIFO";
            MySaveDataToDatabase[6].ID_FieldName = "OA_FIFOLIFOID";
            MySaveDataToDatabase[6].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;


            MySaveDataToDatabase[7].SQL_SELECT_String = "SELECT 1 WHERE 1=2";

            // Managerial entries and invoice expense items are read for this transaction only
            // under GetDefaultValues. Every other action gets empty tables from "1=2" that are
            // still marked updatable.
            MySaveDataToDatabase[8].TableName = "OA_ManagerialEntries";
            MySaveDataToDatabase[8].ID_FieldName = "OA_ManagerialEntriesID";
            if (pUpdateAction == GalmeBex.ActionTypeENUM.ActionType_GetDefaultValues)
            {
                MySaveDataToDatabase[8].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                MySaveDataToDatabase[8].WHERE_String = "WHERE 1=2";
                MySaveDataToDatabase[8].TableIsNotForUpdate = false;
            }

            MySaveDataToDatabase[9].TableName = "OA_InvoiceExpensesItems";
            MySaveDataToDatabase[9].ID_FieldName = "OA_InvoiceExpensesItemsID";
            if (pUpdateAction == GalmeBex.ActionTypeENUM.ActionType_GetDefaultValues)
            {
                MySaveDataToDatabase[9].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                MySaveDataToDatabase[9].WHERE_String = "WHERE 1=2";
                MySaveDataToDatabase[9].TableIsNotForUpdate = false;
            }

            // If the read fails, the method returns before any table below is reassigned, so the
            // tables from a previous load remain in place.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase((int)UpdateAction, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            DataTable_ = WorkingDataTable[0];
            EntriesDataTable = WorkingDataTable[2];
            EntriesListView = WorkingDataTable[3];
            EntriesFieldsDataTable = WorkingDataTable[4];
            ParametersView = WorkingDataTable[5];
            FIFOLIFODataTable = WorkingDataTable[6];

            // The handlers are attached to whatever table the read placed in slot 3, and Dispose
            // detaches them from the current EntriesListView.
            EntriesListView.ColumnChanging += this.OnColumnChanging;
            EntriesListView.TableNewRow += this.OnTableNewRow;
            EntriesListView.RowDeleted += this.OnRowDeleting;

            if (UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Insert)
            {
                // For update and default actions, a missing header row means the transaction does
                // not exist. Error 51051 is recorded only when the caller asked for errors.
                if (DataTable_.Rows.Count == 0)
                {
                    if (!pIgnoreError)
                    {
                        ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "",
                            ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                    }

                    return false;
                }

                _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                // A null TransactionDate leaves _TransactionDate unchanged, and
                // PreviousTransactionDate then copies that value.
                if (!DBNull.Value.Equals(DataTable_.Rows[0]["TransactionDate"])) { _TransactionDate = DateTime.Parse(DataTable_.Rows[0]["TransactionDate"].ToString()); }
                PreviousTransactionDate = _TransactionDate;

                _TransactionDelay = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["Delay"].ToString().Trim());
                PreviousTransactionDelay = _TransactionDelay;

                _TransactionDocumentalConfirm = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["DocumentalConfirm"].ToString().Trim());
                PreviousTransactionDocumentalConfirm = _TransactionDocumentalConfirm;

                _TransactionComment = DataTable_.Rows[0]["Comment"].ToString().Trim();
                _TransactionDocumentNumber = DataTable_.Rows[0]["DocumentNumber"].ToString().Trim();

                Amount = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["Amount"].ToString(), 8);
                OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CurrenciesID"].ToString());

                _OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_TransactionTypesID"].ToString());
                // Records whether stored entries existed at load time, taken from the updatable
                // entries table.
                _PreviouseTransactionHasEntries = (EntriesDataTable.Rows.Count == 0 ? false : true);

                _TransactionType = "";
                _TransactionTypeGUID = "";
                _ContainsManagerialInformation = false;
                // The type name, GUID and managerial flag are looked up only for a positive type
                // ID. If the query fails they stay empty and false.
                if (_OA_TransactionTypesID > 0)
                {
                    DataTable TransactionTypeDataTable = new DataTable();
                    if (MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT Name,GUID,ContainsManagerialInformation FROM OA_TransactionTypes WHERE OA_TransactionTypesID=" + _OA_TransactionTypesID,
                     TransactionTypeDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans))
                    {
                        _TransactionType = TransactionTypeDataTable.Rows[0]["Name"].ToString();
                        _TransactionTypeGUID = TransactionTypeDataTable.Rows[0]["GUID"].ToString();
                        _ContainsManagerialInformation = MyDORVOTRO_Tools.GetBooleanValue(TransactionTypeDataTable.Rows[0]["ContainsManagerialInformation"].ToString());
                    }
                }
            }

            // The currency list is filled for the current _TransactionDate on every action except
            // GetDefaultValues.
            if (UpdateAction != GalmeBex.ActionTypeENUM.ActionType_GetDefaultValues) { FillCurrencyList(); }

            if (UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Insert)
            {
                // The seeded row takes cost centre, cost unit and register currency from the first
                // parameters row, with rate 1, marked as main entry and sequence number 1.
                // ParametersView therefore needs at least one row here.
                if (CreateFirstEntry)
                {
                    // SecondSetValue is true for the seeding writes and the calls below, then
                    // reset to false, so AnalizeEntriesColumnUpdates reads false only during the
                    // seeding.
                    SecondSetValue = true;

                    EntriesListView.Rows.Add();
                    EntriesListView.Rows[0]["Cost centre"] = ParametersView.Rows[0]["Cost centre name"];
                    EntriesListView.Rows[0]["OA_CostCentreID"] = ParametersView.Rows[0]["OA_CostCentreID"];
                    EntriesListView.Rows[0]["Cost unit"] = ParametersView.Rows[0]["Cost unit name"];
                    EntriesListView.Rows[0]["Cost unit code"] = ParametersView.Rows[0]["Cost unit code"];
                    EntriesListView.Rows[0]["OA_CostUnitID"] = ParametersView.Rows[0]["OA_CostUnitID"];
                    EntriesListView.Rows[0]["Currency"] = ParametersView.Rows[0]["Register currency"];
                    EntriesListView.Rows[0]["OA_CurrenciesID"] = ParametersView.Rows[0]["RegisterCurrenciesID"];
                    EntriesListView.Rows[0]["Rate"] = 1;
                    EntriesListView.Rows[0]["Main entry"] = 1;
                    EntriesListView.Rows[0]["Sequence number"] = 1;
                    EntriesListView.Rows[0]["Action in case disbalance"] = 0;
                    if (!DBNull.Value.Equals(ParametersView.Rows[0]["OA_CostCentreGroupID"])) //was added for old databases (when OA_CostCentreGroupID was empty in Parameters table)
                    {
                        EntriesListView.Rows[0]["OA_CostCentreGroupID"] = ParametersView.Rows[0]["OA_CostCentreGroupID"];
                    }

                    SetOA_CurrenciesID(ParametersView.Rows[0]["RegisterCurrenciesID"].ToString(), EntriesListView.Rows[0]);
                    ClearStockFields(EntriesListView.Rows[0]);

                    SecondSetValue = false;
                }
            }

            // The budget table is emptied, then filled from the entries as loaded and marked as
            // previous values. A delayed transaction leaves it empty.
            CreateCheckDts();
            CollectIDs(true, PreviousTransactionDelay);

            return true;
        }

        /// <summary>
        /// Creates the four-column table once; later calls only clear its rows, so the schema is
        /// kept.
        /// </summary>
        private void CreateCheckDts()
        {
            if (CheckResourceBd_DR == null)
            {
                CheckResourceBd_DR = new DataTable();
                CheckResourceBd_DR.Columns.Add("OA_CostCentreID", typeof(System.Int32));
                CheckResourceBd_DR.Columns.Add("OA_BudgetID", typeof(System.Int32));
                CheckResourceBd_DR.Columns.Add("OA_CostUnitIDApprovedBudget", typeof(System.Int32));
                CheckResourceBd_DR.Columns.Add("IsPreviousValues", typeof(bool));
            }
            else
            {
                CheckResourceBd_DR.Clear();
            }
        }

        /// <summary>
        /// Adds one row per distinct combination of cost centre, approved-budget cost unit and
        /// budget among entries with a nonzero budget. For example, two entries that both have cost
        /// centre 5, cost unit 7 and budget 3 give a single row. Delayed transactions are skipped
        /// entirely.
        /// </summary>
        private void CollectIDs(bool IsPreviousValues, bool pTransactionDelay)
        {
            if (pTransactionDelay) { return; }

            DataRow[] dataRows;
            DataRow dr;

            foreach (DataRow EntriesDataRow in EntriesListView.Rows)
            {
                if (MyDORVOTRO_Tools.GetIntValue(EntriesDataRow["OA_BudgetID"].ToString()) != 0)
                {
                    dataRows = CheckResourceBd_DR.Select("OA_CostCentreID=" + MyDORVOTRO_Tools.GetIntValue(EntriesDataRow["OA_CostCentreID"].ToString()) + " AND OA_CostUnitIDApprovedBudget=" + MyDORVOTRO_Tools.GetIntValue(EntriesDataRow["OA_CostUnitIDApprovedBudget"].ToString()) + " AND OA_BudgetID=" + MyDORVOTRO_Tools.GetIntValue(EntriesDataRow["OA_BudgetID"].ToString()));
                    if (dataRows.Length == 0)
                    {
                        dr = CheckResourceBd_DR.NewRow();
                        dr["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(EntriesDataRow["OA_CostCentreID"].ToString());
                        dr["OA_CostUnitIDApprovedBudget"] = MyDORVOTRO_Tools.GetIntValue(EntriesDataRow["OA_CostUnitIDApprovedBudget"].ToString());
                        dr["OA_BudgetID"] = MyDORVOTRO_Tools.GetIntValue(EntriesDataRow["OA_BudgetID"].ToString());
                        dr["IsPreviousValues"] = IsPreviousValues;
                        CheckResourceBd_DR.Rows.Add(dr);
                    }
                }
            }
        }

        private void FillCurrencyList()
        {
            // Only the Date member is set, so the currency list is read for the transaction date.
            GalmeBex.DPCCstruct MyDPCCstruct;
            MyDPCCstruct = new GalmeBex.DPCCstruct();
            MyDPCCstruct.Date = _TransactionDate;

            MyCurrency.ListFillData(ActiveDatabase, ref CurrencyList, MyDPCCstruct);
        }

        public void RecalculateEquivalents()
        {
            //refresh equivalent if currency rate (for date) has been updated
            for (int iRow = 0; iRow < EntriesListView.Rows.Count; iRow++)
            {
                if (MyDORVOTRO_Tools.GetIntValue(EntriesListView.Rows[iRow]["OA_CurrenciesID"].ToString()) > 0)
                {
                    EntriesListView.Rows[iRow]["OA_CurrenciesID"] = EntriesListView.Rows[iRow]["OA_CurrenciesID"]; // to recalculate OA_CurrenciesID
                }
            }
            // AcceptChanges marks every row unchanged, which also commits any edits that were
            // pending before this call.
            EntriesListView.AcceptChanges();
        }

        // refresh item writeoff if cost accounting (or selling price) has been updated (for date)
        public void RecalculateItemWriteOff()
        {
            // An item row has its credit quantity rewritten only when credit quantity is positive
            // and the calculation type is 0. It has its debit quantity rewritten only when debit
            // quantity is positive and the type is 1. For example, credit quantity 2 with type 0
            // triggers the credit rewrite, while an item row matching neither case is left as is.
            for (int iRow = 0; iRow < EntriesListView.Rows.Count; iRow++)
            {
                if (MyDORVOTRO_Tools.GetIntValue(EntriesListView.Rows[iRow]["OA_ItemsID"].ToString()) > 0)
                {
                    if (MyDORVOTRO_Tools.GetDoubleValue(EntriesListView.Rows[iRow]["Credit quantity"].ToString(), 8) > 0 && MyDORVOTRO_Tools.GetIntValue(EntriesListView.Rows[iRow]["Amount calculation type"].ToString()) == 0) //Debit
                    {
                        EntriesListView.Rows[iRow]["Credit quantity"] = EntriesListView.Rows[iRow]["Credit quantity"]; // to recalculate Credit
                    }
                    else if (MyDORVOTRO_Tools.GetDoubleValue(EntriesListView.Rows[iRow]["Debit quantity"].ToString(), 8) > 0 && MyDORVOTRO_Tools.GetIntValue(EntriesListView.Rows[iRow]["Amount calculation type"].ToString()) == 1) //Credit
                    {
                        EntriesListView.Rows[iRow]["Debit quantity"] = EntriesListView.Rows[iRow]["Debit quantity"]; // to recalculate Debit
                    }
                }
            }
            EntriesListView.AcceptChanges();
        }


        /// <summary>
        /// Starts a new transaction with ID 0, so the header, entry and FIFO slots all filter on an
        /// ID of 0. Links are always requested, because GetTransactionLinks keeps its default of
        /// true.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase, bool CreateFirstEntry = true)
        {
            ActiveDatabase = pActiveDataBase;
            _ID = 0;

            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Insert, true, CreateFirstEntry);
        }

        #endregion

    }
}
