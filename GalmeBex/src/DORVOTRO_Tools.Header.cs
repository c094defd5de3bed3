/*
 * Saves a main record and its child tables to SQL Server as one unit of work, and turns SQL Server
 * error numbers into readable text. SaveOneToManyDataToDatabase first clears the error state and
 * runs the electronic-key and HASP_Tools checks. It then either inserts a new main row
 * (UpdateAction 0), deletes the record (2), or loads and rewrites the existing rows (1, and also
 * after an insert). For each updatable table it loads the database rows into a temporary table and
 * passes that table and the caller's WorkingDataTable to SynchronizeTwoDataTable. It then writes
 * the temporary table back through a SqlDataAdapter, all inside one transaction. Failures return
 * false with the shared ErrorNumber and ErrorDescription set, and SQL errors are described by
 * AnalizwError and CheckRelations.
 */
using System;
using System.Management;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;



namespace GalmeBex
{
    public partial class DORVOTRO_Tools
    {
        /// <summary>
        /// DataStruct[0] and WorkingDataTable[0] describe the main table, and later entries
        /// describe child tables matched by the same index. MainID_Value receives the new ID on
        /// insert and names the record otherwise. When oTrans is given, the caller owns it and this
        /// method never commits or rolls it back. When oTrans is null, the method opens its own
        /// ReadCommitted transaction and ends it. The result is true on success; on false,
        /// ErrorNumber and ErrorDescription say why.
        /// </summary>
        public bool SaveOneToManyDataToDatabase(int UpdateAction, ref int MainID_Value, int ParentID_Or_MinusOne, string DefaultFieldName, System.Data.SqlClient.SqlConnection DBConnection, System.Data.SqlClient.SqlTransaction oTrans, int CommandTimeout, SaveDataToDatabasestruct[] DataStruct, DataTable[] WorkingDataTable, bool pMakeLog, int OA_UsersID, string ActionSource)
        {
            // The error properties are reset so that later tests such as ErrorDescription == ""
            // see only errors raised by this call.
            cleareErrorProps();

            bool MakeLog = pMakeLog;
            // A call from that named ActionSource with user ID 0 is not logged, and it also skips
            // the key checks in the else branch.
            if (ActionSource == "MelroRo_Tools" && OA_UsersID == 0)
                MakeLog = false;
            else
            {
                if (!EvaluationCopy)
                {
                    // When the electronic key is found, the save stops before any transaction is
                    // opened in two cases. One is a nonzero ErrorNumber left by the check. The
                    // other is OLMWA.KillKeepAlive being set, in which case OLMWA's number and
                    // text are copied into this object first.
                    if (ElecronicKeyExists(false, false))
                    {
                        if (ErrorNumber != 0)
                            return false;
                        else if (OLMWA.KillKeepAlive)
                        {
                            ErrorNumber = GetIntValue(OLMWA.ErrorNumber);
                            ErrorDescription = OLMWA.ErrorString;
                            return false;
                        }
                    }
                    else if (!GalmeBex.HASP_Tools.HaspExists)
                    {
                        // When neither key is present, HASP_Check must pass. On failure its
                        // description, command and number are copied and nothing is written.
                        if (!GalmeBex.HASP_Tools.HASP_Check())
                        {
                            ErrorDescription = GalmeBex.HASP_Tools.ErrorDescription;
                            ErrorCommand = GalmeBex.HASP_Tools.ErrorCommand;
                            ErrorNumber = GalmeBex.HASP_Tools.ErrorNumber;
                            return false;
                        }
                    }
                }
            }

            int i;
            string STR;
            string[] STRArray;
            int b;
            int FieldNumber = 0;
            DataSet ds;
            int x;

            System.Data.SqlClient.SqlTransaction oTran;
            // Adapters, builders and temporary tables are indexed like DataStruct. Entries for
            // tables marked TableIsNotForUpdate are never filled, so their adapter stays null and
            // their temporary table stays empty.
            SqlDataAdapter[] Adapter = new SqlDataAdapter[DataStruct.Length];
            SqlCommandBuilder[] Builder = new SqlCommandBuilder[DataStruct.Length];
            DataTable[] tempDataTable = new DataTable[DataStruct.Length];
            for (i = 0; i < DataStruct.Length; i++)
                tempDataTable[i] = new DataTable();

            // Every Commit and Rollback below is guarded by oTrans == null, so only a transaction
            // opened here is ended here.
            if (oTrans != null)
                oTran = oTrans;
            else
                oTran = DBConnection.BeginTransaction(IsolationLevel.ReadCommitted);

            string STRSQL;
            string DefaultField;
            // An insert creates the main row first. It then continues into the load-and-update
            // branch below, because UpdateAction 0 is not 2.
            if (UpdateAction == 0)
            {
                // A parent ID other than -1 creates the main row through InsertChildIntoDB under
                // that parent. Otherwise the row is inserted with values for the default columns.
                if (ParentID_Or_MinusOne != -1)
                {
                    MainID_Value = InsertChildIntoDB(DataStruct[0].TableName, DataStruct[0].ID_FieldName, ParentID_Or_MinusOne, DBConnection, CommandTimeout, oTran, "", "");
                }
                else
                {
                    // The column list comes from DefaultFieldName when given, else from
                    // GetTableDefaultColumns. The same comma-separated string is passed to
                    // InsertIntoDB as the column list.
                    DefaultField = DefaultFieldName;
                    if (DefaultFieldName != "")
                        STRArray = DefaultFieldName.Split(new char[] { ',' });
                    else
                    {
                        DefaultField = GetTableDefaultColumns(DataStruct[0].TableName, DBConnection, oTran);
                        STRArray = DefaultField.Split(new char[] { ',' });
                    }

                    if (WorkingDataTable[0].Rows.Count != 0)
                    {
                        STR = "";
                        // The value list is built from the first working row. For DefaultField
                        // "Name,Code", each column's formatted value is appended with a comma, and
                        // Substring then drops the final comma. An exception for a column is
                        // swallowed, and that column adds no value.
                        for (b = 0; b < STRArray.Length; b++)
                        {
                            try
                            {
                                STR += GetFieldValueByColumnType(WorkingDataTable[0], STRArray[b]) + ",";
                            }
                            catch { }
                        }
                        STR = STR.Substring(0, STR.Length - 1);

                        MainID_Value = InsertIntoDB(DataStruct[0].TableName, DataStruct[0].ID_FieldName, DefaultField, STR, DBConnection, oTran, CommandTimeout);
                    }
                    else
                    {
                        // With no working rows, the insert gets an empty value list.
                        MainID_Value = InsertIntoDB(DataStruct[0].TableName, DataStruct[0].ID_FieldName, DefaultField, "", DBConnection, oTran, CommandTimeout);
                    }
                }

                // An ID of -1 or 0 counts as a failed insert. Error text already set by the insert
                // helper is kept; otherwise a generic message with number 51109 is set.
                if (MainID_Value == -1 || MainID_Value == 0)
                {
                    if (oTrans == null)
                        oTran.Rollback();

                    if (ErrorDescription == "")
                    {
                        ErrorDescription = "Can not receive ID value!\r\n<T>Table name</T>" + DataStruct[0].TableName + ",<T>ID Field name</T>" + DataStruct[0].ID_FieldName;
                        ErrorNumber = 51109;
                    }
                    return false;
                }

                if (WorkingDataTable[0].Rows.Count > 0)
                {
                    // The new ID goes into the first working row, so it is present when that table
                    // is synchronized and saved below.
                    WorkingDataTable[0].Rows[0][DataStruct[0].ID_FieldName] = MainID_Value;
                }

                // The log row is written in the save's transaction, like the other log calls.
                LogInsert(MakeLog, OA_UsersID, ActionSource, DataStruct[0].TableName, MainID_Value, null, null, DBConnection, oTran, CommandTimeout);

            }

            try
            {
                if (UpdateAction == 2)
                {
                    ds = new DataSet();
                    // Direct deletion by ID needs both a main ID field name and a nonzero
                    // MainID_Value. Without them, the delete goes through the load, synchronize
                    // and update path further down.
                    if (DataStruct[0].ID_FieldName != "" && MainID_Value != 0)
                    {
                        // View permissions are checked on every table to be deleted, the last one
                        // too.
                        for (x = 0; x < DataStruct.Length; x++) //Check records view permissions
                        {
                            if (!DataStruct[x].TableIsNotForUpdate)
                            {
                                if (!CheckViewPermission(MainID_Value, x, DBConnection, oTran, CommandTimeout, DataStruct, WorkingDataTable))
                                {
                                    if (oTrans == null)
                                        oTran.Rollback();
                                    return false;
                                }
                            }
                        }

                        // With OnlyCheckPermissions set on the main entry, only the permission
                        // checks above run. The method then returns true without logging or
                        // deleting.
                        if (!DataStruct[0].OnlyCheckPermissions)
                        {
                            if (MakeLog)
                            {
                                // The logged XML holds copies of the caller's working tables, last
                                // entry first. It includes tables that are not updated but have
                                // SaveRecordLog set.
                                for (x = DataStruct.Length - 1; x >= 0; x--)
                                {
                                    if (!DataStruct[x].TableIsNotForUpdate || DataStruct[x].SaveRecordLog) //Save data for log only at delete
                                        ds.Tables.Add(WorkingDataTable[x].Copy());
                                }
                                LogDelete(MakeLog, OA_UsersID, ActionSource, DataStruct[0].TableName, MainID_Value, ds.GetXml(), null, null, DBConnection, oTran, CommandTimeout);
                            }

                            // Tables are deleted last entry first, so child rows go before the
                            // main row. Each table is matched on the main table's ID field name,
                            // so every updatable child table needs a column with that name. An
                            // entry without a TableName runs its SQL_SELECT_String as the delete
                            // command.
                            for (x = DataStruct.Length - 1; x >= 0; x--)                         //Delete from DataBase
                            {
                                if (!DataStruct[x].TableIsNotForUpdate)
                                {
                                    STRSQL = "";
                                    if (GetStringValue(DataStruct[x].TableName) != "")
                                        STRSQL = "DELETE [" + DataStruct[x].TableName + "] WHERE [" + DataStruct[0].ID_FieldName + "]=" + MainID_Value;
                                    else if (GetStringValue(DataStruct[x].TableName) == "" && GetStringValue(DataStruct[x].SQL_SELECT_String) != "")
                                        STRSQL = DataStruct[x].SQL_SELECT_String;

                                    try
                                    {
                                        using (SqlCommand sqlComm = new SqlCommand(STRSQL, DBConnection))
                                        {
                                            sqlComm.Transaction = oTran;
                                            sqlComm.ExecuteNonQuery();
                                        }
                                    }
                                    catch (System.Data.SqlClient.SqlException oError)
                                    {
                                        if (oTrans == null)
                                            oTran.Rollback();

                                        // Each SqlError in the exception adds AnalizwError's text
                                        // for it. FieldNumber chooses the table whose name and
                                        // rows go with that text.
                                        SqlErrorCollection colErrs = oError.Errors;
                                        ErrorDescription = "";

                                        foreach (System.Data.SqlClient.SqlError oErr in colErrs)
                                        {
                                            ErrorDescription += AnalizwError(oErr.Number, oErr.Message, DataStruct[FieldNumber].TableName, tempDataTable[FieldNumber], DBConnection, oTran, CommandTimeout) + "[" + oErr.Number + "] " + oErr.Message;
                                            ErrorNumber = 51109;
                                        }
                                        return false;
                                    }
                                    catch (System.Exception oError)
                                    {
                                        if (oTrans == null)
                                            oTran.Rollback();
                                        ErrorNumber = 51109;
                                        ErrorDescription = oError.Message;
                                        return false;
                                    }
                                }
                            }

                            if (oTrans == null)
                                oTran.Commit();
                        }

                        // The temporary tables are disposed only on this successful return.
                        for (i = 0; i < DataStruct.Length; i++)
                            tempDataTable[i].Dispose();

                        return true;
                    }

                    // Without an ID to delete by, each updatable table is loaded from the
                    // database, last entry first. A copy of its working table is kept for the
                    // delete log.
                    for (x = DataStruct.Length - 1; x >= 0; x--)
                    {
                        if (!DataStruct[x].TableIsNotForUpdate)
                        {
                            STRSQL = "";
                            if (GetStringValue(DataStruct[x].TableName) != "")
                                STRSQL = ConstructSelectString(DataStruct[x].TableName, DataStruct[0].ID_FieldName, MainID_Value, null, CommandTimeout, null);
                            else if (GetStringValue(DataStruct[x].TableName) == "" && GetStringValue(DataStruct[x].SQL_SELECT_String) != "")
                                STRSQL = DataStruct[x].SQL_SELECT_String;

                            Adapter[x] = new SqlDataAdapter(STRSQL, DBConnection);
                            Adapter[x].SelectCommand.CommandTimeout = CommandTimeout;
                            Adapter[x].SelectCommand.Transaction = oTran;
                            Adapter[x].Fill(tempDataTable[x]);
                            // SqlCommandBuilder generates the insert, update and delete commands
                            // that Adapter.Update uses later. It builds them from the select,
                            // which must return a key column for that to work.
                            Builder[x] = new SqlCommandBuilder(Adapter[x]);

                            ds.Tables.Add(WorkingDataTable[x].Copy());
                        }
                        else if (DataStruct[x].SaveRecordLog)
                            ds.Tables.Add(WorkingDataTable[x].Copy());
                    }

                    // Handlers of BeforeUpdateDataBase get the temporary tables as loaded from the
                    // database, before synchronization. A handler that sets Cancel stops the save,
                    // and only a transaction opened here is rolled back.
                    if (BeforeUpdateDataBase != null)
                    {
                        BeforeUpdateDataBaseArgs e = new BeforeUpdateDataBaseArgs(false, UpdateAction, tempDataTable);
                        OnBeforeUpdateDataBase(e);
                        if (e.Cancel)
                        {
                            if (oTrans == null)
                                oTran.Rollback();

                            return false;
                        }
                    }

                    if (MakeLog)
                    {
                        LogDelete(MakeLog, OA_UsersID, ActionSource, DataStruct[0].TableName, MainID_Value, ds.GetXml(), null, null, DBConnection, oTran, CommandTimeout);
                    }

                    for (x = 0; x < DataStruct.Length; x++)
                    {
                        if (!DataStruct[x].TableIsNotForUpdate)
                        {
                            SynchronizeTwoDataTable(UpdateAction, WorkingDataTable[x], tempDataTable[x], DataStruct[x].ID_FieldName);
                        }
                    }
                }
                else
                {
                    // Child entries start at index 1. Each updatable child working table is given
                    // the main ID field name and MainID_Value through SetRelatedIDValues before
                    // any database rows are loaded.
                    for (x = 1; x < DataStruct.Length; x++)
                    {
                        if (!DataStruct[x].TableIsNotForUpdate)
                        {
                            SetRelatedIDValues(WorkingDataTable[x], DataStruct[0].ID_FieldName, MainID_Value);
                        }
                    }

                    ds = new DataSet();
                    for (x = 0; x < DataStruct.Length; x++)
                    {
                        if (!DataStruct[x].TableIsNotForUpdate)
                        {
                            STRSQL = "";
                            if (GetStringValue(DataStruct[x].TableName) != "")
                                STRSQL = ConstructSelectString(DataStruct[x].TableName, DataStruct[0].ID_FieldName, MainID_Value, null, CommandTimeout, null);
                            else if (GetStringValue(DataStruct[x].TableName) == "" && GetStringValue(DataStruct[x].SQL_SELECT_String) != "")
                                STRSQL = DataStruct[x].SQL_SELECT_String;

                            Adapter[x] = new SqlDataAdapter(STRSQL, DBConnection);
                            Adapter[x].SelectCommand.CommandTimeout = CommandTimeout;
                            Adapter[x].SelectCommand.Transaction = oTran;
                            Adapter[x].Fill(tempDataTable[x]);
                            Builder[x] = new SqlCommandBuilder(Adapter[x]);

                            // For an update (1), the main record must already exist; no database
                            // row for the ID sets error 51146 and stops the save. After an insert
                            // (0), this check is skipped.
                            if (x == 0 && UpdateAction == 1 && tempDataTable[x].Rows.Count == 0)
                            {
                                ErrorDescription = "<T>Record ID</T> [" + MainID_Value + "]";
                                ErrorNumber = 51146;
                                if (oTrans == null)
                                    oTran.Rollback();
                                return false;
                            }

                            // The log set holds the loaded database tables themselves. LogUpdate
                            // serializes them before SynchronizeTwoDataTable runs, so the XML
                            // records the rows as they were before this save.
                            if (MakeLog && UpdateAction != 0)
                            {
                                ds.Tables.Add(tempDataTable[x]);
                            }
                        }
                        else if (DataStruct[x].SaveRecordLog)
                        {
                            if (MakeLog && UpdateAction != 0)
                            {
                                ds.Tables.Add(tempDataTable[x]);
                            }
                        }
                    }

                    if (BeforeUpdateDataBase != null)
                    {
                        BeforeUpdateDataBaseArgs e = new BeforeUpdateDataBaseArgs(false, UpdateAction, tempDataTable);
                        OnBeforeUpdateDataBase(e);
                        if (e.Cancel)
                        {
                            if (oTrans == null)
                                oTran.Rollback();

                            return false;
                        }
                    }

                    if (MakeLog && UpdateAction != 0)
                    {
                        LogUpdate(MakeLog, OA_UsersID, ActionSource, DataStruct[0].TableName, MainID_Value, ds.GetXml(), null, null, DBConnection, oTran, CommandTimeout);
                    }

                    for (x = 0; x < DataStruct.Length; x++)
                    {
                        if (!DataStruct[x].TableIsNotForUpdate)
                        {
                            SynchronizeTwoDataTable(UpdateAction, WorkingDataTable[x], tempDataTable[x], DataStruct[x].ID_FieldName);
                        }
                    }

                }

                // Deletes write the last entry first, and other actions write the main table
                // first, so a main row is written before its children and removed after them.
                // FieldNumber records the table being written so the SQL error handler reports the
                // right one.
                if (UpdateAction == 2)
                {
                    for (x = DataStruct.Length - 1; x >= 0; x--)                         //Update DataBase
                    {
                        FieldNumber = x;
                        if (!DataStruct[x].TableIsNotForUpdate)
                        {
                            Adapter[x].Update(tempDataTable[x]);
                        }
                    }

                }
                else
                {
                    for (x = 0; x < DataStruct.Length; x++)                         //Update DataBase
                    {
                        FieldNumber = x;
                        if (!DataStruct[x].TableIsNotForUpdate)
                        {
                            Adapter[x].Update(tempDataTable[x]);

                            // This check runs after each table is written, so a save that would
                            // leave the record hidden from the user is stopped and undone.
                            if (!CheckViewPermission(MainID_Value, x, DBConnection, oTran, CommandTimeout, DataStruct, WorkingDataTable))
                            {
                                if (oTrans == null)
                                    oTran.Rollback();
                                return false;
                            }
                        }
                    }
                }

                // Commits only when this method opened the transaction. A caller-supplied
                // transaction is left open for the caller to end.
                if (oTrans == null)
                    oTran.Commit();

            }
            catch (System.Data.SqlClient.SqlException oError)
            {
                if (oTrans == null)
                    oTran.Rollback();

                SqlErrorCollection colErrs = oError.Errors;
                ErrorDescription = "";

                // This handles errors as in the delete loop, with FieldNumber naming the table
                // whose Update failed.
                foreach (System.Data.SqlClient.SqlError oErr in colErrs)
                {
                    ErrorDescription += AnalizwError(oErr.Number, oErr.Message, DataStruct[FieldNumber].TableName, tempDataTable[FieldNumber], DBConnection, oTran, CommandTimeout) + "[" + oErr.Number + "] " + oErr.Message;
                    ErrorNumber = 51109;
                }
                return false;
            }
            catch (System.Exception oError)
            {
                if (oTrans == null)
                    oTran.Rollback();
                ErrorNumber = 51109;
                ErrorDescription = oError.Message;
                return false;
            }

            // The temporary tables are disposed only on this successful path; the error returns
            // above leave them as they are.
            for (i = 0; i < DataStruct.Length; i++)
                tempDataTable[i].Dispose();

            return true;
        }

