/*
 * Loads, edits, validates and saves one person record in OA_DebitorCreditor together with its bank
 * accounts, addresses, phones, legal identifiers and employment history, and also fills paged
 * lists of such records. Get, GetByID, AddNew, Duplicate and Delete all store the database handle
 * and go through GetProperties, which reads thirteen table and view slots into DataTable_ and the
 * child tables and copies row 0 into the public fields. Callers then change the fields and the
 * *View child tables. Update writes the fields back with SetProperties, checks permissions and
 * CheckProperties, rebuilds each child base table from its view, saves everything in one
 * transaction and copies new child IDs back by sequence number. Lookup properties such as Gender
 * or CityName, and the ColumnChanging handler on the bank and address views, translate between
 * names and IDs by querying the database, so a load must run before they are used.
 */
using System;

using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace OA_BusinessObject
{
    /// <summary>
    /// The class is visible to COM, so its public members, including the public fields and
    /// DataTable members below, can be reached from COM clients. An instance holds one loaded
    /// person record at a time, plus the results of the last list read.
    /// </summary>
    [ComVisible(true)]
    public class Person : IDisposable
    
    {
        /// <summary>
        /// Helper that runs every query, read and save in this class. After a failed call, its
        /// ErrorNumber, ErrorDescription and ErrorCommand are passed on to ActiveDatabase.ErrorAdd.
        /// It is disposed in Dispose.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        /// <summary>
        /// Used only by ChecEnums, to list the valid VATTypeENUM names in an error message.
        /// </summary>
        private Tools MyTools = new Tools();
        /// <summary>
        /// Holds the connections, transactions, permission checks and error list. Every public
        /// entry point (Get, GetByID, AddNew, Duplicate, Delete, ListFillData) sets it. The
        /// property setters below dereference it whenever they get a non-empty or non-zero value,
        /// so one of those entry points must run first.
        /// </summary>
        DataBase ActiveDatabase;
        /// <summary>
        /// Mode handed to the read and save helper. GetProperties sets it, Duplicate switches it to
        /// Insert after loading, and RealDelete forces Delete.
        /// </summary>
        public GalmeBex.ActionTypeENUM UpdateAction;
        /// <summary>
        /// Key of the loaded record. A value of 0 stands for a record not yet saved, as after
        /// AddNew or Duplicate. Update replaces it with the key read back from the saved row.
        /// </summary>
        private int _ID = 0;
        private string _Code;

        /// <summary>
        /// _OA_GenderID and _Gender are kept in step: setting either property looks the other up in
        /// OA_Gender. GetProperties fills both fields directly, without a lookup.
        /// </summary>
        private int _OA_GenderID = 0;
        private string _Gender;

        /// <summary>
        /// Paired with _OA_AccountsID in the same way: RegisterParentAccount and OA_AccountsID each
        /// resolve the other through OA_Accounts.
        /// </summary>
        private string _RegisterParentAccount;

        private int _OA_AccountsID = 0;

        /// <summary>
        /// Slot 0 of the record read, that is, this person's row from the base table. SetProperties
        /// writes into its row 0, and the save helper persists it from there.
        /// </summary>
        DataTable DataTable_ = new DataTable();

        DataTable DataTableForCheckProps = new DataTable();

        public string Name;
        /// <summary>
        /// BirthDay only counts when IsBirthDayNull is false. For a null date, GetProperties puts
        /// the current time here and SetProperties writes DBNull, whatever BirthDay holds.
        /// </summary>
        public DateTime BirthDay;
        public bool IsBirthDayNull;
        private bool _IsForeigner = false;
        public string ClockNumber;
        /// <summary>
        /// Each child collection is held twice. The *View table comes from the matching view and is
        /// what callers edit. The *DataTable comes from the base table and is rebuilt from the view
        /// by the Fill_ methods before saving. Only the bank-account and address views get the
        /// ColumnChanging handler.
        /// </summary>
        public DataTable PersonBankAccountsView = new DataTable();
        public DataTable PersonBankAccountsDataTable = new DataTable();
        public DataTable PersonAddressesView = new DataTable();
        public DataTable PersonAddressesDataTable = new DataTable();
        public DataTable PersonPhonesView = new DataTable();
        public DataTable PersonPhonesDataTable = new DataTable();
        public DataTable PersonLegalIdentifiersView = new DataTable();
        public DataTable PersonLegalIdentifiersDataTable = new DataTable();
        public DataTable PersonEmploymentHistoryView = new DataTable();
        public DataTable PersonEmploymentHistoryDataTable = new DataTable();
        private string _DebitorCreditorGroup;
        private string _SalePriceType;
        private int _OA_SalePriceTypesID = 0;
        private string _CityName = "";
        private string _CountryName = "";
        /// <summary>
        /// These three names are spliced into every generated SQL string and permission check. The
        /// view supplies display columns such as Group, City or Gender, and the table receives the
        /// saved values.
        /// </summary>
        public string ViewName = "ViewOA_Person";
        public string TableName = "OA_DebitorCreditor";
        public string IDFieldName = "OA_DebitorCreditorID";
        /// <summary>
        /// OA_DebitorCreditorGroupID, OA_CityID and OA_CountryID are plain fields written by the
        /// name-based setters DebitorCreditorGroup, CityName and CountryName. SetProperties saves a
        /// value of 0 or less as DBNull.
        /// </summary>
        public int OA_DebitorCreditorGroupID = 0;
        public int OA_CityID = 0;
        public string Address;
        public string Zip;
        public int OA_CountryID = 0;
        public string Comment;
        /// <summary>
        /// VATType decides in SetProperties whether the income-tax columns are stored at all.
        /// Setting IsForeigner to true overwrites it with ZeroRate.
        /// </summary>
        public VATTypeENUM VATType;
        private bool _IncomeTax = false;
        private double _IncomeTaxRate;
        private bool _AccumulatedPension = false;
        /// <summary>
        /// Lookup objects reused by the ColumnChanging helpers to turn a typed code or name into an
        /// ID and back. Each lookup overwrites their loaded state.
        /// </summary>
        Banks MyBanks = new Banks();
        City MyCity = new City();
        Country MyCountry = new Country();
        /// <summary>
        /// Filled only when ListRefresh is asked for related tables. It then holds copies of the
        /// six list tables in slot order: person, bank accounts, addresses, phones, legal
        /// identifiers, employment history.
        /// </summary>
        public DataSet ListDataSet = null;

        /// <summary>
        /// Slot descriptions and result tables for list reads. ListFillData creates them with one
        /// slot, or six when related tables are wanted, so ListRefresh, PageCount and RowCount need
        /// ListFillData to have run first.
        /// </summary>
        GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Adapters passed by reference to each list read, one for the server path and one for the
        /// compact-edition path.
        /// </summary>
        SqlDataAdapter DBSqlDataAdapter = new SqlDataAdapter();
        SqlCeDataAdapter DBCeSqlCeDataAdapter = new SqlCeDataAdapter();

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Removing a handler that was never added is a no-op in C#, so the detach below is
        /// harmless for an instance that never loaded a record. The data fields are only dropped,
        /// while the helper objects at the end are disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // GetProperties attaches OnColumnChanging to the bank-account and address views
                // together, so both are detached here under one check, before those fields are set
                // to null.
                if (PersonBankAccountsView != null)
                {
                    PersonBankAccountsView.ColumnChanging -= new DataColumnChangeEventHandler(OnColumnChanging);
                    PersonAddressesView.ColumnChanging -= new DataColumnChangeEventHandler(OnColumnChanging);
                }

                if (WorkingDataTableForList != null)
                    WorkingDataTableForList = null;

                if (WorkingDataTable != null)
                    WorkingDataTable = null;

                if (WorkingDataTableSQ != null)
                    WorkingDataTableSQ = null;

                if (DataTableForCheckProps != null)
                    DataTableForCheckProps = null;

                if (DataTable_ != null)
                    DataTable_ = null;

                if (PersonBankAccountsView != null)
                    PersonBankAccountsView = null;

                if (PersonBankAccountsDataTable != null)
                    PersonBankAccountsDataTable = null;

                if (PersonAddressesView != null)
                    PersonAddressesView = null;

                if (PersonAddressesDataTable != null)
                    PersonAddressesDataTable = null;

                if (PersonPhonesView != null)
                    PersonPhonesView = null;

                if (PersonPhonesDataTable != null)
                    PersonPhonesDataTable = null;

                if (PersonLegalIdentifiersView != null)
                    PersonLegalIdentifiersView = null;

                if (PersonLegalIdentifiersDataTable != null)
                    PersonLegalIdentifiersDataTable = null;

                if (PersonEmploymentHistoryView != null)
                    PersonEmploymentHistoryView = null;

                if (PersonEmploymentHistoryDataTable != null)
                    PersonEmploymentHistoryDataTable = null;

                if (ListDataSet != null)
                    ListDataSet = null;

                if (MyTools != null)
                    MyTools.Dispose();

                if (MyDORVOTRO_Tools != null)
                    MyDORVOTRO_Tools.Dispose();

                if (MyBanks != null)
                    MyBanks.Dispose();

                if (MyCity != null)
                    MyCity.Dispose();

                if (MyCountry != null)
                    MyCountry.Dispose();
            }
        }

        /// <summary>
        /// Every assignment strips Environment.NewLine sequences; with NewLine as "\r\n",
        /// "12\r\n34" is stored as "1234". A null value throws in Replace, so callers pass an empty
        /// string instead.
        /// </summary>
        public string Code
        {
            get
            {
                return this._Code;
            }
            set
            {
                this._Code = value.Replace(Environment.NewLine, "");
            }

        }

        /// <summary>
        /// Zero clears the gender name. Any other value is looked up in OA_Gender, with the ID
        /// spliced into an N'' literal. When no name comes back, error 51190 is logged and the
        /// unmatched ID stays stored.
        /// </summary>
        public int OA_GenderID
        {
            get
            {
                return this._OA_GenderID;
            }
            set
            {
                this._OA_GenderID = value;
                if (_OA_GenderID == 0)
                {
                    _Gender = "";
                    return;
                }

                // The lookup runs on whichever connection and transaction ActiveDatabase currently
                // holds, so a lookup made during an open save transaction sees its uncommitted
                // rows.
                _Gender = MyDORVOTRO_Tools.GetValue("Name", "OA_Gender", "[OA_GenderID]=N'" + value + "'", ActiveDatabase.DBCeConnection,
                              ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (_Gender == "" && value != 0)
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_GenderID]=" + value, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
                }
            }
        }

        /// <summary>
        /// Works the other way round from OA_GenderID. A blank name clears the ID; otherwise the
        /// name, with quotes doubled, is looked up, and a result of 0 logs error 51190. The name
        /// itself is kept as given, even when it was not found.
        /// </summary>
        public string Gender
        {
            get
            {
                return _Gender;
            }
            set
            {
                this._Gender = value;

                if (_Gender.Trim() == "")
                {
                    _OA_GenderID = 0;
                    return;
                }

                _OA_GenderID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_GenderID", "OA_Gender", "[Name]=N'" + value.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection,
                                      ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                if (_OA_GenderID == 0)
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[Name]=" + value, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);

                }
            }
        }

        /// <summary>
        /// Resolves an account number to _OA_AccountsID through the [Account] column of
        /// OA_Accounts. Blank clears the ID. An unknown account logs error 51190 and leaves the ID
        /// at 0, while the text stays stored.
        /// </summary>
        public string RegisterParentAccount
        {
            get
            {
                return this._RegisterParentAccount;
            }
            set
            {
                this._RegisterParentAccount = value;
                if (_RegisterParentAccount.Trim() == "")
                {
                    _OA_AccountsID = 0;
                    return;
                }
                _OA_AccountsID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Replace("'", "''") + "'",
                                 ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                if (_OA_AccountsID == 0)
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[RegisterParentAccount]=" + value, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
                }
            }
        }

        /// <summary>
        /// Reverse of RegisterParentAccount. Zero clears the account text; any other ID is looked
        /// up, and an empty result logs error 51190 while the ID is kept.
        /// </summary>
        public int OA_AccountsID
        {
            get
            {
                return this._OA_AccountsID;
            }
            set
            {
                this._OA_AccountsID = value;
                if (_OA_AccountsID == 0)
                {
                    _RegisterParentAccount = "";
                    return;
                }
                _RegisterParentAccount = MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=N'" + value + "'",
                                 ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (_RegisterParentAccount == "" && value != 0)
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_AccountsID]=" + value, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
                }
            }
        }

        /// <summary>
        /// Setting true forces VATType to ZeroRate. Setting false leaves VATType as it was, so a
        /// caller wanting another rate assigns VATType after this property.
        /// </summary>
        public bool IsForeigner
        {
            get { return this._IsForeigner; }
            set
            {
                this._IsForeigner = value;
                if (_IsForeigner)
                {
                    VATType = VATTypeENUM.ZeroRate;
                }
            }

        }

        /// <summary>
        /// Resolves a group name to OA_DebitorCreditorGroupID. The ID is reset to 0 first, and a
        /// blank name stops there. An unknown name logs error 51220 and also leaves 0. The name is
        /// trimmed and its quotes doubled before the lookup.
        /// </summary>
        public string DebitorCreditorGroup
        {
            get { return this._DebitorCreditorGroup; }
            set
            {
                OA_DebitorCreditorGroupID = 0;
                if (value.Trim() == "")
                {
                    return;
                }
                string Result = MyDORVOTRO_Tools.GetValue("OA_DebitorCreditorGroupID", "OA_DebitorCreditorGroup", "Name = N'" + value.Trim().Replace("'", "''") + "'",
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (Result == "")
                {
                    ActiveDatabase.ErrorAdd(51220, "", ("[" + value.Trim() + "] <T>Record is not in table.</T>"),
                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetOA_DebitorCreditorGroupID",
                        "JaldaDor", 0);
                    return;
                }
                OA_DebitorCreditorGroupID = MyDORVOTRO_Tools.GetIntValue(Result);
            }
        }

        /// <summary>
        /// Resolves a description to _OA_SalePriceTypesID, and the ID is reset to 0 first. Without
        /// the managerial-accounting license (LicenseManagerialAccounting 0), error 51214 is logged
        /// and the ID stays 0. An unknown description clears the name without logging anything.
        /// </summary>
        public string SalePriceType
        {
            get { return this._SalePriceType; }
            set
            {
                this._OA_SalePriceTypesID = 0;
                if (value.Trim() == "")
                {
                    return;
                }
                if (ActiveDatabase.LicenseManagerialAccounting == 0)
                {
                    ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                    return;
                }
                _OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_SalePriceTypesID", "OA_SalePriceTypes", "[Description]=N'" + value.Replace("'", "''") + "' ",
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (_OA_SalePriceTypesID != 0)
                {
                    _SalePriceType = value.Trim();
                }
                else
                {
                    _SalePriceType = "";
                }
            }
        }

        /// <summary>
        /// Both fields are cleared first, so a rejected or unknown ID leaves ID 0 and an empty
        /// name. The ID is kept only when a description is found for it, and it is spliced unquoted
        /// into the WHERE text.
        /// </summary>
        public int OA_SalePriceTypesID
        {
            get
            {
                return this._OA_SalePriceTypesID;
            }
            set
            {
                _SalePriceType = "";
                _OA_SalePriceTypesID = 0;
                if (value == 0)
                {
                    return;
                }
                if (ActiveDatabase.LicenseManagerialAccounting == 0)
                {
                    ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                    return;
                }

                _SalePriceType = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Description]", "OA_SalePriceTypes", "[OA_SalePriceTypesID]=" + value,
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));

                if (_SalePriceType != "")
                {
                    _OA_SalePriceTypesID = value;
                }
            }
        }

        /// <summary>
        /// Read-only for callers. Only the load methods, Duplicate and Update change the key.
        /// </summary>
        public int ID
        {
            get
            {
                return this._ID;
            }
        }

        /// <summary>
        /// Same pattern as DebitorCreditorGroup, against OA_City: blank gives 0, and an unknown
        /// name logs error 51147 and gives 0.
        /// </summary>
        public string CityName
        {
            get { return this._CityName; }
            set
            {
                OA_CityID = 0;
                if (value.Trim() == "")
                {
                    return;
                }
                String Result = MyDORVOTRO_Tools.GetValue("OA_CityID", "OA_City", "Name = N'" + value.Trim().Replace("'", "''") + "'",
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (Result == "")
                {
                    ActiveDatabase.ErrorAdd(51147, "", ("[" + value.Trim() + "] <T>Record is not in table.</T>"),
                    "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetEntryOA_StockUnitsID", "JaldaDor", 0);
                    return;
                }
                OA_CityID = MyDORVOTRO_Tools.GetIntValue(Result);
            }

        }

        /// <summary>
        /// Same pattern against OA_Country, with error 51212 for an unknown name.
        /// </summary>
        public string CountryName
        {
            get { return this._CountryName; }
            set
            {
                OA_CountryID = 0;
                if (value.Trim() == "")
                {
                    return;
                }
                String Result = MyDORVOTRO_Tools.GetValue("OA_CountryID", "OA_Country", "Name = N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (Result == "")
                {
                    ActiveDatabase.ErrorAdd(51212, "", ("[" + value.Trim() + "] <T>Record is not in table.</T>"),
                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CountryName", "JaldaDor", 0);
                    return;
                }
                OA_CountryID = MyDORVOTRO_Tools.GetIntValue(Result);
            }

        }

        /// <summary>
        /// Clearing IncomeTax also clears AccumulatedPension, and AccumulatedPension set to true
        /// turns IncomeTax on. Through these setters a pension flag therefore never stands without
        /// income tax. GetProperties loads both fields directly and so bypasses this coupling.
        /// </summary>
        public bool IncomeTax
        {
            get { return this._IncomeTax; }
            set
            {
                if (!value)
                {
                    this._AccumulatedPension = false;
                }

                this._IncomeTax = value;
            }

        }

        /// <summary>
        /// Saved only when VATType is Undefined, and a rate of 0 is then stored as DBNull.
        /// </summary>
        public double IncomeTaxRate
        {
            get { return this._IncomeTaxRate; }
            set { this._IncomeTaxRate = value; }
        }

        /// <summary>
        /// Turning the pension flag off leaves IncomeTax unchanged. Only turning it on touches
        /// IncomeTax.
        /// </summary>
        public bool AccumulatedPension
        {
            get { return this._AccumulatedPension; }
            set
            {
                if (value)
                {
                    IncomeTax = true;
                }
                this._AccumulatedPension = value;
            }

        }

        /// <summary>
        /// Returns the page count the last list read left in slot 0. The array is created by
        /// ListFillData, so reading this earlier throws a NullReferenceException.
        /// </summary>
        public int PageCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                    return (MySaveDataToDatabaseForList[0].PageCount);
                else
                    return 0;
            }
        }

        /// <summary>
        /// Same source as PageCount: the row count reported for slot 0 by the last list read.
        /// </summary>
        public int RowCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                    return (MySaveDataToDatabaseForList[0].RowCount);
                else
                    return 0;
            }
        }

    #region " Public Methods "

        /// <summary>
        /// Wrapper around ListFillData without related tables. The boolean result is dropped, so a
        /// failed read shows only in ActiveDatabase's error list and in a returned table without
        /// rows.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0,  bool GetEmployee = false)
        {
            DataTable Result = new DataTable();
            ListFillData(pActiveDataBase, ref Result, SELECT_TOP_RecordsCount, Filter_String , SORT_String, false, PageNumber, GetEmployee);
            return Result;
        }

        /// <summary>
        /// Prepares the list slots and hands the read to ListRefresh. Slot 0 reads the person view
        /// with the TOP count and page number. With GetRelatedTableInfo, slots 1 to 5 read the five
        /// child views as not-for-update, so ListDataSet can be built from them.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool GetRelatedTableInfo = false, int PageNumber = 0, bool GetEmployee = false)
        {
            this.ActiveDatabase = pActiveDataBase;
        if (GetRelatedTableInfo)
        {
            this.MySaveDataToDatabaseForList = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[6];
            this.WorkingDataTableForList = new DataTable[6];
        }
        else
        {
            this.MySaveDataToDatabaseForList = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            this.WorkingDataTableForList = new DataTable[1];
        }

            // This WHERE_String is provisional. ListRefresh always replaces it with the
            // permission-merged filter, which is why ListRefresh can later be called alone with a
            // new filter.
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList[1].TableName = "ViewOA_DebitorCreditorBankAccounts";
                MySaveDataToDatabaseForList[1].ID_FieldName = "OA_DebitorCreditorBankAccountsID";
                MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;

                MySaveDataToDatabaseForList[2].TableName = "ViewOA_DebitorCreditorAddresses";
                MySaveDataToDatabaseForList[2].ID_FieldName = "OA_DebitorCreditorAddressesID";
                MySaveDataToDatabaseForList[2].TableIsNotForUpdate = true;

                MySaveDataToDatabaseForList[3].TableName = "ViewOA_DebitorCreditorPhones";
                MySaveDataToDatabaseForList[3].ID_FieldName = "OA_DebitorCreditorPhonesID";
                MySaveDataToDatabaseForList[3].TableIsNotForUpdate = true;

                MySaveDataToDatabaseForList[4].TableName = "ViewOA_LegalIdentifiers";
                MySaveDataToDatabaseForList[4].ID_FieldName = "OA_LegalIdentifiersID";
                MySaveDataToDatabaseForList[4].TableIsNotForUpdate = true;

                MySaveDataToDatabaseForList[5].TableName = "ViewOA_EmploymentHistory";
                MySaveDataToDatabaseForList[5].ID_FieldName = "OA_EmploymentHistoryID";
                MySaveDataToDatabaseForList[5].TableIsNotForUpdate = true;
            }

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, GetRelatedTableInfo, GetEmployee);
        }

        public bool ListRefresh(ref DataTable ListDataTable, string pFilter_String, string SORT_String,
            bool GetRelatedTableInfo = false, bool GetEmployee = false)
        {
            string FilterString = "";
            // Restricts the list to records that also appear in OA_Employee. For the filter Name
            // LIKE 'A%', the result is "(Name LIKE 'A%') AND OA_DebitorCreditorID IN (SELECT
            // OA_DebitorCreditorID FROM [OA_Employee] )". A blank filter gives the IN clause
            // alone.
            if (GetEmployee)
            {
                string FilterEmployee = IDFieldName + " IN (SELECT " + IDFieldName + " FROM [OA_Employee] )";
                if (pFilter_String.Trim() != "")
                {
                    FilterString = "(" + pFilter_String + ") AND " + FilterEmployee;
                }
                else
                {
                    FilterString = FilterEmployee;
                }
            }
            else
            {
                FilterString = pFilter_String;
            }

            // Only slot 0 takes the caller's sort. The child slots get their own ordering further
            // down.
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            // A view the user may not read still yields a table, but the filter "1=2" leaves it
            // empty instead of failing the read.
            if (!(ActiveDatabase.IsTableReadable(this.TableName, this.ViewName)))
            {
                this.MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // GetViewPermission combines the caller's filter with the user's row permissions.
                // The child slots below reuse this merged text.
                this.MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(this.ViewName, FilterString, -1);
            }

            if (GetRelatedTableInfo)
            {
                // The compact-edition path inlines the view's SQL text, read from OA_Views, as a
                // derived table named after the view. The server path refers to the view by name.
                // Both wrap it in the same IN subquery.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    string ViewDeclaration = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + this.ViewName + "'", ActiveDatabase.DBCeConnection,
                        ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                    // The child views are limited to parents that match the list filter. This uses
                    // the same permission-merged filter as slot 0.
                    this.MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + this.IDFieldName + " IN (SELECT " + this.IDFieldName + " FROM (" + ViewDeclaration + ") AS " + ViewName +
                                                                       " " + MyDORVOTRO_Tools.GlueWHERE(this.MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                    this.MySaveDataToDatabaseForList[2].WHERE_String = this.MySaveDataToDatabaseForList[3].WHERE_String = this.MySaveDataToDatabaseForList[4].WHERE_String =
                            this.MySaveDataToDatabaseForList[5].WHERE_String = this.MySaveDataToDatabaseForList[1].WHERE_String;
                }
                else
                {
                    this.MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + this.IDFieldName + " IN (SELECT " + this.IDFieldName + " FROM " + this.ViewName +
                                                                       " " + MyDORVOTRO_Tools.GlueWHERE(this.MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                    this.MySaveDataToDatabaseForList[2].WHERE_String = this.MySaveDataToDatabaseForList[3].WHERE_String = this.MySaveDataToDatabaseForList[4].WHERE_String =
                            this.MySaveDataToDatabaseForList[5].WHERE_String = this.MySaveDataToDatabaseForList[1].WHERE_String;
                }

                // Every child slot is ordered by the parent key, so the rows of one person come
                // together.
                this.MySaveDataToDatabaseForList[1].ORDERBY_String = this.MySaveDataToDatabaseForList[2].ORDERBY_String = this.MySaveDataToDatabaseForList[3].ORDERBY_String =
                    this.MySaveDataToDatabaseForList[4].ORDERBY_String = this.MySaveDataToDatabaseForList[5].ORDERBY_String = MyDORVOTRO_Tools.GlueORDERBY(this.IDFieldName);
            }

            // The list read gets -1 as its mode and receives both adapters by reference, along
            // with the server product version.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "ListRefresh", "JaldaDor", 0);

                // On failure the read is repeated with "1=2" and no ordering. The caller can then
                // still receive a table with the view's columns and no rows, and the method
                // returns false.
                this.MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                this.MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);

                try { ListDataTable = WorkingDataTableForList[0]; }
                catch { }

                return false;
            }

            // ListDataTable receives the slot-0 working table itself, not a copy, while
            // ListDataSet below gets copies.
            ListDataTable = WorkingDataTableForList[0];

            if (GetRelatedTableInfo)
            {
                fillAdditionalFields(ref ListDataTable);
            }

            return true;
        }

        /// <summary>
        /// Each table is copied with Copy(), so later changes to the list working tables do not
        /// alter ListDataSet. The ref parameter is not used here.
        /// </summary>
        private void fillAdditionalFields(ref DataTable ListDataTable)
        {
            ListDataSet = new DataSet();
            ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[2].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[3].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[4].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[5].Copy());
        }

        /// <summary>
        /// Refreshes one row of a list table from the database. The call uses this class's
        /// IDFieldName and the ActiveDatabase stored by an earlier load or list read, so one of
        /// those must have run first.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDataBase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// Thirteen-slot description of the record read. It is created once per instance and
        /// cleared on each load. It must stay alive after the load, because Update and RealDelete
        /// pass its PermissionWHERE_String members to IsActionEnable and hand the whole array to
        /// the save helper.
        /// </summary>
        GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        DataTable[] WorkingDataTable;

        /// <summary>
        /// Short-lived slots used after a save to read back the child rows and their new keys.
        /// </summary>
        GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseSQ;
        DataTable[] WorkingDataTableSQ;

        /// <summary>
        /// Re-entrancy flag for OnColumnChanging. The Set helpers raise it before writing other
        /// columns of the same row, so the events those writes fire return at once.
        /// </summary>
        bool SecondSetValue = false;
        /// <summary>
        /// Filled by DB_BeginTransaction and handed back to the matching commit or rollback call,
        /// so those calls must follow the same begin.
        /// </summary>
        bool IsExternalDBTransaction = false;

        /// <summary>
        /// Loads by Code. Code is set before GetProperties, and ClearPublicVariables then clears
        /// only the ID, so the code survives as the search key. Error 51051 for a missing record is
        /// logged only when pIgnoreError is false.
        /// </summary>
        public bool Get(string pCodeNumber, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            Code = pCodeNumber;
            this.ActiveDatabase = pActiveDataBase;
            return (GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, false, pIgnoreError));
        }

        /// <summary>
        /// Loads by key. ClearPublicVariables then clears only Code, so _ID remains the search key.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            this._ID = pID;
            this.ActiveDatabase = pActiveDataBase;
            return (GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, true, pIgnoreError));
        }

        /// <summary>
        /// Behaves exactly like Get(int, DataBase, bool).
        /// </summary>
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            this._ID = pID;
            this.ActiveDatabase = pActiveDataBase;
            return (GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, true, pIgnoreError));
        }

    /// <summary>
    /// Core loader shared by every entry point. It resets the fields, checks read permission,
    /// describes the thirteen slots (by key or by code), reads them in one call, then copies row 0
    /// and the view's display names into the fields. For inserts it also proposes a new Code.
    /// </summary>
    private bool GetProperties(GalmeBex.ActionTypeENUM pUpdateAction, bool GetnfoByID, bool pIgnoreError = true)
        {
            this.UpdateAction = pUpdateAction;
            ClearPublicVariables(GetnfoByID);

            // A table the user may not read makes the load fail without logging an error here.
            if (!(ActiveDatabase.IsTableReadable(this.TableName, this.ViewName)))
            {
                return (false);
            }

            if (MySaveDataToDatabase == null)
            {
                MySaveDataToDatabase = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[13];
                WorkingDataTable = new DataTable[13];
            }

            MyDORVOTRO_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);

            // Every slot filters on the parent key. Slots 1, 3, 5, 7 and 10 are the writable base
            // tables, each with the view used for its permission check. Their neighbours 2, 4, 6,
            // 8 and 11 are the not-for-update views, and slot 9 is the person view that supplies
            // display names.
            if (GetnfoByID == true)
            {
                MySaveDataToDatabase[0].TableName = TableName;
                MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
                MySaveDataToDatabase[0].ViewForPermission = ViewName;

                MySaveDataToDatabase[1].TableName = "OA_DebitorCreditorBankAccounts";
                MySaveDataToDatabase[1].ID_FieldName = "OA_DebitorCreditorBankAccountsID";
                MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
                MySaveDataToDatabase[1].ViewForPermission = "ViewOA_DebitorCreditorBankAccounts";

                MySaveDataToDatabase[2].TableName = "ViewOA_DebitorCreditorBankAccounts";
                MySaveDataToDatabase[2].ID_FieldName = "OA_DebitorCreditorBankAccountsID";
                MySaveDataToDatabase[2].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
                MySaveDataToDatabase[2].TableIsNotForUpdate = true;

                MySaveDataToDatabase[3].TableName = "OA_DebitorCreditorAddresses";
                MySaveDataToDatabase[3].ID_FieldName = "OA_DebitorCreditorAddressesID";
                MySaveDataToDatabase[3].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
                MySaveDataToDatabase[3].ViewForPermission = "ViewOA_DebitorCreditorAddresses";

                MySaveDataToDatabase[4].TableName = "ViewOA_DebitorCreditorAddresses";
                MySaveDataToDatabase[4].ID_FieldName = "OA_DebitorCreditorAddressesID";
                MySaveDataToDatabase[4].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
                MySaveDataToDatabase[4].TableIsNotForUpdate = true;

                MySaveDataToDatabase[5].TableName = "OA_DebitorCreditorPhones";
                MySaveDataToDatabase[5].ID_FieldName = "OA_DebitorCreditorPhonesID";
                MySaveDataToDatabase[5].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
                MySaveDataToDatabase[5].ViewForPermission = "ViewOA_DebitorCreditorPhones";

                MySaveDataToDatabase[6].TableName = "ViewOA_DebitorCreditorPhones";
                MySaveDataToDatabase[6].ID_FieldName = "OA_DebitorCreditorPhonesID";
                MySaveDataToDatabase[6].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
                MySaveDataToDatabase[6].TableIsNotForUpdate = true;

                MySaveDataToDatabase[7].TableName = "OA_LegalIdentifiers";
                MySaveDataToDatabase[7].ID_FieldName = "OA_LegalIdentifiersID";
                MySaveDataToDatabase[7].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
                MySaveDataToDatabase[7].ViewForPermission = "ViewOA_LegalIdentifiers";

                MySaveDataToDatabase[8].TableName = "ViewOA_LegalIdentifiers";
                MySaveDataToDatabase[8].ID_FieldName = "OA_LegalIdentifiersID";
                MySaveDataToDatabase[8].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
                MySaveDataToDatabase[8].TableIsNotForUpdate = true;

                MySaveDataToDatabase[9].TableName = ViewName;
                MySaveDataToDatabase[9].ID_FieldName = IDFieldName;
                MySaveDataToDatabase[9].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
                MySaveDataToDatabase[9].TableIsNotForUpdate = true;

                MySaveDataToDatabase[10].TableName = "OA_EmploymentHistory";
                MySaveDataToDatabase[10].ID_FieldName = "OA_EmploymentHistoryID";
                MySaveDataToDatabase[10].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
                MySaveDataToDatabase[10].ViewForPermission = "ViewOA_EmploymentHistory";

                MySaveDataToDatabase[11].TableName = "ViewOA_EmploymentHistory";
                MySaveDataToDatabase[11].ID_FieldName = "OA_EmploymentHistoryID";
                MySaveDataToDatabase[11].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
                MySaveDataToDatabase[11].TableIsNotForUpdate = true;
            }
            else
            {
                // When loading by code, the child slots select through a subquery on the base
                // table. For Code AB'7 it compares [Code]=N'AB''7', so the child slots pick the
                // rows of every record carrying that code.
                string Where_encode0 = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + TableName +
                                       " WHERE [Code]=N'" + MyDORVOTRO_Tools.GetStringValue(Code).Trim().Replace("'", "''") + "')";

                MySaveDataToDatabase[0].TableName = TableName;
                MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
                MySaveDataToDatabase[0].WHERE_String = "WHERE Code=N'" + MyDORVOTRO_Tools.GetStringValue(Code).Replace("'", "''") + "'";
                MySaveDataToDatabase[0].ViewForPermission = ViewName;

                MySaveDataToDatabase[1].TableName = "OA_DebitorCreditorBankAccounts";
                MySaveDataToDatabase[1].ID_FieldName = "OA_DebitorCreditorBankAccountsID";
                MySaveDataToDatabase[1].WHERE_String = Where_encode0;
                MySaveDataToDatabase[1].ViewForPermission = "ViewOA_DebitorCreditorBankAccounts";

                MySaveDataToDatabase[2].TableName = "ViewOA_DebitorCreditorBankAccounts";
                MySaveDataToDatabase[2].ID_FieldName = "OA_DebitorCreditorBankAccountsID";
                MySaveDataToDatabase[2].WHERE_String = Where_encode0;
                MySaveDataToDatabase[2].TableIsNotForUpdate = true;

                MySaveDataToDatabase[3].TableName = "OA_DebitorCreditorAddresses";
                MySaveDataToDatabase[3].ID_FieldName = "OA_DebitorCreditorAddressesID";
                MySaveDataToDatabase[3].WHERE_String = Where_encode0;
                MySaveDataToDatabase[3].ViewForPermission = "ViewOA_DebitorCreditorAddresses";

                MySaveDataToDatabase[4].TableName = "ViewOA_DebitorCreditorAddresses";
                MySaveDataToDatabase[4].ID_FieldName = "OA_DebitorCreditorAddressesID";
                MySaveDataToDatabase[4].WHERE_String = Where_encode0;
                MySaveDataToDatabase[4].TableIsNotForUpdate = true;

                MySaveDataToDatabase[5].TableName = "OA_DebitorCreditorPhones";
                MySaveDataToDatabase[5].ID_FieldName = "OA_DebitorCreditorPhonesID";
                MySaveDataToDatabase[5].WHERE_String = Where_encode0;
                MySaveDataToDatabase[5].ViewForPermission = "ViewOA_DebitorCreditorPhones";

                MySaveDataToDatabase[6].TableName = "ViewOA_DebitorCreditorPhones";
                MySaveDataToDatabase[6].ID_FieldName = "OA_DebitorCreditorPhonesID";
                MySaveDataToDatabase[6].WHERE_String = Where_encode0;
                MySaveDataToDatabase[6].TableIsNotForUpdate = true;

                MySaveDataToDatabase[7].TableName = "OA_LegalIdentifiers";
                MySaveDataToDatabase[7].ID_FieldName = "OA_LegalIdentifiersID";
                MySaveDataToDatabase[7].WHERE_String = Where_encode0;
                MySaveDataToDatabase[7].ViewForPermission = "ViewOA_LegalIdentifiers";

                MySaveDataToDatabase[8].TableName = "ViewOA_LegalIdentifiers";
                MySaveDataToDatabase[8].ID_FieldName = "OA_LegalIdentifiersID";
                MySaveDataToDatabase[8].WHERE_String = Where_encode0;
                MySaveDataToDatabase[8].TableIsNotForUpdate = true;

                MySaveDataToDatabase[9].TableName = ViewName;
                MySaveDataToDatabase[9].ID_FieldName = IDFieldName;
                // The person view is matched on its [Identity number] column against the code, and
                // the code's quotes are doubled.
                MySaveDataToDatabase[9].WHERE_String = "WHERE [" + ViewName + "].[Identity number]=N'" + MyDORVOTRO_Tools.GetStringValue(Code).Trim().Replace("'", "''") + "'";
                MySaveDataToDatabase[9].TableIsNotForUpdate = true;

                MySaveDataToDatabase[10].TableName = "OA_EmploymentHistory";
                MySaveDataToDatabase[10].ID_FieldName = "OA_EmploymentHistoryID";
                MySaveDataToDatabase[10].WHERE_String = Where_encode0;
                MySaveDataToDatabase[10].ViewForPermission = "ViewOA_EmploymentHistory";

                MySaveDataToDatabase[11].TableName = "ViewOA_EmploymentHistory";
                MySaveDataToDatabase[11].ID_FieldName = "OA_EmploymentHistoryID";
                MySaveDataToDatabase[11].WHERE_String = Where_encode0;
                MySaveDataToDatabase[11].TableIsNotForUpdate = true;
            }

            // Slot 12 is always marked not-for-update, but it gets a table and query only for
            // inserts.
            MySaveDataToDatabase[12].TableIsNotForUpdate = true;

            // For inserts, slot 12 reads the highest existing key, and further down Code becomes
            // that value plus one. A MAX of 41, for example, gives Code "42".
            if (pUpdateAction == GalmeBex.ActionTypeENUM.ActionType_Insert)
            {
                MySaveDataToDatabase[12].TableName = TableName;
                MySaveDataToDatabase[12].ID_FieldName = IDFieldName;
                MySaveDataToDatabase[12].SQL_SELECT_String = "SELECT MAX(" + IDFieldName + ") FROM " + TableName;
                MySaveDataToDatabase[12].TableIsNotForUpdate = true;
            }

            // The read takes the update mode as an int, so the same call serves insert, update and
            // delete loads.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase((int)UpdateAction, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection,
                ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            // Slot indices map to members as follows: 0 the main row, 1/2 bank accounts, 3/4
            // addresses, 5/6 phones, 7/8 legal identifiers, 10/11 employment history. Slot 9 is
            // read further down, and slot 12 only for inserts.
            DataTable_ = WorkingDataTable[0];

            PersonBankAccountsDataTable = WorkingDataTable[1];
            PersonBankAccountsView = WorkingDataTable[2];

            PersonAddressesDataTable = WorkingDataTable[3];
            PersonAddressesView = WorkingDataTable[4];

            PersonPhonesDataTable = WorkingDataTable[5];
            PersonPhonesView = WorkingDataTable[6];

            PersonLegalIdentifiersDataTable = WorkingDataTable[7];
            PersonLegalIdentifiersView = WorkingDataTable[8];

            PersonEmploymentHistoryDataTable = WorkingDataTable[10];
            PersonEmploymentHistoryView = WorkingDataTable[11];

            // The handler keeps the ID and name columns of bank-account and address view rows in
            // step while callers edit them. Dispose detaches it.
            PersonBankAccountsView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);
            PersonAddressesView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);

            // Outside inserts, an empty main result means the code or key matched nothing. The
            // load then fails, logging error 51051 only when pIgnoreError is false.
            if (UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Insert)
            {
                if (DataTable_.Rows.Count == 0)
                {
                    if (!pIgnoreError)
                    {
                        ActiveDatabase.ErrorAdd(51051, "", (GetnfoByID ? IDFieldName + " = " + _ID : "Code=" + MyDORVOTRO_Tools.GetStringValue(Code)), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name, "GetProperties", "JaldaDor", 0);
                    }
                    return false;
                }
            }

            // Most values go into the private fields directly, so no property setter starts a
            // database lookup. Code goes through its property and so loses any line breaks.
            if (DataTable_.Rows.Count >= 0)
            {
                _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                Code = DataTable_.Rows[0]["Code"].ToString().Trim();
                Name = DataTable_.Rows[0]["Name"].ToString().Trim();
                // A null BirthDay arrives as an empty string from ToString(), which sets
                // IsBirthDayNull and parks the current time in BirthDay.
                if (String.IsNullOrEmpty(DataTable_.Rows[0]["BirthDay"].ToString()))
                {
                    IsBirthDayNull = true;
                    BirthDay = DateTime.Now;
                }
                else
                {
                    IsBirthDayNull = false;
                    BirthDay = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["BirthDay"], true);
                }
                ClockNumber = DataTable_.Rows[0]["ClockNumber"].ToString().Trim();
                _IsForeigner = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["IsForeigner"].ToString().Trim());
                OA_DebitorCreditorGroupID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_DebitorCreditorGroupID"].ToString().Trim());
                _OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_SalePriceTypesID"].ToString().Trim());
                OA_CityID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CityID"].ToString().Trim());
                OA_CountryID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CountryID"].ToString().Trim());
                _OA_AccountsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_AccountsID"].ToString().Trim());
                _OA_GenderID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_GenderID"].ToString().Trim());
                Address = DataTable_.Rows[0]["Address"].ToString().Trim();
                Zip = DataTable_.Rows[0]["Zip"].ToString().Trim();
                Comment = DataTable_.Rows[0]["Comment"].ToString().Trim();
                // The stored integer is cast to the enum without a range check. CheckProperties
                // and ChecEnums validate it before any save.
                VATType = (VATTypeENUM)MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["VATType"].ToString());
                _IncomeTax = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["IncomeTax"].ToString());
                _IncomeTaxRate = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["IncomeTaxRate"].ToString(), 8);
                _AccumulatedPension = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["AccumulatedPension"].ToString());
            }

            // Display names come from the person view in slot 9, so the name properties show the
            // values matching the IDs just loaded.
            if (WorkingDataTable[9].Rows.Count != 0)
            {
                _DebitorCreditorGroup = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[9].Rows[0]["Group"].ToString().Trim());
                _SalePriceType = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[9].Rows[0]["Sale price type"].ToString().Trim());
                _CityName = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[9].Rows[0]["City"].ToString().Trim());
                _CountryName = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[9].Rows[0]["Country"].ToString().Trim());
                _RegisterParentAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[9].Rows[0]["Register parent account"].ToString().Trim());
                _Gender = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[9].Rows[0]["Gender"].ToString().Trim());
            }

            // New code = highest existing key + 1. When slot 12 returns no row, Code stays as
            // ClearPublicVariables left it.
            if (UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Insert)
            {
                if (WorkingDataTable[12].Rows.Count > 0)
                {
                    Code = (MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[12].Rows[0][0].ToString()) + 1).ToString();
                }
            }

            return true;
        }

        /// <summary>
        /// Prepares an empty record. With _ID 0 the by-key slots select nothing, so the tables
        /// arrive without rows, and GetProperties proposes the next Code from slot 12.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            this.ActiveDatabase = pActiveDataBase;
            _ID = 0;
            this.Code = "";
            return (GetProperties(GalmeBex.ActionTypeENUM.ActionType_Insert, true, true));
        }

        /// <summary>
        /// Loads an existing record, then turns it into an unsaved copy by zeroing the key,
        /// switching to Insert and clearing every child key. The copy keeps the source Code.
        /// CheckProperties compares it against every row except key 0, finds the source record and
        /// rejects the save with error 51128, unless the caller assigns a new Code first.
        /// </summary>
        public bool Duplicate(DataBase pActiveDataBase, int pID)
        {
            this.ActiveDatabase = pActiveDataBase;
            this._ID = pID;

            if (!GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, true, true))
            {
                return (false);
            }

            this._ID = 0;
            this.UpdateAction = GalmeBex.ActionTypeENUM.ActionType_Insert;

            ClearIDs(this.PersonBankAccountsDataTable, "OA_DebitorCreditorBankAccountsID");
            ClearIDs(this.PersonBankAccountsView, "OA_DebitorCreditorBankAccountsID");
            ClearIDs(this.PersonAddressesDataTable, "OA_DebitorCreditorAddressesID");
            ClearIDs(this.PersonAddressesView, "OA_DebitorCreditorAddressesID");
            ClearIDs(this.PersonPhonesDataTable, "OA_DebitorCreditorPhonesID");
            ClearIDs(this.PersonPhonesView, "OA_DebitorCreditorPhonesID");
            ClearIDs(this.PersonLegalIdentifiersDataTable, "OA_LegalIdentifiersID");
            ClearIDs(this.PersonLegalIdentifiersView, "OA_LegalIdentifiersID");
            ClearIDs(this.PersonEmploymentHistoryDataTable, "OA_EmploymentHistoryID");
            ClearIDs(this.PersonEmploymentHistoryView, "OA_EmploymentHistoryID");
            return (true);
        }

        /// <summary>
        /// Rows keep their values but lose their key, so the Fill_ methods later treat each one as
        /// new. AcceptChanges keeps the cleared keys from showing up as pending edits.
        /// </summary>
        private void ClearIDs(DataTable RelatedDT, string IDFieldNameInRelatedDT)
        {
            foreach (DataRow Dr in RelatedDT.Rows)
            {
                Dr[IDFieldNameInRelatedDT] = DBNull.Value;
            }
            RelatedDT.AcceptChanges();
        }

        /// <summary>
        /// Keeps only the lookup key: a by-key load clears Code, and a by-code load clears _ID.
        /// Everything else returns to blanks, zeros, Standard VAT and the current time.
        /// IsBirthDayNull is left as it was.
        /// </summary>
        private void ClearPublicVariables(bool GetValueByID)
        {
            if (GetValueByID)
            {
                this.Code = "";
            }
            else
            {
                this._ID = 0;
            }
            this.Name = "";
            this.BirthDay = DateTime.Now;
            this.ClockNumber = "";
            this._IsForeigner = false;
            this.OA_DebitorCreditorGroupID = 0;
            this._DebitorCreditorGroup = "";
            this._OA_SalePriceTypesID = 0;
            this._SalePriceType = "";
            this.OA_CityID = 0;
            this.OA_CountryID = 0;
            this._CityName = "";
            this._CountryName = "";
            this.Address = "";
            this.Zip = "";
            this.Comment = "";
            this.VATType = VATTypeENUM.Standard;
            this._IncomeTax = false;
            this._IncomeTaxRate = 0;
            this._AccumulatedPension = false;
            this._OA_AccountsID = 0;
            this._RegisterParentAccount = "";
            this._OA_GenderID = 0;
            this._Gender = "";
        }

        /// <summary>
        /// Copies the fields into row 0 of DataTable_. An empty table logs error 51146 and stops
        /// the save. IDs of 0 are written as DBNull.
        /// </summary>
        private bool SetProperties()
        {
            if (DataTable_.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51146, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                    "GetProperties", "JaldaDor", 0);
                return (false);
            }

            DataTable_.Rows[0]["Code"] = Code;
            DataTable_.Rows[0]["Name"] = Name;

            if (IsBirthDayNull)
            {
                DataTable_.Rows[0]["BirthDay"] = DBNull.Value;
            }
            else
            {
                // The time of day is dropped, so the stored birthday is midnight of the same
                // calendar day.
                DataTable_.Rows[0]["BirthDay"] = new DateTime(BirthDay.Year, BirthDay.Month, BirthDay.Day);
            }
            DataTable_.Rows[0]["ClockNumber"] = ClockNumber;
            DataTable_.Rows[0]["IsForeigner"] = this._IsForeigner;
            // Every row saved through this class is marked as a person. The duplicate-code check
            // in CheckProperties looks only at rows with IsPerson=1.
            DataTable_.Rows[0]["IsPerson"] = 1;
            if (OA_DebitorCreditorGroupID > 0)
            {
                DataTable_.Rows[0]["OA_DebitorCreditorGroupID"] = OA_DebitorCreditorGroupID;
            }
            else
            {
                DataTable_.Rows[0]["OA_DebitorCreditorGroupID"] = DBNull.Value;
            }
            if (_OA_SalePriceTypesID > 0)
            {
                DataTable_.Rows[0]["OA_SalePriceTypesID"] = _OA_SalePriceTypesID;
            }
            else
            {
                DataTable_.Rows[0]["OA_SalePriceTypesID"] = DBNull.Value;
            }
            if (OA_CityID > 0)
            {
                DataTable_.Rows[0]["OA_CityID"] = OA_CityID;
            }
            else
            {
                DataTable_.Rows[0]["OA_CityID"] = DBNull.Value;
            }
            if (OA_CountryID > 0)
            {
                DataTable_.Rows[0]["OA_CountryID"] = OA_CountryID;
            }
            else
            {
                DataTable_.Rows[0]["OA_CountryID"] = DBNull.Value;
            }

            if (this._OA_AccountsID == 0)
            {
                DataTable_.Rows[0]["OA_AccountsID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_AccountsID"] = this._OA_AccountsID;
            }

            if (this._OA_GenderID == 0)
            {
                DataTable_.Rows[0]["OA_GenderID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_GenderID"] = this._OA_GenderID;
            }
            DataTable_.Rows[0]["Address"] = Address;
            DataTable_.Rows[0]["Zip"] = Zip;
            DataTable_.Rows[0]["Comment"] = Comment;
            DataTable_.Rows[0]["VATType"] = VATType;
            // Income-tax columns are kept only for VATType Undefined. With Standard, ZeroRate or
            // Untaxed, IncomeTax and AccumulatedPension are written as DBNull even when the fields
            // are true. Under Undefined, false and a rate of 0 are also saved as DBNull.
            if (VATType != VATTypeENUM.Undefined)
            {
                DataTable_.Rows[0]["IncomeTax"] = DBNull.Value;
                DataTable_.Rows[0]["AccumulatedPension"] = DBNull.Value;
            }
            else
            {
                if (IncomeTax == false)
                {
                    DataTable_.Rows[0]["IncomeTax"] = DBNull.Value;
                }
                else
                {
                    DataTable_.Rows[0]["IncomeTax"] = IncomeTax;
                }
                if (IncomeTaxRate == 0)
                {
                    DataTable_.Rows[0]["IncomeTaxRate"] = DBNull.Value;
                }
                else
                {
                    DataTable_.Rows[0]["IncomeTaxRate"] = IncomeTaxRate;
                }
                if (AccumulatedPension == false)
                {
                    DataTable_.Rows[0]["AccumulatedPension"] = DBNull.Value;
                }
                else
                {
                    DataTable_.Rows[0]["AccumulatedPension"] = AccumulatedPension;
                }
            }
            return (true);
        }

        /// <summary>
        /// Saves the loaded record. The order matters: fields go into the row, then the main
        /// permission and validation are checked, then the child base tables are rebuilt from the
        /// views so that their permission checks see the final rows. Only after all checks pass are
        /// the saves run in one transaction.
        /// </summary>
        public bool Update()
        {
            if (SetProperties() == false)
            {
                return (false);
            }

            // IsActionEnable writes into slot 0's PermissionWHERE_String, which the save helper
            // later reads from the same array.
            if (!(ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)))
            {
                return (false);
            }

            // Validation runs before the Fill_ calls, so the employment date check works on the
            // view rows the caller edited.
            if (CheckProperties(UpdateAction) == false) { return (false); }

            // Each call rebuilds one base table from its view and numbers the rows. The
            // SequenceNumber values written here are what CopyTables matches on after the save.
            Fill_PersonBankAccountsDataTable("OA_DebitorCreditorBankAccountsID");
            Fill_PersonAddressesDataTable("OA_DebitorCreditorAddressesID");
            Fill_PersonPhonesDataTable("OA_DebitorCreditorPhonesID");
            Fill_PersonLegalIdentifiersDataTable("OA_LegalIdentifiersID");
            Fill_PersonEmploymentHistoryDataTable("OA_EmploymentHistoryID");

            if (!(ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_DebitorCreditorBankAccounts", "OA_DebitorCreditorBankAccounts",
                ref MySaveDataToDatabase[1].PermissionWHERE_String, PersonBankAccountsDataTable)))
            {
                return (false);
            }

            if (!(ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_DebitorCreditorAddresses", "OA_DebitorCreditorAddresses",
                ref MySaveDataToDatabase[3].PermissionWHERE_String, PersonAddressesDataTable)))
            {
                return (false);
            }

            if (!(ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_DebitorCreditorPhones", "OA_DebitorCreditorPhones",
                ref MySaveDataToDatabase[5].PermissionWHERE_String, PersonPhonesDataTable)))
            {
                return (false);
            }

            if (!(ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_LegalIdentifiers", "OA_LegalIdentifiers",
                ref MySaveDataToDatabase[7].PermissionWHERE_String, PersonLegalIdentifiersDataTable)))
            {
                return (false);
            }

            if (!(ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_EmploymentHistory", "OA_EmploymentHistory",
                ref MySaveDataToDatabase[10].PermissionWHERE_String, PersonEmploymentHistoryDataTable)))
            {
                return (false);
            }

            // The save and its rollback or commit use ActiveDatabase's transaction references, so
            // any lookup made in between runs inside the same transaction.
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                 ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // One call saves the main row and all child base tables, and it may update _ID through
            // ref.
            if (!(MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection,
                ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name)))
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "MelroRo", 0);
                return (false);
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // The key is taken from the saved row, so a record just inserted knows its new key
            // before the child rows are read back.
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            // After saving, the five child base tables are read again by the parent key, so keys
            // generated for new child rows become visible.
            MySaveDataToDatabaseSQ = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[5];
            WorkingDataTableSQ = new DataTable[5];

            MySaveDataToDatabaseSQ[0].TableName = MySaveDataToDatabase[1].TableName;
            MySaveDataToDatabaseSQ[0].ID_FieldName = MySaveDataToDatabase[1].ID_FieldName;
            MySaveDataToDatabaseSQ[0].WHERE_String = "[OA_DebitorCreditorID]=" + _ID;

            MySaveDataToDatabaseSQ[1].TableName = MySaveDataToDatabase[3].TableName;
            MySaveDataToDatabaseSQ[1].ID_FieldName = MySaveDataToDatabase[3].ID_FieldName;
            MySaveDataToDatabaseSQ[1].WHERE_String = "[OA_DebitorCreditorID]=" + _ID;

            MySaveDataToDatabaseSQ[2].TableName = MySaveDataToDatabase[5].TableName;
            MySaveDataToDatabaseSQ[2].ID_FieldName = MySaveDataToDatabase[5].ID_FieldName;
            MySaveDataToDatabaseSQ[2].WHERE_String = "[OA_DebitorCreditorID]=" + _ID;

            MySaveDataToDatabaseSQ[3].TableName = MySaveDataToDatabase[7].TableName;
            MySaveDataToDatabaseSQ[3].ID_FieldName = MySaveDataToDatabase[7].ID_FieldName;
            MySaveDataToDatabaseSQ[3].WHERE_String = "[OA_DebitorCreditorID]=" + _ID;

            MySaveDataToDatabaseSQ[4].TableName = MySaveDataToDatabase[10].TableName;
            MySaveDataToDatabaseSQ[4].ID_FieldName = MySaveDataToDatabase[10].ID_FieldName;
            MySaveDataToDatabaseSQ[4].WHERE_String = "[OA_DebitorCreditorID]=" + _ID;

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabaseSQ, WorkingDataTableSQ, ActiveDatabase.DBCeConnection,
                ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return (false);
            }

            // The new keys are copied into the views. Without this, new view rows would keep an
            // empty key, and a second Update would add them again instead of matching them.
            CopyTables(WorkingDataTableSQ[0], PersonBankAccountsView, "OA_DebitorCreditorBankAccountsID");
            CopyTables(WorkingDataTableSQ[1], PersonAddressesView, "OA_DebitorCreditorAddressesID");
            CopyTables(WorkingDataTableSQ[2], PersonPhonesView, "OA_DebitorCreditorPhonesID");
            CopyTables(WorkingDataTableSQ[3], PersonLegalIdentifiersView, "OA_LegalIdentifiersID");
            CopyTables(WorkingDataTableSQ[4], PersonEmploymentHistoryView, "OA_EmploymentHistoryID");

            return (true);
        }

        /// <summary>
        /// For each destination row, this finds the source row with the same SequenceNumber and
        /// takes its key. For example, a view row numbered 2 with no key receives the key of the
        /// saved row numbered 2. Rows with no match keep their key. AcceptChanges then clears the
        /// edits.
        /// </summary>
        private void CopyTables(DataTable SourceTable, DataTable DestTable, string IDFieldName)
        {
            for (int i = 0; i < DestTable.Rows.Count; i++)
            {
                int rIndex = MyDORVOTRO_Tools.FindInDataTable(SourceTable, "SequenceNumber", DestTable.Rows[i]["SequenceNumber"].ToString(), 0, false);
                if (rIndex != -1)
                {
                    DestTable.Rows[i][IDFieldName] = SourceTable.Rows[rIndex][IDFieldName];
                }
            }
            DestTable.AcceptChanges();
        }

        /// <summary>
        /// Loads by code in Delete mode and, when the record exists, removes it through RealDelete.
        /// </summary>
        public bool Delete(string pCodeNumber, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            Code = pCodeNumber;
            this.ActiveDatabase = pActiveDataBase;
            if (!(GetProperties(GalmeBex.ActionTypeENUM.ActionType_Delete, false, pIgnoreError)))
            {
                return (false);
            }
            return (RealDelete());
        }

        /// <summary>
        /// Loads by key in Delete mode and, when the record exists, removes it through RealDelete.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            this._ID = pID;
            this.ActiveDatabase = pActiveDataBase;
            if (!(GetProperties(GalmeBex.ActionTypeENUM.ActionType_Delete, true, pIgnoreError)))
            {
                return (false);
            }
            return (RealDelete());
        }

        /// <summary>
        /// Checks delete permission on the main table and on all five child base tables. It then
        /// runs CheckProperties, which for deletes refuses records still referenced from
        /// OA_Accounts, and finally saves in Delete mode inside a transaction.
        /// </summary>
        private bool RealDelete()
        {
            UpdateAction = GalmeBex.ActionTypeENUM.ActionType_Delete;
            if (!(ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)))
            {
                return (false);
            }
            if (!(ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_DebitorCreditorBankAccounts", "OA_DebitorCreditorBankAccounts",
                  ref MySaveDataToDatabase[1].PermissionWHERE_String, PersonBankAccountsDataTable)))
            {
                return (false);
            }
            if (!(ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_DebitorCreditorAddresses", "OA_DebitorCreditorAddresses",
                ref MySaveDataToDatabase[3].PermissionWHERE_String, PersonAddressesDataTable)))
            {
                return (false);
            }
            if (!(ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_DebitorCreditorPhones", "OA_DebitorCreditorPhones",
                ref MySaveDataToDatabase[5].PermissionWHERE_String, PersonPhonesDataTable)))
            {
                return (false);
            }
            if (!(ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_LegalIdentifiers", "OA_LegalIdentifiers",
                ref MySaveDataToDatabase[7].PermissionWHERE_String, PersonLegalIdentifiersDataTable)))
            {
                return (false);
            }
            if (!(ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_EmploymentHistory", "OA_EmploymentHistory",
                ref MySaveDataToDatabase[10].PermissionWHERE_String, PersonEmploymentHistoryDataTable)))
            {
                return (false);
            }

            if (CheckProperties(UpdateAction) == false)
            {
                return (false);
            }
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            if (!(MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1, "LegalName", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection,
                                                          ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                                           ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name)))
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "RealDelete", "MelroRo", 0);
                return (false);
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return (true);
        }

        /// <summary>
        /// Builds the record label used in error texts. For key 42 and code 1007 it gives
        /// "OA_DebitorCreditorID=42 [1007]" followed by a newline.
        /// </summary>
        private string RecordVisualizer()
        {
            return (IDFieldName + "=" + _ID.ToString() + " [" + Code + "]\n");
        }

        /// <summary>
        /// Returns false as soon as the database already holds an error or a check fails. Each
        /// failing check logs its own error. Deletes skip the field checks and only look for
        /// references in OA_Accounts.
        /// </summary>
        private bool CheckProperties(GalmeBex.ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError())
            {
                return (false);
            }

            if (ChecEnums() == false)
            {
                return (false);
            }

            // Evaluation copies are capped at 30 records in OA_DebitorCreditor. With 30 rows, an
            // insert is refused but an update passes; with 31 rows, updates are refused as well.
            if (ActiveDatabase.EvaluationCopy && UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Delete)
            {
                string CustomerCount = MyDORVOTRO_Tools.GetValue("SELECT COUNT(*) FROM OA_DebitorCreditor", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                    ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if ((UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Insert && MyDORVOTRO_Tools.GetIntValue(CustomerCount) >= 30) || (UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Update && MyDORVOTRO_Tools.GetIntValue(CustomerCount) > 30))
                {
                    ActiveDatabase.ErrorAdd(51205, "", "<T>You have reached the maximum number of Debitor/Creditor allowed.</T> (30)", "", ErrorTypeENUM.ErrorType_Permission,
                         Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return (false);
                }
            }

            if (UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Delete)
            {
                // A blank Code is refused with error 51137, and the message shows the Name so the
                // user can identify the record.
                if (this.Code.Trim() == "")
                {
                    ActiveDatabase.ErrorAdd(51137, "", "<T>Name</T>[" + Name + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                         "CheckProperties", "JaldaDor", 0);
                    return (false);
                }

                // Spaces are removed from the code before comparing, and the record's own key is
                // excluded. Code "10 07" therefore clashes with another person whose stored code
                // is "1007". With _ID 0 every existing row is compared.
                string SameRecord_Id = MyDORVOTRO_Tools.GetValue("SELECT [OA_DebitorCreditorID] FROM [OA_DebitorCreditor] WHERE [IsPerson]=1 AND [Code]=N'" +
                    this.Code.Replace(" ", "").Replace("'", "''") + "' AND " + IDFieldName + "<>" + this.ID.ToString(), ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                if (SameRecord_Id != "")
                {
                    ActiveDatabase.ErrorAdd(51128, "", "<T>Code</T> [" + this.Code.Replace(" ", "") + "]\n<T>Name</T> [" +
                        MyDORVOTRO_Tools.GetValue("SELECT [Name] FROM [OA_DebitorCreditor] WHERE [OA_DebitorCreditorID]=" + SameRecord_Id, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                        ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) + "]\nOA_DebitorCreditorID [" + SameRecord_Id + "]", "", ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);

                    return (false);
                }

                // A non-blank clock number must be unique across all rows of the table, not only
                // among persons. The error text names the clashing record's code and name.
                if (this.ClockNumber.Trim() != "")
                {
                    SameRecord_Id = MyDORVOTRO_Tools.GetValue("SELECT [OA_DebitorCreditorID] FROM [OA_DebitorCreditor] WHERE [ClockNumber]=N'" +
                        this.ClockNumber.Replace("'", "''") + "' AND " + IDFieldName + "<>" + this.ID.ToString(), ActiveDatabase.DBCeConnection,
                        ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                    if (SameRecord_Id != "")
                    {
                        ActiveDatabase.ErrorAdd(51240, "", "<T>Clock number</T> [" + this.ClockNumber + "]\n" +
                            "<T>Code</T> [" + MyDORVOTRO_Tools.GetValue("SELECT [Code] FROM [OA_DebitorCreditor] WHERE [OA_DebitorCreditorID]=" + SameRecord_Id, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                            ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) + "]" + "  <T>Name</T> [" +
                            MyDORVOTRO_Tools.GetValue("SELECT [Name] FROM [OA_DebitorCreditor] WHERE [OA_DebitorCreditorID]=" + SameRecord_Id, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                            ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) + "]" + "\nOA_DebitorCreditorID [" + SameRecord_Id + "]", "", ErrorTypeENUM.ErrorType_Error,
                            Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                        return (false);

                    }
                }

                // VATType must lie between Undefined and Untaxed. The message lists the numeric
                // value of each allowed member.
                if ((int)VATType < (int)VATTypeENUM.Undefined || (int)VATType > (int)VATTypeENUM.Untaxed)
                {
                    ActiveDatabase.ErrorAdd(51218, "", "VATType=" + (int)VATType + ". " +
                        "<T>Valid values</T>: <T>Undefined</T> = " + (int)VATTypeENUM.Undefined +
                        ", <T>Standard</T> = " + (int)VATTypeENUM.Standard +
                        ", <T>ZeroRate</T> = " + (int)VATTypeENUM.ZeroRate +
                        ", <T>Untaxed</T> = " + (int)VATTypeENUM.Untaxed,
                        "", ErrorTypeENUM.ErrorType_Permission,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return (false);
                }
                // Checks the employment view rows the caller edited. A row where both dates are
                // present and the start is later than the end fails with error 51338. A row with
                // either date missing is not checked.
                foreach (DataRow rr in PersonEmploymentHistoryView.Rows)
                {
                    if ((!DBNull.Value.Equals(rr["Employment start date"])) && (!DBNull.Value.Equals(rr["Employment end date"])) &&
                        MyDORVOTRO_Tools.GetDateTimeValue((DateTime)rr["Employment start date"], true) > MyDORVOTRO_Tools.GetDateTimeValue((DateTime)rr["Employment end date"], true))
                    {
                        ActiveDatabase.ErrorAdd(51338, "", "<T>Employment start date</T>[<d>" + rr["Employment start date"] + "</d>]" +
                                        " <T>Employment end date</T>[<d>" + rr["Employment end date"] + "</d>]\n" + RecordVisualizer() +
                                        "<T>SequenceNumber</T>[" + rr["SequenceNumber"].ToString() + "]", "", ErrorTypeENUM.ErrorType_Permission,
                                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                        return (false);
                    }
                }
            }
            else
            {
                // Delete check: a record is kept while OA_Accounts rows still point at it. A
                // failed read of these two queries returns true and lets the delete proceed.
                GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseSQ2 = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[2];
                DataTable[] WorkingDataTableSQ2 = new DataTable[2];

                MySaveDataToDatabaseSQ2[0].SQL_SELECT_String = "SELECT [Account] FROM [OA_Accounts] WHERE [OA_DebitorCreditorID]=" + ID;

                MySaveDataToDatabaseSQ2[1].SQL_SELECT_String = "SELECT [Code],[Name] FROM [OA_DebitorCreditor] WHERE [OA_DebitorCreditorID]=" + ID;

                if (!(MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseSQ2, WorkingDataTableSQ2, ActiveDatabase.DBCeConnection,
                    ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout)))
                {
                    return (true);
                }
                // Lists the referencing accounts, for example "<T>Account</T> [100],[101]" once
                // the trailing comma is cut. The error is raised only when there are such accounts
                // and the record itself was found.
                String SalesDocuments = "";
                if (WorkingDataTableSQ2[0].Rows.Count != 0)
                {
                    SalesDocuments += "<T>Account</T> ";
                    foreach (DataRow rp in WorkingDataTableSQ2[0].Rows)
                    {
                        SalesDocuments += "[" + rp["Account"].ToString() + "]" + ",";
                    }
                    SalesDocuments = SalesDocuments.Substring(0, SalesDocuments.Length - 1);
                }

                if (SalesDocuments != "" && WorkingDataTableSQ2[1].Rows.Count != 0)
                {
                    ActiveDatabase.ErrorAdd(51251, "", "ID [" + this.ID.ToString() + "] <T>Code</T> [" + WorkingDataTableSQ2[1].Rows[0]["Code"].ToString() + "] <T>Name</T> [" +
                     WorkingDataTableSQ2[1].Rows[0]["Name"].ToString() + "]\n\n" + SalesDocuments, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                     this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                    WorkingDataTableSQ2 = null;
                    return (false);
                }
                WorkingDataTableSQ2 = null;
                return (true);
            }
            return (true);
        }

        /// <summary>
        /// Enum.IsDefined catches VATType values cast from integers that match no member. The
        /// message lists the valid names through MyTools.
        /// </summary>
        private bool ChecEnums()
        {
            string ErrText = "";

            if (!(Enum.IsDefined(typeof(VATTypeENUM), VATType)))
            {
                ErrText += "<T>Type</T> [" + VATType + "] <> " + MyTools.GetEnumAllValueNames("VATTypeENUM");
            }

            if (ErrText != "")
            {
                ActiveDatabase.ErrorAdd(51056, "", ErrText + "\n" + RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                         "CheckProperties", "JaldaDor", 0);
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// An ID of 0 returns the live view table, so edits to the result change the record that
        /// Update saves. A positive ID returns a detached copy of the matching rows. When nothing
        /// matches, CopyToDataTable throws and an empty new table comes back instead. A negative ID
        /// also gives an empty table.
        /// </summary>
        public DataTable GetDataTablePersonBankAccounts(int OA_PersonBankAccountsID = 0)
        {
            DataTable Result = new DataTable();
            if (OA_PersonBankAccountsID == 0)
            {
                Result = PersonBankAccountsView;
            }
            else if (OA_PersonBankAccountsID > 0)
            {
                try
                {
                    Result = PersonBankAccountsView.Select("[OA_DebitorCreditorBankAccountsID]='" + OA_PersonBankAccountsID.ToString() + "'").CopyToDataTable();
                    return (Result);
                }
                catch
                {

                }
            }
            return (Result);
        }

        /// <summary>
        /// Same rules as GetDataTablePersonBankAccounts: 0 gives the live address view, a positive
        /// ID a copy of its row, and anything else an empty table.
        /// </summary>
        public DataTable GetDataTablePersonAddresses(int OA_PersonAddressesID = 0)
        {
            DataTable Result = new DataTable();
            if (OA_PersonAddressesID == 0)
            {
                Result = PersonAddressesView;
            }
            else if (OA_PersonAddressesID > 0)
            {
                try
                {
                    Result = PersonAddressesView.Select("[OA_DebitorCreditorAddressesID]='" + OA_PersonAddressesID.ToString() + "'").CopyToDataTable();
                    return (Result);
                }
                catch
                {

                }
            }
            return (Result);
        }

        /// <summary>
        /// Same rules as GetDataTablePersonBankAccounts, for the phones view.
        /// </summary>
        public DataTable GetDataTablePersonPhones(int OA_PersonPhonesID = 0)
        {
            DataTable Result = new DataTable();
            if (OA_PersonPhonesID == 0)
            {
                Result = PersonPhonesView;
            }
            else if (OA_PersonPhonesID > 0)
            {
                try
                {
                    Result = PersonPhonesView.Select("[OA_DebitorCreditorPhonesID]='" + OA_PersonPhonesID.ToString() + "'").CopyToDataTable();
                    return (Result);
                }
                catch
                {

                }
            }
            return (Result);
        }

        /// <summary>
        /// Same rules as GetDataTablePersonBankAccounts, for the legal identifiers view.
        /// </summary>
        public DataTable GetDataTablePersonLegalIdentifiers(int OA_PersonLegalIdentifiersID = 0)
        {
            DataTable Result = new DataTable();
            if (OA_PersonLegalIdentifiersID == 0)
            {
                Result = PersonLegalIdentifiersView;
            }
            else if (OA_PersonLegalIdentifiersID > 0)
            {
                try
                {
                    Result = PersonLegalIdentifiersView.Select("[OA_LegalIdentifiersID]='" + OA_PersonLegalIdentifiersID.ToString() + "'").CopyToDataTable();
                    return (Result);
                }
                catch
                {

                }
            }
            return (Result);
        }
  
        /// <summary>
        /// Same rules as GetDataTablePersonBankAccounts, for the employment history view.
        /// </summary>
        public DataTable GetDataTablePersonEmploymentHistory(int OA_PersonEmploymentHistoryID = 0)
        {
            DataTable Result = new DataTable();
            if (OA_PersonEmploymentHistoryID == 0)
            {
                Result = PersonEmploymentHistoryView;
            }
            else if (OA_PersonEmploymentHistoryID > 0)
            {
                try
                {
                    Result = PersonEmploymentHistoryView.Select("[OA_EmploymentHistoryID]='" + OA_PersonEmploymentHistoryID.ToString() + "'").CopyToDataTable();
                    return (Result);
                }
                catch
                {

                }
            }
            return (Result);
        }

        /// <summary>
        /// Makes the base table mirror the view. Base rows with no key, or whose key is no longer
        /// in the view, are dropped. Each view row then updates the base row with the same key or,
        /// lacking one, adds a new base row. Both tables get matching SequenceNumber values 1, 2, 3
        /// in view order.
        /// </summary>
        public void Fill_PersonBankAccountsDataTable(string RelTableIdFieldName)
        {
            // The loop runs backwards so that deleting a row cannot shift the indexes still to be
            // visited.
            for (int i = PersonBankAccountsDataTable.Rows.Count - 1; i >= 0; i--) // Rows deletion
            {
                if (MyDORVOTRO_Tools.GetIntValue(PersonBankAccountsDataTable.Rows[i][RelTableIdFieldName].ToString()) == 0)
                {
                    PersonBankAccountsDataTable.Rows[i].Delete();
                    continue;
                }

                if (MyDORVOTRO_Tools.FindInDataTable(this.PersonBankAccountsView, RelTableIdFieldName, PersonBankAccountsDataTable.Rows[i][RelTableIdFieldName].ToString(), 0, false) == -1)
                {
                    PersonBankAccountsDataTable.Rows[i].Delete();
                }
            }
            // AcceptChanges removes the rows marked as deleted, so the table now holds only rows
            // that remain in the view.
            PersonBankAccountsDataTable.AcceptChanges();

            DataRow newRow;
            bool Existent = false;

            // Only a view row with a positive key is searched for. A key of 0 or DBNull, as after
            // Duplicate, always leads to a new base row.
            for (int i = 0; i < PersonBankAccountsView.Rows.Count; i++) // Insert and update rows
            {
                Existent = false;
                int rIndex = -1;
                if (MyDORVOTRO_Tools.GetIntValue(PersonBankAccountsView.Rows[i][RelTableIdFieldName].ToString()) > 0)
                {
                    rIndex = MyDORVOTRO_Tools.FindInDataTable(PersonBankAccountsDataTable, RelTableIdFieldName, PersonBankAccountsView.Rows[i][RelTableIdFieldName].ToString(), 0, false);
                }

                // Existent is set when no base row was found, and in that case a fresh row is
                // created and added after its columns are filled.
                if (rIndex == -1)
                {
                    Existent = true;
                }

                if (Existent)
                {
                    newRow = PersonBankAccountsDataTable.NewRow();
                }
                else
                {
                    newRow = PersonBankAccountsDataTable.Rows[rIndex];
                }

                newRow["Account"] = PersonBankAccountsView.Rows[i]["Account"];
                newRow["OA_BanksID"] = PersonBankAccountsView.Rows[i]["OA_BanksID"];
                newRow["Comment"] = PersonBankAccountsView.Rows[i]["Comment"];


                // Numbering both tables with the view position ties each view row to its base row
                // through the save. For example, three view rows become 1, 2 and 3 in both tables.
                PersonBankAccountsView.Rows[i]["SequenceNumber"] = i + 1;
                newRow["SequenceNumber"] = i + 1;
                if (Existent)
                {
                    PersonBankAccountsDataTable.Rows.Add(newRow);
                }
            }
            // The final AcceptChanges leaves every base row unchanged in row state.
            PersonBankAccountsDataTable.AcceptChanges();
        }

        /// <summary>
        /// Same reconciliation as for bank accounts. City and country IDs of 0 or blank are stored
        /// as DBNull, which turns the zeros the address handlers write into nulls.
        /// </summary>
        public void Fill_PersonAddressesDataTable(string RelTableIdFieldName)
        {
            for (int i = PersonAddressesDataTable.Rows.Count - 1; i >= 0; i--) // Rows deletion
            {
                if (MyDORVOTRO_Tools.GetIntValue(PersonAddressesDataTable.Rows[i][RelTableIdFieldName].ToString()) == 0)
                {
                    PersonAddressesDataTable.Rows[i].Delete();
                    continue;
                }

                if (MyDORVOTRO_Tools.FindInDataTable(PersonAddressesView, RelTableIdFieldName, PersonAddressesDataTable.Rows[i][RelTableIdFieldName].ToString(), 0, false) == -1)
                {
                    PersonAddressesDataTable.Rows[i].Delete();
                }
            }
            PersonAddressesDataTable.AcceptChanges();

            DataRow newRow;
            bool Existent = false;

            for (int i = 0; i < PersonAddressesView.Rows.Count; i++) // Insert and update rows
            {
                Existent = false;
                int rIndex = -1;
                if (MyDORVOTRO_Tools.GetIntValue(PersonAddressesView.Rows[i][RelTableIdFieldName].ToString()) > 0)
                {
                    rIndex = MyDORVOTRO_Tools.FindInDataTable(PersonAddressesDataTable, RelTableIdFieldName, PersonAddressesView.Rows[i][RelTableIdFieldName].ToString(), 0, false);
                }

                if (rIndex == -1)
                {
                    Existent = true;
                }

                if (Existent)
                {
                    newRow = PersonAddressesDataTable.NewRow();
                }
                else
                {
                    newRow = PersonAddressesDataTable.Rows[rIndex];
                }

                if (MyDORVOTRO_Tools.GetIntValue(PersonAddressesView.Rows[i]["OA_CityID"].ToString()) > 0)
                {
                    newRow["OA_CityID"] = PersonAddressesView.Rows[i]["OA_CityID"];
                }
                else
                {
                    newRow["OA_CityID"] = DBNull.Value;
                }
                if (MyDORVOTRO_Tools.GetIntValue(PersonAddressesView.Rows[i]["OA_CountryID"].ToString()) > 0)
                {
                    newRow["OA_CountryID"] = PersonAddressesView.Rows[i]["OA_CountryID"];
                }
                else
                {
                    newRow["OA_CountryID"] = DBNull.Value;
                }
                newRow["Address"] = PersonAddressesView.Rows[i]["Address"];
                newRow["Comment"] = PersonAddressesView.Rows[i]["Comment"];
                newRow["Zip"] = PersonAddressesView.Rows[i]["Zip"];
                if (MyDORVOTRO_Tools.GetIntValue(PersonAddressesView.Rows[i]["OA_CityID"].ToString()) > 0)
                {
                    newRow["OA_CityID"] = PersonAddressesView.Rows[i]["OA_CityID"];
                }
                else
                {
                    newRow["OA_CityID"] = DBNull.Value;
                }
                if (MyDORVOTRO_Tools.GetIntValue(PersonAddressesView.Rows[i]["OA_CountryID"].ToString()) > 0)
                {
                    newRow["OA_CountryID"] = PersonAddressesView.Rows[i]["OA_CountryID"];
                }
                else
                {
                    newRow["OA_CountryID"] = DBNull.Value;
                }
                newRow["Zip"] = PersonAddressesView.Rows[i]["Zip"];
                PersonAddressesView.Rows[i]["SequenceNumber"] = i + 1;
                newRow["SequenceNumber"] = i + 1;
                if (Existent)
                {
                    PersonAddressesDataTable.Rows.Add(newRow);
                }
            }
            PersonAddressesDataTable.AcceptChanges();
        }

        /// <summary>
        /// Same reconciliation as for bank accounts, copying Phone and Comment.
        /// </summary>
        public void Fill_PersonPhonesDataTable(string RelTableIdFieldName)
        {
            for (int i = PersonPhonesDataTable.Rows.Count - 1; i >= 0; i--) // Rows deletion
            {
                if (MyDORVOTRO_Tools.GetIntValue(PersonPhonesDataTable.Rows[i][RelTableIdFieldName].ToString()) == 0)
                {
                    PersonPhonesDataTable.Rows[i].Delete();
                    continue;
                }

                if (MyDORVOTRO_Tools.FindInDataTable(PersonPhonesView, RelTableIdFieldName, PersonPhonesDataTable.Rows[i][RelTableIdFieldName].ToString(), 0, false) == -1)
                {
                    PersonPhonesDataTable.Rows[i].Delete();
                }
            }
            PersonPhonesDataTable.AcceptChanges();

            DataRow newRow;
            bool Existent = false;

            for (int i = 0; i < PersonPhonesView.Rows.Count; i++) // Insert and update rows
            {
                Existent = false;
                int rIndex = -1;
                if (MyDORVOTRO_Tools.GetIntValue(PersonPhonesView.Rows[i][RelTableIdFieldName].ToString()) > 0)
                {
                    rIndex = MyDORVOTRO_Tools.FindInDataTable(PersonPhonesDataTable, RelTableIdFieldName, PersonPhonesView.Rows[i][RelTableIdFieldName].ToString(), 0, false);
                }

                if (rIndex == -1)
                {
                    Existent = true;
                }

                if (Existent)
                {
                    newRow = PersonPhonesDataTable.NewRow();
                }
                else
                {
                    newRow = PersonPhonesDataTable.Rows[rIndex];
                }

                newRow["Phone"] = PersonPhonesView.Rows[i]["Phone"];
                newRow["Comment"] = PersonPhonesView.Rows[i]["Comment"];

                PersonPhonesView.Rows[i]["SequenceNumber"] = i + 1;
                newRow["SequenceNumber"] = i + 1;
                if (Existent)
                {
                    PersonPhonesDataTable.Rows.Add(newRow);
                }
            }
            PersonPhonesDataTable.AcceptChanges();
        }

        /// <summary>
        /// Same reconciliation as for bank accounts. The view column "Issued by" maps to the base
        /// column IssuedBy.
        /// </summary>
        public void Fill_PersonLegalIdentifiersDataTable(string RelTableIdFieldName)
        {
            for (int i = PersonLegalIdentifiersDataTable.Rows.Count - 1; i >= 0; i--) // Rows deletion
            {
                if (MyDORVOTRO_Tools.GetIntValue(PersonLegalIdentifiersDataTable.Rows[i][RelTableIdFieldName].ToString()) == 0)
                {
                    PersonLegalIdentifiersDataTable.Rows[i].Delete();
                    continue;
                }

                if (MyDORVOTRO_Tools.FindInDataTable(PersonLegalIdentifiersView, RelTableIdFieldName, PersonLegalIdentifiersDataTable.Rows[i][RelTableIdFieldName].ToString(), 0, false) == -1)
                {
                    PersonLegalIdentifiersDataTable.Rows[i].Delete();
                }
            }
            PersonLegalIdentifiersDataTable.AcceptChanges();

            DataRow newRow;
            bool Existent = false;

            for (int i = 0; i < PersonLegalIdentifiersView.Rows.Count; i++) // Insert and update rows
            {
                Existent = false;
                int rIndex = -1;
                if (MyDORVOTRO_Tools.GetIntValue(PersonLegalIdentifiersView.Rows[i][RelTableIdFieldName].ToString()) > 0)
                {
                    rIndex = MyDORVOTRO_Tools.FindInDataTable(PersonLegalIdentifiersDataTable, RelTableIdFieldName, PersonLegalIdentifiersView.Rows[i][RelTableIdFieldName].ToString(), 0, false);
                }

                if (rIndex == -1)
                {
                    Existent = true;
                }

                if (Existent)
                {
                    newRow = PersonLegalIdentifiersDataTable.NewRow();
                }
                else
                {
                    newRow = PersonLegalIdentifiersDataTable.Rows[rIndex];
                }

                newRow["Number"] = PersonLegalIdentifiersView.Rows[i]["Number"];
                newRow["Date"] = PersonLegalIdentifiersView.Rows[i]["Date"];
                newRow["IssuedBy"] = PersonLegalIdentifiersView.Rows[i]["Issued by"];
                newRow["Comment"] = PersonLegalIdentifiersView.Rows[i]["Comment"];

                PersonLegalIdentifiersView.Rows[i]["SequenceNumber"] = i + 1;
                newRow["SequenceNumber"] = i + 1;
                if (Existent)
                {
                    PersonLegalIdentifiersDataTable.Rows.Add(newRow);
                }
            }
            PersonLegalIdentifiersDataTable.AcceptChanges();
        }

        /// <summary>
        /// Same reconciliation as for bank accounts. The spaced view date columns map to
        /// EmploymentStartDate and EmploymentEndDate.
        /// </summary>
        public void Fill_PersonEmploymentHistoryDataTable(string RelTableIdFieldName)
        {
            for (int i = PersonEmploymentHistoryDataTable.Rows.Count - 1; i >= 0; i--) // Rows deletion
            {
                if (MyDORVOTRO_Tools.GetIntValue(PersonEmploymentHistoryDataTable.Rows[i][RelTableIdFieldName].ToString()) == 0)
                {
                    PersonEmploymentHistoryDataTable.Rows[i].Delete();
                    continue;
                }

                if (MyDORVOTRO_Tools.FindInDataTable(PersonEmploymentHistoryView, RelTableIdFieldName, PersonEmploymentHistoryDataTable.Rows[i][RelTableIdFieldName].ToString(), 0, false) == -1)
                {
                    PersonEmploymentHistoryDataTable.Rows[i].Delete();
                }
            }
            PersonEmploymentHistoryDataTable.AcceptChanges();

            DataRow newRow;
            bool Existent = false;

            for (int i = 0; i < PersonEmploymentHistoryView.Rows.Count; i++) // Insert and update rows
            {
                Existent = false;
                int rIndex = -1;
                if (MyDORVOTRO_Tools.GetIntValue(PersonEmploymentHistoryView.Rows[i][RelTableIdFieldName].ToString()) > 0)
                {
                    rIndex = MyDORVOTRO_Tools.FindInDataTable(PersonEmploymentHistoryDataTable, RelTableIdFieldName, PersonEmploymentHistoryView.Rows[i][RelTableIdFieldName].ToString(), 0, false);
                }

                if (rIndex == -1)
                {
                    Existent = true;
                }

                if (Existent)
                {
                    newRow = PersonEmploymentHistoryDataTable.NewRow();
                }
                else
                {
                    newRow = PersonEmploymentHistoryDataTable.Rows[rIndex];
                }

                newRow["EmploymentStartDate"] = PersonEmploymentHistoryView.Rows[i]["Employment start date"];
                newRow["EmploymentEndDate"] = PersonEmploymentHistoryView.Rows[i]["Employment end date"];
                newRow["Comment"] = PersonEmploymentHistoryView.Rows[i]["Comment"];

                PersonEmploymentHistoryView.Rows[i]["SequenceNumber"] = i + 1;
                newRow["SequenceNumber"] = i + 1;
                if (Existent)
                {
                    PersonEmploymentHistoryDataTable.Rows.Add(newRow);
                }
            }
            PersonEmploymentHistoryDataTable.AcceptChanges();
        }

        /// <summary>
        /// Runs before a bank-account or address view cell changes. It fills the related ID or name
        /// columns of the same row from the database. The helpers raise SecondSetValue before
        /// writing, so the ColumnChanging events fired by their own writes return at once and the
        /// flag is lowered only here.
        /// </summary>
        private void OnColumnChanging(object sender, DataColumnChangeEventArgs args)
        {
            if (SecondSetValue)
            {
                return;
            }

            switch (args.Column.ColumnName)
            {
                case "OA_BanksID":
                    SetOA_BanksID(args.ProposedValue.ToString(), args.Row);
                    break;
                case "Bank code":
                    // When a typed bank code is not found, the proposed value is replaced by the
                    // cell's current value, so the edit does not take effect. Error 51201 has
                    // already been logged by then.
                    if (!(SetOA_BanksCode(args.ProposedValue.ToString(), args.Row)))
                    {
                         args.ProposedValue=args.Row[args.Column.ColumnName];
                    }
                    break;


                case "City":
                    SetOA_City(args.ProposedValue.ToString(), args.Row);
                    break;
                case "Country":
                    SetOA_Country(args.ProposedValue.ToString(), args.Row);
                    break;

                case "OA_CityID":
                    SetOA_CityID(args.ProposedValue.ToString(), args.Row);
                    break;
                case "OA_CountryID":
                    SetOA_CountryID(args.ProposedValue.ToString(), args.Row);
                    break;
            }
            // Lowered only by the outer call. The nested calls triggered by the helpers' writes
            // return early, before reaching this line.
            SecondSetValue=false;
        }

        /// <summary>
        /// Fills the Country name for a country ID. An ID of 0, or one that is not found, blanks
        /// the name.
        /// </summary>
        private void SetOA_CountryID(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            int MyValue = MyDORVOTRO_Tools.GetIntValue(NewValue);

            if (MyValue != 0)
            {
                if (MyCountry.GetByID(MyValue, ActiveDatabase, true))
                {
                    CurrentRow["Country"] = MyCountry.Name;
                }
                else
                {
                    CurrentRow["Country"] = "";
                }
            }
            else
            {
                CurrentRow["Country"] = "";
            }
        }

        /// <summary>
        /// Fills City, OA_CountryID and Country for a city ID. The country key is found by looking
        /// up the city's country name in OA_Country. An ID of 0, or an unknown one, blanks the
        /// names and sets the country key to 0.
        /// </summary>
        private void SetOA_CityID(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            int MyValue = MyDORVOTRO_Tools.GetIntValue(NewValue);

            if (MyValue != 0)
            {
                if (MyCity.GetByID(MyValue, ActiveDatabase, true))
                {
                    CurrentRow["City"] = MyCity.Name;
                    CurrentRow["OA_CountryID"] = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_CountryID", "OA_Country", "Name = N'" + MyCity.CountryName.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    CurrentRow["Country"] = MyCity.CountryName;
                }
                else
                {
                    CurrentRow["City"] = "";
                    CurrentRow["OA_CountryID"] = 0;
                    CurrentRow["Country"] = "";
                }
            }
            else
            {
                CurrentRow["City"] = "";
                CurrentRow["OA_CountryID"] = 0;
                CurrentRow["Country"] = "";
            }
        }

        /// <summary>
        /// Resolves a typed city name into the city key and its country, as SetOA_CityID does. A
        /// blank or unknown name zeroes both keys and blanks both names.
        /// </summary>
        private void SetOA_City(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;

            if (NewValue.Trim() != "")
            {
                if (MyCity.Get(NewValue, ActiveDatabase, true))
                {
                    CurrentRow["OA_CityID"] = MyCity.ID;
                    CurrentRow["City"] = MyCity.Name;
                    CurrentRow["OA_CountryID"] = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_CountryID", "OA_Country", "Name = N'" + MyCity.CountryName.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    CurrentRow["Country"] = MyCity.CountryName;
                }
                else
                {
                    CurrentRow["OA_CityID"] = 0;
                    CurrentRow["City"] = "";
                    CurrentRow["OA_CountryID"] = 0;
                    CurrentRow["Country"] = "";
                }
            }
            else
            {
                CurrentRow["OA_CityID"] = 0;
                CurrentRow["City"] = "";
                CurrentRow["OA_CountryID"] = 0;
                CurrentRow["Country"] = "";
            }
        }

        /// <summary>
        /// Resolves a typed country name into its key and stored name. A blank or unknown name
        /// gives key 0 and an empty name.
        /// </summary>
        private void SetOA_Country(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;

            if (NewValue.Trim() != "")
            {
                if (MyCountry.Get(NewValue, ActiveDatabase, true))
                {
                    CurrentRow["OA_CountryID"] = MyCountry.ID;
                    CurrentRow["Country"] = MyCountry.Name;
                }
                else
                {
                    CurrentRow["OA_CountryID"] = 0;
                    CurrentRow["Country"] = "";
                }
            }
            else
            {
                CurrentRow["OA_CountryID"] = 0;
                CurrentRow["Country"] = "";
            }
        }

        /// <summary>
        /// Fills Bank code and Bank name for a bank ID. A blank, zero or unknown ID blanks both,
        /// without logging an error.
        /// </summary>
        private void SetOA_BanksID(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            int MyValue = MyDORVOTRO_Tools.GetIntValue(NewValue);

            if (MyValue != 0)
            {
                if (MyBanks.GetByID(MyValue, ActiveDatabase, true))
                {
                    CurrentRow["Bank code"] = MyBanks.Code;
                    CurrentRow["Bank name"] = MyBanks.Name;
                }
                else
                {
                    CurrentRow["Bank code"] = "";
                    CurrentRow["Bank name"] = "";
                }
            }
            else
            {
                CurrentRow["Bank code"] = "";
                CurrentRow["Bank name"] = "";
            }
        }

        /// <summary>
        /// Resolves a typed bank code into OA_BanksID and the bank name. An unknown code sets the
        /// ID to DBNull, logs error 51201 and returns false so OnColumnChanging can revert the
        /// cell. A blank code clears the bank and counts as success.
        /// </summary>
        private bool SetOA_BanksCode(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;

            if (NewValue.Trim() != "")
            {
                if (MyBanks.Get(NewValue, ActiveDatabase, true))
                {
                    CurrentRow["OA_BanksID"] = MyBanks.ID;
                    CurrentRow["Bank name"] = MyBanks.Name;
                }
                else
                {
                    CurrentRow["OA_BanksID"] = DBNull.Value;
                    CurrentRow["Bank name"] = "";
                    ActiveDatabase.ErrorAdd(51201, "", "<T>Bank name</T> " + NewValue, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                        "GetAccountInfo", "JaldaDor", 0);
                    return (false);
                }
            }
            else
            {
                CurrentRow["OA_BanksID"] = DBNull.Value;
                CurrentRow["Bank name"] = "";
            }
            return (true);
        }
        #endregion

    }


}
