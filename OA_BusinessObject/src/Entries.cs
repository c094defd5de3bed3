/*
 * Loads the rows of the entries view into a DataTable for a list, narrowed by the period,
 * currencies, cost centres and cost units held in a DPCCstruct. ListFillData (or its wrapper
 * GetDataTable) fills a one-slot SaveDataToDatabasestruct with the view, ID field and paging, then
 * ListRefresh checks read rights and the period start date, builds the WHERE clause and reads
 * through ORIS_Tools. ListFillData must run before ListRefresh, PageCount or RowCount, because it
 * sets ActiveDatabase and creates the arrays they use. When the data can't be read, the read is
 * run again with a condition that matches no rows and false is returned.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Reflection;
using GalmeBex;

namespace OA_BusinessObject
{
	[System.Runtime.InteropServices.ComVisible(true)]
	public class Entries : IDisposable
	{
		/// <summary>
		/// Releases the working table reference and the ORIS_Tools helper by calling Dispose(true).
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Does work only when disposing is true; the finalizer below has no body, so nothing here
		/// runs during finalization.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Free any other managed objects here.
				// WARNING!!! DataTable  must be first destroy before DataTable adapter.
				// Usualy CEDataAdapter or SQLDataAdapter contain reference for active Table.
				// If you destroy adapter first the active Table will not be destroyed !!!
				WorkingDataTableForList = null;
				MyORIS_Tools.Dispose();
			}
		}

		~Entries()
		{
		}

		/// <summary>
		/// Created with the object and shared by every read, SQL helper call and error report in
		/// this class until Dispose.
		/// </summary>
		private readonly GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
		
		/// <summary>
		/// Set only by ListFillData; ListRefresh and both SQL builders dereference it.
		/// </summary>
		private DataBase ActiveDatabase;
		// Properties
		public int PageCount
		{
			get
			{
				// Reads the page count that ReadDataFromDatabase leaves in the first descriptor.
				return (MySaveDataToDatabaseForList.Length > 0) ? MySaveDataToDatabaseForList[0].PageCount : 0;
			}
		}
		public int RowCount
		{
			get
			{
				return (MySaveDataToDatabaseForList.Length > 0) ? MySaveDataToDatabaseForList[0].RowCount : 0;
			}
		}

		/// <summary>
		/// ListFillData creates this and the table array with one element each, and only index 0 is
		/// used.
		/// </summary>
		private ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
		private DataTable[] WorkingDataTableForList;
		/// <summary>
		/// The two adapters are passed by ref to ReadDataFromDatabase, so they are kept from one
		/// read to the next.
		/// </summary>
		private SqlDataAdapter DBSqlDataAdapter;
		private SqlCeDataAdapter DBCeSqlCeDataAdapter;
		/// <summary>
		/// Copy of the top-records count from ListFillData, later handed to ConstrucesEntriesWHERE.
		/// </summary>
		private int SELECT_TOP_RecordsCount;


		public string ViewName = "ViewOA_Entries";
		public string TableName = "OA_Entries";
		public string IDFieldName = "OA_EntriesID";

		/// <summary>
		/// Wraps ListFillData with a new table and returns whatever table it leaves, discarding the
		/// success flag.
		/// </summary>
		public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool ReadStartBalanceRecords = false, int PageNumber = 0)
		{
			DataTable ListDataTable = new DataTable();
			ListFillData(pActiveDataBase, ref ListDataTable, pDPCC.Structure, SELECT_TOP_RecordsCount, Filter_String, SORT_String, ReadStartBalanceRecords, PageNumber);
			return ListDataTable;
		}
		/// <summary>
		/// Each call replaces both arrays, dropping the previous working table reference. The
		/// WHERE_String set from Filter_String is overwritten in every branch of ListRefresh.
		/// </summary>
		public bool ListFillData(DataBase pActiveDataBase, ref DataTable ListDataTable, DPCCstruct pDPCCstruct, int pSELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool ReadStartBalanceRecords = false, int PageNumber = 0)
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
		public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, DPCCstruct pDPCCstruct, bool ReadStartBalanceRecords = false)
		{
			// Loads the active connections, transactions and timeout into the filter structure
			// before its fields are read below.
			MyORIS_Tools.InitDPCCstruct(ref pDPCCstruct, true, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
			if (ActiveDatabase.IsTableReadable(TableName, ViewName) == false)
			{
				MySaveDataToDatabaseForList[0].WHERE_String = "1=2";  //Cancel query 
			}
			else
			{

				Tools x = new Tools();
				// Only when a period is shown is its start checked against the accounting start
				// date; on failure both dates are reported and the query is cancelled.
				if ((pDPCCstruct.ShowDiapazon) && (!x.CheckStartDate(ActiveDatabase, pDPCCstruct.DiapazonStartDate)))
				{
					ActiveDatabase.ErrorAdd(51123, "",
						"<T>Period start date</T> <d>" + pDPCCstruct.DiapazonStartDate + "</d>\n" +
						"<T>Start date</T> <d>" + x.GetStartDate(ActiveDatabase) + "</d>\n" + "\n" +
						"<T>See [Start date] in menu: [Tasks] - [Accounting] - [Parameters] - [Start balances] - [Start balances by chart of accounts]</T>",
						MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);
					MySaveDataToDatabaseForList[0].WHERE_String = "1=2";  //Cancel query 
				}
				else
				{
					// Example: period shown, start balances excluded, filter "WHERE A=1" gives
					// "WHERE [Transaction date]>=start AND [Transaction date]<end AND [Is start
					// balance]=0 AND (A=1)".
					MySaveDataToDatabaseForList[0].WHERE_String = ConstrucesEntriesWHERE(pDPCCstruct, SELECT_TOP_RecordsCount, ReadStartBalanceRecords, Filter_String);

					// The built clause goes through GetViewPermission and its result is the clause
					// actually used.
					MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, MySaveDataToDatabaseForList[0].WHERE_String, -1);

					MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
				}
				// Reached from both branches, so the Tools instance is always disposed.
				x.Dispose();
				x = null;
			}
			if (!MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
				ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
			{
				//WORK WITH FALSE VALUE
				ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Can not get data!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh", "JaldaDor", 0);

				// return empty recordset to avoid hang on next steps.
				MySaveDataToDatabaseForList[0].WHERE_String = "1=2";  // prevent from machine fault!!!
				// Clearing the order string leaves the retry with only the condition that matches
				// no rows.
				MySaveDataToDatabaseForList[0].ORDERBY_String = "";
				MyORIS_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
				ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, null, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);

				// Any exception from the assignment is swallowed; false is returned either way.
				try
				{
					ListDataTable = WorkingDataTableForList[0];
				}
				catch
				{
					// Result not correct
				}
				return false;
			}

			// The caller receives the working table object itself, still referenced by
			// WorkingDataTableForList[0] until the next ListFillData or Dispose.
			ListDataTable = WorkingDataTableForList[0];
			return true;
		}
		/// <summary>
		/// Refreshes one row of a list table by its ID value through SynchronizeDataTableOneRecord,
		/// using the connections of the database passed in rather than the stored one.
		/// </summary>
		public void ListSynchronizeOneRecord(DataBase ActiveDatabase, DataTable ListDataTable, string ViewName, string ID_FieldName, int ID_Values)
		{
			MyORIS_Tools.SynchronizeDataTableOneRecord(ListDataTable, ViewName, IDFieldName, ID_Values, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
		}
		/// <summary>
		/// Starts from the view's SQL text returned by GetViewDescription and changes its joins by
		/// plain string replacement, so each step has an effect only if the text matches exactly.
		/// </summary>
		private string ConstrucesEntriesSELECT(DPCCstruct pDPCCstruct, int SELECT_TOP_RecordsCount = 0, bool ReadStartBalanceRecords = false)
		{
			// Construc SELECT command using CeDataAdapter preconditions
			// ----------------------------------
			// - Check the given table name, check if the column name is part of the table 
			// - Construc SQLText SELECT command      
			// ----------------------------------

			string SQLText = MyORIS_Tools.GetViewDescription(ViewName, SELECT_TOP_RecordsCount, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
			// The aliased transactions table becomes a placeholder, the RIGHT JOIN of entries
			// becomes an INNER JOIN of aliased transactions, then the placeholder becomes entries;
			// this swaps the two tables, and without the placeholder the second and third
			// replacements would clash.
			SQLText = SQLText.Replace("[OA_Transactions] AS [OA_Transactions1]", "[OA_EntriesTMP]");
			SQLText = SQLText.Replace("RIGHT JOIN [OA_Entries]", " INNER JOIN [OA_Transactions] AS [OA_Transactions1]");
			SQLText = SQLText.Replace("[OA_EntriesTMP]", "[OA_Entries]");
			// The join condition gains a date range of start inclusive to end exclusive, excludes
			// start balances unless requested, and adds the IN lists that are set.
			SQLText = SQLText.Replace("ON [OA_Transactions1].[OA_TransactionsID]=[OA_Entries].[OA_TransactionsID]", " ON  [OA_Transactions1].[TransactionDate]<" + MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition) + " AND [OA_Transactions1].[TransactionDate]>=" + MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition) + " AND [OA_Transactions1].[OA_TransactionsID] = [OA_Entries].[OA_TransactionsID]  " +
					(ReadStartBalanceRecords ? "" : " AND [OA_Transactions1].[IsStartBalance]=0") +
					((MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "" && MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "0" && MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "-1") ? " AND [OA_Entries].[OA_CurrenciesID] IN (" + pDPCCstruct.CurrenciesIDs + ")" : "") +
					((MyORIS_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "") ? "AND [OA_Entries].[OA_CostCentreID] IN (" + pDPCCstruct.CostCentreIDs + ")" : "") +
					((MyORIS_Tools.GetStringValue(pDPCCstruct.CostUnitIDs) != "") ? " AND [OA_Entries].[OA_CostUnitID] IN (" + pDPCCstruct.CostUnitIDs + ")" : ""));

			return SQLText;
		}
		private string ConstrucesEntriesWHERE(DPCCstruct pDPCCstruct, int SELECT_TOP_RecordsCount = 0, bool ReadStartBalanceRecords = false, string CurretWHERE = "")
		{
			string WHERE = "";

			// With no period shown, the caller's filter is returned unchanged and no date,
			// currency or cost filters are added.
			if (pDPCCstruct.ShowDiapazon)
			{
				WHERE =
					"WHERE [ViewOA_Entries].[Transaction date]>=" + MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition) + " AND [ViewOA_Entries].[Transaction date]<" + MyORIS_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition) +
					(ReadStartBalanceRecords ? "" : " AND [ViewOA_Entries].[Is start balance]=0") +
					((ActiveDatabase.LicenseType != LicenseTypeENUM.LicenseTypeENUM_SingleCurrency && MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "" && MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "0" && MyORIS_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs) != "-1") ? " AND [ViewOA_Entries].[OA_CurrenciesID] IN (" + pDPCCstruct.CurrenciesIDs + ")" : "") +
					((MyORIS_Tools.GetStringValue(pDPCCstruct.CostCentreIDs) != "") ? "AND [ViewOA_Entries].[OA_CostCentreID] IN (" + pDPCCstruct.CostCentreIDs + ")" : "") +
					((MyORIS_Tools.GetStringValue(pDPCCstruct.CostUnitIDs) != "") ? " AND [ViewOA_Entries].[OA_CostUnitID] IN (" + pDPCCstruct.CostUnitIDs + ")" : "");
				if (CurretWHERE.Trim() != "")
				{
					bool WhereExists = false;
					// A leading "WHERE " of any letter case is removed before wrapping, so "where
					// A=1" becomes " AND (A=1)".
					if ((CurretWHERE.Trim().Length > 6) && CurretWHERE.Trim().Substring(0, 6).ToUpper() == "WHERE ")
					{
						WhereExists = true;
					}
					if (WhereExists)
					{
						WHERE = WHERE + " AND (" + CurretWHERE.Trim().Substring(6) + ")";
					}
					else
					{
						WHERE = WHERE + " AND (" + CurretWHERE.Trim() + ")";
					}
				}
			}
			else
			{
				WHERE = CurretWHERE;
			}
			return WHERE;
		}
	}
}
