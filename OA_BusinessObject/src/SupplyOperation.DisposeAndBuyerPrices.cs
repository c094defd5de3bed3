/*
 * Holds the header of a supply document (buyer, receiver, currency and rate, document and due
 * dates, status, supplier and receiver addresses) and keeps sale prices and unit costs in step as
 * those fields change. Most setters look the new value up through MyDORVOTRO_Tools on
 * ActiveDatabase's connections, transactions and timeout, keep ID and name fields paired, and
 * report unknown nonblank values through ActiveDatabase.ErrorAdd. Changes to currency, rate,
 * document date, VAT types or buyer call ResetPrices with a SalePriceChangingReasonENUM, and
 * currency and rate changes also call ResetUnitCosts. Buyer and receiver setters share
 * fillDebCredAndParentAccInfo, and each one copies its partner into the other party when that
 * party is still 0.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Reflection;
using GalmeBex;
using System.Runtime.InteropServices;


namespace OA_BusinessObject
{
    [ComVisible(true)]
    public partial class SupplyOperation : IDisposable
    {

        private const int VATRate = 18;
  
        
        /// <summary>
        /// The method target puts ComVisible on the event's add and remove accessors, so COM
        /// clients can subscribe as well as .NET code.
        /// </summary>
        [method: ComVisible(true)]
        public event BeforeSupplyResetPricesEventHandler BeforeSupplyResetPrices;

        /// <summary>
        /// The null check makes raising the event a no-op when nobody has subscribed; being
        /// virtual, a derived class can intercept or replace the notification.
        /// </summary>
        protected virtual void OnBeforeSupplyResetPrices(BeforeSupplyResetPricesEventArgs e)
        {
            if (BeforeSupplyResetPrices != null)
            {
                BeforeSupplyResetPrices(this, e);
            }    
        }

  

        /// <summary>
        /// Read by the DocumentDate setter: Insert draws a new number whenever the year changes,
        /// while any other action either restores InitDocumentNumber or draws a new number.
        /// </summary>
        public ActionTypeENUM UpdateAction;    
  

        /// <summary>
        /// Supplies the CE and SQL Server connections, both transactions and the command timeout
        /// passed to every lookup in these setters, and collects errors reported through ErrorAdd.
        /// </summary>
        private DataBase ActiveDatabase;



        #region Singleton Supplys

        private bool _DocumentalConfirm;

        private int _ID;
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

        private int _OA_SalePriceTypesID;
        private string _SalePriceType;
       
        private int _OA_CurrenciesID;
        private string _Currency;
        private int _OwnerVATType;
        /// <summary>
        /// Taken from the VATType of the partner set as buyer, or of the receiver when no buyer is
        /// set yet; a change is what makes ResetPriceForBuyer reset prices with the VAT-type
        /// reason.
        /// </summary>
        private int _DebitorCreditorVATType;
        private DateTime _DueDate;
        /// <summary>
        /// The DueDate setter clears this flag, so assigning any date marks the due date as
        /// present.
        /// </summary>
        public Boolean IsDueDateNULL;
        public Boolean ReflectInformationInEntries;
        public Boolean ShowCostOfGoods;

        

        private DateTime _DocumentDate;
        /// <summary>
        /// Baseline for renumbering on edits: while the date stays in this year, the DocumentDate
        /// setter keeps InitDocumentNumber.
        /// </summary>
        private DateTime InitDocumentDate;
        private int InitDocumentNumber;
        
        private int _DocumentNumber;



        public int SupplierID;
        public string Supplier;
        public string SupplierAddress;
        private int _SupplierAddressesID;
        private double _Rate;
        /// <summary>
        /// When true, DocumentDate changes keep the current _Rate instead of fetching the rate for
        /// the new date.
        /// </summary>
        private bool _IsRateFixed;

        public bool IgnoreResetPrices;
        

        private int _ReceiverAddressesID;
        public string ReceiverAddress;

        /// <summary>
        /// Both are reset and then refilled by each fillDebCredAndParentAccInfo call, from the
        /// "Parent account for buyer" system option and the matching OA_Accounts row.
        /// </summary>
        private string ParentAccountFromParametes;
        private int OA_ParentAccounIDtFromParametes;

        /// <summary>
        /// Parent account used for the buyer; when the chosen partner has no OA_AccountsID of its
        /// own, the buyer and receiver setters copy the Saved pair back into it.
        /// </summary>
        private int _OA_ParentForBuyerAccountsID;
        private int _OA_ParentForBuyerAccountsIDSaved;
        private string _ParentForBuyerAccount;
        private string _ParentForBuyerAccountSaved;


        private int _OA_IncomesAccountForSupplyID;
        private string _IncomesAccountForSupply;
        private int _OA_IncomesAccountForZeroVATID;
        private string _IncomesAccountForZeroVAT;
        private int _OA_IncomesAccountForUntaxedID;
        private string _IncomesAccountForUntaxed;
        private int _OA_ExpenseAccountForFreeSupplyID;
        private string _ExpenseAccountForFreeSupply;
        private int _OA_ExpenseForWriteOffAccountsID;
        private string _ExpenseForWriteOffAccount;
        private int _OA_PayableVATAccountsID;
        private string _PayableVATAccount;
        private int _OA_PayableExciseAccountsID;
        private string _PayableExciseAccount;
        private int _OA_ExpenseAccountForFixedAssetWriteOffID;
        private string _ExpenseAccountForFixedAssetWriteOff;


        private double _Amount;
        private double _VAT;
        private double _Excise;

        public int OA_TransactionTypesID;
        public string DocumentComment;
        
        private string _TransactionDocumentNumber;

        public int RS_Waybill_ID;
        public string RS_Waybill_Number;

        public int RS_VAT_ID;
        public string RS_VAT_Number;

        public int RS_TaxDocument_ID;
        public string RS_TaxDocument_Number;

        public SalePriceChangingReasonENUM SalePriceChangingLastReason;

        #endregion
   

        #region List

        public DataSet ListDataSet;
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        #endregion

        #region Items

        private DataTable ItemDT;

        #endregion
        private bool IsExternalDBTransaction;
        private TotalsChange ak;
        private bool ResetingFlag;


        #region IDisposable

        /// <summary>
        /// Standard dispose pattern: managed cleanup runs through Dispose(true), and
        /// SuppressFinalize skips finalization for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path releases anything, so a call with false does nothing here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The handlers are unhooked before ItemsView is dropped, so the table stops
                // calling into this object; removing with a new delegate works because delegates
                // compare equal by target and method.
                if (ItemsView != null)
                {
                    ItemsView.TableNewRow -= new DataTableNewRowEventHandler(OnTableNewRow);
                    ItemsView.ColumnChanging -= new DataColumnChangeEventHandler(OnColumnChanging);
                    ItemsView.RowDeleted -= new DataRowChangeEventHandler(OnRowDelete);
                }
                // Dropping the table references lets the data be collected even if this object is
                // still referenced somewhere.
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                WorkingDataTableForParent = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                
                ItemsView = null;
                ItemsDataTable = null;
                AccountDatatable = null;
                ItemDT = null;
                ListDataSet = null;

                // Helper objects are disposed in turn.
                MyDORVOTRO_Tools.Dispose();
                MyAccountBalances.Dispose();
                MyAccount.Dispose();
                MyCurrency.Dispose();
                MyItem.Dispose();
                MyFixedAssets.Dispose();


                BOTransaction.Dispose();
                MyDebitorCreditor.Dispose();
                MyOwner.Dispose();
                MyTools.Dispose();
                MyParameters.Dispose();
                MyOwner.Dispose();
                MyTools.Dispose();
            }
        }

        #endregion
      

 
        #region CurrencyProperty

        /// <summary>
        /// Only an actual change resets prices, keeping the current price type and giving the
        /// SupplierVATType reason; assigning the same value does nothing.
        /// </summary>
        public int OwnerVATType
        {
            get
            {
                return _OwnerVATType;
            }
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
        /// Read-only here; set as a side effect of choosing a buyer, or a receiver while no buyer
        /// is set.
        /// </summary>
        public int DebitorCreditorVATType
        {
            get
            {
                return _DebitorCreditorVATType;
            }
        }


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

        /// <summary>
        /// Besides storing the date, the setter renumbers the document by year and, if the date
        /// really changed, may refetch the currency rate and reset prices.
        /// </summary>
        public DateTime DocumentDate
        {
            get
            {
                return _DocumentDate;
            }
            set
            {
                // The old value is captured first because _DocumentDate is overwritten before the
                // change check below.
                DateTime old = _DocumentDate;
                // For an insert, moving from December of one year to January of the next draws a
                // new number for the new year, while a move within the same year keeps the current
                // number; if _DocumentDate still holds default(DateTime), whose year is 1, the
                // first assignment of a later date draws a number.
                if (UpdateAction == ActionTypeENUM.ActionType_Insert)
                {
                    if (_DocumentDate.Year != value.Year)
                    {
                        DocumentNumber = GetNewNumericDocumentNumber(value);
                    }
                }
                else
                {
                    // For edits, the comparison is against the year the record was loaded with:
                    // moving to another year draws a new number, and moving back into the original
                    // year restores the original number instead of drawing another one.
                    if (InitDocumentDate.Year == value.Year)
                    {
                        DocumentNumber = InitDocumentNumber;
                    }
                    else
                    {
                        DocumentNumber = GetNewNumericDocumentNumber(value);
                    }
                }
                _DocumentDate = value;
                // The rate is refetched only when the date actually changed and the rate is not
                // fixed by hand; GetCurrencyRate updates _Rate, which is why oldrate is kept
                // first.
                if (old != _DocumentDate)
                {
                    if (!_IsRateFixed)
                    {
                        double oldrate = _Rate;
                        GetCurrencyRate(_Currency);
                        // Items whose sale-price currency differs from the document's are repriced
                        // even when the document's own rate did not move.
                        if (oldrate != _Rate || ExistsItemInDiffCurrency())
                        {
                            ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.CurrencyRate);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Filters ItemsView with a DataTable expression on ItemSalePriceOA_CurrenciesID against
        /// the document currency ID; expects ItemsView to be assigned and returns true as soon as
        /// one row matches.
        /// </summary>
        private bool ExistsItemInDiffCurrency()
        {
            DataRow[] rows = ItemsView.Select("[ItemSalePriceOA_CurrenciesID] <> " + _OA_CurrenciesID);
            if (rows.Length > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Looks up the currency name for the ID, fetches its rate, then stores both. If the ID has
        /// no OA_Currencies row, the currency is left unchanged; an error is logged only for a
        /// nonzero ID, so assigning 0 with no row is silent.
        /// </summary>
        public int OA_CurrenciesID
        {
            get
            {
                return _OA_CurrenciesID;
            }
            set
            {
                int oldcurr = _OA_CurrenciesID;
                double oldrate = _Rate;
                DataTable dt = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Currency] FROM [OA_Currencies] WHERE [OA_CurrenciesID]=" + value.ToString(), dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans,ActiveDatabase.oTrans);
                // The rate is fetched before _OA_CurrenciesID is replaced, and oldcurr and oldrate
                // are compared afterwards to decide whether prices must be reset.
                if (dt.Rows.Count > 0)
                {
                    GetCurrencyRate(dt.Rows[0]["Currency"].ToString());
                    _OA_CurrenciesID = value;
                    _Currency = dt.Rows[0]["Currency"].ToString();
                    if (oldcurr != _OA_CurrenciesID || oldrate != _Rate || ExistsItemInDiffCurrency())
                    {
                        ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.Currency);
                    }
                    // Unit costs are recomputed on every successful lookup, even when neither the
                    // currency nor the rate changed.
                    ResetUnitCosts();
                }
                else if (value != 0)
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CurrenciesID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor");
                }
                dt = null;
            }
        }


        /// <summary>
        /// Mirror of OA_CurrenciesID, keyed by currency name instead of ID. An unknown blank or
        /// whitespace name is ignored silently; an unknown nonblank name logs an error and leaves
        /// the currency as it was.
        /// </summary>
        public string Currency
        {
            get
            {
                return _Currency;
            }
            set
            {
                string oldcurr = _Currency;
                double oldrate = _Rate;
                DataTable dt = new DataTable();
                // Doubling single quotes keeps a name that contains an apostrophe inside the
                // N'...' Unicode literal.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_CurrenciesID] FROM [OA_Currencies] WHERE [Currency]=N'" + value.Replace("'", "''") + "'", dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans,ActiveDatabase.oTrans);
                if (dt.Rows.Count > 0)
                {
                    _OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(dt.Rows[0]["OA_CurrenciesID"].ToString());
                    GetCurrencyRate(value);
                    _Currency = value;
                    if (oldcurr != _Currency || oldrate != _Rate || ExistsItemInDiffCurrency())
                    {
                        ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.Currency);
                    }
                    ResetUnitCosts();
                }
                else if (value.Trim() != "")
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Currency</T>=[" + value.ToString() + "]", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor");
                }
                dt = null;
            }
        }

        /// <summary>
        /// Sets the rate by hand without changing IsRateFixed; only a real change resets prices,
        /// with the CurrencyRate reason, and then recomputes unit costs.
        /// </summary>
        public double Rate
        {
            get
            {
                return _Rate;
            }
            set
            {
                if (_Rate != value)
                {
                    _Rate = value;
                    ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.CurrencyRate);
                    ResetUnitCosts();
                }
            }
        }

        /// <summary>
        /// Setting true just keeps the current rate. Setting false fetches the rate for the current
        /// currency again and resets prices if it differs, for example a hand rate of 2.5 replaced
        /// by a fetched 2.7.
        /// </summary>
        public bool IsRateFixed
        {
            get
            {
                return _IsRateFixed;
            }
            set
            {
                _IsRateFixed = value;
                if (!value)
                {
                    double oldrate = _Rate;
                    GetCurrencyRate(_Currency);
                    if (oldrate != _Rate)
                    {
                        ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.CurrencyRate);
                    }
                }
            }
        }

        #endregion
        #region ReceiverProperty
    
  

        /// <summary>
        /// All receiver fields are cleared first, so an ID that is not found leaves an empty
        /// receiver. On success the receiver's main address is used and _ReceiverAddressesID stays
        /// 0; if no buyer is set, the same partner also becomes the buyer and drives VAT type,
        /// group, price type and parent account.
        /// </summary>
        public int ReceiverID
        {
            get
            {
                return _ReceiverID;
            }
            set
            {
                _ReceiverID = 0;
                _ReceiverCode = "";
                _ReceiverName = "";
                ReceiverAddress = "";
                _ReceiverAddressesID = 0;
                if (fillDebCredAndParentAccInfo(value))
                {
                    _ReceiverID = value;
                    _ReceiverCode = MyDORVOTRO_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Code"].ToString());
                    _ReceiverName = MyDORVOTRO_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Name"].ToString());
                    ReceiverAddress = MyDORVOTRO_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Address"].ToString());
                    if (_BuyerID == 0)
                    {
                        _BuyerID = _ReceiverID;
                        _BuyerCode = _ReceiverCode;
                        _BuyerName = _ReceiverName;
                        // vatchanged is computed before _DebitorCreditorVATType is overwritten;
                        // reading it afterwards would always give false.
                        bool vatchanged = !(_DebitorCreditorVATType == MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["VATType"].ToString()));
                        _DebitorCreditorVATType = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["VATType"].ToString());
                        _BuyerOA_DebitorCreditorGroupID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_DebitorCreditorGroupID"].ToString());
                        // The partner's own sale price type is offered first; ResetPriceForBuyer
                        // falls back to the cost centre's type when it is 0 or closed.
                        ResetPriceForBuyer(MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_SalePriceTypesID"].ToString()), vatchanged);
                        // A partner with its own account overrides the parent account; otherwise
                        // the saved default is restored, so a previous partner's account does not
                        // remain.
                        if (MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString()) != 0)
                        {
                            _OA_ParentForBuyerAccountsID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString());
                            _ParentForBuyerAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Account"].ToString());
                        }
                        else
                        {
                            _OA_ParentForBuyerAccountsID = _OA_ParentForBuyerAccountsIDSaved;
                            _ParentForBuyerAccount = _ParentForBuyerAccountSaved;
                        }
                    }
                }
            }
        }

        public string ReceiverCode
        {
            get
            {
                return _ReceiverCode;
            }
            // Lookup is by code; an unknown code or a failed read clears the receiver as the else
            // branch shows.
            set
            {
                // Passing ID 0 makes fillDebCredAndParentAccInfo search by code; the receiver ID
                // is then taken from the row that was found.
                if (fillDebCredAndParentAccInfo(0, value))
                {
                    _ReceiverID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_DebitorCreditorID"].ToString());
                    _ReceiverCode = value;
                    _ReceiverName = WorkingDataTableForParent[0].Rows[0]["Name"].ToString();
                    ReceiverAddress = WorkingDataTableForParent[0].Rows[0]["Address"].ToString();
                    _ReceiverAddressesID = 0;
                    if (_BuyerID == 0)
                    {
                        _BuyerID = _ReceiverID;
                        _BuyerCode = _ReceiverCode;
                        _BuyerName = _ReceiverName;
                        bool vatchanged = !(_DebitorCreditorVATType == MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["VATType"].ToString()));
                        _DebitorCreditorVATType = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["VATType"].ToString());
                        _BuyerOA_DebitorCreditorGroupID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_DebitorCreditorGroupID"].ToString());
                        ResetPriceForBuyer(MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_SalePriceTypesID"].ToString()), vatchanged);
                        if (MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString()) != 0)
                        {
                            _OA_ParentForBuyerAccountsID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString());
                            _ParentForBuyerAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Account"].ToString());
                        }
                        else
                        {
                            _OA_ParentForBuyerAccountsID = _OA_ParentForBuyerAccountsIDSaved;
                            _ParentForBuyerAccount = _ParentForBuyerAccountSaved;
                        }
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
            }
        }

        public string ReceiverName
        {
            get
            {
                return _ReceiverName;
            }
        }
           

        /// <summary>
        /// Accepts an address ID only when that address belongs to the current receiver; an address
        /// of another partner leaves the address empty and the ID 0. An ID with no row falls back
        /// to the receiver's main address, still with ID 0.
        /// </summary>
        public int ReceiverAddressesID
        {
            get
            {
                return _ReceiverAddressesID;
            }
            set
            {
                ReceiverAddress = "";
                _ReceiverAddressesID = 0;
                DataTable dt = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_DebitorCreditorID],[Address] FROM [OA_DebitorCreditorAddresses] WHERE [OA_DebitorCreditorAddressesID]=" + value.ToString(), dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (dt.Rows.Count > 0)
                {
                    // Ownership check against _ReceiverID, which is why the receiver must be set
                    // before its address.
                    if (_ReceiverID == MyDORVOTRO_Tools.GetIntValue(dt.Rows[0]["OA_DebitorCreditorID"].ToString()))
                    {
                        ReceiverAddress = dt.Rows[0]["Address"].ToString();
                        _ReceiverAddressesID = value;
                    }
                }
                else
                {
                    // The fallback address is read from the partner record for _ReceiverID.
                    ReceiverAddress = MyDORVOTRO_Tools.GetValue("[Address]", "[OA_DebitorCreditor]", "[OA_DebitorCreditorID]=" + _ReceiverID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                } 
                dt = null;
            }
        }

        /// <summary>
        /// Loads the debtor/creditor into WorkingDataTableForParent[0], by ID when ParentID is
        /// nonzero, otherwise by code, and loads the system option "Parent account for buyer" into
        /// [1]. Returns false when the read fails or no debtor/creditor is found.
        /// </summary>
        private bool fillDebCredAndParentAccInfo(int ParentID=0, string ParentAcc="")
        {
            // The outputs are cleared first so a missing option or account does not leave values
            // from the previous partner.
            ParentAccountFromParametes = "";
            OA_ParentAccounIDtFromParametes = 0;
            // The RIGHT JOIN keeps the partner even when it has no linked account; Account is then
            // empty and OA_AccountsID reads as 0.
            MySaveDataToDatabaseForParent[0].SQL_SELECT_String = "SELECT [OA_DebitorCreditor].[OA_DebitorCreditorID],[OA_DebitorCreditor].[Code],[OA_DebitorCreditor].[Name],[OA_DebitorCreditor].[Address],[OA_DebitorCreditor].[VATType],[OA_DebitorCreditor].[OA_DebitorCreditorGroupID],[OA_DebitorCreditor].[OA_SalePriceTypesID],[OA_DebitorCreditor].[OA_AccountsID],[OA_Accounts].[Account],[OA_Accounts].[Account] FROM [OA_Accounts] RIGHT JOIN [OA_DebitorCreditor] ON [OA_Accounts].[OA_AccountsID]=[OA_DebitorCreditor].[OA_AccountsID] ";
            // A nonzero ID takes precedence, and the code argument is then ignored.
            if (ParentID != 0)
            {
                MySaveDataToDatabaseForParent[0].SQL_SELECT_String += "WHERE [OA_DebitorCreditor].[OA_DebitorCreditorID]=" + ParentID.ToString();
            }
            else
            {
                MySaveDataToDatabaseForParent[0].SQL_SELECT_String += "WHERE [OA_DebitorCreditor].[Code]=N'" + ParentAcc.Replace("'", "''") + "'";
            }
            MySaveDataToDatabaseForParent[1].SQL_SELECT_String = "SELECT [A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Supply operations' AND [A].[KeyName] ='Parent account for buyer'";
            // A failed read returns false before either table is inspected.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(0, MySaveDataToDatabaseForParent, WorkingDataTableForParent, ActiveDatabase.DBCeConnection,ActiveDatabase.oCeTrans,ActiveDatabase.DBConnection,ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                return false;
            }
            // The option's account text is resolved to an OA_Accounts ID; an account that does not
            // exist leaves the ID at 0 while the text stays filled.
            if (WorkingDataTableForParent[1].Rows.Count != 0)
            {
                ParentAccountFromParametes = MyDORVOTRO_Tools.GetStringValue(WorkingDataTableForParent[1].Rows[0][0].ToString());
                DataTable dt = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID],[Name] FROM [OA_Accounts] WHERE [Account]='" + ParentAccountFromParametes.Trim().Replace("'", "''") + "' ", dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (dt.Rows.Count != 0)
                {
                    OA_ParentAccounIDtFromParametes = MyDORVOTRO_Tools.GetIntValue(dt.Rows[0]["OA_AccountsID"].ToString());
                }
                dt = null;
            }
            // A read for an insert (0) adds a blank row, so a found partner is told by its ID.
            return WorkingDataTableForParent[0].Rows.Count != 0 && MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_DebitorCreditorID"].ToString()) != 0;
        }

        /// <summary>
        /// Clears buyer ID, code, name and group first, but not the VAT type or parent account, so
        /// an ID that is not found keeps those from the previous buyer. On success, VAT type,
        /// group, price type and parent account follow the new buyer.
        /// </summary>
        public int BuyerID
        {
            get
            {
                return _BuyerID;
            }
            set
            {
                _BuyerID = 0;
                _BuyerCode = "";
                _BuyerName = "";
                _BuyerOA_DebitorCreditorGroupID = 0;
                if (fillDebCredAndParentAccInfo(value))
                {
                    _BuyerID = value;
                    _BuyerCode = MyDORVOTRO_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Code"].ToString());
                    _BuyerName = MyDORVOTRO_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Name"].ToString());

                    bool vatchanged = !(_DebitorCreditorVATType == MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["VATType"].ToString()));
                    _DebitorCreditorVATType = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["VATType"].ToString());
                    _BuyerOA_DebitorCreditorGroupID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_DebitorCreditorGroupID"].ToString());
                    ResetPriceForBuyer(MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_SalePriceTypesID"].ToString()), vatchanged);
                    if (MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString()) != 0)
                    {
                        _OA_ParentForBuyerAccountsID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString());
                        _ParentForBuyerAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Account"].ToString());
                    }
                    else
                    {
                        _OA_ParentForBuyerAccountsID = _OA_ParentForBuyerAccountsIDSaved;
                        _ParentForBuyerAccount = _ParentForBuyerAccountSaved;
                    }
                    // An empty receiver is filled from the buyer with the partner's main address
                    // and no address ID.
                    if (_ReceiverID == 0)
                    {
                        _ReceiverID = _BuyerID;
                        _ReceiverCode = _BuyerCode;
                        _ReceiverName = _BuyerName;
                        ReceiverAddress = MyDORVOTRO_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Address"].ToString());
                        _ReceiverAddressesID = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Picks the price type for a new buyer and resets prices at most once. A nonzero, open
        /// partner type wins; otherwise the cost centre's type is used. A price-type switch returns
        /// at once, so the VAT-type reset runs only when the type stays the same. Example: partner
        /// type 3, current 5 gives ResetPrices(3, ChangingBuyerOrReceiver); partner type 0, cost
        /// centre 7, current 7 with vatchanged gives ResetPrices of the current type with
        /// ChangingBuyerOrReceiverVATType.
        /// </summary>
        private void ResetPriceForBuyer(int pOA_SalePriceTypesID, bool VATTypeCganged)
        {
            if (pOA_SalePriceTypesID != 0 && !IsSalePriceTypeClosed(pOA_SalePriceTypesID))
            {
                if (OA_SalePriceTypesID != pOA_SalePriceTypesID)
                {
                    ResetPrices(pOA_SalePriceTypesID, SalePriceChangingReasonENUM.ChangingBuyerOrReceiver);
                    return;
                }
            }
            else
            {
                // The cost centre's default sale price type is read for the document's
                // _OA_CostCentreID.
                int o = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("[OA_SalePriceTypesID]","OA_CostCentre","WHERE [OA_CostCentreID]=" + _OA_CostCentreID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                // In both branches the cost centre's type is adopted whenever it differs from the
                // current one, even when it is 0 or closed.
                if (o==0 || IsSalePriceTypeClosed(o))
                {
                    if (OA_SalePriceTypesID != o)
                    {
                        ResetPrices(o, SalePriceChangingReasonENUM.CostCentrePriceTypeSpecified);
                        return;
                    }
                }
                else
                {
                    if (OA_SalePriceTypesID != o)
                    {
                        ResetPrices(o, SalePriceChangingReasonENUM.CostCentrePriceTypeSpecified);
                        return;
                    }
                }
            }
            // Reached only when the price type is kept; a buyer with a different VAT type still
            // needs prices recomputed under the current type.
            if (VATTypeCganged)
            {
                ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.ChangingBuyerOrReceiverVATType);
            }
        }

 
       

        /// <summary>
        /// Code-based counterpart of BuyerID. Unlike BuyerID it clears the buyer fields only when
        /// the lookup fails, and when it fills an empty receiver it does not reset
        /// _ReceiverAddressesID.
        /// </summary>
        public string BuyerCode
        {
            get
            {
                return _BuyerCode;
            }
            set
            {
                if (fillDebCredAndParentAccInfo(0, value))
                {
                    _BuyerID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_DebitorCreditorID"].ToString());
                    _BuyerCode = value;
                    _BuyerName = WorkingDataTableForParent[0].Rows[0]["Name"].ToString();
                    bool vatchanged = !(_DebitorCreditorVATType == MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["VATType"].ToString()));
                    _DebitorCreditorVATType = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["VATType"].ToString());
                    _BuyerOA_DebitorCreditorGroupID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_DebitorCreditorGroupID"].ToString());
                    ResetPriceForBuyer(MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_SalePriceTypesID"].ToString()), vatchanged);
                    if (MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString()) != 0)
                    {
                        _OA_ParentForBuyerAccountsID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString());
                        _ParentForBuyerAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Account"].ToString());
                    }
                    else
                    {
                        _OA_ParentForBuyerAccountsID = _OA_ParentForBuyerAccountsIDSaved;
                        _ParentForBuyerAccount = _ParentForBuyerAccountSaved;
                    }
                    if (_ReceiverID == 0)
                    {
                        _ReceiverID = _BuyerID;
                        _ReceiverCode = _BuyerCode;
                        _ReceiverName = _BuyerName;
                        ReceiverAddress = MyDORVOTRO_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Address"].ToString());
                    }
 
                }
                else
                {
                    _BuyerID = 0;
                    _BuyerCode = "";
                    _BuyerName = "";
                    _BuyerOA_DebitorCreditorGroupID = 0;
                }              }
        }
        

        public string BuyerName
        {
            get
            {
                return _BuyerName;
            }
        }

        #endregion
        #region StatusProperty

        /// <summary>
        /// Looks up the status name by ID. If the ID is unknown, both ID and name are cleared, and
        /// an error is logged only for a nonzero ID.
        /// </summary>
        public int OA_StatusID
        {
            get
            {
                return _OA_StatusID;
            }
            set
            {
                DataTable dt = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_Status] WHERE [OA_StatusID]=" + value.ToString(), dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (dt.Rows.Count > 0)
                {
                    _OA_StatusID = value;
                    _Status = dt.Rows[0]["Name"].ToString();
                }
                else
                {
                    _OA_StatusID = 0;
                    _Status = "";
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " [OA_StatusID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor");
                    }
                }
                dt = null;
            }
        }

        /// <summary>
        /// Looks up the status ID by name; blank and unknown names clear both fields, and an error
        /// is logged only for a nonempty name.
        /// </summary>
        public string Status
        {
            get
            {
                return _Status;
            }
            set
            {
                DataTable dt = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_StatusID] FROM [OA_Status] WHERE [Name]=N'" + value.Replace("'", "''") + "'", dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans,ActiveDatabase.oTrans);
                if (dt.Rows.Count > 0)
                {
                    _OA_StatusID = MyDORVOTRO_Tools.GetIntValue(dt.Rows[0]["OA_StatusID"].ToString());
                    _Status = value;
                }
                else
                {
                    // Clearing goes through the OA_StatusID setter, which runs its own lookup for
                    // ID 0; _Status is blanked right after, whatever that lookup found.
                    OA_StatusID = 0;
                    _Status = "";
                    if (value != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Status</T>=[" + value + "]", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor");
                    }
                }
                dt = null;
            }
        }

        #endregion

        /// <summary>
        /// Resolves the supplier address from the owner's address list; an ID with no row falls
        /// back to OwnerAddress in the OA_Parameters row with ID 1, leaving _SupplierAddressesID at
        /// 0.
        /// </summary>
        public int SupplierAddressesID
        {
            get
            {
                return _SupplierAddressesID;
            }
            set
            {
                SupplierAddress = "";
                _SupplierAddressesID = 0;
                DataTable dt = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Address] FROM [OA_OwnerAddresses] WHERE [OA_OwnerAddressesID]=" + value.ToString(), dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (dt.Rows.Count > 0)
                {
                    SupplierAddress = dt.Rows[0]["Address"].ToString();
                    _SupplierAddressesID = value;
                }
                else
                {
                    SupplierAddress = MyDORVOTRO_Tools.GetValue("[OwnerAddress]", "[OA_Parameters]", "[OA_ParametersID]=1", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
                dt = null;
            }
        }

    }
}
