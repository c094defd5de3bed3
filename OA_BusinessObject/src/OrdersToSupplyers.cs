/*
 * Manages one supplier order at a time: a header row in OA_Transactions, its lines in
 * OA_ManagerialEntries, and list reads of the orders view for browsing. Get, GetByID, AddNew,
 * Duplicate or Delete first set ActiveDatabase and load or prepare the header table, the item grid
 * (ItemsView) and the entries table that is saved. Header property setters then resolve related
 * rows such as counterparties, addresses, status, cost centre and currency, while DataTable event
 * handlers on the grid recompute amount, VAT and excise and raise TotalsChangedEvent. Update
 * validates, copies the grid into the entries table and saves header, lines and transaction links
 * in one database transaction, and RealDelete removes them the same way. Document numbers run per
 * transaction type and calendar year, so changing the document date can renumber the order.
 */
using System;
using System.IO;
using System.Data;
using System.Reflection;
using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// Holds one order at a time. Every setter that queries the database reads ActiveDatabase, so
    /// one of Get, GetByID, AddNew, Duplicate, Delete or ListFillData has to run before any
    /// property is set.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class OrdersToSupplyers : IDisposable
    {
        /// <summary>
        /// Percentage returned by GenerateVATRate and RecalculateVATRate when the owner, item and
        /// counterparty VAT types are all Standard; any other combination gives 0.
        /// </summary>
        const int VATRate = 18;

        /// <summary>
        /// Connection, transaction and permission context for every query; it is replaced by each
        /// public entry method and read by all lookups and saves.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Shared query, parsing and saving helper; its ErrorNumber, ErrorDescription and
        /// ErrorCommand are read right after a failed call to build the logged error.
        /// </summary>
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Header table for update, read with SQLSelectForUpdate; SetProperties writes every header
        /// field into its first row.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();
        /// <summary>
        /// Links from this order to other transactions; GetProperties loads them and Update saves
        /// them inside the same database transaction as the order.
        /// </summary>
        public TransactionLinks TransactionLinks = new TransactionLinks();
        /// <summary>
        /// Editable item grid read from the items view; its event handlers keep each line's
        /// amounts, VAT and excise in step, and Fill_ItemsDataTable copies it into ItemsDataTable
        /// before saving.
        /// </summary>
        public DataTable ItemsView = new DataTable();
        /// <summary>
        /// Rows of OA_ManagerialEntries that are actually saved; Fill_ItemsDataTable rebuilds them
        /// from ItemsView on every Update.
        /// </summary>
        public DataTable ItemsDataTable = new DataTable();
        public DataTable InvoiceExpensesItemsDataTable = new DataTable();
        public DataTable InvoiceExpensesItemsView = new DataTable();
        /// <summary>
        /// Names used to build queries, permission checks and error text; ViewName is also the key
        /// under which the view's SQL is kept in OA_Views.
        /// </summary>
        public string ViewName = "ViewOA_OrdersToSupplyers";
        public string TableName = "OA_Transactions";
        public string IDFieldName = "OA_TransactionsID";
        /// <summary>
        /// Column list for reading the header row; GetProperties and PrepareNewProperties use it as
        /// the select of slot 0, so any column that SetProperties writes has to be listed here.
        /// </summary>
        private string SQLSelectForUpdate = "SELECT [OA_TransactionsID],[OA_TransactionTypesID],[TransactionDate],[DocumentDate],[IsStartBalance],[SellerID],[SupplierID],[DocumentComment],[NumericDocumentNumber],[DocumentNumber]," +
            "[SupplierAddress],[Receiver],[ReceiverAddress],[OA_CostCentreID],[Amount],[OA_CurrenciesID],[Rate],[IsRateFixed],[ReceiverAddressID],[SupplierAddressID],[VAT],[Excise],[DebitorCreditorVATType],[OwnerVATType],[DueDate],[CreateDate],[LastUpdateDate],[OA_DepartmentsID],[OA_UsersID],[OA_StatusID],[DeliveryDate] FROM OA_Transactions";
        /// <summary>
        /// Insert, Update or Delete; set by the load methods and read by DocumentDate,
        /// SetProperties, CheckProperties and the save call.
        /// </summary>
        public ActionTypeENUM UpdateAction;

        /// <summary>
        /// Key of the loaded order; 0 for a new or duplicated record until Update stores the key
        /// assigned by the save.
        /// </summary>
        int _ID = 0;
        /// <summary>
        /// Setting the date may renumber the order, because GetNewNumericDocumentNumber counts
        /// within a calendar year. On insert a new number is taken only when the year changes. On
        /// edit, moving back to the year that was loaded restores InitDocumentNumber, and any other
        /// year takes the next free number of that year.
        /// </summary>
        public DateTime DocumentDate
        {
            set
            {
                if (UpdateAction == ActionTypeENUM.ActionType_Insert)
                {
                    // only when UpdateAction = "Add"
                    if (_DocumentDate.Year != value.Year)
                    {
                        DocumentNumber = GetNewNumericDocumentNumber(value);
                    }
                }
                else
                {
                    // Comparison is against the date as loaded, not the current one, so several
                    // edits that end in the original year still give back the original number.
                    if (InitDocumentDate.Year == value.Year)
                    { // The executive document returns the original data
                        DocumentNumber = InitDocumentNumber;
                    }
                    else
                    {
                        // only when UpdateAction = "Edit"
                        DocumentNumber = GetNewNumericDocumentNumber(value);
                    }
                }
                // The field is updated last because the insert branch compares the new year with
                // the old value held here.
                _DocumentDate = value;
            }
            get
            {
                return _DocumentDate;
            }
        }
        DateTime _DocumentDate;
        /// <summary>
        /// Date and number as they were loaded; DocumentDate uses them to hand back the original
        /// number when an edit returns to the loaded year.
        /// </summary>
        DateTime InitDocumentDate;
        int InitDocumentNumber = 0;
        /// <summary>
        /// Assigning DueDate also clears IsDueDateNULL, so code that wants the column stored as
        /// null must set the flag back afterwards, as ClearPublicVariables does.
        /// </summary>
        public DateTime DueDate
        {
            get
            {
                return _DueDate;
            }
            set
            {
                _DueDate = value;
                IsDueDateNULL = false;
            }
        }
        DateTime _DueDate;
        /// <summary>
        /// True makes SetProperties store DBNull and makes CheckProperties skip the due date check.
        /// </summary>
        public bool IsDueDateNULL = false;
        /// <summary>
        /// Same pattern as DueDate: assigning the date marks it as present, and IsDeliveryDateNULL
        /// controls whether it is stored.
        /// </summary>
        public DateTime DeliveryDate
        {
            get
            {
                return _DeliveryDate;
            }
            set
            {
                _DeliveryDate = value;
                IsDeliveryDateNULL = false;
            }
        }
        DateTime _DeliveryDate;
        public bool IsDeliveryDateNULL = false;

        int _ReceiverAddressesID;
        public string Receiver;
        public string ReceiverAddress;
        /// <summary>
        /// Looks the ID up in OA_OwnerAddresses. A match sets the address text and keeps the ID; no
        /// match leaves the ID at 0 and takes the owner address from parameters row 1, so assigning
        /// 0 falls back to the default owner address.
        /// </summary>
        public int ReceiverAddressesID
        {
            set
            {
                // Both values are cleared first so a failed lookup never leaves an old address
                // paired with the new ID.
                ReceiverAddress = "";
                _ReceiverAddressesID = 0;
                // ---- -
                DataTable DT = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Address] FROM [OA_OwnerAddresses] WHERE [OA_OwnerAddressesID]=" + value.ToString(), DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // Only the first row is read; the ID is a key, so at most one address matches.
                if (DT.Rows.Count > 0)
                {
                    ReceiverAddress = DT.Rows[0]["Address"].ToString();
                    _ReceiverAddressesID = value;
                }
                // ---Reread Address-----
                else
                {
                    ReceiverAddress = MyDORVOTRO_Tools.GetValue("[OwnerAddress]", "[OA_Parameters]", "[OA_ParametersID]=" + "1", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
                // ---- -
                DT = null;
            }
            get { return _ReceiverAddressesID; }
        }
        public int ReceiverAddressesID_Req = 0;

        int _SellerID = 0;
        string _SellerCode;
        string _SellerName;
        /// <summary>
        /// Resets the seller, then loads code, name, address and VAT type for the counterparty ID.
        /// When no supplier is chosen yet, the supplier is defaulted to the same counterparty with
        /// its main address and no address ID. An unknown non-zero ID is logged and leaves the
        /// seller empty, while 0 just clears it; the counterparty VAT type keeps its earlier value
        /// in both cases.
        /// </summary>
        public int SellerID
        {
            set
            {
                // ---- -
                _SellerID = 0;
                _SellerCode = "";
                _SellerName = "";
                DataTable DT = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Code],[Name],[Address],[VATType] FROM [OA_DebitorCreditor] WHERE [OA_DebitorCreditorID]=" + value.ToString(), DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DT.Rows.Count > 0)
                {
                    _SellerID = value;
                    _SellerCode = DT.Rows[0]["Code"].ToString();
                    _SellerName = DT.Rows[0]["Name"].ToString();
                    // The counterparty VAT type feeds GenerateVATRate, so lines edited after this
                    // use the new seller's type; existing lines change only through
                    // RecalculateVATRate.
                    _DebitorCreditorVATType = MyDORVOTRO_Tools.GetIntValue(DT.Rows[0]["VATType"].ToString());
                    // Defaulting happens only when the supplier is still 0, so a supplier chosen
                    // earlier is never overwritten by a later seller.
                    if (_SupplierID == 0)
                    {
                        _SupplierID = value;
                        _SupplierCode = _SellerCode;
                        _SupplierName = _SellerName;
                        SupplierAddress = DT.Rows[0]["Address"].ToString();
                        _SupplierAddressesID = 0;
                    }
                }
                else
                    if (value != 0)
                    {
                        // The logged text carries the record prefix from RecordVisualizer and the
                        // rejected ID, so the message identifies both the order and the bad value.
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[SellerID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand,
                            ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                    }
                DT = null;
            }
            get
            { return _SellerID; }
        }
        /// <summary>
        /// Code-based twin of SellerID: a found code fills the seller the same way and may default
        /// the supplier; a miss clears the seller, and only a non-blank code is logged.
        /// </summary>
        public string SellerCode
        {
            get
            {
                return _SellerCode;
            }
            set
            {
                // ---- -
                DataTable DT = new DataTable();
                // Single quotes in the code are doubled so the value stays inside the N'...'
                // literal.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_DebitorCreditorID],[Name],[Address],[VATType] FROM [OA_DebitorCreditor] WHERE [Code]=N'" + value.Replace("'", "''") + "'", DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DT.Rows.Count > 0)
                {
                    _SellerID = MyDORVOTRO_Tools.GetIntValue(DT.Rows[0]["OA_DebitorCreditorID"].ToString());
                    _SellerCode = value;
                    _SellerName = DT.Rows[0]["Name"].ToString();
                    _DebitorCreditorVATType = MyDORVOTRO_Tools.GetIntValue(DT.Rows[0]["VATType"].ToString());
                    if (_SupplierID == 0)
                    {
                        _SupplierID = _SellerID;
                        _SupplierCode = value;
                        _SupplierName = _SellerName;
                        SupplierAddress = DT.Rows[0]["Address"].ToString();
                        _SupplierAddressesID = 0;
                    }
                }
                else
                {
                    _SellerID = 0;
                    _SellerCode = "";
                    _SellerName = "";
                    if (value.Trim() != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "<T>Seller</T>=[" + value + "]", MyDORVOTRO_Tools.ErrorCommand,
ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                    }
                }
                DT = null;
            }
        }
        public string SellerName
        {
            get
            {
                return _SellerName;
            }
        }

        int _SupplierID;
        string _SupplierCode;
        string _SupplierName;
        /// <summary>
        /// Resets the supplier and its address ID, then loads code, name and main address. An empty
        /// seller is defaulted to the supplier, but without the VAT type, which only the seller
        /// setters read. An unknown non-zero ID is logged.
        /// </summary>
        public int SupplierID
        {
            set
            {
                // ---- -
                _SupplierID = 0;
                _SupplierCode = "";
                _SupplierName = "";
                _SupplierAddressesID = 0;
                DataTable DT = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Code],[Name],[Address] FROM [OA_DebitorCreditor] WHERE [OA_DebitorCreditorID]=" + value.ToString(), DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DT.Rows.Count > 0)
                {
                    _SupplierID = value;
                    _SupplierCode = DT.Rows[0]["Code"].ToString();
                    _SupplierName = DT.Rows[0]["Name"].ToString();
                    SupplierAddress = DT.Rows[0]["Address"].ToString();
                    // The defaulting mirrors the seller setters, so setting either party first
                    // fills both when the other is still empty.
                    if (_SellerID == 0)
                    {
                        _SellerID = _SupplierID;
                        _SellerCode = _SupplierCode;
                        _SellerName = _SupplierName;
                    }
                }
                else
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[SupplierID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand,
                            ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                    }
                DT = null;
            }
            get
            { return _SupplierID; }
        }
        /// <summary>
        /// Code-based twin of SupplierID; a blank code clears the supplier silently, any other miss
        /// is logged, and a match also resets the address ID to 0.
        /// </summary>
        public string SupplierCode
        {
            get
            {
                return _SupplierCode;
            }
            set
            {
                // ---- -
                DataTable DT = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_DebitorCreditorID],[Name],[Address] FROM [OA_DebitorCreditor] WHERE [Code]=N'" + value.Replace("'", "''") + "'", DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DT.Rows.Count > 0)
                {
                    _SupplierID = MyDORVOTRO_Tools.GetIntValue(DT.Rows[0]["OA_DebitorCreditorID"].ToString());
                    _SupplierCode = value;
                    _SupplierName = DT.Rows[0]["Name"].ToString();
                    SupplierAddress = DT.Rows[0]["Address"].ToString();
                    _SupplierAddressesID = 0;
                    if (_SellerID == 0)
                    {
                        _SellerID = _SupplierID;
                        _SellerCode = _SupplierCode;
                        _SellerName = _SupplierName;
                    }
                }
                else
                {
                    _SupplierID = 0;
                    _SupplierCode = "";
                    _SupplierName = "";
                    _SupplierAddressesID = 0;
                    if (value.Trim() != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Supplier</T>=[" + value + "]", MyDORVOTRO_Tools.ErrorCommand,
ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                    }
                }
                DT = null;
            }
        }
        public string SupplierName
        {
            get
            {
                return _SupplierName;
            }
        }

        /// <summary>
        /// Free-text address stored with the order; the supplier and supplier address setters fill
        /// it from the counterparty or its address list, and GetProperties reads it back as stored.
        /// </summary>
        public string SupplierAddress;
        int _SupplierAddressesID;
        /// <summary>
        /// Accepts an address only when its row belongs to the current supplier, so SupplierID or
        /// SupplierCode must be set first. An address of another counterparty leaves the text empty
        /// and the ID 0; an ID with no row at all falls back to the supplier's main address.
        /// </summary>
        public int SupplierAddressID
        {
            set
            {
                SupplierAddress = "";
                _SupplierAddressesID = 0;
                // ---- -
                DataTable DT = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_DebitorCreditorID],[Address] FROM [OA_DebitorCreditorAddresses] WHERE [OA_DebitorCreditorAddressesID]=" + value.ToString(), DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DT.Rows.Count > 0)
                {
                    // The owner check compares the address row's counterparty with _SupplierID, so
                    // a supplier of 0 rejects every listed address.
                    if (_SupplierID == MyDORVOTRO_Tools.GetIntValue(DT.Rows[0]["OA_DebitorCreditorID"].ToString()))
                    {
                        SupplierAddress = DT.Rows[0]["Address"].ToString();
                        _SupplierAddressesID = value;
                    }
                }
                // ---Reread Address-----
                else
                {
                    SupplierAddress = MyDORVOTRO_Tools.GetValue("[Address]", "[OA_DebitorCreditor]", "[OA_DebitorCreditorID]=" + _SupplierID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
                // ---- -
                DT = null;
            }
            get
            {
                return _SupplierAddressesID;
            }
        }
        public int SupplierAddressesID_Req = 0;

        int _OA_StatusID = 0;
        /// <summary>
        /// An existing ID sets both ID and name; a missing one clears both and is logged unless the
        /// value was 0.
        /// </summary>
        public int OA_StatusID
        {
            set
            {
                // ---- -
                DataTable DT = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_Status] WHERE [OA_StatusID]=" + value.ToString(), DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DT.Rows.Count > 0)
                {
                    _OA_StatusID = value;
                    _Status = DT.Rows[0]["Name"].ToString();
                }
                else
                {
                    _OA_StatusID = 0;
                    _Status = "";
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " [OA_StatusID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand,
                            ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                    }
                }
                DT = null;
            }
            get
            { return _OA_StatusID; }
        }
        string _Status;
        /// <summary>
        /// Looks the status up by name. On a miss it goes through the OA_StatusID setter with 0,
        /// which clears the pair without logging, and then the unknown name is logged unless it was
        /// empty.
        /// </summary>
        public string Status
        {
            get
            {
                return _Status;
            }
            set
            {
                // ---- -
                DataTable DT = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_StatusID] FROM [OA_Status] WHERE [Name]=N'" + value.Replace("'", "''") + "'", DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DT.Rows.Count > 0)
                {
                    _OA_StatusID = MyDORVOTRO_Tools.GetIntValue(DT.Rows[0]["OA_StatusID"].ToString());
                    _Status = value;
                }
                else
                {
                    OA_StatusID = 0;
                    _Status = "";
                    if (value != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Status</T>=[" + value + "]", MyDORVOTRO_Tools.ErrorCommand,
ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                    }
                }
                DT = null;
            }
        }

        int _OA_CostCentreID = 0;
        /// <summary>
        /// Values below 1 clear the cost centre without querying; other values are checked against
        /// OA_CostCentre and an unknown one is logged and cleared.
        /// </summary>
        public int OA_CostCentreID
        {
            set
            {
                if (value < 1)
                {
                    _OA_CostCentreID = 0;
                    _CostCentreName = "";
                    return;
                }
                // ---- -
                DataTable DT = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_CostCentre] WHERE [OA_CostCentreID]=" + value.ToString(), DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DT.Rows.Count > 0)
                {
                    _OA_CostCentreID = value;
                    _CostCentreName = DT.Rows[0]["Name"].ToString();
                }
                else
                {
                    _OA_CostCentreID = 0;
                    _CostCentreName = "";
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CostCentreID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand,
                            ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                    }
                }
                DT = null;
            }
            get
            { return _OA_CostCentreID; }
        }
        String _CostCentreName;
        public string CostCentreName
        {
            get
            {
                return _CostCentreName;
            }
            set
            {
                // ---- -
                DataTable DT = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_CostCentreID] FROM [OA_CostCentre] WHERE [Name]=N'" + value.Replace("'", "''") + "'", DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DT.Rows.Count > 0)
                {
                    _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(DT.Rows[0]["OA_CostCentreID"].ToString());
                    _CostCentreName = value;
                }
                else
                {
                    // The OA_CostCentreID setter returns early for values below 1, so this call
                    // only clears the pair before the unknown name is logged.
                    OA_CostCentreID = 0;
                    _CostCentreName = "";
                    if (value.Trim() != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Cost centre</T>=[" + value + "]", MyDORVOTRO_Tools.ErrorCommand,
ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                    }
                }
                DT = null;
            }
        }

        int _OA_CurrenciesID = 0;
        /// <summary>
        /// Values below 1 clear the currency. A known ID also refreshes Rate for the current
        /// DocumentDate through GetCurrencyRate, so the date should be final before the currency is
        /// chosen. An unknown ID is logged but keeps the previous currency and rate.
        /// </summary>
        public int OA_CurrenciesID
        {
            set
            {
                if (value < 1)
                {
                    _OA_CurrenciesID = 0;
                    _Currency = "";
                    return;
                }
                // ---- -
                DataTable DT = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Currency] FROM [OA_Currencies] WHERE [OA_CurrenciesID]=" + value.ToString(), DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DT.Rows.Count > 0)
                {
                    _OA_CurrenciesID = value;
                    // Rate is refreshed before _Currency is set; GetCurrencyRate works from the
                    // name passed in, not from the field.
                    GetCurrencyRate(DT.Rows[0]["Currency"].ToString());
                    _Currency = DT.Rows[0]["Currency"].ToString();
                }
                else
                {
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CurrenciesID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand,
                            ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                    }
                }
                DT = null;
            }
            get
            { return _OA_CurrenciesID; }
        }

        /// <summary>
        /// Converts every grid price with the PriceCorrector factor, rounded to 8 decimals. The
        /// factor is computed again for each row, each time reading the parameters row. Each Price
        /// write raises OnColumnChanging, whose Price case recomputes that line's amount and VAT.
        /// </summary>
        private void CorrectPrices(int FromCurrencyID, int ToCurrencyID)
        {
            foreach (DataRow Rw in ItemsView.Rows)
            {
                Rw["Price"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Rw["Price"].ToString()) * PriceCorrector(FromCurrencyID, ToCurrencyID), 8);
            }
        }

        /// <summary>
        /// Returns the multiplier that turns a price in one currency into another, where 0 stands
        /// for the register currency from parameters row 1. In these formulas GetRate divided by
        /// NumberOfUnits acts as the register-currency value of one unit of a currency. A fixed
        /// Rate on the order replaces the looked-up rate of the target currency. The result stays 0
        /// when a rate it divides by is 0.
        /// </summary>
        private double PriceCorrector(int FromCurrencyID, int ToCurrencyID)
        {
            double RetVal = 0;
            int RegisterCurrencyID = 0;

            Currency MyCurrency = new Currency();

            // Get ID of Register Currency-----
            RegisterCurrencyID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("[RegisterCurrenciesID]", "[OA_Parameters]", "[OA_ParametersID]=" + 1, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            // -
            if (ToCurrencyID == 0)
            {
                // Both ends are resolved to real IDs first so the branches below only compare IDs.
                ToCurrencyID = RegisterCurrencyID;
            }
            if (FromCurrencyID == 0)
            {
                FromCurrencyID = RegisterCurrencyID;
            }
            //--------------------------------------------------

            if (FromCurrencyID == ToCurrencyID) // the same currency
            {
                // Same currency after substitution: factor 1 with no rate lookups.
                RetVal = 1;
            }
            else
            {
                // From the register currency, the factor is 1 / the fixed Rate, or else 1 / rate of
                // the target, multiplied by NumberOfUnits when that is non-zero. A target rate of 2
                // with NumberOfUnits 1 gives 0.5.
                if (FromCurrencyID == RegisterCurrencyID)
                {
                    if (IsRateFixed)
                    {
                        if (Rate != 0)
                        {
                            RetVal = 1 / Rate;
                        }
                    }
                    else
                    {
                        double ToCurrencyRate = 0;
                        ToCurrencyRate = MyCurrency.GetRate(ToCurrencyID, DocumentDate, ActiveDatabase);
                        // I avoid division by zero----
                        if (ToCurrencyRate != 0)
                        {
                            RetVal = 1 / ToCurrencyRate;
                        }
                        // -----
                        if (MyCurrency.NumberOfUnits != 0)
                        {
                            RetVal = RetVal * MyCurrency.NumberOfUnits;
                        }
                    }
                }
                else
                {
                    // Foreign to register currency: the source rate per unit, e.g. a rate of 250
                    // for 100 units gives 2.5.
                    if (ToCurrencyID == RegisterCurrencyID)
                    {
                        RetVal = MyCurrency.GetRate(FromCurrencyID, DocumentDate, ActiveDatabase);
                        if (MyCurrency.NumberOfUnits != 0)
                        {
                            RetVal = RetVal / MyCurrency.NumberOfUnits;
                        }
                    }
                    else
                    {
                        // Between two foreign currencies: the source rate divided by the target
                        // rate, where the target rate is the order's fixed Rate if IsRateFixed, or
                        // else its looked-up rate per unit.
                        if (IsRateFixed)
                        {
                            if (Rate != 0)
                            {
                                RetVal = MyCurrency.GetRate(FromCurrencyID, DocumentDate, ActiveDatabase) / Rate;
                            }
                            if (MyCurrency.NumberOfUnits != 0)
                            {
                                RetVal = RetVal / MyCurrency.NumberOfUnits;
                            }
                        }
                        else
                        {
                            double ToCurrencyRate = 0;
                            // ---For Avoid the division by zero----
                            ToCurrencyRate = MyCurrency.GetRate(ToCurrencyID, DocumentDate, ActiveDatabase);
                            if (MyCurrency.NumberOfUnits != 0)
                            {
                                ToCurrencyRate = ToCurrencyRate / MyCurrency.NumberOfUnits;
                            }
                            if (ToCurrencyRate != 0)
                            {
                                RetVal = MyCurrency.GetRate(FromCurrencyID, DocumentDate, ActiveDatabase) / ToCurrencyRate;
                            }
                            if (MyCurrency.NumberOfUnits != 0)
                            {
                                RetVal = RetVal / MyCurrency.NumberOfUnits;
                            }
                            //----           
                        }
                    }
                }
            }
            // This Currency helper is local to the call and released here, apart from the
            // MyCurrency field.
            MyCurrency.Dispose();
            MyCurrency = null;

            return RetVal;
        }

        /// <summary>
        /// Name-based twin of OA_CurrenciesID: a known name sets the ID, refreshes Rate and keeps
        /// the name; an unknown non-blank name is logged and the previous currency stays.
        /// </summary>
        string _Currency;
        public string Currency
        {
            get
            {
                return _Currency;
            }
            set
            {
                // ---- -
                DataTable DT = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_CurrenciesID] FROM [OA_Currencies] WHERE [Currency]=N'" + value.Replace("'", "''") + "'", DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DT.Rows.Count > 0)
                {
                    int pOA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(DT.Rows[0]["OA_CurrenciesID"].ToString());
                    _OA_CurrenciesID = pOA_CurrenciesID;
                    GetCurrencyRate(value);
                    _Currency = value;
                }
                else
                {
                    if (value.Trim() != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Currency</T>=[" + value.ToString() + "]", MyDORVOTRO_Tools.ErrorCommand,
ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                    }
                }
                DT = null;
            }
        }
        /// <summary>
        /// Rate is the order's exchange rate per single unit of its currency; IsRateFixed marks it
        /// as entered rather than looked up. For the register currency SetProperties stores rate 1,
        /// not fixed.
        /// </summary>
        public bool IsRateFixed = false;
        public double Rate = 0;
        private double _Amount = 0;
        private double _VAT = 0;
        private double _Excise = 0;

        /// <summary>
        /// Totals are summed from ItemsView on every read, so the value always matches the grid, at
        /// the cost of a pass over all rows.
        /// </summary>
        public double Amount
        {
            get
            {
                CalculateAmountAndExpenceSums(ref _Amount, ref _VAT, ref _Excise);
                return _Amount;
            }
        }
        public double VAT
        {
            get
            {
                CalculateAmountAndExpenceSums(ref _Amount, ref _VAT, ref _Excise);
                return _VAT;
            }
        }
        public double Excise
        {
            get
            {
                CalculateAmountAndExpenceSums(ref _Amount, ref _VAT, ref _Excise);
                return _Excise;
            }
        }

        public int OA_TransactionTypesID = 0;
        public string DocumentComment;
        int _DocumentNumber = 0;
        string _TransactionDocumentNumber;
        /// <summary>
        /// Numeric part of the document number. The text form in _TransactionDocumentNumber follows
        /// it only while the text still reads as the current number: text "7" with number 7 becomes
        /// "8" when 8 is assigned, while text that reads as another value is kept.
        /// </summary>
        public int DocumentNumber
        {
            get
            {
                return _DocumentNumber;
            }
            set
            {
                if (MyDORVOTRO_Tools.GetIntValue(_TransactionDocumentNumber) == _DocumentNumber)
                {//we do not make numeric like string
                    _TransactionDocumentNumber = value.ToString();
                }
                _DocumentNumber = value;
            }
        }
        public string TransactionDocumentNumber
        {
            get
            {
                return _TransactionDocumentNumber;
            }
            set
            {
                // Line breaks are removed so a pasted multi-line number is stored on one line.
                _TransactionDocumentNumber = value.Replace(Environment.NewLine, "");
            }
        }
        /// <summary>
        /// Owner's VAT type, taken from the owner record by ClearPublicVariables or from the stored
        /// row by GetProperties; one of the three inputs to the VAT rate rule.
        /// </summary>
        int _OwnerVATType = 0;
        public int OwnerVATType
        {
            get
            {
                return _OwnerVATType;
            }
            set
            {
                _OwnerVATType = value;
            }
        }
        /// <summary>
        /// Read-only VAT type of the chosen counterparty, set by the seller setters and by
        /// GetProperties and stored with the order.
        /// </summary>
        int _DebitorCreditorVATType = 0;
        public int DebitorCreditorVATType
        {
            get
            {
                return _DebitorCreditorVATType;
            }
        }
        /// <summary>
        /// Paging figures from the last list read. ListFillData must have run first, because
        /// MySaveDataToDatabaseForList holds no array until then.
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
        /// Matched against the GUID column of OA_TransactionTypes to find this document type, and
        /// replaced inside the view SQL by ForceGetProperties when a record has a different type.
        /// </summary>
        private string GUID = "BCF7EFDB-4A3A-44AC-8387-738F9C3A86F9";
        /// <summary>
        /// Raised with the three totals whenever a line edit or deletion changes them.
        /// </summary>
        public delegate void TotalsChange(double _Amount, double _VAT, double _Excise);
        public event TotalsChange TotalsChangedEvent;

        /// <summary>
        /// Four query slots used by GetProperties and PrepareNewProperties: 0 is the header table,
        /// 1 the item view shown in the grid, 2 the entries table that is saved, 3 a read-only row
        /// for display names or parameters. WorkingDataTable holds the matching results by the same
        /// index.
        /// </summary>
        GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[4];
        DataTable[] WorkingDataTable = new DataTable[4];
        /// <summary>
        /// Results of list reads; ListFillData sizes the slot arrays to one or two entries and
        /// ListDataSet is filled only when related items are requested.
        /// </summary>
        public DataSet ListDataSet;
        GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        DataTable[] WorkingDataTableForList = null;
        /// <summary>
        /// Adapters kept across list reads and passed by reference to ReadDataFromDatabase.
        /// </summary>
        System.Data.SqlClient.SqlDataAdapter DBSqlDataAdapter;
        System.Data.SqlServerCe.SqlCeDataAdapter DBCeSqlCeDataAdapter;
        Owner MyOwner = new Owner();
        Tools MyTools = new Tools();
        Transaction MyTransaction = new Transaction();
        Item MyItem = new Item();
        FixedAssets MyFixedAssets = new FixedAssets();
        DebitorCreditor MyDebitorCreditor = new DebitorCreditor();
        StockUnits MyStockUnit = new StockUnits();
        Currency MyCurrency = new Currency();
        /// <summary>
        /// Last supplier-item lookup, kept in a field so Dispose can drop it.
        /// </summary>
        DataTable SellerItemDT = null;
        /// <summary>
        /// Set by DB_BeginTransaction and handed to the matching commit or rollback call.
        /// </summary>
        bool IsExternalDBTransaction = false;

        #region Dql

        /// <summary>
        /// Returns only the header list, without item rows or ListDataSet.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable DT = new DataTable();
            ListFillData(pActiveDataBase, ref DT, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber);
            return DT;
        }
        /// <summary>
        /// Sets the connection and builds the list slots: the header view always, plus the item
        /// view when GetRelatedTableInfo is true. The filter stored here is replaced in ListRefresh
        /// by the permission-filtered one, which is why ListRefresh runs at the end.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool GetRelatedTableInfo = false, int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;

            // Organize Save To Database
            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[2];
                WorkingDataTableForList = new DataTable[2];
            }
            else
            {
                MySaveDataToDatabaseForList = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[1];
                WorkingDataTableForList = new DataTable[1];
            }

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            if (GetRelatedTableInfo)
            {
                // The item slot is read-only; its filter is built in ListRefresh so it covers
                // exactly the orders that pass the header filter.
                MySaveDataToDatabaseForList[1].TableName = "ViewOA_OrdersToSupplyersItems";
                MySaveDataToDatabaseForList[1].ID_FieldName = "OA_ManagerialEntriesID";
                MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;
                //--------------------------------------------------
            }

            // Get Header List 
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, GetRelatedTableInfo);
        }
        /// <summary>
        /// Re-reads the list with a new filter and sort, using the slots from the last ListFillData
        /// call. Access is refused by turning the filter into 1=2, which returns the columns with
        /// no rows; that route is used for unreadable tables, a missing license and read failures.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, bool GetRelatedTableInfo = false)
        {
            //ORDER BY String
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            // conn deny
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                // Empty result instead of an exception keeps grids bound to the table working.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // apply permission filter
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }

            // Items are restricted to orders whose key appears in the filtered header view, so
            // header and item lists always cover the same orders.
            if (GetRelatedTableInfo)
            {
                //WHERE String-------------------------------------
                if (ActiveDatabase.isDBCompactEdition)
                {
                    // The compact edition has the view's SQL text inlined as a derived table from
                    // OA_Views, then the same header filter is applied to it.
                    string RelViewDeclaration = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM (" + RelViewDeclaration + ") AS " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                else
                {
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                MySaveDataToDatabaseForList[1].ORDERBY_String = MyDORVOTRO_Tools.GlueORDERBY(IDFieldName);
            }

            // Without the managerial-accounting license an error is logged and the list reads
            // empty, but the read still runs so callers get the columns.
            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "",
                   ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }

            // On failure the error is logged, then a second read with 1=2 and no sort gives the
            // caller a table with columns and no rows; the method still returns false.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription,
MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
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
                fillAdditionalFields(ref ListDataTable);
            }

            return true;
        }
        /// <summary>
        /// Names the two result tables and puts copies into a new ListDataSet; the copies keep the
        /// working tables out of the set, since a DataTable can belong to only one DataSet.
        /// </summary>
        private void fillAdditionalFields(ref DataTable ListDataTable)
        {
            ListDataSet = new DataSet();
            WorkingDataTableForList[0].TableName = "OrdersToSupplyersOperations";
            WorkingDataTableForList[1].TableName = "OrdersToSupplyersOperationsItems";

            ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy());
        }

        /// <summary>
        /// Refreshes one list row by key through the tools' sync helper, using this instance's
        /// IDFieldName.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        #endregion


        #region Dml
        //==Normal methods ------------------------------------------------------------
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Loads an existing order for editing, with links and in Update mode; GetByID below
            // does the same.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        /// <summary>
        /// Finds this document type by GUID and stores it in OA_TransactionTypesID. A result of 0
        /// is logged and returns false. GetNewNumericDocumentNumber,
        /// AlreadyExistsNumericDocumentNumber and SetProperties all call it, which is how a new
        /// record gets its type.
        /// </summary>
        private bool GetTransactionTypeForOrdersToSupplyers()
        {
            OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_TransactionTypesID", "OA_TransactionTypes", "[GUID]=N'" + GUID + "'",
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
            if (OA_TransactionTypesID == 0)
            {
                ActiveDatabase.ErrorAdd(0, "Can not get data!",
                    "Unable to define transaction type for Orders to supplyer operations ([GUID]='" + GUID + "') !",
                    MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Loads one order. Links are read first, with key 0 when not wanted, which gives Duplicate
        /// an empty set. Then all fields are reset, the four slots are read, grid events are hooked
        /// to the new ItemsView, and header fields are copied from the row. Returns false when
        /// links, permission or the read fail, or, except on insert, when the row is missing.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetTransactionLinks = true, bool pIgnoreError = true)
        {
            //
            if (!TransactionLinks.GetByID((GetTransactionLinks ? _ID : 0), ActiveDatabase, true))
            {
                return false;
            }
            //
            UpdateAction = pUpdateAction;
            // The reset comes after UpdateAction is set because ClearPublicVariables zeroes _ID
            // only for inserts; it also sets server-date and owner defaults that the stored row
            // then overwrites.
            ClearPublicVariables();

            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }

            // Slots are cleared first so no filter or permission string from an earlier load is
            // reused.
            MyDORVOTRO_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID; ;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            //-
            MySaveDataToDatabase[1].TableName = "ViewOA_OrdersToSupplyersItems";
            // Slot 1 is the grid source, ordered by SequenceNumber so lines keep their numbering;
            // it is never written back.
            MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[1].WHERE_String = "WHERE OA_TransactionsID = " + _ID;
            MySaveDataToDatabase[1].ORDERBY_String = "SequenceNumber";
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            //-
            MySaveDataToDatabase[2].TableName = "OA_ManagerialEntries";
            // Slot 2 is the table that receives inserts, updates and deletes of lines, with
            // permissions checked against the items view.
            MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[2].WHERE_String = "WHERE OA_TransactionsID = " + _ID;
            MySaveDataToDatabase[2].ViewForPermission = "ViewOA_OrdersToSupplyersItems";
            //-
            MySaveDataToDatabase[3].TableName = ViewName;
            // Slot 3 reads the header view for display names such as seller, supplier, status and
            // currency.
            MySaveDataToDatabase[3].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;

            // A failed read is logged with the helper's details and stops the load.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription,
MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            //================DataTable For Update
            DataTable_ = WorkingDataTable[0];
            //================
            ItemsView = WorkingDataTable[1];
            ItemsDataTable = WorkingDataTable[2];
            // Handlers are attached to the freshly read grid table; without them edits in the grid
            // would not recalculate lines or totals.
            ItemsView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
            ItemsView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);
            ItemsView.RowDeleted += new DataRowChangeEventHandler(OnRowDelete);

            // Only an insert may go on without a row; any other mode needs the stored record, and
            // the error is logged only when pIgnoreError is false.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert)
            {
                if (DataTable_.Rows.Count == 0)
                {
                    if (!pIgnoreError)
                    {
                        ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                          GetType().Name, "GetProperties", "JaldaDor");
                    }
                    return false;
                }
            }
            //---------------------------------
            if (!DBNull.Value.Equals(DataTable_.Rows[0]["DocumentDate"]))
            {
                // A stored null date keeps its flag true from ClearPublicVariables and shows the
                // document date; a stored date goes through the property so the flag turns false.
                _DocumentDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["DocumentDate"], true);
                InitDocumentDate = _DocumentDate;
            }
            if (!DBNull.Value.Equals(DataTable_.Rows[0]["DueDate"]))
            {
                DueDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["DueDate"], true);
            }
            else
            {
                _DueDate = _DocumentDate;
            }
            if (!DBNull.Value.Equals(DataTable_.Rows[0]["DeliveryDate"]))
            {
                DeliveryDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["DeliveryDate"], true);
            }
            else
            {
                _DeliveryDate = _DocumentDate;
            }
            //-
            SupplierAddress = DataTable_.Rows[0]["SupplierAddress"].ToString().Trim();
            Receiver = DataTable_.Rows[0]["Receiver"].ToString().Trim();
            ReceiverAddress = DataTable_.Rows[0]["ReceiverAddress"].ToString().Trim();
            // Rate, flags and totals are read as stored; the totals are recomputed from the lines
            // before the next save.
            Rate = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["Rate"].ToString().Trim());
            IsRateFixed = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["IsRateFixed"].ToString().Trim());
            _Amount = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["Amount"].ToString().Trim());
            _VAT = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["VAT"].ToString().Trim());
            _Excise = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["Excise"].ToString().Trim());
            OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_TransactionTypesID"].ToString().Trim());
            DocumentComment = DataTable_.Rows[0]["DocumentComment"].ToString().Trim();
            // Numeric and text numbers are loaded separately so a hand-made text number survives.
            _DocumentNumber = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["NumericDocumentNumber"].ToString().Trim());
            _TransactionDocumentNumber = DataTable_.Rows[0]["DocumentNumber"].ToString().Trim();
            // Kept so DocumentDate can restore the number if the year is changed and then changed
            // back.
            InitDocumentNumber = DocumentNumber;
            //======ID=============================Related================
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
            _SellerID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["SellerID"].ToString().Trim());
            _SupplierID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["SupplierID"].ToString().Trim());
            _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostCentreID"].ToString().Trim());
            _OA_StatusID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_StatusID"].ToString());
            //---------------
            _OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CurrenciesID"].ToString().Trim());
            // An order without currency is treated as the register currency, and the register
            // currency never carries a fixed rate.
            if (_OA_CurrenciesID == 0)
            {
                _OA_CurrenciesID = ActiveDatabase.RegisterCurrenciesID;
                _Currency = ActiveDatabase.RegisterCurrency;
            }
            if (_OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
            {
                IsRateFixed = false;
                Rate = 0;
            }
            // Address IDs go straight to the fields, skipping the setters' lookups, so the stored
            // address text is kept as saved.
            _SupplierAddressesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["SupplierAddressID"].ToString().Trim());
            //----------
            Receiver = DataTable_.Rows[0]["Receiver"].ToString().Trim();
            ReceiverAddress = DataTable_.Rows[0]["ReceiverAddress"].ToString().Trim();
            _ReceiverAddressesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ReceiverAddressID"].ToString().Trim());
            //-
            _OwnerVATType = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OwnerVATType"].ToString().Trim());
            _DebitorCreditorVATType = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["DebitorCreditorVATType"].ToString().Trim());

            //-----------
            ForceGetProperties(GUID, OA_TransactionTypesID, WorkingDataTable[3], _ID);

            // Display names come from the view row; when no row is found by either read, codes and
            // names stay blank from the reset.
            if (WorkingDataTable[3].Rows.Count > 0)
            {
                _SellerCode = WorkingDataTable[3].Rows[0]["Seller code"].ToString().Trim();
                _SellerName = WorkingDataTable[3].Rows[0]["Seller"].ToString().Trim();
                //-
                _SupplierCode = WorkingDataTable[3].Rows[0]["Supplier code"].ToString().Trim();
                _SupplierName = WorkingDataTable[3].Rows[0]["Supplier"].ToString().Trim();
                //----
                _CostCentreName = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Cost centre"].ToString().Trim());
                //-
                _Status = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Status"].ToString());
                //-
                _Currency = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Currency"].ToString().Trim());
            }
            //-----------
            return true;
        }

        /// <summary>
        /// When the view returned nothing for an existing key, the view's SQL is taken from
        /// OA_Views and adapted to the record's type: the GUID in it is replaced by the record's
        /// type GUID, or, when the type has no GUID, rows with no type are also admitted. The
        /// adapted SQL runs as a derived table filtered by the key into the same table.
        /// </summary>
        private void ForceGetProperties(string OperationGUID, int OA_TransactionTypeID, DataTable ViewItemsDatatable, int TransactionsID)
        {
            // Fill ViewItemsDatatable from subquery-view if record did't find by standard procedure
            if (ViewItemsDatatable.Rows.Count == 0 && TransactionsID != 0)
            {
                // Get View SQL select
                string RelViewDeclaration = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                // Get Operation GUID---
                string TransactionsLocalGUID = MyDORVOTRO_Tools.GetValue("[GUID]", "[OA_TransactionTypes]", " [OA_TransactionTypesID] =" + OA_TransactionTypeID, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                if (TransactionsLocalGUID.Trim() == "")
                {
                    // The extra OR is appended to the end of the view text, so the view's own
                    // conditions decide how it combines.
                    RelViewDeclaration = RelViewDeclaration + " OR [OA_Transactions].[OA_TransactionTypesID] IS NULL";
                }
                else
                {
                    RelViewDeclaration = RelViewDeclaration.Replace(OperationGUID, TransactionsLocalGUID);
                }
                //-
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT * FROM (" + RelViewDeclaration + ") AS " + ViewName + " WHERE " + ViewName + ".OA_TransactionsID=" + TransactionsID,
                    ViewItemsDatatable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }

        /// <summary>
        /// Add a new one UpdateActions.ActionType_Add
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            // Prepares an empty insert with a fresh number and defaults.
            ActiveDatabase = pActiveDataBase;
            // PrepareNewProperties //=========================================================
            return PrepareNewProperties(true);
        }
        /// <summary>
        /// Loads an order without its links, then turns it into an unsaved copy: server date of
        /// today, the next number of that year, key 0 and Insert mode. Entry keys are cleared in
        /// both item tables so Fill_ItemsDataTable treats every line as new.
        /// </summary>
        public bool Duplicate(DataBase pActiveDataBase, int pID)
        {
            ActiveDatabase = pActiveDataBase;
            _ID = pID;
            if (GetProperties(ActionTypeENUM.ActionType_Update, false, true) == false) //need true for not replace IDs in rel tables
            {
                return false;
            }
            // The date goes to the field rather than the property, so the year logic does not run;
            // the number is taken right after for the new date.
            _DocumentDate = MyTools.GetServerDateTime(ActiveDatabase).Date;
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);
            //--------------------------------  
            _ID = 0;
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            // Without cleared keys the copy's lines would match, and overwrite, the lines of the
            // source order when saved.
            ClearIDs(ItemsView, "OA_ManagerialEntriesID");
            ClearIDs(ItemsDataTable, "OA_ManagerialEntriesID");
            //--------------------------------  
            return true;
        }
        /// <summary>
        /// Nulls the key of every row and accepts the change, so the rows stay as unchanged rows
        /// without a key.
        /// </summary>
        private void ClearIDs(DataTable RelatedDT, string IDFieldNameInRelatedDT)
        {
            foreach (DataRow Row in RelatedDT.Rows)
            {
                Row[IDFieldNameInRelatedDT] = System.DBNull.Value;
            }
            RelatedDT.AcceptChanges();
        }

        /// <summary>
        /// Resets every header field to a new-order default: server date, owner as receiver, empty
        /// parties, status, cost centre and currency, zero totals and number. The owner is reloaded
        /// first because the receiver and owner VAT type come from it.
        /// </summary>
        private void ClearPublicVariables()
        {
            MyOwner.Get(ActiveDatabase, true);
            //================DataTable For Update
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                _ID = 0;
            }
            //================
            _DocumentDate = MyTools.GetServerDateTime(ActiveDatabase).Date;
            // Initial date equals the current one, so the edit branch of DocumentDate keeps the
            // number until the year really changes.
            InitDocumentDate = _DocumentDate;
            Receiver = MyOwner.Name;
            ReceiverAddress = MyOwner.Address;
            _ReceiverAddressesID = 0;
            //================IDs
            _SellerID = 0;
            _SellerCode = "";
            _SellerName = "";
            _SupplierID = 0;
            _SupplierCode = "";
            _SupplierName = "";
            SupplierAddress = "";
            _SupplierAddressesID = 0;
            _OA_CostCentreID = 0;
            _CostCentreName = "";
            _OA_StatusID = 0;
            _Status = "";
            _OA_CurrenciesID = 0;
            _Currency = "";
            IsRateFixed = false;
            Rate = 0;
            _Amount = 0;
            _VAT = 0;
            _Excise = 0;
            OA_TransactionTypesID = 0;
            DocumentComment = "";
            _DocumentNumber = 0;
            _TransactionDocumentNumber = "";
            InitDocumentNumber = 0;
            // Assigning through the properties clears the null flags, so they are set true again
            // right after.
            DueDate = _DocumentDate;
            IsDueDateNULL = true;
            DeliveryDate = _DocumentDate;
            IsDeliveryDateNULL = true;
            //
            _OwnerVATType = (int)MyOwner.VATType;
            _DebitorCreditorVATType = 0;
        }
        /// <summary>
        /// Sets up an insert: reset, take the next number for the current date, read the four slots
        /// with key filters of 0 so tables with the right columns come back for a new record, hook
        /// the grid events, and apply defaults from the parameters view.
        /// </summary>
        private bool PrepareNewProperties(bool GetByID)
        {
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables();
            //----
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);

            MyDORVOTRO_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);
            //-
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate;
            // Filtering on key 0 reads the header table's columns for the record being created.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            //-
            MySaveDataToDatabase[1].TableName = "ViewOA_OrdersToSupplyersItems";
            MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[1].WHERE_String = "WHERE OA_ManagerialEntriesID = 0";
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            //-
            MySaveDataToDatabase[2].TableName = "OA_ManagerialEntries";
            MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[2].WHERE_String = "WHERE OA_ManagerialEntriesID = 0";
            MySaveDataToDatabase[2].ViewForPermission = "ViewOA_OrdersToSupplyersItems";
            //-
            MySaveDataToDatabase[3].TableName = "ViewOA_ParametersBrief";
            // Slot 3 holds parameters row 1 here instead of the order view, so the default cost
            // centre, register currency and owner details can be read.
            MySaveDataToDatabase[3].ID_FieldName = "OA_ParametersID";
            MySaveDataToDatabase[3].WHERE_String = "WHERE OA_ParametersID = 1";
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription,
MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor");
                return false;
            }
            //================DataTable For Update
            DataTable_ = WorkingDataTable[0];
            //================
            ItemsView = WorkingDataTable[1];
            ItemsDataTable = WorkingDataTable[2];
            ItemsView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
            ItemsView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);
            ItemsView.RowDeleted += new DataRowChangeEventHandler(OnRowDelete);

            //-------Parameters-------  
            if (WorkingDataTable[3].Rows.Count > 0)
            {
                // Defaults apply only when the parameters row exists; otherwise the cleared values
                // stay.
                _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[3].Rows[0]["OA_CostCentreID"].ToString());
                _CostCentreName = WorkingDataTable[3].Rows[0]["Cost centre name"].ToString();
                _OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[3].Rows[0]["RegisterCurrenciesID"].ToString());
                _Currency = WorkingDataTable[3].Rows[0]["Register currency"].ToString();
                // Register currency starts at rate 1, the same value SetProperties stores for it.
                Rate = 1;
                // --Owner Name, Address-------
                Receiver = WorkingDataTable[3].Rows[0]["Owner name"].ToString().Trim();
                // Owner name and address from the parameters view replace the ones set from the
                // owner record.
                ReceiverAddress = WorkingDataTable[3].Rows[0]["Owner Address"].ToString().Trim();
            }
            return true;
        }

        /// <summary>
        /// Returns the highest numeric number of this document type within the calendar year of the
        /// given date, plus 1; a highest number of 41 gives 42. It also sets OA_TransactionTypesID
        /// and returns 0 when the type cannot be found.
        /// </summary>
        public int GetNewNumericDocumentNumber(DateTime DocumentDate)
        {
            int DocumentYear = DocumentDate.Year;
            if (!GetTransactionTypeForOrdersToSupplyers())//OA_TransactionTypesID
            {
                return 0;
            }
            // Year bounds are half-open: from 1 January of the year up to, but not including, 1
            // January of the next, so the last day's time of day does not matter.
            string SQLStr = "SELECT MAX(NumericDocumentNumber) FROM [OA_Transactions] WHERE [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() + " AND [DocumentDate]>='" + DocumentYear.ToString() + "-1-1' AND [DocumentDate]<'" + (DocumentYear + 1).ToString() + "-1-1'";
            return MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(SQLStr, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString()) + 1;
        }

        /// <summary>
        /// Counts orders of this type in the same calendar year whose text number equals
        /// TransactionDocumentNumber, leaving out ExcludeOA_TransactionsID when it is non-zero so a
        /// saved record does not match itself. Returns false also when the type lookup fails.
        /// </summary>
        public bool AlreadyExistsNumericDocumentNumber(int ExcludeOA_TransactionsID, DateTime DocumentDate, int NumericDocumentNumber)
        {
            int DocumentYear = DocumentDate.Year;
            if (!GetTransactionTypeForOrdersToSupplyers())
            {
                return false;
            }
            // A null text number is compared as an empty string, with quotes doubled for the
            // literal.
            string SQLStr = "SELECT COUNT(*) AS CNT FROM [OA_Transactions] WHERE [DocumentNumber]='" + (TransactionDocumentNumber ?? "").Replace("'", "''") + "' AND [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() + " AND [DocumentDate]>='" + DocumentYear.ToString() + "-1-1' AND [DocumentDate]<'" + (DocumentYear + 1).ToString() + "-1-1'" + (ExcludeOA_TransactionsID != 0 ? "  AND [OA_TransactionsID]<>" + ExcludeOA_TransactionsID.ToString() : "");
            int RetVal = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(SQLStr, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
            if (RetVal > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Copies every header field into the update row, turning IDs of 0 and flagged dates into
        /// DBNull. Needs a row loaded or prepared and a resolvable document type, and reports
        /// missing ones.
        /// </summary>
        private bool SetProperties()
        {
            //--------------------
            if (DataTable_.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51146, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            if (!GetTransactionTypeForOrdersToSupplyers())//OA_TransactionTypesID
            {
                return false;
            }

            // Orders are never start balances; the evaluation count in CheckProperties counts rows
            // with IsStartBalance 0.
            DataTable_.Rows[0]["IsStartBalance"] = 0;

            DataTable_.Rows[0]["DocumentDate"] = _DocumentDate;
            // The transaction date always equals the document date.
            DataTable_.Rows[0]["TransactionDate"] = _DocumentDate;

            if (_SellerID == 0)
            {
                DataTable_.Rows[0]["SellerID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["SellerID"] = _SellerID;
            }

            if (_SupplierID == 0)
            {
                DataTable_.Rows[0]["SupplierID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["SupplierID"] = _SupplierID;
            }

            DataTable_.Rows[0]["SupplierAddress"] = SupplierAddress;

            DataTable_.Rows[0]["Receiver"] = Receiver;

            DataTable_.Rows[0]["ReceiverAddress"] = ReceiverAddress;

            DataTable_.Rows[0]["DocumentComment"] = DocumentComment;

            // Both number forms are stored: the numeric one for MAX-based numbering, the text one
            // for display and duplicate checks.
            DataTable_.Rows[0]["NumericDocumentNumber"] = _DocumentNumber;
            DataTable_.Rows[0]["DocumentNumber"] = _TransactionDocumentNumber;

            if (_OA_CostCentreID == 0)
            {
                DataTable_.Rows[0]["OA_CostCentreID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_CostCentreID"] = _OA_CostCentreID;
            }

            if (_OA_CurrenciesID == 0)
            {
                DataTable_.Rows[0]["OA_CurrenciesID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_CurrenciesID"] = _OA_CurrenciesID;
            }

            // For the register currency the stored rate is 1 and not fixed, whatever was entered;
            // this runs before Rate and IsRateFixed are written.
            if (_OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
            {
                IsRateFixed = false;
                Rate = 1;
            }

            if (_ReceiverAddressesID == 0)
            {
                DataTable_.Rows[0]["ReceiverAddressID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["ReceiverAddressID"] = _ReceiverAddressesID;
            }

            if (_SupplierAddressesID == 0)
            {
                DataTable_.Rows[0]["SupplierAddressID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["SupplierAddressID"] = _SupplierAddressesID;
            }

            DataTable_.Rows[0]["Rate"] = Rate;
            DataTable_.Rows[0]["IsRateFixed"] = IsRateFixed;
            DataTable_.Rows[0]["Amount"] = _Amount;
            DataTable_.Rows[0]["VAT"] = _VAT;
            DataTable_.Rows[0]["Excise"] = _Excise;
            DataTable_.Rows[0]["OA_TransactionTypesID"] = OA_TransactionTypesID;
            DataTable_.Rows[0]["DebitorCreditorVATType"] = _DebitorCreditorVATType;
            DataTable_.Rows[0]["OwnerVATType"] = _OwnerVATType;
            if (IsDueDateNULL)
            {
                DataTable_.Rows[0]["DueDate"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["DueDate"] = DueDate;
            }
            if (IsDeliveryDateNULL)
            {
                DataTable_.Rows[0]["DeliveryDate"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["DeliveryDate"] = DeliveryDate;
            }

            // User and department are written only on insert, so later edits keep the creator's
            // values.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                DataTable_.Rows[0]["OA_UsersID"] = ActiveDatabase.OA_UsersID;
                DataTable_.Rows[0]["OA_DepartmentsID"] = ActiveDatabase.OA_DepartmentsID;
            }

            // LastUpdateDate comes from the server clock on SQL Server, with the local clock if
            // that query fails; the compact edition uses the local clock. When the setting is off
            // the column is null.
            if (ActiveDatabase.SetTransactionCreateAndLastUpdateDateTime)
            {
                if (ActiveDatabase.isDBCompactEdition)
                {
                    DataTable_.Rows[0]["LastUpdateDate"] = DateTime.Now;
                }
                else
                {
                    try
                    {
                        DataTable_.Rows[0]["LastUpdateDate"] = MyDORVOTRO_Tools.GetDateTimeValue(DateTime.Parse(MyDORVOTRO_Tools.GetValue("SELECT GETDATE() AS DateTime ", ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans)), true);
                    }
                    catch
                    {
                        DataTable_.Rows[0]["LastUpdateDate"] = DateTime.Now;
                    }
                }
            }
            else
            {
                DataTable_.Rows[0]["LastUpdateDate"] = DBNull.Value;
            }
            // CreateDate is copied from LastUpdateDate on insert, so both start equal; edits leave
            // it alone.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                if (ActiveDatabase.SetTransactionCreateAndLastUpdateDateTime)
                {
                    DataTable_.Rows[0]["CreateDate"] = DataTable_.Rows[0]["LastUpdateDate"];
                }
                else
                {
                    DataTable_.Rows[0]["CreateDate"] = DBNull.Value;
                }
            }

            if (_OA_StatusID == 0)
            {
                DataTable_.Rows[0]["OA_StatusID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_StatusID"] = _OA_StatusID;
            }
            return true;
        }

        /// <summary>
        /// Save as new record or Update current record.
        /// Depend by realized record action
        /// </summary>
        /// <returns></returns>
        public bool Update()
        {
            // Saves the order. The order of steps matters: totals are summed, the header row is
            // filled, permission and checks run on it, the grid is synced into ItemsDataTable and
            // checked for permission, and only then is a transaction opened. Header and lines are
            // saved together, links are saved with the new key, and any failure rolls back and
            // returns false.
            CalculateAmountAndExpenceSums(ref _Amount, ref _VAT, ref _Excise);

            if (!SetProperties())
            {
                return false;
            }

            // IsActionEnable
            if (!this.ActiveDatabase.IsActionEnable(UpdateAction, this.ViewName, this.TableName, ref this.MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                // The permission check may set the slot's permission filter by reference, which
                // the save then uses.
                return false;
            }

            // Validation runs after SetProperties so it sees the final dates and counts.
            if (!CheckProperties(UpdateAction))
            {
                return false;
            }

            //--------- 
            Fill_ItemsDataTable("OA_ManagerialEntriesID");
                                                          // when you try save item head on panel and focus is on grid, property edit is required!!

            // IsActionEnable
            if (!this.ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_OrdersToSupplyersItems", "OA_ManagerialEntries", ref this.MySaveDataToDatabase[2].PermissionWHERE_String, ItemsDataTable))
            {
                // The item permission check is given ItemsDataTable, which is why the grid was
                // synced just before.
                return false;
            }

            //---------
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // Save records of managerial entries for supplyers parent table to many children tables ------------------------------------------
            //-------------------------------------------------------------------------------------------------------------------------------
            bool RetVal = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1, "",
                MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            // Header and lines are saved as one unit; on failure nothing is kept and the helper's
            // error is logged with the record prefix.
            if (!RetVal)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription,
                    MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "JaldaDor");
                return false;

            }
            //--------- 
            TransactionLinks.ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            // The links need the key the save has just put into the header row, so they are saved
            // after it and before commit.
            if (!TransactionLinks.Update())//Save must be after update current ID
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }
            //--------- 
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            //------
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString()); //- Required because save stored current ID to this property
            return true;
        }

        /// <summary>
        /// Delete record if UpdateActionTypeENUM == Delete
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Deletes an order by key: license check, load in Delete mode, then RealDelete.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "",
                   ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                return false;
            }

            // Get Properties=========================================================
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError))
            {
                return false;
            }

            // RealDelete()===============================================================
            return RealDelete();
        }
        /// <summary>
        /// Delete record if UpdateActionTypeENUM == Delete
        /// </summary>
        private bool RealDelete()
        {
            // check Delete method perrmison
            UpdateAction = ActionTypeENUM.ActionType_Delete;

            // IsActionEnable
            if (!this.ActiveDatabase.IsActionEnable(UpdateAction, this.ViewName, this.TableName, ref this.MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                // Permission is checked for both the header and the lines; either refusal stops
                // the delete before a transaction opens.
                return false;
            }

            // IsActionEnable
            if (!this.ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_OrdersToSupplyersItems", "OA_ManagerialEntries", ref this.MySaveDataToDatabase[2].PermissionWHERE_String, ItemsDataTable))
            {
                return false;
            }

            //---------
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // Save records of managerial entries for supplyers parent table to many children tables ------------------------------------------
            //-------------------------------------------------------------------------------------------------------------------------------
            bool RetVal = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)ActionTypeENUM.ActionType_Delete, ref _ID, -1, "Code",
                MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            // On failure everything rolls back; otherwise link rows naming this order on either
            // side are deleted in the same transaction before commit.
            if (!RetVal)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription,
    MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo");
                return false;
            }
            //-
            MyDORVOTRO_Tools.RunSQLCommand("DELETE [OA_TransactionLinks] WHERE [OA_TransactionsIDLink]=" + _ID + " OR [OA_TransactionsID]=" + _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
 ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
            //--
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            //------
            return true;
        }

        #endregion

        #region private methods--------------------------------------------------------

        /// <summary>
        /// Returns the live grid table, so edits made through it fire the recalculation handlers.
        /// </summary>
        public System.Data.DataTable GetDataTableItems()
        {
            return ItemsView;
        }

        /// <summary>
        /// Prefix for error messages: key name, key value and the text number.
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + " [" + TransactionDocumentNumber + "]\n";
        }

        /// <summary>
        /// Validates before saving: stops on any error already logged, including failed lookups in
        /// setters, on a missing license, on the evaluation limit, and on due or delivery dates
        /// before the document date.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Errors already in ActiveDatabase block the save, so a bad code typed into a setter
            // cannot be saved silently.
            if (ActiveDatabase.IsError())
            {
                return false;
            }
            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "",
                   ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                return false;
            }
            if (ActiveDatabase.EvaluationCopy && UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                string CNT = MyDORVOTRO_Tools.GetValue("SELECT COUNT(*) FROM OA_Transactions WHERE IsStartBalance=0", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // Evaluation copies allow 200 non-start-balance transactions: with 200 stored, an
                // insert is refused but an update passes; an update is refused only above 200.
                // Deletes are never limited.
                if (UpdateAction == ActionTypeENUM.ActionType_Insert && MyDORVOTRO_Tools.GetIntValue(CNT) >= 200 || UpdateAction == ActionTypeENUM.ActionType_Update && MyDORVOTRO_Tools.GetIntValue(CNT) > 200)
                {
                    ActiveDatabase.ErrorAdd(51205, "", "<T>You have reached the maximum number of transactions allowed.</T>" + " (200)", "", ErrorTypeENUM.ErrorType_Permission,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor");
                    return false;
                }
            }

            if (!IsDueDateNULL)
            {
                DateTime ComDueDate = DueDate;
                // Only calendar dates are compared, so any time on the same day as the document
                // date passes.
                if (ComDueDate.Date < this.DocumentDate.Date)
                {
                    ActiveDatabase.ErrorAdd(51234, "", "<T>Due date</T>" + " [" + DueDate.ToString("dd.MM.yyyy") + "] < <T>Document date</T> [" + DocumentDate.ToString("dd.MM.yyyy"), "", ErrorTypeENUM.ErrorType_Permission,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor");
                    return false;
                }
            }
            if (!IsDeliveryDateNULL)
            {
                DateTime ComDeliveryDate = DeliveryDate;
                if (ComDeliveryDate.Date < this.DocumentDate.Date)
                {
                    ActiveDatabase.ErrorAdd(51320, "", "<T>Delivery date</T>" + " [" + DeliveryDate.ToString("dd.MM.yyyy") + "] < <T>Document date</T> [" + DocumentDate.ToString("dd.MM.yyyy"), "", ErrorTypeENUM.ErrorType_Permission,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sums only when a handler is attached, then refreshes the cached totals and passes them
        /// on.
        /// </summary>
        private void RiseTotalsEvent()
        {
            if (TotalsChangedEvent != null)
            {
                CalculateAmountAndExpenceSums(ref _Amount, ref _VAT, ref _Excise);
                TotalsChangedEvent(_Amount, _VAT, _Excise);
            }
        }

        /// <summary>
        /// Sums Amount, VAT and Excise of every live grid row into the ref arguments; deleted rows
        /// are skipped because their current values cannot be read. The parameter names _VAT and
        /// _Excise shadow the fields, so inside the method they mean the arguments.
        /// </summary>
        public void CalculateAmountAndExpenceSums(ref double Amount, ref double _VAT, ref double _Excise)
        {
            Amount = 0;
            _VAT = 0;
            _Excise = 0;
            foreach (DataRow Row in ItemsView.Rows)
            {
                if (Row.RowState != DataRowState.Deleted)
                {
                    Amount = Amount + MyDORVOTRO_Tools.GetDoubleValue(Row["Amount"].ToString().Trim());
                    _VAT = _VAT + MyDORVOTRO_Tools.GetDoubleValue(Row["VAT"].ToString().Trim());
                    _Excise = _Excise + MyDORVOTRO_Tools.GetDoubleValue(Row["Excise"].ToString().Trim());
                }
            }
        }

        /// <summary>
        /// After a deletion the totals are re-raised and the remaining lines renumbered.
        /// </summary>
        private void OnRowDelete(object sender, DataRowChangeEventArgs args)
        {
            RiseTotalsEvent();
            ReasignSequenceNumberSequenceNumber();
        }
        /// <summary>
        /// Accepting first removes deleted rows from Rows, so numbering runs 1 to n over the lines
        /// left; the final accept leaves the grid with no pending changes. Four lines with the
        /// second deleted become 1, 2, 3.
        /// </summary>
        private void ReasignSequenceNumberSequenceNumber()
        {
            ItemsView.AcceptChanges();
            for (int i = 0; i < ItemsView.Rows.Count; i++)
            {
                int NewSeqNumb = i + 1;
                ItemsView.Rows[i]["SequenceNumber"] = NewSeqNumb;
            }
            ItemsView.AcceptChanges();
        }

        /// <summary>
        /// The new row is not in Rows yet, so with 3 lines it gets 4. The flag keeps
        /// OnColumnChanging out of this write.
        /// </summary>
        private void OnTableNewRow(object sender, DataTableNewRowEventArgs args)
        {
            ResetingFlag = true;
            int NewSeqNumb = ItemsView.Rows.Count + 1;
            args.Row["SequenceNumber"] = NewSeqNumb;
            ResetingFlag = false;
        }

        /// <summary>
        /// Used when an item is chosen or a VAT type changes; only an all-Standard combination
        /// gives the VATRate constant.
        /// </summary>
        private int GenerateVATRate(int OwnerVATType, int ItemVATType, int DebitorCreditorVATType)
        {
            if (OwnerVATType == (int)VATTypeENUM.Standard && ItemVATType == (int)VATTypeENUM.Standard && DebitorCreditorVATType==(int)VATTypeENUM.Standard)
            {
                return VATRate;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Re-entry guard: the handler writes other columns of the same row, and each write raises
        /// ColumnChanging again; while true those nested events return at once. It is reset at the
        /// end of every handled event.
        /// </summary>
        bool ResetingFlag = false;
        /// <summary>
        /// Keeps a grid line consistent when one column changes. The row still holds the old value
        /// during this event, so several cases write the proposed value first and compute from the
        /// row; the DataTable applies ProposedValue after the handler, so setting it back to the
        /// row's value cancels the edit. Amounts include VAT: VAT = Amount / (1 + 100 / VATRate),
        /// so Amount 118 at 18 gives 18.
        /// </summary>
        private void OnColumnChanging(object sender, DataColumnChangeEventArgs args)
        {
            double PrevRate = 1;
            double NewRate = 1;

            if (ResetingFlag) 
            {
                return;
            }

            try
            {
                switch (args.Column.ColumnName)
                {
                    case "OA_ItemsID":
                        // A failed item lookup reverts the proposed ID, but the line is still
                        // recalculated below.
                        if (!SetOA_ItemsID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        // /*** Amount = Quantity * Price ***/
                        ResetingFlag = true;
                        //-
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                        {
                            // Excise and amount are recomputed only for a non-zero quantity, so a
                            // line without quantity keeps its amount.
                            args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString()), 2);
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString()), 2);
                        }
                        args.Row["VAT"] = 0;
                        // The rate follows GenerateVATRate using the item VAT type just loaded by
                        // SetOA_ItemsID; VAT is zeroed first so a zero rate leaves no VAT.
                        args.Row["VATRate"] = GenerateVATRate(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType);
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString())), 2);
                        }
                        RiseTotalsEvent();
                        break;

                    case "Code":
                        // SetItem returns false after a weight code too; the revert then puts back
                        // the row's Code, which SetOA_ItemsID has just set to the item's real
                        // code, in place of what was typed.
                        if (!SetItem(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        // /*** Amount = Quantity * Price ***/
                        ResetingFlag = true;
                        //-
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                        {
                            args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString()), 2);
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString()), 2);
                        }
                        args.Row["VAT"] = 0;
                        args.Row["VATRate"] = GenerateVATRate(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType);
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString())), 2);
                        }
                        RiseTotalsEvent();
                        break;

                    case "Unit":
                        // SetUnit may also force the item's sale unit; a refusal reverts the
                        // proposed name.
                        if (!SetUnit(args.ProposedValue.ToString(), args.Row, ref PrevRate, ref NewRate))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        RiseTotalsEvent();
                        break;

                    case "OA_StockUnitsID":
                        // Same as the Unit case but starting from the unit ID.
                        if (!SetOA_StockUnitsID(args.ProposedValue.ToString(), args.Row, ref PrevRate, ref NewRate))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        RiseTotalsEvent();
                        break;

                    case "Quantity":
                        ResetingFlag = true;
                        // With quantity 0 a service takes its price as amount, e.g. price 50 gives
                        // 50, and other items keep their amount; otherwise Amount = Quantity ×
                        // Price rounded to 2, e.g. 3 × 2.5 = 7.5. Excise is quantity × excise rate
                        // in every branch, so a zero quantity zeroes it.
                        args.Row["Quantity"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString());
                        //Correct if quantity = 0 // Doubt variant 1
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) == 0)
                        {
                            if (MyDORVOTRO_Tools.GetIntValue(args.Row["Item type"].ToString()) == (int)ItemTypeENUM.Service)
                            {
                                args.Row["Amount"] = MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString());
                            }
                        }
                        else
                        {//Variant 2-Standart
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString()), 2);
                        }
                        // /*** Amount = Quantity * Price ***/
                        args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString()), 2);
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString())), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    case "Price":
                        ResetingFlag = true;
                        // With no quantity, a non-zero price becomes the amount, and non-service
                        // items get quantity 1 while the flag is set, so the Quantity case does
                        // not run: price 20 on an empty line gives amount 20 and quantity 1.
                        args.Row["Price"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString());
                        //Correct if quantity = 0  // Doubt variant 1
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) == 0)
                        {
                            if (MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString()) != 0)
                            {
                                args.Row["Amount"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString());
                                if (MyDORVOTRO_Tools.GetIntValue(args.Row["Item type"].ToString()) != (int)ItemTypeENUM.Service)
                                {
                                    args.Row["Quantity"] = 1; // Set default 1 for material item
                                }
                            }

                        }
                        else
                        {//Variant 2-Standart
                            // /*** Amount = Quantity * Price ***/
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString()), 2);
                        }
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString())), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    case "Amount":
                        ResetingFlag = true;
                        // Entering the amount drives the price: Price = Amount / Quantity,
                        // unrounded, e.g. 10 over 3 gives 3.3333…; with no quantity the price
                        // becomes 0.
                        args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString()), 2);
                        args.Row["Price"] = 0;// Set default 0
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                        {
                            args.Row["Price"] = MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString());
                        }
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString())), 2);
                        }
                        RiseTotalsEvent();
                        break;

                    case "ExciseRate":
                        ResetingFlag = true;
                        // A new excise rate changes the excise only when a quantity exists.
                        args.Row["ExciseRate"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString());
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                        {
                            args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString()), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    case "Excise":
                        ResetingFlag = true;
                        // Entering the excise derives the rate per quantity, e.g. 6 over 4 gives
                        // 1.5; without quantity the rate is 0.
                        args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString()), 2);
                        args.Row["ExciseRate"] = 0;// Set default 0
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                        {
                            args.Row["ExciseRate"] = (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Excise"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()));
                        }
                        RiseTotalsEvent();
                        ResetingFlag = false;
                        break;

                    case "VATRate":
                        ResetingFlag = true;
                        // VAT is recomputed from the current amount at the new rate; a rate of 0
                        // clears it.
                        args.Row["VATRate"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString());
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString())), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    case "VAT":
                        ResetingFlag = true;
                        // Hand-entered VAT is only rounded; rate and amount stay as they are.
                        args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString()), 2);
                        RiseTotalsEvent();
                        break;

                    case "Supplier item code":
                
                        // Acts only on a real change. Clearing the code clears the supplier name
                        // and unit. A new code on a line without an item copies item, units,
                        // prices, rates, types and account from this supplier's most recent entry
                        // with that code in another transaction.
                        if (args.ProposedValue.ToString() != args.Row["Supplier item code"].ToString())
                        {
                            if (args.ProposedValue.ToString().Trim() == "")
                            {
                                args.Row["Supplier item name"] = "";
                                args.Row["Supplier item unit"] = "";
                            }
                            else
                            {
                                if (MyDORVOTRO_Tools.GetIntValue(args.Row["OA_ItemsID"].ToString()) == 0)
                                {
                                    ResetingFlag = true;
                                    // Uses the order's current SupplierID, so the supplier should
                                    // be chosen before lines are keyed by supplier code.
                                    DataTable SellerItemDT = GetDataTableBySupplierIDAndItemCode(SupplierID, args.ProposedValue.ToString(), ActiveDatabase);
                                    //Apply data from seller and item data---
                                    if (SellerItemDT.Rows.Count > 0)
                                    {
                                        args.Row["OA_ItemsID"] = SellerItemDT.Rows[0]["OA_ItemsID"];
                                        args.Row["OA_StockUnitsID"] = SellerItemDT.Rows[0]["OA_StockUnitsID"];
                                        //-
                                        args.Row["Supplier item name"] = SellerItemDT.Rows[0]["Seller item"];
                                        args.Row["Supplier item unit"] = SellerItemDT.Rows[0]["Seller unit"];
                                        args.Row["Supplier item VAT type"] = SellerItemDT.Rows[0]["SupplierItemVATType"];
                                        // -
                                        args.Row["Code"] = SellerItemDT.Rows[0]["Item code"];
                                        args.Row["Item"] = SellerItemDT.Rows[0]["Item name"];
                                        args.Row["Unit"] = SellerItemDT.Rows[0]["Stock unit"];

                                        args.Row["Price"] = SellerItemDT.Rows[0]["Price"];
                                        args.Row["VATRate"] = SellerItemDT.Rows[0]["VATRate"];
                                        args.Row["ExciseRate"] = SellerItemDT.Rows[0]["ExciseRate"];
                                        args.Row["Item type"] = SellerItemDT.Rows[0]["Item type"];
                                        args.Row["Item VAT type"] = SellerItemDT.Rows[0]["VAT type"];
                                        //--------
                                        args.Row["OA_AccountsID"] = SellerItemDT.Rows[0]["OA_AccountsID"];
                                        args.Row["Register parent account"] = SellerItemDT.Rows[0]["Account"];
                                    }
                                }
                            }
                        }
                        break;

                    case "Register parent account":

                        ResetingFlag = true;
                        // The account text is resolved to its ID; an unknown account blanks the
                        // proposed text and leaves the ID 0.
                        args.Row["OA_AccountsID"] = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [Account] = N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(args.ProposedValue.ToString()) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                        if (MyDORVOTRO_Tools.GetIntValue(args.Row["OA_AccountsID"].ToString()) == 0)
                        {
                            args.ProposedValue = "";
                        }
                        else
                        {
                            args.Row["Register parent account"] = args.ProposedValue.ToString(); ;
                        }
                        break;

                    case "OA_AccountsID":
                        ResetingFlag = true;
                        // An account ID fills the account text from OA_Accounts, and the ID is
                        // normalized to an integer.
                        args.Row["Register parent account"] = MyDORVOTRO_Tools.GetValue("SELECT [Account] FROM [OA_Accounts] WHERE [OA_AccountsID] = " + MyDORVOTRO_Tools.GetIntValue(args.ProposedValue.ToString()).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                        args.Row["OA_AccountsID"] = MyDORVOTRO_Tools.GetIntValue(args.ProposedValue.ToString());
                        break;

                    case "Item type":
                        // With an item linked the handler does nothing here, so the proposed type
                        // is applied as it stands and totals are not re-raised.
                        if (MyDORVOTRO_Tools.GetIntValue(args.Row["OA_ItemsID"].ToString()) == 0)
                        {
                            ResetingFlag = true;
                            args.Row["Item type"] = args.ProposedValue;
                            RiseTotalsEvent();
                        }
                        break;

                    case "Supplier item VAT type":
                        ResetingFlag = true;
                        args.Row["Supplier item VAT type"] = args.ProposedValue;
                        // The flag is turned off on purpose so the VATRate writes below run the
                        // VATRate case, which recomputes VAT. A linked item's VAT type takes
                        // precedence over the supplier item's.
                        ResetingFlag = false;
                        if (MyDORVOTRO_Tools.GetIntValue(args.Row["OA_ItemsID"].ToString()) != 0)
                        {
                            args.Row["VATRate"] = GenerateVATRate(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType);
                        }
                        else
                        {
                            args.Row["VATRate"] = GenerateVATRate(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Supplier item VAT type"].ToString()), _DebitorCreditorVATType);
                        }
                        RiseTotalsEvent();
                        break;

                    case "Cost centre":
                        // Cost centre by name or by ID; a failed lookup reverts the edit.
                        if (!SetCostCentre(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;

                    case "OA_CostCentreID":
                        if (!SetOA_CostCentreID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;

                }
            }
            catch
            {
                // ignore-cause this event arise when loading data from OleDB and because of this the program must not generate an error
            }
            ResetingFlag = false;
        }

        /// <summary>
        /// An empty name clears the ID. Otherwise the name must exist in OA_CostCentre, or an error
        /// with the line position is logged and false returned so the caller reverts the edit.
        /// </summary>
        private bool SetCostCentre(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue.Trim() == "")
            {
                CurrentRow["OA_CostCentreID"] = DBNull.Value;
                return true;
            }
            // ---------------
            string RetVal = "";
            RetVal = MyDORVOTRO_Tools.GetValue("OA_CostCentreID", "OA_CostCentre", "Name =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (RetVal == "")
            {
                ActiveDatabase.ErrorAdd(51052, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow),
                    "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetCostCentre", "JaldaDor");
                return false;
            }
            CurrentRow["OA_CostCentreID"] = int.Parse(RetVal);
            return true;
        }
        private bool SetOA_CostCentreID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            // ID "0" or blank clears the name; an unknown ID is logged and refused.
            if (NewValue == "0" || NewValue.Trim() == "")
            {
                CurrentRow["Cost centre"] = "";
                return true;
            }
            // ====================
            string RetVal = "";
            RetVal = MyDORVOTRO_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID = " + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (RetVal == "")
            {
                ActiveDatabase.ErrorAdd(51053, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow),
                    "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetOA_CostCentreID", "JaldaDor");
                return false;
            }
            CurrentRow["Cost centre"] = (RetVal);
            return true;
        }

        /// <summary>
        /// Fills a line from an item. 0 or empty clears item, unit, cost centre, VAT type and
        /// double-unit fields. A known item sets code, name, unit, account, type and VAT type;
        /// fixed assets also take the cost centre of the fixed-asset record with the same ID. An
        /// unknown ID clears ID, code and name and returns false.
        /// </summary>
        private bool SetOA_ItemsID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue == "0" || NewValue == "")
            {
                CurrentRow["OA_ItemsID"] = 0; ;
                CurrentRow["Code"] = "";
                CurrentRow["Item"] = "";
                CurrentRow["OA_StockUnitsID"] = 0;
                CurrentRow["Unit"] = "";
                CurrentRow["OA_CostCentreID"] = 0;
                CurrentRow["Cost centre"] = "";
                CurrentRow["Item VAT type"] = 0;
                CurrentRow["Has a double registration unit"] = System.DBNull.Value;
                CurrentRow["Register unit"] = "";
                CurrentRow["OA_StockUnitsIDRegisterUnit"] = System.DBNull.Value;
                CurrentRow["Quantity in register unit"] = System.DBNull.Value;
                return true;
            }
            // int.Parse throws on text that is not a number; OnColumnChanging catches and drops
            // such exceptions.
            if (MyItem.GetByID(int.Parse(NewValue), ActiveDatabase, true, 0))
            {
                //--------------
                CurrentRow["OA_ItemsID"] = MyItem.ID;
                CurrentRow["Code"] = MyItem.Code;
                CurrentRow["Item"] = MyItem.Name;
                CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID;
                CurrentRow["Unit"] = MyItem.Unit;
                if (ItemTypeENUM.FixedAsset == MyItem.ItemType)
                {
                    if (MyFixedAssets.GetByID(int.Parse(NewValue), ActiveDatabase, true))
                    {
                        CurrentRow["OA_CostCentreID"] = MyFixedAssets.OA_CostCentreID;
                        CurrentRow["Cost centre"] = MyFixedAssets.CostCentre;
                    }
                }
                CurrentRow["OA_AccountsID"] = MyItem.OA_AccountsID;
                CurrentRow["Item type"] = MyItem.ItemType;
                CurrentRow["Register parent account"] = MyItem.RegisterParentAccount;
                CurrentRow["Item VAT type"] = MyItem.VATType;
                //Default--
                
                if (MyItem.HasDoubleRegisterUnit)
                {

                    // Items with a double registration unit show the sale unit on the line and
                    // keep the register unit in its own columns.
                    CurrentRow["Unit"] = MyItem.SaleUnit;
                    CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID_SaleUnit;
                    CurrentRow["Has a double registration unit"] = MyItem.HasDoubleRegisterUnit;
                    CurrentRow["Register unit"] = MyItem.Unit;
                    CurrentRow["OA_StockUnitsIDRegisterUnit"] = MyItem.OA_StockUnitsID;
                }
                else
                {
                    CurrentRow["Has a double registration unit"] = System.DBNull.Value;
                    CurrentRow["Register unit"] = "";
                    CurrentRow["OA_StockUnitsIDRegisterUnit"] = System.DBNull.Value;
                    CurrentRow["Quantity in register unit"] = System.DBNull.Value;
                }
                //--------------
            }
            else
            {
                CurrentRow["OA_ItemsID"] = 0; ;
                CurrentRow["Code"] = "";
                CurrentRow["Item"] = "";
                //------
                return false;
            }
            return true;
        }
        /// <summary>
        /// Resolves a typed code, first through the item helper's code-and-weight lookup, then as a
        /// plain item code; an empty value is accepted as is.
        /// </summary>
        private bool SetItem(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue == "")
            {
                return true;
            }
            //---------
            string RetVal = "";
            double Weight = 0;
            RetVal = MyItem.GetIDAndWeightByCode(NewValue, ref Weight, ActiveDatabase);
            // A match fills the line and writes the weight into Quantity with the flag off, so the
            // Quantity case recalculates amount, excise and VAT. False is returned so the caller
            // replaces the typed value with the item's code.
            if ((RetVal != "") && SetOA_ItemsID(RetVal, CurrentRow))//if barcode rises weight then weight is styled 
            {
                ResetingFlag = false;
                CurrentRow["Quantity"] = Weight;
                ResetingFlag = true;
                return false; // in any case next codes don't work for weight barcodes results 
            }
            //-----------
            RetVal = MyDORVOTRO_Tools.GetValue("OA_ItemsID", "OA_Items", "Code =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // A code found in neither lookup is logged with the line position and refused.
            if (RetVal == "")
            {
                ActiveDatabase.ErrorAdd(51111, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow),
                    "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetItem", "JaldaDor");
                return false;
            }
            return SetOA_ItemsID(RetVal, CurrentRow);
            //----------
        }

        /// <summary>
        /// Plain item code lookup, the same as the second half of SetItem.
        /// </summary>
        private bool SetCode(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue == "")
            {
                return true;
            }
            //---------
            string RetVal = "";
            RetVal = MyDORVOTRO_Tools.GetValue("OA_ItemsID", "OA_Items", "Code =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (RetVal == "")
            {
                ActiveDatabase.ErrorAdd(51111, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow),
                    "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetCode", "JaldaDor");
                return false;
            }
            return SetOA_ItemsID(RetVal, CurrentRow);
        }

        /// <summary>
        /// Resolves a unit name to its ID for a line that has an item; empty names and lines
        /// without an item are accepted unchanged. The new ID is written before RealSetStockUnit
        /// checks it and the old one restored if that refuses.
        /// </summary>
        private bool SetUnit(string NewValue, DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            PrevRate = 1;
            NewRate = 1;
            ResetingFlag = true;
            int OA_ItemsID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString());
            if (NewValue == "")
            {
                return true;
            }
            if (OA_ItemsID == 0)
            {
                return true;
            }
            //---------------
            string RetVal = "";
            RetVal = MyDORVOTRO_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "Unit =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (RetVal == "")
            {
                ActiveDatabase.ErrorAdd(51159, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow),
                    "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor");
                return false;
            }
            int OldOA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_StockUnitsID"].ToString());
            CurrentRow["OA_StockUnitsID"] = RetVal;
            if (RealSetStockUnit(OA_ItemsID, RetVal, CurrentRow, ref PrevRate, ref NewRate))
            {
                return true;
            }
            CurrentRow["OA_StockUnitsID"] = OldOA_StockUnitsID;
            return false;
        }
        /// <summary>
        /// Unit chosen by ID: the name is shown first, then RealSetStockUnit decides.
        /// </summary>
        private bool SetOA_StockUnitsID(string NewValue, DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            PrevRate = 1;
            NewRate = 1;
            ResetingFlag = true;
            int OA_ItemsID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString());
            if (OA_ItemsID == 0)
            {
                return true;
            }
            if (NewValue == "")
            {
                return true;
            }
            //---------------
            string RetVal = "";
            RetVal = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits", "OA_StockUnitsID =" + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            CurrentRow["Unit"] = RetVal;
            return RealSetStockUnit(OA_ItemsID, NewValue, CurrentRow, ref PrevRate, ref NewRate);
        }
        /// <summary>
        /// Items with a double registration unit always use their sale unit: it is written back and
        /// false returned, so the edit is reverted. Otherwise PrevRate and NewRate take the Measure
        /// of the old and new units from the item's unit list, staying 1 for the item's base unit,
        /// and the unit name is refreshed from the new ID.
        /// </summary>
        private bool RealSetStockUnit(int OA_ItemsID, string NewValue, DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            if (MyItem.GetByID(OA_ItemsID, ActiveDatabase, true, 0))
            {
                if (MyItem.HasDoubleRegisterUnit == true)
                {
                    CurrentRow["Unit"] = MyItem.SaleUnit;
                    CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID_SaleUnit;
                    return false;
                }
            }
            else
            {
                // An item that cannot be loaded refuses the unit.
                return false;
            }
            //-----------

            int NewUnitID = MyDORVOTRO_Tools.GetIntValue(NewValue);
            // The old unit is read from the row, which SetUnit has already overwritten with the
            // new ID.
            if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_StockUnitsID"].ToString()) != MyItem.OA_StockUnitsID)
            {
                DataRow[] RaR = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + CurrentRow["OA_StockUnitsID"].ToString() + "'");
                if (RaR.Length > 0)
                {
                    PrevRate = MyDORVOTRO_Tools.GetDoubleValue(RaR[0]["Measure"].ToString());
                }
            }
            if (MyDORVOTRO_Tools.GetIntValue(NewValue) != MyItem.OA_StockUnitsID)
            {
                DataRow[] RaR = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewValue + "'");
                if (RaR.Length > 0)
                {
                    NewRate = MyDORVOTRO_Tools.GetDoubleValue(RaR[0]["Measure"].ToString());
                }
            }

            CurrentRow["Unit"] = MyDORVOTRO_Tools.GetValue("[Unit]", "[OA_StockUnits]", "OA_StockUnitsID = " + NewUnitID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            return true;
        }
        /// <summary>
        /// Builds the position suffix for errors: the order key when saved, the entry key when it
        /// has one, and the line number counted from 1 by row position.
        /// </summary>
        private string TransactionsID_AndEntryIndexMessage(DataRow CurrentRow = null, string PrefixString = "")
        {
            if (CurrentRow != null)
            {
                int EntryIndex = (CurrentRow.Table.Rows.IndexOf(CurrentRow) + 1);
                return (PrefixString == "" ? "\n" : PrefixString + "\n") + MyDORVOTRO_Tools.GetStringValue(_ID == 0 ? "" : "OA_TransactionsID [" + _ID.ToString() + "] ") + " " + (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ManagerialEntriesID"].ToString()) == 0 ? "" : "OA_ManagerialEntriesID [" + CurrentRow["OA_ManagerialEntriesID"].ToString() + "]") + " <T>Entry number</T> [" + EntryIndex.ToString() + "]";
            }
            else
            {
                return (PrefixString == "" ? "\n" : PrefixString + "\n") + MyDORVOTRO_Tools.GetStringValue(_ID == 0 ? "" : "OA_TransactionsID [" + _ID.ToString() + "] ");
            }
        }

        /// <summary>
        /// Get property
        /// </summary>
        public int ID
        {
            get { return _ID; }
        }

        /// <summary>
        /// Fill _ItemsDataTable from _ViewItemsDatatable-----
        /// </summary>
        public void Fill_ItemsDataTable(string RelTableIdFieldName)
        {
            //First of all delete all cleared records from basic
            for (int i = ItemsDataTable.Rows.Count - 1; i >= 0; i--)
            {
                // First pass runs backwards over the saved table and deletes rows without a key
                // and rows whose key no longer appears in the grid; going from the end keeps
                // indexes valid when Delete removes an added row outright.
                if (MyDORVOTRO_Tools.GetIntValue(ItemsDataTable.Rows[i][RelTableIdFieldName].ToString()) == 0)//another basic type
                {
                    ItemsDataTable.Rows[i].Delete();
                }
                else
                    if (MyDORVOTRO_Tools.FindInDataTable(ItemsView, RelTableIdFieldName, ItemsDataTable.Rows[i][RelTableIdFieldName].ToString(), 0, false) == -1)
                    {
                        ItemsDataTable.Rows[i].Delete();
                    }
            }
            //
            ItemsDataTable.AcceptChanges();
            // 
            // Fill basic datatable
            DataRow DR;
            // Second pass: each grid line with a key updates its matching row, and every other
            // line becomes a new row. Zero IDs and empty texts are stored as DBNull, and the
            // supplier item code, name and unit go into ItemCode, Item and Unit.
            bool AddNewRecord = false;
            // Duplicate ManagerialEntries
            // Can be more accurate comparison to not overwrite unchanged fields
            for (int i = 0; i < ItemsView.Rows.Count; i++)
            {
                AddNewRecord = false;
                int BasicRowIndex = -1;
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i][RelTableIdFieldName].ToString()) > 0)
                {
                    BasicRowIndex = MyDORVOTRO_Tools.FindInDataTable(ItemsDataTable, RelTableIdFieldName, ItemsView.Rows[i][RelTableIdFieldName].ToString(), 0, false);//first time we need not sort also sorting is not cleared after AcceptChanges inserted/deleted records not clear sort

                }
                // A keyed line whose row is no longer in the saved table is added again as a new
                // row.
                if (BasicRowIndex == -1)
                {
                    AddNewRecord = true;//must be inserted
                }
                if (AddNewRecord == true)
                {
                    DR = ItemsDataTable.NewRow();
                }
                else
                {
                    DR = ItemsDataTable.Rows[BasicRowIndex];
                }
                // Transfer Values
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_TransactionsID"].ToString()) == 0)
                {
                    DR["OA_TransactionsID"] = System.DBNull.Value;
                }
                else
                {
                    DR["OA_TransactionsID"] = ItemsView.Rows[i]["OA_TransactionsID"];
                }
                //---
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_ItemsID"].ToString()) == 0)
                {
                    DR["OA_ItemsID"] = System.DBNull.Value;
                }
                else
                {
                    DR["OA_ItemsID"] = ItemsView.Rows[i]["OA_ItemsID"];
                }
                //---
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_StockUnitsID"].ToString()) == 0)
                {
                    DR["OA_StockUnitsID"] = System.DBNull.Value;
                }
                else
                {
                    DR["OA_StockUnitsID"] = ItemsView.Rows[i]["OA_StockUnitsID"];
                }
                //---
                DR["Amount"] = ItemsView.Rows[i]["Amount"];
                DR["Price"] = ItemsView.Rows[i]["Price"];
                DR["Excise"] = ItemsView.Rows[i]["Excise"];
                DR["ExciseRate"] = ItemsView.Rows[i]["ExciseRate"];
                DR["Quantity"] = ItemsView.Rows[i]["Quantity"];
                DR["VAT"] = ItemsView.Rows[i]["VAT"];
                DR["VATRate"] = ItemsView.Rows[i]["VATRate"];
                DR["SequenceNumber"] = ItemsView.Rows[i]["SequenceNumber"];
                //----
                if (ItemsView.Rows[i]["Supplier item code"].ToString() == "")
                {
                    DR["ItemCode"] = System.DBNull.Value;
                }
                else
                {
                    DR["ItemCode"] = ItemsView.Rows[i]["Supplier item code"];
                }
                //--
                if (ItemsView.Rows[i]["Supplier item name"].ToString() == "")
                {
                    DR["Item"] = System.DBNull.Value;
                }
                else
                {
                    DR["Item"] = ItemsView.Rows[i]["Supplier item name"];
                }
                //--
                if (ItemsView.Rows[i]["Supplier item unit"].ToString() == "")
                {
                    DR["Unit"] = System.DBNull.Value;
                }
                else
                {
                    DR["Unit"] = ItemsView.Rows[i]["Supplier item unit"];
                }

                //-----
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_AccountsID"].ToString()) == 0)
                {
                    DR["OA_AccountsID"] = System.DBNull.Value;
                }
                else
                {
                    DR["OA_AccountsID"] = ItemsView.Rows[i]["OA_AccountsID"];
                }
                //------
                DR["ItemType"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["Item type"].ToString());
                DR["ItemVATType"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["Item VAT type"].ToString());
                DR["SupplierItemVATType"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["Supplier item VAT type"].ToString());
                //-------
                if (MyDORVOTRO_Tools.GetBooleanValue(ItemsView.Rows[i]["Has a double registration unit"].ToString()))
                {
                    // Quantity in register unit is kept only for items with a double registration
                    // unit.
                    DR["QuantityInRegisterUnit"] = MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[i]["Quantity in register unit"].ToString());
                }
                else
                {
                    DR["QuantityInRegisterUnit"] = System.DBNull.Value;
                }
                //---
                // ----
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostCentreID"].ToString()) == 0)
                {
                    DR["OA_CostCentreID"] = System.DBNull.Value;
                }
                else
                {
                    DR["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostCentreID"].ToString());
                }
                //-
                if (MyDORVOTRO_Tools.GetStringValue(ItemsView.Rows[i]["Comment"].ToString()) == "")
                {
                    DR["Comment"] = System.DBNull.Value;
                }
                else
                {
                    DR["Comment"] = ItemsView.Rows[i]["Comment"].ToString();
                }
                //------
                if (AddNewRecord == true)
                {
                    ItemsDataTable.Rows.Add(DR);
                }
            }
            // Accepting marks every row unchanged once the sync is complete.
            ItemsDataTable.AcceptChanges();
        }
        /// <summary>
        /// Get Last Seller item by Supplier Data
        /// </summary>
        public DataTable GetDataTableBySupplierIDAndItemCode(int SupplierID, string SupplierItemCode, DataBase pActiveDatabase)
        {
            // Returns at most one row: the latest entry, by transaction date then key, from
            // another transaction of this supplier with the given supplier item code and a linked
            // item, joined to item, unit and account data. The result is also kept in the
            // SellerItemDT field.
            SellerItemDT = new DataTable();
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT TOP(1) [OA_ManagerialEntries].[OA_ItemsID],[OA_ManagerialEntries].[OA_StockUnitsID],[OA_ManagerialEntries].[Item] AS [Seller item],[OA_ManagerialEntries].[Unit] AS [Seller unit],[OA_ManagerialEntries].[Amount],[OA_ManagerialEntries].[Price],[OA_ManagerialEntries].[Excise],[OA_ManagerialEntries].[ExciseRate],[OA_ManagerialEntries].[Quantity],[OA_ManagerialEntries].[VAT],[OA_ManagerialEntries].[VATRate],[OA_ManagerialEntries].[FreeSupply] AS [Free supply],[OA_ManagerialEntries].[SupplierItemVATType],[OA_Items].[Code] AS [Item code],[OA_Items].[Name] AS [Item name],[OA_Items].[ItemType] AS [Item type],[OA_Items].[VATType] AS [VAT type],[OA_StockUnits].[Unit] AS [Stock unit],[OA_Accounts].[OA_AccountsID],[OA_Accounts].[Account]FROM [OA_Transactions] RIGHT JOIN ([OA_Accounts] RIGHT JOIN ([OA_Items] RIGHT JOIN ([OA_StockUnits] RIGHT JOIN [OA_ManagerialEntries] ON [OA_StockUnits].[OA_StockUnitsID]=[OA_ManagerialEntries].[OA_StockUnitsID])ON [OA_Items].[OA_ItemsID]=[OA_ManagerialEntries].[OA_ItemsID])ON [OA_Accounts].[OA_AccountsID]=[OA_Items].[OA_AccountsID])ON [OA_Transactions].[OA_TransactionsID]=[OA_ManagerialEntries].[OA_TransactionsID]WHERE [OA_ManagerialEntries].[OA_ItemsID]>0 AND [OA_ManagerialEntries].[OA_ItemsID] IS NOT NULL AND [OA_ManagerialEntries].[OA_TransactionsID]<>" + ID.ToString() + " AND [OA_ManagerialEntries].[ItemCode]=N'" + SupplierItemCode.Replace("'", "''") + "' AND [OA_Transactions].[SupplierID]=" + SupplierID.ToString() + " ORDER BY [OA_Transactions].[TransactionDate] DESC,[OA_Transactions].[OA_TransactionsID] DESC",
                SellerItemDT, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            return SellerItemDT;
        }
        /// <summary>
        /// Sets Rate to the rate for the currency name on the current document date, per single
        /// unit: 250 for 100 units gives 2.5.
        /// </summary>
        private void GetCurrencyRate(string NewValue)
        {
            Currency MyCurrency = new Currency();
            Rate = MyCurrency.GetRate(NewValue, _DocumentDate, ActiveDatabase);
            //Correct currency rate to rate per unit
            if (MyCurrency.NumberOfUnits != 0)
            {
                Rate = Rate / MyCurrency.NumberOfUnits;
            }
            //--
            MyCurrency.Dispose();
            MyCurrency = null;
        }

        /// <summary>
        /// Set Correct VAT Rate
        /// </summary>
        public void RecalculateVATRate()
        {
            // Applies the VAT rule to every line, using the item's VAT type when an item is linked
            // and the supplier item's otherwise. While no other edit is running, each write raises
            // ColumnChanging, whose VATRate case also recomputes the line VAT and totals; call it
            // after changing OwnerVATType or the counterparty.
            foreach (DataRow Row in ItemsView.Rows)
            {
                if (MyDORVOTRO_Tools.GetIntValue(Row["OA_ItemsID"].ToString()) != 0)
                {
                    Row["VATRate"] = (OwnerVATType == (int)VATTypeENUM.Standard && MyDORVOTRO_Tools.GetIntValue(Row["Item VAT type"].ToString()) == (int)VATTypeENUM.Standard && DebitorCreditorVATType == (int)VATTypeENUM.Standard ? VATRate : 0);
                }
                else
                {
                    Row["VATRate"] = (OwnerVATType == (int)VATTypeENUM.Standard && MyDORVOTRO_Tools.GetIntValue(Row["Supplier item VAT type"].ToString()) == (int)VATTypeENUM.Standard && DebitorCreditorVATType == (int)VATTypeENUM.Standard ? VATRate : 0);
                }
            }
        }
        #endregion
       
        /// <summary>
        /// Unhooks grid events and releases helpers through Dispose(true).
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (ItemsView != null)
                {
                    // Removing with new delegates works because delegates compare equal by target
                    // and method.
                    ItemsView.TableNewRow -= new DataTableNewRowEventHandler(OnTableNewRow);
                    ItemsView.ColumnChanging -= new DataColumnChangeEventHandler(OnColumnChanging);
                    ItemsView.RowDeleted -= new DataRowChangeEventHandler(OnRowDelete);
                }
                // Table references are dropped so they can be collected; the helper objects are
                // disposed after.
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                ItemsView = null;
                ItemsDataTable = null;
                InvoiceExpensesItemsDataTable = null;
                InvoiceExpensesItemsView = null;
                SellerItemDT = null;
                ListDataSet = null;
                //----------
                MyDORVOTRO_Tools.Dispose();
                TransactionLinks.Dispose();
                MyDebitorCreditor.Dispose();
                MyOwner.Dispose();
                MyTools.Dispose();
                MyTransaction.Dispose();
                MyItem.Dispose();
                MyFixedAssets.Dispose();
                MyStockUnit.Dispose();
                MyCurrency.Dispose();
            }
        }
    }//eof class

}//eof namespace
