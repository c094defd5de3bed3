/*
 * Keeps in-memory DataTables in step with database rows or with another DataTable, compares rows
 * field by field, and writes audit rows into the OA_Log table, with an SQL Server and an SQL
 * Server Compact variant for most operations. Most methods start by clearing the shared
 * ErrorNumber, ErrorDescription and ErrorCommand properties through cleareErrorProps, report
 * failures in those properties with error number 51109, and return a bool rather than throwing.
 * The Log* and SaveOneToManyDataToDatabase methods that accept both connection kinds act as
 * dispatchers: they try the Compact connection first, use it only when its state is exactly Open,
 * and otherwise fall back to the SqlClient connection. Each Log* dispatcher builds its SQL text in
 * a matching Log*Command helper, so the executed statement and the one reported in ErrorCommand
 * come from the same builder.
 */
namespace GalmeBex
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Office Automation tools
    /// </summary>
    public partial class DORVOTRO_Tools
    {
        /// <summary>
        /// با استفاده از کلید اصلی داده های جدول مورد پردازش همگام سازی می کند
        ///  ID هائی که از طرف دیگر ارسال می شود بازخواتی شده و در جدول مورد نظر جایگذاری می کند
        /// </summary>
        public bool SynchronizeDataTableRecords(DataTable pDataTable, string SQL_Select_Without_WHERE, string ID_FieldName, string CommaSeparated_ID_Values,
            System.Data.SqlClient.SqlConnection DBConnection, int CommandTimeout, System.Data.SqlClient.SqlTransaction oTrans)
        {
            // Error properties are reset first, so on return they describe only this call; within
            // this method they are set only by the two catch blocks.
            cleareErrorProps();
            // A scratch table that is disposed when the block ends; only pDataTable keeps the
            // fetched values.
            using (DataTable WorkingDataTable = new DataTable())
            {
                List<object> IdValues = new List<object>();
                // The IN list holds only parameter names, and the ID values are bound separately.
                // For example, "5, 'a''b'" produces "... WHERE <ID_FieldName> IN
                // (@SyncID0,@SyncID1)". The select text and ID_FieldName are inserted exactly as
                // given.
                string SqlCommandText = SQL_Select_Without_WHERE.Trim() + " WHERE " + ID_FieldName + " IN (" + BuildIdParameterList(CommaSeparated_ID_Values, IdValues) + ")";
                try
                {
                    System.Data.SqlClient.SqlDataAdapter DataAdapterInsertPicture = new System.Data.SqlClient.SqlDataAdapter(SqlCommandText, DBConnection);
                    // The names start at @SyncID0 because IdValues is empty before the builder
                    // runs, so index p here binds the value whose name carries the same number.
                    for (int p = 0; p < IdValues.Count; p++)
                    {
                        DataAdapterInsertPicture.SelectCommand.Parameters.AddWithValue("@SyncID" + p, IdValues[p]);
                    }
                    DataAdapterInsertPicture.SelectCommand.CommandTimeout = CommandTimeout;
                    // SqlClient requires the command to carry the transaction when the connection
                    // has an active local transaction, otherwise execution throws, so the
                    // transaction is attached whenever one is supplied.
                    if (oTrans != null)
                    {
                        DataAdapterInsertPicture.SelectCommand.Transaction = oTrans;
                    }
                    // If the connection is closed, Fill opens it and closes it again afterwards.
                    // If it is already open, Fill leaves it open, so the caller's connection state
                    // is unchanged.
                    DataAdapterInsertPicture.Fill(WorkingDataTable);
                }
                catch (System.Data.SqlClient.SqlException oException)
                {
                    ErrorNumber = 51109;
                    // Only the first server message is kept, even when the exception carries
                    // several errors.
                    ErrorDescription = oException.Errors[0].Message;
                    ErrorCommand = SqlCommandText;
                    return false;
                }
                catch (Exception oException)
                {
                    // Non-SQL failures, such as an invalid connection state, are reported the same
                    // way, with the exception's own message.
                    ErrorNumber = 51109;
                    ErrorDescription = oException.Message;
                    ErrorCommand = SqlCommandText;
                    return false;
                }

                int FoundIndex;
                // Only rows returned by the query are applied. Rows of pDataTable that were not
                // fetched stay as they are, and fetched rows without a match in pDataTable are not
                // added.
                for (int i = 0; i < WorkingDataTable.Rows.Count; i++)
                {
                    // The match uses the string form of the fetched ID. Any result above -1 is
                    // used directly as a row index into pDataTable.
                    FoundIndex = FindInDataTable(pDataTable, ID_FieldName, WorkingDataTable.Rows[i][ID_FieldName].ToString(), 0, false);
                    if (FoundIndex > -1)//update
                    {
                        try
                        {
                            // ItemArray assignment copies values by position, so both tables must
                            // have their columns in the same order. A row whose values are
                            // rejected, for example by a column type, is skipped silently and the
                            // loop moves on.
                            pDataTable.Rows[FoundIndex].ItemArray = WorkingDataTable.Rows[i].ItemArray;
                        }
                        catch { }
                    }
                }
                // AcceptChanges turns the copied values into each row's original state, so a later
                // adapter update does not treat them as edits. It also commits every other pending
                // change in pDataTable, including removing rows that were marked deleted.
                pDataTable.AcceptChanges();
            }
            // Success does not mean any row matched; an ID list that fetches nothing still ends
            // here.
            return true;
        }//public bool SynchronizeDataTableRecords(DataTable pDataTable, string SQL_Select_Without_WHERE, string ID_FieldName, string CommaSeparated_ID_Values, SqlConnection DBConnection, int CommandTimeout, SqlTransaction oTrans)

        /// <summary>
        /// با استفاده از کلید اصلی داده های جدول مورد پردازش همگام سازی می کند
        ///  ID هائی که از طرف دیگر ارسال می شود بازخواتی شده و در جدول مورد نظر جایگذاری می کند
        /// </summary>
        public bool SynchronizeDataTableRecords(DataTable pDataTable, string SQL_Select_Without_WHERE, string ID_FieldName, string CommaSeparated_ID_Values,
            System.Data.SqlServerCe.SqlCeConnection DBCeConnection, int CommandTimeout, System.Data.SqlServerCe.SqlCeTransaction oCeTrans)
        {
            // Works like the SqlClient overload above, with the same parameter naming, matching,
            // copying and AcceptChanges rules.
            cleareErrorProps();
            using (DataTable WorkingDataTable = new DataTable())
            {
                List<object> IdValues = new List<object>();
                // Built by the same BuildIdParameterList, so the @SyncID names and bound values
                // line up in the same way as in the SqlClient overload.
                string SqlCommandText = SQL_Select_Without_WHERE.Trim() + " WHERE " + ID_FieldName + " IN (" + BuildIdParameterList(CommaSeparated_ID_Values, IdValues) + ")";

                try
                {
                    System.Data.SqlServerCe.SqlCeDataAdapter DataAdapterInsertPicture = new System.Data.SqlServerCe.SqlCeDataAdapter(SqlCommandText, DBCeConnection);
                    for (int p = 0; p < IdValues.Count; p++)
                    {
                        DataAdapterInsertPicture.SelectCommand.Parameters.AddWithValue("@SyncID" + p, IdValues[p]);
                    }
                    if (oCeTrans != null)
                    {
                        // The Compact command is enlisted in the caller's transaction only when
                        // one is supplied.
                        DataAdapterInsertPicture.SelectCommand.Transaction = oCeTrans;
                    }
                    DataAdapterInsertPicture.Fill(WorkingDataTable);
                }
                catch (System.Data.SqlServerCe.SqlCeException oException)
                {
                    ErrorNumber = 51109;
                    // As in the SqlClient overload, only the first provider error message is kept.
                    ErrorDescription = oException.Errors[0].Message;
                    ErrorCommand = SqlCommandText;
                    return false;
                }
                catch (Exception oException)
                {
                    ErrorNumber = 51109;
                    ErrorDescription = oException.Message;
                    ErrorCommand = SqlCommandText;
                    return false;
                }

                int FoundIndex;
                for (int i = 0; i < WorkingDataTable.Rows.Count; i++)
                {
                    FoundIndex = FindInDataTable(pDataTable, ID_FieldName, WorkingDataTable.Rows[i][ID_FieldName].ToString(), 0, false);
                    if (FoundIndex > -1)//update
                    {
                        try
                        {
                            // Values are copied by column position, and failures are swallowed
                            // exactly as in the SqlClient overload.
                            pDataTable.Rows[FoundIndex].ItemArray = WorkingDataTable.Rows[i].ItemArray;
                        }
                        catch { }
                    }
                }
                // Commits all pending changes in pDataTable, not only the refreshed rows.
                pDataTable.AcceptChanges();
            }
            return true;
        }//public bool SynchronizeDataTableRecords(DataTable pDataTable, string SQL_Select_Without_WHERE, string ID_FieldName, string CommaSeparated_ID_Values, SqlCeConnection DBCeConnection, int CommandTimeout, SqlCeTransaction oCeTrans)

        /// <summary>
        /// builds the parameter name list for the IN clause and collects the ID values
        /// </summary>
        private static string BuildIdParameterList(string CommaSeparated_ID_Values, List<object> IdValues)
        {
            // Collects the parameter names in the same order as the values are appended to
            // IdValues.
            List<string> Names = new List<string>();
            // A null input is treated as empty. The split happens on every comma, including commas
            // inside quotes, so 'a,b' becomes the two items 'a and b'.
            foreach (string Part in (CommaSeparated_ID_Values ?? "").Split(','))
            {
                string Item = Part.Trim();
                // Blank items, such as the one after a trailing comma, are skipped and do not use
                // up a parameter number.
                if (Item.Length == 0)
                {
                    continue;
                }
                long Number;
                object Value;
                // Whole numbers are bound as long. A leading sign and surrounding white space are
                // accepted, so "007" becomes 7. A number too large for long falls through and is
                // bound as text.
                if (long.TryParse(Item, NumberStyles.Integer, CultureInfo.InvariantCulture, out Number))
                {
                    Value = Number;
                }
                else
                {
                    // An N prefix in either case is dropped, so N'abc' is then handled exactly
                    // like 'abc'.
                    if (Item.StartsWith("N'", StringComparison.OrdinalIgnoreCase))
                    {
                        Item = Item.Substring(1);
                    }
                    // Quotes are stripped only when the item both starts and ends with one, and
                    // doubled quotes inside are then undone: 'a''b' becomes a'b. Unquoted text
                    // such as abc, or a lone quote, is kept as written.
                    if (Item.Length >= 2 && Item[0] == '\'' && Item[Item.Length - 1] == '\'')
                    {
                        Item = Item.Substring(1, Item.Length - 2).Replace("''", "'");
                    }
                    Value = Item;
                }
                // Example: "12, 'x', , N'y'" gives the names @SyncID0, @SyncID1, @SyncID2 with the
                // values 12L, "x" and "y"; the blank item is skipped.
                Names.Add("@SyncID" + IdValues.Count);
                IdValues.Add(Value);
            }
            // Returns an empty string when no usable item was found.
            return string.Join(",", Names);
        }

        /// <summary>
        /// دو جدول را همانند می سازد
        /// </summary>
        /// <param name="FromDataTable">منبع</param>
        /// <param name="UpdateAction">1 write to target 2 delete target 3 update</param>
        /// <param name="ToDataTable">هدف</param>
        /// <param name="ID_FieldName">نام ستونی که متناظر با هم هستند</param>
        public bool SynchronizeTwoDataTable(int UpdateAction, DataTable FromDataTable, DataTable ToDataTable, string ID_FieldName)
        {
            // On success no error property is set; each failure path sets ErrorDescription and
            // ErrorNumber but leaves ErrorCommand empty.
            cleareErrorProps();
            // Action 2 ignores FromDataTable and ID_FieldName. Every other value, including 1 and
            // 3, runs the same merge below.
            if (UpdateAction == 2)//Delete
            {
                // Rows are walked from the end because Delete on an Added row removes it from
                // Rows, which would shift the later indexes. Unchanged or Modified rows are only
                // marked Deleted.
                for (int i = ToDataTable.Rows.Count - 1; i >= 0; i--)
                {
                    try
                    {
                        ToDataTable.Rows[i].Delete();
                    }
                    catch (Exception Ex)
                    {
                        ErrorDescription = Ex.Message;
                        ErrorNumber = 51109;
                        // The first failure stops the loop, and rows already deleted stay deleted.
                        return false;
                    }
                }
                return true;
            }

            // If GetStringValue yields an empty string for the column name, neither table is
            // touched and the call still succeeds.
            if (GetStringValue(ID_FieldName) == "")
            {
                return true;
            }
            // Select with an empty filter returns the current, non-deleted rows sorted by the ID
            // column. The arrays are snapshots: rows added or deleted afterwards do not change
            // them, and their indexes do not match ToDataTable.Rows.
            DataRow[] SelectedRow = FromDataTable.Select("", ID_FieldName);
            DataRow[] ToSelectedRow = ToDataTable.Select("", ID_FieldName);

            int FoundIndex = 0;

            //delete unused rows
            int SearchBeginIndex = 0;
            // First pass: every target row whose ID is absent from the source is deleted. Because
            // both arrays are sorted by ID, each search resumes from the previous match.
            for (int i = 0; i < ToSelectedRow.Length; i++)
            {
                FoundIndex = FindInDataTable(SelectedRow, ID_FieldName, ToSelectedRow[i][ID_FieldName].ToString(), SearchBeginIndex, false);
                if (FoundIndex == -1)//delete
                {
                    try
                    {
                        // Deleting an Added row removes it from the table, while other rows are
                        // only marked Deleted; the snapshot array still holds the row either way.
                        ToSelectedRow[i].Delete();
                    }
                    catch (Exception Ex)
                    {
                        ErrorDescription = Ex.Message;
                        ErrorNumber = 51109;
                        return false;
                    }
                }
                else
                {
                    // Example: target IDs 1, 3, 4 and source IDs 1, 4. ID 1 is found at 0. ID 3 is
                    // searched from 0, is not found and is deleted. ID 4 is found at 1.
                    SearchBeginIndex = FoundIndex;
                }
            }//for (int i = 0; i < ToSelectedRow.Length; i++)

            //add new rows
            FoundIndex = 0;
            SearchBeginIndex = 0;
            // Second pass: each source row either updates its matching target row or is appended
            // as a new one.
            for (int i = 0; i < SelectedRow.Length; i++)
            {
                if (SelectedRow[i].RowState != System.Data.DataRowState.Deleted)
                {
                    FoundIndex = -1;
                    // A source row with an empty ID text, such as DBNull, is never matched and is
                    // always added.
                    if (SelectedRow[i][ID_FieldName].ToString() != "")
                    {
                        // IDs of zero or below are treated as new rows: -1, for example, always
                        // adds a row. An ID text that is not an integer, or is outside the int
                        // range, makes int.Parse throw, and nothing here catches it.
                        if (int.Parse(SelectedRow[i][ID_FieldName].ToString()) > 0)
                        {
                            FoundIndex = FindInDataTable(ToSelectedRow, ID_FieldName, SelectedRow[i][ID_FieldName].ToString(), SearchBeginIndex, false);
                        }
                    }
                    if (FoundIndex == -1)//add new rec
                    {
                        // Rows.Add with no values appends a row holding the column defaults, so
                        // its index is the last one in ToDataTable.Rows.
                        ToDataTable.Rows.Add();
                        FoundIndex = ToDataTable.Rows.Count - 1;

                        DataRow WorkingRow = ToDataTable.Rows[FoundIndex];
                        //update column datas
                        for (int j = 0; j < FromDataTable.Columns.Count; j++)
                        {
                            string FieldName = FromDataTable.Columns[j].ColumnName;
                            try
                            {
                                // Values are copied by column name. A column missing from the
                                // target, or a value the target rejects, is skipped silently, and
                                // target-only columns keep their defaults.
                                WorkingRow[FieldName] = SelectedRow[i][FieldName];
                            }
                            catch { }
                        }

                    }//if (FoundIndex == -1)//New Rec
                    else
                    {
                        // Here FoundIndex is a position in the ToSelectedRow array, not in
                        // ToDataTable.Rows.
                        SearchBeginIndex = FoundIndex;
                        for (int j = 0; j < FromDataTable.Columns.Count; j++)
                        {
                            string FieldName = FromDataTable.Columns[j].ColumnName;
                            try
                            {
                                ToSelectedRow[FoundIndex][FieldName] = SelectedRow[i][FieldName];
                            }
                            catch { }
                        }
                    }//else if (FoundIndex == -1)//New Rec
                }
            }//for (int i = 0; i < SelectedRow.Length; i++)
            // AcceptChanges is not called, so additions, edits and deletions stay pending for a
            // later save.
            return true;
        }//public bool SynchronizeTwoDataTable(int UpdateAction, DataTable FromDataTable, DataTable ToDataTable, string ID_FieldName)

        /// <summary>
        /// مقایسه می کند در صورت برابر بودن نتیجه مثبت خواهد بود
        /// </summary>
        private bool IsFieldsEqual(DataTable ToDataTable, string ColumnName, DataRow FromRow, DataRow ToRow)
        {
            try
            {
                // The column type comes from ToDataTable. If the column is missing, the lookup
                // yields null and the resulting exception is caught below as "not equal".
                if (ToDataTable.Columns[ColumnName].DataType != typeof(System.Byte[]))
                {
                    // Uses object Equals, so boxed values match only when both type and value
                    // agree: an int 5 against a long 5 is unequal, while DBNull against DBNull is
                    // equal.
                    if (ToRow[ColumnName].Equals(FromRow[ColumnName]) == false)
                    {
                        return false;
                    }
                }
                else
                {
                    // Byte arrays would compare by reference under Equals, so DBNull cases are
                    // settled first, and two DBNull values count as equal.
                    if (FromRow[ColumnName].Equals(DBNull.Value) == true && ToRow[ColumnName].Equals(DBNull.Value) == false)
                    {
                        return false;
                    }
                    else if (FromRow[ColumnName].Equals(DBNull.Value) == false && ToRow[ColumnName].Equals(DBNull.Value) == true)
                    {
                        return false;
                    }
                    else if (FromRow[ColumnName].Equals(DBNull.Value) == false && ToRow[ColumnName].Equals(DBNull.Value) == false)
                    {
                        if (((byte[])ToRow[ColumnName]).Length != ((byte[])FromRow[ColumnName]).Length)
                        {
                            return false;
                        }
                        // The bytes are compared one by one: {1,2,3} against {1,2,4} differs at
                        // index 2 and gives false.
                        for (int i = 0; i < ((byte[])ToRow[ColumnName]).Length; i++)
                        {
                            if (((byte[])ToRow[ColumnName])[i] != ((byte[])FromRow[ColumnName])[i])
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any failure, such as a column missing from one of the rows or a cast that does
                // not fit, counts as a difference.
                return false;
            }
            return true;
        }//private bool IsFieldsEqual(DataTable ToDataTable, string ColumnName, DataRow FromRow, DataRow ToRow)

        /// <summary>
        /// پیک سطر با جدول ربا استفاده از نام مشخصات سطر، نام جدول    مقایسه می کند     
        /// </summary>
        public bool IsTableRowsEqual(DataRow SourceRow, DataTable DestinationDataTable, int DestinationDataTableRowIndex = 0)
        {
            // An index outside the table, including any index on an empty table, skips the
            // comparison and returns true.
            if (DestinationDataTableRowIndex >= 0 && DestinationDataTableRowIndex < DestinationDataTable.Rows.Count)
            {
                // Only the destination table's columns are checked, so extra columns in SourceRow
                // are ignored. The first differing column ends the check.
                foreach (DataColumn WorkingCol in DestinationDataTable.Columns)
                {
                    DataRow SRow = DestinationDataTable.Rows[DestinationDataTableRowIndex];
                    if (IsFieldsEqual(DestinationDataTable, WorkingCol.ColumnName, SourceRow, SRow) == false)
                    {
                        return false;
                    }
                }//foreach (DataColumn WorkingCol in DestinationDataTable.Columns)
            }//if (DestinationDataTableRowIndex >= 0 && DestinationDataTableRowIndex < DestinationDataTable.Rows.Count)
            return true;
        }//public bool IsTableRowsEqual(DataRow SourceRow, DataTable DestinationDataTable, int DestinationDataTableRowIndex)


        /// <summary>
        /// لاگ ورود اضافه می کند
        ///15950000130
        /// </summary>
        private bool LogInsert(bool MakeLog, int OA_UsersID, string ActionSource, string TableName, int RecordID
            , System.Data.SqlServerCe.SqlCeConnection DBCeConnection, System.Data.SqlServerCe.SqlCeTransaction oCeTrans
            , System.Data.SqlClient.SqlConnection DBConnection, System.Data.SqlClient.SqlTransaction oTrans, int CommandTimeout)
        {
            // With logging off, the method returns success without touching the error properties.
            if (MakeLog == false)
            {
                return true;
            }

            // A Compact connection counts only when its state is exactly Open. If both connections
            // are open, only the Compact database gets the log row.
            if (DBCeConnection != null)
            {
                if (DBCeConnection.State == System.Data.ConnectionState.Open)
                {
                    return LogInsert(OA_UsersID, ActionSource, TableName, RecordID, DBCeConnection, oCeTrans, CommandTimeout);
                }
            }
            if (DBConnection != null)
            {
                if (DBConnection.State == ConnectionState.Open)
                {
                    return LogInsert(OA_UsersID, ActionSource, TableName, RecordID, DBConnection, oTrans, CommandTimeout);
                }
            }
            // When neither connection is open, nothing is written and success is still returned.
            return true;
        }


        /// <summary>
        /// Log Insert  Compact Db
        /// 9902271200
        /// </summary>
        private bool LogInsert(int OA_UsersID, string ActionSource, string TableName, int RecordID
            , System.Data.SqlServerCe.SqlCeConnection DBCeConnection
            , System.Data.SqlServerCe.SqlCeTransaction oCeTrans, int CommandTimeout)
        {
            cleareErrorProps();
            try
            {
                // The using block disposes only the command; the connection stays open and remains
                // the caller's to close.
                using (System.Data.SqlServerCe.SqlCeCommand DBCeCommand = new System.Data.SqlServerCe.SqlCeCommand(LogInserCommand(OA_UsersID, ActionSource, TableName, RecordID), DBCeConnection))
                {
                    if (oCeTrans != null)
                    {
                        DBCeCommand.Transaction = oCeTrans;
                    }
                    DBCeCommand.ExecuteNonQuery();
                }

            }
            catch (System.Data.SqlServerCe.SqlCeException Ex)
            {
                ErrorDescription = Ex.Errors[0].Message;
                // The text is rebuilt for the report, which reads the clock again, so the
                // timestamp in ErrorCommand can differ slightly from the one that was executed.
                ErrorCommand = LogInserCommand(OA_UsersID, ActionSource, TableName, RecordID);
                ErrorNumber = 51109;

                return false;
            }
            catch (Exception Ex)
            {
                ErrorNumber = 51109;
                ErrorDescription = Ex.Message;
                ErrorCommand = LogInserCommand(OA_UsersID, ActionSource, TableName, RecordID);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Log insert Main Sqlserver
        /// 9902270530
        /// </summary>
        private bool LogInsert(int OA_UsersID, string ActionSource, string TableName, int RecordID
            , System.Data.SqlClient.SqlConnection DBConnection, System.Data.SqlClient.SqlTransaction oTrans, int CommandTimeout)
        {
            cleareErrorProps();
            try
            {
                using (System.Data.SqlClient.SqlCommand DBCommand = new System.Data.SqlClient.SqlCommand(LogInserCommand(OA_UsersID, ActionSource, TableName, RecordID), DBConnection))
                {
                    // Unlike the Compact variant, the SqlClient command applies the caller's
                    // timeout.
                    DBCommand.CommandTimeout = CommandTimeout;
                    if (oTrans != null)
                    {
                        // The transaction is required whenever the connection has one active; see
                        // the SqlClient synchronize overload.
                        DBCommand.Transaction = oTrans;
                    }
                    DBCommand.ExecuteNonQuery();
                }
            }
            catch (System.Data.SqlClient.SqlException Ex)
            {
                // Only the first server message is kept; the full command text goes to
                // ErrorCommand.
                ErrorDescription = Ex.Errors[0].Message;
                ErrorCommand = LogInserCommand(OA_UsersID, ActionSource, TableName, RecordID);
                ErrorNumber = 51109;

                return false;
            }
            catch (Exception Ex)
            {
                ErrorNumber = 51109;
                ErrorDescription = Ex.Message;
                ErrorCommand = LogInserCommand(OA_UsersID, ActionSource, TableName, RecordID);
                return false;
            }
            return true;
        }

        /// <summary>
        /// builds log insert command query
        /// </summary>
        private string LogInserCommand(int OA_UsersID, string ActionSource, string TableName, int RecordID)
        {
            // All values are written into the text. A null ActionSource or TableName becomes
            // empty, and quotes are doubled, so a'b is stored as 'a''b'. The date is the local
            // time in yyyy-MM-dd HH:mm:ss with the invariant culture, so the format does not
            // depend on the machine locale.
            return "INSERT INTO [OA_Log] ([Action],[Date],[OA_UsersID],[ActionSource],[TableName],[RecordID])" +
                "VALUES ('Insert','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'," + OA_UsersID + ",'" + (ActionSource ?? "").Replace("'", "''") + "','" + (TableName ?? "").Replace("'", "''") + "'," + RecordID + ")";
        }

        /// <summary>
        /// لاگ ویرایش اضافه می کند
        ///15950000130
        /// </summary>
        private bool LogUpdate(bool MakeLog, int OA_UsersID, string ActionSource, string TableName, int RecordID, string Comment
            , System.Data.SqlServerCe.SqlCeConnection DBCeConnection, System.Data.SqlServerCe.SqlCeTransaction oCeTrans
            , System.Data.SqlClient.SqlConnection DBConnection, System.Data.SqlClient.SqlTransaction oTrans
            , int CommandTimeout
            )
        {
            // Same dispatch rules as LogInsert: logging off or no open connection both count as
            // success.
            if (MakeLog == false)
            {
                return true;
            }

            // The Compact connection is preferred whenever it is exactly Open.
            if (DBCeConnection != null)
            {
                if (DBCeConnection.State == System.Data.ConnectionState.Open)
                {
                    return LogUpdate(OA_UsersID, ActionSource, TableName, RecordID, Comment, DBCeConnection
                        , oCeTrans, CommandTimeout);
                }
            }
            if (DBConnection != null)
            {
                if (DBConnection.State == ConnectionState.Open)
                {
                    return LogUpdate(OA_UsersID, ActionSource, TableName, RecordID, Comment, DBConnection, oTrans, CommandTimeout);
                }
            }
            return true;
        }


        /// <summary>
        /// Log Update Command خروجی خطا در صورت وقوع و خروجی صحیح یا غلط 
        /// 9902131145
        /// </summary>
        private bool LogUpdate(int OA_UsersID, string ActionSource, string TableName, int RecordID, string Comment,
            System.Data.SqlServerCe.SqlCeConnection DBCeConnection, System.Data.SqlServerCe.SqlCeTransaction oCeTrans, int CommandTimeout)
        {
            cleareErrorProps();
            try
            {
                // Passing true puts the @Value placeholder in the text, and the next line binds
                // the comment to it.
                System.Data.SqlServerCe.SqlCeCommand DBCeCommand = new System.Data.SqlServerCe.SqlCeCommand(LogUpdateCommanand(OA_UsersID, ActionSource, TableName, RecordID, Comment, true), DBCeConnection);
                DBCeCommand.Parameters.Add("@Value", (object)Comment);
                if (oCeTrans != null)
                {
                    DBCeCommand.Transaction = oCeTrans;
                }
                DBCeCommand.ExecuteNonQuery();

            }
            catch (System.Data.SqlServerCe.SqlCeException Ex)
            {
                ErrorDescription = Ex.Errors[0].Message;
                // Passing false writes the comment into the text as a literal, so ErrorCommand
                // shows the actual comment rather than the placeholder.
                ErrorCommand = LogUpdateCommanand(OA_UsersID, ActionSource, TableName, RecordID, Comment, false);
                ErrorNumber = 51109;

                return false;
            }
            catch (Exception Ex)
            {
                ErrorNumber = 51109;
                ErrorDescription = Ex.Message;
                ErrorCommand = LogUpdateCommanand(OA_UsersID, ActionSource, TableName, RecordID, Comment, false);
            }
            return true;
        }

        /// <summary>
        /// Log Update command خروجی خطا در صورت وقوع و خروجی صحیح یا غلط
        /// 9902131200
        /// </summary>
        private bool LogUpdate(int OA_UsersID, string ActionSource, string TableName, int RecordID, string Comment,
         System.Data.SqlClient.SqlConnection DBConnection, System.Data.SqlClient.SqlTransaction oTrans, int CommandTimeout)
        {
            cleareErrorProps();
            try
            {
                System.Data.SqlClient.SqlCommand DBCommand = new System.Data.SqlClient.SqlCommand(LogUpdateCommanand(OA_UsersID, ActionSource, TableName, RecordID, Comment, true), DBConnection);
                // A null comment is passed as DBNull, because AddWithValue with null would make
                // a parameter with no value.
                DBCommand.Parameters.AddWithValue("@Value", (object)Comment ?? DBNull.Value);
                // The timeout is applied only here, on the SqlClient path.
                DBCommand.CommandTimeout = CommandTimeout;
                if (oTrans != null)
                {
                    DBCommand.Transaction = oTrans;
                }
                DBCommand.ExecuteNonQuery();

            }
            catch (System.Data.SqlClient.SqlException Ex)
            {
                ErrorDescription = Ex.Errors[0].Message;
                // The reported text uses the literal form of the comment, not the @Value
                // placeholder.
                ErrorCommand = LogUpdateCommanand(OA_UsersID, ActionSource, TableName, RecordID, Comment, false);
                ErrorNumber = 51109;

                return false;
            }
            catch (Exception Ex)
            {
                ErrorNumber = 51109;
                ErrorDescription = Ex.Message;
                ErrorCommand = LogUpdateCommanand(OA_UsersID, ActionSource, TableName, RecordID, Comment, false);
                return false;
            }
            return true;
        }

        /// <summary>
        /// log update command
        /// </summary>
        private string LogUpdateCommanand(int OA_UsersID, string ActionSource, string TableName, int RecordID, string Comment, bool CoomentIsVariable = true)
        {
            // True gives the parameterized form used for execution; false gives the readable form
            // used only for error reports.
            if (CoomentIsVariable)
            {
                // Same columns as the insert log plus Comment, whose value is supplied through the
                // @Value parameter.
                return "INSERT INTO [OA_Log] ([Action],[Date],[OA_UsersID],[ActionSource],[TableName],[RecordID],[Comment])" +
                    "VALUES ('Update','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'," + OA_UsersID + ",'" + (ActionSource ?? "").Replace("'", "''") + "','" + (TableName ?? "").Replace("'", "''") + "'," + RecordID + ",@Value)";
            }
            else
            {
                // A null comment is shown as an empty literal on this reporting path.
                return "INSERT INTO [OA_Log] ([Action],[Date],[OA_UsersID],[ActionSource],[TableName],[RecordID],[Comment])" +
                    "VALUES ('Update','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'," + OA_UsersID + ",'" + (ActionSource ?? "").Replace("'", "''") + "','" + (TableName ?? "").Replace("'", "''") + "'," + RecordID + ",'" + (Comment ?? "").Replace("'", "''") + "')";
            }
        }

        /// <summary>
        /// لاگ حذف اضافه می کند
        ///15950000130
        /// </summary>
        private bool LogDelete(bool MakeLog, int OA_UsersID, string ActionSource, string TableName, int RecordID, string Comment
            , System.Data.SqlServerCe.SqlCeConnection DBCeConnection, System.Data.SqlServerCe.SqlCeTransaction oCeTrans
            , System.Data.SqlClient.SqlConnection DBConnection, System.Data.SqlClient.SqlTransaction oTrans
            , int CommandTimeout
            )
        {
            // Same dispatch rules as LogInsert and LogUpdate.
            if (MakeLog == false)
            {
                return true;
            }

            if (DBCeConnection != null)
            {
                if (DBCeConnection.State == System.Data.ConnectionState.Open)
                {
                    return LogDelete(OA_UsersID, ActionSource, TableName, RecordID, Comment, DBCeConnection, oCeTrans, CommandTimeout);
                }
            }
            if (DBConnection != null)
            {
                if (DBConnection.State == ConnectionState.Open)
                {
                    return LogDelete(OA_UsersID, ActionSource, TableName, RecordID, Comment, DBConnection, oTrans, CommandTimeout);
                }
            }
            return true;
        }


        /// <summary>
        /// Log Delete Compact Db
        /// خروجی خطا در صورت وقوع و خروجی صحیح یا غلط
        /// 9902271200
        /// </summary>
        private bool LogDelete(int OA_UsersID, string ActionSource, string TableName, int RecordID, string Comment,
            System.Data.SqlServerCe.SqlCeConnection DBCeConnection, System.Data.SqlServerCe.SqlCeTransaction oCeTrans, int CommandTimeout)
        {
            cleareErrorProps();

            try
            {
                // The command is disposed by the using block, and the connection stays with the
                // caller.
                using (System.Data.SqlServerCe.SqlCeCommand DBCeCommand = new System.Data.SqlServerCe.SqlCeCommand(LogDeleteCommand(OA_UsersID, ActionSource, TableName, RecordID, Comment), DBCeConnection))
                {
                    if (oCeTrans != null)
                    {
                        DBCeCommand.Transaction = oCeTrans;
                    }
                    DBCeCommand.ExecuteNonQuery();
                }

            }
            catch (System.Data.SqlServerCe.SqlCeException Ex)
            {
                ErrorDescription = Ex.Errors[0].Message;
                ErrorCommand = LogDeleteCommand(OA_UsersID, ActionSource, TableName, RecordID, Comment);
                ErrorNumber = 51109;

                return false;
            }
            catch (Exception Ex)
            {
                ErrorNumber = 51109;
                ErrorDescription = Ex.Message;
                ErrorCommand = LogDeleteCommand(OA_UsersID, ActionSource, TableName, RecordID, Comment);
            }
            return true;
        }

        /// <summary>
        /// Log Delete SQL Server
        /// خروجی خطا در صورت وقوع و خروجی صحیح یا غلط
        /// 9902131200
        /// </summary>
        private bool LogDelete(int OA_UsersID, string ActionSource, string TableName, int RecordID, string Comment,
            System.Data.SqlClient.SqlConnection DBConnection, System.Data.SqlClient.SqlTransaction oTrans, int CommandTimeout)
        {
            cleareErrorProps();
            try
            {
                using (System.Data.SqlClient.SqlCommand DBCommand = new System.Data.SqlClient.SqlCommand(LogDeleteCommand(OA_UsersID, ActionSource, TableName, RecordID, Comment), DBConnection))
                {
                    // The caller's timeout is applied on the SqlClient path only.
                    DBCommand.CommandTimeout = CommandTimeout;
                    if (oTrans != null)
                    {
                        DBCommand.Transaction = oTrans;
                    }
                    DBCommand.ExecuteNonQuery();
                }

            }
            catch (System.Data.SqlClient.SqlException Ex)
            {
                ErrorDescription = Ex.Errors[0].Message;
                ErrorCommand = LogDeleteCommand(OA_UsersID, ActionSource, TableName, RecordID, Comment);
                ErrorNumber = 51109;

                return false;
            }
            catch (Exception Ex)
            {
                ErrorNumber = 51109;
                ErrorDescription = Ex.Message;
                ErrorCommand = LogDeleteCommand(OA_UsersID, ActionSource, TableName, RecordID, Comment);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Build Log Delete command
        /// </summary>
        private string LogDeleteCommand(int OA_UsersID, string ActionSource, string TableName, int RecordID, string Comment)
        {
            // The comment is written as an N'' literal, so SQL Server keeps it as Unicode text.
            // Unlike the other text fields it has no null fallback, so Comment must not be null,
            // or the Replace call throws.
            return "INSERT INTO [OA_Log] ([Action],[Date],[OA_UsersID],[ActionSource],[TableName],[RecordID],[Comment])" +
                "VALUES ('Delete','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'," + OA_UsersID + ",'" + (ActionSource ?? "").Replace("'", "''") + "','" + (TableName ?? "").Replace("'", "''") + "'," + RecordID + ",N'" + Comment.Replace("'", "''") + "')";
        }


        //خروجی صحیح یا غلط و خطا در صورت وجود خطا
        //اجرا شده در هر دوحالت بازگشتی یا هر جدول جداگانه
        //ارتباط جدول پدر و پرس
        //ذخیره جدول پدر با دادن مقدار
        //ضیط مشخصات بازگشتی 9802211916 
        public bool SaveOneToManyDataToDatabase(int UpdateAction, ref int MainID_Value, int ParentID_Or_MinusOne
            , string DefaultFieldName, DORVOTRO_Tools.SaveDataToDatabasestruct[] DataStruct, DataTable[] WorkingDataTable
            , System.Data.SqlServerCe.SqlCeConnection DBCeConnection, System.Data.SqlServerCe.SqlCeTransaction oCeTrans
            , System.Data.SqlClient.SqlConnection DBConnection, System.Data.SqlClient.SqlTransaction oTrans
            , int CommandTimeout
            , bool pMakeLog, int OA_UsersID, string ActionSource)
        {

            // Does not clear the error properties itself; it only chooses a connection and
            // forwards the call.
            if (DBCeConnection != null)
            {
                if (DBCeConnection.State == System.Data.ConnectionState.Open)
                {
                    // MainID_Value is passed by ref so a value set by the Compact overload reaches
                    // the caller. That overload takes the connection, transaction and timeout
                    // ahead of DataStruct.
                    return SaveOneToManyDataToDatabase(UpdateAction, ref MainID_Value, ParentID_Or_MinusOne, DefaultFieldName, DBCeConnection, oCeTrans, CommandTimeout, DataStruct
                        , WorkingDataTable, pMakeLog, OA_UsersID, ActionSource);
                }
            }
            if (DBConnection != null)
            {
                if (DBConnection.State == ConnectionState.Open)
                {
                    // The SqlClient overload is used only when the Compact connection is absent or
                    // not exactly Open.
                    return SaveOneToManyDataToDatabase(UpdateAction, ref MainID_Value, ParentID_Or_MinusOne, DefaultFieldName, DBConnection, oTrans, CommandTimeout, DataStruct
                        , WorkingDataTable, pMakeLog, OA_UsersID, ActionSource);
                }
            }
            // Unlike the log dispatchers, having no open connection here means failure, returned
            // without setting any error property.
            return false;
        }
    }
}
