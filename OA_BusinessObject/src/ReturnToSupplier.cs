/*
 * Holds the header of a return-to-supplier document and keeps its paired fields in step: seller,
 * supplier, addresses, status, cost centre, currency and rate, numbering, and the supplier's
 * parent account. Most setters take either a key or a display value and look up its partner
 * through MyORIS_Tools, passing both ActiveDatabase connection kinds with their open transactions.
 * On a miss they clear the pair and, for non-empty input, log through ActiveDatabase.ErrorAdd. The
 * four partner setters share fillDebCredAndParentAccInfo and read WorkingDataTableForParent
 * straight after it, so that call must come first. Amount, VAT and Excise are recomputed on every
 * read, and Dispose detaches the ItemsView handlers before disposing the helper objects.
 */
using GalmeBex;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace OA_BusinessObject
{
    /// <summary>
    /// The main BO property
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public partial class ReturnToSupplier : IDisposable
    {
        private const int VATRate = 18;
        /// <summary>
        /// Gives every lookup its compact and server connections, their open transactions and the
        /// command timeout, and collects errors through ErrorAdd. Each setter that queries
        /// dereferences it, so it has to be assigned before any of those setters runs.
        /// </summary>
        DataBase ActiveDatabase;
        /// <summary>
        /// SellerID
        /// </summary>
        private int _SellerID;
        /// <summary>
        /// Seller
        /// </summary>
        private string _SellerCode;
        /// <summary>
        /// SellerName
        /// </summary>
        private string _SellerName;
        /// <summary>
        /// SupplierID
        /// </summary>
        private int _SupplierID;
        /// <summary>
        /// Supplier
        /// </summary>
        private string _SupplierCode;
        /// <summary>
        /// SupplierName
        /// </summary>
        private string _SupplierName;
        /// <summary>
        /// OA_CostCentreID
        /// </summary>
        private int _OA_CostCentreID;
        /// <summary>
        /// CostCentre
        /// </summary>
        private string _CostCentreName;
        /// <summary>
        /// OA_StatusID
        /// </summary>
        private int _OA_StatusID;
        /// <summary>
        /// Status
        /// </summary>
        private string _Status;
        /// <summary>
        /// OA_CurrenciesID
        /// </summary>
        private int _OA_CurrenciesID;
        /// <summary>
        /// Currency
        /// </summary>
        private string _Currency;
        /// <summary>
        /// UpdateAction
        /// </summary>
        public ActionTypeENUM UpdateAction;
        /// <summary>
        /// DocumentalConfirm
        /// </summary>
        private bool _DocumentalConfirm;
        /// <summary>
        /// ID
        /// </summary>
        private int _ID;
        /// <summary>
        /// DocumentDate
        /// </summary>
        private DateTime _DocumentDate;
        /// <summary>
        /// InitDocumentDate
        /// </summary>
        private DateTime InitDocumentDate;
        /// <summary>
        /// InitDocumentNumber
        /// </summary>
        private int InitDocumentNumber;
        /// <summary>
        /// ReflectInformationInEntries
        /// </summary>
        public bool ReflectInformationInEntries;
        /// <summary>
        /// DueDate
        /// </summary>
        private DateTime _DueDate;
        /// <summary>
        /// IsDueDateNULL
        /// </summary>
        public bool IsDueDateNULL;
        /// <summary>
        /// ReceiverAddressesID
        /// </summary>
        private int _ReceiverAddressesID;
        /// <summary>
        /// ParentAccountFromParametes
        /// </summary>
        private string ParentAccountFromParametes;
        /// <summary>
        /// OA_ParentAccounIDtFromParametes
        /// </summary>
        private int OA_ParentAccounIDtFromParametes;
        /// <summary>
        /// SupplierAddress
        /// </summary>
        public string SupplierAddress;
        /// <summary>
        /// SupplierAddressesID
        /// </summary>
        private int _SupplierAddressesID;
        /// <summary>
        /// Receiver
        /// </summary>
        public string Receiver;
        /// <summary>
        /// ReceiverAddress
        /// </summary>
        public string ReceiverAddress;
        /// <summary>
        /// Rate
        /// </summary>
        public double Rate;
        /// <summary>
        /// IsRateFixed
        /// </summary>
        public bool IsRateFixed;
        /// <summary>
        /// Amount
        /// </summary>
        private double _Amount;
        /// <summary>
        /// VAT
        /// </summary>
        private double _VAT;
        /// <summary>
        /// Excise
        /// </summary>
        private double _Excise;
        /// <summary>
        /// OA_TransactionTypesID
        /// </summary>
        public int OA_TransactionTypesID;
        /// <summary>
        /// DocumentComment
        /// </summary>
        public string DocumentComment;
        /// <summary>
        /// DocumentNumber
        /// </summary>
        private int _DocumentNumber;
        /// <summary>
        /// TransactionDocumentNumber
        /// </summary>
        private string _TransactionDocumentNumber;
        /// <summary>
        /// OA_ParentAccountOfSupplierID
        /// </summary>
        private int _OA_ParentAccountOfSupplierID;
        /// <summary>
        /// OA_ParentAccountOfSupplierIDSaved
        /// </summary>
        private int _OA_ParentAccountOfSupplierIDSaved;
        /// <summary>
        /// ParentAccountOfSupplier
        /// </summary>
        private string _ParentAccountOfSupplier;
        /// <summary>
        /// ParentAccountOfSupplierSaved
        /// </summary>
        private string _ParentAccountOfSupplierSaved;
        /// <summary>
        /// OA_PurchasedItemReturnAccountID
        /// </summary>
        private int _OA_PurchasedItemReturnAccountID;
        /// <summary>
        /// PurchasedItemReturnAccount
        /// </summary>
        private string _PurchasedItemReturnAccount;
        /// <summary>
        /// OA_ExpenseForWriteOffAccountsID
        /// </summary>
        private int _OA_ExpenseForWriteOffAccountsID;
        /// <summary>
        /// ExpenseForWriteOffAccount 
        /// </summary>
        private string _ExpenseForWriteOffAccount;
        /// <summary>
        /// OA_ExpenseAccountForFixedAssetWriteOffID
        /// </summary>
        private int _OA_ExpenseAccountForFixedAssetWriteOffID;
        /// <summary>
        /// ExpenseAccountForFixedAssetWriteOff
        /// </summary>
        private string _ExpenseAccountForFixedAssetWriteOff;
        /// <summary>
        /// OA_PayedVATAccountID
        /// </summary>
        private int _OA_PayedVATAccountID;
        /// <summary>
        /// PayedVATAccount
        /// </summary>
        private string _PayedVATAccount;
        /// <summary>
        /// OA_PayedExciseAccountsID
        /// </summary>
        private int _OA_PayedExciseAccountsID;
        /// <summary>
        /// PayedExciseAccount
        /// </summary>
        private string _PayedExciseAccount;
        /// <summary>
        /// _OwnerVATType
        /// </summary>
        private int _OwnerVATType;
        /// <summary>
        /// _DebitorCreditorVATType
        /// </summary>
        private int _DebitorCreditorVATType;
        /// <summary>
        /// RS_Waybill_ID
        /// </summary>
        public int RS_Waybill_ID;
        /// <summary>
        /// RS_Waybill_Number
        /// </summary>
        public string RS_Waybill_Number;
        /// <summary>
        /// RS_VAT_ID
        /// </summary>
        public int RS_VAT_ID;
        /// <summary>
        /// RS_VAT_Number
        /// </summary>
        public string RS_VAT_Number;
        /// <summary>
        /// RS_TaxDocument_ID
        /// </summary>
        public int RS_TaxDocument_ID;
        /// <summary>
        /// RS_TaxDocument_Number
        /// </summary>
        public string RS_TaxDocument_Number;
        /// <summary>
        /// Catalog for list
        /// </summary>
        public DataSet ListDataSet;
        /// <summary>
        /// SaveDataToDatabaseStructure for list
        /// </summary>
        ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// Documents for list
        /// </summary>
        DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Data adapters for the server database and for the compact database, matching the two
        /// connection kinds that ActiveDatabase carries.
        /// </summary>
        SqlDataAdapter DBSqlDataAdapter;
        SqlCeDataAdapter DBCeSqlCeDataAdapter;
        bool IsExternalDBTransaction;
        TotalsChange ae;
        bool ResetingFlag;
        /// <summary>
        /// One helper instance serves every query and value conversion in the class. Dispose(bool)
        /// disposes it together with the other helper objects.
        /// </summary>
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();

       
        /// <summary>
        /// Runs the managed cleanup in Dispose(true). GC.SuppressFinalize then tells the runtime
        /// that no finalizer pass is needed for this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Cleans up only when disposing is true; with false it does nothing. Handlers are detached
        /// first so the view holds no delegates back into this object. Table references are dropped
        /// next, and the helper objects are disposed last.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // ItemsView may not exist yet, so the -= calls run only when it does. Each call
                // removes the same method that was attached, and removing a handler that was never
                // attached has no effect.
                if (ItemsView != null)
                {
                    ItemsView.TableNewRow -= OnTableNewRow;
                    ItemsView.ColumnChanging -= OnColumnChanging;
                    ItemsView.RowDeleted -= OnRowDelete;
                }
                // Setting these references to null only releases them for collection. The tables
                // themselves are not disposed here.
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                WorkingDataTableForParent = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                ItemsView = null;
                ItemsDataTable = null;
                SellerItemDT = null;
                AccountDatatable = null;
                ListDataSet = null;
                // Each helper object is disposed in a fixed sequence. After this point they must
                // not be used again for lookups or calculations.
                MyORIS_Tools.Dispose();
                MyDebitorCreditor.Dispose();
                BOTransaction.Dispose();
                MyAccount.Dispose();
                MyFixedAssets.Dispose();
                MyAccountBalances.Dispose();
                MyOwner.Dispose();
                MyTools.Dispose();
                MyTransaction.Dispose();
                MyItem.Dispose();
                MyStockUnit.Dispose();
                MyCurrency.Dispose();
                MyParameters.Dispose();
            }
        }

        // ================================================================
        // DocumentDate
        // ================================================================
        public DateTime DocumentDate
        {
            get
            {
                return _DocumentDate;
            }
            set
            {
                // The old date is captured before assignment, so the rate reload below happens
                // only when the date actually changes.
                DateTime OldValue = _DocumentDate;
                // For a new document, a fresh number is taken only when the year changes. Moving
                // the date within the same year keeps the number already assigned.
                if (UpdateAction == ActionTypeENUM.ActionType_Insert)
                {
                    if (_DocumentDate.Year != value.Year)
                    {
                        DocumentNumber = GetNewNumericDocumentNumber(value);
                    }
                }
                else
                {
                    // For an existing document, the comparison is with the year of the date the
                    // document was loaded with, not the current date. Moving the date to another
                    // year allocates a new number. Moving it back to the loaded year restores
                    // InitDocumentNumber instead of allocating another one.
                    if (InitDocumentDate.Year == value.Year)
                    {
                        DocumentNumber = InitDocumentNumber;
                    }
                    else
                    {
                        DocumentNumber = GetNewNumericDocumentNumber(value);
                    }
                }
                // The date is stored after numbering because GetNewNumericDocumentNumber receives
                // the new date explicitly. Writing DocumentNumber goes through its setter, which
                // may also rewrite TransactionDocumentNumber.
                _DocumentDate = value;
                // With a fixed rate, the Rate the caller set is kept. Otherwise the rate for the
                // current currency code is reloaded for the new date.
                if ((OldValue != _DocumentDate) && (!IsRateFixed))
                {
                    GetCurrencyRate(_Currency);
                }
            }
        }

        // ================================================================
        // DueDate
        // ================================================================
        public DateTime DueDate
        {
            get
            {
                return _DueDate;
            }
            set
            {
                // Any assignment marks the due date as present. To mark it absent again, set
                // IsDueDateNULL to true after setting the date.
                _DueDate = value;
                IsDueDateNULL = false;
            }
        }
        // ================================================================
        // ReceiverAddressesID
        // ================================================================
        public int ReceiverAddressesID
        {
            get
            {
                return _ReceiverAddressesID;
            }
            set
            {
                // Both fields are cleared before the query so that a failed lookup leaves no stale
                // address or ID behind.
                ReceiverAddress = "";
                _ReceiverAddressesID = 0;
                DataTable dt = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Address] FROM [OA_OwnerAddresses] WHERE [OA_OwnerAddressesID]=" + value.ToString(), dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // A matching owner address sets both the text and the ID. With no match, including
                // a value of 0, the ID stays 0 and the text falls back to the owner address in
                // parameters row 1.
                if (dt.Rows.Count > 0)
                {
                    ReceiverAddress = dt.Rows[0]["Address"].ToString();
                    _ReceiverAddressesID = value;
                }
                else
                {
                    ReceiverAddress = MyORIS_Tools.GetValue("[OwnerAddress]", "[OA_Parameters]", "[OA_ParametersID]=1", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
                dt = null;
            }
        }


        /// <summary>
        /// Fill in the necessary data in seller and supplier
        /// </summary>
        /// <param name="ParentID">OA_DebitorCreditorID</param>
        /// <param name="ParentAcc">Code</param>
        private bool fillDebCredAndParentAccInfo(int ParentID = 0, string ParentAcc = "")
        {
            // The parameter-derived account code and ID are reset on every call, so a failed read
            // leaves them empty rather than holding an earlier partner's values.
            ParentAccountFromParametes = "";
            OA_ParentAccounIDtFromParametes = 0;
            // RIGHT JOIN keeps the partner row even when it has no linked account; Account then
            // comes back empty and OA_AccountsID zero. The same statement object is reused on
            // every call, and its WHERE clause is appended below.
            MySaveDataToDatabaseForParent[0].SQL_SELECT_String = "SELECT [OA_DebitorCreditor].[OA_DebitorCreditorID],[OA_DebitorCreditor].[Code],[OA_DebitorCreditor].[Name],[OA_DebitorCreditor].[Address],[OA_DebitorCreditor].[VATType],[OA_DebitorCreditor].[OA_DebitorCreditorGroupID],[OA_DebitorCreditor].[OA_SalePriceTypesID],"
                                       + "[OA_DebitorCreditor].[OA_AccountsID],[OA_Accounts].[Account],[OA_Accounts].[Account] FROM [OA_Accounts] RIGHT JOIN [OA_DebitorCreditor] ON [OA_Accounts].[OA_AccountsID]=[OA_DebitorCreditor].[OA_AccountsID] ";
            // The ID takes precedence, and the code is used only when the ID is 0. The code goes
            // into an N'' Unicode literal with each apostrophe doubled, so A'B becomes N'A''B'.
            if (ParentID != 0)
            {
                MySaveDataToDatabaseForParent[0].SQL_SELECT_String += "WHERE [OA_DebitorCreditor].[OA_DebitorCreditorID]=" + ParentID.ToString();
            }
            else
            {
                MySaveDataToDatabaseForParent[0].SQL_SELECT_String += "WHERE [OA_DebitorCreditor].[Code]=N'" + ParentAcc.Replace("'", "''") + "'";
            }

            // The second statement reads the 'Parent account of supplier' option. That option is a
            // child row whose ParentID points to the 'Return to supplier operations' section row.
            MySaveDataToDatabaseForParent[1].SQL_SELECT_String = "SELECT [A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Return to supplier operations' AND [A].[KeyName] ='Parent account of supplier'";
            // Both statements run, starting from index 0, into WorkingDataTableForParent on the
            // compact or server connection with its transaction. If the read fails, false is
            // returned and the parameter fields stay cleared.
            if (!MyORIS_Tools.ReadDataFromDatabase(0, MySaveDataToDatabaseForParent, WorkingDataTableForParent, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                return false;
            }
            // When the option exists, its account code is resolved to an ID. If no account has
            // that code, the code is kept and the ID stays 0.
            if (WorkingDataTableForParent[1].Rows.Count != 0)
            {
                ParentAccountFromParametes = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[1].Rows[0][0].ToString());
                DataTable dt = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID],[Name] FROM [OA_Accounts] WHERE [Account]='" + ParentAccountFromParametes.Trim().Replace("'", "''") + "' ", dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (dt.Rows.Count != 0)
                {
                    OA_ParentAccounIDtFromParametes = MyORIS_Tools.GetIntValue(dt.Rows[0]["OA_AccountsID"].ToString());
                }
                dt = null;
            }
            // A read for an insert (0) adds a blank row, so a found partner is told by its ID.
            return WorkingDataTableForParent[0].Rows.Count != 0 && MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_DebitorCreditorID"].ToString()) != 0;
        }
        // ================================================================
        // SellerID
        // ================================================================
        public int SellerID
        {
            get
            {
                return _SellerID;
            }
            set
            {
                // The seller is cleared before the lookup, so an unknown ID leaves it empty. The
                // VAT type and the parent account are not reset here, so they keep their earlier
                // values on failure.
                _SellerID = 0;
                _SellerCode = "";
                _SellerName = "";
                // An ID of 0 finds no partner and clears the seller without logging. A non-zero ID
                // that is not found is logged below.
                if (fillDebCredAndParentAccInfo(value, ""))
                {
                    _SellerID = value;
                    // Code and name come from the database row. The VAT type read here is the
                    // partner's own VAT type, kept in _DebitorCreditorVATType.
                    _SellerCode = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Code"].ToString());
                    _SellerName = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Name"].ToString());
                    _DebitorCreditorVATType = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["VATType"].ToString());
                    // The parent account is replaced only when the partner has a linked account.
                    // Otherwise the previous parent account stays; this setter does not fall back
                    // to the saved pair the way SellerCode does.
                    if (MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString()) != 0)
                    {
                        _OA_ParentAccountOfSupplierID = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString());
                        _ParentAccountOfSupplier = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Account"].ToString());
                    }

                    // The supplier is filled from the seller only when no supplier is set yet. The
                    // address comes from the partner record, and address ID 0 means that main
                    // address rather than an entry in OA_DebitorCreditorAddresses.
                    if (_SupplierID == 0)
                    {
                        _SupplierID = value;
                        _SupplierCode = _SellerCode;
                        _SupplierName = _SellerName;
                        SupplierAddress = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Address"].ToString());
                        _SupplierAddressesID = 0;
                    }
                }
                else if (value != 0)
                {
                    // The error text is RecordVisualizer()'s text followed by the rejected key,
                    // logged with ErrorType_Error and this class's name.
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[SellerID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
                }
            }
        }

        // ================================================================
        // SellerCode
        // ================================================================
        public string SellerCode
        {
            get
            {
                return _SellerCode;
            }
            set
            {
                // A lookup by code. On success the fields are overwritten rather than cleared
                // first; on failure they are cleared in the else branch.
                if (fillDebCredAndParentAccInfo(0, value))
                {
                    // The ID comes from the row, but the stored code is the caller's value as
                    // given, not the database's spelling of it.
                    _SellerID = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_DebitorCreditorID"].ToString());
                    _SellerCode = value;
                    _SellerName = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Name"].ToString());
                    _DebitorCreditorVATType = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["VATType"].ToString());
                    if (MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString()) != 0)
                    {
                        _OA_ParentAccountOfSupplierID = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString());
                        _ParentAccountOfSupplier = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Account"].ToString());
                    }
                    else
                    {
                        // With no account on the partner, the parent account returns to the pair
                        // last accepted by the OA_ParentAccountOfSupplierID setter.
                        _OA_ParentAccountOfSupplierID = _OA_ParentAccountOfSupplierIDSaved;
                        _ParentAccountOfSupplier = _ParentAccountOfSupplierSaved;
                    }
                    // As in SellerID, an empty supplier is filled from this seller, using the main
                    // partner address.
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

                    // Blank or whitespace input clears the seller silently. Any other unknown code
                    // is logged.
                    if (value.Trim() != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Seller</T>=[" + value + "]", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
            }
        }
        // ================================================================
        // SellerName
        // ================================================================
        public string SellerName
        {
            get
            {
                return _SellerName;
            }
        }

        // ================================================================
        // SupplierID
        // ================================================================
        public int SupplierID
        {
            get
            {
                return _SupplierID;
            }
            set
            {
                // The address ID is also reset, because an address chosen for a previous supplier
                // must not survive a change of supplier.
                _SupplierID = 0;
                _SupplierCode = "";
                _SupplierName = "";
                _SupplierAddressesID = 0;
                if (fillDebCredAndParentAccInfo(value, ""))
                {
                    _SupplierID = value;
                    _SupplierCode = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Code"].ToString());
                    _SupplierName = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Name"].ToString());
                    // The supplier address text is taken from the partner's main address on every
                    // successful lookup.
                    SupplierAddress = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Address"].ToString());
                    // If you have not specified a seller, it means that the seller and the supplier are the same companies.
                    if (_SellerID == 0)
                    {
                        _SellerID = _SupplierID;
                        _SellerCode = _SupplierCode;
                        _SellerName = _SupplierName;
                        // The parent account follows the supplier only when the supplier also
                        // becomes the seller. When a seller already exists, the parent account
                        // stays tied to that seller.
                        if (MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString()) != 0)
                        {
                            _OA_ParentAccountOfSupplierID = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString());
                            _ParentAccountOfSupplier = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Account"].ToString());
                        }
                        else
                        {
                            _OA_ParentAccountOfSupplierID = _OA_ParentAccountOfSupplierIDSaved;
                            _ParentAccountOfSupplier = _ParentAccountOfSupplierSaved;
                        }
                    }
                }
                else if (value != 0)
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[SupplierID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
                }
            }
        }

        // ================================================================
        // SupplierCode
        // ================================================================
        public string SupplierCode
        {
            get
            {
                return _SupplierCode;
            }
            set
            {
                // A lookup by code that mirrors SupplierID. The stored code is the caller's value,
                // and the ID, name and address come from the row.
                if (fillDebCredAndParentAccInfo(0, value))
                {
                    _SupplierID = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_DebitorCreditorID"].ToString());
                    _SupplierCode = value;
                    _SupplierName = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Name"].ToString());
                    SupplierAddress = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Address"].ToString());
                    _SupplierAddressesID = 0;
                    // If you have not specified a seller, it means that the seller and the supplier are the same companies.
                    if (_SellerID == 0)
                    {
                        _SellerID = _SupplierID;
                        _SellerCode = _SupplierCode;
                        _SellerName = _SupplierName;
                        if (MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString()) != 0)
                        {
                            _OA_ParentAccountOfSupplierID = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString());
                            _ParentAccountOfSupplier = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Account"].ToString());
                        }
                        else
                        {
                            _OA_ParentAccountOfSupplierID = _OA_ParentAccountOfSupplierIDSaved;
                            _ParentAccountOfSupplier = _ParentAccountOfSupplierSaved;
                        }
                    }
                }
                else
                {
                    // On a miss the supplier and its address ID are cleared. SupplierAddress keeps
                    // whatever text it held before.
                    _SupplierID = 0;
                    _SupplierCode = "";
                    _SupplierName = "";
                    _SupplierAddressesID = 0;

                    // Only non-blank input is reported, so an empty code clears the supplier
                    // without an error.
                    if (value.Trim() != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Supplier</T>=[" + value + "]", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
            }
        }
        // ================================================================
        // SupplierName
        // ================================================================
        public string SupplierName
        {
            get
            {
                return _SupplierName;
            }
        }


        // ================================================================
        // SupplierAddressID
        // ================================================================
        public int SupplierAddressID
        {
            get
            {
                return _SupplierAddressesID;
            }
            set
            {
                // Set SupplierID or SupplierCode before this property: those setters reset the
                // address ID to 0, and the check below compares against _SupplierID.
                SupplierAddress = "";
                _SupplierAddressesID = 0;
                DataTable dt = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_DebitorCreditorID],[Address] FROM [OA_DebitorCreditorAddresses] WHERE [OA_DebitorCreditorAddressesID]=" + value.ToString(), dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (dt.Rows.Count > 0)
                {
                    // An address row belonging to a different partner is ignored, which leaves the
                    // text empty and the ID 0. No fallback and no error happen in that case.
                    if (_SupplierID == MyORIS_Tools.GetIntValue(dt.Rows[0]["OA_DebitorCreditorID"].ToString()))
                    {
                        SupplierAddress = dt.Rows[0]["Address"].ToString();
                        _SupplierAddressesID = value;
                    }
                }
                else
                {
                    // When no address row matches, the supplier's main address from
                    // OA_DebitorCreditor is used, and the ID stays 0.
                    SupplierAddress = MyORIS_Tools.GetValue("[Address]", "[OA_DebitorCreditor]", "[OA_DebitorCreditorID]=" + _SupplierID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
                dt = null;
            }
        }

        // ================================================================
        // OA_StatusID
        // ================================================================
        public int OA_StatusID
        {
            get
            {
                return _OA_StatusID;
            }
            set
            {
                // The ID is numeric, so it is concatenated without quoting. Any matching row is
                // accepted as is.
                DataTable dt = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_Status] WHERE [OA_StatusID]=" + value.ToString(), dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (dt.Rows.Count > 0)
                {
                    _OA_StatusID = value;
                    _Status = dt.Rows[0]["Name"].ToString();
                }
                else
                {
                    _OA_StatusID = 0;
                    _Status = "";
                    // When no row matches, both fields are cleared. Only a non-zero value is
                    // logged, so 0 clears the status without an error.
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " [OA_StatusID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
                dt = null;
            }
        }

        // ================================================================
        // Status
        // ================================================================
        public string Status
        {
            get
            {
                return _Status;
            }
            set
            {
                DataTable dt = new DataTable();
                // Lookup by name, with apostrophes doubled inside an N'' literal. On success the
                // ID comes from the row and the name is the caller's value.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_StatusID] FROM [OA_Status] WHERE [Name]=N'" + value.Replace("'", "''") + "'", dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (dt.Rows.Count > 0)
                {
                    _OA_StatusID = MyORIS_Tools.GetIntValue(dt.Rows[0]["OA_StatusID"].ToString());
                    _Status = value;
                }
                else
                {
                    // Clearing goes through the OA_StatusID setter, which queries with 0 and logs
                    // nothing for it. As a result, only this branch's error is reported.
                    OA_StatusID = 0;
                    _Status = "";
                    if (value != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Status</T>=[" + value + "]", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
                dt = null;
            }
        }

        // ================================================================
        // OA_CostCentreID
        // ================================================================
        public int OA_CostCentreID
        {
            get
            {
                return _OA_CostCentreID;
            }
            set
            {
                // Values below 1, including negatives, clear the cost centre without touching the
                // database and without an error.
                if (value < 1)
                {
                    _OA_CostCentreID = 0;
                    _CostCentreName = "";
                    return;
                }

                DataTable dt = new DataTable();
                // An ID of 1 or more is looked up by its numeric key. If found, it is stored along
                // with the centre's name.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_CostCentre] WHERE [OA_CostCentreID]=" + value.ToString(), dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (dt.Rows.Count > 0)
                {
                    _OA_CostCentreID = value;
                    _CostCentreName = dt.Rows[0]["Name"].ToString();
                }
                else
                {
                    _OA_CostCentreID = 0;
                    _CostCentreName = "";
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CostCentreID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
                dt = null;
            }
        }

        // ================================================================
        // CostCentreName
        // ================================================================
        public string CostCentreName
        {
            get
            {
                return _CostCentreName;
            }
            set
            {
                DataTable dt = new DataTable();
                // Lookup by name. On success the ID comes from the row and the stored name is the
                // caller's value.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_CostCentreID] FROM [OA_CostCentre] WHERE [Name]=N'" + value.Replace("'", "''") + "'", dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (dt.Rows.Count > 0)
                {
                    _OA_CostCentreID = MyORIS_Tools.GetIntValue(dt.Rows[0]["OA_CostCentreID"].ToString());
                    _CostCentreName = value;
                }
                else
                {
                    // The clear goes through the OA_CostCentreID setter, which returns early for 0
                    // without a query.
                    OA_CostCentreID = 0;
                    _CostCentreName = "";
                    if (value.Trim() != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "<T>Cost centre</T>=[" + value + "]", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
                dt = null;
            }
        }

        // ================================================================
        // OA_CurrenciesID
        // ================================================================
        public int OA_CurrenciesID
        {
            get
            {
                return _OA_CurrenciesID;
            }
            set
            {
                // Values below 1 clear the currency code and ID but leave Rate and IsRateFixed as
                // they were.
                if (value < 1)
                {
                    _OA_CurrenciesID = 0;
                    _Currency = "";
                    return;
                }

                DataTable dt = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Currency] FROM [OA_Currencies] WHERE [OA_CurrenciesID]=" + value.ToString(), dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // The ID is stored first and the code last. GetCurrencyRate receives the code
                // explicitly, so it does not depend on _Currency having been updated.
                if (dt.Rows.Count > 0)
                {
                    _OA_CurrenciesID = value;
                    GetCurrencyRate(dt.Rows[0]["Currency"].ToString());
                    _Currency = dt.Rows[0]["Currency"].ToString();
                }
                else
                {
                    // Unlike the other ID setters, an unknown ID does not clear anything: the
                    // previous currency and ID stay, and only the error is logged.
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CurrenciesID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
                dt = null;
            }
        }
        /// <summary>
        /// Correct the prices in the items according to the old and new currency code
        /// </summary>
        /// <param name="FromCurrencyID"></param>
        /// <param name="ToCurrencyID"></param>
        private void CorrectPrices(int FromCurrencyID, int ToCurrencyID)
        {
            // Each item price is multiplied by the factor from PriceCorrector. For example, a
            // factor of 0.4 turns a price of 50 into 20.
            foreach (DataRow dr in ItemsView.Rows)
            {
                // PriceCorrector is called once per row, so every row repeats the parameter and
                // rate queries. A factor of 0 sets every price to 0.
                dr["Price"] = MyORIS_Tools.GetDoubleValue(dr["Price"].ToString(), 8) * PriceCorrector(FromCurrencyID, ToCurrencyID);
            }
        }

        // ================================================================
        // Currency
        // ================================================================
        public string Currency
        {
            get
            {
                return _Currency;
            }
            // The currency ID comes from the row, the rate is reloaded for the given code, and
            // then the code is stored. Prices in ItemsView are not converted here.
            set
            {
                DataTable dt = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_CurrenciesID] FROM [OA_Currencies] WHERE [Currency]=N'" + value.Replace("'", "''") + "'", dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (dt.Rows.Count > 0)
                {
                    int PriceCurrenyID = MyORIS_Tools.GetIntValue(dt.Rows[0]["OA_CurrenciesID"].ToString());
                    _OA_CurrenciesID = PriceCurrenyID;
                    GetCurrencyRate(value);
                    _Currency = value;
                }
                else if (value.Trim() != "")
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Currency</T>=[" + value.ToString() + "]", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
                }
                dt = null;
            }
        }

        /// <summary>
        /// Correction factor of the prices of goods
        /// </summary>
        /// <param name="FromCurrencyID"></param>
        /// <param name="ToCurrencyID"></param>
        double PriceCorrector(int FromCurrencyID, int ToCurrencyID)
        {
            // The factor starts at 0. Any branch that meets a zero rate leaves it at 0 instead of
            // dividing by zero.
            double PriceCorrector = 0;
            int OARegisterCurrenciesID;
            // This local Currency object hides the field of the same name. It is used only for
            // rate reads and is disposed before returning.
            Currency MyCurrency = new Currency();

            // The register currency comes from parameters row 1. Either side given as 0 is treated
            // as that currency.
            OARegisterCurrenciesID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("[RegisterCurrenciesID]", "[OA_Parameters]", "[OA_ParametersID]=1", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            if (ToCurrencyID == 0)
            {
                ToCurrencyID = OARegisterCurrenciesID;
            }
            if (FromCurrencyID == 0)
            {
                FromCurrencyID = OARegisterCurrenciesID;
            }
            // Identical currencies, including two zeros, give a factor of exactly 1, and no rate
            // is read.
            if (FromCurrencyID == ToCurrencyID)
            {
                PriceCorrector = 1;
            }
            //-------------------------
            else if (FromCurrencyID == OARegisterCurrenciesID)
            {
                // From the register currency to another currency. A fixed Rate gives the inverse
                // of Rate as the factor. Otherwise the factor is the inverse of the rate for that
                // many units. For example, a rate of 25 for 10 units gives 10 / 25 = 0.4.
                if (IsRateFixed)
                {
                    if (Rate != 0)
                    {
                        PriceCorrector = 1 / Rate;
                    }
                }
                else
                {
                    double RateToCurrency = MyCurrency.GetRate(ToCurrencyID, DocumentDate, ActiveDatabase);
                    if (RateToCurrency != 0)
                    {
                        PriceCorrector = 1 / RateToCurrency;
                    }
                    // NumberOfUnits is read from the same Currency object right after GetRate.
                    // With the comment's numbers, 1 / 25 * 10 = 0.4.
                    if (MyCurrency.NumberOfUnits != 0)
                    {
                        PriceCorrector *= MyCurrency.NumberOfUnits;
                    }
                }
            }
            //-------------------------
            else if (ToCurrencyID == OARegisterCurrenciesID)
            {
                // From a foreign currency to the register currency, the factor is the rate per
                // unit. For example, a rate of 25 for 10 units gives 2.5, so a price of 4 becomes
                // 10. A units value of 0 leaves the rate undivided.
                PriceCorrector = MyCurrency.GetRate(FromCurrencyID, DocumentDate, ActiveDatabase);
                if (MyCurrency.NumberOfUnits != 0)
                {
                    PriceCorrector /= MyCurrency.NumberOfUnits;
                }
            }
            //-------------------------
            else
            {
                // Between two foreign currencies with a fixed Rate, Rate stands for the target
                // currency. For example, a source rate of 30 for 10 units and a Rate of 2 give 30
                // / 2 = 15, then 15 / 10 = 1.5.
                if (IsRateFixed)
                {
                    if (Rate != 0)
                    {
                        PriceCorrector = MyCurrency.GetRate(FromCurrencyID, DocumentDate, ActiveDatabase) / Rate;
                    }
                    if (MyCurrency.NumberOfUnits != 0)
                    {
                        PriceCorrector /= MyCurrency.NumberOfUnits;
                    }
                }
                else
                {
                    // Without a fixed rate, the target rate is reduced to one unit first. For
                    // example, a target rate of 25 for 10 units gives 2.5; a source rate of 30 for
                    // 10 units then gives 30 / 2.5 = 12 and 12 / 10 = 1.2.
                    double RateToCurrency = MyCurrency.GetRate(ToCurrencyID, DocumentDate, ActiveDatabase);
                    if (MyCurrency.NumberOfUnits != 0)
                    {
                        RateToCurrency /= MyCurrency.NumberOfUnits;
                    }
                    if (RateToCurrency != 0)
                    {
                        PriceCorrector = MyCurrency.GetRate(FromCurrencyID, DocumentDate, ActiveDatabase) / RateToCurrency;
                    }
                    // This NumberOfUnits is read after the source-currency GetRate call above, so
                    // it divides by the source currency's units rather than the target's.
                    if (MyCurrency.NumberOfUnits != 0)
                    {
                        PriceCorrector /= MyCurrency.NumberOfUnits;
                    }
                }
            }
            MyCurrency.Dispose();
            MyCurrency = null;
            return PriceCorrector;
        }
        // ================================================================
        // Amount
        // ================================================================
        /// <summary>
        /// Document amount
        /// </summary>
        public double Amount
        {
            get
            {

                // Every read recalculates amount, VAT and excise together through the ref fields,
                // so the values reflect the current items. Reading all three properties runs the
                // calculation three times.
                CalculateAmountAndExpenceSums(ref _Amount, ref _VAT, ref _Excise);
                return _Amount;
            }
        }

        // ================================================================
        // VAT
        // ================================================================
        public double VAT
        {
            get
            {
                // Uses the same shared calculation as Amount, so reading VAT also refreshes
                // _Amount and _Excise.
                CalculateAmountAndExpenceSums(ref _Amount, ref _VAT, ref _Excise);
                return _VAT;
            }
        }

        // ================================================================
        // Excise
        // ================================================================
        public double Excise
        {
            get
            {
                // Uses the same shared calculation as Amount, so reading Excise also refreshes
                // _Amount and _VAT.
                CalculateAmountAndExpenceSums(ref _Amount, ref _VAT, ref _Excise);
                return _Excise;
            }
        }

        // ================================================================
        // DocumentNumber
        // ================================================================
        public int DocumentNumber
        {
            get
            {
                return _DocumentNumber;
            }
            set
            {
                // The transaction number follows the document number only while it still equals
                // the old number as an integer, which is why the comparison comes before the
                // assignment. For example, if both are 15, setting 16 makes the transaction number
                // "16". If the transaction number was "20", it stays "20".
                if (MyORIS_Tools.GetIntValue(_TransactionDocumentNumber) == _DocumentNumber)
                {
                    _TransactionDocumentNumber = value.ToString();
                }
                _DocumentNumber = value;
            }
        }
        // ================================================================
        // TransactionDocumentNumber
        // ================================================================
        public string TransactionDocumentNumber
        {
            get
            {
                return _TransactionDocumentNumber;
            }
            set
            {
                // Only the Environment.NewLine sequence is removed, which keeps the number on one
                // line. The value must not be null, since Replace is called on it directly.
                _TransactionDocumentNumber = value.Replace(Environment.NewLine, "");
            }
        }

        // ================================================================
        // OA_ParentAccountOfSupplierID
        // ================================================================
        public int OA_ParentAccountOfSupplierID
        {
            get
            {
                return _OA_ParentAccountOfSupplierID;
            }
            set
            {
                // The account code is read first and decides acceptance. A found account updates
                // both the current pair and the saved pair. The seller and supplier setters
                // restore that saved pair when a partner has no linked account.
                _ParentAccountOfSupplier = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (_ParentAccountOfSupplier != "")
                {
                    _OA_ParentAccountOfSupplierID = value;
                    _ParentAccountOfSupplierSaved = _ParentAccountOfSupplier;
                    _OA_ParentAccountOfSupplierIDSaved = _OA_ParentAccountOfSupplierID;
                }
                else
                {
                    // An unknown non-zero ID is logged, and the current pair returns to the last
                    // accepted one.
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_ParentAccountOfSupplierID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
                        _ParentAccountOfSupplier = _ParentAccountOfSupplierSaved;
                        _OA_ParentAccountOfSupplierID = _OA_ParentAccountOfSupplierIDSaved;
                    }
                    else
                    {
                        // For 0, the account code read is empty in this branch. As a result, the
                        // current ID and both saved values end up empty or 0, so later partners
                        // without an account leave no parent account.
                        if (value == 0)
                        {
                            _OA_ParentAccountOfSupplierID = 0;
                            _ParentAccountOfSupplierSaved = "";
                            _OA_ParentAccountOfSupplierIDSaved = 0;
                            _ParentAccountOfSupplierSaved = _ParentAccountOfSupplier;
                            _OA_ParentAccountOfSupplierIDSaved = _OA_ParentAccountOfSupplierID;
                        }
                    }
                }
            }
        }


    }
}
