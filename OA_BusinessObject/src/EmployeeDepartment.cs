/*
 * Loads, edits, saves and deletes one department record from a table whose rows point to a parent
 * row through ParentID, together with that department's position titles, and also fills list
 * tables from the department view. Get, AddNew and Delete store the database and call
 * GetProperties, which builds four query descriptors, reads them into WorkingDataTable and copies
 * the department row into the public fields. The caller then changes those fields or the
 * EmployeePositionTitleView table and calls Update, which writes them back, syncs the title rows,
 * checks permissions and saves everything in one transaction. The list side is separate:
 * ListFillData prepares its own descriptors and ListRefresh reads them, and PageCount and RowCount
 * only work after that.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using GalmeBex;
using OA_BusinessObject;


namespace OA_BusinessObject 
{
    /// <summary>
    /// One instance holds one record's values and working tables, so Update needs a prior Get or
    /// AddNew on the same instance, and Delete loads its own record first.
    /// </summary>
    [ComVisible(true)]
    public class EmployeeDepartment: IDisposable
    {
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Assigned by each public entry point; every other method takes its connections,
        /// transactions and permission checks from here, so calling them before an entry point
        /// fails on a null reference.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Row 0 is the department record being edited; SetProperties, Update and RecordVisualizer
        /// all read or write that row.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        /// <summary>
        /// The parent department's row, read only so that FillParentProperties can set ParentName
        /// and ParentID.
        /// </summary>
        private DataTable ParentDataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();

        /// <summary>
        /// Editable list of position titles read from the view; callers change it, and Update
        /// copies its Name, "Nominal wage" and order into EmployeePositionTitleDataTable before
        /// saving.
        /// </summary>
        public DataTable EmployeePositionTitleView = new DataTable();
        /// <summary>
        /// Rows of OA_EmployeePositionTitle that are actually saved with the department, matched to
        /// the view rows by OA_EmployeePositionTitleID.
        /// </summary>
        public DataTable EmployeePositionTitleDataTable = new DataTable();

        /// <summary>
        /// Set by GetProperties and RealDelete; its value chooses insert, update or delete when
        /// Update saves.
        /// </summary>
        public ActionTypeENUM UpdateAction;

        private int _ID;
        private string _Name;
        public string ViewName = "ViewOA_EmployeeDepartment";
        public string TableName = "OA_EmployeeDepartment";
        public string IDFieldName = "OA_EmployeeDepartmentID";
        public string ParentName;
        /// <summary>
        /// Parent as read at load time; Update passes it with the current ParentID so
        /// SetLeafAndLevelProperties gets both the old and the new parent.
        /// </summary>
        public int PreviousParentID;
        /// <summary>
        /// For AddNew this is the parent to attach to before loading; after any load
        /// FillParentProperties replaces it with the ID from the parent row, or 0 when none was
        /// found.
        /// </summary>
        public int ParentID;
        public string Comment;
        public DataSet ListDataSet;

        /// <summary>
        /// List query descriptors: slot 0 is the department view, and slot 1, present only when
        /// related info is requested, is the position title view.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;

        /// <summary>
        /// The adapters are passed by ref to the list reads, so they persist on the instance
        /// between ListRefresh calls.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        /// <summary>
        /// Four load descriptors, in order: department row, title rows, title view, parent row.
        /// Allocated on the first load and reused, so fields not set in GetProperties keep their
        /// earlier values.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;

        /// <summary>
        /// One descriptor used after a commit to reread the saved title rows with their new IDs.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseSQ;
        private DataTable[] WorkingDataTableSQ;

        /// <summary>
        /// Filled by DB_BeginTransaction and handed back to commit or rollback, so both ends of a
        /// save work from the same transaction state.
        /// </summary>
        private bool IsExternalDBTransaction;


        public EmployeeDepartment()
        {
        }

        // Implement IDisposable.
        public void Dispose()
        {
            Dispose(true);
            // No finalizer is declared here, so this matters only for a derived type that adds
            // one.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only references are dropped; the tools helper is the only member that is disposed.
            // Afterwards the instance can't be reused, since its tables are null.
            if (disposing)
            {
                if (WorkingDataTableForList != null)
                {
                    WorkingDataTableForList = null;
                }
                if (WorkingDataTable != null)
                {
                    WorkingDataTable = null;
                }
                if (DataTableForCheckProps != null)
                {
                    DataTableForCheckProps = null;
                }
                if (ParentDataTable_ != null)
                {
                    ParentDataTable_ = null;
                }
                if (DataTable_ != null)
                {
                    DataTable_ = null;
                }
                if (EmployeePositionTitleView != null)
                {
                    EmployeePositionTitleView = null;
                }
                if (EmployeePositionTitleDataTable != null)
                {
                    EmployeePositionTitleDataTable = null;
                }
                if (ListDataSet != null)
                {
                    ListDataSet = null;
                }
                if (WorkingDataTableSQ != null)
                {
                    WorkingDataTableSQ = null;
                }
                MyDORVOTRO_Tools.Dispose();
            }
        }

        public string Name 
        {
            get { return _Name; }
            set 
            {
                // Stores the name as one line, e.g. "Sales\r\nEast" becomes "SalesEast" where
                // NewLine is "\r\n". A null value throws here.
                _Name = value.Replace(Environment.NewLine, "");
            }
        }

        /// <summary>
        /// Comes from the first list descriptor after a read, so ListFillData must run first;
        /// before that the array is null and this throws.
        /// </summary>
        public int PageCount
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

        /// <summary>
        /// Same source and the same need for a prior ListFillData call as PageCount.
        /// </summary>
        public int RowCount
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

        /// <summary>
        /// Wraps ListFillData without related info and ignores its bool result; on a failed read
        /// the caller gets the empty fallback table ListRefresh produces.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, Int32 SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", Int32 PageNumber = 0)
		{
			DataTable Result = new DataTable();
			ListFillData(pActiveDataBase, ref Result, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber);
			return Result;
		}
		
        /// <summary>
        /// Sets the array sizes and the fixed descriptor fields, then reads through ListRefresh,
        /// which later calls may repeat with a new sort or filter.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, Int32 SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool GetRelatedTableInfo = false, Int32 PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;
            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
                WorkingDataTableForList = new DataTable[2];
            }
            else
            {
                MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
                WorkingDataTableForList = new DataTable[1];
            }
            
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            // ListRefresh overwrites this with the permission-filtered or blocking condition, so
            // it is only a starting value.
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            // Top count and page number stay in the descriptor, so a later ListRefresh reads the
            // same page.
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList[1].TableName = "ViewOA_EmployeePositionTitle";
                MySaveDataToDatabaseForList[1].ID_FieldName = "OA_EmployeePositionTitleID";
                MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;
            }
            //---------------------------------------------------------------

            return ListRefresh(ref ListDataTable,  Filter_String, SORT_String, GetRelatedTableInfo);
        }

        /// <summary>
        /// Needs a prior ListFillData for the same instance; passing GetRelatedTableInfo true here
        /// when that call used false indexes past a one-slot array.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, bool GetRelatedTableInfo = false)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // An unreadable table gets the always-false condition 1=2, so the read returns an
            // empty table that still has its columns instead of failing.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
               MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // The caller's filter is merged with the view permissions by GetViewPermission,
                // and the result becomes the list's WHERE.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }


            if (GetRelatedTableInfo)
            {
                // On the compact edition the view's SQL text is fetched from OA_Views and inlined
                // as a derived table aliased with the view name, so the same WHERE can run over
                // it.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    string ViewDeclaration = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                    // The title rows are limited to departments that pass the list filter, e.g. a
                    // filter matching departments 4 and 9 yields only the titles whose
                    // OA_EmployeeDepartmentID is 4 or 9.
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM (" + ViewDeclaration + ") AS " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                else
                {
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                // Titles come back ordered by department ID, so each department's titles are
                // adjacent.
                MySaveDataToDatabaseForList[1].ORDERBY_String = MyDORVOTRO_Tools.GlueORDERBY(IDFieldName);
            }

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                // After a failed read, the list is read again with no rows and no sort so the
                // caller still gets a table with the columns; the result of that retry is not
                // checked, and false is returned either way.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                {
                    // Do NOTHING 
                }
                return false;
            }
            ListDataTable = WorkingDataTableForList[0];

            if (GetRelatedTableInfo)
            {
                // Related info is published through ListDataSet, not through ListDataTable.
                fillAdditionalFields(ref ListDataTable);
            }
            
            return true;
        }

        private void fillAdditionalFields(ref DataTable ListDataTable)
        {
            ListDataSet = new DataSet();
            // Copies are added, so later reads into WorkingDataTableForList leave ListDataSet as
            // it was.
            ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy());

        }

        public void ListSynchronizeOneRecord(DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            // Refreshes the row whose ID is ID_Values in the given list table, using the
            // connections of the database from the last list or load call.
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }


        /// <summary>
        /// Get a EmployeeDepartment object from the database that corresponds to an ID value
        /// </summary>
        /// <param name="pID"> EmployeeDepartment database ID to retrieve from database </param>
        /// <param name="pActiveDataBase"> Database we want to use</param>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // _ID is set before loading because GetProperties builds its WHERE clauses from it,
            // and ClearPublicVariables keeps _ID on a by-ID load.
            _ID = pID;
            
            ActiveDatabase = pActiveDataBase;

            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        /// <summary>
        /// Get a EmployeeDepartment object from the database that corresponds to an Name value
        /// </summary>
        /// <param name="pName"> EmployeeDepartment database Name to retrieve from database</param>
        /// <param name="pActiveDataBase"> Database we want to use</param>
        public bool Get(string pName, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // On a by-name load Name is kept and _ID is cleared; the real ID then comes from the
            // loaded row.
            Name = pName;

            ActiveDatabase = pActiveDataBase;

            return GetProperties(ActionTypeENUM.ActionType_Update, false, pIgnoreError);
        }

        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        {
            // Must precede ClearPublicVariables, which reads UpdateAction to decide whether to
            // clear _ID.
            UpdateAction = pUpdateAction;

            ClearPublicVariables(GetValueByID);
            //-----------------   MyDORVOTRO_Tools.SaveDataToDatabaseStruct -----------------------------
            //								Data to save and retrieve from the database 
            //-----------------------------------------------------------------------------------------
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                // Returns false without adding an error entry, and leaves the tables from any
                // earlier load in place.
                return false;
            }

            if (MySaveDataToDatabase == null)
            {
                MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[4];
                WorkingDataTable = new DataTable[4];
            }
            
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            if (pUpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                // For an insert the department query asks for ID 0, whatever _ID holds.
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName +" = " + 0;
            }
            else
            {
                if (GetValueByID)
                {
                    MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName +" = " + _ID;
                }
                else
                {
                    // Quotes are doubled for the SQL literal, e.g. O'Neil becomes N'O''Neil', and
                    // the N prefix makes it a Unicode string.
                    MySaveDataToDatabase[0].WHERE_String = "WHERE [Name]=N'" + Name.Replace("'", "''") + "'";
                }
            }
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableName = "OA_EmployeePositionTitle";
            MySaveDataToDatabase[1].ID_FieldName = "OA_EmployeePositionTitleID";
            if (GetValueByID)
            {
                // By ID the titles are selected directly through their department ID; on an insert
                // _ID was cleared to 0 first.
                MySaveDataToDatabase[1].WHERE_String = "WHERE " +IDFieldName+" = " + _ID;
            }
            else
            {
                // By name the department ID isn't known yet, so a subquery on the department table
                // finds it from Name.
                MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT [" + IDFieldName + "] FROM [" + TableName + "] WHERE [Name]=N'" + Name.Replace("'", "''") + "')";
            }
            MySaveDataToDatabase[1].ViewForPermission = "ViewOA_EmployeePositionTitle";

            //currently one more table need to be downloaded 
            MySaveDataToDatabase[2].TableName = "ViewOA_EmployeePositionTitle";
            MySaveDataToDatabase[2].ID_FieldName = "OA_EmployeePositionTitleID";
            if (GetValueByID)
            {
                MySaveDataToDatabase[2].WHERE_String = "WHERE " + IDFieldName +" = " + _ID;
            }
            else
            {
                MySaveDataToDatabase[2].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT [" + IDFieldName + "] FROM [" + TableName + "] WHERE [Name]=N'" + Name.Replace("'", "''") + "')";
            }
            // The view rows are for display and editing only and are never written back through
            // this descriptor.
            MySaveDataToDatabase[2].TableIsNotForUpdate = true;

            MySaveDataToDatabase[3].TableName = TableName;
            MySaveDataToDatabase[3].ID_FieldName = IDFieldName;
            if (pUpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                // For an insert there is no stored row to take ParentID from, so the parent passed
                // to AddNew is used directly.
                MySaveDataToDatabase[3].WHERE_String = "WHERE " + IDFieldName + "=" + ParentID;
            }
            else
            {
                // Otherwise a subquery finds the parent via the record's own ParentID, e.g. record
                // 7 with ParentID 3 loads row 3.
                MySaveDataToDatabase[3].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT ParentID FROM " + TableName;
                MySaveDataToDatabase[3].WHERE_String = MySaveDataToDatabase[3].WHERE_String + " WHERE " + IDFieldName + "=" + _ID + ")";
            }
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;

           
            //----------------   MyDORVOTRO_Tools.ReadDataFromDatabase ------------------
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase((int)UpdateAction, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            // The result tables are picked by their descriptor index, so this mapping must follow
            // the descriptor order above.
            DataTable_ = WorkingDataTable[0];
            ParentDataTable_ = WorkingDataTable[3];
            EmployeePositionTitleDataTable = WorkingDataTable[1];
            EmployeePositionTitleView = WorkingDataTable[2];
            //---------------------------------------------------

            if ((UpdateAction != ActionTypeENUM.ActionType_Insert) && (DataTable_.Rows.Count == 0))
            {
                // Callers choose whether a missing record is logged with error 51051; by default
                // it isn't, and false is returned either way.
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                }
                return false;
            }
            
            if ((UpdateAction != ActionTypeENUM.ActionType_Insert) && (DataTable_.Rows.Count > 0))
            {
                // The ID is taken from the row so that a by-name load learns the record's ID.
                _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
				// Kept apart from ParentID so the save can compare the old parent with the new
				// one.
				PreviousParentID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ParentID"].ToString().Trim());
                Name = DataTable_.Rows[0]["Name"].ToString().Trim();

                // Overwritten right after by FillParentProperties from the parent row, which
                // yields 0 when the parent row isn't found.
                ParentID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ParentID"].ToString().Trim());
                Comment = DataTable_.Rows[0]["Comment"].ToString().Trim();
            }

            // Runs for inserts too, where the parent row was read from the ParentID given to
            // AddNew.
            FillParentProperties();
            return true;
        }

        private void FillParentProperties()
        {
            ParentName = "";
            ParentID = 0;
            if (ParentDataTable_.Rows.Count > 0)
            {
                ParentName = ParentDataTable_.Rows[0]["Name"].ToString().Trim();
                // int.Parse throws if the parent's ID field can't be read as a number.
                ParentID = int.Parse(ParentDataTable_.Rows[0][IDFieldName].ToString());
            }
        }

        /// <summary>
        /// Loads an empty record under pParentID; the caller then sets Name, Comment and titles and
        /// calls Update to insert.
        /// </summary>
        public bool AddNew(int pParentID, DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            ParentID = pParentID;
            return GetProperties(ActionTypeENUM.ActionType_Insert, true, true);
        }

        private void ClearPublicVariables(bool GetValueByID)
        {
            // Each outcome for _ID: insert clears it; a by-name load clears it; an update by ID
            // keeps it.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                _ID = 0;
            }

            if (GetValueByID)
            {
                Name = "";
            }
            else
            {
                _ID = 0;
            }
            Comment = "";
        }

        /// <summary>
        /// Copies the public fields into the loaded row; without a loaded row 0 this throws.
        /// </summary>
        private void SetProperties()
        {
            DataTable_.Rows[0]["Name"] = Name;
            DataTable_.Rows[0]["ParentID"] = ParentID;
            DataTable_.Rows[0]["Comment"] = Comment;

        }

    

        public bool Update()
        {
            // Runs before the permission check so the check sees the new values;
            // Fill_EmployeePositionTitleDataTable likewise runs before the title check.
            SetProperties();

            if (!ActiveDatabase.IsActionEnable((ActionTypeENUM)UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            Fill_EmployeePositionTitleDataTable();
            if (!ActiveDatabase.IsActionEnable((ActionTypeENUM)UpdateAction, "ViewOA_EmployeePositionTitle", "OA_EmployeePositionTitle", ref MySaveDataToDatabase[1].PermissionWHERE_String, EmployeePositionTitleDataTable))
            {
                return false;
            }

            // The department save and the hierarchy update below share this transaction.
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);


            //--------------------------  MyDORVOTRO_Tools.SaveDataToDatabase
            bool myResult = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            if (myResult)
            {
                // Runs only after a successful save, with both the new and previous parent.
                myResult = MyDORVOTRO_Tools.SetLeafAndLevelProperties(TableName, IDFieldName, _ID, ParentID, PreviousParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            }
            if (!myResult)
            {
                // Either failure rolls back the department and title changes together, and the
                // error entry starts with the record's ID and name.
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo", 0);
                return false;
            }
            //--------------------------------------------------

            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            // _ID is refreshed from the saved row, so after an insert ID returns the stored
            // record's ID.
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            //OA_EmployeePositionTitle Correct ID values
            MySaveDataToDatabaseSQ = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableSQ = new DataTable[1];

            MySaveDataToDatabaseSQ[0].TableName = MySaveDataToDatabase[1].TableName;
            MySaveDataToDatabaseSQ[0].ID_FieldName = MySaveDataToDatabase[1].ID_FieldName;
            // The saved title rows are reread by department ID to get the IDs the database gave
            // them.
            MySaveDataToDatabaseSQ[0].WHERE_String = "[OA_EmployeeDepartmentID]=" + _ID;
            

            // The save is already committed at this point, so false here doesn't mean nothing was
            // stored.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabaseSQ, WorkingDataTableSQ, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            // Writes those IDs back into the view table so a later Update finds the rows by ID
            // instead of adding them again.
            CopyTables(WorkingDataTableSQ[0], EmployeePositionTitleView, "OA_EmployeePositionTitleID");
            //---------------------------
            return true;
        }

        /// <summary>
        /// Matches rows by SequenceNumber, which Fill_EmployeePositionTitleDataTable set to 1..n in
        /// both tables; e.g. the view row with SequenceNumber 3 gets the ID of the source row
        /// numbered 3. The parameter IDFieldName hides the field of the same name.
        /// </summary>
        private void CopyTables(DataTable SourceTable, DataTable DestTable, string IDFieldName)
        {
            for (int RecordNumberDest = 0; RecordNumberDest < DestTable.Rows.Count; RecordNumberDest++)  // Run all records Dest
            {
                int RecordNumber_Source = MyDORVOTRO_Tools.FindInDataTable(SourceTable, "SequenceNumber", DestTable.Rows[RecordNumberDest]["SequenceNumber"].ToString(), 0, false);
                if (RecordNumber_Source != -1)
                {
                    DestTable.Rows[RecordNumberDest][IDFieldName] = SourceTable.Rows[RecordNumber_Source][IDFieldName];
                }
            }
            // Accepting changes keeps the copied IDs from marking the view rows as modified.
            DestTable.AcceptChanges();
        }

        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError=true) 
        {
            _ID=pID;
            
           
            ActiveDatabase = pActiveDataBase;

            // Loading first fills the tables and permission descriptors that RealDelete uses.
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError))
            {
                return false;
            }

            return RealDelete();
        }

        private bool RealDelete()
        {
            // Set again so the permission checks and the save act as a delete.
            UpdateAction = ActionTypeENUM.ActionType_Delete;

            if (!ActiveDatabase.IsActionEnable((ActionTypeENUM)UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            if (!ActiveDatabase.IsActionEnable((ActionTypeENUM)UpdateAction, "ViewOA_EmployeePositionTitle", "OA_EmployeePositionTitle", ref MySaveDataToDatabase[1].PermissionWHERE_String, EmployeePositionTitleDataTable))
            {
                return false;
            }

            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            //--------------------------  MyDORVOTRO_Tools.SaveDataToDatabase
            bool myResult = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1, "LegalName", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            if (myResult)
            {
                // Runs with the same parent values after the delete, inside the same transaction.
                myResult = MyDORVOTRO_Tools.SetLeafAndLevelProperties(TableName, IDFieldName, _ID, ParentID, PreviousParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            }
            if (!myResult)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }
            //--------------------------------------------------

            
            
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

        private string RecordVisualizer()
        {
            // E.g. "OA_EmployeeDepartmentID=7 [Sales]" plus a newline, placed before the error
            // text.
            return IDFieldName + "=" + _ID.ToString() + " [" + Name + "]" + "\n";
        }


        public DataTable GetDataTableEmployeePositionTitle()
        {
            // Returns the live table, so the caller's edits to it are what the next Update saves.
            return EmployeePositionTitleView;
        }

        /// <summary>
        /// First pass marks for deletion the title rows with ID 0 or whose ID no longer appears in
        /// the view; second pass updates or adds one row for each view row.
        /// </summary>
        public void Fill_EmployeePositionTitleDataTable()
        {
            for (int RecordNumber_Real = EmployeePositionTitleDataTable.Rows.Count - 1; RecordNumber_Real >= 0; RecordNumber_Real--)
            {
                // Fields of a deleted row can't be read through the default version, so such rows
                // are skipped.
                if (EmployeePositionTitleDataTable.Rows[RecordNumber_Real].RowState == DataRowState.Deleted) continue;
                if (MyDORVOTRO_Tools.GetIntValue(EmployeePositionTitleDataTable.Rows[RecordNumber_Real]["OA_EmployeePositionTitleID"].ToString()) == 0)
                {
                    // Delete only marks the row, unless the row was newly added, which removes it;
                    // the loop runs backwards so that shifts no index still to be visited.
                    EmployeePositionTitleDataTable.Rows[RecordNumber_Real].Delete();
                }
                else if (MyDORVOTRO_Tools.FindInDataTable(EmployeePositionTitleView, "OA_EmployeePositionTitleID", EmployeePositionTitleDataTable.Rows[RecordNumber_Real]["OA_EmployeePositionTitleID"].ToString(), 0, false) == -1)
                {
                    // A title the caller removed from the view is marked deleted here and removed
                    // on save.
                    EmployeePositionTitleDataTable.Rows[RecordNumber_Real].Delete();
                }
            }
            bool IsNew;
            for (int RecordNumber = 0; RecordNumber < EmployeePositionTitleView.Rows.Count; RecordNumber++)  // Run all records
            {
                IsNew = false;
                int RecordNumber_Real = -1;
                // A view row with ID 0 is a title added by the caller, so it always becomes a new
                // row.
                if (MyDORVOTRO_Tools.GetIntValue(EmployeePositionTitleView.Rows[RecordNumber]["OA_EmployeePositionTitleID"].ToString()) > 0)
                {
                    RecordNumber_Real = MyDORVOTRO_Tools.FindInDataTable(EmployeePositionTitleDataTable, "OA_EmployeePositionTitleID", EmployeePositionTitleView.Rows[RecordNumber]["OA_EmployeePositionTitleID"].ToString(), 0, false);
                }
                if (RecordNumber_Real == -1)
                {
                    IsNew = true;
                }
                DataRow myRow;
                if (IsNew)
                {
                    myRow = EmployeePositionTitleDataTable.NewRow();
                }
                else
                {
                    myRow = EmployeePositionTitleDataTable.Rows[RecordNumber_Real];
                }
                myRow["Name"] = EmployeePositionTitleView.Rows[RecordNumber]["Name"];
                // The two tables name this column differently: "Nominal wage" in the view,
                // NominalWage in the table.
                myRow["NominalWage"] = EmployeePositionTitleView.Rows[RecordNumber]["Nominal wage"];
                // Both tables are numbered 1..n in view order; CopyTables later relies on these
                // numbers to match rows after the save.
                EmployeePositionTitleView.Rows[RecordNumber]["SequenceNumber"] = RecordNumber + 1;
                myRow["SequenceNumber"] = RecordNumber + 1;

                if (IsNew)
                {
                    // A new row is added only after its fields are set.
                    EmployeePositionTitleDataTable.Rows.Add(myRow);
                }
            }
        }


        //####################### PROPERTIES #########################



        public int ID
        {
            // Read-only; it changes only through loads and Update.
            get { return _ID; }
        }

        //------------------------------------------------------------
    }
}
