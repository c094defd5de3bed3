/*
 * Builds an item stock-balance list for a date and returns it as a DataTable. PreAction reads the
 * view's field definitions and the permitted cost centres. ListFillData and ListRefresh then fill
 * four query slots: items with added result columns, summed entries per item and cost centre, item
 * stock units, and sale prices. One ReadDataFromDatabase call runs all four. FillSalePrices and
 * FillBalancesByID merge the rows by matching OA_ItemsID, and LastBalanceAndRemoveZeroResults
 * drops empty rows and columns. ListFillData must run before ListRefresh, because it sets
 * ActiveDatabase and the query slot array.
 */
using GalmeBex;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlTypes;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.SqlServer.Server;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Globalization;

namespace OA_BusinessObject
{
    [ComVisible(true)]
    public class ItemsBalances : IDisposable
    {
        /// <summary>
        /// Helper that builds the SQL fragments, runs every read, and parses values; Dispose
        /// releases it.
        /// </summary>
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Set only by ListFillData; ListRefresh and every query builder read it, so ListRefresh
        /// cannot be the first call.
        /// </summary>
        private DataBase ActiveDatabase;
        // This object opens no transaction, so an open one belongs to the caller.
        private Boolean IsExternalDBTransaction = true;

        //DataTables
        private DataTable Entries = new DataTable();
        /// <summary>
        /// Replaced by result set 1 (summed entries per item and cost centre) on each successful
        /// ListRefresh; FillBalancesByID walks it in order.
        /// </summary>
        public DataTable EntriesForBalance = new DataTable();
        public DataTable EntriesByParent = new DataTable();
        /// <summary>
        /// Holds the cost-centre rows read by PreAction, ordered by Level; also reachable through
        /// WorkingDataTableForPreList[1].
        /// </summary>
        public DataTable CostCentre = new DataTable();
        /// <summary>
        /// Replaced by result set 2, ordered by item then related unit, so FillBalancesByID can
        /// scan it forward with a single cursor.
        /// </summary>
        public DataTable ItemStockUnits = new DataTable();

        /// <summary>
        /// Set by PreAction to the number of view-field rows plus one.
        /// </summary>
        public int BaseTableColumnsCount = 0;
        public String ViewName = "ViewOA_Items";
        public String TableName = "OA_Items";
        public String IDFieldName = "OA_ItemsID";
        /// <summary>
        /// Comma-separated cost-centre IDs from PreAction that ConstructEntriesWHERE adds as an
        /// extra IN filter; "0" means none is permitted, and empty means no restriction.
        /// </summary>
        private string OA_CostCentreIDsPremitted = "";

        //Lists
        DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// Four result slots filled together: 0 items view, 1 summed entries, 2 item stock units, 3
        /// sale prices; the query settings use the same indexes.
        /// </summary>
        DataTable[] WorkingDataTableForList;

        //PreList(s)
        DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForPreList;
        /// <summary>
        /// Two slots read by PreAction: 0 view-field definitions, 1 cost centres; later code reads
        /// slot 1 to decide which per-centre columns exist.
        /// </summary>
        DataTable[] WorkingDataTableForPreList;

        /// <summary>
        /// Both adapters are passed by reference into every read call, so the same fields are
        /// reused across the pre-list and list reads.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        #region IDisposable Members
        public void Dispose()
        {
            // Runs the managed cleanup and then tells the runtime that no finalizer call is
            // needed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the disposing path does work: it drops the table references and disposes the
            // helper; Dispose(false) does nothing.
            if (disposing)
            {
                WorkingDataTableForList = null;
                Entries = null;
                EntriesForBalance = null;
                EntriesByParent = null;
                CostCentre = null;
                ItemStockUnits = null;
                MyDORVOTRO_Tools.Dispose();
            }
        }
        #endregion


