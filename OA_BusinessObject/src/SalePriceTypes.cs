/*
 * Loads, lists, creates, edits and deletes sale price types in OA_SalePriceTypes, reading through
 * the ViewOA_SalePriceTypes view and recording every failure through ActiveDatabase.ErrorAdd while
 * returning false. Each public entry point (ListFillData, Get, GetByID, AddNew, Delete) first
 * stores the DataBase it is given in ActiveDatabase, which all later calls reuse. Get or GetByID
 * (or AddNew for a new type) must run before Update, because they build MySaveDataToDatabase,
 * WorkingDataTable and DataTable_, which Update writes into. A rename is also applied to matching
 * SalePriceField values in OA_SalePriceFormulas inside the same transaction as the save.
 */
using System;
using System.Linq;
using System.IO;

using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

using System.Reflection;

using GalmeBex;

namespace OA_BusinessObject
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class SalePriceTypes : IDisposable
    {
        /// <summary>
        /// Set by every public entry point, so a method called on a fresh instance without one of
        /// them has no database to work with.
        /// </summary>
        private DataBase ActiveDatabase; 
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Points at WorkingDataTable[0], the editable table rows; SetProperties writes into its
        /// first row and Update reads the saved key back from it.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        private DataTable DataTableForCheckProps = new DataTable();

        /// <summary>
        /// Current action (insert, update or delete); it decides whether ClearPublicVariables
        /// resets _ID and whether Update renames formula fields.
        /// </summary>
        public ActionTypeENUM UpdateAction;
        //
        // Property
        //
        private int _ID;      
        public string Description;
        /// <summary>
        /// Snapshot of Description as loaded, compared in Update to detect a rename and used as the
        /// old value to match in OA_SalePriceFormulas.
        /// </summary>
        private string PrevDescription;
        public bool IsClosed;

        /// <summary>
        /// The view is read for lists and display values, while TableName is the table that is
        /// saved; both share the key column IDFieldName.
        /// </summary>
        public string ViewName = "ViewOA_SalePriceTypes";
        public string TableName = "OA_SalePriceTypes";
        public string IDFieldName = "OA_SalePriceTypesID";
        
        // Clean Operation
        //
        // Standard IDisposable implementation based on MSDN System.IDisposable
        //
        public void Dispose()
        {
            //
            // Cleanup
            // 
            // Dispose(Boolean) code called both by the user and by a Destructor.
            // When calledfrom the user Dispose(True) is called.
            // When called from the Destructor Dispose(False) is called.
            Dispose(true);
            //
            // So - the user does not have to call dispose twice - 
            // this instance is disposed
            // Another implication is if the dispose called from the Destructor
            // in the following line will be executed. However it does not matter
            //
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the managed branch does work here: the working tables are dropped and the tools
        /// object is disposed, so list, get or save calls after Dispose cannot succeed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                //
                // This code added. Just to clean up
                //
                // Set reference objects to null. It is Ok to set null (nothing) several time
                // It does not throw errors and Any subsequent attempt to access member 
                // (of a disposed object - its reference variables - that is) will get a NullReferenceException exception.
                //
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTableForCheckProps = null;
                DataTable_ = null;
                // MyORIS_Tools itself is not set to null, so a second Dispose calls its Dispose
                // again.
                MyORIS_Tools.Dispose();
            }
            //
            //    This will be the place to close out file handles and other non-managed objects.
            // Since this object has no finalizer - no need for this
            // If inherit an object with finalizer - need to override it and call base class
            // Just make sure that unmanaged resources are cleaned up after - not before managed are cleaned
            //
        }

        #region Borw Members

        /// <summary>
        /// Query settings for the list read, built by ListFillData and reused, with the sort and
        /// filter replaced, by each ListRefresh.
        /// </summary>
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// The adapters are passed by ref to the list read, so whatever the tools set here is kept
        /// and handed back on the next refresh.
        /// </summary>
        private System.Data.SqlClient.SqlDataAdapter DBSqlDataAdapter = null;
        private System.Data.SqlServerCe.SqlCeDataAdapter DBCeSqlCeDataAdapter = null;
        /// <summary>
        /// Paging figures come from the last list read; MySaveDataToDatabaseForList exists only
        /// after ListFillData, so read these only after it.
        /// </summary>
        public int PageCount
        {
            get
            {
                if(MySaveDataToDatabaseForList.Length > 0)
                    return (MySaveDataToDatabaseForList[0].PageCount);
                else
                    return(0);
            }
        }
        public int RowCount
        {
            get
            {
                if(MySaveDataToDatabaseForList.Length > 0)
                    return (MySaveDataToDatabaseForList[0].RowCount);
                else
                    return(0);
            }
        }

        //********************************************************************************************
        public System.Data.DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            // A new table is handed in by ref and ListFillData replaces it with the read result,
            // so callers get the filled table, or an empty one when reading fails.
            DataTable dn = new DataTable();

            ListFillData(pActiveDataBase, ref dn, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);

            return (dn);
        }
        /// <summary>
        /// Paging and the top-N count are fixed here once; later ListRefresh calls change only the
        /// filter and sort. PageNumber 0 and SELECT_TOP_RecordsCount 0 are the defaults.
        /// </summary>
        public bool ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDatabase;
        
            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            return (ListRefresh(ref ListDataTable, Filter_String, SORT_String));
        }
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            //
            // If Database not have view - return blank datatable.
            //
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            else
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);

            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // Error text and details come from the tools object, which holds the outcome of
                // the failed read.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                //
                // Cleare WorkingDataTableForList[0]
                //
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);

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
        /// ActiveDatabase and ViewName inside this method are the parameters, which hide the fields
        /// of the same name; the key column is taken from the IDFieldName field.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        #endregion --private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;

        #region GetProps
        //********************************************************************************************
        public bool Get(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            // _ID must be set before GetProperties, which builds its WHERE clauses from it;
            // ClearPublicVariables keeps it because the action passed is Update.
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            return (GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError));
        }
        public bool GetByID(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            return (GetProperties(ActionTypeENUM.ActionType_Update, pIgnoreError));
        }
        /// <summary>
        /// Reads two result sets for one key: index 0 is the table row that a later Update saves,
        /// index 1 is the view row the public fields are filled from. For _ID = 7 both get "WHERE
        /// OA_SalePriceTypesID = 7".
        /// </summary>
        private bool GetProperties(ActionTypeENUM pUpdateAction, bool pIgnoreError = true)
        {
            UpdateAction = pUpdateAction;

            ClearPublicVariables();

            // An unreadable table or view ends the load with no error added, leaving the fields
            // cleared.
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
                return (false);

            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTable = new DataTable[2];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            MySaveDataToDatabase[1].TableName = ViewName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[1].WHERE_String = "WHERE " + IDFieldName + " = " + _ID;
            // Marking the view entry as not for update keeps it out of the save that Update and
            // Delete perform with the same array.
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);
                return (false);
            }
            DataTable_ = WorkingDataTable[0];

            // GetProperties is only called with Update or Delete here, so a missing table row
            // always returns false; error 51051 is recorded only when the caller passes
            // pIgnoreError = false.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && DataTable_.Rows.Count == 0)
            {
                if (!pIgnoreError)
                    ActiveDatabase.ErrorAdd(51051, "", IDFieldName + " = " + _ID, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "GetProperties", "JaldaDor", 0);

                return (false);
            }



            // The table row exists but the view may still hide it, in which case the load fails
            // without an error.
            if (WorkingDataTable[1].Rows.Count == 0)
                return (false);

            _ID = MyORIS_Tools.GetIntValue(WorkingDataTable[1].Rows[0][IDFieldName].ToString().Trim());
            // The view spells the column "Is closed", while SetProperties writes "IsClosed" in the
            // table.
            IsClosed = MyORIS_Tools.GetBooleanValue(WorkingDataTable[1].Rows[0]["Is closed"].ToString());
            Description = MyORIS_Tools.GetStringValue(WorkingDataTable[1].Rows[0]["Description"].ToString());
            // Taken right after loading, so a later change to Description in the caller counts as
            // a rename in Update.
            PrevDescription = Description;

            return (true);
        }
        #endregion GetProps

        #region AddNwe
        //********************************************************************************************
        public bool AddNew(DataBase pActiveDataBase)
        {
            ActiveDatabase = pActiveDataBase;
            return (PrepareNewProperties(true));
        }
        //********************************************************************************************
        private void ClearPublicVariables()
        {
            if (UpdateAction == ActionTypeENUM.ActionType_Insert)
                _ID = 0;
            Description = "";
            PrevDescription = "";
            IsClosed = false;
        }
        //********************************************************************************************
        private bool PrepareNewProperties(bool GetAccountInfoByID)
        {
            UpdateAction = ActionTypeENUM.ActionType_Insert;

            ClearPublicVariables();

            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTable = new DataTable[1];

            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabase[0].WHERE_String = "WHERE " + IDFieldName + " = 0";
            MySaveDataToDatabase[0].ViewForPermission = ViewName;

            if (!MyORIS_Tools.ReadDataFromDatabase(0, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "PrepareNewProperties", "JaldaDor", 0);
                return (false);
            }
            DataTable_ = WorkingDataTable[0];
            return (true);
        }
        #endregion - AddNwe

        #region Updates

        //********************************************************************************************
        private void SetProperties()
        {
            //
            // After table edited
            //
            if(Description.Trim().LastIndexOf("%") == (Description.Trim().Length-1))
            {
                try
                {
                    double val = double.Parse(Description.Trim().Substring(0, Description.Trim().Length-1));
                    Description = Description.Trim() + ".";
                }
                catch
                {

                }
            }

            DataTable_.Rows[0]["Description"] = Description;
            DataTable_.Rows[0]["IsClosed"] = IsClosed;
        }

        //********************************************************************************************
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private System.Data.DataTable[] WorkingDataTable;
        private bool IsExternalDBTransaction;

        /// <summary>
        /// Update requires a prior Get, GetByID or AddNew. Steps run in order: copy fields to the
        /// row, check permission (which fills PermissionWHERE_String by ref), validate, open a
        /// transaction, save, rename in formulas, commit. Any failure after the transaction opens
        /// rolls it back before returning false.
        /// </summary>
        public bool Update()
        {
            SetProperties();

            // The row already holds the new values at this point, so the permission check sees the
            // edited record.
            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
                return (false);

            if (!CheckProperties(UpdateAction)) 
                return (false);

            // The flag filled by ref here is handed back to the rollback and commit calls so they
            // act on the same transaction state.
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // The action is passed as its enum hash code, and _ID goes by ref so the save can
            // change it.
            bool Result = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Description", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (!Result)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo", 0);
                return (false);
            }

            // Inserts skip the rename since they have no previous text; an unchanged description
            // also skips it.
            if (UpdateAction != ActionTypeENUM.ActionType_Insert && Description != PrevDescription)
            {
                // Single quotes are doubled so a description such as O'Neil stays inside the
                // N'...' literal. The match is on the exact previous text, so PrevDescription must
                // hold the value loaded by GetProperties. A failed rename rolls the type back too.
                if (!MyORIS_Tools.RunSQLCommand("UPDATE [OA_SalePriceFormulas] SET [SalePriceField]=N'" + Description.Replace("'", "''") + "' WHERE [SalePriceField]=N'" + PrevDescription.Replace("'", "''") + "'",
                                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, true, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, 
                                            Path.GetFileName(Assembly.GetExecutingAssembly().Location), "OA_SalePriceFormulas", 0, false))
                {
                    MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                    ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", RecordVisualizer() + MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "Update", "MelroRo", 0);
                    return (false);
                }
            }

            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            // Re-read after commit, so ID reports whatever key the saved row holds.
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());

            return (true);
        }

        /// <summary>
        /// Prefixes save error details with the key, e.g. "OA_SalePriceTypesID=7\n".
        /// </summary>
        private string RecordVisualizer()
        {
            return (IDFieldName + "=" + _ID.ToString() + "\n");
        }

        #endregion - Updates
        #region Delete
        //********************************************************************************************
        public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
        {
            _ID = pID;
            ActiveDatabase = pActiveDataBase;

            // A zero license value blocks the object with error 51214 before anything is read.
            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                return (false);
            }

            if (!GetProperties(ActionTypeENUM.ActionType_Delete, pIgnoreError))
                return (false);
            UpdateAction = ActionTypeENUM.ActionType_Delete;

            if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName, TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
                return (false);

            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            bool Result = MyORIS_Tools.SaveOneToManyDataToDatabase(UpdateAction.GetHashCode(), ref _ID, -1, "Description", MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);
            if (!Result)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "RealDelete", "MelroRo", 0);
                return (false);
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return (true);
        }
        #endregion Delete
        #region CheckProperties
        //********************************************************************************************
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            if (ActiveDatabase.IsError())
                return (false);

            if (ActiveDatabase.LicenseManagerialAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51214, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                return (false);
            }

            if (Description == "")
            {
                ActiveDatabase.ErrorAdd(51221, "", "", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                return (false);
            }

            //
            // On Add and Update, Duplication providing; the type's own row is left out, and a new
            // type has ID 0.
            //
            if (UpdateAction != ActionTypeENUM.ActionType_Delete)
            {
                if (Description != "")
                {
                    // GetValue returns an empty string when no other row matches. Editing ID 7 to
                    // "Retail" looks for Description=N'Retail' AND OA_SalePriceTypesID<>7.
                    string WhereID = MyORIS_Tools.GetValue("OA_SalePriceTypesID", "OA_SalePriceTypes", "Description=N'" + Description.Replace("'", "''") + "' AND " + IDFieldName + "<>" + _ID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (WhereID != "")
                    {
                        ActiveDatabase.ErrorAdd(51224, "", "<T>Sale price type</T> = [" + Description + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckProperties", "JaldaDor", 0);
                        return (false);
                    }
                }
            }
            return (true);
        }
        #endregion CheckProperties

        #region Public Properties
        /// <summary>
        /// Read-only; the key changes only through Get, GetByID, Delete, ClearPublicVariables on
        /// insert, and the re-read at the end of Update.
        /// </summary>
        public int ID
        {
            get
            {
                return _ID;
            }
        }
        #endregion
    }
}
