/*
 * Merges OA_DebitorCreditor rows that share the same Code and then rebuilds
 * IndxOA_DebitorCreditor1 as a unique index on Code. It does this only when the database reports
 * that index as not unique. For each duplicated Code, one row's ID is kept and the others are
 * recorded in a shared map. Accounts, their entries and the referencing tables are moved onto the
 * kept ID. Then the extra rows are deleted and the index is dropped and recreated. Every step goes
 * through DORVOTRO_Tools with the active database's connections and transactions, and any nonzero
 * ErrorNumber ends the run with false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using GalmeBex;
using System.Resources;

namespace OA_BusinessObject
{
    public class CorrectDebitorCreditorIndex
    {
        private DataBase _activeDatabase;
        private DORVOTRO_Tools _dorvotro_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Keys are the kept OA_DebitorCreditorID of each duplicated Code; values are the other IDs
        /// with that Code. GetDuplicatedIDs fills it, and every later step reads it.
        /// </summary>
        private Dictionary<string, List<string>> _duplicateIDsList = new Dictionary<string, List<string>>();
        /// <summary>
        /// Set only by the DBTableIndexes catch blocks, with one message and source entry per
        /// reported error.
        /// </summary>
        public string ErrorDescription = "";

        public CorrectDebitorCreditorIndex(DataBase ActiveDatabase)
        {
            _activeDatabase = ActiveDatabase;
        }

        /// <summary>
        /// The order matters: accounts first, then foreign keys, then deletion of the extra rows,
        /// then the index. The unique index can only be built once each Code is left on a single
        /// row.
        /// </summary>
        public bool CorrectDebitorCreditorUniqueIndex()
        {
            if (!CorrectionIsNecessary())
            {
                return true;
            }
            // GetDuplicatedIDs returns false only for an empty table. With rows but no duplicates,
            // it returns true and the loops below run over an empty map.
            if (GetDuplicatedIDs())
            {
                if (!CorrectAccountsAndEntries())
                {
                    return false;
                }
                // Each of these tables references a debitor/creditor through a column named
                // OA_DebitorCreditorID, and each is repointed to the kept ID.
                string[] tableNameList = new string[]
                {
                    "OA_Agreements",
                    "OA_BinaryDocuments",
                    "OA_Items",
                    "OA_ManagerialEntries",
                    "OA_ManufacturingPlanningOrder",
                    "OA_DebitorCreditorAddresses",
                    "OA_DebitorCreditorBankAccounts",
                    "OA_DebitorCreditorPhones",
                    "OA_DocumentLinkedPersons",
                    "OA_LegalIdentifiers",
                    "OA_Employee"
                };
                foreach (string item in tableNameList)
                {
                    if (!CorrectTableDebitorCreditorID(item, "OA_DebitorCreditorID"))
                    {
                        return false;
                    }
                }
                // OA_Transactions references debitors/creditors through these five columns, and
                // each is repointed in turn.
                string[] fieldNameList = new string[] { "PayerID", "ReceiverID", "SupplierID", "SellerID", "BuyerID" };
                foreach (string item in fieldNameList)
                {
                    if (!CorrectTableDebitorCreditorID("OA_Transactions", item))
                    {
                        return false;
                    }
                }
            }
            // Runs after all repointing so that no moved reference still names a row that this
            // step removes.
            if (!DeleteUnneededDebitorCreditorIDs())
            {
                return false;
            }
            if (!CreateUniqueIndex())
            {
                return false;
            }
            return true;
        }

        private bool DeleteUnneededDebitorCreditorIDs()
        {
            foreach (KeyValuePair<string, List<string>> duplicateIDRows in _duplicateIDsList)
            {
                // Rows are chosen by Code in SQL, not from the map's value list. Example: Code C1
                // on IDs 5, 9 and 12 with key "5" deletes rows 9 and 12 and keeps 5.
                _dorvotro_Tools.RunSQLCommand("DELETE FROM [OA_DebitorCreditor] WHERE [OA_DebitorCreditorID] IN (SELECT [OA_DebitorCreditorID] FROM OA_DebitorCreditor WHERE [Code] IN (SELECT [Code] FROM OA_DebitorCreditor WHERE OA_DebitorCreditorID = " + duplicateIDRows.Key + ") AND OA_DebitorCreditorID <> " + duplicateIDRows.Key + ")",
                    _activeDatabase.DBCeConnection,
                    _activeDatabase.DBConnection,
                    _activeDatabase.CommandTimeout, false, _activeDatabase.oCeTrans, _activeDatabase.oTrans);
                if (_dorvotro_Tools.ErrorNumber != 0)
                {
                    return false;
                }
            }
            return true;
        }

        private bool CorrectTableDebitorCreditorID(string tableName, string fieldName)
        {
            foreach (KeyValuePair<string, List<string>> duplicateIDRows in _duplicateIDsList)
            {
                // Every ID sharing the key's Code, the key included, is set to the key. For Code
                // C1 on IDs 5, 9 and 12, fields holding 5, 9 or 12 all become 5.
                _dorvotro_Tools.RunSQLCommand("UPDATE [" + tableName + "] SET [" + fieldName + "] = " + duplicateIDRows.Key + " WHERE [" + fieldName + "] IN (SELECT [OA_DebitorCreditorID] FROM OA_DebitorCreditor WHERE [Code] IN (SELECT [Code] FROM OA_DebitorCreditor WHERE OA_DebitorCreditorID = " + duplicateIDRows.Key + "))",
                    _activeDatabase.DBCeConnection,
                    _activeDatabase.DBConnection,
                    _activeDatabase.CommandTimeout, false, _activeDatabase.oCeTrans, _activeDatabase.oTrans);
                if (_dorvotro_Tools.ErrorNumber != 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Within each ParentID group, accounts linked to any ID of one duplicate set are merged
        /// into the first such account. Their entries move to it, and it is relinked to the kept
        /// debitor/creditor ID.
        /// </summary>
        private bool CorrectAccountsAndEntries()
        {
            // Read once. The SQL changes below are not written back into this table, so each pass
            // sees the rows as first loaded.
            DataTable accounts = GetOATable("OA_Accounts");
            foreach (KeyValuePair<string, List<string>> duplicateIDRows in _duplicateIDsList)
            {
                // Grouping is rebuilt for each duplicate set from the same in-memory rows, so each
                // pass yields the same groups.
                List<IGrouping<object, DataRow>> groupedAccounts = (from gr in accounts.AsEnumerable() group gr by gr["ParentID"]).ToList();
                foreach (IGrouping<object, DataRow> parentAccount in groupedAccounts)
                {
                    string idToUse = "";
                    List<string> IDsToDelete = new List<string>();
                    List<string> debitorCreditorIDs = new List<string>();
                    debitorCreditorIDs.Add(duplicateIDRows.Key);
                    debitorCreditorIDs.AddRange(duplicateIDRows.Value);
                    bool first = true;
                    // IDs are compared as strings, matching how the map stores them.
                    foreach (DataRow account in parentAccount.Where(w => debitorCreditorIDs.Contains(w["OA_DebitorCreditorID"].ToString())))
                    {
                        if (first)
                        {
                            first = false;
                            idToUse = account["OA_AccountsID"].ToString();
                        }
                        else
                        {
                            IDsToDelete.Add(account["OA_AccountsID"].ToString());
                        }
                    }
                    // Entries are moved before the accounts are deleted, so no entry is left
                    // pointing at a removed account.
                    if (IDsToDelete.Count > 0)
                    {
                        _dorvotro_Tools.RunSQLCommand("UPDATE [OA_Entries] SET [OA_AccountsID] = " + idToUse + " WHERE [OA_AccountsID] IN (" + String.Join(",", IDsToDelete) + ")",
                            _activeDatabase.DBCeConnection,
                            _activeDatabase.DBConnection,
                            _activeDatabase.CommandTimeout, false, _activeDatabase.oCeTrans, _activeDatabase.oTrans);
                        if (_dorvotro_Tools.ErrorNumber != 0)
                        {
                            return false;
                        }
                        _dorvotro_Tools.RunSQLCommand("DELETE FROM [OA_Accounts] WHERE [OA_AccountsID] IN (" + String.Join(",", IDsToDelete) + ")",
                            _activeDatabase.DBCeConnection,
                            _activeDatabase.DBConnection,
                            _activeDatabase.CommandTimeout, false, _activeDatabase.oCeTrans, _activeDatabase.oTrans);
                        if (_dorvotro_Tools.ErrorNumber != 0)
                        {
                            return false;
                        }
                    }
                    // Set whenever at least one account under this parent matched. A single match
                    // is still relinked from a duplicate ID to the kept one.
                    if (idToUse != "")
                    {
                        _dorvotro_Tools.RunSQLCommand("UPDATE [OA_Accounts] SET [OA_DebitorCreditorID] = " + duplicateIDRows.Key + " WHERE [OA_AccountsID] = " + idToUse,
                            _activeDatabase.DBCeConnection,
                            _activeDatabase.DBConnection,
                            _activeDatabase.CommandTimeout, false, _activeDatabase.oCeTrans, _activeDatabase.oTrans);
                        if (_dorvotro_Tools.ErrorNumber != 0)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        private bool CreateUniqueIndex()
        {
            // The existing non-unique index is dropped first because the new one reuses its name.
            _dorvotro_Tools.RunSQLCommand("DROP INDEX OA_DebitorCreditor.IndxOA_DebitorCreditor1",
                _activeDatabase.DBCeConnection,
                _activeDatabase.DBConnection,
                _activeDatabase.CommandTimeout, false, _activeDatabase.oCeTrans, _activeDatabase.oTrans);
            if (_dorvotro_Tools.ErrorNumber != 0)
            {
                return false;
            }
            // The result of RunSQLCommand is returned as this step's result. Creation succeeds
            // only if no Code value is repeated in OA_DebitorCreditor.
            return _dorvotro_Tools.RunSQLCommand("CREATE UNIQUE INDEX IndxOA_DebitorCreditor1 ON OA_DebitorCreditor (Code)",
                _activeDatabase.DBCeConnection,
                _activeDatabase.DBConnection,
                _activeDatabase.CommandTimeout, false, _activeDatabase.oCeTrans, _activeDatabase.oTrans);
        }

        private bool GetDuplicatedIDs()
        {
            DataTable debitorCreditors = GetOATable("OA_DebitorCreditor");
            if (debitorCreditors.Rows.Count == 0)
            {
                return false;
            }
            bool first = true;
            // Only Codes held by more than one row form a group. Rows with a unique Code never
            // enter the map.
            List<IGrouping<object, DataRow>> groupedDC = (from gr in debitorCreditors.AsEnumerable() group gr by gr["Code"] into w where w.Count() > 1 select w).ToList();
            foreach (IGrouping<object, DataRow> DC in groupedDC)
            {
                // Within a group, the first row in table order is kept and the rest are listed.
                first = true;
                string idToUse = "";
                List<string> rowsToDelete = new List<string>();
                foreach (DataRow dr in DC)
                {
                    if (first)
                    {
                        first = false;
                        idToUse = dr["OA_DebitorCreditorID"].ToString();
                    }
                    else
                    {
                        rowsToDelete.Add(dr["OA_DebitorCreditorID"].ToString());
                    }
                }
                // A row belongs to only one Code group, so each key is added once per call.
                _duplicateIDsList.Add(idToUse, rowsToDelete);
            }
            return true;
        }

        private DataTable GetOATable(string oaTableName)
        {
            DataTable accounts = new DataTable();
            // The whole table is loaded. The name is concatenated into the query text.
            _dorvotro_Tools.FillDataTableFromDatabase("SELECT * FROM " + oaTableName, accounts, _activeDatabase.DBCeConnection, _activeDatabase.DBConnection, _activeDatabase.CommandTimeout, _activeDatabase.oCeTrans, _activeDatabase.oTrans);
            return accounts;
        }

        private bool CorrectionIsNecessary()
        {
            if (_activeDatabase.isDBCompactEdition)
            {
                DataTable navIndexes = DBTableIndexes("OA_DebitorCreditor", _activeDatabase.DBCeConnection);
                // On SQL Server Compact the uniqueness flag is in the "unique" column. Select must
                // return at least one row for the index, otherwise indexing [0] throws. A
                // multi-column index yields one row per column, and the first is read.
                return !Boolean.Parse(navIndexes.Select("index_name = 'IndxOA_DebitorCreditor1'")[0]["unique"].ToString());
            }
            else
            {
                DataTable navIndexes = DBTableIndexes("OA_DebitorCreditor", _activeDatabase.DBConnection);
                // On SQL Server the flag is sys.indexes.is_unique, read from the first row for the
                // index name.
                return !Boolean.Parse(navIndexes.Select("index_name = 'IndxOA_DebitorCreditor1'")[0]["is_unique"].ToString());
            }
        }

        public DataTable DBTableIndexes(string TableName, SqlConnection DBConnection)
        {
            var calleDBTables = new DataTable();
            try
            {
                // Returns one row per indexed column of the named table, joining tables, indexes,
                // index columns and columns on object and index IDs, and leaves out primary keys.
                SqlDataAdapter adapter = new SqlDataAdapter("SELECT sys.tables.object_id, sys.tables.name as table_name, sys.columns.name as column_name, sys.indexes.name as index_name," +
                "sys.indexes.is_unique, sys.indexes.is_primary_key,sys.index_columns.is_descending_key  " +
                "FROM sys.tables, sys.indexes, sys.index_columns, sys.columns " +
                    "WHERE (sys.tables.object_id = sys.indexes.object_id AND sys.tables.object_id = sys.index_columns.object_id AND " +
                    "sys.tables.object_id = sys.columns.object_id AND sys.indexes.index_id = sys.index_columns.index_id AND " +
                    "sys.index_columns.column_id = sys.columns.column_id) " +
                    "AND sys.indexes.is_primary_key='false' AND sys.tables.name = @tableName", DBConnection);
                // The name is trimmed and passed as a parameter rather than concatenated.
                adapter.SelectCommand.Parameters.AddWithValue("@tableName", TableName.Trim());
                adapter.Fill(calleDBTables);
            }
            catch (SqlException SQluoEx)
            {
                // On failure the error text replaces any earlier description. The table is
                // returned with whatever Fill loaded, possibly nothing.
                ErrorDescription = "";
                for (int i = 0; i < SQluoEx.Errors.Count; i++)
                {
                    ErrorDescription = ErrorDescription +
                        "Index #" + i + "\n" +
                        "Message: " + SQluoEx.Errors[i].Message + "\n" +
                        "Source: " + SQluoEx.Errors[i].Source + "\n";
                }
            }
            return calleDBTables;
        }

        public DataTable DBTableIndexes(string TableName, SqlCeConnection DBCeConnection)
        {
            var calleDBTables = new DataTable();
            try
            {
                // Lists non-primary-key index rows from INFORMATION_SCHEMA.INDEXES, ordered by
                // index name and column position within the index.
                SqlCeDataAdapter adapter = new SqlCeDataAdapter("SELECT * FROM INFORMATION_SCHEMA.INDEXES  WHERE PRIMARY_KEY = 'FALSE' AND TABLE_NAME = @tableName ORDER BY INDEX_NAME,ORDINAL_POSITION ", DBCeConnection);
                adapter.SelectCommand.Parameters.AddWithValue("@tableName", TableName.Trim());
                adapter.Fill(calleDBTables);
            }
            catch (SqlCeException SQluoEx)
            {
                ErrorDescription = "";
                for (int i = 0; i < SQluoEx.Errors.Count; i++)
                {
                    ErrorDescription = ErrorDescription +
                        "Index #" + i + "\n" +
                        "Message: " + SQluoEx.Errors[i].Message + "\n" +
                        "Source: " + SQluoEx.Errors[i].Source + "\n";
                }
            }
            return calleDBTables;
        }
    }
}
