/*
 * Manages one manufacturing planning record: a header row for the product to make and a bill of
 * materials (BOM) of material lines, each with quantities, a purchase price, VAT and currency
 * equivalents. AddNew, Get, GetByID and Delete store the database and record ID, and then
 * GetProperties reads seven query descriptors into WorkingDataTable, copies header values into
 * private fields and hooks handlers onto the BOM view table. Edits to BOM view cells pass through
 * OnColumnChanging, which recalculates dependent columns; the SecondSetValue flag stops those
 * writes from re-entering the handler. Update writes the fields into the header row and copies the
 * view into the updatable BOM table before saving both in one transaction. The list methods use
 * separate descriptor arrays, and property setters that query need ActiveDatabase to have been set
 * by one of the loading calls first.
 */
using System;
using System.Data;
using GalmeBex;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace OA_BusinessObject
{
    /// <summary>
    /// Each instance holds state for one record, plus the last list read, between calls. Its BOM
    /// view table carries this object's event handlers until Dispose removes them.
    /// </summary>
    [ComVisibleAttribute(true)]
    public class ManufacturingPlanning : IDisposable
    {
        /// <summary>
        /// GenerateVATRate returns this rate when the owner, item and orderer VAT types all match
        /// its zero or minus-one test, and returns 0 otherwise.
        /// </summary>
        private const int VATRate = 18;

        #region IDisposable Implementation
        /// <summary>
        /// Runs the disposing path, then suppresses finalization. After this, the three helper
        /// objects are disposed, so the instance should not be loaded again.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Cleanup happens only when disposing is true. The BOM view handlers are removed first, so
        /// the table no longer reaches this object through its events. Then the table references
        /// are dropped and the helpers are disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (ManufacturingPlanningBOMView != null)
                {
                    // The same three methods that GetProperties subscribes are removed here, so
                    // removal matches that subscription.
                    ManufacturingPlanningBOMView.ColumnChanging -= OnColumnChanging;
                    ManufacturingPlanningBOMView.TableNewRow -= OnTableNewRow;
                    ManufacturingPlanningBOMView.RowDeleted -= OnRowDeleting;
                }

                // Only the references are cleared here; the DataTable objects themselves are not
                // disposed.
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTable_ = null;
                DataTableView = null;

                ListDataSet = null;
                MyORIS_Tools.Dispose();
                MyBoTools.Dispose();
                MyCurrency.Dispose();

            }
        }
        #endregion IDisposable Implementation

        #region public variables

        /// <summary>
        /// These helper instances are created with the object and shared by every method below.
        /// They run the database reads and writes, provide server time and look up currency rates.
        /// Dispose releases all three.
        /// </summary>
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        Tools MyBoTools = new Tools();
        Currency MyCurrency = new Currency();
        
        #endregion public variables

        #region private variables

        /// <summary>
        /// After GetProperties, DataTable_ holds the updatable header table (working table 0),
        /// whose Rows[0] SetProperties writes into. DataTableView holds the read-only view row
        /// (working table 1) with joined display columns such as product and orderer names.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableView = new DataTable();
        /// <summary>
        /// The BOM view is the table that callers edit; its column names contain display spaces,
        /// and its events are handled below. The BOM data table is the updatable table that
        /// Fill_ManufacturingPlanningBOMDataTable syncs from the view just before each save.
        /// </summary>
        public DataTable ManufacturingPlanningBOMView = new DataTable();
        public DataTable ManufacturingPlanningBOMDataTable = new DataTable();

        /// <summary>
        /// Used to load a material's item data in SetOA_ItemsID and to ask for the rate between two
        /// stock units, for both the product and its BOM lines.
        /// </summary>
        private Item MyItem = new Item();

        #endregion private variables

        #region property variables

        private ItemTypeENUM _ItemType;
        /// <summary>
        /// These backing fields are reset by ClearPublicVariables and loaded from the view and
        /// table rows in GetProperties. Several property setters replace whole groups of them at
        /// once after a database lookup.
        /// </summary>
        private Int32 _ID;
        private Int32 _OA_ItemsID;
        private string _Code;
        private string _Name;
        private Int32 _OA_StockUnitsID;
        /// <summary>
        /// Holds the item's own stock unit, kept apart from _OA_StockUnitsID (the unit chosen on
        /// this record). This lets CorrectProductQuantity ask for the rate between the two.
        /// </summary>
        private Int32 _OA_StockUnitsIDItem;
        private string _Unit;
        private string _RegisterUnit;
        /// <summary>
        /// The setters keep QuantityInRegisterUnit = Quantity * StockRegisterRate. For example, a
        /// quantity of 4 at a rate of 0.5 gives 2 in the register unit.
        /// </summary>
        private Double _StockRegisterRate;
        private Double _QuantityInRegisterUnit;
        private Int32 _OwnerVATType;
        private Int32 _OA_StatusID;
        private string _Status;

        private Double _Quantity;
        /// <summary>
        /// A public field that SetProperties copies into the header row's Comment column and
        /// GetProperties reads back on update.
        /// </summary>
        public String Comment;

        /// <summary>
        /// This order group is filled as a whole by the OA_ManufacturingPlanningOrderID or
        /// PlanningOrderDocumentNumber setter, or from the view row in GetProperties. _OrderDate is
        /// the date used for every currency rate lookup on the BOM.
        /// </summary>
        private DateTime _OrderDate;
        private Int32 _OrderNumber;
        private Int32 _OA_DebitorCreditorID;
        private string _OrdererCode;
        private string _Orderer;
        private Int32 _OrdererVATType;
        private Int32 _OA_ManufacturingPlanningOrderID;

        #endregion property variables

        //DataBase Owner
        private DataBase ActiveDatabase;

        #region property definitions

        /// <summary>
        /// The getter returns the cached value. The setter ignores the assigned value: it re-reads
        /// VATType from the first OA_Parameters row and leaves 0 if the table has no rows.
        /// </summary>
        public Int32 OwnerVATType
        {
            get { return _OwnerVATType; }
            set
            {
                // Reset before the query, so a missing parameters row leaves 0 instead of the
                // previous value.
                _OwnerVATType = 0;
                DataTable RuleDataTable = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [VATType] FROM [OA_Parameters]",
                                                       RuleDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                       ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (RuleDataTable.Rows.Count > 0)
                {
                    _OwnerVATType = MyORIS_Tools.GetIntValue(RuleDataTable.Rows[0]["VATType"].ToString());
                }
                RuleDataTable = null;
            }
        }

        public Int32 ID
        {
            get { return _ID; }
        }

        public string Code
        {
            get { return _Code; }
        }

        public string Name
        {
            get { return _Name; }
        }
        /// <summary>
        /// The setter accepts a status ID only if OA_Status has a row for it, and then stores both
        /// the ID and its name. An unknown ID clears both fields, and error 51190 is logged unless
        /// the value was 0, so 0 is the silent way to clear the status.
        /// </summary>
        public Int32 OA_StatusID
        {
            get { return _OA_StatusID; }
            set
            {
                DataTable RuleDataTable = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_Status] WHERE [OA_StatusID]=" + value.ToString(), RuleDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (RuleDataTable.Rows.Count > 0)
                {
                    _OA_StatusID = value;
                    // The name is taken from the database row, so Status always matches the ID
                    // stored here.
                    _Status = RuleDataTable.Rows[0]["Name"].ToString();
                }
                else
                {
                    _OA_StatusID = 0;
                    _Status = "";
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " [OA_StatusID]=" + value.ToString(), 
                            MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
                RuleDataTable = null;
            }
        }

        /// <summary>
        /// Reverse of OA_StatusID: finds the ID by name. Single quotes are doubled so the name
        /// stays inside the N'...' literal; for example, O'Neil becomes O''Neil.
        /// </summary>
        public string Status
        {
            get { return _Status; }
            set
            {
                DataTable RuleDataTable = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_StatusID] FROM [OA_Status] WHERE [Name]=N'" + value.Replace("'", "''") + "'", RuleDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (RuleDataTable.Rows.Count > 0)
                {
                    _OA_StatusID = MyORIS_Tools.GetIntValue(RuleDataTable.Rows[0]["OA_StatusID"].ToString());
                    _Status = value;
                }
                else
                {
                    // This assigns the property, not the field, so the OA_StatusID setter runs its
                    // lookup for 0. It clears both fields and logs nothing, since its value is 0;
                    // the error for the unknown name is logged just below.
                    OA_StatusID = 0;
                    _Status = "";
                    if (value != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Status</T>=[" + value + "]",
                            MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
                RuleDataTable = null;
            }
        }

        /// <summary>
        /// Every product field is cleared first, so an unknown item ID leaves item 0, an empty
        /// code, name and unit, and a rate of 1. Unlike the unit setters, this one does not call
        /// CorrectProductQuantity.
        /// </summary>
        public Int32 OA_ItemsID
        {
            get { return _OA_ItemsID; }
            set
            {
                _OA_ItemsID = 0;
                _Code = "";
                _Name = "";
                _OA_StockUnitsID = 0;
                _OA_StockUnitsIDItem = 0;
                _Unit = "";
                _RegisterUnit = "";
                _StockRegisterRate = 1;
                // With the rate reset to 1, the register-unit quantity equals the quantity; for
                // example, a quantity of 5 gives 5.
                _QuantityInRegisterUnit = _Quantity;
                DataTable RuleDataTable = new DataTable();
                // The RIGHT JOIN keeps the item row even when its stock unit row is missing; Unit
                // then reads back as an empty string from DBNull.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_Items].[Code],[OA_Items].[Name],[OA_Items].[OA_StockUnitsID],[OA_StockUnits].[Unit] FROM [OA_StockUnits] RIGHT JOIN [OA_Items] ON [OA_StockUnits].[OA_StockUnitsID]=[OA_Items].[OA_StockUnitsID] WHERE [OA_ItemsID]=" + value,
                                                       RuleDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (RuleDataTable.Rows.Count > 0)
                {
                    _OA_ItemsID = value;
                    _Code = RuleDataTable.Rows[0]["Code"].ToString();
                    _Name = RuleDataTable.Rows[0]["Name"].ToString();
                    _OA_StockUnitsID = MyORIS_Tools.GetIntValue(RuleDataTable.Rows[0]["OA_StockUnitsID"].ToString());
                    // On a hit, both the chosen unit and the item's own unit are set to the item's
                    // stock unit. RegisterUnit copies Unit, so the record starts in the item's own
                    // unit at rate 1.
                    _OA_StockUnitsIDItem = MyORIS_Tools.GetIntValue(RuleDataTable.Rows[0]["OA_StockUnitsID"].ToString());
                    _StockRegisterRate = 1;
                    _Unit = RuleDataTable.Rows[0]["Unit"].ToString();
                    _RegisterUnit = _Unit;
                }
                RuleDataTable = null;
            }
        }

        public Int32 OA_StockUnitsIDItem
        {
            get { return _OA_StockUnitsIDItem; }
        }

        public string RegisterUnit
        {
            get { return _RegisterUnit; }
        }


        /// <summary>
        /// Setting the rate recomputes the register-unit quantity from the current quantity; for
        /// example, 10 * 2.5 gives 25.
        /// </summary>
        public Double StockRegisterRate
        {
            get { return _StockRegisterRate; }
            set
            {
                _StockRegisterRate = value;
                _QuantityInRegisterUnit = _Quantity * _StockRegisterRate;
            }
        }

        /// <summary>
        /// The ID is stored before the lookup, so an unknown ID keeps that ID with an empty Unit.
        /// It then returns before CorrectProductQuantity, which leaves the rate and register-unit
        /// quantity at their old values.
        /// </summary>
        public Int32 OA_StockUnitsID
        {
            get { return _OA_StockUnitsID; }
            set
            {
                _OA_StockUnitsID = value;
                _Unit = MyORIS_Tools.GetValue("Unit", "OA_StockUnits", "[OA_StockUnitsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (_Unit == "")
                {
                    _Unit = "";
                    return;
                }
                CorrectProductQuantity();

            }
        }

        /// <summary>
        /// Reverse of OA_StockUnitsID: looks up the unit ID by name, with quotes doubled. An
        /// unknown name gives ID 0, clears Unit and skips the recalculation.
        /// </summary>
        public string Unit
        {
            get { return _Unit; }
            set
            {
                _Unit = value;
                _OA_StockUnitsID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "[Unit]=N'" + value.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (_OA_StockUnitsID == 0)
                {
                    _Unit = "";
                    return;
                }
                CorrectProductQuantity();
            }
        }

        /// <summary>
        /// Asks the item for the rate between its own unit and the chosen unit, then rescales the
        /// register-unit quantity. For example, if the lookup returns 1000 for a quantity of 2, the
        /// register-unit quantity becomes 2000.
        /// </summary>
        private  void CorrectProductQuantity()
        {
            _StockRegisterRate = MyItem.StockRegisterRateDifference(_OA_ItemsID,
                _OA_StockUnitsIDItem, _OA_StockUnitsID, ActiveDatabase);
            _QuantityInRegisterUnit = _Quantity * _StockRegisterRate;
        }

        /// <summary>
        /// The register-unit quantity is recomputed on every assignment. BOM lines are rescaled
        /// only when the value actually changes, and only after _Quantity holds the new value,
        /// because RecalculateMaterialUsedQuantity reads _Quantity through
        /// SetQuantityForOneProduct.
        /// </summary>
        public Double Quantity
        {
            get { return _Quantity; }
            set
            {
                bool isChanged = false;
                if (_Quantity != value)
                {
                    isChanged = true;
                }
                _Quantity = value;
                _QuantityInRegisterUnit = _Quantity * _StockRegisterRate;
                if (isChanged)
                {
                    RecalculateMaterialUsedQuantity();
                }
            }
        }

        /// <summary>
        /// The rate is derived from the two quantities; for example, 30 in the register unit over a
        /// quantity of 12 gives 2.5. A quantity of 0 sets the rate to 0 instead of dividing, which
        /// for doubles would give infinity or NaN.
        /// </summary>
        public Double QuantityInRegisterUnit
        {
            get { return _QuantityInRegisterUnit; }
            set
            {
                _QuantityInRegisterUnit = value;
                if (_Quantity == 0)
                {
                    _StockRegisterRate = 0;
                    return;
                }
                _StockRegisterRate = _QuantityInRegisterUnit / _Quantity;
            }
        }

        /// <summary>
        /// All order fields are cleared first, so an unknown order ID leaves them empty and skips
        /// RecalculateRates. The RIGHT JOIN returns the order even when it has no debtor or
        /// creditor row; the orderer columns then read back empty or 0.
        /// </summary>
        public Int32 OA_ManufacturingPlanningOrderID
        {
            get { return _OA_ManufacturingPlanningOrderID; }
            set
            {
                _OA_ManufacturingPlanningOrderID = 0;
                _OrderDate = DateTime.MinValue;
                _OrderNumber = 0;
                _OA_DebitorCreditorID = 0;
                _OrdererCode = "";
                _Orderer = "";
                _OrdererVATType = 0;
                DataTable RuleDataTable = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_ManufacturingPlanningOrder].[Date],[OA_ManufacturingPlanningOrder].[NumericDocumentNumber],[OA_DebitorCreditor].[OA_DebitorCreditorID],[OA_DebitorCreditor].[Code],[OA_DebitorCreditor].[Name],[OA_DebitorCreditor].[VATType] FROM [OA_DebitorCreditor] RIGHT JOIN [OA_ManufacturingPlanningOrder] ON [OA_DebitorCreditor].[OA_DebitorCreditorID]=[OA_ManufacturingPlanningOrder].[OA_DebitorCreditorID] WHERE [OA_ManufacturingPlanningOrderID]=" + value,
                       RuleDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (RuleDataTable.Rows.Count > 0)
                {
                    _OA_ManufacturingPlanningOrderID = value;
                    _OrderDate = MyORIS_Tools.GetDateTimeValue((DateTime)RuleDataTable.Rows[0]["Date"], true);
                    _OrderNumber = MyORIS_Tools.GetIntValue(RuleDataTable.Rows[0]["NumericDocumentNumber"].ToString());
                    _OA_DebitorCreditorID = MyORIS_Tools.GetIntValue(RuleDataTable.Rows[0]["OA_DebitorCreditorID"].ToString());
                    _OrdererCode = MyORIS_Tools.GetStringValue(RuleDataTable.Rows[0]["Code"].ToString());
                    _Orderer = MyORIS_Tools.GetStringValue(RuleDataTable.Rows[0]["Name"].ToString());
                    _OrdererVATType = MyORIS_Tools.GetIntValue(RuleDataTable.Rows[0]["VATType"].ToString());
                    // Called only after _OrderDate has changed, because every non-fixed BOM rate
                    // is fetched for that date.
                    RecalculateRates();
                }
                RuleDataTable = null;
            }
        }

        /// <summary>
        /// Same as the order ID setter, but it finds the order by its numeric document number; only
        /// the first row returned is used. The getter returns the same field as OrderNumber.
        /// </summary>
        public Int32 PlanningOrderDocumentNumber
        {
            get { return _OrderNumber; }
            set
            {
                _OA_ManufacturingPlanningOrderID = 0;
                _OrderDate = DateTime.MinValue;
                _OrderNumber = 0;
                _OA_DebitorCreditorID = 0;
                _OrdererCode = "";
                _Orderer = "";
                _OrdererVATType = 0;
                DataTable RuleDataTable = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_ManufacturingPlanningOrder].[Date],[OA_ManufacturingPlanningOrder].[OA_ManufacturingPlanningOrderID],[OA_DebitorCreditor].[OA_DebitorCreditorID],[OA_DebitorCreditor].[Code],[OA_DebitorCreditor].[Name],[OA_DebitorCreditor].[VATType]  FROM [OA_DebitorCreditor] RIGHT JOIN [OA_ManufacturingPlanningOrder] ON [OA_DebitorCreditor].[OA_DebitorCreditorID]=[OA_ManufacturingPlanningOrder].[OA_DebitorCreditorID] WHERE [NumericDocumentNumber]=" + value,
                       RuleDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (RuleDataTable.Rows.Count > 0)
                {
                    _OA_ManufacturingPlanningOrderID = MyORIS_Tools.GetIntValue(RuleDataTable.Rows[0]["OA_ManufacturingPlanningOrderID"].ToString());
                    _OrderDate = MyORIS_Tools.GetDateTimeValue((DateTime)RuleDataTable.Rows[0]["Date"], true);
                    _OrderNumber = value;
                    _OA_DebitorCreditorID = MyORIS_Tools.GetIntValue(RuleDataTable.Rows[0]["OA_DebitorCreditorID"].ToString());
                    _OrdererCode = MyORIS_Tools.GetStringValue(RuleDataTable.Rows[0]["Code"].ToString());
                    _Orderer = MyORIS_Tools.GetStringValue(RuleDataTable.Rows[0]["Name"].ToString());
                    _OrdererVATType = MyORIS_Tools.GetIntValue(RuleDataTable.Rows[0]["VATType"].ToString());
                    RecalculateRates();
                }
                RuleDataTable = null;
            }
        }

        public DateTime OrderDate
        {
            get { return _OrderDate; }
        }

        public Int32 OrderNumber
        {
            get { return _OrderNumber; }
        }

        public Int32 OA_DebitorCreditorID
        {
            get { return _OA_DebitorCreditorID; }
        }

        public string OrdererCode
        {
            get { return _OrdererCode; }
        }

        public string Orderer
        {
            get { return _Orderer; }
        }

        public Int32 OrdererVATType
        {
            get { return _OrdererVATType; }
        }
        #endregion property definitions

        #region Public Properties

        /// <summary>
        /// Built only by fillAdditionalFields, when a list is read with related BOM information. It
        /// holds copies of the list tables, not the working tables themselves.
        /// </summary>
        public DataSet ListDataSet = null;


        #region Page properties

        /// <summary>
        /// Reads the paging result that the last list read stored in descriptor 0; gives 0 when the
        /// descriptor array is empty.
        /// </summary>
        public Int32 PageCount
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

        public Int32 RowCount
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

        #endregion Page properties

        #endregion Public Properties

        #region Table definitions
        /// <summary>
        /// These names build every query, permission check and error text in this class. ViewName
        /// serves reads and display, TableName serves saving, and IDFieldName is the key used in
        /// both.
        /// </summary>
        public string ViewName = "ViewOA_ManufacturingPlanning";
        public string TableName = "OA_ManufacturingPlanning";
        public string IDFieldName = "OA_ManufacturingPlanningID";
        #endregion Table definitions

        //###  List Variables  ###################################
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList; //The final saving data
        /// <summary>
        /// Holds one table per list descriptor: index 0 for the header list and index 1 for BOM
        /// view rows when related info is requested.
        /// </summary>
        private DataTable[] WorkingDataTableForList; //The working data (some part), and data used with the data role functions
        /// <summary>
        /// Passed by reference into the adapter-taking ReadDataFromDatabase overload, both for list
        /// reads and in GetItemPurchasePrice, so these fields keep whatever adapters that call
        /// leaves in them.
        /// </summary>
        private System.Data.SqlClient.SqlDataAdapter DBSqlDataAdapter;
        private System.Data.SqlServerCe.SqlCeDataAdapter DBCeSqlCeDataAdapter;

        //###  Update/Select Variables  ##########################
        public ActionTypeENUM UpdateAction; //Determines that the Get function runs like a Get or an Update
        /// <summary>
        /// Seven descriptors, built once by GetProperties and reused; their WorkingDataTable
        /// entries are indexed by the same positions.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase; //The final saving data
        private DataTable[] WorkingDataTable;

        //###  Measure Variables  ################################
        private ORIS_Tools.SaveDataToDatabasestruct[] MeasureMySaveDataToDatabaseForList; //The final saving data
        private DataTable[] MeasureWorkingDataTableForList; //The working data (some part), and data used with the data role functions

        //###  Common Variables  #################################
        private Boolean IsExternalDBTransaction;

        /// <summary>
        /// Works as a re-entry guard. OnColumnChanging returns at once while it is true, and each
        /// BOM helper sets it before writing row cells, so those writes do not start new cascades.
        /// OnColumnChanging clears it when it ends.
        /// </summary>
        public Boolean SecondSetValue = false; //This should be true if we set the data field not from the user interface

        #region List Function

        /// <summary>
        /// Convenience wrapper that returns the list without related BOM rows and without building
        /// ListDataSet.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, 
            Int32 SELECT_TOP_RecordsCount = 0, string Filter_String = "", 
            string SORT_String = "", Int32 PageNumber = 0)
        {
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber);
            return ListDataTable;
        }

        /// <summary>
        /// Stores the database, sizes the descriptor arrays to one or two entries, and sets up the
        /// view query with its top count and page number. The filter passed here is only a starting
        /// value, since ListRefresh replaces the WHERE string with the permission-filtered one.
        /// </summary>
        public Boolean ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, Int32 SELECT_TOP_RecordsCount = 0,
            string Filter_String = "", string SORT_String = "", Boolean GetRelatedTableInfo = false, Int32 PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;
            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[2];
                WorkingDataTableForList = new DataTable[2];
            }
            else
            {
                MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
                WorkingDataTableForList = new DataTable[1];
            }

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList[1].TableName = "ViewOA_ManufacturingPlanningBOM";
                MySaveDataToDatabaseForList[1].ID_FieldName = "OA_ManufacturingPlanningBOMID";
                // The related BOM rows are read for display only; this descriptor is not for
                // update.
                MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;
            }
            
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, GetRelatedTableInfo);
        }

        /// <summary>
        /// Needs the descriptor arrays built by ListFillData, so it can be called again later only
        /// to re-sort or re-filter the same list. When related info is requested, the BOM rows are
        /// limited to the headers that pass the same filter.
        /// </summary>
        public Boolean ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, Boolean GetRelatedTableInfo = false)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                // A condition that is never true returns no rows but still gives the list its
                // columns.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // GetViewPermission combines the caller's filter with the current user's
                // permission filter for this view.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }
            if (GetRelatedTableInfo)
            {
                if (ActiveDatabase.isDBCompactEdition)
                {
                    // On the compact edition, the view's stored SQL text from OA_Views is inlined
                    // as a derived table aliased with the view's name, in place of selecting from
                    // the view.
                    Object tmpObj = MyORIS_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'",
                        ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM (" + tmpObj.ToString() + ") AS " + ViewName + " " + MyORIS_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                else
                {
                    // The result takes the form WHERE OA_ManufacturingPlanningID IN (SELECT
                    // OA_ManufacturingPlanningID FROM ViewOA_ManufacturingPlanning plus the glued
                    // header condition), so BOM rows follow exactly the listed headers.
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName + " " + MyORIS_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                // BOM rows are sorted by header ID, so the lines of one planning record come out
                // together.
                MySaveDataToDatabaseForList[1].ORDERBY_String = MyORIS_Tools.GlueORDERBY(IDFieldName);
            }

            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection,
               ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans,
               ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // After logging, the read is repeated with a false condition and no ordering, so
                // the caller still gets an empty table with the right columns. The method then
                // returns false.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
                    MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "ListRefresh", "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection,
                    ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans,
                    ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                { }
                return false;
            }
            // The caller receives the working table itself, not a copy.
            ListDataTable = WorkingDataTableForList[0];
            if (GetRelatedTableInfo)
            {
                fillAdditionalFields(ref ListDataTable);
            }
            return true;
        }

        /// <summary>
        /// Names the two working tables and adds copies of them into a new DataSet, so later list
        /// reads do not change the set a caller already holds.
        /// </summary>
        private void fillAdditionalFields(ref DataTable ListDataTable)
        {
            ListDataSet = new DataSet();
            WorkingDataTableForList[0].TableName = "ManufacturingPlanning";
            WorkingDataTableForList[1].TableName = "ManufacturingPlanningBOM";
            ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy());
        }

        /// <summary>
        /// Refreshes one row of a list table by its ID, using the database passed in rather than
        /// the stored one. The key column is the class's IDFieldName.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, Int32 ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans,
                ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// Get and GetByID behave the same: they load an existing record for update. With
        /// pIgnoreError true, a missing record returns false without logging error 51051.
        /// </summary>
        public Boolean Get(Int32 pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, 0, pIgnoreError);
        }

        public Boolean GetByID(Int32 pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, 0, pIgnoreError);
        }

        #endregion List Function

        #region Object Function

        /// <summary>
        /// Central loader. It clears the fields, checks read permission, builds seven descriptors
        /// (header table, header view, BOM table, BOM view, design product, design BOM, parameters)
        /// and reads them all. It then maps the results, hooks the BOM handlers, loads fields and,
        /// when a design ID is given, imports it.
        /// </summary>
        private Boolean GetProperties(ActionTypeENUM pUpdateAction, Int32 OA_ManufacturingDesignID = 0, Boolean pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;
            // Clearing comes first, so a failed or missing load leaves defaults (quantity 1, rate
            // 1) instead of the previous record's values.
            ClearPublicVariables();

            // Returns false without logging an error when the table is not readable.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName)) return false;

            #region Query preparing

            if (MySaveDataToDatabase == null)
            {
                MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[7];
                WorkingDataTable = new DataTable[7];
            }
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // The ID is written into each WHERE string; for example, _ID 42 gives WHERE
            // OA_ManufacturingPlanningID = 42. AddNew uses 0.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableName = ViewName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            MySaveDataToDatabase[2].TableName = "OA_ManufacturingPlanningBOM";
            MySaveDataToDatabase[2].ID_FieldName = "OA_ManufacturingPlanningBOMID";
            MySaveDataToDatabase[2].ORDERBY_String = "OA_ManufacturingPlanningBOMID";
            MySaveDataToDatabase[2].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;

            MySaveDataToDatabase[3].TableName = "ViewOA_ManufacturingPlanningBOM";
            MySaveDataToDatabase[3].ID_FieldName = "OA_ManufacturingPlanningBOMID";
            MySaveDataToDatabase[3].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;

            // when we generate a new ManufacturingPlanning from a Design
            MySaveDataToDatabase[4].TableName = "ViewOA_ManufacturingDesign";
            // Without a design, the ID is 0 and the query still runs; its rows are used only when
            // the design ID is non-zero.
            MySaveDataToDatabase[4].WHERE_String = "WHERE [OA_ManufacturingDesignID] = " + OA_ManufacturingDesignID;
            MySaveDataToDatabase[4].TableIsNotForUpdate = true;

            MySaveDataToDatabase[5].TableName = "ViewOA_ManufacturingDesignBOM";
            MySaveDataToDatabase[5].WHERE_String = "WHERE [OA_ManufacturingDesignID] = " + OA_ManufacturingDesignID;
            MySaveDataToDatabase[5].TableIsNotForUpdate = true;
            
            // Filling the VAT type from Parameters.
            MySaveDataToDatabase[6].TableName = "OA_Parameters";
            // This entry gives a full SELECT string instead of a table and WHERE pair.
            MySaveDataToDatabase[6].SQL_SELECT_String = "SELECT [VATType] FROM [OA_Parameters]";
            MySaveDataToDatabase[6].TableIsNotForUpdate = true;

            #endregion Query preparing

            // The action is passed as its hash code, which for an enum is its underlying integer
            // value.
            if (!MyORIS_Tools.ReadDataFromDatabase(UpdateAction.GetHashCode(), MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection,
                ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
                    MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            // These indexes must stay in step with the descriptor order above; moving an entry
            // would load the wrong table into each field.
            DataTable_ = WorkingDataTable[0];
            DataTableView = WorkingDataTable[1];
            ManufacturingPlanningBOMDataTable = WorkingDataTable[2];
            ManufacturingPlanningBOMView = WorkingDataTable[3];

            // The handlers are attached to the BOM view table that this read returned; Dispose
            // detaches them from whichever table the field then holds.
            ManufacturingPlanningBOMView.ColumnChanging += OnColumnChanging;
            ManufacturingPlanningBOMView.TableNewRow += OnTableNewRow;
            ManufacturingPlanningBOMView.RowDeleted += OnRowDeleting;

            // A missing row counts as an error only for a non-insert load of a non-zero ID. The
            // error is logged only when pIgnoreError is false, but the method returns false in
            // both cases.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0 && _ID != 0)
            {
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "",
                        ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                        GetType().Name, "GetProperties", "JaldaDor", 0);
                }
                return false;
            }

            // Only an update load copies record values; insert and delete loads keep the defaults
            // from ClearPublicVariables.
            if (UpdateAction == ActionTypeENUM.ActionType_Update)
            {
                if (DataTableView.Rows.Count != 0)
                {
                    // The view row supplies product, unit, order and status display values. The
                    // table row below then replaces _ID, _OA_StockUnitsID, the quantities and the
                    // rate with the stored values, while _OA_StockUnitsIDItem and _RegisterUnit
                    // keep the view's unit.
                    _OA_ItemsID = MyORIS_Tools.GetIntValue(DataTableView.Rows[0]["OA_ItemsID"].ToString().Trim());
                    _Code = MyORIS_Tools.GetStringValue(DataTableView.Rows[0]["Code"].ToString());
                    _Name = MyORIS_Tools.GetStringValue(DataTableView.Rows[0]["Product name"].ToString());
                    _OA_StockUnitsID = MyORIS_Tools.GetIntValue(DataTableView.Rows[0]["OA_StockUnitsID"].ToString());
                    _OA_StockUnitsIDItem = MyORIS_Tools.GetIntValue(DataTableView.Rows[0]["OA_StockUnitsID"].ToString());
                    _StockRegisterRate = 1;
                    _Unit = MyORIS_Tools.GetStringValue(DataTableView.Rows[0]["Unit"].ToString());
                    _RegisterUnit = _Unit;
                    _OA_ManufacturingPlanningOrderID = MyORIS_Tools.GetIntValue(DataTableView.Rows[0]["OA_ManufacturingPlanningOrderID"].ToString());
                    // The date is read only when it is not DBNull; otherwise it stays
                    // DateTime.MinValue from the reset.
                    if (!System.DBNull.Value.Equals(DataTableView.Rows[0]["Planning order date"])) _OrderDate = MyORIS_Tools.GetDateTimeValue((DateTime)DataTableView.Rows[0]["Planning order date"], true);
                    _OrderNumber = MyORIS_Tools.GetIntValue(DataTableView.Rows[0]["Planning order document number"].ToString());
                    _OA_DebitorCreditorID = MyORIS_Tools.GetIntValue(DataTableView.Rows[0]["OA_DebitorCreditorID"].ToString());
                    _OrdererCode = MyORIS_Tools.GetStringValue(DataTableView.Rows[0]["Orderer code"].ToString());
                    _Orderer = MyORIS_Tools.GetStringValue(DataTableView.Rows[0]["Orderer"].ToString());
                    _OrdererVATType = MyORIS_Tools.GetIntValue(DataTableView.Rows[0]["Orderer VAT type"].ToString());

                    _Status = MyORIS_Tools.GetStringValue(DataTableView.Rows[0]["Status"].ToString());

                }
                if (DataTable_.Rows.Count != 0)
                {
                    _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                    _OA_StockUnitsID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_StockUnitsID"].ToString().Trim());
                    _Quantity = MyORIS_Tools.GetDoubleValue(DataTable_.Rows[0]["Quantity"].ToString().Trim(), 8);
                    _QuantityInRegisterUnit = MyORIS_Tools.GetDoubleValue(DataTable_.Rows[0]["QuantityInRegisterUnit"].ToString(), 8);
                    _StockRegisterRate = MyORIS_Tools.GetDoubleValue(DataTable_.Rows[0]["StockRegisterRate"].ToString().Trim(), 8);
                    Comment = MyORIS_Tools.GetStringValue(DataTable_.Rows[0]["Comment"].ToString());
                    _OA_StatusID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_StatusID"].ToString());


                }
            }
            // The owner VAT type is loaded for every action, because GenerateVATRate needs it for
            // new BOM lines on inserts too.
            if (WorkingDataTable[6].Rows.Count != 0)
            {
                _OwnerVATType = MyORIS_Tools.GetIntValue(WorkingDataTable[6].Rows[0]["VATType"].ToString());
            }

            // The import runs after the BOM view is mapped and its handlers are attached, so
            // imported lines get defaults from OnTableNewRow.
            if (OA_ManufacturingDesignID != 0)
            {
                ImportResourcesFromDesign(WorkingDataTable[4], WorkingDataTable[5]);
            }


            return true;
        }

        /// <summary>
        /// The guard is raised so the rate and equivalent writes do not trigger OnColumnChanging
        /// cascades. Only lines whose rate is not fixed get a new rate for their currency at the
        /// order date; for example, an amount of 200 at a new rate of 1.5 becomes an equivalent of
        /// 300.
        /// </summary>
        private void RecalculateRates()
        {
            SecondSetValue = true;
            foreach (DataRow ManufacturingPlanningBOMRow in ManufacturingPlanningBOMView.Rows)
            {
                if (!MyORIS_Tools.GetBooleanValue(ManufacturingPlanningBOMRow["Purchase rate is fixed"].ToString()))
                {
                    MyCurrency.GetRate(MyORIS_Tools.GetIntValue(ManufacturingPlanningBOMRow["OA_CurrenciesID"].ToString()), _OrderDate, ActiveDatabase);
                    ManufacturingPlanningBOMRow["Purchase rate"] = MyCurrency.Rate;
                    ManufacturingPlanningBOMRow["Purchase rate2"] = MyCurrency.Rate2;
                    ReSetPurchaseequivalent(ManufacturingPlanningBOMRow);
                    ReSetPurchaseequivalent2(ManufacturingPlanningBOMRow);
                }
            }
            SecondSetValue = false;
        }

        /// <summary>
        /// Product values come from the design's first row. OA_ItemsID and Quantity go through
        /// their setters, and the rest are written straight into fields without recalculation.
        /// Setting the product before adding the BOM lines means the Quantity setter rescales only
        /// lines that already exist. Each design BOM line copies eight columns; prices are not
        /// copied.
        /// </summary>
        public void ImportResourcesFromDesign(DataTable ProductFromDesign, DataTable BOMFromDesign)
        {
            if (ProductFromDesign.Rows.Count > 0)
            {
                OA_ItemsID = MyORIS_Tools.GetIntValue(ProductFromDesign.Rows[0]["OA_ItemsID"].ToString().Trim());
                _Code = MyORIS_Tools.GetStringValue(ProductFromDesign.Rows[0]["Code"].ToString());
                _Name = MyORIS_Tools.GetStringValue(ProductFromDesign.Rows[0]["Product name"].ToString());
                _OA_StockUnitsID = MyORIS_Tools.GetIntValue(ProductFromDesign.Rows[0]["OA_StockUnitsID"].ToString());
                _Unit = MyORIS_Tools.GetStringValue(ProductFromDesign.Rows[0]["Unit"].ToString());
                Quantity = MyORIS_Tools.GetDoubleValue(ProductFromDesign.Rows[0]["Quantity"].ToString().Trim(), 8);
            }

            for (int i = 0; i < BOMFromDesign.Rows.Count; i++)
            {
                // NewRow raises TableNewRow, so each line gets its sequence number, VAT rate and
                // currency defaults before the design values are copied in.
                DataRow NewRow = ManufacturingPlanningBOMView.NewRow();
                NewRow["OA_ItemsID"] = BOMFromDesign.Rows[i]["OA_ItemsID"];
                NewRow["Code"] = BOMFromDesign.Rows[i]["Code"];
                NewRow["Material name"] = BOMFromDesign.Rows[i]["Material name"];
                NewRow["OA_StockUnitsID"] = BOMFromDesign.Rows[i]["OA_StockUnitsID"];
                NewRow["Unit"] = BOMFromDesign.Rows[i]["Unit"];
                NewRow["Quantity"] = BOMFromDesign.Rows[i]["Quantity"];
                NewRow["OA_CostDriverID"] = BOMFromDesign.Rows[i]["OA_CostDriverID"];
                NewRow["Is a scrap"] = BOMFromDesign.Rows[i]["Is a scrap"];
                ManufacturingPlanningBOMView.Rows.Add(NewRow);
            }
        }

        /// <summary>
        /// Prepares a new record with ID 0 and the insert action; a non-zero design ID pre-fills
        /// the product and BOM from that design.
        /// </summary>
        public Boolean AddNew(DataBase pActiveDataBase, Int32 OA_ManufacturingDesignID = 0)
        {
            ActiveDatabase = pActiveDataBase;
            _ID = 0;
            return GetProperties(ActionTypeENUM.ActionType_Insert, OA_ManufacturingDesignID);
        }

        /// <summary>
        /// Quantity, rate and register-unit quantity all default to 1, so a fresh record starts
        /// consistent: 1 * 1 = 1.
        /// </summary>
        private void ClearPublicVariables()
        {
            _OA_ItemsID = 0;
            _OA_StockUnitsID = 0;
            _Unit = "";
            _Code = "";
            _Name = "";
            _Quantity = 1;
            _StockRegisterRate = 1;
            _QuantityInRegisterUnit = 1;
            Comment = "";
            _OA_StatusID = 0;
            _Status = "";
            _OA_ManufacturingPlanningOrderID = 0;
            _OrderDate = DateTime.MinValue;
            _OrderNumber = 0;
            _OA_DebitorCreditorID = 0;
            _OrdererCode = "";
            _Orderer = "";
            _OrdererVATType = 0;

            _OwnerVATType = 0;

        }

        /// <summary>
        /// Copies the fields into Rows[0] of the header table, so that row must exist. A zero
        /// foreign key ID is written as DBNull, so the column is stored as null instead of 0.
        /// </summary>
        private void SetProperties()
        {
            if (_OA_ItemsID == 0)
            {
                DataTable_.Rows[0]["OA_ItemsID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_ItemsID"] = _OA_ItemsID;
            }
            if (_OA_StockUnitsID == 0)
            {
                DataTable_.Rows[0]["OA_StockUnitsID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_StockUnitsID"] = _OA_StockUnitsID;
            }
            if (_OA_ManufacturingPlanningOrderID == 0)
            {
                DataTable_.Rows[0]["OA_ManufacturingPlanningOrderID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_ManufacturingPlanningOrderID"] = _OA_ManufacturingPlanningOrderID;
            }
            DataTable_.Rows[0]["Quantity"] = _Quantity;
            DataTable_.Rows[0]["QuantityInRegisterUnit"] = _QuantityInRegisterUnit;
            DataTable_.Rows[0]["StockRegisterRate"] = _StockRegisterRate;
            DataTable_.Rows[0]["Comment"] = Comment;

            // Reads the status through the property getter, which returns the same field.
            if (OA_StatusID == 0)
            {
                DataTable_.Rows[0]["OA_StatusID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_StatusID"] = OA_StatusID;
            }

        }

        /// <summary>
        /// The order matters. Fields are written into the row first, so the permission check sees
        /// them. The permission and license checks run before the transaction starts, so a
        /// rejection leaves no transaction open. The BOM table is synced from the view before
        /// SaveOneToManyDataToDatabase saves the header and its lines together.
        /// </summary>
        public Boolean Update(Boolean FillIDsInManufacturingPlanningBOM = false)
        {
            SetProperties();
            // May fill the header descriptor's permission WHERE string, which the save then uses.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)) return false;
            if (!CheckProperties(UpdateAction)) return false;

            Fill_ManufacturingPlanningBOMDataTable();
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans,
                ActiveDatabase.CommandTimeout);
            // A true result means success and leads to the commit; false leads to the rollback and
            // error below.
            Boolean StopUpdate = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "", MySaveDataToDatabase,
                WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            if (!StopUpdate)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription,
                    MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "Update", "MelroRo", 0);
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            // Re-reading the ID from the saved row picks up the key generated on insert.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            // Reads back the stored BOM IDs and matches lines by SequenceNumber in both tables, so
            // sequence numbers must be unique within a record. OnTableNewRow gives each new line
            // the current maximum plus 1.
            if (FillIDsInManufacturingPlanningBOM)
            {
                DataTable TempDataTable1 = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_ManufacturingPlanningBOMID],[SequenceNumber] FROM [OA_ManufacturingPlanningBOM] WHERE [" + IDFieldName + "]=" + _ID.ToString(),
            TempDataTable1, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                for (Int32 i = 0; i < TempDataTable1.Rows.Count; i++)
                {
                    Int32 RowIndex = MyORIS_Tools.FindInDataTable(ManufacturingPlanningBOMView, "SequenceNumber", TempDataTable1.Rows[i]["SequenceNumber"].ToString(), 0, false);
                    if (RowIndex != -1)
                    {
                        ManufacturingPlanningBOMView.Rows[RowIndex]["OA_ManufacturingPlanningBOMID"] = TempDataTable1.Rows[i]["OA_ManufacturingPlanningBOMID"];
                    }
                    RowIndex = MyORIS_Tools.FindInDataTable(ManufacturingPlanningBOMDataTable, "SequenceNumber", TempDataTable1.Rows[i]["SequenceNumber"].ToString(), 0, false);
                    if (RowIndex != -1)
                    {
                        ManufacturingPlanningBOMDataTable.Rows[RowIndex]["OA_ManufacturingPlanningBOMID"] = TempDataTable1.Rows[i]["OA_ManufacturingPlanningBOMID"];
                    }
                }
                // Accepting changes on the view marks the ID writes as unchanged.
                ManufacturingPlanningBOMView.AcceptChanges();
                TempDataTable1 = null;
            }
            return true;
        }

        /// <summary>
        /// Fails when the database already holds an error, or when the manufacturing license value
        /// is 0 (error 51228).
        /// </summary>
        private Boolean CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError()) return false;
            if (ActiveDatabase.LicenseManufacturing == 0)
            {
                ActiveDatabase.ErrorAdd(51228, "", "You can not use this object.", "",
                    ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "ListRefresh", "JaldaDor", 0);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Prefix for error texts; for example, ID 42 gives "OA_ManufacturingPlanningID=42"
        /// followed by a newline.
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID + "\n";
        }

        /// <summary>
        /// Returns the live view table, not a copy, so edits made through it fire this object's
        /// handlers.
        /// </summary>
        public  DataTable GetDataTableManufacturingPlanningBOM()
        {
            return ManufacturingPlanningBOMView;
        }

        #endregion Object Function

        #region Delete Function

        /// <summary>
        /// Loads the record with the delete action, which maps the tables and descriptors but does
        /// not fill fields, and then deletes it.
        /// </summary>
        public Boolean Delete(Int32 pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, 0, pIgnoreError)) return false;
            return RealDelete();
        }

        /// <summary>
        /// Repeats Update's permission, license and transaction steps with the delete action, but
        /// does not write fields or sync the BOM first.
        /// </summary>
        private Boolean RealDelete()
        {
            UpdateAction = ActionTypeENUM.ActionType_Delete;
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)) return false;
            if (ActiveDatabase.LicenseManufacturing == 0)
            {
                ActiveDatabase.ErrorAdd(51228, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                return false;
            }

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans,
                ActiveDatabase.CommandTimeout);
            Boolean StopUpdate = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase,
                WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (!StopUpdate)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription,
                    MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return true;
        }
        #endregion Delete Function

        #region BusinessObject properties

        /// <summary>
        /// Brings the updatable BOM table in line with the view in two passes. The first pass drops
        /// table rows that have no stored ID or whose ID no longer appears in the view. The second
        /// pass updates or appends one table row per view line, mapping display column names to
        /// storage names.
        /// </summary>
        public void Fill_ManufacturingPlanningBOMDataTable()
        {
            // The loop runs backwards because deleting a newly added row removes it from the
            // collection; a forward loop would skip the next row.
            for (Int32 i = ManufacturingPlanningBOMDataTable.Rows.Count - 1; i >= 0; i--)
            {
                // Reading a field of a deleted row throws, so rows already marked deleted are
                // skipped.
                if (ManufacturingPlanningBOMDataTable.Rows[i].RowState == DataRowState.Deleted) continue;
                if (MyORIS_Tools.GetIntValue(ManufacturingPlanningBOMDataTable.Rows[i]["OA_ManufacturingPlanningBOMID"].ToString()) == 0)
                {
                    // Rows without a stored ID are dropped here and rebuilt from the view in the
                    // second pass, so repeated syncs before a save do not duplicate lines.
                    ManufacturingPlanningBOMDataTable.Rows[i].Delete();
                }
                else if (MyORIS_Tools.FindInDataTable(ManufacturingPlanningBOMView, "OA_ManufacturingPlanningBOMID", ManufacturingPlanningBOMDataTable.Rows[i]["OA_ManufacturingPlanningBOMID"].ToString(), 0, false) == -1)
                {
                    ManufacturingPlanningBOMDataTable.Rows[i].Delete();
                }
            }
            Boolean NewRow = false;
            for (Int32 i = 0; i < ManufacturingPlanningBOMView.Rows.Count; i++)
            {
                NewRow = false;

                Int32 RowIndex = -1;
                //Keresem az azonosítót
                if (MyORIS_Tools.GetIntValue(ManufacturingPlanningBOMView.Rows[i]["OA_ManufacturingPlanningBOMID"].ToString()) > 0)
                {
                    RowIndex = MyORIS_Tools.FindInDataTable(ManufacturingPlanningBOMDataTable, "OA_ManufacturingPlanningBOMID", ManufacturingPlanningBOMView.Rows[i]["OA_ManufacturingPlanningBOMID"].ToString(), 0, false);
                }

                // A view line with no stored ID, or whose ID is not found in the table, becomes a
                // new table row.
                if (RowIndex == -1)
                {
                    NewRow = true;
                }

                DataRow CurrentRow; 
                if (NewRow == true)
                {
                    CurrentRow = ManufacturingPlanningBOMDataTable.NewRow();
                }
                else
                {
                    CurrentRow = ManufacturingPlanningBOMDataTable.Rows[RowIndex];
                }

                if (MyORIS_Tools.GetIntValue(ManufacturingPlanningBOMView.Rows[i]["OA_ItemsID"].ToString()) == 0)
                {
                    CurrentRow["OA_ItemsID"] = System.DBNull.Value;
                }
                else
                {
                    CurrentRow["OA_ItemsID"] = ManufacturingPlanningBOMView.Rows[i]["OA_ItemsID"];
                }
                if (MyORIS_Tools.GetIntValue(ManufacturingPlanningBOMView.Rows[i]["OA_StockUnitsID"].ToString()) == 0)
                {
                    CurrentRow["OA_StockUnitsID"] = System.DBNull.Value;
                }
                else
                {
                    CurrentRow["OA_StockUnitsID"] = ManufacturingPlanningBOMView.Rows[i]["OA_StockUnitsID"];
                }


                CurrentRow["StockRegisterRate"] = ManufacturingPlanningBOMView.Rows[i]["Stock register rate"];
                CurrentRow["QuantityInRegisterUnit"] = ManufacturingPlanningBOMView.Rows[i]["Quantity in register unit"];
                CurrentRow["QuantityForOneProduct"] = ManufacturingPlanningBOMView.Rows[i]["Quantity for one product"];

                CurrentRow["Quantity"] = ManufacturingPlanningBOMView.Rows[i]["Quantity"];
                CurrentRow["SequenceNumber"] = ManufacturingPlanningBOMView.Rows[i]["SequenceNumber"];
                if (MyORIS_Tools.GetIntValue(ManufacturingPlanningBOMView.Rows[i]["OA_CostDriverID"].ToString()) == 0)
                {
                    CurrentRow["OA_CostDriverID"] = System.DBNull.Value;
                }
                else
                {
                    CurrentRow["OA_CostDriverID"] = ManufacturingPlanningBOMView.Rows[i]["OA_CostDriverID"];
                }

                // The stored price fields are compared before they are overwritten below; once
                // copied they would always be equal. Any difference in price, amount, equivalents
                // or currency stamps the line with the server's current time.
                if (MyORIS_Tools.GetDoubleValue(CurrentRow["PurchasePrice"].ToString(), 8) != MyORIS_Tools.GetDoubleValue(ManufacturingPlanningBOMView.Rows[i]["Purchase price"].ToString(), 8)
                    || MyORIS_Tools.GetDoubleValue(CurrentRow["PurchaseAmount"].ToString(), 8) != MyORIS_Tools.GetDoubleValue(ManufacturingPlanningBOMView.Rows[i]["Purchase amount"].ToString(), 8)
                    || MyORIS_Tools.GetDoubleValue(CurrentRow["PurchaseEquivalent"].ToString(), 8) != MyORIS_Tools.GetDoubleValue(ManufacturingPlanningBOMView.Rows[i]["Purchase equivalent"].ToString(), 8)
                    || MyORIS_Tools.GetDoubleValue(CurrentRow["PurchaseEquivalent2"].ToString(), 8) != MyORIS_Tools.GetDoubleValue(ManufacturingPlanningBOMView.Rows[i]["Purchase equivalent2"].ToString(), 8)
                    || MyORIS_Tools.GetDoubleValue(CurrentRow["PurchaseEquivalentWithoutVAT"].ToString(), 8) != MyORIS_Tools.GetDoubleValue(ManufacturingPlanningBOMView.Rows[i]["Purchase equivalent without VAT"].ToString(), 8)
                    || MyORIS_Tools.GetDoubleValue(CurrentRow["PurchaseEquivalent2WithoutVAT"].ToString(), 8) != MyORIS_Tools.GetDoubleValue(ManufacturingPlanningBOMView.Rows[i]["Purchase equivalent2 without VAT"].ToString(), 8)
                    || MyORIS_Tools.GetIntValue(CurrentRow["OA_CurrenciesID"].ToString()) != MyORIS_Tools.GetIntValue(ManufacturingPlanningBOMView.Rows[i]["OA_CurrenciesID"].ToString()))
                {
                    CurrentRow["PriceLastUpdateDate"] = MyBoTools.GetServerDateTime(ActiveDatabase);
                }


                CurrentRow["PurchasePrice"] = ManufacturingPlanningBOMView.Rows[i]["Purchase price"];
                if (MyORIS_Tools.GetIntValue(ManufacturingPlanningBOMView.Rows[i]["OA_CurrenciesID"].ToString()) == 0)
                {
                    // A line with no currency is saved in the register currency.
                    CurrentRow["OA_CurrenciesID"] = ActiveDatabase.RegisterCurrenciesID;
                }
                else
                {
                    CurrentRow["OA_CurrenciesID"] = ManufacturingPlanningBOMView.Rows[i]["OA_CurrenciesID"];
                }
                CurrentRow["PurchaseRateIsFixed"] = ManufacturingPlanningBOMView.Rows[i]["Purchase rate is fixed"];
                CurrentRow["PurchaseRate"] = ManufacturingPlanningBOMView.Rows[i]["Purchase rate"];
                CurrentRow["PurchaseRate2"] = ManufacturingPlanningBOMView.Rows[i]["Purchase rate2"];

                CurrentRow["PurchaseAmount"] = ManufacturingPlanningBOMView.Rows[i]["Purchase amount"];
                CurrentRow["VATRate"] = ManufacturingPlanningBOMView.Rows[i]["VATRate"];
                CurrentRow["VAT"] = ManufacturingPlanningBOMView.Rows[i]["VAT"];
                CurrentRow["PurchaseAmountWithoutVAT"] = ManufacturingPlanningBOMView.Rows[i]["Purchase amount without VAT"];
                CurrentRow["PurchaseEquivalent"] = ManufacturingPlanningBOMView.Rows[i]["Purchase equivalent"];
                CurrentRow["PurchaseEquivalent2"] = ManufacturingPlanningBOMView.Rows[i]["Purchase equivalent2"];
                CurrentRow["PurchaseEquivalentWithoutVAT"] = ManufacturingPlanningBOMView.Rows[i]["Purchase equivalent without VAT"];
                CurrentRow["PurchaseEquivalent2WithoutVAT"] = ManufacturingPlanningBOMView.Rows[i]["Purchase equivalent2 without VAT"];
                // An unset scrap flag is stored as DBNull; a set flag is copied.
                if (!MyORIS_Tools.GetBooleanValue(ManufacturingPlanningBOMView.Rows[i]["Is a scrap"].ToString()))
                {
                    CurrentRow["IsAScrap"] = System.DBNull.Value;
                }
                else
                {
                    CurrentRow["IsAScrap"] = ManufacturingPlanningBOMView.Rows[i]["Is a scrap"];
                }

                // A new row is added only after all its columns are filled.
                if (NewRow == true)
                {
                    ManufacturingPlanningBOMDataTable.Rows.Add(CurrentRow);
                }
            }
        }
        #endregion BusinessObject properties

        #region Data events

        /// <summary>
        /// Every BOM view cell edit comes through here. When a validating helper returns false, the
        /// proposed value is replaced by the row's current value, so the cell keeps what the helper
        /// left in it. Money columns first get the scrap sign. The table applies ProposedValue
        /// after this handler returns.
        /// </summary>
        private void OnColumnChanging(object sender, DataColumnChangeEventArgs args)

        {
            // Writes made by the helpers below arrive here with the flag raised and are ignored,
            // which stops the cascades from recursing.
            if (SecondSetValue)
                return;
            try
            {
                switch (args.Column.ColumnName)
                {
                    case "OA_ItemsID":
                        if (!SetOA_ItemsID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;
                    case "OA_StockUnitsID":
                        if (!SetOA_StockUnitsID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;
                    case "Unit":
                        if (!SetUnit(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;
                    case "OA_CostDriverID":
                        if (!SetOA_CostDriverID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;
                    case "Quantity for one product":
                        if (!SetQuantityForOneProduct(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;
                    // These helpers return nothing, so the edits are never rejected.
                    case "Quantity":
                        SetQuantity(args.ProposedValue.ToString(), args.Row);
                        break;
                    case "Stock register rate":
                        SetStockRegisterRate(args.ProposedValue.ToString(), args.Row);
                        break;
                    case "Quantity in register unit":
                        SetQuantityInRegisterUnit(args.ProposedValue.ToString(), args.Row);
                        break;
                    case "Purchase price":
                        // The sign is applied before the setter, so the stored value and the
                        // recalculation use the same number; for example, 25 on a scrap line
                        // becomes -25.
                        args.ProposedValue = ReflectIsAScrap(args.ProposedValue.ToString(), args.Row); 
                        SetPurchasePrice(args.ProposedValue.ToString(), args.Row);
                        break;
                    case "OA_CurrenciesID":
                        if (!SetOA_CurrenciesID(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;
                    case "Purchase currency":
                        if (!SetCurrency(args.ProposedValue.ToString(), args.Row))
                        {
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            SecondSetValue = true;
                        }
                        break;
                    case "Purchase rate":
                        SetPurchasePurchaseRate(args.ProposedValue.ToString(), args.Row);
                        break;
                    case "Purchase rate2":
                        SetPurchasePurchaseRate2(args.ProposedValue.ToString(), args.Row);
                        break;
                    case "Purchase amount":
                        args.ProposedValue = ReflectIsAScrap(args.ProposedValue.ToString(), args.Row); 
                        SetPurchaseAmount(args.ProposedValue.ToString(), args.Row);
                        break;
                    case "VATRate":
                        SetPurchaseVATRate(args.ProposedValue.ToString(), args.Row);
                        break;
                    case "VAT":
                        args.ProposedValue = ReflectIsAScrap(args.ProposedValue.ToString(), args.Row); 
                        SetPurchaseVAT(args.ProposedValue.ToString(), args.Row);
                        break;
                    case "Purchase amount without VAT":
                        args.ProposedValue = ReflectIsAScrap(args.ProposedValue.ToString(), args.Row); 
                        SetPurchaseAmountWithoutVAT(args.ProposedValue.ToString(), args.Row);
                        break;
                    case "Purchase equivalent":
                        args.ProposedValue = ReflectIsAScrap(args.ProposedValue.ToString(), args.Row); 
                        SetPurchaseEquivalent(args.ProposedValue.ToString(),args.Row);
                        break;
                    case "Purchase equivalent without VAT":
                        args.ProposedValue = ReflectIsAScrap(args.ProposedValue.ToString(), args.Row); 
                        SetPurchaseEquivalentWithoutVAT(args.ProposedValue.ToString(), args.Row);
                        break;
                    case "Purchase equivalent2":
                        args.ProposedValue = ReflectIsAScrap(args.ProposedValue.ToString(), args.Row); 
                        SetPurchaseEquivalent2(args.ProposedValue.ToString(), args.Row);
                        break;
                    // Here only the scrap sign is applied to the proposed value.
                    case "Purchase equivalent2 without VAT":
                        args.ProposedValue = ReflectIsAScrap(args.ProposedValue.ToString(), args.Row); 
                        break;
                    case "Is a scrap":
                        if (!SetIsAScrap(args.ProposedValue.ToString(), args.Row))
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
            // Reached even after a swallowed exception, so a failure does not leave the guard
            // raised and block later edits.
            SecondSetValue = false;
        }

        /// <summary>
        /// Marking a line of item type 2 as scrap is refused with error 51269. Otherwise the amount
        /// is given the sign that matches the flag and the amount chain is rerun; for example, 50
        /// becomes -50 when the flag is set and goes back to 50 when it is cleared.
        /// </summary>
        private Boolean SetIsAScrap(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (MyORIS_Tools.GetBooleanValue(NewValue) && MyORIS_Tools.GetIntValue(CurrentRow["Item type"].ToString()) == 2)
            {
                ActiveDatabase.ErrorAdd(51269, "", "<T>Material name</T> [" + MyORIS_Tools.GetStringValue(CurrentRow["Material name"].ToString()) + "]", "", ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetIsAScrap", "JaldaDor", 0);
                return false;
            }

            Double NewPurchaseAmount = Math.Abs(MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase amount"].ToString(), 8));
            if (MyORIS_Tools.GetBooleanValue(NewValue))
            {
                NewPurchaseAmount = NewPurchaseAmount * -1;
            }
            SetPurchaseAmount(NewPurchaseAmount.ToString(), CurrentRow);
            return true;
        }

        /// <summary>
        /// Assigning each cell its own value raises ColumnChanging, which runs
        /// SetQuantityForOneProduct and rebuilds the line's Quantity from the new product quantity.
        /// This relies on SecondSetValue being false at that moment.
        /// </summary>
        private void RecalculateMaterialUsedQuantity()
        {
            for (Int32 i = 0; i < ManufacturingPlanningBOMView.Rows.Count; i++)
            {
                ManufacturingPlanningBOMView.Rows[i]["Quantity for one product"] = ManufacturingPlanningBOMView.Rows[i]["Quantity for one product"];
            }
        }

        /// <summary>
        /// For example, a product quantity of 10 and 0.25 per product give a line Quantity of 2.5.
        /// If either value is 0, the Quantity stays as it is. SetQuantity then recomputes the
        /// register-unit quantity, derives the per-product value back from it (2.5 / 10 = 0.25) and
        /// reruns the price chain.
        /// </summary>
        private Boolean SetQuantityForOneProduct(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (MyORIS_Tools.GetDoubleValue(NewValue, 8) != 0 && _Quantity != 0)
            {
                CurrentRow["Quantity"] = _Quantity * MyORIS_Tools.GetDoubleValue(NewValue, 8);
                CurrentRow["Quantity for one product"] = MyORIS_Tools.GetDoubleValue(NewValue, 8);
            }
            SetQuantity(CurrentRow["Quantity"].ToString(), CurrentRow);
            return true;
        }

        /// <summary>
        /// For example, an owner type of 0, an item type of 0 and an orderer type of -1 give 18; an
        /// orderer type of 1 gives 0.
        /// </summary>
        private Int32 GenerateVATRate(int OwnerVATType, int ItemVATType, int DebitorCreditorVATType)
        {
            if (OwnerVATType == 0 && ItemVATType == 0 && (DebitorCreditorVATType == -1 || DebitorCreditorVATType == 0))
            {
                return VATRate;
            }
            else
            {
                return 0;
            }
        }
        
        /// <summary>
        /// Selects the line's currency by its text. A blank value writes the register currency and
        /// returns false, and the handler then proposes the row's current value, so the cell ends
        /// up showing the register currency; rates are not fetched in that case. Unknown currencies
        /// (51059) and, under a single-currency license, any currency other than the register one
        /// (51117) are refused.
        /// </summary>
        private Boolean SetCurrency(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue.Trim() == "")
            {
                CurrentRow["Purchase currency"] = ActiveDatabase.RegisterCurrency;
                CurrentRow["OA_CurrenciesID"] = ActiveDatabase.RegisterCurrenciesID;
                return false;
            }
            if (!MyCurrency.Get(NewValue, ActiveDatabase, true))
            {
                ActiveDatabase.ErrorAdd(51059, "", "<T>Currency</T> [" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                    ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "SetOA_CurrenciesID", "JaldaDor", 0);
                return false;
            }
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency && MyCurrency.ID != ActiveDatabase.RegisterCurrenciesID)
            {
                ActiveDatabase.ErrorAdd(51117, "", "<T>You can use only first register currency.</T>[" + ActiveDatabase.RegisterCurrency + "]"
                    + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                    ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "SetOA_CurrenciesID", "JaldaDor", 0);
                return false;
            }

            CurrentRow["Purchase currency"] = MyCurrency.Currency_;
            CurrentRow["OA_CurrenciesID"] = MyCurrency.ID;

            // Rates are fetched only after the new currency ID is in the row, because
            // SetPurchaseCurrencyRates reads it from there.
            SetPurchaseCurrencyRates(CurrentRow);

            return true;
        }

        /// <summary>
        /// Same as SetCurrency but keyed by ID; "0" or an empty string falls back to the register
        /// currency and returns false.
        /// </summary>
        private Boolean SetOA_CurrenciesID(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue == "0" || NewValue == "")
            {
                CurrentRow["Purchase currency"] = ActiveDatabase.RegisterCurrency;
                CurrentRow["OA_CurrenciesID"] = ActiveDatabase.RegisterCurrenciesID;
                return false;
            }
            if (!MyCurrency.Get(MyORIS_Tools.GetIntValue(NewValue), ActiveDatabase, true))
            {
                ActiveDatabase.ErrorAdd(51059, "", "<T>OA_CurrenciesID</T> [" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>" + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                    ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "SetOA_CurrenciesID", "JaldaDor", 0);
                return false;
            }
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency && int.Parse(NewValue) != ActiveDatabase.RegisterCurrenciesID)
            {
                ActiveDatabase.ErrorAdd(51117, "", "<T>You can use only first register currency.</T>[" + ActiveDatabase.RegisterCurrency + "]"
                    + TransactionsID_AndEntryIndexMessage(CurrentRow), "",
                    ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "SetOA_CurrenciesID", "JaldaDor", 0);
                return false;
            }

            CurrentRow["Purchase currency"] = MyCurrency.Currency_;
            CurrentRow["OA_CurrenciesID"] = MyCurrency.ID;

            SetPurchaseCurrencyRates(CurrentRow);

            return true;
        }

        /// <summary>
        /// Fetches both rates for the line's currency at the order date and marks the rate as not
        /// fixed, so a later order change refreshes it through RecalculateRates. For example, a
        /// gross amount of 118 at rate 2 gives an equivalent of 236, and a net amount of 100 gives
        /// 200.
        /// </summary>
        private void SetPurchaseCurrencyRates(DataRow CurrentRow)
        {
            MyCurrency.GetRate(MyORIS_Tools.GetIntValue(CurrentRow["OA_CurrenciesID"].ToString()), _OrderDate, ActiveDatabase);
            CurrentRow["Purchase rate is fixed"] = false;
            CurrentRow["Purchase rate"] = MyCurrency.Rate;
            CurrentRow["Purchase rate2"] = MyCurrency.Rate2;
            ReSetPurchaseequivalent(CurrentRow);
            ReSetPurchaseequivalent2(CurrentRow);
        }

        /// <summary>
        /// Builds an error-text suffix that contains this record's ID, for example "
        /// &lt;T&gt;OA_ManufacturingPlanningBOMID&lt;/T&gt; [42] ".
        /// </summary>
        private string TransactionsID_AndEntryIndexMessage(DataRow CurrentRow)
        {
            DataTable BOMDataTable = CurrentRow.Table;
            Int32 ItemIndex = BOMDataTable.Rows.IndexOf(CurrentRow);

            return " <T>OA_ManufacturingPlanningBOMID</T> [" + this.ID + "] ";
        }

        /// <summary>
        /// Stores the price, then amount = quantity * price, followed by VAT, net amount and both
        /// equivalents.
        /// </summary>
        private void SetPurchasePrice(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            CurrentRow["Purchase price"] = MyORIS_Tools.GetDoubleValue(NewValue, 8);
            ReSetPurchasePrice(CurrentRow);
        }

        /// <summary>
        /// On scrap lines, returns the negative absolute value: "7" becomes "-7" and "-7" stays
        /// "-7". On other lines, the text is returned unchanged.
        /// </summary>
        private string ReflectIsAScrap(string NewValue, DataRow CurrentRow)
        {
            string tmpValue = NewValue; 
            if (MyORIS_Tools.GetBooleanValue(CurrentRow["Is a scrap"].ToString()))
            {
                tmpValue = (Math.Abs(MyORIS_Tools.GetDoubleValue(NewValue, 8)) * -1).ToString();
            }
            return tmpValue;
        }

        /// <summary>
        /// A rate edit recomputes only the matching pair of equivalents; the amounts stay as they
        /// are.
        /// </summary>
        private void SetPurchasePurchaseRate(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            CurrentRow["Purchase rate"] = MyORIS_Tools.GetDoubleValue(NewValue, 8);
            ReSetPurchaseequivalent(CurrentRow);
        }

        private void SetPurchasePurchaseRate2(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            CurrentRow["Purchase rate2"] = MyORIS_Tools.GetDoubleValue(NewValue, 8);
            ReSetPurchaseequivalent2(CurrentRow);
        }

        /// <summary>
        /// The price is derived as amount / quantity, rounded to 8 places; for example, 118 / 4
        /// gives 29.5. A quantity of 0 gives a price of 0 instead of a division by zero.
        /// </summary>
        private void SetPurchaseAmount(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            CurrentRow["Purchase amount"] = MyORIS_Tools.GetDoubleValue(NewValue, 8);
            if (MyORIS_Tools.GetDoubleValue(CurrentRow["Quantity"].ToString(), 8) != 0)
            {
                CurrentRow["Purchase price"] = Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase amount"].ToString(), 8) / MyORIS_Tools.GetDoubleValue(CurrentRow["Quantity"].ToString(), 8),8);
            }
            else
            {
                CurrentRow["Purchase price"] = 0;
            }
            ReSetPurchaseVAT(CurrentRow);
        }

        /// <summary>
        /// Editing the rate takes VAT out of the current gross amount; the gross amount itself
        /// stays the same.
        /// </summary>
        private void SetPurchaseVATRate(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            CurrentRow["VATRate"] = MyORIS_Tools.GetDoubleValue(NewValue, 8);
            ReSetPurchaseVAT(CurrentRow);
        }

        /// <summary>
        /// Editing the VAT keeps the gross amount and sets net = gross - VAT, then the equivalents.
        /// </summary>
        private void SetPurchaseVAT(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            CurrentRow["VAT"] = MyORIS_Tools.GetDoubleValue(NewValue, 8);
            ReSetPurchaseAmountWithoutVAT(CurrentRow);
        }

        /// <summary>
        /// Here the net amount is fixed and VAT is added on top, the reverse of ReSetPurchaseVAT,
        /// which takes VAT out of the gross amount. For example, a net of 100 at 18% and a quantity
        /// of 4 give a gross of 118 and a price of 29.5.
        /// </summary>
        private void SetPurchaseAmountWithoutVAT(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            CurrentRow["Purchase amount without VAT"] = MyORIS_Tools.GetDoubleValue(NewValue, 8);
            if (MyORIS_Tools.GetDoubleValue(CurrentRow["VATRate"].ToString(), 8) != 0)
            {
                // The VAT is the rate's share of the new net amount. For example, 100 at 18% gives
                // 18.
                CurrentRow["VAT"] = Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase amount without VAT"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(CurrentRow["VATRate"].ToString(), 8) / 100, 8);
            }
            else
            {
                CurrentRow["VAT"] = 0;
            }
            // The gross amount is rebuilt as net plus VAT.
            CurrentRow["Purchase amount"] = MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase amount without VAT"].ToString(), 8) + MyORIS_Tools.GetDoubleValue(CurrentRow["VAT"].ToString(), 8);
            // The price is the gross amount over the line's Quantity, as in SetPurchaseAmount.
            if (MyORIS_Tools.GetDoubleValue(CurrentRow["Quantity"].ToString(), 8) != 0)
            {
                CurrentRow["Purchase price"] = MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase amount"].ToString(), 8) / MyORIS_Tools.GetDoubleValue(CurrentRow["Quantity"].ToString(), 8);
            }
            else
            {
                CurrentRow["Purchase price"] = 0;
            }
            ReSetPurchaseWithoutVAT(CurrentRow);
        }


        /// <summary>
        /// For example, a quantity of 4 at a price of 29.5 gives an amount of 118, rounded to 8
        /// places.
        /// </summary>
        private void ReSetPurchasePrice(DataRow CurrentRow)
        {
            SecondSetValue = true;
            CurrentRow["Purchase amount"] = Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Quantity"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase price"].ToString(), 8),8);
            ReSetPurchaseVAT(CurrentRow);
        }

        /// <summary>
        /// Takes the VAT contained in a gross amount: amount / (1 + 100 / rate). For 118 at 18%,
        /// 100 / 18 is about 5.5556, plus 1 gives 6.5556, and 118 / 6.5556 gives 18. A rate of 0
        /// gives VAT 0 and avoids dividing 100 by zero.
        /// </summary>
        private void ReSetPurchaseVAT(DataRow CurrentRow)
        {
            if (MyORIS_Tools.GetDoubleValue(CurrentRow["VATRate"].ToString(), 8) != 0)
            {
                CurrentRow["VAT"] = Math.Round((MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase amount"].ToString(), 8) / (1 + (100 / MyORIS_Tools.GetDoubleValue(CurrentRow["VATRate"].ToString(), 8)))),8);
            }
            else
            {
                CurrentRow["VAT"] = 0;
            }
            ReSetPurchaseAmountWithoutVAT(CurrentRow);
        }

        /// <summary>
        /// For example, 118 - 18 gives a net amount of 100.
        /// </summary>
        private void ReSetPurchaseAmountWithoutVAT(DataRow CurrentRow)
        {
            CurrentRow["Purchase amount without VAT"] = Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase amount"].ToString(), 8) - MyORIS_Tools.GetDoubleValue(CurrentRow["VAT"].ToString(), 8), 8);
            ReSetPurchaseWithoutVAT(CurrentRow);
        }

        private void ReSetPurchaseWithoutVAT(DataRow CurrentRow)
        {
            ReSetPurchaseequivalent(CurrentRow);
            ReSetPurchaseequivalent2(CurrentRow);
        }

        /// <summary>
        /// For example, at a rate of 1.5 a gross amount of 118 gives 177, and a net amount of 100
        /// gives 150.
        /// </summary>
        private void ReSetPurchaseequivalent(DataRow CurrentRow)
        {
            CurrentRow["Purchase equivalent"] = Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase amount"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase rate"].ToString(), 8), 8);
            CurrentRow["Purchase equivalent without VAT"] = Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase amount without VAT"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase rate"].ToString(), 8), 8);
        }

        private void ReSetPurchaseequivalent2(DataRow CurrentRow)
        {
            CurrentRow["Purchase equivalent2"] = Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase amount"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase rate2"].ToString(), 8), 8);
            CurrentRow["Purchase equivalent2 without VAT"] = Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase amount without VAT"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase rate2"].ToString(), 8), 8);
        }

        /// <summary>
        /// Derives the rate from the new equivalent; for example, 236 / 118 gives 2, and then the
        /// net equivalent is 100 * 2 = 200. A gross amount of 0 gives a rate of 0.
        /// </summary>
        private void SetPurchaseEquivalent(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            CurrentRow["Purchase equivalent"] = MyORIS_Tools.GetDoubleValue(NewValue, 8);
            if (MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase amount"].ToString(), 8) != 0)
            {
                CurrentRow["Purchase rate"] = Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase equivalent"].ToString(), 8) / MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase amount"].ToString(), 8),8);
            }
            else
            {
                CurrentRow["Purchase rate"] = 0;
            }
            CurrentRow["Purchase equivalent without VAT"] = Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase amount without VAT"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase rate"].ToString(), 8), 8);
        }

        /// <summary>
        /// Same as SetPurchaseEquivalent, but for the second rate and its pair of equivalents.
        /// </summary>
        private void SetPurchaseEquivalent2(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            CurrentRow["Purchase equivalent2"] = MyORIS_Tools.GetDoubleValue(NewValue, 8);
            if (MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase amount"].ToString(), 8) != 0)
            {
                CurrentRow["Purchase rate2"] = Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase equivalent2"].ToString(), 8) / MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase amount"].ToString(), 8),8);
            }
            else
            {
                CurrentRow["Purchase rate2"] = 0;
            }
            CurrentRow["Purchase equivalent2 without VAT"] = Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase amount without VAT"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase rate2"].ToString(), 8), 8);
        }

        /// <summary>
        /// For example, a net equivalent of 200 over a net amount of 100 gives a rate of 2, and the
        /// gross equivalent becomes 118 * 2 = 236. A net amount of 0 gives a rate of 0.
        /// </summary>
        private void SetPurchaseEquivalentWithoutVAT(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            CurrentRow["Purchase equivalent without VAT"] = MyORIS_Tools.GetDoubleValue(NewValue, 8);
            if (MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase amount without VAT"].ToString(), 8) != 0)
            {
                // The rate is the net equivalent over the net amount; the gross equivalent then
                // follows from the gross amount.
                CurrentRow["Purchase rate"] = Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase equivalent without VAT"].ToString(), 8) / MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase amount without VAT"].ToString(), 8),8);
            }
            else
            {
                CurrentRow["Purchase rate"] = 0;
            }
            CurrentRow["Purchase equivalent"] = Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase amount"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase rate"].ToString(), 8), 8);
        }

        /// <summary>
        /// Second-rate version of SetPurchaseEquivalentWithoutVAT: the rate comes from the net
        /// values, and then the gross equivalent is rebuilt.
        /// </summary>
        private void SetPurchaseEquivalent2WithoutVAT(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            CurrentRow["Purchase equivalent2 without VAT"] = MyORIS_Tools.GetDoubleValue(NewValue, 8);
            if (MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase amount without VAT"].ToString(), 8) != 0)
            {
                CurrentRow["Purchase rate2"] = Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase equivalent2 without VAT"].ToString(), 8) / MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase amount without VAT"].ToString(), 8),8);
            }
            else
            {
                CurrentRow["Purchase rate2"] = 0;
            }
            CurrentRow["Purchase equivalent2"] = Math.Round(MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase amount"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(CurrentRow["Purchase rate2"].ToString(), 8), 8);
        }

        /// <summary>
        /// Derives only the rate, for example 30 / 12 = 2.5. The register-unit cell itself is
        /// written by the table when it applies the proposed value after the handler. With a
        /// quantity of 0, item type 2 gets rate 0 and other types get 1.
        /// </summary>
        private void SetQuantityInRegisterUnit(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if ((MyORIS_Tools.GetDoubleValue(CurrentRow["Quantity"].ToString(), 8)) != 0)
            {
                CurrentRow["Stock register rate"] = MyORIS_Tools.GetDoubleValue(NewValue, 8) / (MyORIS_Tools.GetDoubleValue(CurrentRow["Quantity"].ToString(), 8));
            }
            else
            {
                if (MyORIS_Tools.GetIntValue(CurrentRow["Item type"].ToString()) == 2)
                {
                    CurrentRow["Stock register rate"] = 0;
                }
                else
                {
                    CurrentRow["Stock register rate"] = 1;
                }
            }
        }

        /// <summary>
        /// For example, a rate of 2.5 and a quantity of 12 give 30 in the register unit.
        /// </summary>
        private void SetStockRegisterRate(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            CurrentRow["Stock register rate"] = MyORIS_Tools.GetDoubleValue(NewValue, 8);
            CurrentRow["Quantity in register unit"] = MyORIS_Tools.GetDoubleValue(NewValue, 8) * MyORIS_Tools.GetDoubleValue(CurrentRow["Quantity"].ToString(), 8);
        }

        /// <summary>
        /// For example, a line quantity of 30 with a product quantity of 10 gives 3 per product; a
        /// product quantity of 0 gives 0. The amount is then rebuilt from the current price.
        /// </summary>
        private void SetQuantity(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            CurrentRow["Quantity"] = MyORIS_Tools.GetDoubleValue(NewValue, 8);
            CurrentRow["Quantity in register unit"] = MyORIS_Tools.GetDoubleValue(NewValue, 8) * MyORIS_Tools.GetDoubleValue(CurrentRow["Stock register rate"].ToString(), 8);
            if (_Quantity != 0)
            {
                CurrentRow["Quantity for one product"] = MyORIS_Tools.GetDoubleValue(NewValue, 8) / _Quantity;
            }
            else
            {
                CurrentRow["Quantity for one product"] = 0;
            }
            ReSetPurchasePrice(CurrentRow);
        }


        /// <summary>
        /// A known item fills code, name, units, item type and VAT rate, resets the unit rate to 1,
        /// looks up a recent price and recomputes the amount. An item that GetByID cannot load
        /// leaves the row unchanged but still returns true. An empty value or "0" clears the
        /// item-related columns.
        /// </summary>
        private Boolean SetOA_ItemsID(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue != "" && NewValue != "0")
            {
                if (MyItem.GetByID(MyORIS_Tools.GetIntValue(NewValue), ActiveDatabase, true, 0))
                {
                    CurrentRow["OA_ItemsID"] = MyItem.ID;
                    CurrentRow["Code"] = MyItem.Code;
                    CurrentRow["Material name"] = MyItem.Name;
                    CurrentRow["OA_StockUnitsID"] = MyItem.OA_StockUnitsID;
                    CurrentRow["OA_StockUnitsIDItem"] = MyItem.OA_StockUnitsID;
                    CurrentRow["Unit"] = MyItem.Unit;
                    CurrentRow["Register unit"] = MyItem.Unit;
                    CurrentRow["Stock register rate"] = 1;
                    CurrentRow["Quantity in register unit"] = CurrentRow["Quantity"];
                    if (MyORIS_Tools.GetIntValue(CurrentRow["OA_CostDriverID"].ToString()) != 0)
                    {
                        Object tmpObj = MyORIS_Tools.GetValue("OA_ItemsID", "OA_CostDriver", "[OA_CostDriverID]=" + MyORIS_Tools.GetIntValue(CurrentRow["OA_CostDriverID"].ToString()), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                        // The cost driver's item ID is compared as text with the new ID; for
                        // example, a driver for item 7 stays only when the new value is "7".
                        if (tmpObj.ToString() != NewValue)
                        {
                            CurrentRow["OA_CostDriverID"] = 0;
                            CurrentRow["Cost driver"] = "";
                        }
                    }
                    // The item type is stored as the enum's integer value; other code compares
                    // this value with 2.
                    CurrentRow["Item type"] = MyItem.ItemType.GetHashCode();
                    CurrentRow["VATRate"] = GenerateVATRate(_OwnerVATType, MyItem.VATType.GetHashCode(), this._OrdererVATType);
                    // The price lookup runs first, since it may change the unit, price and
                    // currency; then ReSetPurchasePrice computes the amount from the result.
                    GetItemPurchasePrice(CurrentRow);
                    ReSetPurchasePrice(CurrentRow);
                }
            }
            else
            {
                CurrentRow["Code"] = "";
                CurrentRow["Material name"] = "";
                CurrentRow["OA_StockUnitsID"] = 0;
                CurrentRow["OA_StockUnitsIDItem"] = 0;
                CurrentRow["Unit"] = "";
                CurrentRow["Register unit"] = "";
                CurrentRow["OA_CostDriverID"] = 0;
                CurrentRow["Cost driver"] = "";
                CurrentRow["Stock register rate"] = 1;
                CurrentRow["Quantity in register unit"] = 0;
                CurrentRow["VATType"] = 0;
            }
            return true;
        }

        /// <summary>
        /// The first query finds the latest non-zero price on another planning BOM line for the
        /// same item, by PriceLastUpdateDate. The second finds the latest managerial entry price
        /// among transactions of the type with the given GUID, and is used only when the first
        /// finds nothing. A hit copies the unit, price (negated on scrap lines), currency and fresh
        /// rates. With no hit, item type 2 gets a price of 1.
        /// </summary>
        private void GetItemPurchasePrice(DataRow CurrentRow)
        {
            // These locals hide the fields of the same name, so the record's own descriptors and
            // working tables are not changed.
            ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[2];
            DataTable[] WorkingDataTable = new DataTable[2];
            // The line's own ID is excluded (0 for an unsaved line), so a line does not take its
            // own price. The compact edition gets the TOP (1) form.
            MySaveDataToDatabase[0].SQL_SELECT_String = "SELECT TOP " + (ActiveDatabase.isDBCompactEdition ? "(1)" : "1") + "[OA_ManufacturingPlanningBOM].[PurchasePrice],[OA_ManufacturingPlanningBOM].[OA_StockUnitsID],[OA_ManufacturingPlanningBOM].[OA_CurrenciesID],[OA_Currencies].[Currency] FROM [OA_Currencies] RIGHT JOIN [OA_ManufacturingPlanningBOM] ON [OA_Currencies].[OA_CurrenciesID]=[OA_ManufacturingPlanningBOM].[OA_CurrenciesID] WHERE [OA_ItemsID]=" + CurrentRow["OA_ItemsID"].ToString() + " AND [OA_ManufacturingPlanningBOMID]<>" + MyORIS_Tools.GetIntValue(CurrentRow["OA_ManufacturingPlanningBOMID"].ToString()).ToString() + " AND [PurchasePrice]<>0 ORDER BY [PriceLastUpdateDate] DESC";
            MySaveDataToDatabase[1].SQL_SELECT_String = "SELECT TOP " + (ActiveDatabase.isDBCompactEdition ? "(1)" : "1") + " [OA_ManagerialEntries].[OA_StockUnitsID],[OA_ManagerialEntries].[Price],[OA_Transactions].[OA_CurrenciesID],[OA_Currencies].[Currency]  FROM [OA_Currencies] RIGHT JOIN ([OA_Transactions] RIGHT JOIN [OA_ManagerialEntries] ON [OA_Transactions].[OA_TransactionsID]=[OA_ManagerialEntries].[OA_TransactionsID]) ON [OA_Currencies].[OA_CurrenciesID]=[OA_Transactions].[OA_CurrenciesID]  WHERE [OA_ManagerialEntries].[OA_ItemsID]=" + CurrentRow["OA_ItemsID"].ToString() + " AND [OA_Transactions].[OA_TransactionTypesID] IN (SELECT [OA_TransactionTypesID] FROM [OA_TransactionTypes] WHERE [GUID]='DBE6D069-453E-4DB5-A010-D528DD66227D') ORDER BY [OA_Transactions].[TransactionDate] DESC";
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection,
               ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans,
               ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "GetProperties", "JaldaDor", 0);
                return;
            }
            // The planning BOM price wins over the managerial entry price when both exist.
            if (WorkingDataTable[0].Rows.Count != 0)
            {
                CurrentRow["OA_StockUnitsID"] = WorkingDataTable[0].Rows[0]["OA_StockUnitsID"];
                CorrectMaterialQuantity(CurrentRow);
                if (MyORIS_Tools.GetBooleanValue(CurrentRow["Is a scrap"].ToString()))
                {
                    CurrentRow["Purchase price"] = (Math.Abs(MyORIS_Tools.GetDoubleValue(WorkingDataTable[0].Rows[0]["PurchasePrice"].ToString(), 8))) * -1;
                }
                else
                {
                    CurrentRow["Purchase price"] = WorkingDataTable[0].Rows[0]["PurchasePrice"];
                }
                CurrentRow["OA_CurrenciesID"] = WorkingDataTable[0].Rows[0]["OA_CurrenciesID"];
                CurrentRow["Purchase currency"] = WorkingDataTable[0].Rows[0]["Currency"];
                SetPurchaseCurrencyRates(CurrentRow);
            }
            else if (WorkingDataTable[1].Rows.Count != 0)
            {
                CurrentRow["OA_StockUnitsID"] = WorkingDataTable[1].Rows[0]["OA_StockUnitsID"];
                CorrectMaterialQuantity(CurrentRow);
                if (MyORIS_Tools.GetBooleanValue(CurrentRow["Is a scrap"].ToString()))
                {
                    CurrentRow["Purchase price"] = (Math.Abs(MyORIS_Tools.GetDoubleValue(WorkingDataTable[1].Rows[0]["Price"].ToString(), 8))) * -1;
                }
                else
                {
                    CurrentRow["Purchase price"] = WorkingDataTable[1].Rows[0]["Price"];
                }
                CurrentRow["OA_CurrenciesID"] = WorkingDataTable[1].Rows[0]["OA_CurrenciesID"];
                CurrentRow["Purchase currency"] = WorkingDataTable[1].Rows[0]["Currency"];
                SetPurchaseCurrencyRates(CurrentRow);
            }
            else
            {
                if (MyORIS_Tools.GetIntValue(CurrentRow["Item type"].ToString()) == 2)
                {
                    CurrentRow["Purchase price"] = 1;
                }
            }
        }


        /// <summary>
        /// Accepts only a unit ID that exists; the unit name is written with it, and the rate is
        /// recomputed. Returning false rejects the edit.
        /// </summary>
        private Boolean SetOA_StockUnitsID(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue != "" && NewValue != "0")
            {
                string MyStockUnit = MyORIS_Tools.GetValue("Unit", "OA_StockUnits", "[OA_StockUnitsID]=" + MyORIS_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyStockUnit != "")
                {
                    CurrentRow["OA_StockUnitsID"] = MyORIS_Tools.GetIntValue(NewValue);
                    CurrentRow["Unit"] = MyStockUnit;
                    CorrectMaterialQuantity(CurrentRow);
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Reverse of SetOA_StockUnitsID: the name must match a stock unit, with quotes doubled, or
        /// the edit is rejected.
        /// </summary>
        private Boolean SetUnit(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue != "" && NewValue != "0")
            {
                Int32 MyStockUnitsID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "[Unit]=N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (MyStockUnitsID != 0)
                {
                    CurrentRow["OA_StockUnitsID"] = MyStockUnitsID;
                    CurrentRow["Unit"] = NewValue;
                    CorrectMaterialQuantity(CurrentRow);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Item type 2 gets a rate of 0 and a register-unit quantity of 0. Other types take the
        /// rate from the item's unit to the line's unit; for example, a rate of 0.001 and a
        /// quantity of 6 give 0.006.
        /// </summary>
        private void CorrectMaterialQuantity(DataRow CurrentRow)
        {
            if (MyORIS_Tools.GetIntValue(CurrentRow["Item type"].ToString()) == 2)
            {
                CurrentRow["Stock register rate"] = 0;
                CurrentRow["Quantity in register unit"] = 0;
            }
            else
            {
                CurrentRow["Stock register rate"] = MyItem.StockRegisterRateDifference(MyORIS_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()), MyORIS_Tools.GetIntValue(CurrentRow["OA_StockUnitsIDItem"].ToString()), MyORIS_Tools.GetIntValue(CurrentRow["OA_StockUnitsID"].ToString()), ActiveDatabase);
                CurrentRow["Quantity in register unit"] = MyORIS_Tools.GetDoubleValue(CurrentRow["Quantity"].ToString(), 8) * MyORIS_Tools.GetDoubleValue(CurrentRow["Stock register rate"].ToString(), 8);
            }
        }

        /// <summary>
        /// A cost driver is accepted only when it belongs to the line's item, compared as text; its
        /// description is then copied in. An empty value or "0" clears the description and is
        /// accepted.
        /// </summary>
        private Boolean SetOA_CostDriverID(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            if (NewValue != "" && NewValue != "0")
            {
                Object tmpObj = MyORIS_Tools.GetValue("OA_ItemsID", "OA_CostDriver", "[OA_CostDriverID]=" + MyORIS_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (tmpObj.ToString() != CurrentRow["OA_ItemsID"].ToString())
                {
                    return false;
                }
                CurrentRow["Cost driver"] = MyORIS_Tools.GetValue("Description", "OA_CostDriver", "[OA_CostDriverID]=" + MyORIS_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
            else
            {
                CurrentRow["Cost driver"] = "";
            }
            return true;
        }
        #endregion Data events


        /// <summary>
        /// Runs when NewRow is called, before the row is added. The sequence number is one more
        /// than the highest among rows already in the view; for example, 1, 2 and 5 give 6, and an
        /// empty view gives 1. The row also gets the record ID, rate 1, a VAT rate with item type
        /// 0, and the register currency with its rates at the order date.
        /// </summary>
        private void OnTableNewRow(object sender, DataTableNewRowEventArgs args)
        {
            Int32 MaxSequenceNumber = 0;
            for (Int32 SearchCounter = 0; SearchCounter < ManufacturingPlanningBOMView.Rows.Count; SearchCounter++)
            {
                if (MyORIS_Tools.GetIntValue(ManufacturingPlanningBOMView.Rows[SearchCounter]["SequenceNumber"].ToString()) > MaxSequenceNumber)
                {
                    MaxSequenceNumber = MyORIS_Tools.GetIntValue(ManufacturingPlanningBOMView.Rows[SearchCounter]["SequenceNumber"].ToString());
                }
            }
            args.Row["SequenceNumber"] = MaxSequenceNumber + 1;
            args.Row["OA_ManufacturingPlanningID"] = _ID;
            args.Row["Stock register rate"] = 1;
            // No item is chosen yet, so the item VAT type passed is 0; SetOA_ItemsID replaces this
            // once a material is set.
            args.Row["VATRate"] = GenerateVATRate(_OwnerVATType, 0, this._OrdererVATType);
            args.Row["OA_CurrenciesID"] = ActiveDatabase.RegisterCurrenciesID;

            MyCurrency.GetRate(MyORIS_Tools.GetIntValue(args.Row["OA_CurrenciesID"].ToString()), _OrderDate, ActiveDatabase);
            args.Row["Purchase rate is fixed"] = false;
            args.Row["Purchase rate"] = MyCurrency.Rate;
            args.Row["Purchase rate2"] = MyCurrency.Rate2;

        }

        private void OnRowDeleting(object sender, DataRowChangeEventArgs args)
        {
        }


    }
}
