/*
 * Builds a tree-shaped list of transactions and the transactions they link to. ListFillData stores
 * the database and paging settings and creates the descriptor arrays. ListRefresh then reads the
 * transactions in the date range and filter, together with their link rows, and numbers those
 * rows. It calls AddUnions repeatedly; each pass reads the linked transactions one level deeper
 * and appends them with Level, ParentID and a new ID. ActiveDatabase, ViewDescr and the descriptor
 * arrays are shared across these methods, so ListRefresh must follow ListFillData.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace OA_BusinessObject
{

    [ComVisible(true)]
    public class TransactionsLinks : IDisposable
    {

        public void Dispose()
        {
            // Require that this object and any aggregated objects are disposed.
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Drops the working tables and disposes the shared helper that every read goes through.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList = null;
                WorkingDataTableForListChild = null;
                DataTable_ = null;
                LinkIDs = null;
                MyORIS_Tools.Dispose();
            }
        }


        //==private fields=================================
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        //==private fields=================================

        //==constructor====================================
        public TransactionsLinks()
        {
        }

        // worker table ****************************************
        private System.Data.DataTable DataTable_ = new System.Data.DataTable();

        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private System.Data.DataTable[] WorkingDataTableForList;
        private DataBase ActiveDatabase;
        private int SELECT_TOP_RecordsCount;
        public string ViewName = "ViewOA_TransactionsLinks";
        public string TableName = "OA_Transactions";
        public string IDFieldName = "OA_TransactionsID";
        private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForListChild;
        private System.Data.DataTable[] WorkingDataTableForListChild;
        /// <summary>
        /// Link pairs that drive the next AddUnions pass. ListRefresh starts it with the links of
        /// the top rows, and each pass replaces it with the links of the level just read.
        /// </summary>
        private System.Data.DataTable LinkIDs = new System.Data.DataTable();
        /// <summary>
        /// Passed by reference to every ReadDataFromDatabase call, so the list read and all child
        /// reads share these adapters.
        /// </summary>
        private System.Data.SqlClient.SqlDataAdapter DBSqlDataAdapter;
        private System.Data.SqlServerCe.SqlCeDataAdapter DBCeSqlCeDataAdapter;
        /// <summary>
        /// View SQL text that ListRefresh stores and AddUnions reuses as a derived table; it stays
        /// empty until ListRefresh has run.
        /// </summary>
        private string ViewDescr = "";
        private string WhereStr = "";

        // return page count from select by page ****************
        public int PageCount
        {
            get
            {
                // Valid only after ListFillData has created the array; the value belongs to
                // descriptor 0, the top-level list read, not to the AddUnions reads.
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

        // return record count from select by page ***************************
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

        // return DataTable by PDOO ******************************************************
        public System.Data.DataTable GetDataTable(DataBase pActiveDataBase,
                                                   DPCC pDPCC,
                                                   int SELECT_TOP_RecordsCount = 0,
                                                   string Filter_String = "",
                                                   int MaxLevel = 10,
                                                   int PageNumber = 0)
        {
            System.Data.DataTable DT_;

            // ListRefresh replaces this table through the ref parameter. After a failed read, the
            // caller receives the empty result of the 1=2 retry, and the reason is recorded only
            // in pActiveDataBase's error list.
            DT_ = new System.Data.DataTable();
            ListFillData(pActiveDataBase, ref DT_, pDPCC.Structure, SELECT_TOP_RecordsCount, Filter_String, MaxLevel, PageNumber);
            return DT_;
        }

        // function fill data to DataTable by PDOO **********************************************
        public bool ListFillData(DataBase pActiveDataBase,
                                 ref System.Data.DataTable ListDataTable,
                                 GalmeBex.DPCCstruct pDPCCstruct,
                                 int pSELECT_TOP_RecordsCount = 0,
                                 string Filter_String = "",
                                 int MaxLevel = 10,
                                 int PageNumber = 0)
        {
            // These values and the arrays below are what ListRefresh and AddUnions use later;
            // calling ListRefresh again on its own reuses the old paging.
            ActiveDatabase = pActiveDataBase;
            SELECT_TOP_RecordsCount = pSELECT_TOP_RecordsCount;

            // init tables 
            MySaveDataToDatabaseForList = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[2];

            //First table OA_Transactions
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            // Only descriptor 0 gets the top-count and page settings; the link read and the child
            // reads have none.
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            WorkingDataTableForList = new System.Data.DataTable[2];

            //Second table OA_TransactionLinks
            MySaveDataToDatabaseForListChild = new GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTableForListChild = new System.Data.DataTable[2];

            return ListRefresh(ref ListDataTable, Filter_String, pDPCCstruct, MaxLevel);
        }

        // function refresh ****************************************************
        public bool ListRefresh(ref System.Data.DataTable ListDataTable, string Filter_String, GalmeBex.DPCCstruct pDPCCstruct, int MaxLevel = 10)
        {
            MyORIS_Tools.InitDPCCstruct(ref pDPCCstruct,
                                                 true,
                                                 ActiveDatabase.LicenseType,
                                                 ActiveDatabase.DBCeConnection,
                                                 ActiveDatabase.DBConnection,
                                                 ActiveDatabase.oCeTrans,
                                                 ActiveDatabase.oTrans,
                                                 ActiveDatabase.CommandTimeout
                                                 );

            // The view text is embedded as a derived table aliased with ViewName, so conditions
            // can use [ViewOA_TransactionsLinks] column names.
            ViewDescr = MyORIS_Tools.GetViewDescription(ViewName, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

            WhereStr = ConstrucesEntriesSELECT(pDPCCstruct, Filter_String);
            MySaveDataToDatabaseForList[0].SQL_SELECT_String = "SELECT * FROM (" + ViewDescr + ") AS " + ViewName;

            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
            {
                // 1=2 matches no row, so an unreadable table yields the view's columns without
                // data.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // Permission rules are merged into the date and filter condition; the same
                // WhereStr also limits the link query below to the listed transactions.
                WhereStr = ActiveDatabase.GetViewPermission(ViewName, WhereStr, -1);
                MySaveDataToDatabaseForList[0].SQL_SELECT_String += " " + WhereStr;
            }

            // Link pairs of every listed transaction; these are the starting point for AddUnions.
            MySaveDataToDatabaseForList[1].SQL_SELECT_String = "SELECT [OA_TransactionsID],[OA_TransactionsIDLink] FROM [OA_TransactionLinks] WHERE [OA_TransactionsID] IN (SELECT [OA_TransactionsID] FROM (" + ViewDescr + ") AS [ViewOA_TransactionsLinks] " + WhereStr + ")";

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
                                                           ActiveDatabase.MSSQLProductVersion) == false)
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!",
                                        MyORIS_Tools.ErrorDescription,
                                        MyORIS_Tools.ErrorCommand,
                                        ErrorTypeENUM.ErrorType_Error,
                                        Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
                // Rereads with a condition that matches nothing, so the caller gets a table with
                // the view's columns but no rows.
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MyORIS_Tools.ReadDataFromDatabase(-1,
                                                           MySaveDataToDatabaseForList,
                                                           WorkingDataTableForList,
                                                           ActiveDatabase.DBCeConnection, 
                                                           ref DBCeSqlCeDataAdapter,
                                                           ActiveDatabase.oCeTrans,
                                                           ActiveDatabase.DBConnection, 
                                                           ref DBSqlDataAdapter,
                                                           ActiveDatabase.oTrans, 
                                                           ActiveDatabase.CommandTimeout, 
                                                           ActiveDatabase.MSSQLProductVersion);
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
            LinkIDs = WorkingDataTableForList[1];

            // The top rows get IDs 1 to n in read order, and MaxID then holds n+1 for the first
            // appended child. There are at most MaxLevel passes, ending early on a pass with no
            // links or a failed read. For example, with MaxLevel 10 and links only two levels
            // deep, the third pass finds no link rows and stops the loop.
            int MaxID = 1;
            fillIDs(ref ListDataTable, ref MaxID);
            for (int i=MaxLevel; i>0 ; i--)
            {
                if (AddUnions(ref ListDataTable, ref LinkIDs, ref MaxID, MaxLevel) == false)
                {
                    break;
                }
            }

            return true;
        }

        // refresh only one record from select
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase,
                                            System.Data.DataTable ListDataTable,
                                            string ViewName, 
                                            string ID_FieldName, 
                                            int ID_Values)
        {
            // Takes its connections from the ActiveDatabase argument, so it needs no earlier
            // ListFillData; the key column passed is this object's IDFieldName.
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, this.IDFieldName, ID_Values,
                                                       ActiveDatabase.DBCeConnection,
                                                       ActiveDatabase.DBConnection,
                                                       ActiveDatabase.oCeTrans,
                                                       ActiveDatabase.oTrans, 
                                                       ActiveDatabase.CommandTimeout);
        }

        // prepare string for WHERE condition
        private string ConstrucesEntriesSELECT(GalmeBex.DPCCstruct pDPCCstruct, string Filter_String)
        {
            // The date test includes the start and excludes the end. A filter may carry a leading
            // WHERE in any case: "where Amount>0" loses its six-character prefix and becomes " AND
            // Amount>0".
            string WhereStr;

            // DPCC
            WhereStr = " WHERE [ViewOA_TransactionsLinks].[Transaction date]>=" + MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition)
                      + " AND [ViewOA_TransactionsLinks].[Transaction date]<" + MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition);

            // filter
            if (Filter_String.Trim() != "")
            {
                if (Filter_String.ToUpper().StartsWith("WHERE "))
                {
                    WhereStr = WhereStr + " AND " + Filter_String.Substring(6);
                }
                else
                {
                    WhereStr = WhereStr + " AND " + Filter_String;
                }
            }

            return WhereStr;
        }

        // fill row id
        private void fillIDs(ref System.Data.DataTable ListDataTable, ref int MaxID)
        {
            // The view's result must have an ID column; numbering follows row order and advances
            // the caller's MaxID.
            foreach (System.Data.DataRow DR in ListDataTable.Rows)
            {
                DR["ID"] = MaxID++;
            }
        }

        // search unions
        private bool AddUnions(ref System.Data.DataTable ListDataTable, ref System.Data.DataTable LinkDT, ref int MaxID, int MaxLevel)
        {
            // An empty link table means the previous level had no further links, which ends the
            // loop in ListRefresh.
            if (LinkDT.Rows.Count == 0)
            {
                return false;
            }
            string SearchStr = "";
            foreach (System.Data.DataRow DR in LinkDT.Rows)
            {
                // Duplicates are kept: links 5→7, 5→9 and 6→7 give "7,9,7".
                SearchStr = SearchStr + (SearchStr == "" ? "" : ",") + MyORIS_Tools.GetIntValue(DR["OA_TransactionsIDLink"].ToString());
            }
            // Child rows get the same view permission as the top list but not the date range or
            // the caller's filter, so linked transactions outside the range still appear.
            string ChildWhereStr = ActiveDatabase.GetViewPermission(ViewName, " WHERE [ViewOA_TransactionsLinks].[OA_TransactionsID] IN (" + SearchStr + ")", -1);
            MySaveDataToDatabaseForListChild[0].SQL_SELECT_String = "SELECT * FROM (" + ViewDescr + ") AS [ViewOA_TransactionsLinks] " + ChildWhereStr;
            // Reads the links of the children just fetched; these become LinkDT for the next pass.
            MySaveDataToDatabaseForListChild[1].SQL_SELECT_String = "SELECT [OA_TransactionsID],[OA_TransactionsIDLink] FROM [OA_TransactionLinks] WHERE [OA_TransactionsID] IN (SELECT [OA_TransactionsID] FROM (" + ViewDescr + ") AS [ViewOA_TransactionsLinks] " + ChildWhereStr + ")";

            if (MyORIS_Tools.ReadDataFromDatabase(-1,
                                                           MySaveDataToDatabaseForListChild,
                                                           WorkingDataTableForListChild,
                                                           ActiveDatabase.DBCeConnection,
                                                           ref DBCeSqlCeDataAdapter,
                                                           ActiveDatabase.oCeTrans,
                                                           ActiveDatabase.DBConnection,
                                                           ref DBSqlDataAdapter,
                                                           ActiveDatabase.oTrans,
                                                           ActiveDatabase.CommandTimeout,
                                                           ActiveDatabase.MSSQLProductVersion) == false)
            {
                return false;
            }

            System.Data.DataTable transactionDT = WorkingDataTableForListChild[0];

            int ret;
            foreach (System.Data.DataRow DR in LinkDT.Rows)
            {
                ret = MyORIS_Tools.FindInDataTable(transactionDT, "OA_TransactionsID", DR["OA_TransactionsIDLink"].ToString(), 0, false);
                if (ret != -1)
                {
                    System.Data.DataRow DRN = transactionDT.Rows[ret];

                    // A transaction can appear several times under different parents, so the child
                    // is added beneath every row of the link's source transaction.
                    System.Data.DataRow[] DRs = ListDataTable.Select("[OA_TransactionsID]=" + DR["OA_TransactionsID"].ToString());

                    for (int i = 0; i < DRs.Length; i++)
                    {
                        int parentId = MyORIS_Tools.GetIntValue(DRs[i]["ID"].ToString());
                        int idlink = MyORIS_Tools.GetIntValue(DR["OA_TransactionsIDLink"].ToString());
                        // Skips a child already placed under this same parent row. With links 5→7
                        // and 7→5, the third pass reads 5→7 again and finds 7 already under the
                        // top row for 5.
                        if (ChildExists(ref ListDataTable, parentId, idlink))
                        {
                            continue;
                        }

                        int Prevlevel = MyORIS_Tools.GetIntValue(DRs[i]["Level"].ToString());
                        // A row at MaxLevel gets no children, so a cycle such as 5→7→5 stops
                        // growing there even while passes remain.
                        if (Prevlevel >= MaxLevel)
                        {
                            continue;
                        }

                        int Newlevel = Prevlevel + 1;
                        // DRN is reused for every parent, and ImportRow copies its current values.
                        // For example, parent ID 1 at Level 0 with MaxID 4 gives a child with
                        // Level 1, ParentID 1 and ID 4, and MaxID becomes 5.
                        DRN["Level"] = Newlevel;
                        DRN["ParentID"] = parentId;
                        DRN["ID"] = MaxID++;
                        ListDataTable.ImportRow(DRN);
                    }
                }
            }

            // LinkDT is passed by reference, so this replaces ListRefresh's LinkIDs and the next
            // pass expands the level just added.
            LinkDT = WorkingDataTableForListChild[1];
            return true;
        }

        // check if this row is exists
        private bool ChildExists(ref System.Data.DataTable ListDataTable, int ParentID, int ChildOA_TransactionsID)
        {
            // A duplicate needs both the same ParentID and the same transaction; the same
            // transaction under another parent row is allowed.
            System.Data.DataRow[] DRs = ListDataTable.Select("[ParentID]=" + ParentID.ToString() + " AND [OA_TransactionsID]=" + ChildOA_TransactionsID.ToString());
            if (DRs.Length == 0)
            {
                return false;
            }
            return true;
        }
    }

}
