/*
 * Keeps one buyer order in memory: a header row in OA_Transactions and item rows that are edited
 * through ViewOA_OrdersFromByuersItems and saved to OA_ManagerialEntries. AddNew, Get, GetByID,
 * Duplicate or Delete must run first, because they set ActiveDatabase and fill the shared
 * WorkingDataTable slots that every setter and handler reads. Property setters look up related
 * records, and when a value that affects prices changes they call ResetPrices, which re-enters the
 * item handlers to reprice every row. OnColumnChanging recalculates price, amount, excise and VAT
 * as cells are edited. Update writes the fields back, mirrors the items into ItemsDataTable and
 * saves both inside one database transaction.
 */
using System;
using System.Data;
using GalmeBex;
using System.Data.SqlServerCe;
using System.IO;
using System.Data.SqlClient;
using System.Reflection;

namespace OA_BusinessObject
{
/// <summary>
/// Exposed to COM. Each instance holds one order at a time, and loading another order replaces all
/// fields and tables. Dispose detaches the handlers on ItemsView and disposes the helper business
/// objects.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
public class OrdersFromByuers : IDisposable
    {
        #region Данные

        /// <summary>
        /// VAT percentage applied by GenerateVATRate and removed by GeneratePriceWithoutVAT. For
        /// example, a gross price of 118 becomes 118 / (1 + 18 / 100.0) = 100 net, and an amount of
        /// 118 holds 118 / (1 + 100 / 18) = 18.00 of VAT.
        /// </summary>
        private const int VATRate = 18;

        // Tools
        private string GUID = "7C1CFD45-8B15-4D7B-9752-4B11CE5CA7B3";
        // Tools
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Holds the single header row read into slot 0. SetProperties writes the fields into it
        /// and the save helper persists it.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();
        // OtherBusinessObjects
        private Owner MyOwner = new Owner();
        private Tools MyTools = new Tools();
        private DebitorCreditor MyDebitorCreditor = new DebitorCreditor();

        /// <summary>
        /// Set by every public entry point (Get, GetByID, AddNew, Duplicate, Delete, ListFillData).
        /// The setters and handlers use its connections and transactions without checking it, so
        /// one of those entry points must be called first.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Chooses the numbering rule in the DocumentDate setter, whether SetProperties writes
        /// creator and create date, the evaluation-copy limit in CheckProperties, and the action
        /// passed to the save helper.
        /// </summary>
        public ActionTypeENUM UpdateAction;
        /// <summary>
        /// Updated only when ResetPrices actually reprices, that is when no
        /// BeforeOrdersFromByuersResetPrices handler cancels it.
        /// </summary>
        public SalePriceChangingReasonENUM SalePriceChangingLastReason;

        // Public variables
        // Aggregation
        public TransactionLinks TransactionLinks = new TransactionLinks();
        /// <summary>
        /// Slot 1 of WorkingDataTable: the read-only items view that the user edits. The three row
        /// and column handlers are attached to it after every load, so writing to it recalculates
        /// prices and totals.
        /// </summary>
        public DataTable ItemsView = new DataTable(); // OrdersFromByuersItems
        /// <summary>
        /// Slot 2 of WorkingDataTable: the updatable OA_ManagerialEntries rows. They are never
        /// edited directly. Fill_ItemsDataTable rebuilds them from ItemsView just before a save.
        /// </summary>
        public DataTable ItemsDataTable = new DataTable(); // OrdersFromByuersItems
        private AccountBalances MyAccountBalances = new AccountBalances();
        /// <summary>
        /// Filter passed to the account balance query in SetOA_ItemsID. It is refilled with date,
        /// cost centre, currency and cost unit on each use.
        /// </summary>
        private DPCCstruct MyDPCCstruct = new DPCCstruct();
        /// <summary>
        /// Receives the balance rows read by MyAccountBalances.ListFillData. Only the first row's
        /// stock balance is used.
        /// </summary>
        private DataTable AccountDatatable = new DataTable(); // Service DataTable
        private Account MyAccount = new Account();
        /// <summary>
        /// Shared by GetCurrencyRate and PriceCorrector. Its NumberOfUnits is read right after each
        /// GetRate call and refers to the currency of that last call, so the order of GetRate calls
        /// matters.
        /// </summary>
        private Currency MyCurrency = new Currency();
        /// <summary>
        /// Reused for every item lookup. Its properties always describe the item of the most recent
        /// GetByID, so each pricing method reloads it before reading.
        /// </summary>
        private Item MyItem = new Item();
        private FixedAssets MyFixedAssets = new FixedAssets();

        // Default object tablename
        public string ViewName = "ViewOA_OrdersFromByuers";
        // Default object tablename
        public string TableName = "OA_Transactions";
        // Внутренняя переменная
        public string IDFieldName = "OA_TransactionsID";

        /// <summary>
        /// Column list of the header row that is read and saved. Every column that SetProperties
        /// writes must appear here, or the write into DataTable_ fails.
        /// </summary>
        private string SQLSelectForUpdate = "SELECT [OA_TransactionsID],[OA_TransactionTypesID],[DocumentDate],[TransactionDate],[IsStartBalance],[SupplierID],[Supplier],[DocumentComment],[NumericDocumentNumber],[DocumentNumber],[SupplierAddress],[ReceiverAddress],[ReceiverID],[BuyerID],[OA_CostCentreID],[Rate],[IsRateFixed],[OA_CurrenciesID],[Amount],[ReceiverAddressID],[SupplierAddressID],[VAT],[Excise],[DebitorCreditorVATType],[OwnerVATType],[OA_SalePriceTypesID],[DueDate],[CreateDate],[LastUpdateDate],[OA_DepartmentsID],[OA_UsersID],[OA_StatusID],[DeliveryDate] FROM OA_Transactions";

        // Внутреннаяя переменные
        private int _ID;
        /// <summary>
        /// Buyer and receiver fields are filled together by the buyer and receiver setters.
        /// Whichever side is set first also fills the other side while that side is still 0.
        /// </summary>
        private int _BuyerID;
        private int _ReceiverID;
        private int _BuyerOA_DebitorCreditorGroupID;
        private string _BuyerCode;
        private string _BuyerName;
        private string _ReceiverCode;
        private string _ReceiverName;
        private int _OA_CostCentreID;
        private string _CostCentreName;
        private int _OA_StatusID;
        private string _Status;
        private int _OA_CurrenciesID;
        private string _Currency;
        /// <summary>
        /// Taken from the owner for new orders and from the stored row for loaded ones. It is one
        /// of the three VAT types combined by GenerateVATRate and GeneratePriceWithoutVAT.
        /// </summary>
        private int _OwnerVATType;
        /// <summary>
        /// Changed only by the buyer and receiver setters. When the value changes, they reprice
        /// through ResetPriceForBuyer.
        /// </summary>
        private int _DebitorCreditorVATType;
        private DateTime _DueDate;
        /// <summary>
        /// True means DueDate is saved as NULL. The DueDate setter clears it, so a caller that
        /// wants NULL must set this flag after assigning a date.
        /// </summary>
        public bool IsDueDateNULL;
        private DateTime _DeliveryDate;
        /// <summary>
        /// Same rule as IsDueDateNULL, applied to DeliveryDate.
        /// </summary>
        public bool IsDeliveryDateNULL;
        public bool ReflectInformationInEntries;
        private DateTime _DocumentDate;
        /// <summary>
        /// Document date as it was when loaded. The DocumentDate setter compares years with it to
        /// decide whether the loaded number can be restored.
        /// </summary>
        private DateTime InitDocumentDate;
        /// <summary>
        /// Numeric document number as loaded. It is given back when an existing order's date
        /// returns to its original year.
        /// </summary>
        private int InitDocumentNumber;
        public int SupplierID;
        public string Supplier;
        public string SupplierAddress;
        private int _SupplierAddressesID;
        /// <summary>
        /// Exchange rate of the order currency. It is 1 for the register currency, and
        /// PriceCorrector divides by it while it is fixed.
        /// </summary>
        private double _Rate;
        /// <summary>
        /// When true, changes to the document date keep _Rate, and PriceCorrector uses _Rate
        /// instead of the rate on the document date.
        /// </summary>
        private bool _IsRateFixed;
        private int _ReceiverAddressesID;
        public string ReceiverAddress;
        private double _Amount;
        private double _VAT;
        private double _Excise;
        public int OA_TransactionTypesID;
        private int _OA_SalePriceTypesID;
        private string _SalePriceType;
        public string DocumentComment;
        /// <summary>
        /// Numeric sequence number, counted per calendar year and transaction type by
        /// GetNewNumericDocumentNumber.
        /// </summary>
        private int _DocumentNumber;
        /// <summary>
        /// Text number that is saved as DocumentNumber. The DocumentNumber setter keeps it equal to
        /// the numeric number until it is edited to something else.
        /// </summary>
        private string _TransactionDocumentNumber;

        // Support
        public DataSet ListDataSet;
        /// <summary>
        /// Six read/save descriptors used in parallel with WorkingDataTable. Slot 0 is the header,
        /// 1 the items view, 2 the entries table, 3 the order view (or parameters for a new order),
        /// 4 a slot only marked as not for update, and 5 parameters for a new order.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[6];
        /// <summary>
        /// Tables filled by ReadDataFromDatabase, one per descriptor. The loaders pick the header,
        /// items view and entries table out of slots 0 to 2.
        /// </summary>
        private DataTable[] WorkingDataTable = new DataTable[6];
        /// <summary>
        /// Sized to 1 or 2 by ListFillData. PageCount and RowCount read slot 0 of it, so they need
        /// a list read first.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Adapters passed by reference to the list read so that the helper can create or reuse
        /// them across ListRefresh calls.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        /// <summary>
        /// Cached result table of GetDataTableByRSItemCode. Every call refills the same instance.
        /// </summary>
        private DataTable ItemDT;
        /// <summary>
        /// Filled by DB_BeginTransaction and passed back unchanged to the commit or rollback that
        /// ends the same save or delete.
        /// </summary>
        private bool IsExternalDBTransaction;

        #endregion

        #region Реализация интерфейса IDisposable

        /// <summary>
        /// Реализует интерфейс IDisposable
        /// </summary>
        public void Dispose()
        {
            // Runs the managed cleanup, then tells the garbage collector that this instance needs
            // no finalization.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Does cleanup only when called from Dispose(). After a first call ItemsView is null, so a
        /// second call skips removing the handlers.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (ItemsView != null)
                {
                    // Handlers are removed before the reference is dropped, so a grid that still
                    // holds the table through GetDataTableItems no longer calls back into this
                    // object.
                    ItemsView.TableNewRow -= OnTableNewRow;
                    ItemsView.ColumnChanging -= OnColumnChanging;
                    ItemsView.RowDeleted -= OnRowDelete;
                }
                // The tables are only released, not disposed. The helper business objects are
                // disposed because this instance created them.
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                ItemsView = null;
                ItemsDataTable = null;
                AccountDatatable = null;
                ListDataSet = null;
                MyDORVOTRO_Tools.Dispose();
                TransactionLinks.Dispose();
                MyAccountBalances.Dispose();
                MyAccount.Dispose();
                MyCurrency.Dispose();
                MyItem.Dispose();
                MyFixedAssets.Dispose();
                MyOwner.Dispose();
                MyTools.Dispose();
            }
        }

        #endregion

        #region Методы, события и свойства

        /// <summary>
        /// Raised by ResetPrices before repricing when there are item rows. A handler can set
        /// Cancel to keep the current price type and the current row prices.
        /// </summary>
        public event BeforeOrdersFromByuersResetPricesEventHandler BeforeOrdersFromByuersResetPrices;

        /// <summary>
        /// Raises the event only when at least one handler is attached.
        /// </summary>
        protected virtual void OnBeforeOrdersFromByuersResetPrices(BeforeOrdersFromByuersResetPricesEventArgs e)
        {
            if (BeforeOrdersFromByuersResetPrices != null)
                BeforeOrdersFromByuersResetPrices(this, e);
        }
        
