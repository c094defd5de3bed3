/*
 * Builds an item turnover report. For each stock item visible through ViewOA_Items it sums entries
 * into opening, incoming, outgoing and closing quantities and prime costs, and adds managerial
 * sale and purchase amounts; unit prices, profit and margin are derived from those sums.
 * ListFillData sets up seven read requests. ListRefresh runs PreAction to load the view's field
 * list and map transaction-type GUIDs to IDs, builds the SQL, reads every result set in one call
 * and merges them row by row through FillTurnoverByID. The merge walks each result set alongside
 * the list in OA_ItemsID order, so every query must keep that sort.
 */
using System;
using System.Data;
using GalmeBex;
using System.Data.SqlServerCe;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposes the class to COM, so its public methods and its public DataTable and string fields
    /// can be reached by COM callers as well as by .NET code.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class ItemsTurnover : IDisposable
    {

        /// <summary>
        /// Helper instance owned by this object and disposed in Dispose. Besides building SQL
        /// fragments and running reads, it carries ErrorNumber, ErrorDescription and ErrorCommand
        /// from its last failed read, and the error paths below copy those into ActiveDatabase.
        /// </summary>
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Set only by ListFillData. ListRefresh reads connections, transactions, licence flags and
        /// the error list from it, so ListFillData must run at least once before ListRefresh is
        /// called directly.
        /// </summary>
        private DataBase ActiveDatabase;

        private DataTable Entries = new DataTable();
        /// <summary>
        /// Results 1 to 5 of the last successful read: opening balances, incoming turnover,
        /// outgoing turnover, closing balances and managerial entries. ListRefresh replaces them by
        /// reference after each read, and the Fill methods look rows up in them.
        /// </summary>
        private DataTable EntriesForStart = new DataTable();
        private DataTable EntriesForTurnoverPlus = new DataTable();
        private DataTable EntriesForTurnoverMinus = new DataTable();
        private DataTable EntriesForEnd = new DataTable();
        private DataTable ManagerialEntries = new DataTable();
        public DataTable EntriesByParent = new DataTable();
        public DataTable CostCentre = new DataTable();
        /// <summary>
        /// Holds the OA_TransactionTypesID and GUID rows that PreAction reads;
        /// DetectTransactionTypesID scans it to set the operation ID fields.
        /// </summary>
        public DataTable TransactionTypesDT = new DataTable();
        /// <summary>
        /// Count of inconsistent managerial entries read by request 6 of ListRefresh. It is
        /// overwritten only when that request returns a row, so otherwise it keeps the value from
        /// an earlier call.
        /// </summary>
        public int ItemsInconsistencyInEntries = 0;

        // This object opens no transaction, so an open one belongs to the caller.
        private bool IsExternalDBTransaction = true;

        /// <summary>
        /// Each struct array runs in parallel with the DataTable array after it: element i
        /// describes the query whose rows arrive in element i. The List pair holds the seven report
        /// queries and feeds PageCount and RowCount. The PreList pair holds the two setup queries
        /// of PreAction.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForPreList;
        private DataTable[] WorkingDataTableForPreList;
        /// <summary>
        /// Both adapters are passed by ref to every ReadDataFromDatabase call, so all reads made by
        /// this object share one SQL Server adapter and one SQL Server Compact adapter.
        /// </summary>
        private System.Data.SqlClient.SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        
        /// <summary>
        /// ViewName names the source view in the SQL, in the OA_Views lookup and in the permission
        /// check. TableName prefixes every computed column, and IDFieldName is the key of request
        /// 0, so changing any of them changes every generated query.
        /// </summary>
        public string ViewName = "ViewOA_Items";
        public string TableName = "OA_Items";
        public string IDFieldName = "OA_ItemsID";

        /// <summary>
        /// Database IDs of the transaction types, filled by DetectTransactionTypesID from their
        /// GUIDs. Each stays 0 until a matching GUID row is read. They are concatenated into the IN
        /// lists of the generated SQL and compared with each entry's OA_TransactionTypesID in the
        /// Fill methods.
        /// </summary>
        private int AcceptOperationsID = 0;         //Приходна операция
        private int TransferOperationsID = 0;       //Вътрешно пренасяне
        private int SupplyOperationsID = 0;         //Продажба
        private int WriteOffOperationsID = 0;       //Брак
        private int ReturnToSupplierOperationsID = 0;//Връщане към доставчик
        private int ReturnFromCustomerOperationsID = 0;//Връщане от клиент
        private int ManufacturingsID = 0;           //Разчет за производствено потребление
        private int InventoryID = 0;                //Инвентаризация
        #region Disposable Pattern
        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly or indirectly by a user's code. 
        // Managed and unmanaged resources can be disposed.
        // If disposing equals false, the method has been called by the runtime from inside the finalizer and you should not reference other objects.
        // Only unmanaged resources can be disposed.
        protected virtual void Dispose(bool disposing)
        {
            // Only managed references are released: the result tables are set to null and the
            // owned helper is disposed. No unmanaged resource is held directly, so the finalizer
            // path has nothing to do.
            if (disposing)
            {
                // Dispose all managed resources.
                if (!(WorkingDataTableForList == null)) WorkingDataTableForList = null;
                if (!(WorkingDataTableForPreList == null)) WorkingDataTableForPreList = null;

                if (!(Entries == null)) Entries = null;
                if (!(EntriesForStart == null)) EntriesForStart = null;
                if (!(EntriesForTurnoverPlus == null)) EntriesForTurnoverPlus = null;
                if (!(EntriesForTurnoverMinus == null)) EntriesForTurnoverMinus = null;
                if (!(EntriesForEnd == null)) EntriesForEnd = null;
                if (!(ManagerialEntries == null)) ManagerialEntries = null;
                if (!(EntriesByParent == null)) EntriesByParent = null;
                if (!(CostCentre == null)) CostCentre = null;
                if (!(TransactionTypesDT == null)) TransactionTypesDT = null;

                MyDORVOTRO_Tools.Dispose();
            }

            // Release unmanaged resources. If disposing is false, 
            // only the following code is executed.
        }
        #endregion
        /// <summary>
        /// Paging figures come from request 0, the item list, once ReadDataFromDatabase has filled
        /// them. Before ListFillData has run, both report 0.
        /// </summary>
        public int PageCount { get { if (MySaveDataToDatabaseForList != null && MySaveDataToDatabaseForList.Length > 0)return MySaveDataToDatabaseForList[0].PageCount; else return 0; } }
        public int RowCount { get { if (MySaveDataToDatabaseForList != null && MySaveDataToDatabaseForList.Length > 0)return MySaveDataToDatabaseForList[0].RowCount; else return 0; } }

        /// <summary>
        /// Wrapper that runs ListFillData with the start-date check enabled and returns the filled
        /// table. The success flag is dropped, so a caller sees a failure only as an empty table
        /// and through ActiveDatabase's errors.
        /// </summary>
        public DataTable GetDataTable(OA_BusinessObject.DataBase pActiveDataBase, OA_BusinessObject.DPCC pDPCC, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0, int OA_DebitorCreditorID = 0)
        {
            DataTable MyDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref MyDataTable, pDPCC.Structure, SELECT_TOP_RecordsCount, Filter_String, SORT_String,false, PageNumber, OA_DebitorCreditorID);
            return MyDataTable;
        }

        /// <summary>
        /// Starts a new report. It stores the database, allocates seven fresh request slots and
        /// fills the paging and filter settings of slot 0 before ListRefresh builds the SQL. Slot 0
        /// is the item list, slots 1 to 4 are the opening, incoming, outgoing and closing entry
        /// sums, slot 5 holds the managerial entries and slot 6 an inconsistency count.
        /// </summary>
        public bool ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, DPCCstruct pDPCCstruct, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool IgnoreCheckStartDate = false, int PageNumber = 0, int OA_DebitorCreditorID = 0)
        {
            ActiveDatabase = pActiveDatabase;
            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[7];
            WorkingDataTableForList = new DataTable[7];
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            // These ORDERBY and WHERE values are provisional. ListRefresh replaces both before
            // reading: the order with OA_ItemsID and the filter with the permission-checked one.
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            // Only slot 0 receives table, key, TOP and page settings. Slots 1 to 6 are given
            // nothing but their SQL text in ListRefresh.
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, pDPCCstruct, IgnoreCheckStartDate, OA_DebitorCreditorID);
        }

        /// <summary>
        /// Rebuilds and rereads the whole report from the current request slots and merges the
        /// results into ListDataTable. It returns false, with an error added, when the setup read
        /// or the main read fails. A failed start-date or licence check is also recorded as an
        /// error, but the method still returns true with an empty list. ListFillData must have
        /// created the slots first.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, DPCCstruct pDPCCstruct, bool IgnoreCheckStartDate = false, int OA_DebitorCreditorID = 0)
        {
            // Prepares pDPCCstruct, passed by ref, with the licence type, both connections, both
            // transactions and the timeout before any of its fields are read below.
            MyDORVOTRO_Tools.InitDPCCstruct(ref pDPCCstruct, true, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            //Pre actions
            if (PreAction(pDPCCstruct) == false)
            { return false; }

            // The SQL is built only after PreAction, because the computed columns need the view
            // field list it read and every query below embeds the operation IDs it detected. The
            // view's SELECT, extended with the computed columns, is wrapped in a derived table
            // aliased with the view name, so the ORDER BY and permission filter can refer to its
            // columns.
            MySaveDataToDatabaseForList[0].SQL_SELECT_String = "SELECT * FROM"
                        + "(" + InsertResultFieldsIntoItemsView(pDPCCstruct) + ") "
            + "AS [" + ViewName + "] ";
            // Replaces the caller's sort with item-ID order. FillTurnoverByID steps through the
            // entry result sets, which are also sorted by OA_ItemsID, with cursors that only move
            // forward, so the merge relies on both sides sharing this order.
            MySaveDataToDatabaseForList[0].ORDERBY_String = "ORDER BY [" + ViewName + "].[OA_ItemsID]";
            // The caller's filter passes through GetViewPermission, and the result becomes the
            // final WHERE of the item list. The same raw filter also goes to the entry queries
            // below, where it is applied through a ViewOA_Items subquery.
            MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);

            // Four aggregate queries that differ only in which flag is set: opening balance,
            // incoming turnover, outgoing turnover and closing balance. Each returns summed Stock
            // and Amount per item. The two turnover queries return them per item and transaction
            // type.
            MySaveDataToDatabaseForList[1].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, true, false, false, false, Filter_String, OA_DebitorCreditorID);
            MySaveDataToDatabaseForList[2].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, false, true, false, false, Filter_String, OA_DebitorCreditorID);
            MySaveDataToDatabaseForList[3].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, false, false, true, false, Filter_String, OA_DebitorCreditorID);
            MySaveDataToDatabaseForList[4].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, false, false, false, true, Filter_String, OA_DebitorCreditorID);
            // Managerial entries carry amount, VAT, excise and prime cost per item and are
            // returned row by row, without summing.
            MySaveDataToDatabaseForList[5].SQL_SELECT_String = ConstrucesManagerialEntriesSELECTForTurnover(pDPCCstruct, Filter_String, OA_DebitorCreditorID);
            // Counts managerial entries of items with ItemType below 2 on non-delayed transactions
            // that have entries and are of the accept, transfer, supply, write-off or return
            // types. An entry is counted when its item differs from the item on the linked entry's
            // account, or when that account has no item. The right joins keep every managerial
            // entry, and the transaction conditions then drop those without a transaction. Unlike
            // the report queries, this count ignores the date range, the filter and the cost
            // centres.
            MySaveDataToDatabaseForList[6].SQL_SELECT_String = "SELECT COUNT(*) FROM "
            + "[OA_Transactions] AS [OA_Transactions1] "
            + "RIGHT JOIN "
            + " ("
            + " [OA_Accounts] AS [OA_Accounts1] "
            + " RIGHT JOIN "
            + " ("
            + "  [OA_Items] AS [OA_Items1] "
            + "  RIGHT JOIN "
            + "  ("
            + "  [OA_Entries] AS [OA_Entries1] "
            + "  RIGHT JOIN "
            + "  [OA_ManagerialEntries] "
            + "  ON [OA_Entries1].[OA_EntriesID]=[OA_ManagerialEntries].[OA_EntriesID]"
            + "  ) "
            + "  ON [OA_Items1].[OA_ItemsID]=[OA_ManagerialEntries].[OA_ItemsID]"
            + " ) "
            + " ON [OA_Accounts1].[OA_AccountsID]=[OA_Entries1].[OA_AccountsID]"
            + " ) "
            + "ON [OA_Transactions1].[OA_TransactionsID]=[OA_ManagerialEntries].[OA_TransactionsID] "
            + "WHERE [OA_Transactions1].[Delay]=0 "
            + "AND [OA_Transactions1].[HasEntries]=1 "
            + "AND [OA_Transactions1].[OA_TransactionTypesID] IN ("
            + AcceptOperationsID + "," + TransferOperationsID
            + "," + SupplyOperationsID
            + "," + WriteOffOperationsID
            + "," + ReturnToSupplierOperationsID
            + "," + ReturnFromCustomerOperationsID + " "
            + ")"
            + "AND [OA_Items1].[ItemType]<2 "
            + "AND ([OA_ManagerialEntries].[OA_ItemsID]<>[OA_Accounts1].[OA_ItemsID] OR  [OA_Accounts1].[OA_ItemsID] IS NULL) ";


            // Unless the caller skips it, the period start is checked against the database's start
            // date. A failure is recorded as an error showing both dates, and the always-false 1=2
            // filter empties the item list. The read still runs afterwards and the method still
            // returns true.
            if (IgnoreCheckStartDate == false)
            {
                Tools MyTools = new Tools();
                if (!MyTools.CheckStartDate(ActiveDatabase, pDPCCstruct.DiapazonStartDate))
                {
                    ActiveDatabase.ErrorAdd(51124,
                        "", "<T>Period start date</T> <d>" + pDPCCstruct.DiapazonStartDate + "</d>\n" + "<T>Start date</T> <d>" + MyTools.GetStartDate(ActiveDatabase) + "</d>",
                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name, "ListRefresh", "JaldaDor");
                    MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                }
                MyTools.Dispose();
                MyTools = null;
            }

            // Without the managerial accounting licence the report is refused the same way: an
            // error is added and 1=2 empties the item list, while the other six queries still run.
            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214,
                    "", "You can not use this object.",
                     "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "ListRefresh", "JaldaDor");
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }

            // Runs all seven queries in one call with the caller's connections, transactions and
            // timeout, and fills WorkingDataTableForList in slot order.
            if (MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
               ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
               ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,ActiveDatabase.MSSQLProductVersion) == false)
            {
               
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription,
                    MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "ListRefresh", "JaldaDor");
                // After a failed read the error is recorded, and the read is then repeated with
                // the item list forced empty and the other six slots cleared of table name and
                // SQL. This lets ListDataTable still receive slot 0's result, with no rows, before
                // the method returns false.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                    MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                    for (int i = 1; i < MySaveDataToDatabaseForList.Length; i++)
                    {
                        MySaveDataToDatabaseForList[i].TableName = "";
                        MySaveDataToDatabaseForList[i].SQL_SELECT_String = "";
                    }
                    MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                   ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                   ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                    // The retry's outcome is not checked. The guarded assignment hands over slot 0
                    // if it is there, and any exception from it is swallowed before the method
                    // returns false.
                    try
                    {
                        ListDataTable = WorkingDataTableForList[0];
                    }
                    catch { }
                    
                return false;
            }
            // Results are adopted by reference in the slot order set up above. ListDataTable is
            // the list table itself, so the merge below edits the caller's table directly.
            ListDataTable = WorkingDataTableForList[0];
            EntriesForStart = WorkingDataTableForList[1];
            EntriesForTurnoverPlus = WorkingDataTableForList[2];
            EntriesForTurnoverMinus = WorkingDataTableForList[3];
            EntriesForEnd = WorkingDataTableForList[4];
            ManagerialEntries = WorkingDataTableForList[5];

            // Merges the entry and managerial sums into each list row, negates the outgoing
            // columns, computes prices and margin, and deletes rows without results when zero
            // results are hidden. The AcceptChanges call before returning drops those deleted rows
            // and leaves every remaining row Unchanged.
            FillTurnoverByID(ref ListDataTable, pDPCCstruct);

            // A COUNT query returns a single row, so this check only guards against an empty
            // result. The count is parsed from its text form.
            if (WorkingDataTableForList[6].Rows.Count>0)
            {
                ItemsInconsistencyInEntries = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForList[6].Rows[0][0].ToString());
            }

            //Принудително вземам променената таблица
            ListDataTable.AcceptChanges();
            return true;
        }
        
        /// <summary>
        /// Maps each transaction-type row to one operation field through an exact, case-sensitive
        /// match of the GUID column's text, and parses the ID from text. Rows with other GUIDs are
        /// ignored. A field whose GUID row is absent keeps its previous value, which is 0 on the
        /// first report.
        /// </summary>
        private void DetectTransactionTypesID()
        {
            foreach (DataRow TransactionTypesDR in this.TransactionTypesDT.Rows)
            {
                switch (TransactionTypesDR["GUID"].ToString())
                {
                    case "DBE6D069-453E-4DB5-A010-D528DD66227D":AcceptOperationsID = MyDORVOTRO_Tools.GetIntValue(TransactionTypesDR["OA_TransactionTypesID"].ToString()); break;
                    case "FD27857F-2AA4-45E6-9C51-C6DF6284D0B9":TransferOperationsID = MyDORVOTRO_Tools.GetIntValue(TransactionTypesDR["OA_TransactionTypesID"].ToString()); break;
                    case "51FB3A8D-1B84-4668-B7F9-1F69D269E9B6":SupplyOperationsID = MyDORVOTRO_Tools.GetIntValue(TransactionTypesDR["OA_TransactionTypesID"].ToString()); break;
                    case "D8EBEA85-FF7A-4459-8293-6F280D17A818": WriteOffOperationsID = MyDORVOTRO_Tools.GetIntValue(TransactionTypesDR["OA_TransactionTypesID"].ToString()); break;
                    case "BC1B5A6E-07AE-4933-A34C-9ED7F923C5B8": ReturnToSupplierOperationsID = MyDORVOTRO_Tools.GetIntValue(TransactionTypesDR["OA_TransactionTypesID"].ToString()); break;
                    case "D535E216-9A2E-4049-AF77-70B03859F948": ReturnFromCustomerOperationsID = MyDORVOTRO_Tools.GetIntValue(TransactionTypesDR["OA_TransactionTypesID"].ToString()); break;
                    case "B5D522B1-79EE-432C-BAB3-FA42A677128E": ManufacturingsID = MyDORVOTRO_Tools.GetIntValue(TransactionTypesDR["OA_TransactionTypesID"].ToString()); break;
                    case "0E534767-98E6-452E-A872-406F2114FE0A": InventoryID = MyDORVOTRO_Tools.GetIntValue(TransactionTypesDR["OA_TransactionTypesID"].ToString()); break;
                }
            }
        }

        /// <summary>
        /// Runs the two setup reads the report depends on. Slot 0 reads the view's field list from
        /// OA_ViewFields in SequenceNumber order, for later use by InsertResultFieldsIntoItemsView.
        /// Slot 1 reads all transaction types with their GUIDs. On failure the transactions go
        /// through DB_RollbackTransaction with IsExternalDBTransaction, an error is recorded under
        /// the ListRefresh name, and false stops the report.
        /// </summary>
        private bool PreAction(DPCCstruct pDPCCstruct)
        {
            MySaveDataToDatabaseForPreList = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTableForPreList = new DataTable[2];


            MySaveDataToDatabaseForPreList[0].TableName = "OA_ViewFields";
            MySaveDataToDatabaseForPreList[0].ID_FieldName = "OA_ViewFieldsID";
            // The subquery picks the OA_ViewsID of every OA_Views row whose ViewName equals this
            // view's name, embedded as a Unicode literal.
            MySaveDataToDatabaseForPreList[0].WHERE_String = "WHERE OA_ViewsID IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName] =N'" + ViewName + "')";
            MySaveDataToDatabaseForPreList[0].ORDERBY_String = "[SequenceNumber]";

            // Reads every transaction type, not only the eight the report maps.
            MySaveDataToDatabaseForPreList[1].SQL_SELECT_String = "SELECT [OA_TransactionTypesID],[GUID] FROM [OA_TransactionTypes]";

            if (MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForPreList, WorkingDataTableForPreList,
                ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion) == false)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription,
                    MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "ListRefresh", "JaldaDor");
                return false;
            }
            // The transaction types are stored in the field before detection, because
            // DetectTransactionTypesID reads them from there. Slot 0 stays in
            // WorkingDataTableForPreList for the view construction.
            TransactionTypesDT = WorkingDataTableForPreList[1];
            DetectTransactionTypesID();
            return true;
        }
        
        /// <summary>
        /// Returns the SELECT for the item view, built by ConstructSQLForView from the field list
        /// PreAction read, with the report's computed columns appended. Every computed column is an
        /// alias of the item table's FieldDouble, and HasResult is an alias of FieldBoolean, so
        /// each arrives with that column's type and value, and the Fill methods add onto that
        /// value. The aliases must match, character for character, the names used by the Fill
        /// methods, CorrectMinusValues and FillResults.
        /// </summary>
        private string InsertResultFieldsIntoItemsView(DPCCstruct pDPCCstruct)
        {
            string AdditionalFields = ""; 
            //Битово поле
            AdditionalFields = AdditionalFields + ",[" + TableName + "]." + "[FieldBoolean] AS [HasResult]";
            //Количества
            AdditionalFields = AdditionalFields
            + ",[" + TableName + "].[FieldDouble] AS [" + "Start (Quantity)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Accept operations (Quantity)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Transfer operations - out (Quantity)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Transfer operations - in (Quantity)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Supply operations (Quantity)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Write off operations (Quantity)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Return to supplier operations (Quantity)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Return from customer operations (Quantity)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Prodused in manufacturing (Quantity)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Used in manufacturing (Quantity)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Inventory - Excess (Quantity)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Inventory - Shortage (Quantity)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Miscellaneous - plus (Quantity)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Miscellaneous - minus (Quantity)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Balance (Quantity)" + "]";

            //Счетоводен разрез
            AdditionalFields = AdditionalFields
            + ",[" + TableName + "].[FieldDouble] AS [" + "Start (prime cost)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Accept operations (prime cost)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Transfer operations - out (prime cost)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Transfer operations - in (prime cost)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Supply operations (prime cost)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Write off operations (prime cost)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Return to supplier operations (prime cost)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Return from customer operations (prime cost)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Prodused in manufacturing (prime cost)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Used in manufacturing (prime cost)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Inventory - Excess (prime cost)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Inventory - Shortage (prime cost)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Miscellaneous - plus (prime cost)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Miscellaneous - minus (prime cost)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Balance (prime cost)" + "]";

            //Управленски разрез
            AdditionalFields = AdditionalFields
            + ",[" + TableName + "].[FieldDouble] AS [" + "Accept operations (amount)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Accept operations (amount without VAT)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Supply operations (amount)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Supply operations (amount without VAT)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Return to supplier operations (amount)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Return to supplier operations (amount without VAT)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Return from customer operations (amount)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Return from customer operations (amount without VAT)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Supply operations (Unit cost)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Supply operations (Unit sale price)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Inventory - Excess (amount)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Inventory - Shortage (amount without VAT)" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Profit and loss" + "]"
            + ",[" + TableName + "].[FieldDouble] AS [" + "Margin" + "]";

            // WorkingDataTableForPreList[0] must already hold the view fields, which is why this
            // runs only after PreAction. AdditionalFields begins with a comma, so it is meant to
            // follow the generated field list.
            return MyDORVOTRO_Tools.ConstructSQLForView(this.TableName, this.IDFieldName, WorkingDataTableForPreList[0],
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, AdditionalFields);
        }

        /// <summary>
        /// Lets an ID list into SQL only when it consists of digits, commas, minus signs and
        /// spaces. Null gives an empty string, and any other character replaces the whole list with
        /// 0, so the IN clause then matches only ID 0. Example: "3, 7" is kept as it is, while
        /// "3;7" becomes "0".
        /// </summary>
        private static string SafeIDList(string IDs)
        {
            if (IDs == null) { return ""; }
            foreach (char IDChar in IDs)
            {
                if ((IDChar < '0' || IDChar > '9') && IDChar != ',' && IDChar != '-' && IDChar != ' ') { return "0"; }
            }
            return IDs;
        }

        /// <summary>
        /// Builds the managerial-entries query: one row per managerial entry with its item, amount,
        /// VAT, excise, prime cost, transaction type and a rate. The rate is taken from the
        /// transaction's first entry, found by joining on OA_TransactionsID with SequenceNumber 1.
        /// </summary>
        private string ConstrucesManagerialEntriesSELECTForTurnover(DPCCstruct pDPCCstruct, string Filter, int OA_DebitorCreditorID)
        {
            string SQLString = "";
            // CurrenciesIDs selects the conversion. The value -1 uses Rate2 and 0 uses Rate; any
            // other value, an explicit currency list or an empty string, uses 1, so amounts stay
            // as recorded. Fillmanagerials multiplies Amount, VAT and Excise by this rate.
            if (pDPCCstruct.CurrenciesIDs == "-1")
            {
                SQLString = SQLString + "SELECT [M].[OA_ItemsID],[M].[Amount],[M].[VAT],[M].[Excise],[M].[PrimeCost],[T].[OA_TransactionTypesID],[E].[Rate2] AS [Rate]";
            }
            else if (pDPCCstruct.CurrenciesIDs == "0")
            {
                SQLString = SQLString + "SELECT [M].[OA_ItemsID],[M].[Amount],[M].[VAT],[M].[Excise],[M].[PrimeCost],[T].[OA_TransactionTypesID],[E].[Rate]";
            }
            else
            {
                SQLString = SQLString + "SELECT [M].[OA_ItemsID],[M].[Amount],[M].[VAT],[M].[Excise],[M].[PrimeCost],[T].[OA_TransactionTypesID], 1 AS [Rate]";
            }
            // The right joins keep every managerial entry. Rows whose transaction is missing are
            // removed again by the transaction conditions in the WHERE.
            SQLString = SQLString + " FROM [OA_Entries] AS [E] ";
            SQLString = SQLString + " RIGHT JOIN ";
            SQLString = SQLString + " ([OA_Transactions] AS [T] ";
            SQLString = SQLString + " RIGHT JOIN [OA_ManagerialEntries] AS [M]";
            SQLString = SQLString + " ON [T].[OA_TransactionsID] = [M].[OA_TransactionsID]";
            SQLString = SQLString + " )";
            SQLString = SQLString + " ON [M].[OA_TransactionsID] = [E].[OA_TransactionsID] AND [E].[SequenceNumber]=1 ";
            // On SQL Server Compact the item filter is not applied to these rows at all. On SQL
            // Server a non-empty filter limits them to items that ViewOA_Items returns under it.
            // Either way the string ends in WHERE or AND, so whatever is appended next must start
            // with a predicate.
            if (ActiveDatabase.isDBCompactEdition)
            {
                SQLString = SQLString + " WHERE ";
            }
            else
            {
                if (Filter == "") { SQLString = SQLString + " WHERE "; }
                else
                {
                    SQLString = SQLString + " WHERE [M].[OA_ItemsID] IN (SELECT [OA_ItemsID] FROM [ViewOA_Items] " + MyDORVOTRO_Tools.GlueWHERE(Filter) + ") AND ";
                }
            }
            // A non-zero OA_DebitorCreditorID keeps only transactions that have at least one entry
            // on an account whose OA_DebitorCreditorID equals it.
            if (OA_DebitorCreditorID != 0)
            {
                SQLString = SQLString + "(";
                SQLString = SQLString + "[E].[OA_TransactionsID] IN(";
                SQLString = SQLString + " SELECT [OA_TransactionsID] FROM [OA_Entries] WHERE [OA_Entries].[OA_AccountsID] IN (SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [OA_DebitorCreditorID]=" + OA_DebitorCreditorID.ToString() + ")";
                SQLString = SQLString + ")";
                SQLString = SQLString + ")";
                SQLString = SQLString + " AND ";
            }

            SQLString = SQLString + ConstructManagerialEntriesWHERE(pDPCCstruct);

            // Sorted by item and then by type, because Fillmanagerials consumes these rows in step
            // with the item list.
            SQLString = SQLString + " ORDER BY [M].[OA_ItemsID],[T].[OA_TransactionTypesID]";
            return SQLString;
        }

        /// <summary>
        /// WHERE body of the managerial query. It keeps only non-delayed transactions that have
        /// entries and are of the accept, supply, either return or inventory types. Transfer and
        /// manufacturing types are not part of this list.
        /// </summary>
        private string ConstructManagerialEntriesWHERE(DPCCstruct pDPCCstruct)
        {
            string WHERE_String = "";
            WHERE_String = WHERE_String + " [T].[Delay]=0 " + "AND [T].[HasEntries]<>0";

            WHERE_String = WHERE_String + " AND [T].[OA_TransactionTypesID] IN ("
            + AcceptOperationsID
            + "," + SupplyOperationsID
            + "," + ReturnToSupplierOperationsID
            + "," + ReturnFromCustomerOperationsID
            + "," + InventoryID + " "
            + ")";


            // The period is half-open: a transaction dated exactly at DiapazonStartDate is
            // included, and one dated exactly at DiapazonEndDate is excluded.
            WHERE_String = WHERE_String + " AND [T].[TransactionDate]>=" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition) +
                " AND [T].[TransactionDate]<" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition);
           
            // A currency filter is added only for an explicit list, because the special values 0
            // and -1 choose a conversion rather than a filter. Cost centre and cost unit filters
            // are added whenever those lists are non-empty. Every list passes through SafeIDList
            // first.
            if (MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "" && pDPCCstruct.CurrenciesIDs != "0" && pDPCCstruct.CurrenciesIDs != "-1")
            {
                WHERE_String = WHERE_String + " AND [T].[OA_CurrenciesID] IN (" + SafeIDList(pDPCCstruct.CurrenciesIDs) + ")";
            }
            if (MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "")
            {
                WHERE_String = WHERE_String + " AND [T].[OA_CostCentreID] IN (" + SafeIDList(pDPCCstruct.CostCentreIDs) + ")";
            }
            if (MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostUnitIDs) != "")
            {
                WHERE_String = WHERE_String + " AND [T].[OA_CostUnitID] IN (" + SafeIDList(pDPCCstruct.CostUnitIDs) + ")";
            }
            return WHERE_String;
        }

        /// <summary>
        /// Builds one of the four entry aggregates, chosen by the flags. Entries are joined to
        /// their transaction and to their account, whose OA_ItemsID ties each entry to an item.
        /// Stock is summed as quantity, and the value column follows CurrenciesIDs: Equivalent2 for
        /// -1, Equivalent for 0, Amount otherwise. The turnover variants also select and group by
        /// transaction type, giving one row per item and type that FillTurnPlus and FillTurnMinus
        /// sort into columns.
        /// </summary>
        private string ConstrucesEntriesSELECTForTurnover(DPCCstruct pDPCCstruct, bool IsStart, bool IsTurnoverPlus, bool IsTurnoverMinus, bool IsEnd, string Filter, int OA_DebitorCreditorID)
        {
            string SQLString = "";
            SQLString = "SELECT SUM([E].[Stock]) AS [Stock],";
            if (pDPCCstruct.CurrenciesIDs == "-1")
            {
                SQLString = SQLString + "SUM([E].[Equivalent2]) AS [Amount],";
            }
            else if (pDPCCstruct.CurrenciesIDs == "0")
            {
                SQLString = SQLString + "SUM([E].[Equivalent]) AS [Amount],";
            }
            else
            {
                SQLString = SQLString + "SUM([E].[Amount]) AS [Amount],";
            }
            SQLString = SQLString + "[A].[OA_ItemsID] AS [OA_ItemsID]";
            if (IsTurnoverPlus || IsTurnoverMinus)
            {
                 SQLString = SQLString + ",[T].[OA_TransactionTypesID] AS [OA_TransactionTypesID]";
            }
            // The right joins start from the entries. An entry whose account is missing has a null
            // OA_ItemsID and is removed by the OA_ItemsID above 0 condition, and one without a
            // transaction is removed by the Delay test.
            SQLString = SQLString + " FROM [OA_Accounts] AS [A] ";
            SQLString = SQLString + " RIGHT JOIN ";
            SQLString = SQLString + " ([OA_Transactions] AS [T] ";
            SQLString = SQLString + " RIGHT JOIN [OA_Entries] AS [E] ";
            SQLString = SQLString + " ON [T].[OA_TransactionsID] = [E].[OA_TransactionsID]";
            SQLString = SQLString + " )";
            SQLString = SQLString + " ON [A].[OA_AccountsID] = [E].[OA_AccountsID]";
            // The filter and OA_DebitorCreditorID narrow the entries exactly as in the managerial
            // query, and the string again ends in WHERE or AND.
            if (ActiveDatabase.isDBCompactEdition)
            {
                SQLString = SQLString + " WHERE ";
            }
            else
            {
                if (Filter == "") { SQLString = SQLString + " WHERE "; }
                else
                {
                    SQLString = SQLString + " WHERE [A].[OA_ItemsID] IN (SELECT [OA_ItemsID] FROM [ViewOA_Items] " + MyDORVOTRO_Tools.GlueWHERE(Filter) + ") AND ";
                }
            }
            if (OA_DebitorCreditorID != 0)
            {
                SQLString = SQLString + "(";
                SQLString = SQLString + "[E].[OA_TransactionsID] IN(";
                SQLString = SQLString + " SELECT [OA_TransactionsID] FROM [OA_Entries] WHERE [OA_Entries].[OA_AccountsID] IN (SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [OA_DebitorCreditorID]=" + OA_DebitorCreditorID.ToString() + ")";
                SQLString = SQLString + ")";
                SQLString = SQLString + ")";
                SQLString = SQLString + " AND ";
            }

            SQLString = SQLString + ConstructEntriesWHERE(pDPCCstruct, IsStart, IsTurnoverPlus, IsTurnoverMinus, IsEnd);

            // Grouping and ordering both start with OA_ItemsID, so the merge can walk this result
            // alongside the item list.
            if (IsTurnoverPlus || IsTurnoverMinus)
            {
                SQLString = SQLString + " GROUP BY [A].[OA_ItemsID],[T].[OA_TransactionTypesID]";
                SQLString = SQLString + " ORDER BY [A].[OA_ItemsID],[T].[OA_TransactionTypesID]";
            }
            else
            {
                SQLString = SQLString + " GROUP BY [A].[OA_ItemsID]";
                SQLString = SQLString + " ORDER BY [A].[OA_ItemsID]";
            } 
            return SQLString;
        }

        /// <summary>
        /// Conditions for the entry aggregates. Every variant keeps only non-delayed transactions
        /// and entries on accounts tied to an item. The flags are tested in the order start, plus,
        /// minus, end, so only the first true flag shapes the date condition; with no flag true, no
        /// date limit is added.
        /// </summary>
        private string ConstructEntriesWHERE(DPCCstruct pDPCCstruct, bool IsStart, bool IsTurnoverPlus, bool IsTurnoverMinus, bool IsEnd)
        {
            string WHERE_String = "";
            WHERE_String = WHERE_String + " [T].[Delay]=0 " + " AND [A].[OA_ItemsID]>0";

            // The opening balance takes everything dated before the period start, with no split by
            // direction. The closing balance below does the same up to the period end.
            if (IsStart)
            {
                WHERE_String = WHERE_String + " AND [T].[TransactionDate]<" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition);
            }
            else
                if (IsTurnoverPlus)
            {
                // Incoming turnover within the period. The sign of Stock decides the direction and
                // IsReverseEntry flips it, so an ordinary entry with Stock 5 counts here, as does
                // a reversed entry with Stock -5. When Stock is 0, the sign of the chosen value
                // column decides instead: an ordinary value-only entry of 12 lands here, and one
                // of -12 lands in the outgoing set.
                string TurnoverValue = "[E].[Amount]";
                if (pDPCCstruct.CurrenciesIDs == "-1")
                {
                    TurnoverValue = "[E].[Equivalent2]";
                }
                else if (pDPCCstruct.CurrenciesIDs == "0")
                {
                    TurnoverValue = "[E].[Equivalent]";
                }
                WHERE_String = WHERE_String + " AND [T].[TransactionDate]>=" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition) +
                    " AND [T].[TransactionDate]<" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition) +
                    " AND ( ([E].[Stock]>0 AND [E].[IsReverseEntry]=0) OR ([E].[Stock]=0 AND [E].[IsReverseEntry]=0 AND " + TurnoverValue + ">0 ) OR ([E].[Stock]<0 AND [E].[IsReverseEntry]<>0)OR ([E].[Stock]=0 AND [E].[IsReverseEntry]<>0 AND " + TurnoverValue + "<0 ) )";
                //Обърнато е за да няма грешка при Quantity=0 и Amount<>0
            }
            else
                 if (IsTurnoverMinus)
            {
                // Outgoing turnover mirrors the incoming conditions, so every period entry with a
                // nonzero Stock or value falls into exactly one of the two sets. Entries with both
                // Stock and value at 0 fall into neither.
                string TurnoverValue = "[E].[Amount]";
                if (pDPCCstruct.CurrenciesIDs == "-1")
                {
                    TurnoverValue = "[E].[Equivalent2]";
                }
                else if (pDPCCstruct.CurrenciesIDs == "0")
                {
                    TurnoverValue = "[E].[Equivalent]";
                }
                WHERE_String = WHERE_String + " AND [T].[TransactionDate]>=" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition) +
                    " AND [T].[TransactionDate]<" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition) +
                    " AND ( ([E].[Stock]<0 AND [E].[IsReverseEntry]=0) OR ([E].[Stock]=0 AND [E].[IsReverseEntry]=0 AND " + TurnoverValue + "<0 ) OR ([E].[Stock]>0 AND [E].[IsReverseEntry]<>0)OR ([E].[Stock]=0 AND [E].[IsReverseEntry]<>0 AND " + TurnoverValue + ">0 ) )";
                //Обърнато е за да няма грешка при Quantity=0 и Amount<>0                
            }
            else
                if (IsEnd)
            {
                WHERE_String = WHERE_String + " AND [T].[TransactionDate]<" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition);
            }

            // The same currency, cost centre and cost unit narrowing as in the managerial query,
            // but applied to the entry's own columns instead of the transaction's.
            if (MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "" && pDPCCstruct.CurrenciesIDs != "0" && pDPCCstruct.CurrenciesIDs != "-1")
            {
                WHERE_String = WHERE_String + " AND [E].[OA_CurrenciesID] IN (" + SafeIDList(pDPCCstruct.CurrenciesIDs) + ")";
            }
            if (MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "")
            {
                WHERE_String = WHERE_String + " AND [E].[OA_CostCentreID] IN (" + SafeIDList(pDPCCstruct.CostCentreIDs) + ")";
            }
            if (MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostUnitIDs) != "")
            {
                WHERE_String = WHERE_String + " AND [E].[OA_CostUnitID] IN (" + SafeIDList(pDPCCstruct.CostUnitIDs) + ")";
            }
            return WHERE_String;
        }

        /// <summary>
        /// Merges all result sets into the list row by row. Each of the five cursors persists
        /// across list rows and is handed by ref to its Fill method, so every lookup starts from
        /// where the previous item's lookup left it. This relies on the list and every result set
        /// being ordered by OA_ItemsID.
        /// </summary>
        private void FillTurnoverByID(ref DataTable ListDataTable, DPCCstruct pDPCCstruct)
        {
            int CurrentIndexStart = 0;
            int CurrentIndexTurnoverPlus = 0;
            int CurrentIndexTurnoverMinus = 0;
            int CurrentIndexEnd = 0;
            int CurrentIndexManagerial = 0;

            foreach (DataRow ListDR in ListDataTable.Rows)
            {
                FillStart(ListDR, ref CurrentIndexStart);
                FillTurnPlus(ListDR, ref CurrentIndexTurnoverPlus);
                FillTurnMinus(ListDR, ref CurrentIndexTurnoverMinus);
                FillEnd(ListDR, ref CurrentIndexEnd);
                Fillmanagerials(ListDR, ref  CurrentIndexManagerial);
                // FinalValues must come after all five Fill calls, because it tests HasResult,
                // which only the Fill methods set, and it negates the outgoing columns only once
                // they hold their full sums.
                FinalValues(pDPCCstruct, ListDR);
            }
        }

        /// <summary>
        /// A row no Fill method touched keeps the HasResult it got from FieldBoolean. If that is
        /// false, the row is deleted when ShowZeroResults is off, or kept unchanged, without
        /// negation or computed fields, when it is on. Rows with results have their outgoing
        /// columns negated first, and their prices, profit and margin computed after, since
        /// FillResults expects positive supply figures.
        /// </summary>
        private void FinalValues(DPCCstruct pDPCCstruct, DataRow DR)
        { 
            if (MyDORVOTRO_Tools.GetBooleanValue(DR["HasResult"].ToString()) == false)
            {
                if (pDPCCstruct.ShowZeroResults == false)
                {
                    DR.Delete(); 
                }
                return;
            }

            //Коригиране на негативни стойности
            CorrectMinusValues(DR);

            //Калкулирани полета
            FillResults(DR);
        }

        /// <summary>
        /// Derives per-unit and profit figures from the supply columns after CorrectMinusValues has
        /// made them positive. Example: supply quantity 4, prime cost 20, amount 36 and amount
        /// without VAT 30 give unit cost 5, unit sale price 9, profit and loss 10 and margin 33.33
        /// percent. A zero quantity leaves the unit columns as they were, and a zero amount without
        /// VAT gives margin 0.
        /// </summary>
        private void FillResults(DataRow DR)
        {
            double SupplyOperationsQuantity = MyDORVOTRO_Tools.GetDoubleValue(DR["Supply operations (Quantity)"].ToString(), 8);
            if (SupplyOperationsQuantity != 0)
            {
                DR["Supply operations (Unit cost)"] = MyDORVOTRO_Tools.GetDoubleValue(DR["Supply operations (prime cost)"].ToString(), 8) / SupplyOperationsQuantity;
                DR["Supply operations (Unit sale price)"] = MyDORVOTRO_Tools.GetDoubleValue(DR["Supply operations (amount)"].ToString(), 8) / SupplyOperationsQuantity;
            }

            double Margin = 0;
            DR["Profit and loss"] = MyDORVOTRO_Tools.GetDoubleValue(DR["Supply operations (amount without VAT)"].ToString(), 8) 
                - MyDORVOTRO_Tools.GetDoubleValue(DR["Supply operations (prime cost)"].ToString(), 8);
            if(MyDORVOTRO_Tools.GetDoubleValue(DR["Supply operations (amount without VAT)"].ToString(), 8)!=0)
            {
                Margin = MyDORVOTRO_Tools.GetDoubleValue(DR["Profit and loss"].ToString(), 8)* 100 
                    / MyDORVOTRO_Tools.GetDoubleValue(DR["Supply operations (amount without VAT)"].ToString(), 8);
            }
            DR["Margin"] = Margin;
        }

        /// <summary>
        /// Outgoing movements sum to negative quantities and costs, so these columns are multiplied
        /// by -1 and rounded to 8 decimals. Example: supplies of -3 and -1 give a Supply operations
        /// (Quantity) of 4. Supply and return to supplier also receive incoming rows and hold net
        /// values, so a net inflow shows as negative after the flip. The accept, return from
        /// customer, excess, produced and balance columns keep their sign.
        /// </summary>
        private void CorrectMinusValues(DataRow DR)
        {
            DR["Transfer operations - out (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Transfer operations - out (Quantity)"].ToString(), 8) * -1, 8);
            DR["Transfer operations - out (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Transfer operations - out (prime cost)"].ToString(), 8) * -1, 8);
            DR["Supply operations (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Supply operations (Quantity)"].ToString(), 8) * -1, 8);
            DR["Supply operations (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Supply operations (prime cost)"].ToString(), 8) * -1, 8);
            DR["Write off operations (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Write off operations (Quantity)"].ToString(), 8) * -1, 8);
            DR["Write off operations (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Write off operations (prime cost)"].ToString(), 8) * -1, 8);
            DR["Return to supplier operations (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Return to supplier operations (Quantity)"].ToString(), 8) * -1, 8);
            DR["Return to supplier operations (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Return to supplier operations (prime cost)"].ToString(), 8) * -1, 8);
            DR["Used in manufacturing (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Used in manufacturing (Quantity)"].ToString(), 8) * -1, 8);
            DR["Used in manufacturing (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Used in manufacturing (prime cost)"].ToString(), 8) * -1, 8);
            DR["Miscellaneous - minus (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Miscellaneous - minus (Quantity)"].ToString(), 8) * -1, 8);
            DR["Miscellaneous - minus (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Miscellaneous - minus (prime cost)"].ToString(), 8) * -1, 8);
            DR["Inventory - Shortage (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Inventory - Shortage (Quantity)"].ToString(), 8) * -1, 8);
            DR["Inventory - Shortage (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Inventory - Shortage (prime cost)"].ToString(), 8) * -1, 8);
        }

        /// <summary>
        /// The opening balance has at most one row per item, so a single lookup is enough. Stock
        /// and Amount are added onto the row's current values, here without the 8-decimal rounding
        /// used elsewhere. Finding a row sets HasResult even when both sums are 0.
        /// </summary>
        private void FillStart(DataRow DR, ref int CurrenctIndex)
        {
            int FoundIndex = MyDORVOTRO_Tools.FindIDInDataTable(EntriesForStart, "OA_ItemsID", MyDORVOTRO_Tools.GetIntValue(DR["OA_ItemsID"].ToString()), ref CurrenctIndex);
            if (FoundIndex == -1) { return; }

            //Количества
            DR["Start (Quantity)"] = MyDORVOTRO_Tools.GetDoubleValue(DR["Start (Quantity)"].ToString(), 8)
             + MyDORVOTRO_Tools.GetDoubleValue(EntriesForStart.Rows[FoundIndex]["Stock"].ToString(), 8);

            //Счетоводен разрез
            DR["Start (prime cost)"] = MyDORVOTRO_Tools.GetDoubleValue(DR["Start (prime cost)"].ToString(), 8)
                + MyDORVOTRO_Tools.GetDoubleValue(EntriesForStart.Rows[FoundIndex]["Amount"].ToString(), 8);

            DR["HasResult"] = true;
        }

        /// <summary>
        /// Turnover rows come one per item and transaction type, so the loop keeps taking rows for
        /// this item, moving the cursor past each row it uses, until the lookup returns -1. Each
        /// row's Stock goes to a quantity column and its Amount to the prime-cost column of the
        /// same type. Transfers count as transfers in, manufacturing as produced, inventory as
        /// excess, and a type matching no known ID as miscellaneous plus.
        /// </summary>
        private void FillTurnPlus(DataRow DR, ref int CurrenctIndex)
        {
            while (CurrenctIndex >= 0)
            {
                int FoundIndex = MyDORVOTRO_Tools.FindIDInDataTable(EntriesForTurnoverPlus, "OA_ItemsID", MyDORVOTRO_Tools.GetIntValue(DR["OA_ItemsID"].ToString()), ref CurrenctIndex);
                if (FoundIndex == -1) { return; }

                DataRow EntriesForTurnoverDR = EntriesForTurnoverPlus.Rows[FoundIndex];
                //Количества
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == AcceptOperationsID)
                {
                    DR["Accept operations (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Accept operations (Quantity)"].ToString(), 8)
                         + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Stock"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == TransferOperationsID)
                {
                    DR["Transfer operations - in (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Transfer operations - in (Quantity)"].ToString(), 8)
                     + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Stock"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == SupplyOperationsID)
                {
                    DR["Supply operations (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Supply operations (Quantity)"].ToString(), 8)
                     + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Stock"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == WriteOffOperationsID)
                {
                    DR["Write off operations (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Write off operations (Quantity)"].ToString(), 8)
                     + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Stock"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == ReturnToSupplierOperationsID)
                {
                    DR["Return to supplier operations (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Return to supplier operations (Quantity)"].ToString(), 8)
                     + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Stock"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == ReturnFromCustomerOperationsID)
                {
                    DR["Return from customer operations (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Return from customer operations (Quantity)"].ToString(), 8)
                     + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Stock"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == ManufacturingsID)
                {
                    DR["Prodused in manufacturing (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Prodused in manufacturing (Quantity)"].ToString(), 8)
                     + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Stock"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == InventoryID)
                {
                    DR["Inventory - Excess (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Inventory - Excess (Quantity)"].ToString(), 8)
                     + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Stock"].ToString(), 8), 8);
                }
                else
                {
                    DR["Miscellaneous - plus (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Miscellaneous - plus (Quantity)"].ToString(), 8)
                     + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Stock"].ToString(), 8), 8);
                }

                //Счетоводен разрез
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == AcceptOperationsID)
                {
                    // This chain repeats the quantity chain's tests in the same order, so an
                    // entry's Amount always lands in the prime-cost column that matches the
                    // quantity column its Stock went to. A change to one chain must be mirrored in
                    // the other.
                    DR["Accept operations (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Accept operations (prime cost)"].ToString(), 8)
                    + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Amount"].ToString(), 8), 8);
                }
                else
                    if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == TransferOperationsID)
                {
                    DR["Transfer operations - in (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Transfer operations - in (prime cost)"].ToString(), 8)
                    + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Amount"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == SupplyOperationsID)
                {
                    DR["Supply operations (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Supply operations (prime cost)"].ToString(), 8)
                    + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Amount"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == WriteOffOperationsID)
                {
                    DR["Write off operations (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Write off operations (prime cost)"].ToString(), 8)
                    + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Amount"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == ReturnToSupplierOperationsID)
                {
                    DR["Return to supplier operations (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Return to supplier operations (prime cost)"].ToString(), 8)
                    + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Amount"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == ReturnFromCustomerOperationsID)
                {
                    DR["Return from customer operations (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Return from customer operations (prime cost)"].ToString(), 8)
                    + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Amount"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == ManufacturingsID)
                {
                    DR["Prodused in manufacturing (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Prodused in manufacturing (prime cost)"].ToString(), 8)
                    + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Amount"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == InventoryID)
                {
                    DR["Inventory - Excess (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Inventory - Excess (prime cost)"].ToString(), 8)
                    + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Amount"].ToString(), 8), 8);
                }
                else
                {
                    DR["Miscellaneous - plus (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Miscellaneous - plus (prime cost)"].ToString(), 8)
                    + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Amount"].ToString(), 8), 8);
                }
                DR["HasResult"] = true;
                // Moving past the row just used lets the next lookup find this item's next type
                // row or return -1.
                CurrenctIndex = CurrenctIndex + 1;
            }
            return;
        }

        /// <summary>
        /// Mirror of FillTurnPlus for outgoing rows: transfers go to transfers out, manufacturing
        /// to used, inventory to shortage, and unknown types to miscellaneous minus. The sums
        /// arrive negative and are flipped later by CorrectMinusValues. Accept, supply and both
        /// return types share their columns with FillTurnPlus, so those columns hold net values.
        /// </summary>
        private void FillTurnMinus(DataRow DR, ref int CurrenctIndex)
        {
            while (CurrenctIndex >= 0)
            {
                int FoundIndex = MyDORVOTRO_Tools.FindIDInDataTable(EntriesForTurnoverMinus, "OA_ItemsID", MyDORVOTRO_Tools.GetIntValue(DR["OA_ItemsID"].ToString()), ref CurrenctIndex);
                if (FoundIndex == -1) { return; }

                DataRow EntriesForTurnoverDR = EntriesForTurnoverMinus.Rows[FoundIndex];
                //Количества
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == AcceptOperationsID)
                {
                    DR["Accept operations (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Accept operations (Quantity)"].ToString(), 8)
                    + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Stock"].ToString(), 8), 8);
                }
                else
                    if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == TransferOperationsID)
                {
                    DR["Transfer operations - out (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Transfer operations - out (Quantity)"].ToString(), 8)
                     + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Stock"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == SupplyOperationsID)
                {
                    DR["Supply operations (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Supply operations (Quantity)"].ToString(), 8)
                     + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Stock"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == WriteOffOperationsID)
                {
                    DR["Write off operations (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Write off operations (Quantity)"].ToString(), 8)
                     + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Stock"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == ReturnToSupplierOperationsID)
                {
                    DR["Return to supplier operations (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Return to supplier operations (Quantity)"].ToString(), 8)
                     + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Stock"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == ReturnFromCustomerOperationsID)
                {
                    DR["Return from customer operations (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Return from customer operations (Quantity)"].ToString(), 8)
                     + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Stock"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == ManufacturingsID)
                {
                    DR["Used in manufacturing (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Used in manufacturing (Quantity)"].ToString(), 8)
                     + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Stock"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == InventoryID)
                {
                    DR["Inventory - Shortage (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Inventory - Shortage (Quantity)"].ToString(), 8)
                     + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Stock"].ToString(), 8), 8);
                }
                else
                {
                    DR["Miscellaneous - minus (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Miscellaneous - minus (Quantity)"].ToString(), 8)
                     + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Stock"].ToString(), 8), 8);
                }

                //Счетоводен разрез
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == AcceptOperationsID)
                {
                    // As in FillTurnPlus, this chain mirrors the quantity chain test for test.
                    DR["Accept operations (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Accept operations (prime cost)"].ToString(), 8)
                    + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Amount"].ToString(), 8), 8);
                }
                else
                    if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == TransferOperationsID)
                {
                    DR["Transfer operations - out (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Transfer operations - out (prime cost)"].ToString(), 8)
                    + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Amount"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == SupplyOperationsID)
                {
                    DR["Supply operations (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Supply operations (prime cost)"].ToString(), 8)
                    + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Amount"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == WriteOffOperationsID)
                {
                    DR["Write off operations (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Write off operations (prime cost)"].ToString(), 8)
                    + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Amount"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == ReturnToSupplierOperationsID)
                {
                    DR["Return to supplier operations (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Return to supplier operations (prime cost)"].ToString(), 8)
                    + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Amount"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == ReturnFromCustomerOperationsID)
                {
                    DR["Return from customer operations (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Return from customer operations (prime cost)"].ToString(), 8)
                    + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Amount"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == ManufacturingsID)
                {
                    DR["Used in manufacturing (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Used in manufacturing (prime cost)"].ToString(), 8)
                    + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Amount"].ToString(), 8), 8);
                }
                else
                if (MyDORVOTRO_Tools.GetIntValue(EntriesForTurnoverDR["OA_TransactionTypesID"].ToString()) == InventoryID)
                {
                    DR["Inventory - Shortage (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Inventory - Shortage (prime cost)"].ToString(), 8)
                    + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Amount"].ToString(), 8), 8);
                }
                else
                {
                    DR["Miscellaneous - minus (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Miscellaneous - minus (prime cost)"].ToString(), 8)
                    + MyDORVOTRO_Tools.GetDoubleValue(EntriesForTurnoverDR["Amount"].ToString(), 8), 8);
                }
                DR["HasResult"] = true;
                CurrenctIndex = CurrenctIndex + 1;
            }
            return;
        }

        /// <summary>
        /// Closing balance: one row per item covering everything before the period end, added to
        /// the balance columns and rounded to 8 decimals. Example: an opening of 10, incoming 5 and
        /// outgoing -3 within the period give a balance of 12, because this query covers all three.
        /// </summary>
        private void FillEnd(DataRow DR, ref int CurrenctIndex)
        {
            int FoundIndex = MyDORVOTRO_Tools.FindIDInDataTable(EntriesForEnd, "OA_ItemsID", MyDORVOTRO_Tools.GetIntValue(DR["OA_ItemsID"].ToString()), ref CurrenctIndex);
            if (FoundIndex == -1) { return; }

            //Количества
            DR["Balance (Quantity)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Balance (Quantity)"]
                .ToString(), 8)
             + MyDORVOTRO_Tools.GetDoubleValue(EntriesForEnd.Rows[FoundIndex]["Stock"].ToString(), 8),
             8);

            //Счетоводен разрез
            DR["Balance (prime cost)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Balance (prime cost)"].ToString(), 8)
                + MyDORVOTRO_Tools.GetDoubleValue(EntriesForEnd.Rows[FoundIndex]["Amount"].ToString(), 8),
                8);

            DR["HasResult"] = true;
        }

        /// <summary>
        /// Adds managerial amounts converted by each row's Rate, one row at a time, until the
        /// lookup returns -1. The amount columns get Amount times Rate, and the without-VAT columns
        /// get (Amount - VAT - Excise) times Rate. Example: Amount 120, VAT 20, Excise 0 and Rate 2
        /// add 240 and 200. The type tests are separate ifs rather than an else chain, and a row
        /// matching none of them adds nothing but still sets HasResult.
        /// </summary>
        private void Fillmanagerials(DataRow DR, ref int CurrenctIndex)
        {
            while (CurrenctIndex >= 0)
            {
                int FoundIndex = MyDORVOTRO_Tools.FindIDInDataTable(ManagerialEntries, "OA_ItemsID", MyDORVOTRO_Tools.GetIntValue(DR["OA_ItemsID"].ToString()), ref CurrenctIndex);
                if (FoundIndex == -1) { return; }

                //Управленски разрез
                DataRow ManagerialEntriesDR = ManagerialEntries.Rows[FoundIndex];
                if (MyDORVOTRO_Tools.GetIntValue(ManagerialEntriesDR["OA_TransactionTypesID"].ToString()) == AcceptOperationsID)
                {
                    DR["Accept operations (amount)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Accept operations (amount)"].ToString(), 8)
                        + MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Amount"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Rate"].ToString(), 8), 8);

                    DR["Accept operations (amount without VAT)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Accept operations (amount without VAT)"].ToString(), 8)
                     + MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Amount"].ToString(), 8) 
                     * MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Rate"].ToString(), 8)
                     - MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["VAT"].ToString(), 8) 
                     * MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Rate"].ToString(), 8)
                     - MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Excise"].ToString(), 8) 
                     * MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Rate"].ToString(), 8)
                     , 8);
                }
                if (MyDORVOTRO_Tools.GetIntValue(ManagerialEntriesDR["OA_TransactionTypesID"].ToString()) == SupplyOperationsID)
                {
                    DR["Supply operations (amount)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Supply operations (amount)"].ToString(), 8)
                        + MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Amount"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Rate"].ToString(), 8), 8);
                       
                    DR["Supply operations (amount without VAT)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Supply operations (amount without VAT)"].ToString(), 8)
                     + MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Amount"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Rate"].ToString(), 8)
                     - MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["VAT"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Rate"].ToString(), 8)
                     - MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Excise"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Rate"].ToString(), 8)
                     , 8);
                }
            if (MyDORVOTRO_Tools.GetIntValue(ManagerialEntriesDR["OA_TransactionTypesID"].ToString()) == ReturnToSupplierOperationsID)
                {
                    DR["Return to supplier operations (amount)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Return to supplier operations (amount)"].ToString(), 8)
                        + MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Amount"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Rate"].ToString(), 8), 8);

                    DR["Return to supplier operations (amount without VAT)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Return to supplier operations (amount without VAT)"].ToString(), 8)
                     + MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Amount"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Rate"].ToString(), 8)
                     - MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["VAT"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Rate"].ToString(), 8)
                     - MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Excise"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Rate"].ToString(), 8)
                     , 8);
                }
                if (MyDORVOTRO_Tools.GetIntValue(ManagerialEntriesDR["OA_TransactionTypesID"].ToString()) == ReturnFromCustomerOperationsID)
                {
                    DR["Return from customer operations (amount)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Return from customer operations (amount)"].ToString(), 8)
                        + MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Amount"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Rate"].ToString(), 8), 8);

                    DR["Return from customer operations (amount without VAT)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Return from customer operations (amount without VAT)"].ToString(), 8)
                     + MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Amount"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Rate"].ToString(), 8)
                     - MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["VAT"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Rate"].ToString(), 8)
                     - MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Excise"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Rate"].ToString(), 8)
                     , 8);
                }
                // Inventory rows feed two columns. Excess (amount) takes PrimeCost without
                // conversion, while Shortage (amount without VAT) takes the net converted amount,
                // as the other types do.
                if (MyDORVOTRO_Tools.GetIntValue(ManagerialEntriesDR["OA_TransactionTypesID"].ToString()) == InventoryID)
                {
                    DR["Inventory - Excess (amount)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Inventory - Excess (amount)"].ToString(), 8)
                        + MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["PrimeCost"].ToString(), 8), 8);

                    DR["Inventory - Shortage (amount without VAT)"] = System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR["Inventory - Shortage (amount without VAT)"].ToString(), 8)
                     + MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Amount"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Rate"].ToString(), 8)
                     - MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["VAT"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Rate"].ToString(), 8)
                     - MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Excise"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(ManagerialEntriesDR["Rate"].ToString(), 8)
                     , 8);
                }

                DR["HasResult"] = true;
                CurrenctIndex = CurrenctIndex + 1;
            }
            return;
        }
    }
}
