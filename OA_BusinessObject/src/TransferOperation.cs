/*
 * Loads, edits, validates and saves a transfer operation: a document that moves item quantities
 * and balances from a source cost centre to a destination cost centre and is stored as a row of
 * OA_Transactions with its item rows in OA_ManagerialEntries. Get, AddNew or Duplicate first bind
 * a DataBase and fill five working tables; the item grid (ItemsView) is then edited, and its
 * ColumnChanging, TableNewRow and RowDeleted handlers keep item, unit, account, price, amount and
 * stock columns consistent. CreateTransactionEntries turns the item rows into paired accounting
 * entries on the embedded Transaction object (BOTransaction). Update saves that transaction first
 * and reuses its ID for the document, so both share one OA_Transactions row; Delete undoes the
 * same steps in reverse order. Header properties such as cost centres, status and sale price type
 * resolve names and IDs through database lookups as they are set, and sale price type changes
 * reprice every item row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM so that clients outside .NET can create and drive the object.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class TransferOperation : IDisposable
    {
        /// <summary>
        /// Connection, transactions and permission checks used by every query; each public entry
        /// point (Get, GetByID, AddNew, Duplicate, Delete, ListFillData) sets it, so the property
        /// setters that query the database need one of those calls first.
        /// </summary>
        private DataBase ActiveDatabase;

        /// <summary>
        /// Public dispose entry; SuppressFinalize tells the runtime that no finalization is needed
        /// once cleanup has run.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // The Dispose It-self Accomplished Here
        protected virtual void Dispose(bool disposing)
        {
            // Only managed cleanup happens here, when called with true: the grid handlers are
            // unhooked from the current ItemsView, the working tables are released and every
            // helper business object owned by this instance is disposed.
            if (disposing)
            {
                if (ItemsView != null)
                {
                    // The same three handlers are attached in GetProperties and
                    // PrepareNewProperties; removing them here stops the grid from calling back
                    // into a disposed object.
                    ItemsView.TableNewRow -= new DataTableNewRowEventHandler(OnTableNewRow);
                    ItemsView.ColumnChanging -= new DataColumnChangeEventHandler(OnColumnChanging);
                    ItemsView.RowDeleted -= new DataRowChangeEventHandler(OnRowDelete);
                }
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                ItemsView = null;
                ItemsDataTable = null;
                AccountDatatable = null;
                ListDataSet = null;

                // The helper objects are created by field initialisers at construction, so they
                // are non-null here and each is disposed exactly once by this call.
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
            }
        }

        /// <summary>
        /// Current mode (insert, update or delete); it selects the document numbering rule in the
        /// DocumentDate setter, the permission checks in Update and RealDelete, and the checks in
        /// CheckProperties.
        /// </summary>
        public ActionTypeENUM UpdateAction;

        /// <summary>
        /// Raised with the recalculated document total after item edits, row deletions and
        /// repricing; RiseTotalsEvent does the work only while at least one handler is attached.
        /// </summary>
        public delegate void TotalsChange(double _Amount);
        public event TotalsChange TotalsChangedEvent;

        /// <summary>
        /// Reason passed to the last ResetPrices call that was not cancelled by a
        /// BeforeTransferResetPrices handler.
        /// </summary>
        public SalePriceChangingReasonENUM SalePriceChangingLastReason;

        /// <summary>
        /// Raised before item prices are recalculated, and only when the grid already has rows; a
        /// handler can set Cancel on the arguments to keep the current prices.
        /// </summary>
        public event BeforeTransferResetPricesEventHandler BeforeTransferResetPrices;
        protected virtual void OnBeforeTransferResetPrices(BeforeTransferResetPricesEventArgs e)
        {
            if (BeforeTransferResetPrices != null)
                BeforeTransferResetPrices(this, e);
        }

        /// <summary>
        /// Document total, rebuilt by CalculateTotals as the sum of the non-deleted rows' Amount
        /// column and written to the header row by SetProperties.
        /// </summary>
        private Double _Amount;
        public Double Amount
        {
            get { return _Amount; }
        }

        /// <summary>
        /// Reused by GetDataTableByRSItemCode so that repeated lookups refill one table instead of
        /// allocating a new one each time.
        /// </summary>
        private DataTable ItemDT;

        /// <summary>
        /// Read from the header view during GetProperties; Duplicate and ClearPublicVariables reset
        /// it to false.
        /// </summary>
        private Boolean _DocumentalConfirm;
        public Boolean DocumentalConfirm
        {
            get { return _DocumentalConfirm; }
        }

        /// <summary>
        /// Key of the loaded OA_Transactions row; 0 marks a document not yet saved. Update replaces
        /// it with the ID assigned by BOTransaction.
        /// </summary>
        private int _ID;
        public int ID
        {
            get { return _ID; }
        }

        private int _OA_CostCentreID;

        private string _CostCentreFrom;

        private int _ToOA_CostCentreID;

        private string _CostCentreTo;

        private int _OA_StatusID;

        private string _Status;

        /// <summary>
        /// Changing the year can change the document number, because numbers restart within each
        /// year (see GetNewNumericDocumentNumber).
        /// </summary>
        private DateTime _DocumentDate;
        public DateTime DocumentDate
        {
            get { return _DocumentDate; }
            // Example: a document loaded with number 17 in year A and moved to year B gets the
            // next free number of year B; moved back to year A it gets 17 again from
            // InitDocumentNumber. For a new document only a change of year against the current
            // date triggers renumbering.
            set
            {
                if (UpdateAction == ActionTypeENUM.ActionType_Insert)
                {
                    // The number is fetched before _DocumentDate changes, so the comparison uses
                    // the old date and the query uses the new year.
                    if(_DocumentDate.Year!=value.Year) DocumentNumber=GetNewNumericDocumentNumber(value);
                }
                else
                    if (InitDocumentDate.Year != value.Year) DocumentNumber = GetNewNumericDocumentNumber(value);
                    else DocumentNumber = InitDocumentNumber;

                _DocumentDate = value;
            }
        }

        /// <summary>
        /// Date as loaded from the database (or the server time for new documents); the update
        /// branch of the DocumentDate setter compares against it.
        /// </summary>
        private DateTime InitDocumentDate;

        /// <summary>
        /// Number as loaded; restored by the DocumentDate setter when an edited document returns to
        /// its original year.
        /// </summary>
        private int InitDocumentNumber;

        /// <summary>
        /// Filled by GetProperties from the row and overwritten by
        /// GetTransactionTypeForTransferOperation with the type found by GUID before numbering and
        /// saving.
        /// </summary>
        public int OA_TransactionTypesID;

        private int _OA_SalePriceTypesID;

        private string _SalePriceType;

        public string DocumentComment;

        /// <summary>
        /// Numeric document number, unique per transaction type and year; the DocumentNumber setter
        /// keeps the text number in step with it.
        /// </summary>
        private int _DocumentNumber;

        /// <summary>
        /// Free-text document number stored in the DocumentNumber column;
        /// AlreadyExistsNumericDocumentNumber checks duplicates against this text.
        /// </summary>
        private string _TransactionDocumentNumber;

        /// <summary>
        /// The RS_Waybill and RS_TaxDocument fields are written back as NULL by SetProperties when
        /// they hold 0 or an empty string, and Duplicate clears them so a copy carries no links.
        /// </summary>
        public int RS_Waybill_ID;

        public string RS_Waybill_Number;

        public int RS_TaxDocument_ID;

        public string RS_TaxDocument_Number;

        /// <summary>
        /// Setting the ID looks up the status name; an unknown ID clears both fields, and a
        /// non-zero unknown ID also logs error 51190.
        /// </summary>
        public int OA_StatusID
        {
            get { return _OA_StatusID; }
            set
            {
                // The value is an int, so building the query with its text cannot add SQL beyond a
                // number.
                DataTable DataTable_ = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_Status] WHERE [OA_StatusID]=" + value.ToString(), DataTable_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,ActiveDatabase.oCeTrans,ActiveDatabase.oTrans);
                if (DataTable_.Rows.Count > 0)
                {
                    _OA_StatusID = value;
                    _Status = DataTable_.Rows[0]["Name"].ToString();
                }
                else
                {
                    _OA_StatusID = 0;
                    _Status = "";
                    if (value != 0) ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " [OA_StatusID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                }
                DataTable_ = null;
            }
        }

        /// <summary>
        /// Reverse lookup by name; single quotes are doubled so names containing an apostrophe
        /// still match.
        /// </summary>
        public string Status
        {
            get { return _Status; }
            set
            {
                DataTable DataTable_ = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_StatusID] FROM [OA_Status] WHERE [Name]=N'" + value.Replace("'", "''") + "'", DataTable_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DataTable_.Rows.Count > 0)
                {
                    _OA_StatusID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_StatusID"].ToString());
                    _Status = value;
                }
                else
                {
                    // Assigning through the ID property runs a lookup with ID 0, which finds no
                    // row and logs nothing because the value is 0; the name is then cleared again.
                    OA_StatusID = 0;
                    _Status = "";
                    if (value != "") ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Status</T>=[" + value + "]", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                }
                DataTable_ = null;
            }
        }

        /// <summary>
        /// Values below 1 clear the source cost centre at once without a query; other values keep
        /// the ID only when OA_CostCentre has that row, and the name is filled alongside.
        /// </summary>
        public int OA_CostCentreID
        {
            get { return _OA_CostCentreID; }
            set
            {
                if (value < 1)
                {
                    _OA_CostCentreID = 0;
                    _CostCentreFrom = "";
                    return;
                }
                DataTable DataTable_ = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_CostCentre] WHERE [OA_CostCentreID]=" + value.ToString(), DataTable_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DataTable_.Rows.Count > 0)
                {
                    _OA_CostCentreID = value;
                    _CostCentreFrom = DataTable_.Rows[0]["Name"].ToString();
                }
                else
                {
                    _OA_CostCentreID = 0;
                    _CostCentreFrom = "";
                }
                DataTable_ = null;
            }
        }

        /// <summary>
        /// Resolves a source cost centre by name; if none matches, both ID and name are cleared
        /// through the ID property.
        /// </summary>
        public string CostCentreFrom
        {
            get { return _CostCentreFrom; }
            set
            {
                DataTable DataTable_ = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_CostCentreID],[OA_SalePriceTypesID] FROM [OA_CostCentre] WHERE [Name]=N'" + value.Replace("'", "''") + "'", DataTable_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DataTable_.Rows.Count > 0)
                {
                    _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostCentreID"].ToString());
                    _CostCentreFrom = value;
                }
                else
                {
                    OA_CostCentreID = 0;
                    _CostCentreFrom = "";
                }
                DataTable_ = null;
            }
        }


        /// <summary>
        /// Setting the destination cost centre also reprices items when that cost centre carries a
        /// sale price type different from the current one.
        /// </summary>
        public int ToOA_CostCentreID
        {
            get { return _ToOA_CostCentreID; }
            set
            {
                DataTable DataTable_ = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name],[OA_SalePriceTypesID] FROM [OA_CostCentre] WHERE [OA_CostCentreID]=" + value.ToString(), DataTable_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DataTable_.Rows.Count > 0)
                {
                    _ToOA_CostCentreID = value;
                    _CostCentreTo = DataTable_.Rows[0]["Name"].ToString();
                    // The destination's sale price type drives pricing; ResetPriceForCostCentre
                    // skips the reset when the type is unchanged.
                    ResetPriceForCostCentre(MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_SalePriceTypesID"].ToString()));
                }
                else
                {
                    _ToOA_CostCentreID = 0;
                    _CostCentreTo = "";
                }
                DataTable_ = null;
            }
        }

        /// <summary>
        /// Name-based twin of ToOA_CostCentreID with the same repricing rule; no match clears both
        /// fields through the ID property.
        /// </summary>
        public string CostCentreTo
        {
            get { return _CostCentreTo; }
            set
            {
                DataTable DataTable_ = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_CostCentreID],[OA_SalePriceTypesID] FROM [OA_CostCentre] WHERE [Name]=N'" + value.Replace("'", "''") + "'", DataTable_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DataTable_.Rows.Count > 0)
                {
                    _ToOA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostCentreID"].ToString());
                    _CostCentreTo = value;
                    ResetPriceForCostCentre(MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_SalePriceTypesID"].ToString()));
                }
                else
                {
                    ToOA_CostCentreID = 0;
                    _CostCentreTo = "";
                }
                DataTable_ = null;
            }
        }

        //----------------------------------------
        private void ResetPriceForCostCentre(int pOA_SalePriceTypesID)
        {
            // Equal types skip ResetPrices entirely, so no BeforeTransferResetPrices event and no
            // per-row recalculation happen.
            if (_OA_SalePriceTypesID != pOA_SalePriceTypesID) ResetPrices(pOA_SalePriceTypesID, SalePriceChangingReasonENUM.CostCentre);
        }
        //--------------------------------

        public int OA_SalePriceTypesID
        {
            // Setting the type by ID normalises it to the stored row (or 0 and an empty
            // description if missing) and then reprices every item row, even when the value did
            // not change.
            get
            {
                return _OA_SalePriceTypesID;
            }
            set
            {
                DataTable DataTable_ = new DataTable();
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_SalePriceTypesID],[Description] FROM [OA_SalePriceTypes] WHERE [OA_SalePriceTypesID]=" + value, DataTable_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DataTable_.Rows.Count > 0)
                {
                    _OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_SalePriceTypesID"].ToString());
                    _SalePriceType = MyDORVOTRO_Tools.GetStringValue(DataTable_.Rows[0]["Description"].ToString());
                }
                else
                {
                    _OA_SalePriceTypesID = 0;
                    _SalePriceType = "";
                }
                DataTable_ = null;
                // _OA_SalePriceTypesID is already updated here, so a handler that cancels
                // BeforeTransferResetPrices keeps the new type but leaves the old row prices.
                ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.InsteadCostCentreFieldSalePriceType);
            }
        }

        public string SalePriceType
        {
            get
            {
                return _SalePriceType;
            }
            set
            {
                DataTable DataTable_ = new DataTable();
                // A null description is treated as empty, which normally matches no row and so
                // resets the type to 0 before repricing.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_SalePriceTypesID],[Description] FROM [OA_SalePriceTypes] WHERE [Description]=N'" + (value ?? "").Replace("'", "''") + "'", DataTable_, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DataTable_.Rows.Count > 0)
                {
                    _OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_SalePriceTypesID"].ToString());
                    _SalePriceType = MyDORVOTRO_Tools.GetStringValue(DataTable_.Rows[0]["Description"].ToString());
                }
                else
                {
                    _OA_SalePriceTypesID = 0;
                    _SalePriceType = "";
                }
                DataTable_ = null;
                ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.InsteadCostCentreFieldSalePriceType);
            }
        }

        /// <summary>
        /// The text number follows the numeric one only while it still equals it: with numeric 17
        /// and text "17", setting 18 gives text "18"; once the text has been edited to another
        /// value it is left alone.
        /// </summary>
        public int DocumentNumber
        {
            get { return _DocumentNumber; }
            set
            {
                if (MyDORVOTRO_Tools.GetIntValue(_TransactionDocumentNumber) == _DocumentNumber) _TransactionDocumentNumber = value.ToString();
                _DocumentNumber = value;
            }
        }

        /// <summary>
        /// Line breaks are stripped so a multi-line paste stays on one line; a null value throws,
        /// because Replace is called on it.
        /// </summary>
        public string TransactionDocumentNumber
        {
            get { return _TransactionDocumentNumber; }
            set { _TransactionDocumentNumber = value.Replace(Environment.NewLine, ""); }
        }

        /// <summary>
        /// Filled by fillAdditionalFields with copies of the header list and item list when
        /// ListFillData is asked for related data.
        /// </summary>
        public DataSet ListDataSet;

        /// <summary>
        /// Read from the "Transfer operations" system options section by FillAccountsProps.
        /// </summary>
        public Boolean ReflectInformationInEntries;

        /// <summary>
        /// Read specifications for the list queries: slot 0 is the header view, slot 1 the item
        /// view when related data is requested.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;

        /// <summary>
        /// Tables filled by ReadDataFromDatabase for the list, index-aligned with
        /// MySaveDataToDatabaseForList.
        /// </summary>
        private DataTable[] WorkingDataTableForList;

        /// <summary>
        /// Adapters kept across list refreshes; ReadDataFromDatabase receives them by ref for the
        /// server and compact connections.
        /// </summary>
        private System.Data.SqlClient.SqlDataAdapter DBSqlDataAdapter;
        private System.Data.SqlServerCe.SqlCeDataAdapter DBCeSqlCeDataAdapter;

        /// <summary>
        /// Read and save specifications for one document; GetProperties and PrepareNewProperties
        /// fill five slots that match the WorkingDataTable entries.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;

        /// <summary>
        /// Slot 0 header row, 1 item view for editing, 2 OA_ManagerialEntries rows for saving, 3
        /// header view or parameters, 4 system options.
        /// </summary>
        private DataTable[] WorkingDataTable;

        /// <summary>
        /// Set by DB_BeginTransaction and handed back to the commit and rollback calls so that they
        /// act on the same transaction state.
        /// </summary>
        private Boolean IsExternalDBTransaction;

        /// <summary>
        /// Valid only after ListFillData has built the list specifications; before that the array
        /// is null and reading this property throws.
        /// </summary>
        public int PageCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0) return MySaveDataToDatabaseForList[0].PageCount;
                return 0;
            }
        }

        public int RowCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0) return MySaveDataToDatabaseForList[0].RowCount;
                return 0;
            }
        }

        /// <summary>
        /// Convenience wrapper that returns a fresh list table without related item data; the
        /// boolean result of ListFillData is discarded, so a failed read yields the empty table it
        /// leaves.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber);
            return ListDataTable;
        }

        public Boolean ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", Boolean GetRelatedTableInfo = false, int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;

            if (GetRelatedTableInfo)
            {
                // Two slots when item rows are wanted as well, one otherwise; ListRefresh and
                // fillAdditionalFields rely on this length.
                MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
                WorkingDataTableForList = new DataTable[2];
            }
            else
            {
                MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
                WorkingDataTableForList = new DataTable[1];
            }
            // WHERE_String is replaced in ListRefresh by the permission-filtered version of
            // Filter_String, so this first value is only a placeholder.
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            if (GetRelatedTableInfo)
            {
                // Item rows are read-only in the list and keyed by the managerial entry ID.
                MySaveDataToDatabaseForList[1].TableName = "ViewOA_TransferOperationItems";
                MySaveDataToDatabaseForList[1].ID_FieldName = "OA_ManagerialEntriesID";
                MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;
            }
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, GetRelatedTableInfo);
        }

        //-----------------------------------------------------------------------------
        // Get List
        public Boolean ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, Boolean GetRelatedTableInfo = false)
        {

            // Without read rights the filter "1=2" returns an empty table with the view's columns
            // instead of failing.
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);


            //-----------------------------------------------------
            //REL
            if (GetRelatedTableInfo)
            {
                if (ActiveDatabase.isDBCompactEdition)
                {
                    // On the compact edition the view is expanded from its declaration stored in
                    // OA_Views and used as a derived table; the item query keeps only rows whose
                    // document passes the same filter as the header list.
                    string ViewDeclaration = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM (" + ViewDeclaration + ") AS " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                else
                {
                    // Items are limited to documents returned by the header query through an IN
                    // subquery on the same permission filter.
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                MySaveDataToDatabaseForList[1].ORDERBY_String = MyDORVOTRO_Tools.GlueORDERBY(IDFieldName);
            }
            // On failure the error is logged and the read is repeated with "1=2" and no ordering,
            // so the caller still gets a table with the right columns and false.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    // The retry may also fail and leave no table; the try keeps that case from
                    // throwing.
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { };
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
        /// Gives the two list tables fixed names and adds copies to a new DataSet, so later
        /// refreshes of the working tables do not change ListDataSet.
        /// </summary>
        private void fillAdditionalFields(ref DataTable ListDataTable)
        {
            ListDataSet = new DataSet();
            WorkingDataTableForList[0].TableName = "TransferOperations"; 
            WorkingDataTableForList[1].TableName = "TransferOperationsItems"; 
            ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy());
        }

        /// <summary>
        /// Re-reads one row of the list from the view into ListDataTable after an edit elsewhere,
        /// matching on IDFieldName.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase pActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans, pActiveDatabase.CommandTimeout);
        }

        //---------------------------
        public Boolean Get(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            // Get and GetByID do the same: load document pID together with its accounting
            // transaction in update mode.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        public Boolean GetByID(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        /// <summary>
        /// Finds the transaction type row whose GUID column equals this class's GUID field and
        /// stores its ID; 0 logs an error and returns false, which blocks numbering and saving.
        /// </summary>
        private Boolean GetTransactionTypeForTransferOperation()
        {
            OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_TransactionTypesID", "OA_TransactionTypes", "[GUID]=N'" + GUID + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());

            if (OA_TransactionTypesID == 0)
            {
                ActiveDatabase.ErrorAdd(0, "Can not get data!", "Unable to define transaction type for Transfer operations ([GUID]='" + GUID + "') !", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Loading runs in this order: accounting transaction (when asked), mode, reset of fields,
        /// read check, query setup, read, handler hook-up, field copy. Returns false if the
        /// transaction, permission, read or system options step fails, or if no header row exists
        /// outside insert mode.
        /// </summary>
        private Boolean GetProperties(ActionTypeENUM pUpdateAction, Boolean GetBOTransaction = true, Boolean pIgnoreError = true)
        {
            if (GetBOTransaction)
                if (!BOTransaction.Get(_ID, ActiveDatabase, pIgnoreError)) return false;

            UpdateAction = pUpdateAction;

            // Fields are reset before reading so that values not overwritten below fall back to
            // defaults, such as the server date when DocumentDate is NULL.
            ClearPublicVariables();

            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }
            //------------------------------------------
            //reset variables
            //------------------------------------------
            if (MySaveDataToDatabase == null)
            {
                MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[5];
                WorkingDataTable = new DataTable[5];
            }

            // Slot 0 is the writable header row, read with the explicit column list in
            // SQLSelectForUpdate.
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            // Slot 1 is the display view of the items, ordered by SequenceNumber and never saved
            // directly; Fill_ItemsDataTable copies its changes into slot 2.
            MySaveDataToDatabase[1].TableName = "ViewOA_TransferOperationItems";
            MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[1].WHERE_String = "WHERE OA_TransactionsID = " + _ID;
            MySaveDataToDatabase[1].ORDERBY_String = "SequenceNumber";
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            // Slot 2 holds the stored OA_ManagerialEntries rows that are saved, permission-checked
            // against the items view.
            MySaveDataToDatabase[2].TableName = "OA_ManagerialEntries";
            MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[2].WHERE_String = "WHERE OA_TransactionsID = " + _ID;
            MySaveDataToDatabase[2].ViewForPermission = "ViewOA_TransferOperationItems";

            // Slot 3 is the header view, read only for display names such as cost centres and
            // status.
            MySaveDataToDatabase[3].TableName = ViewName;
            MySaveDataToDatabase[3].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;

            // RIGHT JOIN keeps the section row even when it has no child options, so zero rows
            // means the section itself is missing (checked in FillAccountsProps).
            MySaveDataToDatabase[4].SQL_SELECT_String = "SELECT [A].[KeyName],[A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Transfer operations'";
            MySaveDataToDatabase[4].TableIsNotForUpdate = true;

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            //------------------------------------------
            //------------------------------------------

            DataTable_ = WorkingDataTable[0];
            // Handlers are attached to the newly read item view; ItemsView and ItemsDataTable now
            // point at the working tables, so edits through GetDataTableItems reach the save
            // logic.
            ItemsView = WorkingDataTable[1];
            ItemsDataTable = WorkingDataTable[2];

            ItemsView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
            ItemsView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);
            ItemsView.RowDeleted += new DataRowChangeEventHandler(OnRowDelete);


            // Outside insert mode a missing header row means the ID is not readable or does not
            // exist; error 51051 is logged only when pIgnoreError is false.
            if ((UpdateAction != ActionTypeENUM.ActionType_Insert) && (DataTable_.Rows.Count == 0))
            {
                if (!pIgnoreError) ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            //------------------------------------------
            //------------Read from DataBase
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());

            // A NULL date keeps the server date set by ClearPublicVariables.
            if (!DBNull.Value.Equals(DataTable_.Rows[0]["DocumentDate"]))
            {
                _DocumentDate = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["DocumentDate"], true);
                InitDocumentDate = _DocumentDate;
            }

            _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CostCentreID"].ToString().Trim());
            _ToOA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ToOA_CostCentreID"].ToString().Trim());
            _OA_StatusID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_StatusID"].ToString());
            OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_TransactionTypesID"].ToString().Trim());
            _OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_SalePriceTypesID"].ToString());
            DocumentComment = DataTable_.Rows[0]["DocumentComment"].ToString().Trim();
            _DocumentNumber = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["NumericDocumentNumber"].ToString().Trim());
            _TransactionDocumentNumber = DataTable_.Rows[0]["DocumentNumber"].ToString().Trim();

            // Stored total, read with 8 decimals through GetDoubleValue; CalculateTotals
            // recalculates it from the items before saving.
            _Amount = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["Amount"].ToString(), 8);
            // Captured after _DocumentNumber is read so that the DocumentDate setter can restore
            // the original number.
            InitDocumentNumber = DocumentNumber;

            RS_Waybill_ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["RS_Waybill_ID"].ToString());
            RS_Waybill_Number = MyDORVOTRO_Tools.GetStringValue(DataTable_.Rows[0]["RS_Waybill_Number"].ToString());

            RS_TaxDocument_ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["RS_TaxDocument_ID"].ToString());
            RS_TaxDocument_Number = MyDORVOTRO_Tools.GetStringValue(DataTable_.Rows[0]["RS_TaxDocument_Number"].ToString());

            //------------------------------------------
            //------------------------------------------
            ForceGetProperties(GUID, OA_TransactionTypesID, WorkingDataTable[3], _ID);
            // Display names come from the header view; when it had no row even after
            // ForceGetProperties, the names stay empty.
            if (WorkingDataTable[3].Rows.Count > 0)
            {
                _DocumentalConfirm = MyDORVOTRO_Tools.GetBooleanValue(WorkingDataTable[3].Rows[0]["Documental confirm"].ToString().Trim());
                _CostCentreFrom = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Cost centre from"].ToString().Trim());
                _CostCentreTo = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Cost centre to"].ToString().Trim());
                _Status = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[3].Rows[0]["Status"].ToString());
            }

            // A missing "Transfer operations" options section makes loading fail.
            if (!FillAccountsProps(WorkingDataTable[4], true)) return false;
            //------------------------------------------
            return true;
        }
        /// <summary>
        /// When the header view returned nothing for an existing ID, the view's stored declaration
        /// is rewritten and queried directly: if the row's transaction type has no GUID, rows with
        /// a NULL type are admitted; otherwise the text of this class's GUID in the declaration is
        /// replaced by the row's type GUID, so a document of another type still yields its display
        /// row.
        /// </summary>
        private void ForceGetProperties(string OperationGUID, int OA_TransactionTypeID, DataTable ViewItemsDatatable, int TransactionsID)
        {
            if ((ViewItemsDatatable.Rows.Count == 0) && (TransactionsID != 0))
            {
                // Both lookups use the overload that takes only the compact connection and its
                // transaction.
                string ViewDeclaration = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                string OperationType = MyDORVOTRO_Tools.GetValue("[GUID]", "[OA_TransactionTypes]", " [OA_TransactionTypesID] =" + OA_TransactionTypeID, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                if (OperationType.Trim() == "")
                    ViewDeclaration = ViewDeclaration + " OR [OA_Transactions].[OA_TransactionTypesID] IS NULL";
                else ViewDeclaration = ViewDeclaration.Replace(OperationGUID, OperationType);

                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT * FROM (" + ViewDeclaration + ") AS " + ViewName + " WHERE " + ViewName + ".OA_TransactionsID=" + TransactionsID, ViewItemsDatatable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }
        /// <summary>
        /// Fails with error 51208 when the options query returned no rows; otherwise scans for the
        /// single key it uses and sets ReflectInformationInEntries. After the row check the result
        /// is always true, whatever OmmitAccount holds.
        /// </summary>
        private Boolean FillAccountsProps(DataTable ParDT, Boolean OmmitAccount = false)
        {
            if (ParDT.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51208, "", "", MySaveDataToDatabase[4].SQL_SELECT_String, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            //--------------------------
            foreach (DataRow MyRow in ParDT.Rows)
            {
                if (MyRow["KeyName"].ToString() == "Always reflect information in accounting entries after performing a managerial operation")
                    ReflectInformationInEntries = MyDORVOTRO_Tools.GetBooleanValue(MyRow["ValueString"].ToString()); 
            }
            return !OmmitAccount || true;
            //--------------------------
        }

        //------------
        public Boolean AddNew(DataBase pActiveDataBase)
        {
            // Prepares an empty document in insert mode with defaults from the parameters row.
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties(true);
        }

        /// <summary>
        /// Copies document pID as a new unsaved document: header and items are loaded without the
        /// accounting transaction, a new empty transaction is started, and ID, links, confirmation
        /// and row keys are cleared so that saving inserts new rows.
        /// </summary>
        public Boolean Duplicate(DataBase pActiveDataBase, int pID,  Boolean SetCurrentDate = true)
        {
            ActiveDatabase = pActiveDataBase;
            _ID = pID;
            if (!GetProperties(ActionTypeENUM.ActionType_Update, false)) return false;

            BOTransaction.AddNew(ActiveDatabase, false);
            // The number is recalculated for the date that ends up in use, so the copy never takes
            // the original's number.
            if (SetCurrentDate)_DocumentDate = MyTools.GetServerDateTime(ActiveDatabase);
            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);
           
            RS_Waybill_ID = 0;
            RS_Waybill_Number = "";

            RS_TaxDocument_ID = 0;
            RS_TaxDocument_Number = "";

            _ID = 0;
            _DocumentalConfirm = false;
            UpdateAction = ActionTypeENUM.ActionType_Insert;

            // Clearing the entry keys makes Fill_ItemsDataTable treat every item as new when the
            // copy is saved.
            ClearIDs(ItemsView, "OA_ManagerialEntriesID");
            ClearIDs(ItemsDataTable, "OA_ManagerialEntriesID");

            return true;
        }

        private void ClearIDs(DataTable RelatedDT, string IDFieldNameInRelatedDT)
        {
            // AcceptChanges leaves the rows unchanged after the key reset, so the reset itself is
            // not recorded as an edit.
            foreach (DataRow MyDataRow in RelatedDT.Rows) MyDataRow[IDFieldNameInRelatedDT] = DBNull.Value;
            RelatedDT.AcceptChanges();
        }

        /// <summary>
        /// Resets header state before a load or a new document; the ID is kept in update and delete
        /// modes because GetProperties still needs it to build its WHERE clauses.
        /// _OA_SalePriceTypesID is not reset here.
        /// </summary>
        private void ClearPublicVariables()
        {
            // Loads owner data first; its result is not checked.
            MyOwner.Get(ActiveDatabase, true);

            if (UpdateAction == ActionTypeENUM.ActionType_Insert) _ID = 0;
            // The server clock, not the client clock, sets the default date, so numbering by year
            // follows the server.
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
            _DocumentNumber = 0;
            _TransactionDocumentNumber = "";
            RS_Waybill_ID = 0;
            RS_Waybill_Number = "";
            RS_TaxDocument_ID = 0;
            RS_TaxDocument_Number = "";
            _DocumentalConfirm = false;
            _Amount = 0;
        }

        /// <summary>
        /// Builds an empty document: new accounting transaction, insert mode, reset fields, next
        /// number for the current year, then reads empty tables to get their columns. The parameter
        /// is not read.
        /// </summary>
        private Boolean PrepareNewProperties(Boolean GetByID)
        {
            BOTransaction.AddNew(ActiveDatabase, false);

            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables();

            DocumentNumber = GetNewNumericDocumentNumber(_DocumentDate);

            //------------------------------------------
            //reset variables
            //------------------------------------------
            MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[5];
            WorkingDataTable = new DataTable[5];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].SQL_SELECT_String = SQLSelectForUpdate;
            // ID 0 matches no rows, so each table comes back empty but with its full set of
            // columns, ready for new rows.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableName = "ViewOA_TransferOperationItems";
            MySaveDataToDatabase[1].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[1].WHERE_String = "WHERE OA_ManagerialEntriesID = 0";
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            MySaveDataToDatabase[2].TableName = "OA_ManagerialEntries";
            MySaveDataToDatabase[2].ID_FieldName = "OA_ManagerialEntriesID";
            MySaveDataToDatabase[2].WHERE_String = "WHERE OA_ManagerialEntriesID = 0";
            MySaveDataToDatabase[2].ViewForPermission = "ViewOA_TransferOperationItems";

            // For new documents slot 3 holds the parameters row with ID 1, which supplies the
            // default source cost centre instead of header display names.
            MySaveDataToDatabase[3].TableName = "ViewOA_ParametersBrief";
            MySaveDataToDatabase[3].ID_FieldName = "OA_ParametersID";
            MySaveDataToDatabase[3].WHERE_String = "WHERE OA_ParametersID = 1";
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;

            MySaveDataToDatabase[4].SQL_SELECT_String = "SELECT [A].[KeyName],[A].[ValueString] FROM [OA_SystemOptions] AS [A] RIGHT JOIN [OA_SystemOptions] AS [B] ON [A].[ParentID] = [B].[OA_SystemOptionsID] WHERE [B].[SectionName]='Transfer operations'";
            MySaveDataToDatabase[4].TableIsNotForUpdate = true;

            // The first argument is 0 here and 1 in GetProperties; ReadDataFromDatabase receives
            // it as its first parameter.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            //------------------------------------------
            //------------------------------------------

            DataTable_ = WorkingDataTable[0];
            // Handlers are hooked the same way as after a load, so numbering, pricing and totals
            // work for new rows too.
            ItemsView = WorkingDataTable[1];
            ItemsDataTable = WorkingDataTable[2];

            ItemsView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
            ItemsView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);
            ItemsView.RowDeleted += new DataRowChangeEventHandler(OnRowDelete);
            //------------------------------------------
            //prepare default cost centre
            if (WorkingDataTable[3].Rows.Count > 0)
            {
                _OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[3].Rows[0]["OA_CostCentreID"].ToString());
                _CostCentreFrom = WorkingDataTable[3].Rows[0]["Cost centre name"].ToString();
            }

            if (!FillAccountsProps(WorkingDataTable[4], true)) return false;
            //------------------------------------------
            return true;
        }

        /// <summary>
        /// Next free numeric number for transfer operations in the year of DocumentDate: the
        /// highest NumericDocumentNumber dated inside that calendar year plus one, so a maximum of
        /// 41 gives 42. Returns 0 when the transaction type cannot be found.
        /// </summary>
        public int GetNewNumericDocumentNumber(DateTime DocumentDate)
        {
            int Year = DocumentDate.Year;

            if (!GetTransactionTypeForTransferOperation()) return 0;

            // The year range is half-open, from the first of January of the year up to but
            // excluding the first of January of the next year, so times on the last day of the
            // year are included.
            string SQLCommand = "SELECT MAX(NumericDocumentNumber) FROM [OA_Transactions] WHERE [OA_TransactionTypesID]=" + OA_TransactionTypesID + " AND [DocumentDate]>='" + Year + "-1-1' AND [DocumentDate]<'" + (Year + 1) + "-1-1'";
            return MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(SQLCommand, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString()) + 1;
        }

        /// <summary>
        /// Reports whether another document of this type in the same year already has the current
        /// TransactionDocumentNumber text; ExcludeOA_TransactionsID leaves the document being
        /// edited out of the count, and 0 excludes nothing. Returns false when the transaction type
        /// is unknown.
        /// </summary>
        public Boolean AlreadyExistsNumericDocumentNumber(int ExcludeOA_TransactionsID, DateTime DocumentDate, int NumericDocumentNumber)
        {
            int Year = DocumentDate.Year;

            if (!GetTransactionTypeForTransferOperation()) return false;

            string SQLCommand = "SELECT COUNT(*) AS CNT FROM [OA_Transactions] WHERE [DocumentNumber]='" + (TransactionDocumentNumber ?? "").Replace("'", "''") + "' AND [OA_TransactionTypesID]=" + OA_TransactionTypesID + " AND [DocumentDate]>='" + Year + "-1-1' AND [DocumentDate]<'" + (Year + 1) + "-1-1'" + (ExcludeOA_TransactionsID == 0 ? "" : "  AND [OA_TransactionsID]<>" + ExcludeOA_TransactionsID);
            int CountRecords = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(SQLCommand, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
            if (CountRecords > 0) return true;
            return false;
        }

        //------------
        private Boolean SetProperties()
        {
            // Copies the header fields into row 0 of the header table; without that row there is
            // nothing to write, so error 51146 is logged and saving stops.
            if (DataTable_.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51146, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            // Looked up again so that the type written below comes from the GUID and not from the
            // loaded row.
            if (!GetTransactionTypeForTransferOperation()) return false;

            DataTable_.Rows[0]["IsStartBalance"] = 0;
            DataTable_.Rows[0]["DocumentDate"] = _DocumentDate;
            // An accounting transaction without entries takes the document date; once entries
            // exist, its own date is kept.
            if (BOTransaction.EntriesListView.Rows.Count == 0) BOTransaction.TransactionDate=_DocumentDate;
            DataTable_.Rows[0]["DocumentComment"] = DocumentComment;
            DataTable_.Rows[0]["NumericDocumentNumber"] = _DocumentNumber;
            DataTable_.Rows[0]["DocumentNumber"] = _TransactionDocumentNumber;
            // Zero IDs and empty strings are written as NULL, presumably for foreign key columns;
            // the same rule applies to the RS fields, sale price type and status below.
            if (OA_CostCentreID == 0) DataTable_.Rows[0]["OA_CostCentreID"] = DBNull.Value; else DataTable_.Rows[0]["OA_CostCentreID"] = OA_CostCentreID;
            if (ToOA_CostCentreID == 0) DataTable_.Rows[0]["ToOA_CostCentreID"] = DBNull.Value; else DataTable_.Rows[0]["ToOA_CostCentreID"] = ToOA_CostCentreID;
            DataTable_.Rows[0]["OA_TransactionTypesID"] = OA_TransactionTypesID;

            if (RS_Waybill_ID == 0) DataTable_.Rows[0]["RS_Waybill_ID"] = DBNull.Value; else DataTable_.Rows[0]["RS_Waybill_ID"] = RS_Waybill_ID;
            if (RS_Waybill_Number == "") DataTable_.Rows[0]["RS_Waybill_Number"] = DBNull.Value; else DataTable_.Rows[0]["RS_Waybill_Number"] = RS_Waybill_Number;
            if (RS_TaxDocument_ID == 0) DataTable_.Rows[0]["RS_TaxDocument_ID"] = DBNull.Value; else DataTable_.Rows[0]["RS_TaxDocument_ID"] = RS_TaxDocument_ID;
            if (RS_TaxDocument_Number == "") DataTable_.Rows[0]["RS_TaxDocument_Number"] = DBNull.Value; else DataTable_.Rows[0]["RS_TaxDocument_Number"] = RS_TaxDocument_Number;
            DataTable_.Rows[0]["Amount"] = _Amount;

            if (_OA_SalePriceTypesID == 0) DataTable_.Rows[0]["OA_SalePriceTypesID"] = DBNull.Value; else DataTable_.Rows[0]["OA_SalePriceTypesID"] = _OA_SalePriceTypesID;

            if (OA_StatusID == 0) DataTable_.Rows[0]["OA_StatusID"] = DBNull.Value; else DataTable_.Rows[0]["OA_StatusID"] = OA_StatusID;

            return true;
        }

        /// <summary>
        /// Saves in this order: totals, header copy, header permission, validation, item copy, item
        /// permission, begin transaction, accounting transaction, link of item rows to entries,
        /// one-to-many save, commit. Any failure after the transaction starts rolls back and
        /// returns false; failures before it return false with nothing to undo.
        /// </summary>
        public Boolean Update()
        {
            // Totals are computed first so the header row gets the current sum.
            CalculateTotals();

            if (!SetProperties()) return false;

            //Perform Action
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)) return false;

            // Validation runs after the permission check and before any write; an error already
            // pending on ActiveDatabase also stops the save here.
            if (!CheckProperties(UpdateAction)) return false;

            // Copies the edited item view into the stored rows before their permission check, so
            // the check sees what will be saved.
            Fill_ItemsDataTable("OA_ManagerialEntriesID");
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_TransferOperationItems", "OA_ManagerialEntries", ref MySaveDataToDatabase[0].PermissionWHERE_String, ItemsDataTable)) return false;

            // Everything from here to the commit runs inside one database transaction, so the
            // accounting transaction and the managerial rows are saved together or not at all.
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            BOTransaction.ActionSource = GetType().Name;
            // The accounting transaction is saved first because its ID becomes the key of this
            // document; both live in the same OA_Transactions row.
            if (!BOTransaction.Update(true,false))
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }
            // The ID is written into the header row so that the following save updates that row
            // instead of inserting another.
            _ID = BOTransaction.ID;
            WorkingDataTable[0].Rows[0][IDFieldName] = _ID;

            // Done after BOTransaction.Update so that the entries already have their database IDs.
            SetOA_EntriesIDToItemsDataTable();

            // The first argument is 1 here and 2 in RealDelete; the same
            // SaveOneToManyDataToDatabase call with the five specification slots serves both.
            Boolean PerformResult = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(1, ref _ID, -1, "", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            if (!PerformResult)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "JaldaDor", 0);
                return false;
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;

        }
        /// <summary>
        /// Links each stored item row to the accounting entry generated from it, using the
        /// ManagerialSequenceNumber tag that CreateTransactionEntries writes; entries tagged -1 are
        /// counterpart entries and link nothing. Example: item row 3 gives a main entry tagged 3,
        /// whose OA_EntriesID is copied into the row whose SequenceNumber is 3.
        /// </summary>
        private void SetOA_EntriesIDToItemsDataTable()
        {
            // The tag column exists only after CreateTransactionEntries; without it the links are
            // left as they are.
            if (BOTransaction.EntriesListView.Columns.Contains("ManagerialSequenceNumber"))
            {
                // Every link is cleared first, so rows whose entries have gone end with NULL.
                for (int i = 0; i < ItemsDataTable.Rows.Count; i++)
                    ItemsDataTable.Rows[i]["OA_EntriesID"] = DBNull.Value;

                for (int j = 0; j < BOTransaction.EntriesListView.Rows.Count; j++)
                {
                    int MSN = MyDORVOTRO_Tools.GetIntValue(BOTransaction.EntriesListView.Rows[j]["ManagerialSequenceNumber"].ToString());
                    if (MSN >= 0)
                    {
                        DataRow[] ManagerialEntriesRows = ItemsDataTable.Select("[SequenceNumber]=" + MSN);
                        if (ManagerialEntriesRows.Length > 0)
                            ManagerialEntriesRows[0]["OA_EntriesID"] = BOTransaction.EntriesListView.Rows[j]["OA_EntriesID"];
                    }
                }
                ItemsDataTable.AcceptChanges();
            }
        }

        /// <summary>
        /// Loads the document in delete mode (which also loads its accounting transaction) and
        /// removes it; a failed load returns false without deleting.
        /// </summary>
        public Boolean Delete(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError)) return false;
            return RealDelete();
        }

        /// <summary>
        /// Deletes in this order: permission checks, begin transaction, return of moved items to
        /// the source cost centre, delete of the managerial rows, delete of the accounting
        /// transaction, commit. Any failure after the transaction starts rolls back.
        /// </summary>
        private Boolean RealDelete()
        {
            string OA_ItemsIDs="";

            UpdateAction = ActionTypeENUM.ActionType_Delete;

            //Perform Action
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
                return false;
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_TransferOperationItems", "OA_ManagerialEntries", ref MySaveDataToDatabase[0].PermissionWHERE_String, ItemsDataTable))
                return false;

            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);


            // Items in rows of Item type 1 are moved back to the source cost centre, reversing the
            // move that CreateTransactionEntries makes to the destination.
            DataRow[] RSItemRows = ItemsView.Select("[Item type]=1");
            if (RSItemRows.Length > 0)
            {
                for (int i = 0; i < RSItemRows.Length; i++)
                    if (i == 0) OA_ItemsIDs = RSItemRows[i]["OA_ItemsID"].ToString(); else OA_ItemsIDs = OA_ItemsIDs + "," + RSItemRows[i]["OA_ItemsID"];
            }

            if (OA_ItemsIDs != "")
                if (!MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Items] SET [OA_CostCentreID]=" + _OA_CostCentreID + " WHERE [OA_ItemsID] IN(" + OA_ItemsIDs + ")", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, true, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans))
                {
                    MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                    return false;
                }

            // The header row is only permission-checked during this save; the shared
            // OA_Transactions row is removed afterwards by BOTransaction.Delete.
            MySaveDataToDatabase[0].OnlyCheckPermissions = true;
            Boolean PerformResult = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(2, ref _ID, -1, "Code", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            if (!PerformResult)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }

            // The accounting transaction is deleted last, after the rows that depend on it.
            BOTransaction.ActionSource = GetType().Name;
            if (!BOTransaction.Delete(_ID, ActiveDatabase, true))
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }

            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

        /// <summary>
        /// Returns the live item grid; edits made on it pass through this object's column handlers.
        /// </summary>
        public DataTable GetDataTableItems()
        {
            return ItemsView;
        }

        public DataTable GetDataTableTransactionEntries()
        {
            return BOTransaction.EntriesListView;
        }

        /// <summary>
        /// Short identifier of the current document used as a prefix in error messages.
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID + " [" + TransactionDocumentNumber + "]" + "\n";
        }

        /// <summary>
        /// Rules checked before saving; returns false after logging the first failure found. An
        /// error already pending on ActiveDatabase fails at once.
        /// </summary>
        private Boolean CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError()) return false;

            if (ActiveDatabase.EvaluationCopy && UpdateAction != ActionTypeENUM.ActionType_Delete)
            {

                string TransactionsCount = MyDORVOTRO_Tools.GetValue("SELECT COUNT(*) FROM OA_Transactions WHERE IsStartBalance=0", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // The limit applies only to evaluation copies and counts non-start-balance
                // transactions; inserting is refused from 200, updating only above 200, because
                // the edited document is already part of the count.
                if ((UpdateAction == ActionTypeENUM.ActionType_Insert && MyDORVOTRO_Tools.GetIntValue(TransactionsCount) >= 200) || (UpdateAction == ActionTypeENUM.ActionType_Update && MyDORVOTRO_Tools.GetIntValue(TransactionsCount) > 200))
                {
                    ActiveDatabase.ErrorAdd(51205, "", "<T>You have reached the maximum number of transactions allowed.</T> (200)", "", ErrorTypeENUM.ErrorType_Permission, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }
            }

            if (UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                // A source cost centre is required for insert and update.
                if (_OA_CostCentreID < 1)
                {
                    ActiveDatabase.ErrorAdd(51174, "", "[" + _OA_CostCentreID + "] " + TransactionsID_AndMessage(), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }
                // Source and destination may be equal only if the items also move between
                // accounts. The error is raised when every row has no destination account or every
                // row has equal source and destination accounts; an empty grid meets the first
                // condition (0 of 0 rows) and is refused.
                if (_OA_CostCentreID == _ToOA_CostCentreID)
                {
                    Boolean ToSameCostCentreSamePerZero = true;

                    // Example: two rows, one with no destination account and one moving account 10
                    // to 12. The first select finds 1 of 2 rows, the second finds 0 of 2, so the
                    // flag turns false and the transfer is accepted.
                    DataRow[] TransferRows0 = ItemsView.Select("[OA_AccountsIDTo] IS NULL OR [OA_AccountsIDTo]=0");
                    if (TransferRows0.Length != ItemsView.Rows.Count)
                    {
                        TransferRows0 = ItemsView.Select("[OA_AccountsID] = [OA_AccountsIDTo]");
                        if (TransferRows0.Length != ItemsView.Rows.Count) ToSameCostCentreSamePerZero = false;
                    }
                    if (ToSameCostCentreSamePerZero)
                    {
                        ActiveDatabase.ErrorAdd(51176, "", "[" + _OA_CostCentreID + "] = [" + _ToOA_CostCentreID + "] " + TransactionsID_AndMessage(), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                        return false;
                    }
                }
            }
            return true;
        }

        //--------------------------------------
        private void OnRowDelete(object sender, DataRowChangeEventArgs args)
        {
            // Totals are raised before renumbering; renumbering then commits the deletion and
            // closes the gap in SequenceNumber.
            RiseTotalsEvent();
            ReasignSequenceNumberSequenceNumber();
        }

        /// <summary>
        /// Renumbers item rows 1..n in grid order. The first AcceptChanges removes deleted rows
        /// from the collection, so they get no number; the second commits the new numbers as
        /// unchanged values.
        /// </summary>
        private void ReasignSequenceNumberSequenceNumber()
        {
            ItemsView.AcceptChanges();
            for (int i = 0; i < ItemsView.Rows.Count; i++)
            {
                int Counter = i + 1;
                ItemsView.Rows[i]["SequenceNumber"] = Counter;
            }
            ItemsView.AcceptChanges();
        }

        /// <summary>
        /// Re-entrancy guard for the grid handlers: handlers write to other columns of the same
        /// row, which raises ColumnChanging again, and while this flag is true the nested calls
        /// return at once. OnColumnChanging clears it at the end.
        /// </summary>
        private Boolean ResetingFlag;

        /// <summary>
        /// A new row gets the next sequence number: with 3 rows in the grid the new row gets 4. The
        /// flag keeps that assignment from running the column logic.
        /// </summary>
        private void OnTableNewRow(object sender, DataTableNewRowEventArgs args)
        {
            ResetingFlag = true;
            int Counter = ItemsView.Rows.Count + 1;
            args.Row["SequenceNumber"] = Counter;
            ResetingFlag = false;
        }

        //----------------------------------------
        private void OnColumnChanging(object sender, DataColumnChangeEventArgs args)
        {
            // The rates are filled by the unit handlers and not used afterwards in this method.
            double PrevRate = 1;
            double NewRate = 1;

            // Nested change raised by a write made inside a handler; it is stored as is.
            if (ResetingFlag) return;
            try
            {
                // Each case resolves the edited column and updates the columns that depend on it.
                // When a Set method fails, ProposedValue is replaced by the current cell value, so
                // the edit is rejected and the cell keeps its value.
                switch (args.Column.ColumnName)
                {
                    case "OA_ItemsID": //Item ID
                        if (!SetOA_ItemsID(args.ProposedValue.ToString(), args.Row))
                        {

                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        // Amount is recomputed only for a non-zero quantity and rounded to 2
                        // decimals: quantity 3 at price 1.333 gives 3.999, stored as 4.00.
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0) args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8), 2);
                        RiseTotalsEvent();
                        break;

                    case "Code": // Item Code
                        if (!SetItem(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0) args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8), 2);
                        RiseTotalsEvent();
                        break;

                    case "Unit": //Item Unit Name
                        if (!SetUnit(args.ProposedValue.ToString(), args.Row, ref PrevRate, ref NewRate))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0) args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8), 2);
                        RiseTotalsEvent();
                        break;

                    case "OA_StockUnitsID":
                        if (!SetOA_StockUnitsID(args.ProposedValue.ToString(), args.Row, ref PrevRate, ref NewRate))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        ResetingFlag = true;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0) args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8), 2);
                        RiseTotalsEvent();
                        break;

                    case "Quantity":
                        ResetingFlag = true;
                        // The parsed quantity is written before ProposedValue is stored, so the
                        // register quantity and Amount below are computed from the new quantity.
                        args.Row["Quantity"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);

                        CalculateStock(args.ProposedValue.ToString(), args.Row);

                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0) args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8), 2);
                        RiseTotalsEvent();
                        break;

                    // Resolves the account by its name; an unknown name gives ID 0 and an empty
                    // stored name. The stock shown for the row is then read again for the new
                    // account.
                    case "Register parent account": //Item Register Parent Account
                        ResetingFlag = true;
                        args.Row["OA_AccountsID"] = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [Account] = N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(args.ProposedValue.ToString()) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                        if (MyDORVOTRO_Tools.GetIntValue(args.Row["OA_AccountsID"].ToString()) == 0) args.ProposedValue = "";
                        ChangeFixedAssetQuantityAndCommodityStock(args.Row, MyDORVOTRO_Tools.GetStringValue(args.Row["Unit"].ToString()));
                        break;


                    case "OA_AccountsID": //Item Register Parent Account
                        ResetingFlag = true;
                        // Reverse of the case above: the name is looked up from the ID, and the ID
                        // is written as an integer.
                        args.Row["Register parent account"] = MyDORVOTRO_Tools.GetValue("SELECT [Account] FROM [OA_Accounts] WHERE [OA_AccountsID] = " + MyDORVOTRO_Tools.GetIntValue(args.ProposedValue.ToString()), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                        args.Row["OA_AccountsID"] = MyDORVOTRO_Tools.GetIntValue(args.ProposedValue.ToString());

                        ChangeFixedAssetQuantityAndCommodityStock(args.Row, MyDORVOTRO_Tools.GetStringValue(args.Row["Unit"].ToString()));
                        break;


                    case "Parent account for destination item": //ToAccount Register Parent Account
                        ResetingFlag = true;
                        // Destination account chosen by name; the destination does not affect the
                        // shown stock, so no stock refresh follows.
                        args.Row["OA_AccountsIDTo"] = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [Account] = N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(args.ProposedValue.ToString()) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                        if (MyDORVOTRO_Tools.GetIntValue(args.Row["OA_AccountsIDTo"].ToString()) == 0) args.Row["Parent account for destination item"] = "";
                        break;
                    case "OA_AccountsIDTo":
                        ResetingFlag = true;
                        args.Row["Parent account for destination item"] = MyDORVOTRO_Tools.GetValue("SELECT [Account] FROM [OA_Accounts] WHERE [OA_AccountsID] = " + MyDORVOTRO_Tools.GetIntValue(args.ProposedValue.ToString()), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                        break;

                    case "RS item VAT type": //VAT Rate for RS
                        ResetingFlag = true;
                        args.Row["RS item VAT type"] = args.ProposedValue;
                        break;

                    case "Price": //Sale Item Price
                        ResetingFlag = true;
                        // Like quantity, the new price is written first so that Amount is computed
                        // from it.
                        args.Row["Price"] = MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8);
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0) args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) * MyDORVOTRO_Tools.GetDoubleValue(args.Row["Price"].ToString(), 8), 2);
                        RiseTotalsEvent();
                        break;


                    case "Amount": //Amount
                        ResetingFlag = true;
                        // Entering an amount derives the price from it: amount 10 for quantity 4
                        // gives price 2.5; with quantity 0 the price becomes 0. The amount is
                        // rounded before the division.
                        args.Row["Amount"] = Math.Round(MyDORVOTRO_Tools.GetDoubleValue(args.ProposedValue.ToString(), 8), 2);
                        args.Row["Price"] = 0;
                        if (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8) != 0) args.Row["Price"] = (MyDORVOTRO_Tools.GetDoubleValue(args.Row["Amount"].ToString(), 8) / MyDORVOTRO_Tools.GetDoubleValue(args.Row["Quantity"].ToString(), 8));
                        RiseTotalsEvent();
                        break;

                    // Row-level cost centres override the header ones for that row when entries
                    // are generated.
                    case "Cost centre from": //Cost Centre ID
                        if (!SetCostCentre(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;

                    case "OA_CostCentreID": //Cost Centre ID
                        if (!SetOA_CostCentreID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;

                    case "Cost centre to": //Cost Centre ID
                        if (!SetCostCentreTo(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;

                    case "ToOA_CostCentreID": //Cost Centre ID
                        if (!SetToOA_CostCentreID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            ResetingFlag = true;
                        }
                        break;
                }
            }
            catch { }
            // An exception in any case is swallowed by the catch above, and the guard is always
            // cleared here so the next user edit is handled.
            ResetingFlag = false;
        }

        //--------------
        private Boolean SetCostCentre(string NewValue, DataRow CurrentRow)
        {
            // An empty name clears the row's source cost centre, so the row falls back to the
            // header cost centre; the stock is reread in both outcomes.
            ResetingFlag = true;
            if (NewValue.Trim() == "")
            {
                CurrentRow["OA_CostCentreID"] = DBNull.Value;
                ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, MyDORVOTRO_Tools.GetStringValue(CurrentRow["Unit"].ToString()));
                return true;
            }

            string NewID = "";
            NewID = MyDORVOTRO_Tools.GetValue("OA_CostCentreID", "OA_CostCentre", "Name =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (NewID == "")
            {
                ActiveDatabase.ErrorAdd(51052, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetCostCentre", "JaldaDor", 0);
                return false;
            }

            // GetValue returns the ID as text; it is parsed back to an int for the row.
            CurrentRow["OA_CostCentreID"] = int.Parse(NewID);
            ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, MyDORVOTRO_Tools.GetStringValue(CurrentRow["Unit"].ToString()));
            return true;
        }
        private Boolean SetOA_CostCentreID(string NewValue, DataRow CurrentRow)
        {
            // "0" or blank clears the name; otherwise the ID must exist, and error 51053 is logged
            // if it does not.
            ResetingFlag = true;
            if (NewValue == "0" || NewValue.Trim() == "")
            {
                CurrentRow["Cost centre from"] = "";
                ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, MyDORVOTRO_Tools.GetStringValue(CurrentRow["Unit"].ToString()));
                return true;
            }

            string NewCCName = "";
            NewCCName = MyDORVOTRO_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID = " + MyDORVOTRO_Tools.GetIntValue(NewValue), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (NewCCName == "")
            {
                ActiveDatabase.ErrorAdd(51053, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetOA_CostCentreID", "JaldaDor", 0);
                return false;
            }

            CurrentRow["Cost centre from"] = NewCCName;
            CurrentRow["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(NewValue);
            ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, MyDORVOTRO_Tools.GetStringValue(CurrentRow["Unit"].ToString()));
            return true;
        }


        /// <summary>
        /// Destination twin of SetCostCentre; no stock refresh, because stock is always read from
        /// the source side.
        /// </summary>
        private Boolean SetCostCentreTo(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue.Trim() == "")
            {
                CurrentRow["ToOA_CostCentreID"] = DBNull.Value;
                return true;
            }

            string NewID = "";
            NewID = MyDORVOTRO_Tools.GetValue("OA_CostCentreID", "OA_CostCentre", "Name =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (NewID == "")
            {
                ActiveDatabase.ErrorAdd(51052, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetCostCentreTo", "JaldaDor", 0);
                return false;
            }

            CurrentRow["ToOA_CostCentreID"] = int.Parse(NewID);
            return true;
        }

        /// <summary>
        /// Destination twin of SetOA_CostCentreID; only the name is written, and the ID is stored
        /// from ProposedValue after the event.
        /// </summary>
        private Boolean SetToOA_CostCentreID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue == "0" || NewValue.Trim() == "")
            {
                CurrentRow["Cost centre to"] = "";
                return true;
            }

            string NewCCName = "";
            NewCCName = MyDORVOTRO_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID = " + MyDORVOTRO_Tools.GetIntValue(NewValue), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (NewCCName == "")
            {
                ActiveDatabase.ErrorAdd(51053, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetToOA_CostCentreID", "JaldaDor", 0);
                return false;
            }

            CurrentRow["Cost centre to"] = NewCCName;
            return true;
        }

        /// <summary>
        /// With a listener attached, pending row changes are committed before the total is
        /// computed, so every priced edit leaves the item rows in the unchanged state.
        /// </summary>
        private void RiseTotalsEvent()
        {
                if (TotalsChangedEvent != null)
                {
                    ItemsView.AcceptChanges();
                    CalculateTotals();
                    TotalsChangedEvent(_Amount);
                }
        }

        /// <summary>
        /// Fills "Quantity in register unit" for items with two units by scaling the entered
        /// quantity with the ratio seen in earlier entries; items with one unit get 0.
        /// </summary>
        private void CalculateStock(string NewValue, DataRow CurrentRow)
        {
            if (!MyDORVOTRO_Tools.GetBooleanValue(CurrentRow["Has a double registration unit"].ToString()))
            {
                CurrentRow["Quantity in register unit"] = 0;
                return;
            }

            double Stock = 0;
            // The item's own account under the row's parent account, the header source cost centre
            // and that cost centre's group define which earlier entries are summed.
            CalculateAvarageStockByQuantity(MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_AccountsID"].ToString()), AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()), ActiveDatabase, true, false), _OA_CostCentreID, MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_CostCentreGroupID", "OA_CostCentre", "WHERE OA_CostCentreID=" + _OA_CostCentreID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans)), MyDORVOTRO_Tools.GetDoubleValue(NewValue, 8), ref Stock);
            CurrentRow["Quantity in register unit"] = Stock;                                    
        }

        private Boolean CalculateAvarageStockByQuantity(int OA_AccountsID, int OA_CostCentreID, int OA_CostCentreGroupID, double Quantity, ref double Stock)
        {
            // Stock is Quantity multiplied by the summed stock divided by the summed quantity,
            // rounded to 8 decimals. Example: earlier entries total stock 50 and quantity 20, so
            // entering 4 gives 10. With no rows, or a zero sum on either side, Stock stays 0. The
            // result is always true.
            Stock = 0;

            DataTable LastTransactionEntries = new DataTable();
            MyDORVOTRO_Tools.FillDataTableFromDatabase(AvarageStockSQL_Command_FromPrevTrnsaction(OA_AccountsID, OA_CostCentreID, OA_CostCentreGroupID), LastTransactionEntries, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (LastTransactionEntries.Rows.Count != 0)
                if (MyDORVOTRO_Tools.GetDoubleValue(LastTransactionEntries.Rows[0]["Stock"].ToString(), 8) != 0)
                    if (MyDORVOTRO_Tools.GetDoubleValue(LastTransactionEntries.Rows[0]["Quantity"].ToString(), 8) != 0)
                        Stock = Math.Round(Quantity * MyDORVOTRO_Tools.GetDoubleValue(LastTransactionEntries.Rows[0]["Stock"].ToString(), 8) / MyDORVOTRO_Tools.GetDoubleValue(LastTransactionEntries.Rows[0]["Quantity"].ToString(), 8), 8);

            Stock = Math.Round(Stock, 8);

            LastTransactionEntries = null;
            return true;
        }

        private string AvarageStockSQL_Command_FromPrevTrnsaction(int OA_AccountsID, int OA_CostCentreID, int OA_CostCentreGroupID)
        {
            // With a cost centre group every cost centre of the group is summed, leaving out
            // entries flagged as transfers within the group; without a group only the given cost
            // centre counts.
            if (OA_CostCentreGroupID > 0){
                return "SELECT SUM([E].[Stock]) as [Stock],SUM([E].[Quantity]) as [Quantity] FROM [OA_CostCentre] AS [W] INNER JOIN ([OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] " + GetTransactionJoin() + ")ON [W].[OA_CostCentreID]=[E].[OA_CostCentreID] AND [W].[OA_CostCentreGroupID]=" + OA_CostCentreGroupID + " WHERE ([E].[TransferWithinCostCentreGroup]=0 OR [E].[TransferWithinCostCentreGroup] IS NULL) AND [E].[OA_AccountsID]=" + OA_AccountsID.ToString();                
            }
            return "SELECT SUM([E].[Stock]) as [Stock],SUM([E].[Quantity]) as [Quantity] FROM [OA_Transactions] AS [T] INNER JOIN [OA_Entries] AS [E] " + GetTransactionJoin() + "WHERE [E].[OA_AccountsID]=" + OA_AccountsID.ToString() + " AND [E].[OA_CostCentreID]=" + OA_CostCentreID;
        }

        /// <summary>
        /// Join condition that keeps only non-delayed transactions before this document. A saved
        /// document counts earlier dates (excluding itself) plus same-date transactions with a
        /// smaller ID; a new document counts everything up to and including its date. Example:
        /// editing ID 120 counts same-day transaction 119 but not 121.
        /// </summary>
        private string GetTransactionJoin()
        {
            return " ON [T].[OA_TransactionsID]=[E].[OA_TransactionsID] AND [T].[Delay]=0 " + (ID > 0 ? " AND (([T].[TransactionDate]<" + MyDORVOTRO_Tools.SQLDateTime(DocumentDate, ActiveDatabase.isDBCompactEdition) + " AND [T].[OA_TransactionsID]<>" + _ID + ") OR ([T].[TransactionDate]=" + MyDORVOTRO_Tools.SQLDateTime(DocumentDate, ActiveDatabase.isDBCompactEdition) + " AND [T].[OA_TransactionsID]<" + _ID + " )) " : " AND [T].[TransactionDate]<=" + MyDORVOTRO_Tools.SQLDateTime(DocumentDate, ActiveDatabase.isDBCompactEdition));
        }

        /// <summary>
        /// Sums Amount over the grid rows; deleted rows are skipped because their current values
        /// cannot be read.
        /// </summary>
        public void CalculateTotals()
        {
            _Amount = 0;

            foreach (DataRow MyRow in ItemsView.Rows)
                if (MyRow.RowState != DataRowState.Deleted)
                {
                    _Amount = _Amount + MyDORVOTRO_Tools.GetDoubleValue(MyRow["Amount"].ToString().Trim(), 8);
                }
        }

        //---------------------------------
        //--------------
        public DataTable GetDataTableByRSItemCode(string RSItemCode, DataBase pActiveDataBase)
        {
            // The table is created once and refilled by the Tools call on each lookup; callers
            // share it.
            if (ItemDT == null) ItemDT = new DataTable();
            
            MyTools.GetDataTableByRSItemCode(RSItemCode, ItemDT, pActiveDataBase, _ID);

            return ItemDT;
        }

        //---------------
        private Boolean SetOA_ItemsID(string NewValue, DataRow CurrentRow)
        {
            // Applies an item to a row. "0" or empty clears every item column; an unknown ID
            // clears code and name and returns false; a service item is refused with error 51209.
            // A non-numeric value makes int.Parse throw, which the caller's catch absorbs.
            ResetingFlag = true;
            if ((NewValue == "0") || (NewValue == ""))
            {
                CurrentRow["OA_ItemsID"] = 0;
                CurrentRow["Code"] = "";
                CurrentRow["Item"] = "";
                CurrentRow["OA_StockUnitsID"] = 0;
                CurrentRow["Unit"] = "";
                CurrentRow["OA_CostCentreID"] = 0;
                CurrentRow["Cost centre"] = "";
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

            if (MyItem.GetByID(int.Parse(NewValue), ActiveDatabase, true, 0))
            {
                if (MyItem.ItemType == ItemTypeENUM.Service)
                {
                    CurrentRow["OA_ItemsID"] = 0;
                    CurrentRow["Code"] = "";
                    CurrentRow["Item"] = "";
                    CurrentRow["Price"] = 0;

                    ActiveDatabase.ErrorAdd(51209, "", "[" + MyItem.Code + "] " + MyItem.Name + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetItem", "JaldaDor", 0);
                    return false;
                }

                CurrentRow["OA_ItemsID"] = MyItem.ID;
                CurrentRow["Code"] = MyItem.Code;
                CurrentRow["Item"] = MyItem.Name;
                // Default price is the item's sale price converted from its currency (or the
                // register currency when none is set) to the register currency.
                CurrentRow["Price"] = MyItem.SalePrice * PriceCorrector((MyItem.OA_CurrenciesID != 0 ? MyItem.OA_CurrenciesID : ActiveDatabase.RegisterCurrenciesID), ActiveDatabase.RegisterCurrenciesID);

                CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID;
                CurrentRow["Unit"] = MyItem.Unit;

                if (MyItem.ItemType == ItemTypeENUM.FixedAsset)
                    if (MyFixedAssets.GetByID(int.Parse(NewValue), ActiveDatabase, true))
                    {
                        // A fixed asset carries its current cost centre into the row as the row's
                        // source.
                        CurrentRow["OA_CostCentreID"] = MyFixedAssets.OA_CostCentreID;
                        CurrentRow["Cost centre from"] = MyFixedAssets.CostCentre;
                    }

                CurrentRow["OA_AccountsID"] = MyItem.OA_AccountsID;
                CurrentRow["Item type"] = MyItem.ItemType;
                CurrentRow["Register parent account"] = MyItem.RegisterParentAccount;
                CurrentRow["Item VAT type"] = MyItem.VATType;
                // For items with two units the row shows the sale unit, and the register unit is
                // kept in the extra columns used by CalculateStock and the entries.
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

                double SalePrice = 0;
                int CurrenciesID = 0;
                // A price for the active sale price type, when found, replaces the default price
                // and is converted with the currency it returns, or the item currency when that is
                // 0.
                if (MyItem.GetSalePriceBySalePriceTypes(ref SalePrice, ref CurrenciesID, _OA_SalePriceTypesID)) CurrentRow["Price"] = SalePrice * PriceCorrector(CurrenciesID == 0 ? (MyItem.OA_CurrenciesID != 0 ? MyItem.OA_CurrenciesID : ActiveDatabase.RegisterCurrenciesID) : CurrenciesID, ActiveDatabase.RegisterCurrenciesID);
            }
            else
            {
                CurrentRow["OA_ItemsID"] = 0;
                CurrentRow["Code"] = "";
                CurrentRow["Item"] = "";
                return false;
            }

            ChangeFixedAssetQuantityAndCommodityStock(CurrentRow, MyDORVOTRO_Tools.GetStringValue(CurrentRow["Unit"].ToString()));
            return true;
        }

        /// <summary>
        /// Refreshes the row's Stock, and for Item type 1 also its Quantity, from account balances
        /// at the document date. Rows without an item or with Item type 2 are left as they are.
        /// </summary>
        private void ChangeFixedAssetQuantityAndCommodityStock(DataRow CurrentRow, string pUnit)
        {
            if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()) != 0 && CurrentRow["Item type"].ToString() != "2")
            {
                // Item type 1 starts from quantity 0 and ends with the balance found, so the whole
                // balance is moved.
                if (CurrentRow["Item type"].ToString() == "1") CurrentRow["Quantity"] = 0;
                CurrentRow["Stock"] = 0;
                if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_AccountsID"].ToString()) > 0)
                {
                    MyDPCCstruct.Date = _DocumentDate;
                    // The row's own cost centre wins; otherwise the header source cost centre is
                    // used.
                    if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_CostCentreID"].ToString()) != 0) MyDPCCstruct.CostCentreIDs = CurrentRow["OA_CostCentreID"].ToString(); else MyDPCCstruct.CostCentreIDs = OA_CostCentreID.ToString();
                    MyDPCCstruct.CurrenciesIDs = "";
                    MyDPCCstruct.CostUnitIDs = "";
                    MyDPCCstruct.ShowStockValues = true;
                    // An empty unit leaves the SaleUnit already on the shared balances object in
                    // place.
                    if (pUnit != "") MyAccountBalances.SaleUnit = pUnit;
                    // && binds tighter than ||: balances are read when the license value is 1 and
                    // FillStockOfGoods is on, or always for Item type 1.
                    if (ActiveDatabase.LicenseManagerialAccounting==1 && FillStockOfGoods  || CurrentRow["Item type"].ToString() == "1")
                    {
                        int AccountID = MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_AccountsID"].ToString()), AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()), ActiveDatabase,true, false);
                        if (!MyAccountBalances.ListFillData(ActiveDatabase, ref AccountDatatable, MyDPCCstruct, 0, _ID, 0, "[OA_AccountsID]=" + AccountID.ToString(), "", false, false, false, 0, pUnit)) return;                   

                        // Only balance rows of the chosen cost centre count; each adds its Stock
                        // balance to Stock, and for Item type 1 also to Quantity. A failed balance
                        // read returns with the zeros already written.
                        DataRow[] CalcRows = AccountDatatable.Select("[OA_CostCentreID]=" + MyDPCCstruct.CostCentreIDs);
                        for (int i = 0; i < CalcRows.Length; i++)
                        {
                            if (CurrentRow["Item type"].ToString() == "1") 
                                    CurrentRow["Quantity"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Quantity"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(CalcRows[i]["Stock balance"].ToString(), 8);

                                //stock value
                                CurrentRow["Stock"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Stock"].ToString(), 8) + MyDORVOTRO_Tools.GetDoubleValue(CalcRows[i]["Stock balance"].ToString(), 8);
                        }
                    }
                }
            }
        }

        //----------
        private double PriceCorrector(int FromCurrencyID, int ToCurrencyID)
        {
            // Factor that converts a price from FromCurrencyID into ToCurrencyID; 0 on either side
            // means the register currency. GetRate is read as register units per NumberOfUnits
            // foreign units, and NumberOfUnits is read right after each GetRate call so that it
            // belongs to that currency.
            double Rate = 0;
            int RegisterCurrencyID = 0;

            RegisterCurrencyID = ActiveDatabase.RegisterCurrenciesID;

            if (ToCurrencyID == 0) ToCurrencyID = RegisterCurrencyID;
            if (FromCurrencyID == 0) FromCurrencyID = RegisterCurrencyID;

            if (FromCurrencyID == ToCurrencyID)
            {
                Rate = 1;
            }
            else if (FromCurrencyID == RegisterCurrencyID)
            {
                // Register to foreign: with rate 250 per 100 units the factor is 100 / 250 = 0.4.
                // A zero rate leaves the factor 0.
                double Rate1 = MyCurrency.GetRate(ToCurrencyID, DocumentDate, ActiveDatabase);
                if (Rate1 != 0)
                    Rate = 1 / Rate1;
                if (MyCurrency.NumberOfUnits != 0)
                    Rate = Rate * MyCurrency.NumberOfUnits;
            }
            else if (ToCurrencyID == RegisterCurrencyID)
            {
                // Foreign to register: with rate 250 per 100 units the factor is 2.5, so 10
                // foreign units are priced at 25.
                Rate = MyCurrency.GetRate(FromCurrencyID, DocumentDate, ActiveDatabase);
                if (MyCurrency.NumberOfUnits != 0)
                    Rate = Rate / MyCurrency.NumberOfUnits;
            }
            else
            {
                // Cross rate through the register currency: From at 300 per 100 and To at 250 per
                // 100 give 300 / 2.5 / 100 = 1.2.
                double Rate1 = MyCurrency.GetRate(ToCurrencyID, DocumentDate, ActiveDatabase);
                if (MyCurrency.NumberOfUnits != 0)
                    Rate1 = Rate1 / MyCurrency.NumberOfUnits;
                if (Rate1 != 0)
                    Rate = MyCurrency.GetRate(FromCurrencyID, DocumentDate, ActiveDatabase) / Rate1;
                if (MyCurrency.NumberOfUnits != 0)
                    Rate = Rate / MyCurrency.NumberOfUnits;
            }
            return Rate;
        }

        //-------------------------------------------------------------------------------
        private Boolean SetItem(string NewValue, DataRow CurrentRow)
        {
            // Applies an item by code. An empty code changes nothing.
            ResetingFlag = true;
            if (NewValue == "") return true;

            string NewID = "";

            double OutQuantity = 0;
            // The first lookup returns an item ID together with a quantity read from the code.
            NewID = MyItem.GetIDAndWeightByCode(NewValue, ref OutQuantity, ActiveDatabase);
            {
                if (NewID != "" && SetOA_ItemsID(NewID, CurrentRow))
                {
                    // The guard is dropped so that writing Quantity runs the quantity logic
                    // (register quantity, amount, totals). Returning false then makes
                    // OnColumnChanging copy the row's Code, already set to the item's own code,
                    // into ProposedValue, so the typed text is replaced by that code.
                    ResetingFlag = false;
                    CurrentRow["Quantity"] = OutQuantity;
                    ResetingFlag = true;
                    return false;
                }
            }

            // Fallback: exact match on OA_Items.Code; no match logs error 51111.
            NewID = MyDORVOTRO_Tools.GetValue("OA_ItemsID", "OA_Items", "Code =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (NewID == "")
            {
                ActiveDatabase.ErrorAdd(51111, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetItem", "JaldaDor", 0);
                return false;
            }
            return SetOA_ItemsID(NewID, CurrentRow);
        }

        /// <summary>
        /// Code-only variant of SetItem, without the quantity read from the code; unknown codes log
        /// error 51159.
        /// </summary>
        private Boolean SetCode(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;
            if (NewValue == "") return true;

            string NewID = "";
            NewID = MyDORVOTRO_Tools.GetValue("OA_ItemsID", "OA_Items", "Code =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (NewID == "")
            {
                ActiveDatabase.ErrorAdd(51159, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetCode", "JaldaDor", 0);
                return false;
            }
            return SetOA_ItemsID(NewID, CurrentRow);
        }

        /// <summary>
        /// Applies a unit by name. An item must be set and the name must be non-empty; the unit
        /// must exist in OA_StockUnits. The row's unit ID is set before the stock refresh and
        /// checks, and restored to the previous ID if RealSetStockUnit refuses.
        /// </summary>
        private Boolean SetUnit(string NewValue, DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            PrevRate = 1;
            NewRate = 1;
            ResetingFlag = true;

            int OA_ItemsID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString());
            if (OA_ItemsID == 0)
            {
                ActiveDatabase.ErrorAdd(51162, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }

            if (NewValue == "")
            {
                ActiveDatabase.ErrorAdd(51160, "", TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }

            string NewOA_StockUnitsID = "";
            NewOA_StockUnitsID = MyDORVOTRO_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "Unit =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (NewOA_StockUnitsID == "")
            {
                ActiveDatabase.ErrorAdd(51159, "", "[" + NewValue + "] " + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }

            int PrevOA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_StockUnitsID"].ToString());
            CurrentRow["OA_StockUnitsID"] = NewOA_StockUnitsID;

            ChangeFixedAssetQuantityAndCommodityStock(CurrentRow,NewValue);

            if (RealSetStockUnit(OA_ItemsID, NewOA_StockUnitsID, CurrentRow, ref PrevRate, ref NewRate)) return true; else CurrentRow["OA_StockUnitsID"] = PrevOA_StockUnitsID;
            return false;
        }

        /// <summary>
        /// ID-based twin of SetUnit: writes the unit name looked up for the ID, refreshes stock,
        /// and leaves validation and price to RealSetStockUnit.
        /// </summary>
        private Boolean SetOA_StockUnitsID(string NewValue, DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {
            PrevRate = 1;
            NewRate = 1;
            ResetingFlag = true;

            int OA_ItemsID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString());
            if (OA_ItemsID == 0)
            {
                ActiveDatabase.ErrorAdd(51162, "", "[" + NewValue + "] <T>Item should be specified before specifying unit !</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }
            if (NewValue == "")
            {
                ActiveDatabase.ErrorAdd(51160, "", TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor", 0);
                return false;
            }

            string NewUnit = "";
            NewUnit = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits", "OA_StockUnitsID =" + MyDORVOTRO_Tools.GetIntValue(NewValue), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            
            CurrentRow["Unit"] = NewUnit;
            ChangeFixedAssetQuantityAndCommodityStock(CurrentRow,NewUnit);
            return RealSetStockUnit(OA_ItemsID, NewValue, CurrentRow, ref PrevRate, ref NewRate);
        }

        /// <summary>
        /// Checks the unit against the item and reprices the row for it. Items with two units
        /// always keep their sale unit: it is written back and false is returned, so the caller
        /// rejects the edit.
        /// </summary>
        private Boolean RealSetStockUnit(int OA_ItemsID, string NewValue, DataRow CurrentRow, ref double PrevRate, ref double NewRate)
        {

            if (!MyItem.GetByID(OA_ItemsID, ActiveDatabase, true, 0)) return false;

            if (MyItem.HasDoubleRegisterUnit)
            {
                CurrentRow["Unit"] = MyItem.SaleUnit;
                CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID_SaleUnit;
                return false;
            }

            // A unit other than the item's base unit must appear in the item's unit list;
            // otherwise error 51161.
            if (MyDORVOTRO_Tools.GetIntValue(NewValue) != MyItem.OA_StockUnitsID)
            {
                if (MyItem.ItemUnitsView.Rows.Count == 0)
                {
                    ActiveDatabase.ErrorAdd(51161, "", "[" + NewValue + "] <T>Unit does not belong to item units!</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor", 0);
                    return false;
                }

                DataRow[] RowList = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewValue + "'");
                if (RowList.Length == 0)
                {
                    ActiveDatabase.ErrorAdd(51161, "", "[" + NewValue + "] <T>Unit does not belong to item units!</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetUnit", "JaldaDor", 0);
                    return false;
                }
            }

            // PrevRate and NewRate take the Measure of the row's unit and of the new unit from the
            // item's unit list; they stay 1 for the base unit.
            if (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_StockUnitsID"].ToString()) != MyItem.OA_StockUnitsID)
            {
                DataRow[] PrevRowList = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + CurrentRow["OA_StockUnitsID"].ToString() + "'");
                if (PrevRowList.Length != 0)
                    PrevRate = MyDORVOTRO_Tools.GetDoubleValue(PrevRowList[0]["Measure"].ToString(), 8);
            }

            if (MyDORVOTRO_Tools.GetIntValue(NewValue) != MyItem.OA_StockUnitsID)
            {
                DataRow[] NewRowList = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewValue + "'");
                if (NewRowList.Length != 0)
                    NewRate = MyDORVOTRO_Tools.GetDoubleValue(NewRowList[0]["Measure"].ToString(), 8);
            }

            // Starts from the item's sale price in the register currency;
            // GetSalePriceBySalePriceTypes may replace both with the price and currency of the
            // active sale price type.
            double SalePrice = MyItem.SalePrice;
            int CurrenciesID = ActiveDatabase.RegisterCurrenciesID;
            MyItem.GetSalePriceBySalePriceTypes(ref SalePrice, ref CurrenciesID, _OA_SalePriceTypesID);

            // The sale price is per sale unit and is converted with each unit's "Stock register
            // rate". Example: sale unit rate 12 at price 24; the base unit gives 24 / 12 = 2, and
            // a unit with rate 6 gives 24 / 12 * 6 = 12. When the sale unit is the base unit, only
            // the multiplication applies.
            if (MyItem.OA_StockUnitsID_SaleUnit != MyItem.OA_StockUnitsID)
            {
                if (MyDORVOTRO_Tools.GetIntValue(NewValue) == MyItem.OA_StockUnitsID)
                {
                    DataRow[] RelRow = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + MyItem.OA_StockUnitsID_SaleUnit + "'");
                    if (RelRow.Length != 0) SalePrice = SalePrice / MyDORVOTRO_Tools.GetDoubleValue(RelRow[0]["Stock register rate"].ToString(), 8);
                }
                else if (MyDORVOTRO_Tools.GetIntValue(NewValue) != MyItem.OA_StockUnitsID_SaleUnit)
                {
                    DataRow[] RelRow = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + MyItem.OA_StockUnitsID_SaleUnit + "'");
                    if (RelRow.Length != 0) SalePrice = SalePrice / MyDORVOTRO_Tools.GetDoubleValue(RelRow[0]["Stock register rate"].ToString(), 8);
                    RelRow = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewValue + "'");
                    if (RelRow.Length != 0) SalePrice = SalePrice * MyDORVOTRO_Tools.GetDoubleValue(RelRow[0]["Stock register rate"].ToString(), 8);
                }
            }
            else if (MyDORVOTRO_Tools.GetIntValue(NewValue) != MyItem.OA_StockUnitsID_SaleUnit)
            {
                DataRow[] RelRow = MyItem.ItemUnitsView.Select("RelatedOA_StockUnitsID = '" + NewValue + "'");
                if (RelRow.Length != 0) SalePrice = SalePrice * MyDORVOTRO_Tools.GetDoubleValue(RelRow[0]["Stock register rate"].ToString(), 8);
            }

            // Finally converted to the register currency, as in SetOA_ItemsID.
            CurrentRow["Price"] = SalePrice * PriceCorrector(CurrenciesID == 0 ? (MyItem.OA_CurrenciesID != 0 ? MyItem.OA_CurrenciesID : ActiveDatabase.RegisterCurrenciesID) : CurrenciesID, ActiveDatabase.RegisterCurrenciesID);
            return true;
        }

        /// <summary>
        /// Error suffix naming the document ID (when saved), the entry ID (when saved) and the
        /// 1-based position of the row, so the third row shows Entry number [3].
        /// </summary>
        private string TransactionsID_AndEntryIndexMessage(DataRow CurrentRow)
        {
            int index = CurrentRow.Table.Rows.IndexOf(CurrentRow) + 1;

            return "\n" + MyDORVOTRO_Tools.GetStringValue(_ID == 0 ? "" : "OA_TransactionsID [" + _ID + "] ") + " " + (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ManagerialEntriesID"].ToString()) == 0 ? "" : "OA_ManagerialEntriesID [" + CurrentRow["OA_ManagerialEntriesID"]+ "]") + " <T>Entry number</T> [" + index.ToString() + "]";
        }

        private string TransactionsID_AndMessage()
        {
            return "\n" + MyDORVOTRO_Tools.GetStringValue(_ID == 0 ? "" : "OA_TransactionsID [" + _ID + "] ");
        }

        /// <summary>
        /// Brings the stored OA_ManagerialEntries rows (ItemsDataTable) in line with the grid:
        /// stored rows without a key or whose key is gone from the grid are deleted, grid rows are
        /// matched by key and copied over, and grid rows without a match are added as new rows.
        /// </summary>
        public void Fill_ItemsDataTable(string RelTableIdFieldName)
        {
            DataRow newRow;

            // The loop runs backwards because deleting a newly added row removes it from the
            // collection at once, which would shift later indexes.
            for (int j = ItemsDataTable.Rows.Count - 1; j >= 0; j--)
            {
                if (MyDORVOTRO_Tools.GetIntValue(ItemsDataTable.Rows[j][RelTableIdFieldName].ToString()) == 0) ItemsDataTable.Rows[j].Delete();
                else if (MyDORVOTRO_Tools.FindInDataTable(ItemsView, RelTableIdFieldName, ItemsDataTable.Rows[j][RelTableIdFieldName].ToString(), 0, false) == -1) ItemsDataTable.Rows[j].Delete();


            }
            ItemsDataTable.AcceptChanges();

            Boolean NewRowFlag = false;
            for (int i = 0; i < ItemsView.Rows.Count; i++)
            {
                NewRowFlag = false;

                int Indx=-1;
                // A grid row without a positive key never matches, so it always becomes a new
                // stored row.
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i][RelTableIdFieldName].ToString()) > 0) Indx = MyDORVOTRO_Tools.FindInDataTable(ItemsDataTable, RelTableIdFieldName, ItemsView.Rows[i][RelTableIdFieldName].ToString(), 0, false);
                if (Indx == -1) NewRowFlag = true;

                if (NewRowFlag) newRow = ItemsDataTable.NewRow(); else newRow = ItemsDataTable.Rows[Indx];

                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_TransactionsID"].ToString()) == 0) newRow["OA_TransactionsID"] = DBNull.Value; else newRow["OA_TransactionsID"] = ItemsView.Rows[i]["OA_TransactionsID"];
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_ItemsID"].ToString()) == 0) newRow["OA_ItemsID"] = DBNull.Value; else newRow["OA_ItemsID"] = ItemsView.Rows[i]["OA_ItemsID"];
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_StockUnitsID"].ToString()) == 0) newRow["OA_StockUnitsID"] = DBNull.Value; else newRow["OA_StockUnitsID"] = ItemsView.Rows[i]["OA_StockUnitsID"];
                // Zero IDs become NULL as in SetProperties; amounts, price, quantity and sequence
                // number are copied unchanged.
                newRow["Amount"] = ItemsView.Rows[i]["Amount"];
                newRow["Price"] = ItemsView.Rows[i]["Price"];
                newRow["Quantity"] = ItemsView.Rows[i]["Quantity"];
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_EntriesID"].ToString()) == 0) newRow["OA_EntriesID"] = DBNull.Value; else newRow["OA_EntriesID"] = ItemsView.Rows[i]["OA_EntriesID"];
                newRow["SequenceNumber"] = ItemsView.Rows[i]["SequenceNumber"];
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_AccountsID"].ToString()) == 0) newRow["OA_AccountsID"] = DBNull.Value; else newRow["OA_AccountsID"] = ItemsView.Rows[i]["OA_AccountsID"];
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_AccountsIDTo"].ToString()) == 0) newRow["OA_AccountsIDTo"] = DBNull.Value; else newRow["OA_AccountsIDTo"] = ItemsView.Rows[i]["OA_AccountsIDTo"];


                //RS
                if (ItemsView.Rows[i]["RS item code"].ToString() == "") newRow["ItemCode"] = DBNull.Value; else newRow["ItemCode"] = ItemsView.Rows[i]["RS item code"];
                // The RS item code, name and unit columns of the grid are stored in ItemCode, Item
                // and Unit; empty text is stored as NULL.
                if (ItemsView.Rows[i]["RS item name"].ToString() == "") newRow["Item"] = DBNull.Value; else newRow["Item"] = ItemsView.Rows[i]["RS item name"];
                if (ItemsView.Rows[i]["RS item unit"].ToString() == "") newRow["Unit"] = DBNull.Value; else newRow["Unit"] = ItemsView.Rows[i]["RS item unit"];

                newRow["ItemVATType"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["Item VAT type"].ToString());
                newRow["RSItemVATType"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["RS item VAT type"].ToString());

                //extension for 2 units
                if (MyDORVOTRO_Tools.GetBooleanValue(ItemsView.Rows[i]["Has a double registration unit"].ToString()))
                        newRow["QuantityInRegisterUnit"] = MyDORVOTRO_Tools.GetDoubleValue(ItemsView.Rows[i]["Quantity in register unit"].ToString(), 8);
                else newRow["QuantityInRegisterUnit"] = DBNull.Value;

                //----------------------------------
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostCentreID"].ToString()) == 0) newRow["OA_CostCentreID"] = DBNull.Value; else newRow["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["OA_CostCentreID"].ToString());
                // Row-level cost centres are stored only when set; NULL means the header cost
                // centres apply.
                if (MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["ToOA_CostCentreID"].ToString()) == 0) newRow["ToOA_CostCentreID"] = DBNull.Value; else newRow["ToOA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(ItemsView.Rows[i]["ToOA_CostCentreID"].ToString());
                //------------------------------------

                if (MyDORVOTRO_Tools.GetStringValue(ItemsView.Rows[i]["Comment"].ToString()) == "") newRow["Comment"] = DBNull.Value; else newRow["Comment"] = ItemsView.Rows[i]["Comment"].ToString();
                //----------------------------------

                if (NewRowFlag) ItemsDataTable.Rows.Add(newRow);
            }
            ItemsDataTable.AcceptChanges();
        }

        /// <summary>
        /// Empties the accounting entries and their comment; rows are deleted from the end and then
        /// committed, so none remain pending.
        /// </summary>
        public Boolean ClearTransactionEntries()
        {
            for (int i = BOTransaction.EntriesListView.Rows.Count - 1; i >= 0; i--)
                BOTransaction.EntriesListView.Rows[i].Delete();
            BOTransaction.EntriesListView.AcceptChanges();
            BOTransaction.TransactionComment = "";
            return true;
        }

        //-----------------------------------------------------------
        public Boolean CreateTransactionEntries()
        {
            // Builds the accounting entries from the item rows after CheckInputsForTransaction
            // passes; any earlier entries are cleared. Each row gives a main entry on the
            // destination side, tagged with its SequenceNumber, and a counterpart on the source
            // side tagged -1. Balances and currencies come from the document date and the
            // parameters.
            if (!CheckInputsForTransaction()) return false;
            int DebitAccountsID = 0;
            int CreditAccountsID = 0;
            int OA_StockUnitsID = 0;
            double Quantity = 0;

            int TotalWearOA_AccountsID = 0;
            double AmountDebit = 0;
            double AmountCredit = 0;
            double AmountDebitOC = 0;
            double CreditEquivalent2 = 0;
            string RSItemIDs="";

            // MyDPCCstruct is shared with ChangeFixedAssetQuantityAndCommodityStock, so its fields
            // are set again here before use.
            MyDPCCstruct.Date = _DocumentDate;
            MyDPCCstruct.CostCentreIDs = OA_CostCentreID.ToString();

            //--------Currencies And Cost unit
            MyParameters.Get(ActiveDatabase, true);
            MyDPCCstruct.CurrenciesIDs = MyParameters.RegisterCurrenciesID.ToString();
            MyDPCCstruct.CostUnitIDs = MyParameters.RegisterCostUnitID.ToString();

            //--------Clear BOTransaction
            if (BOTransaction.EntriesListView.Rows.Count > 0) BOTransaction.EntriesListView.Clear();
            // The tag column is added once; SetOA_EntriesIDToItemsDataTable later uses it to link
            // entries back to item rows.
            if (!BOTransaction.EntriesListView.Columns.Contains("ManagerialSequenceNumber")) BOTransaction.EntriesListView.Columns.Add("ManagerialSequenceNumber", typeof(int));
            // Renumbering first makes the tags match the SequenceNumber values that are saved.
            ReasignSequenceNumberSequenceNumber();
            //-------------------------------------------
            BOTransaction.TransactionDate = _DocumentDate;
            BOTransaction.TransactionComment = DocumentComment.Trim();
            BOTransaction.TransactionDocumentNumber = TransactionDocumentNumber;
            BOTransaction.TransactionTypeGUID = GUID;
            BOTransaction.TransactionDelay = false;

            // Item type 0 rows move quantities only. The destination account is the item's account
            // under OA_AccountsIDTo, or the source account when that is 0 or already the source
            // account. The destination gets the debit quantity in the row's or header's
            // destination cost centre; the source gets the same credit quantity.
            DataRow[] MyDataRow = ItemsView.Select("[Item type]=0");
            if (MyDataRow.Length > 0)
            {
                for (int i = 0; i < MyDataRow.Length; i++)
                {
                    DebitAccountsID = MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_AccountsID"].ToString()), AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_ItemsID"].ToString()), ActiveDatabase, false, false);
                    if (MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_AccountsIDTo"].ToString()) == 0 || MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_AccountsIDTo"].ToString()) == DebitAccountsID) CreditAccountsID = DebitAccountsID;
                    else CreditAccountsID = MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_AccountsIDTo"].ToString()), AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_ItemsID"].ToString()), ActiveDatabase, true, false);
                    Quantity = MyDORVOTRO_Tools.GetDoubleValue(MyDataRow[i]["Quantity"].ToString(), 8);
                    OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_StockUnitsID"].ToString());

                    DataRow NewEntryRow = BOTransaction.EntriesListView.NewRow();
                    BOTransaction.EntriesListView.Rows.Add(NewEntryRow);
                //-------------------------------------------
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["SequenceNumber"].ToString()); 
                    // The main entry on the destination side carries the row's tag, so this
                    // entry's ID is the one linked back to the item row.
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = CreditAccountsID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_StockUnitsID"] = OA_StockUnitsID;
                    if (MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["ToOA_CostCentreID"].ToString()) != 0) BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["ToOA_CostCentreID"].ToString());
                    else  BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = _ToOA_CostCentreID;

                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit quantity"] = Quantity;
                    if (MyDORVOTRO_Tools.GetBooleanValue(MyDataRow[i]["Has a double registration unit"].ToString()))
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit stock"] = MyDORVOTRO_Tools.GetDoubleValue(MyDataRow[i]["Quantity in register unit"].ToString(), 8);
                    }

                    NewEntryRow = BOTransaction.EntriesListView.NewRow();
                    BOTransaction.EntriesListView.Rows.Add(NewEntryRow);
                //-------------------------------------------
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1; 
                    // Counterpart on the source side; tag -1 keeps it out of the link-back.
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = DebitAccountsID;
                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_StockUnitsID"] = OA_StockUnitsID;
                    if (MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_CostCentreID"].ToString()) != 0) BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_CostCentreID"].ToString());
                    else  BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = _OA_CostCentreID;

                    BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit quantity"] = Quantity;
                    if (MyDORVOTRO_Tools.GetBooleanValue(MyDataRow[i]["Has a double registration unit"].ToString()))
                    {
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit stock"] = MyDORVOTRO_Tools.GetDoubleValue(MyDataRow[i]["Quantity in register unit"].ToString(), 8);
                    }
                }
            }

            // Item type 1 rows move value as well: the debit balances of the item's account in the
            // source cost centre are read and moved with a fixed rate, and any balance on the
            // item's TotalWearOA_AccountsID account is moved with it.
            MyDataRow = ItemsView.Select("[Item type]=1");
            if (MyDataRow.Length > 0)
            {
                for (int i = 0; i < MyDataRow.Length; i++)
                {
                    // The ID list grows with each row; the UPDATE at the end of each pass moves
                    // all items listed so far to the destination cost centre, so after the last
                    // row every item has moved. RealDelete moves them back.
                    if (i == 0) RSItemIDs = MyDataRow[i]["OA_ItemsID"].ToString(); else RSItemIDs = RSItemIDs + "," + MyDataRow[i]["OA_ItemsID"];

                    DebitAccountsID = MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_AccountsID"].ToString()), AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_ItemsID"].ToString()), ActiveDatabase,false, false);
                    Quantity = MyDORVOTRO_Tools.GetDoubleValue(MyDataRow[i]["Quantity"].ToString(), 8);
                    OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_StockUnitsID"].ToString());

                    AmountDebit = 0;
                    AmountDebitOC = 0;
                    CreditEquivalent2 = 0;
                    AmountCredit = 0;

                    if (MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_CostCentreID"].ToString()) != 0) MyDPCCstruct.CostCentreIDs = MyDataRow[i]["OA_CostCentreID"].ToString(); else MyDPCCstruct.CostCentreIDs = OA_CostCentreID.ToString();
                    DataRow[] CalcRows;
                    // A failed balance read stops the build and returns false with the entries
                    // made so far left in place.
                    if (!MyAccountBalances.ListFillData(ActiveDatabase, ref AccountDatatable, MyDPCCstruct, 0, _ID, 0, "[OA_AccountsID]=" + DebitAccountsID,"",false,false,false,0,"")) return false;
                    CalcRows = AccountDatatable.Select("[OA_CostCentreID]=" + MyDPCCstruct.CostCentreIDs);
                    for (int j = 0; j < CalcRows.Length; j++)
                    {
                                AmountDebit = AmountDebit + MyDORVOTRO_Tools.GetDoubleValue(CalcRows[j]["Debit equivalent"].ToString(), 8);
                                AmountDebitOC = AmountDebitOC + MyDORVOTRO_Tools.GetDoubleValue(CalcRows[j]["Debit equivalent2"].ToString(), 8);
                    }


                    //if we have register account
                    if (DebitAccountsID != 0)
                    {
                        // Entries are made only when the item account resolves; the destination
                        // takes the debit quantity and amounts, the source the matching credit.
                        if (MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_AccountsIDTo"].ToString()) == 0 || MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_AccountsIDTo"].ToString()) == DebitAccountsID) CreditAccountsID = DebitAccountsID;
                        else CreditAccountsID = MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_AccountsIDTo"].ToString()), AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_ItemsID"].ToString()), ActiveDatabase, true, false);

                        DataRow NewEntryRow = BOTransaction.EntriesListView.NewRow();
                        BOTransaction.EntriesListView.Rows.Add(NewEntryRow);
                //-------------------------------------------
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["SequenceNumber"].ToString()); 
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = CreditAccountsID;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit quantity"] = Quantity;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = AmountDebit;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit equivalent2"] = AmountDebitOC;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_StockUnitsID"] = OA_StockUnitsID;
                        if (MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["ToOA_CostCentreID"].ToString()) != 0) BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["ToOA_CostCentreID"].ToString());
                        else  BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = _ToOA_CostCentreID;


                        NewEntryRow = BOTransaction.EntriesListView.NewRow();
                        BOTransaction.EntriesListView.Rows.Add(NewEntryRow);
                //-------------------------------------------
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1; 
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = DebitAccountsID;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit quantity"] = Quantity;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = AmountDebit;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit equivalent2"] = AmountDebitOC;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;
                        BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_StockUnitsID"] = OA_StockUnitsID;
                        if (MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_CostCentreID"].ToString()) != 0) BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_CostCentreID"].ToString());
                        else  BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = _OA_CostCentreID;
                    }
                    // A non-zero value on the item names a parent account whose item sub-account
                    // holds accumulated balances; these follow the item to the destination.
                    TotalWearOA_AccountsID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("TotalWearOA_AccountsID", "OA_Items", "OA_ItemsID=" + MyDataRow[i]["OA_ItemsID"].ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    if (TotalWearOA_AccountsID > 0)
                    {

                        DebitAccountsID = MyAccount.GetAccountByParent(TotalWearOA_AccountsID, AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_ItemsID"].ToString()), ActiveDatabase, true, false);

                        if (!MyAccountBalances.ListFillData(ActiveDatabase, ref AccountDatatable, MyDPCCstruct, 0, _ID, 0, "[OA_AccountsID]=" + DebitAccountsID, "", false, false, false, 0, "")) return false;

                        if (MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_AccountsIDTo"].ToString()) == 0 || MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_AccountsIDTo"].ToString()) == DebitAccountsID) CreditAccountsID = DebitAccountsID;
                        else CreditAccountsID = MyAccount.GetAccountByParent(MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_AccountsIDTo"].ToString()), AccountCategoryENUM.Item, MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_ItemsID"].ToString()), ActiveDatabase, true, false);

                        CalcRows = AccountDatatable.Select("[OA_CostCentreID]=" + MyDPCCstruct.CostCentreIDs);
                        for (int j = 0; j < CalcRows.Length; j++)
                        {
                            CreditEquivalent2 = CreditEquivalent2 + MyDORVOTRO_Tools.GetDoubleValue(CalcRows[j]["Credit equivalent"].ToString(), 8);
                            AmountCredit = AmountCredit + MyDORVOTRO_Tools.GetDoubleValue(CalcRows[j]["Credit equivalent2"].ToString(), 8);
                        }

                        // Value entries are added only when a non-zero balance exists: the
                        // destination is credited and the source debited with the sums of the
                        // Credit equivalent and Credit equivalent2 columns.
                        if (CreditEquivalent2 != 0 || AmountCredit != 0)
                        {
                            DataRow NewEntryRow = BOTransaction.EntriesListView.NewRow();
                            BOTransaction.EntriesListView.Rows.Add(NewEntryRow);
                            //-------------------------------------------
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Main entry"] = true;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1; 
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = CreditAccountsID;

                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit amount"] = CreditEquivalent2;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Credit equivalent2"] = AmountCredit;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;


                            if (MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["ToOA_CostCentreID"].ToString()) != 0) BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["ToOA_CostCentreID"].ToString());
                            else  BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = _ToOA_CostCentreID;

                            NewEntryRow = BOTransaction.EntriesListView.NewRow();
                            BOTransaction.EntriesListView.Rows.Add(NewEntryRow);
                //-------------------------------------------
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["ManagerialSequenceNumber"] = -1;                            
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_AccountsID"] = DebitAccountsID;

                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit amount"] = CreditEquivalent2;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Debit equivalent2"] = AmountCredit;
                            BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["Is rate fixed"] = true;

                            if (MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_CostCentreID"].ToString()) != 0) BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = MyDORVOTRO_Tools.GetIntValue(MyDataRow[i]["OA_CostCentreID"].ToString());
                            else  BOTransaction.EntriesListView.Rows[BOTransaction.EntriesListView.Rows.Count - 1]["OA_CostCentreID"] = _OA_CostCentreID;
                        }
                    }
                    //------------------Move items to destination cost centre
                    if (!MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Items] SET [OA_CostCentreID]=" + _ToOA_CostCentreID + " WHERE [OA_ItemsID] IN(" + RSItemIDs + ")", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, true, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans))
                    {
                        return false;
                    }                  
                }
            }
            // BOTransaction balances the entry set and runs its own checks; the result is not
            // used, so this method returns true whenever the build completed.
            BOTransaction.CorrectDisbalanceAndCheckProperties(true);
            return true;
        }

        /// <summary>
        /// Checks every row and the header before entries are built, logging all problems before
        /// returning. Rows without an item log error 51156 only once; rows of Item type 0 or 1 need
        /// an account; rows with two units and a quantity need a register quantity. Both header
        /// cost centres must then be at least 1.
        /// </summary>
        private Boolean CheckInputsForTransaction()
        {
            Boolean ItemTypeIsZeroAndAccountIDIsNull = false;
            Boolean IsError = false;

            foreach (DataRow MyRow in ItemsView.Rows)
            {
                if (MyDORVOTRO_Tools.GetIntValue(MyRow["OA_ItemsID"].ToString()) == 0)
                {
                    if (!ItemTypeIsZeroAndAccountIDIsNull)
                    {
                        ItemTypeIsZeroAndAccountIDIsNull = true;
                        ActiveDatabase.ErrorAdd(51156, "", TransactionsID_AndManagerialEntryIndexMessage(MyRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                        IsError = true;
                    }
                }
                else 
                {
                    if (MyDORVOTRO_Tools.GetIntValue(MyRow["Item type"].ToString()) == 0 && MyDORVOTRO_Tools.GetIntValue(MyRow["OA_AccountsID"].ToString()) == 0)
                    {
                        ActiveDatabase.ErrorAdd(51163, "", "<T>Item</T> [" + MyRow["Code"] + "]" + MyRow["Item"] + TransactionsID_AndManagerialEntryIndexMessage(MyRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                        IsError = true;
                    }
                    if (MyDORVOTRO_Tools.GetIntValue(MyRow["Item type"].ToString()) == 1 && MyDORVOTRO_Tools.GetIntValue(MyRow["OA_AccountsID"].ToString()) == 0)
                    {
                        ActiveDatabase.ErrorAdd(51155, "", TransactionsID_AndManagerialEntryIndexMessage(MyRow,"<T>Balance cost parent account</T>"), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                        IsError = true;
                    }
                    if (MyDORVOTRO_Tools.GetBooleanValue(MyRow["Has a double registration unit"].ToString()) && MyDORVOTRO_Tools.GetDoubleValue(MyRow["Quantity"].ToString(), 8) != 0 && MyDORVOTRO_Tools.GetDoubleValue(MyRow["Quantity in register unit"].ToString(), 8) == 0)
                    {
                        ActiveDatabase.ErrorAdd(51246, "", "<T>Item has a double registration unit.</T>\n<T>Item</T> [" + MyRow["Code"] + "]" + MyRow["Item"] + TransactionsID_AndEntryIndexMessage(MyRow), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                        IsError = true;
                    }
                }
            }

            if (IsError) return false;

            IsError = false;
            if (_OA_CostCentreID < 1) {
                ActiveDatabase.ErrorAdd(51155, "", TransactionsIDMessage("<T>Cost centre from</T>\n OA_CostCentreID=0."), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                IsError = true;
            }
            if (_ToOA_CostCentreID < 1)
            {
                ActiveDatabase.ErrorAdd(51155, "", TransactionsIDMessage("<T>Cost centre to</T>\n ToOA_CostCentreID=0."), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor", 0);
                IsError = true;
            }

            if (IsError) return false;
            return true;
        }

        /// <summary>
        /// Message prefix plus the document ID when saved; the prefix gets a line break of its own
        /// only when it is given.
        /// </summary>
        private string TransactionsIDMessage(string PrefixString = "")
        {
            return (PrefixString == "" ? "" : PrefixString + "\n") + (_ID == 0 ? "" : "OA_TransactionsID [" + _ID + "] ");
        }

        /// <summary>
        /// Row message listing the 1-based row number, the stored entry ID when present and the
        /// document ID when saved.
        /// </summary>
        private string TransactionsID_AndManagerialEntryIndexMessage(DataRow CurrentRow, string PrefixString="")
        {
            int index = CurrentRow.Table.Rows.IndexOf(CurrentRow) + 1;

            return "\n<T>Row number</T> [" + index.ToString() + "]" + (MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ManagerialEntriesID"].ToString()) == 0 ? "" : " OA_ManagerialEntriesID [" + CurrentRow["OA_ManagerialEntriesID"]+ "]") + (_ID == 0 ? "" : " OA_TransactionsID [" + _ID + "] ");
        }


        //Tools-------------------------------------
        public void ResetPrices(int NewOA_SalePriceTypesID, SalePriceChangingReasonENUM pSalePriceChangingReason)
        {
            // Listeners are asked only when there are rows to reprice; a cancel leaves both the
            // prices and _OA_SalePriceTypesID as they were (the property setters have already
            // stored the type themselves).
            if ((BeforeTransferResetPrices!= null) && (ItemsView.Rows.Count!=0))
            {
                Boolean Cancel = false;               
                BeforeTransferResetPricesEventArgs e = new BeforeTransferResetPricesEventArgs(Cancel, pSalePriceChangingReason);
                OnBeforeTransferResetPrices(e);
                if (e.Cancel) return;
            }
    
            SalePriceChangingLastReason = pSalePriceChangingReason;
            _OA_SalePriceTypesID = NewOA_SalePriceTypesID;

            // Each row's item and unit are assigned again so that the column handlers recalculate
            // the price. The unit is read before the item is reassigned, because SetOA_ItemsID
            // resets the unit to the item default; assigning the saved unit afterwards restores it
            // and prices the row for it.
            int OA_StockUnitsID;
            foreach (DataRow MyRow in ItemsView.Rows)
            {
                OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(MyRow["OA_StockUnitsID"].ToString());
                MyRow["OA_ItemsID"] = MyDORVOTRO_Tools.GetIntValue(MyRow["OA_ItemsID"].ToString());
                MyRow["OA_StockUnitsID"] = OA_StockUnitsID;
            }
            CalculateTotals();
        }

        //-------------
        public Boolean SetWaybill(DataBase pActiveDatabase, int OA_TransactionsID, int RS_Waybill_ID, string RS_Waybill_Number)
        {
            // Writes the waybill link straight to the stored transaction without loading it, and
            // returns false when no row has that ID. Uses the DataBase passed in, not
            // ActiveDatabase.
            string Check = MyDORVOTRO_Tools.GetValue("[OA_TransactionsID]", "[OA_Transactions]", " WHERE [OA_TransactionsID]=" + OA_TransactionsID, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            if (Check == "") return false;
            return MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Transactions] SET [RS_Waybill_ID]=" + RS_Waybill_ID + ",[RS_Waybill_Number]=N'" + RS_Waybill_Number.Replace("'", "''") + "' WHERE [OA_TransactionsID]=" + OA_TransactionsID, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, true, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
        }
        /// <summary>
        /// Same pattern as SetWaybill for the tax document link.
        /// </summary>
        public Boolean SetTaxDocument(DataBase pActiveDatabase, int OA_TransactionsID, int RS_TaxDocument_ID, string RS_TaxDocument_Number)
        {
            string Check = MyDORVOTRO_Tools.GetValue("[OA_TransactionsID]", "[OA_Transactions]", " WHERE [OA_TransactionsID]=" + OA_TransactionsID, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            if (Check == "") return false;
            return MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Transactions] SET [RS_TaxDocument_ID]=" + RS_TaxDocument_ID + ",[RS_TaxDocument_Number]=N'" + RS_TaxDocument_Number.Replace("'", "''") + "' WHERE [OA_TransactionsID]=" + OA_TransactionsID, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, true, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
        }

        /// <summary>
        /// Value matched against OA_TransactionTypes.GUID to find the transaction type of transfer
        /// operations; ForceGetProperties also replaces it inside the view declaration.
        /// </summary>
        private string GUID = "FD27857F-2AA4-45E6-9C51-C6DF6284D0B9";
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Header working row: WorkingDataTable[0] after a load, written by SetProperties.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();
        Parameters MyParameters = new Parameters();

        /// <summary>
        /// ItemsView is the editable item grid with the handlers attached; ItemsDataTable holds the
        /// stored OA_ManagerialEntries rows that Fill_ItemsDataTable brings in line with it before
        /// saving.
        /// </summary>
        public DataTable ItemsView = new DataTable();
        public DataTable ItemsDataTable = new DataTable();
        /// <summary>
        /// When false, only Item type 1 rows read balances in
        /// ChangeFixedAssetQuantityAndCommodityStock.
        /// </summary>
        public Boolean FillStockOfGoods=true;

        private AccountBalances MyAccountBalances = new AccountBalances();
        /// <summary>
        /// Balance query parameters (date, cost centres, currencies, cost units) shared by the
        /// stock refresh and the entry builder.
        /// </summary>
        private DPCCstruct MyDPCCstruct = new DPCCstruct();
        /// <summary>
        /// Filled by MyAccountBalances.ListFillData and then filtered by cost centre; each call
        /// replaces its contents.
        /// </summary>
        private DataTable AccountDatatable = new DataTable();
        Account MyAccount = new Account();
        private Currency MyCurrency = new Currency();
        private Item MyItem = new Item();
        private FixedAssets MyFixedAssets = new FixedAssets();

        /// <summary>
        /// The view, table and key names are public fields, so callers can change them; every query
        /// built in this class reads them.
        /// </summary>
        public string ViewName = "ViewOA_TransferOperations";
        public string TableName = "OA_Transactions";
        public string IDFieldName = "OA_TransactionsID";
        /// <summary>
        /// Accounting transaction sharing this document's ID and OA_TransactionTypes row; Update
        /// saves it first and RealDelete removes it last.
        /// </summary>
        public Transaction BOTransaction = new Transaction();
        private DebitorCreditor MyDebitorCreditor = new DebitorCreditor();

        /// <summary>
        /// Header columns read into slot 0 and written back by SetProperties; a column set there
        /// must appear in this list.
        /// </summary>
        private string SQLSelectForUpdate = "SELECT [OA_TransactionsID],[OA_TransactionTypesID],[DocumentDate],[IsStartBalance],[DocumentComment],[NumericDocumentNumber],[DocumentNumber],[OA_CostCentreID],[ToOA_CostCentreID]," +
                                            "[RS_Waybill_ID],[RS_Waybill_Number],[RS_TaxDocument_ID],[RS_TaxDocument_Number],[Amount],[OA_SalePriceTypesID],[OA_StatusID] FROM OA_Transactions";
        Owner MyOwner = new Owner();
        Tools MyTools = new Tools();
    }
}
