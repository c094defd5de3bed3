/*
 * Builds a profit-and-loss report from posted ledger entries: per-account turnover, category
 * totals, and optionally cost centre and cost unit totals, each split into the periods of a date
 * range. ListFillData sets the query targets and hands off to ListRefresh. ListRefresh first calls
 * PreAction, which loads view field layouts, the stored turnover and entries filters, and the
 * accounts view declaration. It then builds the SQL for ten result slots, reads them in one batch
 * and merge-joins the signed entry sums into the account rows. Finally it rolls the sums up the
 * account, category and cost hierarchies and can remove rows with no result.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Xml.Serialization;
using System.Reflection;
using System.Runtime.InteropServices;
using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM. Callers read the results through the public DataTable fields or the
    /// GetDataTable* accessors after a successful ListFillData or GetDataTable call; until then
    /// those tables are empty.
    /// </summary>
    [ComVisible(true)]
    public class ProfitAndLoss : System.IDisposable
    {
        #region Init

        /// <summary>
        /// View, table and key names for the category list, which is query slot 3 of the main
        /// batch.
        /// </summary>
        public string ViewName = "ViewOA_ProfitAndLossCategories";
        public string TableName = "OA_ProfitAndLossCategories";
        public string IDFieldName = "OA_ProfitAndLossCategoriesID";

        /// <summary>
        /// Helper used for every database read, SQL fragment and value conversion; it also keeps
        /// the error details from the last failed read, which ListRefresh and PreAction pass to
        /// ErrorAdd.
        /// </summary>
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private Tools MyTools = new Tools();

        /// <summary>
        /// Only released in Dispose; no other code here reads or writes it.
        /// </summary>
        private DataTable Entries = new DataTable();

        /// <summary>
        /// One row per reporting period, filled by GetSplitPeriods. Each row's Description is used
        /// as a column name ("&lt;Description&gt;+", "&lt;Description&gt;-" or bare) in the
        /// turnover, category and cost tables. AddProfAndFields adds Income, Expense, "Profit and
        /// loss" and HasResult columns to it, and ListRefresh copies it into
        /// ProfitAndLossDataTable.
        /// </summary>
        public DataTable ResultColumns = new DataTable();
        /// <summary>
        /// Copy of ResultColumns taken once all category values have been added. It keeps
        /// per-period Income, Expense and net result, and is only replaced when at least one period
        /// exists.
        /// </summary>
        public DataTable ProfitAndLossDataTable = new DataTable();
        /// <summary>
        /// Account rows from the turnover view, with one "+" and one "-" column per period.
        /// Positive entry sums go into "+" and negative sums into "-".
        /// </summary>
        public DataTable AccountsTurnover = new DataTable();
        public DataTable CostCentre = new DataTable();
        public DataTable CostUnit = new DataTable();
        public DataTable EntriesForBalance = new DataTable();
        public DataTable EntriesByParent = new DataTable();
        /// <summary>
        /// Filter XML read from the 'Profit and loss' system options, or the default that PreAction
        /// writes back. TurnoverFilter holds the WHERE text taken from it.
        /// </summary>
        public string TurnoverFilterXML = "";
        private string TurnoverFilter = "";

        /// <summary>
        /// Accounts view SQL read in PreAction. On SQL Server Compact it is inlined as a derived
        /// table in place of the view name.
        /// </summary>
        private string ViewOA_EntriesDeclaration = "";
        private string ViewOA_CostCentreDeclaration = "";
        private string ViewOA_CostUnitDeclaration = "";
        private string ViewOA_AccountsDeclaration = "";

        /// <summary>
        /// Entries filter XML. Any transaction with an entry that matches its WHERE text is left
        /// out of every sum query.
        /// </summary>
        public string EntriesFilterXML = "";
        private string EntriesFilter = "";

        public string ViewTurnoverName = "ViewOA_Accounts";
        public string ViewCostCentreName = "ViewOA_CostCentre";
        public string ViewCostUnitName = "ViewOA_CostUnit";
        public string TurnoverTableName = "OA_Accounts";
        public string TurnoverIDFieldName = "OA_AccountsID";

        DataTable BranchesDataTable = new DataTable();
        DataTable NotLeafeIDs = new DataTable();

        /// <summary>
        /// Number of columns each table has beyond its period columns, set after each successful
        /// read. The HasResult placeholder is still included in the count.
        /// </summary>
        public int BaseTableColumnsCount = 0;
        public int BaseViewOA_AccountsTableColumnsCount = 0;
        public int BaseViewOA_CostCentreTableColumnsCount = 0;
        public int BaseViewOA_CostUnitTableColumnsCount = 0;

        /// <summary>
        /// Each is rebuilt by AddStatisticsFields with a single row. The row collects totals of
        /// root rows that have no parent: StatisticsTurnover keeps signed parts per period, and
        /// Statistics keeps the category values per period.
        /// </summary>
        public DataTable StatisticsTurnover = null;
        public DataTable Statistics = null;

        /// <summary>
        /// Never set to true here. It is passed to the rollback in PreAction as the flag for an
        /// externally owned transaction.
        /// </summary>
        private bool IsExternalDBTransaction = false;
        #endregion

        #region  Parametrs
        /// <summary>
        /// Connection, transaction, licence and permission source. It is set by ListFillData, and
        /// ListRefresh reads it, so ListRefresh must not be called before ListFillData.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Query specs and result tables for the ten-slot main batch. Slot n of the spec array
        /// fills slot n of the table array.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForPreList;
        private DataTable[] WorkingDataTableForPreList;
        /// <summary>
        /// Adapters passed by reference to every ReadDataFromDatabase call, for both the SQL Server
        /// and the Compact path.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        #endregion

        #region Disposable
        /// <summary>
        /// Standard dispose pattern: releases managed references and the helper objects, then
        /// suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing branch does any work. The tables are dropped by setting them to null,
        /// while the two helpers and the private Entries table are disposed.
        /// </summary>
        protected virtual void Dispose (bool disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList = null;
                WorkingDataTableForPreList = null;
                ResultColumns = null;
                ProfitAndLossDataTable = null;
                AccountsTurnover = null;
                EntriesForBalance = null;
                EntriesByParent = null;
                BranchesDataTable = null;
                NotLeafeIDs = null;
                MyDORVOTRO_Tools.Dispose();
                MyTools.Dispose();
                Entries.Dispose();
            }
        }
        #endregion

        #region Get Set Functions
        /// <summary>
        /// Paging figures reported for the turnover query in slot 0 of the last ListFillData call.
        /// Returns 0 when the slot array is empty.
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
        /// Returns the account turnover table from the last refresh. Rows without a result have
        /// already been removed if zero results were hidden.
        /// </summary>
        public DataTable GetDataTableTurnover()
        { return AccountsTurnover; }

        /// <summary>
        /// Convenience wrapper that returns the category list, which is slot 3 of the batch. On a
        /// failed read the returned table is the schema-only turnover table from the fallback read,
        /// so the return value does not show failure; call ListFillData to get the bool result.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, int SELECT_TOP_RecordsCount = 0, int PageNumber = 0, bool FillCostCentre = false, bool FillCostUnit = false)
        {
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, pDPCC.Structure, SELECT_TOP_RecordsCount, PageNumber, FillCostCentre, FillCostUnit);
            return ListDataTable;
        }

        public DataTable GetDataTableProfitAndLoss()
        {
            return ProfitAndLossDataTable;
        }

        public DataTable GetDataTableCostCentre()
        {
            return CostCentre;
        }

        public DataTable GetDataTableCostUnit()
        {
            return CostUnit;
        }

        /// <summary>
        /// Resets both ten-slot arrays on each call, so no state from the previous fill is carried
        /// over. Only slots 0 to 3 get table and key names here; slots 4 to 9 get only SQL text,
        /// set in ListRefresh. Paging values apply only to slot 0.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, DPCCstruct pDPCCstruct, int SELECT_TOP_RecordsCount = 0, int PageNumber = 0, bool FillCostCentre = false, bool FillCostUnit = false)
        {
            ActiveDatabase = pActiveDataBase;

            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[10];
            WorkingDataTableForList = new DataTable[10];

            // Slot 0 is the accounts turnover view with the period columns added. Its paging feeds
            // PageCount and RowCount.
            MySaveDataToDatabaseForList[0].TableName = ViewTurnoverName;
            MySaveDataToDatabaseForList[0].ID_FieldName = TurnoverIDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            // Slots 1 and 2 hold the positive and negative entry sums per account. They reuse the
            // entries table name, but their SELECT is built by hand in ListRefresh.
            MySaveDataToDatabaseForList[1].TableName = "OA_Entries";
            MySaveDataToDatabaseForList[1].ID_FieldName = "OA_EntriesID";

            MySaveDataToDatabaseForList[2].TableName = "OA_Entries";
            MySaveDataToDatabaseForList[2].ID_FieldName = "OA_EntriesID";

            // Slot 3 is the category list whose values are filled from account turnover.
            MySaveDataToDatabaseForList[3].TableName = ViewName;
            MySaveDataToDatabaseForList[3].ID_FieldName = IDFieldName;

            return ListRefresh(ref ListDataTable, pDPCCstruct, FillCostCentre, FillCostUnit);
        }

        /// <summary>
        /// Can be called again after ListFillData to rerun the same report with new criteria. It
        /// reads ActiveDatabase and the slot arrays that ListFillData set up.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, DPCCstruct pDPCCstruct, bool FillCostCentre = false, bool FillCostUnit = false)
        {
            // Loads the connection, transaction, licence and timeout settings into the criteria
            // struct before any SQL is built from it.
            MyDORVOTRO_Tools.InitDPCCstruct(ref pDPCCstruct, true, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            Tools MyTools = new Tools();

            // PreAction must run first. It supplies the view field layouts in
            // WorkingDataTableForPreList and the filter strings used by every SQL builder below.
            if (!PreAction(pDPCCstruct))
            {
                return false;
            }

            // This call must come before slot 3 is built, because InsertResultFieldsIntoView is
            // what fills ResultColumns with the periods that InsertResultFieldsIntoListDataTable
            // then uses.
            MySaveDataToDatabaseForList[0].SQL_SELECT_String = "SELECT * FROM(" + this.InsertResultFieldsIntoView(pDPCCstruct, WorkingDataTableForPreList[1]) + ") AS [" + ViewTurnoverName + "] ";
            MySaveDataToDatabaseForList[0].ORDERBY_String = "OA_AccountsID";
            // Combines the view permission for the current user with the turnover filter. Rows are
            // ordered by account ID because FillTurnoverByID merge-joins against sum rows in that
            // order.
            MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewTurnoverName, TurnoverFilter);

            // Same query built twice with the sign test flipped. Slot 1 sums amounts above zero
            // and slot 2 sums amounts below zero, each grouped by account and by the period date
            // parts.
            MySaveDataToDatabaseForList[1].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, ">0", "[A].[OA_AccountsID] AS [OA_AccountsID]");
            MySaveDataToDatabaseForList[2].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, "<0", "[A].[OA_AccountsID] AS [OA_AccountsID]");

            // Category list with one value column per period and a HasResult flag. It is wrapped
            // as a derived table under the turnover view's alias.
            MySaveDataToDatabaseForList[3].SQL_SELECT_String = "SELECT * FROM(" + this.InsertResultFieldsIntoListDataTable(pDPCCstruct) + ") AS [" + ViewTurnoverName + "] ";

            //CostCentres
            MySaveDataToDatabaseForList[4].SQL_SELECT_String = "SELECT * FROM(" + this.InsertCostFieldsIntoView(pDPCCstruct, WorkingDataTableForPreList[4], "OA_CostCentre", "OA_CostCentreID") + ") AS [" + ViewCostCentreName + "] ";
            // An empty ID list means no cost centre restriction; otherwise the view is limited to
            // the listed IDs.
            if (pDPCCstruct.CostCentreIDs != "")
            {
                MySaveDataToDatabaseForList[4].WHERE_String = "[OA_CostCentreID] IN (" + MyTools.IDList(pDPCCstruct.CostCentreIDs) + ")";
            }
            else
            {
                MySaveDataToDatabaseForList[4].WHERE_String = "";
            }
            // The per-cost-centre sums are queried only when asked for; otherwise slots 5 and 6
            // keep no SQL text.
            if (FillCostCentre)
            {
                MySaveDataToDatabaseForList[5].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, ">0", "[E].[OA_CostCentreID] AS [OA_CostCentreID]", " [E].[OA_CostCentreID]");
                MySaveDataToDatabaseForList[6].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, "<0", "[E].[OA_CostCentreID] AS [OA_CostCentreID]", "[E].[OA_CostCentreID]");
            }

            //CostUnits
            MySaveDataToDatabaseForList[7].SQL_SELECT_String = "SELECT * FROM(" + this.InsertCostFieldsIntoView(pDPCCstruct, WorkingDataTableForPreList[5], "OA_CostUnit", "OA_CostUnitID") + ") AS [" + ViewCostUnitName + "] ";
            // Same ID restriction for the cost unit view as for cost centres.
            if (pDPCCstruct.CostUnitIDs != "")
            {
                MySaveDataToDatabaseForList[7].WHERE_String = "[OA_CostUnitID] IN (" + MyTools.IDList(pDPCCstruct.CostUnitIDs) + ")";
            }
            else
            {
                MySaveDataToDatabaseForList[7].WHERE_String = "";
            }
            MySaveDataToDatabaseForList[8].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, ">0", "[E].[OA_CostUnitID] AS [OA_CostUnitID]", "[E].[OA_CostUnitID]");
            MySaveDataToDatabaseForList[9].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, "<0", "[E].[OA_CostUnitID] AS [OA_CostUnitID]", "[E].[OA_CostUnitID]");

            // With cost units requested but both managerial and budget accounting licences at 0,
            // the cost unit view is restricted to ID -1 and both cost unit sum queries are
            // emptied.
            if ((FillCostUnit == true) && (ActiveDatabase.LicenseManagerialAccounting == 0) && (ActiveDatabase.LicenseBudgetAccounting == 0))
            {
                MySaveDataToDatabaseForList[7].WHERE_String = "[OA_CostUnitID] = -1";
                MySaveDataToDatabaseForList[8].SQL_SELECT_String = "";
                MySaveDataToDatabaseForList[9].SQL_SELECT_String = "";
            }

            //Call the procedures
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1,
                                MySaveDataToDatabaseForList,
                                WorkingDataTableForList,
                                ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter,
                                ActiveDatabase.oCeTrans,
                                ActiveDatabase.DBConnection, ref DBSqlDataAdapter,
                                ActiveDatabase.oTrans,
                                ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // Logs the failure through the database's error list with the helper's error
                // number, description and failing command.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");

                // Reruns the batch with a WHERE of 1=2 on slot 0, which returns no rows but keeps
                // the view's column layout. The caller therefore gets an empty turnover table with
                // the expected columns alongside the false result.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1,
                                MySaveDataToDatabaseForList,
                                WorkingDataTableForList,
                                ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter,
                                ActiveDatabase.oCeTrans,
                                ActiveDatabase.DBConnection, ref DBSqlDataAdapter,
                                ActiveDatabase.oTrans,
                                ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                {
                }
                return false;
            }

            // Publishes the result tables. From here on the public fields point to the tables the
            // sums are written into.
            AccountsTurnover = WorkingDataTableForList[0];
            ListDataTable = WorkingDataTableForList[3];
            CostCentre = WorkingDataTableForList[4];
            CostUnit = WorkingDataTableForList[7];

            // Subtracts the period columns each table gained: two per period on turnover, one on
            // the category list, three on each cost view. Example: 12 periods and 30 turnover
            // columns give 30 - 24 = 6.
            BaseViewOA_AccountsTableColumnsCount = AccountsTurnover.Columns.Count - 2 * ResultColumns.Rows.Count;
            BaseTableColumnsCount = ListDataTable.Columns.Count - ResultColumns.Rows.Count;
            BaseViewOA_CostCentreTableColumnsCount = CostCentre.Columns.Count - 3 * ResultColumns.Rows.Count;
            BaseViewOA_CostUnitTableColumnsCount = CostUnit.Columns.Count - 3 * ResultColumns.Rows.Count;

            // Statistics tables and the Income, Expense and result columns are set up before any
            // sums run, so the fill and roll-up steps find their target columns.
            AddStatisticsFields(pDPCCstruct);
            AddProfAndFields();

            // With no periods there are no value columns, so all summing is skipped and the tables
            // are only committed.
            if (ResultColumns.Rows.Count != 0)
            {
                // Positive sums go to the "+" columns and negative sums to the "-" columns. Both
                // readers expect the sum rows in ascending account order.
                FillTurnoverByID(ref AccountsTurnover, pDPCCstruct, "+", WorkingDataTableForList[1]);
                FillTurnoverByID(ref AccountsTurnover, pDPCCstruct, "-", WorkingDataTableForList[2]);

                // Roll-ups run in this order: accounts are netted up their tree first, then
                // category values are taken from account rows, then categories are summed up their
                // own tree.
                SumUpTurnover(ref AccountsTurnover);
                FillValuesInCategory(ref ListDataTable, ref AccountsTurnover);
                SumListDataTable(ref ListDataTable);

                if (FillCostCentre)
                {
                    // Positive sums are passed with "-" and negative sums with "+", and
                    // FillCostByID negates each amount. A positive sum therefore lands as a
                    // negative value in "-", and a negative sum as a positive value in "+".
                    FillCostByID(ref CostCentre, pDPCCstruct, "-", WorkingDataTableForList[5], "OA_CostCentreID");
                    FillCostByID(ref CostCentre, pDPCCstruct, "+", WorkingDataTableForList[6], "OA_CostCentreID");
                    SumUpCost(ref CostCentre, "OA_CostCentreID");
                }

                if (FillCostUnit)
                {
                    FillCostByID(ref CostUnit, pDPCCstruct, "-", WorkingDataTableForList[8], "OA_CostUnitID");
                    FillCostByID(ref CostUnit, pDPCCstruct, "+", WorkingDataTableForList[9], "OA_CostUnitID");
                    SumUpCost(ref CostUnit, "OA_CostUnitID");
                }

                // Taken after FillValuesInCategory has filled Income, Expense and "Profit and
                // loss" on ResultColumns.
                ProfitAndLossDataTable = ResultColumns.Copy();
                // Only marks rows as deleted. The AcceptChanges calls that follow actually remove
                // them and clear the row states, so callers see plain, unchanged tables.
                RemoveZeroResults(ref ListDataTable, ref ProfitAndLossDataTable, ref AccountsTurnover, pDPCCstruct);
            }
            ListDataTable.AcceptChanges();
            ProfitAndLossDataTable.AcceptChanges();
            AccountsTurnover.AcceptChanges();
            CostCentre.AcceptChanges();
            CostUnit.AcceptChanges();

            return true;
        }

        /// <summary>
        /// Runs a six-slot batch that loads layout and settings: field lists for the category,
        /// turnover, cost centre and cost unit views, the stored filters, and the accounts view
        /// declaration. It then turns the filter XML into WHERE text. On a read failure it rolls
        /// back and returns false.
        /// </summary>
        private bool PreAction(DPCCstruct pDPCCstruct)
        {
            // Slots 0, 1, 4 and 5 read the field rows of a named view in SequenceNumber order.
            // Slot 2 reads the option keys and values under the 'Profit and loss' section, and
            // slot 3 reads the accounts view's stored declaration.
            MySaveDataToDatabaseForPreList = new DORVOTRO_Tools.SaveDataToDatabasestruct[6];
            WorkingDataTableForPreList = new DataTable[6];

            //ViewDescription
            MySaveDataToDatabaseForPreList[0].TableName = "OA_ViewFields";
            MySaveDataToDatabaseForPreList[0].ID_FieldName = "OA_ViewFieldsID";
            // Slot 0 layout is passed by InsertResultFieldsIntoListDataTable to
            // ConstructSQLForView.
            MySaveDataToDatabaseForPreList[0].WHERE_String = "WHERE OA_ViewsID IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName] =N'" + ViewName + "')";
            MySaveDataToDatabaseForPreList[0].ORDERBY_String = "[SequenceNumber]";
            //ViewTurnoverDescription
            MySaveDataToDatabaseForPreList[1].TableName = "OA_ViewFields";
            MySaveDataToDatabaseForPreList[1].ID_FieldName = "OA_ViewFieldsID";
            MySaveDataToDatabaseForPreList[1].WHERE_String = "WHERE OA_ViewsID IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName] =N'" + ViewTurnoverName + "')";
            MySaveDataToDatabaseForPreList[1].ORDERBY_String = "[SequenceNumber]";

            //TurnoverFilter and EntriesFilter
            MySaveDataToDatabaseForPreList[2].SQL_SELECT_String = "SELECT [A].[KeyName],[A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Profit and loss'";
            //ViewOA_Accounts
            MySaveDataToDatabaseForPreList[3].SQL_SELECT_String = "SELECT [ViewDeclaration] FROM [OA_Views] WHERE [ViewName]='ViewOA_Accounts'";
            //ViewCostCentreDescription
            MySaveDataToDatabaseForPreList[4].TableName = "OA_ViewFields";
            MySaveDataToDatabaseForPreList[4].ID_FieldName = "OA_ViewFieldsID";
            MySaveDataToDatabaseForPreList[4].WHERE_String = "WHERE OA_ViewsID IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName] =N'" + ViewCostCentreName + "')";
            MySaveDataToDatabaseForPreList[4].ORDERBY_String = "[SequenceNumber]";
            //ViewCostUnitDescription
            MySaveDataToDatabaseForPreList[5].TableName = "OA_ViewFields";
            MySaveDataToDatabaseForPreList[5].ID_FieldName = "OA_ViewFieldsID";
            MySaveDataToDatabaseForPreList[5].WHERE_String = "WHERE OA_ViewsID IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName] =N'" + ViewCostUnitName + "')";
            MySaveDataToDatabaseForPreList[5].ORDERBY_String = "[SequenceNumber]";

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1,
                                MySaveDataToDatabaseForPreList,
                                WorkingDataTableForPreList,
                                ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter,
                                ActiveDatabase.oCeTrans,
                                ActiveDatabase.DBConnection, ref DBSqlDataAdapter,
                                ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // Rolls back the active transaction before logging, whichever of Compact or SQL
                // Server is in use.
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                return false;
            }

            //TurnoverFilter and EntriesFilter
            TurnoverFilterXML = "";
            // Filters are cleared before reading. If the options read returns no table, both stay
            // empty and the sum queries run without a turnover or entries restriction.
            EntriesFilterXML = "";
            TurnoverFilter = "";
            EntriesFilter = "";
            bool turnoverFilterExists = false;
            bool entriesFilterExists = false;
            string KeyName;
            // The RIGHT JOIN keeps the section row even when it has no child options. Such a row
            // has a null KeyName, falls through to the default case and changes nothing.
            if (WorkingDataTableForPreList[2] != null)
            {
                foreach (DataRow dr in WorkingDataTableForPreList[2].Rows)
                {
                    // If a key occurs more than once, the last row read wins.
                    KeyName= dr["KeyName"].ToString();
                    switch (KeyName)
                    {
                        case "Turnover":
                            turnoverFilterExists = true;
                            TurnoverFilterXML = dr["ValueString"].ToString();
                            break;

                        case "Entries":
                            entriesFilterExists = true;
                            EntriesFilterXML = dr["ValueString"].ToString();
                            break;
                        default:
                            break;
                    }
                }
                // A missing Turnover option is replaced by a default that keeps accounts whose
                // code starts with 6, 7, 8 or 9. The default is also saved back, so the next run
                // reads it as a stored setting.
                if (!turnoverFilterExists)
                {
                    TurnoverFilterXML = "<?xml version=\"1.0\"?><MainInfo SQL_WHERESring=\"(UPPER([ViewOA_Accounts].[Account]) LIKE N'6%' OR UPPER([ViewOA_Accounts].[Account]) LIKE N'7%' OR UPPER([ViewOA_Accounts].[Account]) LIKE N'8%' OR UPPER([ViewOA_Accounts].[Account]) LIKE N'9%')\" SQL_WHEREManual=\"False\"><Fields><Field FieldName=\"Account\"><CriteriaPart Criteria=\"Start with\" FieldValue=\"6\" FieldTag=\"6\" OrAnd=\"OR\" /><CriteriaPart Criteria=\"Start with\" FieldValue=\"7\" FieldTag=\"7\" OrAnd=\"OR\" /><CriteriaPart Criteria=\"Start with\" FieldValue=\"8\" FieldTag=\"8\" OrAnd=\"OR\" /><CriteriaPart Criteria=\"Start with\" FieldValue=\"9\" FieldTag=\"9\" OrAnd=\"\" /></Field></Fields></MainInfo>";
                    MyDORVOTRO_Tools.SetSetting("Profit and loss", "Turnover", TurnoverFilterXML, 0, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }

                if (!entriesFilterExists)
                {
                    // The default entries filter matches entries that pair an account starting
                    // with 5 with a correspondent account starting with 6 to 9, in either
                    // direction. The sum queries then drop the whole transactions of such entries.
                    EntriesFilterXML = "<?xml version=\"1.0\"?><MainInfo SQL_WHERESring=\"([ViewOA_Entries].[Account] LIKE N'5%' AND &#xA; ([ViewOA_Entries].[Correspondent account] LIKE N'6%' OR &#xA;  [ViewOA_Entries].[Correspondent account] LIKE N'7%' OR &#xA;  [ViewOA_Entries].[Correspondent account] LIKE N'8%' OR &#xA;  [ViewOA_Entries].[Correspondent account] LIKE N'9%'&#xA; ))&#xA;OR &#xA;([ViewOA_Entries].[Correspondent account] LIKE N'5%' AND &#xA; ([ViewOA_Entries].[Account] LIKE N'6%' OR &#xA;  [ViewOA_Entries].[Account] LIKE N'7%' OR &#xA;  [ViewOA_Entries].[Account] LIKE N'8%' OR &#xA;  [ViewOA_Entries].[Account] LIKE N'9%'&#xA;))\" SQL_WHEREManual=\"True\"><Fields /></MainInfo>";
                    MyDORVOTRO_Tools.SetSetting("Profit and loss", "Entries", EntriesFilterXML, 0, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
                // Encoded line feeds in the stored XML are turned back into real newlines before
                // the WHERE text is taken out.
                TurnoverFilterXML = TurnoverFilterXML.Replace("&#xA;", "\n");
                TurnoverFilter = MyTools.GetWHERE_From_FilterXML(TurnoverFilterXML);

                EntriesFilterXML = EntriesFilterXML.Replace("&#xA;", "\n");
                EntriesFilter = MyTools.GetWHERE_From_FilterXML(EntriesFilterXML);
            }

            // Only the first cell of the first row is used. An empty or missing result leaves the
            // declaration from an earlier call in place.
            if (WorkingDataTableForPreList[3] != null && WorkingDataTableForPreList[3].Rows.Count != 0)
            {
                ViewOA_AccountsDeclaration = WorkingDataTableForPreList[3].Rows[0][0].ToString();
            }
            if (WorkingDataTableForPreList[4] != null && WorkingDataTableForPreList[4].Rows.Count != 0)
            {
                ViewOA_CostCentreDeclaration = WorkingDataTableForPreList[4].Rows[0][0].ToString();
            }
            if (WorkingDataTableForPreList[5] != null && WorkingDataTableForPreList[5].Rows.Count != 0)
            {
                ViewOA_CostUnitDeclaration = WorkingDataTableForPreList[5].Rows[0][0].ToString();
            }
            return true;
        }

        /// <summary>
        /// Builds the cost view SQL with a HasResult flag and three numeric columns per period
        /// (plus part, minus part, net), all aliased from the table's FieldBoolean and FieldDouble
        /// columns. Periods are computed here only if ResultColumns is still empty.
        /// </summary>
        private string InsertCostFieldsIntoView(DPCCstruct pDPCCstruct, DataTable ViewDescription, string TableName, string IDFiledName)
        {
            if (ResultColumns.Rows.Count == 0)
            {
                MyTools.GetSplitPeriods(pDPCCstruct.DiapazonSplitPeriod.ToString(), pDPCCstruct.DiapazonStartDate.Date, pDPCCstruct.DiapazonEndDate.Date, ref ResultColumns, true);
            }

            // The HasResult column and the period columns are passed to ConstructSQLForView as
            // extra select-list text. They supply correctly named, correctly typed columns that
            // the summing code writes into.
            string addFieldsSQL = ",[" + TableName + "].[FieldBoolean] AS [HasResult]";

            foreach (DataRow dr in ResultColumns.Rows)
            {
                addFieldsSQL += ",[" + TableName + "].[FieldDouble] AS [" + dr["Description"].ToString() + "+]";
                addFieldsSQL += ",[" + TableName + "].[FieldDouble] AS [" + dr["Description"].ToString() + "-]";
                addFieldsSQL += ",[" + TableName + "].[FieldDouble] AS [" + dr["Description"].ToString() + "]";
            }

            return MyDORVOTRO_Tools.ConstructSQLForView(TableName, IDFiledName, ViewDescription, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, addFieldsSQL);
        }

        /// <summary>
        /// Builds the turnover view SQL with a HasResult flag and "+" and "-" columns per period.
        /// It also refreshes ResultColumns from the date range and split setting.
        /// </summary>
        private string InsertResultFieldsIntoView(DPCCstruct pDPCCstruct, DataTable ViewDescription)
        {
            string addFieldsSQL = ",[" + TurnoverTableName + "].[FieldBoolean] AS [HasResult]";
            // If GetSplitPeriods reports failure, only the HasResult column is added, and later
            // steps see however many rows ResultColumns holds.
            if (MyTools.GetSplitPeriods(pDPCCstruct.DiapazonSplitPeriod.ToString(), pDPCCstruct.DiapazonStartDate.Date, pDPCCstruct.DiapazonEndDate.Date, ref ResultColumns, true))
            {
                foreach (DataRow dr in ResultColumns.Rows)
                {
                    addFieldsSQL += ",[" + TurnoverTableName + "].[FieldDouble] AS [" + dr["Description"].ToString() + "+]";
                    addFieldsSQL += ",[" + TurnoverTableName + "].[FieldDouble] AS [" + dr["Description"].ToString() + "-]";
                }
            }
            // Uses the field layout from pre-slot 1 rather than the ViewDescription argument.
            return MyDORVOTRO_Tools.ConstructSQLForView(TurnoverTableName, TurnoverIDFieldName, WorkingDataTableForPreList[1], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, addFieldsSQL);
        }

        /// <summary>
        /// Builds the category list SQL with a HasResult flag and one value column per period. It
        /// reads ResultColumns without rebuilding it, so the turnover SQL must be built first.
        /// </summary>
        private string InsertResultFieldsIntoListDataTable(DPCCstruct pDPCCstruct)
        {
            string addFieldsSQL = ",[" + TableName + "].[FieldBoolean] AS [HasResult]";
            foreach (DataRow dr in ResultColumns.Rows)
            {
                addFieldsSQL += ",[" + TableName + "].[FieldDouble] AS [" + dr["Description"].ToString() + "]";
            }
            return MyDORVOTRO_Tools.ConstructSQLForView(TableName, IDFieldName, WorkingDataTableForPreList[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, addFieldsSQL);
        }

        /// <summary>
        /// Builds one grouped sum query over posted entries. It returns one row per group key and
        /// period part, holding the summed amount, ordered first by the group key so the merge
        /// loops can walk it once. MoreOrLessZero is appended after the amount column to keep only
        /// entries above or below zero.
        /// </summary>
        private string ConstrucesEntriesSELECTForTurnover(DPCCstruct pDPCCstruct, string MoreOrLessZero, string GroupFieldName = "[A].[OA_AccountsID] AS [OA_AccountsID]", string GroupOrderByField = "[A].[OA_AccountsID]")
        {
            string ConstructedSQL = "";

            ConstructedSQL = "SELECT ";
            // Currency selector: "-1" sums the second equivalent, "0" sums the first equivalent,
            // and anything else sums the raw amount, limited by ConstructEntriesWHERE to the
            // listed currencies.
            if (pDPCCstruct.CurrenciesIDs == "-1")
            {
                ConstructedSQL += "SUM(E.Equivalent2) AS [Amount],";
            }
            else if (pDPCCstruct.CurrenciesIDs == "0")
            {
                ConstructedSQL += "SUM(E.Equivalent) AS [Amount],";
            }
            else
            {
                ConstructedSQL += "SUM(E.Amount) AS [Amount],";
            }

            ConstructedSQL += GroupFieldName;

            // Day, FiveDay, Week and TenDay are all grouped by calendar day, and SetResult later
            // maps each day into its period. Month, Quarter and Year are grouped by exactly their
            // period parts. None adds no date columns, so each group key gets one row for the
            // whole range.
            switch (pDPCCstruct.DiapazonSplitPeriod.ToString())
            {
                case "None":
                    break;
                case "Day":
                case "FiveDay":
                case "Week":
                case "TenDay":
                    ConstructedSQL += ",DatePart(Year , [T].[TransactionDate]) AS [TransactionYear], DatePart(Month , [T].[TransactionDate]) AS [TransactionMonth], DatePart(Day , [T].[TransactionDate]) AS [TransactionDay]";
                    break;
                case "Month":
                    ConstructedSQL += ",DatePart(Year , [T].[TransactionDate]) AS [TransactionYear], DatePart(Month , [T].[TransactionDate]) AS [TransactionMonth]";
                    break;
                case "Quarter":
                    ConstructedSQL += ",DatePart(Year , [T].[TransactionDate]) AS [TransactionYear], DatePart(Quarter , [T].[TransactionDate]) AS [TransactionQuarter]";
                    break;
                case "Year":
                    ConstructedSQL += ",DatePart(Year , [T].[TransactionDate]) AS [TransactionYear]";
                    break;
                default:
                    break;
            }

            // Entries are right-joined to transactions and accounts, so entries without a match
            // survive the join. The AccountsID > 0 test in ConstructEntriesWHERE then removes
            // those without an account.
            ConstructedSQL += " FROM [OA_Accounts] AS [A] RIGHT JOIN ([OA_Transactions] AS [T] RIGHT JOIN [OA_Entries] AS [E] ON [T].[OA_TransactionsID] = [E].[OA_TransactionsID]) ON [A].[OA_AccountsID] = [E].[OA_AccountsID]";
            ConstructedSQL += " WHERE";
            // Each optional filter ends in " AND " so that the mandatory conditions from
            // ConstructEntriesWHERE complete the clause.
            if (TurnoverFilter.Trim() != "")
            {
                // SQL Server Compact has no views, so there the stored view declaration is inlined
                // as a derived table under the view's name. On SQL Server the view is referenced
                // by name.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    ConstructedSQL += " [A].[OA_AccountsID] IN (SELECT [OA_AccountsID] FROM (" + this.ViewOA_AccountsDeclaration + ") AS " + ViewTurnoverName + " " + MyDORVOTRO_Tools.GlueWHERE(TurnoverFilter) + ") AND ";
                }
                else
                {
                    ConstructedSQL += " [A].[OA_AccountsID] IN (SELECT [OA_AccountsID] FROM " + ViewTurnoverName + " " + MyDORVOTRO_Tools.GlueWHERE(TurnoverFilter) + ") AND ";
                }

            }
            if (EntriesFilter.Trim() != "")
            {
                // Rebuilds an entries view inline, pairing each entry's account with the account
                // of its main entry as "Correspondent account". Every transaction with at least
                // one entry that matches the entries filter is excluded.
                ConstructedSQL += " [E].[OA_TransactionsID] NOT IN (SELECT [ViewOA_Entries].[OA_TransactionsID] FROM (SELECT [OA_Entries].[OA_TransactionsID],[OA_Accounts1].[Account] AS [Account],[OA_Accounts2].[Account] AS [Correspondent account] FROM [OA_Accounts] AS [OA_Accounts2] RIGHT JOIN  ([OA_Entries] AS [OA_Entries2] RIGHT JOIN  ([OA_Accounts] AS [OA_Accounts1] RIGHT JOIN [OA_Entries] ON [OA_Accounts1].[OA_AccountsID]=[OA_Entries].[OA_AccountsID])  ON [OA_Entries2].[OA_EntriesID]=[OA_Entries].[MainEntryID])  ON [OA_Accounts2].[OA_AccountsID]=[OA_Entries2].[OA_AccountsID] ) AS [ViewOA_Entries] " + MyDORVOTRO_Tools.GlueWHERE(EntriesFilter) + ") AND ";
            }
            ConstructedSQL += ConstructEntriesWHERE(pDPCCstruct, MoreOrLessZero);
            // The GROUP BY must repeat the date expressions because the select-list aliases cannot
            // be used there; the ORDER BY below can use them.
            ConstructedSQL += " GROUP BY " + GroupOrderByField;
            switch (pDPCCstruct.DiapazonSplitPeriod.ToString())
            {
                case "None":
                    break;
                case "Day":
                case "FiveDay":
                case "Week":
                case "TenDay":
                    ConstructedSQL += ",DatePart(Year , [T].[TransactionDate]), DatePart(Month , [T].[TransactionDate]), DatePart(Day , [T].[TransactionDate])";
                    break;
                case "Month":
                    ConstructedSQL += ",DatePart(Year , [T].[TransactionDate]), DatePart(Month , [T].[TransactionDate])";
                    break;
                case "Quarter":
                    ConstructedSQL += ",DatePart(Year , [T].[TransactionDate]), DatePart(Quarter , [T].[TransactionDate])";
                    break;
                case "Year":
                    ConstructedSQL += ",DatePart(Year , [T].[TransactionDate])";
                    break;
                default:
                    break;
            }
            // Ordering by the group field first is what FillTurnoverByID and FillCostByID depend
            // on to merge in one forward pass.
            ConstructedSQL += " ORDER BY " + GroupOrderByField;
            switch (pDPCCstruct.DiapazonSplitPeriod.ToString())
            {
                case "None":
                    break;
                case "Day":
                case "FiveDay":
                case "Week":
                case "TenDay":
                    ConstructedSQL += ",[TransactionYear],[TransactionMonth],[TransactionDay]";
                    break;
                case "Month":
                    ConstructedSQL += ",[TransactionYear],[TransactionMonth]";
                    break;
                case "Quarter":
                    ConstructedSQL += ",[TransactionYear],[TransactionQuarter]";
                    break;
                case "Year":
                    ConstructedSQL += ",[TransactionYear]";
                    break;
                default:
                    break;
            }

            return ConstructedSQL;
        }

        /// <summary>
        /// Returns the mandatory WHERE conditions without a leading WHERE. Callers put it after
        /// their own optional " ... AND " parts.
        /// </summary>
        private string ConstructEntriesWHERE(DPCCstruct pDPCCstruct, string MoreOrLessZero)
        {
            string ConstructedWHERErest = "";
            // Excludes transactions whose Delay is not 0 and entries without a matched account.
            ConstructedWHERErest += " [T].[Delay]=0 AND [A].[OA_AccountsID]>0";

            // The sign test uses the same amount column that the SELECT sums, so "> 0" and "< 0"
            // split entries by the sign of the amount being reported.
            if (MoreOrLessZero != "")
            {
                if (pDPCCstruct.CurrenciesIDs == "-1")
                {
                    ConstructedWHERErest += " AND [E].[Equivalent2]" + MoreOrLessZero;
                }
                else if (pDPCCstruct.CurrenciesIDs == "0")
                {
                    ConstructedWHERErest += " AND [E].[Equivalent]" + MoreOrLessZero;
                }
                else
                {
                    ConstructedWHERErest += " AND [E].[Amount]" + MoreOrLessZero;
                }
            }

            // Half-open range: the start date is included and the end date is excluded.
            ConstructedWHERErest += " AND [T].[TransactionDate]>=" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition) + " AND [T].[TransactionDate]<" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition);

            // Currencies
            if (MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "" && pDPCCstruct.CurrenciesIDs != "0" && pDPCCstruct.CurrenciesIDs != "-1")
            {
                // Explicit currency IDs restrict the raw amounts; "0" and "-1" select equivalent
                // columns instead and add no currency filter.
                ConstructedWHERErest += " AND [E].[OA_CurrenciesID] IN (" + MyTools.IDList(pDPCCstruct.CurrenciesIDs) + ")";
            }

            //CostCentres
            if (MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "")
            {
                // Cost centre and cost unit restrictions apply to every sum query, including the
                // per-account ones, so account turnover is also limited to the selected cost
                // objects.
                ConstructedWHERErest += " AND [E].[OA_CostCentreID] IN (" + MyTools.IDList(pDPCCstruct.CostCentreIDs) + ")";
            }

            //CostUnits
            if (MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostUnitIDs) != "")
            {
                ConstructedWHERErest += " AND [E].[OA_CostUnitID] IN (" + MyTools.IDList(pDPCCstruct.CostUnitIDs) + ")";
            }

            return ConstructedWHERErest;
        }

        /// <summary>
        /// Merge-joins sorted cost rows with sum rows ordered by the same ID and adds each matching
        /// sum, negated, into the named sign column. Both inputs must be in ascending ID order; an
        /// out-of-order sum row is passed over.
        /// </summary>
        private void FillCostByID(ref DataTable CostTurnover, DPCCstruct pDPCCstruct, string DescriptionNamePostFix, DataTable pEntriesForTurnover, string IDFieldName)
        {
            // The cost table is sorted in memory rather than relying on the order of the view
            // query.
            DataRow[] tDR_Cost = CostTurnover.Select("", IDFieldName);
            // Resume point in the sum rows. It is set before any break, so the row that ended one
            // ID's run is looked at again for the next ID.
            int lastemptyRowindex = 0;
            for (int i = 0; i < tDR_Cost.Length; i++)
            {
                int AccID = MyDORVOTRO_Tools.GetIntValue(tDR_Cost[i][IDFieldName].ToString());
                for (int j = lastemptyRowindex; j < pEntriesForTurnover.Rows.Count; j++)
                {
                    lastemptyRowindex = j;
                    DataRow tDR_Entries = pEntriesForTurnover.Rows[j];
                    int AccID2 = MyDORVOTRO_Tools.GetIntValue(tDR_Entries[IDFieldName].ToString());
                    if (AccID == AccID2)
                    {
                        SetResult(pDPCCstruct, tDR_Cost[i], tDR_Entries, DescriptionNamePostFix, true);
                    }
                    else if (AccID < AccID2)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same merge as FillCostByID but on OA_AccountsID, in the row order the view returned,
        /// with amounts kept as signed. Example: accounts 3, 5 and sum rows 3, 3, 5, 7 mean account
        /// 3 takes rows 0 and 1 and stops at row 2. Account 5 starts at row 2, takes it, and stops
        /// at row 3.
        /// </summary>
        private void FillTurnoverByID(ref DataTable AccountsTurnover, DPCCstruct pDPCCstruct, string DescriptionNamePostFix, DataTable pEntriesForTurnover)
        {
            int lastemptyRowindex = 0;
            foreach (DataRow tDR_Acc in AccountsTurnover.Rows)
            {
                int AccID = MyDORVOTRO_Tools.GetIntValue(tDR_Acc["OA_AccountsID"].ToString());
                for (int i = lastemptyRowindex; i < pEntriesForTurnover.Rows.Count; i++)
                {
                    lastemptyRowindex = i;
                    DataRow tDR_Entries = pEntriesForTurnover.Rows[i];
                    int AccID2 = MyDORVOTRO_Tools.GetIntValue(tDR_Entries["OA_AccountsID"].ToString());
                    // Several sum rows can share an account, one per period, so matches keep going
                    // until a larger ID appears.
                    if (AccID == AccID2)
                    {
                        SetResult(pDPCCstruct, tDR_Acc, tDR_Entries, DescriptionNamePostFix);
                    }
                    else if (AccID < AccID2)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds one sum row's amount into the period column named by its date parts plus the sign
        /// postfix, then into the Total column for that sign, and marks the row as having a result.
        /// Any exception, such as a missing column name or an invalid date, is swallowed, and the
        /// steps after it are skipped.
        /// </summary>
        private void SetResult(DPCCstruct pDPCCstruct, DataRow DR_Acc, DataRow DR_Entries, string DescriptionNamePostFix, bool GetMinus = false)
        {
            try
            {
                // GetMinus flips the sign, which is used for cost centre and cost unit sums.
                double tAmount = GetMinus ? MyDORVOTRO_Tools.GetDoubleValue(DR_Entries["Amount"].ToString()) * (-1) : MyDORVOTRO_Tools.GetDoubleValue(DR_Entries["Amount"].ToString());

                int TransactionYear = 0;
                int TransactionMonth = 0;
                int TransactionDay = 0;
                switch (pDPCCstruct.DiapazonSplitPeriod.ToString())
                {
                    case "None":
                        break;
                    case "Day":
                    case "FiveDay":
                    case "Week":
                    case "TenDay":
                        TransactionYear = MyDORVOTRO_Tools.GetIntValue(DR_Entries["TransactionYear"].ToString());
                        TransactionMonth = MyDORVOTRO_Tools.GetIntValue(DR_Entries["TransactionMonth"].ToString());
                        TransactionDay = MyDORVOTRO_Tools.GetIntValue(DR_Entries["TransactionDay"].ToString());
                        // Day-level rows are placed into the first period whose FromDate is on or
                        // before the day and whose ToDate is after it. Several days can fall into
                        // one period, which is why this case adds to the cell instead of assigning
                        // it.
                        DateTime tn_Date = new DateTime(TransactionYear, TransactionMonth, TransactionDay);
                        foreach (DataRow Result in ResultColumns.Rows)
                        {
                            if (tn_Date >= MyDORVOTRO_Tools.GetDateTimeValue((DateTime)Result["FromDate"], true) && tn_Date < MyDORVOTRO_Tools.GetDateTimeValue((DateTime)Result["ToDate"], true))
                            {
                                DR_Acc[Result["Description"].ToString() + DescriptionNamePostFix] = MyDORVOTRO_Tools.GetDoubleValue(DR_Acc[Result["Description"].ToString() + DescriptionNamePostFix].ToString()) + tAmount;
                                break;
                            }
                        }
                        break;
                    case "Month":
                        TransactionYear = MyDORVOTRO_Tools.GetIntValue(DR_Entries["TransactionYear"].ToString());
                        TransactionMonth = MyDORVOTRO_Tools.GetIntValue(DR_Entries["TransactionMonth"].ToString());
                        // The grouping gives one row per account, year and month, so a plain
                        // assignment is enough. The key is the year, a dot, the month padded to
                        // two digits, then the sign, and it must equal a period Description.
                        DR_Acc[TransactionYear.ToString() + "." + TransactionMonth.ToString("00") + DescriptionNamePostFix] = tAmount;
                        break;
                    case "Quarter":
                        TransactionYear = MyDORVOTRO_Tools.GetIntValue(DR_Entries["TransactionYear"].ToString());
                        int TransactionQuarter = MyDORVOTRO_Tools.GetIntValue(DR_Entries["TransactionQuarter"].ToString());
                        // Quarter keys are the year, a dot and the quarter number without padding.
                        DR_Acc[TransactionYear.ToString() + "." + TransactionQuarter.ToString() + DescriptionNamePostFix] = tAmount;
                        break;
                    case "Year":
                        TransactionYear = MyDORVOTRO_Tools.GetIntValue(DR_Entries["TransactionYear"].ToString());
                        DR_Acc[TransactionYear.ToString() + DescriptionNamePostFix] = tAmount;
                        break;
                    default:
                        break;
                }

                // The running total for this sign is updated for every period case, including
                // None, where no period cell is written.
                DR_Acc["Total" + DescriptionNamePostFix] = MyDORVOTRO_Tools.GetDoubleValue(DR_Acc["Total" + DescriptionNamePostFix].ToString()) + tAmount;
                // HasResult is what the roll-ups and RemoveZeroResults check to decide whether a
                // row counts.
                DR_Acc["HasResult"] = true;
            }
            catch
            {
            }
        }


        /// <summary>
        /// Copies account turnover into the category rows linked by OA_AccountsID and accumulates
        /// per-period Income, Expense and net result on ResultColumns. Category rows are sorted by
        /// account ID so the lookup's resume index can move forward.
        /// </summary>
        private void FillValuesInCategory(ref DataTable ListDataTable, ref DataTable AccountsTurnover)
        {
            DataRow[] tDT_CategoryRows = ListDataTable.Select("", "[OA_AccountsID]");
            int lastemptyRowindex = 0;
            string DescriptionNamePostFix1, DescriptionNamePostFix2;
            double tDouble1, tDouble2;
            for (int i = 0; i < tDT_CategoryRows.Length; i++)
            {
                //Find info in turnover
                int index = MyDORVOTRO_Tools.FindIDInDataTable(AccountsTurnover, "OA_AccountsID", MyDORVOTRO_Tools.GetIntValue(tDT_CategoryRows[i]["OA_AccountsID"].ToString()), ref lastemptyRowindex);
                // Only accounts that received at least one sum, directly or through a child, feed
                // the categories.
                if (index != -1 && MyDORVOTRO_Tools.GetBooleanValue(AccountsTurnover.Rows[index]["HasResult"].ToString()))
                {
                    foreach (DataRow dr in ResultColumns.Rows)
                    {
                        DescriptionNamePostFix1 = dr["Description"].ToString() + "+";
                        DescriptionNamePostFix2 = dr["Description"].ToString() + "-";

                        tDouble1 = MyDORVOTRO_Tools.GetDoubleValue(AccountsTurnover.Rows[index][DescriptionNamePostFix1].ToString());
                        tDouble2 = MyDORVOTRO_Tools.GetDoubleValue(AccountsTurnover.Rows[index][DescriptionNamePostFix2].ToString());
                        // A period whose two parts are both zero is skipped, so it neither marks
                        // the category nor changes the totals.
                        if (tDouble1 != 0 || tDouble2 != 0)
                        {
                            // The sign is reversed: with +200 and -500, the category gains -200 +
                            // 500 = 300. Income grows by 500 and Expense by -200, so the period
                            // result is 500 + (-200) = 300.
                            tDT_CategoryRows[i][dr["Description"].ToString()] = MyDORVOTRO_Tools.GetDoubleValue(tDT_CategoryRows[i][dr["Description"].ToString()].ToString()) - tDouble1 - tDouble2;
                            tDT_CategoryRows[i]["HasResult"] = true;
                            dr["Income"] = MyDORVOTRO_Tools.GetDoubleValue(dr["Income"].ToString()) - tDouble2;
                            dr["Expense"] = MyDORVOTRO_Tools.GetDoubleValue(dr["Expense"].ToString()) - tDouble1;
                            dr["Profit and loss"] = MyDORVOTRO_Tools.GetDoubleValue(dr["Income"].ToString()) + MyDORVOTRO_Tools.GetDoubleValue(dr["Expense"].ToString());
                            dr["HasResult"] = true;
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Adds the Income, Expense, "Profit and loss" and HasResult columns to ResultColumns and
        /// resets them for every period row.
        /// </summary>
        private void AddProfAndFields()
        {
            // On a repeated refresh the columns may already exist. The first Add then throws and
            // the catch skips the rest, which is harmless because the four columns are always
            // added together.
            try
            {
                ResultColumns.Columns.Add("Income", typeof(double));
                ResultColumns.Columns.Add("Expense", typeof(double));
                ResultColumns.Columns.Add("Profit and loss", typeof(double));
                ResultColumns.Columns.Add("HasResult", typeof(bool));
            }
            catch
            {
            }

            // Values are reset on every refresh, so totals from a previous run are not carried
            // into the new one.
            foreach (DataRow dr in ResultColumns.Rows)
            {
                dr["Income"] = 0;
                dr["Expense"] = 0;
                dr["Profit and loss"] = 0;
                dr["HasResult"] = false;
            }
        }


        /// <summary>
        /// Creates fresh statistics tables whose columns mirror the period columns of the turnover
        /// and category tables.
        /// </summary>
        private void AddStatisticsFields(DPCCstruct pDPCCstruct)
        {
            StatisticsTurnover = new DataTable();
            Statistics = new DataTable();
            foreach (DataRow dr in ResultColumns.Rows)
            {
                StatisticsTurnover.Columns.Add(dr["Description"].ToString() + "+", typeof(double));
                StatisticsTurnover.Columns.Add(dr["Description"].ToString() + "-", typeof(double));
                Statistics.Columns.Add(dr["Description"].ToString(), typeof(double));
            }
            // The single row starts empty. The sum methods read each cell through GetDoubleValue
            // before adding to it.
            StatisticsTurnover.Rows.Add(new object[] { });
            Statistics.Rows.Add(new object[] { });
        }

        /// <summary>
        /// Rolls cost rows up their tree. Each row with a result gets its net per period (plus part
        /// + minus part), and its plus and minus parts are added to its parent, which is then
        /// marked as having a result.
        /// </summary>
        private void SumUpCost(ref DataTable ListDataTable, string CostIDFieldName)
        {
            // Sorting by Level and walking from the end handles the highest Level first. Provided
            // a parent's Level is lower than its children's, every child is added into a parent
            // before that parent passes on its own figures.
            DataRow[] SDR_Parent = ListDataTable.Select("", "[Level],[ParentID]");
            DataRow tDR_Parent = null;
            DataRow tDR_Row = null;
            for (int i = SDR_Parent.Length - 1; i >= 0; i--)
            {
                tDR_Row = SDR_Parent[i];
                if (MyDORVOTRO_Tools.GetBooleanValue(tDR_Row["HasResult"].ToString()))
                {
                    // Looks up the parent among the sorted rows by matching the cost ID to this
                    // row's ParentID. A row whose parent is not found is netted but not rolled up
                    // further.
                    int index = MyDORVOTRO_Tools.FindInDataTable(SDR_Parent, CostIDFieldName, tDR_Row["ParentID"].ToString(), 0, false);
                    if (index != -1)
                    {
                        tDR_Parent = SDR_Parent[index];
                    }
                    else
                    {
                        tDR_Parent = null;
                    }
                    string DescriptionNamePostFix1, DescriptionNamePostFix2;
                    foreach (DataRow dr in ResultColumns.Rows)
                    {
                        DescriptionNamePostFix1 = dr["Description"].ToString() + "+";
                        DescriptionNamePostFix2 = dr["Description"].ToString() + "-";
                        // The row's net is written before its parts are passed on. A parent's own
                        // net is computed later, when the loop reaches it with all its children's
                        // parts included.
                        tDR_Row[dr["Description"].ToString()] = MyDORVOTRO_Tools.GetDoubleValue(tDR_Row[DescriptionNamePostFix1].ToString()) + MyDORVOTRO_Tools.GetDoubleValue(tDR_Row[DescriptionNamePostFix2].ToString());
                        if (tDR_Parent != null)
                        {
                            tDR_Parent[DescriptionNamePostFix1] = MyDORVOTRO_Tools.GetDoubleValue(tDR_Parent[DescriptionNamePostFix1].ToString()) + MyDORVOTRO_Tools.GetDoubleValue(tDR_Row[DescriptionNamePostFix1].ToString());
                            tDR_Parent[DescriptionNamePostFix2] = MyDORVOTRO_Tools.GetDoubleValue(tDR_Parent[DescriptionNamePostFix2].ToString()) + MyDORVOTRO_Tools.GetDoubleValue(tDR_Row[DescriptionNamePostFix2].ToString());
                        }
                    }
                    if (tDR_Parent != null)
                    {
                        tDR_Parent["HasResult"] = true;
                    }
                }
            }
            // Commits the roll-up on the cost table. RemoveZeroResults can still mark rows for
            // deletion afterwards.
            ListDataTable.AcceptChanges();
        }

        /// <summary>
        /// Adds category values up the category tree in the same highest-Level-first order. Values
        /// of root categories (no parent found) go into the Statistics row instead.
        /// </summary>
        private void SumListDataTable(ref DataTable ListDataTable)
        {
            DataRow[] SDR_Parent = ListDataTable.Select("", "[Level],[ParentID]");
            DataRow tDR_Parent = null;
            DataRow tDR_Row = null;
            for (int i = SDR_Parent.Length - 1; i >= 0; i--)
            {
                tDR_Row = SDR_Parent[i];
                if (MyDORVOTRO_Tools.GetBooleanValue(tDR_Row["HasResult"].ToString()))
                {
                    int index = MyDORVOTRO_Tools.FindInDataTable(SDR_Parent, IDFieldName, tDR_Row["ParentID"].ToString(), 0, false);
                    if (index != -1)
                    {
                        tDR_Parent = SDR_Parent[index];
                        // Plain addition per period; unlike the account roll-up, the sign of the
                        // total is kept in a single column.
                        SumToParentList(tDR_Row, tDR_Parent);
                    }
                    else
                    {
                        SumStatistics(tDR_Row);
                    }
                }
            }
        }

        /// <summary>
        /// Adds each Statistics column from the column of the same name in the row. Every
        /// Statistics column is a period Description, so the row must have all of them.
        /// </summary>
        private void SumStatistics(DataRow DR_To)
        {
            for (int j = 0; j < Statistics.Columns.Count; j++)
            {
                Statistics.Rows[0][j] = MyDORVOTRO_Tools.GetDoubleValue(Statistics.Rows[0][j].ToString()) + MyDORVOTRO_Tools.GetDoubleValue(DR_To[Statistics.Columns[j].ColumnName].ToString());
            }
        }

        /// <summary>
        /// Adds each period value of the child category into the parent and marks the parent, so
        /// the parent is summed in turn when the loop reaches it.
        /// </summary>
        private void SumToParentList(DataRow CurrRow, DataRow ParentRow)
        {
            foreach (DataRow dr in ResultColumns.Rows)
            {
                ParentRow[dr["Description"].ToString()] = MyDORVOTRO_Tools.GetDoubleValue(ParentRow[dr["Description"].ToString()].ToString()) + MyDORVOTRO_Tools.GetDoubleValue(CurrRow[dr["Description"].ToString()].ToString());
            }
            ParentRow["HasResult"] = true;
        }

        /// <summary>
        /// Nets account turnover up the account tree in highest-Level-first order. Root accounts go
        /// into StatisticsTurnover instead of a parent.
        /// </summary>
        private void SumUpTurnover(ref DataTable AccountsTurnover)
        {
            AccountsTurnover.CaseSensitive = true;
            // The temporary primary key makes Rows.Find available for parent lookup. It is removed
            // at the end of the method, leaving the key column nullable.
            AccountsTurnover.PrimaryKey = new DataColumn[] { AccountsTurnover.Columns["OA_AccountsID"] };
            DataRow tDR_Parent = null;
            DataRow tDR_Row = null;

            DataRow[] SDR_Parent = AccountsTurnover.Select("", "[Level],[ParentID]");
            // Parent cache: rows sorted by ParentID within a Level follow one another, so Find
            // runs only when the ParentID changes.
            int CurrentParentID = -1;
            for (int i = SDR_Parent.Length - 1; i >= 0; i--)
            {
                tDR_Row = SDR_Parent[i];
                if (MyDORVOTRO_Tools.GetBooleanValue(tDR_Row["HasResult"].ToString()))
                {
                    if (CurrentParentID != MyDORVOTRO_Tools.GetIntValue(tDR_Row["ParentID"].ToString()))
                    {
                        // Find with an ID that matches no row returns null, and that row is then
                        // counted as a root.
                        tDR_Parent = AccountsTurnover.Rows.Find(tDR_Row["ParentID"].ToString());
                        CurrentParentID = MyDORVOTRO_Tools.GetIntValue(tDR_Row["ParentID"].ToString());
                    }

                    if (tDR_Parent != null)
                    {
                        SumToParent(tDR_Row, tDR_Parent);
                    }
                    else
                    {
                        SumStatisticsTurnover(tDR_Row);
                    }
                }
            }

            // The key is dropped so that later deletes and callers see the table without the
            // constraint.
            AccountsTurnover.PrimaryKey = null;
            AccountsTurnover.Columns["OA_AccountsID"].AllowDBNull = true;
        }

        /// <summary>
        /// Adds a root account's "+" and "-" period values to StatisticsTurnover, but only when its
        /// Nonbalance flag reads exactly "False".
        /// </summary>
        private void SumStatisticsTurnover(DataRow DR_To)
        {
            if (DR_To["Nonbalance"].ToString() == "False")
            {
                for (int j = 0; j < StatisticsTurnover.Columns.Count; j++)
                {
                    StatisticsTurnover.Rows[0][j] = MyDORVOTRO_Tools.GetDoubleValue(StatisticsTurnover.Rows[0][j].ToString()) + MyDORVOTRO_Tools.GetDoubleValue(DR_To[StatisticsTurnover.Columns[j].ColumnName].ToString());
                }
            }
        }

        /// <summary>
        /// Adds a child's signed period parts into its parent and nets them. A positive combined
        /// total goes into "+" with "-" set to 0; otherwise the total goes into "-" with "+" set to
        /// 0.
        /// </summary>
        private void SumToParent(DataRow CurrRow, DataRow ParentRow)
        {
            string tDescrName1 = "";
            string tDescrName2 = "";
            double tDouble1 = 0;
            double tDouble2 = 0;

            foreach (DataRow dr in ResultColumns.Rows)
            {
                tDescrName1 = dr["Description"].ToString() + "+";
                tDescrName2 = dr["Description"].ToString() + "-";
                tDouble1 = MyDORVOTRO_Tools.GetDoubleValue(ParentRow[tDescrName1].ToString()) + MyDORVOTRO_Tools.GetDoubleValue(CurrRow[tDescrName1].ToString());
                tDouble2 = MyDORVOTRO_Tools.GetDoubleValue(ParentRow[tDescrName2].ToString()) + MyDORVOTRO_Tools.GetDoubleValue(CurrRow[tDescrName2].ToString());
                // Example: parent +100/-30 and child +20/-50 give 120 and -80. The net is 40, so
                // the parent ends with +40 and -0.
                tDouble1 = tDouble1 + tDouble2;
                if (tDouble1 > 0)
                {
                    ParentRow[tDescrName1] = tDouble1;
                    ParentRow[tDescrName2] = 0;
                }
                else
                {
                    ParentRow[tDescrName1] = 0;
                    ParentRow[tDescrName2] = tDouble1;
                }
            }
            // Marking the parent lets it be rolled up to its own parent later in the same loop.
            ParentRow["HasResult"] = true;
        }

        /// <summary>
        /// When zero results are hidden, marks every row without HasResult as deleted in the
        /// turnover, category, result, cost centre and cost unit tables. The rows go away at the
        /// AcceptChanges calls in ListRefresh.
        /// </summary>
        private void RemoveZeroResults(ref DataTable ListDataTable, ref DataTable ProfitAndLossDataTable, ref DataTable AccountsTurnover, DPCCstruct pDPCCstruct)
        {
            if (pDPCCstruct.ShowZeroResults == false)
            {
                // Loops run backwards so the remaining indices stay valid even when Delete removes
                // a newly added row at once.
                for (int i = AccountsTurnover.Rows.Count - 1; i >= 0; i--)
                {
                    if (!MyDORVOTRO_Tools.GetBooleanValue(AccountsTurnover.Rows[i]["HasResult"].ToString()))
                    {
                        AccountsTurnover.Rows[i].Delete();
                    }
                }
                for (int i = ListDataTable.Rows.Count - 1; i >= 0; i--)
                {
                    if (!MyDORVOTRO_Tools.GetBooleanValue(ListDataTable.Rows[i]["HasResult"].ToString()))
                    {
                        ListDataTable.Rows[i].Delete();
                    }
                }
                for (int i = ProfitAndLossDataTable.Rows.Count - 1; i >= 0; i--)
                {
                    if (!MyDORVOTRO_Tools.GetBooleanValue(ProfitAndLossDataTable.Rows[i]["HasResult"].ToString()))
                    {
                        ProfitAndLossDataTable.Rows[i].Delete();
                    }
                }
                
                for (int i = CostCentre.Rows.Count - 1; i >= 0; i--)
                {
                    if (!MyDORVOTRO_Tools.GetBooleanValue(CostCentre.Rows[i]["HasResult"].ToString()))
                    {
                        CostCentre.Rows[i].Delete();
                    }
                }

                for (int i = CostUnit.Rows.Count - 1; i >= 0; i--)
                {
                    if (!MyDORVOTRO_Tools.GetBooleanValue(CostUnit.Rows[i]["HasResult"].ToString()))
                    {
                        CostUnit.Rows[i].Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds Income, Expense and "Profit and loss" on ResultColumns from the Level 0 account
        /// rows only. Unlike FillValuesInCategory, the result here is Income minus Expense.
        /// </summary>
        private void FillProfAndLossFields()
        {
            string tDescrName1 = "";
            string tDescrName2 = "";
            foreach (DataRow dr in AccountsTurnover.Rows)
            {
                // Level 0 rows already include their children's figures after SumUpTurnover, so
                // summing only this level avoids counting an account twice.
                if (MyDORVOTRO_Tools.GetIntValue(dr["Level"].ToString()) == 0)
                {
                    foreach (DataRow dr1 in ResultColumns.Rows)
                    {
                        tDescrName1 = dr1["Description"].ToString() + "+";
                        tDescrName2 = dr1["Description"].ToString() + "-";
                        dr1["Income"] = MyDORVOTRO_Tools.GetDoubleValue(dr1["Income"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(dr[tDescrName2].ToString());
                        dr1["Expense"] = MyDORVOTRO_Tools.GetDoubleValue(dr1["Expense"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(dr[tDescrName1].ToString());
                        dr1["Profit and loss"] = MyDORVOTRO_Tools.GetDoubleValue(dr1["Income"].ToString()) - MyDORVOTRO_Tools.GetDoubleValue(dr1["Expense"].ToString());
                    }
                }
            }
        }
        #endregion
    }
}
