using System;
using System.Collections.Generic;
using System.Data;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// ФУНКЦИЯ ОБНОВЛЕНИЯ - ДОБАВЛЕНИЕ/УДАЛЕНИЕ ПОЛЯ ИЗ ПРЕДСТАВЛЕНИЯ
        /// Функция выполняет следующие действия:
        /// 1.Добавляет\удаляет поле в таблице OA_ViewFields
        /// </summary>
        private bool Upgrade_AddRemoveViewFields(string ViewName, string Caption, string Description, string Field, string GUID, bool IsAttachedDocument = false, bool IsAutoIncrement = false, bool IsCustom = false, bool IsPicture = false, string RelatedField = "", string RelatedTable = "", string RelatedView = "", string RelationCriteria = "", bool ShowCheckBox = false, string ParentName = "", int FieldUpdateType = 0, bool FieldWithImage = false, bool Hide = false, bool AddRemove = true, string pFilterXML = "-1")
        {
            // Shows progress in the status bar before the lookups below.
            MyORIS_Interface.SetStatusBarLabel("AddRemoveViewFields: " + ViewName + " " + Caption);
            // ViewID 0 means no OA_Views row has this name; the method then returns false before
            // touching any field or view state.
            int ViewID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT OA_ViewsID FROM [OA_Views] WHERE ViewName = N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            if (ViewID == 0) return false;
            // PrepareTables loads the view's field and name data (FieldDescription, DBViewNames).
            // Nothing below runs if that load fails.
            if (!PrepareTables(ViewID, ActiveDatabase)) return false;

            // если передается новый фильтр - устанавливаем его для всех запросов (для целей добавления итоговых значений в dgv контроле)
            if (pFilterXML != "-1")
                FilterXML = pFilterXML;
            // иначе используем заполненный ранее фильтр взятый из таблицы и общий для всех запросов 
            else
                FilterXML = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("SELECT [Filter] FROM [OA_Views] WHERE ViewName = N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            // The WHERE text is rebuilt from whichever filter was chosen above, so a passed filter
            // also replaces the stored one when SaveViewInfo runs.
            SQL_WHERESring = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

            // находим Id родительского поля
            int ParentID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT [ID] FROM [OA_ViewFields] WHERE OA_ViewsID = " + ViewID + " AND Description = N'" + ParentName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            // Level is one deeper than the parent's, e.g. a parent at Level 1 gives 2. With no
            // parent found (ParentID 0), the field is top level, Level 0.
            int Level = ParentID == 0 ? 0 : MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT [Level] FROM [OA_ViewFields] WHERE OA_ViewsID = " + ViewID + " AND Description = N'" + ParentName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans)) + 1;

            // если операция добавления поля и такое поле уже есть в базе - ничего не делаем
            if (!(AddRemove && ViewFieldExists(ViewName, Description, ActiveDatabase)))
            {
                // если собственно добавляем поле в запрос
                if (AddRemove)
                {
                    DataRow dr = FieldDescription.NewRow();
                    dr["Caption"] = Caption;
                    dr["Description"] = Description;
                    dr["Field"] = Field;
                    dr["GUID"] = GUID;
                    // The new ID is one more than the largest ID already in FieldDescription, e.g.
                    // IDs 1, 4 and 7 give 8. Select()[0] assumes the table holds at least one row,
                    // which every view created by Upgrade_AddRemoveViews has (its key field).
                    dr["ID"] = MyORIS_Tools.GetIntValue(FieldDescription.Select("", "ID DESC")[0]["ID"].ToString()) + 1;
                    dr["IsAttachedDocument"] = IsAttachedDocument;
                    dr["IsAutoIncrement"] = IsAutoIncrement;
                    dr["IsCustom"] = IsCustom;
                    dr["IsPicture"] = IsPicture;
                    dr["OA_ViewsID"] = ViewID;
                    dr["RelatedField"] = RelatedField;
                    dr["RelatedTable"] = RelatedTable;
                    dr["RelatedView"] = RelatedView;
                    dr["RelationCriteria"] = RelationCriteria;
                    // SequenceNumber is also max + 1, so the new field goes last until
                    // CorrectViewFieldsSequenceNumber renumbers the list below.
                    dr["SequenceNumber"] = MyORIS_Tools.GetIntValue(FieldDescription.Select("", "SequenceNumber DESC")[0]["SequenceNumber"].ToString()) + 1;
                    dr["ShowCheckBox"] = ShowCheckBox;
                    dr["ParentID"] = ParentID;
                    // -1 means "not given": the column is left unset on the new row rather than
                    // being written as -1.
                    if (FieldUpdateType != -1) dr["FieldUpdateType"] = FieldUpdateType;
                    dr["FieldWithImage"] = FieldWithImage;
                    dr["Level"] = Level;
                    dr["Hide"] = Hide;

                    FieldDescription.Rows.Add(dr);
                }
                // иначе удаляем поле из запроса
                else
                {
                    // Removal matches on Description only and removes the first match. If there is
                    // no match, nothing needs saving and the call reports success.
                    if (FieldDescription.Select("Description = '" + Description + "'").Length != 0)
                        FieldDescription.Rows.Remove(FieldDescription.Select("Description = '" + Description + "'")[0]);
                    else return true;
                }
                // This runs only when a row was actually added or removed. When the field already
                // exists, the table is left as it is, but the view is still saved and rebuilt
                // below.
                CorrectViewFieldsSequenceNumber();
            }

            // The view's table name and first field are taken after the edit. Row 0 is assumed to
            // exist here as well.
            string FieldsNames = FieldDescription.Rows[0]["Field"].ToString();
            string TableName = DBViewNames.Select("OA_ViewsID = '" + ViewID + "'")[0]["TableName"].ToString();

            // AllowManualChange and ViewDeclaration are read from InitDatabase, not
            // ActiveDatabase. A view marked for manual change there keeps the declaration stored
            // there, and no SQL is generated for it.
            bool AllowManualChange = MyORIS_Tools.GetBooleanValue(MyORIS_Tools.GetValue("[AllowManualChange]", "[OA_Views]", "ViewName='" + ViewName + "'", InitDatabase.DBCeConnection, InitDatabase.DBConnection, InitDatabase.CommandTimeout, InitDatabase.oCeTrans, InitDatabase.oTrans));
            SQLViewDeclaration = "";
            if (AllowManualChange)
                SQLViewDeclaration = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("[ViewDeclaration]", "[OA_Views]", "ViewName='" + ViewName + "'", InitDatabase.DBCeConnection, InitDatabase.DBConnection, InitDatabase.CommandTimeout, InitDatabase.oCeTrans, InitDatabase.oTrans));

            // собственно сохраняем информацию об изменении запроса в базу
            if (ActiveDatabase.isDBCompactEdition)
            {
                // The WHERE clause is appended with its own "WHERE " keyword unless it already
                // starts with one.
                if (!(AllowManualChange) && SQLViewDeclaration == "")
                    SQLViewDeclaration = MyORIS_Tools.ConstructSQLForView(TableName, FieldsNames, FieldDescription, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, "") +
                                         (SQL_WHERESring == "" ? "" : ((SQL_WHERESring.Trim().ToUpper().StartsWith("WHERE ", StringComparison.Ordinal) ? "\n " : "\n WHERE ") + SQL_WHERESring));

                // сохраняем информацию о представлении
                SaveViewInfo(FilterXML);

                // записываем новую информацию о поле в базу
                if (!MyORIS_Tools.SaveOneToManyDataToDatabase(1, ref ViewID, ParentID, "", ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, 0, MySaveDataToDatabase, WorkingDataTable, false, ActiveDatabase.OA_UsersID, this.GetType().Name))
                {
                    // The failure is recorded with the helper's error details and the current
                    // assembly name before returning.
                    ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Upgrade_AddRemoveViewFields");
                    return false;
                }
            }
            else
            {
                // This is the same declaration building as in the compact branch, using the full
                // SQL Server connection.
                if (!(AllowManualChange) && SQLViewDeclaration == "")
                    SQLViewDeclaration = MyORIS_Tools.ConstructSQLForView(TableName, FieldsNames, FieldDescription, ActiveDatabase.DBConnection, 0, ActiveDatabase.oTrans, "") +
                                         (SQL_WHERESring == "" ? "" : ((SQL_WHERESring.Trim().ToUpper().StartsWith("WHERE ", StringComparison.Ordinal) ? "\n " : "\n WHERE ") + SQL_WHERESring));

                // сохраняем информацию о представлении
                SaveViewInfo(FilterXML);

                // записываем новую информацию о поле в базу
                if (!MyORIS_Tools.SaveOneToManyDataToDatabase(1, ref ViewID, ParentID, "", ActiveDatabase.DBConnection, ActiveDatabase.oTrans, 0, MySaveDataToDatabase, WorkingDataTable, false, ActiveDatabase.OA_UsersID, this.GetType().Name))
                {
                    ActiveDatabase.ErrorAdd(MyORIS_Tools.ErrorNumber, "Error!", MyORIS_Tools.ErrorDescription, MyORIS_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "Upgrade_AddRemoveViewFields");
                    return false;
                }

                // пересоздаем представление (если существует - дропаем и заново создаем)
                MyORIS_Tools.RunSQLCommand("IF EXISTS (SELECT TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS WHERE TABLE_NAME = '" + ViewName + "') DROP VIEW [" + ViewName + "]", ActiveDatabase.DBConnection, 0, false, ActiveDatabase.oTrans);
                if (!ErrorAnalizer(ActiveDatabase)) return false;
                // Newlines are replaced with spaces so the whole declaration is sent as one line
                // of SQL.
                MyORIS_Tools.RunSQLCommand("CREATE VIEW " + ViewName + " AS " + SQLViewDeclaration.Replace("\n", " "), ActiveDatabase.DBConnection, 0, false, ActiveDatabase.oTrans);
                // A view that fails to build is queued for a final update, yet the method still
                // returns true.
                if (!ErrorAnalizer(ActiveDatabase)) SaveViewNamesForFinalUpdate(ViewName, true);
            }
            return true;
        }

        /// <summary>
        /// ФУНКЦИЯ ОБНОВЛЕНИЯ - ДОБАВЛЕНИЕ/УДАЛЕНИЕ ПРЕДСТАВЛЕНИЙ (VIEWS) В ТАБЛИЦЕ OA_VIEWS
        /// Функция выполняет следующие действия:
        /// 1.Добавляет/удаляет запись в таблице OA_VIEWS с соответствующими данными
        /// 2.При добавлении представления - добавляет к нему поле 1-го уровня по первичному ключу (ID)
        /// 3.При добавлении представления - в случае, если это не компактная БД - созадет само представление
        /// 4.При удалении представления - удаляет все зависимости и само представление
        /// 5.При обнаружении ошибок - фиксирует их в таблице ошибок и возвращает false
        /// 6.При отсутствии ошибок - возвращает true
        /// </summary>
        private bool Upgrade_AddRemoveViews(string ViewName, string TableName, string Description, bool AddRemove, string DLLName = "JaldaDor")
        {
            // если представление уже существует
            if (ViewExists(ViewName, ActiveDatabase))
            {
                // если нам нужно его удалить
                if (!AddRemove)
                {
                    // получаем id представления
                    string ViewID = MyORIS_Tools.GetValue("SELECT OA_ViewsID FROM [OA_Views] WHERE ViewName = N'" + ViewName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                    // удаляем его поля из базы
                    MyORIS_Tools.RunSQLCommand("DELETE [OA_ViewFields] WHERE [OA_ViewsID] = " + ViewID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (!ErrorAnalizer(ActiveDatabase)) return false;

                    // удаляем настройки представления из базы
                    MyORIS_Tools.RunSQLCommand("DELETE [OA_Views] WHERE [OA_ViewsID] = " + ViewID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (!ErrorAnalizer(ActiveDatabase)) return false;

                    // если это не компактная база данных - удаляем представление
                    if (!ActiveDatabase.isDBCompactEdition)
                    {
                        MyORIS_Tools.RunSQLCommand("DROP VIEW " + ViewName, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                        if (!ErrorAnalizer(ActiveDatabase)) return false;
                    }
                }
            }
            // в противном случае - если представления еще не существует и нам надо его добавить
            else if (AddRemove)
            {
                // записываем настройки нового представления в базу
                MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_Views] (TableName,ViewName,Description,ViewDeclaration,AllowManualChange,DLL,ParentID,IsDefault)  VALUES (N'" + TableName + "',N'" + ViewName + "',N'" + Description + "','SELECT [" + TableName + "ID] FROM [" + TableName + "]','False',N'" + DLLName + "',0,'True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // Each step stops at the first database error, so a failed INSERT never leaves an
                // OA_ViewFields row pointing at an unknown view.
                if (!ErrorAnalizer(ActiveDatabase)) return false;
                // получаем индекс последней записи
                string ViewID = MyORIS_Tools.GetValue("SELECT MAX (OA_ViewsID) FROM [OA_Views]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                // записываем в таблицу полей первое поле (собственно из первичного ключа)
                MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_ViewFields] (Description,Field,ID,IsAutoIncrement,OA_ViewsID,SequenceNumber,ParentID)  VALUES (N'" + TableName + "ID',N'" + TableName + "ID',1,'True'," + ViewID + ",0,0)", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (!ErrorAnalizer(ActiveDatabase)) return false;

                // если это не компактная база данных создаем представление в базе
                if (!ActiveDatabase.isDBCompactEdition)
                {
                    // The SQL view starts with only the key column, matching the ViewDeclaration
                    // stored in the INSERT above. Compact databases keep the definition only as
                    // data.
                    MyORIS_Tools.RunSQLCommand("CREATE VIEW [" + ViewName + "] AS SELECT [" + TableName + "ID] FROM [" + TableName + "]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (!ErrorAnalizer(ActiveDatabase)) return false;
                }
            }
            // An add for a view that exists, or a remove for one that doesn't, does nothing and
            // counts as success, so the upgrade can be rerun.
            return true;
        }

        /// <summary>
        /// ФУНКЦИЯ ОБНОВЛЕНИЯ - УДАЛЕНИЕ/ДОБАВЛЕНИЕ ВНЕШНЕГО КЛЮЧА в таблицу
        /// </summary>
        private bool Upgrade_AddRemoveReference(string TableName, string ReferenceName, string RelatedColumn, string RelatedTable, bool AddRemove = true)
        {
            MyORIS_Interface.SetStatusBarLabel("AddRemoveReference: " + TableName + " " + ReferenceName);
            // если внешний ключ уже существует
            if (ReferencedExists(TableName, ReferenceName, ActiveDatabase))
            {
                // и нам нужно его удлаить
                if (!AddRemove)
                {
                    // выполняем команду по удалению данного ключа
                    MyORIS_Tools.RunSQLCommand("ALTER TABLE [" + TableName + "] DROP CONSTRAINT [" + ReferenceName + "] ", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    // Drop and add run only when the current state differs from the target, which
                    // keeps repeated upgrades harmless.
                    if (!ErrorAnalizer(ActiveDatabase)) return false;
                }
            }
            // в противном случае если внешнего ключа еще не существует
            else if (AddRemove)
            {
                // и нам нужно его добавить
                // выполняем команду по добавлению внешнего ключа
                MyORIS_Tools.RunSQLCommand("ALTER TABLE [" + TableName + "] ADD CONSTRAINT [" + ReferenceName + "] FOREIGN KEY([" + RelatedColumn + "]) REFERENCES [" + RelatedTable + "] ", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // No referenced column is named, so the key points at RelatedTable's primary key.
                if (!ErrorAnalizer(ActiveDatabase)) return false;
            }
            return true;
        }

        /// <summary>
        /// проверка существует ли внешний ключ в таблице
        /// </summary>
        private bool ReferencedExists(string TableName, string ReferenceName, OA_BusinessObject.DataBase DB)
        {
            int Count = 0;
            // Compact edition has no sys catalog views, so the check goes through
            // Information_Schema instead. Both queries count join rows, and any count above zero
            // means the key exists.
            if (DB.isDBCompactEdition)
                Count = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT COUNT(*) FROM " +
                                                 " Information_Schema.REFERENTIAL_CONSTRAINTS C " +
                                                 " JOIN Information_Schema.KEY_COLUMN_USAGE PK " +
                                                 " ON PK.CONSTRAINT_NAME = C.UNIQUE_CONSTRAINT_NAME " +
                                                 " JOIN Information_Schema.KEY_COLUMN_USAGE FK " +
                                                 " ON FK.CONSTRAINT_NAME = C.CONSTRAINT_NAME" +
                                                 " WHERE CONSTRAINT_TABLE_NAME = '" + TableName.Trim() + "' AND C.CONSTRAINT_NAME='" + ReferenceName + "'", DB.DBCeConnection, DB.DBConnection, DB.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            else
                Count = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT COUNT(*) FROM " +
                                                 " sys.foreign_keys AS f " +
                                                 "INNER JOIN sys.foreign_key_columns AS fc ON f.OBJECT_ID = fc.constraint_object_id " +
                                                 "WHERE OBJECT_NAME(f.parent_object_id)='" + TableName.Trim() + "' AND f.name='" + ReferenceName + "'", DB.DBCeConnection, DB.DBConnection, DB.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));

            // A composite key yields one row per column, which is why the test is "not zero"
            // rather than "one".
            if (Count != 0)
                return true;

            return false;
        }

        /// <summary>
        /// ФУНКЦИЯ ОБНОВЛЕНИЯ - УДАЛЕНИЕ/ДОБАВЛЕНИЕ ИНДЕКСА В ТАБЛИЦЕ
        /// </summary>
        private bool Upgrade_AddRemoveIndexes(string TableName, string IndexName, string Columns, bool IsUnique = false, bool AddRemove = true)
        {
            // если индекс существует
            if (IndexExists(TableName, IndexName, ActiveDatabase))
            {
                // и нам нужно его удалить
                if (!AddRemove)
                {
                    // выполняем команду удаления индекса
                    MyORIS_Tools.RunSQLCommand("DROP INDEX [" + TableName + "].[" + IndexName + "] ", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    // The DROP INDEX table.index syntax is accepted by both editions.
                    if (!ErrorAnalizer(ActiveDatabase)) return false;
                }
            }
            // в противном случае если индекса не существует и его нужно создать
            else if (AddRemove)
            {
                // выполняем команду создания индекса
                MyORIS_Tools.RunSQLCommand("CREATE " + (IsUnique ? "UNIQUE" : "") + " INDEX [" + IndexName + "] ON [" + TableName + "] (" + Columns + ")", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (!ErrorAnalizer(ActiveDatabase)) return false;
            }

            return true;
        }

        /// <summary>
        /// ФУНКЦИЯ ОБНОВЛЕНИЯ - ИЗМЕНЕНИЕ ТИПА ПОЛЯ В ТАБЛИЦЕ
        /// </summary>
        private bool Upgrade_EditFieldType(string TableName, string ColumnName, string NewColumnType, bool ColumnAllowNulls, string ColumnDefault)
        {
            // если таблица содержит данное поле - то продолжаем, в противном случае - считаем что обновление уже было успешно выполнено и изменения (если это требуется) уже внесены
            if (TableFieldExists(TableName, ColumnName, ActiveDatabase))
            {
                // выполняем команду по изменению поля
                MyORIS_Tools.RunSQLCommand("ALTER TABLE [" + TableName + "] ALTER COLUMN [" + ColumnName + "] " + NewColumnType + (ColumnAllowNulls ? " NULL" : " NOT NULL"), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                // если у нового поля есть значение по умолчанию - нужно добавить такое значение с системе
                if (ColumnDefault != "")
                    MyORIS_Tools.RunSQLCommand("ALTER TABLE [" + TableName + "] ADD CONSTRAINT [DF_" + TableName + "_" + ColumnName + "] DEFAULT " + ColumnDefault + " FOR [" + ColumnName + "]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
            return true;
        }

        /// <summary>
        /// ФУНКЦИЯ ОБНОВЛЕНИЯ - ИЗМЕНЕНИЕ НАИМЕНОВАНИЯ ПОЛЯ В ТАБЛИЦЕ
        /// </summary>
        private bool Upgrade_EditFieldName(string TableName, string OldColumnName, string NewColumnName, string NewColumnType, string NewColumnAllowNulls, string NewColumnDefault)
        {
            // если таблица содержит данное поле - то продолжаем, в противном случае - считаем что обновление уже было успешно выполнено и изменения (если это требуется) уже внесены
            if (TableFieldExists(TableName, OldColumnName, ActiveDatabase))
            {
                // если это компактная база данных - то добавляем новое поле, перемещаем в него данные из старого и удаляем старое поле
                if (ActiveDatabase.isDBCompactEdition)
                {
                    // Compact edition offers no column rename, so the rename is done as add, copy,
                    // drop. The copy must run before the drop, or the data is lost.
                    if (!Upgrade_AddRemoveTableFields(TableName, NewColumnName, NewColumnType, NewColumnAllowNulls, NewColumnDefault)) return false;
                    MyORIS_Tools.RunSQLCommand("UPDATE [" + TableName + "] SET [" + NewColumnName + "] = [" + OldColumnName + "]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (!ErrorAnalizer(ActiveDatabase)) return false;
                    // Add=false, Remove=true drops the old column. The empty type, null and
                    // default strings go unused on that path.
                    if (!Upgrade_AddRemoveTableFields(TableName, OldColumnName, "", "", "", false, true)) return false;
                }
                else
                {
                    // в противном случае - выполняем команду по переинемнованию поля
                    MyORIS_Tools.RunSQLCommand("sp_rename [" + TableName + "." + OldColumnName + "], [" + NewColumnName + "], 'COLUMN'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (!ErrorAnalizer(ActiveDatabase)) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// ФУНКЦИЯ ОБНОВЛЕНИЯ - ДОБАВЛЕНИЕ/ИЗМЕНЕНИЕ/УДАЛЕНИЕ ПОЛЯ В ТАБЛИЦЕ
        /// </summary>
        private bool Upgrade_AddRemoveTableFields(string TableName, string ColumnName, string ColumnTypeAndLength, string ColumnAllowNulls, string ColumnDefault, bool Add = true, bool Remove = false)
        {
            // If the column exists and Remove is false, it is altered to the given type and null
            // setting, whatever Add says. The default applies only when the column is added.
            MyORIS_Interface.SetStatusBarLabel("AddRemoveTableFields: " + TableName + " " + ColumnName);
            // если таблица содержит данное поле
            if (TableFieldExists(TableName, ColumnName, ActiveDatabase))
            {
                // если нужно его удалить
                if (Remove) // == true
                {
                    // выполняем команду по удалению поля
                    MyORIS_Tools.RunSQLCommand("ALTER TABLE [" + TableName + "] DROP COLUMN [" + ColumnName + "]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
                // если нужно изменить
                else
                {
                    // выполняем команду по изменению поля
                    MyORIS_Tools.RunSQLCommand("ALTER TABLE [" + TableName + "] ALTER COLUMN [" + ColumnName + "] " + ColumnTypeAndLength + " " + (ColumnAllowNulls.ToLower() == "true" ? "NULL" : "NOT NULL"), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
            }
            // в противном случае если таблица не содержит данное поле
            else if (!Remove)
            {
                // выполняем команду по добавлению поля
                MyORIS_Tools.RunSQLCommand("ALTER TABLE [" + TableName + "] ADD [" + ColumnName + "] " + ColumnTypeAndLength + (ColumnDefault == "" ? " " : " DEFAULT " + ColumnDefault + " ") + (ColumnAllowNulls.ToLower() == "true" ? "NULL" : "NOT NULL"), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
            // если в процессе выполнения вышеуказанных команд обнаружены ошибки
            if (!ErrorAnalizer(ActiveDatabase)) return false;

            return true;
        }

        /// <summary>
        /// ФУНКЦИЯ ОБНОВЛЕНИЯ - УДАЛЕНИЕ/ДОБАВЛЕНИЕ ТАБЛИЦЫ В БАЗЕ ДАННЫХ
        /// общая структура данной функции: 
        /// 1.проверяем существует ли таблица которую мы пытаемся удалить
        /// 1.1 если таблица выбранная таблица существует и мы должны ее удалить то удаляем ее
        /// 1.2в противном случае, если таблицы не существует, а обновление предполагает добавление таблицы, то мы добавляем ее
        /// </summary>
        private bool Upgrade_AddRemoveTables(string TableName, bool Add = true, bool Remove = false, bool AddAutoincrementfield = true)
        {
            // проверяем существует ли таблица указанная в строке TableName
            if (TableExists(TableName, ActiveDatabase))
            {
                // если нужно ее удалить
                if (Remove) // == true
                {
                    // выполняем TSQL команду по удалению таблицы
                    MyORIS_Tools.RunSQLCommand("DROP TABLE " + TableName, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    // The DROP runs only when Remove is set. An existing table with Remove unset
                    // is left unchanged.
                    if (!ErrorAnalizer(ActiveDatabase)) return false;
                }
            }
            // в противном случае - если таблица не существует
            else if (Add)
            {
                // This local FieldDescription hides the class field of the same name used by the
                // view methods.
                DataTable FieldDescription = new DataTable();

                // создаем временную структура для хранения данных о структуре новой таблицы
                MyMelroRo_Tools.CreateTableForFieldDescr(ref FieldDescription);
                // добавляем первое поле - служебный идентификатор в таблице 
                if (AddAutoincrementfield)
                    FieldDescription.Rows.Add(new object[] { TableName + "ID", "int", 0, 0, false, true });
                // иначе добавляем временное поле
                else
                    FieldDescription.Rows.Add(new object[] { "TMP", "int", 0, 0, false, false });

                // создаем таблицу
                if (ActiveDatabase.isDBCompactEdition)
                {
                    if (!CreateCeDBTable(TableName, FieldDescription, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans)) return false;
                }
                else
                {
                    if (!MyMelroRo_Tools.CreateDBTable(TableName, FieldDescription, ActiveDatabase.DBConnection, ActiveDatabase.oTrans)) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// функция создания таблиц в compact sql server
        /// </summary>
        private bool CreateCeDBTable(string TableName, DataTable FieldDescription, System.Data.SqlServerCe.SqlCeConnection DBCeConnection, System.Data.SqlServerCe.SqlCeTransaction Trans)
        {
            // Создание запроса для создания таблицы
            string SQL = "CREATE TABLE [" + TableName + "]";
            // With no rows, the statement has no column list and the engine rejects it, so false
            // is returned.
            if (FieldDescription.Rows.Count != 0)
            {
                SQL += "(";
                for (int i = 0; i < FieldDescription.Rows.Count; i++)
                {
                    if (i > 0)
                        SQL += ",";

                    SQL += AddCeColumnDescription(i, true, FieldDescription);
                }
                SQL += ")";
            }
            // собственно, выполнение запроса
            if (!RunSQLCeCommand(SQL, DBCeConnection)) return false;

            // таблица успешно создана
            return true;
        }

        /// <summary>
        /// функция добавления описания колонки в compact sql server
        /// </summary>
        private string AddCeColumnDescription(int index, bool IsCreate, DataTable FieldDescription)
        {
            string SQL = "";
            // собственно название поля
            SQL += "[" + FieldDescription.Rows[index]["Column name"] + "] ";
            // тип поля
            SQL += "[" + FieldDescription.Rows[index]["Data type"] + "] ";

            // если это поле является первичным ключом - то делаем его автоинкрементным
            if (bool.Parse(GetFieldValue(index, "Primary key", true, FieldDescription)))
            {
                // Any primary-key column becomes an identity starting at 1, step 1, and length,
                // null and default settings are ignored for it.
                SQL += " IDENTITY(1,1) PRIMARY KEY";
            }
            // в противном случае - пишем обычные параметры
            else
            {
                // если размерность поля не 0 - то есть имеет смысл задавать размерность
                if (int.Parse(GetFieldValue(index, "Length", false, FieldDescription)) > 0)
                {
                    SQL += "(" + FieldDescription.Rows[index]["Length"];
                    // если масштаб поля не 0 - то есть имеет смысл задавать размерность
                    if (int.Parse(GetFieldValue(index, "Scale", false, FieldDescription)) > 0)
                    {
                        SQL += "," + FieldDescription.Rows[index]["Scale"];
                    }
                    SQL += ")";
                }
                // связанные с возможностью наличия незаполенных полей (NULL) параметры
                if (bool.Parse(GetFieldValue(index, "Allow null", true, FieldDescription)))
                {
                    SQL += " NULL";
                }
                else
                {
                    SQL += " NOT NULL";
                }

                // Defaults are added only when creating a table, because for a column change the
                // same text would be invalid.
                if (IsCreate)
                {
                    if (FieldDescription.Rows[index]["Default value"].ToString() != "") SQL += " DEFAULT " + FieldDescription.Rows[index]["Default value"].ToString();
                }
            }

            return SQL;
        }

        /// <summary>
        /// функция запуска TSQL команд для базы compact sql server
        /// </summary>
        private bool RunSQLCeCommand(string CommandText, System.Data.SqlServerCe.SqlCeConnection DBCeConnection)
        {
            // Any exception ends in false with no error recorded, so the caller cannot tell why.
            try
            {
                System.Data.SqlServerCe.SqlCeCommand ceCommand = new System.Data.SqlServerCe.SqlCeCommand(CommandText, DBCeConnection);
                // The transaction comes from ActiveDatabase, whatever connection is passed in. The
                // two must belong together.
                ceCommand.Transaction = ActiveDatabase.oCeTrans;
                ceCommand.ExecuteNonQuery();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// получение значения поля из таблицы описания полей
        /// </summary>
        private string GetFieldValue(int index, string fieldName, bool IsBoolean, DataTable FieldDescription)
        {
            if (IsBoolean)
            {
                // An empty cell reads as false. Any text that is not a bool throws.
                if (FieldDescription.Rows[index][fieldName].ToString() != "" && (bool.Parse(FieldDescription.Rows[index][fieldName].ToString()) == true))
                    return "true";
                else
                    return "false";

            }
            else
            {
                // Empty, zero or negative numbers all read as "0", so callers can parse the
                // result. Text that is not a number throws.
                if (FieldDescription.Rows[index][fieldName].ToString() != "" && int.Parse(FieldDescription.Rows[index][fieldName].ToString()) > 0)
                    return FieldDescription.Rows[index][fieldName].ToString();
                else
                    return "0";
            }
        }

        /// <summary>
        /// ФУНКЦИЯ ОБНОВЛЕНИЯ - ОБНОВЛЕНИЕ СИСТЕМНЫХ НАСТРОЕК (OA_SystemOptions)
        /// </summary>
        private bool Upgrade_OA_SystemOptions(string SectionName, string KeyName)
        {
            int ParentID = 0;
            // The helper's result is used as the OA_SystemOptionsID of the existing row in the
            // UPDATE below, and 0 means there is no such row.
            int Recordcount = CheckRecordExistanceInOA_SystemOptions(SectionName, KeyName);
            DataTable dtOA_SystemOptions = new DataTable();

            if (KeyName != "")
            {
                // For a key, ParentID is the parent section's row id in ActiveDatabase, not the
                // one in InitDatabase, because the two databases may number their rows
                // differently.
                ParentID = CheckRecordExistanceInOA_SystemOptions(SectionName, "");

                // The section row id in InitDatabase is needed to find its child key there. If the
                // section is missing, the next query has an empty ParentID and fails.
                string ParentRowID = MyORIS_Tools.GetValue("SELECT [OA_SystemOptionsID] FROM [OA_SystemOptions] WHERE SectionName = '" + SectionName + "'", InitDatabase.DBCeConnection, InitDatabase.DBConnection, InitDatabase.CommandTimeout);
                MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM [OA_SystemOptions] WHERE ParentID = " + ParentRowID + " AND KeyName = N'" + KeyName + "'", dtOA_SystemOptions, InitDatabase.DBCeConnection, InitDatabase.DBConnection, InitDatabase.CommandTimeout);
            }
            else
                MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM [OA_SystemOptions] WHERE SectionName = N'" + SectionName + "'", dtOA_SystemOptions, InitDatabase.DBCeConnection, InitDatabase.DBConnection, InitDatabase.CommandTimeout);

            // The reference database must hold the option, otherwise there is nothing to copy and
            // the upgrade step fails.
            if (dtOA_SystemOptions.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(-1, "Upgrade error!", "Can't find record in init database [" + InitDatabase.DatabaseName + "]", "SELECT * FROM [OA_SystemOptions] WHERE SectionName = N'" + SectionName + "' AND KeyName = N'" + KeyName + "'", OA_BusinessObject.ErrorTypeENUM.ErrorType_Information, "MelroRo", "DatabaseUpgrader", "Upgrade_Task", "MelroRo");
                return false;
            }
            else
            {
                // An empty binary value is written as a literal NULL and no @Value parameter is
                // added, since that parameter could not carry a proper NULL.
                bool IsNull = string.IsNullOrWhiteSpace(dtOA_SystemOptions.Rows[0]["ValueBinary"].ToString());
                string ValueBinary = (IsNull ? "NULL" : "@Value");
                string CommandText = "";

                if (Recordcount != 0)
                    CommandText = "UPDATE [OA_SystemOptions] SET [ParentID] = @ParentID,[SectionName] = @SectionName,KeyName = @KeyName,ValueString = @ValueString,[ValueBinary] = " + ValueBinary + ",Level = @Level WHERE [OA_SystemOptionsID] = " + Recordcount + "";
                else
                    CommandText = "INSERT INTO [OA_SystemOptions] (ParentID,SectionName,KeyName,ValueString,ValueBinary,Level) VALUES (@ParentID,@SectionName,@KeyName,@ValueString," + ValueBinary + ",@Level)";

                if (ActiveDatabase.isDBCompactEdition)
                {
                    // Both branches run the same parameterised command. Only the client class
                    // differs.
                    System.Data.SqlServerCe.SqlCeCommand ceCommand = new System.Data.SqlServerCe.SqlCeCommand(CommandText, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans);
                    ceCommand.Parameters.AddWithValue("@ParentID", ParentID);
                    ceCommand.Parameters.AddWithValue("@SectionName", dtOA_SystemOptions.Rows[0]["SectionName"].ToString());
                    ceCommand.Parameters.AddWithValue("@KeyName", dtOA_SystemOptions.Rows[0]["KeyName"].ToString());
                    ceCommand.Parameters.AddWithValue("@ValueString", dtOA_SystemOptions.Rows[0]["ValueString"].ToString());
                    ceCommand.Parameters.AddWithValue("@Level", dtOA_SystemOptions.Rows[0]["Level"].ToString());
                    if (!IsNull) ceCommand.Parameters.AddWithValue("@Value", dtOA_SystemOptions.Rows[0]["ValueBinary"]);
                    try
                    {
                        ceCommand.ExecuteNonQuery();
                    }
                    catch
                    {
                        // A failed command returns false without recording an error, unlike the
                        // missing-record case above.
                        return false;
                    }
                }
                else
                {
                    System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand(CommandText, ActiveDatabase.DBConnection, ActiveDatabase.oTrans);
                    sqlCommand.Parameters.AddWithValue("@ParentID", ParentID);
                    sqlCommand.Parameters.AddWithValue("@SectionName", dtOA_SystemOptions.Rows[0]["SectionName"].ToString());
                    sqlCommand.Parameters.AddWithValue("@KeyName", dtOA_SystemOptions.Rows[0]["KeyName"].ToString());
                    sqlCommand.Parameters.AddWithValue("@ValueString", dtOA_SystemOptions.Rows[0]["ValueString"].ToString());
                    sqlCommand.Parameters.AddWithValue("@Level", dtOA_SystemOptions.Rows[0]["Level"].ToString());
                    if (!IsNull) sqlCommand.Parameters.AddWithValue("@Value", dtOA_SystemOptions.Rows[0]["ValueBinary"]);
                    try
                    {
                        sqlCommand.ExecuteNonQuery();
                    }
                    catch
                    {
                        return false;
                    }
                }

                return true;
            }
        }
    }
}
