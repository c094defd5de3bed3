/*
 * Manages one record of the item-group table, which forms a tree through its ParentID column, and
 * also reads pages of groups through the view for lists. A caller first calls Get, GetByID or
 * AddNew, which build two read slots in MySaveDataToDatabase and WorkingDataTable: slot 0 holds
 * the group row and slot 1 holds its parent row. Update then writes the public fields back into
 * slot 0 and saves inside a transaction, followed by a recalculation of leaf and level data.
 * Delete does its own load before it removes the record. Every failure is reported through
 * ActiveDatabase.ErrorAdd and a false return, not through an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;


using GalmeBex;


namespace OA_BusinessObject
{
    /// <summary>
    /// Carries one item group in public fields, and Get, GetByID or AddNew must run before Update,
    /// because Update writes into DataTable_ row 0 and reuses the slot arrays that those calls
    /// build.
    /// </summary>
    [ComVisible(true)]
     public class ItemGroup : 
        IDisposable
    {
        /// <summary>
        /// Performs every database read, save, transaction step and value conversion. After a
        /// failed call its ErrorNumber, ErrorDescription and ErrorCommand are copied into
        /// ActiveDatabase's error list.
        /// </summary>
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Replaced by each public entry point, and Update and ListRefresh use whichever database
        /// the last such call stored.
        /// </summary>
        private DataBase ActiveDatabase;
        //-------------
        private DataTable DataTable_ = new DataTable();
        /// <summary>
        /// Holds the parent group row read into slot 1, and FillParentProperties reads the parent's
        /// name, ID and code from it.
        /// </summary>
        private DataTable ParentDataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();

        /// <summary>
        /// Reads for lists and permission checks go through the view, while record loads and saves
        /// use TableName and key on IDFieldName.
        /// </summary>
        public string ViewName = "ViewOA_ItemGroup";
        public string TableName = "OA_ItemGroup";
        public string IDFieldName = "OA_ItemGroupID";
        
        //Propеrties
        public ActionTypeENUM UpdateAction;
        /// <summary>
        /// 0 stands for a record not yet saved: PrepareNewProperties sets it, and ID-based queries
        /// such as the one in CheckCode compare against it.
        /// </summary>
        private int _ID;
        public int PreviousParentID;
        public string ParentItemGroup;
        public string ParentItemCode;

        /// <summary>
        /// After a load this holds the parent row's ID, or 0 when no parent row was found, and
        /// SetProperties writes it to the ParentID column.
        /// </summary>
        public int ItemGroupParentID;
        public string ItemCPVCode;
        private string _Name;
        //--------------

        public void Dispose()
        {
            // Suppressing finalization is enough here because the class declares no finalizer of
            // its own.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dropping the table references lets them be collected, and the tools object is disposed
        /// only on the disposing path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                //DataTable
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                MyDORVOTRO_Tools.Dispose();
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // Line breaks are stripped on every assignment, including loads from the database:
                // "Office" + NewLine + "Supplies" becomes "OfficeSupplies".
                _Name = value.Replace(Environment.NewLine, "");
            }
        }
        //============================ List
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// The list reads use their own one-slot arrays, so a list refresh never replaces the
        /// record slots that Update depends on.
        /// </summary>
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Both adapters are passed by reference to the list reads, so whatever the tools store in
        /// them survives between ListRefresh calls.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        /// <summary>
        /// Set by DB_BeginTransaction and handed back to commit and rollback, so those calls can
        /// tell a transaction begun here from one the caller already opened.
        /// </summary>
        private bool IsExternalDBTransaction;

        public int PageCount
        {
            get
            {
                // This reads the paging results of the last list read, so ListFillData must have
                // created the list slot first.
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
        /// Wraps ListFillData for callers that want a table back. On a failed read the returned
        /// table holds only the column headers, or stays empty.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, String Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return ListDataTable;
        }

        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, String Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            // These settings stay in the list slot, so later ListRefresh calls reuse the database,
            // the TOP count and the page number and change only the filter and the sort.
            ActiveDatabase = pActiveDataBase;

            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            // ListRefresh always replaces this WHERE string before any read takes place.
            MySaveDataToDatabaseForList[0].WHERE_String = "[OA_ItemGroupID] = " + ID;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        public bool ListRefresh(ref DataTable ListDataTable, String Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // An unreadable table or view still gets a query, but "1=2" matches no row, so the
            // caller receives the columns with no data.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // GetViewPermission builds the WHERE from the caller's filter and the view
                // permissions, so the raw filter never reaches the query directly.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }
            // The -1 is passed in the position where the record loads pass an action code.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");
                //==================== Only header query
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                // If the fallback read also left slot 0 unfilled, the caller's table is left as it
                // was and the method still returns false.
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                {
                    
                }
                return false;
            }
            // Success hands the caller the filled table from slot 0 of the list arrays.
            ListDataTable = WorkingDataTableForList[0];
            return true;
        }

        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            // Refreshes a single row of an already loaded list table from the database, matching
            // on the class's IDFieldName.
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        //Get Insert Update 
        public bool Get(string pName, DataBase pActiveDataBase, bool pIgnoreError = true, string pItemGroupCPVCode = "")
        {
            // Loading by name and code keeps Name and ItemCPVCode as the lookup key, and
            // ClearPublicVariables(false) resets only the ID.
            Name = pName;
            ItemCPVCode = pItemGroupCPVCode;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError, false);
        }

        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Loading by ID keeps _ID as the key, and ClearPublicVariables clears Name and
            // ItemCPVCode before the row fills them again.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
        }
        /// <summary>
        /// Follows exactly the same path as Get(int, ...).
        /// </summary>
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError);
        }

        private bool GetProperties(ActionTypeENUM pUpdateAction, bool pIgnoreError = true, bool GetValueByID = true)
        {
            // UpdateAction is stored for Update and CheckCode, and it is Update both for these
            // loads and for Delete's own action type.
            UpdateAction = pUpdateAction;
            ClearPublicVariables(GetValueByID);
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                // No read is attempted when the table is not readable, and no error is logged in
                // that case.
                return false;
            }

            //=============== ItemGroup data
            MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTable = new DataTable[2];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            if (GetValueByID)
            {
                // Example: _ID 42 gives "WHERE OA_ItemGroupID = 42".
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                // The code condition is always present, and the name condition is added with AND
                // only when a name was given. Example: code "" and name "Kid's toys" gives "WHERE
                // ([Code] IS NULL OR [Code]=N'') AND [Name]=N'Kid''s toys'", with the quote
                // doubled.
                MySaveDataToDatabase[0].WHERE_String = "WHERE ";
                if (ItemCPVCode.Trim() != "")
                {
                    MySaveDataToDatabase[0].WHERE_String += " [Code]=N'" + ItemCPVCode.Replace("'", "''") + "'";
                }
                else
                {
                    MySaveDataToDatabase[0].WHERE_String += " ([Code] IS NULL OR [Code]=N'')";
                }
                if (Name.Trim() != "")
                {
                    MySaveDataToDatabase[0].WHERE_String += " AND [Name]=N'" + Name.Replace("'", "''") + "'";
                }
            }

            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            // Parent ItemGroup
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[1].TableName = TableName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            // The subquery finds the ParentID of the matched group and then selects that row.
            // Example: group 42 with ParentID 7 brings row 7 into slot 1.
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT ParentID FROM " + TableName;
            if (GetValueByID)
            {
                MySaveDataToDatabase[1].WHERE_String += " WHERE " + IDFieldName + "=" + _ID 
                    + ")";
            }
            else
            {
                MySaveDataToDatabase[1].WHERE_String += " WHERE";
                if (ItemCPVCode.Trim() != "")
                {
                    MySaveDataToDatabase[1].WHERE_String += " [Code]=N'" + ItemCPVCode.Replace("'", "''") + "'";
                }
                else
                {
                    MySaveDataToDatabase[1].WHERE_String += " ([Code] IS NULL OR [Code]=N'')";
                }
                if (Name.Trim() != "")
                {
                    MySaveDataToDatabase[1].WHERE_String += " AND [Name]=N'" + Name.Replace("'", "''") + "'";
                }
                // This closes the IN subquery opened when the parent WHERE string was started.
                MySaveDataToDatabase[1].WHERE_String += ")";
            }

            // Both slots are read in one call, and the action code is passed as an integer through
            // GetHashCode.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(ActionTypeENUM.ActionType_Update.GetHashCode(), MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }
            // The class fields now point at the freshly read tables, and Update later writes into
            // DataTable_.
            DataTable_ = WorkingDataTable[0];
            ParentDataTable_ = WorkingDataTable[1];
            //==============
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                // A load for update or delete that matched no row fails. pIgnoreError only decides
                // whether error 51051 is logged together with the lookup key.
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051, "", ((GetValueByID) ? IDFieldName + " = " + _ID : "[Name]=" + Name + ", [Code]="+ItemCPVCode),  "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                }
                return false;
            }
            //--------------
            if (DataTable_.Rows.Count >= 0)
            {
                // These values come from the matched row, and ItemGroupParentID is set again just
                // after by FillParentProperties from the parent table.
                _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                Name = DataTable_.Rows[0]["Name"].ToString().Trim();
                ItemGroupParentID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ParentID"].ToString());
                ItemCPVCode = DataTable_.Rows[0]["Code"].ToString().Trim();
            }
            FillParentProperties();
            return true;
        }

        private void FillParentProperties()
        {
            // The reset means a group with no parent row ends with an empty parent name and
            // ItemGroupParentID 0.
            ParentItemGroup = "";
            ItemGroupParentID = 0;
            //=============== Parent data
            if (ParentDataTable_.Rows.Count > 0)
            {
                ParentItemGroup = ParentDataTable_.Rows[0]["Name"].ToString().Trim();
                ItemGroupParentID = int.Parse(ParentDataTable_.Rows[0][IDFieldName].ToString());
                ParentItemCode = ParentDataTable_.Rows[0]["Code"].ToString().Trim();
            }
        }

        //AddNew 
        public bool AddNew(DataBase pActiveDataBase, string pParentItemGroup, string pParentItemCode = "")
        {
            // Prepares a new group whose parent is looked up by name and/or code instead of by ID.
            ActiveDatabase = pActiveDataBase;
            ParentItemGroup = pParentItemGroup;
            ParentItemCode = pParentItemCode;
            return PrepareNewProperties(false);
        }
        public bool AddNew(DataBase pActiveDataBase, int pParentID = 0)
        {
            // Prepares a new group under the parent with this ID, and 0 asks for no parent.
            ActiveDatabase = pActiveDataBase;
            ItemGroupParentID = pParentID;
            return PrepareNewProperties(true);
        }
        private void ClearPublicVariables(bool GetValueByID)
        {
            // The field that serves as the lookup key is kept and the other fields are cleared, so
            // a load by ID forgets the old name and code and a load by name forgets the old ID.
            if (GetValueByID)
            {
                Name = "";
                ItemCPVCode = "";
            }
            else
            {
                _ID = 0;
            }
        }
        private bool PrepareNewProperties(bool GetByID)
        {
            // The ID is zeroed in both cases, so a new record never carries the key of a group
            // loaded earlier.
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables(GetByID);
            _ID = 0;
            //=============== ItemGroup data
            MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTable = new DataTable[2];
            //=============== For the New Record
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // Slot 0 filters on ID 0, the value used for an unsaved record, so this slot is
            // prepared for the new row instead of loading an existing one.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            //--------------------- DataTable for the Parent ID
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[1].TableName = TableName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            if (GetByID)
            {
                // Example: AddNew(db, 7) reads row 7 as the parent, and AddNew(db, 0) asks for ID
                // 0.
                MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + "=" + ItemGroupParentID;
            }
            else
            {
                MySaveDataToDatabase[1].WHERE_String = "WHERE ";
                // With no parent name or code, this matches a group whose code and name are both
                // empty, and if such a row exists FillParentProperties takes it as the parent.
                if (ParentItemCode.Trim() == "" && ParentItemGroup.Trim() == "")
                {
                    MySaveDataToDatabase[1].WHERE_String += " ([Code] IS NULL OR [Code]=N'') AND ([Name] IS NULL OR [Name]=N'')";
                }
                else
                {
                    // With both given, both must match. With only one given, only that one is
                    // compared. Example: code "03" and an empty name gives "WHERE  [Code]=N'03'".
                    if (ParentItemCode.Trim() != "" && ParentItemGroup.Trim() != "")
                    {
                        MySaveDataToDatabase[1].WHERE_String += " [Code]=N'" + ParentItemCode.Replace("'", "''") + "' AND [Name]=N'" + ParentItemGroup.Replace("'", "''") + "'";
                    }
                    else
                    {
                        if (ParentItemCode.Trim() != "")
                        {
                            MySaveDataToDatabase[1].WHERE_String += " [Code]=N'" + ParentItemCode.Replace("'", "''") + "'";
                        }
                        else if (ParentItemGroup.Trim() != "")
                        {
                            MySaveDataToDatabase[1].WHERE_String += " [Name]=N'" + ParentItemGroup.Replace("'", "''") + "'";
                        }
                    }
                }
            }
            // The action code passed here is Insert, unlike the loads, which pass Update.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(ActionTypeENUM.ActionType_Insert.GetHashCode(), MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor");
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            ParentDataTable_ = WorkingDataTable[1];
            //--------------
            if ((GetByID && ItemGroupParentID > 0) || 
                (!GetByID && (ParentItemGroup != "" || ParentItemCode != "")))
            {
                // If a parent was asked for by an ID above 0 or by a name or code but no row came
                // back, error 51001 is logged with the requested key and the new record is not
                // prepared.
                if (ParentDataTable_.Rows.Count == 0)
                {
                    //-------Error 51001 <T>Parent</T>
                    ActiveDatabase.ErrorAdd(51001, "",
                        "<T>Parent</T>" + ((GetByID) ? (" ID [" + ItemGroupParentID.ToString() + "]") : "["+ParentItemGroup+"]"), 
                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor");
                    return false;
                }
            }
            //--------------
            FillParentProperties();
            return true;
        }

        //========================================================
        private void SetProperties()
        {
            // Copies the public fields into the loaded row. An empty code is stored as DBNull, not
            // as an empty string.
            DataTable_.Rows[0]["Name"] = Name;
            if (ItemCPVCode == "")
            {
                DataTable_.Rows[0]["Code"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["Code"] = ItemCPVCode;
            }
            DataTable_.Rows[0]["ParentID"] = ItemGroupParentID;
        }
        //Update 
        public bool Update()
        {
            //=============
            SetProperties();
            //*********************
            //-------- Checking permissions and return the WHERE sting for the update statment *******
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                // IsActionEnable has just checked the permission for UpdateAction and filled slot
                // 0's PermissionWHERE_String, which the save then uses. When the check fails,
                // nothing has been written or begun.
                return false;
            }
            //----------------
            //--------------------------
            if (!CheckProperties(UpdateAction))
            {
                // Validation runs before the transaction begins, so a rejected record opens no
                // transaction.
                return false;
            }
            //=====================
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // Saves slot 0 under the current action. _ID is passed by reference, and "Name" and
            // the user ID go to the action log when logging is on.
            Boolean VBool = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name",
                                                                     MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection,
                                                                     ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection,
                                                                     ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, 
                                                                     ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);
            // The tree's leaf and level data are recalculated only after a successful save, inside
            // the same transaction, using both the new and the previous parent ID.
            if (VBool)
            {
                VBool = MyDORVOTRO_Tools.SetLeafAndLevelProperties(TableName, IDFieldName, _ID, ItemGroupParentID, PreviousParentID,
                                                                   ActiveDatabase.DBCeConnection,
                                                                   ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection,
                                                                   ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            }
            if (!VBool)
            {
                // A failure in either step rolls back both, so the row and the tree data never
                // disagree.
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "MelroRo");
                return false;
            }
            // The ID is read from the saved row after the commit, so it reflects what the save
            // wrote there, including on an insert.
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            return true;
        }

        private String RecordVisualizer()
        {
            // Example: ID 42 and name "Stationery" give "OA_ItemGroupID=42 [Stationery]" followed
            // by a newline.
            return IDFieldName + "=" + _ID.ToString() + " [" + Name + "]\n";
        }

        /// <summary>
        /// Read-only: only loads, AddNew and saves change the ID.
        /// </summary>
        public int ID
        {
            get
            {
                return _ID;
            }
        }

        /// <summary>
        /// Loads the record itself through GetProperties, so a missing ID fails here before any
        /// permission check or transaction.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            //Delete the real Record
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, pIgnoreError))
            {
                return false;
            }
            UpdateAction = ActionTypeENUM.ActionType_Delete;
            //-------- Checking permissions and return the WHERE sting for the update statment *******
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                // Permission for the delete is checked against the loaded row, and
                // PermissionWHERE_String is filled for the delete statement.
                return false;
            }
            //
            //--------------------------
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // The delete goes through the same save call with the Delete action, so action logging
            // and the ID handling work as in Update.
            bool VBool = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name",
                MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection
                , ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection
                , ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, 
                ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);
            if (VBool)
            {
                // The leaf and level data are recalculated after the removal within the same
                // transaction, so the former parent's data can reflect that it lost a child.
                VBool = MyDORVOTRO_Tools.SetLeafAndLevelProperties(TableName, IDFieldName, _ID, ItemGroupParentID, PreviousParentID,
                                                                   ActiveDatabase.DBCeConnection,
                                                                   ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection,
                                                                   ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            }
            if (!VBool)
            {
                // The error is logged under the method name "RealDelete".
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "RealDelete", "MelroRo");
                return false;
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Any error already recorded on the database object blocks the save, even one logged
            // by an earlier call.
            if (ActiveDatabase.IsError())
            {
                return false;
            }
            // Only the uniqueness of the code is validated. The name is not checked here.
            if (!CheckCode())
            {
                return false;
            }
            return true;
        }

        private bool CheckCode()
        {
            // Deletes skip the comparison. For other actions, any group with the same code but a
            // different ID blocks the save. Example: saving code "03" while group 17 already has
            // "03" logs error 51273 with group 17's name and ID.
            if (UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                //Compare code
                string vItemGroupID = MyDORVOTRO_Tools.GetValue("SELECT [OA_ItemGroupID] FROM [OA_ItemGroup] WHERE [Code]=N'" + MyDORVOTRO_Tools.GetStringValue(ItemCPVCode).Replace("'", "''") + "' AND " + IDFieldName + "<>" + ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // A non-empty result from GetValue counts as a clash.
                if (vItemGroupID!="")
                {
                    ActiveDatabase.ErrorAdd(51273, "", "<T>Code</T> [" + MyDORVOTRO_Tools.GetStringValue(ItemCPVCode).Replace(" ", "") + "]" +
                            "\n<T>Name</T> [" + MyDORVOTRO_Tools.GetValue("SELECT [Name] FROM [OA_ItemGroup] WHERE [OA_ItemGroupID]=" + vItemGroupID, 
                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) + "]" + 
                            "\nOA_ItemGroupID [" + vItemGroupID + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor");
                    return false;
                }
            }
            return true;
        }
    }
}
