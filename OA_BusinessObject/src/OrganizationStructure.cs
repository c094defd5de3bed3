/*
 * Builds a tree-shaped department list from a view and adds employees as child rows of their
 * departments. ListFillData prepares three read descriptors: the permission-filtered department
 * view, an employee query joining position and identity data, and a query for the highest stored
 * department-link ID. ListRefresh completes their SQL, reads all three in one call and passes the
 * results to FillEmployee. FillEmployee numbers its added rows above that highest ID so they do
 * not clash with the department IDs they hang under. When ShowZeroResults is on, employees not
 * placed under a listed department are gathered under an extra root row.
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
    [ComVisible(true)]
    public class OrganizationStructure : IDisposable
    {
        DataBase               ActiveDatabase;
        private bool              IsExternalDBTransaction;
        ORIS_Tools             MyORIS_Tools = new ORIS_Tools();

        DataTable              Entries = new DataTable();
        public DataTable       EntriesForBalance = new DataTable();

        public string          ViewName = "ViewOA_OrganizationStructure";
        public string          TableName = "OA_EmployeeDepartment";
        public string          IDFieldName = "OA_EmployeeDepartmentID";
        public DataTable       ItemUnitsView = new DataTable();

        Item                   MyItem     = new Item();

        /// <summary>
        /// Three-slot arrays for the list read: slot 0 is the department view, slot 1 the employees
        /// and slot 2 the maximum ID.
        /// </summary>
        ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        DataTable[]                           WorkingDataTableForList;

        ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForPreList;
        DataTable[]              WorkingDataTableForPreList;

        /// <summary>
        /// Passed by ref to ReadDataFromDatabase so it can assign them, and they persist between
        /// refreshes on this instance.
        /// </summary>
        SqlDataAdapter         DBSqlDataAdapter;
        SqlCeDataAdapter       DBCeSqlCeDataAdapter;

        int                    OA_StockUnitsID_SaleUnit = 0;
        bool                   HasDoubleRegisterUnit = false;
        public string          SaleUnit = "";
        public string          StockUnit = "";
        double                 StockRegisterRate = 1;

        string                 AllCombineParenIDs;

        string lCostCentre = "";
        string lCostUnit = "";
        string lCurrency = "";
        string lOA_CostCentreID = "";
        string lOA_CostUnitID = "";
        string lOA_CurrenciesID = "";


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Managed cleanup only: drops the list arrays and EntriesForBalance, and disposes the
        /// helper, the Entries table and the Item object.
        /// </summary>
        protected virtual void Dispose (bool disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList        = null;
                WorkingDataTableForPreList     = null;

                EntriesForBalance              = null;

                MyORIS_Tools.Dispose();
                Entries.Dispose();
                MyItem.Dispose();
            }

        }

        /// <summary>
        /// Read from the first list descriptor, so ListFillData must have run first.
        /// </summary>
        public int PageCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0) { return MySaveDataToDatabaseForList[0].PageCount; }
                else { return 0; }
            }
        }
        public int RowCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length > 0) { return MySaveDataToDatabaseForList[0].RowCount; }
                else { return 0; }
            }
        }

        /// <summary>
        /// Passes the Structure member of the DPCC object down. The boolean from ListFillData is
        /// dropped, so a failure shows only in the error log.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, int SELECT_TOP_RecordsCount = 0, string Filter_String = "",
                                                           string SORT_String = "", bool IgnoreCheckStartDate = false, bool IncludeBalanceDateTransactions = false,
                                                           bool ShowResultsInSaleUnit = false, int PageNumber = 0, string ShowResultsInUnit = "")
        {
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, pDPCC.Structure, SELECT_TOP_RecordsCount, Filter_String,
                                                                                                                       SORT_String, IgnoreCheckStartDate, IncludeBalanceDateTransactions, ShowResultsInSaleUnit, PageNumber, ShowResultsInUnit);
            return ListDataTable;
        }

        public bool ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, 
                                                           DPCCstruct pDPCCstruct, int  SELECT_TOP_RecordsCount = 0, string Filter_String = "",
                                                            string SORT_String = "", bool IgnoreCheckStartDate = false,
                                                            bool IncludeBalanceDateTransactions = false, bool ShowResultsInSaleUnit = false, int PageNumber = 0, string ShowResultsInUnit = "")
        {
            ActiveDatabase = pActiveDatabase;
            // Recreated on every call. Slot 2 carries only raw SQL; MAX always yields one row,
            // NULL when the table is empty.
            MySaveDataToDatabaseForList                      = new ORIS_Tools.SaveDataToDatabasestruct[3];
            WorkingDataTableForList                          = new DataTable[3];

            MySaveDataToDatabaseForList[0].TableName         = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName      = IDFieldName;
            MySaveDataToDatabaseForList[0].WHERE_String      = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].TableIsNotForUpdate     = true;

            MySaveDataToDatabaseForList[1].TableName = "ViewOA_Employee";
            MySaveDataToDatabaseForList[1].ID_FieldName = "OA_EmployeeID";
            MySaveDataToDatabaseForList[1].ViewForPermission = "ViewOA_Employee";
            MySaveDataToDatabaseForList[1].TableIsNotForUpdate      = true;

            MySaveDataToDatabaseForList[2].SQL_SELECT_String  = "SELECT MAX(OA_EmployeeDepartmentID) AS [MaxID] FROM [OA_EmployeeDepartment]";
                                
            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, pDPCCstruct, IgnoreCheckStartDate, IncludeBalanceDateTransactions, ShowResultsInSaleUnit, ShowResultsInUnit);
        }

        /// <summary>
        /// pDPCCstruct is a by-value copy. InitDPCCstruct's changes reach the SELECT builder and
        /// FillEmployee in this call but never the caller's struct.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, 
                                                              DPCCstruct pDPCCstruct, bool IgnoreCheckStartDate = false,
                                                              bool IncludeBalanceDateTransactions = false, bool ShowResultsInSaleUnit = false, string ShowResultsInUnit = "")
        {
            MyORIS_Tools.InitDPCCstruct(ref pDPCCstruct, false, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            MySaveDataToDatabaseForList[0].WHERE_String  = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
            // The employee query is rebuilt on each refresh because its filter depends on the
            // struct's Date and ShowZeroResults.
            MySaveDataToDatabaseForList[1].SQL_SELECT_String = ConstrucesEntriesSELECTForBalances(pDPCCstruct);
            MySaveDataToDatabaseForList[1].WHERE_String  = ActiveDatabase.GetViewPermission("ViewOA_Employee", "", -1);
            
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection,
                                        ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);

                // On failure the view descriptor gets the always-false condition and the other
                // slots lose their table and SQL before the retry. This way the caller can still
                // receive the view's columns with no rows.
                MySaveDataToDatabaseForList[0].WHERE_String              = " 1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String            = "";
                for (int i = 1; i < MySaveDataToDatabaseForList.Length; i++)
                {
                    MySaveDataToDatabaseForList[i].TableName = "";
                    MySaveDataToDatabaseForList[i].SQL_SELECT_String = "";
                }


                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection,
                                        ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable           = WorkingDataTableForList[0];
                }
                catch { }

                return false;
            }
            

            MyORIS_Tools.GetIntValue(WorkingDataTableForList[2].Rows[0][0].ToString());

            // The view table becomes the result, and FillEmployee appends employee rows to it in
            // place.
            ListDataTable    = WorkingDataTableForList[0];
            FillEmployee(ref ListDataTable, WorkingDataTableForList[1], WorkingDataTableForList[2], pDPCCstruct);
            ListDataTable.AcceptChanges();
            

            return true;
        }

        /// <summary>
        /// The nested RIGHT JOINs keep every employee even without a debitor/creditor record or a
        /// position title; those columns are then NULL. Ordering by department groups each
        /// department's employees.
        /// </summary>
        private string ConstrucesEntriesSELECTForBalances(DPCCstruct pDPCCstruct)
        {
            string c       = "SELECT [OA_Employee].[OA_EmployeeID],[OA_Employee].[OA_EmployeeDepartmentID]," +
                                    "[OA_EmployeePositionTitle].[Name] AS [Position title],[OA_DebitorCreditor].[Code] AS [Identity number],[OA_DebitorCreditor].[Name] AS [Legal name],[OA_DebitorCreditor].[ClockNumber] AS [Clock number] " +
                       "FROM [OA_EmployeePositionTitle] RIGHT JOIN ([OA_DebitorCreditor] RIGHT JOIN [OA_Employee] ON [OA_DebitorCreditor].[OA_DebitorCreditorID]=[OA_Employee].[OA_DebitorCreditorID])ON [OA_EmployeePositionTitle].[OA_EmployeePositionTitleID]=[OA_Employee].[OA_EmployeePositionTitleID]";           
           c += ConstructEntriesWHERE(pDPCCstruct);

           c += " ORDER BY [OA_Employee].[OA_EmployeeDepartmentID]";

           return c;
        }

        private string ConstructEntriesWHERE(DPCCstruct pDPCCstruct)
        {
            string c     = "";
            if (!pDPCCstruct.ShowZeroResults)
            {
               // Both comparisons are strict, so an employee whose ValidFrom or CloseDate equals
               // the report date is left out. When ShowZeroResults is on, no clause is added and
               // every employee is read regardless of dates.
               c += "WHERE ([OA_Employee].[CloseDate] IS NULL OR [OA_Employee].[CloseDate]>"+ MyORIS_Tools.SQLDateTime(pDPCCstruct.Date, ActiveDatabase.isDBCompactEdition) + ") AND ([OA_Employee].[ValidFrom] IS NULL OR [OA_Employee].[ValidFrom]<" + MyORIS_Tools.SQLDateTime(pDPCCstruct.Date, ActiveDatabase.isDBCompactEdition) + ")";
            }

            return c;
        }

        /// <summary>
        /// Hangs each employee under its department row. Example: with MaxID 40 and department 7 at
        /// Level 2 holding two employees, rows 41 and 42 are added with ParentID 7 and Level 3.
        /// </summary>
        private void FillEmployee(ref DataTable ListDataTable, DataTable Employees, DataTable MaxIDDT, DPCCstruct pDPCCstruct)
        {
            // With no employees nothing changes, not even the OA_EmployeeID reset on department
            // rows.
            if (Employees.Rows.Count == 0) { return; }
            int LastEmployeeDepartmentID = 1;
            // Captured before the loop so the appended employee rows are not themselves visited as
            // departments.
            int DepartmentRowCount       = ListDataTable.Rows.Count;
            if (MaxIDDT.Rows.Count != 0) { LastEmployeeDepartmentID = MyORIS_Tools.GetIntValue(MaxIDDT.Rows[0][0].ToString()); }

            for (int i = 0; i < DepartmentRowCount; i++)
            {
                // Department rows get OA_EmployeeID 0, which tells them apart from the employee
                // rows added below.
                ListDataTable.Rows[i]["OA_EmployeeID"]           = 0;
                string eOA_EmployeeDepartmentID                  = ListDataTable.Rows[i]["OA_EmployeeDepartmentID"].ToString();
                DataRow[] eMergedAccountsCriteria                = Employees.Select("[OA_EmployeeDepartmentID]=" + eOA_EmployeeDepartmentID);
                for (int j = 0; j < eMergedAccountsCriteria.Length; j++)
                {
                    DataRow eNewDataRow                          = ListDataTable.NewRow();
                    // Pre-increment, so the first added ID is MaxID plus one and never equals a
                    // stored department-link ID.
                    eNewDataRow["OA_EmployeeDepartmentID"]       = ++LastEmployeeDepartmentID;
                    eNewDataRow["ParentID"]                      = MyORIS_Tools.GetIntValue(eOA_EmployeeDepartmentID.ToString());
                    eNewDataRow["Level"]                         = MyORIS_Tools.GetIntValue(ListDataTable.Rows[i]["Level"].ToString()) + 1;
                    eNewDataRow["Department/Position"]          = eMergedAccountsCriteria[j]["Position title"];
                    eNewDataRow["Employee"]                      = eMergedAccountsCriteria[j]["Legal name"];
                    eNewDataRow["Identity number"]               = eMergedAccountsCriteria[j]["Identity number"];
                    eNewDataRow["Clock number"]                  = eMergedAccountsCriteria[j]["Clock number"];
                    eNewDataRow["OA_EmployeeID"]                 = eMergedAccountsCriteria[j]["OA_EmployeeID"];
                    eNewDataRow["HasResult"]                     = 1;
                    ListDataTable.Rows.Add(eNewDataRow);
                    // Marks the employee as placed so the ShowZeroResults pass below skips it.
                    eMergedAccountsCriteria[j]["OA_EmployeeDepartmentID"] = -1;
                }
            }

            ListDataTable.AcceptChanges();
            if (pDPCCstruct.ShowZeroResults)
            {
                // Picks employees with no department or with a department not found among the
                // listed rows.
                DataRow[] eMergedAccountsCriteria            = Employees.Select("[OA_EmployeeDepartmentID] IS NULL OR [OA_EmployeeDepartmentID]<>-1");
                if (eMergedAccountsCriteria.Length > 0)
                {
                    // Continuing the example, the root row gets 43 and its unplaced employees 44
                    // and 45, all at Levels 0 and 1. These rows carry no HasResult value.
                    int eComparisonID                        = ++LastEmployeeDepartmentID;

                    DataRow eNewDataRow1                     = ListDataTable.NewRow();
                    eNewDataRow1["OA_EmployeeDepartmentID"]  = eComparisonID;
                    eNewDataRow1["ParentID"]                 = 0;
                    eNewDataRow1["Level"]                    = 0;
                    eNewDataRow1["Department/Position"]     = "";
                    ListDataTable.Rows.Add(eNewDataRow1);

                    for (int i = 0; i < eMergedAccountsCriteria.Length; i++)
                    {
                        DataRow eNewDataRow                  = ListDataTable.NewRow();
                        eNewDataRow["OA_EmployeeDepartmentID"] = ++LastEmployeeDepartmentID;
                        // Assigned as text; the DataRow setter converts it to the column's type.
                        eNewDataRow["ParentID"]              = eComparisonID.ToString();
                        eNewDataRow["Level"]                 = 1;
                        eNewDataRow["Department/Position"]  = "";
                        eNewDataRow["Employee"]              = eMergedAccountsCriteria[i]["Legal name"];
                        eNewDataRow["Identity number"]       = eMergedAccountsCriteria[i]["Identity number"];
                        eNewDataRow["Clock number"]          = eMergedAccountsCriteria[i]["Clock number"];
                        eNewDataRow["OA_EmployeeID"]         = eMergedAccountsCriteria[i]["OA_EmployeeID"];
                        ListDataTable.Rows.Add(eNewDataRow);
                    }
                }
            }
            ListDataTable.AcceptChanges();
        }


        /// <summary>
        /// Walks backwards so deleting row i never shifts a row still to be visited. Rows whose
        /// HasResult is not 1 are removed only when ShowZeroResults is off. Employee rows from
        /// FillEmployee's first pass carry 1.
        /// </summary>
        private void RemoveZeroResults(ref DataTable ListDataTable, DPCCstruct pDPCCstruct)
        {
            if (!pDPCCstruct.ShowZeroResults)
            {
                    for (int i = ListDataTable.Rows.Count - 1; i >= 0; i--)
                    {
                        if (MyORIS_Tools.GetIntValue(ListDataTable.Rows[i]["HasResult"].ToString()) != 1) { ListDataTable.Rows[i].Delete(); }
                    }
            }

        }
    }
}
