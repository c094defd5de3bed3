/*
 * Builds a per-item cost table for one transaction. For each invoice entry it shows the invoice
 * amount, the expenses booked against it, the quantity and amount written off, and the remaining
 * balance. ListFillData sets up four query slots, and ListRefresh runs them in one
 * ReadDataFromDatabase call. Slot 0 reads the transaction header, slot 1 its stock-carrying item
 * entries, slot 2 expense sums per related entry and slot 3 write-off sums per invoice entry. The
 * header row fills the read-only properties, and FillInvoice joins the other three results in
 * memory into rows of the caller's table.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Reflection;
using System.IO;
using GalmeBex;
using System.Data.SqlServerCe;
using System.Data.SqlClient;

namespace OA_BusinessObject
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class InvoiceItemsAndExpenses : IDisposable
    {
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private DataBase ActiveDatabase;
        /// <summary>
        /// Four query descriptors, of which only slot 0 carries paging. PageCount and RowCount read
        /// slot 0, so both need ListFillData to have run.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;

        // If IsExternalDBTransaction = false then It is Full DB Transacrion Management
        private bool IsExternalDBTransaction;

        /// <summary>
        /// Header values from the last successful refresh. Every successful read resets them, and a
        /// failed one leaves the old values.
        /// </summary>
        private int _OA_TransactionTypesID;
        private int _OA_CostCentreID;
        private string _DocumentNumber;
        private string _CostCentreName;
        private string _TransactionType;
        private DateTime _TransactionDate;
        private string _SellerCode;
        private string _Seller;
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        public string ViewName = "ViewOA_Entries";
        public string TableName = "OA_Entries";
        public string IDFieldName = "OA_EntriesID";
         // Dispose Section

        public void Dispose()
        {
            // Call the dispose method with a flag value to indicate that 
            // the dispose method is being called directly by code. 
            Dispose(true);
            // Take this object off the finalization queue and prevent 
            // finalization code on this object from executing twice.
            GC.SuppressFinalize(this);
        }

        // Applications should only call Dispose. This method has the flag value 
        // to clean up all system resources.

        protected virtual void Dispose(bool disposing)
        {
                
            // Only managed references are released here; a call with false does nothing.
            if (disposing)
            {
                // object section Start

                WorkingDataTableForList = null;
                this.MyORIS_Tools.Dispose();

                // object section End
            }
        }

        // Public Properties Read Only

        public int OA_CostCentreID
        {
            get { return this._OA_CostCentreID; }
        }
        public string CostCentreName
        {
            get { return this._CostCentreName; }
        }
        public DateTime TransactionDate
        {
            get { return this._TransactionDate; }
        }
        public string DocumentNumber
        {
            get { return this._DocumentNumber; }
        }
        public int OA_TransactionTypesID
        {
            get { return this._OA_TransactionTypesID; }
        }
        public string TransactionType
        {
            get { return this._TransactionType; }
        }
        public string SellerCode
        {
            get { return this._SellerCode; }
        }
        public string Seller
        {
            get { return this._Seller; }
        }

        // Public Properties Read Only (Sorting & Filtering Tools)

        public int PageCount
        {
            get 
            { 
                // Before ListFillData has run the array is null and this throws.
                if (MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].PageCount; 
                else
                    return 0;
            }
        }

        public int RowCount
        {
            get 
            { 
                if (MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].RowCount; 
                else
                    return 0;
            }
        }  

        /// <summary>
        /// Returns a new table filled for OA_TransactionsID. On failure the table has the 17
        /// columns but no rows.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int OA_TransactionsID, int SELECT_TOP_RecordsCount = 0, int PageNumber = 0)
        {
            DataTable ListDataTable = new DataTable();
            this.ListFillData(pActiveDataBase, ref ListDataTable, OA_TransactionsID, SELECT_TOP_RecordsCount, PageNumber);
            return (ListDataTable);
        }


        // List functions

        public bool ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, int OA_TransactionsID, int SELECT_TOP_RecordsCount = 0, int PageNumber = 0)
        {
            this.ActiveDatabase = pActiveDatabase;
            // Each call creates fresh four-slot arrays, one slot per query; only slot 0 gets the
            // paging settings.
            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[4];
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            WorkingDataTableForList = new DataTable[4]; 
            return ListRefresh(ref ListDataTable, OA_TransactionsID);
        }

        /// <summary>
        /// Rebuilds the list for a transaction and reloads the header properties. It returns true
        /// with an empty table when the transaction has no header row, and false after a failed
        /// read.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, int OA_TransactionsID)
        {
            // Runs first so that the caller's table has its columns and no rows, whatever happens
            // later in this method.
            ConstructInvoiceTable(ref ListDataTable);
            this.MySaveDataToDatabaseForList[0].SQL_SELECT_String = ConstrucesEntriesSELECTForTransaction();
            // Slot 0 keeps its SELECT and its filter apart, while slots 1 to 3 embed the
            // transaction ID in their SQL text.
            this.MySaveDataToDatabaseForList[0].WHERE_String = "WHERE [OA_TransactionsID] =" + OA_TransactionsID;
            this.MySaveDataToDatabaseForList[1].SQL_SELECT_String = ConstrucesEntriesSELECTForInvoice(OA_TransactionsID);
            this.MySaveDataToDatabaseForList[2].SQL_SELECT_String = ConstrucesEntriesSELECTForExpenses(OA_TransactionsID);
            this.MySaveDataToDatabaseForList[3].SQL_SELECT_String = ConstrucesEntriesSELECTForWriteOff(OA_TransactionsID);

            // All four queries go in one call; a false result means the read failed.
            if (!this.MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList
                        , this.ActiveDatabase.DBCeConnection, ref this.DBCeSqlCeDataAdapter, this.ActiveDatabase.oCeTrans
                            , this.ActiveDatabase.DBConnection, ref this.DBSqlDataAdapter, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout
                            , this.ActiveDatabase.MSSQLProductVersion))
            {
                this.ActiveDatabase.ErrorAdd(this.MyORIS_Tools.ErrorNumber, "Can not get data!", this.MyORIS_Tools.ErrorDescription, this.MyORIS_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);

                // Fallback read on slot 0 with a filter that matches nothing. Its result is
                // ignored, and the method returns false with the header fields unchanged.
                this.MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                this.MySaveDataToDatabaseForList[0].ORDERBY_String = ""; // Load has not ORDER BY
                this.MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList
                        , this.ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, this.ActiveDatabase.oCeTrans
                            , this.ActiveDatabase.DBConnection, ref this.DBSqlDataAdapter, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout
                            , this.ActiveDatabase.MSSQLProductVersion);                
                    return false;
            }
            // Defaults used when the header query returns no row; the date defaults to the current
            // time.
            this._CostCentreName = "";
            this._OA_CostCentreID = 0;
            this._OA_TransactionTypesID = 0;
            this._TransactionType = "";
            this._TransactionDate = DateTime.Now;
            this._DocumentNumber = "";
            this._SellerCode = "";
            this._Seller = "";
            // Without a header row the method returns true at the else branch, leaving the table
            // empty and FillInvoice not run.
            if (this.WorkingDataTableForList[0].Rows.Count != 0)
            {
                this._CostCentreName = this.MyORIS_Tools.GetStringValue(this.WorkingDataTableForList[0].Rows[0]["CostCentre"].ToString());
                this._OA_CostCentreID = this.MyORIS_Tools.GetIntValue(this.WorkingDataTableForList[0].Rows[0]["OA_CostCentreID"].ToString());
                this._OA_TransactionTypesID = this.MyORIS_Tools.GetIntValue(this.WorkingDataTableForList[0].Rows[0]["OA_TransactionTypesID"].ToString());
                this._TransactionType = this.MyORIS_Tools.GetStringValue(this.WorkingDataTableForList[0].Rows[0]["TransactionType"].ToString());
                // The stored value goes through its text form and DateTime.Parse, both under the
                // current culture, before GetDateTimeValue sees it.
                this._TransactionDate = this.MyORIS_Tools.GetDateTimeValue(DateTime.Parse(this.WorkingDataTableForList[0].Rows[0]["TransactionDate"].ToString()),true);
                this._DocumentNumber = this.MyORIS_Tools.GetStringValue(this.WorkingDataTableForList[0].Rows[0]["DocumentNumber"].ToString());
                this._SellerCode = this.MyORIS_Tools.GetStringValue(this.WorkingDataTableForList[0].Rows[0]["Seller code"].ToString());
                this._Seller = this.MyORIS_Tools.GetStringValue(this.WorkingDataTableForList[0].Rows[0]["Seller"].ToString());
            }
            else
                return true;
            // Slot 1 supplies the rows, and slots 2 and 3 supply values looked up for each entry.
            this.FillInvoice(ref ListDataTable, WorkingDataTableForList[1], WorkingDataTableForList[2], WorkingDataTableForList[3]);
            // Marks the rows just added as unchanged, so the table reports no pending changes to
            // the caller.
            ListDataTable.AcceptChanges();

            return true;
        }

        /// <summary>
        /// On a table without columns, the first call adds the 17 columns. Later calls only clear
        /// the rows, so a table reused across refreshes keeps its columns and any setup the caller
        /// made on them.
        /// </summary>
        private void ConstructInvoiceTable(ref DataTable ListDataTable)
        {
            if (ListDataTable.Columns.Count == 0)
            {
                ListDataTable.Columns.Add("Code", typeof(string));
                ListDataTable.Columns.Add("Item", typeof(string));
                ListDataTable.Columns.Add("Unit", typeof(string));
                ListDataTable.Columns.Add("Invoice amount", typeof(double));
                ListDataTable.Columns.Add("Invoice unit price", typeof(double));
                ListDataTable.Columns.Add("Expense", typeof(double));
                ListDataTable.Columns.Add("Actual amount", typeof(double));
                ListDataTable.Columns.Add("Actual unit price", typeof(double));
                ListDataTable.Columns.Add("Invoice quantity", typeof(double));
                ListDataTable.Columns.Add("WriteOff quantity", typeof(double));
                ListDataTable.Columns.Add("WriteOff amount", typeof(double));
                ListDataTable.Columns.Add("Balance (Quantity)", typeof(double));
                ListDataTable.Columns.Add("Balance (amount)", typeof(double));
                ListDataTable.Columns.Add("Balance (unit price)", typeof(double));
                ListDataTable.Columns.Add("OA_ItemsID", typeof(int));
                ListDataTable.Columns.Add("OA_EntriesID", typeof(int));
                ListDataTable.Columns.Add("OA_TransactionsID", typeof(int));
            }
            else
                ListDataTable.Clear();
        }

        /// <summary>
        /// Adds one row per invoice entry. Worked case: an invoice amount of 100 for quantity 4
        /// gives a unit price of 25. Expenses of 20 give an actual amount of 120 and an actual unit
        /// price of 30. A write-off of 1 unit worth 30 leaves a balance quantity of 3, a balance
        /// amount of 90 and a balance unit price of 30.
        /// </summary>
        private void FillInvoice(ref DataTable ListDataTable, DataTable InvoiceDatatable, DataTable ExpencesDatatable, DataTable WriteOffDatatable)
        {
            DataRow ListInvoiceRow;
            int Find;
            foreach (DataRow IDatarow in InvoiceDatatable.Rows)
            {
                ListInvoiceRow = ListDataTable.NewRow();


                ListInvoiceRow["Code"] = IDatarow["Code"];
                ListInvoiceRow["Item"] = IDatarow["Name"];
                ListInvoiceRow["Unit"] = IDatarow["Unit"];
                ListInvoiceRow["Invoice amount"] = IDatarow["Equivalent"];
                ListInvoiceRow["Invoice quantity"] = IDatarow["Stock"];
                // A zero quantity gives a unit price of 0 instead of a division by zero.
                if (this.MyORIS_Tools.GetDoubleValue(ListInvoiceRow["Invoice quantity"].ToString(),8) != 0)
                    ListInvoiceRow["Invoice unit price"] = this.MyORIS_Tools.GetDoubleValue(ListInvoiceRow["Invoice amount"].ToString(), 8) / this.MyORIS_Tools.GetDoubleValue(ListInvoiceRow["Invoice quantity"].ToString(), 8);
                else
                    ListInvoiceRow["Invoice unit price"] = 0;

                // FindInDataTable returns -1 when no row matches. The expense query groups by
                // RelatedOA_EntriesID, so each entry has at most one row there.
                Find = this.MyORIS_Tools.FindInDataTable(ExpencesDatatable, "RelatedOA_EntriesID", IDatarow["OA_EntriesID"].ToString(), 0, false);
                if (Find != -1)
                    ListInvoiceRow["Expense"] = this.MyORIS_Tools.GetDoubleValue(ExpencesDatatable.Rows[Find]["Equivalent"].ToString(), 8);
                else
                    ListInvoiceRow["Expense"] = 0;

                // Expenses count as part of the item's cost, so the actual amount is the invoice
                // amount plus expenses.
                ListInvoiceRow["Actual amount"] = this.MyORIS_Tools.GetDoubleValue(ListInvoiceRow["Expense"].ToString(), 8) + this.MyORIS_Tools.GetDoubleValue(ListInvoiceRow["Invoice amount"].ToString(), 8);
                if (this.MyORIS_Tools.GetDoubleValue(ListInvoiceRow["Invoice quantity"].ToString(), 8) != 0)
                    ListInvoiceRow["Actual unit price"] = this.MyORIS_Tools.GetDoubleValue(ListInvoiceRow["Actual amount"].ToString(), 8) / this.MyORIS_Tools.GetDoubleValue(ListInvoiceRow["Invoice quantity"].ToString(), 8);
                else
                    ListInvoiceRow["Actual unit price"] = 0;

                // The write-off query groups by InvoiceOA_EntriesID, so one lookup gets the total
                // quantity and amount written off for this entry.
                Find = this.MyORIS_Tools.FindInDataTable(WriteOffDatatable, "InvoiceOA_EntriesID", IDatarow["OA_EntriesID"].ToString(), 0, false);
                if (Find != -1)
                {
                    ListInvoiceRow["WriteOff quantity"] = this.MyORIS_Tools.GetDoubleValue(WriteOffDatatable.Rows[Find]["Stock"].ToString(),8);
                    ListInvoiceRow["WriteOff amount"] = this.MyORIS_Tools.GetDoubleValue(WriteOffDatatable.Rows[Find]["Equivalent"].ToString(), 8);
                }
                else
                {
                    ListInvoiceRow["WriteOff quantity"] = 0;
                    ListInvoiceRow["WriteOff amount"] = 0;
                }
                // Rounding to 8 decimal places removes floating-point residue, so a fully
                // written-off entry yields a balance of exactly 0.
                ListInvoiceRow["Balance (Quantity)"] = Math.Round(this.MyORIS_Tools.GetDoubleValue(ListInvoiceRow["Invoice quantity"].ToString(), 8) - this.MyORIS_Tools.GetDoubleValue(ListInvoiceRow["WriteOff quantity"].ToString(), 8),8);
                ListInvoiceRow["Balance (amount)"] = Math.Round(this.MyORIS_Tools.GetDoubleValue(ListInvoiceRow["Actual amount"].ToString(), 8) - this.MyORIS_Tools.GetDoubleValue(ListInvoiceRow["WriteOff amount"].ToString(), 8), 8);
                // With a zero balance quantity, the balance unit price is left unset, so the cell
                // holds DBNull rather than the 0 used in the other price columns.
                if (this.MyORIS_Tools.GetDoubleValue(ListInvoiceRow["Balance (Quantity)"].ToString(),8) != 0)
                    ListInvoiceRow["Balance (unit price)"] = Math.Round(this.MyORIS_Tools.GetDoubleValue(ListInvoiceRow["Balance (amount)"].ToString(),8) / this.MyORIS_Tools.GetDoubleValue(ListInvoiceRow["Balance (Quantity)"].ToString(),8),8);

                ListInvoiceRow["OA_ItemsID"] = IDatarow["OA_ItemsID"];
                ListInvoiceRow["OA_EntriesID"] = IDatarow["OA_EntriesID"];
                ListInvoiceRow["OA_TransactionsID"] = IDatarow["OA_TransactionsID"];
               
                ListDataTable.Rows.Add(ListInvoiceRow);
            }
        }


        /// <summary>
        /// Header query. The nested RIGHT JOINs keep every transaction row even when its cost
        /// centre, transaction type or seller is missing; those columns then come back null.
        /// </summary>
        private string ConstrucesEntriesSELECTForTransaction()
        {
                  string retVal = "SELECT [C].[OA_CostCentreID]," +
                                    "[C].[Name] AS [CostCentre]," +
                                    "[T].[TransactionDate]," +
                                    "[T].[DocumentNumber]," +
                                    "[T].[OA_TransactionTypesID]," +
                                    "[TT].[Name] AS [TransactionType]," +
                                    "[S].[Code] AS [Seller code]," +
                                    "[S].[Name] AS [Seller] " +
                                 "FROM [OA_DebitorCreditor] AS [S]  " + 
                                 "RIGHT JOIN ([OA_TransactionTypes] AS [TT] RIGHT JOIN ([OA_CostCentre] AS [C] RIGHT JOIN [OA_Transactions] AS [T]" +
                                        " ON [C].[OA_CostCentreID]=[T].[OA_CostCentreID])" +
                                        " ON [TT].[OA_TransactionTypesID]=[T].[OA_TransactionTypesID])" +
                                 "ON [S].[OA_DebitorCreditorID]=[T].[SellerID] ";


            return (retVal);
        }

        /// <summary>
        /// Item entries of the transaction: only entries with positive Stock whose account links to
        /// an item with a positive ID. An entry without an item gets a null item ID through the
        /// RIGHT JOINs and so fails the filter.
        /// </summary>
        private string ConstrucesEntriesSELECTForInvoice(int OA_TransactionsID)
        {
            string retVal = "SELECT [E].[OA_EntriesID],[E].[OA_TransactionsID],[E].[Equivalent],[E].[Stock],[I].[Code],[I].[Name],[I].[OA_ItemsID],[U].[Unit] " + 
                                " FROM [OA_StockUnits] AS [U] RIGHT JOIN ([OA_Items] AS [I] RIGHT JOIN ([OA_Accounts] AS [A] RIGHT JOIN [OA_Entries] AS [E]" +
                                 "ON [A].[OA_AccountsID]=[E].[OA_AccountsID])" +
                                 "ON [I].[OA_ItemsID]=[A].[OA_ItemsID])" +
                                 "ON [U].[OA_StockUnitsID]=[I].[OA_StockUnitsID]" +
                                 "WHERE [E].[Stock]>0 AND [I].[OA_ItemsID]>0 AND [E].[OA_TransactionsID] =" + OA_TransactionsID;
            return (retVal);
        }

        /// <summary>
        /// Sums Equivalent over all entries whose RelatedOA_EntriesID points at an entry of this
        /// transaction, one row per referenced entry. Entries with no expenses get no row.
        /// </summary>
        private string ConstrucesEntriesSELECTForExpenses(int OA_TransactionsID)
        {
            string retVal = "SELECT SUM([Equivalent]) AS [Equivalent],[RelatedOA_EntriesID] " +
                             " FROM [OA_Entries] WHERE [RelatedOA_EntriesID] IN (SELECT [OA_EntriesID] FROM [OA_Entries] WHERE [OA_TransactionsID]=" + OA_TransactionsID + ")" + 
                             " GROUP BY [RelatedOA_EntriesID] ORDER BY [RelatedOA_EntriesID] ";
            return (retVal);
        }

        /// <summary>
        /// Sums stock and equivalent from OA_FIFOLIFO per invoice entry of this transaction, one
        /// row per entry that has write-offs.
        /// </summary>
        private string ConstrucesEntriesSELECTForWriteOff(int OA_TransactionsID)
        {
            string retVal = "SELECT SUM([F].[Stock]) AS [Stock] ,SUM([F].[Equivalent]) AS [Equivalent],[InvoiceOA_EntriesID] " + 
                            " FROM [OA_FIFOLIFO] AS [F] WHERE [F].[InvoiceOA_EntriesID] IN (SELECT [OA_EntriesID] FROM [OA_Entries] WHERE [OA_TransactionsID]=" + OA_TransactionsID + ")" + 
                            " GROUP BY [InvoiceOA_EntriesID] ";
            return (retVal);
        }


    }
}
