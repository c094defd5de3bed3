/*
 * Handles the binary documents table: reading, creating, editing and deleting its rows, and
 * listing rows from its view. Each row holds a comment, a type text, an image byte array, a
 * default-image flag and up to six links to other records. ListFillData stores the view query
 * settings, and ListRefresh adds permission filters, reads the view and rejects the list when row
 * 0 links to a record that needs a license the database lacks. Get, GetByID, AddNew and Delete set
 * ActiveDatabase and fill DataTable_ and WorkingDataTable. Update must follow one of these
 * loaders, because it copies the public fields into DataTable_ row 0 and saves WorkingDataTable
 * inside a transaction. Failures are logged through ActiveDatabase.ErrorAdd and the methods return
 * false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Runtime.InteropServices;


namespace OA_BusinessObject
{
  /// <summary>
  /// One record's editable values live in public fields. A loader fills them from a row and Update
  /// writes them back, so whatever the fields hold between those two calls is what gets saved.
  /// ComVisible exposes the public members to COM callers.
  /// </summary>
  [ComVisible(true)]
  public class BinaryDocuments : System.IDisposable
  {

    /// <summary>
    /// Helper instance that every read, save and transaction call in this class goes through; it is
    /// disposed in Dispose(bool).
    /// </summary>
    GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
    /// <summary>
    /// After a loader this is the same object as WorkingDataTable[0]. Values that SetProperties
    /// writes into it therefore land in the table that Update and RealDelete pass to the save call.
    /// </summary>
    DataTable DataTable_ = new DataTable();
    DataTable DataTableForCheckProps = new DataTable();
    

    //Local Variables
    DataBase ActiveDatabase;
    /// <summary>
    /// Set by the last loader: Update for Get and GetByID, Insert for AddNew, Delete for Delete.
    /// Update passes it to the permission check, to CheckProperties and to the save, so changing it
    /// from outside changes what Update does.
    /// </summary>
    public GalmeBex.ActionTypeENUM UpdateAction;

    //Public Variables
    int _ID;
    /// <summary>
    /// Also shown by RecordVisualizer in the text of save and delete errors.
    /// </summary>
    public string Comment;
    /// <summary>
    /// When true, CheckProperties refuses the save if another row with the flag set shares any
    /// nonzero link. False is stored as database null, not as 0.
    /// </summary>
    public bool IsDefaultImage;
    /// <summary>
    /// Backing field for Type; the setter strips line breaks before storing here.
    /// </summary>
    string _Type;
    /// <summary>
    /// Link IDs: 0 means no link. SetProperties writes 0 as database null, and the loader reads
    /// each column back through GetIntValue.
    /// </summary>
    public int OA_DebitorCreditorID;
    public int OA_ItemsID;
    public int OA_ItemGroupID;
    public int OA_TransactionsID;
    public int OA_AgreementsID;
    public int OA_DocumentsID;
    /// <summary>
    /// Raw image bytes. It stays null after loading a row whose Image column is database null.
    /// </summary>
    public Byte[] Image;

    //Table Variables
    public string ViewName = "ViewOA_BinaryDocuments";
    /// <summary>
    /// Table written by Update and RealDelete and searched by CheckProperties; lists read ViewName
    /// instead.
    /// </summary>
    public string TableName = "OA_BinaryDocuments";
    /// <summary>
    /// Key column used in the WHERE clauses, in the duplicate checks, in RecordVisualizer and for
    /// re-reading _ID after a save.
    /// </summary>
    public string IDFieldName = "OA_BinaryDocumentsID";

    //ListVariables
    private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
    /// <summary>
    /// One-element arrays rebuilt by each ListFillData. The struct holds the view query settings
    /// and the paging totals that PageCount and RowCount read.
    /// </summary>
    private DataTable[] WorkingDataTableForList;
    /// <summary>
    /// Both adapters are passed by reference to the list read, so the helper can assign them.
    /// </summary>
    SqlDataAdapter DBSqlDataAdapter;
    SqlCeDataAdapter DBCeSqlCeDataAdapter;

    //PropertiesVariables
    private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
    /// <summary>
    /// One-element arrays rebuilt by GetProperties and PrepareNewProperties; Update and RealDelete
    /// hand them to the save call.
    /// </summary>
    private DataTable[] WorkingDataTable;

    //DatabaseTransaction Variables
    bool IsExternalDBTransaction = new bool();

    #region IDisposable Members

    /// <summary>
    /// Public dispose entry: it releases resources through Dispose(true), and SuppressFinalize
    /// follows the standard dispose pattern.
    /// </summary>
    public void Dispose()
    {
      //First run dispose variables
      Dispose(true);
      //Garbage cleaner
      System.GC.SuppressFinalize(this);
    }

    protected virtual void Dispose( bool disposing )
    {
      // Work is done only when disposing is true, which is the case when called from Dispose().
      // Then the table references are dropped and the helper is disposed.
      if (disposing)
      {
        WorkingDataTableForList = null;
        WorkingDataTable = null;
        DataTableForCheckProps = null;
        DataTable_ = null;
        //Dispose all local variables
        MyDORVOTRO_Tools.Dispose();
      }
    }
    #endregion
    /// <summary>
    /// The setter removes the platform's Environment.NewLine sequences, so "a\r\nb" becomes "ab" on
    /// Windows. A null value throws because Replace is called on it.
    /// </summary>
    public string Type
    {
      set
      {
        _Type = value.Replace(Environment.NewLine, "");
      }
      get { return _Type; }
    }
    #region List
    public int PageCount
    {
      get
      {
        // Both counters read the list struct, so they are only meaningful after ListFillData.
        // Before that the array is null and reading the counter throws.
        if (MySaveDataToDatabaseForList.Length > 0)
        {
          // Holds whatever paging total the last list read stored in the struct.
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
    /// Returns a fresh table filled by ListFillData. If the list fails, the caller gets the empty
    /// fallback table or the untouched new table, so check the database error list to detect
    /// failure.
    /// </summary>
    public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
    {
      DataTable Result = new DataTable();
      // The table is passed by ref because ListRefresh may replace it with the read result.
      ListFillData(pActiveDataBase, ref Result, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
      return Result;
    }

    /// <summary>
    /// Starts a list query on the view, with defaults of no top limit, no filter, no sort and page
    /// 0. It stores these settings in a new struct, then delegates the read to ListRefresh.
    /// </summary>
    public Boolean ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
    {
      ActiveDatabase = pActiveDataBase;
      MySaveDataToDatabaseForList = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[1];
      WorkingDataTableForList = new DataTable[1];
      MySaveDataToDatabaseForList[0].TableName = ViewName;
      MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
      MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
      MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
      MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
      MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

      // ListRefresh replaces the WHERE_String stored above with the filter combined with view
      // permissions, and it sets the sort.
      return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
    }


    /// <summary>
    /// Can be called again after ListFillData to re-read with a new filter and sort, keeping the
    /// view, the top count and the page number already stored.
    /// </summary>
    public Boolean ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
    {
      MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
      // Without read rights the condition "1=2" matches no row, so the query runs but returns
      // nothing.
      if (ActiveDatabase.IsTableReadable(TableName, ViewName))
      {
        MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);
      }
      else
      {
        //No permissions for READ
        MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
      }

      if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                             ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                             ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans,
                                             ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
      {
        // A failed read is logged first. Then the read is retried with a condition matching no row
        // and no sort, so the caller can still get a table.
        ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription,
                                MyDORVOTRO_Tools.ErrorCommand,
                                ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                GetType().Name, "ListRefresh", "JaldaDor");
        MySaveDataToDatabaseForList[0].WHERE_String = "1=2"; //No data should be returned
        MySaveDataToDatabaseForList[0].ORDERBY_String = "";
        // The result of this retry is ignored, and the try block below keeps a missing table from
        // throwing out of the method.
        MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                          ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                          ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans,
                                          ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
        try
        {
          ListDataTable = WorkingDataTableForList[0];
        }
        catch
        {
        }

        // The caller learns of the failure only through false and the logged error.
        return false;
      }
      // The license checks look only at row 0. A nonzero agreement, document or certain
      // transaction link there, with the matching license value 0, rejects the whole list.
      if (WorkingDataTableForList[0].Rows.Count > 0)
      {
        int ErrorType = 0;
        // Later checks overwrite ErrorType, so the last hit wins. For example, an agreement link
        // without the budget license gives 51279, and a document link without the managerial
        // license then replaces it with 51214.
        if (MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForList[0].Rows[0]["OA_AgreementsID"].ToString()) != 0 &&
            ActiveDatabase.LicenseBudgetAccounting == 0)
        {
          ErrorType = 51279;
        }

        if (MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForList[0].Rows[0]["OA_DocumentsID"].ToString()) != 0 &&
            ActiveDatabase.LicenseManagerialAccounting == 0)
        {
          ErrorType = 51214;
        }
        if (MyDORVOTRO_Tools.GetIntValue(WorkingDataTableForList[0].Rows[0]["OA_TransactionsID"].ToString()) != 0 &&
            ActiveDatabase.LicenseManagerialAccounting == 0)
        {
          // Transaction links are refused only for some transaction types. The type GUID is
          // fetched through the transaction row and compared with four fixed values.
          string TransactionTypesGUID = MyDORVOTRO_Tools.GetValue("[GUID]", "[OA_TransactionTypes]",
                                                              "[OA_TransactionTypesID] IN (SELECT [OA_TransactionTypesID] FROM [OA_Transactions] WHERE [OA_TransactionsID]= " +
                                                              WorkingDataTableForList[0].Rows[0]["OA_TransactionsID"].ToString() + ")",
                                                              ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                              ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
          if (TransactionTypesGUID == "0E534767-98E6-452E-A872-406F2114FE0A" ||
              TransactionTypesGUID == "C996BECD-7441-4D07-988D-4A1C2190383D" ||
              TransactionTypesGUID == "7C1CFD45-8B15-4D7B-9752-4B11CE5CA7B3" ||
              TransactionTypesGUID == "BCF7EFDB-4A3A-44AC-8387-738F9C3A86F9")
          {
            ErrorType = 51214;
          }
        }


        // When a license rule fails, ListDataTable is not assigned, so the caller keeps the table
        // it passed in.
        if (ErrorType != 0)
        {
          ActiveDatabase.ErrorAdd(ErrorType, "", "You can not use this object.", "",
                                  ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                  GetType().Name, "ListRefresh", "JaldaDor");
          return false;
        }
      }
      // Success hands the read table to the caller.
      ListDataTable = WorkingDataTableForList[0];

      return true;
    }

    /// <summary>
    /// Refreshes one row in an already loaded list table. The ActiveDatabase parameter hides the
    /// field, so the given database's connections and transactions are used, and the class's
    /// IDFieldName is what the helper receives.
    /// </summary>
    public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName,
                                         string ID_FieldName , int ID_Values)
    {
      MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values,
                                                 ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                 ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
    }


    #endregion
    #region Properties
    /// <summary>
    /// Loads the record with ID pID into the public fields and prepares it for Update. With
    /// pIgnoreError false, a missing record also logs error 51051.
    /// </summary>
    public Boolean Get(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
    {
      _ID = pID;
      ActiveDatabase = pActiveDataBase;

      return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, true, pIgnoreError);
    }

    /// <summary>
    /// Same as Get; both read one record by ID for a later Update.
    /// </summary>
    public Boolean GetByID(int pID, DataBase pActiveDataBase, Boolean pIgnoreError = true)
    {
      _ID = pID;
      ActiveDatabase = pActiveDataBase;

      // Same path as Get: the update action with the lookup by ID.
      return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, true, pIgnoreError);
    }
    /// <summary>
    /// Shared loader for Get, GetByID and Delete. It clears the fields, checks read rights, reads
    /// the table row for _ID and copies its columns into the fields. It returns false when the
    /// table can't be read, when the read fails, or, for actions other than insert, when no row is
    /// found.
    /// </summary>
    private Boolean GetProperties(GalmeBex.ActionTypeENUM pUpdateAction, Boolean GetValueByID,
                                  Boolean pIgnoreError = true)
    {
      //Cleare old object values
      this.UpdateAction = pUpdateAction;
      // Clearing first means a failed load leaves blank values, not those of the previously loaded
      // record. _ID is not cleared, so the requested ID is still there for the WHERE clause below.
      ClearPublicVariables(GetValueByID);

      // No error is logged here; a caller without read rights only sees false.
      if (!ActiveDatabase.IsTableReadable(TableName, ViewName)) {return false;}
      MySaveDataToDatabase = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[1];
      WorkingDataTable = new DataTable[1];

      MySaveDataToDatabase[0].TableName = TableName;
      MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
      if (GetValueByID)
      {
        // For example, _ID 42 gives "WHERE OA_BinaryDocumentsID = 42".
        MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
      }
      MySaveDataToDatabase[0].ViewForPermission = ViewName;

      if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable,
                                             ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                             ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                                             ActiveDatabase.CommandTimeout))
      {
        ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                                ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                GetType().Name, "GetProperties", "JaldaDor");
        return false;
      }
      // From here on DataTable_ and WorkingDataTable[0] are the same table, which SetProperties
      // and the save call rely on.
      DataTable_ = WorkingDataTable[0];
      if ((UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Insert) && DataTable_.Rows.Count == 0)
      {
        if (!pIgnoreError) {ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),GetType().Name, "GetProperties", "JaldaDor");}
        return false;
      }
      if (DataTable_.Rows.Count > 0)
      {
        // _ID is re-read from the row, so it reflects the stored key.
        _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
        Comment = DataTable_.Rows[0]["Comment"].ToString().Trim();
        IsDefaultImage = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["IsDefaultImage"].ToString());
        // Assigned through the property, so line breaks in the stored text are removed.
        Type = DataTable_.Rows[0]["Type"].ToString().Trim();
        OA_DebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_DebitorCreditorID"].ToString().Trim());
        OA_ItemsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_ItemsID"].ToString().Trim());
        OA_ItemGroupID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_ItemGroupID"].ToString().Trim());
        OA_TransactionsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_TransactionsID"].ToString().Trim());
        OA_AgreementsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_AgreementsID"].ToString().Trim());
        OA_DocumentsID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_DocumentsID"].ToString().Trim());
        // When the column is database null, Image stays null as set by ClearPublicVariables.
        // Otherwise the value is cast to a byte array.
        if (DBNull.Value.Equals(DataTable_.Rows[0]["Image"]) == false)
        {
          Image = (byte[])DataTable_.Rows[0]["Image"];
        }
      }
      return true;
    }

    /// <summary>
    /// Starts a new record: the fields are cleared, UpdateAction becomes Insert and the table is
    /// read. Set the fields, then call Update.
    /// </summary>
    public Boolean AddNew(DataBase pActiveDataBase)
    {
      ActiveDatabase = pActiveDataBase;
      return PrepareNewProperties(true);
    }

    /// <summary>
    /// Resets every public field to its empty value; _ID is not touched.
    /// </summary>
    private void ClearPublicVariables(Boolean GetValueByID)
    {
      Comment = "";
      IsDefaultImage = false;
      Type = "";
      OA_DebitorCreditorID = 0;
      OA_ItemsID = 0;
      OA_ItemGroupID = 0;
      OA_TransactionsID = 0;
      OA_AgreementsID = 0;
      OA_DocumentsID = 0;
      Image = null;
    }

    /// <summary>
    /// Loader used by AddNew. It reads the table with key 0 instead of a real ID and leaves
    /// UpdateAction set to Insert for the later Update.
    /// </summary>
    private Boolean PrepareNewProperties(Boolean GetByID)
    {
      this.UpdateAction = GalmeBex.ActionTypeENUM.ActionType_Insert;
      ClearPublicVariables(GetByID);
      MySaveDataToDatabase = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[1];
      WorkingDataTable = new DataTable[1];

      MySaveDataToDatabase[0].TableName = TableName;
      MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
      MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
      MySaveDataToDatabase[0].ViewForPermission = ViewName;

      if (!MyDORVOTRO_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable,
                                             ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                             ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
                                             ActiveDatabase.CommandTimeout))
      {
        ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                                ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                GetType().Name, "PrepareNewProperties", "JaldaDor");
        return false;
      }
      DataTable_ = WorkingDataTable[0];
      return true;
    }

    /// <summary>
    /// Writes the public fields into row 0 of DataTable_, so a loader must have left a row there. A
    /// false flag and zero links are written as database null; for example, OA_ItemsID 0 becomes
    /// null, while 17 stays 17.
    /// </summary>
    private void SetProperties()
    {
      DataTable_.Rows[0]["Comment"] = Comment;

      if (IsDefaultImage == false)
      {
        DataTable_.Rows[0]["IsDefaultImage"] = DBNull.Value;
      }
      else
      {
        DataTable_.Rows[0]["IsDefaultImage"] = IsDefaultImage;
      }

      DataTable_.Rows[0]["Type"] = Type;
      if (OA_DebitorCreditorID == 0)
      {
        DataTable_.Rows[0]["OA_DebitorCreditorID"] = DBNull.Value;
      }
      else
      {
        DataTable_.Rows[0]["OA_DebitorCreditorID"] = OA_DebitorCreditorID;
      }

      if (OA_ItemsID == 0)
      {
        DataTable_.Rows[0]["OA_ItemsID"] = DBNull.Value;
      }
      else
      {
        DataTable_.Rows[0]["OA_ItemsID"] = OA_ItemsID;
      }

      if (OA_ItemGroupID == 0)
      {
        DataTable_.Rows[0]["OA_ItemGroupID"] = DBNull.Value;
      }
      else
      {
        DataTable_.Rows[0]["OA_ItemGroupID"] = OA_ItemGroupID;
      }

      if (OA_TransactionsID == 0)
      {
        DataTable_.Rows[0]["OA_TransactionsID"] = DBNull.Value;
      }
      else
      {
        DataTable_.Rows[0]["OA_TransactionsID"] = OA_TransactionsID;
      }

      if (OA_AgreementsID == 0)
      {
        DataTable_.Rows[0]["OA_AgreementsID"] = DBNull.Value;
      }
      else
      {
        DataTable_.Rows[0]["OA_AgreementsID"] = OA_AgreementsID;
      }

      if (OA_DocumentsID == 0)
      {
        DataTable_.Rows[0]["OA_DocumentsID"] = DBNull.Value;
      }
      else
      {
        DataTable_.Rows[0]["OA_DocumentsID"] = OA_DocumentsID;
      }

      DataTable_.Rows[0]["Image"] = Image;
    }

    /// <summary>
    /// The order of steps is fixed. First the fields are written into the row. Then action rights
    /// are checked, which can fill PermissionWHERE_String, and CheckProperties runs. Only after
    /// that is the save done inside a transaction. Both checks return false before any transaction
    /// starts.
    /// </summary>
    public Boolean Update()
    {
      SetProperties();
      if (ActiveDatabase.IsActionEnable(this.UpdateAction, ViewName, TableName,
                                        ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false)
      {
        return false;
      }
      if (!CheckProperties(UpdateAction))
      {
        return false;
      }
      // The flag set here by reference is handed to rollback and commit, so both act on the
      // transaction state that begin recorded.
      MyDORVOTRO_Tools.DB_BeginTransaction(ref this.IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                                       ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                       ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
      // For an enum, GetHashCode yields its underlying integer value, so the action travels as a
      // number. _ID is passed by ref so the save can change it.
      Boolean RetValue = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(this.UpdateAction.GetHashCode(), ref _ID, -1, "Comment", MySaveDataToDatabase,
                                                                  WorkingDataTable, ActiveDatabase.DBCeConnection,ActiveDatabase.oCeTrans,
                                                                  ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                                                  ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
      if (RetValue == false)
      { 
        // The transaction is rolled back before logging. The error text starts with
        // RecordVisualizer output, such as "OA_BinaryDocumentsID=42 [scan]\n".
        MyDORVOTRO_Tools.DB_RollbackTransaction(this.IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                                            ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
        ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                                ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                GetType().Name, "Update", "MelroRo");
        return false;
      }
      // _ID is refreshed from the row only after a commit, which picks up the key of an inserted
      // row.
      MyDORVOTRO_Tools.DB_CommitTransaction(this.IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                                        ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

      //Update IDs
      _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
      return true;
    }


    /// <summary>
    /// Runs only when IsDefaultImage is true. For each nonzero link it looks for another row with
    /// the flag set and the same link. Every hit is collected before error 51342 is logged once, so
    /// the message can list several conflicts.
    /// </summary>
    Boolean CheckProperties(GalmeBex.ActionTypeENUM UpdateAction)
    {
      if (IsDefaultImage)
      {
        String AlreadyUsesDocument = "";
        String ErrorValues = "";
        // Empty for inserts. Otherwise, for _ID 42, it is " AND [OA_BinaryDocumentsID]<>42", so an
        // existing record is never compared with itself.
        String ExcludeOwnRecord = (UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Insert) ? "" : " AND [" + IDFieldName + "]<>" + _ID;

        // One table is reused for the descriptive lookups of all the links.
        DataTable DataTableOA = new DataTable();
        
        // [IsDefaultImage]
        // DebitorCreditor
        if (OA_DebitorCreditorID != 0)
        {
          // Any other record with the flag set counts; an existing record is not compared with
          // itself.
          AlreadyUsesDocument = MyDORVOTRO_Tools.GetValue(IDFieldName, TableName,
                                                      "[IsDefaultImage]=1 AND [OA_DebitorCreditorID]=" + OA_DebitorCreditorID + ExcludeOwnRecord,
                                                      ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                      ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
          // An empty lookup result means no conflicting row for this link.
          if (AlreadyUsesDocument != "")
          {
            // For example, with ErrorValues still empty, conflicting row 7 and link 5 give
            // "[OA_BinaryDocumentsID]=7\n[OA_DebitorCreditorID]=5". Each later hit starts with a
            // newline.
            ErrorValues += (ErrorValues == "" ? "" : "\n") + "[OA_BinaryDocumentsID]=" + AlreadyUsesDocument +
                           "\n[OA_DebitorCreditorID]=" + OA_DebitorCreditorID;
            if (MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Code],[Name] FROM [OA_DebitorCreditor] WHERE [OA_DebitorCreditorID]=" + OA_DebitorCreditorID, DataTableOA,
                                                       ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                       ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans))
            {
              if (DataTableOA.Rows.Count > 0)
              {
                // The code and name are appended only when the lookup query succeeds and returns a
                // row.
                ErrorValues += " <T>Code</T> [" + DataTableOA.Rows[0]["Code"] + "]  <T>Name</T> [" + DataTableOA.Rows[0]["Name"] + "]";
              }
            }
          }
        }
        // OA_Transactions
        if (OA_TransactionsID != 0)
        {
          // Same conflict search as above, keyed on the transaction link.
          AlreadyUsesDocument = MyDORVOTRO_Tools.GetValue(IDFieldName, TableName,
                                                      "[IsDefaultImage]=1 AND [OA_TransactionsID]=" + OA_TransactionsID + ExcludeOwnRecord,
                                                      ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                      ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
          if (AlreadyUsesDocument != "")
          {
            ErrorValues += (ErrorValues == "" ? "" : "\n") + "[OA_BinaryDocumentsID]=" + AlreadyUsesDocument + "\n[OA_TransactionsID]=" +
                           OA_TransactionsID;
            if (MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [TransactionDate],[DocumentNumber] FROM [OA_Transactions] WHERE [OA_TransactionsID]=" + OA_TransactionsID, DataTableOA, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans))
            {
              if (DataTableOA.Rows.Count > 0)
              {
                // The document number and date identify the linked transaction in the message.
                ErrorValues += " [" + DataTableOA.Rows[0]["DocumentNumber"] + "]  <T>Date</T> [" +
                               DataTableOA.Rows[0]["TransactionDate"] + "]";
              }
            }
          }
        }
        // Agreements
        if (OA_AgreementsID != 0)
        {
          // Same conflict search, keyed on the agreement link.
          AlreadyUsesDocument = MyDORVOTRO_Tools.GetValue(IDFieldName, TableName,
                                                      "[IsDefaultImage]=1 AND [OA_AgreementsID]=" + OA_AgreementsID + ExcludeOwnRecord,
                                                      ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                      ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
          if (AlreadyUsesDocument != "")
          {
            ErrorValues += (ErrorValues == "" ? "" : "\n") + "[OA_BinaryDocumentsID]=" + AlreadyUsesDocument + "\n[OA_AgreementsID]=" +
                           OA_AgreementsID;
            if (MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Date],[Number] FROM [OA_Agreements] WHERE [OA_AgreementsID]=" + OA_AgreementsID, DataTableOA, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans))
            {
              if (DataTableOA.Rows.Count > 0)
              {
                ErrorValues += " [" + DataTableOA.Rows[0]["Number"] + "]  <T>Date</T> [" + DataTableOA.Rows[0]["Date"] +
                               "]";
              }
            }
          }
        }
        // OA_Documents
        if (OA_DocumentsID != 0)
        {
          // Same conflict search, keyed on the document link.
          AlreadyUsesDocument = MyDORVOTRO_Tools.GetValue(IDFieldName, TableName,
                                                      "[IsDefaultImage]=1 AND [OA_DocumentsID]=" + OA_DocumentsID + ExcludeOwnRecord,
                                                      ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                      ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
          if (AlreadyUsesDocument != "")
          {
            ErrorValues += (ErrorValues == "" ? "" : "\n") + "[OA_BinaryDocumentsID]=" + AlreadyUsesDocument + "\n[OA_DocumentsID]=" +
                           OA_DocumentsID;
            if (MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Date],[Number] FROM [OA_Documents] WHERE [OA_DocumentsID]=" + OA_DocumentsID, DataTableOA, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans))
            {
              if (DataTableOA.Rows.Count > 0)
              {
                ErrorValues += " [" + DataTableOA.Rows[0]["Number"] + "] <T>Date</T> [" + DataTableOA.Rows[0]["Date"] +
                               "]";
              }
            }
          }
        }
        // OA_Items
        if (OA_ItemsID != 0)
        {
          // Same conflict search, keyed on the item link.
          AlreadyUsesDocument = MyDORVOTRO_Tools.GetValue(IDFieldName, TableName,
                                                      "[IsDefaultImage]=1 AND [OA_ItemsID]=" + OA_ItemsID + ExcludeOwnRecord,
                                                      ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                      ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
          if (AlreadyUsesDocument != "")
          {
            ErrorValues += (ErrorValues == "" ? "" : "\n") + "[OA_BinaryDocumentsID]=" + AlreadyUsesDocument + "\n[OA_ItemsID]=" +
                           OA_ItemsID;
            if (MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Code],[Name] FROM [OA_Items] WHERE [OA_ItemsID]=" + OA_ItemsID, DataTableOA, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans))
            {
              if (DataTableOA.Rows.Count > 0)
              {
                ErrorValues += " <T>Code</T> [" + DataTableOA.Rows[0]["Code"] + "] <T>Name</T> [" + DataTableOA.Rows[0]["Name"] +
                               "]";
              }
            }
          }
        }
        // OA_ItemGroup
        if (OA_ItemGroupID != 0)
        {
          // Same conflict search, keyed on the item group link.
          AlreadyUsesDocument = MyDORVOTRO_Tools.GetValue(IDFieldName, TableName,
                                                      "[IsDefaultImage]=1 AND [OA_ItemGroupID]=" + OA_ItemGroupID + ExcludeOwnRecord,
                                                      ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                      ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
          if (AlreadyUsesDocument != "")
          {
            ErrorValues += (ErrorValues == "" ? "" : "\n") + "[OA_BinaryDocumentsID]=" + AlreadyUsesDocument + "\n[OA_ItemGroupID]=" +
                           OA_ItemGroupID;
            if (MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Code],[Name] FROM [OA_ItemGroup] WHERE [OA_ItemGroupID]=" + OA_ItemGroupID, DataTableOA, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans))
            {
              if (DataTableOA.Rows.Count > 0)
              {
                ErrorValues += " <T>Code</T> [" + DataTableOA.Rows[0]["Code"] + "] <T>Name</T> [" + DataTableOA.Rows[0]["Name"] +
                               "]";
              }
            }
          }
        }
        DataTableOA = null;
        // Any collected conflict blocks the save, and Update returns false before starting a
        // transaction.
        if (ErrorValues != "")
        {
          ActiveDatabase.ErrorAdd(51342, "", ErrorValues, "", ErrorTypeENUM.ErrorType_Error,
                                  System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name,
                                  "CheckProperties", "JaldaDor");
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Loads the record with the delete action first. A missing or unreadable record returns false
    /// and nothing is deleted.
    /// </summary>
    public Boolean Delete(int pID,
                           DataBase pActiveDataBase,
                           Boolean pIgnoreError = true)
    {
      _ID = pID;
      ActiveDatabase = pActiveDataBase;
      if (!GetProperties(GalmeBex.ActionTypeENUM.ActionType_Delete, true, pIgnoreError)) { return false; }
      return RealDelete();
    }

    /// <summary>
    /// Checks delete rights on the loaded row, then deletes it through the save call inside a
    /// transaction. CheckProperties is not run here.
    /// </summary>
    private Boolean RealDelete()
    {
      this.UpdateAction = GalmeBex.ActionTypeENUM.ActionType_Delete;
      if (ActiveDatabase.IsActionEnable(this.UpdateAction, ViewName, TableName,
                                        ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false)
      {
        return false;
      }

      MyDORVOTRO_Tools.DB_BeginTransaction(ref this.IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                                       ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                       ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
      Boolean RetValue = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(this.UpdateAction.GetHashCode(), ref _ID, -1, "Name",
                                                                  MySaveDataToDatabase, WorkingDataTable,
                                                                  ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, 
                                                                  ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                                                  ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
      if (RetValue == false)
      {
        // On failure the transaction is rolled back before the error is logged, as in Update.
        MyDORVOTRO_Tools.DB_RollbackTransaction(this.IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                                            ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
        ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
                                ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                GetType().Name, "RealDelete", "MelroRo");
        return false;
      }
      MyDORVOTRO_Tools.DB_CommitTransaction(this.IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,
                                        ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

      return true;
    }

    /// <summary>
    /// Builds the record label used in error texts. For example, ID 42 with comment "scan" gives
    /// "OA_BinaryDocumentsID=42 [scan]\n".
    /// </summary>
    String RecordVisualizer()
    {
      return IDFieldName + "=" + _ID + " [" + Comment + "]\n";
    }

    /// <summary>
    /// Read-only key. It is set by the loaders and refreshed by Update after a successful save.
    /// </summary>
    public int ID
    {
      get { return _ID; }
    }

    #endregion 
  }
}
