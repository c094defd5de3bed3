/*
 * Holds the header of an acceptance document: partners, addresses, status, agreement, dates,
 * number and rate, plus the item views and helper objects it works with. Property setters do not
 * just store values. They look the value up through MyORIS_Tools on ActiveDatabase's connections
 * and open transactions, keep it only when a row is found, and otherwise clear the field and log
 * an error through ActiveDatabase.ErrorAdd for a non-empty input. The seller and supplier setters
 * share fillDebCredAndParentAccInfo, which fills WorkingDataTableForParent. Whichever partner is
 * assigned first also fills the other while it is still empty. Dispose detaches the item-table
 * handlers and disposes every helper object.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using GalmeBex;

namespace OA_BusinessObject
{
    [ComVisible(true)]
    public partial class AcceptOperation : IDisposable
    {
        private const int VATRate = 18;

        #region Variables and Fields

        /// <summary>
        /// Backing delegate for the BeforeAcceptResetPrices event. The explicit add and remove
        /// accessors combine handlers into it, and it stays null while no handler is attached,
        /// which is why OnBeforeAcceptResetPrices tests it before invoking.
        /// </summary>
        BeforeAcceptResetPricesEventHandler BeforeAcceptResetPricesEvent;
        public GalmeBex.SalePriceChangingReasonENUM SalePriceChangingLastReason;

        /// <summary>
        /// Supplies the SQL Server Compact connection, the SQL Server connection, both open
        /// transactions, the command timeout and the error list. Every lookup in the setters passes
        /// all of them to MyORIS_Tools.
        /// </summary>
        private DataBase ActiveDatabase;

        /// <summary>
        /// Seller state written by all four partner setters. SellerID clears these fields before
        /// its lookup; SellerCode clears them only when its lookup fails.
        /// </summary>
        private int _SellerID;
        private bool _SellerIncomeTax;
        private double _SellerIncomeTaxRate;
        private bool _SellerAccumulatedPension;
        private string _SellerCode;
        private string _SellerName;

        /// <summary>
        /// Supplier state. It is also filled from the seller when a seller is set while _SupplierID
        /// is still 0.
        /// </summary>
        private int _SupplierID;
        private string _SupplierCode;
        private string _SupplierName;
        private int _OA_CostCentreID;
        private string _CostCentreName;
        
        private int _OA_StatusID;
        private string _Status;

        private int _OA_CurrenciesID;
        private int _OA_AgreementsID;
        private string _AgreementNumber;
        private string _Currency;
        /// <summary>
        /// Chooses the numbering rule in the DocumentDate setter: ActionType_Insert renumbers on a
        /// year change, while any other action compares the year with InitDocumentDate.
        /// </summary>
        public GalmeBex.ActionTypeENUM UpdateAction;
        private bool _DocumentalConfirm;
        private int _ID;
        private int _ExpenseSharingType;
        private DateTime _DocumentDate;
        /// <summary>
        /// Reference date and number for a non-insert action. When the edited date falls in
        /// InitDocumentDate's year, the DocumentDate setter restores InitDocumentNumber instead of
        /// fetching a new number.
        /// </summary>
        DateTime InitDocumentDate;
        int InitDocumentNumber;
        private DateTime _DueDate;
        /// <summary>
        /// Only the DueDate setter clears this flag, so it can stay true only while no due date has
        /// been assigned through that setter.
        /// </summary>
        public bool IsDueDateNULL;
        private int _ReceiverAddressesID;
        /// <summary>
        /// Result of the 'Parent account for seller' system option. fillDebCredAndParentAccInfo
        /// resets it to empty and its ID to 0 on every call, then fills both when the option and a
        /// matching account exist.
        /// </summary>
        private string ParentAccountFromParametes;
        private int OA_ParentAccounIDtFromParametes;
        DataTable SellerItemDT;
        public string SupplierAddress;
        private int _SupplierAddressesID;

        public string Receiver;
        public string ReceiverAddress;
        
        private double _Rate;
        /// <summary>
        /// When true, a changed DocumentDate does not call GetCurrencyRate, so _Rate keeps its
        /// value.
        /// </summary>
        public bool IsRateFixed;
        
		
		private double _Amount;
		private double _RedistributableInvoiceExpense;
        private double _VAT;
		private double _Excise;
		public int OA_TransactionTypesID;
		public string DocumentComment;
		
		
		private int _DocumentNumber;
		
		private string _TransactionDocumentNumber;
		
		
		/// <summary>
		/// Parent account used for the seller. A partner with its own OA_AccountsID supplies it; a
		/// partner with OA_AccountsID 0 falls back to the Saved pair below.
		/// </summary>
		private int _OA_ParentAccountForSellerID;
		private int _OA_ParentAccountForSellerIDSaved;
		private string _ParentAccountForSeller;
		private string _ParentAccountForSellerSaved;
		
		private int _OA_PayedVATAccountID;
        public bool ReflectInformationInEntries;
		private string _PayedVATAccount;
		private int _OA_IncomesAccountForFreeAcceptID;
		private string _IncomesAccountForFreeAccept;
		private int _OA_PayedExciseAccountID;
		private string _PayedExciseAccount;
		
		private int _OA_IncomeTaxAccountID;
		private string _IncomeTaxAccount;
		private int _OA_IncomeTaxExpenseAccountID;
		private string _IncomeTaxExpenseAccount;
		
		private int _OA_AccumulatedPensionAccountID;
		private string _AccumulatedPensionAccount;
		private int _OA_AccumulatedPensionExpenseAccountID;
		private string _AccumulatedPensionExpenseAccount;
		
		private int _OwnerVATType;
		private int _DebitorCreditorVATType;
		
		public int RS_Waybill_ID;
		public string RS_Waybill_Number;
		public int RS_VAT_ID;
		public string RS_VAT_Number;
		public int RS_TaxDocument_ID;
		public string RS_TaxDocument_Number;
		
        public System.Data.DataSet ListDataSet;
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        System.Data.DataTable[] WorkingDataTableForList;
        System.Data.SqlClient.SqlDataAdapter DBSqlDataAdapter;
        System.Data.SqlServerCe.SqlCeDataAdapter DBCeSqlCeDataAdapter;
        
        bool IsExternalDBTransaction;
        TotalsChange y;

        double DefaultIncomeTaxRate;
        bool ResetingFlag;
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Call the virtual Dispose method.
            // Pass true because this was an explicit disposal.
            Dispose(true);

            // Take this object off of the finalization queue
            // since we don't need it to run now that
            // we have already cleaned up.
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Work is done only when disposing is true. With false, nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Each view is null-checked, so Dispose works whether or not the item views were
                // assigned.
                if (ItemsView != null)
                {
                    // Removal uses new delegate instances for the same method and target. Delegate
                    // equality matches them to the attached handlers, so the tables stop calling
                    // back into this object.
                    ItemsView.TableNewRow -= new System.Data.DataTableNewRowEventHandler(OnTableNewRow);
                    ItemsView.ColumnChanging -= new System.Data.DataColumnChangeEventHandler(OnColumnChanging);
                    ItemsView.RowDeleted -= new System.Data.DataRowChangeEventHandler(OnRowDelete);
                }
                
                if (InvoiceExpensesItemsView != null)
                {
                    InvoiceExpensesItemsView.ColumnChanging -= new System.Data.DataColumnChangeEventHandler(OnInvoiceExpensesColumnChanging);
                }

                // Dropping the table references lets them be collected even while this object is
                // still referenced.
                WorkingDataTableForList = null;
                WorkingDataTableForParent = null;
                DataTable_ = null;
                DataTableForCheckProps = null;
                ItemsView = null;
                ItemsDataTable = null;
                InvoiceExpensesItemsDataTable = null;
                InvoiceExpensesItemsView = null;
                SellerItemDT = null;
                WorkingDataTable = null;
                ListDataSet = null;
                // Each helper is disposed without a null check, so all of them must exist before
                // Dispose(true) runs.
                MyORIS_Tools.Dispose();
                MyDebitorCreditor.Dispose();
                BOTransaction.Dispose();
                MyOwner.Dispose();
                MyAccount.Dispose();
                MyTools.Dispose();
                MyTransaction.Dispose();
                MyItem.Dispose();
                MyFixedAssets.Dispose();
                MyStockUnit.Dispose();
                MyCurrency.Dispose();
                MyPurchasePlanTools.Dispose();
            }
        }

        #endregion
                
        #region Events
        /// <summary>
        /// Subscribers are stored in BeforeAcceptResetPricesEvent, and OnBeforeAcceptResetPrices
        /// raises the event with this object as sender.
        /// </summary>
        public event BeforeAcceptResetPricesEventHandler BeforeAcceptResetPrices
        {
           add { BeforeAcceptResetPricesEvent += value; }
           remove { BeforeAcceptResetPricesEvent -= value; }
        }
           
        /// <summary>
        /// Virtual, so a derived class can act before raising the event or replace the raise
        /// entirely.
        /// </summary>
        protected virtual void OnBeforeAcceptResetPrices(BeforeAcceptResetPricesEventArgs e)
        {
            if (BeforeAcceptResetPricesEvent != null)
                BeforeAcceptResetPricesEvent(this, e);
        }
        #endregion

        #region Properties
        
        public DateTime DocumentDate
        {
            get { return _DocumentDate; }
            // DocumentNumber is recalculated before _DocumentDate is stored, so
            // GetNewNumericDocumentNumber receives the new date as its argument while
            // _DocumentDate still holds the old one. On insert, moving from year A to year B
            // fetches a number for year B, and staying within year A keeps the number. On edit, a
            // date in InitDocumentDate's year restores InitDocumentNumber. Any other year fetches
            // a number on every assignment, even one that does not change the year.
            set
            {
                DateTime oldValue = _DocumentDate;

                // Ha létrehozás, akkor ha év változott, akkor a számot újrapróbálja
                if (UpdateAction == ActionTypeENUM.ActionType_Insert)
                {
                    if (_DocumentDate.Year != value.Year)
                    {
                        DocumentNumber = GetNewNumericDocumentNumber(value);
                    }
                }
                // Ha módosít, akkor ha módosult, az eredeti számot használja
                else
                {
                    // Ha ugyanabban az évben, akkor az eredeti számot használja
                    if (InitDocumentDate.Year == value.Year)
                    {
                        DocumentNumber = InitDocumentNumber;
                    }
                    // Ha evet valtoztat, akkor ujraszamoz
                    else
                    {
                        DocumentNumber = GetNewNumericDocumentNumber(value);
                    }
                }
                _DocumentDate = value;

                // The rate is reloaded only when the date actually changes and the rate is not
                // fixed. It is fetched for the current _Currency.
                if ((oldValue != _DocumentDate) && (IsRateFixed == false))
                {
                    GetCurrencyRate(_Currency);
                }
            }
        }
        
        public DateTime DueDate
        {
            get { return _DueDate; }
            // Assigning any value, including default(DateTime), marks the due date as present.
            set
            {
                _DueDate = value;
                IsDueDateNULL = false;
            }
        }
        
        public int ReceiverAddressesID
        {
            get { return _ReceiverAddressesID; }
            // The address and its ID are cleared first. An ID found in OA_OwnerAddresses sets
            // both; an unknown ID, 0 included, keeps the ID at 0 and fills the address from
            // OwnerAddress in OA_Parameters row 1, without logging an error.
            set
            {
                ReceiverAddress = "";
                _ReceiverAddressesID = 0;

                // This local table hides the WorkingDataTable field, so the field is not changed
                // here.
                System.Data.DataTable WorkingDataTable = new System.Data.DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Address] FROM [OA_OwnerAddresses] WHERE [OA_OwnerAddressesID]=" + value.ToString(), WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (WorkingDataTable.Rows.Count > 0)
                {
                    ReceiverAddress = WorkingDataTable.Rows[0]["Address"].ToString();
                    _ReceiverAddressesID = value;
                }
                else
                {
                    //set/by default owner address
                    ReceiverAddress = MyORIS_Tools.GetValue("[OwnerAddress]", "[OA_Parameters]", "[OA_ParametersID]=1", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
                WorkingDataTable = null;
            }
        }

        /// <summary>
        /// Loads one partner into WorkingDataTableForParent[0], selected by ParentID when it is
        /// non-zero, otherwise by code, plus the configured seller parent account into [1]. It
        /// returns false when the read fails or no partner row is found; callers then read Rows[0] of table 0 directly,
        /// so they depend on a true result meaning a partner row was found.
        /// </summary>
        private bool fillDebCredAndParentAccInfo(int ParentID = 0, string ParentAcc = "")
        {
            // Cleared up front so an early false return never leaves the parameter account of an
            // earlier partner.
            ParentAccountFromParametes = "";
            OA_ParentAccounIDtFromParametes = 0;
            MySaveDataToDatabaseForParent[0].SQL_SELECT_String = "SELECT [OA_DebitorCreditor].[OA_DebitorCreditorID],[OA_DebitorCreditor].[Code],[OA_DebitorCreditor].[Name],[OA_DebitorCreditor].[Address],[OA_DebitorCreditor].[VATType],[OA_DebitorCreditor].[IncomeTax],[OA_DebitorCreditor].[AccumulatedPension],[OA_DebitorCreditor].[IncomeTaxRate],[OA_DebitorCreditor].[OA_AccountsID],[OA_DebitorCreditor].[IsPerson],[OA_Accounts].[Account] FROM [OA_Accounts] RIGHT JOIN [OA_DebitorCreditor] ON [OA_Accounts].[OA_AccountsID]=[OA_DebitorCreditor].[OA_AccountsID] ";
            // A non-zero ParentID takes priority. With ParentID 0 the partner is matched by code,
            // with quotes doubled inside the N'' literal; for example, A'B becomes N'A''B'.
            if (ParentID != 0)
            {
                MySaveDataToDatabaseForParent[0].SQL_SELECT_String += "WHERE [OA_DebitorCreditor].[OA_DebitorCreditorID]=" + ParentID.ToString();
            }
            else
            {
                MySaveDataToDatabaseForParent[0].SQL_SELECT_String += "WHERE [OA_DebitorCreditor].[Code]=N'" + ParentAcc.Replace("'", "''") + "'";
            }
            
            // Second query reads the value of the 'Parent account for seller' key whose parent row
            // is the 'Accept operations' section.
            MySaveDataToDatabaseForParent[1].SQL_SELECT_String = "SELECT [A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Accept operations' AND [A].[KeyName] ='Parent account for seller'";
            // Both queries run in one call with first argument 0. If the read fails, false is
            // returned before any option value is touched.
            if (!MyORIS_Tools.ReadDataFromDatabase(0, MySaveDataToDatabaseForParent, WorkingDataTableForParent, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                return false;
            }
            // No option row leaves the account empty with ID 0. An option whose code matches no
            // OA_Accounts row keeps the code but leaves the ID at 0.
            if (WorkingDataTableForParent[1].Rows.Count != 0)
            {
                ParentAccountFromParametes = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[1].Rows[0][0].ToString());
                System.Data.DataTable WorkingDataTable = new System.Data.DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID],[Name] FROM [OA_Accounts] WHERE [Account]='" + ParentAccountFromParametes.Trim().Replace("'", "''") + "' ", WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (WorkingDataTable.Rows.Count != 0)
                {
                    OA_ParentAccounIDtFromParametes = MyORIS_Tools.GetIntValue(WorkingDataTable.Rows[0]["OA_AccountsID"].ToString());
                }
                WorkingDataTable = null;
            }
            // A read for an insert (0) adds a blank row, so a found partner is told by its ID.
            return WorkingDataTableForParent[0].Rows.Count != 0 && MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_DebitorCreditorID"].ToString()) != 0;
        }
        public int SellerID
        {
            get { return _SellerID; }
            // Zero acts as a clear: fillDebCredAndParentAccInfo(0) matches by empty code, and a
            // failure with value 0 logs nothing. A non-zero ID that is not found leaves the seller
            // empty and logs the ID. The VAT type and parent account are not cleared here.
            set
            {
                _SellerID = 0;
                _SellerIncomeTax = false;
                _SellerIncomeTaxRate = 0;
                _SellerAccumulatedPension = false;
                _SellerCode = "";
                _SellerName = "";
                if (fillDebCredAndParentAccInfo(value))
                {
                    _SellerID = value;
                    _SellerCode = WorkingDataTableForParent[0].Rows[0]["Code"].ToString();
                    _SellerName = WorkingDataTableForParent[0].Rows[0]["Name"].ToString();
                    _DebitorCreditorVATType = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["VATType"].ToString());
                    // Tax and pension settings come from the row only for a person. For other
                    // partners they stay at the values cleared above.
                    if (MyORIS_Tools.GetBooleanValue(WorkingDataTableForParent[0].Rows[0]["IsPerson"].ToString()))
                    {
                        _SellerIncomeTax = MyORIS_Tools.GetBooleanValue(WorkingDataTableForParent[0].Rows[0]["IncomeTax"].ToString());
                        _SellerIncomeTaxRate = MyORIS_Tools.GetDoubleValue(WorkingDataTableForParent[0].Rows[0]["IncomeTaxRate"].ToString(), 8);
                        _SellerAccumulatedPension = MyORIS_Tools.GetBooleanValue(WorkingDataTableForParent[0].Rows[0]["AccumulatedPension"].ToString());
                    }
                    // The partner's own account wins. OA_AccountsID 0 restores the saved seller
                    // parent account and its code.
                    if (MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString()) != 0)
                    {
                        _OA_ParentAccountForSellerID = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString());
                        _ParentAccountForSeller = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Account"].ToString());
                    }
                    else
                    {
                        _OA_ParentAccountForSellerID = _OA_ParentAccountForSellerIDSaved;
                        _ParentAccountForSeller = _ParentAccountForSellerSaved;
                    }
                    // ha ez a beszállító volt megadva először (a beszállítót nem akarja felülírni)
                    if (_SupplierID == 0)
                    {
                        _SupplierID = value;
                        _SupplierCode = _SellerCode;
                        _SupplierName = _SellerName;
                        SupplierAddress = WorkingDataTableForParent[0].Rows[0]["Address"].ToString();
                        _SupplierAddressesID = 0;
                    }
                }
                else
                {
                    if (value != 0)
                    	ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[SellerID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                }
              
            }
        }

        public string SellerCode
        {
            get { return _SellerCode; }
            // Unlike SellerID, nothing is cleared before the lookup. On success the tax fields are
            // overwritten only for a person, so for a non-person they keep whatever the previous
            // seller left.
            set 
            {
                if (fillDebCredAndParentAccInfo(0, value))
                {
                    // The ID comes from the found row, but _SellerCode stores the text passed in
                    // rather than the Code column.
                    _SellerID = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_DebitorCreditorID"].ToString());
                    _SellerCode = value;
                    _SellerName = WorkingDataTableForParent[0].Rows[0]["Name"].ToString();
                    _DebitorCreditorVATType = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["VATType"].ToString());
                    if (MyORIS_Tools.GetBooleanValue(WorkingDataTableForParent[0].Rows[0]["IsPerson"].ToString()))
                    {
                        _SellerIncomeTax = MyORIS_Tools.GetBooleanValue(WorkingDataTableForParent[0].Rows[0]["IncomeTax"].ToString());
                        _SellerIncomeTaxRate = MyORIS_Tools.GetDoubleValue(WorkingDataTableForParent[0].Rows[0]["IncomeTaxRate"].ToString(), 8);
                        _SellerAccumulatedPension = MyORIS_Tools.GetBooleanValue(WorkingDataTableForParent[0].Rows[0]["AccumulatedPension"].ToString());
                    }
                    if (MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString()) != 0)
                    {
                        _OA_ParentAccountForSellerID = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString());
                        _ParentAccountForSeller = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Account"].ToString());
                    }
                    else
                    {
                        _OA_ParentAccountForSellerID = _OA_ParentAccountForSellerIDSaved;
                        _ParentAccountForSeller = _ParentAccountForSellerSaved;
                    }

                    // ha ez a beszállító volt megadva először (a beszállítót nem akarja felülírni)
                    if (_SupplierID == 0)
                    {
                        _SupplierID = _SellerID;
                        _SupplierCode = value;
                        _SupplierName = _SellerName;
                        SupplierAddress = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Address"].ToString());
                        _SupplierAddressesID = 0;
                    }
                }
                else
                {
                    _SellerID = 0;
                    _SellerCode = "";
                    _SellerName = "";
                    _SellerIncomeTax = false;
                    _SellerIncomeTaxRate = 0;
                    _SellerAccumulatedPension = false;
                    // Blank or whitespace input clears the seller silently. Any other unmatched
                    // code is logged with the code. The parent account and VAT type are not
                    // cleared here.
                    if (value.Trim() != "")
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Seller code</T>=[" + value + "]", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                }
            }
        }

        public string SellerName
        {
            get { return _SellerName; }
        }

        public bool SellerIncomeTax
        {
            get { return _SellerIncomeTax; }
        }

        public double SellerIncomeTaxRate
        {
            get { return _SellerIncomeTaxRate; }
        }

        public bool SellerAccumulatedPension
        {
            get { return _SellerAccumulatedPension; }
        }

        public int SupplierID
        {
            get { return _SupplierID; }
            // The supplier ID, code, name and address ID are cleared first, but SupplierAddress is
            // replaced only on success. Zero clears without logging, just as in SellerID.
            set
            {
                _SupplierID = 0;
                _SupplierCode = "";
                _SupplierName = "";
                _SupplierAddressesID = 0;
                if (fillDebCredAndParentAccInfo(value))
                {
                    _SupplierID = value;
                    _SupplierCode = WorkingDataTableForParent[0].Rows[0]["Code"].ToString();
                    _SupplierName = WorkingDataTableForParent[0].Rows[0]["Name"].ToString();
                    SupplierAddress = WorkingDataTableForParent[0].Rows[0]["Address"].ToString();
                    // ha ez a számla második partnere
                    if (_SellerID == 0)
                    {
                        _SellerID = _SupplierID;
                        _SellerCode = _SupplierCode;
                        _SellerName = _SupplierName;
                        _DebitorCreditorVATType = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["VATType"].ToString());
                        if (MyORIS_Tools.GetBooleanValue(WorkingDataTableForParent[0].Rows[0]["IsPerson"].ToString()))
                        {
                            _SellerIncomeTax = MyORIS_Tools.GetBooleanValue(WorkingDataTableForParent[0].Rows[0]["IncomeTax"].ToString());
                            _SellerIncomeTaxRate = MyORIS_Tools.GetDoubleValue(WorkingDataTableForParent[0].Rows[0]["IncomeTaxRate"].ToString(), 8);
                            _SellerAccumulatedPension = MyORIS_Tools.GetBooleanValue(WorkingDataTableForParent[0].Rows[0]["AccumulatedPension"].ToString());
                        }
                        if (MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString()) != 0)
                        {
                            _OA_ParentAccountForSellerID = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString());
                            _ParentAccountForSeller = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Account"].ToString());
                        }
                        else
                        {
                            _OA_ParentAccountForSellerID = _OA_ParentAccountForSellerIDSaved;
                            _ParentAccountForSeller = _ParentAccountForSellerSaved;
                        }
                    }
                }
                else
                {
                    if (value != 0)
                    	ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[SupplierID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                }
            }
        }

        public string SupplierCode
        {
            get { return _SupplierCode; }
            // As with SellerCode, the supplier fields are cleared only when the lookup fails, and
            // the stored code is the input text.
            set
            {
                if (fillDebCredAndParentAccInfo(0, value))
                {
                    _SupplierID = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_DebitorCreditorID"].ToString());
                    _SupplierCode = value;
                    _SupplierName = WorkingDataTableForParent[0].Rows[0]["Name"].ToString();
                    SupplierAddress = WorkingDataTableForParent[0].Rows[0]["Address"].ToString();
                    _SupplierAddressesID = 0;
                    // ha ez a számla második (vagy az első!) partnere
                    if (_SellerID == 0)
                    {
                        _SellerID = _SupplierID;
                        _SellerCode = _SupplierCode;
                        _SellerName = _SupplierName;
                        _DebitorCreditorVATType = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["VATType"].ToString());
                        if (MyORIS_Tools.GetBooleanValue(WorkingDataTableForParent[0].Rows[0]["IsPerson"].ToString()))
                        {
                            _SellerIncomeTax = MyORIS_Tools.GetBooleanValue(WorkingDataTableForParent[0].Rows[0]["IncomeTax"].ToString());
                            _SellerIncomeTaxRate = MyORIS_Tools.GetDoubleValue(WorkingDataTableForParent[0].Rows[0]["IncomeTaxRate"].ToString(), 8);
                            _SellerAccumulatedPension = MyORIS_Tools.GetBooleanValue(WorkingDataTableForParent[0].Rows[0]["AccumulatedPension"].ToString());
                        }
                        if (MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString()) != 0)
                        {
                            _OA_ParentAccountForSellerID = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString());
                            _ParentAccountForSeller = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Account"].ToString());
                        }
                        else
                        {
                            _OA_ParentAccountForSellerID = _OA_ParentAccountForSellerIDSaved;
                            _ParentAccountForSeller = _ParentAccountForSellerSaved;
                        }
                    }
                }
                else
                {
                    _SupplierID = 0;
                    _SupplierCode = "";
                    _SupplierName = "";
                    _SupplierAddressesID = 0;
                    // Whitespace-only input clears silently; any other unknown code is logged.
                    if (value.Trim() != "")
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Supplier code</T>=[" + value + "]", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                }
            }
        }

        public string SupplierName
        {
            get { return _SupplierName; }
        }

        public int SupplierAddressID
        {
            get { return _SupplierAddressesID; }
            // An address is accepted only if its row belongs to the current _SupplierID, so
            // SupplierID must be set first. An address of another partner leaves SupplierAddress
            // empty and the ID at 0. An ID with no row, 0 included, falls back to the Address
            // column of the supplier's OA_DebitorCreditor row.
            set
            {
                SupplierAddress = "";
                _SupplierAddressesID = 0;

                System.Data.DataTable WorkingDataTable = new System.Data.DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_DebitorCreditorID],[Address] FROM [OA_DebitorCreditorAddresses] WHERE [OA_DebitorCreditorAddressesID]=" + value.ToString(), WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (WorkingDataTable.Rows.Count > 0)
                {
                    if (_SupplierID == MyORIS_Tools.GetIntValue(WorkingDataTable.Rows[0]["OA_DebitorCreditorID"].ToString()))
                    {
                        SupplierAddress = WorkingDataTable.Rows[0]["Address"].ToString();
                        _SupplierAddressesID = value;
                    }
                }
                else
                {
                    SupplierAddress = MyORIS_Tools.GetValue("[Address]", "[OA_DebitorCreditor]", "[OA_DebitorCreditorID]=" + _SupplierID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
                WorkingDataTable = null;
            }
        }


        public int OA_StatusID
        {
            get { return _OA_StatusID; }
            // Only an ID present in OA_Status is kept, together with its name. Otherwise both are
            // cleared, and the error is logged only for a non-zero ID.
            set
            {
                System.Data.DataTable WorkingDataTable = new System.Data.DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_Status] WHERE [OA_StatusID]=" + value.ToString(), WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (WorkingDataTable.Rows.Count > 0)
                {
                    _OA_StatusID = value;
                    _Status = WorkingDataTable.Rows[0]["Name"].ToString();
                }
                else
                {
                    _OA_StatusID = 0;
                    _Status = "";
					if (value != 0)
						ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " [OA_StatusID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                }
                WorkingDataTable = null;
            }
        }


        public string Status
        {
            get { return _Status; }
            // Matched by name. On failure the OA_StatusID property is called with 0, which looks
            // up ID 0 and, when no such row exists, clears both fields without logging. _Status is
            // then emptied in any case. Whitespace-only input counts as non-empty and is logged.
            set
            {
                System.Data.DataTable WorkingDataTable = new System.Data.DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_StatusID] FROM [OA_Status] WHERE [Name]=N'" + value.Replace("'", "''")+"'", WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (WorkingDataTable.Rows.Count > 0)
                {
                    _OA_StatusID = MyORIS_Tools.GetIntValue(WorkingDataTable.Rows[0]["OA_StatusID"].ToString());
                    _Status = value;
                }
                else
                {
                    OA_StatusID = 0;
                    _Status = "";
                    if (value != "")
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Status</T>=[" + value + "]", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                }
                WorkingDataTable = null;
            }
        }


        public int OA_AgreementsID
        {
            get { return _OA_AgreementsID; }
            // Negative values are handled like 0: only the agreement fields are cleared, and the
            // return comes before any lookup.
            set
            {
                // Ha OA_AgreementsID==0 akkor NEM  módosítja OA_SuppliersID és _SellerID akkor sem
                if (value <= 0)
                {
                    _OA_AgreementsID = 0;
                    _AgreementNumber = "";
                    return;
                }

                // iratminta megvizsgálása
                System.Data.DataTable WorkingDataTable = new System.Data.DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Number],[OA_DebitorCreditorID] FROM [OA_Agreements] WHERE [OA_AgreementsID]=" + value.ToString(), WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // When the agreement names a partner, SellerID runs its own lookup and SupplierID
                // copies the resulting SellerID. If the seller lookup failed, SellerID reads back
                // 0, and the supplier is then cleared as well. An agreement without a partner sets
                // only the ID and number.
                if (WorkingDataTable.Rows.Count > 0)
                {
                    _OA_AgreementsID = value;
                    _AgreementNumber = WorkingDataTable.Rows[0]["Number"].ToString();
                    if (MyORIS_Tools.GetIntValue(WorkingDataTable.Rows[0]["OA_DebitorCreditorID"].ToString()) != 0)
                    {
                        SellerID = MyORIS_Tools.GetIntValue(WorkingDataTable.Rows[0]["OA_DebitorCreditorID"].ToString());
                        SupplierID = SellerID;
                        // Items are filled into ItemsView by agreement ID with an empty number,
                        // passing the current cost centre and the seller resolved just above.
                        MyPurchasePlanTools.FillItemsByAgreement(ActiveDatabase, ItemsView, value, "", ID, false, _OA_CostCentreID, _CostCentreName, _SellerID);
                    }
                }
                else
                {
                    _OA_AgreementsID = 0;
                    _AgreementNumber = "";
					if (value != 0)
						ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_AgreementsID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                }
                WorkingDataTable = null;
            }
        }


        public string AgreementNumber
        {
            get { return _AgreementNumber; }
            // Blank input clears only the agreement, without logging. A found number sets the ID
            // and number and applies its partner as the ID setter does.
            set
            {
                // Ha OA_AgreementsID==0 akkor NEM  módosítja OA_SuppliersID és _SellerID akkor sem
                if (value.Trim() == "")
                {
                    _OA_AgreementsID = 0;
                    _AgreementNumber = "";
                    return;
                }

                // irat minta
                System.Data.DataTable WorkingDataTable = new System.Data.DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Number],[OA_AgreementsID],[OA_DebitorCreditorID] FROM [OA_Agreements] WHERE [Number]=N'" + value.Replace("'", "''") + "'", WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (WorkingDataTable.Rows.Count > 0)
                {
                    _OA_AgreementsID = MyORIS_Tools.GetIntValue(WorkingDataTable.Rows[0]["OA_AgreementsID"].ToString());
                    _AgreementNumber = value;
                    if (MyORIS_Tools.GetIntValue(WorkingDataTable.Rows[0]["OA_DebitorCreditorID"].ToString()) != 0)
                    {
                        SellerID = MyORIS_Tools.GetIntValue(WorkingDataTable.Rows[0]["OA_DebitorCreditorID"].ToString());
                        SupplierID = SellerID;
                        // Here the agreement is passed by number with ID 0. This object's
                        // FillItemsByAgreement(0, value) below runs whether or not the agreement
                        // names a partner.
                        MyPurchasePlanTools.FillItemsByAgreement(ActiveDatabase, ItemsView, 0, value, ID, false, _OA_CostCentreID, _CostCentreName, _SellerID);
                    }
                    FillItemsByAgreement(0, value);
                }
                else
                {
                    _OA_AgreementsID = 0;
                    _AgreementNumber = "";
                    // Blank input has already returned, so every unmatched number reaches this
                    // log. The message shows the number under the [OA_AgreementsID] label.
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_AgreementsID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                }

                WorkingDataTable = null;
            }
        }
		

        #endregion

    }
}
