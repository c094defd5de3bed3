/*
 * Creates, loads, edits and deletes rows of a category table whose rows form a parent/child tree.
 * All reads and writes go through a helper object and the connection pair held by the passed
 * DataBase, which may be SQL Server Compact or SQL Server. The usual sequence is: bind a record
 * with Get, GetByID or AddNew, which fill the working tables and public fields; change the public
 * fields or Account; then call Update. Update writes the fields into the row, checks permission
 * and tree rules, and saves inside a transaction before recomputing leaf and level data. Delete
 * reloads by key, refuses when children exist, and saves the same way. List methods read the view
 * through a separate descriptor. Failures return false and add an entry to the DataBase error
 * list.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Reflection;
using System.IO; 
using GalmeBex; 


namespace OA_BusinessObject
{
    /// <summary>
    /// Update and Delete act on whatever record the last Get, GetByID, AddNew or Delete loaded into
    /// DataTable_ and the descriptor arrays. A load must therefore come before Update, because
    /// Update writes into row 0 of that table.
    /// </summary>
    [ComVisible(true)]
    public class ProfitAndLossCategory: IDisposable
    {
        /// <summary>
        /// Each public entry method sets this from its DataBase argument. Update and the Account
        /// setter use the one stored by the last such call.
        /// </summary>
        private DataBase ActiveDatabase;

        /// <summary>
        /// Set to Insert by AddNew, to Update by Get and GetByID, and to Delete inside Delete.
        /// Update passes it to the permission check and, as an integer, to the save call.
        /// </summary>
        public ActionTypeENUM UpdateAction;

        /// <summary>
        /// Key of the loaded record. It is 0 for a new record and 0 after clearing for a name
        /// lookup, until the row read or the save supplies the real key.
        /// </summary>
        private int _ID;
        /// <summary>
        /// ParentID as it was in the database when the record was loaded. After a save it is
        /// passed, together with the current parent key, to SetLeafAndLevelProperties.
        /// </summary>
        public int PreviousParentID;
        /// <summary>
        /// Parent key and parent name. FillParentProperties overwrites both from the parent row
        /// that is read with the record, or clears both when no parent applies.
        /// </summary>
        public int ProfitAndLossCategoryParentID;
        public string ParentProfitAndLossCategory;
        /// <summary>
        /// When the record links to an account, GetProperties loads this from the account's Name
        /// instead of the category's own Name column.
        /// </summary>
        public string ProfitAndLossCategoryName;//Название

        /// <summary>
        /// Zero means no linked account, and SetProperties stores that as DBNull.
        /// </summary>
        public int OA_AccountsID;
        /// <summary>
        /// Only the Account setter fills this, and only when a matching account is found.
        /// GetProperties leaves it unchanged.
        /// </summary>
        private string _Account;

        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        /// <summary>
        /// List reads use their own one-element descriptor and result arrays. Listing therefore
        /// does not overwrite a loaded record's working tables.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Both adapters are passed by ref to the list read, so the helper can keep them between
        /// ListRefresh calls.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        /// <summary>
        /// Index 0 is the updatable record and index 1 is the parent row. GetProperties adds index
        /// 2, which reads the same record from the view.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        /// <summary>
        /// After a load this refers to WorkingDataTable[0]. Values written here by SetProperties
        /// therefore land in the table that the save call receives.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        private DataTable ParentDataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();

        /// <summary>
        /// The view serves list reads and permission filters. The table serves writes and the tree
        /// helpers.
        /// </summary>
        public string ViewName = "ViewOA_ProfitAndLossCategories";
        public string TableName = "OA_ProfitAndLossCategories";
        public string IDFieldName = "OA_ProfitAndLossCategoriesID";

        /// <summary>
        /// DB_BeginTransaction sets this, and it is passed unchanged to the matching commit or
        /// rollback.
        /// </summary>
        private bool IsExternalDBTransaction;


        public void Dispose()
        {     
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only drops the table references and disposes the helper. The connections and
        /// transactions belong to the DataBase object and are not touched here.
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

                MyORIS_Tools.Dispose();
            }
        }

        /// <summary>
        /// The list descriptor array is created only in ListFillData, so ListFillData must run
        /// before this is read. The value comes from the last list read.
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

        /// <summary>
        /// Has the same precondition as PageCount and reports the row count from the last list
        /// read.
        /// </summary>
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
        /// Wraps ListFillData and drops its success flag. A failed read still returns a table, and
        /// the reason is on the DataBase error list.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable dt = new DataTable();
            ListFillData(pActiveDataBase, ref dt, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return dt;
        }

        /// <summary>
        /// Sets the view, key field, TOP count and page number on the list descriptor, then hands
        /// off to ListRefresh. Later calls to ListRefresh can change the sort and filter without
        /// setting these again.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;

            //------ Prepare Information ------
            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            // ListRefresh replaces this with the text from GetViewPermission or with 1=2. Only the
            // filter passed on to ListRefresh affects the read.
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        /// <summary>
        /// Needs a prior ListFillData, because it reuses that call's descriptor and ActiveDatabase.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            // Without read permission, the filter 1=2 matches no rows, so the read returns an
            // empty result instead of failing.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // The WHERE text used for the read comes from GetViewPermission, built from the
                // view name and the caller's filter.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }

            // Both the Compact and the SQL Server connection and transaction objects are passed,
            // along with the adapters by ref.
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {  //Can not get data!
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                // After a failed read it retries with a filter that matches nothing and no ORDER
                // BY, so the caller can still receive a table. The outcome of this second read is
                // not checked.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                // The assignment is wrapped so that a failure here leaves the caller's table as it
                // was. The method returns false either way.
                try
                { ListDataTable = WorkingDataTableForList[0]; //Optional
                }
                catch
                { //leave silent
                }
                return false;
            }

            ListDataTable = WorkingDataTableForList[0];
            return true;
        }


        /// <summary>
        /// Refreshes one row of an existing list table by key through the helper. It uses its own
        /// DataBase parameter, so it does not need a prior load.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// The name is stored before GetProperties runs, because GetProperties builds its filter
        /// from it. ClearPublicVariables(false) then clears only _ID.
        /// </summary>
        public bool Get(string pProfitAndLossCategoryName, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            ProfitAndLossCategoryName = pProfitAndLossCategoryName;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, false, pIgnoreError);
        }
        
        /// <summary>
        /// Loads by key and behaves the same as GetByID.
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
        /// One helper call reads three result sets: [0] the record from the table, [1] its parent
        /// row, and [2] the same record from the view. It returns false when read permission is
        /// missing, when the read fails, or when no record matches. Error 51051 is logged for a
        /// missing record only when pIgnoreError is false. Delete also calls this with the Delete
        /// action.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;
            // Clears whichever of name and _ID is not the lookup key, so a value left from an
            // earlier record cannot leak into this one.
            ClearPublicVariables(GetValueByID);

            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }

            //------ Prepare Information ------
            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[3];
            WorkingDataTable = new DataTable[3];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // _ID is an int, so the key filter needs no quoting.
            if (GetValueByID) { MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID; }
            else
            {
                // The name is trimmed and single quotes are doubled inside an N-prefixed Unicode
                // literal. For example, Cost's becomes N'Cost''s'.
                MySaveDataToDatabase[0].WHERE_String = "WHERE [Name]=N'" + ProfitAndLossCategoryName.Trim().Replace("'", "''") + "'";
            }
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[1].TableName = TableName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            // The parent row is the one whose key appears as ParentID of the matched record. Key 7
            // with ParentID 3 gives WHERE key IN (SELECT ParentID FROM table WHERE key=7), which
            // returns row 3. A root record yields zero rows.
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT ParentID FROM " + TableName;
            MySaveDataToDatabase[1].WHERE_String = MySaveDataToDatabase[1].WHERE_String + (GetValueByID ? " WHERE " + IDFieldName + "=" + _ID : " WHERE [Name]=N'" + ProfitAndLossCategoryName.Trim().Replace("'", "''") + "'") + ")";
            MySaveDataToDatabase[1].ViewForPermission = "ViewOA_ProfitAndLossCategories";

            MySaveDataToDatabase[2].TableIsNotForUpdate = true;
            // Index 2 reads the same record from the view and is marked not for update.
            MySaveDataToDatabase[2].TableName = "ViewOA_ProfitAndLossCategories";
            MySaveDataToDatabase[2].ID_FieldName = IDFieldName;
            if (GetValueByID)
            {
                MySaveDataToDatabase[2].WHERE_String = " WHERE " + IDFieldName + "=" + _ID;
            }
            else
            {
                MySaveDataToDatabase[2].WHERE_String = "WHERE [Name]=N'" + MyORIS_Tools.GetStringValue(ProfitAndLossCategoryName).Trim().Replace("'", "''") + "'";
            }

            // The single helper call fills WorkingDataTable in descriptor order.
            if (!MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Update, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {  //Can not get data!
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            ParentDataTable_ = WorkingDataTable[1];

            // A zero-row result returns false here; the error text is the filter that was used.
            // This branch never runs for inserts.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051, "",
                        (GetValueByID ? IDFieldName + " = " + _ID : "[Name]=" + ProfitAndLossCategoryName.Trim()), "",
                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                }
                return false;
            }

            if (DataTable_.Rows.Count >= 0)
            {

                // The key is reread from the row, so a lookup by name also ends with _ID set.
                _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                // Keeps the stored parent so the tree update after a save also knows the old
                // parent.
                PreviousParentID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["ParentID"].ToString());
                OA_AccountsID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_AccountsID"].ToString());
                // With a linked account, the name comes from that account. On Update,
                // SetProperties writes ProfitAndLossCategoryName into the category's Name column.
                if (OA_AccountsID > 0)
                {
                    ProfitAndLossCategoryName = MyORIS_Tools.GetValue("Name", "OA_Accounts", "OA_AccountsID=" + OA_AccountsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
                else
                {
                    ProfitAndLossCategoryName = DataTable_.Rows[0]["Name"].ToString().Trim();
                }
                // Setting a nonzero parent key here keeps FillParentProperties from taking its
                // early root exit. FillParentProperties then refills the key and name from the
                // parent row.
                ProfitAndLossCategoryParentID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["ParentID"].ToString());
            }
            FillParentProperties();
            return true;
        }

        /// <summary>
        /// If both parent name and parent key are empty, it leaves them empty. Otherwise it takes
        /// both from the first parent row, or clears both when none was read. For example, ParentID
        /// 3 with row 3 named Expenses ends as key 3 and name Expenses.
        /// </summary>
        private void FillParentProperties()
        {
            if (MyORIS_Tools.GetStringValue(ParentProfitAndLossCategory) == "" && ProfitAndLossCategoryParentID == 0)
            {
                ParentProfitAndLossCategory = "";
                ProfitAndLossCategoryParentID = 0;
                return;
            }
            ProfitAndLossCategoryParentID = 0;
            ParentProfitAndLossCategory = "";
            if (ParentDataTable_.Rows.Count > 0)
            {
                ParentProfitAndLossCategory = ParentDataTable_.Rows[0]["Name"].ToString().Trim();
                ProfitAndLossCategoryParentID = int.Parse(ParentDataTable_.Rows[0][IDFieldName].ToString());
            }
        }


        /// <summary>
        /// Starts a new record under a parent given by name. An empty name means a root record.
        /// </summary>
        public bool AddNew(string pParentProfitAndLossCategoryName, DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            ParentProfitAndLossCategory = pParentProfitAndLossCategoryName;
            return PrepareNewProperties(false);
        }

        /// <summary>
        /// Starts a new record under a parent given by key. Zero means a root record.
        /// </summary>
        public bool AddNew(int pParentID, DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            ProfitAndLossCategoryParentID = pParentID;
            return PrepareNewProperties(true);
        }

        /// <summary>
        /// The flag means lookup by key. In that case the name is cleared and _ID kept; otherwise
        /// _ID is cleared and the name kept. So AddNew by parent name keeps the previous
        /// ProfitAndLossCategoryName, while AddNew by parent key clears it. Other public fields are
        /// not touched.
        /// </summary>
        private void ClearPublicVariables(bool GetValueByID)
        {
            if (GetValueByID)
            {
                //--Other Data--
                ProfitAndLossCategoryName = "";
            }
            else
            {
                //--ID--
                _ID = 0;
            }
        }

        /// <summary>
        /// Reads index 0 with key 0 and the Insert action code to get the table the new record is
        /// built in. Index 1 reads the named or keyed parent. _ID is forced to 0 whichever flag is
        /// passed.
        /// </summary>
        private bool PrepareNewProperties(bool GetByID)
        {
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables(GetByID);
            _ID = 0;
            //------ Prepare Information ------
            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTable = new DataTable[2];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[1].TableName = TableName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;

            if (GetByID)
            {
                MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + "=" + ProfitAndLossCategoryParentID;
            }
            else
            {
                // Unlike the lookups in GetProperties, the parent name is not trimmed here.
                MySaveDataToDatabase[1].WHERE_String = "WHERE [Name]=N'" + ParentProfitAndLossCategory.Replace("'", "''") + "'";
            }

            if (!MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Insert, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {  //Can not get data!
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            ParentDataTable_ = WorkingDataTable[1];

            // The parent must exist only when one was given. AddNew(0, db) creates a root and
            // skips this check, while AddNew(99, db) with no row 99 logs 51001 and returns false.
            if ((GetByID && ProfitAndLossCategoryParentID > 0) || (!GetByID && ParentProfitAndLossCategory !=""))
            {
                if (ParentDataTable_.Rows.Count == 0)
                {
                    //Parent does not exist!
                    ActiveDatabase.ErrorAdd(51001, "", "<T>Parent</T>" + (GetByID ? " ID [" + ProfitAndLossCategoryParentID.ToString() + "]" : "[" + ParentProfitAndLossCategory + "]"),
                        MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                    return false;
                }
            }

            // Fills in the other half of the parent data from the row that was read, so AddNew by
            // name ends with the parent's key, and AddNew by key ends with its name.
            FillParentProperties();

            return true;
        }

        /// <summary>
        /// Copies the public fields into row 0 of the working table. Update calls this first, so
        /// any field changes made after the load are what get saved.
        /// </summary>
        private void SetProperties()
        {
            DataTable_.Rows[0]["Name"] = ProfitAndLossCategoryName;
            DataTable_.Rows[0]["ParentID"] = ProfitAndLossCategoryParentID;
            if (OA_AccountsID == 0)
            {
                DataTable_.Rows[0]["OA_AccountsID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_AccountsID"] = OA_AccountsID;
            }



        }


        public bool Update()
        {
            SetProperties();
            // Permission is checked against the row after the new values are written. The
            // permission filter of descriptor 0 is passed by ref, so IsActionEnable can set what
            // the save call later uses.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            // Validation runs before the transaction opens, so a failed check leaves nothing to
            // roll back.
            if (!CheckProperties(UpdateAction)) { return false; }
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // GetHashCode on the enum yields its integer value, which serves as the action code.
            // _ID is passed by ref so the helper can set it.
            bool ret =MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (ret)
            {
                // Leaf and level data for the new and previous parents are recomputed inside the
                // same transaction. If that step fails, the save is rolled back as well.
                ret = MyORIS_Tools.SetLeafAndLevelProperties(TableName, IDFieldName, _ID, ProfitAndLossCategoryParentID, PreviousParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            }

            if (!ret)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                // The error text is prefixed with the record's key and name so the failing record
                // can be identified.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo", 0);
                return false;
            }
            else
            {
                MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            }


            // After the commit, the key is read back from the saved row into _ID.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            return true;
        }

        /// <summary>
        /// For example, key 12 named Sales gives "OA_ProfitAndLossCategoriesID=12 [Sales]" followed
        /// by a newline.
        /// </summary>
        private string RecordVisualizer()
        {
            return this.IDFieldName+"=" + _ID.ToString() + " [" + this.ProfitAndLossCategoryName + "]" + "\n";
        }

        /// <summary>
        /// Reloads the record by key with the Delete action. This replaces any state the instance
        /// held, so the descriptors and DataTable_ describe the row to be removed.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError)) { return false; }
            UpdateAction = ActionTypeENUM.ActionType_Delete;
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }
            if (!CheckSubAccountExistance()) { return false; }//Example: child categories
            // Uses the same transaction pattern as Update. The tree helper then runs with the
            // deleted key and its loaded parent, and any failure rolls back the delete.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            bool ret = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (ret)
            {
                ret = MyORIS_Tools.SetLeafAndLevelProperties(TableName, IDFieldName, _ID, ProfitAndLossCategoryParentID, PreviousParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            }
            if (!ret)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }
            else
            {
                MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            }

            return true;

        }

        /// <summary>
        /// Fails at once if the DataBase already holds an error, such as 51190 from the Account
        /// setter, so an earlier failure blocks the save. The descendant check runs only for
        /// updates, because a new record has no descendants yet.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError()) { return false; }

            if (!CheckParent()) { return false; }
            if (UpdateAction == ActionTypeENUM.ActionType_Update)
            {
                if (!CheckParentInProgeny()) { return false; }
            }

            return true;
        }

        /// <summary>
        /// Asks the helper whether the chosen parent lies among this record's descendants. For
        /// example, moving a category under its own grandchild would create a cycle and is refused
        /// with 51006.
        /// </summary>
        private bool CheckParentInProgeny()
        {
            if (MyORIS_Tools.ExistsIDInProgeny(ProfitAndLossCategoryParentID, TableName, IDFieldName, _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(51006, "", "<T>Parent can not be descendant!</T>" + "\n" +
                        "<T>Parent ID</T> " + ProfitAndLossCategoryParentID.ToString() + "\n" +
                        "<T>ProfitAndLossCategory</T> [" + ProfitAndLossCategoryName + "]",
                        "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rejects a parent equal to the record's own key. The _ID &gt; 0 guard lets a new record,
        /// whose key is 0, pass with parent 0.
        /// </summary>
        private bool CheckParent()
        {
            if (ProfitAndLossCategoryParentID == this.ID && _ID > 0)
            {
                ActiveDatabase.ErrorAdd(51008, "", "<T>Parent can not be itself.</T>" + "\n" +
                    " ID = " + _ID + " ,  ParentID = " + ProfitAndLossCategoryParentID + " ",
                    "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compact gets a lookup of the constant 1 in rows whose ParentID equals this key, while
        /// SQL Server gets IF EXISTS returning 1 or 0. In both cases only the text 1 counts as
        /// having children, and null or 0 lets the delete continue.
        /// </summary>
        private bool CheckSubAccountExistance()
        {
            string value;
            if (ActiveDatabase.isDBCompactEdition)
            {
                value = MyORIS_Tools.GetValue(@"1", TableName, " [ParentID] =" + _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
            }
            else
            {
                value = MyORIS_Tools.GetValue(" IF EXISTS(SELECT * FROM " + TableName + " WHERE [ParentID] =" + _ID + " ) SELECT 1 ELSE SELECT 0", ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
            }

            if (value != null && value == "1")
            {
                ActiveDatabase.ErrorAdd(51015, "", "[" + ProfitAndLossCategoryName.Trim() + "] <T>Profit and loss category has sub profit and loss category/categories.</T>" + "\n" +
                   "<T>First delete sub profit and loss category/categories.</T>",
                   "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Read-only from outside. It changes only through loads, AddNew, Update and Delete.
        /// </summary>
        public int ID
        {
            get { return _ID; }
        }

        /// <summary>
        /// The setter looks up the account by its Account column and, on a match, stores the text
        /// and key. A blank value clears the link silently. An unknown non-blank value logs 51190,
        /// which then blocks Update through CheckProperties. The lookup uses ActiveDatabase, so a
        /// load must come first.
        /// </summary>
        public string Account
        {
            get { return _Account; }
            set
            {
                // Cleared first, so a failed lookup does not keep the link from an earlier
                // assignment.
                this._Account = "";
                this.OA_AccountsID = 0;
                this.OA_AccountsID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "[OA_Accounts]", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (this.OA_AccountsID != 0)
                { this._Account = value; return; }
                else
                {
                    if (value.Trim() != "")
                    {//Account does not exist! 
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Account</T>=["+ value.Trim() +"]", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "set property", "JaldaDor", 0);
                    }
                }
            }
        }
    }

}
