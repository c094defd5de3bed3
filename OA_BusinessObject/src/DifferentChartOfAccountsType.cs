/*
 * Loads, lists, inserts, updates and deletes OA_DifferentChartOfAccountsType records, each holding
 * an ID and a Name, through the DORVOTRO_Tools read and save helpers and a caller-supplied
 * DataBase. Lists are read from the view with a permission filter, a license check and paging
 * settings, using their own settings array and adapters. A record is loaded with Get or GetByID,
 * or a blank one is prepared with AddNew. The caller then sets Name and calls Update, which saves
 * by UpdateAction inside a transaction. Delete loads by ID and removes the row the same way, and
 * failures are logged through ErrorAdd and returned as false.
 */
using System;
using GalmeBex;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Reflection;

namespace OA_BusinessObject
{
/// <summary>
/// ComVisible makes the public members reachable from COM clients as well as from .NET code.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
public class DifferentChartOfAccountsType : IDisposable
{
    //Private Member Variables
    private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
    /// <summary>
    /// Set by ListFillData, Get, GetByID, AddNew and Delete; ListRefresh and Update rely on the
    /// value left by an earlier one of these calls.
    /// </summary>
    private DataBase ActiveDatabase;
    /// <summary>
    /// The current record: the one-row result of GetProperties or the structure from
    /// PrepareNewProperties. SetProperties writes into its Rows[0], and Update reads the ID back
    /// from it.
    /// </summary>
    private DataTable DataTable_ = new DataTable();
    private DataTable DataTableForCheckProps = new DataTable();
    /// <summary>
    /// Chooses insert, update or delete for the next save: Get sets Update, AddNew sets Insert and
    /// Delete sets Delete, so Update saves whatever the last of these chose.
    /// </summary>
    public ActionTypeENUM UpdateAction = ActionTypeENUM.ActionType_Insert;
    //Public properties
    public string ViewName = "ViewOA_DifferentChartOfAccountsType";
    /// <summary>
    /// Single-record reads and saves use the table; lists and permission checks use ViewName.
    /// </summary>
    public string TableName = "OA_DifferentChartOfAccountsType";
    public string IDFieldName = "OA_DifferentChartOfAccountsTypeID";
    /// <summary>
    /// Key of the current record; a by-name Get sets it to 0 before the read, and successful loads
    /// and Update fill it from the row.
    /// </summary>
    int _ID = 0;
    public string Name;
   
    //List Specific Data
    private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
    private DataTable[] WorkingDataTableForList;
    /// <summary>
    /// Both adapters are passed by ref to the list read and kept here between ListRefresh calls.
    /// </summary>
    private SqlDataAdapter DBSqlDataAdapter;
    private SqlCeDataAdapter DBCeSqlCeDataAdapter;
    //Local Data
    private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
    private DataTable[] WorkingDataTable;
    /// <summary>
    /// Filled by DB_BeginTransaction and handed to the matching commit or rollback of the same
    /// save.
    /// </summary>
    private bool IsExternalDBTransaction;

    #region Dispose
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    /// <summary>
    /// Work is done only when disposing is true: the table references are dropped and the tools
    /// object is disposed.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            WorkingDataTableForList = null;
            WorkingDataTable = null;

