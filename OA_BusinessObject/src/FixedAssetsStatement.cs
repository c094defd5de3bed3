/*
 * Builds one combined ledger statement for a fixed-asset item. ListRefresh finds the item's two
 * linked parent accounts in OA_Items and resolves each through Account.GetAccountByParent. It
 * turns the resolved IDs into account codes from OA_Accounts and has AccountStatement list both
 * accounts for the given DPCC settings. MergeTables then joins the two listings into one table
 * sorted by transaction date, with running debit and credit balances and a closing "Final" row of
 * totals. GetDataTable and ListFillData are the entry points, and both end in ListRefresh.
 */
using GalmeBex;
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using System.Linq;
using System.Runtime.CompilerServices;

namespace OA_BusinessObject
{
    [ComVisible(true)]
    public class FixedAssetsStatement : IDisposable
    {
        /// <summary>
        /// Shared helper for the lookups and for number parsing. MergeTables uses its
        /// GetDoubleValue with 8 decimals for every balance figure.
        /// </summary>
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        DataBase ActiveDatabase;
        public string ViewName = "ViewOA_Entries";
        public string TableName = "OA_Entries";
        public string IDFieldName = "OA_EntriesID";

        //For List sources
        ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        DataTable[] WorkingDataTableForList;
        //---
        public int AccountType = 0;

        bool IsExternalDBTransaction = false;

        /// <summary>
        /// Never assigned here, so the list descriptor built in ListFillData carries a TOP count of
        /// 0.
        /// </summary>
        private int SELECT_TOP_RecordsCount = 0;

        public void Dispose()
        {
            Dispose(true);
            // Use SupressFinalize in case a subclass
            // of this type implements a finalizer.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Besides the helper, this also disposes the Balances instance created by the field
        /// initializer below.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Free other state (managed objects).
                if (WorkingDataTableForList != null)
                    WorkingDataTableForList = null;

                MyORIS_Tools.Dispose();
                MyBalances.Dispose();
            }
        }

        Balances MyBalances = new Balances();

        /// <summary>
        /// Takes the Structure from the DPCC object and returns the table that ListFillData
        /// produced, discarding its success flag.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, int ItemID)
        {
            DataTable NewOA_EntriesTable = new DataTable();

            ListFillData(pActiveDataBase, ref NewOA_EntriesTable, pDPCC.Structure, ItemID);

            return NewOA_EntriesTable;
        }

        /// <summary>
        /// Stores the database for ListRefresh and prepares a one-element list descriptor on the
        /// view with empty WHERE and ORDER BY, then delegates to ListRefresh.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, DPCCstruct pDPCCstruct, int ItemID)
        {
            ActiveDatabase = pActiveDataBase;

            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];

            MySaveDataToDatabaseForList[0].TableName = this.ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = this.IDFieldName;
            MySaveDataToDatabaseForList[0].ORDERBY_String = "";

            MySaveDataToDatabaseForList[0].WHERE_String = "";
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;

