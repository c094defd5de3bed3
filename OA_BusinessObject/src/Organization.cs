/*
 * Loads, edits, saves and deletes one debitor/creditor record in OA_DebitorCreditor, together with
 * its bank accounts, addresses and phones. It also returns filtered, sorted and paged lists from
 * ViewOA_Organizations. A caller first loads state with Get, GetByID, AddNew or Duplicate, which
 * fill the public fields and nine parallel DataTables through GetProperties. The caller then edits
 * the fields and the three child view tables and calls Update, or calls Delete instead. Update
 * copies the fields into the main row, mirrors the edited views into the writable child tables,
 * checks permissions and rules, and saves everything inside one transaction. Lookups and error
 * reporting go through the DataBase held in ActiveDatabase, and most failures come back as
 * ActiveDatabase.ErrorAdd entries plus a false return.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using GalmeBex;
using System.Runtime.InteropServices;
using System.IO;

namespace OA_BusinessObject
{
    /// <summary>
    /// CheckProperties accepts only the range -1 to 2, and ChecEnums accepts only these four named
    /// values. GetProperties reads the VATType column back as an integer and casts it to this enum.
    /// Setting IsForeigner to true forces ZeroRate.
    /// </summary>
    public enum VATTypeENUM { Undefined = -1, Standard = 0, ZeroRate = 1, Untaxed = 2 };
    /// <summary>
    /// ComVisible exposes the public members of this class to COM clients as well as to .NET
    /// callers.
    /// </summary>
    [ComVisible(true)]
    public class Organization : IDisposable
    {
        #region private and public variables
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private Tools MyTools = new Tools();
        /// <summary>
        /// Stays null until a load, list or delete method assigns it. The property setters and
        /// Update use it for lookups and error logging, so calling them on a fresh instance fails
        /// with a NullReferenceException.
        /// </summary>
        private DataBase ActiveDatabase;

        /// <summary>
        /// Set to Update by a normal load, to Insert by AddNew and Duplicate, and to Delete by the
        /// delete path. Update passes it on to the permission checks and to the save routine, where
        /// it decides whether a row is inserted or updated.
        /// </summary>
        public ActionTypeENUM UpdateAction;
        /// <summary>
        /// Row 0 holds the stored record. GetProperties copies this row into the public fields, and
        /// SetProperties writes the fields back into the same row before saving.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();
        private int _ID;
        public string Code;
        private string _RegisterParentAccount;
        /// <summary>
        /// Kept as a pair with _RegisterParentAccount. Each of the two property setters looks up
        /// the other value in OA_Accounts, so the ID and the account text stay matched.
        /// </summary>
        private int _OA_AccountsID;
        private string _Name;
        public VATTypeENUM VATType;
        private string _DebitorCreditorGroup;
        private string _SalePriceType;
        private string _CityName;
        private string _CountryName;
        private int _OA_SalePriceTypesID;

        /// <summary>
        /// SetProperties stores zero or negative values in these IDs as database NULL rather than
        /// as the number.
        /// </summary>
        public Int32 OA_DebitorCreditorGroupID;
        public Int32 OA_CityID;
        public Int32 OA_CountryID;
        public string Address;
        private Boolean _IsForeigner;
        public string Zip;
        public string SWIFT_Code;
        public string FirstPerson;
        public string SecondPerson;
        public string TreasuryCode;
        public string Comment;

        /// <summary>
        /// These lookup objects are reused by the column-change handlers so they can turn a typed
        /// ID, name or bank code into the matching fields of a row.
        /// </summary>
        private City MyCity = new City();
        private Country MyCountry = new Country();
        private Banks MyBanks = new Banks();

        /// <summary>
        /// Each child collection has two tables. The View table is the one callers edit, and it
        /// carries display columns such as City or Bank name. The DataTable is the writable table
        /// row set, which the Fill_ methods rebuild from the view before a save.
        /// </summary>
        public DataTable OrganizationBankAccountsView = new DataTable();
        public DataTable OrganizationBankAccountsDataTable = new DataTable();
        public DataTable OrganizationAddressesView = new DataTable();
        public DataTable OrganizationAddressesDataTable = new DataTable();
        public DataTable OrganizationPhonesView = new DataTable();
        public DataTable OrganizationPhonesDataTable = new DataTable();
        /// <summary>
        /// Filled only when ListFillData runs with GetRelatedTableInfo set. It then holds copies of
        /// the list plus the three child views.
        /// </summary>
        public DataSet ListDataSet;
        #endregion

        #region ReisterClass elements
        /// <summary>
        /// Standard dispose pattern. There is no finalizer, so the GC.SuppressFinalize call only
        /// matters for a subclass that adds one.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this); // Instructs the garbage collector not to call the object's Finalize method.
        }
        protected virtual void Dispose(bool disposing)
        {
            // Cleanup
            if (disposing)
            {
                // GetProperties attached handlers to the bank account and address views. They are
                // detached here before the references are dropped, so the tables no longer call
                // back into this object.
                if (OrganizationBankAccountsView != null)
                {
                    OrganizationBankAccountsView.ColumnChanging -= OnColumnBankAccountsChanging;
                    OrganizationAddressesView.ColumnChanging -= OnColumnAddressChanging;
                }

                WorkingDataTableForList = null;
                WorkingDataTable = null;
                WorkingDataTableSQ = null;
                DataTableForCheckProps = null;
                OrganizationBankAccountsView = null;
                OrganizationBankAccountsDataTable = null;
                OrganizationAddressesView = null;
                OrganizationAddressesDataTable = null;
                OrganizationPhonesView = null;
                OrganizationPhonesDataTable = null;
                ListDataSet = null;

                // The helper and lookup objects own resources of their own and are disposed here
                // together with this object.
                MyTools.Dispose();
                MyORIS_Tools.Dispose();
                MyCity.Dispose();
                MyCountry.Dispose();
                MyBanks.Dispose();
            }
        }
        #endregion

        #region public properties
        /// <summary>
        /// Setting this property looks up OA_AccountsID for the given account text. Single quotes
        /// are doubled before the text goes into the SQL literal, so O'Brien becomes N'O''Brien'.
        /// When a non-blank value matches no row, the ID ends up 0 and an error is logged that
        /// names the value.
        /// </summary>
        public string RegisterParentAccount
        {
            get { return _RegisterParentAccount; }
            set
            {
                _RegisterParentAccount = value;
                _OA_AccountsID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + (value == null ? value : value.Replace("'", "''")) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans).ToString());
                if (_OA_AccountsID == 0 && value.Trim() != "")
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[RegisterParentAccount]=" + value, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                }
            }
        }
        /// <summary>
        /// Reverse of RegisterParentAccount. It fetches the account text for the given ID. An empty
        /// result for a non-zero ID means the account was not found, and an error is logged. The
        /// text then stays empty.
        /// </summary>
        public Int32 OA_AccountsID
        {
            get { return _OA_AccountsID; }
            set
            {
                _OA_AccountsID = value;
                _RegisterParentAccount = MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=N'" + value + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (_RegisterParentAccount == "" && value != 0)
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_AccountsID]=" + value, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                }
            }
        }
        public string Name
        {
            get { return _Name; }
            // Line breaks are removed so the name stays on one line. A null value throws on
            // Replace.
            set { _Name = value.Replace(Environment.NewLine, ""); }
        }
        /// <summary>
        /// Setting true also switches VATType to ZeroRate. Setting false leaves VATType as it is.
        /// GetProperties writes _IsForeigner directly, so loading a record never overrides the
        /// stored VAT type.
        /// </summary>
        public Boolean IsForeigner
        {
            get { return _IsForeigner; }
            set
            {
                _IsForeigner = value;
                if (_IsForeigner)
                {
                    VATType = VATTypeENUM.ZeroRate;
                }
            }
        }
        #endregion

        #region public functions to get data from database
        /// <summary>
        /// Wrapper around ListFillData without the related child tables. It returns a fresh table
        /// holding one page or a top-N slice of the organization view.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, Int32 SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", Int32 PageNumber = 0)
        {
            DataTable myDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref myDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber);
            return myDataTable;
        }

        /// <summary>
        /// Returns the value that ReadDataFromDatabase left in the first list descriptor. It is
        /// meaningful only after ListFillData or ListRefresh has run.
        /// </summary>
        public Int32 PageCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].PageCount;
                }
                return 0;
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
                return 0;
            }
        }


        /// <summary>
        /// The ForList arrays describe list reads. MySaveDataToDatabase and WorkingDataTable are
        /// the nine parallel slots for a single record. The SQ arrays are used after a save to read
        /// back the child keys the database assigned.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseSQ;
        private DataTable[] WorkingDataTableSQ;

        /// <summary>
        /// Builds the list descriptors and then delegates to ListRefresh. Slot 0 always reads the
        /// organization view. With GetRelatedTableInfo set, slots 1 to 3 read the bank account,
        /// address and phone views as read-only tables. This call also sets ActiveDatabase for
        /// later calls.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, Int32 SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", Boolean GetRelatedTableInfo = false, Int32 PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;

            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[4];
                WorkingDataTableForList = new DataTable[4];
            }
            else
            {
                MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
                WorkingDataTableForList = new DataTable[1];
            }
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            // ListRefresh overwrites this WHERE with the permission-filtered version, so the value
            // set here is only the starting point.
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;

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
            }
            return (ListRefresh(ref ListDataTable, Filter_String, SORT_String, GetRelatedTableInfo));
        }
        /// <summary>
        /// Can be called again after ListFillData to re-sort or re-filter with the same
        /// descriptors. The main filter is always rebuilt from Filter_String combined with the
        /// view's read permission. Any child filters are then derived from that result, so all four
        /// tables stay limited to the same set of organizations.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, Boolean GetRelatedTableInfo = false)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // Without read rights the WHERE becomes 1=2. No rows are returned, but the table keeps
            // its columns.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);
            }

            if (GetRelatedTableInfo)
            {
                // On the Compact edition the view definition text is loaded from OA_Views and
                // inlined as a derived table named after the view. The child filter then works
                // without a stored view. On full SQL Server the view is queried by name.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    string ViewDeclaration = MyORIS_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM (" + ViewDeclaration + ") AS " + ViewName + " " + MyORIS_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                    MySaveDataToDatabaseForList[2].WHERE_String = MySaveDataToDatabaseForList[3].WHERE_String = MySaveDataToDatabaseForList[1].WHERE_String;
                }
                else
                {
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName + " " + MyORIS_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                    MySaveDataToDatabaseForList[2].WHERE_String = MySaveDataToDatabaseForList[3].WHERE_String = MySaveDataToDatabaseForList[1].WHERE_String;
                }
                // All three child tables are sorted by the parent ID, so a parent's rows come out
                // grouped together.
                MySaveDataToDatabaseForList[1].ORDERBY_String = MySaveDataToDatabaseForList[2].ORDERBY_String = MySaveDataToDatabaseForList[3].ORDERBY_String = MyORIS_Tools.GlueORDERBY(IDFieldName);
            }

            // On failure the error is logged, and the read is run again with WHERE 1=2 and no
            // sort. This second read tries to hand back an empty table with the right columns. The
            // method then returns false.
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter,
                                                    ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter,
                                                    ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                // If the retry also failed, slot 0 may be unusable. The assignment is guarded so
                // the caller still gets false rather than an exception.
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { }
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
        /// Bundles copies of the list and the three child tables into a new DataSet. Because Copy
        /// duplicates the rows, changes made to ListDataSet do not reach the working tables.
        /// </summary>
        private void fillAdditionalFields(ref DataTable ListDataTable)
        {

            ListDataSet = new DataSet();
            ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[2].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[3].Copy());
        }
        #endregion
        #region public functions for synchronization
        /// <summary>
        /// Reloads the single row whose ID equals ID_Values into ListDataTable. Here ActiveDatabase
        /// and ViewName are the parameters, which hide the fields of the same names. The ID column
        /// passed on is the class's own IDFieldName.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, Int32 ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        #endregion
        #region public functions to get data
        /// <summary>
        /// Loads by code. GetProperties turns the code into the ID through a subquery and then
        /// fills every slot. It returns false when nothing is found or the read fails, and it logs
        /// the not-found case only when pIgnoreError is false.
        /// </summary>
        public bool Get(string pCodeNumber, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            Code = pCodeNumber;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, false, pIgnoreError);
        }
        /// <summary>
        /// Loads by numeric ID; this overload and GetByID do exactly the same thing.
        /// </summary>
        public bool Get(Int32 pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        public bool GetByID(Int32 pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        /// <summary>
        /// Central loader. It clears the fields except the lookup key, checks read permission, and
        /// fills the nine descriptors. It then reads all slots in one ReadDataFromDatabase call,
        /// wires the view tables to the handlers, and copies the main and view rows into the
        /// fields. Any insert, update or delete runs through here first, so the tables exist before
        /// Update or RealDelete touches them.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, Boolean GetnfoByID, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;
            // The key being searched by survives the clear. Loading by ID keeps _ID and blanks
            // Code, and loading by code keeps Code and zeroes _ID.
            ClearPublicVariables(GetnfoByID);
            // Without read permission the method returns false and logs nothing.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }
            // The arrays are created once and then reused by later loads. Update and RealDelete
            // index into them, so they must exist before those methods run.
            if (MySaveDataToDatabase == null)
            {
                MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[9];
                WorkingDataTable = new DataTable[9];
            }

            // The slot layout is fixed. Slot 0 is the main table, and slots 1 and 2 hold the bank
            // account table and view. Slots 3 and 4 hold the addresses, slots 5 and 6 the phones,
            // and slot 7 the organization view for display names. Update and RealDelete depend on
            // slots 1, 3 and 5 being the writable child tables.
            if (GetnfoByID)
            {
                MySaveDataToDatabase[0].TableName = TableName;
                MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
                // For AddNew _ID is 0, so every filter reads WHERE OA_DebitorCreditorID = 0.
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

                MySaveDataToDatabase[7].TableName = ViewName;
                MySaveDataToDatabase[7].ID_FieldName = IDFieldName;
                MySaveDataToDatabase[7].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
                MySaveDataToDatabase[7].TableIsNotForUpdate = true;

            }
            else
            {
                // Every child slot uses the parent's Code to find the parent ID through a
                // subquery. The code is trimmed and has its quotes doubled, so " A'1 " becomes
                // [Code]=N'A''1'.
                string myFilld_Str = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + TableName + " WHERE [Code]=N'" + MyORIS_Tools.GetStringValue(Code).Trim().Replace("'", "''") + "')";

                MySaveDataToDatabase[0].TableName = TableName;
                MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
                MySaveDataToDatabase[0].WHERE_String = "WHERE Code=N'" + MyORIS_Tools.GetStringValue(Code).Replace("'", "''") + "'";
                MySaveDataToDatabase[0].ViewForPermission = ViewName;

                MySaveDataToDatabase[1].TableName = "OA_DebitorCreditorBankAccounts";
                MySaveDataToDatabase[1].ID_FieldName = "OA_DebitorCreditorBankAccountsID";
                MySaveDataToDatabase[1].WHERE_String = myFilld_Str;
                MySaveDataToDatabase[1].ViewForPermission = "ViewOA_DebitorCreditorBankAccounts";

                MySaveDataToDatabase[2].TableName = "ViewOA_DebitorCreditorBankAccounts";
                MySaveDataToDatabase[2].ID_FieldName = "OA_DebitorCreditorBankAccountsID";
                MySaveDataToDatabase[2].WHERE_String = myFilld_Str;
                MySaveDataToDatabase[2].TableIsNotForUpdate = true;

                MySaveDataToDatabase[3].TableName = "OA_DebitorCreditorAddresses";
                MySaveDataToDatabase[3].ID_FieldName = "OA_DebitorCreditorAddressesID";
                MySaveDataToDatabase[3].WHERE_String = myFilld_Str;
                MySaveDataToDatabase[3].ViewForPermission = "ViewOA_DebitorCreditorAddresses";

                MySaveDataToDatabase[4].TableName = "ViewOA_DebitorCreditorAddresses";
                MySaveDataToDatabase[4].ID_FieldName = "OA_DebitorCreditorAddressesID";
                MySaveDataToDatabase[4].WHERE_String = myFilld_Str;
                MySaveDataToDatabase[4].TableIsNotForUpdate = true;

                MySaveDataToDatabase[5].TableName = "OA_DebitorCreditorPhones";
                MySaveDataToDatabase[5].ID_FieldName = "OA_DebitorCreditorPhonesID";
                MySaveDataToDatabase[5].WHERE_String = myFilld_Str;
                MySaveDataToDatabase[5].ViewForPermission = "ViewOA_DebitorCreditorPhones";

                MySaveDataToDatabase[6].TableName = "ViewOA_DebitorCreditorPhones";
                MySaveDataToDatabase[6].ID_FieldName = "OA_DebitorCreditorPhonesID";
                MySaveDataToDatabase[6].WHERE_String = myFilld_Str;
                MySaveDataToDatabase[6].TableIsNotForUpdate = true;

                MySaveDataToDatabase[7].TableName = ViewName;
                MySaveDataToDatabase[7].ID_FieldName = IDFieldName;
                // The view exposes the code under the column name [Identification code], so slot 7
                // filters on that column.
                MySaveDataToDatabase[7].WHERE_String = "WHERE [" + ViewName + "].[Identification code]=N'" + MyORIS_Tools.GetStringValue(Code).Replace("'", "''") + "'";
                MySaveDataToDatabase[7].TableIsNotForUpdate = true;

            }
            // Slot 8 is always read-only. It gets a query only on insert, where it reads the
            // highest existing ID in order to propose a new code.
            MySaveDataToDatabase[8].TableIsNotForUpdate = true;
            if (pUpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                MySaveDataToDatabase[8].TableName = TableName;
                MySaveDataToDatabase[8].ID_FieldName = IDFieldName;
                MySaveDataToDatabase[8].SQL_SELECT_String = "SELECT MAX(" + IDFieldName + ") FROM " + TableName;
                MySaveDataToDatabase[8].TableIsNotForUpdate = true;
            }


            // For an enum backed by int, GetHashCode returns the underlying number, so the action
            // is passed on as its integer value.
            if (!MyORIS_Tools.ReadDataFromDatabase(UpdateAction.GetHashCode(), MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            OrganizationBankAccountsDataTable = WorkingDataTable[1];
            OrganizationBankAccountsView = WorkingDataTable[2];
            OrganizationAddressesDataTable = WorkingDataTable[3];
            OrganizationAddressesView = WorkingDataTable[4];
            OrganizationPhonesDataTable = WorkingDataTable[5];
            OrganizationPhonesView = WorkingDataTable[6];

            // From here on, edits to the bank account and address views run the lookup handlers
            // below. The phone view has no handler.
            OrganizationBankAccountsView.ColumnChanging += OnColumnBankAccountsChanging;
            OrganizationAddressesView.ColumnChanging += OnColumnAddressChanging;


            // An update or delete that finds no main row fails here. An insert is allowed to
            // continue with an empty main table.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051, "", GetnfoByID ? IDFieldName + " = " + _ID : "Code=" + MyORIS_Tools.GetStringValue(Code), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                }
                return false;
            }
            if (DataTable_.Rows.Count >= 0)
            {
                // Backing fields are used for IsForeigner and the account ID so that loading does
                // not reset VATType or start database lookups. Name goes through its property, so
                // stored line breaks are removed.
                _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                Code = DataTable_.Rows[0]["Code"].ToString().Trim();
                Name = DataTable_.Rows[0]["Name"].ToString().Trim();
                OA_DebitorCreditorGroupID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_DebitorCreditorGroupID"].ToString().Trim());
                _OA_SalePriceTypesID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_SalePriceTypesID"].ToString().Trim());
                OA_CityID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_CityID"].ToString().Trim());
                OA_CountryID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_CountryID"].ToString().Trim());
                _OA_AccountsID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_AccountsID"].ToString().Trim());
                Address = DataTable_.Rows[0]["Address"].ToString().Trim();
                Zip = DataTable_.Rows[0]["Zip"].ToString().Trim();
                _IsForeigner = MyORIS_Tools.GetBooleanValue(DataTable_.Rows[0]["IsForeigner"].ToString().Trim());
                SWIFT_Code = DataTable_.Rows[0]["SWIFT_Code"].ToString().Trim();
                FirstPerson = DataTable_.Rows[0]["FirstPerson"].ToString().Trim();
                SecondPerson = DataTable_.Rows[0]["SecondPerson"].ToString().Trim();
                TreasuryCode = DataTable_.Rows[0]["TreasuryCode"].ToString().Trim();
                {
                    Comment = DataTable_.Rows[0]["Comment"].ToString().Trim();
                }

                // The cast accepts any integer. A stored value outside the enum is kept here and
                // rejected later by ChecEnums when the record is saved.
                VATType = (VATTypeENUM)MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["VATType"].ToString());
            }

            // Display names come from the view row. If the view returns no row, they keep the
            // empty values set by ClearPublicVariables.
            if (WorkingDataTable[7].Rows.Count != 0)
            {
                _DebitorCreditorGroup = MyORIS_Tools.GetStringValue(WorkingDataTable[7].Rows[0]["Group"].ToString().Trim());
                _SalePriceType = MyORIS_Tools.GetStringValue(WorkingDataTable[7].Rows[0]["Sale price type"].ToString().Trim());
                _CityName = MyORIS_Tools.GetStringValue(WorkingDataTable[7].Rows[0]["City"].ToString().Trim());
                _CountryName = MyORIS_Tools.GetStringValue(WorkingDataTable[7].Rows[0]["Country"].ToString().Trim());
                _RegisterParentAccount = MyORIS_Tools.GetStringValue(WorkingDataTable[7].Rows[0]["Register parent account"].ToString().Trim());
            }

            // The proposed code is the highest ID plus one. If MAX returns 41, Code becomes "42".
            // The value comes from the ID column, not from existing codes.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert && WorkingDataTable[8].Rows.Count > 0)
            {
                Code = (MyORIS_Tools.GetIntValue(WorkingDataTable[8].Rows[0][0].ToString()) + 1).ToString();
            }
            return true;
        }
        /// <summary>
        /// Prepares a blank record for insertion. With _ID 0 every slot reads empty tables, and
        /// Code is taken from MAX ID + 1.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            _ID = 0;
            return GetProperties(ActionTypeENUM.ActionType_Insert, true);
        }

        /// <summary>
        /// Loads the source record, then turns it into an unsaved copy. With _ID zero and the
        /// action set to Insert, Update stores a new parent. Clearing every child ID makes Fill_
        /// drop all the old writable rows and add each view row as new.
        /// </summary>
        public bool Duplicate(DataBase pActiveDataBase, Int32 pID)
        {
            ActiveDatabase = pActiveDataBase;
            _ID = pID;
            if (!GetProperties(ActionTypeENUM.ActionType_Update, true))
            {
                return false;
            }
            _ID = 0;
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearIDs(OrganizationBankAccountsDataTable, "OA_DebitorCreditorBankAccountsID");
            ClearIDs(OrganizationBankAccountsView, "OA_DebitorCreditorBankAccountsID");
            ClearIDs(OrganizationAddressesDataTable, "OA_DebitorCreditorAddressesID");
            ClearIDs(OrganizationAddressesView, "OA_DebitorCreditorAddressesID");
            ClearIDs(OrganizationPhonesDataTable, "OA_DebitorCreditorPhonesID");
            ClearIDs(OrganizationPhonesView, "OA_DebitorCreditorPhonesID");

            return true;
        }

        /// <summary>
        /// Sets the ID column of every row to NULL. AcceptChanges then makes that state the
        /// unchanged baseline before the Fill_ methods run.
        /// </summary>
        private void ClearIDs(DataTable RelatedDT, string IDFieldNameInRelatedDT)
        {
            foreach (DataRow DataRow_ in RelatedDT.Rows)
            {
                DataRow_[IDFieldNameInRelatedDT] = DBNull.Value;
            }
            RelatedDT.AcceptChanges();
        }
        /// <summary>
        /// Cleans public varible before a new record is taken
        /// </summary>
        private void ClearPublicVariables(Boolean GetValueByID)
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
            OA_DebitorCreditorGroupID = 0;
            _DebitorCreditorGroup = "";
            _OA_SalePriceTypesID = 0;
            _SalePriceType = "";
            OA_CityID = 0;
            _CityName = "";
            OA_CountryID = 0;
            _CountryName = "";
            Address = "";
            Zip = "";
            _IsForeigner = false;

            SWIFT_Code = "";
            FirstPerson = "";
            SecondPerson = "";
            TreasuryCode = "";

            Comment = "";
            VATType = VATTypeENUM.Standard;

            _OA_AccountsID = 0;
            _RegisterParentAccount = "";
        }

        /// <summary>
        /// writes public parameters to data table
        /// </summary>
        private bool SetProperties()
        {
            if (DataTable_.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51146, "", RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_.Rows[0]["Code"] = Code;
            DataTable_.Rows[0]["Name"] = Name;
            DataTable_.Rows[0]["IsPerson"] = 0;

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
            if (_OA_AccountsID == 0)
            {
                DataTable_.Rows[0]["OA_AccountsID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_AccountsID"] = _OA_AccountsID;
            }

            DataTable_.Rows[0]["Address"] = Address;
            DataTable_.Rows[0]["Zip"] = Zip;
            DataTable_.Rows[0]["IsForeigner"] = _IsForeigner;

            DataTable_.Rows[0]["SWIFT_Code"] = SWIFT_Code;
            DataTable_.Rows[0]["FirstPerson"] = FirstPerson;
            DataTable_.Rows[0]["SecondPerson"] = SecondPerson;
            DataTable_.Rows[0]["TreasuryCode"] = TreasuryCode;

            DataTable_.Rows[0]["Comment"] = Comment;
            DataTable_.Rows[0]["VATType"] = VATType;
            return true;
        }

        /// <summary>
        /// saves public parameters to database
        /// </summary>
        public bool Update()
        {
            if (!SetProperties())
            {
                return false;
            }

            // IsActionEnable can return a permission filter by reference into the slot descriptor,
            // which the save routine later receives through MySaveDataToDatabase.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            if (!CheckProperties(UpdateAction))
            {
                return false;
            }
            // The mirror has to run before the child permission checks, because those checks
            // receive the writable child tables in their final state.
            Fill_OrganizationBankAccountsDataTable("OA_DebitorCreditorBankAccountsID");
            Fill_OrganizationAddressesDataTable("OA_DebitorCreditorAddressesID");
            Fill_OrganizationPhonesDataTable("OA_DebitorCreditorPhonesID");

            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_DebitorCreditorBankAccounts", "OA_DebitorCreditorBankAccounts", ref MySaveDataToDatabase[1].PermissionWHERE_String, OrganizationBankAccountsDataTable))
            {
                return false;
            }
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_DebitorCreditorAddresses", "OA_DebitorCreditorAddresses", ref MySaveDataToDatabase[3].PermissionWHERE_String, OrganizationAddressesDataTable))
            {
                return false;
            }
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_DebitorCreditorPhones", "OA_DebitorCreditorPhones", ref MySaveDataToDatabase[5].PermissionWHERE_String, OrganizationPhonesDataTable))
            {
                return false;
            }

            // DB_BeginTransaction sets IsExternalDBTransaction by reference. The same flag is
            // passed to the rollback or commit below, so both act on the transaction state this
            // call recorded.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            Boolean Resoult = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                                    ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (!Resoult)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo", 0);
                return false;
            }
            // The re-read below happens after the commit. If it fails, the method returns false
            // even though the record is already stored.
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // After an insert the main row holds the key the database assigned, so _ID is
            // refreshed from that row.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());


            // Reads all child rows of the saved parent from the three writable tables. Their IDs
            // are then copied into the view rows, so a later Update matches them instead of adding
            // them again.
            MySaveDataToDatabaseSQ = new ORIS_Tools.SaveDataToDatabasestruct[3];
            WorkingDataTableSQ = new DataTable[3];
            MySaveDataToDatabaseSQ[0].TableName = MySaveDataToDatabase[1].TableName;
            MySaveDataToDatabaseSQ[0].ID_FieldName = MySaveDataToDatabase[1].ID_FieldName;
            MySaveDataToDatabaseSQ[0].WHERE_String = "[OA_DebitorCreditorID]=" + _ID;

            MySaveDataToDatabaseSQ[1].TableName = MySaveDataToDatabase[3].TableName;
            MySaveDataToDatabaseSQ[1].ID_FieldName = MySaveDataToDatabase[3].ID_FieldName;
            MySaveDataToDatabaseSQ[1].WHERE_String = "[OA_DebitorCreditorID]=" + _ID;

            MySaveDataToDatabaseSQ[2].TableName = MySaveDataToDatabase[5].TableName;
            MySaveDataToDatabaseSQ[2].ID_FieldName = MySaveDataToDatabase[5].ID_FieldName;
            MySaveDataToDatabaseSQ[2].WHERE_String = "[OA_DebitorCreditorID]=" + _ID;

            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabaseSQ, WorkingDataTableSQ, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            CopyTables(WorkingDataTableSQ[0], OrganizationBankAccountsView, "OA_DebitorCreditorBankAccountsID");
            CopyTables(WorkingDataTableSQ[1], OrganizationAddressesView, "OA_DebitorCreditorAddressesID");
            CopyTables(WorkingDataTableSQ[2], OrganizationPhonesView, "OA_DebitorCreditorPhonesID");
            return true;
        }

        /// <summary>
        /// Rows are matched on SequenceNumber, which the Fill_ methods set to position + 1 in both
        /// tables. If view row 2 has SequenceNumber 2 and the stored row with SequenceNumber 2 has
        /// ID 15, then view row 2 gets ID 15. Rows with no match keep their old ID.
        /// </summary>
        private void CopyTables(DataTable SourceTable, DataTable DestTable, string IDFieldName)
        {
            for (int i = 0; i < DestTable.Rows.Count; i++)
            {
                Int32 row = MyORIS_Tools.FindInDataTable(SourceTable, "SequenceNumber", DestTable.Rows[i]["SequenceNumber"].ToString());
                if (row != -1)
                {
                    DestTable.Rows[i][IDFieldName] = SourceTable.Rows[row][IDFieldName];
                }
            }
            DestTable.AcceptChanges();
        }
        /// <summary>
        /// deletes record
        /// </summary>
        public bool Delete(string pCodeNumber, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            Code = pCodeNumber;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, false, pIgnoreError))
            {
                return false;
            };
            return RealDelete();
        }
        public bool Delete(Int32 pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError))
            {
                return false;
            };
            return RealDelete();
        }
        /// <summary>
        /// All four tables are checked for delete permission first. CheckProperties then blocks the
        /// delete while accounts still point at this record. The parent and its children are then
        /// saved in one transaction, with a rollback and a logged error if the save fails.
        /// </summary>
        private bool RealDelete()
        {
            UpdateAction = ActionTypeENUM.ActionType_Delete;

            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_DebitorCreditorBankAccounts", "OA_DebitorCreditorBankAccounts", ref MySaveDataToDatabase[1].PermissionWHERE_String, OrganizationBankAccountsDataTable))
            {
                return false;
            }
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_DebitorCreditorAddresses", "OA_DebitorCreditorAddresses", ref MySaveDataToDatabase[3].PermissionWHERE_String, OrganizationAddressesDataTable))
            {
                return false;
            }
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_DebitorCreditorPhones", "OA_DebitorCreditorPhones", ref MySaveDataToDatabase[5].PermissionWHERE_String, OrganizationPhonesDataTable))
            {
                return false;
            }

            if (!CheckProperties(UpdateAction))
            {
                return false;
            }

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            Boolean Resoult = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                                    ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (!Resoult)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

        /// <summary>
        /// makes one line text, describing current record
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + " [" + Code + "]\n";
        }

        /// <summary>
        /// controls if public parameters fulfill requirements to be saved to database
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError())
            {
                return false;
            }
            if (!ChecEnums()) { return false; }

            // In an evaluation copy at most 30 records are allowed. With 30 stored, an insert is
            // refused but an update passes. With 31 stored, both are refused. Deletes are not
            // limited.
            if (ActiveDatabase.EvaluationCopy)
            {
                if (UpdateAction != ActionTypeENUM.ActionType_Delete)
                {
                    Int32 RecordsCount = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT COUNT(*) FROM OA_DebitorCreditor", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    if ((UpdateAction == ActionTypeENUM.ActionType_Insert && RecordsCount >= 30) || (UpdateAction == ActionTypeENUM.ActionType_Update && RecordsCount > 30))
                    {
                        ActiveDatabase.ErrorAdd(51205, "", "<T>You have reached the maximum number of Debitor/Creditor allowed.</T> (30)", "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                        return false;
                    }
                }
            }

            // A delete is refused while OA_Accounts rows reference this record. The message lists
            // them as "[A],[B]" after the trailing comma is cut. If the check query itself fails,
            // the method returns true and the delete goes ahead. The local arrays hide the fields
            // of the same names.
            if (UpdateAction == ActionTypeENUM.ActionType_Delete)
            {
                ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[2];
                DataTable[] WorkingDataTable = new DataTable[2];
                MySaveDataToDatabase[0].SQL_SELECT_String = "SELECT [Account] FROM [OA_Accounts] WHERE [OA_DebitorCreditorID]=" + ID;
                MySaveDataToDatabase[1].SQL_SELECT_String = "SELECT [Code],[Name] FROM [OA_DebitorCreditor] WHERE [OA_DebitorCreditorID]=" + ID;

                if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
                {
                    string Str = "";
                    if (WorkingDataTable[0].Rows.Count != 0)
                    {
                        Str += "<T>Account</T> ";
                        foreach (DataRow DataRow_ in WorkingDataTable[0].Rows)
                        {
                            Str += "[" + DataRow_["Account"].ToString() + "],";
                        }
                        Str = Str.Substring(0, Str.Length - 1);
                    }
                    if (Str != "" && WorkingDataTable[1].Rows.Count != 0)
                    {
                        ActiveDatabase.ErrorAdd(51251, "", "ID [" + ID.ToString() + "] <T>Code</T> [" + WorkingDataTable[1].Rows[0]["Code"].ToString() + "] <T>Name</T> [" + WorkingDataTable[1].Rows[0]["Name"].ToString() + "]\n\n" + Str, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                        WorkingDataTable = null;
                        return false;
                    }
                    WorkingDataTable = null;
                    return true;
                }
                return true;
            }
            // Accepts VAT types -1 to 2 only. Delete has already returned above, so only inserts
            // and updates reach this check.
            if ((VATType < VATTypeENUM.Undefined) || (VATType > VATTypeENUM.Untaxed))
            {
                ActiveDatabase.ErrorAdd(51218, "", "VATType=" + (int)VATType + ". <T>Valid values</T>: <T>Undefined</T> = -1, <T>Standard</T> = 0, <T>ZeroRate</T> = 1, <T>Untaxed</T> = 2", "", ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }
            if (UpdateAction != ActionTypeENUM.ActionType_Delete && Code.Trim() == "")
            {
                ActiveDatabase.ErrorAdd(51137, "", "<T>Name</T>[" + Name + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Enum.IsDefined accepts only the declared values, so a cast such as (VATTypeENUM)7 is
        /// rejected. The message lists the valid names.
        /// </summary>
        private bool ChecEnums()
        {
            string Error = "";
            if (!Enum.IsDefined(typeof(VATTypeENUM), VATType)) { Error += "<T>Type</T> [" + VATType + "] <> " + MyTools.GetEnumAllValueNames("VATTypeENUM"); }

            if (Error != "")
            {
                ActiveDatabase.ErrorAdd(51056, "", Error + "\n" + RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }
        #endregion

        #region public functions to manage OrganizationBankAccounts
        /// <summary>
        /// With 0 it returns the live view table itself, so edits to it change the record being
        /// edited. With a positive ID it returns a copy of the matching rows. When no row matches,
        /// CopyToDataTable throws, the error is swallowed, and an empty table is returned. A
        /// negative ID also gives an empty table.
        /// </summary>
        public DataTable GetDataTableOrganizationBankAccounts(Int32 OA_OrganizationBankAccountsID = 0)
        {
            DataTable myDataTable = new DataTable();
            if (OA_OrganizationBankAccountsID == 0)
            {
                myDataTable = OrganizationBankAccountsView;
            }
            else if (OA_OrganizationBankAccountsID > 0)
            {
                try
                {
                    return OrganizationBankAccountsView.Select("[OA_DebitorCreditorBankAccountsID]='" + OA_OrganizationBankAccountsID.ToString() + "'").CopyToDataTable();
                }
                catch
                { }
            }
            return myDataTable;
        }
        #endregion
        #region public functions to manage OrganizationAddresses
        /// <summary>
        /// Works like the bank account version. An ID of 0 returns the live view, and a positive ID
        /// returns a copy of the matching rows or an empty table.
        /// </summary>
        public DataTable GetDataTableOrganizationAddresses(Int32 OA_OrganizationAddressesID = 0)
        {
            DataTable myDataTable = new DataTable();
            if (OA_OrganizationAddressesID == 0)
            {
                myDataTable = OrganizationAddressesView;
            }
            else if (OA_OrganizationAddressesID > 0)
            {
                try
                {
                    myDataTable = OrganizationAddressesView.Select("[OA_DebitorCreditorAddressesID]='" + OA_OrganizationAddressesID.ToString() + "'").CopyToDataTable();
                }
                catch
                { }
            }
            return myDataTable;
        }
        #endregion
        #region public functions to manage OrganizationPhones
        /// <summary>
        /// Works like the bank account version, applied to phone rows.
        /// </summary>
        public DataTable GetDataTableOrganizationPhones(Int32 lOA_OrganizationPhonesID = 0)
        {
            DataTable myDataTable = new DataTable();
            if (lOA_OrganizationPhonesID == 0)
            {
                myDataTable = OrganizationPhonesView;
            }
            else if (lOA_OrganizationPhonesID > 0)
            {
                try
                {
                    return OrganizationPhonesView.Select("[OA_DebitorCreditorPhonesID]='" + lOA_OrganizationPhonesID.ToString() + "'").CopyToDataTable();
                }
                catch
                { }
            }
            return myDataTable;
        }
        #endregion

        #region functions to synchronizing Service Provider


        /// <summary>
        /// Makes the writable bank account table match the edited view. The first pass walks
        /// backwards and deletes writable rows that have no ID or whose ID is missing from the
        /// view, then AcceptChanges drops them. The second pass updates the matching row or adds a
        /// new one for each view row. It also numbers both tables 1, 2, 3 in view order, which
        /// CopyTables later relies on.
        /// </summary>
        public void Fill_OrganizationBankAccountsDataTable(string RelTableIdFieldName)
        {
            DataRow MyDataRow;

            // Walking from the end means a removed row does not shift the rows still to be
            // visited.
            for (int i = OrganizationBankAccountsDataTable.Rows.Count - 1; i >= 0; i--)
            {
                if (MyORIS_Tools.GetIntValue(OrganizationBankAccountsDataTable.Rows[i][RelTableIdFieldName].ToString()) == 0)
                {
                    OrganizationBankAccountsDataTable.Rows[i].Delete();
                }
                else if (MyORIS_Tools.FindInDataTable(OrganizationBankAccountsView, RelTableIdFieldName, OrganizationBankAccountsDataTable.Rows[i][RelTableIdFieldName].ToString()) == -1)
                {
                    OrganizationBankAccountsDataTable.Rows[i].Delete();
                }
            }
            OrganizationBankAccountsDataTable.AcceptChanges();

            Boolean AddNew = false;
            for (int i = 0; i < OrganizationBankAccountsView.Rows.Count; i++)
            {
                AddNew = false;
                int Row = -1;
                if (MyORIS_Tools.GetIntValue(OrganizationBankAccountsView.Rows[i][RelTableIdFieldName].ToString()) > 0)
                {
                    Row = MyORIS_Tools.FindInDataTable(OrganizationBankAccountsDataTable, RelTableIdFieldName, OrganizationBankAccountsView.Rows[i][RelTableIdFieldName].ToString());
                }
                if (Row == -1)
                {
                    AddNew = true;
                }


                if (AddNew)
                {
                    MyDataRow = OrganizationBankAccountsDataTable.NewRow();
                }
                else
                {
                    MyDataRow = OrganizationBankAccountsDataTable.Rows[Row];
                }
                MyDataRow["Account"] = OrganizationBankAccountsView.Rows[i]["Account"];
                MyDataRow["OA_BanksID"] = OrganizationBankAccountsView.Rows[i]["OA_BanksID"];
                MyDataRow["Comment"] = OrganizationBankAccountsView.Rows[i]["Comment"];
                OrganizationBankAccountsView.Rows[i]["SequenceNumber"] = i + 1;
                MyDataRow["SequenceNumber"] = i + 1;

                if (AddNew)
                {
                    OrganizationBankAccountsDataTable.Rows.Add(MyDataRow);
                }

            }

            OrganizationBankAccountsDataTable.AcceptChanges();
        }
        /// <summary>
        /// Works like the bank account mirror, but for addresses. City and country IDs of zero or
        /// less are stored as NULL rather than as 0.
        /// </summary>
        public void Fill_OrganizationAddressesDataTable(string RelTableIdFieldName)
        {
            DataRow MyDataRow;

            for (int i = OrganizationAddressesDataTable.Rows.Count - 1; i >= 0; i--)
            {
                if (MyORIS_Tools.GetIntValue(OrganizationAddressesDataTable.Rows[i][RelTableIdFieldName].ToString()) == 0)
                {
                    OrganizationAddressesDataTable.Rows[i].Delete();
                }
                else if (MyORIS_Tools.FindInDataTable(OrganizationAddressesView, RelTableIdFieldName, OrganizationAddressesDataTable.Rows[i][RelTableIdFieldName].ToString()) == -1)
                {
                    OrganizationAddressesDataTable.Rows[i].Delete();
                }
            }
            OrganizationAddressesDataTable.AcceptChanges();

            Boolean AddNew = false;
            for (int i = 0; i < OrganizationAddressesView.Rows.Count; i++)
            {
                AddNew = false;
                int Row = -1;
                if (MyORIS_Tools.GetIntValue(OrganizationAddressesView.Rows[i][RelTableIdFieldName].ToString()) > 0)
                {
                    Row = MyORIS_Tools.FindInDataTable(OrganizationAddressesDataTable, RelTableIdFieldName, OrganizationAddressesView.Rows[i][RelTableIdFieldName].ToString());
                }
                if (Row == -1)
                {
                    AddNew = true;
                }


                if (AddNew)
                {
                    MyDataRow = OrganizationAddressesDataTable.NewRow();
                }
                else
                {
                    MyDataRow = OrganizationAddressesDataTable.Rows[Row];
                }
                MyDataRow["Address"] = OrganizationAddressesView.Rows[i]["Address"];
                MyDataRow["Comment"] = OrganizationAddressesView.Rows[i]["Comment"];
                if (MyORIS_Tools.GetIntValue(OrganizationAddressesView.Rows[i]["OA_CityID"].ToString()) > 0)
                {
                    MyDataRow["OA_CityID"] = OrganizationAddressesView.Rows[i]["OA_CityID"];
                }
                else
                {
                    MyDataRow["OA_CityID"] = DBNull.Value;
                }
                if (MyORIS_Tools.GetIntValue(OrganizationAddressesView.Rows[i]["OA_CountryID"].ToString()) > 0)
                {
                    MyDataRow["OA_CountryID"] = OrganizationAddressesView.Rows[i]["OA_CountryID"];
                }
                else
                {
                    MyDataRow["OA_CountryID"] = DBNull.Value;
                }
                MyDataRow["Zip"] = OrganizationAddressesView.Rows[i]["Zip"];
                OrganizationAddressesView.Rows[i]["SequenceNumber"] = i + 1;
                MyDataRow["SequenceNumber"] = i + 1;

                if (AddNew)
                {
                    OrganizationAddressesDataTable.Rows.Add(MyDataRow);
                }

            }

            OrganizationAddressesDataTable.AcceptChanges();
        }

        /// <summary>
        /// Works like the bank account mirror, but copies Phone and Comment for each row.
        /// </summary>
        public void Fill_OrganizationPhonesDataTable(string RelTableIdFieldName)
        {
            DataRow MyDataRow;

            for (int i = OrganizationPhonesDataTable.Rows.Count - 1; i >= 0; i--)
            {
                if (MyORIS_Tools.GetIntValue(OrganizationPhonesDataTable.Rows[i][RelTableIdFieldName].ToString()) == 0)
                {
                    OrganizationPhonesDataTable.Rows[i].Delete();
                }
                else if (MyORIS_Tools.FindInDataTable(OrganizationPhonesView, RelTableIdFieldName, OrganizationPhonesDataTable.Rows[i][RelTableIdFieldName].ToString()) == -1)
                {
                    OrganizationPhonesDataTable.Rows[i].Delete();
                }
            }
            OrganizationPhonesDataTable.AcceptChanges();

            Boolean AddNew = false;
            for (int i = 0; i < OrganizationPhonesView.Rows.Count; i++)
            {
                AddNew = false;
                int Row = -1;
                if (MyORIS_Tools.GetIntValue(OrganizationPhonesView.Rows[i][RelTableIdFieldName].ToString()) > 0)
                {
                    Row = MyORIS_Tools.FindInDataTable(OrganizationPhonesDataTable, RelTableIdFieldName, OrganizationPhonesView.Rows[i][RelTableIdFieldName].ToString());
                }
                if (Row == -1)
                {
                    AddNew = true;
                }


                if (AddNew)
                {
                    MyDataRow = OrganizationPhonesDataTable.NewRow();
                }
                else
                {
                    MyDataRow = OrganizationPhonesDataTable.Rows[Row];
                }
                MyDataRow["Phone"] = OrganizationPhonesView.Rows[i]["Phone"];
                MyDataRow["Comment"] = OrganizationPhonesView.Rows[i]["Comment"];
                OrganizationPhonesView.Rows[i]["SequenceNumber"] = i + 1;
                MyDataRow["SequenceNumber"] = i + 1;

                if (AddNew)
                {
                    OrganizationPhonesDataTable.Rows.Add(MyDataRow);
                }

            }

            OrganizationPhonesDataTable.AcceptChanges();
        }
        #endregion

        #region OnColumnChanging & SetValues
        /// <summary>
        /// Writing to the row from inside this handler fires ColumnChanging again. The Set methods
        /// set SecondSetValue first, so the nested events return at once. For example, a new
        /// OA_BanksID causes "Bank code" to be written, the nested event exits, and the flag is
        /// cleared here. An unknown bank code reverts the edit to the row's current value.
        /// </summary>
        private void OnColumnBankAccountsChanging(object sender, DataColumnChangeEventArgs args)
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
                    if (!SetOA_BanksCode(args.ProposedValue.ToString(), args.Row))
                    {
                        args.ProposedValue = args.Row[args.Column.ColumnName];
                    }
                    break;
                default:
                    break;
            }
            SecondSetValue = false;
        }
        /// <summary>
        /// When a city or country is entered by ID or by name, the matching ID and name columns of
        /// the row are filled, using the same guard against re-entry as the bank handler.
        /// </summary>
        private void OnColumnAddressChanging(object sender, DataColumnChangeEventArgs args)
        {
            if (SecondSetValue)
            {
                return;
            }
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
                default:
                    break;
            }
            SecondSetValue = false;
        }

        /// <summary>
        /// Fills City, OA_CountryID and Country from the city with this ID. The country ID is
        /// looked up by the city's country name. A zero or unknown ID blanks these three columns.
        /// </summary>
        private void SetOA_CityID(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            int _NewValue = MyORIS_Tools.GetIntValue(NewValue);
            if (_NewValue != 0)
            {
                if (MyCity.GetByID(_NewValue, ActiveDatabase, true))
                {
                    CurrentRow["City"] = MyCity.Name;
                    CurrentRow["OA_CountryID"] = MyORIS_Tools.GetValue("OA_CountryID", "OA_Country", "Name = N'" + MyORIS_Tools.GetStringValue(MyCity.CountryName).Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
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
        /// updates the country name of the current row
        /// </summary>
        private void SetOA_CountryID(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            int _NewValue = MyORIS_Tools.GetIntValue(NewValue);
            if (_NewValue != 0)
            {
                if (MyCountry.GetByID(_NewValue, ActiveDatabase, true))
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
        /// Resolves a typed city name to its ID, its canonical name and its country. A blank or
        /// unknown name clears all four columns.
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
                    CurrentRow["OA_CountryID"] = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_CountryID", "OA_Country", "Name = N'" + MyORIS_Tools.GetStringValue(MyCity.CountryName).Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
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
        /// Resolves a typed country name to its ID and name. A blank or unknown name sets the ID to
        /// 0 and the name to empty.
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
        /// Fills Bank code and Bank name from the bank with this ID. A zero or unknown ID blanks
        /// both.
        /// </summary>
        private void SetOA_BanksID(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            int _NewValue = MyORIS_Tools.GetIntValue(NewValue);
            if (_NewValue != 0)
            {
                if (MyBanks.GetByID(_NewValue, ActiveDatabase, true))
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
        /// Returns false only for a non-blank code that matches no bank. In that case OA_BanksID is
        /// set to NULL, the name is cleared, and an error is logged. A blank code clears the ID and
        /// name and counts as success.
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
                    ActiveDatabase.ErrorAdd(51201, "", "<T>Bank name</T> " + NewValue, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetAccountInfo", "JaldaDor", 0);
                    return false;
                }
            }
            else
            {
                CurrentRow["OA_BanksID"] = DBNull.Value;
                CurrentRow["Bank name"] = "";
            }
            return true;
        }


        /// <summary>
        /// True while a Set method is writing row columns. It makes the nested ColumnChanging
        /// events return at once.
        /// </summary>
        private Boolean SecondSetValue;
        #endregion

        #region control variables
        /// <summary>
        /// Filled by DB_BeginTransaction and passed to the commit or rollback of the same save.
        /// </summary>
        private Boolean IsExternalDBTransaction;
        #endregion

        #region get&set
        /// <summary>
        /// Read-only. It changes only through loading, AddNew, Duplicate or a successful save.
        /// </summary>
        public Int32 ID
        {
            get { return _ID; }
        }
        /// <summary>
        /// Resolves the group name to OA_DebitorCreditorGroupID. The ID is reset to 0 first, so a
        /// blank or unknown name leaves no group. An unknown name also logs an error.
        /// </summary>
        public string DebitorCreditorGroup
        {
            get { return _DebitorCreditorGroup; }
            set
            {
                OA_DebitorCreditorGroupID = 0;
                if (value.Trim() == "")
                {
                    return;
                }
                string Val = MyORIS_Tools.GetValue("OA_DebitorCreditorGroupID", "OA_DebitorCreditorGroup", "Name = N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (Val == "")
                {
                    ActiveDatabase.ErrorAdd(51220, "", "[" + value.Trim() + "] <T>Record is not in table.</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetOA_DebitorCreditorGroupID", "JaldaDor", 0);
                    return;
                }
                OA_DebitorCreditorGroupID = MyORIS_Tools.GetIntValue(Val);
            }
        }
        /// <summary>
        /// Resolves a description to its ID through the OA_SalePriceTypesID property, which runs
        /// the license check. The trimmed text is stored only after a match, so an unknown value
        /// leaves both empty and logs an error.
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
                string Val = MyORIS_Tools.GetValue("OA_SalePriceTypesID", "OA_SalePriceTypes", "Description = N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (Val == "")
                {
                    ActiveDatabase.ErrorAdd(51226, "", "[" + value.Trim() + "] <T>Record is not in table.</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SalePriceType", "JaldaDor", 0);
                    return;
                }
                _SalePriceType = value.Trim();
                OA_SalePriceTypesID = MyORIS_Tools.GetIntValue(Val);
            }
        }
        /// <summary>
        /// Any assignment clears both values first. A non-zero ID is refused with an error when the
        /// managerial accounting license is 0. Otherwise the ID is kept only if a description is
        /// found for it.
        /// </summary>
        public Int32 OA_SalePriceTypesID
        {
            get { return _OA_SalePriceTypesID; }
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
                    ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                    return;
                }
                _SalePriceType = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("[Description]", "OA_SalePriceTypes", "[OA_SalePriceTypesID]=" + value, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (_SalePriceType != "")
                {
                    _OA_SalePriceTypesID = value;
                }
            }
        }
        /// <summary>
        /// Resolves a city name to OA_CityID. The ID is reset to 0 first, and an unknown name logs
        /// an error and leaves it at 0.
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
                string Val = MyORIS_Tools.GetValue("OA_CityID", "OA_City", "Name = N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (Val == "")
                {
                    ActiveDatabase.ErrorAdd(51147, "", "[" + value.Trim() + "] <T>Record is not in table.</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetOA_CityNameID", "JaldaDor", 0);
                    return;
                }
                OA_CityID = MyORIS_Tools.GetIntValue(Val);
            }
        }
        /// <summary>
        /// Resolves a country name to OA_CountryID in the same way as CityName. The ID is reset to
        /// 0 and stays 0 when the name is unknown.
        /// </summary>
        public string CountryName
        {
            get { return _CountryName; }
            set
            {
                OA_CountryID = 0;
                if (value.Trim() == "")
                {
                    return;
                }
                string Val = MyORIS_Tools.GetValue("OA_CountryID", "OA_Country", "Name = N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (Val == "")
                {
                    ActiveDatabase.ErrorAdd(51212, "", "[" + value.Trim() + "] <T>Record is not in table.</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "SetCountryName", "JaldaDor", 0);
                    return;
                }
                OA_CountryID = MyORIS_Tools.GetIntValue(Val);
            }
        }
        #endregion get&set

        #region public variables
        /// <summary>
        /// These names are built into every list query, record query, permission check and save.
        /// </summary>
        public string ViewName = "ViewOA_Organizations";
        public string TableName = "OA_DebitorCreditor";
        public string IDFieldName = "OA_DebitorCreditorID";
        #endregion
    }
}
