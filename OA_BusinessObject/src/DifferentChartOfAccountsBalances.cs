/*
 * Builds a balance list for a chart of accounts. It reads the chart rows of one chart type,
 * together with the accounts linked to each chart row. It then loads account balances through
 * Balances, adds each balance into the chart row its account is linked to, and rolls the totals up
 * the parent tree. Root rows are also summed into a one-row Statistics table. ListFillData (or
 * GetDataTable) must run before ListRefresh, because it sets ActiveDatabase and creates the two
 * query specs that ListRefresh rewrites and executes. The private steps share BalancesDT,
 * ListAccountsDataTable and Statistics, and are called in a fixed order.
 */
namespace OA_BusinessObject
{
    using System;
    using System.Data.SqlClient;
    using System.Data.SqlServerCe;
    using System.Data;
    using System.Runtime.InteropServices;
    using GalmeBex;

    [ComVisible(true)]
    public class DifferentChartOfAccountsBalances : IDisposable
    {
        /// <summary>
        /// Number of columns the view returned, counted before the computed balance columns are
        /// appended, so callers can tell source columns from added ones.
        /// </summary>
        public int BaseTableColumnsCount;
        private DataBase ActiveDatabase;
        /// <summary>
        /// Account balances loaded by MyBalances during ListRefresh, later matched to chart rows by
        /// OA_AccountsID.
        /// </summary>
        private DataTable BalancesDT = new DataTable();
        private DataTable BranchesDataTable = new DataTable();
        private SqlCeDataAdapter DBCeSqlCeDataAdapter;
        private SqlDataAdapter DBSqlDataAdapter;
        public string IDFieldName = "OA_DifferentChartOfAccountsID";
        /// <summary>
        /// Related-accounts rows from query spec 1, linking each OA_AccountsID to a chart row ID.
        /// </summary>
        private DataTable ListAccountsDataTable = new DataTable();
        private Balances MyBalances = new Balances();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Two query specs: index 0 reads the chart view, index 1 reads its related accounts; the
        /// results land in WorkingDataTableForList at the same indexes.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;
        private DataTable NotLeafeIDs = new DataTable();
        /// <summary>
        /// Single-row totals of the root rows, rebuilt by AddStatisticsFields on every refresh.
        /// </summary>
        public DataTable Statistics = new DataTable();
        public string TableName = "OA_DifferentChartOfAccounts";
        public string ViewName = "ViewOA_DifferentChartOfAccounts";
        private DataTable[] WorkingDataTableForList;

