/*
 * Loads, edits, validates, saves and deletes one DebitorCreditor master record together with its
 * bank accounts, addresses, phones, legal identifiers and employment history, and builds paged
 * lists of such records with optional child lists. A load fills thirteen read descriptors and
 * working tables through MyDORVOTRO_Tools, copies the master row into fields, and hands out each
 * child collection as a view table for editing, paired with a table that is saved. While a grid
 * edits the bank or address view, ColumnChanging handlers fill in the matching names and IDs.
 * Update moves the fields back into the master row, checks permissions and rules, rebuilds the
 * saved child tables from the views, saves everything in one transaction and copies the new child
 * IDs back by sequence number. Every query goes through ActiveDatabase, which only the list, load,
 * add and delete entry points set, so one of them must run before a lookup setter or Update.
 */
using System;
using System.Data;
using System.IO;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Reflection;

namespace OA_BusinessObject
{
    /// <summary>
    /// COM visibility exposes the public fields, properties and methods of this class to COM
    /// callers as well as to .NET code, so changing a public member's name or signature affects
    /// those callers too.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class DebitorCreditor : IDisposable
    {
        /// <summary>
        /// One helper instance serves every read, lookup, save and transaction call in this class.
        /// Its ErrorNumber, ErrorDescription and ErrorCommand are read right after a failed call,
        /// so they describe the most recent call made through it, and any call slipped in between
        /// would change what gets logged.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        /// <summary>
        /// Set by ListFillData, both Get overloads, GetByID, AddNew and both Delete overloads.
        /// Until one of them runs it is null, and every property setter that queries the database,
        /// such as RegisterParentAccount or CityName, throws on it.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Holds the master table rows read into slot 0 by GetProperties. SetProperties writes into
        /// its first row, the permission checks receive it, and Update reads the saved ID back from
        /// it after the commit.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();
        /// <summary>
        /// Used only by ChecEnums, to list the valid VATTypeENUM names in its error text, and
        /// disposed in Dispose.
        /// </summary>
        private Tools MyTools = new Tools();
        /// <summary>
        /// Each child collection has two tables: the View table is the one a grid shows and edits,
        /// with display columns such as the bank code and name, and the DataTable holds the rows
        /// that are saved. GetProperties replaces all ten with the tables it reads, and the Fill_*
        /// methods copy the view rows into the saved tables during Update.
        /// </summary>
        public DataTable DebitorCreditorBankAccountsView = new DataTable();
        public DataTable DebitorCreditorBankAccountsDataTable = new DataTable();
        public DataTable DebitorCreditorAddressesView = new DataTable();
        public DataTable DebitorCreditorAddressesDataTable = new DataTable();
        public DataTable DebitorCreditorPhonesView = new DataTable();
        public DataTable DebitorCreditorPhonesDataTable = new DataTable();
        public DataTable DebitorCreditorLegalIdentifiersView = new DataTable();
        public DataTable DebitorCreditorLegalIdentifiersDataTable = new DataTable();
        public DataTable DebitorCreditorEmploymentHistoryView = new DataTable();
        public DataTable DebitorCreditorEmploymentHistoryDataTable = new DataTable();

        /// <summary>
        /// The list and the display names are read from ViewName, writes go to TableName, and
        /// IDFieldName is also the foreign key column that every child query filters on, so
        /// changing it changes all thirteen load conditions and the child list subqueries.
        /// </summary>
        public string ViewName = "ViewOA_DebitorCreditors";
        public string TableName = "OA_DebitorCreditor";
        public string IDFieldName = "OA_DebitorCreditorID";

        /// <summary>
        /// Set by GetProperties and again by RealDelete. Update passes it to the permission checks,
        /// to CheckProperties and, as an integer, to the save, so the action chosen at load time
        /// decides whether Update inserts or edits: AddNew gives Insert, Get and GetByID give
        /// Update.
        /// </summary>
        public GalmeBex.ActionTypeENUM UpdateAction;

        private VATTypeENUM _VATType;
        /// <summary>
        /// GetProperties and ClearPublicVariables write these four fields directly, bypassing the
        /// coupled setters below, so a loaded record keeps the stored combination of IncomeTax and
        /// AccumulatedPension as it was read.
        /// </summary>
        private bool _IncomeTax = false;
        private double _IncomeTaxRate = 0;
        private bool _AccumulatedPension = false;

        /// <summary>
        /// _ID is 0 for a new record until Update saves it. The save receives it by ref, and Update
        /// then reads it again from the master row.
        /// </summary>
        private int _ID;
        private string _Code;
        private string _RegisterParentAccount;
        /// <summary>
        /// _RegisterParentAccount and _OA_AccountsID are kept in step by the two properties below,
        /// each of which resolves the other one through the OA_Accounts table.
        /// </summary>
        private int _OA_AccountsID;

        public string Name;
        public bool IsPerson;
        private bool _IsForeigner;

        /// <summary>
        /// Display texts for the IDs declared below. GetProperties fills them from the master view
        /// in slot 9, and the name setters in the Deputy properties region fill them together with
        /// their IDs.
        /// </summary>
        private string _DebitorCreditorGroup;
        private string _SalePriceType;
        private string _CityName;
        private string _CountryName;

        /// <summary>
        /// Written into the master row by SetProperties, where a value of 0 or below becomes NULL.
        /// Assigning one of these IDs directly does not update the matching name text, which only
        /// the name setters and a load refresh.
        /// </summary>
        public int OA_DebitorCreditorGroupID;
        public int OA_SalePriceTypesID;
        public int OA_CityID;
        public int OA_CountryID;

        /// <summary>
        /// BirthDay counts only while IsBirthDayNull is false. A caller that sets BirthDay must
        /// also clear the flag; otherwise SetProperties stores NULL, because every load and every
        /// clear leaves the flag set until a stored date is found.
        /// </summary>
        public DateTime BirthDay;
        public bool IsBirthDayNull;
        public string ClockNumber;
        public string Address;
        public string Zip;
        public string SWIFT_Code;
        public string FirstPerson;
        public string SecondPerson;

        public string TreasuryCode;
        public string Comment;

        /// <summary>
        /// Filled by fillAdditionalFields only when a list is built with related tables. It then
        /// holds copies of the master list and the five child lists at table indexes 0 to 5, in the
        /// same order as the list descriptors: bank accounts, addresses, phones, legal identifiers
        /// and employment history.
        /// </summary>
        public DataSet ListDataSet;

        /// <summary>
        /// List descriptors and tables are kept apart from the single-record arrays, so building or
        /// refreshing a list does not replace the tables of a record that is loaded for editing.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// The adapters are passed by ref to the list read and kept between calls; no other read in
        /// this class uses them.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        /// <summary>
        /// Thirteen slots for one record, created on the first GetProperties call and reused after
        /// that. Update and RealDelete address them by index, so the slot layout described in
        /// GetProperties must stay as it is.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;

        /// <summary>
        /// Five slots built again by each Update, to re-read the saved child rows with their new
        /// IDs after the commit.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseSQ;
        private DataTable[] WorkingDataTableSQ;

        /// <summary>
        /// Lookup helpers for the grid handlers. Each one is reused for every lookup, so after a
        /// lookup its fields hold whichever record was found last.
        /// </summary>
        private Banks MyBanks = new Banks();
        private City MyCity = new City();
        private Country MyCountry = new Country();
        /// <summary>
        /// Shared by both grid handlers and all six setters. It is true only while a setter is
        /// writing the other columns of the same row, and the outer handler call sets it back to
        /// false.
        /// </summary>
        private bool SecondSetValue = false;
        /// <summary>
        /// Passed by ref to DB_BeginTransaction and then to the commit or rollback call. Update and
        /// RealDelete share this one field, so the value set by the begin call must reach the
        /// matching commit or rollback unchanged.
        /// </summary>
        private bool IsExternalDBTransaction = false;

        /// <summary>
        /// Standard dispose pattern. Dispose(true) releases the helpers and drops the tables; after
        /// it, fields such as DataTable_ and the view tables are null, so the object cannot load or
        /// save again.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Detaches the grid handlers before the tables are released. Only the last attached pair
        /// is detached.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Table references are set to null, not disposed, so a table that a caller still
            // holds, for example one returned by GetDataTableDebitorCreditorAddresses, stays
            // usable after this object is disposed.
            if (disposing)
            {
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                WorkingDataTableSQ = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                // The bank view stands in for both views here, because the field initializers and
                // GetProperties always assign the two views together.
                if (DebitorCreditorBankAccountsView != null)
                {
                    DebitorCreditorBankAccountsView.ColumnChanging -= OnColumnChanging;
                    DebitorCreditorAddressesView.ColumnChanging -= OnColumnAddressChanging;
                }
                DebitorCreditorBankAccountsView = null;
                DebitorCreditorBankAccountsDataTable = null;
                DebitorCreditorAddressesView = null;
                DebitorCreditorAddressesDataTable = null;
                DebitorCreditorPhonesView = null;
                DebitorCreditorPhonesDataTable = null;
                DebitorCreditorLegalIdentifiersView = null;
                DebitorCreditorLegalIdentifiersDataTable = null;
                DebitorCreditorEmploymentHistoryView = null;
                DebitorCreditorEmploymentHistoryDataTable = null;
                ListDataSet = null;
                MyTools.Dispose();
                MyDORVOTRO_Tools.Dispose();
                MyCity.Dispose();
                MyCountry.Dispose();
                MyBanks.Dispose();
            }
        }

        /// <summary>
        /// A plain accessor with no checks. IsForeigner can overwrite the value, ChecEnums and
        /// CheckProperties validate it only at save time, and SetProperties uses it to decide
        /// whether a person's tax fields are stored.
        /// </summary>
        public VATTypeENUM VATType
        {
            get { return _VATType; }
            set { _VATType = value; }
        }

        /// <summary>
        /// Turning income tax off also clears AccumulatedPension, because a pension flag without
        /// income tax is not allowed.
        /// </summary>
        public bool IncomeTax
        {
            get { return _IncomeTax; }
            set 
            {
                // Example: with IncomeTax and AccumulatedPension both true, setting IncomeTax to
                // false leaves both false; setting it to true leaves the pension flag as it was.
                if (value == false)
                {
                    _AccumulatedPension = false;
                }
                
                _IncomeTax = value; 
            }
        }

        /// <summary>
        /// Stored without a range check. SetProperties writes it only for a person whose VATType is
        /// Undefined, and writes NULL when it is 0.
        /// </summary>
        public double IncomeTaxRate
        {
            get { return _IncomeTaxRate; }
            set { _IncomeTaxRate = value; }
        }

        /// <summary>
        /// Setting AccumulatedPension forces IncomeTax on. The two setters call each other only in
        /// the true/false directions, so there is no loop.
        /// </summary>
        public bool AccumulatedPension
        {
            get { return _AccumulatedPension; }
            set 
            {
                // Example: setting AccumulatedPension to true on a record with IncomeTax false
                // goes through the IncomeTax setter first, so both end up true. Setting it to
                // false leaves IncomeTax unchanged.
                if (value == true)
                {
                    IncomeTax = true;
                }
                
                _AccumulatedPension = value; 
            }
        }

        /// <summary>
        /// Get, Delete and AddNew all assign the code through this setter, and so does
        /// GetProperties when it copies the loaded row, so every code used in a lookup or a
        /// duplicate check has had its line breaks removed.
        /// </summary>
        public string Code
        {
            get { return _Code; }
            // Line breaks are removed so that a pasted multi-line code cannot reach the lookup and
            // duplicate-check SQL. A null value throws here.
            set { _Code = value.Replace(Environment.NewLine, ""); }
        }

