/*
 * Provides the existence checks, view copying and data patches that a schema upgrade runs against
 * either SQL Server Compact or full SQL Server. Every query passes both the Compact and the server
 * connection, each with ActiveDatabase's matching transaction, so one call works for either
 * edition. AddUpdateView copies a view's rows from InitDatabase into ActiveDatabase. Any view that
 * fails is queued in ViewNamesForFinalUpdate, and ViewFinalUpdate must run afterwards to retry the
 * queue and report the result. PrepareTables and AddUpdateView rebuild the shared
 * MySaveDataToDatabase and WorkingDataTable arrays, and SaveViewInfo writes back into what
 * PrepareTables loaded. Literal values are spliced into SQL text only after QuoteSqlValue.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        //********************************************************************
        private static string QuoteSqlValue(string Value)
        {
            // A null value is returned as it is. C# concatenation then adds nothing for it, so the
            // SQL literal becomes ''. Any other value has each quote doubled: O'Neil becomes
            // O''Neil, which keeps the literal closed.
            if (Value == null)
            {
                return Value;
            }
            return Value.Replace("'", "''");
        }
        //********************************************************************
        private bool ErrorAnalizer(DataBase database)
        {
            // Reads the error number left by the last MyORIS_Tools call. A nonzero number is
            // copied into the given database's error list and gives false, so a caller can stop at
            // the first failed statement. Zero gives true.
            if (MyORIS_Tools.ErrorNumber != 0)
            {
                database.ErrorAdd(MyORIS_Tools.ErrorNumber, "", MyORIS_Tools.ErrorDescription,
                   MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                    "MelroRo", "DatabaseUpgrader", "ErrorAnalizer", "MelroRo");
                return false;
            }
            return true;
        }
        //********************************************************************
        private bool TableExists(string TableName, DataBase DB)
        {
            String SQLCommand;
            int Response;
            SqlCeCommand iTableCommand;
            string IntSQLCommand;
            int IntResponse;
            SqlCommand iIntTableCommand;
            object ResultValue;
            object IntResultValue;

            // Compact is checked through Information_Schema.Tables. The server is checked through
            // sysobjects, limited to the dbo schema by the [dbo] prefix. Each command runs on DB's
            // connection but with ActiveDatabase's transaction.
            if (DB.isDBCompactEdition)
            {
                SQLCommand = "SELECT 1 FROM Information_Schema.Tables WHERE TABLE_NAME ='" + QuoteSqlValue(TableName) + "'";
                iTableCommand = new SqlCeCommand(SQLCommand, DB.DBCeConnection, ActiveDatabase.oCeTrans);
                Response = 0;

                try
                {
                    // No matching row gives null, which counts as absent. A found table gives the
                    // literal 1. Any exception counts as "not found" as well, including a failed
                    // query or a cast failure, so a false result does not tell those cases apart.
                    ResultValue = iTableCommand.ExecuteScalar();
                    if (ResultValue == null)
                    {
                        return false;
                    }
                    Response = (int)ResultValue;
                    if (Response != 1)
                    {
                        return false;
                    }
                }
                catch 
                {
                    return false;
                }
            }
            else
            {
                // count(*) here is 0 or 1, because object_id resolves at most one object. Only
                // exactly 1 counts as present.
                IntSQLCommand = "SELECT count(*) as IsExists FROM dbo.sysobjects where id = object_id('[dbo].[" + QuoteSqlValue(TableName) + "]')";
                iIntTableCommand = new SqlCommand(IntSQLCommand, DB.DBConnection, ActiveDatabase.oTrans);
                IntResponse = 0;

                try
                {
                    IntResultValue = iIntTableCommand.ExecuteScalar();
                    if (IntResultValue == null)
                    {
                        return false;
                    }
                    IntResponse = (int)IntResultValue;
                    if (IntResponse != 1)
                    {
                        return false;
                    }
                }
                catch 
                {
                    return false;
                }
            }
            return true;
        }
        //********************************************************************
        private bool ViewExists(string ViewName, DataBase DB)
        {
            // Checks the view's metadata row in OA_Views, not the database object, so it works on
            // Compact too.
            int Response;

            // COUNT(*) goes through GetValue and then GetIntValue. Any nonzero count, including a
            // name listed more than once, gives true.
            Response = MyORIS_Tools.GetIntValue
                      (MyORIS_Tools.GetValue("SELECT COUNT(*) FROM OA_Views WHERE ViewName = '" + QuoteSqlValue(ViewName) + "'",
                       DB.DBCeConnection, DB.DBConnection, DB.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            if (Response != 0)//если представление есть
            {
                return true;
            }
            return false;
        }
        //********************************************************************
        private bool ViewFieldExists(string ViewName, string FieldName, DataBase DB)
        {
            int Response;
            // The field is matched on its Description column, not on a column name. The subquery
            // takes every OA_Views row with that ViewName, so a field under any of them counts.
            Response = MyORIS_Tools.GetIntValue
            (MyORIS_Tools.GetValue("SELECT COUNT(*) FROM OA_ViewFields " +
            "WHERE Description = '" + QuoteSqlValue(FieldName) + "' AND OA_ViewsID IN " +
            "(SELECT OA_ViewsID FROM OA_Views WHERE ViewName = '" + QuoteSqlValue(ViewName) + "')",
            DB.DBCeConnection, DB.DBConnection, DB.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            if (Response != 0)//если запись есть
            {
                return true;
            }
            return false;
        }
        //********************************************************************
        private bool TableFieldExists(string TableName, string FieldName, DataBase DB)
        {
            int Response;
            // Both editions use INFORMATION_SCHEMA.COLUMNS. Only the table and column names are
            // filtered, with no schema, so a same-named table in any schema satisfies the check.
            Response = MyORIS_Tools.GetIntValue
            (MyORIS_Tools.GetValue("SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS " +
            "WHERE table_name = '" + QuoteSqlValue(TableName) + "' AND column_name = '" + QuoteSqlValue(FieldName) + "'",
            DB.DBCeConnection, DB.DBConnection, DB.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            if (Response != 0)//если запись есть
            {
                return true;
            }
            return false;
        }
        //********************************************************************
        private int TableFieldCharLength(string TableName, string FieldName, DataBase DB)
        {
            // Returns the declared character length of the column. When no row matches, or the
            // column has no character length, the query returns no number and the result depends
            // on how GetIntValue converts that.
            return MyORIS_Tools.GetIntValue
            (MyORIS_Tools.GetValue("SELECT [CHARACTER_MAXIMUM_LENGTH] FROM INFORMATION_SCHEMA.COLUMNS " +
            "WHERE table_name = '" + QuoteSqlValue(TableName) + "' AND column_name = '" + QuoteSqlValue(FieldName) + "'",
            DB.DBCeConnection, DB.DBConnection, DB.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
        }
        //********************************************************************
        private bool IndexExists(string TableName, string IndexName, DataBase DB)
        {
            int Response = 0;
            // Compact has only INFORMATION_SCHEMA.INDEXES. The server uses sys.indexes, with
            // OBJECT_ID resolving the unqualified table name in the default schema. Either way,
            // any nonzero count means the index exists.
            if (DB.isDBCompactEdition)
            {
                Response = MyORIS_Tools.GetIntValue
                (MyORIS_Tools.GetValue("SELECT COUNT(*) FROM INFORMATION_SCHEMA.INDEXES WHERE INDEX_Name = N'" + QuoteSqlValue(IndexName) +
                "' AND TABLE_NAME = N'" + QuoteSqlValue(TableName) + "'",
                DB.DBCeConnection, DB.DBConnection, DB.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            }
            else
            {
                Response = MyORIS_Tools.GetIntValue
                (MyORIS_Tools.GetValue("SELECT COUNT(*) FROM sys.indexes WHERE name = '" + QuoteSqlValue(IndexName) + "'" +
                " AND object_id = OBJECT_ID('" + QuoteSqlValue(TableName) + "')",
                DB.DBCeConnection, DB.DBConnection, DB.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
            }
            if (Response != 0)//если индекс есть
            {
                return true;
            }
            return false;
        }
        //********************************************************************
        private bool PrepareTables(int OA_ViewsID, DataBase DB)
        {
            // The three slots are filled in parent-then-child order. Slot 0 is the view row, slot
            // 1 its fields and slot 2 its related views, all selected by the same OA_ViewsID.
            // ID_FieldName names each table's key column.
            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[3];
            WorkingDataTable = new DataTable[3];
            MySaveDataToDatabase[0].TableName = "OA_Views";//представление
            MySaveDataToDatabase[0].ID_FieldName = "OA_ViewsID";
            MySaveDataToDatabase[0].WHERE_String = " WHERE OA_ViewsID = " + OA_ViewsID;
            MySaveDataToDatabase[1].TableName = "OA_ViewFields";//Поля представления
            MySaveDataToDatabase[1].WHERE_String = " WHERE OA_ViewsID = " + OA_ViewsID;
            MySaveDataToDatabase[1].ID_FieldName = "OA_ViewFieldsID";
            MySaveDataToDatabase[2].TableName = "OA_ViewRelated";//OA_ViewRelated представления
            MySaveDataToDatabase[2].WHERE_String = " WHERE OA_ViewsID = " + OA_ViewsID;
            MySaveDataToDatabase[2].ID_FieldName = "OA_ViewRelatedID";
            //reading from database
            if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabase, WorkingDataTable,
                DB.DBCeConnection, ActiveDatabase.oCeTrans,DB.DBConnection, ActiveDatabase.oTrans, 0))
            {
                return false;
            }
            // The loaded tables stay shared through these fields, so later edits to
            // FieldDescription or DBViewNames act on the same DataTable objects held in
            // WorkingDataTable.
            DBViewNames = WorkingDataTable[0];
            FieldDescription = WorkingDataTable[1];
            ViewRelated = WorkingDataTable[2];
            // The id must match a view row, because Rows[0] throws on an empty table instead of
            // returning false. Both cached strings are trimmed.
            SQLViewDeclaration = DBViewNames.Rows[0]["ViewDeclaration"].ToString().Trim();
            FilterXML = DBViewNames.Rows[0]["Filter"].ToString().Trim();
            return true;
        }
        //********************************************************************
        private string getFilterFromViewDescription(string ViewDescr)
        {
            // Returns the text after the first "WHERE", found without regard to case, and keeps
            // the original casing. For example, "SELECT a FROM t where x=1" finds WHERE at 16,
            // starts at 21 and returns " x=1". A match at position 0 is not counted, so text that
            // begins with WHERE gives "".
            if (ViewDescr.ToUpper().IndexOf("WHERE") > 0)
            {
                return ViewDescr.Substring(ViewDescr.ToUpper().IndexOf("WHERE") + 5);
            }
            return "";
        }
        //********************************************************************
        private bool Upgrade_CopyCorrAccount2OA_AccountsID()
        {
            // Without the old CorrAccount column there is nothing to copy from, so the method
            // returns false at once. Otherwise each account's id is written into every transaction
            // whose CorrAccount text equals that account's Account code.
            if (!TableFieldExists("OA_Transactions", "CorrAccount", ActiveDatabase))
            {
                return false;
            }
            DataTable OA_Accounts = new DataTable();
            // The account list is read from ActiveDatabase inside its transaction. An empty list
            // leaves the loop unrun and the method returns true.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_AccountsID],[Account] FROM [OA_Accounts]", OA_Accounts,
            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
            ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            
           foreach (DataRow row in OA_Accounts.Rows)
            {
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_Transactions] SET [OA_AccountsID] = "
                + row["OA_AccountsID"].ToString() + "WHERE CorrAccount = '" + QuoteSqlValue(row["Account"].ToString()) + "'",
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false,
                ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                // The first failed UPDATE ends the copy with false. Accounts already processed
                // keep their update.
                if (!ErrorAnalizer(ActiveDatabase))
                {
                    return false;
                }
            }
            return true;
        }
        //********************************************************************
        private bool Upgrade_OA_TransactionTypes_ContainsManagerialInformation()
        {
            // Sets the flag to True for a fixed list of transaction types matched by GUID, and the
            // second statement sets False for another fixed list. Types in neither list are not
            // touched. The second UPDATE runs only if the first left no error.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_TransactionTypes] SET [ContainsManagerialInformation] = 'True'" +
            "WHERE GUID = N'1C4345B5-D0C3-448C-BF64-CA76E5E124EE' OR GUID = N'229D16CA-96C9-4AB2-8BE9-C61FA8B724E6' " +
            "OR GUID = N'FB8EB091-B40A-459E-986B-336C4EEC0E48' OR GUID = N'E37A63A5-4A78-4A8A-870F-1D59AC9DC0AD' " +
            "OR GUID = N'34B0FE1C-94A0-4F47-8266-29FF87F10EE6' OR GUID = N'51FB3A8D-1B84-4668-B7F9-1F69D269E9B6' " +
            "OR GUID = N'FD27857F-2AA4-45E6-9C51-C6DF6284D0B9' OR GUID = N'DBE6D069-453E-4DB5-A010-D528DD66227D' " +
            "OR GUID = N'B5D522B1-79EE-432C-BAB3-FA42A677128E' OR GUID = N'D8EBEA85-FF7A-4459-8293-6F280D17A818' " +
            "OR GUID = N'BC1B5A6E-07AE-4933-A34C-9ED7F923C5B8' OR GUID = N'D535E216-9A2E-4049-AF77-70B03859F948'",
            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false,
             ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (!ErrorAnalizer(ActiveDatabase))
            {
                return false;
            }
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_TransactionTypes] SET [ContainsManagerialInformation] = 'False'" +
            "WHERE GUID = N'743FEE03-258E-4486-A3F0-5713FADA9827' OR GUID = N'1D7542F2-2946-414B-AA78-A0DB9F1FEE00' " +
            "OR GUID = N'F0F6457C-D595-4BDA-80DF-0AC8A643AABA' OR GUID = N'1FE649C7-77E4-4D98-9CFA-A62E3E311A11' " +
            "OR GUID = N'9C3BF92C-ED15-4041-BA3A-0750D6DBC8A2' OR GUID = N'CDAFFDC2-3DA6-4BB8-BE23-BE5A45DB6DE2' " +
            "OR GUID = N'26B570AC-7B62-4986-96B4-3F862192D6E8' OR GUID = N'7DA7B7AE-A534-4ED0-BAEF-DB12E81832F3' " +
            "OR GUID = N'05BACCC9-B1AB-4130-B347-D4EB160F7FE6' OR GUID = N'06D02B1A-B84B-4F01-8A0F-6F31A0126A40' " +
            "OR GUID = N'B2F19768-BE9A-469C-85F2-4C44ABDBA983' OR GUID = N'8483C14A-5E50-4861-99E0-BC65076E4FC8' " +
            "OR GUID = N'B3680909-CBAF-4B27-8330-DFD6F8DA57AE' OR GUID = N'D1F00DBD-D8CC-4A43-9446-EC47ABB1D938'",
            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false,
            ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (!ErrorAnalizer(ActiveDatabase))
            {
                return false;
            }
            return true;
        }
        //********************************************************************
        private void SaveViewInfo(string FilterXML)
        {
            // Nothing is written to the database here; only the rows loaded by PrepareTables
            // change. The FilterXML parameter hides the field of the same name. An empty argument
            // keeps the stored filter.
            DBViewNames.Rows[0]["ViewDeclaration"] = SQLViewDeclaration;
            if (FilterXML != "")
            {
                DBViewNames.Rows[0]["Filter"] = FilterXML;
            }
            // Puts FieldDescription back into slot 1. If FieldDescription was replaced by another
            // table, a later save of WorkingDataTable then uses the replacement.
            WorkingDataTable[1] = FieldDescription;
        }
        //********************************************************************
        private void UpdateCountryCodes()
        {
            // Country names and codes are read from InitDatabase with no transaction. Each code is
            // written to the ActiveDatabase row with the same Name. Names found only in
            // InitDatabase update no row, and countries found only in ActiveDatabase keep their
            // code.
            DataTable OA_Country = new DataTable();
            MyORIS_Tools.FillDataTableFromDatabase
            ("SELECT [Name],[CountryCode] FROM [OA_Country]",
            OA_Country,
            InitDatabase.DBCeConnection, InitDatabase.DBConnection, InitDatabase.CommandTimeout,
              null,null);
            foreach (DataRow row in OA_Country.Rows)
            {
                // The result of each UPDATE is not checked, so one failing row does not stop the
                // others.
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_Country] SET [CountryCode] = '" 
                + QuoteSqlValue(row["CountryCode"].ToString()) + "' WHERE [Name] = '" + QuoteSqlValue(row["Name"].ToString()) + "'",
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }
        //********************************************************************
        private void SetViewDefault()
        {
            // Every view name that InitDatabase has is marked IsDefault=1 in ActiveDatabase. Views
            // that exist only in ActiveDatabase keep their current IsDefault.
            DataTable OA_Views = new DataTable();
            MyORIS_Tools.FillDataTableFromDatabase
            ("SELECT [ViewName] FROM [OA_Views]",
            OA_Views,
            InitDatabase.DBCeConnection, InitDatabase.DBConnection, InitDatabase.CommandTimeout,
           null, null);
            foreach (DataRow row in OA_Views.Rows)
            {
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_Views] SET [IsDefault]=1 WHERE [ViewName] = '"
                + QuoteSqlValue(row["ViewName"].ToString()) + "'",
              ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
              false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }
        //********************************************************************
        private void SetTaskMenuDefault()
        {
            // Same pattern as SetViewDefault, keyed by GUID. Menu entries found only in
            // ActiveDatabase are not marked.
            DataTable OA_TaskMenu = new DataTable();
            MyORIS_Tools.FillDataTableFromDatabase
            ("SELECT [GUID] FROM [OA_TaskMenu]",
            OA_TaskMenu,
            InitDatabase.DBCeConnection, InitDatabase.DBConnection, InitDatabase.CommandTimeout,
            null,null);
            foreach (DataRow row in OA_TaskMenu.Rows)
            {
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_TaskMenu] SET [IsDefault]=1 WHERE [GUID] = '"
                + QuoteSqlValue(row["GUID"].ToString()) + "'",
              ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
              false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }
        //********************************************************************
        private bool Deleteiew(string ViewName, bool ClearError = true)
        {
            // Compact has no database views, so only the server edition drops one. The name goes
            // into DROP VIEW without quoting, as written.
            if (!ActiveDatabase.isDBCompactEdition)//если не компактная версия, удаляем представление
            {
                MyORIS_Tools.RunSQLCommand
               ("DROP VIEW " + ViewName,
               ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
               ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans,ActiveDatabase.oTrans);
            }
            // Must run before the OA_Views delete. Its subquery finds the view's id through
            // OA_Views; with the parent row gone first, the field rows would remain.
            MyORIS_Tools.RunSQLCommand
            ("DELETE [OA_ViewFields] WHERE [OA_ViewsID] IN (SELECT [OA_ViewsID] FROM [OA_Views]" +
            "  WHERE [ViewName] = N'" + QuoteSqlValue(ViewName) + "')",
            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
            ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans,ActiveDatabase.oTrans);

            MyORIS_Tools.RunSQLCommand
            ("DELETE [OA_Views]" +
            "  WHERE [ViewName] = N'" + QuoteSqlValue(ViewName) + "'",
            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
            ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans,ActiveDatabase.oTrans);
            // None of the three statements is checked. With ClearError true any error they raised
            // is wiped, and true is returned either way. With false the error stays on
            // ActiveDatabase for the caller.
            if(ClearError)
            {
                ActiveDatabase.ErrorClear();
            }
            return true;            
        }

        /// <summary>
        /// Copies one view definition, with its fields and related views, from InitDatabase into
        /// ActiveDatabase. An existing view keeps its OA_ViewsID, and fields marked IsUserField are
        /// carried over. Any read or save failure is routed to SaveViewNamesForFinalUpdate rather
        /// than stopping here.
        /// </summary>
        private bool AddUpdateView(string ViewName, bool ClearError=true)
        {
            MyORIS_Interface.SetStatusBarLabel("UpdateView: " + ViewName);

            int iValue = 0;

            // This id is looked up in the active database. Empty means the view is new there and
            // is inserted; otherwise it is overwritten in place under the same id.
            string SourseOA_ViewsID = MyORIS_Tools.GetValue("OA_ViewsID", "OA_Views", "ViewName=N'" + QuoteSqlValue(ViewName) + "'",
                 ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);


            // The source rows are selected by ViewName rather than by id, because InitDatabase's
            // ids need not equal ActiveDatabase's. Fields are read in SequenceNumber order.
            MySaveDataToDatabase = new ORIS_Tools.SaveDataToDatabasestruct[3];
            WorkingDataTable = new DataTable[3];
            MySaveDataToDatabase[0].TableName = "OA_Views";//представление
            MySaveDataToDatabase[0].ID_FieldName = "OA_ViewsID";
            MySaveDataToDatabase[0].WHERE_String = "WHERE ViewName=N'" + QuoteSqlValue(ViewName) + "'";
            MySaveDataToDatabase[1].TableName = "OA_ViewFields";//Поля представления
            MySaveDataToDatabase[1].ID_FieldName = "OA_ViewFieldsID";
            MySaveDataToDatabase[1].WHERE_String = "WHERE OA_ViewsID IN (SELECT OA_ViewsID FROM OA_Views" +
                " WHERE ViewName=N'" + QuoteSqlValue(ViewName) + "')";
            MySaveDataToDatabase[1].ORDERBY_String = "[SequenceNumber]";
            MySaveDataToDatabase[2].TableName = "OA_ViewRelated";//связанные представления
            MySaveDataToDatabase[2].ID_FieldName = "OA_ViewRelatedID";
            MySaveDataToDatabase[2].WHERE_String = "WHERE OA_ViewsID IN (SELECT OA_ViewsID FROM OA_Views" +
                " WHERE ViewName=N'" + QuoteSqlValue(ViewName) + "')";
            //reading from the initial database
            if (!MyORIS_Tools.ReadDataFromDatabase(1, InitDatabase.DBCeConnection, MySaveDataToDatabase, WorkingDataTable,
                null, 0))
            {
                // A read failure does not stop the upgrade. The view is queued, and the return
                // value is ClearError.
                return SaveViewNamesForFinalUpdate(ViewName, ClearError);
            }

            // New view: the rows read from InitDatabase are saved as they are, with mode 0 and the
            // id returned through iValue. The existing-view branch uses mode 1 with iValue preset.
            if (MyORIS_Tools.GetStringValue(SourseOA_ViewsID) == "")
            {
                // The two branches differ only in passing the Compact or the server connection
                // with its matching transaction.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    if (!MyORIS_Tools.SaveOneToManyDataToDatabase(0, ref iValue, 0,
                         "", ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, 0,
                       MySaveDataToDatabase, WorkingDataTable, false, ActiveDatabase.OA_UsersID, GetType().Name))
                    {
                        return SaveViewNamesForFinalUpdate(ViewName, ClearError);
                    }
                }
                else
                {
                    if (!MyORIS_Tools.SaveOneToManyDataToDatabase(0, ref iValue, 0,
                         "", ActiveDatabase.DBConnection, ActiveDatabase.oTrans, 0,
                       MySaveDataToDatabase, WorkingDataTable, false, ActiveDatabase.OA_UsersID, GetType().Name))
                    {
                        return SaveViewNamesForFinalUpdate(ViewName, ClearError);
                    }
                }
            }
            else
            {
                // An existing view keeps its ActiveDatabase id. Its current rows are read by that
                // id into the Dest structures, and their contents are then replaced by the source
                // rows.
                iValue = MyORIS_Tools.GetIntValue(SourseOA_ViewsID);
                MySaveDataToDatabaseDest = new ORIS_Tools.SaveDataToDatabasestruct[3];
                WorkingDataTableDest = new DataTable[3];
                MySaveDataToDatabaseDest[0].TableName = "OA_Views";//представление
                MySaveDataToDatabaseDest[0].ID_FieldName = "OA_ViewsID";
                MySaveDataToDatabaseDest[0].WHERE_String = "WHERE OA_ViewsID="+iValue;
                MySaveDataToDatabaseDest[1].TableName = "OA_ViewFields";//Поля представления
                MySaveDataToDatabaseDest[1].ID_FieldName = "OA_ViewFieldsID";
                MySaveDataToDatabaseDest[1].WHERE_String = "WHERE OA_ViewsID=" + iValue;
                MySaveDataToDatabaseDest[1].ORDERBY_String = "[SequenceNumber]";
                MySaveDataToDatabaseDest[2].TableName = "OA_ViewRelated";//связанные представления
                MySaveDataToDatabaseDest[2].ID_FieldName = "OA_ViewRelatedID";
                MySaveDataToDatabaseDest[2].WHERE_String = "WHERE OA_ViewsID=" + iValue;
                //reading from the active database
                if (!MyORIS_Tools.ReadDataFromDatabase(1, MySaveDataToDatabaseDest, WorkingDataTableDest,
               ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans,
               ActiveDatabase.DBConnection, ActiveDatabase.oTrans, ActiveDatabase.ConnectionTimeout))
                {
                    return SaveViewNamesForFinalUpdate(ViewName, ClearError);
                }
                //копируем и сохраняем представление
                WorkingDataTableDest[0].Clear();
                // Each source view row is copied into a fresh destination row. OA_ViewsID is then
                // forced to the ActiveDatabase id, so the saved row keeps the existing key.
                for (int i = 0; i < WorkingDataTable[0].Rows.Count; i++)
                {
                    DataRow row = WorkingDataTableDest[0].NewRow();
                    MyORIS_Tools.CopyDataTableRow(WorkingDataTable[0], i, row);
                    row["OA_ViewsID"] = iValue;
                    WorkingDataTableDest[0].Rows.Add(row);
                }

                // Stays an empty table unless the active view has at least one user field. The
                // loops below then do nothing.
                DataTable UserFields = new DataTable();

                
                // Older databases may lack the IsUserField column; then no user fields are kept.
                if (MyORIS_Tools.CheckColumnExistanceInDataTable(WorkingDataTableDest[1],"IsUserField"))  //проверяет наличие колонки IsUserField
                {
                    // Counts the destination's user fields before they are cleared. No match
                    // leaves UserFields as an empty table.
                    DataRow[] DR = WorkingDataTableDest[1].Select("[IsUserField] = 1");//Проверяем наличие пользовательских полей
                    if (DR.Length != 0)//Если есть, то сохраняем
                    {
                        // The whole field table is copied, not just the user rows. The loops below
                        // filter on IsUserField again for that reason.
                        UserFields = WorkingDataTableDest[1].Copy();
                    }
                    DR = null;
                }
                // Must run after the copy above, or the user fields would be lost with the old
                // field rows.
                WorkingDataTableDest[1].Clear();
                //копируем и сохраняем поля представления
                for (int i = 0; i < WorkingDataTable[1].Rows.Count; i++)
                {
                    // Each source field row becomes a new destination row under the ActiveDatabase
                    // view id. The source field list fully replaces the old non-user fields.
                    DataRow row = WorkingDataTableDest[1].NewRow();
                    MyORIS_Tools.CopyDataTableRowByColumnName(WorkingDataTable[1], WorkingDataTable[1].Rows[i], row);
                    row["OA_ViewsID"] = iValue;
                    WorkingDataTableDest[1].Rows.Add(row);
                }

                //Разруливаем пользовательские поля
                try
                {
                    if (UserFields != null)//есть пользовательские поля
                    {
                        //копируем строки пользовательских полей добавляем в таблицу WorkingDataTableDest[1]
                        for (int i = 0; i < UserFields.Rows.Count; i++)
                        {
                            // Only rows flagged IsUserField are re-added. Other rows in the
                            // UserFields copy are old standard fields, already replaced by the
                            // source list.
                            if (MyORIS_Tools.GetBooleanValue(UserFields.Rows[i]["IsUserField"].ToString()))//Проверка на пользовательское поле
                            {
                                DataRow row = WorkingDataTableDest[1].NewRow();//Добавляем пользовательские поля
                                MyORIS_Tools.CopyDataTableRowByColumnName(UserFields, UserFields.Rows[i], row);
                                row["OA_ViewsID"] = iValue;
                                // The old ParentID points at an id from the previous field rows,
                                // which no longer apply. It is reset to 0, and the parent is found
                                // again by Description in the next loop.
                                row["ParentID"] = 0;
                                WorkingDataTableDest[1].Rows.Add(row);
                            }
                        }
                        //Разруливаем иерархию пользовательских полей
                        for (int i = 0; i < UserFields.Rows.Count; i++)
                        {
                            if (MyORIS_Tools.GetBooleanValue(UserFields.Rows[i]["IsUserField"].ToString()))//Проверка на пользовательское поле
                            {
                                // Each user field's parent is found in UserFields by old ID. The
                                // new list is then searched for a row with the parent's
                                // Description, and the child's ParentID is set to that row's ID.
                                // Example: field Net with ParentID 5, where row ID 5 is Totals,
                                // and Totals has ID 12 in the new list; Net then gets ParentID 12.
                                int PatentPos = MyORIS_Tools.FindInDataTable(UserFields, "ID", UserFields.Rows[i]["ParentID"].ToString(), 0, false);
                                if (PatentPos != -1)//Есть родитель
                                {
                                    int PatentPosDest = MyORIS_Tools.FindInDataTable
                                   (WorkingDataTableDest[1], "Description", UserFields.Rows[PatentPos]["Description"].ToString(), 0, false);
                                    // Both lookups take the first row with that Description,
                                    // starting at 0. If either Description is missing from the new
                                    // list, ParentID stays 0 as set above.
                                    if (PatentPosDest != -1)//найден поиск с таким описанием и с новым родителем
                                    {
                                        PatentPos = MyORIS_Tools.FindInDataTable
                                       (WorkingDataTableDest[1], "Description", UserFields.Rows[i]["Description"].ToString(), 0, false);
                                        if (PatentPos != -1)//Нашли узел
                                        {
                                            WorkingDataTableDest[1].Rows[PatentPos]["ParentID"] = WorkingDataTableDest[1].Rows[PatentPosDest]["ID"];
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                UserFields = null;
                //копируем и сохраняем RelatedViews
                WorkingDataTableDest[2].Clear();
                // Related views are replaced the same way as the view row: each row is copied and
                // forced to the ActiveDatabase id.
                for (int i = 0; i < WorkingDataTable[2].Rows.Count; i++)
                {
                    DataRow row = WorkingDataTableDest[2].NewRow();
                    MyORIS_Tools.CopyDataTableRow(WorkingDataTable[2], i, row);
                    row["OA_ViewsID"] = iValue;
                    WorkingDataTableDest[2].Rows.Add(row);
                }
                // Mode 1 with iValue preset saves over the existing id, in contrast with the mode
                // 0 insert used for a new view.
                if (ActiveDatabase.isDBCompactEdition)
                {
                    if (!MyORIS_Tools.SaveOneToManyDataToDatabase(1, ref iValue, 0,
                       "", ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, 0,
                       MySaveDataToDatabaseDest, WorkingDataTableDest, false, ActiveDatabase.OA_UsersID, GetType().Name))
                    {
                         return SaveViewNamesForFinalUpdate(ViewName, ClearError);
                    }
                }
                else
                {
                    if (!MyORIS_Tools.SaveOneToManyDataToDatabase(1, ref iValue, 0,
                       "", ActiveDatabase.DBConnection, ActiveDatabase.oTrans, 0,
                       MySaveDataToDatabaseDest, WorkingDataTableDest, false, ActiveDatabase.OA_UsersID, GetType().Name))
                    {
                        return SaveViewNamesForFinalUpdate(ViewName, ClearError);
                    }
                }
            }
            // Runs only after a successful save; its own failure only queues the view.
            RebuildViewDescription(ViewName, ClearError);
            // Returns true even when RebuildViewDescription queued the view, because that failure
            // is left to ViewFinalUpdate.
            return true;
        }

        private bool RebuildViewDescription(string ViewName, bool ClearError = true)
        {

            // Adding and then removing the same temporary field leaves the field list as it was.
            // The pair exists only for what those two calls do to the stored view along the way.
            // If either step fails, the view is queued for the final pass.
            if (!Upgrade_AddRemoveViewFields(ViewName, "", "OA_TMP_Field",//добавляем поле
              "CASE WHEN 1=2 THEN 0 ELSE 1 END", "1234567890", false, false, true,
              false, "", "", "", "", false, "", 0, false, false, true, "-1"))
            {
                return SaveViewNamesForFinalUpdate(ViewName, ClearError);
            }

            if (!Upgrade_AddRemoveViewFields(ViewName, "", "OA_TMP_Field", "", "", false, false, false,
              false, "", "", "", "", false, "", 0, false, false, false, "-1"))//Удаляем поле
            {
                return SaveViewNamesForFinalUpdate(ViewName, ClearError);
            }
            // Both steps succeeded, so the view is not queued.
            return true;
        }

        /// <summary>
        /// Queues a view that could not be copied so ViewFinalUpdate can retry it. The return value
        /// is ClearError itself. On a normal pass (true) the error is cleared and the caller sees
        /// success, so the upgrade continues. On the final pass (false) the failure reaches the
        /// caller. A view name is queued once only; a repeat returns without adding a row.
        /// </summary>
        private bool SaveViewNamesForFinalUpdate(string ViewName,bool ClearError)
        {
            // The table starts with no columns, so the Name column is created on first use.
            if (ViewNamesForFinalUpdate.Columns.Count == 0)
            {
                ViewNamesForFinalUpdate.Columns.Add("Name", typeof(string));
            }
            // The error is cleared before the duplicate check, so it is also cleared when the name
            // is already queued.
            if (ClearError)
            {
                ActiveDatabase.ErrorClear();
            }
            // FindInDataTable gives -1 when the name is not yet in the table.
            int FoundIndex = MyORIS_Tools.FindInDataTable(ViewNamesForFinalUpdate, "Name", ViewName, 0, false);
            if(FoundIndex != -1)
            {
                return ClearError;
            }

            DataRow Row = ViewNamesForFinalUpdate.NewRow();
            Row[0] = ViewName;
            ViewNamesForFinalUpdate.Rows.Add(Row);
            return ClearError;
            
        }
        /// <summary>
        /// Retries every queued view with ClearError false, so a view that still fails stops the
        /// loop and the upgrade gets false. No column or no rows means nothing was queued.
        /// </summary>
        private bool ViewFinalUpdate()
        {
            if (ViewNamesForFinalUpdate.Columns.Count == 0)
            {
                return true;
            }

            if (ViewNamesForFinalUpdate.Rows.Count == 0)
            {
                return true;
            }

            foreach (DataRow Row in ViewNamesForFinalUpdate.Rows)
            {
                // AddUpdateView can queue the same name again here, but duplicates are skipped, so
                // the row count does not grow during the loop.
                if (!AddUpdateView(Row["Name"].ToString(), false))
                {
                    // The first view that still fails ends the retry. Views later in the queue are
                    // not tried, and the error stays on ActiveDatabase because ClearError is
                    // false.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Finds managerial entries of the one transaction type named by GUID whose item differs
        /// from the item of the account on their linked entry, or whose entry has no account item.
        /// Only non-delayed transactions with entries and items with ItemType below 2 are included.
        /// The rows are ordered by transaction then entry, so neighbours in the same transaction
        /// are adjacent.
        /// </summary>
        private void CorrectManagerialEntries()
        {

            // The RIGHT JOINs start from every managerial entry. The WHERE conditions on
            // transaction, item and type then drop entries that lack those links.
            // EntriesOA_ItemsID is the item of the account on the linked entry; it is NULL when
            // the entry or its account item is missing, and the IS NULL test keeps those rows.
            DataTable OA_ManagerialEntries  = new DataTable();
            MyORIS_Tools.FillDataTableFromDatabase
            ("SELECT [OA_ManagerialEntries].[OA_TransactionsID],[OA_ManagerialEntries].[OA_EntriesID],[OA_ManagerialEntries].[OA_ManagerialEntriesID]" +
              ", [OA_ManagerialEntries].[OA_ItemsID] AS [OA_ItemsID],[OA_Accounts1].[OA_ItemsID] AS [EntriesOA_ItemsID]" +
            " FROM [OA_Accounts] AS [OA_Accounts1] RIGHT JOIN " +
            " ([OA_Entries] AS [OA_Entries1] RIGHT JOIN ([OA_TransactionTypes] AS [OA_TransactionTypes1] RIGHT JOIN ([OA_Items] AS [OA_Items1] " +
            "RIGHT JOIN ([OA_Transactions] AS [OA_Transactions1] RIGHT JOIN [OA_ManagerialEntries] " +
            "ON [OA_Transactions1].[OA_TransactionsID]=[OA_ManagerialEntries].[OA_TransactionsID]) ON [OA_Items1].[OA_ItemsID]=[OA_ManagerialEntries].[OA_ItemsID]) " +
            "ON [OA_TransactionTypes1].[OA_TransactionTypesID]=[OA_Transactions1].[OA_TransactionTypesID]) ON [OA_Entries1].[OA_EntriesID]=[OA_ManagerialEntries].[OA_EntriesID]) " +
            "ON [OA_Accounts1].[OA_AccountsID]=[OA_Entries1].[OA_AccountsID]" +
            " WHERE [OA_Transactions1].[Delay]=0 AND [OA_Transactions1].[HasEntries]=1 AND [OA_Items1].[ItemType]<2 AND " +
            "([OA_ManagerialEntries].[OA_ItemsID]<>[OA_Accounts1].[OA_ItemsID] OR  [OA_Accounts1].[OA_ItemsID] IS NULL) AND " +
            "[OA_TransactionTypes1].[OA_TransactionTypesID] IN " +
            " (SELECT [OA_TransactionTypesID] FROM [OA_TransactionTypes] WHERE GUID =N'DBE6D069-453E-4DB5-A010-D528DD66227D')" +
              "   ORDER BY [OA_TransactionsID],[OA_EntriesID]",
            OA_ManagerialEntries,
            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
            ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // Each row is compared with the next row only. Two rows are paired when they share
            // OA_TransactionsID; the last row of a transaction, and the last row overall, take the
            // single-row path instead.
            int NextRow = -1;
            // Trace with rows A and B in transaction 1 and C in transaction 2. At A, the pair A,B
            // is checked. At B, the next row C is in another transaction, so B takes the
            // single-row path. At C, the last row, C takes the single-row path. A row can
            // therefore be handled twice, first as NextRow and then as CurrentRow.
            for (int i = 0; i < OA_ManagerialEntries.Rows.Count; i++)
            {
                DataRow CurrentRow = OA_ManagerialEntries.Rows[i];
                if(i < OA_ManagerialEntries.Rows.Count - 1)
                {
                    NextRow = i + 1;
                    DataRow NNRow = OA_ManagerialEntries.Rows[NextRow];
                    if(MyORIS_Tools.GetIntValue(CurrentRow["OA_TransactionsID"].ToString()) == MyORIS_Tools.GetIntValue(NNRow["OA_TransactionsID"].ToString()))
                    {
                        CorrectManagerialEntriesOA_EntriesID(CurrentRow, NNRow);
                    }
                    else
                    {
                        CorrectManagerialEntriesLastInTransaction(CurrentRow);
                    }
                }
                else
                {
                    CorrectManagerialEntriesLastInTransaction(CurrentRow);
                }
            }
        }

        /// <summary>
        /// If the current entry's item matches the account item of the next row's entry, the link
        /// is moved. For example, current row (entry 10, item 7) and next row (entry 11, account
        /// item 7): the current row gets OA_EntriesID 11 and the next row gets NULL. The order of
        /// the two updates does not matter, since each targets its own row id. Nothing happens when
        /// the items differ.
        /// </summary>
        private void CorrectManagerialEntriesOA_EntriesID(DataRow CurrentRow, DataRow NextRow)
        {
            if (MyORIS_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString()) ==  MyORIS_Tools.GetIntValue(NextRow["EntriesOA_ItemsID"].ToString()))
            {
                // The ids are taken from the integer columns read above and placed in the SQL text
                // directly, without QuoteSqlValue. The result of each UPDATE is not checked.
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_ManagerialEntries] SET [OA_EntriesID]=" + NextRow["OA_EntriesID"].ToString() + " WHERE [OA_ManagerialEntriesID]= "
                + CurrentRow["OA_ManagerialEntriesID"].ToString() ,
               ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
               ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

                // The next row is unlinked so two managerial entries do not point at the same
                // entry. The DataTable is not updated, so the loop still sees the values read at
                // the start.
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_ManagerialEntries] SET [OA_EntriesID]=NULL WHERE [OA_ManagerialEntriesID]= " 
                + NextRow["OA_ManagerialEntriesID"].ToString(),
               ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
               ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }
        }
    }
}
