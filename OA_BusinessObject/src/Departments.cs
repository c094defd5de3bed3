/*
 * Loads, lists, inserts, updates and deletes rows of a department tree table through
 * DORVOTRO_Tools, over a SQL Server or SQL Server Compact connection held by the DataBase object
 * passed in. Lists and permission filters go through a view, while saves target the table. Editing
 * runs in order: Get, GetByID or AddNew fill the public fields and working tables, the caller
 * changes fields, then Update copies them into the row, checks permission and the parent rules,
 * and saves the row and the tree's leaf and level data in one transaction. Delete reloads the row
 * itself and refuses departments that still have children.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Data;
using System.IO;
using System.Reflection;
using GalmeBex;
using System.Runtime.InteropServices;


namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM. One instance carries one department's state plus one list's state, so calls
    /// on it share ActiveDatabase and the working tables and are not independent of each other.
    /// </summary>
    [ComVisible(true)]
    public class Departments : IDisposable
    {
        #region Tools
        /// <summary>
        /// Helper that runs every read, write, transaction and tree query here; the error paths
        /// copy its ErrorNumber, ErrorDescription and ErrorCommand into ActiveDatabase. It is
        /// disposed in Dispose(bool).
        /// </summary>
        GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Set by ListFillData, Get, GetByID, AddNew and Delete; Update, ListRefresh and
        /// UpdateTreeStructure use whatever the last of those stored, so one of them must run
        /// first.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Holds the department row loaded by GetProperties or PrepareNewProperties; SetProperties
        /// writes the public fields into its first row and Update reads the key back from it.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        /// <summary>
        /// Holds the parent row read alongside the department; FillParentProperties takes the
        /// parent name and key from its first row.
        /// </summary>
        private DataTable ParentDataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();
        /// <summary>
        /// Lists and permission filters read through this view, while loads and saves name
        /// TableName.
        /// </summary>
        public string ViewName = "ViewOA_Departments";
        public string TableName = "OA_Departments";
        public string IDFieldName = "OA_DepartmentsID";
        /// <summary>
        /// Decides what Update and Delete save: PrepareNewProperties sets insert, and GetProperties
        /// stores the action it receives (update from Get and GetByID, delete from Delete).
        /// </summary>
        public ActionTypeENUM UpdateAction;
        //------------------ ListFillData
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// One-slot arrays for list reads; PageCount and RowCount read paging results back from
        /// slot 0 of the descriptor array.
        /// </summary>
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Adapters kept between list reads and passed by reference to ReadDataFromDatabase.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        //------------------ ListFillData

        //------------------ GetProperties
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        /// <summary>
        /// Two-slot arrays for single-record work: slot 0 is the department row and its save
        /// descriptor, slot 1 is its parent row, marked TableIsNotForUpdate.
        /// </summary>
        private DataTable[] WorkingDataTable;
        /// <summary>
        /// Comma-joined ID lists filled by FillCombineParenIDs and FillCombineIDs; each is cleared
        /// and rebuilt right before it is used.
        /// </summary>
        private string CombineParenIDs = "";
        private string CombineIDs = "";
        /// <summary>
        /// Written by DB_BeginTransaction through its ref parameter and passed unchanged to the
        /// matching commit or rollback call.
        /// </summary>
        private bool IsExternalDBTransaction = false;
        #endregion

        #region Dispose
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Drops the references to the working tables and disposes the helper; nothing happens when
        /// disposing is false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList = null;
                WorkingDataTable = null;

                DataTableForCheckProps = null;
                DataTable_ = null;
                ParentDataTable_ = null;
                MyDORVOTRO_Tools.Dispose();
            }
        }

        #endregion

        #region Public Variables
        /// <summary>
        /// Key of the current department; 0 after ClearPublicVariables by name and after
        /// PrepareNewProperties, until a load or a successful Update sets it.
        /// </summary>
        private int _ID = 0;
        public string DepartmentComment = ""; // [Comment] NVARCHAR (255) NULL,
        /// <summary>
        /// After a load this holds the parent row's key found by the subquery, not the row's own
        /// ParentID column; Update writes it back into ParentID.
        /// </summary>
        public int DepartmentParentID = 0;
        /// <summary>
        /// The stored ParentID from the last load; Update and Delete pass it beside
        /// DepartmentParentID to SetLeafAndLevelProperties.
        /// </summary>
        public int PreviousParentID = 0;
        private String _DepartmentName = ""; // [Name] NVARCHAR (200) NOT NULL,
        public String DepartmentName
        {
            get
            {
                return _DepartmentName;
            }
            set
            {
                // Removes Environment.NewLine sequences, so on Windows "A\r\nB" is stored as "AB"
                // while a lone "\n" stays. Assigning null throws from Replace.
                _DepartmentName = value.Replace(Environment.NewLine, "");
            }
        }
        /// <summary>
        /// Parent's name, set only by FillParentProperties; empty when no parent row was found.
        /// </summary>
        public string ParentDepartment = "";
        /// <summary>
        /// Order among siblings. If it is still 0 on insert, SetProperties stores the next number
        /// after the largest among rows with the same parent.
        /// </summary>
        public int SequenceNumber = 0;

        #endregion Public Variables

        #region ListFillData

        /// <summary>
        /// Wraps ListFillData and returns a fresh table; the bool result is dropped, so callers
        /// learn of a failure only from ActiveDatabase's error list.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase,ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);

            return ListDataTable;
        }

        /// <summary>
        /// Builds a one-slot list read over the view with paging and the caller's filter,
        /// optionally narrowed to the user's department, then hands off to ListRefresh, which
        /// applies permissions and runs the read.
        /// </summary>
        public bool ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDatabase;
            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;

            // Narrowing applies only when the database object's DepartmentParentID is nonzero; the
            // department matched by key is its OA_DepartmentsID.
            if (pActiveDatabase.DepartmentParentID != 0)
            {
                FillCombineParenIDs();
                if (Filter_String.Trim() != "")
                {
                    Filter_String = Filter_String + " AND ";
                }
                // With a filter Active=1, department 7 and an ID list of 7,9 the filter becomes
                // Active=1 AND (OA_DepartmentsID=7 OR ParentID IN(7,9)); an empty filter gets no
                // AND.
                Filter_String = Filter_String + "(" + IDFieldName + "=" + pActiveDatabase.OA_DepartmentsID + " OR ParentID IN(" + CombineParenIDs + "))";
            }
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        /// <summary>
        /// Asks the helper for an ID list built from the user's OA_DepartmentsID, over the
        /// connection and transaction matching the database kind; the result lands in
        /// CombineParenIDs by reference.
        /// </summary>
        private void FillCombineParenIDs()
        {
            CombineParenIDs = "";
            if (ActiveDatabase.isDBCompactEdition)
            {
                MyDORVOTRO_Tools.GetProgenyParents(ref CombineParenIDs, this.TableName, this.IDFieldName, ActiveDatabase.OA_DepartmentsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.CommandTimeout);
            }
            else
            {
                MyDORVOTRO_Tools.GetProgenyParents(ref CombineParenIDs, this.TableName, this.IDFieldName, ActiveDatabase.OA_DepartmentsID.ToString(), ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            }
        }

        /// <summary>
        /// Rereads the list, for example with a new sort; needs ListFillData first, which creates
        /// the descriptor array and sets ActiveDatabase. The WHERE actually used is whatever
        /// GetViewPermission returns for the view and the given filter.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            if (ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }
            else
            {
                // The always-false condition returns no rows, so an unreadable view gives the
                // caller an empty result rather than an error.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            // On a failed read the helper's error is logged under 51021, the read is repeated with
            // 1=2 and no ORDER BY so the caller still gets a table back, and false is returned.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(51021, "", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch (Exception)
                {
                }
                return false;
            }
            ListDataTable = WorkingDataTableForList[0];
            return true;
        }
        /// <summary>
        /// Paging results of the last list read. ListFillData must run first, as the descriptor
        /// array is null until then; an empty array gives 0.
        /// </summary>
        public int PageCount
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

        /// <summary>
        /// Refreshes one row of an already-filled list table. The ActiveDatabase and ViewName
        /// parameters hide the fields of the same names, so the passed values are used; the key
        /// column passed on is the IDFieldName field.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        #endregion

        #region GetProperties
        /// <summary>
        /// Loads by name; the DepartmentName setter strips line breaks before GetProperties builds
        /// the WHERE from it. A missing row returns false and is logged only when pIgnoreError is
        /// false.
        /// </summary>
        public bool Get(string pDepartmentName, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            DepartmentName = pDepartmentName;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, false, pIgnoreError);
        }

        /// <summary>
        /// Get(int) and GetByID do the same thing: load by key with update intent.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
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
        /// Shared loader. Clears the field not used as the lookup key, checks read permission, then
        /// reads both slots in one call: the department by key or name, and its parent through a
        /// subquery on ParentID. A false return after the permission check or the read leaves
        /// DataTable_ and ParentDataTable_ from the previous load, though some fields are already
        /// cleared.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;
            ClearPublicVariables(GetValueByID);

            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }

            MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTable = new DataTable[2];
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            if (GetValueByID)
            {
                // Key lookup, e.g. WHERE OA_DepartmentsID = 12.
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                // Name lookup trims and doubles single quotes inside an N'' literal: O'Neil
                // becomes WHERE [Name]=N'O''Neil'.
                MySaveDataToDatabase[0].WHERE_String = "WHERE [Name]=N'" + DepartmentName.Trim().Replace("'", "''") + "'";
            }
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[1].TableName = TableName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            // The parent is the row whose key equals the department's ParentID; for ID 12 the text
            // becomes WHERE OA_DepartmentsID IN (SELECT ParentID FROM OA_Departments WHERE
            // OA_DepartmentsID=12).
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT ParentID FROM " + TableName;
            if (GetValueByID)
            {
                MySaveDataToDatabase[1].WHERE_String = MySaveDataToDatabase[1].WHERE_String + " WHERE " + IDFieldName + "=" + _ID + ")";
            }
            else
            {
                MySaveDataToDatabase[1].WHERE_String = MySaveDataToDatabase[1].WHERE_String + " WHERE [Name]=N'" + MyDORVOTRO_Tools.GetStringValue(DepartmentName).Trim().Replace("'", "''") + "')"; ;
            }

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(51021, "", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                     Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            ParentDataTable_ = WorkingDataTable[1];
            // With update or delete intent an empty result means no such department: return false,
            // logging 51051 only when pIgnoreError is false.
            if ((UpdateAction != ActionTypeENUM.ActionType_Insert) && (DataTable_.Rows.Count == 0))
            {
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051, "", GetValueByID ? (IDFieldName + " = " + _ID) : ("[Name]=" + DepartmentName), "", ErrorTypeENUM.ErrorType_Error,
                         Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                }
                return false;
            }
            if (DataTable_.Rows.Count >= 0)
            {
                _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                // PreviousParentID and DepartmentParentID both start from the stored ParentID;
                // FillParentProperties then replaces DepartmentParentID with the parent row's key,
                // or 0 when that row was not found.
                PreviousParentID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ParentID"].ToString());
                DepartmentComment = DataTable_.Rows[0]["Comment"].ToString().Trim();
                DepartmentParentID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ParentID"].ToString());
                DepartmentName = DataTable_.Rows[0]["Name"].ToString().Trim();
                SequenceNumber = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["SequenceNumber"].ToString());
            }
            FillParentProperties();
            return true;
        }

        /// <summary>
        /// Resets both parent fields before filling them, so a department without a parent row ends
        /// with ParentDepartment empty and DepartmentParentID 0.
        /// </summary>
        private void FillParentProperties()
        {
            ParentDepartment = "";
            DepartmentParentID = 0;
            if (this.ParentDataTable_.Rows.Count > 0)
            {
                ParentDepartment = ParentDataTable_.Rows[0]["Name"].ToString().Trim();
                DepartmentParentID = MyDORVOTRO_Tools.GetIntValue(ParentDataTable_.Rows[0][IDFieldName].ToString().Trim());
            }

        }
        #endregion

        #region PrepareNewProperties
        /// <summary>
        /// Starts a new department under pParentID, with 0 for a root; the caller then sets the
        /// other fields and calls Update.
        /// </summary>
        public bool AddNew(int pParentID, DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            DepartmentParentID = pParentID;
            return PrepareNewProperties(true);
        }

        /// <summary>
        /// By key the name is cleared, by name the key is reset to 0; the comment is always
        /// cleared. SequenceNumber, the parent fields and PreviousParentID are left as they were.
        /// </summary>
        private void ClearPublicVariables(bool GetValueByID)
        {
            if (GetValueByID)
            {
                DepartmentName = "";
            }
            else
            {
                _ID = 0;
            }
            DepartmentComment = ""; // [Comment] NVARCHAR (255) NULL,
        }
        /// <summary>
        /// Readies an insert: sets the action, zeroes the key, and reads slot 0 with key 0, whose
        /// first row SetProperties later fills, plus slot 1 with the requested parent.
        /// PreviousParentID and SequenceNumber are not reset, so they keep values from any earlier
        /// load on this instance.
        /// </summary>
        private bool PrepareNewProperties(bool GetAccountInfoByID)
        {
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables(GetAccountInfoByID);
            _ID = 0;

            MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTable = new DataTable[2];
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[1].TableName = TableName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + "=" + DepartmentParentID;

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(51021, "", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                     Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            ParentDataTable_ = WorkingDataTable[1];
            // A positive parent ID with no matching row logs 51001 and fails; parent 0 skips this
            // check.
            if ((DepartmentParentID > 0) && (ParentDataTable_.Rows.Count == 0))
            {
                ActiveDatabase.ErrorAdd(51001, "", "<T>Parent</T> ID [" + DepartmentParentID.ToString() + "]", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                     Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            FillParentProperties();
            return true;
        }
        #endregion

        #region Update
        /// <summary>
        /// Copies the public fields into the first row of DataTable_, which must exist.
        /// </summary>
        private void SetProperties()
        {
            DataTable_.Rows[0]["Comment"] = DepartmentComment;
            DataTable_.Rows[0]["Name"] = DepartmentName;
            DataTable_.Rows[0]["ParentID"] = DepartmentParentID;
            DataTable_.Rows[0]["SequenceNumber"] = SequenceNumber;
            // For an insert with SequenceNumber 0, the row gets one more than the largest
            // SequenceNumber among rows with the same ParentID: siblings numbered 1 to 4 give 5.
            // Only the row changes; the public SequenceNumber field stays 0.
            if ((UpdateAction == ActionTypeENUM.ActionType_Insert)&&(SequenceNumber==0))
            {
                string values1 = MyDORVOTRO_Tools.GetValue("SELECT MAX([SequenceNumber]) FROM [OA_Departments] WHERE [ParentID]=" + DepartmentParentID
                                                       , ActiveDatabase.DBCeConnection
                                                       , ActiveDatabase.DBConnection
                                                       , ActiveDatabase.CommandTimeout
                                                       , ActiveDatabase.oCeTrans
                                                       , ActiveDatabase.oTrans);
                int number1=MyDORVOTRO_Tools.GetIntValue(values1);
                number1++;
                DataTable_.Rows[0]["SequenceNumber"] = number1;

            }
        }

        /// <summary>
        /// Saves the current fields. Needs a prior Get, GetByID or AddNew, which set
        /// ActiveDatabase, UpdateAction, the two-slot descriptors and the row written here. The row
        /// is filled before the permission check so IsActionEnable sees the new values, and all
        /// checks run before the transaction opens so a refusal leaves nothing to roll back.
        /// </summary>
        public bool Update()
        {
            SetProperties();
            // Slot 0's PermissionWHERE_String goes by reference, so IsActionEnable can write into
            // the descriptor the save receives.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)) { return false; }

            if(!CheckProperties(UpdateAction)){return false;}

            // Everything from here to commit or rollback runs in one transaction, whose handle on
            // ActiveDatabase (oTrans or oCeTrans) is passed by reference.
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // _ID goes by reference, so the save can write a new key back into it.
            bool RetValue = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, 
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
                                                                        this.GetType().Name);
            if (RetValue)
            {
                // Leaf and level data are updated only when the row saved; a failure here also
                // rolls back the row's save.
                RetValue = MyDORVOTRO_Tools.SetLeafAndLevelProperties(this.TableName, this.IDFieldName, this._ID, this.DepartmentParentID, PreviousParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            }
            if (!RetValue)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                // The error text starts with RecordVisualizer's output, e.g. OA_DepartmentsID=12
                // [Sales] and a newline, followed by the helper's description.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber,
                                         "Error!",
                                         RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription,
                                         MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                                         Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "MelroRo", 0);
                return false;
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            // Reads the key back from the saved row so ID matches what is stored after an insert.
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            return true;
        }

        private string RecordVisualizer()
        {
            return IDFieldName + "=" + this._ID.ToString() + " [" + this.DepartmentName + "]\n";
    
        }

        #endregion Update

        #region UpdateTreeStructure

        /// <summary>
        /// Saves a whole tree layout from pDatatable. Update permission is checked against the
        /// currently loaded DataTable_, so ActiveDatabase must already be set by an earlier call;
        /// null is passed for both transaction arguments instead of oCeTrans and oTrans.
        /// </summary>
        public bool UpdateTreeStructure(DataTable pDatatable)
        {
            if (!ActiveDatabase.IsActionEnable(ActionTypeENUM.ActionType_Update, ViewName, TableName, DataTable_)) { return false; }
            if (!MyDORVOTRO_Tools.SaveTreeStructure(pDatatable, TableName, IDFieldName, ActiveDatabase.DBCeConnection, null, ActiveDatabase.DBConnection, null, ActiveDatabase.CommandTimeout, ActiveDatabase.OA_UsersID, this.GetType().Name, false))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber,
                                        "Error!",
                                        MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error,
                                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "UpdateTreeStructure", "", 0);
                return false;
            }
            return true;
        }
        #endregion UpdateTreeStructure

        #region Delete
        /// <summary>
        /// Loads by key with delete intent, so a missing row stops here, then checks delete
        /// permission and that no child rows exist before opening the transaction. Inside it the
        /// row is deleted and leaf and level data are updated with the loaded parent and previous
        /// parent; any failure rolls back.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError))
            {
                return false;
            }
            UpdateAction = ActionTypeENUM.ActionType_Delete;
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)) { return false; }
            if (!CheckSubAccountExistance()) { return false; }
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            bool RetValue = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1
                                                                     , "Name", 
                                                                     MySaveDataToDatabase, 
                                                                     WorkingDataTable, 
                                                                     ActiveDatabase.DBCeConnection, 
                                                                     ActiveDatabase.oCeTrans, 
                                                                     ActiveDatabase.DBConnection, 
                                                                     ActiveDatabase.oTrans, 
                                                                     ActiveDatabase.CommandTimeout, 
                                                                     ActiveDatabase.MakeActionLog, 
                                                                     ActiveDatabase.OA_UsersID, 
                                                                     this.GetType().Name);
            if (RetValue)
            {
                RetValue = MyDORVOTRO_Tools.SetLeafAndLevelProperties(this.TableName, this.IDFieldName, this._ID, this.DepartmentParentID, PreviousParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            }
            if (!RetValue)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber,
                                         "Error!",
                                         MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                                         ErrorTypeENUM.ErrorType_Error,
                                         Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }
        #endregion Delete

        #region CheckProperties

        /// <summary>
        /// Runs after SetProperties and the permission check: any error already recorded on
        /// ActiveDatabase stops the save before the parent rules are checked.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError()) { return false; }
            if (!CheckParent(UpdateAction)) { return false; }
            return true;
        }

        /// <summary>
        /// A saved department cannot be its own parent; a new one has _ID 0 and skips that test. A
        /// user whose DepartmentParentID is nonzero may only pick a parent from the ID list built
        /// for their department. Otherwise a non-administrator may pick parent 0 only while the
        /// table is empty.
        /// </summary>
        private bool CheckParent(GalmeBex.ActionTypeENUM UpdateAction)
        {
            if ((DepartmentParentID == _ID) && (_ID > 0))
            {
                ActiveDatabase.ErrorAdd(51008, "", "<T>Parent can not be itself.</T>\n ID = " + _ID + " ,  ParentID = " +  DepartmentParentID + " ", "", ErrorTypeENUM.ErrorType_Error,
                     Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "MelroRo", 0);
                return false;
            }
            if (ActiveDatabase.DepartmentParentID != 0)
            {
                FillCombineIDs();
                // Both sides are wrapped in commas so whole IDs match: parent 5 against list
                // 3,5,12 finds ",5," in ",3,5,12,", while against 3,15 it does not occur in
                // ",3,15,".
                string tempName1 = "," + DepartmentParentID + ",";
                string tempName2 = "," + CombineIDs +",";
                if (tempName2.IndexOf(tempName1) == -1)
                {
                    ActiveDatabase.ErrorAdd(51008, "", "<T>Parent is not in enabled department list.</T>\n  <T>Enabled IDs</T> = " + CombineIDs + " ", "", ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "MelroRo", 0);
                    return false;
                }
            }
            else if ((DepartmentParentID==0) && !ActiveDatabase.UserIsAdministrator)
            {
                // Counts every row in the table; any nonzero count logs 51178 and refuses, so only
                // an empty table lets a non-administrator add a root.
                string values1 = MyDORVOTRO_Tools.GetValue("SELECT COUNT(*) FROM [OA_Departments]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                if (MyDORVOTRO_Tools.GetIntValue(values1) != 0)
                {
                    ActiveDatabase.ErrorAdd(51178, "", "", "", ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "MelroRo", 0);
                    return false;
                }
            }
            
            return true;
        }


        /// <summary>
        /// Fills CombineIDs with the helper's ID list for the user's OA_DepartmentsID, over the
        /// connection and transaction matching the database kind.
        /// </summary>
        private void FillCombineIDs()
        {
            CombineIDs = "";
            if (ActiveDatabase.isDBCompactEdition)
            {
                MyDORVOTRO_Tools.GetProgeny(ref CombineIDs, this.TableName, this.IDFieldName, ActiveDatabase.OA_DepartmentsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.CommandTimeout);
            }
            else
            {
                MyDORVOTRO_Tools.GetProgeny(ref CombineIDs, this.TableName, this.IDFieldName, ActiveDatabase.OA_DepartmentsID.ToString(), ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            }
        }

        /// <summary>
        /// Fails and logs 51015 when a row has ParentID equal to _ID. On SQL Server, IF EXISTS
        /// yields 1 or 0; the Compact branch uses a GetValue overload that takes the column, table
        /// and condition. Only the exact string "1" blocks the delete.
        /// </summary>
        private bool CheckSubAccountExistance()
        {
            string values1;
            if (ActiveDatabase.isDBCompactEdition)
            {
                values1 = MyDORVOTRO_Tools.GetValue("1", TableName, " [ParentID] =" + _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);

            }
            else
            {
                values1 = MyDORVOTRO_Tools.GetValue(" IF EXISTS(SELECT * FROM " + TableName + " WHERE [ParentID] =" + _ID + " ) SELECT 1 ELSE SELECT 0", ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
            }
            if (values1 == "1")
            {
                ActiveDatabase.ErrorAdd(51015,
                                         "",
                                         "[" + DepartmentName.Trim() + "] <T>Department has sub department(s).</T>\n<T>First delete sub Department(s).</T>",
                                         "", ErrorTypeENUM.ErrorType_Error,
                                         System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "MelroRo", 0);

                return false;
            }
            return true;
        }
        #endregion

        #region GetFunction
        /// <summary>
        /// Key of the loaded or last saved department; 0 after AddNew until Update succeeds.
        /// </summary>
        public int ID
        {
            get
            {
                return _ID;
            }
        }
        #endregion GetFunction


    }
}
