/*
 * Builds a cross-tab turnover report over the chart of accounts. Each row is an account from the
 * ViewChessReport view, and each added numeric column is named after an account; a cell sums the
 * entries that link the row's account to the column's account for the chosen period, currency and
 * cost filters. ListFillData sets up two read specifications, one for the view and one for an
 * aggregated SQL query over OA_Entries. ListRefresh then reads both through DORVOTRO_Tools and
 * runs AddAdditionalFields, FillTurnsByID, SumUp and RemoveZeroResults in that order. The account
 * columns, the Statistics flags and the StatisticsParents map are built together and looked up by
 * the same account names. Amounts on accounts without a list row go to their nearest listed
 * ancestor, and totals are rolled up from children to parents along both rows and columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalmeBex;
using OA_BusinessObject;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;
using System.Data.SqlServerCe;
using System.Data;
using System.Data.SqlClient;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM; Dispose clears the working tables and disposes the two helper tool objects
    /// the instance creates.
    /// </summary>
    [ComVisible(true)]
    public class ChessReport : IDisposable
    {
        #region Declaration

        /// <summary>
        /// View read into the row list; the same name goes to GetViewPermission and is matched in
        /// OA_Views.
        /// </summary>
        public string ViewName = "ViewChessReport";
        public string TableName = "OA_Accounts";
        /// <summary>
        /// Key column of the view rows, set as the ID field of read slot 0.
        /// </summary>
        public string IDFieldName = "OA_AccountsID";

        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        DataBase ActiveDatabase;
        bool IsExternalDBTransaction;

        /// <summary>
        /// Aggregated turnover rows read through slot 1, one row per combination of account and
        /// correspondent account, with a summed Amount.
        /// </summary>
        DataTable Entries = new System.Data.DataTable();
        /// <summary>
        /// Index of the first dynamic account column, one past HasResult, so every column from here
        /// to the end is an amount column that SumUp adds up; HasResult at index 9 gives 10.
        /// </summary>
        public int BaseTableColumnsCount = 0;
        Tools BO_Tools = new Tools();

        /// <summary>
        /// Two read specifications created by ListFillData: slot 0 reads the view and slot 1 the
        /// aggregated entries; PageCount and RowCount read slot 0.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// Receives the tables read for the two slots, in the same order.
        /// </summary>
        private System.Data.DataTable[] WorkingDataTableForList;

        /// <summary>
        /// Adapters handed by reference to ReadDataFromDatabase, one for SQL Server and one for SQL
        /// Server Compact.
        /// </summary>
        SqlDataAdapter DBSqlDataAdapter;
        SqlCeDataAdapter DBCeSqlCeDataAdapter;

        public System.Data.DataTable EntriesByParent = new DataTable();
        string AllCombineParenIDs = "";
        /// <summary>
        /// Every list row sorted by OA_AccountsID, captured at the start of FillTurnsByID;
        /// FindParentByID and FindParentByAccount return indexes into this array.
        /// </summary>
        DataRow[] ListDataTableDR;
        public bool FilterIsByAccountsID = false;
        /// <summary>
        /// Single-row table with one Boolean column per account column; a cell becomes true once
        /// that column receives an amount, and RemoveZeroResults drops columns whose cell is still
        /// DBNull.
        /// </summary>
        public System.Data.DataTable Statistics = new DataTable();
        /// <summary>
        /// Single-row table that maps each account column name to its parent account's name, used
        /// by SumUp to roll columns up the tree.
        /// </summary>
        System.Data.DataTable StatisticsParents = new DataTable();

        private SqlCeDataAdapter BranchesCeAdapter;
        private SqlCeCommandBuilder BranchesCeCommandBuilder;

        private System.Data.DataTable BranchesDataTable = new System.Data.DataTable();
        private SqlDataAdapter BranchesAdapter;
        private SqlCommandBuilder BranchesCommandBuilder;

        private int OA_TreeBranchesIdentityID;
        private System.Data.DataTable NotLeafeIDs = new System.Data.DataTable();

        #endregion
        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing true it drops the report tables and disposes the helper tools; with false
        /// it releases nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing) 
        {
            if (disposing) 
            {
                WorkingDataTableForList = null;
                Entries = null;
                EntriesByParent = null;
                Statistics = null;
                StatisticsParents = null;

                MyDORVOTRO_Tools.Dispose();
                BO_Tools.Dispose();
            }
        }



        /// <summary>
        /// Needs ListFillData to have created the read slots first, since until then the array
        /// field is null; the value comes from the view read in slot 0.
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
        /// Same precondition as PageCount; the row count comes from the view read in slot 0.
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
        /// Wraps ListFillData with a fresh table and the structure of pDPCC. The success flag is
        /// discarded, so on failure the caller gets whatever table ListRefresh assigned, possibly
        /// one with no rows.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable myRetVal = new DataTable();
            ListFillData(pActiveDataBase, ref myRetVal, pDPCC.Structure, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return myRetVal;
        }

        /// <summary>
        /// Recreates both read slots on each call. Slot 0 reads the view ordered by level then
        /// account, with the requested top count and page. Slot 1 reads entries and is flagged as
        /// not for update.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, DPCCstruct pDPCCstruct, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;

            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTableForList = new DataTable[2];

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].ORDERBY_String = "[Level],[Account]";
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            MySaveDataToDatabaseForList[1].TableName = "OA_Entries";
            MySaveDataToDatabaseForList[1].ID_FieldName = "OA_EntriesID";
            MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, pDPCCstruct);
        }

        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, DPCCstruct pDPCCstruct)
        {
            // The incoming filter is replaced by this fixed one, so the list holds only accounts
            // with no item and no debtor/creditor link; FillTurnsByID later maps entries on such
            // linked accounts to their parent rows.
            Filter_String = "[ViewChessReport].[OA_ItemsID] Is null AND [ViewChessReport].[OA_DebitorCreditorID] Is null ";

            MyDORVOTRO_Tools.InitDPCCstruct(ref pDPCCstruct, true, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            Tools myTool = new Tools();
            // If the period start fails the start date check, the error is logged and WHERE 1=2
            // makes the view read return no rows.
            if (!myTool.CheckStartDate(ActiveDatabase, pDPCCstruct.DiapazonStartDate))
            {
                ActiveDatabase.ErrorAdd(51123, "", "<T>Period start date</T> <d>" + pDPCCstruct.DiapazonStartDate + "</d>\n<T>Start date</T> <d>" + myTool.GetStartDate(ActiveDatabase) + "</d>\n\n<T>See [Start date] in menu: [Tasks] - [Accounting] - [Parameters] - [Start balances] - [Start balances by chart of accounts]</T>", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // The sort string given here replaces the level/account order set in ListFillData,
                // even when it is empty.
                MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
                // The fixed filter is passed through GetViewPermission before it becomes the
                // view's WHERE.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);
                // Slot 1 reads the aggregated turnover SQL rather than the plain table, ordered by
                // account ID.
                MySaveDataToDatabaseForList[1].SQL_SELECT_String = ConstrucesEntriesSELECT(pDPCCstruct, "", false);
                MySaveDataToDatabaseForList[1].ORDERBY_String = "OA_AccountsID";
            }
            myTool.Dispose();
            myTool = null;

            FilterIsByAccountsID = false;

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");

                // After a failed read it retries with WHERE 1=2 and no sort, so a table with no
                // rows can still be handed back; the retry's result is not checked.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { }
                return false;
            }

            ListDataTable = WorkingDataTableForList[0];
            Entries = WorkingDataTableForList[1];
            BaseTableColumnsCount = MyDORVOTRO_Tools.GetColumnIndexInDatatable(WorkingDataTableForList[0], "HasResult") + 1;
            // The order matters: columns must exist before FillTurnsByID writes into them, and
            // SumUp needs BaseTableColumnsCount and the filled Statistics row.
            AddAdditionalFields(ref ListDataTable);
            // If filling fails, rows and columns are still trimmed and committed, but no roll-up
            // runs and false is returned.
            if (!FillTurnsByID(ref ListDataTable, pDPCCstruct))
            {
                RemoveZeroResults(ref ListDataTable, pDPCCstruct);
                ListDataTable.AcceptChanges();
                return false;
            }
            SumUp(ref ListDataTable, pDPCCstruct);

            RemoveZeroResults(ref ListDataTable, pDPCCstruct);
            // AcceptChanges commits the computed cells and turns rows marked by Delete into actual
            // removals.
            ListDataTable.AcceptChanges();
            return true;
        }

        /// <summary>
        /// Builds the amount columns depth-first from each root account (ParentID 0), in account
        /// order, so a parent's column always comes before its children's. Both statistics tables
        /// are recreated here, and the Statistics row is added only after all columns exist.
        /// </summary>
        private void AddAdditionalFields(ref DataTable ListDataTable)
        {
            Statistics = null;
            StatisticsParents = null;
            
            Statistics = new System.Data.DataTable();
            StatisticsParents = new System.Data.DataTable();

            StatisticsParents.Columns.Add("Account", System.Type.GetType("System.String"));
            // StatisticsParents gets its single row before any account column; columns added later
            // extend that row with DBNull values.
            StatisticsParents.Rows.Add();

            DataRow[] Rows = ListDataTable.Select("ParentID=0", "Account");
            for (int i = 0; i < Rows.Length; i++)
            {
                string Acc = Rows[i]["Account"].ToString();
                try
                {
                    // A root with a null or empty account name is skipped, and its subtree with
                    // it.
                    if (!System.DBNull.Value.Equals(Rows[i]["Account"]) && Rows[i]["Account"].ToString() != "")
                    {
                        RealAddAdditionalFields(ref ListDataTable, Rows[i]["OA_AccountsID"].ToString(), Rows[i]["Account"].ToString(), Rows[i]["Parent account"].ToString());
                    }
                }
                catch (Exception Ex)
                {
                    ActiveDatabase.ErrorAdd(-1, "Error!", Ex.Message, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "FillTurnsByID", "JaldaDor");
                }
            }
            Statistics.Rows.Add();
        }

        /// <summary>
        /// Adds a Double column named after the account, records the parent's name, then recurses
        /// into the child rows of pID. If the column already exists, the Add throws and the whole
        /// subtree is skipped, so a repeated account name yields one column only.
        /// </summary>
        private void RealAddAdditionalFields(ref DataTable ListDataTable, string pID, string pAccount, string pParentAccount)
        {
            try
            {
                ListDataTable.Columns.Add(pAccount, typeof(System.Double));
            }
            catch
            {
                //Error, column exists
                return;
            }
            
            Statistics.Columns.Add(pAccount, typeof(System.Boolean));
            StatisticsParents.Columns.Add(pAccount, typeof(System.String));
            StatisticsParents.Rows[0][pAccount] = pParentAccount;

            // Children are found by ParentID among the list rows only, so accounts kept out of the
            // view get no column.
            DataRow[] Rows = ListDataTable.Select("[ParentID]=" + pID, "Account");
            for (int i = 0; i < Rows.Length; i++)
            {
                RealAddAdditionalFields(ref ListDataTable, Rows[i]["OA_AccountsID"].ToString(), Rows[i]["Account"].ToString(), Rows[i]["Parent account"].ToString());
            }
        }

        /// <summary>
        /// Trims the text and strips a leading WHERE keyword in any case: " where X=1 " becomes
        /// "X=1". A bare "WHERE " trims to 5 characters and comes back as "WHERE".
        /// </summary>
        private string Remove_WHERE(string EntriesFilter_String)
        {
            string RetVal = EntriesFilter_String.Trim();
            if (RetVal.Length > 6)
            {
                if (RetVal.ToUpper().Substring(0, 6) == "WHERE ")
                {
                    RetVal = RetVal.Substring(6);
                }
            }
            return RetVal;
        }

        /// <summary>
        /// Builds the shared entry conditions, opened by AND or WHERE as GlueAND chooses. It keeps
        /// non-delayed subordinate entries (MainEntry=0) between balance accounts and leaves out
        /// start-balance transactions. It also bounds the date to the half-open range start &lt;=
        /// date &lt; end.
        /// </summary>
        private string ConstructEntriesWHERE(DPCCstruct pDPCCstruct, bool GlueAND, bool IsStartBalance)
        {
            string RetVal = "";
            if (GlueAND)
            {
                RetVal = " AND ";
            }
            else
            {
                RetVal = " WHERE ";
            }
            RetVal += " [T].[Delay]=0 AND [E].[MainEntry]=0 AND [A].[Nonbalance]=0 AND [C].[Nonbalance]=0 ";

            if (!pDPCCstruct.IncludeInternalTurns)
            {
                RetVal += " AND [E].[InternalTurnOver]=0";
            }

            RetVal += " AND [T].[IsStartBalance]=0";

            RetVal += " AND [T].[TransactionDate]>=" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition);
            RetVal += " AND [T].[TransactionDate]<" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition);

            // A currency list filters entries only when it names currencies; "0" and "-1" instead
            // select the Equivalent and Equivalent2 columns in ConstrucesEntriesSELECT.
            if (MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "" && pDPCCstruct.CurrenciesIDs != "0" && pDPCCstruct.CurrenciesIDs != "-1")
            {
                RetVal += " AND [E].[OA_CurrenciesID] IN (" + ToIDList(pDPCCstruct.CurrenciesIDs) + ")";
            }

            if (MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "")
            {
                RetVal += " AND [E].[OA_CostCentreID] IN (" + ToIDList(pDPCCstruct.CostCentreIDs) + ")";
            }

            if (MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostUnitIDs) != "")
            {
                RetVal += " AND [E].[OA_CostUnitID] IN (" + ToIDList(pDPCCstruct.CostUnitIDs) + ")";
            }

            return RetVal;
        }

        /// <summary>
        /// Rebuilds a comma-separated ID list as invariant integers for an IN clause, dropping
        /// empty items: " 3, 7 ,,12" gives "3,7,12". If any item is not an integer, or none remain,
        /// it returns NULL, so IN (NULL) matches no rows.
        /// </summary>
        private string ToIDList(string IDs)
        {
            List<string> Parts = new List<string>();
            foreach (string Part in IDs.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string Trimmed = Part.Trim();
                if (Trimmed == "")
                {
                    continue;
                }
                long ID;
                if (!long.TryParse(Trimmed, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out ID))
                {
                    return "NULL";
                }
                Parts.Add(ID.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            return Parts.Count > 0 ? string.Join(",", Parts) : "NULL";
        }

        
        /// <summary>
        /// Unions a debit half and a credit half, then regroups them by account, parent, item and
        /// debtor/creditor, plus the same four values for the correspondent, summing Amount. The
        /// value column follows CurrenciesIDs: a currency list or an empty value uses Amount, "0"
        /// uses Equivalent, and "-1" uses Equivalent2 under the dual register currency license.
        /// </summary>
        private string ConstrucesEntriesSELECT(DPCCstruct pDPCCstruct, string AllCombineParenIDs = "", bool IsStartBalance = true)
        {
            string MySql = "";
            MySql = "SELECT SUM(Amount) AS Amount,OA_AccountsID,ParentID,OA_ItemsID,OA_DebitorCreditorID,CorrAccount,CorrParent,CorrOA_ItemsID,CorrOA_DebitorCreditorID FROM (";
            if (pDPCCstruct.CurrenciesIDs != "-1" && pDPCCstruct.CurrenciesIDs != "0")
            {
                // Debit half: positive non-reversed amounts and negative reversed ones, listed
                // under the entry's own account with the main entry's account as correspondent.
                MySql += "SELECT SUM([E].[Amount]) AS Amount," + ConstrucFROM_And_WHERE("(([E].[Amount]>0 AND [E].[IsReverseEntry]=0) OR ([E].[Amount]<0 AND [E].[IsReverseEntry]<>0))", pDPCCstruct, AllCombineParenIDs, true); 
                MySql += " UNION ALL ";
                // Credit half: the opposite signs, negated, with the account roles swapped. A
                // non-reversed -100 on account A, whose main entry is on account C, adds +100 to
                // row C under correspondent A.
                MySql += "SELECT CAST(SUM([E].[Amount])AS float)*(-1) AS Amount," + ConstrucFROM_And_WHERE("(([E].[Amount]<0 AND [E].[IsReverseEntry]=0) OR ([E].[Amount]>0 AND [E].[IsReverseEntry]<>0)) ", pDPCCstruct, AllCombineParenIDs, false) + "  ";
            }
            else if (pDPCCstruct.CurrenciesIDs == "0")
            {
                MySql += "SELECT SUM([E].[Equivalent]) AS Amount," + ConstrucFROM_And_WHERE("(([E].[Equivalent]>0 AND [E].[IsReverseEntry]=0) OR ([E].[Equivalent]<0 AND [E].[IsReverseEntry]<>0))", pDPCCstruct, AllCombineParenIDs, true); 
                MySql += " UNION ALL ";
                MySql += "SELECT CAST(SUM([E].[Equivalent]) AS float)*(-1) AS Amount," + ConstrucFROM_And_WHERE("(([E].[Equivalent]<0 AND [E].[IsReverseEntry]=0) OR ([E].[Equivalent]>0 AND [E].[IsReverseEntry]<>0))", pDPCCstruct, AllCombineParenIDs, false) + "  ";
            }
            else if (pDPCCstruct.CurrenciesIDs == "-1" && ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency)
            {
                MySql += "SELECT SUM([E].[Equivalent2]) AS Amount," + ConstrucFROM_And_WHERE("(([E].[Equivalent2]>0 AND [E].[IsReverseEntry]=0) OR ([E].[Equivalent2]<0 AND [E].[IsReverseEntry]<>0))", pDPCCstruct, AllCombineParenIDs, true); 
                MySql += " UNION ALL ";
                MySql += "SELECT CAST(SUM([E].[Equivalent2]) AS float)*(-1) AS Amount," + ConstrucFROM_And_WHERE("(([E].[Equivalent2]<0 AND [E].[IsReverseEntry]=0) OR ([E].[Equivalent2]>0 AND [E].[IsReverseEntry]<>0))", pDPCCstruct, AllCombineParenIDs, false) + "  ";
            }
            MySql += ") AS [AA] GROUP BY [AA].[OA_AccountsID],[AA].[ParentID],[AA].[OA_ItemsID],[AA].[OA_DebitorCreditorID],[AA].[CorrAccount],[AA].[CorrParent],[AA].[CorrOA_ItemsID],[AA].[CorrOA_DebitorCreditorID]";
            return MySql;
        }
            
        /// <summary>
        /// Returns everything after the value column: the key columns, the join chain, WHERE and
        /// GROUP BY. E is the entry, CE its main entry via MainEntryID, C the main entry's account,
        /// A the entry's account and T the transaction; the right joins keep every E row. IsDebit
        /// chooses whether A or C is the reported account, and D is the correspondent's parent in
        /// both cases.
        /// </summary>
        private string ConstrucFROM_And_WHERE(string NecessaryWHERE, DPCCstruct pDPCCstruct, string AllCombineParenIDs = "", bool IsDebit = true)
        {
            string MySql = "";

            if (IsDebit)
            {
                MySql = "[A].[OA_AccountsID] AS [OA_AccountsID], [A].[ParentID] AS [ParentID], [A].[OA_ItemsID] AS [OA_ItemsID], [A].[OA_DebitorCreditorID] AS [OA_DebitorCreditorID],[C].[Account] AS [CorrAccount], [D].[Account] AS [CorrParent],[C].[OA_ItemsID] AS [CorrOA_ItemsID], [C].[OA_DebitorCreditorID] AS [CorrOA_DebitorCreditorID] FROM [OA_Accounts] AS [A] RIGHT JOIN ([OA_Transactions] AS [T]  RIGHT JOIN ([OA_Accounts] AS [D]  RIGHT JOIN ([OA_Accounts] AS [C]  RIGHT JOIN ([OA_Entries] AS [CE]  RIGHT JOIN [OA_Entries] AS [E]  ON [CE].[OA_EntriesID] = [E].[MainEntryID])  ON [C].[OA_AccountsID] = [CE].[OA_AccountsID]) ON [D].[OA_AccountsID] = [C].[ParentID]) ON [T].[OA_TransactionsID] = [E].[OA_TransactionsID])  ON [A].[OA_AccountsID] = [E].[OA_AccountsID] ";
            }
            else
            {
                MySql = "[C].[OA_AccountsID] AS [OA_AccountsID], [C].[ParentID] AS [ParentID], [C].[OA_ItemsID] AS [OA_ItemsID], [C].[OA_DebitorCreditorID] AS [OA_DebitorCreditorID],[A].[Account] AS [CorrAccount], [D].[Account] AS [CorrParent],[A].[OA_ItemsID] AS [CorrOA_ItemsID], [A].[OA_DebitorCreditorID] AS [CorrOA_DebitorCreditorID] FROM [OA_Accounts] AS [D] RIGHT JOIN ([OA_Accounts] AS [A]  RIGHT JOIN ([OA_Transactions] AS [T]  RIGHT JOIN ([OA_Accounts] AS [C]  RIGHT JOIN ([OA_Entries] AS [CE]  RIGHT JOIN [OA_Entries] AS [E]  ON [CE].[OA_EntriesID] = [E].[MainEntryID])  ON [C].[OA_AccountsID] = [CE].[OA_AccountsID]) ON [T].[OA_TransactionsID] = [E].[OA_TransactionsID])  ON [A].[OA_AccountsID] = [E].[OA_AccountsID])  ON [D].[OA_AccountsID] = [A].[ParentID] ";
            }

            // NecessaryWHERE opens the clause, so ConstructEntriesWHERE is glued on with AND.
            MySql += " WHERE " + NecessaryWHERE;
            MySql += ConstructEntriesWHERE(pDPCCstruct, true, IsDebit);

            if (IsDebit)
            {
                // The GROUP BY lists exactly the non-aggregated columns selected in the matching
                // branch.
                MySql += " GROUP BY [A].[OA_AccountsID],[A].[ParentID],[A].[OA_ItemsID],[A].[OA_DebitorCreditorID],[C].[Account],[D].[Account],[C].[OA_ItemsID],[C].[OA_DebitorCreditorID]";
            }
            else
            {
                MySql += " GROUP BY [C].[OA_AccountsID],[C].[ParentID],[C].[OA_ItemsID],[C].[OA_DebitorCreditorID],[A].[Account],[D].[Account],[A].[OA_ItemsID],[A].[OA_DebitorCreditorID]";
            }
            return MySql;
        }

        /// <summary>
        /// Reads this view's declaration text from OA_Views over the Compact connection, with
        /// quotes in the name doubled.
        /// </summary>
        private string getViewDeclaration()
        {
            return MyDORVOTRO_Tools.GetValue(("ViewDeclaration"), ("OA_Views"), " ViewName =N'" + (ViewName ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
        }

        /// <summary>
        /// Writes each aggregated entry into the list: the row is the entry's account, and the
        /// column is named after its correspondent account. Returns false only when an exception is
        /// caught; entries whose row or column cannot be resolved are skipped.
        /// </summary>
        private bool FillTurnsByID(ref DataTable ListDataTable, DPCCstruct pDPCCstruct)
        {
            try
            {
                ListDataTableDR = ListDataTable.Select("", "OA_AccountsID");
                for (int i = 0; i < Entries.Rows.Count; i++)
                {
                    bool ColFoundinListDataTable = false;
                    string ColName = "";

                    DataRow CurrentEntry = Entries.Rows[i];

                    string SearchID = CurrentEntry["OA_AccountsID"].ToString();
                    // An account with a parent and an item or debtor/creditor link has no row of
                    // its own, because of ListRefresh's fixed filter, so its amount goes to the
                    // parent's row.
                    if (MyDORVOTRO_Tools.GetIntValue(CurrentEntry["ParentID"].ToString()) != 0)
                    {
                        if (!System.DBNull.Value.Equals(CurrentEntry["OA_ItemsID"]) || !System.DBNull.Value.Equals(CurrentEntry["OA_DebitorCreditorID"]))
                        {
                            SearchID = CurrentEntry["ParentID"].ToString();
                        }
                    }

                    int RowIndex = MyDORVOTRO_Tools.FindInDataTable(ListDataTableDR, "OA_AccountsID", SearchID);

                    // Not found directly, so fall back to the nearest ancestor present in the
                    // list.
                    if (RowIndex == -1)
                    {
                        RowIndex = FindParentByID(SearchID);
                    }

                    if (RowIndex > -1)
                    {
                        ColName = CurrentEntry["CorrAccount"].ToString();
                        // Same mapping for the column: a correspondent with an item or
                        // debtor/creditor link is shown under its parent account's name.
                        if (!System.DBNull.Value.Equals(CurrentEntry["CorrParent"]))
                        {
                            if (!System.DBNull.Value.Equals(CurrentEntry["CorrOA_ItemsID"]) || !System.DBNull.Value.Equals(CurrentEntry["CorrOA_DebitorCreditorID"]))
                            {
                                ColName = CurrentEntry["CorrParent"].ToString();
                            }
                        }
                        ColFoundinListDataTable = MyDORVOTRO_Tools.CheckColumnExistanceInDataTable(ListDataTable, ColName);
                    }
                    // When the column is missing, or the row was not found and ColName is still
                    // empty, look up the nearest listed ancestor by account name; this may rename
                    // ColName.
                    if (!ColFoundinListDataTable)
                    {
                        ColFoundinListDataTable = FindParentByAccount(ref ColName);
                    }

                    // An amount is added only when both the row and the column were resolved.
                    if (RowIndex > -1)
                    {
                        if (ColFoundinListDataTable)
                        {
                            DataRow RowToReflect = ListDataTableDR[RowIndex];
                            ReflectValue(RowToReflect, CurrentEntry, ColName);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", Ex.Message, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "FillTurnsByID", "JaldaDor");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds the entry amount to the cell, reading both values through GetDoubleValue. It then
        /// flags the row as having a result and the column as used, which SumUp and
        /// RemoveZeroResults rely on.
        /// </summary>
        private void ReflectValue(DataRow DR_To, DataRow DR_From, string ColName)
        {
            DR_To[ColName] = MyDORVOTRO_Tools.GetDoubleValue(DR_To[ColName].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_From["Amount"].ToString(), 8);
            DR_To["HasResult"] = true;
            Statistics.Rows[0][ColName] = true;
        }

        /// <summary>
        /// Collects the account's ancestor IDs, loads them ordered by Level descending, and returns
        /// the index in ListDataTableDR of the first one listed. Logs an error and returns -1 when
        /// no ancestor is in the list.
        /// </summary>
        private int FindParentByID(string lOA_AccountsID)
        {
            int RowIndex = -1;

            string myAccountId = "";

            MyDORVOTRO_Tools.GetAncestryIDs(ref myAccountId, "OA_Accounts", "OA_AccountsID", lOA_AccountsID, false, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            DataTable myTable = new DataTable();
            // myAccountId goes into the IN list exactly as GetAncestryIDs returned it.
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID],[Account] FROM [OA_Accounts] WHERE [OA_AccountsID] IN (" + myAccountId + ") ORDER BY [Level] DESC", myTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            for (int i = 0; i < myTable.Rows.Count; i++)
            {
                RowIndex = MyDORVOTRO_Tools.FindInDataTable(ListDataTableDR, "OA_AccountsID", myTable.Rows[i]["OA_AccountsID"].ToString());
                if (RowIndex > -1)
                {
                    myTable = null;
                    return RowIndex;
                }
            }

            myTable = null;
            ActiveDatabase.ErrorAdd(-1, "Error!", "Can not find OA_AccountsID [" + lOA_AccountsID + "] in chart of accounts!", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "FillTurnsByID", "JaldaDor");
            return -1;
        }

        /// <summary>
        /// Resolves the account ID from its name, with quotes doubled, then sets ColName to the
        /// account name of its nearest listed ancestor and returns true. ColName is left unchanged
        /// when none is found.
        /// </summary>
        private bool FindParentByAccount(ref string ColName)
        {
            string AccountID = MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "Account = N'" + ColName.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            int RowIndex = FindParentByID(AccountID);
            if (RowIndex != -1)
            { 
                ColName = ListDataTableDR[RowIndex]["Account"].ToString();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rolls amounts up the account tree in two passes: first rows, child into parent, then
        /// columns, child account's column into the parent account's column. Only the dynamic
        /// columns from BaseTableColumnsCount on are touched.
        /// </summary>
        private void SumUp(ref DataTable ListDataTable, DPCCstruct pDPCCstruct)
        {
            // A primary key on OA_AccountsID is set for the duration of the roll-up so Rows.Find
            // can locate parents by ID.
            ListDataTable.CaseSensitive = true;
            ListDataTable.PrimaryKey = new DataColumn[] { ListDataTable.Columns["OA_AccountsID"] };

            DataRow DR_Parent = null;
            DataRow DR_Child = null;
            DataRow[] rows;
            // Sorted by Level and ParentID and walked backwards, so the highest Level comes first
            // and siblings are adjacent. Each parent therefore has all its children added before
            // it is itself added to its own parent.
            rows = ListDataTable.Select("", "[Level],[ParentID]");

            int OldParentID = -1;
            for (int i = rows.Length - 1; i >= 0; i--)
            {
                DR_Child = rows[i];
                if (MyDORVOTRO_Tools.GetBooleanValue(DR_Child["HasResult"].ToString()))
                {
                    // The parent lookup is reused while consecutive rows share a ParentID.
                    if (OldParentID != MyDORVOTRO_Tools.GetIntValue(DR_Child["ParentID"].ToString()))
                    {
                        DR_Parent = ListDataTable.Rows.Find(DR_Child["ParentID"].ToString());
                        OldParentID = MyDORVOTRO_Tools.GetIntValue(DR_Child["ParentID"].ToString());
                    }
                    // Example: a child with 50 in column X and its parent with 10 leave the parent
                    // at 60. The parent is then flagged HasResult, so its 60 moves on to the
                    // grandparent when the loop reaches the lower Level.
                    if (DR_Parent != null)
                    {
                        string Account = DR_Parent["Account"].ToString();
                        for (int j = ListDataTable.Columns.Count - 1; j >= BaseTableColumnsCount; j--)
                        {
                            string SumUpColumnName = ListDataTable.Columns[j].ColumnName;
                            if (MyDORVOTRO_Tools.GetDoubleValue(DR_Child[SumUpColumnName].ToString(), 8) != 0)
                            {
                                DR_Parent[SumUpColumnName] = MyDORVOTRO_Tools.GetDoubleValue(DR_Parent[SumUpColumnName].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(DR_Child[SumUpColumnName].ToString(), 8);
                            }
                        }
                        DR_Parent["HasResult"] = true;
                    }
                    else
                    {
                        // A result row whose parent is not in the list is marked as a root.
                        DR_Child["IsRoot"] = true;
                    }
                }
            }

            try
            {
                // Columns were created parent before child, so walking them backwards folds each
                // child column into its parent's column before the parent is folded into its own.
                // The receiving column is flagged in Statistics so it survives RemoveZeroResults,
                // and any exception in this pass is swallowed.
                for (int i = StatisticsParents.Columns.Count - 1; i >= 0; i--)
                {
                    string ColumnName = StatisticsParents.Columns[i].ColumnName;
                    if (ColumnName != "")
                    {
                        if (MyDORVOTRO_Tools.GetBooleanValue(Statistics.Rows[0][ColumnName].ToString()))
                        {
                            string FindParentForColumnName = StatisticsParents.Rows[0][ColumnName].ToString();
                            if (FindParentForColumnName != "")
                            {
                                for (int j = 0; j < ListDataTable.Rows.Count; j++)
                                {
                                    DataRow CurrentRow = ListDataTable.Rows[j];
                                    if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow[ColumnName].ToString(), 8) != 0)
                                    {
                                        CurrentRow[FindParentForColumnName] = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow[FindParentForColumnName].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(CurrentRow[ColumnName].ToString(), 8);
                                        Statistics.Rows[0][FindParentForColumnName] = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }



            // The key is removed; setting it had made OA_AccountsID non-nullable, so nulls are
            // allowed again.
            ListDataTable.PrimaryKey = null;
            ListDataTable.Columns["OA_AccountsID"].AllowDBNull = true;
        }

        /// <summary>
        /// When zero results are hidden, drops every account column whose Statistics flag is still
        /// DBNull and marks every row without HasResult as deleted; the caller's AcceptChanges then
        /// removes those rows. Both loops run backwards, so removals do not shift the indexes still
        /// to be visited.
        /// </summary>
        private void RemoveZeroResults(ref DataTable ListDataTable, DPCCstruct pDPCCstruct)
        {
            if (!pDPCCstruct.ShowZeroResults)
            {
                for (int i = Statistics.Columns.Count - 1; i >= 0; i--)
                {
                    string ColumnName = Statistics.Columns[i].ColumnName;
                    if (System.DBNull.Value.Equals(Statistics.Rows[0][ColumnName]))
                    {
                        ListDataTable.Columns.Remove(ColumnName);
                    }
                }


                for (int i = ListDataTable.Rows.Count - 1; i >= 0; i--)
                {
                    if (!MyDORVOTRO_Tools.GetBooleanValue(ListDataTable.Rows[i]["HasResult"].ToString()))
                    {
                        ListDataTable.Rows[i].Delete();
                    }
                }
            }
        }
    }
}
