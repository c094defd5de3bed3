/*
 * Loads, edits and deletes rows of the OA_TrialBalanceAccounts table whose Type is 1, and lists
 * them through the ViewOA_PassiveTrialBalanceAccounts view. A caller first loads a record with
 * Get/GetByID or starts one with AddNew, then sets the public fields and calls Update.
 * Delete/DeleteByID load and remove a record in one call. Inserts and deletes also renumber
 * SequenceNumber on the other Type 1 rows so the order stays gap-free. Every database call goes
 * through one ORIS_Tools instance and the DataBase object last passed in, whose connections,
 * transactions and error list are shared.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;  // Microsoft SQL Server 2005-2014 and Azure
using System.Data.SqlServerCe; // SQL Server Compact
using System.IO;
using System.Runtime.InteropServices;
using GalmeBex;                    // nagy adattömegekhez kell
using static GalmeBex.DORVOTRO_Tools;

namespace OA_BusinessObject
{
    /// <summary>
    /// Exposed to COM. The public fields are the record's editable values, and ID is read-only from
    /// outside.
    /// </summary>
    [ComVisibleAttribute(true)]
    public class TrialBalancePassiveAccounts : IDisposable
    {
        /// <summary>
        /// Set by Get, GetByID, AddNew, Delete, DeleteByID and ListFillData; Update,
        /// UpdateTreeStructure, ListRefresh and CheckProperties use whichever DataBase was stored
        /// last, so one of those calls must come first.
        /// </summary>
        private DataBase ActiveDatabase;   // Csak a Get-ben használjon változót, egyébként csak a class szintű legyen.
        /// <summary>
        /// Set to Update, Insert or Delete by the loading methods; Update passes it to the
        /// permission check, the save call and CheckProperties, so it decides whether Update
        /// inserts or modifies.
        /// </summary>
        public ActionTypeENUM UpdateAction;
        /// <summary>
        /// Every read, write and transaction call goes through this instance; after a failure its
        /// ErrorNumber, ErrorDescription and ErrorCommand are copied into the DataBase error list.
        /// </summary>
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();

        //--- private variable ---
        private DataTable DataTable_ = new DataTable();

        // változóknál csak megjelenítési és viewName lehet egyező a táblaével
        /* Variables from database */
        //-----------------------
        private int _ID;                                          //PrimaryKey
        //-----------------------
        public int OA_AccountsID;
        /// <summary>
        /// Comment1 must be unique among Type 1 rows when it is not blank; CheckProperties enforces
        /// this on save.
        /// </summary>
        public string Comment1;
        public string Comment2;
        /// <summary>
        /// Position in the Type 1 ordering; on insert the rows at or after this position move down
        /// by one, and on delete the rows after it move up by one.
        /// </summary>
        public int SequenceNumber;

        private DataTable DataTableForCheckProps = new DataTable();

        /// <summary>
        /// The view is used for list reads and permission checks, and the table for single-record
        /// reads and writes.
        /// </summary>
        public string ViewName = "ViewOA_PassiveTrialBalanceAccounts";
        public string TableName = "OA_TrialBalanceAccounts";
        public string IDFieldName = "OA_TrialBalanceAccountsID";

        /// <summary>
        /// State for the list read, kept apart from MySaveDataToDatabase/WorkingDataTable so
        /// listing does not replace the record being edited.
        /// </summary>
        private SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Passed by reference to the list read so ORIS_Tools can keep the adapters it uses between
        /// calls.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        // -------------

        private SaveDataToDatabasestruct[] MySaveDataToDatabase;
        /// <summary>
        /// Filled by the single-record read; the save call receives this same array, so Update and
        /// RealDelete work on the table GetProperties or PrepareNewProperties produced.
        /// </summary>
        private DataTable[] WorkingDataTable;
        /// <summary>
        /// DB_BeginTransaction sets this by reference, and the same value is handed to commit and
        /// rollback, so both act on the transaction state that the begin call recorded.
        /// </summary>
        private bool IsExternalDBTransaction;       // Külső tranzakció-e, ha belső, akkor szabad lezárni, ha külső akkor ne itt zárjuk le!!!

        /* Destroy variables for cleanup */
        public void Dispose()
        {
            // Runs the managed cleanup and then removes the object from the finalization queue.
            Dispose(true);
            GC.SuppressFinalize(this); // This object will be cleaned up by the Dispose method. Therefore, you should call GC.SupressFinalize to take this object off the finalization queue and prevent finalization code for this object from executing a second time.
        }

        /// <summary>
        /// When disposing is false nothing is released, because only managed references are held.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // get rid of managed resources
                WorkingDataTableForList = null;       // inkább null, különben nem biztos, hogy mindig a legeslegutolsó kérdezésnek a tábláját tüntetné el

                WorkingDataTable = null;       // inkább null
                DataTableForCheckProps = null;
                DataTable_ = null;            // fel kell szabadítani, ha üres a változó, mert belül teljesen újra feltöltjük, akkor ezzel törlődik, elmarad a Dispose miatt

                // The tools object is the only member that is disposed; the others are just
                // dropped by setting them to null.
                MyORIS_Tools.Dispose();

            }
        }
        // ---------------- List ------------------
        public int PageCount
        {
            // Reads the paging figures left by the last ListFillData; before any list call the
            // array is still null, so ListFillData must run first.
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].PageCount;
                }
                // Returns 0 when the list state array has no entries.
                return 0;
            }
        }

        public int RowCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    // Row count reported by the last list read; 0 when the array is empty.
                    return MySaveDataToDatabaseForList[0].RowCount;
                }
                return 0;
            }
        }

        /// <summary>
        /// Wraps ListFillData for callers that want a return value: a fresh table is filled and
        /// returned even when the read failed, in which case it is the empty result ListRefresh
        /// falls back to.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "",
                                string SORT_String = "", int PageNumber = 0)
        {

            // Passed by reference, so ListFillData replaces this reference rather than filling
            // this instance.
            DataTable _ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref _ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);

            return _ListDataTable;
        }

        // ---------------- ListData  ------------------
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "",
                                 string SORT_String = "", int PageNumber = 0)
        {


            // Stores the DataBase for later ListRefresh calls, which read it from the field.
            ActiveDatabase = pActiveDataBase;

            // A new one-element state array per call makes the list read start from clean
            // settings, with only the view, ID field, TOP count, filter and page number set.
            MySaveDataToDatabaseForList = new SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];

            MySaveDataToDatabaseForList[0].TableName = ViewName; // Ha View-ból olvasunk, akkor nem fog összehasonlítani!!!
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;

            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            // The order is always SequenceNumber, whatever sort the caller passed in.
            if (!ListRefresh(ref ListDataTable, Filter_String, "[SequenceNumber]"))  // itt fontos, hogy az űrlapon nem lehet SORT-ra optimalizálni, mert az elvileg backgroundWorkerOnThe Fly-os!!!! 
                return false;

            return true;
        }

        // ------- ListRefresh -------
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            // Sets the order itself, so ListRefresh can be called again after ListFillData with
            // the same fixed ordering.
            MySaveDataToDatabaseForList[0].ORDERBY_String = "[SequenceNumber]";      // táblából dolgozzon, view-ból nem gyorsabb


            // Any WHERE set by ListFillData is replaced here: without read rights the always-false
            // 1=2 returns the columns and no rows; with rights the permission filter merged with
            // Filter_String is used.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";   // üres adatbázisnyitás, ha nem lehet olvasni
            else
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);   // View az engedélyezéshez, táblából kell az Optimalizáltsághoz

            // The -1 first argument and the adapters passed by reference choose the list-style
            // read, unlike the shorter overload GetProperties uses.
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter,
                                                    ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // The failure is logged before the retry, because the retry overwrites the tool's
                // error fields.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";   // üres adatbázisnyitás a meghibásodás miatt, nem álltunk meg, mert úgy hagynánk ListDataTable-ben a hibás ID-t kattintásra
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";     // az ORDERBY_String is legyen üres, mert nem létező rekodnál nincs "duplicate" sem!!
                // Second read with 1=2 and no ORDER BY, so the caller still gets a table with the
                // right columns but no rows; its result is not checked.
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter,
                                                    ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                // üres adattábla, akkor nem kell külön reladatable módosítása
                try
                {
                    // Wrapped in try/catch so a failed fallback still reaches return false instead
                    // of throwing.
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { }

                return false;
            }

            // On success the caller's reference points to the table ORIS_Tools filled, not to a
            // copy.
            ListDataTable = WorkingDataTableForList[0];

            return true;
        }

        // ------- ListSynchronizeOneRecord -------
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, System.Data.DataTable ListDataTable, string ViewName,
                                             string ID_FieldName, int ID_Values)
        {
            // Refreshes the row with the given ID inside the caller's list table. The
            // ActiveDatabase parameter hides the field, so the stored DataBase is not changed; the
            // class's IDFieldName is passed to the tool.
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection,
                                                       ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans,
                                                       ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        // --------------------------------------------
        //
        // ------------------ Get ---------------------
        //
        // --------------------------------------------
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // The ID is stored first, because GetProperties builds its WHERE clause from _ID.
            _ID = pID;

            ActiveDatabase = pActiveDataBase;

            // Loads the record in Update mode, so a later Update modifies this row.
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }
        // ------------------ GetByID ---------------------
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;

            ActiveDatabase = pActiveDataBase;

            // Same sequence as Get: stores ID and DataBase, then loads in Update mode.
            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        // ------------------ GetProperties ---------------------
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        {
            // UpdateAction is set before ClearPublicVariables because the clear resets _ID only in
            // Insert mode; in Update or Delete mode the requested _ID stays in place for the WHERE
            // clause.
            UpdateAction = pUpdateAction;
            ClearPublicVariables();

            // Both callers pass true here.
            if (!GetValueByID) return false;

            // Without read rights nothing is loaded and the public fields stay cleared.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
                return false;

            MySaveDataToDatabase = new SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];
            MySaveDataToDatabase[0].TableName = TableName; // Ha View-ból olvasunk, akkor nem fog összehasonlítani!!!
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // Example: with _ID 42 this builds "WHERE OA_TrialBalanceAccountsID = 42".
            if (GetValueByID) MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;  // ID alapján

            // The view is given so the read can apply view-level permissions while the data comes
            // from the table.
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                                    ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);  // Nem justify!
                return false;
            }

            // This table becomes the record buffer that SetProperties writes into and the save
            // reads from.
            DataTable_ = WorkingDataTable[0];

            // A missing row is a failure outside Insert mode; pIgnoreError only controls whether
            // error 51051 is logged, and false is returned either way.
            if ((UpdateAction != ActionTypeENUM.ActionType_Insert) && (DataTable_.Rows.Count == 0))  // Insert-ben lehet üres rekord is
            {
                if (!pIgnoreError)
                {
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);  // Nem justify!
                }
                return false;
            }

            if (DataTable_.Rows.Count >= 0)   // Ha 0, akkor insertnél vagy kezdőrekordot visszük fel
            {
                // _ID is read back from the row, and each text value is trimmed before conversion.
                _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());   // azért kell mert 0-nál nincs ID, de ilyenkor is ReadOnly lesz ...
                OA_AccountsID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["OA_AccountsID"].ToString().Trim());
                Comment1 = DataTable_.Rows[0]["Comment1"].ToString().Trim();
                Comment2 = DataTable_.Rows[0]["Comment2"].ToString().Trim();
                SequenceNumber = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["SequenceNumber"].ToString().Trim());
             }

            return true;
        }

        // -------------- AddNew ----------------
        public bool AddNew(DataBase pActiveDataBase)
        {
            // Stores the DataBase and prepares an empty Insert-mode record; the caller then sets
            // the fields and calls Update.
            ActiveDatabase = pActiveDataBase;

            return PrepareNewProperties(true);
        }

        // -------------- ClearPublicVariables ----------------
        private void ClearPublicVariables()
        {
            // _ID is reset only for inserts, so a new record starts with ID 0 while loads keep the
            // requested ID.
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
                _ID = 0;    // Ez azért kell, mert csak ReadOnly, be kell rakni, máshogy csak Insert-ben működne, ha szükség van rá!
            OA_AccountsID = 0;
            Comment1 = "";
            Comment2 = "";
            SequenceNumber = 0;
        }

        // ------------------ PrepareNewProperties ---------------------
        private bool PrepareNewProperties(bool GetByID)
        {
            // Insert mode is set before clearing, so _ID becomes 0.
            UpdateAction = ActionTypeENUM.ActionType_Insert;

            ClearPublicVariables();

            MySaveDataToDatabase = new SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];
            MySaveDataToDatabase[0].TableName = TableName; // Ha View-ból olvasunk, akkor nem fog összehasonlítani!!!
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // ID 0 is used in the WHERE clause to load the table's columns for a new record.
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";  // ID alapján

            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            // Read with first argument 0, where GetProperties passes 1 for a load by ID.
            if (!MyORIS_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                                    ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);  // Nem justify!
                return false;
            }

            // Replaces any previously loaded record, so Update after AddNew inserts instead of
            // modifying.
            DataTable_ = WorkingDataTable[0];

            return true;
        }

        // ------------------ SetProperties ---------------------
        private void SetProperties()
        {
            // Foreign Key rekordokat csak akkor szabad beállítani, ha nem null,
            // tehát ne legyen else ág!!! Mert akkor, ha üres, null lenne beírva, az pedig nem jó!
            // Egyébként a 0 az rossz!

            if (OA_AccountsID == 0) DataTable_.Rows[0]["OA_AccountsID"] = DBNull.Value;
            else DataTable_.Rows[0]["OA_AccountsID"] = OA_AccountsID;

            // Type is always 1, so every row saved here joins the Type 1 set that the renumbering
            // and uniqueness checks work on.
            DataTable_.Rows[0]["Type"] = 1;


            DataTable_.Rows[0]["Comment1"] = Comment1;
            DataTable_.Rows[0]["Comment2"] = Comment2;
            // Writes to row 0, so DataTable_ must already hold a row from a load or prepare step.
            DataTable_.Rows[0]["SequenceNumber"] = SequenceNumber;
        }
        // ------------------ Update ---------------------
        public bool Update()
        {
            // Fields are copied into the row first, because the permission check below is given
            // DataTable_.
            SetProperties();

            // Ha nincs módosítási jog, akkor csak olvasásra van megnyitva !
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, this.DataTable_ ))
                return false;

            // Runs after the permission check and before the transaction, so a duplicate Comment1
            // leaves nothing open.
            if (!CheckProperties(UpdateAction)) return false;     // Ellenőrizni itt kell, mert a GetPropertiesnél látja csak az adatbázist

            // The shift and the save share this transaction, so a failure in either rolls both
            // back.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection,
                                             ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // ha insert, sorrend növelése (hogy lépjen be és legyen 1-es a következő elem)
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                // Example: Type 1 rows at positions 1 to 5 and a new record with SequenceNumber 3;
                // rows 3, 4 and 5 become 4, 5 and 6, and the new row then takes 3. This happens
                // before the save so the new row is not shifted itself.
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_TrialBalanceAccounts] SET [SequenceNumber]=[SequenceNumber]+1 WHERE [Type]=1 AND [SequenceNumber]>=" + SequenceNumber.ToString(), 
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                           ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans,
                                           ActiveDatabase.OA_UsersID, GetType().Name, this.TableName, 0, false);
                // A failed shift rolls back the transaction opened above before returning.
                if (MyORIS_Tools.ErrorNumber > 0)
                {
                    // Undoes the transaction before the error is logged and false is returned.
                    MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                    ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                                            ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo", 0);  // justify                   
                    return false;
                }

            }

            // _ID is passed by reference, and the Insert, Update or Delete mode is passed as an
            // integer from UpdateAction.
            bool OperationIsOk = MyORIS_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1, "Type", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                                                         ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                                                         ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            // A failed save rolls back, which also undoes an insert's sequence shift.
            if (!OperationIsOk)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo", 0);  // justify                
                return false;
            }

            // Committed only after the shift (for inserts) and the save both succeed.
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // ---------- Utovábbi müveletek -----------

            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());   // azért kell mert 0-nál nincs ID

            // Returns true after _ID is read back from the saved row, so ID gives the stored
            // record's key after an insert.
            return true;
        }

        // ------------------ UpdateTreeStructure ---------------------
        public bool UpdateTreeStructure(DataTable pDatatable)
        {
            // Uses the Update permission and the DataBase from the last load; this overload gets
            // no permission WHERE reference.
            if (!ActiveDatabase.IsActionEnable(ActionTypeENUM.ActionType_Update, ViewName, TableName, this.DataTable_ ))
                return false;

            // Null is passed for both transaction arguments, and no transaction is begun here,
            // unlike Update and RealDelete.
            bool OperationIsOk = MyORIS_Tools.SaveTreeStructure(pDatatable, TableName, IDFieldName, ActiveDatabase.DBCeConnection, null,
                                                                 ActiveDatabase.DBConnection, null, ActiveDatabase.CommandTimeout, ActiveDatabase.OA_UsersID,
                                                                 GetType().Name, true);
            if (!OperationIsOk)
            {
                // The error text has no record prefix, because this call covers a whole table
                // rather than the loaded record.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "UpdateTreeStructure", "JaldaDor", 0);  // justify
                return false;
            }

            return true;
        }


        // ------------------ Delete ---------------------
        public bool DeleteByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)  // ne adjon hibát szükség esetén, mert pl DeleteBazaris-nál elvileg nem létezik mindegyik
        {                                                                            // Redundanciák miatt.
            // Loads the record in Delete mode first, so SequenceNumber holds the deleted row's
            // position for the renumbering in RealDelete.
            _ID = pID;

            ActiveDatabase = pActiveDataBase;

            // A missing ID returns false before any delete; pIgnoreError only silences the
            // not-found error.
            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError))
                return false;

            return RealDelete();
        }

        // ------------------ Delete ---------------------
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)  // ne adjon hibát szükség esetén, mert pl DeleteBazaris-nál elvileg nem létezik mindegyik
        {                                                                            // Redundanciák miatt.
            // Same sequence as DeleteByID: load by ID in Delete mode, then RealDelete.
            _ID = pID;

            ActiveDatabase = pActiveDataBase;

            if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError))
                return false;

            return RealDelete();
        }

        // ------------------ RealDelete ---------------------
        private bool RealDelete()
        {
            // Set again here so the permission check and save always run in Delete mode.
            UpdateAction = ActionTypeENUM.ActionType_Delete;

           // Fills the permission WHERE string on the state array the save will use.
           if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, this.DataTable_ ))
                return false;

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                             ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // Deletes the loaded row in the transaction opened above.
            bool OperationIsOk = MyORIS_Tools.SaveOneToManyDataToDatabase((int)UpdateAction, ref _ID, -1, "Type", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
                                                                         ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                                                         ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            // A failed delete rolls back before any renumbering runs.
            if (!OperationIsOk)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo", 0);  // justify
                return false;
            }

            // delete esetén, sorrend csökkentése (hogy ne maradjon lyuk, amikor törli)
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_TrialBalanceAccounts] SET [SequenceNumber]=[SequenceNumber]-1 WHERE [Type]=1 AND [SequenceNumber]>" +SequenceNumber.ToString(), 
               ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                           ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans,
                                           ActiveDatabase.OA_UsersID, GetType().Name, this.TableName, 0, false);
           // On this path the transaction opened above is rolled back before returning false, so
           // the delete and the renumbering are undone together.
           if (MyORIS_Tools.ErrorNumber > 0)
           {
                // Rolls back so the delete and the renumbering are undone together.
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo", 0);  // justify                   
                return false;
            }
           

            // Commits only after both the delete and the renumbering succeeded.
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // ---------- Utovábbi müveletek -----------

            return true;
        }

        // ------------- RecordVisualizer ------------
        private string RecordVisualizer()
        {
            // Lehetőleg valamelyik DataTable_ ROW elemből dolgozzon, vagy valamit, amit biztosan be kell állítani, ha Insert van!!! Másképp nem tudnánk eldönteni, hogy volame már bent vagy sem a rekordból
            return IDFieldName + "=" + _ID.ToString() + "\n";
        }

        // ------------- ID ------------
        public int ID
        {
            // Read-only key, changed only by the load, prepare, save and delete paths.
            get
            {
                return _ID;
            }
        }

        // ------------- CheckProperties ------------
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // Any error already in the DataBase list stops the save, including errors from earlier
            // calls.
            if (ActiveDatabase.IsError()) return false;     // ha van error, akkor hibával tér vissza
            // itt lehet check-elni a bemeneteket van

            // Comment1 egyedi
            if (Comment1.Trim() != "")
            {
                // A local table is filled for this check.
                DataTable DataTableForCheckProps = new DataTable();
                // Apostrophes are doubled for the SQL literal, so A'B becomes N'A''B'. On Update
                // the record's own ID is excluded, so saving a row with its own unchanged Comment1
                // does not match itself; on Insert every Type 1 row is compared.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_TrialBalanceAccountsID],[Comment1] FROM [OA_TrialBalanceAccounts] WHERE [Comment1]=N'" + Comment1.Replace("'", "''") + "' AND [Type]=1" 
                    + ((UpdateAction == ActionTypeENUM.ActionType_Update) ? " AND [OA_TrialBalanceAccountsID]<>" + this.ID.ToString() : ""),
                    DataTableForCheckProps, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (DataTableForCheckProps.Rows.Count != 0)
                {
                    // Logged as error 51233 with permission type, naming the value and the first
                    // matching row's ID.
                    ActiveDatabase.ErrorAdd(51233, "", "<T>Comment1</T>[" + Comment1 + "]" + "\nOA_TrialBalanceAccountsID [" + DataTableForCheckProps.Rows[0]["OA_TrialBalanceAccountsID"].ToString() + "]\n", "",
                       ErrorTypeENUM.ErrorType_Permission, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);  // Nem justify!
                    return false;
                }
            }
            // A blank Comment1 skips the check and passes.
            return true;
        }

    }
}