            return ListRefresh(ref ListDataTable, pDPCCstruct, ItemID);
        }

        /// <summary>
        /// pDPCCstruct arrives by value, so InitDPCCstruct fills a local copy. That copy is passed
        /// to both account listings, and the caller's struct is not changed.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, DPCCstruct pDPCCstruct, int ItemID)
        {
            MyORIS_Tools.InitDPCCstruct(ref pDPCCstruct, true, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            DataTable ATable = new DataTable();
            int AccountID = 0;
            int TotalWearAccountID = 0;
            string PurchaseAmountAccount = "";
            string TotalWearAmountAccount = "";


            // With ItemID 0 the lookups are skipped, and both account codes keep their initial
            // values.
            if (ItemID != 0)
            {
                // The item row supplies two parent account IDs: one for the purchase account and
                // one for total wear.
                if (!MyORIS_Tools.FillDataTableFromDatabase("SELECT OA_AccountsID, TotalWearOA_AccountsID FROM OA_Items WHERE OA_ItemsID = " + ItemID, ATable,
                                   ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans))
                    return false;

                // Each parent ID is resolved for the Item category and this ItemID. The temporary
                // Account object is disposed straight afterwards.
                Account MyAccount = new Account();
                AccountID = MyAccount.GetAccountByParent(MyORIS_Tools.GetIntValue(ATable.Rows[0]["OA_AccountsID"].ToString()), AccountCategoryENUM.Item, ItemID, ActiveDatabase, false, false);
                TotalWearAccountID = MyAccount.GetAccountByParent(MyORIS_Tools.GetIntValue(ATable.Rows[0]["TotalWearOA_AccountsID"].ToString()), AccountCategoryENUM.Item, ItemID, ActiveDatabase, false, false);
                MyAccount.Dispose();
                MyAccount = null;

                // The resolved IDs are turned into account codes, which
                // AccountStatement.ListFillData takes as its account argument.
                PurchaseAmountAccount = MyORIS_Tools.GetValue("SELECT Account FROM OA_Accounts WHERE OA_AccountsID = " + AccountID,  ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                TotalWearAmountAccount = MyORIS_Tools.GetValue("SELECT Account FROM OA_Accounts WHERE OA_AccountsID = " + TotalWearAccountID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }

            DataTable ALdgerStatement1 = new DataTable();
            DataTable ALdgerStatement2 = new DataTable();

            AccountStatement MyAccountStatement = new AccountStatement();
            // Both listings use the same AccountStatement instance and the same DPCC copy. If
            // either fails, the temporaries are released and false is returned with ListDataTable
            // unchanged.
            if (!MyAccountStatement.ListFillData(ActiveDatabase, ref ALdgerStatement1, pDPCCstruct, PurchaseAmountAccount, 0, false, 0, 0))
            {
                ATable.Dispose();
                ATable = null;
                MyAccountStatement.Dispose();
                MyAccountStatement = null;
                ALdgerStatement1 = null;
                ALdgerStatement2 = null;
                return false;
            }

            if (!MyAccountStatement.ListFillData(ActiveDatabase, ref ALdgerStatement2, pDPCCstruct, TotalWearAmountAccount, 0, false, 0, 0))
            {
                ATable.Dispose();
                ATable = null;
                MyAccountStatement.Dispose();
                MyAccountStatement = null;
                ALdgerStatement1 = null;
                ALdgerStatement2 = null;
                return false;
            }

            // The caller's table is replaced by the merged result only after both listings
            // succeed.
            ListDataTable = MergeTables(ALdgerStatement1, ALdgerStatement2);

            ATable.Dispose();
            ATable = null;
            MyAccountStatement.Dispose();
            MyAccountStatement = null;
            ALdgerStatement1 = null;
            ALdgerStatement2 = null;
            return true;
        }


        /// <summary>
        /// Combines two statements that share one schema. When one side is empty, the other is
        /// returned as it is, with no recalculation and no totals row. When both are empty, an
        /// empty clone is returned.
        /// </summary>
        private DataTable MergeTables(DataTable table1, DataTable table2)
        {
            DataTable table3 = table1.Clone();

            if (
                table1.Rows.Count == 0 &&
                table2.Rows.Count == 0)
                return table3;

            if (
                table1.Rows.Count != 0 &&
                table2.Rows.Count == 0)
                return table1;

            if (
                table1.Rows.Count == 0 &&
                table2.Rows.Count != 0)
                return table2;

            // MaxCount is one less than the larger row count, and the loop runs while j is below
            // it. For example, 5 and 3 rows give MaxCount 4, so j runs from 0 to 3.
            int MaxCount = (table1.Rows.Count < table2.Rows.Count) ? table2.Rows.Count - 1 : table1.Rows.Count - 1;

            for (int j = 0; j < MaxCount; j++)
            {
                // Row 0 of both tables is folded into one row. The values of table1 are copied,
                // and each balance column becomes the rounded sum; for example, a Debit balance of
                // 100 plus 40 gives 140.
                if (j == 0)
                {
                    DataRow r = table3.NewRow();
                    r.ItemArray = table1.Rows[j].ItemArray;
                    r["Debit balance"] = Math.Round(
                             MyORIS_Tools.GetDoubleValue(table1.Rows[j]["Debit balance"].ToString(), 8)
                           + MyORIS_Tools.GetDoubleValue(table2.Rows[j]["Debit balance"].ToString(), 8), 8);
                    r["Credit balance"] = Math.Round(
                             MyORIS_Tools.GetDoubleValue(table1.Rows[j]["Credit balance"].ToString(), 8)
                           + MyORIS_Tools.GetDoubleValue(table2.Rows[j]["Credit balance"].ToString(), 8), 8);

                    r["Debit equivalent balance"] = Math.Round(
                                 MyORIS_Tools.GetDoubleValue(table1.Rows[j]["Debit equivalent balance"].ToString(), 8)
                               + MyORIS_Tools.GetDoubleValue(table2.Rows[j]["Debit equivalent balance"].ToString(), 8), 8);
                    r["Credit equivalent balance"] = Math.Round(
                                 MyORIS_Tools.GetDoubleValue(table1.Rows[j]["Credit equivalent balance"].ToString(), 8)
                               + MyORIS_Tools.GetDoubleValue(table2.Rows[j]["Credit equivalent balance"].ToString(), 8), 8);

                    r["Debit equivalent2 balance"] = Math.Round(
                                 MyORIS_Tools.GetDoubleValue(table1.Rows[j]["Debit equivalent2 balance"].ToString(), 8)
                               + MyORIS_Tools.GetDoubleValue(table2.Rows[j]["Debit equivalent2 balance"].ToString(), 8), 8);
                    r["Credit equivalent2 balance"] = Math.Round(
                                 MyORIS_Tools.GetDoubleValue(table1.Rows[j]["Credit equivalent2 balance"].ToString(), 8)
                               + MyORIS_Tools.GetDoubleValue(table2.Rows[j]["Credit equivalent2 balance"].ToString(), 8), 8);

                    r["Stock balance"] = Math.Round(
                               MyORIS_Tools.GetDoubleValue(table1.Rows[j]["Stock balance"].ToString(), 8)
                             + MyORIS_Tools.GetDoubleValue(table2.Rows[j]["Stock balance"].ToString(), 8), 8);
                    table3.Rows.Add(r);
                }
                else
                {
                    // Later rows are imported from each table while j is below that table's count
                    // minus one. With 5 and 3 rows, table1 rows 1 to 3 and table2 row 1 are
                    // imported.
                    if (j < table1.Rows.Count - 1)
                        table3.ImportRow(table1.Rows[j]);
                    if (j < table2.Rows.Count - 1)
                        table3.ImportRow(table2.Rows[j]);
                }
            }

            // The Debit_Balance_* values hold net debit minus credit. The S* values collect debit
            // and credit turnover for the closing row.
            double Debit_Balance_Amount = 0;
            double Debit_Balance_EQ = 0;
            double Debit_Balance_EQ2 = 0;
            double Balance_Stock_Amount = 0;

            double SDebit_Amount = 0;
            double SDebit_EQ = 0;
            double SDebit_EQ2 = 0;
            double SCredit_Amount = 0;
            double SCredit_EQ = 0;
            double SCredit_EQ2 = 0;

            // Sorting comes before the running balances, so they build up in date order, with ties
            // broken by transaction ID and then entry ID. ToTable fixes that sorted order into the
            // table.
            table3.DefaultView.Sort = "Transaction date ASC, OA_TransactionsID ASC, OA_EntriesID ASC";
            table3 = table3.DefaultView.ToTable();

            // Whichever row sorts first supplies the opening balance, taken as its debit balance
            // minus its credit balance.
            Debit_Balance_Amount = System.Math.Round(MyORIS_Tools.GetDoubleValue(table3.Rows[0]["Debit balance"].ToString(),
                                                   8) - MyORIS_Tools.GetDoubleValue(table3.Rows[0]["Credit balance"].ToString(), 8), 8);
            Debit_Balance_EQ = System.Math.Round(MyORIS_Tools.GetDoubleValue(table3.Rows[0]["Debit equivalent balance"].ToString(),
                                                   8) - MyORIS_Tools.GetDoubleValue(table3.Rows[0]["Credit equivalent balance"].ToString(), 8), 8);
            Debit_Balance_EQ2 = System.Math.Round(MyORIS_Tools.GetDoubleValue(table3.Rows[0]["Debit equivalent2 balance"].ToString(),
                                                   8) - MyORIS_Tools.GetDoubleValue(table3.Rows[0]["Credit equivalent2 balance"].ToString(), 8), 8);
            Balance_Stock_Amount = System.Math.Round(MyORIS_Tools.GetDoubleValue(table3.Rows[0]["Stock balance"].ToString(),   8), 8);

            // From row 1 on, each row adds its own debit amount minus credit amount unless its
            // Delay text is "True". A null Delay prints as empty, so that row is still counted.
            for (int i = 1; i < table3.Rows.Count; i++)
            {
                DataRow r = table3.Rows[i];
                if (r["Delay"].ToString() != "True")
                {
                    Debit_Balance_Amount = Debit_Balance_Amount + System.Math.Round(MyORIS_Tools.GetDoubleValue(r["Debit amount"].ToString(),
                                                           8) - MyORIS_Tools.GetDoubleValue(r["Credit amount"].ToString(), 8), 8);
                    Debit_Balance_EQ = Debit_Balance_EQ + System.Math.Round(MyORIS_Tools.GetDoubleValue(r["Debit equivalent"].ToString(),
                                                           8) - MyORIS_Tools.GetDoubleValue(r["Credit equivalent"].ToString(), 8), 8);
                    Debit_Balance_EQ2 = Debit_Balance_EQ2 + System.Math.Round(MyORIS_Tools.GetDoubleValue(r["Debit equivalent2"].ToString(),
                                                           8) - MyORIS_Tools.GetDoubleValue(r["Credit equivalent2"].ToString(), 8), 8);
                    Balance_Stock_Amount = Balance_Stock_Amount + System.Math.Round(MyORIS_Tools.GetDoubleValue(r["Debit stock"].ToString(),
                                                           8) - MyORIS_Tools.GetDoubleValue(r["Credit stock"].ToString(), 8), 8);
                }
                // Both balance columns are reset to their defaults, then the net is written to one
                // side. For example, a net of 140 followed by a credit of 30 gives 110 in Debit
                // balance; a further credit of 150 gives -40, written as 40 in Credit balance. A
                // net of zero lands in Credit balance as 0.
                r["Debit balance"] = table3.Columns["Debit balance"].DefaultValue;
                r["Credit balance"] = table3.Columns["Credit balance"].DefaultValue;
                if (Debit_Balance_Amount > 0)
                    r["Debit balance"] = Debit_Balance_Amount;
                else
                    r["Credit balance"] = -Debit_Balance_Amount;

                r["Debit equivalent balance"] = table3.Columns["Debit equivalent balance"].DefaultValue;
                r["Credit equivalent balance"] = table3.Columns["Credit equivalent balance"].DefaultValue;
                if (Debit_Balance_EQ > 0)
                    r["Debit equivalent balance"] = Debit_Balance_EQ;
                else
                    r["Credit equivalent balance"] = -Debit_Balance_EQ;

                r["Debit equivalent2 balance"] = table3.Columns["Debit equivalent2 balance"].DefaultValue;
                r["Credit equivalent2 balance"] = table3.Columns["Credit equivalent2 balance"].DefaultValue;
                if (Debit_Balance_EQ2 > 0)
                    r["Debit equivalent2 balance"] = Debit_Balance_EQ2;
                else
                    r["Credit equivalent2 balance"] = -Debit_Balance_EQ2;

                // Stock balance keeps its sign instead of being split into debit and credit
                // columns.
                r["Stock balance"] = Balance_Stock_Amount;

                // The turnover totals skip delayed rows, and they also skip the opening row
                // because the loop starts at 1.
                if (r["Delay"].ToString() != "True")
                {
                    SDebit_Amount = SDebit_Amount + System.Math.Round(MyORIS_Tools.GetDoubleValue(r["Debit amount"].ToString(),
                        8), 8);
                    SDebit_EQ = SDebit_EQ + System.Math.Round(MyORIS_Tools.GetDoubleValue(r["Debit equivalent"].ToString(), 8), 8);
                    SDebit_EQ2 = SDebit_EQ2 + System.Math.Round(MyORIS_Tools.GetDoubleValue(r["Debit equivalent2"].ToString(), 8), 8);

                    SCredit_Amount = SCredit_Amount + System.Math.Round(MyORIS_Tools.GetDoubleValue(r["Credit amount"].ToString(), 8), 8);
                    SCredit_EQ = SCredit_EQ + System.Math.Round(MyORIS_Tools.GetDoubleValue(r["Credit equivalent"].ToString(), 8), 8);
                    SCredit_EQ2 = SCredit_EQ2 + System.Math.Round(MyORIS_Tools.GetDoubleValue(r["Credit equivalent2"].ToString(), 8), 8);
                }
            }


            // The closing row is added after sorting, so it stays last. It carries the final net
            // balances, the turnover totals, the label "Final" and SortType 2. The balance column
            // on the unused side keeps the new row's default.
            DataRow r2 = table3.NewRow();
            if (Debit_Balance_Amount > 0)
                r2["Debit balance"] = Debit_Balance_Amount;
            else
                r2["Credit balance"] = -Debit_Balance_Amount;

            if (Debit_Balance_EQ > 0)
                r2["Debit equivalent balance"] = Debit_Balance_EQ;
            else
                r2["Credit equivalent balance"] = -Debit_Balance_EQ;

            if (Debit_Balance_EQ2 > 0)
                r2["Debit equivalent2 balance"] = Debit_Balance_EQ2;
            else
                r2["Credit equivalent2 balance"] = -Debit_Balance_EQ2;

            r2["Stock balance"] = Balance_Stock_Amount;

            r2["Debit amount"] = SDebit_Amount;
            r2["Debit equivalent"] = SDebit_EQ;
            r2["Debit equivalent2"] = SDebit_EQ2;

            r2["Credit amount"] = SCredit_Amount;
            r2["Credit equivalent"] = SCredit_EQ;
            r2["Credit equivalent2"] = SCredit_EQ2;

            r2["Main entry"] = false;
            r2["Correspondent account"] = "Final";
            r2["Delay"] = false;
            r2["Documental confirm"] = false;
            r2["SortType"] = 2;

            table3.Rows.Add(r2);

            return table3;
        }
    }
}
