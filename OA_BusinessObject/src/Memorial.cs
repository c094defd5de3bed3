/*
 * Builds a summary of one memorial: its accounting entries are read from the ViewOA_Memorial view,
 * each entry's account and correspondent account are rolled up the OA_Accounts parent chain to a
 * requested level, and amounts are summed per distinct debit/credit account pair into a
 * seven-column DataTable. GetDataTable or ListFillData must run before ListRefresh, PageCount or
 * RowCount, because they set ActiveDatabase and create the two-slot query array. Slot 0 holds the
 * entry query and slot 1 the account list. ListRefresh loads both result sets, keeps the accounts
 * in AccountsInfo and lets SelectAccountByLevel walk them for every entry. ConstrucesEntriesWHERE
 * and SQLIDList build the date, currency and cost filters.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.IO;
using System.Security.Cryptography;
using System.Reflection;
using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM. Dispose releases MyORIS_Tools, so each instance should be disposed once its
    /// lists are no longer needed.
    /// </summary>
    [ComVisible(true)]
    public class Memorial : IDisposable
    {
        /// <summary>
        /// The filters built in ListRefresh and ConstrucesEntriesWHERE hard-code [ViewOA_Memorial]
        /// as the column prefix. Changing this value alone leaves those filters naming the old
        /// view.
        /// </summary>
        public string ViewName = "ViewOA_Memorial";
        /// <summary>
        /// Only passed, together with ViewName, to IsTableReadable for the read-permission checks;
        /// no rows are read from it here.
        /// </summary>
        public string TableName = "OA_Entries";

        /// <summary>
        /// Key column of the view. It is set on the entry query, and ListSynchronizeOneRecord uses
        /// it to find the row to refresh.
        /// </summary>
        public string IDFieldName = "OA_EntriesID";

        public int AccountType;

        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();

        private Balances MyBalances = new Balances();

        /// <summary>
        /// Created by ListFillData with two slots: index 0 is the paged entry query on ViewName,
        /// index 1 is the raw SELECT of OA_Accounts. WorkingDataTableForList receives the results
        /// at the same indexes.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Rows of OA_Accounts (ID, Account, Name, Level, ParentID). SelectAccountByLevel searches
        /// them while AccountsInfoLoaded is true.
        /// </summary>
        private DataTable AccountsInfo;
        private bool AccountsInfoLoaded = false;
        /// <summary>
        /// Passed by ref to every ReadDataFromDatabase call, so whatever adapter that call leaves
        /// here is kept between refreshes.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter = null;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter = null;
        private bool IsExternalDBTransaction = false;
        /// <summary>
        /// Set by ListFillData. ListRefresh and ConstrucesEntriesWHERE read connections,
        /// transactions and permissions from it, so they depend on that call having run.
        /// </summary>
        private DataBase ActiveDatabase;

        /// <summary>
        /// GetDataTable and ListFillData take a parameter of the same name that hides this field,
        /// so the field itself keeps its initial 0.
        /// </summary>
        private int SELECT_TOP_RecordsCount = 0;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the managed branch does anything: it drops the working tables and disposes
        /// MyORIS_Tools. With disposing false nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {// Освобождаем управляемые ресурсы
                WorkingDataTableForList = null;
                MyORIS_Tools.Dispose();
            }
        }

        /// <summary>
        /// Reads the page count from slot 0 of the query array after a read. It depends on
        /// ListFillData having created the array. PageCount and RowCount return 0 only when the
        /// array has no slots.
        /// </summary>
        public int PageCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return (MySaveDataToDatabaseForList[0].PageCount);
                }
                else
                {
                    return (0);
                }
            }
        }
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
                    return (0);
                }
            }
        }

        /// <summary>
        /// Wraps ListFillData for callers that want a return value instead of a ref table. A false
        /// result is not reported: the caller gets back an empty table, or a partly filled one if
        /// the refresh stopped midway.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, int Memorial, int Level, int SELECT_TOP_RecordsCount = 0, int PageNumber = 0)
        {
            DataTable DataTableRecord = new DataTable();

            ListFillData(pActiveDataBase, ref DataTableRecord, pDPCC.Structure, Memorial, Level, SELECT_TOP_RecordsCount, PageNumber);

            return (DataTableRecord);
        }

        /// <summary>
        /// Resets both query slots, then delegates to ListRefresh. Every call rebuilds the array,
        /// so PageCount and RowCount then reflect this query only.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, DPCCstruct pDPCCstruct, int Memorial, int Level, int SELECT_TOP_RecordsCount = 0, int PageNumber = 0)
        {
            this.ActiveDatabase = pActiveDataBase;

            // Both query slots start empty here; their WHERE and ORDER BY strings are cleared
            // below and filled again by ListRefresh.
            this.MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTableForList = new DataTable[2];

            MySaveDataToDatabaseForList[0].TableName = this.ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = this.IDFieldName;
            MySaveDataToDatabaseForList[0].ORDERBY_String = "";
            MySaveDataToDatabaseForList[0].WHERE_String = "";
            // TOP count and page number go only on the entry query; the account list in slot 1 is
            // always read whole.
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            // Slot 1 uses a literal SQL string, not table and WHERE fields, so the view filters
            // and permissions never narrow the account list that the roll-up needs.
            MySaveDataToDatabaseForList[1].SQL_SELECT_String = "SELECT OA_AccountsID,Account,Name,Level,ParentID FROM OA_Accounts";
            
            return(ListRefresh(ref ListDataTable, Memorial, Level, pDPCCstruct));
        }
        /// <summary>
        /// Can be called again after ListFillData to rebuild the list for another memorial or level
        /// on the same database. It returns false, after possibly logging an error, when the
        /// memorial number is below 1, the read fails, no entries match, or an account cannot be
        /// rolled up.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, int Memorial, int Level, DPCCstruct pDPCCstruct)
        {
            string Cur_String;
            Tools MyTools = new Tools();

            // pDPCCstruct goes by ref to InitDPCCstruct before its start date, ShowDiapazon and
            // filter ID fields are read below, so the filters use whatever that call sets.
            MyORIS_Tools.InitDPCCstruct(ref pDPCCstruct, true, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            DataTable EntryDataTable = new DataTable();

            int DebitID = 0;
            int CreditID = 0;
            int DebitAccountLevel;
            int CreditAccountLevel;
            string DebitAccount = "";
            string CreditAccount = "";
            string DebitAccountName = "";
            string CreditAccountName = "";
            string DebitAccountAndAccountName = "";
            string CreditAccountAndAccountName = "";
            double EntryAmount = 0;
            string EntryAmountFieldName;
            string EntryAmountFieldName2;

            // Cleared first so that any early return leaves SelectAccountByLevel unable to use an
            // account table from an earlier refresh.
            this.AccountsInfoLoaded = false;

            // The columns are created before any early return, so even a false result gives the
            // caller a table with the expected schema and no rows.
            ListDataTable = new DataTable();
            ListDataTable.Columns.Add("DebitAccountID", typeof(int));
            ListDataTable.Columns.Add("CreditAccountID", typeof(int));
            ListDataTable.Columns.Add("Debit", typeof(string));
            ListDataTable.Columns.Add("Credit", typeof(string));
            ListDataTable.Columns.Add("Amount", typeof(double));
            ListDataTable.Columns.Add("Memorial Level", typeof(int));
            ListDataTable.Columns.Add("Memorial", typeof(int));


            // Memorial numbers start at 1. For 0 or a negative number nothing is queried.
            if (Memorial < 1)
            {
                return (false);
            }

            // Example: Memorial 3 gives "WHERE [ViewOA_Memorial].[Memorial]=3".
            // ConstrucesEntriesWHERE strips the WHERE keyword when it merges this with the date
            // filter.
            Cur_String = "WHERE [ViewOA_Memorial].[Memorial]=" + Memorial.ToString();

            this.MySaveDataToDatabaseForList[0].ORDERBY_String = "";
            if (!MyTools.CheckStartDate(ActiveDatabase, pDPCCstruct.DiapazonStartDate))
            {
                this.MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            // "1=2" can never be true. The read then returns no entry rows and the method ends at
            // the empty-result check below.
            if (!ActiveDatabase.IsTableReadable(this.TableName, this.ViewName))
            {
                this.MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                Tools MyTools2 = new Tools();
                // An invalid period start date is reported with error 51123 and a message showing
                // both dates. The query is then emptied in the same way.
                if (!MyTools2.CheckStartDate(ActiveDatabase, pDPCCstruct.DiapazonStartDate))
                {
                    ActiveDatabase.ErrorAdd(51123, "", "<T>Period start date</T> <d>" + pDPCCstruct.DiapazonStartDate + "</d>\n<T>Start date</T> <d>" + MyTools2.GetStartDate(ActiveDatabase) + "</d>" + "\n\n" + "<T>See [Start date] in menu: [Tasks] - [Accounting] - [Parameters] - [Start balances] - [Start balances by chart of accounts]</T>", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                    this.MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                }
                else
                {
                    // The memorial filter is combined with the period filters first, and the
                    // result is then passed through GetViewPermission so the view's permission
                    // rules can adjust it.
                    this.MySaveDataToDatabaseForList[0].WHERE_String = ConstrucesEntriesWHERE(pDPCCstruct, Cur_String);
                    this.MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, this.MySaveDataToDatabaseForList[0].WHERE_String);
                }
            }


            // A single call reads both slots: entries into WorkingDataTableForList[0] and accounts
            // into [1].
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, this.MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                return (false);
            }

            // No entries for this memorial and period. The method returns false, which callers
            // cannot tell apart from a failure.
            if (WorkingDataTableForList[0].Rows.Count == 0)
            {
                return (false);
            }

            // The account list read in the same call becomes the lookup table for the roll-up
            // below.
            AccountsInfo = WorkingDataTableForList[1];
            AccountsInfoLoaded = true;

            if (!this.AccountsInfoLoaded)
            {
                return(false);
            }

            // CurrenciesIDs "0" selects the "equivalent" columns and "-1" the "equivalent2"
            // columns. Any other value, including an empty one, selects the per-currency "amount"
            // columns. ConstrucesEntriesWHERE adds a currency IN filter only for values other than
            // "", "0" and "-1".
            if (MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) == "0")
            {
                EntryAmountFieldName = "Debit equivalent";
                EntryAmountFieldName2 = "Credit equivalent";
            }
            else if (MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) == "-1")
            {
                EntryAmountFieldName = "Debit equivalent2";
                EntryAmountFieldName2 = "Credit equivalent2";
            }
            else
            {
                EntryAmountFieldName = "Debit amount";
                EntryAmountFieldName2 = "Credit amount";
            }

            for (int ii = 0; ii < WorkingDataTableForList[0].Rows.Count; ii++)
            {
                // Rows with zero on both sides are skipped. A nonzero debit makes the row's own
                // account the debit side and its correspondent account the credit side. Otherwise
                // the roles swap. When both sides are nonzero, only the debit amount is used.
                if (MyORIS_Tools.GetDoubleValue(WorkingDataTableForList[0].Rows[ii][EntryAmountFieldName].ToString()) != 0 || MyORIS_Tools.GetDoubleValue(WorkingDataTableForList[0].Rows[ii][EntryAmountFieldName2].ToString()) != 0)
                { 
                    // Обработка операции

                    if (MyORIS_Tools.GetDoubleValue(WorkingDataTableForList[0].Rows[ii][EntryAmountFieldName].ToString()) != 0)
                    { // Дебет > 0, кредит = 0
                        //Дебетовый счет
                        DebitID = MyORIS_Tools.GetIntValue(WorkingDataTableForList[0].Rows[ii]["OA_AccountsID"].ToString());
                        EntryAmount = MyORIS_Tools.GetDoubleValue(WorkingDataTableForList[0].Rows[ii][EntryAmountFieldName].ToString());
                        DebitAccount = WorkingDataTableForList[0].Rows[ii]["Account"].ToString();
                        DebitAccountName = WorkingDataTableForList[0].Rows[ii]["Account name"].ToString();
                        DebitAccountLevel = MyORIS_Tools.GetIntValue(WorkingDataTableForList[0].Rows[ii]["Account level"].ToString());
                        // One account that cannot be rolled up stops the whole refresh. Rows
                        // already added stay in ListDataTable.
                        if (!SelectAccountByLevel(Level, ref DebitID, ref DebitAccount, ref DebitAccountName, ref DebitAccountLevel, ref DebitAccountAndAccountName))
                        {
                            return(false);
                        }

                        // Кредитовый счет
                        CreditID = MyORIS_Tools.GetIntValue(WorkingDataTableForList[0].Rows[ii]["CorrAccountID"].ToString());
                        CreditAccount = WorkingDataTableForList[0].Rows[ii]["Correspondent account"].ToString();
                        CreditAccountName = WorkingDataTableForList[0].Rows[ii]["Correspondent account name"].ToString();
                        CreditAccountLevel = MyORIS_Tools.GetIntValue(WorkingDataTableForList[0].Rows[ii]["Correspondent account level"].ToString());
                        if (!SelectAccountByLevel(Level, ref CreditID, ref CreditAccount, ref CreditAccountName, ref CreditAccountLevel, ref CreditAccountAndAccountName))
                        {
                            return (false);
                        }

                    }
                    else
                    { // Кредит > 0, Дебет = 0
                        //Кредитовый счет
                        CreditID = MyORIS_Tools.GetIntValue(WorkingDataTableForList[0].Rows[ii]["OA_AccountsID"].ToString());
                        EntryAmount = MyORIS_Tools.GetDoubleValue(WorkingDataTableForList[0].Rows[ii][EntryAmountFieldName2].ToString());
                        CreditAccount = WorkingDataTableForList[0].Rows[ii]["Account"].ToString();
                        CreditAccountName = WorkingDataTableForList[0].Rows[ii]["Account name"].ToString();
                        CreditAccountLevel = MyORIS_Tools.GetIntValue(WorkingDataTableForList[0].Rows[ii]["Account level"].ToString());
                        if (!SelectAccountByLevel(Level, ref CreditID, ref CreditAccount, ref CreditAccountName, ref CreditAccountLevel, ref CreditAccountAndAccountName))
                        {
                            return (false);
                        }

                        // Дебетовый счет
                        DebitID = MyORIS_Tools.GetIntValue(WorkingDataTableForList[0].Rows[ii]["CorrAccountID"].ToString());
                        DebitAccount = WorkingDataTableForList[0].Rows[ii]["Correspondent account"].ToString();
                        DebitAccountName = WorkingDataTableForList[0].Rows[ii]["Correspondent account name"].ToString();
                        DebitAccountLevel = MyORIS_Tools.GetIntValue(WorkingDataTableForList[0].Rows[ii]["Correspondent account level"].ToString());
                        if (!SelectAccountByLevel(Level, ref DebitID, ref DebitAccount, ref DebitAccountName, ref DebitAccountLevel, ref DebitAccountAndAccountName))
                        {
                            return (false);
                        }
                    }


                    // Проверим, была ли подобная запись в выборку
                    bool AddNewRow = false;
                    if (ListDataTable.Rows.Count == 0)
                    {
                        AddNewRow = true;
                    }
                    else
                    {
                        // Rows are grouped by the pair of rolled-up IDs, not by the original
                        // accounts. Example: entries of 100 and 50 from accounts 7 and 8, both
                        // rolling up to account 2 and both crediting 5, end as one row 2/5 with
                        // Amount 150.
                        DataRow[] SelectDataRowArray = ListDataTable.Select("[DebitAccountID]='" + Convert.ToString(DebitID) + "'" + " AND " + "[CreditAccountID]='" + Convert.ToString(CreditID) + "'");
                        if (SelectDataRowArray.Length > 0)
                        { // Такая запись есть, добавим тут только сумму
                            // Rounding to 8 decimals after each addition stops binary drift: 0.1 +
                            // 0.2 is stored as 0.3, not 0.30000000000000004.
                            SelectDataRowArray[0]["Amount"] = Math.Round(MyORIS_Tools.GetDoubleValue(SelectDataRowArray[0]["Amount"].ToString()) + EntryAmount, 8);
                        }
                        else
                        {
                            AddNewRow = true;
                        }
                    }

                    if (AddNewRow)
                    { // Такой записи нет, добавим полностью запись
                        DataRow AddDataRow;

                        AddDataRow = ListDataTable.NewRow();
                        AddDataRow["DebitAccountID"] = DebitID;
                        AddDataRow["CreditAccountID"] = CreditID;
                        AddDataRow["Debit"] = DebitAccountAndAccountName;
                        AddDataRow["Credit"] = CreditAccountAndAccountName;
                        AddDataRow["Amount"] = EntryAmount;
                        // Both columns repeat the method's inputs, so every row carries the level
                        // and memorial it was built for.
                        AddDataRow["Memorial Level"] = Level;
                        AddDataRow["Memorial"] = Memorial;
                        ListDataTable.Rows.Add(AddDataRow);
                    }
                }
            } // Добавление записи

            return (true);
        }

        /// <summary>
        /// Replaces the ref account fields with those of the nearest ancestor whose level is at or
        /// below TargetLevel, and sets AccountAndName to "Account - Name", or just Account when the
        /// name is blank. Example with TargetLevel 1: account 7 (level 3) has parent 4 (level 2),
        /// whose parent 2 is level 1, so the fields become those of account 2.
        /// </summary>
        private bool SelectAccountByLevel(int TargetLevel, ref int AccountID, ref string Account, ref string AccountName, ref int AccountLevel, ref string AccountAndName)
        {
            DataRow[] AccountsInfoList;

            // An account already at or above the target level is kept as given, and its level is
            // not checked against AccountsInfo.
            if (AccountLevel <= TargetLevel)
            { // Счет искать пока больше не нужно
                AccountAndName = Account;
                if (AccountName.Trim() != "")
                {
                    AccountAndName = AccountAndName + " - " + AccountName;
                }
                return (true);
            }
            else
            { // Найдём счёт верхнего уровня

                if (!AccountsInfoLoaded)
                {
                    return (false);
                }

                // The first pass looks up the starting account itself to read its level from
                // AccountsInfo. Each later pass follows ParentID. The loop ends when an account
                // qualifies, or returns false when an ID in the chain has no row.
                while (true)
                {
                    AccountsInfoList = AccountsInfo.Select("[OA_AccountsID]='" + AccountID.ToString() + "'");
                    if (AccountsInfoList.Length == 0)
                    {
                        return (false);
                    }

                    AccountLevel = Convert.ToInt32(AccountsInfoList[0]["Level"]);
                    if (AccountLevel <= TargetLevel)
                    { // Счёт найден
                        AccountID = Convert.ToInt32(AccountsInfoList[0]["OA_AccountsID"]);
                        Account = AccountsInfoList[0]["Account"].ToString();
                        AccountName = AccountsInfoList[0]["Name"].ToString();
                        AccountAndName = Account;
                        if (AccountName.Trim() != "")
                        {
                            AccountAndName = AccountAndName + " - " + AccountName;
                        }
                        return (true);
                    }
                    else
                    { // Перейдем к следующему счёту
                        // Only the ID moves up here. Account, name and level are taken from the
                        // row found when the loop stops.
                        AccountID = Convert.ToInt32(AccountsInfoList[0]["ParentID"]);
                    }
                }
            }
        }

        /// <summary>
        /// Reads only the account list into AccountsInfo. On a failed read it logs the error under
        /// the name ListRefresh and leaves AccountsInfoLoaded false.
        /// </summary>
        private void LoadAccountsInfo(DPCCstruct pDPCCstruct, int Memorial, string Filter_String)
        {
            this.AccountsInfoLoaded = false;

            // These locals hide the fields of the same names, so the two-slot state that
            // ListFillData set up is left untouched.
            ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            DataTable[] WorkingDataTableForList = new DataTable[1];

            string SQL_String = "SELECT OA_AccountsID,Account,Name,Level,ParentID FROM OA_Accounts";

            MySaveDataToDatabaseForList[0].ORDERBY_String = "";
            if (!ActiveDatabase.IsTableReadable(this.TableName, this.ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                MySaveDataToDatabaseForList[0].SQL_SELECT_String = SQL_String;
            }


            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                return;
            }

            this.AccountsInfo = WorkingDataTableForList[0];
            this.AccountsInfoLoaded = true;

        }

        /// <summary>
        /// Re-reads the row whose key equals ID_Values from the given view into ListDataTable. The
        /// key column is always taken from the IDFieldName field.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, this.IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// With ShowDiapazon set, it returns a WHERE string with a date range that includes the
        /// start and excludes the end, optional currency, cost centre and cost unit IN lists, and
        /// CurretWHERE in parentheses. Without it, CurretWHERE is returned as is, keeping its own
        /// WHERE keyword.
        /// </summary>
        private string ConstrucesEntriesWHERE(DPCCstruct pDPCCstruct, string CurretWHERE = "")
        {
            string WHERE_String;

            if (pDPCCstruct.ShowDiapazon)
            {
                // Each ID list is filtered through SQLIDList before it goes into the IN (...)
                // text. The dates are formatted for Compact Edition or full SQL Server according
                // to isDBCompactEdition.
                WHERE_String = "WHERE [ViewOA_Memorial].[Transaction date]>=" + MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition) +
                        " AND [ViewOA_Memorial].[Transaction date]<" + MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition) +

                        ((MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "" && MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "0" && MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "-1") ? " AND [ViewOA_Memorial].[OA_CurrenciesID] IN (" + SQLIDList(Convert.ToString(pDPCCstruct.CurrenciesIDs)) + ")" : "") +
                        ((MyORIS_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "") ? "AND [ViewOA_Memorial].[OA_CostCentreID] IN (" + SQLIDList(Convert.ToString(pDPCCstruct.CostCentreIDs)) + ")" : "") +
                        ((MyORIS_Tools.GetStringValue(pDPCCstruct.CostUnitIDs) != "") ? " AND [ViewOA_Memorial].[OA_CostUnitID] IN (" + SQLIDList(Convert.ToString(pDPCCstruct.CostUnitIDs)) + ")" : "");

                if (CurretWHERE.Trim() != "")
                {
                    bool IsWHERE_String = false;

                    // Only a trimmed string that is longer than six characters and starts with
                    // "WHERE " has the keyword cut off. Any other text is wrapped in parentheses
                    // unchanged.
                    if (CurretWHERE.Trim().Length > 6)
                    {
                        if (CurretWHERE.Trim().Substring(0, 6).ToUpper() == "WHERE ")
                        {
                            IsWHERE_String = true;
                        }
                    }

                    if (IsWHERE_String)
                    {
                        WHERE_String = WHERE_String + " AND " + "(" + CurretWHERE.Trim().Substring(6) + ")";
                    }
                    else
                    {
                        WHERE_String = WHERE_String + " AND " + "(" + CurretWHERE.Trim() + ")";
                    }
                }
            }
            else
            {
                WHERE_String = CurretWHERE;
            }

            return (WHERE_String);
        }

        private string SQLIDList(string IDs)
        { // Оставляем в списке идентификаторов только цифры, запятые, минусы и пробелы
            StringBuilder Result = new StringBuilder();

            // A null list gives an empty string, so the caller's IN () clause is left with nothing
            // inside it.
            if (IDs == null)
            {
                return ("");
            }

            // Example: "1, 5;x7" becomes "1, 57", because dropped characters are not replaced by
            // separators.
            foreach (char Symbol in IDs)
            {
                if (char.IsDigit(Symbol) || Symbol == ',' || Symbol == '-' || Symbol == ' ')
                {
                    Result.Append(Symbol);
                }
            }

            return (Result.ToString());
        }
    }
}