        public DifferentChartOfAccountsBalances()
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When disposing, drops the data tables and disposes the two helper objects; nothing is
        /// done on the finalizer path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.WorkingDataTableForList = null;
                this.Statistics = null;
                this.BranchesDataTable = null;
                this.NotLeafeIDs = null;
                this.BalancesDT = null;
                this.ListAccountsDataTable = null;
                this.MyBalances.Dispose();
                this.MyDORVOTRO_Tools.Dispose();
            }
        }

        /// <summary>
        /// Convenience wrapper that returns a new table filled by ListFillData, with
        /// IgnoreCheckStartDate always false.
        /// </summary>
        public DataTable GetDataTable(DataBase pActiveDataBase, DPCC pDPCC, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", int PageNumber = 0, int OA_DifferentChartOfAccountsTypeID = 0)
        {
            DataTable ListDataTable = new DataTable();
            this.ListFillData(pActiveDataBase, ref ListDataTable, pDPCC.Structure, SELECT_TOP_RecordsCount, Filter_String, SORT_String, false, PageNumber, OA_DifferentChartOfAccountsTypeID);
            return ListDataTable;
        }

        /// <summary>
        /// Stores the database for later refreshes, recreates both query specs and result slots,
        /// and fills spec 0 with the view name, filter, sort, TOP count and page number before
        /// delegating to ListRefresh.
        /// </summary>
        public bool ListFillData(DataBase pActiveDatabase, ref DataTable ListDataTable, DPCCstruct pDPCCstruct, int SELECT_TOP_RecordsCount = 0, string Filter_String = "", string SORT_String = "", bool IgnoreCheckStartDate = false, int PageNumber = 0, int OA_DifferentChartOfAccountsTypeID = 0)
        {
            this.ActiveDatabase = pActiveDatabase;
            this.MySaveDataToDatabaseForList = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
            this.WorkingDataTableForList = new DataTable[2];
            this.MySaveDataToDatabaseForList[0].TableName = this.ViewName;
            this.MySaveDataToDatabaseForList[0].ID_FieldName = this.IDFieldName;
            this.MySaveDataToDatabaseForList[0].ORDERBY_String = SORT_String;
            this.MySaveDataToDatabaseForList[0].WHERE_String = Filter_String;
            this.MySaveDataToDatabaseForList[0].SELECT_TOP_RecordsCount = SELECT_TOP_RecordsCount;
            this.MySaveDataToDatabaseForList[0].SELECT_PageNumber = PageNumber;
            return this.ListRefresh(ref ListDataTable, Filter_String, SORT_String, pDPCCstruct, IgnoreCheckStartDate, OA_DifferentChartOfAccountsTypeID);
        }

        public bool ListRefresh(ref DataTable ListDataTable, string Filter_String, string SORT_String, DPCCstruct pDPCCstruct, bool IgnoreCheckStartDate = false, int OA_DifferentChartOfAccountsTypeID = 0)
        {
            // Prepares the DPCC settings against the active connection and transaction before they
            // are handed to Balances further down.
            this.MyDORVOTRO_Tools.InitDPCCstruct(ref pDPCCstruct, false, this.ActiveDatabase.LicenseType,
                this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection,
                this.ActiveDatabase.oCeTrans, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout);
            if (!this.ActiveDatabase.IsTableReadable(this.TableName, this.ViewName))
            {
                // Without read permission the filter becomes an always-false condition, so the
                // query still runs and returns an empty table with the full schema.
                this.MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
            }
            else
            {
                // A type ID of 0 selects rows with no type (IS NULL); any other value is matched
                // exactly.
                var OA_DifferentChartOfAccountsTypeIDCondition = (OA_DifferentChartOfAccountsTypeID == 0 ? " IS NULL " : "=" + OA_DifferentChartOfAccountsTypeID);
                // Example: filter "Code>5" and type 3 give "(Code>5) AND
                // [ViewOA_DifferentChartOfAccounts].[OA_DifferentChartOfAccountsTypeID]=3"; a
                // blank filter leaves only the type condition.
                var whereClause = (Filter_String.Trim() == "" ? "" : "(" + Filter_String + ") AND ") + " [" + this.ViewName + "].[OA_DifferentChartOfAccountsTypeID]" + OA_DifferentChartOfAccountsTypeIDCondition;
                this.MySaveDataToDatabaseForList[0].WHERE_String = this.ActiveDatabase.GetViewPermission(this.ViewName, whereClause, -1);
            }
            // Spec 1 selects the related accounts of exactly the chart rows that spec 0 will
            // return, by reusing spec 0's final WHERE inside an IN subquery.
            this.MySaveDataToDatabaseForList[1].TableName = "ViewOA_DifferentChartOfAccountsRelatedAccounts";
            this.MySaveDataToDatabaseForList[1].ID_FieldName = "OA_DifferentChartOfAccountsRelatedAccountsID";
            // In the compact edition the view's SQL text is read from OA_Views and inlined as a
            // derived table aliased with the view name, instead of referencing the view by name.
            if (this.ActiveDatabase.isDBCompactEdition)
            {
                string ViewSql = "";
                if (this.ActiveDatabase.isDBCompactEdition)
                {
                    // The view name is quoted with doubled apostrophes before being placed into
                    // the lookup condition.
                    ViewSql = this.MyDORVOTRO_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", " [ViewName] =N'" + this.ViewName.Replace("'", "''") + "'", this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.oCeTrans);
                }

                this.MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + this.IDFieldName + " IN " +
                    "(SELECT " + this.IDFieldName +
                    " FROM (" + ViewSql + ") AS " + this.ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(this.MySaveDataToDatabaseForList[0].WHERE_String) + ")";

            }
            else
            {
                this.MySaveDataToDatabaseForList[1].WHERE_String = "WHERE " + this.IDFieldName + " IN " +
                                                                   "(SELECT " + this.IDFieldName +
                                                                   " FROM " + this.ViewName + " " + MyDORVOTRO_Tools.GlueWHERE(this.MySaveDataToDatabaseForList[0].WHERE_String) + ")";

            }
            // Related accounts are ordered by OA_AccountsID, the same key FillLeafAccount sorts
            // and searches by.
            this.MySaveDataToDatabaseForList[1].ORDERBY_String = "OA_AccountsID";
            if (!this.MyDORVOTRO_Tools.ReadDataFromDatabase(-1, this.MySaveDataToDatabaseForList, this.WorkingDataTableForList, this.ActiveDatabase.DBCeConnection,
                ref this.DBCeSqlCeDataAdapter, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.DBConnection, 
                ref this.DBSqlDataAdapter, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout, this.ActiveDatabase.MSSQLProductVersion))
            {
                // The read failure is logged on the database object before the fallback read.
                this.ActiveDatabase.ErrorAdd(this.MyDORVOTRO_Tools.ErrorNumber, "Can not get data!", this.MyDORVOTRO_Tools.ErrorDescription, this.MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), base.GetType().Name, "ListRefresh", "JaldaDor", 0);
                // Fallback: both specs are re-run with an always-false filter so that the caller
                // receives an empty table with the view's columns. The method returns false
                // whether or not this second read succeeds.
                this.MySaveDataToDatabaseForList[0].WHERE_String = "1=2";
                this.MySaveDataToDatabaseForList[0].ORDERBY_String = "";
                this.MySaveDataToDatabaseForList[1].SQL_SELECT_String = "";
                 if (this.MyDORVOTRO_Tools.ReadDataFromDatabase(-1, this.MySaveDataToDatabaseForList, this.WorkingDataTableForList, this.ActiveDatabase.DBCeConnection,
                    ref this.DBCeSqlCeDataAdapter, this.ActiveDatabase.oCeTrans, this.ActiveDatabase.DBConnection,
                    ref this.DBSqlDataAdapter, this.ActiveDatabase.oTrans, this.ActiveDatabase.CommandTimeout, ActiveDatabase.MSSQLProductVersion))
                {
                    ListDataTable = this.WorkingDataTableForList[0];
                }
                return false;
            }
            ListDataTable = this.WorkingDataTableForList[0];
            this.ListAccountsDataTable = this.WorkingDataTableForList[1];
            // Taken before FillColumns, so the computed columns are not counted.
            this.BaseTableColumnsCount = ListDataTable.Columns.Count;
            bool ShowZeroResults = pDPCCstruct.ShowZeroResults;
            // Balances are fetched with ShowZeroResults off. The caller's value is restored
            // afterwards, because RemoveZeroResults reads it from this same struct.
            pDPCCstruct.ShowZeroResults = false;
            this.MyBalances.ListFillData(this.ActiveDatabase, ref this.BalancesDT, pDPCCstruct, 0, "", "", false, 0);
            pDPCCstruct.ShowZeroResults = ShowZeroResults;
            // The steps must stay in this order. Columns must exist before values are written.
            // Statistics must be reset before roots are summed. Leaf balances must be placed
            // before they are rolled up. Filtering must come last so parents are judged after
            // receiving child results.
            this.FillColumns(ref ListDataTable);
            this.AddStatisticsFields();
            this.FillLeafAccount(ref ListDataTable);
            this.StartAndSumUp(ref ListDataTable, pDPCCstruct);
            this.RemoveZeroResults(ref ListDataTable, pDPCCstruct);
            // Commits the rows marked for deletion by RemoveZeroResults, removing them, and leaves
            // every remaining row Unchanged.
            ListDataTable.AcceptChanges();
            return true;
        }

        /// <summary>
        /// Unless zero results are requested, deletes every row whose HasResult is not true. Both
        /// leaves and parents are covered, since the roll-up has already flagged parents with
        /// results.
        /// </summary>
        private void RemoveZeroResults(ref DataTable ListDataTable, DPCCstruct pDPCCstruct)
        {
            if (!pDPCCstruct.ShowZeroResults)
            {
                // The loop runs backwards so that indexes stay valid if a deletion removes a row
                // from the collection immediately.
                for (int i = ListDataTable.Rows.Count - 1; i >= 0; i--)
                {
                    if (!this.MyDORVOTRO_Tools.GetBooleanValue(ListDataTable.Rows[i]["HasResult"].ToString()))
                    {
                        ListDataTable.Rows[i].Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Rolls balances up the tree from the deepest level toward the roots. Rows without a
        /// parent in the table are flagged IsRoot and added to Statistics.
        /// </summary>
        private void StartAndSumUp(ref DataTable ListDataTable, DPCCstruct pDPCCstruct)
        {
            ListDataTable.CaseSensitive = true;
            // The primary key on the ID column lets Rows.Find locate a parent by its ID; it is
            // removed again at the end.
            ListDataTable.PrimaryKey = new[] { ListDataTable.Columns[this.IDFieldName] };
            DataRow TMPDataRow2 = null;
            DataRow TMPDataRow3 = null;
            // Rows are sorted by Level and then ParentID, and walked from the end. Deeper rows are
            // therefore processed first, so a child's totals reach its parent before the parent
            // itself is visited and pushes its own total further up.
            var listDataTableRows = ListDataTable.Select("", "[Level],[ParentID]");
            int TMPI2 = -1;
            for (int i = listDataTableRows.Length - 1; i >= 0; i--)
            {
                TMPDataRow3 = listDataTableRows[i];
                if (this.MyDORVOTRO_Tools.GetBooleanValue(TMPDataRow3["HasResult"].ToString()))
                {
                    // Siblings are adjacent in this sort, so the parent lookup runs only when
                    // ParentID changes from the previous row.
                    if (TMPI2 != this.MyDORVOTRO_Tools.GetIntValue(TMPDataRow3["ParentID"].ToString()))
                    {
                        TMPDataRow2 = ListDataTable.Rows.Find(TMPDataRow3["ParentID"].ToString());
                        TMPI2 = this.MyDORVOTRO_Tools.GetIntValue(TMPDataRow3["ParentID"].ToString());
                    }
                    if (TMPDataRow2 != null)
                    {
                        // Only rows with HasResult reach here, so the parent is always marked as
                        // having a result. That makes the parent eligible to pass its own sums
                        // upward when the loop reaches it.
                        this.SumToParent(TMPDataRow2,
                                    this.MyDORVOTRO_Tools.GetDoubleValue(TMPDataRow3["Debit balance"].ToString(), 8), this.MyDORVOTRO_Tools.GetDoubleValue(TMPDataRow3["Credit balance"].ToString(), 8),
                                    this.MyDORVOTRO_Tools.GetDoubleValue(TMPDataRow3["Debit equivalent"].ToString(), 8), this.MyDORVOTRO_Tools.GetDoubleValue(TMPDataRow3["Credit equivalent"].ToString(), 8),
                                    this.MyDORVOTRO_Tools.GetDoubleValue(TMPDataRow3["Debit equivalent2"].ToString(), 8), this.MyDORVOTRO_Tools.GetDoubleValue(TMPDataRow3["Credit equivalent2"].ToString(), 8),
                                    this.MyDORVOTRO_Tools.GetBooleanValue(TMPDataRow3["HasResult"].ToString()));
                    }
                    else
                    {
                        TMPDataRow3["IsRoot"] = true;
                        this.SumBalanceStatistics(TMPDataRow3);
                    }
                }
            }
            ListDataTable.PrimaryKey = null;
            // Setting the primary key forced the ID column to be non-nullable; after the key is
            // cleared, nulls are allowed again.
            ListDataTable.Columns[this.IDFieldName].AllowDBNull = true;
        }

        /// <summary>
        /// Adds each Statistics column of a root row into the single totals row, rounding to 8
        /// decimals. Rows whose Nonbalance text is anything but "False" are skipped, including rows
        /// where it is null.
        /// </summary>
        private void SumBalanceStatistics(DataRow DR_To)
        {
            if (DR_To["Nonbalance"].ToString() == "False")
            {
                for (int c = 0; c < Statistics.Columns.Count; c++)
                {
                    Statistics.Rows[0][c] = Math.Round(
                        this.MyDORVOTRO_Tools.GetDoubleValue(Statistics.Rows[0][c].ToString(), 8) +
                        this.MyDORVOTRO_Tools.GetDoubleValue(DR_To[Statistics.Columns[c].ColumnName].ToString(), 8), 8);
                }
            }
        }

        /// <summary>
        /// Adds a child's six amounts to the parent's current values, rounding each sum to 8
        /// decimals. Unlike SetValues, it does not net the pairs: a debit child of 100 and a credit
        /// child of 30 leave the parent at debit 100 and credit 30.
        /// </summary>
        private void SumToParent(DataRow DR_To, double TMPDebitBalance, double TMPCreditBalance, 
                    double TMPDebitEquivalent, double TMPCreditEquivalent, 
                    double TMPDebitEquivalent2, double TMPCreditEquivalent2, bool HasResult)
        {
            DR_To["Debit balance"] = Math.Round(this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit balance"].ToString(), 8) + TMPDebitBalance, 8);
            DR_To["Credit balance"] = Math.Round(this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit balance"].ToString(), 8) + TMPCreditBalance, 8);
            DR_To["Debit equivalent"] = Math.Round(this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent"].ToString(), 8) + TMPDebitEquivalent, 8);
            DR_To["Credit equivalent"] = Math.Round(this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent"].ToString(), 8) + TMPCreditEquivalent, 8);
            DR_To["Debit equivalent2"] = Math.Round(this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent2"].ToString(), 8) + TMPDebitEquivalent2, 8);
            DR_To["Credit equivalent2"] = Math.Round(this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent2"].ToString(), 8) + TMPCreditEquivalent2, 8);
            DR_To["HasResult"] = HasResult;
        }

        /// <summary>
        /// Places every loaded balance into its chart row. For each balance, the account's
        /// related-accounts row is found, then the chart row carrying that row's chart ID. Balances
        /// whose account has no link, or whose chart row is not in the list, are skipped. Several
        /// accounts linked to the same chart row accumulate into it.
        /// </summary>
        private void FillLeafAccount(ref DataTable ListDataTable)
        {
            DataRow[] TMPDataRowArray = this.BalancesDT.Select("", "OA_AccountsID");
            DataRow[] TMPDataRowArray2 = this.ListAccountsDataTable.Select("", "OA_AccountsID");
            // Both arrays are sorted by OA_AccountsID, and this position is passed by ref so it
            // carries over from one lookup to the next.
            int TMPI = 0;
            for (int i = 0; i < TMPDataRowArray.Length; i++)
            {
                int accountRowIndex = this.MyDORVOTRO_Tools.FindIDInDataTable(TMPDataRowArray2, "OA_AccountsID",
                    this.MyDORVOTRO_Tools.GetIntValue(TMPDataRowArray[i]["OA_AccountsID"].ToString()), ref TMPI);
                if (accountRowIndex > -1)
                {
                    int listRowIndex = this.MyDORVOTRO_Tools.FindInDataTable(ListDataTable, this.IDFieldName,
                        TMPDataRowArray2[accountRowIndex][this.IDFieldName].ToString(), 0, false);
                    if (listRowIndex > -1)
                    {
                        this.SetValues(TMPDataRowArray[i], ListDataTable.Rows[listRowIndex]);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one balance row's six amounts onto a chart row, then nets each debit/credit pair
        /// and flags the row as having a result.
        /// </summary>
        private void SetValues(DataRow DR_From, DataRow DR_To)
        {
            DR_To["Debit balance"] = (this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit balance"].ToString(), 8) + this.MyDORVOTRO_Tools.GetDoubleValue(DR_From["Debit balance"].ToString(), 8));
            DR_To["Credit balance"] = (this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit balance"].ToString(), 8) + this.MyDORVOTRO_Tools.GetDoubleValue(DR_From["Credit balance"].ToString(), 8));
            DR_To["Debit equivalent"] = (this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent"].ToString(), 8) + this.MyDORVOTRO_Tools.GetDoubleValue(DR_From["Debit equivalent"].ToString(), 8));
            DR_To["Credit equivalent"] = (this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent"].ToString(), 8) + this.MyDORVOTRO_Tools.GetDoubleValue(DR_From["Credit equivalent"].ToString(), 8));
            DR_To["Debit equivalent2"] = (this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent2"].ToString(), 8) + this.MyDORVOTRO_Tools.GetDoubleValue(DR_From["Debit equivalent2"].ToString(), 8));
            DR_To["Credit equivalent2"] = (this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent2"].ToString(), 8) + this.MyDORVOTRO_Tools.GetDoubleValue(DR_From["Credit equivalent2"].ToString(), 8));
            this.CompressBalances(DR_To);
            DR_To["HasResult"] = true;
        }

        /// <summary>
        /// Reduces each debit/credit pair to a single side. Example: debit 150 and credit 40 become
        /// debit 110 and credit 0. Debit 40 and credit 150 become debit 0 and credit 110. Equal
        /// sides become 0 and 0.
        /// </summary>
        private void CompressBalances(DataRow DR_To)
        {
            if (this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit balance"].ToString(), 8) > this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit balance"].ToString(), 8))
            {
                DR_To["Debit balance"] = (this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit balance"].ToString(), 8) - this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit balance"].ToString(), 8));
                DR_To["Credit balance"] = 0;
            }
            else if (this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit balance"].ToString(), 8) < this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit balance"].ToString(), 8))
            {
                DR_To["Credit balance"] = (this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit balance"].ToString(), 8) - this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit balance"].ToString(), 8));
                DR_To["Debit balance"] = 0;
            }
            else
            {
                DR_To["Debit balance"] = 0;
                DR_To["Credit balance"] = 0;
            }
            if (this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent"].ToString(), 8) > this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent"].ToString(), 8))
            {
                DR_To["Debit equivalent"] = (this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent"].ToString(), 8) - this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent"].ToString(), 8));
                DR_To["Credit equivalent"] = 0;
            }
            else if (this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent"].ToString(), 8) < this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent"].ToString(), 8))
            {
                // Only this branch rounds its difference to 8 decimals; the other pairs store the
                // raw subtraction.
                DR_To["Credit equivalent"] = Math.Round((this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent"].ToString(), 8) - this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent"].ToString(), 8)), 8);
                DR_To["Debit equivalent"] = 0;
            }
            else
            {
                DR_To["Debit equivalent"] = 0;
                DR_To["Credit equivalent"] = 0;
            }
            if (this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent2"].ToString(), 8) > this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent2"].ToString(), 8))
            {
                DR_To["Debit equivalent2"] = (this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent2"].ToString(), 8) - this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent2"].ToString(), 8));
                DR_To["Credit equivalent2"] = 0;
            }
            else if (this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent2"].ToString(), 8) < this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent2"].ToString(), 8))
            {
                DR_To["Credit equivalent2"] = (this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Credit equivalent2"].ToString(), 8) - this.MyDORVOTRO_Tools.GetDoubleValue(DR_To["Debit equivalent2"].ToString(), 8));
                DR_To["Debit equivalent2"] = 0;
            }
            else
            {
                DR_To["Debit equivalent2"] = 0;
                DR_To["Credit equivalent2"] = 0;
            }
        }

        /// <summary>
        /// Appends the flag and amount columns that the later steps write to. Adding a name that
        /// already exists throws, and the empty catch then silently skips the remaining adds in the
        /// block.
        /// </summary>
        private void FillColumns(ref DataTable ListDataTable)
        {
            try
            {
                ListDataTable.Columns.Add("HasResult", Type.GetType("System.Boolean"));
                ListDataTable.Columns.Add("IsRoot", Type.GetType("System.Boolean"));
                ListDataTable.Columns.Add("Debit balance", Type.GetType("System.Double"));
                ListDataTable.Columns.Add("Credit balance", Type.GetType("System.Double"));
                ListDataTable.Columns.Add("Debit equivalent", Type.GetType("System.Double"));
                ListDataTable.Columns.Add("Credit equivalent", Type.GetType("System.Double"));
                ListDataTable.Columns.Add("Debit equivalent2", Type.GetType("System.Double"));
                ListDataTable.Columns.Add("Credit equivalent2", Type.GetType("System.Double"));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates the Statistics columns on first use and only clears its rows on later calls. It
        /// then always adds one empty row, which SumBalanceStatistics reads and writes as row 0.
        /// </summary>
        private void AddStatisticsFields()
        {
            if (this.Statistics.Columns.Count == 0)
            {
                try
                {
                    this.Statistics.Columns.Add("HasResult", Type.GetType("System.Boolean"));
                    this.Statistics.Columns.Add("IsRoot", Type.GetType("System.Boolean"));
                    this.Statistics.Columns.Add("Debit balance", Type.GetType("System.Double"));
                    this.Statistics.Columns.Add("Credit balance", Type.GetType("System.Double"));
                    this.Statistics.Columns.Add("Debit equivalent", Type.GetType("System.Double"));
                    this.Statistics.Columns.Add("Credit equivalent", Type.GetType("System.Double"));
                    this.Statistics.Columns.Add("Debit equivalent2", Type.GetType("System.Double"));
                    this.Statistics.Columns.Add("Credit equivalent2", Type.GetType("System.Double"));
                }
                catch
                {
                }
            }
            else
            {
                this.Statistics.Clear();
            }
            this.Statistics.Rows.Add(new object[0]);
        }

        /// <summary>
        /// Paging count taken from query spec 0 after a load; 0 before ListFillData has created the
        /// specs.
        /// </summary>
        public int PageCount
        {
            get
            {
                if (this.MySaveDataToDatabaseForList != null && this.MySaveDataToDatabaseForList.Length > 0)
                {
                    return this.MySaveDataToDatabaseForList[0].PageCount;
                }
                return 0;
            }
        }

        /// <summary>
        /// Row count taken from query spec 0 after a load; 0 before ListFillData has created the
        /// specs.
        /// </summary>
        public int RowCount
        {
            get
            {
                if (this.MySaveDataToDatabaseForList != null && this.MySaveDataToDatabaseForList.Length > 0)
                {
                    return this.MySaveDataToDatabaseForList[0].RowCount;
                }
                return 0;
            }
        }
    }
}
