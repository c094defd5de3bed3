/*
 * Copies currency, exchange-rate and account tables from the OM database into the OA database,
 * then rebuilds the OA account and cash-flow hierarchies. The Fill_ methods load the shared
 * _columnMappings, _columnTypes and _duplicateFieldNames fields and pass them to CopyTableOM2OA,
 * along with a list of SpecialActions delegates that rewrite the loaded OM rows. Those delegates
 * turn OM foreign keys into OA keys through MakeIDSynchronisation, which matches rows on the
 * OM_Table_ID_Field_ column of the OA table. OrganizeOATableSpecificIDs translates parent links,
 * GeneratePaternIDs adds Level and Leaf, and OA_ParentIDAuxiliaryTable carries the result back: it
 * must be created first, is truncated after each use and is dropped at the end. Database errors
 * here are shown in a message box and reported as false or a plain return.
 */
using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceTools;
using JaldaDor;
using MelroRo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;
using IxsaLor;

namespace JaldaDor
{
    public partial class FormCopyOfManager : Form
	{
        /// <summary>
        /// Adds the column only when COL_LENGTH finds none, so repeating a call with the same names
        /// does nothing. dataType is inserted as raw SQL type text, for example "INT". If the table
        /// itself is missing, COL_LENGTH is also NULL and the ALTER fails, which ends in the
        /// message box.
        /// </summary>
        private void AddColumn2OATable(String oaTableName, String columnName, String dataType)
        {
            using (SqlConnection connection = new SqlConnection(_connectionDataOA.ConnectionString))
            {
                try
                {
                    connection.Open();

                    SqlCommand command = connection.CreateCommand();
                    command.CommandText = "IF COL_LENGTH('" + oaTableName + "','" + columnName + "') IS NULL BEGIN ALTER TABLE " + oaTableName + " ADD " + columnName + " " + dataType + " END";
                    command.CommandTimeout = _connectionDataOA.CommandTimeout;
                    command.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    // The error is shown and swallowed; since the method returns void, the caller
                    // gets no signal.
                    MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// listOfIDs is pasted verbatim into the IN list, so it must already be comma-separated SQL
        /// literals such as "4,9,12". A null, empty or blank list returns without touching the
        /// database. Rows are matched on the column that holds the OM transaction ID.
        /// </summary>
        private void DeleteOMTransactionIDsFromOATransactionTable(String listOfIDs)
        {
            if (String.IsNullOrWhiteSpace(listOfIDs))
            {
                return;
            }

            using (SqlConnection connection = new SqlConnection(_connectionDataOA.ConnectionString))
            {
                try
                {
                    connection.Open();

                    SqlCommand command = connection.CreateCommand();
                    command.CommandText = "DELETE FROM OA_Transactions WHERE OM_Table_ID_Field_TransactionsID IN (" + listOfIDs + ")";
                    command.CommandTimeout = _connectionDataOA.CommandTimeout;
                    command.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Rebuilds ParentID, Level and Leaf in the cash-flow category table from the OM
        /// AnalyticsID hierarchy. Returns false when writing them back fails.
        /// </summary>
        private bool UpdateCashflowCategoriesParentIDs(String omTableName, String oaTableName)
        {
            DataTable paternIDs = GeneratePaternIDs(omTableName, oaTableName, "AnalyticsID", "OA_CashflowCategoriesID");
            if (!UpdateParentIDs2SQLTable(paternIDs, oaTableName))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes ParentID, Level and Leaf row by row, with one parameterized UPDATE per row
        /// matched on the given ID column. There is no transaction: an error stops the loop, and
        /// rows already updated keep their new values.
        /// </summary>
        private void UpdateParentIDs2SQLTable_OLD(DataTable oaTable, String oaTableName, String oaTableIDFieldName)
        {
            // The ID parameter is named after the column, e.g. "@OA_AccountsID" for
            // oaTableIDFieldName "OA_AccountsID".
            String updateCommand = "UPDATE " + oaTableName + " SET ParentID = @ParentID, Level = @Level, Leaf = @Leaf WHERE " + oaTableIDFieldName + " = @" + oaTableIDFieldName;

            // Create and open the connection in a using block. This
            // ensures that all resources will be closed and disposed
            // when the code exits.
            using (SqlConnection connection = new SqlConnection(_connectionDataOA.ConnectionString))
            {
                try
                {
                    connection.Open();

                    foreach (DataRow dr in oaTable.Rows)
                    {
                        var command = connection.CreateCommand();
                        command.CommandText = updateCommand;
                        command.CommandTimeout = _connectionDataOA.CommandTimeout;
                        command.Parameters.AddWithValue("@ParentID", dr["ParentID"]);
                        command.Parameters.AddWithValue("@Level", dr["Level"]);
                        command.Parameters.AddWithValue("@Leaf", dr["Leaf"]);
                        command.Parameters.AddWithValue("@" + oaTableIDFieldName, dr[oaTableIDFieldName]);
                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Returns the OA rows with ParentID translated to OA IDs, Level set on every row and Leaf
        /// set on each non-root row. Example: OA rows 101 (root), 102 (parent 101) and 103 (parent
        /// 102) give the level map {101:1, 102:2}. Levels come out as 0, 1 and 2, and only 103 is a
        /// leaf because no row names it as parent. Root rows keep the Leaf value loaded from the OA
        /// table.
        /// </summary>
        private DataTable GeneratePaternIDs(String omTableName, String oaTableName, String omTableIDFieldName, String oaTableIDFieldName)
        {
            // With isNull false, a parent that has no OA match becomes "0", so its child is
            // treated as a root below.
            DataTable paternIDs = OrganizeOATableSpecificIDs(omTableName, oaTableName, omTableIDFieldName, oaTableIDFieldName, "ParentID", false);

            foreach (DataRow row in paternIDs.Select("ParentID = 0"))
            {
                row["Level"] = "0";
            }

            Dictionary<String, String> parentIDLevel = GenerateParentIDLevel(oaTableName, paternIDs, oaTableIDFieldName);

            // The indexer always finds its key, because the map holds every distinct non-zero
            // ParentID of this same table.
            foreach (DataRow row in paternIDs.Select("ParentID <> 0"))
            {
                // Level
                row["Level"] = parentIDLevel[row["ParentID"].ToString()];
                // Leaf
                row["Leaf"] = IsLeaf(row[oaTableIDFieldName].ToString(), parentIDLevel);
            }

            return paternIDs;
        }

        /// <summary>
        /// A row is a leaf when its ID is not a key of the map, i.e. no row has it as ParentID; the
        /// map's level values play no part here.
        /// </summary>
        private Boolean IsLeaf(String oaTableIDFieldValue, Dictionary<String, String> parentIDLevel)
        {
            return !parentIDLevel.ContainsKey(oaTableIDFieldValue);
        }

        /// <summary>
        /// Maps each distinct non-zero ParentID to the level its children sit at, found by walking
        /// up the chain with GetLevel. ToTable(true, "ParentID") removes duplicates, so Add never
        /// sees the same key twice.
        /// </summary>
        private Dictionary<String, String> GenerateParentIDLevel(String oaTableName, DataTable oaTable, String oaTableIDFieldName)
        {
            Dictionary<String, String> parentIDLevel = new Dictionary<String, String>();

            Int32 level;
            foreach (DataRow row in oaTable.DefaultView.ToTable(true, "ParentID").Select("ParentID <> 0"))
            {
                level = GetLevel(oaTableName, oaTable, row["ParentID"].ToString(), oaTableIDFieldName);
                parentIDLevel.Add(row["ParentID"].ToString(), level.ToString());
            }

            return parentIDLevel;
        }

        /// <summary>
        /// Counts the steps from parentID up to a root: a parent whose own ParentID is 0 returns 1,
        /// and each further ancestor adds 1. Every ID on the chain must belong to a row of oaTable,
        /// because Select(...)[0] throws IndexOutOfRangeException when nothing matches.
        /// </summary>
        private Int32 GetLevel(String oaTableName, DataTable oaTable, String parentID, String oaTableIDFieldName)
        {
            // parentID goes into the filter unquoted, so it is compared as a number against the ID
            // column.
            String upperParentID = oaTable.Select(oaTableIDFieldName + " = " + parentID)[0]["ParentID"].ToString();
            if (upperParentID == "0")
            {
                return 1;
            }

            return 1 + GetLevel(oaTableName, oaTable, upperParentID, oaTableIDFieldName);
        }

        /// <summary>
        /// Loads the OM table and the OA rows that carry an OM ID, then rewrites
        /// specificIDFieldName in those OA rows from OM values to the OA IDs of the rows they point
        /// at. Each value of that field must itself be an ID in the same OM table, as with
        /// ParentID. Example: OM row 15 has ParentID 7, and the OA row holding OM ID 7 has OA ID
        /// 102, so the map gains "7" → "102" and every OA row whose field reads 7 gets 102.
        /// </summary>
        private DataTable OrganizeOATableSpecificIDs(String omTableName, String oaTableName, String omTableIDFieldName, String oaTableIDFieldName, String specificIDFieldName, Boolean isNull)
        {
            // GenerateWhereString fills {FieldValue1} from the OM row's ID, giving e.g.
            // "OM_Table_ID_Field_AccountsID = '7'".
            String whereStringPattern = "OM_Table_ID_Field_" + omTableIDFieldName + " = '{FieldValue1}'";
            List<String> whereStringFieldNames = new List<String>() { omTableIDFieldName };

            DataTable omSourceTable = new DataTable();
            DataTable oaTargetTable = new DataTable();
            GetOMTable(omSourceTable, omTableName);
            GetOATable(oaTargetTable, oaTableName, "OM_Table_ID_Field_" + omTableIDFieldName + " IS NOT NULL");

            Dictionary<String, Object> synchronizationIDs = new Dictionary<String, Object>();

            String typedWhereString = "";
            Object nullValue = "";
            // isNull picks the empty marker: DBNull for nullable fields, or "0" when 0 means none.
            // The marker is mapped to itself so rows that are already empty stay empty, and the OM
            // query below skips that value.
            if (isNull)
            {
                synchronizationIDs.Add("", DBNull.Value);
                typedWhereString = specificIDFieldName + " IS NOT NULL";
                nullValue = DBNull.Value;
            }
            else
            {
                synchronizationIDs.Add("0", "0");
                typedWhereString = specificIDFieldName + " <> '0'";
                nullValue = "0";
            }

            DataTable omSpecificFieldValues = new DataTable();
            // DISTINCT returns each referenced value once, so the Add in this loop never meets the
            // same key twice.
            GetTableFromSQLSelect(_connectionDataOM.ConnectionString, _connectionDataOM.CommandTimeout, omSpecificFieldValues, "SELECT DISTINCT(" + specificIDFieldName + ") FROM [" + omTableName + "] WHERE " + typedWhereString);
            foreach (DataRow dr in omSpecificFieldValues.Rows)
            {
                // The referenced value must exist as an ID in the OM table, or Select(...)[0]
                // throws IndexOutOfRangeException.
                DataRow omRow = omSourceTable.Select(omTableIDFieldName + " = '" + dr[specificIDFieldName].ToString() + "'")[0];
                // The filter passes through GeoTimes2Unicode before DataTable.Select. The same
                // filter runs twice: once to test for a match and once to read the first matching
                // OA ID.
                if (oaTargetTable.Select(GeoTimes2Unicode(GenerateWhereString(whereStringPattern, whereStringFieldNames, omRow))).Count() != 0)
                {
                    String oaIDValue = oaTargetTable.Select(GeoTimes2Unicode(GenerateWhereString(whereStringPattern, whereStringFieldNames, omRow)))[0][oaTableIDFieldName].ToString();
                    synchronizationIDs.Add(dr[specificIDFieldName].ToString(), oaIDValue);
                }
            }

            // Values missing from the map are first added with the null marker, so the indexer on
            // the next line always finds its key and no OA row keeps an untranslated OM value.
            foreach (DataRow row in oaTargetTable.Rows)
            {
                if (!synchronizationIDs.ContainsKey(row[specificIDFieldName].ToString()))
                {
                    synchronizationIDs.Add(row[specificIDFieldName].ToString(), nullValue);
                }
                row.SetField(specificIDFieldName, synchronizationIDs[row[specificIDFieldName].ToString()]);
            }

            return oaTargetTable;
        }

        /// <summary>
        /// Copies exchange rates; SpecialActionsForCurrenciesID rewrites CurrenciesID to OA
        /// currency IDs. OA_Currencies must therefore already hold the copied currencies
        /// (Fill_Currencies reports step 2, this method step 28). Each _columnMappings entry pairs
        /// an OM column with an OA column, and the OM ID goes into the column whose name
        /// AddOMTableIDField2OATable returns.
        /// </summary>
        private Boolean Fill_Rates(String omTableName, String oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 28/120");

            String omTableIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);

            // The Fill_ methods share these three fields, so each field is cleared before it is
            // filled again.
            _columnMappings.Clear();
            _columnMappings.Add(new String[] { "RatesID", omTableIDFieldName });
            _columnMappings.Add(new String[] { "CurrenciesID", "OA_CurrenciesID" });
            _columnMappings.Add(new String[] { "Date", "Date" });
            _columnMappings.Add(new String[] { "Quantity", "NumberOfUnits" });
            _columnMappings.Add(new String[] { "Quantity2", "NumberOfUnits2" });
            _columnMappings.Add(new String[] { "Rate", "Rate" });
            _columnMappings.Add(new String[] { "Rate2", "Rate2" });
            _columnMappings.Add(new String[] { "SaleRate", "SaleRate" });
            _columnMappings.Add(new String[] { "BuyRate", "BuyRate" });

            _columnTypes.Clear();
            _columnTypes.Add("Rate", typeof(Double));
            _columnTypes.Add("Rate2", typeof(Double));
            _columnTypes.Add("SaleRate", typeof(Double));
            _columnTypes.Add("BuyRate", typeof(Double));

            _duplicateFieldNames.Clear();
            // Unlike the single-column keys in Fill_Currencies and Fill_Accounts, this key names
            // two columns in one comma-separated string.
            _duplicateFieldNames.Add("Date,CurrenciesID", true);

            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(SpecialActionsForCurrenciesID);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, _columnTypes, _duplicateFieldNames, specialActions))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rewrites resultTableSynchronisationIDFieldName in resultTable from OM IDs to the OA IDs
        /// of the matching oaTableName rows, found through their OM_Table_ID_Field_ column.
        /// Example: OM currency 3 copied as OA currency 11 gives "3" → "11", so a rate with
        /// CurrenciesID 3 gets 11, while one whose currency has no OA row gets DBNull. Each call
        /// loads the whole OM and OA tables.
        /// </summary>
        private void MakeIDSynchronisation(String omTableName, String oaTableName, String omTableIDFieldName, String oaTableIDFieldName, DataTable resultTable, String resultTableSynchronisationIDFieldName)
        {
            String whereStringPattern = "OM_Table_ID_Field_" + omTableIDFieldName + " = '{FieldValue1}'";
            List<String> whereStringFieldNames = new List<String>() { omTableIDFieldName };

            DataTable omSourceTable = new DataTable();
            DataTable oaTargetTable = new DataTable();
            GetOMTable(omSourceTable, omTableName);
            GetOATable(oaTargetTable, oaTableName, "");

            Dictionary<String, Object> synchronizationIDs = new Dictionary<String, Object>();

            // Maps the empty string to DBNull so that null IDs in resultTable stay null.
            synchronizationIDs.Add("", DBNull.Value);

            foreach (DataRow omRow in omSourceTable.Rows)
            {
                // Each OM ID is added once per OM row; an ID repeated in the OM table would make
                // Dictionary.Add throw.
                if (oaTargetTable.Select(GeoTimes2Unicode(GenerateWhereString(whereStringPattern, whereStringFieldNames, omRow))).Count() != 0)
                {
                    String oaIDValue = oaTargetTable.Select(GeoTimes2Unicode(GenerateWhereString(whereStringPattern, whereStringFieldNames, omRow)))[0][oaTableIDFieldName].ToString();
                    synchronizationIDs.Add(omRow[omTableIDFieldName].ToString(), oaIDValue);
                }
            }

            // updateNeed stays true only when every key equals its mapped value, i.e. each matched
            // OM ID already equals its OA ID; resultTable is then left untouched. This also covers
            // the case where no OM row has an OA match, because the only entry is "" → DBNull and
            // DBNull.ToString() is "".
            Boolean updateNeed = true;

            foreach (KeyValuePair<String, Object> item in synchronizationIDs)
            {
                if (item.Key != item.Value.ToString())
                {
                    updateNeed = false;
                    break;
                }
            }

            if (updateNeed)
            {
                return;
            }

            // IDs without an OA match are added as DBNull first, so the indexer on the next line
            // always finds its key.
            foreach (DataRow row in resultTable.Rows)
            {
                if (!synchronizationIDs.ContainsKey(row[resultTableSynchronisationIDFieldName].ToString()))
                {
                    synchronizationIDs.Add(row[resultTableSynchronisationIDFieldName].ToString(), DBNull.Value);
                }
                row.SetField(resultTableSynchronisationIDFieldName, synchronizationIDs[row[resultTableSynchronisationIDFieldName].ToString()]);
            }
        }

        /// <summary>
        /// Replaces {FieldValue1}, {FieldValue2}, and so on with the row's values of the listed
        /// columns in order. Example: pattern "A = '{FieldValue1}' AND B = '{FieldValue2}'" with
        /// fields [X, Y] and a row with X=5, Y=7 gives "A = '5' AND B = '7'". Placeholders beyond
        /// the list length stay as they are.
        /// </summary>
        private String GenerateWhereString(String whereStringPattern, List<String> whereStringFieldNames, DataRow row)
        {
            for (Int32 i = 0; i < whereStringFieldNames.Count; i++)
            {
                whereStringPattern = whereStringPattern.Replace("{FieldValue" + (i + 1).ToString() + "}", row[whereStringFieldNames[i]].ToString());
            }

            return whereStringPattern;
        }

        /// <summary>
        /// Maps the CurrenciesID column of the loaded OM rates to OA_Currencies IDs before they are
        /// copied.
        /// </summary>
        private void SpecialActionsForCurrenciesID(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OM_Currencies", "OA_Currencies", "CurrenciesID", "OA_CurrenciesID", omSourceTable, "CurrenciesID");
        }

        /// <summary>
        /// Copies currencies; the OM Icon blob goes into the OA Image column once
        /// SpecialActionsForCurrencyIcon has decoded it. null is passed in place of column types.
        /// </summary>
        private Boolean Fill_Currencies(String omTableName, String oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 2/120");

            String omTableIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new String[] { "CurrenciesID", omTableIDFieldName });
            _columnMappings.Add(new String[] { "Currency", "Currency" });
            _columnMappings.Add(new String[] { "Icon", "Image" });
            _columnMappings.Add(new String[] { "Name", "Name" });

            _duplicateFieldNames.Clear();
            _duplicateFieldNames.Add("Currency", false);

            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(SpecialActionsForCurrencyIcon);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, _duplicateFieldNames, specialActions))
            {
                return false;
            }

            return true;
        }

        private void SpecialActionsForCurrencyIcon(DataTable omSourceTable)
        {
            IconDecrypt(omSourceTable, "Icon");
        }

        /// <summary>
        /// Each non-null cell is cast to a byte array, wrapped in a PropertyBag, and replaced by
        /// the object read under "imageobj", with null passed as the default. The IS NOT NULL
        /// filter keeps DBNull cells away from the cast.
        /// </summary>
        private void IconDecrypt(DataTable omSourceTable, String omFieldName)
        {
            foreach (DataRow row in omSourceTable.Select("[" + omFieldName + "] IS NOT NULL"))
            {
                PropertyBag mi = new PropertyBag((Byte[])row[omFieldName]);
                Object ob = mi.ReadValue("imageobj", null);
                row[omFieldName] = ob;
            }
        }

        /// <summary>
        /// Copies the account table. Level and, for non-root rows, Leaf are recomputed later by
        /// Fill_AccountsAdditionalFields, which needs the rows this step creates (step 25 comes
        /// before step 27). CloseDate is typed Boolean for the Close column, and
        /// SpecialActionsForCloseDate runs on the source rows.
        /// </summary>
        private Boolean Fill_Accounts(String omTableName, String oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 25/120");

            String omTableIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new String[] { "AccountsID", omTableIDFieldName });
            _columnMappings.Add(new String[] { "Account", "Account" });
            _columnMappings.Add(new String[] { "AccountLevel", "Level" });
            _columnMappings.Add(new String[] { "BalanceNonBalance", "Nonbalance" });
            _columnMappings.Add(new String[] { "BeRevaluated", "Revaluated" });
            _columnMappings.Add(new String[] { "BeRevaluated2", "Revaluated2" });
            _columnMappings.Add(new String[] { "CloseDate", "Close" });
            _columnMappings.Add(new String[] { "Comment", "Comment" });
            _columnMappings.Add(new String[] { "Leaf", "Leaf" });
            _columnMappings.Add(new String[] { "Method", "WriteOffMethod" });
            _columnMappings.Add(new String[] { "Name", "Name" });
            _columnMappings.Add(new String[] { "Type", "Type" });
            _columnMappings.Add(new String[] { "EnableMinusStockBalance", "EnableMinusStockBalance" });

            _columnTypes.Clear();
            _columnTypes.Add("CloseDate", typeof(Boolean));

            _duplicateFieldNames.Clear();
            _duplicateFieldNames.Add("Account", false);

            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(SpecialActionsForCloseDate);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, _columnTypes, _duplicateFieldNames, specialActions))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates the staging table for UpdateParentIDs2SQLTable: SourceTableID holds the target
        /// row's ID, and the other three columns hold its new ParentID, Level and Leaf. An existing
        /// table is kept as it is, because CreateOATable returns true without checking columns.
        /// </summary>
        private Boolean CreateAuxiliaryOATableForParentIDs()
        {
            SetStatusBarLabel("Create auxiliary OA table for ParentIDs. 1/120");

            List<Tuple<String, String>> oaTableSchema = new List<Tuple<String, String>>();
            oaTableSchema.Add(Tuple.Create("OA_ParentIDAuxiliaryTableID", "INT IDENTITY(1,1) PRIMARY KEY"));
            oaTableSchema.Add(Tuple.Create("ParentID", "INT"));
            oaTableSchema.Add(Tuple.Create("Level", "INT"));
            oaTableSchema.Add(Tuple.Create("Leaf", "BIT"));
            oaTableSchema.Add(Tuple.Create("SourceTableID", "INT"));
            if (!CreateOATable("OA_ParentIDAuxiliaryTable", oaTableSchema))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Empties the staging table between hierarchy updates; a missing table counts as success.
        /// </summary>
        private Boolean TruncateAuxiliaryOATableForParentIDs()
        {
            using (SqlConnection connection = new SqlConnection(_connectionDataOA.ConnectionString))
            {
                try
                {
                    connection.Open();

                    if (!SQLTableExists(connection, _connectionDataOA.CommandTimeout, "OA_ParentIDAuxiliaryTable"))
                    {
                        return true;
                    }

                    using (SqlCommand command = new SqlCommand("TRUNCATE TABLE OA_ParentIDAuxiliaryTable", connection)
                    {
                        CommandTimeout = _connectionDataOA.CommandTimeout
                    })
                    {
                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }
                finally
                {
                    connection.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Removes the staging table as the last step; a missing table counts as success.
        /// </summary>
        private Boolean DropAuxiliaryOATableForParentIDs()
        {
            SetStatusBarLabel("Drop auxiliary OA table for ParentIDs. 120/120");
            using (SqlConnection connection = new SqlConnection(_connectionDataOA.ConnectionString))
            {
                try
                {
                    connection.Open();

                    if (!SQLTableExists(connection, _connectionDataOA.CommandTimeout, "OA_ParentIDAuxiliaryTable"))
                    {
                        return true;
                    }

                    using (SqlCommand command = new SqlCommand("DROP TABLE OA_ParentIDAuxiliaryTable", connection)
                    {
                        CommandTimeout = _connectionDataOA.CommandTimeout
                    })
                    {
                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }
                finally
                {
                    connection.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Copies account fields from OM into a staging table named oaTableName, moves them into
        /// OA_Accounts, then rebuilds the account hierarchy. UpdateOATable joins on the OM ID
        /// column name returned here in both tables, so OA_Accounts must already carry that column
        /// from Fill_Accounts. UpdateOATable drops the staging table after the copy.
        /// </summary>
        private Boolean Fill_AccountsAdditionalFields(String omTableName, String oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 27/120");

            List<Tuple<String, String>> oaTableSchema = new List<Tuple<String, String>>();
            oaTableSchema.Add(Tuple.Create(oaTableName + "ID", "INT IDENTITY(1,1) PRIMARY KEY"));
            oaTableSchema.Add(Tuple.Create("ParentID", "INT"));
            oaTableSchema.Add(Tuple.Create("Category", "INT"));
            oaTableSchema.Add(Tuple.Create("OA_ItemsID", "INT"));
            oaTableSchema.Add(Tuple.Create("OA_DebitorCreditorID", "INT"));
            if (!CreateOATable(oaTableName, oaTableSchema))
            {
                return false;
            }

            String omTableIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new String[] { "AccountsID", omTableIDFieldName });
            _columnMappings.Add(new String[] { "ParentID", "ParentID" });
            _columnMappings.Add(new String[] { "Category", "Category" });
            _columnMappings.Add(new String[] { "OA_ItemsID", "OA_ItemsID" });
            _columnMappings.Add(new String[] { "OA_DebitorCreditorID", "OA_DebitorCreditorID" });

            // The actions build the values in stages. RelatedRecord is split into one column per
            // related view and Category is derived from RelatedTable. Employee, commodity and
            // asset IDs are translated into OA IDs.
            // SpecialActionsForPrepareItemsIDDebitorCreditorID, which reads those columns, comes
            // last in the list.
            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(SpecialActionsForRelatedRecord);
            specialActions.Add(SpecialActionsForRelatedTable);
            specialActions.Add(SpecialActionsForDebitorCreditorIDFromOMPClients);
            specialActions.Add(SpecialActionsForDebitorCreditorIDFromOMPEmployeeID);
            specialActions.Add(SpecialActionsForItemsIDFromCommodityID);
            specialActions.Add(SpecialActionsForItemsIDFromAssetsID);
            specialActions.Add(SpecialActionsForPrepareItemsIDDebitorCreditorID);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialActions))
            {
                return false;
            }


            List<String> columnList = new List<String>();
            // Index 0, the identity column, is skipped, so only ParentID, Category, OA_ItemsID and
            // OA_DebitorCreditorID are copied to OA_Accounts.
            columnList.AddRange(oaTableSchema.Where((item, index) => index > 0).Select(item => item.Item1).ToList());
            if (!UpdateOATable("OA_Accounts", oaTableName, columnList, omTableIDFieldName, omTableIDFieldName))
            {
                return false;
            }

            // OA_Accounts.ParentID now holds OM parent IDs from the staging table; this call
            // translates them to OA IDs and sets Level and Leaf.
            if (!UpdateAccountsParentIDs(omTableName, "OA_Accounts"))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the statement from GenerateUpdateCommand on one connection. When dropAuxiliary is
        /// left true, the source table is dropped in the same batch after the update.
        /// </summary>
        private Boolean UpdateOATable(String oaToTableName, String oaFromTableName, List<String> columnList, String toTableAuxiliaryIDFieldName, String fromTableAuxiliaryIDFieldName, Boolean dropAuxiliary = true)
        {
            using (SqlConnection connection = new SqlConnection(_connectionDataOA.ConnectionString))
            {
                try
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = GenerateUpdateCommand(oaToTableName, oaFromTableName, columnList, toTableAuxiliaryIDFieldName, fromTableAuxiliaryIDFieldName, dropAuxiliary);
                        command.CommandTimeout = _connectionDataOA.CommandTimeout;

                        connection.Open();

                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }
                finally
                {
                    connection.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a join UPDATE that copies each listed column from F to T wherever the two ID
        /// columns match. Example: columns [ParentID, Level], tables OA_Accounts and
        /// OA_ParentIDAuxiliaryTable, IDs OA_AccountsID and SourceTableID give "UPDATE T SET
        /// T.[ParentID] = F.[ParentID], T.[Level] = F.[Level] FROM OA_Accounts AS T INNER JOIN
        /// OA_ParentIDAuxiliaryTable AS F ON T.OA_AccountsID = F.SourceTableID; ".
        /// </summary>
        private String GenerateUpdateCommand(String oaToTableName, String oaFromTableName, List<String> columnList, String toTableAuxiliaryIDFieldName, String fromTableAuxiliaryIDFieldName, Boolean dropAuxiliary = true)
        {
            String updateCommand = "UPDATE T SET ";
            foreach (String columnName in columnList)
            {
                updateCommand += "T.[" + columnName + "] = F.[" + columnName + "], ";
            }
            // Remove cuts the trailing ", " after the last assignment. columnList must hold at
            // least one name, or the cut reaches into "SET" itself.
            updateCommand = updateCommand.Remove(updateCommand.Length - 2) + " FROM " + oaToTableName + " AS T INNER JOIN " + oaFromTableName + " AS F ON T." + toTableAuxiliaryIDFieldName + " = F." + fromTableAuxiliaryIDFieldName + "; ";
            if (dropAuxiliary)
            {
                updateCommand = updateCommand + "DROP TABLE " + oaFromTableName + ";";
            }
            return updateCommand;
        }

        /// <summary>
        /// Creates the table only when SQLTableExists reports it absent; an existing table returns
        /// true with its columns unchecked. Each schema tuple becomes "name type", e.g.
        /// ("ParentID", "INT") gives "ParentID INT".
        /// </summary>
        private Boolean CreateOATable(String oaTableName, List<Tuple<String, String>> oaTableSchema)
        {
            using (SqlConnection connection = new SqlConnection(_connectionDataOA.ConnectionString))
            {
                try
                {
                    connection.Open();

                    if (SQLTableExists(connection, _connectionDataOA.CommandTimeout, oaTableName))
                    {
                        return true;
                    }

                    String fields = String.Join(",", oaTableSchema.Select(item => item.Item1 + " " + item.Item2));
                    using (SqlCommand command = new SqlCommand("CREATE TABLE " + oaTableName + "(" + fields + ")", connection)
                    {
                        CommandTimeout = _connectionDataOA.CommandTimeout
                    })
                    {
                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }
                finally
                {
                    connection.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Picks one target per row in a fixed order: HR_PersonsID, then OMPClientsID go to
        /// OA_DebitorCreditorID; failing those, GJ_CommodityID, then GJ_AssetsID go to OA_ItemsID.
        /// A row fills at most one of the two new columns. DBNull.ToString() is "", so null IDs
        /// count as empty.
        /// </summary>
        private void SpecialActionsForPrepareItemsIDDebitorCreditorID(DataTable omSourceTable)
        {
            omSourceTable.Columns.Add("OA_DebitorCreditorID", typeof(Int32));
            omSourceTable.Columns.Add("OA_ItemsID", typeof(Int32));
            foreach (DataRow row in omSourceTable.Rows)
            {
                if (row["HR_PersonsID"].ToString() != "")
                {
                    row["OA_DebitorCreditorID"] = row["HR_PersonsID"];
                }
                else if (row["OMPClientsID"].ToString() != "")
                {
                    row["OA_DebitorCreditorID"] = row["OMPClientsID"];
                }
                else if (row["GJ_CommodityID"].ToString() != "")
                {
                    row["OA_ItemsID"] = row["GJ_CommodityID"];
                }
                else if (row["GJ_AssetsID"].ToString() != "")
                {
                    row["OA_ItemsID"] = row["GJ_AssetsID"];
                }
            }
        }

        /// <summary>
        /// Maps GJ_AssetsID values to OA_Items IDs through the OA column that holds OM asset IDs;
        /// commodity IDs use a separate column of the same OA table.
        /// </summary>
        private void SpecialActionsForItemsIDFromAssetsID(DataTable omSourceTable)
        {
            MakeIDSynchronisation("GJ_Assets", "OA_Items", "GJ_AssetsID", "OA_ItemsID", omSourceTable, "GJ_AssetsID");
        }

        /// <summary>
        /// The GetFieldValueFromRelatedTable call, given HR_PersonsID and the OMPEmployee table,
        /// runs before the mapping that reads HR_PersonsID and turns it into OA_DebitorCreditor
        /// IDs.
        /// </summary>
        private void SpecialActionsForDebitorCreditorIDFromOMPEmployeeID(DataTable omSourceTable)
        {
            GetFieldValueFromRelatedTable(omSourceTable, "HR_PersonsID", "OMPEmployee", "AccountsID", "OMPEmployeeID", "OMPEmployeeID", "PersonsID");
            MakeIDSynchronisation("HR_Persons", "OA_DebitorCreditor", "HR_PersonsID", "OA_DebitorCreditorID", omSourceTable, "HR_PersonsID");
        }

        /// <summary>
        /// Maps GJ_CommodityID values to OA_Items IDs through the OA column that holds OM commodity
        /// IDs.
        /// </summary>
        private void SpecialActionsForItemsIDFromCommodityID(DataTable omSourceTable)
        {
            MakeIDSynchronisation("GJ_Commodity", "OA_Items", "GJ_CommodityID", "OA_ItemsID", omSourceTable, "GJ_CommodityID");
        }

        /// <summary>
        /// Copies RelatedRecord into one of four new ID columns, chosen by the RelatedTable view
        /// name; with any other view, all four stay DBNull. Example: RelatedTable "ViewOMPClients"
        /// with RelatedRecord 42 sets OMPClientsID to 42.
        /// </summary>
        private void SpecialActionsForRelatedRecord(DataTable omSourceTable)
        {
            omSourceTable.Columns.Add("OMPEmployeeID", typeof(Int32));
            omSourceTable.Columns.Add("OMPClientsID", typeof(Int32));
            omSourceTable.Columns.Add("GJ_CommodityID", typeof(Int32));
            omSourceTable.Columns.Add("GJ_AssetsID", typeof(Int32));
            foreach (DataRow row in omSourceTable.Rows)
            {
                if (row["RelatedTable"].ToString() == "ViewOMPClients")
                {
                    row["OMPClientsID"] = row["RelatedRecord"];
                }
                else if (row["RelatedTable"].ToString() == "ViewOMPEmployeeWork")
                {
                    row["OMPEmployeeID"] = row["RelatedRecord"];
                }
                else if (row["RelatedTable"].ToString() == "ViewGJ_Commodity")
                {
                    row["GJ_CommodityID"] = row["RelatedRecord"];
                }
                else if (row["RelatedTable"].ToString() == "GJ_AssetsItems_View")
                {
                    row["GJ_AssetsID"] = row["RelatedRecord"];
                }
            }
        }

        /// <summary>
        /// Rebuilds ParentID, Level and Leaf in OA_Accounts from the OM AccountsID hierarchy.
        /// Returns false when writing them back fails.
        /// </summary>
        private Boolean UpdateAccountsParentIDs(String omTableName, String oaTableName)
        {
            DataTable paternIDs = GeneratePaternIDs(omTableName, oaTableName, "AccountsID", "OA_AccountsID");
            if (!UpdateParentIDs2SQLTable(paternIDs, oaTableName))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Three steps in a fixed order: copy the computed rows into OA_ParentIDAuxiliaryTable,
        /// join-update the target on its ID column = SourceTableID while keeping the staging table,
        /// then truncate it for the next caller. The staging table must already exist. Truncation
        /// runs only after a successful update; on failure the copied rows stay until the next
        /// truncate or drop.
        /// </summary>
        private Boolean UpdateParentIDs2SQLTable(DataTable oaTable, String oaTableName)
        {
            if (!FillAuxiliaryParentIDTable(oaTable, oaTableName))
            {
                return false;
            }

            String oaTableIDFiledName = GetOATableIDFiledName(oaTableName);
            List<String> columnList = new List<String>() { "ParentID", "Level", "Leaf" };
            if (!UpdateOATable(oaTableName, "OA_ParentIDAuxiliaryTable", columnList, oaTableIDFiledName, "SourceTableID", false))
            {
                return false;
            }

            if (!TruncateAuxiliaryOATableForParentIDs())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Maps the target table's ID column onto SourceTableID. This clears the shared
        /// _columnMappings, so it must not run while a Fill_ method still needs its own mappings.
        /// </summary>
        private Boolean FillAuxiliaryParentIDTable(DataTable oaTable, String oaTableName)
        {
            _columnMappings.Clear();
            _columnMappings.Add(new String[] { GetOATableIDFiledName(oaTableName), "SourceTableID" });
            _columnMappings.Add(new String[] { "ParentID", "ParentID" });
            _columnMappings.Add(new String[] { "Level", "Level" });
            _columnMappings.Add(new String[] { "Leaf", "Leaf" });

            if (!CopyTable(oaTable, "OA_ParentIDAuxiliaryTable", _columnMappings))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Category is 0 when RelatedRecord is null, blank or "0"; 1 for the commodity or asset
        /// views; 2 for the client or employee views; and 0 for any other view. RelatedRecord is
        /// tested first, so a client row with RelatedRecord 0 gets 0.
        /// </summary>
        private void SpecialActionsForRelatedTable(DataTable omSourceTable)
        {
            omSourceTable.Columns.Add("Category", typeof(Int32));

            foreach (DataRow row in omSourceTable.Rows)
            {
                if (String.IsNullOrWhiteSpace(row["RelatedRecord"].ToString()) || row["RelatedRecord"].ToString() == "0")
                {
                    row["Category"] = 0;
                }
                else if (row["RelatedTable"].ToString() == "ViewGJ_Commodity" || row["RelatedTable"].ToString() == "GJ_AssetsItems_View")
                {
                    row["Category"] = 1;
                }
                else if (row["RelatedTable"].ToString() == "ViewOMPClients" || row["RelatedTable"].ToString() == "ViewOMPEmployeeWork")
                {
                    row["Category"] = 2;
                }
                else
                {
                    row["Category"] = 0;
                }
            }
        }
    }
}
