/*
 * Builds a payment-analysis list of transactions and the payments linked to them, and records or
 * removes those links. ListFillData must run first, because it stores the database and creates the
 * query and result arrays that ListRefresh, AddUnions and the PageCount and RowCount properties
 * read. A refresh loads the main rows and their link rows, numbers the main rows, appends each
 * linked payment as a child row under its transaction, then drops fully settled rows and works out
 * how many days the others are overdue. GetDataTablePayments lists candidate payment entries on
 * their own, and SetLink and DeleteLink write to OA_TransactionLinks inside one database
 * transaction per call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Runtime.InteropServices;
using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM. Instances keep state between calls: the database last given to ListFillData
    /// and the query arrays are reused by later refreshes.
    /// </summary>
    [ComVisible(true)]
    public class PaymentAnalize : IDisposable
    {
        /// <summary>
        /// Row limit given to ListFillData and copied into the first list query, where it sits
        /// together with the page number.
        /// </summary>
        private int SELECT_TOP_RecordsCount;
        private TransactionLinks MyTransactionLinks = new TransactionLinks();
        /// <summary>
        /// Set only by ListFillData. ListRefresh, AddUnions and RemoveZeroRezultsAndSetDueDate all
        /// read it, so calling them before ListFillData has run fails.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Query pair for the main list: slot 0 holds the transaction rows and slot 1 their links.
        /// WorkingDataTableForList receives the results in the same slot order.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;

        /// <summary>
        /// Query pair for the linked payments read by AddUnions: slot 0 holds the linked
        /// transactions and slot 1 their own links.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForListChild;
        private DataTable[] WorkingDataTableForListChild;

        /// <summary>
        /// Query pair used by GetDataTablePayments: slot 0 holds the entries and slot 1 the link
        /// targets already taken by the fixed transaction types.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataPayments;
        private DataTable[] WorkingDataTableForPayments;
        
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        private Currency MyCurrency = new Currency();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private  OperationPeriod MyOperationPeriod = new OperationPeriod();

        /// <summary>
        /// Counterparty filter of the last payments query. GetDataTablePayments also sets it, so
        /// reading it afterwards returns the ID used there.
        /// </summary>
        private int _OA_DebitorCreditorIDForPayments;


        private DataTable DataTable_ = new DataTable();
        private Tools MyTools = new Tools();
        public string ViewName = "ViewPaymentAnalize";
        public string TableName = "OA_Transactions";
        public string IDFieldName = "OA_TransactionsID";
        /// <summary>
        /// Link rows from the last refresh. AddUnions replaces this table through its ref
        /// parameter, so after a refresh it holds the links of the linked payments and no longer
        /// the links of the main rows.
        /// </summary>
        private DataTable LinkIDs = new DataTable();
        /// <summary>
        /// SQL text of the view's declaration, loaded on each refresh. It is used as an inner
        /// SELECT so that extra WHERE clauses can be appended to it.
        /// </summary>
        private string ViewDescr = "";
        private string WhereStr = "";
        
        /// <summary>
        /// Will be called from user 
        /// </summary>
        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the 
        // runtime from inside the finalizer and you should not reference 
        // other objects. Only unmanaged resources can be disposed.
        protected virtual void Dispose(bool disposing)
        {
            // If this is a dispose call dispose all managed resources.
            if (disposing)
            {
                // Only references are released here. The helper objects below are disposed
                // explicitly because this instance created them.
                WorkingDataTableForList = null;
                WorkingDataTableForPayments = null;
                WorkingDataTableForListChild = null;

                DataTable_ = null;
                LinkIDs = null;

                MyDORVOTRO_Tools.Dispose();
                MyTransactionLinks.Dispose();

                MyCurrency.Dispose();
                MyOperationPeriod.Dispose();

                MyTools.Dispose();
            }
        }


        /// <summary>
        /// Get PageCount
        /// </summary>
        public int PageCount
        {
            get
            {
                // Paging figures come from slot 0 of the list query array, so these properties
                // only work after ListFillData has created that array. An empty array reports
                // zero.
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return (MySaveDataToDatabaseForList[0].PageCount);
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// Get RowCount
        /// </summary>
        public int RowCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return (MySaveDataToDatabaseForList[0].RowCount);
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Convenience wrapper: runs a full ListFillData into a new table and returns it. Its
        /// success flag is dropped, so on failure the caller gets whatever table the fallback read
        /// produced.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", int PageNumber = 0)
        {
            DataTable tempDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref tempDataTable, pDPCC.Structure, SELECT_TOP_RecordsCount, Filter_String, PageNumber);
            return tempDataTable;
        }

        public int OA_DebitorCreditorIDForPayments
        {
            set
            {
                _OA_DebitorCreditorIDForPayments = value;
            }
            get
            {
                return _OA_DebitorCreditorIDForPayments;
            }
        }

        public DataTable GetDataTablePayments(DataBase pActiveDataBase, int pOA_DebitorCreditorID, string pCashAndBankAccountsIDs, bool pShowAllPayments)
        {
            _OA_DebitorCreditorIDForPayments = pOA_DebitorCreditorID;

            DataTable tempDataTable = new DataTable();
            // The view declaration is fetched as text and wrapped as a subquery aliased
            // [ViewOA_Entries], so the WHERE clause below can use that alias.
            string tViewName = MyDORVOTRO_Tools.GetValue("ViewDeclaration", "OA_Views", " ViewName =N'ViewOA_Entries'", pActiveDataBase.DBCeConnection, pActiveDataBase.DBConnection, pActiveDataBase.CommandTimeout, pActiveDataBase.oCeTrans, pActiveDataBase.oTrans);
            MySaveDataPayments = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];

            WorkingDataTableForPayments = new DataTable[2];
            // Keeps entries where a cash or bank account is the correspondent account and the
            // counterparty matches, or where it is the main account and the correspondent
            // counterparty matches. An ID of 0 widens the match to any counterparty above 0. For
            // example, accounts "3, 7" and ID 5 give IN (3,7) AND ...=5. An empty account list
            // becomes IN (0).
            string tWHERE_String = "WHERE ([ViewOA_Entries].[CorrAccountID] IN (" + (pCashAndBankAccountsIDs.Trim() == "" ? "0" : ToIDList(pCashAndBankAccountsIDs)) + ")" + (pOA_DebitorCreditorID != 0 ? " AND  [ViewOA_Entries].[OA_DebitorCreditorID]=" + pOA_DebitorCreditorID.ToString() : "AND  [ViewOA_Entries].[OA_DebitorCreditorID]>0") + ") OR ([ViewOA_Entries].[OA_AccountsID] IN (" + (pCashAndBankAccountsIDs.Trim() == "" ? "0" : ToIDList(pCashAndBankAccountsIDs)) + ")" + (pOA_DebitorCreditorID != 0 ? " AND  [ViewOA_Entries].[Correspondent OA_DebitorCreditorID]=" + pOA_DebitorCreditorID.ToString() : "AND  [ViewOA_Entries].[Correspondent OA_DebitorCreditorID]>0") + ")";

            MySaveDataPayments[0].SQL_SELECT_String = "SELECT * FROM (" + tViewName + ") AS [ViewOA_Entries] " + tWHERE_String + " ORDER BY [OA_TransactionsID]";
            // Link targets whose owning transaction has one of four fixed type GUIDs. Both queries
            // order by transaction ID.
            MySaveDataPayments[1].SQL_SELECT_String = "SELECT [OA_TransactionsIDLink] FROM [OA_TransactionLinks] WHERE [OA_TransactionsID] IN (SELECT [OA_TransactionsID] FROM [OA_TransactionTypes] RIGHT JOIN [OA_Transactions] ON [OA_TransactionTypes].[OA_TransactionTypesID]=[OA_Transactions].[OA_TransactionTypesID] WHERE [OA_TransactionTypes].[GUID] IN ( N'DBE6D069-453E-4DB5-A010-D528DD66227D',N'D535E216-9A2E-4049-AF77-70B03859F948',N'BC1B5A6E-07AE-4933-A34C-9ED7F923C5B8',N'51FB3A8D-1B84-4668-B7F9-1F69D269E9B6')) ORDER BY [OA_TransactionsIDLink]";

            // On a failed read, the error is logged and the main query is re-run with WHERE_String
            // "1=2", so the caller still gets a table, normally with columns and no rows.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataPayments, WorkingDataTableForPayments, pActiveDataBase.DBCeConnection, ref DBCeSqlCeDataAdapter, pActiveDataBase.oCeTrans, pActiveDataBase.DBConnection, ref DBSqlDataAdapter, pActiveDataBase.oTrans, pActiveDataBase.CommandTimeout, pActiveDataBase.MSSQLProductVersion))
            {
                pActiveDataBase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                MySaveDataPayments[0].WHERE_String = "1=2";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataPayments, WorkingDataTableForPayments, pActiveDataBase.DBCeConnection, ref DBCeSqlCeDataAdapter, pActiveDataBase.oCeTrans, pActiveDataBase.DBConnection, ref DBSqlDataAdapter, pActiveDataBase.oTrans, pActiveDataBase.CommandTimeout, pActiveDataBase.MSSQLProductVersion);
                try
                {
                    tempDataTable = WorkingDataTableForPayments[0];
                }
                catch { }
                return tempDataTable;
            }
            tempDataTable = WorkingDataTableForPayments[0];
            // Extra column that is filled only when pShowAllPayments is true. Otherwise matching
            // rows are removed instead.
            tempDataTable.Columns.Add("AlreadyUsed", typeof(bool));


            // Carried between FindIDInDataTable calls by ref as a position hint. Both tables are
            // sorted by transaction ID, so each search can continue from the last hit.
            int LastFoundID = 0;
            for (int i = 0; i < tempDataTable.Rows.Count; i++)
            {
                int RowNum = MyDORVOTRO_Tools.FindIDInDataTable(WorkingDataTableForPayments[1], "OA_TransactionsIDLink", MyDORVOTRO_Tools.GetIntValue (tempDataTable.Rows[i]["OA_TransactionsID"].ToString()), ref LastFoundID);
                if (RowNum != -1)
                {
                    if (!pShowAllPayments)
                    {
                        // Delete only marks a loaded row. It stays in Rows until AcceptChanges
                        // below, so the index loop does not skip rows.
                        tempDataTable.Rows[i].Delete();
                    }
                    else
                    {
                        tempDataTable.Rows[i]["AlreadyUsed"] = true;
                    }
                }
            }
            tempDataTable.AcceptChanges();

            return tempDataTable;
        }
        /// <summary>
        /// Fill Data Table  - used only once, while form is beeing created. THIS READS DATA FROM DATABASE. Other refreshing is done via ListRefresh() -> to improve performance.
        /// </summary>
        /// <param name="pActiveDataBase"></param>
        /// <param name="ListDataTable"></param>
        /// <param name="pDPCCstruct"></param>
        /// <param name="pSELECT_TOP_RecordsCount"></param>
        /// <param name="Filter_String"></param>
        /// <param name="PageNumber"></param>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, DPCCstruct pDPCCstruct, int pSELECT_TOP_RecordsCount = 0, string Filter_String = "", int PageNumber = 0)
        {
            // Stores everything ListRefresh depends on. Calling ListRefresh without this step
            // first leaves ActiveDatabase and the arrays null.
            ActiveDatabase = pActiveDataBase;
            SELECT_TOP_RecordsCount = pSELECT_TOP_RecordsCount;

            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            
            // Fresh result arrays on every fill, sized to match the two query slots.
            WorkingDataTableForList = new DataTable[2];

            MySaveDataToDatabaseForListChild = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTableForListChild = new DataTable[2];

            return ListRefresh(ref ListDataTable, Filter_String, pDPCCstruct);
        }

        /// <summary>
        /// This is usual refresh (after Filter settings have been changed, etc)
        /// </summary>
        /// <param name="ListDataTable"></param>
        /// <param name="Filter_String"></param>
        /// <param name="pDPCCstruct"></param>
        /// <returns></returns>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, DPCCstruct pDPCCstruct)
        {
            //Make sure that all needed structures are not null
            MyDORVOTRO_Tools.InitDPCCstruct(ref pDPCCstruct, true, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // Loads the view declaration again on every refresh. The date and filter clause is
            // built before the permission step below modifies it.
            ViewDescr = MyDORVOTRO_Tools.GetViewDescription(ViewName, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            WhereStr = ConstrucesEntriesSELECT(pDPCCstruct, Filter_String);
            // The inner query keeps only rows whose counterparty ID on [OA_Accounts1] is above 0
            // and whose transaction type has one of four fixed GUIDs. The result is aliased with
            // ViewName, so the later WHERE clause refers to [ViewPaymentAnalize].
            MySaveDataToDatabaseForList[0].SQL_SELECT_String = "SELECT * FROM (" + ViewDescr + " WHERE [OA_Accounts1].[OA_DebitorCreditorID]>0 AND [OA_TransactionTypes1].[GUID] IN ( N'DBE6D069-453E-4DB5-A010-D528DD66227D',N'D535E216-9A2E-4049-AF77-70B03859F948',N'BC1B5A6E-07AE-4933-A34C-9ED7F923C5B8',N'51FB3A8D-1B84-4668-B7F9-1F69D269E9B6')) AS " + ViewName;

            //Add WHERE string
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                // Without read permission the query gets an always-false condition and no date
                // filter or ordering, so the result is empty.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // The permission step receives the date and filter clause and returns the clause
                // actually appended, so the same restricted WhereStr is reused in the link query
                // below.
                WhereStr = ActiveDatabase.GetViewPermission(ViewName, WhereStr);
                MySaveDataToDatabaseForList[0].SQL_SELECT_String = MySaveDataToDatabaseForList[0].SQL_SELECT_String + " " + WhereStr + " ORDER BY [OA_TransactionsID]";
            }

            // Reads the links of every transaction in the view that matches WhereStr, with
            // PaidAmount included. This query is not limited to the four transaction types.
            MySaveDataToDatabaseForList[1].SQL_SELECT_String = "SELECT [OA_TransactionsID],[OA_TransactionsIDLink],[PaidAmount] FROM [OA_TransactionLinks] WHERE [OA_TransactionsID] IN (SELECT [OA_TransactionsID] FROM (" + ViewDescr + ") AS [ViewPaymentAnalize] " + WhereStr + ")";


            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription ,MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                // Fallback read with an always-false condition, so the caller gets an empty table
                // with the right shape and the method returns false.
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { }
                return (false);
            }
            ListDataTable = WorkingDataTableForList[0];
            
            LinkIDs = WorkingDataTableForList[1];

            // IDs start at 1 and are shared by both steps below. Rows appended by AddUnions
            // therefore continue numbering after the last main row.
            int MaxID = 1;
            fillIDsAndCorrectAmount(ref ListDataTable, ref MaxID);
            AddUnions(ref ListDataTable,ref LinkIDs, ref MaxID);


            // Runs last because it needs the ParentID links and the "Amount to be paid" values
            // that AddUnions sets.
            RemoveZeroRezultsAndSetDueDate(ref ListDataTable, pDPCCstruct.ShowZeroResults);


            return (true);
        }

        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        private string ConstrucesEntriesSELECT(DPCCstruct pDPCCstruct, string Filter_String)
        {
            string Result = "";

                // Start date is inclusive and end date exclusive. The date literal format depends
                // on whether the database is the compact edition.
                Result = " WHERE [ViewPaymentAnalize].[Transaction date]>=" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition) + " AND [ViewPaymentAnalize].[Transaction date]<" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition);

            if (Filter_String.Trim() != "")
            {
                // A filter that starts with "WHERE " in any letter case has those six characters
                // removed. For example, "where x=1" becomes " AND x=1", because the date clause
                // already supplies the WHERE.
                if (Filter_String.ToUpper().StartsWith("WHERE "))
                {
                    Result = Result + " AND " + Filter_String.Substring(6);
                }
                else
                {
                    Result = Result + " AND " + Filter_String;
                }
            }

            return Result;
        }

        private void fillIDsAndCorrectAmount(ref DataTable ListDataTable, ref int MaxID)
        {

            int LastOA_TransIDFound = 0;

            // Rows arrive sorted by OA_TransactionsID, so repeats of a transaction sit next to
            // each other and a single last-seen ID is enough to detect them.
            for (int i = 0; i < ListDataTable.Rows.Count; i++)
            {
                DataRow tRow = ListDataTable.Rows[i];
                if (MyDORVOTRO_Tools.GetIntValue(tRow["OA_TransactionsID"].ToString()) == LastOA_TransIDFound)
                {

                    try
                    {
                        // A repeat row is deleted unless its SequenceNumber is 1. A kept repeat,
                        // or one whose SequenceNumber cannot be read, still skips the ID
                        // assignment below.
                        if (MyDORVOTRO_Tools.GetIntValue(tRow["SequenceNumber"].ToString()) != 1)
                        {
                            tRow.Delete();
                            continue;
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    continue;
                }
                LastOA_TransIDFound = MyDORVOTRO_Tools.GetIntValue(tRow["OA_TransactionsID"].ToString());

                // Only the first row of each transaction gets the next ID. That ID later becomes
                // the ParentID of its linked payment rows.
                tRow["ID"] = MaxID; MaxID++;
                  
            }
                // Commits the deletions so that the later Select calls and the row loops only see
                // the rows that remain.
                ListDataTable.AcceptChanges();
        }

        private bool AddUnions(ref DataTable ListDataTable, ref DataTable LinkDT, ref int MaxID)
        {
            // With no links there are no payment rows to append, and the list keeps only the
            // numbered main rows.
            if (LinkDT.Rows.Count == 0) 
            {
                return false;
            }

            string LinkString="";
            foreach (DataRow tRow in LinkDT.Rows)
            {
                // Builds a comma list of link target IDs. For example, targets 40 and 42 give
                // "40,42".
                LinkString = LinkString + (LinkString == "" ? "" : ",") + MyDORVOTRO_Tools.GetIntValue(tRow["OA_TransactionsIDLink"].ToString());
            }

            // Linked transactions are read with only the counterparty filter, without the type
            // GUID or date limits of the main list.
            MySaveDataToDatabaseForListChild[0].SQL_SELECT_String = "SELECT * FROM (" + ViewDescr + " WHERE [OA_Accounts1].[OA_DebitorCreditorID]>0 ) AS [ViewPaymentAnalize] WHERE [ViewPaymentAnalize].[OA_TransactionsID] IN (" + LinkString + ")";

            MySaveDataToDatabaseForListChild[1].SQL_SELECT_String = "SELECT [OA_TransactionsID],[OA_TransactionsIDLink] FROM [OA_TransactionLinks] WHERE [OA_TransactionsID] IN (SELECT [OA_TransactionsID] FROM (" + ViewDescr + ") AS [ViewPaymentAnalize] WHERE [ViewPaymentAnalize].[OA_TransactionsID] IN (" + LinkString + "))";



            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForListChild, WorkingDataTableForListChild, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                return false;
            }

            DataTable LinkParentDT = WorkingDataTableForListChild[0];
            foreach (DataRow tDataRow in LinkDT.Rows)
            {
                // For each link, finds the linked transaction (named ParentRow) and every list row
                // of the owning transaction.
                int tTransIndex = MyDORVOTRO_Tools.FindInDataTable(LinkParentDT, "OA_TransactionsID", tDataRow["OA_TransactionsIDLink"].ToString(),0,false);
                if (tTransIndex != -1)
                {
                    DataRow ParentRow = LinkParentDT.Rows[tTransIndex];
                    string TransactionsIDLink = tDataRow["OA_TransactionsIDLink"].ToString();
                    DataRow[] ChildRows = ListDataTable.Select("[OA_TransactionsID]=" + tDataRow["OA_TransactionsID"].ToString());
                    for (int j = 0; j < ChildRows.Length; j++)
                    {
                        int ChildID = MyDORVOTRO_Tools.GetIntValue(ChildRows[j]["ID"].ToString());
                        int ChildLevel = MyDORVOTRO_Tools.GetIntValue(ChildRows[j]["Level"].ToString());
                        // Only top-level rows (Level 0) get a child. The payment row gets Level 1,
                        // its own new ID and ParentID equal to the owner's ID.
                        if (ChildLevel == 0)
                        {
                            ParentRow["ID"] = MaxID; MaxID++;
                            ParentRow["Level"] = ++ChildLevel;
                            ParentRow["ParentID"] = ChildID;
                            // A stored PaidAmount on the link wins. Otherwise the payment is
                            // converted into the owner's currency: the same currency uses Amount,
                            // the first register currency uses Equivalent, the second uses
                            // Equivalent2, and any other currency uses Amount multiplied by the
                            // cross rate on the payment's date. For example, 50 at a rate of 1.2
                            // gives 60.00.
                            if(System.DBNull.Value.Equals(tDataRow["PaidAmount"]))
                            {
                                if (ChildRows[j]["OA_CurrenciesID"].ToString() == ParentRow["OA_CurrenciesID"].ToString())
                                {
                                    ParentRow["Paid amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue (ParentRow["Amount"].ToString()),2);
                                }
                                else if (ChildRows[j]["OA_CurrenciesID"].ToString() == ActiveDatabase.RegisterCurrenciesID.ToString())
                                {
                                    ParentRow["Paid amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(ParentRow["Equivalent"].ToString()), 2);
                                }
                                else if (ChildRows[j]["OA_CurrenciesID"].ToString() == ActiveDatabase.RegisterCurrenciesID2.ToString())
                                {
                                    ParentRow["Paid amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(ParentRow["Equivalent2"].ToString()),2);
                                }
                                else
                                {
                                    DateTime tTransDate =MyDORVOTRO_Tools.GetDateTimeValue ( DateTime.Parse(ParentRow["Transaction date"].ToString()),true);
                                    Double tCrossRate = MyCurrency.GetCrossRate(tTransDate, ParentRow["Currency"].ToString(), ChildRows[j]["Currency"].ToString(), ActiveDatabase, null , null);
                                    ParentRow["Paid amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(ParentRow["Amount"].ToString())* tCrossRate,2);
                                }
                            }
                            else
                            {
                                ParentRow["Paid amount"] = tDataRow["PaidAmount"];
                            }
                            ParentRow["Amount to be paid"] = 0;
                            // ImportRow copies the row at this moment. ParentRow is reused for
                            // every matching owner, and each copy keeps the ID it had when
                            // imported.
                            ListDataTable.ImportRow(ParentRow);
                            // Adds the payment to the owner's running paid total, then recomputes
                            // the remaining balance as Amount plus Paid amount. For example,
                            // Amount 100 and payments totalling -40 leave 60.
                            ChildRows[j]["Paid amount"] = MyDORVOTRO_Tools.GetDoubleValue(ChildRows[j]["Paid amount"].ToString()) + MyDORVOTRO_Tools.GetDoubleValue(ParentRow["Paid amount"].ToString());
                            ChildRows[j]["Amount to be paid"] = MyDORVOTRO_Tools.GetDoubleValue(ChildRows[j]["Amount"].ToString()) + MyDORVOTRO_Tools.GetDoubleValue(ChildRows[j]["Paid amount"].ToString());
                        }
                    }
                }
            }

            // Hands the links of the linked payments back through the ref parameter, which
            // replaces the caller's LinkIDs.
            LinkDT = WorkingDataTableForListChild[1];

            return true;
        }
        
        private void RemoveZeroRezultsAndSetDueDate(ref DataTable ListDataTable, bool ShowZeroResults)
        {
            // Overdue days are measured against the server's clock, not the local one.
            DateTime ServerDate = MyTools.GetServerDateTime(ActiveDatabase);
            foreach (DataRow tRow in ListDataTable.Rows)
            {

                // Rows deleted earlier in this same loop, such as children of a settled row, stay
                // in Rows until AcceptChanges, so they have to be skipped.
                if (tRow.RowState != DataRowState.Deleted)
                {
                    // A top-level row with a zero balance is removed together with all rows whose
                    // ParentID is its ID, unless zero results are requested.
                    if (!ShowZeroResults && MyDORVOTRO_Tools.GetIntValue(tRow["ParentID"].ToString()) == 0 && MyDORVOTRO_Tools.GetDoubleValue(tRow["Amount to be paid"].ToString()) == 0)
                    {
                        //Delete also all linked totals
                        DataRow[] SelectedRows = ListDataTable.Select("[ParentID]=" + tRow["ID"].ToString());
                        foreach (DataRow SelectedRow in SelectedRows)
                        {
                            SelectedRow.Delete();
                        }
                        tRow.Delete();
                    }
                    else
                    {
                        if (MyDORVOTRO_Tools.GetIntValue(tRow["ParentID"].ToString()) == 0 && MyDORVOTRO_Tools.GetDoubleValue(tRow["Amount to be paid"].ToString())!=0 && !System.DBNull.Value.Equals(tRow["Due date"]))
                        {
                            // Whole days between the due date and the server date. A due date nine
                            // days before the server date gives 9, and due dates that are today or
                            // later leave the column untouched.
                            double TotalDays = (ServerDate.Date - DateTime.Parse(tRow["Due date"].ToString()).Date).TotalDays;
                            if (TotalDays > 0)
                            {
                                tRow["Days overdue"] = TotalDays;
                            }
                        }
                    }
                }
            }
            ListDataTable.AcceptChanges();
        }

        public void SetLink(string pPaymentsIDs, int TransactionsID, DataBase pActiveDataBase)
        {
            // The link is refused if the owning transaction lies outside the current operation
            // period. CheckOperperiod has already logged the reason.
            if (!CheckOperperiod(TransactionsID.ToString(), pActiveDataBase))
            {
                return;
            }

            // pPaymentsIDs is a comma list of payment transaction IDs, and each one is normalised
            // through ToIDList before it goes into the SQL.
            string[] aaa = pPaymentsIDs.Split(',');

            MyDORVOTRO_Tools.DB_BeginTransaction(pActiveDataBase.isDBCompactEdition, pActiveDataBase.DBCeConnection, pActiveDataBase.DBConnection, ref pActiveDataBase.oCeTrans, ref pActiveDataBase.oTrans, pActiveDataBase.CommandTimeout);


            for (int i=0;i< aaa.Length ; i++)
            {
                // Looks for an existing link first, so repeated IDs or links that already exist
                // are not inserted twice.
                string OAID = MyDORVOTRO_Tools.GetValue("[OA_TransactionLinksID]", "[OA_TransactionLinks]", "[OA_TransactionsID]=" + TransactionsID.ToString() + " AND [OA_TransactionsIDLink]=" + ToIDList(aaa[i]), pActiveDataBase.DBCeConnection, pActiveDataBase.DBConnection, pActiveDataBase.ConnectionTimeout, pActiveDataBase.oCeTrans, pActiveDataBase.oTrans);
                if (OAID == "")
                {
                    MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_TransactionLinks] (OA_TransactionsID,OA_TransactionsIDLink) VALUES(" + TransactionsID.ToString() + "," + ToIDList(aaa[i]) +") " , pActiveDataBase.DBCeConnection, pActiveDataBase.DBConnection, pActiveDataBase.ConnectionTimeout, false, pActiveDataBase.oCeTrans, pActiveDataBase.oTrans);
                    // The first failed insert logs the error and rolls back every link added in
                    // this call, so a batch is saved either whole or not at all.
                    if (MyDORVOTRO_Tools.ErrorNumber != 0)
                    {
                        pActiveDataBase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "DeleteLink", "JaldaDor");
                        MyDORVOTRO_Tools.DB_RollbackTransaction(pActiveDataBase.isDBCompactEdition, ref pActiveDataBase.oCeTrans, ref pActiveDataBase.oTrans);
                        return;
                    }
                }
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(pActiveDataBase.isDBCompactEdition, ref pActiveDataBase.oCeTrans, ref pActiveDataBase.oTrans);
        }

        public bool CheckOperperiod(string TransactionsIDs, DataBase pActiveDataBase)
        {
            // Loads the current operation period. The query keeps transactions dated before
            // DateFrom or on or after DateTo, so a non-empty result means some transaction is out
            // of range.
            MyOperationPeriod.Get(pActiveDataBase);

            DataTable tDataTable=new DataTable();

            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_TransactionsID],[TransactionDate],[DocumentNumber] FROM [OA_Transactions] WHERE [OA_TransactionsID] IN (" + ToIDList(TransactionsIDs) + ")  AND ([TransactionDate]<" + MyDORVOTRO_Tools.SQLDate(MyOperationPeriod.DateFrom) + " OR [TransactionDate]>=" + MyDORVOTRO_Tools.SQLDate(MyOperationPeriod.DateTo) + ")", tDataTable, pActiveDataBase.DBCeConnection, pActiveDataBase.DBConnection, pActiveDataBase.CommandTimeout, pActiveDataBase.oCeTrans, pActiveDataBase.oTrans);

            if (tDataTable.Rows.Count != 0)
            {
                foreach (DataRow tDataRow in tDataTable.Rows)
                {
                    // Logs one error for each out-of-range transaction, with its ID, date and
                    // document number, so the caller sees every one before the action is refused.
                    pActiveDataBase.ErrorAdd(51071, "", "OA_TransactionsID[" + tDataRow["OA_TransactionsID"].ToString() + "] <T>Document date</T>[" + MyDORVOTRO_Tools.GetDateTimeValue(DateTime.Parse(tDataRow["TransactionDate"].ToString()), true).ToString("dd.MM.yyyy") + "]  <T>Document number</T>[" + tDataRow["DocumentNumber"].ToString() + "] ", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckOperperiod", "JaldaDor");
                }
                return false;

            }
            return true;
        }
        public void DeleteLink(string[] OperIDAndPaymentsIDs, DataBase pActiveDataBase)
        {
            string PaymentsIDs="";

            // Each entry is "operationID,paymentID", and entries whose operation part is "0" are
            // skipped. For example, {"12,40","0,41","13,42"} collects ",40,42", which becomes
            // "40,42" after the leading comma is removed.
            for (int i = 0; i < OperIDAndPaymentsIDs.Length; i++)
            {
                string[] aaa = OperIDAndPaymentsIDs[i].Split(',');
                if (aaa.Length == 0 || aaa[0] == "0")
                {
                    continue;
                }
                else
                {
                    PaymentsIDs = PaymentsIDs + "," + aaa[1];
                }
            }

            if (PaymentsIDs.Length == 0) return;

            PaymentsIDs = PaymentsIDs.Substring(1);

            // The period check is done on the payment side of the links. When nothing is blocked,
            // all deletes run in one transaction.
            if (!CheckOperperiod(PaymentsIDs, pActiveDataBase))
            {
                return;
            }


            MyDORVOTRO_Tools.DB_BeginTransaction(pActiveDataBase.isDBCompactEdition, pActiveDataBase.DBCeConnection, pActiveDataBase.DBConnection, ref pActiveDataBase.oCeTrans, ref pActiveDataBase.oTrans, pActiveDataBase.CommandTimeout);
 

            for (int i=0;i< OperIDAndPaymentsIDs.Length ; i++) 
            {
                string[] aaa = OperIDAndPaymentsIDs[i].Split(',');
                if (aaa.Length == 0 || aaa[0] == "0")
                {
                    continue;
                }
                // Removes only the exact operation and payment pair. Both parts are normalised
                // through ToIDList.
                MyDORVOTRO_Tools.RunSQLCommand("DELETE [OA_TransactionLinks] WHERE [OA_TransactionsID]=" + ToIDList(aaa[0]) + " AND [OA_TransactionsIDLink]=" + ToIDList(aaa[1]), pActiveDataBase.DBCeConnection, pActiveDataBase.DBConnection, pActiveDataBase.ConnectionTimeout, false, pActiveDataBase.oCeTrans, pActiveDataBase.oTrans);
                // The first failed delete rolls back the whole batch and returns without
                // committing.
                if (MyDORVOTRO_Tools.ErrorNumber != 0)
                {
                    pActiveDataBase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "DeleteLink", "JaldaDor");
                    MyDORVOTRO_Tools.DB_RollbackTransaction(pActiveDataBase.isDBCompactEdition, ref pActiveDataBase.oCeTrans, ref pActiveDataBase.oTrans);
                    return ;
                }
                    
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(pActiveDataBase.isDBCompactEdition, ref pActiveDataBase.oCeTrans, ref pActiveDataBase.oTrans);
        
        
        }

        private string ToIDList(string IDs)
        {
            // Trims each comma-separated piece and passes it through GetIntValue, so the SQL
            // receives only what that conversion returns. For example, " 3, 7" becomes "3,7".
            string[] tIDs = (IDs ?? "").Split(',');
            for (int i = 0; i < tIDs.Length; i++)
            {
                tIDs[i] = MyDORVOTRO_Tools.GetIntValue(tIDs[i].Trim()).ToString();
            }
            return string.Join(",", tIDs);
        }
    }
}