        /// <summary>
        /// Resolves the account text to OA_AccountsID. A blank value gives ID 0 and raises no
        /// error. An unknown non-blank value logs 51190 but still keeps the text, with the ID at 0.
        /// Needs ActiveDatabase to be set, so assign it only after Get, GetByID or AddNew. A null
        /// value gets past the lookup but throws at value.Trim().
        /// </summary>
        public string RegisterParentAccount
        {
            get { return _RegisterParentAccount; }
            set 
            {
                _RegisterParentAccount = value;
                // The account text is matched exactly against the [Account] column, with single
                // quotes doubled; example: 100'A is searched for as N'100''A'. GetIntValue turns
                // the returned text into the ID, and the check below treats 0 as not found.
                _OA_AccountsID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_AccountsID",
                                                               "OA_Accounts",
                                                               "[Account]=N'" + (value == null ? "" : value.Replace("'", "''")) + "'",
                                                               ActiveDatabase.DBCeConnection,
                                                               ActiveDatabase.DBConnection,
                                                               ActiveDatabase.CommandTimeout,
                                                               ActiveDatabase.oCeTrans,
                                                               ActiveDatabase.oTrans).ToString());
                // This logged error is what stops a later save, because CheckProperties returns
                // false as long as ActiveDatabase.IsError() is true.
                if (_OA_AccountsID == 0 && value.Trim() != "")
                {
                    ActiveDatabase.ErrorAdd(51190,
                                       "",
                                       RecordVisualizer() + "[RegisterParentAccount]=" + value,
                                       MyDORVOTRO_Tools.ErrorCommand,
                                       ErrorTypeENUM.ErrorType_Error,
                                       Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                       GetType().Name,
                                       "set property",
                                       "JaldaDor");
                    return;
                }
            }
        }

        /// <summary>
        /// Reverse of RegisterParentAccount: resolves the account text from the ID. An ID that is
        /// not found leaves the text empty and logs 51190 unless the ID is 0.
        /// </summary>
        public int OA_AccountsID
        {
            get { return _OA_AccountsID; }
            set 
            {
                _OA_AccountsID = value;
                // Assigning 0 is how a caller clears the account: the lookup finds nothing, no
                // error is logged, and SetProperties later writes NULL for ID 0.
                _RegisterParentAccount = MyDORVOTRO_Tools.GetValue("Account",
                                                               "OA_Accounts",
                                                               "[OA_AccountsID]=N'"+ value +"'",
                                                               ActiveDatabase.DBCeConnection,
                                                               ActiveDatabase.DBConnection,
                                                               ActiveDatabase.CommandTimeout,
                                                               ActiveDatabase.oCeTrans,
                                                               ActiveDatabase.oTrans);
                if (_RegisterParentAccount == "" && value != 0)
                {
                    ActiveDatabase.ErrorAdd(51190,
                                       "",
                                       RecordVisualizer() + "[OA_AccountsID]=" + value,
                                       MyDORVOTRO_Tools.ErrorCommand,
                                       ErrorTypeENUM.ErrorType_Error,
                                       Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                       GetType().Name,
                                       "set property",
                                       "JaldaDor");
                    return;
                }
            }
        }

        /// <summary>
        /// GetProperties and ClearPublicVariables write _IsForeigner directly, so loading a stored
        /// foreigner keeps the VAT type read from the database; only an assignment through this
        /// property forces ZeroRate.
        /// </summary>
        public bool IsForeigner
        {
            get { return _IsForeigner; }
            set 
            { 
                // A foreigner is forced to the zero VAT rate. Setting it back to false does not
                // restore the previous VAT type.
                _IsForeigner = value;
                if (_IsForeigner)
                {
                    _VATType = VATTypeENUM.ZeroRate;
                }
            }
        }

        /// <summary>
        /// Read-only to callers. _ID is set by the load, add and delete entry points and by the two
        /// save calls, which take it by ref.
        /// </summary>
        public int ID { get { return _ID; } }

        /// <summary>
        /// Valid only after ListFillData has run. Before that the array is null and this throws.
        /// </summary>
        public int PageCount
        { //Returns the SELECT_PageCount returned by MyDORVOTRO_Tools.ReadDataFromDatabase procedure.
            get
            {
                // Only slot 0, the master list, is asked; the child list slots carry no page count
                // that this property uses.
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

        /// <summary>
        /// Reads slot 0 like PageCount and has the same precondition: until ListFillData has
        /// created the list descriptors the array is null and this getter throws.
        /// </summary>
        public int RowCount
        { //Returns the SELECT_RecordsCount returned by MyDORVOTRO_Tools.ReadDataFromDatabase procedure.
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

        /// <summary>
        /// A convenience wrapper that always builds a fresh table and never asks for related
        /// tables, so ListDataSet is left as it was. The boolean result of ListFillData is dropped,
        /// so a failed read shows up only as an error logged on pActiveDataBase. It also stores
        /// pActiveDataBase as ActiveDatabase.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase,
                        int SELECT_TOP_RecordsCount = 0,
                        string Filter_String = "",
                        string SORT_String = "",
                        int PageNumber = 0)
        {
            DataTable dt = new DataTable();
            ListFillData(pActiveDataBase, ref dt, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber);
            return dt;
        }

        /// <summary>
        /// Builds read descriptors for the master view and, if GetRelatedTableInfo is set, five
        /// child views that are marked not for update. Stores the database reference for later
        /// calls to ListRefresh.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase,
                        ref DataTable ListDataTable,
                        int SELECT_TOP_RecordsCount = 0,                       
                        string Filter_String = "",
                        string SORT_String = "",
                        bool GetRelatedTableInfo = false,
                        int PageNumber = 0)
        {
            // Stored so that later ListRefresh calls, which take no database argument, use the
            // same connection, transaction and permission rules.
            ActiveDatabase = pActiveDataBase;

            // The array size fixes the layout that ListRefresh works on: one slot for the master
            // list alone, six for the master plus five children. ListRefresh must later be called
            // with the same GetRelatedTableInfo value, because with true it writes slots 1 to 5.
            if (GetRelatedTableInfo == true)
            {
                MySaveDataToDatabaseForList = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[6];

                WorkingDataTableForList = new DataTable[6];
            }
            else
            {
                MySaveDataToDatabaseForList = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[1];

                WorkingDataTableForList = new DataTable[1];
            }
            
            // Filter_String is stored here, but ListRefresh replaces WHERE_String with the
            // permission-filtered version.
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            
            if (GetRelatedTableInfo == true)
            {
                // The child descriptors get no WHERE or ORDER BY here; ListRefresh builds both
                // from the master condition on every refresh, so the child lists always follow the
                // current master filter.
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

            // The raw filter is passed on, because ListRefresh builds WHERE_String from the
            // caller's filter each time rather than from what slot 0 already holds.
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, GetRelatedTableInfo);
        }

        /// <summary>
        /// Refresh data source in table ListDataTable
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, bool GetRelatedTableInfo = false)
        {
            // ListRefresh may be called again after ListFillData with a new filter or sort; the
            // top count and page number set by ListFillData are kept, since only the WHERE and
            // ORDER BY texts are replaced here.
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            
            //Check access permissions
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                // A condition that is always false returns an empty table with the right columns,
                // instead of failing, when the view cannot be read.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2"; //Not available
            }
            else
            {
                // The permission step receives the caller's filter and returns the condition that
                // is actually used, so row restrictions apply to the master list and, through the
                // subqueries below, to the child lists too.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);
            }
            
            // The child conditions are built from slot 0's final condition, so when the view is
            // not readable the 1=2 condition also empties every child list.
            if (GetRelatedTableInfo == true)
            {
                //If this is local database
                if (ActiveDatabase.isDBCompactEdition == true)
                {
                    //Get definition of master table view
                    string ViewDeclaration = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]",
                                                                     "[OA_Views]",
                                                                     " [ViewName] =N'" + ViewName + "'",
                                                                        ActiveDatabase.DBCeConnection,
                                                                        ActiveDatabase.CommandTimeout,
                                                                        ActiveDatabase.oCeTrans);

                    // The compact database cannot query the view by name, so the view's saved SQL
                    // text is inlined as a derived table. The child tables are then limited to the
                    // masters that match the same filter.
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM (" + ViewDeclaration + ") AS " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";

                    // Slots 2 to 5 reuse slot 1's text. That condition names only the master ID
                    // column, so each child view must have a column called OA_DebitorCreditorID
                    // for these reads to work.
                    MySaveDataToDatabaseForList[2].WHERE_String =
                                                MySaveDataToDatabaseForList[3].WHERE_String = 
                                                MySaveDataToDatabaseForList[4].WHERE_String = 
                                                MySaveDataToDatabaseForList[5].WHERE_String = MySaveDataToDatabaseForList[1].WHERE_String;
                }
                else
                { //This is server database

                    // On the server the view is referenced directly. All five child tables share
                    // one IN-subquery, so they cover exactly the listed masters. The subquery uses
                    // the same permission-filtered condition as the master list.
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                    MySaveDataToDatabaseForList[2].WHERE_String =
                                                MySaveDataToDatabaseForList[3].WHERE_String =
                                                MySaveDataToDatabaseForList[4].WHERE_String =
                                                MySaveDataToDatabaseForList[5].WHERE_String = MySaveDataToDatabaseForList[1].WHERE_String;
                }

                // Child rows are sorted by master ID, so rows of one master stay together.
                MySaveDataToDatabaseForList[1].ORDERBY_String =
                                                MySaveDataToDatabaseForList[2].ORDERBY_String =
                                                MySaveDataToDatabaseForList[3].ORDERBY_String =
                                                MySaveDataToDatabaseForList[4].ORDERBY_String = 
                                                MySaveDataToDatabaseForList[5].ORDERBY_String = MyDORVOTRO_Tools.GlueORDERBY(IDFieldName);
            }
       
            // Unlike the read in GetProperties, this overload also receives both adapters by ref
            // and the server product version, and it is given -1 instead of a load action.
            if(!MyDORVOTRO_Tools.ReadDataFromDatabase(-1,
                                    MySaveDataToDatabaseForList,
                                    WorkingDataTableForList,
                                    ActiveDatabase.DBCeConnection,
                                    ref DBCeSqlCeDataAdapter,
                                    ActiveDatabase.oCeTrans,
                                    ActiveDatabase.DBConnection,
                                    ref DBSqlDataAdapter,
                                    ActiveDatabase.oTrans,
                                    ActiveDatabase.CommandTimeout,
                                    ActiveDatabase.MSSQLProductVersion))
            {
                // The error is logged before the retry, so ErrorNumber and ErrorDescription still
                // describe the first failure and not the result of the fallback read.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber,
                                   "Can not get data!",
                                   MyDORVOTRO_Tools.ErrorDescription,
                                   MyDORVOTRO_Tools.ErrorCommand,
                                   ErrorTypeENUM.ErrorType_Error,
                                   Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                   GetType().Name,
                                   "ListRefresh",
                                   "JaldaDor");

                // After a failed read the query is run again with an empty filter, so the caller
                // still gets a table with the schema. The result of that second read is not
                // checked.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                // The caller's sort is dropped as well, so neither caller-supplied string reaches
                // the fallback read.
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1,
                                    MySaveDataToDatabaseForList,
                                    WorkingDataTableForList,
                                    ActiveDatabase.DBCeConnection,
                                    ref DBCeSqlCeDataAdapter,
                                    ActiveDatabase.oCeTrans,
                                    ActiveDatabase.DBConnection,
                                    ref DBSqlDataAdapter,
                                    ActiveDatabase.oTrans,
                                    ActiveDatabase.CommandTimeout,
                                    ActiveDatabase.MSSQLProductVersion);
                // The try absorbs any exception from taking slot 0 after the fallback read; if one
                // occurs, the caller's reference stays unchanged. False is returned in either
                // case.
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                {
                }
                return false;
            }

            // The caller's reference is replaced with the table from the working array, not filled
            // in place, so a grid bound to the earlier table must be bound again to see the new
            // rows.
            ListDataTable = WorkingDataTableForList[0];

            // ListDataSet is rebuilt only on this path; a refresh without related tables, or a
            // failed read, leaves the previous ListDataSet in place.
            if (GetRelatedTableInfo == true)
            {
                fillAdditionalFields(ref ListDataTable);                
            }                        
            return true;
        }

        /// <summary>
        /// Copies are used so that the list data set does not share tables with the working array,
        /// which the next refresh replaces.
        /// </summary>
        private void fillAdditionalFields(ref DataTable ListDataTable)
        {
            // A new DataSet is made on each call, so a reference to an earlier ListDataSet keeps
            // its own copies.
            ListDataSet = new DataSet();
            // A DataTable can belong to only one DataSet, so copying also leaves the working
            // tables free of this DataSet.
            ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[2].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[3].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[4].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[5].Copy());
        }

        /// <summary>
        /// Refreshes a single row of an existing list table by ID instead of reading the whole list
        /// again. The connections and transactions come from the database argument, not from the
        /// stored ActiveDatabase, so this works without a prior load.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase,
                                            DataTable ListDataTable,
                                            string ViewName,
                                            string ID_FieldName,
                                            int ID_Values)
        {
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable,
                                                ViewName,
                                                IDFieldName,
                                                ID_Values,
                                                ActiveDatabase.DBCeConnection,
                                                ActiveDatabase.DBConnection,
                                                ActiveDatabase.oCeTrans,
                                                ActiveDatabase.oTrans,
                                                ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// Loads by code. Code is assigned first so line breaks are removed before the lookup, then
        /// GetProperties clears _ID and matches on the trimmed code. The load is done as an edit,
        /// so a following Update edits this record; with pIgnoreError true a missing code returns
        /// false without logging 51051.
        /// </summary>
        public bool Get(string pCode, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            Code = pCode;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, false, pIgnoreError);
        }

        /// <summary>
        /// Get(int) and GetByID do the same thing.
        /// </summary>
        public bool Get(int pID , DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // _ID must be set before GetProperties, which builds every WHERE clause from it and
            // keeps it through ClearPublicVariables(true).
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;

            ActiveDatabase = pActiveDataBase;
           
            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        
        /// <summary>
        /// Loads one record into the fields and into the child tables. Indexes 0–11 pair each
        /// editable child table with its read-only view; index 9 is the master view, used for the
        /// display names, and index 12 is used only when adding. Callers must have set
        /// ActiveDatabase and either _ID or Code beforehand.
        /// </summary>
        private bool GetProperties(GalmeBex.ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        {
            // Stored before any check, so Update and RealDelete see the action of the latest load
            // even when that load fails.
            UpdateAction = pUpdateAction;

            // The key used for the lookup is kept: when loading by ID only Code is cleared, when
            // loading by code only _ID is cleared.
            ClearPublicVariables(GetValueByID);

            //Check access permissions
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                // No error is logged here, and the fields have already been cleared, so a caller
                // that ignores the false result sees an empty record.
                return false;
            }
            
            // Created once and then cleared on each call, so the PermissionWHERE_String values
            // that Update passes by ref refer to this same array.
            if (MySaveDataToDatabase == null)
            {
                // Slot layout: 0 master table; 1 and 2 bank accounts, 3 and 4 addresses, 5 and 6
                // phones, 7 and 8 legal identifiers, 10 and 11 employment history, each as saved
                // table then view; 9 master view; 12 next-code query. Update, RealDelete and the
                // re-read in Update all use these indexes.
                MySaveDataToDatabase = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[13];
                WorkingDataTable = new DataTable[13];
            }

            // Reset before refilling, because slot 12 is filled only for Insert and would
            // otherwise keep an earlier Insert's query during a later edit or delete load.
            MyDORVOTRO_Tools.SaveDataToDatabasestructClear(ref MySaveDataToDatabase);

            if (GetValueByID)
            {
                MySaveDataToDatabase[0].TableName = TableName;
                MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
                // The ID is an int, so it is concatenated without quoting; example: _ID 17 gives
                // WHERE OA_DebitorCreditorID = 17 for the master and for every child slot.
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
                // Writable slots name the view whose permission rules apply to them, while view
                // slots are flagged TableIsNotForUpdate instead. Update and RealDelete later pass
                // each writable slot's PermissionWHERE_String to IsActionEnable by ref.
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
                
                // The master view is read with the same ID condition to supply the display texts
                // that GetProperties copies into the private name fields.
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
            { //GetValueByID
                // All child tables are filtered through the code's master ID, so children follow
                // the code lookup. Quotes are doubled so that the code stays inside its N''
                // literal.
                string db_Name = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + TableName + " WHERE [Code]=N'" + MyDORVOTRO_Tools.GetStringValue(Code).Trim().Replace("'", "''") + "')";

                MySaveDataToDatabase[0].TableName = TableName;
                MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
                // Example: Code AB'1 followed by a space is trimmed and its quote doubled, giving
                // WHERE [Code]=N'AB''1'.
                MySaveDataToDatabase[0].WHERE_String = "WHERE [Code]=N'" + MyDORVOTRO_Tools.GetStringValue(Code).Trim().Replace("'", "''") + "'";
                MySaveDataToDatabase[0].ViewForPermission = ViewName;

                MySaveDataToDatabase[1].TableName = "OA_DebitorCreditorBankAccounts";
                MySaveDataToDatabase[1].ID_FieldName = "OA_DebitorCreditorBankAccountsID";
                MySaveDataToDatabase[1].WHERE_String = db_Name;
                MySaveDataToDatabase[1].ViewForPermission = "ViewOA_DebitorCreditorBankAccounts";

                MySaveDataToDatabase[2].TableName = "ViewOA_DebitorCreditorBankAccounts";
                MySaveDataToDatabase[2].ID_FieldName = "OA_DebitorCreditorBankAccountsID";
                MySaveDataToDatabase[2].WHERE_String = db_Name;
                MySaveDataToDatabase[2].TableIsNotForUpdate = true;

                MySaveDataToDatabase[3].TableName = "OA_DebitorCreditorAddresses";
                MySaveDataToDatabase[3].ID_FieldName = "OA_DebitorCreditorAddressesID";
                MySaveDataToDatabase[3].WHERE_String = db_Name;
                MySaveDataToDatabase[3].ViewForPermission = "ViewOA_DebitorCreditorAddresses";

                MySaveDataToDatabase[4].TableName = "ViewOA_DebitorCreditorAddresses";
                MySaveDataToDatabase[4].ID_FieldName = "OA_DebitorCreditorAddressesID";
                MySaveDataToDatabase[4].WHERE_String = db_Name;
                MySaveDataToDatabase[4].TableIsNotForUpdate = true;

                MySaveDataToDatabase[5].TableName = "OA_DebitorCreditorPhones";
                MySaveDataToDatabase[5].ID_FieldName = "OA_DebitorCreditorPhonesID";
                MySaveDataToDatabase[5].WHERE_String = db_Name;
                MySaveDataToDatabase[5].ViewForPermission = "ViewOA_DebitorCreditorPhones";

                MySaveDataToDatabase[6].TableName = "ViewOA_DebitorCreditorPhones";
                MySaveDataToDatabase[6].ID_FieldName = "OA_DebitorCreditorPhonesID";
                MySaveDataToDatabase[6].WHERE_String = db_Name;
                MySaveDataToDatabase[6].TableIsNotForUpdate = true;

                MySaveDataToDatabase[7].TableName = "OA_LegalIdentifiers";
                MySaveDataToDatabase[7].ID_FieldName = "OA_LegalIdentifiersID";
                MySaveDataToDatabase[7].WHERE_String = db_Name;
                MySaveDataToDatabase[7].ViewForPermission = "ViewOA_LegalIdentifiers";

                MySaveDataToDatabase[8].TableName = "ViewOA_LegalIdentifiers";
                MySaveDataToDatabase[8].ID_FieldName = "OA_LegalIdentifiersID";
                MySaveDataToDatabase[8].WHERE_String = db_Name;
                MySaveDataToDatabase[8].TableIsNotForUpdate = true;

                MySaveDataToDatabase[9].TableName = ViewName;
                MySaveDataToDatabase[9].ID_FieldName = IDFieldName;
                MySaveDataToDatabase[9].WHERE_String = "WHERE  [" + ViewName + "].[Code]=N'" + MyDORVOTRO_Tools.GetStringValue(Code).Trim().Replace("'", "''") + "'"; ;
                MySaveDataToDatabase[9].TableIsNotForUpdate = true;

                MySaveDataToDatabase[10].TableName = "OA_EmploymentHistory";
                MySaveDataToDatabase[10].ID_FieldName = "OA_EmploymentHistoryID";
                MySaveDataToDatabase[10].WHERE_String = db_Name;
                MySaveDataToDatabase[10].ViewForPermission = "ViewOA_EmploymentHistory";

                MySaveDataToDatabase[11].TableName = "ViewOA_EmploymentHistory";
                MySaveDataToDatabase[11].ID_FieldName = "OA_EmploymentHistoryID";
                MySaveDataToDatabase[11].WHERE_String = db_Name;
                MySaveDataToDatabase[11].TableIsNotForUpdate = true;

            } //GetValueByID

            // Slot 12 always exists. Its query is filled only for Add, where it supplies MAX(ID)
            // to suggest the next code.
            MySaveDataToDatabase[12].TableIsNotForUpdate = true;
            if (UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Insert)
            {
                MySaveDataToDatabase[12].TableName = TableName;
                MySaveDataToDatabase[12].ID_FieldName = IDFieldName;
                MySaveDataToDatabase[12].SQL_SELECT_String = "SELECT MAX(" + IDFieldName + ") FROM " + TableName;
                MySaveDataToDatabase[12].TableIsNotForUpdate = true;
            }

            // Unlike the list read, this read receives the integer value of the load action
            // instead of -1, and no adapters.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(UpdateAction.GetHashCode(),
                                            MySaveDataToDatabase,
                                            WorkingDataTable,
                                            ActiveDatabase.DBCeConnection,
                                            ActiveDatabase.oCeTrans,
                                            ActiveDatabase.DBConnection,
                                            ActiveDatabase.oTrans,
                                            ActiveDatabase.CommandTimeout))
            {
                // On failure the fields stay cleared and the ten child table fields keep whatever
                // the previous load assigned, because the assignments below are skipped.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber,
                                   "Can not get data!",
                                   MyDORVOTRO_Tools.ErrorDescription,
                                   MyDORVOTRO_Tools.ErrorCommand,
                                   ErrorTypeENUM.ErrorType_Error,
                                   Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                   GetType().Name,
                                   "GetProperties",
                                   "JaldaDor");
                return false;
            }

            // From here the public child tables are the very objects in WorkingDataTable, so a
            // caller's edits to a view go straight into the array that Update saves from. Slot 9
            // is not exposed; its row feeds only the name fields.
            DataTable_ = WorkingDataTable[0];

            DebitorCreditorBankAccountsDataTable = WorkingDataTable[1];
            DebitorCreditorBankAccountsView = WorkingDataTable[2];

            DebitorCreditorAddressesDataTable = WorkingDataTable[3];
            DebitorCreditorAddressesView = WorkingDataTable[4];

            DebitorCreditorPhonesDataTable = WorkingDataTable[5];
            DebitorCreditorPhonesView = WorkingDataTable[6];

            DebitorCreditorLegalIdentifiersDataTable = WorkingDataTable[7];
            DebitorCreditorLegalIdentifiersView = WorkingDataTable[8];

            DebitorCreditorEmploymentHistoryDataTable = WorkingDataTable[10];
            DebitorCreditorEmploymentHistoryView = WorkingDataTable[11];

            // The handlers are attached to the view tables loaded in this call. Tables from an
            // earlier call are replaced without being detached.
            DebitorCreditorBankAccountsView.ColumnChanging += this.OnColumnChanging;
            DebitorCreditorAddressesView.ColumnChanging += this.OnColumnAddressChanging;

            // For an edit or delete load a missing master row ends the load here; an Insert load
            // skips this check.
            if (UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Insert)
            { //If not insert
                if (DataTable_.Rows.Count == 0)
                {
                    if (!pIgnoreError)
                    {
                        // 51051 is logged only when the caller asked for errors, and its detail
                        // names the key that was used, either the ID or the code.
                        ActiveDatabase.ErrorAdd(51051,
                                        "",
                                        GetValueByID ? IDFieldName + " = " + _ID : "[Code]=" + Code,
                                        "",
                                        ErrorTypeENUM.ErrorType_Error,
                                        Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                        GetType().Name,
                                        "GetProperties",
                                         "JaldaDor");
                    }
                    return false;
                }
            }

            // Rows.Count >= 0 is always true, so Rows[0] is read even when adding. The code
            // therefore expects the add read to return a row.
            if (DataTable_.Rows.Count >= 0)
            {
                // Values are copied mostly into the private fields, so the setters' lookups and
                // side effects do not run during a load; Code is the exception and goes through
                // its setter.
                _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());

                Code = DataTable_.Rows[0]["Code"].ToString().Trim();
                Name = DataTable_.Rows[0]["Name"].ToString().Trim();
                IsPerson = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["IsPerson"].ToString().Trim());
                _IsForeigner = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["IsForeigner"].ToString().Trim());
                OA_DebitorCreditorGroupID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_DebitorCreditorGroupID"].ToString().Trim());
                OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_SalePriceTypesID"].ToString().Trim());
                OA_CityID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CityID"].ToString().Trim());
                OA_CountryID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_CountryID"].ToString().Trim());
                _OA_AccountsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_AccountsID"].ToString().Trim());
                // The text form is tested, so both DBNull and an empty value count as no birthday;
                // only a non-empty value is cast to DateTime.
                if (string.IsNullOrEmpty(DataTable_.Rows[0]["BirthDay"].ToString().Trim()))
                {
                    IsBirthDayNull = true;
                    // A null birthday is held as the flag plus today's date. SetProperties writes
                    // DBNull when the flag is set, so the date itself is not stored.
                    BirthDay = DateTime.Now;
                }
                else
                {
                    IsBirthDayNull = false;
                    BirthDay = MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["BirthDay"], true);
                }
                
                // If the view returns no row, the display names stay empty from
                // ClearPublicVariables while the IDs above are still set from the table.
                if (WorkingDataTable[9].Rows.Count != 0)
                {
                    _DebitorCreditorGroup = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[9].Rows[0]["Group"].ToString().Trim());
                    _SalePriceType = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[9].Rows[0]["Sale price type"].ToString().Trim());
                    _CityName = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[9].Rows[0]["City"].ToString().Trim());
                    _CountryName = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[9].Rows[0]["Country"].ToString().Trim());
                    // The account text comes from the view without a lookup, while _OA_AccountsID
                    // came from the table, so the pair is not checked against each other on load.
                    _RegisterParentAccount = MyDORVOTRO_Tools.GetStringValue(WorkingDataTable[9].Rows[0]["Register parent account"].ToString().Trim());
                }

                ClockNumber = DataTable_.Rows[0]["ClockNumber"].ToString().Trim();
                Address = DataTable_.Rows[0]["Address"].ToString().Trim();
                Zip = DataTable_.Rows[0]["Zip"].ToString().Trim();
                SWIFT_Code = DataTable_.Rows[0]["SWIFT_Code"].ToString().Trim();
                FirstPerson = DataTable_.Rows[0]["FirstPerson"].ToString().Trim();
                SecondPerson = DataTable_.Rows[0]["SecondPerson"].ToString().Trim();
                TreasuryCode = DataTable_.Rows[0]["TreasuryCode"].ToString().Trim();
                Comment = DataTable_.Rows[0]["Comment"].ToString().Trim();
                // The stored integer is cast straight to the enum, so a value outside the defined
                // names is kept here and is caught only at save time by ChecEnums and
                // CheckProperties.
                _VATType = (VATTypeENUM)MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["VATType"].ToString());
                _IncomeTax = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["IncomeTax"].ToString());
                _IncomeTaxRate = MyDORVOTRO_Tools.GetDoubleValue(DataTable_.Rows[0]["IncomeTaxRate"].ToString(), 8);
                _AccumulatedPension = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["AccumulatedPension"].ToString());
            }

            if (UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Insert)
            { //If insert
                if (WorkingDataTable[12].Rows.Count > 0)
                {
                    // Suggested code is the largest ID + 1. Example: MAX = 41 gives Code "42".
                    // This is the ID, not the largest code, so the suggestion may already be used;
                    // CheckProperties catches that case.
                    Code = (MyDORVOTRO_Tools.GetIntValue(WorkingDataTable[12].Rows[0][0].ToString()) + 1).ToString();
                }
            }

            return true;
        }

        /// <summary>
        /// Starts a new record: _ID 0 and an empty Code are set before the load, which runs as an
        /// Insert through the code branch, so a following Update inserts. Errors for a missing row
        /// are not logged, because the default pIgnoreError is used.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;

            _ID = 0;
            Code = "";

            return GetProperties (GalmeBex.ActionTypeENUM.ActionType_Insert,false);
        }

        /// <summary>
        /// Resets every field before a load so that values from an earlier record cannot leak into
        /// this one.
        /// </summary>
        private void ClearPublicVariables(bool GetValueByID)
        {
            if (GetValueByID)
            {
                Code = "";
            }
            else
            {
                _ID = 0;
            }
            
            Name = "";
            IsPerson = false;
            _IsForeigner = false;

            OA_DebitorCreditorGroupID = 0;
            _DebitorCreditorGroup = "";
            OA_SalePriceTypesID = 0;
            _SalePriceType = "";           
            OA_CityID = 0;
            _CityName = "";
            OA_CountryID = 0;
            _CountryName = "";

            // Same convention as a stored NULL birthday: the flag is set and the date is today.
            BirthDay = DateTime.Now;
            IsBirthDayNull = true;
            
            ClockNumber = "";
            Address = "";
            Zip = "";
            SWIFT_Code = "";
            FirstPerson = "";
            SecondPerson = "";
            TreasuryCode = "";
            
            Comment = "";

            // A cleared record starts with Standard VAT, not Undefined, so SetProperties stores no
            // tax fields for it unless VATType is changed to Undefined.
            _VATType = VATTypeENUM.Standard;
            _IncomeTax = false;
            _IncomeTaxRate = 0;
            _AccumulatedPension = false;

            // Both account fields are cleared directly, which avoids the setters' database
            // lookups; those need ActiveDatabase and would log errors.
            _OA_AccountsID = 0;
            _RegisterParentAccount = "";
        }

        /// <summary>
        /// Copies the fields into the single master row. IDs of 0 or below, and ID 0 for the
        /// account, are written as NULL.
        /// </summary>
        private bool SetProperties()
        {
            // An empty master table, such as the initial one before any load or after a failed
            // load on a fresh object, stops the save with 51146 and nothing is written.
            if (DataTable_.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51146,
                               "",
                               RecordVisualizer(),
                               "",
                               ErrorTypeENUM.ErrorType_Error,
                               Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                               GetType().Name,
                               "GetProperties",
                               "JaldaDor");
                return false;
            }

            DataTable_.Rows[0]["Code"] = Code;
            DataTable_.Rows[0]["Name"] = Name;
            // The two flags are stored as 0 or 1, which is also the form the code duplicate check
            // in CheckProperties compares against.
            if (IsPerson == false)
            {
                DataTable_.Rows[0]["IsPerson"] = 0;
            }
            else
            {
                DataTable_.Rows[0]["IsPerson"] = 1;
            }
            if (_IsForeigner == false)
            {
                DataTable_.Rows[0]["IsForeigner"] = 0;
            }
            else
            {
                DataTable_.Rows[0]["IsForeigner"] = 1;
            }
            
            // Example: OA_CityID 0 or -5 is written as NULL, while OA_CityID 12 is written as 12;
            // the same rule applies to the group, price type and country IDs.
            if (OA_DebitorCreditorGroupID > 0)
                DataTable_.Rows[0]["OA_DebitorCreditorGroupID"] = OA_DebitorCreditorGroupID;
            else
                DataTable_.Rows[0]["OA_DebitorCreditorGroupID"] = DBNull.Value;

            if (OA_SalePriceTypesID > 0)
                DataTable_.Rows[0]["OA_SalePriceTypesID"] = OA_SalePriceTypesID;
            else
                DataTable_.Rows[0]["OA_SalePriceTypesID"] = DBNull.Value;

            if (OA_CityID > 0)
                DataTable_.Rows[0]["OA_CityID"] = OA_CityID;
            else
                DataTable_.Rows[0]["OA_CityID"] = DBNull.Value;

            if (OA_CountryID > 0)
                DataTable_.Rows[0]["OA_CountryID"] = OA_CountryID;
            else
                DataTable_.Rows[0]["OA_CountryID"] = DBNull.Value;
            
            if (IsBirthDayNull)
            {
                DataTable_.Rows[0]["BirthDay"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["BirthDay"] = BirthDay;
            }

            DataTable_.Rows[0]["Address"] = Address;
            DataTable_.Rows[0]["ClockNumber"] = ClockNumber;
            DataTable_.Rows[0]["Zip"] = Zip;
            DataTable_.Rows[0]["SWIFT_Code"] = SWIFT_Code;
            DataTable_.Rows[0]["FirstPerson"] = FirstPerson;
            DataTable_.Rows[0]["SecondPerson"] = SecondPerson;
            DataTable_.Rows[0]["TreasuryCode"] = TreasuryCode;

            DataTable_.Rows[0]["Comment"] = Comment;
            DataTable_.Rows[0]["VATType"] = _VATType;

            if (_OA_AccountsID == 0)
            {
                DataTable_.Rows[0]["OA_AccountsID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_AccountsID"] = _OA_AccountsID;
            }

            // The tax fields are written only for a person whose VATType is Undefined. In every
            // other case IncomeTax and AccumulatedPension are written as NULL, and IncomeTaxRate
            // is left unchanged.
            if (IsPerson == false || (IsPerson && VATType != VATTypeENUM.Undefined))
            {
                DataTable_.Rows[0]["IncomeTax"] = DBNull.Value;
                DataTable_.Rows[0]["AccumulatedPension"] = DBNull.Value;
            }
            else
            {
                // Example: a person with VATType Undefined, IncomeTax true, rate 0.1 and no
                // pension stores IncomeTax true, IncomeTaxRate 0.1 and AccumulatedPension NULL; a
                // false flag or a zero rate is stored as NULL.
                if (_IncomeTax == false)
                {
                    DataTable_.Rows[0]["IncomeTax"] = DBNull.Value;
                }
                else
                {
                    DataTable_.Rows[0]["IncomeTax"] = _IncomeTax;
                }
                if (_IncomeTaxRate == 0)
                {
                    DataTable_.Rows[0]["IncomeTaxRate"] = DBNull.Value;
                }
                else
                {
                    DataTable_.Rows[0]["IncomeTaxRate"] = _IncomeTaxRate;
                }
                if (_AccumulatedPension == false)
                {
                    DataTable_.Rows[0]["AccumulatedPension"] = DBNull.Value;
                }
                else
                {
                    DataTable_.Rows[0]["AccumulatedPension"] = _AccumulatedPension;
                }
            }

            return true;
        }

        /// <summary>
        /// Order matters. Fields go into the row first so the permission check sees the row.
        /// Validation follows, then the Fill_* methods build the child rows and their sequence
        /// numbers before the child permission checks and the transactional save. The new child IDs
        /// are re-read afterwards by sequence number.
        /// </summary>
        public bool Update()
        {
            // The transaction begins only after every check below has passed, so each early return
            // leaves no transaction open.
            if (!SetProperties()) 
            { 
                return false; 
            }
            
            // Slot 0's PermissionWHERE_String is passed by ref, so whatever the permission check
            // places there stays in the descriptor that the save receives.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)) 
            { 
                return false; 
            }

            // CheckProperties runs before the child tables are rebuilt, so its date check reads
            // the employment view as the user left it, not the saved table.
            if (!CheckProperties(UpdateAction)) 
            { 
                return false; 
            }
                        
            // Each argument is the child table's own ID column, the same column that CopyTables
            // later writes the new IDs into.
            Fill_DebitorCreditorBankAccountsDataTable("OA_DebitorCreditorBankAccountsID");
            Fill_DebitorCreditorAddressesDataTable("OA_DebitorCreditorAddressesID");
            Fill_DebitorCreditorPhonesDataTable("OA_DebitorCreditorPhonesID");
            Fill_DebitorCreditorLegalIdentifiersDataTable("OA_LegalIdentifiersID");
            Fill_DebitorCreditorEmploymentHistoryDataTable("OA_EmploymentHistoryID");
            //Check access permissions
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_DebitorCreditorBankAccounts", "OA_DebitorCreditorBankAccounts", ref MySaveDataToDatabase[1].PermissionWHERE_String, DebitorCreditorBankAccountsDataTable))
            {
                // A refused child permission returns after the Fill_* methods have already rebuilt
                // the child tables; nothing is saved, and a later Update rebuilds them again from
                // the views.
                return false;
            }
            //Check access permissions
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_DebitorCreditorAddresses", "OA_DebitorCreditorAddresses", ref MySaveDataToDatabase[3].PermissionWHERE_String, DebitorCreditorAddressesDataTable))
            {
                return false;
            }
            //Check access permissions
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_DebitorCreditorPhones", "OA_DebitorCreditorPhones", ref MySaveDataToDatabase[5].PermissionWHERE_String, DebitorCreditorPhonesDataTable))
            {
                return false;
            }
            //Check access permissions
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_LegalIdentifiers", "OA_LegalIdentifiers", ref MySaveDataToDatabase[7].PermissionWHERE_String, DebitorCreditorLegalIdentifiersDataTable))
            {
                return false;
            }
            //Check access permissions
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_EmploymentHistory", "OA_EmploymentHistory", ref MySaveDataToDatabase[10].PermissionWHERE_String, DebitorCreditorEmploymentHistoryDataTable))
            {
                return false;
            }

            // IsExternalDBTransaction is set by this call and handed to the commit or rollback
            // below, so the begin call and its matching end must stay paired through that field.
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction,
                                             ActiveDatabase.isDBCompactEdition,
                                             ActiveDatabase.DBCeConnection,
                                             ActiveDatabase.DBConnection,
                                             ref ActiveDatabase.oCeTrans,
                                             ref ActiveDatabase.oTrans,
                                             ActiveDatabase.CommandTimeout);

            // The enum's hash code is its integer value, which the save routine takes as its
            // action code.
            bool Result = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(),// Add = 0, Edit = 1, Delete = 2
                                                          ref _ID,
                                                          -1,
                                                          "Name",
                                                          MySaveDataToDatabase,
                                                          WorkingDataTable,
                                                          ActiveDatabase.DBCeConnection,
                                                          ActiveDatabase.oCeTrans,
                                                          ActiveDatabase.DBConnection,
                                                          ActiveDatabase.oTrans,
                                                          ActiveDatabase.CommandTimeout,
                                                          ActiveDatabase.MakeActionLog,
                                                          ActiveDatabase.OA_UsersID,
                                                          GetType().Name);

            if (!Result)
            {
                // On failure the transaction is rolled back and nothing is re-read. The in-memory
                // tables still hold the edited values.
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction,
                                                    ActiveDatabase.isDBCompactEdition,
                                                    ref ActiveDatabase.oCeTrans,
                                                    ref ActiveDatabase.oTrans);

                // RecordVisualizer puts the ID and code in front of the helper's description, so
                // the log shows which record failed.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber,
                                                  "Error!",
                                                  RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription,
                                                  MyDORVOTRO_Tools.ErrorCommand,
                                                  ErrorTypeENUM.ErrorType_Error,
                                                  Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                                  GetType().Name,
                                                  "Update",
                                                  "MelroRo");
                return false;
            }

            // The commit comes before the ID is read back and before the re-read, so those later
            // steps run outside the transaction.
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction,
                                                ActiveDatabase.isDBCompactEdition,
                                                ref ActiveDatabase.oCeTrans,
                                                ref ActiveDatabase.oTrans);

            //When insert saving return ID
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            // Runs after the commit, so a failed re-read returns false even though the data is
            // already saved.
            MySaveDataToDatabaseSQ = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[5];
            // One slot per saved child table, taken from slots 1, 3, 5, 7 and 10; their order
            // matches the CopyTables calls below.
            WorkingDataTableSQ = new DataTable[5];

            MySaveDataToDatabaseSQ[0].TableName = MySaveDataToDatabase[1].TableName;
            MySaveDataToDatabaseSQ[0].ID_FieldName = MySaveDataToDatabase[1].ID_FieldName;
            // Example: _ID 42 gives [OA_DebitorCreditorID]=42, so each re-read returns every saved
            // child row of this record.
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

            // The re-read passes 1, the Edit value in the save call's legend, as its action code.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1,
                                                   MySaveDataToDatabaseSQ,
                                                   WorkingDataTableSQ,
                                                   ActiveDatabase.DBCeConnection,
                                                   ActiveDatabase.oCeTrans,
                                                   ActiveDatabase.DBConnection,
                                                   ActiveDatabase.oTrans,
                                                   ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber,
                                   "Can not get data!",
                                   MyDORVOTRO_Tools.ErrorDescription,
                                   MyDORVOTRO_Tools.ErrorCommand,
                                   ErrorTypeENUM.ErrorType_Error,
                                   Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                   GetType().Name,
                                   "GetProperties",
                                   "JaldaDor");
                return false;
            }

            // CopyTables writes into the view tables that the grid shows, so after the save the
            // view rows carry their database IDs, which the Fill_* methods use on the next Update
            // to match them to saved rows.
            CopyTables(WorkingDataTableSQ[0], DebitorCreditorBankAccountsView, "OA_DebitorCreditorBankAccountsID");
            CopyTables(WorkingDataTableSQ[1], DebitorCreditorAddressesView, "OA_DebitorCreditorAddressesID");
            CopyTables(WorkingDataTableSQ[2], DebitorCreditorPhonesView, "OA_DebitorCreditorPhonesID");
            CopyTables(WorkingDataTableSQ[3], DebitorCreditorLegalIdentifiersView, "OA_LegalIdentifiersID");
            CopyTables(WorkingDataTableSQ[4], DebitorCreditorEmploymentHistoryView, "OA_EmploymentHistoryID");

            return true;
        }

        /// <summary>
        /// Writes the database-assigned IDs back into the grid rows after a save. Source and
        /// destination rows are paired by SequenceNumber, not by position, so this relies on the
        /// Fill_* methods having numbered both tables 1..n just before the save. A destination row
        /// with no match in the source keeps its old ID value. AcceptChanges at the end marks the
        /// view as unchanged, so writing the IDs back is not seen as a user edit.
        /// </summary>
        private void CopyTables(DataTable SourceTable, DataTable DestTable, string IDFieldName)
        {
            //Copy the saved IDs back to the rows with the same sequence number
            for (int x = 0; x < DestTable.Rows.Count; x = x + 1)
            {
                //Get position in SourceTable
                int position = MyDORVOTRO_Tools.FindInDataTable(SourceTable, "SequenceNumber", DestTable.Rows[x]["SequenceNumber"].ToString());
                // Example: a view row with SequenceNumber 3 takes the ID of the re-read row whose
                // SequenceNumber is 3; the match compares the text form of the number.
                if (position != -1)
                {
                    DestTable.Rows[x][IDFieldName] = SourceTable.Rows[position][IDFieldName];
                }
            }

            DestTable.AcceptChanges();
        }
 
        /// <summary>
        /// Loads by code with the Delete action, which fills the thirteen slots and the tables that
        /// RealDelete saves; a failed load, or a missing record, stops the delete before any
        /// permission check.
        /// </summary>
        public bool Delete(string pCode, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            Code = pCode;

            ActiveDatabase = pActiveDataBase;

            // The missing-record check applies to a delete load, and pIgnoreError decides whether
            // 51051 is logged.
            if (!GetProperties(GalmeBex.ActionTypeENUM.ActionType_Delete, false, pIgnoreError))
            {
                return false;
            }

            return RealDelete();
        }

        /// <summary>
        /// Same as the code overload but keyed by ID; _ID is set first because GetProperties builds
        /// every WHERE clause from it.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;

            ActiveDatabase = pActiveDataBase;

            if (!GetProperties(GalmeBex.ActionTypeENUM.ActionType_Delete, true, pIgnoreError))
            {
                return false;
            }

            return RealDelete();
        }

        /// <summary>
        /// Delete checks the master and child permissions, then runs the account-reference check in
        /// CheckProperties, all before opening the transaction.
        /// </summary>
        private bool RealDelete()
        {
            // Set again here, so RealDelete always saves as a delete whatever action the last load
            // stored.
            UpdateAction = GalmeBex.ActionTypeENUM.ActionType_Delete;

            // The master and child checks receive the tables exactly as loaded; no Fill_* step
            // runs for a delete, so the child tables are the rows read from the database.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            //Check access permissions
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_DebitorCreditorBankAccounts", "OA_DebitorCreditorBankAccounts", ref MySaveDataToDatabase[1].PermissionWHERE_String, DebitorCreditorBankAccountsDataTable))
            {
                return false;
            }
            //Check access permissions
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_DebitorCreditorAddresses", "OA_DebitorCreditorAddresses", ref MySaveDataToDatabase[3].PermissionWHERE_String, DebitorCreditorAddressesDataTable))
            {
                return false;
            }
            //Check access permissions
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_DebitorCreditorPhones", "OA_DebitorCreditorPhones", ref MySaveDataToDatabase[5].PermissionWHERE_String, DebitorCreditorPhonesDataTable))
            {
                return false;
            }
            //Check access permissions
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_LegalIdentifiers", "OA_LegalIdentifiers", ref MySaveDataToDatabase[7].PermissionWHERE_String, DebitorCreditorLegalIdentifiersDataTable))
            {
                return false;
            }
            //Check access permissions
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_EmploymentHistory", "OA_EmploymentHistory", ref MySaveDataToDatabase[10].PermissionWHERE_String, DebitorCreditorEmploymentHistoryDataTable))
            {
                return false;
            }

            // For a delete, CheckProperties runs only the pending-error check, the enum check and
            // the account-reference check; the evaluation limit, code, VAT range, clock number and
            // date checks are skipped.
            if (!CheckProperties(UpdateAction)) 
            { 
                return false; 
            }

            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction,
                                             ActiveDatabase.isDBCompactEdition,
                                             ActiveDatabase.DBCeConnection,
                                             ActiveDatabase.DBConnection,
                                             ref ActiveDatabase.oCeTrans,
                                             ref ActiveDatabase.oTrans,
                                             ActiveDatabase.CommandTimeout);

            // The same save routine as Update, given the delete action's integer value and the
            // same thirteen slots and tables.
            bool Result = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(),// Add = 0, Edit = 1, Delete = 2
                                                          ref _ID,
                                                          -1,
                                                          "Name",
                                                          MySaveDataToDatabase,
                                                          WorkingDataTable,
                                                          ActiveDatabase.DBCeConnection,
                                                          ActiveDatabase.oCeTrans,
                                                          ActiveDatabase.DBConnection,
                                                          ActiveDatabase.oTrans,
                                                          ActiveDatabase.CommandTimeout,
                                                          ActiveDatabase.MakeActionLog,
                                                          ActiveDatabase.OA_UsersID,
                                                          GetType().Name);

            if (!Result)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction,
                                                    ActiveDatabase.isDBCompactEdition,
                                                    ref ActiveDatabase.oCeTrans,
                                                    ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber,
                                                  "Error!",
                                                  RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription,
                                                  MyDORVOTRO_Tools.ErrorCommand,
                                                  ErrorTypeENUM.ErrorType_Error,
                                                  Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                                  GetType().Name,
                                                  "RealDelete",
                                                  "MelroRo");
                return false;
            }

            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction,
                                                ActiveDatabase.isDBCompactEdition,
                                                ref ActiveDatabase.oCeTrans,
                                                ref ActiveDatabase.oTrans);

            // There is no re-read after a delete; the fields and tables still hold the deleted
            // record's values.
            return true;
        }

        /// <summary>
        /// Builds the record label used in error details. Example: _ID 7 and Code C-01 give
        /// OA_DebitorCreditorID=7 [C-01] followed by a line break.
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + " [" + Code + "]\n";
        }

        /// <summary>
        /// Runs the save-time rules in order and stops at the first failure: pending errors, enum
        /// validity, the evaluation limit, then for Insert and Update the code, VAT range, clock
        /// number and employment dates, or for a delete the account-reference check. Each failure
        /// except the pending-error one logs its own error.
        /// </summary>
        private bool CheckProperties(GalmeBex.ActionTypeENUM UpdateAction)
        {
            // Any error already logged, for example by a lookup setter, blocks the save.
            if (ActiveDatabase.IsError())
            {
                return false;
            }

            if (!ChecEnums()) return false;

            // The count reads the whole table without a filter, so persons and non-persons count
            // together toward the limit, and a delete is never limited.
            if (ActiveDatabase.EvaluationCopy == true && UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Delete)
            {
                string CurrentRecords = MyDORVOTRO_Tools.GetValue("SELECT COUNT(*) FROM OA_DebitorCreditor",
                                                               ActiveDatabase.DBCeConnection,
                                                               ActiveDatabase.DBConnection,
                                                               ActiveDatabase.ConnectionTimeout,
                                                               ActiveDatabase.oCeTrans,
                                                               ActiveDatabase.oTrans);
                // Evaluation limit: adding needs fewer than 30 records, while editing is allowed
                // up to exactly 30. Example: with 30 stored, Add fails and Edit passes.
                if ((UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Insert && MyDORVOTRO_Tools.GetIntValue(CurrentRecords) >= 30) ||
                    (UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Update && MyDORVOTRO_Tools.GetIntValue(CurrentRecords) > 30))
                {
                    ActiveDatabase.ErrorAdd(51205,
                                            "",
                                            "<T>You have reached the maximum number of Debitor/Creditor allowed.</T> (30)",
                                            "",
                                            ErrorTypeENUM.ErrorType_Permission,
                                            Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                            GetType().Name,
                                            "CheckProperties",
                                            "JaldaDor");
                    return false;
                }
            }

            string Value;
            string pValue;
            if (UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Delete)
            { 
                // Code is not null here after any load, because every load path assigns it through
                // its setter.
                if (Code.Trim() == "")
                {
                    ActiveDatabase.ErrorAdd(51137,
                                       "",
                                       "<T>Name</T>[" + Name + "]",
                                       "",
                                       ErrorTypeENUM.ErrorType_Error,
                                       Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                       GetType().Name,
                                       "CheckProperties",
                                       "JaldaDor");
                    return false;
                }

                // pValue turns IsPerson into the 0 or 1 form that SetProperties stores, so the
                // duplicate search compares like with like.
                if (IsPerson == false)
                {
                    pValue = "0";
                }
                else
                {
                    pValue = "1";
                }

                // A code must be unique only among records with the same IsPerson value. Spaces
                // are removed from the code in this check but not in the saved value.
                Value = MyDORVOTRO_Tools.GetValue("SELECT [OA_DebitorCreditorID] FROM [OA_DebitorCreditor] WHERE [IsPerson]=" + pValue + " AND [Code]=N'" + Code.Replace(" ", "").Replace("'", "''") + "' AND " + IDFieldName + "<>" + ID.ToString(),
                                                               ActiveDatabase.DBCeConnection,
                                                               ActiveDatabase.DBConnection,
                                                               ActiveDatabase.CommandTimeout,
                                                               ActiveDatabase.oCeTrans,
                                                               ActiveDatabase.oTrans);
                // Value is the ID of a clashing record, or empty when there is none. Example:
                // editing ID 5 with code A 1 searches for A1 among the other records with the same
                // IsPerson value, and a hit also fetches that record's name for the message.
                if (Value != "")
                {
                    ActiveDatabase.ErrorAdd(51128,
                                       "",
                                       "<T>Code</T> [" + Code.Replace(" ", "") + "]\n<T>Name</T> [" + MyDORVOTRO_Tools.GetValue("SELECT [Name] FROM [OA_DebitorCreditor] WHERE [OA_DebitorCreditorID]=" + Value, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) + "]\nOA_DebitorCreditorID [" + Value + "]",
                                       "",
                                       ErrorTypeENUM.ErrorType_Error,
                                       Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                       GetType().Name,
                                       "CheckProperties",
                                       "JaldaDor");
                    return false;
                }

                // Valid range is -1 through 2, as the error message states. This is checked in
                // addition to Enum.IsDefined in ChecEnums.
                if ((int)_VATType < -1 || (int)_VATType > 2)
                {
                    ActiveDatabase.ErrorAdd(51218,
                                       "",
                                       "VATType=" + (int)_VATType + ". <T>Valid values</T>: <T>Undefined</T> = -1, <T>Standard</T> = 0, <T>ZeroRate</T> = 1, <T>Untaxed</T> = 2",
                                       "",
                                       ErrorTypeENUM.ErrorType_Permission,
                                       Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                       GetType().Name,
                                       "CheckProperties",
                                       "JaldaDor");
                    return false;
                }

                // A blank clock number is not checked, so several records may have none.
                if (ClockNumber.Trim() != "")
                {
                    // The clock number must be unique across all records, whatever their IsPerson
                    // value, excluding this record's own ID; unlike the code check, spaces are
                    // kept in the comparison.
                    Value = MyDORVOTRO_Tools.GetValue("SELECT [OA_DebitorCreditorID] FROM [OA_DebitorCreditor] WHERE [ClockNumber]=N'" + ClockNumber.Replace("'", "''") + "' AND " + IDFieldName + "<>" + ID.ToString(),
                                       ActiveDatabase.DBCeConnection,
                                       ActiveDatabase.DBConnection,
                                       ActiveDatabase.CommandTimeout,
                                       ActiveDatabase.oCeTrans,
                                       ActiveDatabase.oTrans);
                    if (Value != "")
                    {
                        ActiveDatabase.ErrorAdd(51240,
                                       "",
                                       "<T>Clock number</T> [" + ClockNumber + "]\n<T>Code</T> [" + MyDORVOTRO_Tools.GetValue("SELECT [Code] FROM [OA_DebitorCreditor] WHERE [OA_DebitorCreditorID]=" + Value, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) +
                                                       "]  <T>Name</T> [" + MyDORVOTRO_Tools.GetValue("SELECT [Name] FROM [OA_DebitorCreditor] WHERE [OA_DebitorCreditorID]=" + Value, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) + "]\nOA_DebitorCreditorID [" + Value + "]",
                                       "",
                                       ErrorTypeENUM.ErrorType_Error,
                                       Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                       GetType().Name,
                                       "CheckProperties",
                                       "JaldaDor");
                        return false;
                    }
                }
                
                // Only rows with both dates are compared. An open-ended period passes. The view's
                // display column names are used here.
                foreach (DataRow DR in DebitorCreditorEmploymentHistoryView.Rows)
                {
                    // A row fails when both dates are present and the start is later than the end.
                    // The SequenceNumber in the detail is the value from the last Fill_* run,
                    // because numbering happens after this check, so a newly added row may show
                    // none.
                    if (!DBNull.Value.Equals(DR["Employment start date"])
                        && !DBNull.Value.Equals(DR["Employment end date"])
                        && (MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DR["Employment start date"], true) > MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DR["Employment end date"], true)))
                    {
                        ActiveDatabase.ErrorAdd(51338,
                                            "",
                                            "<T>Employment start date</T>[<d>" + DR["Employment start date"] +
                                                "</d>] <T>Employment end date</T>[<d>" + DR["Employment end date"] + "</d>]\n"
                                                + RecordVisualizer() +
                                                "<T>SequenceNumber</T>[" + DR["SequenceNumber"].ToString() +
                                                "]",
                                            "",
                                            ErrorTypeENUM.ErrorType_Permission,
                                            Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                            GetType().Name,
                                            "CheckProperties",
                                            "JaldaDor");
                        return false;
                    }
                }
            }
            else
            {
                // Two ad hoc queries are read together: the accounts that refer to this record,
                // and this record's own code and name for the message.
                GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] pSaveDataToDatabase;
                pSaveDataToDatabase = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[2];

                DataTable[] pWorkingDataTable;
                pWorkingDataTable = new DataTable[2];

                pSaveDataToDatabase[0].SQL_SELECT_String = "SELECT [Account] FROM [OA_Accounts] WHERE [OA_DebitorCreditorID]=" + ID;
                pSaveDataToDatabase[1].SQL_SELECT_String = "SELECT [Code],[Name] FROM [OA_DebitorCreditor] WHERE [OA_DebitorCreditorID]=" + ID;

                // If the reference check cannot read, the delete is allowed to go ahead.
                if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1,
                                                        pSaveDataToDatabase,
                                                        pWorkingDataTable,
                                                        ActiveDatabase.DBCeConnection,
                                                        ActiveDatabase.oCeTrans,
                                                        ActiveDatabase.DBConnection,
                                                        ActiveDatabase.oTrans,
                                                        ActiveDatabase.CommandTimeout))
                {
                    return true;
                }

                string Records = "";
                // An empty account list leaves Records empty, which lets the delete go ahead.
                if (pWorkingDataTable[0].Rows.Count != 0)
                {
                    Records += "<T>Account</T> ";

                    // Example: accounts 401 and 402 build <T>Account</T> [401],[402], followed by
                    // a comma that the next step removes.
                    foreach (DataRow dr in pWorkingDataTable[0].Rows)
                    {
                        Records = Records + "[" + dr["Account"].ToString() + "],";
                    }

                    //Remove last coma
                    Records = Records.Substring(0, Records.Length - 1);
                    
                }

                // Delete is blocked when any account still refers to this record.
                if (Records != "" && pWorkingDataTable[1].Rows.Count != 0)
                {
                    ActiveDatabase.ErrorAdd(51251,
                                       "",
                                       "ID [" + ID.ToString() + "] <T>Code</T> [" + pWorkingDataTable[1].Rows[0]["Code"].ToString() + "] <T>Name</T> [" + pWorkingDataTable[1].Rows[0]["Name"].ToString() + "]\n\n" + Records,
                                       "",
                                       ErrorTypeENUM.ErrorType_Error,
                                       Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                       GetType().Name,
                                       "CheckProperties",
                                       "JaldaDor");

                    pWorkingDataTable = null;
                    return false;
                }

                pWorkingDataTable = null;
                return true;
            }
            return true;
        }

        /// <summary>
        /// Checks VATType against the names defined in VATTypeENUM. ERR is built up and logged once
        /// as 51056 with the record label; example: a VATType cast from 7 gives
        /// &lt;T&gt;Type&lt;/T&gt; [7] &lt;&gt; followed by the names that MyTools lists.
        /// </summary>
        private bool ChecEnums()
        {
            string ERR = "";
           
            if (!Enum.IsDefined(typeof(VATTypeENUM), _VATType))
            {
                ERR = ERR + "<T>Type</T> [" + _VATType + "] <> " + MyTools.GetEnumAllValueNames("VATTypeENUM");
            }
                
            if (ERR != "")
            {
                ActiveDatabase.ErrorAdd(51056,
                   "",
                   ERR + "\n" + RecordVisualizer(),
                   "",
                   ErrorTypeENUM.ErrorType_Error,
                   Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                   GetType().Name,
                   "CheckProperties",
                   "JaldaDor");
                return false;
            }
            
            return true;
        }

        #region BankAccounts

        /// <summary>
        /// Returns the bank view table itself, not a copy, so a grid bound to it edits the rows
        /// that Update saves from and raises the handler attached in GetProperties. After another
        /// load this is a different table, so a grid must be bound again.
        /// </summary>
        public DataTable GetDataTableDebitorCreditorBankAccounts()
        {
            return DebitorCreditorBankAccountsView;
        }

        #endregion

        #region Addresses

        /// <summary>
        /// Also the live view table; edits to its City, OA_CityID, Country and OA_CountryID columns
        /// run OnColumnAddressChanging.
        /// </summary>
        public DataTable GetDataTableDebitorCreditorAddresses()
        {
            return DebitorCreditorAddressesView;
        }

        #endregion

        #region Telephones

        /// <summary>
        /// The live phone view; no column handler is attached to it, so its values are saved as
        /// typed.
        /// </summary>
        public DataTable GetDataTableDebitorCreditorPhones()
        {
            return DebitorCreditorPhonesView;
        }

        #endregion

        #region LegalIdentifiers

        /// <summary>
        /// The live legal identifier view; its Issued by column is saved into the IssuedBy column
        /// by the Fill_* method.
        /// </summary>
        public DataTable GetDataTableDebitorCreditorLegalIdentifiers()
        {
            return DebitorCreditorLegalIdentifiersView;
        }

        #endregion

        #region EmploymentHistory

        /// <summary>
        /// The live employment view; CheckProperties reads its date columns directly to refuse a
        /// start date later than the end date.
        /// </summary>
        public DataTable GetDataTableDebitorCreditorEmploymentHistory()
        {
            return DebitorCreditorEmploymentHistoryView;
        }

        #endregion


        /// <summary>
        /// Rebuilds the saved bank-account table from the view before the save: rows gone from the
        /// view are removed, view rows with a known ID update their saved row, and the rest become
        /// new rows. Only Account, OA_BanksID and Comment are copied; the bank code and name stay
        /// in the view.
        /// </summary>
        public void Fill_DebitorCreditorBankAccountsDataTable(string RelTableIdFieldName)
        {
            // Walks backwards because Delete followed by AcceptChanges removes rows, and a forward
            // index would skip a row. Rows with ID 0, and rows whose ID no longer appears in the
            // view, are removed so that only rows still shown survive.
            for (int x = DebitorCreditorBankAccountsDataTable.Rows.Count - 1; x >= 0; x = x - 1)
            {
                // Example: saved rows with IDs 10, 11 and 0 and a view holding 10 plus a new row:
                // 0 is removed as never saved, 11 is removed as no longer shown, and 10 stays to
                // be updated.
                if (MyDORVOTRO_Tools.GetIntValue(DebitorCreditorBankAccountsDataTable.Rows[x][RelTableIdFieldName].ToString()) == 0)
                {
                    DebitorCreditorBankAccountsDataTable.Rows[x].Delete();
                }
                else
                {
                    if (MyDORVOTRO_Tools.FindInDataTable(DebitorCreditorBankAccountsView, RelTableIdFieldName, DebitorCreditorBankAccountsDataTable.Rows[x][RelTableIdFieldName].ToString()) == -1)
                    {
                        DebitorCreditorBankAccountsDataTable.Rows[x].Delete();
                    }
                }
            }

            // Commits the removals here so that the index returned by FindInDataTable in the next
            // loop refers to rows that still exist.
            DebitorCreditorBankAccountsDataTable.AcceptChanges();

            DataRow InsertRow; 
            bool NewRow = false;
            for (int x = 0; x < DebitorCreditorBankAccountsView.Rows.Count; x = x + 1)
            {
                NewRow = false;

                int position = -1;
                // Only a positive ID is looked up. A view row with ID 0 or empty is always treated
                // as a new row.
                if (MyDORVOTRO_Tools.GetIntValue(DebitorCreditorBankAccountsView.Rows[x][RelTableIdFieldName].ToString()) > 0)
                {
                    position = MyDORVOTRO_Tools.FindInDataTable(DebitorCreditorBankAccountsDataTable, RelTableIdFieldName, DebitorCreditorBankAccountsView.Rows[x][RelTableIdFieldName].ToString());
                }

                if (position == -1)
                {
                    NewRow = true;
                }

                if (NewRow)
                {
                    InsertRow = DebitorCreditorBankAccountsDataTable.NewRow();
                }
                else
                {
                    // An existing row is edited in place, so it keeps its ID and is not added to
                    // the table a second time.
                    InsertRow = DebitorCreditorBankAccountsDataTable.Rows[position];
                }

                InsertRow["Account"] = DebitorCreditorBankAccountsView.Rows[x]["Account"];
                InsertRow["OA_BanksID"] = DebitorCreditorBankAccountsView.Rows[x]["OA_BanksID"];
                InsertRow["Comment"] = DebitorCreditorBankAccountsView.Rows[x]["Comment"];

                // The same sequence number goes on the view row and on the row to be saved. After
                // the save, CopyTables matches on it to carry the new ID back into the view.
                // Example: the third visible row gets 3 in both tables. Renumbering either table
                // between this point and CopyTables breaks that match.
                DebitorCreditorBankAccountsView.Rows[x]["SequenceNumber"] = (x + 1);
                InsertRow["SequenceNumber"] = (x + 1);
                if (NewRow == true)
                {
                    DebitorCreditorBankAccountsDataTable.Rows.Add(InsertRow);
                }
            }

            // AcceptChanges leaves every row Unchanged. How SaveOneToManyDataToDatabase then
            // decides on inserts and deletes is up to that method and its arguments, not to the
            // row state set here.
            DebitorCreditorBankAccountsDataTable.AcceptChanges();
        }

        /// <summary>
        /// Same steps as the bank-account version. Besides Address, Comment and Zip it copies the
        /// city and country IDs, writing NULL for 0 or below, so a lookup that the grid handler
        /// could not resolve is stored as no city or country.
        /// </summary>
        public void Fill_DebitorCreditorAddressesDataTable(string RelTableIdFieldName)
        {
            for (int x = DebitorCreditorAddressesDataTable.Rows.Count - 1; x >= 0; x = x - 1)
            {
                if (MyDORVOTRO_Tools.GetIntValue(DebitorCreditorAddressesDataTable.Rows[x][RelTableIdFieldName].ToString()) == 0)
                {
                    DebitorCreditorAddressesDataTable.Rows[x].Delete();
                }
                else
                {
                    if (MyDORVOTRO_Tools.FindInDataTable(DebitorCreditorAddressesView, RelTableIdFieldName, DebitorCreditorAddressesDataTable.Rows[x][RelTableIdFieldName].ToString()) == -1)
                    {
                        DebitorCreditorAddressesDataTable.Rows[x].Delete();
                    }
                }
            }

            DebitorCreditorAddressesDataTable.AcceptChanges();

            DataRow InsertRow;
            bool NewRow = false;
            for (int x = 0; x < DebitorCreditorAddressesView.Rows.Count; x = x + 1)
            {
                NewRow = false;

                int position = -1;
                if (MyDORVOTRO_Tools.GetIntValue(DebitorCreditorAddressesView.Rows[x][RelTableIdFieldName].ToString()) > 0)
                {
                    position = MyDORVOTRO_Tools.FindInDataTable(DebitorCreditorAddressesDataTable, RelTableIdFieldName, DebitorCreditorAddressesView.Rows[x][RelTableIdFieldName].ToString());
                }

                if (position == -1)
                {
                    NewRow = true;
                }

                if (NewRow)
                {
                    InsertRow = DebitorCreditorAddressesDataTable.NewRow();
                }
                else
                {
                    InsertRow = DebitorCreditorAddressesDataTable.Rows[position];
                }

                // Example: after an unknown city name the handler left OA_CityID at 0 in the view
                // row, which is written here as NULL.
                if (MyDORVOTRO_Tools.GetIntValue(DebitorCreditorAddressesView.Rows[x]["OA_CityID"].ToString()) > 0)
                {
                    InsertRow["OA_CityID"] = DebitorCreditorAddressesView.Rows[x]["OA_CityID"];
                }
                else
                {
                    InsertRow["OA_CityID"] = DBNull.Value;
                }

                if (MyDORVOTRO_Tools.GetIntValue(DebitorCreditorAddressesView.Rows[x]["OA_CountryID"].ToString()) > 0)
                {
                    InsertRow["OA_CountryID"] = DebitorCreditorAddressesView.Rows[x]["OA_CountryID"];
                }
                else
                {
                    InsertRow["OA_CountryID"] = DBNull.Value;
                }
                
                InsertRow["Address"] = DebitorCreditorAddressesView.Rows[x]["Address"];
                InsertRow["Comment"] = DebitorCreditorAddressesView.Rows[x]["Comment"];
                InsertRow["Zip"] = DebitorCreditorAddressesView.Rows[x]["Zip"];                

                DebitorCreditorAddressesView.Rows[x]["SequenceNumber"] = (x + 1);
                InsertRow["SequenceNumber"] = (x + 1);
                if (NewRow == true)
                {
                    DebitorCreditorAddressesDataTable.Rows.Add(InsertRow);
                }
            }

            DebitorCreditorAddressesDataTable.AcceptChanges();
        }

        /// <summary>
        /// Same steps as the bank-account version, copying Phone and Comment.
        /// </summary>
        public void Fill_DebitorCreditorPhonesDataTable(string RelTableIdFieldName)
        {
            for (int x = DebitorCreditorPhonesDataTable.Rows.Count - 1; x >= 0; x = x - 1)
            {
                if (MyDORVOTRO_Tools.GetIntValue(DebitorCreditorPhonesDataTable.Rows[x][RelTableIdFieldName].ToString()) == 0)
                {
                    DebitorCreditorPhonesDataTable.Rows[x].Delete();
                }
                else
                {
                    if (MyDORVOTRO_Tools.FindInDataTable(DebitorCreditorPhonesView, RelTableIdFieldName, DebitorCreditorPhonesDataTable.Rows[x][RelTableIdFieldName].ToString()) == -1)
                    {
                        DebitorCreditorPhonesDataTable.Rows[x].Delete();
                    }
                }
            }

            DebitorCreditorPhonesDataTable.AcceptChanges();

            DataRow InsertRow;
            bool NewRow = false;
            for (int x = 0; x < DebitorCreditorPhonesView.Rows.Count; x = x + 1)
            {
                NewRow = false;

                int position = -1;
                if (MyDORVOTRO_Tools.GetIntValue(DebitorCreditorPhonesView.Rows[x][RelTableIdFieldName].ToString()) > 0)
                {
                    position = MyDORVOTRO_Tools.FindInDataTable(DebitorCreditorPhonesDataTable, RelTableIdFieldName, DebitorCreditorPhonesView.Rows[x][RelTableIdFieldName].ToString());
                }

                if (position == -1)
                {
                    NewRow = true;
                }

                if (NewRow)
                {
                    InsertRow = DebitorCreditorPhonesDataTable.NewRow();
                }
                else
                {
                    InsertRow = DebitorCreditorPhonesDataTable.Rows[position];
                }

                InsertRow["Phone"] = DebitorCreditorPhonesView.Rows[x]["Phone"];

                InsertRow["Comment"] = DebitorCreditorPhonesView.Rows[x]["Comment"];

                DebitorCreditorPhonesView.Rows[x]["SequenceNumber"] = (x + 1);
                InsertRow["SequenceNumber"] = (x + 1);
                if (NewRow == true)
                {
                    DebitorCreditorPhonesDataTable.Rows.Add(InsertRow);
                }
            }

            DebitorCreditorPhonesDataTable.AcceptChanges();
        }

        /// <summary>
        /// Same steps as the bank-account version, copying Number, Date, Issued by and Comment.
        /// </summary>
        public void Fill_DebitorCreditorLegalIdentifiersDataTable(string RelTableIdFieldName)
        {
            for (int x = DebitorCreditorLegalIdentifiersDataTable.Rows.Count - 1; x >= 0; x = x - 1)
            {
                if (MyDORVOTRO_Tools.GetIntValue(DebitorCreditorLegalIdentifiersDataTable.Rows[x][RelTableIdFieldName].ToString()) == 0)
                {
                    DebitorCreditorLegalIdentifiersDataTable.Rows[x].Delete();
                }
                else
                {
                    if (MyDORVOTRO_Tools.FindInDataTable(DebitorCreditorLegalIdentifiersView, RelTableIdFieldName, DebitorCreditorLegalIdentifiersDataTable.Rows[x][RelTableIdFieldName].ToString()) == -1)
                    {
                        DebitorCreditorLegalIdentifiersDataTable.Rows[x].Delete();
                    }
                }
            }

            DebitorCreditorLegalIdentifiersDataTable.AcceptChanges();

            DataRow InsertRow;
            bool NewRow = false;
            for (int x = 0; x < DebitorCreditorLegalIdentifiersView.Rows.Count; x = x + 1)
            {
                NewRow = false;

                int position = -1;
                if (MyDORVOTRO_Tools.GetIntValue(DebitorCreditorLegalIdentifiersView.Rows[x][RelTableIdFieldName].ToString()) > 0)
                {
                    position = MyDORVOTRO_Tools.FindInDataTable(DebitorCreditorLegalIdentifiersDataTable, RelTableIdFieldName, DebitorCreditorLegalIdentifiersView.Rows[x][RelTableIdFieldName].ToString());
                }

                if (position == -1)
                {
                    NewRow = true;
                }

                if (NewRow)
                {
                    InsertRow = DebitorCreditorLegalIdentifiersDataTable.NewRow();
                }
                else
                {
                    InsertRow = DebitorCreditorLegalIdentifiersDataTable.Rows[position];
                }

                InsertRow["Number"] = DebitorCreditorLegalIdentifiersView.Rows[x]["Number"];
                InsertRow["Date"] = DebitorCreditorLegalIdentifiersView.Rows[x]["Date"];
                // The view column Issued by, with a space, is stored in the table column IssuedBy,
                // so the two names must stay in step with the view and the table.
                InsertRow["IssuedBy"] = DebitorCreditorLegalIdentifiersView.Rows[x]["Issued by"];

                InsertRow["Comment"] = DebitorCreditorLegalIdentifiersView.Rows[x]["Comment"];

                DebitorCreditorLegalIdentifiersView.Rows[x]["SequenceNumber"] = (x + 1);
                InsertRow["SequenceNumber"] = (x + 1);
                if (NewRow == true)
                {
                    DebitorCreditorLegalIdentifiersDataTable.Rows.Add(InsertRow);
                }
            }

            DebitorCreditorLegalIdentifiersDataTable.AcceptChanges();
        }

        /// <summary>
        /// Same steps as the bank-account version, copying the two employment dates and Comment.
        /// </summary>
        public void Fill_DebitorCreditorEmploymentHistoryDataTable(string RelTableIdFieldName)
        {
            for (int x = DebitorCreditorEmploymentHistoryDataTable.Rows.Count - 1; x >= 0; x = x - 1)
            {
                if (MyDORVOTRO_Tools.GetIntValue(DebitorCreditorEmploymentHistoryDataTable.Rows[x][RelTableIdFieldName].ToString()) == 0)
                {
                    DebitorCreditorEmploymentHistoryDataTable.Rows[x].Delete();
                }
                else
                {
                    if (MyDORVOTRO_Tools.FindInDataTable(DebitorCreditorEmploymentHistoryView, RelTableIdFieldName, DebitorCreditorEmploymentHistoryDataTable.Rows[x][RelTableIdFieldName].ToString()) == -1)
                    {
                        DebitorCreditorEmploymentHistoryDataTable.Rows[x].Delete();
                    }
                }
            }

            DebitorCreditorEmploymentHistoryDataTable.AcceptChanges();

            DataRow InsertRow;
            bool NewRow = false;
            for (int x = 0; x < DebitorCreditorEmploymentHistoryView.Rows.Count; x = x + 1)
            {
                NewRow = false;

                int position = -1;
                if (MyDORVOTRO_Tools.GetIntValue(DebitorCreditorEmploymentHistoryView.Rows[x][RelTableIdFieldName].ToString()) > 0)
                {
                    position = MyDORVOTRO_Tools.FindInDataTable(DebitorCreditorEmploymentHistoryDataTable, RelTableIdFieldName, DebitorCreditorEmploymentHistoryView.Rows[x][RelTableIdFieldName].ToString());
                }

                if (position == -1)
                {
                    NewRow = true;
                }

                if (NewRow)
                {
                    InsertRow = DebitorCreditorEmploymentHistoryDataTable.NewRow();
                }
                else
                {
                    InsertRow = DebitorCreditorEmploymentHistoryDataTable.Rows[position];
                }

                // The view's display names Employment start date and Employment end date map to
                // EmploymentStartDate and EmploymentEndDate in the saved table.
                InsertRow["EmploymentStartDate"] = DebitorCreditorEmploymentHistoryView.Rows[x]["Employment start date"];
                InsertRow["EmploymentEndDate"] = DebitorCreditorEmploymentHistoryView.Rows[x]["Employment end date"];

                InsertRow["Comment"] = DebitorCreditorEmploymentHistoryView.Rows[x]["Comment"];

                DebitorCreditorEmploymentHistoryView.Rows[x]["SequenceNumber"] = (x + 1);
                InsertRow["SequenceNumber"] = (x + 1);
                if (NewRow == true)
                {
                    DebitorCreditorEmploymentHistoryDataTable.Rows.Add(InsertRow);
                }
            }

            DebitorCreditorEmploymentHistoryDataTable.AcceptChanges();
        }

        /// <summary>
        /// Keeps the bank code, the name and OA_BanksID consistent in the bank-accounts grid.
        /// SecondSetValue blocks re-entry: the setters below write other columns of the same row,
        /// and each write raises ColumnChanging again.
        /// </summary>
        private void OnColumnChanging(object sender, DataColumnChangeEventArgs args)
        {
            // The flag is set by a setter for its nested writes. Those nested events return here
            // early without clearing it, and the outer call clears it after the switch.
            if (SecondSetValue)
            {
                //The value is being set by SetOA_BanksID or SetOA_BanksCode
                return;
            }
            // ColumnChanging is raised before the proposed value is stored, so the setters fill
            // the other columns of the row while the edited column still ends up with the proposed
            // value. ToString turns a DBNull proposal into an empty string, which the setters
            // treat as blank.
            switch (args.Column.ColumnName)
            {
                // Example: typing a bank code in a row runs SetOA_BanksCode, which writes that
                // bank's ID and name; typing an OA_BanksID runs the reverse lookup for the code
                // and name.
                case "OA_BanksID":
                    SetOA_BanksID(args.ProposedValue.ToString(), args.Row);
                    break;
                case "Bank code":
                    SetOA_BanksCode(args.ProposedValue.ToString(), args.Row);
                    break;
            }
            // Cleared after every event that gets past the guard, including columns outside the
            // switch, so the next edit by the user is handled again.
            SecondSetValue = false;
        }

        /// <summary>
        /// Same re-entry guard as OnColumnChanging, here for the city and country columns of the
        /// address grid. It is attached to the view table in GetProperties and detached in Dispose.
        /// </summary>
        private void OnColumnAddressChanging(object sender, DataColumnChangeEventArgs args)
        {
            if (SecondSetValue)
            {
                //The value is being set by one of the city or country setters
                return;
            }
            // Two pairs of columns: a name edit looks up the ID and an ID edit looks up the name,
            // and a City or OA_CityID edit also fills the country columns from that city.
            switch (args.Column.ColumnName)
            {
                case "City":
                    SetOA_City(args.ProposedValue.ToString(), args.Row);
                    break;
                case "OA_CityID":
                    SetOA_CityID(args.ProposedValue.ToString(), args.Row);
                    break;
                case "Country":
                    SetOA_Country(args.ProposedValue.ToString(), args.Row);
                    break;
                case "OA_CountryID":
                    SetOA_CountryID(args.ProposedValue.ToString(), args.Row);
                    break;
            }
            SecondSetValue = false;
        }

        /// <summary>
        /// An unknown ID or an ID of 0 clears the city name and the country columns instead of
        /// leaving stale text. OA_CityID itself keeps the value that was entered.
        /// </summary>
        private void SetOA_CityID(string NewValue, DataRow CurrentRow)
        {
            // Set before any write, so the nested ColumnChanging events for City, OA_CountryID and
            // Country return early instead of starting their own lookups.
            SecondSetValue = true;

            int tmp_ID = MyDORVOTRO_Tools.GetIntValue(NewValue);            
            if (tmp_ID != 0)
            {
                // MyCity is shared with SetOA_City, so its fields reflect whichever lookup ran
                // last.
                if (this.MyCity.GetByID(tmp_ID, this.ActiveDatabase))
                {
                    CurrentRow["City"] = MyCity.Name;
                    // The country ID is looked up by the city's country name, so if two countries
                    // share a name the first match returned by GetValue is used.
                    CurrentRow["OA_CountryID"] = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_CountryID",
                                                                         "OA_Country",
                                                                         "Name = N'" + (MyCity.CountryName ?? "").Replace("'", "''") + "'",
                                                                         ActiveDatabase.DBCeConnection,
                                                                         ActiveDatabase.DBConnection,
                                                                         ActiveDatabase.CommandTimeout,
                                                                         ActiveDatabase.oCeTrans,
                                                                         ActiveDatabase.oTrans));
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
        /// Fills only the Country text from the ID; the city columns are not touched, and an
        /// unknown ID or 0 blanks the name while OA_CountryID keeps the entered value.
        /// </summary>
        private void SetOA_CountryID(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;

            int tmp_ID = MyDORVOTRO_Tools.GetIntValue(NewValue);
            if (tmp_ID != 0)
            {
                if (this.MyCountry.GetByID(tmp_ID, this.ActiveDatabase))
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
        /// A blank or unknown city name resets the city and country IDs to 0 together, so a row
        /// never keeps a country that came from an earlier city.
        /// </summary>
        private void SetOA_City(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;

            if (NewValue.Trim() != "")
            {
                if (this.MyCity.Get(NewValue, this.ActiveDatabase))
                {
                    CurrentRow["OA_CityID"] = MyCity.ID;
                    CurrentRow["City"] = MyCity.Name;
                    // The country ID is found by name, as in SetOA_CityID; CountryName may be
                    // null, so it is replaced by an empty string before the quotes are doubled.
                    CurrentRow["OA_CountryID"] = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_CountryID",
                                                                           "OA_Country",
                                                                           "Name = N'" + (MyCity.CountryName ?? "").Replace("'", "''") + "'",
                                                                           ActiveDatabase.DBCeConnection,
                                                                           ActiveDatabase.DBConnection,
                                                                           ActiveDatabase.CommandTimeout,
                                                                           ActiveDatabase.oCeTrans,
                                                                           ActiveDatabase.oTrans));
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
        /// Reverse of SetOA_CountryID: a name that is found sets both the ID and the name as
        /// stored, and a blank or unknown name resets them to 0 and empty.
        /// </summary>
        private void SetOA_Country(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;

            if (NewValue.Trim() != "")
            {
                if (this.MyCountry.Get(NewValue, this.ActiveDatabase))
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
        /// Fills in the bank code and name from OA_BanksID. An ID that is 0 or not found blanks
        /// both.
        /// </summary>
        private void SetOA_BanksID(string NewValue, DataRow CurrentRow)
        {
            // Set first, so the writes to Bank code and Bank name do not re-enter
            // OnColumnChanging, where a Bank code change would otherwise start the reverse lookup.
            SecondSetValue = true;

            int tmp_ID = MyDORVOTRO_Tools.GetIntValue(NewValue);            
            if (tmp_ID != 0)
            {
                if (this.MyBanks.GetByID(tmp_ID, this.ActiveDatabase))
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
        /// The reverse lookup, by bank code. An unknown code sets OA_BanksID to 0, which the save
        /// later writes as is.
        /// </summary>
        private void SetOA_BanksCode(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;

            if (NewValue.Trim() != "")
            {
                if (MyBanks.Get(NewValue, this.ActiveDatabase))
                {
                    // Writing OA_BanksID raises ColumnChanging for that column, but the flag makes
                    // the handler return early, so SetOA_BanksID does not run and rewrite the bank
                    // code.
                    CurrentRow["OA_BanksID"] = MyBanks.ID;
                    CurrentRow["Bank name"] = MyBanks.Name;
                }
                else
                {
                    CurrentRow["OA_BanksID"] = 0;
                    CurrentRow["Bank name"] = "";
                }
            }
            else
            {
                CurrentRow["OA_BanksID"] = 0;
                CurrentRow["Bank name"] = "";
            }
        }
        #region Deputy properties

        /// <summary>
        /// Setting the group by name first clears the ID, so a blank or unknown name leaves no
        /// group. An unknown name logs 51220 and keeps the previous text.
        /// </summary>
        public string DebitorCreditorGroup
        {
            get { return _DebitorCreditorGroup; }
            set 
            {
                // A blank value returns before the text is updated, so _DebitorCreditorGroup keeps
                // its old text while the ID is 0, which SetProperties stores as NULL. A null value
                // throws at Trim after the ID has already been reset.
                OA_DebitorCreditorGroupID = 0;
                if (value.Trim() == "")
                {
                    return;
                }

                string Value = MyDORVOTRO_Tools.GetValue("OA_DebitorCreditorGroupID",
                                                       "OA_DebitorCreditorGroup",
                                                       "Name = N'" + value.Trim().Replace("'", "''") + "'",
                                                       ActiveDatabase.DBCeConnection,
                                                       ActiveDatabase.DBConnection,
                                                       ActiveDatabase.CommandTimeout,
                                                       ActiveDatabase.oCeTrans,
                                                       ActiveDatabase.oTrans);
                // Value is the ID as text, or empty when no row matches; example: a group named
                // Retail with ID 3 sets the text Retail and ID 3.
                if (Value == "")
                {
                    ActiveDatabase.ErrorAdd(51220,
                                "",
                                "[" + value.Trim() + "] <T>Record is not in table.</T>",
                                "",
                                ErrorTypeENUM.ErrorType_Error,
                                Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                GetType().Name,
                                "DebitorCreditorGroup",
                                "JaldaDor");
                    return;
                }
                _DebitorCreditorGroup = value.Trim();
                OA_DebitorCreditorGroupID = MyDORVOTRO_Tools.GetIntValue(Value);
            }
        }

        /// <summary>
        /// Same pattern as DebitorCreditorGroup, matching the Description column of
        /// OA_SalePriceTypes and logging 51226 for an unknown value.
        /// </summary>
        public string SalePriceType
        {
            get { return _SalePriceType; }
            set 
            { 
                OA_SalePriceTypesID = 0;
                if (value.Trim() == "")
                {
                    return;
                }

                string Value = MyDORVOTRO_Tools.GetValue("OA_SalePriceTypesID",
                                                       "OA_SalePriceTypes",
                                                       "Description = N'" + value.Trim().Replace("'", "''") + "'",
                                                       ActiveDatabase.DBCeConnection,
                                                       ActiveDatabase.DBConnection,
                                                       ActiveDatabase.CommandTimeout,
                                                       ActiveDatabase.oCeTrans,
                                                       ActiveDatabase.oTrans);
                if (Value == "")
                {
                    ActiveDatabase.ErrorAdd(51226,
                                "",
                                "[" + value.Trim() + "] <T>Record is not in table.</T>",
                                "",
                                ErrorTypeENUM.ErrorType_Error,
                                Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                GetType().Name,
                                "SalePriceType",
                                "JaldaDor");
                    return;
                }
                _SalePriceType = value.Trim();             
                OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(Value);
            }
        }

        /// <summary>
        /// Same pattern, matching OA_City by Name. It sets only the master record's city; the
        /// address grid resolves its own cities through OnColumnAddressChanging.
        /// </summary>
        public string CityName
        {
            get { return _CityName; }
            set 
            {
                OA_CityID = 0;
                if (value.Trim() == "")
                {
                    return;
                }

                string Value = MyDORVOTRO_Tools.GetValue("OA_CityID",
                                                       "OA_City",
                                                       "Name = N'" + value.Trim().Replace("'", "''") + "'",
                                                       ActiveDatabase.DBCeConnection,
                                                       ActiveDatabase.DBConnection,
                                                       ActiveDatabase.CommandTimeout,
                                                       ActiveDatabase.oCeTrans,
                                                       ActiveDatabase.oTrans);
                if (Value == "")
                {
                    ActiveDatabase.ErrorAdd(51147,
                                "",
                                "[" + value.Trim() + "] <T>Record is not in table.</T>",
                                "",
                                ErrorTypeENUM.ErrorType_Error,
                                Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                GetType().Name,
                                "CityName",
                                "JaldaDor");
                    return;
                }
                // The stored text is the trimmed input, not the name as spelled in the database
                // row that matched.
                _CityName = value.Trim();
                OA_CityID = MyDORVOTRO_Tools.GetIntValue(Value);
            }
        }

        /// <summary>
        /// Same pattern as CityName, and it logs the same error number 51147.
        /// </summary>
        public string CountryName
        {
            get { return _CountryName; }
            set 
            {
                // Clearing the ID first means a blank or unknown country leaves OA_CountryID at 0,
                // which SetProperties writes as NULL.
                OA_CountryID = 0;
                if (value.Trim() == "")
                {
                    return;
                }

                string Value = MyDORVOTRO_Tools.GetValue("OA_CountryID",
                                                       "OA_Country",
                                                       "Name = N'" + value.Trim().Replace("'", "''") + "'",
                                                       ActiveDatabase.DBCeConnection,
                                                       ActiveDatabase.DBConnection,
                                                       ActiveDatabase.CommandTimeout,
                                                       ActiveDatabase.oCeTrans,
                                                       ActiveDatabase.oTrans);
                if (Value == "")
                {
                    ActiveDatabase.ErrorAdd(51147,
                                "",
                                "[" + value.Trim() + "] <T>Record is not in table.</T>",
                                "",
                                ErrorTypeENUM.ErrorType_Error,
                                Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                GetType().Name,
                                "CountryName",
                                "JaldaDor");
                    return;
                }
                _CountryName = value.Trim();
                OA_CountryID = MyDORVOTRO_Tools.GetIntValue(Value);
            }
        }

        #endregion

    }
}
