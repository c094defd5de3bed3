using System;
using System.Data;
using GalmeBex;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Resources;

namespace OA_BusinessObject
{
    //Object: ReturnFromCustomer operations
    // [ComVisible(false)] to hide a certain public method or property(not supported for events)
    [ComVisible(true)]
    public class ReturnFromCustomer : IDisposable
    {
        /// <summary>
        /// Public disposal entry point: runs the managed cleanup in Dispose(true) and then tells
        /// the garbage collector not to run a finalizer for this object. Afterwards the helper
        /// business objects owned by this instance are disposed and its working tables released, so
        /// the instance cannot be used for further loads or saves.
        /// </summary>
        public void Dispose()
        {
            // Dispose of unmanaged resources.

            Dispose(true);
            // Suppress finalization.

            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Cleanup happens only when disposing is true; a call with false does nothing, because
        /// every resource released here is a managed object.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose of managed resources.

                // A good practice for avoiding possible memory leaks is to 
                // unregister all events and delegates.
                if (this.ItemsView != null)
                {
                    // The three handlers hooked in GetProperties and PrepareNewProperties are
                    // removed before ItemsView is released. ItemsView is handed out by
                    // GetDataTableItems, so a caller may still hold it; without this step, edits
                    // on that table would keep calling into this disposed object and keep it
                    // alive.
                    this.ItemsView.TableNewRow -= new DataTableNewRowEventHandler(this.OnTableNewRow);
                    this.ItemsView.ColumnChanging -= new DataColumnChangeEventHandler(this.OnColumnChanging);
                    this.ItemsView.RowDeleted -= new DataRowChangeEventHandler(this.OnRowDelete);
                }
                // Dropping the table references lets the loaded rows be collected. This must come
                // after the unhook above, which still needs ItemsView.
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                WorkingDataTableForParent = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                ItemsView = null;
                ItemsDataTable = null;

                // Also there are common reference as shown below:
                MyORIS_Tools.Dispose(); MyItemsBalances.Dispose(); MyDebitorCreditor.Dispose();
                // BOTransaction is a public field and its EntriesListView is handed out by
                // GetDataTableTransactionEntries, so disposing it here also affects whatever
                // callers obtained from it.
                BOTransaction.Dispose(); MyAccount.Dispose(); MyOwner.Dispose(); MyTools.Dispose();
                MyTransaction.Dispose(); MyItem.Dispose(); MyFixedAssets.Dispose();
                MyStockUnit.Dispose(); MyCurrency.Dispose();
            }
        }

        /// <summary>
        /// Raised by SetNewPrimeCosts just before item prime costs are recomputed after a date,
        /// cost centre or currency change; a subscriber that sets Cancel on the arguments keeps the
        /// current prime costs.
        /// </summary>
        public event BeforeReturnFromCustomerResetPricesEventHandler BeforeReturnFromCustomerResetPrices;
        // Wrap event invocations inside a protected virtual method
        // to allow derived classes to override the event invocation behavior
        protected virtual void OnBeforeReturnFromCustomerResetPrices(BeforeReturnFromCustomerResetPricesEventArgs e)
        {
            // Safely invoke event
            if (BeforeReturnFromCustomerResetPrices != null) BeforeReturnFromCustomerResetPrices(this, e);
        }
        /// <summary>
        /// Setting the date can renumber the document, refresh the exchange rate and recompute
        /// prime costs, so it is not a plain assignment; the loaders write _DocumentDate directly
        /// to avoid these side effects.
        /// </summary>
        public DateTime DocumentDate
        {
            get { return _DocumentDate; }
            set
            {
                // The old date is kept so that, once the new value is stored, the rate refresh can
                // tell whether the date really moved.
                DateTime prvDocumentDate = _DocumentDate;
                // Setting document number
                if ((UpdateAction == ActionTypeENUM.ActionType_Insert))
                {
                    // Numbers are issued per calendar year (see GetNewNumericDocumentNumber), so a
                    // new document needs a fresh number only when the year changes; a move within
                    // the same year keeps the number already assigned.
                    if (_DocumentDate.Year != value.Year)
                    {
                        // The new number is the next one after the highest already used in the new
                        // year.
                        DocumentNumber = GetNewNumericDocumentNumber(value);
                    }
                }
                else
                {
                    // For a loaded document the comparison is against InitDocumentDate, the date
                    // read from the database, not against the previous value. Moving into another
                    // year takes a fresh number for that year. Moving back into the original year
                    // restores InitDocumentNumber, so switching back and forth does not lose the
                    // stored number.
                    if (InitDocumentDate.Year != value.Year)
                    {
                        DocumentNumber = GetNewNumericDocumentNumber(value);
                    }
                    else
                    {
                        // Same year as loaded: the stored number comes back, even if another year
                        // was picked in between.
                        DocumentNumber = InitDocumentNumber;
                    }
                }
                // Reset on every set so the flag describes only this assignment; below it decides
                // whether prime costs are recomputed.
                DocumentDateHasBeenChanged = false;
                if (_DocumentDate != value)
                {
                    DocumentDateHasBeenChanged = true;
                }
                _DocumentDate = value;
                // The rate is fetched again for the current currency code only when the date
                // actually changed and the rate is not fixed by the user, so a fixed rate survives
                // date edits.
                if ((prvDocumentDate != _DocumentDate) & (!IsRateFixed))
                {
                    GetCurrencyRate(_Currency);
                }
                // Prime costs come from stock balances as of the document date, so they are
                // recomputed whenever the date changes, subject to AllowPrimeCostMaintenance and
                // the cancelable event.
                if (DocumentDateHasBeenChanged)
                {
                    SetNewPrimeCosts(PrimeCostChangingReasonENUM.DocumentDate);
                }
            }
        }
        /// <summary>
        /// The due date is saved only while IsDueDateNULL is false; otherwise SetProperties writes
        /// NULL.
        /// </summary>
        public DateTime DueDate
        {
            get { return _DueDate; }
            // Any assignment marks the due date as present, so code that wants it empty must set
            // IsDueDateNULL back to true afterwards, as ClearPublicVariables does.
            set { _DueDate = value; IsDueDateNULL = false; }
        }
        /// <summary>
        /// Looks the ID up in OA_OwnerAddresses. On a hit the address text and the ID are stored.
        /// Otherwise the ID stays 0 and the address falls back to OwnerAddress from the
        /// OA_Parameters row with ID 1. The value is an int, so it enters the query without
        /// quoting.
        /// </summary>
        public int SupplierAddressesID { get { return _SupplierAddressesID; } set { SupplierAddress = ""; _SupplierAddressesID = 0; DataTable DT = new DataTable(); MyORIS_Tools.FillDataTableFromDatabase("SELECT [Address] FROM [OA_OwnerAddresses] WHERE [OA_OwnerAddressesID]=" + value.ToString(), DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans); if (DT.Rows.Count > 0) { SupplierAddress = DT.Rows[0]["Address"].ToString(); _SupplierAddressesID = value; } else { SupplierAddress = MyORIS_Tools.GetValue("[OwnerAddress]", "[OA_Parameters]", "[OA_ParametersID]=1", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans); }; DT = null; } }
        /// <summary>
        /// Plain store of the owner's VAT type, used by GenerateVATRate, FillIncomeAccs and
        /// RecalculateVATRate; changing it does not touch existing item rows until
        /// RecalculateVATRate or an item change runs.
        /// </summary>
        public int OwnerVATType { get { return _OwnerVATType; } set { _OwnerVATType = value; } }
        /// <summary>
        /// Read-only from outside. The BuyerID and BuyerCode setters fill it from the buyer's
        /// partner record, loading takes it from the saved row, and new documents reset it to 0.
        /// </summary>
        public int DebitorCreditorVATType { get { return _DebitorCreditorVATType; } }
        // Filling Parent Account information
        private bool fillDebCredAndParentAccInfo(int ParentID = 0, string ParentAcc = "")
        {
            // Shared lookup for the buyer and receiver setters. It loads one partner row, with its
            // own account, into WorkingDataTableForParent[0] and the parent-account system option
            // into slot 1, and returns true only when a partner was really found. The callers then
            // read Code, Name, Address, VATType, OA_AccountsID and Account from row 0 of slot 0.
            // These two fields are reset first so that a missing option leaves them empty.
            ParentAccountFromParametes = "";
            OA_ParentAccounIDtFromParametes = 0;
            // The RIGHT JOIN from accounts to partners keeps the partner row even when the partner
            // has no account of its own; OA_AccountsID and Account are then empty, which the
            // callers treat as 'use the fallback parent account'.
            MySaveDataToDatabaseForParent[0].SQL_SELECT_String = "SELECT [OA_DebitorCreditor].[OA_DebitorCreditorID],[OA_DebitorCreditor].[Code],[OA_DebitorCreditor].[Name],[OA_DebitorCreditor].[Address],[OA_DebitorCreditor].[VATType],[OA_DebitorCreditor].[OA_DebitorCreditorGroupID],[OA_DebitorCreditor].[OA_SalePriceTypesID],[OA_DebitorCreditor].[OA_AccountsID],[OA_Accounts].[Account],[OA_Accounts].[Account] FROM [OA_Accounts] RIGHT JOIN [OA_DebitorCreditor] ON [OA_Accounts].[OA_AccountsID]=[OA_DebitorCreditor].[OA_AccountsID] ";
            // A non-zero ID wins; with ID 0 the partner is searched by code instead, so the ID
            // setters, which pass only the ID, search by an empty code when given 0.
            if (ParentID != 0)
            {
                // The ID is an int, so it is appended without quoting.
                MySaveDataToDatabaseForParent[0].SQL_SELECT_String = MySaveDataToDatabaseForParent[0].SQL_SELECT_String + "WHERE [OA_DebitorCreditor].[OA_DebitorCreditorID]=" + ParentID.ToString();
            }
            else
            {
                // Single quotes in the code are doubled so the value stays one N'...' literal.
                MySaveDataToDatabaseForParent[0].SQL_SELECT_String = MySaveDataToDatabaseForParent[0].SQL_SELECT_String + "WHERE [OA_DebitorCreditor].[Code]=N'" + ParentAcc.Replace("'", "''") + "'";
            }
            // Second query of the same batch: the value of the 'Parent account for buyer' option
            // under the 'Return from customer operations' section.
            MySaveDataToDatabaseForParent[1].SQL_SELECT_String = "SELECT [A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Return from customer operations' AND [A].[KeyName] ='Parent account for buyer'";

            // Mode 0 is the insert-style read described at the return below; a read failure ends
            // the lookup as not found.
            if (MyORIS_Tools.ReadDataFromDatabase(0, MySaveDataToDatabaseForParent, WorkingDataTableForParent, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false) return false;
            // When the option exists, its account text is kept and resolved to an account ID; if
            // no such account exists, the ID stays 0.
            if (WorkingDataTableForParent[1].Rows.Count != 0)
            {
                ParentAccountFromParametes = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[1].Rows[0][0].ToString());
                DataTable DT = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID],[Name] FROM [OA_Accounts] WHERE [Account]='" + ParentAccountFromParametes.Trim().Replace("'", "''") + "' ", DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DT.Rows.Count != 0)
                {
                    OA_ParentAccounIDtFromParametes = MyORIS_Tools.GetIntValue(DT.Rows[0]["OA_AccountsID"].ToString());
                }
                DT = null;
            };

