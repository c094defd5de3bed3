/*
 * Builds a balance list per debitor/creditor. It reads the debitor-creditor view into a table that
 * carries extra result columns, and runs one grouped SUM query over entries for each requested
 * parent account, or a single one over all accounts. Each signed sum is copied into a debit or
 * credit column of the matching row. ListFillData must run first: it splits the comma-separated
 * parent names and sizes the shared request and result arrays, which every later step indexes
 * (slot 0 for the view, slots 1..n for entry sums). With parents, the per-parent columns are
 * netted into one Debit balance or Credit balance, and rows that got no non-zero sum are deleted
 * unless zero results are requested.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Data;
using System.IO;
using System.Reflection;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM. The arrays and parent names set by ListFillData stay on the instance, so a
    /// later ListRefresh repeats the last setup with new filters.
    /// </summary>
    [ComVisible(true)]
    public class DebitorCreditorBalances : IDisposable
    {
        /// <summary>
        /// Helper that builds the view SQL, runs the reads and converts cell values; it is disposed
        /// together with this object.
        /// </summary>
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Set by ListFillData; every later query takes its connections, transactions and timeouts
        /// from it.
        /// </summary>
        private DataBase ActiveDatabase;
        private bool IsExternalDBTransaction = false;

        /// <summary>
        /// Slot 0 describes the read of the view. Slot i describes the entry-sum query for
        /// ParentAccounts[i-1], or, with no parents, slot 1 holds the sum over all accounts.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// Filled in the same slot order as MySaveDataToDatabaseForList by ReadDataFromDatabase.
        /// </summary>
        private DataTable[] WorkingDataTableForList;

        DataTable Entries = new DataTable();
        /// <summary>
        /// After a successful refresh, refers to the entry-sum table of slot 1.
        /// </summary>
        public DataTable EntriesForBalance = new DataTable();
        public DataTable EntriesByParent = new DataTable();
        public DataTable Statistics = new DataTable();

        /// <summary>
        /// The view that gives the list rows; its SELECT is wrapped and extended with result
        /// columns in InsertResultFieldsIntoDebCredView.
        /// </summary>
        public string ViewName = "ViewOA_DebitorCreditors";
        /// <summary>
        /// The table whose FieldDouble and FieldBoolean columns are aliased as the empty result
        /// columns.
        /// </summary>
        public string TableName = "OA_DebitorCreditor";
        public string IDFieldName = "OA_DebitorCreditorID";
        /// <summary>
        /// Split of the caller's comma string with no trimming. An empty string gives one ""
        /// element, which every method treats as "no parent accounts". Duplicate names are renamed
        /// in place.
        /// </summary>
        public string[] ParentAccounts;
        /// <summary>
        /// Raw parent string as received, kept only for the duplicate-parent error text.
        /// </summary>
        private string lParentAccounts = "";
        private string AllCombineParenIDs;

        /// <summary>
        /// Adapters are passed by ref to each read and kept between refreshes.
        /// </summary>
        SqlDataAdapter DBSqlDataAdapter;
        SqlCeDataAdapter DBCeSqlCeDataAdapter;

        #region Dispose
        public void Dispose()
        {
            // Cleanup
           Dispose(true);
           GC.SuppressFinalize(this);
        }

        /// <summary>
        /// No finalizer calls this with false, so only the disposing path does any work: it drops
        /// the table references and disposes the helper.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
           if (!disposing) return;

           WorkingDataTableForList = null;
           Entries = null;
           EntriesForBalance = null;
           EntriesByParent = null;
           Statistics = null;

           MyDORVOTRO_Tools.Dispose();
        }

        #endregion

        #region WhatReturns()
        /// <summary>
        /// Paging figures come from slot 0, the view read, after a list has been loaded.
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
        /// Wraps ListFillData with the DPCC's Structure and the start-date check enabled. On
        /// failure the returned table is whatever the fallback read left in slot 0.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, string pParentAccounts = "", int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber=0)
        {
            DataTable BalancesDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref BalancesDataTable, pDPCC.Structure, pParentAccounts, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber);
            return BalancesDataTable;
        }

        #endregion

        #region LIST
        #region LIST FillData()

        /// <summary>
        /// Example: "1200,1300" gives ParentAccounts {"1200","1300"} and arrays of length 3. "1200,
        /// 1300" would keep the leading space in the second name, both in the account lookup and in
        /// the column names.
        /// </summary>
        public bool ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, DPCCstruct pDPCCstruct, string pParentAccounts = "", int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool IgnoreCheckStartDate = false, int PageNumber = 0)
        {
            #region Set MySaveDataToDatabaseForList{}
            lParentAccounts = pParentAccounts;
            ParentAccounts = pParentAccounts.Split(',');

            ActiveDatabase = pActiveDatabase;
            // One slot more than the parent count, because slot 0 is reserved for the view.
            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[ParentAccounts.Length + 1];
            WorkingDataTableForList = new DataTable[ParentAccounts.Length + 1];


            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            for (int i = 1; i <= ParentAccounts.Length; i++)
            {
                MySaveDataToDatabaseForList[i].TableName = "OA_Entries";
                MySaveDataToDatabaseForList[i].ID_FieldName = "OA_EntriesID";
            }
            #endregion

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, pDPCCstruct, IgnoreCheckStartDate);
        }

        /// <summary>
        /// The steps run in a fixed order: init the DPCC struct, build the view SELECT with result
        /// columns, apply permissions, build the entry queries, check the start date, read all
        /// slots in one call, then fill and net the balances. It returns false only when the read
        /// fails.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, DPCCstruct pDPCCstruct, bool IgnoreCheckStartDate = false)
        {
            MyDORVOTRO_Tools.InitDPCCstruct(ref pDPCCstruct, false, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // Must run before the entry SELECTs are built and before FillBalancesByID. It writes
            // slot 0's SELECT and renames duplicate parents, and those renamed names are then
            // looked up and used as column names.
            InsertResultFieldsIntoDebCredView();

            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // The view permission is merged into the caller's filter again on every refresh.
            MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);


            #region SELECTS
            bool HaveParents = true;
            // With no parents, "-" tells the builder to drop the ParentID condition, so slot 1
            // sums entries of all accounts that have a debitor/creditor.
            if ((ParentAccounts.Length == 1) && (ParentAccounts[0] == ""))
            {
                HaveParents = false;
                MySaveDataToDatabaseForList[1].SQL_SELECT_String = ConstrucesEntriesSELECTForBalances(pDPCCstruct, true, "-", true);
            }

            if (HaveParents)
            {
                for (int i = 1; i <= ParentAccounts.Length; i++)
                {
                    string AllCombineParenIDs = "";
                    // The account id is looked up by the exact parent name, with quotes doubled.
                    // GetProgenyParents then collects the ids used for the ParentID filter; an
                    // empty list makes the builder filter on ParentID=-1.
                    string ParentID = MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + ParentAccounts[i - 1].Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    MyDORVOTRO_Tools.GetProgenyParents(ref AllCombineParenIDs, "OA_Accounts", "OA_AccountsID", ParentID, ActiveDatabase.DBCeConnection, null, ActiveDatabase.DBConnection, null, ActiveDatabase.ConnectionTimeout);
                    MySaveDataToDatabaseForList[i].SQL_SELECT_String = ConstrucesEntriesSELECTForBalances(pDPCCstruct, true, AllCombineParenIDs, true);
                }
            }
            #endregion


            if (!IgnoreCheckStartDate)
            {
                Tools MyTools = new Tools();
                if (!MyTools.CheckStartDate(ActiveDatabase, pDPCCstruct.Date))
                {
                    ActiveDatabase.ErrorAdd(51124, "", "<T>Date</T> <d>" + pDPCCstruct.Date + "</d>\n<T>Start date</T> <d>" + MyTools.GetStartDate(ActiveDatabase) + "</d>", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");
                    // "1=2" keeps the view query valid but returns no rows, so the caller gets the
                    // columns with an empty list after the logged error.
                    MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                }

                MyTools.Dispose();
                MyTools = null;

            }

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");
                // Fallback after a failed read: the entry slots are blanked and the view is read
                // again with a WHERE that matches nothing. If that read succeeds, the caller still
                // receives the view's columns without rows.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                for (int i = 1; i < MySaveDataToDatabaseForList.Length; i++)
                { 
                    MySaveDataToDatabaseForList[i].TableName = "";
                    MySaveDataToDatabaseForList[i].SQL_SELECT_String = "";
                }
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection,ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection,ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                // Any failure while taking slot 0 is swallowed, so ListDataTable may stay as it
                // was passed in.
                try { ListDataTable = WorkingDataTableForList[0]; } catch{ }
                return false;
            }

            ListDataTable = WorkingDataTableForList[0];
            EntriesForBalance = WorkingDataTableForList[1];

            // Filling must come before netting, because LastBalanceAndRemoveZeroResults reads the
            // per-parent columns written here.
            FillBalancesByID(ref ListDataTable, pDPCCstruct);

            LastBalanceAndRemoveZeroResults(ref ListDataTable, pDPCCstruct);

            // Commits the deletions made by the previous step, so deleted rows leave the Rows
            // collection the caller sees.
            ListDataTable.AcceptChanges();




            return true;
        }
    
        /// <summary>
        /// Each result column is an alias of TableName's FieldDouble or FieldBoolean, which gives
        /// the view extra columns of those types. Example: "1200,1300" adds Debit 1200, Credit
        /// 1200, Debit 1300, Credit 1300, then Debit balance, Credit balance and HasResult. With no
        /// parents, only the last three are added.
        /// </summary>
        private void InsertResultFieldsIntoDebCredView()
        {
            string SelectResultFields = "";
            if ((ParentAccounts.Length == 1) && (ParentAccounts[0] == ""))
            {
                SelectResultFields += ",[" + TableName + "].[FieldDouble] AS [Debit balance]," +
                                      "[" + TableName + "].[FieldDouble] AS [Credit balance]," +
                                      "[" + TableName + "].[FieldBoolean] AS [HasResult]";
            }
            else
            {
                string ParentNameEqualityCheck;
                for (int i = 0; i < ParentAccounts.Length; i++)
                {
                    ParentNameEqualityCheck = ParentAccounts[i];

                    // Only later positions are compared, so an earlier copy is the one renamed.
                    // "A,B,A" logs one error and gives {"____0","B","A"}. "A,A,A" logs three
                    // errors and gives {"____0","____1","A"}.
                    for (int ii = i + 1; ii < ParentAccounts.Length; ii++)
                    {
                        if (ParentAccounts[ii] == ParentNameEqualityCheck)
                        {
                            ActiveDatabase.ErrorAdd(51177, "", "<T>Parent account</T> [" + ParentNameEqualityCheck + "]\n<T>Parent accounts for Debitor Creditor balance</T> [" + lParentAccounts + "]", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");
                            ParentNameEqualityCheck = "____" + i;
                        }
                    }
                    // The renamed slot names no account, so it sums no entries and its columns stay
                    // empty; the parent is counted once, in the slot that keeps its name.
                    ParentAccounts[i] = ParentNameEqualityCheck;


                    // Closing brackets are doubled so the name stays inside the bracket-quoted
                    // alias.
                    SelectResultFields += ",[" + TableName + "].[FieldDouble] AS [Debit " + ParentNameEqualityCheck.Replace("]", "]]") + "]," +
                                         "[" + TableName + "].[FieldDouble] AS [Credit " + ParentNameEqualityCheck.Replace("]", "]]") + "]";


                }

                SelectResultFields += ",[" + TableName + "].[FieldDouble] AS [Debit balance]," +
                                      "[" + TableName + "].[FieldDouble] AS [Credit balance]," +
                                      "[" + TableName + "].[FieldBoolean] AS [HasResult]";
            }
            // The view SQL becomes a derived table aliased with the view's name, so the result
            // columns appear alongside the view's own columns under that name.
            MySaveDataToDatabaseForList[0].SQL_SELECT_String = "SELECT * FROM(" + MyDORVOTRO_Tools.ConstructSQLForView(ViewName, TableName, IDFieldName, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, SelectResultFields) + ") AS [" + ViewName + "] ";

            for (int i = 1; i <= ParentAccounts.Length; i++)
            {
                    MySaveDataToDatabaseForList[i].TableName = "OA_Entries";
                    MySaveDataToDatabaseForList[i].ID_FieldName = "OA_EntriesID";
            }
        }

        #region ConstrucesEntriesSELECTForBalances()
        /// <summary>
        /// Returns one row per debitor/creditor id with the signed sum of its entries.
        /// CurrenciesIDs "-1" sums Equivalent2, "0" sums Equivalent, and anything else sums the
        /// entry Amount. AllCombineParenIDs "-" applies no parent filter, "" filters on
        /// ParentID=-1, and any other value is inserted as an IN list.
        /// </summary>
        private string ConstrucesEntriesSELECTForBalances(DPCCstruct pDPCCstruct, bool ConstructByParent = false, string AllCombineParenIDs = "", bool IsLastBalance = true)
        {
            bool GlueAND = false;
            string SELECTstr = "SELECT ";


            if (pDPCCstruct.CurrenciesIDs == "-1")
            {
                SELECTstr += "SUM(E.Equivalent2) AS Amount,";
            }
            else if (pDPCCstruct.CurrenciesIDs == "0")
            {
                SELECTstr += "SUM(E.Equivalent) AS Amount,";
            }
            else
            {
                SELECTstr += "SUM(E.Amount) AS Amount,";
            }

            // Conditions on A and T in WHERE reject rows where the RIGHT JOIN found no account or
            // transaction, because comparisons with NULL are not true.
            SELECTstr += "[A].[OA_DebitorCreditorID] AS [OA_DebitorCreditorID] FROM [OA_Accounts] AS [A] RIGHT JOIN ([OA_Transactions] AS [T] RIGHT JOIN [OA_Entries] AS [E] ON [T].[OA_TransactionsID] = [E].[OA_TransactionsID]) ON [A].[OA_AccountsID] = [E].[OA_AccountsID]";
            if (AllCombineParenIDs != "-")
            {
                SELECTstr += " WHERE [A].[OA_DebitorCreditorID]>0 AND " + (AllCombineParenIDs == "" ? "[A].[ParentID]=-1 " : "[A].[ParentID] IN (" + AllCombineParenIDs + ") ");
            }
            else
            {
                SELECTstr += " WHERE [A].[OA_DebitorCreditorID]>0 ";
            }
            SELECTstr += ConstructEntriesWHERE(pDPCCstruct, GlueAND, IsLastBalance);

            SELECTstr += " GROUP BY [A].[OA_DebitorCreditorID]";
            SELECTstr += " ORDER BY [A].[OA_DebitorCreditorID]";

            return SELECTstr;
        }

        #endregion

        #region ConstructEntriesWHERE()

        /// <summary>
        /// Every condition begins with " AND " because the caller's WHERE has already been opened.
        /// Delayed transactions (Delay not 0) are excluded.
        /// </summary>
        private string ConstructEntriesWHERE(DPCCstruct pDPCCstruct, bool GlueAND, bool IsLastBalance)
        {
            String WHEREstr = "";

            WHEREstr += " AND [T].[Delay]=0 ";
            // The upper bound is the midnight after the report date, so any time on that date is
            // included; a date at 14:30 still counts every transaction of that day.
            WHEREstr += " AND [T].[TransactionDate]<" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.Date.Date.AddDays(1), ActiveDatabase.isDBCompactEdition);

            // "0" and "-1" select equivalent sums across all currencies, so only other values
            // restrict entries to given currency ids.
            if (MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "" && pDPCCstruct.CurrenciesIDs != "0" && pDPCCstruct.CurrenciesIDs != "-1") WHEREstr += " AND [E].[OA_CurrenciesID] IN (" + ToIDList(pDPCCstruct.CurrenciesIDs) + ")";

            if (MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "") WHEREstr += " AND [E].[OA_CostCentreID] IN (" + ToIDList(pDPCCstruct.CostCentreIDs) + ")";
            if (MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostUnitIDs) != "") WHEREstr += " AND [E].[OA_CostUnitID] IN (" + ToIDList(pDPCCstruct.CostUnitIDs) + ")";
            return WHEREstr;
        }

        /// <summary>
        /// Keeps only items that parse as integers and rewrites them invariantly. For example, "5,
        /// x,7" gives "5,7". If nothing parses, "NULL" is returned, and IN (NULL) matches no rows.
        /// </summary>
        private string ToIDList(string IDs)
        {
            List<string> Values = new List<string>();
            foreach (string Item in IDs.Split(','))
            {
                long ID;
                if (long.TryParse(Item.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out ID)) Values.Add(ID.ToString(CultureInfo.InvariantCulture));
            }
            return Values.Count > 0 ? string.Join(",", Values) : "NULL";
        }
        #endregion
        /// <summary>
        /// Both sides are sorted by id, and each search starts at the last matched index, so
        /// matching walks forward through the view rows. A positive sum goes to Debit and a
        /// negative one to Credit with its sign flipped: -250 becomes Credit 250. A zero sum writes
        /// nothing and leaves HasResult untouched. The rows returned by Select are the table's own
        /// rows, so the writes land in ListDataTable.
        /// </summary>
        private void FillBalancesByID(ref DataTable ListDataTable, DPCCstruct pDPCCstruct)
        {
            System.Data.DataRow[] DataRow1s = ListDataTable.Select("", "[OA_DebitorCreditorID]");
            if ((ParentAccounts.Length == 1) && (ParentAccounts[0] == ""))
            {
                System.Data.DataRow[] DataRow2s = WorkingDataTableForList[1].Select("", "[OA_DebitorCreditorID]");
                int DataRow1sindex = 0;
                for (int i2 = 0; i2 < DataRow2s.Length; i2++)
                {
                    int index = MyDORVOTRO_Tools.FindInDataTable(DataRow1s, "OA_DebitorCreditorID", DataRow2s[i2]["OA_DebitorCreditorID"].ToString(), DataRow1sindex, false);
                    if (index > -1)
                    {
                        DataRow1sindex = index;
                        double Amount = MyDORVOTRO_Tools.GetDoubleValue(DataRow2s[i2]["Amount"].ToString());
                        if (Amount > 0)
                        {
                            DataRow1s[index]["Debit balance"] = Amount;
                            DataRow1s[index]["HasResult"] = true;
                        }
                        else if (Amount < 0)
                        {
                            DataRow1s[index]["Credit balance"] = Amount * -1;
                            DataRow1s[index]["HasResult"] = true;
                        }
                    }
                }
                return;
            }

            // Slot i1 fills the column pair named after ParentAccounts[i1-1], and the search index
            // restarts at 0 for each parent.
            for (int i1 = 1; i1 <= ParentAccounts.Length; i1++)
            {
                System.Data.DataRow[] DataRow2s = WorkingDataTableForList[i1].Select("", "[OA_DebitorCreditorID]");
                int DataRow1sindex = 0;
                for (int i2 = 0; i2 < DataRow2s.Length; i2++)
                {
                    int index = MyDORVOTRO_Tools.FindInDataTable(DataRow1s, "OA_DebitorCreditorID", DataRow2s[i2]["OA_DebitorCreditorID"].ToString(), DataRow1sindex, false);
                    if (index > -1)
                    {
                        DataRow1sindex = index;
                        double Amount = MyDORVOTRO_Tools.GetDoubleValue(DataRow2s[i2]["Amount"].ToString());
                        if (Amount > 0)
                        {
                            DataRow1s[index]["Debit " + ParentAccounts[i1 - 1]] = Amount;
                            DataRow1s[index]["HasResult"] = true;
                        }
                        else if (Amount < 0)
                        {
                            DataRow1s[index]["Credit " + ParentAccounts[i1 - 1]] = Amount * -1;
                            DataRow1s[index]["HasResult"] = true;
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Walks backwards so that a Delete that removes a row at once does not shift rows still to
        /// be visited. With no parents, Fill has already written the final balance columns, so only
        /// the zero-row removal applies.
        /// </summary>
        private void LastBalanceAndRemoveZeroResults(ref DataTable ListDataTable, DPCCstruct pDPCCstruct)
        {
            for (int i3 = ListDataTable.Rows.Count - 1; i3 >= 0; i3--)
            {
                if (MyDORVOTRO_Tools.GetBooleanValue(ListDataTable.Rows[i3]["HasResult"].ToString()))
                {
                    if ((ParentAccounts.Length != 1) || (ParentAccounts[0] != ""))
                    {
                        double LastDebitBalance = 0;
                        double LastCreditBalance = 0;
                        // Debit and credit are summed across all parents and only the difference
                        // is kept, rounded to 8 places. Example: Debit 1200 = 500 and Credit 1300
                        // = 200 give Debit balance 300. Equal sums write Credit balance 0.
                        for (int i = 1; i <= ParentAccounts.Length; i++)
                        {
                            LastDebitBalance += MyDORVOTRO_Tools.GetDoubleValue(ListDataTable.Rows[i3]["Debit " + ParentAccounts[i - 1]].ToString());
                            LastCreditBalance += MyDORVOTRO_Tools.GetDoubleValue(ListDataTable.Rows[i3]["Credit " + ParentAccounts[i - 1]].ToString());
                        }

                        if (LastDebitBalance > LastCreditBalance)
                        {
                            ListDataTable.Rows[i3]["Debit balance"] = Math.Round(LastDebitBalance - LastCreditBalance, 8);
                        }

                        else
                        {
                            ListDataTable.Rows[i3]["Credit balance"] = Math.Round(LastCreditBalance - LastDebitBalance, 8);
                        }
                    }
                }
                else
                {
                    // A row without HasResult had no non-zero sum under any parent, and it is kept
                    // only when ShowZeroResults is set.
                    if (!pDPCCstruct.ShowZeroResults) ListDataTable.Rows[i3].Delete();

                }
            }
        }
        private bool DetectHasRezult(DataRow Dr, DPCCstruct pDPCCstruct)
        {
            if (pDPCCstruct.ShowStockValues && MyDORVOTRO_Tools.GetDoubleValue(Dr["Stock balance"].ToString()) != 0) return true;
            if (pDPCCstruct.CurrenciesIDs == "0")
            {
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Debit equivalent"].ToString()) != 0) return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Credit equivalent"].ToString()) != 0) return true;
            }
            if (pDPCCstruct.CurrenciesIDs == "-1")
            {
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Debit equivalent2"].ToString()) != 0) return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Credit equivalent2"].ToString()) != 0) return true;
            }
            else
            {

                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Debit balance"].ToString()) != 0) return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Credit balance"].ToString()) != 0) return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Debit equivalent"].ToString()) != 0) return true;
                if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Credit equivalent"].ToString()) != 0) return true;
                if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency)
                {
                    if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Debit equivalent2"].ToString()) != 0) return true;
                    if (MyDORVOTRO_Tools.GetDoubleValue(Dr["Credit equivalent2"].ToString()) != 0) return true;
                }
            }
            return false;
        }
        #endregion
        #endregion
    }
}
