/*
 * Loads the rows of a budget entries view into a DataTable for list display, through a single
 * query descriptor that the ORIS_Tools helper reads. GetDataTable calls ListFillData, which stores
 * the database and record limit and builds the descriptor, and ListFillData then calls
 * ListRefresh, which builds the WHERE clause and runs the read. ListFillData must run before
 * ListRefresh, PageCount or RowCount, because the descriptor and table arrays are null until then.
 * When the view is unreadable, the period start is invalid, the licence lacks budget accounting or
 * the read fails, the clause is forced to "1=2", so the query matches no rows.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Data;
using System.Reflection;
using GalmeBex;
using System.IO;

namespace OA_BusinessObject
{
    [ComVisible(true)]
    public class BudgetEntries : IDisposable
    {
        private string GUID = "3818C024-91E7-4DA3-93AC-9C36C990E532";

        /// <summary>
        /// Helper that builds SQL date literals, cleans strings and reads data; this object owns it
        /// and disposes it in Dispose.
        /// </summary>
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Set by ListFillData and reused by ListRefresh, so a later refresh runs against the same
        /// connections and transactions.
        /// </summary>
        private DataBase ActiveDatabase;

        /// <summary>
        /// The view is what gets queried, while TableName is only used in the readability check and
        /// IDFieldName is the key given to the descriptor.
        /// </summary>
        public string ViewName = "ViewOA_BudgetEntries";

        public string TableName = "OA_ManagerialEntries";
        public string IDFieldName = "OA_ManagerialEntriesID";

        /// <summary>
        /// One-element arrays, because ReadDataFromDatabase works on arrays of descriptors and
        /// tables; element 0 is the only one used here.
        /// </summary>
        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList;

        /// <summary>
        /// Both adapters are passed by ref to the helper, so whatever it stores in them persists
        /// across refreshes.
        /// </summary>
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        private int SELECT_TOP_RecordsCount = 0;

        #region Dispose
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// With disposing true the helper is disposed and the result tables are dropped; with false
        /// nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList = null;
                // Cleanup other managed objects
                MyORIS_Tools.Dispose();
            }
        }

        ~BudgetEntries()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Filled in by the last read; throws if read before ListFillData has created the
        /// descriptor array.
        /// </summary>
        public int PageCount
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

        #endregion

        /// <summary>
        /// Uses pDPCC.Structure as the source of date range, currency, cost and budget filters.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase,
                                      DPCC pDPCC,
                                      int SELECT_TOP_RecordsCount = 0,
                                      string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            DataTable Result = new DataTable();

            ListFillData(pActiveDataBase, ref Result, pDPCC.Structure, SELECT_TOP_RecordsCount, Filter_String, SORT_String, PageNumber);

            return Result;
        }

        /// <summary>
        /// Every path of ListRefresh overwrites the WHERE_String set here, so Filter_String takes
        /// effect only through the clause ListRefresh builds.
        /// </summary>
        public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable,
                                                                     DPCCstruct pDPCCstruct,
                                                                     int pSELECT_TOP_RecordsCount = 0,
                                                                     string Filter_String = "", string SORT_String = "", int PageNumber = 0)
        {
            ActiveDatabase = pActiveDataBase;
            SELECT_TOP_RecordsCount = pSELECT_TOP_RecordsCount;

            // New arrays on every call discard the previous descriptor and results.
            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;

            MySaveDataToDatabaseForList[0].ORDERBY_String = "";
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SQL_SELECT_String = "";
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;

            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;


            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, pDPCCstruct);
        }

        /// <summary>
        /// Can be called again after ListFillData to rerun the query with a new filter and sort
        /// while keeping the stored database, record limit and page number.
        /// </summary>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, DPCCstruct pDPCCstruct)
        {
            // Initialised with the active database's connections and transactions before its date
            // range and ID lists are read below.
            MyORIS_Tools.InitDPCCstruct(ref pDPCCstruct, true,
                                        ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                        ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

            // Returning no rows, rather than failing, leaves the caller with an empty table when
            // the view may not be read.
            if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
            {
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                Tools MyTools = new Tools();

                // A requested period that starts before the accounting start date is logged as an
                // error, and the list is emptied.
                if (pDPCCstruct.ShowDiapazon == true && MyTools.CheckStartDate(ActiveDatabase, pDPCCstruct.DiapazonStartDate) == false)
                {
                    ActiveDatabase.ErrorAdd(51123, "", "<T>Period start date</T> <d>" + pDPCCstruct.DiapazonStartDate + "</d>\n" +
                                                        "<T>Start date</T> <d>" + MyTools.GetStartDate(ActiveDatabase) + "</d>\n\n" +
                                                        "<T>See [Start date] in menu: [Tasks] - [Accounting] - [Parameters] - [Start balances] - [Start balances by chart of accounts]</T>",
                                                    MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh",
                                                  "JaldaDor", 0);
                    MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                }
                else
                {
                    // The filter is built first and then passed to GetViewPermission, whose result
                    // replaces it.
                    MySaveDataToDatabaseForList[0].WHERE_String = ConstrucesBudgetEntriesWHERE(pDPCCstruct, SELECT_TOP_RecordsCount, Filter_String);

                    MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, MySaveDataToDatabaseForList[0].WHERE_String, -1);

                    // Sorting is applied only in this branch; the blocked paths keep the empty
                    // ORDERBY_String from ListFillData.
                    MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
                }

                MyTools.Dispose();
                MyTools = null;

            }

            // Checked after the clause is built, so a missing budget accounting licence empties
            // even a valid query.
            if (ActiveDatabase.LicenseBudgetAccounting == 0)
            {
                ActiveDatabase.ErrorAdd(51279, "", "You can not use this object.",
                                          "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh",
                                        "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }

            // Load
            if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion) == false)
            {
                // After logging, a second read with "1=2" and no sort is tried, and its result is
                // ignored, so the caller still gets whatever table element 0 holds while false
                // signals the failure.
                ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
                                          MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "ListRefresh",
                                        "JaldaDor", 0);

                // ako ima gresshka da ne zatvarame
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
                {
                }

                return false;
            }

            // On success the caller's reference now points at the helper-filled table in the
            // working array.
            ListDataTable = WorkingDataTableForList[0];

            return true;
        }

        /// <summary>
        /// The ActiveDatabase parameter shadows the field, so the row with ID_Values is reloaded
        /// into ListDataTable through the connections of the database passed in.
        /// </summary>
        public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
        {
            MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
        }

        //------------
        private string ConstrucesBudgetEntriesWHERE(DPCCstruct pDPCCstruct, int SELECT_TOP_RecordsCount = 0, string CurretWHERE = "")
        {
            // Example: with ShowDiapazon true, CostUnitIDs "3,5" and CurretWHERE "WHERE x=1", the
            // result is "WHERE [ViewOA_BudgetEntries].[Transaction date]>=start AND ...<end AND
            // [ViewOA_BudgetEntries].[OA_CostUnitID] IN (3,5) AND (x=1)"; the end date is
            // exclusive.
            string Result = "";

            if (pDPCCstruct.ShowDiapazon == true)
            {
                // Currency filtering is skipped for single-currency licences or when the IDs are
                // "", "0" or "-1"; budgets are skipped on "" or "0"; cost units and cost centres
                // are skipped only on "".
                Result = "WHERE [ViewOA_BudgetEntries].[Transaction date]>=" + MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition) + " AND [ViewOA_BudgetEntries].[Transaction date]<" + MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition)
                                                                          + ((ActiveDatabase.LicenseType != LicenseTypeENUM.LicenseTypeENUM_SingleCurrency &&
                                                                              MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "" &&
                                                                              MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "0" &&
                                                                              MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "-1") ? " AND [ViewOA_BudgetEntries].[OA_CurrenciesID] IN (" + SafeIDList(pDPCCstruct.CurrenciesIDs) + ")" : "")
                                                                          + ((MyORIS_Tools.GetStringValue(pDPCCstruct.CostUnitIDs) != "") ? " AND [ViewOA_BudgetEntries].[OA_CostUnitID] IN (" + SafeIDList(pDPCCstruct.CostUnitIDs) + ")" : "")
                                                                          + ((MyORIS_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "") ? " AND [ViewOA_BudgetEntries].[OA_CostCentreID] IN (" + SafeIDList(pDPCCstruct.CostCentreIDs) + ")" : "")
                                                                          + ((MyORIS_Tools.GetStringValue(pDPCCstruct.BudgetIDs) != "" &&
                                                                              MyORIS_Tools.GetStringValue(pDPCCstruct.BudgetIDs) != "0") ? " AND [ViewOA_BudgetEntries].[OA_BudgetID] IN (" + SafeIDList(pDPCCstruct.BudgetIDs) + ")" : "");

                if (CurretWHERE.Trim() != "")
                {
                    bool StartsWithWHERE = false;

                    // Case-insensitive check on the trimmed filter; it needs more than six
                    // characters, so a bare "WHERE " is taken as a filter with no prefix.
                    if (CurretWHERE.Trim().Length > 6 && CurretWHERE.Trim().Substring(0, 6).ToUpper() == "WHERE ")
                    {
                        StartsWithWHERE = true;
                    }

                    if (StartsWithWHERE == true)
                    {
                        // The leading "WHERE " is cut off and the rest is wrapped in parentheses,
                        // so any OR inside it cannot escape the date and ID conditions.
                        Result = Result + " AND (" + CurretWHERE.Trim().Substring(6) + ")";
                    }
                    else
                    {
                        Result = Result + " AND (" + CurretWHERE.Trim() + ")";
                    }
                }
            }
            else
            {
                // Without a date range the caller's filter is returned as it is, and the currency,
                // cost and budget lists are not applied.
                Result = CurretWHERE;
            }

            return Result;
        }

        //------------
        private string SafeIDList(string IDs)
        {
            // Keeps only digits, commas, minus signs and spaces, so "1, 2;x" becomes "1, 2" before
            // it is placed inside an IN list.
            string Value = MyORIS_Tools.GetStringValue(IDs);

            return new string(Value.Where(ch => char.IsDigit(ch) || ch == ',' || ch == '-' || ch == ' ').ToArray());
        }
    }
}
