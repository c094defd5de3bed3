/*
 * Builds a turnover list with one row per record of the view, adding columns for each split
 * period's turnover, a total, a start balance and a closing balance. ListFillData stores the
 * paging settings and the parent account names. ListRefresh then loads the view field definitions
 * through PreAction and builds the widened view SELECT plus up to three aggregate entry queries.
 * It reads all four in one ReadDataFromDatabase call and merges the aggregates into the list rows
 * by ID. Every query is ordered by the same ID so each merge is a single forward scan.
 * ResultColumns is filled while the view SELECT is built and is read later by SetResult and the
 * column count, so that SELECT must be built before any merge.
 */
namespace OA_BusinessObject
{ 
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Globalization;
	using System.IO;

	using System.Data.SqlClient;
	using System.Data.SqlServerCe;

	using GalmeBex;

	/// <summary>
	/// Exposed to COM; callers must run ListFillData (or GetDataTable) before ListRefresh or the
	/// paging properties, because those set up the request arrays and ActiveDatabase.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class DebitorCreditorTurnover : IDisposable
	{
		public string ViewName = "ViewOA_DebitorCreditors";
		public string TableName = "OA_DebitorCreditor";
		/// <summary>
		/// Key column used both on the list rows and on every aggregate entry row, which is how
		/// FillTurnoverByID and FillBalancesByID pair them.
		/// </summary>
		public string IDFieldName = "OA_DebitorCreditorID";
		private DataBase ActiveDatabase;

		/// <summary>
		/// Columns left after taking away two and one per ResultColumns row (two per row when split
		/// into + and -); for example 10 columns with 3 period rows gives 5 compressed or 2
		/// expanded.
		/// </summary>
		public int BaseTableColumnsCount;
		
		#region Members

		// This object opens no transaction, so an open one belongs to the caller.
		private bool IsExternalDBTransaction = true;

		/// <summary>
		/// Four request slots read together: 0 is the list view, 1 the turnover (all amounts, or
		/// only positive ones), 2 the negative turnover, and 3 the per-ID balance sums.
		/// </summary>
		private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
		private DataTable[] WorkingDataTableForList;

		/// <summary>
		/// Single slot holding the OA_ViewFields rows that ConstructSQLForView turns into the
		/// view's column list.
		/// </summary>
		private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForPreList;
		private DataTable[] WorkingDataTableForPreList;

		private SqlDataAdapter DBSqlDataAdapter;
		private SqlCeDataAdapter DBCeSqlCeDataAdapter;

		private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
				
		// results
		private DataTable Entries = new DataTable();
		private DataTable DistinctDates;
		private bool DistinctDatesLoaded;
		public DataTable EntriesForTurnover = new DataTable();
		public DataTable EntriesForTurnoverMinus = new DataTable();
		public DataTable EntriesByParent = new DataTable();
		public DataTable Statistics = new DataTable();
		public DataTable ResultColumns = new DataTable();
		private string AllCombineParenIDs;
		/// <summary>
		/// Account names split from the comma list; an empty input still yields one empty element,
		/// so the lookup loop in ListRefresh runs once.
		/// </summary>
		public string[] ParentAccounts;
		

		
		#endregion

		#region Dispose

		/// <summary>
		/// Standard dispose pattern; the class has no finalizer, so only the managed branch does
		/// any work.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			// This object will be cleaned up by the Dispose method.
			// Therefore, you should call GC.SupressFinalize to
			// take this object off the finalization queue 
			// and prevent finalization code for this object
			// from executing a second time.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Drops the result tables and disposes the shared tools object; with disposing false
		/// nothing is released.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if(disposing)
			{
				
				WorkingDataTableForList=null;
				Entries=null;
				EntriesForTurnover=null;
				EntriesForTurnoverMinus=null;
				EntriesByParent=null;
				Statistics=null;
				ResultColumns=null;
				MyDORVOTRO_Tools.Dispose();
			}
		}
		#endregion