            DataTableForCheckProps = null;
            DataTable_ = null;
            MyDORVOTRO_Tools.Dispose();
        }
    }
    #endregion Dispose

    #region ListHandling
    //DataList    
    public int PageCount
    {
        get
        {
            // The count comes from the one-entry list settings array that ListFillData creates; an
            // empty array gives 0.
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
    //DataList    
    public int RowCount
    {
        get
        {
            // Read from the same first list settings entry as PageCount.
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
    //DataList
    public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
    {
        // The empty table only seeds the ref argument; ListRefresh replaces it with the table the
        // read produced, and that table is returned.
        DataTable ListDataTableK = new DataTable();
        ListFillData(pActiveDataBase, ref ListDataTableK, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
        return ListDataTableK;
    }
    //DataList    
    public Boolean ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
    {
        // The TOP count and page number stored here stay in force for later ListRefresh calls,
        // which replace only the WHERE and ORDER BY strings.
        ActiveDatabase = pActiveDatabase;
        MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
        WorkingDataTableForList = new DataTable[1];

        MySaveDataToDatabaseForList[0].TableName = ViewName;
        MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
        // ListRefresh overwrites this filter before any read, with either the blocked condition or
        // the permission result.
        MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
        MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
        MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

        return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
    }
    //DataList    
    public Boolean ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
    {
        // Needs a prior ListFillData, which sets ActiveDatabase and creates the list arrays used
        // here.
        MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
        // Check if Table is readable
        if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
        {
            // An unreadable table gets an always-false condition, so the read still runs and
            // returns an empty table with its columns.
            MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
        }
        else
        {
            // The WHERE text used is whatever GetViewPermission returns for the caller's filter.
            MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
        }

        // Without the managerial accounting license an error is logged and the condition forced
        // false, yet the read still runs; if it succeeds the caller gets an empty table and a true
        // result.
        if (ActiveDatabase.LicenseManagerialAccounting == 0)
        {
            ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
            MySaveDataToDatabaseForList[0].WHERE_String = "1=2";    // Force no data.
        }

        if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
        {
            ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
            // On failure the read is repeated with a false condition and no ORDER BY so the caller
            // still gets the column structure; errors from the assignment are ignored and false is
            // returned either way.
            MySaveDataToDatabaseForList[0].WHERE_String = "1=2";    // Force no data.
            MySaveDataToDatabaseForList[0].ORDERBY_String = "";     // Disable Paging, SORT
            MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
            try
            {
                ListDataTable = WorkingDataTableForList[0];
            }
            catch
            {
            }
            return false;
        }
        ListDataTable = WorkingDataTableForList[0];
        return true;
    }
    //Synchronize
     public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
    {
        // ActiveDatabase and ViewName here are the parameters, which hide the fields of the same
        // name; the ID column comes from the IDFieldName field, not the ID_FieldName parameter.
        MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
    } 
    #endregion ListHandling

    #region Get
    /// <summary>
    /// Loads by name: passing false makes ClearPublicVariables set _ID to 0 while keeping Name for
    /// the WHERE clause.
    /// </summary>
    public Boolean Get(string pName, DataBase pActiveDataBase, Boolean pIgnoreError = true)
    {
        Name = pName;
        ActiveDatabase = pActiveDataBase;
        return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError, false);
    }
    /// <summary>
    /// Loads by ID and clears Name first; GetByID below does the same.
    /// </summary>
    public Boolean Get(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
    {
        _ID = pID;
        ActiveDatabase = pActiveDataBase;
        return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError, true);
    }
    public Boolean GetByID(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
    {
        _ID = pID;
        ActiveDatabase = pActiveDataBase;
        return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError, true);
    }
    private Boolean GetProperties(ActionTypeENUM pUpdateAction, Boolean pIgnoreError = true, Boolean GetValueByID = true)
    {
        UpdateAction = pUpdateAction;
        // Clears whichever of ID and Name is not the lookup key, so a failed load leaves the key
        // and a blank other value.
        ClearPublicVariables(GetValueByID);

        // Check if Table is readable
        if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
        {
            // An unreadable table returns false without logging an error.
            return false;
        }

        MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
        WorkingDataTable = new DataTable[1];

        MySaveDataToDatabase[0].TableName = TableName;
        MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
        if (GetValueByID)
        {
            // Example: _ID 7 gives WHERE OA_DifferentChartOfAccountsTypeID = 7; the int is joined
            // into the text directly.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
        }
        else
        {
            // Single quotes are doubled and the N prefix makes a Unicode literal: Name A'B gives
            // WHERE [Name]=N'A''B'. A null Name searches for the empty string.
            MySaveDataToDatabase[0].WHERE_String = "WHERE [Name]=N'" + (Name ?? "").Replace("'", "''") + "'";
        }
        //Retrieve Permission
        MySaveDataToDatabase[0].ViewForPermission = ViewName;

        if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
        {
            ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
            return false;
        }

        DataTable_ = WorkingDataTable[0];
        // Every caller of GetProperties passes an action other than Insert, so a missing row always
        // returns false here. The error is logged only when pIgnoreError is false. The logged text
        // always shows the ID, even when the lookup was by name.
        if ((UpdateAction != ActionTypeENUM.ActionType_Insert) && (DataTable_.Rows.Count == 0))
        {
            if (!pIgnoreError)
            {
                ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error,Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
            }
            return false;
        }
        // Only Rows[0] is used, so a name matching several rows loads the first; ID and Name are
        // trimmed before storing.
        _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
        Name = DataTable_.Rows[0]["Name"].ToString().Trim();
        
        return true;
    }
    #endregion Get

    #region AddNew
    public Boolean AddNew(DataBase pActiveDataBase)
    {
        // AddNew clears Name but keeps _ID; the caller sets Name and then calls Update to insert.
        ActiveDatabase = pActiveDataBase;
        return PrepareNewProperties();
    }
    #endregion AddNew

    #region Init
    private void ClearPublicVariables(Boolean GetValueByID)
    {
        // Example: a by-ID load keeps _ID and blanks Name; a by-name load keeps Name and sets _ID
        // to 0.
        if (GetValueByID)
        {
            Name = "";
        }
        else
        {
            _ID = 0;
        }
    }
    private Boolean PrepareNewProperties(Boolean GetValueByID = true)
    {
        // UpdateAction marks an insert here. IsActionEnable and SaveOneToManyDataToDatabase
        // receive this value on insert.
        UpdateAction = ActionTypeENUM.ActionType_Insert;
        // AddNew uses the default true, so Name is blanked and the ID branch below builds the
        // WHERE clause.
        ClearPublicVariables(GetValueByID);

        MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
        WorkingDataTable = new DataTable[1];

        MySaveDataToDatabase[0].TableName = TableName;
        MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
        if (GetValueByID)
        {
            // With ID 0 no row is expected, and the read returns the column structure with the
            // new row added, which SetProperties writes to as Rows[0].
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0"; //Fake. Show 0 records with the Structure.
        }
        else
        {
            MySaveDataToDatabase[0].WHERE_String = "WHERE [Name]=N'" + (Name ?? "").Replace("'", "''") + "'"; //Fake. Show 0 records with the Structure.
        }
        //Retrieve Permission
        MySaveDataToDatabase[0].ViewForPermission = ViewName;

        // A failed structure read is logged and returns false without replacing DataTable_.
        if (!MyDORVOTRO_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
        {
            ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
            return false;
        }

        DataTable_ = WorkingDataTable[0];
        return true;
    }
    #endregion Init

    #region SetProperties
    private void SetProperties()
    {
        // Needs Rows[0], present after a successful Get or AddNew; Name is the only column this
        // object writes.
        DataTable_.Rows[0]["Name"] = Name;
    }
    #endregion SetProperties

    #region Update
    public Boolean Update()
    {
        // The row is filled before the permission check so IsActionEnable sees the new value in
        // DataTable_; the ref argument lets it set the permission WHERE text stored for the save.
        SetProperties();

        //Check if Action type is enable
        if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
        {
            return false;
        }

        // Also fails when any error is already recorded on ActiveDatabase, including errors from
        // earlier calls on the same DataBase.
        if (!CheckProperties(UpdateAction))
        {
            return false;
        }

        // The transaction starts only after every check has passed, so the early returns above
        // leave none open.
        MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

        Boolean TransactionResult = true;
        // The action is passed as the int from GetHashCode, _ID by ref, and the literal column
        // name "Name".
        TransactionResult = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
        if (!TransactionResult)
        {
            MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            // RecordVisualizer prefixes the description: ID 5 gives
            // OA_DifferentChartOfAccountsTypeID=5 followed by a newline.
            ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo", 0);
            return false;
        }
        else
        {
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
        }
        // After commit, _ID is taken from the row's ID column, so ID reports what the row holds
        // once the save has run; this text is not trimmed as in GetProperties.
        _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

        return true;
    }
    private String RecordVisualizer()
    {
        String RecordVisualizer = "";
        RecordVisualizer += IDFieldName + "=" + _ID.ToString() + "\n";
        return RecordVisualizer;
    }
    #endregion Update

    #region Delete
    public Boolean Delete(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
    {
        _ID = pID;
        ActiveDatabase = pActiveDataBase;

        // Delete checks the license itself because it does not go through CheckProperties; errors
        // already recorded on ActiveDatabase therefore do not block it.
        if (ActiveDatabase.LicenseManagerialAccounting == 0)
        {
            ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
            return false;
        }

        // Loads by ID with action Delete, so a missing row returns false, logged only when
        // pIgnoreError is false, and Name is refreshed from the row.
        if (!GetProperties(ActionTypeENUM.ActionType_Delete, pIgnoreError))
        {
            return false;
        }
        // GetProperties has already set this value; it is set again before the permission check.
        UpdateAction = ActionTypeENUM.ActionType_Delete;

        //Check if Action type is enable
        if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
        {
            return false;
        }

        MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

        Boolean TransactionResult = true;
        // Same save call as Update but with the Delete action code; SetProperties is not called,
        // so the row goes to the save as loaded.
        TransactionResult = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
        if (!TransactionResult)
        {
            MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo", 0);
            return false;
        }
        else
        {
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
        }
        return true;
    }
    #endregion Delete

    #region CheckProperties
    private Boolean CheckProperties(ActionTypeENUM UpdateAction)
    {
        // Runs on every Update; a failure logs error 51214 and stops the save before any
        // transaction begins.
        if (ActiveDatabase.LicenseManagerialAccounting == 0)
        {
            ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
            return false;
        }

        if (ActiveDatabase.IsError())
        {
            return false;
        }
        return true;
    }
    #endregion CheckProperties      

    #region Properties
    public int ID
    {
        // Read-only; changed only by the Get methods, Delete and Update.
        get
        {
            return _ID;
        }
    }
    #endregion Properties
}
}
