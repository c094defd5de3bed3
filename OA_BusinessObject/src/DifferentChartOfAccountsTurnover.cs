/*
 * Builds a turnover report over an alternative chart of accounts. It reads the chart rows and the
 * accounts linked to them from the database, takes per-account turnover from a Turnover instance,
 * and maps those figures onto the chart rows. ListFillData sets up two read requests and hands off
 * to ListRefresh, which runs the whole pipeline: read, add computed columns, copy account figures
 * onto chart rows, net balances and roll totals up to the roots, then drop rows without results.
 * Every monetary figure exists in three parallel sets (base, equivalent and equivalent2), and each
 * set gets the same debit/credit netting. Root totals are added into the single row of the public
 * Statistics table, and PageCount, RowCount and Statistics always reflect the most recent
 * ListFillData call.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using GalmeBex;
namespace OA_BusinessObject
{
	/// <summary>
	/// Calculates turnover by a different chart of accounts
	/// </summary>
	[ComVisible(true)]
	public class DifferentChartOfAccountsTurnover:IDisposable  
	{
		/// <summary>
		/// Helper used for every read, lookup and value conversion in this class; it is disposed
		/// together with this object.
		/// </summary>
		private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
		/// <summary>
		/// Set by ListFillData and used by ListRefresh for connections, transactions, permissions
		/// and error logging, so ListRefresh needs a prior ListFillData call on the same instance.
		/// </summary>
		private DataBase ActiveDatabase;
		/// <summary>
		/// Per-account turnover rows that MyTurnover produces in ListRefresh; FillLeafAccount reads
		/// them sorted by OA_AccountsID.
		/// </summary>
		private DataTable TurnoverDT=new DataTable();
		/// <summary>
		/// Links between chart rows and accounts, taken from the second read request and used by
		/// FillLeafAccount to find the chart row for each account.
		/// </summary>
		private DataTable ListAccountsDataTable=new DataTable();
        /// <summary>
        /// Holds one row of totals over root rows whose Nonbalance is false. Its column names must
        /// match the computed columns added by FillColumns, because SumTurnovertatistics reads each
        /// chart row by these names.
        /// </summary>
        public DataTable Statistics = new DataTable();
        
	
		/// <summary>
		/// Number of columns returned by the chart read, captured before FillColumns appends the
		/// computed columns, so columns from this index onward are the computed ones.
		/// </summary>
		public int BaseTableColumnsCount;
		/// <summary>
		/// Two read requests: index 0 reads the chart rows from ViewName and index 1 reads the
		/// related accounts. The array is created anew by each ListFillData call.
		/// </summary>
		private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
		/// <summary>
		/// Result tables, matching the two read requests by index.
		/// </summary>
		private DataTable[] WorkingDataTableForList;
        /// <summary>
        /// Embedded in SQL text both as a bracketed qualifier and as a derived-table alias, so it
        /// must stay a valid SQL identifier.
        /// </summary>
        public string ViewName = "ViewOA_DifferentChartOfAccounts";
        public string TableName = "OA_DifferentChartOfAccounts";
        /// <summary>
        /// Key column of the chart rows. It is used for the temporary primary key in StartAndSumUp,
        /// for matching account links to chart rows, and in the subquery of the second read.
        /// </summary>
        public string IDFieldName = "OA_DifferentChartOfAccountsID";

		/// <summary>
		/// Passed by reference into every ReadDataFromDatabase call, one adapter for each kind of
		/// database connection.
		/// </summary>
		private SqlDataAdapter DBSqlDataAdapter;
		private SqlCeDataAdapter DBCeSqlCeDataAdapter;

        /// <summary>
        /// Supplies the per-account turnover that the chart rows are built from.
        /// </summary>
        private Turnover MyTurnover = new Turnover();
        private DataTable BranchesDataTable=new DataTable();
        private DataTable NotLeafeIDs=new DataTable();


        /// <summary>
        /// Releases the helper objects and drops the table references. The instance cannot be
        /// refreshed afterwards, because Statistics is then null.
        /// </summary>
        public void Dispose()
		{
            Dispose(true);
			GC.SuppressFinalize(this);
		}
        /// <summary>
        /// Only managed references are handled, so nothing is done when disposing is false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                WorkingDataTableForList=null;
                Statistics=null;
                BranchesDataTable=null;
                NotLeafeIDs=null;
                TurnoverDT=null;
                ListAccountsDataTable=null;
                MyTurnover.Dispose();
                MyDORVOTRO_Tools.Dispose();
            }
        }

        ///<summary>Returns the count of pages</summary> 
        public int PageCount
        {
            get
            {
                // Reads from the chart request at index 0. ListFillData always creates the array
                // with two entries, so this branch is the one taken after any fill.
                if (MySaveDataToDatabaseForList.Length>0)
                {
                    return MySaveDataToDatabaseForList[0].PageCount;
                }
                else
                {
                    return 0;
                }
            }
        }

        ///<summary> Returns the count of records</summary> 
        public int RowCount
        {
            get
            {
                if (MySaveDataToDatabaseForList.Length>0)
                {

                    // This is the count reported by the chart read itself; rows later deleted by
                    // RemoveZeroResults do not change it.
                    return MySaveDataToDatabaseForList[0].RowCount;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Convenience wrapper that discards the success flag. On failure the caller receives
        /// either the fresh empty table or the schema-only empty table from the fallback read.
        /// pDPCC.Structure supplies the turnover settings.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0, int OA_DifferentChartOfAccountsTypeID = 0)
        {
            DataTable tmp = new System.Data.DataTable();
            ListFillData(pActiveDataBase, ref tmp, pDPCC.Structure, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber, OA_DifferentChartOfAccountsTypeID);
            return tmp;
        }

        /// <summary>
        /// Fills a data table with the turnover by the different chart of accounts
        /// </summary>
        /// <param name="pActiveDatabase">Active database</param>
        /// <param name="ListDataTable">DataTable, to fill with data</param>
        /// <param name="pDPCCstruct">DPCC structure with the turnover settings</param>
        /// <param name="SELECT_TOP_RecordsCount">The count of records, to be loaded. "0" - load all</param>
        /// <param name="Filter_String">Filter for data loading</param>
        /// <param name="SORT_String">Determines the column to sort data by</param>
        /// <returns>True - the dataload is successfull, False - in any other cases</returns>
        public bool ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, GalmeBex.DPCCstruct pDPCCstruct, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool IgnoreCheckStartDate = false, int PageNumber = 0, int OA_DifferentChartOfAccountsTypeID = 0)
        {
            // Stored for ListRefresh and the later steps, none of which take a database parameter.
            ActiveDatabase = pActiveDatabase;
            // Entry 0 gets its table, key, order and paging here; entry 1 is set up in
            // ListRefresh. The WHERE string set below is replaced in ListRefresh by the
            // permission-wrapped filter.
            MySaveDataToDatabaseForList= new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            
            WorkingDataTableForList= new DataTable[2];

            MySaveDataToDatabaseForList[0].TableName = ViewName;
            MySaveDataToDatabaseForList[0].ID_FieldName = IDFieldName;
            MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            // The page number goes to the reader together with the top count, and the reader then
            // reports PageCount and RowCount in this same entry.
            MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;

            return ListRefresh(ref ListDataTable, Filter_String, SORT_String, pDPCCstruct, IgnoreCheckStartDate, OA_DifferentChartOfAccountsTypeID);
        }

        /// <summary>
        /// Refreshes DataTable with the turnover by the different chart of accounts
        /// </summary>
        /// <param name="ListDataTable">DataTable, to fill with data</param>
        /// <param name="Filter_String">Filter for data loading</param>
        /// <param name="SORT_String">Determines the column to sort data by</param>
        /// <returns>True - the refresh is successfull, False - in any other cases</returns>
        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, GalmeBex.DPCCstruct pDPCCstruct, bool IgnoreCheckStartDate = false, int OA_DifferentChartOfAccountsTypeID = 0)
        {
            // Fills the settings with this database's license type, connections, transactions and
            // timeout before they are handed to MyTurnover further down.
            MyDORVOTRO_Tools.InitDPCCstruct(ref pDPCCstruct, false, ActiveDatabase.LicenseType, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

			// An unreadable table gets the always-false condition 1=2. The read then returns the
			// view's columns with no rows, and the rest of the pipeline runs on an empty list.
			if (!ActiveDatabase.IsTableReadable(TableName, ViewName)) 
			{
				MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
			}
			else
			{
                // The caller's filter is wrapped in parentheses, so its OR terms cannot bind to
                // the type condition, and is then ANDed with the type filter; a type of 0 selects
                // rows that have no type. Example: filter A=1 OR B=2 with type 5 becomes (A=1 OR
                // B=2) AND
                // [ViewOA_DifferentChartOfAccounts].[OA_DifferentChartOfAccountsTypeID]=5, which
                // GetViewPermission receives together with -1.
                MySaveDataToDatabaseForList[0].WHERE_String = ActiveDatabase.GetViewPermission(ViewName,
                  (Filter_String.Trim() == "" ? "" : "(" + Filter_String + ") AND ")
                    + " [" + ViewName + "]." + "[OA_DifferentChartOfAccountsTypeID]" + (OA_DifferentChartOfAccountsTypeID == 0 ? " IS NULL " : "=" + OA_DifferentChartOfAccountsTypeID.ToString()),
                  -1
                );
			}
            // The second read loads only the account links that belong to the chart rows selected
            // by entry 0's condition.
            MySaveDataToDatabaseForList[1].TableName = "ViewOA_DifferentChartOfAccountsRelatedAccounts";
            MySaveDataToDatabaseForList[1].ID_FieldName = "OA_DifferentChartOfAccountsRelatedAccountsID";


            if (ActiveDatabase.isDBCompactEdition) //CE, нет представлений
            {
                string SQL_SELECT = "";
                if (ActiveDatabase.isDBCompactEdition)
                {
                    // The view's stored SELECT text is read from OA_Views and inlined as a derived
                    // table aliased with ViewName, so the ViewName-qualified columns in entry 0's
                    // condition still resolve.
                    SQL_SELECT = MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans);
                }

            	MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM (" + SQL_SELECT + ") AS " + ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) + ")" ;
            }
            else
            {
                // On the full server the same subquery selects from the view itself.
                MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + IDFieldName + " IN (SELECT " + IDFieldName + " FROM " + ViewName +" " +  MyDORVOTRO_Tools.GlueWHERE(MySaveDataToDatabaseForList[0].WHERE_String) +")";
            }
            MySaveDataToDatabaseForList[1].ORDERBY_String = "OA_AccountsID";
            // If the read fails, the error is logged and the read is repeated with 1=2 and no
            // ordering, so the caller can still get a table with the view's columns but no rows.
            // The method returns false in either case, and ListDataTable stays untouched if the
            // retry fails too.
            if (!MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
                ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
                ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout,ActiveDatabase.MSSQLProductVersion))
            {
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, MethodInfo.GetCurrentMethod().Name, "JaldaDor", 0);
                MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                MySaveDataToDatabaseForList[1].SQL_SELECT_String = "";
                if (MyDORVOTRO_Tools.ReadDataFromDatabase(-1, MySaveDataToDatabaseForList, WorkingDataTableForList,
               ActiveDatabase.DBCeConnection, ref DBCeSqlCeDataAdapter, ActiveDatabase.oCeTrans,
               ActiveDatabase.DBConnection, ref DBSqlDataAdapter, ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                {
                    // The caller's table is replaced only when the retry succeeds, and then only
                    // with the empty result.
                    ListDataTable = WorkingDataTableForList[0];
                }
                return false;
            }

            // From here the order of steps matters: computed columns must exist before figures are
            // copied in, the Statistics row must exist before roots are totalled, and rollup must
            // come before zero-row removal, because rollup is what marks parent rows as having
            // results.
            ListDataTable = WorkingDataTableForList[0];
            ListAccountsDataTable = WorkingDataTableForList[1];
            // Captured before FillColumns, so it counts only the columns that came from the
            // database.
            BaseTableColumnsCount = ListDataTable.Columns.Count;

            // The turnover query always runs with ShowZeroResults switched off. The caller's
            // setting is restored afterwards because RemoveZeroResults reads it at the end.
            bool ShowZeroResults = pDPCCstruct.ShowZeroResults;
            pDPCCstruct.ShowZeroResults = false;
            // Fills TurnoverDT with all turnover rows, with no top limit, filter or sort.
            MyTurnover.ListFillData(ActiveDatabase, ref TurnoverDT, pDPCCstruct, 0, "", "", "", 0);
            pDPCCstruct.ShowZeroResults = ShowZeroResults;

            FillColumns(ref ListDataTable);
   
            AddStatisticsFields();
            
            // Only chart rows that receive figures here start with HasResult set to true; their
            // parents gain it during rollup.
            FillLeafAccount(ref ListDataTable);

            StartAndSumUp(ref ListDataTable, pDPCCstruct);

            RemoveZeroResults(ref ListDataTable, pDPCCstruct);

            // Finalises the deletions made by RemoveZeroResults and marks all computed values as
            // unchanged, so the returned table carries no pending edits.
            ListDataTable.AcceptChanges();

            return true;
        }

        /// <summary>
        /// Runs only when zero rows are to be hidden. The loop goes backwards because Delete
        /// removes an added row from the collection at once, which would shift later indexes; rows
        /// loaded from the database are only marked and disappear at AcceptChanges.
        /// </summary>
        private void RemoveZeroResults(ref DataTable ListDataTable, DPCCstruct pDPCCstruct)
        {
            if (!pDPCCstruct.ShowZeroResults)
            {
                for (int i = ListDataTable.Rows.Count - 1; i >= 0; i--)
                {
                    // A row survives only if it received figures itself or, through rollup, from
                    // one of its descendants.
                    if (!(MyDORVOTRO_Tools.GetBooleanValue(ListDataTable.Rows[i]["HasResult"].ToString())))
                    {
                        ListDataTable.Rows[i].Delete();
                    }
                }
            }
        }
        /// <summary>
        /// Rolls figures up the hierarchy. A primary key on IDFieldName makes Rows.Find available
        /// for parent lookup. Rows sorted by Level and then ParentID are walked from the end, so
        /// rows with a higher Level are handled before rows with a lower one, and siblings that
        /// share a parent sit next to each other. When children carry a higher Level than their
        /// parent, each parent has received all child sums before its own turn.
        /// </summary>
        private void StartAndSumUp(ref  DataTable ListDataTable, DPCCstruct pDPCCstruct)
        {
            // The case-sensitive setting applies to the Select sort and the Find lookup below.
            ListDataTable.CaseSensitive = true;
            ListDataTable.PrimaryKey=new DataColumn[1] {ListDataTable.Columns[IDFieldName]};
            DataRow ParentDataRow = null;
            DataRow DataRowItem = null;
            DataRow[] OrderedByACCStructRows = ListDataTable.Select("", "[Level],[ParentID]");
            // The starting value of -1 forces a parent lookup for the first row. After that, the
            // found row is reused as long as consecutive rows share the same ParentID.
            int ParentID = -1;
            for (int i = OrderedByACCStructRows.Length-1; i >= 0; i--)
            {
                DataRowItem = OrderedByACCStructRows[i];
                // Rows without results are neither netted nor passed up to their parent.
                if (MyDORVOTRO_Tools.GetBooleanValue(DataRowItem["HasResult"].ToString()))
                {
                    // The child is netted first, so its parent receives net start balances.
                    // Closing balances and differences are not passed up; the parent computes its
                    // own when its turn comes.
                    LastBalanceAndCorrect(DataRowItem);
                    
                    if (ParentID != MyDORVOTRO_Tools.GetIntValue(DataRowItem["ParentID"].ToString()))
                    {
                        // Find returns null when the ParentID is not among the listed rows, for
                        // example when the parent was filtered out or the row is top-level. Such a
                        // row is then treated as a root.
                        ParentDataRow = ListDataTable.Rows.Find(DataRowItem["ParentID"].ToString());
                        ParentID = MyDORVOTRO_Tools.GetIntValue(DataRowItem["ParentID"].ToString());
                    }
                    if (ParentDataRow != null)
                    {
                        // Adds the child's netted start balances and its raw turnovers into the
                        // parent and sets the parent's HasResult to true, since only rows with
                        // results reach this point.
                        SumToParent(ParentDataRow, MyDORVOTRO_Tools.GetDoubleValue(DataRowItem["Start debit balance"].ToString(),8), MyDORVOTRO_Tools.GetDoubleValue(DataRowItem["Start credit balance"].ToString(),8),
                                                    MyDORVOTRO_Tools.GetDoubleValue(DataRowItem["Turnover debit"].ToString(),8), MyDORVOTRO_Tools.GetDoubleValue(DataRowItem["Turnover credit"].ToString(),8),
                                                    MyDORVOTRO_Tools.GetDoubleValue(DataRowItem["Start debit equivalent"].ToString(),8), MyDORVOTRO_Tools.GetDoubleValue(DataRowItem["Start credit equivalent"].ToString(),8),
                                                    MyDORVOTRO_Tools.GetDoubleValue(DataRowItem["Turnover debit equivalent"].ToString(),8), MyDORVOTRO_Tools.GetDoubleValue(DataRowItem["Turnover credit equivalent"].ToString(),8),
                                                    MyDORVOTRO_Tools.GetDoubleValue(DataRowItem["Start debit equivalent2"].ToString(),8), MyDORVOTRO_Tools.GetDoubleValue(DataRowItem["Start credit equivalent2"].ToString(),8),
                                                    MyDORVOTRO_Tools.GetDoubleValue(DataRowItem["Turnover debit equivalent2"].ToString(),8), MyDORVOTRO_Tools.GetDoubleValue(DataRowItem["Turnover credit equivalent2"].ToString(),8),
                                                    MyDORVOTRO_Tools.GetBooleanValue(DataRowItem["HasResult"].ToString()));
                    }
                    else 
                    {
                        // Only roots are added to the Statistics totals. Nested rows are already
                        // contained in their root, so each figure is counted once.
                        DataRowItem["IsRoot"] = true;
                        SumTurnovertatistics(DataRowItem);
                    
                    }

                }
            }
            // Setting the primary key had made the ID column non-nullable, so the key is dropped
            // again and nulls are allowed once more.
            ListDataTable.PrimaryKey=null;
            ListDataTable.Columns[IDFieldName].AllowDBNull=true;
        }
        /// <summary>
        /// Nets each pair of start balances onto one side and recomputes the closing balances from
        /// start plus turnover, for the base amount and both equivalents, then stores the absolute
        /// turnover differences. Example: start debit 100, start credit 30, turnover debit 20,
        /// turnover credit 120 gives start 70 debit and 0 credit. Closing is then 70 - 0 + 20 - 120
        /// = -30, stored as debit 0 and credit 30, and the turnover difference is |120 - 20| = 100.
        /// A zero result lands on the credit side as 0. Closing values summed earlier by SetValues
        /// are overwritten here.
        /// </summary>
        private void LastBalanceAndCorrect(DataRow DR_To)
        {
            double TurnoverBalance = 0;
            TurnoverBalance = MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit balance"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit balance"].ToString(),8);
            TurnoverBalance = Math.Round(TurnoverBalance, 8);
            if (TurnoverBalance > 0)
            {
                DR_To["Start debit balance"] = TurnoverBalance;
                DR_To["Start credit balance"] = 0;
            }
            else
            {
                DR_To["Start debit balance"] = 0;
                TurnoverBalance *= -1;
                TurnoverBalance = Math.Round(TurnoverBalance, 8);
                DR_To["Start credit balance"] = TurnoverBalance;
            }


            // Uses the start values netted just above, so the order of these two blocks matters.
            TurnoverBalance = MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit balance"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit balance"].ToString(),8) + MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover debit"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover credit"].ToString(),8);
            TurnoverBalance = Math.Round(TurnoverBalance, 8);
            if (TurnoverBalance > 0)
            {
                DR_To["Debit balance"] = TurnoverBalance;
                DR_To["Credit balance"] = 0;
            }
            else
            {
                DR_To["Debit balance"] = 0;
                TurnoverBalance *= -1;
                TurnoverBalance = Math.Round(TurnoverBalance, 8);
                DR_To["Credit balance"] = TurnoverBalance;
            }


            //экв
            TurnoverBalance = MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent"].ToString(),8);
            TurnoverBalance = Math.Round(TurnoverBalance, 8);
            if (TurnoverBalance > 0)
            {
                DR_To["Start debit equivalent"] = TurnoverBalance;
                DR_To["Start credit equivalent"] = 0;
            }
            else
            {
                DR_To["Start debit equivalent"] = 0;
                TurnoverBalance *= -1;
                TurnoverBalance = Math.Round(TurnoverBalance, 8);
                DR_To["Start credit equivalent"] = TurnoverBalance;
            }


            TurnoverBalance = MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent"].ToString(),8) + MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover debit equivalent"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover credit equivalent"].ToString(),8);
            TurnoverBalance = Math.Round(TurnoverBalance, 8);
            if (TurnoverBalance > 0)
            {
                DR_To["Debit equivalent"] = TurnoverBalance;
                DR_To["Credit equivalent"] = 0;
            }
            else
            {
                DR_To["Debit equivalent"] = 0;
                TurnoverBalance *= -1;
                TurnoverBalance = Math.Round(TurnoverBalance, 8);
                DR_To["Credit equivalent"] = TurnoverBalance;
            }


            // экв2
            TurnoverBalance = MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent2"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent2"].ToString(),8);
            TurnoverBalance = Math.Round(TurnoverBalance, 8);
            if (TurnoverBalance > 0)
            {
                DR_To["Start debit equivalent2"] = TurnoverBalance;
                DR_To["Start credit equivalent2"] = 0;
            }
            else
            {
                DR_To["Start debit equivalent2"] = 0;
                TurnoverBalance *= -1;
                TurnoverBalance = Math.Round(TurnoverBalance, 8);
                DR_To["Start credit equivalent2"] = TurnoverBalance;
            }


            TurnoverBalance = MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent2"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent2"].ToString(),8) + MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover debit equivalent2"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover credit equivalent2"].ToString(),8);
            TurnoverBalance = Math.Round(TurnoverBalance, 8);
            if (TurnoverBalance > 0)
            {
                DR_To["Debit equivalent2"] = TurnoverBalance;
                DR_To["Credit equivalent2"] = 0;
            }
            else
            {
                DR_To["Debit equivalent2"] = 0;
                TurnoverBalance *= -1;
                TurnoverBalance = Math.Round(TurnoverBalance, 8);
                DR_To["Credit equivalent2"] = TurnoverBalance;
            }
            // The differences are absolute, so they do not show which side of the turnover is
            // larger.
            DR_To["Difference of turnover"] = Math.Abs(Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover credit"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover debit"].ToString(),8), 8));
            DR_To["Difference of turnover equivalent"] = Math.Abs(Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover credit equivalent"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover debit equivalent"].ToString(),8), 8));
            DR_To["Difference of turnover equivalent2"] = Math.Abs(Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover credit equivalent2"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover debit equivalent2"].ToString(),8), 8));
        }
        /// <summary>
        /// Adds every chart-row column whose name matches a Statistics column into the single
        /// Statistics row, rounding each sum to 8 places. Only rows whose Nonbalance text is
        /// exactly False are counted; a DBNull Nonbalance gives an empty string and is skipped.
        /// Statistics.Rows[0] must exist, which AddStatisticsFields ensures before StartAndSumUp
        /// runs.
        /// </summary>
        private void SumTurnovertatistics(DataRow DR_To)
        {
            if ((DR_To["Nonbalance"].ToString() == "False"))
            {
                for (int i = 0; i < Statistics.Columns.Count; i++)
                {
                    Statistics.Rows[0][i] = Math.Round((MyDORVOTRO_Tools.GetDoubleValue(Statistics.Rows[0][i].ToString(),8) + MyDORVOTRO_Tools.GetDoubleValue(DR_To[Statistics.Columns[i].ColumnName].ToString(),8)),8);
                }
            }
        }
        /// <summary>
        /// Adds a child's figures onto its parent, rounding each sum to 8 decimal places. Nothing
        /// is netted here, so a parent may hold both debit and credit start amounts until
        /// LastBalanceAndCorrect processes it at its own level, and the parent's closing balances
        /// and differences are left alone for that step to recompute.
        /// </summary>
        private void SumToParent(DataRow DR_To, 
            double TMPStartDebitBalance,
            double TMPStartCreditBalance, 
            double TMPTurnoverDebit, 
            double TMPTurnoverCredit,
            
            double TMPStartDebitEquivalent,
            double TMPStartCreditEquivalent,
            double TMPTurnoverDebitEquivalent,
            double TMPTurnoverCreditEquivalent,

            double TMPStartDebitEquivalent2,
            double TMPStartCreditEquivalent2,
            double TMPTurnoverDebitEquivalent2,
            double TMPTurnoverCreditEquivalent2,

            bool HasResult)
        {
            DR_To["Start debit balance"] = Math.Round((MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit balance"].ToString(),8) + TMPStartDebitBalance),8);
            DR_To["Start credit balance"] = Math.Round((MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit balance"].ToString(),8) + TMPStartCreditBalance),8);
            DR_To["Turnover debit"] = Math.Round((MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover debit"].ToString(),8) + TMPTurnoverDebit),8);
            DR_To["Turnover credit"] = Math.Round((MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover credit"].ToString(),8) + TMPTurnoverCredit),8);

            DR_To["Start debit equivalent"] = Math.Round((MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent"].ToString(),8) + TMPStartDebitEquivalent),8);
            DR_To["Start credit equivalent"] = Math.Round((MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent"].ToString(),8) + TMPStartCreditEquivalent),8);
            DR_To["Turnover debit equivalent"] = Math.Round((MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover debit equivalent"].ToString(),8) + TMPTurnoverDebitEquivalent),8);
            DR_To["Turnover credit equivalent"] = Math.Round((MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover credit equivalent"].ToString(),8) + TMPTurnoverCreditEquivalent),8);

            DR_To["Start debit equivalent2"] = Math.Round((MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent2"].ToString(),8) + TMPStartDebitEquivalent2),8);
            DR_To["Start credit equivalent2"] = Math.Round((MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent2"].ToString(),8) + TMPStartCreditEquivalent2),8);
            DR_To["Turnover debit equivalent2"] = Math.Round((MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover debit equivalent2"].ToString(),8) + TMPTurnoverDebitEquivalent2),8);
            DR_To["Turnover credit equivalent2"] = Math.Round((MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover credit equivalent2"].ToString(),8) + TMPTurnoverCreditEquivalent2),8);

            // Overwrites HasResult with the child's value; StartAndSumUp only ever passes true.
            DR_To["HasResult"] = HasResult;
        }
        /// <summary>
        /// Copies turnover from each account onto the chart row linked to it. Both arrays are
        /// sorted by OA_AccountsID, and First is kept across iterations and passed by reference, so
        /// each lookup starts from the state the previous one left, in ascending account order.
        /// Accounts without a link, or whose linked chart row is not in ListDataTable, are skipped.
        /// Several accounts linked to one chart row, or several turnover rows for one account, all
        /// add into that row.
        /// </summary>
        private void FillLeafAccount(ref DataTable ListDataTable)
        {
            DataRow[] TmpDR = TurnoverDT.Select("","OA_AccountsID");
            DataRow[] OrderedByOA_AccountsIDListAccounts = ListAccountsDataTable.Select("","OA_AccountsID");
            int First=0;
            for (int i = 0; i < TmpDR.Length; i++)
            {

                int Pos = MyDORVOTRO_Tools.FindIDInDataTable(OrderedByOA_AccountsIDListAccounts, "OA_AccountsID", MyDORVOTRO_Tools.GetIntValue(TmpDR[i]["OA_AccountsID"].ToString()),ref First);
                if (Pos>-1)
                {
                    // A return value of -1 means the linked chart row is not in the loaded list,
                    // and the account is then skipped.
                    int Index = MyDORVOTRO_Tools.FindInDataTable(ListDataTable, IDFieldName, OrderedByOA_AccountsIDListAccounts[Pos][IDFieldName].ToString(), 0, false);
                    if (Index > -1)
                        SetValues(TmpDR[i], ListDataTable.Rows[Index]);
                }
            }
        }



        /// <summary>
        /// Adds all start, turnover and closing figures of the turnover row onto the chart row
        /// without rounding, then nets the result and marks the row as having results. Because it
        /// adds rather than assigns, a chart row built from several accounts ends up holding their
        /// sum.
        /// </summary>
        private void SetValues(DataRow DR_From, DataRow DR_To)
        {
            DR_To["Start debit balance"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit balance"].ToString(),8) + MyDORVOTRO_Tools.GetDoubleValue(DR_From["Start debit balance"].ToString(),8));
            DR_To["Start credit balance"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit balance"].ToString(),8) + MyDORVOTRO_Tools.GetDoubleValue(DR_From["Start credit balance"].ToString(),8));
            DR_To["Start debit equivalent"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent"].ToString(),8) + MyDORVOTRO_Tools.GetDoubleValue(DR_From["Start debit equivalent"].ToString(),8));
            DR_To["Start credit equivalent"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent"].ToString(),8) + MyDORVOTRO_Tools.GetDoubleValue(DR_From["Start credit equivalent"].ToString(),8));
            DR_To["Start debit equivalent2"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent2"].ToString(),8) + MyDORVOTRO_Tools.GetDoubleValue(DR_From["Start debit equivalent2"].ToString(),8));
            DR_To["Start credit equivalent2"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent2"].ToString(),8) + MyDORVOTRO_Tools.GetDoubleValue(DR_From["Start credit equivalent2"].ToString(),8));
            
            DR_To["Turnover debit"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover debit"].ToString(),8) + MyDORVOTRO_Tools.GetDoubleValue(DR_From["Turnover debit"].ToString(),8));
            DR_To["Turnover credit"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover credit"].ToString(),8) + MyDORVOTRO_Tools.GetDoubleValue(DR_From["Turnover credit"].ToString(),8));
            DR_To["Turnover debit equivalent"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover debit equivalent"].ToString(),8) + MyDORVOTRO_Tools.GetDoubleValue(DR_From["Turnover debit equivalent"].ToString(),8));
            DR_To["Turnover credit equivalent"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover credit equivalent"].ToString(),8) + MyDORVOTRO_Tools.GetDoubleValue(DR_From["Turnover credit equivalent"].ToString(),8));
            DR_To["Turnover debit equivalent2"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover debit equivalent2"].ToString(),8) + MyDORVOTRO_Tools.GetDoubleValue(DR_From["Turnover debit equivalent2"].ToString(),8));
            DR_To["Turnover credit equivalent2"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover credit equivalent2"].ToString(),8) + MyDORVOTRO_Tools.GetDoubleValue(DR_From["Turnover credit equivalent2"].ToString(),8));

            DR_To["Debit balance"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit balance"].ToString(),8) + MyDORVOTRO_Tools.GetDoubleValue(DR_From["Debit balance"].ToString(),8));
            DR_To["Credit balance"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit balance"].ToString(),8) + MyDORVOTRO_Tools.GetDoubleValue(DR_From["Credit balance"].ToString(),8));
            DR_To["Debit equivalent"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent"].ToString(),8) + MyDORVOTRO_Tools.GetDoubleValue(DR_From["Debit equivalent"].ToString(),8));
            DR_To["Credit equivalent"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent"].ToString(),8) + MyDORVOTRO_Tools.GetDoubleValue(DR_From["Credit equivalent"].ToString(),8));
            DR_To["Debit equivalent2"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent2"].ToString(),8) + MyDORVOTRO_Tools.GetDoubleValue(DR_From["Debit equivalent2"].ToString(),8));
            DR_To["Credit equivalent2"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent2"].ToString(),8) + MyDORVOTRO_Tools.GetDoubleValue(DR_From["Credit equivalent2"].ToString(),8));
            
            CompressTurnover(DR_To);
            DR_To["HasResult"] = true;
        }
        /// <summary>
        /// Nets each debit/credit pair of start and closing balances, in the base amount and both
        /// equivalents, so that at most one side is non-zero; when both sides are equal, both
        /// become 0. Example: start debit 50 and start credit 80 give start credit 30 and start
        /// debit 0. Turnover columns are not netted.
        /// </summary>
        private void CompressTurnover(DataRow DR_To)
        {
            // Нач дебит
            if (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit balance"].ToString(),8) > MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit balance"].ToString(),8))
            {
                DR_To["Start debit balance"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit balance"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit balance"].ToString(),8));
                DR_To["Start credit balance"] = 0;
            }
            else if (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit balance"].ToString(),8) < MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit balance"].ToString(),8))
            {
                DR_To["Start credit balance"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit balance"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit balance"].ToString(),8));
                DR_To["Start debit balance"] = 0;
            }
            else
            {
                DR_To["Start credit balance"] = 0;
                DR_To["Start debit balance"] = 0;
            }
            //Нач экв
            if (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent"].ToString(),8) > MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent"].ToString(),8))
            {
                DR_To["Start debit equivalent"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent"].ToString(),8));
                DR_To["Start credit equivalent"] = 0;
            }
            else if (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent"].ToString(),8) < MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent"].ToString(),8))
            {
                DR_To["Start credit equivalent"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent"].ToString(),8));
                DR_To["Start debit equivalent"] = 0;
            }
            else
            {
                DR_To["Start credit equivalent"] = 0;
                DR_To["Start debit equivalent"] = 0;
            }
            //Нач экв2
            if (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent2"].ToString(),8) > MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent2"].ToString(),8))
            {
                DR_To["Start debit equivalent2"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent2"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent2"].ToString(),8));
                DR_To["Start credit equivalent2"] = 0;
            }
            else if (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent2"].ToString(),8) < MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent2"].ToString(),8))
            {
                DR_To["Start credit equivalent2"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start credit equivalent2"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Start debit equivalent2"].ToString(),8));
                DR_To["Start debit equivalent2"] = 0;
            }
            else
            {
                DR_To["Start credit equivalent2"] = 0;
                DR_To["Start debit equivalent2"] = 0;
            }

            // Recomputed here because SetValues has just changed the turnovers.
            DR_To["Difference of turnover"] = Math.Abs(Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover credit"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover debit"].ToString(),8), 8));
            DR_To["Difference of turnover equivalent"] = Math.Abs(Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover credit equivalent"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover debit equivalent"].ToString(),8), 8));
            DR_To["Difference of turnover equivalent2"] = Math.Abs(Math.Round(MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover credit equivalent2"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Turnover debit equivalent2"].ToString(),8), 8));

            // Debit
            if (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit balance"].ToString(),8) > MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit balance"].ToString(),8))
            {
                DR_To["Debit balance"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit balance"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit balance"].ToString(),8));
                DR_To["Credit balance"] = 0;
            }
            else if (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit balance"].ToString(),8) < MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit balance"].ToString(),8))
            {
                DR_To["Credit balance"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit balance"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit balance"].ToString(),8));
                DR_To["Debit balance"] = 0;
            }
            else
            {
                DR_To["Credit balance"] = 0;
                DR_To["Debit balance"] = 0;
            }
            //Экв
            if (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent"].ToString(),8) > MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent"].ToString(),8))
            {
                DR_To["Debit equivalent"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent"].ToString(),8));
                DR_To["Credit equivalent"] = 0;
            }
            else if (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent"].ToString(),8) < MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent"].ToString(),8))
            {
                DR_To["Credit equivalent"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent"].ToString(),8));
                DR_To["Debit equivalent"] = 0;
            }
            else
            {
                DR_To["Credit equivalent"] = 0;
                DR_To["Debit equivalent"] = 0;
            }
            // Экв2
            if (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent2"].ToString(),8) > MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent2"].ToString(),8))
            {
                DR_To["Debit equivalent2"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent2"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent2"].ToString(),8));
                DR_To["Credit equivalent2"] = 0;
            }
            else if (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent2"].ToString(),8) < MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent2"].ToString(),8))
            {
                DR_To["Credit equivalent2"] = (MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent2"].ToString(),8) - MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent2"].ToString(),8));
                DR_To["Debit equivalent2"] = 0;
            }
            else
            {
                DR_To["Credit equivalent2"] = 0;
                DR_To["Debit equivalent2"] = 0;
            }
        }
        /// <summary>
        /// Appends the computed columns to the read table. They are nullable, so rows that receive
        /// no figures keep DBNull. Columns.Add throws on a name that already exists, and the empty
        /// catch then stops the remaining adds without reporting an error, so the read table must
        /// not already contain these names.
        /// </summary>
        private void FillColumns(ref DataTable ListDataTable)
        {
            try
            {
                ListDataTable.Columns.Add("HasResult", System.Type.GetType("System.Boolean"));
                ListDataTable.Columns.Add("IsRoot", System.Type.GetType("System.Boolean"));
                ListDataTable.Columns.Add("Start debit balance", System.Type.GetType("System.Double"));
                ListDataTable.Columns.Add("Start credit balance", System.Type.GetType("System.Double"));
                ListDataTable.Columns.Add("Turnover debit", System.Type.GetType("System.Double"));
                ListDataTable.Columns.Add("Turnover credit", System.Type.GetType("System.Double"));
                ListDataTable.Columns.Add("Difference of turnover", System.Type.GetType("System.Double"));
                ListDataTable.Columns.Add("Debit balance", System.Type.GetType("System.Double"));
                ListDataTable.Columns.Add("Credit balance", System.Type.GetType("System.Double"));
                //экв
                ListDataTable.Columns.Add("Start debit equivalent", System.Type.GetType("System.Double"));
                ListDataTable.Columns.Add("Start credit equivalent", System.Type.GetType("System.Double"));
                ListDataTable.Columns.Add("Turnover debit equivalent", System.Type.GetType("System.Double"));
                ListDataTable.Columns.Add("Turnover credit equivalent", System.Type.GetType("System.Double"));
                ListDataTable.Columns.Add("Difference of turnover equivalent", System.Type.GetType("System.Double"));
                ListDataTable.Columns.Add("Debit equivalent", System.Type.GetType("System.Double"));
                ListDataTable.Columns.Add("Credit equivalent", System.Type.GetType("System.Double"));
                //экв2
                ListDataTable.Columns.Add("Start debit equivalent2", System.Type.GetType("System.Double"));
                ListDataTable.Columns.Add("Start credit equivalent2", System.Type.GetType("System.Double"));
                ListDataTable.Columns.Add("Turnover debit equivalent2", System.Type.GetType("System.Double"));
                ListDataTable.Columns.Add("Turnover credit equivalent2", System.Type.GetType("System.Double"));
                ListDataTable.Columns.Add("Difference of turnover equivalent2", System.Type.GetType("System.Double"));
                ListDataTable.Columns.Add("Debit equivalent2", System.Type.GetType("System.Double"));
                ListDataTable.Columns.Add("Credit equivalent2", System.Type.GetType("System.Double"));
            }
            catch
            {
            }
        }
        /// <summary>
        /// Creates the Statistics columns on first use and otherwise clears the totals of the
        /// previous run, then adds the single row that SumTurnovertatistics adds into. The column
        /// names mirror FillColumns, because totals are taken from chart rows by column name.
        /// </summary>
        private void AddStatisticsFields()
        {
            if (Statistics.Columns.Count == 0)
            {
                try
                {
                    Statistics.Columns.Add("HasResult", System.Type.GetType("System.Boolean"));
                    Statistics.Columns.Add("IsRoot", System.Type.GetType("System.Boolean"));
                    Statistics.Columns.Add("Start debit balance", System.Type.GetType("System.Double"));
                    Statistics.Columns.Add("Start credit balance", System.Type.GetType("System.Double"));
                    Statistics.Columns.Add("Turnover debit", System.Type.GetType("System.Double"));
                    Statistics.Columns.Add("Turnover credit", System.Type.GetType("System.Double"));
                    Statistics.Columns.Add("Difference of turnover", System.Type.GetType("System.Double"));
                    Statistics.Columns.Add("Debit balance", System.Type.GetType("System.Double"));
                    Statistics.Columns.Add("Credit balance", System.Type.GetType("System.Double"));
                    //экв
                    Statistics.Columns.Add("Start debit equivalent", System.Type.GetType("System.Double"));
                    Statistics.Columns.Add("Start credit equivalent", System.Type.GetType("System.Double"));
                    Statistics.Columns.Add("Turnover debit equivalent", System.Type.GetType("System.Double"));
                    Statistics.Columns.Add("Turnover credit equivalent", System.Type.GetType("System.Double"));
                    Statistics.Columns.Add("Difference of turnover equivalent", System.Type.GetType("System.Double"));
                    Statistics.Columns.Add("Debit equivalent", System.Type.GetType("System.Double"));
                    Statistics.Columns.Add("Credit equivalent", System.Type.GetType("System.Double"));
                    //экв2
                    Statistics.Columns.Add("Start debit equivalent2", System.Type.GetType("System.Double"));
                    Statistics.Columns.Add("Start credit equivalent2", System.Type.GetType("System.Double"));
                    Statistics.Columns.Add("Turnover debit equivalent2", System.Type.GetType("System.Double"));
                    Statistics.Columns.Add("Turnover credit equivalent2", System.Type.GetType("System.Double"));
                    Statistics.Columns.Add("Difference of turnover equivalent2", System.Type.GetType("System.Double"));
                    Statistics.Columns.Add("Debit equivalent2", System.Type.GetType("System.Double"));
                    Statistics.Columns.Add("Credit equivalent2", System.Type.GetType("System.Double"));
                }
                catch
                {
                }
            }
            else
            {
                // Clear removes the rows but keeps the columns, so repeated refreshes reuse the
                // same schema.
                Statistics.Clear();
            }
            // The new row starts with DBNull in every column; SumTurnovertatistics reads each
            // value through GetDoubleValue before adding to it.
            Statistics.Rows.Add();
        }
    }
}
