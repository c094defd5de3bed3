/*
 * Loads, lists and saves formula records of the fixed-asset formula table, each holding the three
 * text columns E, G and S, through the ORIS_Tools helpers and a caller-supplied DataBase. Listing
 * starts in ListFillData, which builds a one-element read descriptor on the view and hands off to
 * ListRefresh; PageCount and RowCount then read that descriptor. A single record is loaded by Get
 * or GetByID through GetProperties, which fills DataTable_ and the public formula fields. Update
 * copies those fields back into the same row and saves it inside a transaction, so a successful
 * Get or GetByID must come before Update.
 */
using GalmeBex;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Data;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace OA_BusinessObject
{
    [ComVisible(true)]
    public class FixedAssetsFormula : IDisposable
    {
        /// <summary>
        /// One helper instance serves both the list path and the single-record path. Its
        /// ErrorNumber, ErrorDescription and ErrorCommand are read right after a failed call, so
        /// they describe the most recent operation.
        /// </summary>
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Set by ListFillData, Get and GetByID. ListRefresh and Update use whichever database was
        /// passed last.
        /// </summary>
        DataBase ActiveDatabase;
        /// <summary>
        /// Holds the single-record result from GetProperties. SetProperties writes to its first row
        /// and Update reads the key back from it.
        /// </summary>
        DataTable DataTable_ = new DataTable();
        DataTable DataTableForCheckProps = new DataTable();
        /// <summary>
        /// Set by GetProperties from its argument, which Get and GetByID both pass as
        /// ActionType_Update. Update hands it to the permission check, and its numeric value to the
        /// save helper.
        /// </summary>
        public ActionTypeENUM UpdateAction;
        public string ViewName = "ViewOA_FixedAssetsFormula";
        public string TableName = "OA_FixedAssetsFormula";
        public string IDFieldName = "OA_FixedAssetsFormulaID";
        private int _ID = 0;
        public string EFormula;
        public string GFormula;
        public string SFormula;

        //For List sources
        ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        DataTable[] WorkingDataTableForList;
        //---
        private System.Data.SqlClient.SqlDataAdapter DBSqlDataAdapter;
        private System.Data.SqlServerCe.SqlCeDataAdapter DBCeSqlCeDataAdapter;
        //For one to n sources
        ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        /// <summary>
        /// Parallel to MySaveDataToDatabase. GetProperties puts the table it reads into slot 0, and
        /// SaveOneToManyDataToDatabase writes that slot back.
        /// </summary>
        DataTable[] WorkingDataTable;
        /// <summary>
        /// Passed by reference to DB_BeginTransaction and then to commit or rollback, so all three
        /// calls see the same transaction state.
        /// </summary>
        bool IsExternalDBTransaction = false;

        public void Dispose()
        {
            Dispose(true);
            // Use SupressFinalize in case a subclass
            // of this type implements a finalizer.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When called from Dispose, drops the references to the working tables and disposes the
        /// helper. With disposing false nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Free other state (managed objects).
                if (WorkingDataTableForList != null)
                    WorkingDataTableForList = null;

                if (WorkingDataTable != null)
                    WorkingDataTable = null;

                if (DataTableForCheckProps != null)
                    DataTableForCheckProps = null;

                if (DataTable_ != null)
                    DataTable_ = null;

                MyORIS_Tools.Dispose();
            }
        }

        /// <summary>
        /// Reads the paging figure stored in the list descriptor. ListFillData must have run first,
        /// because it creates that array.
        /// </summary>
        public int PageCount
        {
            get
            {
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
                if (MySaveDataToDatabaseForList.Length > 0)
                    return MySaveDataToDatabaseForList[0].RowCount;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Returns a fresh table filled by ListFillData and discards its success flag, so a failed
        /// read yields whatever ListRefresh left in the table.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable NewOA_FixedAssetsFormulaTable = new DataTable();

            ListFillData(pActiveDataBase, ref NewOA_FixedAssetsFormulaTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);

            return NewOA_FixedAssetsFormulaTable;
        }

        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable,
                    int SELECT_TOP_RecordsCount = 0,
                    string Filter_String = "", string SORT_String = "",
                    int PageNumber = 0                 )
        {
            // Each call builds a new one-element descriptor, replacing any earlier list state. The
            // filter placed in WHERE_String here is rewritten by ListRefresh.
            ActiveDatabase = pActiveDataBase;

            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];

            MySaveDataToDatabaseForList[0].TableName = this.ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = this.IDFieldName;

            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;

            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        /// <summary>
        /// Can be called again after ListFillData to re-read with a new filter or sort, keeping the
        /// page and TOP settings already stored in the descriptor.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            // If the table is not readable, the condition "1=2" matches no rows. Otherwise
            // GetViewPermission turns the caller's filter into the WHERE text used for the read.
            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            else
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);

            if (MyORIS_Tools.ReadDataFromDatabase(-1, 
                                                    MySaveDataToDatabaseForList, 
                                                    WorkingDataTableForList,
                                                    ActiveDatabase.DBCeConnection, 
                                                    ref DBCeSqlCeDataAdapter, 
                                                    ActiveDatabase.oCeTrans, 
                                                    ActiveDatabase.DBConnection,
                                                    ref DBSqlDataAdapter, 
                                                    ActiveDatabase.oTrans, 
                                                    ActiveDatabase.CommandTimeout,
                                                    ActiveDatabase.MSSQLProductVersion  ) == false)
            {
                // On failure the error is logged with the helper's details. A second read is then
                // made with a condition that matches nothing and no ordering, and its result is
                // not checked.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);

                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase(-1, 
                                                MySaveDataToDatabaseForList, 
                                                WorkingDataTableForList,
                                                ActiveDatabase.DBCeConnection, 
                                                ref DBCeSqlCeDataAdapter, 
                                                ActiveDatabase.oCeTrans, 
                               ActiveDatabase.DBConnection,
                           ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                // The assignment is guarded so the method still returns false even if the second
                // read left slot 0 unusable.
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { }
                return false;
            }

            ListDataTable = WorkingDataTableForList[0];

            return true;
        }

        /// <summary>
        /// Re-reads the single row identified by ID_Values into a list table that is already
        /// loaded. The key column comes from the IDFieldName field.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        /// <summary>
        /// Get and GetByID have the same body. Both store the ID and the database, then load as an
        /// update, with the missing-row error suppressed by default.
        /// </summary>
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            return GetProperties(ActionTypeENUM.ActionType_Update, true, pIgnoreError);
        }

        /// <summary>
        /// Reads the formula row into DataTable_ and the public fields. Returns false when the
        /// table is unreadable, when the read fails, or when a non-insert action finds no row.
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool GetValueByID, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;

            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
                return false;

            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];

            MySaveDataToDatabase[0].TableName = this.TableName;
            MySaveDataToDatabase[0].ID_FieldName = this.IDFieldName;

            // For example, _ID 42 gives "WHERE OA_FixedAssetsFormulaID = 42". The view used for
            // permissions is attached separately through ViewForPermission.
            if (GetValueByID == true)
                MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;

            MySaveDataToDatabase[0].ViewForPermission = this.ViewName;

            if (MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection,
                           ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return false;
            }

            DataTable_ = WorkingDataTable[0];

            // Only an insert may proceed with an empty table. Error 51051, carrying the key text,
            // is logged only when the caller passes pIgnoreError as false.
            if ((UpdateAction != ActionTypeENUM.ActionType_Insert)
                            && (DataTable_.Rows.Count == 0))
            {
                if (!pIgnoreError)
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);

                return false;
            }

            if (DataTable_.Rows.Count > 0)
            {
                // The key is taken again from the loaded row, so _ID matches the stored value.
                _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString().Trim());

                this.EFormula = DataTable_.Rows[0]["E"].ToString().Trim();
                this.GFormula = DataTable_.Rows[0]["G"].ToString().Trim();
                this.SFormula = DataTable_.Rows[0]["S"].ToString().Trim();
            }

            return true;
        }

        /// <summary>
        /// Copies the public formula strings into the first row of DataTable_, which GetProperties
        /// must already have loaded.
        /// </summary>
        private void SetProperties()
        {
            DataTable_.Rows[0]["E"] = EFormula;
            DataTable_.Rows[0]["G"] = GFormula;
            DataTable_.Rows[0]["S"] = SFormula;
        }

        /// <summary>
        /// The order of steps matters. Values go into the row first, because the permission check
        /// inspects DataTable_. The transaction starts only after that check passes, and any save
        /// failure rolls back and logs before returning false.
        /// </summary>
        public bool Update()
        {
            SetProperties();

            if (!ActiveDatabase.IsActionEnable(UpdateAction, this.ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
                return false;

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            if (!MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Name", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name))
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo", 0);
                return false;
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            // Reads the key again from the saved row, so ID reflects what the save helper left
            // there.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return true;
        }

        public int ID
        {
            get { return _ID; }
        }

    }
}
