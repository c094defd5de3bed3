/*
 * Builds a cash-flow report as a DataTable, with one value column per split period. ListFillData
 * sets up three read slots: the paged category view and two sums over entries. ListRefresh builds
 * their SQL, reads all three in one call, and then adds up the flows per category and per period
 * in memory. Each category's amounts are also added to every ancestor, so a parent row covers its
 * subtree. AddRow and the recursive AddCategories then emit the rows in a fixed order, sharing the
 * RowID counter and ResultColumnNames, both rebuilt on every refresh. ListFillData must run before
 * ListRefresh, PageCount or RowCount.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Reflection;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// The cash-flow report: the entries on the money accounts of OA_CashFlowAccounts in the DPCC
    /// period, summed by the entry's cashflow category, one result column per split period.
    /// SortType of the rows, expanded (ReportType 0): 0 opening balance, 1 inflow, 2 inflow of a
    /// category, 3 inflow without category, 4 outflow, 5 outflow of a category, 6 outflow without
    /// category, 7 closing balance. Compressed (1): 0 opening balance, 1 net flow of a category,
    /// 2 net flow without category, 3 closing balance.
    /// </summary>
    [ComVisible(true)]
    public class Cashflow : System.IDisposable
    {
        #region Init

        /// <summary>
        /// The category view is read in slot 0. TableName supplies the columns that are aliased as
        /// ID, SortType, HasResult and the period columns.
        /// </summary>
        public string ViewName = "ViewOA_CashflowCategories";
        public string TableName = "OA_CashflowCategories";
        public string IDFieldName = "OA_CashflowCategoriesID";

        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private Tools MyTools = new Tools();

        /// <summary>
        /// GetSplitPeriods refills this table on each refresh. Each of its rows gives one result
        /// column through its Description, FromDate and ToDate.
        /// </summary>
        public DataTable ResultColumns = new DataTable();
        /// <summary>
        /// Counts the columns of the last result other than the period columns. It stays 0 until a
        /// ListRefresh succeeds.
        /// </summary>
        public int BaseTableColumnsCount = 0;
        // The Description of each ResultColumns row, taken once per ListRefresh.
        private string[] ResultColumnNames = new string[0];
        #endregion

        #region  Parametrs
        private DataBase ActiveDatabase;
        /// <summary>
        /// Three read slots rebuilt by ListFillData: 0 is the category view, 1 the flows in the
        /// period, 2 the balance before it. WorkingDataTableForList holds their results at the same
        /// indexes.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        #endregion

        #region Disposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList = null;
                ResultColumns = null;
                MyDORVOTRO_Tools.Dispose();
                MyTools.Dispose();
            }
        }
        #endregion

        #region Get Set Functions
        /// <summary>
        /// Paging data of the category read in slot 0. It needs ListFillData to have run, because
        /// the array is unset before that.
        /// </summary>
        public int PageCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].PageCount;
                }
                return 0;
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
                return 0;
            }
        }

        /// <summary>
        /// Returns a new table filled by ListFillData and drops its bool result. A failed read
        /// therefore yields an empty table with no columns, and the failure is only recorded
        /// through ErrorAdd.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, int ReportType = 0, int SELECT_TOP_RecordsCount = 0, int PageNumber = 0)
        {
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, pDPCC.Structure, ReportType, SELECT_TOP_RecordsCount, PageNumber);
            return ListDataTable;
        }

        /// <summary>
        /// Rebuilds all three slots on each call, so paging and the database come from this call.
        /// ReportType 0 gives the expanded layout; any other value gives the compressed one.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, DPCCstruct pDPCCstruct, int ReportType = 0, int SELECT_TOP_RecordsCount = 0, int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;

            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[3];
            WorkingDataTableForList = new DataTable[3];

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            // Slots 1 and 2 read the entry sums (EntriesSELECT), set in ListRefresh; only slot 0
            // is paged.
            MySaveDataToDatabaseForList[1].TableName = "OA_Entries";
            MySaveDataToDatabaseForList[1].ID_FieldName = "OA_EntriesID";

            MySaveDataToDatabaseForList[2].TableName = "OA_Entries";
            MySaveDataToDatabaseForList[2].ID_FieldName = "OA_EntriesID";

            return ListRefresh(ref ListDataTable, ReportType, pDPCCstruct);
        }

        public bool ListRefresh(ref DataTable ListDataTable, int ReportType, DPCCstruct pDPCCstruct)
        {
            // Sets the DPCC up before its dates, split period and ID lists are used below.
            MyDORVOTRO_Tools.InitDPCCstruct(ref pDPCCstruct, true, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // One column per split period and "Total"; each category row gets an ID, SortType and
            // HasResult of its own besides the view's columns.
            MyTools.GetSplitPeriods(pDPCCstruct.DiapazonSplitPeriod.ToString(), pDPCCstruct.DiapazonStartDate.Date, pDPCCstruct.DiapazonEndDate.Date, ref ResultColumns, true);
            // Descriptions and bounds are copied into arrays indexed like the value arrays below,
            // so index i is always period column i.
            int n = ResultColumns.Rows.Count;
            ResultColumnNames = new string[n];
            DateTime[] FromDates = new DateTime[n];
            DateTime[] ToDates = new DateTime[n];
            for (int i = 0; i < n; i++)
            {
                ResultColumnNames[i] = ResultColumns.Rows[i]["Description"].ToString();
                FromDates[i] = (DateTime)ResultColumns.Rows[i]["FromDate"];
                ToDates[i] = (DateTime)ResultColumns.Rows[i]["ToDate"];
            }
            // These fields reuse columns of the table under new aliases to give the result typed
            // ID, SortType, HasResult and period columns. AddRow overwrites the values read into
            // them.
            string addFieldsSQL = ",[" + TableName + "].[FieldInteger] AS [ID],[" + TableName + "].[FieldInteger] AS [SortType],[" + TableName + "].[FieldBoolean] AS [HasResult]";
            foreach (string Name in ResultColumnNames)
            {
                addFieldsSQL += ",[" + TableName + "].[FieldDouble] AS [" + Name + "]";
            }
            MySaveDataToDatabaseForList[0].SQL_SELECT_String = "SELECT * FROM(" + MyDORVOTRO_Tools.ConstructSQLForView(ViewName, TableName, IDFieldName, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, addFieldsSQL) + ") AS [" + ViewName + "] ";
            MySaveDataToDatabaseForList[0].ORDERBY_String = IDFieldName;
            // If the table is unreadable, an always-false WHERE leaves the category list empty.
            // Only the fixed rows and the without-category rows can then appear, while the flows
            // are still read and totalled.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, "");
            }

            // Slot 1: the inflows and outflows in the period per category and day; slot 2: the
            // balance before the period.
            string StartDate = MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate.Date, ActiveDatabase.isDBCompactEdition);
            string EndDate = MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate.Date, ActiveDatabase.isDBCompactEdition);
            // Outflow is summed from negative amounts, so it stays negative. The range includes
            // StartDate and stops before EndDate, and GROUP BY gives one row per category and
            // transaction date.
            MySaveDataToDatabaseForList[1].SQL_SELECT_String = EntriesSELECT(pDPCCstruct, "[E].[OA_CashflowCategoriesID] AS [OA_CashflowCategoriesID],[T].[TransactionDate] AS [TransactionDate],SUM(CASE WHEN {0}>0 THEN {0} ELSE 0 END) AS [Inflow],SUM(CASE WHEN {0}<0 THEN {0} ELSE 0 END) AS [Outflow]",
                " AND [T].[TransactionDate]>=" + StartDate + " AND [T].[TransactionDate]<" + EndDate + " GROUP BY [E].[OA_CashflowCategoriesID],[T].[TransactionDate]");
            // There is no GROUP BY, so this read gives one row: the sum of all qualifying entries
            // dated before the period start.
            MySaveDataToDatabaseForList[2].SQL_SELECT_String = EntriesSELECT(pDPCCstruct, "SUM({0}) AS [Amount]", " AND [T].[TransactionDate]<" + StartDate);

            // Reads all three slots in one call. On failure the error is logged and ListDataTable
            // is left as the caller passed it.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1,
                                MySaveDataToDatabaseForList,
                                WorkingDataTableForList,
                                ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter,
                                ActiveDatabase.oCeTrans,
                                ActiveDatabase.DBConnection, ref DBSqlDataAdapter,
                                ActiveDatabase.oTrans,
                                ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                return false;
            }

            DataTable Categories = WorkingDataTableForList[0];
            DataTable Flows = WorkingDataTableForList[1];
            DataTable Opening = WorkingDataTableForList[2];

            // Sums per category ID (0 for entries without category) and period column, each
            // category's also added to its parents.
            Dictionary<int, int> ParentOf = new Dictionary<int, int>();
            // Maps each category that was read to its ParentID. Categories outside the read are
            // not keys, so the walk up the tree below stops at them.
            foreach (DataRow dr in Categories.Rows)
            {
                ParentOf[MyDORVOTRO_Tools.GetIntValue(dr[IDFieldName].ToString())] = MyDORVOTRO_Tools.GetIntValue(dr["ParentID"].ToString());
            }
            Dictionary<int, double[]> Inflow = new Dictionary<int, double[]>();
            Dictionary<int, double[]> Outflow = new Dictionary<int, double[]>();
            double[] OpeningBalance = new double[n];
            double[] InflowTotal = new double[n];
            double[] OutflowTotal = new double[n];
            // Each period column opens with the balance before the report period plus the flows
            // before its own start.
            double OpeningAmount = MyDORVOTRO_Tools.GetDoubleValue(Opening.Rows.Count > 0 ? Opening.Rows[0]["Amount"].ToString() : "");
            // Every column starts with the same pre-period amount, and the loop below adds the
            // flows of earlier columns. Example: with January and February columns, an entry of
            // 100 on 15 January is a January inflow and raises February's opening balance by 100.
            for (int i = 0; i < n; i++)
            {
                OpeningBalance[i] = OpeningAmount;
            }
            foreach (DataRow dr in Flows.Rows)
            {
                DateTime Date = Convert.ToDateTime(dr["TransactionDate"]);
                double In = MyDORVOTRO_Tools.GetDoubleValue(dr["Inflow"].ToString());
                double Out = MyDORVOTRO_Tools.GetDoubleValue(dr["Outflow"].ToString());
                int CategoryID = MyDORVOTRO_Tools.GetIntValue(dr[IDFieldName].ToString());
                // Each flow row is placed per column. Before FromDate it moves that column's
                // opening balance. From FromDate up to, but not including, ToDate it counts as a
                // flow. On or after ToDate it is ignored for that column.
                for (int i = 0; i < n; i++)
                {
                    if (Date < FromDates[i])
                    {
                        OpeningBalance[i] += In + Out;
                    }
                    else if (Date < ToDates[i])
                    {
                        // The totals take every flow row in the column, including those whose
                        // category is not among the rows read. A header can therefore exceed the
                        // sum of its shown children.
                        InflowTotal[i] += In;
                        OutflowTotal[i] += Out;
                        int ID = CategoryID;
                        int Parent;
                        // Adds the amounts to the category, then to each ancestor, stopping at ID
                        // 0, at an ID not in ParentOf, or at a parent of 0. Example: category 5
                        // with parent 2, whose parent is 0, adds to 5 and then 2; ID 0 adds only
                        // to itself. The loop condition assigns the parent to ID as it tests it.
                        do
                        {
                            if (!Inflow.ContainsKey(ID)) { Inflow[ID] = new double[n]; Outflow[ID] = new double[n]; }
                            Inflow[ID][i] += In;
                            Outflow[ID][i] += Out;
                        }
                        while (ID != 0 && ParentOf.TryGetValue(ID, out Parent) && (ID = Parent) != 0);
                    }
                }
            }

            // Clone copies only the schema, so the report has the view's columns plus ID,
            // SortType, HasResult and the period columns, and no rows.
            ListDataTable = Categories.Clone();
            // RowID numbers report rows from 1 in the order they are added. A row's ParentID
            // refers to these numbers, not to category IDs.
            int RowID = 0;
            // The balances and the two headers pass ShowRow true, so they appear even when every
            // value is zero.
            AddRow(ListDataTable, ref RowID, 0, "Opening balance", null, 0, 0, OpeningBalance, true);
            if (ReportType == 0)
            {
                int Header = AddRow(ListDataTable, ref RowID, 1, "Inflow", null, 0, 0, InflowTotal, true);
                // Top-level categories (ParentID NULL or 0) go under the Inflow header at level 1
                // with SortType 2, each followed by its own subtree.
                AddCategories(ListDataTable, ref RowID, Categories, 0, Header, 1, 2, Inflow, null, pDPCCstruct.ShowZeroResults);
                AddRow(ListDataTable, ref RowID, 3, "Without category", null, Header, 1, Get(Inflow, 0, n), pDPCCstruct.ShowZeroResults);
                Header = AddRow(ListDataTable, ref RowID, 4, "Outflow", null, 0, 0, OutflowTotal, true);
                AddCategories(ListDataTable, ref RowID, Categories, 0, Header, 1, 5, Outflow, null, pDPCCstruct.ShowZeroResults);
                AddRow(ListDataTable, ref RowID, 6, "Without category", null, Header, 1, Get(Outflow, 0, n), pDPCCstruct.ShowZeroResults);
            }
            else
            {
                // In the compressed layout each category row shows inflow plus outflow at level 0
                // with no parent row, so the sign gives the net direction.
                AddCategories(ListDataTable, ref RowID, Categories, 0, 0, 0, 1, Inflow, Outflow, pDPCCstruct.ShowZeroResults);
                AddRow(ListDataTable, ref RowID, 2, "Without category", null, 0, 0, Sum(Get(Inflow, 0, n), Get(Outflow, 0, n)), pDPCCstruct.ShowZeroResults);
            }
            // Because outflow is negative, closing equals opening plus inflow plus outflow.
            // Example: 500 opening, 100 in and -30 out give 570 for that column.
            AddRow(ListDataTable, ref RowID, ReportType == 0 ? 7 : 3, "Closing balance", null, 0, 0, Sum(OpeningBalance, Sum(InflowTotal, OutflowTotal)), true);
            // Marks all added rows unchanged, so the returned table has no pending changes.
            ListDataTable.AcceptChanges();

            BaseTableColumnsCount = ListDataTable.Columns.Count - n;
            return true;
        }

        /// <summary>
        /// The SELECT that sums the amounts of the entries on the money accounts of
        /// OA_CashFlowAccounts, in the currency, cost centres and cost units of the DPCC; RestSQL
        /// adds its date conditions and GROUP BY.
        /// </summary>
        private string EntriesSELECT(DPCCstruct pDPCCstruct, string SelectFields, string RestSQL)
        {
            // CurrenciesIDs "-1" and "0" choose an equivalent amount column instead of filtering
            // by currency, as in the other reports. InitDPCCstruct has turned an empty
            // CurrenciesIDs into "0".
            string Amount = pDPCCstruct.CurrenciesIDs == "-1" ? "[E].[Equivalent2]" : (pDPCCstruct.CurrenciesIDs == "0" ? "[E].[Equivalent]" : "[E].[Amount]");
            // Every {0} in SelectFields becomes the chosen amount column, so callers write their
            // SUM expressions once for all currency modes.
            string SQL = "SELECT " + SelectFields.Replace("{0}", Amount) + " FROM [OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] ON [T].[OA_TransactionsID] = [E].[OA_TransactionsID]";
            // Only entries of transactions with Delay 0 count, and only on accounts listed in
            // OA_CashFlowAccounts whose NotMoneyAccount is NULL or 0.
            SQL += " WHERE [T].[Delay]=0 AND [E].[OA_AccountsID] IN (SELECT [OA_AccountsID] FROM [OA_CashFlowAccounts] WHERE ISNULL([NotMoneyAccount],0)=0)";
            // A specific currency list filters the entries. The two equivalent-amount modes take
            // entries in every currency.
            if (pDPCCstruct.CurrenciesIDs != "0" && pDPCCstruct.CurrenciesIDs != "-1")
            {
                SQL += " AND [E].[OA_CurrenciesID] IN (" + MyTools.IDList(pDPCCstruct.CurrenciesIDs) + ")";
            }
            if (pDPCCstruct.CostCentreIDs != "")
            {
                SQL += " AND [E].[OA_CostCentreID] IN (" + MyTools.IDList(pDPCCstruct.CostCentreIDs) + ")";
            }
            if (pDPCCstruct.CostUnitIDs != "")
            {
                SQL += " AND [E].[OA_CostUnitID] IN (" + MyTools.IDList(pDPCCstruct.CostUnitIDs) + ")";
            }
            // RestSQL is appended after the WHERE conditions, so it must begin with AND and may
            // end with a GROUP BY.
            return SQL + RestSQL;
        }

        /// <summary>
        /// Adds the categories under ParentCategoryID, each followed by its children, as rows of
        /// SortType under the report row ParentRowID. With Amounts2 the row shows the sum of both.
        /// </summary>
        private void AddCategories(DataTable ListDataTable, ref int RowID, DataTable Categories, int ParentCategoryID, int ParentRowID, int Level, int SortType, Dictionary<int, double[]> Amounts, Dictionary<int, double[]> Amounts2, bool ShowZeroResults)
        {
            // Children are found by ParentID, with NULL treated as 0, and taken in ID order. The
            // recursion ends at categories without children.
            foreach (DataRow dr in Categories.Select("ISNULL([ParentID],0)=" + ParentCategoryID, IDFieldName))
            {
                int ID = MyDORVOTRO_Tools.GetIntValue(dr[IDFieldName].ToString());
                // A category without flows gets zeros, so it shows only when ShowZeroResults is
                // set.
                double[] Values = Get(Amounts, ID, ResultColumns.Rows.Count);
                if (Amounts2 != null)
                {
                    Values = Sum(Values, Get(Amounts2, ID, ResultColumns.Rows.Count));
                }
                int Row = AddRow(ListDataTable, ref RowID, SortType, null, dr, ParentRowID, Level, Values, ShowZeroResults);
                // A hidden row (0) also hides its subtree. In the expanded layout a parent's sum
                // covers same-signed child sums, so a zero parent has zero children. In the
                // compressed layout, netted amounts of opposite sign can hide non-zero children.
                if (Row != 0)
                {
                    AddCategories(ListDataTable, ref RowID, Categories, ID, Row, Level + 1, SortType, Amounts, Amounts2, ShowZeroResults);
                }
            }
        }

        /// <summary>
        /// Adds one report row and returns its ID; a row without result is left out (0) unless
        /// ShowRow.
        /// </summary>
        private int AddRow(DataTable ListDataTable, ref int RowID, int SortType, string Comment, DataRow Category, int ParentID, int Level, double[] Values, bool ShowRow)
        {
            // HasResult is true when any column value is non-zero. A row without it is dropped
            // unless ShowRow is set, and the 0 returned keeps children from being added under it.
            bool HasResult = Array.Exists(Values, v => v != 0);
            if (!HasResult && !ShowRow)
            {
                return 0;
            }
            DataRow NewRow = ListDataTable.NewRow();
            if (Category != null)
            {
                // Category rows take all view values first; ID, ParentID, Level, SortType,
                // HasResult and the period columns are then overwritten. Fixed rows get only the
                // Comment text.
                NewRow.ItemArray = Category.ItemArray;
            }
            else
            {
                NewRow["Comment"] = Comment;
            }
            RowID++;
            NewRow["ID"] = RowID;
            NewRow["ParentID"] = ParentID;
            NewRow["Level"] = Level;
            NewRow["SortType"] = SortType;
            NewRow["HasResult"] = HasResult;
            for (int i = 0; i < Values.Length; i++)
            {
                // Values[i] goes to the column named ResultColumnNames[i], so Values needs one
                // entry per period column.
                NewRow[ResultColumnNames[i]] = Values[i];
            }
            ListDataTable.Rows.Add(NewRow);
            return RowID;
        }

        /// <summary>
        /// Returns the stored array itself rather than a copy. If the ID has no flows, it returns a
        /// new zero array of length n.
        /// </summary>
        private static double[] Get(Dictionary<int, double[]> Amounts, int ID, int n)
        {
            return Amounts.ContainsKey(ID) ? Amounts[ID] : new double[n];
        }

        /// <summary>
        /// Adds the arrays element by element into a new array of A's length, so B must be at least
        /// as long as A.
        /// </summary>
        private static double[] Sum(double[] A, double[] B)
        {
            double[] Result = new double[A.Length];
            for (int i = 0; i < A.Length; i++)
            {
                Result[i] = A[i] + B[i];
            }
            return Result;
        }

        #endregion
    }
}
