/*
 * Loads, edits, checks and saves one node of a tree-shaped alternative chart of accounts, plus
 * that node's ordered list of linked ordinary accounts. A node is found either by its ID or by its
 * account code within a chart type. Listing runs GetDataTable or ListFillData, which set up query
 * descriptors, and then ListRefresh, which adds view permissions and the type filter, reads, and
 * can copy the related-account rows into ListDataSet. For a single record, Get, GetByID or AddNew
 * fill four working tables: the record, its parent, the editable link rows and the link view rows.
 * The caller then edits the public fields and RelatedAccountsView and calls Update or Delete.
 * Those two save inside one transaction that is rolled back if any step fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using GalmeBex;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Runtime.InteropServices;

namespace OA_BusinessObject
{
    /// <summary>
    /// Every working table, descriptor array and field belongs to the instance and is replaced by
    /// each Get, AddNew or list call, so one instance holds one record's state at a time.
    /// </summary>
    [ComVisible(true)]
    public class DifferentChartOfAccounts : IDisposable
    {
        #region"강-강-강-강-강-강 INITIALIZATION AND DISPOSE 강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강"

        /// <summary>
        /// Public half of the standard dispose pattern. No finalizer is declared here, so
        /// suppressing finalization only skips finalizers inherited or added later.
        /// </summary>
        public void Dispose() 
        {
          // Dispose of unmanaged resources.
          Dispose(true);
          // Suppress finalization.
          GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly or indirectly by a user's code. Managed and unmanaged resources can be disposed.
        // If disposing equals false, the method has been called by the runtime from inside the finalizer and you should not reference other objects.

        protected virtual void Dispose(bool disposing) 
        {
          // All cleanup happens on this branch. With disposing false there is nothing to release.
          if(disposing) 
          {
              // The handlers were attached to the view table in GetProperties or
              // PrepareNewProperties, so they are detached before the reference is dropped. The
              // field is set to null just below, which is why it is checked first.
              if (RelatedAccountsView != null)
              {
                   RelatedAccountsView.ColumnChanging-=new DataColumnChangeEventHandler(OnColumnChanging);
                   RelatedAccountsView.TableNewRow-=new DataTableNewRowEventHandler(OnTableNewRow);
              }
              RelatedAccountsView = null;
              RelatedAccountsDataTable = null;
              WorkingDataTableForList = null;
              WorkingDataTable = null;
              DataTableForCheckProps = null;
              ParentDataTable_ = null;
              DataTable_ = null;
              // Helper objects created with this instance are disposed along with it.
              MyTools.Dispose();
              MyDORVOTRO_Tools.Dispose();
              MyAccount.Dispose();
          }
        }

        #endregion"강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강"

        #region" 강-강-강-강-강-강-강-강-강-강-강-강 PROPERTIES AND VARIABLES 강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강"
        /// <summary>
        /// All database reads and writes go through this helper. After a failed call the code reads
        /// its ErrorNumber, ErrorDescription and ErrorCommand members, so those must be read before
        /// the helper is used again.
        /// </summary>
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Holds the record being edited in row 0. SetProperties writes into that row, and the save
        /// helper persists it from WorkingDataTable[0].
        /// </summary>
        DataTable DataTable_ = new DataTable();
        /// <summary>
        /// Read-only copy of the parent record. FillParentProperties takes the parent fields from
        /// its first row.
        /// </summary>
        DataTable ParentDataTable_ = new DataTable();
        /// <summary>
        /// Scratch table that CheckAccountNonBalaceAndLevel refills with the parent's Nonbalance
        /// and Account columns.
        /// </summary>
        DataTable DataTableForCheckProps = new DataTable();

        Tools MyTools = new Tools();
        /// <summary>
        /// Used by the column-change handlers to look up an ordinary account by ID or by code when
        /// a link row is edited.
        /// </summary>
        Account MyAccount = new Account();

        /// <summary>
        /// Set by every public entry point and then used for connections, open transactions,
        /// permission checks and the error list. The type property setters dereference it, so they
        /// throw if used before any entry point has set it.
        /// </summary>
        private DataBase ActiveDatabase;

        /// <summary>
        /// The view is used for reading and for permission checks, the table for writes, and
        /// IDFieldName is the key column shared by both and by the link tables.
        /// </summary>
        public string ViewName = "ViewOA_DifferentChartOfAccounts";
        public string TableName = "OA_DifferentChartOfAccounts";
        public string IDFieldName = "OA_DifferentChartOfAccountsID";
        /// <summary>
        /// Link rows shown to the user from the related-accounts view. Editing OA_AccountsID or
        /// Account in a row triggers a lookup through OnColumnChanging. Update merges these rows
        /// into RelatedAccountsDataTable before saving.
        /// </summary>
        public DataTable RelatedAccountsView = new DataTable();
        /// <summary>
        /// Updatable link rows from the link table. Fill_RelatedAccountsDataTable rebuilds them
        /// from RelatedAccountsView, and the save helper writes them as WorkingDataTable[2].
        /// </summary>
        DataTable RelatedAccountsDataTable = new DataTable();

        /// <summary>
        /// Set to Insert by PrepareNewProperties, to Update by Get and GetByID, and to Delete by
        /// Delete. It decides which permission is checked, which validations run and what the save
        /// helper does.
        /// </summary>
        public ActionTypeENUM UpdateAction;

        /// <summary>
        /// Filled only when ListFillData is called with GetRelatedTableInfo true. It then holds
        /// copies of the listed records and their link rows.
        /// </summary>
        public DataSet ListDataSet;

        private int _ID;
        /// <summary>
        /// Read-only. Get sets it, and Update sets it again from the saved row, so after an insert
        /// it holds the new key.
        /// </summary>
        public int ID
        {
            get
            {
                return _ID;
            }
        }

        private int _OA_DifferentChartOfAccountsTypeID;
        /// <summary>
        /// Keeps the type ID and DifferentChartOfAccountsType in step. Every accepted value is
        /// checked against the type table, and a rejected one leaves both cleared.
        /// </summary>
        public int OA_DifferentChartOfAccountsTypeID
        {
            get 
            { 
                return _OA_DifferentChartOfAccountsTypeID; 
            }	
            set
            {
                // Zero or negative means no type. Both fields are cleared without a query, and
                // queries and SetProperties turn ID 0 into IS NULL or DBNull.
                if (value < 1)
                {
                    _OA_DifferentChartOfAccountsTypeID = 0;
                    _DifferentChartOfAccountsType = "";
                    return;
                }
                DataTable DT = new DataTable();
                // The lookup passes the current connections and transactions, so it runs in the
                // same transaction context as any save in progress.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_DifferentChartOfAccountsType] WHERE [OA_DifferentChartOfAccountsTypeID]=" + value.ToString(), DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DT.Rows.Count > 0)
                {
                    _OA_DifferentChartOfAccountsTypeID = value;
                    _DifferentChartOfAccountsType = DT.Rows[0]["Name"].ToString();
                }
                else 
                {
                    // An unknown ID clears both fields and logs an error. The setter cannot return
                    // a result, so callers learn of the failure only through ActiveDatabase's
                    // error list.
                    _OA_DifferentChartOfAccountsTypeID = 0;
                    _DifferentChartOfAccountsType = "";
                    if (value != 0)
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_DifferentChartOfAccountsTypeID]=" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
                    }
                    
                }
                DT = null;
            }
        }

        private string _DifferentChartOfAccountsType;
        /// <summary>
        /// Reverse of OA_DifferentChartOfAccountsTypeID: a name is resolved to its ID through the
        /// type table. If no row matches, both fields are cleared, and an error is logged only when
        /// the name is not blank.
        /// </summary>
        public string DifferentChartOfAccountsType
        {
            get 
            { 
                return _DifferentChartOfAccountsType; 
            }
            set
            {
                DataTable DT = new DataTable();
                // Single quotes are doubled so the name stays inside the N'…' Unicode literal; for
                // example O'Neil becomes N'O''Neil'. A null value throws at ToString.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OA_DifferentChartOfAccountsTypeID] FROM [OA_DifferentChartOfAccountsType] WHERE [Name]=N'" + value.ToString().Replace("'", "''") + "'", DT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DT.Rows.Count > 0)
                {
                    _DifferentChartOfAccountsType = value;
                    _OA_DifferentChartOfAccountsTypeID = MyDORVOTRO_Tools.GetIntValue(DT.Rows[0]["OA_DifferentChartOfAccountsTypeID"].ToString());
                }
                else
                {
                    _OA_DifferentChartOfAccountsTypeID = 0;
                    _DifferentChartOfAccountsType = "";
                    if (value.Trim() != "")
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "<T>Different chart of account type</T>" + value.ToString(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor", 0);
                    }

                }
                DT = null;
            }
        }

        /// <summary>
        /// The parent ID as loaded from the record row. After a save it is passed together with the
        /// current parent ID to SetLeafAndLevelProperties.
        /// </summary>
        public int PreviousParentID;

        public string DifferentChartOfAccountsComment;
        public string DifferentChartOfAccount;
        /// <summary>
        /// The parent key written to the ParentID column. Zero means a root account. CheckParent,
        /// CheckParentInProgeny and CheckAccountNonBalaceAndLevel all validate it before saving.
        /// </summary>
        public int DifferentChartOfAccountsParentID;

        private string _DifferentChartOfAccountName;
        public string DifferentChartOfAccountName
        {
            get 
            { 
                return _DifferentChartOfAccountName; 
            }
            set 
            {
                // Only the exact Environment.NewLine sequence is removed. On Windows "A\r\nB"
                // becomes "AB", but a lone "\n" stays. A null value throws.
                _DifferentChartOfAccountName = value.Replace(Environment.NewLine, "");
            }
        }
        /// <summary>
        /// The parent's name and code. FillParentProperties fills them, and AddNew by code uses
        /// ParentDifferentChartOfAccount as the lookup key.
        /// </summary>
        public string ParentDifferentChartOfAccountName;
        public string ParentDifferentChartOfAccount;

        private int _ParentAccountTypeInt;
        /// <summary>
        /// The parent fields below are read-only and are filled only by FillParentProperties from
        /// ParentDataTable_.
        /// </summary>
        public int ParentAccountTypeInt
        {
            get { return _ParentAccountTypeInt;}
        }

        private AccountTypeENUM _ParentAccountType;
        public AccountTypeENUM ParentAccountType
        {
            get 
            { 
                return _ParentAccountType;
            }
        }
        private bool _ParentNonbalance;
        public bool ParentNonbalance
        {
            get 
            { 
                return _ParentNonbalance; 
            }
        }

        /// <summary>
        /// AccountTypeInt and AccountType are kept as a pair by the loaders. SetProperties writes
        /// only AccountTypeInt to the Type column and ChecEnums validates only AccountTypeInt, so
        /// callers must change the integer for a new type to be saved.
        /// </summary>
        public int AccountTypeInt;
        public AccountTypeENUM AccountType;
        public bool AccountNonbalance;

        /// <summary>
        /// Read from the first list descriptor after a list read. Before ListFillData has allocated
        /// the array there is nothing to read from.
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

        #endregion" 강-강-강-강-강-강-강-강-강-강-강-강 PROPERTIES AND VARIABLES 강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강"

        #region" 강-강-강-강-강-강-강-강-강-강-강-강 BUSINESS PROCESSES 강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강"

        #region" 강-강-강-강 List data to Grid 강-강-강-강-강-강-강-강-강-강"

        /// <summary>
        /// Descriptor slot 0 is the main view and slot 1 is the optional related-accounts view.
        /// ListFillData allocates both arrays, and ListRefresh reuses them on every refresh.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// The adapters are passed by reference into ReadDataFromDatabase, so whatever that helper
        /// stores in them is kept between refreshes.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        /// <summary>
        /// Convenience wrapper without related data. The success flag is dropped: on failure the
        /// caller gets the empty 1=2 result that ListRefresh tries to return, or else the empty
        /// table created here.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0, int OA_DifferentChartOfAccountsTypeID = 0)
        {
            DataTable DT = new DataTable();
            ListFillData( pActiveDataBase, ref DT,  SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber, OA_DifferentChartOfAccountsTypeID);
            return DT;
        }

        /// <summary>
        /// Sets ActiveDatabase and sizes the descriptor arrays: two slots when related rows are
        /// wanted, otherwise one. Then it refreshes. It must run before any direct ListRefresh
        /// call, because that method relies on the arrays and ActiveDatabase set here.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0, int OA_DifferentChartOfAccountsTypeID = 0, bool GetRelatedTableInfo = false)
        {
            ActiveDatabase = pActiveDataBase;
            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[2];
                WorkingDataTableForList = new DataTable[2];
            }
            else
            {
                MySaveDataToDatabaseForList = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[1];
                WorkingDataTableForList = new DataTable[1];
            }

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            // ListRefresh replaces this filter with the permission-wrapped version, which is why
            // Filter_String is passed to it again.
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList[1].TableName = "ViewOA_DifferentChartOfAccountsRelatedAccounts";
                MySaveDataToDatabaseForList[1].ID_FieldName = "OA_DifferentChartOfAccountsRelatedAccountsID";
                // Marks slot 1 as read-only for the helper, because the related-accounts view is
                // only listed here.
                MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;
            }
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, OA_DifferentChartOfAccountsTypeID, GetRelatedTableInfo);
        }

        /// <summary>
        /// Re-reads with a new filter and sort while keeping the page settings and descriptors from
        /// ListFillData. A grid can call it repeatedly.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, int OA_DifferentChartOfAccountsTypeID = 0, bool GetRelatedTableInfo = false)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            // Without read permission the filter becomes the always-false 1=2, so the read still
            // runs and returns the columns with no rows instead of failing.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName)){
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }else{
                // Example: filter [Name] LIKE N'A%' with type 3 gives ([Name] LIKE N'A%') AND
                // [ViewOA_DifferentChartOfAccounts].[OA_DifferentChartOfAccountsTypeID]=3, which
                // GetViewPermission then narrows further. Type 0 lists only rows whose type is
                // NULL, not all types.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, (Filter_String.Trim()==""?"":"(" + Filter_String + ") AND ") + " [" + ViewName +"].[OA_DifferentChartOfAccountsTypeID]"+(OA_DifferentChartOfAccountsTypeID==0?" IS NULL ":("="+OA_DifferentChartOfAccountsTypeID)), -1);
            }

            if (GetRelatedTableInfo)
            {
                // SQL Server Compact has no views, so the view's stored SQL text is read from
                // OA_Views and inlined as a derived table named after the view.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    string PassThroughSelect = "";
                    if (ActiveDatabase.isDBCompactEdition)
                    {
                        PassThroughSelect = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                    }
                    // The link rows are limited to keys that pass the main filter. Paging is not
                    // part of that filter, so link rows come back for every filtered record, not
                    // only for those on the current page.
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM (" + PassThroughSelect + ") AS " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                else
                {
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                // Sorting by the record key keeps each record's link rows together.
                MySaveDataToDatabaseForList[1].ORDERBY_String = MyDORVOTRO_Tools.GlueORDERBY(IDFieldName);
            }

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // After logging, the read is repeated with 1=2 and no sort so the caller still
                // gets a table with the right columns. The try keeps the caller's table unchanged
                // if the working table was never produced.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0]; 
                }
                catch
                { }
                return false;
            }
            // The caller receives the working table itself, not a copy, and the next ListFillData
            // or ListRefresh replaces that reference.
            ListDataTable = WorkingDataTableForList[0];

            if (GetRelatedTableInfo)
            {
                fillAdditionalFields(ref ListDataTable);
            }
            return true;
        }

        /// <summary>
        /// Renames the two working tables and adds copies of them to a new DataSet. ListDataSet
        /// therefore stays independent of later refreshes, and callers can find the tables by those
        /// names.
        /// </summary>
        private void fillAdditionalFields(ref DataTable ListDataTable)
        {
            ListDataSet = new DataSet();

            WorkingDataTableForList[0].TableName = "DifferentChartOfAccounts";
            WorkingDataTableForList[1].TableName = "DifferentChartOfAccountsRelatedAccounts";
            ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy());
        }

        /// <summary>
        /// Re-reads one record by key into an existing grid table, using this class's IDFieldName
        /// as the key column.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        #endregion" 강-강-강-강 List data to Grid 강-강-강-강-강-강-강-강-강-강"

        #region" Get and save data 강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강"

        /// <summary>
        /// Four slots: 0 is the record (updatable, with permissions checked through ViewName), 1 is
        /// the parent (read-only), 2 is the link table (updatable) and 3 is the link view
        /// (read-only). Update and Delete depend on this order.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        /// <summary>
        /// Filled by DB_BeginTransaction and handed back to the commit and rollback calls of the
        /// same save.
        /// </summary>
        private bool IsExternalDBTransaction;

        /// <summary>
        /// The order matters: ActiveDatabase must be set before the type setter runs its query, and
        /// the type must be resolved before GetProperties builds the code filter from
        /// _OA_DifferentChartOfAccountsTypeID.
        /// </summary>
        public bool Get(string pDifferentChartOfAccount, string pDifferentChartOfAccountsTypeName, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            ActiveDatabase = pActiveDataBase;
            DifferentChartOfAccount = pDifferentChartOfAccount;
            this.DifferentChartOfAccountsType = pDifferentChartOfAccountsTypeName;
            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, false, pIgnoreError);
        }
        /// <summary>
        /// Loads by key. It behaves exactly like GetByID.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        /// <summary>
        /// Clears the fields, checks read permission, builds the four descriptor slots, reads them,
        /// hooks the link-row handlers, and copies row 0 into the fields. It returns false on no
        /// permission, a failed read, a missing record (unless inserting) or an invalid Type.
        /// </summary>
        private bool GetProperties(GalmeBex.ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;

            // The ID path keeps _ID, and the code path keeps the code and the resolved type,
            // because those are the lookup keys used below.
            ClearPublicVariables(GetValueByID);

            // Returns false without reading and without adding an error of its own.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }

            MySaveDataToDatabase = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[4];
            WorkingDataTable = new DataTable[4];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            if (GetValueByID)
            {
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                // Example: code 101 with type 0 gives WHERE [Account]=N'101' AND
                // [OA_DifferentChartOfAccountsTypeID] IS NULL, so codes are matched only within
                // one chart type.
                MySaveDataToDatabase[0].WHERE_String = "WHERE [Account]=N'" + DifferentChartOfAccount.Replace("'", "''") + "' AND " + (_OA_DifferentChartOfAccountsTypeID == 0 ? " [OA_DifferentChartOfAccountsTypeID] IS NULL " : (" [OA_DifferentChartOfAccountsTypeID]=" + _OA_DifferentChartOfAccountsTypeID));
            }
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[1].TableName = TableName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            // The parent is found through the record's ParentID by subquery. For ID 7 the full
            // filter is WHERE OA_DifferentChartOfAccountsID IN (SELECT ParentID FROM
            // OA_DifferentChartOfAccounts WHERE OA_DifferentChartOfAccountsID=7). A root record
            // matches no parent row.
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT ParentID FROM " + TableName;
            if (GetValueByID)
            {
                MySaveDataToDatabase[1].WHERE_String += " WHERE " + IDFieldName + "=" + _ID + ")";
            }
            else
            {
                MySaveDataToDatabase[1].WHERE_String += " " + MySaveDataToDatabase[0].WHERE_String + ")";
            }
            // The link table and the link view are read with the same record filter and both are
            // sorted by SequenceNumber, so they start out listing the same links in the same
            // order.
            MySaveDataToDatabase[2].TableName = "OA_DifferentChartOfAccountsRelatedAccounts";
            MySaveDataToDatabase[2].ID_FieldName = "OA_DifferentChartOfAccountsRelatedAccountsID";
            if (GetValueByID)
            {
                MySaveDataToDatabase[2].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                MySaveDataToDatabase[2].WHERE_String = WhereRelatedAccountByName();
            }
            MySaveDataToDatabase[2].ORDERBY_String = "SequenceNumber";
            MySaveDataToDatabase[2].ViewForPermission = "ViewOA_DifferentChartOfAccountsRelatedAccounts";
            
            MySaveDataToDatabase[3].TableName = "ViewOA_DifferentChartOfAccountsRelatedAccounts";
            MySaveDataToDatabase[3].ID_FieldName = "OA_DifferentChartOfAccountsRelatedAccountsID";
            if (GetValueByID)
            {
                MySaveDataToDatabase[3].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                MySaveDataToDatabase[3].WHERE_String = WhereRelatedAccountByName();
            }
            MySaveDataToDatabase[3].ORDERBY_String = "SequenceNumber";
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            ParentDataTable_ = WorkingDataTable[1];
            RelatedAccountsDataTable = WorkingDataTable[2];
            // The handlers are attached to the newly read view table. They keep the lookups for
            // edited link rows working until Dispose detaches them.
            RelatedAccountsView = WorkingDataTable[3];
            RelatedAccountsView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
            RelatedAccountsView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);

            // A missing record only counts as failure when not inserting. The error is logged only
            // when pIgnoreError is false, so with the default the caller just gets false.
            if (UpdateAction!=ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051, "", (GetValueByID ? IDFieldName + " = " + _ID : "[Name]=" + DifferentChartOfAccountName + ", [Code]=" + DifferentChartOfAccount), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                }
                return false;
            }
            else
            {
                if (DataTable_.Rows.Count >= 0)
                {
                    _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                    // Saved as the original parent so that, after a save, the tree bookkeeping
                    // receives both the old and the new parent.
                    PreviousParentID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ParentID"].ToString());

                    DifferentChartOfAccountsComment = DataTable_.Rows[0]["Comment"].ToString().Trim();
                    DifferentChartOfAccount = DataTable_.Rows[0]["Account"].ToString().Trim();
                    DifferentChartOfAccountsParentID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["ParentID"].ToString());
                    // Goes through the property setter, so newline sequences in the stored name
                    // are removed.
                    DifferentChartOfAccountName = DataTable_.Rows[0]["Name"].ToString().Trim();
                    AccountNonbalance = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["Nonbalance"].ToString());
                    // A Type value that is not a defined AccountTypeENUM member stops loading with
                    // an error. The fields copied before this point keep their new values.
                    if (!Enum.IsDefined(typeof(AccountTypeENUM), MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["Type"].ToString())))
                    {
                        ActiveDatabase.ErrorAdd(51065, "", "<T>Invalid</T> <T>Type</T> [" + DataTable_.Rows[0]["Type"].ToString() + "].\n<T>Available</T> <T>Value</T> [0,1].\n<T>Account</T>: " + DifferentChartOfAccount, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                        return false;
                    }
                    AccountTypeInt = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["Type"].ToString());
                    AccountType = (AccountTypeENUM)AccountTypeInt;

                    // Only the ID path sets the type from the row, through the setter, which
                    // re-reads the type name. The code path already resolved the type before
                    // reading.
                    if (GetValueByID)
                    {
                        OA_DifferentChartOfAccountsTypeID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["OA_DifferentChartOfAccountsTypeID"].ToString());
                    }
                }
            }

            // Overwrites DifferentChartOfAccountsParentID with the parent row's key, or 0 when no
            // parent row was read.
            FillParentProperties();
            return true;
        }

        /// <summary>
        /// Resets the parent fields to no parent (name empty, ID 0, type Active, int 0) and then
        /// copies them from ParentDataTable_ row 0 if one exists.
        /// </summary>
        private void FillParentProperties()
        {
            ParentDifferentChartOfAccountName = "";
            DifferentChartOfAccountsParentID = 0;
            _ParentAccountType = AccountTypeENUM.Active;
            _ParentAccountTypeInt = 0;

            if (ParentDataTable_.Rows.Count > 0)
            {
                ParentDifferentChartOfAccountName = ParentDataTable_.Rows[0]["Name"].ToString().Trim();
                DifferentChartOfAccountsParentID = int.Parse(ParentDataTable_.Rows[0][IDFieldName].ToString());
                ParentDifferentChartOfAccount = ParentDataTable_.Rows[0]["Account"].ToString().Trim();
                // The parent type is taken only when the column parses to 0 through 3. For example
                // "2" sets type 2, while an empty value or "5" keeps Active and 0. A non-numeric
                // value makes int.Parse throw.
                if (ParentDataTable_.Rows[0]["Type"] != null && ParentDataTable_.Rows[0]["Type"].ToString() != "" && int.Parse(ParentDataTable_.Rows[0]["Type"].ToString()) >=0 && int.Parse(ParentDataTable_.Rows[0]["Type"].ToString()) <= 3)
                {
                    _ParentAccountType = (AccountTypeENUM)int.Parse(ParentDataTable_.Rows[0]["Type"].ToString());
                    _ParentAccountTypeInt = int.Parse(ParentDataTable_.Rows[0]["Type"].ToString());
                    _ParentNonbalance = MyDORVOTRO_Tools.GetBooleanValue(ParentDataTable_.Rows[0]["Nonbalance"].ToString());
                }
            }
        }

        /// <summary>
        /// The type name is set before PrepareNewProperties because WhereByName looks up the parent
        /// code within that type.
        /// </summary>
        public bool AddNew(string pParentCode, DataBase pActiveDataBase, string pDifferentChartOfAccountsTypeName)
        {
            ActiveDatabase = pActiveDataBase;
            ParentDifferentChartOfAccount = pParentCode;
            this.DifferentChartOfAccountsType = pDifferentChartOfAccountsTypeName;

            return PrepareNewProperties(false);
        }

        /// <summary>
        /// The parent is given by key, so the parent lookup does not depend on the chart type.
        /// </summary>
        public bool AddNew(int pParentID, DataBase pActiveDataBase, string pDifferentChartOfAccountsTypeName)
        {
            ActiveDatabase = pActiveDataBase;
            DifferentChartOfAccountsParentID = pParentID;
            this.DifferentChartOfAccountsType = pDifferentChartOfAccountsTypeName;

            return PrepareNewProperties(true);
        }

        /// <summary>
        /// The ID path clears the code and name but keeps _ID. The code path zeroes _ID but keeps
        /// the code, type and name, and GetProperties uses that name in its not-found message.
        /// </summary>
        private void ClearPublicVariables(bool GetValueByID)
        {
            if (GetValueByID)
            {
                DifferentChartOfAccountName = "";
                DifferentChartOfAccount = "";
            }
            else
            {
                _ID = 0; 
            }
            
            DifferentChartOfAccountsComment = "";
            ParentDifferentChartOfAccount = "";
            AccountNonbalance = false;
            AccountTypeInt = 0;
            AccountType = AccountTypeENUM.Active;
        }

        /// <summary>
        /// Keeps the parent key that PrepareNewProperties is about to use: the parent ID on the ID
        /// path, the parent code otherwise. It always sets _ID to 0, and the link slots below
        /// filter on that 0.
        /// </summary>
        private void ClearPublicVariablesByParent(bool GetValueByID)
        {
            if (GetValueByID)
            {
                ParentDifferentChartOfAccount = "";
            }
            else
            {
                DifferentChartOfAccountsParentID = 0;
            }
            DifferentChartOfAccountName = "";
            DifferentChartOfAccount = "";
            _ID = 0;
            DifferentChartOfAccountsComment = "";
            AccountNonbalance = false;
            AccountType = AccountTypeENUM.Active;
            AccountTypeInt = 0;
        }

        /// <summary>
        /// Prepares an insert. It reads the parent and empty record and link tables into the same
        /// four slots as GetProperties, then presets type and Nonbalance from the parent.
        /// </summary>
        private bool PrepareNewProperties(bool GetByID)
        {
            UpdateAction = ActionTypeENUM.ActionType_Insert;

            ClearPublicVariablesByParent(GetByID);
            MySaveDataToDatabase = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[4];
            WorkingDataTable = new DataTable[4];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // Filters on key 0 rather than a real record, because the new account has no key yet.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableIsNotForUpdate = true;
            MySaveDataToDatabase[1].TableName = TableName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            if (GetByID)
            {
                MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + "=" + DifferentChartOfAccountsParentID;
            }
            else
            {
                MySaveDataToDatabase[1].WHERE_String = WhereByName();
            }

            MySaveDataToDatabase[2].TableName = "OA_DifferentChartOfAccountsRelatedAccounts";
            MySaveDataToDatabase[2].ID_FieldName = "OA_DifferentChartOfAccountsRelatedAccountsID";
            if (GetByID)
            {
                // Both branches filter the link slots on _ID, which ClearPublicVariablesByParent
                // has just set to 0, so the new account starts with no links.
                MySaveDataToDatabase[2].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                MySaveDataToDatabase[2].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            MySaveDataToDatabase[2].ViewForPermission = "ViewOA_DifferentChartOfAccountsRelatedAccounts";

            MySaveDataToDatabase[3].TableName = "ViewOA_DifferentChartOfAccountsRelatedAccounts";
            MySaveDataToDatabase[3].ID_FieldName = "OA_DifferentChartOfAccountsRelatedAccountsID";
            if (GetByID)
            {
                MySaveDataToDatabase[3].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                MySaveDataToDatabase[3].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            MySaveDataToDatabase[3].TableIsNotForUpdate = true;

            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            ParentDataTable_ = WorkingDataTable[1];
            RelatedAccountsDataTable = WorkingDataTable[2];
            RelatedAccountsView = WorkingDataTable[3];
            RelatedAccountsView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
            RelatedAccountsView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);

            // A parent that was asked for (ID above 0 or a non-empty code) but not found fails the
            // call. Asking for no parent creates a root account.
            if ((GetByID && DifferentChartOfAccountsParentID > 0) || (!GetByID && ParentDifferentChartOfAccount!="" ))
            {
                if (ParentDataTable_.Rows.Count == 0)
                {
                    ActiveDatabase.ErrorAdd(51001, "", "<T>Parent</T>" + (GetByID ? " ID [" + DifferentChartOfAccountsParentID.ToString() + "]" : "[" + ParentDifferentChartOfAccount + "],[" + ParentDifferentChartOfAccount + "]"), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                    return false;
                }
            }

            FillParentProperties();

            // A new account inherits the parent's type and Nonbalance. Nonbalance must match the
            // parent anyway, or CheckAccountNonBalaceAndLevel rejects the save.
            AccountType = _ParentAccountType;
            AccountTypeInt = _ParentAccountTypeInt;
            AccountNonbalance = _ParentNonbalance;
            return true;
        }

        /// <summary>
        /// Finds the parent by its code within the current chart type. Type 0 matches only rows
        /// whose type is NULL.
        /// </summary>
        private string WhereByName()
        {
            return "WHERE [Account]=N'" + ParentDifferentChartOfAccount.Replace("'", "''") + "' AND " + (_OA_DifferentChartOfAccountsTypeID == 0 ? " [OA_DifferentChartOfAccountsTypeID] IS NULL " : (" [OA_DifferentChartOfAccountsTypeID]=" + _OA_DifferentChartOfAccountsTypeID));
        }

        /// <summary>
        /// Finds the link rows of the record with this code and type through a subquery on the main
        /// table, because the link table stores only the record key.
        /// </summary>
        private string WhereRelatedAccountByName()
        {
            return "WHERE " + IDFieldName + " IN (SELECT  " + IDFieldName + " FROM " + TableName + " WHERE [Account]=N'" + DifferentChartOfAccount.Replace("'", "''") + "' AND " + (_OA_DifferentChartOfAccountsTypeID == 0 ? " [OA_DifferentChartOfAccountsTypeID] IS NULL " : (" [OA_DifferentChartOfAccountsTypeID]=" + _OA_DifferentChartOfAccountsTypeID)) + ")";
        }

        /// <summary>
        /// Guards against re-entry. The Set methods set it to true before writing other columns of
        /// the same row, so the ColumnChanging events raised by those writes return at once instead
        /// of starting another lookup.
        /// </summary>
        private bool SecondSetValue = false;
        /// <summary>
        /// Leaves the flag false whenever a new link row is created, so the first edit of that row
        /// runs its lookup.
        /// </summary>
        private void OnTableNewRow(object sender, DataTableNewRowEventArgs args)
        {
            SecondSetValue = true;
            SecondSetValue = false;
        }

        /// <summary>
        /// ColumnChanging fires before the proposed value is stored, so the edited column ends up
        /// holding the typed value even after the lookup wrote it. Example: typing 1010 into
        /// Account fills OA_AccountsID, Name and Type from the account found, then Account is set
        /// to 1010. If no account is found, the other columns stay cleared.
        /// </summary>
        private void OnColumnChanging(object sender, DataColumnChangeEventArgs args)
        {
            if (SecondSetValue)
            {
                return;
            }
            // Any exception from a lookup is swallowed, so a failed lookup never blocks the user's
            // edit.
            try
            {
                string ColumnName;

                switch (ColumnName = args.Column.ColumnName)
                {
                    case "OA_AccountsID":
                        SetOA_AccountsID(args.ProposedValue.ToString(), args.Row);
                        break;
                    case "Account":
                        SetOA_AccountsCode(args.ProposedValue.ToString(), args.Row);
                        break;
                    default:
                        break;
                }
            }
            catch
            {
            }
            // Cleared after the lookup so that the next user edit is handled again.
            SecondSetValue = false;
        }

        /// <summary>
        /// Clears the dependent columns first, so an ID of 0 or an unknown ID leaves the row blank
        /// apart from the ID the user proposed. A found account fills the code, name and type.
        /// </summary>
        private void SetOA_AccountsID(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            CurrentRow["Account"] = "";
            CurrentRow["Name"] = "";
            CurrentRow["Type"] = 0;
            int AccountsID = MyDORVOTRO_Tools.GetIntValue(NewValue);
            if (AccountsID != 0 && MyAccount.GetByID(AccountsID, ActiveDatabase, true))
            {
                CurrentRow["OA_AccountsID"] = MyAccount.ID;
                CurrentRow["Account"] = MyAccount.AccountNumber;
                CurrentRow["Name"] = MyAccount.AccountName;
                CurrentRow["Type"] = MyAccount.AccountType;
            }
        }

        /// <summary>
        /// Also clears OA_AccountsID to DBNull, so a code that is blank or not found leaves the row
        /// with no linked account. A blank code skips the lookup entirely.
        /// </summary>
        private void SetOA_AccountsCode(string NewValue, DataRow CurrentRow)
        {
            SecondSetValue = true;
            CurrentRow["Account"] = "";
            CurrentRow["Name"] = "";
            CurrentRow["Type"] = 0;
            CurrentRow["OA_AccountsID"] = DBNull.Value;
            if (NewValue.Trim() != "" && MyAccount.Get(NewValue, ActiveDatabase, true))
            {
                CurrentRow["OA_AccountsID"] = MyAccount.ID;
                CurrentRow["Account"] = MyAccount.AccountNumber;
                CurrentRow["Name"] = MyAccount.AccountName;
                CurrentRow["Type"] = MyAccount.AccountType;
            }

        }

        /// <summary>
        /// Copies the fields into record row 0 just before the permission check and save. Type 0 is
        /// stored as DBNull, while a parent of 0 is stored as 0. This needs a prior Get or AddNew
        /// so that DataTable_ has that row.
        /// </summary>
        private void SetProperties()
        {
            if (OA_DifferentChartOfAccountsTypeID == 0)
            {
                DataTable_.Rows[0]["OA_DifferentChartOfAccountsTypeID"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["OA_DifferentChartOfAccountsTypeID"] = OA_DifferentChartOfAccountsTypeID;
            }
            DataTable_.Rows[0]["Comment"] = DifferentChartOfAccountsComment;
            DataTable_.Rows[0]["Account"] = DifferentChartOfAccount;
            DataTable_.Rows[0]["Name"] = DifferentChartOfAccountName;
            DataTable_.Rows[0]["ParentID"] = DifferentChartOfAccountsParentID;
            DataTable_.Rows[0]["Type"] = AccountTypeInt;
            DataTable_.Rows[0]["Nonbalance"] = AccountNonbalance;
        }

        /// <summary>
        /// Order: write the fields, check the action permission, validate, merge link rows, begin
        /// the transaction, save, update tree data, check descendants, then commit. Every failure
        /// after the transaction begins rolls it back, so a failed later step undoes the save.
        /// </summary>
        public bool Update()
        {
            SetProperties();
            // PermissionWHERE_String of slot 0 is passed by reference so the permission check can
            // leave a filter in the descriptor that the save helper later uses.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }
            if (!CheckProperties(UpdateAction))
            {
                return false;
            }

            // The merge touches only in-memory tables, so it runs before the transaction begins.
            Fill_RelatedAccountsDataTable("OA_DifferentChartOfAccountsRelatedAccountsID");

            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // The action is passed as an integer through GetHashCode, and _ID by reference so that
            // an insert can receive its new key.
            bool Success = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);

            if (Success)
            {
                // Runs only after a successful save and inside the same transaction, with both the
                // current and the loaded parent.
                Success = MyDORVOTRO_Tools.SetLeafAndLevelProperties(TableName, IDFieldName, _ID, DifferentChartOfAccountsParentID, PreviousParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            }

            if (!Success)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "MelroRo", 0);
                return false;
            }

            if (Success)
            {
                // Uses the key from the saved row, which is set even for a new record.
                Success = CheckSubAccounts(MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString()));
            }

            if (!Success)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                return false;
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // Taken from the saved row so that ID returns the new key after an insert.
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return true;
        }

        /// <summary>
        /// An account with link rows must be a leaf. GetProgeny builds the descendant list for the
        /// key, and any result other than the key itself as text counts as having sub-accounts. For
        /// example, ID 12 with a child would fail, and the save rolls back.
        /// </summary>
        private bool CheckSubAccounts(int IDValue)
        {
            if (RelatedAccountsView.Rows.Count != 0)
            {
                string Progeny = "";
                MyDORVOTRO_Tools.GetProgeny(ref Progeny, TableName, IDFieldName, IDValue.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.ConnectionTimeout);
                if (Progeny != IDValue.ToString())
                {
                    ActiveDatabase.ErrorAdd(51324, "", RecordVisualizer(), MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the updatable link table from the rows the user sees. The first pass removes
        /// table rows whose key is 0 or no longer present in the view. The second pass updates or
        /// adds one table row per view row and renumbers the sequence. RelTableIdFieldName must be
        /// the key column present in both tables.
        /// </summary>
        public void Fill_RelatedAccountsDataTable(string RelTableIdFieldName)
        {
            // Delete rows if deleted in UI
            for (int s = 0; s < RelatedAccountsDataTable.Rows.Count; s++)
            {
                // Rows without a key are dropped from the table because the view rows are re-added
                // below.
                if (MyDORVOTRO_Tools.GetIntValue(RelatedAccountsDataTable.Rows[s][RelTableIdFieldName].ToString()) == 0)
                {
                    RelatedAccountsDataTable.Rows[s].Delete();
                }
                else if (MyDORVOTRO_Tools.FindInDataTable(RelatedAccountsView, RelTableIdFieldName, RelatedAccountsDataTable.Rows[s][RelTableIdFieldName].ToString(), 0, false) == -1)
                {
                    RelatedAccountsDataTable.Rows[s].Delete();
                }
            }
            // Finalizes the deletions in the table before the merge looks rows up by key.
            RelatedAccountsDataTable.AcceptChanges();
            // Merge items to datatable
            DataRow DR;
            for (int v = 0; v < RelatedAccountsView.Rows.Count; v++)
            {
                bool ADDNEW = false;
                int RowIndex = -1;
                // Only view rows with a positive key can match an existing table row. Key 0 or an
                // empty key always creates a new row.
                if (MyDORVOTRO_Tools.GetIntValue(RelatedAccountsView.Rows[v][RelTableIdFieldName].ToString()) > 0)
                {
                    RowIndex = MyDORVOTRO_Tools.FindInDataTable(RelatedAccountsDataTable, RelTableIdFieldName, RelatedAccountsView.Rows[v][RelTableIdFieldName].ToString(), 0, false);
                }
                if (RowIndex == -1)
                {
                    ADDNEW = true;
                }
                if (ADDNEW)
                {
                    DR = RelatedAccountsDataTable.NewRow();
                }
                else
                {
                    DR = RelatedAccountsDataTable.Rows[RowIndex];
                }

                // A positive account ID is copied; anything else is stored as DBNull, leaving the
                // link without an account.
                if (MyDORVOTRO_Tools.GetIntValue(RelatedAccountsView.Rows[v]["OA_AccountsID"].ToString()) > 0)
                {
                    DR["OA_AccountsID"] = RelatedAccountsView.Rows[v]["OA_AccountsID"];
                }
                else
                {
                    DR["OA_AccountsID"] = DBNull.Value;
                }

                // Numbers both tables 1 to n in the view's current row order. For example, view
                // rows with keys 5, 0 and 9 update rows 5 and 9 with sequence numbers 1 and 3 and
                // add a new row with sequence number 2.
                RelatedAccountsView.Rows[v]["SequenceNumber"] = v + 1;
                DR["SequenceNumber"] = v + 1;

                if (ADDNEW)
                {
                    RelatedAccountsDataTable.Rows.Add(DR);
                }
            }
            RelatedAccountsDataTable.AcceptChanges();
        }

        /// <summary>
        /// Builds the prefix used in error messages, for example OA_DifferentChartOfAccountsID=7
        /// [Cash] followed by a newline.
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + " [" + DifferentChartOfAccountName + "]\n";
        }

        /// <summary>
        /// Loads the record by ID in delete mode, checks delete permission, refuses if it has child
        /// accounts, then saves with the Delete action and updates tree data in one transaction.
        /// CheckProperties is not run on this path.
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

            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            if (!CheckSubAccountExistance())
            {
                return false;
            }

            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            bool Success = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);
            if (Success)
            {
                // Both parent arguments hold the parent of the record just loaded.
                Success = MyDORVOTRO_Tools.SetLeafAndLevelProperties(TableName, IDFieldName, _ID, DifferentChartOfAccountsParentID, PreviousParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            }

            if (!Success)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "RealDelete", "MelroRo", 0);
                return false;
            }
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

        /// <summary>
        /// Runs before any transaction. It first stops when ActiveDatabase.IsError() is true, then
        /// checks code uniqueness (except on delete), the parent, descendants (update only), the
        /// type, Nonbalance against the parent, and the parent's links, stopping at the first
        /// failure.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError())
            {
                return false;
            }
            if (UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                // The code must be unique within its chart type, with NULL type as its own group,
                // excluding the record itself by ID. A new record has ID 0 here. Example: saving
                // code 101, type 2, ID 7 fails if another row has code 101 and type 2, and the
                // error names that row's ID.
                string UsedID = MyDORVOTRO_Tools.GetValue("SELECT [OA_DifferentChartOfAccountsID] FROM [OA_DifferentChartOfAccounts] WHERE [Account]=N'" + DifferentChartOfAccount.Replace("'", "''") + "' AND " + (_OA_DifferentChartOfAccountsTypeID == 0 ? " [OA_DifferentChartOfAccountsTypeID] IS NULL " : (" [OA_DifferentChartOfAccountsTypeID]=" + _OA_DifferentChartOfAccountsTypeID)) + " AND " + IDFieldName + "<>" + ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (UsedID != "")
                {
                    ActiveDatabase.ErrorAdd(51012, "", "<T>Account</T> [" + DifferentChartOfAccount + "]\n" + "OA_DifferentChartOfAccountsID [" + UsedID + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }
            }

            // CheckParent must run before CheckAccountNonBalaceAndLevel, which reads the parent's
            // first row without checking that the parent exists.
            if (!CheckParent())
            {
                return false;
            }
            // Only updates can move a record under its own subtree. A new record has no
            // descendants yet.
            if (UpdateAction == ActionTypeENUM.ActionType_Update)
            {
                if (!CheckParentInProgeny())
                {
                    return false;
                }
            }
            if (!ChecEnums())
            {
                return false;
            }
            if (!CheckAccountNonBalaceAndLevel())
            {
                return false;
            }
            if (!CheckSubAccountRelations())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A parent that has link rows may not receive a child. Any link row owned by the parent
        /// key blocks the save, matching the leaf rule in CheckSubAccounts.
        /// </summary>
        private bool CheckSubAccountRelations()
        {
            string DifferentChartOfAccountsRelatedAccountsID = MyDORVOTRO_Tools.GetValue("[OA_DifferentChartOfAccountsRelatedAccountsID]", "[OA_DifferentChartOfAccountsRelatedAccounts]", "WHERE " + IDFieldName + " = " + DifferentChartOfAccountsParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (DifferentChartOfAccountsRelatedAccountsID != "")
            {
                ActiveDatabase.ErrorAdd(51322, "", "<T>Account</T> [" + DifferentChartOfAccount + "] <T>Parent account</T> [" + DifferentChartOfAccount + "]\n" + RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Collects invalid enum values into one message that lists every allowed name. At present
        /// only AccountTypeInt is checked.
        /// </summary>
        private bool ChecEnums()
        {
            string InvalidValueNames = "";
            if (!Enum.IsDefined(typeof(AccountTypeENUM), AccountTypeInt))
            {
                InvalidValueNames += "<T>Type</T> [" + AccountTypeInt + "] <> " + MyTools.GetEnumAllValueNames("AccountTypeENUM");
            }
            if (InvalidValueNames != "")
            {
                ActiveDatabase.ErrorAdd(51056, "", InvalidValueNames + "\n" + RecordVisualizer(), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rejects a parent chosen from among the record's descendants, which would create a cycle.
        /// Example: with A (1) as parent of B (2), setting A's parent to 2 fails.
        /// </summary>
        private bool CheckParentInProgeny()
        {
            if (MyDORVOTRO_Tools.ExistsIDInProgeny(DifferentChartOfAccountsParentID, TableName, IDFieldName, _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(51006, "", "<T>Parent can not be descendant!</T>\n<T>Parent ID</T> " + DifferentChartOfAccountsParentID.ToString() + "\n<T>DifferentChartOfAccount</T> [" + DifferentChartOfAccount + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A saved record (ID above 0) may not be its own parent. Except on delete, a non-zero
        /// parent must exist in the table. Parent 0 means a root account and passes.
        /// </summary>
        private bool CheckParent()
        {

            if (DifferentChartOfAccountsParentID == _ID && _ID > 0)
            {
                ActiveDatabase.ErrorAdd(51008, "", "<T>Parent can not be itself.</T>\n ID = " + _ID + " ,  ParentID = " + DifferentChartOfAccountsParentID + " ", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }
            if (UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                if (DifferentChartOfAccountsParentID != 0 && MyDORVOTRO_Tools.GetValue(IDFieldName, TableName, IDFieldName + "=" + DifferentChartOfAccountsParentID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) == "")
                {
                    ActiveDatabase.ErrorAdd(51001, "", "DifferentChartOfAccountsParentID=" + DifferentChartOfAccountsParentID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckParent", "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Any child row blocks deletion. The Compact edition path selects the constant 1 from a
        /// matching child row, and the server path uses IF EXISTS returning 1 or 0. Both results
        /// are compared with "1".
        /// </summary>
        private bool CheckSubAccountExistance()
        {
            string HasSubs;
            if (ActiveDatabase.isDBCompactEdition)
            {
                HasSubs = MyDORVOTRO_Tools.GetValue("1", TableName, " [ParentID] =" + _ID, ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
            }
            else
            {
                HasSubs = MyDORVOTRO_Tools.GetValue(" IF EXISTS(SELECT * FROM " + TableName + " WHERE [ParentID] =" + _ID + " ) SELECT 1 ELSE SELECT 0", ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oTrans);
            }
            if (HasSubs == "1")
            {
                ActiveDatabase.ErrorAdd(51015, "", "[" + DifferentChartOfAccount.Trim() + "] <T>Account has sub Accounts(s).</T>\n<T>First delete sub Accounts(s).</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A child's Nonbalance flag must equal its parent's. The parent row is read into the
        /// shared scratch table, and a root account (parent 0) skips the check.
        /// </summary>
        private bool CheckAccountNonBalaceAndLevel()
        {
            if (DifferentChartOfAccountsParentID > 0)
            {
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Nonbalance],[Account] FROM [OA_DifferentChartOfAccounts] WHERE OA_DifferentChartOfAccountsID=" + DifferentChartOfAccountsParentID, DataTableForCheckProps, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyDORVOTRO_Tools.GetBooleanValue(DataTableForCheckProps.Rows[0]["Nonbalance"].ToString()) != bool.Parse(AccountNonbalance.ToString()))
                {
                    ActiveDatabase.ErrorAdd(51010, "", "<T>Account [Nonbalance] property must be identical to parent according property.</T>\n<T>Parent account</T> [" + DataTableForCheckProps.Rows[0]["Account"].ToString() + "] <T>Nonbalance property value</T> [" + MyDORVOTRO_Tools.GetBooleanValue(DataTableForCheckProps.Rows[0]["Nonbalance"].ToString()) + "]\n<T>Account</T> [" + DifferentChartOfAccount + "] <T>Nonbalance property value</T> [" + AccountNonbalance.ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor", 0);
                    return false;
                }
            }

            return true;
        }
        #endregion" Get and save data 강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강"

        #endregion" 강-강-강-강-강-강-강-강-강-강-강-강 BUSINESS PROCESSES 강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강-강"
    }
}
