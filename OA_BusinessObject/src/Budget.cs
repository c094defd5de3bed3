/*
 * Reads, validates and saves one budget record, and lists budget records, by passing SQL text and
 * request structs to a shared ORIS_Tools object that works against either the compact or the full
 * SQL Server connection of a DataBase object. A caller first binds a DataBase through Get,
 * GetByID, AddNew, Delete or ListFillData; each stores it in ActiveDatabase, which every lookup
 * setter, Update and the checks then use. Get and AddNew fill the working row in DataTable_, and
 * Update copies the fields into that row, checks permission and business rules, then saves inside
 * a transaction. Failures are recorded through ActiveDatabase.ErrorAdd and reported to the caller
 * as a false return.
 */
using System;
using System.Data;
using GalmeBex;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM, so the public fields, properties and methods below are what COM clients see.
    /// </summary>
    [ComVisible(true)]
    public class Budget : IDisposable
    {
        /// <summary>
        /// Owned by this object and disposed in Dispose(bool); every query, read and save in the
        /// class goes through it.
        /// </summary>
        GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        /// <summary>
        /// Set by Get, GetByID, AddNew, Delete and ListFillData; the setters of SourceOfFinancing,
        /// OA_SourceOfFinancingID, OA_CurrenciesID and Currency query through it, so one of those
        /// calls must come first.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Holds the editable table read by GetProperties or PrepareNewProperties
        /// (WorkingDataTable[0]); SetProperties writes into its Rows[0] and Update reads the saved
        /// key back from it.
        /// </summary>
        DataTable DataTable_ = new DataTable();
        DataTable DataTableForCheckProps = new DataTable();
        /// <summary>
        /// Insert after AddNew, Update after Get or GetByID, Delete inside Delete; it picks the
        /// permission check, the rules CheckProperties applies and the save action.
        /// </summary>
        public ActionTypeENUM UpdateAction;

        //TABLE Budget
        public string ViewName = "ViewOA_Budget";
        /// <summary>
        /// Writes go to TableName, while lists and the display values loaded by GetProperties come
        /// from ViewName; both share the key column IDFieldName.
        /// </summary>
        public string TableName = "OA_Budget";
        public string IDFieldName = "OA_BudgetID";

        //TABLE-Properties-Variables
        private int _ID;
        /// <summary>
        /// The name and the id of the source of financing are set as a pair by both setters and by
        /// GetProperties.
        /// </summary>
        private string _SourceOfFinancing;
        private int _OA_SourceOfFinancingID;
        /// <summary>
        /// ClearPublicVariables resets these to the first day of the current year and the first day
        /// of the next; CheckProperties requires the end to be after the start.
        /// </summary>
        public DateTime PeriodStartDate;
        public DateTime PeriodEndDate;
        private SplitPeiodTypeENUM _SplitCriteria;
        public string Comment;
        public bool Close;
        public string Name;
        /// <summary>
        /// Currency id and name form a pair; the previous id is the value loaded from the database,
        /// so CheckProperties can tell whether an update changes the currency.
        /// </summary>
        private int _OA_CurrenciesID = 0;
        private int _Previous_OA_CurrenciesID = 0;
        private string _Currency;

        //FOR LIST of Budget
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// One-element request and result arrays used only by ListFillData and ListRefresh, kept
        /// apart from the single-record arrays so a list refresh does not disturb a record being
        /// edited.
        /// </summary>
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Passed by ref to every list read so the tools can reuse them across ListRefresh calls.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        /// <summary>
        /// Two entries after GetProperties (editable table, then read-only view) and one after
        /// PrepareNewProperties; Update and Delete save whatever these hold.
        /// </summary>
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;

        //SAVE AND DELETE PROPERTIES-Variables
        private Boolean IsExternalDBTransaction;

        /// <summary>
        /// Standard dispose pattern: the work is in Dispose(bool), and finalization is suppressed
        /// because there is nothing left for a finalizer to do.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // Only the disposing path does work: it drops the table references and disposes the
            // tools object, so the instance should not be used afterwards.
            if (disposing)
            {
                // Get rid of managed resources
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                MyORIS_Tools.Dispose();
            }
        }

        //TABLE PROPERTIES

        public string SourceOfFinancing
        {
            get
            {
                return _SourceOfFinancing;
            }
            // Looks up the id by exact name; single quotes are doubled for the N'...' literal, so
            // a name such as O'Neil is sent as O''Neil.
            set
            {
                DataTable tDataTable = new DataTable();

                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_SourceOfFinancingID] FROM [OA_SourceOfFinancing] WHERE [Name]=N'" + value.Replace("'", "''") + "'", tDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // When several rows match, the first one returned supplies the id.
                if (tDataTable.Rows.Count > 0)
                {
                    _OA_SourceOfFinancingID = MyORIS_Tools.GetIntValue(tDataTable.Rows[0]["OA_SourceOfFinancingID"].ToString());
                    // Newline sequences are stripped from the stored name, but the lookup above
                    // used the value as given.
                    _SourceOfFinancing = value.Replace(Environment.NewLine, "");
                }
                else
                {
                    _OA_SourceOfFinancingID = 0;
                    _SourceOfFinancing = "";
                    // A name that is not found clears both fields; only a non-empty name also
                    // records error 51190, so assigning "" is a silent reset.
                    if (value != "") ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Source Of financing</T>=[" + value + "]", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor");
                }
                tDataTable = null;
            }
        }

        public int OA_SourceOfFinancingID
        {
            get
            {
                return _OA_SourceOfFinancingID;
            }
            set
            {
                // Reverse of the SourceOfFinancing setter: the id is kept only if a row with it
                // exists, and the name comes from that row.
                DataTable tDataTable = new DataTable();

                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_SourceOfFinancing] WHERE [OA_SourceOfFinancingID]=" + value.ToString(), tDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (tDataTable.Rows.Count > 0)
                {
                    _OA_SourceOfFinancingID = value;
                    _SourceOfFinancing = tDataTable.Rows[0]["Name"].ToString();
                }
                else
                {
                    _OA_SourceOfFinancingID = 0;
                    _SourceOfFinancing = "";
                    // An unknown id clears both fields; zero clears them without an error, which
                    // is how SetProperties later stores NULL.
                    if (value != 0) ActiveDatabase.ErrorAdd(51190, "", this.RecordVisualizer() + " [OA_SourceOfFinancingID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor");
                }
                tDataTable = null;
            }
        }

        public SplitPeiodTypeENUM SplitCriteria
        {
            get
            {
                return _SplitCriteria;
            }
            set
            {
                // Values outside None..Day are rejected with error 51277 and the previous value
                // stays; the message text lists the numeric codes accepted.
                if ((int)value < (int)SplitPeiodTypeENUM.None || (int)value > (int)SplitPeiodTypeENUM.Day)
                {
                    ActiveDatabase.ErrorAdd(51277, "", " Split criteria must be:" + "<T>Split criteria</T>=[" + value + "]" + "\nShould be: 0 - Do not split, 1 - Year, 2 - Quarter, 3 - Month, 4 - TenDay, 5 - Week, 6 - FiveDay, 7 - Day", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor");
                    return;
                }
                _SplitCriteria = value;

            }
        }

        public int OA_CurrenciesID
        {
            get
            {
                return _OA_CurrenciesID;
            }
            set
            {
                // Zero or negative ids clear the currency without a query, which SetProperties
                // then saves as NULL.
                if (value < 1)
                {
                    _OA_CurrenciesID = 0;
                    _Currency = "";
                }
                else
                {
                    DataTable tDataTable = new DataTable();

                    MyORIS_Tools.FillDataTableFromDatabase("SELECT [Currency] FROM [OA_Currencies] WHERE [OA_CurrenciesID]=" + value.ToString(), tDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    // A positive id that is not found records 51190 and, unlike the
                    // source-of-financing setters, keeps the previous id and name.
                    if (tDataTable.Rows.Count > 0)
                    {
                        _OA_CurrenciesID = value;
                        _Currency = tDataTable.Rows[0]["Currency"].ToString();
                    }
                    else if (value != 0) ActiveDatabase.ErrorAdd(51190, "", this.RecordVisualizer() + "[OA_CurrenciesID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor");
                    tDataTable = null;
                }
            }

        }

        public string Currency
        {
            get
            {
                return _Currency;
            }
            set
            {
                DataTable tDataTable = new DataTable();

                // Looks up the currency id by exact code text, doubling single quotes for the
                // N'...' literal.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_CurrenciesID] FROM [OA_Currencies] WHERE [Currency]=N'" + value.Replace("'", "''") + "'", tDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (tDataTable.Rows.Count > 0)
                {
                    int tOA_CurrenciesID = MyORIS_Tools.GetIntValue(tDataTable.Rows[0]["OA_CurrenciesID"].ToString());

                    _OA_CurrenciesID = tOA_CurrenciesID;
                    _Currency = value;

                }
                else if (value.Trim() != "" ) ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Currency</T>=[" + value.ToString() + "]", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor");
                tDataTable = null;
            }
        }

        //FOR LIST
        public int PageCount
        {
            get
            {
                // Reads the paging totals from the last list request, so it reflects the most
                // recent ListFillData or ListRefresh.
                if (MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].PageCount;
                else return 0;
            }
        }
        public int RowCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].RowCount;
                else return 0;
            }
        }

        /// <summary>
        /// Convenience wrapper that returns a fresh table; the success flag from ListFillData is
        /// dropped, so failures show only through ActiveDatabase's errors.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return ListDataTable;
        }

        /// <summary>
        /// Builds a new one-element request against the view; the filter placed here is replaced in
        /// ListRefresh, which applies the permission rules to Filter_String.
        /// </summary>
        public bool ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDatabase;
            MySaveDataToDatabaseForList = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            return this.ListRefresh(ref  ListDataTable, Filter_String, SORT_String);
        }

        /// <summary>
        /// Can be called again after ListFillData to re-read with a new sort or filter while
        /// keeping table name, top count and page number.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // An unreadable table turns the filter into "1=2", which matches no rows, so the
            // caller gets an empty table with the view's columns.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // Otherwise the permission filter for the view is combined with the caller's
                // filter by GetViewPermission.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }
            // The licence check comes after the permission choice, so a missing budget licence
            // forces "1=2" whatever the permission result.
            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51279, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            // On a failed read the error is recorded, then the read is repeated with "1=2" and no
            // ORDER BY so the caller still gets a table with columns; the try guards the
            // assignment if that second read also left nothing.
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { }
                return false;
            }
            ListDataTable = WorkingDataTableForList[0];
            return true;
        }

        /// <summary>
        /// Re-reads one row of ListDataTable by key; the view and database used are the parameters,
        /// which shadow the fields, while the key column comes from the IDFieldName field.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }


        /// <summary>
        /// Lookup by Name: GetProperties clears _ID and builds a WHERE on [Name].
        /// </summary>
        public bool Get(string pName, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            Name = pName;
            ActiveDatabase = pActiveDataBase;
            return this.GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
        }
        /// <summary>
        /// Lookup by key: GetProperties keeps _ID, clears Name and builds a WHERE on IDFieldName.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return this.GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError, true);
        }
        /// <summary>
        /// Same behaviour as Get(int, ...).
        /// </summary>
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return this.GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError, true);
        }

        //----------
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool pIgnoreError, bool GetValueByID = false)
        {
            // Order matters: the fields are reset first, so a failed read leaves defaults rather
            // than a previous record's values.
            UpdateAction = pUpdateAction;
            ClearPublicVariables(GetValueByID);
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName)) return false;

            // Entry 0 is the editable table row; entry 1 is the same record from the view, which
            // supplies the display values copied below.
            MySaveDataToDatabase = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTable = new DataTable[2];
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // A key lookup filters on the key column; a name lookup doubles single quotes and
            // treats a null Name as empty.
            if (GetValueByID) MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID.ToString();
            else MySaveDataToDatabase[0].WHERE_String = "WHERE [Name]=N'" + (Name ?? "").Replace("'", "''") + "'";

            MySaveDataToDatabase[1].TableName = ViewName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            if (GetValueByID) MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " = " + _ID.ToString();
            else MySaveDataToDatabase[1].WHERE_String = "WHERE [Name]=N'" + (Name ?? "").Replace("'", "''") + "'";
            // The view entry is marked read-only so the save in Update and Delete does not write
            // to it.
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            DataTable_ = WorkingDataTable[0];

            // No table row means the record does not exist; the error is recorded only when
            // pIgnoreError is false, and for a name lookup the message shows the cleared id of 0.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError) ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            if (UpdateAction != ActionTypeENUM.ActionType_Insert && WorkingDataTable[1].Rows.Count != 0)
            {
                // The fields are filled from the view row, whose column captions (for example
                // "Period start date") differ from the table columns written in SetProperties.
                _ID = MyORIS_Tools.GetIntValue(WorkingDataTable[1].Rows[0][IDFieldName].ToString().Trim());
                _OA_SourceOfFinancingID = MyORIS_Tools.GetIntValue(WorkingDataTable[1].Rows[0]["OA_SourceOfFinancingID"].ToString().Trim());
                _SourceOfFinancing = WorkingDataTable[1].Rows[0]["Source of financing"].ToString().Trim();
                // A NULL date leaves the default set by ClearPublicVariables.
                if (!DBNull.Value.Equals(WorkingDataTable[1].Rows[0]["Period start date"])) PeriodStartDate = DateTime.Parse(WorkingDataTable[1].Rows[0]["Period start date"].ToString().Trim());
                if (!DBNull.Value.Equals(WorkingDataTable[1].Rows[0]["Period end date"])) PeriodEndDate = DateTime.Parse(WorkingDataTable[1].Rows[0]["Period end date"].ToString().Trim());
                _SplitCriteria = (SplitPeiodTypeENUM)MyORIS_Tools.GetIntValue(WorkingDataTable[1].Rows[0]["Split criteria"].ToString().Trim());
                Comment = WorkingDataTable[1].Rows[0]["Comment"].ToString().Trim();
                Name = WorkingDataTable[1].Rows[0]["Name"].ToString().Trim();
                Close = MyORIS_Tools.GetBooleanValue(WorkingDataTable[1].Rows[0]["Close"].ToString().Trim());
                _OA_CurrenciesID = MyORIS_Tools.GetIntValue(WorkingDataTable[1].Rows[0]["OA_CurrenciesID"].ToString().Trim());
                _Currency = WorkingDataTable[1].Rows[0]["Currency"].ToString().Trim(); ;
                // Snapshot of the loaded currency, compared in CheckProperties to block a currency
                // change on a budget that has transactions.
                _Previous_OA_CurrenciesID = _OA_CurrenciesID;
            }
            return true;
        }

        /// <summary>
        /// Starts a new record: ActiveDatabase must be bound here, since ClearPublicVariables reads
        /// the register currency from it.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties();
        }

        //----------
        private void ClearPublicVariables(bool GetValueByID = false)
        {

            // The lookup key survives the reset: a key lookup keeps _ID and clears Name, and a
            // name lookup keeps Name and clears _ID.
            if (!GetValueByID) _ID = 0;
            else Name = "";
            _OA_SourceOfFinancingID = 0;
            _SourceOfFinancing = "";

            // Default period is one calendar year: from the first day of the current year up to
            // the first day of the next, an end that CheckBudgetPeriod treats as exclusive.
            PeriodStartDate = new DateTime(DateTime.Now.Year, 1, 1);
            PeriodEndDate = new DateTime(DateTime.Now.Year + 1, 1, 1);
            _SplitCriteria = SplitPeiodTypeENUM.None;
            Comment = "";
            Close = false;
            // New and reset records start in the database's register currency, which also passes
            // the currency checks in CheckProperties.
            _OA_CurrenciesID = ActiveDatabase.RegisterCurrenciesID;
            _Currency = ActiveDatabase.RegisterCurrency;
            _Previous_OA_CurrenciesID = 0;
        }

        //----------
        private bool PrepareNewProperties(bool GetAccountInfoByID = true)
        {

            // Marks the record for insert, so CheckProperties skips the currency-change check that
            // needs an existing record.
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables(true);
            // ClearPublicVariables(true) keeps _ID, so it is zeroed here explicitly.
            _ID = 0;

            MySaveDataToDatabase = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // Reads with key 0 to get the table's columns for a new record; SetProperties later
            // fills Rows[0] of the resulting table.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";

            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            if (!MyORIS_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor");
                return false;
            }

            DataTable_ = WorkingDataTable[0];


            return true;
        }

        private void SetProperties()
        {
            // Copies the fields into the table row using the table's own column names; zero ids, a
            // None split and a blank comment are stored as NULL.
            DataTable_.Rows[0]["Name"] = this.Name;
            if (_OA_SourceOfFinancingID == 0) DataTable_.Rows[0]["OA_SourceOfFinancingID"] = DBNull.Value;
            else DataTable_.Rows[0]["OA_SourceOfFinancingID"] = _OA_SourceOfFinancingID;
            DataTable_.Rows[0]["PeriodStartDate"] = PeriodStartDate;
            DataTable_.Rows[0]["PeriodEndDate"] = PeriodEndDate;
            if (SplitCriteria == SplitPeiodTypeENUM.None) DataTable_.Rows[0]["SplitCriteria"] = DBNull.Value;
            else DataTable_.Rows[0]["SplitCriteria"] = SplitCriteria;
            if (Comment.Trim() == "") DataTable_.Rows[0]["Comment"] = DBNull.Value;
            else DataTable_.Rows[0]["Comment"] = Comment;
            DataTable_.Rows[0]["Close"] = Close;
            if (_OA_CurrenciesID == 0) DataTable_.Rows[0]["OA_CurrenciesID"] = DBNull.Value;
            else DataTable_.Rows[0]["OA_CurrenciesID"] = _OA_CurrenciesID;
        }

        public bool Update()
        {
            // The row is filled first so the permission check below sees the values about to be
            // saved.
            SetProperties();
            // The permission filter is written back into the first request entry by ref, and the
            // save uses it.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)) return false;
            if (!CheckProperties(UpdateAction)) return false;

            // Begin records in IsExternalDBTransaction whether a transaction was already open;
            // commit and rollback get that flag back.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // Saves every entry in MySaveDataToDatabase in one call; the view entry is skipped
            // because it is flagged not for update.
            if (!MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Comment", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name))
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "MelroRo");
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            // Reads the key back from the saved row, so after an insert ID holds the new record's
            // key.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            return true;
        }

        //----------
        private string RecordVisualizer()
        {
            // Prefix for error messages, for example "OA_BudgetID=12" followed by a newline.
            return IDFieldName + "=" + _ID.ToString() + "\n";
        }

        //----------
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Loads the record by key with the Delete action, so the fields and permission filter
            // describe the row being removed.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, pIgnoreError, true)) return false;
            UpdateAction = ActionTypeENUM.ActionType_Delete;
            // Unlike Update, the rule check runs before the permission check here; for Delete it
            // only tests prior errors, the licence and the currency.
            if (!CheckProperties(UpdateAction)) return false;
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)) return false;

            // Same transaction handling as Update: roll back and record the error on failure,
            // commit otherwise.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            if (!MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name))
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "RealDelete", "MelroRo");
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return true;
        }

        //----------
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Any error already recorded on ActiveDatabase, such as 51190 from a lookup setter
            // that found nothing, stops the save.
            if (ActiveDatabase.IsError()) return false;
            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51279, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");
                return false;
            }
            // Single- and multi-currency licences accept only the register currency; the error
            // code tells which licence refused it.
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency || ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
            {
                if (_OA_CurrenciesID != ActiveDatabase.RegisterCurrenciesID)
                {
                    ActiveDatabase.ErrorAdd(ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency ? 51117 : 51193, "", "<T>Only registration currency is allowed.</T>\n" + "<T>Register currency</T> [" + ActiveDatabase.RegisterCurrency + "] <T>Entry currency</T> [" + _Currency + "] ", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CorrectDisbalanceAndCheckProperties", "JaldaDor");
                    return false;
                }
            }
            // A dual-register licence accepts either of the two register currencies.
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency && _OA_CurrenciesID != ActiveDatabase.RegisterCurrenciesID && _OA_CurrenciesID != ActiveDatabase.RegisterCurrenciesID2)
            {
                ActiveDatabase.ErrorAdd(51348, "", "<T>Only registration currency is allowed.</T>\n" + "<T>Register currency</T> [" + ActiveDatabase.RegisterCurrency + "," + ActiveDatabase.RegisterCurrency2 + "] <T>Entry currency</T> [" + _Currency + "] ", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CorrectDisbalanceAndCheckProperties", "JaldaDor");
                return false;
            }
            // The field rules apply to inserts and updates only; a delete needs no source, name or
            // period.
            if (UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                if (_OA_SourceOfFinancingID == 0)
                {
                    ActiveDatabase.ErrorAdd(51274, "", "", "", ErrorTypeENUM.ErrorType_Permission, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor");
                    return false;
                }
                if (Name.Trim() == "")
                {
                    ActiveDatabase.ErrorAdd(51284, "", "", "", ErrorTypeENUM.ErrorType_Permission, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor");
                    return false;
                }
                // Equal dates fail too, since the end must be strictly after the start.
                if (PeriodEndDate <= PeriodStartDate)
                {
                    ActiveDatabase.ErrorAdd(51275, "", "<T>Period start date</T> <d>" + PeriodStartDate.ToString() + "</d>." + "\n<T>Period end date</T>" + "<d>" + PeriodEndDate + "</d>", "", ErrorTypeENUM.ErrorType_Permission, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor");
                    return false;
                }
                // Runs last among the field rules, as it queries the database only once the simple
                // checks pass.
                if (!CheckBudgetPeriod()) return false;

            }

            // A currency change on an existing budget is refused when any transaction refers to
            // it; the first transaction found is reported with its date and document number.
            if (UpdateAction == ActionTypeENUM.ActionType_Update && _Previous_OA_CurrenciesID != _OA_CurrenciesID)
            {
                int OA_TransactionsID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_TransactionsID", "OA_Transactions", "OA_BudgetID=" + ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (OA_TransactionsID != 0)
                {
                    ActiveDatabase.ErrorAdd(51350, "", "OA_TransactionsID = [" + OA_TransactionsID.ToString() + "]  <T>Transaction date</T> [<d>" + MyORIS_Tools.GetValue("TransactionDate", "OA_Transactions", "OA_TransactionsID=" + OA_TransactionsID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) + "</d>] <T>Document number</T> [" + MyORIS_Tools.GetValue("DocumentNumber", "OA_Transactions", "OA_TransactionsID=" + OA_TransactionsID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) + "]", "", ErrorTypeENUM.ErrorType_Permission, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor");
                    return false;
                }
            }

            return true;
        }

        private bool CheckBudgetPeriod()
        {
            // Finds transactions of one GUID-selected type linked to this budget whose date lies
            // outside [start, end): a date equal to PeriodStartDate is inside, one equal to
            // PeriodEndDate is outside.
            DataTable tDataTable = new DataTable();

            MyORIS_Tools.FillDataTableFromDatabase("SELECT [TransactionDate],[OA_TransactionsID] FROM [OA_Transactions] WHERE [OA_TransactionTypesID]  IN (SELECT [OA_TransactionTypesID] FROM [OA_TransactionTypes] WHERE [GUID]=N'58840F4F-1719-423E-927E-2B4983ADE94C') AND [OA_BudgetID]=" + ID + " AND ([TransactionDate]<" + MyORIS_Tools.SQLDate(PeriodStartDate) + " OR [TransactionDate]>=" + MyORIS_Tools.SQLDate(PeriodEndDate) + ")", tDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // Only the first row found is reported; for a new record ID is 0, so the query looks
            // for OA_BudgetID=0.
            if (tDataTable.Rows.Count != 0)
            {
                ActiveDatabase.ErrorAdd(51286, "", "<T>Transaction date</T>[<d>" + tDataTable.Rows[0][0].ToString() + "</d>].\n" + "<T>Budget period</T> [<d>" + PeriodStartDate.ToString() + "</d>]-[<d>" + PeriodEndDate.ToString() + "</d>]" + "\nOA_TransactionsID [" + tDataTable.Rows[0][1].ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Read-only key, set by Get, GetByID or Delete and updated after a successful Update.
        /// </summary>
        public int ID { get { return _ID; } }
    }
}
