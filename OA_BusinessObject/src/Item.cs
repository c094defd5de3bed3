/*
 * Loads, edits, validates and saves one OA_Items record together with three child lists: stock
 * unit conversions, locations and responsible persons. It also serves item lists, combo lists and
 * unit-rate and price helpers. ActiveDatabase must be set by a load, AddNew, Duplicate, Delete or
 * ListFillData before any setter that looks up linked records, because setters resolve names and
 * IDs through it and report unknown values with ActiveDatabase.ErrorAdd. GetProperties reads
 * twelve descriptor slots into WorkingDataTable, copies the header row into fields and exposes
 * editable views whose ColumnChanging handlers keep dependent columns in step. Update writes the
 * fields back, validates, syncs each view into its stored table and saves everything in one
 * transaction.
 */
using GalmeBex;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Runtime.InteropServices;

namespace OA_BusinessObject
{
    /// <summary>
    /// JaldaDor Item for VBA one dataset
    /// </summary>
    [ComVisible(true)]
    public class Item : IDisposable
    {
        //Tool
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// MyTools supplies the lists of enum value names that ChecEnums puts into its error text.
        /// Both tool objects are disposed together with the other helpers in Dispose.
        /// </summary>
        private Tools MyTools = new Tools();
        private Tools BOTools = new Tools();

        //DataBase
        private DataBase ActiveDatabase = null;

        //DataTable
        private DataTable DataTable_ = new DataTable();
        /// <summary>
        /// Each child list is held twice. DataTableLocations, DataTableResponsiblePerson and
        /// ItemUnitsDataTable are the stored tables that the save writes, and the public view
        /// tables carry display columns that callers edit. Before saving, the Fill_ methods copy
        /// the view rows into the stored table, matched by key, so the view content is what ends up
        /// saved.
        /// </summary>
        private DataTable DataTableLocations = new DataTable();
        public DataTable DataTableLocationsView = new DataTable();
        private DataTable DataTableResponsiblePerson = new DataTable();
        public DataTable DataTableResponsiblePersonView = new DataTable();
        /// <summary>
        /// One history helper object is reused for every responsible-person change that Update
        /// writes after the main save. It is disposed in Dispose.
        /// </summary>
        private ItemChangeOfResponsiblePerson MyItemChangeOfResponsiblePerson = new ItemChangeOfResponsiblePerson();
        /// <summary>
        /// Collects the person changes that CheckProperties finds on Update, one row per change
        /// holding previous person, next person, cost centre and transfer date. Its columns are
        /// created on first use, and Update turns each row into one history record before
        /// committing.
        /// </summary>
        private DataTable ResponsiblePersoneHasBennChanged = new DataTable();
        /// <summary>
        /// After a load, ItemUnitsView is the same object as WorkingDataTable[2], and
        /// GetDataTableItemUnits(0) hands it out. Its handlers recompute rate, Measure and unit
        /// names as cells are edited. Besides the view columns it carries the two display columns
        /// that GetProperties adds.
        /// </summary>
        public DataTable ItemUnitsView = new DataTable();
        private DataTable ItemUnitsDataTable = new DataTable();
        /// <summary>
        /// Field definitions of the unit view, read from OA_ViewFields in slot 5 and public so a
        /// caller can read them alongside ItemUnitsView.
        /// </summary>
        public DataTable ItemUnitsFieldsDataTable = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();

        //Database table- and view name
        public String ViewName = "ViewOA_Items";
        /// <summary>
        /// TableName is the stored table that Update and RealDelete write, and permission checks
        /// name it together with ViewName. Lists and readability checks use ViewName. IDFieldName
        /// is the key column that every header and child query built in this class filters on.
        /// </summary>
        public String TableName = "OA_Items";
        public String IDFieldName = "OA_ItemsID";

        //SaveDataToDatabase
        public ActionTypeENUM UpdateAction;

        /// <summary>
        /// This one
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[12];
        /// <summary>
        /// This one
        /// </summary>
        private DataTable[] WorkingDataTable = new DataTable[12];

        /// <summary>
        /// A one-slot descriptor and table pair that Update uses only after commit, to reread the
        /// stored unit rows and learn their keys. Update reallocates both on every save.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseSQ = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
        private DataTable[] WorkingDataTableSQ = new DataTable[1];

        //////////////////////////////////
        // Private Class Variables
        //////////////////////////////////
        private ItemTypeENUM _ItemType;
        /// <summary>
        /// Every linked record is kept as an ID and a display text pair, such as _OA_StockUnitsID
        /// with _Unit or _OA_CurrenciesID with _Currencies. Setting either side through its
        /// property looks up the other, so the pair stays consistent. GetProperties and
        /// ClearPublicVariables write both sides directly and skip the lookups. SetProperties
        /// writes only the IDs to the header row, and the display texts are never saved.
        /// </summary>
        private int _ID = 0;
        private int _OA_StockUnitsID = 0;
        private String _Unit;
        private int _OA_StockUnitsID_SaleUnit = 0;
        private String _SaleUnit;
        private String _RegisterParentAccount;
        private int _OA_AccountsID = 0;
        private String _ItemWriteOffExpenseAccount;
        private int _OA_AccountsIDExpenseAccount = 0;
        private int _OA_CurrenciesID;
        private String _Currencies;
        private int _OA_CostUnitID;
        private String _CostUnit;
        private String _CostUnitCode;
        private String _ResponsiblePerson;
        private String _ResponsiblePersonIdentityNumber;
        private int _OA_DebitorCreditorID;
        private String _Code;
        private bool _HasDoubleRegisterUnit;
        private bool _CodeContainsWeight;
        private bool _CodeContainsQuantity;
        public String Name;
        /// <summary>
        /// CloseDate and DateOfExpiration each pair with a NULL flag. SetProperties writes the date
        /// only when its flag is false and writes NULL otherwise, so setting a date without
        /// clearing the flag changes nothing on save. GetProperties sets both the flag and the date
        /// from the row.
        /// </summary>
        public DateTime CloseDate;
        public DateTime DateOfExpiration;
        public Boolean IsDateOfExpirationNull;
        public Boolean WrittenOff;
        /// <summary>
        /// IsCloseDateNULL also drives a step in Update. For Commodity and FixedAsset items that
        /// have a register parent account, the item's own sub-account gets its Close flag set to
        /// match after the save: closed when a close date exists, open otherwise.
        /// </summary>
        public Boolean IsCloseDateNULL = true;
        public string Comment;
        public VATTypeItemENUM VATType;
        private String _InventoryNumber;
        private int _ExistingItemsCount;
        /// <summary>
        /// When true, OA_StockUnitsID_SaleUnit and SaleUnit read as the register unit while no sale
        /// unit is stored. SetProperties writes the raw field, so the fallback is only visible to
        /// readers and is never saved.
        /// </summary>
        public bool SaleUnitIfIsNullGetUnit = false;
        private String _Manufacturers;
        private int _OA_ManufacturersID;
        public String ManufacturerNumber;
        private String _ItemGroup = "";
        private String _ItemGroupCode = "";
        private int _OA_ItemGroupID;
        /// <summary>
        /// SalePrice holds the item's own price from the header row. When GetProperties is called
        /// with a positive price type that has a row for this item, the typed price and its
        /// currency replace it. SetProperties writes whatever SalePrice holds into the header's
        /// SalePrice column on Update.
        /// </summary>
        public double SalePrice;
        public double PriceIncreasePercentage;
        /// <summary>
        /// ExciseRate is stored as entered. While no excise unit is set, the excise unit it refers
        /// to reads as the register unit.
        /// </summary>
        public double ExciseRate = 0;
        private int _OA_StockUnitsID_ExciseUnit = 0;
        private String _ExciseUnit;
        /// <summary>
        /// The transfer date starts out as NULL. The Transmetted setter clears the flag, and
        /// setting IsTransmettedNULL to true resets the date. Besides being saved on the header
        /// row, a set date is copied into the history row when CheckProperties finds that the
        /// item-level person changed.
        /// </summary>
        private DateTime _Transmetted;
        private Boolean _IsTransmettedNULL = true;

        //References
        public DataSet ListDataSet = null;

        /// <summary>
        /// DB_BeginTransaction receives it by ref, and the commit and rollback calls of the same
        /// Update or RealDelete then receive the value that the begin call left.
        /// </summary>
        private bool IsExternalDBTransaction;
        /// <summary>
        /// Shared guard for the column handlers of all three views. The Change helpers raise it
        /// before writing other columns of the same row, and the handlers reset it when they
        /// finish. OnTableNewRow and the Fill_ methods raise it around their bulk writes, so none
        /// of those writes runs a handler again.
        /// </summary>
        private bool SecondSetValue;

        #region implement IDisposable

