/*
 * Loads rows of an agreement-items view into a DataTable through ORIS_Tools, using a one-element
 * read descriptor that holds the view, filter, sort and paging settings. ListFillData or
 * GetDataTable must run first, because they set ActiveDatabase and create the descriptor that
 * ListRefresh, PageCount and RowCount read. ListRefresh turns the caller's filter into a
 * permission-checked WHERE clause. When access, the license or the read fails, the filter becomes
 * "1=2", so the query matches no row.
 */
using GalmeBex;
using System;
using System.IO;
using System.Data;
using System.Reflection;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

namespace OA_BusinessObject
{
    [ComVisible(true)]
    public class AgreementItems : IDisposable
    {
        private string GUID = "A57E77E8-23E0-4DE5-8D91-1170A749BA04";

        /// <summary>
        /// Rows are read from ViewName, while TableName is only used in the readability check.
        /// </summary>
        public string ViewName = "ViewOA_AgreementItemsAnalyse";
        public string TableName = "OA_ManagerialEntries";
        public string IDFieldName = "OA_ManagerialEntriesID";

        ORIS_Tools MyORIS_Tools = new ORIS_Tools();


        DataBase ActiveDatabase;

        /// <summary>
        /// Holds one element, whose PageCount and RowCount back the properties below.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;

        private DataTable[] WorkingDataTableForList;

        /// <summary>
        /// The adapters are passed by ref to ReadDataFromDatabase, so it can assign them, and the
        /// same fields are passed again on every refresh.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        private int SELECT_TOP_RecordsCount;

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // If this is a call to Dispose,
            // dispose all managed resources.
            if (disposing)
            {
                // Only releases references and the tools object; the adapters are left as they
                // are.
                WorkingDataTableForList = null;
                MyORIS_Tools.Dispose();
            }
        }

        // Destructor
        ~AgreementItems()
        {
        }


        /// <summary>
        /// Discards the success flag from ListFillData, so on failure the caller gets whatever
        /// table the fallback read produced, which has no rows.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable ReturnDataTable = new DataTable();

            ListFillData(pActiveDataBase, ref ReturnDataTable, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);

            return ReturnDataTable;
        }


        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, int pSELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;
            SELECT_TOP_RecordsCount = pSELECT_TOP_RecordsCount;
            // A new descriptor is built on each call, so filter and paging values from an earlier
            // call are not carried over.
            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].ORDERBY_String = "";
            // Provisional; ListRefresh always replaces this WHERE string before reading.
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SQL_SELECT_String = "";
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String);
        }

        public int PageCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0)
                {
                    return MySaveDataToDatabaseForList[0].PageCount;
                }
                else
                    return 0;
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
                    return 0;
            }
        }

        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String)
        {
            // "1=2" is never true, so the read still runs but returns no rows.
            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                Tools mmmm = new Tools();
                
                // The caller's filter is combined with the view permission by GetViewPermission,
                // and its result becomes the WHERE string; sorting is only applied on this
                // readable branch.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
                
                MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            }



            // Runs after the permission branch, so a zero license value overrides any filter the
            // permission step produced.
            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51279, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }

            if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion) == false)
            {
                // The error is recorded first, then the read is repeated with "1=2" and no
                // ordering, so the output table comes back with no rows; the retry's own result is
                // not checked.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch { }
                // Returns false even when the fallback read fills the table.
                return false;
            }
            else
            {
                ListDataTable = WorkingDataTableForList[0];
                return true;
            }
        }

        /// <summary>
        /// Refreshes the single row whose key equals ID_Values inside ListDataTable, using the
        /// connections, transactions and timeout of the database that is passed in, not of the
        /// stored ActiveDatabase field.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            //List
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }
    }
}
