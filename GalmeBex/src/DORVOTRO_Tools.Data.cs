/*
 * Runs SQL against whichever of two connections is open, a SqlCeConnection or a SqlConnection, and
 * reports failure through ErrorNumber, ErrorDescription and ErrorCommand instead of throwing. Most
 * public methods check the local connection first and fall through to the server one, then call a
 * per-connection overload that clears the error fields, runs the command and catches every
 * exception. ReadDataFromDatabase builds each SELECT with ConstructReadString, which for a local
 * database swaps bracketed view names for their stored declarations, and can wrap it in a COUNT
 * and an OFFSET/FETCH page. The transaction methods share the caller's transaction variables by
 * ref, so begin, commit and rollback must be given the same variables, and commit and rollback set
 * them back to null.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace GalmeBex
{
    public partial class DORVOTRO_Tools
    {
        #region Fill

        /// <summary>
        /// Fills pDataTable with the rows of the command, in place of the rows it held (callers such as
        /// Account.CheckProperties read one table for several commands); the open local connection
        /// wins over the server one. False (ErrorNumber 51109) when the command fails or neither is open.
        /// </summary>
        public bool FillDataTableFromDatabase(string SQLCommand, DataTable pDataTable, SqlCeConnection DBCeConnection, SqlConnection DBConnection, int CommandTimeout = 0, SqlCeTransaction oCeTrans = null, SqlTransaction oTrans = null)
        {
            // An open local connection is chosen even when an open server connection is passed
            // too; a null or closed one is skipped.
            if (DBCeConnection != null && DBCeConnection.State == ConnectionState.Open)
                return FillDataTableFromDatabase(SQLCommand, pDataTable, DBCeConnection, CommandTimeout, oCeTrans);
            if (DBConnection != null && DBConnection.State == ConnectionState.Open)
                return FillDataTableFromDatabase(SQLCommand, pDataTable, DBConnection, CommandTimeout, oTrans);
            // Reached only when neither connection is open; the fields are reset first so nothing
            // from an earlier call lingers.
            cleareErrorProps();
            ErrorNumber = 51109;
            ErrorDescription = "<T>Database is not connected.</T>";
            ErrorCommand = SQLCommand;
            return false;
        }

        /// <summary>
        /// Returns true on success, or false with the exception's text in ErrorDescription and the
        /// failing command in ErrorCommand.
        /// </summary>
        public bool FillDataTableFromDatabase(string SQLCommand, DataTable pDataTable, SqlCeConnection DBCeConnection, int CommandTimeout = 0, SqlCeTransaction oCeTrans = null)
        {
            // Resetting at entry means that after a true return the error fields hold only what
            // cleareErrorProps leaves, not an earlier failure.
            cleareErrorProps();
            try
            {
                using (SqlCeDataAdapter Adapter = new SqlCeDataAdapter(SQLCommand, DBCeConnection))
                {
                    // Joining the caller's transaction lets the read see rows written but not yet
                    // committed in that transaction.
                    if (oCeTrans != null)
                        Adapter.SelectCommand.Transaction = oCeTrans;
                    // Clearing before Fill replaces the rows; without it a table reused for
                    // several commands would pile up rows from each. Existing columns stay, and
                    // Fill adds any columns the new result has that the table lacks.
                    pDataTable.Clear();
                    Adapter.Fill(pDataTable);
                }
            }
            catch (SqlCeException ex)
            {
                ErrorNumber = 51109;
                // The first engine error's message is preferred; an exception with an empty Errors
                // collection falls back to its own message.
                ErrorDescription = ex.Errors.Count > 0 ? ex.Errors[0].Message : ex.Message;
                ErrorCommand = SQLCommand;
                return false;
            }
            catch (Exception ex)
            {
                ErrorNumber = 51109;
                ErrorDescription = ex.Message;
                ErrorCommand = SQLCommand;
                return false;
            }
            return true;
        }

        public bool FillDataTableFromDatabase(string SQLCommand, DataTable pDataTable, SqlConnection DBConnection, int CommandTimeout = 0, SqlTransaction oTrans = null)
        {
            cleareErrorProps();
            try
            {
                using (SqlDataAdapter Adapter = new SqlDataAdapter(SQLCommand, DBConnection))
                {
                    // The default of 0 means no time limit for a SqlCommand.
                    Adapter.SelectCommand.CommandTimeout = CommandTimeout;
                    if (oTrans != null)
                        Adapter.SelectCommand.Transaction = oTrans;
                    pDataTable.Clear();
                    Adapter.Fill(pDataTable);
                }
            }
            catch (SqlException ex)
            {
                ErrorNumber = 51109;
                ErrorDescription = ex.Errors[0].Message;
                ErrorCommand = SQLCommand;
                return false;
            }
            catch (Exception ex)
            {
                ErrorNumber = 51109;
                ErrorDescription = ex.Message;
                ErrorCommand = SQLCommand;
                return false;
            }
            return true;
        }

        #endregion

        #region Read

        /// <summary>
        /// The SELECT of one DataStruct entry: its SQL_SELECT_String, or all columns of its table
        /// (a view declared in OA_Views of a local database, named after FROM or JOIN, is read through
        /// its declaration), then WHERE, GROUP BY and ORDER BY. TOP applies when no page is asked for.
        /// </summary>
        private string ConstructReadString(SaveDataToDatabasestruct DataStruct, SqlCeConnection DBCeConnection, SqlCeTransaction oCeTrans, bool Paging)
        {
            string Select;
            if (GetStringValue(DataStruct.SQL_SELECT_String).Trim() != "")
            {
                Select = DataStruct.SQL_SELECT_String;
                // TOP is added to the caller's SELECT only when not paging, the count is positive,
                // the text starts with SELECT and holds no " TOP " anywhere; e.g. "SELECT a FROM
                // t" with count 50 becomes "SELECT TOP 50 a FROM t".
                if (!Paging && DataStruct.SELECT_TOP_RecordsCount > 0 && Select.TrimStart().ToUpper().StartsWith("SELECT ") && Select.ToUpper().IndexOf(" TOP ") == -1)
                {
                    // DISTINCT must stay right after SELECT, so TOP goes after the head: "select
                    // distinct a from t" with 10 becomes "SELECT DISTINCT TOP 10 a from t", the
                    // head being rewritten in capitals.
                    string Head = Select.TrimStart().ToUpper().StartsWith("SELECT DISTINCT ") ? "SELECT DISTINCT " : "SELECT ";
                    Select = Head + "TOP " + DataStruct.SELECT_TOP_RecordsCount + " " + Select.TrimStart().Substring(Head.Length);
                }
            }
            else
            {
                string TableName = GetStringValue(DataStruct.TableName).Trim();
                // The table name is bracketed unless it already starts with "[", e.g. Orders with
                // TOP 20 gives "SELECT TOP 20 * FROM [Orders]".
                Select = "SELECT " + ((!Paging && DataStruct.SELECT_TOP_RecordsCount > 0) ? "TOP " + DataStruct.SELECT_TOP_RecordsCount + " " : "") + "* FROM " + (TableName.StartsWith("[") ? TableName : "[" + TableName + "]");
            }
            // View expansion runs only for a local connection; ReadDataFromDatabase passes null
            // here for a server read.
            if (DBCeConnection != null)
                Select = System.Text.RegularExpressions.Regex.Replace(Select, @"\b(FROM|JOIN)\s+\[([^\]]+)\](\s+AS\b)?", m =>
                {
                    string ViewDeclaration = GetViewDeclaration(m.Groups[2].Value, DBCeConnection, oCeTrans);
                    // A name with no stored declaration is left as matched. Otherwise it becomes a
                    // subquery that keeps the caller's AS, so their alias follows, or takes the
                    // view's own name as alias, so references such as [V].[Col] still resolve:
                    // FROM [V] with declaration "SELECT x FROM t" becomes "FROM (SELECT x FROM t )
                    // AS [V]".
                    return ViewDeclaration == "" ? m.Value : m.Groups[1].Value + " (" + ViewDeclaration + " )" + (m.Groups[3].Success ? m.Groups[3].Value : " AS [" + m.Groups[2].Value + "]");
                }, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // WHERE, GROUP BY and ORDER BY are appended after the expansion, so bracketed names
            // inside them are never replaced by a declaration.
            Select += GlueWHERE(DataStruct.WHERE_String);
            // The GROUP BY text may carry its own keyword; " GROUP BY " is added only when it is
            // missing.
            if (GetStringValue(DataStruct.GROUPBY_String).Trim() != "")
                Select += (DataStruct.GROUPBY_String.Trim().ToUpper().StartsWith("GROUP BY") ? " " : " GROUP BY ") + DataStruct.GROUPBY_String.Trim();
            // ORDER BY is left off when paging because the caller first wraps this text in a COUNT
            // subquery, then appends its own ORDER BY with OFFSET.
            if (!Paging)
                Select += GlueORDERBY(DataStruct.ORDERBY_String);
            return Select;
        }

        /// <summary>
        /// Looks up a view's stored SELECT in OA_Views. Any failure, for example a database without
        /// OA_Views, or no matching row gives an empty string, so the caller keeps the name as
        /// written.
        /// </summary>
        private string GetViewDeclaration(string ViewName, SqlCeConnection DBCeConnection, SqlCeTransaction oCeTrans)
        {
            try
            {
                using (SqlCeCommand wCmd = new SqlCeCommand("SELECT [ViewDeclaration] FROM [OA_Views] WHERE [ViewName] = @ViewName", DBCeConnection))
                {
                    // Brackets are removed so "[V]" and "V" both match the stored ViewName.
                    wCmd.Parameters.AddWithValue("@ViewName", ViewName.Replace("[", "").Replace("]", ""));
                    if (oCeTrans != null)
                        wCmd.Transaction = oCeTrans;
                    // ExecuteScalar gives null when no row matches and DBNull when the column is
                    // NULL; both become empty.
                    object Result = wCmd.ExecuteScalar();
                    return Result == null || Result == DBNull.Value ? "" : Result.ToString();
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Reads every DataStruct entry into a new table of WorkingDataTable (an entry with neither
        /// table nor SELECT gives an empty table); UpdateAction 0 (insert) adds the new row to the
        /// first table. UpdateAction -1
        /// reads a list: with SELECT_TOP_RecordsCount and SELECT_PageNumber above 0 it reads that
        /// page only and sets RowCount and PageCount of DataStruct[0]. The adapters are kept by ref
        /// for the caller's later refreshes.
        /// </summary>
        public bool ReadDataFromDatabase(int UpdateAction, SaveDataToDatabasestruct[] DataStruct, DataTable[] WorkingDataTable,
            SqlCeConnection DBCeConnection, ref SqlCeDataAdapter DBCeSqlCeDataAdapter, SqlCeTransaction oCeTrans,
            SqlConnection DBConnection, ref SqlDataAdapter DBSqlDataAdapter, SqlTransaction oTrans,
            int CommandTimeout, string MSSQLProductVersion = "")
        {
            cleareErrorProps();
            // The local connection wins when both are open, as in FillDataTableFromDatabase.
            bool IsCe = DBCeConnection != null && DBCeConnection.State == ConnectionState.Open;
            if (!IsCe && (DBConnection == null || DBConnection.State != ConnectionState.Open))
            {
                ErrorNumber = 51109;
                ErrorDescription = "<T>Database is not connected.</T>";
                return false;
            }
            // Declared outside the loop so the catch blocks can report the command that was
            // running when the failure happened.
            string Command = "";
            try
            {
                for (int i = 0; i < DataStruct.Length; i++)
                {
                    // A skipped entry still gets an empty table at the same index, keeping
                    // DataStruct and WorkingDataTable aligned; WorkingDataTable must be at least
                    // as long as DataStruct.
                    if (GetStringValue(DataStruct[i].TableName).Trim() == "" && GetStringValue(DataStruct[i].SQL_SELECT_String).Trim() == "")
                    {
                        WorkingDataTable[i] = new DataTable();
                        continue;
                    }
                    // Only the first entry of a list read can be paged; later entries are always
                    // read in full.
                    bool Paging = i == 0 && UpdateAction == -1 && DataStruct[i].SELECT_TOP_RecordsCount > 0 && DataStruct[i].SELECT_PageNumber > 0;
                    Command = ConstructReadString(DataStruct[i], IsCe ? DBCeConnection : null, oCeTrans, Paging);
                    if (Paging)
                    {
                        // Counting over the unordered SELECT as a subquery gives the full total
                        // before the page is cut, e.g. 95 rows.
                        string Count = IsCe ? GetValue("SELECT COUNT(*) FROM (" + Command + ") AS [CountedRows]", DBCeConnection, CommandTimeout, oCeTrans)
                                            : GetValue("SELECT COUNT(*) FROM (" + Command + ") AS [CountedRows]", DBConnection, CommandTimeout, oTrans);
                        // ErrorNumber was reset at entry, so a non-zero value here comes from the
                        // count query; the read stops with that error kept and no page fetched.
                        if (ErrorNumber != 0) return false;
                        DataStruct[i].RowCount = GetIntValue(Count);
                        // Ceiling division: 95 rows at 20 per page gives (95 + 19) / 20 = 5 pages,
                        // and 0 rows gives 0 pages.
                        DataStruct[i].PageCount = (DataStruct[i].RowCount + DataStruct[i].SELECT_TOP_RecordsCount - 1) / DataStruct[i].SELECT_TOP_RecordsCount;
                        string OrderBy = GlueORDERBY(DataStruct[i].ORDERBY_String);
                        // OFFSET needs an ORDER BY, so without one the ID field is used, or the
                        // first column when there is no ID field.
                        if (OrderBy == "")
                            OrderBy = GetStringValue(DataStruct[i].ID_FieldName).Trim() != "" ? GlueORDERBY(DataStruct[i].ID_FieldName) : " ORDER BY 1";
                        // Page 3 at 20 per page gives "OFFSET 40 ROWS FETCH NEXT 20 ROWS ONLY",
                        // which is rows 41 to 60.
                        Command += OrderBy + " OFFSET " + ((DataStruct[i].SELECT_PageNumber - 1) * DataStruct[i].SELECT_TOP_RecordsCount) +
                                   " ROWS FETCH NEXT " + DataStruct[i].SELECT_TOP_RecordsCount + " ROWS ONLY";
                    }
                    WorkingDataTable[i] = new DataTable();
                    if (IsCe)
                    {
                        // Each entry replaces the adapter held by ref, so after the loop the
                        // caller holds the adapter of the last entry actually read.
                        DBCeSqlCeDataAdapter = new SqlCeDataAdapter(Command, DBCeConnection);
                        if (oCeTrans != null)
                            DBCeSqlCeDataAdapter.SelectCommand.Transaction = oCeTrans;
                        DBCeSqlCeDataAdapter.Fill(WorkingDataTable[i]);
                    }
                    else
                    {
                        DBSqlDataAdapter = new SqlDataAdapter(Command, DBConnection);
                        DBSqlDataAdapter.SelectCommand.CommandTimeout = CommandTimeout;
                        if (oTrans != null)
                            DBSqlDataAdapter.SelectCommand.Transaction = oTrans;
                        DBSqlDataAdapter.Fill(WorkingDataTable[i]);
                    }
                    // For an insert, the first table gets one blank row with the columns just
                    // read, ready for the caller to fill.
                    if (UpdateAction == 0 && i == 0)
                        WorkingDataTable[i].Rows.Add(WorkingDataTable[i].NewRow());
                    // Without paging the whole result is in the table, so RowCount is its row
                    // count (including the blank row added for action 0) and PageCount is 1, or 0
                    // when there are no rows.
                    if (!Paging && i == 0)
                    {
                        DataStruct[i].RowCount = WorkingDataTable[i].Rows.Count;
                        DataStruct[i].PageCount = WorkingDataTable[i].Rows.Count == 0 ? 0 : 1;
                    }
                }
            }
            catch (SqlCeException ex)
            {
                ErrorNumber = 51109;
                ErrorDescription = ex.Errors.Count > 0 ? ex.Errors[0].Message : ex.Message;
                ErrorCommand = Command;
                return false;
            }
            catch (SqlException ex)
            {
                ErrorNumber = 51109;
                ErrorDescription = ex.Errors[0].Message;
                ErrorCommand = Command;
                return false;
            }
            catch (Exception ex)
            {
                ErrorNumber = 51109;
                ErrorDescription = ex.Message;
                ErrorCommand = Command;
                return false;
            }
            return true;
        }

        /// <summary>
        /// For callers that don't need the adapters; they are dropped once the read ends.
        /// </summary>
        public bool ReadDataFromDatabase(int UpdateAction, SaveDataToDatabasestruct[] DataStruct, DataTable[] WorkingDataTable,
            SqlCeConnection DBCeConnection, SqlCeTransaction oCeTrans, SqlConnection DBConnection, SqlTransaction oTrans, int CommandTimeout)
        {
            SqlCeDataAdapter CeAdapter = null;
            SqlDataAdapter Adapter = null;
            return ReadDataFromDatabase(UpdateAction, DataStruct, WorkingDataTable, DBCeConnection, ref CeAdapter, oCeTrans, DBConnection, ref Adapter, oTrans, CommandTimeout);
        }

        /// <summary>
        /// Server-only form: the local connection and transaction are passed as null.
        /// </summary>
        public bool ReadDataFromDatabase(int UpdateAction, SqlConnection DBConnection, SaveDataToDatabasestruct[] DataStruct, DataTable[] WorkingDataTable, SqlTransaction oTrans, int CommandTimeout)
        {
            return ReadDataFromDatabase(UpdateAction, DataStruct, WorkingDataTable, null, null, DBConnection, oTrans, CommandTimeout);
        }

        /// <summary>
        /// Local-only form: the server connection and transaction are passed as null.
        /// </summary>
        public bool ReadDataFromDatabase(int UpdateAction, SqlCeConnection DBCeConnection, SaveDataToDatabasestruct[] DataStruct, DataTable[] WorkingDataTable, SqlCeTransaction oCeTrans, int CommandTimeout)
        {
            return ReadDataFromDatabase(UpdateAction, DataStruct, WorkingDataTable, DBCeConnection, oCeTrans, null, null, CommandTimeout);
        }

        /// <summary>
        /// Adds ID_Value and the IDs of all its descendants that are parents (Leaf 0) to the list.
        /// </summary>
        public void GetProgenyParents(ref string CombineParenIDs, string TableName, string ID_FieldName, string ID_Value, SqlCeConnection DBCeConnection, SqlCeTransaction oCeTrans, SqlConnection DBConnection, SqlTransaction oTrans, int CommandTimeout)
        {
            // An open local connection takes the local overload; anything else goes to the server
            // overload.
            if (DBCeConnection != null && DBCeConnection.State == ConnectionState.Open)
            {
                GetProgenyParents(ref CombineParenIDs, TableName, ID_FieldName, ID_Value, DBCeConnection, oCeTrans, CommandTimeout);
                return;
            }
            GetProgenyParents(ref CombineParenIDs, TableName, ID_FieldName, ID_Value, DBConnection, oTrans, CommandTimeout);
        }

        public void GetProgenyParents(ref string CombineParenIDs, string TableName, string ID_FieldName, string ID_Value, SqlConnection DBConnection, SqlTransaction oTrans, int CommandTimeout)
        {
            using (DataTable ReTable = new DataTable())
            {
                // The ID is appended before its children are queried, so the list is depth-first:
                // ID 5 with parent child 8, which has parent child 12, gives "5,8,12".
                CombineParenIDs = CombineParenIDs + (CombineParenIDs == "" ? "" : ",") + ID_Value;
                // Only children with Leaf 0 are followed and listed, so leaf rows never appear. A
                // failed query leaves ReTable empty, which ends that branch.
                FillDataTableFromDatabase("SELECT " + ID_FieldName + " FROM " + TableName + " WHERE [ParentID]=" + ID_Value + " AND [Leaf]=0 ", ReTable, DBConnection, CommandTimeout, oTrans);
                for (int i = 0; i < ReTable.Rows.Count; i++)
                    GetProgenyParents(ref CombineParenIDs, TableName, ID_FieldName, ReTable.Rows[i][ID_FieldName].ToString(), DBConnection, oTrans, CommandTimeout);
            }
        }

        /// <summary>
        /// The SELECT that declares a view (OA_Views.ViewDeclaration, over the view's tables), so
        /// callers can add conditions on those tables; TOP is put in when above 0. A view with no
        /// stored declaration gives SELECT * FROM the view.
        /// </summary>
        public string GetViewDescription(string ViewName, int SELECT_TOP_RecordsCount, SqlCeConnection DBCeConnection, SqlConnection DBConnection, int CommandTimeout)
        {
            cleareErrorProps();
            // Brackets are stripped so "[V]" and "V" find the same row and the fallback brackets
            // the name exactly once.
            string Name = GetStringValue(ViewName).Replace("[", "").Replace("]", "").Trim();
            string Top = SELECT_TOP_RecordsCount > 0 ? "TOP " + SELECT_TOP_RecordsCount + " " : "";
            string ViewDeclaration = "";
            // Local first; with neither connection open the declaration stays empty and the
            // fallback SELECT over the view is returned.
            if (DBCeConnection != null && DBCeConnection.State == ConnectionState.Open)
                ViewDeclaration = GetViewDeclaration(Name, DBCeConnection, null);
            else if (DBConnection != null && DBConnection.State == ConnectionState.Open)
            {
                // Any failure of the server lookup is swallowed and treated as no declaration, so
                // ErrorNumber stays as cleared at entry.
                try
                {
                    using (SqlCommand wCmd = new SqlCommand("SELECT [ViewDeclaration] FROM [OA_Views] WHERE [ViewName] = @ViewName", DBConnection))
                    {
                        wCmd.Parameters.AddWithValue("@ViewName", Name);
                        wCmd.CommandTimeout = CommandTimeout;
                        object Result = wCmd.ExecuteScalar();
                        ViewDeclaration = Result == null || Result == DBNull.Value ? "" : Result.ToString();
                    }
                }
                catch
                {
                }
            }
            ViewDeclaration = ViewDeclaration.Trim();
            if (ViewDeclaration == "")
                return "SELECT " + Top + "* FROM [" + Name + "]";
            // TOP goes in after the first seven characters, "SELECT ": "SELECT a FROM t" with 5
            // becomes "SELECT TOP 5 a FROM t". A declaration that doesn't start with "SELECT " is
            // returned without TOP.
            if (Top != "" && ViewDeclaration.ToUpper().StartsWith("SELECT "))
                return "SELECT " + Top + ViewDeclaration.Substring(7);
            return ViewDeclaration;
        }

        public string GetViewDescription(string ViewName, SqlCeConnection DBCeConnection, SqlConnection DBConnection, int CommandTimeout)
        {
            return GetViewDescription(ViewName, 0, DBCeConnection, DBConnection, CommandTimeout);
        }

        #endregion

        #region Transactions

        /// <summary>
        /// Begins a transaction on the open connection unless the caller's one is already running;
        /// IsExternalDBTransaction tells which, so commit and rollback leave an outer one alone.
        /// </summary>
        public bool DB_BeginTransaction(ref bool IsExternalDBTransaction, bool isDBCompactEdition, SqlCeConnection DBCeConnection, SqlConnection DBConnection, ref SqlCeTransaction oCeTrans, ref SqlTransaction oTrans, int CommandTimeout)
        {
            // An existing transaction of the chosen kind counts as the caller's; e.g. oTrans
            // already set for a server connection returns true and starts nothing.
            IsExternalDBTransaction = isDBCompactEdition ? oCeTrans != null : oTrans != null;
            if (IsExternalDBTransaction)
                return true;
            // The flag is false here; the caller must pass it back to commit or rollback so that
            // only a transaction started here is ended.
            return DB_BeginTransaction(isDBCompactEdition, DBCeConnection, DBConnection, ref oCeTrans, ref oTrans, CommandTimeout);
        }

        public bool DB_BeginTransaction(bool isDBCompactEdition, SqlCeConnection DBCeConnection, SqlConnection DBConnection, ref SqlCeTransaction oCeTrans, ref SqlTransaction oTrans, int CommandTimeout)
        {
            cleareErrorProps();
            try
            {
                if (isDBCompactEdition)
                {
                    // A transaction already held is kept; only a null reference gets a new
                    // ReadCommitted one.
                    if (oCeTrans == null)
                        oCeTrans = DBCeConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                }
                else
                {
                    if (oTrans == null)
                        oTrans = DBConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                }
            }
            catch (Exception ex)
            {
                ErrorNumber = 51109;
                ErrorDescription = ex.Message;
                return false;
            }
            return true;
        }

        public bool DB_CommitTransaction(bool IsExternalDBTransaction, bool isDBCompactEdition, ref SqlCeTransaction oCeTrans, ref SqlTransaction oTrans)
        {
            if (IsExternalDBTransaction)
                return true;
            return DB_CommitTransaction(isDBCompactEdition, ref oCeTrans, ref oTrans);
        }

        public bool DB_CommitTransaction(bool isDBCompactEdition, ref SqlCeTransaction oCeTrans, ref SqlTransaction oTrans)
        {
            cleareErrorProps();
            try
            {
                if (isDBCompactEdition)
                {
                    if (oCeTrans != null)
                        oCeTrans.Commit();
                }
                else if (oTrans != null)
                    oTrans.Commit();
            }
            catch (Exception ex)
            {
                ErrorNumber = 51109;
                ErrorDescription = ex.Message;
                return false;
            }
            finally
            {
                // Cleared in finally so the reference is dropped even when Commit throws, and the
                // next begin starts a new transaction. Only the kind chosen by isDBCompactEdition
                // is cleared.
                if (isDBCompactEdition) oCeTrans = null; else oTrans = null;
            }
            return true;
        }

        public bool DB_RollbackTransaction(bool IsExternalDBTransaction, bool isDBCompactEdition, ref SqlCeTransaction oCeTrans, ref SqlTransaction oTrans)
        {
            if (IsExternalDBTransaction)
                return true;
            return DB_RollbackTransaction(isDBCompactEdition, ref oCeTrans, ref oTrans);
        }

        /// <summary>
        /// Rolls back without touching the error fields, so the error that led here stays.
        /// </summary>
        public bool DB_RollbackTransaction(bool isDBCompactEdition, ref SqlCeTransaction oCeTrans, ref SqlTransaction oTrans)
        {
            try
            {
                if (isDBCompactEdition)
                {
                    if (oCeTrans != null)
                        oCeTrans.Rollback();
                }
                else if (oTrans != null)
                    oTrans.Rollback();
            }
            catch
            {
                // A failed rollback returns false without setting any error, and the reference is
                // still cleared in finally.
                return false;
            }
            finally
            {
                if (isDBCompactEdition) oCeTrans = null; else oTrans = null;
            }
            return true;
        }

        #endregion

        #region Insert

        /// <summary>
        /// Inserts one row (the listed columns and values, or the table's defaults when the list
        /// is empty) and returns its new ID; 0 with ErrorNumber 51109 on failure.
        /// </summary>
        public int InsertIntoDB(string TableName, string ID_FieldName, string Fields, string Values, SqlCeConnection DBCeConnection, SqlCeTransaction oCeTrans, int CommandTimeout)
        {
            // A blank column list or a blank value list, either one, makes a defaults-only insert.
            if (GetStringValue(Fields).Trim() == "" || GetStringValue(Values).Trim() == "")
                return InsertRecordIntoDB(TableName, ID_FieldName, DBCeConnection, CommandTimeout, oCeTrans);
            return InsertRecordIntoDB(TableName, ID_FieldName, DBCeConnection, CommandTimeout, oCeTrans, Fields, Values);
        }

        public int InsertIntoDB(string TableName, string ID_FieldName, string Fields, string Values, SqlConnection DBConnection, SqlTransaction oTrans, int CommandTimeout)
        {
            // The same choice as the local overload, for a server connection.
            if (GetStringValue(Fields).Trim() == "" || GetStringValue(Values).Trim() == "")
                return InsertRecordIntoDB(TableName, ID_FieldName, DBConnection, CommandTimeout, oTrans);
            return InsertRecordIntoDB(TableName, ID_FieldName, DBConnection, CommandTimeout, oTrans, Fields, Values);
        }

        #endregion
    }
}
