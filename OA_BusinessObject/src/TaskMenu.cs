/*
 * Reads, lists, creates, edits and deletes rows of the OA_TaskMenu tree, where each row points to
 * its parent through ParentID. Each entry point (Get, AddNew, Delete, ListFillData) stores the
 * caller's DataBase in ActiveDatabase and builds an array of SaveDataToDatabasestruct read specs.
 * It hands them to ORIS_Tools, which fills one DataTable per spec. SetProperties and
 * FillParentProperties copy the loaded rows into the public fields. Callers then edit those fields
 * and call Update, which writes them back into DataTable_, validates the tree rules, and saves
 * inside a transaction together with the leaf and level recalculation. Get or AddNew must run
 * before Update, and ListFillData before ListRefresh, PageCount or RowCount.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Runtime.InteropServices;

using GalmeBex;
namespace OA_BusinessObject
{
    #region Modules
    #region OA_Administration

    #region Classes

    #region TaskMenu

    /// <summary>
    /// Exposed to COM. An instance keeps the last loaded record and list state between calls, so
    /// each instance works on one record at a time.
    /// </summary>
    [ComVisible(true)]
    public class TaskMenu : IDisposable
    {
        #region Constructor Destructor

        /// <summary>
        /// Shared helper for every database read and write. After a failed call, its ErrorNumber,
        /// ErrorDescription and ErrorCommand are copied into ActiveDatabase.ErrorAdd.
        /// </summary>
        GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        /// <summary>
        /// Holds the record being edited in Rows[0]. It is filled by GetProperties or
        /// PrepareNewProperties and written back by the parameterless GetProperties before saving.
        /// </summary>
        DataTable DataTable_ = new DataTable();
        /// <summary>
        /// Holds at most the one parent row, which FillParentProperties reads for Parent,
        /// ParentFormName and ParentID.
        /// </summary>
        DataTable ParentDataTable_ = new DataTable();

        /// <summary>
        /// The view is used for list reads and permission checks, while TableName is the target of
        /// writes and of the tree queries.
        /// </summary>
        public string ViewName = "ViewOA_TaskMenu";
        public string TableName = "OA_TaskMenu";
        public string IDFieldName = "OA_TaskMenuID";

        /// <summary>
        /// Set by every public entry point. The macro setters and Update read it too, so one of
        /// those entry points must run first.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Tells ClearPublicVariables, the sequence-number default and CheckProperties whether the
        /// current record is being inserted, updated or deleted.
        /// </summary>
        public GalmeBex.ActionTypeENUM UpdateAction;

        private int _ID;                                                                                                        //<column name="OA_TaskMenuID" type="int" />
        public int ParentID;                                                                                                    //<column name="ParentID" type="int" />
        public string Parent;
        /// <summary>
        /// Lookup key used instead of ParentID by the GUID-based load paths and by AddNew(string,
        /// DataBase).
        /// </summary>
        public string ParentGUID;
        public string ParentFormName;                                                                                           //<column name="FormName" type="nvarchar(510)" />

        public Int32 SequenceNumber;                                                                                            //<column name="SequenceNumber" type="INT" />


        public string MenuText;                                                                                                 //<column name="MenuText" />
        public string DLL;                                                                                                      //<column name="DLL" />
        public string FormName;                                                                                                 //<column name="FormName" />
        public string View;                                                                                                     //<column name="ViewName" />
        public string Macro;
        private string _ViewUpdateMacro;

        public int MacroType;
        public int OA_MacrosID;                                                                                                 //<column name="OA_MacrosID" type="int" />
        private int _ViewUpdateOA_MacrosID;

        public string GUID;                                                                                                     //<column name="GUID" type="nvarchar(110)" />

        /// <summary>
        /// Stays null when the Image column is DB null, and GetProperties writes it back as is.
        /// </summary>
        public byte[] Image;

        /// <summary>
        /// Loaded from the record. The read-only IsDefault property exposes it, and
        /// CheckEnableUpdateEnableProgramming uses it to block deleting default entries.
        /// </summary>
        public bool _IsDefault;                                                                                                 //<column name="IsDefault" type="bit" />
        
        public int OA_StylesID;                                                                                                 //<column name="OA_StylesID" type="int" />  


        //when record level changing we need previous ParentID
        public int PreviousParentID;
        #region ListFillData

        #region Private & Public Variables
        /// <summary>
        /// Passed by ref to DB_BeginTransaction and then handed to the matching commit or rollback
        /// call of the same save.
        /// </summary>
        private bool IsExternalDBTransaction;

        //List
        GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// Index 0 receives the menu view rows and index 1 the OA_MenuDesable rows, in the order
        /// the specs are built in ListFillData.
        /// </summary>
        DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Kept as fields because ReadDataFromDatabase takes them by ref, so repeated ListRefresh
        /// calls can reuse them.
        /// </summary>
        SqlDataAdapter DBSqlDataAdapter;
        SqlCeDataAdapter DBCeSqlCeDataAdapter;
        #endregion

        #endregion

        #region GetProperties

        #region Private & Public Variables

        /// <summary>
        /// Index 0 is the record itself. The rest are read-only helper rows: parent, macro and
        /// view-update macro after GetProperties, or just the parent after PrepareNewProperties.
        /// </summary>
        GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        DataTable[] WorkingDataTable;
        #endregion

        #endregion

        /// <summary>
        /// Standard dispose pattern. No finalizer is declared, so SuppressFinalize only keeps the
        /// pattern complete.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only drops references to the cached tables and disposes the helper. It does not close
        /// ActiveDatabase or its connections, which belong to the caller.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (WorkingDataTableForList != null)
                    WorkingDataTableForList = null;
                if (WorkingDataTable != null)
                    WorkingDataTable = null;
                if (DataTable_ != null)
                    DataTable_ = null;
                if (ParentDataTable_ != null)
                    ParentDataTable_ = null;
                if (MyORIS_Tools != null)
                    MyORIS_Tools.Dispose();
            }
        }

        #endregion

        #region Get Set Properties

        /// <summary>
        /// Setting this property looks up the macro by name. If no macro matches, both the name and
        /// its ID are reset to empty and 0 rather than kept.
        /// </summary>
        public string ViewUpdateMacro
        {
            get
            {
                return _ViewUpdateMacro;
            }
            set
            {
                // Both values are cleared first, so a failed lookup leaves them consistent, as
                // empty and 0, instead of half-updated.
                _ViewUpdateOA_MacrosID = 0;
                _ViewUpdateMacro = "";
                DataTable VWCreateDataTable = new DataTable();
                // Single quotes in the name are doubled to keep the N'...' literal intact. The
                // value must not be null, because Replace is called on it.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_MacrosID] FROM [OA_Macros] WHERE [Name]=N'" + value.Replace("'", "''") + "'", VWCreateDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (VWCreateDataTable.Rows.Count > 0)
                {
                    _ViewUpdateOA_MacrosID = MyORIS_Tools.GetIntValue(VWCreateDataTable.Rows[0]["OA_MacrosID"].ToString());
                    _ViewUpdateMacro = value;
                }
                VWCreateDataTable = null;
            }
        }

        /// <summary>
        /// The reverse of ViewUpdateMacro: it resolves the name from the ID. Any ID with no
        /// matching OA_Macros row, including 0, leaves the name empty and the ID at 0.
        /// </summary>
        public int ViewUpdateOA_MacrosID {
            get
            {
                return _ViewUpdateOA_MacrosID;
            }
            set
            {
                _ViewUpdateMacro = "";
                _ViewUpdateOA_MacrosID = 0;
                DataTable VWCreateDataTable = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_Macros] WHERE [OA_MacrosID]=" + value.ToString(), VWCreateDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (VWCreateDataTable.Rows.Count > 0)
                {
                    _ViewUpdateMacro = MyORIS_Tools.GetStringValue(VWCreateDataTable.Rows[0]["Name"].ToString());
                    _ViewUpdateOA_MacrosID = value;
                }
                VWCreateDataTable = null;
            }
        }

        public bool IsDefault
        {
            get {
                return _IsDefault;
            }
        }

        #region PageCount RowCount

        /// <summary>
        /// Reports the paging result of the last list read, taken from spec 0.
        /// MySaveDataToDatabaseForList is only created by ListFillData, so this must not be read
        /// before that call.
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

        #endregion
        #endregion

        #region List

        /// <summary>
        /// A convenience wrapper that returns a fresh table and discards the success flag. On
        /// failure the caller gets whatever ListRefresh placed in it, possibly an empty table.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return ListDataTable;
        }

        /// <summary>
        /// Builds the two list specs and then delegates the actual read to ListRefresh, so later
        /// calls can re-filter or re-sort without rebuilding the specs.
        /// </summary>
        public bool ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDatabase;
            MySaveDataToDatabaseForList = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTableForList = new DataTable[2];

            // Spec 0 reads the menu view with optional TOP and page limits. Its WHERE and ORDER BY
            // are filled in later by ListRefresh.
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            // Spec 1 is a raw query for the disabled-menu rows that apply to the current user or
            // to any department in DepartmentAncestryIDs. That ID list is inserted as is into the
            // IN clause.
            MySaveDataToDatabaseForList[1].SQL_SELECT_String = "Select * FROM [OA_MenuDesable] WHERE [OA_UsersID]=" + pActiveDatabase.OA_UsersID + " OR [OA_DepartmentsID] IN(" + pActiveDatabase.DepartmentAncestryIDs+ ")";
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        /// <summary>
        /// Requires a prior ListFillData, which sets ActiveDatabase and the spec arrays. It
        /// replaces the sort and the permission-filtered WHERE on every call.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // The condition 1=2 matches nothing, so a user without read rights still gets an empty
            // table with the view's columns instead of an error.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // GetViewPermission combines the caller's filter with the user's row permissions
                // on the view.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);
            }
            
            // Passing -1 as the action reads without preparing any row for update.
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                // After logging, the read is repeated with an always-false condition and no sort,
                // so the caller still receives an empty table with the right shape. The method
                // still returns false.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    // The retry's result is not checked, so the assignment is guarded, and on any
                    // exception ListDataTable keeps its previous value.
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                {

                }
                return false;
            }
            ListDataTable = WorkingDataTableForList[0];
            

            // Administrators see the whole menu. Other users lose each entry whose GUID appears in
            // the disabled list, and every descendant of that entry.
            if (!ActiveDatabase.UserIsAdministrator && WorkingDataTableForList[1].Rows.Count > 0)
            {
                RemoveNotPermittedMenuItems(ref ListDataTable, WorkingDataTableForList[1]);
            }

            return true;
        }

        /// <summary>
        /// Delete only marks rows as Deleted, and it does not remove them until AcceptChanges. The
        /// row indexes therefore stay stable while the loop runs, and already-deleted rows are
        /// skipped.
        /// </summary>
        private void RemoveNotPermittedMenuItems(ref DataTable ListDataTable, DataTable MenuDesable)
        {
            for (int i = 0; i < ListDataTable.Rows.Count; i++)
            {
                if (ListDataTable.Rows[i].RowState != DataRowState.Deleted)
                {
                    // A row is disabled when its GUID is found in the MenuDesable table, where -1
                    // means no match.
                    int Index = MyORIS_Tools.FindInDataTable(MenuDesable, "GUID", ListDataTable.Rows[i]["GUID"].ToString());
                    if (Index != -1)
                    {
                        DataRow currentRow = ListDataTable.Rows[i];
                        DetelMenuRecord(ref ListDataTable, currentRow);
                    }
                }
            }
            // Removes all rows marked Deleted at once, so the caller gets a table of only the
            // permitted rows with no pending changes.
            ListDataTable.AcceptChanges();
        }

        /// <summary>
        /// Deletes depth first. For example, with rows 1 to 2 to 3 where 1 is disabled, row 3 is
        /// marked first, then row 2, then row 1. Select skips rows that are already deleted, and
        /// the state checks prevent deleting a row twice.
        /// </summary>
        private void DetelMenuRecord(ref DataTable ListDataTable, DataRow TaskDTRow)
        {
            string ID = TaskDTRow[IDFieldName].ToString();
            DataRow[] ChildRowS = ListDataTable.Select("ParentID='" + ID + "'");
            for (int i = 0; i < ChildRowS.Length; i++)
            {
                if (ChildRowS[i].RowState != DataRowState.Deleted)
                {
                    DetelMenuRecord(ref ListDataTable, ChildRowS[i]);
                }
            }
            if (TaskDTRow.RowState != DataRowState.Deleted)
            {
                TaskDTRow.Delete();
            }
        }

        /// <summary>
        /// Refreshes the single row with the ID given in ID_Values from the view. It uses the
        /// ActiveDatabase parameter, not the stored field of the same name.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, int ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        #endregion

        #region Get

        /// <summary>
        /// An ID of 0 only records the database and returns true without loading anything, so
        /// DataTable_ keeps its earlier contents.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            if (_ID == 0)
            {
                return true;
            }

            return GetProperties(ActionTypeENUM.ActionType_Update, true);
        }

        /// <summary>
        /// Loads the record plus three read-only helper rows, all selected either by _ID or, when
        /// GetValueByID is false, by ParentGUID. It then copies them into the public fields.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetValueByID)
        {
            UpdateAction = pUpdateAction;

            // The fields are reset before the permission check, so a failed read leaves cleared
            // values rather than those of the previously loaded record.
            ClearPublicVariables();
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }

            MySaveDataToDatabase = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[4];
            WorkingDataTable = new DataTable[4];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            if (GetValueByID)
            {
                // Spec 0 is the updatable record. ViewForPermission ties its row-level permission
                // to the view.
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                MySaveDataToDatabase[0].WHERE_String = "WHERE [GUID] =N'" + MyORIS_Tools.GetStringValue(ParentGUID).Replace("'", "''") + "'";
            }
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[1].TableName = TableName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            // Spec 1 fetches the parent row through a subquery on the record's ParentID. A root
            // entry with ParentID 0 yields no row.
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT ParentID FROM " + TableName;
            if (GetValueByID)
            {
                MySaveDataToDatabase[1].WHERE_String = MySaveDataToDatabase[1].WHERE_String + " WHERE " + IDFieldName + "=" + _ID + ")";
            }
            else
            {
                MySaveDataToDatabase[1].WHERE_String = MySaveDataToDatabase[1].WHERE_String + " WHERE [GUID]=N'" + MyORIS_Tools.GetStringValue(ParentGUID).Replace("'", "''") + "')";
            }

            MySaveDataToDatabase[2].TableIsNotForUpdate = true;
            MySaveDataToDatabase[2].TableName = "OA_Macros";
            MySaveDataToDatabase[2].ID_FieldName = "OA_MacrosID";
            // Spec 2 fetches the macro linked by OA_MacrosID. SetProperties reads its Name and
            // MacroType.
            MySaveDataToDatabase[2].WHERE_String = "WHERE OA_MacrosID IN (SELECT OA_MacrosID FROM " + TableName;
            if (GetValueByID)
            {
                MySaveDataToDatabase[2].WHERE_String = MySaveDataToDatabase[2].WHERE_String + " WHERE " + IDFieldName + "=" + _ID + ")";
            }
            else
            {
                MySaveDataToDatabase[2].WHERE_String = MySaveDataToDatabase[2].WHERE_String + " WHERE [GUID]=N'" + MyORIS_Tools.GetStringValue(ParentGUID).Replace("'", "''") + "')";
            }
            

            MySaveDataToDatabase[3].TableIsNotForUpdate = true;
            MySaveDataToDatabase[3].TableName = "OA_Macros";
            MySaveDataToDatabase[3].ID_FieldName = "OA_MacrosID";
            // Spec 3 fetches the macro linked by ViewUpdateOA_MacrosID. Only its Name is used.
            MySaveDataToDatabase[3].WHERE_String = "WHERE OA_MacrosID IN (SELECT ViewUpdateOA_MacrosID FROM " + TableName;
            if (GetValueByID)
            {
                MySaveDataToDatabase[3].WHERE_String = MySaveDataToDatabase[3].WHERE_String + " WHERE " + IDFieldName + "=" + _ID + ")";
            }
            else
            {
                MySaveDataToDatabase[3].WHERE_String = MySaveDataToDatabase[3].WHERE_String + " WHERE [GUID]=N'" + MyORIS_Tools.GetStringValue(ParentGUID).Replace("'", "''") + "')";
            }

            if (!MyORIS_Tools.ReadDataFromDatabase((int) ActionTypeENUM.ActionType_Update, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }
            if (WorkingDataTable == null)
            {
                CanNotGetPropertyInfo(MySaveDataToDatabase[0].WHERE_String);
                return false;
            }
            // No matching row, for example a wrong ID or no read permission on the row, returns
            // false without logging an error.
            if (WorkingDataTable[0].Rows.Count == 0)
            {
                return false;
            }

            // Only the record and parent tables are kept in fields. The macro tables are read
            // straight from WorkingDataTable in SetProperties.
            DataTable_ = WorkingDataTable[0];
            ParentDataTable_ = WorkingDataTable[1];

            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51051, "", (GetValueByID ? IDFieldName + " = " + _ID : "[GUID]=" + MyORIS_Tools.GetStringValue(ParentGUID)), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            if (DataTable_.Rows.Count >= 0)
            {
                SetProperties();
            }

            return true;
        }

        /// <summary>
        /// Requires DataTable_ to have a row at index 0, and WorkingDataTable to have been filled
        /// by the four-spec read in GetProperties.
        /// </summary>
        private bool SetProperties()
        {
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_TaskMenuID"].ToString().Trim());
            // int.Parse is used here, unlike the other columns, so ParentID must hold a number. A
            // null or empty value would throw.
            ParentID = int.Parse(DataTable_.Rows[0]["ParentID"].ToString().Trim());
            // Keeps the parent as loaded, so Update and RealDelete can pass both the old and the
            // new parent to SetLeafAndLevelProperties when an entry is moved.
            PreviousParentID = ParentID;
            MenuText = DataTable_.Rows[0]["MenuText"].ToString().Trim();
            DLL = DataTable_.Rows[0]["DLL"].ToString().Trim();
            FormName = DataTable_.Rows[0]["FormName"].ToString().Trim();
            OA_MacrosID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_MacrosID"].ToString());
            // With no linked macro, Macro and MacroType keep the empty and 0 values set by
            // ClearPublicVariables.
            if (WorkingDataTable[2].Rows.Count > 0)
            {
                Macro = WorkingDataTable[2].Rows[0]["Name"].ToString().Trim();
                MacroType = MyORIS_Tools.GetIntValue(WorkingDataTable[2].Rows[0]["MacroType"].ToString());
            }
            _ViewUpdateOA_MacrosID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["ViewUpdateOA_MacrosID"].ToString());
            if (WorkingDataTable[3].Rows.Count > 0)
            {
                _ViewUpdateMacro = WorkingDataTable[3].Rows[0]["Name"].ToString().Trim();
            }
            GUID = DataTable_.Rows[0]["GUID"].ToString().Trim();
            SequenceNumber = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["SequenceNumber"].ToString());
            if (!DBNull.Value.Equals(DataTable_.Rows[0]["Image"]))
            {
                Image = (byte[])DataTable_.Rows[0]["Image"];
            }
            _IsDefault = MyORIS_Tools.GetBooleanValue(DataTable_.Rows[0]["IsDefault"].ToString());
            View = DataTable_.Rows[0]["ViewName"].ToString().Trim();
            OA_StylesID = MyORIS_Tools.GetIntValue(WorkingDataTable[0].Rows[0]["OA_StylesID"].ToString());

            // This overwrites ParentID with the ID from the parent row, or with 0 when there is no
            // parent row.
            FillParentProperties();
            return true;
        }

        private void CanNotGetPropertyInfo(string WHERE_String)
        {
            ActiveDatabase.ErrorAdd(51020, "", "[" + WHERE_String + "] <T>Record is not in table or user have no permissions to read this record.</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
        }

        #endregion

        #region AddNew

        /// <summary>
        /// Prepares a new entry under the parent with the given GUID. The parent lookup is done by
        /// GUID, and the new entry's parent is then taken from that row.
        /// </summary>
        public bool AddNew(string pParentGUID, DataBase pActiveDataBase)
        {
            ParentGUID = pParentGUID;
            ActiveDatabase = pActiveDataBase;

            return PrepareNewProperties(false);
        }

        /// <summary>
        /// Prepares a new entry under the given ParentID, where 0 means a root entry. Nothing is
        /// written until Update is called.
        /// </summary>
        public bool AddNew(int pParentID, DataBase pActiveDataBase)
        {
            ParentID = pParentID;
            ActiveDatabase = pActiveDataBase;
            
            return PrepareNewProperties(true);
        }

        /// <summary>
        /// Reads an empty record shell plus the parent row. It sets UpdateAction to Insert first,
        /// so ClearPublicVariables resets _ID to 0.
        /// </summary>
        private bool PrepareNewProperties(bool GetByID)
        {
            UpdateAction = ActionTypeENUM.ActionType_Insert;

            // ParentID and ParentGUID are not cleared here, so the values set by AddNew survive
            // for the parent query below.
            ClearPublicVariables();

            MySaveDataToDatabase = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTable = new DataTable[2];


            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // No record has ID 0, so this reads no data but gives ReadDataFromDatabase, called
            // with the Insert action, the table schema for the new row.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[1].TableName = TableName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            if (GetByID)
            {
                MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + "=" + ParentID;
            }
            else
            {
                MySaveDataToDatabase[1].WHERE_String = "WHERE [GUID]=N'" + MyORIS_Tools.GetStringValue(ParentGUID).Replace("'", "''") + "'";
            }

            if (!MyORIS_Tools.ReadDataFromDatabase((int) ActionTypeENUM.ActionType_Insert, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor");
                return false;
            }

            DataTable_ = WorkingDataTable[0];
            ParentDataTable_ = WorkingDataTable[1];
            // A missing parent is an error only when one was actually asked for: a positive
            // ParentID, or a GUID lookup with ParentGUID set. ParentID 0 creates a root entry.
            if (ParentDataTable_.Rows.Count == 0)
            {
                // ParentGUID may be null when the caller passes none; it is treated as empty.
                if ((GetByID && ParentID > 0) || (!GetByID && (ParentGUID ?? "").Trim() != ""))
                {
                    ActiveDatabase.ErrorAdd(51001, "", (GetByID ? "ParentID :" + ParentID.ToString() : "<T>Parent</T> :" + (ParentGUID ?? "").Trim()) + "\n <T>Record does not exist in table.</T>[" + TableName + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor");
                    return false;
                }
            }

            // Parent, ParentFormName and ParentID come from the row actually found, so ParentID
            // becomes 0 when no parent row exists.
            FillParentProperties();
            // Every new entry gets a fresh GUID. The disabled-menu filter in
            // RemoveNotPermittedMenuItems matches entries by this value.
            GUID = Guid.NewGuid().ToString();

            return true;
        }

        /// <summary>
        /// All three parent fields are reset first, so an entry without a parent reads as a root
        /// with an empty parent text.
        /// </summary>
        private void FillParentProperties()
        {
            Parent = "";
            ParentFormName = "";
            ParentID = 0;
            if (ParentDataTable_.Rows.Count > 0)
            {
                Parent = ParentDataTable_.Rows[0]["MenuText"].ToString().Trim();
                ParentFormName = ParentDataTable_.Rows[0]["FormName"].ToString().Trim();
                ParentID = int.Parse(ParentDataTable_.Rows[0][IDFieldName].ToString());
            }
        }

        /// <summary>
        /// _ID is kept for update and delete, so a reload of an existing record still knows its
        /// key. ParentID, SequenceNumber and OA_StylesID are not reset here.
        /// </summary>
        private void ClearPublicVariables()
        {
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                _ID = 0;
            }
            MenuText = "";
            DLL = "";
            FormName = "";
            Macro = "";
            _ViewUpdateMacro = "";
            GUID = "";
            Image = null;
            MacroType = 0;
            OA_MacrosID = 0;
            _ViewUpdateOA_MacrosID = 0;
            View = "";
            _IsDefault = false;
        }

        #endregion

        #region Update

        /// <summary>
        /// Needs an earlier successful Get or AddNew on this instance: it writes into
        /// DataTable_.Rows[0] and uses the UpdateAction chosen there.
        /// </summary>
        public bool Update()
        {
            // This is the parameterless overload, which copies the public fields into the row. It
            // must run before IsActionEnable, which checks permissions against DataTable_.
            GetProperties();
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, DataTable_))
            {
                return false;
            }
            if (!CheckProperties(UpdateAction))
            {
                return false;
            }

            // The record save and the leaf/level recalculation run in one transaction, so a
            // failure in either rolls back both, and the tree flags never disagree with the saved
            // row.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            bool Result = MyORIS_Tools.SaveOneToManyDataToDatabase((int) UpdateAction, ref _ID, ParentID, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (Result)
            {
                // Receives both ParentID and PreviousParentID, so when an entry moves, the old and
                // the new parent can both be recalculated.
                Result = MyORIS_Tools.SetLeafAndLevelProperties(TableName, IDFieldName, _ID, ParentID, PreviousParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            }
            if (!Result)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "DBUpdateAction", "MelroRo");
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            // _ID is re-read from the saved row, so after an insert, where _ID started at 0, the
            // ID property returns the key stored in DataTable_.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return true;
        }

        /// <summary>
        /// Saves the supplied table of tree positions in one call. The permission check uses this
        /// instance's DataTable_. Null is passed for both transaction arguments, so this does not
        /// join ActiveDatabase.oCeTrans or oTrans.
        /// </summary>
        public bool UpdateTreeStructure(DataTable pDatatable)
        {
            if (!ActiveDatabase.IsActionEnable(ActionTypeENUM.ActionType_Update, ViewName, TableName, DataTable_))
            {
                return false;
            }
            if (!MyORIS_Tools.SaveTreeStructure(pDatatable, TableName, IDFieldName, ActiveDatabase.DBCeConnection, null, ActiveDatabase.DBConnection, null, ActiveDatabase.CommandTimeout, ActiveDatabase.OA_UsersID, GetType().Name, false))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "UpdateTreeStructure", "");
                return false;
            }

            return true;
        }
        #endregion

        #region Delete

        /// <summary>
        /// Loads the record with the Delete action first, so DataTable_, IsDefault, MenuText and
        /// the parent fields are current before the checks in RealDelete.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true))
            {
                return false;
            }

            return RealDelete();
        }
        /// <summary>
        /// Rejects the action with error 51219 when the record is marked default and programming is
        /// not enabled in ORIS_Tools. Non-default records always pass.
        /// </summary>
        private bool CheckEnableUpdateEnableProgramming(bool IsDelete = false)
        {
            bool Result = true;

            if (!MyORIS_Tools.EnableProgramming && IsDefault)
            {
                Result = false;
            }

            if (!Result)
            {
                ActiveDatabase.ErrorAdd(51219, "", "", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "IxsaLor");
                return false;
            }

            return true;
        }
        /// <summary>
        /// The checks run in this order: the default-record rule, the delete permission, and then
        /// the rule that the record has no children. Only then does the transactional delete run.
        /// </summary>
        private bool RealDelete()
        {
            if (!CheckEnableUpdateEnableProgramming(true))
            {
                return false;
            }

            UpdateAction = ActionTypeENUM.ActionType_Delete;
            //this Mean record state is deleted
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, DataTable_))
            {
                return false;
            }

            // Children are never deleted along with the record. The caller must delete the whole
            // subtree bottom-up first.
            if (!CheckProgenyExistance())
            {
                return false;
            }

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // Passes -1 in the parent position, unlike Update, which passes ParentID.
            bool Result = MyORIS_Tools.SaveOneToManyDataToDatabase((int) UpdateAction, ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (Result)
            {
                Result = MyORIS_Tools.SetLeafAndLevelProperties(TableName, IDFieldName, _ID, ParentID, PreviousParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            }
            if (!Result)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo");
                return false;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return true;
        }

        /// <summary>
        /// Prefixes error details with the record key and text. For example, ID 7 with the text
        /// Reports gives "OA_TaskMenuID=7 [Reports]" and a newline.
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + " [" + MenuText + "]\n";
        }
        #endregion

        #region Utility
        /// <summary>
        /// This parameterless overload writes the fields into the row, which is the opposite
        /// direction of GetProperties(ActionTypeENUM, bool). Foreign keys that are 0 are stored as
        /// DB null, not as 0.
        /// </summary>
        private void GetProperties()
        {
            DataTable_.Rows[0]["MenuText"] = MenuText;
            DataTable_.Rows[0]["ParentID"] = ParentID;
            DataTable_.Rows[0]["DLL"] = DLL;
            DataTable_.Rows[0]["FormName"] = FormName;
            DataTable_.Rows[0]["ViewName"] = View;
            DataTable_.Rows[0]["GUID"] = GUID;
            DataTable_.Rows[0]["Image"] = Image;
            if (OA_MacrosID == 0)
            {
                DataTable_.Rows[0]["OA_MacrosID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_MacrosID"] = OA_MacrosID;
            }
            if (_ViewUpdateOA_MacrosID == 0)
            {
                DataTable_.Rows[0]["ViewUpdateOA_MacrosID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["ViewUpdateOA_MacrosID"] = _ViewUpdateOA_MacrosID;
            }
            if (OA_StylesID == 0)
            {
                DataTable_.Rows[0]["OA_StylesID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_StylesID"] = OA_StylesID;
            }
            DataTable_.Rows[0]["SequenceNumber"] = SequenceNumber;
            // A new entry with no explicit sequence goes after its siblings. For example, with
            // sibling SequenceNumbers 1, 2 and 5 under the same ParentID, the new row gets 6.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert && SequenceNumber == 0)
            {
                string MaxSequence = MyORIS_Tools.GetValue("SELECT MAX([SequenceNumber]) FROM [OA_TaskMenu] WHERE [ParentID]=" + ParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                int MaxSequenceInt = MyORIS_Tools.GetIntValue(MaxSequence);
                MaxSequenceInt++;
                DataTable_.Rows[0]["SequenceNumber"] = MaxSequenceInt;
            }
        }

        /// <summary>
        /// Any error already logged in ActiveDatabase stops the save. Checks are then added in
        /// order, and the first failing one returns false.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError())
            {
                return false;
            }

            if (!CheckParent())
            {
                return false;
            }

            // The descendant check only applies to updates, because a record being inserted cannot
            // yet have descendants.
            if (UpdateAction == ActionTypeENUM.ActionType_Update)
            {
                if (!CheckParentInProgeny())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Prevents cycles. If entry 1 is the parent of entry 2, setting entry 1's ParentID to 2 is
        /// rejected with error 51006.
        /// </summary>
        private bool CheckParentInProgeny()
        {
            if (MyORIS_Tools.ExistsIDInProgeny(ParentID, TableName, IDFieldName, _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(51006, "", "<T>Parent can not be descendant!</T>\n<T>Parent ID</T> " + ParentID.ToString() + "\n<T>Parent</T> [" + Parent + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates the chosen parent. The record cannot be its own parent, and ParentID 0 is
        /// accepted as a root without a query. Otherwise the parent must exist, must not have the
        /// text "-", must have no macro, and must have FormOptionType 0.
        /// </summary>
        private bool CheckParent()
        {
            // The _ID > 0 condition lets a new record, whose _ID is 0, pass here together with a
            // root ParentID of 0.
            if (ParentID == _ID && _ID > 0)
            {
                ActiveDatabase.ErrorAdd(51008, "", "<T>Record can not be Parent for itself.</T>\n ID = " + _ID + " ,  ParentID = " + ParentID + " ", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor");
                return false;
            }

            if (ParentID == 0)
            {
                return true;
            }

            DataTable VWCreateDataTable = new DataTable();

            MyORIS_Tools.FillDataTableFromDatabase("SELECT [MenuText],[OA_MacrosID],[FormOptionType] FROM " + TableName + " WHERE " + IDFieldName + "=" + ParentID, VWCreateDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (VWCreateDataTable.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(51001, "", "\n<T>Parent ID</T> " + ParentID.ToString(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor");
                return false;
            }
            if (VWCreateDataTable.Rows[0]["MenuText"].ToString() == "-")
            {
                ActiveDatabase.ErrorAdd(51100, "", "\n<T>Parent ID</T> " + ParentID.ToString(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor");
                return false;
            }
            // A parent that carries a macro cannot take children, so only entries without a macro
            // can hold sub-entries.
            if (MyORIS_Tools.GetStringValue(VWCreateDataTable.Rows[0]["OA_MacrosID"].ToString()) != "")
            {
                ActiveDatabase.ErrorAdd(51101, "", "\n<T>Parent ID</T> " + ParentID.ToString(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor");
                return false;
            }
            if (MyORIS_Tools.GetIntValue(VWCreateDataTable.Rows[0]["FormOptionType"].ToString()) != 0)
            {
                ActiveDatabase.ErrorAdd(51102, "", "\n<T>Parent ID</T> " + ParentID.ToString(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Looks for any row whose ParentID is this record. Both branches are compared with "1", so
        /// any other result, including no row at all, counts as having no children.
        /// </summary>
        private bool CheckProgenyExistance()
        {
            string ProgenyID;
            if (ActiveDatabase.isDBCompactEdition)
            {
                // The compact-edition query returns 1 when a child exists and no row otherwise.
                // The server query below always returns 1 or 0.
                ProgenyID = MyORIS_Tools.GetValue("SELECT 1 FROM " + TableName + " WHERE [ParentID] =" + _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
            }
            else
            {
                ProgenyID = MyORIS_Tools.GetValue(" IF EXISTS(SELECT * FROM " + TableName + " WHERE [ParentID] =" + _ID + " ) SELECT 1 ELSE SELECT 0", ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
            }
            if (ProgenyID == "1")
            {
                ActiveDatabase.ErrorAdd(51015, "", "[" + MenuText.Trim() + "] <T>Record has progeny records.</T>\n<T>First delete progeny records.</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor");
                return false;
            }
            return true;
        }

        #endregion
        /// <summary>
        /// A read-only key. It is set by Get, Delete and a successful Update, and it is 0 after
        /// AddNew until the insert is saved.
        /// </summary>
        public int ID
        {
            get { return _ID; }
        }
    }
    #endregion

    #endregion

    #endregion

    #endregion
}
