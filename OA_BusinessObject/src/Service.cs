/*
 * Loads, creates, copies, edits, checks, saves and deletes one row of the OA_Items table whose
 * item type is a service, and lists such rows through the ViewOA_Service view. GetProperties
 * (reached from Get, GetByID, Duplicate and Delete) or PrepareNewProperties (reached from AddNew)
 * reads the updatable table row into DataTable_ and the matching view row into DataView_, then
 * copies the columns into fields. Property setters resolve names to IDs and IDs to names with live
 * queries. Update copies the fields back with SetProperties, checks permission and validity, and
 * saves inside a transaction. One of the loading calls must come first, because it sets
 * ActiveDatabase and the working tables that later calls use.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;
using GalmeBex;
using System.IO;
using System.Reflection;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM. One instance holds one item record plus a separate list state, so listing
    /// and editing can share an instance without overwriting each other's descriptors.
    /// </summary>
    [ComVisible(true)]
    public class Service : IDisposable
    {
        /// <summary>
        /// Helper instance used for every database call. After a failed call, its ErrorNumber,
        /// ErrorDescription and ErrorCommand are read for the error report, so they always describe
        /// the last call made through it. Dispose disposes it, and the instance cannot run queries
        /// after that.
        /// </summary>
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();

        /// <summary>
        /// Holds the OA_Items row loaded by GetProperties or PrepareNewProperties. SetProperties
        /// writes the field values into row 0, and Update and RealDelete hand this table to
        /// ActiveDatabase.IsActionEnable.
        /// </summary>
        private DataTable DataTable_ = new DataTable(); // Current DataTable
        /// <summary>
        /// Holds the matching ViewOA_Service row. GetProperties reads display names such as Unit,
        /// Group and Currency from it, and the descriptor marks it as not for update.
        /// </summary>
        DataTable DataView_ = new DataTable();          // View fields of current item

        DataTable DataTableForCheckProps = new DataTable();

        /// <summary>
        /// Set by every public entry point (ListFillData, Get, GetByID, AddNew, Duplicate, Delete).
        /// All lookup setters dereference it, so assigning Unit, Currencies, the cost unit or item
        /// group properties, or the account properties before one of those calls throws
        /// NullReferenceException.
        /// </summary>
        private DataBase ActiveDatabase;

        /// <summary>
        /// The action for the next save: Update after a load, Insert after AddNew or Duplicate,
        /// Delete in the delete path. Update passes it to SaveOneToManyDataToDatabase through
        /// GetHashCode, which for an enum gives its underlying integer value.
        /// </summary>
        public ActionTypeENUM UpdateAction;

        // Public variables.
        public string ViewName = "ViewOA_Service";
        /// <summary>
        /// The updatable base table. GetProperties, PrepareNewProperties and the permission checks
        /// build their SQL from it and IDFieldName.
        /// </summary>
        public string TableName = "OA_Items";
        public string IDFieldName = "OA_ItemsID";

        /// <summary>
        /// Key of the current record. It is 0 for a new or duplicated record until Update stores
        /// the saved ID back from the row.
        /// </summary>
        private int _ID;
        /// <summary>
        /// Kept in step with _Unit: the OA_StockUnitsID setter looks up the name, and the Unit
        /// setter looks up the ID.
        /// </summary>
        private int _OA_StockUnitsID;       // Stock unit
        private string _Unit;               // view property
        /// <summary>
        /// The account text paired with _OA_AccountsID. The ExpenseAccountForServicePurchase and
        /// OA_AccountsID setters keep the two in step.
        /// </summary>
        private string _ExpenseAccountForServicePurchase;
        private int _OA_AccountsID;
        /// <summary>
        /// Kept in step with _Currencies by the OA_CurrenciesID and Currencies setters.
        /// </summary>
        private int _OA_CurrenciesID;   // Currencies
        private string _Currencies;     // view property
        private string _Code;
        public String Name;
        public String Comment;
        /// <summary>
        /// Only meaningful while IsCloseDateNULL is false. SetProperties writes DBNull to CloseDate
        /// whenever the flag is true, whatever this field holds.
        /// </summary>
        public DateTime CloseDate;
        public bool IsCloseDateNULL;
        public VATTypeItemENUM VATType;
        /// <summary>
        /// The cost unit ID, _CostUnit and _CostUnitCode always change together from one
        /// OA_CostUnit row, or to 0/""/"" for ID 0, so the three stay consistent.
        /// </summary>
        private int _OA_CostUnitID; // OA_CostUnit
        private string _CostUnit;      // view property
        private string _CostUnitCode;  // view property

        /// <summary>
        /// The item group triple (_ItemGroup, _OA_ItemGroupID, _ItemGroupCode) follows the same
        /// rule as the cost unit triple, but its setters have no license check.
        /// </summary>
        private string _ItemGroup;      // view property
        private int _OA_ItemGroupID;
        private string _ItemGroupCode;  // view property
        public double SalePrice;

        /// <summary>
        /// Reset to Service by ClearPublicVariables and never assigned elsewhere. SetProperties
        /// also writes Service directly to the row.
        /// </summary>
        private ItemTypeENUM _ItemType;

        /// <summary>
        /// List descriptors and result tables used only by ListFillData and ListRefresh, and read
        /// by PageCount and RowCount. They stay apart from MySaveDataToDatabase so that refreshing
        /// a list does not disturb a loaded record.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        /// <summary>
        /// Edit descriptors. Index 0 is the updatable table row and index 1 the view row.
        /// PrepareNewProperties adds a MAX(ID) query at 2 and a default stock unit query at 3.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;

        /// <summary>
        /// Filled by DB_BeginTransaction and passed unchanged to the matching rollback or commit,
        /// so both act on the same transaction state.
        /// </summary>
        private bool IsExternalDBTransaction;
        /// <summary>
        /// Set by SetProperties when the stored stock unit differs from the new one. Update then
        /// moves matching OA_Entries rows from PrevOA_StockUnitsID to the new unit.
        /// </summary>
        private bool OA_StockUnitsIDChanged;
        private int PrevOA_StockUnitsID;

        private Tools MyTools = new Tools();

        /// <summary>
        /// Standard dispose pattern: releases the managed helpers and tells the GC that no
        /// finalization is needed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing branch does work. It drops the table references and disposes both
        /// helper instances, so the object must not be used afterwards.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.WorkingDataTableForList = null;
                this.WorkingDataTable = null;
                this.DataTableForCheckProps = null;
                this.DataTable_ = null;
                this.DataView_ = null;
                this.MyORIS_Tools.Dispose();
                this.MyTools.Dispose();
            }
        }

        public Service()
        {
        }

        //=============================================Property============================================================
        public string Code
        {
            get
            {
                return _Code;
            }
            set
            {
                // Removes every Environment.NewLine sequence. For example, "S1" + NewLine + "0"
                // becomes "S10". Because GetProperties and ClearPublicVariables also assign
                // through this setter, every stored Code is newline-free, and a null value throws.
                _Code = value.Replace(Environment.NewLine, "");
            }
        }
        public string Unit
        {
            get { return _Unit; }
            set
            {
                _Unit = value;
                // Finds the stock unit ID whose [Unit] equals the given name. Single quotes are
                // doubled inside the N'...' literal, so "m'2" becomes N'm''2'. The check below
                // treats a result of 0 as no match.
                _OA_StockUnitsID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "[Unit]=N'" + value.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));

                // A blank name is accepted and leaves the ID at 0 with no error. A non-blank
                // unknown name logs error 51190 but still keeps the name in _Unit. The logged
                // error then makes CheckProperties fail on the next Update.
                if (_OA_StockUnitsID == 0 && value.Trim() != "")
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[Unit]=" + value, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                }
            }
        }
        public string Currencies
        {
            get
            {
                return (_Currencies);
            }
            set
            {
                _Currencies = value;
                // Same name-to-ID lookup as Unit, against the [Currency] column of OA_Currencies.
                _OA_CurrenciesID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_CurrenciesID", "OA_Currencies", "[Currency]=N'" + value.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                // Blank clears the ID silently. An unknown non-blank currency logs 51190 and keeps
                // the text.
                if (_OA_CurrenciesID == 0 && value.Trim() != "")
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[Currency]=" + value, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "Currencies", "JaldaDor");
                }
            }
        }
        public int OA_StockUnitsID
        {
            get
            {
                return (_OA_StockUnitsID);
            }
            set
            {
                _OA_StockUnitsID = value;
                // Reverse lookup: reads the [Unit] text for the given ID. The check below treats
                // an empty result as not found.
                _Unit = MyORIS_Tools.GetValue("Unit", "OA_StockUnits", "[OA_StockUnitsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // ID 0 is allowed and yields an empty name without error. Any other ID with no row
                // logs 51190 but is still stored.
                if (_Unit == "" && value != 0)
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_StockUnitsID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                }
            }
        }
        public int OA_CurrenciesID
        {
            get
            {
                return (_OA_CurrenciesID);
            }
            set
            {
                _OA_CurrenciesID = value;
                // Reverse lookup of the [Currency] text. ClearPublicVariables calls this setter
                // with 0, which runs this query but logs nothing.
                _Currencies = MyORIS_Tools.GetValue("Currency", "OA_Currencies", "[OA_CurrenciesID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (_Currencies == "" && value != 0)
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CurrenciesID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "OA_CurrenciesID", "JaldaDor");
                }
            }
        }
        public int OA_CostUnitID
        {
            get { return _OA_CostUnitID; }
            set
            {
                // The cost unit can change only when the managerial or budget accounting license
                // flag equals 1. Without either license, the else branch only validates the value
                // and stores nothing.
                if (ActiveDatabase.LicenseManagerialAccounting == 1 || ActiveDatabase.LicenseBudgetAccounting == 1)
                {
                    // Zero clears all three cost unit fields without a query.
                    if (value == 0)
                    {
                        _OA_CostUnitID = 0;
                        _CostUnit = "";
                        _CostUnitCode = "";
                    }
                    else
                    {
                        DataTable MyLocDataTable = new DataTable();

                        // Reads ID, Name and Code in one query so all three fields come from the
                        // same row. On a miss the previous values stay and error 51190 is logged.
                        MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_CostUnitID],[Name],[Code] FROM [OA_CostUnit] WHERE [OA_CostUnitID]=" + value.ToString(), MyLocDataTable,
                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                        if (MyLocDataTable.Rows.Count != 0)
                        {
                            _OA_CostUnitID = MyORIS_Tools.GetIntValue(MyLocDataTable.Rows[0]["OA_CostUnitID"].ToString());
                            _CostUnit = MyORIS_Tools.GetStringValue(MyLocDataTable.Rows[0]["Name"].ToString());
                            _CostUnitCode = MyORIS_Tools.GetStringValue(MyLocDataTable.Rows[0]["Code"].ToString());
                        }
                        else
                            ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CostUnitID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "OA_CostUnitID", "JaldaDor");

                        MyLocDataTable = null;
                    }
                }
                else
                {
                    // Without a license nothing is stored. The value passes silently only if it is
                    // 0, equals the current ID, or equals ActiveDatabase.OA_CostUnitID. For
                    // example, with current 5 and database value 3, setting 3 logs nothing but the
                    // field stays 5, while setting 7 logs 51214.
                    if (value != _OA_CostUnitID && value != ActiveDatabase.OA_CostUnitID && value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51214, "", RecordVisualizer() + "[OA_CostUnitID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "OA_CostUnitID", "JaldaDor");
                    }
                }
            }
        }
        public string CostUnit
        {
            get
            {
                return _CostUnit;
            }
            set
            {
                // Same license rule as OA_CostUnitID. With a license the lookup is by [Name], and
                // on success the ID, name and code are all replaced from the row.
                if (ActiveDatabase.LicenseManagerialAccounting == 1 || ActiveDatabase.LicenseBudgetAccounting == 1)
                {
                    DataTable MyLocDataTable = new DataTable();

                    // Looks the cost unit up by name, with quotes doubled. If several rows share
                    // the name, only row 0 is used.
                    MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_CostUnitID],[Name],[Code] FROM [OA_CostUnit] WHERE [Name]=N'" + value.Replace("'", "''") + "'", MyLocDataTable,
                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                    if (MyLocDataTable.Rows.Count != 0)
                    {
                        _OA_CostUnitID = MyORIS_Tools.GetIntValue(MyLocDataTable.Rows[0]["OA_CostUnitID"].ToString());
                        _CostUnit = MyORIS_Tools.GetStringValue(MyLocDataTable.Rows[0]["Name"].ToString());
                        _CostUnitCode = MyORIS_Tools.GetStringValue(MyLocDataTable.Rows[0]["Code"].ToString());
                    }
                    else
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CostUnitID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CostUnit", "JaldaDor");

                    MyLocDataTable = null;
                }
                else
                {
                    // Without a license nothing is stored. The quote-doubled value is compared
                    // with _CostUnit and ActiveDatabase.RegisterCostUnit, and blank passes. Any
                    // other value logs 51214.
                    if (value.Replace("'", "''") != _CostUnit && value.Replace("'", "''") != ActiveDatabase.RegisterCostUnit && value.Replace("'", "''") != "")
                    {
                        ActiveDatabase.ErrorAdd(51214, "", RecordVisualizer() + "[CostUnit]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CostUnit", "JaldaDor");
                    }
                }
            }
        }
        public string CostUnitCode
        {
            get
            {
                return _CostUnitCode;
            }
            set
            {
                // Same license rule, with the lookup by [Code]. A match replaces all three cost
                // unit fields.
                if (ActiveDatabase.LicenseManagerialAccounting == 1 || ActiveDatabase.LicenseBudgetAccounting == 1)
                {
                    DataTable MyLocDataTable = new DataTable();

                    MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_CostUnitID],[Name],[Code] FROM [OA_CostUnit] WHERE [Code]=N'" + value.Replace("'", "''") + "'", MyLocDataTable,
                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                    if (MyLocDataTable.Rows.Count != 0)
                    {
                        _OA_CostUnitID = MyORIS_Tools.GetIntValue(MyLocDataTable.Rows[0]["OA_CostUnitID"].ToString());
                        _CostUnit = MyORIS_Tools.GetStringValue(MyLocDataTable.Rows[0]["Name"].ToString());
                        _CostUnitCode = MyORIS_Tools.GetStringValue(MyLocDataTable.Rows[0]["Code"].ToString());
                    }
                    else
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CostUnitID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CostUnitCode", "JaldaDor");

                    MyLocDataTable = null;
                }
                else
                {
                    // Without a license nothing is stored, and the value is checked by the same
                    // comparison the CostUnit setter uses before 51214 is logged.
                    if (value.Replace("'", "''") != _CostUnit && value.Replace("'", "''") != ActiveDatabase.RegisterCostUnit && value.Replace("'", "''") != "")
                    {
                        ActiveDatabase.ErrorAdd(51214, "", RecordVisualizer() + "[CostUnitCode]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CostUnitCode", "JaldaDor");
                    }
                }
            }
        }
        public int OA_ItemGroupID
        {
            get { return _OA_ItemGroupID; }
            set
            {
                // Unlike the cost unit, item groups have no license gate. Zero clears the triple,
                // and any other ID must exist or error 51190 is logged and the old values stay.
                if (value == 0)
                {
                    _OA_ItemGroupID = 0;
                    _ItemGroup = "";
                    _ItemGroupCode = "";
                }
                else
                {
                    DataTable MyLocDataTable = new DataTable();

                    // Fetches ID, name and code for the ID. On success the three fields are
                    // overwritten from row 0.
                    MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_ItemGroupID],[Name],[Code] FROM [OA_ItemGroup] WHERE [OA_ItemGroupID]=" + value.ToString(), MyLocDataTable,
                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                    if (MyLocDataTable.Rows.Count != 0)
                    {
                        _OA_ItemGroupID = MyORIS_Tools.GetIntValue(MyLocDataTable.Rows[0]["OA_ItemGroupID"].ToString());
                        _ItemGroup = MyORIS_Tools.GetStringValue(MyLocDataTable.Rows[0]["Name"].ToString());
                        _ItemGroupCode = MyORIS_Tools.GetStringValue(MyLocDataTable.Rows[0]["Code"].ToString());
                    }
                    else
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_ItemGroupID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "OA_ItemGroupID", "JaldaDor");

                    MyLocDataTable = null;
                }
            }
        }
        public string ItemGroup
        {
            get
            {
                return _ItemGroup;
            }
            set
            {
                DataTable MyLocDataTable = new DataTable();

                // Looks the group up by [Name]. A blank or unknown name logs 51190 here, because
                // there is no blank shortcut as in the ID setter.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_ItemGroupID],[Name],[Code] FROM [OA_ItemGroup] WHERE [Name]=N'" + value.Replace("'", "''") + "'", MyLocDataTable,
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                if (MyLocDataTable.Rows.Count != 0)
                {
                    _OA_ItemGroupID = MyORIS_Tools.GetIntValue(MyLocDataTable.Rows[0]["OA_ItemGroupID"].ToString());
                    _ItemGroup = MyORIS_Tools.GetStringValue(MyLocDataTable.Rows[0]["Name"].ToString());
                    _ItemGroupCode = MyORIS_Tools.GetStringValue(MyLocDataTable.Rows[0]["Code"].ToString());
                }
                else
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[ItemGroup]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ItemGroup", "JaldaDor");

                MyLocDataTable = null;
            }
        }
        public string ItemGroupCode
        {
            get { return _ItemGroupCode; }
            set
            {
                DataTable MyLocDataTable = new DataTable();

                // Looks the group up by [Code]. On a match the whole triple is replaced, otherwise
                // 51190 is logged and the fields stay.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_ItemGroupID],[Name],[Code] FROM [OA_ItemGroup] WHERE [Code]=N'" + value.Replace("'", "''") + "'", MyLocDataTable,
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                if (MyLocDataTable.Rows.Count != 0)
                {
                    _OA_ItemGroupID = MyORIS_Tools.GetIntValue(MyLocDataTable.Rows[0]["OA_ItemGroupID"].ToString());
                    _ItemGroup = MyORIS_Tools.GetStringValue(MyLocDataTable.Rows[0]["Name"].ToString());
                    _ItemGroupCode = MyORIS_Tools.GetStringValue(MyLocDataTable.Rows[0]["Code"].ToString());
                }
                else
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[ItemGroupCode]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ItemGroupCode", "JaldaDor");

                MyLocDataTable = null;
            }
        }
        public int PageCount
        {
            get
            {
                // Valid only after ListFillData has created the list descriptor array. Before that
                // the array is null and reading Length throws NullReferenceException. The value is
                // whatever ReadDataFromDatabase left in descriptor 0.
                if (this.MySaveDataToDatabaseForList.Length > 0)
                {
                    return (this.MySaveDataToDatabaseForList[0].PageCount);
                }
                else
                {
                    return (0);
                }
            }
        }
        public int RowCount
        {
            get
            {
                // Same precondition as PageCount: ListFillData must run first. The value comes
                // from descriptor 0 after the last list read.
                if (this.MySaveDataToDatabaseForList.Length > 0)
                {
                    return (this.MySaveDataToDatabaseForList[0].RowCount);
                }
                else
                {
                    return (0);
                }
            }
        }
        //=======================================End Property==============================================================
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            // Convenience wrapper around ListFillData that discards the success flag. On failure
            // the caller gets whatever table ListRefresh managed to assign, possibly still this
            // empty new table.
            DataTable MyLocDataTable = new DataTable();

            ListFillData(pActiveDataBase, ref MyLocDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);

            return (MyLocDataTable);
        }
        /// <summary>
        /// Sets ActiveDatabase and rebuilds a one-element list descriptor over ViewName, keyed by
        /// IDFieldName. Top count and page number are copied through unchanged, and ListRefresh
        /// then builds the final filter and reads.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;

            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];

            MySaveDataToDatabaseForList[0].TableName = this.ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = this.IDFieldName;

            // range for record view property
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            // This raw filter is only a placeholder: ListRefresh overwrites WHERE_String on both
            // of its branches.
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            // The caller's table reference is replaced by the working result table, not filled in
            // place.
            return (ListRefresh(ref ListDataTable, Filter_String, SORT_String));
        }

        /// <summary>
        /// Can be called again after ListFillData to re-sort or re-filter while keeping the same
        /// top count and page settings. It needs the descriptor and ActiveDatabase that
        /// ListFillData set.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            // Without read permission the filter becomes "1=2", so the read returns the view's
            // columns with no rows instead of failing.
            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                if (Filter_String.Trim() != "")
                {
                    // A filter that already starts with "WHERE " (any case) has that keyword cut
                    // off before wrapping. For example, "where Code like 'S%'" becomes "WHERE
                    // (Code like 'S%') AND [Item type]=2 ", and an empty filter becomes "WHERE
                    // [Item type]=2 ". This restricts the shared view to service items.
                    if (Filter_String.TrimStart(new char[] { }).Length >= 6 && Filter_String.TrimStart(new char[] { }).Substring(0, 6).ToUpper() == "WHERE ")
                    {
                        Filter_String = "WHERE (" + Filter_String.Substring(6) + ") AND [Item type]=2 ";
                    }
                    else
                    {
                        Filter_String = "WHERE (" + Filter_String + ") AND [Item type]=2 ";
                    }
                }
                else Filter_String = "WHERE [Item type]=2 ";

                // The final WHERE string is whatever GetViewPermission returns for the view, given
                // the service filter, so row-level permission rules are applied on top of it.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }

            // Reads through the list descriptor with both the Compact Edition and SQL Server
            // connections. The two adapters are passed by ref so they persist on this instance
            // between refreshes.
            if (MyORIS_Tools.ReadDataFromDatabase(-1,
                                            MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection,
                                            ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                            ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");

                // After logging the failure, a second read with "1=2" and no ORDER BY is made so
                // the caller can still receive a table with columns but no rows. The result of
                // that read is not checked, and the assignment is guarded, so the method still
                // returns false.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase(-1,
                                           MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection,
                                           ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                           ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { }

                return (false);
            }
            else
            {
                ListDataTable = WorkingDataTableForList[0];
            }
            return (true);
        }
        /// <summary>
        /// Refreshes the single row with key ID_Values in a list table already shown, using the
        /// database and view name passed in. The key column is always this.IDFieldName, and the
        /// field ActiveDatabase is not changed.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, this.IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        /// <summary>
        /// Sets the key and database, then loads with the Update action. With pIgnoreError true, a
        /// missing row returns false without logging 51051.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            return (GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError));
        }
        /// <summary>
        /// Behaves exactly like Get: the same key, database and Update-action load.
        /// </summary>
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            return (GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError));
        }
        /// <summary>
        /// Loads one record by _ID into DataTable_ and DataView_ and copies the columns into
        /// fields. Returns false, after clearing the fields, when the table is not readable, the
        /// read fails, or either row is missing.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;

            // Runs after UpdateAction is set, so _ID survives the reset. It also uses the
            // OA_CurrenciesID setter, which queries the database, so ActiveDatabase must already
            // be set.
            ClearPublicVariables();

            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
            {
                return (false);
            }

            // Index 0 is the updatable OA_Items row, and it carries ViewName for permission
            // checks. Index 1 is the same key in the view, flagged as not for update, and is used
            // only for reading display columns.
            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTable = new DataTable[2];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableName = ViewName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            if (MyORIS_Tools.ReadDataFromDatabase(1,
                MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");

                return (false);
            }
            DataTable_ = WorkingDataTable[0];
            DataView_ = WorkingDataTable[1];

            // A missing base row ends the load for Update and Delete. Error 51051 is logged only
            // when the caller asked not to ignore errors.
            if ((UpdateAction != ActionTypeENUM.ActionType_Insert) && (DataTable_.Rows.Count == 0))
            {
                if (!pIgnoreError)
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");

                return (false);
            }

            // The base row can exist while the view has no row for it. In that case the load fails
            // silently with no error logged.
            if (DataView_.Rows.Count == 0)
            {
                return (false);
            }

            // Values come from the view's display columns, such as "Group", "Cost unit" and "Sale
            // price". Backing fields are set directly so no lookup setters run, except Code, which
            // goes through its newline-stripping setter.
            _ID = MyORIS_Tools.GetIntValue(DataView_.Rows[0][IDFieldName].ToString().Trim());
            Code = DataView_.Rows[0]["Code"].ToString();
            Name = DataView_.Rows[0]["Name"].ToString().Trim();
            _OA_AccountsID = MyORIS_Tools.GetIntValue(DataView_.Rows[0]["OA_AccountsID"].ToString().Trim());
            _ExpenseAccountForServicePurchase = DataView_.Rows[0]["Expense account for service purchase"].ToString().Trim();
            _ItemType = (ItemTypeENUM)MyORIS_Tools.GetIntValue(DataView_.Rows[0]["Item type"].ToString());
            _ItemGroup = DataView_.Rows[0]["Group"].ToString().Trim();
            _ItemGroupCode = DataView_.Rows[0]["Item group code"].ToString().Trim();
            _OA_ItemGroupID = MyORIS_Tools.GetIntValue(DataView_.Rows[0]["OA_ItemGroupID"].ToString().Trim());
            Comment = DataView_.Rows[0]["Comment"].ToString().Trim();
            _Unit = DataView_.Rows[0]["Unit"].ToString().Trim();
            _OA_StockUnitsID = MyORIS_Tools.GetIntValue(DataView_.Rows[0]["OA_StockUnitsID"].ToString().Trim());
            _CostUnit = DataView_.Rows[0]["Cost unit"].ToString().Trim();
            _CostUnitCode = DataView_.Rows[0]["Cost unit code"].ToString().Trim();
            _OA_CostUnitID = MyORIS_Tools.GetIntValue(DataView_.Rows[0]["OA_CostUnitID"].ToString().Trim());
            SalePrice = MyORIS_Tools.GetDoubleValue(DataView_.Rows[0]["Sale price"].ToString().Trim(), 8);
            _OA_CurrenciesID = MyORIS_Tools.GetIntValue(DataView_.Rows[0]["OA_CurrenciesID"].ToString().Trim());
            _Currencies = MyORIS_Tools.GetStringValue(DataView_.Rows[0]["Currency"].ToString());

            VATType = (VATTypeItemENUM)MyORIS_Tools.GetIntValue(DataView_.Rows[0]["VAT type"].ToString());

            // CloseDate is read from the base table, not the view. A DBNull gives an empty string
            // here, so the flag becomes true and CloseDate gets default(DateTime).
            if (String.IsNullOrEmpty(DataTable_.Rows[0]["CloseDate"].ToString()))
            {
                IsCloseDateNULL = true;
                CloseDate = new DateTime();
            }
            else
            {
                IsCloseDateNULL = false;
                // The non-null value is cast straight to DateTime, so the column must hold a date
                // value.
                CloseDate = MyORIS_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["CloseDate"], true);
            }

            return (true);
        }
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            // Prepares an empty record in Insert mode with a proposed code and a default stock
            // unit. Update then saves it as a new row.
            return (PrepareNewProperties(true));
        }

        public bool Duplicate(DataBase pActiveDataBase, int pID)
        {
            ActiveDatabase = pActiveDataBase;

            _ID = pID;
            // Loads the source record normally. On failure nothing changes to Insert mode.
            if (GetProperties(ActionTypeENUM.ActionType_Update) == false)
            {
                return (false);
            }

            // erase _ID
            _ID = 0;
            // The key is cleared and the mode switched to Insert, so the next Update saves the
            // loaded values as a new item. DataTable_ still holds the source row, which
            // SetProperties then overwrites.
            UpdateAction = ActionTypeENUM.ActionType_Insert;

            return (true);
        }

        private void ClearPublicVariables()
        {
            // _ID is cleared only for inserts, so a load in Update or Delete mode keeps the key it
            // was given.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
                _ID = 0;
            Code = "";
            Name = "";
            _ItemType = ItemTypeENUM.Service;
            Comment = "";
            _Unit = "";
            _OA_StockUnitsID = 0;
            _CostUnit = "";
            _CostUnitCode = "";
            _OA_CostUnitID = 0;
            SalePrice = 0;
            // Assigned through the property, not the field, so this runs a currency query for ID 0
            // and resets _Currencies to that query's result.
            OA_CurrenciesID = 0;
            _ItemGroup = "";
            _ItemGroupCode = "";
            _OA_ItemGroupID = 0;
            _OA_AccountsID = 0;
            _ExpenseAccountForServicePurchase = "";
            IsCloseDateNULL = true;
            CloseDate = new DateTime();
            VATType = VATTypeItemENUM.Standard;

            return;
        }

        private bool PrepareNewProperties(bool GetByID)
        {
            // The Insert mode is set before ClearPublicVariables so that the reset also zeroes
            // _ID.
            UpdateAction = ActionTypeENUM.ActionType_Insert;

            ClearPublicVariables();

            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[4];
            WorkingDataTable = new DataTable[4];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;

            // Selects the base table rows whose key is 0, which gives DataTable_ the table's
            // columns for the new row.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + 0;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableName = ViewName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            // _ID is already 0 here because the reset ran in Insert mode, so the view row is
            // looked up with key 0 as well.
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            MySaveDataToDatabase[2].TableName = TableName;
            MySaveDataToDatabase[2].ID_FieldName = IDFieldName;
            // Fetches the highest existing ID, which is used only to propose a code.
            MySaveDataToDatabase[2].SQL_SELECT_String = "SELECT MAX(" + IDFieldName + ") FROM " + TableName;
            MySaveDataToDatabase[2].TableIsNotForUpdate = true;

            MySaveDataToDatabase[3].TableName = "OA_StockUnits";
            MySaveDataToDatabase[3].ID_FieldName = "OA_StockUnitsID";
            // Picks the stock unit with the lowest ID as the default unit for a new service.
            MySaveDataToDatabase[3].SQL_SELECT_String = "SELECT TOP (1) [OA_StockUnitsID],[Unit] FROM [OA_StockUnits] ORDER BY [OA_StockUnitsID]";
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;

            if (MyORIS_Tools.ReadDataFromDatabase(0,
                MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor");
                return (false);
            }

            DataTable_ = WorkingDataTable[0];
            DataView_ = WorkingDataTable[1];

            // The proposed code is the highest ID plus one. For example, MAX 41 gives Code "42",
            // and with no MAX row Code stays "1". It is based on IDs, not on existing codes, so
            // CheckCodeExistance can still reject it.
            Code = "1";
            if (WorkingDataTable[2].Rows.Count > 0)
            {
                Code = (MyORIS_Tools.GetIntValue(WorkingDataTable[2].Rows[0][0].ToString()) + 1).ToString();
            }
            if (WorkingDataTable[3].Rows.Count > 0)
            {
                // Sets the default unit name and ID directly, without the setters' lookups, since
                // both come from the same row.
                _Unit = WorkingDataTable[3].Rows[0]["Unit"].ToString().Trim();
                _OA_StockUnitsID = MyORIS_Tools.GetIntValue(WorkingDataTable[3].Rows[0]["OA_StockUnitsID"].ToString().Trim());
            }
            return (true);
        }
        private bool SetProperties()
        {
            // Needs the row loaded by GetProperties or PrepareNewProperties. With no row, error
            // 51146 is logged and Update stops before any permission check.
            if (DataTable_.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51146, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                return (false);
            }

            DataTable_.Rows[0]["Code"] = Code;
            DataTable_.Rows[0]["Name"] = Name;
            // The item type is always written as Service, whatever _ItemType holds.
            DataTable_.Rows[0]["ItemType"] = ItemTypeENUM.Service;
            DataTable_.Rows[0]["Comment"] = Comment;

            OA_StockUnitsIDChanged = false;
            // Compares the stored unit with the new one before overwriting it. For example, stored
            // 3 and new 5 set PrevOA_StockUnitsID to 3 and the flag to true, which Update uses to
            // move journal rows.
            if (MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_StockUnitsID"].ToString()) != _OA_StockUnitsID)
            {
                PrevOA_StockUnitsID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_StockUnitsID"].ToString());
                OA_StockUnitsIDChanged = true;
            }

            // Foreign keys equal to 0 are written as DBNull, so an unset lookup is stored as NULL
            // rather than 0. The same rule applies to cost unit, account, currency and item group
            // below.
            if (_OA_StockUnitsID != 0)
                DataTable_.Rows[0]["OA_StockUnitsID"] = _OA_StockUnitsID;
            else
                DataTable_.Rows[0]["OA_StockUnitsID"] = DBNull.Value;

            if (_OA_CostUnitID != 0)
                DataTable_.Rows[0]["OA_CostUnitID"] = _OA_CostUnitID;
            else
                DataTable_.Rows[0]["OA_CostUnitID"] = DBNull.Value;

            if (_OA_AccountsID == 0)
                DataTable_.Rows[0]["OA_AccountsID"] = DBNull.Value;
            else
                DataTable_.Rows[0]["OA_AccountsID"] = _OA_AccountsID;

            if (_OA_CurrenciesID == 0)
                DataTable_.Rows[0]["OA_CurrenciesID"] = DBNull.Value;
            else
                DataTable_.Rows[0]["OA_CurrenciesID"] = _OA_CurrenciesID;

            DataTable_.Rows[0]["SalePrice"] = SalePrice;

            if (_OA_ItemGroupID != 0)
                DataTable_.Rows[0]["OA_ItemGroupID"] = _OA_ItemGroupID;
            else
                DataTable_.Rows[0]["OA_ItemGroupID"] = DBNull.Value;

            // The flag, not the date value, decides whether CloseDate is NULL.
            if (IsCloseDateNULL)
                DataTable_.Rows[0]["CloseDate"] = DBNull.Value;
            else
                DataTable_.Rows[0]["CloseDate"] = CloseDate;

            // Stored as the enum value. CheckProperties checks its range afterwards, but only
            // before saving, never here.
            DataTable_.Rows[0]["VATType"] = VATType;

            return (true);
        }
        public bool Update()
        {
            // The order matters. The row is filled first because IsActionEnable receives
            // DataTable_ and may fill the permission WHERE string by ref. Validation runs next,
            // and the transaction is opened only after every check passes, so a failed check
            // leaves nothing to roll back.
            if (!SetProperties())
                return (false);

            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
                return (false);

            // check whether valid
            if (!CheckProperties(UpdateAction))
            {
                return (false);
            }

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            bool MyResult = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID,
                                      -1, "Comment", MySaveDataToDatabase,
                                      WorkingDataTable, ActiveDatabase.DBCeConnection,
                                      ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);

            if (!MyResult)
            {

                // The transaction is rolled back before the error is logged, so the logged
                // ErrorNumber and ErrorDescription still describe the failed save.
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo");

                return (false);
            }

            // Only on updates where the unit changed. It rewrites OA_Entries rows of accounts tied
            // to this item that still use the old unit. For example, with PrevOA_StockUnitsID 3
            // and new unit 5, entries with unit 3 become 5 inside the same transaction.
            if (UpdateAction == ActionTypeENUM.ActionType_Update && OA_StockUnitsIDChanged)
            {
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_Entries] SET [OA_StockUnitsID] =" + _OA_StockUnitsID.ToString() +
                    "WHERE [OA_AccountsID] IN (SELECT [OA_AccountsID] FROM [OA_Accounts] WHERE [OA_ItemsID]=" + _ID.ToString() +
                    ") AND [OA_StockUnitsID]=" + PrevOA_StockUnitsID.ToString(),
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans,
                    ActiveDatabase.OA_UsersID, this.GetType().Name, "OA_Entries", 0, false);
            }

            // The commit comes after the entries update, so both the item row and the moved
            // entries commit together.
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // Takes the final key from the saved row, which for an insert is the newly assigned
            // ID.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return (true);
        }

        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            // Loads the record in Delete mode so DataTable_ holds the row to remove and
            // UpdateAction is Delete. Any load failure stops the deletion.
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, pIgnoreError))
            {
                return (false);
            }

            return RealDelete();
        }
        private bool RealDelete()
        {
            // Sets Delete mode again so this method always deletes, whatever the last load set.
            UpdateAction = ActionTypeENUM.ActionType_Delete;

            // Permission and reference checks run before the transaction, as in Update.
            // CheckProperties in Delete mode refuses while accounts or managerial entries still
            // refer to the item.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
                return (false);

            // check whether valid
            if (!CheckProperties(UpdateAction))
            {
                return (false);
            }

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // Dependent OA_ItemChangeOfResponsiblePerson rows are deleted first inside the same
            // transaction, so a failed main delete rolls this back too.
            MyORIS_Tools.RunSQLCommand("DELETE [OA_ItemChangeOfResponsiblePerson] WHERE [OA_ItemsID]=" + _ID,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans,
                ActiveDatabase.OA_UsersID, this.GetType().Name, "OA_ItemChangeOfResponsiblePerson", 0, false);

            bool MyResult = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID,
                                                -1, "Code", MySaveDataToDatabase,
                                                WorkingDataTable, ActiveDatabase.DBCeConnection,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);

            if (!MyResult)
            {
                // Rolls back, which also restores the responsible-person rows, and then logs the
                // save error.
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo");
                return (false);
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return (true);
        }

        private String RecordVisualizer()
        {
            // Builds the record prefix used in error texts. For example, ID 12 with code S7 gives
            // "OA_ItemsID=12 <T>Code</T>=S7" followed by a newline.
            return (IDFieldName + "=" + _ID.ToString() + " <T>Code</T>=" + Code + "\n");
        }

        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Any error already logged on ActiveDatabase blocks the save. This includes a 51190
            // from a failed lookup in a property setter, so a bad name set earlier makes Update
            // return false here.
            if (ActiveDatabase.IsError())
            {
                return (false);
            }

            // enum values must be legal
            if (!ChecEnums())
            {
                return (false);
            }

            // On an evaluation copy the count covers all OA_Items rows, not only services. Insert
            // is refused at 30 or more (a 31st item), and Update only when the count already
            // exceeds 30. Deletes are never limited.
            if (ActiveDatabase.EvaluationCopy && UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                string MyItemsCount = MyORIS_Tools.GetValue("SELECT COUNT(*) FROM OA_Items", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if ((UpdateAction == ActionTypeENUM.ActionType_Insert && MyORIS_Tools.GetIntValue(MyItemsCount) >= 30) || (UpdateAction == ActionTypeENUM.ActionType_Update && MyORIS_Tools.GetIntValue(MyItemsCount) > 30))
                {
                    ActiveDatabase.ErrorAdd(51205, "", "<T>You have reached the maximum number of items allowed.</T> (30)", "", ErrorTypeENUM.ErrorType_Permission,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor");
                    return false;
                }
            }

            // The delete check gathers accounts tied to the item, the managerial entries with
            // their transactions and types, and the item's own code and name, all in one read.
            if (UpdateAction == ActionTypeENUM.ActionType_Delete)
            {
                ORIS_Tools.SaveDataToDatabasestruct[] MyWorkingTableStructure = new ORIS_Tools.SaveDataToDatabasestruct[3];
                DataTable[] MyWorkingDataTable = new DataTable[3];
                MyWorkingTableStructure[0].SQL_SELECT_String = "SELECT [Account] FROM [OA_Accounts] WHERE [OA_ItemsID]=" + this.ID;
                MyWorkingTableStructure[1].SQL_SELECT_String = "SELECT [R].[Name] AS [Transaction type],[R].[OA_TransactionTypesID] AS [OA_TransactionTypesID],[T].[OA_TransactionsID] AS [OA_TransactionsID] " +
                    "FROM [OA_TransactionTypes] AS [R] RIGHT JOIN ([OA_Transactions] AS [T] RIGHT JOIN [OA_ManagerialEntries] AS [E]ON [T].[OA_TransactionsID]=[E].[OA_TransactionsID])ON" +
                    " [R].[OA_TransactionTypesID]=[T].[OA_TransactionTypesID]WHERE [E].[OA_ItemsID]=" + this.ID + " ORDER BY [OA_TransactionTypesID]";
                MyWorkingTableStructure[2].SQL_SELECT_String = "SELECT [Code],[Name] FROM [OA_Items] WHERE [OA_ItemsID]=" + this.ID;

                // A failed read is not treated as a blocker: the method returns true and the
                // delete goes ahead.
                if (!MyORIS_Tools.ReadDataFromDatabase(-1, MyWorkingTableStructure, MyWorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
                {
                    return (true);
                }
                string MyErrorRecords = "";
                // Lists account names, for example "<T>Account</T> [A1],[A2]". The trailing comma
                // is cut after the loop.
                if (MyWorkingDataTable[0].Rows.Count != 0)
                {
                    MyErrorRecords += "<T>Account</T> ";
                    foreach (DataRow MyLocDataRow in MyWorkingDataTable[0].Rows)
                    {
                        MyErrorRecords += "[" + MyLocDataRow["Account"].ToString() + "],";
                    }
                    MyErrorRecords = MyErrorRecords.Substring(0, MyErrorRecords.Length - 1);
                }
                if (MyWorkingDataTable[1].Rows.Count != 0)
                {
                    // The rows are ordered by transaction type ID, so each new type starts its own
                    // line. For example, rows (4, Invoice, 10), (4, Invoice, 11) and (7, Payment,
                    // 20) give "\nInvoice ID [10],[11]\nPayment ID [20]". The comma before each
                    // new line is removed at the type change.
                    int MyTransactionType = 0;
                    foreach (DataRow MyLocDataRow in MyWorkingDataTable[1].Rows)
                    {
                        if (MyTransactionType != MyORIS_Tools.GetIntValue(MyLocDataRow["OA_TransactionTypesID"].ToString()))
                        {
                            if (MyTransactionType != 0)
                            {
                                MyErrorRecords = MyErrorRecords.Substring(0, MyErrorRecords.Length - 1);
                            }
                            MyErrorRecords += "\n" + MyLocDataRow["Transaction type"].ToString() + " ID ";
                            MyTransactionType = MyORIS_Tools.GetIntValue(MyLocDataRow["OA_TransactionTypesID"].ToString());
                        }
                        MyErrorRecords += "[" + MyLocDataRow["OA_TransactionsID"].ToString() + "],";
                    }
                    // Removes the trailing comma after the last transaction ID.
                    MyErrorRecords = MyErrorRecords.Substring(0, MyErrorRecords.Length - 1);
                }
                // Deletion is refused with 51250 only when references were found and the item row
                // itself was read. Otherwise the delete check passes and the code check below is
                // skipped.
                if (MyErrorRecords != "" && MyWorkingDataTable[2].Rows.Count != 0)
                {
                    ActiveDatabase.ErrorAdd(51250, "", "ID [" + this.ID.ToString() + "] <T>Code</T> [" + MyWorkingDataTable[2].Rows[0]["Code"].ToString() + "] <T>Name</T> [" +
                        MyWorkingDataTable[2].Rows[0]["Name"].ToString() + "]\n\n" + MyErrorRecords, "", ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor");
                    MyWorkingDataTable = null;
                    return (false);
                }
                else
                {
                    MyWorkingDataTable = null;
                    return (true);
                }
            }

            // CheckCodeExistance
            if (!CheckCodeExistance())
                return (false);

            // whether VATType valid
            if ((int)(VATType) < 0 || (int)(VATType) > 2)
            {
                // An explicit 0 to 2 range check is applied after ChecEnums. Out-of-range values
                // are reported as a permission-type error with the valid list.
                ActiveDatabase.ErrorAdd(51218, "", "VATType=" + (int)VATType + ". <T>Valid values</T>: <T>Standard</T> = 0, <T>ZeroRate</T> = 1, <T>Untaxed</T> = 2", "", ErrorTypeENUM.ErrorType_Permission,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor");
                return (false);
            }
            return (true);
        }
        private bool CheckCodeExistance()
        {
            // Looks for any other OA_Items row, of any item type, with the same code. Excluding
            // the own ID means a new record (ID 0) is compared with all rows, and an edited record
            // never collides with itself.
            string MySQLCommand = "SELECT [OA_ItemsID] FROM [OA_Items] WHERE [Code]=N'" + Code.Replace("'", "''") + "' AND " +
                IDFieldName + "<>" + ID.ToString();
            string MyID = MyORIS_Tools.GetValue(MySQLCommand, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (MyID != "")
            {
                // The message names the existing item and suggests renaming its code with a
                // trailing underscore. Spaces are removed from the code only in this text.
                ActiveDatabase.ErrorAdd(51127, "", "<T>Code</T> [" + Code.Replace(" ", "") + "]. <T>Name</T> [" +
                   MyORIS_Tools.GetValue("SELECT [Name] FROM [OA_Items] WHERE [OA_ItemsID]=" +
                    MyID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans)
                + "]. OA_ItemsID [" + MyID + "]\n" +
                    "<T>If you still want to add an item with this code, first change the code of the existing subject.</T>\n" +
                    "[" + Code.Replace(" ", "") +
                    "] <T>Replace with</T> [" + Code.Replace(" ", "") + "_]."
                    , "", ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor");
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// Both enum checks run before reporting, so a bad VAT type and a bad item type appear
        /// together in one 51056 error.
        /// </summary>
        private bool ChecEnums()
        {
            string MyErrorMessage = "";

            // VATType
            if (!Enum.IsDefined(typeof(VATTypeItemENUM), VATType))
                MyErrorMessage += "<T>Type</T> [" + VATType + "] <> " + MyTools.GetEnumAllValueNames("VATTypeItemENUM");

            // ItemType
            if (!Enum.IsDefined(typeof(ItemTypeENUM), _ItemType))
                MyErrorMessage += "<T>Type</T> [" + _ItemType + "] <> " + MyTools.GetEnumAllValueNames("ItemTypeENUM");

            if (MyErrorMessage != "")
            {
                ActiveDatabase.ErrorAdd(51056, "", MyErrorMessage + "\n" + RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error,
                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor");
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// Read-only: the key changes only through Get, GetByID, Delete, Duplicate,
        /// PrepareNewProperties and the save in Update.
        /// </summary>
        public int ID
        {
            get { return _ID; }
        }
        public ItemTypeENUM ItemType
        {
            get { return _ItemType; }
        }
        public string ExpenseAccountForServicePurchase
        {
            get
            {
                return _ExpenseAccountForServicePurchase;
            }
            // Looks up the account ID whose [Account] text matches, with quotes doubled. A blank
            // text leaves ID 0 silently, and an unknown non-blank text logs 51190 but is still
            // stored.
            set
            {
                _ExpenseAccountForServicePurchase = value;
                _OA_AccountsID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                if (_OA_AccountsID == 0 && value.Trim() != "")
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[ExpenseAccountForServicePurchase]=" + value, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
                }
            }
        }
        public int OA_AccountsID
        {
            get
            {
                return (_OA_AccountsID);
            }
            set
            {
                _OA_AccountsID = value;
                // The numeric ID is placed inside an N'...' literal, so 15 gives
                // "[OA_AccountsID]=N'15'". An empty result for a non-zero ID logs 51190, while ID
                // 0 clears the text without error.
                _ExpenseAccountForServicePurchase = MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (_ExpenseAccountForServicePurchase == "" && value != 0)
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_AccountsID]=" + value,
                        MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor");
            }
        }
    }
}
