/*
 * Loads, edits, saves and deletes one document record with its linked persons, and fills filtered,
 * sorted and paged document lists, on either a SQL Server or a SQL Server Compact connection held
 * by a DataBase object. Callers first hand over that DataBase through ListFillData, Get, GetByID,
 * AddNew or Delete; the type setters, SetProperties and Update use it without checking. Get and
 * AddNew read four tables: the header row feeds the public fields, and the linked-persons view is
 * what callers edit. Column-change handlers on that view fill a person's name, identity number and
 * clock number when one of them is typed. Update writes the fields back, rebuilds the persons
 * table from the view and saves everything in one transaction.
 */
using System;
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
    /// Marked ComVisible, so COM clients can reach the public fields and methods as well as .NET
    /// callers.
    /// </summary>
    [ComVisible(true)]
    public class Documents : IDisposable
    {
        // INTERNAL FIELD'S
        private DataBase ActiveDatabase;
        /// <summary>
        /// Selects the insert, update or delete path; it reaches the save routine as a number
        /// through GetHashCode.
        /// </summary>
        public ActionTypeENUM UpdateAction = ActionTypeENUM.ActionType_Insert;


        // Public VIEW/TABLE info --------------------------------------------
        public string ViewName = "ViewOA_Documents";
        /// <summary>
        /// Used in permission checks and concatenated into SQL text, so a change here changes every
        /// query the class builds.
        /// </summary>
        public string TableName = "OA_Documents";
        /// <summary>
        /// Key column name; it is pasted into every WHERE clause, the related-list subquery and the
        /// row lookups.
        /// </summary>
        public string IDFieldName = "OA_DocumentsID";
        // -------------------------------------------------------------------

        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Only used to read the server's current time when the public fields are reset.
        /// </summary>
        private Tools MyTools = new Tools();
        /// <summary>
        /// Reused for every person lookup triggered by edits to the persons view.
        /// </summary>
        private DebitorCreditor MyDebitorCreditor = new DebitorCreditor();


        // Internal Tables/SaveData -----------------------------------------
        public DataSet ListDataSet = null;

        /// <summary>
        /// Holds the editable header table; row 0 is the record the public fields map to and
        /// SetProperties writes into.
        /// </summary>
        private DataTable DataTable_ = new DataTable();

        /// <summary>
        /// Read-only view of linked persons that callers edit; the column-change handlers are
        /// attached to this table.
        /// </summary>
        public DataTable PersonsView = new DataTable();
        /// <summary>
        /// Savable linked-persons table; Fill_DocumentLinkedPersonsDataTable rebuilds it from
        /// PersonsView just before saving.
        /// </summary>
        public DataTable PersonsDataTable = new DataTable();


        /// <summary>
        /// 0 for a new record; Get, GetByID and Delete set it from the caller, and Update rereads
        /// it from the header row after saving.
        /// </summary>
        private int _ID = 0;
        private int _OA_DocumentTypesID = 0;
        /// <summary>
        /// Kept in step with _OA_DocumentTypesID: both setters clear the pair together and fill it
        /// from the same row.
        /// </summary>
        private string _DocumentType = "";

        // Public SET/GET Variables -------------------------------------------

        public DateTime Date = DateTime.Now;
        public string Number;
        public string Subject;
        public string Description;
        public DateTime TermOfValidityFrom = DateTime.Now;
        public DateTime TermOfValidityTo = DateTime.Now;

        public string Comment;
        // -------------------------------------------------------------------

        // PRIVATE List section
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// Parallel to MySaveDataToDatabaseForList: entry i receives the rows read for descriptor
        /// i.
        /// </summary>
        private DataTable[] WorkingDataTableForList = null;
        /// <summary>
        /// Passed by reference to ReadDataFromDatabase, so the adapter it stores here persists
        /// across list refreshes.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter = null;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter = null;

        // Internal Tables/SaveData -----------------------------------------
        ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        /// <summary>
        /// Parallel to MySaveDataToDatabase; its four tables are also handed to the save routine in
        /// Update and RealDelete.
        /// </summary>
        DataTable[] WorkingDataTable = null;

        /// <summary>
        /// Set by reference in DB_BeginTransaction and passed back to the commit or rollback call
        /// that follows, so each pair shares it.
        /// </summary>
        private bool IsExternalDBTransaction;
        // -------------------------------------------------------------------
        private bool ResetingFlag;

        /// <summary>
        /// Runs the managed cleanup and skips finalization for this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Work is done only when disposing is true; the helper objects are disposed, so this
        /// instance cannot be used afterwards.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only references are dropped here; tables the caller holds, such as a
                // ListDataTable, stay usable.
                WorkingDataTableForList   = null;
                WorkingDataTable          = null;
                DataTable_                = null;
                PersonsView               = null;
                PersonsDataTable          = null;

                MyORIS_Tools.Dispose();
                MyDebitorCreditor.Dispose();
                MyTools.Dispose();
            }
        }

        //***************************************
        //****************** GET/SET ************
        public int OA_DocumentTypesID
        {
            get { return _OA_DocumentTypesID; }
            // Both fields are cleared first, so an unknown ID leaves 0 and an empty name, and
            // setting 0 never queries, which is why ClearPublicVariables can use it before any
            // read.
            set
            {
                _OA_DocumentTypesID = 0;
                _DocumentType = "";

                // Example: setting 5 with no matching OA_DocumentTypes row leaves ID 0 and name ""
                // and logs an error prefixed by RecordVisualizer.
                if (value != 0)
                {
                    DataTable MyDataTable = new DataTable();
                    // The integer is pasted into the SQL text; the current transaction objects are
                    // passed so the read joins any open transaction.
                    MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_DocumentTypesID],[Name] FROM [OA_DocumentTypes] WHERE [OA_DocumentTypesID]=" + value.ToString(), MyDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (MyDataTable.Rows.Count > 0)
                    {
                        _OA_DocumentTypesID = value;
                        _DocumentType = MyORIS_Tools.GetStringValue(MyDataTable.Rows[0]["Name"].ToString());
                    }
                    else
                    {
                        if (value != 0) ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_DocumentTypesID]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor");
                    }
                    MyDataTable = null;
                }
            }
        }
        public string DocumentType
        {
            get { return _DocumentType; }
            // Same clearing pattern as OA_DocumentTypesID, but the lookup is by name.
            set
            {
                _OA_DocumentTypesID = 0;
                _DocumentType = "";

                if (value != "")
                {
                    DataTable MyDataTable = new DataTable();
                    // Single quotes are doubled for the N'' literal, so Bill's memo becomes
                    // N'Bill''s memo'.
                    MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_DocumentTypesID],[Name] FROM [OA_DocumentTypes] WHERE [Name]=N'" + (value ?? "").Replace("'", "''") + "'", MyDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (MyDataTable.Rows.Count > 0)
                    {
                        // The ID comes from the found row while the name kept is the caller's
                        // text, not the stored Name.
                        _OA_DocumentTypesID = MyORIS_Tools.GetIntValue(MyDataTable.Rows[0]["OA_DocumentTypesID"].ToString());
                        _DocumentType = value;
                    }
                    else
                    {
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[Name]=" + value.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "set property", "JaldaDor");
                    }
                    MyDataTable = null;
                }
            }
        }

        /// <summary>
        /// Valid only after ListFillData has created the list descriptors; the count comes from the
        /// first descriptor after the read.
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
        /// Same source and precondition as PageCount, taken from the first list descriptor.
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
        /// Wrapper over ListFillData without related data; returns the list table whether or not
        /// the read succeeded, so check the error list on the DataBase.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable ListDataTable = new DataTable();

            ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber, false);

            return ListDataTable;
        }

        /// <summary>
        /// Sets the active database, builds one list descriptor, or two when related persons are
        /// wanted, and then delegates the reading to ListRefresh.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0, bool GetRelatedTableInfo = false)
        {
            // Set Active database!
            ActiveDatabase = pActiveDataBase;


            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[2];
                WorkingDataTableForList = new DataTable[2];
            }
            else
            {
                MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
                WorkingDataTableForList = new DataTable[1];
            }

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;

            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;

            // Temporary: ListRefresh overwrites this WHERE with the permission-filtered version
            // built from Filter_String.
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            if (GetRelatedTableInfo)
            {
                // The second descriptor loads the linked persons of the listed documents; its
                // WHERE is built in ListRefresh from the main one.
                MySaveDataToDatabaseForList[1].TableName = "ViewOA_DocumentLinkedPersons";
                MySaveDataToDatabaseForList[1].ID_FieldName = "OA_DocumentLinkedPersonsID";

                // Marked not for update, so this list data is read-only.
                MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;
            }

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, GetRelatedTableInfo);
        }

        /// <summary>
        /// Can be called again to change filter or sort without rebuilding the descriptors;
        /// GetRelatedTableInfo must match what ListFillData got, because index 1 exists only when
        /// ListFillData created it.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, bool GetRelatedTableInfo = false)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            // "1=2" matches no row, so without read rights the call still runs and returns an
            // empty list instead of failing.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // The caller's filter is merged with the user's view permissions by the DataBase
                // object.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);
            }

            if (GetRelatedTableInfo)
            {
                // On the Compact edition the view's SQL text is read from [OA_Views] and inlined
                // as a derived table aliased with the view name.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    string ViewDeclaration = MyORIS_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                    // Example: with filter X the persons WHERE becomes "WHERE OA_DocumentsID IN
                    // (SELECT OA_DocumentsID FROM (<view sql>) AS ViewOA_Documents <X glued>)",
                    // limiting persons to the listed documents.
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM (" + ViewDeclaration + ") AS " + ViewName + " " + MyORIS_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }
                else
                {
                    // Server form of the same subquery, selecting from the named view directly.
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName + " " + MyORIS_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }

                // Persons come back ordered by document ID, which groups each document's persons
                // together.
                MySaveDataToDatabaseForList[1].ORDERBY_String = MyORIS_Tools.GlueORDERBY(IDFieldName);
            }

            // Without the license the main query is emptied after the persons WHERE was already
            // built from it, and an error is logged.
            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }

            // Reads every descriptor into WorkingDataTableForList; the adapters are passed by
            // reference so this object keeps them.
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, 
                                                    ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, 
                                                    ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // On failure the error is logged, then the read is repeated with "1=2" and no sort
                // so ListDataTable still gets a table, and false is returned.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");

                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";

                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                                    ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, 
                                                    ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                // Any exception from taking the first working table is swallowed so the method
                // still returns false.
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { };

                return false;
            }
            else
            {
                // The caller receives the working table itself, not a copy, so its edits and later
                // reads from this object share one table.
                ListDataTable = WorkingDataTableForList[0];
                if (GetRelatedTableInfo)
                {
                    // Related data is returned through ListDataSet, not through ListDataTable.
                    fillAdditionalFields(ref ListDataTable);
                }
            }
            return true;
        }


        //Fills the dataset with copies of the list tables
        private void fillAdditionalFields(ref DataTable ListDataTable)
        {
            // A new DataSet is created on every call, replacing the previous one.
            ListDataSet = new DataSet();

            // Renaming the working table also renames the caller's ListDataTable, since both refer
            // to the same object.
            WorkingDataTableForList[0].TableName = "Documents";
            WorkingDataTableForList[1].TableName = "DocumentLinkedPersons";

            // Copies are added, so the dataset's tables are separate from the working tables and
            // edits to one do not show in the other.
            ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy());
        }

        /// <summary>
        /// The ActiveDatabase and ViewName parameters shadow the fields, so the caller's database
        /// and view are used and the stored ones are not changed; the key column comes from the
        /// IDFieldName field.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
                MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, 
                                                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, 
                                                            ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// Loads document pID and its linked persons for editing; returns false if unreadable or
        /// missing, logging the missing case only when pIgnoreError is false.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        /// <summary>
        /// Same steps and result as Get.
        /// </summary>
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);;
        }

        /// <summary>
        /// Resets the public fields first, so any failure below leaves them at defaults with the
        /// date set to server time.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;
            ClearPublicVariables(GetValueByID);

            // Returns false here without logging an error.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName)) return false;

            // Index 0 is the editable header, 1 the view row for display names, 2 the persons view
            // callers edit, 3 the persons table that gets saved.
            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[4];
            WorkingDataTable = new DataTable[4];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // Get, GetByID and Delete all pass true, so the header read is always limited to _ID.
            if (GetValueByID)
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableName = ViewName;
            // Example: with _ID 42 each WHERE here reads "WHERE OA_DocumentsID = 42".
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            MySaveDataToDatabase[2].TableName = "ViewOA_DocumentLinkedPersons";
            MySaveDataToDatabase[2].ID_FieldName = "OA_DocumentLinkedPersonsID";
            MySaveDataToDatabase[2].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[2].ORDERBY_String = "[SequenceNumber]";
            // The persons view is read-only; its edits reach the database only through table 3 in
            // Update.
            MySaveDataToDatabase[2].TableIsNotForUpdate = true;

            MySaveDataToDatabase[3].TableName = "OA_DocumentLinkedPersons";
            MySaveDataToDatabase[3].ID_FieldName = "OA_DocumentLinkedPersonsID";
            MySaveDataToDatabase[3].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[3].ORDERBY_String = "[SequenceNumber]";
            MySaveDataToDatabase[3].ViewForPermission = "ViewOA_DocumentLinkedPersons";


            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }
            else
            {
                DataTable_ = WorkingDataTable[0];

                PersonsView = WorkingDataTable[2];
                PersonsDataTable = WorkingDataTable[3];

                // Handlers go on the view because callers edit it; PersonsDataTable is only
                // refilled from it at Update.
                PersonsView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
                PersonsView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);
                PersonsView.RowDeleted += new DataRowChangeEventHandler(OnRowDelete);

                // An update or delete needs an existing header row; a missing one returns false,
                // with an error logged only when pIgnoreError is false.
                if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
                {
                    if (!pIgnoreError) ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID , "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                    return false;
                }

                // Values are trimmed; null dates keep the server-time defaults set by
                // ClearPublicVariables.
                if (DataTable_.Rows.Count > 0)
                {
                    _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                    if (!DBNull.Value.Equals(DataTable_.Rows[0]["Date"]))
                    {
                        Date = MyORIS_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["Date"], true);
                    }

                    if (!DBNull.Value.Equals(DataTable_.Rows[0]["TermOfValidityFrom"]))
                    {
                        TermOfValidityFrom = MyORIS_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["TermOfValidityFrom"], true);
                    }

                    if (!DBNull.Value.Equals(DataTable_.Rows[0]["TermOfValidityTo"]))
                    {
                        TermOfValidityTo = MyORIS_Tools.GetDateTimeValue((DateTime)DataTable_.Rows[0]["TermOfValidityTo"], true);
                    }


                    Comment = MyORIS_Tools.GetStringValue(DataTable_.Rows[0]["Comment"].ToString().Trim()); 

                    Number = MyORIS_Tools.GetStringValue(DataTable_.Rows[0]["Number"].ToString().Trim());
                    Subject = MyORIS_Tools.GetStringValue(DataTable_.Rows[0]["Subject"].ToString().Trim());
                    Description = MyORIS_Tools.GetStringValue(DataTable_.Rows[0]["Description"].ToString().Trim());
                    // The private fields are set directly, bypassing the setters' lookup queries;
                    // the type name comes from the view's "Document type" column and stays "" if
                    // the view row is missing.
                    _OA_DocumentTypesID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_DocumentTypesID"].ToString().Trim()); if (WorkingDataTable[1].Rows.Count != 0) _DocumentType = MyORIS_Tools.GetStringValue(WorkingDataTable[1].Rows[0]["Document type"].ToString());
                }
            }

            return true;
        }


        /// <summary>
        /// Starts a new record on pActiveDataBase; call Update afterwards to insert it.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties(true);
        }

        private void ClearPublicVariables(bool GetValueByID)
        {
            Comment = "";

            // Goes through the property setter with 0, which clears the type name too without a
            // query.
            OA_DocumentTypesID = 0;
            // Needs ActiveDatabase set; both validity dates then start equal to this server time.
            Date = MyTools.GetServerDateTime(ActiveDatabase);

            Number = "";
            Subject = "";
            Description = "";

            TermOfValidityFrom = Date;
            TermOfValidityTo = Date;
        }

        /// <summary>
        /// Resets the fields, sets _ID to 0 and loads the four tables with WHERE ID = 0 so they
        /// carry the schema for a new record.
        /// </summary>
        private bool PrepareNewProperties(bool GetByID)
        {
                UpdateAction = ActionTypeENUM.ActionType_Insert;
                ClearPublicVariables(GetByID);
                // Must precede the descriptors, because the persons WHERE clauses below read _ID.
                _ID = 0;

                MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[4];
                WorkingDataTable = new DataTable[4];

                MySaveDataToDatabase[0].TableName = TableName;
                MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
                MySaveDataToDatabase[0].ViewForPermission = ViewName;

                MySaveDataToDatabase[1].TableName = ViewName;
                MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " = 0";
                MySaveDataToDatabase[1].TableIsNotForUpdate = true;

                MySaveDataToDatabase[2].TableName = "ViewOA_DocumentLinkedPersons";
                MySaveDataToDatabase[2].ID_FieldName = "OA_DocumentLinkedPersonsID";
                MySaveDataToDatabase[2].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
                MySaveDataToDatabase[2].ORDERBY_String = "[SequenceNumber]";
                MySaveDataToDatabase[2].TableIsNotForUpdate = true;

                MySaveDataToDatabase[3].TableName = "OA_DocumentLinkedPersons";
                MySaveDataToDatabase[3].ID_FieldName = "OA_DocumentLinkedPersonsID";
                MySaveDataToDatabase[3].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
                MySaveDataToDatabase[3].ORDERBY_String = "[SequenceNumber]";
                MySaveDataToDatabase[3].ViewForPermission = "ViewOA_DocumentLinkedPersons";

                if (!MyORIS_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
                {
                    ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor");
                    return false;
                }
                else
                {
                    // Same table mapping and handler wiring as GetProperties, so edits to a new
                    // record's persons are handled the same way.
                    DataTable_ = WorkingDataTable[0];

                    PersonsView = WorkingDataTable[2];
                    PersonsDataTable = WorkingDataTable[3];

                    PersonsView.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
                    PersonsView.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);
                    PersonsView.RowDeleted += new DataRowChangeEventHandler(OnRowDelete);
                }

            return true;
        }

        /// <summary>
        /// Leaves ResetingFlag false whenever a new row is created in the persons view.
        /// </summary>
        private void OnTableNewRow(object sender, DataTableNewRowEventArgs args)
        {
            ResetingFlag = true;
            ResetingFlag = false;
        }

        private void OnRowDelete(object sender, DataRowChangeEventArgs args)
        {

        }

        /// <summary>
        /// The Set methods write other columns of the same row, which raises this event again;
        /// ResetingFlag is then true, so those nested calls return at once.
        /// </summary>
        private void OnColumnChanging(object sender, DataColumnChangeEventArgs args)
        {
            if (ResetingFlag) return;
            try
            {
                switch (args.Column.ColumnName)
                {
                    case "OA_DebitorCreditorID":
                        // On failure ProposedValue becomes the row's current value, read after the
                        // Set method ran; an unknown ID clears the row first, so the column ends
                        // up 0.
                        if (!SetOA_DebitorCreditorID(args.ProposedValue.ToString(), args.Row)) { args.ProposedValue = args.Row[args.Column.ColumnName]; ResetingFlag = true; }
                        ResetingFlag = true;
                        break;

                    case "Identity number":
                        // A failed identity-number lookup leaves the row unchanged, so the
                        // previous value is restored.
                        if (!SetCode(args.ProposedValue.ToString(), args.Row)) { args.ProposedValue = args.Row[args.Column.ColumnName]; ResetingFlag = true; }
                        ResetingFlag = true;
                        break;

                    case "Clock number":
                        if (!SetClockNumber(args.ProposedValue.ToString(), args.Row)) { args.ProposedValue = args.Row[args.Column.ColumnName]; ResetingFlag = true; }
                        ResetingFlag = true;
                        break;

                    default:
                        break;
                }
            }
            catch { }
            // Cleared after every event so the next edit by the caller is processed again.
            ResetingFlag = false;
        }

        /// <summary>
        /// Sets the flag before writing so its own writes to the row do not re-enter
        /// OnColumnChanging.
        /// </summary>
        private bool SetOA_DebitorCreditorID(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;

            // "0" or an empty value clears the person's four columns and counts as success.
            if (NewValue == "0" || NewValue == "")
            {
                CurrentRow["OA_DebitorCreditorID"] = 0;
                CurrentRow["Name"] = "";
                CurrentRow["Identity number"] = "";
                CurrentRow["Clock number"] = "";
                return true;
            }

            // int.Parse throws on non-numeric text; the exception reaches OnColumnChanging's
            // catch.
            if (MyDebitorCreditor.GetByID(int.Parse(NewValue), ActiveDatabase, true))
            {
                CurrentRow["OA_DebitorCreditorID"] = MyDebitorCreditor.ID;
                CurrentRow["Name"] = MyDebitorCreditor.Name;
                CurrentRow["Identity number"] = MyDebitorCreditor.Code;
                CurrentRow["Clock number"] = MyDebitorCreditor.ClockNumber;
            }
            else
            {
                // An ID that cannot be loaded clears the row and returns false, which makes the
                // caller log nothing but keep the cleared value.
                CurrentRow["OA_DebitorCreditorID"] = 0;
                CurrentRow["Name"] = "";
                CurrentRow["Identity number"] = "";
                CurrentRow["Clock number"] = "";

                return false;
            }

            return true;
        }

        /// <summary>
        /// Finds the person by code and fills the row through SetOA_DebitorCreditorID; an empty
        /// value is accepted without touching the other columns.
        /// </summary>
        private bool SetCode(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;

            if (NewValue == "")
            {
                return true;
            }

            // Quotes are doubled for the N'' literal; an empty result is treated as not found.
            string OA_DebitorCreditorID = MyORIS_Tools.GetValue("OA_DebitorCreditorID", "OA_DebitorCreditor", "Code =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (OA_DebitorCreditorID == "")
            {
                // not found
                ActiveDatabase.ErrorAdd(51111, "", "[" + NewValue + "] " + "<T>Record is not in table or user have no permissions to read this record.</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetItem", "JaldaDor");
                return false;
            }

            // Delegates so every column of the person is filled the same way as for a typed ID.
            return SetOA_DebitorCreditorID(OA_DebitorCreditorID, CurrentRow);
        }

        /// <summary>
        /// Same steps as SetCode, matching on the ClockNumber column.
        /// </summary>
        private bool SetClockNumber(string NewValue, DataRow CurrentRow)
        {
            ResetingFlag = true;

            if (NewValue == "")
            {
                return true;
            }

            string OA_DebitorCreditorID = MyORIS_Tools.GetValue("OA_DebitorCreditorID", "OA_DebitorCreditor", "ClockNumber =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (OA_DebitorCreditorID == "")
            {
                // not found
                ActiveDatabase.ErrorAdd(51111, "", "[" + NewValue + "] " + "<T>Record is not in table or user have no permissions to read this record.</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "SetItem", "JaldaDor");
                return false;
            }

            return SetOA_DebitorCreditorID(OA_DebitorCreditorID, CurrentRow);
        }

        /// <summary>
        /// Copies the public fields into header row 0, so a row must already exist in DataTable_.
        /// </summary>
        private void SetProperties()
        {
            DataTable_.Rows[0]["Date"] = Date;
            DataTable_.Rows[0]["TermOfValidityFrom"] = TermOfValidityFrom;
            DataTable_.Rows[0]["TermOfValidityTo"] = TermOfValidityTo;
            DataTable_.Rows[0]["Comment"] = Comment;

            // A type ID of 0 is stored as NULL rather than 0.
            if (_OA_DocumentTypesID == 0) DataTable_.Rows[0]["OA_DocumentTypesID"] = DBNull.Value;
            else DataTable_.Rows[0]["OA_DocumentTypesID"] = _OA_DocumentTypesID;
            DataTable_.Rows[0]["Number"] = Number;
            DataTable_.Rows[0]["Subject"] = Subject;

            // Description must not be null, as Trim is called on it; blank text becomes NULL,
            // while Number and Subject are stored even when empty.
            DataTable_.Rows[0]["Description"] = Description;
            if (Description.Trim() == "")
            {
                DataTable_.Rows[0]["Description"] = DBNull.Value;
            }
            else
            {
                DataTable_.Rows[0]["Description"] = Description;
            }
        }

        /// <summary>
        /// Writes the fields into the row before the license and permission checks, so the row is
        /// changed in memory even when false is returned.
        /// </summary>
        public bool Update()
        {
            SetProperties();

            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");
                return false;
            }

            // The permission check may fill the header descriptor's PermissionWHERE_String through
            // its ref parameter.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)) return false;

            // The persons table is rebuilt from the view before the transaction starts.
            Fill_DocumentLinkedPersonsDataTable("OA_DocumentLinkedPersonsID");

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // Header and persons are saved together; _ID is passed by reference to the save
            // routine.
            bool IsSuccessfulExecute = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Comment", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);
            if (!IsSuccessfulExecute)
            {
                // Rollback precedes logging; RecordVisualizer prefixes the message with the
                // record's ID and comment.
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Update", "MelroRo");
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // After an insert this picks up the key written into the header row by the save.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return true;
        }

        //Copies the linked persons from the view table into the table that is saved
        public void Fill_DocumentLinkedPersonsDataTable(string RelTableIdFieldName)
        {
            DataRow MyDataRow;

            // Walks backwards so indexes stay valid when Delete removes added rows outright.
            // Example: table IDs {3,5} and view IDs {3,0} delete 5, update 3 and add a new row for
            // the 0.
            for (int i = PersonsDataTable.Rows.Count - 1; i >= 0; i--)
            {
                // Rows without an ID, or whose ID no longer appears in the view, are deleted.
                if (MyORIS_Tools.GetIntValue(PersonsDataTable.Rows[i][RelTableIdFieldName].ToString()) == 0)
                {
                    PersonsDataTable.Rows[i].Delete();
                }
                else
                {
                    if (MyORIS_Tools.FindInDataTable(PersonsView, RelTableIdFieldName, PersonsDataTable.Rows[i][RelTableIdFieldName].ToString(), 0, false) == -1)
                    {
                        PersonsDataTable.Rows[i].Delete();
                    }
                }
            }
            // Commits the deletions, removing rows marked deleted so the lookups below see only
            // the rows that stay.
            PersonsDataTable.AcceptChanges();

            bool AddItem = false;

            int Index;

            for (int i = 0; i < PersonsView.Rows.Count; i++)
            {
                AddItem = false;

                Index = -1;
                // View rows with an ID of 0 or less skip the lookup and are always added as new
                // rows.
                if (MyORIS_Tools.GetIntValue(PersonsView.Rows[i][RelTableIdFieldName].ToString()) > 0) 
                    Index = MyORIS_Tools.FindInDataTable(PersonsDataTable, RelTableIdFieldName, PersonsView.Rows[i][RelTableIdFieldName].ToString(), 0, false);

                if (Index == -1) 
                    AddItem = true;

                if (AddItem) {MyDataRow = PersonsDataTable.NewRow();}
                else { MyDataRow = PersonsDataTable.Rows[Index]; }

                // Only OA_DebitorCreditorID is copied from the view; 0 is stored as NULL.
                if (MyORIS_Tools.GetIntValue(PersonsView.Rows[i]["OA_DebitorCreditorID"].ToString()) == 0)
                {
                    MyDataRow["OA_DebitorCreditorID"] = DBNull.Value;
                }
                else
                {
                    MyDataRow["OA_DebitorCreditorID"] = PersonsView.Rows[i]["OA_DebitorCreditorID"];
                }

                if (AddItem) { PersonsDataTable.Rows.Add(MyDataRow); }
            }

            // Marks every row, new ones included, as unchanged before the save routine receives
            // the table.
            PersonsDataTable.AcceptChanges();
        }


        /// <summary>
        /// Checks the license before loading, then loads the record as a delete, so a missing
        /// record returns false before anything is removed.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");
                return false;
            }

            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError)) return false;

            return RealDelete();
        }

        private bool RealDelete()
        {
            UpdateAction = ActionTypeENUM.ActionType_Delete;

            // Both the header and the linked persons must pass the delete permission check before
            // the transaction starts.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_)) return false;
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_DocumentLinkedPersons", "OA_DocumentLinkedPersons", ref MySaveDataToDatabase[2].PermissionWHERE_String, PersonsDataTable)) return false;

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // Header and persons are removed in one save call inside the transaction, which is
            // rolled back if it fails.
            bool IsSuccessfulExecute = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);
            if (!IsSuccessfulExecute)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "RealDelete", "MelroRo");
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return true;
        }

        /// <summary>
        /// Example: ID 42 with comment "draft" gives "OA_DocumentsID=42 [draft]\n", used to prefix
        /// error texts.
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + " [" + Comment + "]\n";
        }

        /// <summary>
        /// Read-only; Get, GetByID, Delete, AddNew and Update change it.
        /// </summary>
        public int ID
        {
            get { return _ID; }
        }

    }

}
