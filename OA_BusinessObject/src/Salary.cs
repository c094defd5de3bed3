/*
 * Loads, checks and saves the payroll data of the current salary period. That data is a single
 * parameters row with ID 1, the monthly accrual rows of each employee in OA_SalaryAccrueds, and
 * the stored results in OA_SalaryResults. Reads and saves go through ORIS_Tools descriptor arrays
 * paired with DataTable arrays: a Get method fills a pair and keeps it in fields, and the matching
 * Update or Set method later saves that same pair, so each save needs its load first. Year, Month,
 * MonthWorkDays and two column names read from the parameters row are shared state that many
 * methods splice into SQL text. Period setup runs in one transaction: it saves the parameters,
 * creates missing month rows for every employee, writes working days and optionally fills worked
 * days from calendars. SUM and AVARAGE aggregate earlier results of the employee loaded by
 * GetEmployeeMonthAccruedsAndResults, and the page and row count properties expose figures of the
 * latest list reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Linq;
using System.Reflection;
using GalmeBex;
using System.IO;
using System.Runtime.InteropServices;

namespace OA_BusinessObject
{
    /// <summary>
    /// 
    /// BUSINESS OBJECT - Salary
    /// 
    /// </summary>
    [ComVisibleAttribute(true)]
    public class Salary : IDisposable
    {
        #region Declare workspace variables

        /// <summary>
        /// Shared helper that runs every query and save in this class. After a failed call, its
        /// ErrorNumber, ErrorDescription and ErrorCommand are copied into ActiveDatabase.ErrorAdd.
        /// It is disposed in Dispose(bool).
        /// </summary>
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Supplies GetWorkDays, the month working-day count used when no calendar and no stored
        /// value exists for a month.
        /// </summary>
        Tools MyTools = new Tools();
        /// <summary>
        /// Database context set by each public entry method. Its connections, transactions,
        /// timeouts, audit flags and error list are passed to every call, so private helpers assume
        /// an earlier public call has already set it.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// These two adapters are passed by reference only to the list read in
        /// GetDatatableEmployeeList. The same ORIS_Tools overload receives both: the SqlDataAdapter
        /// for SQL Server and the SqlCeDataAdapter for the Compact edition.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        /// <summary>
        /// RelGetProperties builds this pair with two entries (parameters and macro name), or with
        /// four when it also reads the current report numbers and one accrual row. SetSalaryPeriod
        /// saves this same pair, so GetSalaryPeriod or GetSalaryCalculateProperties must run before
        /// it.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase;
        private DataTable[] WorkingDataTable;
        /// <summary>
        /// Alias of WorkingDataTable[0] after a period load. SetProperties writes Year, Month and
        /// MonthWorkDays into its first row before the save, and permission checks receive this
        /// table.
        /// </summary>
        private DataTable DataTable_ = new DataTable();
        /// <summary>
        /// Year accrual rows of one employee, returned by GetEmployeeYearAccrueds with
        /// OnColumnChanging attached; Dispose detaches that handler.
        /// </summary>
        public DataTable DataTableEmployeeAccrueds = new DataTable();

        // read salary results
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseMacrosReport;
        private DataTable[] WorkingDataTableMacrosReport;

        /// <summary>
        /// Each descriptor and table pair below belongs to one list read and is rebuilt on every
        /// call. The paging properties read element [0] of the descriptor array, so they always
        /// report the most recent call of that list.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseResultArchive;
        private DataTable[] WorkingDataTableResultArchive;

        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseAccruedsArchive;
        private DataTable[] WorkingDataTableAccruedsArchive;

        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseEA;
        private DataTable[] WorkingDataTableEA;

        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseEL;
        private DataTable[] WorkingDataTableEL;

        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForAva;
        private DataTable[] WorkingDataTableForAVA;

        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseSRR;
        private DataTable[] WorkingDataTableSRR;

        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseASR;
        private DataTable[] WorkingDataTableASR;

        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseSA;
        private DataTable[] WorkingDataTableSA;

        /// <summary>
        /// Preset with one empty element so the field is not null before the first read;
        /// FillSalaryResult replaces both arrays on every call.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseSalaryResult = new ORIS_Tools.SaveDataToDatabasestruct[1];
        private DataTable[] WorkingDataTableSalaryResult = new DataTable[1];
        /// <summary>
        /// Starts with no columns. FillSalaryResult treats a column count of zero as the sign to
        /// load the selected year, month, macro and report number from the parameters table. After
        /// a successful call the table holds at least the added Month name column, so later calls
        /// use the Selected fields as they stand.
        /// </summary>
        public DataTable SalaryReportResult = new DataTable();

        // Emplyee salary result calculation
        public DataTable EmployeeMonthAccrueds;
        /// <summary>
        /// EmployeeMonthAccrueds and EmployeeResults are the first two tables of the EAR pair
        /// filled by GetEmployeeMonthAccruedsAndResults. After a successful call EmployeeResults
        /// always holds a row, a new unsaved one when none was stored.
        /// </summary>
        public DataTable EmployeeResults;

        /// <summary>
        /// Three-entry pair holding accruals, results and the employee lookup.
        /// UpdateEmployeeMonthAccruedsAndResults saves it, so GetEmployeeMonthAccruedsAndResults
        /// must run first; otherwise the array is null and the save throws.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseEAR;
        private DataTable[] WorkingDataTableEAR;

        /// <summary>
        /// ID of the parameters row read by RelGetProperties. ClearPublicVariables resets it to 0,
        /// and SetSalaryPeriod reads it again after the commit.
        /// </summary>
        private int _ID;
        /// <summary>
        /// Distinct OA_MacrosID and ReportNumber pairs stored for the current period, ordered by
        /// both; only GetSalaryCalculateProperties sets it.
        /// </summary>
        public DataTable CurrenctReportNumbers;

        // SalaryResults
        private int _OA_SalaryResultsID;
        // OA_DebitorCreditor
        private int _OA_DebitorCreditorID;

        /// <summary>
        /// These three are public, so callers can change them. Each is spliced directly into SQL
        /// text and passed to the permission checks, so it must name an existing view, table or
        /// column.
        /// </summary>
        public string ViewName = "ViewOA_SalaryParameters";
        public string TableName = "OA_SalaryParameters";
        public string IDFieldName = "OA_SalaryParametersID";

        /// <summary>
        /// Year and Month are read by nearly every query here. RelGetProperties,
        /// GetEmployeeYearAccrueds and GetEmployeeMonthAccruedsAndResults each overwrite them, so
        /// the last load decides the period that later calls work on.
        /// </summary>
        public int Year;
        public int Month;
        /// <summary>
        /// OA_MacrosID and OA_EmployeeID identify the result row used by SUM, AVARAGE and the
        /// employee month methods. GetSalaryCalculateProperties sets OA_MacrosID from the last
        /// stored report of the period.
        /// </summary>
        public int OA_MacrosID;
        public int OA_EmployeeID;
        private string _MacroName;

        /// <summary>
        /// Working days of the period month. It is written into the working-days column of accrual
        /// rows, compared with the J column in CheckAALessThanJEmployees, and rejected when zero by
        /// CheckPropertiesSalaryPeriod.
        /// </summary>
        public int MonthWorkDays;
        /// <summary>
        /// Both column names come from the parameters row and are trimmed and placed between square
        /// brackets in UPDATE statements, so they must name real OA_SalaryAccrueds columns.
        /// </summary>
        public string MonthWorkDaysColumnInAccruedTable;
        public string MonthWorkedDaysColumnInAccruedTable;
        public string ReportNumber;

        // select report
        public string SelectedYear;
        /// <summary>
        /// Selection read by FillSalaryResult. It is filled from the parameters row only while
        /// SalaryReportResult has no columns; after that, whatever callers assign is used.
        /// </summary>
        public string SelectedMonth;
        public string SelectedNumber;
        public string SelectedMacro;
        public string SelectedMacroID;

        // DB transaction
        private bool IsExternalDBTransaction;

        #endregion

        // IDisposable
        public void Dispose()
        {
            // Runs the shared cleanup with disposing set to true, then suppresses finalization,
            // following the standard IDisposable pattern.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Does only managed cleanup, and only when reached through Dispose().
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches OnColumnChanging, so the accrual table, which callers may still hold,
                // stops calling back into an object whose tools are disposed.
                if (DataTableEmployeeAccrueds != null) { DataTableEmployeeAccrueds.ColumnChanging -= OnColumnChanging; }

                // Dispose other objects
                if (MyORIS_Tools != null) { MyORIS_Tools.Dispose(); }
                if (MyTools != null) { MyTools.Dispose(); }
            }
        }

        /// <summary>
        /// Paging figures are read from element [0] of the descriptor array kept by the matching
        /// list read. Before the first read, or when the array is empty, each property returns 0.
        /// This pair follows GetDatatableEmployeeList.
        /// </summary>
        public int PageCountInEmployeeList
        {
            get
            {
                if (MySaveDataToDatabaseEL != null && MySaveDataToDatabaseEL.Length > 0) { return MySaveDataToDatabaseEL[0].PageCount; }
                return 0;
            }

        }
        public int RowCountInEmployeeList
        {
            get
            {
                if (MySaveDataToDatabaseEL != null && MySaveDataToDatabaseEL.Length > 0) { return MySaveDataToDatabaseEL[0].RowCount;}
                return 0;
            }
        }


        /// <summary>
        /// Follows GetEmployeeYearAccrueds, whose descriptor [0] carries the requested page size
        /// and page number.
        /// </summary>
        public int PageCountInEmployeeYearAccruedsList
        {
            get
            {
                if (MySaveDataToDatabaseEA != null && MySaveDataToDatabaseEA.Length > 0) { return MySaveDataToDatabaseEA[0].PageCount; }
                return 0;
            }

        }
        public int RowCountInEmployeeYearAccruedsList
        {
            get
            {
                if (MySaveDataToDatabaseEA != null && MySaveDataToDatabaseEA.Length > 0) { return MySaveDataToDatabaseEA[0].RowCount;}
                return 0;
            }
        }

        /// <summary>
        /// Follows GetDataTableReportResult and reflects the last report it read.
        /// </summary>
        public int PageCountInReportResultList
        {
            get
            {
                if (MySaveDataToDatabaseSRR != null && MySaveDataToDatabaseSRR.Length > 0) { return MySaveDataToDatabaseSRR[0].PageCount; }
                return 0;
            }

        }
        public int RowCountInReportResultList
        {
            get
            {
                if (MySaveDataToDatabaseSRR != null && MySaveDataToDatabaseSRR.Length > 0) { return MySaveDataToDatabaseSRR[0].RowCount;}
                return 0;
            }
        }

        /// <summary>
        /// Follows GetDataTableSalaryResultArchive and reflects the filter and page of its last
        /// call.
        /// </summary>
        public int PageCountInSalaryResultArchiveList
        {
            get
            {
                if (MySaveDataToDatabaseResultArchive != null && MySaveDataToDatabaseResultArchive.Length > 0) { return MySaveDataToDatabaseResultArchive[0].PageCount; }
                return 0;
            }

        }
        public int RowCountInSalaryResultArchiveList
        {
            get
            {
                if (MySaveDataToDatabaseResultArchive != null && MySaveDataToDatabaseResultArchive.Length > 0) { return MySaveDataToDatabaseResultArchive[0].RowCount; }
                return 0;
            }
        }
        /// <summary>
        /// Follows GetDataTableSalaryAccruedsArchive, which stores its local arrays in the archive
        /// fields so these values stay readable after it returns.
        /// </summary>
        public int PageCountInSalaryAccruedsArchiveList
        {
            get
            {
                if (MySaveDataToDatabaseAccruedsArchive != null && MySaveDataToDatabaseAccruedsArchive.Length > 0) { return MySaveDataToDatabaseAccruedsArchive[0].PageCount; }
                return 0;
            }

        }
        public int RowCountInSalaryAccruedsArchiveList
        {
            get
            {
                if (MySaveDataToDatabaseAccruedsArchive != null && MySaveDataToDatabaseAccruedsArchive.Length > 0) { return MySaveDataToDatabaseAccruedsArchive[0].RowCount; }
                return 0;
            }
        }

        /// <summary>
        /// Follows GetDataTableReportNumbers. The figures describe element [0], the distinct year,
        /// month, macro and report rows, not the macro name lookup in element [1].
        /// </summary>
        public int PageCountInSalaryReportNumbersList
        {
            get
            {
                if (MySaveDataToDatabaseASR != null && MySaveDataToDatabaseASR.Length > 0) { return MySaveDataToDatabaseASR[0].PageCount; }
                return 0;
            }

        }
        public int RowCountInSalaryReportNumbersList
        {
            get
            {
                if (MySaveDataToDatabaseASR != null && MySaveDataToDatabaseASR.Length > 0) { return MySaveDataToDatabaseASR[0].RowCount; }
                return 0;
            }
        }

        /// <summary>
        /// Follows GetDataTableSalaryAccounts and reflects the union query of its last call.
        /// </summary>
        public int PageCountInSalaryAccountsList
        {
            get
            {
                if (MySaveDataToDatabaseSA != null && MySaveDataToDatabaseSA.Length > 0) { return MySaveDataToDatabaseSA[0].PageCount; }
                return 0;
            }

        }
        public int RowCountInSalaryAccountsList
        {
            get
            {
                if (MySaveDataToDatabaseSA != null && MySaveDataToDatabaseSA.Length > 0) { return MySaveDataToDatabaseSA[0].RowCount; }
                return 0;
            }
        }

        // Escapes quotes of a text value placed into an SQL string literal
        private string SQLText(string Value)
        {
            // Doubling each single quote keeps the value inside one literal, so it's becomes
            // it''s. Null becomes an empty string, so callers always get a valid literal body.
            return (Value ?? "").Replace("'", "''");
        }

        // Escapes closing brackets of a column name placed between square brackets
        private string SQLName(string Value)
        {
            // Doubling each closing bracket keeps the name one bracketed identifier, so a]b
            // becomes a]]b. Null becomes an empty name.
            return (Value ?? "").Replace("]", "]]");
        }

        #region DB Execution


        /// <summary>
        /// Loads only the parameters row and the macro name, so MonthWorkDays comes from the
        /// parameters table alone.
        /// </summary>
        public bool GetSalaryPeriod(DataBase pActiveDataBase)
        {
            return RelGetProperties(pActiveDataBase, false);
        }

        /// <summary>
        /// Also loads the current report numbers and one accrual row, then sets MonthWorkDays from
        /// that row or counts it from the calendar.
        /// </summary>
        public bool GetSalaryCalculateProperties(DataBase pActiveDataBase)
        {
            return RelGetProperties(pActiveDataBase, true);
        }

        private bool RelGetProperties(DataBase pActiveDataBase, bool GetSalaryCalculateProperties = true)
        {
            // Kept in the field because SetSalaryPeriod and the private helpers it calls take the
            // database from here, not from a parameter.
            ActiveDatabase = pActiveDataBase;

            // Clear all public variables
            ClearPublicVariables();

            // MySaveDataToDatabase
            if (!GetSalaryCalculateProperties)
            {
                // Two entries for a plain period read, four when the calculation properties are
                // wanted. Indexes [2] and [3] are only touched under the same flag further down.
                MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[2];
               WorkingDataTable = new DataTable[2];
            }
            else
            {
                MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[4];
                WorkingDataTable = new DataTable[4];
            }

            // [0] - OA_SalaryParameters
            MySaveDataToDatabase[0].TableName = TableName;
            MySaveDataToDatabase[0].ID_FieldName = IDFieldName;
            // Index [0] is the only updatable entry here and is what SetSalaryPeriod saves. Its
            // filter is replaced below, either by the permission filter or by 1=2, which gives a
            // user without read rights an empty table with the same columns.
            MySaveDataToDatabase[0].SQL_SELECT_String = "SELECT " + IDFieldName + ",Year,Month,MonthWorkingDays FROM " + TableName;
            // filter
            if (!ActiveDatabase.IsTableReadable(TableName, ViewName))
            {
                MySaveDataToDatabase[0].WHERE_String = "1=2";
            }
            else
            {
                // The filter for ID 1 is passed to GetViewPermission, and its result becomes the
                // WHERE text of the read.
                MySaveDataToDatabase[0].WHERE_String = ActiveDatabase.GetViewPermission(TableName, "[" + IDFieldName + "]=1 ");
            }

            // [1] - OA_SalaryParameters , OA_Macros , OA_SalaryParametersID
            MySaveDataToDatabase[1].TableName = TableName;
            MySaveDataToDatabase[1].ID_FieldName = IDFieldName;
            // The RIGHT JOIN keeps the parameters row even when its OA_MacrosID matches no macro;
            // the two column names still load and Comment comes back null. TableIsNotForUpdate
            // keeps this join out of the save.
            MySaveDataToDatabase[1].SQL_SELECT_String = "SELECT [S].[MonthWorkingDaysColumnInAccruedTable],[S].[WorkedDaysColumnInAccruedTable],[M].[Comment] FROM [OA_Macros] AS [M] RIGHT JOIN  [OA_SalaryParameters] AS [S] ON [M].[OA_MacrosID] = [S].[OA_MacrosID]";
            MySaveDataToDatabase[1].TableIsNotForUpdate = true;

            if (GetSalaryCalculateProperties)
            {
                // [2] - OA_SalaryResults
                MySaveDataToDatabase[2].TableName = "OA_SalaryResults";
                MySaveDataToDatabase[2].ID_FieldName = "OA_SalaryResultsID";
                MySaveDataToDatabase[2].SQL_SELECT_String = "SELECT DISTINCT [OA_MacrosID],[ReportNumber] FROM [OA_SalaryResults]";
                // The subqueries tie the report list to whatever Year and Month the parameters row
                // holds, so no values are spliced in. When the table is readable, this text is
                // then passed through GetViewPermission.
                MySaveDataToDatabase[2].WHERE_String = " WHERE [Year] IN (SELECT [Year] FROM [OA_SalaryParameters] WHERE [OA_SalaryParametersID]=1) AND [Month] IN (SELECT [Month] FROM [OA_SalaryParameters] WHERE [OA_SalaryParametersID]=1)";
                MySaveDataToDatabase[2].ORDERBY_String = "[OA_MacrosID],[ReportNumber]";
                MySaveDataToDatabase[2].TableIsNotForUpdate = true;
                // filter
                if (!ActiveDatabase.IsTableReadable("OA_SalaryResults", "ViewOA_SalaryResults"))
                {
                    MySaveDataToDatabase[2].WHERE_String = "1=2";
                }
                else
                {
                    MySaveDataToDatabase[2].WHERE_String = ActiveDatabase.GetViewPermission("OA_SalaryResults", MySaveDataToDatabase[2].WHERE_String);
                }

                
                // [3] - OA_SalaryAccrueds
                MySaveDataToDatabase[3].TableName = "OA_SalaryAccrueds";
                MySaveDataToDatabase[3].ID_FieldName = "OA_SalaryAccruedsID";
                // Only one accrual row of the period is needed: its columns show whether the
                // working-days column exists, and its value supplies MonthWorkDays.
                MySaveDataToDatabase[3].SQL_SELECT_String = "SELECT TOP (1) * FROM OA_SalaryAccrueds";
                MySaveDataToDatabase[3].WHERE_String = " WHERE [Year] IN (SELECT [Year] FROM [OA_SalaryParameters] WHERE [OA_SalaryParametersID]=1) AND [Month] IN (SELECT [Month] FROM [OA_SalaryParameters] WHERE [OA_SalaryParametersID]=1)";
                MySaveDataToDatabase[3].TableIsNotForUpdate = true;
                
            }

            // read all tables
            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                // On a failed read the error is logged and nothing below runs, so Year, Month,
                // MonthWorkDays and the IDs stay at the zeros set by ClearPublicVariables.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            // [0] - OA_SalaryParameters
            DataTable_ = WorkingDataTable[0];
            if (DataTable_.Rows.Count > 0)
            {
                // Values are parsed with GetIntValue from their string form. Without a parameters
                // row these fields stay at zero, and CheckPropertiesSalaryPeriod later rejects the
                // period.
                _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString());
                Year = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["Year"].ToString());
                Month = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["Month"].ToString());
                MonthWorkDays = MyORIS_Tools.GetIntValue(DataTable_.Rows[0]["MonthWorkingDays"].ToString());
            }

            // [1] - OA_SalaryParameters , OA_Macros , OA_SalaryParametersID
            if (WorkingDataTable[1].Rows.Count > 0)
            {
                // ClearPublicVariables does not reset these three, so when this read returns no
                // row they keep the values of an earlier load.
                MonthWorkDaysColumnInAccruedTable = MyORIS_Tools.GetStringValue(WorkingDataTable[1].Rows[0]["MonthWorkingDaysColumnInAccruedTable"].ToString());
                MonthWorkedDaysColumnInAccruedTable = MyORIS_Tools.GetStringValue(WorkingDataTable[1].Rows[0]["WorkedDaysColumnInAccruedTable"].ToString());
                _MacroName = MyORIS_Tools.GetStringValue(WorkingDataTable[1].Rows[0]["Comment"].ToString());
            }


            if (GetSalaryCalculateProperties)
            {
                // [2] - OA_SalaryResults
                CurrenctReportNumbers = WorkingDataTable[2];
                if (WorkingDataTable[2].Rows.Count > 0)
                {
                    // The query orders by OA_MacrosID and then ReportNumber, so the last row holds
                    // the highest macro ID and, within it, the last report number. For pairs
                    // (3,'1'), (3,'2') and (5,'1') the result is macro 5 with report '1'.
                    OA_MacrosID = MyORIS_Tools.GetIntValue(WorkingDataTable[2].Rows[WorkingDataTable[2].Rows.Count - 1]["OA_MacrosID"].ToString());
                    ReportNumber = MyORIS_Tools.GetStringValue(WorkingDataTable[2].Rows[WorkingDataTable[2].Rows.Count - 1]["ReportNumber"].ToString());
                }

                // [3] - OA_SalaryAccrueds
                if (WorkingDataTable[3].Rows.Count > 0)
                {
                    // set month working days
                    bool ColumnExists = false;
                    // Column names are compared with ==, which is case-sensitive, so the stored
                    // name must match the table exactly. When no column matches, MonthWorkDays
                    // keeps the value read from the parameters row.
                    foreach (DataColumn Column_ in WorkingDataTable[3].Columns)
                    {
                        if (Column_.ColumnName == MonthWorkDaysColumnInAccruedTable)
                        {
                            ColumnExists = true;
                            break;
                        }
                    }
                    if (ColumnExists)
                    {
                        MonthWorkDays = MyORIS_Tools.GetIntValue(WorkingDataTable[3].Rows[0][MonthWorkDaysColumnInAccruedTable].ToString());
                    }
                }
                else // calculate
                {
                    // With no accrual row yet, the range runs from the first of Month to the first
                    // of the next month. Month 12 rolls over to January 1 of Year + 1, because new
                    // DateTime(Year, 13, 1) would throw; a Year or Month of 0 also makes this
                    // constructor throw.
                    DateTime FromDate = new DateTime(Year, Month, 1);
                    DateTime ToDate = FromDate;
                    if (Month>=12)
                    {
                        ToDate = new DateTime(Year + 1, 1, 1);
                    }
                    else
                    {
                        ToDate = new DateTime(Year, Month + 1, 1);
                    }
                    MonthWorkDays = MyTools.GetWorkDays(FromDate, ToDate);
                }
            }

            return true;
        }

        private void ClearPublicVariables()
        {
            // Resets only the period numbers and the report number. The column names, macro name
            // and CurrenctReportNumbers keep their previous values.
            _ID = 0;
            Year = 0;
            Month = 0;
            OA_MacrosID = 0;
            MonthWorkDays = 0;
            ReportNumber = "";
        }

        #endregion

        #region Properties

        private void SetProperties()
        {
            // With no parameters row loaded there is nothing to write back, so the save that
            // follows sees the table unchanged.
            if (DataTable_.Rows.Count == 0) { return; }
            DataTable_.Rows[0]["Year"] = Year;
            DataTable_.Rows[0]["Month"] = Month;
            DataTable_.Rows[0]["MonthWorkingDays"] = MonthWorkDays;
        }

        #region ID
        public int ID
        {
            get { return _ID; }
        }

        #endregion

        public int OA_SalaryResultsID
        {
            get { return _OA_SalaryResultsID; }
        }

        public int OA_DebitorCreditorID
        {
            get { return _OA_DebitorCreditorID; }
        }

        public string MacroName
        {
            get { return _MacroName; }
        }

        #endregion

        #region Salary period
        /// <summary>
        /// Works without loaded state. It reads the column name from the parameters row and the
        /// value from an accrual row of the requested Year and Month, using locals that hide the
        /// same-named fields, so no field of the object changes.
        /// </summary>
        public int GetMotnWorkDays(DataBase pActiveDatabase, int Year, int Month)
        {
            // get column name
            string MonthWorkDaysColumnInAccruedTable = MyORIS_Tools.GetValue("SELECT [MonthWorkingDaysColumnInAccruedTable] FROM [" + TableName + "] WHERE [" + IDFieldName + "]=1",
                                                                                pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            // get value
            string MonthWorkDays = MyORIS_Tools.GetValue("SELECT [" + MonthWorkDaysColumnInAccruedTable + "] FROM [OA_SalaryAccrueds] WHERE [Year]=" + Year.ToString() + " AND [Month]=" + Month.ToString(),
                                                                                pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            // An empty result falls back to MyTools.GetWorkDays over the whole month, with
            // December rolling into January of the next year.
            if (MonthWorkDays == "")
            {
                DateTime FromDate = new DateTime(Year, Month, 1);
                DateTime ToDate = FromDate;
                if (Month >= 12)
                {
                    ToDate = new DateTime(Year + 1, 1, 1);
                }
                else
                {
                    ToDate = new DateTime(Year, Month + 1, 1);
                }
                MonthWorkDays = MyTools.GetWorkDays(FromDate, ToDate).ToString();
            }

            return MyORIS_Tools.GetIntValue(MonthWorkDays);
        }

        /// <summary>
        /// Saves the period held in Year, Month and MonthWorkDays and prepares accrual rows for it.
        /// GetSalaryPeriod or GetSalaryCalculateProperties must run first, because the descriptors,
        /// DataTable_ and ActiveDatabase come from them. All steps share one transaction: the first
        /// failure skips the rest and rolls everything back.
        /// </summary>
        public bool SetSalaryPeriod(bool FillWorkedDays=false)
        {
            SetProperties();
            // SetProperties runs before this check, so the permission test sees the values about
            // to be saved.
            if (!ActiveDatabase.IsActionEnable(ActionTypeENUM.ActionType_Insert, ViewName, TableName, DataTable_))
            {
                return false;
            }

            // Validation happens before the transaction opens, so a rejected period leaves nothing
            // to roll back; each failing rule logs its own error.
            if (!CheckPropertiesSalaryPeriod(ActionTypeENUM.ActionType_Insert)) { return false; }

            // Transaction
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                    ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // update or create
            bool Success_ = MyORIS_Tools.SaveOneToManyDataToDatabase(1, ref _ID, -1, "Year", MySaveDataToDatabase, WorkingDataTable,
                // connection
                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                // base audit
                ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            // Update DataTableEmployeeAccrueds in order to add missing employee info
            if (Success_)
            {
                // Month rows must exist before SetMonthWorkingDays updates them. Worked days come
                // last: SetWorkedDays covers employees without a calendar and calendar employees
                // with no close, fired or valid-from date, then SetWorkedDaysForCloseOrFiredDays
                // covers the other calendar employees. Both fill only cells that are null or 0, so
                // hand-entered values stay.
                Success_ = AddMonthesForEmployees();
                if (Success_) { Success_ = SetMonthWorkingDays(); }
                if (Success_) {
                    if (FillWorkedDays) {
                        Success_ = SetWorkedDays();
                        if (Success_) {
                            Success_ = SetWorkedDaysForCloseOrFiredDays();}}}}

            // Commit/Rollback transaction
            if (!Success_)
            {
                // Rollback and commit receive the flag that DB_BeginTransaction filled, so they
                // act on the same transaction state that begin set up.
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,  ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "DBUpdateAction", "JaldaDor");
                return Success_;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            _ID = MyORIS_Tools.GetIntValue(DataTable_.Rows[0][IDFieldName].ToString()); // Set _ID after commit because id may change while transaction
            return Success_;
        }

        /// <summary>
        /// Fills the caller's AAJTable with the name, code, J and AA of every accrual row of the
        /// loaded Year and Month whose J exceeds MonthWorkDays, and returns false when at least one
        /// such row exists. Example: with MonthWorkDays 21, a row with J 23 is listed and the
        /// result is false.
        /// </summary>
        public bool CheckAALessThanJEmployees(DataTable AAJTable)
        {
            // check if exist more J days then month working days
            string SQL_CheckAALessThanJEmployees = "SELECT [OA_DebitorCreditor].[Name], [OA_DebitorCreditor].[Code], [OA_SalaryAccrueds].[J], [OA_SalaryAccrueds].[AA]" +
                     " FROM [OA_SalaryAccrueds] RIGHT JOIN [OA_Employee] RIGHT JOIN [OA_DebitorCreditor] ON [OA_DebitorCreditor].[OA_DebitorCreditorID] = [OA_Employee].[OA_DebitorCreditorID]" +
                     " ON [OA_Employee].[OA_EmployeeID] = [OA_SalaryAccrueds].[OA_EmployeeID] WHERE [Year]=" + Year + " AND [Month]=" + Month +
                     " AND " + MonthWorkDays.ToString() + " < [J]"; 


            // The RIGHT JOINs start from OA_DebitorCreditor, but the WHERE on Year and Month keeps
            // only rows that have an accrual match.
            MyORIS_Tools.FillDataTableFromDatabase(SQL_CheckAALessThanJEmployees, AAJTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (AAJTable.Rows.Count > 0)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Runs the all-employee month creation and the working-day fill in their own transaction.
        /// Both steps use the Year, Month, MonthWorkDays and column-name fields of the last period
        /// load, so one of the GetSalary methods must run on this object first.
        /// </summary>
        public bool AddMonthesForEmployeeAndSetMonthWorkingDays(DataBase pActiveDataBase, int OA_EmployeeID)
        {
            ActiveDatabase = pActiveDataBase;

            // Transaction
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                    ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // SetMonthWorkingDays runs only after the inserts succeed, because it updates the rows
            // they create.
            bool Success = AddMonthesForEmployees();
            if (Success) { Success = SetMonthWorkingDays(); }

            // Commit/Rollback transaction
            if (!Success)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition,  ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "AddMonthesForEmployeeAndSetMonthWorkingDays", "JaldaDor");
                return Success;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return Success;
        }

        /// <summary>
        /// Adds the year's month rows for one employee and then writes working days into all twelve
        /// months, overwriting any stored values.
        /// </summary>
        public bool AddAccruedMonthesForEmployee(DataBase pActiveDatabase, int OA_EmployeeID, int pYear)
        {
            return AddMonthesForEmployee(pActiveDatabase, OA_EmployeeID, pYear, true);
        }

        /// <summary>
        /// Creates the missing month rows of one employee for pYear, or for the parameters year
        /// when pYear is 0, then fills working days and possibly the K column. It reloads the
        /// period first, so Year, Month, MonthWorkDays and the column name reflect the parameters
        /// row. No transaction is opened here; statements run in whatever transaction
        /// pActiveDatabase already holds.
        /// </summary>
        public bool AddMonthesForEmployee(DataBase pActiveDatabase, int OA_EmployeeID, int pYear = 0, bool SetWorkingDaysForAllMonths = false)
        {
            // Get salary period
            GetSalaryPeriod(pActiveDatabase);
            //Check working days
            int YearFoRDIsyear = Year;
            if (pYear != 0)
            {
                YearFoRDIsyear = pYear;
            }

            // The NOT IN subquery makes the insert repeatable: only month numbers from
            // OA_SalaryMonthList that the employee lacks for that year are added, so a second run
            // inserts nothing.
            string SQLCommand = " INSERT INTO [OA_SalaryAccrueds] ([Year],[OA_EmployeeID],[Month]) "
                    + "SELECT " + YearFoRDIsyear + "," + OA_EmployeeID.ToString() + ",[OA_SalaryMonthList].[MonthNumber] FROM [OA_SalaryMonthList]"
                    + "WHERE [OA_SalaryMonthList].[MonthNumber] NOT IN (SELECT [Month] FROM [OA_SalaryAccrueds] AS [A] WHERE [A].[OA_EmployeeID]=" + OA_EmployeeID.ToString() +
                    " AND [A].[Year] = " + YearFoRDIsyear + ")";
            if (!MyORIS_Tools.RunSQLCommand(SQLCommand, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout,
                                                pActiveDatabase.MakeActionLog, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans, pActiveDatabase.OA_UsersID, "Salaty", "OA_Salary"))
            {
                return false;
            }
            // get default calendar
            string CalendarsID = MyORIS_Tools.GetValue("OA_CalendarsID", "OA_Employee", "WHERE [OA_EmployeeID]=" + OA_EmployeeID.ToString(),
                                                                                        pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout,
                                                                                        pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            // get left over from previous year
            string AccumulatedPension = MyORIS_Tools.GetValue("AccumulatedPension", "OA_DebitorCreditor", "WHERE [OA_DebitorCreditorID] IN (SELECT [OA_DebitorCreditorID] FROM [OA_Employee] WHERE [OA_EmployeeID]=" + OA_EmployeeID.ToString() + ")",
                                                                pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout,
                                                                pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            // K  cell
            string RepeatableField_K = MyORIS_Tools.GetValue("RepeatableField", "OA_SalaryAccruedFields", "WHERE [Name]=N'K'",
                                                                pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout,
                                                                pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
            // fill working days
            if (!SetWorkingDaysForAllMonths)
            {
                // set month working days as default to empty
                if (CalendarsID == "")
                {
                    // Without a calendar, the MonthWorkDays of the parameters month is used; with
                    // one, that calendar's count for the month. Only cells that are null or 0 are
                    // written, and only the parameters Month is touched, even when pYear names
                    // another year.
                    SQLCommand = "UPDATE [OA_SalaryAccrueds] SET [" + MonthWorkDaysColumnInAccruedTable.Trim() + "]=" + MonthWorkDays.ToString() +
                          " WHERE ([" + MonthWorkDaysColumnInAccruedTable.Trim() + "] IS NULL OR [" + MonthWorkDaysColumnInAccruedTable.Trim() + "]=0)" +
                          " AND [Year]=" + YearFoRDIsyear + " AND [Month]=" + Month + " AND [OA_EmployeeID]=" + OA_EmployeeID.ToString();
                }
                else
                {
                    // GetNumberOfWorkingDaysInMonth reads through ActiveDatabase, which
                    // GetSalaryPeriod has just set to pActiveDatabase.
                    SQLCommand = "UPDATE [OA_SalaryAccrueds] SET [" + MonthWorkDaysColumnInAccruedTable.Trim() + "]=" + GetNumberOfWorkingDaysInMonth(ActiveDatabase, MyORIS_Tools.GetIntValue(CalendarsID), YearFoRDIsyear, Month) +
                         " WHERE ([" + MonthWorkDaysColumnInAccruedTable.Trim() + "] IS NULL OR [" + MonthWorkDaysColumnInAccruedTable.Trim() + "]=0)" +
                         " AND [Year]=" + YearFoRDIsyear + " AND [Month]=" + Month + " AND [OA_EmployeeID]=" + OA_EmployeeID.ToString();
                }
                if (!MyORIS_Tools.RunSQLCommand(SQLCommand, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout,
                                                    pActiveDatabase.MakeActionLog, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans, pActiveDatabase.OA_UsersID, "Salaty", "OA_Salary"))
                {
                    return false;
                }
            }
            else // set month working days as default not empty
            {
                // Every month of the year is overwritten, whatever it held. When GetIntValue of
                // CalendarsID gives 0, month 12 counts from December 1 to MonthStart.AddMonths(1),
                // which is January 1 of the next year.
                for (int WorkingDaysMonth = 1; WorkingDaysMonth <= 12; WorkingDaysMonth++)
                {
                    DateTime MonthStart = new DateTime(YearFoRDIsyear, WorkingDaysMonth, 1);
                    int MonthDays = (MyORIS_Tools.GetIntValue(CalendarsID) == 0 ? MyTools.GetWorkDays(MonthStart, MonthStart.AddMonths(1)) : GetNumberOfWorkingDaysInMonth(ActiveDatabase, MyORIS_Tools.GetIntValue(CalendarsID), YearFoRDIsyear, WorkingDaysMonth));
                    SQLCommand = "UPDATE [OA_SalaryAccrueds] SET [" + MonthWorkDaysColumnInAccruedTable.Trim() + "]=" + MonthDays +
                         " WHERE [Year]=" + YearFoRDIsyear + " AND [Month]=" + WorkingDaysMonth + " AND [OA_EmployeeID]=" + OA_EmployeeID.ToString();
                    if (!MyORIS_Tools.RunSQLCommand(SQLCommand, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout,
                                                        pActiveDatabase.MakeActionLog, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans, pActiveDatabase.OA_UsersID, "Salaty", "OA_Salary"))
                    {
                        return false;
                    }
                }
            }
            // set permanent fields
            if (MyORIS_Tools.GetBooleanValue(AccumulatedPension) && MyORIS_Tools.GetBooleanValue(RepeatableField_K))
            {
                // K cell
                SQLCommand = "UPDATE [OA_SalaryAccrueds] SET [K]=1 WHERE [Year]=" + YearFoRDIsyear + " AND [OA_EmployeeID]=" + OA_EmployeeID.ToString();
                // Runs only when both the employee's AccumulatedPension flag and the
                // RepeatableField flag of field K read as true. It sets K to 1 in every month of
                // the year, including rows that already existed.
                if (!MyORIS_Tools.RunSQLCommand(SQLCommand, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout,
                                                   pActiveDatabase.MakeActionLog, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans, pActiveDatabase.OA_UsersID, "Salaty", "OA_Salary"))
                {
                    return false;
                }
            }

            return true;
        }



        #region Private methods
        /// <summary>
        /// Creates the missing month rows of Year for every employee, then seeds the new rows with
        /// repeatable field values copied from each employee's December row of the latest earlier
        /// year. The highest accrual ID is taken before the insert, and the updates are limited to
        /// IDs above it, so they reach only rows this call created.
        /// </summary>
        private bool AddMonthesForEmployees()
        {
            string SQLCommand = "";

            // ADD NEW EMPLOYEES
            // get last OA_SalaryAccruedsID before
            string OA_SalaryAccruedsLastID = MyORIS_Tools.GetValue("SELECT MAX([OA_SalaryAccruedsID]) FROM [OA_SalaryAccrueds]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // get last year month
            string SalaryAccrueds_LastYear = MyORIS_Tools.GetValue("SELECT MAX([Year]) FROM [OA_SalaryAccrueds] WHERE [Year] < " + Year, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);


            // get repeatable fields
            DataTable RepeatableFieldsTable = new DataTable();
            // The repeatable field names become the column list of the next query, comma separated
            // and without brackets, for example Rate,Note.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_SalaryAccruedFields] WHERE [RepeatableField] = 'TRUE'", RepeatableFieldsTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            string RepeatableFieldsString = string.Join(",", RepeatableFieldsTable.AsEnumerable().Select(f => f.Field<string>("Name")).ToArray());
            // Reset drops the name-only schema, so the second fill builds its own columns from the
            // new select.
            RepeatableFieldsTable.Reset();
            // Only employees with a December row in that earlier year appear here, so an employee
            // with no such row gets no copied values.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_EmployeeID]," + RepeatableFieldsString + " FROM [OA_SalaryAccrueds] WHERE [Year] = " + SalaryAccrueds_LastYear + " AND [Month] = 12", RepeatableFieldsTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // accruds
            SQLCommand = " INSERT INTO [OA_SalaryAccrueds] ([Year],[OA_EmployeeID],[Month]) "
                     + "SELECT " + Year + ",[OA_Employee].[OA_EmployeeID],[OA_SalaryMonthList].[MonthNumber] FROM [OA_Employee],[OA_SalaryMonthList]"
                     + "WHERE [OA_SalaryMonthList].[MonthNumber] NOT IN (SELECT [Month] FROM [OA_SalaryAccrueds] AS [A] WHERE [A].[OA_EmployeeID]=[OA_Employee].[OA_EmployeeID] AND [A].[Year]=" + Year + ")"; 

            // Cross-joining employees with month numbers and filtering through NOT IN inserts
            // exactly the missing employee-month pairs; existing rows keep their data.
            if (!MyORIS_Tools.RunSQLCommand(SQLCommand, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                             ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, "Salaty", "OA_Salary"))
            {
                return false;
            }

            // UPDATE NEW EMPLOYEES
            foreach (DataRow row in RepeatableFieldsTable.Rows)
            {
                // Build update string string
                string UpdateString = "";
                // Column 0 is OA_EmployeeID, so the loop starts at 1 and adds a comma after every
                // column except the last. Example: Rate 12.5 and an empty Note give Rate= followed
                // by SQLNumber's text for 12.5, then ,Note=NULL.
                for (int i = 1; i < row.ItemArray.Length; i++)
                {
                    string CellName = RepeatableFieldsTable.Columns[i].ToString();
                    if (RepeatableFieldsTable.Columns[i].DataType == typeof(Boolean))
                    {
                        // Booleans are written as 1 or 0 from their text form, so any value other
                        // than True, including DBNull, becomes 0.
                        UpdateString += CellName + "=" + (row[CellName].ToString().ToUpper() == "TRUE" ? "1" : "0") + (i + 1 < row.ItemArray.Length ? "," : "");
                    }
                    else if (RepeatableFieldsTable.Columns[i].DataType == typeof(String))
                    {
                        // Strings are quoted through SQLText. An empty or null cell becomes NULL,
                        // because DBNull.ToString returns an empty string.
                        UpdateString += CellName + "=" + (row[CellName].ToString() == "" ? "NULL" : "'" + SQLText(row[CellName].ToString()) + "'") + (i + 1 < row.ItemArray.Length ? "," : "");
                    }
                    else if (RepeatableFieldsTable.Columns[i].DataType == typeof(DateTime))
                    {
                        // Dates go through SQLDateTime after a round trip through their text form;
                        // every other type falls through to SQLNumber.
                        UpdateString += CellName + "=" + (row[CellName].ToString() == "" ? "NULL" : MyORIS_Tools.SQLDateTime(DateTime.Parse(row[CellName].ToString()), true)) + (i + 1 < row.ItemArray.Length ? "," : "");
                    }
                    else
                    {
                        UpdateString += CellName + "=" + (row[CellName].ToString() == "" ? "NULL" : MyORIS_Tools.SQLNumber(row[CellName].ToString())) + (i + 1 < row.ItemArray.Length ? "," : "");
                    }
                }

                // The ID bound taken before the insert limits the update to freshly created rows
                // of this employee and Year.
                SQLCommand = "UPDATE [OA_SalaryAccrueds] SET " + UpdateString +" WHERE [OA_EmployeeID] = " + row["OA_EmployeeID"] + " AND [Year] = " + Year + " AND [OA_SalaryAccruedsID] > " + OA_SalaryAccruedsLastID;
                if (!MyORIS_Tools.RunSQLCommand(SQLCommand, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                    ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, "Salaty", "OA_Salary"))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes the month working days into every employee's row for Year and Month, overwriting
        /// existing values. Employees without a calendar get MonthWorkDays, and each calendar's
        /// employees get that calendar's count. The calendar updates run only when the calendar
        /// list is read; otherwise the method returns true after the first update alone.
        /// </summary>
        private bool SetMonthWorkingDays()
        {
            string SQLCommand;

            // fill month working days
            SQLCommand = "UPDATE [OA_SalaryAccrueds] SET [" + MonthWorkDaysColumnInAccruedTable.Trim() + "]=" + MonthWorkDays.ToString() +
                         " WHERE [Year]=" + Year + " AND [Month]=" + Month + " AND [OA_EmployeeID] IN (SELECT [OA_EmployeeID] FROM [OA_Employee] WHERE [OA_CalendarsID] IS NULL)";
            if (!MyORIS_Tools.RunSQLCommand(SQLCommand, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                            ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, "Salaty", "OA_Salary"))
            {
                return false;
            }

            DataTable CalendarsTable = new DataTable();
            if (MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_CalendarsID] FROM [OA_Calendars]", CalendarsTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans))
            {
                // The range runs from the first of Month to the first of the next month.
                // GetNumberOfWorkingDaysByPeriod counts the start day and stops before the end
                // day, so a 30-day month spans exactly 30 days.
                DateTime FromDate = new DateTime(Year, Month, 1);
                DateTime ToDate = FromDate;
                if (Month >= 12)
                {
                    ToDate = new DateTime(Year + 1, 1, 1);
                }
                else
                {
                    ToDate = new DateTime(Year, Month + 1, 1);
                }
                foreach (DataRow CalendarRow in CalendarsTable.Rows)
                {
                    // The count is computed once per calendar and applied to all of its employees
                    // in one statement. A calendar with no employees still costs a count and an
                    // update that changes no rows.
                    int MonthWorkingDays = GetNumberOfWorkingDaysByPeriod(ActiveDatabase, MyORIS_Tools.GetIntValue(CalendarRow[0].ToString()), FromDate, ToDate);
                    SQLCommand = "UPDATE [OA_SalaryAccrueds] SET [" + MonthWorkDaysColumnInAccruedTable.Trim() + "]=" + MonthWorkingDays.ToString() +
                                " WHERE [Year]=" + Year + " AND [Month]=" + Month + " AND [OA_EmployeeID] IN (SELECT [OA_EmployeeID] FROM [OA_Employee]" +
                                " WHERE [OA_CalendarsID]=" + MyORIS_Tools.GetIntValue(CalendarRow[0].ToString()) + ")";
                    if (!MyORIS_Tools.RunSQLCommand(SQLCommand, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                      ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, "Salaty", "OA_Salary"))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Groups employees the same way as SetMonthWorkingDays but writes the worked-days column,
        /// and only into cells that are null or 0, so entered values survive. Calendar employees
        /// with a CloseDate, FiredDate or ValidFrom are left out here for
        /// SetWorkedDaysForCloseOrFiredDays. Employees without a calendar get the full
        /// MonthWorkDays whatever their dates.
        /// </summary>
        private bool SetWorkedDays()
        {
            string SQLCommand;

            // fill month worked days
            SQLCommand = "UPDATE [OA_SalaryAccrueds] SET [" + MonthWorkedDaysColumnInAccruedTable.Trim() + "]=" + MonthWorkDays.ToString() +
                         " WHERE [Year]=" + Year + " AND [Month]=" + Month + " AND ([" + MonthWorkedDaysColumnInAccruedTable.Trim() + "] IS NULL OR [" + MonthWorkedDaysColumnInAccruedTable.Trim() + "]=0)" +
                         " AND [OA_EmployeeID] IN (SELECT [OA_EmployeeID] FROM [OA_Employee] WHERE [OA_CalendarsID] IS NULL)";
            if (!MyORIS_Tools.RunSQLCommand(SQLCommand, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                            ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, "Salaty", "OA_Salary"))
            {
                return false;
            }

            DataTable CalendarsTable = new DataTable();
            if (MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_CalendarsID] FROM [OA_Calendars]", CalendarsTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans))
            {
                DateTime FromDate = new DateTime(Year, Month, 1);
                DateTime ToDate = FromDate;
                if (Month >= 12)
                {
                    ToDate = new DateTime(Year + 1, 1, 1);
                }
                else
                {
                    ToDate = new DateTime(Year, Month + 1, 1);
                }
                foreach (DataRow CalendarRow in CalendarsTable.Rows)
                {
                    // Each calendar employee still in the filter is credited with the calendar's
                    // full month of working days.
                    int MonthWorkedDays = GetNumberOfWorkingDaysByPeriod(ActiveDatabase, MyORIS_Tools.GetIntValue(CalendarRow[0].ToString()), FromDate, ToDate);
                    SQLCommand = "UPDATE [OA_SalaryAccrueds] SET [" + MonthWorkedDaysColumnInAccruedTable.Trim() + "]=" + MonthWorkedDays.ToString() +
                                 " WHERE [Year]=" + Year + " AND [Month]=" + Month + " AND ([" + MonthWorkedDaysColumnInAccruedTable.Trim() + "] IS NULL OR [" + MonthWorkedDaysColumnInAccruedTable.Trim() + "]=0) AND [OA_EmployeeID] IN (SELECT [OA_EmployeeID] FROM [OA_Employee]" +
                                 " WHERE [OA_CalendarsID]=" + MyORIS_Tools.GetIntValue(CalendarRow[0].ToString()) + " AND [CloseDate] IS NULL AND [FiredDate] IS NULL AND [ValidFrom] IS NULL)";
                    if (!MyORIS_Tools.RunSQLCommand(SQLCommand, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                      ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, "Salaty", "OA_Salary"))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Handles calendar employees with any of CloseDate, FiredDate or ValidFrom set. Each gets
        /// the calendar working days of the part of the month they were employed, written only into
        /// a worked-days cell that is null or 0.
        /// </summary>
        private bool SetWorkedDaysForCloseOrFiredDays()
        {
            string SQLCommand;

            DataTable Table = new DataTable();
            string BasicSQL = "SELECT [OA_EmployeeID],[OA_CalendarsID],[CloseDate],[FiredDate],[ValidFrom] " +
                                         "FROM [OA_Employee] " +
                                         "WHERE [OA_CalendarsID] IS NOT NULL AND [OA_CalendarsID]>0 AND ([CloseDate] IS NOT NULL OR [FiredDate] IS NOT NULL OR [ValidFrom] IS NOT NULL)";
            if (MyORIS_Tools.FillDataTableFromDatabase(BasicSQL, Table, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans))
            {
                int CalendarsID;
                int EmployeeID;
                DateTime FromDate;
                DateTime ToDate;
                DateTime CloseDate;
                DateTime FiredDate;
                DateTime ValidFrom;
                foreach (DataRow row in Table.Rows)
                {
                    CalendarsID = MyORIS_Tools.GetIntValue(row["OA_CalendarsID"].ToString());
                    EmployeeID = MyORIS_Tools.GetIntValue(row["OA_EmployeeID"].ToString());

                    // Set period to check
                    FromDate = new DateTime(Year, Month, 1);
                    ToDate = FromDate;
                    // MaxValue makes a missing CloseDate or FiredDate lose every comparison below,
                    // so it never shortens the period. A missing ValidFrom equals FromDate, so it
                    // never moves the start.
                    CloseDate = DateTime.MaxValue;
                    FiredDate = DateTime.MaxValue;
                    ValidFrom = FromDate;
                    if (Month >= 12)
                    {
                        ToDate = new DateTime(Year + 1, 1, 1);
                    }
                    else
                    {
                        ToDate = new DateTime(Year, Month + 1, 1);
                    }
                    // Set CloseDate or FiredDate date if nessesary
                    if (!System.DBNull.Value.Equals(row["CloseDate"]))
                    {
                        CloseDate = DateTime.Parse(row["CloseDate"].ToString());
                    }
                    if (!System.DBNull.Value.Equals(row["FiredDate"]))
                    {
                        FiredDate = DateTime.Parse(row["FiredDate"].ToString());
                    }
                    if (!System.DBNull.Value.Equals(row["ValidFrom"]))
                    {
                        ValidFrom = DateTime.Parse(row["ValidFrom"].ToString());
                    }
                    // The earlier of the two end dates applies, and only when it falls before the
                    // first of the next month; on a tie CloseDate is used. Example: FiredDate on
                    // the 15th and no CloseDate set ToDate to the 15th, so days 1 to 14 are
                    // counted.
                    if (CloseDate < ToDate && CloseDate <= FiredDate)
                    {
                        ToDate = CloseDate;
                    }
                    else if (FiredDate < ToDate && FiredDate < CloseDate)
                    {
                        ToDate = FiredDate;
                    }
                    // A ValidFrom later in the month moves the start to that day, with its time
                    // dropped. A start after ToDate, or an end date before the month, yields 0
                    // through the FromDate > ToDate check in GetNumberOfWorkingDaysByPeriod.
                    if (ValidFrom > FromDate)
                    {
                        FromDate = new DateTime(ValidFrom.Year, ValidFrom.Month, ValidFrom.Day);
                    }

                    // Calculate working days
                    int MonthWorkedDays = GetNumberOfWorkingDaysByPeriod(ActiveDatabase, CalendarsID, FromDate, ToDate);

                    SQLCommand = "UPDATE [OA_SalaryAccrueds] SET [" + MonthWorkedDaysColumnInAccruedTable.Trim() + "]=" + MonthWorkedDays.ToString() +
                                     " WHERE [Year]=" + Year + " AND [Month]=" + Month + " AND ([" + MonthWorkedDaysColumnInAccruedTable.Trim() + "] IS NULL OR [" + MonthWorkedDaysColumnInAccruedTable.Trim() + "]=0) AND [OA_EmployeeID]=" + EmployeeID.ToString();
                    if (!MyORIS_Tools.RunSQLCommand(SQLCommand, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                                      ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, "Salaty", "OA_Salary"))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        #endregion


        /// <summary>
        /// Checks the period before it is saved and reports every failing rule, not just the first,
        /// each under its own error number. The rules are: Year is not 0, Month is within 1 to 12,
        /// the working-days column name is not empty, and MonthWorkDays is not 0.
        /// </summary>
        private bool CheckPropertiesSalaryPeriod(ActionTypeENUM UpdateAction)
        {
            bool NoErrors = true;

            // Check 

            if (Year == 0)
            {
                ActiveDatabase.ErrorAdd(51151, "", "", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor");
                NoErrors = false;
            }
            if (Month < 1 || Month > 12)
            {
                ActiveDatabase.ErrorAdd(51152, "", "", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor");
                NoErrors = false;
            }
            if (MonthWorkDaysColumnInAccruedTable == "")
            {
                ActiveDatabase.ErrorAdd(51153, "", "Fill salary parameters.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor");
                NoErrors = false;
            }
            if (MonthWorkDays == 0)
            {
                ActiveDatabase.ErrorAdd(51154, "", "", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckProperties", "JaldaDor");
                NoErrors = false;
            }

            return NoErrors;
        }


        #endregion

        #region Employee Year Accrueds

        /// <summary>
        /// Returns DataTableEmployeeAccrueds after a successful load, or null when the read failed.
        /// </summary>
        public DataTable GetDataTableEmployeeYearAccrueds(DataBase pActiveDataBase, int OA_EmployeeID, int SELECT_TOP_RecordsCount = 0, int PageNumber=0)
        {
            // get salary result for selected employee
            if (!GetEmployeeYearAccrueds(pActiveDataBase, OA_EmployeeID, SELECT_TOP_RecordsCount, PageNumber)) { return null; }

            return DataTableEmployeeAccrueds;
        }

        /// <summary>
        /// Loads all accrual rows of one employee for the parameters year, sorted by month and
        /// optionally paged, and keeps the descriptor pair for UpdateEmployeeYearAccrueds. Year and
        /// Month are refreshed from the parameters row, so later checks and SetRepeatableFields use
        /// that year.
        /// </summary>
        public bool GetEmployeeYearAccrueds(DataBase pActiveDatabase, int OA_EmployeeID, int SELECT_TOP_RecordsCount = 0, int PageNumber=0)
        {
            ActiveDatabase = pActiveDatabase;

            // 
            MySaveDataToDatabaseEA = new ORIS_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTableEA = new DataTable[2];

            // [0]
            MySaveDataToDatabaseEA[0].TableName = "OA_SalaryAccrueds";
            MySaveDataToDatabaseEA[0].ID_FieldName = "OA_SalaryAccruedsID";
            // The year comes from a subquery on the parameters row, so rows of other years never
            // load; CheckProperties compares against the same value when saving.
            MySaveDataToDatabaseEA[0].WHERE_String = " WHERE [Year] IN (SELECT [Year] FROM [OA_SalaryParameters] WHERE [OA_SalaryParametersID]=1) AND [OA_EmployeeID] = " + OA_EmployeeID.ToString();
            MySaveDataToDatabaseEA[0].ORDERBY_String = "[Month]";
            MySaveDataToDatabaseEA[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseEA[0].SELECT_PageNumber = PageNumber;

            // [1]
            MySaveDataToDatabaseEA[1].TableName = TableName;
            MySaveDataToDatabaseEA[1].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseEA[1].SQL_SELECT_String = "SELECT Year,Month FROM " + TableName;
            MySaveDataToDatabaseEA[1].WHERE_String = "[OA_SalaryParametersID]=1";
            // Element [1] only supplies Year and Month and is marked not for update, so the save
            // writes back only the accrual rows.
            MySaveDataToDatabaseEA[1].TableIsNotForUpdate = true;

            // read tables
            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabaseEA, WorkingDataTableEA, pActiveDatabase.DBCeConnection, pActiveDatabase.oCeTrans, pActiveDatabase.DBConnection, pActiveDatabase.oTrans, pActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            // Get Employee MonthAccrueds
            DataTableEmployeeAccrueds = WorkingDataTableEA[0];

            // A handler is added on every load to the table just read; Dispose removes it only
            // from the table held last.
            DataTableEmployeeAccrueds.ColumnChanging += OnColumnChanging;


            // Get Employee salary results
            if (WorkingDataTableEA[1].Rows.Count > 0)
            {
                Year = MyORIS_Tools.GetIntValue(WorkingDataTableEA[1].Rows[0]["Year"].ToString());
                Month = MyORIS_Tools.GetIntValue(WorkingDataTableEA[1].Rows[0]["Month"].ToString());
            }

            return true;
        }

        /// <summary>
        /// Runs before an edited cell is stored and enforces that AA is not below J in the same
        /// row. A value that breaks this rule is logged through ErrorAdd with the employee's legal
        /// name and replaced with DBNull, so the cell ends up empty rather than keeping its
        /// previous value.
        /// </summary>
        private void OnColumnChanging(Object sender, System.Data.DataColumnChangeEventArgs args)
        {
            // Get employee
            Employee Employee_ = new Employee();
            // The employee is fetched on every cell change, even for columns not checked below,
            // because the name is read before the column test. This parse lies outside the try
            // block.
            Employee_.GetByID(int.Parse(args.Row["OA_EmployeeID"].ToString()), ActiveDatabase, true);
            string Employee_Name = Employee_.LegalName;

            try
            {
                // J
                if (args.Column.ColumnName == "AA")
                {
                    // Example: J holds 5 and AA is set to 3; since 3 < 5, the error is logged and
                    // AA becomes DBNull. A J that does not parse counts as 0, so any non-negative
                    // AA passes.
                    int J = 0;
                    int.TryParse(args.Row["J"].ToString(), out J);
                    // int.Parse throws for an empty or non-numeric proposed value, including
                    // DBNull being written; the empty catch below then lets that value through
                    // unchecked.
                    if (int.Parse(args.ProposedValue.ToString()) < J)
                    {
                        ActiveDatabase.ErrorAdd(51204, "", "[" + Employee_Name + "] [" + args.ProposedValue.ToString() + " < " + J.ToString() + "]\n[OA_EmployeeID=" + args.Row["OA_EmployeeID"] + "], [Month=" + Month + "]", "",
                                                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "OnColumnChanging", "JaldaDor");
                        args.ProposedValue = DBNull.Value;
                    }
                }
                // AA
                else if (args.Column.ColumnName == "J")
                {
                    // The mirror rule for J: a proposed J above AA is refused. An AA that does not
                    // parse counts as 0, so any positive J is then refused.
                    int AA = 0;
                    int.TryParse(args.Row["AA"].ToString(), out AA);
                    if (int.Parse(args.ProposedValue.ToString()) > AA)
                    {
                        ActiveDatabase.ErrorAdd(51204, "", "[" + Employee_Name + "] [" + args.ProposedValue.ToString() + " > " + AA.ToString() + "]\n[OA_EmployeeID=" + args.Row["OA_EmployeeID"] + "], [Month=" + args.Row["Month"].ToString() + "]", "",
                                                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "OnColumnChanging", "JaldaDor");
                        args.ProposedValue = DBNull.Value;
                    }
                }
            }
            catch { }
            // The lookup object is released after the try, whether or not a check threw.
            Employee_.Dispose(); Employee_ = null;
        }

        /// <summary>
        /// When ColumnName is flagged repeatable, copies the value in row pCurrentRowForMonth into
        /// the following rows. Copying stops at the month before the employee's next stored salary
        /// result in Year, or runs through the last row when no later result exists. Row indexes
        /// are zero-based, so row i holds month i + 1 given the month order of
        /// GetEmployeeYearAccrueds. The found month is returned through
        /// ExistsSalaryResultInArchive, 0 when none; the method always returns true.
        /// </summary>
        public bool SetRepeatableFields(DataTable EmployeeAccruedsDT, int EmployeeID, string ColumnName, int pCurrentRowForMonth, ref int ExistsSalaryResultInArchive)
        {
            ExistsSalaryResultInArchive = 0;
            // check if repeatable field
            if (pCurrentRowForMonth <= 11 && MyORIS_Tools.GetBooleanValue(MyORIS_Tools.GetValue("[RepeatableField]", "[OA_SalaryAccruedFields]", "WHERE [Name]=N'" + SQLText(ColumnName) + "'",
                                                                                                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null)))
            {
                // Get month for change
                ExistsSalaryResultInArchive = MyORIS_Tools.GetIntValue(
                    MyORIS_Tools.GetValue("SELECT Top(1) [Month] FROM [OA_SalaryResults] WHERE OA_EmployeeID = " + EmployeeID + " AND Year = '" + Year.ToString() + "' AND Month > " + (pCurrentRowForMonth + 1) + " ORDER BY [Month]",
                                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));
                // Example: editing March (row 2) with a stored result in June gives 6 and
                // MonthToChange 5, so the loop writes rows 3 and 4, April and May. With no later
                // result, MonthToChange is 12 and rows 3 to 11 are written.
                int MonthToChange = (ExistsSalaryResultInArchive == 0 ? 12 : ExistsSalaryResultInArchive - 1);
                try
                {
                    // Change months after current month
                    for (int i = (pCurrentRowForMonth + 1); i < MonthToChange; i++)
                    {
                        // If EmployeeAccruedsDT is DataTableEmployeeAccrueds, each copy passes
                        // through OnColumnChanging, so copies of AA and J are checked like manual
                        // edits. A row index beyond the table throws, and the catch stops the
                        // copying there.
                        EmployeeAccruedsDT.Rows[i][ColumnName] = EmployeeAccruedsDT.Rows[pCurrentRowForMonth][ColumnName];
                    }
                    // AcceptChanges marks every row of the table Unchanged, including edits made
                    // before this call, so anything that selects rows by RowState no longer sees
                    // them as pending.
                    EmployeeAccruedsDT.AcceptChanges();
                }
                catch { }
            }
            return true;
        }


        /// <summary>
        /// Saves the accrual rows loaded by GetEmployeeYearAccrueds after a permission check and
        /// the year check, inside a transaction that is rolled back if the save fails.
        /// </summary>
        public bool UpdateEmployeeYearAccrueds()
        {
            // Check action permission
            ActionTypeENUM UpdateAction = ActionTypeENUM.ActionType_Update;
            if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_SalaryAccrueds", "OA_SalaryAccrueds", DataTableEmployeeAccrueds)) { return false; } // Check access

            // Check properties
            if (!CheckProperties(UpdateAction))
            {
                return false;
            }

            // Transaction
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                        ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // update or create
            bool Success_;
            Success_ = MyORIS_Tools.SaveDataToDatabase(MySaveDataToDatabaseEA, WorkingDataTableEA,
                                                        // database connection
                                                        ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                                                        // base audit
                                                        ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            // Commit/Rollback transaction
            if (!Success_)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "DBUpdateAction", "JaldaDor");
                return Success_;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);


            return Success_;
        }

        /// <summary>
        /// Refuses the save when ActiveDatabase already reports an error, or when any loaded row's
        /// Year text differs from the parameters year read now. The years are compared as strings,
        /// and the first mismatch logs its error and stops the loop.
        /// </summary>
        private bool CheckProperties(ActionTypeENUM UpdateAction)
        {
            // 
            if (ActiveDatabase.IsError()) { return false; }

            // Check year
            string SalaryYear = MyORIS_Tools.GetValue("SELECT Year FROM " + TableName + " WHERE [OA_SalaryParametersID]=1",
                                                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            foreach (DataRow Row in WorkingDataTableEA[0].Rows)
            {
                if (Row["Year"].ToString() != SalaryYear)
                {
                    ActiveDatabase.ErrorAdd(51211, "", "<T>Year</T> [" + Row["Year"].ToString() + "] <T>Accrued year</T> [" + SalaryYear + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "DBUpdateAction", "JaldaDor");
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region EmployeeList

        /// <summary>
        /// Returns the employee list of ViewOA_EmployeeSalaryCalculation with an added Checked
        /// column, filtered through the view permission and paged. If the filtered read fails, the
        /// read is repeated with 1=2 and no ordering, so the caller still gets the view's columns
        /// with no rows.
        /// </summary>
        public DataTable GetDatatableEmployeeList(DataBase pActiveDataBase, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int Year = 0, int Month = 0  , int PageNumber=0)
        {
            ActiveDatabase = pActiveDataBase;

            // 
            MySaveDataToDatabaseEL = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableEL = new DataTable[1];

            // 
            MySaveDataToDatabaseEL[0].TableName = "ViewOA_EmployeeSalaryCalculation";
            MySaveDataToDatabaseEL[0].ID_FieldName = "OA_EmployeeID";
            MySaveDataToDatabaseEL[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseEL[0].SELECT_PageNumber = PageNumber;

            // Permission
            if (!ActiveDatabase.IsTableReadable("OA_Employee", "ViewOA_EmployeeSalaryCalculation"))
            {
                // Without read rights, the filter 1=2 yields an empty table that still has the
                // normal columns.
                MySaveDataToDatabaseEL[0].WHERE_String = "1=2";
            }
            else
            {
                MySaveDataToDatabaseEL[0].WHERE_String = ActiveDatabase.GetViewPermission("ViewOA_EmployeeSalaryCalculation", Filter_String);
            }

            // 
            if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseEL, WorkingDataTableEL, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
            {
                // The error is recorded before the retry, so it stays on ActiveDatabase even when
                // the retry succeeds.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh", "JaldaDor");

                // If not successfull tru simple select
                MySaveDataToDatabaseEL[0].WHERE_String = "1=2";
                MySaveDataToDatabaseEL[0].ORDERBY_String = "";
                // The retry path adds Checked itself and returns, so the column is added exactly
                // once on either path.
                if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseEL, WorkingDataTableEL, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                {
                    // add extra columns for successfully readed tables
                    WorkingDataTableEL[0].Columns.Add("Checked", typeof(bool));
                    return WorkingDataTableEL[0];
                }
            }
            // add extra columns for successfully readed tables
            WorkingDataTableEL[0].Columns.Add("Checked", typeof(bool));

            return WorkingDataTableEL[0];
        }

        /// <summary>
        /// Sets OA_EmployeeID, Year, Month, OA_MacrosID and ReportNumber, then loads that
        /// employee's accrual row, result row and OA_DebitorCreditorID. SUM, AVARAGE and
        /// UpdateEmployeeMonthAccruedsAndResults depend on this state, so call this first for each
        /// employee.
        /// </summary>
        public bool GetEmployeeMonthAccruedsAndResults(DataBase pActiveDataBase, int pOA_EmployeeID, int pYear, int pMonth, int pOA_MacrosID, string pReportNumber)
        {
            ActiveDatabase = pActiveDataBase;

            OA_EmployeeID = pOA_EmployeeID;
            Year = pYear;
            Month = pMonth;
            OA_MacrosID = pOA_MacrosID;
            ReportNumber = pReportNumber;
            // Both IDs are reset first, so a failed load does not leave the previous employee's
            // IDs for SUM_ByPerson or the result-ID bound.
            _OA_SalaryResultsID = 0;
            _OA_DebitorCreditorID = 0;

            MySaveDataToDatabaseEAR = new ORIS_Tools.SaveDataToDatabasestruct[3];
            WorkingDataTableEAR = new DataTable[3];

            // [0]
            MySaveDataToDatabaseEAR[0].TableName = "OA_SalaryAccrueds";
            MySaveDataToDatabaseEAR[0].ID_FieldName = "OA_SalaryAccruedsID";
            MySaveDataToDatabaseEAR[0].WHERE_String = " WHERE [OA_EmployeeID]=" + pOA_EmployeeID.ToString() + " AND [Year] =" + pYear.ToString() + " AND [Month]=" + pMonth.ToString();

            // [1]
            MySaveDataToDatabaseEAR[1].TableName = "OA_SalaryResults";
            MySaveDataToDatabaseEAR[1].ID_FieldName = "OA_SalaryResultsID";
            // The report number is the only text value in the filter; it is escaped and written as
            // an N'' literal, while IDs and dates are integers.
            MySaveDataToDatabaseEAR[1].WHERE_String = " WHERE [OA_EmployeeID]=" + pOA_EmployeeID.ToString() + " AND [OA_MacrosID]=" + pOA_MacrosID + " AND [Year] =" + pYear.ToString() + " AND [Month]=" + pMonth.ToString() + " AND [ReportNumber]=N'" + SQLText(pReportNumber) + "'";

            // [2]
            MySaveDataToDatabaseEAR[2].TableName = "OA_Employee";
            MySaveDataToDatabaseEAR[2].ID_FieldName = "OA_EmployeeID";
            MySaveDataToDatabaseEAR[2].SQL_SELECT_String = "SELECT [OA_DebitorCreditorID] FROM [OA_Employee] ";
            MySaveDataToDatabaseEAR[2].WHERE_String = " WHERE [OA_EmployeeID]=" + pOA_EmployeeID.ToString();
            // Element [2] only reads OA_DebitorCreditorID and is never saved.
            MySaveDataToDatabaseEAR[2].TableIsNotForUpdate = true;

            // read tables
            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabaseEAR, WorkingDataTableEAR, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
                return false;
            }

            // Get Employee MonthAccrueds
            EmployeeMonthAccrueds = WorkingDataTableEAR[0];

            // Get Employee salary results
            EmployeeResults = WorkingDataTableEAR[1];

            // Check employee for Debitor creditor
            if (WorkingDataTableEAR[2].Rows.Count == 0)
            {
                // An employee row is required; without one the method fails, even though the
                // accrual and result tables have already been assigned.
                ActiveDatabase.ErrorAdd(51150, "", "OA_EmployeeID=" + pOA_EmployeeID.ToString(), MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetEmployeeMonthAccruedsAndResults", "JaldaDor");
                return false;
            }
            _OA_DebitorCreditorID = MyORIS_Tools.GetIntValue(WorkingDataTableEAR[2].Rows[0]["OA_DebitorCreditorID"].ToString());

            // EmployeeResults
            if (EmployeeResults.Rows.Count==0)
            {
                // A new result row is added in memory with its key columns filled, so the later
                // save inserts it. _OA_SalaryResultsID 0 then marks it unsaved, and SUM counts
                // every current-month result.
                EmployeeResults.Rows.Add();
                EmployeeResults.Rows[0]["OA_EmployeeID"]=pOA_EmployeeID;
                EmployeeResults.Rows[0]["OA_MacrosID"]=pOA_MacrosID;
                EmployeeResults.Rows[0]["Year"]=pYear;
                EmployeeResults.Rows[0]["Month"]=pMonth;
                EmployeeResults.Rows[0]["ReportNumber"]=pReportNumber;
                _OA_SalaryResultsID=0;
            }
            else
            {
                // An existing result keeps its ID, which SUM and AVARAGE use to count only
                // current-month rows stored before it.
                _OA_SalaryResultsID = MyORIS_Tools.GetIntValue(EmployeeResults.Rows[0]["OA_SalaryResultsID"].ToString());
            }


            return true;
        }

        public DataTable GetDataTableEmployeeMonthAccrueds()
        {
            return EmployeeMonthAccrueds;
        }

        public DataTable GetDataTableEmployeeResults()
        {
            return EmployeeResults;
        }

        /// <summary>
        /// Saves the result row and, when SaveAccrueds is true, also the accrual row of the EAR
        /// pair; element [2] stays read-only. The permission check reuses DataTable_ and the
        /// parameters view, so a period load must also have run on this object.
        /// </summary>
        public bool UpdateEmployeeMonthAccruedsAndResults(bool SaveAccrueds = false)
        {
            // set changable
            MySaveDataToDatabaseEAR[0].TableIsNotForUpdate = !SaveAccrueds;

            // Check permission
            if (!ActiveDatabase.IsActionEnable(ActionTypeENUM.ActionType_Insert, ViewName, TableName, DataTable_)) { return false; } // Check access


            // Transaction
            MyORIS_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                        ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // update or create
            bool Success_ = MyORIS_Tools.SaveDataToDatabase(MySaveDataToDatabaseEAR, WorkingDataTableEAR,
                // database connection
                ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,
                // base audit
                ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, GetType().Name);

            // Commit/Rollback transaction
            if (!Success_)
            {
                MyORIS_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "DBUpdateAction", "JaldaDor");
                return Success_;
            }
            MyORIS_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);

            return Success_;
        }

        /// <summary>
        /// Deletes one result row by ID through RunSQLCommand, passing the ID on for the action
        /// log, and always returns true.
        /// </summary>
        public bool DeleteResult(int pOA_SalaryResultsID)
        {
            // Run command
            MyORIS_Tools.RunSQLCommand("DELETE [OA_SalaryResults] WHERE [OA_SalaryResultsID]=" + pOA_SalaryResultsID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                                            ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, "DeleteEmployeeResults", "OA_SalaryResults", pOA_SalaryResultsID);
            return true;
        }


        /// <summary>
        /// Sums a result column over earlier months, plus current-month rows saved before the
        /// current result. It covers the loaded employee, or all employees sharing the loaded
        /// OA_DebitorCreditorID when SUM_ByPerson is true. A CheckResultFieldName limits the sum to
        /// rows where that column is neither null nor 0. The employee, period and IDs come from
        /// GetEmployeeMonthAccruedsAndResults.
        /// </summary>
        public double SUM(DataBase pActiveDatabase, string SalaryResultFieldName, int NumberOfPreviousMonths = 0, string CheckResultFieldName = "", bool SUM_ByPerson = false)
        {

            string Employee_ID_FilterStr = (SUM_ByPerson ? " [OA_EmployeeID] IN (SELECT [OA_EmployeeID] FROM [OA_Employee] WHERE [OA_DebitorCreditorID]=" + _OA_DebitorCreditorID + ")" :
                                       "[OA_EmployeeID]=" + OA_EmployeeID);
            string CheckResultFieldNameStr = (MyORIS_Tools.GetStringValue(CheckResultFieldName) == "" ? "" : " AND [" + SQLName(MyORIS_Tools.GetStringValue(CheckResultFieldName)) + "] IS NOT NULL AND [" + SQLName(MyORIS_Tools.GetStringValue(CheckResultFieldName)) + "]<>0 ");

            #region Year Filter

            // Filter per 1 year  OR  NumberOfPreviousMonths==0 
            string YearMonthFilter = "";
            // NumberOfPreviousMonths 0 means all earlier months of the current year. In January
            // the filter stays empty, so only the current month is summed.
            if (NumberOfPreviousMonths == 0)
            {
                if (Month > 1)
                {
                    YearMonthFilter = "([Year]=" + Year.ToString() + " AND [Month]<" + Month.ToString() + ")";
                }
            }
            else if (Month > NumberOfPreviousMonths)
            {
                // The window fits inside the current year. Example: Month 5 with 3 previous months
                // gives Year AND Month IN (2,3,4).
                YearMonthFilter = "([Year]=" + Year.ToString() + " AND [Month] IN ";
                string StarterComa = "(";
                for (int a = Month - NumberOfPreviousMonths; a < Month; a++)
                {
                    YearMonthFilter = YearMonthFilter + StarterComa + a.ToString();
                    StarterComa = ",";
                }
                YearMonthFilter = YearMonthFilter + "))";
            }
            // Work per few years
            else
            {
                // Monthes in first year
                int Months = NumberOfPreviousMonths - Month + 1;
                // Example with Month 3 and 15 previous months: Months = 13, Years = 1 and
                // FirstYearMonths = 1. The filter then takes December of Year - 2, all of Year -
                // 1, and months 1 and 2 of Year, 15 months in all.
                int Years = Months / 12;
                int FirstYearMonths = NumberOfPreviousMonths - Month + 1 - (Years * 12);
                string StarterComa = "(";
                // FirstYearMonths is 0 when the months before the current year make whole years;
                // for example, Month 1 with 12 previous months gives exactly Year - 1.
                if (FirstYearMonths > 0)
                {
                    YearMonthFilter = YearMonthFilter + "([Year]=" + (Year - Years - 1).ToString() + " AND [Month] IN ";
                    for (int a = (12 - FirstYearMonths + 1); a <= 12; a++)
                    {
                        YearMonthFilter = YearMonthFilter + StarterComa + a.ToString();
                        StarterComa = ",";
                    }
                    YearMonthFilter = YearMonthFilter + "))";
                }
                // Years
                for (int a = (Year - Years); a < Year; a++)
                {
                    // Each full year is joined with OR, and the separator is left out only when
                    // nothing precedes it.
                    YearMonthFilter = YearMonthFilter + (YearMonthFilter == "" ? "" : " OR ") + " [Year]=" + a.ToString();
                }
                // Year last month
                if (Month > 1)
                {
                    // This part always starts with OR, which works because either the first-year
                    // clause or a full-year term has been written by now.
                    YearMonthFilter = YearMonthFilter + " OR ([Year]=" + Year.ToString() + " AND [Month] IN ";
                    StarterComa = "(";
                    for (int a = 1; a < Month; a++)
                    {
                        YearMonthFilter = YearMonthFilter + StarterComa + a.ToString();
                        StarterComa = ",";
                    }
                    YearMonthFilter = YearMonthFilter + "))";
                }
            }
            // Add current month data if it was not saved yet
            string ResultValueNotSaved = ((_OA_SalaryResultsID == 0) ? "" : " AND [OA_SalaryResultsID]<" + _OA_SalaryResultsID.ToString());
            // The current month enters with an ID bound when a result ID is known, so only rows
            // stored earlier count; with ID 0, all current-month rows count.
            if (YearMonthFilter == "")
            {
                YearMonthFilter = "[Year]=" + Year.ToString() + " AND [Month]=" + Month.ToString() + ResultValueNotSaved;
            }
            else
            {
                YearMonthFilter = YearMonthFilter + (YearMonthFilter == "" ? "" : " OR ") + "([Year]=" + Year.ToString() + " AND [Month]=" + Month.ToString() + ResultValueNotSaved + ")";
            }

            #endregion

            // Get sum
            string SQLString = "SELECT SUM([" + SQLName(SalaryResultFieldName.Trim()) + "]) FROM [OA_SalaryResults] WHERE " + Employee_ID_FilterStr + CheckResultFieldNameStr + " AND (" + YearMonthFilter + ")";
            // Names are bracketed through SQLName, and the filter groups are wrapped in
            // parentheses, so the OR terms stay inside the employee filter.
            double SUM = MyORIS_Tools.GetDoubleValue(MyORIS_Tools.GetValue(SQLString, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans), 8);

            return SUM;
        }


        /// <summary>
        /// Averages a result column over the same month window as SUM, for the loaded employee
        /// only. The sum over all matching rows is divided by the count of rows whose value is not
        /// 0; for example, values 100, 0 and 200 give 300 / 2 = 150. The current-month term always
        /// carries the bound [OA_SalaryResultsID] &lt; _OA_SalaryResultsID, and reads go through
        /// the stored ActiveDatabase.
        /// </summary>
        public double AVARAGE(DataBase pActiveDataBase, string SalaryResultFieldName, int NumberOfPreviousMonths = 0)
        {
            string Employee_ID_FilterStr = "[OA_EmployeeID]=" + OA_EmployeeID; ;

            #region Year Filter

            // Filter per 1 year  OR  NumberOfPreviousMonths==0 
            string YearMonthFilter = "";
            // The window rules match SUM: 0 means the earlier months of the current year, a window
            // inside the year lists its months, and a longer window reaches into previous years.
            if (NumberOfPreviousMonths == 0)
            {
                if (Month > 1)
                {
                    YearMonthFilter = "([Year]=" + Year.ToString() + " AND [Month]<" + Month.ToString() + ")";
                }
            }
            else if (Month > NumberOfPreviousMonths)
            {
                YearMonthFilter = "([Year]=" + Year.ToString() + " AND [Month] IN ";
                string StarterComa = "(";
                for (int a = Month - NumberOfPreviousMonths; a < Month; a++)
                {
                    YearMonthFilter = YearMonthFilter + StarterComa + a.ToString();
                    StarterComa = ",";
                }
                YearMonthFilter = YearMonthFilter + "))";
            }
            // Work per few years
            else
            {
                // Monthes in first year
                int Months = NumberOfPreviousMonths - Month + 1;
                int Years = Months / 12;
                int FirstYearMonths = NumberOfPreviousMonths - Month + 1 - (Years * 12);
                string StarterComa = "(";
                if (FirstYearMonths > 0)
                {
                    YearMonthFilter = YearMonthFilter + "([Year]=" + (Year - Years - 1).ToString() + " AND [Month] IN ";
                    for (int a = (12 - FirstYearMonths + 1); a <= 12; a++)
                    {
                        YearMonthFilter = YearMonthFilter + StarterComa + a.ToString();
                        StarterComa = ",";
                    }
                    YearMonthFilter = YearMonthFilter + "))";
                }
                // Years
                for (int a = (Year - Years); a < Year; a++)
                {
                    YearMonthFilter = YearMonthFilter + (YearMonthFilter == "" ? "" : " OR ") + " [Year]=" + a.ToString();
                }
                // Year last month
                if (Month > 1)
                {
                    YearMonthFilter = YearMonthFilter + " OR ([Year]=" + Year.ToString() + " AND [Month] IN ";
                    StarterComa = "(";
                    for (int a = 1; a < Month; a++)
                    {
                        YearMonthFilter = YearMonthFilter + StarterComa + a.ToString();
                        StarterComa = ",";
                    }
                    YearMonthFilter = YearMonthFilter + "))";
                }
            }
            // Add current month data if it was not saved yet
            if (YearMonthFilter == "")
            {
                YearMonthFilter = "[Year]=" + Year.ToString() + " AND [Month]=" + Month.ToString() + " AND [OA_SalaryResultsID]<" + _OA_SalaryResultsID.ToString();
            }
            else
            {
                YearMonthFilter = YearMonthFilter + (YearMonthFilter == "" ? "" : " OR ") + "([Year]=" + Year.ToString() + " AND [Month]=" + Month.ToString() + " AND [OA_SalaryResultsID]<" + _OA_SalaryResultsID.ToString() + ")";
            }

            #endregion


            // FIll tables
            MySaveDataToDatabaseForAva = new ORIS_Tools.SaveDataToDatabasestruct[2];
            // Two select-only entries: [0] holds the sum and [1] the count of non-zero rows. Both
            // use the same filter, so numerator and denominator cover the same rows, apart from
            // zeros.
            WorkingDataTableForAVA = new DataTable[2];

            // select all by filter
            MySaveDataToDatabaseForAva[0].SQL_SELECT_String = "SELECT SUM([" + SQLName(SalaryResultFieldName.Trim()) + "]) FROM [OA_SalaryResults] WHERE " + Employee_ID_FilterStr + " AND (" + YearMonthFilter + ")";

            // select data count without zeros
            MySaveDataToDatabaseForAva[1].SQL_SELECT_String = "SELECT COUNT(*) FROM [OA_SalaryResults] WHERE [" + SQLName(SalaryResultFieldName.Trim()) + "] <>0 AND " + Employee_ID_FilterStr + " AND (" + YearMonthFilter + ")";

            // read tables
            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabaseForAva, WorkingDataTableForAVA, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "AVARAGE", "JaldaDor");
                return 0;
            }

            double AVG = 0;
            if (WorkingDataTableForAVA[0].Rows.Count>0 && WorkingDataTableForAVA[1].Rows.Count > 0)
            {
                // A zero count returns 0 instead of dividing, which covers windows where every
                // value is 0 or null.
                if (MyORIS_Tools.GetDoubleValue(WorkingDataTableForAVA[1].Rows[0][0].ToString(), 8) > 0)
                {
                    AVG = MyORIS_Tools.GetDoubleValue(WorkingDataTableForAVA[0].Rows[0][0].ToString(), 8) / MyORIS_Tools.GetDoubleValue(WorkingDataTableForAVA[1].Rows[0][0].ToString(), 8);
                }
            }

            return AVG;
        }


        #endregion

        #region Report results
        /// <summary>
        /// Returns all stored result rows of one report, identified by macro, year, month and
        /// report number, from ViewOA_SalaryResults, optionally paged; returns null when the read
        /// fails. The parameters hide the same-named fields, which stay unchanged.
        /// </summary>
        public DataTable GetDataTableReportResult(DataBase pActiveDatabase, int Year, int Month, int OA_MacrosID, string ReportNumber, int SELECT_TOP_RecordsCount = 0, int PageNumber=0)
        {
            ActiveDatabase = pActiveDatabase;

            // get all salary result for selected report 
            MySaveDataToDatabaseSRR = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableSRR = new DataTable[1];

            // [0]
            MySaveDataToDatabaseSRR[0].TableName = "ViewOA_SalaryResults";
            MySaveDataToDatabaseSRR[0].ID_FieldName = "OA_SalaryResultsID";
            MySaveDataToDatabaseSRR[0].WHERE_String = " WHERE [OA_MacrosID]=" + OA_MacrosID + " AND [Year] =" + Year.ToString() + " AND [Month]=" + Month.ToString() + " AND [ReportNumber]=N'" + SQLText(ReportNumber) + "'"; 
            MySaveDataToDatabaseSRR[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseSRR[0].SELECT_PageNumber = PageNumber;

            // read tables
            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabaseSRR, WorkingDataTableSRR, pActiveDatabase.DBCeConnection, pActiveDatabase.oCeTrans, pActiveDatabase.DBConnection, pActiveDatabase.oTrans, pActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetDataTableReportResult", "JaldaDor");
                return null;
            }

            return WorkingDataTableSRR[0];
        }
        #endregion

        #region Salary results
        /// <summary>
        /// Replaces the caller's table reference with the distinct year, month, macro and report
        /// combinations stored in OA_SalaryResults. Local descriptor arrays are used, so no paging
        /// property changes. The passed table's columns are cleared before the read, so on failure
        /// the caller keeps a table without columns.
        /// </summary>
        public bool GetYearMonthMacrosReport(DataBase pActiveDatabase, ref DataTable table)
        {
            ActiveDatabase = pActiveDatabase;

            // get table
            ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase_ = new ORIS_Tools.SaveDataToDatabasestruct[1];
            DataTable[] WorkingDataTable_ = new DataTable[1];

            // [0]
            MySaveDataToDatabase_[0].TableName = "OA_SalaryResults";
            MySaveDataToDatabase_[0].ID_FieldName = "OA_SalaryResultsID";
            MySaveDataToDatabase_[0].SQL_SELECT_String = "SELECT DISTINCT Year,Month,OA_MacrosID,ReportNumber FROM OA_SalaryResults";
            table.Columns.Clear();

            // read tables
            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase_, WorkingDataTable_, pActiveDatabase.DBCeConnection, pActiveDatabase.oCeTrans, pActiveDatabase.DBConnection, pActiveDatabase.oTrans, pActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetYearMonthMacrosReport", "JaldaDor");
                return false;
            }
            table = WorkingDataTable_[0];

            return true;
        }

        /// <summary>
        /// Loads the result rows of the selected report into SalaryReportResult and adds an empty
        /// Month name column. On the first call, while SalaryReportResult has no columns, the
        /// selection comes from the first parameters row, which must exist; after that the Selected
        /// fields are used as set.
        /// </summary>
        public bool FillSalaryResult(DataBase pActiveDatabase, string Filter_String = "", string SORT_String = "")
        {
            // Get salary period
            if (SalaryReportResult.Columns.Count == 0)
            {
                DataTable SalaryParameters = new DataTable();
                MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM [OA_SalaryParameters]", SalaryParameters, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.CommandTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);
                SelectedYear = SalaryParameters.Rows[0]["Year"].ToString();
                SelectedMonth = SalaryParameters.Rows[0]["Month"].ToString();
                SelectedMacroID = SalaryParameters.Rows[0]["OA_MacrosID"].ToString();
                SelectedNumber = SalaryParameters.Rows[0]["ReportNumber"].ToString();
                SalaryParameters.Dispose();
                SalaryParameters = null;
            }

            // Set tables
            MySaveDataToDatabaseSalaryResult = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableSalaryResult = new DataTable[1];

            if (Filter_String != "")
            {
                // The optional filter is appended with AND after every occurrence of 'WHERE ' is
                // removed from it; for example, WHERE [Code]='7' becomes AND [Code]='7'.
                Filter_String = " AND " + Filter_String.Replace("WHERE ", "");
            }

            // Read Results
            MySaveDataToDatabaseSalaryResult[0].TableName = "ViewOA_SalaryResults";
            // The selected values are escaped and quoted as text literals, numbers included.
            MySaveDataToDatabaseSalaryResult[0].WHERE_String = "Year = '" + SQLText(SelectedYear) + "' AND Month = '" + SQLText(SelectedMonth) + "' AND OA_MacrosID = '" + SQLText(SelectedMacroID) + "' AND ReportNumber = N'" + SQLText(SelectedNumber) + "'" + Filter_String;
            MySaveDataToDatabaseSalaryResult[0].ORDERBY_String = SORT_String;

            // read employee list
            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabaseSalaryResult, WorkingDataTableSalaryResult, pActiveDatabase.DBCeConnection, pActiveDatabase.oCeTrans, pActiveDatabase.DBConnection, pActiveDatabase.oTrans, pActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetYearMonthMacrosReport", "JaldaDor");
                return false;
            }

            SalaryReportResult = WorkingDataTableSalaryResult[0];
            SalaryReportResult.Columns.Add("Month name");
            return true;
        }

        /// <summary>
        /// Returns results from ViewOA_SalaryResults with the caller's filter and sort passed
        /// through unchanged, optionally paged. An empty Month name column is added when the view
        /// has none; returns null when the read fails.
        /// </summary>
        public DataTable GetDataTableSalaryResultArchive(DataBase pActiveDatabase, string Filter_String = "", string SORT_String = "", int SELECT_TOP_RecordsCount = 0, int PageNumber=0)
        {
            ActiveDatabase = pActiveDatabase;

            // it is ViewOA_SalaryResults, not OA_SalaryResults in order to get Employee info: code, etc.
            MySaveDataToDatabaseResultArchive = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableResultArchive = new DataTable[1]; 

            // [0]
            MySaveDataToDatabaseResultArchive[0].TableName = "ViewOA_SalaryResults";
            MySaveDataToDatabaseResultArchive[0].WHERE_String = Filter_String; 
            MySaveDataToDatabaseResultArchive[0].ORDERBY_String = SORT_String; 
            MySaveDataToDatabaseResultArchive[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseResultArchive[0].SELECT_PageNumber = PageNumber;

            // read tables
            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabaseResultArchive, WorkingDataTableResultArchive, pActiveDatabase.DBCeConnection, pActiveDatabase.oCeTrans, pActiveDatabase.DBConnection, pActiveDatabase.oTrans, pActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetDataTableSalaryResultArchive", "JaldaDor");
                return null;
            }
            // add month name column
            if (!WorkingDataTableResultArchive[0].Columns.Contains("Month name"))
            {
                WorkingDataTableResultArchive[0].Columns.Add("Month name");
            }
            return WorkingDataTableResultArchive[0];
        }
        #endregion

        #region Accruds
        /// <summary>
        /// Follows the same pattern as the result archive, for ViewOA_SalaryAccrueds. The local
        /// arrays are also stored in the archive fields, so the accrued archive paging properties
        /// reflect this call.
        /// </summary>
        public DataTable GetDataTableSalaryAccruedsArchive(DataBase pActiveDatabase, string Filter_String = "", string SORT_String = "", int SELECT_TOP_RecordsCount = 0, int PageNumber=0)
        {
            ActiveDatabase = pActiveDatabase;

            // it is [Year],[Month], not [OA_SAlaryParametersID] for read table with filter
            ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase_ = new ORIS_Tools.SaveDataToDatabasestruct[1];
            DataTable[] WorkingDataTable_ = new DataTable[1];
            MySaveDataToDatabaseAccruedsArchive = MySaveDataToDatabase_;
            WorkingDataTableAccruedsArchive = WorkingDataTable_;

            // [0]
            MySaveDataToDatabase_[0].TableName = "ViewOA_SalaryAccrueds";
            MySaveDataToDatabase_[0].WHERE_String = Filter_String;
            MySaveDataToDatabase_[0].ORDERBY_String = SORT_String;
            MySaveDataToDatabase_[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabase_[0].SELECT_PageNumber = PageNumber;

            // read tables
            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase_, WorkingDataTable_, pActiveDatabase.DBCeConnection, pActiveDatabase.oCeTrans, pActiveDatabase.DBConnection, pActiveDatabase.oTrans, pActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetDataTableSalaryAccruedsArchive", "JaldaDor");
                return null;
            }
            // add month name column
            if (!WorkingDataTable_[0].Columns.Contains("Month name"))
            {
                WorkingDataTable_[0].Columns.Add("Month name");
            }
            return WorkingDataTable_[0];
        }
        #endregion

        #region Report numbers

        /// <summary>
        /// Returns every distinct year, month, macro and report number in OA_SalaryResults, newest
        /// first, with a Comment column holding each macro's name from OA_Macros rows of MacroType
        /// 4; returns null when the read fails.
        /// </summary>
        public DataTable GetDataTableReportNumbers(DataBase pActiveDatabase, int SELECT_TOP_RecordsCount = 0, int PageNumber=0)
        {
            ActiveDatabase = pActiveDatabase;

            // get distinct dates from OA_SalaryResults
            MySaveDataToDatabaseASR = new ORIS_Tools.SaveDataToDatabasestruct[2];
            WorkingDataTableASR = new DataTable[2];

            // get report number by year + month
            MySaveDataToDatabaseASR[0].SQL_SELECT_String = "SELECT DISTINCT [Year],[Month],[OA_MacrosID],[ReportNumber] FROM [OA_SalaryResults] ORDER BY [Year] DESC,[Month] DESC,[OA_MacrosID] DESC,[ReportNumber] DESC ";
            MySaveDataToDatabaseASR[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseASR[0].SELECT_PageNumber = PageNumber;

            // get names of reports
            MySaveDataToDatabaseASR[1].SQL_SELECT_String = "SELECT [OA_MacrosID],[Comment] FROM [OA_Macros] WHERE [MacroType]=4";

            // read tables
            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabaseASR, WorkingDataTableASR, pActiveDatabase.DBCeConnection, pActiveDatabase.oCeTrans, pActiveDatabase.DBConnection, pActiveDatabase.oTrans, pActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetDataTableAllSalaryReportNames", "JaldaDor");
                return null;
            }

            // add salary report result name
            WorkingDataTableASR[0].Columns.Add("Comment", typeof(string));
            if (WorkingDataTableASR[0].Rows.Count > 0)
            {
                // The name is looked up only when the macro differs from the previous row's, so
                // runs of the same macro reuse it. Rows are sorted by year and month first, so the
                // same macro can come back later and is looked up again.
                int PreviousMacroID = 0;
                string ReportName = "";
                foreach (DataRow row in WorkingDataTableASR[0].Rows)
                {
                    int MacroID = MyORIS_Tools.GetIntValue(row["OA_MacrosID"].ToString());
                    if (MacroID != PreviousMacroID)
                    {
                        PreviousMacroID = MacroID;
                        int Index = MyORIS_Tools.FindInDataTable(WorkingDataTableASR[1], "OA_MacrosID", MacroID.ToString());
                        if (Index != -1)
                        {
                            ReportName = MyORIS_Tools.GetStringValue(WorkingDataTableASR[1].Rows[Index]["Comment"].ToString());
                        }
                    }
                    row["Comment"] = ReportName;
                }
            }

            return WorkingDataTableASR[0];
        }

        #endregion

        #region SalaryReportAccount 

        /// <summary>
        /// Lists salary accounts: the rows of OA_SalaryDepartmentAccounts with their department,
        /// account and sub-account flag, united with every general salary account, which shows
        /// department ID 0 and an empty department name. UNION also drops duplicate rows. Returns
        /// null when the read fails.
        /// </summary>
        public DataTable GetDataTableSalaryAccounts(DataBase pActiveDatabase, int SELECT_TOP_RecordsCount = 0, int PageNumber=0)
        {
            ActiveDatabase = pActiveDatabase;

            // get distinct dates from OA_SalaryResults
            MySaveDataToDatabaseSA = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableSA = new DataTable[1];

            // get all accounts
            MySaveDataToDatabaseSA[0].SQL_SELECT_String = "SELECT [SA].[Name],[DA].[OA_EmployeeDepartmentID],[D].[Name] AS [Department],[A].[Account] AS [Account],"+
                                                            "[DA].[CreateSubAccounts]"+
                                                            "FROM [OA_SalaryAccounts] AS [SA] RIGHT JOIN ([OA_Accounts] AS [A] RIGHT JOIN ([OA_EmployeeDepartment] AS [D] RIGHT JOIN [OA_SalaryDepartmentAccounts] AS [DA]" +
                                                            "ON [D].[OA_EmployeeDepartmentID]=[DA].[OA_EmployeeDepartmentID])ON [A].[OA_AccountsID]=[DA].[OA_AccountsID])ON [SA].[OA_SalaryAccountsID]=[DA].[OA_SalaryAccountsID] "+
                                                            "UNION " +
                                                            "SELECT [SA].[Name],0,'',[A].[Account],[SA].[CreateSubAccounts]"+
                                                            "FROM [OA_Accounts] AS [A] RIGHT JOIN [OA_SalaryAccounts] AS [SA]"+
                                                            "ON [A].[OA_AccountsID]=[SA].[OA_AccountsID]";

            // The right-joined chain keeps every department-account row even when its salary
            // account, account or department is missing; those columns then come back null.
            MySaveDataToDatabaseSA[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseSA[0].SELECT_PageNumber = PageNumber;

            // read tables
            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabaseSA, WorkingDataTableSA, pActiveDatabase.DBCeConnection, pActiveDatabase.oCeTrans, pActiveDatabase.DBConnection, pActiveDatabase.oTrans, pActiveDatabase.CommandTimeout))
            {
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetDataTableAllSalaryReportNames", "JaldaDor");
                return null;
            }

            return WorkingDataTableSA[0];
        }

        #endregion

        #region Month work days
        // Counts working days for Calendar in selected Year and Month
        public int GetNumberOfWorkingDaysInMonth(DataBase pActiveDatabase, int OA_CalendarsID, int Year, int Month)
        {
            // December ends at January 1 of Year + 1, because a month of 13 would make the
            // DateTime constructor throw; every other month ends at the first of the next month.
            if (Month >= 12)
            {
                return GetNumberOfWorkingDaysByPeriod(pActiveDatabase, OA_CalendarsID, new DateTime(Year, Month, 1), new DateTime(Year + 1, 1, 1));
            }
            else
            {
                return GetNumberOfWorkingDaysByPeriod(pActiveDatabase, OA_CalendarsID, new DateTime(Year, Month, 1), new DateTime(Year, Month + 1, 1));
            }
        }


        // Counts working days for Calendar in selected period from pFromDate to pToDate
        public int GetNumberOfWorkingDaysByPeriod(DataBase pActiveDatabase, int OA_CalendarsID, DateTime pFromDate, DateTime pToDate)
        {
            // Times are dropped so the count is in whole days: the start day counts and the end
            // day does not. A start after the end gives 0, and so does an equal start and end.
            DateTime FromDate = new DateTime(pFromDate.Year, pFromDate.Month, pFromDate.Day);
            DateTime ToDate = new DateTime(pToDate.Year, pToDate.Month, pToDate.Day);

            if (FromDate > ToDate) { return 0; }

            // Total (working + weekend) days
            int MonthWorkDays = (ToDate - FromDate).Days;

            // Dedicated days
            DataTable CalendarsDedicatedDaysTable = new DataTable();
            // Dedicated days use the same half-open range as the day count, so no day outside the
            // period is subtracted.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [Date] FROM [OA_CalendarsDedicatedDays] WHERE [OA_CalendarsID]=" +
                                                       OA_CalendarsID + " AND [Date]>=" + MyORIS_Tools.SQLDate(FromDate) + " AND [Date]<" + MyORIS_Tools.SQLDate(ToDate) + " ORDER BY [Date]",
                                                        CalendarsDedicatedDaysTable, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);


            // Weekend days
            DataTable CalendarsWeekWorkingDaysTable = new DataTable();
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [WorkingDays] FROM [OA_CalendarsWeekWorkingDays] WHERE [OA_CalendarsID]=" + OA_CalendarsID,
                                                                     CalendarsWeekWorkingDaysTable, pActiveDatabase.DBCeConnection, pActiveDatabase.DBConnection, pActiveDatabase.ConnectionTimeout, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);

            List<DayOfWeek> Weekend = new List<DayOfWeek>();
            // GetWeekendList reads the first row of the week table, so the calendar needs a week
            // definition row.
            Weekend = GetWeekendList(CalendarsWeekWorkingDaysTable);

            DateTime CurrentDay = FromDate;
            // Each day whose weekday is in the weekend list is subtracted from the total.
            while (CurrentDay < ToDate)
            {
                if (Weekend.Contains(CurrentDay.DayOfWeek))
                {
                    MonthWorkDays--;
                }
                CurrentDay = CurrentDay.AddDays(1);
            }

            // A dedicated day is subtracted only when it falls on a working weekday, so a holiday
            // on a weekend is not counted twice. Example: a 30-day span with 8 weekend days and 2
            // dedicated days, one of them on a Saturday, gives 30 - 8 - 1 = 21.
            foreach (DataRow row in CalendarsDedicatedDaysTable.Rows)
            {
                if (!Weekend.Contains(MyORIS_Tools.GetDateTimeValue((DateTime)row[0], true).DayOfWeek))
                {
                    MonthWorkDays--;
                }
            }

            return MonthWorkDays;
        }

        private List<DayOfWeek> GetWeekendList(DataTable calendarsWeekWorkingDaysTable)
        {
            // Convert the working days representation from SQL to the one needed for the business logic

            List<DayOfWeek> WeekendList = new List<DayOfWeek>();

            // Load the bitwise representation from database
            WeekDays Holidays = (WeekDays)calendarsWeekWorkingDaysTable.Rows[0][0];
            // Iterate over the WeekDays enum, one bit per day
            int Counter = 1;
            // Counter doubles on each pass, so bit 1 maps to DayOfWeek 0 (Sunday), bit 2 to
            // Monday, and so on, and the loop runs once per WeekDays value. Example: with seven
            // values and a stored 62, bits 1 and 64 are clear, so Sunday and Saturday form the
            // weekend.
            for (int LoopIndex = 1; LoopIndex <= Enum.GetValues(typeof(WeekDays)).Length; LoopIndex++)
            {
                // Check the state of the bit; not working days -> append to weekend list
                if ((Holidays & (WeekDays)Counter) != (WeekDays)Counter)
                    WeekendList.Add((DayOfWeek)(LoopIndex - 1));
                Counter *= 2;
            }
            return WeekendList;
        }
        #endregion
    }
}
