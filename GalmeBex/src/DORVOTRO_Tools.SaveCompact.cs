/*
 * Saves a main record and its related child tables to a database inside one transaction. The SQL
 * Server CE path inserts, updates or deletes the main row and the child rows.
 * SaveOneToManyDataToDatabase loads the current rows through data adapters, offers them to the
 * BeforeUpdateDataBase event, writes a log entry, and writes the changes back. It then checks that
 * the saved rows still pass an optional permission view. The other methods build readable error
 * text from SQL CE error numbers, check permission views for both SQL CE and SQL Server, and pick
 * the save path from whichever connection is open. Errors are reported through ErrorNumber,
 * ErrorDescription and ErrorCommand, not by throwing.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Text;
using System.Data.SqlClient;

namespace GalmeBex
{
    public partial class DORVOTRO_Tools
    {
        /// <summary>
        /// UpdateAction selects the work: 0 inserts the main record and then writes the child
        /// tables, 1 updates an existing record, 2 deletes it. DataStruct, WorkingDataTable and the
        /// local adapter and table arrays are parallel: entry i of each describes the same table.
        /// Entry 0 is the main table, and its ID_FieldName is also the column that links the child
        /// rows to it. MainID_Value is ref because an insert returns the new key through it. The
        /// method commits or rolls back only a transaction it began itself. When oCeTrans is passed
        /// in, the caller keeps that job.
        /// </summary>
        public bool SaveOneToManyDataToDatabase(int UpdateAction, ref int MainID_Value, int ParentID_Or_MinusOne, string DefaultFieldName, SqlCeConnection DBCeConnection, SqlCeTransaction oCeTrans, int CommandTimeout, SaveDataToDatabasestruct[] DataStruct, DataTable[] WorkingDataTable, bool pMakeLog, int OA_UsersID, string ActionSource)
        {/*---Збереження даних---UpdateAction---0-Додавання-1-Заміна--2-Видалення---*/

            bool NoError = true;
            int Index = 0;
            // Error properties are cleared first, so any error set afterwards belongs to this
            // call.
            cleareErrorProps();
            bool MakeLog = pMakeLog;
            // Calls from the "MelroRo_Tools" source with user 0 turn logging off and skip the key
            // checks below. Every other call, unless EvaluationCopy is set, goes through the
            // electronic key or the HASP check.
            if (ActionSource == "MelroRo_Tools" && OA_UsersID == 0)
                MakeLog = false;
            else if (!EvaluationCopy)
            {
                //якщо ліцензія у електронному ключі
                if (ElecronicKeyExists(false, false))
                {
                    // An error already set while checking the electronic key ends the save before
                    // any transaction is opened.
                    if (ErrorNumber != 0)
                        return false;
                    // When OLMWA reports KillKeepAlive, its error number and text become this
                    // object's error, and nothing is written.
                    if (OLMWA.KillKeepAlive)
                    {
                        ErrorNumber = GetIntValue(OLMWA.ErrorNumber);
                        ErrorDescription = OLMWA.ErrorString;
                        return false;
                    }

                }
                //якщо ліцензія у ключі захисту
                else if (!HASP_Tools.HaspExists)
                {
                    // The HASP check runs only when HaspExists is false. Its error fields are
                    // copied over so the caller sees why the save was refused.
                    if (!HASP_Tools.HASP_Check())
                    {
                        ErrorDescription = HASP_Tools.ErrorDescription;
                        ErrorCommand = HASP_Tools.ErrorCommand;
                        ErrorNumber = HASP_Tools.ErrorNumber;
                        return false;
                    }
                }
            }


            SqlCeTransaction tr;
            // Adapters and command builders start as null. They are created only for tables that
            // get loaded, and tables flagged TableIsNotForUpdate get neither.
            SqlCeDataAdapter[] DataAdapter = new SqlCeDataAdapter[DataStruct.Length];
            SqlCeCommandBuilder[] DataCommandBuilder = new SqlCeCommandBuilder[DataStruct.Length];
            // These local tables hold the rows loaded from the database, which the adapters write
            // back. They are separate from the caller's WorkingDataTable, and all of them are
            // cleared and disposed before the method returns.
            DataTable[] DataTable = new DataTable[DataStruct.Length];
            for (int i = 0; i < DataStruct.Length; i++)
            {
                DataTable[i] = new DataTable();
            }
            // A transaction passed in is reused, so this save becomes part of the caller's unit of
            // work. Otherwise a ReadCommitted transaction is started on the connection.
            if (oCeTrans != null)
                tr = oCeTrans;
            else
                tr = DBCeConnection.BeginTransaction(IsolationLevel.ReadCommitted);


            // For an insert, the main row is created first, so its new ID can be pushed into the
            // child rows before they are written.
            if (UpdateAction == 0)
            {/*Якщо додавання, то об'являємо дочірну таблицю*/

                if (ParentID_Or_MinusOne != -1)
                {//Якщо задано id батьківського запису
                    // With a parent ID, the main row is created through InsertChildIntoDB, which
                    // receives the parent ID and no field values.
                    MainID_Value = InsertChildIntoDB(DataStruct[0].TableName, DataStruct[0].ID_FieldName, ParentID_Or_MinusOne, DBCeConnection, CommandTimeout, tr, "", "");
                }
                else
                {

                    /*-----------Добавлення у нове введення-----------------*/
                    string FieldsList = DefaultFieldName;
                    // The field list comes from DefaultFieldName if given. Otherwise it comes from
                    // the table's default columns as read by GetTableDefaultColumns.
                    string[] tFieldList;
                    if (DefaultFieldName != "")
                    {
                        tFieldList = DefaultFieldName.Split(',');
                    }
                    else
                    {
                        FieldsList = GetTableDefaultColumns(DataStruct[0].TableName, DBCeConnection, tr);
                        tFieldList = FieldsList.Split(',');
                    }

                    // Values are taken from the first working row only when there is one. With no
                    // rows, InsertIntoDB gets the field list and an empty value list.
                    if (WorkingDataTable[0].Rows.Count != 0)
                    {
                        string ValuesList = "";
                        for (int i = 0; i < tFieldList.Length; i++)
                        {
                            // A field whose value cannot be formatted is skipped without a
                            // message, so the value list can hold fewer entries than the field
                            // list.
                            try
                            {
                                ValuesList = ValuesList + GetFieldValueByColumnType(WorkingDataTable[0], tFieldList[i]) + ",";
                            }
                            catch { }
                        }
                        // Removes the trailing comma. For fields "Name,Code" producing 'x' and 5,
                        // the text "'x',5," becomes "'x',5".
                        ValuesList = ValuesList.Substring(0, ValuesList.Length - 1);

                        MainID_Value = InsertIntoDB(DataStruct[0].TableName, DataStruct[0].ID_FieldName, FieldsList, ValuesList, DBCeConnection, tr, CommandTimeout);
                    }
                    else
                    {
                        MainID_Value = InsertIntoDB(DataStruct[0].TableName, DataStruct[0].ID_FieldName, FieldsList, "", DBCeConnection, tr, CommandTimeout);
                    }

                }
                // Zero or a negative number means no ID was obtained. An own transaction is rolled
                // back. An error text already set by the insert helpers is kept, and only when
                // none exists is the generic 51109 message built.
                if (MainID_Value <= 0)
                {//Якщо не задано ID значення батьківського елемента
                    if (oCeTrans == null)
                        tr.Rollback();

                    if (ErrorDescription == "")
                    {
                        ErrorDescription = "Can not receive ID value!\r\n<T>Table name</T>" + DataStruct[0].TableName + ", <T>ID Field name</T>" + DataStruct[0].ID_FieldName + "\r\n" + ErrorDescription;
                        ErrorNumber = 51109;
                    }
                    return false;
                }

                // The new key is written into the working main row, so the later load,
                // synchronisation and update of table 0 work with the real ID.
                if (WorkingDataTable[0].Rows.Count > 0)
                    WorkingDataTable[0].Rows[0][DataStruct[0].ID_FieldName] = MainID_Value;

                // The log row is written in the save's transaction, like the other log calls.
                LogInsert(MakeLog, OA_UsersID, ActionSource, DataStruct[0].TableName, MainID_Value, DBCeConnection, tr, null, null, CommandTimeout);
            }

            try
            {
                // Deleting takes one of two paths. When the main ID field is named and
                // MainID_Value is not 0, plain DELETE statements run and the method returns here.
                // Otherwise the rows are loaded and removed through the adapters further down.
                if (UpdateAction == 2)
                {
                    //формуємо набір даних для видалення
                    using (DataSet ds = new DataSet())
                    {
                        //перевіряємо права на ВСІ дочірні таблиці
                        if ((DataStruct[0].ID_FieldName != "") && (MainID_Value != 0))
                        {
                            // Every table to be deleted, the last one too, is permission-checked
                            // before anything is deleted.
                            for (int i = 0; i < DataStruct.Length; i++)
                            {
                                // Tables flagged TableIsNotForUpdate are neither checked nor
                                // deleted.
                                if (!DataStruct[i].TableIsNotForUpdate)
                                {
                                    if (!CheckViewPermission(MainID_Value, i, DBCeConnection, tr, CommandTimeout, DataStruct, WorkingDataTable))
                                    {
                                        if (oCeTrans == null)
                                            tr.Rollback();
                                        return false;
                                    }
                                }
                            }
                            // With OnlyCheckPermissions set on the main entry, the permission
                            // checks above are the whole job. Nothing is deleted, and the method
                            // still returns true.
                            if (!DataStruct[0].OnlyCheckPermissions)
                            {
                                //Запис LOG
                                //починаємо з дочірнього, щоб побачити підпорядкованість
                                if (MakeLog)
                                {
                                    //formuemo DataSet
                                    for (int i = DataStruct.Length - 1; i >= 0; i--)
                                    {
                                        //якщо таблиця не для зміни, то записуємо запис при наявності параметра
                                        if ((!DataStruct[i].TableIsNotForUpdate) || ((DataStruct[i].TableIsNotForUpdate) && (DataStruct[i].SaveRecordLog) ))
                                        {
                                            // Copies are added because a DataTable can belong to
                                            // only one DataSet, and the caller's tables must stay
                                            // usable. The DataSet XML becomes the deleted data
                                            // stored by LogDelete.
                                            ds.Tables.Add(WorkingDataTable[i].Copy());
                                        }
                                    }
                                    LogDelete(MakeLog, OA_UsersID, ActionSource, DataStruct[0].TableName, MainID_Value, ds.GetXml(), DBCeConnection, tr, null, null, CommandTimeout);
                                }

                                // Tables are deleted from the last to the first, so child rows go
                                // before the main row they refer to.
                                for (int i = DataStruct.Length - 1; i >= 0; i--)
                                {
                                    if (!DataStruct[i].TableIsNotForUpdate)
                                    {
                                        // For TableName "Items", main ID field "DocID" and
                                        // MainID_Value 42, the statement is DELETE [Items] WHERE
                                        // [DocID]=42. An entry with no table name runs its
                                        // SQL_SELECT_String text as the command itself.
                                        string s = "";
                                        if (GetStringValue(DataStruct[i].TableName) != "")
                                            s = "DELETE [" + DataStruct[i].TableName + "] WHERE [" + DataStruct[0].ID_FieldName +
                                                "]=" + MainID_Value.ToString();
                                        else if ((GetStringValue(DataStruct[i].TableName) == "") && (GetStringValue(DataStruct[i].SQL_SELECT_String) != ""))
                                        {
                                            s = DataStruct[i].SQL_SELECT_String;
                                        }
                                        //відслідковуємо помилки видалення
                                        try
                                        {
                                            SqlCeCommand ceCommand1 = new SqlCeCommand(s, DBCeConnection);
                                            try
                                            {
                                                ceCommand1.Transaction = tr;
                                                ceCommand1.ExecuteNonQuery();
                                            }
                                            finally
                                            {
                                              if (ceCommand1 != null) ceCommand1.Dispose();
                                            }
                                        }
                                        catch (SqlCeException exc)
                                        {
                                            // An own transaction is rolled back before the error
                                            // is built, so nothing from this delete stays.
                                            // ErrorCommand records the statement that failed.
                                            if (oCeTrans == null)
                                                tr.Rollback();

                                            ErrorCommand = s;
                                            SqlCeErrorCollection errorCollection = exc.Errors;
                                            StringBuilder bld = new StringBuilder();
                                            ErrorDescription = "";
                                            foreach (SqlCeError error in errorCollection)
                                            {
                                                // Each SQL CE error adds the readable text from
                                                // CeAnalizwError, then its native number and the
                                                // provider message.
                                                ErrorDescription = ErrorDescription + CeAnalizwError(error.NativeError, error.ErrorParameters, DataStruct[Index].TableName, DataTable[Index], DBCeConnection, tr, CommandTimeout) + "[" + error.NativeError + "] " + error.Message;
                                                ErrorNumber = 51109;
                                            }
                                            ErrorCommand = s;
                                            return false;
                                        }
                                        catch (Exception exc)
                                        {
                                            if (oCeTrans == null)
                                                tr.Rollback();
                                            ErrorNumber = 51109;
                                            ErrorDescription = exc.Message;
                                            ErrorCommand = s;
                                            return false;
                                        }
                                    }
                                }
                                //Комміт транзакції
                                if (oCeTrans == null)
                                    tr.Commit();
                            }
                            // Only the local load tables are disposed here. No adapter was created
                            // on this path.
                            for (int i = 0; i < DataStruct.Length; i++)
                            {
                                DataTable[i].Dispose();
                            }
                            return true;
                        }
                        //формуємо перед видаленням запит для вибірки даних із дочірніх таблиць для LOG
                        for (int i = DataStruct.Length - 1; i >= 0; i--)
                        {
                            // In the adapter-based delete, each table is loaded through its own
                            // select, and a command builder is attached so that Update can later
                            // produce the DELETE commands.
                            if (!DataStruct[i].TableIsNotForUpdate)
                            {
                                string s = "";
                                if (GetStringValue(DataStruct[i].TableName) != "")
                                {
                                    s = ConstructSelectString(DataStruct[i].TableName, DataStruct[0].ID_FieldName, MainID_Value, DBCeConnection, CommandTimeout, tr);

                                }
                                else if ((GetStringValue(DataStruct[i].TableName) == "") && (GetStringValue(DataStruct[i].SQL_SELECT_String) != ""))
                                {
                                    s = DataStruct[i].SQL_SELECT_String;
                                }

                                DataAdapter[i] = new SqlCeDataAdapter(s, DBCeConnection);
                                DataAdapter[i].SelectCommand.Transaction = tr;
                                DataAdapter[i].Fill(DataTable[i]);
                                DataCommandBuilder[i] = new SqlCeCommandBuilder(DataAdapter[i]);

                                // Copies of the caller's rows are logged, not the rows loaded from
                                // the database. A table not for update is logged only when
                                // SaveRecordLog is set.
                                ds.Tables.Add(WorkingDataTable[i].Copy());
                            }
                            else if (DataStruct[i].SaveRecordLog )
                            {
                                ds.Tables.Add(WorkingDataTable[i].Copy());
                            }
                        }
                        // Handlers of BeforeUpdateDataBase receive the loaded tables and can
                        // cancel the save. Cancelling rolls back an own transaction and returns
                        // false with no error number set.
                        if (BeforeUpdateDataBase != null)
                        {
                            BeforeUpdateDataBaseArgs e = new BeforeUpdateDataBaseArgs(false, UpdateAction, DataTable);
                            OnBeforeUpdateDataBase(e);
                            if (e.Cancel)
                            {
                                if (oCeTrans == null)
                                    tr.Rollback();
                                return false;
                            }
                        }
                        //Запис LOG
                        //починаемо з батьківського,
                        if (MakeLog)
                            LogDelete(MakeLog, OA_UsersID, ActionSource, DataStruct[0].TableName, MainID_Value, ds.GetXml(), DBCeConnection, tr, null, null, CommandTimeout);

                        //замінюємо вміст таблиці загружений з БД на таблицю з даними для видалення
                        for (int i = 0; i < DataStruct.Length; i++)
                        {
                            if (!DataStruct[i].TableIsNotForUpdate)
                            {
                                // SynchronizeTwoDataTable shapes the loaded rows from the working
                                // rows for the given action. The adapter Update below writes
                                // whatever row states this leaves.
                                SynchronizeTwoDataTable(UpdateAction, WorkingDataTable[i], DataTable[i], DataStruct[i].ID_FieldName);
                            }
                        }
                    }
                }
                else
                {
                    //встановлюємо ID батьківського запису у дочірніх таблицях
                    for (int i = 1; i < DataStruct.Length; i++)
                    {
                        if (!DataStruct[i].TableIsNotForUpdate)
                        {
                            SetRelatedIDValues(WorkingDataTable[i], DataStruct[0].ID_FieldName, MainID_Value);
                        }
                    }
                    // Insert and update share this part. Each table's current database rows are
                    // loaded, so that synchronising against them turns the working data into adds,
                    // changes and deletes.
                    using (DataSet ds = new DataSet())
                    {
                        //питаємо інфу з таблиць у БД
                        for (int i = 0; i < DataStruct.Length; i++)
                        {
                            if (!DataStruct[i].TableIsNotForUpdate)
                            {
                                string s = "";
                                if (GetStringValue(DataStruct[i].TableName) != "")
                                {
                                    s = ConstructSelectString(DataStruct[i].TableName, DataStruct[0].ID_FieldName, MainID_Value, DBCeConnection, CommandTimeout, tr);

                                }
                                else if ((GetStringValue(DataStruct[i].TableName) == "") && (GetStringValue(DataStruct[i].SQL_SELECT_String) != ""))
                                {
                                    s = DataStruct[i].SQL_SELECT_String;
                                }

                                // The select command has to join the transaction: a command on a
                                // connection with an open transaction is not allowed to run
                                // outside it.
                                DataAdapter[i] = new SqlCeDataAdapter(s, DBCeConnection);
                                DataAdapter[i].SelectCommand.Transaction = tr;
                                DataAdapter[i].Fill(DataTable[i]);
                                DataCommandBuilder[i] = new SqlCeCommandBuilder(DataAdapter[i]);

                                //Перевіряємо чи загружено основну таблицю
                                if ((i == 0) && (UpdateAction == 1) && (DataTable[i].Rows.Count == 0))
                                {
                                    ErrorDescription = "<T>Record ID</T> [" + MainID_Value + "]";
                                    ErrorNumber = 51146;
                                    if (oCeTrans == null)
                                        tr.Rollback();
                                    return false;
                                }
                                // The loaded tables themselves go into the log DataSet. Their XML
                                // is read before synchronisation changes them, so the log holds
                                // the rows as they were in the database. Inserts are left out
                                // because LogInsert already ran.
                                if (MakeLog && UpdateAction != 0)
                                    ds.Tables.Add(DataTable[i]);
                            }
                            else if (DataStruct[i].SaveRecordLog)
                            {
                                if (MakeLog && UpdateAction != 0)
                                    ds.Tables.Add(DataTable[i]);

                            }



                        }
                        if (BeforeUpdateDataBase != null)
                        {
                            BeforeUpdateDataBaseArgs e = new BeforeUpdateDataBaseArgs(false, UpdateAction, DataTable);
                            OnBeforeUpdateDataBase(e);
                            if (e.Cancel)
                            {
                                if (oCeTrans == null)
                                    tr.Rollback();
                                return false;
                            }
                        }
                        //Запис LOG
                        //починаемо з батьківського,
                        if (MakeLog && UpdateAction != 0)
                            LogUpdate(MakeLog, OA_UsersID, ActionSource, DataStruct[0].TableName, MainID_Value, ds.GetXml(), DBCeConnection, tr, null, null, CommandTimeout);

                        //замінюємо вміст таблиці загружений з БД на таблицю, що маэ обновлятись
                        for (int i = 0; i < DataStruct.Length; i++)
                        {
                            if (!DataStruct[i].TableIsNotForUpdate)
                            {
                                SynchronizeTwoDataTable(UpdateAction, WorkingDataTable[i], DataTable[i], DataStruct[i].ID_FieldName);
                            }
                        }
                    }
                }

                //Якщо видаляємо, то беремо дочірні таблички у зворотному порядку - з останьої
                if (UpdateAction == 2)
                    for (int i = DataStruct.Length - 1; i >= 0; i--)
                    {
                        Index = i;
                        if (!DataStruct[i].TableIsNotForUpdate)
                            DataAdapter[i].Update(DataTable[i]);
                    }
                else
                    //якщо не видаляємо, то пишемо дані на сервер
                    for (int i = 0; i < DataStruct.Length; i++)
                    {
                        // Inserts and updates run from the first table to the last, so the main
                        // row exists before its children.
                        Index = i;
                        if (!DataStruct[i].TableIsNotForUpdate)
                        {
                            try
                            {
                                DataAdapter[i].Update(DataTable[i]);
                            }
                            catch (SqlCeException exc)
                            {
                                if (oCeTrans == null)
                                    tr.Rollback();
                                SqlCeErrorCollection errorCollection = exc.Errors;
                                StringBuilder bld = new StringBuilder();
                                ErrorDescription = "";
                                foreach (SqlCeError error in errorCollection)
                                {
                                    ErrorDescription = ErrorDescription + CeAnalizwError(error.NativeError, error.ErrorParameters, DataStruct[Index].TableName, DataTable[Index], DBCeConnection, tr, CommandTimeout) + "[" + error.NativeError + "] " + error.Message;
                                    ErrorNumber = 51109;
                                }
                                // On a failed write, every local load table is cleared and
                                // disposed before returning. This path returns at once and skips
                                // the cleanup at the end of the method.
                                for (int ddd = 0; ddd < DataStruct.Length; ddd++)
                                {
                                    DataTable[ddd].Clear(); DataTable[ddd].Dispose();
                                }
                                return false;
                            }
                            catch (Exception exc)
                            {
                                if (oCeTrans == null)
                                    tr.Rollback();
                                ErrorDescription = exc.Message;
                                ErrorNumber = 51109;
                                for (int ddd = 0; ddd < DataStruct.Length; ddd++)
                                {
                                    DataTable[ddd].Clear(); DataTable[ddd].Dispose();
                                }
                                return false;
                            }
                            // The check runs after each table is written, so the view's COUNT sees
                            // the rows just saved. If any written table fails the check, an own
                            // transaction is rolled back and the whole save is undone.
                            if (!CheckViewPermission(MainID_Value, i, DBCeConnection, tr, CommandTimeout, DataStruct, WorkingDataTable))
                            {
                                if (oCeTrans == null)
                                    tr.Rollback();
                                return false;
                            }
                        }
                    }


                // The commit comes only after every table has been written and checked.
                if (oCeTrans == null)
                    tr.Commit();
            }
            catch (SqlCeException e)
            {
                if (oCeTrans == null)
                    tr.Rollback();
                SqlCeErrorCollection errorCollection = e.Errors;
                StringBuilder bld = new StringBuilder();
                ErrorDescription = "";
                foreach (SqlCeError error in errorCollection)
                {
                    ErrorDescription = ErrorDescription + CeAnalizwError(error.NativeError, error.ErrorParameters, DataStruct[Index].TableName, DataTable[Index], DBCeConnection, tr, CommandTimeout) + "[" + error.NativeError + "] " + error.Message;
                    ErrorNumber = 51109;
                }
                NoError = false;
            }
            catch (Exception e)
            {
                if (oCeTrans == null)
                    tr.Rollback();
                ErrorNumber = 51109;
                ErrorDescription = e.Message;
                NoError = false;
            }
            // Reached on success and after the outer catch blocks. It releases the local load
            // tables only, and the caller's working tables stay as they are.
            for (int i = 0; i < DataStruct.Length; i++)
            {
                DataTable[i].Clear(); DataTable[i].Dispose();
            }
            return NoError;
        }

        /// <summary>
        /// Checks that after saving, every working row of table WorkingDataTableIndex is still
        /// visible through the permission view filtered by PermissionWHERE_String. If no view or
        /// filter is configured, the check passes.
        /// </summary>
        private bool CheckViewPermission(int ID_Value, int WorkingDataTableIndex, SqlCeConnection DBCeConnection,
                                        SqlCeTransaction oCeTrans, int CommandTimeout,
                                        SaveDataToDatabasestruct[] DataStruct, DataTable[] WorkingDataTable)
        {//перевіряємо чи record, що вставляється або оновлюється можна бачить після модифікації
            if ((GetStringValue(DataStruct[WorkingDataTableIndex].ViewForPermission) == "") ||
                (GetStringValue(DataStruct[WorkingDataTableIndex].PermissionWHERE_String) == "")) return true;
            // The view body is read by name from OA_Views, with quotes doubled so the name stays
            // inside the string literal. If no declaration is found, the check passes.
            string ViewDeclaration = GetValue("SELECT [ViewDeclaration] FROM [OA_Views] WHERE [ViewName]=N'" + DataStruct[WorkingDataTableIndex].ViewForPermission.Replace("'", "''") + "'", DBCeConnection, CommandTimeout, oCeTrans);
            if (ViewDeclaration == "") return true;
            // The stored declaration is wrapped as a derived table aliased with the view name, so
            // the filter and the [view].[ID] condition can refer to it.
            string res = GetValue("SELECT COUNT(*) FROM (" + ViewDeclaration + ") AS " + DataStruct[WorkingDataTableIndex].ViewForPermission + " WHERE (" + RemoveWHERE(DataStruct[WorkingDataTableIndex].PermissionWHERE_String.Trim()) +
                ") AND [" + DataStruct[WorkingDataTableIndex].ViewForPermission + "].[" + DataStruct[0].ID_FieldName + "] = " + ID_Value, DBCeConnection, CommandTimeout, oCeTrans);

            // The count must equal the number of working rows. For example, 3 working rows with 3
            // visible ones pass; with 2 visible, the check fails with error 51018.
            if (GetIntValue(res) == WorkingDataTable[WorkingDataTableIndex].Rows.Count)
            {
                return true;
            }
            else
            {
                ConstructInsUpdDelCondition(DataStruct[WorkingDataTableIndex].ViewForPermission, DataStruct[WorkingDataTableIndex].PermissionWHERE_String);
                return false;
            }
        }

        /// <summary>
        /// SQL Server variant of the same check. It queries the view by name directly instead of
        /// expanding a stored declaration, and it passes the filter without trimming it.
        /// </summary>
        private bool CheckViewPermission(int ID_Value, int WorkingDataTableIndex, SqlConnection DBConnection,
                                        SqlTransaction oTrans, int CommandTimeout,
                                        SaveDataToDatabasestruct[] DataStruct, DataTable[] WorkingDataTable)
        {//перевіряємо чи record, що вставляється або оновлюється можна бачить після модифікації

            if ((GetStringValue(DataStruct[WorkingDataTableIndex].ViewForPermission) == "") ||
    (GetStringValue(DataStruct[WorkingDataTableIndex].PermissionWHERE_String) == "")) return true;

            string res = GetValue("SELECT COUNT(*) FROM [" + DataStruct[WorkingDataTableIndex].ViewForPermission + "] WHERE (" + RemoveWHERE(DataStruct[WorkingDataTableIndex].PermissionWHERE_String) +
                ") AND [" + DataStruct[WorkingDataTableIndex].ViewForPermission + "].[" + DataStruct[0].ID_FieldName + "] = " + ID_Value, DBConnection, CommandTimeout, oTrans);

            if (GetIntValue(res) == WorkingDataTable[WorkingDataTableIndex].Rows.Count)
            {
                return true;
            }
            else
            {
                ConstructInsUpdDelCondition(DataStruct[WorkingDataTableIndex].ViewForPermission, DataStruct[WorkingDataTableIndex].PermissionWHERE_String);
                return false;
            }
        }

        /// <summary>
        /// Sets error 51018 with the view name and the raw filter text, so the user can see which
        /// condition refused the action.
        /// </summary>
        private void ConstructInsUpdDelCondition(string ViewName, string FilterCondition)
        {//формуємо помилку, що дія заборонена умовами запиту
            ErrorDescription = "<T>Action denied for view</T> [" + ViewName + "]\n" +
                "<T>Action condition:</T>" + FilterCondition;
            ErrorNumber = 51018;
        }

        /// <summary>
        /// Turns one SQL CE error into readable text for three native numbers and returns an empty
        /// string for any other. Each case queries the schema views inside the given transaction.
        /// If that query fails, the text built so far is returned with a line break.
        /// </summary>
        private string CeAnalizwError(int NativeError, string[] ErrorParameters, string Tablename, DataTable SourcrDatatable, SqlCeConnection DBCeConnection, SqlCeTransaction tr, int CommandTimeout)
        {
            string s = "";
            switch (NativeError)
            {
                // The case text says a relation to another table exists. ErrorParameters[0] is
                // read as the constraint name and looked up in the referential constraints, and
                // each referencing table is then listed.
                case 25025:
                    {
                        s = "<T>Exist relation to another table.</T>";
                        try
                        {
                            using (DataTable FKDatatable = new DataTable())
                            {
                                SqlCeDataAdapter FKDataAdapter = new SqlCeDataAdapter("SELECT C.CONSTRAINT_NAME ,PK.TABLE_NAME AS PK_TABLE_NAME , PK.COLUMN_NAME AS PK_COLUMN_NAME , FK.TABLE_NAME AS FK_TABLE_NAME , FK.COLUMN_NAME AS FK_COLUMN_NAME  FROM  Information_Schema.REFERENTIAL_CONSTRAINTS C  JOIN Information_Schema.KEY_COLUMN_USAGE PK  ON PK.CONSTRAINT_NAME = C.UNIQUE_CONSTRAINT_NAME  JOIN Information_Schema.KEY_COLUMN_USAGE FK  ON FK.CONSTRAINT_NAME = C.CONSTRAINT_NAME WHERE C.CONSTRAINT_NAME = @ConstraintName",
                                DBCeConnection);
                                FKDataAdapter.SelectCommand.Parameters.AddWithValue("@ConstraintName", ErrorParameters[0].Trim());
                                FKDataAdapter.SelectCommand.Transaction = tr;
                                FKDataAdapter.Fill((DataTable)FKDatatable);
                                s = s + CECheckRelations(FKDatatable);
                                s = s + "\r\n\r\n";
                            }

                        }
                        catch
                        {
                            return s + "\r\n";
                        }
                        break;
                    }
                // The case text says a duplicate value was rejected. ErrorParameters[0] and [1]
                // are read as the table and index name. The index columns are listed with their
                // values from the first row of SourcrDatatable only.
                case 25016:
                    {
                        s = "<T>A duplicate value cannot be inserted.</T>";
                        try
                        {
                            using (DataTable KeyColusmnDatatable = new DataTable())
                            {


                                SqlCeDataAdapter KeyColusmnDataAdapter = new SqlCeDataAdapter("SELECT * FROM INFORMATION_SCHEMA.INDEXES "
                                + " WHERE PRIMARY_KEY = 'FALSE' AND TABLE_NAME = @TableName"
                                + " AND INDEX_NAME=@IndexName "
                                + " ORDER BY INDEX_NAME,ORDINAL_POSITION ",
                                DBCeConnection);
                                KeyColusmnDataAdapter.SelectCommand.Parameters.AddWithValue("@TableName", ErrorParameters[0].Trim());
                                KeyColusmnDataAdapter.SelectCommand.Parameters.AddWithValue("@IndexName", ErrorParameters[1].Trim());
                                KeyColusmnDataAdapter.SelectCommand.Transaction = tr;
                                KeyColusmnDataAdapter.Fill((DataTable)KeyColusmnDatatable);
                                for (int i = 0; i < KeyColusmnDatatable.Rows.Count; i++)
                                {
                                    s = s + "\r\n" + "[<T>" + KeyColusmnDatatable.Rows[i]["COLUMN_NAME"].ToString() + "</T>]" + " = [" + SourcrDatatable.Rows[0][KeyColusmnDatatable.Rows[i]["COLUMN_NAME"].ToString()].ToString() + "]";
                                }
                                s = s + "\r\n\r\n";
                            }

                        }
                        catch
                        {
                            return s + "\r\n";
                        }
                        break;
                    }
                // The case text says a field value could not be assigned. Every text, nchar and
                // nvarchar column of the table is checked against its maximum length in the source
                // rows. The check is skipped when no source table is given.
                case 25920:
                    s = "<T>Error in field value assigning.</T>";
                    try
                    {
                        using (DataTable tb = new DataTable())
                        {
                            SqlCeDataAdapter da = new SqlCeDataAdapter("SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @TableName",
                                DBCeConnection);
                            da.SelectCommand.Parameters.AddWithValue("@TableName", Tablename.Trim());
                            da.SelectCommand.Transaction = tr;
                            da.Fill(tb);
                            foreach (DataRow ww in tb.Rows)
                            {
                                switch (ww["DATA_TYPE"].ToString())
                                {
                                    case "text":
                                    case "nchar":
                                    case "nvarchar":
                                        if (SourcrDatatable != null)
                                            s = s + CECheckFieldLength(SourcrDatatable, ww["COLUMN_NAME"].ToString(), int.Parse(ww["CHARACTER_MAXIMUM_LENGTH"].ToString()));
                                        break;
                                }
                            }
                        }
                    }
                    catch
                    {
                        return s;
                    }
                    s = s + "\r\n";
                    break;
            }
            return s;
        }

        /// <summary>
        /// Reports each row whose value for the field, as text, is longer than FieldMaxlength. With
        /// a maximum of 10 and a 12-character value, a block with both lengths and the value is
        /// added. Rows within the limit add nothing.
        /// </summary>
        private string CECheckFieldLength(DataTable SourcrDatatable, string fieldName, int FieldMaxlength)
        {
            string s = "";
            foreach (DataRow qrr7 in SourcrDatatable.Rows)
            {
                if (qrr7[fieldName].ToString().Length > FieldMaxlength)
                {
                    s = s + "\r\n<T>Field</T> [<T>" + fieldName + "</T>]\r\n<T>Maximum length</T>[" + FieldMaxlength + "]" +
                    "\r\n<T>Actual length</T>[" + qrr7[fieldName].ToString().Length.ToString() + "]" +
                    "\r\n<T>Value</T> [" + qrr7[fieldName].ToString() + "]" +
                    "\r\n<T>Decrease count of symbols in value or increase length of filed in database.</T>";

                }

            }
            return s;
        }
        /// <summary>
        /// Adds one line per referencing table from the constraint query. An empty result gives an
        /// empty string.
        /// </summary>
        private string CECheckRelations(DataTable FKDatatable)
        {
            string s = "";
            foreach (DataRow SubRows2 in FKDatatable.Rows)
            {
                s = s + "\r\n<T>Related table</T> [<T>" + SubRows2["FK_TABLE_NAME"] + "</T>]";

            }
            return s;
        }

        /// <summary>
        /// Picks the save path from the connections. An open SQL CE connection is used first, then
        /// an open SQL Server one. If neither is open, false is returned without setting any error
        /// property.
        /// </summary>
        public bool SaveDataToDatabase(SaveDataToDatabasestruct[] DataStruct, DataTable[] WorkingDataTable, SqlCeConnection DBCeConnection, SqlCeTransaction oCeTrans, SqlConnection DBConnection, SqlTransaction oTrans, int CommandTimeout, bool pMakeLog, int OA_UsersID, string ActionSource)
        {
            if (DBCeConnection != null && (DBCeConnection.State == ConnectionState.Open))
            {
                return SaveDataToDatabase(DBCeConnection, oCeTrans, CommandTimeout, DataStruct, WorkingDataTable, pMakeLog, OA_UsersID, ActionSource);
            }
            else if (DBConnection != null && DBConnection.State == ConnectionState.Open)
            {
                return SaveDataToDatabase(DBConnection, oTrans, CommandTimeout, DataStruct, WorkingDataTable, pMakeLog, OA_UsersID, ActionSource); ;
            }
            else
            {
                return false;
            }
        }

    }
}
