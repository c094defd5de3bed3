/*
 * Lists employee position titles from ViewOA_EmployeePositions, page by page and filtered by the
 * current user's read permission, and can be driven from COM callers. Database work goes through a
 * DORVOTRO_Tools instance and a DataBase object, which supplies connections, transactions,
 * permission checks and the error log. ListFillData stores the database and query settings in
 * fields, and ListRefresh runs the query and can be called again to re-sort.
 * ListSynchronizeOneRecord, PageCount and RowCount use what ListFillData stored, so it must run
 * first. There is no single-record load or save.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using GalmeBex;
using System.Reflection;
using System.Runtime.InteropServices;


namespace OA_BusinessObject
{
    /// <summary>
    /// ComVisible exposes the class and its public members to COM clients, and the parameterless
    /// constructor lets them create it.
    /// </summary>
    [ComVisible(true)]
    public class EmployeePositions: IDisposable
    {
        public EmployeePositions() { }
 
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private DataBase ActiveDatabase;
        DataTable DataTable_ = new DataTable();
        DataTable ParentDataTable_ = new DataTable();
        DataTable DataTableForCheckProps = new DataTable();
        public ActionTypeENUM UpdateAction;

        public DataSet ListDataSet;
        public System.Data.DataTable EmployeePositionTitleView = new System.Data.DataTable();
        public System.Data.DataTable EmployeePositionTitleDataTable = new System.Data.DataTable();

        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private System.Data.DataTable[] WorkingDataTableForList;
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private System.Data.DataTable[] WorkingDataTable;

        /// <summary>
        /// List reads go through ViewName, TableName and ViewName together drive the
        /// read-permission check, and IDFieldName is the key column passed to list reads and record
        /// sync.
        /// </summary>
        public string ViewName = "ViewOA_EmployeePositions";
        public string TableName = "OA_EmployeePositionTitle";
        public string IDFieldName = "OA_EmployeePositionTitleID";
 
        #region Dispose
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing true, the table references are dropped, including the public ones, and
        /// the tools instance is disposed, so the object must not be used afterwards.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList = null;
                WorkingDataTable = null;
                DataTableForCheckProps = null;
                ParentDataTable_ = null;
                DataTable_ = null;
                EmployeePositionTitleView = null;
                EmployeePositionTitleDataTable = null;
                MyDORVOTRO_Tools.Dispose();
            }
        }
        #endregion

        #region GetPropPublic
        /// <summary>
        /// The settings array is null until ListFillData runs, so this property and RowCount need a
        /// list call first; an empty array gives 0.
        /// </summary>
        public int PageCount // get PageCount of table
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
        #endregion GetPropPublic

        #region ListData
        /// <summary>
        /// Returns the table even when the read fails; the failure then shows only in
        /// pActiveDataBase's error log, and the table holds no data rows.
        /// </summary>
        public System.Data.DataTable GetDataTable(OA_BusinessObject.DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            System.Data.DataTable ListDataTable = new System.Data.DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);
            return ListDataTable;
        }

        public bool ListFillData(OA_BusinessObject.DataBase pActiveDataBase, ref System.Data.DataTable ListDataTable, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;
            
            MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new System.Data.DataTable[1];

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            // ListRefresh replaces this with the permission result, so Filter_String reaches the
            // query only through GetViewPermission.
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;

            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }
        #endregion ListData

        #region ListRefresh
        /// <summary>
        /// Re-runs the list query on the settings from the last ListFillData, so ListFillData must
        /// run first; a caller can use it to re-sort.
        /// </summary>
        public bool ListRefresh(ref System.Data.DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;

            // Permissions
            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
            {
                // "1=2" is never true, so an unreadable view yields an empty table instead of an
                // error.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String);
            }
            if (
                MyDORVOTRO_Tools.ReadDataFromDatabase(-1
                            , MySaveDataToDatabaseForList
                            , WorkingDataTableForList
                            , ActiveDatabase.DBCeConnection
                            , ref DBCeSqlCeDataAdapter
                            , ActiveDatabase.oCeTrans
                            , ActiveDatabase.DBConnection
                            , ref DBSqlDataAdapter
                            , ActiveDatabase.oTrans
                            , ActiveDatabase.CommandTimeout,
                            ActiveDatabase.MSSQLProductVersion) == false)
            {
                // On failure the error is logged, then the query runs again with the never-true
                // filter and no ordering so the caller still gets an empty table. The retry is not
                // checked, any exception from taking the table is swallowed, and false is
                // returned.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyDORVOTRO_Tools.ReadDataFromDatabase( -1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,ActiveDatabase.MSSQLProductVersion);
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
        #endregion ListRefresh

        #region ListSynchronizeOneRecord
        /// <summary>
        /// Uses the ActiveDatabase stored by the last ListFillData, so a list call must come first.
        /// The ViewName parameter hides the field of the same name.
        /// </summary>
        public void ListSynchronizeOneRecord(System.Data.DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
        #endregion ListSynchronizeOneRecord
    }
}
