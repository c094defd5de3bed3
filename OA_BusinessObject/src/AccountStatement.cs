/*
 * Builds an account statement as a DataTable: the entries of one account over a date range, framed
 * by an opening row and a closing row that carry running balances. ListFillData sets up a
 * one-element query descriptor array and calls ListRefresh. ListRefresh reads the account's
 * balances as at the day before the range through Balances, builds either a WHERE filter or, in
 * the compact edition with ParentIDs, a full SELECT with a JOIN, and reads the view through
 * DORVOTRO_Tools. For a non-empty account it then zeroes the balance columns, adds the opening
 * row, sorts the rows and calls RecalculatesAccountStatement, which walks the rows from the
 * opening balance and appends a SortType 2 row holding closing balances and totals.
 * ActiveDatabase, the descriptor array, AccountType and AccountCategory are shared state set
 * during a fill, so ListFillData must run before ListRefresh, the paging properties and the move
 * methods are used.
 */
using System;
using System.Data;
using System.Globalization;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using GalmeBex;
using System.IO;
using System.Reflection;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM. Each fill overwrites the state left by the previous one (database,
    /// descriptors, working tables, account type and category), so an instance holds one statement
    /// at a time.
    /// </summary>
    [ComVisible(true)]
    public class AccountStatement : IDisposable
    {
        #region "Fields and properties"

        #region "DataTable without passing through the database in ListFillData function"

        // Балансы по выбранному счету
        DataTable BalancesDatatable;

        #endregion

        #region "NoDBase fields"

        // Тип счета (1 - активный. 2 - пассивный)
        public int AccountType;

        // Категория счета
        public AccountCategoryENUM AccountCategory;

        #endregion

        // Page count
        public int PageCount
        {
            // The descriptor array is created in ListFillData, so reading this before any fill
            // touches a null array. An empty array gives 0.
            get
            {
                // This class never writes PageCount itself; the value is whatever the read helper
                // left in the first descriptor.
                if (MySaveDataToDatabaseForList.Length > 0) return MySaveDataToDatabaseForList[0].PageCount;
                return 0;
            }
        }

        // Row count
        public int RowCount
        {
            // Like PageCount, this reads the first descriptor created by ListFillData and gives 0
            // for an empty array.
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0) return MySaveDataToDatabaseForList[0].RowCount;
                return 0;
            }
        }

        #endregion

        #region "Data base"

        // Данные БД
        public string ViewName = "ViewOA_AccountStatement";
        /// <summary>
        /// TableName is used only for the read-permission check in ListRefresh; the query itself
        /// runs against ViewName.
        /// </summary>
        public string TableName = "OA_Entries";
        /// <summary>
        /// Key column name written into the query descriptor and used when a single row is
        /// synchronised.
        /// </summary>
        public string IDFieldName = "OA_EntriesID";

        #region "Classes and structures"
        /// <summary>
        /// The three helpers are owned by this instance and disposed in Dispose(bool).
        /// </summary>
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        Balances MyBalances = new Balances();
        Tools MyTools = new Tools();
        #endregion

        // Структуры хранятся в массивах на случай составления массива отчетов
        DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// Receives the read result at index 0; ListRefresh hands that table back as the list.
        /// </summary>
        DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Both adapters are passed by ref to the read helper, one for SQL Server and one for the
        /// compact edition, so the helper can keep them across refreshes.
        /// </summary>
        SqlDataAdapter DBSqlDataAdapter;
        SqlCeDataAdapter DBCeSqlCeDataAdapter;

        #endregion

        #region "Disposing"

        /// <summary>
        /// Standard dispose pattern: the work is done in Dispose(true), and finalization is
        /// suppressed afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Virtual so a derived class can release its own resources and then call this one.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The tables are only dropped by reference, not disposed, so a table already
                // returned to a caller stays usable.
                WorkingDataTableForList = null;
                BalancesDatatable = null;
                // Disposes the instance-wide helpers; a Tools created locally inside ListRefresh
                // is disposed there instead.
                MyDORVOTRO_Tools.Dispose();
                MyTools.Dispose();
                MyBalances.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Set by ListFillData and read by ListRefresh, ConstrucesEntriesWHERE and both move
        /// methods; it stays null until the first fill.
        /// </summary>
        DataBase ActiveDatabase;

        int SELECT_TOP_RecordsCount;

        // Колекция строк
        DataTable ListDataTable;

        #region "Public functions"

        // Перечитывает и возвращает список/колекцию    -------------------------
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, string Account = "", int pExcludeOA_TransactionsID = 0, bool IncludeBalanceDateTransactions = false, int SELECT_TOP_RecordsCount = 0, int PageNumber = 0)
        {
            // A fresh table is passed in, but ListFillData replaces it by ref with the table read
            // from the database, so the returned reference is that result.
            ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, pDPCC.Structure, Account, pExcludeOA_TransactionsID, IncludeBalanceDateTransactions, SELECT_TOP_RecordsCount, PageNumber);
            return ListDataTable;
        }

        // Заполняет таблицу по отбору    -------------------------
        // pActiveDatabase - текущая база данных
        // pListDataTable - заполняемая таблица
        // pDPCCstruct - параметры ДПСК
        // Account - счет
        // pExcludeOA_TransactionsID - исключить из списка операцию с указанным ID
        // IncludeBalanceDateTransactions - вывести операции баланса. Если True, то до периода (операции с датой начала баланса) нужно выводить
        // SELECT_TOP_RecordsCount - количество выводимых записей
        // PageNumber - страница
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, DPCCstruct pDPCCstruct,
                                string Account = "", int pExcludeOA_TransactionsID = 0, bool IncludeBalanceDateTransactions = false, int SELECT_TOP_RecordsCount = 0, int PageNumber = 0)
        {
            // Текущая база данных
            ActiveDatabase = pActiveDataBase;

            // Создаем массив директив на случай множества отчетов
            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            // One-element arrays are used because the read helper works on arrays of descriptors
            // and tables; only index 0 is used here.
            WorkingDataTableForList = new DataTable[1];

            // Заполняем массив директив на формирование запросов
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            // Order and filter start empty; ListRefresh fills WHERE_String or SQL_SELECT_String
            // later.
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].ORDERBY_String = "";
            MySaveDataToDatabaseForList[0].WHERE_String = "";
            // Top count and page number go straight to the read helper; 0 is passed through
            // unchanged.
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            // Passes 0 for the single-transaction ID, so the whole account is listed rather than
            // one transaction.
            return ListRefresh(ref ListDataTable, Account, pDPCCstruct, pExcludeOA_TransactionsID, IncludeBalanceDateTransactions, 0);
        }

        // Перезаполняет столбец указанным в структуре запросом    -------------------------
        public bool ListRefresh(ref DataTable ListDataTable, string Account, DPCCstruct pDPCCstruct,
                                int pExcludeOA_TransactionsID = 0, bool IncludeBalanceDateTransactions = false, int pForOneOA_TransactionsID = 0)
        {

            #region "Инициализация структуры для работы с БД"

            // Loads the active database's edition, connections, transactions and timeout into the
            // criteria before the balances criteria are derived from them.
            MyDORVOTRO_Tools.InitDPCCstruct(ref pDPCCstruct, true, ActiveDatabase.LicenseType,
                                                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                    ActiveDatabase.oCeTrans, ActiveDatabase.oTrans,
                                                    ActiveDatabase.CommandTimeout);
            #endregion

            // Таблица СУММ всех балансов окончания цикла на предыдущий день
            BalancesDatatable = new DataTable();

            #region "Запросить БАЛАНСЫ ОКОНЧАНИЯ на предыдущий день"
            // Дата отбора должна быть меньше на день
            DPCCstruct pBalancesDPCCstruct;

            // The balances are requested as at the day before the range start, so they form the
            // opening balance of the range.
            pBalancesDPCCstruct = pDPCCstruct;
            try
            {
                // AddDays(-1) throws at DateTime.MinValue; the empty catch then leaves Date at the
                // value it already had.
                pBalancesDPCCstruct.Date = pDPCCstruct.DiapazonStartDate.AddDays(-1);
            }
            catch { }

            // Колонки сумм считаем
            pBalancesDPCCstruct.ShowDiapazon = false;
            // The balances query asks for a single date rather than a range, and ShowZeroResults
            // is set as well.
            pBalancesDPCCstruct.ShowDate = true;
            pBalancesDPCCstruct.ShowZeroResults = true;

            // Дополнительное условие выборки по выбранному счету
            if (MyDORVOTRO_Tools.GetStringValue(Account) != "")
            {
                // Apostrophes in the account are doubled before it is embedded in the N'...'
                // literal. A failed balances read ends the refresh with false. The start date check is
                // skipped, as in AccountStatementDetailed: it refuses the opening day of a period from the start date.
                if (!MyBalances.ListFillData(ActiveDatabase, ref BalancesDatatable, pBalancesDPCCstruct, 0,
                                                "WHERE [ViewBalances].[Account]=N'" + Account.Replace("'", "''") + "'", "", true)) return false;
            }

            #endregion

            #region "Собрать и запросить POLE: WHERE_String"

            // Сформируем WHERE_String (доп. отбор) (по выбранному счету, связи с проектами и описаниями и т.п.)
            string pDopWHERE = "";
            // Reset to 0 on every refresh; AddStartBalances sets it again only when a balance row
            // exists.
            AccountType = 0;

            #region "WHERE_String - для выбранного счета (получить ParentIDs)"

            // ----------  Если метод выбора счета - по выбранному счету   ---------------
            if (MyDORVOTRO_Tools.GetStringValue(Account) == "")
            {
                // With no account, 1=2 matches no row, so the read returns the view's columns with
                // no data.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {

                // Определяем категорию (пассив, актив, остальные) выбранного счета
                if (BalancesDatatable.Rows.Count > 0)
                {
                    try
                    {
                        // Category is taken from the first balance row. A failed conversion is
                        // ignored, and AccountCategory then keeps its value from an earlier
                        // refresh.
                        AccountCategory = (AccountCategoryENUM)MyDORVOTRO_Tools.GetIntValue(BalancesDatatable.Rows[0]["Category"].ToString());
                    }
                    catch
                    {

                    }
                }

                // ParentIDs - значения ParentIDs в записи выбранного счета
                if (BalancesDatatable.Rows.Count > 0)
                {
                    // Если НЕ СВОДНЫЙ выбранный счет - не собираем доп. состовляющую, если свободный - сборка
                    if (BalancesDatatable.Rows[0]["ParentIDs"].ToString().Trim() != "" & !ActiveDatabase.isDBCompactEdition)
                    {
                        // On full SQL Server, when the balance row has ParentIDs, entries of every
                        // account whose ParentID is in that comma list are taken through an IN
                        // subquery. The compact edition builds the same scope with a JOIN further
                        // down.
                        pDopWHERE = "WHERE [ViewOA_AccountStatement].[OA_AccountsID] IN (SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [ParentID] IN(" + BalancesDatatable.Rows[0]["ParentIDs"].ToString() + "))";
                    }
                    else
                    {
                        // Записи только по выбранному счету (одному выбранному, без учета свода)
                        pDopWHERE = "WHERE [" + ViewName + "].[OA_AccountsID]=" + BalancesDatatable.Rows[0]["OA_AccountsID"].ToString() + " ";
                    }

                    // Один выбранный ID
                    if (pForOneOA_TransactionsID != 0) pDopWHERE = pDopWHERE + " AND [" + ViewName + "].[OA_TransactionsID]=" + pForOneOA_TransactionsID.ToString() + " ";

                }


                // Нет условия сортировки, так как есть сортировка по SortType
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";



                #region "WHERE_String - сборка дополнительного условия фильтрации"

                // Чтение прав доступа. Если данная таблица недоступна для чтения, то выходим, даже не пытаясь запросить данные
                if (!ActiveDatabase.IsTableReadable(TableName, ViewName)) MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                else
                {

                    // This local Tools hides the field of the same name. It is disposed a few
                    // lines below and leaves the field untouched.
                    Tools MyTools = new Tools();
                    // A range that starts before the configured accounting start date is refused.
                    if (!MyTools.CheckStartDate(ActiveDatabase, pDPCCstruct.DiapazonStartDate))
                    {

                        // Logs error 51123 with both dates and a pointer to the start-date
                        // setting; the list is then emptied by 1=2.
                        ActiveDatabase.ErrorAdd(51123, "", "<T>Period start date</T> <d>" + pDPCCstruct.DiapazonStartDate + "</d>\n" +
                                                            "<T>Start date</T> <d>" + MyTools.GetStartDate(ActiveDatabase) + "</d>\n\n" +
                                                            "<T>See [Start date] in menu: [Tasks] - [Accounting] - [Parameters] - [Start balances] - [Start balances by chart of accounts]</T>",
                                                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                                            GetType().Name, "ListRefresh", "JaldaDor", 0);
                        MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                    }
                    else
                    {
                        // Процедура формирования фильтра по всем необходимым параметрам
                        MySaveDataToDatabaseForList[0].SQL_SELECT_String = "";
                        // Both are reset, so a SELECT built during a previous refresh is not
                        // reused by the check below.
                        MySaveDataToDatabaseForList[0].WHERE_String = "";

                        // Если база данных compact wdition - ограничить записи родительскими счетами
                        // (предварительно сформировать Balances.ParentIDs)
                        if (ActiveDatabase.isDBCompactEdition & BalancesDatatable.Rows.Count != 0 && BalancesDatatable.Rows[0]["ParentIDs"].ToString().Trim() != "")
                        {
                            // Поиск записей выбранного счета (одного выбранного, без учета свода)
                            pDopWHERE = "";

                            // Один выбранный ID
                            if (pForOneOA_TransactionsID != 0) pDopWHERE = "WHERE [" + ViewName + "].[OA_TransactionsID]=" + pForOneOA_TransactionsID.ToString() + " ";

                            // Compact edition with ParentIDs: the view's definition text is
                            // filtered and permission-wrapped, aliased E1, and joined to the
                            // accounts whose ParentID is in ParentIDs. Here pDopWHERE holds only
                            // the optional single-transaction condition, and GetViewPermission
                            // receives the WHERE_String that was just reset to empty.
                            MySaveDataToDatabaseForList[0].SQL_SELECT_String = "SELECT * FROM (" + MyDORVOTRO_Tools.GetViewDescription(ViewName, 0, ActiveDatabase.DBCeConnection,
                                                                                                        ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout) +
                                                                                                        ConstrucesEntriesWHERE(pDPCCstruct, pDopWHERE, pExcludeOA_TransactionsID, IncludeBalanceDateTransactions) +
                                                                                                                                ActiveDatabase.GetViewPermission(ViewName, MySaveDataToDatabaseForList[0].WHERE_String, -1) + ") AS [E1] " +
                                                                                                    " JOIN (SELECT [OA_AccountsID] AS [OA_AccountsID2] FROM [OA_Accounts] WHERE [ParentID] IN(" + BalancesDatatable.Rows[0]["ParentIDs"].ToString() + ")) AS [E2]" +
                                                                                                        " ON [E1].[OA_AccountsID]=[E2].[OA_AccountsID2]";

                        }

                        // An empty SELECT means the compact JOIN path was not taken, so the plain
                        // WHERE route is used instead.
                        if (MySaveDataToDatabaseForList[0].SQL_SELECT_String == "")
                        {
                            // The entry filter is built first and then handed to
                            // GetViewPermission, which returns the final WHERE string; the order
                            // matters because the permission call works on the finished filter.
                            MySaveDataToDatabaseForList[0].WHERE_String = ConstrucesEntriesWHERE(pDPCCstruct, pDopWHERE, pExcludeOA_TransactionsID, IncludeBalanceDateTransactions);
                            MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, MySaveDataToDatabaseForList[0].WHERE_String, -1);
                        }
                    }

                    MyTools.Dispose();
                    MyTools = null;
                }
                #endregion

            }
            #endregion
            #endregion

            #region "Запрашиваем данные из базы"
            // -1 is passed as the descriptor index to the read helper. On success,
            // WorkingDataTableForList[0] holds the rows.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.MSSQLProductVersion))
            {
                // The helper's error number, description and command are copied into the
                // database's error list before the fallback read.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                                            ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                            GetType().Name, "ListRefresh", "JaldaDor", 0);

                // Таки выдадим пустой список
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                // A second read with 1=2 still gives the caller a table with the right columns and
                // no rows.
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                // If this second read also fails, ListDataTable keeps whatever table it held on
                // entry.
                if (MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.MSSQLProductVersion))

                    // Новый список
                    ListDataTable = WorkingDataTableForList[0];
                // The caller gets false even when the empty fallback table was delivered.
                return false;
            }

            // Новый список
            ListDataTable = WorkingDataTableForList[0];

            // Without an account, the table comes from the 1=2 query and has no rows, so no
            // balance processing is needed.
            if (String.IsNullOrEmpty(Account)) return true;
            #endregion

            // Поставить нули во всех суммах (записей при прочтении формируется только по счету)
            SetZeroBalancesAndSortType(ref ListDataTable);
            #region "Добавление временных строк - с суммами на начало и конец цикла"

            // Строка начала цикла
            AddStartBalances(ref ListDataTable, BalancesDatatable);

            // Над ли дальше обрабатаывать запись   ------------------------------
            if (ListDataTable.Rows.Count == 0)
            {
                // Нечего обрабатывать
                return true;
            }

            // Sorting by SortType puts the opening row (0) before the entries (1) and any closing
            // row (2) last, and orders entries by date and then transaction ID.
            DataView MyDataView;
            MyDataView = ListDataTable.DefaultView;
            MyDataView.Sort = "SortType,[Transaction date],[OA_TransactionsID]";
            // ToTable returns a new table in the sorted order, which RecalculatesAccountStatement
            // needs because it walks rows by index.
            ListDataTable = MyDataView.ToTable();

            // Формирование балансового движения
            RecalculatesAccountStatement(ref ListDataTable);
            #endregion

            return true;
        }

        // Поставить нули во всех суммах (записей при прочтении формируется только по счету)
        // SortType (проставить типы записей)
        void SetZeroBalancesAndSortType(ref DataTable ListDataTable)
        {
            // Each row read from the view is an entry row: its balance columns are cleared to 0
            // and it is marked SortType 1, before the opening row is added.
            foreach (DataRow MyDataRow in ListDataTable.Rows)
            {
                // The running balances are written later by RecalculatesAccountStatement; starting
                // from 0 keeps the unused side of each debit/credit pair at 0.
                MyDataRow["Debit balance"] = 0;
                MyDataRow["Credit balance"] = 0;

                // 8.3.11
                MyDataRow["Debit equivalent balance"] = 0;
                MyDataRow["Credit equivalent balance"] = 0;
                // 8.5.9
                MyDataRow["Debit equivalent2 balance"] = 0;
                MyDataRow["Credit equivalent2 balance"] = 0;

                MyDataRow["Stock balance"] = 0;
                // SortType 1 places entries between the opening row (0) and the closing row (2)
                // when sorted.
                MyDataRow["SortType"] = 1;
            }
        }

        // Добавление строки в начале - сальдо на начало цикла
        void AddStartBalances(ref DataTable ListDataTable, DataTable BalancesDatatable)
        {
            // With no balance row, no opening row is added and AccountType keeps the 0 set in
            // ListRefresh.
            if (BalancesDatatable.Rows.Count > 0)
            {
                // Тип счета (1 - активный. 2 - пассивный)
                AccountType = MyDORVOTRO_Tools.GetIntValue(BalancesDatatable.Rows[0]["Type"].ToString());

                // Строка для добавления в ViewAccountStatement
                DataRow MyNewDataRow = ListDataTable.NewRow();
                // The opening row copies the balances of the day before the range, taken from the
                // first balance row.
                MyNewDataRow["Debit balance"] = BalancesDatatable.Rows[0]["Debit balance"];
                MyNewDataRow["Credit balance"] = BalancesDatatable.Rows[0]["Credit balance"];

                // The Balances table names these columns without the word balance, while the
                // statement table names them with it.
                MyNewDataRow["Debit equivalent balance"] = BalancesDatatable.Rows[0]["Debit equivalent"];
                MyNewDataRow["Credit equivalent balance"] = BalancesDatatable.Rows[0]["Credit equivalent"];

                MyNewDataRow["Debit equivalent2 balance"] = BalancesDatatable.Rows[0]["Debit equivalent2"];
                MyNewDataRow["Credit equivalent2 balance"] = BalancesDatatable.Rows[0]["Credit equivalent2"];

                MyNewDataRow["Stock balance"] = BalancesDatatable.Rows[0]["Stock balance"];
                // Marked Start, with SortType 0, so it sorts first and is read as the opening
                // balance.
                MyNewDataRow["Correspondent account"] = "Start";
                MyNewDataRow["SortType"] = 0;
                // The flag columns are filled explicitly, so a Delay test on this row reads False.
                MyNewDataRow["Main entry"] = false;
                MyNewDataRow["Delay"] = false;
                MyNewDataRow["Documental confirm"] = false;

                ListDataTable.Rows.Add(MyNewDataRow);
            }
        }

        // Обнаружена новая дата и баланс рассчитывается с нуля
        // Очистить поля для добавления новых значений
        void ClearBalanceFileds(DataRow DR)
        {
            // Clears both sides of each balance pair before one side is written, so a value from
            // an earlier pass cannot remain on the other side. Stock balance is not cleared here.
            DR["Debit balance"] = 0;
            DR["Credit balance"] = 0;

            DR["Debit equivalent balance"] = 0;
            DR["Credit equivalent balance"] = 0;

            DR["Debit equivalent2 balance"] = 0;
            DR["Credit equivalent2 balance"] = 0;
        }

        // Пересчет СПИСКА бухгалтерского счета по движению документов данного типа
        // Цикл до конца
        public void RecalculatesAccountStatement(ref DataTable ListDataTable)
        {

            #region "Move Final row"
            // Проверить - первая строка далжна быть данными начала период, удалить последнюю строку (Дата окончания периода)
            // (последняя строка формируется в конце процедуры)
            RemoveFinalRow(ref ListDataTable);
            #endregion

            #region "Calc balances"

            // Built in whichever branch runs and then marked and appended after both branches.
            DataRow FinalRow;

            // Сальдо по счету
            double AmountBalancesluds = 0;

            // Итоги
            double FinalDebitAmount = 0;

            // 8.3.11
            // E
            double AmountBalancesludsE = 0;
            // E
            double FinalDebitAmountE = 0;


            // Сальдо по счету
            double AmountBalancesludsE2 = 0;
            // Итоги
            double FinalDebitAmountE2 = 0;

            // CE
            double FinalCreditAmountE2 = 0;
            // CE
            double AmountBalancesludsCE2 = 0;

            // E
            double FinalCreditAmount = 0;
            // CE
            double AmountBalancesludsCE = 0;

            // CE
            double FinalCreditAmountE = 0;

            // The stock running balance and stock totals; the balance itself is carried only for
            // Item accounts.
            double AmountBalancesluds_Stock = 0;
            double FinalDebit_Stock = 0;
            double FinalCredit_Stock = 0;

            // Per-row net movements (debit minus credit), reused for the running balance and for
            // the unit cost.
            double BalanceAmount;
            double BalanceAmountE;
            double BalanceAmountE2;
            double BalanceAmount_Stock;

            // ********************** Инициализация ******************************

            // Читаем первое сальдо на начало периода (все балансы одинаковы)
            DataRow MyDataRow = ListDataTable.Rows[0];

            #region "Сальдо по счету активное"
            // AccountType 0 uses debit-minus-credit balances and stock; any other value goes to
            // the branch below, which uses credit minus debit and does not track stock balance or
            // unit cost.
            if (AccountType == 0)
            {
                // Row 0 is taken as the opening row after the sort. Values are read with 8
                // decimals and rounded to 8 after each step, which limits drift in the double
                // sums.
                AmountBalancesluds = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Debit balance"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Credit balance"].ToString(), 8), 8);
                // E
                AmountBalancesludsE = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Debit equivalent balance"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Credit equivalent balance"].ToString(), 8), 8);

                AmountBalancesludsE2 = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Debit equivalent2 balance"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Credit equivalent2 balance"].ToString(), 8), 8);

                // Stock is carried only for the Item category; for other categories the stock
                // running balance stays 0.
                if (AccountCategory == AccountCategoryENUM.Item)
                {
                    AmountBalancesluds_Stock = MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Stock balance"].ToString(), 8);
                }

                // ********************** Цикл строк ********************************
                for (int j = 1; j < ListDataTable.Rows.Count; j++)
                {
                    // Чтение записи
                    DataRow xMyDataRow = ListDataTable.Rows[j];

                    // Платежи
                    // E
                    BalanceAmount = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Debit amount"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Credit amount"].ToString(), 8), 8);
                    // E
                    BalanceAmountE = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Debit equivalent"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Credit equivalent"].ToString(), 8), 8);
                    // Each movement is rounded to 8 decimals, the same as the running sums it is
                    // added to.
                    BalanceAmountE2 = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Debit equivalent2"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Credit equivalent2"].ToString(), 8), 8);
                    // Net stock movement of the row; it is used both for the stock balance and as
                    // the divisor of the unit cost.
                    BalanceAmount_Stock = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Debit stock"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Credit stock"].ToString(), 8), 8);


                    // Если это не откладываемый платеж, то включается в баланс
                    if (xMyDataRow["Delay"].ToString() != "True")
                    {
                        // Вычислить сальдо
                        AmountBalancesluds = Math.Round(AmountBalancesluds + BalanceAmount, 8);

                        // E
                        AmountBalancesludsE = Math.Round(AmountBalancesludsE + BalanceAmountE, 8);

                        // Delayed rows (Delay reads True) are skipped here, so they leave the
                        // running balance unchanged.
                        AmountBalancesludsE2 = Math.Round(AmountBalancesludsE2 + BalanceAmountE2, 8);

                        if (AccountCategory == AccountCategoryENUM.Item)
                        {
                            // Only Item accounts accumulate the stock balance.
                            AmountBalancesluds_Stock = Math.Round(AmountBalancesluds_Stock + BalanceAmount_Stock, 8);
                        }
                    }


                    // Must run before one side is written, because only one side of each pair is
                    // set below.
                    ClearBalanceFileds(xMyDataRow);


                    // A positive net goes to Debit balance; zero or negative goes to Credit
                    // balance as a positive number. Example: opening 100, a row with credit 30
                    // gives 70 in Debit balance; a next row with credit 90 gives -20, shown as 20
                    // in Credit balance.
                    if (AmountBalancesluds > 0)
                    {
                        xMyDataRow["Debit balance"] = AmountBalancesluds;
                    }
                    else
                    {
                        xMyDataRow["Credit balance"] = -AmountBalancesluds;
                    }

                    // E
                    if (AmountBalancesludsE > 0)
                    {
                        xMyDataRow["Debit equivalent balance"] = AmountBalancesludsE;
                    }
                    else
                    {
                        xMyDataRow["Credit equivalent balance"] = -AmountBalancesludsE;
                    }

                    if (AmountBalancesludsE2 > 0)
                    {
                        xMyDataRow["Debit equivalent2 balance"] = AmountBalancesludsE2;
                    }
                    else
                    {
                        xMyDataRow["Credit equivalent2 balance"] = -AmountBalancesludsE2;
                    }

                    // For other categories the row's Stock balance keeps the 0 set by
                    // SetZeroBalancesAndSortType.
                    if (AccountCategory == AccountCategoryENUM.Item)
                    {
                        xMyDataRow["Stock balance"] = AmountBalancesluds_Stock;
                    }


                    // Платеж
                    if (BalanceAmount_Stock == 0)
                    {
                        // С нулевыми считаем цену 0
                        xMyDataRow["Unit cost"] = 0;
                        // With no net stock movement, all three unit costs are 0, which also
                        // avoids dividing by zero.
                        xMyDataRow["Unit cost by equivalent"] = 0;
                        xMyDataRow["Unit cost by equivalent2"] = 0;
                    }
                    else
                    {

                        // Платежи процедуры
                        xMyDataRow["Unit cost"] = BalanceAmount / BalanceAmount_Stock;
                        // Unit cost is the row's net amount divided by its net stock, whether or
                        // not the row is delayed. Example: debit 500 with debit stock 10 gives 50.
                        xMyDataRow["Unit cost by equivalent"] = BalanceAmountE / BalanceAmount_Stock;
                        xMyDataRow["Unit cost by equivalent2"] = BalanceAmountE2 / BalanceAmount_Stock;
                    }

                    // Totals include only rows that are not delayed, matching the running balance.
                    if (xMyDataRow["Delay"].ToString() != "True")
                    {
                        // Итоги баланса ИТОГИ все расходные операции прибавляем (условие для ИТОГИ)
                        FinalDebitAmount = FinalDebitAmount + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Debit amount"].ToString(), 8), 8);
                        // Доп. склады и проекты
                        // E
                        FinalDebitAmountE = FinalDebitAmountE + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Debit equivalent"].ToString(), 8), 8);

                        FinalDebitAmountE2 = FinalDebitAmountE2 + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Debit equivalent2"].ToString(), 8), 8);

                        // Stock totals are summed for every category, even though the stock
                        // balance is tracked only for Item accounts.
                        FinalDebit_Stock = FinalDebit_Stock + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Debit stock"].ToString(), 8), 8);

                        // Итоги баланса ИТОГИ все приходные операции прибавляем (условие для ИТОГИ)
                        FinalCreditAmount = FinalCreditAmount + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Credit amount"].ToString(), 8), 8);
                        // Доп. склады и проекты
                        // E
                        FinalCreditAmountE = FinalCreditAmountE + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Credit equivalent"].ToString(), 8), 8);
                        // CE
                        FinalCreditAmountE2 = FinalCreditAmountE2 + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Credit equivalent2"].ToString(), 8), 8);

                        FinalCredit_Stock = FinalCredit_Stock + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Credit stock"].ToString(), 8), 8);
                    }
                }

                // The closing row takes the final running balances, split into debit and credit
                // the same way as each row.
                FinalRow = ListDataTable.NewRow();

                if (AmountBalancesluds > 0)
                {
                    FinalRow["Debit balance"] = AmountBalancesluds;
                }
                else
                {
                    FinalRow["Credit balance"] = -AmountBalancesluds;
                }

                // E
                if (AmountBalancesludsE > 0)
                {
                    FinalRow["Debit equivalent balance"] = AmountBalancesludsE;
                }
                else
                {
                    FinalRow["Credit equivalent balance"] = -AmountBalancesludsE;
                }

                if (AmountBalancesludsE2 > 0)
                {
                    FinalRow["Debit equivalent2 balance"] = AmountBalancesludsE2;
                }
                else
                {
                    FinalRow["Credit equivalent2 balance"] = -AmountBalancesludsE2;
                }

                // Written for every category; it stays 0 unless the account is an Item.
                FinalRow["Stock balance"] = AmountBalancesluds_Stock;

                // Итоги
                FinalRow["Debit amount"] = FinalDebitAmount;

                // E
                FinalRow["Debit equivalent"] = FinalDebitAmountE;

                // The closing row's amount columns hold the totals of debits and credits over the
                // non-delayed rows.
                FinalRow["Debit equivalent2"] = FinalDebitAmountE2;

                FinalRow["Debit stock"] = FinalDebit_Stock;

                FinalRow["Credit amount"] = FinalCreditAmount;
                // E
                FinalRow["Credit equivalent"] = FinalCreditAmountE;
                // CE
                FinalRow["Credit equivalent2"] = FinalCreditAmountE2;

                FinalRow["Credit stock"] = FinalCredit_Stock;
            }
            #endregion
            #region "Пассивный"
            else
            {
                // Пассивный
                AmountBalancesluds = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Credit balance"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Debit balance"].ToString(), 8), 8);
                // E
                AmountBalancesludsE = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Credit equivalent balance"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Debit equivalent balance"].ToString(), 8), 8);

                // Balances here are credit minus debit, so a positive value means a credit
                // balance.
                AmountBalancesludsE2 = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Credit equivalent2 balance"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(MyDataRow["Debit equivalent2 balance"].ToString(), 8), 8);

                // Same walk as above but with the sign reversed, and without stock balance or unit
                // cost.
                for (int j = 1; j < ListDataTable.Rows.Count; j++)
                {
                    // Чтение записи
                    DataRow xMyDataRow = ListDataTable.Rows[j];
                    if (xMyDataRow["Delay"].ToString() != "True")
                    {
                        // Example: opening credit 200, then a row with debit 50, gives 150 in
                        // Credit balance; a further debit of 180 gives -30, shown as 30 in Debit
                        // balance.
                        AmountBalancesluds = Math.Round(AmountBalancesluds + MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Credit amount"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Debit amount"].ToString(), 8), 8);
                        // E
                        AmountBalancesludsE = Math.Round(AmountBalancesludsE + MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Credit equivalent"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Debit equivalent"].ToString(), 8), 8);

                        AmountBalancesludsE2 = Math.Round(AmountBalancesludsE2 + MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Credit equivalent2"].ToString(), 8) - MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Debit equivalent2"].ToString(), 8), 8);
                    }


                    // Clears both sides so only the side chosen below is non-zero.
                    ClearBalanceFileds(xMyDataRow);

                    if (AmountBalancesluds > 0)
                    {
                        xMyDataRow["Credit balance"] = AmountBalancesluds;
                    }
                    else
                    {
                        xMyDataRow["Debit balance"] = -AmountBalancesluds;
                    }

                    // E
                    if (AmountBalancesludsE > 0)
                    {
                        xMyDataRow["Credit equivalent balance"] = AmountBalancesludsE;
                    }
                    else
                    {
                        xMyDataRow["Debit equivalent balance"] = -AmountBalancesludsE;
                    }

                    if (AmountBalancesludsE2 > 0)
                    {
                        xMyDataRow["Credit equivalent2 balance"] = AmountBalancesludsE2;
                    }
                    else
                    {
                        xMyDataRow["Debit equivalent2 balance"] = -AmountBalancesludsE2;
                    }

                    // Totals are collected as in the other branch, debit and credit kept
                    // separately and delayed rows left out.
                    if (xMyDataRow["Delay"].ToString() != "True")
                    {
                        // Итоги баланса ИТОГИ все расходные операции прибавляем (условие для ИТОГИ)
                        FinalDebitAmount = FinalDebitAmount + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Debit amount"].ToString(), 8), 8);
                        // Доп. склады и проекты
                        // E
                        FinalDebitAmountE = FinalDebitAmountE + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Debit equivalent"].ToString(), 8), 8);
                        FinalDebitAmountE2 = FinalDebitAmountE2 + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Debit equivalent2"].ToString(), 8), 8);
                        FinalDebit_Stock = FinalDebit_Stock + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Debit stock"].ToString(), 8), 8);

                        // Итоги баланса ИТОГИ все приходные операции прибавляем (условие для ИТОГИ)
                        FinalCreditAmount = FinalCreditAmount + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Credit amount"].ToString(), 8), 8);
                        // Доп. склады и проекты
                        // E
                        FinalCreditAmountE = FinalCreditAmountE + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Credit equivalent"].ToString(), 8), 8);
                        FinalCreditAmountE2 = FinalCreditAmountE2 + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Credit equivalent2"].ToString(), 8), 8);
                        FinalCredit_Stock = FinalCredit_Stock + Math.Round(MyDORVOTRO_Tools.GetDoubleValue(xMyDataRow["Credit stock"].ToString(), 8), 8);
                    }
                }
                // The closing row mirrors the passive split: positive goes to Credit balance,
                // otherwise the negated value goes to Debit balance.
                FinalRow = ListDataTable.NewRow();
                if (AmountBalancesluds > 0)
                {
                    FinalRow["Credit balance"] = AmountBalancesluds;
                }
                else
                {
                    FinalRow["Debit balance"] = -AmountBalancesluds;
                }

                // E
                if (AmountBalancesludsE > 0)
                {
                    FinalRow["Credit equivalent balance"] = AmountBalancesludsE;
                }
                else
                {
                    FinalRow["Debit equivalent balance"] = -AmountBalancesludsE;
                }

                // E
                if (AmountBalancesludsE2 > 0)
                {
                    FinalRow["Credit equivalent2 balance"] = AmountBalancesludsE2;
                }
                else
                {
                    FinalRow["Debit equivalent2 balance"] = -AmountBalancesludsE2;
                }

                // Итоги
                FinalRow["Debit amount"] = FinalDebitAmount;
                // Доп. склады и проекты
                // E
                FinalRow["Debit equivalent"] = FinalDebitAmountE;
                // Stock totals are still written here, but the row's Stock balance is not set in
                // this branch.
                FinalRow["Debit equivalent2"] = FinalDebitAmountE2;
                FinalRow["Debit stock"] = FinalDebit_Stock;
                FinalRow["Credit amount"] = FinalCreditAmount;

                // E
                FinalRow["Credit equivalent"] = FinalCreditAmountE;
                FinalRow["Credit equivalent2"] = FinalCreditAmountE2;
                FinalRow["Credit stock"] = FinalCredit_Stock;
            }
            #endregion
            #endregion


            // Marked Final with SortType 2, so RemoveFinalRow can find it at the end and drop it
            // before the next recalculation.
            FinalRow["Main entry"] = false;
            FinalRow["Correspondent account"] = "Final";
            FinalRow["Delay"] = false;
            FinalRow["Documental confirm"] = false;
            FinalRow["SortType"] = 2;
            // Appended as the last row, after every entry row.
            ListDataTable.Rows.Add(FinalRow);

        }

        // Проверить - последняя строка далжна быть Дата окончания периода (Final), заменить/удалить последнюю строку
        // Если соответствующие строки не будут найдены, добавленные позже строки сдвинут строки на начало и конец и целостность данных будет нарушена
        void RemoveFinalRow(ref DataTable ListDataTable)
        {
            // An empty table needs no check; this also guards the last-row index below.
            if (ListDataTable.Rows.Count == 0) return;
            // Only a last row with SortType 2 is removed, so calling this on a table without a
            // closing row leaves it unchanged.
            if (MyDORVOTRO_Tools.GetIntValue(ListDataTable.Rows[ListDataTable.Rows.Count - 1]["SortType"].ToString()) == 2)
            {
                ListDataTable.Rows[ListDataTable.Rows.Count - 1].Delete();
                // AcceptChanges commits the deletion, so the row leaves the Rows collection before
                // rows are walked by index.
                ListDataTable.AcceptChanges();
            }
            return;
        }

        // Синхронизировать строку
        // ID_Values - ID записи обновляемой страницы
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            // Refreshes one row, matched by ID, from the given view, using the connections,
            // transactions and timeout of the database passed in rather than the stored
            // ActiveDatabase. The class's IDFieldName is used as the key column.
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values,
                                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                            ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        // Собирает условие отбора и режимы выдачи
        string ConstrucesEntriesWHERE(DPCCstruct pDPCCstruct, string CurretWHERE = "", int pExcludeOA_TransactionsID = 0, bool IncludeBalanceDateTransactions = false)
        {

            // The result starts with WHERE when ShowDiapazon is set; otherwise the caller's
            // condition is returned as it stands.
            string pDopWHERE = "";

            // Условия ДПСК
            if (pDPCCstruct.ShowDiapazon)
            {

                #region "Диапазон дат"

                // Фильтр по диапазону дат
                if (IncludeBalanceDateTransactions)
                {

                    #region "При наличии поля [IncludeBalanceDateTransactions] - вывести операции баланса. Если True, то до периода (операции с датой начала баланса) нужно выводить"
                    // Добавить один день, чтобы захватить полностью текущую дату до 12 ночи
                    DateTime EndDate = new DateTime(pDPCCstruct.DiapazonEndDate.Year, pDPCCstruct.DiapazonEndDate.Month, pDPCCstruct.DiapazonEndDate.Day).AddDays(1);

                    // The end bound is the day after the end date's calendar day, so every entry
                    // on the end day up to midnight is included. The start bound is inclusive.
                    pDopWHERE = "WHERE " +
                        "[ViewOA_AccountStatement].[Transaction date]>=" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition) +
                        " AND " +
                        "[ViewOA_AccountStatement].[Transaction date]<" + MyDORVOTRO_Tools.SQLDateTime(EndDate, ActiveDatabase.isDBCompactEdition);
                    #endregion

                }
                else
                {

                    // Если  есть pExcludeOA_TransactionsID id для отчета АРМ бухг.
                    if (pExcludeOA_TransactionsID != 0)
                    {
                        // With a transaction to exclude, the range is the start date up to but not
                        // including the end date, plus entries on exactly the end date whose ID is
                        // lower than the given one. Entries on the end date from that ID upward
                        // are left out.
                        pDopWHERE = "WHERE (" +
                            "([ViewOA_AccountStatement].[Transaction date]>=" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition) + " AND " +
                             "[ViewOA_AccountStatement].[Transaction date]<" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition) + ")" +
                            " OR " +
                            "([ViewOA_AccountStatement].[Transaction date]=" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition) + " AND [ViewOA_AccountStatement].[OA_TransactionsID]<" + pExcludeOA_TransactionsID.ToString() + ")" +
                            ")";
                    }
                    else
                    {
                        // В обычном случае - без ограничения по нижней дате в последний день
                        pDopWHERE = "WHERE " +
                            "[ViewOA_AccountStatement].[Transaction date]>=" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition) +
                            " AND " +
                            "[ViewOA_AccountStatement].[Transaction date]<" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition);
                    }
                }
                #endregion


                #region "Доп. фильтр по валютам проектам и складам. При необходимости"
                // The currency filter is applied only when CurrenciesIDs is not empty, 0 or -1,
                // and it compares with =. Cost centre and cost unit use IN lists. Each list goes
                // through GetIDsList first, so only integers reach the SQL.
                pDopWHERE = pDopWHERE + ((MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "" && MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "0" && MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "-1") ? " AND [ViewOA_AccountStatement].[OA_CurrenciesID] = " + GetIDsList(MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs)) : "") +

                                        ((MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "") ? " AND [ViewOA_AccountStatement].[OA_CostCentreID] IN (" + GetIDsList(MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostCentreIDs)) + ")" : "") +

                                        ((MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostUnitIDs) != "") ? " AND [ViewOA_AccountStatement].[OA_CostUnitID] IN (" + GetIDsList(MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostUnitIDs)) + ")" : "");
                #endregion

                // The caller's condition is ANDed onto the date filter inside parentheses.
                if (CurretWHERE.Trim() != "")
                {
                    #region "изменение условий  - проверит первые 6 букв - WHERE или и прикрепить его к имеющему условию с AND  или +OR"
                    bool pFound;
                    pFound = false;
                    if (CurretWHERE.Trim().Length > 6)
                    {
                        // The check is case-insensitive through ToUpper and needs more than 6
                        // characters. A string of just WHERE plus a space is trimmed to 5
                        // characters and so is not stripped.
                        if (CurretWHERE.Trim().Substring(0, 6).ToUpper() == "WHERE ")
                        {
                            pFound = true;
                        }
                    }
                    if (pFound)
                    {
                        // Вставляем условие (убираем слово WHERE) в системный фильтр
                        pDopWHERE = pDopWHERE + " AND (" + CurretWHERE.Trim().Substring(6) + ")";
                    }
                    else
                    {
                        // Вставляем условие (НЕ убираем слово WHERE) в системный фильтр
                        pDopWHERE = pDopWHERE + " AND (" + CurretWHERE.Trim() + ")";
                    }
                    #endregion
                }
            }
            else
            {
                // Старый код
                pDopWHERE = CurretWHERE;
            }

            // Without ShowDiapazon no date, currency, cost centre or cost unit condition is added.
            return pDopWHERE;
        }

        // Приводит список ID через запятую к списку целых чисел
        private string GetIDsList(string IDs)
        {
            // Splits on commas and rebuilds each part as an invariant integer, so spaces are
            // dropped. Example: "3, 7" becomes "3,7".
            string[] parts = IDs.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                int id;
                // Any part that does not parse, including an empty one such as in "3,", turns the
                // whole result into NULL, so IN (NULL) or = NULL matches no row.
                if (!int.TryParse(parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id)) return "NULL";
                parts[i] = id.ToString(CultureInfo.InvariantCulture);
            }
            return string.Join(",", parts);
        }

        // Выполняет перемещение транзакций вверх средствами GUIDов в журнале документов    -------------------------
        // ListDataTable - заполняемая таблица
        // CurrenctIndex - текущая позиция в списке (индекс строки), где выполняется вызов процедуры
        // WarningText - переменная для возврата сообщений при выполнении операции
        public Boolean MoveTransactionUp(DataTable ListDataTable, int CurrenctIndex, ref string WarningText)
        {
            // Uses the stored ActiveDatabase, so a fill must have run first. The row index refers
            // to ListDataTable as passed in.
            return MyTools.MoveTransactionUp(ActiveDatabase, ListDataTable, CurrenctIndex, ref WarningText);
        }

        // Выполняет перемещение транзакций вниз средствами GUIDов в журнале документов    -------------------------
        // ListDataTable - заполняемая таблица
        // CurrenctIndex - текущая позиция в списке (индекс строки), где выполняется вызов процедуры
        // WarningText - переменная для возврата сообщений при выполнении операции
        public Boolean MoveTransactionDown(DataTable ListDataTable, int CurrenctIndex, ref string WarningText)
        {
            // Like MoveTransactionUp, this relies on ActiveDatabase from the last fill and passes
            // any message back through WarningText.
            return MyTools.MoveTransactionDown(ActiveDatabase, ListDataTable, CurrenctIndex, ref WarningText);
        }


        #endregion
    }
}
