/*
 * Loads, edits, saves, deletes and posts manufacturing executions, each an OA_Transactions row
 * with material lines in OA_ManagerialEntries. GetProperties, reached through AddNew, Get,
 * GetByID, Duplicate or Delete, fills the header fields and an editable BOM view whose event
 * handlers keep each line's derived columns consistent. Update copies the header into the
 * transaction row, mirrors the view into the entries table and saves both in one database
 * transaction. CreateTransaction turns every execution of an order into accounting entries through
 * the shared Transaction object and spreads cost-driver pools over products. Each entry point
 * first stores its DataBase in ActiveDatabase, which setters and handlers rely on.
 */
using GalmeBex;
using System;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using System.Reflection;
using System.Linq;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM callers through ComVisible. An instance holds one execution at a time: every
    /// load reassigns the spec arrays, working tables and header fields, so a caller edits through
    /// the properties and the BOM view and calls Update before loading another record on the same
    /// instance.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class ManufacturingExecution : IDisposable
    {
        /// <summary>
        /// Connection, transaction and error sink for every call. Each public entry point assigns
        /// it, and every property setter reads it through ExecutionAlreadyDone, so one of those
        /// entry points must run before any setter is used.
        /// </summary>
        DataBase ActiveDatabase;
        /// <summary>
        /// Helper for all reads and writes; it keeps the number, text and command of its last
        /// error, which the error logging calls read back.
        /// </summary>
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();

        /// <summary>
        /// Matched against OA_TransactionTypes.GUID to find the transaction type written into every
        /// saved execution; ScrapTedection filters on the same value.
        /// </summary>
        private string GUID = "B5D522B1-79EE-432C-BAB3-FA42A677128E";

        #region 1.1 Data memmbers

        /// <summary>
        /// The OA_Transactions row being edited, taken from the first read table; SetProperties
        /// writes the header into its first row and Update saves it.
        /// </summary>
        DataTable DataTable_ = new DataTable();
        /// <summary>
        /// Editable material lines handed to the caller. GetProperties attaches the column-change,
        /// new-row and row-deleted handlers to it, and Fill_ManufacturingExecutionBOMDataTable
        /// copies it into ManufacturingExecutionBOMDataTable before saving.
        /// </summary>
        public DataTable ManufacturingExecutionBOMView = new DataTable();

        /// <summary>
        /// Insert, Update or Delete; decides which columns SetProperties writes and which action
        /// the permission check and save receive.
        /// </summary>
        public ActionTypeENUM UpdateAction;
        /// <summary>
        /// Used only to create and save a new execution order when an insert or Duplicate has no
        /// usable order.
        /// </summary>
        private ManufacturingExecutionOrder myManufacturingExecutionOrder = new ManufacturingExecutionOrder();
        /// <summary>
        /// Shared by Delete and all posting methods; each Get on it replaces the previously loaded
        /// transaction, so its entries table is valid only until the next Get.
        /// </summary>
        public Transaction BOTransaction = new Transaction();
        /// <summary>
        /// Resolves material and service accounts while entries are posted.
        /// </summary>
        public Account MyAccount = new Account();
        /// <summary>
        /// Joined read-only view of the execution, kept only after an Update read; supplies every
        /// header field including the display names.
        /// </summary>
        DataTable ManufacturingExecutionView = new DataTable();
        /// <summary>
        /// OA_ManagerialEntries rows in stored form, the table that is actually saved; rebuilt from
        /// the view on each Update.
        /// </summary>
        public DataTable ManufacturingExecutionBOMDataTable = new DataTable();
        /// <summary>
        /// Executions of the order being posted; CreateTransaction keeps it to pick the rows with a
        /// positive quantity for SetProductCost.
        /// </summary>
        DataTable ExecutDt = new DataTable();
        /// <summary>
        /// Cost-driver rows of the order being posted, with three computed columns that
        /// FillCostDrivertDt fills.
        /// </summary>
        DataTable CostDrivertDt = new DataTable();
        /// <summary>
        /// Per product: output in register units, direct cost, cost from drivers, total and unit
        /// cost, built up while posting.
        /// </summary>
        DataTable ProductCostDt = new DataTable();
        /// <summary>
        /// Per material charged through a cost driver: the accumulated cost pool and the sum of
        /// coefficients the pool is split by.
        /// </summary>
        DataTable MaterialCostDt = new DataTable();
        /// <summary>
        /// Item record used to fill line details and compute unit rates; shared, so each Get or
        /// GetByID replaces the previously loaded item.
        /// </summary>
        private Item MyItem = new Item();
        /// <summary>
        /// Parameters view; on insert its first row supplies the default cost centre, so it needs
        /// at least one row.
        /// </summary>
        public DataTable ParametersView = new DataTable();

        /// <summary>
        /// Read and save specifications for GetProperties and Update; element i describes
        /// WorkingDataTable[i], so both arrays have the same length and order.
        /// </summary>
        DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        DataTable[] WorkingDataTable;

        /// <summary>
        /// Column list of the editable transaction row; GetProperties adds the WHERE on the id.
        /// </summary>
        private string SQLSelectForUpdate = "SELECT [OA_TransactionsID],[OA_TransactionTypesID],[TransactionDate],[IsStartBalance],[Comment],[OA_CostCentreID],[OA_ItemsID],[OA_StockUnitsID],[OA_ManufacturingExecutionOrderID],[OA_ManufacturingPlanningOrderID],[Quantity],[HasEntries],[DocumentalConfirm],[Delay],[OA_UsersID],[OA_DepartmentsID],[CreateDate],[LastUpdateDate],[OA_StatusID] FROM [OA_Transactions]";

        #region 1.1 Data memmbers for get methods

        private ItemTypeENUM _ItemType;
        private int _ID;
        private int _OA_ItemsID;
        /// <summary>
        /// Unit held before the last change made through OA_StockUnitsID or Unit;
        /// RecalculateMaterialQuantityForOneProduct converts line quantities from this unit to the
        /// new one.
        /// </summary>
        private int _PrevOA_StockUnitsID;
        private int _OA_StockUnitsID;
        private int _OA_CostCentreID;
        private int _OA_ManufacturingExecutionOrderID;
        private DateTime _OrderDate;
        private int _OrderNumber;
        private int _OA_DebitorCreditorID;
        private string _OrdererCode;
        private string _Orderer;
        private int _OA_ManufacturingPlanningOrderID;
        private string _Unit;
        private string _Code;
        private string _Name;
        private string _CostCentreName;
        private DateTime _ExecutionOrderDate;
        private int _ExecutionOrderDocumentNumber;
        private int _WorkInProcessOA_AccountsID;
        private string _WorkInProcessAccount;
        private int _OA_StatusID;
        private string _Status;

        /// <summary>
        /// Filled by GetTransactionTypeForManufacturingExecution at the start of every
        /// SetProperties and written into the row.
        /// </summary>
        public int OA_TransactionTypesID;
        /// <summary>
        /// Reset to the current time by ClearPublicVariables, then overwritten from the view when
        /// an existing record with a date is read.
        /// </summary>
        public DateTime Date;
        private double Quantity_;
        private string Comment_;
        private bool HasEntries_;

        public int ID
        {
            get { return _ID; }
        }

        public string Code
        {
            get { return _Code; }
        }

        public string Name
        {
            get { return _Name; }
        }

        public int OA_StatusID
        {
            get
            {
                return _OA_StatusID;
            }
            set
            {
                // An executed record keeps its status: ExecutionAlreadyDone has already logged
                // why, and both fields stay as they were.
                if (ExecutionAlreadyDone()) return;
                DataTable ReaderTable = new DataTable();
                // Resolves the id to its display name; only a matching row makes the new id stick.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_Status] WHERE [OA_StatusID]=" + value.ToString(), ReaderTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (ReaderTable.Rows.Count > 0)
                {
                    _OA_StatusID = value;
                    _Status = ReaderTable.Rows[0]["Name"].ToString();
                }
                else
                {
                    // Unknown id clears both fields; 0 counts as a deliberate clear and logs
                    // nothing, any other value logs error 51190.
                    _OA_StatusID = 0;
                    _Status = "";
                    if (value != 0) ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " [OA_StatusID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                }
                ReaderTable = null;
            }
        }

        public string Status
        {
            get { return _Status; }
            set
            {
                if (ExecutionAlreadyDone()) return;
                DataTable ReaderTable = new DataTable();
                // Reverse lookup by name; single quotes are doubled so the value stays inside the
                // N'...' literal.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_StatusID] FROM [OA_Status] WHERE [Name]=N'" + value.Replace("'", "''") + "'", ReaderTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (ReaderTable.Rows.Count > 0)
                {
                    _OA_StatusID = MyDORVOTRO_Tools.GetIntValue(ReaderTable.Rows[0]["OA_StatusID"].ToString());
                    _Status = value;
                }
                else
                {
                    OA_StatusID = 0;
                    // Not found clears the status; an empty name counts as a deliberate clear and
                    // logs nothing.
                    _Status = "";
                    if (value != "") ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Status</T>=[" + value + "]", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                }
                ReaderTable = null;
            }
        }

        public int OA_ItemsID
        {
            get { return _OA_ItemsID; }
            set
            {

                // Item, code, name and default unit are cleared first, so an unknown id leaves the
                // record with no item rather than the previous one.
                if (ExecutionAlreadyDone()) return;
                _OA_ItemsID = 0;
                _Code = "";
                _Name = "";
                _OA_StockUnitsID = 0;
                _Unit = "";
                DataTable ReaderTable = new DataTable();
                // The RIGHT JOIN keeps the item row even when no stock unit matches, in which case
                // Unit reads as empty.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_Items].[Code],[OA_Items].[Name],[OA_Items].[OA_StockUnitsID],[OA_StockUnits].[Unit] FROM [OA_StockUnits] RIGHT JOIN [OA_Items] ON [OA_StockUnits].[OA_StockUnitsID]=[OA_Items].[OA_StockUnitsID] WHERE [OA_ItemsID]=" + value, ReaderTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (ReaderTable.Rows.Count > 0)
                {
                    _OA_ItemsID = value;
                    _Code = ReaderTable.Rows[0]["Code"].ToString();
                    _Name = ReaderTable.Rows[0]["Name"].ToString();
                    _OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(ReaderTable.Rows[0]["OA_StockUnitsID"].ToString());
                    _Unit = ReaderTable.Rows[0]["Unit"].ToString();
                }
                ReaderTable = null;
            }
        }

        public int OA_StockUnitsID
        {
            get { return _OA_StockUnitsID; }
            set
            {
                if (ExecutionAlreadyDone()) return;
                // The outgoing unit is kept before it is overwritten, because the rescaling below
                // converts from it to the new one.
                _PrevOA_StockUnitsID = _OA_StockUnitsID;
                _OA_StockUnitsID = value;
                _Unit = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits", "[OA_StockUnitsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // Rescales every BOM line's per-product quantity so the lines follow the product
                // into the new unit; each write passes through OnColumnChanging.
                RecalculateMaterialQuantityForOneProduct();
            }
        }

        public string Unit
        {
            set
            {
                if (ExecutionAlreadyDone()) return;
                _PrevOA_StockUnitsID = _OA_StockUnitsID;
                _Unit = value;
                // Name to id; an id of 0 means the name was not found, and then the name is
                // cleared too. The rescaling below still runs with the resulting id.
                _OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "[Unit]=N'" + value.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (_OA_StockUnitsID == 0) _Unit = "";
                RecalculateMaterialQuantityForOneProduct();
            }
            get { return _Unit; }
        }

        public int OA_CostCentreID
        {
            get { return _OA_CostCentreID; }
            set
            {
                if (ExecutionAlreadyDone()) return;
                _OA_CostCentreID = value;
                // Only the display name is looked up; the id is kept even when no cost centre
                // matches it.
                _CostCentreName = MyDORVOTRO_Tools.GetValue("Name", "OA_CostCentre", "[OA_CostCentreID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }

        public string CostCentreName
        {
            set
            {
                if (ExecutionAlreadyDone()) return;
                _CostCentreName = value;
                // Name to id; a name that is not found leaves id 0 and an empty name.
                _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_CostCentreID", "OA_CostCentre", "[Name]=N'" + value.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (_OA_CostCentreID == 0) _CostCentreName = "";
            }
            get { return _CostCentreName; }
        }

        public int OA_ManufacturingExecutionOrderID
        {
            get { return _OA_ManufacturingExecutionOrderID; }
            set
            {
                if (ExecutionAlreadyDone()) return;
                // Order fields are cleared first so an unknown id leaves no order linked; the
                // work-in-process account comes from the order row.
                _OA_ManufacturingExecutionOrderID = 0;
                _ExecutionOrderDate = DateTime.MinValue;
                _ExecutionOrderDocumentNumber = 0;
                _WorkInProcessOA_AccountsID = 0;
                _WorkInProcessAccount = "";
                DataTable ReaderTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [M].[Date],[M].[NumericDocumentNumber],[M].[OA_AccountsID],[A].[Account]  FROM [OA_Accounts] AS [A] RIGHT JOIN [OA_ManufacturingExecutionOrder] AS [M] ON [A].[OA_AccountsID]=[M].[OA_AccountsID] WHERE [M].[OA_ManufacturingExecutionOrderID]=" + value, ReaderTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (ReaderTable.Rows.Count > 0)
                {
                    _OA_ManufacturingExecutionOrderID = value;
                    _WorkInProcessOA_AccountsID = MyDORVOTRO_Tools.GetIntValue(ReaderTable.Rows[0]["OA_AccountsID"].ToString());
                    _WorkInProcessAccount = MyDORVOTRO_Tools.GetStringValue(ReaderTable.Rows[0]["Account"].ToString());
                    // The date is cast directly, so the order row needs a non-null Date.
                    _ExecutionOrderDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)ReaderTable.Rows[0]["Date"], true);
                    _ExecutionOrderDocumentNumber = MyDORVOTRO_Tools.GetIntValue(ReaderTable.Rows[0]["NumericDocumentNumber"].ToString());
                }
                ReaderTable = null;
            }
        }

        public int ExecutionOrderDocumentNumber
        {
            get { return _ExecutionOrderDocumentNumber; }

            set
            {
                if (ExecutionAlreadyDone()) return;
                // Same lookup as OA_ManufacturingExecutionOrderID but keyed by the order's
                // document number; if several orders share a number, the first row returned is
                // used.
                _OA_ManufacturingExecutionOrderID = 0;
                _ExecutionOrderDate = DateTime.MinValue;
                _ExecutionOrderDocumentNumber = 0;
                _WorkInProcessOA_AccountsID = 0;
                _WorkInProcessAccount = "";
                DataTable ReaderTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [M].[Date],[M].[OA_ManufacturingExecutionOrderID],[M].[OA_AccountsID],[A].[Account]  FROM [OA_Accounts] AS [A] RIGHT JOIN [OA_ManufacturingExecutionOrder] AS [M] ON [A].[OA_AccountsID]=[M].[OA_AccountsID] WHERE [M].[NumericDocumentNumber]=" + value, ReaderTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (ReaderTable.Rows.Count > 0)
                {
                    _OA_ManufacturingExecutionOrderID = MyDORVOTRO_Tools.GetIntValue(ReaderTable.Rows[0]["OA_ManufacturingExecutionOrderID"].ToString());
                    _WorkInProcessOA_AccountsID = MyDORVOTRO_Tools.GetIntValue(ReaderTable.Rows[0]["OA_AccountsID"].ToString());
                    _WorkInProcessAccount = MyDORVOTRO_Tools.GetStringValue(ReaderTable.Rows[0]["Account"].ToString());
                    _ExecutionOrderDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)ReaderTable.Rows[0]["Date"], true);
                    _ExecutionOrderDocumentNumber = value;
                }
                ReaderTable = null;
            }
        }

        public int OA_ManufacturingPlanningOrderID
        {
            get { return _OA_ManufacturingPlanningOrderID; }
            set
            {
                if (ExecutionAlreadyDone()) return;
                // Planning order and orderer are cleared first; the RIGHT JOIN keeps an order with
                // no matching debitor/creditor, leaving the orderer fields empty.
                _OA_ManufacturingPlanningOrderID = 0;
                _OrderDate = DateTime.MinValue;
                _OrderNumber = 0;
                _OA_DebitorCreditorID = 0;
                _OrdererCode = "";
                _Orderer = "";
                DataTable ReaderTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_ManufacturingPlanningOrder].[Date],[OA_ManufacturingPlanningOrder].[NumericDocumentNumber],[OA_DebitorCreditor].[OA_DebitorCreditorID],[OA_DebitorCreditor].[Code],[OA_DebitorCreditor].[Name] FROM [OA_DebitorCreditor] RIGHT JOIN [OA_ManufacturingPlanningOrder] ON [OA_DebitorCreditor].[OA_DebitorCreditorID]=[OA_ManufacturingPlanningOrder].[OA_DebitorCreditorID] WHERE [OA_ManufacturingPlanningOrderID]=" + value, ReaderTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (ReaderTable.Rows.Count > 0)
                {
                    _OA_ManufacturingPlanningOrderID = value;
                    _OrderDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)ReaderTable.Rows[0]["Date"], true);
                    _OrderNumber = MyDORVOTRO_Tools.GetIntValue(ReaderTable.Rows[0]["NumericDocumentNumber"].ToString());
                    _OA_DebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(ReaderTable.Rows[0]["OA_DebitorCreditorID"].ToString());
                    _OrdererCode = MyDORVOTRO_Tools.GetStringValue(ReaderTable.Rows[0]["Code"].ToString());
                    _Orderer = MyDORVOTRO_Tools.GetStringValue(ReaderTable.Rows[0]["Name"].ToString());
                }
                ReaderTable = null;
            }
        }

        public int PlanningOrderDocumentNumber
        {
            get { return _OrderNumber; }
            set
            {
                if (ExecutionAlreadyDone()) return;
                // Lookup by the planning order's document number instead of its id; the first row
                // returned is used when numbers repeat.
                _OA_ManufacturingPlanningOrderID = 0;
                _OrderDate = DateTime.MinValue;
                _OrderNumber = 0;
                _OA_DebitorCreditorID = 0;
                _OrdererCode = "";
                _Orderer = "";
                DataTable ReaderTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_ManufacturingPlanningOrder].[Date],[OA_ManufacturingPlanningOrder].[OA_ManufacturingPlanningOrderID],[OA_DebitorCreditor].[OA_DebitorCreditorID],[OA_DebitorCreditor].[Code],[OA_DebitorCreditor].[Name] FROM [OA_DebitorCreditor] RIGHT JOIN [OA_ManufacturingPlanningOrder] ON [OA_DebitorCreditor].[OA_DebitorCreditorID]=[OA_ManufacturingPlanningOrder].[OA_DebitorCreditorID] WHERE [NumericDocumentNumber]=" + value, ReaderTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (ReaderTable.Rows.Count > 0)
                {
                    _OA_ManufacturingPlanningOrderID = MyDORVOTRO_Tools.GetIntValue(ReaderTable.Rows[0]["OA_ManufacturingPlanningOrderID"].ToString());
                    _OrderDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)ReaderTable.Rows[0]["Date"], true);
                    _OrderNumber = value;
                    _OA_DebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(ReaderTable.Rows[0]["OA_DebitorCreditorID"].ToString());
                    _OrdererCode = MyDORVOTRO_Tools.GetStringValue(ReaderTable.Rows[0]["Code"].ToString());
                    _Orderer = MyDORVOTRO_Tools.GetStringValue(ReaderTable.Rows[0]["Name"].ToString());
                }
                ReaderTable = null;
            }
        }

        public DateTime ExecutionOrderDate
        {
            get { return _ExecutionOrderDate; }
        }

        public double ProducedQuantity
        {
            set
            {
                if (ExecutionAlreadyDone()) return;
                // A negative quantity logs error 51185 and leaves the old value.
                if (value < 0)
                {
                    ActiveDatabase.ErrorAdd(51185, "", ComposeError(_ID), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                    return;
                }
                // Only a changed value recalculates the BOM lines.
                var isSame = false;
                if (Quantity_ == value)
                {
                    isSame = true;
                }
                Quantity_ = value;
                if (!isSame)
                {
                    // Each line's used quantity is rederived from its per-product quantity and the
                    // new total, e.g. 0.5 per product at 20 produced gives 10.
                    RecalculateMaterialUsedQuantity();
                }
            }
            get { return Quantity_; }
        }

        public string Comment
        {
            set
            {
                if (ExecutionAlreadyDone()) return;
                Comment_ = value;
            }
            get { return Comment_; }
        }

        public bool HasEntries
        {
            get { return HasEntries_; }
        }

        public int WorkInProcessOA_AccountsID
        {
            get { return _WorkInProcessOA_AccountsID; }
        }

        public string WorkInProcess_Account
        {
            get { return _WorkInProcessAccount; }
        }

        #endregion 1.1 Data memmbers for get methods

        #region 1.2 Data memmbers for GetDataTable methods

        public DataSet ListDataSet;
        DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        DataTable[] WorkingDataTableForList;
        SqlDataAdapter DBSqlDataAdapter;
        SqlCeDataAdapter DBCeSqlCeDataAdapter;

        public string ViewName = "ViewOA_ManufacturingExecution";
        public string TableName = "OA_Transactions";
        public string IDFieldName = "OA_TransactionsID";

        /// <summary>
        /// Valid only after ListFillData has built the list specifications; returns the page count
        /// that ReadDataFromDatabase stored in the first spec.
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
        /// Valid only after ListFillData; the row count stored in the first list spec by the last
        /// read.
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
        /// Wrapper that returns a fresh table holding the main list only, without the BOM part.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber);
            return ListDataTable;
        }

        /// <summary>
        /// Builds one list spec for the main view, plus one for the BOM view when
        /// GetRelatedTableInfo is set, then reads through ListRefresh. Specs and adapters stay in
        /// fields, so ListRefresh can later be called alone with a new filter or sort.
        /// </summary>
        public Boolean ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool GetRelatedTableInfo = false, int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;
            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
                WorkingDataTableForList = new DataTable[2];
            }
            else
            {
                MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
                WorkingDataTableForList = new DataTable[1];
            }
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            // ListRefresh replaces this with the permission-filtered form of the same filter.
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            if (GetRelatedTableInfo)
            {
                // The BOM spec is read-only; its WHERE and ORDER BY are set in ListRefresh because
                // they depend on the main filter.
                MySaveDataToDatabaseForList[1].TableName = "ViewOA_ManufacturingExecutionBOM";
                MySaveDataToDatabaseForList[1].ID_FieldName = "OA_ManagerialEntriesID";
                MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;
            }

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, GetRelatedTableInfo);
        }

        public Boolean ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, bool GetRelatedTableInfo = false)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            // Without read permission the list is forced empty with an always-false condition
            // instead of failing.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // Merges the caller's filter with the user's row-level permissions for the view.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }

            if (GetRelatedTableInfo)
            {
                // SQL Server Compact has no views, so the view's stored SQL text is read from
                // OA_Views and used as a derived table; the full server queries the view by name.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    //SAVE this cod for t-sql version
                    var ViewDeclaration = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                    // BOM lines are limited to executions that pass the same filter as the main
                    // list, through an IN subquery on the execution id.
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM (" + ViewDeclaration + ") AS " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                else
                {
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                // Orders BOM lines by execution id so the lines of one execution come together.
                MySaveDataToDatabaseForList[1].ORDERBY_String = MyDORVOTRO_Tools.GlueORDERBY(IDFieldName);
            }

            // The adapters are passed by ref and stay in fields between refreshes.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                // On failure the error is logged and the read repeated with an always-false
                // condition and no ORDER BY, so the caller still gets an empty table with the
                // list's columns while false is returned.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                // The fallback read can fail as well; any exception from taking its table is
                // swallowed, leaving the return value and the logged error to report the failure.
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                {
                }

                return false;
            }

            ListDataTable = WorkingDataTableForList[0];

            if (GetRelatedTableInfo)
            {
                // Only with related info are the tables also copied into ListDataSet.
                fillAdditionalFields(ref ListDataTable);
            }

            return true;
        }

        /// <summary>
        /// Gives both working tables fixed names and puts copies of them into a new ListDataSet, so
        /// later refreshes of the working tables do not change a data set the caller already holds.
        /// </summary>
        private void fillAdditionalFields(ref DataTable ListDataTable)
        {
            ListDataSet = new DataSet();

            WorkingDataTableForList[0].TableName = "ManufacturingExecution";
            WorkingDataTableForList[1].TableName = "ManufacturingExecutionBOM";

            ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy());
        }

        /// <summary>
        /// Refreshes one row of a list table from the database through
        /// SynchronizeDataTableOneRecord, matching on the class's id field.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        #endregion 1.2 Data memmbers for GetDataTable methods

        #endregion 1.1 Data memmbers

        #region 1. Execution properties
        /// <summary>
        /// Starts a new execution. Order id 0 picks the user's most recently used order, -1 creates
        /// a new order, any other value uses that order. The order id and cost centre are set
        /// before GetProperties, whose reset leaves them alone, so they survive the load; a design
        /// or planning id prefills product and BOM.
        /// </summary>
        public Boolean AddNew(DataBase pActiveDataBase, int OA_ManufacturingExecutionOrderID, int pOA_CostCentreID = 0, int OA_ManufacturingDesignID = 0, int OA_ManufacturingPlanningID = 0)
        {
            ActiveDatabase = pActiveDataBase;
            _ID = 0;
            _OA_ManufacturingExecutionOrderID = OA_ManufacturingExecutionOrderID;
            // A cost centre of 0 is left to the default from the parameters view.
            if (pOA_CostCentreID != 0) OA_CostCentreID = pOA_CostCentreID;
            return GetProperties(ActionTypeENUM.ActionType_Insert, OA_ManufacturingDesignID, OA_ManufacturingPlanningID);
        }

        /// <summary>
        /// Same as the other overload, but takes the cost centre by name; an empty name leaves it
        /// to the default.
        /// </summary>
        public Boolean AddNew(DataBase pActiveDataBase, int OA_ManufacturingExecutionOrderID, string pCostCentre, int OA_ManufacturingDesignID = 0, int OA_ManufacturingPlanningID = 0)
        {
            ActiveDatabase = pActiveDataBase;
            _ID = 0;
            _OA_ManufacturingExecutionOrderID = OA_ManufacturingExecutionOrderID;
            if (pCostCentre != "") CostCentreName = pCostCentre;
            return GetProperties(ActionTypeENUM.ActionType_Insert, OA_ManufacturingDesignID, OA_ManufacturingPlanningID);
        }

        /// <summary>
        /// Loads an existing record, then turns the loaded state into an unsaved copy: id 0, no
        /// entries, action Insert and BOM line ids cleared, so the next Update inserts a new
        /// transaction with new lines. Order id -1 also creates a fresh execution order for the
        /// copy; 0 keeps the source order.
        /// </summary>
        public Boolean Duplicate(DataBase pActiveDataBase, int pID, int OA_ManufacturingExecutionOrderID = 0)
        {
            ActiveDatabase = pActiveDataBase;
            _ID = pID;
            if (!GetProperties(ActionTypeENUM.ActionType_Update)) return false;
            if (OA_ManufacturingExecutionOrderID == -1)
            {
                if (!myManufacturingExecutionOrder.AddNew(ActiveDatabase)) return false;
                if (!myManufacturingExecutionOrder.Update()) return false;
                _OA_ManufacturingExecutionOrderID = myManufacturingExecutionOrder.ID;
            }
            _ID = 0;
            HasEntries_ = false;
            UpdateAction = ActionTypeENUM.ActionType_Insert;

            // With the ids cleared, Fill_ManufacturingExecutionBOMDataTable drops every stored
            // line and adds every view line as new.
            ClearIDs(ManufacturingExecutionBOMDataTable, "OA_ManagerialEntriesID");
            ClearIDs(ManufacturingExecutionBOMView, "OA_ManagerialEntriesID");

            return true;
        }

        /// <summary>
        /// Sets the id column of every row to DBNull, then AcceptChanges so the rows carry no
        /// pending edits.
        /// </summary>
        private void ClearIDs(DataTable RelatedDT, string IDFieldNameInRelatedDT)
        {
            foreach (DataRow ItemColRow in RelatedDT.Rows)
            {
                ItemColRow[IDFieldNameInRelatedDT] = DBNull.Value;
            }

            RelatedDT.AcceptChanges();
        }

        /// <summary>
        /// Loads an existing execution for editing; returns false when it is missing or unreadable,
        /// logging the missing-record error only if pIgnoreError is false.
        /// </summary>
        public Boolean Get(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, 0, 0, pIgnoreError);
        }

        /// <summary>
        /// Identical to Get.
        /// </summary>
        public Boolean GetByID(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, 0, 0, pIgnoreError);
        }

        /// <summary>
        /// Central loader. It resets header fields, builds one read spec per table, reads them all
        /// in one call, then fills the header either from the execution view (Update) or from
        /// defaults, the chosen execution order and an optional design or planning (Insert).
        /// Returns false when reading fails or a new order cannot be created.
        /// </summary>
        Boolean GetProperties(ActionTypeENUM pUpdateAction, int OA_ManufacturingDesignID = 0, int OA_ManufacturingPlanningID = 0, Boolean pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;
            ClearPublicVariables();

            // Stops when IsTableReadable reports no read access.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName)) return false;

            if (pUpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                // Two extra specs hold the design or planning header and its BOM when one is
                // requested.
                if (OA_ManufacturingDesignID != 0 || OA_ManufacturingPlanningID != 0)
                {
                    MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[7];
                    WorkingDataTable = new DataTable[7];
                }
                else
                {
                    MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[5];
                    WorkingDataTable = new DataTable[5];
                }
            }
            else
            {
                // Update and Delete reads always use five tables.
                MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[5];
                WorkingDataTable = new DataTable[5];
            }

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate;
            // On insert _ID is 0, so the transaction and line specs filter on id 0.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableName = "OA_ManagerialEntries";
            MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            // Permission for the stored lines is checked against the BOM view.
            MySaveDataToDatabase[1].ViewForPermission = "ViewOA_ManufacturingExecutionBOM";

            MySaveDataToDatabase[2].TableName = "ViewOA_ManufacturingExecutionBOM";
            MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID";
            // The read-only BOM view the caller edits, ordered by line id.
            MySaveDataToDatabase[2].ORDERBY_String = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[2].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[2].TableIsNotForUpdate = true;

            MySaveDataToDatabase[3].TableName = "ViewOA_ParametersBrief";
            MySaveDataToDatabase[3].ID_FieldName = "OA_ParametersID";
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;

            if (pUpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                // With no order given, spec 4 selects the order of this user's most recent
                // execution, the one with the highest transaction id; an empty result leads to a
                // new order further down.
                if (_OA_ManufacturingExecutionOrderID == 0)
                {
                    //if id execution order id is not defined, tkae last used execution order
                    MySaveDataToDatabase[4].SQL_SELECT_String = "SELECT TOP (1) [T].[OA_ManufacturingExecutionOrderID],[M].[Date],[M].[NumericDocumentNumber],[M].[OA_AccountsID],[A].[Account]  FROM [OA_Accounts] AS [A] RIGHT JOIN ([OA_ManufacturingExecutionOrder] AS [M] RIGHT JOIN [OA_Transactions] AS [T] ON [M].[OA_ManufacturingExecutionOrderID]=[T].[OA_ManufacturingExecutionOrderID]) ON  [A].[OA_AccountsID]=[M].[OA_AccountsID]  WHERE [T].[OA_ManufacturingExecutionOrderID] IS NOT NULL AND [T].[OA_ManufacturingExecutionOrderID]>0 AND [T].[OA_UsersID]=" + ActiveDatabase.OA_UsersID + " ORDER BY [T].[OA_TransactionsID] DESC";
                }
                else
                {
                    // -1 creates and saves a new order right away, before the record is read, and
                    // its id replaces -1.
                    if (_OA_ManufacturingExecutionOrderID == -1)
                    {
                        //if id execution order id is -1, a new execution order should be added
                        if (!myManufacturingExecutionOrder.AddNew(ActiveDatabase)) return false;
                        if (!myManufacturingExecutionOrder.Update()) return false;
                        _OA_ManufacturingExecutionOrderID = myManufacturingExecutionOrder.ID;
                    }
                    // Spec 4 reads that order's date, number and work-in-process account.
                    MySaveDataToDatabase[4].SQL_SELECT_String = "SELECT [M].[OA_ManufacturingExecutionOrderID],[M].[Date],[M].[NumericDocumentNumber],[M].[OA_AccountsID],[A].[Account]  FROM [OA_Accounts] AS [A] RIGHT JOIN [OA_ManufacturingExecutionOrder] AS [M] ON  [A].[OA_AccountsID]=[M].[OA_AccountsID]  WHERE [M].[OA_ManufacturingExecutionOrderID] = " + _OA_ManufacturingExecutionOrderID;
                }

                MySaveDataToDatabase[4].TableIsNotForUpdate = true;

                // A design wins when both a design and a planning id are given.
                if (OA_ManufacturingDesignID != 0)
                {
                    MySaveDataToDatabase[5].TableName = "ViewOA_ManufacturingDesign";
                    MySaveDataToDatabase[5].WHERE_String = "WHERE [OA_ManufacturingDesignID] = " + OA_ManufacturingDesignID;
                    MySaveDataToDatabase[5].TableIsNotForUpdate = true;

                    MySaveDataToDatabase[6].TableName = "ViewOA_ManufacturingDesignBOM";
                    MySaveDataToDatabase[6].WHERE_String = "WHERE [OA_ManufacturingDesignID] = " + OA_ManufacturingDesignID;
                    MySaveDataToDatabase[6].TableIsNotForUpdate = true;
                }
                else if (OA_ManufacturingPlanningID != 0)
                {
                    MySaveDataToDatabase[5].TableName = "ViewOA_ManufacturingPlanning";
                    MySaveDataToDatabase[5].WHERE_String = "WHERE [OA_ManufacturingPlanningID] = " + OA_ManufacturingPlanningID;
                    MySaveDataToDatabase[5].TableIsNotForUpdate = true;

                    MySaveDataToDatabase[6].TableName = "ViewOA_ManufacturingPlanningBOM";
                    MySaveDataToDatabase[6].WHERE_String = "WHERE [OA_ManufacturingPlanningID] = " + OA_ManufacturingPlanningID;
                    MySaveDataToDatabase[6].TableIsNotForUpdate = true;
                }
            }
            else
            {
                // For Update and Delete, spec 4 is the joined execution view with all display
                // fields.
                MySaveDataToDatabase[4].TableName = "ViewOA_ManufacturingExecution";
                MySaveDataToDatabase[4].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
                MySaveDataToDatabase[4].TableIsNotForUpdate = true;
            }

            // GetHashCode of an enum is its underlying integer, passed as the action code.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(UpdateAction.GetHashCode(), MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            // Tables are taken by position, matching the spec order above.
            DataTable_ = WorkingDataTable[0];
            ManufacturingExecutionBOMDataTable = WorkingDataTable[1];
            ManufacturingExecutionBOMView = WorkingDataTable[2];
            ParametersView = WorkingDataTable[3];
            // The execution view is kept only for Update; a Delete read leaves the header fields
            // as ClearPublicVariables set them.
            if (pUpdateAction == ActionTypeENUM.ActionType_Update)
            {
                ManufacturingExecutionView = WorkingDataTable[4];
            }

            // Handlers are attached to the freshly read view on each load; Dispose detaches them.
            ManufacturingExecutionBOMView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);
            ManufacturingExecutionBOMView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
            ManufacturingExecutionBOMView.RowDeleted += new DataRowChangeEventHandler(OnRowDeleting);

            // A non-zero id with no stored row means the record is missing.
            if ((UpdateAction != ActionTypeENUM.ActionType_Insert) && (DataTable_.Rows.Count == 0) && (_ID != 0))
            {
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                }
                return false;
            }
            // Header fields come from the joined view, which must carry every display column named
            // here.
            if ((UpdateAction == ActionTypeENUM.ActionType_Update) && (ManufacturingExecutionView.Rows.Count != 0))
            {
                _ID = MyDORVOTRO_Tools.GetIntValue(ManufacturingExecutionView.Rows[0][IDFieldName].ToString());
                _OA_ItemsID = MyDORVOTRO_Tools.GetIntValue(ManufacturingExecutionView.Rows[0]["OA_ItemsID"].ToString().Trim());
                _Code = MyDORVOTRO_Tools.GetStringValue(ManufacturingExecutionView.Rows[0]["Code"].ToString());
                _Name = MyDORVOTRO_Tools.GetStringValue(ManufacturingExecutionView.Rows[0]["Product name"].ToString());
                _OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(ManufacturingExecutionView.Rows[0]["OA_StockUnitsID"].ToString());
                _Unit = MyDORVOTRO_Tools.GetStringValue(ManufacturingExecutionView.Rows[0]["Unit"].ToString());
                _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(ManufacturingExecutionView.Rows[0]["OA_CostCentreID"].ToString().Trim());
                _CostCentreName = MyDORVOTRO_Tools.GetStringValue(ManufacturingExecutionView.Rows[0]["Cost centre name"].ToString().Trim());
                _OA_StatusID = MyDORVOTRO_Tools.GetIntValue(ManufacturingExecutionView.Rows[0]["OA_StatusID"].ToString());
                _Status = MyDORVOTRO_Tools.GetStringValue(ManufacturingExecutionView.Rows[0]["Status"].ToString());
                // Nullable dates are copied only when present, so otherwise the values set by
                // ClearPublicVariables stay.
                if (!DBNull.Value.Equals(ManufacturingExecutionView.Rows[0]["Date"])) Date = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)ManufacturingExecutionView.Rows[0]["Date"], true);
                Quantity_ = MyDORVOTRO_Tools.GetDoubleValue(ManufacturingExecutionView.Rows[0]["Produced quantity"].ToString().Trim());
                Comment_ = MyDORVOTRO_Tools.GetStringValue(ManufacturingExecutionView.Rows[0]["Comment"].ToString());

                _OA_ManufacturingExecutionOrderID = MyDORVOTRO_Tools.GetIntValue(ManufacturingExecutionView.Rows[0]["OA_ManufacturingExecutionOrderID"].ToString().Trim());
                if (!DBNull.Value.Equals(ManufacturingExecutionView.Rows[0]["Execution order date"])) _ExecutionOrderDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)ManufacturingExecutionView.Rows[0]["Execution order date"], true);
                _ExecutionOrderDocumentNumber = MyDORVOTRO_Tools.GetIntValue(ManufacturingExecutionView.Rows[0]["Execution order document number"].ToString());
                _WorkInProcessOA_AccountsID = MyDORVOTRO_Tools.GetIntValue(ManufacturingExecutionView.Rows[0]["WorkInProcessOA_AccountsID"].ToString());
                _WorkInProcessAccount = MyDORVOTRO_Tools.GetStringValue(ManufacturingExecutionView.Rows[0]["Work in process account"].ToString());
                _OA_ManufacturingPlanningOrderID = MyDORVOTRO_Tools.GetIntValue(ManufacturingExecutionView.Rows[0]["OA_ManufacturingPlanningOrderID"].ToString().Trim());
                if (!DBNull.Value.Equals(ManufacturingExecutionView.Rows[0]["Planning order date"])) _OrderDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)ManufacturingExecutionView.Rows[0]["Planning order date"], true);
                _OrderNumber = MyDORVOTRO_Tools.GetIntValue(ManufacturingExecutionView.Rows[0]["Planning order document number"].ToString());
                _OA_DebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(ManufacturingExecutionView.Rows[0]["OA_DebitorCreditorID"].ToString());
                _OrdererCode = MyDORVOTRO_Tools.GetStringValue(ManufacturingExecutionView.Rows[0]["Orderer code"].ToString());
                _Orderer = MyDORVOTRO_Tools.GetStringValue(ManufacturingExecutionView.Rows[0]["Orderer"].ToString());
                HasEntries_ = MyDORVOTRO_Tools.GetBooleanValue(ManufacturingExecutionView.Rows[0]["Has entries"].ToString());
            }
            // Insert: fill what the caller did not set.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                // A cost centre set by AddNew wins; otherwise the first parameters row supplies
                // it.
                if (_OA_CostCentreID == 0)
                {
                    _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(ParametersView.Rows[0]["OA_CostCentreID"].ToString());
                    _CostCentreName = MyDORVOTRO_Tools.GetStringValue(ParametersView.Rows[0]["Cost centre name"].ToString().Trim());
                }

                // Spec 4 found an order: the last used one, the requested id, or the order just
                // created for -1.
                if (WorkingDataTable[4].Rows.Count > 0)
                {
                    //if we have last used execution order
                    _OA_ManufacturingExecutionOrderID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[4].Rows[0]["OA_ManufacturingExecutionOrderID"].ToString());
                    _WorkInProcessOA_AccountsID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[4].Rows[0]["OA_AccountsID"].ToString());
                    _WorkInProcessAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[4].Rows[0]["Account"].ToString());
                    _ExecutionOrderDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)WorkingDataTable[4].Rows[0]["Date"], true);
                    _ExecutionOrderDocumentNumber = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[4].Rows[0]["NumericDocumentNumber"].ToString());
                }
                else if (_OA_ManufacturingExecutionOrderID == 0)
                {
                    //if we don`t have last used execution order, we should add a new one
                    if (!myManufacturingExecutionOrder.AddNew(ActiveDatabase)) return false;
                    if (!myManufacturingExecutionOrder.Update()) return false;
                    _OA_ManufacturingExecutionOrderID = myManufacturingExecutionOrder.ID;
                    _WorkInProcessOA_AccountsID = myManufacturingExecutionOrder.WorkInProcessOA_AccountsID;
                    _WorkInProcessAccount = myManufacturingExecutionOrder.WorkInProcess_Account;
                    _ExecutionOrderDate = myManufacturingExecutionOrder.Date;
                    _ExecutionOrderDocumentNumber = myManufacturingExecutionOrder.DocumentNumber;
                }
                else
                {
                    // Reached with an explicit order id that matched no row, so the load ends with
                    // error 51181.
                    if (_OA_ManufacturingExecutionOrderID == 0) ActiveDatabase.ErrorAdd(51180, "", "", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                    else ActiveDatabase.ErrorAdd(51181, "", "", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                    return false;
                }

                // Prefill product and BOM from the requested design or planning; new lines pass
                // through the view's event handlers.
                if (OA_ManufacturingDesignID != 0) ImportResourcesFromDesign(WorkingDataTable[5], WorkingDataTable[6]);
                else if (OA_ManufacturingPlanningID != 0) ImportResourcesFromPlanning(WorkingDataTable[5], WorkingDataTable[6]);
            }

            return true;
        }

        /// <summary>
        /// Copies product, unit and quantity from the design's first row, then adds one line per
        /// design line. Each NewRow raises TableNewRow, which assigns the sequence number and cost
        /// centre. The guard flag stays off here, so any column change raised while filling runs
        /// the per-column setters, unlike the planning import.
        /// </summary>
        public void ImportResourcesFromDesign(DataTable ProductFromDesign, DataTable BOMFromDesign)
        {
            if (ProductFromDesign.Rows.Count > 0)
            {
                _OA_ItemsID = MyDORVOTRO_Tools.GetIntValue(ProductFromDesign.Rows[0]["OA_ItemsID"].ToString().Trim());
                _Code = MyDORVOTRO_Tools.GetStringValue(ProductFromDesign.Rows[0]["Code"].ToString());
                _Name = MyDORVOTRO_Tools.GetStringValue(ProductFromDesign.Rows[0]["Product name"].ToString());
                _OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(ProductFromDesign.Rows[0]["OA_StockUnitsID"].ToString());
                _Unit = MyDORVOTRO_Tools.GetStringValue(ProductFromDesign.Rows[0]["Unit"].ToString());
                Quantity_ = MyDORVOTRO_Tools.GetDoubleValue(ProductFromDesign.Rows[0]["Quantity"].ToString().Trim());
            }

            for (int i = 0; i < BOMFromDesign.Rows.Count; i++)
            {
                DataRow Item = ManufacturingExecutionBOMView.NewRow();
                Item["OA_ItemsID"] = BOMFromDesign.Rows[i]["OA_ItemsID"];
                Item["Code"] = BOMFromDesign.Rows[i]["Code"];
                Item["Material name"] = BOMFromDesign.Rows[i]["Material name"];
                Item["OA_StockUnitsID"] = BOMFromDesign.Rows[i]["OA_StockUnitsID"];
                Item["Unit"] = BOMFromDesign.Rows[i]["Unit"];
                // The design's quantity becomes the line's used quantity.
                Item["Used quantity"] = BOMFromDesign.Rows[i]["Quantity"];
                Item["OA_CostDriverID"] = BOMFromDesign.Rows[i]["OA_CostDriverID"];
                Item["Is a scrap"] = BOMFromDesign.Rows[i]["Is a scrap"];
                ManufacturingExecutionBOMView.Rows.Add(Item);
            }
        }

        /// <summary>
        /// Like ImportResourcesFromDesign, but also links the planning order and orderer and copies
        /// the per-product quantity. SecondSetValue is on while filling, so OnColumnChanging skips
        /// its setters and the copied values are kept as they are.
        /// </summary>
        public void ImportResourcesFromPlanning(DataTable ProductFromPlanning, DataTable BOMFromPlanning)
        {
            if (ProductFromPlanning.Rows.Count > 0)
            {
                _OA_ManufacturingPlanningOrderID = MyDORVOTRO_Tools.GetIntValue(ProductFromPlanning.Rows[0]["OA_ManufacturingPlanningOrderID"].ToString().Trim());
                if (!DBNull.Value.Equals(ProductFromPlanning.Rows[0]["Planning order date"])) _OrderDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)ProductFromPlanning.Rows[0]["Planning order date"], true);
                _OrderNumber = MyDORVOTRO_Tools.GetIntValue(ProductFromPlanning.Rows[0]["Planning order document number"].ToString());
                _OA_DebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(ProductFromPlanning.Rows[0]["OA_DebitorCreditorID"].ToString());
                _OrdererCode = MyDORVOTRO_Tools.GetStringValue(ProductFromPlanning.Rows[0]["Orderer code"].ToString());
                _Orderer = MyDORVOTRO_Tools.GetStringValue(ProductFromPlanning.Rows[0]["Orderer"].ToString());
                _OA_ItemsID = MyDORVOTRO_Tools.GetIntValue(ProductFromPlanning.Rows[0]["OA_ItemsID"].ToString().Trim());
                _Code = MyDORVOTRO_Tools.GetStringValue(ProductFromPlanning.Rows[0]["Code"].ToString());
                _Name = MyDORVOTRO_Tools.GetStringValue(ProductFromPlanning.Rows[0]["Product name"].ToString());
                _OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(ProductFromPlanning.Rows[0]["OA_StockUnitsID"].ToString());
                _Unit = MyDORVOTRO_Tools.GetStringValue(ProductFromPlanning.Rows[0]["Unit"].ToString());
                Quantity_ = MyDORVOTRO_Tools.GetDoubleValue(ProductFromPlanning.Rows[0]["Quantity"].ToString().Trim());
            }
            SecondSetValue = true;
            for (int i = 0; i < BOMFromPlanning.Rows.Count; i++)
            {
                DataRow Item = ManufacturingExecutionBOMView.NewRow();
                Item["OA_ItemsID"] = BOMFromPlanning.Rows[i]["OA_ItemsID"];
                Item["Code"] = BOMFromPlanning.Rows[i]["Code"];
                Item["Material name"] = BOMFromPlanning.Rows[i]["Material name"];
                Item["OA_StockUnitsID"] = BOMFromPlanning.Rows[i]["OA_StockUnitsID"];
                Item["Unit"] = BOMFromPlanning.Rows[i]["Unit"];
                Item["Quantity for one product"] = BOMFromPlanning.Rows[i]["Quantity for one product"];
                Item["Used quantity"] = BOMFromPlanning.Rows[i]["Quantity"];
                Item["OA_CostDriverID"] = BOMFromPlanning.Rows[i]["OA_CostDriverID"];

                ManufacturingExecutionBOMView.Rows.Add(Item);
                // Only the scrap flag goes through its setter: the guard is lowered so SetIsAScrap
                // runs and, through ScrapTedection, fetches the last recorded scrap cost for that
                // material.
                if (MyDORVOTRO_Tools.GetBooleanValue(BOMFromPlanning.Rows[i]["Is a scrap"].ToString()))
                {
                    SecondSetValue = false;
                    ManufacturingExecutionBOMView.Rows[ManufacturingExecutionBOMView.Rows.Count - 1]["Is a scrap"] = BOMFromPlanning.Rows[i]["Is a scrap"];
                    // OnColumnChanging clears the guard when it finishes, so it is raised again
                    // for the remaining lines.
                    SecondSetValue = true;
                }
            }
            // Leaves the guard off so later edits by the caller are handled.
            SecondSetValue = false;
        }

        /// <summary>
        /// Resets header fields before a load. Cost centre, execution order and planning order
        /// fields are not cleared here, so values that AddNew sets before the load survive it.
        /// </summary>
        void ClearPublicVariables()
        {
            // The Compact edition takes the local clock; the server edition asks the server for
            // GETDATE, so dates follow the server's clock.
            if (ActiveDatabase.isDBCompactEdition) Date = System.DateTime.Now;
            else Date = MyDORVOTRO_Tools.GetDateTimeValue(DateTime.Parse(MyDORVOTRO_Tools.GetValue("SELECT GETDATE() AS DateTime ", ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans)), true);

            _OA_ItemsID = 0;
            _OA_StockUnitsID = 0;
            _OA_StatusID = 0;
            _Status = "";
            _Unit = "";
            _Code = "";
            _Name = "";
            Quantity_ = 0;
            Comment_ = "";
            _ExecutionOrderDate = DateTime.MinValue;
            _ExecutionOrderDocumentNumber = 0;
            HasEntries_ = false;
        }

        /// <summary>
        /// Writes the header into the transaction row, with ids of 0 stored as DBNull. If the
        /// transaction type is not found the row is left unchanged; the error logged by the lookup
        /// makes CheckProperties fail, so Update stops before saving.
        /// </summary>
        void SetProperties()
        {
            #region TransactionType

            if (!GetTransactionTypeForManufacturingExecution())
            {
                return;
            }

            #endregion TransactionType

            if (_OA_ItemsID == 0) DataTable_.Rows[0]["OA_ItemsID"] = DBNull.Value;
            else DataTable_.Rows[0]["OA_ItemsID"] = _OA_ItemsID;
            if (_OA_StockUnitsID == 0) DataTable_.Rows[0]["OA_StockUnitsID"] = DBNull.Value;
            else DataTable_.Rows[0]["OA_StockUnitsID"] = _OA_StockUnitsID;
            if (_OA_CostCentreID == 0) DataTable_.Rows[0]["OA_CostCentreID"] = DBNull.Value;
            else DataTable_.Rows[0]["OA_CostCentreID"] = _OA_CostCentreID;
            if (_OA_ManufacturingExecutionOrderID == 0) DataTable_.Rows[0]["OA_ManufacturingExecutionOrderID"] = DBNull.Value;
            else DataTable_.Rows[0]["OA_ManufacturingExecutionOrderID"] = _OA_ManufacturingExecutionOrderID;
            if (_OA_ManufacturingPlanningOrderID == 0) DataTable_.Rows[0]["OA_ManufacturingPlanningOrderID"] = DBNull.Value;
            else DataTable_.Rows[0]["OA_ManufacturingPlanningOrderID"] = _OA_ManufacturingPlanningOrderID;
            if (OA_StatusID == 0) DataTable_.Rows[0]["OA_StatusID"] = DBNull.Value;
            else DataTable_.Rows[0]["OA_StatusID"] = OA_StatusID;

            DataTable_.Rows[0]["TransactionDate"] = Date;
            DataTable_.Rows[0]["Quantity"] = Quantity_;
            DataTable_.Rows[0]["Comment"] = Comment;
            DataTable_.Rows[0]["HasEntries"] = HasEntries;
            DataTable_.Rows[0]["OA_TransactionTypesID"] = OA_TransactionTypesID;
            // These flags are always saved as 0 by this class, so a Delay set elsewhere is reset
            // by the next Update.
            DataTable_.Rows[0]["DocumentalConfirm"] = 0;
            DataTable_.Rows[0]["Delay"] = 0;
            DataTable_.Rows[0]["IsStartBalance"] = 0;

            // Creator user, department and creation date are set only on insert; LastUpdateDate on
            // every save.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                DataTable_.Rows[0]["OA_UsersID"] = ActiveDatabase.OA_UsersID;
                DataTable_.Rows[0]["OA_DepartmentsID"] = ActiveDatabase.OA_DepartmentsID;
                if (ActiveDatabase.isDBCompactEdition) DataTable_.Rows[0]["CreateDate"] = DateTime.Now;
                else DataTable_.Rows[0]["CreateDate"] = MyDORVOTRO_Tools.GetDateTimeValue(DateTime.Parse(MyDORVOTRO_Tools.GetValue("SELECT GETDATE() AS DateTime ", ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans)), true);
            }

            if (ActiveDatabase.isDBCompactEdition) DataTable_.Rows[0]["LastUpdateDate"] = DateTime.Now;
            else DataTable_.Rows[0]["LastUpdateDate"] = MyDORVOTRO_Tools.GetDateTimeValue(DateTime.Parse(MyDORVOTRO_Tools.GetValue("SELECT GETDATE() AS DateTime ", ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans)), true);
        }

        /// <summary>
        /// Saves the loaded record. The header is written first so the permission check sees the
        /// new values, then CheckProperties runs, then the lines are mirrored, and only then does
        /// the database transaction open. A failed save rolls back and returns false. With
        /// FillIDsInManufacturingExecutionBOM the view is refreshed so its lines carry their new
        /// ids.
        /// </summary>
        public Boolean Update(Boolean FillIDsInManufacturingExecutionBOM = false)
        {
            SetProperties();

            // The permission WHERE is written into the first spec by reference for the save to
            // use.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)) return false;

            if (!CheckProperties(UpdateAction)) return false;

            Fill_ManufacturingExecutionBOMDataTable();

            // The flag filled here is handed back to the matching rollback or commit.
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // Saves the transaction row and its lines together; _ID is passed by ref.
            Boolean UpdateSuccessful = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(
                UpdateAction.GetHashCode(),
                ref _ID,
                -1,
                "TransactionDate",
                MySaveDataToDatabase,
                WorkingDataTable,
                ActiveDatabase.DBCeConnection,
                ActiveDatabase.oCeTrans,
                ActiveDatabase.DBConnection,
                ActiveDatabase.oTrans,
                ActiveDatabase.CommandTimeout,
                ActiveDatabase.MakeActionLog,
                ActiveDatabase.OA_UsersID,
                GetType().Name
            );

            if (!UpdateSuccessful)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo");
                return false;
            }

            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            // The id is read from the saved row, which after an insert carries the newly assigned
            // id.
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            if (FillIDsInManufacturingExecutionBOM)
            {

                DataTable MyDataTable = new DataTable();
                // As in ListRefresh, the Compact edition inlines the view's stored SQL.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    //SAVE this cod for t-sql version
                    var ViewDeclaration = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'ViewOA_ManufacturingExecutionBOM'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                    MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT * FROM (" + ViewDeclaration + ") AS [" + ViewName + "] WHERE [" + IDFieldName + "]=" + _ID, MyDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
                else
                {
                    MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT  * FROM ViewOA_ManufacturingExecutionBOM  WHERE [" + IDFieldName + "]=" + _ID, MyDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
                // Guard on, so the merged values are not reprocessed by the column setters;
                // AcceptChanges then marks the view unchanged.
                SecondSetValue = true;
                MyDORVOTRO_Tools.SynchronizeTwoDataTable(1, MyDataTable, ManufacturingExecutionBOMView, "OA_ManagerialEntriesID");
                SecondSetValue = false;
                ManufacturingExecutionBOMView.AcceptChanges();
                MyDataTable = null;
            }

            return true;
        }

        /// <summary>
        /// Save preconditions: no error pending in ActiveDatabase (for example from a failed
        /// lookup), a manufacturing license, and the evaluation limit.
        /// </summary>
        private Boolean CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError()) return false;

            if (ActiveDatabase.LicenseManufacturing == 0)
            {
                ActiveDatabase.ErrorAdd(51228, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                return false;
            }

            if (ActiveDatabase.EvaluationCopy && (UpdateAction != ActionTypeENUM.ActionType_Delete))
            {
                var RecordCount = MyDORVOTRO_Tools.GetValue("SELECT COUNT(*) FROM OA_Transactions WHERE IsStartBalance=0", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // Evaluation copies allow 200 non-start-balance transactions: with 200 present an
                // insert fails but an update passes; with 201 both fail. Deletes are not checked.
                if ((UpdateAction == ActionTypeENUM.ActionType_Insert) && MyDORVOTRO_Tools.GetIntValue(RecordCount) >= 200 || ((UpdateAction == ActionTypeENUM.ActionType_Update) && MyDORVOTRO_Tools.GetIntValue(RecordCount) > 200))
                {
                    ActiveDatabase.ErrorAdd(51205, "", "<T>You have reached the maximum number of transactions allowed.</T> (200)", "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Prefix naming the current record in error texts, e.g. "OA_TransactionsID=15" followed by
        /// a newline.
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + "\n";
        }
        #endregion 1. Execution properties

        #region 2. Execution BOM properties
        /// <summary>
        /// Returns the live view rather than a copy; edits to it go through the handlers.
        /// </summary>
        public DataTable GetDataTableManufacturingExecutionBOM()
        {
            return ManufacturingExecutionBOMView;
        }

        #endregion 2. Execution BOM properties

        #region 3. Deleting methods

        /// <summary>
        /// Executed records cannot be deleted; the check runs on pID before the record is read.
        /// </summary>
        public Boolean Delete(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (ExecutionAlreadyDone()) return false;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, 0, 0, pIgnoreError)) return false;
            return RealDelete();
        }

        /// <summary>
        /// Deletes the lines in one database transaction, then removes the transaction through
        /// BOTransaction inside it; any failure rolls everything back. The license is checked here
        /// because Delete does not pass through CheckProperties.
        /// </summary>
        Boolean RealDelete()
        {
            UpdateAction = ActionTypeENUM.ActionType_Delete;

            if (ActiveDatabase.LicenseManufacturing == 0)
            {
                ActiveDatabase.ErrorAdd(51228, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                return false;
            }

            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)) return false;

            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // The transaction row is left to BOTransaction.Delete, so the first spec is excluded
            // from this save but flagged for record logging.
            MySaveDataToDatabase[0].TableIsNotForUpdate = true;
            MySaveDataToDatabase[0].SaveRecordLog = true;
            bool ManufacturingBOMSuccessful = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(
                UpdateAction.GetHashCode(),
                ref _ID,
                -1,
                "Name",
                MySaveDataToDatabase,
                WorkingDataTable,
                ActiveDatabase.DBCeConnection,
                ActiveDatabase.oCeTrans,
                ActiveDatabase.DBConnection,
                ActiveDatabase.oTrans,
                ActiveDatabase.CommandTimeout,
                ActiveDatabase.MakeActionLog,
                ActiveDatabase.OA_UsersID,
                GetType().Name
            );

            if (!ManufacturingBOMSuccessful)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo");
                return false;
            }

            // BOTransaction.Delete runs inside the same database transaction, so a failure there
            // also rolls back the line deletions.
            if (!BOTransaction.Delete(_ID, ActiveDatabase))
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }

            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return true;
        }

        #endregion 3. Deleting

        #region help functions

        /// <summary>
        /// Re-assigns each line's per-product quantity to itself; the assignment raises
        /// ColumnChanging, and SetQuantityForOneProduct recomputes the used quantity from the
        /// current produced quantity.
        /// </summary>
        private void RecalculateMaterialUsedQuantity()
        {
            for (int i = 0; i < ManufacturingExecutionBOMView.Rows.Count; i++)
            {
                ManufacturingExecutionBOMView.Rows[i]["Quantity for one product"] = ManufacturingExecutionBOMView.Rows[i]["Quantity for one product"];
            }
        }

        /// <summary>
        /// Mirrors the editable view into the stored lines before a save. Stored lines without an
        /// id, or whose id no longer appears in the view, are deleted; each view line then updates
        /// its stored line by id or becomes a new one. Zero ids, empty comments, unset scrap flags
        /// and zero costs are stored as DBNull.
        /// </summary>
        public void Fill_ManufacturingExecutionBOMDataTable()
        {
            DataRow CurrentRow;
            for (int i = 0; i < ManufacturingExecutionBOMDataTable.Rows.Count; i++)
            {
                //перевіряємо чи деякі рядки не пропали і якщо пропали - то видаляємо відповідний рядок і в базі
                //нові рядки не можуть бути пустими, бо при створенні перебудовується таблиця
                if (MyDORVOTRO_Tools.GetIntValue(ManufacturingExecutionBOMDataTable.Rows[i]["OA_ManagerialEntriesID"].ToString()) == 0) ManufacturingExecutionBOMDataTable.Rows[i].Delete();
                else
                {
                    if (MyDORVOTRO_Tools.FindInDataTable(ManufacturingExecutionBOMView, "OA_ManagerialEntriesID", ManufacturingExecutionBOMDataTable.Rows[i]["OA_ManagerialEntriesID"].ToString(), 0, false) == -1) ManufacturingExecutionBOMDataTable.Rows[i].Delete();
                }
            }

            Boolean NewRowNeeded = false;
            // Commits view edits so rows the user deleted leave the collection; reading a deleted
            // row's values would throw.
            ManufacturingExecutionBOMView.AcceptChanges();
            for (int i = 0; i < ManufacturingExecutionBOMView.Rows.Count; i++)
            {
                NewRowNeeded = false; ;
                int Index = -1;
                // View lines without a positive id are always added as new.
                if (MyDORVOTRO_Tools.GetIntValue(ManufacturingExecutionBOMView.Rows[i]["OA_ManagerialEntriesID"].ToString()) > 0) Index = MyDORVOTRO_Tools.FindInDataTable(ManufacturingExecutionBOMDataTable, "OA_ManagerialEntriesID", ManufacturingExecutionBOMView.Rows[i]["OA_ManagerialEntriesID"].ToString(), 0, false);
                if (Index == -1)
                {
                    NewRowNeeded = true;
                }

                if (NewRowNeeded)
                {
                    CurrentRow = ManufacturingExecutionBOMDataTable.NewRow();
                    // New lines take the execution id, which on insert is still 0 at this point.
                    CurrentRow["OA_TransactionsID"] = ID;
                }
                else CurrentRow = ManufacturingExecutionBOMDataTable.Rows[Index];

                if (MyDORVOTRO_Tools.GetIntValue(ManufacturingExecutionBOMView.Rows[i]["OA_ItemsID"].ToString()) == 0) CurrentRow["OA_ItemsID"] = DBNull.Value; else CurrentRow["OA_ItemsID"] = ManufacturingExecutionBOMView.Rows[i]["OA_ItemsID"];
                if (MyDORVOTRO_Tools.GetIntValue(ManufacturingExecutionBOMView.Rows[i]["OA_StockUnitsID"].ToString()) == 0) CurrentRow["OA_StockUnitsID"] = DBNull.Value; else CurrentRow["OA_StockUnitsID"] = ManufacturingExecutionBOMView.Rows[i]["OA_StockUnitsID"];
                if (MyDORVOTRO_Tools.GetIntValue(ManufacturingExecutionBOMView.Rows[i]["OA_CostCentreID"].ToString()) == 0) CurrentRow["OA_CostCentreID"] = DBNull.Value; else CurrentRow["OA_CostCentreID"] = ManufacturingExecutionBOMView.Rows[i]["OA_CostCentreID"];

                // View columns map onto differently named stored columns: Used quantity to
                // Quantity, Quantity for one product to QuantityForOneProduct, and the scrap costs
                // to UnitPrimeCost and PrimeCost.
                CurrentRow["Quantity"] = ManufacturingExecutionBOMView.Rows[i]["Used quantity"];
                CurrentRow["SequenceNumber"] = ManufacturingExecutionBOMView.Rows[i]["SequenceNumber"];
                CurrentRow["QuantityForOneProduct"] = ManufacturingExecutionBOMView.Rows[i]["Quantity for one product"];
                if (MyDORVOTRO_Tools.GetIntValue(ManufacturingExecutionBOMView.Rows[i]["OA_CostDriverID"].ToString()) == 0) CurrentRow["OA_CostDriverID"] = DBNull.Value; else CurrentRow["OA_CostDriverID"] = ManufacturingExecutionBOMView.Rows[i]["OA_CostDriverID"];
                if (MyDORVOTRO_Tools.GetIntValue(ManufacturingExecutionBOMView.Rows[i]["MaterialOA_AccountsID"].ToString()) == 0) CurrentRow["OA_AccountsID"] = DBNull.Value; else CurrentRow["OA_AccountsID"] = ManufacturingExecutionBOMView.Rows[i]["MaterialOA_AccountsID"];
                if (MyDORVOTRO_Tools.GetStringValue(ManufacturingExecutionBOMView.Rows[i]["Comment"].ToString()) == "") CurrentRow["Comment"] = DBNull.Value; else CurrentRow["Comment"] = ManufacturingExecutionBOMView.Rows[i]["Comment"].ToString();

                if (!MyDORVOTRO_Tools.GetBooleanValue(ManufacturingExecutionBOMView.Rows[i]["Is a scrap"].ToString())) CurrentRow["IsAScrap"] = DBNull.Value; else CurrentRow["IsAScrap"] = ManufacturingExecutionBOMView.Rows[i]["Is a scrap"];
                if (MyDORVOTRO_Tools.GetDoubleValue(ManufacturingExecutionBOMView.Rows[i]["Scrap unit prime cost"].ToString()) == 0) CurrentRow["UnitPrimeCost"] = DBNull.Value; else CurrentRow["UnitPrimeCost"] = ManufacturingExecutionBOMView.Rows[i]["Scrap unit prime cost"];
                if (MyDORVOTRO_Tools.GetDoubleValue(ManufacturingExecutionBOMView.Rows[i]["Scrap prime cost"].ToString()) == 0) CurrentRow["PrimeCost"] = DBNull.Value; else CurrentRow["PrimeCost"] = ManufacturingExecutionBOMView.Rows[i]["Scrap prime cost"];

                if (NewRowNeeded) ManufacturingExecutionBOMDataTable.Rows.Add(CurrentRow);
            }

            // AcceptChanges removes the rows deleted above from the collection and marks all rows
            // unchanged.
            ManufacturingExecutionBOMDataTable.AcceptChanges();
        }

        /// <summary>
        /// Synchronizes the two tables by ID_FieldName with the guard on, so column changes this
        /// raises skip the setters.
        /// </summary>
        public void SynchronizeTwoDataTable(DataTable ManufacturingExecutionBOMView, DataTable dataTreeGridViewSourceDataTable, string ID_FieldName)
        {
            SecondSetValue = true;
            MyDORVOTRO_Tools.SynchronizeTwoDataTable(1, ManufacturingExecutionBOMView, dataTreeGridViewSourceDataTable, ID_FieldName);
            SecondSetValue = false;
        }

        /// <summary>
        /// Column-change handler of the BOM view. Each case calls a setter that fills related
        /// columns of the same row; when the setter returns false the proposed value is replaced by
        /// the current one, cancelling the edit. Setters raise the guard so their own writes do not
        /// re-enter; it is cleared at the end, also after a swallowed exception.
        /// </summary>
        void OnColumnChanging(object sender, DataColumnChangeEventArgs args)
        {
            // Values written by a setter, an import or a synchronization pass through unchanged.
            if (SecondSetValue) return;

            try
            {
                if (ExecutionAlreadyDone())
                {
                    // Executed records keep their lines: the proposed value is replaced by the
                    // current one.
                    args.ProposedValue = args.Row[args.Column.ColumnName];
                    return;
                }

                switch (args.Column.ColumnName)
                {
                    case "OA_ItemsID":
                        if (!SetOA_ItemsID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "OA_StockUnitsID":
                        if (!SetOA_StockUnitsID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Unit":
                        if (!SetUnit(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "OA_CostCentreID":
                        if (!SetOA_CostCentreID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Cost centre name":
                        if (!SetCostCentre(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "OA_ManufacturingExecutionOrderID":
                        if (!SetOA_ManufacturingExecutionOrderID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Quantity for one product":
                        if (!SetQuantityForOneProduct(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Used quantity":
                        if (!SetUsedQuantity(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "OA_CostDriverID":
                        if (!SetOA_CostDriverID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Material parent account":
                        if (!SetMaterialParentAccount(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "MaterialOA_AccountsID":
                        if (!SetMaterialOA_AccountsID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Is a scrap":
                        if (!SetIsAScrap(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Scrap unit prime cost":
                        if (!SetScrapUnitPrimeCost(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    case "Scrap prime cost":
                        if (!SetScrapPrimeCost(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;

                    default:
                        break;
                }
            }
            catch
            { }
            SecondSetValue = false;
        }

        /// <summary>
        /// Reentrancy guard for OnColumnChanging: while true, column changes are accepted as they
        /// are without running the per-column setters.
        /// </summary>
        private bool SecondSetValue = false;

        /// <summary>
        /// Editing the scrap unit cost recomputes the line's scrap cost as used quantity times unit
        /// cost, e.g. 4 × 2.5 = 10. Returns false, reverting the edit, when the line is not marked
        /// as scrap.
        /// </summary>
        private bool SetScrapUnitPrimeCost(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (MyDORVOTRO_Tools.GetBooleanValue(NewValue) && (MyDORVOTRO_Tools.GetIntValue(CurrentRow["Item type"].ToString()) == (int)ItemTypeENUM.Service))
            {
                ActiveDatabase.ErrorAdd(51269, "", "<T>Material name</T> [" + MyDORVOTRO_Tools.GetStringValue(CurrentRow["Material name"].ToString()) + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetIsAScrap", "JaldaDor");
                return false;
            }
            if (!MyDORVOTRO_Tools.GetBooleanValue(CurrentRow["Is a scrap"].ToString())) return false;

            CurrentRow["Scrap prime cost"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Used quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(NewValue);
            return true;
        }

        /// <summary>
        /// Inverse of SetScrapUnitPrimeCost: unit cost = scrap cost / used quantity, e.g. 10 / 4 =
        /// 2.5, or 0 when nothing is used.
        /// </summary>
        private bool SetScrapPrimeCost(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (MyDORVOTRO_Tools.GetBooleanValue(NewValue) && (MyDORVOTRO_Tools.GetIntValue(CurrentRow["Item type"].ToString()) == (int)ItemTypeENUM.Service))
            {
                ActiveDatabase.ErrorAdd(51269, "", "<T>Material name</T> [" + MyDORVOTRO_Tools.GetStringValue(CurrentRow["Material name"].ToString()) + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetIsAScrap", "JaldaDor");
                return false;
            }
            if (!MyDORVOTRO_Tools.GetBooleanValue(CurrentRow["Is a scrap"].ToString())) return false;

            if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Used quantity"].ToString()) != 0) CurrentRow["Scrap unit prime cost"] = MyDORVOTRO_Tools.GetDoubleValue(NewValue) / MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Used quantity"].ToString());
            else CurrentRow["Scrap unit prime cost"] = 0;

            return true;
        }

        /// <summary>
        /// Marking a line as scrap is refused for service items; otherwise the last recorded scrap
        /// cost for the material is fetched. Unmarking clears the flag and both scrap costs to
        /// DBNull.
        /// </summary>
        private Boolean SetIsAScrap(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (MyDORVOTRO_Tools.GetBooleanValue(NewValue))
            {
                if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["Item type"].ToString()) == (int)ItemTypeENUM.Service)
                {
                    ActiveDatabase.ErrorAdd(51269, "", "<T>Material name</T> [" + MyDORVOTRO_Tools.GetStringValue(CurrentRow["Material name"].ToString()) + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetIsAScrap", "JaldaDor");
                    return false;
                }
                ScrapTedection(CurrentRow["OA_ItemsID"].ToString(), CurrentRow, "");
            }
            else
            {
                CurrentRow["Is a scrap"] = DBNull.Value;
                CurrentRow["Scrap unit prime cost"] = DBNull.Value;
                CurrentRow["Scrap prime cost"] = DBNull.Value;
            }
            return true;
        }

        /// <summary>
        /// Resolves an account code typed by the user to its id; an empty code clears the id, an
        /// unknown one logs 51004 and reverts the edit.
        /// </summary>
        private Boolean SetMaterialParentAccount(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue.Trim() == "")
            {
                CurrentRow["MaterialOA_AccountsID"] = DBNull.Value;
                return true;
            }
            string IDString = "";
            IDString = MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "Account =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (IDString == "")
            {
                ActiveDatabase.ErrorAdd(51004, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetItemWriteOffExpenseAccount", "JaldaDor");
                return false;
            }

            CurrentRow["MaterialOA_AccountsID"] = int.Parse(IDString);
            return true;
        }

        /// <summary>
        /// Reverse of SetMaterialParentAccount: id to account code; 0 or empty clears the code, an
        /// unknown id logs 51004 and reverts.
        /// </summary>
        private Boolean SetMaterialOA_AccountsID(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue == "0" || NewValue.Trim() == "")
            {
                CurrentRow["Material parent account"] = "";
                return true;
            }
            string IDString = "";
            IDString = MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID = " + MyDORVOTRO_Tools.GetIntValue(NewValue), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (IDString == "")
            {
                ActiveDatabase.ErrorAdd(51004, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetOA_CostCentreID", "JaldaDor");
                return false;
            }

            CurrentRow["Material parent account"] = IDString;
            return true;
        }

        /// <summary>
        /// Per-product quantity = used quantity / produced quantity, e.g. 10 / 20 = 0.5, or 0 when
        /// nothing is produced. A used quantity of 0 leaves the per-product value as it was. The
        /// scrap cost is refreshed afterwards.
        /// </summary>
        private Boolean SetUsedQuantity(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (MyDORVOTRO_Tools.GetDoubleValue(NewValue) != 0)
            {
                if (Quantity_ != 0) CurrentRow["Quantity for one product"] = MyDORVOTRO_Tools.GetDoubleValue(NewValue) / Quantity_;
                else CurrentRow["Quantity for one product"] = 0;
            }
            CalculateScrapCost(CurrentRow);
            return true;
        }

        /// <summary>
        /// Used quantity = produced quantity × per-product quantity, e.g. 20 × 0.5 = 10; skipped
        /// when either is 0.
        /// </summary>
        private Boolean SetQuantityForOneProduct(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (MyDORVOTRO_Tools.GetDoubleValue(NewValue) != 0 && Quantity_ != 0) CurrentRow["Used quantity"] = Quantity_ * MyDORVOTRO_Tools.GetDoubleValue(NewValue);

            CalculateScrapCost(CurrentRow);
            return true;
        }

        /// <summary>
        /// A cost driver must belong to the line's material item; a driver of another item is
        /// refused and the edit reverted. Clearing the driver clears its description.
        /// </summary>
        private Boolean SetOA_CostDriverID(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue != "" && NewValue != "0")
            {
                string ItemID = MyDORVOTRO_Tools.GetValue("OA_ItemsID", "OA_CostDriver", "[OA_CostDriverID]=" + MyDORVOTRO_Tools.GetIntValue(NewValue), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (ItemID != CurrentRow["OA_ItemsID"].ToString()) return false;
                CurrentRow["Cost driver"] = MyDORVOTRO_Tools.GetValue("Description", "OA_CostDriver", "[OA_CostDriverID]=" + MyDORVOTRO_Tools.GetIntValue(NewValue), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
            else
            {
                CurrentRow["Cost driver"] = "";
            }

            return true;
        }

        /// <summary>
        /// Scrap lines get scrap cost = unit cost × used quantity; other lines have it cleared to
        /// DBNull.
        /// </summary>
        void CalculateScrapCost(DataRow CurrentRow)
        {
            if (MyDORVOTRO_Tools.GetBooleanValue(CurrentRow["Is a scrap"].ToString()))
            {
                CurrentRow["Scrap prime cost"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Scrap unit prime cost"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Used quantity"].ToString());
            }
            else CurrentRow["Scrap prime cost"] = DBNull.Value;
        }

        /// <summary>
        /// Finds the most recent managerial entry (highest id) of this execution type for the same
        /// material with a positive prime cost, optionally only for the given product, and copies
        /// its scrap flag and unit cost into the line. Nothing changes when no such entry exists.
        /// </summary>
        void ScrapTedection(string pOA_ItemsID, DataRow CurrentRow, string ProductID = "")
        {
            DataTable ReaderTable = new DataTable();
            // Filters on the same transaction-type value as the GUID field.
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT TOP (1) [M].[OA_ManagerialEntriesID],[M].[IsAScrap],[M].[UnitPrimeCost],[M].[PrimeCost] FROM [OA_TransactionTypes] AS [T] RIGHT JOIN ([OA_Transactions] AS [O] RIGHT JOIN [OA_ManagerialEntries] AS [M] ON [O].[OA_TransactionsID]=[M].[OA_TransactionsID]) ON [T].[OA_TransactionTypesID]=[O].[OA_TransactionTypesID] WHERE [T].[GUID]= 'B5D522B1-79EE-432C-BAB3-FA42A677128E' AND [M].[OA_ItemsID]=" + MyDORVOTRO_Tools.GetIntValue(pOA_ItemsID) + " AND [M].[PrimeCost] IS NOT NULL AND [M].[PrimeCost]>0 " + (ProductID == "" ? "" : " AND [O].[OA_ItemsID]=" + MyDORVOTRO_Tools.GetIntValue(ProductID)) + " ORDER BY [M].[OA_ManagerialEntriesID] DESC", ReaderTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (ReaderTable.Rows.Count != 0)
            {
                CurrentRow["Is a scrap"] = ReaderTable.Rows[0]["IsAScrap"];
                CurrentRow["Scrap unit prime cost"] = ReaderTable.Rows[0]["UnitPrimeCost"];
                CalculateScrapCost(CurrentRow);
            }
            ReaderTable = null;
        }

        /// <summary>
        /// Choosing a material fills code, name, unit and accounts from the item record; a cost
        /// driver that belongs to another item is cleared, and the last scrap cost of this material
        /// for the current product is fetched. An id the item record cannot load leaves the row as
        /// it was; 0 or empty clears all dependent columns.
        /// </summary>
        private Boolean SetOA_ItemsID(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue != "" && NewValue != "0")
            {
                if (MyItem.GetByID(MyDORVOTRO_Tools.GetIntValue(NewValue), ActiveDatabase))
                {
                    CurrentRow["Code"] = MyItem.Code;
                    CurrentRow["Material name"] = MyItem.Name;
                    CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID;
                    CurrentRow["Unit"] = MyItem.Unit;
                    CurrentRow["MaterialOA_AccountsID"] = MyItem.OA_AccountsID;
                    CurrentRow["Material parent account"] = MyItem.RegisterParentAccount;
                    if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_CostDriverID"].ToString()) != 0)
                    {
                        string ItemID = MyDORVOTRO_Tools.GetValue("OA_ItemsID", "OA_CostDriver", "[OA_CostDriverID]=" + MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_CostDriverID"].ToString()), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                        if (ItemID != NewValue)
                        {
                            CurrentRow["OA_CostDriverID"] = MyDORVOTRO_Tools.GetIntValue("0");
                            CurrentRow["Cost driver"] = "";
                        }
                    }
                    // Passes the current product id, so only scrap costs recorded for this product
                    // are considered.
                    ScrapTedection(NewValue, CurrentRow, _OA_ItemsID.ToString());
                }
            }
            else
            {
                CurrentRow["Code"] = "";
                CurrentRow["Material name"] = "";
                CurrentRow["OA_StockUnitsID"] = MyDORVOTRO_Tools.GetIntValue("0");
                CurrentRow["Unit"] = "";
                CurrentRow["OA_CostDriverID"] = MyDORVOTRO_Tools.GetIntValue("0");
                CurrentRow["Cost driver"] = "";
                CurrentRow["MaterialOA_AccountsID"] = MyDORVOTRO_Tools.GetIntValue("0");
                CurrentRow["Material parent account"] = "";
            }
            return true;
        }

        /// <summary>
        /// Unit typed by name: resolved to its id and passed to SetOA_StockUnitsID for rescaling.
        /// An unknown unit on a line with no material is refused silently; with a material, error
        /// 51159 is logged as well.
        /// </summary>
        private Boolean SetUnit(string NewValue, DataRow CurrentRow)
        {
            string IDString = "";
            IDString = MyDORVOTRO_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "Unit =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (IDString == "")
            {
                if (CurrentRow["OA_ItemsID"].ToString() == "") return false;
                ActiveDatabase.ErrorAdd(51159, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor");
                return false;
            }

            if (!SetOA_StockUnitsID(IDString, CurrentRow)) return false;
            // Written while the guard is still on from SetOA_StockUnitsID, so it is not processed
            // again.
            CurrentRow["OA_StockUnitsID"] = MyDORVOTRO_Tools.GetIntValue(IDString.ToString());
            return true;
        }

        /// <summary>
        /// Conversion factor last returned by StockRegisterRateDifference, shared by the line-level
        /// and product-level rescaling.
        /// </summary>
        private Double StockRegisterRate;
        private Double PreviousStockRegisterRate;

        /// <summary>
        /// Changing a line's unit rescales its per-product quantity by the rate between old and new
        /// unit: quantity / rate, e.g. 2 at rate 0.5 becomes 4. The rate is computed while the row
        /// still holds the old unit id.
        /// </summary>
        private Boolean SetOA_StockUnitsID(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue != "" && NewValue != "0")
            {
                StockRegisterRate = MyItem.StockRegisterRateDifference(MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()), MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_StockUnitsID"].ToString()), MyDORVOTRO_Tools.GetIntValue(NewValue), ActiveDatabase);
                CurrentRow["Unit"] = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits", "[OA_StockUnitsID]=" + MyDORVOTRO_Tools.GetIntValue(NewValue), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                var Quantity = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Quantity for one product"].ToString());
                // The guard is lowered for this one write so SetQuantityForOneProduct recomputes
                // the used quantity, then raised again for the rest of this setter.
                SecondSetValue = false;
                CurrentRow["Quantity for one product"] = Quantity / StockRegisterRate;
                SecondSetValue = true;
            }
            else CurrentRow["Unit"] = "";
            return true;
        }

        /// <summary>
        /// Cost centre typed by name; an unknown name logs 51052 and reverts. Writing the id then
        /// runs SetOA_CostCentreID through OnColumnChanging, which refills the name.
        /// </summary>
        private Boolean SetCostCentre(string NewValue, DataRow CurrentRow)
        {
            string IDString = "";
            IDString = MyDORVOTRO_Tools.GetValue("OA_CostCentreID", "OA_CostCentre", "Name =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (IDString == "")
            {
                ActiveDatabase.ErrorAdd(51052, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetCostCentre", "JaldaDor");
                return false;
            }

            CurrentRow["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(IDString.ToString());
            return true;
        }

        /// <summary>
        /// Id to cost centre name; 0 or empty clears the name.
        /// </summary>
        private Boolean SetOA_CostCentreID(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue != "" && NewValue != "0") CurrentRow["Cost centre name"] = MyDORVOTRO_Tools.GetValue("Name", "OA_CostCentre", "[OA_CostCentreID]=" + MyDORVOTRO_Tools.GetIntValue(NewValue), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            else CurrentRow["Cost centre name"] = "";
            return true;
        }

        /// <summary>
        /// Shows the chosen order's date and document number as text, or empty text when the id is
        /// 0 or not found; a temporary order object is used and disposed.
        /// </summary>
        private Boolean SetOA_ManufacturingExecutionOrderID(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue != "" && NewValue != "0")
            {
                ManufacturingExecutionOrder MyManufacturingExecutionOrder = new ManufacturingExecutionOrder();
                if (MyManufacturingExecutionOrder.GetByID(MyDORVOTRO_Tools.GetIntValue(NewValue), ActiveDatabase))
                {
                    CurrentRow["Execution order date"] = MyManufacturingExecutionOrder.Date.ToString();
                    CurrentRow["Execution order document number"] = MyManufacturingExecutionOrder.DocumentNumber.ToString();
                }
                else
                {
                    CurrentRow["Execution order date"] = "";
                    CurrentRow["Execution order document number"] = "";
                }
                MyManufacturingExecutionOrder.Dispose();
                MyManufacturingExecutionOrder = null;
            }
            else
            {
                CurrentRow["Execution order date"] = "";
                CurrentRow["Execution order document number"] = "";
            }
            return true;
        }

        /// <summary>
        /// Prepares each new line: the first gets sequence 1 and the header's cost centre; later
        /// ones get one more than the highest sequence so far and the cost centre of the last line
        /// in the table, e.g. sequences 1, 3, 2 give 4. Skipped for executed records.
        /// </summary>
        void OnTableNewRow(object sender, DataTableNewRowEventArgs args)
        {
            if (ExecutionAlreadyDone()) return;

            if (ManufacturingExecutionBOMView.Rows.Count == 0)
            {
                args.Row["SequenceNumber"] = 1;
                args.Row["OA_TransactionsID"] = _ID;
                args.Row["OA_CostCentreID"] = _OA_CostCentreID;
                args.Row["Cost centre name"] = _CostCentreName;
            }
            else
            {
                int CostCentreID = _OA_CostCentreID;
                string CostCentreName = _CostCentreName;
                int RecentNumber = 0;
                for (int i = 0; i < ManufacturingExecutionBOMView.Rows.Count; i++)
                {
                    if (MyDORVOTRO_Tools.GetIntValue(ManufacturingExecutionBOMView.Rows[i]["SequenceNumber"].ToString()) > RecentNumber) RecentNumber = MyDORVOTRO_Tools.GetIntValue(ManufacturingExecutionBOMView.Rows[i]["SequenceNumber"].ToString());
                    CostCentreID = MyDORVOTRO_Tools.GetIntValue(ManufacturingExecutionBOMView.Rows[i]["OA_CostCentreID"].ToString());
                    CostCentreName = ManufacturingExecutionBOMView.Rows[i]["Cost centre name"].ToString();
                }
                args.Row["SequenceNumber"] = RecentNumber + 1;
                args.Row["OA_TransactionsID"] = _ID;
                args.Row["OA_CostCentreID"] = CostCentreID;
                args.Row["Cost centre name"] = CostCentreName;
            }
        }

        /// <summary>
        /// Undoes a deletion on an executed record by rejecting the row's changes.
        /// </summary>
        void OnRowDeleting(object sender, DataRowChangeEventArgs args)
        {
            if (ExecutionAlreadyDone()) args.Row.RejectChanges();
        }

        /// <summary>
        /// Finds the transaction type row by the GUID field; an id of 0 means none and logs an
        /// error.
        /// </summary>
        Boolean GetTransactionTypeForManufacturingExecution()
        {
            OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_TransactionTypesID", "OA_TransactionTypes", "[GUID]=N'" + GUID + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
            if (OA_TransactionTypesID == 0)
            {
                ActiveDatabase.ErrorAdd(0, "Can not get data!", "Unable to define transaction type for bank transfers ([GUID]='" + GUID + "') !", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }
            return true;
        }

        /// <summary>
        /// After a product unit change, multiplies each line's per-product quantity by the rate
        /// from the previous unit to the new one, e.g. 0.5 at rate 1000 becomes 500. Each write
        /// passes through OnColumnChanging, which updates the used quantity.
        /// </summary>
        void RecalculateMaterialQuantityForOneProduct()
        {
            StockRegisterRate = MyItem.StockRegisterRateDifference(_OA_ItemsID, _PrevOA_StockUnitsID, _OA_StockUnitsID, ActiveDatabase);

            for (int i = 0; i < ManufacturingExecutionBOMView.Rows.Count; i++)
            {
                var Quantity = MyDORVOTRO_Tools.GetDoubleValue(ManufacturingExecutionBOMView.Rows[i]["Quantity for one product"].ToString()) * StockRegisterRate;
                ManufacturingExecutionBOMView.Rows[i]["Quantity for one product"] = Quantity;
            }
        }

        #endregion help functions

        #region Create transactions methods

        /// <summary>
        /// Clears the entries of every execution of an order, newest first, saving each
        /// transaction; stops at the first failure.
        /// </summary>
        public Boolean ClearExecutionOrderEntries(int OA_ManufacturingExecutionOrderID, DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            ExecutData = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            ExecutDataTable = new DataTable[1];
            ExecutData[0].SQL_SELECT_String = "SELECT [OA_TransactionsID] FROM [OA_Transactions]";
            ExecutData[0].WHERE_String = "WHERE [OA_ManufacturingExecutionOrderID]=" + OA_ManufacturingExecutionOrderID; ;
            ExecutData[0].ORDERBY_String = "[TransactionDate],[OA_TransactionsID]";

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(ActionTypeENUM.ActionType_Update.GetHashCode(), ExecutData, ExecutDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }
            for (int i = ExecutDataTable[0].Rows.Count - 1; i >= 0; i--)
            {
                if (!BOTransaction.Get(MyDORVOTRO_Tools.GetIntValue(ExecutDataTable[0].Rows[i]["OA_TransactionsID"].ToString()), ActiveDatabase)) return false;
                BOTransaction.EntriesListView.Rows.Clear();
                if (!BOTransaction.Update(true, true)) return false;
            }
            return true;
        }

        /// <summary>
        /// Clears the entries of one execution and saves it.
        /// </summary>
        public Boolean ClearExecutionEntries(int OA_TransactionsID, DataBase pActiveDataBase)
        {
            if (!BOTransaction.Get(OA_TransactionsID, pActiveDataBase, true)) return false;
            BOTransaction.EntriesListView.Rows.Clear();
            if (!BOTransaction.Update(true, true)) return false;
            return true;
        }

        /// <summary>
        /// Posts an execution order. Four reads: its executions with product code, type and
        /// account; all their lines; the order header; and the cost-driver rows those lines use.
        /// The cost tables are reset, each execution is posted or re-priced, driver pools are
        /// spread over products, and finally product entries get their cost. Stops at the first
        /// failure.
        /// </summary>
        public Boolean CreateTransaction(int OA_ManufacturingExecutionOrderID, DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            ExecutData = new DORVOTRO_Tools.SaveDataToDatabasestruct[4];
            ExecutDataTable = new DataTable[4];
            ExecutData[0].SQL_SELECT_String = "SELECT [T].[Delay],[T].[TransactionDate],[T].[OA_TransactionsID],[T].[OA_ItemsID],[T].[Quantity],[T].[OA_StockUnitsID],[T].[OA_CostCentreID],[I].[Code] AS [Item code],[I].[Name] AS [Item name],[I].[ItemType] AS [Item type],[A].[Account]FROM [OA_Accounts] AS [A] RIGHT JOIN([OA_Items] AS [I] RIGHT JOIN [OA_Transactions] AS [T]ON [I].[OA_ItemsID]=[T].[OA_ItemsID]) ON [A].[OA_AccountsID]=[I].[OA_AccountsID] ";
            ExecutData[0].WHERE_String = "WHERE [T].[OA_ManufacturingExecutionOrderID]=" + OA_ManufacturingExecutionOrderID;
            ExecutData[0].ORDERBY_String = "[T].[TransactionDate],[T].[OA_TransactionsID]";

            ExecutData[1].SQL_SELECT_String = "SELECT [E].[OA_ItemsID],[E].[Quantity],[E].[OA_StockUnitsID],[E].[OA_CostCentreID],[E].[OA_TransactionsID],[E].[SequenceNumber],[E].[OA_ManagerialEntriesID],[E].[IsAScrap],[E].[UnitPrimeCost],[E].[PrimeCost],[E].[OA_AccountsID] AS [MaterialOA_AccountsID],[A].[Account],[I].[ItemType] FROM  [OA_Transactions] AS [T] RIGHT JOIN ([OA_Accounts] AS [A] RIGHT JOIN([OA_Items] AS [I] RIGHT JOIN [OA_ManagerialEntries] AS [E]ON [I].[OA_ItemsID]=[E].[OA_ItemsID]) ON [A].[OA_AccountsID]=[I].[OA_AccountsID]) ON [T].[OA_TransactionsID]=[E].[OA_TransactionsID]  ";
            ExecutData[1].WHERE_String = "WHERE [T].[OA_ManufacturingExecutionOrderID]=" + OA_ManufacturingExecutionOrderID;

            ExecutData[2].SQL_SELECT_String = "SELECT [OA_AccountsID],[NumericDocumentNumber],[RedistributeTotalCost] FROM [OA_ManufacturingExecutionOrder]";
            ExecutData[2].WHERE_String = "WHERE [OA_ManufacturingExecutionOrderID]=" + OA_ManufacturingExecutionOrderID;

            ExecutData[3].SQL_SELECT_String = "SELECT [IM].[Code] AS [Material code],[IM].[Name] AS [Material name],[IM].[OA_AccountsID] AS [OA_AccountsIDMaterial],[IP].[Code] AS [Product code],[IP].[Name] AS [Product name],[CDM].[OA_CostDriverID] AS [OA_CostDriverID],[CDM].[OA_ItemsID] AS [OA_ItemsIDMaterial],[CDM].[FieldDouble] AS [Quantity in register unit],[CDM].[FieldDouble] AS [Coefficient in register unit],[CDM].[FieldDouble] AS [Prime cost],[CDM].[Description],[CDP].[OA_ItemsID] AS [OA_ItemsIDProduct],[CDP].[Coefficient],[CDP].[OA_StockUnitsID] AS [OA_StockUnitsIDProduct],[CDP].[Quantity] AS [Quantity],[S].[Unit] AS [Unit],[IS].[Unit] AS [Register unit] FROM [OA_StockUnits] AS [IS] RIGHT JOIN  [OA_StockUnits] AS [S] RIGHT JOIN [OA_Items] AS [IP] RIGHT JOIN [OA_Items] AS [IM] RIGHT JOIN [OA_CostDriver] AS [CDM] RIGHT JOIN [OA_CostDriverProducts] AS [CDP] ON [CDM].[OA_CostDriverID]=[CDP].[OA_CostDriverID] ON [IM].[OA_ItemsID]=[CDM].[OA_ItemsID] ON [IP].[OA_ItemsID]=[CDP].[OA_ItemsID] ON [S].[OA_StockUnitsID]=[CDP].[OA_StockUnitsID] ON [IS].[OA_StockUnitsID]=[IP].[OA_StockUnitsID] ";
            // Only drivers referenced by the order's lines are read.
            ExecutData[3].WHERE_String = " WHERE [CDM].[OA_CostDriverID] IN (SELECT [OA_CostDriverID] FROM [OA_ManagerialEntries] AS [E] WHERE [E].[OA_TransactionsID] IN (SELECT [OA_TransactionsID] FROM [OA_Transactions] WHERE [OA_ManufacturingExecutionOrderID]=" + OA_ManufacturingExecutionOrderID + "))";

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(ActionTypeENUM.ActionType_Update.GetHashCode(), ExecutData, ExecutDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CreateTransaction", "JaldaDor");
                return false;
            }

            // Kept in fields because SetProductCost and the cost methods read them after the loop
            // below.
            ExecutDt = ExecutDataTable[0];
            CostDrivertDt = ExecutDataTable[3];
            // Both cost tables start empty for this order.
            CreateMaterialCosts();
            CreateProductCost();

            //Fill additinal fields with zero
            InitAdditionalFiledValues();

            for (int i = 0; i < ExecutDataTable[0].Rows.Count; i++)
            {
                // Executions are processed in date order; each reads the first order-header row,
                // so the order row must exist when it has executions.
                if (!Execute(ExecutDataTable[0], i, ExecutDataTable[1], MyDORVOTRO_Tools.GetIntValue(ExecutDataTable[2].Rows[0]["OA_AccountsID"].ToString()), MyDORVOTRO_Tools.GetIntValue(ExecutDataTable[2].Rows[0]["NumericDocumentNumber"].ToString()))) return false;
            }
            // Redistribution needs the header's RedistributeTotalCost flag and is skipped without
            // a header row.
            if (ExecutDataTable[2].Rows.Count != 0)
            {
                string ErrorText = "";
                if (!SetProductsPrimeCosts(MyDORVOTRO_Tools.GetBooleanValue(ExecutDataTable[2].Rows[0]["RedistributeTotalCost"].ToString()), MyDORVOTRO_Tools.GetIntValue(ExecutDataTable[2].Rows[0]["NumericDocumentNumber"].ToString()), ref ErrorText))
                {
                    ActiveDatabase.ErrorAdd(51229, "", ErrorText, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                    return false;
                }
            }
            // Only executions with output get their product entries priced.
            var ExecutRows = ExecutDt.Select("Quantity>0");
            for (int i = 0; i < ExecutRows.Length; i++)
            {
                if (!SetProductCost(ExecutRows[i])) return false;
            }

            return true;
        }

        /// <summary>
        /// The query fills these three columns from one source column, so they are zeroed before
        /// FillCostDrivertDt computes them.
        /// </summary>
        private void InitAdditionalFiledValues()
        {
            foreach (DataRow Item in CostDrivertDt.Rows)
            {
                Item["Quantity in register unit"] = 0;
                Item["Coefficient in register unit"] = 0;
                Item["Prime cost"] = 0;
            }
        }

        /// <summary>
        /// Reloads the execution's transaction and sets the debit amount of each stock entry of the
        /// product from the computed unit cost; a negative cost logs 51271 and stops. The
        /// transaction is saved even when the quantity is 0.
        /// </summary>
        Boolean SetProductCost(DataRow ExecutRow)
        {
            if (!BOTransaction.Get(MyDORVOTRO_Tools.GetIntValue(ExecutRow["OA_TransactionsID"].ToString()), ActiveDatabase)) return false;
            if (MyDORVOTRO_Tools.GetDoubleValue(ExecutRow["Quantity"].ToString()) != 0)
            {
                for (int i = 0; i < BOTransaction.EntriesListView.Rows.Count; i++)
                {
                    if (MyDORVOTRO_Tools.GetDoubleValue(BOTransaction.EntriesListView.Rows[i]["Debit stock"].ToString()) > 0)
                    {
                        int OA_ItemsID = MyDORVOTRO_Tools.GetIntValue(BOTransaction.EntriesListView.Rows[i]["OA_ItemsID"].ToString());
                        if (OA_ItemsID == MyDORVOTRO_Tools.GetIntValue(ExecutRow["OA_ItemsID"].ToString()))
                        {
                            var ProductCost = GetRowInMaterialCostsAndCostDrivertDt(OA_ItemsID, MyDORVOTRO_Tools.GetDoubleValue(BOTransaction.EntriesListView.Rows[i]["Debit stock"].ToString()));
                            if (ProductCost < 0)
                            {
                                ActiveDatabase.ErrorAdd(51271, "", ComposeError(MyDORVOTRO_Tools.GetIntValue(ExecutRow["OA_TransactionsID"].ToString())), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                                return false;
                            }
                            BOTransaction.EntriesListView.Rows[i]["Debit amount"] = ProductCost;
                        }
                    }
                }
            }
            if (!BOTransaction.Update(true, true)) return false;
            return true;
        }

        /// <summary>
        /// Cost of a product quantity: (cost from drivers + direct cost) / total output in register
        /// units × quantity, rounded to 8 places, e.g. (200 + 50) / 10 × 4 = 100. Returns 0 for a
        /// zero quantity, an unknown product or zero total output.
        /// </summary>
        private double GetRowInMaterialCostsAndCostDrivertDt(int ProductOA_ItemsID, double ProductQuantity)
        {
            if (ProductQuantity == 0) return 0;
            DataRow[] FoundProduct = ProductCostDt.Select("[OA_ItemsID]=" + ProductOA_ItemsID);
            if (FoundProduct.Length == 0) return 0;

            if (MyDORVOTRO_Tools.GetDoubleValue(FoundProduct[0]["Total quantity in register unit"].ToString()) == 0) return 0;
            return Math.Round((MyDORVOTRO_Tools.GetDoubleValue(FoundProduct[0]["Prime cost by cost driver"].ToString()) + MyDORVOTRO_Tools.GetDoubleValue(FoundProduct[0]["Direct prime cost"].ToString())) / MyDORVOTRO_Tools.GetDoubleValue(FoundProduct[0]["Total quantity in register unit"].ToString()) * ProductQuantity, 8);
        }

        Boolean CheckRedistributinRezult()
        {
            DataRow[] FoundProduct = MaterialCostDt.Select("[Total coefficient]=0 AND [Total prime cost]>0"); //пустий показник на випадок якщо матеріал мав нескрап показник витрати але відсутні вироблені з нього вироби.
            if (FoundProduct.Length != 0)
            {
                ActiveDatabase.ErrorAdd(51182, "", "[OA_ManufacturingExecutionOrderID]=" + OA_ManufacturingExecutionOrderID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Register-unit coefficients come first, then their totals per material, then the split,
        /// because each step reads the one before.
        /// </summary>
        private Boolean SetProductsPrimeCosts(bool RedistributeTotalCost, int ExecutionDocumentNumber, ref string ErrorText)
        {
            FillCostDrivertDt();
            FillTotalCoefficient();
            return FillProductCosts(RedistributeTotalCost, ExecutionDocumentNumber, ref ErrorText);
        }

        /// <summary>
        /// Rows are walked sorted by product so the item is loaded only when the product changes;
        /// the item gives the rate from the driver's unit to the register unit. Quantity in
        /// register unit = quantity × rate, coefficient in register unit = coefficient / that
        /// quantity, e.g. 2 at rate 1.5 gives 3, and coefficient 6 gives 2.
        /// </summary>
        private void FillCostDrivertDt()
        {
            DataRow[] CostDrivers = CostDrivertDt.Select("", "[OA_ItemsIDProduct]");
            string FoundID = "";
            double QuentyEquivalent = 1;
            foreach (DataRow CurrentROW in CostDrivers)
            {
                if (FoundID != CurrentROW["OA_ItemsIDProduct"].ToString())
                {
                    if (!MyItem.Get(MyDORVOTRO_Tools.GetIntValue(CurrentROW["OA_ItemsIDProduct"].ToString()), ActiveDatabase)) QuentyEquivalent = 0;
                    FoundID = CurrentROW["OA_ItemsIDProduct"].ToString();
                }
                QuentyEquivalent = MyItem.StockRegisterRate(MyDORVOTRO_Tools.GetIntValue(CurrentROW["OA_StockUnitsIDProduct"].ToString()));
                CurrentROW["Quantity in register unit"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentROW["Quantity"].ToString()) * QuentyEquivalent;
                if (MyDORVOTRO_Tools.GetDoubleValue(CurrentROW["Quantity in register unit"].ToString()) != 0) CurrentROW["Coefficient in register unit"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentROW["Coefficient"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(CurrentROW["Quantity in register unit"].ToString()); else CurrentROW["Coefficient in register unit"] = 0;
            }
            CostDrivertDt.AcceptChanges();
        }

        /// <summary>
        /// For each material pool, sums the register-unit coefficients of its drivers whose product
        /// was produced, e.g. products A (2) and B (3) give 5; drivers to products without output
        /// are left out, so the pool is split only among produced products.
        /// </summary>
        private void FillTotalCoefficient()
        {
            foreach (DataRow CurrentROW in MaterialCostDt.Rows)
            {
                DataRow[] Materials = CostDrivertDt.Select("[OA_ItemsIDMaterial]=" + CurrentROW["OA_ItemsID"].ToString());
                foreach (DataRow RowMaterial in Materials)
                {
                    var FoundResults = ProductCostDt.Select("[OA_ItemsID]=" + RowMaterial["OA_ItemsIDProduct"].ToString());
                    if (FoundResults.Length != 0)
                    {
                        CurrentROW["Total coefficient"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentROW["Total coefficient"].ToString()) + MyDORVOTRO_Tools.GetDoubleValue(RowMaterial["Coefficient in register unit"].ToString());
                    }
                }
            }
            CostDrivertDt.AcceptChanges();
        }

        /// <summary>
        /// Spreads costs onto products. With no drivers and redistribution on, the total direct
        /// cost is re-split by output quantity; otherwise each material pool is split over its
        /// produced products by coefficient share. Returns false when some material found no
        /// produced product among its drivers; ErrorText names the last unmatched driver seen and
        /// can be set even when the result is true.
        /// </summary>
        private bool FillProductCosts(bool RedistributeTotalCost, int ExecutionDocumentNumber, ref string ErrorText)
        {
            bool AllMaterialsFounded = true;
            double ToTalCost = 0;
            double ToTalQuantity = 0;
            if (CostDrivertDt.Rows.Count == 0 && RedistributeTotalCost == true) // якщо не заповнені драйвери витрат
            {
                foreach (DataRow CurrentRow in ProductCostDt.Rows)
                {
                    ToTalCost = Math.Round(ToTalCost + MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Direct prime cost"].ToString()), 8);
                    ToTalQuantity = Math.Round(ToTalQuantity + MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Total quantity in register unit"].ToString()), 8);
                }
                foreach (DataRow CurrentRow in ProductCostDt.Rows)
                {
                    // e.g. A costs 100 for 10 units and B 50 for 40 units: 150 over 50 units gives
                    // A 30 and B 120, both 3 per unit.
                    if (ToTalQuantity != 0) CurrentRow["Direct prime cost"] = Math.Round((ToTalCost * MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Total quantity in register unit"].ToString())) / ToTalQuantity, 8); else CurrentRow["Direct prime cost"] = 0;
                    CurrentRow["Total prime cost"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Direct prime cost"].ToString()), 8);
                    if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Total quantity in register unit"].ToString()) != 0) CurrentRow["Unit prime cost"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Direct prime cost"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Total quantity in register unit"].ToString()), 8); else CurrentRow["Unit prime cost"] = 0;
                }
            }
            else
            {
                foreach (DataRow CurrentROW in MaterialCostDt.Rows)
                {
                    bool MaterialFounded = false;
                    double TotalCoefficient = MyDORVOTRO_Tools.GetDoubleValue(CurrentROW["Total coefficient"].ToString());
                    double TotalPrimeCost = MyDORVOTRO_Tools.GetDoubleValue(CurrentROW["Total prime cost"].ToString());
                    DataRow[] Materials = CostDrivertDt.Select("[OA_ItemsIDMaterial]=" + CurrentROW["OA_ItemsID"].ToString());
                    for (int i = 0; i < Materials.Length; i++)
                    {
                        DataRow[] FoundResults = ProductCostDt.Select("[OA_ItemsID]=" + Materials[i]["OA_ItemsIDProduct"].ToString());
                        if (FoundResults.Length != 0)
                        {
                            MaterialFounded = true;
                            // Share = pool × coefficient / total coefficient, e.g. pool 500 with
                            // coefficients 2 and 3 gives 200 and 300. The share adds to the
                            // product's driver cost, and its total and unit cost are refreshed,
                            // e.g. direct 50 plus 200 over 10 units gives 25.
                            Materials[i]["Prime cost"] = Math.Round(TotalPrimeCost * MyDORVOTRO_Tools.GetDoubleValue(Materials[i]["Coefficient in register unit"].ToString()) / TotalCoefficient, 8);
                            FoundResults[0]["Prime cost by cost driver"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(FoundResults[0]["Prime cost by cost driver"].ToString()) + MyDORVOTRO_Tools.GetDoubleValue(Materials[i]["Prime cost"].ToString()), 8);
                            FoundResults[0]["Total prime cost"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(FoundResults[0]["Direct prime cost"].ToString()) + MyDORVOTRO_Tools.GetDoubleValue(FoundResults[0]["Prime cost by cost driver"].ToString()), 8);
                            if (MyDORVOTRO_Tools.GetDoubleValue(FoundResults[0]["Total quantity in register unit"].ToString()) != 0) FoundResults[0]["Unit prime cost"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(FoundResults[0]["Total prime cost"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(FoundResults[0]["Total quantity in register unit"].ToString()), 8);
                        }
                        else
                        {
                            ErrorText = "<T>Product in cost driver does not exist in manufacturing execution!</T>" + "\n<T>Product</T> [" + Materials[i]["Product code"].ToString() + "] " + Materials[i]["Product name"].ToString() + "\n<T>Maretial</T> [" + Materials[i]["Material code"].ToString() + "] " + Materials[i]["Material name"].ToString() + "\n<T>Execution order</T> [" + ExecutionDocumentNumber + "]";
                        }
                    }
                    if (!MaterialFounded) AllMaterialsFounded = false;
                }
            }
            MaterialCostDt.AcceptChanges();
            ProductCostDt.AcceptChanges();
            CostDrivertDt.AcceptChanges();

            return AllMaterialsFounded;
        }

        /// <summary>
        /// Creates the columns on first use, otherwise empties the rows, so each posting starts
        /// from zero.
        /// </summary>
        void CreateMaterialCosts()
        {
            if (MaterialCostDt.Columns.Count == 0)
            {
                MaterialCostDt.Columns.Add("OA_ItemsID", typeof(int));
                MaterialCostDt.Columns.Add("Code", typeof(string));
                MaterialCostDt.Columns.Add("Name", typeof(string));
                MaterialCostDt.Columns.Add("Total prime cost", typeof(double));
                MaterialCostDt.Columns.Add("Total coefficient", typeof(double));
            }
            else
            {
                MaterialCostDt.Clear();
            }
        }

        /// <summary>
        /// Same pattern as CreateMaterialCosts for the product cost table.
        /// </summary>
        void CreateProductCost()
        {
            if (ProductCostDt.Columns.Count == 0)
            {
                ProductCostDt.Columns.Add("OA_ItemsID", typeof(int));
                ProductCostDt.Columns.Add("Code", typeof(string));
                ProductCostDt.Columns.Add("Name", typeof(string));
                ProductCostDt.Columns.Add("OA_StockUnitsID", typeof(int));
                ProductCostDt.Columns.Add("Total quantity in register unit", typeof(double));
                ProductCostDt.Columns.Add("Direct prime cost", typeof(double));
                ProductCostDt.Columns.Add("Prime cost by cost driver", typeof(double));
                ProductCostDt.Columns.Add("Total prime cost", typeof(double));
                ProductCostDt.Columns.Add("Unit prime cost", typeof(double));
            }
            else
            {
                ProductCostDt.Clear();
            }
        }

        Boolean CheckWorkInProcessOA_AccountsID(DataTable ExecutDataTable, int OA_ManufacturingExecutionOrderID)
        {
            if (OA_ManufacturingExecutionOrderID == 0) return true;
            bool AccountFounded = false;
            if ((ExecutDataTable.Rows.Count > 0) && (MyDORVOTRO_Tools.GetIntValue(ExecutDataTable.Rows[0][0].ToString()) > 0)) AccountFounded = true;
            if (!AccountFounded)
            {
                ActiveDatabase.ErrorAdd(51182, "", "<T>Specify Work in process account in manufacturing execution orde record.</T>" + "\n[OA_ManufacturingExecutionOrderID]=" + OA_ManufacturingExecutionOrderID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Posts one execution. Delayed executions are skipped and count as success. If the
        /// transaction already has entries they are kept and only their cost is gathered again;
        /// otherwise entries are created, through the work-in-process account when the order has
        /// one or directly on the product account when not, and the new entry ids are written back
        /// to the lines.
        /// </summary>
        private Boolean Execute(DataTable ExecutDataTable, int Index, DataTable MaterialDataTable, int WorkInProcessOA_AccountsID, int ExecutionDocumentNumber)
        {
            if (MyDORVOTRO_Tools.GetBooleanValue(ExecutDataTable.Rows[Index]["Delay"].ToString())) return true;
            if (!BOTransaction.Get(MyDORVOTRO_Tools.GetIntValue(ExecutDataTable.Rows[Index]["OA_TransactionsID"].ToString()), ActiveDatabase)) return false;
            if (BOTransaction.HasEntries) // Якщо вже є заповнені проводки то не перезаписуємо їх а лише перераховуємо собівартість
            {
                if (!RecalculateMaterialCost(ExecutDataTable.Rows[Index])) return false;
            }
            else
            {
                if (WorkInProcessOA_AccountsID != 0)
                {
                    // Lines of this execution with a positive quantity, in sequence order.
                    if (!CreateMaterialEntries(ExecutDataTable.Rows[Index], MaterialDataTable.Select("[OA_TransactionsID]=" + MyDORVOTRO_Tools.GetIntValue(ExecutDataTable.Rows[Index]["OA_TransactionsID"].ToString()) + " AND [Quantity]>0", "[SequenceNumber]"), WorkInProcessOA_AccountsID, ExecutionDocumentNumber)) return false;
                }
                else
                {
                    if (!CreateDirectMaterialEntries(ExecutDataTable.Rows[Index], MaterialDataTable.Select("[OA_TransactionsID]=" + MyDORVOTRO_Tools.GetIntValue(ExecutDataTable.Rows[Index]["OA_TransactionsID"].ToString()) + " AND [Quantity]>0", "[SequenceNumber]"), ExecutionDocumentNumber)) return false;
                }
                SetOA_EntruesID(ExecutDataTable.Rows[Index], MaterialDataTable, WorkInProcessOA_AccountsID);
            }
            return true;
        }

        /// <summary>
        /// Walks the existing non-main entries up to the first one for the product item, adding
        /// material credits, service credits and scrap debits (negated) to the cost tables; then
        /// adds the product's output from its debit entries and saves.
        /// </summary>
        Boolean RecalculateMaterialCost(DataRow ExecutRow)
        {
            double EntryValue = 0;
            if (!BOTransaction.Get(MyDORVOTRO_Tools.GetIntValue(ExecutRow["OA_TransactionsID"].ToString()), ActiveDatabase)) return false;
            for (int i = 0; i < BOTransaction.EntriesListView.Rows.Count; i++)
            {
                if (!MyDORVOTRO_Tools.GetBooleanValue(BOTransaction.EntriesListView.Rows[i]["Main entry"].ToString()))
                {
                    if (MyDORVOTRO_Tools.GetIntValue(BOTransaction.EntriesListView.Rows[i]["OA_ItemsID"].ToString()) == MyDORVOTRO_Tools.GetIntValue(ExecutRow["OA_ItemsID"].ToString())) break; //Коли досягли основного матеріалу - розрахунок собівартості виробленої продції даної номклатури довершений.
                    if (MyDORVOTRO_Tools.GetDoubleValue(BOTransaction.EntriesListView.Rows[i]["Credit quantity"].ToString()) > 0)
                    {
                        // Re-assigns the credit quantity to itself, the same pattern as
                        // RecalculateMaterialUsedQuantity, so column-change handling on the
                        // entries table runs again before Credit equivalent is read.
                        BOTransaction.EntriesListView.Rows[i]["Credit quantity"] = BOTransaction.EntriesListView.Rows[i]["Credit quantity"];
                        EntryValue = MyDORVOTRO_Tools.GetDoubleValue(BOTransaction.EntriesListView.Rows[i]["Credit equivalent"].ToString());
                        AccumulateProductCost(ExecutRow, MyDORVOTRO_Tools.GetIntValue(BOTransaction.EntriesListView.Rows[i]["OA_ItemsID"].ToString()), EntryValue);
                    }
                    else if (MyDORVOTRO_Tools.GetDoubleValue(BOTransaction.EntriesListView.Rows[i]["Credit equivalent"].ToString()) > 0) // Якщо проводка нескладова і на кредиті
                    {
                        EntryValue = MyDORVOTRO_Tools.GetDoubleValue(BOTransaction.EntriesListView.Rows[i]["Credit equivalent"].ToString());
                        // A credit without quantity is a service; its cost is matched to drivers
                        // by the expense account.
                        AccumulateProductCost(ExecutRow, 0, EntryValue, MyDORVOTRO_Tools.GetIntValue(BOTransaction.EntriesListView.Rows[i]["OA_AccountsID"].ToString()));
                    }
                    else if (MyDORVOTRO_Tools.GetDoubleValue(BOTransaction.EntriesListView.Rows[i]["Debit quantity"].ToString()) > 0) // Якщо проводка матеріальна на дебеті
                    {
                        EntryValue = MyDORVOTRO_Tools.GetDoubleValue(BOTransaction.EntriesListView.Rows[i]["Debit equivalent"].ToString()) * -1;
                        AccumulateProductCost(ExecutRow, MyDORVOTRO_Tools.GetIntValue(BOTransaction.EntriesListView.Rows[i]["OA_ItemsID"].ToString()), EntryValue);
                    }
                }
            }
            if (MyDORVOTRO_Tools.GetDoubleValue(ExecutRow["Quantity"].ToString()) != 0)
            {
                for (int i = 0; i < BOTransaction.EntriesListView.Rows.Count; i++)
                {
                    if (!MyDORVOTRO_Tools.GetBooleanValue(BOTransaction.EntriesListView.Rows[i]["Main entry"].ToString())) // основна проведка в цьому алгоритмі не зачіпається
                    {
                        if ((MyDORVOTRO_Tools.GetDoubleValue(BOTransaction.EntriesListView.Rows[i]["Debit quantity"].ToString()) > 0) && (MyDORVOTRO_Tools.GetIntValue(BOTransaction.EntriesListView.Rows[i]["OA_ItemsID"].ToString()) == MyDORVOTRO_Tools.GetIntValue(ExecutRow["OA_ItemsID"].ToString()))) // Коли дебет, і матеріали виробу співпали
                        {
                            // Calling with the product id and zero cost makes sure the product, or
                            // its driver's material, has a row in the cost tables.
                            AccumulateProductCost(ExecutRow, 0, 0, 0, MyDORVOTRO_Tools.GetIntValue(ExecutRow["OA_ItemsID"].ToString()));
                            AccumulateProductQuantity(MyDORVOTRO_Tools.GetIntValue(ExecutRow["OA_ItemsID"].ToString()), MyDORVOTRO_Tools.GetDoubleValue(BOTransaction.EntriesListView.Rows[i]["Debit stock"].ToString()));
                        }
                    }
                }
            }
            if (!BOTransaction.Update(true, true)) return false;
            return true;
        }

        /// <summary>
        /// Sets the flags for scrap and non-scrap lines it finds; it never clears them, so callers
        /// start them false.
        /// </summary>
        void WhatMaterisExists(DataRow[] Maretials, ref bool ExistMaterialsMOH, ref bool ExistScrap)
        {
            for (int i = 0; i < Maretials.Length; i++)
            {
                if (MyDORVOTRO_Tools.GetBooleanValue(Maretials[i]["IsAScrap"].ToString())) ExistScrap = true; else ExistMaterialsMOH = true;
            }
        }

        /// <summary>
        /// Work-in-process posting. Non-scrap lines are credited from their material or service
        /// accounts and scrap lines debited at their recorded prime cost, each against main entries
        /// on the work-in-process account, one per run of lines in the same cost centre; the output
        /// is then debited to the product account. Every amount also goes into the cost tables.
        /// </summary>
        Boolean CreateMaterialEntries(DataRow ExecutRow, DataRow[] Maretials, int WorkInProcessOA_AccountsID, int ExecutionDocumentNumber)
        {
            if (!CheckProductInfo(ExecutRow)) return false;
            // Ties each created entry to its line's sequence number, with -1 for main entries;
            // SetOA_EntruesID reads it after the save.
            if (!BOTransaction.EntriesListView.Columns.Contains("ManagerialSequenceNumber")) BOTransaction.EntriesListView.Columns.Add("ManagerialSequenceNumber", typeof(int));
            DataRow Entryrow;
            int MaterialAccountID;
            Boolean ExistScrap = false;
            Boolean ExistMaterialsMOH = false;

            WhatMaterisExists(Maretials, ref ExistMaterialsMOH, ref ExistScrap);
            if (Maretials.Length > 0)
            {
                // Date and number of the posted transaction come from the execution and its order.
                BOTransaction.TransactionDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)ExecutRow["TransactionDate"], true);
                BOTransaction.TransactionDocumentNumber = ExecutionDocumentNumber.ToString();
                if (ExistMaterialsMOH) // процес який обробляє всі матеріали крім скрапу
                {
                    int LastIndex = -1;
                    for (int i = 0; i < Maretials.Length; i++)
                    {
                        if (!MyDORVOTRO_Tools.GetBooleanValue(Maretials[i]["IsAScrap"].ToString()))
                        {
                            if (!CheckMaterialInfo(Maretials[i])) return false;
                            // A main entry starts whenever the cost centre differs from the
                            // previous line's, e.g. centres 5, 5, 7, 5 give main entries before
                            // the first, third and fourth line.
                            if (LastIndex != MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_CostCentreID"].ToString()))
                            {
                                Entryrow = BOTransaction.EntriesListView.NewRow();
                                Entryrow["ManagerialSequenceNumber"] = -1;
                                Entryrow["OA_AccountsID"] = WorkInProcessOA_AccountsID;
                                Entryrow["OA_CostCentreID"] = Maretials[i]["OA_CostCentreID"];
                                Entryrow["Main entry"] = true;
                                BOTransaction.EntriesListView.Rows.Add(Entryrow);
                                LastIndex = MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_CostCentreID"].ToString());
                            }
                            if (MyDORVOTRO_Tools.GetIntValue(Maretials[i]["ItemType"].ToString()) != (int)ItemTypeENUM.Service) // Для матеріальних витрат
                            {
                                if (MyDORVOTRO_Tools.GetIntValue(Maretials[i]["MaterialOA_AccountsID"].ToString()) != 0) // Якщо в предка вказано явно
                                {
                                    // With an account set on the line, the material account is
                                    // resolved from it as parent for this item; otherwise from the
                                    // item's own account code below.
                                    MaterialAccountID = MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(Maretials[i]["MaterialOA_AccountsID"].ToString()), AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_ItemsID"].ToString()), ActiveDatabase, false);
                                    if (MaterialAccountID == 0)
                                    {
                                        ActiveDatabase.ErrorAdd(51184, "", "<T>Parent account</T> [" + MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + Maretials[i]["MaterialOA_AccountsID"].ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) + "]" + "\n" + ComposeError(0, MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_ManagerialEntriesID"].ToString())), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                                        return false;
                                    }
                                }
                                else
                                {
                                    MaterialAccountID = MyAccount.GetItemAccountByParent(Maretials[i]["Account"].ToString(), MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_ItemsID"].ToString()), ActiveDatabase, false);
                                    if (MaterialAccountID == 0)
                                    {
                                        ActiveDatabase.ErrorAdd(51184, "", "<T>Parent account</T>[" + Maretials[i]["Account"].ToString() + "]" + "\n" + ComposeError(0, MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_ManagerialEntriesID"].ToString())), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                                        return false;
                                    }
                                }
                                Entryrow = BOTransaction.EntriesListView.NewRow();
                                Entryrow["ManagerialSequenceNumber"] = Maretials[i]["SequenceNumber"];
                                Entryrow["OA_AccountsID"] = MaterialAccountID;
                                Entryrow["OA_CostCentreID"] = Maretials[i]["OA_CostCentreID"];
                                Entryrow["OA_StockUnitsID"] = Maretials[i]["OA_StockUnitsID"];
                                BOTransaction.EntriesListView.Rows.Add(Entryrow);
                                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit quantity"] = Maretials[i]["Quantity"];
                            }
                            if (MyDORVOTRO_Tools.GetIntValue(Maretials[i]["ItemType"].ToString()) == (int)ItemTypeENUM.Service) // Для витрат на послуги
                            {
                                if (MyDORVOTRO_Tools.GetIntValue(Maretials[i]["MaterialOA_AccountsID"].ToString()) != 0) // Якщо в предка вказано явно
                                {
                                    if (!MyAccount.Get(MyDORVOTRO_Tools.GetIntValue(Maretials[i]["MaterialOA_AccountsID"].ToString()), ActiveDatabase))
                                    {
                                        ActiveDatabase.ErrorAdd(51184, "", "<T>Account</T> [" + MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + Maretials[i]["MaterialOA_AccountsID"].ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) + "]" + "\n" + ComposeError(0, MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_ManagerialEntriesID"].ToString())), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                                        return false;
                                    }
                                }
                                else
                                {
                                    if (!MyAccount.Get(Maretials[i]["Account"].ToString(), ActiveDatabase))
                                    {
                                        ActiveDatabase.ErrorAdd(51184, "", "<T>Account</T>[" + Maretials[i]["Account"].ToString() + "]" + "\n" + ComposeError(0, MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_ManagerialEntriesID"].ToString())), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                                        return false;
                                    }
                                }
                                Entryrow = BOTransaction.EntriesListView.NewRow();
                                Entryrow["ManagerialSequenceNumber"] = Maretials[i]["SequenceNumber"];
                                Entryrow["OA_AccountsID"] = MyAccount.ID;
                                Entryrow["OA_CostCentreID"] = Maretials[i]["OA_CostCentreID"];
                                BOTransaction.EntriesListView.Rows.Add(Entryrow);
                                // For services the line's Quantity column carries the amount,
                                // credited as money rather than stock.
                                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = Maretials[i]["Quantity"];
                            }
                            // The credit equivalent is read back from the entry just added and
                            // charged to the product or to its driver pool.
                            AccumulateProductCost(ExecutRow, MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_ItemsID"].ToString()), MyDORVOTRO_Tools.GetDoubleValue(BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit equivalent"].ToString()));
                        }
                    }
                }
                if (ExistScrap) // процес який обробляє скрап
                {
                    // Scrap always starts with a new main entry, even in the same cost centre as
                    // the last material line.
                    int LastIndex = -1;
                    for (int i = 0; i < Maretials.Length; i++)
                    {
                        if (MyDORVOTRO_Tools.GetBooleanValue(Maretials[i]["IsAScrap"].ToString()))// Скрап
                        {
                            if (MyDORVOTRO_Tools.GetIntValue(Maretials[i]["ItemType"].ToString()) == (int)ItemTypeENUM.Service)
                            {
                                ActiveDatabase.ErrorAdd(51269, "", ComposeError(0, MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_ManagerialEntriesID"].ToString())), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                                return false;
                            }
                            if (!CheckMaterialInfo(Maretials[i])) return false;
                            // Scrap must carry a prime cost, since it is posted at that cost.
                            if (MyDORVOTRO_Tools.GetDoubleValue(Maretials[i]["PrimeCost"].ToString()) == 0)
                            {
                                ActiveDatabase.ErrorAdd(51270, "", ComposeError(0, MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_ManagerialEntriesID"].ToString())), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                                return false;
                            }

                            if (LastIndex != MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_CostCentreID"].ToString()))
                            {
                                Entryrow = BOTransaction.EntriesListView.NewRow();
                                Entryrow["ManagerialSequenceNumber"] = -1;
                                Entryrow["OA_AccountsID"] = WorkInProcessOA_AccountsID;
                                Entryrow["OA_CostCentreID"] = Maretials[i]["OA_CostCentreID"];
                                Entryrow["Main entry"] = true;
                                BOTransaction.EntriesListView.Rows.Add(Entryrow);
                                LastIndex = MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_CostCentreID"].ToString());
                            }

                            if (MyDORVOTRO_Tools.GetIntValue(Maretials[i]["ItemType"].ToString()) != (int)ItemTypeENUM.Service)
                            {
                                if (MyDORVOTRO_Tools.GetIntValue(Maretials[i]["MaterialOA_AccountsID"].ToString()) != 0)
                                {
                                    MaterialAccountID = MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(Maretials[i]["MaterialOA_AccountsID"].ToString()), AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_ItemsID"].ToString()), ActiveDatabase, false);
                                    if (MaterialAccountID == 0)
                                    {
                                        ActiveDatabase.ErrorAdd(51184, "", "<T>Parent account</T> [" + MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + Maretials[i]["MaterialOA_AccountsID"].ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) + "]" + "\n" + ComposeError(0, MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_ManagerialEntriesID"].ToString())), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                                        return false;
                                    }
                                }
                                else
                                {
                                    MaterialAccountID = MyAccount.GetItemAccountByParent(Maretials[i]["Account"].ToString(), MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_ItemsID"].ToString()), ActiveDatabase, true);
                                    if (MaterialAccountID == 0)
                                    {
                                        ActiveDatabase.ErrorAdd(51184, "", ComposeError(0, MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_ManagerialEntriesID"].ToString())), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                                        return false;
                                    }
                                }
                                Entryrow = BOTransaction.EntriesListView.NewRow();
                                Entryrow["ManagerialSequenceNumber"] = Maretials[i]["SequenceNumber"];
                                Entryrow["OA_AccountsID"] = MaterialAccountID;
                                Entryrow["OA_CostCentreID"] = Maretials[i]["OA_CostCentreID"];
                                Entryrow["OA_StockUnitsID"] = Maretials[i]["OA_StockUnitsID"];
                                BOTransaction.EntriesListView.Rows.Add(Entryrow);
                                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Amount calculation type"] = 0;
                                // Scrap entries take their debit amount from the line's recorded
                                // prime cost together with its quantity.
                                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = Maretials[i]["PrimeCost"];
                                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit quantity"] = Maretials[i]["Quantity"];
                            }

                            // Scrap taken back into stock lowers the product cost, so its debit
                            // equivalent is added negated.
                            var EntryValue = MyDORVOTRO_Tools.GetDoubleValue(BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit equivalent"].ToString()) * -1;
                            AccumulateProductCost(ExecutRow, MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_ItemsID"].ToString()), EntryValue);
                        }
                    }
                }
            }
            // Called with the material entries in place, before the output entries are added.
            BOTransaction.CorrectDisbalanceAndCheckProperties(true);

            if (MyDORVOTRO_Tools.GetDoubleValue(ExecutRow["Quantity"].ToString()) != 0)
            {
                // The output goes to the product's item account resolved from its Account code.
                MaterialAccountID = MyAccount.GetItemAccountByParent(ExecutRow["Account"].ToString(), MyDORVOTRO_Tools.GetIntValue(ExecutRow["OA_ItemsID"].ToString()), ActiveDatabase, true);
                if (MaterialAccountID == 0)
                {
                    ActiveDatabase.ErrorAdd(51184, "", ComposeError(MyDORVOTRO_Tools.GetIntValue(ExecutRow["OA_TransactionsID"].ToString())), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                    return false;
                }
                BOTransaction.TransactionDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)ExecutRow["TransactionDate"], true);
                BOTransaction.TransactionDocumentNumber = ExecutionDocumentNumber.ToString();
                Entryrow = BOTransaction.EntriesListView.NewRow();
                Entryrow["OA_AccountsID"] = WorkInProcessOA_AccountsID;
                Entryrow["OA_CostCentreID"] = ExecutRow["OA_CostCentreID"];
                Entryrow["Main entry"] = true;
                BOTransaction.EntriesListView.Rows.Add(Entryrow);
                Entryrow = BOTransaction.EntriesListView.NewRow();
                Entryrow["OA_AccountsID"] = MaterialAccountID;
                Entryrow["OA_CostCentreID"] = ExecutRow["OA_CostCentreID"];
                Entryrow["OA_StockUnitsID"] = ExecutRow["OA_StockUnitsID"];
                Entryrow["Debit quantity"] = ExecutRow["Quantity"];
                BOTransaction.EntriesListView.Rows.Add(Entryrow);
                // Output is counted in register units (Debit stock) for the unit cost calculation.
                AccumulateProductQuantity(MyDORVOTRO_Tools.GetIntValue(ExecutRow["OA_ItemsID"].ToString()), MyDORVOTRO_Tools.GetDoubleValue(BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit stock"].ToString()));
            }

            // Saved only when something was posted.
            if ((Maretials.Length > 0) || (MyDORVOTRO_Tools.GetDoubleValue(ExecutRow["Quantity"].ToString()) != 0))
            {
                if (!BOTransaction.Update(true, false)) return false;
            }
            return true;
        }

        /// <summary>
        /// Posting without a work-in-process account: the product account takes the main entries
        /// directly, debited with the output, and materials are credited against it; scrap lines
        /// get their own main entry. Nothing is added to the cost tables on this path.
        /// </summary>
        Boolean CreateDirectMaterialEntries(DataRow ExecutRow, DataRow[] Maretials, int ExecutionDocumentNumber)
        {
            if (!CheckProductInfo(ExecutRow)) return false;
            int ProductAccountsID = 0;
            // The product account is resolved before any entry is made; 0 stops with error 51184.
            if (MyDORVOTRO_Tools.GetIntValue(ExecutRow["Item type"].ToString()) == (int)ItemTypeENUM.Service) ProductAccountsID = MyDORVOTRO_Tools.GetIntValue(ExecutRow["Account"].ToString()); else ProductAccountsID = MyAccount.GetItemAccountByParent(ExecutRow["Account"].ToString(), MyDORVOTRO_Tools.GetIntValue(ExecutRow["OA_ItemsID"].ToString()), ActiveDatabase, true);
            if (ProductAccountsID == 0)
            {
                ActiveDatabase.ErrorAdd(51184, "", ComposeError(MyDORVOTRO_Tools.GetIntValue(ExecutRow["OA_TransactionsID"].ToString())), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }
            if (!BOTransaction.EntriesListView.Columns.Contains("ManagerialSequenceNumber")) BOTransaction.EntriesListView.Columns.Add("ManagerialSequenceNumber", typeof(int));
            DataRow Entryrow;
            int MaterialAccountID;

            Boolean ExistScrap = false;
            Boolean ExistMaterialsMOH = false;
            WhatMaterisExists(Maretials, ref ExistMaterialsMOH, ref ExistScrap);

            if (Maretials.Length > 0)
            {
                BOTransaction.TransactionDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)ExecutRow["TransactionDate"], true);
                BOTransaction.TransactionDocumentNumber = ExecutionDocumentNumber.ToString();
                if (ExistMaterialsMOH) // процес який обробляє всі матеріали крім скрапу
                {
                    Entryrow = BOTransaction.EntriesListView.NewRow();
                    Entryrow["ManagerialSequenceNumber"] = -1;
                    Entryrow["OA_AccountsID"] = ProductAccountsID;
                    Entryrow["OA_CostCentreID"] = ExecutRow["OA_CostCentreID"];
                    Entryrow["OA_StockUnitsID"] = ExecutRow["OA_StockUnitsID"];
                    Entryrow["Debit quantity"] = ExecutRow["Quantity"];
                    Entryrow["Main entry"] = true;
                    BOTransaction.EntriesListView.Rows.Add(Entryrow);
                    for (int i = 0; i < Maretials.Length; i++)
                    {
                        if (!MyDORVOTRO_Tools.GetBooleanValue(Maretials[i]["IsAScrap"].ToString()))
                        {
                            if (!CheckMaterialInfo(Maretials[i])) return false;
                            if (MyDORVOTRO_Tools.GetIntValue(Maretials[i]["ItemType"].ToString()) != (int)ItemTypeENUM.Service)
                            {
                                MaterialAccountID = MyAccount.GetItemAccountByParent(Maretials[i]["Account"].ToString(), MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_ItemsID"].ToString()), ActiveDatabase, false);
                                if (MaterialAccountID == 0)
                                {
                                    ActiveDatabase.ErrorAdd(51184, "", ComposeError(0, MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_ManagerialEntriesID"].ToString())), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                                    return false;
                                }
                                Entryrow = BOTransaction.EntriesListView.NewRow();
                                Entryrow["ManagerialSequenceNumber"] = Maretials[i]["SequenceNumber"];
                                Entryrow["OA_AccountsID"] = MaterialAccountID;
                                Entryrow["OA_CostCentreID"] = Maretials[i]["OA_CostCentreID"];
                                Entryrow["OA_StockUnitsID"] = Maretials[i]["OA_StockUnitsID"];
                                BOTransaction.EntriesListView.Rows.Add(Entryrow);
                                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit quantity"] = Maretials[i]["Quantity"];
                            }
                            if (MyDORVOTRO_Tools.GetIntValue(Maretials[i]["ItemType"].ToString()) == (int)ItemTypeENUM.Service)
                            {
                                if (!MyAccount.Get(Maretials[i]["Account"].ToString(), ActiveDatabase))
                                {
                                    ActiveDatabase.ErrorAdd(51184, "", ComposeError(0, MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_ManagerialEntriesID"].ToString())), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                                    return false;
                                }
                                Entryrow = BOTransaction.EntriesListView.NewRow();
                                Entryrow["ManagerialSequenceNumber"] = Maretials[i]["SequenceNumber"];
                                Entryrow["OA_AccountsID"] = MyAccount.ID;
                                Entryrow["OA_CostCentreID"] = Maretials[i]["OA_CostCentreID"];
                                BOTransaction.EntriesListView.Rows.Add(Entryrow);
                                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = Maretials[i]["Quantity"];
                            }
                        }
                    }
                }
                if (ExistScrap) // процес який обробляє скрап
                {
                    // Scrap main entry on the product account, without a quantity.
                    Entryrow = BOTransaction.EntriesListView.NewRow();
                    Entryrow["ManagerialSequenceNumber"] = -1;
                    Entryrow["OA_AccountsID"] = ProductAccountsID;
                    Entryrow["OA_CostCentreID"] = ExecutRow["OA_CostCentreID"];
                    Entryrow["OA_StockUnitsID"] = ExecutRow["OA_StockUnitsID"];
                    Entryrow["Main entry"] = true;
                    BOTransaction.EntriesListView.Rows.Add(Entryrow);
                    for (int i = 0; i < Maretials.Length; i++)
                    {
                        if (MyDORVOTRO_Tools.GetBooleanValue(Maretials[i]["IsAScrap"].ToString()))// Скрап
                        {
                            if (MyDORVOTRO_Tools.GetIntValue(Maretials[i]["ItemType"].ToString()) == (int)ItemTypeENUM.Service)
                            {
                                ActiveDatabase.ErrorAdd(51269, "", ComposeError(0, MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_ManagerialEntriesID"].ToString())), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                                return false;
                            }
                            if (!CheckMaterialInfo(Maretials[i])) return false;
                            if (MyDORVOTRO_Tools.GetDoubleValue(Maretials[i]["PrimeCost"].ToString()) == 0)
                            {
                                ActiveDatabase.ErrorAdd(51270, "", ComposeError(0, MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_ManagerialEntriesID"].ToString())), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                                return false;
                            }
                            MaterialAccountID = MyAccount.GetItemAccountByParent(Maretials[i]["Account"].ToString(), MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_ItemsID"].ToString()), ActiveDatabase, true);
                            if (MaterialAccountID == 0)
                            {
                                ActiveDatabase.ErrorAdd(51184, "", ComposeError(0, MyDORVOTRO_Tools.GetIntValue(Maretials[i]["OA_ManagerialEntriesID"].ToString())), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                                return false;
                            }
                            Entryrow = BOTransaction.EntriesListView.NewRow();

                            Entryrow["ManagerialSequenceNumber"] = Maretials[i]["SequenceNumber"];
                            Entryrow["OA_AccountsID"] = MaterialAccountID;
                            Entryrow["OA_CostCentreID"] = Maretials[i]["OA_CostCentreID"];
                            Entryrow["OA_StockUnitsID"] = Maretials[i]["OA_StockUnitsID"];
                            BOTransaction.EntriesListView.Rows.Add(Entryrow);
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Amount calculation type"] = 0;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = Maretials[i]["PrimeCost"];
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit quantity"] = Maretials[i]["Quantity"];
                        }
                    }
                }
            }
            BOTransaction.CorrectDisbalanceAndCheckProperties(true);
            if (!BOTransaction.Update(true, false)) return false;
            return true;
        }

        /// <summary>
        /// After the save, links each line to the entry created for it by matching sequence
        /// numbers, skipping main entries (-1), and stores the product's output entry on the
        /// transaction. Links are written with UPDATE statements inside the open database
        /// transaction.
        /// </summary>
        void SetOA_EntruesID(DataRow ExecutRow, DataTable MaterialDataTable, int WorkInProcessOA_AccountsID)
        {
            if (BOTransaction.EntriesListView.Columns.Contains("ManagerialSequenceNumber"))
            {
                for (int i = 0; i < BOTransaction.EntriesListView.Rows.Count; i++)
                {
                    int SequenceNumber = MyDORVOTRO_Tools.GetIntValue(BOTransaction.EntriesListView.Rows[i]["ManagerialSequenceNumber"].ToString());
                    if (SequenceNumber >= 0)
                    {
                        DataRow[] FoundRows = MaterialDataTable.Select("[OA_TransactionsID]=" + MyDORVOTRO_Tools.GetIntValue(ExecutRow["OA_TransactionsID"].ToString()) + " AND [SequenceNumber]=" + SequenceNumber.ToString());
                        if (FoundRows.Length > 0) MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_ManagerialEntries] SET [OA_EntriesID]=" + BOTransaction.EntriesListView.Rows[i]["OA_EntriesID"].ToString() + " WHERE [OA_ManagerialEntriesID]=" + FoundRows[0]["OA_ManagerialEntriesID"].ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    }
                }
            }
            if (WorkInProcessOA_AccountsID != 0)
            {
                // With work in process the output entry is the last entry with a debit quantity;
                // it is linked only if it is for the product, and the search stops at the first
                // such entry either way.
                for (int i = BOTransaction.EntriesListView.Rows.Count - 1; i >= 0; i--)
                {
                    if (MyDORVOTRO_Tools.GetDoubleValue(BOTransaction.EntriesListView.Rows[i]["Debit quantity"].ToString()) > 0)
                    {
                        if (MyDORVOTRO_Tools.GetIntValue(BOTransaction.EntriesListView.Rows[i]["OA_ItemsID"].ToString()) == MyDORVOTRO_Tools.GetIntValue(ExecutRow["OA_ItemsID"].ToString()))
                        {
                            MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Transactions] SET [OA_EntriesIDProduct]=" + BOTransaction.EntriesListView.Rows[i]["OA_EntriesID"].ToString() + " WHERE [OA_TransactionsID]=" + MyDORVOTRO_Tools.GetIntValue(ExecutRow["OA_TransactionsID"].ToString()), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                        }
                        break;
                    }
                }
            }
            else
            {
                // Without work in process the first entry is the product's main entry.
                if (BOTransaction.EntriesListView.Rows.Count > 0) MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Transactions] SET [OA_EntriesIDProduct]=" + BOTransaction.EntriesListView.Rows[0]["OA_EntriesID"].ToString() + " WHERE [OA_TransactionsID]=" + MyDORVOTRO_Tools.GetIntValue(ExecutRow["OA_TransactionsID"].ToString()), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }

        /// <summary>
        /// Adds output in register units to the product's row, creating it on first use; sums are
        /// rounded to 8 places.
        /// </summary>
        private void AccumulateProductQuantity(int ProductOA_ItemsID, double ProductQuantity)
        {
            int Index = MyDORVOTRO_Tools.FindInDataTable(ProductCostDt, "OA_ItemsID", ProductOA_ItemsID.ToString(), 0, false);
            if (Index == -1)
            {
                DataRow CostRow = ProductCostDt.NewRow();
                CostRow["OA_ItemsID"] = ProductOA_ItemsID;
                CostRow["Total quantity in register unit"] = ProductQuantity;
                ProductCostDt.Rows.Add(CostRow);
            }
            else
            {
                ProductCostDt.Rows[Index]["Total quantity in register unit"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(ProductCostDt.Rows[Index]["Total quantity in register unit"].ToString()) + ProductQuantity, 8);
            }
        }

        /// <summary>
        /// Executions need a product item and a product account.
        /// </summary>
        Boolean CheckProductInfo(DataRow ExecutRow)
        {
            if (MyDORVOTRO_Tools.GetIntValue(ExecutRow["OA_ItemsID"].ToString()) == 0)
            {
                ActiveDatabase.ErrorAdd(51183, "", ComposeError(MyDORVOTRO_Tools.GetIntValue(ExecutRow["OA_TransactionsID"].ToString())), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            if (MyDORVOTRO_Tools.GetStringValue(ExecutRow["Account"].ToString()) == "")
            {
                ActiveDatabase.ErrorAdd(51163, "", ComposeError(MyDORVOTRO_Tools.GetIntValue(ExecutRow["OA_TransactionsID"].ToString())), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Non-service lines need an item and an account; services are not checked here.
        /// </summary>
        Boolean CheckMaterialInfo(DataRow Maretials)
        {
            if (MyDORVOTRO_Tools.GetIntValue(Maretials["ItemType"].ToString()) != (int)ItemTypeENUM.Service)
            {
                if (MyDORVOTRO_Tools.GetIntValue(Maretials["OA_ItemsID"].ToString()) == 0)
                {
                    ActiveDatabase.ErrorAdd(51187, "", ComposeError(0, MyDORVOTRO_Tools.GetIntValue(Maretials["OA_ManagerialEntriesID"].ToString())), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                    return false;
                }
                if (MyDORVOTRO_Tools.GetStringValue(Maretials["Account"].ToString()) == "")
                {
                    ActiveDatabase.ErrorAdd(51163, "", ComposeError(0, MyDORVOTRO_Tools.GetIntValue(Maretials["OA_ManagerialEntriesID"].ToString())), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds readable context for an error: order number, date and product for an execution,
        /// or order number, date, line id and material for a line. Expects the id to match a row.
        /// Returns empty when both ids are 0.
        /// </summary>
        private string ComposeError(int OA_TransactionsID = 0, int OA_ManagerialEntriesID = 0)
        {
            DataTable ErrorReturn = new DataTable();
            if (OA_TransactionsID != 0)
            {
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [O].[NumericDocumentNumber],[T].[TransactionDate],[I].[Code],[I].[Name] FROM [OA_Items] AS [I] RIGHT JOIN([OA_ManufacturingExecutionOrder] AS [O] RIGHT JOIN [OA_Transactions] AS [T]  ON [O].[OA_ManufacturingExecutionOrderID] = [T].[OA_ManufacturingExecutionOrderID]) ON [I].[OA_ItemsID] = [T].[OA_ItemsID] WHERE [T].[OA_TransactionsID]=" + OA_TransactionsID, ErrorReturn, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                var ErrorTextTransactioID = "<T>Execution order document number</T> [" + ErrorReturn.Rows[0]["NumericDocumentNumber"] + "]" + "\n" + "<T>Date</T> [" + ErrorReturn.Rows[0]["TransactionDate"] + "]" + "\n" + "<T>Item</T> [" + ErrorReturn.Rows[0]["Code"] + " - " + ErrorReturn.Rows[0]["Name"] + "]";
                ErrorReturn = null;
                return ErrorTextTransactioID;
            }
            if (OA_ManagerialEntriesID != 0)
            {
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [O].[NumericDocumentNumber],[T].[TransactionDate],[E].[SequenceNumber],[I].[Code],[I].[Name] FROM [OA_Items] AS [I] RIGHT JOIN([OA_ManufacturingExecutionOrder] AS [O] RIGHT JOIN([OA_Transactions] AS [T] RIGHT JOIN [OA_ManagerialEntries] AS [E]  ON [T].[OA_TransactionsID] = [E].[OA_TransactionsID]) ON [O].[OA_ManufacturingExecutionOrderID] = [T].[OA_ManufacturingExecutionOrderID]) ON [I].[OA_ItemsID] = [E].[OA_ItemsID] WHERE [E].[OA_ManagerialEntriesID]=" + OA_ManagerialEntriesID, ErrorReturn, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                var ErrorTextOA_ManagerialEntriesID = "<T>Execution order document number</T> [" + ErrorReturn.Rows[0]["NumericDocumentNumber"] + "]" + "\n" + "<T>Date</T> [" + ErrorReturn.Rows[0]["TransactionDate"] + "]" + "\n" + "<T>OA_ManagerialEntriesID</T> [" + OA_ManagerialEntriesID + "]" + "\n" + "<T>Item</T> [" + ErrorReturn.Rows[0]["Code"] + " - " + ErrorReturn.Rows[0]["Name"] + "]";
                ErrorReturn = null;
                return ErrorTextOA_ManagerialEntriesID;
            }
            ErrorReturn = null;
            return "";
        }

        /// <summary>
        /// Routes a cost: a product id selects its drivers, else an expense account, else a
        /// material item. Without a matching driver the cost becomes direct cost of the executed
        /// product; with one it goes into the pool of the first matching driver's material, and the
        /// product row is created if missing without adding cost.
        /// </summary>
        private void AccumulateProductCost(DataRow ExecutRow, int MaterialOA_ItemsID, double MaterialCost, int OA_AccountsIDExpence = 0, int ProductOA_ItemsID = 0)
        {
            int iMaterialOA_ItemsID = 0;
            DataRow[] FoundRows;
            if (ProductOA_ItemsID != 0) FoundRows = CostDrivertDt.Select("[OA_ItemsIDProduct]=" + ProductOA_ItemsID);
            else
            {
                if (OA_AccountsIDExpence != 0) FoundRows = CostDrivertDt.Select("[OA_AccountsIDMaterial]=" + OA_AccountsIDExpence);
                else FoundRows = CostDrivertDt.Select("[OA_ItemsIDMaterial]=" + MaterialOA_ItemsID);
            }
            if (FoundRows.Length != 0) iMaterialOA_ItemsID = MyDORVOTRO_Tools.GetIntValue(FoundRows[0]["OA_ItemsIDMaterial"].ToString());

            if (FoundRows.Length == 0)
            {
                SaveProductCost(MyDORVOTRO_Tools.GetIntValue(ExecutRow["OA_ItemsID"].ToString()), MyDORVOTRO_Tools.GetStringValue(ExecutRow["Item code"].ToString()), MyDORVOTRO_Tools.GetStringValue(ExecutRow["Item name"].ToString()), MaterialCost, 0);
            }
            else
            {
                SaveMaterialCost(iMaterialOA_ItemsID, FoundRows[0]["Material code"].ToString(), FoundRows[0]["Material name"].ToString(), MaterialCost);
                SaveProductCost(MyDORVOTRO_Tools.GetIntValue(ExecutRow["OA_ItemsID"].ToString()), MyDORVOTRO_Tools.GetStringValue(ExecutRow["Item code"].ToString()), MyDORVOTRO_Tools.GetStringValue(ExecutRow["Item name"].ToString()), 0, MaterialCost);
            }
        }

        /// <summary>
        /// Adds to a material's pool, creating the row on first use; sums are rounded to 8 places.
        /// </summary>
        void SaveMaterialCost(int iMaterialOA_ItemsID, string MaterialCode, string MaterialName, double MaterialCost)
        {
            int Index = MyDORVOTRO_Tools.FindInDataTable(MaterialCostDt, "OA_ItemsID", iMaterialOA_ItemsID.ToString(), 0, false);
            if (Index == -1)
            {
                DataRow CostRow = MaterialCostDt.NewRow();
                CostRow["OA_ItemsID"] = iMaterialOA_ItemsID;
                CostRow["Total prime cost"] = MaterialCost;
                CostRow["Code"] = MaterialCode;
                CostRow["Name"] = MaterialName;
                MaterialCostDt.Rows.Add(CostRow);
            }
            else
            {
                MaterialCostDt.Rows[Index]["Total prime cost"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(MaterialCostDt.Rows[Index]["Total prime cost"].ToString()) + MaterialCost, 8);
            }
        }

        /// <summary>
        /// Adds to a product's direct cost, creating the row on first use; sums are rounded to 8
        /// places.
        /// </summary>
        void SaveProductCost(int ProductOA_ItemsID, string ProductCode, string ProductName, double DirectProductCost, double IndirectProductCost)
        {
            int Index = MyDORVOTRO_Tools.FindInDataTable(ProductCostDt, "OA_ItemsID", ProductOA_ItemsID.ToString(), 0, false);
            if (Index == -1)
            {
                DataRow CostRow = ProductCostDt.NewRow();
                CostRow["OA_ItemsID"] = ProductOA_ItemsID;
                CostRow["Code"] = ProductCode;
                CostRow["Name"] = ProductName;
                CostRow["Direct prime cost"] = DirectProductCost;
                ProductCostDt.Rows.Add(CostRow);
            }
            else
            {
                ProductCostDt.Rows[Index]["Direct prime cost"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(ProductCostDt.Rows[Index]["Direct prime cost"].ToString()) + DirectProductCost, 8);
            }
        }

        private void CalculateTotals(ref double ToTalCost, ref double ToTalQuantity, ref double LeaveCost, ref DataRow[] Products)
        {
            ToTalCost = 0;
            ToTalQuantity = 0;
            foreach (DataRow CurrentRow in ProductCostDt.Rows)
            {
                ToTalCost = ToTalCost + MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["PrimeCost"].ToString());
            }

            for (int i = 0; i < Products.Length; i++)
            {
                ToTalQuantity = ToTalQuantity + MyDORVOTRO_Tools.GetDoubleValue(Products[i]["Quantity"].ToString());
            }

            LeaveCost = ToTalCost;
        }

        /// <summary>
        /// Entries of the transaction last loaded into BOTransaction.
        /// </summary>
        public DataTable GetDataTableTransactionEntries()
        {
            return BOTransaction.EntriesListView;
        }

        /// <summary>
        /// Reads HasEntries from the database on each call, so it reflects posting done through
        /// another instance. When true it also logs error 51186 with the record's context, once per
        /// call.
        /// </summary>
        public Boolean ExecutionAlreadyDone()
        {
            var HasEntries = MyDORVOTRO_Tools.GetBooleanValue(MyDORVOTRO_Tools.GetValue("[HasEntries]", "[OA_Transactions]", "WHERE [OA_TransactionsID]=" + _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            if (HasEntries) ActiveDatabase.ErrorAdd(51186, "", "<T>Delete the execution to make changes.</T>" + "\n" + ComposeError(_ID), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
            return HasEntries;
        }

        /// <summary>
        /// Read specs and tables for posting and clearing, kept apart from the record's own arrays.
        /// </summary>
        DORVOTRO_Tools.SaveDataToDatabasestruct[] ExecutData;
        DataTable[] ExecutDataTable;

        /// <summary>
        /// Filled by DB_BeginTransaction and handed back to the matching commit or rollback.
        /// </summary>
        Boolean IsExternalDBTransaction;

        /// <summary>
        /// Returns the material cost table, building its columns by running CreateTransaction for
        /// order 0 if it has never been built.
        /// </summary>
        public DataTable GetDataTableMaterialCosts(DataBase pActiveDataBase)
        {
            if (MaterialCostDt.Columns.Count == 0) CreateTransaction(0, pActiveDataBase);
            return MaterialCostDt;
        }

        /// <summary>
        /// Returns the cost-driver table, running CreateTransaction for order 0 first if it has no
        /// columns yet.
        /// </summary>
        public DataTable GetDataTableCostDriver(DataBase pActiveDataBase)
        {
            if (CostDrivertDt.Columns.Count == 0) CreateTransaction(0, pActiveDataBase);
            return CostDrivertDt;
        }

        /// <summary>
        /// Returns the product cost table, running CreateTransaction for order 0 first if it has no
        /// columns yet.
        /// </summary>
        public DataTable GetDataTableProductCosts(DataBase pActiveDataBase)
        {
            if (ProductCostDt.Columns.Count == 0) CreateTransaction(0, pActiveDataBase);
            return ProductCostDt;
        }

        #endregion Create transactions methods

        #region Dispose

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Detaches the view handlers, which compare equal to the attached ones because they wrap
        /// the same method on the same instance, drops table references and disposes the helper
        /// objects.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (ManufacturingExecutionBOMView != null)
                {
                    ManufacturingExecutionBOMView.ColumnChanging -= new DataColumnChangeEventHandler(OnColumnChanging);
                    ManufacturingExecutionBOMView.TableNewRow -= new DataTableNewRowEventHandler(OnTableNewRow);
                    ManufacturingExecutionBOMView.RowDeleted -= new DataRowChangeEventHandler(OnRowDeleting);
                }
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                ExecutDataTable = null;
                DataTable_ = null;
                ManufacturingExecutionBOMView = null;
                ManufacturingExecutionBOMDataTable = null;
                ExecutDt = null;
                CostDrivertDt = null;
                ProductCostDt = null;
                MaterialCostDt = null;
                ParametersView = null;
                ListDataSet = null;
                MyDORVOTRO_Tools.Dispose();
                myManufacturingExecutionOrder.Dispose();
                BOTransaction.Dispose();
                MyAccount.Dispose();
                MyItem.Dispose();
            }
        }

        #endregion Dispose
    }
}
