/*
 * Builds a detailed statement for one fixed-asset item by joining two account statements: the
 * item's own asset account and its total-wear account. ListFillData stores the database and list
 * settings, then calls ListRefresh. ListRefresh turns the item into two account codes, fills one
 * statement table per code through AccountStatementDetailed, and passes both tables to
 * MergeTables. MergeTables adds the two opening rows together, pools the entry rows, sorts them,
 * recomputes running balances and appends a new closing row. ListRefresh reads its connections
 * from ActiveDatabase, which ListFillData sets; if ListRefresh is called alone, it uses the
 * field's initial DataBase instance.
 */
using System;
using System.Data;
using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM. Dispose frees the helper objects created here, but not the database passed
    /// into ListFillData, which stays with the caller.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class FixedAssetsStatementDetailed : IDisposable
    {
        //public fields
        public string ViewName = "ViewOA_Entries", TableName = "OA_Entries", IDFieldName = "OA_EntriesID";
        public int AccountType = 0;

        //private fields
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private DataBase ActiveDatabase = new DataBase();
        private Balances MyBalances = new Balances();
        /// <summary>
        /// One-element list-mode settings and working tables, rebuilt on every ListFillData call.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        private bool IsExternalDBTransaction = false;
        /// <summary>
        /// Copied unchanged into the list settings by ListFillData.
        /// </summary>
        private int SELECT_TOP_RecordsCount = 0;

        public void Dispose()
        {
            // dispose of all managed and unmanaged resources
            Dispose(true);

            // tell GC that we have done the cleanup and there is no need 
            // for finalization
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Work is done only when disposing is true. This class declares no finalizer, so the false
        /// branch does nothing here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            //The disposing parameter is set to true if the Dispose method is called and false if the destructor is invoking the method        
            if (disposing)
            {
                WorkingDataTableForList = null;

                MyDORVOTRO_Tools.Dispose();
                MyBalances.Dispose();
            }
        }

        /// <summary>
        /// The success flag from ListFillData is dropped. On failure ListRefresh leaves the
        /// reference untouched, so the caller gets the empty table created here, which looks the
        /// same as a statement with no rows.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, int ItemID)
        {
            DataTable MyDataTable = new DataTable();

            ListFillData(pActiveDataBase, ref MyDataTable, pDPCC.Structure, ItemID);
            return MyDataTable;
        }

        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, DPCCstruct pDPCCstruct, int ItemID)
        {
            // Kept for ListRefresh, which takes every connection, transaction and timeout from
            // this object.
            ActiveDatabase = pActiveDataBase;

            //SaveDataToDatabase used in list mode
            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            // Both arrays hold one entry because this list reads from one view only.
            WorkingDataTableForList = new DataTable[1];
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].ORDERBY_String = "";
            MySaveDataToDatabaseForList[0].WHERE_String = "";
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;

            return ListRefresh(ref ListDataTable, pDPCCstruct, ItemID);
        }


        public bool ListRefresh(ref DataTable ListDataTable, DPCCstruct pDPCCstruct, int ItemID)
        {
            // Prepares the structure with the license type, both connection and transaction pairs,
            // and the command timeout held by ActiveDatabase.
            MyDORVOTRO_Tools.InitDPCCstruct(ref pDPCCstruct, true, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            DataTable WorkingDataTable = new DataTable();
            int ItemAccountID = 0;
            int ItemTotalWearAccountID = 0;
            string ItemAccount = ""; string ItemTotalWearAccount = "";

            // With ItemID 0 no lookup runs, so both account codes stay empty strings and both
            // statements are filled with them.
            if (ItemID != 0)
            {
                // Reads the item's two configured parent accounts. A failed query ends the refresh
                // with false before any statement is built.
                if (!MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT OA_AccountsID, TotalWearOA_AccountsID FROM OA_Items WHERE OA_ItemsID = " + ItemID, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans))
                    return false;



                Account MyAccount = new Account();
                // For each parent, finds the account of category Item linked to this ItemID. The
                // two boolean flags are passed through as they stand.
                ItemAccountID = MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(WorkingDataTable.Rows[0]["OA_AccountsID"].ToString()), AccountCategoryENUM.Item, ItemID, ActiveDatabase, false, false);
                ItemTotalWearAccountID = MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(WorkingDataTable.Rows[0]["TotalWearOA_AccountsID"].ToString()), AccountCategoryENUM.Item, ItemID, ActiveDatabase, false, false);
                MyAccount.Dispose();
                MyAccount = null;

                // Turns the resolved IDs into account codes, because
                // AccountStatementDetailed.ListFillData takes a code string rather than an ID.
                ItemAccount = MyDORVOTRO_Tools.GetValue("SELECT Account FROM OA_Accounts WHERE OA_AccountsID = " + ItemAccountID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                ItemTotalWearAccount = MyDORVOTRO_Tools.GetValue("SELECT Account FROM OA_Accounts WHERE OA_AccountsID = " + ItemTotalWearAccountID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }

            DataTable Table1 = new DataTable();
            DataTable Table2 = new DataTable();
            AccountStatementDetailed MyAccountStatementDetailed = new AccountStatementDetailed();
            // Each failure path releases the working objects and returns false, leaving the
            // caller's ListDataTable unchanged.
            if(!MyAccountStatementDetailed.ListFillData(ActiveDatabase, ref Table1, pDPCCstruct, ItemAccount, 0, false, 0, 0))
            {
                WorkingDataTable.Dispose(); WorkingDataTable = null;
                MyAccountStatementDetailed.Dispose(); MyAccountStatementDetailed = null;
                Table1 = null; Table2 = null;
                return false;
            }
            if (!MyAccountStatementDetailed.ListFillData(ActiveDatabase, ref Table2, pDPCCstruct, ItemTotalWearAccount, 0, false, 0, 0))
            {
                WorkingDataTable.Dispose(); WorkingDataTable = null;
                MyAccountStatementDetailed.Dispose(); MyAccountStatementDetailed = null;
                Table1 = null; Table2 = null;
                return false;
            }

            // The result can be one of the two input tables itself when the other one has no rows.
            ListDataTable = MergeTables(Table1, Table2);

            WorkingDataTable.Dispose(); WorkingDataTable = null;
            MyAccountStatementDetailed.Dispose(); MyAccountStatementDetailed = null;
            Table1 = null; Table2 = null;
            return true;
        }

        /// <summary>
        /// Treats row 0 of each table as its opening balance row and leaves out each table's last
        /// row. It then sorts the rest, recomputes balances and adds a fresh closing row, so both
        /// tables must share the statement column layout.
        /// </summary>
        private DataTable MergeTables(DataTable table1, DataTable table2)
        {
            // Clone copies only the schema, so this is an empty table with table1's columns.
            DataTable FinalTable = table1.Clone();
            if ((table1.Rows.Count == 0) && (table2.Rows.Count == 0))
                return FinalTable;
            // When only one side has rows, that table is returned as it is, with no recomputed
            // balances and no new closing row.
            if ((table1.Rows.Count != 0) && (table2.Rows.Count == 0))
                return table1;
            if ((table1.Rows.Count == 0) && (table2.Rows.Count != 0))
                return table2;

            // The bound is one less than the larger count. Example: table1 has 4 rows and table2
            // has 3, so i runs 0 to 2. Row 0 is merged, then table1 rows 1 and 2 and table2 row 1
            // are imported, and table1 row 3 and table2 row 2 are left out.
            int MaxRowCount = 0;
            if (table1.Rows.Count < table2.Rows.Count)
                MaxRowCount = table2.Rows.Count - 1;
            else
                MaxRowCount = table1.Rows.Count - 1;

            for (int i = 0; i < MaxRowCount; i++)
                if (i == 0)
                {
                    // Both tables have a row 0 here, because the empty cases have already
                    // returned.
                    DataRow NewRow = FinalTable.NewRow();
                    NewRow.ItemArray = table1.Rows[i].ItemArray;
                    // The merged opening row takes every column from table1's row 0, then each
                    // balance column becomes the sum of both opening rows, rounded to 8 places.
                    NewRow["Debit balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(table1.Rows[i]["Debit balance"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(table2.Rows[i]["Debit balance"].ToString(), 8), 8);
                    NewRow["Credit balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(table1.Rows[i]["Credit balance"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(table2.Rows[i]["Credit balance"].ToString(), 8), 8);
                    NewRow["Debit equivalent balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(table1.Rows[i]["Debit equivalent balance"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(table2.Rows[i]["Debit equivalent balance"].ToString(), 8), 8);
                    NewRow["Credit equivalent balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(table1.Rows[i]["Credit equivalent balance"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(table2.Rows[i]["Credit equivalent balance"].ToString(), 8), 8);
                    NewRow["Debit equivalent2 balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(table1.Rows[i]["Debit equivalent2 balance"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(table2.Rows[i]["Debit equivalent2 balance"].ToString(), 8), 8);
                    NewRow["Credit equivalent2 balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(table1.Rows[i]["Credit equivalent2 balance"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(table2.Rows[i]["Credit equivalent2 balance"].ToString(), 8), 8);
                    NewRow["Stock balance"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(table1.Rows[i]["Stock balance"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(table2.Rows[i]["Stock balance"].ToString(), 8), 8);
                    FinalTable.Rows.Add(NewRow);
                }
                else
                {
                    // The minus one skips each table's last row, and a shorter table simply stops
                    // adding rows once it runs out.
                    if (i < (table1.Rows.Count - 1))
                        FinalTable.ImportRow(table1.Rows[i]);
                    if (i < (table2.Rows.Count - 1))
                        FinalTable.ImportRow(table2.Rows[i]);
                }

            double WorkingDebitBalance = 0, WorkingDebitEquivalentBalance = 0, WorkingDebitEquivalent2Balance = 0, WorkingStockBalance = 0;
            double DebitColumn = 0, DebitEquivalentColumn = 0, DebitEquivalent2Column = 0, CreditColumn = 0, CreditEquivalentColumn = 0, CreditEquivalent2Column = 0;


            // ToTable builds a new table in sorted order. The closing row is added after this
            // sort, so it always ends up last.
            FinalTable.DefaultView.Sort = "Transaction date ASC, OA_TransactionsID ASC, OA_EntriesID ASC"; FinalTable = FinalTable.DefaultView.ToTable();
            // Running totals start from whatever row sorts first. Debit and credit are folded into
            // one signed net value, for example 500 debit and 200 credit gives 300.
            WorkingDebitBalance = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(FinalTable.Rows[0]["Debit balance"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(FinalTable.Rows[0]["Credit balance"].ToString(), 8), 8);
            WorkingDebitEquivalentBalance = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(FinalTable.Rows[0]["Debit equivalent balance"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(FinalTable.Rows[0]["Credit equivalent balance"].ToString(), 8), 8);
            WorkingDebitEquivalent2Balance = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(FinalTable.Rows[0]["Debit equivalent2 balance"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(FinalTable.Rows[0]["Credit equivalent2 balance"].ToString(), 8), 8);
            WorkingStockBalance = MyDORVOTRO_Tools.GetDoubleValue(FinalTable.Rows[0]["Stock balance"].ToString(), 8);
            for (int i = 1; i < FinalTable.Rows.Count; i++)
            {
                DataRow MyDataRow = FinalTable.Rows[i];
                // Rows marked Delay leave the running balances unchanged and are left out of the
                // column totals, but they still get the current balances written. The test
                // compares against "True", the string form of a boolean true.
                if (MyDataRow["Delay"].ToString() != "True")
                {
                    WorkingDebitBalance += Math.Round(MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Debit amount"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Credit amount"].ToString(), 8), 8);
                    WorkingDebitEquivalentBalance += Math.Round(MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Debit equivalent"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Credit equivalent"].ToString(), 8), 8);
                    WorkingDebitEquivalent2Balance += Math.Round(MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Debit equivalent2"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Credit equivalent2"].ToString(), 8), 8);
                    WorkingStockBalance += Math.Round(MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Debit stock"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Credit stock"].ToString(), 8), 8);
                }
                // Both sides are cleared first so only one of them holds a value. A positive net
                // goes to debit; zero or a negative net goes to credit. For example, a net of -150
                // writes Credit balance 150, and a net of 0 writes Credit balance 0.
                MyDataRow["Debit balance"] = DBNull.Value; MyDataRow["Credit balance"] = DBNull.Value;
                if (WorkingDebitBalance > 0)
                    MyDataRow["Debit balance"] = WorkingDebitBalance;
                else
                    MyDataRow["Credit balance"] = -WorkingDebitBalance;
                MyDataRow["Debit equivalent balance"] = DBNull.Value; MyDataRow["Credit equivalent balance"] = DBNull.Value;
                if (WorkingDebitEquivalentBalance > 0)
                    MyDataRow["Debit equivalent balance"] = WorkingDebitEquivalentBalance;
                else
                    MyDataRow["Credit equivalent balance"] = -WorkingDebitEquivalentBalance;
                MyDataRow["Debit equivalent2 balance"] = DBNull.Value; MyDataRow["Credit equivalent2 balance"] = DBNull.Value;
                if (WorkingDebitEquivalent2Balance > 0)
                    MyDataRow["Debit equivalent2 balance"] = WorkingDebitEquivalent2Balance;
                else
                    MyDataRow["Credit equivalent2 balance"] = -WorkingDebitEquivalent2Balance;
                // Stock keeps a single signed balance instead of a debit and credit split.
                MyDataRow["Stock balance"] = WorkingStockBalance;
                if (MyDataRow["Delay"].ToString() != "True")
                {
                    // These column totals feed the closing row. Each amount is rounded to 8 places
                    // before it is added.
                    DebitColumn += Math.Round(MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Debit amount"].ToString(), 8), 8);
                    DebitEquivalentColumn += Math.Round(MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Debit equivalent"].ToString(), 8), 8);
                    DebitEquivalent2Column += Math.Round(MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Debit equivalent2"].ToString(), 8), 8);
                    CreditColumn += Math.Round(MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Credit amount"].ToString(), 8), 8);
                    CreditEquivalentColumn += Math.Round(MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Credit equivalent"].ToString(), 8), 8);
                    CreditEquivalent2Column += Math.Round(MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Credit equivalent2"].ToString(), 8), 8);
                }
            }

            // New closing row. Only one side of each balance pair is set, using the same sign rule
            // as the entry rows. Columns not set here take the table's defaults.
            DataRow FinalRow = FinalTable.NewRow();
            if (WorkingDebitBalance > 0)
                FinalRow["Debit balance"] = WorkingDebitBalance;
            else
                FinalRow["Credit balance"] = -WorkingDebitBalance;
            if (WorkingDebitEquivalentBalance > 0)
                FinalRow["Debit equivalent balance"] = WorkingDebitEquivalentBalance;
            else
                FinalRow["Credit equivalent balance"] = -WorkingDebitEquivalentBalance;
            if (WorkingDebitEquivalent2Balance > 0)
                FinalRow["Debit equivalent2 balance"] = WorkingDebitEquivalent2Balance;
            else
                FinalRow["Credit equivalent2 balance"] = -WorkingDebitEquivalent2Balance;
            FinalRow["Stock balance"] = WorkingStockBalance;
            // The totals cover only rows after the first in sorted order that are not marked
            // Delay.
            FinalRow["Debit amount"] = DebitColumn;
            FinalRow["Debit equivalent"] = DebitEquivalentColumn;
            FinalRow["Debit equivalent2"] = DebitEquivalent2Column;
            FinalRow["Credit amount"] = CreditColumn;
            FinalRow["Credit equivalent"] = CreditEquivalentColumn;
            FinalRow["Credit equivalent2"] = CreditEquivalent2Column;
            // The "Final" label and SortType 2 set this row apart from entry rows in the returned
            // statement.
            FinalRow["Main entry"] = false;
            FinalRow["Correspondent account"] = "Final";
            FinalRow["Delay"] = false;
            FinalRow["Documental confirm"] = false;
            FinalRow["SortType"] = 2;
            FinalTable.Rows.Add(FinalRow);

            return FinalTable;
        }
    }
}
