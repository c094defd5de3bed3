/*
 * Loads, edits, validates and saves one transfer order: a header row in OA_Transactions plus its
 * line rows in OA_ManagerialEntries. It also fills paged lists of such orders. Get, GetByID,
 * AddNew or Duplicate fill the working tables, and every later call depends on the ActiveDatabase
 * they set. Callers then change header properties and edit the ItemsView grid, whose change events
 * resolve items, units, cost centres and accounts and keep each line's amount equal to quantity
 * times price. Update copies the state back into the rows and writes header, lines and transaction
 * links in one database transaction. Changing a sale price type reprices every line through
 * ResetPrices, which first raises an event that can cancel it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Data;
using System.IO;
using System.Reflection;
using GalmeBex;
using System.Security;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;  // for COMVisible attribute only

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM as well as .NET. One instance holds one order: its header table, the editable
    /// line grid, the save table for lines and the helper business objects, all released by
    /// Dispose.
    /// </summary>
    [ComVisible(true)] 
    public class OrdersOfTransfers : IDisposable
    {
        /// <summary>
        /// Matched against the [GUID] column of OA_TransactionTypes to find the transaction type ID
        /// used for numbering, duplicate checks and saving. ForceGetProperties also replaces this
        /// exact text inside the stored view declaration.
        /// </summary>
        private string GUID = "C996BECD-7441-4D07-988D-4A1C2190383D";
        /// <summary>
        /// Callback signature for total changes. It receives the sum of Amount over the grid rows
        /// that are not marked deleted.
        /// </summary>
        public delegate void TotalsChange(double _Amount);
        /// <summary>
        /// Runs the managed cleanup and tells the garbage collector not to finalize this object
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// With disposing true, detaches the grid handlers first so the line table can no longer
        /// call back into this object. It then drops the table references and disposes every helper
        /// object. With disposing false nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing a handler through a new delegate instance works because delegates
                // compare equal when they share target and method.
                if (ItemsView != null)
                {
                    ItemsView.TableNewRow -= new DataTableNewRowEventHandler(OnTableNewRow);
                    ItemsView.ColumnChanging -= new DataColumnChangeEventHandler(OnColumnChanging);
                    ItemsView.RowDeleted    -= new DataRowChangeEventHandler(OnRowDelete);
                }
                // Dropping these references lets the tables be collected even while a caller still
                // holds this object.
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTableForCheckProps = null;;
                DataTable_ = null;
                ItemsView = null;
                ItemsDataTable = null;
                AccountDatatable = null;
                ListDataSet = null;
                // The helpers come from field initializers, so they are non-null when Dispose
                // first runs.
                MyDORVOTRO_Tools.Dispose();
                TransactionLinks.Dispose();
                MyAccountBalances.Dispose();
                MyAccount.Dispose();
                MyCurrency.Dispose();
                MyItem.Dispose();
                MyFixedAssets.Dispose();
                MyDebitorCreditor.Dispose();
                MyOwner.Dispose();
                MyTools.Dispose();
            }
        }

        /// <summary>
        /// Задание инициализации объекта заказ на перемещение.
        /// </summary>
        #region ========== Initialization ==========
        private DataBase ActiveDatabase;
        /// <summary>
        /// Shared data-access helper. Every query, read, save, transaction call and value
        /// conversion in this class goes through it. Its ErrorNumber, ErrorDescription and
        /// ErrorCommand hold the last failure, which is copied into ActiveDatabase's error list.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        /// <summary>
        /// Header row of the order, filled as WorkingDataTable[0]. SetProperties writes the
        /// in-memory properties into its first row before Update saves it.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();
        /// <summary>
        /// Links between this order and other transactions. GetProperties loads them before
        /// anything else, and Update saves them inside the same transaction as the order.
        /// </summary>
        public TransactionLinks TransactionLinks = new TransactionLinks();// Объект связи операций
        /// <summary>
        /// Editable line grid read from the lines view; this is the table callers bind to. Its
        /// TableNewRow, ColumnChanging and RowDeleted events drive lookups, renumbering and totals.
        /// Fill_ItemsDataTable copies it into ItemsDataTable before saving.
        /// </summary>
        public DataTable ItemsView = new DataTable();
        /// <summary>
        /// Updatable rows of OA_ManagerialEntries. Lines are written only from this table, because
        /// the grid's spec is marked not for update.
        /// </summary>
        public DataTable ItemsDataTable = new DataTable();
        /// <summary>
        /// Used by SetOA_ItemsID to read the stock balance that becomes a line's default quantity.
        /// </summary>
        AccountBalances MyAccountBalances = new AccountBalances();
        /// <summary>
        /// Filter handed to the balance query. Its Date, CostCentreIDs, CurrenciesIDs and
        /// CostUnitIDs are all set just before each query, so values left over from an earlier line
        /// do not matter.
        /// </summary>
        DPCCstruct MyDPCCstruct = new DPCCstruct();
        /// <summary>
        /// Receives the balance rows for one account. Only the first row's Stock balance column is
        /// read.
        /// </summary>
        private DataTable AccountDatatable = new DataTable();
        Account MyAccount = new Account();
        Currency MyCurrency = new Currency();
        Item MyItem = new Item();
        FixedAssets MyFixedAssets = new FixedAssets();
        /// <summary>
        /// The view is used for lists, permissions and display names, the table for saving the
        /// header, and the key column for identifying header rows.
        /// </summary>
        public string ViewName  = "ViewOA_OrdersOfTransfers";
        public string TableName = "OA_Transactions";
        public string IDFieldName = "OA_TransactionsID";
        #endregion
        #region  ========== Attached Events ===========
        /// <summary>
        /// Custom add and remove accessors store handlers in TotalsChangedEventInternal.
        /// RiseTotalsEvent does no recalculation at all while this list is empty.
        /// </summary>
        public event TotalsChange TotalsChangedEvent
        {
            // Synchronized on an instance method locks on the object itself, so concurrent
            // subscriptions cannot overwrite each other's combined delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                TotalsChangedEventInternal = (TotalsChange)Delegate.Combine(TotalsChangedEventInternal, value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                TotalsChangedEventInternal = (TotalsChange)Delegate.Remove(TotalsChangedEventInternal, value);
            }
        }
        /// <summary>
        /// Raised by ResetPrices before any line is repriced, and only when the grid has rows. A
        /// handler that sets Cancel makes ResetPrices return without recording the new type or
        /// touching prices.
        /// </summary>
        public event BeforeOrdersOfTransferResetPricesEventHandler BeforeOrdersOfTransferResetPrices
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                BeforeOrdersOfTransferResetPricesEventHandlerEvent = (BeforeOrdersOfTransferResetPricesEventHandler)Delegate.Combine(BeforeOrdersOfTransferResetPricesEventHandlerEvent, value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                BeforeOrdersOfTransferResetPricesEventHandlerEvent = (BeforeOrdersOfTransferResetPricesEventHandler)Delegate.Remove(BeforeOrdersOfTransferResetPricesEventHandlerEvent, value);
            }
        }
        /// <summary>
        /// Invokes the subscribers directly with this object as sender. With no subscriber the call
        /// does nothing.
        /// </summary>
        protected virtual void OnBeforeOrdersOfTransferResetPrices(BeforeOrdersOfTransferResetPricesEventArgs e)
        {
            // The null test is needed because invoking a null delegate throws.
            if (BeforeOrdersOfTransferResetPricesEventHandlerEvent != null)
                BeforeOrdersOfTransferResetPricesEventHandlerEvent(this, e);
        }
        #endregion
        #region ========== Properties ==========
        /// <summary>
        /// Свойства объекта заказ на перемещение.
        /// </summary>        

        private TotalsChange TotalsChangedEventInternal = null;
        private BeforeOrdersOfTransferResetPricesEventHandler BeforeOrdersOfTransferResetPricesEventHandlerEvent = null;
        /// <summary>
        /// Decides whether the next Update inserts, updates or deletes, and changes how the
        /// DocumentDate setter renumbers. GetProperties, PrepareNewProperties, Duplicate and
        /// RealDelete set it.
        /// </summary>
        public ActionTypeENUM UpdateAction = ActionTypeENUM.ActionType_Insert;                     // Действие еад записью в базе данных

        /// <summary>
        /// Key of the loaded order; 0 means a new order that has not been saved. GetProperties and
        /// Update re-read it from the header row, so it always holds the stored key.
        /// </summary>
        private int _ID = 0;

        /// <summary>
        /// Sum of line amounts, kept up to date by CalculateTotals. Update recalculates it before
        /// SetProperties writes it to the header.
        /// </summary>
        private double _Amount = 0;        // аza-collection={"OA_Transactions"}
        public double Amount
        {
            get
            {
                return _Amount;
            }
        }

        /// <summary>
        /// Each ID field is paired with the display name it resolves to. The setters below query
        /// OA_CostCentre or OA_Status so that both halves of a pair always change together.
        /// </summary>
        private int _OA_CostCentreID = 0;
        private string _CostCentreFrom = "";

        private int _ToOA_CostCentreID = 0;
        private string _CostCentreTo = "";

        private int _OA_StatusID = 0;
        private string _Status = "";

        /// <summary>
        /// Starts at the current time. IsDeliveryDateNULL decides whether SetProperties stores this
        /// value or NULL.
        /// </summary>
        private DateTime _DeliveryDate = DateTime.Now;
        /// <summary>
        /// When true, SetProperties writes NULL whatever _DeliveryDate holds. ClearPublicVariables
        /// sets it, and any assignment through DeliveryDate clears it. That is why loading assigns
        /// through the property only when the column has a value.
        /// </summary>
        public bool IsDeliveryDateNULL = false;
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


        /// <summary>
        /// Only the year takes part in numbering. InitDocumentDate and InitDocumentNumber remember
        /// the loaded values, so moving the date back into the loaded year restores the loaded
        /// number.
        /// </summary>
        private DateTime _DocumentDate = DateTime.Now;          // az-collection={"OA_Transactions"}
        DateTime InitDocumentDate = DateTime.Now;
        int InitDocumentNumber = 0;
        /// <summary>
        /// The setter renumbers before storing the date. Example: an order loaded as number 17 in
        /// year Y and moved to year Y+1 gets the highest number of Y+1 plus one. Moved back to any
        /// date in year Y, it gets 17 again.
        /// </summary>
        public DateTime DocumentDate                            // az-collection={"OA_Transactions"}
        {
            get
            {
                return _DocumentDate;
            }
            set
            {
                // For a saved order, the number follows the loaded year. A new order keeps its
                // number while the year stays the same and renumbers when the year changes.
                if (UpdateAction != ActionTypeENUM.ActionType_Insert)
                {
                    if (InitDocumentDate.Year == value.Year)
                        DocumentNumber = InitDocumentNumber;
                    else
                        DocumentNumber = GetNewNumericDocumentNumber(value);
                }
                else if (_DocumentDate.Year != value.Year)
                {
                    DocumentNumber = GetNewNumericDocumentNumber(value);
                }
                _DocumentDate = value;
            }
        }

        /// <summary>
        /// Resolved from the [GUID] lookup each time a number is generated or the order is saved,
        /// so SetProperties overwrites any value assigned from outside.
        /// </summary>
        public int OA_TransactionTypesID = 0;     // az-collection={"OA_Transactions"}
        /// <summary>
        /// Looks the status name up by ID. A known ID sets both ID and name. An unknown ID resets
        /// both to 0 and empty, and records an error unless the value was 0, so assigning 0 clears
        /// the status without an error.
        /// </summary>
        public int OA_StatusID
        {
            get
            {
                return _OA_StatusID;
            }
            set
            {
                DataTable StatusTable = new DataTable();
                // The ID comes from an int, so the concatenated text is always a plain number.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_Status] WHERE [OA_StatusID]=" + value.ToString(),
                                                        StatusTable,
                                                        ActiveDatabase.DBCeConnection,
                                                        ActiveDatabase.DBConnection,
                                                        ActiveDatabase.CommandTimeout,
                                                        ActiveDatabase.oCeTrans,
                                                        ActiveDatabase.oTrans);
                if (StatusTable.Rows.Count > 0)
                {
                    _OA_StatusID = value;
                    _Status = StatusTable.Rows[0]["Name"].ToString();
                }
                else
                {
                    _OA_StatusID = 0;
                    _Status = "";
                    if (value != 0)
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " [OA_StatusID]=" + value.ToString(),
                                                MyDORVOTRO_Tools.ErrorCommand,
                                                ErrorTypeENUM.ErrorType_Error,
                                                System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                GetType().Name, "set property", "JaldaDor", 0);
                }
                // Setting the local to null is not needed for collection; the table goes out of
                // scope anyway.
                StatusTable = null;
            }
        } // OA_StatusID
        /// <summary>
        /// Reverse lookup by status name. Single quotes are doubled so the text fits inside the N''
        /// literal. An unknown name clears the status through the OA_StatusID setter with 0, then
        /// empties the name, and records an error when the name was not empty.
        /// </summary>
        public string Status
        {
            get
            {
                return _Status;
            }
            set
            {
                DataTable StatusTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_StatusID] FROM [OA_Status] WHERE [Name]=N'" + value.Replace("'", "''") + "'",
                                                        StatusTable,
                                                        ActiveDatabase.DBCeConnection,
                                                        ActiveDatabase.DBConnection,
                                                        ActiveDatabase.CommandTimeout,
                                                        ActiveDatabase.oCeTrans,
                                                        ActiveDatabase.oTrans);
                if (StatusTable.Rows.Count > 0)
                {
                    _OA_StatusID = MyDORVOTRO_Tools.GetIntValue(StatusTable.Rows[0]["OA_StatusID"].ToString());
                    _Status = value;
                }
                else
                {
                    OA_StatusID = 0;
                    _Status = "";
                    if (value != "")
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Status</T>=[" + value + "]",
                                                MyDORVOTRO_Tools.ErrorCommand,
                                                ErrorTypeENUM.ErrorType_Error,
                                                System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                GetType().Name, "set property", "JaldaDor", 0);
                }
                StatusTable = null;
            }
        } // Status
        /// <summary>
        /// Values below 1 clear the source cost centre without a query or an error. A positive ID
        /// that is not found also clears it, silently, unlike the status setter.
        /// </summary>
        public int OA_CostCentreID
        {
            get
            {
                return _OA_CostCentreID;
            }
            set
            {
                if (value < 1)
                {
                    _OA_CostCentreID = 0;
                    _CostCentreFrom = "";
                    return;
                }
                DataTable CostCentreTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_CostCentre] WHERE [OA_CostCentreID]=" + value.ToString(),
                                                        CostCentreTable,
                                                        ActiveDatabase.DBCeConnection,
                                                        ActiveDatabase.DBConnection,
                                                        ActiveDatabase.CommandTimeout,
                                                        ActiveDatabase.oCeTrans,
                                                        ActiveDatabase.oTrans);
                if (CostCentreTable.Rows.Count > 0)
                {
                    _OA_CostCentreID = value;
                    _CostCentreFrom = CostCentreTable.Rows[0]["Name"].ToString();
                }
                else
                {
                    _OA_CostCentreID = 0;
                    _CostCentreFrom = "";
                }
                CostCentreTable = null;
            }
        } // OA_CostCentreID
        /// <summary>
        /// Resolves a source cost centre name to its ID. Unlike the destination setters it never
        /// calls ResetPriceForCostCentre, so changing the source leaves line prices alone.
        /// </summary>
        public string CostCentreFrom
        {
            get
            {
                return _CostCentreFrom;
            }
            set
            {
                DataTable CostCentreTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_CostCentreID],[OA_SalePriceTypesID] FROM [OA_CostCentre] WHERE [Name]=N'" + value.Replace("'", "''") + "'",
                                                        CostCentreTable,
                                                        ActiveDatabase.DBCeConnection,
                                                        ActiveDatabase.DBConnection,
                                                        ActiveDatabase.CommandTimeout,
                                                        ActiveDatabase.oCeTrans,
                                                        ActiveDatabase.oTrans);
                // The ID is taken from the query while the name is stored as given, so the stored
                // name is exactly the text that matched.
                if (CostCentreTable.Rows.Count > 0)
                {
                    _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(CostCentreTable.Rows[0]["OA_CostCentreID"].ToString());
                    _CostCentreFrom = value;
                }
                else
                {
                    OA_CostCentreID = 0;
                    _CostCentreFrom = "";
                }
                CostCentreTable = null;
            }
        } // CostCentreFrom
        /// <summary>
        /// Besides the name, reads the destination cost centre's sale price type and passes it to
        /// ResetPriceForCostCentre. Choosing a destination with a different price type therefore
        /// reprices every line. An unknown ID clears the destination without repricing.
        /// </summary>
        public int ToOA_CostCentreID
        {
            get
            {
                return _ToOA_CostCentreID;
            }
            set
            {
                DataTable CostCentreTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name],[OA_SalePriceTypesID] FROM [OA_CostCentre] WHERE [OA_CostCentreID]=" + value.ToString(),
                                                        CostCentreTable,
                                                        ActiveDatabase.DBCeConnection,
                                                        ActiveDatabase.DBConnection,
                                                        ActiveDatabase.CommandTimeout,
                                                        ActiveDatabase.oCeTrans,
                                                        ActiveDatabase.oTrans);
                if (CostCentreTable.Rows.Count > 0)
                {
                    _ToOA_CostCentreID = value;
                    _CostCentreTo = CostCentreTable.Rows[0]["Name"].ToString();
                    ResetPriceForCostCentre(MyDORVOTRO_Tools.GetIntValue(CostCentreTable.Rows[0]["OA_SalePriceTypesID"].ToString()));
                }
                else
                {
                    _ToOA_CostCentreID = 0;
                    _CostCentreTo = "";
                }
                CostCentreTable = null;
            }
        } // ToOA_CostCentreID
        /// <summary>
        /// Destination lookup by name, repricing like the ID setter. An unknown name clears through
        /// the ToOA_CostCentreID setter with 0, then empties the name.
        /// </summary>
        public string CostCentreTo
        {
            get
            {
                return _CostCentreTo;
            }
            set
            {
                DataTable CostCentreTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_CostCentreID],[OA_SalePriceTypesID] FROM [OA_CostCentre] WHERE [Name]=N'" + value.Replace("'", "''") + "'",
                                                        CostCentreTable,
                                                        ActiveDatabase.DBCeConnection,
                                                        ActiveDatabase.DBConnection,
                                                        ActiveDatabase.CommandTimeout,
                                                        ActiveDatabase.oCeTrans,
                                                        ActiveDatabase.oTrans);
                if (CostCentreTable.Rows.Count > 0)
                {
                    _ToOA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(CostCentreTable.Rows[0]["OA_CostCentreID"].ToString());
                    _CostCentreTo = value;
                    ResetPriceForCostCentre(MyDORVOTRO_Tools.GetIntValue(CostCentreTable.Rows[0]["OA_SalePriceTypesID"].ToString()));
                }
                else
                {
                    ToOA_CostCentreID = 0;
                    _CostCentreTo = "";
                }
                CostCentreTable = null;
            }
        } // CostCentreTo
        /// <summary>
        /// Reprices only when the destination's price type differs from the current one. Example:
        /// with the current type 2, a destination with type 2 changes nothing, while type 3 calls
        /// ResetPrices(3, CostCentre). A destination without a type resolves to 0 and still differs
        /// from a nonzero current type.
        /// </summary>
        private void ResetPriceForCostCentre(int pOA_SalePriceTypesID)
        {
            if (_OA_SalePriceTypesID != pOA_SalePriceTypesID)
            {
                ResetPrices(pOA_SalePriceTypesID, SalePriceChangingReasonENUM.CostCentre);
            }
        }

        private int _OA_SalePriceTypesID = 0;
        /// <summary>
        /// Validates the ID against OA_SalePriceTypes; an unknown ID becomes 0 with an empty
        /// description. ResetPrices runs on every assignment, even when the value is unchanged, and
        /// records the reason as a price type chosen directly.
        /// </summary>
        public int OA_SalePriceTypesID
        {
            get
            {
                return _OA_SalePriceTypesID;
            }
            set
            {
                DataTable SalePriceTypeTable = new DataTable();
                // The int value is appended as text, so the query always holds a plain number.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_SalePriceTypesID],[Description] FROM [OA_SalePriceTypes] WHERE [OA_SalePriceTypesID]=" + value,
                                                        SalePriceTypeTable,
                                                        ActiveDatabase.DBCeConnection,
                                                        ActiveDatabase.DBConnection,
                                                        ActiveDatabase.CommandTimeout,
                                                        ActiveDatabase.oCeTrans,
                                                        ActiveDatabase.oTrans);
                if (SalePriceTypeTable.Rows.Count > 0)
                {
                    _OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(SalePriceTypeTable.Rows[0]["OA_SalePriceTypesID"].ToString());
                    _SalePriceType = MyDORVOTRO_Tools.GetStringValue(SalePriceTypeTable.Rows[0]["Description"].ToString());
                }
                else
                {
                    _OA_SalePriceTypesID = 0;
                    _SalePriceType = "";
                }
                ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.InsteadCostCentreFieldSalePriceType);
                SalePriceTypeTable = null;
            }
        }
        private string _SalePriceType = "";

        /// <summary>
        /// Same as the ID setter but matched on Description. Null is treated as empty text before
        /// the quotes are doubled.
        /// </summary>
        public string SalePriceType
        {
            get
            {
                return _SalePriceType;
            }
            set
            {
                DataTable SaleTypePriceTable = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_SalePriceTypesID],[Description] FROM [OA_SalePriceTypes] WHERE [Description]=N'" + (value ?? "").Replace("'", "''") + "'",
                                                        SaleTypePriceTable,
                                                        ActiveDatabase.DBCeConnection,
                                                        ActiveDatabase.DBConnection,
                                                        ActiveDatabase.CommandTimeout,
                                                        ActiveDatabase.oCeTrans,
                                                        ActiveDatabase.oTrans);
                if (SaleTypePriceTable.Rows.Count > 0)
                {
                    _OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(SaleTypePriceTable.Rows[0]["OA_SalePriceTypesID"].ToString());
                    _SalePriceType = MyDORVOTRO_Tools.GetStringValue(SaleTypePriceTable.Rows[0]["Description"].ToString());
                }
                else
                {
                    _OA_SalePriceTypesID = 0;
                    _SalePriceType = "";
                }
                ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.InsteadCostCentreFieldSalePriceType);
                SaleTypePriceTable = null;
            }
        }
        /// <summary>
        /// Reason of the last repricing that was not cancelled; ResetPrices sets it.
        /// </summary>
        public SalePriceChangingReasonENUM SalePriceChangingLastReason = SalePriceChangingReasonENUM.InsteadCostCentreFieldSalePriceType;
        public String DocumentComment = "";         // az-collection={"OA_Transactions"}

        /// <summary>
        /// Numeric document number, stored in NumericDocumentNumber. GetNewNumericDocumentNumber
        /// produces it per transaction type and calendar year.
        /// </summary>
        private int _DocumentNumber = 0;                        // az-collection={"OA_Transactions"}
        /// <summary>
        /// Keeps the text number in step only while the text still equals the old numeric number.
        /// Example: with text "17" and number 17, setting 18 also makes the text "18". If the user
        /// typed "A-17", the text stays as typed.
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
                {
                    _TransactionDocumentNumber = value.ToString();
                }
                _DocumentNumber = value;
            }
        }
        /// <summary>
        /// Text document number, stored in the DocumentNumber column.
        /// AlreadyExistsNumericDocumentNumber and the error texts read it.
        /// </summary>
        private string _TransactionDocumentNumber = "";
        public string TransactionDocumentNumber       // _TransactionDocumentNumber
        {
            get
            {
                return _TransactionDocumentNumber;
            }
            set
            {
                // Line breaks are removed, so pasted multi-line text is stored as a single line.
                _TransactionDocumentNumber = value.Replace(Environment.NewLine, "");
            }
        }

        #endregion
        #region  ========== Methods ===========

        /// <summary>
        /// Gets copies of the order list and its lines, rebuilt by fillAdditionalFields when
        /// related info is requested.
        /// </summary>
        public DataSet ListDataSet = new DataSet();
        public bool ReflectInformationInEntries = false;

        /// <summary>
        /// List read specs: element 0 is the orders view, and element 1 is the lines view when
        /// related info is requested. ListFillData creates them, and PageCount, RowCount and
        /// ListRefresh read them.
        /// </summary>
        DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList = null;
        DataTable[] WorkingDataTableForList = null;
        /// <summary>
        /// Adapters kept between list refreshes and passed by reference to the read helper.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter = null;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter = null;
        /// <summary>
        /// Four read and save specs for one order: the header table, the lines view, the lines
        /// table, and a read-only fourth table. The fourth is the orders view when loading and the
        /// parameters view for a new order.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase = null;
        private DataTable[] WorkingDataTable = null;
        /// <summary>
        /// Filled by DB_BeginTransaction and handed back to the matching commit or rollback call.
        /// </summary>
        private bool IsExternalDBTransaction = false;
        /// <summary>
        /// Valid only after ListFillData has created the list specs and the read has filled element
        /// 0.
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
        /// Wrapper that returns a new list table without related line info. Failures are recorded
        /// in pActiveDataBase; after a failed read the table comes from a second read with an
        /// always-false filter.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber);
            return ListDataTable;
        }
        /// <summary>
        /// Sets the active database and builds one spec, or two when GetRelatedTableInfo also wants
        /// the lines view, then hands off to ListRefresh. SELECT_TOP_RecordsCount and PageNumber
        /// apply only to the orders spec. The lines spec is limited later by a filter derived from
        /// the orders filter.
        /// </summary>
        public bool ListFillData(DataBase   pActiveDataBase,
                                        ref DataTable ListDataTable,
                                        int SELECT_TOP_RecordsCount  = 0,
                                        string Filter_String    = "",
                                        string SORT_String      = "",
                                        bool GetRelatedTableInfo = false,
                                        int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;

            // New arrays are created on every call, so switching between one and two tables always
            // starts from fresh specs.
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
            // Provisional value: ListRefresh replaces it with the permission-filtered filter.
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList[1].TableName = "ViewOA_OrdersOfTransfersItems";
                MySaveDataToDatabaseForList[1].ID_FieldName = "OA_ManagerialEntriesID";
                // Lines in the list are for display only and are never saved from here.
                MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;
            }

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, GetRelatedTableInfo);

        }
        /// <summary>
        /// Can be called again after ListFillData with a new filter and sort, reusing the existing
        /// specs. It applies the sort, replaces the filter for readability and permissions, derives
        /// the lines filter from the result, and empties the read when the license is missing. It
        /// then reads both tables.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, bool GetRelatedTableInfo = false)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // The filter 1=2 is always false, so an unreadable table gives an empty result instead
            // of a failed read.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // The caller's filter is combined with the user's view permission before use.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);
            }
            if (GetRelatedTableInfo)
            {
                // SQL Server Compact does not support views, so the view text is read from
                // OA_Views and inlined as a derived table with the view's name as alias. On full
                // SQL Server the view is referenced by name.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    string ViewText = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", 
                                                            ActiveDatabase.DBCeConnection,
                                                            ActiveDatabase.CommandTimeout,
                                                            ActiveDatabase.oCeTrans);
                    // Lines are limited to orders that pass the same filter. For filter F the
                    // result is: WHERE OA_TransactionsID IN (SELECT OA_TransactionsID FROM view
                    // F). GlueWHERE joins F to that subquery.
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " +
                                                                  IDFieldName + " IN (SELECT " + IDFieldName +
                                                                  " FROM (" + ViewText + ") AS " + ViewName + " " +
                                                                  MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) +
                                                                  ")";
                }
                else
                {
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " +
                                                                  IDFieldName + " IN (SELECT " + IDFieldName +
                                                                  " FROM " + ViewName + " " +
                                                                  MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) +
                                                                  ")";
                }
                // Sorting lines by order key keeps each order's lines together.
                MySaveDataToDatabaseForList[1].ORDERBY_String = MyDORVOTRO_Tools.GlueORDERBY(IDFieldName);
            }
            // Without the managerial accounting license, an error is recorded and the orders read
            // is forced empty, but the read itself still runs.
            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "",
                                        ErrorTypeENUM.ErrorType_Error,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                        GetType().Name, "ListRefresh", "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, 
                                                    MySaveDataToDatabaseForList,
                                                    WorkingDataTableForList,
                                                    ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                                    ActiveDatabase.DBConnection,   ref DBSqlDataAdapter,     ActiveDatabase.oTrans,
                                                    ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // Records the helper's error, then repeats the read with an always-false filter
                // and no sort. WorkingDataTableForList[0] is still filled for the caller, and the
                // method returns false.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, 
                                        MyDORVOTRO_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                        GetType().Name, "ListRefresh", "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1,
                                                    MySaveDataToDatabaseForList,
                                                    WorkingDataTableForList,
                                                    ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                                    ActiveDatabase.DBConnection,   ref DBSqlDataAdapter,     ActiveDatabase.oTrans,
                                                    ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);

                // A failure of the fallback read is swallowed here; the method returns false
                // either way.
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                { }
                return false;
            }
            // The caller's reference is replaced by the working table itself, not a copy.
            ListDataTable = WorkingDataTableForList[0];
            if (GetRelatedTableInfo)
            {
                // Only with related info are the list and its lines copied into ListDataSet.
                fillAdditionalFields(ref ListDataTable);
            }
            return true;
        }
        /// <summary>
        /// Renames the two working tables and adds copies of them to a new ListDataSet. Copies are
        /// needed because a DataTable can belong to only one DataSet, and the working tables are
        /// reused by the next refresh.
        /// </summary>
        void fillAdditionalFields(ref DataTable ListDataTable)
        {
            ListDataSet = new DataSet();
            WorkingDataTableForList[0].TableName = "OrdersOfTransfersOperations";
            WorkingDataTableForList[1].TableName = "OrdersOfTransfersOperationsItems";

            ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy());
        }
        /// <summary>
        /// Refreshes one row of a list table from the database by key, using the connections and
        /// transactions of the given database rather than ActiveDatabase.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase pActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, 
                                                        pActiveDatabase.DBCeConnection,
                                                        pActiveDatabase.DBConnection,
                                                        pActiveDatabase.oCeTrans,
                                                        pActiveDatabase.oTrans,
                                                        pActiveDatabase.CommandTimeout);
        }
        /// <summary>
        /// Loads an existing order for editing and sets ActiveDatabase. With pIgnoreError false, a
        /// missing record also adds an error; false is returned either way.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        /// <summary>
        /// Same steps as Get: stores the key and database, then loads in update mode with links.
        /// </summary>
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        /// <summary>
        /// Finds the transaction type whose [GUID] equals this class's constant and stores its ID.
        /// A missing row leaves 0, records an error and returns false. Numbering then gives 0, the
        /// duplicate check gives false, and SetProperties fails.
        /// </summary>
        private bool GetTransactionTypeForTransferOperation()
        {
            OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(
                                        MyDORVOTRO_Tools.GetValue("OA_TransactionTypesID", "OA_TransactionTypes", 
                                            "[GUID]=N'" + GUID + "'",
                                                                ActiveDatabase.DBCeConnection,
                                                                ActiveDatabase.DBConnection,
                                                                ActiveDatabase.CommandTimeout,
                                                                ActiveDatabase.oCeTrans,
                                                                ActiveDatabase.oTrans)
                                        );
            if (OA_TransactionTypesID == 0)
            {
                ActiveDatabase.ErrorAdd(0, "Can not get data!", "Unable to define transaction type for " +
                        "Orders of transfers operations ([GUID]='" + GUID + "') !",
                        MyDORVOTRO_Tools.ErrorCommand,
                        ErrorTypeENUM.ErrorType_Error,
                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Shared loader for Get, GetByID, Delete and Duplicate. Transaction links are loaded
        /// first; they are keyed on 0 when GetTransactionLinks is false, as Duplicate asks. Then
        /// come the action and defaults, the readability check, and a four-table read keyed on _ID.
        /// Finally the grid handlers are attached and the header values override the defaults.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetTransactionLinks = true, bool pIgnoreError = true)
        {
            // Links are loaded before any state changes, so a failure here returns false with the
            // previous header values still in place.
            if (!(TransactionLinks.GetByID(GetTransactionLinks ? _ID : 0, ActiveDatabase, true)))
                return false;
            UpdateAction = pUpdateAction;
            ClearPublicVariables();

            // An unreadable table returns false without recording an error here.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }
            // Specs are created once and reused; later loads only overwrite the fields set below.
            if (MySaveDataToDatabase == null)
            {
                MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[4];
                WorkingDataTable = new DataTable[4];
            }
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].SQL_SELECT_String = @SQLSelectForUpdate;
            // The key is appended as an int, so the filter is always a plain number.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableName = "ViewOA_OrdersOfTransfersItems";
            MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[1].WHERE_String = "WHERE OA_TransactionsID = " + _ID;
            // SequenceNumber order shows lines in the order the grid handlers numbered them.
            MySaveDataToDatabase[1].ORDERBY_String = "SequenceNumber";
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            // Same lines as spec 1, but from the updatable table that Update writes through.
            MySaveDataToDatabase[2].TableName = "OA_ManagerialEntries";
            MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[2].WHERE_String = "WHERE OA_TransactionsID = " + _ID;
            MySaveDataToDatabase[2].ViewForPermission = "ViewOA_OrdersOfTransfersItems";

            // The orders view row supplies the display names the header table lacks (Cost centre
            // from and to, Status). ForceGetProperties refills it when it comes back empty.
            MySaveDataToDatabase[3].TableName = ViewName;
            MySaveDataToDatabase[3].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1,
                                                    MySaveDataToDatabase,     // Входные спецификации ( 0 как параметр  говорит о олновременном обращении к связанным таблицам)
                                                                        WorkingDataTable,         // DataTable[] выходной массив таблиц
                                                    ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,     // Открыть соединение со всеми таблицами или начать транзакцию для тааблиц находящихся в указанной базе
                                                                        ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                                                                        ActiveDatabase.CommandTimeout))                     // Время выхода по умолчанию для SQL запроса
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription,
                                        MyDORVOTRO_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                        GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            // Working tables are bound only after a successful read. After a failed read the
            // previous tables and handlers stay in place.
            DataTable_ = WorkingDataTable[0];
            ItemsView = WorkingDataTable[1];
            ItemsDataTable = WorkingDataTable[2];
            // Handlers are attached after the rows are read, so loading data never triggers the
            // lookup and repricing logic.
            ItemsView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
            ItemsView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);
            ItemsView.RowDeleted += new DataRowChangeEventHandler(OnRowDelete);

            // When loading by key, a missing header row ends the load; the error is recorded only
            // when pIgnoreError is false.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError)
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "",
                            ErrorTypeENUM.ErrorType_Error,
                                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                            GetType().Name, "GetProperties", "JaldaDor", 0);

                return false;
            }

            // The key is re-read from the stored row, so _ID matches the database.
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());

            // The DBNull check comes first because casting DBNull to DateTime throws.
            if (!DBNull.Value.Equals(DataTable_.Rows[0]["DocumentDate"]))
            {
                _DocumentDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["DocumentDate"], true);
                InitDocumentDate = _DocumentDate;
            }
            // Assigning through DeliveryDate clears IsDeliveryDateNULL. The else branch sets only
            // the field, so a NULL delivery date stays flagged and is saved back as NULL.
            if (!DBNull.Value.Equals(DataTable_.Rows[0]["DeliveryDate"]))
            {
                DeliveryDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["DeliveryDate"], true);
            }
            else
            {
                _DeliveryDate = _DocumentDate;
            }
            // Fields are assigned directly, not through the setters, so loading runs no lookups
            // and no repricing.
            _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostCentreID"].ToString().Trim());
            _ToOA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ToOA_CostCentreID"].ToString().Trim());
            _OA_StatusID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_StatusID"].ToString());

            OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_TransactionTypesID"].ToString().Trim());

            // The stored price type is restored without calling ResetPrices, so line prices stay
            // as saved.
            _OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_SalePriceTypesID"].ToString());
            DocumentComment = DataTable_.Rows[0]["DocumentComment"].ToString().Trim();
            _DocumentNumber = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["NumericDocumentNumber"].ToString().Trim());
            _TransactionDocumentNumber = DataTable_.Rows[0]["DocumentNumber"].ToString().Trim();
            _Amount = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["Amount"].ToString(), 8);

            // Remembered so the DocumentDate setter can restore this number when the date returns
            // to the loaded year.
            InitDocumentNumber = DocumentNumber;
            // Retries the orders view with the type substituted when the normal read returned no
            // row for this order.
            ForceGetProperties(GUID, OA_TransactionTypesID, WorkingDataTable[3], _ID);
            // Without a view row, the three display names keep their cleared defaults.
            if (WorkingDataTable[3].Rows.Count > 0)
            {
                _CostCentreFrom = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Cost centre from"].ToString().Trim());
                _CostCentreTo = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Cost centre to"].ToString().Trim());
                _Status = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Status"].ToString());
            }
            return true;
        }
        void ForceGetProperties(string OperationGUID, int OA_TransactionTypeID, DataTable ViewItemsDatatable, int TransactionsID)
        {
            // если для данной операции не было записей в ViewOA_OrdersOfTransfersItems (этого распространенного при разработке случая), то
            // будем расчитывать на то, что эта вьюшка выдает записи для всех видов операций, но при этом ViewOA_OrdersOfTransfersItems.OA_TransactionsID 
            // либо равно NULL, либо равно другому значению (для других операций) и нам нужно получить строки с ViewOA_OrdersOfTransfersItems.OA_TransactionsID=_ID.
            // Этот метод будет бесполезен, если вьшка выдает записи только для тех видов операций, по которым есть записи в ViewOA_OrdersOfTransfersItems.

            if ((ViewItemsDatatable.Rows.Count != 0) || (TransactionsID == 0))
                return;

            // Reads the stored view declaration so its text can be altered before it runs.
            string MyViewText = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'",
                                                        ActiveDatabase.DBCeConnection,
                                                        ActiveDatabase.DBConnection,
                                                        ActiveDatabase.CommandTimeout,
                                                        ActiveDatabase.oCeTrans,
                                                        ActiveDatabase.oTrans);

            // GUID of the order's own transaction type; empty text means no type was found.
            string OperationGUIDFromViewItemsText = MyDORVOTRO_Tools.GetValue("[GUID]", "[OA_TransactionTypes]",
                                                                                    " [OA_TransactionTypesID] =" + OA_TransactionTypeID,
                                                                                        ActiveDatabase.DBCeConnection,
                                                                                        ActiveDatabase.DBConnection,
                                                                                        ActiveDatabase.CommandTimeout,
                                                                                        ActiveDatabase.oCeTrans,
                                                                                        ActiveDatabase.oTrans);
            // With no type, an OR on a NULL type is appended to the view text. Otherwise every
            // occurrence of this class's GUID in the text is replaced by the order's own type
            // GUID, so the view also returns this order.
            if (OperationGUIDFromViewItemsText.Trim() == "")
                MyViewText += " OR [OA_Transactions].[OA_TransactionTypesID] IS NULL";
            else
                MyViewText = MyViewText.Replace(OperationGUID, OperationGUIDFromViewItemsText);

            // Runs the altered text as a derived table filtered to this order, filling the passed
            // table in place.
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT * FROM (" + MyViewText + ") AS " + ViewName + 
                                                    " WHERE " + ViewName + ".OA_TransactionsID=" + TransactionsID,
                                                        ViewItemsDatatable,
                                                        ActiveDatabase.DBCeConnection,
                                                        ActiveDatabase.DBConnection,
                                                        ActiveDatabase.CommandTimeout,
                                                        ActiveDatabase.oCeTrans,
                                                        ActiveDatabase.oTrans);
        }
        /// <summary>
        /// Starts a new order with defaults, a fresh number for the current server year, empty line
        /// tables, and the default source cost centre from parameters.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties(true);
        }
        /// <summary>
        /// Copies an existing order into a new, unsaved one. It loads the source without links,
        /// stamps the server date and a new number, sets the key to 0 and the action to insert, and
        /// blanks the line keys. Returns false when the source cannot be loaded.
        /// </summary>
        public bool Duplicate(DataBase pActiveDataBase, int pID)
        {
            ActiveDatabase = pActiveDataBase;
            _ID = pID;
            if (!GetProperties(ActionTypeENUM.ActionType_Update, false))
            {
                return false;
            }
            // The field is set directly and the number assigned afterwards. In update mode the
            // DocumentDate setter would keep the loaded number whenever the year matches.
            _DocumentDate = MyTools.GetServerDateTime(ActiveDatabase);
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);

            // Resetting the key and the action after loading makes the next Update insert a new
            // order instead of overwriting the source.
            _ID = 0;
            UpdateAction = ActionTypeENUM.ActionType_Insert;

            // Line keys are blanked in the grid and in the save table, so the copied lines no
            // longer carry the source order's keys.
            ClearIDs(ItemsView, "OA_ManagerialEntriesID");
            ClearIDs(ItemsDataTable, "OA_ManagerialEntriesID");
            return true;
        }
        /// <summary>
        /// Sets one key column to DBNull in every row. AcceptChanges afterwards leaves the rows
        /// Unchanged, so the blanking is not itself a pending edit.
        /// </summary>
        void ClearIDs(DataTable RelatedDT, string IDFieldNameInRelatedDT)
        {
            foreach (DataRow RelatedDTRow in RelatedDT.Rows)
            {
                RelatedDTRow[IDFieldNameInRelatedDT] = DBNull.Value;
            }
            RelatedDT.AcceptChanges();
        }
        /// <summary>
        /// Resets every header value to the new-order default by writing fields, not setters, so no
        /// lookups or repricing run. _ID is reset only for inserts, which lets loads keep the
        /// requested key.
        /// </summary>
        private void ClearPublicVariables()
        {
            MyOwner.Get(ActiveDatabase);
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
                _ID = 0;
            // Both the document date and the remembered initial date start at the server's current
            // time.
            _DocumentDate = MyTools.GetServerDateTime(ActiveDatabase);
            InitDocumentDate = _DocumentDate;
            _OA_CostCentreID = 0;
            _CostCentreFrom = "";
            _ToOA_CostCentreID = 0;
            _CostCentreTo = "";
            _OA_StatusID = 0;
            _Status = "";
            OA_TransactionTypesID = 0;

            DocumentComment = "";

            // Both number fields are cleared together, so the DocumentNumber setter's "text equals
            // number" test holds again for the next assignment.
            _DocumentNumber = 0;
            _TransactionDocumentNumber = "";
        
            // Assigning through the property clears the flag, so the flag is set back to true on
            // the next line; swapping these two lines would change what SetProperties saves.
            DeliveryDate = _DocumentDate;
            IsDeliveryDateNULL = true;
            _Amount = 0;
        }
        /// <summary>
        /// Builds the same four-spec layout as GetProperties, but with key filters of 0 instead of
        /// a real key. The fourth spec reads parameter row 1 to get the default source cost centre.
        /// Unlike GetProperties, the specs are rebuilt on every call.
        /// </summary>
        private bool PrepareNewProperties(bool GetByID)
        {
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables();

            // Generated after ClearPublicVariables has set the date to the server time, so the
            // number belongs to the current server year.
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);

            MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[4];
            WorkingDataTable = new DataTable[4];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableName = "ViewOA_OrdersOfTransfersItems";
            MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[1].WHERE_String = "WHERE OA_ManagerialEntriesID = 0";
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            MySaveDataToDatabase[2].TableName = "OA_ManagerialEntries";
            MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[2].WHERE_String = "WHERE OA_ManagerialEntriesID = 0";
            MySaveDataToDatabase[2].ViewForPermission = "ViewOA_OrdersOfTransfersItems";

            // The parameters view replaces the orders view here; a new order has no view row yet.
            MySaveDataToDatabase[3].TableName = "ViewOA_ParametersBrief";
            MySaveDataToDatabase[3].ID_FieldName = "OA_ParametersID";
            MySaveDataToDatabase[3].WHERE_String = "WHERE OA_ParametersID = 1";
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(0,
                                                    MySaveDataToDatabase,     // Входные спецификации ( 0 как параметр  говорит о олновременном обращении к связанным таблицам)
                                                                        WorkingDataTable,         // DataTable[] выходной массив таблиц
                                                    ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,     // Открыть соединение со всеми таблицами или начать транзакцию для тааблиц находящихся в указанной базе
                                                                        ActiveDatabase.DBConnection,   ActiveDatabase.oTrans,
                                                                        ActiveDatabase.CommandTimeout))                     // Время выхода по умолчанию для SQL запроса
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription,
                                        MyDORVOTRO_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                        GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            ItemsView = WorkingDataTable[1];
            ItemsDataTable = WorkingDataTable[2];
            // Handlers are attached after the empty tables arrive, as in GetProperties.
            ItemsView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
            ItemsView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);
            ItemsView.RowDeleted += new DataRowChangeEventHandler(OnRowDelete);
            // Without a parameter row the source cost centre stays empty, and CheckProperties
            // refuses the save until one is set.
            if (WorkingDataTable[3].Rows.Count > 0)
            {
                _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[3].Rows[0]["OA_CostCentreID"].ToString());
                _CostCentreFrom = WorkingDataTable[3].Rows[0]["Cost centre name"].ToString();
            }

            return true;
        }
        /// <summary>
        /// Returns the largest NumericDocumentNumber of this transaction type within the date's
        /// calendar year, plus one. Example: numbers 1, 2 and 5 in that year give 6. Returns 0 when
        /// the type lookup fails.
        /// </summary>
        public int GetNewNumericDocumentNumber(DateTime DocumentDate)
        {
            int year = DocumentDate.Year;

            if (!GetTransactionTypeForTransferOperation())
                return 0;

            // Year bounds are written as 'Y-1-1' text for the server to convert. The upper bound
            // is the exclusive start of the next year, so the whole last day of the year falls
            // inside the range.
            string SQLcom = "SELECT MAX(NumericDocumentNumber) FROM [OA_Transactions] WHERE [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() +
                                                                                     " AND [DocumentDate]>='" + year.ToString() + "-1-1'" +
                                                                                     " AND [DocumentDate]<'" + (year + 1).ToString() + "-1-1'";
            return MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(SQLcom, 
                                                                  ActiveDatabase.DBCeConnection,
                                                                  ActiveDatabase.DBConnection,
                                                                  ActiveDatabase.CommandTimeout,
                                                                  ActiveDatabase.oCeTrans,
                                                                  ActiveDatabase.oTrans).ToString()) + 1;
        }
        /// <summary>
        /// Counts orders of this type in the date's calendar year whose text DocumentNumber equals
        /// the current TransactionDocumentNumber, leaving out ExcludeOA_TransactionsID unless it is
        /// 0. True means at least one such order exists. False also comes back when the type lookup
        /// fails.
        /// </summary>
        public bool AlreadyExistsNumericDocumentNumber(int ExcludeOA_TransactionsID, DateTime DocumentDate, int NumericDocumentNumber)
        {
            int year = DocumentDate.Year;

            if (!GetTransactionTypeForTransferOperation())
                return false;

            // The text number has its quotes doubled, and the key and year values are ints.
            string SQLcom = "SELECT COUNT(*) AS CNT FROM [OA_Transactions] WHERE [DocumentNumber]='" + TransactionDocumentNumber.Replace("'", "''") + 
                                                                                    "' AND [OA_TransactionTypesID]=" + OA_TransactionTypesID.ToString() +
                                                                                    " AND [DocumentDate]>='" + year.ToString() + "-1-1'" +
                                                                                    " AND [DocumentDate]<'" + (year + 1).ToString() + "-1-1'" +
                                    (ExcludeOA_TransactionsID != 0 ? "  AND [OA_TransactionsID]<>" + ExcludeOA_TransactionsID.ToString() : "");

            int qq = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(SQLcom,
                                                                    ActiveDatabase.DBCeConnection,
                                                                    ActiveDatabase.DBConnection,
                                                                    ActiveDatabase.CommandTimeout,
                                                                    ActiveDatabase.oCeTrans,
                                                                    ActiveDatabase.oTrans).ToString());
            if (qq > 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Copies the in-memory header into DataTable_'s first row before saving. Zero IDs become
        /// NULL and the currency is always the register currency. User and department are stamped
        /// only on insert, and create and update times follow the database's setting. Fails without
        /// a header row or when the type cannot be resolved.
        /// </summary>
        private bool SetProperties()
        {
            if (DataTable_.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51146, "", RecordVisualizer(), "",
                            ErrorTypeENUM.ErrorType_Error,
                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                            GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            // The type is resolved again on every save, so the GUID lookup alone decides the
            // stored type.
            if (!GetTransactionTypeForTransferOperation())
                return false;

            // Transfer orders are never start balances; the evaluation limit in CheckProperties
            // counts exactly these rows.
            DataTable_.Rows[0]["IsStartBalance"] = 0;
            DataTable_.Rows[0]["DocumentDate"] = _DocumentDate;
            DataTable_.Rows[0]["DocumentComment"] = DocumentComment;
            DataTable_.Rows[0]["NumericDocumentNumber"] = _DocumentNumber;
            DataTable_.Rows[0]["DocumentNumber"] = _TransactionDocumentNumber;

            if (OA_CostCentreID == 0)
                DataTable_.Rows[0]["OA_CostCentreID"] = DBNull.Value;
            else
                DataTable_.Rows[0]["OA_CostCentreID"] = OA_CostCentreID;

            if (ToOA_CostCentreID == 0)
                DataTable_.Rows[0]["ToOA_CostCentreID"] = DBNull.Value;
            else
                DataTable_.Rows[0]["ToOA_CostCentreID"] = ToOA_CostCentreID;

            DataTable_.Rows[0]["OA_TransactionTypesID"] = OA_TransactionTypesID;
            
            DataTable_.Rows[0]["Amount"] = _Amount;

            if (_OA_SalePriceTypesID == 0)
                DataTable_.Rows[0]["OA_SalePriceTypesID"] = DBNull.Value;
            else
                DataTable_.Rows[0]["OA_SalePriceTypesID"] = _OA_SalePriceTypesID;

            // The lines' prices are in the register currency (the item's price is converted to it), which the orders' list shows.
            DataTable_.Rows[0]["OA_CurrenciesID"] = ActiveDatabase.RegisterCurrenciesID;

            // User and department record who created the order; updates leave them unchanged.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                DataTable_.Rows[0]["OA_UsersID"] = ActiveDatabase.OA_UsersID;
                DataTable_.Rows[0]["OA_DepartmentsID"] = ActiveDatabase.OA_DepartmentsID;
            }
            if (ActiveDatabase.SetTransactionCreateAndLastUpdateDateTime)
            {
                // The Compact edition uses the local clock.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    DataTable_.Rows[0]["LastUpdateDate"] = DateTime.Now;
                }
                else
                {
                    // On full SQL Server the time comes from GETDATE(), so every client stamps the
                    // same server clock. DateTime.Parse reads the returned text with the current
                    // culture. Any failure of the query or the parse falls back to the local
                    // clock.
                    try
                    {
                        DataTable_.Rows[0]["LastUpdateDate"] = MyDORVOTRO_Tools.GetDateTimeValue(DateTime.Parse(MyDORVOTRO_Tools.GetValue("SELECT GETDATE() AS DateTime ",
                                                                                                    ActiveDatabase.DBConnection,
                                                                                                    ActiveDatabase.CommandTimeout,
                                                                                                    ActiveDatabase.oTrans)), true);
                    }
                    catch 
                    {
                        DataTable_.Rows[0]["LastUpdateDate"] = DateTime.Now;
                    }
                }
            }
            else
            {
                // With timestamps turned off, LastUpdateDate is cleared even on updates.
                DataTable_.Rows[0]["LastUpdateDate"] = DBNull.Value;
            }
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                if (ActiveDatabase.SetTransactionCreateAndLastUpdateDateTime)
                {
                    // CreateDate copies the value just written to LastUpdateDate, so a new order's
                    // two stamps are identical. On updates the stored create date is not touched.
                    DataTable_.Rows[0]["CreateDate"] = DataTable_.Rows[0]["LastUpdateDate"];
                }
                else
                {
                    DataTable_.Rows[0]["CreateDate"] = DBNull.Value;
                }
            }

            if (IsDeliveryDateNULL)
                DataTable_.Rows[0]["DeliveryDate"] = DBNull.Value;
            else
                DataTable_.Rows[0]["DeliveryDate"] = DeliveryDate;

            if (OA_StatusID == 0)
                DataTable_.Rows[0]["OA_StatusID"] = DBNull.Value;
            else
                DataTable_.Rows[0]["OA_StatusID"] = OA_StatusID;

            return true;
        } // SetProperties



        /// <summary>
        /// Saves the order. The steps run in order: total the lines, copy the header, check header
        /// permission, validate, rebuild the lines save table, check line permission. Then header,
        /// lines and links are written in one transaction. Any failure before the transaction
        /// returns false with nothing written; a failure inside it rolls everything back.
        /// </summary>
        public bool Update()
        {
            // Totals come first so SetProperties writes the current sum into Amount.
            CalculateTotals();
            if (!SetProperties())
                return false;

            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, 
                                            ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
                return false;
            // Validation runs after SetProperties, so it checks the values about to be saved.
            if (!CheckProperties(UpdateAction))
                return false;

            // Lines must be in ItemsDataTable before its permission check and the save, because
            // both work on that table, not on the grid.
            Fill_ItemsDataTable("OA_ManagerialEntriesID");

            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_OrdersOfTransfersItems", "OA_ManagerialEntries",
                                  ref MySaveDataToDatabase[2].PermissionWHERE_String, ItemsDataTable))
                return false;

            // Transaction start shared by header, lines and links; every exit after this point
            // either rolls back or commits.
            MyDORVOTRO_Tools.DB_BeginTransaction(
                                            ref IsExternalDBTransaction,
                                            ActiveDatabase.isDBCompactEdition,
                                            ActiveDatabase.DBCeConnection,  ActiveDatabase.DBConnection,
                                            ref ActiveDatabase.oCeTrans,    ref ActiveDatabase.oTrans,
                                            ActiveDatabase.CommandTimeout);


            if (!MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1,"",
                                                            MySaveDataToDatabase,
                                                            WorkingDataTable,
                                                            ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                                            ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                                                            ActiveDatabase.CommandTimeout,
                                                            ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name))
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(
                                                IsExternalDBTransaction,
                                                ActiveDatabase.isDBCompactEdition,
                                                ref ActiveDatabase.oCeTrans,
                                                ref ActiveDatabase.oTrans);
                // The order's identifier is put in front of the helper's description so the error
                // names the record.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() +
                                        MyDORVOTRO_Tools.ErrorDescription,
                                        MyDORVOTRO_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                        GetType().Name, "Update", "JaldaDor", 0);
                return false;
            }

            // Links need the saved header key, which for an insert exists only after the save. It
            // is read from the header row.
            TransactionLinks.ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            // A failed links save also undoes the order save, so order and links are committed
            // together or not at all.
            if (!TransactionLinks.Update())
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(
                                                IsExternalDBTransaction,
                                                ActiveDatabase.isDBCompactEdition,
                                                ref ActiveDatabase.oCeTrans,
                                                ref ActiveDatabase.oTrans);
                return false;
            }
            
            MyDORVOTRO_Tools.DB_CommitTransaction(
                                            IsExternalDBTransaction,
                                            ActiveDatabase.isDBCompactEdition,
                                            ref ActiveDatabase.oCeTrans,
                                            ref ActiveDatabase.oTrans);
            // After an insert, _ID becomes the new key, so ID and later calls refer to the stored
            // order.
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            return true;
        }


        /// <summary>
        /// Deletes an order by key. It checks the license, then loads the order fully in delete
        /// mode so the permission checks see the real rows, then calls RealDelete. A key that does
        /// not load returns false.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "",
                                        ErrorTypeENUM.ErrorType_Error,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                        GetType().Name, "ListRefresh", "JaldaDor", 0);
                return false;
            }

            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError)) return false;
            return RealDelete();
        }
        /// <summary>
        /// Checks delete permission for the header and for the lines. Then, inside one transaction,
        /// it deletes the order with its lines, removes every link row referring to it, and
        /// commits.
        /// </summary>
        private bool RealDelete()
        {
            UpdateAction = ActionTypeENUM.ActionType_Delete;
            // Both permission checks run before the transaction starts, so a refusal leaves the
            // database untouched.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName,
                                           ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
                return false;

            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_OrdersOfTransfersItems", "OA_ManagerialEntries",
                                           ref MySaveDataToDatabase[2].PermissionWHERE_String, ItemsDataTable))
                return false;

            MyDORVOTRO_Tools.DB_BeginTransaction(
                                            ref IsExternalDBTransaction,
                                            ActiveDatabase.isDBCompactEdition,
                                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                            ref ActiveDatabase.oCeTrans,   ref ActiveDatabase.oTrans,
                                            ActiveDatabase.CommandTimeout);

            // A failed delete is rolled back and recorded, with the order's identifier in the
            // error text.
            if (!MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)ActionTypeENUM.ActionType_Delete,
                                                            ref _ID, -1, "Code",
                                                            MySaveDataToDatabase,
                                                            WorkingDataTable,
                                                            ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                                            ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                                                            ActiveDatabase.CommandTimeout,
                                                            ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name))
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(
                                                IsExternalDBTransaction,
                                                ActiveDatabase.isDBCompactEdition,
                                                ref ActiveDatabase.oCeTrans,
                                                ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() +
                                        MyDORVOTRO_Tools.ErrorDescription,
                                        MyDORVOTRO_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                        GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }

            // Link rows referring to this order from either side are removed in the same
            // transaction as the order itself.
            MyDORVOTRO_Tools.RunSQLCommand("DELETE [OA_TransactionLinks] WHERE [OA_TransactionsIDLink]=" + _ID +
                                                                   " OR [OA_TransactionsID]=" + _ID,
                                                ActiveDatabase.DBCeConnection,
                                                ActiveDatabase.DBConnection,
                                                ActiveDatabase.ConnectionTimeout,
                                                false,
                                                ActiveDatabase.oCeTrans,
                                                ActiveDatabase.oTrans);
            MyDORVOTRO_Tools.DB_CommitTransaction(
                                            IsExternalDBTransaction,
                                            ActiveDatabase.isDBCompactEdition,
                                            ref ActiveDatabase.oCeTrans,
                                            ref ActiveDatabase.oTrans);
            return true;
        }

        /// <summary>
        /// Returns the live grid, not a copy, so the caller's edits fire this object's handlers.
        /// </summary>
        public DataTable GetDataTableItems()
        {
            return ItemsView;
        }
        #endregion
        #region  ========== Common Methods ===========
        /// <summary>
        /// Identifies the order in error texts, for example "OA_TransactionsID=42 [A-17]" followed
        /// by a line break.
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + " [" + TransactionDocumentNumber + "]" + "\n";
        }
        #endregion
        #region  ========== Private Methods ===========
        /// <summary>
        /// Checks before saving. It stops at any error already recorded, requires the license,
        /// applies the evaluation limit, and for inserts and updates requires a source cost centre
        /// and a delivery date not earlier than the document date. Each failed check records an
        /// error and returns false.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Any earlier error, such as a failed lookup in a setter or in the grid, blocks the
            // save.
            if (ActiveDatabase.IsError())
                return false;
            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "",
                                        ErrorTypeENUM.ErrorType_Error,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                        GetType().Name, "ListRefresh", "JaldaDor", 0);
                return false;
            }
            // Evaluation copies count non-start-balance transactions. An insert is refused at 200
            // or more, since it would make 201; an update is refused only above 200. Deletes are
            // never limited.
            if (ActiveDatabase.EvaluationCopy && (UpdateAction != ActionTypeENUM.ActionType_Delete))
            {
                string OA_TransactionsCount = MyDORVOTRO_Tools.GetValue("SELECT COUNT(*) FROM OA_Transactions WHERE IsStartBalance=0",
                                                                        ActiveDatabase.DBCeConnection,
                                                                        ActiveDatabase.DBConnection,
                                                                        ActiveDatabase.ConnectionTimeout,
                                                                        ActiveDatabase.oCeTrans,
                                                                        ActiveDatabase.oTrans);
                if (((UpdateAction == ActionTypeENUM.ActionType_Insert)
                      && (MyDORVOTRO_Tools.GetIntValue(OA_TransactionsCount) >= 200))
                        || ((UpdateAction == ActionTypeENUM.ActionType_Update)
                            && (MyDORVOTRO_Tools.GetIntValue(OA_TransactionsCount) > 200)))
                {
                    ActiveDatabase.ErrorAdd(51205, "", "<T>You have reached the maximum number of transactions allowed.</T> (200)", "",
                                                ErrorTypeENUM.ErrorType_Permission,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }
            }
            if (UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                // The source cost centre is required; CostCentreFrom or OA_CostCentreID must have
                // resolved it before saving.
                if (_OA_CostCentreID < 1)
                {
                    ActiveDatabase.ErrorAdd(51174, "", "[" + _OA_CostCentreID.ToString() +
                                                       "] " + TransactionsID_AndMessage(), "",
                                                ErrorTypeENUM.ErrorType_Error,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }
                if (!IsDeliveryDateNULL)
                {
                    DateTime valDate = DeliveryDate;
                    // Only the date parts are compared, so a delivery at any time on the
                    // document's day is accepted.
                    if (valDate.Date < DocumentDate.Date)
                    {
                        ActiveDatabase.ErrorAdd(51320, "", "<T>Delivery date</T> [" + DeliveryDate.ToString("dd.MM.yyyy") +
                                                            "] < <T>Document date</T> [" + DocumentDate.ToString("dd.MM.yyyy"), "",
                                                ErrorTypeENUM.ErrorType_Permission,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                GetType().Name, "CheckProperties", "JaldaDor", 0);
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Re-entrancy guard for the grid handlers. While it is true, OnColumnChanging returns at
        /// once, so values the handlers write into other columns do not trigger more lookups.
        /// OnColumnChanging clears it when it finishes.
        /// </summary>
        bool ResetingFlag = false;

        /// <summary>
        /// Numbers a new grid row one past the current row count. The row is not yet in Rows when
        /// TableNewRow fires, so a grid with 3 rows numbers it 4.
        /// </summary>
        private void OnTableNewRow(object sender, System.Data.DataTableNewRowEventArgs args)
        {
            // The guard keeps this numbering write from running the column logic.
            ResetingFlag = true;
            int newSequenceNumber = (ItemsView.Rows.Count) + 1;
            args.Row["SequenceNumber"] = newSequenceNumber;
            ResetingFlag = false;
        }
        /// <summary>
        /// Renumbers after every deletion so sequence numbers run 1 to n without gaps.
        /// </summary>
        private void OnRowDelete(object sender, System.Data.DataRowChangeEventArgs args)
        {
            ReasignSequenceNumberSequenceNumber();
        }
        private void ReasignSequenceNumberSequenceNumber()
        {
            // AcceptChanges first removes rows marked deleted, so the loop sees only the remaining
            // rows. Example: deleting row 2 of 3 renumbers the old row 3 to 2.
            ItemsView.AcceptChanges();
            for (int RowN = 0; RowN < ItemsView.Rows.Count; RowN++)
            {
                int newSequenceNumber = RowN + 1;
                ItemsView.Rows[RowN]["SequenceNumber"] = newSequenceNumber;
            }
            // The second AcceptChanges leaves the renumbered rows Unchanged.
            ItemsView.AcceptChanges();
          
        }
        /// <summary>
        /// Central grid handler, run before a column change commits. Lookup columns (item ID or
        /// code, unit, cost centres, accounts) fill their paired columns. Quantity, price and
        /// amount keep Amount equal to round(Quantity × Price, 2). A rejected lookup sets
        /// ProposedValue back to the row's current value, so the change has no effect. Exceptions
        /// are swallowed.
        /// </summary>
        private void OnColumnChanging(object sender, System.Data.DataColumnChangeEventArgs args)
        {
            double PrevRate = 1.0f;
            double NewRate  = 1.0f;
            
                // Writes this handler makes to other columns of the same row raise this event
                // again; the guard turns those nested calls into no-ops.
                if (ResetingFlag) return;
            try
            {
                switch (args.Column.ColumnName)
                {
                    case "OA_ItemsID":             // for ViewOA_OrdersOfTransfers
                        // On failure the old item ID is kept. The amount is still recomputed,
                        // because SetOA_ItemsID may already have changed the price or quantity.
                        if (!SetOA_ItemsID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        } 
                        ResetingFlag = true;
                        // Amount is recomputed only for a nonzero quantity. Example: quantity 2
                        // and price 10.126 give 20.252, stored as 20.25.
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) *
                                                            MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8),
                                                            2);
                        // Totals are pushed to subscribers after every change that can move the
                        // amount.
                        RiseTotalsEvent();
                        break;
                    case "Code":                   // for ViewOA_OrdersOfTransfersItems
                        // SetItem may also fill the quantity from the weight returned with the
                        // code, and may replace the typed text with the item's own code.
                        if (!SetItem(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        } 
                        ResetingFlag = true;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) *
                                                            MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8),
                                                            2);
                        RiseTotalsEvent();
                        break;
                    // A unit name is resolved to its stock unit ID, and the price is rebuilt for
                    // that unit before the amount is recomputed.
                    case "Unit":                   // for ViewOA_OrdersOfTransfersItems новое значение единиц измерения передается как ID таблицы единиц измерения

                        if (!SetUnit(args.ProposedValue.ToString(), args.Row, ref PrevRate, ref NewRate))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) *
                                                            MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8),
                                                            2);
                        RiseTotalsEvent();
                        break;
                    case "OA_StockUnitsID":        // for ViewOA_OrdersOfTransfersItems значение единиц измерения передается как ID таблицы единиц измерения 

                        // A unit ID fills the unit name, then the same validation and repricing as
                        // for a name runs.
                        if (!SetOA_StockUnitsID(args.ProposedValue.ToString(), args.Row, ref PrevRate, ref NewRate))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) *
                                                            MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8),
                                                            2);
                        RiseTotalsEvent();
                        break;
                    case "Quantity":        // for ViewOA_OrdersOfTransfersItems
                        ResetingFlag = true;
                        // The normalized quantity is written directly, so the amount can be
                        // computed from it before the proposed change itself commits.
                        args.Row["Quantity"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) *
                                                            MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8),
                                                            2);
                        RiseTotalsEvent();
                        break;
                    case "Price":        // for ViewOA_OrdersOfTransfersItems
                        ResetingFlag = true;
                        // The price works like the quantity: it is written first, then the amount
                        // follows from it.
                        args.Row["Price"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                            args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) *
                                                            MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8),
                                                            2);
                        RiseTotalsEvent();
                        break;
                    case "Amount":        // for ViewOA_OrdersOfTransfersItems 
                        ResetingFlag = true;
                        // Editing the amount derives the price instead. Example: amount 100 with
                        // quantity 8 gives price 12.5; with quantity 0 the price becomes 0.
                        args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8), 2);
                        args.Row["Price"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0)
                            args.Row["Price"] = MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) /
                                                MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8);
                        RiseTotalsEvent();
                        break;
                    case "Cost centre from":    // for ViewOA_OrdersOfTransfersItem
                        // Cost centre columns do not affect amounts, so no totals event is raised
                        // for them.
                        if (!SetCostCentre(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;
                    case "OA_CostCentreID":    // for ViewOA_OrdersOfTransfersItem
                        if (!SetOA_CostCentreID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;
                    case "Cost centre to":    // for ViewOA_OrdersOfTransfersItem
                        if (!SetCostCentreTo(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;
                    case "ToOA_CostCentreID":    // for ViewOA_OrdersOfTransfersItem
                        if (!SetToOA_CostCentreID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;
                    case "Register parent account":    // for ViewOA_OrdersOfTransfersItem
                        ResetingFlag = true;
                        // Resolves the account text to OA_AccountsID. An unknown account stores 0
                        // and blanks the proposed text.
                        args.Row["OA_AccountsID"] = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("SELECT [OA_AccountsID] FROM [OA_Accounts]" +
                                                                                                " WHERE [Account] = N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(args.ProposedValue.ToString()) + "'", 
                                                                                                    ActiveDatabase.DBCeConnection,
                                                                                                    ActiveDatabase.DBConnection,
                                                                                                    ActiveDatabase.CommandTimeout,
                                                                                                    ActiveDatabase.oCeTrans,
                                                                                                    ActiveDatabase.oTrans));
                        if (MyDORVOTRO_Tools.GetIntValue(args.Row["OA_AccountsID"].ToString()) == 0)
                            args.ProposedValue = "";
                        break;
                    case "OA_AccountsID":    // for ViewOA_OrdersOfTransfersItem
                        ResetingFlag = true;
                        // Reverse direction: the account ID, normalized to an int, fills the
                        // account text.
                        args.Row["Register parent account"] = MyDORVOTRO_Tools.GetValue("SELECT [Account] FROM [OA_Accounts]" +
                                                                                    " WHERE [OA_AccountsID] = " + MyDORVOTRO_Tools.GetIntValue(args.ProposedValue.ToString()).ToString(),
                                                                                    ActiveDatabase.DBCeConnection,
                                                                                    ActiveDatabase.DBConnection,
                                                                                    ActiveDatabase.CommandTimeout,
                                                                                    ActiveDatabase.oCeTrans,
                                                                                    ActiveDatabase.oTrans);
                        break;
                    case "Parent account for destination item":    // for ViewOA_OrdersOfTransfersItem
                        ResetingFlag = true;
                        // Same resolution for the destination account, but for an unknown account
                        // the text column of the row is blanked directly.
                        args.Row["OA_AccountsIDTo"] = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("SELECT [OA_AccountsID] FROM [OA_Accounts]" +
                                                                                                " WHERE [Account] = N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(args.ProposedValue.ToString()) + "'",
                                                                                                    ActiveDatabase.DBCeConnection,
                                                                                                    ActiveDatabase.DBConnection,
                                                                                                    ActiveDatabase.CommandTimeout,
                                                                                                    ActiveDatabase.oCeTrans,
                                                                                                    ActiveDatabase.oTrans));
                        if (MyDORVOTRO_Tools.GetIntValue(args.Row["OA_AccountsIDTo"].ToString()) == 0)
                            args.Row["Parent account for destination item"] = "";
                        break;
                    case "OA_AccountsIDTo":    // for ViewOA_OrdersOfTransfersItem
                        ResetingFlag = true;
                        // The destination account ID fills its account text in the same way as the
                        // source account.
                        args.Row["Parent account for destination item"] = MyDORVOTRO_Tools.GetValue("SELECT [Account] FROM [OA_Accounts]" +
                                                                                    " WHERE [OA_AccountsID] = " + MyDORVOTRO_Tools.GetIntValue(args.ProposedValue.ToString()).ToString(),
                                                                                    ActiveDatabase.DBCeConnection,
                                                                                    ActiveDatabase.DBConnection,
                                                                                    ActiveDatabase.CommandTimeout,
                                                                                    ActiveDatabase.oCeTrans,
                                                                                    ActiveDatabase.oTrans);
                        break;
                }
            }
            catch
            { }
            // Cleared after every pass, including swallowed exceptions, so a failed lookup never
            // leaves the grid handlers switched off.
            ResetingFlag = false;
        }
        /// <summary>
        /// Does nothing without subscribers. Otherwise it commits pending grid changes,
        /// recalculates _Amount over the remaining rows and passes the new total to every handler.
        /// </summary>
        private void RiseTotalsEvent()
        {
            if (TotalsChangedEventInternal != null)
            {
                ItemsView.AcceptChanges();
                CalculateTotals();
                TotalsChangedEventInternal(_Amount);
            }
        }
        /// <summary>
        /// Maps a source cost centre name typed in a line to its ID. Empty text stores NULL and
        /// succeeds. An unknown name records an error and fails, so OnColumnChanging restores the
        /// old text.
        /// </summary>
        private bool SetCostCentre(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if ((NewValue.Trim() == ""))
            {
                CurrentRow["OA_CostCentreID"] = DBNull.Value;
                return true;
            }
            string qq = "";

            qq = MyDORVOTRO_Tools.GetValue("OA_CostCentreID", "OA_CostCentre", "Name =N'" + NewValue.Replace("'", "''") + "'",
                                        ActiveDatabase.DBCeConnection,
                                        ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout,
                                        ActiveDatabase.oCeTrans,
                                        ActiveDatabase.oTrans);
            if (qq == "")
            {
                ActiveDatabase.ErrorAdd(51052, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + 
                                                    TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                                ErrorTypeENUM.ErrorType_Error,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                GetType().Name, "SetCostCentre", "JaldaDor", 0);
                return false;
            }
            // The looked-up text is parsed as an int before it is stored in the ID column.
            CurrentRow["OA_CostCentreID"] = int.Parse(qq);
            return true;
        }
        /// <summary>
        /// Inverse mapping from ID to name. "0" or empty text clears the name and succeeds, and
        /// GetIntValue turns the text into a number before the query. An unknown ID records an
        /// error and fails.
        /// </summary>
        private bool SetOA_CostCentreID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if ((NewValue == "0" || NewValue.Trim() == ""))
            {
                CurrentRow["Cost centre from"] = "";
                return true;
            }
            string qq = "";
            qq = MyDORVOTRO_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID = " + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(),
                                        ActiveDatabase.DBCeConnection,
                                        ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout,
                                        ActiveDatabase.oCeTrans,
                                        ActiveDatabase.oTrans);
            if (qq == "")
            {
                ActiveDatabase.ErrorAdd(51053, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" +
                                                    TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                                ErrorTypeENUM.ErrorType_Error,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                GetType().Name, "SetOA_CostCentreID", "JaldaDor", 0);
                return false;
            }
            CurrentRow["Cost centre from"] = qq;
            return true;
        }
        /// <summary>
        /// Destination counterpart of SetCostCentre: a name fills ToOA_CostCentreID, empty text
        /// stores NULL, and an unknown name records an error.
        /// </summary>
        private bool SetCostCentreTo(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if ((NewValue.Trim() == ""))
            {
                CurrentRow["ToOA_CostCentreID"] = DBNull.Value;
                return true;
            }
            string qq = "";

            qq = MyDORVOTRO_Tools.GetValue("OA_CostCentreID", "OA_CostCentre", "Name =N'" + NewValue.Replace("'", "''") + "'",
                                        ActiveDatabase.DBCeConnection,
                                        ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                        ActiveDatabase.oCeTrans,
                                        ActiveDatabase.oTrans);
            if (qq == "")
            {
                ActiveDatabase.ErrorAdd(51052, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" +
                                                    TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                                ErrorTypeENUM.ErrorType_Error,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                GetType().Name, "SetCostCentreTo", "JaldaDor", 0);
                return false;
            }
            CurrentRow["ToOA_CostCentreID"] = int.Parse(qq);
            return true;
        }
        /// <summary>
        /// Destination counterpart of SetOA_CostCentreID: an ID fills the destination name, and "0"
        /// or empty text clears it.
        /// </summary>
        private bool SetToOA_CostCentreID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if ((NewValue == "0" || NewValue.Trim() == ""))
            {
                CurrentRow["Cost centre to"] = "";
                return true;
            }
            string qq = "";
            qq = MyDORVOTRO_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID = " + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(),
                                        ActiveDatabase.DBCeConnection,
                                        ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                        ActiveDatabase.oCeTrans,
                                        ActiveDatabase.oTrans);
            if (qq == "")
            {
                ActiveDatabase.ErrorAdd(51053, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" +
                                                    TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                                ErrorTypeENUM.ErrorType_Error,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                GetType().Name, "SetToOA_CostCentreID", "JaldaDor", 0);
                return false;
            }
            CurrentRow["Cost centre to"] = qq;
            return true;
        }
        /// <summary>
        /// Sums Amount over the grid rows not marked deleted. Reading a field of a deleted row
        /// would throw, hence the state check. Example: lines of 10.5 and 4.25 plus a deleted 3
        /// give 14.75.
        /// </summary>
        public void CalculateTotals()
        {
            _Amount = 0;                                                                        // a-collection={"OA_Transactions"}
            foreach (DataRow rw in ItemsView.Rows)
            {
                if (rw.RowState != DataRowState.Deleted)
                {
                    _Amount += MyDORVOTRO_Tools.GetDoubleValue(rw["Amount"].ToString().Trim(), 8);
                }
            }
        }
        /// <summary>
        /// Result table reused by GetDataTableByRSItemCode; created on first use.
        /// </summary>
        private DataTable ItemDT = null;
        /// <summary>
        /// Delegates the lookup to MyTools with the current order key and returns the same table
        /// object on every call.
        /// </summary>
        public DataTable GetDataTableByRSItemCode(string RSItemCode, DataBase pActiveDataBase)
        {
            if (ItemDT == null) ItemDT = new DataTable();

            MyTools.GetDataTableByRSItemCode(
                            RSItemCode, 
                            ItemDT,
                            pActiveDataBase,
                            _ID
                            );
            return ItemDT;
        }
        /// <summary>
        /// Fills a grid line from an item ID. "0" or empty text clears every item column and
        /// succeeds, and services are rejected. Otherwise code, name, unit, accounts and
        /// double-unit data come from the item. The price is the item's sale price converted to the
        /// register currency, or the price for the order's price type when one exists. For item
        /// type 1 with an account, the quantity defaults to the stock balance.
        /// </summary>
        private bool SetOA_ItemsID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if ((NewValue == "0" || NewValue == ""))
            {
                CurrentRow["OA_ItemsID"] = 0;
                CurrentRow["Code"] = "";
                CurrentRow["Item"] = "";
                CurrentRow["OA_StockUnitsID"] = 0;
                CurrentRow["Unit"] = "";                          // for ViewOA_OrdersOfTransfersItems
                CurrentRow["OA_CostCentreID"] = 0;                // for ViewOA_OrdersOfTransfersItems
                CurrentRow["Cost centre from"] = "";              // for ViewOA_OrdersOfTransfersItems
                CurrentRow["OA_AccountsID"] = 0;
                CurrentRow["Item type"] = 0;
                CurrentRow["Register parent account"] = "";
                CurrentRow["Item VAT type"] = 0;
                CurrentRow["Has a double registration unit"] = DBNull.Value;
                CurrentRow["Register unit"] = "";
                CurrentRow["OA_StockUnitsIDRegisterUnit"] = DBNull.Value;
                CurrentRow["Quantity in register unit"] = DBNull.Value;
                return true;
            }
            else if (MyItem.GetByID(int.Parse(NewValue), ActiveDatabase, true, 0))
            {
                // Services are refused: item, code, name and price are blanked, an error is
                // recorded and the call fails.
                if (MyItem.ItemType == ItemTypeENUM.Service)
                {
                    CurrentRow["OA_ItemsID"] = 0;
                    CurrentRow["Code"] = "";
                    CurrentRow["Item"] = "";
                    CurrentRow["Price"] = 0;

                    ActiveDatabase.ErrorAdd(51209, "", "[" + MyItem.Code + "] " + MyItem.Name + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                                ErrorTypeENUM.ErrorType_Error,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                GetType().Name, "SetItem", "JaldaDor", 0);
                    return false;
                }
                CurrentRow["OA_ItemsID"] = MyItem.ID;
                CurrentRow["Code"] = MyItem.Code;
                CurrentRow["Item"] = MyItem.Name;
                // An item with no currency counts as priced in the register currency, which gives
                // a factor of 1.
                CurrentRow["Price"] = (MyItem.SalePrice * PriceCorrector(MyItem.OA_CurrenciesID == 0 ? ActiveDatabase.RegisterCurrenciesID : MyItem.OA_CurrenciesID,
                                                                         ActiveDatabase.RegisterCurrenciesID));
                CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID;
                CurrentRow["Unit"] = MyItem.Unit;
                if (MyItem.ItemType == ItemTypeENUM.FixedAsset)
                {
                    // A fixed asset's current cost centre becomes the line's source; the asset is
                    // looked up by the same ID as the item.
                    if (MyFixedAssets.GetByID(int.Parse(NewValue), ActiveDatabase, true))
                    {
                        CurrentRow["OA_CostCentreID"] = MyFixedAssets.OA_CostCentreID;
                        CurrentRow["Cost centre from"] = MyFixedAssets.CostCentre;
                    }
                }

                CurrentRow["OA_AccountsID"] = MyItem.OA_AccountsID;
                CurrentRow["Item type"] = MyItem.ItemType;
                CurrentRow["Register parent account"] = MyItem.RegisterParentAccount;
                // Items with two units are entered in their sale unit. The register unit and its
                // ID go into separate columns, which Fill_ItemsDataTable uses for
                // QuantityInRegisterUnit.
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
                double NPrice = 0;
                int NOA_CurrenciesID = 0;
                // A price defined for the order's price type replaces the base price. Its currency
                // falls back to the item's currency, then to the register currency.
                if (MyItem.GetSalePriceBySalePriceTypes(ref NPrice, ref NOA_CurrenciesID, _OA_SalePriceTypesID))
                {
                    CurrentRow["Price"] = (NPrice *
                                           PriceCorrector(NOA_CurrenciesID == 0 ? (MyItem.OA_CurrenciesID == 0 ? ActiveDatabase.RegisterCurrenciesID : MyItem.OA_CurrenciesID) : NOA_CurrenciesID,
                                                                                  ActiveDatabase.RegisterCurrenciesID)
                                          );
                }
            }
            else
            {
                // An ID the item lookup does not accept blanks the line's item fields and fails,
                // so the handler restores the old ID.
                CurrentRow["OA_ItemsID"] = 0;                     // for ViewOA_OrdersOfTransfersItems 
                CurrentRow["Code"] = "";
                CurrentRow["Item"] = "";
                return false;
            }
            // The balance is read for the item's own account under the parent account. It uses the
            // document date, the order's source cost centre, and the register currency and cost
            // unit from parameters. The first row's Stock balance becomes the quantity, and a
            // failed balance read fails the whole call.
            if ((CurrentRow["Item type"].ToString() == "1") &&
                (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_AccountsID"].ToString()) > 0))
            {
                Parameters MyParameters = new Parameters();
                MyDPCCstruct.Date = _DocumentDate;
                MyDPCCstruct.CostCentreIDs = OA_CostCentreID.ToString();
                MyParameters.Get(ActiveDatabase);
                MyDPCCstruct.CurrenciesIDs = MyParameters.RegisterCurrenciesID.ToString();
                MyDPCCstruct.CostUnitIDs = MyParameters.RegisterCostUnitID.ToString();
                int OA_AccountsID = MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_AccountsID"].ToString()), AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()), ActiveDatabase);
                if (!MyAccountBalances.ListFillData(ActiveDatabase, ref AccountDatatable, MyDPCCstruct, 0, _ID, 0, "[OA_AccountsID]=" + OA_AccountsID.ToString(), "", false, false, false, 0, ""))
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
            return true;
        }
        /// <summary>
        /// Returns the factor that converts a price from one currency into another, using rates at
        /// DocumentDate; 0 stands for the register currency. Rates are quoted per NumberOfUnits
        /// units of the foreign currency. The same currency gives 1. A missing rate of 0 gives a
        /// factor of 0.
        /// </summary>
        double PriceCorrector(int FromCurrencyID, int ToCurrencyID)
        {
            double NewPrice = 0;
            int    MyCurrenciesID = 0;
            
            
            
            MyCurrenciesID = ActiveDatabase.RegisterCurrenciesID;
            if (ToCurrencyID   == 0) {    ToCurrencyID   = MyCurrenciesID;}
            if (FromCurrencyID == 0) {    FromCurrencyID = MyCurrenciesID;}
            if (FromCurrencyID == ToCurrencyID)
                NewPrice = 1;
            else if (FromCurrencyID == MyCurrenciesID)
                    {
                        // Out of the register currency: divide by the target rate per unit.
                        // Example: rate 45 for 100 units gives 100 / 45.
                        double ExchangeRate = MyCurrency.GetRate(ToCurrencyID, DocumentDate, ActiveDatabase);
                        if (ExchangeRate != 0) NewPrice = 1 / ExchangeRate;
                        if (MyCurrency.NumberOfUnits != 0) NewPrice *= MyCurrency.NumberOfUnits;
                    }
                    else if (ToCurrencyID   == MyCurrenciesID)
                            {
                                // Into the register currency: multiply by the source rate per
                                // unit. Example: rate 45 for 100 units gives 0.45.
                                NewPrice = MyCurrency.GetRate(FromCurrencyID, DocumentDate, ActiveDatabase);
                                if (MyCurrency.NumberOfUnits != 0) NewPrice /= MyCurrency.NumberOfUnits;
                            }
                            else
                            {
                                // Cross rate through the register currency. Example: source rate
                                // 90 for 1 unit and target rate 45 for 100 units give 90 / 0.45 =
                                // 200. NumberOfUnits is read after each GetRate call, so each
                                // division uses the units of the currency fetched just before.
                                double ExchangeRate = MyCurrency.GetRate(ToCurrencyID,   DocumentDate, ActiveDatabase);
                                if (MyCurrency.NumberOfUnits != 0) ExchangeRate /= MyCurrency.NumberOfUnits;
                                if (ExchangeRate != 0) NewPrice = MyCurrency.GetRate(FromCurrencyID, DocumentDate, ActiveDatabase) / ExchangeRate;
                                if (MyCurrency.NumberOfUnits != 0) NewPrice /= MyCurrency.NumberOfUnits;
                            }


            return NewPrice;
        }
        /// <summary>
        /// Resolves a typed item code. GetIDAndWeightByCode is tried first; when it gives an ID
        /// that SetOA_ItemsID accepts, the weight becomes the quantity. Otherwise the text is
        /// looked up as a plain code in OA_Items, and an unknown code records an error and fails.
        /// Empty text changes nothing and succeeds.
        /// </summary>
        private bool SetItem(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if ((NewValue == ""))
            {
                return true;
            }
            string qq = "";
            double w = 0;

            qq = MyItem.GetIDAndWeightByCode(NewValue, ref w, ActiveDatabase);
            if (qq != "" && SetOA_ItemsID(qq, CurrentRow))
            {
                // The guard is lowered for the quantity write, so the Quantity branch of
                // OnColumnChanging runs and recomputes the amount and totals. The guard is raised
                // again afterwards.
                ResetingFlag = false;
                CurrentRow["Quantity"] = w;
                ResetingFlag = true;
                // Returning false makes OnColumnChanging set ProposedValue to the Code that
                // SetOA_ItemsID has just written, so the typed text is replaced by the item's own
                // code.
                return false;
            }

            qq = MyDORVOTRO_Tools.GetValue("OA_ItemsID", "OA_Items", "Code =N'" + NewValue.Replace("'", "''") + "'",
                                        ActiveDatabase.DBCeConnection,
                                        ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                        ActiveDatabase.oCeTrans,
                                        ActiveDatabase.oTrans);
            if (qq == "")
            {
                ActiveDatabase.ErrorAdd(51111, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                            ErrorTypeENUM.ErrorType_Error,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                            GetType().Name, "SetItem", "JaldaDor", 0);
                return false;
            }
            return SetOA_ItemsID(qq, CurrentRow);
        }

        private bool SetCode(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if ((NewValue == ""))
            {
                return true;
            }
            string qq = "";
            qq = MyDORVOTRO_Tools.GetValue("OA_ItemsID", "OA_Items", "Code =N'" + NewValue.Replace("'", "''") + "'",
                                        ActiveDatabase.DBCeConnection,
                                        ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                        ActiveDatabase.oCeTrans,
                                        ActiveDatabase.oTrans);
            if (qq == "")
            {
                ActiveDatabase.ErrorAdd(51159, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                            ErrorTypeENUM.ErrorType_Error,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                            GetType().Name, "SetCode", "JaldaDor", 0);
                return false;
            }
            return SetOA_ItemsID(qq, CurrentRow);

        }
        /// <summary>
        /// Changes a line's unit by name. The line needs an item and a non-empty unit. The name is
        /// resolved to an ID and written, then RealSetStockUnit validates it and reprices; on
        /// failure the previous unit ID is written back.
        /// </summary>
        private bool SetUnit(string NewValue, DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            PrevRate = 1;
            NewRate  = 1;
            ResetingFlag = true;
            int OA_ItemsID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString());
            if (OA_ItemsID == 0)
            {
                ActiveDatabase.ErrorAdd(51162, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                                ErrorTypeENUM.ErrorType_Error,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }

            if ((NewValue == ""))
            {
                ActiveDatabase.ErrorAdd(51160, "", TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                                ErrorTypeENUM.ErrorType_Error,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }
            string qq = "";
            qq = MyDORVOTRO_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "Unit =N'" + NewValue.Replace("'", "''") + "'",
                                        ActiveDatabase.DBCeConnection,
                                        ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                        ActiveDatabase.oCeTrans,
                                        ActiveDatabase.oTrans);
            if (qq == "")
            {
                ActiveDatabase.ErrorAdd(51159, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                                ErrorTypeENUM.ErrorType_Error,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }
            int OldOA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_StockUnitsID"].ToString());
            // Written before validation, because RealSetStockUnit reads the row's unit column.
            CurrentRow["OA_StockUnitsID"] = qq;
            if (RealSetStockUnit(OA_ItemsID, qq, CurrentRow, ref PrevRate, ref NewRate))
                return true;
            CurrentRow["OA_StockUnitsID"] = OldOA_StockUnitsID;
            return false;
        }
        /// <summary>
        /// ID-based variant of SetUnit: fills the unit name from OA_StockUnits, then validates and
        /// reprices through RealSetStockUnit.
        /// </summary>
        private bool SetOA_StockUnitsID(string NewValue, DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            PrevRate = 1;
            NewRate = 1;
            ResetingFlag = true;
            int OA_ItemsID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString());
            if (OA_ItemsID == 0)
            {
                ActiveDatabase.ErrorAdd(51162, "", "[" + NewValue + "] <T>Item should be specified before specifying unit !</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                                ErrorTypeENUM.ErrorType_Error,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }

            if ((NewValue == ""))
            {
                ActiveDatabase.ErrorAdd(51160, "", TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                                ErrorTypeENUM.ErrorType_Error,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }
            string qq = "";
            qq = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits", "OA_StockUnitsID =" + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(),
                                        ActiveDatabase.DBCeConnection,
                                        ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                        ActiveDatabase.oCeTrans,
                                        ActiveDatabase.oTrans);
            CurrentRow["Unit"] = qq;
            return RealSetStockUnit(OA_ItemsID, NewValue, CurrentRow, ref PrevRate, ref NewRate);
        }
        /// <summary>
        /// Reloads the item and checks the unit against it. For items with two units, the sale unit
        /// is forced back and false is returned. Any unit other than the item's base unit must
        /// appear in ItemUnitsView. The price is then rebuilt from the base or price-type price,
        /// scaled by Stock register rate from the sale unit to the chosen unit, and converted to
        /// the register currency.
        /// </summary>
        private bool RealSetStockUnit(int OA_ItemsID, string NewValue, DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            if (!MyItem.GetByID(OA_ItemsID, ActiveDatabase, true, 0))
            {
                return false;
            }
            if (MyItem.HasDoubleRegisterUnit)
            {
                CurrentRow["Unit"] = MyItem.SaleUnit;
                CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID_SaleUnit;
                return false;
            }
            DataRow[] foundrows;
            if (MyDORVOTRO_Tools.GetIntValue(NewValue) != MyItem.OA_StockUnitsID)
            {
                if (MyItem.ItemUnitsView.Rows.Count == 0)
                {
                    ActiveDatabase.ErrorAdd(51161, "", "[" + NewValue + "] <T>Unit does not belong to item units!</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                                    ErrorTypeENUM.ErrorType_Error,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                    GetType().Name, "SetUnit", "JaldaDor", 0);
                    return false;
                }
                foundrows = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewValue + "'");
                if (foundrows.Length == 0)
                {
                    ActiveDatabase.ErrorAdd(51161, "", "[" + NewValue + "] <T>Unit does not belong to item units!</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                                    ErrorTypeENUM.ErrorType_Error,
                                                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                    GetType().Name, "SetUnit", "JaldaDor", 0);
                    return false;
                }
            }
            // Measure values of the current and the new unit are passed back through PrevRate and
            // NewRate; each stays 1 when that unit is the base unit.
            if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_StockUnitsID"].ToString()) != MyItem.OA_StockUnitsID)
            {
                foundrows = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + CurrentRow["OA_StockUnitsID"].ToString() + "'");
                if (foundrows.Length != 0)
                {
                    PrevRate = MyDORVOTRO_Tools.GetDoubleValue(foundrows[0]["Measure"].ToString(), 8);
                }
            }
            if (MyDORVOTRO_Tools.GetIntValue(NewValue) != MyItem.OA_StockUnitsID)
            {
                foundrows = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewValue + "'");
                if (foundrows.Length != 0)
                {
                    NewRate = MyDORVOTRO_Tools.GetDoubleValue(foundrows[0]["Measure"].ToString(), 8);
                }
            }


            // Starts from the sale price, which the price type's price replaces when one is
            // defined.
            double NewPrice = MyItem.SalePrice;
            int NewCurrenciesID = ActiveDatabase.RegisterCurrenciesID;
            MyItem.GetSalePriceBySalePriceTypes(ref NewPrice, ref NewCurrenciesID, _OA_SalePriceTypesID);
            // Sale unit differs from the base unit. Example: sale unit with Stock register rate 12
            // and price 60. Choosing the base unit gives 60 / 12 = 5; choosing another unit with
            // rate 6 gives 60 / 12 × 6 = 30. Choosing the sale unit keeps 60.
            if (MyItem.OA_StockUnitsID_SaleUnit != MyItem.OA_StockUnitsID)
            {
                if (MyDORVOTRO_Tools.GetIntValue(NewValue) == MyItem.OA_StockUnitsID)
                {
                        foundrows = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + MyItem.OA_StockUnitsID_SaleUnit + "'");
                        if (foundrows.Length != 0)
                        {
                            NewPrice /= MyDORVOTRO_Tools.GetDoubleValue(foundrows[0]["Stock register rate"].ToString(), 8);
                        }
                }
                else if (MyDORVOTRO_Tools.GetIntValue(NewValue) != MyItem.OA_StockUnitsID_SaleUnit)
                {
                    foundrows = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + MyItem.OA_StockUnitsID_SaleUnit + "'");
                    if (foundrows.Length != 0)
                    {
                        NewPrice /= MyDORVOTRO_Tools.GetDoubleValue(foundrows[0]["Stock register rate"].ToString(), 8);
                    }
                    foundrows = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewValue + "'");
                    if (foundrows.Length != 0)
                    {
                        NewPrice *= MyDORVOTRO_Tools.GetDoubleValue(foundrows[0]["Stock register rate"].ToString(), 8);
                    }
               }
            }
            else if (MyDORVOTRO_Tools.GetIntValue(NewValue) != MyItem.OA_StockUnitsID_SaleUnit)
            {
                foundrows = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewValue + "'");
                if (foundrows.Length != 0)
                {
                    NewPrice *= MyDORVOTRO_Tools.GetDoubleValue(foundrows[0]["Stock register rate"].ToString(), 8);
                }
            }
            // The currency falls back from the price's own currency to the item's, then to the
            // register currency, before conversion.
            CurrentRow["Price"] = NewPrice * PriceCorrector(NewCurrenciesID == 0 ?
                                                            (MyItem.OA_CurrenciesID == 0 ? ActiveDatabase.RegisterCurrenciesID : MyItem.OA_CurrenciesID) : NewCurrenciesID,
                                                            ActiveDatabase.RegisterCurrenciesID);
            return true;
        }
        /// <summary>
        /// Adds location details to line error texts: the order key and the line key, each left out
        /// when 0, then the row's 1-based position. A row not yet added to the table reports
        /// position 0, since IndexOf returns -1.
        /// </summary>
        private string TransactionsID_AndEntryIndexMessage(DataRow CurrentRow)
        {
            int EntryIndex = CurrentRow.Table.Rows.IndexOf(CurrentRow) + 1;
            return "\n" + MyDORVOTRO_Tools.GetStringValue(_ID == 0 ? "" : IDFieldName + " [" + _ID.ToString() + "] ") + " " +
                   (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ManagerialEntriesID"].ToString()) == 0 ? "" : 
                                            "OA_ManagerialEntriesID [" + CurrentRow["OA_ManagerialEntriesID"].ToString() + "]") +
                   " <T>Entry number</T> [" + EntryIndex.ToString() + "]";
        }
        /// <summary>
        /// Order key part only; empty for a new order.
        /// </summary>
        private string TransactionsID_AndMessage()
        {
            return "\n" + MyDORVOTRO_Tools.GetStringValue(_ID == 0 ? "" : IDFieldName + " [" + _ID.ToString() + "] ");
        }
        #endregion
        #region  ========== Public access fields ===========
        /// <summary>
        /// Read-only key; 0 until the order is loaded or saved.
        /// </summary>
        public int ID
        {
            get
            {
                return _ID;
            }
        }
        /// <summary>
        /// Column list used both for loading and for new orders, so every column SetProperties
        /// writes exists in DataTable_.
        /// </summary>
        private string SQLSelectForUpdate = @"SELECT [OA_TransactionsID],[OA_TransactionTypesID],[DocumentDate],[IsStartBalance],[DocumentComment],[NumericDocumentNumber],[DocumentNumber],[OA_CostCentreID],[ToOA_CostCentreID],[Amount],[OA_SalePriceTypesID],[OA_CurrenciesID],[CreateDate],[LastUpdateDate],[OA_DepartmentsID],[OA_UsersID],[OA_StatusID],[DeliveryDate]  FROM OA_Transactions";
        DebitorCreditor MyDebitorCreditor = new DebitorCreditor();
        Owner MyOwner = new Owner();
        Tools MyTools = new Tools();
        /// <summary>
        /// Mirrors the grid into the save table by line key. It first removes save rows whose key
        /// is 0 or missing from the grid. Then it updates the matching rows in place and appends
        /// rows for grid lines without a positive key. Zero IDs and empty comments are stored as
        /// NULL.
        /// </summary>
        public void Fill_ItemsDataTable(string RelTableIdFieldName)
        {
            DataRow NewDataRow;
            // 1. update ItemsDataTable
            // 1a delete row from ItemsDataTable
            for (int RowN = (ItemsDataTable.Rows.Count - 1); RowN >= 0; RowN--)
            {
                // Runs backwards because Delete on a newly added row removes it from Rows at once,
                // which would shift the indexes still to be visited.
                if (MyDORVOTRO_Tools.GetIntValue(ItemsDataTable.Rows[RowN][RelTableIdFieldName].ToString()) == 0)
                    ItemsDataTable.Rows[RowN].Delete();
                else if (MyDORVOTRO_Tools.FindInDataTable(ItemsView, RelTableIdFieldName, ItemsDataTable.Rows[RowN][RelTableIdFieldName].ToString(), 0, false) == -1)
                        ItemsDataTable.Rows[RowN].Delete();
            }
            // AcceptChanges drops rows marked deleted from the table before the grid is matched
            // against it.
            ItemsDataTable.AcceptChanges();
            // 1b add or edit rows to ItemsDataTable
            bool AddRow = false;
            for (int RowN = 0; RowN < ItemsView.Rows.Count; RowN++)
            {
                AddRow = false;
                int FoundIndex = -1;
                // Only positive keys are searched, so a new grid line always gets a new save row.
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[RowN][RelTableIdFieldName].ToString()) > 0)
                    FoundIndex = MyDORVOTRO_Tools.FindInDataTable(ItemsDataTable, RelTableIdFieldName, ItemsView.Rows[RowN][RelTableIdFieldName].ToString(), 0, false);
                if (FoundIndex == -1)
                    AddRow = true;
                if (AddRow)
                {
                    NewDataRow = ItemsDataTable.NewRow();
                }
                else
                {
                    NewDataRow = ItemsDataTable.Rows[FoundIndex];
                }
                // Each zero ID is stored as NULL instead of 0.
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[RowN]["OA_TransactionsID"].ToString()) == 0)
                {
                    NewDataRow["OA_TransactionsID"] = DBNull.Value;
                }
                else
                {
                    NewDataRow["OA_TransactionsID"] = ItemsView.Rows[RowN]["OA_TransactionsID"];
                }
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[RowN]["OA_ItemsID"].ToString()) == 0)
                {
                    NewDataRow["OA_ItemsID"] = DBNull.Value;
                }
                else
                {
                    NewDataRow["OA_ItemsID"] = ItemsView.Rows[RowN]["OA_ItemsID"];
                }
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[RowN]["OA_StockUnitsID"].ToString()) == 0)
                {
                    NewDataRow["OA_StockUnitsID"] = DBNull.Value;
                }
                else
                {
                    NewDataRow["OA_StockUnitsID"] = ItemsView.Rows[RowN]["OA_StockUnitsID"];
                }
                NewDataRow["Amount"] = ItemsView.Rows[RowN]["Amount"];
                NewDataRow["Price"] = ItemsView.Rows[RowN]["Price"];
                NewDataRow["Quantity"] = ItemsView.Rows[RowN]["Quantity"];
                NewDataRow["SequenceNumber"] = ItemsView.Rows[RowN]["SequenceNumber"];
                // QuantityInRegisterUnit is kept only for items with two units and is NULL
                // otherwise.
                if (MyDORVOTRO_Tools.GetBooleanValue(ItemsView.Rows[RowN]["Has a double registration unit"].ToString()))
                {
                    NewDataRow["QuantityInRegisterUnit"] = MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[RowN]["Quantity in register unit"].ToString(), 8);
                }
                else
                {
                    NewDataRow["QuantityInRegisterUnit"] = DBNull.Value;
                }
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[RowN]["OA_CostCentreID"].ToString()) == 0)
                {
                    NewDataRow["OA_CostCentreID"] = DBNull.Value;
                }
                else
                {
                    NewDataRow["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[RowN]["OA_CostCentreID"].ToString());
                }
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[RowN]["ToOA_CostCentreID"].ToString()) == 0)
                {
                    NewDataRow["ToOA_CostCentreID"] = DBNull.Value;
                }
                else
                {
                    NewDataRow["ToOA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[RowN]["ToOA_CostCentreID"].ToString());
                }
                if (MyDORVOTRO_Tools.GetStringValue(ItemsView.Rows[RowN]["Comment"].ToString()) == "")
                {
                    NewDataRow["Comment"] = DBNull.Value;
                }
                else
                {
                    NewDataRow["Comment"] = ItemsView.Rows[RowN]["Comment"].ToString();
                }
                // Matched rows were edited in place; only new rows need adding.
                if (AddRow)
                {
                    ItemsDataTable.Rows.Add(NewDataRow);
                }
            }
            ItemsDataTable.AcceptChanges();
        }
        #endregion
        #region  ========== Public Events Handler Methods ===========
        private string TransactionsIDMessage(string PrefixString="")
        {
            return (PrefixString == "" ? "" : PrefixString + "\n") + (_ID == 0 ? "" : IDFieldName + " [" + _ID.ToString() + "] ");
        }
        private string TransactionsID_AndManagerialEntryIndexMessage(DataRow CurrentRow, string PrefixString = "")
        {
            int EntryIndex = CurrentRow.Table.Rows.IndexOf(CurrentRow) + 1;
            return "\n<T>Row number</T> [" + EntryIndex.ToString() + "]" +
                   (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ManagerialEntriesID"].ToString()) == 0 ? "" :
                                            " OA_ManagerialEntriesID [" + CurrentRow["OA_ManagerialEntriesID"].ToString() + "]") +
                   (_ID == 0 ? "" : " " + IDFieldName + " [" + _ID.ToString() + "] ");
        }
        #endregion
        /// <summary>
        /// Switches the sale price type and reprices every line. With a subscriber and a non-empty
        /// grid, the Before event may cancel, which leaves type and prices unchanged. Otherwise the
        /// reason and type are stored, each line's item and unit IDs are written back to
        /// themselves, and totals are recomputed.
        /// </summary>
        public void ResetPrices(int NewOA_SalePriceTypesID, SalePriceChangingReasonENUM pSalePriceChangingReason)
        {
            if (BeforeOrdersOfTransferResetPricesEventHandlerEvent != null)
                if (ItemsView.Rows.Count != 0)
                {
                    bool Cancel = false;
                    // Cancel starts out false; only a handler can set it.
                    BeforeOrdersOfTransferResetPricesEventArgs e = new BeforeOrdersOfTransferResetPricesEventArgs(Cancel, pSalePriceChangingReason);
                    OnBeforeOrdersOfTransferResetPrices(e);
                    if (e.Cancel)
                        return;
                }
            SalePriceChangingLastReason = pSalePriceChangingReason;
            // Stored before the loop, because the repricing inside OnColumnChanging reads
            // _OA_SalePriceTypesID.
            _OA_SalePriceTypesID = NewOA_SalePriceTypesID;
            foreach (DataRow rw in ItemsView.Rows)
            {
                // The unit is read before the item is rewritten. Setting the item puts the item's
                // default unit into the row; writing the saved unit back restores the line's own
                // unit and reprices for it.
                int qq = MyDORVOTRO_Tools.GetIntValue(rw["OA_StockUnitsID"].ToString());
                rw["OA_ItemsID"] = MyDORVOTRO_Tools.GetIntValue(rw["OA_ItemsID"].ToString());
                rw["OA_StockUnitsID"] = qq; // for AnalyticsUnitsID for OA_Items.OA_StockUnitsID
            }
            // Totals are recalculated directly, so _Amount is correct even when no totals
            // subscriber is attached.
            CalculateTotals();
        }
    }
}