        /// <summary>
        /// Builds message text for one SQL Server error number, and for some numbers queries the
        /// catalog through the given connection and transaction for detail. The local
        /// ErrorDescription hides the class property of the same name, so the object's error state
        /// is not changed here; callers assign or append the returned text. Any other number falls
        /// back to the bracketed number followed by the server message.
        /// </summary>
        private string AnalizwError(int NativeError, string ErrorString, string Tablename = "", DataTable SourcrDatatable = null, System.Data.SqlClient.SqlConnection DBConnection = null, System.Data.SqlClient.SqlTransaction tr = null, int CommandTimeout = 0)
        {
            string ErrorDescription = "";
            switch (NativeError)
            {
                case 208:
                    string UserMessage = "";
                    string[] STRArray;
                    // The table name is the second piece when the message is split on single
                    // quotes. For "Invalid object name 'Orders'.", the pieces are "Invalid object
                    // name ", "Orders" and ".", which gives Orders.
                    STRArray = ErrorString.Split(new char[] { '\'' });
                    string TableName;
                    string DatabaseOwner;
                    string ConnectionUser;
                    DataTable DT;
                    if (STRArray.Length > 1)
                    {
                        try
                        {
                            TableName = STRArray[1];
                            // The connection's schema_name() is compared with TABLE_SCHEMA from
                            // the first matching catalog row. If no row is found, the owner stays
                            // empty and the mismatch note is added unless both are empty.
                            ConnectionUser = GetValue("select schema_name()", DBConnection, CommandTimeout, tr);
                            DatabaseOwner = "";

                            DT = new DataTable();
                            using (SqlDataAdapter AD = new SqlDataAdapter("SELECT TABLE_SCHEMA FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @TableName ", DBConnection))
                            {
                                AD.SelectCommand.Parameters.AddWithValue("@TableName", TableName);
                                AD.SelectCommand.CommandTimeout = CommandTimeout;
                                AD.SelectCommand.Transaction = tr;
                                AD.Fill(DT);
                                if (DT.Rows.Count != 0)
                                    DatabaseOwner = DT.Rows[0][0].ToString();
                            }
                            if (DatabaseOwner != ConnectionUser)
                                UserMessage = "\r\nDatabase owner [" + DatabaseOwner + "] connected user owner [" + ConnectionUser + "] is different!";
                        }
                        catch (System.Data.SqlClient.SqlException oError)
                        {
                            return ErrorString + "\r\n" + oError.Message;
                        }
                    }
                    ErrorDescription += ErrorString + UserMessage;
                    break;
                case 51109:
                    // The out-of-memory hint is added when the message contains OUTOFMEMORY in any
                    // letter case, and the original message always follows.
                    if (ErrorString.ToUpper().IndexOf("OUTOFMEMORY") != -1)
                        ErrorDescription = "<T>Out of memory!</T>\r\n<T>Use a filter to reduce the amount of information.</T>\r\n";
                    ErrorDescription += ErrorString;
                    break;
                case 4060:
                    // Tablename is placed in the message as given; SaveOneToManyDataToDatabase
                    // passes a table name here.
                    ErrorDescription = "<T>Can not connect to database.</T>[" + Tablename + "]\r\n<T>Contact your SQL server administrator.</T>";
                    ErrorDescription += "\r\n";
                    break;
                case 8152:
                    ErrorDescription = "<T>Error in field value assigning.</T>";
                    try
                    {
                        DataTable FK_Datatable = new DataTable();

                        // Each text, nchar or nvarchar column of the table is passed to
                        // CECheckFieldLength with the source rows and the column's maximum length.
                        // Its text is appended, and columns of other types are ignored.
                        using (SqlDataAdapter Adapter = new SqlDataAdapter("SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @TableName", DBConnection))
                        {
                            Adapter.SelectCommand.Parameters.AddWithValue("@TableName", Tablename.Trim());
                            Adapter.SelectCommand.CommandTimeout = CommandTimeout;
                            Adapter.SelectCommand.Transaction = tr;
                            Adapter.Fill(FK_Datatable);
                            string type;
                            foreach (DataRow SubRow in FK_Datatable.Rows)
                            {
                                type = SubRow["DATA_TYPE"].ToString();

                                switch (type)
                                {
                                    case "text":
                                    case "nchar":
                                    case "nvarchar":
                                        // CHARACTER_MAXIMUM_LENGTH is parsed from its string form.
                                        // A parse failure or any other exception goes to the catch
                                        // below, which returns the text built so far plus the
                                        // exception message.
                                        ErrorDescription += CECheckFieldLength(SourcrDatatable, SubRow["COLUMN_NAME"].ToString(), int.Parse(SubRow["CHARACTER_MAXIMUM_LENGTH"].ToString()));
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    catch (System.Exception oError)
                    {
                        return ErrorDescription += "\n" + oError.Message;
                    }
                    ErrorDescription += "\r\n";
                    break;
                case 547:
                    ErrorDescription = "<T>Exist relation to another table.</T>";
                    // The constraint name starts at "FK_" and ends before the next double quote.
                    // For the text constraint "FK_A_B", the name is FK_A_B. A message without that
                    // prefix, or without a closing quote, gets only the generic sentence.
                    int i1 = ErrorString.IndexOf("FK_");
                    if (i1 != -1)
                    {
                        int i2 = ErrorString.IndexOf("\"", i1);
                        if (i2 != -1)
                        {
                            string FK_Name = ErrorString.Substring(i1, i2 - i1);
                            try
                            {
                                DataTable FK_Datatable = new DataTable();
                                using (SqlDataAdapter Adapter = new SqlDataAdapter("SELECT f.name AS ForeignKey, OBJECT_NAME(f.parent_object_id) AS TableName, COL_NAME(fc.parent_object_id, fc.parent_column_id) AS ColumnName, OBJECT_NAME (f.referenced_object_id) AS ReferenceTableName, COL_NAME(fc.referenced_object_id, fc.referenced_column_id) AS ReferenceColumnName FROM  sys.foreign_keys AS f INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id WHERE f.name=@FK_Name", DBConnection))
                                {
                                    Adapter.SelectCommand.Parameters.AddWithValue("@FK_Name", FK_Name.Trim());
                                    Adapter.SelectCommand.CommandTimeout = CommandTimeout;
                                    Adapter.SelectCommand.Transaction = tr;
                                    Adapter.Fill(FK_Datatable);
                                    // CheckRelations adds one line per row found for the
                                    // constraint. If no row matches, only the blank lines are
                                    // added.
                                    ErrorDescription += CheckRelations(FK_Datatable);
                                    ErrorDescription += "\r\n\r\n";
                                }
                            }
                            catch
                            {
                                // Any failure of this lookup returns the generic sentence followed
                                // by a line break.
                                return ErrorDescription + "\r\n";
                            }
                        }
                    }
                    break;
                case 2601:
                    ErrorDescription = "<T>A duplicate value cannot be inserted.</T>";
                    i1 = ErrorString.IndexOf("index '");
                    if (i1 != -1)
                    {
                        // Adding 7 skips the characters of "index '", so i1 points at the index
                        // name. The name runs up to the next single quote.
                        i1 += 7;
                        int i2 = ErrorString.IndexOf("'", i1);
                        if (i2 != -1)
                        {
                            string Index_Name = ErrorString.Substring(i1, i2 - i1);
                            try
                            {
                                DataTable Index_Datatable = new DataTable();
                                // Only non-primary-key indexes of the given table match, and the
                                // query returns one row per index column.
                                using (SqlDataAdapter Adapter = new SqlDataAdapter("SELECT sys.tables.object_id, sys.tables.name as table_name, sys.columns.name as column_name, sys.indexes.name as index_name,sys.indexes.is_unique, sys.indexes.is_primary_key,sys.index_columns.is_descending_key  FROM sys.tables, sys.indexes, sys.index_columns, sys.columns WHERE (sys.tables.object_id = sys.indexes.object_id AND sys.tables.object_id = sys.index_columns.object_id AND sys.tables.object_id = sys.columns.object_id AND sys.indexes.index_id = sys.index_columns.index_id AND sys.index_columns.column_id = sys.columns.column_id) AND sys.indexes.is_primary_key='false' AND sys.tables.name = @TableName AND sys.indexes.name=@IndexName ", DBConnection))
                                {
                                    Adapter.SelectCommand.Parameters.AddWithValue("@TableName", Tablename.Trim());
                                    Adapter.SelectCommand.Parameters.AddWithValue("@IndexName", Index_Name);
                                    Adapter.SelectCommand.CommandTimeout = CommandTimeout;
                                    Adapter.SelectCommand.Transaction = tr;
                                    Adapter.Fill(Index_Datatable);
                                    for (int i = 0; i < Index_Datatable.Rows.Count; i++)
                                    {
                                        // When source rows are given, each index column is listed
                                        // with its value from the first source row only. Otherwise
                                        // only the column names are listed.
                                        if (SourcrDatatable != null)
                                            ErrorDescription = ErrorDescription + "\r\n[<T>" + Index_Datatable.Rows[i]["column_name"].ToString() + "</T>] = [" + SourcrDatatable.Rows[0][Index_Datatable.Rows[i]["column_name"].ToString()].ToString() + "]";
                                        else
                                            ErrorDescription = ErrorDescription + "\r\n[<T>" + Index_Datatable.Rows[i]["column_name"].ToString() + "</T>]";
                                    }
                                    ErrorDescription += "\r\n\r\n";
                                }
                            }
                            catch (System.Data.SqlClient.SqlException oError)
                            {
                                return ErrorDescription + "\r\n" + oError.Message;
                            }
                        }
                    }
                    break;
                default:
                    ErrorDescription = ErrorDescription + "[" + NativeError + "] " + ErrorString;
                    break;
            }

            return ErrorDescription;
        }

        /// <summary>
        /// Returns one line per row, naming the row's TableName value. An empty table gives an
        /// empty string.
        /// </summary>
        private string CheckRelations(DataTable FKDatatable)
        {
            string STR = "";
            foreach (DataRow SubRow in FKDatatable.Rows)
                STR += "\r\n<T>Related table</T> [<T>" + SubRow["TableName"] + "</T>].";
            return STR;
        }
    }
}
