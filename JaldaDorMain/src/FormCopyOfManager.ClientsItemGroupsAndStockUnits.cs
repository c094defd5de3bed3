/*
 * Copies reference tables such as cities, countries, banks, client groups, manufacturers, item
 * groups, stock units and client phones, addresses and bank accounts from the OM SQL Server
 * database into the OA database, and supports creating and choosing those databases from the form.
 * Each Fill_ method reports progress, adds an OM ID column to the OA table, fills the shared
 * `_columnMappings` and `_duplicateFieldNames` fields and lists SpecialActions, then calls
 * CopyTableOM2OA. CopyTableOM2OA loads the OM table through GetOMTable, converts its strings, fits
 * them to the OA column sizes, makes chosen values unique and bulk-inserts the rows. Because every
 * Fill_ method clears and refills the same two fields, only one copy may run at a time. The
 * remaining methods check for and create the OA database, record it in the local NetworkDataBases
 * table and list the databases on a server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace JaldaDor
{
    public partial class FormCopyOfManager : Form
    {
        #region Специальные обработчики для отдельных таблиц и полей.

        /// <summary>
        /// Turns CloseDate into a "True"/"False" flag: the column is first retyped to string, then
        /// any row whose value prints as empty (DBNull included) gets "False" and any other value
        /// gets "True"; for example, a row with a stored date becomes "True" and a row with no date
        /// becomes "False".
        /// </summary>
        private void SpecialActionsForCloseDate(System.Data.DataTable omSourceTable)
        {
            ConvertColumnsType(omSourceTable,
                new Dictionary<string, Type>() { { "CloseDate", typeof(string) } });

            omSourceTable.AsEnumerable().ToList().ForEach(r =>
                r["CloseDate"] = r["CloseDate"].ToString() == "" ? "False" : "True");
        }

        /// <summary>
        /// Builds debitor/creditor addresses from two sources: the OM client table and
        /// HR_PersonAddress, which is merged in by the first special action. Each row keeps the ID
        /// of the table it came from in one of two added OA ID columns.
        /// </summary>
        private Boolean Fill_DebitorCreditorAddresses(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 19/120");

            // Добавляем к OA таблице таблицы OMID поле.
            string omPrimaryKeyFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            // A second OM ID column is added for HR_PersonAddress so that rows merged from it can
            // carry their own origin ID alongside client rows.
            string omAdditionalPrimaryKeyFieldName = AddOMTableIDField2OATable("HR_PersonAddress", oaTableName);

            // `_columnMappings` is a shared field, so it must be cleared before each table. Each
            // entry is {OM source column, OA destination column} and is fed both to
            // SetDataColumnMaxLength and to SqlBulkCopy.
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "OMPClientsID", omPrimaryKeyFieldName });     // first must be PK, second FK
            _columnMappings.Add(new string[] { "HR_PersonAdressID", omAdditionalPrimaryKeyFieldName });   // PK cyrrent table (addiitonal)
            _columnMappings.Add(new string[] { "LegalAddress", "Address" });
            // The same source column may feed two destinations; SqlBulkCopy accepts several
            // mappings with one source name.
            _columnMappings.Add(new string[] { "OMPClientsID", "OA_DebitorCreditorID" });   // FK
            _columnMappings.Add(new string[] { "OMPCitiesID", "OA_CityID" });
            _columnMappings.Add(new string[] { "OMPCountriesID", "OA_CountryID" });
            _columnMappings.Add(new string[] { "PostalCode",      "Zip" });

            // The actions are handed to GetOMTable with the source table. The later ones read
            // columns, such as HR_PersonAdressID and StreetName, that only exist after the merge
            // action has run.
            var specialActionsList = new List<SpecialActions>();
            specialActionsList.Add(SpecialActionsForMergedDebitorCreditorAddressesPersonAdressTables);
            specialActionsList.Add(SpecialActionsForDebitorCreditorIDFromOMPClients);
            specialActionsList.Add(SpecialActionsForDebitorCreditorIDFromHRPersons);
            specialActionsList.Add(SpecialActionsForMergeOMPClientsIDHRPersonsIDForDebitorCreditorAddresses);
            specialActionsList.Add(SpecialActionsForCityID);
            specialActionsList.Add(SpecialActionsForCountryID);
            specialActionsList.Add(SpecialActionsForStreetName);

            // No duplicate-value correction is requested for addresses, so identical addresses are
            // copied as they are.
            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialActionsList))   // Error copy table.
                return false;

            return true;
        }

        private void SpecialActionsForMergeOMPClientsIDHRPersonsIDForDebitorCreditorAddresses(System.Data.DataTable omSourceTable)
        {
            // Rows with a non-null HR_PersonAdressID came from the merged HR table, so their
            // client column is filled from PersonsID to give every row one owner column for the
            // OA_DebitorCreditorID mapping.
            foreach (System.Data.DataRow r in omSourceTable.Select("HR_PersonAdressID IS NOT NULL"))
                r["OMPClientsID"] = r["PersonsID"];
        }

        private void SpecialActionsForStreetName(System.Data.DataTable omSourceTable)
        {
            // For merged HR rows the address text lives in StreetName, while client rows use
            // LegalAddress; copying it over lets the single LegalAddress → Address mapping cover
            // both kinds of row.
            foreach (System.Data.DataRow r in omSourceTable.Select("HR_PersonAdressID IS NOT NULL"))
                r["LegalAddress"] = r["StreetName"];
        }

        private void SpecialActionsForMergedDebitorCreditorAddressesPersonAdressTables(System.Data.DataTable omSourceTable)
        {
            // Loads the whole HR_PersonAddress table (empty filter) and merges it into the source.
            // MissingSchemaAction.Add adds its extra columns to the source, and rows that exist
            // only on one side hold null in the other side's columns.
            System.Data.DataTable omHR_PersonAdressTable = new System.Data.DataTable();               // OM Source table
            GetOMTable(omHR_PersonAdressTable, "HR_PersonAddress", "", null, null);
            omSourceTable.Merge(omHR_PersonAdressTable, false, MissingSchemaAction.Add);
        }

        /// <summary>
        /// Phones come from a single OM table, so only the client ID needs remapping through
        /// MakeIDSynchronisation before the bulk copy.
        /// </summary>
        private Boolean Fill_DebitorCreditorPhones(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 18/120");

            // Добавляем к OA таблице таблицы OMID поле.
            string omPrimaryKeyFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "OMPPhonesID", omPrimaryKeyFieldName });
            _columnMappings.Add(new string[] { "OMPClientsID", "OA_DebitorCreditorID" });
            _columnMappings.Add(new string[] { "Number",      "Phone" });
            _columnMappings.Add(new string[] { "Note",      "Comment" });

            var specialActions = new List<SpecialActions>();
            specialActions.Add(SpecialActionsForDebitorCreditorIDFromOMPClients);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialActions))   // Error copy table.
                return false;

            return true;
        }

        /// <summary>
        /// Builds debitor/creditor bank accounts from the OM client accounts table plus
        /// HR_BankAccounts. It follows the same merge pattern as addresses, with an extra rename
        /// step because the HR table names its person column HR_PersonsID.
        /// </summary>
        private Boolean Fill_DebitorCreditorBankAccounts(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 17/120");

            // Добавляем к OA таблице таблицы OMID поле.
            string omPrimaryKeyFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            string omAdditionalPrimaryKeyFieldName = AddOMTableIDField2OATable("HR_BankAccounts", oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "OMPClientAccountsID", omPrimaryKeyFieldName });     // first must be PK, second FK
            _columnMappings.Add(new string[] { "HR_BankAccountsID", omAdditionalPrimaryKeyFieldName });   // PK cyrrent table (addiitonal)
            _columnMappings.Add(new string[] { "OMPClientsID", "OA_DebitorCreditorID" });   // FK
            _columnMappings.Add(new string[] { "OMPBanksID", "OA_BanksID" });
            _columnMappings.Add(new string[] { "AccountNumber", "Account" });

            // Order matters: the rename must precede both the HR person ID action and the merge of
            // person IDs, which read PersonsID; without the merge first, HR_PersonsID would not
            // exist and the rename would throw.
            var specialActionsList = new List<SpecialActions>();
            specialActionsList.Add(SpecialActionsForMergedDebitorCreditorBankAccountsBankAccountsTables);
            specialActionsList.Add(SpecialActionsForDebitorCreditorIDFromOMPClients);
            specialActionsList.Add(SpecialActionsForRenameHRPersonsID2PersonsID);
            specialActionsList.Add(SpecialActionsForDebitorCreditorIDFromHRPersons);
            specialActionsList.Add(SpecialActionsForMergeOMPClientsIDHRPersonsIDForDebitorCreditorBankAccounts);
            specialActionsList.Add(SpecialActionsForBanksID);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialActionsList))   // Error copy table.
                return false;

            return true;
        }

        private void SpecialActionsForRenameHRPersonsID2PersonsID(System.Data.DataTable omSourceTable)
        {
            // Columns[...] returns null for an unknown name, so this throws if the merged table
            // did not bring HR_PersonsID.
            omSourceTable.Columns["HR_PersonsID"].ColumnName = "PersonsID";
        }

        private void SpecialActionsForMergeOMPClientsIDHRPersonsIDForDebitorCreditorBankAccounts(System.Data.DataTable omSourceTable)
        {
            // Rows from HR_BankAccounts, which have a non-null HR_BankAccountsID, take their owner
            // from PersonsID so the single OMPClientsID → OA_DebitorCreditorID mapping serves both
            // sources.
            foreach (System.Data.DataRow r in omSourceTable.Select("HR_BankAccountsID IS NOT NULL"))
                r["OMPClientsID"] = r["PersonsID"];
        }

        private void SpecialActionsForMergedDebitorCreditorBankAccountsBankAccountsTables(System.Data.DataTable omSourceTable)
        {
            // Merges the full HR_BankAccounts table into the client accounts source, adding any of
            // its columns the source lacks.
            System.Data.DataTable omHR_BankAccountsTable = new System.Data.DataTable();               // OM Source table
            GetOMTable(omHR_BankAccountsTable, "HR_BankAccounts", "", null, null);
            omSourceTable.Merge(omHR_BankAccountsTable, false, MissingSchemaAction.Add);
        }

        private void SpecialActionsForDebitorCreditorIDFromOMPClients(System.Data.DataTable omSourceTable)
        {
            // Delegates to MakeIDSynchronisation for the OMPClients / OA_DebitorCreditor pair,
            // applied to the source's OMPClientsID column.
            MakeIDSynchronisation("OMPClients",       "OA_DebitorCreditor", "OMPClientsID",       "OA_DebitorCreditorID", omSourceTable, "OMPClientsID");
        }

        private void SpecialActionsForBanksID(System.Data.DataTable omSourceTable)
        {
            // Same delegation for banks, applied to OMPBanksID, so the account rows' bank column
            // lines up with the OA_Banks table filled earlier.
            MakeIDSynchronisation("OMPBanks",       "OA_Banks", "OMPBanksID",       "OA_BanksID", omSourceTable, "OMPBanksID");
        }



        /// <summary>
        /// Copies banks; the Code value is made unique before insertion.
        /// </summary>
        private Boolean Fill_Banks(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 15/120");

            // Добавляем к OA таблице таблицы OMID поле.
            string omPrimaryKeyFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "OMPBanksID",   omPrimaryKeyFieldName });
            _columnMappings.Add(new string[] { "Code",      "Code" });
            _columnMappings.Add(new string[] { "Name",      "Name" });

            _duplicateFieldNames.Clear();
            // The bool is the renumbering flag, which CorrectDuplicateValues consults only for
            // composite keys; for a single field like Code, repeats always get a suffix.
            _duplicateFieldNames.Add("Code", false);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, _duplicateFieldNames, null))   // Error copy table.
                return false;

            return true;
        }


        /// <summary>
        /// Copies client groups and keeps group names unique.
        /// </summary>
        private Boolean Fill_DebitorCreditorGroup(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 14/120");

            // Добавляем к OA таблице таблицы OMID поле.
            string omPrimaryKeyFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "OMPClientsGroupID",   omPrimaryKeyFieldName });
            _columnMappings.Add(new string[] { "Name",      "Name" });

            _duplicateFieldNames.Clear();
            _duplicateFieldNames.Add("Name", false);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, _duplicateFieldNames, null))   // Error copy table.
                return false;

            return true;
        }

        /// <summary>
        /// Copies countries and keeps country names unique.
        /// </summary>
        private Boolean Fill_Countries(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 12/120");

            // Добавляем к OA таблице таблицы OMID поле.
            string omPrimaryKeyFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "OMPCountriesID", omPrimaryKeyFieldName });
            _columnMappings.Add(new string[] { "Name",      "Name" });
            _columnMappings.Add(new string[] { "Code",      "CountryCode" });
            // The brackets are needed because the column name contains spaces and hyphens;
            // SetDataColumnMaxLength strips them before looking the column up in the DataTable.
            _columnMappings.Add(new string[] { "[Code-ISO 3166-1]",     "NumericCode" });

            _duplicateFieldNames.Clear();
            _duplicateFieldNames.Add("Name", false);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, _duplicateFieldNames, null))   // Error copy table.
                return false;

            return true;
        }

        private Boolean Fill_Cities(string omTableName, string oaTableName)
        {/// Без усложнений самая простая для любой ручной отладки методов.
            // Copies cities with names made unique; it uses no special actions or extra ID column.
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 6/120");

            // Добавляем к OA таблице таблицы OMID поле.
            string omPrimaryKeyFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "OMPCitiesID",   omPrimaryKeyFieldName });
            _columnMappings.Add(new string[] { "Name",      "Name" });

            _duplicateFieldNames.Clear();
            _duplicateFieldNames.Add("Name", false);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, _duplicateFieldNames, null))   // Error copy table.
                return false;

            return true;
        }

        /// <summary>
        /// Copies manufacturers and keeps their names unique.
        /// </summary>
        private Boolean Fill_Manufacturers(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 13/120");

            // Добавляем к OA таблице таблицы OMID поле.
            string omPrimaryKeyFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "GJ_ManufacturersID",   omPrimaryKeyFieldName });
            _columnMappings.Add(new string[] { "Name",      "Name" });

            _duplicateFieldNames.Clear();
            _duplicateFieldNames.Add("Name", false);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, _duplicateFieldNames, null))   // Error copy table.
                return false;

            return true;
        }

        /// <summary>
        /// Builds a flat item group list from two OM sources, GJ_Groups style rows and
        /// GJ_Assets_Groups rows, each with its own OM ID column in the OA table.
        /// </summary>
        private Boolean Fill_ItemGroup(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 11/120");

            // Добавляем к OA таблице таблицы OMID поле.
            string omPrimaryKeyFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            string omAdditionalPrimaryKeyFieldName = AddOMTableIDField2OATable("GJ_Assets_Groups", oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "GJ_GroupsID", omPrimaryKeyFieldName });     // first must be PK, second FK
            _columnMappings.Add(new string[] { "GJ_AssetsGroupsID", omAdditionalPrimaryKeyFieldName });   // PK cyrrent table (addiitonal)
            // ParentID, Level and Leaf do not come from OM data; they are created by
            // SpecialActionsForTopLevelTreeStructure, so those mappings depend on that action
            // having run.
            _columnMappings.Add(new string[] { "Group",      "Name" });
            _columnMappings.Add(new string[] { "ParentID",      "ParentID" });
            _columnMappings.Add(new string[] { "Level",      "Level" });
            _columnMappings.Add(new string[] { "Leaf",      "Leaf" });

            _duplicateFieldNames.Clear();
            // Because the actions run inside GetOMTable, merged asset group names are already in
            // Group when duplicates are corrected, so a name shared by both sources gets a suffix
            // on the later row.
            _duplicateFieldNames.Add("Group", false);

            var specialActionsList = new List<SpecialActions>();
            specialActionsList.Add(SpecialActionsForMergeGroupsAssetsGroups);
            specialActionsList.Add(SpecialActionsForMergeGroupAssetsGroupsName);
            specialActionsList.Add(SpecialActionsForTopLevelTreeStructure);


            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, _duplicateFieldNames, specialActionsList))
                return false;                               // Error copy table.

            return true;
        }

        private void SpecialActionsForMergeGroupAssetsGroupsName(System.Data.DataTable omSourceTable)
        {
            // Merged asset group rows carry their title in Name, so it is copied into Group, the
            // column mapped to the OA Name.
            foreach(System.Data.DataRow r in omSourceTable.Select("GJ_AssetsGroupsID IS NOT NULL"))
                r["Group"] = r["Name"];
        }

        private void SpecialActionsForMergeGroupsAssetsGroups(System.Data.DataTable omSourceTable)
        {
            System.Data.DataTable omGJ_Assets_GroupsTable = new System.Data.DataTable();               // OM Source table
            GetOMTable(omGJ_Assets_GroupsTable, "GJ_Assets_Groups", "", null, null);
            omSourceTable.Merge(omGJ_Assets_GroupsTable, false, MissingSchemaAction.Add);
        }

        /// <summary>
        /// Adds three expression columns with constant values, so every row becomes a top-level
        /// leaf: ParentID 0, Level 0, Leaf True. Columns.Add throws if a column with one of these
        /// names already exists in the source.
        /// </summary>
        private void SpecialActionsForTopLevelTreeStructure(System.Data.DataTable omSourceTable)
        {
            omSourceTable.Columns.Add("ParentID", System.Type.GetType("System.Int32"),
                "0");
            omSourceTable.Columns.Add("Level", System.Type.GetType("System.Int32"),
                "0");
            omSourceTable.Columns.Add("Leaf", System.Type.GetType("System.Boolean"),
                "True");
        }

        /// <summary>
        /// Bulk-inserts every row of sourceTable into destTableName, using only the given {source,
        /// destination} column pairs. It returns false after showing the error text if adding a
        /// mapping or writing fails.
        /// </summary>
        private Boolean CopyTable(System.Data.DataTable sourceTable, string destTableName, List<string[]> columnMappings)
        {
            using (SqlConnection oaConn = new SqlConnection(_connectionDataOA.ConnectionString))
            {
                oaConn.Open();

                using (SqlBulkCopy oaBulkCopy = new SqlBulkCopy(oaConn))    // Bulk copy to SQL Server
                {
                    oaBulkCopy.DestinationTableName = destTableName;
                    // BulkCopyTimeout is in seconds, taken from the OA connection settings.
                    oaBulkCopy.BulkCopyTimeout = _connectionDataOA.CommandTimeout;   // Установлен параметр Timeout соединения.

                    try
                    {
                        foreach (var m in columnMappings)
                            oaBulkCopy.ColumnMappings.Add(m[0], m[1]);

                        // Unmapped source columns are ignored, and destination columns without a
                        // mapping get their server default or null.
                        oaBulkCopy.WriteToServer(sourceTable);

                    }
                    catch (Exception bulkCopyColumnectionError)
                    {
                        MessageBox.Show(bulkCopyColumnectionError.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                    finally
                    {
                        oaBulkCopy.Close();
                    }
                }
            }

            return true;
        }


        private Boolean Fill_StockUnits(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 10/120");

            // Добавляем к OA таблице таблицы OMID поле.
            string omPrimaryKeyFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "StockUnitsID", omPrimaryKeyFieldName });
            _columnMappings.Add(new string[] { "Comment", "Comment" });
            _columnMappings.Add(new string[] { "UnitName", "Unit" });

            _duplicateFieldNames.Clear();
            _duplicateFieldNames.Add("UnitName", false);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, _duplicateFieldNames, null))   // Error copy table.
                return false;

            return true;
        }

        
        /// <summary>
        /// Shared pipeline for every Fill_ method: read the OM table, convert strings, fit them to
        /// OA sizes, make chosen fields unique and bulk copy. It returns false if reading or
        /// writing failed and true otherwise, including when there is nothing to copy.
        /// </summary>
        Boolean CopyTableOM2OA(string omTableName, string oaTableName, List<string[]> columnMappings, Dictionary<string, Type> columnTypes, 
            Dictionary<string, bool> duplicateFieldNames, List<SpecialActions> specialActionsList, Boolean allowEmptyTable = false)
        {
            Boolean result = true;

            System.Data.DataTable omSourceTable = new System.Data.DataTable();              // OM Source table

            // GetOMTable fills omSourceTable and applies the special actions. It reports false on
            // a read error and null for an empty table, which is only tolerated when
            // allowEmptyTable is set.
            bool? getTableResult = GetOMTable(omSourceTable, omTableName, "", columnTypes, specialActionsList, allowEmptyTable);

            if (getTableResult == false)    /// Ошибка чтения таблицы.
            {
                // ErrorLocationInfo(1) shows the caller of this method, i.e. the Fill_ method, as
                // the error location.
                ErrorLocationInfo(1);
                result = false;
            }
            else if (getTableResult == null) /// Таблица пустая.
                return true;


            // A table with no columns has nothing to map, and SetDataColumnMaxLength would fail
            // looking up its columns, so it is treated as a successful no-op.
            if (TableHasNoStructure(omSourceTable))
                return true;


            // Conversion runs before length fitting because converting the text can change string
            // lengths; fitting first could leave values over the OA column size.
            TranslateTable(omSourceTable);
            SetDataColumnMaxLength(omSourceTable, oaTableName, columnMappings);

            // Duplicate names get suffixes only after trimming, so the value before a suffix is
            // shortened to stay within the limit set above.
            if (duplicateFieldNames != null)
                CorrectDuplicateValues(omSourceTable, duplicateFieldNames);

            if (!CopyTable(omSourceTable, oaTableName, columnMappings))    // Error copy table
            {
                ErrorLocationInfo(1);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Shows the file, method and line of a frame further up the stack. One is added to
        /// skipFrames so that this method's own frame is skipped; with skipFrames 1 the frame two
        /// levels up is reported. File name and line are only available when debug symbols are
        /// present; otherwise they show empty and 0.
        /// </summary>
        private void ErrorLocationInfo(int skipFrames)
        {
            StackFrame firstFrame = new StackFrame(skipFrames = skipFrames + 1, true);
            string source = firstFrame.GetFileName();
            string method = firstFrame.GetMethod().ToString();
            int line = firstFrame.GetFileLineNumber();

            string text = "File: " + source + "\n" + "\n" +
                          "Mrthod: " + method + "\n" + "\n" +
                          "Line: " + line;

            MessageBox.Show(text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// A table counts as having no structure when GetOMTable produced no columns at all.
        /// </summary>
        private Boolean TableHasNoStructure(System.Data.DataTable table)
        {
            return table.Columns.Count == 0;
        }

        /// <summary>
        /// Sets each mapped string column's MaxLength to the size of its OA destination column, so
        /// later suffixing and the bulk copy stay within OA limits. Every destination column must
        /// exist in the OA schema, otherwise the [0] lookup throws; this is why the OM ID columns
        /// are added to the OA table before mapping.
        /// </summary>
        private void SetDataColumnMaxLength(System.Data.DataTable table, string oaTableName, List<string[]> columnMappings)
        {
            System.Data.DataTable oaTableSchema = GetOATableSchema(oaTableName);

            Type oaColumnType;
            int oaColumnSize;

            foreach (var m in columnMappings)
            {
                // The schema table's DataType holds a CLR type such as System.String; only string
                // columns get a length limit, and other types are left alone.
                oaColumnType = Type.GetType(oaTableSchema.Select("ColumnName = '" + m[1] + "'")[0]["DataType"].ToString());

                if (oaColumnType == typeof(string))
                {
                    oaColumnSize = Int32.Parse(oaTableSchema.Select("ColumnName = '" + m[1] + "'")[0]["ColumnSize"].ToString());

                    try
                    {
                        // Brackets used in a mapping (e.g. "[Code-ISO 3166-1]") are removed,
                        // because DataTable column names are stored without them.
                        table.Columns[m[0].Replace("[", "").Replace("]", "")].MaxLength = oaColumnSize;
                    }
                    catch (ArgumentException)   // Длинна значения в таблице превышает значение в схеме БД.
                    {
                        // Setting a MaxLength below an existing value's length throws, so every
                        // value is cut to the OA size first. For example, with ColumnSize 50 a
                        // 60-character name keeps its first 50 characters. Nulls print as empty
                        // and are left untouched.
                        foreach (System.Data.DataRow r in table.Rows)
                        {
                            if (r[m[0]].ToString().Length > oaColumnSize)
                                r[m[0]] = r[m[0]].ToString().Substring(0, oaColumnSize);
                        }

                        //// Error: "New MaxLength value of 'val' is less than the length of one
                        ////         or more values in the column".
                        table.Columns[m[0]].MaxLength = oaColumnSize;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the column schema of an OM table through the shared GetTableSchema helper.
        /// </summary>
        private System.Data.DataTable GetOMTableSchema(string tableName)
        {
            return GetTableSchema(_connectionDataOM.ConnectionString, _connectionDataOM.CommandTimeout, tableName);
        }

        /// <summary>
        /// Reads the column schema of an OA table; SetDataColumnMaxLength relies on its ColumnName,
        /// DataType and ColumnSize columns.
        /// </summary>
        private System.Data.DataTable GetOATableSchema(string tableName)
        {
            return GetTableSchema(_connectionDataOA.ConnectionString, _connectionDataOA.CommandTimeout, tableName);
        }

        /// <summary>
        /// Runs SELECT * on the table and returns the reader's schema table, with one row per
        /// column. On any error it shows the message and returns an empty DataTable, so callers
        /// then find no matching columns.
        /// </summary>
        private System.Data.DataTable GetTableSchema(string connectionString, int commandTimeout, string tableName)
        {
            System.Data.DataTable result = new System.Data.DataTable();

            using (SqlConnection oaConn = new SqlConnection(connectionString))   // выбранный Server для доступа к таблице Sql 2005
            {
                try
                {
                    oaConn.Open();
                    SqlCommand cmdSchemaOnly = new SqlCommand("SELECT * FROM " + tableName, oaConn)
                        { CommandTimeout = commandTimeout };
                    SqlDataReader SchemaReader = cmdSchemaOnly.ExecuteReader();
                    result = SchemaReader.GetSchemaTable();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    oaConn.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// Makes values of the listed fields unique within omTable. A single field keeps the first
        /// row of each repeated value and appends "_" plus a number to the rest. A comma-separated
        /// composite key either removes the repeats (renumbering true) or suffixes its first field.
        /// The number is the row's first-column ID, or a row-index-based number when some IDs are
        /// null.
        /// </summary>
        private void CorrectDuplicateValues(System.Data.DataTable omTable, Dictionary<string, bool> duplicateFieldNames)
        {
            // Создаем новый ID который будем присваивать продлениям в поле ID, чтобы не создавать новую таблицу без поля ID.
            // Если есть записи с нулевыми значениями в поле ID.
            int _maxIDValue = 0;
            int _maxIDValueIndex = 0;

            int _valueShift = _maxIDValue - _maxIDValueIndex;

            Boolean _nullID = false;

            // When any first-column ID is null, IDs cannot serve as suffixes, so the shift is
            // computed to make index-based numbers start above the largest ID. For example, with
            // max ID 40 at row index 39 the shift is 1, and a duplicate at index 45 gets suffix
            // "46".
            if (omTable.Select(omTable.Columns[0].ColumnName + " IS NULL").Count() != 0)
            {
                _maxIDValue = Convert.ToInt32(omTable.Compute("MAX(" + omTable.Columns[0].ColumnName + ")", string.Empty));
                _maxIDValueIndex = omTable.Rows.IndexOf(omTable.Select(omTable.Columns[0].ColumnName + " = " + _maxIDValue)[0]);
                _valueShift = _maxIDValue - _maxIDValueIndex;
                _nullID = true;
            }

            foreach (KeyValuePair<string, bool> field in duplicateFieldNames)
            {
                // Исключаем provided compose indexes координаты из дальнейшей обработки в рамках конкретного поля field.
                string fieldName = field.Key;
                Boolean renumbering = field.Value;
                Boolean firstEntrance = true;

                string[] fieldNames = fieldName.Split(',');

                if (fieldNames.Count() == 1)    // If !Compose координата является отдельным полем.
                {
                    // Trailing spaces are removed first so that "Kg" and "Kg  " are seen as the
                    // same value and counted as duplicates.
                    TrimEndColumn(omTable, fieldName);

                    // Groups rows by the field's value and keeps only groups with more than one
                    // row, i.e. the values that repeat.
                    var groupColorsByCardinality = from tableRows in omTable.AsEnumerable()
                                                   group tableRows by tableRows[fieldName]
                                                       into groups
                                                       where groups.Count() > 1
                                                       select groups;

                    foreach (var groupRow in groupColorsByCardinality.ToList())
                    {
                        firstEntrance = true;

                        // Within each group the first row keeps its value. For example, three rows
                        // "Kg" with IDs 3, 7 and 9 become "Kg", "Kg_7" and "Kg_9".
                        foreach (var row in groupRow)
                            if (firstEntrance)
                                firstEntrance = false;
                            else
                                if (_nullID)
                            row[fieldName] = AppendDuplicateSuffix(omTable.Columns[fieldName], row[fieldName], (omTable.Rows.IndexOf(row) + _valueShift).ToString());
                            else
                                row[fieldName] = AppendDuplicateSuffix(omTable.Columns[fieldName], row[fieldName], row[0].ToString());
                    }
                }
                else // If Compose indexes, discover compose on providet Compose with exceptions.
                {
                    // Select() returns a snapshot array, so rows can be removed from the table
                    // while it is iterated; removed rows turn Detached and are skipped below.
                    foreach (System.Data.DataRow row in omTable.Select())
                    {
                        firstEntrance = true;

                        if (row.RowState == DataRowState.Detached)
                            continue;

                        // Finds every row equal to this one on all key fields, this row included.
                        System.Data.DataRow[] duplicateRows = omTable.Select(GenerateIndexesWhereString(fieldNames, row));

                        if (duplicateRows.Count() > 1)
                        {

                            foreach (var duplicateRow in duplicateRows)
                                if (firstEntrance)
                                    firstEntrance = false;
                                else
                                {
                                    // With renumbering the repeats are dropped from the table;
                                    // otherwise the first key field gets a suffix, which also
                                    // stops the row from matching again later in the loop.
                                    if (renumbering)
                                        omTable.Rows.Remove(duplicateRow);
                                    else
                                        if (_nullID)
                                        duplicateRow[fieldNames[0]] = AppendDuplicateSuffix(omTable.Columns[fieldNames[0]], duplicateRow[fieldNames[0]], (omTable.Rows.IndexOf(duplicateRow) + _valueShift).ToString());
                                    else
                                        duplicateRow[fieldNames[0]] = AppendDuplicateSuffix(omTable.Columns[fieldNames[0]], duplicateRow[fieldNames[0]], duplicateRow[0].ToString());
                                }
                        }
                    }

                    // Commits the removals and edits so that the table's rows are in an unchanged
                    // state before the bulk copy.
                    omTable.AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Only string columns are trimmed, and only at the end: "  Kg  " becomes "  Kg". Null
        /// cells are skipped by the filter.
        /// </summary>
        private void TrimEndColumn(System.Data.DataTable dataTable, string fieldName)
        {
            if (dataTable.Columns[fieldName].DataType == typeof(String))
                foreach (System.Data.DataRow row in dataTable.Select(fieldName + " IS NOT NULL"))
                    row[fieldName] = row[fieldName].ToString().TrimEnd();
        }

        /// <summary>
        /// Builds value + "_" + suffix, shortening the value part when the column has a MaxLength
        /// so the suffix survives. For example, with MaxLength 10, "Kilogramme" and suffix "12"
        /// give "Kilogra_12". A MaxLength of -1 means no limit, so nothing is cut.
        /// </summary>
        private string AppendDuplicateSuffix(System.Data.DataColumn column, object value, string suffix)
        {
            string baseText = value.ToString();
            string text = baseText + "_" + suffix;

            if (column.MaxLength > 0 && text.Length > column.MaxLength)
            {
                int baseLength = Math.Max(0, Math.Min(baseText.Length, column.MaxLength - suffix.Length - 1));
                text = baseText.Substring(0, baseLength) + "_" + suffix;
                // When the suffix alone is too long (baseLength reaches 0), the result is cut to
                // MaxLength, which can also cut the suffix.
                if (text.Length > column.MaxLength)
                    text = text.Substring(0, column.MaxLength);
            }

            return text;
        }

        /// <summary>
        /// Builds a DataTable.Select filter matching a row on every key field, e.g. fields A,B with
        /// values x and empty give "A = 'x' AND B = '0'". Single quotes in values are doubled so
        /// they stay inside the literal, and empty or null values are compared as '0'.
        /// </summary>
        private string GenerateIndexesWhereString(string[] indexFields, DataRow row)
        {
            string query = "";

            foreach (string fieldName in indexFields)
                query += fieldName + " = '" + (row[fieldName].ToString() == "" ? "0" : row[fieldName].ToString().Replace("'", "''")) + "' AND ";

            // Removes the five characters of the trailing " AND ". This assumes at least one
            // field; the only caller passes two or more.
            query = query.Remove(query.Length - 5);

            return query;
        }

        /// <summary>
        /// Passes every string cell of every row through GeoTimes2Unicode. Since DBNull prints as
        /// empty, null string cells come out as empty strings.
        /// </summary>
        private void TranslateTable(System.Data.DataTable table)
        {
            foreach (System.Data.DataRow row in table.Rows)
                foreach (System.Data.DataColumn col in table.Columns)
                    if (col.DataType == typeof(String))
                        row[col.ColumnName] = GeoTimes2Unicode(row[col.ColumnName].ToString());
        }

        /// <summary>
        /// Creates the OA database from the form's OA settings and the template file. It returns
        /// false without creating anything when the existence check reports the database exists or
        /// the check itself failed.
        /// </summary>
        private Boolean CreateOADatabase()
        {
            string dataBaseUserName = textUser_OA.Text;                     // Имя пользователя БД
            string dataBaseUserPassword = textPassword_OA.Text;                 // Пароль

            Boolean useWindowsAuthentication = checkBoxAuth_OA.Checked;

            int connectionTimeout = MyGalmeBex.GetIntValue(numericUpDownConnectionTimeout_OA.Value.ToString());     // миллисек
            int executionTimeout = MyGalmeBex.GetIntValue(numericUpDownExecutionTimeout_OA.Value.ToString());      // миллисек

            //// Проверяем не существует ли уже такая БД с таким именем на указанном сервере
            if (IsSQL_DB_Exists(OA_SQLServer, OA_DataBaseName, dataBaseUserName, dataBaseUserPassword, useWindowsAuthentication))
                return false;

            // Создать базу данных из МТ основанную на шаблонной базе данных .sdf
            MelroRo.MoveSQLDB objMDB = new MelroRo.MoveSQLDB();

            // The timeouts passed here are read from the numeric fields, labelled in milliseconds.
            // On failure the tool's error text and command are shown through MyVELVETRO_Tools.
            if (!objMDB.CreateDataBase(
                    "InitDatabaseEntrepreneurialGe.sdf",
                    OA_SQLServer,
                    useWindowsAuthentication,
                    OA_DataBaseName,
                    dataBaseUserName,
                    dataBaseUserPassword,
                    connectionTimeout,                                    // миллисек
                    executionTimeout,                                     // миллисек
                    MyORIS_Interface,
                    false,
                    "",
                    "",
                    false,
                    ""
                    )
                )
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Error in create database!",
                    objMDB.ErrorDescription, objMDB.ErrorCommend, 0,
                    "CreateOADatabase", "JaldaDor", "CreateOADatabase", "");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Connects to the server without choosing a database and looks the name up in
        /// sys.databases. It returns true when a row is found and also when any error occurs, after
        /// showing a message, so callers treat both as "do not create". It returns false only when
        /// the query succeeds with no match.
        /// </summary>
        private Boolean IsSQL_DB_Exists(string OA_SQLServer, string OA_DataBaseName,
                                        string DatabaseUserName, string DatabaseUserPassword, Boolean UseWindowsAuthentication)
        {
            using (SqlConnection cnn = new SqlConnection())
            {
                try
                {
                    if (UseWindowsAuthentication)
                        cnn.ConnectionString = "server=" + OA_SQLServer + "; Trusted_Connection=yes;";
                    else
                        cnn.ConnectionString = "user id=" + DatabaseUserName + "; password=" + DatabaseUserPassword + "; server=" + OA_SQLServer + "; " +
                                                (UseWindowsAuthentication ? "Trusted_Connection=yes; " : "Trusted_Connection=no; ");

                    SqlCommand cmd = new SqlCommand("SELECT database_id FROM sys.databases WHERE Name = @name", cnn);
                    // The name is sent as a parameter. A null name is replaced before
                    // AddWithValue, which does not accept a null value.
                    cmd.Parameters.AddWithValue("@name", OA_DataBaseName ?? "");
                    cmd.CommandTimeout = _connectionDataOA.CommandTimeout;

                    cnn.Open();

                    // ExecuteScalar returns null when no database with that name exists, and the
                    // database_id otherwise.
                    object result = cmd.ExecuteScalar();

                    cnn.Close();

                    if (result != null)
                    {
                        MessageBox.Show(MyVELVETRO_Tools.TranslateString("Data base already exists!", MyORIS_Interface, "MelroRo"));
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                    return true;
                }
                finally
                {
                    cnn.Close();
                }
            }

            return false;
        }

        /// <summary>
        /// Appends a row describing the new OA database to the local NetworkDataBases table.
        /// SqlCeCommandBuilder generates the INSERT from the SELECT, and Update sends it.
        /// </summary>
        private void AddToNetworkDBDataTable()
        {
            System.Data.SqlServerCe.SqlCeDataAdapter networkDataBasesAdapter = new System.Data.SqlServerCe.SqlCeDataAdapter("SELECT * FROM NetworkDataBases", MyORIS_Interface.InterfaceDBConnection);
            System.Data.SqlServerCe.SqlCeCommandBuilder commandBuilder = new System.Data.SqlServerCe.SqlCeCommandBuilder(networkDataBasesAdapter);

            System.Data.DataTable networkDataBasesTable = new System.Data.DataTable();

            networkDataBasesAdapter.Fill(networkDataBasesTable);

            // Rows.Add with an object array is positional, so these values must stay in the same
            // order as the NetworkDataBases columns returned by SELECT *.
            networkDataBasesTable.Rows.Add(new object[] { 
                    0,                                    // NetworkDataBasesID
                    comboSQLServers_OA.Text,                   // SQLServer
                    true,                               // UseWindowsAuthentication
                    "sa",                  // DataBaseUserName
                    MyGalmeBex.EncreptPassword("PASSWORD_PLACEHOLDER"), // DataBaseUserPassword
                    comboDataBaseName_OA.Text, // DataBaseName
                    30,                                 // CommandTimeout
                    0                                   // UserAutenification - 0-NoSet, 1-ByComputerName, 2-ByUserName
                    });

            networkDataBasesAdapter.Update(networkDataBasesTable);
        }

        private void comboSQLServers_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Lists user databases on each given server, sorted by name, using the OM login fields
        /// from the form. If a server cannot be opened, it shows the error and returns only the
        /// names gathered so far.
        /// </summary>
        private string[] DataBaseListSQL(string[] InstanceName)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor; //Глаз

            List<String> dataBaseNamesList = new List<String>();

            for (int i = 0; i < InstanceName.Length; i++) // Для всех выбраных серверов список баз данных
            {
                // Соединение с сервером (мастер).
                SqlConnection cnn = new SqlConnection("user id=" + textUser_OM.Text + ";" + "password=" + textPassword_OM.Text + ";" +
                                                      "server=" + InstanceName[i] + ";" +
                                                      (checkBoxAuth_OM.Checked ? "Trusted_Connection=yes;" : "") +
                                                      "database=" + comboDataBaseName_OM.Text + ";" +
                                                      "connection timeout=" + numericUpDownConnectionTimeout_OM.Value.ToString()
                                                    );                     // Соединение

                try
                {
                    cnn.Open();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return dataBaseNamesList.ToArray();
                }

                // GetSchema("Databases") returns one row per database on the server, whatever
                // database the connection names.
                DataTable DataBases = cnn.GetSchema("Databases");
                cnn.Close();

                DataBases.DefaultView.Sort = "database_name";
                DataBases = DataBases.DefaultView.ToTable();

                foreach (System.Data.DataRow DataBasesRow in DataBases.Rows)
                {
                    String dataBaseName = DataBasesRow["database_name"].ToString();

                    // System databases are skipped; the comparison is case-insensitive through
                    // ToUpper.
                    if (dataBaseName.ToUpper() != "MASTER" && dataBaseName.ToUpper() != "MODEL" &&
                        dataBaseName.ToUpper() != "MSDB" && dataBaseName.ToUpper() != "TEMPDB"  //системные базы данных
                )
                        dataBaseNamesList.Add(dataBaseName);
                }
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default; //Указатель

            return dataBaseNamesList.ToArray();
        }

        /// <summary>
        /// Remembers the chosen OM database and proposes an OA name from it; for example, "Shop"
        /// gives "Shop_OA_Copy".
        /// </summary>
        private void comboDataBaseName_SelectedIndexChanged(object sender, EventArgs e)
        {
            OM_DataBaseName = comboDataBaseName_OM.Text;
            comboDataBaseName_OA.Text = OM_DataBaseName + "_OA_Copy";
        }

        private void comboNewSQLServers_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The list is rebuilt on each drop-down, so databases added on the server since the last
        /// open are shown.
        /// </summary>
        private void comboDataBaseName_DropDown(object sender, EventArgs e)
        {
            FillDatabaseNames(comboSQLServers_OM, (ComboBox)sender);
        }

        /// <summary>
        /// Queries the server only when the server combo has entries and a non-empty selection,
        /// then replaces the target combo's items with that server's databases.
        /// </summary>
        private void FillDatabaseNames(ComboBox SQLServer, ComboBox DatabaseName)
        {
            if (SQLServer.Items.Count != 0 && SQLServer.Text != "")
            {
                DatabaseName.Items.Clear();
                DatabaseName.Items.AddRange(DataBaseListSQL(new string[] { SQLServer.Text }));
            }
        }

        #endregion
    }
}