        #region DetailsPropertys
        /// <summary>
        /// Can be read only after ListFillData; before that the slot array is null, and after a
        /// read it reflects the paging data on slot 0.
        /// </summary>
        public int PageCount
        {
            get
            {
                // Paging figures come from the main query slot only; the other slots carry no
                // paging.
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].PageCount;
                }
                return 0;
            }
        }
        #endregion

        #region DetailsPropertys
        /// <summary>
        /// Same rule as PageCount: it reads the row count recorded on slot 0 by the last read.
        /// </summary>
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
        #endregion

        #region GetDataTable
        /// <summary>
        /// Convenience wrapper that always checks the start date (IgnoreCheckStartDate is false)
        /// and ignores the Boolean result, so on failure it returns whatever ListRefresh left in
        /// the table.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool ShowResultsInSaleUnit = false, bool ShowOnlyTotalResults = false, int PageNumber = 0, int OA_SalePriceTypesID = 0)
        {
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, pDPCC.Structure, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, ShowResultsInSaleUnit, ShowOnlyTotalResults, PageNumber, OA_SalePriceTypesID);
            return ListDataTable;
        }
        #endregion

        #region ListFillData
        /// <summary>
        /// Resets all four query slots, records the database, and fills in the settings that do not
        /// depend on PreAction before handing over to ListRefresh.
        /// </summary>
        public Boolean ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, DPCCstruct pDPCCstruct, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool IgnoreCheckStartDate = false, bool ShowResultsInSaleUnit = false, bool ShowOnlyTotalResults = false, int PageNumber = 0, int OA_SalePriceTypesID = 0)
        {
            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[4];
            WorkingDataTableForList = new DataTable[4];
            ActiveDatabase = pActiveDatabase;

            #region Main Query
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            // The compact edition gets the view's SQL text from OA_Views and inlines it as a
            // derived table named like the view, with newlines turned into spaces; the server
            // edition queries the view by name.
            if (ActiveDatabase.isDBCompactEdition)
            {
                string SQL_String = "";
                SQL_String = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans).Replace("\n", " ");
                // Stock-unit rows are limited to items that pass the caller's filter and are
                // ordered by item, which the forward scan in FillBalancesByID relies on.
                MySaveDataToDatabaseForList[2].SQL_SELECT_String = "SELECT [OA_ItemsID],[RelatedOA_StockUnitsID],[StockRegisterRate]  FROM [OA_ItemStockUnits] WHERE [OA_ItemsID] IN (SELECT [OA_ItemsID] FROM (" + SQL_String + ") AS " + ViewName + (Filter_String == "" ? "" : " " + MyDORVOTRO_Tools.GlueWHERE(Filter_String)) + ") ORDER BY [OA_ItemsID],[RelatedOA_StockUnitsID]";
            }
            else
            {
                MySaveDataToDatabaseForList[2].SQL_SELECT_String = "SELECT [OA_ItemsID],[RelatedOA_StockUnitsID],[StockRegisterRate]  FROM [OA_ItemStockUnits] WHERE [OA_ItemsID] IN (SELECT [OA_ItemsID] FROM " + ViewName + (Filter_String == "" ? "" : " " + MyDORVOTRO_Tools.GlueWHERE(Filter_String)) + ") ORDER BY [OA_ItemsID],[RelatedOA_StockUnitsID]";
            }
            // The always-false WHERE keeps slot 3 a valid query that returns no rows; ListRefresh
            // replaces it only when a sale price type is requested.
            MySaveDataToDatabaseForList[3].SQL_SELECT_String = "SELECT [OA_SalePrices].[OA_CurrenciesID],[OA_SalePrices].[SalePrice],[OA_SalePrices].[OA_ItemsID],[OA_Currencies].[Currency]"
                + "  FROM [OA_Currencies] RIGHT JOIN [OA_SalePrices]"
                + "  ON [OA_Currencies].[OA_CurrenciesID]=[OA_SalePrices].[OA_CurrenciesID] WHERE 1=2 ";
            #endregion

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, pDPCCstruct, IgnoreCheckStartDate, ShowResultsInSaleUnit, ShowOnlyTotalResults, OA_SalePriceTypesID);
        }
        #endregion

        #region ListRefresh
        public Boolean ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, DPCCstruct pDPCCstruct, bool IgnoreCheckStartDate = false, bool ShowResultsInSaleUnit = false, bool ShowOnlyTotalResults = false, int OA_SalePriceTypesID = 0)
        {
            // The date, currency, cost-centre and zero-result settings used below all come from
            // this structure.
            MyDORVOTRO_Tools.InitDPCCstruct(ref pDPCCstruct, false, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // PreAction must come first: the column list, the per-centre columns and the permitted
            // cost-centre filter below all depend on what it reads.
            if (!PreAction(pDPCCstruct, ShowOnlyTotalResults))
            {
                return false;
            }

            #region Main Query
            // Wrapping the view in a derived table lets slot 0's WHERE and ORDER BY refer to the
            // added result columns as well as the view's own fields.
            MySaveDataToDatabaseForList[0].SQL_SELECT_String = "SELECT * FROM("
                + InsertResultFieldsIntoItemsView(pDPCCstruct) + ") AS [" + ViewName + "] ";

            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            // Replaces the filter set in ListFillData with whatever GetViewPermission returns for
            // this view and filter. Slot 2 still uses the filter that ListFillData received.
            MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            #endregion

            #region Entry Query
            // The entries query uses the raw Filter_String, not the permission-adjusted WHERE of
            // slot 0.
            MySaveDataToDatabaseForList[1].SQL_SELECT_String = ConstrucesEntriesSELECTForBalances(pDPCCstruct, Filter_String, ShowResultsInSaleUnit);
            #endregion

            #region SalePrices Query
            // A type of zero or less leaves the always-false placeholder from ListFillData in
            // place, so no prices are read or written.
            if (OA_SalePriceTypesID > 0)
            {
                MySaveDataToDatabaseForList[3].SQL_SELECT_String = "SELECT [OA_SalePrices].[OA_CurrenciesID],[OA_SalePrices].[SalePrice],[OA_SalePrices].[OA_ItemsID],[OA_Currencies].[Currency]"
                + "  FROM [OA_Currencies] RIGHT JOIN [OA_SalePrices]"
                + "  ON [OA_Currencies].[OA_CurrenciesID]=[OA_SalePrices].[OA_CurrenciesID] ";
                if (ActiveDatabase.isDBCompactEdition)
                {
                    string MainQuerySQL_String = "";
                    if (ActiveDatabase.isDBCompactEdition)
                    {
                        MainQuerySQL_String = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                    }

                    // Prices are limited to the chosen type and to items that pass slot 0's
                    // permission-adjusted WHERE, using the inlined view text on the compact
                    // edition.
                    MySaveDataToDatabaseForList[3].SQL_SELECT_String += "WHERE [OA_SalePriceTypesID] =  " + OA_SalePriceTypesID + " AND " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM (" + MainQuerySQL_String + ") AS " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                else
                {
                    MySaveDataToDatabaseForList[3].SQL_SELECT_String += "WHERE [OA_SalePriceTypesID] =  " + OA_SalePriceTypesID + " AND " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                // Sorting by item lets FillSalePrices look up each result row only once per run of
                // price rows.
                MySaveDataToDatabaseForList[3].SQL_SELECT_String += " ORDER BY [OA_ItemsID]";
            }
            #endregion

            #region Check date
            // A date before the start date is logged as an error and forces the main query to
            // return no rows; the read still runs, so the caller gets an empty table with the full
            // column layout.
            if (!IgnoreCheckStartDate)
            {
                Tools MyTools = new Tools();

                if (!MyTools.CheckStartDate(ActiveDatabase, pDPCCstruct.Date))
                {
                    ActiveDatabase.ErrorAdd(51124, "", "<T>Date</T> <d>" + pDPCCstruct.Date + "</d>"
                        + "\n<T>Start date</T> <d>" + MyTools.GetStartDate(ActiveDatabase) + "</d>",
                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "JaldaDor", 0);
                    MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                }
                MyTools.Dispose();
                MyTools = null;
            }
            #endregion

            #region Check License
            // Without the managerial accounting licence, the same empty-result trick is applied
            // after the error is logged.
            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            #endregion

            // One call runs all four slots. If it fails, the code below runs slot 0 again so that
            // the caller still receives an empty table with the right columns.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "JaldaDor", 0);
                // The always-false WHERE with no ORDER BY, and blanked slots 1 to 3, reduce the
                // retry to a schema-only read of the main query.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";

                for (int i = 1; i < MySaveDataToDatabaseForList.Length; i++)
                {
                    MySaveDataToDatabaseForList[i].TableName = "";
                    MySaveDataToDatabaseForList[i].SQL_SELECT_String = "";
                }

                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                // The retry result is not checked, so the assignment is guarded; the method
                // returns false whether or not it succeeds.
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { }
                return false;
            }
            // Order matters: prices and balances are written into the rows first, zero-result rows
            // and columns are removed next, and the top-count trim comes last.
            ListDataTable = WorkingDataTableForList[0];
            if (OA_SalePriceTypesID > 0)
            {
                FillSalePrices(ref ListDataTable, WorkingDataTableForList[3]);
            }
            EntriesForBalance = WorkingDataTableForList[1];
            ItemStockUnits = WorkingDataTableForList[2];
            FillBalancesByID(ref ListDataTable, pDPCCstruct, ShowResultsInSaleUnit);
            LastBalanceAndRemoveZeroResults(ref ListDataTable, pDPCCstruct);

            // Commits the row deletions from LastBalanceAndRemoveZeroResults, so Rows.Count below
            // counts only surviving rows and the trim indexes line up.
            ListDataTable.AcceptChanges();

            // delete extra records.
            if (MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount != 0)
            {
                // Trims after zero rows have been removed, so the count applies to rows with
                // results; for example, 10 remaining rows with a top count of 3 deletes indexes 9
                // down to 3.
                for (int i = ListDataTable.Rows.Count - 1; i >= MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount; i--)
                {
                    ListDataTable.Rows[i].Delete();
                }
                ListDataTable.AcceptChanges();
            }
            ListDataTable.AcceptChanges();
            return true;
        }

        /// <summary>
        /// Walks the price rows, which are sorted by item, against the result rows sorted by
        /// OA_ItemsID, and copies price, currency ID and currency name into the matching result
        /// row.
        /// </summary>
        private void FillSalePrices(ref DataTable ListDataTable, DataTable SalePrices)
        {
            DataRow[] ResultRows = ListDataTable.Select("", "[OA_ItemsID]");

            int i = 0;
            int SalePricesOA_ItemsID = 0;
            int PrevSalePricesOA_ItemsID = 0;
            int k = -1;
            int r = 0;

            for (i = 0; i < SalePrices.Rows.Count; i++)
            {
                SalePricesOA_ItemsID = MyDORVOTRO_Tools.GetIntValue(SalePrices.Rows[i]["OA_ItemsID"].ToString());
                // A new item triggers one lookup; the index r from the previous match is passed
                // along by reference. Later rows for the same item reuse k and r.
                if (PrevSalePricesOA_ItemsID != SalePricesOA_ItemsID)
                {
                    PrevSalePricesOA_ItemsID = SalePricesOA_ItemsID;
                    k = MyDORVOTRO_Tools.FindIDInDataTable(ResultRows, "OA_ItemsID", SalePricesOA_ItemsID, ref r);
                    if (k > -1)
                    {
                        r = k;
                    }
                    else
                    {
                        // Skipping leaves k at -1. For example, with price rows for items 5, 5 and
                        // 7 where item 5 is not in the results, both item 5 rows are ignored and
                        // item 7 is looked up.
                        continue;
                    }
                }
                if (k != -1)
                {
                    // When an item has several price rows for this type, each one overwrites the
                    // last, so the final row in the sorted set is kept.
                    ResultRows[r]["Sale price"] = SalePrices.Rows[i]["SalePrice"];
                    ResultRows[r]["OA_CurrenciesID"] = SalePrices.Rows[i]["OA_CurrenciesID"];
                    ResultRows[r]["Currency"] = SalePrices.Rows[i]["Currency"];
                }
            }
            ListDataTable.AcceptChanges();
        }
        #endregion

        #region PreAction
        /// <summary>
        /// Reads the view-field definitions and the visible cost centres, then derives the
        /// permitted cost-centre list and BaseTableColumnsCount; returns false after logging an
        /// error if the read fails.
        /// </summary>
        private Boolean PreAction(DPCCstruct pDPCCstruct, bool ShowOnlyTotalResults = false)
        {
            #region SQL
            MySaveDataToDatabaseForPreList = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTableForPreList = new DataTable[2];

            MySaveDataToDatabaseForPreList[0].TableName = "OA_ViewFields";
            MySaveDataToDatabaseForPreList[0].ID_FieldName = "OA_ViewFieldsID";
            // These field definitions, in SequenceNumber order, drive the view SQL built by
            // ConstructSQLForView and the column count.
            MySaveDataToDatabaseForPreList[0].WHERE_String = "WHERE OA_ViewsID IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName] =N'" + ViewName + "')";
            MySaveDataToDatabaseForPreList[0].ORDERBY_String = "[SequenceNumber]";

            MySaveDataToDatabaseForPreList[1].TableName = "ViewOA_CostCentre";
            if (!ShowOnlyTotalResults)
            {
                // The cost centres requested in the structure are reduced to numeric IDs by
                // ToIDList and passed through the view permission for ViewOA_CostCentre.
                MySaveDataToDatabaseForPreList[1].WHERE_String = ActiveDatabase.GetViewPermission("ViewOA_CostCentre", pDPCCstruct.CostCentreIDs != "" ? "[OA_CostCentreID] IN(" + ToIDList(pDPCCstruct.CostCentreIDs) + ")" : "", -1);
            }
            else
            {
                // Totals-only mode reads no cost centres, so the result gets only the total Stock,
                // Cost and Unit cost columns.
                MySaveDataToDatabaseForPreList[1].WHERE_String = "1=2";
            }
            MySaveDataToDatabaseForPreList[1].ORDERBY_String = "[Level]";

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForPreList, WorkingDataTableForPreList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {

                #region Fail
                // The rollback is called with IsExternalDBTransaction set, which tells the helper
                // that this object did not open the transaction.
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                // The error names ListRefresh as the method, because PreAction runs only from
                // there.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);

                return false;
                #endregion

            }

            CostCentre = WorkingDataTableForPreList[1];
            OA_CostCentreIDsPremitted = "";
            // The permitted list is built only when there was a WHERE. In totals-only mode the
            // WHERE is "1=2", no rows come back, and the "0" guard is skipped, so entries are not
            // limited by cost centre.
            if (MySaveDataToDatabaseForPreList[1].WHERE_String.Trim() != "")
            {
                foreach (DataRow Row in CostCentre.Rows)
                {
                    OA_CostCentreIDsPremitted += (OA_CostCentreIDsPremitted != "" ? "," : "") + Row["OA_CostCentreID"].ToString();
                }
                if (OA_CostCentreIDsPremitted == "" && !ShowOnlyTotalResults)
                {
                    OA_CostCentreIDsPremitted = "0"; // no cost centre is permitted: an ID list that matches none
                }
            }
            #endregion

            #region BaseTableColumnsCount
            // The count is the number of defined view fields plus one.
            BaseTableColumnsCount = WorkingDataTableForPreList[0].Rows.Count + 1;
            #endregion

            return true;
        }
        #endregion

        #region InsertResultFieldsIntoItemsView
        /// <summary>
        /// Adds typed placeholder columns, aliased from the base table's FieldBoolean and
        /// FieldDouble, which FillBalancesByID later overwrites. With cost centres A and B it adds
        /// HasResult, then Stock, Cost and Unit cost for A and for B, then the three totals.
        /// </summary>
        private string InsertResultFieldsIntoItemsView(DPCCstruct pDPCCstruct)
        {
            string SQL_String = ",[" + TableName + "].[FieldBoolean] AS [HasResult]";
            string CCName = "";
            // Per-centre columns appear only when more than one cost centre is visible; with zero
            // or one, only the totals exist. FillBalancesByID and LastBalanceAndRemoveZeroResults
            // use the same test.
            if (WorkingDataTableForPreList[1].Rows.Count > 1)
            {
                for (int i = 0; i < WorkingDataTableForPreList[1].Rows.Count; i++)
                {
                    CCName = WorkingDataTableForPreList[1].Rows[i]["Name"].ToString();
                    SQL_String += ",[" + TableName + "].[FieldDouble] AS [Stock " + CCName + "]";
                    SQL_String += ",[" + TableName + "].[FieldDouble] AS [Cost " + CCName + "]";
                    SQL_String += ",[" + TableName + "].[FieldDouble] AS [Unit cost " + CCName + "]";
                }
                SQL_String += ",[" + TableName + "].[FieldDouble] AS [Stock]";
                SQL_String += ",[" + TableName + "].[FieldDouble] AS [Cost]";
                SQL_String += ",[" + TableName + "].[FieldDouble] AS [Unit cost]";
            }
            else
            {
                SQL_String += ",[" + TableName + "].[FieldDouble] AS [Stock]";
                SQL_String += ",[" + TableName + "].[FieldDouble] AS [Cost]";
                SQL_String += ",[" + TableName + "].[FieldDouble] AS [Unit cost]";
            }
            // The view field definitions and the extra column list are combined into the view
            // SELECT by the helper.
            return MyDORVOTRO_Tools.ConstructSQLForView(TableName, IDFieldName, WorkingDataTableForPreList[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, SQL_String);
        }
        #endregion

        #region ConstrucesEntriesSELECTForBalances
        /// <summary>
        /// Sums stock, optional sale-unit quantity and an amount per item and cost centre, ordered
        /// by item then centre, so FillBalancesByID can merge it in one pass.
        /// </summary>
        private string ConstrucesEntriesSELECTForBalances(DPCCstruct pDPCCstruct, string Filter, bool ShowResultsInSaleUnit)
        {
            string SQL_String = "SELECT SUM([E].[Stock]) AS [Stock],"
                + (ShowResultsInSaleUnit ? "SUM([E].[Quantity]) AS [Quantity]," : "");

            // The currency setting picks the amount column: "-1" sums Equivalent2, "0" sums
            // Equivalent, and any other value sums Amount, which is then filtered by currency in
            // ConstructEntriesWHERE.
            if (pDPCCstruct.CurrenciesIDs == "-1")
            {
                SQL_String += "SUM(E.Equivalent2) AS Amount,";
            }
            else if (pDPCCstruct.CurrenciesIDs == "0")
            {
                SQL_String += "SUM(E.Equivalent) AS Amount,";
            }
            else
            {
                SQL_String += "SUM(E.Amount) AS Amount,";
            }
            SQL_String += "[A].[OA_ItemsID] AS [OA_ItemsID],[E].[OA_CostCentreID] AS [OA_CostCentreID] FROM [OA_Accounts] AS [A] RIGHT JOIN ([OA_Transactions] AS [T] RIGHT JOIN [OA_Entries] AS [E] ON [T].[OA_TransactionsID] = [E].[OA_TransactionsID]) ON [A].[OA_AccountsID] = [E].[OA_AccountsID]";
            // The compact edition and an empty filter read entries for all items; entries whose
            // item is not in the result are skipped during the merge.
            if (ActiveDatabase.isDBCompactEdition)
            {
                SQL_String += " WHERE ";
            }
            else if (Filter == "")
            {
                SQL_String += " WHERE ";
            }
            else
            {
                // On the server, entries are limited to items in ViewOA_Items that match the
                // filter, and the trailing AND joins with the conditions from
                // ConstructEntriesWHERE.
                SQL_String += " WHERE [A].[OA_ItemsID] IN (SELECT [OA_ItemsID] FROM [ViewOA_Items] " + MyDORVOTRO_Tools.GlueWHERE(Filter) + ") AND ";
            }
            SQL_String += ConstructEntriesWHERE(pDPCCstruct);
            SQL_String += " GROUP BY [A].[OA_ItemsID],[E].[OA_CostCentreID]";
            SQL_String += " ORDER BY [A].[OA_ItemsID],[E].[OA_CostCentreID]";

            return SQL_String;
        }

        /// <summary>
        /// Returns conditions with no leading AND, so callers must end with WHERE or AND before
        /// appending them.
        /// </summary>
        private string ConstructEntriesWHERE(DPCCstruct pDPCCstruct)
        {
            string SQL_String = "";
            // Only entries with Delay zero on their transaction and a positive item ID on their
            // account are counted.
            SQL_String += " [T].[Delay]=0 AND [A].[OA_ItemsID]>0";

            //[delay]
            //delay must be zero 
            SQL_String += " AND [T].[TransactionDate]<" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.Date.Date.AddDays(1), ActiveDatabase.isDBCompactEdition);

            #region Currencies filter
            //currency is just one of these entered filters whereas cost unit 
            //properties are both optional filters and there is not a filter at 
            //all if a proerty's value is empty.

            //[OA_CurrenciesID]
            if (MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "" && pDPCCstruct.CurrenciesIDs != "0" && pDPCCstruct.CurrenciesIDs != "-1")
            {
                SQL_String += " AND [E].[OA_CurrenciesID] IN (" + ToIDList(pDPCCstruct.CurrenciesIDs) + ")";
            }
            #endregion

            #region Cost Unit filters

            //[OA_CostCentreID]
            if (MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "")
            {
                // The requested centres and the permitted centres are both applied with AND, so an
                // entry must be in both lists.
                SQL_String += " AND [E].[OA_CostCentreID] IN (" + ToIDList(pDPCCstruct.CostCentreIDs) + ")";
            }
            if (OA_CostCentreIDsPremitted != "")
            {
                SQL_String += " AND [E].[OA_CostCentreID] IN (" + OA_CostCentreIDsPremitted + ")";
            }

            //[OA_CostUnitID]
            if (MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostUnitIDs) != "")
            {
                SQL_String += " AND [E].[OA_CostUnitID] IN (" + ToIDList(pDPCCstruct.CostUnitIDs) + ")";
            }
            #endregion

            return SQL_String;
        }

        /// <summary>
        /// Keeps only the comma-separated parts that parse as integers and writes them back in
        /// invariant form; for example, " 3, x,12" becomes "3,12", and null becomes "".
        /// </summary>
        private string ToIDList(string IDs)
        {
            List<string> Result = new List<string>();
            foreach (string Part in (IDs ?? "").Split(','))
            {
                long ID;
                if (long.TryParse(Part.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out ID))
                {
                    Result.Add(ID.ToString(CultureInfo.InvariantCulture));
                }
            }
            return string.Join(",", Result);
        }
        #endregion

        #region FillBalancesByID
        /// <summary>
        /// Merges the sorted entries into the result rows. It may convert quantities to the sale
        /// unit, writes per-centre values, accumulates totals, and sets HasResult when a quantity
        /// is nonzero.
        /// </summary>
        private void FillBalancesByID(ref DataTable ListDataTable, DPCCstruct pDPCCstruct, bool ShowResultsInSaleUnit)
        {
            DataRow[] ResultRows = ListDataTable.Select("", "[OA_ItemsID]");

            // e is a cursor into ItemStockUnits that survives across entries; it works because
            // entries and stock units are both ordered by ascending item ID.
            int e = 0;
            int PrevOA_EntriesID_ID = 0;
            string PrevEntryOA_CostCentreID = "0";
            int OA_EntriesOA_ItemsID = 0;
            string CostCentreName = "";
            int i = 0;
            int r1 = 0;
            int k = -1;

            for (i = 0; i < EntriesForBalance.Rows.Count; i++)
            {
                OA_EntriesOA_ItemsID = MyDORVOTRO_Tools.GetIntValue(EntriesForBalance.Rows[i]["OA_ItemsID"].ToString());
                // The previous-ID argument is passed but not updated by GetCostCentreName, so it
                // stays "0". Any ID equal to it, or missing from the cost-centre table, gives an
                // empty name.
                CostCentreName = GetCostCentreName(EntriesForBalance.Rows[i]["OA_CostCentreID"].ToString(), ref PrevEntryOA_CostCentreID);

                if (PrevOA_EntriesID_ID != OA_EntriesOA_ItemsID)
                {
                    PrevOA_EntriesID_ID = OA_EntriesOA_ItemsID;
                    k = MyDORVOTRO_Tools.FindIDInDataTable(ResultRows, "OA_ItemsID", OA_EntriesOA_ItemsID, ref r1);
                    if (k > -1)
                    {
                        r1 = k;
                    }
                    else
                    {
                        // As in FillSalePrices, an unmatched item leaves k at -1, so all of its
                        // cost-centre rows are skipped.
                        continue;
                    }
                }
                if (k != -1)
                {
                    double Quantity = MyDORVOTRO_Tools.GetDoubleValue(EntriesForBalance.Rows[i]["Stock"].ToString(), 8);
                    double Amount = MyDORVOTRO_Tools.GetDoubleValue(EntriesForBalance.Rows[i]["Amount"].ToString(), 8);

                    #region ShowResultsInSaleUnit
                    // Conversion happens only when a sale unit is set. Items with a double
                    // registration unit use the separately summed Quantity column, which is
                    // selected only in this mode.
                    if (ShowResultsInSaleUnit && ResultRows[r1]["OA_StockUnitsID_SaleUnit"].ToString() != "")
                    {
                        if (MyDORVOTRO_Tools.GetBooleanValue(ResultRows[r1]["Has a double registration unit"].ToString()))
                        {
                            Quantity = MyDORVOTRO_Tools.GetDoubleValue(EntriesForBalance.Rows[i]["Quantity"].ToString(), 8);
                            ResultRows[r1]["OA_StockUnitsID"] = ResultRows[r1]["OA_StockUnitsID_SaleUnit"];
                            ResultRows[r1]["Unit"] = ResultRows[r1]["Sale unit"];
                        }
                        else
                        {
                            // Finds the item's stock-unit row for the sale unit. For example,
                            // stock 12 with a StockRegisterRate of 6 becomes 2; a rate of 0 leaves
                            // the quantity unconverted.
                            for (int j = e; j < ItemStockUnits.Rows.Count; j++)
                            {
                                e = j;
                                if (OA_EntriesOA_ItemsID == MyDORVOTRO_Tools.GetIntValue(ItemStockUnits.Rows[j]["OA_ItemsID"].ToString()))
                                {
                                    if (ResultRows[r1]["OA_StockUnitsID_SaleUnit"].ToString() == ItemStockUnits.Rows[j]["RelatedOA_StockUnitsID"].ToString())
                                    {
                                        double StockRegisterRate = MyDORVOTRO_Tools.GetDoubleValue(ItemStockUnits.Rows[j]["StockRegisterRate"].ToString(), 8);
                                        if (StockRegisterRate != 0)
                                        {
                                            Quantity = Quantity / StockRegisterRate;
                                        }
                                        ResultRows[r1]["OA_StockUnitsID"] = ResultRows[r1]["OA_StockUnitsID_SaleUnit"];
                                        ResultRows[r1]["Unit"] = ResultRows[r1]["Sale unit"];
                                        break;
                                    }
                                }
                                else if (OA_EntriesOA_ItemsID < MyDORVOTRO_Tools.GetIntValue(ItemStockUnits.Rows[j]["OA_ItemsID"].ToString()))
                                {
                                    break;
                                }
                            }
                        }
                    }
                    #endregion

                    #region Sale unit
                    // When the item has no sale unit, the stock unit is copied into the sale-unit
                    // columns so those columns are never left blank.
                    if (ResultRows[r1]["OA_StockUnitsID_SaleUnit"].ToString().Trim() == "")
                    {
                        ResultRows[r1]["OA_StockUnitsID_SaleUnit"] = ResultRows[r1]["OA_StockUnitsID"];
                        ResultRows[r1]["Sale unit"] = ResultRows[r1]["Unit"];
                    }
                    #endregion

                    #region Stock & Cost
                    if (WorkingDataTableForPreList[1].Rows.Count > 1)
                    {
                        // Per-centre values are assigned, not added, because the GROUP BY yields
                        // at most one entries row per item and centre; the totals are added up
                        // across centres.
                        ResultRows[r1]["Stock " + CostCentreName] = Quantity;
                        ResultRows[r1]["Stock"] = MyDORVOTRO_Tools.GetDoubleValue(ResultRows[r1]["Stock"].ToString(), 8) + Quantity;
                        ResultRows[r1]["Cost " + CostCentreName] = Amount;
                        ResultRows[r1]["Cost"] = MyDORVOTRO_Tools.GetDoubleValue(ResultRows[r1]["Cost"].ToString(), 8) + Amount;

                        if (Quantity != 0)
                        {
                            ResultRows[r1]["Unit cost " + CostCentreName] = Amount / Quantity;
                        }
                        if (MyDORVOTRO_Tools.GetDoubleValue(ResultRows[r1]["Stock"].ToString(), 8) != 0)
                        {
                            // The total unit cost is recomputed after each centre. For example,
                            // Cost 100 over Stock 4 gives 25; a total stock of zero keeps the
                            // previous value.
                            ResultRows[r1]["Unit cost"] = MyDORVOTRO_Tools.GetDoubleValue(ResultRows[r1]["Cost"].ToString(), 8) / MyDORVOTRO_Tools.GetDoubleValue(ResultRows[r1]["Stock"].ToString(), 8);
                        }
                        if (Quantity != 0)
                        {
                            ResultRows[r1]["HasResult"] = true;
                        }
                    }
                    else
                    {
                        ResultRows[r1]["Stock"] = MyDORVOTRO_Tools.GetDoubleValue(ResultRows[r1]["Stock"].ToString(), 8) + Quantity;
                        ResultRows[r1]["Cost"] = MyDORVOTRO_Tools.GetDoubleValue(ResultRows[r1]["Cost"].ToString(), 8) + Amount;

                        if (MyDORVOTRO_Tools.GetDoubleValue(ResultRows[r1]["Stock"].ToString(), 8) != 0)
                        {
                            ResultRows[r1]["Unit cost"] = MyDORVOTRO_Tools.GetDoubleValue(ResultRows[r1]["Cost"].ToString(), 8) / MyDORVOTRO_Tools.GetDoubleValue(ResultRows[r1]["Stock"].ToString(), 8);
                        }
                        if (Quantity != 0)
                        {
                            ResultRows[r1]["HasResult"] = true;
                        }
                    }
                    #endregion
                }
            }

            ListDataTable.AcceptChanges();
        }
        #endregion

        #region GetCostCentreName
        /// <summary>
        /// Looks up a cost-centre name in the pre-list centre table; the result forms per-centre
        /// column names such as "Stock " plus that name.
        /// </summary>
        private string GetCostCentreName(string lOA_CostCentreID, ref string lPrevOA_CostCentreID)
        {
            if (lOA_CostCentreID != lPrevOA_CostCentreID)
            {
                int t = MyDORVOTRO_Tools.FindInDataTable(WorkingDataTableForPreList[1], "OA_CostCentreID", lOA_CostCentreID, 0,false);
                if (t > -1)
                {
                    return WorkingDataTableForPreList[1].Rows[t]["Name"].ToString();
                }
            }
            return "";
        }
        #endregion

        #region LastBalanceAndRemoveZeroResults
        /// <summary>
        /// First deletes rows without HasResult unless ShowZeroResults is set. Then, with several
        /// centres, it removes the three per-centre columns of any centre that has zero stock and
        /// cost in every surviving row.
        /// </summary>
        private void LastBalanceAndRemoveZeroResults(ref DataTable ListDataTable, DPCCstruct pDPCCstruct)
        {
            for (int i = ListDataTable.Rows.Count - 1; i >= 0; i--)
            {
                if ((!MyDORVOTRO_Tools.GetBooleanValue(ListDataTable.Rows[i]["HasResult"].ToString())) &&
                    (!pDPCCstruct.ShowZeroResults))
                {
                    ListDataTable.Rows[i].Delete();
                }
            }


            // With exactly one centre, no per-centre columns were created, so there is nothing to
            // remove.
            if (WorkingDataTableForPreList[1].Rows.Count == 1)
            {
                return;
            }
            if (!pDPCCstruct.ShowZeroResults)
            {
                for (int CCIndex = WorkingDataTableForPreList[1].Rows.Count - 1; CCIndex >= 0; CCIndex--)
                {
                    string CostCentreName = WorkingDataTableForPreList[1].Rows[CCIndex]["Name"].ToString();
                    Boolean HaveValue = false;
                    for (int check = ListDataTable.Rows.Count - 1; check >= 0; check--)
                    {
                        // Rows deleted above stay in the collection until AcceptChanges, so their
                        // state is checked; reading a deleted row's values would throw.
                        if (ListDataTable.Rows[check].RowState != DataRowState.Deleted)
                        {
                            DataRow ResultRow = ListDataTable.Rows[check];
                            if ((MyDORVOTRO_Tools.GetDoubleValue(ResultRow["Stock " + CostCentreName].ToString(), 8) != 0) || (MyDORVOTRO_Tools.GetDoubleValue(ResultRow["Cost " + CostCentreName].ToString(), 8) != 0))
                            {
                                HaveValue = true;
                                break;
                            }
                        }
                    }
                    if (!HaveValue)
                    {
                        // Remove unnecessary columns
                        ListDataTable.Columns.Remove("Stock " + CostCentreName);
                        ListDataTable.Columns.Remove("Cost " + CostCentreName);
                        ListDataTable.Columns.Remove("Unit cost " + CostCentreName);
                    }
                }
            }
        }
        #endregion
    }
}