        /// <summary>
        /// Standard dispose pattern. Only the unit-view handlers are detached, and the helper
        /// objects are disposed here.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// With disposing false this does nothing. The managed branch detaches the unit-view
        /// handlers, drops the references to the tables and lists, and disposes the four helper
        /// objects. After that, members that use the tables or ActiveDatabase have nothing left to
        /// work on.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                // ItemUnitsView is set to null below, so this check lets a second Dispose call
                // skip the detach instead of dereferencing null.
                if (ItemUnitsView != null) {
                    ItemUnitsView.ColumnChanging -= new DataColumnChangeEventHandler(OnColumnChanging);
                    ItemUnitsView.TableNewRow -= new DataTableNewRowEventHandler(OnTableNewRow);
                    ItemUnitsView.RowDeleted -= new DataRowChangeEventHandler(OnRowDeleting);
                }
                WorkingDataTableForList = null;
                WorkingDataTableSQ = null;
                MeasureWorkingDataTableForList = null;
                DataTable_ = null;
                ItemUnitsView = null;
                ItemUnitsDataTable = null;
                ItemUnitsFieldsDataTable = null;
                DataTableForCheckProps = null;
                ListDataSet = null;
                ResponsiblePersoneHasBennChanged = null;
                MyTools.Dispose();
                MyDORVOTRO_Tools.Dispose();
                MyItemChangeOfResponsiblePerson.Dispose();
                BOTools.Dispose();
            }
        }
        #endregion


        //******************************************************
        // Visible property with setup checking
        //******************************************************
        public String Code {
            get { return _Code; }
            // Newlines are stripped. A null value throws.
            set { _Code = value.Replace(Environment.NewLine, ""); }
        }
        /// <summary>
        /// Assigning the value it already holds returns at once, so repeating the current flag
        /// never touches the licence or logs an error. A real change reads ActiveDatabase, which
        /// must already be set by a load or AddNew.
        /// </summary>
        public bool HasDoubleRegisterUnit {
            get { return _HasDoubleRegisterUnit; }
            set
            {
                if (_HasDoubleRegisterUnit != value)
                {
                    // Double register units need the managerial licence. Without it the change is
                    // logged as an error and ignored.
                    if (ActiveDatabase.LicenseManagerialAccounting == 1)
                    {
                        _HasDoubleRegisterUnit = value;
                    }
                    else
                    {
                        ActiveDatabase.ErrorAdd(51214, "",
                                                RecordVisualizer() + "[HasDoubleRegisterUnit]=" +
                                                value.ToString(), MyDORVOTRO_Tools.ErrorCommand,
                                                ErrorTypeENUM.ErrorType_Error,
                                                System.IO.Path.GetFileName(
                                                    System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                GetType().Name, "Update", "JaldaDor");
                    }
                }
            }
        }
        /// <summary>
        /// Padding happens only when the flag is set to true, and it uses the code held at that
        /// moment, so Code must be assigned before the flag. Assigning Code afterwards stores it
        /// unpadded. Setting the flag to false changes neither the code nor the quantity flag.
        /// </summary>
        public bool CodeContainsWeight {
            get { return _CodeContainsWeight; }
            set
            {
                _CodeContainsWeight = value;
                if (_CodeContainsWeight)
                {
                    // Normalises the code to the 7-character weight form: "1" followed by the item
                    // number left-padded with zeros to 6 digits. "45" becomes "1000045". A
                    // 7-character code loses its first character before padding, so "2000045"
                    // becomes "1000045". A longer code is only cut to its first 7 characters and
                    // keeps its own leading character.
                    if (_Code.Length <= 7)
                    {
                        if (_Code.Length == 7)
                        {
                            _Code = _Code.Substring(1, 6);
                        }
                        // Zeros fill the part after the prefix up to 6 digits. For example
                        // "123456" needs no zeros and becomes "1123456", "7" becomes "1000007",
                        // and an empty code becomes "1000000".
                        int QuantityOfZeros = 6 - _Code.Length;
                        _Code = "1" + new string('0', QuantityOfZeros) + _Code;
                    }
                    else
                    {
                        _Code = _Code.Substring(0, 7);
                    }
                }
                // Weight and quantity flags exclude each other, and setting one clears the other.
                if (value)
                {
                    _CodeContainsQuantity = false;
                }
            }
        }
        /// <summary>
        /// The weight and quantity setters follow one pattern with different prefixes, so the flag
        /// set last decides the leading digit. For example, with weight set the code is "1000045".
        /// Setting quantity then cuts it to "000045" and gives "2000045".
        /// </summary>
        public bool CodeContainsQuantity {
            get { return _CodeContainsQuantity; }
            set
            {
                _CodeContainsQuantity = value;
                if (_CodeContainsQuantity)
                {
                    // Same normalisation as CodeContainsWeight but with leading "2". "45" becomes
                    // "2000045".
                    if (_Code.Length <= 7)
                    {
                        if (_Code.Length == 7)
                        {
                            _Code = _Code.Substring(1, 6);
                        }
                        int QuantityOfZeros = 6 - _Code.Length;
                        _Code = "2" + new string('0', QuantityOfZeros) + _Code;
                    }
                    else
                    {
                        _Code = _Code.Substring(0, 7);
                    }
                }
                if (value)
                {
                    _CodeContainsWeight = false;
                }
            }
        }
        /// <summary>
        /// Newlines are removed as in Code, and null throws at Replace. GetProperties,
        /// CheckProperties and SetProperties call Trim on the stored value, so it has to stay
        /// non-null. ClearPublicVariables and AddNew set it to "" rather than null.
        /// </summary>
        public String InventoryNumber {
            get { return _InventoryNumber; }
            set { _InventoryNumber = value.Replace(Environment.NewLine, ""); }
        }
        /// <summary>
        /// Set by GetProperties. For lookups by code or inventory number it is the number of items
        /// sharing that key, from a separate COUNT query. For lookups by ID it is the number of
        /// header rows read. After GetByCode, a value above 1 means the code is not unique.
        /// </summary>
        public int ExistingItemsCount {
            get { return _ExistingItemsCount; }
        }
        /// <summary>
        /// The ID is stored first and the unit name loaded after, so an unknown ID stays stored
        /// with an empty name and only an error is logged. ID 0 logs nothing, and CheckProperties
        /// later refuses any save whose register unit is 0.
        /// </summary>
        public int OA_StockUnitsID {
            get { return _OA_StockUnitsID; }
            set
            {
                _OA_StockUnitsID = value;
                _Unit = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits", "[OA_StockUnitsID]=" + value.ToString(),
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // A blank unit name can also be a real unit with an empty name, so the ID is
                // checked separately before an error is logged.
                if (_Unit == "" && value != 0)
                {
                    string s = MyDORVOTRO_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "[OA_StockUnitsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (s == "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "",
                            RecordVisualizer() + "[OA_StockUnitsID]=" + value.ToString(),
                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name,
                            "set property", "JaldaDor");
                    }
                }
            }
        }
        public int OA_StockUnitsID_SaleUnit {
            get
            {
                // With SaleUnitIfIsNullGetUnit set, an unset sale unit reads as the register unit.
                if ( _OA_StockUnitsID_SaleUnit == 0 && SaleUnitIfIsNullGetUnit)
                {
                    return  _OA_StockUnitsID;
                }
                return _OA_StockUnitsID_SaleUnit;
            }
            set
            {
                // Zero clears the sale unit without a query. A non-zero ID is stored before its
                // name is looked up, and a second lookup by ID tells an unknown unit apart from a
                // unit with a blank name before anything is logged.
                if (value == 0)
                {
                    _OA_StockUnitsID_SaleUnit = 0;
                    _SaleUnit = "";
                }
                else
                {
                    _OA_StockUnitsID_SaleUnit = value;
                    _SaleUnit = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits", "[OA_StockUnitsID]=" + value.ToString(),
                                                      ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                      ActiveDatabase.CommandTimeout,
                                                      ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (_SaleUnit == "" && value != 0)
                    {
                        string s = MyDORVOTRO_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits",
                                                         "[OA_StockUnitsID]=" + value.ToString(),
                                                         ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                         ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans,
                                                         ActiveDatabase.oTrans);
                        if (s == "")
                        {
                            ActiveDatabase.ErrorAdd(51190, "",
                                                    RecordVisualizer() + "[OA_StockUnitsID]=" +
                                                    value.ToString(), MyDORVOTRO_Tools.ErrorCommand,
                                                    ErrorTypeENUM.ErrorType_Error,
                                                    System.IO.Path.GetFileName(
                                                        System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                    GetType().Name,
                                                    "Sale_OA_StockUnitsID", "JaldaDor");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Unlike the unit setters there is no second lookup by ID, so every non-zero ID whose
        /// currency text comes back empty is logged. ClearPublicVariables runs this setter with 0,
        /// which queries the database but logs nothing.
        /// </summary>
        public int OA_CurrenciesID {
            get { return _OA_CurrenciesID; }
            set
            {
                _OA_CurrenciesID = value;
                _Currencies = MyDORVOTRO_Tools.GetValue("Currency", "OA_Currencies", "[OA_CurrenciesID]=" + value.ToString(),
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (_Currencies == "" && value != 0)
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CurrenciesID]=" + value.ToString(),
                                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                            System.IO.Path.GetFileName(
                                                System.Reflection.Assembly.GetExecutingAssembly().Location),
                                            GetType().Name, "OA_CurrenciesID", "JaldaDor");
                }
            }
        }
        /// <summary>
        /// The name is matched exactly through an N'...' literal with single quotes doubled. For
        /// example "EUR" builds [Currency]=N'EUR', and A'B becomes N'A''B'. An unknown non-blank
        /// name keeps the typed text with ID 0 and logs an error. A blank name logs nothing.
        /// </summary>
        public String Currencies {
            get { return _Currencies; }
            set
            {
                _Currencies = value;
                _OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_CurrenciesID", "OA_Currencies", "[Currency]=N'" + value.Replace("'", "''") + "'",
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (_OA_CurrenciesID == 0 && value.Trim() != "")
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[Currency]=" + value,
                                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                            System.IO.Path.GetFileName(
                                                System.Reflection.Assembly.GetExecutingAssembly().Location),
                                            GetType().Name, "Currencies", "JaldaDor");
                }
            }
        }
        /// <summary>
        /// On the licensed path with a non-zero ID, one query loads ID, name and code together, so
        /// all three fields always come from the same row. An unknown ID keeps the previous cost
        /// unit and logs an error. Without a licence the value is never stored, even when it is
        /// accepted without an error.
        /// </summary>
        public int OA_CostUnitID {
            get { return _OA_CostUnitID; }
            set
            {
                // Cost units can be set only with the managerial or budget licence. Without one,
                // only the current value, the database default or 0 are accepted silently.
                if (ActiveDatabase.LicenseManagerialAccounting == 1 || ActiveDatabase.LicenseBudgetAccounting == 1)
                {
                    if (value == 0)
                    {
                        _OA_CostUnitID = 0;
                        _CostUnit = "";
                        _CostUnitCode = "";
                    }
                    else
                    {
                        DataTable Table = new DataTable();
                        MyDORVOTRO_Tools.FillDataTableFromDatabase(
                            "SELECT [OA_CostUnitID],[Name],[Code] FROM [OA_CostUnit] WHERE [OA_CostUnitID]=" +
                            value.ToString(), Table, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                            ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                        if (Table.Rows.Count != 0)
                        {
                            _OA_CostUnitID = MyDORVOTRO_Tools.GetIntValue(Table.Rows[0]["OA_CostUnitID"].ToString());
                            _CostUnit = MyDORVOTRO_Tools.GetStringValue(Table.Rows[0]["Name"].ToString());
                            _CostUnitCode = MyDORVOTRO_Tools.GetStringValue(Table.Rows[0]["Code"].ToString());
                        }
                        else
                        {
                            ActiveDatabase.ErrorAdd(51190, "",
                                                    RecordVisualizer() + "[OA_CostUnitID]=" +
                                                    value.ToString(), MyDORVOTRO_Tools.ErrorCommand,
                                                    ErrorTypeENUM.ErrorType_Error,
                                                    System.IO.Path.GetFileName(
                                                        System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                    GetType().Name, "OA_CostUnitID", "JaldaDor");
                        }
                        Table = null;
                    }
                }
                else
                {
                    if (value != _OA_CostUnitID && value != ActiveDatabase.OA_CostUnitID && value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51214, "", RecordVisualizer() + "[OA_CostUnitID]=" + value.ToString(),
                                                MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                                System.IO.Path.GetFileName(
                                                    System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                GetType().Name, "Update", "JaldaDor");
                    }
                }
            }
        }
        /// <summary>
        /// Same rules as OA_CostUnitID, except the cost unit is found by its exact name. Without a
        /// licence nothing is stored. The text is only compared with the current name and
        /// ActiveDatabase.RegisterCostUnit to decide whether an error is logged.
        /// </summary>
        public String CostUnit {
            get { return _CostUnit; }
            set
            {
                if (ActiveDatabase.LicenseManagerialAccounting == 1 || ActiveDatabase.LicenseBudgetAccounting == 1)
                {
                    if (value == "")
                    {
                        _OA_CostUnitID = 0;
                        _CostUnit = "";
                        _CostUnitCode = "";
                    }
                    else
                    {
                        DataTable Table = new DataTable();
                        MyDORVOTRO_Tools.FillDataTableFromDatabase(
                            "SELECT [OA_CostUnitID],[Name],[Code] FROM [OA_CostUnit] WHERE [Name]=N'" +
                            value.Replace("'", "''") + "'", Table, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                            ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                        if (Table.Rows.Count != 0)
                        {
                            _OA_CostUnitID = MyDORVOTRO_Tools.GetIntValue(Table.Rows[0]["OA_CostUnitID"].ToString());
                            _CostUnit = MyDORVOTRO_Tools.GetStringValue(Table.Rows[0]["Name"].ToString());
                            _CostUnitCode = MyDORVOTRO_Tools.GetStringValue(Table.Rows[0]["Code"].ToString());
                        }
                        else
                        {
                            ActiveDatabase.ErrorAdd(51190, "",
                                                    RecordVisualizer() + "[OA_CostUnitID]=" +
                                                    value.ToString(), MyDORVOTRO_Tools.ErrorCommand,
                                                    ErrorTypeENUM.ErrorType_Error,
                                                    System.IO.Path.GetFileName(
                                                        System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                    GetType().Name, "OA_CostUnitID", "JaldaDor");
                        }
                        Table = null;
                    }
                }
                else
                {
                    if (value.Replace("'", "''") != _CostUnit && value.Replace("'", "''") != ActiveDatabase.RegisterCostUnit &&
                        value.Replace("'", "''") != "")
                    {
                        ActiveDatabase.ErrorAdd(51214, "", RecordVisualizer() + "[CostUnit]=" + value.ToString()
                                            , MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                            System.IO.Path.GetFileName(
                                                System.Reflection.Assembly.GetExecutingAssembly().Location),
                                            GetType().Name, "Update", "JaldaDor");
                    }
                }
            }
        }
        public String CostUnitCode {
            get { return _CostUnitCode; }
            set
            {
                // An empty code is ignored rather than clearing the cost unit, unlike CostUnit
                // where "" clears it.
                if (value == "")
                {
                    return;
                }
                if (ActiveDatabase.LicenseManagerialAccounting == 1 || ActiveDatabase.LicenseBudgetAccounting == 1)
                {
                    DataTable Table = new DataTable();
                    MyDORVOTRO_Tools.FillDataTableFromDatabase(
                        "SELECT [OA_CostUnitID],[Name],[Code] FROM [OA_CostUnit] WHERE [Code]=N'" +
                        value.Replace("'", "''") + "'", Table, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                            ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    // A match replaces ID, name and code together. A miss keeps the previous cost
                    // unit and logs an error.
                    if (Table.Rows.Count != 0)
                    {
                        _OA_CostUnitID = MyDORVOTRO_Tools.GetIntValue(Table.Rows[0]["OA_CostUnitID"].ToString());
                        _CostUnit = MyDORVOTRO_Tools.GetStringValue(Table.Rows[0]["Name"].ToString());
                        _CostUnitCode = MyDORVOTRO_Tools.GetStringValue(Table.Rows[0]["Code"].ToString());
                    }
                    else
                    {
                        ActiveDatabase.ErrorAdd(51190, "",
                                                RecordVisualizer() + "[OA_CostUnitID]=" + value.ToString(),
                                                MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                                System.IO.Path.GetFileName(
                                                    System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                GetType().Name, "OA_CostUnitID", "JaldaDor");
                    }
                    Table = null;
                }
                else
                {
                    if (value.Replace("'", "''") != _CostUnit && value.Replace("'", "''") != ActiveDatabase.RegisterCostUnit &&
                        value.Replace("'", "''") != "")
                    {
                        ActiveDatabase.ErrorAdd(51214, "", RecordVisualizer() + "[CostUnitCode]=" + value.ToString(),
                                                MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                                System.IO.Path.GetFileName(
                                                    System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                GetType().Name, "Update", "JaldaDor");
                    }
                }
            }
        }
        /// <summary>
        /// The typed text is stored before the lookup, so an unknown name leaves _Unit showing it
        /// while _OA_StockUnitsID is 0. Blank text logs no error. Either way CheckProperties later
        /// refuses a save whose register unit is 0.
        /// </summary>
        public String Unit {
            get { return _Unit; }
            set
            {
                _Unit = value;
                _OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "[Unit]=N'" + value.Replace("'", "''") + "'",
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) );
                if (_OA_StockUnitsID == 0 && value.Trim() != "")
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[Unit]=" + value,
                                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                            System.IO.Path.GetFileName(
                                                System.Reflection.Assembly.GetExecutingAssembly().Location),
                                            GetType().Name, "set property", "JaldaDor");
                }
            }
        }
        public String SaleUnit {
            get
            {
                if (_OA_StockUnitsID_SaleUnit == 0 && SaleUnitIfIsNullGetUnit)
                {
                    return _Unit;
                }
                return _SaleUnit;
            }
            set
            {
                // Blank or whitespace text clears both sides without a query, so an empty sale
                // unit never logs an error. Null throws at Trim.
                if (value.Trim() == "")
                {
                    _SaleUnit = "";
                    _OA_StockUnitsID_SaleUnit = 0;
                    return;
                }
                _SaleUnit = value;
                _OA_StockUnitsID_SaleUnit = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "[Unit]=N'" + value.Replace("'", "''") + "'",
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (_OA_StockUnitsID_SaleUnit == 0 && value.Trim() != "")
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[Unit]=" + value,
                                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                            System.IO.Path.GetFileName(
                                                System.Reflection.Assembly.GetExecutingAssembly().Location),
                                            GetType().Name, "SaleUnit", "JaldaDor");
                }
            }
        }
        public int OA_ManufacturersID {
            get { return _OA_ManufacturersID; }
            set
            {
                // Manufacturers need the managerial or budget licence. Setting an unchanged value
                // is always allowed.
                if (ActiveDatabase.LicenseManagerialAccounting != 1 && ActiveDatabase.LicenseBudgetAccounting != 1 && _OA_ManufacturersID != value)
                {
                    ActiveDatabase.ErrorAdd(51214, "",
                                            RecordVisualizer() + "[OA_ManufacturersID]=" + value,
                                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                            System.IO.Path.GetFileName(
                                                System.Reflection.Assembly.GetExecutingAssembly().Location),
                                            GetType().Name, "set property", "JaldaDor");
                    return;
                }
                // Past the licence check, the ID is stored and its name looked up. 0 stores no
                // manufacturer and logs nothing. An unknown non-zero ID keeps the ID with an empty
                // name and logs an error.
                _OA_ManufacturersID = value;
                _Manufacturers = MyDORVOTRO_Tools.GetValue("Name", "OA_Manufacturers", "[OA_ManufacturersID]=" + value,
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (_Manufacturers == "" && value != 0)
                {
                    ActiveDatabase.ErrorAdd(51190, "",
                                            RecordVisualizer() + "[OA_ManufacturersID]=" + value,
                                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                            System.IO.Path.GetFileName(
                                                System.Reflection.Assembly.GetExecutingAssembly().Location),
                                            GetType().Name, "set property", "JaldaDor");
                }
            }
        }
        public String Manufacturer {
            get { return _Manufacturers; }
            set
            {
                if (ActiveDatabase.LicenseManagerialAccounting != 1 && ActiveDatabase.LicenseBudgetAccounting != 1 && _Manufacturers != value)
                {
                    ActiveDatabase.ErrorAdd(51214, "",
                                            RecordVisualizer() + "[Manufacturers]=" + value,
                                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                            System.IO.Path.GetFileName(
                                                System.Reflection.Assembly.GetExecutingAssembly().Location),
                                            GetType().Name, "set property", "JaldaDor");
                    return;
                }
                // The name is stored first and its ID found by exact match. An unknown non-blank
                // name keeps the text with ID 0 and logs an error. Without a licence, only the
                // name already held can be set.
                _Manufacturers = value;
                _OA_ManufacturersID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_ManufacturersID", "OA_Manufacturers", "[Name]=N'" + (value ?? "").Replace("'", "''") + "'",
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString() );
                if (_OA_ManufacturersID == 0 && value.Trim() != "")
                {
                    ActiveDatabase.ErrorAdd(51190, "",
                                            RecordVisualizer() + "[Manufacturers]=" + value,
                                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                            System.IO.Path.GetFileName(
                                                System.Reflection.Assembly.GetExecutingAssembly().Location),
                                            GetType().Name, "set property", "JaldaDor");
                }
            }
        }
        /// <summary>
        /// Item groups need no licence. Zero clears ID, name and code. A known ID loads all three
        /// from one row. An unknown ID keeps the previous group and logs an error.
        /// </summary>
        public int OA_ItemGroupID {
            get { return _OA_ItemGroupID; }
            set
            {
                if (value == 0)
                {
                    _OA_ItemGroupID = 0;
                    _ItemGroup = "";
                    _ItemGroupCode = "";
                }
                else
                {
                    DataTable Table = new DataTable();
                    MyDORVOTRO_Tools.FillDataTableFromDatabase(
                        "SELECT [OA_ItemGroupID],[Name],[Code] FROM [OA_ItemGroup] WHERE [OA_ItemGroupID]=" +
                        value.ToString(), Table, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                        ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (Table.Rows.Count != 0)
                    {
                        _OA_ItemGroupID = MyDORVOTRO_Tools.GetIntValue(Table.Rows[0]["OA_ItemGroupID"].ToString());
                        _ItemGroup = MyDORVOTRO_Tools.GetStringValue(Table.Rows[0]["Name"].ToString());
                        _ItemGroupCode = MyDORVOTRO_Tools.GetStringValue(Table.Rows[0]["Code"].ToString());
                    }
                    else
                    {
                        ActiveDatabase.ErrorAdd(51190, "",
                                                RecordVisualizer() + "[OA_ItemGroupID]=" + value.ToString(),
                                                MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                                System.IO.Path.GetFileName(
                                                    System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                GetType().Name, "OA_ItemGroupID", "JaldaDor");
                    }
                    Table = null;
                }
            }
        }
        public String ItemGroup {
            get { return _ItemGroup; }
            set
            {
                // Empty text clears the group. Any other text must match a group name exactly, and
                // a miss keeps the previous group and logs an error.
                if (value == "")
                {
                    _OA_ItemGroupID = 0;
                    _ItemGroup = "";
                    _ItemGroupCode = "";
                }
                else
                {
                    DataTable Table = new DataTable();
                    MyDORVOTRO_Tools.FillDataTableFromDatabase(
                        "SELECT [OA_ItemGroupID],[Name],[Code] FROM [OA_ItemGroup] WHERE [Name]=N'" +
                        (value ?? "").Replace("'", "''") + "'", Table, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                        ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (Table.Rows.Count != 0)
                    {
                        _OA_ItemGroupID = MyDORVOTRO_Tools.GetIntValue(Table.Rows[0]["OA_ItemGroupID"].ToString());
                        _ItemGroup = MyDORVOTRO_Tools.GetStringValue(Table.Rows[0]["Name"].ToString());
                        _ItemGroupCode = MyDORVOTRO_Tools.GetStringValue(Table.Rows[0]["Code"].ToString());
                    }
                    else
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[ItemGroup]=" + value.ToString(),
                                                MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                                System.IO.Path.GetFileName(
                                                    System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                GetType().Name, "ItemGroup", "JaldaDor");
                    }
                    Table = null;
                }
            }
        }
        public String ItemGroupCode {
            get { return _ItemGroupCode; }
            set
            {
                // An empty group code is ignored, and the group is left unchanged.
                if (value == "")
                {
                    return;
                }
                // The group is looked up by code, and a match loads ID, name and code from the
                // same row, so setting the code also changes the name.
                DataTable Table = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase(
                    "SELECT [OA_ItemGroupID],[Name],[Code] FROM [OA_ItemGroup] WHERE [Code]=N'" +
                    (value ?? "").Replace("'", "''") + "'", Table, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (Table.Rows.Count != 0)
                {
                    _OA_ItemGroupID = MyDORVOTRO_Tools.GetIntValue(Table.Rows[0]["OA_ItemGroupID"].ToString());
                    _ItemGroup = MyDORVOTRO_Tools.GetStringValue(Table.Rows[0]["Name"].ToString());
                    _ItemGroupCode = MyDORVOTRO_Tools.GetStringValue(Table.Rows[0]["Code"].ToString());
                }
                else
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[ItemGroupCode]=" + value.ToString(),
                                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                            System.IO.Path.GetFileName(
                                                System.Reflection.Assembly.GetExecutingAssembly().Location),
                                            GetType().Name, "ItemGroupCode", "JaldaDor");
                }
                Table = null;
            }
        }
        public int OA_StockUnitsID_ExciseUnit
        {
            get
            {
                // An unset excise unit reads as the register unit.
                if (_OA_StockUnitsID_ExciseUnit == 0)
                {
                    return _OA_StockUnitsID;
                }
                return _OA_StockUnitsID_ExciseUnit;
            }
            set
            {
                // Zero clears the excise unit, after which the getter reads as the register unit.
                // A non-zero ID is stored and its name loaded, and a second lookup by ID tells an
                // unknown unit apart from one with a blank name before an error is logged.
                if (value == 0)
                {
                    _OA_StockUnitsID_ExciseUnit = 0;
                    _ExciseUnit = "";
                }
                else
                {
                    _OA_StockUnitsID_ExciseUnit = value;
                    _ExciseUnit = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits", "[OA_StockUnitsID]=" + value.ToString(),
                                                      ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                      ActiveDatabase.CommandTimeout,
                                                      ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (_ExciseUnit == "" && value != 0)
                    {
                        string s = MyDORVOTRO_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits",
                                                         "[OA_StockUnitsID]=" + value.ToString(),
                                                         ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                         ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans,
                                                         ActiveDatabase.oTrans);
                        if (s == "")
                        {
                            ActiveDatabase.ErrorAdd(51190, "",
                                                    RecordVisualizer() + "[OA_StockUnitsID]=" +
                                                    value.ToString(), MyDORVOTRO_Tools.ErrorCommand,
                                                    ErrorTypeENUM.ErrorType_Error,
                                                    System.IO.Path.GetFileName(
                                                        System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                    GetType().Name,
                                                    "Sale_OA_StockUnitsID", "JaldaDor");
                        }
                    }
                }
            }
        }
        public String ExciseUnit
        {
            get
            {
                if (_OA_StockUnitsID_ExciseUnit == 0)
                {
                    return _ExciseUnit;
                }
                return _ExciseUnit;
            }
            set
            {
                // Blank text clears both sides without a query. Other text must match a unit name
                // exactly, and an unknown name keeps the text with ID 0 and logs an error.
                if (value.Trim() == "")
                {
                    _ExciseUnit = "";
                    _OA_StockUnitsID_ExciseUnit = 0;
                    return;
                }
                _ExciseUnit = value;
                _OA_StockUnitsID_ExciseUnit = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "[Unit]=N'" + value.Replace("'", "''") + "'",
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (_OA_StockUnitsID_ExciseUnit == 0 && value.Trim() != "")
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[ExciseUnit]=" + value,
                                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                            System.IO.Path.GetFileName(
                                                System.Reflection.Assembly.GetExecutingAssembly().Location),
                                            GetType().Name, "SaleUnit", "JaldaDor");
                }
            }
        }
        public DateTime Transmetted
        {
            get { return _Transmetted; }
            set
            {
                // Assigning any date marks it present, so SetProperties writes it instead of NULL.
                // The only way back to NULL is setting IsTransmettedNULL to true.
                _Transmetted = value;
                _IsTransmettedNULL = false;
            }
        }
        public Boolean IsTransmettedNULL
        {
            get { return _IsTransmettedNULL; }
            set
            {
                // Setting NULL also resets the stored date, so Transmetted cannot keep a stale
                // value.
                if(value)
                {
                    _Transmetted = new DateTime();
                }
                _IsTransmettedNULL = value;
            }
        }
        
        /// <summary>
        /// There is no setter. The name changes only through ResponsiblePersonIdentityNumber,
        /// OA_DebitorCreditorID or a load.
        /// </summary>
        public String ResponsiblePerson {
            get { return _ResponsiblePerson; }
        }
        public String ResponsiblePersonIdentityNumber {
            get { return _ResponsiblePersonIdentityNumber; }
            set
            {
                _ResponsiblePersonIdentityNumber = value;
                // Name and ID are both looked up by the person's code. An unknown code leaves ID 0
                // and logs an error.
                _ResponsiblePerson = MyDORVOTRO_Tools.GetValue("Name", "OA_DebitorCreditor", "[Code]=N'" + (value ?? "").Replace("'", "''") + "'",
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                _OA_DebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_DebitorCreditorID", "OA_DebitorCreditor", "[Code]=N'" + (value ?? "").Replace("'", "''") + "'",
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (_OA_DebitorCreditorID == 0 && value.Trim() != "")
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[ResponsiblePersonIdentityNumber]=" + value, MyDORVOTRO_Tools.ErrorCommand,
                                            ErrorTypeENUM.ErrorType_Error,
                                            System.IO.Path.GetFileName(
                                                System.Reflection.Assembly.GetExecutingAssembly().Location),
                                            GetType().Name, "set property", "JaldaDor");
                }
            }
        }
        /// <summary>
        /// Loads name and code for the ID. An unknown non-zero ID is detected by an empty code,
        /// logged, and left stored. On Update, CheckProperties compares this ID with the stored one
        /// and records any change for the history.
        /// </summary>
        public int OA_DebitorCreditorID {
            get { return _OA_DebitorCreditorID; }
            set
            {
                _OA_DebitorCreditorID = value;
                _ResponsiblePerson = MyDORVOTRO_Tools.GetValue("Name", "OA_DebitorCreditor", "[OA_DebitorCreditorID]=" + value,
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                _ResponsiblePersonIdentityNumber = MyDORVOTRO_Tools.GetValue("Code", "OA_DebitorCreditor", "[OA_DebitorCreditorID]=" + value,
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (_ResponsiblePersonIdentityNumber == "" && value != 0)
                {
                    ActiveDatabase.ErrorAdd(51190, "",
                                            RecordVisualizer() + "[OA_DebitorCreditorID]=" + value,
                                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                            System.IO.Path.GetFileName(
                                                System.Reflection.Assembly.GetExecutingAssembly().Location),
                                            GetType().Name, "set property", "JaldaDor");
                }
            }
        }

        //*************************************************************************
        //***                 OA_QueryForList.Item() list
        //*****                        function
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// List reads keep their state in these fields between calls. ListFillData sizes and
        /// configures the descriptors, and ListRefresh can then run again on the same descriptors
        /// with a new sort or filter. The two adapters are passed by ref to every list read and to
        /// StockRegisterRate, so whatever the read helper leaves in them carries over to the next
        /// read.
        /// </summary>
        private DataTable[] WorkingDataTableForList;
        private SqlDataAdapter DBSqlDataAdapter = null;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter = null;
        
        /// <summary>
        /// Both counts come from slot 0 after a list read. They can only be read after ListFillData
        /// has created the array.
        /// </summary>
        public int PageCount {
            get { return (MySaveDataToDatabaseForList.Length > 0 ? MySaveDataToDatabaseForList[0].PageCount : 0); }
        }
        public int RowCount {
            get { return (MySaveDataToDatabaseForList.Length > 0 ? MySaveDataToDatabaseForList[0].RowCount : 0); }
        }

        /// <summary>
        /// Fills a new table without related info. The result of ListFillData is not passed on, so
        /// after a failed read the caller gets whatever table ListRefresh assigned. The database's
        /// error list is the way to tell a failure from an empty result.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0,String Filter_String = "", 
            String SORT_String = "", int PageNumber = 0, int OA_SalePriceTypesID = 0) {
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber, OA_SalePriceTypesID);
            
            return ListDataTable;
        }
        /// <summary>
        /// Get properties for specified ID   AND fiiled ListDataSet
        /// </summary>
        /// <param name="pActiveDataBase"></param>
        /// <param name="ListDataTable"></param>
        /// <param name="SELECT_TOP_RecordsCount"></param>
        /// <param name="Filter_String"></param>
        /// <param name="SORT_String"></param>
        /// <param name="GetRelatedTableInfo"></param>
        /// <returns></returns>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable,int SELECT_TOP_RecordsCount = 0, 
            String Filter_String = "", String SORT_String = "", bool GetRelatedTableInfo = false,
            int PageNumber = 0, int OA_SalePriceTypesID = 0) {
            // The database passed here becomes ActiveDatabase for the whole object, so later
            // ListRefresh calls and property setters use it too.
            ActiveDatabase = pActiveDataBase;
            if (GetRelatedTableInfo)
            {
                // Slots 2-4 hold units, locations and responsible persons. They exist only when
                // related info is requested.
                MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[5];
                WorkingDataTableForList = new DataTable[5];
            }
            else
            {
                MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
                WorkingDataTableForList = new DataTable[2];
            }
            // Slot 0 reads the item view with the caller's filter, row limit and page. ListRefresh
            // then replaces WHERE_String with the permission-checked filter and sets the sort.
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            // Slot 1 matches nothing by default, so it always returns an empty table unless
            // ListRefresh builds a price query.
            MySaveDataToDatabaseForList[1].SQL_SELECT_String = "SELECT [OA_SalePrices].[OA_CurrenciesID],[OA_SalePrices].[SalePrice],[OA_SalePrices].[OA_ItemsID],[OA_Currencies].[Currency]  "+
                    "FROM [OA_Currencies] RIGHT JOIN [OA_SalePrices]  "+
                    "ON [OA_Currencies].[OA_CurrenciesID]=[OA_SalePrices].[OA_CurrenciesID] "+
                    "WHERE 1=2 ";
            
            if (GetRelatedTableInfo) {
                MySaveDataToDatabaseForList[2].TableName = "ViewOA_ItemStockUnits";
                MySaveDataToDatabaseForList[2].ID_FieldName = "OA_ItemStockUnitsID";
                MySaveDataToDatabaseForList[2].TableIsNotForUpdate = true;
                MySaveDataToDatabaseForList[3].TableName = "ViewOA_ItemLocations";
                MySaveDataToDatabaseForList[3].ID_FieldName = "OA_ItemLocationsID";
                MySaveDataToDatabaseForList[3].TableIsNotForUpdate = true;
                MySaveDataToDatabaseForList[4].TableName = "ViewOA_ItemResponsiblePerson";
                MySaveDataToDatabaseForList[4].ID_FieldName = "OA_ItemResponsiblePersonID";
                MySaveDataToDatabaseForList[4].TableIsNotForUpdate = true;
            }
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, GetRelatedTableInfo, OA_SalePriceTypesID);
        }

        /// <summary>
        /// Needs a prior ListFillData, which creates the descriptor arrays and sets ActiveDatabase.
        /// GetRelatedTableInfo must match the value used there, because slots 2 to 4 exist only
        /// when ListFillData created five slots.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, String Filter_String,
            String SORT_String, bool GetRelatedTableInfo = false, int OA_SalePriceTypesID = 0) {
            
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            // Without read permission the list still runs, but with a filter that matches nothing,
            // so callers get the columns with no rows.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // Applies row-level permissions to the caller's filter.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);
            }

            String SQLString = "";
            if (ActiveDatabase.isDBCompactEdition)
            {
                // SQL Server Compact has no views, so the stored view text is read and used as a
                // subquery in the filters below.
                SQLString = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", 
                    ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
            }

            // Sale prices are read only for a positive price type, restricted to the listed items
            // and ordered by item so FillSalePrices can merge them.
            if (OA_SalePriceTypesID > 0)
            {
                // For example, with price type 3 on the full server the query ends with WHERE
                // [OA_SalePriceTypesID] = 3 AND OA_ItemsID IN (SELECT OA_ItemsID FROM ViewOA_Items
                // followed by the glued permission filter) ORDER BY [OA_ItemsID], so only prices
                // of listed items are read.
                MySaveDataToDatabaseForList[1].SQL_SELECT_String = "SELECT [OA_SalePrices].[OA_CurrenciesID],[OA_SalePrices].[SalePrice],[OA_SalePrices].[OA_ItemsID],[OA_Currencies].[Currency]  " +
                    "FROM [OA_Currencies] RIGHT JOIN [OA_SalePrices]  " +
                    "ON [OA_Currencies].[OA_CurrenciesID]=[OA_SalePrices].[OA_CurrenciesID] ";
                // On the compact edition the stored view text becomes a derived table aliased with
                // the view name, so the filter's column names resolve the same way they do against
                // the real view.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    MySaveDataToDatabaseForList[1].SQL_SELECT_String = MySaveDataToDatabaseForList[1].SQL_SELECT_String + "WHERE [OA_SalePriceTypesID] =  " + OA_SalePriceTypesID +
                        " AND " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM (" + SQLString + ") AS " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                else
                {
                    MySaveDataToDatabaseForList[1].SQL_SELECT_String = MySaveDataToDatabaseForList[1].SQL_SELECT_String + "WHERE [OA_SalePriceTypesID] =  " + OA_SalePriceTypesID +
                        " AND " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                MySaveDataToDatabaseForList[1].SQL_SELECT_String = MySaveDataToDatabaseForList[1].SQL_SELECT_String + " ORDER BY [OA_ItemsID]";
            }

            // Each related slot reads the children of the items that pass the main filter, through
            // the same IN subquery. They are sorted by item and then SequenceNumber, so the
            // children of one item sit next to each other in the copied tables.
            if (GetRelatedTableInfo) {
                if (ActiveDatabase.isDBCompactEdition)
                {
                    MySaveDataToDatabaseForList[2].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM (" + SQLString + ") AS " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                else
                {
                    MySaveDataToDatabaseForList[2].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                MySaveDataToDatabaseForList[2].ORDERBY_String = MyDORVOTRO_Tools.GlueORDERBY(IDFieldName + ",SequenceNumber");
                if (ActiveDatabase.isDBCompactEdition)
                {
                    MySaveDataToDatabaseForList[3].WHERE_String = "WHERE " + IDFieldName +" IN (SELECT " + IDFieldName + " FROM (" + SQLString + ") AS " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                else
                {
                    MySaveDataToDatabaseForList[3].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                MySaveDataToDatabaseForList[3].ORDERBY_String = MyDORVOTRO_Tools.GlueORDERBY(IDFieldName + ",SequenceNumber");
                if (ActiveDatabase.isDBCompactEdition)
                {
                    MySaveDataToDatabaseForList[4].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM (" + SQLString + ") AS " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                else
                {
                    MySaveDataToDatabaseForList[4].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                MySaveDataToDatabaseForList[4].ORDERBY_String = MyDORVOTRO_Tools.GlueORDERBY(IDFieldName + ",SequenceNumber");
            }
            // All slots are read in one call with mode -1, the value every read-only list and
            // check read in this class passes. The header load passes the action's value instead.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1,
                             MySaveDataToDatabaseForList,
                             WorkingDataTableForList,
                             ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                             ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans,
                             ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion)) {
                // The error is logged before the fallback read, so the caller sees the details of
                // the original failure.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription,
                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                            System.IO.Path.GetFileName(
                                System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                // After a failed read the query is repeated with an empty filter so the caller
                // still gets a table with the right columns.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                // The fallback read keeps the other slots' settings. Its own result is not
                // checked, and false is returned to the caller in any case.
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1,
                             MySaveDataToDatabaseForList,
                             WorkingDataTableForList,
                             ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                             ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans,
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
            // The caller receives the working table itself, not a copy, so the list and this
            // object share one table until the next read.
            ListDataTable = WorkingDataTableForList[0];
            // Prices are merged only for a positive price type. For other types slot 1 still holds
            // the query that matches nothing.
            if (OA_SalePriceTypesID > 0)
            {
                FillSalePrices(ref ListDataTable, WorkingDataTableForList[1]);
            }
            if (GetRelatedTableInfo) {
                fillAdditionalFields(ref ListDataTable);
            }
            return true;
        }
        
        private void FillSalePrices(ref DataTable ListDataTable, DataTable SalePrices)
        {
            // Both sides are sorted by OA_ItemsID, so each search starts where the previous match
            // ended.
            DataRow[] ListDataRows = ListDataTable.Select("", "[OA_ItemsID]");

            // SalePricesOA_ItemsID remembers the item of the previous price row, so the search
            // runs only when the item changes. WhereFrom moves forward to the last match, so each
            // later search starts there instead of at the top.
            int SalePricesOA_ItemsID = 0;
            int SalePricesOA_ItemsID1 = 0;
            int Where = -1;
            int WhereFrom = 0;
            // For example, take list items 3, 5 and 8 with price rows for 5, 5 and 8. The first 5
            // is found at index 1 and its price written. The second 5 writes over it at the same
            // index. 8 is then searched from index 1 and found at index 2. Items without a price
            // row keep their own values.
            for (int i = 0; i < SalePrices.Rows.Count; i++)
            {
                SalePricesOA_ItemsID1 = MyDORVOTRO_Tools.GetIntValue(SalePrices.Rows[i]["OA_ItemsID"].ToString());
                if (SalePricesOA_ItemsID != SalePricesOA_ItemsID1)
                {
                    SalePricesOA_ItemsID = SalePricesOA_ItemsID1;
                    Where = MyDORVOTRO_Tools.FindIDInDataTable(ListDataRows, "OA_ItemsID", SalePricesOA_ItemsID1, ref WhereFrom);
                    if (Where > -1)
                    {
                        WhereFrom =  Where ;
                    }
                }
                
                // Where keeps its value over consecutive price rows of the same item. Only the
                // last price row per item remains in the list.
                if (Where != -1)
                {
                    // The list rows are written through the columns Sale price, OA_CurrenciesID
                    // and Currency, so the list view must supply them. Writing to a missing column
                    // throws.
                    ListDataRows[WhereFrom]["Sale price"] = SalePrices.Rows[i]["SalePrice"];
                    ListDataRows[WhereFrom]["OA_CurrenciesID"] = SalePrices.Rows[i]["OA_CurrenciesID"];
                    ListDataRows[WhereFrom]["Currency"] = SalePrices.Rows[i]["Currency"];
                }
            }
            // Accepting the merged values makes them look like loaded data, so rows that only
            // received prices show no pending changes.
            ListDataTable.AcceptChanges();
        }

        /// <summary>
        /// Called only after a related-info read, so slots 2 to 4 exist. Each call builds a new
        /// ListDataSet that replaces the previous one.
        /// </summary>
        private void fillAdditionalFields(ref DataTable ListDataTable) {

            // The DataSet holds copies named Item, ItemStockUnits, ItemLocations and
            // ItemResponsiblePerson. Later reads do not change it.
            ListDataSet = new DataSet();
            // The working tables are renamed before copying, so each copy carries its name into
            // the DataSet. The renamed working tables stay in use for later reads.
            WorkingDataTableForList[0].TableName = "Item";
            WorkingDataTableForList[2].TableName = "ItemStockUnits";
            WorkingDataTableForList[3].TableName = "ItemLocations";
            WorkingDataTableForList[4].TableName = "ItemResponsiblePerson";
            ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[2].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[3].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[4].Copy());
        }

        

        /// <summary>
        /// Always  AND fiiled ListDataSet
        /// </summary>
        /// <param name="ActiveDatabase"></param>
        /// <param name="ListDataTable"></param>
        /// <param name="ViewName"></param>
        /// <param name="ID_FieldName"></param>
        /// <param name="ID_Values"></param>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, String ViewName,
                            String ID_FieldName, int ID_Values) {
            // The IDFieldName field is used here, not the parameter of the same name.
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName,
                            ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                            ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        //*****                      end function
        /// <summary>
        /// Get properties for specified ID   
        /// </summary>
        /// <param name="pInventoryNumber"></param>
        /// <param name="pActiveDataBase"></param>
        /// <param name="pIgnoreError"></param>
        /// <returns></returns>
        public bool GetByInventoryNumber(String pInventoryNumber, DataBase pActiveDataBase, bool pIgnoreError = true, int OA_SalePriceTypesID = 0) {
            // The number goes into the field first because GetProperties reads it from there.
            // ClearPublicVariables keeps it because this path passes the inventory-number flag.
            // Assigning through the property strips newlines and throws on null.
            InventoryNumber = pInventoryNumber;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, false, true, pIgnoreError, OA_SalePriceTypesID);
        }
        /// <summary>
        /// Get properties for specified Code   
        /// </summary>
        /// <param name="pCode"></param>
        /// <param name="pActiveDataBase"></param>
        /// <param name="pIgnoreError"></param>
        /// <returns></returns>
        public bool GetByCode(String pCode, DataBase pActiveDataBase, bool pIgnoreError = true, int OA_SalePriceTypesID = 0) {
            // The code goes through the property first. GetProperties then resolves it to an ID
            // and, for codes of 12 or more characters, falls back to the 7-character prefix.
            Code = pCode;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, false, false, pIgnoreError, OA_SalePriceTypesID);
        }
        /// <summary>
        /// Get properties for specified ID   
        /// </summary>
        /// <param name="pID"></param>
        /// <param name="pActiveDataBase"></param>
        /// <param name="pIgnoreError"></param>
        /// <returns></returns>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true, int OA_SalePriceTypesID = 0) {
            // The ID is set directly because ClearPublicVariables keeps _ID on lookups by ID and
            // clears Code and InventoryNumber instead.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, false, pIgnoreError, OA_SalePriceTypesID);
        }
        /// <summary>
        /// Получить ID товара по коду, если код содержит весовой код, 
        /// то в WeightOrQuantity записывается вес
        /// </summary>
        /// <param name="Code"></param>
        /// <returns></returns>
        public string GetIDAndWeightByCode(string Code, ref double WeightOrQuantity, DataBase pActiveDataBase)
        {
            // A weight or quantity barcode needs at least 12 characters. The first 7 are the item
            // code as stored for such items, and the rest carries the amount.
            if (Code.Length >= 12)
            {
                // Uses the database passed in, not ActiveDatabase, so it works on an object that
                // has loaded nothing. For example, scanning "1000045024505" searches for code
                // "1000045", and characters after the twelfth are never read.
                DataTable Table = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_ItemsID],[CodeContainsWeight],[CodeContainsQuantity] FROM [OA_Items] WHERE [Code]=N'" + Code.Trim().Substring(0, 7).Replace("'", "''") + "'", Table, pActiveDataBase.DBCeConnection, pActiveDataBase.DBConnection, pActiveDataBase.CommandTimeout,
                        pActiveDataBase.oCeTrans, pActiveDataBase.oTrans);
                if (Table.Rows.Count != 0)
                {
                    // Weight is tested before quantity, so an item with both flags stored is read
                    // as a weight item.
                    if (MyDORVOTRO_Tools.GetBooleanValue(Table.Rows[0]["CodeContainsWeight"].ToString()))
                    {
                        double KG, Gramm;
                        // A malformed amount leaves WeightOrQuantity as the caller passed it, and
                        // the item ID is still returned.
                        try
                        {
                            // Weight layout: characters 7-8 are kilograms and 9-11 are grams. For
                            // example "1000045" + "02" + "450" gives 2 + 450/1000 = 2.45.
                            KG = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Code.Trim().Substring(7, 2), 8), 0);
                            Gramm = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Code.Trim().Substring(9, 3), 8), 0);
                            WeightOrQuantity = KG + Gramm / 1000;
                        }
                        catch
                        {

                        }
                        // The ID is returned as text. Callers get "" when nothing matched and
                        // parse the result themselves.
                        string ReturnString = Table.Rows[0]["OA_ItemsID"].ToString();
                        Table = null;
                        return ReturnString;
                    }
                    else if (MyDORVOTRO_Tools.GetBooleanValue(Table.Rows[0]["CodeContainsQuantity"].ToString()))
                    {
                        try
                        {
                            // Quantity layout: characters 7-11 are a whole count. For example
                            // "2000045" + "00012" gives 12.
                            WeightOrQuantity = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Code.Trim().Substring(7, 5), 8), 0);
                        }
                        catch
                        {

                        }
                        string ReturnString = Table.Rows[0]["OA_ItemsID"].ToString();
                        Table = null;
                        return ReturnString;
                    }
                }

                Table = null;

            }
            // Returns an empty string when the code is shorter than 12 characters, when no item
            // has the 7-character prefix, or when the matched item is flagged for neither weight
            // nor quantity.
            return "";
        }

        /// <summary>
        /// Looks up an item by inventory number, trimmed and quote-escaped, and returns the first
        /// matching ID as text, or "" when none matches. Like GetIDAndWeightByCode, it uses the
        /// passed database and leaves this object's fields alone.
        /// </summary>
        public string GetIDByInventaryNumber(string InventaryNumber, DataBase pActiveDataBase)
        {
            DataTable Table = new DataTable();
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_ItemsID],[CodeContainsWeight] FROM [OA_Items] WHERE [InventaryNumber]=N'" + InventaryNumber.Trim().Replace("'", "''") + "'", Table, pActiveDataBase.DBCeConnection, pActiveDataBase.DBConnection, pActiveDataBase.CommandTimeout,
                    pActiveDataBase.oCeTrans, pActiveDataBase.oTrans);
            if (Table.Rows.Count != 0)
            {
                string ReturnString = Table.Rows[0]["OA_ItemsID"].ToString();
                Table = null;
                return ReturnString;
            }

            Table = null;
            return "";
        }


        /// <summary>
        /// Same as Get: loads the item by key in Update mode.
        /// </summary>
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true, int OA_SalePriceTypesID = 0)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, false, pIgnoreError, OA_SalePriceTypesID);
        }
        /// <summary>
        /// Get properties
        /// </summary>
        /// <param name="pUpdateAction"></param>
        /// <param name="GetInfoByID"></param>
        /// <param name="GetInfoByInventoryNumber"></param>
        /// <param name="pIgnoreError"></param>
        /// <returns></returns>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetInfoByID, bool GetInfoByInventoryNumber=false, bool pIgnoreError = true, int OA_SalePriceTypesID = 0) {
            
            // The action is stored on the object, so the SetProperties, CheckProperties and save
            // that follow use the same action unless Duplicate or RealDelete replace it.
            UpdateAction = pUpdateAction;
            // Clears all fields first, so a failed read never leaves values from a previously
            // loaded item.
            ClearPublicVariables(GetInfoByID, GetInfoByInventoryNumber);
            
            // An unreadable table returns false before any query, with the fields already cleared.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName)) {
                return false;
            }
            // Lookups by code or inventory number resolve _ID first, because every slot below
            // filters by _ID.
            if (!GetInfoByID)
            {
                // A blank key fails before any query, and no error is logged.
                if (!GetInfoByInventoryNumber && Code.Trim() == "")
                {
                    return false;
                }
                if (GetInfoByInventoryNumber && InventoryNumber.Trim() == "")
                {
                    return false;
                }
                // Looks up the key by code, or by inventory number when GetInfoByInventoryNumber
                // is set. The text is quote-escaped before being placed in the SQL.
                _ID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(IDFieldName, TableName, (!GetInfoByInventoryNumber ? "WHERE [Code]=N'" + Code.Replace("'", "''") + "'" : "WHERE [InventoryNumber]=N'" + InventoryNumber.Replace("'", "''")+"'"),
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
               // A code of 12 or more characters that found no item may be a scanned barcode, so
               // its 7-character prefix is tried too.
               if (_ID == 0 &&  !GetInfoByInventoryNumber)
                {
                   if (Code.Trim().Length >= 12)
                   {
                       _ID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(IDFieldName, TableName, "WHERE [Code]=N'" + Code.Trim().Substring(0, 7).Replace("'", "''") + "'",
                                               ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                               ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                       if (_ID == 0)
                       {
                           return false;
                       }
                   }
                   else
                   {
                       return false;
                   }
               }
               // Counts items sharing the same code or inventory number so callers can see
               // duplicates through ExistingItemsCount.
               _ExistingItemsCount = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("SELECT COUNT(*) FROM [OA_Items]"+ (!GetInfoByInventoryNumber ? "WHERE [Code]=N'" + Code.Replace("'", "''") + "'" : "WHERE [InventoryNumber]=N'" + InventoryNumber.Replace("'", "''") + "'"),
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            }
            // Clears the twelve descriptors before they are configured again. Slot 7 is configured
            // only for Add, so the reset keeps an earlier Add's configuration from carrying over
            // into a later load.
            MyDORVOTRO_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);

            // Each lookup table joins once per role under its own alias: OA_StockUnits three times
            // for the register, sale and excise units, and OA_Accounts twice for the register
            // parent and write-off expense accounts. The column aliases, such as [Register parent
            // account] and [Sale unit], are the names read back from slot 4 below.
            string SQLString = "SELECT [OA_DebitorCreditor1].[Name] AS [ResponsiblePerson],[OA_DebitorCreditor1].[Code] AS [ResponsiblePersonIdentityNumber],[OA_CostUnit1].[Name] AS [CostUnit],[OA_CostUnit1].[Code] AS [CostUnitCode]," +
                "[OA_StockUnits1].[Unit] AS [Unit],[OA_Accounts1].[Account] AS [Register parent account],[OA_Accounts2].[Account] AS [Item write-off expense account]," +
                "[OA_ItemGroup1].[Name] AS [Group],[OA_ItemGroup1].[Code] AS [GroupCode],[OA_Manufacturers1].[Name] AS [Manufacturers],[OA_Currencies1].[Currency] AS [Currency]," +
                "[OA_StockUnits2].[Unit] AS [Sale unit],[OA_StockUnits3].[Unit] AS [Excise unit] " +
                "FROM [OA_DebitorCreditor] AS [OA_DebitorCreditor1] "+
                     "RIGHT JOIN ([OA_CostUnit] AS [OA_CostUnit1] "+
                             "RIGHT JOIN ([OA_StockUnits] AS [OA_StockUnits3] "+
                                    "RIGHT JOIN ([OA_StockUnits] AS [OA_StockUnits2] "+
                                            "RIGHT JOIN  ([OA_Currencies] AS [OA_Currencies1] "+
                                                    "RIGHT JOIN  ([OA_ItemGroup] AS [OA_ItemGroup1] "+
                                                            "RIGHT JOIN  ([OA_Manufacturers] AS [OA_Manufacturers1] "+
                                                                    "RIGHT JOIN  ([OA_Accounts] AS [OA_Accounts1] "+
                                                                            "RIGHT JOIN  ([OA_Accounts] AS [OA_Accounts2] "+
                                                                                    "RIGHT JOIN  ([OA_StockUnits] AS [OA_StockUnits1] "+
                                                "RIGHT JOIN [OA_Items] ON [OA_StockUnits1].[OA_StockUnitsID]=[OA_Items].[OA_StockUnitsID]) "+
                                                " ON [OA_Accounts2].[OA_AccountsID]=[OA_Items].[OA_AccountsIDExpenseAccount]) "+
                                                " ON [OA_Accounts1].[OA_AccountsID]=[OA_Items].[OA_AccountsID]) "+
                                                " ON [OA_Manufacturers1].[OA_ManufacturersID]=[OA_Items].[OA_ManufacturersID]) "+
                                            " ON [OA_ItemGroup1].[OA_ItemGroupID]=[OA_Items].[OA_ItemGroupID]) "+
                                        " ON [OA_Currencies1].[OA_CurrenciesID]=[OA_Items].[OA_CurrenciesID]) "+
                                    " ON [OA_StockUnits2].[OA_StockUnitsID]=[OA_Items].[OA_StockUnitsID_SaleUnit])"+
                                " ON [OA_StockUnits3].[OA_StockUnitsID]=[OA_Items].[OA_StockUnitsID_ExciseUnit])"+
                            " ON [OA_CostUnit1].[OA_CostUnitID]=[OA_Items].[OA_CostUnitID])"+
                        " ON [OA_DebitorCreditor1].[OA_DebitorCreditorID]=[OA_Items].[OA_DebitorCreditorID]";

            // Slot 0 is the editable header row of OA_Items. Slots 1, 8 and 10 are the editable
            // child tables. Slots 2, 9 and 11 are their read-only display views, which the UI
            // edits and the Fill_ methods copy back.
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableName = "OA_ItemStockUnits";
            MySaveDataToDatabase[1].ID_FieldName = "OA_ItemStockUnitsID";
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[1].ViewForPermission = "ViewOA_ItemStockUnits";

            MySaveDataToDatabase[2].TableName = "ViewOA_ItemStockUnits";
            MySaveDataToDatabase[2].ID_FieldName = "OA_ItemStockUnitsID";
            MySaveDataToDatabase[2].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[2].TableIsNotForUpdate = true;

            MySaveDataToDatabase[3].TableName = "OA_StockUnits";
            MySaveDataToDatabase[3].ID_FieldName = "OA_StockUnitsID";
            // Slot 3 reads the register unit's name directly, so _Unit is correct even when slot 4
            // returns no row.
            MySaveDataToDatabase[3].WHERE_String = "WHERE OA_StockUnitsID IN (SELECT OA_StockUnitsID FROM OA_Items WHERE " + IDFieldName + " = " + _ID + ")";
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;

            // Slot 4 resolves every foreign key to its display text in one query. The RIGHT JOINs
            // keep the item row even when a reference is empty.
            MySaveDataToDatabase[4].SQL_SELECT_String = SQLString + " WHERE [OA_Items]." + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[4].TableIsNotForUpdate = true;

            //Тип полей цифровых 
            MySaveDataToDatabase[5].TableName = "OA_ViewFields";
            MySaveDataToDatabase[5].ID_FieldName = "OA_ViewFieldsID";
            // Slot 5 holds the field definitions of the unit view, exposed as
            // ItemUnitsFieldsDataTable.
            MySaveDataToDatabase[5].WHERE_String = "OA_ViewsID in (SELECT OA_ViewsID FROM OA_Views WHERE ViewName ='ViewOA_ItemStockUnits')";
            MySaveDataToDatabase[5].TableIsNotForUpdate = true;

            MySaveDataToDatabase[6].TableIsNotForUpdate = true;

            // Slot 6 is the sale price for the requested price type. With type 0 it is used only
            // if such rows exist, and line 1441 ignores it anyway.
            MySaveDataToDatabase[6].SQL_SELECT_String = "SELECT [OA_SalePrices].[OA_CurrenciesID],[OA_SalePrices].[SalePrice],[OA_Currencies].[Currency]  FROM [OA_Currencies] RIGHT JOIN [OA_SalePrices]  ON [OA_Currencies].[OA_CurrenciesID]=[OA_SalePrices].[OA_CurrenciesID]  " +
                "WHERE [OA_SalePrices].[OA_ItemsID] = "+ _ID + " AND [OA_SalePriceTypesID]=" + OA_SalePriceTypesID;
            MySaveDataToDatabase[7].TableIsNotForUpdate = true;
            // Slot 7 is queried only for a new item. Its MAX key plus one becomes the suggested
            // default code.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                MySaveDataToDatabase[7].TableName = TableName;
                MySaveDataToDatabase[7].ID_FieldName = IDFieldName;
                // MAX returns one unnamed column, which is why the result is read by index 0
                // below. On an empty table it gives NULL.
                MySaveDataToDatabase[7].SQL_SELECT_String = "SELECT MAX(" + IDFieldName + ") FROM " + TableName;
                MySaveDataToDatabase[7].TableIsNotForUpdate = true;
            }

            MySaveDataToDatabase[8].TableName = "OA_ItemLocations";
            MySaveDataToDatabase[8].ID_FieldName = "OA_ItemLocationsID";
            MySaveDataToDatabase[8].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[8].ORDERBY_String = "SequenceNumber";
            MySaveDataToDatabase[8].ViewForPermission = "ViewOA_ItemLocations";

            MySaveDataToDatabase[9].TableName = "ViewOA_ItemLocations";
            MySaveDataToDatabase[9].ID_FieldName = "OA_ItemLocationsID";
            MySaveDataToDatabase[9].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[9].ORDERBY_String = "SequenceNumber";
            MySaveDataToDatabase[9].TableIsNotForUpdate = true;

            MySaveDataToDatabase[10].TableName = "OA_ItemResponsiblePerson";
            MySaveDataToDatabase[10].ID_FieldName = "OA_ItemResponsiblePersonID";
            MySaveDataToDatabase[10].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[10].ORDERBY_String = "SequenceNumber";
            MySaveDataToDatabase[10].ViewForPermission = "ViewOA_ItemResponsiblePerson";

            MySaveDataToDatabase[11].TableName = "ViewOA_ItemResponsiblePerson";
            MySaveDataToDatabase[11].ID_FieldName = "OA_ItemResponsiblePersonID";
            MySaveDataToDatabase[11].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[11].ORDERBY_String = "SequenceNumber";
            MySaveDataToDatabase[11].TableIsNotForUpdate = true;

            // The action's enum value is passed as the read mode. For Add, the header table comes
            // back without data rows.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(UpdateAction.GetHashCode(),
                                                   MySaveDataToDatabase,
                                                   WorkingDataTable,
                                                   ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                                                   ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription,
                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }
            // The working tables are used as they are, so the header row, the stored child tables
            // and the views the caller edits are the same objects the save later receives through
            // WorkingDataTable.
            DataTable_ = WorkingDataTable[0];
            ItemUnitsDataTable = WorkingDataTable[1];
            ItemUnitsView = WorkingDataTable[2];
            // Handlers are attached on every load. Dispose removes only the unit-view handlers.
            ItemUnitsView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
            ItemUnitsView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);
            // " " and "Register unit" are display-only columns, filled below, so a grid can show
            // "1 box = 12 pcs".
            ItemUnitsView.Columns.Add(" ", typeof(string));
            ItemUnitsView.Columns.Add("Register unit", typeof(string));
            DataTableLocations = WorkingDataTable[8];
            DataTableLocationsView = WorkingDataTable[9];
            // The location and responsible-person views get their own handlers, which fill names
            // and linked IDs as the caller changes a location, cost centre or person.
            DataTableLocationsView.TableNewRow += new DataTableNewRowEventHandler(OnLocationTableNewRow);
            DataTableLocationsView.ColumnChanging += new DataColumnChangeEventHandler(OnLocationColumnChanging);
            DataTableResponsiblePerson = WorkingDataTable[10];
            DataTableResponsiblePersonView = WorkingDataTable[11];
            DataTableResponsiblePersonView.TableNewRow += new DataTableNewRowEventHandler(OnResponsiblePersonTableNewRow);
            DataTableResponsiblePersonView.ColumnChanging += new DataColumnChangeEventHandler(OnResponsiblePersonColumnChanging);
            // A missing item is an error unless it is a new one. With pIgnoreError the failure is
            // silent, and the caller only gets false.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0) {
                if (!pIgnoreError) {
                    // The error detail shows the key that was used: the ID for lookups by ID, and
                    // otherwise the code, also for lookups by inventory number.
                    ActiveDatabase.ErrorAdd(51051, "", GetInfoByID ? IDFieldName + " = " + _ID : "[Code]=" + Code, "", ErrorTypeENUM.ErrorType_Error,
                                                System.IO.Path.GetFileName(
                                                    System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                GetType().Name, "GetProperties", "JaldaDor");
                }
                return false;
            }

            // For Delete no field is copied out of the row. RealDelete needs only the loaded
            // tables and the key.
            if (UpdateAction == ActionTypeENUM.ActionType_Update && DataTable_.Rows.Count != 0) {
                if (GetInfoByID)
                {
                    _ExistingItemsCount = DataTable_.Rows.Count;
                }
                // The key is read back from the row, so a lookup by code or inventory number ends
                // with the stored ID.
                _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                // Assigned through the property so the newline-stripping in the setter applies.
                Code = DataTable_.Rows[0]["Code"].ToString().Trim();

                // Flags are written to the backing fields, not through the setters, so loading
                // skips the licence check and the code padding.
                _CodeContainsWeight = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["CodeContainsWeight"].ToString().Trim());
                _CodeContainsQuantity = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["CodeContainsQuantity"].ToString().Trim());
                _HasDoubleRegisterUnit = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["HasDoubleRegisterUnit"].ToString().Trim());
                Name = DataTable_.Rows[0]["Name"].ToString().Trim();
                _OA_AccountsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_AccountsID"].ToString().Trim());
                _OA_AccountsIDExpenseAccount = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_AccountsIDExpenseAccount"].ToString().Trim());
                _OA_ItemGroupID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_ItemGroupID"].ToString().Trim());
                _OA_ManufacturersID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_ManufacturersID"].ToString().Trim());
                // Assigned through the property, so newlines are removed on load as well.
                InventoryNumber = MyDORVOTRO_Tools.GetStringValue(DataTable_.Rows[0]["InventoryNumber"].ToString().Trim());
                Comment = DataTable_.Rows[0]["Comment"].ToString().Trim();
                if (String.IsNullOrEmpty(DataTable_.Rows[0]["Transmetted"].ToString()))
                {
                    _IsTransmettedNULL = true;
                    _Transmetted = new DateTime();
                }
                else
                {
                    _IsTransmettedNULL = false;
                    // A non-empty value here is assumed to be a DateTime, because it is cast
                    // directly.
                    _Transmetted = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["Transmetted"]);
                }
                SalePrice = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["SalePrice"].ToString().Trim(), 8);
                PriceIncreasePercentage = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["PriceIncreasePercentage"].ToString().Trim(), 8);
                // IDs are taken from the header row here and their display texts from slot 4
                // below, so no lookup query runs per field.
                _OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CurrenciesID"].ToString().Trim());
                _OA_CostUnitID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostUnitID"].ToString().Trim());
                // A NULL unit column keeps the 0 set by ClearPublicVariables instead of failing in
                // int.Parse.
                if (!DBNull.Value.Equals(DataTable_.Rows[0]["OA_StockUnitsID"]))
                {
                    _OA_StockUnitsID = int.Parse(DataTable_.Rows[0]["OA_StockUnitsID"].ToString());
                }
                if (!DBNull.Value.Equals(DataTable_.Rows[0]["OA_StockUnitsID_SaleUnit"]))
                {
                    _OA_StockUnitsID_SaleUnit = int.Parse(DataTable_.Rows[0]["OA_StockUnitsID_SaleUnit"].ToString()); ;
                }
                if (!DBNull.Value.Equals(DataTable_.Rows[0]["OA_StockUnitsID_ExciseUnit"]))
                {
                    _OA_StockUnitsID_ExciseUnit = int.Parse(DataTable_.Rows[0]["OA_StockUnitsID_ExciseUnit"].ToString()); ;
                }
                ExciseRate = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["ExciseRate"].ToString().Trim(), 8);
                // Item type and VAT type are cast from integers without a range check. ChecEnums
                // rejects undefined values before any save.
                _ItemType = (ItemTypeENUM)MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ItemType"].ToString());
                WrittenOff = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["WrittenOff"].ToString().Trim());
                VATType = (VATTypeItemENUM)MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["VATType"].ToString());
                ManufacturerNumber = MyDORVOTRO_Tools.GetStringValue(DataTable_.Rows[0]["ManufacturerNumber"].ToString());
                _OA_DebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_DebitorCreditorID"].ToString().Trim());

                // Display names come from the joined row, so no per-field lookups are needed and
                // the setters' error reporting is bypassed.
                if (WorkingDataTable[4].Rows.Count != 0)
                {
                    _ItemGroup = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[4].Rows[0]["Group"].ToString());
                    _ItemGroupCode  = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[4].Rows[0]["GroupCode"].ToString());
                    _Manufacturers = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[4].Rows[0]["Manufacturers"].ToString());
                    _Currencies = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[4].Rows[0]["Currency"].ToString());
                    _CostUnit = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[4].Rows[0]["CostUnit"].ToString());
                    _CostUnitCode = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[4].Rows[0]["CostUnitCode"].ToString());
                    _RegisterParentAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[4].Rows[0]["Register parent account"].ToString());
                    _ItemWriteOffExpenseAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[4].Rows[0]["Item write-off expense account"].ToString());
                    _Unit = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[4].Rows[0]["Unit"].ToString());
                    _SaleUnit = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[4].Rows[0]["Sale unit"].ToString());
                    _ExciseUnit = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[4].Rows[0]["Excise unit"].ToString());
                    _ResponsiblePerson = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[4].Rows[0]["ResponsiblePerson"].ToString());
                    _ResponsiblePersonIdentityNumber = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[4].Rows[0]["ResponsiblePersonIdentityNumber"].ToString());
                }

                // A price for a specific price type overrides the item's own SalePrice and
                // currency.
                if (OA_SalePriceTypesID > 0 && WorkingDataTable[6].Rows.Count != 0)
                {
                    SalePrice = MyDORVOTRO_Tools.GetDoubleValue(WorkingDataTable[6].Rows[0]["SalePrice"].ToString().Trim(), 8);
                    _Currencies = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[6].Rows[0]["Currency"].ToString());
                    _OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[6].Rows[0]["OA_CurrenciesID"].ToString().Trim());
                }
                // Empty text, which is how a NULL cell prints, marks the date as absent. Otherwise
                // the cell is cast to DateTime. The expiration date below follows the same rule.
                if (String.IsNullOrEmpty(DataTable_.Rows[0]["CloseDate"].ToString()))
                {
                    IsCloseDateNULL = true;
                    CloseDate = new DateTime();
                }
                else
                {
                    IsCloseDateNULL = false;
                    CloseDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["CloseDate"]);
                }
                if (String.IsNullOrEmpty(DataTable_.Rows[0]["DateOfExpiration"].ToString()))
                {
                    IsDateOfExpirationNull = true;
                    DateOfExpiration = new DateTime();
                }
                else
                {
                    IsDateOfExpirationNull = false;
                    DateOfExpiration = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["DateOfExpiration"]);
                }
            }
            else if (UpdateAction == ActionTypeENUM.ActionType_Insert) {
                // A new item defaults to the first stock unit returned by a one-row list.
                StockUnits MyStockUnits = new StockUnits();
                // Requests a list limited to one row and takes the first unit it returns. With no
                // units at all the register unit stays 0, and the save is refused later.
                DataTable TempDataTable = MyStockUnits.GetDataTable(ActiveDatabase, 1);
                if (TempDataTable.Rows.Count > 0)
                {
                    _OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(TempDataTable.Rows[0]["OA_StockUnitsID"].ToString());
                    _Unit = MyDORVOTRO_Tools.GetStringValue(TempDataTable.Rows[0]["Unit"].ToString());
                }
                if (WorkingDataTable[7].Rows.Count > 0)
                {
                    // For example, with highest key 57 the proposed code is "58". The code is not
                    // checked for uniqueness here. CheckCodeExistance does that when the item is
                    // saved.
                    Code = (MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[7].Rows[0][0].ToString()) + 1).ToString();
                }
                TempDataTable = null;
                MyStockUnits.Dispose();
                MyStockUnits = null;
            }

            // This overrides the joined unit name with the direct read from slot 3 whenever it is
            // not NULL.
            if (WorkingDataTable[3].Rows.Count > 0 && !DBNull.Value.Equals(WorkingDataTable[3].Rows[0]["Unit"]))
            {
                _Unit = WorkingDataTable[3].Rows[0]["Unit"].ToString().Trim();
            }
            // Every unit row shows "=" and the current register unit beside its own unit.
            for (int i = 0; i < ItemUnitsView.Rows.Count; i++)
            {
                ItemUnitsView.Rows[i][" "] = "=";
                ItemUnitsView.Rows[i]["Register unit"] = _Unit;
            }
            // The unit field definitions are replaced only after a successful read, so a failed
            // load keeps the previous ones.
            ItemUnitsFieldsDataTable = WorkingDataTable[5];
            return true;
        }
        private void OnResponsiblePersonColumnChanging(object sender, System.Data.DataColumnChangeEventArgs args)
        {

            // SecondSetValue stops re-entry. The handlers below write other columns of the same
            // row, which would fire this event again.
            if (SecondSetValue)
            {
                return;
            }
            try
            {
                // Only these three columns trigger lookups. Edits to other columns, such as the
                // transfer date, pass through unchecked.
                switch (args.Column.ColumnName)
                {
                    case "OA_CostCentreID":
                        if (!ChangeOA_CostCentreIDResponsiblePerson(args.ProposedValue.ToString(), args.Row))
                        {
                            // On a rejected value the old value is restored as the proposed one,
                            // so the edit is undone rather than thrown.
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;
                    case "Cost centre":
                        if (!SetCostCentreResponsiblePerson(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;
                    case "OA_DebitorCreditorID":
                        if (!ChangeOA_DebitorCreditorIDResponsiblePerson(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;
                }
            }
            catch
            {
            }
            // The flag is always reset on exit, even after an exception swallowed above, so later
            // edits are handled again.
            SecondSetValue = false;
      }
        /// <summary>
        /// Fills the Cost centre name from the chosen ID. For example, value "7" writes cost centre
        /// 7's name. An unknown ID logs an error and returns false, and the handler then restores
        /// the old ID.
        /// </summary>
        private bool ChangeOA_CostCentreIDResponsiblePerson(String NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            // 0 or blank clears the linked cost centre name rather than looking it up.
            if (NewValue == "0" || NewValue.Trim() == "")
            {
                CurrentRow["Cost centre"] = "";
                return true;
            }
            String S = "";
            // The value goes through GetIntValue and back to text, so only an integer reaches the
            // SQL.
            S = MyDORVOTRO_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID = " + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(),
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (S == "")
            {
                ActiveDatabase.ErrorAdd(51053, "", RecordVisualizer() + "<T>OA_CostCentreID=</T>" + NewValue, "", ErrorTypeENUM.ErrorType_Error,
                                     System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),GetType().Name,
                                          "ChangeOA_CostCentreIDResponsiblePerson", "JaldaDor");
                return false;
            }
            CurrentRow["Cost centre"] = S;
            return true;
        }

        /// <summary>
        /// Resolves a typed cost centre name to its ID in the same row. A miss logs an error and
        /// returns false, and the handler then keeps the old name.
        /// </summary>
        private bool SetCostCentreResponsiblePerson(String NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            // A blank name clears the ID to NULL. Otherwise the name must match an existing cost
            // centre.
            if (NewValue.Trim() == "")
            {
                CurrentRow["OA_CostCentreID"] = DBNull.Value;
                return true;
            }
            String S = "";
            S = MyDORVOTRO_Tools.GetValue("OA_CostCentreID", "OA_CostCentre", "Name =N'" + NewValue.Replace("'", "''") + "'",
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (S == "")
            {
                ActiveDatabase.ErrorAdd(51052, "", RecordVisualizer() + "<T>Cost centre</T>= [" + NewValue + "]", "", ErrorTypeENUM.ErrorType_Error,
                                     System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),GetType().Name,
                                          "SetCostCentreResponsiblePerson", "JaldaDor");
                return false;
            }
            // The lookup returns the key as text, so it is parsed back to int for the column.
            CurrentRow["OA_CostCentreID"] = int.Parse(S);
            return true;
        }

        /// <summary>
        /// Fills the Responsible person name from the chosen person ID. An unknown ID logs an
        /// error, and the handler keeps the old ID.
        /// </summary>
        private bool ChangeOA_DebitorCreditorIDResponsiblePerson(String NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            // 0 or blank clears the person's display name.
            if (NewValue == "0" || NewValue.Trim() == "")
            {
                CurrentRow["Responsible person"] = "";
                return true;
            }
            String S = "";
            S = MyDORVOTRO_Tools.GetValue("Name", "OA_DebitorCreditor", "OA_DebitorCreditorID = " + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(),
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (S == "")
            {
                ActiveDatabase.ErrorAdd(51053, "", RecordVisualizer() + "<T>OA_DebitorCreditorID=</T>" + NewValue, "", ErrorTypeENUM.ErrorType_Error,
                                     System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),GetType().Name,
                                          "ChangeOA_DebitorCreditorIDResponsiblePerson", "JaldaDor");
                return false;
            }
            CurrentRow["Responsible person"] = S;
            return true;
        }


        /// <summary>
        /// Only the location ID column is watched. It works like the responsible-person handler,
        /// including the re-entry guard and restoring the old value when the lookup fails.
        /// </summary>
        private void OnLocationColumnChanging(object sender, System.Data.DataColumnChangeEventArgs args) {
            if (SecondSetValue) {
                return;
            }
            try {
                switch (args.Column.ColumnName) {
                    case "OA_CostCentreLocationsID":
                        if (!ChangeOA_CostCentreLocationsID(args.ProposedValue.ToString(), args.Row)) {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;
                }
            }
            catch {
            }
            SecondSetValue = false;
     } 
        private bool ChangeOA_CostCentreLocationsID(String NewValue, DataRow CurrentRow) {
            SecondSetValue = true;
            int ID = MyDORVOTRO_Tools.GetIntValue(NewValue);
            // 0 or non-numeric input clears the location and its cost centre together, so the row
            // never keeps half of the link.
            if (ID == 0) {
                CurrentRow["OA_CostCentreLocationsID"] = DBNull.Value;
                CurrentRow["Location"] = "";
                CurrentRow["OA_CostCentreID"] = DBNull.Value;
                CurrentRow["Cost centre"] = "";
                return true;
            }
            // One query fills the location and its owning cost centre. The RIGHT JOIN keeps
            // locations that have no cost centre.
            String S = "SELECT [OA_CostCentreLocations].[OA_CostCentreLocationsID],[OA_CostCentreLocations].[Location],[OA_CostCentre].[OA_CostCentreID],[OA_CostCentre].[Name] ";
            S = S + " FROM [OA_CostCentre] RIGHT JOIN [OA_CostCentreLocations]";
            S = S + " ON [OA_CostCentre].[OA_CostCentreID]=[OA_CostCentreLocations].[OA_CostCentreID]";
            S = S + " WHERE [OA_CostCentreLocationsID]=" + ID.ToString();
            DataTable DT = new DataTable();
            MyDORVOTRO_Tools.FillDataTableFromDatabase(
                S, DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (DT.Rows.Count != 0) {
                // All four columns are overwritten from the looked-up row, the ID included. A
                // location with no cost centre gets NULL in OA_CostCentreID through the RIGHT
                // JOIN.
                CurrentRow["OA_CostCentreLocationsID"] = DT.Rows[0]["OA_CostCentreLocationsID"];
                CurrentRow["Location"] = DT.Rows[0]["Location"];
                CurrentRow["OA_CostCentreID"] = DT.Rows[0]["OA_CostCentreID"];
                CurrentRow["Cost centre"] = DT.Rows[0]["Name"];
                DT = null;
            }
            else {
                ActiveDatabase.ErrorAdd(51120, "", RecordVisualizer() + "<T>OA_CostCentreLocationsID=</T>" + NewValue,
                    "", ErrorTypeENUM.ErrorType_Error,
                                       System.IO.Path.GetFileName(
                                        System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ChangeOA_CostCentreLocationsID", "JaldaDor");
                DT = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Keeps the three numeric columns consistent: Stock register rate = Measure / Related unit
        /// quantity. Editing any one of them recomputes the other derived value.
        /// </summary>
        private void OnColumnChanging(object sender, System.Data.DataColumnChangeEventArgs args) {
            if (SecondSetValue) {
                return;
            }
            try {
                switch (args.Column.ColumnName) {
                    // Related unit and RelatedOA_StockUnitsID are kept in step. Editing the name
                    // looks up and writes the ID, and editing the ID looks up and writes the name.
                    case "Related unit":
                        // Просчитать сразу код
                        if (!ChangeRelatedUnit(args.ProposedValue.ToString(), args.Row)) {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;
                    case "RelatedOA_StockUnitsID":
                        // Просчитать сразу код
                        if (!ChangeRelatedOA_StockUnitsID(args.ProposedValue.ToString(), args.Row)) {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;
                    // Measure and quantity edits recompute the rate from the proposed value and
                    // the other column. A rate edit recomputes Measure instead. While the quantity
                    // is not 0, the three columns satisfy rate = Measure / quantity.
                    case "Measure":
                        // Просчитать сразу код
                        if (!ChangeMeasure(args.ProposedValue.ToString(), args.Row)) {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;
                    case "Stock register rate":
                        // Просчитать сразу код
                        if (!ChangeStockRegisterRate(args.ProposedValue.ToString(), args.Row)) {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;
                    case "Related unit quantity":
                        if (!ChangeRelatedUnitQuantity(args.ProposedValue.ToString(), args.Row)) {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;
                }
            }
            catch {
            }
            SecondSetValue = false;
        }

        private bool ChangeMeasure(String NewValue, DataRow CurrentRow) {
            // The guard is raised before the rate is written, because that write fires
            // ColumnChanging again on the same row.
            SecondSetValue = true;
            if (MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Related unit quantity"].ToString(),8) != 0)
            {
                // Example: Measure 12 with Related unit quantity 1 gives rate 12, and Measure 5
                // with quantity 2 gives 2.5. A zero quantity gives rate 0 instead of dividing by
                // zero.
                CurrentRow["Stock register rate"] = MyDORVOTRO_Tools.GetDoubleValue(NewValue, 8) / MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Related unit quantity"].ToString(), 8);
            }
            else
            {
                CurrentRow["Stock register rate"] = 0;
            }
            return true;
        }
        /// <summary>
        /// A zero quantity makes Measure 0 here, while the typed rate stays in its own column.
        /// </summary>
        private bool ChangeStockRegisterRate(String NewValue, DataRow CurrentRow) {
            SecondSetValue = true;
            // The inverse direction: rate 2.5 with quantity 2 gives Measure 5.
            CurrentRow["Measure"] = MyDORVOTRO_Tools.GetDoubleValue(NewValue ,8) * MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Related unit quantity"].ToString() , 8);
            return true;
        }
        /// <summary>
        /// Uses the row's current Measure with the proposed quantity. For example, Measure 12 and a
        /// new quantity of 4 give rate 3.
        /// </summary>
        private bool ChangeRelatedUnitQuantity(String NewValue, DataRow CurrentRow) {
            SecondSetValue = true;
            // A zero quantity sets the rate to 0 instead of dividing by zero.
            if (MyDORVOTRO_Tools.GetDoubleValue(NewValue, 8) != 0)
            {
                CurrentRow["Stock register rate"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Measure"].ToString(), 8) / MyDORVOTRO_Tools.GetDoubleValue(NewValue, 8);
            }
            else
            {
                CurrentRow["Stock register rate"] = 0;
            }
            return true;
        }

        /// <summary>
        /// A blank name is looked up like any other, so it is accepted only if a unit with that
        /// name exists. Clearing the unit goes through RelatedOA_StockUnitsID 0 instead.
        /// </summary>
        private bool ChangeRelatedUnit(String NewValue, DataRow CurrentRow) {
            SecondSetValue = true;
            // Unit names resolve to their ID. An unknown name rejects the edit.
            String Value = MyDORVOTRO_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "Unit=N'" + NewValue.Replace("'", "''") + "'",
                                                 ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                 ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (Value != "") 
            {
                CurrentRow["RelatedOA_StockUnitsID"] = MyDORVOTRO_Tools.GetIntValue(Value);
            }
            else 
            {
                ActiveDatabase.ErrorAdd(51120, "", RecordVisualizer() + "<T>Unit=</T>" + NewValue, "", ErrorTypeENUM.ErrorType_Error,
                                     System.IO.Path.GetFileName(
                                                    System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name,
                                          "CheckAccountProperties", "JaldaDor");
                return false;
            }
            return true;
        }

        private bool ChangeRelatedOA_StockUnitsID(String NewValue, DataRow CurrentRow) {
            SecondSetValue = true;
            // A non-zero ID must exist. The found name is written to Related unit. An unknown ID
            // logs an error, and the handler keeps the old ID.
            int ID = MyDORVOTRO_Tools.GetIntValue(NewValue);
            // 0 clears both the unit ID and its name.
            if (ID == 0) {
                CurrentRow["RelatedOA_StockUnitsID"] = DBNull.Value;
                CurrentRow["Related unit"] = "";
                return true;
            }
            String Value = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits", "OA_StockUnitsID=" + ID.ToString(),
                                                 ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                 ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (Value != "") {
                CurrentRow["Related unit"] = Value;
            }
            else {
                ActiveDatabase.ErrorAdd(51120, "", RecordVisualizer() + "<T>OA_StockUnitsID=</T>" + NewValue, "", ErrorTypeENUM.ErrorType_Error,
                                     System.IO.Path.GetFileName(
                                                    System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name,
                                          "CheckAccountProperties", "JaldaDor");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Defaults for a new unit row: one related unit equals one register unit. The rate stays 0
        /// until Measure or quantity is edited, and keys start at 0, which marks the row as new for
        /// Fill_ItemUnitsDataTable. SecondSetValue blocks the column handlers while the defaults
        /// are set.
        /// </summary>
        private void OnTableNewRow(object sender, System.Data.DataTableNewRowEventArgs args) {
            SecondSetValue = true;
            args.Row["Related unit quantity"] = 1;
            args.Row["Related unit"] = "";
            args.Row[" "] = "=";
            args.Row["Measure"] = 1;
            args.Row["Stock register rate"] = 0;
            args.Row["OA_ItemsID"] = 0;
            args.Row["OA_ItemStockUnitsID"] = 0;
            args.Row["RelatedOA_StockUnitsID"] = DBNull.Value;
            args.Row["Code"] = "";
            args.Row["Register unit"] = _Unit;
            SecondSetValue = false;
        }

        private void OnLocationTableNewRow(object sender, System.Data.DataTableNewRowEventArgs args) {
        }
        private void OnResponsiblePersonTableNewRow(object sender, System.Data.DataTableNewRowEventArgs args) {
        }
        private void OnRowDeleting(object sender, System.Data.DataRowChangeEventArgs args) {
        }


        //*****                        Header functions
        public bool AddNew(DataBase pActiveDataBase){
            ActiveDatabase = pActiveDataBase;
            // With _ID 0, the header and child queries built in GetProperties filter by key 0.
            _ID = 0;
            Code = "";
            InventoryNumber = "";
            // A new item is read in Add mode with empty code and inventory number. GetProperties
            // then proposes the next free numeric code.
            return GetProperties(ActionTypeENUM.ActionType_Insert, true, false, true, 0);
        }

        public bool Duplicate(DataBase pActiveDataBase, int pID) {
            ActiveDatabase = pActiveDataBase;
            _ID = pID;
            // Duplicate loads the source item in full and then switches to Add with _ID 0. The
            // child keys are cleared so the next Update inserts copies instead of overwriting the
            // source rows.
            if (!GetProperties(ActionTypeENUM.ActionType_Update, true, false, true, 0)) {
                return false;
            }
            // From here on ID reads 0 and the next Update inserts. Code still holds the source
            // item's code, so for goods, services and barcode items CheckCodeExistance refuses
            // that save until the code is changed.
            _ID = 0;
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearIDs(ItemUnitsDataTable, "OA_ItemStockUnitsID");
            ClearIDs(ItemUnitsView, "OA_ItemStockUnitsID");
            return true;
        }

        private void ClearIDs(DataTable RelatedDT, string IDFieldNameInRelatedDT) {
            // AcceptChanges afterwards makes the cleared keys the rows' current values, not
            // pending edits.
            foreach (DataRow rowItemStockUnits in RelatedDT.Rows) {
                rowItemStockUnits[IDFieldNameInRelatedDT] = DBNull.Value;
            }
            RelatedDT.AcceptChanges();
        }

        private void ClearPublicVariables(bool GetValueByID, bool GetInfoByInventoryNumber = false) {
            // Keeps the key that was used for the lookup: the ID, the code or the inventory
            // number. Every other field is reset.
            if (GetValueByID) {
                Code = "";
                InventoryNumber = "";
            }
            else
            {
                if (GetInfoByInventoryNumber)
                {
                    Code = "";
                }
                else
                {
                    InventoryNumber = "";
                }
                _ID = 0;
            }
            // Backing fields are reset directly, which skips the setters' lookups and licence
            // checks.
            _CodeContainsWeight = false;
            _CodeContainsQuantity = false;
            _HasDoubleRegisterUnit = false;
            Name = "";
            _OA_StockUnitsID = 0;
            _Unit = "";
            _OA_StockUnitsID_SaleUnit = 0;
            _SaleUnit = "";
            _OA_AccountsID = 0;
            _RegisterParentAccount = "";
            _ItemWriteOffExpenseAccount = "";
            _OA_AccountsIDExpenseAccount = 0;
            _ItemGroup = "";
            _ItemGroupCode = "";
            _Manufacturers = "";
            _CostUnit = "";
            _CostUnitCode = "";
            _OA_CostUnitID = 0;
            _OA_ItemGroupID = 0;
            _OA_ManufacturersID = 0;
            ManufacturerNumber = "";
            SalePrice = 0;
            PriceIncreasePercentage = 0;
            ExciseRate = 0;
            _OA_StockUnitsID_ExciseUnit = 0;
            _ExciseUnit = "";
            Comment = "";
            // Assigned through the property, which runs a lookup. With 0 no error is logged.
            OA_CurrenciesID = 0;
            _RegisterParentAccount = "";
            // A cleared item is a Commodity with Standard VAT, so a new item falls under the
            // code-uniqueness check unless its type is changed.
            _ItemType = ItemTypeENUM.Commodity;
            IsCloseDateNULL = true;
            WrittenOff = false;
            CloseDate = new DateTime();
            VATType = VATTypeItemENUM.Standard;
            IsDateOfExpirationNull = true;
            DateOfExpiration = new DateTime();
            _OA_DebitorCreditorID = 0;
            _ResponsiblePerson = "";
            _ResponsiblePersonIdentityNumber = "";
            _IsTransmettedNULL = true;
            _Transmetted = new DateTime();
        }
        private bool SetProperties() {
            // Without a loaded header row there is nothing to write into, so GetProperties or
            // AddNew must run first.
            if (DataTable_.Rows.Count == 0) {
                ActiveDatabase.ErrorAdd(51146, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error,
                                             System.IO.Path.GetFileName(
                                                 System.Reflection.Assembly.GetExecutingAssembly().Location),
                                             GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }
            // Code is written as held. Any weight or quantity padding was already applied by the
            // flag setters.
            DataTable_.Rows[0]["Code"] = Code;
            // False flags and zero IDs are stored as NULL rather than false or 0. GetProperties
            // reads NULL back as false or 0.
            if (!_CodeContainsWeight)
            {
                DataTable_.Rows[0]["CodeContainsWeight"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["CodeContainsWeight"] = _CodeContainsWeight;
            }
            if (!_CodeContainsQuantity)
            {
                DataTable_.Rows[0]["CodeContainsQuantity"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["CodeContainsQuantity"] = _CodeContainsQuantity;
            }
            if (!_HasDoubleRegisterUnit)
            {
                DataTable_.Rows[0]["HasDoubleRegisterUnit"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["HasDoubleRegisterUnit"] = _HasDoubleRegisterUnit;
            }
            DataTable_.Rows[0]["Name"] = Name;
            OA_StockUnitsIDChanged = false;
            // Remembers the stored register unit before overwriting it, so Update can re-point
            // existing entries.
            if (MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_StockUnitsID"].ToString()) != _OA_StockUnitsID)
            {
                PrevOA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_StockUnitsID"].ToString());
                OA_StockUnitsIDChanged = true;
            }
            // Unlike the other references, the register unit is written as it is, even when 0.
            // CheckProperties, which runs after this step, refuses 0.
            DataTable_.Rows[0]["OA_StockUnitsID"] = _OA_StockUnitsID;
            if (_OA_StockUnitsID_SaleUnit == 0)
            {
                DataTable_.Rows[0]["OA_StockUnitsID_SaleUnit"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_StockUnitsID_SaleUnit"] = _OA_StockUnitsID_SaleUnit;
            }
            if (_OA_StockUnitsID_ExciseUnit == 0)
            {
                DataTable_.Rows[0]["OA_StockUnitsID_ExciseUnit"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_StockUnitsID_ExciseUnit"] = _OA_StockUnitsID_ExciseUnit;
            }
            if (_OA_CurrenciesID == 0)
            {
                DataTable_.Rows[0]["OA_CurrenciesID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_CurrenciesID"] = _OA_CurrenciesID;
            }
            if (_OA_CostUnitID == 0)
            {
                DataTable_.Rows[0]["OA_CostUnitID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_CostUnitID"] = _OA_CostUnitID;
            }
            if (_OA_AccountsID == 0)
            {
                DataTable_.Rows[0]["OA_AccountsID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_AccountsID"] = _OA_AccountsID;
            }
            if (_OA_AccountsIDExpenseAccount == 0)
            {
                DataTable_.Rows[0]["OA_AccountsIDExpenseAccount"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_AccountsIDExpenseAccount"] = _OA_AccountsIDExpenseAccount;
            }
            DataTable_.Rows[0]["SalePrice"] = SalePrice;
            DataTable_.Rows[0]["PriceIncreasePercentage"] = PriceIncreasePercentage;
            DataTable_.Rows[0]["ItemType"] = _ItemType;
            if (_OA_ItemGroupID != 0) {
                DataTable_.Rows[0]["OA_ItemGroupID"] = _OA_ItemGroupID;
            }
            else {
                DataTable_.Rows[0]["OA_ItemGroupID"] = DBNull.Value;
            }
            if (_OA_ManufacturersID != 0) {
                DataTable_.Rows[0]["OA_ManufacturersID"] = _OA_ManufacturersID;
            }
            else {
                DataTable_.Rows[0]["OA_ManufacturersID"] = DBNull.Value;
            }
            DataTable_.Rows[0]["ExciseRate"] = ExciseRate;
            DataTable_.Rows[0]["ManufacturerNumber"] = ManufacturerNumber;
            // The inventory number is trimmed on write, so the stored value matches the trimmed
            // value used in the uniqueness check in CheckProperties.
            DataTable_.Rows[0]["InventoryNumber"] = InventoryNumber.Trim();
            DataTable_.Rows[0]["Comment"] = Comment;
            if (IsCloseDateNULL) {
                DataTable_.Rows[0]["CloseDate"] = DBNull.Value;
            }
            else {
                DataTable_.Rows[0]["CloseDate"] = CloseDate;
            }
            if (IsDateOfExpirationNull)
            {
                DataTable_.Rows[0]["DateOfExpiration"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["DateOfExpiration"] = DateOfExpiration;
            }
            if (_OA_DebitorCreditorID != 0)
            {
                DataTable_.Rows[0]["OA_DebitorCreditorID"] = _OA_DebitorCreditorID;
            }
            else
            {
                DataTable_.Rows[0]["OA_DebitorCreditorID"] = DBNull.Value;
            }

            if (_IsTransmettedNULL)
            {
                DataTable_.Rows[0]["Transmetted"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["Transmetted"] = _Transmetted;
            }
            // WrittenOff and VATType are always written as values, never as NULL.
            DataTable_.Rows[0]["WrittenOff"] = WrittenOff;
            DataTable_.Rows[0]["VATType"] = VATType;
            return true;
        }

        public bool Update() {
            // The steps run in a fixed order. SetProperties copies the fields into the row so the
            // permission check sees the new values. CheckProperties validates and collects
            // responsible-person changes. The Fill_ methods then sync the edited views into the
            // stored child tables, and only then does the transaction start.
            if (!SetProperties()) {
                return false;
            }
            // The permission call receives the filled row and writes a permission filter into slot
            // 0 by ref. That slot goes to the save together with the other descriptors.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)) {
                return false;
            }
            if (!CheckProperties(UpdateAction)) {
                return false;
            }
            // Each child table is synced from its view just before its own permission check, so
            // the check sees the rows that will be saved.
            Fill_ItemUnitsDataTable("OA_ItemStockUnitsID");
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_ItemStockUnits", "OA_ItemStockUnits", ref MySaveDataToDatabase[1].PermissionWHERE_String, ItemUnitsDataTable))
            {
                return false;
            }

            Fill_ItemLocations("OA_ItemLocationsID");
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_ItemLocations", "OA_ItemLocations", ref MySaveDataToDatabase[8].PermissionWHERE_String, DataTableLocations))
            {
                return false;
            }
            Fill_ItemResponsiblePerson("OA_ItemResponsiblePersonID");
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_ItemResponsiblePerson", "OA_ItemResponsiblePerson", ref MySaveDataToDatabase[10].PermissionWHERE_String, DataTableResponsiblePerson))
            {
                return false;
            }
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                        ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // Saves the header row and every child table in WorkingDataTable in one call, inside
            // the transaction opened above. A false result rolls the whole save back, including
            // child rows already written.
            bool ReturnString = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(),
                                                                         ref _ID, -1,
                                                                         "", MySaveDataToDatabase,
                                                                         WorkingDataTable,
                                                                         ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                                                         ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                                                                         ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            // A failed save rolls back and returns before the account, entry and history steps, so
            // none of them run.
            if (!ReturnString) {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                                                ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!",
                                        RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription,
                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(
                            System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name,
                        "Update", "MelroRo");
                return false;
            }
            DataTable TempDataTable;
            if (_OA_AccountsID != 0) {
                // Only Commodity and FixedAsset items get this account check.
                if (_ItemType == ItemTypeENUM.Commodity || _ItemType == ItemTypeENUM.FixedAsset) {
                    TempDataTable = new DataTable();
                    // Only the item's own sub-account under the register parent account is looked
                    // up, the one whose ParentID is _OA_AccountsID and whose OA_ItemsID is this
                    // item.
                    MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID],[Close] FROM [OA_Accounts] WHERE [ParentID]=" + _OA_AccountsID.ToString() + " AND [OA_ItemsID]=" + _ID.ToString(),
                        TempDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (TempDataTable.Rows.Count != 0) {
                        // The account's Close flag equals IsCloseDateNULL only when they disagree:
                        // closed with no close date, or open with a close date set. Only that case
                        // triggers the update, which sets Close to 1 when a close date exists and
                        // 0 otherwise.
                        if (MyDORVOTRO_Tools.GetBooleanValue(TempDataTable.Rows[0]["Close"].ToString()) == IsCloseDateNULL) {
                            
                            // For example, the item gets a close date, so IsCloseDateNULL is
                            // false. Its open sub-account has Close false, the two are equal, and
                            // the statement writes 1.
                            MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Accounts] SET [Close] =" +
                            (IsCloseDateNULL ? " 0 " : " 1 ") + "WHERE [OA_AccountsID]=" + TempDataTable.Rows[0]["OA_AccountsID"].ToString(),
                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                            ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, GetType().Name, "OA_Accounts", MyDORVOTRO_Tools.GetIntValue(TempDataTable.Rows[0]["OA_AccountsID"].ToString()));
                        }
                    }
                    TempDataTable = null;
                }
            }
            if (UpdateAction == ActionTypeENUM.ActionType_Update) {
                if (OA_StockUnitsIDChanged) {
                    
                    // When the register unit changed, entries on this item's accounts still booked
                    // in the previous unit are moved to the new one. PrevOA_StockUnitsID and
                    // OA_StockUnitsIDChanged are set in SetProperties, which runs first in this
                    // method.
                    MyDORVOTRO_Tools.RunSQLCommand( "UPDATE [OA_Entries] SET [OA_StockUnitsID] =" +
                        _OA_StockUnitsID.ToString() + "WHERE [OA_AccountsID] IN (SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [OA_ItemsID]=" + ID + ") AND [OA_StockUnitsID]=" + PrevOA_StockUnitsID.ToString(),
                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                        ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, GetType().Name, "OA_Entries", 0);
                }
            }

            if (UpdateAction == ActionTypeENUM.ActionType_Update)
            {
                // ResponsiblePersoneHasBennChanged is filled by CheckProperties. A changed person
                // gets one history record per row, all in the same transaction, and the first
                // failure rolls everything back.
                if(ResponsiblePersoneHasBennChanged.Rows.Count != 0)
                {
                    foreach (DataRow Row in ResponsiblePersoneHasBennChanged.Rows)
                    {
                        // The helper is reset with AddNew for each change before its fields are
                        // set, so one object writes all history records. If any record fails, this
                        // save's transaction is rolled back and Update returns false.
                        MyItemChangeOfResponsiblePerson.AddNew(ActiveDatabase, false);
                        MyItemChangeOfResponsiblePerson.OA_ItemsID = ID;
                        MyItemChangeOfResponsiblePerson.OA_DebitorCreditorIDPrevious = MyDORVOTRO_Tools.GetIntValue(Row["OA_DebitorCreditorIDPrevious"].ToString());
                        MyItemChangeOfResponsiblePerson.OA_DebitorCreditorIDNext = MyDORVOTRO_Tools.GetIntValue(Row["OA_DebitorCreditorIDNext"].ToString());

                        if(!DBNull.Value.Equals(Row["Transmetted"]))
                        {
                            // The transfer date passes through its text form and DateTime.Parse,
                            // both of which use the current culture.
                            MyItemChangeOfResponsiblePerson.Transmetted = DateTime.Parse(Row["Transmetted"].ToString());
                        }
                        if (!DBNull.Value.Equals(Row["OA_CostCentreID"]))
                        {
                            MyItemChangeOfResponsiblePerson.OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(Row["OA_CostCentreID"].ToString());
                        }
                        if (!MyItemChangeOfResponsiblePerson.Update())
                        {
                            MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                               ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                            return false;
                        } 
                    }
                }
            }
            // Commit runs only after the save, the account and entry statements and the history
            // records.
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            // After commit the header row holds the key written by the save, so the ID is read
            // back from it rather than kept from before.
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            MySaveDataToDatabaseSQ = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableSQ = new DataTable[1];
            // The reread targets the stored unit table and its key, not the view.
            MySaveDataToDatabaseSQ[0].TableName = MySaveDataToDatabase[1].TableName;
            MySaveDataToDatabaseSQ[0].ID_FieldName = MySaveDataToDatabase[1].ID_FieldName;
            // Reloads the stored unit rows to learn the keys given to newly inserted rows.
            MySaveDataToDatabaseSQ[0].WHERE_String = "[OA_ItemsID]=" +_ID.ToString();

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1,
                                                   MySaveDataToDatabaseSQ,
                                                   WorkingDataTableSQ,
                                                   ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                                                   ActiveDatabase.CommandTimeout)) {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription,
                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                // This read runs after the commit, so a false return here does not undo the save.
                return false;
            }
            // Maps those keys back onto the view rows by SequenceNumber. This relies on
            // Fill_ItemUnitsDataTable having numbered both tables 1..n in the same order.
            CopyTables(WorkingDataTableSQ[0], ItemUnitsView, "OA_ItemStockUnitsID");
            return true;
        }

        /// <summary>
        /// For each view row, finds the reread row with the same SequenceNumber and copies its key.
        /// Rows without a match keep theirs. For example, view row 2 has SequenceNumber 2 and the
        /// reread row 2 now has key 418, so the view row gets 418. AcceptChanges then marks the
        /// keys as current values.
        /// </summary>
        private void CopyTables(DataTable SourceTable, DataTable DestTable, String IDFieldName) {
            for (int i = 0; i < DestTable.Rows.Count; i++) {
                int WhereID = MyDORVOTRO_Tools.FindInDataTable(SourceTable, "SequenceNumber",
                                            DestTable.Rows[i]["SequenceNumber"].ToString(), 0, false);
                if (WhereID != -1) {
                    DestTable.Rows[i][IDFieldName] = SourceTable.Rows[WhereID][IDFieldName];
                }
            }
            DestTable.AcceptChanges();
        }

        /// <summary>
        /// Deletes by code. The code is set first so GetProperties can resolve it to an ID in
        /// Delete mode, and RealDelete then checks and removes.
        /// </summary>
        public bool Delete(String pCode, DataBase pActiveDataBase, bool pIgnoreError = true) {
            Code = pCode;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, false, false, pIgnoreError, 0))
            {
                return false;
            }
            return RealDelete();
        }
        /// <summary>
        /// Same as the code overload but by key, which ClearPublicVariables keeps.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true) {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, false, pIgnoreError, 0)) {
                return false;
            }
            return RealDelete();
        }
        /// <summary>
        /// Same as Delete by key.
        /// </summary>
        public bool DeleteByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, false, pIgnoreError, 0))
            {
                return false;
            }
            return RealDelete();
        }
        private bool RealDelete() {
            // Deletion checks the header and unit permissions and the dependency rules in
            // CheckProperties before any change.
            UpdateAction = ActionTypeENUM.ActionType_Delete;
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)) {
                return false;
            }
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_ItemStockUnits", "OA_ItemStockUnits", ref MySaveDataToDatabase[1].PermissionWHERE_String, ItemUnitsDataTable)) {
                return false;
            }
            if (!CheckProperties(UpdateAction)) {
                return false;
            }

            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                        ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // Change history and sale prices are deleted explicitly before the item, inside the
            // same transaction.
            MyDORVOTRO_Tools.RunSQLCommand("DELETE [OA_ItemChangeOfResponsiblePerson] WHERE [OA_ItemsID]=" + _ID,
                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout,
                        ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, GetType().Name, "OA_ItemChangeOfResponsiblePerson");

            // Sale prices are removed by the item key before the save removes the item itself.
            MyDORVOTRO_Tools.RunSQLCommand("DELETE [OA_SalePrices] WHERE " + IDFieldName + "=" + _ID,
                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                        ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, GetType().Name, "OA_SalePrices", _ID);

            // For Delete the save helper removes the header and child rows loaded by
            // GetProperties.
            bool ReturnString = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(),
                                                                         ref _ID, -1,
                                                                         "Name", MySaveDataToDatabase,
                                                                         WorkingDataTable,
                                                                         ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                                                         ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                                                                         ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            // The two explicit deletes ran in the same transaction, so the rollback undoes them
            // too.
            if (!ReturnString) {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                                                    ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!",
                                        RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription,
                                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                        System.IO.Path.GetFileName(
                                            System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name,
                                        "RealDelete", "MelroRo");
                return false;
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                                                       ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }
        /// <summary>
        /// Prefix for error details, for example "OA_ItemsID=5 [1000045] [Cheese]" followed by a
        /// newline.
        /// </summary>
        private string RecordVisualizer() {
            return IDFieldName + "=" + _ID.ToString() + " [" + Code + "] [" + Name + "]\n";
        }
        public DataTable GetDataTableItemUnits(int OA_ItemStockUnitsID = 0) {
            DataTable NewTable = new DataTable();
            // 0 returns the live view table itself, not a copy, so edits go through the change
            // handlers. A positive ID returns a copy of the matching row. A negative or unmatched
            // ID returns an empty table, because CopyToDataTable throws on no rows and that is
            // caught.
            if (OA_ItemStockUnitsID == 0)
            {
                NewTable = ItemUnitsView;
            }
            else if (OA_ItemStockUnitsID > 0)
            {
                try
                {
                    // The key is quoted in the filter, and the DataTable expression engine
                    // converts the text to the column's type for the comparison.
                    return ItemUnitsView.Select("[OA_ItemStockUnitsID]='" + OA_ItemStockUnitsID.ToString() + "'").CopyToDataTable();
                }
                catch
                {
                }
            }
            return NewTable;
        }
        /// <summary>
        /// Same rules as GetDataTableItemUnits, for the location view: 0 returns the live view, a
        /// positive key returns a copy of its row, and anything else returns an empty table.
        /// </summary>
        public DataTable GetDataTableLocations(int OA_ItemLocationsID = 0)
        {
            DataTable NewTable = new DataTable();
            if (OA_ItemLocationsID == 0)
            {
                NewTable = DataTableLocationsView;
            }
            else if (OA_ItemLocationsID > 0)
            {
                try
                {
                    return DataTableLocationsView.Select("[OA_ItemLocationsID]='" + OA_ItemLocationsID.ToString() + "'").CopyToDataTable();
                }
                catch
                {
                }
            }
            return NewTable;
        }

        /// <summary>
        /// Same rules for the responsible-person view: 0 returns the live view, a positive key
        /// returns a copied row, and anything else returns an empty table.
        /// </summary>
        public DataTable GetDataTableResponsiblePerson(int OA_ItemResponsiblePersonID = 0)
        {
            DataTable NewTable = new DataTable();
            if (OA_ItemResponsiblePersonID == 0)
            {
                NewTable = DataTableResponsiblePersonView;
            }
            else if (OA_ItemResponsiblePersonID > 0)
            {
                try
                {
                    return DataTableResponsiblePersonView.Select("[OA_ItemResponsiblePersonID]='" + OA_ItemResponsiblePersonID.ToString() + "'").CopyToDataTable();
                }
                catch
                {
                }
            }
            return NewTable;
        }
        /// <summary>
        /// Check
        /// </summary>
        /// <param name="UpdateAction"></param>
        /// <returns></returns>
        public bool CheckProperties(ActionTypeENUM UpdateAction) {
            // Any error already logged, for example by a property setter that failed a lookup,
            // blocks the save.
            if (ActiveDatabase.IsError()) {
                return false;
            }
            // Enum ranges are checked before any check that queries the database.
            if (!ChecEnums()) {
                return false;
            }
            // In an evaluation copy the number of items is capped at 30. Adding is refused once 30
            // exist. Updating is refused only above 30, so an existing 30th item can still be
            // edited.
            if (ActiveDatabase.EvaluationCopy && UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                // The count covers all items, closed ones included, and it is run for Add and
                // Update alike.
                String ExistingItemsCountString = MyDORVOTRO_Tools.GetValue("SELECT COUNT(*) FROM OA_Items",
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if ((UpdateAction == ActionTypeENUM.ActionType_Insert && MyDORVOTRO_Tools.GetIntValue(ExistingItemsCountString) >= 30) ||
                    (UpdateAction == ActionTypeENUM.ActionType_Update && MyDORVOTRO_Tools.GetIntValue(ExistingItemsCountString) > 30))
                {
                    ActiveDatabase.ErrorAdd(51205, "", "<T>You have reached the maximum number of items allowed.</T> (30)", "", ErrorTypeENUM.ErrorType_Permission,
                                             System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name,
                                             "CheckProperties", "JaldaDor");
                    return false;
                }
            }
            if (UpdateAction != ActionTypeENUM.ActionType_Delete) {

                // An empty code is refused for every item type. The error shows the name, because
                // there is no code to show.
                if (MyDORVOTRO_Tools.GetStringValue(Code) == "") {
                    ActiveDatabase.ErrorAdd(51141, "", "<T>Name</T>[" + Name + "]", "", ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "DBUpdateAction", "JaldaDor");
                    return false;
                }
                // Barcode items, goods and services must have a unique code. Other item types may
                // share one.
                if (_CodeContainsWeight || _CodeContainsQuantity)
                {
                    // Barcode items must keep exactly 7 characters, matching the prefix that
                    // GetIDAndWeightByCode cuts from a scanned code.
                    if (Code.Length != 7)
                    {
                        ActiveDatabase.ErrorAdd(51238, "", "<T>Code</T> [" + Code + "] (" + Code.Length + "<> 7)", "", ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor");
                        return false;
                    }
                    // A barcode item gets the uniqueness check whatever its type.
                    if (!CheckCodeExistance()) {
                        return false;
                    }
                }
                else if (ItemType == ItemTypeENUM.Commodity || ItemType == ItemTypeENUM.Service) {
                    if (!CheckCodeExistance()) {
                        return false;
                    }
                }
                // Only VAT types 0 to 2 are accepted, as the message lists.
                if ((int)VATType < 0 || (int)VATType > 2) {
                    ActiveDatabase.ErrorAdd(51218, "", "VATType=" + (int)VATType + ". " +
                                        "<T>Valid values</T>: <T>Standard</T> = 0, <T>ZeroRate</T> = 1, <T>Untaxed</T> = 2", "",
                                        ErrorTypeENUM.ErrorType_Permission,
                                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                        GetType().Name, "CheckProperties", "JaldaDor");
                    return false;
                }
            }
            else if (UpdateAction == ActionTypeENUM.ActionType_Delete) {
                // Deletion is refused while accounts or managerial entries refer to the item. The
                // message lists the account names and the transaction IDs, grouped by transaction
                // type.
                DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForCheck = new DORVOTRO_Tools.SaveDataToDatabasestruct[3];
                DataTable[] DataTableForCheckProps = new DataTable[3];
                // Three read-only queries: accounts that name the item, managerial entries with
                // their transaction and type ordered by type, and the item's own code and name for
                // the message.
                MySaveDataToDatabaseForCheck[0].SQL_SELECT_String = "SELECT [Account] FROM [OA_Accounts] WHERE [OA_ItemsID]=" + ID;
                MySaveDataToDatabaseForCheck[1].SQL_SELECT_String = "SELECT [R].[Name] AS [Transaction type],[R].[OA_TransactionTypesID] AS [OA_TransactionTypesID],[T].[OA_TransactionsID] AS " +
                    "[OA_TransactionsID] FROM [OA_TransactionTypes] AS [R] RIGHT JOIN ([OA_Transactions] AS [T] RIGHT JOIN [OA_ManagerialEntries] AS [E]ON [T].[OA_TransactionsID]=[E].[OA_TransactionsID])ON [R].[OA_TransactionTypesID]=[T].[OA_TransactionTypesID]" +
                    "WHERE [E].[OA_ItemsID]=" + ID + " ORDER BY [OA_TransactionTypesID]";
                MySaveDataToDatabaseForCheck[2].SQL_SELECT_String = "SELECT [Code],[Name] FROM [OA_Items] WHERE [OA_ItemsID]=" + ID;
                // If the dependency read fails the delete is allowed to go ahead.
                if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForCheck,
                                                       DataTableForCheckProps,
                                                       ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                                                       ActiveDatabase.CommandTimeout)) {
                    return true;
                }
                String Text = "";
                if (DataTableForCheckProps[0].Rows.Count != 0) 
                {
                    Text = Text + "<T>Account</T> ";
                    foreach (DataRow Row in DataTableForCheckProps[0].Rows) 
                    {
                        Text = Text + "[" + Row["Account"].ToString() + "],";
                    }
                    // Cuts the trailing comma. Example: "[A],[B]," becomes "[A],[B]".
                    Text = Text.Substring(0, Text.Length - 1);
                }
                // For example, accounts A and B plus entries of type Sale in transactions 10 and
                // 11 build "<T>Account</T> [A],[B]", then a newline, then "Sale ID [10],[11]".
                if (DataTableForCheckProps[1].Rows.Count != 0) 
                {
                    int OA_TransactionTypesID = 0;
                    foreach (DataRow Row in DataTableForCheckProps[1].Rows) 
                    {
                        // Rows are ordered by transaction type, so a new line starts whenever the
                        // type changes.
                        if (OA_TransactionTypesID != MyDORVOTRO_Tools.GetIntValue(Row["OA_TransactionTypesID"].ToString())) 
                        {
                            // A new type first cuts the trailing comma of the previous group. 0
                            // marks that no group has started yet, so the first type has nothing
                            // to cut.
                            if (OA_TransactionTypesID != 0)
                            {
                                Text = Text.Substring(0, Text.Length - 1);
                            }
                            
                            Text = Text + "\n" + Row["Transaction type"].ToString() + " ID ";
                            OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(Row["OA_TransactionTypesID"].ToString());
                        }

                        Text = Text + "[" + Row["OA_TransactionsID"].ToString() + "],";
                    }
                    Text = Text.Substring(0, Text.Length - 1);
                }
                // The message needs the item's code and name. If that row is missing, the
                // dependencies found are not reported and the delete goes ahead.
                if (Text != "" && DataTableForCheckProps[2].Rows.Count != 0) 
                {
                    ActiveDatabase.ErrorAdd(51250, "", "ID [" + ID.ToString() + "] <T>Code</T> [" + DataTableForCheckProps[2].Rows[0]["Code"].ToString() +
                                            "] <T>Name</T> [" + DataTableForCheckProps[2].Rows[0]["Name"].ToString() + "]\n\n" +
                                            Text, "", ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor");
                    DataTableForCheckProps = null;
                    MySaveDataToDatabaseForCheck = null;
                    return false;
                }
                DataTableForCheckProps = null;
                MySaveDataToDatabaseForCheck = null;
                return true;
            }
            // Every item needs a register unit, except on Delete, which has already returned.
            if (_OA_StockUnitsID == 0) {
                ActiveDatabase.ErrorAdd(51022, "", "<T>Set Register stock unit.</T>\r\n<T>Item Code</T> " + Code, "",
                    ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name,
                    "DBUpdateAction", "JaldaDor");
                return false;
            }
            if (InventoryNumber.Trim() != "")
            {
                DataTable TempDataTable = new DataTable();
                // The inventory number must be unique. On Update the item's own row is excluded
                // from the check.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_ItemsID],[Code],[Name] FROM [OA_Items] WHERE [InventoryNumber]=N'" + InventoryNumber.Trim().Replace("'", "''") + "'" + (UpdateAction == ActionTypeENUM.ActionType_Update ? " AND [OA_ItemsID]<>" + ID : ""),
                    TempDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout,
                        ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (TempDataTable.Rows.Count != 0)
                {
                    ActiveDatabase.ErrorAdd(51230, "",
                               "<T>Inventory number</T>[" + InventoryNumber + "]\nOA_ItemsID [" + TempDataTable.Rows[0]["OA_ItemsID"].ToString() + "]\n[" +
                               TempDataTable.Rows[0]["Code"].ToString() + "] " + TempDataTable.Rows[0]["Name"].ToString(), "",
                               ErrorTypeENUM.ErrorType_Permission,
                               System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor");
                    TempDataTable = null;
                    return false;
                }
                TempDataTable = null;
            }
            {
                for (int i = 0; i < ItemUnitsView.Rows.Count; i ++)
                {
                    // The register unit cannot appear again as a related unit, because its rate is
                    // 1 by definition.
                    if (MyDORVOTRO_Tools.GetIntValue(ItemUnitsView.Rows[i]["RelatedOA_StockUnitsID"].ToString()) == _OA_StockUnitsID)
                    {
                        ActiveDatabase.ErrorAdd(51126, "", "<T>Register unit</T> [" + ItemUnitsView.Rows[i]["Related unit"].ToString() + "] \r\n<T>Item Code</T> " + Code, "",
                        ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name,
                        "DBUpdateAction", "JaldaDor");
                        return false;
                    }
                }

                // With a double register unit the sale unit is a second unit of its own and must
                // be set and differ from the register unit. Otherwise any sale or excise unit
                // other than the register unit must have a conversion row.
                if (_HasDoubleRegisterUnit)
                {
                    if (_OA_StockUnitsID_SaleUnit == 0)
                    {
                        ActiveDatabase.ErrorAdd(51241, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error,
                                                System.IO.Path.GetFileName(
                                                    System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                GetType().Name, "SetProperties", "JaldaDor");
                        return false;
                    }
                    if (_OA_StockUnitsID == _OA_StockUnitsID_SaleUnit)
                    {
                        ActiveDatabase.ErrorAdd(51242, "", RecordVisualizer() + " <T>Register unit</T> [" + Unit + "] <T>Transaction unit</T>(<T>Sale unit</T>) [" + SaleUnit + "]", "", ErrorTypeENUM.ErrorType_Error,
                                                System.IO.Path.GetFileName(
                                                    System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                GetType().Name, "SetProperties", "JaldaDor");
                        return false;
                    }
                }
                else
                {
                    // For example, a register unit with ID 1 and a sale unit with ID 4 need a unit
                    // row whose RelatedOA_StockUnitsID is 4, otherwise the save is refused. The
                    // excise unit below follows the same rule.
                    if (_OA_StockUnitsID != _OA_StockUnitsID_SaleUnit && _OA_StockUnitsID_SaleUnit != 0 &&
                        ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + OA_StockUnitsID_SaleUnit + "'").Length == 0)
                    {
                        ActiveDatabase.ErrorAdd(51213, "", RecordVisualizer() + " <T>Sale unit</T> [" + SaleUnit + "]", "", ErrorTypeENUM.ErrorType_Error,
                                                System.IO.Path.GetFileName(
                                                    System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                GetType().Name, "SetProperties", "JaldaDor");
                        return false;
                    }
                    if (_OA_StockUnitsID != _OA_StockUnitsID_ExciseUnit && _OA_StockUnitsID_ExciseUnit != 0 &&
                        ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + _OA_StockUnitsID_ExciseUnit + "'").Length == 0)
                    {
                        ActiveDatabase.ErrorAdd(51247, "", RecordVisualizer() + " <T>Excise unit</T> [" + ExciseUnit + "]", "", ErrorTypeENUM.ErrorType_Error,
                                                System.IO.Path.GetFileName(
                                                    System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                GetType().Name, "SetProperties", "JaldaDor");
                        return false;
                    }
                }

                // This runs before the remaining checks, so the unit view's rows are accepted even
                // when a later check refuses the save.
                ItemUnitsView.AcceptChanges();
                // Every responsible-person row must name a cost centre, because changes are
                // matched on OA_CostCentreID.
                foreach (DataRow Row in DataTableResponsiblePersonView.Rows)
                {
                    // A row whose cost centre is 0 or NULL stops the save, and the error shows
                    // that row's SequenceNumber.
                    if (MyDORVOTRO_Tools.GetIntValue(Row["OA_CostCentreID"].ToString()) == 0)
                    {
                        ActiveDatabase.ErrorAdd(51030, "", RecordVisualizer() + " <T>Resposible persons</T> [" + MyDORVOTRO_Tools.GetIntValue(Row["SequenceNumber"].ToString()) + "]", "", ErrorTypeENUM.ErrorType_Error,
                                                System.IO.Path.GetFileName(
                                                    System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                GetType().Name, "SetProperties", "JaldaDor");
                        return false;
                    }
                }

                // Compares the stored item with the edited one and records each person change for
                // Update to write into the history. This runs before the child rows are saved, so
                // the database still holds the previous values.
                if (UpdateAction == ActionTypeENUM.ActionType_Update)
                {
                    CreateResponsiblePersoneHasBennChanged();
                    DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseFroItem = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
                    DataTable[] WorkingDataTableForItem = new DataTable[2];
                    // The previous person is read from the database, not from the loaded row, so
                    // the comparison is against the stored state at the moment of saving.
                    MySaveDataToDatabaseFroItem[0].SQL_SELECT_String = "SELECT [OA_DebitorCreditorID] FROM [OA_Items] WHERE [OA_ItemsID]=" + ID;
                    MySaveDataToDatabaseFroItem[1].SQL_SELECT_String = "SELECT * FROM [OA_ItemResponsiblePerson] WHERE [OA_ItemsID]=" + ID;
                    if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseFroItem, WorkingDataTableForItem,
                        ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                        ActiveDatabase.CommandTimeout))
                    {
                        // If the stored state cannot be read, no changes are recorded and the save
                        // still proceeds.
                        return true;
                    }
                    if(WorkingDataTableForItem[0].Rows.Count != 0)
                    {
                        int OA_DebitorCreditorIDPrevious = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForItem[0].Rows[0][0].ToString());
                        if (OA_DebitorCreditorIDPrevious != _OA_DebitorCreditorID)
                        {
                            if (!IsTransmettedNULL)
                            {
                                // The change of the item-level person carries no cost centre
                                // (null), and the transfer date only when one is set.
                                this.ResponsiblePersoneHasBennChanged.Rows.Add(OA_DebitorCreditorIDPrevious, _OA_DebitorCreditorID, null, _Transmetted);
                            }
                            else
                            {
                                // Rows.Add fills columns in order: previous person, next person,
                                // cost centre, transfer date. Values left out stay NULL, so here
                                // cost centre and transfer date are NULL.
                                this.ResponsiblePersoneHasBennChanged.Rows.Add(OA_DebitorCreditorIDPrevious, _OA_DebitorCreditorID);
                            }
                        }
                    }
                    
                    // The per-cost-centre comparison runs only when the item already has stored
                    // responsible-person rows. Rows of an item that had none are not recorded, and
                    // removed rows are not recorded either.
                    if(WorkingDataTableForItem[1].Rows.Count != 0)
                    {
                        foreach (DataRow Row in DataTableResponsiblePersonView.Rows)
                        {
                            // Rows are matched by cost centre. A cost centre that did not exist
                            // before is recorded as a change from person 0.
                            DataRow[] foundRows = WorkingDataTableForItem[1].Select("[OA_CostCentreID]=" + MyDORVOTRO_Tools.GetIntValue(Row["OA_CostCentreID"].ToString()));
                           
                            // For example, the stored rows have cost centre 3 with person 10, and
                            // the edited rows have cost centre 3 with person 12 and cost centre 5
                            // with person 7. This records (10, 12, 3) and (0, 7, 5).
                            if(foundRows.Length != 0)
                            {
                                if (MyDORVOTRO_Tools.GetIntValue(foundRows[0]["OA_DebitorCreditorID"].ToString()) != MyDORVOTRO_Tools.GetIntValue(Row["OA_DebitorCreditorID"].ToString()))
                                {
                                    if (DBNull.Value.Equals(Row["Transmetted"]))
                                    {
                                        ResponsiblePersoneHasBennChanged.Rows.Add(foundRows[0]["OA_DebitorCreditorID"], Row["OA_DebitorCreditorID"], Row["OA_CostCentreID"]);
                                    }
                                    else
                                    {
                                        ResponsiblePersoneHasBennChanged.Rows.Add(foundRows[0]["OA_DebitorCreditorID"], Row["OA_DebitorCreditorID"], Row["OA_CostCentreID"], Row["Transmetted"]);
                                    }

                                }
                            }
                            else
                            {
                                if (DBNull.Value.Equals(Row["Transmetted"]))
                                {
                                    ResponsiblePersoneHasBennChanged.Rows.Add(0, Row["OA_DebitorCreditorID"], Row["OA_CostCentreID"]);
                                }
                                else
                                {
                                    ResponsiblePersoneHasBennChanged.Rows.Add(0, Row["OA_DebitorCreditorID"], Row["OA_CostCentreID"], Row["Transmetted"]);
                                }
                            }
                        }
                    }
                    MySaveDataToDatabaseFroItem = null;
                    WorkingDataTableForItem = null;
                }


                return true;
            }
            
        }

        private bool CheckCodeExistance() {
            // Searches for another item with the same code. With ID 0, on Add, every item counts.
            String NewSeqNumber = MyDORVOTRO_Tools.GetValue("SELECT [OA_ItemsID] FROM [OA_Items] WHERE [Code]=N'" + Code.Replace("'", "''") + "' AND " +
                                                            IDFieldName + "<>" + ID,
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // For example, saving code A-1 on item 12 looks for [Code]=N'A-1' AND OA_ItemsID<>12.
            // Any ID returned belongs to another item, and that item's name is read for the
            // message.
            if (NewSeqNumber != "") {
                ActiveDatabase.ErrorAdd(51127, "", "<T>Code</T> [" + Code.Replace(" ", "") + "]. " +
                    "<T>Name</T> [" + MyDORVOTRO_Tools.GetValue("SELECT [Name] FROM [OA_Items] WHERE [OA_ItemsID]=" + NewSeqNumber,
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) +
                                                    "]. OA_ItemsID [" + NewSeqNumber + "]\n" +
                                            "<T>If you still want to add an item with this code, first change the code of the existing subject.</T>\n" +
                                            "[" + Code.Replace(" ", "") + "] <T>Replace with</T> [" + Code.Replace(" ", "") + "_].",
                                            "", ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor");
                return false;
            }
            return true;
        }

        private void CreateResponsiblePersoneHasBennChanged() 
        {
            // Columns are created once and then only cleared, so rows from an earlier save never
            // repeat.
            if (ResponsiblePersoneHasBennChanged.Columns.Count == 0)
            {
                this.ResponsiblePersoneHasBennChanged.Columns.Add("OA_DebitorCreditorIDPrevious", typeof(int));
                this.ResponsiblePersoneHasBennChanged.Columns.Add("OA_DebitorCreditorIDNext", typeof(int));
                this.ResponsiblePersoneHasBennChanged.Columns.Add("OA_CostCentreID", typeof(int));
                this.ResponsiblePersoneHasBennChanged.Columns.Add("Transmetted", typeof(DateTime));
            }
            else
            {
                this.ResponsiblePersoneHasBennChanged.Clear();
            }
        }

        private bool ChecEnums() {
            String Result = "";
            String EnumValueName = "";
            // Values cast from database integers may fall outside the enums, so both are checked
            // before saving.
            if (!Enum.IsDefined(typeof(VATTypeItemENUM), VATType)) {
                // Both enums are checked before returning, so one error can list both invalid
                // values.
                EnumValueName = MyTools.GetEnumAllValueNames("VATTypeItemENUM");
                Result += "<T>Type</T> [" + VATType + "] <> " + EnumValueName;
            }
            if (!Enum.IsDefined(typeof(ItemTypeENUM), _ItemType)) {
                EnumValueName = MyTools.GetEnumAllValueNames("ItemTypeENUM");
                Result += "<T>Type</T> [" + _ItemType + "] <> " + EnumValueName;
            }
            if (Result != "") {
                ActiveDatabase.ErrorAdd(51056, "", Result + "\n" + RecordVisualizer(),
                                    "", ErrorTypeENUM.ErrorType_Error,
                                                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name,
                                                 "CheckProperties", "JaldaDor");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Resets one view row to 1 related unit = 1 register unit, with the current register
        /// unit's name. The handlers are not guarded here. The quantity write recomputes the rate
        /// from the row's Measure, and the Measure write recomputes it again, ending at rate 1.
        /// </summary>
        public void ItemUnitsDataTable_SetDefaults(int RoesIndex) {
            ItemUnitsView.Rows[RoesIndex]["Related unit quantity"] = 1;
            ItemUnitsView.Rows[RoesIndex][" "] = "=";
            ItemUnitsView.Rows[RoesIndex]["Measure"] = 1;
            ItemUnitsView.Rows[RoesIndex]["Register unit"] = _Unit;
        }


        public void Fill_ItemUnitsDataTable(String RelTableIdFieldName) {
            DataRow ChildRow;
            // Walks backwards so deleting rows does not shift the indexes still to be visited.
            // Stored rows with key 0, or no longer present in the view, are removed.
            for (int i = ItemUnitsDataTable.Rows.Count - 1; i >= 0; i--) {
                // For example, stored keys 5, 6 and 7 with view keys 5, 7 and 0: stored row 6 is
                // removed, rows 5 and 7 are updated, and the view's 0 row is added as a new stored
                // row.
                if (MyDORVOTRO_Tools.GetIntValue(ItemUnitsDataTable.Rows[i][RelTableIdFieldName].ToString()) == 0) {
                    ItemUnitsDataTable.Rows[i].Delete();
                }
                else if (MyDORVOTRO_Tools.FindInDataTable(ItemUnitsView, RelTableIdFieldName,
                                              ItemUnitsDataTable.Rows[i][RelTableIdFieldName].ToString(), 0, false) == -1) {
                    ItemUnitsDataTable.Rows[i].Delete();
                }
            }
            // AcceptChanges right after the deletes removes those rows from the collection, so the
            // index lookups below see only the rows that remain.
            ItemUnitsDataTable.AcceptChanges();
            bool AddNewRow = false;
            // SecondSetValue is raised because writing SequenceNumber into the view would
            // otherwise fire the unit change handlers.
            SecondSetValue = true;
            for (int i = 0; i < ItemUnitsView.Rows.Count; i++) {
                AddNewRow = false;
                int Where = -1;
                // View rows with a positive key update their stored row. Rows with key 0 or an
                // unknown key are added as new.
                if (MyDORVOTRO_Tools.GetIntValue(ItemUnitsView.Rows[i][RelTableIdFieldName].ToString()) > 0) {
                    Where = MyDORVOTRO_Tools.FindInDataTable(ItemUnitsDataTable, RelTableIdFieldName,
                                                 ItemUnitsView.Rows[i][RelTableIdFieldName].ToString(), 0, false);
                }
                if (Where == -1) {
                    AddNewRow = true;
                }
                if (AddNewRow) {
                    ChildRow = ItemUnitsDataTable.NewRow();
                }
                else {
                    ChildRow = ItemUnitsDataTable.Rows[Where];
                }
                // The stored table uses column names without spaces, RelatedUnitQuantity and
                // StockRegisterRate, while the view uses spaced names.
                ChildRow["RelatedUnitQuantity"] = ItemUnitsView.Rows[i]["Related unit quantity"];
                ChildRow["RelatedOA_StockUnitsID"] = ItemUnitsView.Rows[i]["RelatedOA_StockUnitsID"];
                ChildRow["Measure"] = ItemUnitsView.Rows[i]["Measure"];
                // The rate is recomputed from Measure and quantity here, not taken from the view
                // column. Example: 12 / 1 = 12, and a zero quantity gives 0.
                if (MyDORVOTRO_Tools.GetDoubleValue(ItemUnitsView.Rows[i]["Related unit quantity"].ToString(), 8) != 0)
                {
                    ChildRow["StockRegisterRate"] = MyDORVOTRO_Tools.GetDoubleValue(ItemUnitsView.Rows[i]["Measure"].ToString(), 8) / MyDORVOTRO_Tools.GetDoubleValue(ItemUnitsView.Rows[i]["Related unit quantity"].ToString(), 8);
                }
                else
                {
                    ChildRow["StockRegisterRate"] = 0;
                }
                // Both tables are renumbered 1..n in view order. Update maps the generated keys
                // back using these numbers.
                ItemUnitsView.Rows[i]["SequenceNumber"] = i + 1;
                ChildRow["SequenceNumber"] = i + 1;
                if (AddNewRow) {
                    ItemUnitsDataTable.Rows.Add(ChildRow);
                }
            }
            ItemUnitsDataTable.AcceptChanges();
            SecondSetValue = false;
        }

        public void Fill_ItemLocations(String RelTableIdFieldName)
        {
            DataRow ChildRow;
            // Same sync as Fill_ItemUnitsDataTable. Only the location reference and the order are
            // copied.
            for (int i = DataTableLocations.Rows.Count - 1; i >= 0; i--)
            {
                if (MyDORVOTRO_Tools.GetIntValue(DataTableLocations.Rows[i][RelTableIdFieldName].ToString()) == 0)
                {
                    DataTableLocations.Rows[i].Delete();
                }
                else if (MyDORVOTRO_Tools.FindInDataTable(DataTableLocationsView, RelTableIdFieldName,
                                              DataTableLocations.Rows[i][RelTableIdFieldName].ToString(), 0, false) == -1)
                {
                    DataTableLocations.Rows[i].Delete();
                }
            }
            DataTableLocations.AcceptChanges();
            bool AddNewRow = false;
            SecondSetValue = true;
            for (int i = 0; i < DataTableLocationsView.Rows.Count; i++)
            {
                AddNewRow = false;
                int Where = -1;
                if (MyDORVOTRO_Tools.GetIntValue(DataTableLocationsView.Rows[i][RelTableIdFieldName].ToString()) > 0)
                {
                    Where = MyDORVOTRO_Tools.FindInDataTable(DataTableLocations, RelTableIdFieldName,
                                                 DataTableLocationsView.Rows[i][RelTableIdFieldName].ToString(), 0, false);
                }
                if (Where == -1)
                {
                    AddNewRow = true;
                }
                if (AddNewRow)
                {
                    ChildRow = DataTableLocations.NewRow();
                }
                else
                {
                    ChildRow = DataTableLocations.Rows[Where];
                }
                // Only the location reference is copied. The location and cost centre names exist
                // only in the view.
                ChildRow["OA_CostCentreLocationsID"] = DataTableLocationsView.Rows[i]["OA_CostCentreLocationsID"];
                DataTableLocationsView.Rows[i]["SequenceNumber"] = i + 1;
                ChildRow["SequenceNumber"] = i + 1;
                if (AddNewRow)
                {
                    DataTableLocations.Rows.Add(ChildRow);
                }
            }
            DataTableLocations.AcceptChanges();
            SecondSetValue = false;
        }

        public void Fill_ItemResponsiblePerson(String RelTableIdFieldName)
        {
            DataRow ChildRow;
            // Same sync. Copies cost centre, person and transfer date.
            for (int i = DataTableResponsiblePerson.Rows.Count - 1; i >= 0; i--)
            {
                if (MyDORVOTRO_Tools.GetIntValue(DataTableResponsiblePerson.Rows[i][RelTableIdFieldName].ToString()) == 0)
                {
                    DataTableResponsiblePerson.Rows[i].Delete();
                }
                else if (MyDORVOTRO_Tools.FindInDataTable(DataTableResponsiblePersonView, RelTableIdFieldName,
                                              DataTableResponsiblePerson.Rows[i][RelTableIdFieldName].ToString(), 0, false) == -1)
                {
                    DataTableResponsiblePerson.Rows[i].Delete();
                }
            }
            DataTableResponsiblePerson.AcceptChanges();
            bool AddNewRow = false;
            SecondSetValue = true;
            for (int i = 0; i < DataTableResponsiblePersonView.Rows.Count; i++)
            {
                AddNewRow = false;
                int Where = -1;
                if (MyDORVOTRO_Tools.GetIntValue(DataTableResponsiblePersonView.Rows[i][RelTableIdFieldName].ToString()) > 0)
                {
                    Where = MyDORVOTRO_Tools.FindInDataTable(DataTableResponsiblePerson, RelTableIdFieldName,
                                                 DataTableResponsiblePersonView.Rows[i][RelTableIdFieldName].ToString(), 0, false);
                }
                if (Where == -1)
                {
                    AddNewRow = true;
                }
                if (AddNewRow)
                {
                    ChildRow = DataTableResponsiblePerson.NewRow();
                }
                else
                {
                    ChildRow = DataTableResponsiblePerson.Rows[Where];
                }
                // All three edited values are copied, NULLs included.
                ChildRow["OA_CostCentreID"] = DataTableResponsiblePersonView.Rows[i]["OA_CostCentreID"];
                ChildRow["OA_DebitorCreditorID"] = DataTableResponsiblePersonView.Rows[i]["OA_DebitorCreditorID"];
                ChildRow["Transmetted"] = DataTableResponsiblePersonView.Rows[i]["Transmetted"];
                DataTableResponsiblePersonView.Rows[i]["SequenceNumber"] = i + 1;
                ChildRow["SequenceNumber"] = i + 1;
                if (AddNewRow)
                {
                    DataTableResponsiblePerson.Rows.Add(ChildRow);
                }
            }
            DataTableResponsiblePerson.AcceptChanges();
            SecondSetValue = false;
        }


        DORVOTRO_Tools.SaveDataToDatabasestruct[] MeasureMySaveDataToDatabaseForList;
        DataTable[] MeasureWorkingDataTableForList;
        public double StockRegisterRate(int OA_ItemsID, int OA_StockUnitsID, DataBase pActiveDatabase, String Unit = "") {
            // The arrays are reallocated on every call, so this works without a prior load and
            // uses only the passed database.
            MeasureMySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            MeasureWorkingDataTableForList = new DataTable[2];
            MeasureMySaveDataToDatabaseForList[0].SQL_SELECT_String = "SELECT [OA_StockUnitsID] FROM [OA_Items] WHERE [OA_ItemsID]=" + OA_ItemsID.ToString();
            // With no unit ID the related unit is looked up by name instead.
            if (OA_StockUnitsID == 0)
            {
                // By name, the item's conversion rows are joined to unit names and the name is
                // matched exactly. A null name is treated as empty text.
                MeasureMySaveDataToDatabaseForList[1].SQL_SELECT_String = "SELECT [StockRegisterRate] FROM [OA_StockUnits] RIGHT JOIN [OA_ItemStockUnits] " +
                    "ON [OA_StockUnits].[OA_StockUnitsID]=[OA_ItemStockUnits].[RelatedOA_StockUnitsID] WHERE [OA_ItemStockUnits].[OA_ItemsID]=" + OA_ItemsID.ToString() + " AND [OA_StockUnits].[Unit]=N'" + (Unit ?? "").Replace("'", "''") + "'";
            }
            else
            {
                MeasureMySaveDataToDatabaseForList[1].SQL_SELECT_String = "SELECT [StockRegisterRate] FROM [OA_ItemStockUnits] WHERE [OA_ItemsID]=" + OA_ItemsID.ToString() + " AND [RelatedOA_StockUnitsID]=" + OA_StockUnitsID.ToString();
            }
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MeasureMySaveDataToDatabaseForList, MeasureWorkingDataTableForList,
                pActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, pActiveDatabase.oCeTrans,
                pActiveDatabase.DBConnection, ref DBSqlDataAdapter, pActiveDatabase.oTrans,
                pActiveDatabase.CommandTimeout, pActiveDatabase.MSSQLProductVersion))
            {
                return 0;
            }
            // Returns 0 for an unknown item. Returns 1 when the unit has no conversion row, which
            // covers the register unit itself. Otherwise returns the stored rate, meaning register
            // units per one of this unit.
            if (MeasureWorkingDataTableForList[0].Rows.Count > 0)
            {
                if (MeasureWorkingDataTableForList[1].Rows.Count > 0)
                {
                    return MyDORVOTRO_Tools.GetDoubleValue(MeasureWorkingDataTableForList[1].Rows[0][0].ToString(),8);
                }
                else
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Factor that converts a quantity from the previous unit to the new one, as This /
        /// Previous. The register unit counts as rate 1. Example: previous box rate 12, new pack
        /// rate 6, gives 0.5. Any read failure, unknown item or zero rate gives 1.
        /// </summary>
        public double StockRegisterRateDifference(int OA_ItemsID, int PreviousOA_StockUnitsID, int OA_StockUnitsID,
            DataBase pActiveDatabase) {
            MeasureMySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[3];
            MeasureWorkingDataTableForList = new DataTable[3];
            MeasureMySaveDataToDatabaseForList[0].SQL_SELECT_String = "SELECT [OA_StockUnitsID] FROM [OA_Items] WHERE [OA_ItemsID]=" + OA_ItemsID.ToString();
            MeasureMySaveDataToDatabaseForList[1].SQL_SELECT_String = "SELECT [StockRegisterRate] FROM [OA_ItemStockUnits] WHERE [OA_ItemsID]=" + OA_ItemsID.ToString() + " AND [RelatedOA_StockUnitsID]=" + PreviousOA_StockUnitsID.ToString();
            MeasureMySaveDataToDatabaseForList[2].SQL_SELECT_String = "SELECT [StockRegisterRate] FROM [OA_ItemStockUnits] WHERE [OA_ItemsID]=" + OA_ItemsID.ToString() + " AND [RelatedOA_StockUnitsID]=" + OA_StockUnitsID.ToString();
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MeasureMySaveDataToDatabaseForList, MeasureWorkingDataTableForList,
                        pActiveDatabase.DBCeConnection, pActiveDatabase.oCeTrans,
                        pActiveDatabase.DBConnection, pActiveDatabase.oTrans, pActiveDatabase.ConnectionTimeout)) {
                return 1;
            }
            Double Previous = 1;
            Double This = 1;
            if (MeasureWorkingDataTableForList[0].Rows.Count > 0) {
                // A unit equal to the item's register unit keeps rate 1, even if a conversion row
                // exists for it. For example, with register unit pcs, previous unit pcs and new
                // unit box at rate 12, the result is 12 / 1 = 12.
                if (MyDORVOTRO_Tools.GetIntValue(MeasureWorkingDataTableForList[0].Rows[0][0].ToString()) != PreviousOA_StockUnitsID
                    && MeasureWorkingDataTableForList[1].Rows.Count > 0) {
                    Previous = MyDORVOTRO_Tools.GetDoubleValue(MeasureWorkingDataTableForList[1].Rows[0][0].ToString(),8);
                }
                if (MyDORVOTRO_Tools.GetIntValue(MeasureWorkingDataTableForList[0].Rows[0][0].ToString()) != OA_StockUnitsID
                    && MeasureWorkingDataTableForList[2].Rows.Count > 0) {
                    This = MyDORVOTRO_Tools.GetDoubleValue(MeasureWorkingDataTableForList[2].Rows[0][0].ToString(), 8);
                }
                if (Previous != 0 && This != 0) {
                    return This / Previous;
                }
            }
            return 1;
        }
        /// <summary>
        /// Same as above, with the units given by name.
        /// </summary>
        public double StockRegisterRateDifference(int OA_ItemsID, String PreviousUnit, String Unit, DataBase pActiveDatabase) {
            MeasureMySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[3];
            MeasureWorkingDataTableForList = new DataTable[3];
            MeasureMySaveDataToDatabaseForList[0].SQL_SELECT_String = "SELECT [Unit] FROM [OA_StockUnits] RIGHT JOIN [OA_Items] ON [OA_StockUnits].[OA_StockUnitsID]=[OA_Items].[OA_StockUnitsID]  WHERE [OA_ItemsID]=" + OA_ItemsID.ToString();
            MeasureMySaveDataToDatabaseForList[1].SQL_SELECT_String = "SELECT [StockRegisterRate] FROM [OA_StockUnits] RIGHT JOIN [OA_ItemStockUnits] ON [OA_StockUnits].[OA_StockUnitsID]=[OA_ItemStockUnits].[RelatedOA_StockUnitsID] WHERE [OA_ItemsID]=" + OA_ItemsID.ToString() + " AND [OA_StockUnits].[Unit]=N'" + (PreviousUnit ?? "").Replace("'", "''") + "'";
            MeasureMySaveDataToDatabaseForList[2].SQL_SELECT_String = "SELECT [StockRegisterRate] FROM [OA_StockUnits] RIGHT JOIN [OA_ItemStockUnits] ON [OA_StockUnits].[OA_StockUnitsID]=[OA_ItemStockUnits].[RelatedOA_StockUnitsID] WHERE [OA_ItemsID]=" + OA_ItemsID.ToString() + " AND [OA_StockUnits].[Unit]=N'" + (Unit ?? "").Replace("'", "''") + "'";
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MeasureMySaveDataToDatabaseForList, MeasureWorkingDataTableForList,
                        pActiveDatabase.DBCeConnection, pActiveDatabase.oCeTrans, 
                        pActiveDatabase.DBConnection, pActiveDatabase.oTrans, pActiveDatabase.ConnectionTimeout)) 
            {
                return 1;
            }
            double Previous = 1;
            double This = 1;
            if (MeasureWorkingDataTableForList[0].Rows.Count > 0) 
            {
                // Names are compared with the register unit name by exact string equality.
                if (MyDORVOTRO_Tools.GetStringValue(MeasureWorkingDataTableForList[0].Rows[0][0].ToString()) != PreviousUnit
                    && MeasureWorkingDataTableForList[1].Rows.Count > 0) 
                {
                    Previous = MyDORVOTRO_Tools.GetDoubleValue(MeasureWorkingDataTableForList[1].Rows[0][0].ToString(), 8);
                }
                if (MyDORVOTRO_Tools.GetStringValue(MeasureWorkingDataTableForList[0].Rows[0][0].ToString()) != Unit
                    && MeasureWorkingDataTableForList[2].Rows.Count > 0) 
                {
                    This = MyDORVOTRO_Tools.GetDoubleValue(MeasureWorkingDataTableForList[2].Rows[0][0].ToString(), 8);
                }
                if (Previous != 0 && This != 0) {
                    return This / Previous;
                }
            }
            return 1;
        }

        /// <summary>
        /// Works on the loaded unit table: 1 for the register unit, the stored rate for a related
        /// unit, and 0 when the unit is unknown.
        /// </summary>
        public double StockRegisterRate(int pOA_StockUnitsID) 
        {
            if (OA_StockUnitsID != pOA_StockUnitsID) 
            {
                // Reads the stored unit table, so it sees rows as loaded or as last synced by
                // Fill_ItemUnitsDataTable, not unsaved edits in the view.
                DataRow[] Row = ItemUnitsDataTable.Select("[RelatedOA_StockUnitsID]=" + pOA_StockUnitsID);
                if (Row.Length != 0) 
                {
                    return MyDORVOTRO_Tools.GetDoubleValue(Row[0]["StockRegisterRate"].ToString(),8);
                }
                return 0;
            }
            return 1;
        }

        //Visible:
        public int ID {
            // Read-only for callers. It is set by the loads, AddNew, Duplicate and the save.
            get { return _ID; }
        }
        public ItemTypeENUM ItemType {
            get { return _ItemType; }
            // No range check here. ChecEnums rejects undefined values before a save.
            set { _ItemType = value; }
        }
        public String RegisterParentAccount {
            get { return _RegisterParentAccount; }
            set
            {
                // The account is matched by its exact Account text. An unknown non-blank name
                // keeps the text with ID 0 and logs an error.
                _RegisterParentAccount = value;
                _OA_AccountsID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + (value ?? "").Replace("'", "''") + "'",
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                if (_OA_AccountsID == 0 && value.Trim() != "")
                {
                    ActiveDatabase.ErrorAdd(51190, "",
                                            RecordVisualizer() + "[RegisterParentAccount]=" + value,
                                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                            System.IO.Path.GetFileName(
                                                System.Reflection.Assembly.GetExecutingAssembly().Location),
                                            GetType().Name, "set property", "JaldaDor");
                }
            }
        }
        public int OA_AccountsID {
            get { return _OA_AccountsID; }
            set
            {
                _OA_AccountsID = value;
                // The ID is compared as quoted text, so 0 finds no account and no error is logged.
                _RegisterParentAccount = MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=N'" + value + "'",
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (_RegisterParentAccount == "" && value != 0)
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_AccountsID]=" + value,
                                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                            System.IO.Path.GetFileName(
                                                System.Reflection.Assembly.GetExecutingAssembly().Location),
                                            GetType().Name, "set property", "JaldaDor");
                }
            }
        }
        public String ItemWriteOffExpenseAccount {
            get { return _ItemWriteOffExpenseAccount; }
            set
            {
                // Same lookup as RegisterParentAccount, for the write-off expense account.
                _ItemWriteOffExpenseAccount = value;
                _OA_AccountsIDExpenseAccount = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + (value ?? "").Replace("'", "''") + "'",
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                if (_OA_AccountsIDExpenseAccount == 0 && value.Trim() != "")
                {
                    ActiveDatabase.ErrorAdd(51190, "",
                                            RecordVisualizer() + "[ItemWriteOffExpenseAccount]=" + value,
                                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                            System.IO.Path.GetFileName(
                                                System.Reflection.Assembly.GetExecutingAssembly().Location),
                                            GetType().Name, "set property", "JaldaDor");
                }
            }
        }
        public int OA_AccountsIDExpenseAccount {
            get { return _OA_AccountsIDExpenseAccount; }
            set
            {
                // Same as OA_AccountsID, for the write-off expense account. The ID is compared as
                // quoted text, so 0 finds no account and logs nothing.
                _OA_AccountsIDExpenseAccount = value;
                _ItemWriteOffExpenseAccount = MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=N'" + value + "'",
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (_ItemWriteOffExpenseAccount == "" && value != 0)
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_AccountsIDExpenseAccount]=" + value,
                                            MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                            System.IO.Path.GetFileName(
                                                System.Reflection.Assembly.GetExecutingAssembly().Location),
                                            GetType().Name, "set property", "JaldaDor");
                }
            }
        }
        public bool GetSalePriceBySalePriceTypes(ref double pSalePrice, ref int pOA_CurrenciesID, String pSalePriceType)
        {
            // Resolves the price type by its exact Description and delegates, so both overloads
            // share the fallback to the item's own price.
            int OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_SalePriceTypesID", "OA_SalePriceTypes",
                "WHERE [Description]=N'" + (pSalePriceType ?? "").Replace("'", "''") + "'",
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            return GetSalePriceBySalePriceTypes(ref pSalePrice, ref pOA_CurrenciesID, OA_SalePriceTypesID);
        }
        public bool GetSalePriceBySalePriceTypes(ref double pSalePrice, ref int pOA_CurrenciesID, int OA_SalePriceTypesID)
        {
            // The item's own price and currency are returned whenever no price of the given type
            // applies.
            pSalePrice = SalePrice;
            pOA_CurrenciesID = _OA_CurrenciesID;
            // Typed prices are used only with the managerial licence and for a saved item. Only
            // positive prices of price types that are not closed count.
            if (ActiveDatabase.LicenseManagerialAccounting == 0 || _ID == 0 || OA_SalePriceTypesID == 0)
            {
                return false;
            }
            
                String S = "SELECT [OA_SalePrices].[SalePrice],[OA_SalePrices].[OA_CurrenciesID] FROM [OA_SalePriceTypes] RIGHT JOIN [OA_SalePrices] ON [OA_SalePriceTypes].[OA_SalePriceTypesID]=[OA_SalePrices].[OA_SalePriceTypesID] " +
                    "WHERE [OA_SalePrices].[OA_ItemsID]=" + ID + " AND [OA_SalePrices].[OA_SalePriceTypesID] = " + OA_SalePriceTypesID +
                    " AND [OA_SalePrices].[SalePrice]>0 AND ([OA_SalePriceTypes].[IsClosed] IS NULL OR [OA_SalePriceTypes].[IsClosed]=0)";

                DataTable DT = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase(S, DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                    ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // With no qualifying row, the outputs keep the item's own price and currency set
                // above.
                if (DT.Rows.Count == 0)
                {
                    return false;
                }
                // If several prices match, only the first row returned is used.
                pSalePrice = MyDORVOTRO_Tools.GetDoubleValue(DT.Rows[0]["SalePrice"].ToString(), 8);
                pOA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(DT.Rows[0]["OA_CurrenciesID"].ToString());
                DT = null;
            return true;
        }
        public double GetSalePriceByUnit(int OA_StockUnitsID_SpecifiedUnit, double pSalePrice) {
            double ReturnSalePrice = pSalePrice;
            // Uses the OA_StockUnitsID_SaleUnit property, so with SaleUnitIfIsNullGetUnit an unset
            // sale unit counts as the register unit. Rates come from the view's Stock register
            // rate column, including unsaved edits.
            try {
                // Converts a price from the sale unit to the requested unit through the register
                // unit: divide by the sale unit's rate, then multiply by the requested unit's
                // rate. Example: 24 per box at rate 12 gives 2 per register unit, and a pack at
                // rate 6 then costs 12. A missing rate row skips that step. Any exception returns
                // the input price unchanged.
                if (OA_StockUnitsID_SaleUnit != OA_StockUnitsID) {
                    // Sale unit differs from the register unit, and the target is the register
                    // unit: only divide. For example, 24 per box at rate 12 gives 2.
                    if (OA_StockUnitsID_SpecifiedUnit == OA_StockUnitsID) {
                        DataRow[] SelectedRows1;

                        SelectedRows1 = ItemUnitsView.Select("RelatedOA_StockUnitsID = " + OA_StockUnitsID_SaleUnit.ToString());
                        if (SelectedRows1.Length != 0) {
                            ReturnSalePrice = ReturnSalePrice / MyDORVOTRO_Tools.GetDoubleValue(SelectedRows1[0]["Stock register rate"].ToString(),8);
                        }
                    }
                    else if (OA_StockUnitsID_SpecifiedUnit != OA_StockUnitsID_SaleUnit) {
                        // Target is a third unit: divide by the sale unit's rate, then multiply by
                        // the target's rate. A target equal to the sale unit returns the price
                        // unchanged.
                        DataRow[] SelectedRows1, SelectedRows2;

                        SelectedRows1 = ItemUnitsView.Select("RelatedOA_StockUnitsID = " + OA_StockUnitsID_SaleUnit.ToString());
                        if (SelectedRows1.Length != 0) {
                            ReturnSalePrice = ReturnSalePrice / MyDORVOTRO_Tools.GetDoubleValue(SelectedRows1[0]["Stock register rate"].ToString(),8);
                        }
                        SelectedRows2 = ItemUnitsView.Select("RelatedOA_StockUnitsID = " + OA_StockUnitsID_SpecifiedUnit.ToString());
                        if (SelectedRows2.Length != 0) {
                            ReturnSalePrice = ReturnSalePrice * MyDORVOTRO_Tools.GetDoubleValue(SelectedRows2[0]["Stock register rate"].ToString(),8);
                        }
                    }
                }
                else if (OA_StockUnitsID_SpecifiedUnit != OA_StockUnitsID_SaleUnit) {
                    // Sale unit equals the register unit: only multiply. For example, 2 per unit
                    // with a box at rate 12 gives 24.
                    DataRow[] SelectedRows2;

                    SelectedRows2 = ItemUnitsView.Select("RelatedOA_StockUnitsID = " + OA_StockUnitsID_SpecifiedUnit.ToString());
                    if (SelectedRows2.Length != 0) {
                        ReturnSalePrice = ReturnSalePrice * MyDORVOTRO_Tools.GetDoubleValue(SelectedRows2[0]["Stock register rate"].ToString(),8);
                    }
                }
            }
            catch {

            }
            return ReturnSalePrice;
        }


        public bool FillDataForComboList(DataBase ActiveDatabase, DataTable ComboList, String e_ComboTextboxValue, bool IsCodeField) {
            DataTable ListDataTable = new DataTable();
            // The combo is emptied first, so it holds only this search's rows even when a pass
            // fails and returns false. Each pass upper-cases the typed text and runs it through
            // CorrectForTSQLLike before it goes into a LIKE pattern that declares ╚ as its escape
            // character. With ComboButtonListEnableItemCodeContecstSearch, a leading % lets code
            // and inventory number match anywhere, not only at the start.
            ComboList.Clear();
            
            // Fills the combo in three passes: by code prefix, then by inventory number, then by
            // name anywhere in the text. Closed items are always excluded, and the list is cut at
            // ComboButtonListItemsCount.
            if (!ListFillData(ActiveDatabase, ref ListDataTable,
                                      ActiveDatabase.ComboButtonListItemsCount,
                                              " [Close date] Is null AND " + 
                                              " UPPER([Code]) LIKE N'" + (ActiveDatabase.ComboButtonListEnableItemCodeContecstSearch ? "%" : "") +
                                              MyDORVOTRO_Tools.CorrectForTSQLLike(e_ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'",
                                              "Code", false))
            {
                return false;
            }
            for (int i = 0; i < ListDataTable.Rows.Count; i++)
            {
                // Each combo row gets display text, a value and the item ID. For example, code
                // A-1, inventory INV7 and name Chair show as "A-1 [INV7]  - Chair", and without an
                // inventory number as "A-1 - Chair". IsCodeField chooses code or name as the
                // value.
                ComboList.Rows.Add(ListDataTable.Rows[i]["Code"].ToString() +
                                    (MyDORVOTRO_Tools.GetStringValue(ListDataTable.Rows[i]["Inventory number"].ToString()) == "" ? "" : " [" + ListDataTable.Rows[i]["Inventory number"].ToString() + "] ")
                                    + " - " + ListDataTable.Rows[i]["Name"].ToString(),
                                    (IsCodeField ? ListDataTable.Rows[i]["Code"].ToString() : ListDataTable.Rows[i]["Name"].ToString()), ListDataTable.Rows[i]["OA_ItemsID"].ToString());
            }
            // The second pass runs only when the first returned fewer rows than the limit. Unlike
            // the name pass, it does not skip items already listed.
            if (ListDataTable.Rows.Count < ActiveDatabase.ComboButtonListItemsCount)
            {
                if (!ListFillData(ActiveDatabase, ref ListDataTable,
                                          ActiveDatabase.ComboButtonListItemsCount,
                                                  " [Close date] Is null AND " +
                                                  "  UPPER([Inventory number]) LIKE N'" + (ActiveDatabase.ComboButtonListEnableItemCodeContecstSearch ? "%" : "") +
                                                  MyDORVOTRO_Tools.CorrectForTSQLLike(e_ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'",
                                                  "[Inventory number]", false))
                {
                    return false;
                }
                for (int j = 0; j < ListDataTable.Rows.Count; j++) 
                {
                    ComboList.Rows.Add(ListDataTable.Rows[j]["Code"].ToString() +
                                        (MyDORVOTRO_Tools.GetStringValue(ListDataTable.Rows[j]["Inventory number"].ToString()) == "" ? "" :" [" + ListDataTable.Rows[j]["Inventory number"].ToString() + "] ")
                                        + " - " + ListDataTable.Rows[j]["Name"].ToString(), 
                                        (IsCodeField ? ListDataTable.Rows[j]["Code"].ToString() : ListDataTable.Rows[j]["Name"].ToString()), ListDataTable.Rows[j]["OA_ItemsID"].ToString());
                    if (ComboList.Rows.Count == ActiveDatabase.ComboButtonListItemsCount) 
                    {
                        break;
                    }
                }
            }
            // This test looks at the row count of the latest pass, not the combo's total.
            if (ListDataTable.Rows.Count < ActiveDatabase.ComboButtonListItemsCount) {
                // The name pass asks only for the slots still free in the combo.
                if (!ListFillData(ActiveDatabase, ref ListDataTable,
                                          ActiveDatabase.ComboButtonListItemsCount - ComboList.Rows.Count,
                                                  " [Close date] Is null AND " + 
                                                  "UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e_ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'",
                                                  "")) {
                    return false;
                }
                for (int j = 0; j < ListDataTable.Rows.Count; j++) {
                    // The name pass can return items already listed, so duplicates are skipped by
                    // ID.
                    if (MyDORVOTRO_Tools.FindInDataTable(ComboList, "IDValue", ListDataTable.Rows[j]["OA_ItemsID"].ToString(),0,false) == -1) 
                    {
                        ComboList.Rows.Add(ListDataTable.Rows[j]["Code"].ToString() +
                                    (MyDORVOTRO_Tools.GetStringValue(ListDataTable.Rows[j]["Inventory number"].ToString()) == "" ? "" : " [" + ListDataTable.Rows[j]["Inventory number"].ToString() + "] ")
                                    + " - " + ListDataTable.Rows[j]["Name"].ToString(),
                                    (IsCodeField ? ListDataTable.Rows[j]["Code"].ToString() : ListDataTable.Rows[j]["Name"].ToString()), ListDataTable.Rows[j]["OA_ItemsID"].ToString());
                    }
                    if (ComboList.Rows.Count == ActiveDatabase.ComboButtonListItemsCount) 
                    {
                        break;
                    }
                }
            }
            ListDataTable = null;
            return true;
        }
        /// <summary>
        /// Set by SetProperties and read by Update after the save, to decide whether existing
        /// entries are moved to the new register unit.
        /// </summary>
        private Boolean OA_StockUnitsIDChanged;
        private int PrevOA_StockUnitsID;
    }
}
