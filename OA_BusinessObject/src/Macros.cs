/*
 * Reads and edits macro headers (name, type, comment, flags, parent) in the OA_Macros tree, and
 * lists them through ViewOA_Macros under the database's view permissions. Listing starts with
 * ListFillData, which sets up the query, and ListRefresh can then be called again with a new
 * filter and sort. Editing starts with Get or AddNew, which fill the public fields and keep the
 * loaded row in DataTable_. Update or Delete then write that row inside a transaction and pass the
 * old and new parent to SetLeafAndLevelProperties. Every failure returns false with the error
 * added to the DataBase.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Reflection;
using GalmeBex;

namespace OA_BusinessObject
{
    /// <summary>
    /// The macro list (tree of OA_Macros, read through ViewOA_Macros) and one macro's header as the
    /// macro, option, task menu, salary and permission screens use it; the code itself is Macro's.
    /// Written after TaskMenu.
    /// </summary>
    public class Macros : IDisposable
    {
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private DataBase ActiveDatabase;
        public ActionTypeENUM UpdateAction;

        /// <summary>
        /// Lists, permissions and record reads go through the view; saves, deletes and the child
        /// count use the table.
        /// </summary>
        public string ViewName = "ViewOA_Macros";
        public string TableName = "OA_Macros";
        public string IDFieldName = "OA_MacrosID";

        private int _ID;
        public string Name;
        public int Type;
        public string Comment;
        public bool Hide;
        public bool RunAtSystemStartup;
        public int ParentID;
        /// <summary>
        /// Parent as loaded or last saved. It is passed with the new ParentID to
        /// SetLeafAndLevelProperties, so that call gets both the old and the new parent.
        /// </summary>
        private int PreviousParentID;
        /// <summary>
        /// Read from the row but never written back by Update. It blocks Update and Delete unless
        /// programming is enabled.
        /// </summary>
        private bool IsDefault;

        /// <summary>
        /// The row loaded by Get or AddNew; it is the same table as WorkingDataTable[0], and Update
        /// writes the public fields into its first row.
        /// </summary>
        private DataTable DataTable_;
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        /// <summary>
        /// Kept apart from the record fields, so refreshing the list never replaces the row that an
        /// open edit will save.
        /// </summary>
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        private bool IsExternalDBTransaction;

        public int ID
        {
            get { return _ID; }
        }

        /// <summary>
        /// Only the ORIS_Tools instance is disposed; the table references are simply released.
        /// </summary>
        public void Dispose()
        {
            WorkingDataTable = null;
            WorkingDataTableForList = null;
            DataTable_ = null;
            MyORIS_Tools.Dispose();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When the read fails, the caller gets the empty table created here, and the error sits in
        /// the DataBase.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return ListDataTable;
        }

        /// <summary>
        /// Must run before ListRefresh, which uses the query spec and ActiveDatabase set here.
        /// </summary>
        public bool ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDatabase;
            MySaveDataToDatabaseForList = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String = "")
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                // 1=2 matches no row, so an unreadable table gives an empty list instead of a
                // failure.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // The caller's filter is passed through GetViewPermission, whose result becomes
                // the WHERE string.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);
            }
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                return false;
            }
            // The caller receives the tool's table itself; the assignment copies only the
            // reference.
            ListDataTable = WorkingDataTableForList[0];
            return true;
        }

        /// <summary>
        /// The parameter named ActiveDatabase hides the field, so this call uses only the database
        /// passed in.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, int ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        public bool Get(int pID, DataBase pActiveDataBase)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            // The ID goes into the SQL as a number, for example WHERE OA_MacrosID = 12.
            return GetProperties(ActionTypeENUM.ActionType_Update, "WHERE " + IDFieldName + " = " + _ID);
        }

        public bool Get(string pName, DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            // A null name searches for the empty string, and quotes are doubled, as in the Macro
            // class.
            return GetProperties(ActionTypeENUM.ActionType_Update, "WHERE [Name] = N'" + (pName ?? "").Replace("'", "''") + "'");
        }

        /// <summary>
        /// With the Insert action, no row is required and the fields set by AddNew stay as they
        /// are. Any other action needs a row and copies the first one into the public fields.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, string WHERE_String)
        {
            UpdateAction = pUpdateAction;
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }
            MySaveDataToDatabase = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].WHERE_String = WHERE_String;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            if (!MyORIS_Tools.ReadDataFromDatabase((int)UpdateAction, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            if (UpdateAction != ActionTypeENUM.ActionType_Insert)
            {
                if (DataTable_.Rows.Count == 0)
                {
                    ActiveDatabase.ErrorAdd(51051, "", WHERE_String, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                    return false;
                }
                DataRow Row = DataTable_.Rows[0];
                _ID = MyORIS_Tools.GetIntValue(Row[IDFieldName].ToString());
                // Name and Comment are trimmed on load, so surrounding spaces are dropped on the
                // next save.
                Name = Row["Name"].ToString().Trim();
                Type = MyORIS_Tools.GetIntValue(Row["MacroType"].ToString());
                Comment = Row["Comment"].ToString().Trim();
                Hide = MyORIS_Tools.GetBooleanValue(Row["Hide"].ToString());
                RunAtSystemStartup = MyORIS_Tools.GetBooleanValue(Row["RunAtSystemStartup"].ToString());
                ParentID = MyORIS_Tools.GetIntValue(Row["ParentID"].ToString());
                // Equal after a load, so an unmoved macro reports the same parent as old and new.
                PreviousParentID = ParentID;
                IsDefault = MyORIS_Tools.GetBooleanValue(Row["IsDefault"].ToString());
            }
            return true;
        }

        /// <summary>
        /// Resets every field for a new macro under pParentID, where 0 means a root. It loads with
        /// the Insert action, so the next Update inserts.
        /// </summary>
        public bool AddNew(int pParentID, DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            _ID = 0;
            Name = ""; Type = 0; Comment = ""; Hide = false; RunAtSystemStartup = false; IsDefault = false;
            ParentID = pParentID;
            PreviousParentID = pParentID;
            return GetProperties(ActionTypeENUM.ActionType_Insert, "WHERE " + IDFieldName + " = 0");
        }

        // The macro list's import names the parent by its name; an empty name makes a root macro.
        public bool AddNew(string pParentName, DataBase pActiveDataBase)
        {
            // The parent is looked up in a separate instance, so this object's fields and row are
            // untouched. If no macro has that name, the error from that Get stands and nothing is
            // added.
            int pParentID = 0;
            if ((pParentName ?? "").Trim() != "")
            {
                Macros Parent = new Macros();
                if (!Parent.Get(pParentName.Trim(), pActiveDataBase)) return false;
                pParentID = Parent.ID;
            }
            return AddNew(pParentID, pActiveDataBase);
        }

        // A default macro may be changed only with programming enabled, when the caller asks for that check.
        public bool Update(bool CheckEnableProgramming = true)
        {
            if (CheckEnableProgramming && IsDefault && !MyORIS_Tools.EnableProgramming)
            {
                ActiveDatabase.ErrorAdd(51219, "", "", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "IxsaLor");
                return false;
            }
            // Requires a prior Get or AddNew. The fields are written into the loaded row before
            // the permission check, which is given that row.
            DataRow Row = DataTable_.Rows[0];
            // Line breaks are stripped and null text becomes empty, matching the Name setter of
            // the Macro class.
            Row["Name"] = (Name ?? "").Replace(Environment.NewLine, "");
            Row["MacroType"] = Type;
            Row["Comment"] = Comment ?? "";
            Row["Hide"] = Hide;
            Row["RunAtSystemStartup"] = RunAtSystemStartup;
            Row["ParentID"] = ParentID;
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, DataTable_))
            {
                return false;
            }
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            bool Result = MyORIS_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, ParentID, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (Result)
            {
                // Runs only after a successful save and within the same transaction, so a failure
                // here rolls back the save too.
                Result = MyORIS_Tools.SetLeafAndLevelProperties(TableName, IDFieldName, _ID, ParentID, PreviousParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            }
            if (!Result)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", IDFieldName + "=" + _ID + " [" + Name + "]\n" + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "IxsaLor");
                return false;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            // After an insert, the ID is reread and the action switches to Update, so a second
            // Update on this instance changes the same record instead of inserting another.
            // PreviousParentID now matches the stored parent.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
            UpdateAction = ActionTypeENUM.ActionType_Update;
            PreviousParentID = ParentID;
            return true;
        }

        /// <summary>
        /// Saves a whole tree table in one call, passing null for both transactions. The permission
        /// check uses DataTable_ and ActiveDatabase, so a record must have been loaded on this
        /// instance first.
        /// </summary>
        public bool UpdateTreeStructure(DataTable pDatatable)
        {
            if (!ActiveDatabase.IsActionEnable(ActionTypeENUM.ActionType_Update, ViewName, TableName, DataTable_))
            {
                return false;
            }
            if (!MyORIS_Tools.SaveTreeStructure(pDatatable, TableName, IDFieldName, ActiveDatabase.DBCeConnection, null, ActiveDatabase.DBConnection, null, ActiveDatabase.CommandTimeout, ActiveDatabase.OA_UsersID, GetType().Name, false))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "UpdateTreeStructure", "");
                return false;
            }
            return true;
        }

        // A macro that still has macros under it, or a default one without programming enabled, stays.
        public bool Delete(int pID, DataBase pActiveDataBase)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            // Loading with the Delete action makes the permission check and the save below both
            // act as a delete.
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, "WHERE " + IDFieldName + " = " + _ID))
            {
                return false;
            }
            if (IsDefault && !MyORIS_Tools.EnableProgramming)
            {
                ActiveDatabase.ErrorAdd(51219, "", "", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Delete", "IxsaLor");
                return false;
            }
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, DataTable_))
            {
                return false;
            }
            // Counts direct children in the table. Any child blocks the delete before a
            // transaction is opened.
            if (MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT COUNT(*) FROM [OA_Macros] WHERE [ParentID]=" + _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans)) > 0)
            {
                ActiveDatabase.ErrorAdd(51015, "", "[" + Name + "] <T>Record has progeny records.</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Delete", "IxsaLor");
                return false;
            }
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // -1 is given as the parent argument here, while Update passes ParentID.
            bool Result = MyORIS_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (Result)
            {
                // ParentID and PreviousParentID are equal after the load, so the call receives the
                // same parent twice.
                Result = MyORIS_Tools.SetLeafAndLevelProperties(TableName, IDFieldName, _ID, ParentID, PreviousParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            }
            if (!Result)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", IDFieldName + "=" + _ID + " [" + Name + "]\n" + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Delete", "IxsaLor");
                return false;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }
    }
}
