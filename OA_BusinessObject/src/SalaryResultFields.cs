/*
 * Loads, edits and deletes rows of OA_SalaryResultFields, where each row's Name matches a column
 * of OA_SalaryResults, and reads lists of them from ViewOA_SalaryResultFields. Every call goes
 * through one shared tools object and a DataBase object that carries the connections,
 * transactions, permissions and the error list. The list path is ListFillData, then ListRefresh,
 * which reads the view and adds a Type column taken from the column types of OA_SalaryResults. The
 * object path is Get or AddNew, which fill a working table and the public fields, then Update,
 * which writes them back in a transaction. Delete loads the record and then RealDelete removes it,
 * drops the matching OA_SalaryResults column and rebuilds that table's view definition, all in one
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Runtime.InteropServices;


namespace OA_BusinessObject
{
    /// <summary>
    /// Marked visible to COM, so its public fields, properties and methods can also be reached by
    /// COM clients.
    /// </summary>
    [ComVisible(true)]
    public class SalaryResultFields : IDisposable
    {
        #region "Global Private Variables"
        /// <summary>
        /// Shared by every database call in the class. Its ErrorNumber, ErrorDescription and
        /// ErrorCommand are read right after a failing call to build the error entry. It is
        /// disposed in Dispose.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        /// <summary>
        /// Set to Update or Delete by GetProperties, or to Insert by PrepareNewProperties. Update
        /// and RealDelete pass it to the permission check, and pass its integer value (an enum's
        /// GetHashCode) to the save call.
        /// </summary>
        public GalmeBex.ActionTypeENUM UpdateAction;
        /// <summary>
        /// Replaced by every public entry point. ListRefresh, Update and RealDelete use whichever
        /// DataBase was stored last.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Holds the record read by GetProperties or the layout read by PrepareNewProperties.
        /// SetProperties writes into its Rows[0].
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();
        /// <summary>
        /// Serves as the lookup key for ID-based Get and Delete, and is reloaded from the row after
        /// a read or a save.
        /// </summary>
        private int _ID;
        private string _Name;
        /// <summary>
        /// The public fields mirror the table columns of the same names and are reset by
        /// ClearPublicVariables before each load.
        /// </summary>
        public string Declaration;
        public bool EnablePrint;
        public int PrintSequenceNumber;
        #endregion

        #region "Variables that are needed for List data access"
        /// <summary>
        /// A one-element descriptor for list reads, created fresh by each ListFillData. PageCount,
        /// RowCount and ListRefresh all index element 0.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        #endregion

        #region "Variables that are needed for Object data access"
        /// <summary>
        /// Both adapters are passed by reference to the list read, so the tools object may set
        /// them.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        /// <summary>
        /// A one-element descriptor for single-record reads and saves. Its PermissionWHERE_String
        /// is passed by reference to the permission check.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        /// <summary>
        /// Passed by reference to DB_BeginTransaction and then handed to the matching commit or
        /// rollback, so both ends of a transaction see the same value.
        /// </summary>
        private bool IsExternalDBTransaction = false;
        #endregion

        #region "View Fields & Table - Properties"
        /// <summary>
        /// The view is used for list reads and permission lookups, and the table is used for
        /// single-record reads and saves.
        /// </summary>
        public string ViewName = "ViewOA_SalaryResultFields";
        public string TableName = "OA_SalaryResultFields";
        public string IDFieldName = "OA_SalaryResultFieldsID";

        public string Name
        {
            get { return _Name; }
            set
            {
                // Removes every Environment.NewLine sequence. For example, on Windows "Bon\r\nus"
                // becomes "Bonus", while a lone "\n" stays. A null value throws, because Replace
                // is called on it.
                _Name = value.Replace(Environment.NewLine, "");
            }
        }
        #endregion

        #region "Constructors and destructor"
        /// <summary>
        /// Follows the standard dispose pattern and suppresses finalization after the managed
        /// cleanup.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Drops the references to the working tables and disposes the shared tools object.
            // After this call the object cannot run further database calls.
            if (disposing)
            {
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                MyDORVOTRO_Tools.Dispose();
            }
        }
        #endregion

        #region "Needed for List data access"

        //Number of pages and Rows
        public int PageCount
        {
            get
            {
                // Reads the paging result stored on the list descriptor. The descriptor array
                // exists only after ListFillData, so reading this property earlier throws
                // NullReferenceException.
                if (MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].PageCount;
                else
                    return 0;
            }
        }

        public int RowCount
        {
            get
            {
                // Works the same way as PageCount, but returns the row count reported by the last
                // list read.
                if (MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].RowCount;
                else
                    return 0;
            }
        }
        /// <summary>
        /// Wraps ListFillData with a new table. The returned table is the one the list read
        /// produced, even when the read failed, so a false result cannot be seen from here.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            System.Data.DataTable ListDataTable = new DataTable();

            ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);

            return ListDataTable;
        }

        /// <summary>
        /// Stores the DataBase and builds a new list descriptor for the view, with the ID field,
        /// the TOP count, the filter and the page number. ListRefresh then sets the final WHERE and
        /// ORDER BY.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;
            MySaveDataToDatabaseForList = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            // With the default of 0 for both the TOP count and the page number, the descriptor
            // carries no row limit and no page from this method.
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;


            // The filter is handed on to ListRefresh, which builds the WHERE string from it again.
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);

        }
        /// <summary>
        /// Can be called again after ListFillData to re-read with a new filter or sort, keeping the
        /// same view, TOP count and page.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {

            //strint keresés
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;


            // Without read rights the WHERE becomes "1=2". That matches no row, so the caller gets
            // an empty table with the view's columns and no error is logged.
            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            else
                // jogosultság keresés hozzáadása
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);



            // Fills WorkingDataTableForList[0] from the view, using whichever connection and
            // transaction the DataBase holds.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // On failure the tools' error details are logged. The read is then repeated with
                // "1=2" and no ordering, so the caller still receives a table with the right
                // columns. Any exception while handing it over is swallowed, and the method
                // returns false.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");

                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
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

            // The caller's variable now refers to the same DataTable object as the working array
            // element.
            ListDataTable = WorkingDataTableForList[0];

            // Adds an empty string column, which the loop below fills with the SQL data type of
            // each field's column.
            ListDataTable.Columns.Add("Type", System.Type.GetType("System.String"));


            //Type lekérése
            DatabaseTools clsDatabaseTools = new DatabaseTools();
            // Gets the column list of OA_SalaryResults and looks up each row's Name in its
            // COLUMN_NAME. For example, a row named "Bonus" found at index 3 gets the DATA_TYPE of
            // column-list row 3. A row with no match (index -1) keeps a null Type.
            DataTable DataTableColumn_Type = clsDatabaseTools.DBTableColumnNames("OA_SalaryResults", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
            // If the column list can't be read, Type stays empty for every row, but the method
            // still returns true.
            if (DataTableColumn_Type != null)
            {
                int RowIndex;
                foreach (DataRow row in ListDataTable.Rows)
                {
                    RowIndex = MyDORVOTRO_Tools.FindInDataTable(DataTableColumn_Type, "COLUMN_NAME", row["Name"].ToString(), 0, false);
                    if (RowIndex != -1)
                        row["Type"] = DataTableColumn_Type.Rows[RowIndex]["DATA_TYPE"].ToString();
                }
            }
            // The helper is disposed at once, since it is needed only for this lookup.
            clsDatabaseTools.Dispose();
            clsDatabaseTools = null;

            return true;
        }
        /// <summary>
        /// Re-reads the record with the given ID into the given table, then recomputes Type for
        /// every row in it. The parameters ActiveDatabase and ViewName hide the fields of the same
        /// names, so the values passed in are used. The table must already have Name and Type
        /// columns.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            // The ID field name passed here is the class's IDFieldName field.
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            //Type lekérése
            DatabaseTools clsDatabaseTools = new DatabaseTools();
            // Same Type lookup as in ListRefresh, repeated because the refreshed row's Type has to
            // be filled again.
            DataTable DataTableColumn_Type = clsDatabaseTools.DBTableColumnNames("OA_SalaryResults", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
            if (DataTableColumn_Type != null)
            {
                int RowIndex;
                foreach (DataRow row in ListDataTable.Rows)
                {
                    RowIndex = MyDORVOTRO_Tools.FindInDataTable(DataTableColumn_Type, "COLUMN_NAME", row["Name"].ToString(), 0, false);
                    if (RowIndex != -1)
                        row["Type"] = DataTableColumn_Type.Rows[RowIndex]["DATA_TYPE"].ToString();
                }
            }
            clsDatabaseTools.Dispose();
            clsDatabaseTools = null;

        }

        #endregion

        #region "Needed for Object data access"
        /// <summary>
        /// Looks the record up by Name. The value goes through the Name setter, so line breaks are
        /// removed before the query is built.
        /// </summary>
        public bool Get(string pName, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            Name = pName;
            ActiveDatabase = pActiveDataBase;
            return GetProperties(GalmeBex.ActionTypeENUM.ActionType_Update, false, pIgnoreError);
        }

        /// <summary>
        /// Looks the record up by ID. It does exactly the same as GetByID.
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
        /// Resets the fields, checks read rights, and reads at most the one matching row of the
        /// table into DataTable_. It then copies that row into the fields. It returns false on
        /// missing rights, a read error, or no row found for Update or Delete.
        /// </summary>
        private bool GetProperties(GalmeBex.ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;

            // Keeps the lookup key and clears everything else. A load by ID keeps _ID and blanks
            // Name, and a load by name keeps Name and zeroes _ID.
            ClearPublicVariables(GetValueByID);

            //nincs jogosultsága az adattáblához akkor visszatérünk
            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
                return false;

            MySaveDataToDatabase = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            //WHERE Name=.......
            if (GetValueByID)
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            else
                MySaveDataToDatabase[0].WHERE_String = "WHERE [Name]=N'" + MyDORVOTRO_Tools.GetStringValue(Name).Replace("'", "''") + "'";

            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                // The read failure is always logged, whatever pIgnoreError says.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            DataTable_ = WorkingDataTable[0];

            // A missing row is an error only when updating or deleting. Error 51051 is logged only
            // when pIgnoreError is false, with the key used, such as "Name=Bonus", as its detail.
            if ((UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Insert) && (DataTable_.Rows.Count == 0))
            {
                if (!pIgnoreError)
                    ActiveDatabase.ErrorAdd(51051, "", (GetValueByID) ? IDFieldName + " = " + _ID : "Name=" + MyDORVOTRO_Tools.GetStringValue(Name), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            // Copies the first row into the fields, trimming the text values and converting ID,
            // EnablePrint and PrintSequenceNumber through the tools' converters.
            if (DataTable_.Rows.Count > 0)
            {
                _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());
                Name = DataTable_.Rows[0]["Name"].ToString().Trim();
                Declaration = DataTable_.Rows[0]["Declaration"].ToString().Trim();
                EnablePrint = MyDORVOTRO_Tools.GetBooleanValue(DataTable_.Rows[0]["EnablePrint"].ToString());
                PrintSequenceNumber = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0]["PrintSequenceNumber"].ToString());
            }

            return true;
        }

        /// <summary>
        /// Prepares a new record for Update. The fields are cleared, and the caller sets them
        /// before calling Update.
        /// </summary>
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            return PrepareNewProperties(true);
        }

        /// <summary>
        /// Clears everything except the key that the caller is about to search by.
        /// PrepareNewProperties passes true, so Name is cleared and _ID keeps its old value.
        /// </summary>
        private void ClearPublicVariables(bool GetValueByID)
        {
            if (GetValueByID)
                Name = "";
            else
                _ID = 0;

            Declaration = "";
            EnablePrint = false;
            PrintSequenceNumber = 0;
        }

        /// <summary>
        /// Switches to Insert and reads with an ID of 0. This way DataTable_ gets the table's
        /// column layout instead of an existing record, and Update can then save it.
        /// </summary>
        private bool PrepareNewProperties(bool GetByID)
        {
            UpdateAction = GalmeBex.ActionTypeENUM.ActionType_Insert;
            ClearPublicVariables(GetByID);

            MySaveDataToDatabase = new GalmeBex.DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "PrepareNewProperties", "JaldaDor");
                return false;
            }

            DataTable_ = WorkingDataTable[0];
            return true;
        }

        /// <summary>
        /// Copies the public fields into DataTable_.Rows[0], so Update must follow a Get or an
        /// AddNew that left a row there.
        /// </summary>
        private void SetProperties()
        {
            DataTable_.Rows[0]["Name"] = Name;
            DataTable_.Rows[0]["Declaration"] = Declaration;
            DataTable_.Rows[0]["EnablePrint"] = EnablePrint;

            // A sequence number of 0 is stored as NULL, so 0 means that no print position is set.
            if (PrintSequenceNumber == 0)
                DataTable_.Rows[0]["PrintSequenceNumber"] = DBNull.Value;
            else
                DataTable_.Rows[0]["PrintSequenceNumber"] = PrintSequenceNumber;
        }
        /// <summary>
        /// Requires an earlier Get or AddNew, which set up DataTable_, the descriptors and
        /// UpdateAction. The fields are copied into the row first, because the permission check
        /// receives DataTable_ with the new values.
        /// </summary>
        public bool Update()
        {
            SetProperties();

            //jogosultság ellenőrzése
            if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false)
                return false;

            // Fails whenever the shared DataBase already holds an error, so an earlier error on
            // that DataBase blocks the save.
            if (!CheckProperties(UpdateAction))
                return false;

            // Opens a transaction on the DataBase's connection. The save below runs inside it and
            // is committed or rolled back as a whole.
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            //******** START database transaction ********
            bool rezult = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);
            if (rezult == false)
            {
                // On failure the transaction is rolled back, and the error is logged with the
                // record's ID and Name put in front of the tools' description.
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "DBUpdateAction", "MelroRo");

                return false;
            }

            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            // After the commit, _ID is read back from the saved row, so after an insert ID shows
            // the key that the save stored in DataTable_.
            _ID = MyDORVOTRO_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return true;
        }



        //Törlés
        public bool Delete(string pCode, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            Name = pCode;

            ActiveDatabase = pActiveDataBase;

            if (!GetProperties(GalmeBex.ActionTypeENUM.ActionType_Delete, false, pIgnoreError))
                return false;

            return RealDelete();
        }

        /// <summary>
        /// Works the same way as the name-based Delete, but finds the record by ID.
        /// </summary>
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            if (!GetProperties(GalmeBex.ActionTypeENUM.ActionType_Delete, true, pIgnoreError))
                return false;

            return RealDelete();
        }

        /// <summary>
        /// Runs every delete step inside one transaction: the record, the same-named column of
        /// OA_SalaryResults (with "]" doubled in the name), its OA_ViewFields entry, and the stored
        /// and live ViewOA_SalaryResults definition. Each failing step sets rezult to false and the
        /// later steps still run. The final check then rolls everything back.
        /// </summary>
        private bool RealDelete()
        {
            UpdateAction = GalmeBex.ActionTypeENUM.ActionType_Delete;

            // The permission check gets the loaded row, so row-level delete rights can be tested
            // against it.
            if (ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_) == false)
                return false;

            // Every command after this one receives the DataBase's transaction objects, so a
            // rollback undoes the column drop and the view changes too.
            MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            //******** START database transaction ********
            //Az OA_SalaryResultFields táblából a rekord törlése
            bool rezult = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);

            //Az OA_SalaryResults-ban lévő "Nevű" mező törlése
            if (MyDORVOTRO_Tools.RunSQLCommand("ALTER TABLE [OA_SalaryResults] DROP COLUMN [" + Name.Replace("]", "]]") + "]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) == false)
                rezult = false;

            //Az OA_Views-from a "ViewOA_SalaryResults" sorot lekérem
            string OA_ViewsID = MyDORVOTRO_Tools.GetValue("SELECT [OA_ViewsID] FROM [OA_Views] WHERE ViewName = 'ViewOA_SalaryResults'",
                                                      ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                      ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            //Az OA_ViewFields-ből törlöm a "Nevű" nevű mezőt az adott OA_ViewsID-re
            if (MyDORVOTRO_Tools.RunSQLCommand("DELETE FROM [OA_ViewFields] WHERE Field = '" + Name.Replace("'", "''") + "' AND OA_ViewsID = " + OA_ViewsID,
                                                   ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                   ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog,
                                                   ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) == false)
                rezult = false;
            else
            {
                //Újra felépítjük a ViewSQL-t és frissítjük a táblát az új SQL-el. 
                //Módosítjuk az ViewOA_SalaryResults view-t.

                string ViewDaclaration = "";
                // Holds the OA_ViewFields rows left for the view after the deleted field's entry
                // is removed.
                System.Data.DataTable DataTableViewFields = new System.Data.DataTable();

                //Az OA_ViewFields összes mezőjét lekérem, hogy utána az ViewSQL-t újra felépítsem 
                if (MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT * FROM [OA_ViewFields] WHERE [OA_ViewsID]=" + OA_ViewsID,
                                           DataTableViewFields,
                                           ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                           ActiveDatabase.CommandTimeout,
                                           ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) == false)
                    rezult = false;
                else
                {
                    // Builds a new SELECT over OA_SalaryResults from the remaining view fields. It
                    // is stored in OA_Views with quotes doubled, so the removed column no longer
                    // appears in it.
                    ViewDaclaration = MyDORVOTRO_Tools.ConstructSQLForView("OA_SalaryResults", "OA_SalaryResultsID", DataTableViewFields,
                                                                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                                        ActiveDatabase.CommandTimeout,
                                                                        ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, "");

                    //Update [OA_Views] with new View declaration
                    MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Views] SET [ViewDeclaration] = '" + ViewDaclaration.Replace("'", "''") + "' WHERE [OA_ViewsID]=" + OA_ViewsID,
                                              ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                              ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog,
                                              ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                    //ViewOA_SalaryResults.. törlése és létrehozás. (csak MSSQL)
                    if (!ActiveDatabase.isDBCompactEdition)
                    {
                        // Runs only on full SQL Server. The live view is dropped if it exists and
                        // created again from the new declaration, with newline characters removed.
                        // On the compact edition only the stored declaration in OA_Views changes.
                        MyDORVOTRO_Tools.RunSQLCommand("IF EXISTS (SELECT TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS WHERE TABLE_NAME = 'ViewOA_SalaryResults') DROP VIEW [ViewOA_SalaryResults]",
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                        MyDORVOTRO_Tools.RunSQLCommand("CREATE VIEW [ViewOA_SalaryResults] AS " + ViewDaclaration.Replace("\n", ""),
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog,
                                                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    }

                    // A non-zero ErrorNumber on the tools object after these view commands marks
                    // the whole delete as failed.
                    if (MyDORVOTRO_Tools.ErrorNumber != 0)
                        rezult = false;

                }

                // The field table is released whether or not it could be filled.
                DataTableViewFields.Dispose();
                DataTableViewFields = null;
            }

            // Any failed step undoes all of them together and logs one error, with the record's ID
            // and Name in front of the last tools error.
            if (rezult == false)
            {
                MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "RealDelete", "MelroRo");

                return false;
            }

            // The commit is reached only when every step succeeded, so the record, the column and
            // the view change together.
            MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);


            return true;
        }

        /// <summary>
        /// Builds the prefix used in save and delete errors. For example, ID 7 and Name "Bonus"
        /// give "OA_SalaryResultsFieldsID=7 [Bonus]" followed by a newline.
        /// </summary>
        private string RecordVisualizer()
        {
            return IDFieldName + "=" + _ID.ToString() + " [" + Name + "]" + "\n";
        }

        /// <summary>
        /// The only check is whether the shared DataBase already holds an error. The action
        /// parameter is not consulted.
        /// </summary>
        private bool CheckProperties(GalmeBex.ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError())
                return false;

            return true;
        }


        #endregion


        /// <summary>
        /// Read-only. It is set by Get, GetByID, Delete and a successful Update.
        /// </summary>
        public int ID
        {
            get { return _ID; }
        }


    }
}
