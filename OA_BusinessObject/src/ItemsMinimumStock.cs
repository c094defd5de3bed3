/*
 * Builds a per-item stock report that compares each cost centre's stock balance with its minimum
 * stock, and stores minimum-stock values for an item and cost centre. ListFillData records the
 * database and prepares four queries: the item list, summed stock entries, item stock units and
 * minimum-stock rows. It then hands over to ListRefresh, which reads the view's field list and
 * permitted cost centres in PreAction, finishes the queries and reads all four in one call. It
 * then fills stock, fills minimums and removes unwanted rows, in that order. These steps share
 * state through fields: ActiveDatabase, the working tables and the permitted cost-centre list.
 * Because of that, ListRefresh is only valid after ListFillData has run. SetItemMinimumStock works
 * on its own: it checks permission, then inserts, updates or deletes one minimum-stock row.
 */
using System;
using System.Data; // Needed for DataTable...
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM so callers outside .NET can build the report and set minimum stock values.
    /// </summary>
    [ComVisible(true)]
    public class ItemsMinimumStock : IDisposable
    {
        /// <summary>
        /// Follows the standard dispose pattern; disposing drops the report tables and disposes the
        /// helper objects this instance created.
        /// </summary>
        public void Dispose()
        {
            Dispose(true); // true: safe to free managed resources
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only the disposing branch does work; a finalizer call (disposing false) releases
        /// nothing, because every member is managed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Setting the fields to null only drops this object's references; tables already
                // handed to a caller through ListRefresh stay usable by that caller.
                WorkingDataTableForList = null;
                Entries = null;
                EntriesForBalance = null;
                EntriesByParent = null;
                CostCentre = null;
                ItemStockUnits = null;

                // Disposes the Item helper used by SetItemMinimumStock for unit conversion rates.
                MyItem.Dispose();

                MyORIS_Tools.Dispose();
            }
        }

        /// <summary>
        /// Set by ListFillData and read by ListRefresh, PreAction and the query builders, so those
        /// methods depend on ListFillData having run first.
        /// </summary>
        private DataBase ActiveDatabase;
        // This object opens no transaction, so an open one belongs to the caller.
        private bool IsExternalDBTransaction = true;
        /// <summary>
        /// Set by PreAction to the number of field rows defined for the view plus two.
        /// </summary>
        public int BaseTableColumnsCount = 0;

        // Report specifics :
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();

        /// <summary>
        /// Only used by SetItemMinimumStock to look up the rate between a given unit and the item's
        /// stock register unit.
        /// </summary>
        private Item MyItem = new Item();

        /// <summary>
        /// Declared and released in Dispose; none of the report steps shown read or write it.
        /// </summary>
        DataTable Entries = new DataTable();
        /// <summary>
        /// Holds query 1 after a successful ListRefresh: stock summed per item and cost centre,
        /// ordered by item then cost centre.
        /// </summary>
        public DataTable EntriesForBalance = new DataTable();
        /// <summary>
        /// Created here and set to null in Dispose; none of the report steps shown fill it.
        /// </summary>
        public DataTable EntriesByParent = new DataTable();
        /// <summary>
        /// Holds the cost centres the user may see, ordered by Level, as read in PreAction; their
        /// Name values become column-name suffixes.
        /// </summary>
        public DataTable CostCentre = new DataTable();
        /// <summary>
        /// Holds query 2 after ListRefresh: each item's related units and their StockRegisterRate,
        /// ordered by item then unit, which the sale-unit conversion scans forward.
        /// </summary>
        public DataTable ItemStockUnits = new DataTable();
        /// <summary>
        /// Holds query 3 after ListRefresh: minimum-stock rows per item and cost centre, ordered by
        /// item then cost centre.
        /// </summary>
        public DataTable ItemMinimumStock = new DataTable();
        /// <summary>
        /// The view whose definition drives the report columns and whose name is used for
        /// permission filtering and as the derived-table alias.
        /// </summary>
        public string ViewName = "ViewOA_Items";
        /// <summary>
        /// Used to qualify the aliased fields that InsertResultFieldsIntoItemsView adds to the item
        /// view.
        /// </summary>
        public string TableName = "OA_Items";
        public string IDFieldName = "OA_ItemsID";

        // Report specifics :
        private string OA_CostCentreIDsPremitted = "";
        //
        public int PageCount
        {
            // Reads the paging result of query 0, so it is only meaningful after ListFillData or
            // GetDataTable has run; before that the array is null and reading Length throws.
            get
            {
                // Length is 4 once ListFillData has run, so the else branch only applies to an
                // empty array.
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
        /// Reset to 0 at the start of SetItemMinimumStock and set to the item ID only when that
        /// call succeeds.
        /// </summary>
        private int _ID;
        /// <summary>
        /// Tells a caller which item the last SetItemMinimumStock call saved; it is 0 after a
        /// failed or denied call.
        /// </summary>
        public int ID
        {
            get { return _ID; }
        }
        //
        public int RowCount
        {
            // Like PageCount, this reads query 0's result, needs ListFillData to have run first
            // and throws on a null array before that.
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
        /// Convenience wrapper that always runs the start-date check and returns the table even
        /// when ListFillData reports failure; errors then go only to the database's error list.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC,
                                      int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "",
                                      bool ShowResultsInSaleUnit = false, int PageNumber = 0,
                                      bool ShowItemsWithLessThanMinimumStock = false)
        {
            // A fresh table is passed by ref, and ListRefresh replaces it with the table read from
            // the database.
            DataTable ResultsDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ResultsDataTable, pDPCC.Structure, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false,
                         ShowResultsInSaleUnit, PageNumber, ShowItemsWithLessThanMinimumStock);
            return ResultsDataTable;
        }
        //

        #region "data reading"
        ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// Result tables for the four list queries: 0 items, 1 stock balances, 2 item stock units,
        /// 3 minimum stock.
        /// </summary>
        DataTable[] WorkingDataTableForList;

        /// <summary>
        /// Two-query batch read by PreAction: 0 the view's field definitions and 1 the permitted
        /// cost centres.
        /// </summary>
        ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForPreList;
        DataTable[] WorkingDataTableForPreList;

        /// <summary>
        /// Adapters passed by ref to every ReadDataFromDatabase call and reused across them; only
        /// the one matching the active edition is used.
        /// </summary>
        SqlDataAdapter DBSqlDataAdapter;
        SqlCeDataAdapter DBCeSqlCeDataAdapter;
        /// <summary>
        /// Entry point of the report. It stores the database, creates the four-slot query batch and
        /// prepares query 0's paging fields and query 2. The other queries depend on PreAction's
        /// cost-centre results, so they are built later in ListRefresh.
        /// </summary>
        public bool ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, DPCCstruct pDPCCstruct,
                                 int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "",
                                 bool IgnoreCheckStartDate = false, bool ShowResultsInSaleUnit = false,
                                 int PageNumber = 0, bool ShowItemsWithLessThanMinimumStock = false)
        {
            ActiveDatabase = pActiveDatabase;

            // Four slots map to the four result tables. Slot 1 is the stock sums, slot 2 the stock
            // units and slot 3 the minimum stock; ListRefresh fills in the SQL for 0, 1 and 3.
            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[4];
            WorkingDataTableForList = new DataTable[4];

            // Table name, ID field and filter set here describe query 0. ListRefresh later
            // replaces its SELECT and its WHERE, the WHERE with the permission-wrapped filter.
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            // On the compact edition the view is not queried by name; its stored declaration is
            // read from OA_Views and used as a derived table.
            if (ActiveDatabase.isDBCompactEdition)
            {
                string SinglelineViewDefinitionScript = "";
                // Newlines are replaced with spaces so the stored multi-line declaration can be
                // embedded inside the single-line IN subquery.
                SinglelineViewDefinitionScript = MyORIS_Tools.GetValue("[ViewDeclaration]", "[OA_Views]",
                                                                       " [ViewName] =N'" + ViewName + "'",
                                                                       ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout,
                                                                       ActiveDatabase.oCeTrans).Replace("\n", " ");

                // Limits stock-unit rows to items that pass the caller's filter; the IN subquery
                // keeps the ViewName alias so filter columns still resolve.
                MySaveDataToDatabaseForList[2].SQL_SELECT_String = "SELECT [OA_ItemsID],[RelatedOA_StockUnitsID],[StockRegisterRate] " +
                                                             " FROM [OA_ItemStockUnits]" +
                                                             " WHERE [OA_ItemsID] IN " +
                                                             "(SELECT [OA_ItemsID] FROM (" + SinglelineViewDefinitionScript + ") AS " + ViewName +
                                                             (Filter_String == "" ? "" : " " + MyORIS_Tools.GlueWHERE(Filter_String)) + ")" +
                                                             " ORDER BY [OA_ItemsID],[RelatedOA_StockUnitsID]";
            }
            else
            {
                // Same query as the compact branch, but it selects from the view by name.
                MySaveDataToDatabaseForList[2].SQL_SELECT_String = "SELECT [OA_ItemsID],[RelatedOA_StockUnitsID],[StockRegisterRate] " +
                                                             " FROM [OA_ItemStockUnits]" +
                                                             " WHERE [OA_ItemsID] IN " +
                                                             "(SELECT [OA_ItemsID] FROM " + ViewName +
                                                             (Filter_String == "" ? "" : " " + MyORIS_Tools.GlueWHERE(Filter_String)) + ")" +
                                                             " ORDER BY [OA_ItemsID],[RelatedOA_StockUnitsID]";
            }

            // ListRefresh also receives the caller's result table by ref, so a failed read still
            // hands back an empty table with the list's columns.
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, pDPCCstruct, IgnoreCheckStartDate,
                               ShowResultsInSaleUnit, ShowItemsWithLessThanMinimumStock);
        }

        /// <summary>
        /// Runs the prepared batch and post-processes it. Because it uses ActiveDatabase and the
        /// arrays built in ListFillData, it only works after ListFillData. Returns false on a
        /// denied cost-centre read or a failed list read.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, DPCCstruct pDPCCstruct,
                                bool IgnoreCheckStartDate = false, bool ShowResultsInSaleUnit = false,
                                bool ShowItemsWithLessThanMinimumStock = false)
        {
            // Fills the DPCC structure's connection, transaction and license data before PreAction
            // and the query builders read its date and cost-centre IDs.
            MyORIS_Tools.InitDPCCstruct(ref pDPCCstruct, false,
                                        ActiveDatabase.LicenseType,
                                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                        ActiveDatabase.oCeTrans, ActiveDatabase.oTrans,
                                        ActiveDatabase.CommandTimeout);
            // PreAction must run first: the result columns and cost-centre filters built below
            // come from the tables it reads.
            if (!PreAction(pDPCCstruct)) return false;

            // Query 0 becomes the item view with the per-cost-centre stock and minimum-stock
            // columns added, wrapped so paging and sorting apply to the combined result.
            MySaveDataToDatabaseForList[0].SQL_SELECT_String = "SELECT * FROM(" + InsertResultFieldsIntoItemsView(pDPCCstruct) + ") AS [" + ViewName + "] ";
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // The caller's filter is combined with the user's view permissions, which here
            // replaces the raw filter set in ListFillData.
            MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);

            // Query 1 sums entries per item and cost centre up to the report date; in sale-unit
            // mode it also sums quantity.
            MySaveDataToDatabaseForList[1].SQL_SELECT_String = ConstructEntriesSELECTForBalances(pDPCCstruct, Filter_String,
                                                                        ShowResultsInSaleUnit);
            // Query 3 reads stored minimum stock, limited by the requested and the permitted cost
            // centres.
            MySaveDataToDatabaseForList[3].SQL_SELECT_String = ConstructMinumumStockSELECT(pDPCCstruct, Filter_String);

            // When the start-date check runs and fails, the error is recorded and query 0 gets
            // WHERE 1=2, so the list comes back with its columns but no rows.
            if (!IgnoreCheckStartDate)
            {
                Tools ToolsBO = new Tools();
                if (!ToolsBO.CheckStartDate(ActiveDatabase, pDPCCstruct.Date))
                {
                    ActiveDatabase.ErrorAdd(51124, "", "<T>Date</T> <d>" + pDPCCstruct.Date + "</d>\n<T>Start date</T> <d>" +
                                                       ToolsBO.GetStartDate(ActiveDatabase) + "</d>", MyORIS_Tools.ErrorCommand,
                                                       ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name,
                                                       "ListRefresh", "JaldaDor", 0);
                    // WHERE 1=2 matches no rows but keeps the column layout that the fill steps
                    // and callers expect.
                    MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                }
                ToolsBO.Dispose();
                ToolsBO = null;
            }

            // Without the managerial accounting license the list is emptied the same way, and
            // processing continues so the caller still gets a shaped table.
            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error,
                                                   Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name,
                                                   "ListRefresh", "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }

            // All four queries are read in one call; on success each WorkingDataTableForList slot
            // holds the matching result.
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                                   ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                                   ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans,
                                                   ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                                                   ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name,
                                                   "ListRefresh", "JaldaDor", 0);
                // On read failure query 0 is changed to match nothing, and the other three are
                // blanked so the retry reads only the empty list.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                // Starting at 1 keeps slot 0, the list, which is the only table handed back on
                // failure.
                for (int i = 1; i < MySaveDataToDatabaseForList.Length; i++)
                {
                    MySaveDataToDatabaseForList[i].TableName = "";
                    MySaveDataToDatabaseForList[i].SQL_SELECT_String = "";
                }

                // This second read runs only to give the caller an empty table with the list's
                // columns; its own result is ignored.
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                                        ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                                        ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans,
                                                        ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                // Any exception here is swallowed so the failure path always ends by returning
                // false.
                try { ListDataTable = WorkingDataTableForList[0]; }
                catch { }
                return false;
            }

            // The slots are copied to the named fields that the fill methods read.
            ListDataTable = WorkingDataTableForList[0];
            EntriesForBalance = WorkingDataTableForList[1];
            ItemStockUnits = WorkingDataTableForList[2];
            ItemMinimumStock = WorkingDataTableForList[3];

            // This order is required: balances must be in the Stock columns before
            // FillMinimumStockByID compares against them, and the row removal relies on both
            // steps' flags.
            FillBalancesByID(ref ListDataTable, pDPCCstruct, ShowResultsInSaleUnit);
            FillMinimumStockByID(ref ListDataTable, pDPCCstruct, ShowResultsInSaleUnit);
            LastBalanceAndRemoveZeroResults(ref ListDataTable, pDPCCstruct, ShowItemsWithLessThanMinimumStock);

            // Row removal only marks rows as Deleted; AcceptChanges here removes them from the
            // table.
            ListDataTable.AcceptChanges();
            return true;
        }
        /// <summary>
        /// Reads the view's field definitions and the cost centres the user may see, then builds
        /// OA_CostCentreIDsPremitted for the later queries. On failure it asks the tools to roll
        /// back, records the error and returns false.
        /// </summary>
        private bool PreAction(DPCCstruct pDPCCstruct)
        {
            // A two-slot batch separate from the list batch, so its results survive until the fill
            // methods read slot 1 for cost-centre names.
            MySaveDataToDatabaseForPreList = new ORIS_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTableForPreList = new DataTable[2];

            MySaveDataToDatabaseForPreList[0].TableName = "OA_ViewFields";
            MySaveDataToDatabaseForPreList[0].ID_FieldName = "OA_ViewFieldsID";
            // Selects the field rows for this view by name; ordering by SequenceNumber keeps the
            // view's column order for ConstructSQLForView.
            MySaveDataToDatabaseForPreList[0].WHERE_String =
                    "WHERE OA_ViewsID IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName] =N'" + ViewName + "')";
            MySaveDataToDatabaseForPreList[0].ORDERBY_String = "[SequenceNumber]";

            MySaveDataToDatabaseForPreList[1].TableName = "ViewOA_CostCentre";
            // Requested cost-centre IDs, when given, narrow the permission-filtered list. If
            // neither source adds a condition, the WHERE stays blank and no permitted-ID list is
            // built.
            MySaveDataToDatabaseForPreList[1].WHERE_String = ActiveDatabase.GetViewPermission("ViewOA_CostCentre", pDPCCstruct.CostCentreIDs != "" ? ("[OA_CostCentreID] IN(" + pDPCCstruct.CostCentreIDs + ")") : "", -1);
            MySaveDataToDatabaseForPreList[1].ORDERBY_String = "[Level]";

            // The same adapters and connections as the list read are used, so both reads run on
            // the caller's connection and transaction.
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForPreList, WorkingDataTableForPreList,
                                                   ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                                   ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans,
                                                   ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                                                     ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                                                   ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name,
                                                   "ListRefresh", "JaldaDor", 0);
                return false;
            }

            // Copied so the cost-centre table can be read by name; the fill methods still reach it
            // through WorkingDataTableForPreList[1].
            CostCentre = WorkingDataTableForPreList[1];

            // Reset on every call so a previous report's permitted IDs do not carry over.
            OA_CostCentreIDsPremitted = "";
            // A comma-joined ID list is built only when a cost-centre condition applied; for rows
            // 3 and 7 it becomes "3,7".
            if (MySaveDataToDatabaseForPreList[1].WHERE_String.Trim() != "")
            {
                foreach (DataRow Result in CostCentre.Rows)
                {
                    OA_CostCentreIDsPremitted += (OA_CostCentreIDsPremitted != "" ? "," : "") + Result["OA_CostCentreID"].ToString();
                }
                if (OA_CostCentreIDsPremitted == "")
                {
                    OA_CostCentreIDsPremitted = "0"; // no cost centre is permitted: an ID list that matches none
                }
            }

            // The count of field rows for the view plus two.
            BaseTableColumnsCount = WorkingDataTableForPreList[0].Rows.Count + 2;

            return true;
        }

        /// <summary>
        /// Builds query 0's SQL from the view's field definitions plus extra aliased columns that
        /// hold the report results.
        /// </summary>
        private string InsertResultFieldsIntoItemsView(DPCCstruct pDPCCstruct)
        {
            // Both flags alias the same Boolean field, so they start with that field's value; the
            // fill steps and row removal then read and write them.
            string InsertString = @",[" + TableName + "].[FieldBoolean] AS [Has minimum stock]" +
                                  @",[" + TableName + "].[FieldBoolean] AS [HasResult]";
            string CostCentreName = "";

            if (WorkingDataTableForPreList[1].Rows.Count > 0) // This is so only when we need to ask costcentre
            {
                // One pair per cost centre, in Level order. Names are embedded as written, so the
                // fill methods must build the same "Stock " and "Minimum stock " names.
                for (int k = 0; k < WorkingDataTableForPreList[1].Rows.Count; k++)
                {
                    CostCentreName = WorkingDataTableForPreList[1].Rows[k]["Name"].ToString();
                    InsertString += @",[" + TableName + "].[FieldDouble] AS [Stock " + CostCentreName + "]";
                    InsertString += @",[" + TableName + "].[FieldDouble] AS [Minimum stock " + CostCentreName + "]";
                }
            }

            // The field table, the extra columns and the connection details are passed to the
            // tools to compose the final view SQL.
            return MyORIS_Tools.ConstructSQLForView(TableName, IDFieldName, WorkingDataTableForPreList[0],
                                              ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout,
                                              ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, InsertString);
        }

        /// <summary>
        /// Builds query 1: stock (and in sale-unit mode quantity) summed per item and cost centre,
        /// using the date and cost-centre conditions from ConstructEntriesWHERE.
        /// </summary>
        private string ConstructEntriesSELECTForBalances(DPCCstruct pDPCCstruct, string Filter, bool ShowResultsInSaleUnit)
        {
            //Selects entries from data base for balance calculation, it will not select cost centre transfering entries, so,
            //if you need it for a special calculation that nedds entries transfers you have to select all entries from data base without cost centre selection
            string res = "SELECT SUM([E].[Stock]) AS [Stock],"
                       + (!ShowResultsInSaleUnit ? "" : "SUM([E].[Quantity]) AS [Quantity],")
                       + "[A].[OA_ItemsID] AS [OA_ItemsID],[E].[OA_CostCentreID] AS [OA_CostCentreID]"
                       + " FROM [OA_Accounts] AS [A] RIGHT JOIN ([OA_Transactions] AS [T] RIGHT JOIN [OA_Entries] AS [E] ON [T].[OA_TransactionsID] = [E].[OA_TransactionsID]) ON [A].[OA_AccountsID] = [E].[OA_AccountsID]";
            // On the compact edition, and when no filter is given, entries are not limited by
            // item, so they may include items missing from the list; the fill step skips those.
            if (ActiveDatabase.isDBCompactEdition) { res += " WHERE "; }
            else if (Filter == "") { res += " WHERE "; }
            else { res += (" WHERE [A].[OA_ItemsID] IN (SELECT [OA_ItemsID] FROM [ViewOA_Items] " + MyORIS_Tools.GlueWHERE(Filter) + ") AND "); }
            // The WHERE always gains at least the delay, item and date conditions, so the open
            // WHERE and AND above are always completed.
            res += ConstructEntriesWHERE(pDPCCstruct);
            res += " GROUP BY [A].[OA_ItemsID],[E].[OA_CostCentreID]";
            // This ordering is required: FillBalancesByID walks entries and stock units forward
            // and searches the list from the last match, which assumes ascending item IDs.
            res += " ORDER BY [A].[OA_ItemsID],[E].[OA_CostCentreID]";
            return res;
        }

        /// <summary>
        /// Builds query 3. The same compact-edition and empty-filter rule as the balances query
        /// leaves it unlimited by item, and any requested and permitted cost-centre lists are ANDed
        /// on.
        /// </summary>
        private string ConstructMinumumStockSELECT(DPCCstruct pDPCCstruct, string Filter)
        {
            string res = "SELECT [OA_ItemsID],[OA_CostCentreID],[MinimumStock] FROM [OA_ItemMinimumStock]";

            string WhereString = "";
            if (ActiveDatabase.isDBCompactEdition) { WhereString = ""; }
            else if (Filter == "") { WhereString = ""; }
            else { WhereString = (" WHERE [OA_ItemsID] IN (SELECT [OA_ItemsID] FROM [ViewOA_Items] " + MyORIS_Tools.GlueWHERE(Filter) + ") "); }

            // Each condition opens the WHERE if none exists yet, otherwise appends AND, so any
            // combination of the item filter and the two cost-centre lists gives valid SQL.
            if (MyORIS_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "")
            {
                if (WhereString == "") { WhereString = " WHERE "; }
                else { WhereString += " AND "; }
                WhereString += " [OA_CostCentreID] IN (" + pDPCCstruct.CostCentreIDs + ")";
            }
            // When both lists are present, both IN conditions apply, so only their intersection is
            // read; with the permitted list "0" nothing matches.
            if (OA_CostCentreIDsPremitted != "")
            {
                if (WhereString == "") { WhereString = " WHERE "; }
                else { WhereString += " AND "; }
                WhereString += " [OA_CostCentreID] IN (" + OA_CostCentreIDsPremitted + ")";
            }
            res += WhereString;
            res += " ORDER BY [OA_ItemsID],[OA_CostCentreID]";
            return res;
        }

        /// <summary>
        /// Shared WHERE body for the entry sums. It takes only entries of non-delayed transactions
        /// for real items, dated before the day after the report date, within the requested and
        /// permitted cost centres.
        /// </summary>
        private string ConstructEntriesWHERE(DPCCstruct pDPCCstruct)
        {
            string res = "";
            // OA_ItemsID>0 keeps only accounts linked to an item, so each sum row belongs to a
            // report item.
            res += " [T].[Delay]=0 AND [A].[OA_ItemsID]>0";
            // Using "before the next day" takes the date part first, so a report date at any time
            // of day includes all of that day's transactions.
            res += " AND [T].[TransactionDate]<" + MyORIS_Tools.SQLDateTime(pDPCCstruct.Date.Date.AddDays(+1), ActiveDatabase.isDBCompactEdition);
            // When both lists are set, both IN clauses are ANDed, limiting entries to their
            // intersection.
            if (MyORIS_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "")
            {
                res += " AND [E].[OA_CostCentreID] IN (" + pDPCCstruct.CostCentreIDs + ")";
            }
            if (OA_CostCentreIDsPremitted != "")
            {
                res += " AND [E].[OA_CostCentreID] IN (" + OA_CostCentreIDsPremitted + ")";
            }
            return res;
        }

        /// <summary>
        /// Writes each cost centre's summed stock into the matching list row's "Stock &lt;name&gt;"
        /// column, converting to the sale unit when asked. Both the entry table and the stock-unit
        /// table are walked once, using their item ordering.
        /// </summary>
        private void FillBalancesByID(ref DataTable ListDataTable, DPCCstruct pDPCCstruct, bool ShowResultsInSaleUnit)
        {
            // Sorting by item ID lets FindIDInDataTable search forward from the last match instead
            // of from the start.
            DataRow[] DataRows = ListDataTable.Select("", "[OA_ItemsID]");
            int PreviousOAID = 0;
            string OACostCentreIDString = "0";   // for speed of select!

            int OA_ItemsID = 0;
            string CostCentreName = "";

            int SelectionsStartAt = 0;
            int StockUnitsSelectionsStartAt = 0;
            int DataRowID = -1;
            // Entries are ordered by item then cost centre, so all rows of one item are
            // consecutive and the list lookup runs once per item.
            for (int k = 0; k < EntriesForBalance.Rows.Count; k++)
            {
                OA_ItemsID = MyORIS_Tools.GetIntValue(EntriesForBalance.Rows[k]["OA_ItemsID"].ToString());
                // Looked up for every entry row; an empty name means the cost centre was not found
                // among the permitted ones.
                CostCentreName = GetCostCentreName(EntriesForBalance.Rows[k]["OA_CostCentreID"].ToString(), ref OACostCentreIDString);
                if (PreviousOAID != OA_ItemsID)
                {
                    PreviousOAID = OA_ItemsID;
                    // The search starts at the previous match. For example, after item 5 matched
                    // at row 2, item 9 is searched from row 2 onward.
                    DataRowID = MyORIS_Tools.FindIDInDataTable(DataRows, "OA_ItemsID", OA_ItemsID, ref SelectionsStartAt);
                    // Items in the entries but not in the list (possible when the query was not
                    // limited by item) are skipped; later rows of the same item are skipped by the
                    // check below.
                    if (DataRowID <= -1) { continue; }
                    SelectionsStartAt = DataRowID;
                }
                // Guards the later entry rows of an item that was not found, since the item
                // comparison above does not rerun the lookup for them.
                if (DataRowID != -1)
                {
                    // The summed stock in the stock register unit, parsed with up to 8 decimals.
                    double StockValue = MyORIS_Tools.GetDoubleValue(EntriesForBalance.Rows[k]["Stock"].ToString(), 8);

                    // Conversion happens only when sale units are asked for and the item has a
                    // sale unit; otherwise the value stays in the stock unit.
                    if (ShowResultsInSaleUnit && DataRows[SelectionsStartAt]["OA_StockUnitsID_SaleUnit"].ToString() != "")
                    {
                        // For items with a double registration unit the separately summed Quantity
                        // is used instead of converting, and the row's unit columns switch to the
                        // sale unit.
                        if (MyORIS_Tools.GetBooleanValue(DataRows[SelectionsStartAt]["Has a double registration unit"].ToString()))
                        {
                            StockValue = MyORIS_Tools.GetDoubleValue(EntriesForBalance.Rows[k]["Quantity"].ToString(), 8);
                            DataRows[SelectionsStartAt]["OA_StockUnitsID"] = DataRows[SelectionsStartAt]["OA_StockUnitsID_SaleUnit"];
                            DataRows[SelectionsStartAt]["Unit"] = DataRows[SelectionsStartAt]["Sale unit"];
                        }
                        else
                        {
                            // Stock units are ordered by item. The scan resumes where the last one
                            // stopped and ends once it passes the current item, so the whole table
                            // is read about once overall.
                            for (int i = StockUnitsSelectionsStartAt; i < ItemStockUnits.Rows.Count; i++)
                            {
                                // Saving the index each step means the next item's scan starts
                                // here, not at row 0.
                                StockUnitsSelectionsStartAt = i;
                                if (OA_ItemsID == MyORIS_Tools.GetIntValue(ItemStockUnits.Rows[i]["OA_ItemsID"].ToString()))
                                {
                                    if (DataRows[SelectionsStartAt]["OA_StockUnitsID_SaleUnit"].ToString() ==
                                                                    ItemStockUnits.Rows[i]["RelatedOA_StockUnitsID"].ToString())
                                    {
                                        double StockRegisterRate = MyORIS_Tools.GetDoubleValue(ItemStockUnits.Rows[i]["StockRegisterRate"].ToString(), 8);
                                        // A rate of 0 leaves the value unconverted instead of
                                        // dividing by zero, though the unit columns still switch
                                        // to the sale unit.
                                        if (StockRegisterRate != 0)
                                        {
                                            // The stock value is divided by the sale unit's rate;
                                            // for example 24 in the stock unit with rate 12 gives
                                            // 2 sale units.
                                            StockValue /= StockRegisterRate;
                                        }
                                        DataRows[SelectionsStartAt]["OA_StockUnitsID"] = DataRows[SelectionsStartAt]["OA_StockUnitsID_SaleUnit"];
                                        DataRows[SelectionsStartAt]["Unit"] = DataRows[SelectionsStartAt]["Sale unit"];
                                        break;
                                    }
                                }
                                else if (OA_ItemsID < MyORIS_Tools.GetIntValue(ItemStockUnits.Rows[i]["OA_ItemsID"].ToString()))
                                {
                                    // A larger item ID means the current item has no more unit
                                    // rows, since the table is ordered by item.
                                    break;
                                }
                            }
                        }
                    }
                    // Without a sale unit the row's sale-unit columns are copied from the stock
                    // unit, so callers always find a sale unit filled in.
                    if (DataRows[SelectionsStartAt]["OA_StockUnitsID_SaleUnit"].ToString().Trim() == "")
                    {
                        DataRows[SelectionsStartAt]["OA_StockUnitsID_SaleUnit"] = DataRows[SelectionsStartAt]["OA_StockUnitsID"];
                        DataRows[SelectionsStartAt]["Sale unit"] = DataRows[SelectionsStartAt]["Unit"];
                    }

                    // Stock columns exist only when cost centres were read, so with none this
                    // write is skipped.
                    if (WorkingDataTableForPreList[1].Rows.Count > 0)
                    {
                        DataRows[SelectionsStartAt]["Stock " + CostCentreName] = StockValue;
                        // Any nonzero stock marks the row as having a result, which protects it
                        // from the zero-result removal.
                        if (StockValue != 0) { DataRows[SelectionsStartAt]["HasResult"] = true; }
                    }
                }
            }
            ListDataTable.AcceptChanges();
        }

        /// <summary>
        /// Marks every row as meeting its minimum, then writes each stored minimum into "Minimum
        /// stock &lt;name&gt;" and clears the flag wherever the stock already written is below it.
        /// It must run after FillBalancesByID.
        /// </summary>
        private void FillMinimumStockByID(ref DataTable ListDataTable, DPCCstruct pDPCCstruct, bool ShowResultsInSaleUnit)
        {
            // Every row starts as meeting the minimum, so items without any minimum-stock row stay
            // flagged true.
            DataRow[] ListDataRows1 = ListDataTable.Select();
            foreach (DataRow Result in ListDataRows1)
            {
                Result["Has minimum stock"] = true;
            }

            // Same sorted lookup and forward-walk scheme as FillBalancesByID, driven by the
            // minimum-stock rows ordered by item and cost centre.
            DataRow[] DataRows = ListDataTable.Select("", "[OA_ItemsID]");
            int PreviousOAID = 0;
            string OACostCentreIDString = "0";   // for speed of select!

            int OA_ItemsID = 0;
            string CostCentreName = "";

            int SelectionsStartAt = 0;
            int StockUnitsSelectionsStartAt = 0;
            int DataRowID = -1;
            // Minimum-stock rows for items not in the list are skipped by the same not-found
            // checks as in FillBalancesByID.
            for (int k = 0; k < ItemMinimumStock.Rows.Count; k++)
            {
                OA_ItemsID = MyORIS_Tools.GetIntValue(ItemMinimumStock.Rows[k]["OA_ItemsID"].ToString());
                CostCentreName = GetCostCentreName(ItemMinimumStock.Rows[k]["OA_CostCentreID"].ToString(), ref OACostCentreIDString);
                if (PreviousOAID != OA_ItemsID)
                {
                    PreviousOAID = OA_ItemsID;
                    DataRowID = MyORIS_Tools.FindIDInDataTable(DataRows, "OA_ItemsID", OA_ItemsID, ref SelectionsStartAt);
                    if (DataRowID <= -1) { continue; }
                    SelectionsStartAt = DataRowID;
                }
                if (DataRowID != -1)
                {
                    // The stored minimum is in the stock register unit, parsed with up to 8
                    // decimals.
                    double MinimumStockValue = MyORIS_Tools.GetDoubleValue(ItemMinimumStock.Rows[k]["MinimumStock"].ToString(), 8);

                    // Converted the same way as the balance, so stock and minimum are compared in
                    // the same unit. Unlike the balance, double-registration items are still
                    // divided by the unit rate here.
                    if (ShowResultsInSaleUnit && DataRows[SelectionsStartAt]["OA_StockUnitsID_SaleUnit"].ToString() != "")
                    {
                        // The scan index here is separate from FillBalancesByID's, so this pass
                        // walks the stock units again from the start.
                        for (int i = StockUnitsSelectionsStartAt; i < ItemStockUnits.Rows.Count; i++)
                        {
                            StockUnitsSelectionsStartAt = i;
                            if (OA_ItemsID == MyORIS_Tools.GetIntValue(ItemStockUnits.Rows[i]["OA_ItemsID"].ToString()))
                            {
                                if (DataRows[SelectionsStartAt]["OA_StockUnitsID_SaleUnit"].ToString() ==
                                                                       ItemStockUnits.Rows[i]["RelatedOA_StockUnitsID"].ToString())
                                {
                                    double StockRegisterRate = MyORIS_Tools.GetDoubleValue(ItemStockUnits.Rows[i]["StockRegisterRate"].ToString(), 8);
                                    if (StockRegisterRate != 0)
                                    {
                                        MinimumStockValue /= StockRegisterRate;
                                    }
                                    DataRows[SelectionsStartAt]["OA_StockUnitsID"] = DataRows[SelectionsStartAt]["OA_StockUnitsID_SaleUnit"];
                                    DataRows[SelectionsStartAt]["Unit"] = DataRows[SelectionsStartAt]["Sale unit"];
                                    break;
                                }
                            }
                            else if (OA_ItemsID < MyORIS_Tools.GetIntValue(ItemStockUnits.Rows[i]["OA_ItemsID"].ToString()))
                            {
                                break;
                            }
                        }
                    }
                    // Fills the sale-unit columns from the stock unit when the item has none, as
                    // in the balance pass.
                    if (DataRows[SelectionsStartAt]["OA_StockUnitsID_SaleUnit"].ToString().Trim() == "")
                    {
                        DataRows[SelectionsStartAt]["OA_StockUnitsID_SaleUnit"] = DataRows[SelectionsStartAt]["OA_StockUnitsID"];
                        DataRows[SelectionsStartAt]["Sale unit"] = DataRows[SelectionsStartAt]["Unit"];
                    }

                    // Minimum columns exist only when cost centres were read, so with none nothing
                    // is written or compared.
                    if (WorkingDataTableForPreList[1].Rows.Count > 0)
                    {
                        DataRows[SelectionsStartAt]["Minimum stock " + CostCentreName] = MinimumStockValue;
                        if (MinimumStockValue != 0) { DataRows[SelectionsStartAt]["HasResult"] = true; }

                        // Compares against the stock this row holds for the same cost centre; for
                        // example stock 3 with minimum 5 clears the flag, while stock 5 with
                        // minimum 5 keeps it.
                        if (MyORIS_Tools.GetDoubleValue(DataRows[SelectionsStartAt]["Stock " + CostCentreName].ToString(), 8) < MinimumStockValue)
                        {
                            DataRows[SelectionsStartAt]["Has minimum stock"] = false;
                        }
                    }
                }
            }
            ListDataTable.AcceptChanges();
        }
        /// <summary>
        /// Returns the name of a cost centre from the permitted table, or an empty string when it
        /// is not found.
        /// </summary>
        private string GetCostCentreName(string lOA_CostCentreID, ref string lPrevOA_CostCentreID)
        {
            // The lookup is skipped when the ID equals the value held in the ref string; this
            // method does not change that value, so with callers passing "0" only ID "0" skips it.
            if (lOA_CostCentreID != lPrevOA_CostCentreID)
            {
                // Linear search of the permitted cost centres by ID.
                int Rindex = MyORIS_Tools.FindInDataTable(WorkingDataTableForPreList[1], "OA_CostCentreID", lOA_CostCentreID, 0, false);
                if (Rindex > -1) { return WorkingDataTableForPreList[1].Rows[Rindex]["Name"].ToString(); }
            }
            return "";
        }

        /// <summary>
        /// Removes unwanted rows from the end backwards, so index i stays valid while rows are
        /// marked deleted.
        /// </summary>
        private void LastBalanceAndRemoveZeroResults(ref DataTable ListDataTable, DPCCstruct pDPCCstruct,
                                                     bool ShowResultsWithoutMinimumStock = false)
        {
            // Delete only marks accepted rows as Deleted; they are removed when ListRefresh calls
            // AcceptChanges.
            for (int i = ListDataTable.Rows.Count - 1; i >= 0; i--)
            {
                // When the caller asks for items below minimum stock, every row still flagged as
                // meeting its minimum is removed, leaving only items short in some cost centre.
                if (MyORIS_Tools.GetBooleanValue(ListDataTable.Rows[i]["Has minimum stock"].ToString()) && ShowResultsWithoutMinimumStock != false)
                {
                    ListDataTable.Rows[i].Delete();
                }
                else if (!MyORIS_Tools.GetBooleanValue(ListDataTable.Rows[i]["HasResult"].ToString()) && !pDPCCstruct.ShowZeroResults)
                {
                    // Other rows with no stock or minimum result are removed unless the DPCC
                    // settings ask to show zero results.
                    ListDataTable.Rows[i].Delete();
                }

            }
        }
        #endregion
        #region "action method"
        /// <summary>
        /// Stores one item's minimum stock for one cost centre. An optional unit converts the value
        /// to the stock register unit, and the row is inserted, updated or, for values of zero or
        /// below, deleted. Returns false on denied permission or a command error.
        /// </summary>
        public bool SetItemMinimumStock(DataBase pActiveDataBase, int OA_ItemsID, int OA_CostCentreID, double MinimumStock, int OA_StockUnitsIDForMinimumStockUnit = 0, string StockUnitsForMinimumStock = "")
        {
            // Cleared first so ID reads 0 unless this call reaches the end successfully.
            _ID = 0;
            double tMinimumStock = MinimumStock;
            string MyErrorDescriptionForPermission = "";
            DataTable ParentData = new DataTable();
            // The conversion runs when either a unit ID or a unit name is given.
            if ((OA_StockUnitsIDForMinimumStockUnit != 0) || (StockUnitsForMinimumStock != ""))
            {
                double StockRegisterRate = MyItem.StockRegisterRate(OA_ItemsID, OA_StockUnitsIDForMinimumStockUnit, pActiveDataBase, StockUnitsForMinimumStock);
                if (StockRegisterRate != 0)
                {
                    // Converts to the stock register unit by multiplying, the inverse of the
                    // report's division; for example 2 boxes at rate 12 store as 24.
                    tMinimumStock = tMinimumStock * StockRegisterRate;
                }
            }

            // Looks up an existing row for this item and cost centre; a result of 0 is treated as
            // no row, which decides between insert and update.
            int AlreadyInsertedMinimumStockID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("[OA_ItemMinimumStockID]", "[OA_ItemMinimumStock]",
                                                                                                    "[OA_ItemsID]=" + OA_ItemsID + " AND [OA_CostCentreID]=" + OA_CostCentreID,
                                                                                                     pActiveDataBase.DBCeConnection, pActiveDataBase.DBConnection,
                                                                                                     pActiveDataBase.CommandTimeout, pActiveDataBase.oCeTrans, pActiveDataBase.oTrans));
            // Only positive values are stored. A zero or negative value deletes the item's row for
            // this cost centre, and items without a row count as meeting their minimum in the
            // report.
            if (tMinimumStock > 0)
            {
                if (AlreadyInsertedMinimumStockID==0)
                {
                    // Each branch checks the matching insert, update or delete permission first; a
                    // denial returns false without recording an error here.
                    if (!pActiveDataBase.IsActionEnable(ActionTypeENUM.ActionType_Insert, "ViewOA_ItemMinimumStock",
                                                       "OA_ItemMinimumStock", ref MyErrorDescriptionForPermission, ParentData))
                    { return false; }

                    // The value goes through SQLNumber so the stored number is formatted for SQL
                    // regardless of culture.
                    MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_ItemMinimumStock] (OA_ItemsID,OA_CostCentreID,MinimumStock) VALUES (" +
                                            OA_ItemsID + "," +OA_CostCentreID + "," +MyORIS_Tools.SQLNumber(tMinimumStock.ToString())+
                                            ")", pActiveDataBase.DBCeConnection, pActiveDataBase.DBConnection,
                                             pActiveDataBase.CommandTimeout, true, pActiveDataBase.oCeTrans, pActiveDataBase.oTrans,
                                             pActiveDataBase.OA_UsersID, "SetItemMinimumStock", "OA_ItemMinimumStock", AlreadyInsertedMinimumStockID,false);
                }
                else
                {
                    // Updating by item and cost centre rather than by the found row ID changes
                    // every row with that pair.
                    if (!pActiveDataBase.IsActionEnable(ActionTypeENUM.ActionType_Update, "ViewOA_ItemMinimumStock",
                                                    "OA_ItemMinimumStock", ref MyErrorDescriptionForPermission, ParentData))
                    { return false; }

                    MyORIS_Tools.RunSQLCommand("UPDATE [OA_ItemMinimumStock] SET [MinimumStock]=" + MyORIS_Tools.SQLNumber(tMinimumStock.ToString()) +
                                            " WHERE [OA_ItemsID]=" + OA_ItemsID + " AND [OA_CostCentreID]=" + OA_CostCentreID,
                                             pActiveDataBase.DBCeConnection, pActiveDataBase.DBConnection,
                                             pActiveDataBase.CommandTimeout, true, pActiveDataBase.oCeTrans, pActiveDataBase.oTrans,
                                             pActiveDataBase.OA_UsersID, "SetItemMinimumStock", "OA_ItemMinimumStock", AlreadyInsertedMinimumStockID, false);
                }
            }
            else
            {
                if (!pActiveDataBase.IsActionEnable(ActionTypeENUM.ActionType_Delete, "ViewOA_ItemMinimumStock",
                                                    "OA_ItemMinimumStock", ref MyErrorDescriptionForPermission, ParentData))
                { return false; }

                // Deletes the pair's row; with no existing row the command changes nothing.
                MyORIS_Tools.RunSQLCommand("DELETE [OA_ItemMinimumStock] WHERE [OA_ItemsID]=" + OA_ItemsID + " AND [OA_CostCentreID]=" + OA_CostCentreID,
                                            pActiveDataBase.DBCeConnection, pActiveDataBase.DBConnection,
                                            pActiveDataBase.CommandTimeout, true, pActiveDataBase.oCeTrans, pActiveDataBase.oTrans,
                                            pActiveDataBase.OA_UsersID, "SetItemMinimumStock", "OA_ItemMinimumStock", AlreadyInsertedMinimumStockID, false);
            }
            ParentData = null;
            // Command failures are detected through the tools' ErrorNumber rather than a return
            // value, and recorded with the item and cost-centre pair.
            if (MyORIS_Tools.ErrorNumber != 0)
            {
                pActiveDataBase.ErrorAdd(MyORIS_Tools.ErrorNumber, MyORIS_Tools.ErrorDescription,
                                         "[OA_ItemsID]=" + OA_ItemsID + " AND [OA_CostCentreID]=" + OA_CostCentreID,
                                         MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                         Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property",
                                         "JaldaDor", 0);
                return false;
            }
            // On success the item's ID becomes available through the ID property.
            _ID = OA_ItemsID;
            return true;
        }
        #endregion
    }
}
