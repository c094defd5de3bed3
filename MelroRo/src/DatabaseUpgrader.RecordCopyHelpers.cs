/*
 * Copies reference rows for transaction types, task-menu items, styles and macros from
 * InitDatabase into ActiveDatabase, updating the row that already matches or inserting a new one.
 * Each Upgrade_ method reads its source row through InitDatabase connections with no transaction,
 * finds the matching working row through a Check…Existance helper that runs inside
 * ActiveDatabase's transaction, builds SQL text with string values passed through EscapeSqlText,
 * and runs it as an SqlCeCommand or an SqlCommand depending on isDBCompactEdition. Image,
 * macro-code and style values travel as an @Value parameter, or as a literal NULL when empty. Task
 * and macro trees share one SequenceNumber ordering across the whole table, so placing a row first
 * shifts every number at or above its slot up by one. Each method returns false on failure and
 * true otherwise, including when the source row is absent.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Data;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        #region Upgrade

        /// <summary>
        /// Matches the transaction type by GUID in both databases. It returns false after recording
        /// an error when the init row is missing, and it also returns false, without recording
        /// anything, when the command throws.
        /// </summary>
        private bool Upgrade_OA_TransactionTypes(string RecordGUID)
        {
            // The code treats 0 as meaning that no working row has this GUID, and so it chooses
            // INSERT below. Any other value is the key that the UPDATE targets.
            int OA_TransactionTypesID = CheckRecordExistanceInOA_TransactionTypes(RecordGUID);

            DataTable initOA_TransactionTypes = new DataTable();
            // This read uses InitDatabase's connections and passes null for both transactions, so
            // it stays outside the working database's transaction.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM [" + "OA_TransactionTypes" + "] WHERE " + "GUID" + " = N'" + EscapeSqlText(RecordGUID) + "'", initOA_TransactionTypes, InitDatabase.DBCeConnection, InitDatabase.DBConnection, InitDatabase.CommandTimeout, null, null);
            // A GUID that is absent from the reference database counts as a failure here, whereas
            // Upgrade_Task, Upgrade_Style and Upgrade_Macro treat a missing source row as success.
            if (initOA_TransactionTypes.Rows.Count == 0)
            {
                ActiveDatabase.ErrorAdd(-1, "Upgrade error!", "Can't find record in init database [" + InitDatabase.DatabaseName + "]", "SELECT * FROM [" + "OA_TransactionTypes" + "] WHERE " + "GUID" + " = N'" + RecordGUID + "'", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, "MelroRo", "DatabaseUpgrader", "Upgrade_Task", "MelroRo", 0);
                return false;
            }

            // DBNull.ToString() yields an empty string, so a NULL Image and a blank one both set
            // isImageIsNull to true.
            bool isImageIsNull = string.IsNullOrWhiteSpace(initOA_TransactionTypes.Rows[0]["Image"].ToString()); // При проверке на null у SQL-а есть проблемы.
            // When Value is the literal NULL, the SQL contains no @Value, and the parameter is
            // left out below so that the command's placeholders and parameters stay in step.
            string Value = isImageIsNull ? "NULL" : "@Value";

            string myCommandString = "";
            if (OA_TransactionTypesID != 0)
            {
                // The UPDATE leaves GUID and the key untouched. ContainsManagerialInformation is
                // written as the cell's ToString text inside quotes, so for a boolean cell it
                // becomes 'True' or 'False'.
                myCommandString = "UPDATE [" + "OA_TransactionTypes" + "] SET [" + "Name" + "] = N'" + EscapeSqlText(initOA_TransactionTypes.Rows[0]["Name"]) +
                    "',[" + "Comment" + "] = N'" + EscapeSqlText(initOA_TransactionTypes.Rows[0]["Comment"]) +
                    "',ContainsManagerialInformation = '" + initOA_TransactionTypes.Rows[0]["ContainsManagerialInformation"] +
                    "',[" + "Image" + "] = " + Value +
                    " WHERE [OA_TransactionTypesID] = " + OA_TransactionTypesID;
            }
            else
            {
                // The INSERT copies GUID from the init row, so a later run finds this row through
                // CheckRecordExistanceInOA_TransactionTypes and updates it instead of inserting it
                // again.
                myCommandString = "INSERT INTO [" + "OA_TransactionTypes" + "] ([" + "Name" + "],[" + "Comment" + "],[" + "GUID" + "],ContainsManagerialInformation,[" + "Image" + "]) VALUES (" +
                    "N'" + EscapeSqlText(initOA_TransactionTypes.Rows[0]["Name"]) +
                    "',N'" + EscapeSqlText(initOA_TransactionTypes.Rows[0]["Comment"]) +
                    "',N'" + EscapeSqlText(initOA_TransactionTypes.Rows[0]["GUID"]) +
                    "','" + initOA_TransactionTypes.Rows[0]["ContainsManagerialInformation"] +
                    "'," + Value + ")";
            } // End If

            // Both branches run the same SQL text. They differ only in the provider classes and in
            // which connection and transaction of ActiveDatabase they use.
            if (ActiveDatabase.isDBCompactEdition)
            {
                // Binding the command to oCeTrans puts this write in the same transaction as the
                // other writes the upgrade makes to the working database.
                SqlCeCommand command = new SqlCeCommand(myCommandString, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans);
                if (!isImageIsNull)
                {
                    // AddWithValue takes the parameter type from the cell's runtime value, for
                    // example byte[] for binary image data.
                    command.Parameters.AddWithValue("@Value", initOA_TransactionTypes.Rows[0]["Image"]);
                }
                try
                {
                    command.ExecuteNonQuery();
                }
                catch
                { // Если ошибка
                    // Any exception is swallowed and reported only as false, so the caller learns
                    // nothing about the cause.
                    return false;
                }
            }
            else
            {
                SqlCommand command = new SqlCommand(myCommandString, ActiveDatabase.DBConnection, ActiveDatabase.oTrans);
                if (!isImageIsNull)
                {
                    command.Parameters.AddWithValue("@Value", initOA_TransactionTypes.Rows[0]["Image"]);
                }
                try
                {
                    command.ExecuteNonQuery();
                }
                catch
                { // Если ошибка
                    return false;
                } // End Try
            } // End If

            return true;
        } // End Upgrade_OA_TransactionTypes


        /// <summary>
        /// This copies one menu task from the reference database by GUID and then places it in the
        /// tree. Placement happens after a brother if one is given and found in the working
        /// database, else under a parent if one is given and found there, and otherwise (for new
        /// tasks only) as a root item. It returns false after recording the error on the working
        /// database.
        /// </summary>
        private bool Upgrade_Task(string TaskGUID, string BrotherGUID = "", string ParentGUID = "", bool ExistsViewUpdateOA_MacrosID = false)
        {
            // The status bar shows the GUID of the task being processed, which helps when a long
            // upgrade stops on one item.
            MyORIS_Interface.SetStatusBarLabel("Upgrade Task: " + TaskGUID);
            DataTable oTable = new DataTable();
            DataTable initOA_TaskMenu = new DataTable();
            // The working row is looked up before the source row is read. A non-zero ID selects
            // the UPDATE path below, which also moves an existing task within the tree.
            int OA_TaskMenuID = CheckTaskExistanceInActiveDB(TaskGUID);

            // The existing GUID match means a task copied earlier is found again, even if its
            // OA_TaskMenuID in the working database differs from the one in the reference
            // database.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM [" + "OA_TaskMenu" + "] WHERE " + "GUID" + " = N'" + EscapeSqlText(TaskGUID) + "'", initOA_TaskMenu, InitDatabase.DBCeConnection, InitDatabase.DBConnection, InitDatabase.CommandTimeout, null, null);
            if (initOA_TaskMenu.Rows.Count == 0)
            {
                // A GUID that is missing from the reference database is skipped as a success, so
                // the caller can go on with further tasks.
                return true;
            } // End If

            string OA_MacrosName = "";
            int Local_OA_MacrosID = 0;
            // Macro keys differ between the two databases, so the link is translated through the
            // macro Name. For example, if the source row points at OA_MacrosID 7 and that macro is
            // named X, the working ID becomes whichever OA_Macros row is named X there, and 0 when
            // none is, which is later written as NULL.
            if (!System.DBNull.Value.Equals(initOA_TaskMenu.Rows[0]["OA_MacrosID"]))
            {
                OA_MacrosName = MyORIS_Tools.GetValue("Name", "OA_Macros", "OA_MacrosID=" + initOA_TaskMenu.Rows[0]["OA_MacrosID"].ToString(), InitDatabase.DBCeConnection, InitDatabase.DBConnection, InitDatabase.CommandTimeout, null, null);
                Local_OA_MacrosID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_MacrosID", "OA_Macros", "Name=N'" + EscapeSqlText(OA_MacrosName) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            } // End If

            string ViewOA_MacrosName = "";
            int Local_ViewUpdateOA_MacrosID = 0;
            // When ExistsViewUpdateOA_MacrosID is false, this link is not read, and the column is
            // left out of both the UPDATE and the INSERT text, so the method also works on tables
            // that lack that column.
            if (ExistsViewUpdateOA_MacrosID && !System.DBNull.Value.Equals(initOA_TaskMenu.Rows[0]["ViewUpdateOA_MacrosID"]))
            {
                ViewOA_MacrosName = MyORIS_Tools.GetValue("Name", "OA_Macros", "OA_MacrosID=" + initOA_TaskMenu.Rows[0]["ViewUpdateOA_MacrosID"].ToString(), InitDatabase.DBCeConnection, InitDatabase.DBConnection, InitDatabase.CommandTimeout, null, null);
                Local_ViewUpdateOA_MacrosID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_MacrosID", "OA_Macros", "Name=N'" + EscapeSqlText(ViewOA_MacrosName) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            } // End If


            // The blank-or-null test on Image decides between a literal NULL and the @Value
            // parameter, in the same way as in Upgrade_OA_TransactionTypes.
            bool isImageIsNull = string.IsNullOrWhiteSpace(initOA_TaskMenu.Rows[0]["Image"].ToString()); // При проверке на null у SQL-а есть проблемы.
            string Value = isImageIsNull ? "NULL" : "@Value";

            string myCommandString = "";

            // Проверить если запись существует в текущей БД запись с таким гуидом
            int myParentID = 0;
            // These four values hold the tree placement: the parent key, the target slot in the
            // table-wide SequenceNumber order, the depth, and whether a brother or parent was
            // found.
            int mySequenceNumber = 0;
            int Level = 0;
            bool isFoundParent = false;

            if (OA_TaskMenuID != 0)
            {
                // The UPDATE copies the display and form fields but always forces IsDefault to 1
                // and takes Level from the init row. Each optional macro fragment ends with its
                // own comma so that FormOptionType can follow directly.
                myCommandString = "UPDATE [" + "OA_TaskMenu" + "] SET [" + "MenuText" + "] = N'" + EscapeSqlText(initOA_TaskMenu.Rows[0]["MenuText"]) +
                    "',[" + "DLL" + "] = N'" + EscapeSqlText(initOA_TaskMenu.Rows[0]["DLL"]) +
                    "',[" + "FormName" + "] = N'" + EscapeSqlText(initOA_TaskMenu.Rows[0]["FormName"]) +
                    "',[" + "Image" + "] = " + Value +
                    ",[" + "Level" + "] = N'" + initOA_TaskMenu.Rows[0]["Level"] + "'," +
                        ((Local_OA_MacrosID == 0) ? "[OA_MacrosID] = NULL," : "[OA_MacrosID] = " + Local_OA_MacrosID + ",") +
                        ((ExistsViewUpdateOA_MacrosID == true) ? (Local_ViewUpdateOA_MacrosID == 0 ? "[ViewUpdateOA_MacrosID] = NULL," : "[ViewUpdateOA_MacrosID] = " + Local_ViewUpdateOA_MacrosID + ",") : "") +
                    "[FormOptionType] = N'" + EscapeSqlText(initOA_TaskMenu.Rows[0]["FormOptionType"]) +
                    "',[ViewName] = N'" + EscapeSqlText(initOA_TaskMenu.Rows[0]["ViewName"]) +
                    "',[IsDefault] = 1  WHERE [OA_TaskMenuID] = " + OA_TaskMenuID;

                // All working tasks are loaded once so that brother and parent lookups need no
                // further queries. Because this happens before any shift, the sequence numbers in
                // oTable are the ones from before the move.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_TaskMenuID],[GUID],[ParentID],[Level],[SequenceNumber] FROM [" + "OA_TaskMenu" + "]", oTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // CaseSensitive makes Rows.Find match a GUID only when its letter case is exactly
                // the same.
                oTable.CaseSensitive = true;
                // Making GUID the primary key is what lets Rows.Find search by GUID. The GUIDs in
                // the loaded rows must be distinct and non-null, because setting a key over
                // duplicates throws.
                oTable.PrimaryKey = new DataColumn[] { oTable.Columns["GUID"] };

                // Brother placement puts the task right after its brother, with the same parent
                // and level. For example, a brother at SequenceNumber 40 under parent 5 gives slot
                // 41, ParentID 5 and the brother's Level.
                if (BrotherGUID != "" && oTable.Rows.Find(BrotherGUID) != null)
                {
                    myParentID = MyORIS_Tools.GetIntValue(oTable.Rows.Find(BrotherGUID)["ParentID"].ToString());
                    mySequenceNumber = MyORIS_Tools.GetIntValue(oTable.Rows.Find(BrotherGUID)["SequenceNumber"].ToString()) + 1;
                    Level = MyORIS_Tools.GetIntValue(oTable.Rows.Find(BrotherGUID)["Level"].ToString());
                    isFoundParent = true;
                }
                else if (ParentGUID != "" && oTable.Rows.Find(ParentGUID) != null)
                {
                    myParentID = MyORIS_Tools.GetIntValue(oTable.Rows.Find(ParentGUID)["OA_TaskMenuID"].ToString());
                    // The parent's children are sorted in ascending order, so foundRows[0] holds
                    // the lowest number. For example, children at 12 and 15 give slot 12, and the
                    // shift below moves the current holder of 12 up to 13.
                    DataRow[] foundRows = oTable.Select("ParentID = '" + myParentID + "'", "SequenceNumber ASC");
                    if (foundRows.Length != 0)
                    {
                        mySequenceNumber = MyORIS_Tools.GetIntValue(foundRows[0]["SequenceNumber"].ToString());
                    }
                    else
                    {
                        // When the parent has no children yet, the task takes the slot just after
                        // the parent itself, for example parent 30 gives slot 31.
                        mySequenceNumber = MyORIS_Tools.GetIntValue(oTable.Rows.Find(ParentGUID)["SequenceNumber"].ToString()) + 1;
                    } // End If
                    Level = MyORIS_Tools.GetIntValue(oTable.Rows.Find(ParentGUID)["Level"].ToString()) + 1;
                    isFoundParent = true;
                } // End If

                // An existing task is moved in three writes. It is first parked at MAX+1 so that
                // its old number cannot collide during the shift, then every number at or above
                // the target goes up by one, and finally the task takes the target slot and its
                // new parent. For example, with MAX 50 and target 41, the task goes to 51, then 41
                // through 51 become 42 through 52, and then the task gets 41.
                if (isFoundParent)
                {
                    // Вычисление SequenceNumber для записи у которой его нет (NULL) т.к. колонка UNIQUE
                    int MaxSequenceNumber = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("MAX([SequenceNumber]) AS [MaxSequenceNumber]", "[" + "OA_TaskMenu" + "]", "", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans)) + 1;
                    // ErrorAnalizer is consulted after each write, and a false result stops the
                    // method before the next step runs.
                    if (!ErrorAnalizer(ActiveDatabase)) return false;
                    MyORIS_Tools.RunSQLCommand("UPDATE [" + "OA_TaskMenu" + "] SET [" + "SequenceNumber" + "]=" + MaxSequenceNumber.ToString() + " WHERE [OA_TaskMenuID] = " + OA_TaskMenuID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (!ErrorAnalizer(ActiveDatabase)) return false;
                    // Because the parked row sits at MAX+1, which is at or above any target, it is
                    // shifted together with the others, and that is harmless because the next
                    // write overwrites its number.
                    MyORIS_Tools.RunSQLCommand("UPDATE [OA_TaskMenu] SET [SequenceNumber] = [SequenceNumber] + 1 WHERE [SequenceNumber] >= " + mySequenceNumber, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (!ErrorAnalizer(ActiveDatabase)) return false;
                    // Only ParentID and SequenceNumber change here. The UPDATE built above runs
                    // later and does not touch either column.
                    MyORIS_Tools.RunSQLCommand("UPDATE [" + "OA_TaskMenu" + "] SET [" + "ParentID" + "] = " + myParentID +
                        ",[" + "SequenceNumber" + "]=" + mySequenceNumber + " WHERE [OA_TaskMenuID] = " + OA_TaskMenuID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (!ErrorAnalizer(ActiveDatabase)) return false;
                } // End If
            }
            else
            {
                // The INSERT path loads the same GUID-keyed snapshot, so brother and parent
                // placement work exactly as they do for an existing task.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_TaskMenuID],[GUID],[ParentID],[Level],[SequenceNumber] FROM [" + "OA_TaskMenu" + "]", oTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                oTable.CaseSensitive = true;
                oTable.PrimaryKey = new DataColumn[] { oTable.Columns["GUID"] };

                if (BrotherGUID != "" && oTable.Rows.Find(BrotherGUID) != null)
                {
                    myParentID = MyORIS_Tools.GetIntValue(oTable.Rows.Find(BrotherGUID)["ParentID"].ToString());
                    mySequenceNumber = MyORIS_Tools.GetIntValue(oTable.Rows.Find(BrotherGUID)["SequenceNumber"].ToString()) + 1;
                    Level = MyORIS_Tools.GetIntValue(oTable.Rows.Find(BrotherGUID)["Level"].ToString());
                    isFoundParent = true;
                }
                else if (ParentGUID != "" && oTable.Rows.Find(ParentGUID) != null)
                {
                    myParentID = MyORIS_Tools.GetIntValue(oTable.Rows.Find(ParentGUID)["OA_TaskMenuID"].ToString());
                    DataRow[] foundRows = oTable.Select("ParentID = '" + myParentID + "'", "SequenceNumber ASC");
                    if (foundRows.Length != 0)
                    {
                        mySequenceNumber = MyORIS_Tools.GetIntValue(foundRows[0]["SequenceNumber"].ToString());
                    }
                    else
                    {
                        mySequenceNumber = MyORIS_Tools.GetIntValue(oTable.Rows.Find(ParentGUID)["SequenceNumber"].ToString()) + 1;
                    } // End If
                    Level = MyORIS_Tools.GetIntValue(oTable.Rows.Find(ParentGUID)["Level"].ToString()) + 1;
                    isFoundParent = true;
                }
                else
                {
                    // Without a brother or parent, a new task becomes a root item at MAX+1 and
                    // level 0. Nothing needs to be shifted, because that number lies above every
                    // existing one.
                    myParentID = 0;
                    // This GetValue call takes a full SELECT statement, unlike the call above that
                    // passes the field, table and filter separately.
                    mySequenceNumber = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT MAX(SequenceNumber) FROM [" + "OA_TaskMenu" + "]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans)) + 1;
                    Level = 0;
                    isFoundParent = false;
                } // End If

                if (isFoundParent)
                {
                    // Opening the slot before the INSERT keeps SequenceNumber values from being
                    // duplicated. For example, with a target of 41, the rows from 41 upward move
                    // up by one and the new task takes 41.
                    MyORIS_Tools.RunSQLCommand("UPDATE [OA_TaskMenu] SET [SequenceNumber] = [SequenceNumber] + 1 WHERE [SequenceNumber] >= " + mySequenceNumber, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (!ErrorAnalizer(ActiveDatabase)) return false;
                } // End If

                // The INSERT writes the computed ParentID, SequenceNumber and Level, not the
                // values from the init row. Unlike the UPDATE, it copies IsDefault from the
                // source, turned into 1 or 0 by GetBooleanValue.
                myCommandString = "INSERT INTO [" + "OA_TaskMenu" + "] ([" + "MenuText" + "]," +
                    "[" + "ParentID" + "],[" + "DLL" + "],[" + "FormName" + "],[" + "SequenceNumber" + "],[" + "GUID" + "],[" + "Image" + "],[" + "Level" + "],[" + "FormOptionType" + "],[" + "OA_MacrosID" + "]," +
                    (ExistsViewUpdateOA_MacrosID == false ? "" : "[ViewUpdateOA_MacrosID],") +
                    "[ViewName],[IsDefault]) VALUES (" +
                    "N'" + EscapeSqlText(initOA_TaskMenu.Rows[0]["MenuText"]) +
                    "'," + myParentID +
                    ",N'" + EscapeSqlText(initOA_TaskMenu.Rows[0]["DLL"]) +
                    "',N'" + EscapeSqlText(initOA_TaskMenu.Rows[0]["FormName"]) +
                    "'," + mySequenceNumber +
                    ",N'" + EscapeSqlText(initOA_TaskMenu.Rows[0]["GUID"]) +
                    "'," + Value +
                    "," + Level +
                    ",N'" + EscapeSqlText(initOA_TaskMenu.Rows[0]["FormOptionType"]) +
                    "'," + (Local_OA_MacrosID == 0 ? "NULL" : Local_OA_MacrosID.ToString()) + "," +
                    (ExistsViewUpdateOA_MacrosID == false ? "" : (Local_ViewUpdateOA_MacrosID == 0 ? "NULL" : Local_ViewUpdateOA_MacrosID.ToString()) + ",") +
                    "N'" + EscapeSqlText(initOA_TaskMenu.Rows[0]["ViewName"]) +
                    "'," + (MyORIS_Tools.GetBooleanValue(initOA_TaskMenu.Rows[0]["IsDefault"].ToString()) ? "1" : "0") + ")";
            } // End If

            // For an existing task, the tree moves above have already been written by the time
            // this UPDATE runs. All of these writes go through the same transaction.
            if (ActiveDatabase.isDBCompactEdition)
            {
                SqlCeCommand command = new SqlCeCommand(myCommandString, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans);
                if (!isImageIsNull)
                {
                    command.Parameters.AddWithValue("@Value", initOA_TaskMenu.Rows[0]["Image"]);
                }
                try
                {
                    command.ExecuteNonQuery();
                }
                catch (SqlCeException ex)
                { // Если ошибка
                    // The first provider error is recorded together with the full command text, so
                    // the failing SQL can be seen in the error list.
                    ActiveDatabase.ErrorAdd(-1, "Upgrade error!", ex.Errors[0].Message, myCommandString, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, "MelroRo", "DatabaseUpgrader", "Upgrade_Task", "MelroRo", 0);
                    return false;
                }
            }
            else
            {
                SqlCommand command = new SqlCommand(myCommandString, ActiveDatabase.DBConnection, ActiveDatabase.oTrans);
                if (!isImageIsNull)
                {
                    command.Parameters.AddWithValue("@Value", initOA_TaskMenu.Rows[0]["Image"]);
                }
                try
                {
                    command.ExecuteNonQuery();
                }
                catch (SqlException ex)
                { // Если ошибка
                    ActiveDatabase.ErrorAdd(-1, "Upgrade error!", ex.Errors[0].Message, myCommandString, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, "MelroRo", "DatabaseUpgrader", "Upgrade_Task", "MelroRo", 0);
                    return false;
                } // End Try
            } // End If

            return true;
        } // End Upgrade_Task

        /// <summary>
        /// Copies one grid or other style, which is identified by TableName, Description and
        /// StyleType in the reference database. The working-database lookup matches on TableName
        /// and Description only, so a working row found there also receives the init row's
        /// StyleType.
        /// </summary>
        private bool Upgrade_Style(string StyleName, string Description, VELVETRO.StyleTypeENUM StyleType = VELVETRO.StyleTypeENUM.GridStyle)
        {
            // The status bar shows the name of the style being copied while the upgrade runs.
            MyORIS_Interface.SetStatusBarLabel("Style: " + StyleName);
            DataTable initOA_Styles = new DataTable();
            int OA_StylesID = CheckStyleExistanceInActiveDB(StyleName, Description);
            // The enum is converted to its integer value because StyleType is compared as a number
            // in the WHERE clause.
            int iStilType = Convert.ToInt32(StyleType);
            MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM [" + "OA_Styles" + "] WHERE " + "TableName" + " = N'" + EscapeSqlText(StyleName) + "' AND Description = N'" + EscapeSqlText(Description) + "' AND StyleType =" + iStilType, initOA_Styles, InitDatabase.DBCeConnection, InitDatabase.DBConnection, InitDatabase.CommandTimeout, null, null);
            if (initOA_Styles.Rows.Count == 0)
            {
                // If the reference database has no such style, the method skips it and reports
                // success.
                return true;
            }

            string myCommandString = "";
            if (OA_StylesID != 0)
            {
                // The Style text always goes through @Value, so no blank test is needed here.
                // IsDefaultStyle is written as its ToString text inside quotes, without escaping.
                myCommandString = "UPDATE [" + "OA_Styles" + "] SET [" + "StyleType" + "] = " + initOA_Styles.Rows[0]["StyleType"] +
                    ",[" + "TableName" + "] = N'" + EscapeSqlText(initOA_Styles.Rows[0]["TableName"]) +
                    "',[" + "Style" + "] = @Value" +
                    ",[IsDefaultStyle] = '" + initOA_Styles.Rows[0]["IsDefaultStyle"] +
                    "',[" + "Description" + "] = N'" + EscapeSqlText(initOA_Styles.Rows[0]["Description"]) +
                    "' WHERE [OA_StylesID] = " + OA_StylesID;
            }
            else
            {
                // The INSERT supplies no key column and copies the five fields from the init row,
                // with the Style text passed as a parameter.
                myCommandString = "INSERT INTO [" + "OA_Styles" + "] ([" + "StyleType" + "],[" + "TableName" + "],[" + "Style" + "],[" + "IsDefaultStyle" + "],[" + "Description" + "]) VALUES (" +
                    initOA_Styles.Rows[0]["StyleType"] +
                    ",N'" + EscapeSqlText(initOA_Styles.Rows[0]["TableName"]) +
                    "',@Value" +
                    ",'" + initOA_Styles.Rows[0]["IsDefaultStyle"] +
                    "',N'" + EscapeSqlText(initOA_Styles.Rows[0]["Description"]) + "')";
            } // End If

            // The style text goes through @Value, as it may hold apostrophes.
            if (ActiveDatabase.isDBCompactEdition)
            {
                SqlCeCommand command = new SqlCeCommand(myCommandString, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans);
                // The parameter is declared as NText instead of being typed by AddWithValue, and
                // the cell's value, DBNull included, is passed as it is.
                command.Parameters.Add("@Value", SqlDbType.NText).Value = initOA_Styles.Rows[0]["Style"];
                try
                {
                    command.ExecuteNonQuery();
                }
                catch (SqlCeException ex)
                { // Если ошибка
                    // The first provider error and the SQL text are recorded under Upgrade_Style
                    // before the method returns false.
                    ActiveDatabase.ErrorAdd(-1, "Upgrade error!", ex.Errors[0].Message, myCommandString, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, "MelroRo", "DatabaseUpgrader", "Upgrade_Style", "MelroRo", 0);
                    return false;
                }
            }
            else
            {
                // The full SQL Server branch binds the command to DBConnection and oTrans, in the
                // same way the Compact branch uses its own connection and transaction.
                SqlCommand command = new SqlCommand(myCommandString, ActiveDatabase.DBConnection, ActiveDatabase.oTrans);
                command.Parameters.Add("@Value", SqlDbType.NText).Value = initOA_Styles.Rows[0]["Style"];
                try
                {
                    command.ExecuteNonQuery();
                }
                catch (SqlException ex)
                { // Если ошибка
                    ActiveDatabase.ErrorAdd(-1, "Upgrade error!", ex.Errors[0].Message, myCommandString, OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, "MelroRo", "DatabaseUpgrader", "Upgrade_Style", "MelroRo", 0);
                    return false;
                } // End Try
            } // End If

            return true;
        } // End Upgrade_Style

        /// <summary>
        /// Macros are matched by Name, not by GUID. When CorrectSeuenceNumber is false, an existing
        /// macro gets only its content updated and a missing one is inserted and placed in the
        /// tree. When it is true, the method only repositions the macro and returns before any
        /// INSERT or UPDATE of content.
        /// </summary>
        private bool Upgrade_Macro(string MacroName, string BrotherName = "", string ParentName = "", bool CorrectSeuenceNumber = false)
        {
            // The status bar shows the macro name while it is being upgraded.
            MyORIS_Interface.SetStatusBarLabel("Upgrade_Macro: " + MacroName);
            DataTable oTable = new DataTable();
            DataTable initOA_Macros = new DataTable();
            // A non-zero ID together with CorrectSeuenceNumber false selects the content-only
            // UPDATE below.
            int OA_MacrosID = CheckMacroExistanceInActiveDB(MacroName);

            MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM [" + "OA_Macros" + "] WHERE " + "Name" + " = N'" + EscapeSqlText(MacroName) + "'", initOA_Macros, InitDatabase.DBCeConnection, InitDatabase.DBConnection, InitDatabase.CommandTimeout, null, null);
            if (initOA_Macros.Rows.Count == 0)
            {
                // A macro name that is missing from the reference database is skipped as a
                // success.
                return true;
            }

            // Here the blank test applies to MacroCode, and empty code is stored as NULL instead
            // of being passed as a parameter.
            bool isImageIsNull = string.IsNullOrWhiteSpace(initOA_Macros.Rows[0]["MacroCode"].ToString()); // При проверке на null у SQL-а есть проблемы.
            string Value = isImageIsNull ? "NULL" : "@Value";

            string myCommandString = "";

            // Проверить если запись существует в текущей БД запись с таким гуидом
            if (OA_MacrosID != 0 && CorrectSeuenceNumber == false)
            {
                // The content UPDATE leaves Name, ParentID, Level, SequenceNumber, Leaf,
                // RunAtSystemStartup and Hide unchanged, so an existing macro keeps its place in
                // the tree.
                myCommandString = "UPDATE [" + "OA_Macros" + "] SET [" + "Comment" + "] = N'" + EscapeSqlText(initOA_Macros.Rows[0]["Comment"]) +
                    "',[" + "MacroCode" + "] = " + Value +
                    ",[" + "MacroType" + "] = N'" + EscapeSqlText(initOA_Macros.Rows[0]["MacroType"]) +
                    "',[IsDefault] = N'" + initOA_Macros.Rows[0]["IsDefault"] +
                    "' WHERE [OA_MacrosID] = " + OA_MacrosID;
            }
            else
            {
                int myParentID = 0;
                int mySequenceNumber = 0;
                int Level = 0;
                bool isFoundParent = false;

                // All working macros are loaded and keyed by Name. CaseSensitive makes Find
                // require an exact match of letter case.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_MacrosID],[Name],[ParentID],[Level],[SequenceNumber] FROM [" + "OA_Macros" + "]", oTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                oTable.CaseSensitive = true;
                oTable.PrimaryKey = new DataColumn[] { oTable.Columns["Name"] };
                DataRow myRow = null;

                // A non-empty BrotherName takes priority. If the brother is not found, ParentName
                // is not tried, and the macro falls through to root placement.
                if (BrotherName != "")
                {
                    myRow = oTable.Rows.Find(BrotherName);
                }
                else if (ParentName != "")
                {
                    myRow = oTable.Rows.Find(ParentName);
                } // End If

                if ((myRow != null) && (BrotherName != ""))
                {
                    myParentID = MyORIS_Tools.GetIntValue(myRow["ParentID"].ToString());
                    // The macro takes the slot right after its brother, with the brother's parent
                    // and level. For example, a brother at 20 gives slot 21.
                    mySequenceNumber = MyORIS_Tools.GetIntValue(myRow["SequenceNumber"].ToString()) + 1;
                    Level = MyORIS_Tools.GetIntValue(myRow["Level"].ToString());
                    isFoundParent = true;
                }
                else if ((myRow != null) && (ParentName != ""))
                {
                    myParentID = MyORIS_Tools.GetIntValue(myRow["OA_MacrosID"].ToString());
                    // Under a parent, the macro goes first among the existing children. If there
                    // are none, it goes right after the parent, at the parent's number plus one.
                    DataRow[] foundRows = oTable.Select("ParentID = '" + myParentID + "'", "SequenceNumber ASC");
                    if (foundRows.Length != 0)
                    {
                        mySequenceNumber = MyORIS_Tools.GetIntValue(foundRows[0]["SequenceNumber"].ToString());
                    }
                    else
                    {
                        mySequenceNumber = MyORIS_Tools.GetIntValue(myRow["SequenceNumber"].ToString()) + 1;
                    } // End If
                    Level = MyORIS_Tools.GetIntValue(myRow["Level"].ToString()) + 1;
                    isFoundParent = true;
                }
                else
                {
                    myParentID = 0;
                    // Root placement puts the macro at MAX+1 with level 0. Nothing has to be
                    // shifted to free that slot.
                    mySequenceNumber = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT MAX(SequenceNumber) FROM [" + "OA_Macros" + "]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans)) + 1;
                    Level = 0;
                    isFoundParent = false;
                } // End If


                if (isFoundParent)
                {
                    // Every SequenceNumber at or above the target moves up by one, which frees the
                    // slot for the inserted or moved macro.
                    MyORIS_Tools.RunSQLCommand("UPDATE [OA_Macros] SET [SequenceNumber] = [SequenceNumber] + 1 WHERE [SequenceNumber] >= " + mySequenceNumber, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (!ErrorAnalizer(ActiveDatabase)) return false;

                    // Если необходимо корректировать номер последовательности - производим изменение данных об элементе
                    if (CorrectSeuenceNumber == true)
                    {
                        // In correction mode, the existing macro is moved into the freed slot and
                        // given its new parent and level.
                        MyORIS_Tools.RunSQLCommand("UPDATE [" + "OA_Macros" + "] SET [" + "SequenceNumber" + "] = " + mySequenceNumber + ", ParentID = " + myParentID + ", Level = " + Level + " WHERE [OA_MacrosID] = " + OA_MacrosID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                        if (!ErrorAnalizer(ActiveDatabase)) return false;
                    } // End If
                } // End If
                // Correction mode ends here whether or not a brother or parent was found. When
                // neither was found, the macro is left where it is.
                if (CorrectSeuenceNumber) return true;

                // A new macro is always inserted with Leaf set to 'True'. IsDefault,
                // RunAtSystemStartup and Hide are copied as their ToString text inside quotes,
                // without escaping.
                myCommandString = "INSERT INTO [" + "OA_Macros" + "] ([" + "Name" + "]," +
                    "[" + "ParentID" + "],[" + "Level" + "],[" + "Comment" + "],[" + "Leaf" + "],[" + "MacroCode" + "],[" + "MacroType" + "],[" + "SequenceNumber" + "],[IsDefault],[RunAtSystemStartup],[Hide]) VALUES (" +
                    "N'" + EscapeSqlText(initOA_Macros.Rows[0]["Name"]) +
                    "'," + myParentID +
                    "," + Level +
                    ",N'" + EscapeSqlText(initOA_Macros.Rows[0]["Comment"]) +
                    "','True'," + Value +
                    ",N'" + EscapeSqlText(initOA_Macros.Rows[0]["MacroType"]) +
                    "'," + mySequenceNumber +
                    ",N'" + initOA_Macros.Rows[0]["IsDefault"] +
                    "',N'" + initOA_Macros.Rows[0]["RunAtSystemStartup"] +
                    "',N'" + initOA_Macros.Rows[0]["Hide"] + "')";
            } // End If

            // As in Upgrade_OA_TransactionTypes, a failed command returns false without recording
            // an error.
            if (ActiveDatabase.isDBCompactEdition)
            {
                SqlCeCommand command = new SqlCeCommand(myCommandString, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans);
                if (!isImageIsNull)
                {
                    command.Parameters.AddWithValue("@Value", initOA_Macros.Rows[0]["MacroCode"]);
                }
                try
                {
                    command.ExecuteNonQuery();
                }
                catch
                { // Если ошибка
                    return false;
                }
            }
            else
            {
                SqlCommand command = new SqlCommand(myCommandString, ActiveDatabase.DBConnection, ActiveDatabase.oTrans);
                if (!isImageIsNull)
                {
                    command.Parameters.AddWithValue("@Value", initOA_Macros.Rows[0]["MacroCode"]);
                }
                try
                {
                    command.ExecuteNonQuery();
                }
                catch
                { // Если ошибка
                    return false;
                } // End Try
            } // End If

            return true;
        } // End Upgrade_Macro

        /// <summary>
        /// Moves an existing macro next to a brother or under a parent, then calls itself for each
        /// child with this macro as the parent, so Level and placement are recomputed through the
        /// whole subtree.
        /// </summary>
        private bool Upgrade_Macro_SequenceNumber(string MacroName, string BrotherName = "", string ParentName = "")
        {
            MyORIS_Interface.SetStatusBarLabel("Upgrade_Macro_SequenceNumber: " + MacroName);
            DataTable oTable = new DataTable();
            int OA_MacrosID = CheckMacroExistanceInActiveDB(MacroName);
            // A macro that is missing from the working database has nothing to reposition and
            // counts as success.
            if (OA_MacrosID == 0) return true; // Такого макроса нет = нечего исправлять

            DataTable MacroChilds = new DataTable();
            // The children are read in descending order before any move. Each child is then placed
            // first under this macro, which rebuilds the original order. For example, A 10, B 11
            // and C 12 are placed as C, then B, then A, and end up again as A, B, C at 10, 11 and
            // 12.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [" + "OA_Macros" + "] WHERE [ParentID]=" + OA_MacrosID + " ORDER BY [SequenceNumber] DESC", MacroChilds, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            int myParentID = 0;
            int mySequenceNumber = 0;
            int Level = 0;
            bool isFoundParent = false;

            // The snapshot is reloaded on every call, including every recursive call, so each
            // placement sees the numbers left by the earlier shifts.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_MacrosID],[Name],[ParentID],[Level],[SequenceNumber] FROM [" + "OA_Macros" + "]", oTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            oTable.CaseSensitive = true;
            oTable.PrimaryKey = new DataColumn[] { oTable.Columns["Name"] };

            // The BrotherName or ParentName passed in must exist in the working database, because
            // the row that Find returns is read directly.
            if (BrotherName != "")
            {
                myParentID = MyORIS_Tools.GetIntValue(oTable.Rows.Find(BrotherName)["ParentID"].ToString());
                mySequenceNumber = MyORIS_Tools.GetIntValue(oTable.Rows.Find(BrotherName)["SequenceNumber"].ToString()) + 1;
                Level = MyORIS_Tools.GetIntValue(oTable.Rows.Find(BrotherName)["Level"].ToString());
                isFoundParent = true;
            }
            else if (ParentName != "")
            {
                myParentID = MyORIS_Tools.GetIntValue(oTable.Rows.Find(ParentName)["OA_MacrosID"].ToString());
                DataRow[] foundRows = oTable.Select("ParentID = '" + myParentID + "'", "SequenceNumber ASC");
                if (foundRows.Length != 0)
                {
                    mySequenceNumber = MyORIS_Tools.GetIntValue(foundRows[0]["SequenceNumber"].ToString());
                }
                else
                {
                    mySequenceNumber = MyORIS_Tools.GetIntValue(oTable.Rows.Find(ParentName)["SequenceNumber"].ToString()) + 1;
                } // End If
                Level = MyORIS_Tools.GetIntValue(oTable.Rows.Find(ParentName)["Level"].ToString()) + 1;
                isFoundParent = true;
            } // End If

            // When neither name is given, the macro keeps its current slot, but its children are
            // still processed below.
            if (isFoundParent)
            {
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_Macros] SET [SequenceNumber] = [SequenceNumber] + 1 WHERE [SequenceNumber] >= " + mySequenceNumber, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // The macro takes the freed slot together with its new level and parent. Only
                // after this second write is ErrorAnalizer consulted.
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_Macros] SET [SequenceNumber] = " + mySequenceNumber + ",[Level]=" + Level + ",[ParentID]=" + myParentID + " WHERE [OA_MacrosID]=" + OA_MacrosID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (!ErrorAnalizer(ActiveDatabase)) return false;

            } // End If

            // Each child is placed with this macro as ParentName, so its Level becomes this
            // macro's Level plus one.
            foreach (DataRow DR in MacroChilds.Rows)
            {
                if (!Upgrade_Macro_SequenceNumber(DR["Name"].ToString(), "", MacroName)) return false;
            } // End For

            return true;
        } // End Upgrade_Macro_SequenceNumber


        #endregion

        #region Operations

        /// <summary>
        /// Finds a system option by the pair of SectionName and KeyName. The result is the row's
        /// key, and the other lookups in this file treat 0 as no match.
        /// </summary>
        private int CheckRecordExistanceInOA_SystemOptions(string SectionName, string KeyName)
        {
            return MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT [OA_SystemOptionsID] FROM [" + "OA_SystemOptions" + "] WHERE " + "SectionName" + " = N'" + EscapeSqlText(SectionName) + "' AND " + "KeyName" + " = N'" + EscapeSqlText(KeyName) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
        } // End CheckRecordExistanceInOA_SystemOptions

        private int CheckRecordExistanceInOA_TransactionTypes(string RecordGUID)
        {
            // Looks up the working transaction type by GUID inside the working transaction, so
            // rows inserted earlier in the same upgrade are found as well.
            return MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT [OA_TransactionTypesID] FROM [" + "OA_TransactionTypes" + "] WHERE " + "GUID" + " = N'" + EscapeSqlText(RecordGUID) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
        } // End CheckRecordExistanceInOA_TransactionTypes

        private int CheckTaskExistanceInActiveDB(string TaskGUID)
        {
            // Looks up the working task by GUID. Upgrade_Task uses the result to choose between
            // UPDATE and INSERT.
            return MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT [OA_TaskMenuID] FROM [" + "OA_TaskMenu" + "] WHERE " + "GUID" + " = N'" + EscapeSqlText(TaskGUID) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
        } // End CheckTaskExistanceInActiveDB()


        private int CheckStyleExistanceInActiveDB(string StyleName, string Description)
        {
            // Matches a style on TableName and Description, with StyleType not part of the filter.
            return MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT [OA_StylesID] FROM [" + "OA_Styles" + "] WHERE " + "TableName" + " = N'" + EscapeSqlText(StyleName) + "' AND Description = N'" + EscapeSqlText(Description) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
        } // End CheckStyleExistanceInActiveDB()

        private int CheckMacroExistanceInActiveDB(string MacroName)
        {
            // Matches a macro by Name, the same key that Upgrade_Macro and
            // Upgrade_Macro_SequenceNumber use to find brothers and parents.
            return MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT [OA_MacrosID] FROM [" + "OA_Macros" + "] WHERE " + "Name" + " = N'" + EscapeSqlText(MacroName) + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
        } // End CheckMacroExistanceInActiveDB()

        // Экранирование апострофов для строковых литералов SQL
        private static string EscapeSqlText(object Value)
        {
            // Convert.ToString turns both null and DBNull into an empty string. Each apostrophe is
            // then doubled, so it's becomes it''s, which is safe to place inside an N'…' literal.
            return Convert.ToString(Value).Replace("'", "''");
        } // End EscapeSqlText()

        #endregion
    } // End class
} // End namespace