        /// <summary>
        /// Setting a different value reprices the rows with the unchanged price type, with reason
        /// SupplierVATType. Setting the same value does nothing.
        /// </summary>
        public int OwnerVATType
        {
            get { return _OwnerVATType; }
            set 
            {
                if (_OwnerVATType != value) 
                { 
                    _OwnerVATType = value; 
                    ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.SupplierVATType);
                }
            }
        }
        /// <summary>
        /// Read-only: only the buyer and receiver setters change it, because each change has to be
        /// followed by repricing.
        /// </summary>
        public int DebitorCreditorVATType
        {
            get { return _DebitorCreditorVATType; }
        }
        /// <summary>
        /// Any assignment, even of the same date, marks the due date as present. To store NULL, set
        /// IsDueDateNULL to true after assigning.
        /// </summary>
        public DateTime DueDate
        {
            get { return _DueDate; }
            set
            {
                _DueDate = value;
                IsDueDateNULL = false;
            }
        }
        public DateTime DeliveryDate
        {
            get { return _DeliveryDate; }
            set
            {
                _DeliveryDate = value;
                IsDeliveryDateNULL = false;
            }
        }
        /// <summary>
        /// Renumbers the order when the year changes and refreshes the rate when the date changes.
        /// For example, for a new order moved from year Y to Y+1, the number becomes the largest
        /// number in Y+1 plus one. For an existing order moved back to its loaded year,
        /// InitDocumentNumber returns.
        /// </summary>
        public DateTime DocumentDate
        {
            get { return _DocumentDate; }
            set 
            {
                // The previous date is kept so that the rate refresh can tell whether the date
                // really changed after the new value is stored.
                DateTime pOldDocumentDate = _DocumentDate;

                // For a new order a date in the same year keeps the number already chosen. Only a
                // change of year asks for the next free number.
                if (UpdateAction == ActionTypeENUM.ActionType_Insert)
                {
                    if (_DocumentDate.Year != value.Year) // Номер сбрасывается
                    {
                        DocumentNumber = GetNewNumericDocumentNumber(value);
                    }
                }
                else
                {
                    // For an existing order the number depends on the loaded year, not on the
                    // previous value. Going back to the original year restores the original
                    // number, and any other year takes the next free number there.
                    if (InitDocumentDate.Year == value.Year)
                    {
                        DocumentNumber = InitDocumentNumber;
                    }
                    else
                    {
                        DocumentNumber = GetNewNumericDocumentNumber(value);
                    }
                }

                // Stored before the rate lookup, because GetCurrencyRate reads _DocumentDate.
                _DocumentDate = value;
                // A fixed rate is never refreshed by a change of date.
                if (pOldDocumentDate != _DocumentDate && !_IsRateFixed) // Курс сбрасывается
                {
                    double oldRate = _Rate;
                    GetCurrencyRate(_Currency);

                    // Reprices when the order rate moved, and also when any row is priced in
                    // another currency, because that row's conversion uses the rate on the new
                    // date even if the order rate is the same.
                    if (oldRate != _Rate || ExistsItemInDiffCurrency())
                    {
                        ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.CurrencyRate);
                    }
                }
            }
        }
        /// <summary>
        /// True when at least one current row has a sale-price currency that differs from the order
        /// currency. DataTable.Select skips deleted rows by default.
        /// </summary>
        private bool ExistsItemInDiffCurrency()
        {
            DataRow[] rows = ItemsView.Select("[ItemSalePriceOA_CurrenciesID] <> " + _OA_CurrenciesID);
            if (rows.Length == 0)
                return false;
            return true;
        }
        /// <summary>
        /// Clears the address first. A known owner address ID sets both address and ID. An unknown
        /// ID leaves the ID at 0 and falls back to the owner address stored in OA_Parameters.
        /// </summary>
        public int SupplierAddressesID
        {
            get { return _SupplierAddressesID; }
            set
            {
                SupplierAddress = "";
                _SupplierAddressesID = 0;
                DataTable MyTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Address] FROM [OA_OwnerAddresses] WHERE [OA_OwnerAddressesID]=" + value.ToString(), MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyTable.Rows.Count > 0)
                {
                    SupplierAddress = MyTable.Rows[0]["Address"].ToString();
                    _SupplierAddressesID = value;
                }
                else
                {
                    SupplierAddress = MyDORVOTRO_Tools.GetValue("[OwnerAddress]", "[OA_Parameters]", "[OA_ParametersID]=1", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
                MyTable = null;
            }
        }
        /// <summary>
        /// Resolves the currency name for the ID and fetches its rate for the current document
        /// date. An unknown non-zero ID logs error 51190 and leaves currency and rate as they were.
        /// An unknown 0 is ignored silently.
        /// </summary>
        public int OA_CurrenciesID
        {
            get { return _OA_CurrenciesID; }
            set
            {
                int oldOA_CurrenciesID = _OA_CurrenciesID;
                double oldRate = _Rate;

                DataTable MyTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Currency] FROM [OA_Currencies] WHERE [OA_CurrenciesID]=" + value.ToString(), MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyTable.Rows.Count > 0)
                {
                    // The rate is fetched before the fields change, so the comparison below still
                    // sees the old ID and the old rate.
                    GetCurrencyRate(MyTable.Rows[0]["Currency"].ToString());

                    _OA_CurrenciesID = value;
                    _Currency = MyTable.Rows[0]["Currency"].ToString();

                    // Reprices when the currency or its rate changed, or when rows are priced in
                    // another currency that must be converted again.
                    if (oldOA_CurrenciesID != _OA_CurrenciesID || oldRate != _Rate || ExistsItemInDiffCurrency())
                    {
                        ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.Currency);
                    }
                }
                else
                {
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CurrenciesID]=" + value.ToString(),
                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
                MyTable = null;
            }
        }
        /// <summary>
        /// Looks the currency up by name, with quotes doubled for the SQL literal. The ID is stored
        /// before the rate fetch. A blank name is ignored, and any other unknown name logs error
        /// 51190 without changing the currency.
        /// </summary>
        public string Currency
        {
            get { return _Currency; }
            set
            {
                string oldCurrency = _Currency;
                double oldRate = _Rate;

                DataTable MyTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_CurrenciesID] FROM [OA_Currencies] WHERE [Currency]=N'" + value.Replace("'", "''") + "'", MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyTable.Rows.Count > 0)
                {
                    _OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["OA_CurrenciesID"].ToString());

                    GetCurrencyRate(value);

                    _Currency = value;

                    if (oldCurrency != _Currency || oldRate != _Rate || ExistsItemInDiffCurrency())
                    {
                        ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.Currency);
                    }
                }
                else
                {
                    if (value.Trim() != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Currency</T>=[" + value.ToString() + "]",
                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
                MyTable = null;
            }
        }
        /// <summary>
        /// Stores a rate set by hand and reprices only when the value differs. It does not set
        /// IsRateFixed, so a later date change with IsRateFixed false replaces this rate.
        /// </summary>
        public double Rate
        {
            get { return _Rate; }
            set 
            { 
                if(_Rate != value)
                {
                    _Rate = value;
                    ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.CurrencyRate);
                }
            }
        }
        /// <summary>
        /// Turning the flag on keeps the current _Rate. Turning it off fetches the rate for the
        /// current currency and date, and reprices only if that rate differs from the one kept.
        /// </summary>
        public bool IsRateFixed
        {
            get { return _IsRateFixed; }
            set
            {
                _IsRateFixed = value;
                // "Фиксирован" -> "Курс ЦБ" : пересчитывать цены по текущему курсу
                if (!value) // Курс сбрасывается
                {
                    double oldRate = _Rate;
                    GetCurrencyRate(_Currency);

                    if (oldRate != _Rate)
                    {
                        ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.CurrencyRate);
                    }
                }
            }
        }

        /// <summary>
        /// Clears every receiver field first, so an unknown ID leaves no receiver. The buyer is
        /// filled from the receiver only while no buyer is set. The buyer's VAT type and price type
        /// therefore apply only in that case.
        /// </summary>
        public int ReceiverID
        {
            get { return _ReceiverID; }
            set
            {
                _ReceiverID = 0;
                _ReceiverCode = "";
                _ReceiverName = "";
                ReceiverAddress = "";
                _ReceiverAddressesID = 0;
                DataTable MyTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Code],[Name],[Address],[VATType],[OA_DebitorCreditorGroupID],[OA_SalePriceTypesID] FROM [OA_DebitorCreditor] WHERE [OA_DebitorCreditorID]=" + value.ToString(), MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyTable.Rows.Count > 0)
                {
                    _ReceiverID = value;
                    _ReceiverCode = MyTable.Rows[0]["Code"].ToString();
                    _ReceiverName = MyTable.Rows[0]["Name"].ToString();
                    ReceiverAddress = MyTable.Rows[0]["Address"].ToString();
                    if (_BuyerID == 0)
                    {
                        _BuyerID = _ReceiverID;
                        _BuyerCode = _ReceiverCode;
                        _BuyerName = _ReceiverName;
                        // Compared before the field is overwritten, so ResetPriceForBuyer learns
                        // whether the VAT type changed.
                        bool VATTypeCganged = _DebitorCreditorVATType != MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["VATType"].ToString());
                        _DebitorCreditorVATType = MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["VATType"].ToString());
                        _BuyerOA_DebitorCreditorGroupID = MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["OA_DebitorCreditorGroupID"].ToString());
                        ResetPriceForBuyer(MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["OA_SalePriceTypesID"].ToString()), VATTypeCganged);
                    }
                }
                MyTable = null;
            }
        }
        /// <summary>
        /// Same as ReceiverID but looks up by code, with quotes doubled. An unknown code clears the
        /// receiver and its address while leaving the buyer as it is.
        /// </summary>
        public string ReceiverCode
        {
            get { return _ReceiverCode; }
            set
            {
                DataTable MyTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_DebitorCreditorID],[Name],[Address],[VATType],[OA_DebitorCreditorGroupID],[OA_SalePriceTypesID] FROM [OA_DebitorCreditor] WHERE [Code]=N'" + value.Replace("'", "''") + "'", MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyTable.Rows.Count > 0)
                {
                    _ReceiverID = MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["OA_DebitorCreditorID"].ToString());
                    _ReceiverCode = value;
                    _ReceiverName = MyTable.Rows[0]["Name"].ToString();
                    ReceiverAddress = MyTable.Rows[0]["Address"].ToString();
                    _ReceiverAddressesID = 0;
                    if (_BuyerID == 0)
                    {
                        _BuyerID = _ReceiverID;
                        _BuyerCode = _ReceiverCode;
                        _BuyerName = _ReceiverName;
                        bool VATTypeCganged = _DebitorCreditorVATType != MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["VATType"].ToString());
                        _DebitorCreditorVATType = MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["VATType"].ToString());
                        _BuyerOA_DebitorCreditorGroupID = MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["OA_DebitorCreditorGroupID"].ToString());
                        ResetPriceForBuyer(MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["OA_SalePriceTypesID"].ToString()), VATTypeCganged);
                    }
                }
                else
                {
                    _ReceiverID = 0;
                    _ReceiverCode = "";
                    _ReceiverName = "";
                    ReceiverAddress = "";
                    _ReceiverAddressesID = 0;
                }
                MyTable = null;
            }
        }
        public string ReceiverName
        {
            get { return _ReceiverName; }
        }
        /// <summary>
        /// Accepts only an address that belongs to the current receiver. For another receiver's
        /// address both address and ID stay empty. For an unknown ID the receiver's main address
        /// from OA_DebitorCreditor is used with ID 0.
        /// </summary>
        public int ReceiverAddressesID
        {
            get { return _ReceiverAddressesID; }
            set
            {
                ReceiverAddress = "";
                _ReceiverAddressesID = 0;
                DataTable MyTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_DebitorCreditorID],[Address] FROM [OA_DebitorCreditorAddresses] WHERE [OA_DebitorCreditorAddressesID]=" + value.ToString(), MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyTable.Rows.Count > 0)
                {
                    if (_ReceiverID == MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["OA_DebitorCreditorID"].ToString()))
                    {
                        ReceiverAddress = MyTable.Rows[0]["Address"].ToString();
                        _ReceiverAddressesID = value;
                    }
                }
                else
                {
                    ReceiverAddress = MyDORVOTRO_Tools.GetValue("[Address]", "[OA_DebitorCreditor]", "[OA_DebitorCreditorID]=" + _ReceiverID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
                MyTable = null;
            }
        }


        /// <summary>
        /// Clears the buyer first. A found buyer sets VAT type and group and reprices through
        /// ResetPriceForBuyer. When no receiver is set yet, the buyer also becomes the receiver,
        /// with its main address and no address ID.
        /// </summary>
        public int BuyerID
        {
            get { return _BuyerID; }
            set
            {
                _BuyerID = 0;
                _BuyerCode = "";
                _BuyerName = "";
                _BuyerOA_DebitorCreditorGroupID = 0;
                DataTable MyTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Code],[Name],[Address],[VATType],[OA_DebitorCreditorGroupID],[OA_SalePriceTypesID] FROM [OA_DebitorCreditor] WHERE [OA_DebitorCreditorID]=" + value.ToString(), MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyTable.Rows.Count > 0)
                {
                    _BuyerID = value;
                    _BuyerCode = MyTable.Rows[0]["Code"].ToString();
                    _BuyerName = MyTable.Rows[0]["Name"].ToString();
                    bool VATTypeCganged = _DebitorCreditorVATType != MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["VATType"].ToString());
                    _DebitorCreditorVATType = MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["VATType"].ToString());
                    _BuyerOA_DebitorCreditorGroupID = MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["OA_DebitorCreditorGroupID"].ToString());
                    ResetPriceForBuyer(MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["OA_SalePriceTypesID"].ToString()), VATTypeCganged);
                    if (_ReceiverID == 0)
                    {
                        _ReceiverID = _BuyerID;
                        _ReceiverCode = _BuyerCode;
                        _ReceiverName = _BuyerName;
                        ReceiverAddress = MyTable.Rows[0]["Address"].ToString();
                        _ReceiverAddressesID = 0;
                    }
                }
                MyTable = null;
            }
        }

        /// <summary>
        /// Chooses the price type after a buyer change. An open type on the buyer wins. Otherwise
        /// the cost centre's type is used, even if it is 0 or closed. For example, buyer type 0 and
        /// cost centre type 5 against current 3 gives ResetPrices(5, CostCentrePriceTypeSpecified).
        /// </summary>
        private void ResetPriceForBuyer(int pOA_SalePriceTypesID, bool VATTypeCganged)
        {
            if (pOA_SalePriceTypesID == 0 || IsSalePriceTypeClosed(pOA_SalePriceTypesID))
            {
                // GetValue is given a condition that starts with WHERE, unlike most GetValue calls
                // in this class.
                int pOA_SalePriceTypesID_From_OA_CostCentre = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("[OA_SalePriceTypesID]", "OA_CostCentre", "WHERE [OA_CostCentreID]=" +
                    _OA_CostCentreID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans)) ;
                // A cost centre type that is missing or closed still replaces a different current
                // type, so the order can end up with price type 0.
                if (pOA_SalePriceTypesID_From_OA_CostCentre == 0 || IsSalePriceTypeClosed(pOA_SalePriceTypesID_From_OA_CostCentre))
                {
                    if (OA_SalePriceTypesID != pOA_SalePriceTypesID_From_OA_CostCentre)
                    {
                        ResetPrices(pOA_SalePriceTypesID_From_OA_CostCentre, SalePriceChangingReasonENUM.CostCentrePriceTypeSpecified);
                        return;
                    }
                }
                else // Вид цен берется из подразделения
                {
                    if (OA_SalePriceTypesID != pOA_SalePriceTypesID_From_OA_CostCentre)
                    {
                        ResetPrices(pOA_SalePriceTypesID_From_OA_CostCentre, SalePriceChangingReasonENUM.CostCentrePriceTypeSpecified);
                        return;
                    }
                }
            }
            else// Вид цен берется с контрагента
            {
                // The buyer's own open price type applies only when it differs from the current
                // one. For example, buyer type 7 against current 7 falls through to the VAT check
                // below.
                if (OA_SalePriceTypesID != pOA_SalePriceTypesID)
                {
                    ResetPrices(pOA_SalePriceTypesID, SalePriceChangingReasonENUM.ChangingBuyerOrReceiver);
                    return;
                }
            }

            // Reached only when the price type stayed the same. A changed price type has already
            // repriced every row, which also covers the new VAT type.
            if (VATTypeCganged)
            {
                ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.ChangingBuyerOrReceiverVATType);
            }
        }
        /// <summary>
        /// Same as BuyerID but looks up by code, with quotes doubled. An unknown code clears the
        /// buyer only. When the receiver is filled from the buyer here, the receiver address ID is
        /// left as it was.
        /// </summary>
        public string BuyerCode
        {
            get { return _BuyerCode; }
            set
            {
                DataTable MyTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_DebitorCreditorID],[Name],[Address],[VATType],[OA_DebitorCreditorGroupID],[OA_SalePriceTypesID] FROM [OA_DebitorCreditor] WHERE [Code]=N'" + value.Replace("'", "''") + "'", MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyTable.Rows.Count > 0)
                {
                    _BuyerID = MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["OA_DebitorCreditorID"].ToString());
                    _BuyerCode = value;
                    _BuyerName = MyTable.Rows[0]["Name"].ToString();
                    bool VATTypeCganged = _DebitorCreditorVATType != MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["VATType"].ToString());
                    _DebitorCreditorVATType = MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["VATType"].ToString());
                    _BuyerOA_DebitorCreditorGroupID = MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["OA_DebitorCreditorGroupID"].ToString());
                    ResetPriceForBuyer(MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["OA_SalePriceTypesID"].ToString()), VATTypeCganged);
                    if (_ReceiverID == 0)
                    {
                        _ReceiverID = _BuyerID;
                        _ReceiverCode = _BuyerCode;
                        _ReceiverName = _BuyerName;
                        ReceiverAddress = MyTable.Rows[0]["Address"].ToString();
                    }
                }
                else
                {
                    _BuyerID = 0;
                    _BuyerCode = "";
                    _BuyerName = "";
                    _BuyerOA_DebitorCreditorGroupID = 0;
                }
                MyTable = null;
            }
        }
        public string BuyerName
        {
            get { return _BuyerName; }
        }
        /// <summary>
        /// A known ID sets both ID and name. An unknown ID clears both, and logs error 51190 only
        /// when the ID was not 0.
        /// </summary>
        public int OA_StatusID
        {
            get { return _OA_StatusID; }
            set
            {
                DataTable MyTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_Status] WHERE [OA_StatusID]=" + value.ToString(), MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyTable.Rows.Count > 0)
                {
                    _OA_StatusID = value;
                    _Status = MyTable.Rows[0]["Name"].ToString();
                }
                else
                {
                    _OA_StatusID = 0;
                    _Status = "";
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " [OA_StatusID]=" + value.ToString(),
                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
                MyTable = null;
            }
        }
        /// <summary>
        /// Looks the status up by name. An unknown name goes through the OA_StatusID setter with 0
        /// to clear the status, then logs error 51190 unless the name was empty.
        /// </summary>
        public string Status
        {
            get { return _Status; }
            set
            {
                DataTable MyTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_StatusID] FROM [OA_Status] WHERE [Name]=N'" + value.Replace("'", "''") + "'", MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyTable.Rows.Count > 0)
                {
                    _OA_StatusID = MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["OA_StatusID"].ToString());
                    _Status = value;
                }
                else
                {
                    OA_StatusID = 0;
                    _Status = "";
                    if (value != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Status</T>=[" + value + "]",
                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
                MyTable = null;
            }
        }
        
        /// <summary>
        /// A known cost centre passes its own price type to ResetPriceForCostCentre. An unknown ID
        /// clears the cost centre and passes 0, which can reset the price type to 0 when the buyer
        /// has none.
        /// </summary>
        public int OA_CostCentreID
        {
            get { return _OA_CostCentreID; }
            set
            {
                DataTable MyTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name],[OA_SalePriceTypesID] FROM [OA_CostCentre] WHERE [OA_CostCentreID]=" + value.ToString(), MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyTable.Rows.Count > 0)
                {
                    _OA_CostCentreID = value;
                    _CostCentreName = MyTable.Rows[0]["Name"].ToString();
                    ResetPriceForCostCentre(MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["OA_SalePriceTypesID"].ToString()));
                }
                else
                {
                    _OA_CostCentreID = 0;
                    _CostCentreName = "";
                    ResetPriceForCostCentre(0);
                }
                MyTable = null;
            }
        }
        /// <summary>
        /// Same as OA_CostCentreID but looks up by name. An unknown name clears through the
        /// OA_CostCentreID setter and then calls ResetPriceForCostCentre(0) a second time.
        /// </summary>
        public string CostCentreName
        {
            get { return _CostCentreName; }
            set
            {
                DataTable MyTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_CostCentreID],[OA_SalePriceTypesID] FROM [OA_CostCentre] WHERE [Name]=N'" + value.Replace("'", "''") + "'", MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyTable.Rows.Count > 0)
                {
                    _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["OA_CostCentreID"].ToString());
                    _CostCentreName = value;
                    ResetPriceForCostCentre(MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["OA_SalePriceTypesID"].ToString()));
                }
                else
                {
                    OA_CostCentreID = 0;
                    _CostCentreName = "";
                    ResetPriceForCostCentre(0);
                }
                MyTable = null;
            }
        }
       
        /// <summary>
        /// The buyer's open price type takes priority over the cost centre's. For example, with a
        /// buyer of type 4 and current type 4, nothing changes. With no buyer, cost centre type 6
        /// against current 4 gives ResetPrices(6, CostCentre).
        /// </summary>
        private void ResetPriceForCostCentre(int pOA_SalePriceTypesID)
        {
            if (BuyerID != 0)
            {
                int pOA_SalePriceTypesID_From_OA_DebitorCreditor = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("[OA_SalePriceTypesID]", "OA_DebitorCreditor", "WHERE [OA_DebitorCreditorID]=" +
                    BuyerID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (pOA_SalePriceTypesID_From_OA_DebitorCreditor != 0 && !IsSalePriceTypeClosed(pOA_SalePriceTypesID_From_OA_DebitorCreditor))
                {
                    if (_OA_SalePriceTypesID != pOA_SalePriceTypesID_From_OA_DebitorCreditor)
                    {
                        ResetPrices(pOA_SalePriceTypesID_From_OA_DebitorCreditor, SalePriceChangingReasonENUM.ChangingBuyerOrReceiver);
                    }
                    // Returns whether or not prices changed, so the cost centre's type is never
                    // considered while the buyer has an open type.
                    return;
                }
            }

            if (_OA_SalePriceTypesID != pOA_SalePriceTypesID)
            {
                ResetPrices(pOA_SalePriceTypesID, SalePriceChangingReasonENUM.CostCentre);
            }

        }
        /// <summary>
        /// Totals as last computed by CalculateTotals. Update recomputes them before saving.
        /// </summary>
        public double Amount { get { return _Amount; } }
        public double VAT { get { return _VAT; } }
        public double Excise { get { return _Excise; } }

        /// <summary>
        /// Always reprices, even when the same ID is set again. An unknown ID sets the price type
        /// to 0 and the name to empty before repricing.
        /// </summary>
        public int OA_SalePriceTypesID
        {
            get { return _OA_SalePriceTypesID; }
            set
            {
                DataTable MyTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_SalePriceTypesID],[Description] FROM [OA_SalePriceTypes] WHERE [OA_SalePriceTypesID]=" + value.ToString(), MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyTable.Rows.Count > 0)
                {
                    _OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["OA_SalePriceTypesID"].ToString());
                    _SalePriceType = MyDORVOTRO_Tools.GetStringValue(MyTable.Rows[0]["Description"].ToString());
                }
                else
                {
                    _OA_SalePriceTypesID = 0;
                    _SalePriceType = "";
                }
                ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.InsteadCostCentreFieldSalePriceType);
                MyTable = null;
            }
        }
        /// <summary>
        /// Same as OA_SalePriceTypesID but looks up by description, with quotes doubled.
        /// </summary>
        public string SalePriceType
        {
            get { return _SalePriceType; }
            set
            {
                DataTable MyTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_SalePriceTypesID],[Description] FROM [OA_SalePriceTypes] WHERE [Description]=N'" + value.Replace("'", "''") + "'", MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyTable.Rows.Count > 0)
                {
                    _OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["OA_SalePriceTypesID"].ToString());
                    _SalePriceType = MyDORVOTRO_Tools.GetStringValue(MyTable.Rows[0]["Description"].ToString());
                }
                else
                {
                    _OA_SalePriceTypesID = 0;
                    _SalePriceType = "";
                }
                ResetPrices(_OA_SalePriceTypesID,SalePriceChangingReasonENUM.InsteadCostCentreFieldSalePriceType);
                MyTable = null;
            }
        }
        /// <summary>
        /// Moves the text number along with the numeric one only while the text still equals the
        /// old number. For example, numeric 12 with text "12" set to 13 also gives text "13". Text
        /// that was edited by hand is left alone.
        /// </summary>
        public int DocumentNumber
        {
            get { return _DocumentNumber; }
            set
            {
                if (MyDORVOTRO_Tools.GetIntValue(_TransactionDocumentNumber) == _DocumentNumber)
                {
                    _TransactionDocumentNumber = value.ToString();
                }
                _DocumentNumber = value;
            }
        }
        /// <summary>
        /// Line breaks are removed, because the number is stored and shown as one line.
        /// </summary>
        public string TransactionDocumentNumber
        {
            get { return _TransactionDocumentNumber; }
            set
            {
                _TransactionDocumentNumber = value.Replace(Environment.NewLine, "");
            }
        }

        /// <summary>
        /// Both read the first list descriptor, so they are valid only after ListFillData or
        /// GetDataTable.
        /// </summary>
        public int PageCount { get { if (MySaveDataToDatabaseForList.Length > 0) return MySaveDataToDatabaseForList[0].PageCount; return 0; } }
        public int RowCount { get { if (MySaveDataToDatabaseForList.Length > 0) return MySaveDataToDatabaseForList[0].RowCount; return 0; } }

        // Событие ИзменениеИтогов
        public delegate void TotalsChange(double _Amount, double _VAT, double _Excise);
        /// <summary>
        /// Raised by RiseTotalsEvent with fresh totals after item edits and deletions. Subscribing
        /// also makes every such edit accept all pending changes in ItemsView.
        /// </summary>
        public event TotalsChange TotalsChangedEvent;

        /// <summary>
        /// Wrapper that lists orders without their items into a new table. The success flag of the
        /// read is dropped, so on failure the returned table may be empty.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable Table = new DataTable();
            ListFillData(pActiveDataBase, ref Table, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber);
            return Table;
        }

        /// <summary>
        /// Prepares the list descriptors and reads through ListRefresh. With GetRelatedTableInfo a
        /// second descriptor reads the items of every listed order, and ListDataSet is built from
        /// both.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool GetRelatedTableInfo = false, int PageNumber = 0)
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
            // The filter, the TOP count and the page number go into slot 0. ListRefresh then
            // replaces the WHERE part with the permission-adjusted filter.
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList[1].TableName = "ViewOA_OrdersFromByuersItems";
                MySaveDataToDatabaseForList[1].ID_FieldName = "OA_ManagerialEntriesID";
                MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;
            }

            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "",
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                // Запрещаем отдавать запись
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, GetRelatedTableInfo);
        }

        /// <summary>
        /// Reads again with the descriptors set by ListFillData, so it can be called again with a
        /// new sort. The WHERE part is rebuilt from the user's view permissions on every call.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, bool GetRelatedTableInfo = false)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            // With no read right on the table or its view, the query is given a condition that
            // matches no rows, which returns the structure without data.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName)) // ViewName - вьюшка пробуем те права на просмотр, которые на View
            {
                // Запрещаем отдавать запись
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // GetViewPermission merges the caller's filter with the user's restrictions on the
                // view.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }

            // The items query selects entries whose order ID is in the main view under the same
            // WHERE. This keeps the items in step with the listed orders, including paging and
            // permissions.
            if (GetRelatedTableInfo)
            {
                if (ActiveDatabase.isDBCompactEdition)
                {
                    // For the compact edition the view's SQL text is read from OA_Views and
                    // inlined as a derived table named like the view.
                    string MainViewDeclaration = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'",
                        ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM (" + MainViewDeclaration + ") AS " + ViewName + " " +
                        MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                else
                {
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName + " " +
                        MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                // Items are ordered by order ID, so the rows of one order stay together.
                MySaveDataToDatabaseForList[1].ORDERBY_String = MyDORVOTRO_Tools.GlueORDERBY(IDFieldName);
            }

            // On failure the error is logged and the read is repeated with a condition that
            // matches no rows and no sort. The caller thus receives an empty table with the right
            // columns, and the method returns false.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription,
                    MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                // Запрещаем отдавать запись
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                    ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                    ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                // Any exception while taking slot 0 is swallowed, so the method still returns
                // false.
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { }
                return false;
            }

            ListDataTable = WorkingDataTableForList[0];

            // Only with related rows does slot 1 exist, and only then is ListDataSet rebuilt.
            if (GetRelatedTableInfo)
            {
                fillAdditionalFields(ref ListDataTable);
            }
            return true;
        }

        /// <summary>
        /// Names the header and item tables and adds copies of them to a new ListDataSet. Later
        /// list reads refill the working tables without changing this set.
        /// </summary>
        private void fillAdditionalFields(ref DataTable ListDataTable)
        {
            ListDataSet = new DataSet();

            WorkingDataTableForList[0].TableName = "OrdersFromByuersOperations";
            WorkingDataTableForList[1].TableName = "OrdersFromByuersOperationsItems";

            ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy());
        }

        /// <summary>
        /// Re-reads one row, the one whose ID is ID_Values, from the given view into ListDataTable,
        /// using the passed database object and this class's IDFieldName.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// Loads an existing order for editing. With pIgnoreError true a missing row returns false
        /// without logging error 51051. GetByID below behaves the same way.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return (GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError));
        }
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return (GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError));
        }

        /// <summary>
        /// Finds this order type by the class GUID and stores the ID in OA_TransactionTypesID as a
        /// side effect. Numbering, duplicate checks and saving all depend on it. If it is not
        /// found, the method logs an error and returns false.
        /// </summary>
        private bool GetTransactionTypeForOrdersFromByuers()
        {
            OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_TransactionTypesID", "OA_TransactionTypes", "[GUID]=N'" + GUID + "'",
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
            if (OA_TransactionTypesID == 0)
            {
                ActiveDatabase.ErrorAdd(0, "Can not get data!", "Unable to define transaction type for Orders from byueroperations ([GUID]='" + GUID + "') !",
                    MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads the order with the given ID in the given action mode. Links are read first, then
        /// every field is reset, permissions are checked, and the header, items, entries and view
        /// row are read together before the fields are copied from the header row.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetTransactionLinks = true, bool pIgnoreError = true)
        {
            // With GetTransactionLinks false, links are read for ID 0, which gives a new order an
            // empty link set, as Duplicate needs.
            if (!TransactionLinks.GetByID(GetTransactionLinks ? _ID : 0, ActiveDatabase, true)) return false;

            UpdateAction = pUpdateAction;

            // Reset before reading, so that no value from a previously loaded order survives a
            // column that is NULL.
            ClearPublicVariables();

            if (!ActiveDatabase.IsTableReadable(TableName, ViewName)) // ViewName - вьюшка пробуем те права на просмотр, которые на View
            {
                return false;
            }

            // Clears every descriptor, so settings that PrepareNewProperties left in slots 3 to 5
            // do not carry into this read.
            MyDORVOTRO_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            MySaveDataToDatabase[1].TableName = "ViewOA_OrdersFromByuersItems";
            MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[1].WHERE_String = "WHERE OA_TransactionsID = " + _ID;
            // Items are ordered by SequenceNumber, which the row handlers keep numbered from 1.
            MySaveDataToDatabase[1].ORDERBY_String = "SequenceNumber";
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[2].TableName = "OA_ManagerialEntries";
            MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[2].WHERE_String = "WHERE OA_TransactionsID = " + _ID;
            MySaveDataToDatabase[2].ViewForPermission = "ViewOA_OrdersFromByuersItems";
            MySaveDataToDatabase[3].TableName = ViewName;
            MySaveDataToDatabase[3].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;
            MySaveDataToDatabase[4].TableIsNotForUpdate = true;
            MySaveDataToDatabase[5].TableIsNotForUpdate = true;

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable,
                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription,
                    MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            // The working tables are taken over directly, so edits to ItemsView and ItemsDataTable
            // are edits to what will be saved.
            DataTable_ = WorkingDataTable[0];
            ItemsView = WorkingDataTable[1];
            ItemsDataTable = WorkingDataTable[2];

            // Attached after each load to the new ItemsView instance. From here on, item edits are
            // recalculated by OnColumnChanging.
            ItemsView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
            ItemsView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);
            ItemsView.RowDeleted += new DataRowChangeEventHandler(OnRowDelete);

            // A missing header row ends the load with false for update or delete. Error 51051 is
            // logged only when pIgnoreError is false.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "",
                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                }
                return false;
            }

            #region Заполним OA_Transactions

            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            if (!System.DBNull.Value.Equals(DataTable_.Rows[0]["DocumentDate"]))
            {
                _DocumentDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)(DataTable_.Rows[0]["DocumentDate"]), true);
                InitDocumentDate = _DocumentDate;
            }
            // Assigned through the property so that IsDueDateNULL becomes false. A NULL due date
            // keeps the flag set by ClearPublicVariables and shows the document date.
            if (!System.DBNull.Value.Equals(DataTable_.Rows[0]["DueDate"]))
            {
                DueDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)(DataTable_.Rows[0]["DueDate"]), true);
            }
            else
            {
                _DueDate = _DocumentDate;
            }
            // Same rule as for the due date, applied to the delivery date.
            if (!System.DBNull.Value.Equals(DataTable_.Rows[0]["DeliveryDate"]))
            {
                DeliveryDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)(DataTable_.Rows[0]["DeliveryDate"]), true);
            }
            else
            {
                _DeliveryDate = _DocumentDate;
            }
            _BuyerID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["BuyerID"].ToString());
            _ReceiverID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ReceiverID"].ToString());
            _ReceiverAddressesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ReceiverAddressID"].ToString());
            _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostCentreID"].ToString());
            _OA_StatusID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_StatusID"].ToString());
            _OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CurrenciesID"].ToString().Trim());
            // An order stored without a currency is treated as being in the register currency.
            if (_OA_CurrenciesID == 0)
            {
                _OA_CurrenciesID = ActiveDatabase.RegisterCurrenciesID;
                _Currency = ActiveDatabase.RegisterCurrency;
            }
            if (_OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
            {
                _IsRateFixed = false;
                _Rate = 1;
            }
            ReceiverAddress = DataTable_.Rows[0]["ReceiverAddress"].ToString();
            _Amount = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["Amount"].ToString());
            _VAT = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["VAT"].ToString());
            _Excise = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["Excise"].ToString());
            // Rate and IsRateFixed are read from the stored row after the register-currency
            // defaults above, so the stored values prevail.
            _Rate = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["Rate"].ToString().Trim());
            _IsRateFixed = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["IsRateFixed"].ToString().Trim());
            SupplierID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["SupplierID"].ToString());
            Supplier = DataTable_.Rows[0]["Supplier"].ToString();
            SupplierAddress = DataTable_.Rows[0]["SupplierAddress"].ToString();
            _SupplierAddressesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["SupplierAddressID"].ToString());
            OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_TransactionTypesID"].ToString());
            _OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_SalePriceTypesID"].ToString());
            DocumentComment = DataTable_.Rows[0]["DocumentComment"].ToString();
            _DocumentNumber = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["NumericDocumentNumber"].ToString());
            _TransactionDocumentNumber = DataTable_.Rows[0]["DocumentNumber"].ToString();
            // Captured after the numeric number is loaded, for the DocumentDate setter's rule
            // about returning to the original year.
            InitDocumentNumber = DocumentNumber;
            _OwnerVATType = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OwnerVATType"].ToString().Trim());
            _DebitorCreditorVATType = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["DebitorCreditorVATType"].ToString().Trim());
            // Fills slot 3 when the plain view returned no row for this order. The display names
            // below are then taken from whichever query found it.
            ForceGetProperties(GUID, OA_TransactionTypesID, WorkingDataTable[3], _ID);
            if (WorkingDataTable[3].Rows.Count > 0)
            {
                // Names and labels come from the view row, because the header row holds only IDs.
                _BuyerCode = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Buyer code"].ToString());
                _BuyerName = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Buyer name"].ToString());
                _BuyerOA_DebitorCreditorGroupID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[3].Rows[0]["OA_DebitorCreditorGroupID"].ToString());
                _ReceiverCode = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Receiver code"].ToString());
                _ReceiverName = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Receiver name"].ToString());
                _CostCentreName = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Cost centre"].ToString());
                _Status = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Status"].ToString());
                _Currency = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Currency"].ToString().Trim());
                _SalePriceType = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Price type"].ToString().Trim());
            }

            #endregion

            return true;
        }


        /// <summary>
        /// Fallback for orders the view does not return, for example orders of another transaction
        /// type. It rewrites the view's SQL text and queries it for one order. Nothing is done when
        /// the table already has rows or the order ID is 0.
        /// </summary>
        private void ForceGetProperties(string OperationGUID, int OA_TransactionTypeID, DataTable ViewItemsDatatable, int TransactionsID)
        {
            if (ViewItemsDatatable.Rows.Count != 0)
            {
                return;
            }

            if (TransactionsID == 0)
            {
                return;
            }

            // The view text is read through the compact edition connection arguments.
            string ViewDeclaration = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'",
            ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);

            string GUID = MyDORVOTRO_Tools.GetValue("[GUID]", "[OA_TransactionTypes]", " [OA_TransactionTypesID] =" + OA_TransactionTypeID,
            ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
            // The local GUID here hides the field. When the order's type has no GUID, rows with no
            // type are also let in. Otherwise the class GUID in the view text is replaced by the
            // order type's GUID.
            if (GUID.Trim() == "")
            {
                ViewDeclaration += " OR [OA_Transactions].[OA_TransactionTypesID] IS NULL";
            }
            else
            {
                ViewDeclaration = ViewDeclaration.Replace(OperationGUID, GUID);
            }

            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT * FROM (" + ViewDeclaration + ") AS " + ViewName + " WHERE " + ViewName + ".OA_TransactionsID=" + TransactionsID,
                ViewItemsDatatable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
        }

        /// <summary>
        /// Starts a new, empty order in insert mode.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties(true);
        }

        /// <summary>
        /// Copies an existing order into a new one. It loads without links, takes the server time
        /// as date and the next number for that year, and clears the header and entry IDs so that
        /// Update inserts fresh rows.
        /// </summary>
        public bool Duplicate(DataBase pActiveDataBase, int pID)
        {
            ActiveDatabase = pActiveDataBase;
            _ID = pID;

            if (!GetProperties(ActionTypeENUM.ActionType_Update, false, true))
            {
                return false;
            }

            _DocumentDate = MyTools.GetServerDateTime(ActiveDatabase);
            // The number is assigned while the mode is still update. The date was stored straight
            // into the field, so the DocumentDate setter's rules are bypassed.
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);

            _ID = 0;
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            // Entry IDs become NULL in both tables. Fill_ItemsDataTable then removes the old entry
            // rows and adds every item again as a new row.
            ClearIDs(ItemsView, "OA_ManagerialEntriesID");
            ClearIDs(ItemsDataTable, "OA_ManagerialEntriesID");
            return true;
        }

        /// <summary>
        /// Sets the ID column to NULL in every row, then accepts changes so that the rows appear
        /// unchanged.
        /// </summary>
        private void ClearIDs(DataTable RelatedDT, string IDFieldNameInRelatedDT)
        {
            foreach (DataRow TR in RelatedDT.Rows)
            {
                TR[IDFieldNameInRelatedDT] = DBNull.Value;
            }
            RelatedDT.AcceptChanges();

        }

        /// <summary>
        /// Resets all fields to defaults for a new order: server time as date, the owner as
        /// supplier with the owner's VAT type, and no buyer, receiver, currency or price type. _ID
        /// is kept unless in insert mode, because GetProperties still needs it for the read.
        /// </summary>
        private void ClearPublicVariables()
        {
            // Loaded first, because the supplier name, address and owner VAT type below come from
            // it.
            MyOwner.Get(ActiveDatabase);

            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                _ID = 0;
            }
            _DocumentDate = MyTools.GetServerDateTime(ActiveDatabase);
            InitDocumentDate = _DocumentDate;
            SupplierID = 0;
            Supplier = MyOwner.Name;
            SupplierAddress = MyOwner.Address;
            _SupplierAddressesID = 0;
            _BuyerID = 0;
            _BuyerCode = "";
            _BuyerName = "";
            _BuyerOA_DebitorCreditorGroupID = 0;
            _ReceiverID = 0;
            _ReceiverCode = "";
            _ReceiverName = "";
            ReceiverAddress = "";
            _ReceiverAddressesID = 0;
            _OA_CostCentreID = 0;
            _CostCentreName = "";
            _OA_StatusID = 0;
            _Status = "";
            _IsRateFixed = false;
            _Rate = 0;
            // The date is assigned through the property, which clears the NULL flag, so the flag
            // has to be set back to true after it.
            DueDate = _DocumentDate;
            IsDueDateNULL = true;
            DeliveryDate = _DocumentDate;
            IsDeliveryDateNULL = true;
            _OA_CurrenciesID = 0;
            _Currency = "";
            _Amount = 0;
            _VAT = 0;
            _Excise = 0;
            OA_TransactionTypesID = 0;
            _OA_SalePriceTypesID = 0;
            _SalePriceType = "";
            DocumentComment = "";
            _DocumentNumber = 0;
            _TransactionDocumentNumber = "";
            _OwnerVATType = (int)MyOwner.VATType;
            _DebitorCreditorVATType = 0;
        }

        /// <summary>
        /// Reads an empty header and an empty item structure in insert mode, then applies defaults
        /// from parameters. The number for the current year is taken before the read.
        /// </summary>
        private bool PrepareNewProperties(bool GetByID)
        {
            UpdateAction = ActionTypeENUM.ActionType_Insert;

            ClearPublicVariables();

            // Also sets OA_TransactionTypesID as a side effect of
            // GetTransactionTypeForOrdersFromByuers.
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);
            MyDORVOTRO_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate;
            // ID 0 matches no header and no entries, so only the table structures are read.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            MySaveDataToDatabase[1].TableName = "ViewOA_OrdersFromByuersItems";
            MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[1].WHERE_String = "WHERE OA_ManagerialEntriesID = 0";
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[2].TableName = "OA_ManagerialEntries";
            MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[2].WHERE_String = "WHERE OA_ManagerialEntriesID = 0";
            MySaveDataToDatabase[2].ViewForPermission = "ViewOA_OrdersFromByuersItems";
            MySaveDataToDatabase[3].TableName = "ViewOA_ParametersBrief";
            MySaveDataToDatabase[3].ID_FieldName = "OA_ParametersID";
            MySaveDataToDatabase[3].WHERE_String = "WHERE OA_ParametersID = 1";
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;
            MySaveDataToDatabase[4].TableIsNotForUpdate = true;
            MySaveDataToDatabase[5].TableName = "ViewOA_ParametersBrief";
            MySaveDataToDatabase[5].ID_FieldName = "OA_ParametersID";
            MySaveDataToDatabase[5].WHERE_String = "WHERE OA_ParametersID = 1";
            MySaveDataToDatabase[5].TableIsNotForUpdate = true;

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable,
                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription,
                    MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }

            DataTable_ = WorkingDataTable[0];
            ItemsView = WorkingDataTable[1];
            ItemsDataTable = WorkingDataTable[2];

            ItemsView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
            ItemsView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);
            ItemsView.RowDeleted += new DataRowChangeEventHandler(OnRowDelete);

            // Slots 3 and 5 run the same parameters query, so checking slot 3 also covers slot 5.
            // The defaults are the parameter cost centre, the register currency at rate 1, and the
            // owner name and address.
            if (WorkingDataTable[3].Rows.Count > 0)
            {
                _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[3].Rows[0]["OA_CostCentreID"].ToString());
                _CostCentreName = WorkingDataTable[3].Rows[0]["Cost centre name"].ToString();
                _OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[5].Rows[0]["RegisterCurrenciesID"].ToString());
                _Currency = WorkingDataTable[5].Rows[0]["Register currency"].ToString();
                _Rate = 1;
                Supplier = WorkingDataTable[3].Rows[0]["Owner name"].ToString();
                SupplierAddress = WorkingDataTable[3].Rows[0]["Owner address"].ToString();
            }

            return true;
        }

        /// <summary>
        /// Returns the largest number of this order type in the calendar year of the date, plus
        /// one. For example, with 41 already used in that year the result is 42. Returns 0 when the
        /// type cannot be found.
        /// </summary>
        public int GetNewNumericDocumentNumber(DateTime DocumentDate)
        {
            int year = DocumentDate.Year;
            if (!GetTransactionTypeForOrdersFromByuers())
            {
                return 0;
            }
            // The range runs from the first day of the year, inclusive, to the first day of the
            // next year, exclusive, so every time of day on the last day is included.
            string SQLString = "SELECT MAX(NumericDocumentNumber) FROM [OA_Transactions] WHERE [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() +
                " AND [DocumentDate]>='" + year.ToString() + "-1-1' AND [DocumentDate]<'" + (year + 1).ToString() + "-1-1'";

            return MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(SQLString, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString()) + 1;
        }
        /// <summary>
        /// Counts orders of this type in the same calendar year that have the same text number as
        /// TransactionDocumentNumber. An ExcludeOA_TransactionsID other than 0 leaves that order
        /// out, so an order does not clash with itself.
        /// </summary>
        public bool AlreadyExistsNumericDocumentNumber(int ExcludeOA_TransactionsID, DateTime DocumentDate, int NumericDocumentNumber)
        {
            int year = DocumentDate.Year;
            if (!GetTransactionTypeForOrdersFromByuers())
            {
                return false;
            }
            string SQLString = "SELECT COUNT(*) AS CNT FROM [OA_Transactions] " +
                " WHERE [DocumentNumber]='" + (TransactionDocumentNumber ?? "").Replace("'", "''") + "' AND [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString()
                + " AND [DocumentDate]>='" + year.ToString() + "-1-1' AND [DocumentDate]<'" + (year + 1).ToString() + "-1-1'"
                + (ExcludeOA_TransactionsID != 0 ? "  AND [OA_TransactionsID]<>" + ExcludeOA_TransactionsID.ToString() : "");

            int CNT = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(SQLString, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
            if (CNT > 0)
                return true;
            return false;
        }


        /// <summary>
        /// Copies the fields into the header row. ID fields that are 0 become DBNull so that the
        /// foreign keys stay empty. Returns false when there is no header row or the order type
        /// cannot be found.
        /// </summary>
        private bool SetProperties()
        {
            if (DataTable_.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51146, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            if (!GetTransactionTypeForOrdersFromByuers())
            {
                return false;
            }

            DataTable_.Rows[0]["IsStartBalance"] = 0;


            DataTable_.Rows[0]["DocumentDate"] = _DocumentDate;
            // The transaction date always equals the document date.
            DataTable_.Rows[0]["TransactionDate"] = _DocumentDate;
            if (SupplierID == 0)
            {
                DataTable_.Rows[0]["SupplierID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["SupplierID"] = SupplierID;
            }
            DataTable_.Rows[0]["Supplier"] = Supplier;
            DataTable_.Rows[0]["DocumentComment"] = DocumentComment;
            DataTable_.Rows[0]["NumericDocumentNumber"] = _DocumentNumber;
            DataTable_.Rows[0]["DocumentNumber"] = _TransactionDocumentNumber;
            DataTable_.Rows[0]["SupplierAddress"] = SupplierAddress;
            if (_ReceiverID == 0)
            {
                DataTable_.Rows[0]["ReceiverID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["ReceiverID"] = _ReceiverID;
            }
            DataTable_.Rows[0]["ReceiverAddress"] = ReceiverAddress;
            if (_BuyerID == 0)
            {
                DataTable_.Rows[0]["BuyerID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["BuyerID"] = _BuyerID;
            }
            if (OA_CostCentreID == 0)
            {
                DataTable_.Rows[0]["OA_CostCentreID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_CostCentreID"] = OA_CostCentreID;
            }
            if (_OA_CurrenciesID == 0)
            {
                DataTable_.Rows[0]["OA_CurrenciesID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_CurrenciesID"] = _OA_CurrenciesID;
            }
            // Forced before Rate and IsRateFixed are written below, so an order in the register
            // currency is always saved at rate 1 and not fixed.
            if (_OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
            {
                _IsRateFixed = false;
                _Rate = 1;
            }
            if (_ReceiverAddressesID == 0)
            {
                DataTable_.Rows[0]["ReceiverAddressID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["ReceiverAddressID"] = _ReceiverAddressesID;
            }
            if (_SupplierAddressesID == 0)
            {
                DataTable_.Rows[0]["SupplierAddressID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["SupplierAddressID"] = _SupplierAddressesID;
            }
            DataTable_.Rows[0]["Rate"] = _Rate;
            DataTable_.Rows[0]["IsRateFixed"] = _IsRateFixed;
            DataTable_.Rows[0]["Amount"] = _Amount;
            DataTable_.Rows[0]["VAT"] = _VAT;
            DataTable_.Rows[0]["Excise"] = _Excise;
            DataTable_.Rows[0]["OA_TransactionTypesID"] = OA_TransactionTypesID;
            if (_OA_SalePriceTypesID == 0)
            {
                DataTable_.Rows[0]["OA_SalePriceTypesID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_SalePriceTypesID"] = _OA_SalePriceTypesID;
            }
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
            // Creator user and department are written only on insert, so later updates keep the
            // original ones.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                DataTable_.Rows[0]["OA_UsersID"] = ActiveDatabase.OA_UsersID;
                DataTable_.Rows[0]["OA_DepartmentsID"] = ActiveDatabase.OA_DepartmentsID;
            }
            // For the compact edition the local clock is used. Otherwise the server's GETDATE is
            // used, with the local clock as fallback when the value cannot be parsed.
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
                        DataTable_.Rows[0]["LastUpdateDate"] = MyDORVOTRO_Tools.GetDateTimeValue(DateTime.Parse(MyDORVOTRO_Tools.GetValue("SELECT GETDATE() AS DateTime ", ActiveDatabase.DBConnection,
                            ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans)), true);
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
            // On insert CreateDate copies LastUpdateDate, so a new order starts with both equal,
            // or both NULL when the database setting is off.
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
            if (OA_StatusID == 0)
            {
                DataTable_.Rows[0]["OA_StatusID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_StatusID"] = OA_StatusID;
            }

            return true;
        }

        /// <summary>
        /// Saves the order. Totals, fields, header permission, business checks, item mirroring and
        /// item permission all come before the transaction starts. After it starts, a failed save
        /// of the order or of its links rolls everything back.
        /// </summary>
        public bool Update()
        {
            // Totals are recomputed first, so that SetProperties writes the sums of the current
            // rows.
            CalculateTotals();
            if (!SetProperties()) return false; // Задаем значения свойств объекта во временную таблицу для обновлений

            // Also fills the permission condition of slot 0 by reference for use by the save.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            if (!CheckProperties(UpdateAction)) return false;

            // Mirrored before the item permission check, because that check examines
            // ItemsDataTable.
            Fill_ItemsDataTable("OA_ManagerialEntriesID");

            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_OrdersFromByuersItems", "OA_ManagerialEntries",
                ref MySaveDataToDatabase[2].PermissionWHERE_String, ItemsDataTable)) return false;

            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // _ID is passed by reference to the save. After success the ID is taken again from the
            // header row.
            bool TempResult = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1, "", MySaveDataToDatabase, WorkingDataTable,
                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID,
                GetType().Name);

            if (!TempResult)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "JaldaDor", 0);
                return false;
            }

            // The link set is saved under the ID from the saved header, so a newly inserted order
            // links under its new ID.
            TransactionLinks.ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            if (!TransactionLinks.Update())
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return true;
        }

        /// <summary>
        /// Refuses without the managerial accounting license. Otherwise it loads the order in
        /// delete mode, which also checks that it exists, and deletes it.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase,bool pIgnoreError=true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "",
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                return false;
            }
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError)) return false;

            return (RealDelete());
        }

        /// <summary>
        /// Checks delete permission on header and entries, deletes both through the save helper,
        /// then removes every link in which this order is on either side, all inside one
        /// transaction.
        /// </summary>
        private bool RealDelete()
        {
            // Может быть разрешено только удаление
            UpdateAction = ActionTypeENUM.ActionType_Delete;

            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_OrdersFromByuersItems", "OA_ManagerialEntries",
                ref MySaveDataToDatabase[2].PermissionWHERE_String, ItemsDataTable)) return false;

            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            bool TempResult = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)ActionTypeENUM.ActionType_Delete, ref _ID, -1, "Code",
                MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection,
                ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            if (!TempResult)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }

            MyDORVOTRO_Tools.RunSQLCommand("DELETE [OA_TransactionLinks] WHERE [OA_TransactionsIDLink]=" + _ID + " OR [OA_TransactionsID]=" + _ID, ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

        /// <summary>
        /// Returns the live items table. Edits made to it by the caller run through the handlers of
        /// this instance.
        /// </summary>
        public DataTable GetDataTableItems()
        {
            return ItemsView;
        }
        /// <summary>
        /// Builds a prefix for error messages, such as "OA_TransactionsID=5 [12]" followed by a
        /// newline.
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + " [" + TransactionDocumentNumber +"]\n";
        }

        /// <summary>
        /// Business checks before a save. Any earlier logged error, a missing license, the
        /// evaluation-copy limit, an unknown VAT type or a due or delivery date before the document
        /// date makes it return false. It stops at the first failure.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError()) { return false; }

            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "",
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                return false;
            }

            if (_OA_SalePriceTypesID != 0 && ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "<T>The action is allowed without specifying the type of selling price.</T>\n" +
                    "<T>Sale price type</T> [" + _SalePriceType + "]", "",
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                return false;
            }

            if (ActiveDatabase.EvaluationCopy)
            {
                if (UpdateAction != ActionTypeENUM.ActionType_Delete)
                {
                    string CNT_ = MyDORVOTRO_Tools.GetValue("SELECT COUNT(*) FROM OA_Transactions WHERE IsStartBalance=0", ActiveDatabase.DBCeConnection,
                        ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    // The count includes the order itself on update. For example, with 200
                    // counted, a new order is refused but an update passes. With 201 counted, both
                    // are refused.
                    if (UpdateAction == ActionTypeENUM.ActionType_Insert && MyDORVOTRO_Tools.GetIntValue(CNT_) >= 200 || UpdateAction == ActionTypeENUM.ActionType_Update && MyDORVOTRO_Tools.GetIntValue(CNT_) > 200)
                    {
                        ActiveDatabase.ErrorAdd(51205, "", "<T>You have reached the maximum number of transactions allowed.</T> (200)", "",
                            ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                        return false;
                    }
                }
            }

            // Only the four listed VAT types are accepted for the buyer or receiver.
            switch (_DebitorCreditorVATType)
            {
                case (int)VATTypeENUM.Untaxed:
                case (int)VATTypeENUM.Standard:
                case (int)VATTypeENUM.Undefined:
                case (int)VATTypeENUM.ZeroRate:
                    break;
                default:
                    ActiveDatabase.ErrorAdd(51056, "", "<T>Wrong Debitor-Creditor VAT Type.</T> DebitorCreditorVATType=" + _DebitorCreditorVATType,
                        "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
            }

            switch (_OwnerVATType)
            {
                case (int)VATTypeENUM.Untaxed:
                case (int)VATTypeENUM.Standard:
                case (int)VATTypeENUM.Undefined:
                case (int)VATTypeENUM.ZeroRate:
                    break;
                default:
                    ActiveDatabase.ErrorAdd(51056, "", "<T>Wrong Owner VAT Type.</T> OwnerVATType=" + _OwnerVATType,
                        "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
            }
            if (!IsDueDateNULL)
            {
                // Only the date parts are compared, so a due date earlier on the same day still
                // passes.
                if (DueDate.Date < DocumentDate.Date)
                {
                    ActiveDatabase.ErrorAdd(51234, "", "<T>Due date</T> [" + DueDate.ToString("dd.MM.yyyy") + "] < <T>Document date</T> [" + DocumentDate.ToString("dd.MM.yyyy"),
                        "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }
            }
            if (!IsDeliveryDateNULL)
            {
                if (DeliveryDate.Date < DocumentDate.Date)
                {
                    ActiveDatabase.ErrorAdd(51320, "", "<T>Delivery date</T> [" + DeliveryDate.ToString("dd.MM.yyyy") + "] < <T>Document date</T> [" + DocumentDate.ToString("dd.MM.yyyy"),
                        "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Sums amount, VAT and excise over the rows that are not deleted. For example, rows of
        /// 100/18/0 and 50/9/2 give Amount 150, VAT 27 and Excise 2.
        /// </summary>
        public void CalculateTotals()
        {
            _Amount = 0;
            _VAT = 0;
            _Excise = 0;
            foreach (DataRow TR in ItemsView.Rows)
            {
                if (TR.RowState != DataRowState.Deleted)
                {
                    _Amount += MyDORVOTRO_Tools.GetDoubleValue(TR["Amount"].ToString().Trim());
                    _VAT += MyDORVOTRO_Tools.GetDoubleValue(TR["VAT"].ToString().Trim());
                    _Excise += MyDORVOTRO_Tools.GetDoubleValue(TR["Excise"].ToString().Trim());
                }
            }
        }

        /// <summary>
        /// Does work only when someone listens. It accepts pending edits first, which also removes
        /// rows marked deleted, then recomputes the totals and raises the event.
        /// </summary>
        private void RiseTotalsEvent()
            {
                if (TotalsChangedEvent != null)
                {
                    ItemsView.AcceptChanges();
                    CalculateTotals();
                    TotalsChangedEvent(_Amount, _VAT, _Excise);
                }
            }
        
        /// <summary>
        /// A new row is not yet in Rows, so its number is the count plus one. For example, with 3
        /// rows the new row gets 4. The flag keeps this write out of OnColumnChanging.
        /// </summary>
        private void OnTableNewRow(object sender, DataTableNewRowEventArgs args)
        {
            ResetingFlag = true;
            int NewValue = ItemsView.Rows.Count + 1;
            args.Row["SequenceNumber"] = NewValue;
            ResetingFlag = false;
        }
        /// <summary>
        /// Recomputes the totals, then renumbers the rows that remain.
        /// </summary>
        private void OnRowDelete(object sender, DataRowChangeEventArgs args)
        {
            RiseTotalsEvent();
            ReasignSequenceNumberSequenceNumber();
        }
        /// <summary>
        /// Accepting changes first drops the deleted rows, so the numbers come out as 1..n without
        /// gaps. For example, deleting row 2 of 3 leaves the rows numbered 1 and 2.
        /// </summary>
        private void ReasignSequenceNumberSequenceNumber()
        {
            ItemsView.AcceptChanges();
            int NewValue;
            for (int rows = 0; rows < ItemsView.Rows.Count; rows++)
            {
                NewValue = rows + 1;
                ItemsView.Rows[rows]["SequenceNumber"] = NewValue;
            }
            ItemsView.AcceptChanges();
        }

        /// <summary>
        /// Returns 18 only when the owner and the item are both standard-rated and the buyer is
        /// standard or undefined. Every other combination gives 0.
        /// </summary>
        private int GenerateVATRate(int OwnerVATType, int ItemVATType, int DebitorCreditorVATType)
        {
            if (OwnerVATType != (int)VATTypeENUM.Standard)
                return 0;
            if (ItemVATType != (int)VATTypeENUM.Standard)
                return 0;
            if (DebitorCreditorVATType != (int)VATTypeENUM.Undefined && DebitorCreditorVATType != (int)VATTypeENUM.Standard)
                return 0;
            return VATRate;
        }
        /// <summary>
        /// Removes VAT from the price only when a buyer is set, owner and item are standard-rated,
        /// and the buyer is zero-rated or untaxed. For example, 118 becomes 100. In every other
        /// case the price is returned unchanged.
        /// </summary>
        private double GeneratePriceWithoutVAT(int OwnerVATType, int ItemVATType, int DebitorCreditorVATType, double Price)
        {
            if (BuyerID == 0)
                return Price;
            if (OwnerVATType != (int)VATTypeENUM.Standard)
                return Price;
            if (ItemVATType != (int)VATTypeENUM.Standard)
                return Price;
            if (DebitorCreditorVATType != (int)VATTypeENUM.ZeroRate && DebitorCreditorVATType != (int)VATTypeENUM.Untaxed)
                return Price;

            return Price / (1 + VATRate / 100.0);
        }
        /// <summary>
        /// Recalculates a row when one of its cells is edited. The cell is checked, then the
        /// dependent cells are written with ResetingFlag set, so those writes do not re-enter here,
        /// and then the totals event is raised. A rejected edit is undone by replacing
        /// ProposedValue with the current value. The flag is cleared in finally.
        /// </summary>
        private void OnColumnChanging(object sender, DataColumnChangeEventArgs args)
        {
            double PrevRate = 1;
            double NewRate = 1;

            if (ResetingFlag)
                return;
            try
            {
                switch (args.Column.ColumnName)
                {
                    // Selecting an item loads its data and price, may make the price net of VAT,
                    // recomputes excise and amount when a quantity exists, sets the VAT rate from
                    // the three VAT types and takes VAT out of the amount as tax already included.
                    case "OA_ItemsID":
                        if (!SetOA_ItemsID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        args.Row["Price"] = GeneratePriceWithoutVAT(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType,
                            MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString()));
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                        {
                            args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString()), 2);
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString()), 2);
                        }
                        args.Row["VAT"] = 0;
                        args.Row["VATRate"] = GenerateVATRate(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType);
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                        {
                            // VAT included in the amount: amount / (1 + 100 / rate). For example,
                            // 118 at rate 18 gives 118 / 6.5556 = 18.00.
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString())), 2);
                        }
                        args.Row["ErrorPointer"] = 0;
                        RiseTotalsEvent();
                        break;
                    // Like the item ID case, but resolved from the typed code. A false return also
                    // occurs after a code that carries a weight was resolved. The Code cell then
                    // keeps the item code written by SetOA_ItemsID instead of the typed text.
                    case "Code":
                        if (!SetItem(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        args.Row["Price"] = GeneratePriceWithoutVAT(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType,
                            MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString()));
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
                        args.Row["ErrorPointer"] = 0;
                        RiseTotalsEvent();
                        break;
                    // A unit change reprices through RealSetStockUnit and records the new price as
                    // the price in sale currency and unit. Excise is not recomputed because it
                    // depends on quantity only.
                    case "Unit":
                        if (!SetUnit(args.ProposedValue.ToString(), args.Row, ref PrevRate, ref NewRate))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        args.Row["Item sale price in sale currency and unit"] = args.Row["Price"];
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                        {
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString()), 2);
                        }
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString())), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    case "OA_StockUnitsID":
                        if (!SetOA_StockUnitsID(args.ProposedValue.ToString(), args.Row, ref PrevRate, ref NewRate))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        args.Row["Item sale price in sale currency and unit"] = args.Row["Price"];
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                        {
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString()), 2);
                        }
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString())), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    // Quantity is written with the flag set, then excise and amount follow. For
                    // example, quantity 3, price 10.5 and excise rate 2 give excise 6 and amount
                    // 31.5, which holds VAT of 31.5 / 6.5556 = 4.81 at rate 18. A row without an
                    // item keeps its old quantity.
                    case "Quantity":
                        if (!CheckOA_ItemsID(args.ProposedValue.ToString(), args.Row, ref PrevRate, ref NewRate))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        args.Row["Quantity"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString());
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                        {
                            args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString()), 2);
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString()), 2);
                        }
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString())), 2);
                        }
                        args.Row["ErrorPointer"] = 0;
                        RiseTotalsEvent();
                        break;
                    // A price entered by hand recomputes amount and VAT. Excise does not depend on
                    // price.
                    case "Price":
                        if (!CheckOA_ItemsID(args.ProposedValue.ToString(), args.Row, ref PrevRate, ref NewRate))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        args.Row["Price"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString());
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                        {
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString()), 2);
                        }
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString())), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    // An amount entered by hand is rounded, and the price is derived from it
                    // without rounding. For example, amount 100 with quantity 3 gives price
                    // 33.333…. With quantity 0 the price becomes 0.
                    case "Amount":
                        if (!CheckOA_ItemsID(args.ProposedValue.ToString(), args.Row, ref PrevRate, ref NewRate))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString()), 2);
                        args.Row["Price"] = 0;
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
                    // The excise rate recomputes excise only while the quantity is not 0.
                    case "ExciseRate":
                        if (!CheckOA_ItemsID(args.ProposedValue.ToString(), args.Row, ref PrevRate, ref NewRate))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        args.Row["ExciseRate"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString());
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                        {
                            args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString()), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    // An excise entered by hand gives the rate as excise divided by quantity, or 0
                    // when there is no quantity.
                    case "Excise":
                        if (!CheckOA_ItemsID(args.ProposedValue.ToString(), args.Row, ref PrevRate, ref NewRate))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString()), 2);
                        args.Row["ExciseRate"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString()) != 0)
                        {
                            args.Row["ExciseRate"] = MyDORVOTRO_Tools.GetDoubleValue(args.Row["Excise"].ToString()) / MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString());
                        }
                        RiseTotalsEvent();
                        ResetingFlag = false;
                        break;
                    // A new VAT rate extracts VAT again from the current amount.
                    case "VATRate":
                        if (!CheckOA_ItemsID(args.ProposedValue.ToString(), args.Row, ref PrevRate, ref NewRate))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        args.Row["VATRate"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString());
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString()) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString()) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString())), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    // VAT entered by hand is kept as entered, only rounded, and not checked
                    // against the rate.
                    case "VAT":
                        if (!CheckOA_ItemsID(args.ProposedValue.ToString(), args.Row, ref PrevRate, ref NewRate))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString()), 2);
                        RiseTotalsEvent();
                        break;
                    // A filled code is looked up with GetDataTableByRSItemCode. When it matches,
                    // the row's item, unit, price, rates and types are copied with the flag set,
                    // so there is no recalculation and no totals event. A blank code only clears
                    // the name and the unit.
                    case "RS item code":
                        if (args.ProposedValue.ToString() != args.Row["RS item code"].ToString())
                        {
                            if (args.ProposedValue.ToString().Trim() == "")
                            {
                                args.Row["RS item name"] = "";
                                args.Row["RS item unit"] = "";
                            }
                            else
                            {
                                ResetingFlag = true;
                                DataTable ItemDT = GetDataTableByRSItemCode(args.ProposedValue.ToString(), ActiveDatabase);
                                if (ItemDT.Rows.Count > 0)
                                {
                                    args.Row["OA_ItemsID"] = ItemDT.Rows[0]["OA_ItemsID"];
                                    args.Row["OA_StockUnitsID"] = ItemDT.Rows[0]["OA_StockUnitsID"];
                                    args.Row["RS item name"] = ItemDT.Rows[0]["Seller item"];
                                    args.Row["RS item unit"] = ItemDT.Rows[0]["Seller unit"];
					                args.Row["RS item VAT type"] = ItemDT.Rows[0]["RSItemVATType"];
                                    args.Row["Code"] = ItemDT.Rows[0]["Item code"];
                                    args.Row["Item"] = ItemDT.Rows[0]["Item name"];
                                    args.Row["Unit"] = ItemDT.Rows[0]["Stock unit"];
                                    args.Row["Price"] = ItemDT.Rows[0]["Price"];
                                    args.Row["VATRate"] = ItemDT.Rows[0]["VATRate"];
                                    args.Row["ExciseRate"] = ItemDT.Rows[0]["ExciseRate"];
                                    args.Row["Item type"] = ItemDT.Rows[0]["Item type"];
                                    args.Row["Item VAT type"] = ItemDT.Rows[0]["VAT type"];
                                }
                            }
                        }
                        break;
                    // Stored as given. The totals are recomputed even though no amount changes.
                    case "RS item VAT type":
                        ResetingFlag = true;
                        args.Row["RS item VAT type"] = args.ProposedValue;
                        RiseTotalsEvent();
                        break;
                    // The two cost centre cases keep the name and the ID of the row in step with
                    // each other.
                    case "Cost centre":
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
                // Ошибку отображать не надо, иначе пользователь не сможет набирать символы
            }
            finally
            {
                // Cleared on every exit, so the next user edit is handled normally.
                ResetingFlag = false;
            }
        }

        /// <summary>
        /// Sets the row's cost centre ID from a name. A blank name clears the ID and an unknown
        /// name logs error 51052. The flag stays set until OnColumnChanging clears it.
        /// </summary>
        private bool SetCostCentre(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;

            if (NewValue.Trim() == "")
            {
                CurrentRow["OA_CostCentreID"] = DBNull.Value;
                return true;
            }

            string OA_CostCentreID = "";

            OA_CostCentreID = MyDORVOTRO_Tools.GetValue("OA_CostCentreID", "OA_CostCentre", "Name =N'" + NewValue.Replace("'", "''") + "'",
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (OA_CostCentreID == "")
            {
                ActiveDatabase.ErrorAdd(51052, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" +
                    TransactionsID_AndEntryIndexMessage(CurrentRow),
                    "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetCostCentre", "JaldaDor", 0);
                return false;
            }
            CurrentRow["OA_CostCentreID"] = Int32.Parse(OA_CostCentreID);

            return true;
        }

        /// <summary>
        /// Sets the row's cost centre name from an ID. "0" or blank clears the name, and an ID
        /// without a record logs error 51053.
        /// </summary>
        private bool SetOA_CostCentreID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;

            if (NewValue == "0" || NewValue.Trim() == "")
            {
                CurrentRow["Cost centre"] = "";
                return true;
            }

            string CostCentre = "";

            CostCentre = MyDORVOTRO_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID = " + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(),
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (CostCentre == "")
            {
                ActiveDatabase.ErrorAdd(51053, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" +
                    TransactionsID_AndEntryIndexMessage(CurrentRow),
                    "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetOA_CostCentreID", "JaldaDor", 0);
                return false;
            }
            CurrentRow["Cost centre"] = CostCentre;

            return true;
        }

        /// <summary>
        /// Reuses one cached table for every lookup. The table returned is refilled by the next
        /// call, so callers must read it before looking up again.
        /// </summary>
        public DataTable GetDataTableByRSItemCode(string RSItemCode, DataBase pActiveDataBase)
        {
            if (ItemDT == null)
            {
                ItemDT = new DataTable();
            }
            MyTools.GetDataTableByRSItemCode(RSItemCode, ItemDT, pActiveDataBase, _ID);

            return ItemDT;
        }

        /// <summary>
        /// Fills a row from an item ID. "0" or empty clears every item-related cell. A non-numeric
        /// value makes Int32.Parse throw, and OnColumnChanging's catch then skips the rest of the
        /// case. An unknown ID clears the item cells and returns false.
        /// </summary>
        private bool SetOA_ItemsID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;

            if (NewValue == "0" || NewValue == "")
            {
                CurrentRow["OA_ItemsID"] = 0;
                CurrentRow["Code"] = "";
                CurrentRow["Item"] = "";
                CurrentRow["Price"] = 0;
                CurrentRow["OA_StockUnitsID"] = 0;
                CurrentRow["Unit"] = "";
                CurrentRow["OA_CostCentreID"] = 0;
                CurrentRow["Cost centre"] = "";
                CurrentRow["Item type"] = 0;
                CurrentRow["Item VAT type"] = 0;

                CurrentRow["Item sale price"] = 0;
                CurrentRow["ItemSalePriceOA_CurrenciesID"] = 0;
                CurrentRow["Item sale price currency"] = "";
                CurrentRow["ItemSalePriceOA_StockUnitsID"] = 0;
                CurrentRow["Item sale price unit"] = "";
                CurrentRow["Item sale price in sale currency and unit"] = 0;
                CurrentRow["Has a double registration unit"] = DBNull.Value;
                CurrentRow["Register unit"] = "";
                CurrentRow["OA_StockUnitsIDRegisterUnit"] = DBNull.Value;
                CurrentRow["Quantity in register unit"] = DBNull.Value;
                return true;
            }

            MyItem.SaleUnitIfIsNullGetUnit = true;
            if (MyItem.GetByID(Int32.Parse(NewValue), ActiveDatabase))
            {
                CurrentRow["OA_ItemsID"] = MyItem.ID;
                CurrentRow["Code"] = MyItem.Code;
                CurrentRow["Item"] = MyItem.Name;
                // The base sale price is converted from the item's currency, or the register
                // currency when it has none, into the order currency.
                CurrentRow["Price"] = MyItem.SalePrice * PriceCorrector(MyItem.OA_CurrenciesID != 0 ? MyItem.OA_CurrenciesID : ActiveDatabase.RegisterCurrenciesID, _OA_CurrenciesID);
                CurrentRow["Item sale price"] = MyItem.SalePrice;
                CurrentRow["ItemSalePriceOA_CurrenciesID"] = MyItem.OA_CurrenciesID != 0 ? MyItem.OA_CurrenciesID : ActiveDatabase.RegisterCurrenciesID;
                CurrentRow["Item sale price currency"] = MyItem.Currencies;
                CurrentRow["ItemSalePriceOA_StockUnitsID"] = MyItem.OA_StockUnitsID_SaleUnit != 0 ? MyItem.OA_StockUnitsID_SaleUnit : MyItem.OA_StockUnitsID;
                CurrentRow["Item sale price unit"] = MyItem.SaleUnit;
                CurrentRow["Item sale price in sale currency and unit"] = CurrentRow["Price"];
                // For a fixed asset the row takes the asset's cost centre, looked up by the same
                // ID.
                if(MyItem.ItemType == ItemTypeENUM.FixedAsset)
                {
                    if (MyFixedAssets.GetByID(Int32.Parse(NewValue), ActiveDatabase))
                    {
                        CurrentRow["OA_CostCentreID"] = MyFixedAssets.OA_CostCentreID;
                        CurrentRow["Cost centre"] = MyFixedAssets.CostCentre;
                    }
                }
                // Items with a second register unit are entered in the sale unit, and the register
                // unit and its ID are kept for the register quantity.
                if (MyItem.HasDoubleRegisterUnit)
                {
                    CurrentRow["Unit"] = MyItem.SaleUnit;
                    CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID_SaleUnit;
                    CurrentRow["Has a double registration unit"] = MyItem.HasDoubleRegisterUnit;
                    CurrentRow["Register unit"] = MyItem.Unit;
                    CurrentRow["OA_StockUnitsIDRegisterUnit"] = MyItem.OA_StockUnitsID;
                }
                else
                {
                    CurrentRow["Has a double registration unit"] = DBNull.Value;
                    CurrentRow["Register unit"] = "";
                    CurrentRow["OA_StockUnitsIDRegisterUnit"] = DBNull.Value;
                    CurrentRow["Quantity in register unit"] = DBNull.Value;
                }
                double tempPrice = 0;
                int tempOA_CurrenciesID = 0;
                // A price for the order's price type replaces the base price when found. Its
                // currency falls back to the item's currency and then to the register currency.
                if (MyItem.GetSalePriceBySalePriceTypes(ref tempPrice, ref tempOA_CurrenciesID, _OA_SalePriceTypesID))
                {
                    CurrentRow["Price"] = tempPrice * PriceCorrector(tempOA_CurrenciesID == 0 ? MyItem.OA_CurrenciesID != 0 ? MyItem.OA_CurrenciesID : ActiveDatabase.RegisterCurrenciesID : tempOA_CurrenciesID, _OA_CurrenciesID);
                }
                // The sale unit is written last, so it holds whatever branch ran above.
                CurrentRow["Item VAT type"] = MyItem.VATType;
                CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID_SaleUnit;
                CurrentRow["Unit"] = MyItem.SaleUnit;
                CurrentRow["Item type"] = MyItem.ItemType;
            }
            else
            {
                CurrentRow["OA_ItemsID"] = 0;
                CurrentRow["Code"] = "";
                CurrentRow["Item"] = "";
                CurrentRow["Item sale price"] = 0;
                CurrentRow["ItemSalePriceOA_CurrenciesID"] = 0;
                CurrentRow["Item sale price currency"] = "";
                CurrentRow["ItemSalePriceOA_StockUnitsID"] = 0;
                CurrentRow["Item sale price unit"] = "";
                CurrentRow["Item sale price in sale currency and unit"] = 0;
                return false;
            }
            // For item type value 1 with an account on the row, the quantity is prefilled with the
            // stock balance of the item's sub-account on the document date, in the register
            // currency and cost unit.
            if (CurrentRow["Item type"].ToString() == "1")
            {
                if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_AccountsID"].ToString()) > 0)
                {
                    Parameters MyParameters = new Parameters();
                    MyDPCCstruct.Date = _DocumentDate;
                    MyDPCCstruct.CostCentreIDs = OA_CostCentreID.ToString();
                    MyParameters.Get(ActiveDatabase);
                    MyDPCCstruct.CurrenciesIDs = MyParameters.RegisterCurrenciesID.ToString();
                    MyDPCCstruct.CostUnitIDs = MyParameters.RegisterCostUnitID.ToString();

                    int AccountID = MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_AccountsID"].ToString()),
                        AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()), ActiveDatabase);
                    if (!MyAccountBalances.ListFillData(ActiveDatabase, ref AccountDatatable, MyDPCCstruct, 0, _ID, 0,
                        "[OA_AccountsID]=" + AccountID.ToString(),
                        "", false, false, false, 0, ""))
                    {
                        return false;
                    }
                    if (AccountDatatable.Rows.Count > 0)
                    {
                        CurrentRow["Quantity"] = AccountDatatable.Rows[0]["Stock balance"];
                    }
                    MyParameters.Dispose();
                    MyParameters = null;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the factor that converts a price from one currency into the order currency, with
        /// 0 IDs meaning the register currency. For example, register to a currency quoted at 90
        /// per unit gives 1/90, while the reverse gives 90. NumberOfUnits scales the rate when the
        /// currency is quoted per several units.
        /// </summary>
        private double PriceCorrector(int FromCurrencyID, int ToCurrencyID)
        {
            double result = 0;
            int RegisterCurrenciesID = 0;
            RegisterCurrenciesID = ActiveDatabase.RegisterCurrenciesID;
            if (ToCurrencyID == 0)
                ToCurrencyID = RegisterCurrenciesID;
            if (FromCurrencyID == 0)
                FromCurrencyID = RegisterCurrenciesID;
            if (FromCurrencyID == ToCurrencyID)
            {
                result = 1;
            }
            else
            {
                if (FromCurrencyID == RegisterCurrenciesID)
                {
                    // With a fixed order rate the factor uses _Rate. A rate of 0 gives a factor of
                    // 1, which leaves the price unchanged.
                    if (_IsRateFixed)
                    {
                        if(_Rate != 0)
                        {
                            result = 1 / _Rate;
                        }
                        else
                        {
                            result = 1;
                        }
                    }
                    else
                    {
                        // NumberOfUnits here belongs to the target currency just fetched. For
                        // example, a rate of 60 per 100 units gives (1/60) × 100.
                        double NewRate = MyCurrency.GetRate(ToCurrencyID, _DocumentDate, ActiveDatabase);
                        if (NewRate != 0)
                        {
                            result = 1 / NewRate;
                        }
                        if (MyCurrency.NumberOfUnits != 0)
                        {
                            result = result * MyCurrency.NumberOfUnits;
                        }
                    }
                }
                else
                {
                    if (ToCurrencyID == RegisterCurrenciesID)
                    {
                        result = MyCurrency.GetRate(FromCurrencyID, _DocumentDate, ActiveDatabase);
                        if (MyCurrency.NumberOfUnits != 0)
                        {
                            result = result / MyCurrency.NumberOfUnits;
                        }
                    }
                    else
                    {
                        // Between two foreign currencies the source rate is divided by the target
                        // rate. For example, 90 over 60 gives 1.5. NumberOfUnits read after the
                        // last GetRate call refers to the source currency.
                        if (_IsRateFixed)
                        {
                            if (_Rate != 0)
                            {
                                result = MyCurrency.GetRate(FromCurrencyID, _DocumentDate, ActiveDatabase) / _Rate;
                            }
                            if (MyCurrency.NumberOfUnits != 0)
                            {
                                result = result / MyCurrency.NumberOfUnits;
                            }
                        }
                        else
                        {
                            // Without a fixed rate the target rate is taken on the document date
                            // and scaled by the target's units before the source rate is fetched.
                            // A target rate of 0 leaves the factor at 0.
                            double NewRate = MyCurrency.GetRate(ToCurrencyID, _DocumentDate, ActiveDatabase);
                            if (MyCurrency.NumberOfUnits != 0)
                            {
                                NewRate = NewRate / MyCurrency.NumberOfUnits;
                            }
                            if (NewRate != 0)
                            {
                                result = MyCurrency.GetRate(FromCurrencyID, _DocumentDate, ActiveDatabase) / NewRate;
                            }
                            if (MyCurrency.NumberOfUnits != 0)
                            {
                                result = result / MyCurrency.NumberOfUnits;
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Resolves a typed code. An empty code clears the item. A code that carries a weight
        /// (GetIDAndWeightByCode) sets the item and the weight as quantity. Otherwise the exact
        /// item code is looked up, and an unknown one logs error 51111.
        /// </summary>
        private bool SetItem(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;

            if (NewValue == "")
            {
                CurrentRow["OA_ItemsID"] = 0;
                CurrentRow["Code"] = "";
                CurrentRow["Item"] = "";
                CurrentRow["Price"] = 0;
                CurrentRow["OA_StockUnitsID"] = 0;
                CurrentRow["Unit"] = "";
                CurrentRow["Item type"] = 0;
                CurrentRow["Item VAT type"] = 0;
                return true;
            }
            string Item = "";
            double Factor = 0;

            Item = MyItem.GetIDAndWeightByCode(NewValue, ref Factor, ActiveDatabase);
            if (Item != "" && SetOA_ItemsID(Item, CurrentRow))
            {
                // Cleared on purpose, so that writing the quantity runs the Quantity case of
                // OnColumnChanging and recomputes excise, amount and VAT. The flag is set again
                // right after.
                ResetingFlag = false;
                CurrentRow["Quantity"] = Factor;
                ResetingFlag = true;
                return false;
            }

            Item = MyDORVOTRO_Tools.GetValue("OA_ItemsID", "OA_Items", "Code =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (Item == "")
            {
                ActiveDatabase.ErrorAdd(51111, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow),
                    "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetItem", "JaldaDor", 0);
                return false;
            }
            return SetOA_ItemsID(Item, CurrentRow);
        }

        /// <summary>
        /// Changes the unit by name. It needs an item on the row and a non-empty name that exists
        /// in OA_StockUnits. RealSetStockUnit checks the unit and reprices before the unit ID is
        /// stored.
        /// </summary>
        private bool SetUnit(string NewValue, DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            PrevRate = 1;
            NewRate = 1;

            ResetingFlag = true;

            int OA_ItemsID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString());
            if (OA_ItemsID == 0)
            {
                ActiveDatabase.ErrorAdd(51162, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow),
                    "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }
            if (NewValue == "")
            {
                ActiveDatabase.ErrorAdd(51160, "", TransactionsID_AndEntryIndexMessage(CurrentRow),
                    "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }

            string OA_StockUnitsID = "";

            OA_StockUnitsID = MyDORVOTRO_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "Unit =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (OA_StockUnitsID == "")
            {
                ActiveDatabase.ErrorAdd(51159, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow),
                    "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }

            if (!RealSetStockUnit(OA_ItemsID, OA_StockUnitsID, CurrentRow, ref PrevRate, ref NewRate))
            {
                return false;
            }

            CurrentRow["OA_StockUnitsID"] = OA_StockUnitsID;

            return true;
        }

        /// <summary>
        /// Only the row's item decides the result: value edits are refused while OA_ItemsID is 0.
        /// </summary>
        private bool CheckOA_ItemsID(string NewValue, DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            int OA_ItemsID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString());
            if (OA_ItemsID == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Changes the unit by ID. The unit name is shown before RealSetStockUnit checks the unit
        /// and sets the price.
        /// </summary>
        private bool SetOA_StockUnitsID(string NewValue, DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            PrevRate = 1;
            NewRate = 1;

            ResetingFlag = true;

            int OA_ItemsID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString());
            if (OA_ItemsID == 0)
            {
                ActiveDatabase.ErrorAdd(51162, "", "[" + NewValue + "] <T>Item should be specified before specifying unit !</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow),
                    "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }
            if (NewValue == "")
            {
                ActiveDatabase.ErrorAdd(51160, "", TransactionsID_AndEntryIndexMessage(CurrentRow),
                    "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }

            string Unit = "";

            Unit = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits", "OA_StockUnitsID =" + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            CurrentRow["Unit"] = Unit;


            return RealSetStockUnit(OA_ItemsID, NewValue, CurrentRow, ref PrevRate, ref NewRate);
        }

        /// <summary>
        /// Checks the unit against the item and converts the sale price into it. A unit must be the
        /// base unit or be listed in the item's units. Items with a second register unit are reset
        /// to their sale unit and the call returns false, so the edit is undone.
        /// </summary>
        private bool RealSetStockUnit(int OA_ItemsID, string NewValue, DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            MyItem.SaleUnitIfIsNullGetUnit = true;
            if (!MyItem.GetByID(OA_ItemsID, ActiveDatabase))
            {
                return false;
            }

            if (MyItem.HasDoubleRegisterUnit)
            {
                CurrentRow["Unit"] = MyItem.SaleUnit;
                CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID_SaleUnit;
                return false;
            }

            if (MyDORVOTRO_Tools.GetIntValue(NewValue) != MyItem.OA_StockUnitsID)
            {
                if (MyItem.ItemUnitsView.Rows.Count == 0)
                {
                    ActiveDatabase.ErrorAdd(51161, "", "[" + NewValue + "] <T>Unit does not belong to item units!</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow),
                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor", 0);
                    return false;
                }

                DataRow[] FindRow;
                FindRow = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewValue + "'");

                if (FindRow.Length == 0)
                {
                    ActiveDatabase.ErrorAdd(51161, "", "[" + NewValue + "] <T>Unit does not belong to item units!</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow),
                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor", 0);
                    return false;
                }

            }

            // Starts from the base sale price in the order currency. The price for the order's
            // price type replaces both the price and the currency when one exists.
            double tempPrice = MyItem.SalePrice;
            int tempOA_CurrenciesID = _OA_CurrenciesID;
            MyItem.GetSalePriceBySalePriceTypes(ref tempPrice, ref tempOA_CurrenciesID, _OA_SalePriceTypesID);

            // The sale price is per sale unit. To reach the base unit, divide by the sale unit's
            // rate; to reach another unit, divide and then multiply by that unit's rate. For
            // example, 120 per box of rate 12 gives 10 for the base unit and 60 for a unit of rate
            // 6.
            if (MyItem.OA_StockUnitsID_SaleUnit != MyItem.OA_StockUnitsID)
            {
                if (MyDORVOTRO_Tools.GetIntValue(NewValue) == MyItem.OA_StockUnitsID)
                {
                    DataRow[] FindRow;
                    FindRow = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + MyItem.OA_StockUnitsID_SaleUnit.ToString() + "'");

                    if (FindRow.Length != 0)
                    {
                        tempPrice /= MyDORVOTRO_Tools.GetDoubleValue(FindRow[0]["Stock register rate"].ToString());
                    }
                }
                else if (MyDORVOTRO_Tools.GetIntValue(NewValue) != MyItem.OA_StockUnitsID_SaleUnit)
                {
                    DataRow[] FindRow;
                    FindRow = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + MyItem.OA_StockUnitsID_SaleUnit.ToString() + "'");

                    if (FindRow.Length != 0)
                    {
                        tempPrice /= MyDORVOTRO_Tools.GetDoubleValue(FindRow[0]["Stock register rate"].ToString());
                    }
                    FindRow = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewValue + "'");

                    if (FindRow.Length != 0)
                    {
                        tempPrice *= MyDORVOTRO_Tools.GetDoubleValue(FindRow[0]["Stock register rate"].ToString());
                    }
                }
            }
            else if (MyDORVOTRO_Tools.GetIntValue(NewValue) != MyItem.OA_StockUnitsID_SaleUnit)
            {
                DataRow[] FindRow;
                FindRow = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewValue + "'");

                if (FindRow.Length != 0)
                {
                    tempPrice *= MyDORVOTRO_Tools.GetDoubleValue(FindRow[0]["Stock register rate"].ToString());
                }
            }

            // The converted price is finally turned into the order currency, with the same
            // currency fallbacks as in SetOA_ItemsID.
            CurrentRow["Price"] = tempPrice * PriceCorrector(tempOA_CurrenciesID == 0 ? MyItem.OA_CurrenciesID != 0 ? MyItem.OA_CurrenciesID : ActiveDatabase.RegisterCurrenciesID : tempOA_CurrenciesID, _OA_CurrenciesID);

            return true;
        }

        /// <summary>
        /// Builds the error suffix that names the order, the entry ID when one exists, and the
        /// 1-based row position. Parts whose ID is 0 are left out.
        /// </summary>
        private string TransactionsID_AndEntryIndexMessage(DataRow CurrentRow)
        {
            int index = CurrentRow.Table.Rows.IndexOf(CurrentRow) + 1;
            return "\n" + MyDORVOTRO_Tools.GetStringValue(_ID == 0 ? "" : "OA_TransactionsID [" + _ID.ToString() + "] ") + " " +
                 (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ManagerialEntriesID"].ToString()) == 0 ? "" : "OA_ManagerialEntriesID [" + CurrentRow["OA_ManagerialEntriesID"].ToString() + "]") +
                " <T>Entry number</T> [" + index.ToString() + "]";
        }

        public int ID { get { return _ID; } }

        /// <summary>
        /// Mirrors ItemsView into ItemsDataTable before a save. Entry rows with no ID or no match
        /// in the view are deleted, matched rows are overwritten, and view rows without a matching
        /// entry are added as new rows. Empty IDs and texts become DBNull.
        /// </summary>
        public void Fill_ItemsDataTable(string RelTableIdFieldName)
        {
            DataRow TDR;
            int TRow;

            // Walks backwards so that deleting a row never shifts a row that is still to be
            // visited.
            for (TRow = ItemsDataTable.Rows.Count - 1; TRow >= 0; TRow--)
            {
                if (MyDORVOTRO_Tools.GetIntValue(ItemsDataTable.Rows[TRow][RelTableIdFieldName].ToString()) == 0)
                {
                    ItemsDataTable.Rows[TRow].Delete();
                }
                else
                {
                    if (MyDORVOTRO_Tools.FindInDataTable(ItemsView, RelTableIdFieldName, ItemsDataTable.Rows[TRow][RelTableIdFieldName].ToString()) == -1)
                    {
                        ItemsDataTable.Rows[TRow].Delete();
                    }
                }
            }
            // Accepting here removes the deleted rows, so the lookups below see only the rows that
            // remain.
            ItemsDataTable.AcceptChanges();

            bool NewRowFlag = false;
            for (int JRow = 0; JRow < ItemsView.Rows.Count; JRow++)
            {
                NewRowFlag = false;
                int TRow1 = -1;
                // Only a positive entry ID is searched for. Rows with 0 or NULL, such as new or
                // duplicated rows, always become new entries.
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[JRow][RelTableIdFieldName].ToString()) > 0)
                {
                    TRow1 = MyDORVOTRO_Tools.FindInDataTable(ItemsDataTable, RelTableIdFieldName, ItemsView.Rows[JRow][RelTableIdFieldName].ToString());
                }
                if (TRow1 == -1)
                {
                    NewRowFlag = true;
                }
                if (NewRowFlag)
                {
                    TDR = ItemsDataTable.NewRow();
                }
                else
                {
                    TDR = ItemsDataTable.Rows[TRow1];
                }
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[JRow]["OA_TransactionsID"].ToString()) == 0)
                {
                    TDR["OA_TransactionsID"] = DBNull.Value;
                }
                else
                {
                    TDR["OA_TransactionsID"] = ItemsView.Rows[JRow]["OA_TransactionsID"];
                }
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[JRow]["OA_ItemsID"].ToString()) == 0)
                {
                    TDR["OA_ItemsID"] = DBNull.Value;
                }
                else
                {
                    TDR["OA_ItemsID"] = ItemsView.Rows[JRow]["OA_ItemsID"];
                }
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[JRow]["OA_StockUnitsID"].ToString()) == 0)
                {
                    TDR["OA_StockUnitsID"] = DBNull.Value;
                }
                else
                {
                    TDR["OA_StockUnitsID"] = ItemsView.Rows[JRow]["OA_StockUnitsID"];
                }
                TDR["Amount"] = ItemsView.Rows[JRow]["Amount"];
                TDR["Price"] = ItemsView.Rows[JRow]["Price"];
                TDR["Excise"] = ItemsView.Rows[JRow]["Excise"];
                TDR["ExciseRate"] = ItemsView.Rows[JRow]["ExciseRate"];
                TDR["Quantity"] = ItemsView.Rows[JRow]["Quantity"];
                TDR["VAT"] = ItemsView.Rows[JRow]["VAT"];
                TDR["VATRate"] = ItemsView.Rows[JRow]["VATRate"];
                TDR["SequenceNumber"] = ItemsView.Rows[JRow]["SequenceNumber"];
                // The item code, name and unit typed on the row are saved into the entry's
                // ItemCode, Item and Unit columns.
                if (ItemsView.Rows[JRow]["RS item code"].ToString() == "")
                {
                    TDR["ItemCode"] = DBNull.Value;
                }
                else
                {
                    TDR["ItemCode"] = ItemsView.Rows[JRow]["RS item code"];
                }
                if (ItemsView.Rows[JRow]["RS item name"].ToString() == "")
                {
                    TDR["Item"] = DBNull.Value;
                }
                else
                {
                    TDR["Item"] = ItemsView.Rows[JRow]["RS item name"];
                }
                if (ItemsView.Rows[JRow]["RS item unit"].ToString() == "")
                {
                    TDR["Unit"] = DBNull.Value;
                }
                else
                {
                    TDR["Unit"] = ItemsView.Rows[JRow]["RS item unit"];
                }
                TDR["ItemType"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[JRow]["Item type"].ToString());
                TDR["ItemVATType"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[JRow]["Item VAT type"].ToString());
                TDR["RSItemVATType"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[JRow]["RS item VAT type"].ToString()); 
                if (MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[JRow]["Item sale price"].ToString()) == 0)
                {
                    TDR["ItemSalePrice"] = DBNull.Value;
                }
                else
                {
                    TDR["ItemSalePrice"] = MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[JRow]["Item sale price"].ToString());
                }
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[JRow]["ItemSalePriceOA_CurrenciesID"].ToString()) == 0)
                {
                    TDR["ItemSalePriceOA_CurrenciesID"] = DBNull.Value;
                }
                else
                {
                    TDR["ItemSalePriceOA_CurrenciesID"] = ItemsView.Rows[JRow]["ItemSalePriceOA_CurrenciesID"];
                }
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[JRow]["ItemSalePriceOA_StockUnitsID"].ToString()) == 0)
                {
                    TDR["ItemSalePriceOA_StockUnitsID"] = DBNull.Value;
                }
                else
                {
                    TDR["ItemSalePriceOA_StockUnitsID"] = ItemsView.Rows[JRow]["ItemSalePriceOA_StockUnitsID"];
                }
				if (MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[JRow]["Item sale price in sale currency and unit"].ToString()) == 0)
                {
                    TDR["ItemSalePriceInSaleCurrencyAndUnit"] = DBNull.Value;
                }
                else
                {
                    TDR["ItemSalePriceInSaleCurrencyAndUnit"] = MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[JRow]["Item sale price in sale currency and unit"].ToString());
                }
                // The register quantity is kept only for items flagged with a second register
                // unit. Otherwise it is stored as NULL.
                if (MyDORVOTRO_Tools.GetBooleanValue(ItemsView.Rows[JRow]["Has a double registration unit"].ToString()))
                {
                    TDR["QuantityInRegisterUnit"] = MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[JRow]["Quantity in register unit"].ToString());
                }
                else
                {
                    TDR["QuantityInRegisterUnit"] = DBNull.Value;
                }
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[JRow]["OA_CostCentreID"].ToString()) == 0)
                {
                    TDR["OA_CostCentreID"] = DBNull.Value;
                }
                else
                {
                    TDR["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[JRow]["OA_CostCentreID"].ToString());
                }
                if (MyDORVOTRO_Tools.GetStringValue(ItemsView.Rows[JRow]["Comment"].ToString()) == "")
                {
                    TDR["Comment"] = DBNull.Value;
                }
                else
                {
                    TDR["Comment"] = ItemsView.Rows[JRow]["Comment"].ToString();
                }
                if (NewRowFlag)
                {
                    ItemsDataTable.Rows.Add(TDR);
                }
            }
            // Every entry row is left Unchanged after mirroring.
            ItemsDataTable.AcceptChanges();
        }

        /// <summary>
        /// Reads the Measure values of the item's units through the reference arguments. PrevRate
        /// takes the sale unit's measure when it differs from the base unit, and NewRate takes the
        /// row unit's measure when that differs from the base unit. In other cases the callers'
        /// values are kept. Returns false when the row unit is not one of the item's units.
        /// </summary>
        private bool CalculateUnitRate(DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            MyItem.SaleUnitIfIsNullGetUnit = true;
            if (!MyItem.GetByID(MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()), ActiveDatabase))
            {
                return false;
            }

            string OldUnit = CurrentRow["OA_StockUnitsID"].ToString();

            if (MyDORVOTRO_Tools.GetIntValue(OldUnit) != MyItem.OA_StockUnitsID)
            {
                if (MyItem.ItemUnitsView.Rows.Count == 0)
                {
                    ActiveDatabase.ErrorAdd(51162, "", "[" + OldUnit + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow),
                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CalculateUnitRate", "JaldaDor", 0);
                    return false;
                }

                DataRow[] FindRow;
                FindRow = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + OldUnit + "'");

                if (FindRow.Length == 0)
                {
                    ActiveDatabase.ErrorAdd(51162, "", "[" + OldUnit + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow),
                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CalculateUnitRate", "JaldaDor", 0);
                    return false;
                }
            }

            if (MyItem.OA_StockUnitsID != MyItem.OA_StockUnitsID_SaleUnit)
            {
                DataRow[] FindRow;
                FindRow = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + MyItem.OA_StockUnitsID_SaleUnit.ToString() + "'");
                if (FindRow.Length != 0)
                {
                    PrevRate = MyDORVOTRO_Tools.GetDoubleValue(FindRow[0]["Measure"].ToString());
                }
            }
            if (MyDORVOTRO_Tools.GetIntValue(OldUnit) != MyItem.OA_StockUnitsID)
            {
                DataRow[] FindRow;
                FindRow = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + OldUnit + "'");

                if (FindRow.Length != 0)
                {
                    NewRate = MyDORVOTRO_Tools.GetDoubleValue(FindRow[0]["Measure"].ToString());
                }
            }
            return true;
        }

        /// <summary>
        /// Builds an optional prefix line followed by the order ID, or an empty ID part for an
        /// order that is not yet saved.
        /// </summary>
        private string TransactionsIDMessage(string PrefixString = "")
        {
            return (PrefixString == "" ? "" : PrefixString + "\n") + (_ID == 0 ? "" : "OA_TransactionsID [" + _ID.ToString() + "] ");
        }

        /// <summary>
        /// Like TransactionsID_AndEntryIndexMessage, but the row number comes first and the order
        /// ID last.
        /// </summary>
        private string TransactionsID_AndManagerialEntryIndexMessage(DataRow CurrentRow, string PrefixString = "")
        {
            int index = CurrentRow.Table.Rows.IndexOf(CurrentRow) + 1;

            return (PrefixString == "" ? "" : PrefixString + "\n") + "<T>Row number</T> [" + index.ToString() + "]\n" +
                (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ManagerialEntriesID"].ToString()) == 0 ? "" : "OA_ManagerialEntriesID [" + CurrentRow["OA_ManagerialEntriesID"].ToString() + "]") +
                (_ID == 0 ? "" : " OA_TransactionsID [" + _ID.ToString() + "] ");
        }

        /// <summary>
        /// Applies a new price type and reprices every row. A cancelling
        /// BeforeOrdersFromByuersResetPrices handler keeps both the price type and the prices. Each
        /// row that has a unit gets its item ID and unit written again, which runs the OA_ItemsID
        /// and OA_StockUnitsID cases of OnColumnChanging to price it from scratch.
        /// </summary>
        public void ResetPrices(int NewOA_SalePriceTypesID, SalePriceChangingReasonENUM pSalePriceChangingReason)
        {
            if (BeforeOrdersFromByuersResetPrices != null && ItemsView.Rows.Count != 0)
            {
                bool Cancel = false;
                BeforeOrdersFromByuersResetPricesEventArgs e = new BeforeOrdersFromByuersResetPricesEventArgs(Cancel, pSalePriceChangingReason);
                OnBeforeOrdersFromByuersResetPrices(e);
                if (e.Cancel)
                {
                    return;
                }
            }
            SalePriceChangingLastReason = pSalePriceChangingReason;
            // Stored before the loop, because the item and unit handlers read _OA_SalePriceTypesID
            // when they look up the price.
            _OA_SalePriceTypesID = NewOA_SalePriceTypesID;
            foreach (DataRow TR in ItemsView.Rows)
            {
                int StockUnitsID = MyDORVOTRO_Tools.GetIntValue(TR["OA_StockUnitsID"].ToString());
                // Rows without a unit are skipped and keep their current price.
                if (StockUnitsID != 0)
                {
                    TR["OA_ItemsID"] = MyDORVOTRO_Tools.GetIntValue(TR["OA_ItemsID"].ToString());
                    TR["OA_StockUnitsID"] = StockUnitsID;
                }
            }
            // Recomputed directly, because a row change raises the totals event only when someone
            // listens.
            CalculateTotals();
        }

        /// <summary>
        /// Updates _Rate for a currency name on the current document date. The value kept is
        /// MyCurrency.CurrencyRate as it stands after the GetRate call.
        /// </summary>
        private void GetCurrencyRate(string NewValue)
        {
            _Rate = MyCurrency.GetRate(NewValue, _DocumentDate, ActiveDatabase);
            _Rate = MyCurrency.CurrencyRate;
        }

        /// <summary>
        /// Reads the IsClosed flag of a price type. ResetPriceForBuyer and ResetPriceForCostCentre
        /// never choose a closed type over another source.
        /// </summary>
        private bool IsSalePriceTypeClosed(int pOA_SalePriceTypesID)
        {
            return MyDORVOTRO_Tools.GetBooleanValue(MyDORVOTRO_Tools.GetValue("[IsClosed]", "OA_SalePriceTypes", "WHERE [OA_SalePriceTypesID]=" + pOA_SalePriceTypesID,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
        }

        /// <summary>
        /// Re-entry guard for OnColumnChanging. The setters and OnTableNewRow set it before writing
        /// cells, so those writes are not recalculated, and OnColumnChanging's finally clears it.
        /// </summary>
        private bool ResetingFlag;

        #endregion
   }
}
