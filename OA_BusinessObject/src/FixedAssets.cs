/*
 * Loads, edits, checks and saves one fixed-asset item row of OA_Items together with its location
 * rows, and lists such items with the filter [Item type]=1 added. A load entry point (Get,
 * GetByID, GetByCode, GetByInventoryNumber, AddNew, Duplicate or Delete) sets ActiveDatabase and
 * fills the five working tables, and GetProperties then copies the view row into fields. Property
 * setters resolve name/ID pairs through lookup queries and queue errors on ActiveDatabase. Update
 * writes the fields back through SetProperties, runs CheckProperties and saves item and locations
 * in one transaction. Calculate_E, Calculate_G and Calculate_S evaluate stored depreciation
 * formulas over the numeric fields.
 */
using System;
using System.Data;
using System.Reflection;
using GalmeBex;

namespace OA_BusinessObject
{
    //===============================================================
    [System.Runtime.InteropServices.ComVisible(true)] // COM visible public class
    public class FixedAssets : IDisposable
    {
        /// <summary>
        /// Shared helper used for every query, read, save and value conversion in this class. After
        /// a failed read or save, its ErrorNumber, ErrorDescription and ErrorCommand are copied
        /// into the error queued on ActiveDatabase.
        /// </summary>
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        /// <summary>
        /// Connection and transaction holder, null on a fresh instance. Every public entry point
        /// that loads, lists or deletes assigns it. The property setters below dereference it to
        /// run lookups and queue errors, so one of those entry points has to run before any
        /// lookup-backed property is assigned.
        /// </summary>
        DataBase ActiveDatabase = null;
        /// <summary>
        /// Read-only view row of the loaded item, held in working slot 1. GetProperties takes most
        /// field values from its first row, including the joined names of referenced records such
        /// as group, manufacturer and accounts.
        /// </summary>
        public DataTable DataView = new DataTable();
        /// <summary>
        /// Updatable OA_Items row, held in working slot 0. SetProperties writes the fields into its
        /// first row and the one-to-many save stores it. After an insert, Update reads the new key
        /// back from this row.
        /// </summary>
        DataTable DataTable_ = new DataTable();
        /// <summary>
        /// Updatable OA_ItemLocations rows, held in working slot 3, which Update saves.
        /// Fill_ItemLocations rebuilds them from DataTableLocationsView just before the save, so
        /// edits made directly here are overwritten; callers edit the view table instead.
        /// </summary>
        private DataTable DataTableLocations = new DataTable();
        /// <summary>
        /// Locations grid handed to callers, held in working slot 4 and marked not for update. Its
        /// ColumnChanging handler fills the location and cost-centre columns of a row whenever that
        /// row's OA_CostCentreLocationsID changes.
        /// </summary>
        public DataTable DataTableLocationsView = new DataTable();
        /// <summary>
        /// Parameters row joined with its cost centre, held in working slot 2 after GetProperties.
        /// GetProperties reads the default cost centre from it only when it runs with the insert
        /// action.
        /// </summary>
        DataTable DataCostCentre_ = new DataTable();
        DataTable DataTableForCheckProps = new DataTable();
        /// <summary>
        /// Filter passed to MyBalances.GetDataTable by CorrectManagerialValues. It holds the
        /// period-end date, the item's cost centre ID and the currency list "0".
        /// </summary>
        private DPCC MyDPCCstruct = new DPCC();
        /// <summary>
        /// MyAccount finds the item's own sub-account under a parent account, both in Update (to
        /// sync its Close flag) and in CorrectManagerialValues (to read balances). MyBalances reads
        /// those balances. MyItemChangeOfResponsiblePerson carries the change record that
        /// CheckProperties prepares and Update saves inside the same transaction.
        /// </summary>
        Account MyAccount = new Account();
        Balances MyBalances = new Balances();
        ItemChangeOfResponsiblePerson MyItemChangeOfResponsiblePerson = new ItemChangeOfResponsiblePerson();
        /// <summary>
        /// Re-entrancy guard for OnLocationColumnChanging. While it is true, column changes on the
        /// locations view are ignored, so the row writes made by ChangeOA_CostCentreLocationsID and
        /// Fill_ItemLocations do not trigger the lookup again.
        /// </summary>
        private bool SecondSetValue = false;
        /*=============ADD EDIT POINT================================*/
        public String ViewName = "ViewOA_FixedAssets";
        public String TableName = "OA_Items";
        public String IDFieldName = "OA_ItemsID";
        /// <summary>
        /// Used for the period end in CorrectManagerialValues and for the lists of valid enum names
        /// in ChecEnums.
        /// </summary>
        Tools MyTools = new Tools();
        /*========================================================*/

        GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[5];
        /// <summary>
        /// Five slots that pair with MySaveDataToDatabase: 0 is the base item row, 1 the item view,
        /// 2 the parameters row when loading or MAX(ID) for a new item, 3 the updatable locations
        /// and 4 the locations view.
        /// </summary>
        private DataTable[] WorkingDataTable = new DataTable[5];
        /// <summary>
        /// The action the next Update or delete performs. GetProperties sets it to whatever action
        /// it is given, while PrepareNewProperties and Duplicate switch it to insert. It selects
        /// the permission check, the evaluation-copy limit, the responsible-person tracking and the
        /// save mode.
        /// </summary>
        public GalmeBex.ActionTypeENUM UpdateAction;

