/*
 * Reads, lists and writes item sale prices through a DataBase object, and reports failures through
 * ActiveDatabase.ErrorAdd with a false return instead of exceptions. The list path runs from
 * GetDataTable or ListFillData into ListRefresh. PreAction first loads the view fields and the
 * open sale price types. ListRefresh then builds one SQL text for each slot of a four-slot read,
 * copies the per-type prices into generated columns (FillSalePrices) and derives a Prime cost from
 * entry balances (FillBalancesByID). The single-record path is Get, then changes to SalePrice or
 * the currency properties, then Update, which uses the database, Description, _ID, UpdateAction
 * and the query structure that Get left behind. The description "Sale price" or "SalePrice"
 * targets the item's own SalePrice column; any other description targets the OA_SalePrices row of
 * the sale price type with that description.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using GalmeBex;

namespace OA_BusinessObject
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class SalePrices : IDisposable
    {
        /// <summary>
        /// Runs every query in this class. After each call its ErrorNumber, ErrorDescription and
        /// ErrorCommand are what the error reports pass on, so each error check must read this same
        /// instance straight after the call it concerns.
        /// </summary>
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Only Get and ListFillData set this; ListSynchronizeOneRecord takes its own argument and
        /// leaves it alone. The currency setters and Update use it, so calling them before Get or
        /// ListFillData throws a NullReferenceException.
        /// </summary>
        DataBase ActiveDatabase;
        /// <summary>
        /// An empty table that is handed to ActiveDatabase.IsActionEnable in every permission check
        /// of the update paths.
        /// </summary>
        DataTable DataTable_ = new DataTable();
        // SalePriceTypesList 
        public DataTable SalePriceTypes = new DataTable();
        /// <summary>
        /// PreAction replaces this with the OA_ViewFields rows of the view, not with item rows, and
        /// InsertResultFieldsIntoItemsView counts its columns. SalePriceTypes above is likewise
        /// replaced by the open sale price types, which get one generated column pair per row.
        /// </summary>
        public DataTable ItemsList = new DataTable();
        /// <summary>
        /// ViewName, TableName and IDFieldName drive the list queries, the permission checks and
        /// UpdateItemTable. ViewName is also the key looked up in OA_Views for field definitions
        /// and for the stored view declaration.
        /// </summary>
        public string ViewName = "ViewOA_Items";
        public string TableName = "OA_Items";
        public string IDFieldName = "OA_ItemsID";
        /// <summary>
        /// Get sets this to ActionType_Update when it finds a stored price and to ActionType_Insert
        /// when it does not. The update methods use it to choose between INSERT, UPDATE and doing
        /// nothing.
        /// </summary>
        public ActionTypeENUM UpdateAction;

        // ***********************************
        // * Item fields and other members   *
        // ***********************************

        // general
        public double SalePrice;
        /// <summary>
        /// Sale price type of the loaded record. It comes from the price row when one exists, from
        /// OA_SalePriceTypes by description when inserting, and is 0 for the item's own price or
        /// for an unknown description.
        /// </summary>
        private int OA_SalePriceTypesID;

        // Dispose method ------------------------------------------------------------------------------

        /// <summary>
        // Releases all the resources used by this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases all the resources used by this object.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The list and item tables are released only by dropping their references;
                // MyDORVOTRO_Tools and BOTools are the only members whose Dispose is called.
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                WorkingDataTableForPreList = null;
                DataTable_ = null;
                SalePriceTypes = null;
                ItemsList = null;
                MyDORVOTRO_Tools.Dispose();
                BOTools.Dispose();
            }
        }
        // End Dispose ---------------------------------------------------------------------------------

        // ***********************************
        // *      Items field accessors      *
        // ***********************************

        // general
        // ReadOnly properties
        // -------------------

        // ID
        private int _ID;
        /// <summary>
        /// Key of the loaded record: the item ID for the item's own price, the OA_SalePricesID of
        /// the price row otherwise, and 0 when Get found no price row.
        /// </summary>
        public int ID
        {
            get { return _ID; }
        }

        // OA_CurrenciesID
        private int _OA_CurrenciesID;
        public int OA_CurrenciesID
        {
            get { return _OA_CurrenciesID; }
            set
            {
                // Any value below 1 clears both the ID and the currency text without a database
                // lookup.
                if (value < 1)
                {
                    _OA_CurrenciesID = 0;
                    _Currency = "";
                }
                else
                {
                    // check correct Currency id
                    DataTable WorkingDataTable = new DataTable();
                    // Looks the currency up by ID on the database object's current connection and
                    // transaction.
                    MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Currency] FROM [OA_Currencies] WHERE [OA_CurrenciesID]=" + value.ToString(), WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    // Only a found row changes the stored pair, so the ID and the Currency text
                    // always change together.
                    if ((WorkingDataTable.Rows.Count > 0))
                    {
                        _OA_CurrenciesID = value;
                        _Currency = WorkingDataTable.Rows[0]["Currency"].ToString();
                    }
                    else if (value!=0)
                    {
                        // An unknown ID is logged as error 51190 and the previous ID and Currency
                        // are kept, so callers must check the database's errors to see that the
                        // value was rejected.
                        ActiveDatabase.ErrorAdd(51190, "", "[OA_CurrenciesID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
                    }
                    WorkingDataTable = null;
                }
            }
        }

        // Externaly settable properties
        // -----------------------------

        // Currency
        private string _Currency;
        public string Currency
        {
            get { return _Currency; }
            set
            {
                // Trim throws on null, so callers clear the currency by passing an empty string;
                // blank or whitespace-only text clears both the ID and the Currency.
                if (value.Trim() == "")
                {
                    _OA_CurrenciesID = 0;
                    _Currency = "";
                }
                else
                {
                    // check correct Currency
                    DataTable WorkingDataTable = new DataTable();
                    // Matches the currency by its exact text, with single quotes doubled for the
                    // SQL literal; for example O'X becomes N'O''X'.
                    MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_CurrenciesID] FROM [OA_Currencies] WHERE [Currency]=N'" + value.Replace("'", "''") + "'", WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if ((WorkingDataTable.Rows.Count > 0))
                    {
                        int pOA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable.Rows[0]["OA_CurrenciesID"].ToString());
                        _OA_CurrenciesID = pOA_CurrenciesID;
                        // The text is stored as passed in, not as spelled in the database; only
                        // the ID is read back.
                        _Currency = value;
                    }
                    else if (value.Trim() != "")
                    {
                        // Unknown text is logged as error 51190 and leaves the previous ID and
                        // Currency unchanged.
                        ActiveDatabase.ErrorAdd(51190, "", "[Currency]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
                    }

                    WorkingDataTable = null;
                }
            }
        }

        // SalePriceType
        private int SalePriceType;

        // OA_ItemsID
        private int OA_ItemsID;

        // Related table non static properties
        // -----------------------------------

        // PageCount
        public int PageCount
        {
            get
            {
                // ListFillData creates MySaveDataToDatabaseForList, so reading this before a list
                // fill throws. After a fill it reports the paging figure held in slot 0, the items
                // view.
                if ((MySaveDataToDatabaseForList.Length > 0))
                {
                    return MySaveDataToDatabaseForList[0].PageCount;
                }
                else
                {
                    return 0;
                }
            }
        }

        // RowCount
        public int RowCount
        {
            get
            {
                // Same precondition as PageCount: the array exists only after ListFillData, and
                // the count is taken from slot 0.
                if ((MySaveDataToDatabaseForList.Length > 0))
                {
                    return MySaveDataToDatabaseForList[0].RowCount;
                }
                else
                {
                    return 0;
                }
            }
        }

        // Description
        private string Description;

        // *********************************
        // *       Stocks list View        *
        // *********************************

        //  Utilities

        // save datasource
        public DataSet ListDataSet = new DataSet();
        /// <summary>
        /// The four query slots of the list read, set up by ListFillData and ListRefresh: 0 is the
        /// items view, 1 the sale prices, 2 the entry balances and 3 the item stock units.
        /// WorkingDataTableForList receives the result tables in the same positions.
        /// </summary>
        private global::GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// These adapters are passed by ref to every ReadDataFromDatabase call on the list path, so
        /// PreAction and ListRefresh share them.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        private global::GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MeasureMySaveDataToDatabaseForList;
        private DataTable[] MeasureWorkingDataTableForList;
        /// <summary>
        /// InsertResultFieldsIntoItemsView sets this to the column count of the OA_ViewFields table
        /// plus one for the Prime cost column.
        /// </summary>
        public int BaseTableColumnsCount;
        private Tools BOTools = new Tools();
        /// <summary>
        /// The two slots read by PreAction: the view field definitions and the open sale price
        /// types.
        /// </summary>
        private global::GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForPreList;
        private DataTable[] WorkingDataTableForPreList;
        /// <summary>
        /// The two slots that Get prepares and Update reads again. They are allocated on the first
        /// Get and reused afterwards.
        /// </summary>
        private global::GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        // This object opens no transaction, so an open one belongs to the caller.
        private bool IsExternalDBTransaction = true;
        private bool SecondSetValue;

        /// <summary>
        /// It gets a list of all items
        /// </summary>
        /// <param name="pActiveDataBase"></param>
        /// <param name="SELECT_TOP_RecordsCount"></param>
        /// <param name="pDPCC"></param>
        /// <param name="Filter_String"></param>
        /// <param name="SORT_String"></param>
        /// <param name="PageNumber"></param>
        /// <returns>Returns a Datatable</returns>
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            // Each call fills a new table. The boolean from ListFillData is not passed on, so a
            // failed read returns an empty or structure-only table and the cause is found only in
            // the errors recorded on pActiveDataBase.
            DataTable LocalListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref LocalListDataTable, pDPCC.Structure, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return LocalListDataTable;
        }

        /// <summary>
        /// It gets a list of all items
        /// </summary>
        /// <param name="pActiveDataBase"></param>
        /// <param name="SELECT_TOP_RecordsCount"></param>
        /// <param name="ListDataTable"></param>
        /// <param name="pDPCCstruct"></param>
        /// <param name="Filter_String"></param>
        /// <param name="SORT_String"></param>
        /// <param name="PageNumber"></param>
        /// <returns>Returns a Boolean</returns>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, DPCCstruct pDPCCstruct, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            // ActiveDatabase initialization
            ActiveDatabase = pActiveDataBase;

            // Set Datasource structure
            MySaveDataToDatabaseForList = new global::GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[4];
            // Only the items slot gets its table, key, paging and TOP count here; ListRefresh sets
            // up slots 1 to 3.
            WorkingDataTableForList = new DataTable[4];
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            // ListRefresh always replaces this, either with 1=2 or with the permission WHERE text
            // built from the same Filter_String.
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, pDPCCstruct);
        }

        /// <summary>
        /// It gets a list of all items
        /// </summary>
        /// <param name="ListDataTable"></param>
        /// <param name="Filter_String"></param>
        /// <param name="SORT_String"></param>
        /// <param name="pDPCCstruct"></param>
        /// <returns>Returns a Boolean</returns>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, DPCCstruct pDPCCstruct)
        {
            // get other data into preList datatable
            if (PreAction() == false)
            {
                // PreAction has already logged the error, so nothing more is read.
                return false;
            }

            // set view/filter string
            MySaveDataToDatabaseForList[0].SQL_SELECT_String = "SELECT * FROM(" + InsertResultFieldsIntoItemsView() + ") AS [" + ViewName + "] ";
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            //  read data from ViewOA_Items of the database --------------------------------
            if ((ActiveDatabase.IsTableReadable(TableName, ViewName) == false))
            {
                // Without read permission the query still runs, with a condition that is never
                // true, so callers get the full column set and no rows.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }

            //SalePrices
            MySaveDataToDatabaseForList[1].TableName = "ViewOA_SalePrices";
            MySaveDataToDatabaseForList[1].ORDERBY_String = "[OA_ItemsID],[OA_SalePriceTypesID]";

            // prepare sale costs --------------------------------------------------------
            MySaveDataToDatabaseForList[2].SQL_SELECT_String = ConstrucesEntriesSELECTForBalances(pDPCCstruct, Filter_String);

            // prepare stock units--------------------------------------------------------
            if ((ActiveDatabase.isDBCompactEdition))
            {
                string ViewDefinition = "";
                // On the Compact edition the view's stored declaration is read from OA_Views and
                // inlined as a derived table, with newlines turned into spaces, instead of naming
                // the view.
                ViewDefinition = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans).Replace("\n", " ");
                // Only stock units of items that pass the same filter are read. They are ordered
                // by item and related unit so that FillBalancesByID can walk them once from start
                // to end.
                MySaveDataToDatabaseForList[3].SQL_SELECT_String = "SELECT [OA_ItemsID],[RelatedOA_StockUnitsID],[StockRegisterRate]  FROM [OA_ItemStockUnits] WHERE [OA_ItemsID] IN (SELECT [OA_ItemsID] FROM (" + ViewDefinition + ") AS " + ViewName + (((Filter_String == "")) ? "" : " " + MyDORVOTRO_Tools.GlueWHERE(Filter_String)) + ") ORDER BY [OA_ItemsID],[RelatedOA_StockUnitsID]";
            }
            else
            {
                // Other editions name the view directly and glue the filter on as its WHERE
                // clause.
                MySaveDataToDatabaseForList[3].SQL_SELECT_String = "SELECT [OA_ItemsID],[RelatedOA_StockUnitsID],[StockRegisterRate]  FROM [OA_ItemStockUnits] WHERE [OA_ItemsID] IN (SELECT [OA_ItemsID] FROM " + ViewName + (((Filter_String == "")) ? "" : " " + MyDORVOTRO_Tools.GlueWHERE(Filter_String)) + ") ORDER BY [OA_ItemsID],[RelatedOA_StockUnitsID]";
            }

            // ------------------------
            if ((MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion) == false))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                // get correct structure
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                // The fallback read uses the never-true condition and no sort, so the caller still
                // gets a table with the right columns.
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                // The result of this second read is not checked; if it also fails, the table
                // handed over below may be empty or null.
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                // Any exception while handing over the fallback table is swallowed, so the method
                // still returns false.
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                {
                }
                return false;
            }

            // return results
            ListDataTable = WorkingDataTableForList[0];
            // Both fill steps write into the rows of the returned table in memory. Slot 1 supplies
            // the prices; slots 2 and 3 supply the balances and the unit rates.
            FillSalePrices(ref ListDataTable, WorkingDataTableForList[1]);
            FillBalancesByID(ref ListDataTable, pDPCCstruct, WorkingDataTableForList[2], WorkingDataTableForList[3]);
            return true;
        }

        /// <summary>
        /// Fill all other sale prices to main datatable
        /// </summary>
        /// <param name="ListDataTable"></param>
        /// <param name="SalePricesDataTable"></param>
        private void FillSalePrices(ref DataTable ListDataTable, DataTable SalePricesDataTable)
        {
            // The rows are sorted by item ID and the prices are also ordered by item, so each
            // search can start at the index of the last match.
            DataRow[] MainDataRows = ListDataTable.Select("", "OA_ItemsID");
            int CurrentIndex = 0;
            for (int iList = 0; iList <= (SalePricesDataTable.Rows.Count - 1); iList++)
            {
                // The search starts at CurrentIndex. A price whose item is not in the list gives
                // -1 and is skipped without moving the start index.
                int i = MyDORVOTRO_Tools.FindInDataTable(MainDataRows, "OA_ItemsID", SalePricesDataTable.Rows[iList]["OA_ItemsID"].ToString(), CurrentIndex, false);
                if ((i > -1))
                {
                    DataRow rPrice = SalePricesDataTable.Rows[iList];
                    DataRow rList = MainDataRows[i];
                    try
                    {
                        // The type description names the price column, and "$" followed by it
                        // names the currency column; InsertResultFieldsIntoItemsView creates both
                        // in the SQL. For example, a type described as Retail fills the columns
                        // Retail and $Retail. A price whose type has no such column, such as a
                        // closed type, throws and the catch swallows it.
                        rList[MyDORVOTRO_Tools.GetStringValue(rPrice["Description"].ToString())] = MyDORVOTRO_Tools.GetDoubleValue(rPrice["Sale price"].ToString(), 8);
                        rList["$" + MyDORVOTRO_Tools.GetStringValue(rPrice["Description"].ToString())] = MyDORVOTRO_Tools.GetStringValue(rPrice["Currency"].ToString());
                    }
                    catch
                    {
                    }
                    // The next price, which belongs to the same item or a later one, is looked up
                    // from this position onward.
                    CurrentIndex = i;
                }
            }
        }

        /// <summary>
        /// Prepears sale prices types
        /// </summary>
        /// <returns>Returns a Boolean</returns>
        bool PreAction()
        {
            // Runs before every list read, so the generated columns always match the sale price
            // types that are open at that moment.
            MySaveDataToDatabaseForPreList = new global::GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTableForPreList = new DataTable[2];

            // OA_ViewFields
            MySaveDataToDatabaseForPreList[0].TableName = "OA_ViewFields";
            MySaveDataToDatabaseForPreList[0].ID_FieldName = "OA_ViewFieldsID";
            // Reads only the field definitions of the view named by ViewName, in SequenceNumber
            // order.
            MySaveDataToDatabaseForPreList[0].WHERE_String = "WHERE OA_ViewsID IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName] =N'" + ViewName + "')";
            MySaveDataToDatabaseForPreList[0].ORDERBY_String = "[SequenceNumber]";

            // SalePriceTypes
            MySaveDataToDatabaseForPreList[1].TableName = "ViewOA_SalePriceTypes";
            MySaveDataToDatabaseForPreList[1].ORDERBY_String = "[Sale price type],[Description]";
            // Closed types are left out, so they get no columns in the list.
            MySaveDataToDatabaseForPreList[1].WHERE_String = "[ViewOA_SalePriceTypes].[Is closed] IS NULL OR [ViewOA_SalePriceTypes].[Is closed]=0";
            // This assignment replaces the ordering set above, so the types come back ordered by
            // OA_SalePriceTypesID.
            MySaveDataToDatabaseForPreList[1].ORDERBY_String = "[OA_SalePriceTypesID]";

            if ((MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForPreList, WorkingDataTableForPreList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion) == false))
            {
                // When the read fails, the rollback helper is called with IsExternalDBTransaction
                // before the error is logged.
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                return false;
            }
            // The view field rows go into ItemsList and also stay in
            // WorkingDataTableForPreList[0], which InsertResultFieldsIntoItemsView passes to
            // ConstructSQLForView.
            ItemsList = WorkingDataTableForPreList[0];
            SalePriceTypes = WorkingDataTableForPreList[1];

            return true;
        }


        /// <summary>
        /// Inserts result's fields into view
        /// </summary>
        /// <returns>returns a string containing insertion into view</returns>
        private string InsertResultFieldsIntoItemsView()
        {
            BaseTableColumnsCount = ItemsList.Columns.Count;
            string InsertIntoSQL = "";
            string TypeDescription = "";

            // Each extra column starts with a comma because this text is added to the select list
            // that ConstructSQLForView builds. FieldDouble and FieldCurrency of OA_Items give the
            // generated columns their initial values, and those values remain wherever no price or
            // balance later overwrites them.
            InsertIntoSQL = InsertIntoSQL + ",[" + TableName + "].[FieldDouble] AS [Prime cost]";
            // Only Prime cost is counted; the two columns added for each sale price type are not
            // added to BaseTableColumnsCount.
            BaseTableColumnsCount++;

            // sale price types
            foreach (DataRow iTypesList in SalePriceTypes.Rows)
            {
                // Example: the types Retail and Wholesale produce ,[OA_Items].[FieldDouble] AS
                // [Prime cost],[OA_Items].[FieldDouble] AS [Retail],[OA_Items].[FieldCurrency] AS
                // [$Retail], followed by the same pair for Wholesale.
                TypeDescription = iTypesList["Description"].ToString();
                InsertIntoSQL = InsertIntoSQL + ",[" + TableName + "].[FieldDouble] AS [" + TypeDescription + "]";
                InsertIntoSQL = InsertIntoSQL + ",[" + TableName + "].[FieldCurrency] AS [$" + TypeDescription + "]";
            }
            // The view SQL is built from the field definitions read by PreAction plus the extra
            // column text. This call passes the connection timeout, not the command timeout.
            return MyDORVOTRO_Tools.ConstructSQLForView(TableName, IDFieldName, WorkingDataTableForPreList[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, InsertIntoSQL);
        }


        /// <summary>
        /// fill balances into DataTable
        /// </summary>
        /// <param name="ListDataTable"></param>
        /// <param name="pDPCCstruct"></param>
        /// <param name="EntriesForBalance"></param>
        /// <param name="ItemStockUnits"></param>
        private void FillBalancesByID(ref DataTable ListDataTable, DPCCstruct pDPCCstruct, DataTable EntriesForBalance, DataTable ItemStockUnits)
        {
            //  Fill balances
            DataRow[] ListRows = ListDataTable.Select("", "[OA_ItemsID]");
            // The list rows and the balance rows are both ordered by OA_ItemsID, so this is a
            // single forward merge in which the item position and the stock unit position only
            // move forward.
            int PreviousOA_ItemsID = 0;
            int CurrentOA_ItemsID = 0;
            int CurrentIndex = 0;
            int CurrentStockUnitsIndex = 0;
            // -1 means the current balance row has no list row; between item changes it keeps the
            // value of the last lookup.
            int ResultIndex = -1;
            for (int iResult = 0; iResult <= (EntriesForBalance.Rows.Count - 1); iResult++)
            {
                CurrentOA_ItemsID = MyDORVOTRO_Tools.GetIntValue(EntriesForBalance.Rows[iResult]["OA_ItemsID"].ToString());
                // The balance query groups by item, so each row normally starts a new item.
                // Starting PreviousOA_ItemsID at 0 works because the WHERE text excludes item ID
                // 0.
                if ((PreviousOA_ItemsID != CurrentOA_ItemsID))
                {
                    // reset current OA_ItemsID and DataTable current index
                    PreviousOA_ItemsID = CurrentOA_ItemsID;
                    // OA_ItemsID changed
                    ResultIndex = MyDORVOTRO_Tools.FindIDInDataTable(ListRows, "OA_ItemsID", CurrentOA_ItemsID, ref CurrentIndex);
                    // Balances of items that are not in the list are skipped. On the Compact
                    // edition this covers every item outside the filter, because the balance query
                    // is not filtered there.
                    if (ResultIndex <= -1)
                    {
                        // not matched: go to next one
                        continue;
                    }
                    // The search start moves to the match, so later items are looked up after it.
                    CurrentIndex = ResultIndex;
                }

                if ((ResultIndex != -1))
                {
                    // Stock and Amount are the sums from the balance query; Amount is the column
                    // that CurrenciesIDs selected.
                    double Stock = MyDORVOTRO_Tools.GetDoubleValue(EntriesForBalance.Rows[iResult]["Stock"].ToString(), 8);
                    double Amount = MyDORVOTRO_Tools.GetDoubleValue(EntriesForBalance.Rows[iResult]["Amount"].ToString(), 8);

                    // Only items with a sale unit have their stock converted and their
                    // OA_StockUnitsID and Unit columns switched to the sale unit.
                    if ((ListRows[CurrentIndex]["OA_StockUnitsID_SaleUnit"].ToString() != ""))
                    {
                        // Items with a double registration unit take the summed Quantity as their
                        // stock directly, with no rate.
                        if (MyDORVOTRO_Tools.GetBooleanValue(ListRows[CurrentIndex]["Has a double registration unit"].ToString()))
                        {
                            Stock = MyDORVOTRO_Tools.GetDoubleValue(EntriesForBalance.Rows[iResult]["Quantity"].ToString(), 8);
                            ListRows[CurrentIndex]["OA_StockUnitsID"] = ListRows[CurrentIndex]["OA_StockUnitsID_SaleUnit"];
                            ListRows[CurrentIndex]["Unit"] = ListRows[CurrentIndex]["Sale unit"];
                        }
                        else
                        {
                            // walk into stock units
                            for (int iStockUnit = CurrentStockUnitsIndex; iStockUnit < ItemStockUnits.Rows.Count; iStockUnit++)
                            {
                                CurrentStockUnitsIndex = iStockUnit;
                                if ((CurrentOA_ItemsID == MyDORVOTRO_Tools.GetIntValue(ItemStockUnits.Rows[iStockUnit]["OA_ItemsID"].ToString())))
                                {
                                    if ((ListRows[CurrentIndex]["OA_StockUnitsID_SaleUnit"].ToString() == ItemStockUnits.Rows[iStockUnit]["RelatedOA_StockUnitsID"].ToString()))
                                    {
                                        double StockRegisterRate = MyDORVOTRO_Tools.GetDoubleValue(ItemStockUnits.Rows[iStockUnit]["StockRegisterRate"].ToString(), 8);
                                        if ((StockRegisterRate != 0))
                                        {
                                            // Example: Stock 40 with rate 4 gives 10 sale units. A
                                            // zero rate leaves Stock unchanged but still switches
                                            // the unit columns.
                                            Stock = Stock / StockRegisterRate;
                                        }
                                        ListRows[CurrentIndex]["OA_StockUnitsID"] = ListRows[CurrentIndex]["OA_StockUnitsID_SaleUnit"];
                                        ListRows[CurrentIndex]["Unit"] = ListRows[CurrentIndex]["Sale unit"];
                                        break;
                                    }
                                }
                                else if ((CurrentOA_ItemsID < MyDORVOTRO_Tools.GetIntValue(ItemStockUnits.Rows[iStockUnit]["OA_ItemsID"].ToString())))
                                {
                                    break;
                                }
                            }
                        }
                    }

                    // Prime cost is the amount per unit: Amount 120 over Stock 10 gives 12. When
                    // the stock is zero the column keeps the value read from the view.
                    if ((Stock != 0))
                    {
                        ListRows[CurrentIndex]["Prime cost"] = (Amount / Stock);
                    }
                }
            }
            // Marks the in-memory edits as unchanged, so the derived values do not appear as
            // pending row changes.
            ListDataTable.AcceptChanges();
        }

        /// <summary>
        /// constructs a SELECT into entries for balance
        /// </summary>
        /// <param name="pDPCCstruct"></param>
        /// <param name="Filter"></param>
        /// <returns>BalancesList entries datatable</returns>
        string ConstrucesEntriesSELECTForBalances(DPCCstruct pDPCCstruct, string Filter)
        {
            // Builds one row per item with summed stock, quantity and amount, ordered by item as
            // FillBalancesByID expects.
            string SQLResult = "SELECT SUM([E].[Stock]) AS [Stock],SUM([E].[Quantity]) AS [Quantity],";
            // CurrenciesIDs picks the amount column: "-1" sums Equivalent2, "0" sums Equivalent,
            // and any other value sums the entry Amount, which ConstructEntriesWHERE then
            // restricts to the listed currencies.
            if ((pDPCCstruct.CurrenciesIDs == "-1"))
            {
                SQLResult = SQLResult + "SUM(E.Equivalent2) AS Amount,";
            }
            else if ((pDPCCstruct.CurrenciesIDs == "0"))
            {
                SQLResult = SQLResult + "SUM(E.Equivalent) AS Amount,";
            }
            else
            {
                SQLResult = SQLResult + "SUM(E.Amount) AS Amount,";
            }
            // Entries are right-joined to transactions and accounts so that every entry row is
            // kept. The item comes from the account, and the [A].[OA_ItemsID]>0 condition removes
            // entries whose account has no item.
            SQLResult = SQLResult + "[A].[OA_ItemsID] AS [OA_ItemsID] FROM [OA_Accounts] AS [A] RIGHT JOIN ([OA_Transactions] AS [T] RIGHT JOIN [OA_Entries] AS [E] ON [T].[OA_TransactionsID] = [E].[OA_TransactionsID]) ON [A].[OA_AccountsID] = [E].[OA_AccountsID]";
            // The Compact edition gets no item filter here, so balances of all items are read and
            // FillBalancesByID skips the unmatched ones.
            if ((ActiveDatabase.isDBCompactEdition))
            {
                SQLResult = SQLResult + " WHERE ";
            }
            else if ((Filter == ""))
            {
                SQLResult = SQLResult + " WHERE ";
            }
            else
            {
                // Every branch ends with WHERE or AND, because the conditions from
                // ConstructEntriesWHERE start without a connector.
                SQLResult = SQLResult + " WHERE [A].[OA_ItemsID] IN (SELECT [OA_ItemsID] FROM [ViewOA_Items] " + MyDORVOTRO_Tools.GlueWHERE(Filter) + ") AND ";
            }
            SQLResult = SQLResult + ConstructEntriesWHERE(pDPCCstruct);
            // The ORDER BY that follows is required by the forward merge in FillBalancesByID.
            SQLResult = SQLResult + " GROUP BY [A].[OA_ItemsID]";
            SQLResult = SQLResult + " ORDER BY [A].[OA_ItemsID]";
            return SQLResult;
        }


        /// <summary>
        /// construct "where" for entries query
        /// </summary>
        /// <param name="pDPCCstruct"></param>
        /// <returns>Returns a string</returns>
        string ConstructEntriesWHERE(DPCCstruct pDPCCstruct)
        {
            // The text starts with a bare condition because ConstrucesEntriesSELECTForBalances
            // supplies the WHERE or AND. Only transactions with Delay 0 on accounts linked to an
            // item count. The date bound is strictly before midnight after pDPCCstruct.Date, so
            // entries at any time on that day are included.
            string SQLResult = "";

            // delay
            SQLResult = SQLResult + " [T].[Delay]=0 AND [A].[OA_ItemsID]>0";

            // to date
            SQLResult = SQLResult + " AND [T].[TransactionDate]<" + MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.Date.Date.AddDays(1.0), ActiveDatabase.isDBCompactEdition);

            // CurrencyEquivalent
            // currency not equal to "all" or "managerial currency"
            if ((MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "") & pDPCCstruct.CurrenciesIDs != "0" & pDPCCstruct.CurrenciesIDs != "-1")
            {
                // SQLIDList rebuilds the currency, cost centre and cost unit lists before they go
                // into IN lists. An empty list adds no condition, and the currency list is also
                // ignored when it is "0" or "-1".
                SQLResult = SQLResult + " AND [E].[OA_CurrenciesID] IN (" + SQLIDList(MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs)) + ")";

            }

            // cost centres
            // not empty
            if ((MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != ""))
            {
                SQLResult = SQLResult + " AND [E].[OA_CostCentreID] IN (" + SQLIDList(MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostCentreIDs)) + ")";

            }

            // cost unit
            // not empty
            if ((MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostUnitIDs) != ""))
            {
                SQLResult = SQLResult + " AND [E].[OA_CostUnitID] IN (" + SQLIDList(MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostUnitIDs)) + ")";

            }

            return SQLResult;
        }

        /// <summary>
        /// rebuilds a comma separated list of integer IDs for an IN clause
        /// </summary>
        /// <param name="IDs"></param>
        /// <returns>Returns a string</returns>
        private static string SQLIDList(string IDs)
        {
            string Result = "";
            // Null is treated as empty. Each comma-separated part is trimmed and kept only if it
            // parses as an integer in the invariant culture, so " 3, x,5" becomes "3,5".
            foreach (string Part in (IDs ?? "").Split(','))
            {
                int Value;
                if (int.TryParse(Part.Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out Value))
                {
                    Result = Result + ((Result == "") ? "" : ",") + Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            // With no valid part the list becomes NULL, and IN (NULL) matches no row, so a list of
            // only invalid entries filters everything out instead of nothing.
            return (Result == "") ? "NULL" : Result;
        }

        /// <summary>
        /// refresh one DataTable record
        /// </summary>
        /// <param name="ActiveDatabase"></param>
        /// <param name="ListDataTable"></param>
        /// <param name="ViewName"></param>
        /// <param name="ID_FieldName"></param>
        /// <param name="ID_Values"></param>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            // refresh results
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        // ******************************************************************************
        // METHODS
        // ******************************************************************************

        /// <summary>
        /// Reads the sale price of an item for the given sale price type
        /// </summary>
        /// <param name="pActiveDataBase"></param>
        /// <param name="pOA_ItemsID"></param>
        /// <param name="pDescription"></param>
        /// <returns>If operation success returns True else returns false</returns>
        public bool Get(DataBase pActiveDataBase, int pOA_ItemsID, string pDescription)
        {
            // set active database
            ActiveDatabase = pActiveDataBase;

            // read permissions
            if ((ActiveDatabase.IsTableReadable("OA_SalePrices", ViewName) == false))
            {
                // An unreadable table returns false without logging and before any field is reset,
                // so the values of an earlier Get remain.
                return false;
            }

            // The two-slot structure is created once and reused, and Update later reads through it
            // again.
            if ((MySaveDataToDatabase == null))
            {
                MySaveDataToDatabase = new global::GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[2];
                WorkingDataTable = new DataTable[2];
            }

            // initialize all variables
            _ID = 0;
            // OA_ItemsID and Description are kept for Update, which repeats the description test
            // and writes to this item.
            this.OA_ItemsID = pOA_ItemsID;
            Description = pDescription;
            // Both spellings select the item's own SalePrice column; Update repeats the same test
            // to choose the matching write path.
            if ((Description == "Sale price" | Description == "SalePrice"))
            {
                return GetFromItamsTable(pActiveDataBase, pOA_ItemsID);
            }
            else
            {
                return GetFromSalePricesTable(pActiveDataBase, pOA_ItemsID, pDescription);
            }
        }

        /// <summary>
        /// Get sale price from [OA_Items] table
        /// </summary>
        /// <param name="pActiveDataBase"></param>
        /// <param name="pOA_ItemsID"></param>
        /// <returns>If operation success returns True else returns false</returns>
        private bool GetFromItamsTable(DataBase pActiveDataBase, int pOA_ItemsID)
        {
            // initialize structure
            MyDORVOTRO_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);

            // The fields are cleared before the read, so a failed read leaves no stale price or
            // currency.
            OA_SalePriceTypesID = 0;
            SalePrice = 0;
            _OA_CurrenciesID = 0;
            _Currency = "";
            MySaveDataToDatabase[0].TableName = "OA_Items";
            // The RIGHT JOIN keeps the item row even when it has no currency; Currency then reads
            // as empty.
            MySaveDataToDatabase[0].SQL_SELECT_String = "SELECT [OA_Items].[SalePrice],[OA_Items].[OA_CurrenciesID],[OA_Currencies].[Currency] FROM [OA_Currencies] RIGHT JOIN [OA_Items] ON [OA_Currencies].[OA_CurrenciesID]=[OA_Items].[OA_CurrenciesID]";
            MySaveDataToDatabase[0].ID_FieldName = "OA_ItemsID";
            MySaveDataToDatabase[0].WHERE_String = "WHERE [OA_ItemsID]=" + OA_ItemsID;
            MySaveDataToDatabase[0].ViewForPermission = "ViewOA_Items";
            MySaveDataToDatabase[0].TableIsNotForUpdate = true;
            if ((MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            OA_SalePriceTypesID = 0;
            SalePrice = 0;
            _OA_CurrenciesID = 0;
            _Currency = "";
            // set action to insert
            if ((WorkingDataTable[0].Rows.Count == 0))
            {
                // With no item row the action is Insert, which UpdateItemTable treats as nothing
                // to write.
                UpdateAction = ActionTypeENUM.ActionType_Insert;
            }
            // set action to update
            if ((WorkingDataTable[0].Rows.Count != 0))
            {
                // For the item's own price the record key is the item ID, and no sale price type
                // applies.
                _ID = pOA_ItemsID;
                OA_SalePriceTypesID = 0;
                SalePrice = MyDORVOTRO_Tools.GetDoubleValue(WorkingDataTable[0].Rows[0]["SalePrice"].ToString(), 8);
                _OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[0].Rows[0]["OA_CurrenciesID"].ToString());
                _Currency = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[0].Rows[0]["Currency"].ToString());
                UpdateAction = ActionTypeENUM.ActionType_Update;
            }
            return true;
        }

        /// <summary>
        /// Get sale price from OA_SalePrices table
        /// </summary>
        /// <param name="pActiveDataBase"></param>
        /// <param name="pOA_ItemsID"></param>
        /// <param name="pDescription"></param>
        /// <returns>If operation success returns True else returns false</returns>
        private bool GetFromSalePricesTable(DataBase pActiveDataBase, int pOA_ItemsID, string pDescription)
        {
            // initialize structure
            MyDORVOTRO_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);

            // get[OA_SalePrices]
            MySaveDataToDatabase[0].TableName = "ViewOA_SalePrices";
            MySaveDataToDatabase[0].ID_FieldName = "OA_SalePricesID";
            // Slot 0 finds the existing price row by item and type description, with single quotes
            // in the description doubled.
            MySaveDataToDatabase[0].WHERE_String = "WHERE [ViewOA_SalePrices].[OA_ItemsID]=" + OA_ItemsID + " AND ";
            MySaveDataToDatabase[0].WHERE_String = MySaveDataToDatabase[0].WHERE_String + "[ViewOA_SalePrices].[Description] =N'" + pDescription.Replace("'", "''") + "'";
            MySaveDataToDatabase[0].ViewForPermission = "ViewOA_SalePrices";
            MySaveDataToDatabase[0].TableIsNotForUpdate = true;

            // get OA_SalePriceTypesID
            MySaveDataToDatabase[1].TableName = "OA_SalePriceTypes";
            // Slot 1 resolves the type ID by description so that a new row can be inserted with
            // it.
            MySaveDataToDatabase[1].SQL_SELECT_String = "SELECT [OA_SalePriceTypesID] FROM [OA_SalePriceTypes]";
            MySaveDataToDatabase[1].WHERE_String = "WHERE [Description] =N'" + pDescription.Replace("'", "''") + "'";
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            // read data from database
            if ((MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            OA_SalePriceTypesID = 0;
            SalePrice = 0;
            _OA_CurrenciesID = 0;
            _Currency = "";
            // set action to insert
            if ((WorkingDataTable[0].Rows.Count == 0))
            {
                // With no price row, _ID stays 0 from Get, and the type ID comes from slot 1, or
                // is 0 when no type has that description.
                UpdateAction = ActionTypeENUM.ActionType_Insert;

                // get OA_SalePriceTypesID
                if ((WorkingDataTable[1].Rows.Count != 0))
                {
                    OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[1].Rows[0][0].ToString());
                }
            }
            // set action to update
            if ((WorkingDataTable[0].Rows.Count != 0))
            {
                // An existing row supplies its own ID, type, price and currency, so Update
                // rewrites exactly that row.
                _ID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[0].Rows[0]["OA_SalePricesID"].ToString());
                OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[0].Rows[0]["OA_SalePriceTypesID"].ToString());
                SalePrice = MyDORVOTRO_Tools.GetDoubleValue(WorkingDataTable[0].Rows[0]["Sale price"].ToString(), 8);
                _OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[0].Rows[0]["OA_CurrenciesID"].ToString());
                _Currency = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[0].Rows[0]["Currency"].ToString());
                UpdateAction = ActionTypeENUM.ActionType_Update;
            }
            return true;
        }

        /// <summary>
        /// Update action in [SalePrices] instance
        /// </summary>
        /// <returns>If operation success returns True else returns false</returns>
        public bool Update()
        {
            // check managerial accounting license
            if ((ActiveDatabase.LicenseManagerialAccounting == 0))
            {
                // Without the managerial accounting license nothing is read or written, and error
                // 51214 is logged.
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                return false;
            }

            // get old data
            if ((MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false))
            {
                // The query prepared by the last Get runs again, and a failed read stops the
                // update before any write. The loaded SalePrice and currency fields are not
                // refreshed from this read.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            // update values
            if ((Description == "Sale price" | Description == "SalePrice"))
            {
                // The item's own price goes to OA_Items; every other description goes to
                // OA_SalePrices.
                return UpdateItemTable();
            }
            else
            {
                return UpdatePricesTable();
            }
        }

        /// <summary>
        /// Update to [Items] table
        /// </summary>
        /// <returns>If operation success returns True else returns false</returns>
        private bool UpdateItemTable()
        {
            // Update state
            if ((UpdateAction == ActionTypeENUM.ActionType_Insert))
            {
                // Insert means Get found no item row, so there is nothing to update and success is
                // reported.
                return true;
            }
            if ((ActiveDatabase.IsActionEnable(ActionTypeENUM.ActionType_Update, ViewName, TableName, DataTable_) == false))
            {
                return false;
            }
            // A currency ID of zero leaves the stored currency untouched instead of clearing it.
            // The price is written as it was set, with no clamping of negative values.
            MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Items] Set SalePrice = " + MyDORVOTRO_Tools.SQLNumber(SalePrice.ToString()) + ((_OA_CurrenciesID == 0) ? "" : ",OA_CurrenciesID = " + _OA_CurrenciesID) + " WHERE [OA_ItemsID]=" + _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, true, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, "BO_SalePrices", "OA_Items", OA_ItemsID);
            if ((MyDORVOTRO_Tools.ErrorNumber != 0))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not update sale price!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Update to [OA_SalePrices] table
        /// </summary>
        /// <returns>If operation success returns True else returns false</returns>
        private bool UpdatePricesTable()
        {
            // Negative prices are stored as zero.
            if ((SalePrice < 0))
            {
                SalePrice = 0;
            }

            // Delete
            if ((SalePrice == 0 && _OA_CurrenciesID == 0))
            {
                // check permission
                if ((ActiveDatabase.IsActionEnable(ActionTypeENUM.ActionType_Delete, "ViewOA_SalePrices", "OA_SalePrices", DataTable_) == false))
                {
                    return false;
                }
                // A zero price with no currency deletes the price row by its ID after a delete
                // permission check, and no INSERT or UPDATE follows.
                MyDORVOTRO_Tools.RunSQLCommand("DELETE [OA_SalePrices] WHERE [OA_SalePricesID]=" + _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, true, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, "BO_SalePrices", "OA_SalePrices", OA_SalePriceTypesID);
                return true;
            }

            // Update or Insert state
            if ((ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_SalePrices", "OA_SalePrices", DataTable_) == false))
            {
                return false;
            }

            if ((UpdateAction == ActionTypeENUM.ActionType_Insert))
            {
                // Inserts use the item ID and type ID from Get, and a zero currency is stored as
                // NULL.
                MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalePrices] (OA_ItemsID,OA_SalePriceTypesID,SalePrice,OA_CurrenciesID) VALUES(" + OA_ItemsID + "," + OA_SalePriceTypesID + "," + MyDORVOTRO_Tools.SQLNumber(SalePrice.ToString()) + "," + ((_OA_CurrenciesID == 0) ? "NULL" : _OA_CurrenciesID.ToString()) + ")", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, true, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, "BO_SalePrices", "OA_SalePrices", OA_SalePriceTypesID);
            }
            else if ((UpdateAction == ActionTypeENUM.ActionType_Update))
            {
                // Updates overwrite both the price and the currency, so a cleared currency becomes
                // NULL here, unlike in UpdateItemTable.
                MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_SalePrices] Set SalePrice = " + MyDORVOTRO_Tools.SQLNumber(SalePrice.ToString()) + ",OA_CurrenciesID = " + ((_OA_CurrenciesID == 0) ? "NULL" : _OA_CurrenciesID.ToString()) + " WHERE [OA_SalePricesID]=" + _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, true, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, "BO_SalePrices", "OA_SalePrices", OA_SalePriceTypesID);
            }
            // The helper's error state is read right after the command, so any call in between
            // would replace it.
            if ((MyDORVOTRO_Tools.ErrorNumber != 0))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not update sale price!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }
    }
}
