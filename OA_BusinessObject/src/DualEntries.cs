/*
 * Reads double-entry records from the ViewOA_DualEntries view into a DataTable for listing. The
 * rows are narrowed by a date period, currencies, cost centres and cost units taken from a
 * DPCCstruct. ListFillData stores the view name, the caller's filter, the top count and the page.
 * ListRefresh then lets the helper initialise the DPCCstruct, checks read access and the period
 * start date, builds the condition with ConstrucesEntriesWHERE, applies view permission and runs
 * the read. On any failure it still attempts a read with no matching rows and returns false, with
 * errors recorded on the DataBase. The class offers listing only and has no save methods.
 */
using System;
using System.Reflection;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using GalmeBex;

namespace OA_BusinessObject
{
	[ComVisibleAttribute(true)]
	public class DualEntries : IDisposable
	{
		private DataBase ActiveDatabase;
		private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
		/// <summary>
		/// Rows are read from the view, while read access is checked against the OA_Entries table
		/// together with the view.
		/// </summary>
		public string ViewName = "ViewOA_DualEntries";
		public string TableName = "OA_Entries";
		public string IDFieldName = "OA_EntriesID";

        private bool IsExternalDBTransaction;

        private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable[] WorkingDataTableForList = null;
        
        private SqlDataAdapter DBSqlDataAdapter;
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        /// <summary>
        /// Kept from ListFillData so that ListRefresh can pass it on to ConstrucesEntriesWHERE.
        /// </summary>
        private int SELECT_TOP_RecordsCount;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList = null;
                MyORIS_Tools.Dispose();
            }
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

		/// <summary>
		/// The DPCC argument supplies its Structure field, which holds the period and ID filters
		/// used when building the condition.
		/// </summary>
		public DataTable GetDataTable(DataBase pActiveDataBase,DPCC pDPCC, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "",
            bool ReadStartBalanceRecords = false, int PageNumber=0)
        {
            DataTable ListDataTable = new DataTable();
            ListFillData(pActiveDataBase, ref ListDataTable, pDPCC.Structure, SELECT_TOP_RecordsCount, Filter_String, SORT_String, ReadStartBalanceRecords, PageNumber);
            return ListDataTable;
        }