		/// <summary>
		/// Reads the page count recorded on slot 0 of the list request, or 0 when the array has no
		/// slots.
		/// </summary>
		public int PageCount
		{
			get
			{
				if(MySaveDataToDatabaseForList.Length>0)
					return MySaveDataToDatabaseForList[0].PageCount; 
				return 0;
			}
		}
		/// <summary>
		/// Same as PageCount but for the row count stored on slot 0.
		/// </summary>
		public int RowCount
		{
			get
			{
				if(MySaveDataToDatabaseForList.Length>0)
					return MySaveDataToDatabaseForList[0].RowCount; 
				return 0;
			}
		}
		/// <summary>
		/// Wraps ListFillData with a fresh table; the success flag is discarded, so on failure the
		/// caller gets the empty, column-shaped fallback table.
		/// </summary>
		public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, bool pCompressed, int SELECT_TOP_RecordsCount=0, string Filter_String="",string SORT_String="", int PageNumber=0, string pParentAccounts="")
		{
			DataTable mDataTable = new DataTable();
			ListFillData(pActiveDataBase, ref mDataTable, pDPCC.Structure, pCompressed, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber, pParentAccounts);
			return mDataTable;
		}

		private string lParentAccounts="";

		
		/// <summary>
		/// Stores the parent accounts and database, allocates new four-slot request arrays and
		/// configures slots 0 and 1; slots 2 and 3 receive their SQL only in ListRefresh.
		/// </summary>
		public bool ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, DPCCstruct pDPCCstruct, bool pCompressed, int SELECT_TOP_RecordsCount=0, string Filter_String="", string SORT_String="", bool IgnoreCheckStartDate=false, int PageNumber=0, string pParentAccounts="")
		{
			lParentAccounts=pParentAccounts;
			ParentAccounts=lParentAccounts.Split(',');
			ActiveDatabase=pActiveDatabase;
			MySaveDataToDatabaseForList=new DORVOTRO_Tools.SaveDataToDatabasestruct[4];
			WorkingDataTableForList=new DataTable[4];
			MySaveDataToDatabaseForList[0].TableName = ViewName;
			MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
			MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
			MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
			MySaveDataToDatabaseForList[1].TableName="OA_Entries";
			MySaveDataToDatabaseForList[1].ID_FieldName = "OA_EntriesID";	
			
			return ListRefresh(ref ListDataTable,Filter_String,SORT_String,pDPCCstruct, pCompressed, IgnoreCheckStartDate);
		}

		/// <summary>
		/// Loads field definitions, builds and runs all queries, then merges aggregates into
		/// ListDataTable; returns false when any read fails.
		/// </summary>
		public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, DPCCstruct pDPCCstruct, bool pCompressed, bool IgnoreCheckStartDate=false)
		{
			MyDORVOTRO_Tools.InitDPCCstruct(ref pDPCCstruct,true, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans,ActiveDatabase.CommandTimeout);

			if(!PreAction(pDPCCstruct))
				return false;

			// For each parent account name the ID is looked up and expanded by GetProgenyParents,
			// and the pieces are joined with commas, e.g. two names giving "4,7" and "9" produce
			// "4,7,9".
			string ParentAccountIDs="";
			string singleParentID;
			for(int i = 1; i<=ParentAccounts.Length; i++)
			{
				singleParentID = "";
				string parentAccountID = MyDORVOTRO_Tools.GetValue("OA_AccountsID","OA_Accounts",@"[Account]=N'"+ParentAccounts[i-1].Replace("'","''")+"'",ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
				MyDORVOTRO_Tools.GetProgenyParents(ref singleParentID,"OA_Accounts", "OA_AccountsID", parentAccountID, ActiveDatabase.DBCeConnection, null, ActiveDatabase.DBConnection, null, ActiveDatabase.ConnectionTimeout); 
				ParentAccountIDs+=(ParentAccountIDs==""?"":",")+singleParentID;
			}
			// The generated view SQL is wrapped as a derived table aliased with the view name, so
			// the WHERE and ORDER BY below can refer to that alias.
			MySaveDataToDatabaseForList[0].SQL_SELECT_String = @"SELECT * FROM("+InsertResultFieldsIntoView(pDPCCstruct, pCompressed)+") AS ["+ViewName+@"] ";
			// Ordering by ID is required: the merge in FillTurnoverByID and FillBalancesByID
			// assumes list rows and entry rows ascend by the same key.
			MySaveDataToDatabaseForList[0].ORDERBY_String = @"ORDER BY ["+ViewName+@"].["+ TableName+"ID]";
			MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName, Filter_String, -1);
			// Compressed mode sums all amounts in one query and leaves slot 2 empty; otherwise
			// positive and negative amounts are queried separately for the + and - columns.
			if(pCompressed)
			{
				MySaveDataToDatabaseForList[1].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, "", Filter_String, ParentAccountIDs);
				MySaveDataToDatabaseForList[2].SQL_SELECT_String = "";
			}
			else
			{
				MySaveDataToDatabaseForList[1].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, ">0", Filter_String, ParentAccountIDs);
				MySaveDataToDatabaseForList[2].SQL_SELECT_String = ConstrucesEntriesSELECTForTurnover(pDPCCstruct, "<0", Filter_String, ParentAccountIDs);
			}
			MySaveDataToDatabaseForList[3].SQL_SELECT_String = ConstrucesEntriesSELECTForStartBalance(pDPCCstruct, Filter_String, ParentAccountIDs);

			
			// All slots are read in one call, so a failure in any of them takes the error path.
			if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter,  ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter,  ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
			{
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh","JaldaDor", 0);

				// Rereads the view with a condition that is never true, so the caller still
				// receives a table with the right columns but no rows.
				MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
				MySaveDataToDatabaseForList[0].ORDERBY_String = "";
				for (int i = 1; i < MySaveDataToDatabaseForList.Length; i++)
				{
					MySaveDataToDatabaseForList[i].TableName="";
					MySaveDataToDatabaseForList[i].SQL_SELECT_String="";
				}
				MyDORVOTRO_Tools.ReadDataFromDatabase(-1,MySaveDataToDatabaseForList,WorkingDataTableForList, ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion);
				try
				{
					ListDataTable = WorkingDataTableForList[0];
				}
				catch{}
				return false;
			} 
			ListDataTable = WorkingDataTableForList[0];
			if(pCompressed)
			{
				// See BaseTableColumnsCount for how this subtraction works out.
				BaseTableColumnsCount = ListDataTable.Columns.Count-2-ResultColumns.Rows.Count;
			}
			else 
			{
				BaseTableColumnsCount = ListDataTable.Columns.Count-2-ResultColumns.Rows.Count*2;
			}
			EntriesForTurnover = WorkingDataTableForList[1];
			// Turnover must be filled before balances, because FillBalancesByID derives Start
			// balance from the Total columns that SetResult accumulates.
			if(pCompressed)
			{
				FillTurnoverByID(ref ListDataTable, pDPCCstruct, "", EntriesForTurnover);
				FillBalancesByID(ref ListDataTable, true, WorkingDataTableForList[3]);
			}
			else 
			{
				FillTurnoverByID(ref ListDataTable, pDPCCstruct, "+", EntriesForTurnover);
				EntriesForTurnoverMinus = WorkingDataTableForList[2];
				FillTurnoverByID(ref ListDataTable, pDPCCstruct, "-", EntriesForTurnoverMinus);
				FillBalancesByID(ref ListDataTable, false, WorkingDataTableForList[3]);
			}
			// Delete only marks rows; AcceptChanges then removes the deleted ones and leaves the
			// remaining rows unchanged for the caller.
			LastRemoveZeroResults(ref ListDataTable, pDPCCstruct);
			ListDataTable.AcceptChanges();
			return true;
		}
		/// <summary>
		/// Reads the OA_ViewFields rows for this view, ordered by SequenceNumber, into
		/// WorkingDataTableForPreList[0]; on failure it rolls back with IsExternalDBTransaction,
		/// which is always true here, and logs under the ListRefresh name.
		/// </summary>
		private bool PreAction(DPCCstruct pDPCCstruct)
		{
			MySaveDataToDatabaseForPreList=new DORVOTRO_Tools.SaveDataToDatabasestruct[1];
			WorkingDataTableForPreList=new DataTable[1];
			MySaveDataToDatabaseForPreList[0].TableName="OA_ViewFields";
			MySaveDataToDatabaseForPreList[0].ID_FieldName = "OA_ViewFieldsID";	
			MySaveDataToDatabaseForPreList[0].WHERE_String = "WHERE OA_ViewsID IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName] =N'"+ViewName+"')";	
			MySaveDataToDatabaseForPreList[0].ORDERBY_String = "[SequenceNumber]";	

			if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForPreList, WorkingDataTableForPreList,  ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter,  ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ref DBSqlDataAdapter,  ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
			{
				MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
				
				ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "ListRefresh","JaldaDor", 0);
			
				
				return false;
			}
			return true;
		}
		/// <summary>
		/// Adds placeholder columns aliased from the base table's FieldBoolean and FieldDouble, so
		/// the list has typed columns that the merge can fill.
		/// </summary>
		private string InsertResultFieldsIntoView(DPCCstruct pDPCCstruct, bool pCompressed)
		{
			string resultViewFields = ",["+TableName+@"].[FieldBoolean] AS [HasResult]";
			resultViewFields+= ",["+TableName+@"].[FieldDouble] AS [Start balance]";
			
			Tools MyTools = new Tools();
			
			// GetSplitPeriods fills ResultColumns with one row per period; the Description of each
			// row becomes a column name here and a lookup key in SetResult.
			if(MyTools.GetSplitPeriods(pDPCCstruct.DiapazonSplitPeriod.ToString(), pDPCCstruct.DiapazonStartDate.Date, pDPCCstruct.DiapazonEndDate.Date, ref ResultColumns, true))
			{
				if(pCompressed)
				{
					foreach (DataRow DR in ResultColumns.Rows)
					{
						resultViewFields+= ",["+TableName+@"].[FieldDouble] AS ["+DR["Description"].ToString()+@"]";
					}
				}
				else 
				{
					// Expanded mode doubles each period, e.g. descriptions P1 and P2 give [P1+],
					// [P1-], [P2+], [P2-] instead of [P1], [P2].
					foreach (DataRow DR in ResultColumns.Rows)
					{
						resultViewFields+= ",["+TableName+@"].[FieldDouble] AS ["+DR["Description"].ToString()+@"+]";
						resultViewFields+= ",["+TableName+@"].[FieldDouble] AS ["+DR["Description"].ToString()+@"-]";
					}
				}
			}
			resultViewFields+= ",["+TableName+@"].[FieldDouble] AS [Balance]";
			
			return MyDORVOTRO_Tools.ConstructSQLForView(TableName, IDFieldName, WorkingDataTableForPreList[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, resultViewFields);
		}
		 
		/// <summary>
		/// Merge join on ascending IDs: foundRowIndex is kept across list rows, and the inner loop
		/// stops at the first larger entry ID, leaving that row to be checked again for the next
		/// list row.
		/// </summary>
		private void FillBalancesByID(ref DataTable ListDataTable, bool pCompressed, DataTable pEntriesForBalances)
		{
			int foundRowIndex=0;
			foreach (DataRow DR in ListDataTable.Rows)
			{
				int DebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(DR[IDFieldName].ToString());  
				for (int i=foundRowIndex; i<pEntriesForBalances.Rows.Count; i++)
				{
					foundRowIndex = i;
					DataRow DREntriesForBalances = pEntriesForBalances.Rows[i];
					int balancesDebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(DREntriesForBalances[IDFieldName].ToString());  
					if(DebitorCreditorID==balancesDebitorCreditorID)
					{
						// Balance is the sum of all non-delayed entries dated before the range
						// end, as built by ConstrucesEntriesSELECTForStartBalance.
						DR["Balance"] = MyDORVOTRO_Tools.GetDoubleValue(DREntriesForBalances["Amount"].ToString(), 8);
						if(pCompressed)
						{
							DR["Start balance"] = MyDORVOTRO_Tools.GetDoubleValue(DR["Balance"].ToString(), 8)-MyDORVOTRO_Tools.GetDoubleValue(DR["Total"].ToString(), 8);
						}
						else 
						{
							// Negative turnover is stored as negative numbers, so subtracting it
							// adds it back: Balance 150, Total+ 80, Total- -30 gives
							// 150-80+30=100.
							DR["Start balance"] = MyDORVOTRO_Tools.GetDoubleValue(DR["Balance"].ToString(), 8)-MyDORVOTRO_Tools.GetDoubleValue(DR["Total+"].ToString(), 8)-MyDORVOTRO_Tools.GetDoubleValue(DR["Total-"].ToString(), 8);
						}
						DR["HasResult"] = true;
					}
					else if(DebitorCreditorID<balancesDebitorCreditorID)
						break;
				}
			}
		}
		/// <summary>
		/// Same forward merge as FillBalancesByID; one ID can have several entry rows (one per
		/// period), and each is passed to SetResult. The postfix is "", "+" or "-".
		/// </summary>
		private void FillTurnoverByID(ref DataTable ListDataTable, DPCCstruct pDPCCstruct, string DescriptionNamePostFix, DataTable pEntriesForTurnover)
		{
			int foundRowIndex=0;
			foreach (DataRow DR in ListDataTable.Rows)
			{
				//Set Total
				int DebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(DR[IDFieldName].ToString());  
				for (int i=foundRowIndex; i<pEntriesForTurnover.Rows.Count; i++)
				{
					foundRowIndex = i;
					DataRow DREntriesForTurnover = pEntriesForTurnover.Rows[i];
					int turnoverDebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(DREntriesForTurnover[IDFieldName].ToString());  
					if(DebitorCreditorID==turnoverDebitorCreditorID)
					{
						SetResult(pDPCCstruct, DR, DREntriesForTurnover, DescriptionNamePostFix);
					}
					else if(DebitorCreditorID<turnoverDebitorCreditorID)
						break;
				}
			}
		}
		/// <summary>
		/// Writes one aggregated entry row into the matching period column and adds it to the Total
		/// column; any failure, such as a missing column or an invalid date, is swallowed and the
		/// row is left without HasResult.
		/// </summary>
		private void SetResult(DPCCstruct pDPCCstruct, DataRow DR_DebCred, DataRow DR_Entries, string DescriptionNamePostFix)
		{
			try
			{
				int Year=0;
				int Month=0;
				int Day=0;
				switch(pDPCCstruct.DiapazonSplitPeriod.ToString())
				{
					case("None"):
						break;
					// Day-like splits cover ranges, so the entry date is placed in the first
					// ResultColumns row where FromDate <= date < ToDate and added to that column.
					case("Day") : case("FiveDay") : case("Week") : case("TenDay") : 
						Year = MyDORVOTRO_Tools.GetIntValue(DR_Entries["TransactionYear"].ToString());  
						Month = MyDORVOTRO_Tools.GetIntValue(DR_Entries["TransactionMonth"].ToString());  
						Day = MyDORVOTRO_Tools.GetIntValue(DR_Entries["TransactionDay"].ToString());  
						DateTime pDate = new DateTime(Year, Month, Day);
						foreach (DataRow DRRC in ResultColumns.Rows)
						{
							if(pDate>=MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DRRC["FromDate"], true) && pDate<MyDORVOTRO_Tools.GetDateTimeValue((DateTime)DRRC["ToDate"], true))
							{
								DR_DebCred[DRRC["Description"].ToString()+DescriptionNamePostFix] = MyDORVOTRO_Tools.GetDoubleValue(DR_DebCred[DRRC["Description"].ToString()+DescriptionNamePostFix].ToString(), 8)+MyDORVOTRO_Tools.GetDoubleValue(DR_Entries["Amount"].ToString(), 8);
								break;
							}
						}
						break;
					case("Month") : 
						Year = MyDORVOTRO_Tools.GetIntValue(DR_Entries["TransactionYear"].ToString());  
						Month = MyDORVOTRO_Tools.GetIntValue(DR_Entries["TransactionMonth"].ToString());  
					// Month is padded to two digits, so month 3 goes to the column named year +
					// ".03" + postfix; assignment is enough because the query groups one row per
					// month.
					DR_DebCred[Year.ToString()+"."+Month.ToString("00")+DescriptionNamePostFix] = MyDORVOTRO_Tools.GetDoubleValue(DR_Entries["Amount"].ToString(), 8);
						break;
					case("Quarter") : 
						Year = MyDORVOTRO_Tools.GetIntValue(DR_Entries["TransactionYear"].ToString());  
						int Quarter = MyDORVOTRO_Tools.GetIntValue(DR_Entries["TransactionQuarter"].ToString());  
						DR_DebCred[Year.ToString()+"."+Quarter.ToString()+DescriptionNamePostFix] = MyDORVOTRO_Tools.GetDoubleValue(DR_Entries["Amount"].ToString(), 8);
						break;
					case("Year"):
						Year = MyDORVOTRO_Tools.GetIntValue(DR_Entries["TransactionYear"].ToString());  
						DR_DebCred[Year.ToString()+DescriptionNamePostFix] = MyDORVOTRO_Tools.GetDoubleValue(DR_Entries["Amount"].ToString(), 8);
						break;
				}
				
				// Total accumulates across every period row for the ID, so it always equals the
				// sum of the period columns it filled.
				DR_DebCred["Total"+DescriptionNamePostFix]=MyDORVOTRO_Tools.GetDoubleValue(DR_DebCred["Total"+DescriptionNamePostFix].ToString(), 8)+MyDORVOTRO_Tools.GetDoubleValue(DR_Entries["Amount"].ToString(), 8);
				DR_DebCred["HasResult"]=true;
			}
			catch
			{
			}
		}	
		
		/// <summary>
		/// Sums each ID's non-delayed entries dated before DiapazonEndDate, grouped and ordered by
		/// ID to suit the merge in FillBalancesByID.
		/// </summary>
		private string ConstrucesEntriesSELECTForStartBalance(DPCCstruct pDPCCstruct, string Filter, string ParentAccountIDs)
		{
			string MySELECT;
			MySELECT = "SELECT ";
				// CurrenciesIDs "-1" selects Equivalent2, "0" selects Equivalent, and any other
				// value sums the raw Amount, which ConstructEntriesWHERE then limits to the listed
				// currencies.
				if(pDPCCstruct.CurrenciesIDs=="-1") 
				{
					MySELECT+="SUM(E.Equivalent2) AS [Amount],";
				}
				else if(pDPCCstruct.CurrenciesIDs=="0") 
				{
					MySELECT+="SUM(E.Equivalent) AS [Amount],";
				}
				else 
				{
					MySELECT+="SUM(E.Amount) AS [Amount],";
				}
				MySELECT+="[A].["+TableName+"ID] AS ["+TableName+@"ID]";
			MySELECT+=" FROM [OA_Accounts] AS [A] RIGHT JOIN ([OA_Transactions] AS [T] RIGHT JOIN [OA_Entries] AS [E] ON [T].[OA_TransactionsID] = [E].[OA_TransactionsID]) ON [A].[OA_AccountsID] = [E].[OA_AccountsID]";
			    // For the compact edition the list filter is not applied to the entries; the list
			    // rows are filtered only by the view query.
			    if(ActiveDatabase.isDBCompactEdition)
				{
				    MySELECT+=" WHERE ";
				}
				else 
				{
					if(Filter=="") 
						MySELECT+=@" WHERE ";
					else 
						MySELECT+= @" WHERE [A].["+TableName+@"ID] IN (SELECT ["+TableName+"ID] FROM "+ViewName+" "+MyDORVOTRO_Tools.GlueWHERE(Filter)+ ") AND ";
				}
			// Every branch ends in " WHERE " or " AND ", so ConstructEntriesWHERE must begin with
			// a condition.
			if(ParentAccountIDs!="") 
			{
				MySELECT+=@" [A].[ParentID] IN ("+ParentAccountIDs+") AND ";
			}
			
			
			MySELECT+=ConstructEntriesWHERE(pDPCCstruct, "", true);
			MySELECT+=" GROUP BY [A].["+TableName+@"ID]";
			MySELECT+=" ORDER BY [A].["+TableName+@"ID]";
			return MySELECT;
		}
		/// <summary>
		/// Sums each ID's entries within the date range, grouped additionally by the date parts the
		/// split period needs, so SetResult gets one row per ID and period.
		/// </summary>
		private string ConstrucesEntriesSELECTForTurnover(DPCCstruct pDPCCstruct, string MoreOrLessZero, string Filter, string ParentAccountIDs)
		{
			string MySELECT;
			MySELECT = "SELECT ";
				if(pDPCCstruct.CurrenciesIDs=="-1") 
				{
					MySELECT+="SUM(E.Equivalent2) AS [Amount],";
				}
				else if(pDPCCstruct.CurrenciesIDs=="0") 
				{
					MySELECT+="SUM(E.Equivalent) AS [Amount],";
				}
				else 
				{
					MySELECT+="SUM(E.Amount) AS [Amount],";
				}
				MySELECT+="[A].["+TableName+"ID] AS ["+TableName+@"ID]";
				
				// The three switches must stay in step: the selected date parts, the GROUP BY
				// expressions and the ORDER BY aliases must match the columns SetResult reads.
				switch(pDPCCstruct.DiapazonSplitPeriod.ToString())
				{
					case("None"):
						break;
					case("Day") : case("FiveDay") : case("Week") :  case("TenDay") : 
						MySELECT+=",DatePart(Year , [T].[TransactionDate]) AS [TransactionYear], DatePart(Month , [T].[TransactionDate]) AS [TransactionMonth], DatePart(Day , [T].[TransactionDate]) AS [TransactionDay]";
						break;
					case("Month"): 
						MySELECT+=",DatePart(Year , [T].[TransactionDate]) AS [TransactionYear], DatePart(Month , [T].[TransactionDate]) AS [TransactionMonth]";
						break;
					case("Quarter"): 
						MySELECT+=",DatePart(Year , [T].[TransactionDate]) AS [TransactionYear], DatePart(Quarter , [T].[TransactionDate]) AS [TransactionQuarter]";
						break;
					case("Year"):
						MySELECT+=",DatePart(Year , [T].[TransactionDate]) AS [TransactionYear]";
						break;
				}
			MySELECT+=" FROM [OA_Accounts] AS [A] RIGHT JOIN ([OA_Transactions] AS [T] RIGHT JOIN [OA_Entries] AS [E] ON [T].[OA_TransactionsID] = [E].[OA_TransactionsID]) ON [A].[OA_AccountsID] = [E].[OA_AccountsID]";
			    if(ActiveDatabase.isDBCompactEdition)
				{
				    MySELECT+=" WHERE ";
				}
				else 
				{
					if(Filter=="") 
						MySELECT+=@" WHERE ";
					else 
						MySELECT+= @" WHERE [A].["+TableName+@"ID] IN (SELECT ["+TableName+"ID] FROM "+ViewName+" "+MyDORVOTRO_Tools.GlueWHERE(Filter)+ ") AND ";
				}
			if(ParentAccountIDs!="") 
			{
				MySELECT+=@" [A].[ParentID] IN ("+ParentAccountIDs+") AND ";
			}
			
			MySELECT+=ConstructEntriesWHERE(pDPCCstruct, MoreOrLessZero, false);
			MySELECT+=" GROUP BY [A].["+TableName+@"ID]";
				switch(pDPCCstruct.DiapazonSplitPeriod.ToString())
				{
					case("None"):
						break;
					case("Day") : case("FiveDay") : case("Week") :  case("TenDay") : 
						MySELECT+=",DatePart(Year , [T].[TransactionDate]), DatePart(Month , [T].[TransactionDate]), DatePart(Day , [T].[TransactionDate])";
						break;
					case("Month"): 
						MySELECT+=",DatePart(Year , [T].[TransactionDate]), DatePart(Month , [T].[TransactionDate])";
						break;
					case("Quarter"): 
						MySELECT+=",DatePart(Year , [T].[TransactionDate]), DatePart(Quarter , [T].[TransactionDate])";
						break;
					case("Year"):
						MySELECT+=",DatePart(Year , [T].[TransactionDate])";
						break;
				}
			// ID must come first in the ordering for the forward merge; the date parts only order
			// the rows within one ID.
			MySELECT+=" ORDER BY [A].["+TableName+@"ID]";
				switch(pDPCCstruct.DiapazonSplitPeriod.ToString())
				{
					case("None"):
						break;
					case("Day") : case("FiveDay") : case("Week") :  case("TenDay") : 
						MySELECT+=",[TransactionYear],[TransactionMonth],[TransactionDay]";
						break;
					case("Month") : 
						MySELECT+=",[TransactionYear],[TransactionMonth]";
						break;
					case("Quarter") : 
						MySELECT+=",[TransactionYear],[TransactionQuarter]";
						break;
					case("Year"):
						MySELECT+=",[TransactionYear]";
						break;
				}
			return MySELECT;
		}

		/// <summary>
		/// Shared conditions: non-delayed transactions, entries linked to an account that has a
		/// positive ID, an optional sign filter, the date range and the optional currency, cost
		/// centre and cost unit lists.
		/// </summary>
		private string ConstructEntriesWHERE(DPCCstruct pDPCCstruct, string MoreOrLessZero, bool IsStartBalance)
		{
			string MyWHERE="";
			MyWHERE+=" [T].[Delay]=0 AND [A].["+TableName+@"ID]>0";

			// MoreOrLessZero is "", ">0" or "<0" and is appended to the same amount column that
			// the SELECT sums.
			if(MoreOrLessZero!="") 
			{
				if(pDPCCstruct.CurrenciesIDs=="-1") //-1 all in equivalet 2
				{
					MyWHERE+=" AND [E].[Equivalent2]"+MoreOrLessZero;
				}
				else if(pDPCCstruct.CurrenciesIDs=="0") //0 all in equivalet
				{
					MyWHERE+=" AND [E].[Equivalent]"+MoreOrLessZero;
				}
				else 
				{
					MyWHERE+=" AND [E].[Amount]"+MoreOrLessZero;
				}
			}
			// Start balance covers everything before DiapazonEndDate; turnover uses the half-open
			// range from DiapazonStartDate up to, but not including, DiapazonEndDate.
			if(IsStartBalance)
			{
				MyWHERE+=" AND [T].[TransactionDate]<"+MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition);
			}
			else
			{
				MyWHERE+=" AND [T].[TransactionDate]>="+MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonStartDate, ActiveDatabase.isDBCompactEdition)+" AND [T].[TransactionDate]<"+MyDORVOTRO_Tools.SQLDateTime(pDPCCstruct.DiapazonEndDate, ActiveDatabase.isDBCompactEdition);
			}

			// The currency list is applied only for explicit IDs, because "0" and "-1" mean
			// converted totals across all currencies.
			if(MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CurrenciesIDs)!="" && pDPCCstruct.CurrenciesIDs!="0" && pDPCCstruct.CurrenciesIDs!="-1")
			{
				MyWHERE+=" AND [E].[OA_CurrenciesID] IN ("+IntegerIDList(pDPCCstruct.CurrenciesIDs)+")";
			}
			if(MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostCentreIDs)!="")
			{
				MyWHERE+=" AND [E].[OA_CostCentreID] IN ("+IntegerIDList(pDPCCstruct.CostCentreIDs)+")";
			}
			if(MyDORVOTRO_Tools.GetStringValue(pDPCCstruct.CostUnitIDs)!="")
			{
				MyWHERE+=" AND [E].[OA_CostUnitID] IN ("+IntegerIDList(pDPCCstruct.CostUnitIDs)+")";
			}
			return MyWHERE;
		}
		/// <summary>
		/// Turns a comma list into integers written in invariant form, replacing any part that does
		/// not parse with NULL; "3, x,5" becomes "3,NULL,5", and NULL matches nothing inside IN.
		/// </summary>
		private static string IntegerIDList(string pIDs)
		{
			string result="";
			foreach (string part in pIDs.Split(','))
			{
				int id;
				string item = int.TryParse(part.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id) ? id.ToString(CultureInfo.InvariantCulture) : "NULL";
				result+=(result==""?"":",")+item;
			}
			return result;
		}
		/// <summary>
		/// Unless zero results are requested, removes every row that SetResult or FillBalancesByID
		/// never marked with HasResult.
		/// </summary>
		private void LastRemoveZeroResults(ref DataTable ListDataTable, DPCCstruct pDPCCstruct)
		{
			if(pDPCCstruct.ShowZeroResults)
				return;
			// Walks backwards so the indices stay valid even if Delete removes a row immediately
			// rather than only marking it.
			for (int i = ListDataTable.Rows.Count-1; i >= 0; i--)
			{
				if(!MyDORVOTRO_Tools.GetBooleanValue(ListDataTable.Rows[i]["HasResult"].ToString()))
				{
					ListDataTable.Rows[i].Delete();
				}
			}
		}
	}
}