        /// <summary>
        /// Standard dispose pattern: releases helpers and table references, then suppresses
        /// finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clears the table and array references and disposes the helper objects only when
        /// disposing is true. The class declares no finalizer, so only the public Dispose reaches
        /// this.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                //For save property variables------------------ 
                WorkingDataTableForList = null;
                //For save property variables------------------ 
                WorkingDataTable = null;
                //For insert, update,delete records------------ 
                DataTableForCheckProps = null;
                DataTable_ = null;
                DataView = null;
                DataCostCentre_ = null;
                //---------------------------------------------
                DataTable_ = null;
                //----------------------------------------------
                MyORIS_Tools.Dispose();
                MyAccount.Dispose();
                MyBalances.Dispose();
                MyItemChangeOfResponsiblePerson.Dispose();
                MyTools.Dispose();
            }
        }


        /// <summary>
        /// Filled only by fillAdditionalFields when ListFillData runs with GetRelatedTableInfo
        /// true. It then holds copies of the list table named "Item" and of the matching locations
        /// named "ItemLocations".
        /// </summary>
        public System.Data.DataSet ListDataSet = null;

        //---------------------- Propartis Variables-----------------------------*/
        private int _ID;
        private String _Code;

        /// <summary>
        /// The setter removes every Environment.NewLine sequence, so on Windows "A12\r\nB" becomes
        /// "A12B". A null value throws NullReferenceException, because Replace is called on it.
        /// </summary>
        public String Code
        {
            get { return _Code; }
            set { _Code = value.Replace(System.Environment.NewLine, ""); }
        }


        public String Name;
        /// <summary>
        /// Set from the view row on load and reset to FixedAsset when fields are cleared. It is
        /// never written back: SetProperties always stores ItemTypeENUM.FixedAsset in the ItemType
        /// column.
        /// </summary>
        private ItemTypeENUM _ItemType;
        /// <summary>
        /// Chooses the formula row that the Calculate_ methods read. GetProperties refuses to load
        /// a record whose stored value is not a defined member. DepreciationAccrueMethodInt exposes
        /// it as an integer.
        /// </summary>
        public DepreciationAccrueMethodENUM DepreciationAccrueMethod;


        //-------------------------- NULL propertis ------
        private int _OA_StockUnitsID;
        private String _Unit;
        private int _OA_CostUnitID;
        private String _CostUnit;
        private String _CostUnitCode;
        private String _ItemGroup;
        private String _ItemGroupCode;
        private int _OA_ItemGroupID;
        private String _Manufacturers;
        private int _OA_ManufacturersID;
        private String _InventoryNumber;
        private DateTime _ProductionDate;
        private bool _IsProductionDateNULL;
        private DateTime _DateOfExpiration;
        private bool _IsDateOfExpirationNull;
        private DateTime _IncomeDate;
        private bool _IsIncomeDateNULL;
        private DateTime _DateFunctioningBegan;
        private bool _IsDateFunctioningBeganNULL;
        private DateTime _CloseDate;
        private bool _IsCloseDateNULL;
        //
        public double BalanceCost;
        public double Quantity;
        public double LiquidationValue;
        public double ServiceLife;
        public double ProductionQuantityServiceLife;
        public double ProductionQuantityChargingPeriod;
        public double RemainedMonthsQuantityServiceLife;
        public double YearDepreciationCoefficient;
        public double ChargingMonthsQuantity;
        public double DepreciationCost;
        public double DepreciationAccrueAmount;
        public double TotalWear;
        public double BalanceCostRevaluationAmount;
        private string _BalanceCostParentAccount;
        private int _BalanceCostParentAccountOA_AccountsID;
        private string _ItemWriteOffExpenseAccount;
        private int _OA_AccountsIDExpenseAccount;
        public double VAT;
        public bool ClosedByDesintegration;
        public bool ClosedByIntegration;
        /// <summary>
        /// CheckProperties accepts only the values 0 to 2 and also requires a defined member
        /// through ChecEnums.
        /// </summary>
        public VATTypeItemENUM VATType;

        private string _Department;
        private int _OA_EmployeeDepartmentID;
        private string _WearAccrueParentAccount;
        private int _TotalWearOA_AccounstID;
        private string _CostCentre;
        private int _OA_CostCentreID;
        private string _Currencies;
        private int _OA_CurrenciesID;
        public double TotalWearRevaluationAmount;
        /*------------------------*/

        public string Comment; //------------------------------------------------------------  
        /// <summary>
        /// Stores the text first and then looks up its ID by [Unit]. If the text is not blank and
        /// no unit matches, error 51190 is queued but the text is kept with ID 0, so SetProperties
        /// later writes DBNull. Blank text gives ID 0 with no error.
        /// </summary>
        public string Unit
        {
            get { return _Unit; }
            set
            {
                _Unit = value;
                // Doubling single quotes keeps a value such as O'Hara a single literal inside
                // N'...'.
                _OA_StockUnitsID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "[Unit]=N'" + value.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (_OA_StockUnitsID == 0 && value.Trim() != "")
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[Unit]=" + value, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
            }
        }
        /// <summary>
        /// The reverse of Unit: it stores the ID and looks up the unit name. Assigning 0 leaves the
        /// name empty without an error; a non-zero ID with no matching row queues 51190.
        /// </summary>
        public int OA_StockUnitsID
        {
            get { return _OA_StockUnitsID; }
            set
            {
                _OA_StockUnitsID = value;
                _Unit = MyORIS_Tools.GetValue("Unit", "OA_StockUnits", "[OA_StockUnitsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (_Unit == "" && value != 0)
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_StockUnitsID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
            }
        }

        /// <summary>
        /// The behaviour depends on the license. With managerial or budget accounting, 0 clears the
        /// ID, name and code, and any other value reloads all three from OA_CostUnit. If that ID is
        /// missing, 51190 is queued and the previous values stay. Without either license the fields
        /// are never changed here.
        /// </summary>
        public int OA_CostUnitID
        {
            get { return _OA_CostUnitID; }
            set
            {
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
                        DataTable DT = new DataTable();
                        MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_CostUnitID],[Name],[Code] FROM [OA_CostUnit] WHERE [OA_CostUnitID]=" + value.ToString(), DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                        if (DT.Rows.Count != 0)
                        {
                            _OA_CostUnitID = MyORIS_Tools.GetIntValue(DT.Rows[0]["OA_CostUnitID"].ToString());
                            _CostUnit = MyORIS_Tools.GetStringValue(DT.Rows[0]["Name"].ToString());
                            _CostUnitCode = MyORIS_Tools.GetStringValue(DT.Rows[0]["Code"].ToString());
                        }
                        else
                            ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CostUnitID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "OA_CostUnitID", "JaldaDor", 0);
                        DT = null;
                    }
                }
                else
                {
                    // Without a license the ID stays as it is and only a mismatch is reported.
                    // With the current value 5 and ActiveDatabase.OA_CostUnitID 7, assigning 5, 7
                    // or 0 is silent, while assigning 9 queues 51214.
                    if (value != _OA_CostUnitID && value != ActiveDatabase.OA_CostUnitID && value != 0)
                        ActiveDatabase.ErrorAdd(51214, "", RecordVisualizer() + "[OA_CostUnitID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "JaldaDor", 0);
                }
            }
        }
        /// <summary>
        /// Looks up the cost unit by [Name] and, when found, replaces the ID, name and code from
        /// that row. An unknown name queues 51190 and keeps the old values. Unlike OA_CostUnitID,
        /// there is no special case for an empty value.
        /// </summary>
        public String CostUnit
        {
            get { return _CostUnit; }
            set
            {
                if (ActiveDatabase.LicenseManagerialAccounting == 1 || ActiveDatabase.LicenseBudgetAccounting == 1)
                {
                    DataTable DT = new DataTable();
                    MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_CostUnitID],[Name],[Code] FROM [OA_CostUnit] WHERE [Name]=N'" + value.Replace("'", "''") + "'", DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (DT.Rows.Count != 0)
                    {
                        _OA_CostUnitID = MyORIS_Tools.GetIntValue(DT.Rows[0]["OA_CostUnitID"].ToString());
                        _CostUnit = MyORIS_Tools.GetStringValue(DT.Rows[0]["Name"].ToString());
                        _CostUnitCode = MyORIS_Tools.GetStringValue(DT.Rows[0]["Code"].ToString());
                    }
                    else
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CostUnitID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "OA_CostUnitID", "JaldaDor", 0);
                    DT = null;
                }
                else
                {
                    // Without a license nothing is stored. Error 51214 is queued only for a
                    // non-empty value that differs from both _CostUnit and
                    // ActiveDatabase.RegisterCostUnit, comparing after the quotes are doubled.
                    if (value.Replace("'", "''") != _CostUnit && value.Replace("'", "''") != ActiveDatabase.RegisterCostUnit && value.Replace("'", "''") != "")
                        ActiveDatabase.ErrorAdd(51214, "", RecordVisualizer() + "[CostUnit]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "JaldaDor", 0);
                }

            }
        }
        /// <summary>
        /// Same as CostUnit, but it matches on the [Code] column. A found row replaces all three
        /// cost-unit fields together.
        /// </summary>
        public String CostUnitCode
        {
            get { return _CostUnitCode; }
            set
            {
                if (ActiveDatabase.LicenseManagerialAccounting == 1 || ActiveDatabase.LicenseBudgetAccounting == 1)
                {
                    DataTable DT = new DataTable();
                    MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_CostUnitID],[Name],[Code] FROM [OA_CostUnit] WHERE [Code]=N'" + value.Replace("'", "''") + "'", DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (DT.Rows.Count != 0)
                    {
                        _OA_CostUnitID = MyORIS_Tools.GetIntValue(DT.Rows[0]["OA_CostUnitID"].ToString());
                        _CostUnit = MyORIS_Tools.GetStringValue(DT.Rows[0]["Name"].ToString());
                        _CostUnitCode = MyORIS_Tools.GetStringValue(DT.Rows[0]["Code"].ToString());
                    }
                    else
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CostUnitID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "OA_CostUnitID", "JaldaDor", 0);
                    DT = null;
                }
                else
                {
                    if (value.Replace("'", "''") != _CostUnit && value.Replace("'", "''") != ActiveDatabase.RegisterCostUnit && value.Replace("'", "''") != "")
                        ActiveDatabase.ErrorAdd(51214, "", RecordVisualizer() + "[CostUnitCode]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "JaldaDor", 0);
                }
            }
        }

        private bool _IsTransmettedNULL;
        private DateTime _Transmetted;
        /// <summary>
        /// Assigning a date clears the null flag, so the value will be saved.
        /// </summary>
        public DateTime Transmetted
        {
            get { return _Transmetted; }
            set
            {
                _Transmetted = value;
                _IsTransmettedNULL = false;
            }
        }
        /// <summary>
        /// Setting true resets the date to new DateTime(). Setting false only clears the flag and
        /// keeps whatever date is stored.
        /// </summary>
        public bool IsTransmettedNULL
        {
            get { return _IsTransmettedNULL; }
            set
            {
                if (value == true)
                    _Transmetted = new System.DateTime();
                _IsTransmettedNULL = value;
            }
        }
        public string TechnicalDatas;
        public string ManufacturerNumber;
        public bool WrittenOff;
        /// <summary>
        /// Set by CheckProperties when the responsible person differs from the stored row. Update
        /// then saves MyItemChangeOfResponsiblePerson before committing.
        /// </summary>
        bool ResponsiblePersoneHasBennChanged;
        public double SalePrice;

        public double TotalWearByPurchaseDocument;

        private string _ResponsiblePerson;
        /// <summary>
        /// Read-only: it is filled by the ResponsiblePersonIdentityNumber and OA_DebitorCreditorID
        /// setters or by loading, and is never written back itself.
        /// </summary>
        public string ResponsiblePerson
        {
            get { return _ResponsiblePerson; }
        }

        private string _ResponsiblePersonIdentityNumber;
        public string ResponsiblePersonIdentityNumber
        {
            get { return _ResponsiblePersonIdentityNumber; }
            // Runs two lookups on OA_DebitorCreditor by [Code], one for the name and one for the
            // ID. The ID decides the error: 0 for non-blank text queues 51190, while the code text
            // is kept as given.
            set
            {
                _ResponsiblePersonIdentityNumber = value;
                _ResponsiblePerson = MyORIS_Tools.GetValue("Name", "OA_DebitorCreditor", "[Code]=N'" + value.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                _OA_DebitorCreditorID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_DebitorCreditorID", "OA_DebitorCreditor", "[Code]=N'" + value.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (_OA_DebitorCreditorID == 0 && value.Trim() != "")
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[ResponsiblePersonIdentityNumber]=" + value, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
            }
        }

        private int _OA_DebitorCreditorID;
        /// <summary>
        /// Stores the ID and then looks up both the name and the code. It is this ID, not the code,
        /// that SetProperties writes, and that CheckProperties compares with the stored row to
        /// detect a change of responsible person.
        /// </summary>
        public int OA_DebitorCreditorID
        {
            get { return _OA_DebitorCreditorID; }
            set
            {
                _OA_DebitorCreditorID = value;
                _ResponsiblePerson = MyORIS_Tools.GetValue("Name", "OA_DebitorCreditor", "[OA_DebitorCreditorID]=" + value, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                _ResponsiblePersonIdentityNumber = MyORIS_Tools.GetValue("Code", "OA_DebitorCreditor", "[OA_DebitorCreditorID]=" + value, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (_ResponsiblePersonIdentityNumber == "" && value != 0)
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_DebitorCreditorID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
            }
        }


        /// <summary>
        /// Looks up the group by [Name] and, when found, replaces the ID, name and code from the
        /// row. An unknown name queues 51190 and leaves all three unchanged, unlike Unit, which
        /// keeps the typed text.
        /// </summary>
        public String ItemGroup
        {
            get { return _ItemGroup; }
            set
            {
                DataTable DT = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_ItemGroupID],[Name],[Code] FROM [OA_ItemGroup] WHERE [Name]=N'" + value.Replace("'", "''") + "'", DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DT.Rows.Count != 0)
                {
                    _OA_ItemGroupID = MyORIS_Tools.GetIntValue(DT.Rows[0]["OA_ItemGroupID"].ToString());
                    _ItemGroup = MyORIS_Tools.GetStringValue(DT.Rows[0]["Name"].ToString());
                    _ItemGroupCode = MyORIS_Tools.GetStringValue(DT.Rows[0]["Code"].ToString());
                }
                else
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[ItemGroup]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ItemGroup", "JaldaDor", 0);
                DT = null;
            }
        }
        /// <summary>
        /// 0 clears the ID, name and code without a query. Any other ID reloads all three from
        /// OA_ItemGroup, or queues 51190 and keeps them if no row matches.
        /// </summary>
        public int OA_ItemGroupID
        {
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
                    DataTable DT = new DataTable();
                    MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_ItemGroupID],[Name],[Code] FROM [OA_ItemGroup] WHERE [OA_ItemGroupID]=" + value.ToString(), DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (DT.Rows.Count != 0)
                    {
                        _OA_ItemGroupID = MyORIS_Tools.GetIntValue(DT.Rows[0]["OA_ItemGroupID"].ToString());
                        _ItemGroup = MyORIS_Tools.GetStringValue(DT.Rows[0]["Name"].ToString());
                        _ItemGroupCode = MyORIS_Tools.GetStringValue(DT.Rows[0]["Code"].ToString());
                    }
                    else
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_ItemGroupID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "OA_ItemGroupID", "JaldaDor", 0);
                    DT = null;
                }
            }
        }
        /// <summary>
        /// Same as ItemGroup, but it matches on [Code].
        /// </summary>
        public String ItemGroupCode
        {
            get { return _ItemGroupCode; }
            set
            {
                DataTable DT = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_ItemGroupID],[Name],[Code] FROM [OA_ItemGroup] WHERE [Code]=N'" + value.Replace("'", "''") + "'", DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DT.Rows.Count != 0)
                {
                    _OA_ItemGroupID = MyORIS_Tools.GetIntValue(DT.Rows[0]["OA_ItemGroupID"].ToString());
                    _ItemGroup = MyORIS_Tools.GetStringValue(DT.Rows[0]["Name"].ToString());
                    _ItemGroupCode = MyORIS_Tools.GetStringValue(DT.Rows[0]["Code"].ToString());
                }
                else
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[ItemGroupCode]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ItemGroupCode", "JaldaDor", 0);
                DT = null;
            }
        }
        /// <summary>
        /// Without managerial or budget accounting, any change queues 51214 and keeps the old name.
        /// Assigning the current value passes into the lookup branch. With a license, the name is
        /// stored and its ID looked up, and a non-blank unknown name queues 51190.
        /// </summary>
        public String Manufacturer
        {
            get { return _Manufacturers; }
            set
            {
                if (ActiveDatabase.LicenseManagerialAccounting != 1 && ActiveDatabase.LicenseBudgetAccounting != 1 && _Manufacturers != value)
                    ActiveDatabase.ErrorAdd(51214, "", RecordVisualizer() + "[Manufacturers]=" + value, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
                else
                {
                    _Manufacturers = value;
                    _OA_ManufacturersID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_ManufacturersID", "OA_Manufacturers", "[Name]=N'" + value.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                    if (_OA_ManufacturersID == 0 && value.Trim() != "")
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[Manufacturers]=" + value, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
                }
            }
        }
        /// <summary>
        /// Mirrors Manufacturer for the ID, with the same license gate. The name lookup quotes the
        /// numeric ID as N'...' in its condition.
        /// </summary>
        public int OA_ManufacturersID
        {
            get { return _OA_ManufacturersID; }
            set
            {
                if (ActiveDatabase.LicenseManagerialAccounting != 1 && ActiveDatabase.LicenseBudgetAccounting != 1 && _OA_ManufacturersID != value)
                    ActiveDatabase.ErrorAdd(51214, "", RecordVisualizer() + "[OA_ManufacturersID]=" + value, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
                else
                {
                    _OA_ManufacturersID = value;
                    _Manufacturers = MyORIS_Tools.GetValue("Name", "OA_Manufacturers", "[OA_ManufacturersID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (_Manufacturers == "" && value != 0)
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_ManufacturersID]=" + value, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
                }
            }
        }
        /// <summary>
        /// Newlines are removed as in Code. The value is the key for GetByInventoryNumber and, when
        /// not blank, must be unique across OA_Items according to CheckProperties.
        /// </summary>
        public String InventoryNumber
        {
            get { return _InventoryNumber; }
            set { _InventoryNumber = value.Replace(System.Environment.NewLine, ""); }
        }
        /// <summary>
        /// This date and the four below share the same pattern: setting the date clears its null
        /// flag, and setting the flag to true resets the date to new DateTime().
        /// </summary>
        public DateTime ProductionDate
        {
            get { return _ProductionDate; }
            set
            {
                _ProductionDate = value;
                _IsProductionDateNULL = false;
            }
        }
        /// <summary>
        /// Setting false does not restore an earlier date; the default date stays until a real date
        /// is assigned.
        /// </summary>
        public bool IsProductionDateNULL
        {
            get { return _IsProductionDateNULL; }
            set
            {
                if (value == true)
                    _ProductionDate = new System.DateTime();
                _IsProductionDateNULL = value;
            }
        }
        public DateTime DateOfExpiration
        {
            get { return _DateOfExpiration; }
            set
            {
                _DateOfExpiration = value;
                _IsDateOfExpirationNull = false;
            }
        }
        public bool IsDateOfExpirationNull
        {
            get { return _IsDateOfExpirationNull; }
            set
            {
                if (value == true)
                    _DateOfExpiration = new System.DateTime();
                _IsDateOfExpirationNull = value;
            }
        }
        public DateTime IncomeDate
        {
            get { return _IncomeDate; }
            set
            {
                _IncomeDate = value;
                _IsIncomeDateNULL = false;
            }
        }
        public bool IsIncomeDateNULL
        {
            get { return _IsIncomeDateNULL; }
            set
            {
                if (value == true)
                    _IncomeDate = new System.DateTime();
                _IsIncomeDateNULL = value;
            }
        }
        public DateTime DateFunctioningBegan
        {
            get { return _DateFunctioningBegan; }
            set
            {
                _DateFunctioningBegan = value;
                _IsDateFunctioningBeganNULL = false;
            }
        }
        public bool IsDateFunctioningBeganNULL
        {
            get { return _IsDateFunctioningBeganNULL; }
            set
            {
                if (value == true)
                    _DateFunctioningBegan = new System.DateTime();
                _IsDateFunctioningBeganNULL = value;
            }
        }
        public DateTime CloseDate
        {
            get { return _CloseDate; }
            set
            {
                _CloseDate = value;
                _IsCloseDateNULL = false;
            }
        }
        public bool IsCloseDateNULL
        {
            get { return _IsCloseDateNULL; }
            set
            {
                if (value == true)
                    _CloseDate = new System.DateTime();
                _IsCloseDateNULL = value;
            }
        }
        /// <summary>
        /// Values 0 to 6 map to the named members in case order. Any other value is ignored,
        /// leaving DepreciationAccrueMethod unchanged and queuing no error. The getter returns the
        /// member's underlying integer.
        /// </summary>
        public int DepreciationAccrueMethodInt
        {
            get { return (int)DepreciationAccrueMethod; }
            set
            {
                switch (value)
                {
                    case 0:
                        DepreciationAccrueMethod = DepreciationAccrueMethodENUM.None;
                        break;
                    case 1:
                        DepreciationAccrueMethod = DepreciationAccrueMethodENUM.Taxation;
                        break;
                    case 2:
                        DepreciationAccrueMethod = DepreciationAccrueMethodENUM.Linear;
                        break;
                    case 3:
                        DepreciationAccrueMethod = DepreciationAccrueMethodENUM.WithProduction;
                        break;
                    case 4:
                        DepreciationAccrueMethod = DepreciationAccrueMethodENUM.SumOfNumbers;
                        break;
                    case 5:
                        DepreciationAccrueMethod = DepreciationAccrueMethodENUM.Doubled;
                        break;
                    case 6:
                        DepreciationAccrueMethod = DepreciationAccrueMethodENUM.Budgetary;
                        break;
                }
            }
        }


        /// <summary>
        /// Looks up the account's ID by [Account]. Update uses this ID to find the item's own
        /// sub-account and keep its Close flag in line with CloseDate. CorrectManagerialValues
        /// reads the balance cost from that sub-account.
        /// </summary>
        public String BalanceCostParentAccount
        {
            get { return _BalanceCostParentAccount; }
            set
            {
                _BalanceCostParentAccount = value;
                _BalanceCostParentAccountOA_AccountsID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                if (_BalanceCostParentAccountOA_AccountsID == 0 && value.Trim() != "")
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[BalanceCostParentAccount]=" + value, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
            }
        }
        /// <summary>
        /// Reverse lookup of the account text from OA_Accounts. 0 gives empty text with no error.
        /// </summary>
        public int BalanceCostParentAccountOA_AccountsID
        {
            get { return _BalanceCostParentAccountOA_AccountsID; }
            set
            {
                _BalanceCostParentAccountOA_AccountsID = value;
                _BalanceCostParentAccount = MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (_BalanceCostParentAccount == "" && value != 0)
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[BalanceCostParentAccountOA_AccountsID]=" + value, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
            }
        }

        /// <summary>
        /// Expense account for write-off, resolved by [Account]. SetProperties stores only the ID;
        /// 0 is saved as DBNull.
        /// </summary>
        public String ItemWriteOffExpenseAccount
        {
            get { return _ItemWriteOffExpenseAccount; }
            set
            {
                _ItemWriteOffExpenseAccount = value;
                _OA_AccountsIDExpenseAccount = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                if (_OA_AccountsIDExpenseAccount == 0 && value.Trim() != "")
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[ItemWriteOffExpenseAccount]=" + value, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
            }
        }
        /// <summary>
        /// Reverse lookup. The ID is quoted as N'...' in the condition, as in the other ID setters
        /// below that use that form.
        /// </summary>
        public int OA_AccountsIDExpenseAccount
        {
            get { return _OA_AccountsIDExpenseAccount; }
            set
            {
                _OA_AccountsIDExpenseAccount = value;
                _ItemWriteOffExpenseAccount = MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (_ItemWriteOffExpenseAccount == "" && value != 0)
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_AccountsIDExpenseAccount]=" + value, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
            }
        }

        /// <summary>
        /// Resolves the department ID by [Name]. A non-blank unknown name queues 51190 but keeps
        /// the text.
        /// </summary>
        public String Department
        {
            get { return _Department; }
            set
            {
                _Department = value;
                _OA_EmployeeDepartmentID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_EmployeeDepartmentID", "OA_EmployeeDepartment", "[Name]=N'" + value.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                if (_OA_EmployeeDepartmentID == 0 && value.Trim() != "")
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[Department]=" + value, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
            }
        }
        public int OA_EmployeeDepartmentID
        {
            get { return _OA_EmployeeDepartmentID; }
            set
            {
                _OA_EmployeeDepartmentID = value;
                _Department = MyORIS_Tools.GetValue("Name", "OA_EmployeeDepartment", "[OA_EmployeeDepartmentID]=" + value, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // The error needs a second lookup to confirm that the ID row itself is missing. A
                // department that exists but has an empty name does not raise 51190.
                if (_Department == "" && value != 0 && MyORIS_Tools.GetValue("OA_EmployeeDepartmentID", "OA_EmployeeDepartment", "[OA_EmployeeDepartmentID]=" + value, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) == "")
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_EmployeeDepartmentID]=" + value, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
            }
        }
        /// <summary>
        /// Resolves the wear parent account ID. Update syncs the Close flag of the item's
        /// sub-account under it, and CorrectManagerialValues reads TotalWear from that
        /// sub-account's credit.
        /// </summary>
        public String WearAccrueParentAccount
        {
            get { return _WearAccrueParentAccount; }
            set
            {
                _WearAccrueParentAccount = value;
                _TotalWearOA_AccounstID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                if (_TotalWearOA_AccounstID == 0 && value.Trim() != "")
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[WearAccrueParentAccount]=" + value, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
            }
        }
        /// <summary>
        /// Reverse lookup of the wear parent account text by ID.
        /// </summary>
        public int TotalWearOA_AccounstID
        {
            get { return _TotalWearOA_AccounstID; }
            set
            {
                _TotalWearOA_AccounstID = value;
                _WearAccrueParentAccount = MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (_WearAccrueParentAccount == "" && value != 0)
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[TotalWearOA_AccounstID]=" + value, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
            }
        }

        /// <summary>
        /// Resolves the cost-centre ID by [Name]. CorrectManagerialValues passes this ID as the
        /// balance filter.
        /// </summary>
        public String CostCentre
        {
            get { return _CostCentre; }
            set
            {
                _CostCentre = value;
                _OA_CostCentreID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_CostCentreID", "OA_CostCentre", "[Name]=N'" + value.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                if (_OA_CostCentreID == 0 && value.Trim() != "")
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[CostCentre]=" + value, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
            }
        }
        public int OA_CostCentreID
        {
            get { return _OA_CostCentreID; }
            set
            {
                _OA_CostCentreID = value;
                _CostCentre = MyORIS_Tools.GetValue("Name", "OA_CostCentre", "[OA_CostCentreID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (_CostCentre == "" && value != 0)
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CostCentreID]=" + value, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
            }
        }

        /// <summary>
        /// Resolves the currency ID by [Currency]. GetProperties also sets the ID through
        /// OA_CurrenciesID, so loading looks this name up again.
        /// </summary>
        public String Currencies
        {
            get { return _Currencies; }
            set
            {
                _Currencies = value;
                _OA_CurrenciesID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_CurrenciesID", "OA_Currencies", "[Currency]=N'" + value.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                if (_OA_CurrenciesID == 0 && value.Trim() != "")
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[Currency]=" + value, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Currencies", "JaldaDor", 0);
            }
        }
        public int OA_CurrenciesID
        {
            get { return _OA_CurrenciesID; }
            set
            {
                _OA_CurrenciesID = value;
                _Currencies = MyORIS_Tools.GetValue("Currency", "OA_Currencies", "[OA_CurrenciesID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (_Currencies == "" && value != 0)
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CurrenciesID]=" + value, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "OA_CurrenciesID", "JaldaDor", 0);
            }
        }

        /// <summary>
        /// Stored unchanged into the NotValuable column by SetProperties.
        /// </summary>
        public bool NotValuable;

        /*=============ADD EDIT POINT================================*/
        /*========================================================*/


        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, String ViewName, String ID_FieldName, int ID_Values)
        {
            // Refreshes one row of an existing list table by ID. It uses the database passed in
            // rather than the field, so it works without a prior load; the ID column name comes
            // from the IDFieldName field.
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// Wrapper around ListFillData that returns the filled table. When the read fails, it still
        /// returns whatever ListRefresh assigned: the empty fallback result, or the new empty
        /// table.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, String Filter_String = "", String SORT_String = "", int PageNumber = 0)
        {
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return ListDataTable;
        }


        /// <summary>
        /// Sets ActiveDatabase and recreates the list arrays with one slot, or two when location
        /// rows are wanted too. It configures the view, row cap and page in slot 0 and hands over
        /// to ListRefresh, which builds the WHERE clause.
        /// </summary>
        public Boolean ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, String Filter_String = "", String SORT_String = "", int PageNumber = 0, Boolean GetRelatedTableInfo = false)
        {
            ActiveDatabase = pActiveDataBase;
            //Prepare DB Tables for list
            if (GetRelatedTableInfo == false)
            {
                // A new array on every call, so PageCount and RowCount always describe the latest
                // list read.
                MySaveDataToDatabaseForList = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[1];
                WorkingDataTableForList = new DataTable[1];
            }
            else
            {
                MySaveDataToDatabaseForList = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[2];
                WorkingDataTableForList = new DataTable[2];
            }

            // Slot 0 reads from the view, so list columns carry display names.
            // SELECT_TOP_RecordsCount 0 and PageNumber 0 are the defaults.
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            //related table for all returned records

            if (GetRelatedTableInfo == true)
            {
                // Slot 1 gets the locations of all listed items, marked not for update. Its filter
                // is built in ListRefresh from slot 0's final WHERE.
                MySaveDataToDatabaseForList[1].TableName = "ViewOA_ItemLocations";
                MySaveDataToDatabaseForList[1].ID_FieldName = "OA_ItemLocationsID";
                MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;
            }
            return (ListRefresh(ref ListDataTable, Filter_String, SORT_String, GetRelatedTableInfo));
        }

        #region Pages
        /// <summary>
        /// Both values come from slot 0 after a list read. They are only meaningful after
        /// ListFillData, since the list array is null until then.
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
        #endregion Pages
        /// <summary>
        /// Sets the sort, builds the filter for slot 0, optionally restricts slot 1 to the same
        /// items, and reads. On success ListDataTable refers to slot 0's table itself, not a copy.
        /// </summary>
        public Boolean ListRefresh(ref DataTable ListDataTable, String Filter_String, String SORT_String,Boolean GetRelatedTableInfo=false)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // Without read permission the filter becomes the always-false condition 1=2, so the
            // read returns no rows instead of failing.
            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            else
            {
                if (Filter_String.Trim() != "")
                {
                    // A leading "WHERE " (any case, after leading spaces) is stripped before
                    // wrapping. So " where x>1" and "x>1" both become "WHERE (x>1) AND [Item
                    // type]=1 ", and an empty filter becomes "WHERE [Item type]=1 ". The
                    // parentheses keep an OR in the caller's filter from escaping the item-type
                    // condition.
                    if (Filter_String.TrimStart().Length >= 6 && Filter_String.TrimStart().Substring(0, 6).ToUpper() == "WHERE ")
                        Filter_String = "WHERE (" + Filter_String.TrimStart().Substring(6) + ") AND [Item type]=1 ";
                    else
                        Filter_String = "WHERE (" + Filter_String + ") AND [Item type]=1 ";
                }
                else
                    Filter_String = "WHERE [Item type]=1 ";
                // GetViewPermission merges the user's row permissions for the view into the
                // filter. The result is the WHERE that slot 1 reuses below.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }

            //related table for all returned records
            if (GetRelatedTableInfo == true)
            {
                // On the compact edition, the view's declaration text is read from [OA_Views] and
                // embedded as a derived table aliased with the view name. On the server, the view
                // is queried by name. Either way, slot 1 keeps only the locations whose item ID
                // passes slot 0's filter.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    String ViewDeclaration = "";
                    if (ActiveDatabase.isDBCompactEdition)
                        ViewDeclaration = MyORIS_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM (" + ViewDeclaration + ") AS " + ViewName + " " + MyORIS_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                else
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName + " " + MyORIS_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";

                // Locations are ordered by item ID, so the rows of one item sit together.
                MySaveDataToDatabaseForList[1].ORDERBY_String = MyORIS_Tools.GlueORDERBY(IDFieldName);
            }
            // Both slots are read in one call. The adapters are passed by reference and kept in
            // fields.
            if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                // On failure the error is queued, then the read is repeated with 1=2 and no ORDER
                // BY. The caller gets an empty result rather than stale rows, and the method
                // returns false.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try { ListDataTable = WorkingDataTableForList[0]; }
                catch { };
                return false;
            }
            // Only on success is the related DataSet built, so ListDataSet stays from the previous
            // call when a read fails.
            ListDataTable = WorkingDataTableForList[0];
            if (GetRelatedTableInfo == true)
                fillAdditionalFields(ref ListDataTable);
            return true;
        }


        /// <summary>
        /// The working tables are renamed in place before copying. ListDataTable refers to slot 0,
        /// so the caller's table is also renamed "Item", while the DataSet gets independent copies.
        /// </summary>
        private void fillAdditionalFields(ref DataTable ListDataTable)
        {
            this.ListDataSet = new DataSet();
            WorkingDataTableForList[0].TableName = "Item";
            WorkingDataTableForList[1].TableName = "ItemLocations";
            this.ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
            this.ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy());
        }

        /// <summary>
        /// The inventory number is set before ActiveDatabase because its setter runs no lookup. The
        /// record is loaded for update, with the inventory number as the key.
        /// </summary>
        public Boolean GetByInventoryNumber(String pInventoryNumber, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            this.InventoryNumber = pInventoryNumber;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, false, true, pIgnoreError);
        }
        /// <summary>
        /// Loads for update using Code as the key. A blank Code fails with 51137 inside
        /// GetProperties.
        /// </summary>
        public Boolean GetByCode(String pCode, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            this.Code = pCode;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, false, false, pIgnoreError);
        }
        /// <summary>
        /// Loads for update by primary key; it behaves exactly as GetByID.
        /// </summary>
        public Boolean Get(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            this._ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, true, false, pIgnoreError);
        }

        /// <summary>
        /// Loads for update by primary key. With pIgnoreError false, a missing row also queues
        /// 51051.
        /// </summary>
        public Boolean GetByID(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            this._ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, true, false, pIgnoreError);
        }


        /// <summary>
        /// Resets all fields except the lookup key, checks read permission, resolves the key to an
        /// ID, reads five tables, then copies the view row into fields. Any false return leaves
        /// fields cleared or partly filled, so callers must check it before using the values.
        /// </summary>
        Boolean GetProperties(GalmeBex.ActionTypeENUM pUpdateAction, Boolean GetInfoByID, Boolean GetInfoByInventoryNumber = false, Boolean pIgnoreError = true)
        {
            this.UpdateAction = pUpdateAction;
            // By ID, Code and InventoryNumber are cleared and _ID is kept. By code, Code is kept
            // and InventoryNumber and _ID are cleared. By inventory number, InventoryNumber is
            // kept and Code and _ID are cleared.
            ClearPublicVariables(GetInfoByID, GetInfoByInventoryNumber);
            // Returns false without queuing an error when the table is not readable.
            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
                return false;
            /*=============ADD EDIT POINT================================*/
            MyORIS_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);

            // For key lookups the key must not be blank: 51137 for Code, 51231 for
            // InventoryNumber.
            if (GetInfoByID == false)
            {
                if (GetInfoByInventoryNumber == false)
                {
                    if (this.Code.Trim() == "")
                    {
                        ActiveDatabase.ErrorAdd(51137, "", "", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                        return false;
                    }
                }
                else
                {
                    if (this.InventoryNumber.Trim() == "")
                    {
                        ActiveDatabase.ErrorAdd(51231, "", "", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                        return false;
                    }
                }
                // The ID is looked up in the base table by Code or InventoryNumber. A result of 0
                // means no match and queues 51111, quoting the key that was used.
                this._ID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue(IDFieldName, TableName, (GetInfoByInventoryNumber == false ? "WHERE [Code]=N'" + this.Code.Replace("'", "''") + "'" : "WHERE [InventoryNumber]=N'" + this.InventoryNumber.Replace("'", "''") + "'"), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (this._ID == 0)
                {
                    ActiveDatabase.ErrorAdd(51111, "", (GetInfoByInventoryNumber == false ? "<T>Code</T>= [" + this.Code + "]" : "<T>Inventory number</T>=[" + this.InventoryNumber + "]"), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                    return false;
                }
            }

            //for basic table
            MySaveDataToDatabase[0].TableName = TableName;
            // Slot 0 is the updatable base row, with permissions taken from the view. Slot 1 is
            // the same record through the view, read only, and supplies the display values.
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + this._ID;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;//if need get permission from View
                                                                 //for ORIS_List--------------------------
                                                                 //for ORIS_List--------------------------
            MySaveDataToDatabase[1].TableName = ViewName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " = " + this._ID;
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;//Not for Update
                                                               //-----------------------------------------

            MySaveDataToDatabase[2].TableName = "OA_Parameters";
            // The RIGHT JOIN keeps the parameters row even when its cost centre does not exist;
            // Name then comes back null and reads as an empty string.
            MySaveDataToDatabase[2].SQL_SELECT_String = "SELECT [P].OA_CostCentreID,[C].Name FROM OA_CostCentre AS [C] RIGHT JOIN OA_Parameters AS [P] ON [C].OA_CostCentreID=[P].OA_CostCentreID ";
            MySaveDataToDatabase[2].TableIsNotForUpdate = true;//Not for Update

            // Slot 3 holds the item's updatable location rows, with permissions taken from the
            // locations view. Slot 4 holds the same rows through the view, for display and
            // editing.
            MySaveDataToDatabase[3].TableName = "OA_ItemLocations";
            MySaveDataToDatabase[3].ID_FieldName = "OA_ItemLocationsID";
            MySaveDataToDatabase[3].WHERE_String = "WHERE " + IDFieldName + " = " + this._ID;
            MySaveDataToDatabase[3].ViewForPermission = "ViewOA_ItemLocations";//if need get permission from View

            MySaveDataToDatabase[4].TableName = "ViewOA_ItemLocations";
            MySaveDataToDatabase[4].ID_FieldName = "OA_ItemLocationsID";
            MySaveDataToDatabase[4].WHERE_String = "WHERE " + IDFieldName + " = " + this._ID;
            MySaveDataToDatabase[4].TableIsNotForUpdate = true;//Not for Update

            /*========================================================*/
            if (MyORIS_Tools.ReadDataFromDatabase((int)GalmeBex.ActionTypeENUM.ActionType_Update, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            /*=============ADD EDIT POINT================================*/
            DataTable_ = WorkingDataTable[0];//------------ADD EDIT ----
            // These fields now refer to the freshly read tables, so any change to them is also a
            // change to WorkingDataTable, which Update and RealDelete save.
            DataView = WorkingDataTable[1];//------------ADD EDIT ----
            DataCostCentre_ = WorkingDataTable[2];//------------ADD EDIT ----
            DataTableLocations = WorkingDataTable[3];//------------ADD EDIT ----
            DataTableLocationsView = WorkingDataTable[4];//------------ADD EDIT ----
            // Handlers are attached to the table now in slot 4 on every load.
            // OnLocationTableNewRow has an empty body.
            DataTableLocationsView.TableNewRow += new DataTableNewRowEventHandler(OnLocationTableNewRow);
            DataTableLocationsView.ColumnChanging += new DataColumnChangeEventHandler(OnLocationColumnChanging);
            //-----------------------------------------------------------
            if (UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                // A missing base row always fails the load; the error is only queued when
                // pIgnoreError is false.
                if (pIgnoreError == false)
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + this._ID, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            // A missing view row fails silently. Every line below reads DataView.Rows[0].
            if (DataView.Rows.Count == 0) return false;
            this._ID = MyORIS_Tools.GetIntValue(DataView.Rows[0][IDFieldName].ToString().Trim());
            // Code and InventoryNumber go through their setters, which only remove newlines. Name
            // is trimmed instead.
            Code = DataView.Rows[0]["Code"].ToString();
            Name = DataView.Rows[0]["Name"].ToString().Trim();
            _ItemType = (ItemTypeENUM)MyORIS_Tools.GetIntValue(DataView.Rows[0]["Item type"].ToString());
            // The stored integer is checked before it is cast. An undefined value queues 51065 and
            // stops the load, leaving the fields below at their cleared defaults.
            if (Enum.IsDefined(typeof(DepreciationAccrueMethodENUM), MyORIS_Tools.GetIntValue(DataView.Rows[0]["Depreciation accrue method"].ToString())) == false)
            {
                ActiveDatabase.ErrorAdd(51065, "", "<T>Invalid</T> <T>Depreciation accrue method</T> [" + DataView.Rows[0]["Depreciation accrue method"].ToString() + "].\n<T>Available</T> <T>Value</T> [0,1,2,3,4,5,6].\n<T>Code</T>: " + Code, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            this.DepreciationAccrueMethod = (DepreciationAccrueMethodENUM)MyORIS_Tools.GetIntValue(DataView.Rows[0]["Depreciation accrue method"].ToString());
            _ItemGroup = DataView.Rows[0]["Item groups"].ToString().Trim();
            _ItemGroupCode = DataView.Rows[0]["Item group code"].ToString().Trim();
            _OA_ItemGroupID = MyORIS_Tools.GetIntValue(DataView.Rows[0]["OA_ItemGroupID"].ToString().Trim());
            _Manufacturers = DataView.Rows[0]["Manufacturer"].ToString().Trim();
            _OA_ManufacturersID = MyORIS_Tools.GetIntValue(DataView.Rows[0]["OA_ManufacturersID"].ToString().Trim());
            InventoryNumber = DataView.Rows[0]["Inventory number"].ToString().Trim();
            // An empty ToString() means DBNull: the flag is set and the date reset. Otherwise the
            // value is cast to DateTime and passed through GetDateTimeValue. The same pattern
            // repeats for the other dates and for Transmetted.
            if (string.IsNullOrEmpty(DataView.Rows[0]["Production date"].ToString()))
            {
                _IsProductionDateNULL = true;
                _ProductionDate = new System.DateTime();
            }
            else
            {
                _IsProductionDateNULL = false;
                _ProductionDate = MyORIS_Tools.GetDateTimeValue((DateTime)DataView.Rows[0]["Production date"], true);
            }
            if (string.IsNullOrEmpty(DataView.Rows[0]["Date of expiration"].ToString()))
            {
                _IsDateOfExpirationNull = true;
                _DateOfExpiration = new System.DateTime();
            }
            else
            {
                _IsDateOfExpirationNull = false;
                _DateOfExpiration = MyORIS_Tools.GetDateTimeValue((DateTime)DataView.Rows[0]["Date of expiration"], true);
            }
            if (string.IsNullOrEmpty(DataView.Rows[0]["Income date"].ToString()))
            {
                _IsIncomeDateNULL = true;
                _IncomeDate = new System.DateTime();
            }
            else
            {
                _IsIncomeDateNULL = false;
                _IncomeDate = MyORIS_Tools.GetDateTimeValue((DateTime)DataView.Rows[0]["Income date"], true);
            }
            if (string.IsNullOrEmpty(DataView.Rows[0]["Date functioning began"].ToString()))
            {
                _IsDateFunctioningBeganNULL = true;
                _DateFunctioningBegan = new System.DateTime();
            }
            else
            {
                _IsDateFunctioningBeganNULL = false;
                _DateFunctioningBegan = MyORIS_Tools.GetDateTimeValue((DateTime)DataView.Rows[0]["Date functioning began"], true);
            }
            if (string.IsNullOrEmpty(DataView.Rows[0]["Close date"].ToString()))
            {
                _IsCloseDateNULL = true;
                _CloseDate = new System.DateTime();
            }
            else
            {
                _IsCloseDateNULL = false;
                _CloseDate = MyORIS_Tools.GetDateTimeValue((DateTime)DataView.Rows[0]["Close date"], true);
            }
            BalanceCost = MyORIS_Tools.GetDoubleValue(DataView.Rows[0]["Balance cost"].ToString().Trim(), 8);
            Quantity = MyORIS_Tools.GetDoubleValue(DataView.Rows[0]["Quantity"].ToString().Trim(), 8);
            LiquidationValue = MyORIS_Tools.GetDoubleValue(DataView.Rows[0]["Liquidation value"].ToString().Trim(), 8);
            ServiceLife = MyORIS_Tools.GetDoubleValue(DataView.Rows[0]["Service life"].ToString().Trim(), 8);
            ProductionQuantityServiceLife = MyORIS_Tools.GetDoubleValue(DataView.Rows[0]["Production quantity service life"].ToString().Trim(), 8);
            ProductionQuantityChargingPeriod = MyORIS_Tools.GetDoubleValue(DataView.Rows[0]["Production quantity charging period"].ToString().Trim(), 8);
            RemainedMonthsQuantityServiceLife = MyORIS_Tools.GetDoubleValue(DataView.Rows[0]["Remained months quantity service life"].ToString().Trim(), 8);
            YearDepreciationCoefficient = MyORIS_Tools.GetDoubleValue(DataView.Rows[0]["Year depreciation coefficient"].ToString().Trim(), 8);
            ChargingMonthsQuantity = MyORIS_Tools.GetDoubleValue(DataView.Rows[0]["Charging months quantity"].ToString().Trim(), 8);
            DepreciationCost = MyORIS_Tools.GetDoubleValue(DataView.Rows[0]["Depreciation cost"].ToString().Trim(), 8);
            DepreciationAccrueAmount = MyORIS_Tools.GetDoubleValue(DataView.Rows[0]["Depreciation accrue amount"].ToString().Trim(), 8);
            TotalWearRevaluationAmount = MyORIS_Tools.GetDoubleValue(DataView.Rows[0]["Total wear revaluation amount"].ToString().Trim(), 8);
            TotalWear = MyORIS_Tools.GetDoubleValue(DataView.Rows[0]["Total wear"].ToString().Trim(), 8);
            BalanceCostRevaluationAmount = MyORIS_Tools.GetDoubleValue(DataView.Rows[0]["Balance cost revaluation amount"].ToString().Trim(), 8);
            // The account, group, department, unit and cost-unit backing fields are assigned
            // directly rather than through their setters. Loading therefore runs no lookup queries
            // or license checks and uses the view's joined names as they are.
            _BalanceCostParentAccount = DataView.Rows[0]["Balance cost parent account"].ToString().Trim();
            _BalanceCostParentAccountOA_AccountsID = MyORIS_Tools.GetIntValue(DataView.Rows[0]["OA_AccountsID"].ToString().Trim());
            _OA_AccountsIDExpenseAccount = MyORIS_Tools.GetIntValue(DataView.Rows[0]["OA_AccountsIDExpenseAccount"].ToString().Trim());
            _ItemWriteOffExpenseAccount = MyORIS_Tools.GetStringValue(DataView.Rows[0]["Item write-off expense account"].ToString().Trim());
            _WearAccrueParentAccount = DataView.Rows[0]["Wear accrue parent account"].ToString().Trim();
            _TotalWearOA_AccounstID = MyORIS_Tools.GetIntValue(DataView.Rows[0]["TotalWearOA_AccountsID"].ToString().Trim());
            VAT = MyORIS_Tools.GetDoubleValue(DataView.Rows[0]["VAT"].ToString().Trim(), 8);
            Comment = DataView.Rows[0]["Comment"].ToString().Trim();
            _Department = DataView.Rows[0]["Department"].ToString().Trim();
            _OA_EmployeeDepartmentID = MyORIS_Tools.GetIntValue(DataView.Rows[0]["OA_EmployeeDepartmentID"].ToString().Trim());
            _Unit = DataView.Rows[0]["Unit"].ToString().Trim();
            _OA_StockUnitsID = MyORIS_Tools.GetIntValue(DataView.Rows[0]["OA_StockUnitsID"].ToString().Trim());
            _CostUnit = DataView.Rows[0]["Cost unit"].ToString().Trim();
            _CostUnitCode = DataView.Rows[0]["Cost unit code"].ToString().Trim();
            _OA_CostUnitID = MyORIS_Tools.GetIntValue(DataView.Rows[0]["OA_CostUnitID"].ToString().Trim());
            // TechnicalDatas is the only field read from the base row rather than from the view.
            TechnicalDatas = DataTable_.Rows[0]["TechnicalDatas"].ToString().Trim();
            ManufacturerNumber = DataView.Rows[0]["Manufacturer number"].ToString().Trim();
            WrittenOff = MyORIS_Tools.GetBooleanValue(DataView.Rows[0]["Written off"].ToString().Trim());
            TotalWearByPurchaseDocument = MyORIS_Tools.GetDoubleValue(DataView.Rows[0]["Total wear by purchase document"].ToString().Trim(), 8);
            _ResponsiblePerson = DataView.Rows[0]["Responsible person"].ToString().Trim();
            _OA_DebitorCreditorID = MyORIS_Tools.GetIntValue(DataView.Rows[0]["OA_DebitorCreditorID"].ToString().Trim());
            ClosedByDesintegration = MyORIS_Tools.GetBooleanValue(DataView.Rows[0]["Closed by desintegration"].ToString().Trim());
            ClosedByIntegration = MyORIS_Tools.GetBooleanValue(DataView.Rows[0]["Closed by integration"].ToString().Trim());
            VATType = (VATTypeItemENUM)MyORIS_Tools.GetIntValue(DataView.Rows[0]["VAT type"].ToString());
            if (string.IsNullOrEmpty(DataView.Rows[0]["Transmetted"].ToString())) { _IsTransmettedNULL = true; _Transmetted = new System.DateTime(); }
            else { _IsTransmettedNULL = false; _Transmetted = MyORIS_Tools.GetDateTimeValue((DateTime)DataView.Rows[0]["Transmetted"], true); }
            SalePrice = MyORIS_Tools.GetDoubleValue(DataView.Rows[0]["Sale price"].ToString().Trim(), 8);
            // The currency goes through its setter, so its name comes from a lookup in
            // OA_Currencies rather than from the view. A missing currency queues 51190 while
            // loading.
            OA_CurrenciesID = MyORIS_Tools.GetIntValue(DataView.Rows[0]["OA_CurrenciesID"].ToString().Trim());
            // With the insert action, the cost centre defaults to the one in the parameters row.
            // Otherwise it comes from the item's view row.
            if (pUpdateAction == ActionTypeENUM.ActionType_Insert)//AddNew
            {
                _OA_CostCentreID = MyORIS_Tools.GetIntValue(DataCostCentre_.Rows[0]["OA_CostCentreID"].ToString().Trim());
                _CostCentre = DataCostCentre_.Rows[0]["Name"].ToString().Trim();
            }
            else
            {
                _OA_CostCentreID = MyORIS_Tools.GetIntValue(DataView.Rows[0]["OA_CostCentreID"].ToString().Trim());
                _CostCentre = DataView.Rows[0]["Cost centre"].ToString().Trim();
            }
            NotValuable = MyORIS_Tools.GetBooleanValue(DataView.Rows[0]["Not valuable"].ToString().Trim());
            /*========================================================*/
            return true;
        }


        /// <summary>
        /// Resets the keys and prepares empty tables for a new item. PrepareNewProperties proposes
        /// Code as the highest existing ID plus one.
        /// </summary>
        public Boolean AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            this._ID = 0;
            this.Code = "";
            this.InventoryNumber = "";
            return PrepareNewProperties(true);
        }

        /// <summary>
        /// Loads the source item as an update, then drops its ID and switches to insert, so the
        /// next Update inserts a copy holding the loaded field values. A non-blank InventoryNumber
        /// carried over fails CheckProperties with 51230, because on insert no ID is excluded from
        /// the uniqueness query.
        /// </summary>
        public Boolean Duplicate(DataBase pActiveDataBase, int pID)
        {
            ActiveDatabase = pActiveDataBase;
            this._ID = pID;
            if (GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, true, false, true) == false)
                return false;
            // The loaded tables, including the source's location rows, stay in the working slots
            // for the insert.
            this._ID = 0;
            UpdateAction = GalmeBex.ActionTypeENUM.ActionType_Insert;
            return true;
        }


        /// <summary>
        /// Defaults: empty strings, zero IDs and amounts, null flags true, FixedAsset, method None
        /// and VAT Standard. The two flags decide which lookup key survives.
        /// </summary>
        private void ClearPublicVariables(Boolean GetValueByID = true, Boolean GetInfoByInventoryNumber = false)
        {
            /*=============ADD EDIT POINT================================*/
            if (GetValueByID == true)
            {
                Code = "";
                InventoryNumber = "";
            }
            else
            {

                if (GetInfoByInventoryNumber == true)
                    Code = "";
                else InventoryNumber = "";
                // A key lookup starts from ID 0, so a failed lookup cannot leave an earlier
                // record's ID in place.
                this._ID = 0;
            }
            Name = "";
            _ItemType = ItemTypeENUM.FixedAsset;
            DepreciationAccrueMethod = DepreciationAccrueMethodENUM.None;

            //-------------------------- NULL propertis ------
            _ItemGroup = "";
            _ItemGroupCode = "";
            _OA_ItemGroupID = 0;
            _Manufacturers = "";
            _OA_ManufacturersID = 0;
            _IsProductionDateNULL = true;
            _ProductionDate = new System.DateTime();
            _IsDateOfExpirationNull = true;
            _DateOfExpiration = new System.DateTime();
            _IsIncomeDateNULL = true;
            _IncomeDate = new System.DateTime();
            _IsDateFunctioningBeganNULL = true;
            _DateFunctioningBegan = new System.DateTime();
            _IsCloseDateNULL = true;
            _CloseDate = new System.DateTime();

            _IsTransmettedNULL = true;
            _Transmetted = new System.DateTime();
            BalanceCost = 0;
            Quantity = 0;
            LiquidationValue = 0;
            ServiceLife = 0;
            ProductionQuantityServiceLife = 0;
            ProductionQuantityChargingPeriod = 0;
            RemainedMonthsQuantityServiceLife = 0;
            YearDepreciationCoefficient = 0;
            ChargingMonthsQuantity = 0;
            DepreciationCost = 0;
            DepreciationAccrueAmount = 0;
            TotalWearRevaluationAmount = 0;
            TotalWear = 0;
            BalanceCostRevaluationAmount = 0;
            _BalanceCostParentAccount = "";
            _BalanceCostParentAccountOA_AccountsID = 0;
            _ItemWriteOffExpenseAccount = "";
            _OA_AccountsIDExpenseAccount = 0;
            _WearAccrueParentAccount = "";
            _TotalWearOA_AccounstID = 0;
            VAT = 0;
            Comment = "";
            _Department = "";
            _OA_EmployeeDepartmentID = 0;
            _Unit = "";
            _OA_StockUnitsID = 0;
            _CostUnit = "";
            _CostUnitCode = "";
            _OA_CostUnitID = 0;
            TechnicalDatas = "";
            ManufacturerNumber = "";
            WrittenOff = false;
            TotalWearByPurchaseDocument = 0;
            _ResponsiblePerson = "";
            _ResponsiblePersonIdentityNumber = "";
            _OA_DebitorCreditorID = 0;
            ResponsiblePersoneHasBennChanged = false;
            SalePrice = 0;
            _OA_CurrenciesID = 0;
            _Currencies = "";
            _OA_CostCentreID = 0;
            _CostCentre = "";
            NotValuable = false;
            /*========================================================*/
            ClosedByDesintegration = false;
            ClosedByIntegration = false;
            VATType = VATTypeItemENUM.Standard;
        }

        /// <summary>
        /// Sets the insert action, clears all fields and reads the working tables for a new record.
        /// The read receives the insert action code: UpdateAction.GetHashCode() yields the enum's
        /// integer value, the same as the cast GetProperties uses.
        /// </summary>
        Boolean PrepareNewProperties(Boolean GetByID)
        {
            UpdateAction = GalmeBex.ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables(true, false);
            _ID = 0;
            MyORIS_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);
            /*=============ADD EDIT POINT================================*/
            //for basic table
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // ID 0 selects no saved item. SetProperties later needs a row in slot 0, which has to
            // come from this read run with the insert action.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;//if need get permission from View
            //for ORIS_List--------------------------
            MySaveDataToDatabase[1].TableName = ViewName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " = " + this._ID;
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;//Not for Update
                                                               //----------------------------------------------
            MySaveDataToDatabase[2].TableName = TableName;
            MySaveDataToDatabase[2].ID_FieldName = IDFieldName;
            // Slot 2 now holds MAX of the ID instead of the parameters row. When it returns a row,
            // Code becomes that value plus one: a maximum of 41 gives "42".
            MySaveDataToDatabase[2].SQL_SELECT_String = "SELECT MAX(" + IDFieldName + ") FROM " + TableName;
            MySaveDataToDatabase[2].TableIsNotForUpdate = true;//Not for Update

            MySaveDataToDatabase[3].TableName = "OA_ItemLocations";
            MySaveDataToDatabase[3].ID_FieldName = "OA_ItemLocationsID";
            MySaveDataToDatabase[3].WHERE_String = "WHERE " + IDFieldName + " = " + this._ID;
            MySaveDataToDatabase[3].ViewForPermission = "ViewOA_ItemLocations";//if need get permission from View

            MySaveDataToDatabase[4].TableName = "ViewOA_ItemLocations";
            MySaveDataToDatabase[4].ID_FieldName = "OA_ItemLocationsID";
            MySaveDataToDatabase[4].WHERE_String = "WHERE " + IDFieldName + " = " + this._ID;
            MySaveDataToDatabase[4].TableIsNotForUpdate = true;//Not for Update

            /*========================================================*/
            if (MyORIS_Tools.ReadDataFromDatabase(UpdateAction.GetHashCode(), MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            /*=============ADD EDIT POINT================================*/
            if (WorkingDataTable[2].Rows.Count > 0)
                Code = (MyORIS_Tools.GetIntValue(WorkingDataTable[2].Rows[0][0].ToString()) + 1).ToString();

            // DataCostCentre_ is not reassigned here, since slot 2 holds the maximum ID rather
            // than the parameters row.
            DataTable_ = WorkingDataTable[0];//------------ADD EDIT ----
            DataView = WorkingDataTable[1];//------------ADD EDIT ----
            DataTableLocations = WorkingDataTable[3];//------------ADD EDIT ----
            DataTableLocationsView = WorkingDataTable[4];//------------ADD EDIT ----
            // Handlers are attached as in GetProperties, so the locations of a new item get the
            // same lookup behaviour.
            DataTableLocationsView.TableNewRow += new DataTableNewRowEventHandler(OnLocationTableNewRow);
            DataTableLocationsView.ColumnChanging += new DataColumnChangeEventHandler(OnLocationColumnChanging);
            /*========================================================*/
            return true;
        }


        private void OnLocationTableNewRow(object sender, DataTableNewRowEventArgs args)
        {
        }
        /// <summary>
        /// Handles edits of OA_CostCentreLocationsID on the locations view by filling the row's
        /// location and cost-centre columns. Exceptions from the lookup are swallowed, and the
        /// guard is cleared at the end in every case.
        /// </summary>
        private void OnLocationColumnChanging(object sender, DataColumnChangeEventArgs args)
        {
            if (SecondSetValue) return;
            try
            {
                switch (args.Column.ColumnName)
                {
                    case "OA_CostCentreLocationsID":
                        if (ChangeOA_CostCentreLocationsID(args.ProposedValue.ToString(), args.Row) == false)
                        {
                            // A failed lookup sets the proposed value back to the column's current
                            // value, so the edit is rejected and the old location stays.
                            args.ProposedValue = args.Row[args.Column.ColumnName];
                            this.SecondSetValue = true;
                        }
                        break;
                }
            }
            catch { }
            // ChangeOA_CostCentreLocationsID leaves the guard set and relies on this line to clear
            // it.
            this.SecondSetValue = false;
        }
        /// <summary>
        /// Raises the guard so that its own writes to the row do not re-enter the handler. 0, or
        /// text that converts to 0, clears the four columns and is accepted. Otherwise the location
        /// is looked up and copied in, or 51120 is queued and false returned.
        /// </summary>
        private Boolean ChangeOA_CostCentreLocationsID(String NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            int tempID = MyORIS_Tools.GetIntValue(NewValue);
            if (tempID == 0)
            {
                CurrentRow["OA_CostCentreLocationsID"] = DBNull.Value;
                CurrentRow["Location"] = "";
                CurrentRow["OA_CostCentreID"] = DBNull.Value;
                CurrentRow["Cost centre"] = "";
                return true;
            }
            DataTable DT = new DataTable();
            // The RIGHT JOIN keeps a location whose cost centre is missing; OA_CostCentreID and
            // Cost centre then receive null values from the query.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_CostCentreLocations].[OA_CostCentreLocationsID],[OA_CostCentreLocations].[Location],[OA_CostCentre].[OA_CostCentreID],[OA_CostCentre].[Name]  FROM [OA_CostCentre] RIGHT JOIN [OA_CostCentreLocations] ON [OA_CostCentre].[OA_CostCentreID]=[OA_CostCentreLocations].[OA_CostCentreID] WHERE [OA_CostCentreLocationsID]=" + tempID.ToString(), DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (DT.Rows.Count != 0)
            {
                CurrentRow["OA_CostCentreLocationsID"] = DT.Rows[0]["OA_CostCentreLocationsID"];
                CurrentRow["Location"] = DT.Rows[0]["Location"];
                CurrentRow["OA_CostCentreID"] = DT.Rows[0]["OA_CostCentreID"];
                CurrentRow["Cost centre"] = DT.Rows[0]["Name"];
                DT = null;
            }
            else
            {
                ActiveDatabase.ErrorAdd(51120, "", RecordVisualizer() + "<T>OA_StockUnitsID=</T>" + NewValue, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckAccountProperties", "JaldaDor", 0);
                DT = null;
                return false;
            }
            return true;
        }


        /// <summary>
        /// Copies every editable field into the first row of DataTable_. Zero IDs and flagged dates
        /// become DBNull, and ItemType is forced to FixedAsset. Fails with 51146 when the row does
        /// not exist, for example after a failed load.
        /// </summary>
        private Boolean SetProperties()
        {
            /*=============ADD EDIT POINT================================*/
            if (DataTable_.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51146, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_.Rows[0]["Code"] = Code;//------------ADD EDIT ----
            DataTable_.Rows[0]["Name"] = (object)Name;//------------ADD EDIT ----
            DataTable_.Rows[0]["ItemType"] = ItemTypeENUM.FixedAsset;//------------ADD EDIT ----
            // Passing the name string to Enum.IsDefined checks names: a defined member prints its
            // name and passes, while an undefined value such as 9 prints "9", matches no name, and
            // queues 51065.
            if (Enum.IsDefined(typeof(DepreciationAccrueMethodENUM), DepreciationAccrueMethod.ToString()) == false)
            {
                ActiveDatabase.ErrorAdd(51065, "", "<T>Invalid</T> <T>Depreciation accrue method</T> [" + DepreciationAccrueMethod.ToString() + "].\n<T>Available</T> <T>Value</T> [0,1,2,3,4,5,6].\n<T>Code</T>: " + Code, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_.Rows[0]["DepreciationAccrueMethod"] = (object)DepreciationAccrueMethod;//------------ADD EDIT ----
            // Each optional foreign key follows one rule: a non-zero ID is stored and 0 is stored
            // as DBNull.
            if (_OA_ItemGroupID != 0)
                DataTable_.Rows[0]["OA_ItemGroupID"] = (object)_OA_ItemGroupID;//------------ADD EDIT ----
            else
                DataTable_.Rows[0]["OA_ItemGroupID"] = (object)DBNull.Value;//------------ADD EDIT ----
            if (_OA_ManufacturersID != 0)
                DataTable_.Rows[0]["OA_ManufacturersID"] = (object)_OA_ManufacturersID;//------------ADD EDIT ----
            else
                DataTable_.Rows[0]["OA_ManufacturersID"] = (object)DBNull.Value;//------------ADD EDIT ----
            DataTable_.Rows[0]["InventoryNumber"] = InventoryNumber.Trim();//------------ADD EDIT ----
            // Each flagged date is stored as DBNull while its flag is true, whatever DateTime the
            // field holds.
            if (_IsProductionDateNULL) DataTable_.Rows[0]["ProductionDate"] = (object)DBNull.Value;
            else DataTable_.Rows[0]["ProductionDate"] = (object)_ProductionDate;//------------ADD EDIT ----
            if (_IsDateOfExpirationNull) DataTable_.Rows[0]["DateOfExpiration"] = (object)DBNull.Value;
            else DataTable_.Rows[0]["DateOfExpiration"] = (object)_DateOfExpiration;//------------ADD EDIT ----
            if (_IsIncomeDateNULL) DataTable_.Rows[0]["IncomeDate"] = (object)DBNull.Value;
            else DataTable_.Rows[0]["IncomeDate"] = (object)_IncomeDate;//------------ADD EDIT ----
            if (_IsDateFunctioningBeganNULL) DataTable_.Rows[0]["DateFunctioningBegan"] = (object)DBNull.Value;
            else DataTable_.Rows[0]["DateFunctioningBegan"] = (object)_DateFunctioningBegan;//------------ADD EDIT ----
            if (_IsCloseDateNULL) DataTable_.Rows[0]["CloseDate"] = (object)DBNull.Value;
            else DataTable_.Rows[0]["CloseDate"] = (object)_CloseDate;//------------ADD EDIT ----
            DataTable_.Rows[0]["BalanceCost"] = (object)BalanceCost;//------------ADD EDIT ----
            DataTable_.Rows[0]["Quantity"] = (object)Quantity;//------------ADD EDIT ----
            DataTable_.Rows[0]["LiquidationValue"] = (object)LiquidationValue;//------------ADD EDIT ----
            DataTable_.Rows[0]["ServiceLife"] = (object)ServiceLife;//------------ADD EDIT ----
            DataTable_.Rows[0]["ProductionQuantityServiceLife"] = (object)ProductionQuantityServiceLife;//------------ADD EDIT ----
            DataTable_.Rows[0]["ProductionQuantityChargingPeriod"] = (object)ProductionQuantityChargingPeriod;//------------ADD EDIT ----
            DataTable_.Rows[0]["RemainedMonthsQuantityServiceLife"] = (object)RemainedMonthsQuantityServiceLife;//------------ADD EDIT ----
            DataTable_.Rows[0]["YearDepreciationCoefficient"] = (object)YearDepreciationCoefficient;//------------ADD EDIT ----
            DataTable_.Rows[0]["ChargingMonthsQuantity"] = (object)ChargingMonthsQuantity;//------------ADD EDIT ----
            DataTable_.Rows[0]["DepreciationCost"] = (object)DepreciationCost;//------------ADD EDIT ----
            DataTable_.Rows[0]["DepreciationAccrueAmount"] = (object)DepreciationAccrueAmount;//------------ADD EDIT ----
            DataTable_.Rows[0]["TotalWearRevaluationAmount"] = (object)TotalWearRevaluationAmount;//------------ADD EDIT ----
            DataTable_.Rows[0]["TotalWear"] = (object)TotalWear;//------------ADD EDIT ----
            DataTable_.Rows[0]["BalanceCostRevaluationAmount"] = (object)BalanceCostRevaluationAmount;//------------ADD EDIT ----
            DataTable_.Rows[0]["VAT"] = (object)VAT;//------------ADD EDIT ----
            DataTable_.Rows[0]["ClosedByDesintegration"] = (object)ClosedByDesintegration;//------------ADD EDIT ----
            DataTable_.Rows[0]["ClosedByIntegration"] = (object)ClosedByIntegration;//------------ADD EDIT ----
            DataTable_.Rows[0]["VATType"] = (object)VATType;//------------ADD EDIT ----
            if (this._BalanceCostParentAccountOA_AccountsID != 0)
                DataTable_.Rows[0]["OA_AccountsID"] = (object)_BalanceCostParentAccountOA_AccountsID;//------------ADD EDIT ----
            else
                DataTable_.Rows[0]["OA_AccountsID"] = DBNull.Value;//------------ADD EDIT ---
            if (_TotalWearOA_AccounstID != 0)
                DataTable_.Rows[0]["TotalWearOA_AccountsID"] = (object)_TotalWearOA_AccounstID;//------------ADD EDIT ----
            else
                DataTable_.Rows[0]["TotalWearOA_AccountsID"] = (object)DBNull.Value;//------------ADD EDIT ----
            if (_OA_AccountsIDExpenseAccount == 0)
                DataTable_.Rows[0]["OA_AccountsIDExpenseAccount"] = (object)DBNull.Value;//------------ADD EDIT ----
            else
                DataTable_.Rows[0]["OA_AccountsIDExpenseAccount"] = (object)_OA_AccountsIDExpenseAccount;//------------ADD EDIT ----
            if (_OA_EmployeeDepartmentID != 0)
                DataTable_.Rows[0]["OA_EmployeeDepartmentID"] = (object)_OA_EmployeeDepartmentID;//------------ADD EDIT ----
            else
                DataTable_.Rows[0]["OA_EmployeeDepartmentID"] = (object)DBNull.Value;//------------ADD EDIT ----

            DataTable_.Rows[0]["Comment"] = Comment;//------------ADD EDIT ----


            // The unit stored in the row is compared before it is overwritten. If the row holds 3
            // and the field is 5, PrevOA_StockUnitsID becomes 3 and the change flag is set, and
            // Update later moves entries with unit 3 to unit 5. Moving this block after the write
            // would lose the old value.
            OA_StockUnitsIDChanged = false;
            if (MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_StockUnitsID"].ToString()) != _OA_StockUnitsID)
            {
                this.PrevOA_StockUnitsID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_StockUnitsID"].ToString());
                this.OA_StockUnitsIDChanged = true;
            }
            // The unit is written only after the previous value has been captured.
            if (this._OA_StockUnitsID != 0)
                DataTable_.Rows[0]["OA_StockUnitsID"] = (object)_OA_StockUnitsID;//------------ADD EDIT ----
            else
                DataTable_.Rows[0]["OA_StockUnitsID"] = (object)DBNull.Value;//------------ADD EDIT ---

            if (_OA_CostUnitID != 0)
                DataTable_.Rows[0]["OA_CostUnitID"] = (object)_OA_CostUnitID;//------------ADD EDIT ----
            else
                DataTable_.Rows[0]["OA_CostUnitID"] = (object)DBNull.Value;//------------ADD EDIT ----

            DataTable_.Rows[0]["TechnicalDatas"] = TechnicalDatas;//------------ADD EDIT ----
            DataTable_.Rows[0]["ManufacturerNumber"] = ManufacturerNumber;//------------ADD EDIT ----
            DataTable_.Rows[0]["WrittenOff"] = (object)WrittenOff;//------------ADD EDIT ----
            DataTable_.Rows[0]["TotalWearByPurchaseDocument"] = (object)TotalWearByPurchaseDocument;//------------ADD EDIT ----
            if (_OA_DebitorCreditorID != 0)
                DataTable_.Rows[0]["OA_DebitorCreditorID"] = (object)_OA_DebitorCreditorID;//------------ADD EDIT ----
            else
                DataTable_.Rows[0]["OA_DebitorCreditorID"] = (object)DBNull.Value;//------------ADD EDIT ----
            if (_IsTransmettedNULL) DataTable_.Rows[0]["Transmetted"] = (object)DBNull.Value;//------------ADD EDIT ----
            else DataTable_.Rows[0]["Transmetted"] = (object)_Transmetted;//------------ADD EDIT ----
            DataTable_.Rows[0]["SalePrice"] = (object)SalePrice;//------------ADD EDIT ----
            if (_OA_CostCentreID == 0)
                DataTable_.Rows[0]["OA_CostCentreID"] = DBNull.Value;//------------ADD EDIT ----
            else
                DataTable_.Rows[0]["OA_CostCentreID"] = (object)_OA_CostCentreID;//------------ADD EDIT ----
            if (_OA_CurrenciesID == 0)
            {
                DataTable_.Rows[0]["OA_CurrenciesID"] = (object)DBNull.Value;//------------ADD EDIT ----
            }
            else
                DataTable_.Rows[0]["OA_CurrenciesID"] = (object)_OA_CurrenciesID;//------------ADD EDIT ----
            DataTable_.Rows[0]["NotValuable"] = NotValuable;
            /*========================================================*/
            return true;
        }



        /// <summary>
        /// The order is SetProperties, item permission, CheckProperties, location rebuild, location
        /// permission, transaction, save, account sync, unit propagation, responsible-person record
        /// and commit. Every failure after the transaction begins rolls back. Checks run before the
        /// transaction, so a rejected save leaves no open transaction.
        /// </summary>
        public Boolean Update()
        {
            if (SetProperties() == false) return false;
            // IsActionEnable fills slot 0's PermissionWHERE_String by reference, so the later save
            // receives the permission filter.
            if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false) return false;
            if (CheckProperties(UpdateAction) == false) return false;
            //
            Fill_ItemLocations("OA_ItemLocationsID");
            // The locations get their own permission check against their view, with its filter
            // written into slot 3.
            if (ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_ItemLocations", "OA_ItemLocations", ref MySaveDataToDatabase[3].PermissionWHERE_String, DataTableLocations) == false) return false;
            //

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // IsExternalDBTransaction is set by DB_BeginTransaction and handed back to every
            // rollback and commit in this method, so they act on the same transaction state.
            Boolean IsOK = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Comment", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);
            if (IsOK == false)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "MelroRo", 0);
                return false;
            }
            // After an insert, the new key is read back from the saved row. The account sync, the
            // OA_Entries update and the change record below all need the real ID.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());//need for insert
            // Finds the item's own sub-account under the balance parent. If the existing account
            // cannot be loaded, the whole save is rolled back without a separate error.
            if (this.BalanceCostParentAccountOA_AccountsID != 0)
            {
                if (!MyAccount.Get(this.BalanceCostParentAccountOA_AccountsID, this.ActiveDatabase, true))
                {
                    MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                    return false;
                }
                int AccountsID = MyAccount.GetAccountByParent(this.BalanceCostParentAccountOA_AccountsID, AccountCategoryENUM.Item, _ID, this.ActiveDatabase, true, false);
                if (AccountsID != 0)
                {
                    Boolean ItemIsClosed = MyORIS_Tools.GetBooleanValue(MyORIS_Tools.GetValue("[Close]", "[OA_Accounts]", " WHERE [OA_AccountsID]=" + AccountsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    // Equality here means the flags disagree. With CloseDate set, IsCloseDateNULL
                    // is false, so an open account (Close false) is updated to 1. With no
                    // CloseDate, a closed account is reopened with 0. Accounts already in line are
                    // not touched.
                    if (ItemIsClosed == IsCloseDateNULL)
                    {
                        MyORIS_Tools.RunSQLCommand("UPDATE [OA_Accounts] SET [Close] =" + (IsCloseDateNULL == false ? " 1 " : " 0 ") + "WHERE [OA_AccountsID]=" + AccountsID.ToString() + "", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, this.GetType().Name, "OA_Accounts", AccountsID, false);
                    }
                }
            }
            if (this.TotalWearOA_AccounstID != 0)
            {
                // The same sync for the wear account. An unknown wear account ID queues error 501
                // with that ID and the item's code and name, then rolls back.
                if (!MyAccount.Get(this.TotalWearOA_AccounstID, this.ActiveDatabase, true))
                {
                    ActiveDatabase.ErrorAdd(501, "ველში \"TotalWearOA_AccounstID\" მითითებულია არ არსებული ანგარიშის ID [" + TotalWearOA_AccounstID.ToString() + "] !", "Item [" + Code + "] " + Name, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "OA_BusinessObject", 0);
                    MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                    return false;
                }
                int AccountsID = MyAccount.GetAccountByParent(this.TotalWearOA_AccounstID, AccountCategoryENUM.Item, _ID, this.ActiveDatabase, true, false);
                if (AccountsID != 0)
                {
                    Boolean ItemIsClosed = MyORIS_Tools.GetBooleanValue(MyORIS_Tools.GetValue("[Close]", "[OA_Accounts]", " WHERE [OA_AccountsID]=" + AccountsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    if (ItemIsClosed == IsCloseDateNULL)
                    {
                        MyORIS_Tools.RunSQLCommand("UPDATE [OA_Accounts] SET [Close] =" + (IsCloseDateNULL == false ? " 1 " : " 0 ") + "WHERE [OA_AccountsID]=" + AccountsID.ToString() + "", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, this.GetType().Name, "OA_Accounts", AccountsID, false);
                    }
                }
            }


            // Only when an existing item changes unit: entries on the item's accounts that still
            // carry the previous unit are switched to the new one within the same transaction.
            if ((UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Update) && OA_StockUnitsIDChanged == true)
            {
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_Entries] SET [OA_StockUnitsID] =" + this._OA_StockUnitsID.ToString() + "WHERE [OA_AccountsID] IN (SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [OA_ItemsID]=" + this._ID.ToString() + ") AND [OA_StockUnitsID]=" + this.PrevOA_StockUnitsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, this.GetType().Name, "OA_Entries", 0, false);
            }

            // The change record prepared by CheckProperties is saved inside the open transaction,
            // so a failure undoes the item save as well.
            if (ResponsiblePersoneHasBennChanged == true)
            {
                if (!MyItemChangeOfResponsiblePerson.Update())
                {
                    MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                    return false;
                }
            }
            /*========================================================*/
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

        /// <summary>
        /// Makes DataTableLocations match DataTableLocationsView by the column named in
        /// RelTableIdFieldName (Update passes OA_ItemLocationsID). Base rows with ID 0, or whose ID
        /// is absent from the view, are deleted. Then every view row is copied onto its matching
        /// base row or onto a new one.
        /// </summary>
        public void Fill_ItemLocations(String RelTableIdFieldName)
        {
            // The loop runs backwards so that deleting a row does not shift the rows still to be
            // visited.
            for (int i = DataTableLocations.Rows.Count - 1; i >= 0; i--)
            {
                if (MyORIS_Tools.GetIntValue(DataTableLocations.Rows[i][RelTableIdFieldName].ToString()) == 0)
                    DataTableLocations.Rows[i].Delete();
                else if (MyORIS_Tools.FindInDataTable(DataTableLocationsView, RelTableIdFieldName, DataTableLocations.Rows[i][RelTableIdFieldName].ToString(), 0, false) == -1)
                    DataTableLocations.Rows[i].Delete();
            }
            // AcceptChanges applies the deletions in memory, removing those rows from the table.
            DataTableLocations.AcceptChanges();
            Boolean RowExists = false;
            int RowLocationsIndex;
            DataRow rowFind;
            // The guard stops the ColumnChanging handler from reacting while rows are filled here;
            // it is cleared at the end.
            SecondSetValue = true;
            for (int i = 0; i < DataTableLocationsView.Rows.Count; i++)
            {
                RowExists = false;
                RowLocationsIndex = -1;
                // Only a positive ID is searched for. A view row with no ID, or with an ID not
                // found among the base rows, leaves RowExists true, which here means a new base
                // row is created.
                if (MyORIS_Tools.GetIntValue(DataTableLocationsView.Rows[i][RelTableIdFieldName].ToString()) > 0)
                    RowLocationsIndex = MyORIS_Tools.FindInDataTable(DataTableLocations, RelTableIdFieldName, DataTableLocationsView.Rows[i][RelTableIdFieldName].ToString(), 0, false);
                if (RowLocationsIndex == -1)
                    RowExists = true;
                if (RowExists == true)
                    rowFind = DataTableLocations.NewRow();
                else
                    rowFind = DataTableLocations.Rows[RowLocationsIndex];
                // Only OA_CostCentreLocationsID is copied from the view row; the other columns of
                // a new row stay at their defaults.
                rowFind["OA_CostCentreLocationsID"] = DataTableLocationsView.Rows[i]["OA_CostCentreLocationsID"];
                if (RowExists == true)
                    DataTableLocations.Rows.Add(rowFind);
            }
            // The final AcceptChanges leaves every row of DataTableLocations in the Unchanged
            // state.
            DataTableLocations.AcceptChanges();
            SecondSetValue = false;
        }



        /// <summary>
        /// Loads the record with the delete action, which fails on a missing row as a normal load
        /// does, and then deletes it through RealDelete.
        /// </summary>
        public Boolean Delete(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
        {
            this._ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (GetProperties(GalmeBex.ActionTypeENUM.ActionType_Delete, true, false, pIgnoreError) == false) return false;
            return RealDelete();
        }

        /// <summary>
        /// Checks delete permission and references, then inside one transaction removes the item's
        /// responsible-person history before the item and its location rows. A failed save rolls
        /// back both steps.
        /// </summary>
        private Boolean RealDelete()
        {
            this.UpdateAction = GalmeBex.ActionTypeENUM.ActionType_Delete;
            if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false) return false;
            if (CheckProperties(UpdateAction) == false) return false;
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // The history rows are removed first, inside the transaction.
            MyORIS_Tools.RunSQLCommand("DELETE [OA_ItemChangeOfResponsiblePerson] WHERE [OA_ItemsID]=" + _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, this.GetType().Name, "OA_ItemChangeOfResponsiblePerson", 0, false);
            Boolean IsOK = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Code", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);
            if (IsOK == false)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

        /// <summary>
        /// Prefix for error details. ID 17 with Code "42" gives "OA_ItemsID=17 [42]" followed by a
        /// newline.
        /// </summary>
        private String RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + " [" + Code + "]\n";
        }
        /// <summary>
        /// Runs the checks in order and stops at the first failure. For delete, it returns right
        /// after the reference check, so the VAT, inventory-number and responsible-person steps
        /// never run on delete.
        /// </summary>
        private Boolean CheckProperties(GalmeBex.ActionTypeENUM UpdateAction)
        {
            // Any error already queued on ActiveDatabase blocks the save, including 51190 or 51214
            // queued earlier by a property setter.
            if (ActiveDatabase.IsError())
                return false;
            if (ChecEnums() == false)
                return false;
            if (ActiveDatabase.EvaluationCopy && UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                String RecordCount = MyORIS_Tools.GetValue("SELECT COUNT(*) FROM OA_Items", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // In an evaluation copy the item count is capped at 30. With 30 items an insert
                // fails and an update passes; with 31 items even an update fails.
                if ((UpdateAction == ActionTypeENUM.ActionType_Insert && MyORIS_Tools.GetIntValue(RecordCount) >= 30) || ((UpdateAction == ActionTypeENUM.ActionType_Update) && MyORIS_Tools.GetIntValue(RecordCount) > 30))
                {
                    ActiveDatabase.ErrorAdd(51205, "", "<T>You have reached the maximum number of items allowed.</T> (30)", "", ErrorTypeENUM.ErrorType_Permission, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }
            }

            //Deleteing check
            if (UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Delete)
            {
                // Three reads: accounts linked to the item, transactions with managerial entries
                // on it together with their type names, and the item's own code and name. They
                // feed the message that blocks the delete.
                GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase1 = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[3];
                DataTable[] WorkingDataTable1 = new DataTable[3];//

                MySaveDataToDatabase1[0].SQL_SELECT_String = "SELECT [Account] FROM [OA_Accounts] WHERE [OA_ItemsID]=" + this.ID;
                MySaveDataToDatabase1[1].SQL_SELECT_String = "SELECT [R].[Name] AS [Transaction type],[R].[OA_TransactionTypesID] AS [OA_TransactionTypesID],[T].[OA_TransactionsID] AS [OA_TransactionsID] FROM [OA_TransactionTypes] AS [R] RIGHT JOIN ([OA_Transactions] AS [T] RIGHT JOIN [OA_ManagerialEntries] AS [E]ON [T].[OA_TransactionsID]=[E].[OA_TransactionsID])ON [R].[OA_TransactionTypesID]=[T].[OA_TransactionTypesID]WHERE [E].[OA_ItemsID]=" + this.ID + " ORDER BY [OA_TransactionTypesID]"
                    ;
                MySaveDataToDatabase1[2].SQL_SELECT_String = "SELECT [Code],[Name] FROM [OA_Items] WHERE [OA_ItemsID]=" + this.ID;

                // If this read fails, the delete is allowed; the method returns true without
                // checking references.
                if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabase1, WorkingDataTable1, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == true)
                {
                    String Mes = "";
                    // Accounts are listed as "[a],[b]", with the trailing comma removed after the
                    // loop.
                    if (WorkingDataTable1[0].Rows.Count != 0)
                    {
                        Mes += "<T>Account</T> ";
                        foreach (DataRow r in WorkingDataTable1[0].Rows)
                            Mes += "[" + r["Account"].ToString() + "]" + ",";
                        Mes = Mes.Substring(0, Mes.Length - 1);
                    }
                    if (WorkingDataTable1[1].Rows.Count != 0)
                    {
                        int ROIS_TransactionTypesID = 0;
                        // Rows arrive ordered by transaction type ID and are grouped under one
                        // heading per type. For types P (IDs 10, 11) and Q (ID 20), the text grows
                        // to "\nP ID [10],[11]\nQ ID [20]". The trailing comma of each group is
                        // cut when the next type starts, and the last one after the loop.
                        foreach (DataRow r in WorkingDataTable1[1].Rows)
                        {
                            if (ROIS_TransactionTypesID != MyORIS_Tools.GetIntValue(r["OA_TransactionTypesID"].ToString()))
                            {
                                if (ROIS_TransactionTypesID != 0)
                                    Mes = Mes.Substring(0, Mes.Length - 1);
                                Mes += "\n" + r["Transaction type"].ToString() + " ID ";
                                ROIS_TransactionTypesID = MyORIS_Tools.GetIntValue(r["OA_TransactionTypesID"].ToString());
                            }
                            Mes += "[" + r["OA_TransactionsID"].ToString() + "]" + ",";
                        }
                        Mes = Mes.Substring(0, Mes.Length - 1);
                    }
                    // The delete is refused with 51250 only when some reference exists and the
                    // item row was found. With no references, or with the item row missing, it
                    // returns true.
                    if (Mes != "" && WorkingDataTable1[2].Rows.Count != 0)
                    {
                        ActiveDatabase.ErrorAdd(51250, "", "ID [" + this.ID.ToString() + "] <T>Code</T> [" + WorkingDataTable1[2].Rows[0]["Code"].ToString() + "] <T>Name</T> [" + WorkingDataTable1[2].Rows[0]["Name"].ToString() + "]\n\n" + Mes, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                        WorkingDataTable1 = null;
                        return false;
                    }
                    else
                    {
                        WorkingDataTable1 = null;
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            // VAT type must be 0, 1 or 2.
            if ((int)VATType < 0 || (int)VATType > 2)
            {
                ActiveDatabase.ErrorAdd(51218, "", "VATType=" + (int)VATType + ". <T>Valid values</T>: <T>Standard</T> = 0, <T>ZeroRate</T> = 1, <T>Untaxed</T> = 2", "", ErrorTypeENUM.ErrorType_Permission, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }
            //Only for FixedAssets
            //InventoryNumber check
            if (this.InventoryNumber.Trim() != "")
            {
                // Any other item with the same trimmed inventory number fails the save with 51230,
                // naming the first one found. On update the item's own ID is excluded; on insert
                // every existing item counts.
                DataTable dt = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_ItemsID],[Code],[Name] FROM [OA_Items] WHERE [InventoryNumber]=N'" + this.InventoryNumber.Trim().Replace("'", "''") + "'" + (this.UpdateAction == ActionTypeENUM.ActionType_Update ? " AND [OA_ItemsID]<>" + this.ID : ""), dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (dt.Rows.Count != 0)
                {
                    ActiveDatabase.ErrorAdd(51230, "", "<T>Inventory number</T>[" + this.InventoryNumber + "]\nOA_ItemsID [" + dt.Rows[0]["OA_ItemsID"].ToString() + "]\n[" + dt.Rows[0]["Code"].ToString() + "] " + dt.Rows[0]["Name"].ToString(), "", ErrorTypeENUM.ErrorType_Permission, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                    dt = null;
                    return false;
                }
                dt = null;
            }

            // The flag is reset first, so an earlier run cannot leave it set. The tracking only
            // applies to updates.
            ResponsiblePersoneHasBennChanged = false;
            if (UpdateAction == ActionTypeENUM.ActionType_Update)
            {
                // The stored responsible person is compared with the current one. On a difference,
                // a new change record is filled with the previous and next IDs, plus Transmetted
                // when its flag is not null. Update saves it after the item.
                int _OA_DebitorCreditorID0 = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_DebitorCreditorID", "OA_Items", "OA_ItemsID=" + ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (_OA_DebitorCreditorID0 != _OA_DebitorCreditorID)
                {
                    //Add record for track responsible person
                    MyItemChangeOfResponsiblePerson.AddNew(ActiveDatabase, false);
                    MyItemChangeOfResponsiblePerson.OA_ItemsID = this.ID;
                    MyItemChangeOfResponsiblePerson.OA_DebitorCreditorIDPrevious = _OA_DebitorCreditorID0;
                    MyItemChangeOfResponsiblePerson.OA_DebitorCreditorIDNext = this._OA_DebitorCreditorID;
                    if (IsTransmettedNULL == false)
                        MyItemChangeOfResponsiblePerson.Transmetted = _Transmetted;
                    ResponsiblePersoneHasBennChanged = true;
                }
            }
            return true;
        }

        /// <summary>
        /// Collects every undefined enum value into one message and queues 51056 once. For example,
        /// a VATType of 7 adds "[7] &lt;&gt; " followed by the list of valid VATTypeItemENUM names.
        /// </summary>
        private Boolean ChecEnums()
        {
            String StrValue = "";
            if (Enum.IsDefined(typeof(VATTypeItemENUM), VATType) == false)
                StrValue += "<T>Type</T> [" + VATType + "] <> " + MyTools.GetEnumAllValueNames("VATTypeItemENUM");
            if (Enum.IsDefined(typeof(ItemTypeENUM), _ItemType) == false)
                StrValue += "<T>Type</T> [" + _ItemType + "] <> " + MyTools.GetEnumAllValueNames("ItemTypeENUM");
            if (Enum.IsDefined(typeof(DepreciationAccrueMethodENUM), DepreciationAccrueMethod) == false)
                StrValue += "<T>Type</T> [" + DepreciationAccrueMethod + "] <> " + MyTools.GetEnumAllValueNames("DepreciationAccrueMethodENUM");
            if (StrValue != "")
            {
                ActiveDatabase.ErrorAdd(51056, "", StrValue + "\n" + RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }


        /// <summary>
        /// With input, evaluates that expression. Without it, evaluates column E of the formula row
        /// chosen by the depreciation method. The result is capped at DepreciationCost: with
        /// DepreciationCost 1000, 1200 gives "1000" and 800 gives "800". A result that does not
        /// parse returns an empty string.
        /// </summary>
        public String Calculate_E(String input = "")
        {
            String result;
            double output;
            if (input != "")
            {
                if ((double.TryParse(Calculate(input), out output) == false))
                    result = "";
                else result = (DepreciationCost < output ? DepreciationCost.ToString() : output.ToString());
                return result;
            }
            // The formula row ID is the method's position in Enum.GetValues, which is ordered by
            // value, not its name. Position 0 returns "0" without a query.
            int Exp = Array.IndexOf(Enum.GetValues(this.DepreciationAccrueMethod.GetType()), this.DepreciationAccrueMethod);
            if (Exp == 0)
                return "0";
            if ((double.TryParse(Calculate(MyORIS_Tools.GetValue("SELECT E FROM [OA_FixedAssetsFormula] WHERE OA_FixedAssetsFormulaID = " + Exp, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans)), out output) == false))
                result = "";
            else result = (DepreciationCost < output ? DepreciationCost.ToString() : output.ToString());
            return result;
        }

        /// <summary>
        /// Like Calculate_E, but it reads column G and applies no cap.
        /// </summary>
        public String Calculate_G(String input = "")
        {
            String result;
            double output;
            if (input != "")
            {
                if ((double.TryParse(Calculate(input), out output) == false))
                    result = "";
                else result = output.ToString();
                return result;

            }
            int Exp = Array.IndexOf(Enum.GetValues(this.DepreciationAccrueMethod.GetType()), this.DepreciationAccrueMethod);
            if (Exp == 0)
                return "0"; ;
            if ((double.TryParse(Calculate(MyORIS_Tools.GetValue("SELECT G FROM [OA_FixedAssetsFormula] WHERE OA_FixedAssetsFormulaID = " + Exp, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans)), out output) == false))
                result = "";
            else result = output.ToString();

            return result;
        }

        /// <summary>
        /// Like Calculate_E, but it reads column S and applies no cap.
        /// </summary>
        public String Calculate_S(String input = "")
        {
            String result;
            double output;
            if (input != "")
            {
                if ((double.TryParse(Calculate(input), out output) == false))
                    result = "";
                else result = output.ToString();
                return result;

            }
            int Exp = Array.IndexOf(Enum.GetValues(this.DepreciationAccrueMethod.GetType()), this.DepreciationAccrueMethod);
            if (Exp == 0)
                return "0"; ;
            if ((double.TryParse(Calculate(MyORIS_Tools.GetValue("SELECT S FROM [OA_FixedAssetsFormula] WHERE OA_FixedAssetsFormulaID = " + Exp, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans)), out output) == false))
                result = "";
            else result = output.ToString();

            return result;
        }

        /// <summary>
        /// Refreshes Quantity, BalanceCost and TotalWear from account balances at the period end,
        /// for the item's cost centre. The balance account is the item's sub-account under its own
        /// balance parent, otherwise under OA_ParentAccountsID, otherwise OA_AccountsID itself.
        /// Then the remaining cost and the accrual are derived from the refreshed values.
        /// </summary>
        public void CorrectManagerialValues(int OA_ParentAccountsID = 0, int OA_AccountsID = 0)
        {
            MyDPCCstruct.Date = MyTools.FullPeriodEnd(ActiveDatabase);
            MyDPCCstruct.CostCentreIDs = OA_CostCentreID.ToString();
            MyDPCCstruct.CurrenciesIDs = "0";

            int AccountsID_;
            DataTable DT;
            // The first positive choice wins. When a balance query returns no row, Quantity and
            // BalanceCost keep their previous values.
            if (this.BalanceCostParentAccountOA_AccountsID > 0)
            {
                AccountsID_ = MyAccount.GetAccountByParent(this.BalanceCostParentAccountOA_AccountsID, AccountCategoryENUM.Item, ID, ActiveDatabase, false, false);
                DT = MyBalances.GetDataTable(ActiveDatabase, MyDPCCstruct, 0, "[OA_AccountsID] = " + AccountsID_, "", 0);
                if (DT.Rows.Count != 0)
                {
                    Quantity = MyORIS_Tools.GetDoubleValue(DT.Rows[0]["Stock balance"].ToString(), 8);
                    BalanceCost = MyORIS_Tools.GetDoubleValue(DT.Rows[0]["Debit equivalent"].ToString(), 8);
                }
            }
            else if (OA_ParentAccountsID > 0)
            {
                AccountsID_ = MyAccount.GetAccountByParent(OA_ParentAccountsID, AccountCategoryENUM.Item, ID, ActiveDatabase, false, false);
                DT = MyBalances.GetDataTable(ActiveDatabase, MyDPCCstruct, 0, "[OA_AccountsID] = " + AccountsID_, "", 0);
                if (DT.Rows.Count != 0)
                {
                    Quantity = MyORIS_Tools.GetDoubleValue(DT.Rows[0]["Stock balance"].ToString(), 8);
                    BalanceCost = MyORIS_Tools.GetDoubleValue(DT.Rows[0]["Debit equivalent"].ToString(), 8);
                }
            }
            else if (OA_AccountsID > 0)
            {
                DT = MyBalances.GetDataTable(ActiveDatabase, MyDPCCstruct, 0, "[OA_AccountsID] = " + OA_AccountsID, "", 0);
                if (DT.Rows.Count != 0)
                {
                    Quantity = MyORIS_Tools.GetDoubleValue(DT.Rows[0]["Stock balance"].ToString(), 8);
                    BalanceCost = MyORIS_Tools.GetDoubleValue(DT.Rows[0]["Debit equivalent"].ToString(), 8);
                }
            }

            // Wear is the credit equivalent of the item's sub-account under the wear parent
            // account. It too stays unchanged when no row comes back.
            AccountsID_ = MyAccount.GetAccountByParent(this.TotalWearOA_AccounstID, AccountCategoryENUM.Item, ID, ActiveDatabase, false, false);
            DataTable DT1 = MyBalances.GetDataTable(ActiveDatabase, MyDPCCstruct, 0, "[OA_AccountsID] = " + AccountsID_, "", 0);
            if (DT1.Rows.Count != 0)
                TotalWear = MyORIS_Tools.GetDoubleValue(DT1.Rows[0]["Credit equivalent"].ToString(), 8);

            // The remaining cost must be set before Calculate_E runs, because the formula may use
            // D and the result is capped at it. For example, 5000 − 1200 gives 3800, so the
            // accrual can be at most 3800.
            DepreciationCost = BalanceCost - TotalWear;
            DepreciationAccrueAmount = MyORIS_Tools.GetDoubleValue(Calculate_E(""), 8);
        }

        /// <summary>
        /// Replaces each formula letter with its field value: A BalanceCost, R LiquidationValue, J
        /// ServiceLife, K ProductionQuantityServiceLife, L ProductionQuantityChargingPeriod, M
        /// RemainedMonthsQuantityServiceLife, B YearDepreciationCoefficient, C
        /// ChargingMonthsQuantity, D DepreciationCost, E DepreciationAccrueAmount, G TotalWear, F
        /// BalanceCostRevaluationAmount, S TotalWearRevaluationAmount. The text is then passed to
        /// Tools.Calculate.
        /// </summary>
        private String Calculate(String input)
        {
            double[] IIFA_R = { BalanceCost, LiquidationValue, ServiceLife, ProductionQuantityServiceLife, ProductionQuantityChargingPeriod, RemainedMonthsQuantityServiceLife, YearDepreciationCoefficient, ChargingMonthsQuantity, DepreciationCost, DepreciationAccrueAmount, TotalWear, BalanceCostRevaluationAmount, TotalWearRevaluationAmount };

            for (int p = 0; p < input.Length; p++)
            {
                if ("ARJKLMBCDEGFS".IndexOf(input[p]) != -1)
                {
                    double NumberValue = IIFA_R["ARJKLMBCDEGFS".IndexOf(input[p])];

                    String StrValue;
                    // Negative values are bracketed, so "A-G" with A 5000 and G −200 becomes
                    // "5000-(-200)" rather than "5000--200". Replace substitutes every occurrence
                    // of the letter at once.
                    if (NumberValue < 0)
                        StrValue = "(" + NumberValue + ")";
                    else StrValue = NumberValue.ToString();
                    input = input.Replace(input[p].ToString(), StrValue);
                }
            }
            return Tools.Calculate(input);
        }

        /// <summary>
        /// Read-only. It is set by the load methods, zeroed for new records and duplicates, and
        /// refreshed after a save.
        /// </summary>
        public int ID
        {
            get { return this._ID; }
        }
        public ItemTypeENUM ItemType
        {
            get { return _ItemType; }
        }




        /// <summary>
        /// Written by SetProperties and read by Update to move OA_Entries rows from the previous
        /// unit to the new one.
        /// </summary>
        private int PrevOA_StockUnitsID = 0;
        private Boolean OA_StockUnitsIDChanged = false;
        /// <summary>
        /// Created by ListFillData with one or two slots. Until then they are null.
        /// </summary>
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Passed by reference to every list read so that the helper can keep its adapters between
        /// calls.
        /// </summary>
        private System.Data.SqlClient.SqlDataAdapter DBSqlDataAdapter = null;
        private System.Data.SqlServerCe.SqlCeDataAdapter DBCeSqlCeDataAdapter = null;
        /// <summary>
        /// Set by DB_BeginTransaction and passed unchanged to the matching rollback or commit in
        /// Update and RealDelete.
        /// </summary>
        private Boolean IsExternalDBTransaction;

    }

}
