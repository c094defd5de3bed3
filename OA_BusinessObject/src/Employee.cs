/*
 * Loads, edits and saves one employee record together with its salary accrual rows for the current
 * salary year, and also serves filtered, paged employee lists. A caller first supplies the
 * database through a list call, Get/GetByID, AddNew, Duplicate or Delete. That call stores it in
 * ActiveDatabase and reads parallel arrays of table descriptors and DataTables through the
 * MyORIS_Tools helper. Lookup setters turn names or codes into foreign keys and report misses
 * through ActiveDatabase.ErrorAdd rather than throwing. Update writes the fields back into the
 * base-table row, checks permissions and the salary year, and syncs the accrual rows. It then
 * saves everything inside one transaction, and an insert also creates the employee's monthly
 * accrual rows.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM, so the object can also be created and driven from COM clients through its
    /// public fields, properties and methods.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class Employee : IDisposable
    {
        /// <summary>
        /// Connection, transaction, permission and error context used by every query. It is set by
        /// the public entry points, and nearly every property setter dereferences it, so a setter
        /// must not be called before one of those entry points has run.
        /// </summary>
        private DataBase ActiveDatabase;

        /// <summary>
        /// Action the next save performs. GetProperties sets it from its argument, and AddNew and
        /// Duplicate set it to Insert. Update and RealDelete pass it, as its integer code, to the
        /// permission check and the save helper.
        /// </summary>
        public GalmeBex.ActionTypeENUM UpdateAction;

        /// <summary>
        /// Primary key of the loaded record; 0 for a record that has not been inserted yet. Update
        /// reads it back from the saved row after commit.
        /// </summary>
        private int _ID;
        /// <summary>
        /// Kept paired with _IdentityNumber: the OA_DebitorCreditorID and IdentityNumber setters
        /// always reset both and fill both only when the lookup succeeds.
        /// </summary>
        private int _OA_DebitorCreditorID;
        /// <summary>
        /// Public and unchecked, but the OA_EmployeePositionTitleID and PositionTitle setters
        /// filter by it, so it must hold the intended department before a position is assigned.
        /// </summary>
        public int OA_EmployeeDepartmentID;
        private int _OA_EmployeePositionTitleID;
        public int OA_DebitorCreditorPhonesID;
        public int OA_DebitorCreditorBankAccountsID;
        public int OA_LegalIdentifiersID;
        public int OA_BanksID;
        /// <summary>
        /// Cost centre key and its display name; the OA_CostCentreID and CostCentre setters keep
        /// them in step with the OA_CostCentre table.
        /// </summary>
        private int _OA_CostCentreID;
        private string _CostCentre;
        private int _OA_CalendarsID;
        private string _Calendars;

        /// <summary>
        /// Cost unit key, name and code, filled together from one OA_CostUnit row by the licensed
        /// branch of the cost unit setters.
        /// </summary>
        private int _OA_CostUnitID;
        private string _CostUnit;
        private string _CostUnitCode;

        /// <summary>
        /// A DateTime cannot be null, so the companion flag records a database NULL; SetProperties
        /// writes DBNull when the flag is true and ignores the date value.
        /// </summary>
        public DateTime ValidFrom;
        public Boolean IsValidFromNULL;
        public string Comment;
        public bool Freelancer;
        private string _IdentityNumber;
        public string LegalName;
        public string BirthDay;
        public string ClockNumber;
        public string Address;
        private string _City;
        private string _Country;
        private string _Phone;
        private string _Department;
        private string _PositionTitle;
        private string _IDCardNumber;
        public string IDCardDate;
        public string IDCardIssuedBy;
        private string _BankAccount;
        public string BankCode;
        /// <summary>
        /// Same DateTime plus NULL-flag pairing as ValidFrom, used for the close and fired dates.
        /// </summary>
        public DateTime CloseDate;
        public bool IsCloseDateNULL;
        public DateTime FiredDate;
        public bool IsFiredDateNULL;
        public string BankName;
        /// <summary>
        /// Wage taken from the chosen position title; only the position setters and GetProperties
        /// fill it, and SetEmployeeAccuredValue copies it into the accruals after a save.
        /// </summary>
        public double _NominalWage;

        /// <summary>
        /// Built only when a list is read with related info: it holds copies of the employee list
        /// and the matching salary accrual rows.
        /// </summary>
        public DataSet ListDataSet;

        /// <summary>
        /// Descriptor and table arrays for list reads: index 0 is the employee view and, when
        /// related info is requested, index 1 is the salary accruals view.
        /// </summary>
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private System.Data.DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Adapters passed by reference to the list read, so the helper can create them and keep
        /// them between refreshes.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        /// <summary>
        /// Descriptor and result arrays for single-record work, indexed in parallel. GetProperties
        /// and PrepareNewProperties lay them out differently, and Update, CheckProperties and
        /// RealDelete pick entries by index.
        /// </summary>
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private System.Data.DataTable[] WorkingDataTable;
        /// <summary>
        /// Base-table result whose row 0 is the editable record; SetProperties writes into it and
        /// the save helper persists it.
        /// </summary>
        private System.Data.DataTable DataTable_ = new System.Data.DataTable();
        /// <summary>
        /// Read-only view result with joined display columns; GetProperties fills the public fields
        /// from its row 0.
        /// </summary>
        private System.Data.DataTable DataView_ = new System.Data.DataTable();
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        private System.Data.DataTable DataTableForCheckProps = new System.Data.DataTable();

        /// <summary>
        /// Filled by DB_BeginTransaction and handed back to the commit or rollback call, so both
        /// act in step with how the transaction was begun.
        /// </summary>
        private bool IsExternalDBTransaction;
        /// <summary>
        /// Names of the view used for reading and permissions, the base table used for saving, and
        /// the key column used by both.
        /// </summary>
        public string ViewName = "ViewOA_Employee";
        public string TableName = "OA_Employee";
        public string IDFieldName = "OA_EmployeeID";
        public Transaction BOTransaction = new Transaction();
        private Account MyAccount = new Account();

        private Tools MyTools = new Tools();

        /// <summary>
        /// Salary year and month from the first OA_SalaryParameters row; they drive which month's
        /// accrual values get repeated forward.
        /// </summary>
        public int CurrentYear;
        public int CurrentMonth;

        /// <summary>
        /// Salary accrual rows of the loaded employee: the view copy, which the editor changes, and
        /// the updatable table copy that Fill_SalaryDataTable rebuilds from it.
        /// </summary>
        public DataTable SalaryView = new DataTable();
        public DataTable SalaryDataTable = new DataTable();

        /// <summary>
        /// Earliest month after CurrentMonth for which OA_SalaryResults already holds a result for
        /// this employee, or 0 when there is none; set by RepeateFieldValues.
        /// </summary>
        public int SalaryResultMonthInArchive;

        //constructor and destructor
        public Employee()
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When disposing is true, drops the references to the working tables and disposes the four
        /// helper objects created with this instance. After this, members that read those tables or
        /// helpers will fail.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                //destroy local objects
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                DataView_ = null;
                SalaryView = null;
                SalaryDataTable = null;

                ListDataSet = null;
                MyORIS_Tools.Dispose();
                BOTransaction.Dispose();
                MyAccount.Dispose();
                MyTools.Dispose();
            }
        }

#region "Properties for filling table"

        /// <summary>
        /// Assigning a key looks up the matching OA_DebitorCreditor Code and stores it as
        /// IdentityNumber. Assigning 0 clears both values without a query.
        /// </summary>
        public int OA_DebitorCreditorID
        {
            get { return _OA_DebitorCreditorID; }
            set
            {
                // Clearing first means a failed lookup leaves both values empty, never a new key
                // paired with the old code.
                _OA_DebitorCreditorID = 0;
                _IdentityNumber = "";
                if (value == 0) return;
                string Result = MyORIS_Tools.GetValue("Code", "OA_DebitorCreditor", "OA_DebitorCreditorID=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (Result == "")
                {
                    ActiveDatabase.ErrorAdd(51148, "", "OA_DebitorCreditorID=" + value.ToString(), MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "set property", "JaldaDor", 0);
                    return;
                }
                _IdentityNumber = MyORIS_Tools.GetStringValue(Result);
                _OA_DebitorCreditorID = value;
            }
        }

        /// <summary>
        /// Assigning a key loads that position's name and nominal wage. The position must belong to
        /// the current OA_EmployeeDepartmentID: with department 5 and a position of department 7
        /// the query returns no row, all three values stay cleared and an error is logged.
        /// </summary>
        public int OA_EmployeePositionTitleID
        {
            get { return _OA_EmployeePositionTitleID; }
            set
            {
                _OA_EmployeePositionTitleID = 0;
                _NominalWage = 0;
                _PositionTitle = "";
                DataTable PositionTitleDataTable = new DataTable();
                // The key and the department are concatenated into the WHERE clause, so the
                // department filter is applied in SQL, not checked afterwards.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [NominalWage],[Name] FROM [OA_EmployeePositionTitle] " + "WHERE OA_EmployeeDepartmentID = " + OA_EmployeeDepartmentID + " AND [OA_EmployeePositionTitleID]=" + value.ToString(), PositionTitleDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (PositionTitleDataTable.Rows.Count > 0)
                {
                    _NominalWage = MyORIS_Tools.GetDoubleValue(PositionTitleDataTable.Rows[0]["NominalWage"].ToString(), 8);
                    _PositionTitle = MyORIS_Tools.GetStringValue(PositionTitleDataTable.Rows[0]["Name"].ToString());
                    _OA_EmployeePositionTitleID = value;
                }
                else
                {
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " OA_EmployeeDepartmentID = " + OA_EmployeeDepartmentID + " AND [OA_EmployeePositionTitleID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
                PositionTitleDataTable = null;
            }
        }

        /// <summary>
        /// Name-based counterpart of OA_EmployeePositionTitleID. The name is trimmed and its quotes
        /// are doubled for the N'...' literal, and it is looked up within the current department to
        /// fill the key and the wage.
        /// </summary>
        public string PositionTitle
        {
            get { return _PositionTitle; }
            set
            {
                _OA_EmployeePositionTitleID = 0;
                _NominalWage = 0;
                _PositionTitle = "";
                DataTable PositionTitleDataTable = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_EmployeePositionTitleID],[NominalWage],[Name] FROM [OA_EmployeePositionTitle] " + "WHERE OA_EmployeeDepartmentID = " + OA_EmployeeDepartmentID + " AND Name = N'" + value.Trim().Replace("'", "''") + "'", PositionTitleDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (PositionTitleDataTable.Rows.Count > 0)
                {
                    _NominalWage = MyORIS_Tools.GetDoubleValue(PositionTitleDataTable.Rows[0]["NominalWage"].ToString(), 8);
                    _OA_EmployeePositionTitleID = MyORIS_Tools.GetIntValue(PositionTitleDataTable.Rows[0]["OA_EmployeePositionTitleID"].ToString());
                    _PositionTitle = value;
                }
                else
                {
                    if (value != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " OA_EmployeeDepartmentID = " + OA_EmployeeDepartmentID + " AND Name = N'" + value.Trim().Replace("'", "''") + "'", MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
                PositionTitleDataTable = null;
            }
        }
        /// <summary>
        /// Read-only; it changes only through the position setters or a load.
        /// </summary>
        public double NominalWage
        {
            get { return _NominalWage; }
        }

#endregion

#region "Public functions"

        /// <summary>
        /// Page and row counts come from the first list descriptor, which is filled during the last
        /// ListFillData or ListRefresh read, so one of these must have run first.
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

        /// <summary>
        /// Get records count in current BO resulting view
        /// </summary>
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
        /// Get DataTable
        /// </summary>
        public DataTable GetDataTable(OA_BusinessObject.DataBase pActiveDataBase, Int32 SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            // Convenience list read without related salary data; the boolean result of
            // ListFillData is ignored, so on failure the caller gets whatever table was produced,
            // possibly empty.
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber);
            return ListDataTable;
        }


        /// <summary>
        /// Fill Employee object with records with a list of database records
        /// </summary>
        public bool ListFillData(OA_BusinessObject.DataBase pActiveDataBase, ref DataTable ListDataTable, Int32 SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool GetRelatedTableInfo = false, int PageNumber = 0)
        {
            // Stores the database, builds one or two list descriptors, then delegates the actual
            // read to ListRefresh.
            ActiveDatabase = pActiveDataBase;
            if (GetRelatedTableInfo)
            {
                // Two slots when related salary rows are wanted, one otherwise; ListRefresh and
                // fillAdditionalFields index slot 1 only when GetRelatedTableInfo is true.
                MySaveDataToDatabaseForList = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[2];
                WorkingDataTableForList = new System.Data.DataTable[2];
            }
            else
            {
                MySaveDataToDatabaseForList = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[1];
                WorkingDataTableForList = new System.Data.DataTable[1];
            }

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;

            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            // The accruals view is read alongside the list but marked not for update, so it is
            // never saved through these descriptors.
            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList[1].TableName = "ViewOA_SalaryAccrueds";
                MySaveDataToDatabaseForList[1].ID_FieldName = "OA_SalaryAccruedsID";
                MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;
            }
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, GetRelatedTableInfo);
        }


        /// <summary>
        /// Refresh Employee list object
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, bool GetRelatedTableInfo = false)
        {
            // Re-reads the list with the stored descriptors. It can be called again after
            // ListFillData with new filter and sort values, and it recomputes the WHERE clause
            // from Filter_String on each call.
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            // Without read access the condition 1=2 yields an empty result that still carries the
            // view's columns.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // GetViewPermission combines the caller's filter with the user's row permissions
                // for the view.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }

            if (GetRelatedTableInfo)
            {
                // Reuses the employee view's final condition so the salary rows are limited to the
                // same visible employees.
                string ViewIDsWHERE = MyORIS_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String);

                string SalYearMonth = "";
                DataTable dt = new DataTable();
                // Only the first OA_SalaryParameters row is used; with no row, SalYearMonth stays
                // empty and accrual rows of every year and month are returned.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Year],[Month] FROM [OA_SalaryParameters]", dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (dt.Rows.Count != 0)
                {
                    SalYearMonth = " AND [ViewOA_SalaryAccrueds].[Year]=" + dt.Rows[0]["Year"].ToString() + " AND [ViewOA_SalaryAccrueds].[Month]=" + dt.Rows[0]["Month"].ToString();
                }

                // SQL Server Compact does not support views, so the view's stored SQL text is read
                // from OA_Views and inlined as a derived table aliased with the view name.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    string ViewDeclaration = MyORIS_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM (" + ViewDeclaration + ") AS " + ViewName + " " + ViewIDsWHERE + ")" + SalYearMonth;
                }
                else
                {
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName + " " + ViewIDsWHERE + ")" + SalYearMonth;
                }
                MySaveDataToDatabaseForList[1].ORDERBY_String = MyORIS_Tools.GlueORDERBY(IDFieldName);
            }

            // Reads every descriptor slot into the matching WorkingDataTableForList entry in one
            // call.
            if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                                    ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter,
                                                    ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter,
                                                    ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                                    ActiveDatabase.MSSQLProductVersion) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
                                        MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error,
                                        (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)),
                                        this.GetType().Name,
                                        "ListRefresh", "JaldaDor", 0);
                //creating empty list
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                // After logging the failure, the read is repeated with 1=2 so the caller can still
                // receive a table with the right columns but no rows.
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                                    ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter,
                                                    ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter,
                                                    ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                                    ActiveDatabase.MSSQLProductVersion);
                // Guards the hand-over in case the retry also failed and left no usable table in
                // slot 0.
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                {
                }
                return false;
            }
            // The caller's reference now points at the helper's working table, not a copy, so a
            // later refresh replaces it.
            ListDataTable = WorkingDataTableForList[0];
            if (GetRelatedTableInfo)
            {
                fillAdditionalFields(ref ListDataTable);
            }
            return true;
        }

        /// <summary>
        /// Fill additional fields with related salary records
        /// </summary>
        private void fillAdditionalFields(ref DataTable ListDataTable)
        {
            // A DataTable can belong to only one DataSet, so copies are added; the working tables
            // stay free for the next refresh.
            ListDataSet = new DataSet();
            //fill children tables
            WorkingDataTableForList[0].TableName = "Employee";
            WorkingDataTableForList[1].TableName = "SalaryAccrueds";

            ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy());
        }

        /// <summary>
        /// Synchronize one record
        /// </summary>
        public void ListSynchronizeOneRecord(OA_BusinessObject.DataBase ActiveDatabase, System.Data.DataTable ListDataTable, string ViewName, string ID_FieldName, Int32 ID_Values)
        {
            // Re-reads a single record by ID into an existing list table, so a list can reflect
            // one saved record without a full refresh.
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// Get property from view by record ID
        /// </summary>
        /// <returns>Returns True if success, False if no record with selected or user have no permissions</returns>
        public bool Get(int pID, OA_BusinessObject.DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Loads the record with key pID for editing; the action is Update, so a later Update
            // call saves changes to it.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, pIgnoreError);
        }
        /// <summary>
        /// Same behaviour as Get.
        /// </summary>
        public bool GetByID(int pID, OA_BusinessObject.DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, pIgnoreError);
        }

        /// <summary>
        /// Get property from view by record ID
        /// </summary>
        private bool GetProperties(GalmeBex.ActionTypeENUM pUpdateAction, bool pIgnoreError = true)
        {

            //initialize auctions
            UpdateAction = pUpdateAction;
            //clearing public variables
            ClearPublicVariables();

            // ClearPublicVariables has already run, so a caller without read access gets false and
            // an object with cleared fields.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }

            //saving to database
            MySaveDataToDatabase = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[5];
            // Layout here: 0 base table (saved), 1 employee view, 2 accruals view, 3 accruals
            // table (saved), 4 salary parameters. Update and CheckProperties depend on this order.
            WorkingDataTable = new System.Data.DataTable[5];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableName = ViewName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            MySaveDataToDatabase[2].TableName = "ViewOA_SalaryAccrueds";
            MySaveDataToDatabase[2].ID_FieldName = "OA_SalaryAccruedsID";
            // Accrual rows are limited to the year in the OA_SalaryParameters row with key 1 and
            // ordered by month.
            MySaveDataToDatabase[2].WHERE_String = " WHERE [Year] IN (SELECT [Year] FROM [OA_SalaryParameters] WHERE [OA_SalaryParametersID]=1) AND [OA_EmployeeID] = " + _ID;
            MySaveDataToDatabase[2].ORDERBY_String = "[Month]";
            MySaveDataToDatabase[2].TableIsNotForUpdate = true;

            MySaveDataToDatabase[3].TableName = "OA_SalaryAccrueds";
            MySaveDataToDatabase[3].ID_FieldName = "OA_SalaryAccruedsID";
            MySaveDataToDatabase[3].WHERE_String = " WHERE [Year] IN (SELECT [Year] FROM [OA_SalaryParameters] WHERE [OA_SalaryParametersID]=1) AND [OA_EmployeeID] = " + _ID;
            MySaveDataToDatabase[3].ORDERBY_String = "[Month]";
            MySaveDataToDatabase[3].ViewForPermission = "ViewOA_SalaryAccrueds";

            // Raw SELECT rather than a table read; it supplies CurrentYear and CurrentMonth below.
            MySaveDataToDatabase[4].TableName = "OA_SalaryParameters";
            MySaveDataToDatabase[4].SQL_SELECT_String = "SELECT [Year],[Month] FROM [OA_SalaryParameters]"; ;
            MySaveDataToDatabase[4].TableIsNotForUpdate = true;


            // All five reads go through one call; any failure is logged and the load reports false
            // without touching the fields.
            if (MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
                                        MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error,
                                        (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)),
                                        this.GetType().Name,
                                        "GetProperties", "JaldaDor", 0);
                return false;
            }

            DataTable_ = WorkingDataTable[0];
            DataView_ = WorkingDataTable[1];
            SalaryView = WorkingDataTable[2];
            SalaryDataTable = WorkingDataTable[3];
            // A missing base row is only fatal for existing records; it usually means the key does
            // not exist or the user's row permission hides it.
            if (UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Insert)
            {
                if (DataTable_.Rows.Count == 0)
                {
                    if (!pIgnoreError)
                    {
                        ActiveDatabase.ErrorAdd(51150, "", "[" + MySaveDataToDatabase[0].WHERE_String + "] <T>Record is not in table or user have no permissions to read this record.</T>", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                    }
                    return false;
                }
            }

            // The view row is the source of every field below, so without it the load fails even
            // though the base row exists.
            if (DataView_.Rows.Count == 0)
            {
                return false;
            }

            //publishing public variables
            _ID = MyORIS_Tools.GetIntValue(DataView_.Rows[0][IDFieldName].ToString().Trim());

            // Keys are copied into the backing fields directly so their setters, and the lookups
            // they would run, are skipped.
            _OA_DebitorCreditorID = MyORIS_Tools.GetIntValue(DataView_.Rows[0]["OA_DebitorCreditorID"].ToString().Trim());
            OA_EmployeeDepartmentID = MyORIS_Tools.GetIntValue(DataView_.Rows[0]["OA_EmployeeDepartmentID"].ToString().Trim());
            _OA_EmployeePositionTitleID = MyORIS_Tools.GetIntValue(DataView_.Rows[0]["OA_EmployeePositionTitleID"].ToString().Trim());
            OA_DebitorCreditorPhonesID = MyORIS_Tools.GetIntValue(DataView_.Rows[0]["OA_DebitorCreditorPhonesID"].ToString().Trim());
            OA_DebitorCreditorBankAccountsID = MyORIS_Tools.GetIntValue(DataView_.Rows[0]["OA_DebitorCreditorBankAccountsID"].ToString().Trim());
            OA_LegalIdentifiersID = MyORIS_Tools.GetIntValue(DataView_.Rows[0]["OA_LegalIdentifiersID"].ToString().Trim());
            OA_BanksID = MyORIS_Tools.GetIntValue(DataView_.Rows[0]["OA_BanksID"].ToString().Trim());
            _OA_CostCentreID = MyORIS_Tools.GetIntValue(DataView_.Rows[0]["OA_CostCentreID"].ToString().Trim());
            _OA_CalendarsID = MyORIS_Tools.GetIntValue(DataView_.Rows[0]["OA_CalendarsID"].ToString().Trim());
            _OA_CostUnitID = MyORIS_Tools.GetIntValue(DataView_.Rows[0]["OA_CostUnitID"].ToString().Trim());


            // An empty string from ToString marks a DBNull column; the flag is set and the date
            // left at its default value.
            if (DataView_.Rows[0]["Valid from"].ToString() == "")
            {
                IsValidFromNULL = true;
                ValidFrom = new DateTime();
            }
            else
            {
                IsValidFromNULL = false;
                ValidFrom = MyORIS_Tools.GetDateTimeValue((DateTime)DataView_.Rows[0]["Valid from"], true);
            }
            Comment = DataView_.Rows[0]["Comment"].ToString().Trim();
            Freelancer = MyORIS_Tools.GetBooleanValue(DataView_.Rows[0]["Freelancer"].ToString());
            _IdentityNumber = DataView_.Rows[0]["Identity number"].ToString().Trim();
            LegalName = DataView_.Rows[0]["Legal name"].ToString().Trim();
            BirthDay = DataView_.Rows[0]["Birth day"].ToString().Trim();
            ClockNumber = DataView_.Rows[0]["Clock number"].ToString().Trim();
            Address = DataView_.Rows[0]["Address"].ToString().Trim();
            _City = DataView_.Rows[0]["City"].ToString().Trim();
            _Country = DataView_.Rows[0]["Country"].ToString().Trim();
            // Phone, IDCardNumber and BankAccount go through their setters, which re-query by text
            // and overwrite the keys read just above; if a text no longer matches a row, its key
            // ends as 0.
            Phone = DataView_.Rows[0]["Phone"].ToString().Trim();
            // Department and position text go to the backing fields, so OA_EmployeeDepartmentID
            // keeps the value read from the view.
            _Department = MyORIS_Tools.GetStringValue(DataView_.Rows[0]["Department"].ToString());
            _PositionTitle = MyORIS_Tools.GetStringValue(DataView_.Rows[0]["Position title"].ToString());
            _NominalWage = MyORIS_Tools.GetDoubleValue(DataView_.Rows[0]["Nominal wage"].ToString(), 8);
            IDCardNumber = DataView_.Rows[0]["ID card number"].ToString().Trim();
            IDCardDate = DataView_.Rows[0]["ID card date"].ToString().Trim();
            IDCardIssuedBy = DataView_.Rows[0]["ID card issued by"].ToString().Trim();
            BankAccount = DataView_.Rows[0]["Bank account"].ToString().Trim();
            BankCode = DataView_.Rows[0]["Bank code"].ToString().Trim();
            BankName = DataView_.Rows[0]["Bank name"].ToString().Trim();
            _CostCentre = DataView_.Rows[0]["Cost centre"].ToString();
            _Calendars = DataView_.Rows[0]["Calendar"].ToString();
            _CostUnit = DataView_.Rows[0]["Cost unit"].ToString();
            _CostUnitCode = DataView_.Rows[0]["Cost unit code"].ToString();


            if (DataView_.Rows[0]["Close date"].ToString() == "")
            {
                IsCloseDateNULL = true;
                CloseDate = new DateTime();
            }
            else
            {
                IsCloseDateNULL = false;
                CloseDate = MyORIS_Tools.GetDateTimeValue((DateTime)DataView_.Rows[0]["Close date"], true);
            }
            if (DataView_.Rows[0]["Fired date"].ToString() == "")
            {
                IsFiredDateNULL = true;
                FiredDate = new DateTime();
            }
            else
            {
                IsFiredDateNULL = false;
                FiredDate = MyORIS_Tools.GetDateTimeValue((DateTime)DataView_.Rows[0]["Fired date"], true);
            }

            // Without a salary parameters row, CurrentYear and CurrentMonth stay at the 0 set by
            // ClearPublicVariables.
            if (WorkingDataTable[4].Rows.Count != 0)
            {
                CurrentYear = MyORIS_Tools.GetIntValue(WorkingDataTable[4].Rows[0]["Year"].ToString());
                CurrentMonth = MyORIS_Tools.GetIntValue(WorkingDataTable[4].Rows[0]["Month"].ToString());
            }


            return true;
        }

        /// <summary>
        /// Prepare properties for new Employee.
        /// </summary>
        public bool AddNew(OA_BusinessObject.DataBase pActiveDataBase)
        {
            // Prepares an empty record for insertion; the caller sets fields and then calls
            // Update.
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties(true);
        }

        /// <summary>
        /// Duplicate a Employee entry.
        /// </summary>
        public bool Duplicate(OA_BusinessObject.DataBase pActiveDataBase, int pID)
        {
            // Loads an existing record and then turns it into an unsaved copy, so the next Update
            // runs with the Insert action.
            ActiveDatabase = pActiveDataBase;

            _ID = pID;
            if (GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update) == false)
            {
                return false;
            }
            // Setting _ID after the load is required, since GetProperties would overwrite it with
            // the key from the view row.
            _ID = 0;
            UpdateAction = GalmeBex.ActionTypeENUM.ActionType_Insert;
            return true;
        }

        /// <summary>
        /// Clear public variables.
        /// </summary>
        private  void ClearPublicVariables()
        {
            // The key is kept unless an insert is being prepared, so GetProperties can still use
            // the _ID set by its caller.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                _ID = 0;
            }
            _OA_DebitorCreditorID = 0;
            OA_EmployeeDepartmentID = 0;
            _OA_EmployeePositionTitleID = 0;
            OA_DebitorCreditorPhonesID = 0;
            OA_DebitorCreditorBankAccountsID = 0;
            OA_LegalIdentifiersID = 0;
            _OA_CostCentreID = 0;
            _OA_CalendarsID = 0;
            _OA_CostUnitID = 0;
            OA_BanksID = 0;

            // GetServerDateTime uses ActiveDatabase, so this method must run only after the
            // database has been assigned.
            ValidFrom = MyTools.GetServerDateTime(ActiveDatabase);
            Comment = "";
            Freelancer = false;
            _IdentityNumber = "";
            LegalName = "";
            BirthDay = "";
            ClockNumber = "";
            Address = "";
            _City = "";
            _Country = "";
            // Assigning "" through these setters clears the linked keys as well and returns before
            // any query.
            Phone = "";
            _Department = "";
            _PositionTitle = "";
            _NominalWage = 0;
            IDCardNumber = "";
            IDCardDate = "";
            IDCardIssuedBy = "";
            BankAccount = "";
            BankCode = "";
            BankName = "";
            _CostCentre = "";
            _Calendars = "";
            _CostUnit = "";
            _CostUnitCode = "";

            IsCloseDateNULL = true;
            CloseDate = new DateTime();

            IsFiredDateNULL = true;
            FiredDate = new DateTime();

            IsValidFromNULL = true;
            ValidFrom = new DateTime();

            CurrentYear = 0;
            CurrentMonth = 0;
        }

        /// <summary>
        /// Prepare properties for new record in table.
        /// </summary>
        private bool PrepareNewProperties(bool GetByID)
        {
            // Starts the business transaction, sets the Insert action and clears all fields before
            // the empty row is read.
            BOTransaction.AddNew(ActiveDatabase);
            //update action ADD NEW
            UpdateAction = GalmeBex.ActionTypeENUM.ActionType_Insert;
            //clearing public variables
            ClearPublicVariables();

            //saving to database
            MySaveDataToDatabase = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[6];
            // Layout differs from GetProperties: 0 base table, 1 employee view, 2 default
            // parameters, 3 accruals view, 4 accruals table (saved), 5 salary parameters. Update
            // and CheckProperties pick indexes by action because of this shift.
            WorkingDataTable = new System.Data.DataTable[6];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // Key 0 matches no row and so returns an empty table with the right schema for the
            // save helper to insert into.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableName = ViewName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            MySaveDataToDatabase[2].TableName = "OA_Parameters";
            MySaveDataToDatabase[2].ID_FieldName = "OA_ParametersID";
            // The right joins keep the OA_Parameters row even when its default cost centre or cost
            // unit is missing; the names then come back empty.
            MySaveDataToDatabase[2].SQL_SELECT_String = "SELECT [OA_Parameters].[OA_CostCentreID],[OA_CostCentre].[Name],[OA_Parameters].[OA_CostUnitID],[OA_CostUnit].[Name] AS [CostUnit],[OA_CostUnit].[Code] AS [CostUnitCode] FROM [OA_CostCentre] RIGHT JOIN ([OA_CostUnit] RIGHT JOIN [OA_Parameters] ON [OA_CostUnit].[OA_CostUnitID] = [OA_Parameters].[OA_CostUnitID])ON [OA_CostCentre].[OA_CostCentreID] = [OA_Parameters].[OA_CostCentreID]";
            MySaveDataToDatabase[2].TableIsNotForUpdate = true;

            MySaveDataToDatabase[3].TableName = "ViewOA_SalaryAccrueds";
            MySaveDataToDatabase[3].ID_FieldName = "OA_SalaryAccruedsID";
            // Employee 0 has no accruals, so both accrual tables start empty but with their
            // columns.
            MySaveDataToDatabase[3].WHERE_String = "WHERE OA_EmployeeID = 0";
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;

            MySaveDataToDatabase[4].TableName = "OA_SalaryAccrueds";
            MySaveDataToDatabase[4].ID_FieldName = "OA_SalaryAccruedsID";
            MySaveDataToDatabase[4].WHERE_String = "WHERE OA_EmployeeID = 0";
            MySaveDataToDatabase[4].ViewForPermission = "ViewOA_SalaryAccrueds";

            MySaveDataToDatabase[5].TableName = "OA_SalaryParameters";
            MySaveDataToDatabase[5].SQL_SELECT_String = "SELECT [Year],[Month] FROM [OA_SalaryParameters]"; ;
            MySaveDataToDatabase[5].TableIsNotForUpdate = true;


            if (MyORIS_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
                                        MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error,
                                        (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)),
                                        this.GetType().Name,
                                        "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }

            DataTable_ = WorkingDataTable[0];
            DataView_ = WorkingDataTable[1];
            SalaryView = WorkingDataTable[3];
            SalaryDataTable = WorkingDataTable[4];

            // Defaults for a new employee come from the first OA_Parameters row when one exists.
            if (WorkingDataTable[2].Rows.Count > 0)
            {
                _OA_CostCentreID = MyORIS_Tools.GetIntValue(WorkingDataTable[2].Rows[0]["OA_CostCentreID"].ToString());
                _CostCentre = MyORIS_Tools.GetStringValue(WorkingDataTable[2].Rows[0]["Name"].ToString());
                // Goes through the setter, so the licence check applies; the name and code are
                // then assigned directly from the same row.
                OA_CostUnitID = MyORIS_Tools.GetIntValue(WorkingDataTable[2].Rows[0]["OA_CostUnitID"].ToString());
                _CostUnit = MyORIS_Tools.GetStringValue(WorkingDataTable[2].Rows[0]["CostUnit"].ToString());
                _CostUnitCode = MyORIS_Tools.GetStringValue(WorkingDataTable[2].Rows[0]["CostUnitCode"].ToString());
            }


            if (WorkingDataTable[5].Rows.Count != 0)
            {
                CurrentYear = MyORIS_Tools.GetIntValue(WorkingDataTable[5].Rows[0]["Year"].ToString());
                CurrentMonth = MyORIS_Tools.GetIntValue(WorkingDataTable[5].Rows[0]["Month"].ToString());
            }

            return true;
        }

        /// <summary>
        /// sets the DataTable fields to public attributes values
        /// </summary>
        private bool SetProperties()
        {
            // Copies the public fields into row 0 of the base table before saving. Update fails
            // here when no row was loaded, for instance before any Get or AddNew call.
            if (DataTable_.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51146, "", RecordVisualizer(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            // A key of 0 means no link and is written as DBNull, so the column is stored as NULL
            // rather than as a reference to row 0.
            if (OA_DebitorCreditorID == 0)
            {
                DataTable_.Rows[0]["OA_DebitorCreditorID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_DebitorCreditorID"] = _OA_DebitorCreditorID;
            }
            if (OA_EmployeeDepartmentID == 0)
            {
                DataTable_.Rows[0]["OA_EmployeeDepartmentID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_EmployeeDepartmentID"] = OA_EmployeeDepartmentID;
            }
            if (_OA_EmployeePositionTitleID == 0)
            {
                DataTable_.Rows[0]["OA_EmployeePositionTitleID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_EmployeePositionTitleID"] = _OA_EmployeePositionTitleID;
            }
            if (OA_DebitorCreditorPhonesID == 0)
            {
                DataTable_.Rows[0]["OA_DebitorCreditorPhonesID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_DebitorCreditorPhonesID"] = OA_DebitorCreditorPhonesID;
            }
            if (OA_DebitorCreditorBankAccountsID == 0)
            {
                DataTable_.Rows[0]["OA_DebitorCreditorBankAccountsID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_DebitorCreditorBankAccountsID"] = OA_DebitorCreditorBankAccountsID;
            }
            if (OA_LegalIdentifiersID == 0)
            {
                DataTable_.Rows[0]["OA_LegalIdentifiersID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_LegalIdentifiersID"] = OA_LegalIdentifiersID;
            }
            if (IsValidFromNULL)
            {
                DataTable_.Rows[0]["ValidFrom"] = System.DBNull.Value;
            }
            else
            {
                // Only year, month and day are kept; any time of day is dropped, so a value read
                // with a time becomes midnight of the same day.
                DataTable_.Rows[0]["ValidFrom"] = new DateTime(ValidFrom.Year, ValidFrom.Month, ValidFrom.Day);
            }
            if (OA_CostCentreID == 0)
            {
                DataTable_.Rows[0]["OA_CostCentreID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_CostCentreID"] = _OA_CostCentreID;
            }
            if (OA_CalendarsID == 0)
            {
                DataTable_.Rows[0]["OA_CalendarsID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_CalendarsID"] = _OA_CalendarsID;
            }
            if (OA_CostUnitID == 0)
            {
                DataTable_.Rows[0]["OA_CostUnitID"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_CostUnitID"] = _OA_CostUnitID;
            }

            DataTable_.Rows[0]["Comment"] = Comment;
            // False is stored as NULL and only true as a value, so unchecked employees keep a NULL
            // Freelancer column.
            if (!Freelancer)
            {
                DataTable_.Rows[0]["Freelancer"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["Freelancer"] = Freelancer;
            }

            if (IsCloseDateNULL)
            {
                DataTable_.Rows[0]["CloseDate"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["CloseDate"] = new DateTime(CloseDate.Year, CloseDate.Month, CloseDate.Day);
            }
            if (IsFiredDateNULL)
            {
                DataTable_.Rows[0]["FiredDate"] = System.DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["FiredDate"] = new DateTime(FiredDate.Year, FiredDate.Month, FiredDate.Day);
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the updatable accrual table from SalaryView, first running RepeateFieldValues,
        /// which writes repeated values into SalaryView. RelTableIdFieldName is the accrual key
        /// column that links the two tables.
        /// </summary>
        public void Fill_SalaryDataTable(string RelTableIdFieldName)
        {
            DataRow dr;

            //Delete redundant rows.
            for (int i = SalaryDataTable.Rows.Count - 1; i >= 0; i--)
            {
                // Walks backwards so each row can be marked deleted without affecting the rows not
                // yet visited. Rows with no key, or whose key no longer appears in SalaryView, are
                // removed.
                if (MyORIS_Tools.GetIntValue(SalaryDataTable.Rows[i][RelTableIdFieldName].ToString()) == 0)
                {
                    SalaryDataTable.Rows[i].Delete();
                    continue;
                }
                if (MyORIS_Tools.FindInDataTable(SalaryView, RelTableIdFieldName, SalaryDataTable.Rows[i][RelTableIdFieldName].ToString()) == -1)
                {
                    SalaryDataTable.Rows[i].Delete();
                    continue;
                }
            }

            //Заполняем данные по занесенным выплатам по сотруднику.
            RepeateFieldValues();

            // For each SalaryView row the matching table row is updated, or a new row is created
            // when there is no match.
            bool IsNewRow = false;
            for (int j = 0; j < SalaryView.Rows.Count; j++)
            {
                IsNewRow = false;
                int RecNum = -1;
                // Rows with key 0 or below are never looked up, so repeated months added by
                // SetRepeatableFields, which have no key, always become new rows.
                if (MyORIS_Tools.GetIntValue(SalaryView.Rows[j][RelTableIdFieldName].ToString()) > 0)
                {
                    RecNum = MyORIS_Tools.FindInDataTable(SalaryDataTable, RelTableIdFieldName, SalaryView.Rows[j][RelTableIdFieldName].ToString());
                }
                if (RecNum == -1)
                {
                    IsNewRow = true;
                }

                if (IsNewRow)
                {
                    dr = SalaryDataTable.NewRow();
                }
                else
                {
                    dr = SalaryDataTable.Rows[RecNum];
                }

                // Columns are copied by name; a view column absent from the table throws on
                // assignment and is skipped by the empty catch.
                for (int i = 0; i < SalaryView.Columns.Count; i++)
                {
                    string fn = SalaryView.Columns[i].ToString();
                    try
                    {
                        dr[fn] = SalaryView.Rows[j][fn];
                    }
                    catch
                    { }
                }

                if (IsNewRow)
                {
                    SalaryDataTable.Rows.Add(dr);
                }
            }
        }

        /// <summary>
        /// Finds the first archived month after the current one and, when the current month's
        /// values may be repeated, copies them into later months of SalaryView for each field
        /// flagged as repeatable.
        /// </summary>
        public void RepeateFieldValues()
        {

            SalaryResultMonthInArchive = 0;

            // TOP(1) with ORDER BY Month returns the earliest later month that already has a
            // salary result for this employee.
            SalaryResultMonthInArchive = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue
                    ("SELECT Top(1) [Month] FROM [OA_SalaryResults]" +
                     " WHERE OA_EmployeeID = " + ID + " AND Year = '" + CurrentYear + "' AND Month > " + CurrentMonth + " ORDER BY [Month]",
                     ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                     ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));

            // Example with CurrentMonth 3: no later result (0) repeats into months 4 to 12; a
            // result in month 6 repeats into 4 and 5; a result in month 4 is not greater than 4,
            // so nothing is repeated.
            if (SalaryResultMonthInArchive == 0 || SalaryResultMonthInArchive > CurrentMonth + 1)
            {
                DataTable dt = new DataTable();
                // Only field names whose RepeatableField flag is 1 are processed, one
                // SetRepeatableFields call per name.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_SalaryAccruedFields] WHERE [RepeatableField]=1", dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                //В обработку включаем поля, которые надо повторять:
                //Ненулевые значения в текущем месяце копируются во все остальные месяцы.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    SetRepeatableFields(SalaryView, ID, dt.Rows[i][0].ToString(), SalaryResultMonthInArchive);
                }
                dt = null;

            }
        }

        /// <summary>
        /// Вносит расчет суммы занесенный для сотрудника на заданном месяце в другие месяцы. Поля, которые требуется обработать, нужно указать в таблице OA_SalaryAccruedFields, строку соответствующего поля выделить значением 1 в стоблце [RepeatableField].
        /// </summary>
        private void SetRepeatableFields(DataTable EmployeeAccruedsDT, int EmployeeID, string ColumnName, int SalaryResultMonthInArchive)
        {

            // Copies a field's non-zero value from the CurrentMonth row into each following month
            // up to the limit. It does nothing when the current month has no row or the value is
            // 0.
            int CurrentMonthRecNum = MyORIS_Tools.FindInDataTable(EmployeeAccruedsDT, "Month", CurrentMonth.ToString());
            if (CurrentMonthRecNum == -1)
            {
                return;
            }
            double OriginalValue = MyORIS_Tools.GetDoubleValue(EmployeeAccruedsDT.Rows[CurrentMonthRecNum][ColumnName].ToString(), 8);
            if (OriginalValue == 0)
            {
                return;
            }

            // With no archived month the limit is December (12); otherwise it stops one month
            // before the archived one, e.g. 5 when month 6 is archived.
            int MaxMonth = SalaryResultMonthInArchive == 0 ? 12 : SalaryResultMonthInArchive - 1;
            try
            {
                for (int i = CurrentMonth + 1; i <= MaxMonth; i++)
                {
                    int RecNum = MyORIS_Tools.FindInDataTable(EmployeeAccruedsDT, "Month", i.ToString());
                    if (RecNum == -1)
                    {
                        // Months missing from the table get a new row carrying only year and
                        // month, plus the copied value.
                        DataRow dr = EmployeeAccruedsDT.NewRow();
                        dr["Year"] = CurrentYear;
                        dr["Month"] = i;
                        EmployeeAccruedsDT.Rows.Add(dr);
                        RecNum = EmployeeAccruedsDT.Rows.Count - 1;
                    }
                    EmployeeAccruedsDT.Rows[RecNum][ColumnName] = OriginalValue;
                }
                // After AcceptChanges the repeated values and new rows read as unchanged, so
                // Fill_SalaryDataTable's copy into SalaryDataTable is what carries them to the
                // save.
                EmployeeAccruedsDT.AcceptChanges();
            }
            catch
            { }
        }



        /// <summary>
        /// Update Employee record.
        /// </summary>
        /// <returns>True if Success, False if error occured</returns>
        public bool Update(bool SaveAccruedValues = true)
        {
            // Order of steps: write fields into the row, check the user's action permission,
            // validate, optionally sync accruals and check their permission, then save in one
            // transaction. Each failure returns false before the transaction starts.
            if (SetProperties() == false)
            {
                return false;
            }

            // The permission check receives the base row and may fill the descriptor's
            // PermissionWHERE_String used by the save helper.
            if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false)
            {
                return false;
            }

            // CheckProperties blocks the save on earlier errors, accruals of the wrong year, or a
            // position from another department.
            if (CheckProperties(UpdateAction) == false)
            {
                return false;
            }


            if (SaveAccruedValues)
            {
                // Accruals are rebuilt before their permission check, so the check sees the rows
                // that will actually be saved.
                Fill_SalaryDataTable("OA_SalaryAccruedsID");

                // Index 4 is the accruals table after PrepareNewProperties, and index 3 after
                // GetProperties.
                if (UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Insert)
                {
                    if (ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_SalaryAccrueds", "OA_SalaryAccrueds", ref MySaveDataToDatabase[4].PermissionWHERE_String, SalaryDataTable) == false)
                    {
                        return false;
                    }
                }
                else
                {
                    if (ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_SalaryAccrueds", "OA_SalaryAccrueds", ref MySaveDataToDatabase[3].PermissionWHERE_String, SalaryDataTable) == false)
                    {
                        return false;
                    }
                }
            }

            // Everything from here to commit or rollback shares one transaction held in
            // ActiveDatabase.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // Saves all descriptors that are not marked read-only (the base row and the accrual
            // rows) through their parallel tables, passing the action's integer code and the key
            // by reference.
            bool UpdateAccepted = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Comment", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);

            // For an insert, the monthly accrual rows are created inside the same transaction, so
            // a failure there also rolls back the new employee.
            if (UpdateAccepted && UpdateAction == ActionTypeENUM.ActionType_Insert)
                UpdateAccepted = SetEmployeeAccureds();
            // On failure the transaction is rolled back and the helper's error is logged with the
            // record description in front.
            if (UpdateAccepted == false)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "Update", "MelroRo", 0);
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            // The key is re-read from the saved row so that _ID holds the key the save left there,
            // which matters after an insert.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            // Runs after commit, outside the transaction; its outcome does not change the result
            // of Update.
            SetEmployeeAccuredValue();

            return true;
        }

        /// <summary>
        /// Creates the salary months for the just-saved employee, using the key from the base row
        /// because _ID is only refreshed after commit.
        /// </summary>
        private bool SetEmployeeAccureds()
        {
            Salary sal = new Salary();
            bool result = sal.AddMonthesForEmployee(ActiveDatabase, MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString()));
            sal.Dispose();
            sal = null;
            return result;
        }

        /// <summary>
        /// Puts the nominal wage into column A of the current salary month and lets Salary repeat
        /// it into later months. It is skipped when the wage is 0.
        /// </summary>
        private void SetEmployeeAccuredValue()
        {
            if(NominalWage == 0)
                return;
            Salary sal = new Salary();
            sal.GetEmployeeYearAccrueds(ActiveDatabase, _ID);
            int SalaryResultMonthInArchive = 0;
            // Salary.Month is one-based, so row Month-1 exists only when there are at least Month
            // rows; e.g. Month 3 needs three rows and writes row index 2.
            if(sal.DataTableEmployeeAccrueds != null)
                if(sal.DataTableEmployeeAccrueds.Rows.Count >= sal.Month)
                {
                    // Month-1 is the zero-based row index used both for the write and for the
                    // repeat call that follows.
                    sal.DataTableEmployeeAccrueds.Rows[sal.Month - 1]["A"] = NominalWage;
                    sal.SetRepeatableFields(sal.DataTableEmployeeAccrueds, _ID, "A", sal.Month - 1, ref SalaryResultMonthInArchive);
                    sal.UpdateEmployeeYearAccrueds();
                }
            sal.Dispose();
            sal = null;
            return;
        }

        /// <summary>
        /// Delete a record from Employee.
        /// </summary>
        public bool Delete(int pID, OA_BusinessObject.DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Loads the record with the Delete action and then deletes it; false means it could
            // not be read or removed.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            if (GetProperties(GalmeBex.ActionTypeENUM.ActionType_Delete, pIgnoreError) == false)
            {
                return false;
            }
            return RealDelete();
        }

        /// <summary>
        /// Delete a record from Employee.
        /// </summary>
        private bool RealDelete()
        {
            // Checks the user's delete permission on the loaded row, then removes the data within
            // one transaction.
            UpdateAction = GalmeBex.ActionTypeENUM.ActionType_Delete;
            if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false)
            {
                return false;
            }

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // The employee's OA_SalaryAccrueds rows are deleted first by direct SQL; the employee
            // row is removed only if that succeeds, and either failure rolls back both.
            bool DeleteAccepted = MyORIS_Tools.RunSQLCommand("DELETE [OA_SalaryAccrueds] WHERE [OA_EmployeeID]=" + _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, this.GetType().Name, "OA_Employee", 0, false);
            if (DeleteAccepted)
            {
                DeleteAccepted = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Code", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);
            }

            // Rollback and error logging mirror Update, so the caller sees false and a logged
            // error.
            if (DeleteAccepted == false)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return true;
        }

        private string RecordVisualizer()
        {
            // Builds the record prefix used in error messages, e.g. "OA_EmployeeID=42 [identity
            // number] [legal name]" followed by a newline.
            return IDFieldName + "=" + _ID.ToString() + " [" + _IdentityNumber + "] [" + LegalName.Trim() + "]\n";
        }

        /// <summary>
        /// CheckProperties before updating or deleting.
        /// </summary>
        /// <returns>returns True if success or false if an error occurred</returns>
        private bool CheckProperties(GalmeBex.ActionTypeENUM UpdateAction)
        {
            // Any pending error on ActiveDatabase ends the check before the database is queried.
            if (ActiveDatabase.IsError())
            {
                return false;
            }

            // The accrual year is read as text, so each row's Year is compared as a string.
            string ArchiveYear = MyORIS_Tools.GetValue("SELECT Year FROM OA_SalaryParameters WHERE [OA_SalaryParametersID]=1", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // The accruals view sits at index 3 after PrepareNewProperties and at index 2 after
            // GetProperties; each of its rows must carry the current salary year.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                foreach (DataRow dr in WorkingDataTable[3].Rows)
                {
                    if (dr["Year"].ToString() != ArchiveYear)
                    {
                        ActiveDatabase.ErrorAdd(51211, "", "<T>Year</T> [" + dr["Year"].ToString() + "] <T>Accrued year</T> [" + ArchiveYear + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "DBUpdateAction", "JaldaDor", 0);
                        return false;
                    }
                }
            }
            else
            {
                foreach (DataRow dr in WorkingDataTable[2].Rows)
                {
                    if (dr["Year"].ToString() != ArchiveYear)
                    {
                        ActiveDatabase.ErrorAdd(51211, "", "<T>Year</T> [" + dr["Year"].ToString() + "] <T>Accrued year</T> [" + ArchiveYear + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "DBUpdateAction", "JaldaDor", 0);
                        return false;
                    }
                }
            }
            // With a position set, the position's department from the database must equal
            // OA_EmployeeDepartmentID, compared as text; otherwise the save is refused and the
            // position name is reported.
            if (_OA_EmployeePositionTitleID != 0)  // в объекте Employee есть установленная должность:
            {
                string PositionDepartmentID = MyORIS_Tools.GetValue("OA_EmployeeDepartmentID", "OA_EmployeePositionTitle", "OA_EmployeePositionTitleID = " + _OA_EmployeePositionTitleID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (PositionDepartmentID != OA_EmployeeDepartmentID.ToString()) // если подразделения должности и сотрудника не совпадают, то сохранение отменяется.
                {
                    string PositionTitle = MyORIS_Tools.GetValue("Name", "OA_EmployeePositionTitle", "OA_EmployeePositionTitleID = " + _OA_EmployeePositionTitleID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    ActiveDatabase.ErrorAdd(51225, "", "<T>Position title</T> [" + PositionTitle + "] <T> Department</T> [" + _Department + "]\nOA_EmployeeID [" + ID + "] " + LegalName, "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "DBUpdateAction", "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }
#endregion


#region "Properties block"

        /// <summary>
        /// Read-only; the key changes only through loading, Duplicate or a save.
        /// </summary>
        public Int32 ID { get { return _ID; } }

        /// <summary>
        /// Stores the key even when no cost centre name is found, only logging an error, so an
        /// unknown key can still reach SetProperties.
        /// </summary>
        public int OA_CostCentreID
        {
            get { return _OA_CostCentreID; }
            set
            {
                _CostCentre = MyORIS_Tools.GetValue("[Name]", "[OA_CostCentre]", "[OA_CostCentreID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                // The name lookup ran first, so _CostCentre already holds the name for this key,
                // or "" when none was found.
                _OA_CostCentreID = value;
                if (_CostCentre == "" && value != 0)
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CostCentreID]=" + value, MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "set property", "JaldaDor", 0);
                }
            }
        }


        /// <summary>
        /// Name-based counterpart: looks up the key by exact name; "" clears both without a query,
        /// and an unknown name logs an error and leaves both cleared.
        /// </summary>
        public string CostCentre
        {
            get { return _CostCentre; }
            set
            {
                _OA_CostCentreID = 0;
                _CostCentre = "";
                if (value == "") return;
                string Result = MyORIS_Tools.GetValue("OA_CostCentreID", "OA_CostCentre", "Name = N'" + value.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (Result == "")
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[CostCentre]=" + value, MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "set property", "JaldaDor", 0);
                    return;
                }
                _CostCentre = value;
                _OA_CostCentreID = MyORIS_Tools.GetIntValue(Result);
            }
        }


        /// <summary>
        /// When either licence flag is 1, the key is looked up and key, name and code are all
        /// filled. Otherwise the setter assigns nothing and only logs an error for a value other
        /// than the current key, ActiveDatabase.OA_CostUnitID or 0.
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
                        DataTable dt = new DataTable();
                        MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_CostUnitID],[Name],[Code] FROM [OA_CostUnit] WHERE [OA_CostUnitID]=" + value.ToString(), dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                        if (dt.Rows.Count != 0)
                        {
                            _OA_CostUnitID = MyORIS_Tools.GetIntValue(dt.Rows[0]["OA_CostUnitID"].ToString());
                            _CostUnit = MyORIS_Tools.GetStringValue(dt.Rows[0]["Name"].ToString());
                            _CostUnitCode = MyORIS_Tools.GetStringValue(dt.Rows[0]["Code"].ToString());
                        }
                        else
                        {
                            ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CostUnitID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "OA_CostUnitID", "JaldaDor", 0);
                        }
                        dt = null;
                    }
                }
                else
                {
                    // Unlicensed branch: the cost unit cannot be changed here, so values outside
                    // the accepted set are only reported.
                    if (value != _OA_CostUnitID && value != ActiveDatabase.OA_CostUnitID && value != 0) // при редактировании
                    {
                        ActiveDatabase.ErrorAdd(51214, "", RecordVisualizer() + "[OA_CostUnitID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "Update", "JaldaDor", 0);
                    }
                }
            }
        }
        /// <summary>
        /// Licensed branch looks up the unit by exact name and fills all three cost unit fields;
        /// the unlicensed branch only validates the text against the current and registered unit
        /// and never assigns.
        /// </summary>
        public string CostUnit
        {
            get { return _CostUnit; }
            set
            {
                if (ActiveDatabase.LicenseManagerialAccounting == 1 || ActiveDatabase.LicenseBudgetAccounting == 1)
                {
                    DataTable dt = new DataTable();
                    MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_CostUnitID],[Name],[Code] FROM [OA_CostUnit] WHERE [Name]=N'" + value.Replace("'", "''") + "'", dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (dt.Rows.Count != 0)
                    {
                        _OA_CostUnitID = MyORIS_Tools.GetIntValue(dt.Rows[0]["OA_CostUnitID"].ToString());
                        _CostUnit = MyORIS_Tools.GetStringValue(dt.Rows[0]["Name"].ToString());
                        _CostUnitCode = MyORIS_Tools.GetStringValue(dt.Rows[0]["Code"].ToString());
                    }
                    else
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CostUnitID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "OA_CostUnitID", "JaldaDor", 0);
                    }
                    dt = null;
                }
                else
                {
                    // The comparison uses the text with doubled quotes, so a name containing a
                    // quote differs from the stored name and is reported.
                    if (value.Replace("'", "''") != _CostUnit && value.Replace("'", "''") != ActiveDatabase.RegisterCostUnit && value.Replace("'", "''") != "") // при редактировании
                    {
                        ActiveDatabase.ErrorAdd(51214, "", RecordVisualizer() + "[CostUnit]=" + value.ToString(), MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "Update", "JaldaDor", 0);
                    }
                }
            }
        }
        /// <summary>
        /// Same as CostUnit, but the licensed lookup matches on Code.
        /// </summary>
        public string CostUnitCode
        {
            get { return _CostUnitCode; }
            set
            {
                if (ActiveDatabase.LicenseManagerialAccounting == 1 || ActiveDatabase.LicenseBudgetAccounting == 1)
                {
                    DataTable dt = new DataTable();
                    MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_CostUnitID],[Name],[Code] FROM [OA_CostUnit] WHERE [Code]=N'" + value.Replace("'", "''") + "'", dt, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (dt.Rows.Count != 0)
                    {
                        _OA_CostUnitID = MyORIS_Tools.GetIntValue(dt.Rows[0]["OA_CostUnitID"].ToString());
                        _CostUnit = MyORIS_Tools.GetStringValue(dt.Rows[0]["Name"].ToString());
                        _CostUnitCode = MyORIS_Tools.GetStringValue(dt.Rows[0]["Code"].ToString());
                    }
                    else
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CostUnitID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "OA_CostUnitID", "JaldaDor", 0);
                    }
                    dt = null;
                }
                else
                {
                    if (value.Replace("'", "''") != _CostUnit && value.Replace("'", "''") != ActiveDatabase.RegisterCostUnit && value.Replace("'", "''") != "") // при редактировании
                    {
                        ActiveDatabase.ErrorAdd(51214, "", RecordVisualizer() + "[CostUnitCode]=" + value.ToString(), MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "Update", "JaldaDor", 0);
                    }
                }
            }
        }


        /// <summary>
        /// Looks up the debitor/creditor by trimmed Code and stores both the code and its key; a
        /// blank value clears both, and an unknown code logs an error and leaves both cleared.
        /// </summary>
        public string IdentityNumber
        {
            get { return _IdentityNumber; }
            set
            {
                _OA_DebitorCreditorID = 0;
                _IdentityNumber = "";
                if (value.Trim() == "") return;

                string Result = MyORIS_Tools.GetValue("OA_DebitorCreditorID", "OA_DebitorCreditor", "Code = N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (Result == "")
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[IdentityNumber]=" + value, MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "set property", "JaldaDor", 0);
                    return;
                }
                _IdentityNumber = value.Trim();
                _OA_DebitorCreditorID = MyORIS_Tools.GetIntValue(Result);
            }
        }

        /// <summary>
        /// Looks up the phone's key by trimmed text; an unknown phone silently leaves both the text
        /// and the key empty, with no error.
        /// </summary>
        public string Phone
        {
            get { return _Phone; }
            set
            {
                OA_DebitorCreditorPhonesID = 0;
                _Phone = "";
                if (value.Trim() == "") return;

                string Result = MyORIS_Tools.GetValue("OA_DebitorCreditorPhonesID", "OA_DebitorCreditorPhones", "Phone = N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (Result == "")
                {
                    return;
                }
                _Phone = value.Trim();
                OA_DebitorCreditorPhonesID = MyORIS_Tools.GetIntValue(Result);
            }
        }

        /// <summary>
        /// Same pattern as Phone, matching OA_DebitorCreditorBankAccounts on Account.
        /// </summary>
        public string BankAccount
        {
            get { return _BankAccount; }
            set
            {
                OA_DebitorCreditorBankAccountsID = 0;
                _BankAccount = "";
                if (value.Trim() == "") return;

                string Result = MyORIS_Tools.GetValue("OA_DebitorCreditorBankAccountsID", "OA_DebitorCreditorBankAccounts", "Account = N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (Result == "")
                {
                    return;
                }
                _BankAccount = value.Trim();
                OA_DebitorCreditorBankAccountsID = MyORIS_Tools.GetIntValue(Result);
            }
        }

        /// <summary>
        /// Same pattern as Phone, matching OA_LegalIdentifiers on Number.
        /// </summary>
        public string IDCardNumber
        {
            get { return _IDCardNumber; }
            set
            {
                OA_LegalIdentifiersID = 0;
                _IDCardNumber = "";
                if (value.Trim() == "") return;

                string Result = MyORIS_Tools.GetValue("OA_LegalIdentifiersID", "OA_LegalIdentifiers", "Number = N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (Result == "")
                {
                    return;
                }
                _IDCardNumber = value.Trim();
                OA_LegalIdentifiersID = MyORIS_Tools.GetIntValue(Result);
            }
        }

        /// <summary>
        /// Looks up the department key by trimmed name; an unknown name silently clears it. The
        /// position is not cleared, so CheckProperties later catches a position from another
        /// department.
        /// </summary>
        public string Department
        {
            get { return _Department; }
            set
            {
                OA_EmployeeDepartmentID = 0;
                _Department = "";
                if (value.Trim() == "") return;

                string Result = MyORIS_Tools.GetValue("OA_EmployeeDepartmentID", "OA_EmployeeDepartment", "Name = N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (Result == "")
                {
                    return;
                }
                _Department = value.Trim();
                OA_EmployeeDepartmentID = MyORIS_Tools.GetIntValue(Result);
            }
        }

        /// <summary>
        /// City and Country are filled only from the view on load and cannot be set.
        /// </summary>
        public string City
        {
            get { return _City; }
        }

        public string Country
        {
            get { return _Country; }
        }

        /// <summary>
        /// Like OA_CostCentreID: the key is stored even when no calendar name exists, and only an
        /// error is logged.
        /// </summary>
        public int OA_CalendarsID
        {
            get { return _OA_CalendarsID; }
            set
            {
                _Calendars = MyORIS_Tools.GetValue("[Name]", "[OA_Calendars]", "[OA_CalendarsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                _OA_CalendarsID = value;
                if (_Calendars == "" && value != 0)
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CalendarsID]=" + value, MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "set property", "JaldaDor", 0);
                }
            }
        }

        /// <summary>
        /// Looks up the calendar key by exact name; "" clears both, and an unknown name logs an
        /// error and leaves both cleared.
        /// </summary>
        public string Calendar
        {
            get { return _Calendars; }
            set
            {
                _OA_CalendarsID = 0;
                _Calendars = "";
                if (value == "") return;
                string Result = MyORIS_Tools.GetValue("OA_CalendarsID", "OA_Calendars", "Name = N'" + value.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (Result == "")
                {
                    ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[Calendars]=" + value, MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, (System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), this.GetType().Name, "set property", "JaldaDor", 0);
                    return;
                }
                _Calendars = value;
                _OA_CalendarsID = MyORIS_Tools.GetIntValue(Result);
            }
        }
#endregion

    }
}
