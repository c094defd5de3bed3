/*
 * Loads, edits, saves and deletes calendar records through ORIS_Tools descriptor arrays. Each
 * descriptor names one table or view, its key field and its WHERE clause, and is paired with a
 * DataTable slot filled by the read. A calendar is one main row plus dedicated-day rows and a
 * week-working-days row. List reads (ListFillData, then ListRefresh) fill WorkingDataTableForList
 * and, on request, ListDataSet. Single-record reads (Get, GetByID, AddNew) fill WorkingDataTable
 * and expose the public View tables for editing; Update must follow one of them, and every entry
 * method sets ActiveDatabase, which supplies connections, transactions and the error log.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Data.SqlClient;
using GalmeBex;
using System.Runtime.InteropServices;
using System.Data.SqlServerCe;

namespace OA_BusinessObject
{
    [ComVisible(true)]
    public class Calendars : IDisposable
    {
        /// <summary>
        /// Set by every public entry method; all later reads and saves use its connections,
        /// transactions, timeout and error list.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Chosen by the last read: Update after Get or GetByID, Insert after AddNew, Delete inside
        /// Delete. Update and Delete pass it on to the permission check and the save.
        /// </summary>
        public ActionTypeENUM UpdateAction;
        /// <summary>
        /// Built only by ListRefresh when related tables were requested; it holds copies of the
        /// three list tables.
        /// </summary>
        public DataSet ListDataSet;
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Main-table rows of the loaded calendar; SetProperties writes Name into row 0 and Update
        /// reads the saved ID back from it.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        /// <summary>
        /// Dedicated-day rows as saved. Fill_CalendarsDedicatedDaysDataTable rebuilds them from
        /// ViewCalendarsDedicatedDays.
        /// </summary>
        private DataTable CalendarsDedicatedDays = new DataTable();
        private DataTable CalendarsWeekWorkingDays = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();
        /// <summary>
        /// Editable dedicated-day rows read from the view. The Date handler is attached here, and
        /// its rows are copied into CalendarsDedicatedDays before a save.
        /// </summary>
        public DataTable ViewCalendarsDedicatedDays = new DataTable();
        /// <summary>
        /// Separate copy of CalendarsWeekWorkingDays, so edits to WorkingDays reach the saved table
        /// only through Fill_CalendarsWeekWorkingDaysDataTable.
        /// </summary>
        public DataTable ViewCalendarsWeekWorkingDays = new DataTable();

        public string ViewName = "ViewOA_Calendars";
        public string TableName = "OA_Calendars";
        public string IDFieldName = "OA_CalendarsID";
        private int _ID;
        private string _Name;
        /// <summary>
        /// Descriptors for list reads; index 0 is the view, 1 and 2 are the related tables. The
        /// array is null until ListFillData runs.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        /// <summary>
        /// Filled by ReadDataFromDatabase in the same order as MySaveDataToDatabaseForList.
        /// </summary>
        private DataTable[] WorkingDataTableForList;
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        /// <summary>
        /// Four descriptors for a single record: main table, dedicated days, dedicated-days view
        /// and week working days. WorkingDataTable receives the tables in the same order, and the
        /// same arrays are handed to the save.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        /// <summary>
        /// While true, OnColumnChanging returns at once, so values are not normalised again while
        /// the flag is set.
        /// </summary>
        private bool SecondSetValue = false;
        /// <summary>
        /// Filled in by DB_BeginTransaction and handed unchanged to the matching commit or rollback
        /// call.
        /// </summary>
        private bool IsExternalDBTransaction = false;

        // Public calling methods and properties
        // =====================================

        // Dispose object
        // --------------
        public void Dispose()
        {
            // Releases the tables and the tools object, then skips finalization for this instance.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // Called with false, nothing is released.
            if (!disposing) return;
            WorkingDataTableForList = null;
            WorkingDataTable = null;
            DataTableForCheckProps = null;
            DataTable_ = null;
            MyORIS_Tools.Dispose();
        }

        // List reading
        // -----------

        // Retrieves from specific table certain number of rows that will be shown on the list.
        // Parameteres:
        //              ActiveDatabase              - active database object
        //              SELECT_TOP_RecordsCount     - how many rows will be retrieved
        //              Filter_String               - filter string
        //              SORT_String                 - sorting string
        //              PageNumber                  - if only part of retrieved data will be used, you can specify PageSize and Page number
        //              GetRelatedTableInfo         - if filling other than main view will be also filled, set to true

        public int PageCount
        {
            get
            {
                // Read only after ListFillData; before that the descriptor array is null and this
                // getter throws NullReferenceException. The value comes from the view's descriptor
                // filled by the last list read.
                if (MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].PageCount;
                return 0;
            }
        }
        public int RowCount
        {
            get
            {
                // Has the same precondition as PageCount and also reads descriptor 0.
                if (MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].RowCount;
                return 0;
            }
        }
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            // Reads the view alone, without related tables. On failure the returned table may be
            // empty, because ListRefresh hands back whatever the empty fallback read produced.
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return ListDataTable;
        }
        public bool ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0, bool GetRelatedTableInfo = false)
        {
            // Rebuilds the descriptors on each call: one slot, or three when related tables are
            // wanted. Any earlier list state is discarded.
            ActiveDatabase = pActiveDatabase;

            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[3];
                WorkingDataTableForList = new DataTable[3];
            }
            else
            {
                MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
                WorkingDataTableForList = new DataTable[1];
            }

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            // Provisional only; ListRefresh replaces it with the permission-filtered clause built
            // from Filter_String.
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            if (GetRelatedTableInfo)
            {
                MySaveDataToDatabaseForList[1].TableName = "OA_CalendarsDedicatedDays";
                MySaveDataToDatabaseForList[1].ID_FieldName = "OA_CalendarsDedicatedDaysID";
                // Related tables are read for display only and are never written back from a list.
                MySaveDataToDatabaseForList[1].TableIsNotForUpdate = true;

                MySaveDataToDatabaseForList[2].TableName = "OA_CalendarsWeekWorkingDays";
                MySaveDataToDatabaseForList[2].ID_FieldName = "OA_CalendarsWeekWorkingDaysID";
                MySaveDataToDatabaseForList[2].TableIsNotForUpdate = true;
            }
            // Filter_String and SORT_String are passed again because ListRefresh rebuilds WHERE
            // and ORDER BY on every refresh.
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, GetRelatedTableInfo);
        }
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, bool GetRelatedTableInfo = false)
        {
            // Needs ListFillData first, so that ActiveDatabase and the descriptor array are set.
            // Calling it again repeats the same read with a new sort or filter.
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                // The always-false condition returns no rows but still yields the view's column
                // structure.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // Merges the caller's filter with the user's row permissions for the view.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            }
            if (GetRelatedTableInfo)
            {
                // SQL Server Compact has no views, so the view's SELECT text is read from OA_Views
                // and inlined as a derived table aliased with the view name.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    string viewDeclaration = MyORIS_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);

                    // Limits each related table to calendars that pass the main list filter. If
                    // the list filter is "WHERE Active=1", both related reads keep only IDs the
                    // filtered view returns.
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM (" + viewDeclaration + ") AS " + ViewName + " " + MyORIS_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                    MySaveDataToDatabaseForList[2].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM (" + viewDeclaration + ") AS " + ViewName + " " + MyORIS_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";

                }
                else
                {
                    MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName + " " + MyORIS_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                    MySaveDataToDatabaseForList[2].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName + " " + MyORIS_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")";
                }

                // Orders related rows by calendar ID so rows of one calendar stay grouped.
                MySaveDataToDatabaseForList[1].ORDERBY_String = MyORIS_Tools.GlueORDERBY(IDFieldName);
                MySaveDataToDatabaseForList[2].ORDERBY_String = MyORIS_Tools.GlueORDERBY(IDFieldName);
            }

            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                                                                    ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // Logs the failed read, then repeats it with the always-false filter and no sort
                // to obtain an empty table with the right columns.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);

                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                                                                                    ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                // The fallback read can fail too and leave the slot unusable; the assignment is
                // then skipped and the caller's table is left unchanged.
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { }
                return false;
            }
            // The caller gets the same table object held in slot 0, not a copy.
            ListDataTable = WorkingDataTableForList[0];
            if (GetRelatedTableInfo)
            {
                fillAdditionalFields(ref ListDataTable);
            }
            return true;
        }
        private void fillAdditionalFields(ref DataTable ListDataTable)
        {
            // A new DataSet replaces any earlier one on every related-table refresh.
            ListDataSet = new DataSet();

            //      Rename original tables
            WorkingDataTableForList[0].TableName = "Calendar";
            // Renaming slot 0 also renames the table the caller received, because both refer to
            // the same object.
            WorkingDataTableForList[1].TableName = "CalendarsDedicatedDays";
            WorkingDataTableForList[2].TableName = "CalendarsWeekWorkingDays";

            //      Add changet tables
            ListDataSet.Tables.Add(WorkingDataTableForList[0].Copy());
            // Copies are added because a DataTable can belong to only one DataSet, and the working
            // tables stay independent of it.
            ListDataSet.Tables.Add(WorkingDataTableForList[1].Copy());
            ListDataSet.Tables.Add(WorkingDataTableForList[2].Copy());

        }
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            // Refreshes one row of a list table from the view, keyed on this class's IDFieldName
            // and the given ID value.
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        // Existing property initializing
        // ------------------------------
        public bool Get(string pName, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // Lookup by name: ClearPublicVariables resets _ID and the name is matched in SQL. On
            // success _ID and _Name are reloaded from the row found.
            _Name = pName;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, false, pIgnoreError);
        }
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            // Lookup by ID: the name is cleared first and refilled from the row read.
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetInfoByID, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;

            ClearPublicVariables(GetInfoByID);

            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                return false;
            }

            // Doubles single quotes before the name is put into SQL literals, so Q'1 becomes
            // N'Q''1'. A null name is treated as empty.
            string SafeName = (_Name ?? "").Replace("'", "''");

            // Main and supporting table names and identificator field
            // -------------------------------------------------------
            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[4];
            WorkingDataTable = new DataTable[4];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            if (GetInfoByID)
            {
                // _ID is an int, so the number is placed in the SQL text without quoting.
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                // An empty name matches only rows whose Name is empty.
                MySaveDataToDatabase[0].WHERE_String = "WHERE [Name]=N'" + SafeName + "'";
            }
            // Lets the read and the later permission check use the view's permission rules for the
            // main table.
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableName = "OA_CalendarsDedicatedDays";
            MySaveDataToDatabase[1].ID_FieldName = "OA_CalendarsDedicatedDaysID";
            if (GetInfoByID)
            {
                MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                // By name, child rows are chosen through a subquery that finds the calendar IDs
                // carrying that name.
                MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + TableName + " WHERE [Name]=N'" + SafeName + "')";
            }

            MySaveDataToDatabase[2].TableName = "ViewOA_CalendarsDedicatedDays";
            MySaveDataToDatabase[2].ID_FieldName = "OA_CalendarsDedicatedDaysID";
            if (GetInfoByID)
            {
                MySaveDataToDatabase[2].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                MySaveDataToDatabase[2].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + TableName + " WHERE [Name]=N'" + SafeName + "')";
            }
            // The view slot is for display only and is not saved; slot 1 is the table that is
            // saved.
            MySaveDataToDatabase[2].TableIsNotForUpdate = true;

            MySaveDataToDatabase[3].TableName = "OA_CalendarsWeekWorkingDays";
            MySaveDataToDatabase[3].ID_FieldName = "OA_CalendarsWeekWorkingDaysID";
            if (GetInfoByID)
            {
                MySaveDataToDatabase[3].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            }
            else
            {
                MySaveDataToDatabase[3].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + TableName + " WHERE [Name]=N'" + SafeName + "')";
            }


            // Read data from database
            // -----------------------
            if (!MyORIS_Tools.ReadDataFromDatabase((int)ActionTypeENUM.ActionType_Update, MySaveDataToDatabase, WorkingDataTable,
                                    ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }
            // The slot order fixed above decides which table is which here, so the descriptor
            // layout and these assignments must change together.
            DataTable_ = WorkingDataTable[0];
            CalendarsDedicatedDays = WorkingDataTable[1];
            ViewCalendarsDedicatedDays = WorkingDataTable[2];
            CalendarsWeekWorkingDays = WorkingDataTable[3];
            // Copy rather than reference, so WorkingDays edits stay out of the saved table until
            // Fill_CalendarsWeekWorkingDaysDataTable copies them over.
            ViewCalendarsWeekWorkingDays = CalendarsWeekWorkingDays.Copy();

            // Handlers go on the freshly read view table; every read makes new tables, so each
            // load attaches them once.
            ViewCalendarsDedicatedDays.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
            ViewCalendarsDedicatedDays.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);

            if (UpdateAction != ActionTypeENUM.ActionType_Insert)
            {
                // An empty result for an existing record means the ID or name was not found. Error
                // 51051 is logged only when pIgnoreError is false.
                if (DataTable_.Rows.Count == 0)
                {
                    if (!pIgnoreError)
                    {
                        ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error,
                            Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                    }
                    return false;
                }
            }
            // Reloads ID and name from the stored row, so a name lookup also yields the ID.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
            _Name = DataTable_.Rows[0]["Name"].ToString().Trim();
            return true;
        }

        // New element initializing
        // ------------------------
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            // Prepares empty tables for a new calendar; Update then inserts it.
            return PrepareNewProperties(true);
        }

        private void ClearPublicVariables(bool GetValueByID)
        {
            // When we reads value by ID, we need to clear those variables that will contain new values 
            // which we get from database. we clear new values, because when function was started, it still may contain values from previous function call.
            if (GetValueByID)
            {
                // Goes through the Name setter, which strips line breaks; an empty string passes
                // through unchanged.
                Name = "";
            }
            else
            {
                _ID = 0;
            }
        }

        private bool PrepareNewProperties(bool GetAccountInfoByID)
        {
            UpdateAction = ActionTypeENUM.ActionType_Insert;
            // Clears Name only; _ID keeps its previous value until Update assigns the saved one.
            ClearPublicVariables(true);

            // Main and supporting table names and identificator field
            // -------------------------------------------------------
            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[4];
            WorkingDataTable = new DataTable[4];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // ID 0 is used to read the table structures with no existing rows.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableName = "OA_CalendarsDedicatedDays";
            MySaveDataToDatabase[1].ID_FieldName = "OA_CalendarsDedicatedDaysID";
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " = 0";

            MySaveDataToDatabase[2].TableName = "ViewOA_CalendarsDedicatedDays";
            MySaveDataToDatabase[2].ID_FieldName = "OA_CalendarsDedicatedDaysID";
            MySaveDataToDatabase[2].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[2].TableIsNotForUpdate = true;

            MySaveDataToDatabase[3].TableName = "OA_CalendarsWeekWorkingDays";
            MySaveDataToDatabase[3].ID_FieldName = "OA_CalendarsWeekWorkingDaysID";
            MySaveDataToDatabase[3].WHERE_String = "WHERE " + IDFieldName + " = 0";


            // Read data from database
            // -----------------------
            if (!MyORIS_Tools.ReadDataFromDatabase((int)UpdateAction, MySaveDataToDatabase, WorkingDataTable,
                                    ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return false;
            }
            DataTable_ = WorkingDataTable[0];
            CalendarsDedicatedDays = WorkingDataTable[1];
            ViewCalendarsDedicatedDays = WorkingDataTable[2];
            CalendarsWeekWorkingDays = WorkingDataTable[3];
            // Same layout and handler setup as GetProperties, so the edit and save steps work the
            // same for new and existing calendars.
            ViewCalendarsWeekWorkingDays = CalendarsWeekWorkingDays.Copy();

            ViewCalendarsDedicatedDays.TableNewRow += new DataTableNewRowEventHandler(OnTableNewRow);
            ViewCalendarsDedicatedDays.ColumnChanging += new DataColumnChangeEventHandler(OnColumnChanging);

            return true;
        }
        private void OnTableNewRow(object sender, DataTableNewRowEventArgs args)
        {
            SecondSetValue = true;
            SecondSetValue = false;
        }
        private void OnColumnChanging(object sender, DataColumnChangeEventArgs args)
        {
            // Skips normalising while the flag is set, for example during the second assignment of
            // a value this handler just produced.
            if (SecondSetValue)
            {
                return;
            }
            try
            {
                switch (args.Column.ColumnName)
                {
                    case "Date":
                        {
                            // Drops the time part: a proposed value with any time of day becomes
                            // midnight of the same day, so stored dates compare by day only.
                            DateTime TempDate2 = (DateTime)args.ProposedValue;
                            args.ProposedValue = new DateTime(TempDate2.Year, TempDate2.Month, TempDate2.Day);
                            SecondSetValue = true;
                            break;
                        }
                }
            }
            catch { }
            SecondSetValue = false;
        }

        // Set(Store) values into variables, before check and update
        // ----------------------------------------------------------

        private void SetProperties()
        {
            // Needs a row 0 in DataTable_, which Get, GetByID or AddNew prepare.
            DataTable_.Rows[0]["Name"] = Name;
        }

        // This functions ensures that all supporting table(s) will be in synchronizeation with main property window table, after all possible changes
        // 'RelTableIdFieldName'                        - This field name is used when we save main form data into related tables
        public void Fill_CalendarsDedicatedDaysDataTable(string RelTableIdFieldName)
        {
            // Example: saved rows with IDs 5 and 7 and view rows with IDs 7 and 0. Row 5 is
            // deleted, row 7 is updated from the view, and a new row is added for the view's ID-0
            // row.
            DataRow dataRow;
            int m = 0;

            //      Delete lines, which are unknown
            for (int i = CalendarsDedicatedDays.Rows.Count - 1; i >= 0; i--)
            {
                if (MyORIS_Tools.GetIntValue(CalendarsDedicatedDays.Rows[i][RelTableIdFieldName].ToString()) == 0)
                {
                    // Rows without a saved ID (0) are always dropped; they are rebuilt from the
                    // view below.
                    CalendarsDedicatedDays.Rows[i].Delete();
                }
                else
                {
                    if (MyORIS_Tools.FindInDataTable(ViewCalendarsDedicatedDays, RelTableIdFieldName, CalendarsDedicatedDays.Rows[i][RelTableIdFieldName].ToString(), 0, false) == -1)
                        CalendarsDedicatedDays.Rows[i].Delete();
                }
            }
            // Removes the rows marked deleted from the table and marks the rest unchanged.
            CalendarsDedicatedDays.AcceptChanges();

            bool NewRow = false;
            SecondSetValue = true;

            //      Start synchronization
            for (int i = 0; i < ViewCalendarsDedicatedDays.Rows.Count; i++)
            {

                NewRow = false;
                m = -1;

                // View rows with ID 0 or below are new and skip the lookup, so m stays -1.
                if (MyORIS_Tools.GetIntValue(ViewCalendarsDedicatedDays.Rows[i][RelTableIdFieldName].ToString()) > 0)
                    m = MyORIS_Tools.FindInDataTable(CalendarsDedicatedDays, RelTableIdFieldName, ViewCalendarsDedicatedDays.Rows[i][RelTableIdFieldName].ToString(), 0, false);

                if (m == -1)
                {
                    NewRow = true;
                }

                if (NewRow)
                    dataRow = CalendarsDedicatedDays.NewRow();
                else
                    dataRow = CalendarsDedicatedDays.Rows[m];

                // Only Date and Comment are copied; other columns of an existing saved row keep
                // their values.
                dataRow["Date"] = ViewCalendarsDedicatedDays.Rows[i]["Date"];
                dataRow["Comment"] = ViewCalendarsDedicatedDays.Rows[i]["Comment"];

                if (NewRow) CalendarsDedicatedDays.Rows.Add(dataRow);
            }
            CalendarsDedicatedDays.AcceptChanges();
            SecondSetValue = false;
        }

        public void Fill_CalendarsWeekWorkingDaysDataTable(string RelTableIdFieldName)
        {
            DataRow dataRow;

            for (int i = CalendarsWeekWorkingDays.Rows.Count - 1; i >= 0; i--)
            {
                // Drops unsaved rows (ID 0) so at most the stored row is left to update.
                if (MyORIS_Tools.GetIntValue(CalendarsWeekWorkingDays.Rows[i][RelTableIdFieldName].ToString()) == 0)
                    CalendarsWeekWorkingDays.Rows[i].Delete();

            }
            CalendarsWeekWorkingDays.AcceptChanges();
            SecondSetValue = true;

            // Makes sure the view copy has a row with a value from 1 to 127 before it is read
            // below.
            CheckWeekWorkingDays();

            if(CalendarsWeekWorkingDays.Rows.Count == 0)
            {
                dataRow = CalendarsWeekWorkingDays.NewRow();
                // With no stored row a new one is added; otherwise the first stored row is
                // overwritten, so only one value is kept.
                dataRow["WorkingDays"] = (WeekDays)byte.Parse(ViewCalendarsWeekWorkingDays.Rows[0]["WorkingDays"].ToString());
                CalendarsWeekWorkingDays.Rows.Add(dataRow);
            }
            else
            {
                int m = MyORIS_Tools.FindInDataTable(CalendarsWeekWorkingDays, RelTableIdFieldName, CalendarsWeekWorkingDays.Rows[0][RelTableIdFieldName].ToString(), 0, false);
                dataRow = CalendarsWeekWorkingDays.Rows[m];
                dataRow["WorkingDays"] = (WeekDays)byte.Parse(ViewCalendarsWeekWorkingDays.Rows[0]["WorkingDays"].ToString());
            }

            CalendarsWeekWorkingDays.AcceptChanges();
            SecondSetValue = false;
        }

        private void CheckWeekWorkingDays()
        {
            // Reading WorkingDays adds the default row when the edited table is empty.
            WeekDays currentDays = WorkingDays;
            if((byte)currentDays < 1 || (byte)currentDays > 127)
            {
                ViewCalendarsWeekWorkingDays.Rows[0]["WorkingDays"] = (WeekDays.Monday | WeekDays.Tuesday | WeekDays.Wednesday | WeekDays.Thursday | WeekDays.Friday);
            }
        }

        // Checking, updating and deleting data
        // ------------------------------------
        public bool Update()
        {
            // Order matters: the name goes into the row before the permission check, which
            // receives DataTable_. The child tables are synchronised only after the checks pass.
            SetProperties();

            // Action execution permission check
            // ---------------------------------
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            // Fails if any error is already logged on ActiveDatabase, including ones from earlier
            // calls.
            if (!CheckProperties(UpdateAction))
            {
                return false;
            }

            // Ensures that all supporting table(s) will be synchronized with main table, after all possible changes from view
            // ----------------------------------------------------------------------------------------------------------------
            Fill_CalendarsDedicatedDaysDataTable("OA_CalendarsDedicatedDaysID");
            Fill_CalendarsWeekWorkingDaysDataTable("OA_CalendarsWeekWorkingDaysID");

            // Save data to database
            // ---------------------
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // Saves the main row and the child tables; _ID is passed by ref. On failure the
            // transaction is rolled back and the error text starts with the record ID.
            bool Ok = MyORIS_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable,
                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            if (!Ok)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo", 0);
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            // Rereads the ID from the saved row, so after an insert ID returns the new key.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return true;
        }
        private string RecordVisualizer()
        {
            // Gives "OA_CalendarsID=12" plus a newline for ID 12; Update puts it before the error
            // description.
            return IDFieldName + "=" + _ID + "\n";
        }

        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            // Loads the record first, so a missing ID returns false before any write; error 51051
            // is logged only when pIgnoreError is false.
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError))
            {
                return false;
            }

            UpdateAction = ActionTypeENUM.ActionType_Delete;

            // Action execution permission check
            // ---------------------------------
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
            {
                return false;
            }

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // The same one-to-many save runs with the Delete action over the tables just loaded.
            bool Ok = MyORIS_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable,
                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            if (!Ok)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo", 0);

                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);


            return true;
        }

        // Integrity check
        // ---------------
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Fails whenever ActiveDatabase already holds a logged error.
            if (ActiveDatabase.IsError()) { return false; }
            return true;
        }

        public int ID
        {
            get { return _ID; }
        }

        public string Name
        {
            get { return _Name; }
            // Removes line breaks so the name stays on one line: "A" + newline + "B" becomes "AB".
            set { _Name = value.Replace(Environment.NewLine, ""); }
        }

        public WeekDays WorkingDays
        {
            get {
                // When the view table is empty, a Monday-to-Friday default row is added and
                // accepted so it is not pending. The default is added before the value is parsed.
                if (ViewCalendarsWeekWorkingDays.Rows.Count == 0)
                {
                    DataRow dataRow = ViewCalendarsWeekWorkingDays.NewRow();
                    dataRow["WorkingDays"] = WeekDays.Monday | WeekDays.Wednesday | WeekDays.Tuesday | WeekDays.Friday | WeekDays.Thursday;
                    ViewCalendarsWeekWorkingDays.Rows.Add(dataRow);
                    ViewCalendarsWeekWorkingDays.AcceptChanges();
                }

                return (WeekDays)byte.Parse(ViewCalendarsWeekWorkingDays.Rows[0]["WorkingDays"].ToString());
            }
            // Writes row 0 directly, so the table must already have a row; reading WorkingDays
            // first creates one. On an empty table Rows[0] throws IndexOutOfRangeException.
            set { ViewCalendarsWeekWorkingDays.Rows[0]["WorkingDays"] = value; }
        }
    }
}
