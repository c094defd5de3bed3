/*
 * Reads purchase-plan entries from a database view into a DataTable for a list, with optional
 * date-range, cost-centre, budget and purchase-plan filters. GetDataTable or ListFillData builds a
 * one-element query descriptor (view, ID field, filter, paging, TOP count). ListRefresh then
 * completes the WHERE clause, runs the readability, start-date and licence checks, and passes the
 * descriptor to ORIS_Tools.ReadDataFromDatabase. A failed check sets the filter to "1=2", so the
 * read still runs but returns no rows. ListFillData must run before ListRefresh, PageCount or
 * RowCount, because it creates the arrays and stores the database they use.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;


using System.Data.SqlClient;
using System.Reflection;
using System.IO;
using GalmeBex;

namespace OA_BusinessObject
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class PurchasePlanEntries : IDisposable
    {
        /// <summary>
        /// Owned by this object and released in Dispose; its ErrorNumber, ErrorDescription and
        /// ErrorCommand feed the error report after a failed read.
        /// </summary>
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();

        private string GUID = "001A7FFF-755E-4408-84ED-6B4B94ED0AE2";

        private DataBase ActiveDatabase;

        /// <summary>
        /// Holds exactly one element after ListFillData; element 0 describes the query and, after a
        /// read, carries the PageCount and RowCount exposed below.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;

        /// <summary>
        /// Element 0 receives the table filled by ReadDataFromDatabase and is handed back to the
        /// caller.
        /// </summary>
        private DataTable[] WorkingDataTableForList;

        /// <summary>
        /// Passed by ref on every read, so the same adapter field is reused across refreshes.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;

        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        /// <summary>
        /// Set by ListFillData and passed on to the WHERE builder on each refresh.
        /// </summary>
        private int SELECT_TOP_RecordsCount;

        /// <summary>
        /// Rows are always read from this view; TableName is used only, together with the view, in
        /// the readability check.
        /// </summary>
        public string ViewName = "ViewOA_PurchasePlanEntries";
        public string TableName = "OA_ManagerialEntries";
        public string IDFieldName = "OA_ManagerialEntriesID";

        public void Dispose()
        {
            // Вызывает Dispose(true) для освобождения управляемых ресурсов.
            Dispose(true);
        }

        /// <summary>
        /// Only managed references are released; with disposing false nothing happens, and the
        /// finalizer is empty.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList = null;
                MyORIS_Tools.Dispose();
            }
        }

        ~PurchasePlanEntries()
        {
        }

        // ---------------- PUBLIC ---------------- 
        public int PageCount
        {
            get {
                // Returns the paging result stored by the last read in element 0.
                if (MySaveDataToDatabaseForList.Length > 0) {
                    return MySaveDataToDatabaseForList[0].PageCount;
                } else {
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

        /// <summary>
        /// The bool from ListFillData is dropped, so after a failed read the caller gets whatever
        /// table the fallback read produced, or the empty table created here.
        /// </summary>
        public System.Data.DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable WorkingDataTable = new DataTable();

            ListFillData(pActiveDataBase, ref WorkingDataTable, pDPCC.Structure, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);

            return WorkingDataTable;
        }

        /// <summary>
        /// The descriptor is rebuilt on every call, so no paging or sort state from an earlier call
        /// survives.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase
            , ref DataTable ListDataTable
            , DPCCstruct pDPCCstruct
            , int pSELECT_TOP_RecordsCount = 0
            , string Filter_String = ""
            , string SORT_String = ""
            , int PageNumber = 0
            )
        {

            this.ActiveDatabase = pActiveDataBase;

            this.SELECT_TOP_RecordsCount = pSELECT_TOP_RecordsCount;

            this.MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            this.WorkingDataTableForList = new DataTable[1];
            this.MySaveDataToDatabaseForList[0].TableName = this.ViewName;
            this.MySaveDataToDatabaseForList[0].ID_FieldName = this.IDFieldName;
            this.MySaveDataToDatabaseForList[0].ORDERBY_String = "";
            // This is only a starting value: ListRefresh overwrites WHERE_String on every path
            // before the read.
            this.MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            this.MySaveDataToDatabaseForList[0].SQL_SELECT_String = "";
            this.MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            this.MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, pDPCCstruct);

        }


        public Boolean ListRefresh(ref DataTable ListDataTable
            , string Filter_String
            , string SORT_String
            , DPCCstruct pDPCCstruct
            )
        {
            MyORIS_Tools.InitDPCCstruct(ref pDPCCstruct, true, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            // Both the table and the view are checked; if either is refused, the filter becomes
            // "1=2" and the start-date check is skipped.
            if (ActiveDatabase.IsTableReadable(this.TableName, this.ViewName))
            {
                Tools c = new Tools();
                // A shown date range must start on or after the database start date; if it does
                // not, both dates are reported and no rows are read.
                if ((pDPCCstruct.ShowDiapazon)
                    && (!c.CheckStartDate(ActiveDatabase, pDPCCstruct.DiapazonStartDate))
                    )
                {
                    ActiveDatabase.ErrorAdd(51123, ""
                        , "<T>Period start date</T> <d>" + pDPCCstruct.DiapazonStartDate + "</d>\n" +
                        "<T>Start date</T> <d>" + c.GetStartDate(ActiveDatabase) + "</d>\n\n" +
                        "<T>See [Start date] in menu: [Tasks] - [Accounting] - [Parameters] - [Start balances] - [Start balances by chart of accounts]</T>"
                        , MyORIS_Tools.ErrorCommand
                        , ErrorTypeENUM.ErrorType_Error
                        , Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                    this.MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                }
                else
                {
                    // The built clause is passed to GetViewPermission, which returns the clause
                    // actually used, so permission limits apply on top of the user's filter; the
                    // sort is set only on this path.
                    this.MySaveDataToDatabaseForList[0].WHERE_String = ConstrucesPurchasePlanEntriesWHERE(pDPCCstruct, SELECT_TOP_RecordsCount, Filter_String);
                    this.MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(this.ViewName, this.MySaveDataToDatabaseForList[0].WHERE_String);
                    this.MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
                }
                c.Dispose(); c = null;
            }
            else
            {
                this.MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }

            // This runs after the checks above and overrides any filter they built, so without a
            // budget-accounting licence the list is always empty.
            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                // 1279|Error|You can not use this object.
                ActiveDatabase.ErrorAdd(51279, "", "You can not use this object.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                this.MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }

            if (MyORIS_Tools.ReadDataFromDatabase(-1
                , MySaveDataToDatabaseForList
                , WorkingDataTableForList
                , ActiveDatabase.DBCeConnection
                , ref DBCeSqlCeDataAdapter
                , null
                , ActiveDatabase.DBConnection
                , ref DBSqlDataAdapter
                , ActiveDatabase.oTrans
                , ActiveDatabase.CommandTimeout
                , ActiveDatabase.MSSQLProductVersion)==false) {
                    // After the error is reported, the filter and sort are reset and the read is
                    // repeated, so the caller can still get a table; the repeat's result is
                    // ignored and false is returned.
                    ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!"
                        , MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error
                        , Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor");
                    this.MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                    this.MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                    MyORIS_Tools.ReadDataFromDatabase(-1
                        , MySaveDataToDatabaseForList
                        , WorkingDataTableForList
                        , ActiveDatabase.DBCeConnection
                        , ref DBCeSqlCeDataAdapter
                        , null
                        , ActiveDatabase.DBConnection
                        , ref DBSqlDataAdapter
                        , ActiveDatabase.oTrans
                        , ActiveDatabase.CommandTimeout
                        , ActiveDatabase.MSSQLProductVersion);
                    // Any exception from the assignment is swallowed, leaving ListDataTable with
                    // the value it had before.
                    try
                    {
                        ListDataTable = WorkingDataTableForList[0];
                    }
                    catch { };
                    return false;
            } else {
                ListDataTable = WorkingDataTableForList[0];
                return true;
            }
        }

        /// <summary>
        /// The ViewName argument and the ActiveDatabase argument, which hides the field, are used;
        /// the key column is always this.IDFieldName, not ID_FieldName.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable
            , string ViewName, string ID_FieldName, int ID_Values
            )
        {
            // Актулизация данных только в одной записи из БД на форме
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, this.IDFieldName, ID_Values, ActiveDatabase.DBCeConnection
                , ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }


        /// <summary>
        /// With ShowDiapazon set, the start date is inclusive, the end date is exclusive, and an ID
        /// list is added only when it is neither empty nor "0". Example: CostCentreIDs "3,5",
        /// BudgetIDs "0", PurchasePlanIDs "" and CurretWHERE "WHERE Amount&gt;0" give the two date
        /// conditions plus " AND [ViewOA_PurchasePlanEntries].[OA_CostCentreID] IN (3,5) AND
        /// (Amount&gt;0)". Without ShowDiapazon, CurretWHERE is returned as it is.
        /// </summary>
        private string ConstrucesPurchasePlanEntriesWHERE(DPCCstruct pDPCCstruct, int SELECT_TOP_RecordsCount = 0, string CurretWHERE= "")
        {
            String NewWHERE = "";
            if (pDPCCstruct.ShowDiapazon)
            {
                NewWHERE = "WHERE [ViewOA_PurchasePlanEntries].[Transaction date]>=" + MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition)
                    + " AND [ViewOA_PurchasePlanEntries].[Transaction date]<" + MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition)
                    + ((MyORIS_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "") && (MyORIS_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "0") ? " AND [ViewOA_PurchasePlanEntries].[OA_CostCentreID] IN (" + pDPCCstruct.CostCentreIDs + ")" : "")
                    + ((MyORIS_Tools.GetStringValue(pDPCCstruct.BudgetIDs) != "") && (MyORIS_Tools.GetStringValue(pDPCCstruct.BudgetIDs) != "0") ? " AND [ViewOA_PurchasePlanEntries].[OA_BudgetID] IN (" + pDPCCstruct.BudgetIDs + ")" : "")
                    + ((MyORIS_Tools.GetStringValue(pDPCCstruct.PurchasePlanIDs) != "") && (MyORIS_Tools.GetStringValue(pDPCCstruct.PurchasePlanIDs) != "0") ? " AND [ViewOA_PurchasePlanEntries].[OA_PurchasePlanID] IN (" + pDPCCstruct.PurchasePlanIDs + ")" : "")
                    ;

                if (CurretWHERE.Trim() != "")
                {
                    bool IsWhere = false;
                    // A leading "WHERE " in any letter case is stripped, so "where x=1" becomes "
                    // AND (x=1)" rather than a second WHERE; the length test keeps Substring(0, 6)
                    // in range.
                    if (CurretWHERE.Trim().Length > 6)
                    {
                        if (CurretWHERE.Trim().Substring(0, 6).ToUpper() == "WHERE ")
                        {
                            IsWhere = true;
                        }
                    }
                    if (IsWhere)
                    {
                        NewWHERE = NewWHERE + " AND (" + CurretWHERE.Trim().Substring(6) + ")";
                    } else {
                        NewWHERE = NewWHERE + " AND (" + CurretWHERE.Trim() + ")";
                    }
                }
            }
            else
            {
                NewWHERE = CurretWHERE;
            }

            return NewWHERE;
        }
    }

}