            // A read for an insert (0) adds a blank row, so a found partner is told by its ID.
            return WorkingDataTableForParent[0].Rows.Count != 0 && MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_DebitorCreditorID"].ToString()) != 0;
        }
        /// <summary>
        /// Backing field; loaders and the receiver setters write it directly, bypassing the lookup
        /// in BuyerID.
        /// </summary>
        private int _BuyerID;
        /// <summary>
        /// Setting the buyer by ID looks up the partner and copies its code, name, VAT type and
        /// parent account; when no receiver is chosen yet, the buyer also becomes the receiver.
        /// </summary>
        public int BuyerID
        {
            get { return _BuyerID; }
            set
            {
                // Cleared first, so an unknown ID leaves no buyer at all rather than a stale one;
                // VAT type and parent account are replaced only on success.
                _BuyerID = 0; _BuyerCode = ""; _BuyerName = "";
                if (fillDebCredAndParentAccInfo(value))
                {
                    _BuyerID = value;
                    _BuyerCode = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Code"].ToString());
                    _BuyerName = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Name"].ToString());
                    _DebitorCreditorVATType = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["VATType"].ToString());
                    // A partner with its own account uses that account as the buyer's parent
                    // account. Otherwise the fallback is restored: the value saved from the system
                    // options or from the last explicit
                    // ParentAccountForBuyer/OA_ParentAccountForBuyerID set. Example: a partner
                    // with OA_AccountsID 12 sets the parent to 12, and a partner with none gets
                    // _OA_ParentAccountForBuyerIDSaved.
                    if (MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString()) != 0)
                    {
                        _OA_ParentAccountForBuyerID = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString());
                        _ParentAccountForBuyer = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Account"].ToString());
                    }
                    else
                    {
                        _OA_ParentAccountForBuyerID = _OA_ParentAccountForBuyerIDSaved;
                        _ParentAccountForBuyer = _ParentAccountForBuyerSaved;
                    }
                    // The receiver defaults to the buyer only while none is set; an existing
                    // receiver is kept. The partner's main address is taken, and any chosen
                    // address row ID is dropped.
                    if (_ReceiverID == 0)
                    {
                        _ReceiverID = value;
                        _ReceiverCode = _BuyerCode;
                        _ReceiverName = _BuyerName;
                        // ReceiverAddress is public free text, so it is set directly; a caller can
                        // still override it afterwards.
                        ReceiverAddress = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Address"].ToString());
                        _ReceiverAddressesID = 0;
                    }
                }
                else
                {
                    // Setting 0 is a silent clear; only a non-zero unknown ID is reported through
                    // ActiveDatabase.ErrorAdd. CheckProperties refuses to save while
                    // ActiveDatabase.IsError() reports an error.
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", this.RecordVisualizer() + "[BuyerID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
            }
        }
        /// <summary>
        /// Backing field for the buyer's code.
        /// </summary>
        private string _BuyerCode;
        /// <summary>
        /// Same as BuyerID, but the partner is searched by code and its ID taken from the found
        /// row.
        /// </summary>
        public string BuyerCode
        {
            get { return _BuyerCode; }
            set
            {
                // Unlike BuyerID, the previous buyer stays in place during the lookup and is
                // cleared only in the failure branch.
                if (fillDebCredAndParentAccInfo(0, value))
                {
                    _BuyerID = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_DebitorCreditorID"].ToString());
                    _BuyerCode = value;
                    _BuyerName = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Name"].ToString());
                    _DebitorCreditorVATType = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["VATType"].ToString());
                    if (MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString()) != 0)
                    {
                        _OA_ParentAccountForBuyerID = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString());
                        _ParentAccountForBuyer = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Account"].ToString());
                    }
                    else
                    {
                        _OA_ParentAccountForBuyerID = _OA_ParentAccountForBuyerIDSaved;
                        _ParentAccountForBuyer = _ParentAccountForBuyerSaved;
                    }
                    if (_ReceiverID == 0)
                    {
                        _ReceiverID = _BuyerID;
                        _ReceiverCode = value;
                        _ReceiverName = _BuyerName;
                        ReceiverAddress = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Address"].ToString());
                        _ReceiverAddressesID = 0;
                    }
                }
                else
                {
                    // An unknown code clears buyer ID, code and name; blank input clears without
                    // logging an error. VAT type and parent account keep their previous values.
                    _BuyerID = 0; _BuyerCode = ""; _BuyerName = "";
                    if (value.Trim() != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Buyer</T>=[" + value + "]", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
            }
        }
        private string _BuyerName;
        /// <summary>
        /// Read-only; the name follows whichever setter or loader last filled the buyer.
        /// </summary>
        public string BuyerName
        {
            get { return _BuyerName; }
        }
        private int _ReceiverID;
        /// <summary>
        /// Setting the receiver by ID looks up the partner and copies its code, name and main
        /// address; when no buyer is set yet, the receiver is also taken as buyer, together with
        /// its parent account.
        /// </summary>
        public int ReceiverID
        {
            get { return _ReceiverID; }
            set
            {
                // Receiver fields and the chosen address row ID are cleared first, so an unknown
                // ID leaves no receiver.
                _ReceiverID = 0; _ReceiverCode = ""; _ReceiverName = ""; _ReceiverAddressesID = 0;
                if (fillDebCredAndParentAccInfo(value))
                {
                    _ReceiverID = value;
                    _ReceiverCode = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Code"].ToString());
                    _ReceiverName = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Name"].ToString());
                    ReceiverAddress = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Address"].ToString());
                    // Mirror of the buyer setters' rule: the first partner chosen, on either side,
                    // fills both sides.
                    if (_BuyerID == 0)
                    {
                        _BuyerID = _ReceiverID;
                        _BuyerCode = _ReceiverCode;
                        _BuyerName = _ReceiverName;
                        if (MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString()) != 0)
                        {
                            _OA_ParentAccountForBuyerID = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString());
                            _ParentAccountForBuyer = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Account"].ToString());
                        }
                        else
                        {
                            _OA_ParentAccountForBuyerID = _OA_ParentAccountForBuyerIDSaved;
                            _ParentAccountForBuyer = _ParentAccountForBuyerSaved;
                        }
                    }
                }
                else
                {
                    // 0 clears silently; a non-zero unknown ID is reported.
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[ReceiverID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
            }
        }
        private string _ReceiverCode;
        /// <summary>
        /// Same as ReceiverID, but searched by code; the previous receiver stays until the lookup
        /// fails.
        /// </summary>
        public string ReceiverCode
        {
            get { return _ReceiverCode; }
            set
            {
                if (fillDebCredAndParentAccInfo(0, value))
                {
                    _ReceiverID = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_DebitorCreditorID"].ToString());
                    _ReceiverCode = value;
                    _ReceiverName = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Name"].ToString());
                    ReceiverAddress = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Address"].ToString());
                    // A new receiver invalidates any address row chosen for the old one.
                    _ReceiverAddressesID = 0;
                    if (_BuyerID == 0)
                    {
                        _BuyerID = _ReceiverID;
                        _BuyerCode = _ReceiverCode;
                        _BuyerName = _ReceiverName;
                        if (MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString()) != 0)
                        {
                            _OA_ParentAccountForBuyerID = MyORIS_Tools.GetIntValue(WorkingDataTableForParent[0].Rows[0]["OA_AccountsID"].ToString());
                            _ParentAccountForBuyer = MyORIS_Tools.GetStringValue(WorkingDataTableForParent[0].Rows[0]["Account"].ToString());
                        }
                        else
                        {
                            _OA_ParentAccountForBuyerID = _OA_ParentAccountForBuyerIDSaved;
                            _ParentAccountForBuyer = _ParentAccountForBuyerSaved;
                        }
                    }
                }
                else
                {
                    // An unknown code clears the receiver; blank input clears without an error.
                    _ReceiverID = 0; _ReceiverCode = ""; _ReceiverName = "";
                    _ReceiverAddressesID = 0;
                    if (value.Trim() != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Receiver</T>=[" + value + "]", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
            }
        }
        private string _ReceiverName;
        /// <summary>
        /// Read-only; filled by the receiver setters and on load.
        /// </summary>
        public string ReceiverName
        {
            get { return _ReceiverName; }
        }
        /// <summary>
        /// Free text saved as is. The receiver setters overwrite it with the partner's main
        /// address, and ReceiverAddressID with a chosen address row, so callers edit it after
        /// choosing the partner.
        /// </summary>
        public string ReceiverAddress;
        private int _ReceiverAddressesID;
        /// <summary>
        /// Chooses one of the receiver's extra addresses from OA_DebitorCreditorAddresses. The row
        /// is accepted only if it belongs to the current _ReceiverID, so the receiver must be set
        /// first. A row of another partner leaves the ID at 0 and the address empty. When no such
        /// row exists, the address falls back to the receiver's main address from
        /// OA_DebitorCreditor.
        /// </summary>
        public int ReceiverAddressID { get { return _ReceiverAddressesID; } set { ReceiverAddress = ""; _ReceiverAddressesID = 0; DataTable DT = new DataTable(); MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_DebitorCreditorID],[Address] FROM [OA_DebitorCreditorAddresses] WHERE [OA_DebitorCreditorAddressesID]=" + value.ToString(), DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans); if (DT.Rows.Count > 0) { if (_ReceiverID == MyORIS_Tools.GetIntValue(DT.Rows[0]["OA_DebitorCreditorID"].ToString())) { ReceiverAddress = DT.Rows[0]["Address"].ToString(); _ReceiverAddressesID = value; } } else { ReceiverAddress = MyORIS_Tools.GetValue("[Address]", "[OA_DebitorCreditor]", "[OA_DebitorCreditorID]=" + _ReceiverID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans); }; DT = null; } }
        private int _OA_StatusID;
        /// <summary>
        /// Setting the status by ID looks up its name in OA_Status; an unknown ID clears both and
        /// is reported unless it is 0.
        /// </summary>
        public int OA_StatusID
        {
            get { return _OA_StatusID; }
            set
            {
                DataTable DT = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_Status] WHERE [OA_StatusID]=" + value.ToString(), DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DT.Rows.Count > 0)
                {
                    // Known ID: the name is kept for display.
                    _OA_StatusID = value;
                    _Status = DT.Rows[0]["Name"].ToString();
                }
                else
                {
                    _OA_StatusID = 0;
                    _Status = "";
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " [OA_StatusID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
                DT = null;
            }
        }
        private string _Status;
        /// <summary>
        /// Setting the status by name looks up its ID; an unknown name clears both and is reported
        /// unless blank.
        /// </summary>
        public string Status
        {
            get { return _Status; }
            set
            {
                DataTable DT = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_StatusID] FROM [OA_Status] WHERE [Name]=N'" + value.Replace("'", "''") + "'", DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DT.Rows.Count > 0)
                {
                    _OA_StatusID = MyORIS_Tools.GetIntValue(DT.Rows[0]["OA_StatusID"].ToString());
                    _Status = value;
                }
                else
                {
                    // Goes through the OA_StatusID setter with 0, which queries again, finds
                    // nothing and clears without an error.
                    OA_StatusID = 0;
                    _Status = "";
                    if (value != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Status</T>=[" + value + "]", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
                DT = null;
            }
        }
        private int _OA_CostCentreID;
        /// <summary>
        /// Sets the document cost centre by ID. Values below 1 clear it without a query and without
        /// recomputing prime costs. A found centre triggers a prime cost recomputation only when
        /// the ID actually changed, since GetPrimeCost filters balances by this centre.
        /// </summary>
        public int OA_CostCentreID
        {
            get { return _OA_CostCentreID; }
            set
            {
                if (value < 1)
                {
                    _OA_CostCentreID = 0;
                    _CostCentreName = "";
                    return;
                }
                DataTable DT = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_CostCentre] WHERE [OA_CostCentreID]=" + value.ToString(), DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DT.Rows.Count > 0)
                {
                    // The change flag is reset each time; only a different ID triggers the
                    // recomputation below.
                    CostCentreHasBeenChenged = false;
                    if (_OA_CostCentreID != value)
                    {
                        CostCentreHasBeenChenged = true;
                    }
                    _OA_CostCentreID = value;
                    _CostCentreName = DT.Rows[0]["Name"].ToString();
                    if (CostCentreHasBeenChenged)
                    {
                        SetNewPrimeCosts(PrimeCostChangingReasonENUM.CostCentre);
                    }
                }
                else
                {
                    _OA_CostCentreID = 0;
                    _CostCentreName = "";
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CostCentreID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
                DT = null;
            }
        }
        private string _CostCentreName;
        /// <summary>
        /// Sets the cost centre by name. A change is detected by comparing names, and a known name
        /// recomputes prime costs when it differs from the current one.
        /// </summary>
        public string CostCentreName
        {
            get { return _CostCentreName; }
            set
            {
                DataTable DT = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_CostCentreID] FROM [OA_CostCentre] WHERE [Name]=N'" + value.Replace("'", "''") + "'", DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DT.Rows.Count > 0)
                {
                    CostCentreHasBeenChenged = false;
                    if (_CostCentreName != value)
                    {
                        CostCentreHasBeenChenged = true;
                    }
                    _OA_CostCentreID = MyORIS_Tools.GetIntValue(DT.Rows[0]["OA_CostCentreID"].ToString());
                    _CostCentreName = value;
                    if (CostCentreHasBeenChenged)
                    {
                        SetNewPrimeCosts(PrimeCostChangingReasonENUM.CostCentre);
                    }
                }
                else
                {
                    // Routes through the OA_CostCentreID setter with 0, which clears both fields
                    // in its early return, without a query or a recomputation.
                    OA_CostCentreID = 0;
                    _CostCentreName = "";
                    if (value.Trim() != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Cost centre</T>=[" + value + "]", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
                DT = null;
            }
        }
        private int _OA_CurrenciesID;
        /// <summary>
        /// Sets the document currency by ID. Values below 1 reset the currency, the rate and the
        /// fixed flag. A known currency fetches its rate for the document date and recomputes prime
        /// costs when the ID changed, because unit prime costs are divided by the rate.
        /// </summary>
        public int OA_CurrenciesID
        {
            get { return _OA_CurrenciesID; }
            set
            {
                if (value < 1)
                {
                    _OA_CurrenciesID = 0;
                    _Currency = "";
                    // With no currency the rate is 0; GetPrimeCost and SetOA_ItemsID skip their
                    // rate conversions while it is 0.
                    IsRateFixed = false;
                    _Rate = 0;
                    return;
                }
                DataTable DT = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Currency] FROM [OA_Currencies] WHERE [OA_CurrenciesID]=" + value.ToString(), DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DT.Rows.Count > 0)
                {
                    CurrencyHasbeenChanged = false;
                    if (_OA_CurrenciesID != value)
                    {
                        CurrencyHasbeenChanged = true;
                    }
                    _OA_CurrenciesID = value;
                    // The rate is fetched by currency code for _DocumentDate before _Currency is
                    // stored; GetCurrencyRate sets _Rate.
                    GetCurrencyRate(DT.Rows[0]["Currency"].ToString());
                    _Currency = DT.Rows[0]["Currency"].ToString();
                    // The register currency always has rate 1 and is never a fixed rate,
                    // overriding whatever the rate lookup returned.
                    if (_OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
                    {
                        IsRateFixed = false;
                        _Rate = 1;
                    }
                    if (CurrencyHasbeenChanged)
                    {
                        SetNewPrimeCosts(PrimeCostChangingReasonENUM.Currency);
                    }
                }
                else
                {
                    // An unknown ID leaves the previous currency and rate untouched; only non-zero
                    // values are reported.
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CurrenciesID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
                DT = null;
            }
        }
        /// <summary>
        /// Multiplies every item price by the factor from PriceCorrector and rounds to 8 decimals.
        /// Each write to Price fires OnColumnChanging, whose Price case recomputes Amount and VAT
        /// for that row and raises the totals event. Example: factor 0.25 turns price 1000 into
        /// 250, and with quantity 2 the Amount becomes 500.
        /// </summary>
        private void CorrectPrices(int FromCurrencyID, int ToCurrencyID)
        {
            foreach (DataRow CurRow in ItemsView.Rows)
            {
                CurRow["Price"] = Math.Round(MyORIS_Tools.GetDoubleValue(CurRow["Price"].ToString(), 8) * PriceCorrector(FromCurrencyID, ToCurrencyID), 8);
            }
        }
        private string _Currency;
        /// <summary>
        /// Sets the currency by code: stores the ID found for it, fetches the rate for the document
        /// date and recomputes prime costs when the code changed.
        /// </summary>
        public string Currency
        {
            get { return _Currency; }
            set
            {
                DataTable DT = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_CurrenciesID] FROM [OA_Currencies] WHERE [Currency]=N'" + value.Replace("'", "''") + "'", DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DT.Rows.Count > 0)
                {
                    // Holds the ID found for the new code.
                    int prvCurrenciesID = MyORIS_Tools.GetIntValue(DT.Rows[0]["OA_CurrenciesID"].ToString());
                    CurrencyHasbeenChanged = false;
                    if (_Currency != value)
                    {
                        CurrencyHasbeenChanged = true;
                    }
                    // Stored before the rate fetch, which uses the code passed in.
                    _OA_CurrenciesID = prvCurrenciesID;
                    GetCurrencyRate(value);
                    _Currency = value;
                    if (CurrencyHasbeenChanged)
                    {
                        SetNewPrimeCosts(PrimeCostChangingReasonENUM.Currency);
                    }
                }
                else
                {
                    // Unknown code: currency and rate stay as they were; blank input is not
                    // reported.
                    if (value.Trim() != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Currency</T>=[" + value.ToString() + "]", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
                DT = null;
            }
        }
        /// <summary>
        /// Returns the factor that converts an amount from FromCurrencyID into ToCurrencyID; an ID
        /// of 0 on either side means the register currency from OA_Parameters row 1. The same
        /// currency on both sides gives 1. From the register currency the factor is 1 / rate: the
        /// fixed _Rate when IsRateFixed, otherwise the target's rate for DocumentDate times
        /// NumberOfUnits. Example: a rate of 400 per 100 units gives 1 / 400 * 100 = 0.25. A
        /// missing rate leaves 0.
        /// </summary>
        private double PriceCorrector(int FromCurrencyID, int ToCurrencyID)
        {
            double returnValue = 0;
            int RegisterCurrencyID = 0;
            Currency NewCurrency = new Currency();

            // The register currency is read from OA_Parameters here, not taken from
            // ActiveDatabase.RegisterCurrenciesID.
            RegisterCurrencyID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("[RegisterCurrenciesID]", "[OA_Parameters]", "[OA_ParametersID]=1", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            if (ToCurrencyID == 0)
            {
                ToCurrencyID = RegisterCurrencyID;
            }
            if (FromCurrencyID == 0)
            {
                FromCurrencyID = RegisterCurrencyID;
            }
            // Same currency: factor 1, no rate lookup.
            if (FromCurrencyID == ToCurrencyID)
            {
                returnValue = 1;
            }
            else if (FromCurrencyID == RegisterCurrencyID)
            {
                // A fixed rate is a single per-unit value, so no NumberOfUnits scaling applies; a
                // fixed rate of 0 leaves the factor at 0.
                if (IsRateFixed)
                {
                    if (_Rate != 0)
                    {
                        returnValue = 1 / _Rate;
                    }
                }
                else
                {
                    double tmpSrcRate = NewCurrency.GetRate(ToCurrencyID, DocumentDate, ActiveDatabase);
                    if (tmpSrcRate != 0)
                    {
                        // A rate of 0 leaves the factor at 0 before the units scaling.
                        returnValue = 1 / tmpSrcRate;
                    }
                    if (NewCurrency.NumberOfUnits != 0)
                    {
                        returnValue = returnValue * NewCurrency.NumberOfUnits;
                    }
                }
            }
            else if (ToCurrencyID == RegisterCurrencyID)
            {
                // Into the register currency the factor is the source rate per single unit: a rate
                // of 400 per 100 units gives 4, so 250 becomes 1000.
                returnValue = NewCurrency.GetRate(FromCurrencyID, DocumentDate, ActiveDatabase);
                if (NewCurrency.NumberOfUnits != 0)
                {
                    returnValue = returnValue / NewCurrency.NumberOfUnits;
                }
            }
            else if (IsRateFixed)
            {
                // Between two foreign currencies with a fixed document rate, the source currency's
                // rate is divided by _Rate and then by the NumberOfUnits read after that GetRate
                // call.
                if (_Rate != 0)
                {
                    returnValue = NewCurrency.GetRate(FromCurrencyID, DocumentDate, ActiveDatabase) / _Rate;
                }
                if (NewCurrency.NumberOfUnits != 0)
                {
                    returnValue = returnValue / NewCurrency.NumberOfUnits;
                }
            }
            else
            {
                // Between two foreign currencies without a fixed rate, each rate is divided by the
                // NumberOfUnits read right after its GetRate call, and the source value is divided
                // by the target value.
                double tmpSrcRate = NewCurrency.GetRate(ToCurrencyID, DocumentDate, ActiveDatabase);
                if (NewCurrency.NumberOfUnits != 0)
                {
                    tmpSrcRate = tmpSrcRate / NewCurrency.NumberOfUnits;
                }
                if (tmpSrcRate != 0)
                {
                    returnValue = NewCurrency.GetRate(FromCurrencyID, DocumentDate, ActiveDatabase) / tmpSrcRate;
                }
                if (NewCurrency.NumberOfUnits != 0)
                {
                    returnValue = returnValue / NewCurrency.NumberOfUnits;
                }
            }
            // The temporary Currency object is disposed before returning.
            NewCurrency.Dispose();
            NewCurrency = null;
            return returnValue;
        }
        private double _Rate;
        /// <summary>
        /// Plain rate: the setter neither sets IsRateFixed nor reprices items, so a caller that
        /// fixes a rate also sets IsRateFixed itself.
        /// </summary>
        public double Rate
        {
            get { return _Rate; }
            // Assigning the same value does nothing.
            set { if (_Rate != value) { _Rate = value; } }
        }
        private double _Amount;
        /// <summary>
        /// Every read recomputes Amount, VAT and Excise from the current item rows and overwrites
        /// all three fields; the totals stored in the loaded row last only until the first read of
        /// any of these properties.
        /// </summary>
        public double Amount
        {
            get
            {
                // The fields are passed by ref, so the sums land directly in them.
                this.CalculateAmountAndExpenceSums(ref _Amount, ref _VAT, ref _Excise);
                return _Amount;
            }
        }
        private double _VAT;
        /// <summary>
        /// Same recomputation as Amount; reading VAT also refreshes _Amount and _Excise.
        /// </summary>
        public double VAT
        {
            get
            {
                this.CalculateAmountAndExpenceSums(ref _Amount, ref _VAT, ref _Excise);
                return _VAT;
            }
        }
        private double _Excise;
        /// <summary>
        /// Same recomputation; all three totals always come from ItemsView.
        /// </summary>
        public double Excise
        {
            get
            {
                this.CalculateAmountAndExpenceSums(ref _Amount, ref _VAT, ref _Excise);
                return _Excise;
            }
        }
        /// <summary>
        /// When true, DocumentDate changes keep the rate, and the entries built by
        /// CreateTransactionEntries carry Is rate fixed and Rate for a foreign currency. Load and
        /// save force it to false for the register currency.
        /// </summary>
        public bool IsRateFixed;
        //---10-Ըստ անհրաժեշտության
        public int OA_TransactionTypesID;
        //---11-Փաստաթղթի հիմնավորումը
        public string DocumentComment;
        private int _DocumentNumber;
        /// <summary>
        /// Numeric document number, unique per year and operation type as issued by
        /// GetNewNumericDocumentNumber.
        /// </summary>
        public int DocumentNumber
        {
            get { return _DocumentNumber; }
            set
            {
                // The text number follows the numeric one only while it still reads as the old
                // number. Example: old number 7 with text 7, new number 8, gives text 8. A text
                // the user changed so that GetIntValue no longer yields 7 is kept as typed.
                if (MyORIS_Tools.GetIntValue(_TransactionDocumentNumber) == _DocumentNumber)
                {
                    // The text number is rewritten before the numeric field changes, because the
                    // check above compares it with the old numeric value.
                    _TransactionDocumentNumber = value.ToString();
                }
                _DocumentNumber = value;
            }
        }
        private string _TransactionDocumentNumber;
        public string TransactionDocumentNumber
        {
            get { return _TransactionDocumentNumber; }
            // Line breaks are removed so the text stays on one line;
            // AlreadyExistsNumericDocumentNumber compares this text and error messages show it.
            set { _TransactionDocumentNumber = value.Replace(Environment.NewLine, ""); }
        }
        //---Accounts------------------------------------------------------------------------------
        private int _OA_ParentAccountForBuyerID;
        /// <summary>
        /// Fallback parent account for the buyer, used when the chosen partner has no account of
        /// its own. It is updated by a successful explicit set of the parent account and by
        /// FillAccountsProps from the system option.
        /// </summary>
        private int _OA_ParentAccountForBuyerIDSaved;
        /// <summary>
        /// Sets the buyer's parent account by ID. A known account also becomes the new fallback. An
        /// unknown non-zero ID is reported, and both fields return to the fallback. 0 clears both
        /// the account and the fallback.
        /// </summary>
        public int OA_ParentAccountForBuyerID
        {
            get { return _OA_ParentAccountForBuyerID; }
            set
            {
                _ParentAccountForBuyer = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                //Mandatory check passed
                if (_ParentAccountForBuyer != "")
                {
                    // A known account becomes the new fallback as well.
                    _OA_ParentAccountForBuyerID = value;
                    _OA_ParentAccountForBuyerIDSaved = _OA_ParentAccountForBuyerID;
                    _ParentAccountForBuyerSaved = _ParentAccountForBuyer;
                    return;
                }

                if (value != 0)
                {
                    //Mandatory check failed
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_ParentAccountForBuyerID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    // Rejected ID: the account returns to the fallback, not to 0.
                    _OA_ParentAccountForBuyerID = _OA_ParentAccountForBuyerIDSaved;
                    _ParentAccountForBuyer = _ParentAccountForBuyerSaved;
                    return;
                };

                // 0 is allowed and also clears the fallback, so later partners without their own
                // account get no parent account.
                if (value == 0)
                {
                    //Nullable
                    _OA_ParentAccountForBuyerID = 0;
                    _ParentAccountForBuyer = "";
                    _OA_ParentAccountForBuyerIDSaved = _OA_ParentAccountForBuyerID;
                    _ParentAccountForBuyerSaved = _ParentAccountForBuyer;
                }
            }
        }
        private string _ParentAccountForBuyer;
        private string _ParentAccountForBuyerSaved;
        /// <summary>
        /// Sets the buyer's parent account by its account text, trimmed, with the same rules as
        /// OA_ParentAccountForBuyerID.
        /// </summary>
        public string ParentAccountForBuyer
        {
            get { return _ParentAccountForBuyer; }
            set
            {
                // The ID is resolved first; 0 means the text matched no account.
                _OA_ParentAccountForBuyerID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                //Mandatory check passed
                if (_OA_ParentAccountForBuyerID != 0)
                {
                    _ParentAccountForBuyer = value.Trim();
                    _OA_ParentAccountForBuyerIDSaved = _OA_ParentAccountForBuyerID;
                    _ParentAccountForBuyerSaved = _ParentAccountForBuyer;
                    return;
                }
                if (value.Trim() != "")
                {
                    //Mandatory check failed
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Parent account for buyer</T>=[" + value.Trim() + "]", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    // Rejected text: the account returns to the fallback.
                    _OA_ParentAccountForBuyerID = _OA_ParentAccountForBuyerIDSaved;
                    _ParentAccountForBuyer = _ParentAccountForBuyerSaved;
                }
                else
                {
                    //Nullable
                    _OA_ParentAccountForBuyerID = 0;
                    _ParentAccountForBuyer = "";
                    _OA_ParentAccountForBuyerIDSaved = _OA_ParentAccountForBuyerID;
                    _ParentAccountForBuyerSaved = _ParentAccountForBuyer;
                }
            }
        }
        private int _OA_IncomeAccountForEqualizeID;
        /// <summary>
        /// Sets the equalize income account by ID: the ID is cleared, then restored only if the
        /// account exists, and unknown non-zero IDs are reported. FillIncomeAccs sends net income
        /// of lines with VAT to this account.
        /// </summary>
        public int OA_IncomeAccountForEqualizeID
        {
            get { return _OA_IncomeAccountForEqualizeID; }
            set
            {
                _OA_IncomeAccountForEqualizeID = 0;
                // The ID is cleared before the lookup, so an unknown ID leaves 0 and the text
                // holds the lookup result.
                _IncomeAccountForEqualize = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                //check passed
                if (_IncomeAccountForEqualize != "")
                {
                    _OA_IncomeAccountForEqualizeID = value;
                }
                else if (value != 0)
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_IncomeAccountForEqualizeID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                }
            }
        }
        private string _IncomeAccountForEqualize;
        /// <summary>
        /// Sets the equalize income account by text: the ID comes from the lookup, the text is
        /// stored only when the account is found, and unknown non-blank text is reported.
        /// </summary>
        public string IncomeAccountForEqualize
        {
            get { return _IncomeAccountForEqualize; }
            set
            {
                _OA_IncomeAccountForEqualizeID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                //Mandatory check passed
                if (_OA_IncomeAccountForEqualizeID != 0)
                {
                    _IncomeAccountForEqualize = value.Trim();
                }
                else if (value.Trim() != "")
                {
                    //Mandatory check failed
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Income account for equalize</T>=[" + value.Trim() + "]", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                }
            }
        }
        private int _OA_IncomeAccountForZeroVATID;
        /// <summary>
        /// Sets the zero-VAT income account by ID; an unknown ID leaves 0 without any report.
        /// FillIncomeAccs uses it for zero-VAT partners or items.
        /// </summary>
        public int OA_IncomeAccountForZeroVATID
        {
            get { return _OA_IncomeAccountForZeroVATID; }
            set
            {
                _OA_IncomeAccountForZeroVATID = 0;
                _IncomeAccountForZeroVAT = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                //check passed
                if (_IncomeAccountForZeroVAT != "")
                {
                    _OA_IncomeAccountForZeroVATID = value;
                }
            }
        }
        private string _IncomeAccountForZeroVAT;
        public string IncomeAccountForZeroVAT
        {
            get { return _IncomeAccountForZeroVAT; }
            set
            {
                // Goes through the ID setter, which also writes the looked-up text, and then keeps
                // the trimmed input as the text.
                OA_IncomeAccountForZeroVATID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                _IncomeAccountForZeroVAT = value.Trim();
            }
        }
        private int _OA_IncomeAccountForUntaxedID;
        /// <summary>
        /// Same pattern as the zero-VAT account, for the untaxed income account used for untaxed
        /// partners or items.
        /// </summary>
        public int OA_IncomeAccountForUntaxedID
        {
            get { return _OA_IncomeAccountForUntaxedID; }
            set
            {
                _OA_IncomeAccountForUntaxedID = 0;
                _IncomeAccountForUntaxed = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                //check passed
                if (_IncomeAccountForUntaxed != "")
                {
                    _OA_IncomeAccountForUntaxedID = value;
                }
            }
        }
        private string _IncomeAccountForUntaxed;
        public string IncomeAccountForUntaxed
        {
            get { return _IncomeAccountForUntaxed; }
            set
            {
                // Routed through the ID setter, then the trimmed input is stored.
                OA_IncomeAccountForUntaxedID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                _IncomeAccountForUntaxed = value.Trim();
            }
        }
        private int _OA_ReturnedGoodLossAccountID;
        /// <summary>
        /// Account of the stock-side main entries that CreateTransactionEntries writes per cost
        /// centre group; unknown non-zero IDs are reported.
        /// </summary>
        public int OA_ReturnedGoodLossAccountID
        {
            get { return _OA_ReturnedGoodLossAccountID; }
            set
            {
                _OA_ReturnedGoodLossAccountID = 0;
                _ReturnedGoodLossAccount = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                //check passed
                if (_ReturnedGoodLossAccount != "")
                {
                    _OA_ReturnedGoodLossAccountID = value;
                }
                else if (value != 0)
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_ReturnedGoodLossAccountID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                }
            }
        }
        private string _ReturnedGoodLossAccount;
        /// <summary>
        /// Text counterpart of OA_ReturnedGoodLossAccountID; the text is kept only when the account
        /// exists.
        /// </summary>
        public string ReturnedGoodLossAccount
        {
            get { return _ReturnedGoodLossAccount; }
            set
            {
                _OA_ReturnedGoodLossAccountID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                //Mandatory check passed
                if (_OA_ReturnedGoodLossAccountID != 0)
                {
                    _ReturnedGoodLossAccount = value.Trim();
                }
                else if (value.Trim() != "")
                {
                    //Mandatory check failed
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Returned good loss account</T>=[" + value.Trim() + "]", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                }
            }
        }
        private int _OA_PayedVATAccountID;
        /// <summary>
        /// Account debited with the total VAT of the items; CheckInputsForTransaction requires it
        /// when any line carries VAT.
        /// </summary>
        public int OA_PayedVATAccountID
        {
            get { return _OA_PayedVATAccountID; }
            set
            {
                _OA_PayedVATAccountID = 0;
                _PayedVATAccount = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                //check passed
                if (_PayedVATAccount != "")
                {
                    _OA_PayedVATAccountID = value;
                }
                else if (value != 0)
                {
                    //check failed
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_PayedVATAccountID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                }
            }
        }
        private string _PayedVATAccount;
        /// <summary>
        /// Text counterpart; stores the trimmed text only when the account is found and reports
        /// unknown non-blank input.
        /// </summary>
        public string PayedVATAccount
        {
            get { return _PayedVATAccount; }
            set
            {
                _OA_PayedVATAccountID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                //Mandatory check passed
                if (_OA_PayedVATAccountID != 0)
                {
                    _PayedVATAccount = value.Trim();
                }
                else if (value.Trim() != "")
                {
                    //Mandatory check failed
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Payed VAT account</T>=[" + value.ToString() + "]", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                }
            }
        }
        private int _OA_PayedExciseAccountID;
        /// <summary>
        /// Account debited with the total excise; required when any line carries excise.
        /// </summary>
        public int OA_PayedExciseAccountID
        {
            get { return _OA_PayedExciseAccountID; }
            set
            {
                _OA_PayedExciseAccountID = 0;
                _PayedExciseAccount = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                //check passed
                if (_PayedExciseAccount != "")
                {
                    _OA_PayedExciseAccountID = value;
                }
                else if (value != 0)
                {
                    //check failed
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_PayedExciseAccountID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                }
            }
        }
        private string _PayedExciseAccount;
        /// <summary>
        /// Text counterpart of OA_PayedExciseAccountID.
        /// </summary>
        public string PayedExciseAccount
        {
            get { return _PayedExciseAccount; }
            set
            {
                _OA_PayedExciseAccountID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                //Mandatory check passed
                if (_OA_PayedExciseAccountID != 0)
                {
                    _PayedExciseAccount = value.Trim();
                }
                else if (value.Trim() != "")
                {
                    //Mandatory check failed
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Payed excise account</T>=[" + value.ToString() + "]", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                }
            }
        }
        /// <summary>
        /// External document references kept with the transaction. Zero IDs and empty numbers are
        /// saved as NULL, Duplicate clears them, and SetVAT, SetWaybill and SetTaxDocument update
        /// them directly in the database.
        /// </summary>
        public int RS_Waybill_ID;
        public string RS_Waybill_Number;
        public int RS_VAT_ID;
        public string RS_VAT_Number;
        public int RS_TaxDocument_ID;
        public string RS_TaxDocument_Number;
        //------------List-----------------------------------------------------
        public int PageCount
        {
            // Paging information of the first list query from the last ListFillData or
            // ListRefresh; an empty query array reports 0.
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
                // Row count reported by the first list query of the last list read.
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
        /// Filled by fillAdditionalFields only when a list is read with GetRelatedTableInfo; it
        /// holds copies of the header and item tables.
        /// </summary>
        public DataSet ListDataSet;
        /// <summary>
        /// List queries: slot 0 for the header view and, with related info, slot 1 for the items
        /// view; rebuilt on each ListFillData.
        /// </summary>
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Adapters passed by reference to ReadDataFromDatabase, so they persist between list
        /// refreshes.
        /// </summary>
        private System.Data.SqlClient.SqlDataAdapter DBSqlDataAdapter;
        private System.Data.SqlServerCe.SqlCeDataAdapter DBCeSqlCeDataAdapter;
        //--------------------------------------------------------------------------
        // Total dlegates
        public delegate void TotalsChange(double _Amount, double _VAT, double _Excise);
        /// <summary>
        /// Raised with the recomputed totals after item edits and deletions; RiseTotalsEvent does
        /// nothing without a subscriber.
        /// </summary>
        public event TotalsChange TotalsChangedEvent;
        /// <summary>
        /// Convenience wrapper: reads the list without related item data into a fresh table and
        /// returns it.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable DT = new DataTable();
            this.ListFillData(pActiveDataBase, ref DT, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber);
            return DT;
        }
        /// <summary>
        /// Prepares the list queries for the header view and, when GetRelatedTableInfo is true, for
        /// the items view, then reads them through ListRefresh. It also sets the active database of
        /// this object.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool GetRelatedTableInfo = false, int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;
            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[2];
                WorkingDataTableForList = new DataTable[2];
            }
            else
            {
                MySaveDataToDatabaseForList = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[1];
                WorkingDataTableForList = new DataTable[1];
            }
            // Slot 0 reads the header view keyed by OA_TransactionsID; ListRefresh replaces the
            // filter set here with the permission-wrapped filter.
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            if (GetRelatedTableInfo)
            {
                // Related items come from the item view and are never written back.
                MySaveDataToDatabaseForList[1].TableName = "ViewOA_ReturnFromCustomerOperationItems";
                MySaveDataToDatabaseForList[1].ID_FieldName = "OA_ManagerialEntriesID";
                MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;
            }
            return this.ListRefresh(ref ListDataTable, Filter_String, SORT_String, GetRelatedTableInfo);
        }
        /// <summary>
        /// Rereads the lists with a new sort and filter. ListFillData must have run first, since it
        /// builds the query arrays.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, bool GetRelatedTableInfo = false)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // A user without read permission gets the always-false filter 1=2, which returns the
            // column layout with no rows.
            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // The caller's filter is combined with row-level permissions for the view.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }
            if (GetRelatedTableInfo)
            {
                // SQL Server Compact has no stored views, so the view's SQL text is taken from
                // OA_Views and used as a derived table. In both branches the items are those whose
                // transaction ID appears in the filtered header list.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    string ViewExpr = MyORIS_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM (" + ViewExpr + ") AS " + ViewName + " " + MyORIS_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                else
                {
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName + " " + MyORIS_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                // Items are ordered by transaction ID so each document's lines stay together.
                MySaveDataToDatabaseForList[1].ORDERBY_String = MyORIS_Tools.GlueORDERBY(IDFieldName);
            }
            // On a read failure the error is logged and the lists are read again with 1=2 and no
            // sort, so the caller still gets a table with the expected columns but no rows. The
            // empty try/catch covers the case where even that read left no table, and the method
            // still returns false.
            if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                // A second read with an always-false filter gives an empty table with the list's
                // columns.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                {
                }
                return false;
            }
            // On success the caller receives the working table itself, not a copy.
            ListDataTable = WorkingDataTableForList[0];
            if (GetRelatedTableInfo)
            {
                this.fillAdditionalFields(ref ListDataTable);
            }
            return true;
        }
        /// <summary>
        /// Names the two working tables and adds copies of them to a new DataSet, so ListDataSet
        /// does not depend on the working tables afterwards.
        /// </summary>
        private void fillAdditionalFields(ref DataTable ListDataTable)
        {
            ListDataSet = new DataSet();
            // Fixed table names identify the two tables inside ListDataSet.
            WorkingDataTableForList[0].TableName = "ReturnFromCustomerOperations";
            WorkingDataTableForList[1].TableName = "ReturnFromCustomerOperationsItems";
            ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy());

        }
        /// <summary>
        /// Refreshes one record of a list table from the database by its ID, using this object's ID
        /// field name.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, this.IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        /// <summary>
        /// Loads an existing document for editing, including its Transaction object; with
        /// pIgnoreError false a missing record is also reported.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        /// <summary>
        /// Same as Get.
        /// </summary>
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        /// <summary>
        /// Resolves this operation's transaction type from its GUID and stores it in
        /// OA_TransactionTypesID. Without a matching type nothing can be numbered or saved, so an
        /// error is logged and false returned.
        /// </summary>
        private bool GetTransactionTypeForReturnFromCustomerOperation()
        {
            OA_TransactionTypesID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_TransactionTypesID", "OA_TransactionTypes", "[GUID]=N'" + GUID + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
            if (OA_TransactionTypesID == 0)
            {
                ActiveDatabase.ErrorAdd(0, "Can not get data!", "Unable to define transaction type for ReturnFromCustomer operations ([GUID]='" + GUID + "') !", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads a document in steps. Optionally the Transaction object comes first, then the
        /// fields are reset and read permission checked. Five queries are read in one batch, the
        /// header and item tables bound and the item handlers hooked. Last, the header fields are
        /// copied, display names filled from the view and the system options read.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetBOTransaction = true, bool pIgnoreError = true)
        {
            if (GetBOTransaction)
            {
                // Delete and Get load the Transaction with the same ID; Duplicate skips this so
                // the copy starts with a new Transaction.
                if (BOTransaction.Get(_ID, ActiveDatabase, pIgnoreError) == false)
                {
                    return false;
                }
            }
            // Set before ClearPublicVariables, which keeps _ID except in insert mode.
            UpdateAction = pUpdateAction;
            // Fields absent from the row start from defaults; this also reloads the owner.
            this.ClearPublicVariables();
            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
            {
                // No read permission: nothing is loaded and the reset fields remain.
                return false;
            }
            MyORIS_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);
            // Slot 0: the header row of OA_Transactions with the columns of SQLSelectForUpdate,
            // checked against the view's permissions.
            MySaveDataToDatabase[0].TableName = TableName; MySaveDataToDatabase[0].ID_FieldName = IDFieldName; MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate; MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID; MySaveDataToDatabase[0].ViewForPermission = ViewName;
            // Slot 1: the editable item lines from the item view, ordered by SequenceNumber;
            // display only, never written.
            MySaveDataToDatabase[1].TableName = "ViewOA_ReturnFromCustomerOperationItems"; MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID"; MySaveDataToDatabase[1].WHERE_String = "WHERE OA_TransactionsID = " + _ID; MySaveDataToDatabase[1].ORDERBY_String = "SequenceNumber"; MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            // Slot 2: the OA_ManagerialEntries rows that are actually saved, kept in step with
            // slot 1 by Fill_ItemsDataTable.
            MySaveDataToDatabase[2].TableName = "OA_ManagerialEntries"; MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID"; MySaveDataToDatabase[2].WHERE_String = "WHERE OA_TransactionsID = " + _ID; MySaveDataToDatabase[2].ViewForPermission = "ViewOA_ReturnFromCustomerOperationItems";
            // Slot 3: the header view row, source of display names such as buyer code and account
            // texts.
            MySaveDataToDatabase[3].TableName = ViewName; MySaveDataToDatabase[3].WHERE_String = "WHERE " + IDFieldName + " = " + _ID; MySaveDataToDatabase[3].TableIsNotForUpdate = true;
            // Slot 4: all options of the 'Return from customer operations' section, consumed by
            // FillAccountsProps.
            MySaveDataToDatabase[4].SQL_SELECT_String = "SELECT [A].[KeyName],[A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Return from customer operations'"; MySaveDataToDatabase[4].TableIsNotForUpdate = true;
            if (MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            // The three tables are the same objects as in WorkingDataTable, so SetProperties and
            // Fill_ItemsDataTable write straight into the rows that SaveOneToManyDataToDatabase
            // later saves.
            DataTable_ = WorkingDataTable[0];
            ItemsView = WorkingDataTable[1];
            ItemsDataTable = WorkingDataTable[2];
            // The item handlers keep amounts, VAT, excise, prime cost, sequence numbers and totals
            // consistent while the user edits ItemsView.
            ItemsView.TableNewRow += new DataTableNewRowEventHandler(this.OnTableNewRow);
            ItemsView.ColumnChanging += new DataColumnChangeEventHandler(this.OnColumnChanging);
            ItemsView.RowDeleted += new DataRowChangeEventHandler(this.OnRowDelete);
            // A missing header row is reported only when the caller asked for errors; the load
            // fails either way.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!(pIgnoreError))
                {
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                }
                return false;
            }
            // A NULL date keeps the server date set by ClearPublicVariables. The loaded date is
            // also remembered as InitDocumentDate for the numbering rules in DocumentDate.
            if (!(System.DBNull.Value.Equals(DataTable_.Rows[0]["DocumentDate"])))
            {
                _DocumentDate = MyORIS_Tools.GetDateTimeValue((System.DateTime)DataTable_.Rows[0]["DocumentDate"], true);
                InitDocumentDate = _DocumentDate;
            }
            // A NULL due date keeps the empty state set by ClearPublicVariables.
            if (!(System.DBNull.Value.Equals(DataTable_.Rows[0]["DueDate"])))
            {
                IsDueDateNULL = false;
                DueDate = MyORIS_Tools.GetDateTimeValue((System.DateTime)DataTable_.Rows[0]["DueDate"], true);
            }
            // Address texts are trimmed as they are loaded.
            ReceiverAddress = DataTable_.Rows[0]["ReceiverAddress"].ToString().Trim();
            _ReceiverAddressesID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["SupplierAddressID"].ToString().Trim());
            Supplier = DataTable_.Rows[0]["Supplier"].ToString().Trim();
            SupplierAddress = DataTable_.Rows[0]["SupplierAddress"].ToString().Trim();
            _SupplierAddressesID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["ReceiverAddressID"].ToString().Trim());
            _OA_CostCentreID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostCentreID"].ToString().Trim());
            _Amount = MyORIS_Tools.GetDoubleValue(DataTable_.Rows[0]["Amount"].ToString().Trim(), 8);
            _OA_CurrenciesID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_CurrenciesID"].ToString().Trim());
            // A document without a currency is treated as being in the register currency.
            if (_OA_CurrenciesID == 0)
            {
                _OA_CurrenciesID = ActiveDatabase.RegisterCurrenciesID;
                _Currency = ActiveDatabase.RegisterCurrency;
            }
            _Rate = MyORIS_Tools.GetDoubleValue(DataTable_.Rows[0]["Rate"].ToString().Trim(), 8);
            IsRateFixed = MyORIS_Tools.GetBooleanValue(DataTable_.Rows[0]["IsRateFixed"].ToString().Trim());
            // The register currency always has rate 1 and no fixed rate, whatever the row holds.
            if (_OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
            {
                IsRateFixed = false;
                _Rate = 1;
            }
            // The stored transaction type is taken as is here; SetProperties replaces it from the
            // GUID on save.
            OA_TransactionTypesID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_TransactionTypesID"].ToString().Trim());
            DocumentComment = DataTable_.Rows[0]["DocumentComment"].ToString().Trim();
            // Numeric and text numbers are loaded into their backing fields separately, so the
            // DocumentNumber sync rule does not run here.
            _DocumentNumber = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["NumericDocumentNumber"].ToString().Trim());
            _TransactionDocumentNumber = DataTable_.Rows[0]["DocumentNumber"].ToString().Trim();
            // Remembered for the DocumentDate setter, which restores it when the date returns to
            // the original year.
            InitDocumentNumber = DocumentNumber;
            // Account IDs are loaded raw; their texts come from the view row below, and
            // FillAccountsProps leaves them alone on load.
            _OA_ParentAccountForBuyerID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_ParentAccountForBuyerID"].ToString().Trim());

            _OA_IncomeAccountForEqualizeID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_IncomeAccountForEqualizeID"].ToString().Trim());
            _OA_IncomeAccountForZeroVATID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_IncomeAccountForZeroVATID"].ToString());
            _OA_IncomeAccountForUntaxedID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_IncomeAccountForUntaxedID"].ToString());
            _OA_ReturnedGoodLossAccountID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_ReturnedGoodLossAccountID"].ToString().Trim());
            _OA_PayedVATAccountID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_PayedVATAccountID"].ToString().Trim());
            _OA_PayedExciseAccountID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_PayedExciseAccountID"].ToString().Trim());
            // The ID is taken back from the row itself.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
            _BuyerID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["BuyerID"].ToString().Trim());
            _ReceiverID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["ReceiverID"].ToString().Trim());
            RS_Waybill_ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["RS_Waybill_ID"].ToString());
            RS_Waybill_Number = MyORIS_Tools.GetStringValue(DataTable_.Rows[0]["RS_Waybill_Number"].ToString());
            RS_VAT_ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["RS_VAT_ID"].ToString());
            RS_VAT_Number = MyORIS_Tools.GetStringValue(DataTable_.Rows[0]["RS_VAT_Number"].ToString());
            RS_TaxDocument_ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["RS_TaxDocument_ID"].ToString());
            RS_TaxDocument_Number = MyORIS_Tools.GetStringValue(DataTable_.Rows[0]["RS_TaxDocument_Number"].ToString());
            _VAT = MyORIS_Tools.GetDoubleValue(DataTable_.Rows[0]["VAT"].ToString().Trim(), 8);
            _Excise = MyORIS_Tools.GetDoubleValue(DataTable_.Rows[0]["Excise"].ToString().Trim(), 8);
            _OwnerVATType = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OwnerVATType"].ToString().Trim());
            _DebitorCreditorVATType = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["DebitorCreditorVATType"].ToString().Trim());
            _OA_StatusID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_StatusID"].ToString());

            // If the view found no row for this transaction, it is queried again with adjusted SQL
            // before the display names are read.
            ForceGetProperties(GUID, OA_TransactionTypesID, WorkingDataTable[3], _ID);
            if (WorkingDataTable[3].Rows.Count > 0)
            {
                // Display texts come from the view row and the IDs above from the table row, so
                // both are filled without a lookup per field.
                _DocumentalConfirm = MyORIS_Tools.GetBooleanValue(WorkingDataTable[3].Rows[0]["Documental confirm"].ToString().Trim());
                _BuyerCode = WorkingDataTable[3].Rows[0]["Buyer code"].ToString().Trim();
                _BuyerName = WorkingDataTable[3].Rows[0]["Buyer name"].ToString().Trim();
                _ReceiverCode = WorkingDataTable[3].Rows[0]["Receiver code"].ToString().Trim();
                _ReceiverName = WorkingDataTable[3].Rows[0]["Receiver name"].ToString().Trim();
                _CostCentreName = MyORIS_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Cost centre"].ToString().Trim());
                _Status = MyORIS_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Status"].ToString());
                _Currency = MyORIS_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Currency"].ToString().Trim());
                _ParentAccountForBuyer = MyORIS_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Parent account for a buyer"].ToString().Trim());
                _IncomeAccountForEqualize = MyORIS_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Income account for equalize"].ToString().Trim());
                _IncomeAccountForZeroVAT = MyORIS_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Incomes account for zero VAT return"].ToString());
                _IncomeAccountForUntaxed = MyORIS_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Incomes account for untaxed return"].ToString());
                _ReturnedGoodLossAccount = MyORIS_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Returned good loss account"].ToString().Trim());
                _PayedVATAccount = MyORIS_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Payed VAT account"].ToString().Trim());
                _PayedExciseAccount = MyORIS_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Payed excise account"].ToString().Trim());
            }
            // On load the stored accounts are kept; only the options and the fallback parent
            // account are read.
            if (FillAccountsProps(WorkingDataTable[4], true) == false) { return false; };

            return true;

        }
        /// <summary>
        /// Fallback for a transaction that the view does not return. The view's SQL text from
        /// OA_Views is expected to contain this operation's GUID. Here that GUID is replaced by the
        /// GUID of the stored transaction type, or, when the type yields no GUID, an OR admits
        /// transactions without a type. The result is read for this transaction ID only.
        /// </summary>
        private void ForceGetProperties(string OperationGUID, int OA_TransactionTypeID, DataTable ViewItemsDatatable, int TransactionsID)
        {
            // Runs only when the view returned no row and the transaction exists.
            if (ViewItemsDatatable.Rows.Count != 0 || TransactionsID == 0) return;
            string ViewExpr = MyORIS_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
            string OperationGUIDOfView = MyORIS_Tools.GetValue("[GUID]", "[OA_TransactionTypes]", " [OA_TransactionTypesID] =" + OA_TransactionTypeID, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
            if (OperationGUIDOfView.Trim() == "")
            {
                ViewExpr = ViewExpr + " OR [OA_Transactions].[OA_TransactionTypesID] IS NULL";
            }
            else
            {
                // Replacing the GUID text makes the view select transactions of the stored type.
                ViewExpr = ViewExpr.Replace(OperationGUID, OperationGUIDOfView);
            }
            // Fills the same table the view query filled, so the display names are read from it as
            // usual.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM (" + ViewExpr + ") AS " + ViewName + " WHERE " + ViewName + ".OA_TransactionsID=" + TransactionsID, ViewItemsDatatable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
        }
        /// <summary>
        /// Starts a new, empty document in insert mode with a fresh number and default accounts
        /// from the system options.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties(true);
        }
        /// <summary>
        /// Creates an unsaved copy of an existing document. The source is loaded without its
        /// Transaction, a new Transaction is started, and everything that identifies the original
        /// is reset, so Update later inserts a new document.
        /// </summary>
        public bool Duplicate(DataBase pActiveDataBase, int pID, bool SetCurrentDate = true)
        {
            ActiveDatabase = pActiveDataBase;
            _ID = pID;
            // Loaded in update mode without the source's Transaction; a failure stops the copy.
            if (GetProperties(ActionTypeENUM.ActionType_Update, false) == false) { return false; }
            // A new Transaction gives the copy its own entries and ID on save.
            BOTransaction.AddNew(ActiveDatabase, false);
            if (SetCurrentDate)
            {
                // Date part only, unlike ClearPublicVariables, which keeps the server time.
                _DocumentDate = MyTools.GetServerDateTime(ActiveDatabase).Date;
            }
            // Numbered for the year of the date now in effect, through the DocumentNumber setter,
            // so the text number follows when it matched the old number.
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);
            // The copy starts unconfirmed.
            _DocumentalConfirm = false;
            RS_Waybill_ID = 0;
            RS_Waybill_Number = "";
            RS_VAT_ID = 0;
            RS_VAT_Number = "";
            RS_TaxDocument_ID = 0;
            RS_TaxDocument_Number = "";
            // ID 0 marks the document as not yet saved.
            _ID = 0;
            // Insert mode is what IsActionEnable and CheckProperties receive in Update.
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            // Item rows lose their IDs, so Fill_ItemsDataTable drops the old mirror rows and adds
            // every line as new.
            ClearIDs(ItemsView, "OA_ManagerialEntriesID");
            ClearIDs(ItemsDataTable, "OA_ManagerialEntriesID");
            return true;
        }
        /// <summary>
        /// Sets the given ID column to NULL in every row, then accepts the changes so the cleared
        /// IDs become the rows' baseline rather than pending edits.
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
        /// Resets every document field to defaults for the current owner and server time; both new
        /// and loaded documents go through it before their own values are applied.
        /// </summary>
        private void ClearPublicVariables()
        {
            // The owner supplies the default supplier name, address and VAT type below.
            MyOwner.Get(ActiveDatabase, true);
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                // For update or delete the caller already set _ID, and it must survive the reset.
                _ID = 0;
            }
            // Server date and time become the default document date and due date.
            _DocumentDate = MyTools.GetServerDateTime(ActiveDatabase);
            InitDocumentDate = _DocumentDate;
            Supplier = MyOwner.Name;
            SupplierAddress = MyOwner.Address; _SupplierAddressesID = 0;
            _BuyerID = 0; _BuyerCode = ""; _BuyerName = "";
            _ReceiverID = 0; _ReceiverCode = ""; _ReceiverName = ""; ReceiverAddress = ""; _ReceiverAddressesID = 0;
            _OA_CostCentreID = 0; _CostCentreName = "";
            _OA_StatusID = 0; _Status = "";
            _OA_CurrenciesID = 0; _Currency = "";
            _OA_ParentAccountForBuyerID = 0; _ParentAccountForBuyer = "";
            _OA_ParentAccountForBuyerIDSaved = 0; _ParentAccountForBuyerSaved = "";
            _OA_IncomeAccountForEqualizeID = 0; _IncomeAccountForEqualize = "";
            _OA_IncomeAccountForZeroVATID = 0; _IncomeAccountForZeroVAT = "";
            _OA_IncomeAccountForUntaxedID = 0; _IncomeAccountForUntaxed = "";
            _OA_ReturnedGoodLossAccountID = 0; _ReturnedGoodLossAccount = "";
            _OA_PayedVATAccountID = 0; _PayedVATAccount = "";
            _OA_PayedExciseAccountID = 0; _PayedExciseAccount = "";
            // No currency yet, so rate 0 and not fixed; PrepareNewProperties and the load path set
            // the currency afterwards.
            IsRateFixed = false; _Rate = 0;
            _Amount = 0; _VAT = 0; _Excise = 0;
            OA_TransactionTypesID = 0;
            DocumentComment = "";
            _DocumentNumber = 0; _TransactionDocumentNumber = "";
            // DueDate gets a value through its setter, which clears IsDueDateNULL; the flag is set
            // back right after, so a new document has no due date until one is assigned.
            DueDate = _DocumentDate;
            IsDueDateNULL = true;
            RS_Waybill_ID = 0; RS_Waybill_Number = "";
            RS_VAT_ID = 0; RS_VAT_Number = "";
            RS_TaxDocument_ID = 0; RS_TaxDocument_Number = "";
            _DocumentalConfirm = false;
            // The owner's VAT type feeds the VAT rate and income account rules.
            _OwnerVATType = (int)MyOwner.VATType;
            _DebitorCreditorVATType = 0;
        }

        /// <summary>
        /// Prepares a new document: a new Transaction, insert mode, reset fields and a number for
        /// the current server date. It then reads the same five query slots with ID 0, so the
        /// tables arrive with their columns but no saved data; slot 3 reads defaults from the
        /// parameters view and slot 4 the system options.
        /// </summary>
        private bool PrepareNewProperties(bool GetByID)
        {
            // A new Transaction object starts empty for the new document.
            BOTransaction.AddNew(ActiveDatabase, false);
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            this.ClearPublicVariables();
            // Numbered after the reset, so it uses the server date just set.
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);
            MyORIS_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);
            MySaveDataToDatabase[0].TableName = TableName; MySaveDataToDatabase[0].ID_FieldName = IDFieldName; MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate; MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0"; MySaveDataToDatabase[0].ViewForPermission = ViewName;
            MySaveDataToDatabase[1].TableName = "ViewOA_ReturnFromCustomerOperationItems"; MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID"; MySaveDataToDatabase[1].WHERE_String = "WHERE OA_ManagerialEntriesID = 0"; MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[2].TableName = "OA_ManagerialEntries"; MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID"; MySaveDataToDatabase[2].WHERE_String = "WHERE OA_ManagerialEntriesID = 0"; MySaveDataToDatabase[2].ViewForPermission = "ViewOA_ReturnFromCustomerOperationItems";
            MySaveDataToDatabase[3].TableName = "ViewOA_ParametersBrief"; MySaveDataToDatabase[3].ID_FieldName = "OA_ParametersID"; MySaveDataToDatabase[3].WHERE_String = "WHERE OA_ParametersID = 1"; MySaveDataToDatabase[3].TableIsNotForUpdate = true;
            MySaveDataToDatabase[4].SQL_SELECT_String = "SELECT [A].[KeyName],[A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Return from customer operations'"; MySaveDataToDatabase[4].TableIsNotForUpdate = true;
            // Mode 0 is the insert-style read noted in fillDebCredAndParentAccInfo.
            if (MyORIS_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            ItemsView = WorkingDataTable[1];
            ItemsDataTable = WorkingDataTable[2];
            ItemsView.TableNewRow += new DataTableNewRowEventHandler(this.OnTableNewRow);
            ItemsView.ColumnChanging += new DataColumnChangeEventHandler(this.OnColumnChanging);
            ItemsView.RowDeleted += new DataRowChangeEventHandler(this.OnRowDelete);
            // Defaults for a new document: the parameters' cost centre, the register currency with
            // rate 1, and the owner as supplier.
            if (WorkingDataTable[3].Rows.Count > 0)
            {
                _OA_CostCentreID = MyORIS_Tools.GetIntValue(WorkingDataTable[3].Rows[0]["OA_CostCentreID"].ToString());
                _CostCentreName = WorkingDataTable[3].Rows[0]["Cost centre name"].ToString();
                _OA_CurrenciesID = MyORIS_Tools.GetIntValue(WorkingDataTable[3].Rows[0]["RegisterCurrenciesID"].ToString());
                _Currency = WorkingDataTable[3].Rows[0]["Register currency"].ToString();
                _Rate = 1;
                Supplier = WorkingDataTable[3].Rows[0]["Owner name"].ToString().Trim();
                SupplierAddress = WorkingDataTable[3].Rows[0]["Owner Address"].ToString().Trim();
            }
            // For a new document the account texts come from the system options and are then
            // resolved to IDs.
            if (FillAccountsProps(WorkingDataTable[4], false) == false) { return false; };
            return true;
        }
        /// <summary>
        /// Applies the 'Return from customer operations' options: account texts only when
        /// OmmitAccount is false, the entry reflection and prime cost maintenance switches, and the
        /// fallback parent account. On load it then resolves only the fallback; for a new document
        /// it resolves all account texts in one query.
        /// </summary>
        private bool FillAccountsProps(DataTable ParDT, bool OmmitAccount = false)
        {
            // At least one option row is required; without it the error is logged with the options
            // query text and the call fails.
            if (ParDT.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51208, "", "", MySaveDataToDatabase[4].SQL_SELECT_String, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }

            // Options are matched by exact key name; unknown keys are ignored, and a missing key
            // leaves its field as reset.
            foreach (DataRow DR in ParDT.Rows)
            {
                if (OmmitAccount == false)
                {
                    if (DR["KeyName"].ToString() == "Parent account for buyer")
                    {
                        _ParentAccountForBuyer = DR["ValueString"].ToString().Trim();
                    }
                    if (DR["KeyName"].ToString() == "Income account for equalize")
                    {
                        _IncomeAccountForEqualize = DR["ValueString"].ToString().Trim();
                    }
                    if (DR["KeyName"].ToString() == "Incomes account for zero VAT return")
                    {
                        _IncomeAccountForZeroVAT = DR["ValueString"].ToString().Trim();
                    }
                    if (DR["KeyName"].ToString() == "Incomes account for untaxed return")
                    {
                        _IncomeAccountForUntaxed = DR["ValueString"].ToString().Trim();
                    }
                    if (DR["KeyName"].ToString() == "Returned good loss account")
                    {
                        _ReturnedGoodLossAccount = DR["ValueString"].ToString().Trim();
                    }
                    if (DR["KeyName"].ToString() == "Payed VAT account")
                    {
                        _PayedVATAccount = DR["ValueString"].ToString().Trim();
                    }
                    if (DR["KeyName"].ToString() == "Payed excise account")
                    {
                        _PayedExciseAccount = DR["ValueString"].ToString().Trim();
                    }
                }
                if (DR["KeyName"].ToString() == "Always reflect information in accounting entries after performing a managerial operation")
                {
                    ReflectInformationInEntries = MyORIS_Tools.GetBooleanValue(DR["ValueString"].ToString());
                }
                // This option overrides the default true of AllowPrimeCostMaintenance.
                if (DR["KeyName"].ToString() == "Allow items prime cost maintenance") { AllowPrimeCostMaintenance = MyORIS_Tools.GetBooleanValue(DR["ValueString"].ToString()); }
                // Always read, so loaded documents also know the fallback parent account.
                if (DR["KeyName"].ToString() == "Parent account for buyer")
                {
                    _ParentAccountForBuyerSaved = DR["ValueString"].ToString().Trim();
                }
            }
            if (OmmitAccount)
            {
                // The fallback text is resolved to an ID; an unknown text gives 0.
                _OA_ParentAccountForBuyerIDSaved = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + _ParentAccountForBuyerSaved.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                return true;
            }
            DataTable DT = new DataTable();
            // All seven account texts go into one IN list, each with its quotes doubled; a query
            // failure logs an error and fails the call.
            if (MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID],[Account] FROM [OA_Accounts] WHERE [Account] IN (N'" + _ParentAccountForBuyer.Trim().Replace("'", "''") + "',N'" + _IncomeAccountForEqualize.Trim().Replace("'", "''") + "',N'" + _IncomeAccountForZeroVAT.Trim().Replace("'", "''") + "',N'" + _IncomeAccountForUntaxed.Trim().Replace("'", "''") + "',N'" + _ReturnedGoodLossAccount.Trim().Replace("'", "''") + "',N'" + _PayedVATAccount.Trim().Replace("'", "''") + "',N'" + _PayedExciseAccount.Trim().Replace("'", "''") + "')", DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                DT = null;
                return false;
            }

            // Each found account is matched back to every field with the same text, so two options
            // naming one account both get its ID; texts that match no account leave their IDs at
            // 0.
            foreach (DataRow DR in DT.Rows)
            {
                if (DR["Account"].ToString() == _ParentAccountForBuyer)
                {
                    _OA_ParentAccountForBuyerID = MyORIS_Tools.GetIntValue(DR["OA_AccountsID"].ToString());
                    _OA_ParentAccountForBuyerIDSaved = _OA_ParentAccountForBuyerID;
                }
                if (DR["Account"].ToString() == _IncomeAccountForEqualize)
                {
                    _OA_IncomeAccountForEqualizeID = MyORIS_Tools.GetIntValue(DR["OA_AccountsID"].ToString());
                }
                if (DR["Account"].ToString() == _IncomeAccountForZeroVAT)
                {
                    _OA_IncomeAccountForZeroVATID = MyORIS_Tools.GetIntValue(DR["OA_AccountsID"].ToString());
                }
                if (DR["Account"].ToString() == _IncomeAccountForUntaxed)
                {
                    _OA_IncomeAccountForUntaxedID = MyORIS_Tools.GetIntValue(DR["OA_AccountsID"].ToString());
                }
                if (DR["Account"].ToString() == _ReturnedGoodLossAccount)
                {
                    _OA_ReturnedGoodLossAccountID = MyORIS_Tools.GetIntValue(DR["OA_AccountsID"].ToString());
                }
                if (DR["Account"].ToString() == _PayedVATAccount)
                {
                    _OA_PayedVATAccountID = MyORIS_Tools.GetIntValue(DR["OA_AccountsID"].ToString());
                }
                if (DR["Account"].ToString() == _PayedExciseAccount)
                {
                    _OA_PayedExciseAccountID = MyORIS_Tools.GetIntValue(DR["OA_AccountsID"].ToString());
                }
            }
            DT = null;
            return true;
        }
        /// <summary>
        /// Returns the next number for this operation type in the calendar year of the given date:
        /// the highest NumericDocumentNumber in that year plus 1, so 41 gives 42. It also refreshes
        /// OA_TransactionTypesID.
        /// </summary>
        public int GetNewNumericDocumentNumber(System.DateTime DocumentDate)
        {
            int CurrentYear = DocumentDate.Year;
            if (GetTransactionTypeForReturnFromCustomerOperation() == false)
            {
                // 0 signals that no number could be issued because the type could not be resolved.
                return 0;
            }
            // The year range runs from the first day of the year up to, but not including, the
            // first day of the next one, so the whole last day of the year is included.
            string SQL_Expr = "SELECT MAX(NumericDocumentNumber) FROM [OA_Transactions] WHERE [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() + " AND [DocumentDate]>='" + CurrentYear.ToString() + "-1-1' AND [DocumentDate]<'" + (CurrentYear + 1).ToString() + "-1-1'";
            return MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue(SQL_Expr, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString()) + 1;
        }
        /// <summary>
        /// Counts other transactions of this type in the year of DocumentDate whose text
        /// DocumentNumber equals the current TransactionDocumentNumber; a non-zero
        /// ExcludeOA_TransactionsID leaves out the document being edited. Returns false when the
        /// type cannot be resolved.
        /// </summary>
        public bool AlreadyExistsNumericDocumentNumber(int ExcludeOA_TransactionsID, System.DateTime DocumentDate, int NumericDocumentNumber)
        {
            int CurrentYear = DocumentDate.Year;
            if (GetTransactionTypeForReturnFromCustomerOperation() == false)
            {
                return false;
            }
            // Quotes in the text number are doubled, and the exclusion is added only for a
            // non-zero ID.
            string SQL_Expr = "SELECT COUNT(*) AS CNT FROM [OA_Transactions] WHERE [DocumentNumber]='" + (TransactionDocumentNumber ?? "").Replace("'", "''") + "' AND [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() + " AND [DocumentDate]>='" + CurrentYear.ToString() + "-1-1' AND [DocumentDate]<'" + (CurrentYear + 1).ToString() + "-1-1'" + ((ExcludeOA_TransactionsID != 0) ? "  AND [OA_TransactionsID]<>" + ExcludeOA_TransactionsID.ToString() : "");
            int CNT = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue(SQL_Expr, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
            if (CNT > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Copies all document fields into row 0 of DataTable_, the header row that Update saves;
        /// zero IDs and empty external numbers become DBNull so the foreign keys stay NULL.
        /// </summary>
        private bool SetProperties()
        {
            // Needs the row prepared by GetProperties or PrepareNewProperties.
            if (DataTable_.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51146, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            //---------Set ReturnFromCustomer's properties
            if (GetTransactionTypeForReturnFromCustomerOperation() == false)
            {
                // The transaction type is resolved again from the GUID so the row always carries
                // this operation's type.
                return false;
            }
            // Return documents are never start balances; CheckProperties counts only
            // non-start-balance transactions.
            DataTable_.Rows[0]["IsStartBalance"] = 0;
            DataTable_.Rows[0]["DocumentDate"] = _DocumentDate;
            // While the Transaction has no entries, its date simply follows the document date;
            // once entries exist, the Transaction's own date is kept in the row.
            if (BOTransaction.EntriesListView.Rows.Count == 0)
            {
                DataTable_.Rows[0]["TransactionDate"] = _DocumentDate;
            }
            else
            {
                DataTable_.Rows[0]["TransactionDate"] = BOTransaction.TransactionDate;
            }
            if (BOTransaction.EntriesListView.Rows.Count == 0)
            {
                // With no entries yet, the Transaction's date is aligned to the document date too.
                BOTransaction.TransactionDate = _DocumentDate;
            }
            // Partner IDs of 0 are stored as NULL.
            if (_BuyerID == 0) { DataTable_.Rows[0]["BuyerID"] = System.DBNull.Value; } else { DataTable_.Rows[0]["BuyerID"] = _BuyerID; };
            if (_ReceiverID == 0) { DataTable_.Rows[0]["ReceiverID"] = System.DBNull.Value; } else { DataTable_.Rows[0]["ReceiverID"] = _ReceiverID; }
            DataTable_.Rows[0]["ReceiverAddress"] = ReceiverAddress;
            DataTable_.Rows[0]["Supplier"] = Supplier;
            DataTable_.Rows[0]["SupplierAddress"] = SupplierAddress;
            if (_ReceiverAddressesID == 0) { DataTable_.Rows[0]["SupplierAddressID"] = System.DBNull.Value; } else { DataTable_.Rows[0]["SupplierAddressID"] = _ReceiverAddressesID; }
            if (_SupplierAddressesID == 0) { DataTable_.Rows[0]["ReceiverAddressID"] = System.DBNull.Value; } else { DataTable_.Rows[0]["ReceiverAddressID"] = _SupplierAddressesID; }
            if (_OA_CostCentreID == 0) { DataTable_.Rows[0]["OA_CostCentreID"] = System.DBNull.Value; } else { DataTable_.Rows[0]["OA_CostCentreID"] = _OA_CostCentreID; };
            DataTable_.Rows[0]["Amount"] = _Amount;
            if (_OA_CurrenciesID == 0) { DataTable_.Rows[0]["OA_CurrenciesID"] = System.DBNull.Value; } else { DataTable_.Rows[0]["OA_CurrenciesID"] = _OA_CurrenciesID; };
            // Same register-currency rule as on load, applied before the rate is written.
            if (_OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
            {
                IsRateFixed = false;
                _Rate = 1;
            }
            DataTable_.Rows[0]["Rate"] = _Rate; DataTable_.Rows[0]["IsRateFixed"] = IsRateFixed;
            DataTable_.Rows[0]["DocumentComment"] = DocumentComment;
            DataTable_.Rows[0]["NumericDocumentNumber"] = _DocumentNumber;
            DataTable_.Rows[0]["DocumentNumber"] = _TransactionDocumentNumber;
            DataTable_.Rows[0]["OA_TransactionTypesID"] = OA_TransactionTypesID;
            if (OA_ParentAccountForBuyerID == 0) { DataTable_.Rows[0]["OA_ParentAccountForBuyerID"] = System.DBNull.Value; } else { DataTable_.Rows[0]["OA_ParentAccountForBuyerID"] = OA_ParentAccountForBuyerID; };
            if (OA_IncomeAccountForEqualizeID == 0) { DataTable_.Rows[0]["OA_IncomeAccountForEqualizeID"] = System.DBNull.Value; } else { DataTable_.Rows[0]["OA_IncomeAccountForEqualizeID"] = OA_IncomeAccountForEqualizeID; };
            if (_OA_IncomeAccountForZeroVATID == 0) { DataTable_.Rows[0]["OA_IncomeAccountForZeroVATID"] = System.DBNull.Value; } else { DataTable_.Rows[0]["OA_IncomeAccountForZeroVATID"] = _OA_IncomeAccountForZeroVATID; };
            if (_OA_IncomeAccountForUntaxedID == 0) { DataTable_.Rows[0]["OA_IncomeAccountForUntaxedID"] = System.DBNull.Value; } else { DataTable_.Rows[0]["OA_IncomeAccountForUntaxedID"] = _OA_IncomeAccountForUntaxedID; };
            if (OA_ReturnedGoodLossAccountID == 0) { DataTable_.Rows[0]["OA_ReturnedGoodLossAccountID"] = System.DBNull.Value; } else { DataTable_.Rows[0]["OA_ReturnedGoodLossAccountID"] = OA_ReturnedGoodLossAccountID; };
            if (OA_PayedVATAccountID == 0) { DataTable_.Rows[0]["OA_PayedVATAccountID"] = System.DBNull.Value; } else { DataTable_.Rows[0]["OA_PayedVATAccountID"] = OA_PayedVATAccountID; };
            if (OA_PayedExciseAccountID == 0) { DataTable_.Rows[0]["OA_PayedExciseAccountID"] = System.DBNull.Value; } else { DataTable_.Rows[0]["OA_PayedExciseAccountID"] = OA_PayedExciseAccountID; };
            if (RS_Waybill_ID == 0) { DataTable_.Rows[0]["RS_Waybill_ID"] = System.DBNull.Value; } else { DataTable_.Rows[0]["RS_Waybill_ID"] = RS_Waybill_ID; };
            if (RS_Waybill_Number == "") { DataTable_.Rows[0]["RS_Waybill_Number"] = System.DBNull.Value; } else { DataTable_.Rows[0]["RS_Waybill_Number"] = RS_Waybill_Number; }
            if (RS_VAT_ID == 0) { DataTable_.Rows[0]["RS_VAT_ID"] = System.DBNull.Value; } else { DataTable_.Rows[0]["RS_VAT_ID"] = RS_VAT_ID; };
            if (RS_VAT_Number == "") { DataTable_.Rows[0]["RS_VAT_Number"] = System.DBNull.Value; } else { DataTable_.Rows[0]["RS_VAT_Number"] = RS_VAT_Number; };
            if (RS_TaxDocument_ID == 0) { DataTable_.Rows[0]["RS_TaxDocument_ID"] = System.DBNull.Value; } else { DataTable_.Rows[0]["RS_TaxDocument_ID"] = RS_TaxDocument_ID; };
            if (RS_TaxDocument_Number == "") { DataTable_.Rows[0]["RS_TaxDocument_Number"] = System.DBNull.Value; } else { DataTable_.Rows[0]["RS_TaxDocument_Number"] = RS_TaxDocument_Number; }
            DataTable_.Rows[0]["VAT"] = _VAT;
            DataTable_.Rows[0]["Excise"] = _Excise;
            DataTable_.Rows[0]["DebitorCreditorVATType"] = _DebitorCreditorVATType;
            DataTable_.Rows[0]["OwnerVATType"] = _OwnerVATType;
            // A due date is written only if one was assigned.
            if (IsDueDateNULL) { DataTable_.Rows[0]["DueDate"] = System.DBNull.Value; } else { DataTable_.Rows[0]["DueDate"] = DueDate; }
            if (OA_StatusID == 0) { DataTable_.Rows[0]["OA_StatusID"] = System.DBNull.Value; } else { DataTable_.Rows[0]["OA_StatusID"] = OA_StatusID; }
            return true;
        }
        /// <summary>
        /// Saves the document in a fixed order: totals, header fields, header permission,
        /// validation, item mirror, item permission. Then, inside one database transaction, the
        /// Transaction object is saved first, which provides the ID, followed by the header and
        /// item rows. Any failure after the transaction starts rolls it back.
        /// </summary>
        public bool Update()
        {
            // Totals are recomputed from the rows so the saved Amount, VAT and Excise match the
            // items.
            this.CalculateAmountAndExpenceSums(ref _Amount, ref _VAT, ref _Excise);
            if (SetProperties() == false) { return false; }
            // Header permission is checked on the filled header row; the WHERE string it produces
            // is kept in slot 0.
            if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false) { return false; };
            // CheckProperties also fails when any earlier setter logged an error.
            if (this.CheckProperties(UpdateAction) == false) { return false; };

            // ItemsDataTable must mirror ItemsView before its permission is checked and before
            // saving.
            Fill_ItemsDataTable("OA_ManagerialEntriesID");
            // Item permission is checked on the rebuilt mirror rows; slot 2 keeps its WHERE
            // string.
            if (ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_ReturnFromCustomerOperationItems", "OA_ManagerialEntries", ref MySaveDataToDatabase[2].PermissionWHERE_String, ItemsDataTable) == false) { return false; };
            // IsExternalDBTransaction is filled here and handed to every commit and rollback
            // below.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // Marks this operation as the source of the Transaction's changes.
            BOTransaction.ActionSource = this.GetType().Name;
            if (BOTransaction.Update(true, false) == false)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }
            // The Transaction save provides the ID, which is written into the header row before
            // the header's own columns are saved together with the items.
            _ID = BOTransaction.ID;
            WorkingDataTable[0].Rows[0][IDFieldName] = _ID;

            // Runs after BOTransaction.Update so the entries already have their database IDs to
            // copy into the item rows.
            this.SetOA_EntriesIDToItemsDataTable();
            bool SaveOK = MyORIS_Tools.SaveOneToManyDataToDatabase(1, ref _ID, -1, "", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (SaveOK == false)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "JaldaDor", 0);
                return false;
            }
            // Commits only after both saves succeeded.
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }
        /// <summary>
        /// Links each item row to the accounting entry built for it. The ManagerialSequenceNumber
        /// column exists only after CreateTransactionEntries, so without it nothing changes. All
        /// links are cleared first; then every entry with a sequence number of 0 or more gives its
        /// OA_EntriesID to the item row with that SequenceNumber.
        /// </summary>
        private void SetOA_EntriesIDToItemsDataTable()
        {
            if (BOTransaction.EntriesListView.Columns.Contains("ManagerialSequenceNumber"))
            {
                for (int J = 0; J < ItemsDataTable.Rows.Count; J++)
                {
                    ItemsDataTable.Rows[J]["OA_EntriesID"] = System.DBNull.Value;
                }
                for (int J = 0; J < BOTransaction.EntriesListView.Rows.Count; J++)
                {
                    int OperationSequenceNumberOfEntry = MyORIS_Tools.GetIntValue(BOTransaction.EntriesListView.Rows[J]["ManagerialSequenceNumber"].ToString());
                    // Summary entries carry -1 and are skipped.
                    if (OperationSequenceNumberOfEntry >= 0)
                    {
                        // The item row is found by SequenceNumber, which is unique because
                        // CreateTransactionEntries renumbered the lines.
                        DataRow[] FoundItemRow = ItemsDataTable.Select("[SequenceNumber]=" + OperationSequenceNumberOfEntry);
                        if (FoundItemRow.Length > 0)
                        {
                            FoundItemRow[0]["OA_EntriesID"] = BOTransaction.EntriesListView.Rows[J]["OA_EntriesID"];
                        }
                    }
                }
                // Accepts the new links as the rows' baseline.
                ItemsDataTable.AcceptChanges();
            }
        }
        /// <summary>
        /// Loads the document in delete mode, with its Transaction, and deletes it.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError) == false) { return false; }
            return RealDelete();
        }
        /// <summary>
        /// Checks delete permission for the header and the item rows. Then, inside one database
        /// transaction, it processes the rows with the header slot limited to a permission check,
        /// and only afterwards deletes the Transaction object with the same ID. Either failure
        /// rolls back.
        /// </summary>
        private bool RealDelete()
        {
            UpdateAction = ActionTypeENUM.ActionType_Delete;
            if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false) { return false; };
            if (ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_ReturnFromCustomerOperationItems", "OA_ManagerialEntries", ref MySaveDataToDatabase[2].PermissionWHERE_String, ItemsDataTable) == false) { return false; };
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // The header row is only permission-checked in this save; BOTransaction.Delete then
            // handles the transaction with this ID.
            MySaveDataToDatabase[0].OnlyCheckPermissions = true;
            bool SaveOK = MyORIS_Tools.SaveOneToManyDataToDatabase(2, ref _ID, -1, "Code", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (SaveOK == false)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }
            BOTransaction.ActionSource = this.GetType().Name;
            // The Transaction is deleted last, with the same ID.
            if (BOTransaction.Delete(_ID, ActiveDatabase, true) == false)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }
        /// <summary>
        /// Returns the live items table, not a copy; edits made through it fire this object's
        /// handlers.
        /// </summary>
        public DataTable GetDataTableItems()
        {
            return ItemsView;
        }
        /// <summary>
        /// Returns the live entries table of the owned Transaction.
        /// </summary>
        public DataTable GetDataTableTransactionEntries()
        {
            return BOTransaction.EntriesListView;
        }
        /// <summary>
        /// Prefix for error messages: ID field, ID and text number, ending in a newline, e.g.
        /// OA_TransactionsID=15 [15].
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + " [" + TransactionDocumentNumber + "]\n";
        }
        /// <summary>
        /// Validation before saving: stops on any error already logged, enforces the evaluation
        /// copy's document limit and checks that the due date is not before the document date.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Any error logged earlier, such as an unknown code in a setter, blocks the save.
            if (ActiveDatabase.IsError() == true)
            {
                return false;
            }
            //-- Check if maximum number of documents reached ----------
            bool IsEnabled = true;
            // Counts all non-start-balance transactions. An insert is refused from 200 existing
            // ones, an update only above 200, so at exactly 200 documents can still be edited but
            // not added; deletes are never limited.
            if (ActiveDatabase.EvaluationCopy && UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                string CurCount = MyORIS_Tools.GetValue("SELECT COUNT(*) FROM OA_Transactions WHERE IsStartBalance=0", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (UpdateAction == ActionTypeENUM.ActionType_Insert && MyORIS_Tools.GetIntValue(CurCount) >= 200)
                {
                    IsEnabled = false;
                }
                else if (UpdateAction == ActionTypeENUM.ActionType_Update && MyORIS_Tools.GetIntValue(CurCount) > 200)
                {
                    IsEnabled = false;
                };
                if (IsEnabled == false)
                {
                    ActiveDatabase.ErrorAdd(51205, "", "<T>You have reached the maximum number of transactions allowed.</T> (200)", "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }
            }
            // Dates are compared without time, so a due date on the document day passes.
            if (!IsDueDateNULL)
            {
                DateTime prvTransactionDate = DueDate;
                if (prvTransactionDate.Date < DocumentDate.Date)
                {
                    ActiveDatabase.ErrorAdd(51234, "", "<T>Due date</T> [" + DueDate.ToString("dd.MM.yyyy") + "] < <T>Document date</T> [" + DocumentDate.ToString("dd.MM.yyyy"), "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Recomputes the totals and raises TotalsChangedEvent, but only when someone listens.
        /// </summary>
        private void RiseTotalsEvent()
        {
            if (TotalsChangedEvent != null)
            {
                // Pending edits are accepted before summing, which also removes rows marked
                // deleted.
                ItemsView.AcceptChanges();
                this.CalculateAmountAndExpenceSums(ref _Amount, ref _VAT, ref _Excise);
                TotalsChangedEvent(_Amount, _VAT, _Excise);
            }
        }
        /// <summary>
        /// Sums Amount, VAT and Excise over the item rows not marked deleted, parsing each cell
        /// with 8 decimals; rows of 118 and 50 give Amount 168. The ref parameters named _VAT and
        /// _Excise hide the fields of the same name, so callers decide which variables receive the
        /// results.
        /// </summary>
        public void CalculateAmountAndExpenceSums(ref double Amount, ref double _VAT, ref double _Excise)
        {
            Amount = 0;
            _VAT = 0;
            _Excise = 0;
            foreach (DataRow Row in ItemsView.Rows)
            {
                // Rows marked deleted are skipped.
                if (Row.RowState != DataRowState.Deleted)
                {
                    Amount = Amount + MyORIS_Tools.GetDoubleValue(Row["Amount"].ToString().Trim(), 8);
                    _VAT = _VAT + MyORIS_Tools.GetDoubleValue(Row["VAT"].ToString().Trim(), 8);
                    _Excise = _Excise + MyORIS_Tools.GetDoubleValue(Row["Excise"].ToString().Trim(), 8);
                }
            }
        }
        /// <summary>
        /// After a row is deleted, the totals are refreshed and the remaining rows renumbered.
        /// </summary>
        private void OnRowDelete(object sender, System.Data.DataRowChangeEventArgs args)
        {
            this.RiseTotalsEvent();
            this.ReasignSequenceNumberSequenceNumber();
        }
        /// <summary>
        /// Variable to check if we should set default values to column
        /// </summary>
        private bool ResetingFlag = false;
        /// <summary>
        /// This function recalculates ordering per add
        /// </summary>
        private void ReasignSequenceNumberSequenceNumber()
        {
            // AcceptChanges removes deleted rows from Rows, so the loop numbers only live rows,
            // from 1 and without gaps: rows 1, 2, 3 with 2 deleted become 1, 2. The SequenceNumber
            // writes pass through OnColumnChanging, which has no case for that column.
            ItemsView.AcceptChanges();
            for (int i = 0; i < ItemsView.Rows.Count; i++)
            {
                int RowNumber = i + 1;
                ItemsView.Rows[i]["SequenceNumber"] = RowNumber;
            }
            ItemsView.AcceptChanges();
        }
        // This function is called whenever a new row is added to the table. default values are set here
        /// <summary>
        /// This function is called whenever a new row is added to the table. default values are set here
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <remarks></remarks>
        private void OnTableNewRow(object sender, System.Data.DataTableNewRowEventArgs args)
        {
            // TableNewRow fires in NewRow before the row is added, so Rows.Count does not include
            // it yet: with 3 rows the new one gets 4. The flag keeps the column change handler out
            // of this write.
            ResetingFlag = true;
            int RowNumber = ItemsView.Rows.Count + 1;
            args.Row["SequenceNumber"] = RowNumber;
            ResetingFlag = false;
        }
        /// <summary>
        /// Handler for item changes on invoice expense rows: only OA_ItemsID is handled, filling
        /// code and name, and an unknown ID reverts the proposed value.
        /// </summary>
        private void OnInvoiceExpensesColumnChanging(object sender, System.Data.DataColumnChangeEventArgs args)
        {
            // Writes made by this object's own helpers are ignored.
            if (ResetingFlag) { return; }
            try
            {
                switch (args.Column.ColumnName)
                {
                    case "OA_ItemsID":
                        if (SetInvoiceExpensesOA_ItemsID(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;

                }
            }
            catch
            {
            }
            ResetingFlag = false;
        }
        /// <summary>
        /// VAT rate in percent applied by GenerateVATRate and RecalculateVATRate.
        /// </summary>
        private const int VATRate = 18;

        /// <summary>
        /// Any non-zero VAT type of owner, item or partner gives 0; only when all three are 0 does
        /// the line get VATRate.
        /// </summary>
        private int GenerateVATRate(int OwnerVATType, int ItemVATType, int DebitorCreditorVATType)
        {
            if (OwnerVATType != 0) return 0;
            if (ItemVATType != 0) return 0;
            if (DebitorCreditorVATType != 0) return 0;
            return VATRate;
        }
        /// <summary>
        /// Column change event watcher to set default values to column
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="args">column changing arguments</param>
        /// <remarks></remarks>
        private void OnColumnChanging(object sender, System.Data.DataColumnChangeEventArgs args)
        {
            // Central handler for edits in ItemsView; each case derives dependent cells from the
            // edited one. ResetingFlag is set before the handler writes to the row so that the
            // nested ColumnChanging events these writes cause return at once, and it is cleared at
            // the end. PrevRate and NewRate receive unit factors from the unit setters.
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
                        // Item chosen by ID. On failure the proposed value is reverted to the
                        // current cell. Then excise and amount are recomputed for a non-zero
                        // quantity, prime cost is cleared and fetched for the new item, the VAT
                        // rate is regenerated, and VAT is extracted from the amount.
                        if (SetOA_ItemsID(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        // The flag is set in both paths so the dependent writes below do not
                        // re-enter this handler.
                        ResetingFlag = true;
                        if (MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                        {
                            args.Row["Excise"] = Math.Round(MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString(), 8), 2);
                            args.Row["Amount"] = Math.Round(MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8), 2);
                        }
                        // Prime cost is cleared so that a missing balance leaves 0, not the
                        // previous item's cost.
                        args.Row["Unit prime cost"] = 0; args.Row["Prime cost"] = 0;
                        // ProposedValue is the new item ID, the value SetOA_ItemsID already wrote
                        // into the row on success; after a failure it holds the reverted cell
                        // value.
                        GetPrimeCost(args.ProposedValue.ToString(), args.Row);
                        args.Row["VAT"] = 0;
                        // The VAT rate is regenerated from the owner, item and partner VAT types.
                        args.Row["VATRate"] = GenerateVATRate(_OwnerVATType, MyORIS_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType);
                        if (MyORIS_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8) != 0)
                        {
                            // VAT is contained in the amount: VAT = Amount / (1 + 100 / rate).
                            // Example: Amount 118 at 18 percent gives 118 / (1 + 5.5556) = 18.00.
                            args.Row["VAT"] = Math.Round(MyORIS_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / (1 + 100 / MyORIS_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8)), 2);
                        }
                        this.RiseTotalsEvent();
                        break;
                    // Item chosen by code or weight code through SetItem. SetItem also returns
                    // false after a weight-code match; the revert then keeps the Code that
                    // SetOA_ItemsID already wrote, so the cell shows the item's own code instead
                    // of the scanned one.
                    case "Code":
                        if (SetItem(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        if (MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                        {
                            args.Row["Excise"] = Math.Round(MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString(), 8), 2);
                            args.Row["Amount"] = Math.Round(MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8), 2);
                        }
                        args.Row["Unit prime cost"] = 0; args.Row["Prime cost"] = 0;
                        this.GetPrimeCost(args.Row["OA_ItemsID"].ToString(), args.Row); // the ID SetItem found for the code
                        args.Row["VAT"] = 0;
                        args.Row["VATRate"] = GenerateVATRate(_OwnerVATType, MyORIS_Tools.GetIntValue(args.Row["Item VAT type"].ToString()), _DebitorCreditorVATType);
                        if (MyORIS_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyORIS_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / (1 + 100 / MyORIS_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8)), 2);
                        }
                        this.RiseTotalsEvent();
                        break;
                    // Unit chosen by name; on failure SetUnit restores the previous unit ID and
                    // the proposed value is reverted.
                    case "Unit":
                        if (SetUnit(args.ProposedValue.ToString(), args.Row, ref PrevRate, ref NewRate) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        this.RiseTotalsEvent();
                        break;
                    // Unit chosen by ID, with the same rules as Unit.
                    case "OA_StockUnitsID":
                        if (SetOA_StockUnitsID(args.ProposedValue.ToString(), args.Row, ref PrevRate, ref NewRate) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        this.RiseTotalsEvent();
                        break;
                    // Quantity edit. Excise and Amount are recomputed only for a non-zero
                    // quantity, so at 0 they keep their previous values. VAT then follows the
                    // amount.
                    case "Quantity":
                        ResetingFlag = true;
                        // Written first so the formulas below read the new quantity.
                        args.Row["Quantity"] = MyORIS_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        if (MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                        {
                            args.Row["Excise"] = Math.Round(MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString(), 8), 2);
                            args.Row["Amount"] = Math.Round(MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8), 2);
                        }
                        args.Row["VAT"] = 0;
                        if (MyORIS_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyORIS_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / (1 + 100 / MyORIS_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8)), 2);
                        }
                        // Prime cost = quantity times unit prime cost, unrounded: 4 times 2.5
                        // gives 10.
                        args.Row["Prime cost"] = MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(args.Row["Unit prime cost"].ToString(), 8);
                        this.RiseTotalsEvent();
                        break;
                    // Amount = round(quantity times price, 2) for a non-zero quantity, then VAT
                    // from the amount. Example: quantity 3 and price 12.5 give 37.5 and, at 18
                    // percent, VAT 37.5 / 6.5556 = 5.72.
                    case "Price":
                        ResetingFlag = true;
                        args.Row["Price"] = MyORIS_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        if (MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                        {
                            args.Row["Amount"] = Math.Round(MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8), 2);
                        }
                        args.Row["VAT"] = 0;
                        if (MyORIS_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyORIS_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / (1 + 100 / MyORIS_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8)), 2);
                        }
                        this.RiseTotalsEvent();
                        break;
                    case "Unit prime cost":
                        ResetingFlag = true;
                        args.Row["Unit prime cost"] = MyORIS_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        if (MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                        {
                            // For quantity 0 the total prime cost keeps its value.
                            args.Row["Prime cost"] = MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(args.Row["Unit prime cost"].ToString(), 8);
                        }
                        this.RiseTotalsEvent();
                        break;
                    // Amount entered directly: it is rounded to 2 decimals and the price derived
                    // without rounding, so 100 over quantity 3 gives 33.333...; with quantity 0
                    // the price becomes 0.
                    case "Amount":
                        ResetingFlag = true;
                        args.Row["Amount"] = Math.Round(MyORIS_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8), 2);
                        // Price is zeroed first so that quantity 0 yields price 0.
                        args.Row["Price"] = 0;
                        if (MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                        {
                            args.Row["Price"] = MyORIS_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8);
                        }
                        args.Row["VAT"] = 0;
                        if (MyORIS_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyORIS_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / (1 + 100 / MyORIS_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8)), 2);
                        }
                        this.RiseTotalsEvent();
                        break;
                    // Total prime cost entered directly: the unit prime cost is derived from it,
                    // or set to 0 when quantity is 0.
                    case "Prime cost":
                        ResetingFlag = true;
                        args.Row["Prime cost"] = MyORIS_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        args.Row["Unit prime cost"] = 0;
                        if (MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                        {
                            args.Row["Unit prime cost"] = MyORIS_Tools.GetDoubleValue(args.Row["Prime cost"].ToString(), 8) / MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8);
                        }
                        this.RiseTotalsEvent();
                        break;
                    // Excise rate per unit entered: excise becomes round(quantity times rate, 2)
                    // for a non-zero quantity.
                    case "ExciseRate":
                        ResetingFlag = true;
                        args.Row["ExciseRate"] = MyORIS_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        if (MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                        {
                            args.Row["Excise"] = Math.Round(MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(args.Row["ExciseRate"].ToString(), 8), 2);
                        }
                        this.RiseTotalsEvent();
                        break;
                    // Excise entered directly: it is rounded to 2 decimals and the rate per unit
                    // derived, 0 when quantity is 0.
                    case "Excise":
                        ResetingFlag = true;
                        args.Row["Excise"] = Math.Round(MyORIS_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8), 2);
                        args.Row["ExciseRate"] = 0;
                        if (MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                        {
                            args.Row["ExciseRate"] = MyORIS_Tools.GetDoubleValue(args.Row["Excise"].ToString(), 8) / MyORIS_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8);
                        }
                        this.RiseTotalsEvent();
                        ResetingFlag = false;
                        break;
                    // VAT rate entered: VAT is recomputed from the amount, or set to 0 for a zero
                    // rate.
                    case "VATRate":
                        ResetingFlag = true;
                        args.Row["VATRate"] = MyORIS_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        args.Row["VAT"] = 0;
                        if (MyORIS_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8) != 0)
                        {
                            args.Row["VAT"] = Math.Round(MyORIS_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / (1 + 100 / MyORIS_Tools.GetDoubleValue(args.Row["VATRate"].ToString(), 8)), 2);
                        }
                        this.RiseTotalsEvent();
                        break;
                    // Manual VAT override: rounded to 2 decimals with the rate left as it is, so
                    // the next amount or rate change recomputes VAT from the rate again.
                    case "VAT":
                        ResetingFlag = true;
                        args.Row["VAT"] = Math.Round(MyORIS_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8), 2);
                        this.RiseTotalsEvent();
                        break;
                    // Account text entered: it is resolved to OA_AccountsID, with the text escaped
                    // by CorrectForTSQLLike.
                    case "Register parent account":
                        ResetingFlag = true;
                        args.Row["OA_AccountsID"] = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [Account] = N'" + MyORIS_Tools.CorrectForTSQLLike(args.ProposedValue.ToString()) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                        if (MyORIS_Tools.GetIntValue(args.Row["OA_AccountsID"].ToString()) == 0)
                        {
                            // An unknown text gives ID 0 and empties the proposed text, so no
                            // unknown account text stays in the row.
                            args.ProposedValue = "";
                        }
                        break;
                    // Account ID entered: the account text column is refreshed from OA_Accounts.
                    case "OA_AccountsID":
                        ResetingFlag = true;
                        args.Row["Register parent account"] = MyORIS_Tools.GetValue("SELECT [Account] FROM [OA_Accounts] WHERE [OA_AccountsID] = " + MyORIS_Tools.GetIntValue(args.ProposedValue.ToString()).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                        break;
                    // Item type and RS item VAT type are stored as given and only refresh the
                    // totals.
                    case "Item type":
                        ResetingFlag = true;
                        args.Row["Item type"] = args.ProposedValue;
                        RiseTotalsEvent();
                        break;
                    case "RS item VAT type":
                        ResetingFlag = true;
                        args.Row["RS item VAT type"] = args.ProposedValue;
                        RiseTotalsEvent();
                        break;
                    // Row-level cost centre and cost unit are validated by the helpers below; a
                    // failed lookup reverts the proposed value.
                    case "Cost centre":
                        if (this.SetCostCentre(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;
                    case "OA_CostCentreID":
                        if (this.SetOA_CostCentreID(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;
                    case "Cost unit":
                        if (this.SetCostUnit(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;
                    case "OA_CostUnitID":
                        if (this.SetOA_CostUnitID(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;

                }
            }
            catch
            {
            }
            // Exceptions from any case are swallowed by the empty catch above; the flag is cleared
            // here on every path so the next edit is handled again.
            ResetingFlag = false;
        }
        //------------------------------   
        /// <summary>
        /// Sets Cost unit and checks if suitable Cost unit exists
        /// </summary>
        /// <param name="NewValue">Indicates a name of a Cost unit</param>
        /// <remarks></remarks>
        private bool SetCostUnit(string NewValue, DataRow CurrentRow)
        {
            // Keeps the column change handler out of the writes below.
            ResetingFlag = true;
            // Blank text clears the cost unit ID and is accepted.
            if (NewValue.Trim() == "") { CurrentRow["OA_CostUnitID"] = System.DBNull.Value; return true; }
            string Result = "";
            // Quotes in the name are doubled.
            Result = MyORIS_Tools.GetValue("OA_CostUnitID", "OA_CostUnit", "Name =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (Result == "")
            {
                ActiveDatabase.ErrorAdd(51052, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + this.TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetCostUnit", "JaldaDor", 0);
                return false;
            }
            // The looked-up ID text is parsed strictly; a parse failure surfaces as an exception
            // in the calling handler.
            CurrentRow["OA_CostUnitID"] = int.Parse(Result);
            return true;
        }
        /// <summary>
        /// Sets Cost unit and checks if suitable Cost unit exists
        /// </summary>
        /// <param name="NewValue">Indicates an ID of a Cost unit</param>
        /// <remarks></remarks>
        private bool SetOA_CostUnitID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            // 0 or blank clears the name. DataRow lookup by column name ignores case when no two
            // columns differ only by case, so 'Cost Unit' reaches the 'Cost unit' column.
            if (NewValue == "0" || NewValue.Trim() == "") { CurrentRow["Cost Unit"] = ""; return true; }
            string Result = "";
            Result = MyORIS_Tools.GetValue("Name", "OA_CostUnit", "OA_CostUnitID = " + MyORIS_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (Result == "")
            {
                ActiveDatabase.ErrorAdd(51053, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + this.TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetOA_CostUnitID", "JaldaDor", 0);
                return false;
            }
            CurrentRow["Cost Unit"] = Result;
            return true;
        }
        /// <summary>
        /// Sets Cost centre and checks if suitable Cost centre exists
        /// </summary>
        /// <param name="NewValue">Indicates a name of a Cost centre</param>
        /// <remarks></remarks>
        private bool SetCostCentre(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            // Same pattern for the row's cost centre by name.
            if (NewValue.Trim() == "") { CurrentRow["OA_CostCentreID"] = System.DBNull.Value; return true; }
            string Result = "";
            Result = MyORIS_Tools.GetValue("OA_CostCentreID", "OA_CostCentre", "Name =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (Result == "")
            {
                ActiveDatabase.ErrorAdd(51052, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + this.TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetCostCentre", "JaldaDor", 0);
                return false;
            }
            CurrentRow["OA_CostCentreID"] = int.Parse(Result);
            return true;
        }
        /// <summary>
        /// Sets Cost centre and checks if suitable Cost centre exists
        /// </summary>
        /// <param name="NewValue">Indicates an ID of a Cost centre</param>
        /// <remarks></remarks>
        private bool SetOA_CostCentreID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            // Same pattern for the row's cost centre by ID.
            if (NewValue == "0" || NewValue.Trim() == "") { CurrentRow["Cost centre"] = ""; return true; }
            string Result = "";
            Result = MyORIS_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID = " + MyORIS_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (Result == "")
            {
                ActiveDatabase.ErrorAdd(51053, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + this.TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetOA_CostCentreID", "JaldaDor", 0);
                return false;
            }
            CurrentRow["Cost centre"] = Result;
            return true;
        }
        /// <summary>
        /// Returns a table that MyTools fills for the given RS item code and this document's ID;
        /// the same table instance is created once and refilled on each call, so earlier results
        /// are replaced.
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
        /// Sets an item of an invoice expense row by its ID
        /// </summary>
        /// <param name="NewValue">Indicates an ID of an item</param>
        /// <remarks></remarks>
        private bool SetInvoiceExpensesOA_ItemsID(string NewValue, DataRow CurrentRow)
        {
            // Fills item ID, code and name from OA_Items; an unknown ID clears them and returns
            // false. The ID is compared as a quoted literal.
            ResetingFlag = true;
            if (NewValue == "0" || NewValue == "")
            {
                CurrentRow["OA_ItemsID"] = 0;
                CurrentRow["Code"] = "";
                CurrentRow["Item"] = "";
                return true;
            }
            DataTable DT = new DataTable();
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_ItemsID], [Code], [Name] FROM [OA_Items] WHERE OA_ItemsID = '" + NewValue.Replace("'", "''") + "'", DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (DT.Rows.Count != 0)
            {
                CurrentRow["OA_ItemsID"] = DT.Rows[0]["OA_ItemsID"];
                CurrentRow["Code"] = DT.Rows[0]["Code"];
                CurrentRow["Item"] = DT.Rows[0]["Name"];
            }
            else
            {
                CurrentRow["OA_ItemsID"] = 0;
                CurrentRow["Code"] = "";
                CurrentRow["Item"] = "";
                DT = null;
                return false;
            }
            DT = null;
            return true;
        }
        /// <summary>
        /// Sets an item by its code or by a weight code
        /// </summary>
        /// <param name="NewValue">Indicates a code of an item</param>
        /// <remarks></remarks>
        private bool SetItem(string NewValue, DataRow CurrentRow)
        {
            // Resolves a code to an item. A weight code is tried first. On a match the item is
            // set, its weight written as Quantity, and false returned, which makes the Code case
            // revert the proposed code. Otherwise the code is looked up in OA_Items.
            ResetingFlag = true;
            if (NewValue == "") { return true; }
            string Result = "";
            double Weight = 0;
            // A non-empty result is treated as a weight-code match, with its weight in Weight.
            Result = MyItem.GetIDAndWeightByCode(NewValue, ref Weight, ActiveDatabase);
            if (Result != "" && SetOA_ItemsID(Result, CurrentRow))
            {
                ResetingFlag = false;
                // The flag is cleared only for this write, so the Quantity case recomputes excise,
                // amount, VAT and prime cost.
                CurrentRow["Quantity"] = Weight;
                ResetingFlag = true;
                // The flag is set again before returning to the caller.
                return false;
            }
            // Plain item code lookup; an unknown code is reported.
            Result = MyORIS_Tools.GetValue("OA_ItemsID", "OA_Items", "Code =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (Result == "")
            {
                ActiveDatabase.ErrorAdd(51111, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + this.TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetItem", "JaldaDor", 0);
                return false;
            }
            return SetOA_ItemsID(Result, CurrentRow);
        }
        /// <summary>
        /// Sets an item by its ID and fills the item's data into the row
        /// </summary>
        /// <param name="NewValue">Indicates an ID of an item</param>
        /// <remarks></remarks>
        private bool SetOA_ItemsID(string NewValue, DataRow CurrentRow)
        {
            // Fills the row from the item card; '0' or empty clears the item and its dependent
            // columns. Otherwise it copies code, name, unit, cost unit (only when the item has
            // one), fixed-asset cost centre (only for fixed assets), account, type, parent account
            // text and VAT type, and converts the excise rate to the document currency.
            ResetingFlag = true;
            if (NewValue == "0" || NewValue == "")
            {
                CurrentRow["OA_ItemsID"] = 0;
                CurrentRow["Code"] = "";
                CurrentRow["Item"] = "";
                CurrentRow["OA_StockUnitsID"] = 0;
                CurrentRow["Unit"] = "";
                CurrentRow["OA_CostUnitID"] = 0;
                CurrentRow["Cost unit"] = "";
                CurrentRow["OA_CostCentreID"] = 0;
                CurrentRow["Cost centre"] = "";
                CurrentRow["Item VAT type"] = 0;
                CurrentRow["ExciseRate"] = 0;
                CurrentRow["Has a double registration unit"] = System.DBNull.Value;
                CurrentRow["Register unit"] = "";
                CurrentRow["OA_StockUnitsIDRegisterUnit"] = System.DBNull.Value;
                CurrentRow["Quantity in register unit"] = System.DBNull.Value;
                return true;
            }
            // int.Parse throws on non-numeric input; the calling handler's catch swallows it.
            if (MyItem.GetByID(int.Parse(NewValue), ActiveDatabase, true, 0))
            {
                CurrentRow["OA_ItemsID"] = MyItem.ID;
                CurrentRow["Code"] = MyItem.Code;
                CurrentRow["Item"] = MyItem.Name;
                CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID;
                CurrentRow["Unit"] = MyItem.Unit;
                // An item without a cost unit keeps the row's current cost unit.
                if (MyItem.OA_CostUnitID != 0)
                {
                    CurrentRow["OA_CostUnitID"] = MyItem.OA_CostUnitID;
                    CurrentRow["Cost unit"] = MyItem.CostUnit;
                }
                // Only fixed assets bring a cost centre, taken from their fixed-asset card.
                if (MyItem.ItemType == ItemTypeENUM.FixedAsset && MyFixedAssets.GetByID(int.Parse(NewValue), ActiveDatabase, true))
                {
                    CurrentRow["OA_CostCentreID"] = MyFixedAssets.OA_CostCentreID;
                    CurrentRow["Cost centre"] = MyFixedAssets.CostCentre;
                }
                // GetPrimeCost matches balances on this account, and CreateTransactionEntries uses
                // it as the parent of the item's account.
                CurrentRow["OA_AccountsID"] = MyItem.OA_AccountsID;
                CurrentRow["Item type"] = MyItem.ItemType;
                CurrentRow["Register parent account"] = MyItem.RegisterParentAccount;
                CurrentRow["Item VAT type"] = MyItem.VATType;
                // With rate 0 the excise rate is left unchanged.
                if (_Rate != 0)
                {
                    // ExciseRate divided by StockRegisterRate of the excise unit and by the
                    // document rate, e.g. 50 / 10 / 2 = 2.5.
                    CurrentRow["ExciseRate"] = MyItem.ExciseRate / MyItem.StockRegisterRate(MyItem.OA_StockUnitsID_ExciseUnit) / _Rate;
                }
                // Items with a double registration unit are entered in their sale unit. The
                // register unit and its ID are kept in extra columns, and
                // CheckInputsForTransaction later requires 'Quantity in register unit' for lines
                // with a quantity.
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
                    CurrentRow["Has a double registration unit"] = System.DBNull.Value;
                    CurrentRow["Register unit"] = "";
                    CurrentRow["OA_StockUnitsIDRegisterUnit"] = System.DBNull.Value;
                    CurrentRow["Quantity in register unit"] = System.DBNull.Value;
                }
            }
            else
            {
                // Unknown item: the three identifying columns are cleared and false returned;
                // other columns keep their values.
                CurrentRow["OA_ItemsID"] = 0;
                CurrentRow["Code"] = "";
                CurrentRow["Item"] = "";
                return false;
            }
            return true;
        }
        /// <summary>
        /// Sets an item by its code
        /// </summary>
        /// <param name="NewValue">Indicates a code of an item</param>
        /// <remarks></remarks>
        private bool SetCode(string NewValue, DataRow CurrentRow)
        {
            // Resolves an item code to its ID and fills the row through SetOA_ItemsID; unlike
            // SetItem it does not try weight codes.
            ResetingFlag = true;
            if (NewValue == "") { return true; }
            string Result = "";
            Result = MyORIS_Tools.GetValue("OA_ItemsID", "OA_Items", "Code =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (Result == "")
            {
                ActiveDatabase.ErrorAdd(51111, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + this.TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetCode", "JaldaDor", 0);
                return false;
            }
            return SetOA_ItemsID(Result, CurrentRow);
        }
        /// <summary>
        /// Sets a stock unit by its name
        /// </summary>
        /// <param name="NewValue">Indicates a name of a stock unit</param>
        /// <remarks></remarks>
        private bool SetUnit(string NewValue, DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            // Changes the row's unit by name. Both factors start at 1, and an empty name or a row
            // without an item is accepted unchanged.
            PrevRate = 1;
            NewRate = 1;
            ResetingFlag = true;
            int CurrentItemID = MyORIS_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString());
            if (NewValue == "") { return true; }
            if (CurrentItemID == 0) { return true; }
            string Result = "";
            // The unit is looked up by name; an unknown name is reported.
            Result = MyORIS_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "Unit =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (Result == "")
            {
                ActiveDatabase.ErrorAdd(51159, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + this.TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }
            int PrevStockUnitsID = MyORIS_Tools.GetIntValue(CurrentRow["OA_StockUnitsID"].ToString());
            // The new ID is put in place before RealSetStockUnit reads it.
            CurrentRow["OA_StockUnitsID"] = Result;
            if (RealSetStockUnit(CurrentItemID, Result, CurrentRow, ref PrevRate, ref NewRate))
            {
                return true;
            }
            // Rejected unit: the previous ID returns.
            CurrentRow["OA_StockUnitsID"] = PrevStockUnitsID;
            return false;
        }
        /// <summary>
        /// Sets a stock unit by its ID
        /// </summary>
        /// <param name="NewValue">Indicates an ID of a stock unit</param>
        /// <remarks></remarks>
        private bool SetOA_StockUnitsID(string NewValue, DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            // Changes the row's unit by ID: the unit name is written first, then RealSetStockUnit
            // validates and recomputes excise.
            PrevRate = 1;
            NewRate = 1;
            ResetingFlag = true;
            int CurrentItemID = MyORIS_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString());
            if (CurrentItemID == 0) { return true; }
            if (NewValue == "") { return true; }
            string Result = "";
            Result = MyORIS_Tools.GetValue("Unit", "OA_StockUnits", "OA_StockUnitsID =" + MyORIS_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            CurrentRow["Unit"] = Result;
            return RealSetStockUnit(CurrentItemID, NewValue, CurrentRow, ref PrevRate, ref NewRate);
        }
        /// <summary>
        /// Reloads the item. Items with a double registration unit always keep their sale unit, so
        /// the row is reset to it and false returned. Otherwise the factors are read, the unit name
        /// refreshed and excise recomputed for the new unit.
        /// </summary>
        private bool RealSetStockUnit(int OA_ItemsID, string NewValue, DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            // Item missing: the unit change is refused.
            if (MyItem.GetByID(OA_ItemsID, ActiveDatabase, true, 0) == false) { return false; }
            if (MyItem.HasDoubleRegisterUnit)
            {
                CurrentRow["Unit"] = MyItem.SaleUnit;
                CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID_SaleUnit;
                return false;
            }
            if (MyORIS_Tools.GetIntValue(CurrentRow["OA_StockUnitsID"].ToString()) != MyItem.OA_StockUnitsID)
            {
                // For a unit other than the item's own, the Measure comes from ItemUnitsView; with
                // no matching row the factor stays 1.
                DataRow[] PrevUnitRows = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + CurrentRow["OA_StockUnitsID"].ToString() + "'");
                if (PrevUnitRows.Length != 0)
                {
                    PrevRate = MyORIS_Tools.GetDoubleValue(PrevUnitRows[0]["Measure"].ToString(), 8);
                }
            }
            if (MyORIS_Tools.GetIntValue(NewValue) != MyItem.OA_StockUnitsID)
            {
                DataRow[] NewUnitRows = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewValue + "'");
                if (NewUnitRows.Length != 0)
                {
                    NewRate = MyORIS_Tools.GetDoubleValue(NewUnitRows[0]["Measure"].ToString(), 8);
                }
            }
            // The unit name is read from OA_StockUnits for the new ID.
            CurrentRow["Unit"] = MyORIS_Tools.GetValue("[Unit]", "[OA_StockUnits]", "OA_StockUnitsID = " + MyORIS_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (_Rate != 0)
            {
                // Excise rate for the new unit in document currency: ExciseRate /
                // StockRegisterRate(excise unit) times StockRegisterRate(new unit) / _Rate, e.g.
                // 50 / 10 times 6 / 1 = 30.
                CurrentRow["ExciseRate"] = MyItem.ExciseRate / MyItem.StockRegisterRate(MyItem.OA_StockUnitsID_ExciseUnit) * MyItem.StockRegisterRate(MyORIS_Tools.GetIntValue(NewValue)) / _Rate;
            }
            // Excise = round(quantity times excise rate, 2); written with the flag set, so no
            // further recalculation runs.
            CurrentRow["Excise"] = Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Quantity"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(CurrentRow["ExciseRate"].ToString(), 8), 2);
            return true;
        }
        /// <summary>
        /// Builds the location suffix for row errors: the transaction ID when saved, the row's
        /// OA_ManagerialEntriesID when it has one, and the row's position in its table, so the
        /// third row gives Entry number [3]. Without a row only the transaction ID is added.
        /// </summary>
        private string TransactionsID_AndEntryIndexMessage(DataRow CurrentRow = null)
        {
            if (CurrentRow != null)
            {
                // Row position is 1-based.
                int EntryIndex = CurrentRow.Table.Rows.IndexOf(CurrentRow) + 1;
                return "\n" + MyORIS_Tools.GetStringValue((_ID == 0) ? "" : "OA_TransactionsID [" + _ID.ToString() + "] ") + " " + ((MyORIS_Tools.GetIntValue(CurrentRow["OA_ManagerialEntriesID"].ToString()) == 0) ? "" : "OA_ManagerialEntriesID [" + CurrentRow["OA_ManagerialEntriesID"].ToString() + "]") + " <T>Entry number</T> [" + EntryIndex.ToString() + "]";
            }
            return "\n" + MyORIS_Tools.GetStringValue((_ID == 0) ? "" : "OA_TransactionsID [" + _ID.ToString() + "] ");
        }

        /// <summary>
        /// Helper objects are created per instance and disposed in Dispose.
        /// </summary>
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        private GalmeBex.DPCCstruct MyDPCCstruct = new GalmeBex.DPCCstruct();
        /// <summary>
        /// Item balances used by GetPrimeCost.
        /// </summary>
        private Balances MyItemsBalances = new Balances();
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();
        private DataTable ItemDT;
        /// <summary>
        /// Editable item lines from the item view, with display columns; changes raise the handlers
        /// hooked on load.
        /// </summary>
        public DataTable ItemsView = new DataTable();
        /// <summary>
        /// Mirror of ItemsView in the column layout of OA_ManagerialEntries, rebuilt by
        /// Fill_ItemsDataTable before each save.
        /// </summary>
        public DataTable ItemsDataTable = new DataTable();
        private DebitorCreditor MyDebitorCreditor = new DebitorCreditor();
        /// <summary>
        /// Default true; the system option overrides it when options are read, and false disables
        /// SetNewPrimeCosts and GetPrimeCost.
        /// </summary>
        public bool AllowPrimeCostMaintenance = true;
        /// <summary>
        /// View, table and key names used in queries and permission checks.
        /// </summary>
        public string ViewName = "ViewOA_ReturnFromCustomerOperations";
        public string TableName = "OA_Transactions";
        public string IDFieldName = "OA_TransactionsID";
        //---To view and write a transactions entries
        public Transaction BOTransaction = new Transaction();
        /// <summary>
        /// Finds the accounts of the buyer and of each item under their parent accounts for the
        /// entries.
        /// </summary>
        private Account MyAccount = new Account();

        /// <summary>
        /// Columns read and written for the header row; a new stored field needs both this list and
        /// SetProperties.
        /// </summary>
        private string SQLSelectForUpdate = "SELECT [OA_TransactionsID],[OA_TransactionTypesID],[DocumentDate],[TransactionDate],[IsStartBalance],[BuyerID],[ReceiverID],[DocumentComment],[NumericDocumentNumber],[DocumentNumber],[ReceiverAddress],[Supplier],[SupplierAddress],[OA_CostCentreID],[Amount],[OA_ParentAccountForBuyerID],[OA_IncomeAccountForEqualizeID],[OA_IncomeAccountForZeroVATID],[OA_IncomeAccountForUntaxedID],[OA_ReturnedGoodLossAccountID],[OA_PayedVATAccountID],[OA_PayedExciseAccountID],[OA_CurrenciesID],[Rate],[IsRateFixed],[ReceiverAddressID],[SupplierAddressID],[VAT],[Excise],[RS_Waybill_ID],[RS_Waybill_Number],[RS_VAT_ID],[RS_VAT_Number],[RS_TaxDocument_ID],[RS_TaxDocument_Number],[DebitorCreditorVATType],[OwnerVATType],[DueDate],[OA_StatusID] FROM OA_Transactions";
        /// <summary>
        /// Five query slots, indexes 0 to 4, as set up in GetProperties and PrepareNewProperties.
        /// </summary>
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[5];
        private DataTable[] WorkingDataTable = new DataTable[5];
        /// <summary>
        /// Two slots for the partner lookup in fillDebCredAndParentAccInfo.
        /// </summary>
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForParent = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[2];
        private DataTable[] WorkingDataTableForParent = new DataTable[2];
        private Owner MyOwner = new Owner();
        private Tools MyTools = new Tools();
        private Transaction MyTransaction = new Transaction();
        private Item MyItem = new Item();
        private FixedAssets MyFixedAssets = new FixedAssets();
        private StockUnits MyStockUnit = new StockUnits();
        private Currency MyCurrency = new Currency();

        /// <summary>
        /// Identifies this operation's transaction type in OA_TransactionTypes and is the text
        /// ForceGetProperties replaces in the view's SQL.
        /// </summary>
        private string GUID = "D535E216-9A2E-4049-AF77-70B03859F948";
        //---Supplier------------------------------------------------------------------
        public int SupplierID;
        /// <summary>
        /// Supplier name and address are free text saved with the document, defaulting to the
        /// owner's.
        /// </summary>
        public string Supplier;
        public string SupplierAddress;
        private int _SupplierAddressesID;
        private int _OwnerVATType;
        private int _DebitorCreditorVATType;
        //---Document state------------------------------------------------------------
        private DataBase ActiveDatabase;
        /// <summary>
        /// Insert, update or delete; set by the load, add, duplicate and delete paths and used by
        /// the DocumentDate numbering rule and the permission checks.
        /// </summary>
        public ActionTypeENUM UpdateAction;
        private bool DocumentDateHasBeenChanged;
        private DateTime _DueDate;
        /// <summary>
        /// When true, the due date is saved as NULL.
        /// </summary>
        public bool IsDueDateNULL;
        /// <summary>
        /// Value of the option on reflecting information in entries, read by FillAccountsProps.
        /// </summary>
        public bool ReflectInformationInEntries;
        private DateTime _DocumentDate;
        /// <summary>
        /// Date and number as loaded; the DocumentDate setter restores InitDocumentNumber when the
        /// date returns to this date's year.
        /// </summary>
        private DateTime InitDocumentDate;
        private int InitDocumentNumber;
        private string ParentAccountFromParametes;
        private int OA_ParentAccounIDtFromParametes;
        private bool CostCentreHasBeenChenged;
        private bool CurrencyHasbeenChanged;
        private DataTable BuyerItemDT;
        /// <summary>
        /// Filled by DB_BeginTransaction and passed to commit and rollback.
        /// </summary>
        private bool IsExternalDBTransaction;

        private int _ID;
        /// <summary>
        /// Read-only; set by loading and by Update from the Transaction's ID, 0 for unsaved
        /// documents.
        /// </summary>
        public int ID
        {
            get { return _ID; }
        }
        /// <summary>
        /// Read from the view on load and cleared for duplicates; SetProperties does not write it.
        /// </summary>
        public bool DocumentalConfirm
        {
            get { return _DocumentalConfirm; }
        }
        private bool _DocumentalConfirm;

        /// <summary>
        /// Rebuilds ItemsDataTable from ItemsView before saving. First, mirror rows without an ID,
        /// or whose ID no longer appears in the view, are deleted. Then each view row updates its
        /// mirror row by ID or adds a new one. Columns are renamed to the table layout, e.g. 'Unit
        /// prime cost' to UnitPrimeCost and the RS item columns to ItemCode, Item and Unit, and
        /// zero IDs or empty texts become DBNull.
        /// </summary>
        public void Fill_ItemsDataTable(string RelTableIdFieldName)
        {
            DataRow Row;
            int J;
            //First delete rows from ItemsDataTable
            for (J = ItemsDataTable.Rows.Count - 1; J >= 0; J += -1)
            {
                // The loop runs backwards, so rows that Delete removes at once do not shift the
                // rows still to visit.
                if (MyORIS_Tools.GetIntValue(ItemsDataTable.Rows[J][RelTableIdFieldName].ToString()) == 0)
                {
                    ItemsDataTable.Rows[J].Delete();
                }
                else
                {
                    // Mirror rows whose ID is gone from the view are deleted.
                    if (MyORIS_Tools.FindInDataTable(ItemsView, RelTableIdFieldName, ItemsDataTable.Rows[J][RelTableIdFieldName].ToString()) == (-1))
                    {
                        ItemsDataTable.Rows[J].Delete();
                    }
                }
            }
            // Accepting removes the deleted rows, so the indexes FindInDataTable returns below
            // point at live rows.
            ItemsDataTable.AcceptChanges();
            bool AddRow = false;
            for (int I = 0; I < ItemsView.Rows.Count; I++)
            {
                AddRow = false;
                int FindRes = -1;
                // Only view rows with a positive ID can match; new lines always get a new mirror
                // row.
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[I][RelTableIdFieldName].ToString()) > 0)
                {
                    FindRes = MyORIS_Tools.FindInDataTable(ItemsDataTable, RelTableIdFieldName, ItemsView.Rows[I][RelTableIdFieldName].ToString());
                }
                if (FindRes == (-1))
                {
                    AddRow = true;
                }
                if (AddRow == true)
                {
                    Row = ItemsDataTable.NewRow();
                }
                else
                {
                    Row = ItemsDataTable.Rows[FindRes];
                }
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[I]["OA_TransactionsID"].ToString()) == 0)
                {
                    Row["OA_TransactionsID"] = System.DBNull.Value;
                }
                else
                {
                    Row["OA_TransactionsID"] = ItemsView.Rows[I]["OA_TransactionsID"];
                }
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[I]["OA_ItemsID"].ToString()) == 0)
                {
                    Row["OA_ItemsID"] = System.DBNull.Value;
                }
                else
                {
                    Row["OA_ItemsID"] = ItemsView.Rows[I]["OA_ItemsID"];
                }
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[I]["OA_StockUnitsID"].ToString()) == 0)
                {
                    Row["OA_StockUnitsID"] = System.DBNull.Value;
                }
                else
                {
                    Row["OA_StockUnitsID"] = ItemsView.Rows[I]["OA_StockUnitsID"];
                }
                Row["Amount"] = ItemsView.Rows[I]["Amount"];
                Row["Price"] = ItemsView.Rows[I]["Price"];
                Row["Excise"] = ItemsView.Rows[I]["Excise"];
                Row["ExciseRate"] = ItemsView.Rows[I]["ExciseRate"];
                Row["Quantity"] = ItemsView.Rows[I]["Quantity"];
                Row["VAT"] = ItemsView.Rows[I]["VAT"];
                Row["VATRate"] = ItemsView.Rows[I]["VATRate"];
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[I]["OA_EntriesID"].ToString()) == 0)
                {
                    Row["OA_EntriesID"] = System.DBNull.Value;
                }
                else
                {
                    Row["OA_EntriesID"] = ItemsView.Rows[I]["OA_EntriesID"];
                }
                Row["SequenceNumber"] = ItemsView.Rows[I]["SequenceNumber"];
                // Display column names map to table column names here.
                Row["UnitPrimeCost"] = ItemsView.Rows[I]["Unit prime cost"];
                Row["PrimeCost"] = ItemsView.Rows[I]["Prime cost"];
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[I]["OA_AccountsID"].ToString()) == 0) { Row["OA_AccountsID"] = System.DBNull.Value; } else { Row["OA_AccountsID"] = ItemsView.Rows[I]["OA_AccountsID"]; }
                Row["ItemType"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[I]["Item type"].ToString());
                if (ItemsView.Rows[I]["RS item code"].ToString() == "") { Row["ItemCode"] = System.DBNull.Value; } else { Row["ItemCode"] = ItemsView.Rows[I]["RS item code"]; }
                if (ItemsView.Rows[I]["RS item name"].ToString() == "") { Row["Item"] = System.DBNull.Value; } else { Row["Item"] = ItemsView.Rows[I]["RS item name"]; }
                if (ItemsView.Rows[I]["RS item unit"].ToString() == "") { Row["Unit"] = System.DBNull.Value; } else { Row["Unit"] = ItemsView.Rows[I]["RS item unit"]; }
                Row["ItemVATType"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[I]["Item VAT type"].ToString());
                Row["RSItemVATType"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[I]["RS item VAT type"].ToString());
                // The register-unit quantity is saved only for items with a double registration
                // unit.
                if (MyORIS_Tools.GetBooleanValue(ItemsView.Rows[I]["Has a double registration unit"].ToString()))
                {
                    Row["QuantityInRegisterUnit"] = MyORIS_Tools.GetDoubleValue(ItemsView.Rows[I]["Quantity in register unit"].ToString(), 8);
                }
                else
                {
                    Row["QuantityInRegisterUnit"] = System.DBNull.Value;
                }
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[I]["OA_CostCentreID"].ToString()) == 0)
                {
                    Row["OA_CostCentreID"] = System.DBNull.Value;
                }
                else
                {
                    Row["OA_CostCentreID"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[I]["OA_CostCentreID"].ToString());
                }
                if (MyORIS_Tools.GetStringValue(ItemsView.Rows[I]["Comment"].ToString()) == "")
                {
                    Row["Comment"] = System.DBNull.Value;
                }
                else
                {
                    Row["Comment"] = ItemsView.Rows[I]["Comment"].ToString();
                }
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[I]["OA_CostUnitID"].ToString()) == 0)
                {
                    Row["OA_CostUnitID"] = System.DBNull.Value;
                }
                else
                {
                    Row["OA_CostUnitID"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[I]["OA_CostUnitID"].ToString());
                }
                if (AddRow == true)
                {
                    ItemsDataTable.Rows.Add(Row);
                }
            }
            // Accepts the rebuilt rows as baseline.
            ItemsDataTable.AcceptChanges();
        }
        /// <summary>
        /// Chooses the income account for one line and adds the line's net income to the matching
        /// row of IncomeAccs, keyed by account, cost centre and cost unit. Lines with VAT and
        /// owners with a non-zero VAT type use the equalize account. Otherwise partner VAT type 1
        /// or 2 picks the zero-VAT or untaxed account; for other partner types, item VAT type 0, 1
        /// or 2 picks equalize, zero-VAT or untaxed, and other item types leave account 0.
        /// </summary>
        private void FillIncomeAccs(DataTable IncomeAccs, double ItemIncomes, double VATAmount, int ItemVatType, int pOA_CostCentreID, int pOA_CostUnitID)
        {
            int OA_CostCentreIDToUse = pOA_CostCentreID;
            // A row cost centre of 0 falls back to the document's, and a cost unit of 0 to the
            // database default.
            if (OA_CostCentreIDToUse == 0) { OA_CostCentreIDToUse = OA_CostCentreID; }
            int OA_CostUnitIDToUse = pOA_CostUnitID;
            if (OA_CostUnitIDToUse == 0) { OA_CostUnitIDToUse = ActiveDatabase.OA_CostUnitID; }
            int OA_AccountsID = 0;
            // A line carrying VAT always goes to the equalize account, whatever the VAT types.
            if (VATAmount != 0)
            {
                OA_AccountsID = OA_IncomeAccountForEqualizeID;
            }
            else
            {
                if (OwnerVATType == 0)
                {
                    switch (DebitorCreditorVATType)
                    {
                        case 1:
                            OA_AccountsID = OA_IncomeAccountForZeroVATID;
                            break;
                        case 2:
                            OA_AccountsID = OA_IncomeAccountForUntaxedID;
                            break;
                        default:
                            switch (ItemVatType)
                            {
                                case 0:
                                    OA_AccountsID = OA_IncomeAccountForEqualizeID;
                                    break;
                                case 1:
                                    OA_AccountsID = OA_IncomeAccountForZeroVATID;
                                    break;
                                case 2:
                                    OA_AccountsID = OA_IncomeAccountForUntaxedID;
                                    break;
                            }
                            break;
                    }
                }
                else
                {
                    OA_AccountsID = OA_IncomeAccountForEqualizeID;
                }
            }
            // Looks up the row by the three keys; a match adds to the existing total.
            DataRow[] FoundRowsIncomeAccs = IncomeAccs.Select("[OA_AccountsID]=" + OA_AccountsID + " AND [OA_CostCentreID]=" + OA_CostCentreIDToUse + " AND [OA_CostUnitID]=" + OA_CostUnitIDToUse);
            // Example: two lines of 100 and 50 on the same account, centre and unit end up as one
            // row of 150.
            if (FoundRowsIncomeAccs.Length == 0)
            {
                DataRow NewIncomeAccsRow = IncomeAccs.NewRow();
                NewIncomeAccsRow["OA_AccountsID"] = OA_AccountsID;
                NewIncomeAccsRow["OA_CostCentreID"] = OA_CostCentreIDToUse;
                NewIncomeAccsRow["OA_CostUnitID"] = OA_CostUnitIDToUse;
                NewIncomeAccsRow["IncomeValue"] = ItemIncomes;
                IncomeAccs.Rows.Add(NewIncomeAccsRow);
            }
            else
            {
                FoundRowsIncomeAccs[0]["IncomeValue"] = MyORIS_Tools.GetDoubleValue(FoundRowsIncomeAccs[0]["IncomeValue"].ToString(), 8) + ItemIncomes;
            }
        }
        /// <summary>
        /// Tells whether the row's effective cost centre and cost unit differ from the saved pair
        /// and, if so, saves the new pair. Row values of 0 fall back to the document centre and the
        /// default unit. Example: centres 5, 5, 7 with one unit give true, false, true.
        /// </summary>
        private bool PrevExpenceAccountIsDiff(int pOA_CostCentreID, int pOA_CostUnitID, ref int SavedOA_CostCentreID, ref int SavedOA_CostUnitID)
        {
            int OA_CostCentreIDToUse = pOA_CostCentreID;
            if (OA_CostCentreIDToUse == 0) { OA_CostCentreIDToUse = this.OA_CostCentreID; }
            int OA_CostUnitIDToUse = pOA_CostUnitID;
            if (OA_CostUnitIDToUse == 0) { OA_CostUnitIDToUse = ActiveDatabase.OA_CostUnitID; }
            if (SavedOA_CostCentreID != OA_CostCentreIDToUse || SavedOA_CostUnitID != OA_CostUnitIDToUse)
            {
                SavedOA_CostCentreID = OA_CostCentreIDToUse;
                SavedOA_CostUnitID = OA_CostUnitIDToUse;
                return true;
            }
            else
            {
                return false;
            }
        }
        //---Operation effects (Accounting entries)---
        public bool CreateTransactionEntries()
        {
            // Builds the accounting entries into BOTransaction.EntriesListView. It writes a credit
            // to the buyer's account for the total amount, debits to income accounts for net
            // amounts and debits to the VAT and excise accounts for their totals. Stock entries
            // follow, one per line, with a loss-account entry at the head of each run of lines
            // sharing a cost centre and unit. Example: one line of 118 with VAT 18 gives credit
            // buyer 118, debit income 100, debit VAT 18.
            double ItemsAmountsSum = 0;
            double ItemsVATSums = 0;
            double ItemsExciseSums = 0;
            double ItemsPrimeCostSum = 0;
            DataRow NewRow;
            double NetIncomes = 0;
            int ItemVATType = 0;
            // Temporary aggregation of net income per account, cost centre and cost unit.
            DataTable IncomeAccs = new DataTable();
            IncomeAccs.Columns.Add("OA_AccountsID", typeof(int));
            IncomeAccs.Columns.Add("OA_CostCentreID", typeof(int));
            IncomeAccs.Columns.Add("OA_CostUnitID", typeof(int));
            IncomeAccs.Columns.Add("IncomeValue", typeof(double));
            // Nothing is changed if validation fails.
            if (CheckInputsForTransaction() == false)
            {
                return false;
            }
            if (BOTransaction.EntriesListView.Rows.Count > 0)
            {
                // Previous entries are removed so the entries are rebuilt from scratch.
                BOTransaction.EntriesListView.Clear();
            }
            // Links entries to item lines: summary entries get -1 and item entries their line's
            // SequenceNumber, which SetOA_EntriesIDToItemsDataTable uses after saving.
            if (!(BOTransaction.EntriesListView.Columns.Contains("ManagerialSequenceNumber")))
            {
                BOTransaction.EntriesListView.Columns.Add("ManagerialSequenceNumber", typeof(Int32));
            }
            // Sequence numbers are made 1 to n first, so the links match the rows that are saved.
            this.ReasignSequenceNumberSequenceNumber();
            BOTransaction.TransactionDate = _DocumentDate;
            BOTransaction.TransactionComment = DocumentComment.Trim();
            BOTransaction.TransactionDocumentNumber = TransactionDocumentNumber;
            BOTransaction.TransactionTypeGUID = GUID;
            BOTransaction.TransactionDelay = false;
            //---- Calculates moneys for Debitor-------------
            //---- Calculates VAT and Excise moneys --------
            int J;
            for (J = 0; J < ItemsView.Rows.Count; J++)
            {
                ItemsAmountsSum = ItemsAmountsSum + MyORIS_Tools.GetDoubleValue(ItemsView.Rows[J]["Amount"].ToString(), 8);
                ItemsVATSums = ItemsVATSums + MyORIS_Tools.GetDoubleValue(ItemsView.Rows[J]["VAT"].ToString(), 8);
                ItemsExciseSums = ItemsExciseSums + MyORIS_Tools.GetDoubleValue(ItemsView.Rows[J]["Excise"].ToString(), 8);
                ItemsPrimeCostSum = ItemsPrimeCostSum + MyORIS_Tools.GetDoubleValue(ItemsView.Rows[J]["Prime cost"].ToString(), 8);
                // Net income per line = Amount minus VAT minus Excise, rounded to 8 decimals.
                NetIncomes = Math.Round(MyORIS_Tools.GetDoubleValue(ItemsView.Rows[J]["Amount"].ToString(), 8) - MyORIS_Tools.GetDoubleValue(ItemsView.Rows[J]["VAT"].ToString(), 8) - MyORIS_Tools.GetDoubleValue(ItemsView.Rows[J]["Excise"].ToString(), 8), 8);
                ItemVATType = MyORIS_Tools.GetIntValue(ItemsView.Rows[J]["Item VAT type"].ToString());
                FillIncomeAccs(IncomeAccs, NetIncomes, MyORIS_Tools.GetDoubleValue(ItemsView.Rows[J]["VAT"].ToString(), 8), ItemVATType, MyORIS_Tools.GetIntValue(ItemsView.Rows[J]["OA_CostCentreID"].ToString()), MyORIS_Tools.GetIntValue(ItemsView.Rows[J]["OA_CostUnitID"].ToString()));
            }
            NewRow = BOTransaction.EntriesListView.NewRow();
            BOTransaction.EntriesListView.Rows.Add(NewRow);
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = (-1);
            // The buyer's own account under the parent account, from MyAccount.GetAccountByParent.
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = MyAccount.GetAccountByParent(OA_ParentAccountForBuyerID, AccountCategoryENUM.DebitorCreditor, _BuyerID, ActiveDatabase, true, false);
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = ItemsAmountsSum;
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = _OA_CurrenciesID;
            // A fixed rate is carried into the entry only for a foreign currency.
            if ((IsRateFixed == true))
            {
                if (_OA_CurrenciesID != ActiveDatabase.RegisterCurrenciesID)
                {
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = _Rate;
                }
            }
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = _OA_CostCentreID;
            // The buyer entry is the main entry.
            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;
            foreach (DataRow DR in IncomeAccs.Rows)
            {
                NewRow = BOTransaction.EntriesListView.NewRow();
                BOTransaction.EntriesListView.Rows.Add(NewRow);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = (-1);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = DR["OA_AccountsID"];
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = DR["IncomeValue"];
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = _OA_CurrenciesID;
                if ((IsRateFixed == true))
                {
                    if (_OA_CurrenciesID != ActiveDatabase.RegisterCurrenciesID)
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = _Rate;
                    }
                }
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = DR["OA_CostCentreID"];
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = DR["OA_CostUnitID"];
                // Income, VAT and excise entries are not main entries.
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = false;
            }
            // VAT and excise entries are added only for a positive total.
            if (ItemsVATSums > 0)
            {
                NewRow = BOTransaction.EntriesListView.NewRow();
                BOTransaction.EntriesListView.Rows.Add(NewRow);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = (-1);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_PayedVATAccountID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = ItemsVATSums;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = _OA_CurrenciesID;
                if ((IsRateFixed == true))
                {
                    if (_OA_CurrenciesID != ActiveDatabase.RegisterCurrenciesID)
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = _Rate;
                    }
                }
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = _OA_CostCentreID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = false;
            }
            if (ItemsExciseSums > 0)
            {
                NewRow = BOTransaction.EntriesListView.NewRow();
                BOTransaction.EntriesListView.Rows.Add(NewRow);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = (-1);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_PayedExciseAccountID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = ItemsExciseSums;
                if ((IsRateFixed == true))
                {
                    if (_OA_CurrenciesID != ActiveDatabase.RegisterCurrenciesID)
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Rate"] = _Rate;
                    }
                }
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = _OA_CostCentreID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = false;
            }
            //---- Calculates moneys for Stock -------------
            int PrevCostCentreIDSaved = 0;
            int PrevCostUnitIDSaved = 0;
            for (J = 0; J < ItemsView.Rows.Count; J++)
            {
                // A new cost centre/unit group starts with a main entry on the returned goods loss
                // account in the register currency, carrying no amount here.
                if (PrevExpenceAccountIsDiff(MyORIS_Tools.GetIntValue(ItemsView.Rows[J]["OA_CostCentreID"].ToString()), MyORIS_Tools.GetIntValue(ItemsView.Rows[J]["OA_CostUnitID"].ToString()), ref PrevCostCentreIDSaved, ref PrevCostUnitIDSaved))
                {
                    NewRow = BOTransaction.EntriesListView.NewRow();
                    BOTransaction.EntriesListView.Rows.Add(NewRow);
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = OA_ReturnedGoodLossAccountID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = PrevCostCentreIDSaved;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = PrevCostUnitIDSaved;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CurrenciesID"] = ActiveDatabase.RegisterCurrenciesID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;
                }
                NewRow = BOTransaction.EntriesListView.NewRow();
                BOTransaction.EntriesListView.Rows.Add(NewRow);
                // The item entry links back to its line by SequenceNumber.
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[J]["SequenceNumber"].ToString());
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = PrevCostCentreIDSaved;
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostUnitID"] = ActiveDatabase.OA_CostUnitID;
                // The item's account under the line's parent account, from
                // MyAccount.GetAccountByParent.
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = MyAccount.GetAccountByParent(MyORIS_Tools.GetIntValue(ItemsView.Rows[J]["OA_AccountsID"].ToString()), AccountCategoryENUM.Item, MyORIS_Tools.GetIntValue(ItemsView.Rows[J]["OA_ItemsID"].ToString()), ActiveDatabase, true, false);
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_StockUnitsID"] = MyORIS_Tools.GetIntValue(ItemsView.Rows[J]["OA_StockUnitsID"].ToString());
                // Prime cost is converted to the register currency by multiplying with _Rate when
                // the document currency is foreign, so 10 at rate 400 gives 4000. Without a prime
                // cost, lines of item type 0 get Amount calculation type 1 instead of an amount.
                if (MyORIS_Tools.GetDoubleValue(ItemsView.Rows[J]["Prime cost"].ToString(), 8) != 0)
                {
                    if (_OA_CurrenciesID != ActiveDatabase.RegisterCurrenciesID)
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = Math.Round(MyORIS_Tools.GetDoubleValue(ItemsView.Rows[J]["Prime cost"].ToString(), 8) * _Rate, 8);
                    }
                    else
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = MyORIS_Tools.GetDoubleValue(ItemsView.Rows[J]["Prime cost"].ToString(), 8);
                    }
                }
                else
                {
                    if (MyORIS_Tools.GetIntValue(ItemsView.Rows[J]["Item type"].ToString()) == 0)
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Amount calculation type"] = 1;
                    }
                }
                // Debit quantity is in the row's unit; for items with a double registration unit
                // the register-unit quantity goes into Debit stock.
                BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit quantity"] = MyORIS_Tools.GetDoubleValue(ItemsView.Rows[J]["Quantity"].ToString(), 8);
                if (MyORIS_Tools.GetBooleanValue(ItemsView.Rows[J]["Has a double registration unit"].ToString()))
                {
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit stock"] = MyORIS_Tools.GetDoubleValue(ItemsView.Rows[J]["Quantity in register unit"].ToString(), 8);
                }
            }
            // The final step is handed to the Transaction object.
            BOTransaction.CorrectDisbalanceAndCheckProperties(true);
            return true;
        }

        /// <summary>
        /// Validates lines and settings before entries are built, in stages. Every line needs an
        /// item, reported once; lines with a double registration unit and a quantity need a
        /// register-unit quantity; the total must be positive. Then come the buyer, the parent
        /// account, the three income accounts, and the VAT and excise accounts when such amounts
        /// exist. Each stage returns false when it found an error.
        /// </summary>
        private bool CheckInputsForTransaction()
        {
            bool IsError = false;
            bool VATExists = false;
            bool CanDelete = false;
            bool ExciseExists = false;
            // A document without lines is an error on its own.
            if (ItemsView.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51158, "", this.TransactionsID_AndEntryIndexMessage(null), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                return false;
            }
            for (int J = 0; J < ItemsView.Rows.Count; J++)
            {
                DataRow CurrentRow = ItemsView.Rows[J];
                //Check if the item is set
                if (MyORIS_Tools.GetIntValue(ItemsView.Rows[J]["OA_ItemsID"].ToString()) == 0)
                {
                    // CanDelete only marks that a missing item was already reported, so only the
                    // first such line is logged.
                    if (CanDelete == false)
                    {
                        CanDelete = true;
                        ActiveDatabase.ErrorAdd(51156, "", this.TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                        IsError = true;
                    }
                }
                else
                {
                    // VAT and excise are considered only on lines with an item.
                    if (MyORIS_Tools.GetDoubleValue(ItemsView.Rows[J]["VAT"].ToString(), 8) > 0)
                    {
                        VATExists = true;
                    }
                    if (MyORIS_Tools.GetDoubleValue(ItemsView.Rows[J]["Excise"].ToString(), 8) > 0)
                    {
                        ExciseExists = true;
                    }
                }
                //Check quantity in register unit
                if (MyORIS_Tools.GetBooleanValue(ItemsView.Rows[J]["Has a double registration unit"].ToString()))
                {
                    if (MyORIS_Tools.GetDoubleValue(ItemsView.Rows[J]["Quantity"].ToString(), 8) != 0)
                    {
                        if (MyORIS_Tools.GetDoubleValue(ItemsView.Rows[J]["Quantity in register unit"].ToString(), 8) == 0)
                        {
                            ActiveDatabase.ErrorAdd(51246, "", "<T>Item has a double registration unit.</T>\n" + "<T>Item</T> [" + ItemsView.Rows[J]["Code"].ToString() + "]" + ItemsView.Rows[J]["Item"].ToString() + this.TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                            IsError = true;
                        }
                    }
                }
            }
            //Check the total amount
            double Amount = 0;
            // Passing the fields _VAT and _Excise refreshes the document totals; Amount is a
            // local.
            this.CalculateAmountAndExpenceSums(ref Amount, ref _VAT, ref _Excise);
            // Zero or negative totals are rejected.
            if (Amount <= 0)
            {
                ActiveDatabase.ErrorAdd(51157, "", this.TransactionsID_AndEntryIndexMessage(null), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                IsError = true;
            }
            if (IsError == true)
            {
                return false;
            }
            //Check the buyer
            if (_BuyerID < 1)
            {
                ActiveDatabase.ErrorAdd(51164, "", this.TransactionsID_AndEntryIndexMessage(null), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                IsError = true;
            }
            if (IsError == true)
            {
                return false;
            }
            //Check parent account for a particular debitor/creditor
            if (OA_ParentAccountForBuyerID < 1)
            {
                ActiveDatabase.ErrorAdd(51165, "", this.CheckPars() + this.TransactionsID_AndEntryIndexMessage(null), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                IsError = true;
            }
            if (IsError == true)
            {
                return false;
            }
            //Check income account for equalize
            if (OA_IncomeAccountForEqualizeID < 1)
            {
                ActiveDatabase.ErrorAdd(51155, "", this.CheckPars() + this.TransactionsIDMessage("<T>Income account for equalize</T>\n OA_IncomeAccountForEqualizeID =0."), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                IsError = true;
            }
            //Check income accounts for zero VAT and untaxed
            if (_OA_IncomeAccountForZeroVATID < 1)
            {
                ActiveDatabase.ErrorAdd(51155, "", this.CheckPars() + this.TransactionsIDMessage("<T>Incomes account for zero VAT supply</T>\n _OA_IncomesAccountForZeroVATID =0."), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                IsError = true;
            }
            if (_OA_IncomeAccountForUntaxedID < 1)
            {
                ActiveDatabase.ErrorAdd(51155, "", this.CheckPars() + this.TransactionsIDMessage("<T>Incomes account for untaxed supply</T>\n _OA_IncomesAccountForUntaxedID =0."), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                IsError = true;
            }
            if (IsError == true)
            {
                return false;
            }
            //Check account for payed VAT
            if (VATExists == true)
            {
                if (OA_PayedVATAccountID < 1)
                {
                    ActiveDatabase.ErrorAdd(51166, "", this.CheckPars() + this.TransactionsID_AndEntryIndexMessage(null), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                    IsError = true;
                }
            }
            if (IsError == true)
            {
                return false;
            }
            //Check account for payed excise
            if (ExciseExists == true)
            {
                if (OA_PayedExciseAccountID < 1)
                {
                    ActiveDatabase.ErrorAdd(51166, "", this.CheckPars() + this.TransactionsID_AndEntryIndexMessage(null), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                    IsError = true;
                }
            }
            if (IsError == true)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Hint added to errors caused by missing system parameters.
        /// </summary>
        private string CheckPars()
        {
            return "<T>Check the system parameters!</T>\n";
        }
        /// <summary>
        /// Optional prefix on its own line, followed by the transaction ID when the document is
        /// saved.
        /// </summary>
        private string TransactionsIDMessage(string PrefixString = "")
        {
            return ((PrefixString == "") ? "" : PrefixString + "\n") + ((_ID == 0) ? "" : "OA_TransactionsID [" + _ID.ToString() + "] ");
        }

        /// <summary>
        /// Marks all entries deleted, then accepts so the table ends empty, and clears the comment.
        /// </summary>
        public bool ClearTransactionEntries()
        {
            // The loop runs backwards, so rows removed at once do not shift the rows still to
            // visit.
            for (int J = this.BOTransaction.EntriesListView.Rows.Count - 1; J >= 0; J += -1)
            {
                this.BOTransaction.EntriesListView.Rows[J].Delete();
            }
            //accept deleting
            this.BOTransaction.EntriesListView.AcceptChanges();
            this.BOTransaction.TransactionComment = "";
            return true;
        }
        /// <summary>
        /// Recomputes the prime costs of all lines after a document-level change. It returns early
        /// when maintenance is off, when a subscriber cancels, or when there are no lines.
        /// </summary>
        public void SetNewPrimeCosts(PrimeCostChangingReasonENUM pResetPrimeCostReason)
        {
            if (AllowPrimeCostMaintenance == false) { return; }
            bool Cancel = false;
            BeforeReturnFromCustomerResetPricesEventArgs e = new BeforeReturnFromCustomerResetPricesEventArgs(Cancel, pResetPrimeCostReason);
            this.OnBeforeReturnFromCustomerResetPrices(e);
            // A subscriber can veto the recalculation.
            if (e.Cancel == true) { return; }
            //---------------------------------------------
            string CommaSeparatedItemsIDs = "";
            if (ItemsView.Rows.Count == 0) { return; };
            foreach (DataRow Row in ItemsView.Rows)
            {
                // Lines without an item add an empty part; GetPrimeCost normalizes each part with
                // GetIntValue.
                CommaSeparatedItemsIDs = CommaSeparatedItemsIDs + ((CommaSeparatedItemsIDs == "") ? "" : ",") + Row["OA_ItemsID"].ToString();
            }
            if (CommaSeparatedItemsIDs == "") { return; }
            GetPrimeCost(CommaSeparatedItemsIDs);

        }
        /// <summary>
        /// Sets unit prime cost from stock balances as of the document date for the document cost
        /// centre; with a row given only that row is updated, otherwise all rows. For a balance row
        /// matching item and parent account, unit cost = Debit Equivalent / Stock balance / _Rate,
        /// e.g. 5000 / 20 / 1 = 250. A zero balance uses the last supply's unit cost divided by the
        /// rate, and a zero rate leaves the cost at 0.
        /// </summary>
        private void GetPrimeCost(string CommaSeparatedItemsIDs, DataRow CurrentRow = null)
        {
            if (AllowPrimeCostMaintenance == false) { return; }
            if (CurrentRow != null)
            {
                // Costs start at 0, so items without a balance row end at 0.
                CurrentRow["Unit prime cost"] = 0;
            }
            else
            {
                foreach (DataRow Row in ItemsView.Rows)
                {
                    Row["Unit prime cost"] = 0;
                }
            }
            // Transaction type whose entries GetUnitPrimeCostFromLastSupply reads as the last
            // supply.
            string AssemblingOP_GUID = "51FB3A8D-1B84-4668-B7F9-1F69D269E9B6";
            string AssemblingOP_TrTypID = MyORIS_Tools.GetValue("[OA_TransactionTypesID]", "[OA_TransactionTypes]", " [GUID]=N'" + AssemblingOP_GUID + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            DataTable DT = new DataTable();
            // Balances are taken as of the document date and for the document cost centre.
            MyDPCCstruct.Date = this._DocumentDate;
            MyDPCCstruct.CostCentreIDs = this._OA_CostCentreID.ToString();
            MyDPCCstruct.ShowZeroResults = true;
            string[] ItemsIDParts = CommaSeparatedItemsIDs.Split(',');
            for (int K = 0; K < ItemsIDParts.Length; K++)
            {
                // Each part becomes an integer text, so the IN list holds only numbers.
                ItemsIDParts[K] = MyORIS_Tools.GetIntValue(ItemsIDParts[K].Trim()).ToString();
            }
            MyItemsBalances.ListFillData(ActiveDatabase, ref DT, MyDPCCstruct, 0, "[OA_ItemsID] IN (" + string.Join(",", ItemsIDParts) + ")", "", false, 0);
            if (DT.Rows.Count != 0)
            {
                foreach (DataRow DR in DT.Rows)
                {
                    if (CurrentRow == null)
                    {
                        // Several lines with the same item and account all get the cost.
                        DataRow[] FRows = ItemsView.Select("[OA_ItemsID]=" + DR["OA_ItemsID"].ToString() + " AND [OA_AccountsID]=" + DR["ParentID"].ToString());
                        for (int J = 0; J < FRows.Length; J++)
                        {
                            if (MyORIS_Tools.GetDoubleValue(DR["Stock balance"].ToString(), 8) != 0 && this._Rate != 0)
                            {
                                FRows[J]["Unit prime cost"] = MyORIS_Tools.GetDoubleValue(DR["Debit Equivalent"].ToString(), 8) / MyORIS_Tools.GetDoubleValue(DR["Stock balance"].ToString(), 8) / this._Rate;
                            }
                            if (MyORIS_Tools.GetDoubleValue(DR["Stock balance"].ToString(), 8) == 0 && this._Rate != 0)
                            {
                                FRows[J]["Unit prime cost"] = GetUnitPrimeCostFromLastSupply(AssemblingOP_TrTypID, DR["OA_ItemsID"].ToString()) / this._Rate;
                            }
                        }
                    }
                    else
                    {
                        if (CurrentRow["OA_ItemsID"].ToString() == DR["OA_ItemsID"].ToString() && CurrentRow["OA_AccountsID"].ToString() == DR["ParentID"].ToString())
                        {
                            if (MyORIS_Tools.GetDoubleValue(DR["Stock balance"].ToString(), 8) != 0 && this._Rate != 0)
                            {
                                CurrentRow["Unit prime cost"] = MyORIS_Tools.GetDoubleValue(DR["Debit Equivalent"].ToString(), 8) / MyORIS_Tools.GetDoubleValue(DR["Stock balance"].ToString(), 8) / this._Rate;
                            }
                            if (MyORIS_Tools.GetDoubleValue(DR["Stock balance"].ToString(), 8) == 0 && this._Rate != 0)
                            {
                                CurrentRow["Unit prime cost"] = GetUnitPrimeCostFromLastSupply(AssemblingOP_TrTypID, DR["OA_ItemsID"].ToString()) / this._Rate;
                            }
                            // For a single row the total prime cost follows as unit cost times
                            // quantity.
                            CurrentRow["Prime cost"] = MyORIS_Tools.GetDoubleValue(CurrentRow["Unit prime cost"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(CurrentRow["Quantity"].ToString(), 8);
                        }
                    }
                }
            }
            // Accepts the cost changes as baseline.
            ItemsView.AcceptChanges();
            DT = null;
        }
        /// <summary>
        /// Reads the latest entry, on or before the document date, of the given transaction type on
        /// an account of the item; its Equivalent divided by its Stock is the unit cost. No entry,
        /// or any exception, gives 0.
        /// </summary>
        private double GetUnitPrimeCostFromLastSupply(string SupplyID, string pOA_ItemsID)
        {
            double ValueToReturn = 0;
            try
            {
                DataTable DT = new DataTable();
                // TOP (1) with a descending transaction date picks the latest entry.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT TOP (1) [E].[Equivalent],[E].[Equivalent2],[E].[Stock] FROM [OA_Transactions] AS [T] RIGHT JOIN([OA_Accounts] AS [A] RIGHT JOIN [OA_Entries] AS [E] ON [A].[OA_AccountsID]=[E].[OA_AccountsID])ON [T].[OA_TransactionsID]=[E].[OA_TransactionsID]WHERE [T].[TransactionDate]<= " + MyORIS_Tools.SQLDate(DocumentDate) + " AND[T].[OA_TransactionTypesID]=" + SupplyID + " AND[A].[OA_ItemsID]=" + pOA_ItemsID + " ORDER BY [TransactionDate] DESC", DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DT.Rows.Count != 0)
                {
                    ValueToReturn = (MyORIS_Tools.GetDoubleValue(DT.Rows[0]["Equivalent"].ToString(), 8) / MyORIS_Tools.GetDoubleValue(DT.Rows[0]["Stock"].ToString(), 8));
                }
                DT = null;
            }
            catch
            {
            }
            return ValueToReturn;
        }
        /// <summary>
        /// Создаёт документ
        /// </summary>
        public bool CreateTransaction()
        {
            // Validates, sets date and comment on the Transaction and builds its entries.
            if (this.CheckInputsForTransaction() == false)
            {
                return false;
            }
            this.BOTransaction.TransactionDate = _DocumentDate;
            this.BOTransaction.TransactionComment = DocumentComment;
            if (this.CreateTransactionEntries() == false)
            {
                // Partial entries are removed, so nothing half built is saved later.
                this.ClearTransactionEntries();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Only refreshes the document totals from the lines.
        /// </summary>
        public void ExpenseCostSharing()
        {
            this.CalculateAmountAndExpenceSums(ref _Amount, ref _VAT, ref _Excise);
        }
        /// <summary>
        /// Fetches the rate of a currency code for the document date through a temporary Currency
        /// object; _Rate ends as that object's CurrencyRate after GetRate.
        /// </summary>
        private void GetCurrencyRate(string NewValue)
        {
            Currency Currencies = new Currency();
            _Rate = Currencies.GetRate(NewValue, _DocumentDate, ActiveDatabase);
            _Rate = Currencies.CurrencyRate;
            Currencies.Dispose();
            Currencies = null;
        }
        /// <summary>
        /// Writes the RS VAT reference straight into an existing OA_Transactions row through the
        /// given database and returns false when no such row exists. The loaded object's fields are
        /// not updated.
        /// </summary>
        public bool SetVAT(DataBase pActiveDatabase, int OA_TransactionsID, int RS_VAT_ID, string RS_VAT_Number)
        {
            // The existence check comes first; a missing transaction gives false without an
            // update.
            string QueryResult = MyORIS_Tools.GetValue("[OA_TransactionsID]", "[OA_Transactions]", " WHERE [OA_TransactionsID]=" + OA_TransactionsID.ToString(), pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            if (QueryResult == "") { return false; }
            return MyORIS_Tools.RunSQLCommand("UPDATE [OA_Transactions] SET [RS_VAT_ID]=" + RS_VAT_ID.ToString() + ",[RS_VAT_Number]=N'" + RS_VAT_Number.Replace("'", "''") + "' WHERE [OA_TransactionsID]=" + OA_TransactionsID.ToString(), pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, true, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
        }
        /// <summary>
        /// Same for the RS waybill reference.
        /// </summary>
        public bool SetWaybill(DataBase pActiveDatabase, int OA_TransactionsID, int RS_Waybill_ID, string RS_Waybill_Number)
        {
            string QueryResult = MyORIS_Tools.GetValue("[OA_TransactionsID]", "[OA_Transactions]", " WHERE [OA_TransactionsID]=" + OA_TransactionsID.ToString(), pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            if (QueryResult == "") { return false; }
            return MyORIS_Tools.RunSQLCommand("UPDATE [OA_Transactions] SET [RS_Waybill_ID]=" + RS_Waybill_ID.ToString() + ",[RS_Waybill_Number]=N'" + RS_Waybill_Number.Replace("'", "''") + "' WHERE [OA_TransactionsID]=" + OA_TransactionsID.ToString(), pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, true, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
        }
        /// <summary>
        /// Same for the RS tax document reference.
        /// </summary>
        public bool SetTaxDocument(DataBase pActiveDatabase, int OA_TransactionsID, int RS_TaxDocument_ID, string RS_TaxDocument_Number)
        {
            string QueryResult = MyORIS_Tools.GetValue("[OA_TransactionsID]", "[OA_Transactions]", " WHERE [OA_TransactionsID]=" + OA_TransactionsID.ToString(), pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            if (QueryResult == "") { return false; }
            return MyORIS_Tools.RunSQLCommand("UPDATE [OA_Transactions] SET [RS_TaxDocument_ID]=" + RS_TaxDocument_ID.ToString() + ",[RS_TaxDocument_Number]=N'" + RS_TaxDocument_Number.Replace("'", "''") + "' WHERE [OA_TransactionsID]=" + OA_TransactionsID.ToString(), pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, true, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
        }
        /// <summary>
        /// Reapplies the VAT rate rule to every line; each write passes through the VATRate case of
        /// OnColumnChanging, which recomputes VAT and raises the totals event.
        /// </summary>
        public void RecalculateVATRate()
        {
            foreach (DataRow Row in ItemsView.Rows)
            {
                // Same rule as GenerateVATRate, with the current VAT types.
                Row["VATRate"] = (OwnerVATType == 0 && MyORIS_Tools.GetIntValue(Row["Item VAT type"].ToString()) == 0 && DebitorCreditorVATType == 0) ? VATRate : 0;
            };
        }
    }
}
