/*
 * Writes edited DataTables back to the database and keeps the tree columns consistent afterwards.
 * Each save first passes SaveLicenceCheck. Then, for each table, it loads the stored rows with the
 * SELECT from ConstructSaveSelect, makes them match the working table through
 * SynchronizeTwoDataTable, and lets a command builder write the differences. With logging on, the
 * changed rows of all tables are gathered into one DataSet and stored through LogUpdate as XML in
 * the same transaction. A transaction from the caller is used and left open; otherwise one is
 * begun, committed at the end and rolled back on any failure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Text;

namespace GalmeBex
{
    public partial class DORVOTRO_Tools
    {
        /// <summary>
        /// The SELECT that loads the stored rows of one table of a save: all columns of the table
        /// (a view name of a local database is taken back to its table in OA_Views) whose
        /// ID_FieldName holds ID_Value.
        /// </summary>
        private string ConstructSelectString(string TableName, string ID_FieldName, int ID_Value, SqlCeConnection DBCeConnection, int CommandTimeout, SqlCeTransaction oCeTrans)
        {
            // Square brackets and surrounding spaces are stripped so the name can be looked up and
            // then bracketed exactly once.
            string Table = GetStringValue(TableName).Replace("[", "").Replace("]", "").Trim();
            // The view lookup happens only when a SqlCe connection is given; otherwise the name is
            // used as passed.
            if (DBCeConnection != null)
            {
                try
                {
                    using (SqlCeCommand wCmd = new SqlCeCommand("SELECT [TableName] FROM [OA_Views] WHERE [ViewName] = @ViewName", DBCeConnection))
                    {
                        wCmd.Parameters.AddWithValue("@ViewName", Table);
                        if (oCeTrans != null)
                            wCmd.Transaction = oCeTrans;
                        // ExecuteScalar gives null when no view row matches. A missing, NULL or
                        // blank TableName keeps the original name, and any lookup error is
                        // swallowed with the same effect.
                        object Result = wCmd.ExecuteScalar();
                        if (Result != null && Result != DBNull.Value && Result.ToString().Trim() != "")
                            Table = Result.ToString().Trim();
                    }
                }
                catch
                {
                }
            }
            // The ID is written with the invariant culture. For table Items, field ItemsID and
            // value 42 the result is SELECT * FROM [Items] WHERE [ItemsID]=42.
            return "SELECT * FROM [" + Table + "] WHERE [" + GetStringValue(ID_FieldName).Replace("[", "").Replace("]", "") + "]=" + ID_Value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Child rows get the main record's ID before they are saved.
        /// </summary>
        private void SetRelatedIDValues(DataTable pDataTable, string ID_FieldName, int ID_Value)
        {
            // Nothing happens when there is no table or it lacks the column.
            if (pDataTable == null || !pDataTable.Columns.Contains(ID_FieldName))
                return;
            foreach (DataRow Row in pDataTable.Rows)
            {
                // Deleted rows are skipped because their current values cannot be read. Only
                // differing values are written, so rows that already hold the ID are not touched.
                if (Row.RowState != DataRowState.Deleted && GetIntValue(Row[ID_FieldName]) != ID_Value)
                    Row[ID_FieldName] = ID_Value;
            }
        }

        /// <summary>
        /// The value of FieldName in the first row, written as a SQL literal for its column type
        /// (NULL, N'text', a date, 1/0 or a number). An unknown column throws, which the callers
        /// catch to leave the column out.
        /// </summary>
        private string GetFieldValueByColumnType(DataTable pDataTable, string FieldName)
        {
            // Brackets are stripped so "[Name]" and "Name" find the same column.
            string Name = FieldName.Trim().Replace("[", "").Replace("]", "");
            DataColumn Column = pDataTable.Columns[Name];
            if (Column == null)
                throw new ArgumentException("Column [" + Name + "] is not in table.");
            // Only the first row is read; an empty table throws here as well.
            object Value = pDataTable.Rows[0][Column];
            if (Value == null || Value == DBNull.Value)
                return "NULL";
            if (Column.DataType == typeof(string) || Column.DataType == typeof(Guid))
                return "N'" + Value.ToString().Replace("'", "''") + "'";
            if (Column.DataType == typeof(DateTime))
                return SQLDateTime((DateTime)Value, true);
            if (Column.DataType == typeof(bool))
                return (bool)Value ? "1" : "0";
            if (Column.DataType == typeof(byte[]))
            {
                // Binary values become a hex literal with two uppercase digits per byte: the bytes
                // 10 and 255 give 0x0AFF.
                StringBuilder Hex = new StringBuilder("0x");
                foreach (byte b in (byte[])Value)
                    Hex.Append(b.ToString("X2"));
                return Hex.ToString();
            }
            // Numbers and other types use invariant formatting, so a decimal one and a half is
            // written 1.5, never with a comma.
            return Convert.ToString(Value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The licence check every save passes before it writes: the electronic key, else the
        /// HASP key. A call of the administration tool with user 0 skips it and the log.
        /// </summary>
        private bool SaveLicenceCheck(ref bool MakeLog, int OA_UsersID, string ActionSource)
        {
            // The administration tool acting as user 0 skips both the licence check and the log;
            // MakeLog is turned off through the ref argument.
            if (ActionSource == "MelroRo_Tools" && OA_UsersID == 0)
            {
                MakeLog = false;
                return true;
            }
            // An evaluation copy saves without any key.
            if (EvaluationCopy)
                return true;
            // ElecronicKeyExists returns true whenever the electronic key is configured, even
            // after a refused login, so a refusal is read from ErrorNumber.
            if (ElecronicKeyExists(false, false))
            {
                if (ErrorNumber != 0)
                    return false;
                // When OLMWA.KillKeepAlive is set, the save is refused with OLMWA's error number
                // and text.
                if (OLMWA.KillKeepAlive)
                {
                    ErrorNumber = GetIntValue(OLMWA.ErrorNumber);
                    ErrorDescription = OLMWA.ErrorString;
                    return false;
                }
            }
            else if (!HASP_Tools.HaspExists)
            {
                // HASP_Check runs only while HASP_Tools.HaspExists is false. Its error properties
                // are copied on failure.
                if (!HASP_Tools.HASP_Check())
                {
                    ErrorDescription = HASP_Tools.ErrorDescription;
                    ErrorCommand = HASP_Tools.ErrorCommand;
                    ErrorNumber = HASP_Tools.ErrorNumber;
                    return false;
                }
            }
            return true;
        }

        private string ConstructSaveSelect(SaveDataToDatabasestruct DataStruct)
        {
            string Select;
            // A table name wins over SQL_SELECT_String. The name is bracketed after its own
            // brackets are stripped.
            if (GetStringValue(DataStruct.TableName).Trim() != "")
                Select = "SELECT * FROM [" + DataStruct.TableName.Replace("[", "").Replace("]", "").Trim() + "]";
            else
                Select = GetStringValue(DataStruct.SQL_SELECT_String);
            // GlueWHERE attaches WHERE_String to either form of the SELECT.
            return Select + GlueWHERE(DataStruct.WHERE_String);
        }

        /// <summary>
        /// Saves several tables in one transaction: the stored rows each DataStruct entry selects
        /// (its table and WHERE_String) are made equal to its working table by ID_FieldName, so
        /// rows are added, changed and deleted as the working table says.
        /// </summary>
        public bool SaveDataToDatabase(SqlCeConnection DBCeConnection, SqlCeTransaction oCeTrans, int CommandTimeout, SaveDataToDatabasestruct[] DataStruct, DataTable[] WorkingDataTable, bool pMakeLog, int OA_UsersID, string ActionSource)
        {
            cleareErrorProps();
            bool MakeLog = pMakeLog;
            if (!SaveLicenceCheck(ref MakeLog, OA_UsersID, ActionSource))
                return false;

            // The caller's transaction is used when one is given. Otherwise a ReadCommitted
            // transaction is begun here, and this method alone commits or rolls it back.
            SqlCeTransaction tr = oCeTrans ?? DBCeConnection.BeginTransaction(IsolationLevel.ReadCommitted);
            // Command holds the SELECT of the table being worked on, so an error reports which
            // table failed.
            string Command = "";
            try
            {
                using (DataSet ds = new DataSet())
                {
                    for (int i = 0; i < DataStruct.Length; i++)
                    {
                        // Skipped entries still use up their index, so DataStruct[i] always pairs
                        // with WorkingDataTable[i]. The two arrays must be in the same order, and
                        // WorkingDataTable at least as long.
                        if (DataStruct[i].TableIsNotForUpdate)
                            continue;
                        Command = ConstructSaveSelect(DataStruct[i]);
                        DataTable DBDataTable = new DataTable();
                        SqlCeDataAdapter Adapter = new SqlCeDataAdapter(Command, DBCeConnection);
                        Adapter.SelectCommand.Transaction = tr;
                        Adapter.Fill(DBDataTable);
                        // The builder must exist before Update so the adapter gets INSERT, UPDATE
                        // and DELETE commands derived from the SELECT. That SELECT has to return
                        // the table's primary key for this to work.
                        SqlCeCommandBuilder Builder = new SqlCeCommandBuilder(Adapter);
                        // SynchronizeTwoDataTable makes the loaded rows match the working rows by
                        // ID_FieldName. A failure is rethrown with its description, so the
                        // transaction is rolled back.
                        if (!SynchronizeTwoDataTable(1, WorkingDataTable[i], DBDataTable, DataStruct[i].ID_FieldName))
                            throw new Exception(ErrorDescription);
                        if (MakeLog)
                        {
                            // Changes are taken before Update, because Update accepts them and
                            // GetChanges would afterwards return null.
                            DataTable Changes = DBDataTable.GetChanges();
                            if (Changes != null) ds.Tables.Add(Changes);
                        }
                        Adapter.Update(DBDataTable);
                    }
                    if (MakeLog && ds.Tables.Count > 0)
                    {
                        // All logged changes go in as one XML document under the first entry's
                        // table name, inside the same transaction, so a failed log undoes the
                        // whole save.
                        if (!LogUpdate(MakeLog, OA_UsersID, ActionSource, GetStringValue(DataStruct[0].TableName), 0, ds.GetXml(), DBCeConnection, tr, null, null, CommandTimeout))
                            throw new Exception(ErrorDescription);
                    }
                }
                // Only a transaction begun here is committed; the caller's stays open for further
                // work.
                if (oCeTrans == null)
                    tr.Commit();
            }
            catch (SqlCeException ex)
            {
                if (oCeTrans == null)
                    tr.Rollback();
                ErrorNumber = 51109;
                // The first SqlCe error's message is preferred over the exception's own text.
                ErrorDescription = ex.Errors.Count > 0 ? ex.Errors[0].Message : ex.Message;
                ErrorCommand = Command;
                return false;
            }
            catch (Exception ex)
            {
                if (oCeTrans == null)
                    tr.Rollback();
                ErrorNumber = 51109;
                ErrorDescription = ex.Message;
                ErrorCommand = Command;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same steps as the SqlCe overload against a server connection, with CommandTimeout
        /// applied to each loading SELECT.
        /// </summary>
        public bool SaveDataToDatabase(SqlConnection DBConnection, SqlTransaction oTrans, int CommandTimeout, SaveDataToDatabasestruct[] DataStruct, DataTable[] WorkingDataTable, bool pMakeLog, int OA_UsersID, string ActionSource)
        {
            cleareErrorProps();
            bool MakeLog = pMakeLog;
            if (!SaveLicenceCheck(ref MakeLog, OA_UsersID, ActionSource))
                return false;

            SqlTransaction tr = oTrans ?? DBConnection.BeginTransaction(IsolationLevel.ReadCommitted);
            string Command = "";
            try
            {
                using (DataSet ds = new DataSet())
                {
                    for (int i = 0; i < DataStruct.Length; i++)
                    {
                        if (DataStruct[i].TableIsNotForUpdate)
                            continue;
                        Command = ConstructSaveSelect(DataStruct[i]);
                        DataTable DBDataTable = new DataTable();
                        SqlDataAdapter Adapter = new SqlDataAdapter(Command, DBConnection);
                        Adapter.SelectCommand.CommandTimeout = CommandTimeout;
                        Adapter.SelectCommand.Transaction = tr;
                        Adapter.Fill(DBDataTable);
                        SqlCommandBuilder Builder = new SqlCommandBuilder(Adapter);
                        if (!SynchronizeTwoDataTable(1, WorkingDataTable[i], DBDataTable, DataStruct[i].ID_FieldName))
                            throw new Exception(ErrorDescription);
                        if (MakeLog)
                        {
                            DataTable Changes = DBDataTable.GetChanges();
                            if (Changes != null) ds.Tables.Add(Changes);
                        }
                        Adapter.Update(DBDataTable);
                    }
                    if (MakeLog && ds.Tables.Count > 0)
                    {
                        if (!LogUpdate(MakeLog, OA_UsersID, ActionSource, GetStringValue(DataStruct[0].TableName), 0, ds.GetXml(), null, null, DBConnection, tr, CommandTimeout))
                            throw new Exception(ErrorDescription);
                    }
                }
                if (oTrans == null)
                    tr.Commit();
            }
            catch (SqlException ex)
            {
                if (oTrans == null)
                    tr.Rollback();
                ErrorNumber = 51109;
                // The first server error's message is reported, with the SELECT of the failing
                // table.
                ErrorDescription = ex.Errors[0].Message;
                ErrorCommand = Command;
                return false;
            }
            catch (Exception ex)
            {
                if (oTrans == null)
                    tr.Rollback();
                ErrorNumber = 51109;
                ErrorDescription = ex.Message;
                ErrorCommand = Command;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Keeps the tree columns right after a record moved or was deleted: the record's Level is
        /// its parent's Level + 1 (0 at the root), a parent with children has Leaf 0 and the
        /// previous parent gets Leaf 1 again when it has no children left.
        /// </summary>
        public bool SetLeafAndLevelProperties(string TableName, string ID_FieldName, int ID_Value, int ParentID, int PreviousParentID,
            SqlCeConnection DBCeConnection, SqlCeTransaction oCeTrans, SqlConnection DBConnection, SqlTransaction oTrans, int CommandTimeout)
        {
            cleareErrorProps();
            string Table = "[" + GetStringValue(TableName).Replace("[", "").Replace("]", "").Trim() + "]";
            string ID = "[" + GetStringValue(ID_FieldName).Replace("[", "").Replace("]", "").Trim() + "]";

            // If the record no longer exists, as after a delete, its own Level and Leaf are
            // skipped and only the parents below are updated.
            string Exists = GetValue("SELECT COUNT(*) FROM " + Table + " WHERE " + ID + "=" + ID_Value, DBCeConnection, DBConnection, CommandTimeout, oCeTrans, oTrans);
            // GetValue signals failure through ErrorNumber, which was cleared above, so
            // ErrorNumber is checked after every read.
            if (ErrorNumber != 0) return false;
            if (GetIntValue(Exists) != 0)
            {
                int Level = 0;
                if (ParentID != 0)
                {
                    // The record's Level is its parent's Level plus one: under a parent at Level 2
                    // it becomes 3. With ParentID 0 it stays 0.
                    Level = GetIntValue(GetValue("SELECT [Level] FROM " + Table + " WHERE " + ID + "=" + ParentID, DBCeConnection, DBConnection, CommandTimeout, oCeTrans, oTrans)) + 1;
                    if (ErrorNumber != 0) return false;
                }
                if (!RunSQLCommand("UPDATE " + Table + " SET [Level]=" + Level + " WHERE " + ID + "=" + ID_Value, DBCeConnection, DBConnection, CommandTimeout, false, oCeTrans, oTrans))
                    return false;
                // The record's own Leaf is recomputed from its children.
                if (!SetLeaf(Table, ID, ID_Value, DBCeConnection, oCeTrans, DBConnection, oTrans, CommandTimeout))
                    return false;
            }
            // The new parent now has at least this child, so SetLeaf gives it Leaf 0.
            if (ParentID != 0 && !SetLeaf(Table, ID, ParentID, DBCeConnection, oCeTrans, DBConnection, oTrans, CommandTimeout))
                return false;
            // The old parent is rechecked only when the record really moved. It gets Leaf 1 again
            // once its last child is gone.
            if (PreviousParentID != 0 && PreviousParentID != ParentID && !SetLeaf(Table, ID, PreviousParentID, DBCeConnection, oCeTrans, DBConnection, oTrans, CommandTimeout))
                return false;
            return true;
        }

        private bool SetLeaf(string Table, string ID, int ID_Value, SqlCeConnection DBCeConnection, SqlCeTransaction oCeTrans, SqlConnection DBConnection, SqlTransaction oTrans, int CommandTimeout)
        {
            // Children are the rows whose ParentID is this ID. None gives Leaf 1, any number gives
            // Leaf 0.
            int Children = GetIntValue(GetValue("SELECT COUNT(*) FROM " + Table + " WHERE [ParentID]=" + ID_Value, DBCeConnection, DBConnection, CommandTimeout, oCeTrans, oTrans));
            if (ErrorNumber != 0) return false;
            return RunSQLCommand("UPDATE " + Table + " SET [Leaf]=" + (Children == 0 ? "1" : "0") + " WHERE " + ID + "=" + ID_Value, DBCeConnection, DBConnection, CommandTimeout, false, oCeTrans, oTrans);
        }
    }
}
