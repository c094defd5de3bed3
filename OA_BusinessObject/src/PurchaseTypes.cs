/*
 * Wraps the OA_PurchaseTypes table for a caller: it loads lists through the ViewOA_PurchaseTypes
 * view, loads one record by ID or by name, prepares a new record, and saves or deletes it. A
 * DataBase object passed into each entry point supplies the connections, transactions,
 * permissions, licence flag and error list. MyDORVOTRO_Tools does the actual reads, writes and
 * transaction calls. List state and single-record state are kept in separate arrays, so refreshing
 * a list does not disturb a loaded record. Update expects Get, GetByID or AddNew to have run
 * first, because they fill DataTable_, WorkingDataTable and MySaveDataToDatabase.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using GalmeBex;

namespace OA_BusinessObject
{
  /// <summary>
  /// Exposed to COM, so the public members and their defaults form the surface seen by COM clients.
  /// </summary>
  [ComVisible(true)]
  public class PurchaseTypes : IDisposable
  {
    #region Variables

    /// <summary>
    /// One tool instance serves every read, write and transaction call, and its ErrorNumber,
    /// ErrorDescription and ErrorCommand are copied into the database error list after a failed
    /// call.
    /// </summary>
    DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
    /// <summary>
    /// Replaced by every public entry point, so later calls such as Update act on whichever
    /// database was passed last.
    /// </summary>
    private DataBase ActiveDatabase;

    public ActionTypeENUM UpdateAction;
    /// <summary>
    /// Holds the single-record table; SetProperties and Update read and write its first row.
    /// </summary>
    DataTable DataTable_ = new DataTable();
    private DataTable DataTableForCheckProps = new DataTable();
    /// <summary>
    /// The view is used for list reads and permission checks, while TableName is the target of
    /// record reads and writes.
    /// </summary>
    public string ViewName = "ViewOA_PurchaseTypes";
    public string TableName = "OA_PurchaseTypes";
    public string IDFieldName = "OA_PurchaseTypesID";

    //Defining properties
    private int _ID;
    private string _Name;

    //---------- list of data variables
    //Save data in to database
    DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
    private DataTable[] WorkingDataTableForList;
    /// <summary>
    /// The two adapters are passed by reference to the list read and kept between refreshes.
    /// </summary>
    System.Data.SqlClient.SqlDataAdapter DBSqlDataAdapter;
    SqlCeDataAdapter DBCeSqlCeDataAdapter;

    //---------- get,add,update,delete data variables
    DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
    private DataTable[] WorkingDataTable;
    /// <summary>
    /// Filled by DB_BeginTransaction and handed back to the commit or rollback call, so both act on
    /// the same transaction state.
    /// </summary>
    bool IsExternalDBTransaction = false;

    #endregion

    #region Methods
    /// <summary>
    /// Standard dispose pattern with no finalizer; SuppressFinalize only tells the runtime no
    /// finalizer work is needed.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// With disposing false nothing happens; otherwise the table references are dropped and only
    /// the tool instance is disposed.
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

    public string Name
    {
      get
      {
        return _Name;
      }
      set
      {
        // Strips every Environment.NewLine sequence. On Windows "Cash\r\nSales" becomes
        // "CashSales", while a lone "\n" stays. Assigning null throws, because Replace is called
        // on the value.
        _Name = value.Replace(Environment.NewLine, "");
      }
    }

    #endregion

    public int PageCount
    {
      get
      {
        // Reads the paging result of the last list read; before ListFillData has created the
        // array, the field is null.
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
    /// Convenience wrapper that returns the table filled by ListFillData whether or not the read
    /// succeeded; failures are reported only through the database error list.
    /// </summary>
    public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
    {
      DataTable DT = new DataTable();
      ListFillData(pActiveDataBase, ref DT, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
      return DT;
    }

    public bool ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
    {
      // Stores the database and builds a fresh one-entry list request on the view, so a later
      // ListRefresh reuses these settings with a new sort.
      ActiveDatabase = pActiveDatabase;

      MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
      WorkingDataTableForList = new DataTable[1];

      MySaveDataToDatabaseForList[0].TableName = ViewName;
      MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;

      // This filter is overwritten in ListRefresh by the permission-based filter or by "1=2", so
      // it has no effect on its own.
      MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
      MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
      MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

      return ListRefresh(ref ListDataTable, Filter_String, SORT_String);

    }

    /// <summary>
    /// This expects ListFillData to have set the database and the list settings first. The filter
    /// is the one passed here.
    /// </summary>
    public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
    {
      MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

      // A table the user cannot read gets the always-false condition "1=2", so the query matches
      // no rows; otherwise GetViewPermission combines the caller's filter with the view
      // permissions.
      if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
      {
        MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
      }
      else
      {
        MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
      }

      // The licence check runs after the permission step, so a zero licence value forces an empty
      // result even when reading is allowed.
      if (ActiveDatabase.LicenseBudgetAccounting == 0)
      {
        ActiveDatabase.ErrorAdd(51279, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");
        MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
      }


      // ReadDataFromDatabase gets both the compact-edition connection and the SQL Server
      // connection, each with its transaction, and fills WorkingDataTableForList[0].
      if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                       ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
      {
        ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");
        // After a failed read, the read is repeated with "1=2" and no sort order. This gives the
        // caller an empty table in place of the failed result, and the method still returns false.
        MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
        MySaveDataToDatabaseForList[0].ORDERBY_String = "";
        MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                       ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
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

    /// <summary>
    /// Refreshes one row of a list table by its key value. It uses the database passed here, not
    /// the stored ActiveDatabase field.
    /// </summary>
    public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
    {
      MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values,
                                                 ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                 ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
    }

    #region public GetProperties methods

    /// <summary>
    /// Loads by key. The read runs with the update action type, so a missing row returns false and
    /// the record is then ready for Update.
    /// </summary>
    public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
    {
      _ID = pID;
      ActiveDatabase = pActiveDataBase;
      return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError, true);
    }

    /// <summary>
    /// Loads by name; the ID is zeroed first and is filled from the row when one is found.
    /// </summary>
    public bool Get(string pName, DataBase pActiveDataBase, bool pIgnoreError = true)
    {
      _Name = pName;
      ActiveDatabase = pActiveDataBase;
      return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError, false);
    }

    public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
    {
      _ID = pID;
      ActiveDatabase = pActiveDataBase;
      return GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError, true);
    }

    #endregion

    #region private GetProperties methods
    /// <summary>
    /// Clears the field that is not the lookup key, checks read permission, reads at most the
    /// matching rows into WorkingDataTable[0], and copies ID and Name from the first row.
    /// </summary>
    private bool GetProperties(ActionTypeENUM pUpdateAction, bool pIgnoreError, bool GetValueByID)
    {
      UpdateAction = pUpdateAction;
      ClearPublicVariables(GetValueByID);
      if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
      {
        return false;
      }

      MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
      WorkingDataTable = new DataTable[1];

      MySaveDataToDatabase[0].TableName = TableName;
      MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
      if (GetValueByID)
      {
        MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID; ;
      }
      else
      {
        // Single quotes are doubled after GetStringValue. For example, a name Office's becomes
        // WHERE [Name]=N'Office''s', assuming GetStringValue returns the name unchanged.
        MySaveDataToDatabase[0].WHERE_String = "WHERE [Name]=N'" + MyDORVOTRO_Tools.GetStringValue(Name).Replace("'", "''") + "'";
      }

      MySaveDataToDatabase[0].ViewForPermission = ViewName;

      if (!MyDORVOTRO_Tools.ReadDataFromDatabase((int)(ActionTypeENUM.ActionType_Update), MySaveDataToDatabase,
                                             WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
      {
        ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
          ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
        return false;
      }

      DataTable_ = WorkingDataTable[0];

      // An empty result fails for update and delete loads; the error is logged only when
      // pIgnoreError is false.
      if ((this.UpdateAction != ActionTypeENUM.ActionType_Insert) && DataTable_.Rows.Count == 0)
      {
        if (!pIgnoreError)
        {
          ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "",
            ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
        }
        return false;
      }

      // The ID and name are trimmed, so trailing spaces in stored values are not kept.
      _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
      _Name = DataTable_.Rows[0]["Name"].ToString().Trim();

      return true;
    }
    #endregion

    #region AddNew properties
    /// <summary>
    /// Starts a new record: Update will then insert, using the table read in PrepareNewProperties.
    /// </summary>
    public bool AddNew(DataBase pActiveDataBase)
    {
      ActiveDatabase = pActiveDataBase;
      return PrepareNewProperties(true);
    }
    #endregion

    /// <summary>
    /// When GetValueByID is true the name is blanked and the ID kept; otherwise the ID is zeroed
    /// and the name kept.
    /// </summary>
    private void ClearPublicVariables(bool GetValueByID)
    {
      if (GetValueByID)
      {
        _Name = "";
      }
      else
      {
        this._ID = 0;
      }
    }

    /// <summary>
    /// Reads with the condition ID = 0 in insert mode, to obtain a table shaped like
    /// OA_PurchaseTypes. SetProperties later writes Rows[0], so this table must hold a row.
    /// </summary>
    private bool PrepareNewProperties(bool GetAccountInfoByID)
    {
      UpdateAction = ActionTypeENUM.ActionType_Insert;
      ClearPublicVariables(true);

      MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
      WorkingDataTable = new DataTable[1];

      MySaveDataToDatabase[0].TableName = TableName;
      MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
      MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";

      MySaveDataToDatabase[0].ViewForPermission = ViewName;

      if (!MyDORVOTRO_Tools.ReadDataFromDatabase((int)(ActionTypeENUM.ActionType_Insert), MySaveDataToDatabase,
                                             WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
      {
        ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
          ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor");
        return false;
      }

      DataTable_ = WorkingDataTable[0];
      return true;
    }

    private void SetProperties()
    {
      // Writes only Name; the ID column is left to the save call.
      DataTable_.Rows[0]["Name"] = _Name;
    }

    /// <summary>
    /// The order is fixed: copy Name into the row, check permission (which may fill
    /// PermissionWHERE_String), check the database error state and licence, begin a transaction,
    /// save, then commit or roll back.
    /// </summary>
    public bool Update()
    {
      SetProperties();

      if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
      {
        return false;
      }


      if (!CheckProperties(UpdateAction))
      {
        return false;
      }

      MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

      // _ID is passed by reference and "Name" is passed as a column name, together with the
      // logging flag and user ID from the database.
      bool ResultToReturn = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)(UpdateAction), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable,
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                                ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);
      if (!ResultToReturn)
      {
        MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

        // The error text is prefixed by RecordVisualizer, e.g. "OA_PurchaseTypesID=7\n" followed
        // by the tool's description.
        ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
          ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "MelroRo");
        return false;
      }

      MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
      // After commit the ID is read back from the row, so an insert leaves the key value that the
      // row holds after the save.
      _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
      return true;
    }

    private string RecordVisualizer()
    {
      string RecordValues = IDFieldName + "=" + _ID + "\n";
      return RecordValues;
    }


    /// <summary>
    /// First loads the record in delete mode, so a missing ID returns false before any permission
    /// or transaction step. The licence check runs before the permission check here, the reverse of
    /// Update.
    /// </summary>
    public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
    {
      _ID = pID;
      ActiveDatabase = pActiveDataBase;

      if (!GetProperties(ActionTypeENUM.ActionType_Delete, pIgnoreError, true))
      {
        return false;
      }

      UpdateAction = ActionTypeENUM.ActionType_Delete;

      if (!CheckProperties(UpdateAction))
      {
        return false;
      }

      if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
      {
        return false;
      }

      MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
      bool ResultToReturn = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase((int)(UpdateAction), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable,
                                     ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                     ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);
      if (!ResultToReturn)
      {
        MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

        ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
          ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "RealDelete", "MelroRo");
        return false;
      }

      MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
      return true;
    }

    /// <summary>
    /// Any error already in the database error list blocks the save, so errors from earlier calls
    /// must be cleared by the caller before Update or Delete can succeed.
    /// </summary>
    private bool CheckProperties(ActionTypeENUM UpdateAction)
    {
      if (ActiveDatabase.IsError())
      {
        return false;
      }

      // A zero licence value blocks both Update and Delete, matching the empty-list rule in
      // ListRefresh.
      if (ActiveDatabase.LicenseBudgetAccounting == 0)
      {
        ActiveDatabase.ErrorAdd(51279, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");
        return false;
      }


      return true;
    }


    #region Properties
    /// <summary>
    /// Read-only; the value is set by Get, GetByID, Delete or a successful Update.
    /// </summary>
    public int ID
    {
      get
      {
        return _ID;
      }
    }




  }
  #endregion

}
