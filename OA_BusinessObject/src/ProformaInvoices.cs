/*
 * Manages one proforma invoice: a header row in OA_Transactions plus its item lines, held both as
 * a grid table (ItemsView) and an updatable table (ItemsDataTable). An entry point (Get, AddNew,
 * Duplicate, Delete or ListFillData) must run first, because it sets ActiveDatabase, which every
 * setter and lookup uses. Header setters resolve codes and names against lookup tables. Changes to
 * currency, rate, price type, receiver, cost centre or VAT type call ResetPrices, which rewrites
 * each line so that OnColumnChanging re-prices it. Update copies the header fields and grid lines
 * into the working tables and saves them, with the links, in one transaction.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using GalmeBex;
using System.Runtime.InteropServices;


namespace OA_BusinessObject
{
    /// <summary>
    /// Marked visible to COM, so COM clients can create the class and call its public members as
    /// well as .NET code. Instances hold per-document state: one object edits one invoice at a
    /// time, and a new Get, AddNew or Duplicate replaces the loaded tables and header values.
    /// </summary>
    [ComVisible(true)]
    public class ProformaInvoices : IDisposable
    {
        /// <summary>
        /// Key of this document's row in OA_TransactionTypes. GetTransactionTypeForBanktransfer
        /// looks it up to get OA_TransactionTypesID, and ForceGetProperties searches the view
        /// declaration text for it and swaps in another type's key.
        /// </summary>
        private string GUID = "34B0FE1C-94A0-4F47-8266-29FF87F10EE6";
        /// <summary>
        /// Percentage used wherever the code applies VAT. GenerateVATRate hands it to lines, and
        /// GeneratePriceWithoutVAT divides by 1 + 18/100 = 1.18 to strip it.
        /// </summary>
        private const int VATRate = 18;       

        /// <summary>
        /// Connection, transaction and error sink for every query. It stays null until an entry
        /// point assigns it, so property setters called before Get, AddNew, Duplicate, Delete or
        /// ListFillData have no database to read from.
        /// </summary>
        private DataBase ActiveDatabase;
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Header table. After a load it holds the single OA_Transactions row for _ID, and
        /// SetProperties writes back into Rows[0].
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();
        /// <summary>
        /// Shared rate reader. GetRate fills CurrencyRate and NumberOfUnits, which later code
        /// reads, so the most recent GetRate call decides what those members hold.
        /// </summary>
        private Currency MyCurrency = new Currency();
        private Item MyItem = new Item();
        private FixedAssets MyFixedAssets = new FixedAssets();
        private Tools MyTools = new Tools();
        private Owner MyOwner = new Owner();

        //reflect public actions
        public ActionTypeENUM UpdateAction;
        /// <summary>
        /// Set by ResetPrices just before it re-prices. A cancelled reset leaves the previous
        /// reason in place.
        /// </summary>
        public SalePriceChangingReasonENUM SalePriceChangingLastReason;

        //TransactionLinks class
        public TransactionLinks TransactionLinks=new TransactionLinks();

        //SQL statements
        private string SQLSelectForUpdate = @"SELECT [OA_TransactionsID],[OA_TransactionTypesID],[IsStartBalance],[DocumentDate],[TransactionDate],[SupplierID],[Supplier],[IsRateFixed],[SupplierBankID],[DocumentComment],[Rate],[OA_CurrenciesID],[NumericDocumentNumber],[DocumentNumber],[OA_CostCentreID],[SupplierBankCode],[SupplierBankName],[SupplierBankAccount],[SupplierAddress],[ReceiverID],[ReceiverCode],[ReceiverName],[ReceiverBankID],[ReceiverBankCode],[ReceiverBankName],[ReceiverBankAccount],[ReceiverAddress],[Amount],[VAT],[Excise],[DocumentalConfirm],[Delay],[Comment],[OA_UsersID],[OA_DepartmentsID],[CreateDate],[LastUpdateDate],[DebitorCreditorVATType],[OwnerVATType],[SupplierCode],[OA_SalePriceTypesID],[OA_StatusID] FROM [OA_Transactions]";

        //Grid Working dataTable
        public DataTable ItemsView = new DataTable();
        /// <summary>
        /// ItemsView is the grid table with display columns and recalculation handlers.
        /// ItemsDataTable holds the OA_ManagerialEntries rows that are actually saved.
        /// Fill_ItemUnitsDataTable copies the first into the second before each save.
        /// </summary>
        public DataTable ItemsDataTable = new DataTable();

        //db tehnical
        public string ViewName = "ViewOA_ProformaInvoices";
        /// <summary>
        /// TableName is the updatable header table and ViewName is the list/permission view. The
        /// two are passed together to IsTableReadable and IsActionEnable.
        /// </summary>
        public string TableName = "OA_Transactions";
        public string IDFieldName = "OA_TransactionsID";
        /// <summary>
        /// Slot layout shared by GetProperties and PrepareNewProperties: 0 header table, 1 lines
        /// view (read only), 2 lines table, 3 parameters view (read only), 4 the list view row for
        /// this record. WorkingDataTable uses the same indexes.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[5];
        /// <summary>
        /// Filled by ReadDataFromDatabase in the order of MySaveDataToDatabase. The public tables
        /// DataTable_, ItemsView and ItemsDataTable are references to its slots 0, 1 and 2, not
        /// copies.
        /// </summary>
        private DataTable[] WorkingDataTable = new DataTable[5];
      

        /// <summary>
        /// Standard dispose pattern: the public call runs the managed cleanup and tells the runtime
        /// not to run a finalizer for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Grid handlers are detached before the tables are dropped, so nothing keeps this object
        /// reachable through ItemsView.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handlers are removed with new delegates for the same methods on the same
                // instance. Delegates with equal target and method compare equal, so this detaches
                // the ones added in GetProperties or PrepareNewProperties.
                if (ItemsView != null)
                {
                    ItemsView.TableNewRow -= new DataTableNewRowEventHandler(OnTableNewRow);
                    ItemsView.ColumnChanging -= new DataColumnChangeEventHandler(OnColumnChanging);
                    ItemsView.RowDeleted -= new DataRowChangeEventHandler(OnRowDelete);
                }
                // After this the object cannot be used again. Every method that touches these
                // tables would hit a null reference.
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                ItemsView = null;
                ItemsDataTable = null;
                ListDataSet = null;

                // Helper objects are created with the instance and disposed here along with it.
                MyDORVOTRO_Tools.Dispose();
                MyCurrency.Dispose();
                MyItem.Dispose();
                MyFixedAssets.Dispose();
                MyTools.Dispose();

                TransactionLinks.Dispose();
                MyOwner.Dispose();
            }
        }

        /// <summary>
        /// Lets a caller veto re-pricing. The args carry the reason, and setting Cancel makes
        /// ResetPrices return before changing anything.
        /// </summary>
        public event BeforeProformaResetPricesEventHandler BeforeProformaResetPrices;

        /// <summary>
        /// Raises the event only when someone has subscribed, so an object with no listener never
        /// builds or reads the args beyond this point.
        /// </summary>
        protected virtual void OnBeforeProformaResetPrices(BeforeProformaResetPricesEventArgs e)
        {
            if (BeforeProformaResetPrices != null)
            {
                BeforeProformaResetPrices(this, e);
            }
        }

        #region***************** FIELDS PROPERTY ************************
        /// <summary>
        /// 0 for a new, unsaved document. Update replaces it with the key read back from the saved
        /// header row.
        /// </summary>
        private int _ID;
        private string _ReceiverCode;
        private int _ReceiverID;
        private string _ReceiverName;
        private string _ReceiverBankCode;
        private string _SupplierCode;
        private string _Supplier;
        private string _SupplierBankCode;
        private int _SupplierBankID;
        private int _OA_CurrenciesID;
        private string _Currency;
        private int _OA_CostCentreID;
        private string _CostCentreName;
        private int _OA_StatusID;
        private string _Status;
        private int _OwnerVATType;
        private int _DebitorCreditorVATType;
        private int _OA_SalePriceTypesID;
        private string _SalePriceType;
        private DateTime _DocumentDate;
        /// <summary>
        /// Date as loaded (or as defaulted for a new document). The DocumentDate setter compares
        /// years against it to decide whether the loaded number can be restored.
        /// </summary>
        private DateTime InitDocumentDate = new DateTime();
        /// <summary>
        /// Numeric number as loaded. The DocumentDate setter restores it when the date moves back
        /// into the original year.
        /// </summary>
        private int InitDocumentNumber;

        /// <summary>
        /// Public fields with no lookups or side effects. SetProperties copies them into the header
        /// row as they are, writing 0 IDs as NULL.
        /// </summary>
        public int SupplierID;
        public string SupplierBankName;
        public string SupplierBankAccount;
        public string SupplierAddress;
        public int ReceiverBankID;
        public string ReceiverBankName;
        public string ReceiverBankAccount;
        public string ReceiverAddress;
        public double Amount;
        public double VAT;
        public double Excise;
        public int OA_TransactionTypesID;
        public string DocumentComment;
        /// <summary>
        /// Two numbers are kept: _DocumentNumber is the per-year counter (NumericDocumentNumber)
        /// and _TransactionDocumentNumber is the text shown and saved as DocumentNumber. The
        /// DocumentNumber setter keeps them in step only while they agree.
        /// </summary>
        private int _DocumentNumber;
        private string _TransactionDocumentNumber;
        /// <summary>
        /// _Rate converts the document currency to the register currency. GetProperties and
        /// SetProperties force it to 1 for the register currency.
        /// </summary>
        private double _Rate;
        /// <summary>
        /// When true, the DocumentDate and unfix paths do not re-read the rate, and PriceCorrector
        /// uses _Rate instead of looking up a rate for the date.
        /// </summary>
        private bool _IsRateFixed;


        /// <summary>
        /// A change in the owner's VAT type re-prices all lines with the current price type.
        /// </summary>
        public int OwnerVATType
        {
            get { return _OwnerVATType; }
            set
            {
                // The guard skips ResetPrices when the same type is assigned again, so repeated
                // assignment does not re-price every line.
                if (_OwnerVATType != value)
                {
                    _OwnerVATType = value;
                    ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.SupplierVATType);
                }
            }
        }


        /// <summary>
        /// Read-only. It changes only through ReceiverCode or ReceiverID, which compare old and new
        /// values to decide whether lines need new VAT handling.
        /// </summary>
        public int DebitorCreditorVATType
        {
            get { return _DebitorCreditorVATType; }
        }

        /// <summary>
        /// Setter resolves the ID against OA_Status and keeps the ID and name in step. Both are
        /// cleared together on a miss, so the pair never refers to different records.
        /// </summary>
        public int OA_StatusID
        {
            get { return _OA_StatusID; }
            set
            {

                DataTable MyTable = new DataTable();
                // A missing status clears the status, and an error is logged only for a non-zero
                // value.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_Status] WHERE [OA_StatusID]=" + (value).ToString(), MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyTable.Rows.Count > 0)
                {
                    _OA_StatusID = value;
                    _Status = MyTable.Rows[0]["Name"].ToString();
                }
                else
                {
                    _OA_StatusID = 0;
                    _Status = "";
                    if (value != 0) ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " [OA_StatusID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                }
                MyTable = null;
            }
        }

        /// <summary>
        /// Lookup by name, with quotes doubled so the name stays inside the N'...' literal. The
        /// value must not be null, because Replace is called on it directly.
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
                    // Goes through the OA_StatusID setter, which queries with ID 0, finds nothing
                    // and clears both fields. Its logging is skipped because the value is 0.
                    OA_StatusID = 0;
                    _Status = "";
                    if (value != "") ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Status</T>=[" + value + "]", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                }
                MyTable = null;
            }
        }

        /// <summary>
        /// Besides storing the centre, every assignment calls ResetPriceForCostCentre with that
        /// centre's price type, or with 0 when the ID is unknown. The receiver's own price type can
        /// still take priority there.
        /// </summary>
        public int OA_CostCentreID
        {
            get { return _OA_CostCentreID; }
            set
            {
                DataTable MyTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name],[OA_SalePriceTypesID] FROM [OA_CostCentre] WHERE [OA_CostCentreID]=" + (value).ToString(), MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyTable.Rows.Count > 0)
                {
                    _OA_CostCentreID = value;
                    _CostCentreName=MyTable.Rows[0]["Name"].ToString();
                    // The centre's own sale price type, read in the same query as its name,
                    // becomes the candidate price type for the lines.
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
        /// Same as OA_CostCentreID, but the centre is looked up by name. The value must not be
        /// null, because Replace is called on it directly.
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
                    // Uses the ID property, so an unknown name also runs the ID setter. That
                    // setter queries ID 0, clears the fields and calls ResetPriceForCostCentre(0)
                    // before the lines below run it again.
                    OA_CostCentreID = 0;
                    _CostCentreName = "";
                    ResetPriceForCostCentre(0);
                }
                MyTable = null;
            }
        }

        /// <summary>
        /// The client's price type takes priority when it is set and open. Only without one does
        /// the cost centre's type apply. Prices are reset only if the type actually changes.
        /// </summary>
        private void ResetPriceForCostCentre(int pOA_SalePriceTypesID)
        {
            if (ReceiverID != 0)
            {
                // Reads the receiver's price type from OA_DebitorCreditor on each call. Example:
                // receiver type 5 and open, document type 3, gives a reset to 5. Receiver type 5
                // with document already at 5 returns with no reset.
                int ClientOA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("[OA_SalePriceTypesID]", "OA_DebitorCreditor", "WHERE [OA_DebitorCreditorID]=" + ReceiverID, ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans,ActiveDatabase.oTrans));
                
                if (ClientOA_SalePriceTypesID != 0 && !IsSalePriceTypeClosed(ClientOA_SalePriceTypesID))
                {
                    // Returns whether or not a reset happened, so an open receiver type always
                    // overrides the cost centre's type.
                    if (OA_SalePriceTypesID != ClientOA_SalePriceTypesID) ResetPrices(ClientOA_SalePriceTypesID, SalePriceChangingReasonENUM.ChangingBuyerOrReceiver);
                    return;
                }
                    
            }

            //if the cost centre has another price type
            if (OA_SalePriceTypesID != pOA_SalePriceTypesID)
            {
                // Reached when there is no receiver, or the receiver has no open price type. The
                // cost centre's type, possibly 0, is then applied if it differs.
                ResetPrices(pOA_SalePriceTypesID, SalePriceChangingReasonENUM.CostCentre);
            }
        }

        public DateTime DocumentDate
        {
            get
            { return _DocumentDate; }
            // The number depends on the year. A new document is renumbered only when the year
            // changes. An existing one gets back its loaded number when the date returns to its
            // original year, otherwise it gets the next free number of the new year.
            set
            {
                DateTime PrevDocumentDate = _DocumentDate;
                // For a new document only the year matters, so moving the date within the same
                // year keeps the current number.
                if (UpdateAction == ActionTypeENUM.ActionType_Insert)
                {
                    // Renumbers before _DocumentDate is updated. GetNewNumericDocumentNumber takes
                    // the new date as an argument, so it counts within the new year.
                    if (_DocumentDate.Year != value.Year) DocumentNumber = GetNewNumericDocumentNumber(value);
                }
                else
                {
                    // Returning to the original year restores the loaded number even after earlier
                    // moves to other years. Any year change away from it takes a fresh
                    // maximum-plus-one.
                    if (InitDocumentDate.Year == value.Year)
                        DocumentNumber = InitDocumentNumber;
                    else
                        DocumentNumber = GetNewNumericDocumentNumber(value);
                }

                // Stored before the rate is re-read, because GetCurrencyRate reads _DocumentDate
                // to choose the rate for the new day.
                _DocumentDate = value;
                
                //reset the tansaction rate only in case of DocumentDate was changed and rate was not fixed by user
                if (PrevDocumentDate != _DocumentDate)
                    if (!_IsRateFixed)
                    {
                        // The previous rate is kept to detect a change. An unchanged rate with all
                        // lines in the document currency skips the re-pricing loop.
                        double PrevRate = _Rate;
                        GetCurrencyRate(_Currency);
                        // Lines priced in another currency are re-priced even when the document
                        // rate is the same. PriceCorrector looks up their rates for the new date,
                        // which may differ from the old ones.
                        if (PrevRate != _Rate || ExistsItemInDiffCurrency())
                            ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.CurrencyRate);
                    }
            }
        }

        /// <summary>
        /// True when any current line's sale price currency differs from the document currency.
        /// DataTable.Select without a row-state argument skips deleted rows.
        /// </summary>
        private bool ExistsItemInDiffCurrency()
        {
            // Builds a numeric filter such as [ItemSalePriceOA_CurrenciesID] <> 3 from the
            // document currency ID.
            DataRow[] FounDataRows=  ItemsView.Select("[ItemSalePriceOA_CurrenciesID] <> " + OA_CurrenciesID);
            if(FounDataRows.Length!=0)
                return true;
            else
                return false;
        }


        /// <summary>
        /// Unlike OwnerVATType, this setter has no equality guard. Every assignment queries the
        /// type and re-prices all lines, and an unknown ID leaves type 0 with an empty description.
        /// </summary>
        public int OA_SalePriceTypesID
        {
            get { return _OA_SalePriceTypesID; }
            set
            {
                DataTable MyTable = new DataTable();
                // The integer is concatenated straight into the query, which is also used to
                // re-read the canonical ID and description.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_SalePriceTypesID],[Description] FROM [OA_SalePriceTypes] WHERE [OA_SalePriceTypesID]=" + value, MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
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
                MyTable = null;

                // Prices are reset even when the type has not changed. An unknown type resets to
                // 0.
                ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.InsteadCostCentreFieldSalePriceType);
            }
        }

        /// <summary>
        /// Same as OA_SalePriceTypesID but looked up by description. A null value is treated as an
        /// empty description, which is then resolved like any other unknown text.
        /// </summary>
        public string SalePriceType
        {
            get { return _SalePriceType; }
            set
            {
                DataTable MyTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_SalePriceTypesID],[Description] FROM [OA_SalePriceTypes] WHERE [Description]=N'" + (value ?? "").Replace("'", "''") + "'", MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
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
                MyTable = null;
                ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.InsteadCostCentreFieldSalePriceType);
            }
        }

        /// <summary>
        /// The text number follows the numeric one only while they agree. Example: numeric 7 and
        /// text "7", setting 8 makes the text "8". A text the user changed so it no longer reads as
        /// 7 stays as typed.
        /// </summary>
        public int DocumentNumber
        {
            get { return _DocumentNumber; }
            set
            {   if(MyDORVOTRO_Tools.GetIntValue(_TransactionDocumentNumber)==_DocumentNumber)
                    _TransactionDocumentNumber = value.ToString();
                _DocumentNumber = value;
            }
        }

        /// <summary>
        /// Line breaks are stripped so the number stays on one line, and the same cleaned text is
        /// pushed to TransactionLinks. The value must not be null.
        /// </summary>
        public string TransactionDocumentNumber
        {
            get { return _TransactionDocumentNumber; }
            set
            {
                // Environment.NewLine is platform-specific, so on Windows only the CR LF pair is
                // removed and a lone LF would remain.
                _TransactionDocumentNumber = value.Replace(Environment.NewLine, "");
                TransactionLinks.TransactionDocumentNumber = value.Replace(Environment.NewLine, "");
            }
        }

        /// <summary>
        /// Setting the rate does not set IsRateFixed. A later date change with the rate unfixed can
        /// replace this value with the looked-up rate.
        /// </summary>
        public double Rate
        {
            get
            { return _Rate; }
            set
            {
                // The guard avoids a full re-pricing pass when the same rate is assigned again.
                if (_Rate != value)
                {
                    _Rate = value;
                    ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.CurrencyRate);
                }
            }
        }

        /// <summary>
        /// Fixing the rate only stores the flag. The current _Rate becomes the fixed value, and
        /// nothing is re-priced until something else changes.
        /// </summary>
        public bool IsRateFixed
        {
            get
            { return _IsRateFixed; }
            set
            {
                _IsRateFixed = value;
                // Unfixing the rate re-reads it for the document date and currency.
                if (!value)
                {
                    double PrevRate = _Rate;
                    GetCurrencyRate(_Currency);
                    if (PrevRate != _Rate)
                        ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.CurrencyRate);
                }
            }
        }

        #endregion

        public string ReceiverCode
        {
            get { return _ReceiverCode; }
            set
            {
                // The receiver is cleared first, so an unknown code leaves no receiver and does
                // not re-price.
                _ReceiverCode = "";
                _ReceiverID = 0;
                _ReceiverName = "";
                DataTable MyTable = new DataTable();
                // Looks up the receiver's ID, name, VAT type and price type in one query, so all
                // receiver fields come from the same row.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_DebitorCreditorID],[Name],[VATType],[OA_SalePriceTypesID] FROM [OA_DebitorCreditor] WHERE [Code]=N'" + (value ?? "").Replace("'", "''") + "'", MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyTable.Rows.Count > 0)
                {
                    _ReceiverCode = value;
                    _ReceiverID = MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["OA_DebitorCreditorID"].ToString());
                    _ReceiverName = MyTable.Rows[0]["Name"].ToString();
                    // The VAT type is compared before the new one is stored, so the change can be
                    // detected.
                    bool VATTypeCganged = (DebitorCreditorVATType == MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["VATType"].ToString()) ? false : true);
                    _DebitorCreditorVATType = MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["VATType"].ToString());
                    // Hands both the receiver's price type and the VAT change flag to
                    // ResetPriceForReceiver, which re-prices at most once.
                    ResetPriceForReceiver(MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["OA_SalePriceTypesID"].ToString()), VATTypeCganged);
                }
                MyTable = null;
            }
        }


        /// <summary>
        /// Resolves the supplier name and address from OA_Parameters by owner code. There is no
        /// miss handling: whatever GetValue returns for an unknown code is stored. The supplier
        /// bank fields are left unchanged.
        /// </summary>
        public string SupplierCode
        {
            get { return _SupplierCode; }
            set
            {
                _SupplierCode = value;
                // Two separate queries with the same filter, one per column, both with quotes
                // doubled and null treated as empty.
                _Supplier = MyDORVOTRO_Tools.GetValue("OwnerName", "OA_Parameters", "[OwnerCode]=N'" + (value ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                SupplierAddress = MyDORVOTRO_Tools.GetValue("OwnerAddress", "OA_Parameters", "[OwnerCode]=N'" + (value ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }

        /// <summary>
        /// Same flow as ReceiverCode but keyed by ID. ClearPublicVariables sets it to 0 to wipe the
        /// receiver, and that query finds no row, so nothing is re-priced.
        /// </summary>
        public int ReceiverID
        {
            get { return _ReceiverID; }
            set
            {
                // Cleared before the lookup, so a failed lookup leaves no receiver. The receiver
                // VAT type keeps its previous value, however.
                _ReceiverID = 0;
                _ReceiverCode = "";
                _ReceiverName = "";
                DataTable MyTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Code],[Name],[VATType],[OA_SalePriceTypesID] FROM [OA_DebitorCreditor] WHERE [OA_DebitorCreditorID]=" + (value).ToString(), MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyTable.Rows.Count > 0)
                {
                    _ReceiverID = value;
                    _ReceiverCode = MyTable.Rows[0]["Code"].ToString();
                    _ReceiverName = MyTable.Rows[0]["Name"].ToString();
                    bool VATTypeCganged = (DebitorCreditorVATType == MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["VATType"].ToString()) ? false : true);
                    _DebitorCreditorVATType = MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["VATType"].ToString());
                    ResetPriceForReceiver(MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["OA_SalePriceTypesID"].ToString()), VATTypeCganged);

                }
                MyTable = null;
            }
        }

        /// <summary>
        /// If the receiver has no open price type, the cost centre's type is used instead, even
        /// when that type is 0 or closed. A VAT type change re-prices only when no price type
        /// change has already done so.
        /// </summary>
        private void ResetPriceForReceiver(int pOA_SalePriceTypesID, bool VATTypeCganged)
        {
            if (pOA_SalePriceTypesID == 0 || IsSalePriceTypeClosed(pOA_SalePriceTypesID))
            {
                int CostCenterOA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("[OA_SalePriceTypesID]", "OA_CostCentre", "WHERE [OA_CostCentreID]=" + _OA_CostCentreID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (CostCenterOA_SalePriceTypesID == 0 || IsSalePriceTypeClosed(CostCenterOA_SalePriceTypesID))
                {
                    if (OA_SalePriceTypesID != CostCenterOA_SalePriceTypesID)
                    {
                        ResetPrices(CostCenterOA_SalePriceTypesID, SalePriceChangingReasonENUM.CostCentrePriceTypeSpecified);
                        return;
                    }
                }
                else
                {
                    if (OA_SalePriceTypesID != CostCenterOA_SalePriceTypesID)
                    {
                        ResetPrices(CostCenterOA_SalePriceTypesID, SalePriceChangingReasonENUM.CostCentrePriceTypeSpecified);
                        return;
                    }
                }
            }
            else
            {
                if (OA_SalePriceTypesID != pOA_SalePriceTypesID)
                {
                    ResetPrices(pOA_SalePriceTypesID, SalePriceChangingReasonENUM.ChangingBuyerOrReceiver);
                    return;
                }
            }

            if (VATTypeCganged)
                ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.ChangingBuyerOrReceiverVATType);
        }

        public string ReceiverName
        {
            get { return _ReceiverName; }
        }

        /// <summary>
        /// Stores the code and fills the bank ID and name with one query each. The ID goes through
        /// GetIntValue, so an unknown code gives whatever it makes of the lookup result.
        /// </summary>
        public string ReceiverBankCode
        {
            get { return _ReceiverBankCode; }
            set
            {
                _ReceiverBankCode = value;
                ReceiverBankID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_BanksID", "OA_Banks", "[Code]=N'" + (value ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                ReceiverBankName = MyDORVOTRO_Tools.GetValue("Name", "OA_Banks", "[Code]=N'" + (value ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }

        /// <summary>
        /// Assigning the name re-reads only the address from OA_Parameters by owner name. The
        /// supplier code is left as it was.
        /// </summary>
        public string Supplier
        {
            get { return _Supplier; }
            set
            {

                _Supplier = value;
                // Null is treated as an empty name, and quotes are doubled before the text goes
                // into the literal.
                SupplierAddress = MyDORVOTRO_Tools.GetValue("OwnerAddress", "OA_Parameters", "[OwnerName]=N'" + (value ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }

        /// <summary>
        /// Mirrors ReceiverBankCode for the supplier side, but writes the ID into the backing field
        /// rather than a public field.
        /// </summary>
        public string SupplierBankCode
        {
            get { return _SupplierBankCode; }
            set
            {
                _SupplierBankCode = value;
                _SupplierBankID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_BanksID", "OA_Banks", "[Code]=N'" + (value ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                SupplierBankName = MyDORVOTRO_Tools.GetValue("Name", "OA_Banks", "[Code]=N'" + (value ?? "").Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }

        /// <summary>
        /// Requires _DocumentDate to be set already, since the rate is taken for that day. Callers
        /// such as the DocumentDate setter store the new date first.
        /// </summary>
        private void GetCurrencyRate(string NewValue)
        {
            // The stored rate is taken from CurrencyRate after GetRate has run.
            _Rate = MyCurrency.GetRate(NewValue, _DocumentDate, ActiveDatabase);
            _Rate = MyCurrency.CurrencyRate;
        }

        /// <summary>
        /// The numeric ID is wrapped in an N'...' literal, for example [OA_BanksID]=N'4', and
        /// compared to the integer column.
        /// </summary>
        public int SupplierBankID
        {
            get { return _SupplierBankID; }
            set
            {
                _SupplierBankID = value;
                _SupplierBankCode = MyDORVOTRO_Tools.GetValue("Code", "OA_Banks", "[OA_BanksID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                SupplierBankName = MyDORVOTRO_Tools.GetValue("Name", "OA_Banks", "[OA_BanksID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }

        /// <summary>
        /// Keeps the ID, code and rate in step. On a hit it always re-reads the rate for the
        /// document date, even when the rate is fixed, and then re-prices if anything relevant
        /// changed.
        /// </summary>
        public int OA_CurrenciesID
        {
            get { return _OA_CurrenciesID; }
            set
            {
                // Previous ID and rate are captured first so the change test below sees the values
                // from before the rate re-read.
                int PrevOA_CurrenciesID = _OA_CurrenciesID;
                double PrevRate = _Rate;

                DataTable MyTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Currency] FROM [OA_Currencies] WHERE [OA_CurrenciesID]=" + (value).ToString(), MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyTable.Rows.Count > 0)
                {
                    _OA_CurrenciesID = value;
                    // Passes the code explicitly, so the rate lookup does not depend on _Currency,
                    // which is only updated on the next line.
                    GetCurrencyRate(MyTable.Rows[0]["Currency"].ToString());
                    _Currency = MyTable.Rows[0]["Currency"].ToString();
                    // Prices are reset if the currency or rate changed, or if any line is priced
                    // in a currency other than the document's.
                    if (PrevOA_CurrenciesID != _OA_CurrenciesID || PrevRate != _Rate || ExistsItemInDiffCurrency())
                        ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.Currency);
                }
                else
                {
                    // An unknown non-zero ID is logged, and the current currency is kept.
                    if (value != 0)
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CurrenciesID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                }
                MyTable = null;
            }
        }

        /// <summary>
        /// Same as OA_CurrenciesID but resolved by currency code. The value must not be null. An
        /// unknown non-blank code is logged, and a blank one is ignored silently.
        /// </summary>
        public string Currency
        {
            get { return _Currency; }
            set
            {
                string PrevCurrency = _Currency;
                double PrevRate = _Rate;

                DataTable MyTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_CurrenciesID] FROM [OA_Currencies] WHERE [Currency]=N'" + value.Replace("'", "''") + "'", MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyTable.Rows.Count > 0)
                {
                    _OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(MyTable.Rows[0]["OA_CurrenciesID"].ToString());
                    GetCurrencyRate(value);
                    _Currency = value;
                    if (PrevCurrency != _Currency || PrevRate != _Rate || ExistsItemInDiffCurrency())
                        ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.Currency);
                }
                else
                {
                    if (value.Trim() != "") ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Currency</T>=[" + value.ToString() + "]", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                }

                MyTable = null;

            }
        }

        /// <summary>
        /// Re-prices every line by rewriting OA_ItemsID and OA_StockUnitsID on each row, which goes
        /// through OnColumnChanging. Subscribers can cancel through BeforeProformaResetPrices, but
        /// only when there are lines to re-price. A cancel returns before the last reason and the
        /// new price type are stored.
        /// </summary>
        public void ResetPrices(int NewOA_SalePriceTypesID, SalePriceChangingReasonENUM pSalePriceChangingReason)
        { 
            // Without a listener, or with no lines, the reset always proceeds. An empty grid still
            // gets its price type stored and totals zeroed.
            if (BeforeProformaResetPrices != null && ItemsView.Rows.Count != 0)
            {
               Boolean CancelDefault=false;
               BeforeProformaResetPricesEventArgs e = new BeforeProformaResetPricesEventArgs(CancelDefault, pSalePriceChangingReason);
               OnBeforeProformaResetPrices(e);
               if(e.Cancel)
                   return;
            }

            // Stored only once the reset is certain, so listeners and callers see the reason of
            // the last reset actually applied.
            SalePriceChangingLastReason = pSalePriceChangingReason;
            
            // Must be stored before the loop, because SetOA_ItemsID and RealSetStockUnit read
            // _OA_SalePriceTypesID to choose the special price.
            _OA_SalePriceTypesID = NewOA_SalePriceTypesID;
            int NewStockUnitsID;
            foreach (DataRow row in ItemsView.Rows)
            {
                // The unit is captured before the item is rewritten, because rewriting OA_ItemsID
                // resets OA_StockUnitsID to the item's sale unit. Writing the captured unit back
                // afterwards restores the user's unit and converts the price into it.
                NewStockUnitsID=MyDORVOTRO_Tools.GetIntValue(row["OA_StockUnitsID"].ToString());
                // Assigning the same ID still raises ColumnChanging. Its OA_ItemsID branch reloads
                // the item, prices it for the new type and document currency, and rebuilds excise,
                // amount, VAT rate and VAT for that row.
                row["OA_ItemsID"] = MyDORVOTRO_Tools.GetIntValue(row["OA_ItemsID"].ToString());
                row["OA_StockUnitsID"] = NewStockUnitsID;
            }
            // Totals are rebuilt here even when no subscriber exists, since the per-row handler
            // only recalculates totals through RiseTotalsEvent.
            CalculateTotals();
        }

        /// <summary>
        /// Reads IsClosed for the type. Callers use it to skip a receiver's or cost centre's type
        /// that is no longer open for use.
        /// </summary>
        private bool IsSalePriceTypeClosed(int pOA_SalePriceTypesID)
        {
            return MyDORVOTRO_Tools.GetBooleanValue(MyDORVOTRO_Tools.GetValue("[IsClosed]", "OA_SalePriceTypes", "WHERE [OA_SalePriceTypesID]=" + pOA_SalePriceTypesID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));

        }

        #region DataPropertys

        /// <summary>
        /// Refreshes one row of a list table already shown to the user. The view name and database
        /// come from the parameters, but the ID column is this object's IDFieldName field, and the
        /// ActiveDatabase field is not changed.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// Convenience wrapper that returns a new list table without related line information. A
        /// failed read still returns a table, empty but with columns (see ListRefresh).
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber);
            return ListDataTable;
        }

        #region List

        /// <summary>
        /// Valid only after ListFillData has created the list descriptor array. The counts come
        /// from slot 0 after the read.
        /// </summary>
        public int PageCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].PageCount;
                else
                    return 0;
            }
        }

        public int RowCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].RowCount;
                else
                    return 0;
            }
        }

        /// <summary>
        /// List reading uses its own descriptors and tables, separate from the single-document
        /// slots, so listing does not disturb a loaded document.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        public DataSet ListDataSet;
        /// <summary>
        /// Passed by ref to ReadDataFromDatabase, which can create or reuse them across list
        /// refreshes.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        /// <summary>
        /// Filled by DB_BeginTransaction and handed back unchanged to the commit and rollback calls
        /// of the same operation.
        /// </summary>
        private bool IsExternalDBTransaction;

        /// <summary>
        /// Sets up one list slot, or two when line details are wanted, and delegates the read and
        /// permission filtering to ListRefresh. The ref table receives the result.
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

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            // Overwritten in ListRefresh by the permission-filtered version of Filter_String. The
            // filter reaches it through the parameter passed on below.
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            if (GetRelatedTableInfo)
            {
                // The lines slot gets no filter here. ListRefresh builds one that selects only
                // lines of the headers the first slot returns.
                MySaveDataToDatabaseForList[1].TableName = "ViewOA_ProformaInvoicesItems";
                MySaveDataToDatabaseForList[1].ID_FieldName = "OA_ManagerialEntriesID";
                MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;
            }

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, GetRelatedTableInfo);
        }

        /// <summary>
        /// An unreadable table gets the filter "1=2", which returns an empty table that keeps its
        /// schema.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, bool GetRelatedTableInfo = false)
        {
            // Requires ListFillData to have created the descriptors. The sort is replaced on each
            // refresh, so repeated refreshes can change the order.
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // GetViewPermission merges the caller's filter with the user's view restrictions, so
            // the list shows only permitted rows.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            else
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);

            if (GetRelatedTableInfo)
            {
                //which reords in MySaveDataToDatabaseForList[0] should be showed in MySaveDataToDatabaseForList[1]?
                if (ActiveDatabase.isDBCompactEdition)
                {
                    // On the compact edition the view's SQL text is read from OA_Views and inlined
                    // as a derived table, and the lines are filtered by IDs from that. The server
                    // edition queries the view by name.
                    string FilterSQL = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM (" + FilterSQL + ") AS " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                else
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";

                // Lines are ordered by header ID so each document's lines come together.
                MySaveDataToDatabaseForList[1].ORDERBY_String = MyDORVOTRO_Tools.GlueORDERBY(IDFieldName);
            }


            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                // After a failed read, the list is read again with "1=2" so that callers still get
                // an empty table with columns.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                
                try
                {
                    ListDataTable = WorkingDataTableForList[0];//in case of error DataTable stay empty. next line cant execute.
                }
                catch { };
                return false;
            }
            else
            {
                // On success the caller's reference points at the working table itself, not a
                // copy, so later refreshes replace what it sees.
                ListDataTable = WorkingDataTableForList[0];

                // The dataset of header and line copies is built only when line details were
                // requested and slot 1 exists.
                if (GetRelatedTableInfo)
                {
                    fillAdditionalFields(ref ListDataTable);
                }


                return true;
            }
        }

        /// <summary>
        /// Names the tables so the dataset can be addressed as ProformaInvoices and
        /// ProformaInvoicesItems. The ref parameter is not written.
        /// </summary>
        private void fillAdditionalFields(ref DataTable ListDataTable)
        {
            // The dataset holds copies, so changes to it do not reach the working tables.
            ListDataSet = new DataSet();
            WorkingDataTableForList[0].TableName = "ProformaInvoices";
            WorkingDataTableForList[1].TableName = "ProformaInvoicesItems";
            ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy());
        }

        #endregion

        #region get

        /// <summary>
        /// Loads an existing document for editing. With pIgnoreError true, a missing record just
        /// returns false and adds no error.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update,true, pIgnoreError);
        }

        /// <summary>
        /// Resolves the transaction type from GUID into the public OA_TransactionTypesID field. It
        /// runs in numbering, duplicate checks and SetProperties, each time overwriting the field.
        /// </summary>
        private bool GetTransactionTypeForBanktransfer()
        {
            OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_TransactionTypesID", "OA_TransactionTypes", "[GUID]=N'" + GUID + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
            // 0 means no type row matched the key. Numbering then returns 0, the duplicate check
            // returns false, and SetProperties fails.
            if (OA_TransactionTypesID == 0)
            {
                ActiveDatabase.ErrorAdd(0, "Can not get data!", "Unable to define transaction type for Proforma Invoices ([GUID]='" + GUID + "') !", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Links are loaded before the defaults, and the defaults before the read. All header
        /// values are then overwritten from the stored row. An existing ID with no row fails,
        /// logging only when pIgnoreError is false.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction,  bool GetTransactionLinks=true, bool pIgnoreError = true)
        {
            // Links are loaded with the record ID, or with 0 when Duplicate asks to skip the
            // source's links.
            if(!TransactionLinks.GetByID(GetTransactionLinks ? _ID : 0, ActiveDatabase))
                return false;
            // Must be set before ClearPublicVariables, which resets _ID to 0 only for inserts.
            UpdateAction = pUpdateAction;
            // Resets all fields to owner defaults. Setting ReceiverID to 0 finds no receiver, so
            // it clears the receiver fields without re-pricing.
            ClearPublicVariables();

            // Returns false without adding an error when the user cannot read the table or view.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
                return false;

            // Clears leftover settings from a previous load so no stale filters or permission
            // strings carry over.
            MyDORVOTRO_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate;
            // The ID is an integer, so direct concatenation produces a plain numeric filter.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableName = "ViewOA_ProformaInvoicesItems";
            MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[1].WHERE_String = "WHERE OA_TransactionsID = " + _ID;
            MySaveDataToDatabase[1].ORDERBY_String = "SequenceNumber";
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            MySaveDataToDatabase[2].TableName = "OA_ManagerialEntries";
            MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[2].WHERE_String = "WHERE OA_TransactionsID = " + _ID;
            MySaveDataToDatabase[2].ViewForPermission = "ViewOA_ProformaInvoicesItems";

            // Parameters row 1 is read only for PrepareNewProperties' defaults. Here it is loaded
            // but not used.
            MySaveDataToDatabase[3].TableName = "ViewOA_ParametersBrief";
            MySaveDataToDatabase[3].ID_FieldName = "OA_ParametersID";
            MySaveDataToDatabase[3].WHERE_String = "WHERE OA_ParametersID = 1";
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;

            // The list view row supplies the display names (currency, cost centre, status, price
            // type) that the header table lacks.
            MySaveDataToDatabase[4].TableName = ViewName;
            MySaveDataToDatabase[4].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[4].TableIsNotForUpdate = true;
            

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            
            // Before handlers are attached, any earlier ItemsView is simply dropped. Its handlers
            // are not detached here as they are in Dispose.
            DataTable_ = WorkingDataTable[0];
            ItemsView = WorkingDataTable[1];
            ItemsDataTable = WorkingDataTable[2];
            // Handlers are attached only after the load, so loading the rows does not run the
            // recalculation logic.
            ItemsView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
            ItemsView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);
            ItemsView.RowDeleted += new DataRowChangeEventHandler(OnRowDelete);


            
            // Inserts may legitimately have no row. Updates and deletes need one, because the code
            // below reads Rows[0].
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError) ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            // From here header values go straight into backing fields, so the setters' lookups,
            // renumbering and re-pricing do not run while loading.
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());

            // A NULL date keeps the server date set by ClearPublicVariables, and InitDocumentDate
            // then stays at that date as well.
            if (!DBNull.Value.Equals(DataTable_.Rows[0]["DocumentDate"]))
            {
                _DocumentDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["DocumentDate"], true);
                InitDocumentDate = _DocumentDate;
            }
                
            _ReceiverID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ReceiverID"].ToString().Trim());
            _ReceiverCode = DataTable_.Rows[0]["ReceiverCode"].ToString().Trim();
            _ReceiverName = DataTable_.Rows[0]["ReceiverName"].ToString().Trim();
            ReceiverBankID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ReceiverBankID"].ToString().Trim());
            ReceiverBankAccount = DataTable_.Rows[0]["ReceiverBankAccount"].ToString().Trim();
            _ReceiverBankCode = DataTable_.Rows[0]["ReceiverBankCode"].ToString().Trim();
            ReceiverBankName = DataTable_.Rows[0]["ReceiverBankName"].ToString().Trim();
            ReceiverAddress = DataTable_.Rows[0]["ReceiverAddress"].ToString().Trim();

            // Stored totals are loaded as they are. Update recomputes them from the lines before
            // saving.
            Amount = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["Amount"].ToString().Trim(), 8);
            VAT = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["VAT"].ToString().Trim(), 8);
            Excise = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["Excise"].ToString().Trim(), 8);

            SupplierID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["SupplierID"].ToString().Trim());
            _Supplier = DataTable_.Rows[0]["Supplier"].ToString().Trim();
            _SupplierCode = DataTable_.Rows[0]["SupplierCode"].ToString().Trim();
            _SupplierBankID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["SupplierBankID"].ToString().Trim());
            _SupplierBankCode = DataTable_.Rows[0]["SupplierBankCode"].ToString().Trim();
            SupplierBankName = DataTable_.Rows[0]["SupplierBankName"].ToString().Trim();
            SupplierBankAccount = DataTable_.Rows[0]["SupplierBankAccount"].ToString().Trim();
            SupplierAddress = DataTable_.Rows[0]["SupplierAddress"].ToString().Trim();

            OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_TransactionTypesID"].ToString().Trim());
            _OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_SalePriceTypesID"].ToString());

            DocumentComment = DataTable_.Rows[0]["DocumentComment"].ToString().Trim();
            // NumericDocumentNumber feeds the per-year counter, while DocumentNumber holds the
            // text that users see.
            _DocumentNumber = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["NumericDocumentNumber"].ToString().Trim());
            _TransactionDocumentNumber = DataTable_.Rows[0]["DocumentNumber"].ToString();
            // Read through the getter right after assignment, so it equals the loaded numeric
            // number.
            InitDocumentNumber = DocumentNumber;
            _OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CurrenciesID"].ToString().Trim());
            _Rate = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["Rate"].ToString().Trim(), 8);
            _IsRateFixed = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["IsRateFixed"].ToString().Trim()); 

            _OwnerVATType = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OwnerVATType"].ToString().Trim());
            _DebitorCreditorVATType = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["DebitorCreditorVATType"].ToString().Trim());

            _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostCentreID"].ToString());
            _OA_StatusID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_StatusID"].ToString());

            // When the list view returns no row for this ID, the view declaration is rebuilt for
            // the record's own transaction type and queried directly.
            ForceGetProperties(GUID, OA_TransactionTypesID, WorkingDataTable[4], _ID);
            if (WorkingDataTable[4].Rows.Count > 0)
            {
                _Currency = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[4].Rows[0]["Currency"].ToString().Trim());
                 _CostCentreName = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[4].Rows[0]["Cost centre"].ToString().Trim());
                _Status = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[4].Rows[0]["Status"].ToString());
                _SalePriceType = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[4].Rows[0]["Price type"].ToString().Trim());
            }


            // A record with no currency falls back to the register currency.
            if (_OA_CurrenciesID == 0)
            {
                // Register currency defaults come from the database object, not from the
                // parameters view.
                _OA_CurrenciesID = ActiveDatabase.RegisterCurrenciesID;
                _Currency = ActiveDatabase.RegisterCurrency;
            }

            // The register currency always has rate 1 and is never fixed. The same rule is applied
            // again before saving.
            if (_OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
            {
                _IsRateFixed = false;
                _Rate = 1.0;
            }


            return true;
        }

        /// <summary>
        /// Returns immediately if the view already returned the row, or if there is no record.
        /// Otherwise it rewrites the view SQL and fills the given table in place.
        /// </summary>
        private void ForceGetProperties(string OperationGUID, int OA_TransactionTypeID, DataTable ViewItemsDatatable, int TransactionsID)
        {
            // ID 0 means a new document, which has no stored row to find.
            if (ViewItemsDatatable.Rows.Count != 0 || TransactionsID == 0)
                return;

            // The declaration text is searched for this class's type key. When the record's type
            // has a key of its own, that key replaces it, so the view selects the record's real
            // type.
            string OA_TransactionTypesViewDeclaration = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
            string NewOperationGUID = MyDORVOTRO_Tools.GetValue("[GUID]", "[OA_TransactionTypes]", " [OA_TransactionTypesID] =" + OA_TransactionTypeID, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
            // A type without GUID also admits rows whose transaction type is NULL.
            if (NewOperationGUID.Trim() == "")
                OA_TransactionTypesViewDeclaration += " OR [OA_Transactions].[OA_TransactionTypesID] IS NULL";
            else
                OA_TransactionTypesViewDeclaration = OA_TransactionTypesViewDeclaration.Replace(OperationGUID, NewOperationGUID);
            
            // The results land in the passed table, which is WorkingDataTable[4], so GetProperties
            // reads them right after the call.
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT * FROM (" + OA_TransactionTypesViewDeclaration + ") AS " + ViewName + " WHERE " + ViewName + ".OA_TransactionsID=" + TransactionsID, ViewItemsDatatable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
        }

        #endregion
        #region AddNew

        /// <summary>
        /// Starts a new document with defaults and empty line tables. The caller must add lines
        /// through ItemsView so the handlers run.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties(true);
        }

        /// <summary>
        /// The duplicate keeps the source's lines and header values, but gets ID 0, the server date
        /// and the next number for that date's year. Links are not loaded for the source.
        /// </summary>
        public bool Duplicate(DataBase pActiveDataBase, int pID)
        {
            ActiveDatabase = pActiveDataBase;
            _ID = pID;
            // false skips the source's links. The ActionType_Update mode requires the source row
            // to exist.
            if (!GetProperties( ActionTypeENUM.ActionType_Update, false, true)) return false;
            _ID = 0;
            Amount = 0;
            //update common props for new transaction
            _DocumentDate = MyTools.GetServerDateTime(ActiveDatabase);
            // Goes through the setter, so the text number also changes only if it matched the
            // source's numeric number. A custom text number is copied as it is.
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            //clear ID values for new transaction

            ClearIDs(ItemsView, "OA_ManagerialEntriesID");
            // Both line tables lose their keys, so Fill_ItemUnitsDataTable cannot match any copied
            // line to a stored one.
            ClearIDs(ItemsDataTable, "OA_ManagerialEntriesID");
            return true;
        }

        /// <summary>
        /// Clearing the keys and accepting the changes makes every copied line count as new when
        /// the duplicate is saved.
        /// </summary>
        private void ClearIDs(DataTable RelatedDT, string IDFieldNameInRelatedDT)
        {
            foreach (DataRow row in RelatedDT.Rows)
            {
                row[IDFieldNameInRelatedDT] = DBNull.Value;
            }
            RelatedDT.AcceptChanges();
        }
       
        /// <summary>
        /// Resets every header value to its default for the current owner. Later steps of
        /// GetProperties or PrepareNewProperties overwrite these with stored or parameter values.
        /// </summary>
        private void ClearPublicVariables()
        {
            // Loads the owner's name, code, address, VAT type and bank accounts, which supply the
            // supplier side and the owner VAT type below.
            MyOwner.Get(ActiveDatabase);

            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
                _ID = 0;
                
            // Date only, time cut off. InitDocumentDate matches it so a new document starts in the
            // current year.
            _DocumentDate = MyTools.GetServerDateTime(ActiveDatabase).Date;
            InitDocumentDate = _DocumentDate;
            _Supplier = MyOwner.Name;
            _SupplierCode = MyOwner.Code;
            SupplierID = 0;
            _SupplierBankID = 0;
            _SupplierBankCode = "";
            SupplierBankName = "";
            SupplierBankAccount = "";
            SupplierAddress = MyOwner.Address;
            // The first listed owner bank account becomes the default supplier bank. Without
            // accounts, the bank fields stay empty.
            if (MyOwner.OwnerBankAccountsView.Rows.Count > 0)
            {
                _SupplierBankID = MyDORVOTRO_Tools.GetIntValue(MyOwner.OwnerBankAccountsView.Rows[0]["OA_BanksID"].ToString());
                _SupplierBankCode=MyOwner.OwnerBankAccountsView.Rows[0]["Bank code"].ToString();
                SupplierBankName = MyOwner.OwnerBankAccountsView.Rows[0]["Bank name"].ToString();
                SupplierBankAccount = MyOwner.OwnerBankAccountsView.Rows[0]["Account"].ToString();
            }


            // Uses the property, which queries OA_DebitorCreditor, so ActiveDatabase must already
            // be set when this runs.
            ReceiverID = 0;
            ReceiverBankID = 0;
            _ReceiverBankCode = "";
            ReceiverBankName = "";
            ReceiverBankAccount = "";
            ReceiverAddress = "";

            // Totals and IDs are zeroed directly in the backing fields, so no re-pricing fires
            // while defaults are applied.
            Amount = 0;
            VAT = 0;
            Excise = 0;
            OA_TransactionTypesID = 0;
            _OA_SalePriceTypesID = 0;
            _SalePriceType = "";
            DocumentComment = "";
            _DocumentNumber = 0;
            _TransactionDocumentNumber = "";
            _IsRateFixed = false;
            _Rate = 0;
            _OA_CurrenciesID = 0;
            _Currency = "";
            _OA_CostCentreID = 0;
            _CostCentreName = "";
            _OA_StatusID = 0;
            _Status = "";
            // The owner's VAT type is read from MyOwner directly. GenerateVATRate then uses it for
            // new lines.
            _OwnerVATType = (int)MyOwner.VATType;
            _DebitorCreditorVATType = 0;
            

        }

        /// <summary>
        /// Same layout as the load, but every filter uses ID 0, which returns empty tables that
        /// carry the schema. The currency and cost centre defaults come from the parameters view.
        /// </summary>
        private bool PrepareNewProperties(bool GetByID)
        {
            if (!TransactionLinks.GetByID(_ID, ActiveDatabase))
                return false;
            // Set before ClearPublicVariables, so it zeroes _ID.
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables();
            // Numbered for the server date's year just set. Returns 0 if the transaction type key
            // cannot be resolved.
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);
            MyDORVOTRO_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableName = "ViewOA_ProformaInvoicesItems";
            MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID";
            // No line has key 0, so both line tables come back empty but with their columns.
            MySaveDataToDatabase[1].WHERE_String = "WHERE OA_ManagerialEntriesID = 0";
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            MySaveDataToDatabase[2].TableName = "OA_ManagerialEntries";
            MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[2].WHERE_String = "WHERE OA_ManagerialEntriesID = 0";
            MySaveDataToDatabase[2].ViewForPermission = "ViewOA_ProformaInvoicesItems";

            MySaveDataToDatabase[3].TableName = "ViewOA_ParametersBrief";
            MySaveDataToDatabase[3].ID_FieldName = "OA_ParametersID";
            MySaveDataToDatabase[3].WHERE_String = "WHERE OA_ParametersID = 1";
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;

            MySaveDataToDatabase[4].TableName = ViewName;
            MySaveDataToDatabase[4].WHERE_String = "WHERE " + IDFieldName + " = 0 ";
            MySaveDataToDatabase[4].TableIsNotForUpdate = true;



            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }


            DataTable_ = WorkingDataTable[0];
            ItemsView = WorkingDataTable[1];
            ItemsDataTable = WorkingDataTable[2];

            // Defaults come from the parameters row. The register currency gets rate 1, and its
            // cost centre is stored directly without running ResetPriceForCostCentre.
            if (WorkingDataTable[3].Rows.Count > 0)
            {
                _OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[3].Rows[0]["RegisterCurrenciesID"].ToString());
                _Currency = WorkingDataTable[3].Rows[0]["Register currency"].ToString();
                _Rate = 1;
                _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[3].Rows[0]["OA_CostCentreID"].ToString());
                _CostCentreName = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Cost centre name"].ToString());
            }
            // Attached only after the empty tables are in place, so the first added row triggers
            // OnTableNewRow.
            ItemsView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
            ItemsView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);
            ItemsView.RowDeleted += new DataRowChangeEventHandler(OnRowDelete);
            return true;
        }

        /// <summary>
        /// Numbers are the maximum plus one within the calendar year and this transaction type. The
        /// range is [year-1-1, year+1-1-1), so each year starts its own sequence. Returns 0 when
        /// the transaction type cannot be resolved.
        /// </summary>
        public int GetNewNumericDocumentNumber(DateTime DocumentDate)
        {
            // Example: if the highest number this year for this type is 41, the result is 42. As a
            // side effect OA_TransactionTypesID is refreshed.
            int DocumentYear = DocumentDate.Year;
            if (!GetTransactionTypeForBanktransfer()) return 0;
            // Date bounds are written as text literals such as 'YYYY-1-1', so the database's date
            // parsing decides how they compare.
            string SQLText = "SELECT MAX(NumericDocumentNumber) FROM [OA_Transactions] WHERE [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() + " AND [DocumentDate]>='" + (DocumentYear).ToString() + "-1-1' AND [DocumentDate]<'" + (DocumentYear + 1).ToString() + "-1-1'";
            return MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(SQLText, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString()) + 1;
        }

        /// <summary>
        /// The duplicate test compares the text DocumentNumber of this object within the same year
        /// and type. The NumericDocumentNumber argument takes no part in the query. A non-zero
        /// ExcludeOA_TransactionsID leaves the record itself out of the count.
        /// </summary>
        public bool AlreadyExistsNumericDocumentNumber(int ExcludeOA_TransactionsID, DateTime DocumentDate, int NumericDocumentNumber)
        {
            // The year and type limit the search to the same numbering sequence that
            // GetNewNumericDocumentNumber counts in.
            int DocumentYear = DocumentDate.Year;
            if (!GetTransactionTypeForBanktransfer()) return false;
            // Quotes in the text number are doubled before being placed in the SQL literal.
            string SQLText = "SELECT COUNT(*) AS CNT FROM [OA_Transactions] WHERE [DocumentNumber]='" + (TransactionDocumentNumber ?? "").Replace("'", "''") + "' AND [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() + " AND [DocumentDate]>='" + (DocumentYear).ToString() + "-1-1' AND [DocumentDate]<'" + (DocumentYear + 1).ToString() + "-1-1'" + (ExcludeOA_TransactionsID != 0 ? "  AND [OA_TransactionsID]<>" + ExcludeOA_TransactionsID.ToString() : "");
            // A positive count means another record of this type and year already uses the text
            // number.
            int Count = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(SQLText, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
            if (Count > 0)
                return true;
            else
                return false;
        }
        #endregion

        /// <summary>
        /// Copies the in-memory header into Rows[0] of the header table. Fails with an error when
        /// the table holds no row, and fails when the transaction type cannot be resolved.
        /// </summary>
        private bool SetProperties()
        {
            if (DataTable_.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51146, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            // Refreshes OA_TransactionTypesID so the saved row always carries this class's type,
            // even after a Duplicate of another type.
            if (!GetTransactionTypeForBanktransfer()) return false;

            // Fixed values for a proforma. It is never an opening balance, and TransactionDate
            // follows the document date.
            DataTable_.Rows[0]["IsStartBalance"] = 0;
            DataTable_.Rows[0]["DocumentDate"] = _DocumentDate;
            DataTable_.Rows[0]["TransactionDate"] = _DocumentDate;
            // Zero IDs are written as NULL.
            if (SupplierID == 0) DataTable_.Rows[0]["SupplierID"] = DBNull.Value; else DataTable_.Rows[0]["SupplierID"] = SupplierID;
            DataTable_.Rows[0]["Supplier"] = _Supplier;
            DataTable_.Rows[0]["SupplierCode"] = _SupplierCode;
            if (_SupplierBankID == 0) DataTable_.Rows[0]["SupplierBankID"] = DBNull.Value; else DataTable_.Rows[0]["SupplierBankID"] = _SupplierBankID;
            DataTable_.Rows[0]["DocumentComment"] = DocumentComment;
            DataTable_.Rows[0]["NumericDocumentNumber"] = _DocumentNumber;
            DataTable_.Rows[0]["DocumentNumber"] = _TransactionDocumentNumber;


            DataTable_.Rows[0]["SupplierBankCode"] = _SupplierBankCode;
            DataTable_.Rows[0]["SupplierBankName"] = SupplierBankName;
            DataTable_.Rows[0]["SupplierBankAccount"] = SupplierBankAccount;
            DataTable_.Rows[0]["SupplierAddress"] = SupplierAddress;

            if (_ReceiverID == 0) DataTable_.Rows[0]["ReceiverID"] = DBNull.Value; else DataTable_.Rows[0]["ReceiverID"] = _ReceiverID;
            DataTable_.Rows[0]["ReceiverCode"] = _ReceiverCode;
            DataTable_.Rows[0]["ReceiverName"] = _ReceiverName;
            if (ReceiverBankID == 0) DataTable_.Rows[0]["ReceiverBankID"] = DBNull.Value; else DataTable_.Rows[0]["ReceiverBankID"] = ReceiverBankID;

            // Read through the getters, which return the same backing fields as the other lines.
            if (OA_CostCentreID == 0) DataTable_.Rows[0]["OA_CostCentreID"] = DBNull.Value; else DataTable_.Rows[0]["OA_CostCentreID"] = OA_CostCentreID;

            DataTable_.Rows[0]["ReceiverBankCode"] = _ReceiverBankCode;
            DataTable_.Rows[0]["ReceiverBankName"] = ReceiverBankName;
            DataTable_.Rows[0]["ReceiverBankAccount"] = ReceiverBankAccount;
            DataTable_.Rows[0]["ReceiverAddress"] = ReceiverAddress;

            DataTable_.Rows[0]["Amount"] = Amount;
            DataTable_.Rows[0]["VAT"] = VAT;
            DataTable_.Rows[0]["Excise"] = Excise;
            DataTable_.Rows[0]["OA_TransactionTypesID"] = OA_TransactionTypesID;
            DataTable_.Rows[0]["DocumentalConfirm"] = false;
            DataTable_.Rows[0]["Delay"] = 0;
            DataTable_.Rows[0]["Comment"] = "";
            
            if (_OA_CurrenciesID == 0) DataTable_.Rows[0]["OA_CurrenciesID"] = DBNull.Value; else DataTable_.Rows[0]["OA_CurrenciesID"] = _OA_CurrenciesID;

            
            // Before saving, the register currency forces rate 1 and not fixed.
            if (_OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
            {
                _IsRateFixed = false;
                _Rate = 1.0;
            }

            if (_OA_SalePriceTypesID == 0) DataTable_.Rows[0]["OA_SalePriceTypesID"] = DBNull.Value; else DataTable_.Rows[0]["OA_SalePriceTypesID"] = _OA_SalePriceTypesID;
            // Written after the register-currency rule above, so the forced rate 1 and the unfixed
            // flag reach the row.
            DataTable_.Rows[0]["Rate"] = _Rate;
            DataTable_.Rows[0]["IsRateFixed"] = _IsRateFixed;

            // Creator, department and creation time are stamped only on insert. Updates change
            // only the last-update time below.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                DataTable_.Rows[0]["OA_UsersID"] = ActiveDatabase.OA_UsersID;
                DataTable_.Rows[0]["OA_DepartmentsID"] = ActiveDatabase.OA_DepartmentsID;
                // On the compact edition the local clock is used; on the server edition GETDATE()
                // is used.
                if (ActiveDatabase.isDBCompactEdition)
                    DataTable_.Rows[0]["CreateDate"] = DateTime.Now;
                else
                    DataTable_.Rows[0]["CreateDate"] = MyDORVOTRO_Tools.GetDateTimeValue(DateTime.Parse(MyDORVOTRO_Tools.GetValue("SELECT GETDATE() AS DateTime ", ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans)), true);
            }
            if (ActiveDatabase.isDBCompactEdition)
                DataTable_.Rows[0]["LastUpdateDate"] = DateTime.Now;
            else
                DataTable_.Rows[0]["LastUpdateDate"] = MyDORVOTRO_Tools.GetDateTimeValue(DateTime.Parse(MyDORVOTRO_Tools.GetValue("SELECT GETDATE() AS DateTime ", ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans)), true);

            // Both VAT types are saved so a reloaded document restores the same VAT handling
            // without re-reading owner or receiver.
            DataTable_.Rows[0]["DebitorCreditorVATType"] = _DebitorCreditorVATType;
            DataTable_.Rows[0]["OwnerVATType"] = _OwnerVATType;

            // A status of 0 is saved as NULL, like the other optional IDs.
            if (OA_StatusID == 0) DataTable_.Rows[0]["OA_StatusID"] = DBNull.Value; else DataTable_.Rows[0]["OA_StatusID"] = OA_StatusID;



            return true;
        }

        #region Update

        /// <summary>
        /// Steps run in this order: totals, then header fields, then header permission, then
        /// checks, then copying grid lines into ItemsDataTable, then line permission. Only after
        /// all of these succeed is a transaction opened, so a refusal leaves the database
        /// untouched.
        /// </summary>
        public bool Update()
        {
            CalculateTotals();
            if (!SetProperties()) return false;
            // The permission check fills slot 0's PermissionWHERE_String by ref, and the save
            // below uses that string.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)) return false;
            if(!CheckProperties(UpdateAction))
                return false;
            // Must run before the lines permission check, which examines ItemsDataTable as it will
            // be saved.
            Fill_ItemUnitsDataTable("OA_ManagerialEntriesID");
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_ProformaInvoicesItems", "OA_ManagerialEntries", ref MySaveDataToDatabase[2].PermissionWHERE_String, ItemsDataTable))
                return false;

            //set Property For Update
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // UpdateAction.GetHashCode() passes the enum's integer value. _ID is passed by ref so
            // the save can hand back the new key.
            Boolean IsOk = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1,"Comment,TransactionDate", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);                

            if (!IsOk)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo", 0);
                return false;
            }
            
            // The links need the saved header ID, which for a new document exists only after
            // SaveOneToManyDataToDatabase has run.
            TransactionLinks.ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            if (!TransactionLinks.Update())
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }

            // Committed only after header, lines and links all succeed. A failure in any of them
            // rolls back the whole unit.
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // After saving a new document, _ID takes the key assigned by the save.
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            return true;
        }
        #endregion
        #region Delete

        /// <summary>
        /// Loads the record first, so the delete acts on the stored header and lines and the
        /// permission checks can examine them.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete,true, pIgnoreError)) return false;
            return RealDelete();
        }

        /// <summary>
        /// Returns the live grid table with its handlers attached. Edits made through it run
        /// OnColumnChanging and the re-pricing logic.
        /// </summary>
        public DataTable GetDataTableItems()
        {
            return ItemsView;
        }

        /// <summary>
        /// Permission is checked for both the header and its lines before the transaction starts.
        /// Both must allow the delete.
        /// </summary>
        private bool RealDelete()
        {
            // Set explicitly even though Delete already loaded in delete mode, so RealDelete does
            // not depend on the load mode.
            UpdateAction = ActionTypeENUM.ActionType_Delete;
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)) return false;
            // Lines permission is checked separately, so a user allowed to delete headers but not
            // lines is refused before anything changes.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_ProformaInvoicesItems", "OA_ManagerialEntries", ref MySaveDataToDatabase[2].PermissionWHERE_String, ItemsDataTable)) return false;

            //set Property For Update
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // Header and line slots are deleted in one save call, before the link rows are removed
            // below.
            Boolean IsOk = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Code", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID,this.GetType().Name);

            if (!IsOk)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }

            // Links are removed in both directions, where this transaction is either the source or
            // the target, inside the same transaction as the delete.
            MyDORVOTRO_Tools.RunSQLCommand("DELETE [OA_TransactionLinks] WHERE [OA_TransactionsIDLink]=" + _ID + " OR [OA_TransactionsID]=" + _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

        #endregion

        /// <summary>
        /// Prefix for error texts. Example: ID 15 with text number "42" gives OA_TransactionsID=15
        /// [42] followed by a line break.
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + " [" + TransactionDocumentNumber + "]\n";
        }

        /// <summary>
        /// Runs only during Update, after SetProperties and the header permission check.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Any error already queued on the database object blocks the save.
            if (ActiveDatabase.IsError())
                return false;
            // With no managerial accounting licence, saving is allowed only when no sale price
            // type is set.
            if (_OA_SalePriceTypesID != 0  && ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "<T>The action is allowed without specifying the type of selling price.</T>\n<T>Sale price type</T> [" + _SalePriceType + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                return false;
            }

            if (ActiveDatabase.EvaluationCopy && UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                // Counts all non-opening-balance transactions in the database, of every type.
                string FilterSQLText = "SELECT COUNT(*) FROM OA_Transactions WHERE IsStartBalance=0";

                string TransactionCount= MyDORVOTRO_Tools.GetValue(FilterSQLText, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // Evaluation limit of 200 non-opening-balance transactions. Adding is refused at
                // 200 or more, while updating is refused only above 200. With exactly 200 stored,
                // no new one can be added but existing ones can still be saved. Deletes are never
                // counted.
                if ((UpdateAction == ActionTypeENUM.ActionType_Insert  && MyDORVOTRO_Tools.GetIntValue(TransactionCount)  >= 200)
                    || (UpdateAction == ActionTypeENUM.ActionType_Update && MyDORVOTRO_Tools.GetIntValue(TransactionCount)  > 200))
                {
                    ActiveDatabase.ErrorAdd(51205, "", "<T>You have reached the maximum number of transactions allowed.</T> (200)", "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }
            }



            return true;
        }

        /// <summary>
        /// Sums Amount, VAT and Excise over non-deleted lines into the public fields. Example:
        /// lines of 118 and 59 give Amount 177.
        /// </summary>
        public void CalculateTotals()
        {
            Amount = 0;
            VAT = 0;
            Excise = 0;
            foreach (DataRow row in ItemsView.Rows)
            {
                // Deleted rows are skipped because reading their fields throws.
                if (row.RowState != DataRowState.Deleted)
                {
                    Amount = Amount + MyDORVOTRO_Tools.GetDoubleValue(row["Amount"].ToString().Trim(), 8);
                    VAT = VAT + MyDORVOTRO_Tools.GetDoubleValue(row["VAT"].ToString().Trim(), 8);
                    Excise = Excise + MyDORVOTRO_Tools.GetDoubleValue(row["Excise"].ToString().Trim(), 8);
                }
            }
        }

        /// <summary>
        /// Runs only when someone listens. AcceptChanges is called first, so pending deletions are
        /// gone before summing.
        /// </summary>
        private void RiseTotalsEvent()
        {
            // Without a listener no totals are recalculated here. ResetPrices and Update call
            // CalculateTotals themselves for that case.
            if (TotalsChangedEvent != null)
            {
                ItemsView.AcceptChanges();
                CalculateTotals();
                TotalsChangedEvent(Amount, VAT, Excise);
            }
        }
 
        #region DataView
        /// <summary>
        /// The new row is not yet in Rows, so its sequence number is Count + 1. The VAT rate is
        /// taken from the current owner and receiver VAT types.
        /// </summary>
        private void OnTableNewRow(object sender, DataTableNewRowEventArgs args)
        {
            // The flag makes OnColumnChanging return at once for these default writes.
            ResetingFlag = true;
            int SequenceNumber = ItemsView.Rows.Count+1;
            args.Row["SequenceNumber"] = SequenceNumber;
            // Example: owner type 0, item type 0, receiver type 0 gives 18. A receiver type of 1
            // gives 0.
            args.Row["VATRate"] = GenerateVATRate(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType);
            ResetingFlag = false;
        }

        /// <summary>
        /// Handler signature for total changes. Listeners receive the new Amount, VAT and Excise
        /// after each recalculation.
        /// </summary>
        public delegate void TotalsChange(double Amount, double VAT, double Excise);
        public event TotalsChange TotalsChangedEvent;

        /// <summary>
        /// A deleted line triggers a totals update, then the remaining lines are renumbered.
        /// </summary>
        private void OnRowDelete(object sender, DataRowChangeEventArgs args)
        {
            // Totals are updated first, then renumbering accepts the table again. Both steps call
            // AcceptChanges on ItemsView.
            RiseTotalsEvent();
            ReasignSequenceNumberSequenceNumber();
        }

        private void ReasignSequenceNumberSequenceNumber()
        {
            // AcceptChanges first removes the deleted row, so the numbering 1..n matches the
            // remaining rows. The second call keeps the renumbering from showing as row edits.
            ItemsView.AcceptChanges();
            for (int i = 0; i < ItemsView.Rows.Count; i++)
            {
                int SequenceNumber = i + 1;
                ItemsView.Rows[i]["SequenceNumber"] = SequenceNumber;
            }
            ItemsView.AcceptChanges();
        }

        /// <summary>
        /// Example: owner 0, item 0 and receiver -1 gives 18. Owner 0, item 0 and receiver 2 gives
        /// 0, and that case is where GeneratePriceWithoutVAT strips VAT instead.
        /// </summary>
        private int GenerateVATRate(int OwnerVATType, int ItemVATType, int DebitorCreditorVATType)
        {

            // Returns the fixed 18 only when owner and item VAT types are 0 and the receiver VAT
            // type is 0 or -1. Any other combination gives 0, and a rate of 0 makes every VAT
            // calculation below leave VAT at 0.
            if ((OwnerVATType != 0) || (ItemVATType != 0) || (DebitorCreditorVATType != -1 && DebitorCreditorVATType != 0))
                return 0;
            else
                return VATRate;
        }


        /// <summary>
        /// Example: receiver set, types 0, 0 and 1, price 118 gives 118 / 1.18 = 100. Any other
        /// combination returns 118 unchanged.
        /// </summary>
        private double GeneratePriceWithoutVAT(int OwnerVATType, int ItemVATType, int DebitorCreditorVATType, double Price)
        {
            if (ReceiverID == 0)
                return Price;
            // VAT is stripped from the price only when a receiver is set, owner and item VAT types
            // are 0, and the receiver's VAT type is 1 or 2. In every other case the price passes
            // through unchanged.
            if ((OwnerVATType != 0) || (ItemVATType != 0) || (DebitorCreditorVATType != 1 && DebitorCreditorVATType != 2))
                return Price;
            else
                return Price / (1+ ((double)VATRate / 100));
            
        }

        #region *************** OnColumnChanging ***************

        /// <summary>
        /// Shared by all grid handlers and setters. While true, OnColumnChanging ignores every
        /// column write, so handlers can update several columns without recursion.
        /// </summary>
        private bool ResetingFlag = false;

        /// <summary>
        /// Read-only key of the loaded document. It is 0 until a new document has been saved.
        /// </summary>
        public int ID
        {
            get { return _ID; }
        }


        /// <summary>
        /// Central recalculation handler for grid edits. Most branches write back into the same
        /// row, which raises ColumnChanging again, so ResetingFlag is raised first to stop re-entry
        /// and cleared at the end. On any exception the edit still goes through without
        /// recalculation, and the flag is still cleared below.
        /// </summary>
        private void OnColumnChanging(object sender, DataColumnChangeEventArgs args)
        {
            double PrevRate = 1; //operations with units will buerd from this
            double NewRate = 1; //operations with units will buerd from this
            // Nested writes from inside the handler return here, so only the user's edit is
            // processed.
            if (ResetingFlag)
                return;
            
            try
            {
                // Each case updates the dependent columns of the same row. Only the columns listed
                // here trigger recalculation; any other column change passes through.
                switch (args.Column.ColumnName)
                {
                    case "OA_ItemsID":
                        // On failure, the proposed value is replaced with the current one, so the
                        // edit has no effect.
                        if (!SetOA_ItemsID(args.ProposedValue.ToString(), args.Row)) { args.ProposedValue = args.Row[args.Column.ColumnName]; ResetingFlag = true;};
                        //Item changed but price is not changed

                        ResetingFlag = true;

                        // After an item change, the price may be converted to net of VAT depending
                        // on the VAT types, and excise, amount, VAT rate and VAT are then rebuilt
                        // in that order. VAT depends on the final amount.
                        args.Row["Price"] = GeneratePriceWithoutVAT(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType, MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8));

                        // Example: quantity 3 and excise rate 0.5 give excise 1.5, rounded to
                        // cents.
                        args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString(), 8), 2);
                        // Uses the price just adjusted above. Example: quantity 2 at 59 gives 118.
                        args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8), 2);
                        args.Row["VAT"] = 0;
                        args.Row["VATRate"] = GenerateVATRate(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType);
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8) != 0)
                        {
                            // Extracts the VAT already included in a gross amount: Amount / (1 +
                            // 100 / VATRate). Example: Amount 118, VATRate 18 gives 118 / (1 +
                            // 5.5556) = 18.00, leaving a net of 100.
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8)), 2);
                        }
                        // Totals are raised after the row is complete, so listeners see consistent
                        // line values.
                        RiseTotalsEvent();
                        break;
                    // Same recalculation as OA_ItemsID, but the item is found by code, including
                    // codes that carry a weight (see SetItem).
                    case "Code":
                        if (!SetItem(args.ProposedValue.ToString(), args.Row)) { args.ProposedValue = args.Row[args.Column.ColumnName]; ResetingFlag = true;};
                        //Item changed but price is not changed

                        ResetingFlag = true;

                        args.Row["Price"] = GeneratePriceWithoutVAT(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType, MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8));

                        args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString(), 8), 2);
                        args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8), 2);
                        args.Row["VAT"] = 0;
                        args.Row["VATRate"] = GenerateVATRate(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType);
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8)), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    // The unit setter has already written the converted Price. VATRate is kept, so
                    // only amount and VAT are rebuilt.
                    case "Unit":
                        if (!SetUnit(args.ProposedValue.ToString(), args.Row,ref PrevRate, ref NewRate)) { args.ProposedValue = args.Row[args.Column.ColumnName]; ResetingFlag = true;}
                        
                        //Item changed but price is not changed

                        ResetingFlag = true;

                        // A unit change rewrites the reference price with the converted price. The
                        // amount is recalculated only when a quantity exists.
                        args.Row["Item sale price in sale currency and unit"] = args.Row["Price"];
                        // With quantity 0 the amount is left as it was, which differs from the
                        // Price branch, where it becomes 0.
                        if(MyDORVOTRO_Tools.GetDoubleValue (args.Row["Quantity"].ToString () , 8)!=0)
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8), 2);
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8)), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    // Same as Unit but keyed by unit ID. ResetPrices reaches this branch when it
                    // writes the captured unit back.
                    case "OA_StockUnitsID":
                        if (!SetOA_StockUnitsID(args.ProposedValue.ToString(), args.Row, ref PrevRate, ref NewRate)) { args.ProposedValue = args.Row[args.Column.ColumnName]; ResetingFlag = true; }

                        //Item changed but price is not changed

                        ResetingFlag = true;

                        args.Row["Item sale price in sale currency and unit"] = args.Row["Price"];
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8), 2);
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8)), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    // Example: quantity 2, price 59, rate 18 gives amount 118 and VAT 18. The
                    // excise rate is applied to the new quantity too.
                    case "Quantity":
                        ResetingFlag = true;
                        // The value is parsed and written while the flag is raised, so a
                        // non-numeric entry is stored as the result of GetDoubleValue rather than
                        // as raw text.
                        args.Row["Quantity"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);

                        args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString(),8), 2);
                        args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8), 2);

                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8)), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    // Example: quantity 2, price 59, rate 18 gives amount 118 and VAT 118 / (1 +
                    // 100/18) = 18.
                    case "Price":
                        ResetingFlag = true;
                        args.Row["Price"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(),8);
                        args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(),8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(),8), 2);
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(),8) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString(),8) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(),8)), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    // Example: amount 118 with quantity 4 gives price 29.5. VAT is taken from the
                    // new amount.
                    case "Amount":
                        ResetingFlag = true;
                        args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(),8), 2);
                        // Editing the amount derives the unit price as amount / quantity. With
                        // zero quantity the price becomes 0.
                        args.Row["Price"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(),8) != 0)
                        {
                            // The price is not rounded, so amount = quantity × price still holds
                            // after the next quantity edit.
                            args.Row["Price"] = (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString(),8) / MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(),8));
                        }
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(),8) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString(),8) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(),8)), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    // Only excise is rebuilt. Amount and VAT do not depend on excise here.
                    case "ExciseRate":
                        ResetingFlag = true;
                        args.Row["ExciseRate"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString(), 8), 2);
                        RiseTotalsEvent();
                        break;
                    // Example: excise 3 with quantity 4 gives a rate of 0.75.
                    case "Excise":
                        ResetingFlag = true;
                        args.Row["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8), 2);
                        // Editing excise derives the rate as excise / quantity. With zero quantity
                        // the rate becomes 0.
                        args.Row["ExciseRate"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                        {
                            args.Row["ExciseRate"] = (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Excise"].ToString(), 8) / MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8));
                        }
                        RiseTotalsEvent();
                        // Cleared here as well as after the switch. Both lead to the same state.
                        ResetingFlag = false;
                        break;
                    // Example: rate 20 with amount 120 gives VAT 120 / (1 + 5) = 20. A rate of 0
                    // leaves VAT at 0.
                    case "VATRate":
                        ResetingFlag = true;
                        args.Row["VATRate"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        args.Row["VAT"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / (1 + 100 / MyDORVOTRO_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8)), 2);
                        }
                        RiseTotalsEvent();
                        break;
                    // Amount is not changed, so the typed VAT stands until a later amount, price,
                    // quantity or rate edit recalculates it.
                    case "VAT":
                        ResetingFlag = true;
                        // A VAT typed by hand is only rounded and kept. It is not checked against
                        // the rate.
                        args.Row["VAT"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8), 2);
                        
                        RiseTotalsEvent();
                        break;

                    // Resolves the name to an ID on the same row. A failed lookup keeps the
                    // previous name.
                    case "Cost centre":
                        if (!SetCostCentre(args.ProposedValue.ToString(), args.Row)) { args.ProposedValue = args.Row[args.Column.ColumnName]; ResetingFlag = true; }
                        break;

                    // Resolves the ID to a display name. 0 or empty clears the name.
                    case "OA_CostCentreID":
                        if (!SetOA_CostCentreID(args.ProposedValue.ToString(), args.Row)) { args.ProposedValue = args.Row[args.Column.ColumnName]; ResetingFlag = true; }
                        break;
                }
            }
            catch { /*transactions with debit/credit manually inputed data rows ( VAT )*/ };
            // Always cleared, including after a caught exception, so one failed edit does not
            // block later recalculation.
            ResetingFlag = false;

        }

        #region Set Data Values

        /// <summary>
        /// Translates a typed cost centre name into OA_CostCentreID on the row. A blank name clears
        /// the ID and succeeds.
        /// </summary>
        private bool SetCostCentre(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue.Trim() == "")
            {
                CurrentRow["OA_CostCentreID"] = DBNull.Value;
                return true;
            }
            string NewOA_CostCentreID = "";
            // An empty result means no such name, or one the user cannot read.
            NewOA_CostCentreID = MyDORVOTRO_Tools.GetValue("OA_CostCentreID", "OA_CostCentre", "Name =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (NewOA_CostCentreID == "")
            {
                ActiveDatabase.ErrorAdd(51052, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetCostCentre", "JaldaDor", 0);
                return false;
            }
            // The ID comes from the lookup, so it is expected to be numeric. A parse failure would
            // be caught by OnColumnChanging.
            CurrentRow["OA_CostCentreID"] = Int32.Parse(NewOA_CostCentreID);
            return true;
        }

        /// <summary>
        /// Translates an ID into the display name. "0" and blank both clear the name and count as
        /// success.
        /// </summary>
        private bool SetOA_CostCentreID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue == "0" || NewValue.Trim() == "")
            {
                CurrentRow["Cost centre"] = "";
                return true;
            }
            string NewCostCentreName = "";
            NewCostCentreName = MyDORVOTRO_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID = " + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (NewCostCentreName == "")
            {
                ActiveDatabase.ErrorAdd(51053, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetOA_CostCentreID", "JaldaDor", 0);
                return false;
            }
            CurrentRow["Cost centre"] = NewCostCentreName;
            return true;
        }

        /// <summary>
        /// Tries the code first as a code that also carries a weight. When that resolves, the
        /// weight becomes the quantity and the ordinary lookup is skipped.
        /// </summary>
        private bool SetItem(string NewValue, DataRow CurrentRow)
        {
            // Raised so that the column writes in SetOA_ItemsID do not run OnColumnChanging.
            ResetingFlag = true;
            // Clearing the code changes nothing else on the row and is accepted.
            if (NewValue == "") return true;

            string NewOA_ItemsID = "";
            double NewWeight = 0;
            // GetIDAndWeightByCode returns an item ID and fills NewWeight when the code carries a
            // weight. An empty string means it does not.
            NewOA_ItemsID = MyItem.GetIDAndWeightByCode(NewValue, ref NewWeight, ActiveDatabase);
            if (NewOA_ItemsID != "" && SetOA_ItemsID(NewOA_ItemsID, CurrentRow))
            {
                // The flag is lowered so that writing Quantity runs its own branch and
                // recalculates excise and amount.
                ResetingFlag = false;
                CurrentRow["Quantity"] = NewWeight;
                ResetingFlag = true;
                // Returning false here makes the caller replace the typed value with the item code
                // already written by SetOA_ItemsID.
                return false;
            }

            // Plain code lookup, with quotes doubled in the literal.
            NewOA_ItemsID = MyDORVOTRO_Tools.GetValue("OA_ItemsID", "OA_Items", "Code =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (NewOA_ItemsID == "")
            {
                ActiveDatabase.ErrorAdd(51111, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetItem", "JaldaDor", 0);
                return false;
            }
            // Its result decides whether the typed code stands or reverts.
            return SetOA_ItemsID(NewOA_ItemsID, CurrentRow);
        }

        /// <summary>
        /// "0" or an empty value clears every item-dependent column on the row and counts as
        /// success. An unknown ID clears the item and price fields and returns false, so the caller
        /// reverts the edit.
        /// </summary>
        private bool SetOA_ItemsID(string NewValue, DataRow CurrentRow)
        {
            // Fills every item-dependent column from the item record and, when one exists, the
            // special price for the document's price type.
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
                CurrentRow["Item VAT type"] = 0;
                CurrentRow["Item sale price"] = 0;
                CurrentRow["ItemSalePriceOA_CurrenciesID"] = 0;
                CurrentRow["Item sale price currency"] = "";
                CurrentRow["ItemSalePriceOA_StockUnitsID"] = 0;
                CurrentRow["Item sale price unit"] = "";
                CurrentRow["Item sale price in sale currency and unit"] = 0;
                CurrentRow["ExciseRate"] = 0;
                CurrentRow["Has a double registration unit"] = DBNull.Value;
                CurrentRow["Register unit"] = "";
                CurrentRow["OA_StockUnitsIDRegisterUnit"] = DBNull.Value;
                CurrentRow["Quantity in register unit"] = DBNull.Value;
                return true;
            }

            // Makes GetByID fall back to the base unit when the item has no sale unit.
            MyItem.SaleUnitIfIsNullGetUnit = true;
            // A non-numeric value throws here. OnColumnChanging catches the exception and keeps
            // the proposed value.
            if (MyItem.GetByID(Int32.Parse(NewValue), ActiveDatabase, true))
            {
                CurrentRow["OA_ItemsID"] = MyItem.ID;
                CurrentRow["Code"] = MyItem.Code;
                CurrentRow["Item"] = MyItem.Name;
                CurrentRow["Item type"] = MyItem.ItemType;
                // The base sale price is converted into the document currency. An item without its
                // own currency is priced in the register currency.
                CurrentRow["Price"] = MyItem.SalePrice * PriceCorrector(MyItem.OA_CurrenciesID == 0 ? ActiveDatabase.RegisterCurrenciesID : MyItem.OA_CurrenciesID, OA_CurrenciesID);
                CurrentRow["Item sale price"] = MyItem.SalePrice;
                // An item without its own currency is recorded as priced in the register currency,
                // matching the conversion above.
                CurrentRow["ItemSalePriceOA_CurrenciesID"] = MyItem.OA_CurrenciesID == 0 ? ActiveDatabase.RegisterCurrenciesID : MyItem.OA_CurrenciesID;
                CurrentRow["Item sale price currency"] = MyItem.Currencies;
                // Falls back to the base unit when no sale unit is set.
                CurrentRow["ItemSalePriceOA_StockUnitsID"] = (MyItem.OA_StockUnitsID_SaleUnit == 0 ? MyItem.OA_StockUnitsID : MyItem.OA_StockUnitsID_SaleUnit);
                CurrentRow["Item sale price unit"] = MyItem.SaleUnit;
                CurrentRow["Item sale price in sale currency and unit"] = CurrentRow["Price"];
                // Fixed assets carry their cost centre onto the line.
                if (MyItem.ItemType == ItemTypeENUM.FixedAsset)
                    if (MyFixedAssets.GetByID(Int32.Parse(NewValue), ActiveDatabase, true))
                    {
                        CurrentRow["OA_CostCentreID"] = MyFixedAssets.OA_CostCentreID;
                        CurrentRow["Cost centre"] = MyFixedAssets.CostCentre;
                    };

                // For double-unit items the register unit and its ID are stored, so
                // Fill_ItemUnitsDataTable can save a quantity in that unit.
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


                //we have somewhere special price
                double SalePriceInItemDescriptionUnit=0;
                int SalePriceInTehCurrencyID=0;
                // A price defined for the document's price type overrides the base price set
                // above.
                if (MyItem.GetSalePriceBySalePriceTypes(ref SalePriceInItemDescriptionUnit, ref SalePriceInTehCurrencyID, _OA_SalePriceTypesID))
                {
                    // The special price's currency wins. Without one, the item currency is used,
                    // and then the register currency.
                    CurrentRow["Price"] = SalePriceInItemDescriptionUnit * PriceCorrector((SalePriceInTehCurrencyID == 0 ? (MyItem.OA_CurrenciesID == 0 ? ActiveDatabase.RegisterCurrenciesID : MyItem.OA_CurrenciesID) : SalePriceInTehCurrencyID), OA_CurrenciesID);
                }
                
                // Written before any VAT recalculation in OnColumnChanging, which reads it to
                // choose the rate.
                CurrentRow["Item VAT type"] = MyItem.VATType;
                // The excise rate is stored per register unit in the document currency. It is
                // skipped when the rate is 0, to avoid dividing by zero.
                if (_Rate != 0) CurrentRow["ExciseRate"] = MyItem.ExciseRate / MyItem.StockRegisterRate(MyItem.OA_StockUnitsID_ExciseUnit) / _Rate;
                // Sale unit written after the double-unit block, so every item ends on its sale
                // unit.
                CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID_SaleUnit;
                CurrentRow["Unit"] = MyItem.SaleUnit;
                
                // Rewritten after the special price, so the reference price matches the final
                // converted Price.
                CurrentRow["Item sale price"] = MyItem.SalePrice;
                CurrentRow["ItemSalePriceOA_CurrenciesID"] = MyItem.OA_CurrenciesID == 0 ? ActiveDatabase.RegisterCurrenciesID : MyItem.OA_CurrenciesID;
                CurrentRow["Item sale price currency"] = MyItem.Currencies;
                CurrentRow["ItemSalePriceOA_StockUnitsID"] = MyItem.OA_StockUnitsID_SaleUnit;
                CurrentRow["Item sale price unit"] = MyItem.SaleUnit;
                CurrentRow["Item sale price in sale currency and unit"] = CurrentRow["Price"];
                
            }
            else
            {
                // The typed ID is replaced by 0 on the row. Unit and cost centre are not cleared
                // here, unlike the "0" path.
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
            return true;
        }
        #region PriceCorrector

        /// <summary>
        /// Returns the factor that converts a price from one currency to another. An ID of 0 stands
        /// for the register currency. Rates are per NumberOfUnits units, so the factor is scaled
        /// by that count. Example: a rate of 250 for 100 units gives 2.5 register units per foreign
        /// unit.
        /// </summary>
        private double PriceCorrector(int FromCurrencyID, int ToCurrencyID)
        {
            // 0 is returned when a needed rate is 0, which makes the converted price 0.
            double result = 0.0;

            int RegisterCurrenciesID = ActiveDatabase.RegisterCurrenciesID;

            // A 0 on either side means the register currency, so items without a currency convert
            // as register prices.
            if (ToCurrencyID == 0)
                ToCurrencyID = RegisterCurrenciesID;
            if (FromCurrencyID == 0)
                FromCurrencyID = RegisterCurrenciesID;

            // Same currency needs no conversion, so no rate lookup or fixed-rate rule applies.
            if (FromCurrencyID == ToCurrencyID)
                result = 1;
            else
                if (FromCurrencyID == RegisterCurrenciesID)
                {
                    // From the register currency to a foreign one, the factor is 1/rate. A fixed
                    // document rate is used as it is. Example: rate 2 gives 0.5. A zero fixed rate
                    // gives 1.
                    if (_IsRateFixed)
                    {
                        if (_Rate != 0)
                            result = 1 / _Rate;
                        else result = 1;
                    }
                    else
                    {
                        double Rate = MyCurrency.GetRate(ToCurrencyID, DocumentDate, ActiveDatabase);
                        // If the looked-up rate is 0, the factor stays 0 and the converted price
                        // becomes 0.
                        if (Rate != 0) result = 1.0 / Rate;
                        // Example: rate 250 per 100 units gives 1/250 × 100 = 0.4 foreign units
                        // per register unit.
                        if (MyCurrency.NumberOfUnits != 0) result = result * MyCurrency.NumberOfUnits;
                    }
                }
                else
                    if (ToCurrencyID == RegisterCurrenciesID)
                    {
                        // Example: rate 250 per 100 units gives 2.5. A price of 10 becomes 25 in
                        // the register currency.
                        result = MyCurrency.GetRate(FromCurrencyID, DocumentDate, ActiveDatabase);
                        if (MyCurrency.NumberOfUnits != 0) result = result / MyCurrency.NumberOfUnits;
                    }
                    else
                        if (_IsRateFixed)
                        {
                            // Here Rate is the document's fixed rate property, since the local
                            // Rate variable exists only in the other branch. A zero rate leaves
                            // the factor at 0.
                            if (Rate != 0)
                                result = MyCurrency.GetRate(FromCurrencyID, DocumentDate, ActiveDatabase) / Rate;
                            if (MyCurrency.NumberOfUnits != 0) result = result / MyCurrency.NumberOfUnits;
                        }
                        else
                        {
                            // Cross conversion between two foreign currencies goes through the
                            // register currency: fromRate / toRate, both taken at the document
                            // date.
                            double Rate = MyCurrency.GetRate(ToCurrencyID, DocumentDate, ActiveDatabase);
                            // Here NumberOfUnits still belongs to the target currency, the last
                            // one looked up, so the target rate becomes a per-unit rate.
                            if (MyCurrency.NumberOfUnits != 0) Rate = Rate / MyCurrency.NumberOfUnits;
                            // After this GetRate call, NumberOfUnits belongs to the source
                            // currency, so the next line scales by the source's units.
                            if (Rate != 0) result = MyCurrency.GetRate(FromCurrencyID, DocumentDate, ActiveDatabase) / Rate;
                            // Example: target 5 per 1 unit, source 250 per 100: 250/5 = 50, then
                            // /100 = 0.5 target units per source unit.
                            if (MyCurrency.NumberOfUnits != 0) result = result / MyCurrency.NumberOfUnits;
                        }
            return result;
        }


        #endregion

        /// <summary>
        /// Handles a unit typed by name. The item must be set and the name must not be empty; it is
        /// resolved to an ID and applied through RealSetStockUnit.
        /// </summary>
        private bool SetUnit(string NewValue, DataRow CurrentRow, ref double  PrevRate, ref double NewRate)
        {
            PrevRate  = 1;
            NewRate = 1;
            ResetingFlag = true;

            // A line without an item has no units to choose from, so the edit is refused with an
            // error.
            int CurrentOA_ItemsID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString());
            if (CurrentOA_ItemsID == 0)
            {
                ActiveDatabase.ErrorAdd(51162, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }

            if (NewValue == "")
            {
                ActiveDatabase.ErrorAdd(51144, "", TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }

            // Resolved by unit name, with quotes doubled in the literal.
            string NewOA_StockUnitsID = "";
            NewOA_StockUnitsID = MyDORVOTRO_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "Unit =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (NewOA_StockUnitsID == "")
            {
                ActiveDatabase.ErrorAdd(51159, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }

            // The ID is written only after validation and price conversion succeed, so a refused
            // unit leaves OA_StockUnitsID unchanged.
            if (!RealSetStockUnit(CurrentOA_ItemsID, NewOA_StockUnitsID, CurrentRow, ref PrevRate, ref NewRate))
                return false;
            // Written while ResetingFlag is raised, so the OA_StockUnitsID branch does not run
            // again for it.
            CurrentRow["OA_StockUnitsID"] = NewOA_StockUnitsID;
            return true;
        }

        /// <summary>
        /// Handles a unit given by ID. It has the same checks as SetUnit, but the display name is
        /// filled from the ID.
        /// </summary>
        private bool SetOA_StockUnitsID(string NewValue, DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            PrevRate = 1;
            NewRate = 1;
            ResetingFlag = true;

            int CurrentOA_ItemsID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString());
            if (CurrentOA_ItemsID == 0)
            {
                ActiveDatabase.ErrorAdd(51162, "", "[" + NewValue + "] <T>Item should be specified before specifying unit !</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }

            if (NewValue == "")
            {
                ActiveDatabase.ErrorAdd(51144, "", TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }

            // The ID is normalised through GetIntValue before it goes into the query.
            string NewUnit = "";
            NewUnit = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits", "OA_StockUnitsID =" + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // The unit name is written to the row before RealSetStockUnit checks the unit against
            // the item.
            CurrentRow["Unit"] = NewUnit;
            return RealSetStockUnit(CurrentOA_ItemsID, NewValue, CurrentRow, ref PrevRate, ref NewRate);
        }

        /// <summary>
        /// Converts the item's sale price into the chosen unit and the document currency, and
        /// recalculates excise. Returns false when the unit is not one of the item's units, or when
        /// the item uses double registration units. In both cases the caller reverts the edit.
        /// </summary>
        private bool RealSetStockUnit(int OA_ItemsID, string NewValue, DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            // Reloads the item from the database on each unit change, so prices reflect current
            // item data.
            MyItem.SaleUnitIfIsNullGetUnit = true;
            if (!MyItem.GetByID(OA_ItemsID, ActiveDatabase, true))
                return false;
            
            // Items with a double registration unit are locked to their sale unit. The row is set
            // back to it, and false makes the caller discard the proposed unit.
            if (MyItem.HasDoubleRegisterUnit)
            {
                CurrentRow["Unit"] = MyItem.SaleUnit;
                CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID_SaleUnit;
                return false;
            }

            //check if item has new unit or its new unit it has not
            if (MyDORVOTRO_Tools.GetIntValue(NewValue) != MyItem.OA_StockUnitsID)
            {
                // An item with no alternate units accepts only its base unit.
                if (MyItem.ItemUnitsView.Rows.Count == 0)
                {
                    ActiveDatabase.ErrorAdd(51162, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor", 0);
                    return false;
                }
                // Allowed units are those listed for the item by RelatedOA_StockUnitsID. Any other
                // unit is refused with an error.
                DataRow[] foundRows = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewValue + "'");
                if (foundRows.Length == 0)
                {
                    ActiveDatabase.ErrorAdd(51162, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor", 0);
                    return false;
                }
            }
            // Reused for each unit-rate lookup below. Only the first match of each lookup is used.
            DataRow[] foundRows1;

            //Convert price to refreshed currency and user unit
            double SalePrice = MyItem.SalePrice;
            // Passed by ref with the price, so a special price can replace both the amount and its
            // currency.
            int CurrenciesID = OA_CurrenciesID;
            // A special price for the document's price type replaces the item's base price and
            // currency when one exists.
            MyItem.GetSalePriceBySalePriceTypes(ref SalePrice, ref CurrenciesID, _OA_SalePriceTypesID);

            // The price is first brought from the sale unit to the register unit by dividing by
            // the sale unit's stock register rate, then multiplied by the new unit's rate.
            // Example: 24 per box, box rate 12, gives 2 per piece; a pack at rate 6 gives 12.
            if (MyItem.OA_StockUnitsID_SaleUnit != MyItem.OA_StockUnitsID)
            {
                // Target is the register unit: only the division by the sale unit's rate applies.
                if (MyDORVOTRO_Tools.GetIntValue(NewValue) == MyItem.OA_StockUnitsID)
                {
                    foundRows1 = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + MyItem.OA_StockUnitsID_SaleUnit + "'");
                    if (foundRows1.Length != 0)
                        SalePrice = SalePrice / MyDORVOTRO_Tools.GetDoubleValue(foundRows1[0]["Stock register rate"].ToString(), 8);
                }
                else if (MyDORVOTRO_Tools.GetIntValue(NewValue) != MyItem.OA_StockUnitsID_SaleUnit)
                    {   
                        // Target is a third unit: divide by the sale unit's rate, then multiply by
                        // the target's rate.
                        foundRows1 = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + MyItem.OA_StockUnitsID_SaleUnit + "'");
                        if (foundRows1.Length != 0)
                            SalePrice = SalePrice / MyDORVOTRO_Tools.GetDoubleValue(foundRows1[0]["Stock register rate"].ToString(), 8);

                        foundRows1 = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewValue + "'");
                        if (foundRows1.Length != 0)
                            SalePrice = SalePrice * MyDORVOTRO_Tools.GetDoubleValue(foundRows1[0]["Stock register rate"].ToString(), 8);
                    }
            }
            else
                if (MyDORVOTRO_Tools.GetIntValue(NewValue) != MyItem.OA_StockUnitsID_SaleUnit)
                {
                    // Sale unit equals the register unit, so only multiplication is needed.
                    // Example: 2 per piece, box rate 12, gives 24 per box.
                    foundRows1 = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewValue + "'");
                    if (foundRows1.Length != 0)
                        SalePrice = SalePrice * MyDORVOTRO_Tools.GetDoubleValue(foundRows1[0]["Stock register rate"].ToString(),8);
                }


            
            // Nested fallback for the source currency: the special price currency, otherwise the
            // item currency, otherwise the register currency.
            CurrentRow["Price"] = (SalePrice * PriceCorrector(CurrenciesID == 0 ? MyItem.OA_CurrenciesID == 0 ? ActiveDatabase.RegisterCurrenciesID : MyItem.OA_CurrenciesID : CurrenciesID, _OA_CurrenciesID));

            // Excise rate is converted from the excise unit to the register unit, then to the new
            // unit, then into the document currency by dividing by the rate. With a zero rate the
            // previous excise rate is kept.
            if (_Rate != 0)
                CurrentRow["ExciseRate"] = MyItem.ExciseRate / MyItem.StockRegisterRate(MyItem.OA_StockUnitsID_ExciseUnit) * MyItem.StockRegisterRate(MyDORVOTRO_Tools.GetIntValue(NewValue)) / _Rate;
            // Excise follows the new excise rate at the existing quantity, rounded to cents.
            CurrentRow["Excise"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Quantity"].ToString(),8) * MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["ExciseRate"].ToString(),8), 2);
            return true;
        }

        /// <summary>
        /// Builds the location suffix for line errors. Example: ID 15, entry key 7, third row gives
        /// "OA_TransactionsID [15]  OA_ManagerialEntriesID [7] &lt;T&gt;Entry number&lt;/T&gt; [3]"
        /// after a line break.
        /// </summary>
        private string TransactionsID_AndEntryIndexMessage(DataRow CurrentRow)
        {
            // IndexOf is 0-based, so the +1 gives the row number that users see.
            int indexOfSelectedRow = CurrentRow.Table.Rows.IndexOf(CurrentRow) + 1;
            return "\n" + MyDORVOTRO_Tools.GetStringValue(_ID == 0 ? "" : "OA_TransactionsID [" + _ID + "] ") + " " + (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ManagerialEntriesID"].ToString()) == 0 ? "" : "OA_ManagerialEntriesID [" + CurrentRow["OA_ManagerialEntriesID"].ToString() + "]") + "" + " <T>Entry number</T> [" + indexOfSelectedRow + "]";
         }

        #endregion
        #endregion

        /// <summary>
        /// Copies the grid lines into the updatable ItemsDataTable. Rows with no key, or whose key
        /// is no longer in the grid, are deleted. Existing keys are updated and lines with a key of
        /// 0 or less are added as new rows.
        /// </summary>
        public void Fill_ItemUnitsDataTable(string RelTableIdFieldName)
        {
            // Two passes: delete stored rows that are keyless or no longer in the grid, then
            // update matching rows or add new ones from the grid.
            DataRow row;
            int i;
            //remove from related dt all records what are not in view
            for (i = ItemsDataTable.Rows.Count-1; i>=0; i--)
            {
                // A stored row without a key cannot be matched to a grid line.
                if ( MyDORVOTRO_Tools.GetIntValue(ItemsDataTable.Rows[i][RelTableIdFieldName].ToString()) == 0)
                {
                    ItemsDataTable.Rows[i].Delete();
                }
                else
                    if (MyDORVOTRO_Tools.FindInDataTable(ItemsView, RelTableIdFieldName, ItemsDataTable.Rows[i][RelTableIdFieldName].ToString(), 0, false) == -1)
                        ItemsDataTable.Rows[i].Delete();
            }
            //DatTable back to unchanged state without deleted rows 
            ItemsDataTable.AcceptChanges();

            //Add/Change Ites to realted datatable
            bool AddingTheRow = false;
            // -1 marks a grid line with no stored counterpart, which is then added as a new row.
            int indexInRelDT;
            for (int ViewRowIndex = 0; ViewRowIndex < ItemsView.Rows.Count; ViewRowIndex++)
            {
                AddingTheRow = false;
                indexInRelDT = -1;
                // Only positive keys are searched. New grid lines, with an empty or 0 key, always
                // become new rows.
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[ViewRowIndex][RelTableIdFieldName].ToString()) > 0)
                    indexInRelDT = MyDORVOTRO_Tools.FindInDataTable(ItemsDataTable, RelTableIdFieldName, ItemsView.Rows[ViewRowIndex][RelTableIdFieldName].ToString(), 0, false);
                // A key that is positive but missing from the table is also treated as a new row.
                if (indexInRelDT == -1) AddingTheRow = true;
                
                //Create a row or get from dataset
                if (AddingTheRow)
                    row = ItemsDataTable.NewRow();
                else
                    row = ItemsDataTable.Rows[indexInRelDT];

                //set fields from "View" Row
                row["OA_TransactionsID"] = ItemsView.Rows[ViewRowIndex]["OA_TransactionsID"];
                // Columns are copied one by one, because the two tables use different names for
                // some fields (Code becomes ItemCode, Item type becomes ItemType).
                row["OA_ItemsID"] = ItemsView.Rows[ViewRowIndex]["OA_ItemsID"];
                row["OA_StockUnitsID"] = ItemsView.Rows[ViewRowIndex]["OA_StockUnitsID"];
                row["Amount"] = ItemsView.Rows[ViewRowIndex]["Amount"];
                row["Item"] = ItemsView.Rows[ViewRowIndex]["Item"];
                row["Unit"] = ItemsView.Rows[ViewRowIndex]["Unit"];
                row["Price"] = ItemsView.Rows[ViewRowIndex]["Price"];
                row["Excise"] = ItemsView.Rows[ViewRowIndex]["Excise"];
                row["ExciseRate"] = ItemsView.Rows[ViewRowIndex]["ExciseRate"];
                row["Quantity"] = ItemsView.Rows[ViewRowIndex]["Quantity"];
                row["VAT"] = ItemsView.Rows[ViewRowIndex]["VAT"];
                row["VATRate"] = ItemsView.Rows[ViewRowIndex]["VATRate"];
                row["ItemCode"] = ItemsView.Rows[ViewRowIndex]["Code"];
                // Type columns pass through GetIntValue to become plain integers.
                row["ItemType"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[ViewRowIndex]["Item type"].ToString());
                row["ItemVATType"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[ViewRowIndex]["Item VAT type"].ToString());
                row["SequenceNumber"] = ItemsView.Rows[ViewRowIndex]["SequenceNumber"];

                //if value is 0 (or there is no Sale Price in the record ) it should be nulled before sending to database 
                if (MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[ViewRowIndex]["Item sale price"].ToString(), 8) == 0)
                    row["ItemSalePrice"] = DBNull.Value;
                else
                    row["ItemSalePrice"] = MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[ViewRowIndex]["Item sale price"].ToString(), 8);

                // Zero IDs and prices are stored as NULL, like the header's optional IDs.
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[ViewRowIndex]["ItemSalePriceOA_CurrenciesID"].ToString()) == 0)
                    row["ItemSalePriceOA_CurrenciesID"] = DBNull.Value;
                else
                    row["ItemSalePriceOA_CurrenciesID"] = ItemsView.Rows[ViewRowIndex]["ItemSalePriceOA_CurrenciesID"];
                
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[ViewRowIndex]["ItemSalePriceOA_StockUnitsID"].ToString()) == 0)
                    row["ItemSalePriceOA_StockUnitsID"] = DBNull.Value;
                else
                    row["ItemSalePriceOA_StockUnitsID"] = ItemsView.Rows[ViewRowIndex]["ItemSalePriceOA_StockUnitsID"];

                if (MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[ViewRowIndex]["Item sale price in sale currency and unit"].ToString(),8) == 0)
                    row["ItemSalePriceInSaleCurrencyAndUnit"] = DBNull.Value;
                else
                    row["ItemSalePriceInSaleCurrencyAndUnit"] = MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[ViewRowIndex]["Item sale price in sale currency and unit"].ToString(), 8);

                // A quantity in the register unit is stored only for items with double
                // registration units.
                if (MyDORVOTRO_Tools.GetBooleanValue(ItemsView.Rows[ViewRowIndex]["Has a double registration unit"].ToString()))
                    row["QuantityInRegisterUnit"] = MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[ViewRowIndex]["Quantity in register unit"].ToString(), 8);
                else
                    row["QuantityInRegisterUnit"] = DBNull.Value;

                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[ViewRowIndex]["OA_CostCentreID"].ToString()) == 0)
                    row["OA_CostCentreID"] = DBNull.Value;
                else
                    row["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[ViewRowIndex]["OA_CostCentreID"].ToString());

                // An empty comment is stored as NULL rather than an empty string.
                if (MyDORVOTRO_Tools.GetStringValue(ItemsView.Rows[ViewRowIndex]["Comment"].ToString()) == "") 
                            row["Comment"] = DBNull.Value;
                else
                    row["Comment"] = ItemsView.Rows[ViewRowIndex]["Comment"].ToString();

                // Existing rows were changed in place, so only new ones need adding.
                if(AddingTheRow)
                    ItemsDataTable.Rows.Add(row);
            }

            ItemsDataTable.AcceptChanges();

        }

        /// <summary>
        /// Reads unit measures for the row's item. PrevRate becomes the sale unit's Measure when
        /// that unit is not the base unit, and NewRate becomes the row unit's Measure when that
        /// unit is not the base unit.
        /// </summary>
        private bool CalculateUnitRate(DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            MyItem.SaleUnitIfIsNullGetUnit = true;
            if (!MyItem.GetByID(MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()), ActiveDatabase, true))



                return false;
            // The unit is taken from the row as text and compared after GetIntValue.
            string NewOA_StockUnitsID = CurrentRow["OA_StockUnitsID"].ToString();
            DataRow[] foundRows;

            //check if item has new unit or its new unit it has not
            if (MyDORVOTRO_Tools.GetIntValue(NewOA_StockUnitsID) != MyItem.OA_StockUnitsID)
            {
                if (MyItem.ItemUnitsView.Rows.Count == 0)
                {
                    ActiveDatabase.ErrorAdd(51162, "", "[" + NewOA_StockUnitsID + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CalculateUnitRate", "JaldaDor", 0);
                    return false;
                }
                foundRows = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewOA_StockUnitsID + "'");
                if (foundRows.Length == 0)
                {
                    ActiveDatabase.ErrorAdd(51162, "", "[" + NewOA_StockUnitsID + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CalculateUnitRate", "JaldaDor", 0);
                    return false;
                }
            }
            // With a sale unit equal to the base unit, PrevRate keeps the value the caller passed
            // in.
            if (MyItem.OA_StockUnitsID != MyItem.OA_StockUnitsID_SaleUnit)
            {
                foundRows = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + MyItem.OA_StockUnitsID_SaleUnit.ToString() + "'");
                if (foundRows.Length != 0)
                    PrevRate = MyDORVOTRO_Tools.GetDoubleValue(foundRows[0]["Measure"].ToString(), 8);
            }
            // A row unit equal to the base unit leaves NewRate as the caller passed it.
            if (MyDORVOTRO_Tools.GetIntValue(NewOA_StockUnitsID) != MyItem.OA_StockUnitsID)
            {
                foundRows = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewOA_StockUnitsID + "'");
                if (foundRows.Length != 0) NewRate =MyDORVOTRO_Tools.GetDoubleValue(foundRows[0]["Measure"].ToString(), 8);
            }
            return true;
        }
        #endregion

        #endregion

    }
}
