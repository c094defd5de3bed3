/*
 * Loads, lists, creates, updates and deletes rows of a cost-unit tree table. All SQL work goes to
 * an ORIS_Tools instance, over the compact or server connection held by the DataBase object passed
 * in. Lists come from the view: ListFillData records the paging settings, and ListRefresh applies
 * the permission and license filters and reads the rows. A single record is first loaded by
 * Get/GetByID or prepared by AddNew, which fill paired descriptor and DataTable arrays for the
 * record (slot 0) and its parent (slot 1). The caller then edits the public fields and calls
 * Update, or calls Delete on its own. Both check tree rules, save in a transaction, recompute leaf
 * and level data, and commit or roll back.
 */
using System;
using System.Data;
using System.Reflection;
using System.Runtime.InteropServices;
using GalmeBex;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.IO;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM callers. The class owns the ORIS_Tools instance it creates and releases it in
    /// Dispose.
    /// </summary>
    [ComVisible(true)]
    public class CostUnit : IDisposable
    {
        /// <summary>
        /// Shared helper for every read, save, transaction and lookup in this class; its
        /// ErrorNumber, ErrorDescription and ErrorCommand feed every ErrorAdd after a failed call.
        /// </summary>
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Set by each public entry point (ListFillData, Get, GetByID, AddNew, Delete) and used by
        /// every later call, so Update needs a prior Get or AddNew on the same instance.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Record row loaded by GetProperties or prepared by PrepareNewProperties; SetProperties
        /// writes the public fields back into its first row.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        /// <summary>
        /// Holds the parent row, if any, read through slot 1 of the descriptor array;
        /// FillParentProperties reads it.
        /// </summary>
        private DataTable ParentDataTable_ = new DataTable();
        private DataTable DataTableForCheckProps=new DataTable();

        /// <summary>
        /// Lists read from the view, which is also the object for permission checks; saves, lookups
        /// and tree checks use TableName.
        /// </summary>
        public String ViewName = "ViewOA_CostUnit";
        public String TableName = "OA_CostUnit";
        public String IDFieldName = "OA_CostUnitID";

        /// <summary>
        /// Chosen by GetProperties (Update or Delete) or PrepareNewProperties (Insert); it decides
        /// which checks run and what SaveOneToManyDataToDatabase does.
        /// </summary>
        public ActionTypeENUM UpdateAction;
        private int _ID;
        /// <summary>
        /// Parent ID as stored when the record was loaded. Update and Delete pass it with
        /// CostUnitParentID so tree data can be recomputed under both parents, and the budget check
        /// runs only when the two differ.
        /// </summary>
        public int PreviousParentID;
        public string CostUnitComment;
        public string CostUnitCode;
        /// <summary>
        /// After a load this holds the ID of the parent row actually found, set by
        /// FillParentProperties; a value of 0 means no parent.
        /// </summary>
        public int CostUnitParentID;
        private string _CostUnitName;
        public string CostUnitName
        {
            get { return _CostUnitName; }
            // Line breaks are stripped on every assignment, so a pasted "A\r\nB" becomes "AB" on
            // Windows. A null value throws here, because Replace is called on it.
            set { _CostUnitName=value.Replace(Environment.NewLine, ""); }
        }
        /// <summary>
        /// Parent name and code are inputs to AddNew(string…) and outputs of FillParentProperties
        /// after a load.
        /// </summary>
        public string ParentCostUnit;
        public string ParentCostUnitCode;

        #region --- Dispose ---
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
 
        protected virtual void Dispose(bool disposing)
        {
            // Only the managed branch does work; the class has no finalizer, so this runs only
            // through Dispose().
            if(disposing)
            { 
                //This object owns datatable
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTableForCheckProps = null;
                ParentDataTable_ = null;
                DataTable_ = null;
                // Must run last among these steps, because the tool holds the connections' helpers
                // while the tables are dropped.
                MyORIS_Tools.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// Single-slot descriptor for list reads, created by ListFillData. ListRefresh, PageCount
        /// and RowCount all assume it exists.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Adapters are passed by ref to ReadDataFromDatabase, so each list read can keep and reuse
        /// the adapter it set up.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        public int PageCount
        {
            get
            {
                // Throws before the first ListFillData call, since the array is still null. After
                // a read, the value comes from slot 0, which the read updates.
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].PageCount;
                }
                return 0;
            }
        }
        public int RowCount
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

        // ********************************************************************************
        public DataTable GetDataTable(
            DataBase pActiveDataBase,
            int SELECT_TOP_RecordsCount = 0,
            string Filter_String = "",
            string SORT_String = "",
            int PageNumber = 0)
        {
            // Convenience wrapper: it starts with an empty table, lets ListFillData replace it
            // through the ref parameter, and returns it. A failed read still returns a table, not
            // null.
            DataTable DT = new DataTable();
            ListFillData(pActiveDataBase, ref DT, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return DT;
        }
        // ********************************************************************************
        public bool ListFillData(DataBase pActiveDataBase,
            ref DataTable ListDataTable,
            int SELECT_TOP_RecordsCount = 0,
            string Filter_String = "",
            string SORT_String = "",
            int PageNumber = 0)
            {
            // Stores the database and rebuilds the one-slot descriptor, so each call resets paging
            // state; ListRefresh can then be called again with only new filter and sort values.
            ActiveDatabase = pActiveDataBase;
            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            // Placeholder only: ListRefresh overwrites WHERE_String in every branch, with either
            // the permission-wrapped filter or a condition that matches nothing.
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount; // (This is number of recordes per page for paging (0 for no limit)
            // With SELECT_TOP_RecordsCount 20 and PageNumber 3, the tool is asked for the third
            // block of 20 rows of the view.
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }
        //********************************************************************
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String,string SORT_String)
        {
            // Sort is applied before the filters, so a refresh can change ordering without calling
            // ListFillData again; a failed read clears it.
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            //-------------------------------------
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                // An unreadable view still runs the query, but with "1=2", so the caller gets an
                // empty result rather than a missing table.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // GetViewPermission combines the caller's filter with the user's view permission;
                // -1 is passed through unchanged.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }
            // Without either license, the list is narrowed to the single cost unit named on the
            // database object, replacing both the permission filter and the unreadable case. For
            // example, OA_CostUnitID 5 yields "OA_CostUnitID=5".
            if (ActiveDatabase.LicenseManagerialAccounting == 0 && ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                MySaveDataToDatabaseForList[0].WHERE_String = IDFieldName + "=" + ActiveDatabase.OA_CostUnitID;
            }
            //-------------------------------------
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                                   ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                                   ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                                   ActiveDatabase.MSSQLProductVersion))
            {
                // The failure is logged on the database object before the retry, because the retry
                // overwrites the tool's error fields.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!",
                    MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name,
                    "ListRefresh", "JaldaDor");

                // The retry uses a condition that matches no row and drops the sort, and its own
                // result is not checked. The caller then receives whatever table the retry left in
                // slot 0, along with a false return.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                                       ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                                       ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                                       ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                { ;}
                return false;
            }
            // The caller's reference is replaced by the tool's table, not filled in place, so
            // earlier references to the old table no longer see new rows.
            ListDataTable = WorkingDataTableForList[0];
            return true;
        }
        // ********************************************************************************
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            // The ActiveDatabase and ViewName arguments shadow the fields of the same names. The
            // ID column comes from this class's IDFieldName field, not from the ID_FieldName
            // argument.
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }


        /// <summary>
        /// Looks up a record by name and code rather than ID. Both values are assigned before
        /// GetProperties, whose ClearPublicVariables(false) keeps them and zeroes _ID. An empty
        /// code matches only rows whose code is NULL or empty.
        /// </summary>
        public bool Get(string pCostUnitName, DataBase pActiveDataBase, bool pIgnoreError = true,
            string pCostUnitCode="")
        {
            CostUnitName = pCostUnitName;
            ActiveDatabase = pActiveDataBase;
            CostUnitCode = pCostUnitCode;
            return GetProperties(ActionTypeENUM.ActionType_Update, false, pIgnoreError);
        }


        // ********************************************************************************
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Same path as GetByID: _ID is set first because GetProperties builds its WHERE
            // clauses from it, and ClearPublicVariables(true) then blanks name and code.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        /// <summary>
        /// Loads the record into slot 0 and its parent into slot 1 in one read. It then copies the
        /// columns into the public fields and fills the parent fields. Returns false if the view is
        /// unreadable, the read fails, or no record matches (non-insert).
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction,bool GetValueByID, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;
            ClearPublicVariables(GetValueByID);
            // No error is logged here; a false return with no error entry means the view is not
            // readable.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            { return false; }

            //--------------------
            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTable = new DataTable[2];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            if (GetValueByID)
            {
                // For example, _ID 7 gives "WHERE OA_CostUnitID = 7".
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                MySaveDataToDatabase[0].WHERE_String = "WHERE ";
                // With code "A'1" and name "Box", this builds "WHERE  [Code]=N'A''1' AND
                // [Name]=N'Box'"; quotes are doubled so the literal stays closed. An empty code
                // becomes "([Code] IS NULL OR [Code]=N'')".
                if (CostUnitCode.Trim() != "")
                { MySaveDataToDatabase[0].WHERE_String = MySaveDataToDatabase[0].WHERE_String + " [Code]=N'" + CostUnitCode.Replace("'", "''") + "'"; }
                else
                { MySaveDataToDatabase[0].WHERE_String = MySaveDataToDatabase[0].WHERE_String + " ([Code] IS NULL OR [Code]=N'')"; }
                if (CostUnitName.Trim() != "")
                { MySaveDataToDatabase[0].WHERE_String = MySaveDataToDatabase[0].WHERE_String + " AND [Name]=N'" + CostUnitName.Replace("'", "''") + "'"; }
            }
            // Permission for the record is checked against the view, while the data is read from
            // the table.
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            //--------------------
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[1].TableName = TableName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            // The parent is found through a subquery on this record's ParentID. For ID 7 the full
            // clause is "WHERE OA_CostUnitID IN (SELECT ParentID FROM OA_CostUnit WHERE
            // OA_CostUnitID=7)".
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT ParentID FROM " + TableName;
            if (GetValueByID)
            {
                MySaveDataToDatabase[1].WHERE_String = MySaveDataToDatabase[1].WHERE_String + " WHERE " + IDFieldName + "=" + _ID + ")";
            }
            else
            {
                MySaveDataToDatabase[1].WHERE_String = MySaveDataToDatabase[1].WHERE_String + " WHERE ";
                if (CostUnitCode.Trim() != "")
                { MySaveDataToDatabase[1].WHERE_String = MySaveDataToDatabase[1].WHERE_String + " [Code]=N'" + CostUnitCode.Replace("'", "''") + "'"; }
                else
                { MySaveDataToDatabase[1].WHERE_String = MySaveDataToDatabase[1].WHERE_String + " ([Code] IS NULL OR [Code]=N'')"; }
                if (CostUnitName.Trim() != "")
                { MySaveDataToDatabase[1].WHERE_String = MySaveDataToDatabase[1].WHERE_String + " AND [Name]=N'" + CostUnitName.Replace("'", "''") + "'"; }
                // Closes the IN subquery opened above; the name/code branch appends its filter
                // inside the parentheses.
                MySaveDataToDatabase[1].WHERE_String = MySaveDataToDatabase[1].WHERE_String + ")";
            }
            //--------------------
            if (!MyORIS_Tools.ReadDataFromDatabase(1,MySaveDataToDatabase,WorkingDataTable,
                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!",
                    MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name,
                    "GetProperties", "JaldaDor");
                return false;
            }
            //--------------------
            DataTable_ = WorkingDataTable[0];
            ParentDataTable_ = WorkingDataTable[1];
            //------
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                // The not-found error is logged only when the caller asks for it. A missing record
                // still returns false either way, so callers such as Delete stop here.
                if (!pIgnoreError)
                { ActiveDatabase.ErrorAdd(51051, "", GetValueByID ? IDFieldName + " = " + _ID : "[Name]=" + CostUnitName + ", [Code]=" + CostUnitCode, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor"); }
                return false;
            }
            
            //------
            if (DataTable_.Rows.Count >= 0)
            {
                // Reloads _ID, name and code from the row, so a name/code lookup ends with the
                // real ID, and trimming removes padding from the stored values.
                _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                // PreviousParentID and CostUnitParentID both start from the stored ParentID;
                // FillParentProperties then replaces CostUnitParentID with the parent row's ID, or
                // 0 if no parent row was read.
                PreviousParentID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["ParentID"].ToString());
                CostUnitComment = DataTable_.Rows[0]["Comment"].ToString().Trim();
                CostUnitCode = DataTable_.Rows[0]["Code"].ToString().Trim();
                CostUnitParentID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["ParentID"].ToString());
                CostUnitName = DataTable_.Rows[0]["Name"].ToString().Trim();
            }
            // Runs after the field copy so its parent values win over the ParentID just read.
            FillParentProperties();
            return true;
        }

        private void FillParentProperties()
        {
            // ParentCostUnitCode is not reset here. With no parent row it keeps whatever value it
            // had, while the name becomes empty and the parent ID 0.
            ParentCostUnit = "";
            CostUnitParentID = 0;
            if (ParentDataTable_.Rows.Count > 0)
            {
                ParentCostUnit = ParentDataTable_.Rows[0]["Name"].ToString().Trim();
                // int.Parse throws if the ID text is not a whole number; the other conversions in
                // this class use GetIntValue instead.
                CostUnitParentID = int.Parse(ParentDataTable_.Rows[0][IDFieldName].ToString());
                ParentCostUnitCode = ParentDataTable_.Rows[0]["Code"].ToString().Trim();
            }
        }

        /// <summary>
        /// Prepares an insert under the parent identified by name and/or code. If both are empty,
        /// the parent query looks for a row with empty code and name; finding none is not an error,
        /// so the new unit has no parent.
        /// </summary>
        public bool AddNew(string pParentCostUnitName, DataBase pActiveDataBase, string pParentCode="")
        {
            ActiveDatabase = pActiveDataBase;
            ParentCostUnit = pParentCostUnitName;
            ParentCostUnitCode = pParentCode;
            return PrepareNewProperties(false);
        }

        /// <summary>
        /// Prepares an insert under the parent with this ID. 0 means no parent and skips the
        /// parent-exists check in PrepareNewProperties.
        /// </summary>
        public bool AddNew(int pParentID, DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            CostUnitParentID = pParentID;
            return PrepareNewProperties(true);
        }

        /// <summary>
        /// When loading by ID, name and code are blanked because they will be read from the row.
        /// When loading by name/code they are kept as search values, and _ID is zeroed instead. The
        /// comment is always cleared.
        /// </summary>
        private void ClearPublicVariables(bool GetValueByID)
        {
            if (GetValueByID)
            {
                CostUnitName = "";
                CostUnitCode = "";
            }
            else
            { _ID = 0; }
            CostUnitComment = "";
        }

        /// <summary>
        /// Builds the insert state: slot 0 holds the record, read with a condition on ID 0 rather
        /// than a stored record, and slot 1 holds the requested parent. UpdateAction is set to
        /// Insert before anything else.
        /// </summary>
        private bool PrepareNewProperties(bool GetByID)
        {
            UpdateAction = GalmeBex.ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables(GetByID);
            // Reset regardless of the branch above, so an instance reused after a Get cannot
            // insert over the loaded ID.
            _ID = 0;
            //--------------------
            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTable = new DataTable[2];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            //--------------------
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[1].TableName = TableName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            if (GetByID)
            {
                // For example, parent ID 12 gives "WHERE OA_CostUnitID=12".
                MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + "=" + CostUnitParentID;
            }
            else
            {
                MySaveDataToDatabase[1].WHERE_String = "WHERE ";
                // There are four cases. Both empty matches a row with empty code and name. Both
                // given matches both. Otherwise it matches whichever one is given, so code "P1"
                // with an empty name becomes "WHERE  [Code]=N'P1'".
                if (ParentCostUnitCode.Trim() == "" && ParentCostUnit.Trim() == "")
                { MySaveDataToDatabase[1].WHERE_String = MySaveDataToDatabase[1].WHERE_String + " ([Code] IS NULL OR [Code]=N'') AND ([Name] IS NULL OR [Name]=N'')"; }
                else if (ParentCostUnitCode.Trim() != "" && ParentCostUnit.Trim() != "")
                { MySaveDataToDatabase[1].WHERE_String = MySaveDataToDatabase[1].WHERE_String + " [Code]=N'" + ParentCostUnitCode.Replace("'", "''") + "' AND [Name]=N'" + ParentCostUnit.Replace("'", "''") + "'"; }
                else if (ParentCostUnitCode.Trim() != "")
                { MySaveDataToDatabase[1].WHERE_String = MySaveDataToDatabase[1].WHERE_String + " [Code]=N'" + ParentCostUnitCode.Replace("'", "''") + "'"; }
                else if (ParentCostUnit.Trim() != "")
                { MySaveDataToDatabase[1].WHERE_String = MySaveDataToDatabase[1].WHERE_String + " [Name]=N'" + ParentCostUnit.Replace("'", "''") + "'";}
            }

            //--------------------
            if (!MyORIS_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, 
                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!",
                    MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name,
                    "PrepareNewProperties", "JaldaDor");
                return false;
            } 
            //---------------------
            DataTable_ = WorkingDataTable[0];
            ParentDataTable_ = WorkingDataTable[1];
            //------
            if ( (GetByID && CostUnitParentID > 0) || (!GetByID && (ParentCostUnit != "" || ParentCostUnitCode != "")))
            { 
                if (ParentDataTable_.Rows.Count == 0)
                {
                    // The detail shows what was asked for, such as " ID [12]" or "[Sales],[P1]",
                    // tagged for translation.
                    ActiveDatabase.ErrorAdd(51001, "", "<T>Parent</T>" + 
                        (GetByID ?
                        " ID [" + CostUnitParentID.ToString() + "]" :
                        "[" + ParentCostUnit + "],[" + ParentCostUnitCode + "]"),
                        MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name,
                        "PrepareNewProperties", "JaldaDor");
                    return false;
                }
            }
            // Leaves CostUnitParentID at the found parent's ID, or 0 if none was read. The ID is
            // what SetProperties writes to ParentID.
            FillParentProperties();
            return true;
        }
        //*******************************
        private void SetProperties()
        {
            DataTable_.Rows[0]["Comment"] = CostUnitComment;
            // An empty code is stored as NULL, not as an empty string. That is why the lookups in
            // GetProperties accept either form.
            if (CostUnitCode == ""){DataTable_.Rows[0]["Code"] = DBNull.Value;}
            else{DataTable_.Rows[0]["Code"] = CostUnitCode;}
            DataTable_.Rows[0]["Name"] = CostUnitName;
            // This is the parent chosen by the caller, written even if unchanged; PreviousParentID
            // keeps the old value for the tree update.
            DataTable_.Rows[0]["ParentID"] = CostUnitParentID;
        }
        //********************************************************************
        public bool Update()
        {
            // The row must hold the edited values before the permission test, because
            // IsActionEnable receives DataTable_ and can check the record against the permission
            // condition it fills in.
            SetProperties();

            //-----------------------
            if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false)
            { return false; }
            // Validation runs before the transaction starts, so a rejected edit never opens or
            // touches one.
            if (CheckProperties(UpdateAction) == false)
            { return false; }

            //------------------------
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // "Name" and -1 are passed through to the save tool unchanged. _ID goes by ref so the
            // tool can hand back the key of a new row.
            bool Successfull = MyORIS_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable,
                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            if (Successfull)
            {
         	    // Recomputes tree data for the saved node with both its new and previous parent,
         	    // inside the same transaction, so a move updates both branches or neither.
         	    Successfull = MyORIS_Tools.SetLeafAndLevelProperties(TableName, IDFieldName, _ID, CostUnitParentID, PreviousParentID,
                    ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            }

            if (!Successfull)
            {
                // A failed save or tree update rolls back. IsExternalDBTransaction, set by
                // DB_BeginTransaction, lets the tool leave a caller's outer transaction alone.
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                // RecordVisualizer prefixes the tool's description with the ID and name, for
                // example "OA_CostUnitID=7 [Sales]\n".
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer()+
                    MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name,
                    "Update", "MelroRo");
                return false;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // Reads the key back from the saved row after commit, so after an insert ID returns
            // the new record's key.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            return true;
        }  
        //---------------------
        private string RecordVisualizer()
        { return IDFieldName + "=" + _ID.ToString()+  " [" + CostUnitName + "]" + "\n"; }
        //---------------------
        private bool IsExternalDBTransaction;

        //********************************************************************
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // ID and database are set first because both the license error and GetProperties use
            // them.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            // Without either license, deletes are refused outright; the same gate appears in
            // CheckProperties for Update.
            if (ActiveDatabase.LicenseManagerialAccounting == 0 && ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "",
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "ListRefresh", "JaldaDor");
                return false;
            }

            // Reloads the record by ID with the Delete action. This refreshes the parent fields
            // used for the tree update and fails if the record no longer exists.
            if (!GetProperties( ActionTypeENUM.ActionType_Delete,true, pIgnoreError))
            { return false; }

            UpdateAction = ActionTypeENUM.ActionType_Delete;
            if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false)
            { return false; }
            // Children block the delete. CheckProperties is not called on this path, so only the
            // permission and children checks apply.
            if (CheckSubAccountExistance() == false)
            { return false; }
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            bool Successfull = MyORIS_Tools.SaveOneToManyDataToDatabase(
                                    (int)UpdateAction, ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable,
                                    ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                                    ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (Successfull)
            {
                // Same tree recomputation as in Update. For a delete the new and previous parents
                // are equal, both taken from the reload above.
                Successfull = MyORIS_Tools.SetLeafAndLevelProperties(TableName, IDFieldName, _ID, CostUnitParentID, PreviousParentID,
                    ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            }

            if (!Successfull)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!",
                    MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "RealDelete", "MelroRo");
                return false;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return true;
        }  

        // ********************************************************************************
        // ********************************************************************************
        // ********************************************************************************

        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Any error already recorded on the database object stops the save, including errors
            // from earlier unrelated calls.
            if(ActiveDatabase.IsError())
            {return false; }

            if (ActiveDatabase.LicenseManagerialAccounting == 0 && ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "",
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "ListRefresh", "JaldaDor");
                return false;
            }

            if(UpdateAction!= ActionTypeENUM.ActionType_Delete)
            {
                //-------- CostUnitName can not be empty -----------------------
                if(MyORIS_Tools.GetStringValue(CostUnitName)=="")
                {                    
                    ActiveDatabase.ErrorAdd(51258, "",
                        UpdateAction == ActionTypeENUM.ActionType_Update ? 
                            "OA_CostUnitID [" + ID + "]" : "", "",
                        ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        GetType().Name, "CheckProperties", "JaldaDor");
                    return false;
                }
                //-------- CostUnitName & CostUnitCode can not be repeated! -----------------------
                string ID_String = (MyORIS_Tools.GetValue(@"SELECT [OA_CostUnitID] FROM [OA_CostUnit] WHERE [Name]=N'" +
                    CostUnitName.Replace("'","''") + @"' AND [Code]=N'" + MyORIS_Tools.GetStringValue(CostUnitCode).
                    Replace("'", "''") + @"' AND " + IDFieldName + "<>" + ID.ToString(), ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (ID_String != "")
                {
                    ActiveDatabase.ErrorAdd(51132, "",
                        "<T>Name</T> [" + CostUnitName + "]\n" +
                        "OA_CostUnitID [" + ID_String + "]", "",
                        ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        GetType().Name, "CheckProperties", "JaldaDor");
                    return false;
                }
            }

            //------- Just top parent cost unit  can be with no parent-------------------
            if(!CheckParent()) {return false; }
            //------- Check Code duplication, not to use same Code for different CostUnit -----------
            if (!CheckCode()) { return false; }

            // The descendant and budget checks need a stored record and a previous parent, so
            // inserts skip them.
            if(UpdateAction == ActionTypeENUM.ActionType_Update)
            {
                //-------The new parent can not be in the progeny of cost unit -----------
                if (!CheckParentInProgeny()) { return false; }
                if (!CheckBudgetTransactionExistsnce()) { return false; }
            }
            return true;
        }

        /// <summary>
        /// Rejects a code already used by another record. Rows this class saved with an empty code
        /// hold NULL (see SetProperties), and NULL never equals N'', so they do not count as
        /// duplicates of an empty code.
        /// </summary>
        private bool CheckCode()
        {
            if (UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                string ID_String = (MyORIS_Tools.GetValue(@"SELECT [OA_CostUnitID] FROM [OA_CostUnit] WHERE [Code]=N'" +
                    MyORIS_Tools.GetStringValue(CostUnitCode).Replace("'", "''") + @"' AND " + IDFieldName +
                    "<>" + ID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                    ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (ID_String != "")
                {
                    // The error detail looks up the clashing record's name by the ID just found,
                    // so the message shows code, name and ID together.
                    ActiveDatabase.ErrorAdd(51272, "",
                        "<T>Code</T> [" + CostUnitCode.Replace(" ", "") + "]\n<T>Name</T> [" +
                        MyORIS_Tools.GetValue(@"SELECT [Name] FROM [OA_CostUnit] WHERE [OA_CostUnitID]=" + ID_String,
                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                        ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) +
                        "]\nOA_CostUnitID [" + ID_String + "]",
                        "", ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        GetType().Name, "CheckProperties", "JaldaDor"); return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Blocks moving a unit to another parent when it or any descendant has managerial entries
        /// committed to it. The progeny list goes into an IN clause, and a first entry ID other
        /// than 0 triggers error 51288.
        /// </summary>
        private bool CheckBudgetTransactionExistsnce()
        {
            // An unchanged parent needs no check, so updates that only rename or edit the comment
            // skip both queries.
            if (PreviousParentID == CostUnitParentID)
            { return true; }
            string ProgenyIDString = "";
            // GetProgeny fills ProgenyIDString by ref with this unit's subtree IDs, which are
            // spliced into the IN list below as they are.
            MyORIS_Tools.GetProgeny(ref ProgenyIDString, "OA_CostUnit", "OA_CostUnitID", ID.ToString(),
                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection,
                ActiveDatabase.oTrans, ActiveDatabase.ConnectionTimeout);

            string ID_String = (MyORIS_Tools.GetValue(@"SELECT TOP (1) [OA_ManagerialEntriesID] FROM [OA_ManagerialEntries] WHERE " +
                @"[OA_CostUnitIDCommitment] IN (" + ProgenyIDString + @")", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                 ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            // GetIntValue turns the empty result of "no entry" into 0, which passes.
            if (MyORIS_Tools.GetIntValue(ID_String) == 0)
            { return true; }
            ActiveDatabase.ErrorAdd(51288, "", "[OA_ManagerialEntriesID]=" + ID_String + "\n<T>Cost unit</T> [" +CostUnitCode+ " " + CostUnitName + "]",
                "", ErrorTypeENUM.ErrorType_Error,
                Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                GetType().Name, "CheckProperties", "JaldaDor"); return false;
            
        }


        /// <summary>
        /// Rejects a parent that lies inside this unit's own subtree, which would make a cycle. For
        /// example, moving A under its grandchild C fails with error 51006.
        /// </summary>
        private bool CheckParentInProgeny()
        {
            // The descendant test runs on both database editions.
            if (MyORIS_Tools.ExistsIDInProgeny(CostUnitParentID, TableName,
            IDFieldName, _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, 
            ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(51006, "", "<T>Parent can not be descendant!</T>\n" +
                    "<T>Parent ID</T> " + CostUnitParentID.ToString() + "\n" +
                    "<T>CostUnit</T> [" + CostUnitName + "]", "", ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "CheckProperties", "JaldaDor"); return false;
            }
            return true;
        }

        private bool CheckParent()
        {
            // Self-parenting is tested only for stored records. A new unit has _ID 0 and often
            // parent 0, which would otherwise match.
            if(CostUnitParentID==_ID && _ID>0)
            {
                ActiveDatabase.ErrorAdd(51008, "", "<T>Parent can not be itself.</T>\n ID = " + _ID + " ,  ParentID = " + CostUnitParentID + " ", "",
                                ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor"); 
                return false;
            }
            //------------
            if (UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                //the parent must be exists, But if id is 0 means that is not defined so no check is required
                 if(CostUnitParentID != 0 &&
                     MyORIS_Tools.GetValue(IDFieldName, TableName, 
                     IDFieldName + "=" + CostUnitParentID, 
                     ActiveDatabase.DBCeConnection,
                     ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, 
                     ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) == "")
                {
                    ActiveDatabase.ErrorAdd(51001, "", "CostUnitParentID=" + CostUnitParentID, "",
                                ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckParent", "JaldaDor");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns false, after logging error 51015, when any row names this unit as its parent; a
        /// unit must be emptied of children before Delete goes on.
        /// </summary>
        private bool CheckSubAccountExistance()
        {
            string HasProgeny = "";
            // The compact edition runs the plain column lookup, which yields "1" only if a child
            // row exists. The server edition uses IF EXISTS, which always returns 1 or 0. Either
            // way, "1" means children exist.
            if(ActiveDatabase.isDBCompactEdition)
            {
                HasProgeny = MyORIS_Tools.GetValue("1", TableName," [ParentID] =" + _ID, ActiveDatabase.DBCeConnection, 
                    ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
            }
            else
            {
                HasProgeny=MyORIS_Tools.GetValue(" IF EXISTS(SELECT * FROM " + TableName +  " WHERE [ParentID] =" + _ID +
                    " ) SELECT 1 ELSE SELECT 0", ActiveDatabase.DBConnection,
                    ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
            }
            if (HasProgeny == "1")
            {
                ActiveDatabase.ErrorAdd(51015, "", "[" +
                    CostUnitName.Trim() +
                    "] <T>Cost Unit has sub CostUnit(s).</T>\n<T>First delete sub CostUnit(s).</T>", "",
                    ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    GetType().Name, "CheckProperties", "JaldaDor"); return false;
            }
            return true;
        }
        // ********************************************************************************

        public int ID{get { return _ID; }}
        //****************************************************************
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        /// <summary>
        /// Tables paired by index with MySaveDataToDatabase; the save tool receives both arrays
        /// together.
        /// </summary>
        private DataTable[] WorkingDataTable;
        // ********************************************************************************
    }
}