		/// <summary>
		/// Resets the list arrays and records the view, key, caller filter, top count and page. The
		/// period and ID filters are not stored here; they are passed straight on to ListRefresh.
		/// </summary>
		public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, DPCCstruct pDPCCstruct,
                                 int pSELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "",
            bool ReadStartBalanceRecords=false,int PageNumber=0)
        {
            ActiveDatabase = pActiveDataBase;
            SELECT_TOP_RecordsCount = pSELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList = new ORIS_Tools.SaveDataToDatabasestruct[1];
            WorkingDataTableForList = new DataTable[1];
            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].ORDERBY_String = "";
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SQL_SELECT_String = "";
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
			return ListRefresh(ref ListDataTable, Filter_String, SORT_String, pDPCCstruct, ReadStartBalanceRecords);            
        }

        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, DPCCstruct pDPCCstruct,
            bool ReadStartBalanceRecords=false)
        {
            // InitDPCCstruct runs before anything reads the structure, so the dates and ID lists
            // used below are the initialised ones.
            MyORIS_Tools.InitDPCCstruct(ref pDPCCstruct, true, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection,
                                        ActiveDatabase.DBConnection,ActiveDatabase.oCeTrans,ActiveDatabase.oTrans,ActiveDatabase.CommandTimeout);   
    		MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
			if (ActiveDatabase.IsTableReadable(TableName,ViewName))
			{
				Tools lTool =new Tools();
				// When a period is shown, its start date must pass CheckStartDate. Otherwise an
				// error shows both dates, and the read runs with a condition that is always false.
				if (pDPCCstruct.ShowDiapazon && !lTool.CheckStartDate(ActiveDatabase,pDPCCstruct.DiapazonStartDate))
				{
					ActiveDatabase.ErrorAdd(51123, "",
											"<T>Period start date</T> <d>" + pDPCCstruct.DiapazonStartDate + "</d>" + "\n" +
											"<T>Start date</T> <d>" + lTool.GetStartDate(ActiveDatabase) + "</d>" + "\n" + "\n" + 
                                            "<T>See [Start date] in menu: [Tasks] - [Accounting] - [Parameters] - [Start balances] - [Start balances by chart of accounts]</T>",
											MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
											System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh",
											"JaldaDor", 0);
					MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
				}
				else
				{
					// The period and ID condition is built first, and view permission is then
					// applied to the combined result.
					MySaveDataToDatabaseForList[0].WHERE_String = ConstrucesEntriesWHERE(pDPCCstruct,SELECT_TOP_RecordsCount,ReadStartBalanceRecords,Filter_String);
					MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName,MySaveDataToDatabaseForList[0].WHERE_String, -1);
				}
				lTool.Dispose();
				lTool = null;
			}
			else
			{
				MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
			}
			if (MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
			                                      ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
			                                      ActiveDatabase.DBConnection,ref DBSqlDataAdapter, ActiveDatabase.oTrans,
			                                      ActiveDatabase.CommandTimeout,ActiveDatabase.MSSQLProductVersion) == false)
			{
				ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription,
				                        MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location),
				                        GetType().Name, "ListRefresh", "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2"; //Clear..
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                // The retry passes a null compact-edition transaction but still passes the server
                // transaction from the DataBase.
                MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                                                  ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, (SqlCeTransaction)null,
                                                  ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans,
                                                  ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
                try
                {
                    ListDataTable = WorkingDataTableForList[0];
                }
                catch
				{}
				return false;
			}
			ListDataTable = WorkingDataTableForList[0];
			return true;
		}

		public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName,
											 string ID_FieldName, int ID_Values)
		{
			MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values,
													   ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
													   ActiveDatabase.oCeTrans, ActiveDatabase.oTrans,
													   ActiveDatabase.CommandTimeout);
		}

		/// <summary>
		/// Keeps only digits, commas, minus signs and spaces, so only those characters reach the IN
		/// lists. For example, "3, 7;x" becomes "3, 7", and null gives an empty string.
		/// </summary>
		private static string SafeIDList(string IDs)
		{
			if (IDs == null)
			{
				return "";
			}
			System.Text.StringBuilder Result = new System.Text.StringBuilder();
			foreach (char Symbol in IDs)
			{
				if ((Symbol >= '0' && Symbol <= '9') || Symbol == ',' || Symbol == '-' || Symbol == ' ')
				{
					Result.Append(Symbol);
				}
			}
			return Result.ToString();
		}

		/// <summary>
		/// Without a shown period, the caller's filter is returned unchanged. With one, the
		/// transaction date must be at least the start and below the end, and start-balance rows
		/// are left out unless requested. A currency IN list is added only for licences other than
		/// single currency, and only when the list is not empty, "0" or "-1". Cost-centre and
		/// cost-unit lists match a row on either its debit or its credit side.
		/// </summary>
		private string ConstrucesEntriesWHERE(DPCCstruct pDPCCstruct, int SELECT_TOP_RecordsCount = 0,
											  bool ReadStartBalanceRecords = false, string CurretWHERE = "")
		{
			string Result = "";
			if (pDPCCstruct.ShowDiapazon)
			{
				Result = "WHERE [ViewOA_DualEntries].[Transaction date]>=" +
						 MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition) +
						 " AND [ViewOA_DualEntries].[Transaction date]<" +
						 MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition) +
						 (ReadStartBalanceRecords ? "" : " AND [ViewOA_DualEntries].[Is start balance]" + "=0") +
						 ((ActiveDatabase.LicenseType != LicenseTypeENUM.LicenseTypeENUM_SingleCurrency) &&
						  MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "" &&
						  MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "0" &&
						  MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "-1"
							  ? " AND [ViewOA_DualEntries].[OA_CurrenciesID]" + " IN (" + SafeIDList(MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs)) + ")"
							  : "") +
						 (MyORIS_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != ""
							  ? "AND ([ViewOA_DualEntries].[DebitOA_CostCentreID]" + " IN (" + SafeIDList(MyORIS_Tools.GetStringValue(pDPCCstruct.CostCentreIDs)) + ")" +
								" OR [ViewOA_DualEntries].[CreditOA_CostCentreID]" + " IN (" + SafeIDList(MyORIS_Tools.GetStringValue(pDPCCstruct.CostCentreIDs)) + "))"
							  : "") +
						 (MyORIS_Tools.GetStringValue(pDPCCstruct.CostUnitIDs) != ""
							  ? " AND ([ViewOA_DualEntries].[DebitOA_CostUnitID]" + " IN (" + SafeIDList(MyORIS_Tools.GetStringValue(pDPCCstruct.CostUnitIDs)) + ")" +
								" OR [ViewOA_DualEntries].[CreditOA_CostUnitID]" + " IN (" + SafeIDList(MyORIS_Tools.GetStringValue(pDPCCstruct.CostUnitIDs)) + "))"
							  : "");
				// A caller filter that starts with "WHERE " loses that word before being ANDed in,
				// so both "WHERE Amount>5" and "Amount>5" add " AND (Amount>5)".
				if (CurretWHERE.Trim() != "")
				{
					bool pa = false;
					if (CurretWHERE.Trim().Length > 6 && CurretWHERE.Trim().Substring(0, 6).ToUpper() == "WHERE ")
					{
						pa = true;
					}
					if (pa)
					{
						Result += " AND (" + CurretWHERE.Trim().Substring(6) + ")";
					}
					else
					{
						Result += " AND (" + CurretWHERE.Trim() + ")";
					}
				}
			}
			else
			{
				Result = CurretWHERE;
			}
			return Result;
		}
    }
}
