/*
 * Copies rows from OM database tables into OA tables, one Fill_ method per target table. Each
 * Fill_ method first makes sure the OA table has an INT column for the source identity values
 * (AddOMTableIDField2OATable). It then clears and refills the shared _columnMappings, _columnTypes
 * and _duplicateFieldNames fields, builds a list of SpecialActions delegates that reshape the
 * loaded source DataTable, and hands everything to CopyTableOM2OA. Tree-shaped tables then get
 * their ParentID values rewritten in a second pass. Because the mapping fields are shared and
 * cleared at the start of each Fill_ method, one copy must finish before the next one starts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Linq;
using System.IO.IsolatedStorage;
using TreeGridViewLib;
using System.Text;
using System.Security.Cryptography;
using System.Data.SqlServerCe;
using Ionic.Zip;
using GalmeBex;


namespace JaldaDor
{
    public partial class FormCopyOfManager : Form
    {
        #region ###########FromBase##############

        /// <summary>
        /// Gives IsNotCashAccount the text "False" in every source row where it is null, so the
        /// copied value is never missing.
        /// </summary>
        private void SpecialActionsForNotMoneyAccountIsNotNull(DataTable omSourceTable)
        {
            FieldIsNotNull(omSourceTable, "IsNotCashAccount", "False");
        }

        /// <summary>
        /// DataTable.Select returns an array snapshot, so changing the matched rows inside the loop
        /// does not disturb the iteration. The field name is pasted into the filter expression as
        /// it stands. A table with no null values in the field is left unchanged.
        /// </summary>
        private void FieldIsNotNull(DataTable omSourceTable, string fieldName, string fieldValue)
        {
            foreach (DataRow row in omSourceTable.Select(fieldName + " IS NULL"))
            {
                row[fieldName] = fieldValue;
            }
        }

        /// <summary>
        /// Hands the AccountsID column of the source table, together with the OM and OA account
        /// tables and their identity names, to MakeIDSynchronisation.
        /// </summary>
        private void SpecialActionsForAccountsID(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable, "AccountsID");
        }

        /// <summary>
        /// Copies the single parameters row, enriched with its client row, into the OA table. The
        /// status text shows this step's place in the overall sequence (7 of 120).
        /// </summary>
        private bool Fill_Parameters(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 7/120");

            String OM_Table_ID_Field_ = AddOMTableIDField2OATable(omTableName, oaTableName);
            // A second ID column is added because the merged row also carries an OMPClients
            // identity, and it gets its own OM_Table_ID_Field_ column.
            String OMPClientsOM_Table_ID_Field_ = AddOMTableIDField2OATable("OMPClients", oaTableName);

            // Each entry is a pair { source column, target column }. The last four target columns
            // are not read from OM; the special actions below create them on the source table
            // before the copy.
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "ParametersID", OM_Table_ID_Field_ });
            _columnMappings.Add(new string[] { "OMPClientsID", OMPClientsOM_Table_ID_Field_ });
            _columnMappings.Add(new string[] { "RegisterCurrenciesID", "RegisterCurrenciesID" });
            _columnMappings.Add(new string[] { "RegisterCurrenciesID2", "RegisterCurrenciesID2" });
            _columnMappings.Add(new string[] { "DataBaseType", "DatabaseType" });
            _columnMappings.Add(new string[] { "Code", "OwnerCode" });
            _columnMappings.Add(new string[] { "Name", "OwnerName" });
            _columnMappings.Add(new string[] { "LegalAddress", "OwnerAddress" });
            _columnMappings.Add(new string[] { "FirstPerson1", "OwnerFirstPerson" });
            _columnMappings.Add(new string[] { "SecondPerson1", "OwnerSecondPerson" });
            _columnMappings.Add(new string[] { "OMPCitiesID", "OA_CityID" });
            _columnMappings.Add(new string[] { "OMPZipCodesID", "OwnerZip" });
            _columnMappings.Add(new string[] { "OMPVatTypesID", "VATType" });
            _columnMappings.Add(new string[] { "Major", "Major" });
            _columnMappings.Add(new string[] { "Minor", "Minor" });
            _columnMappings.Add(new string[] { "Revision", "Revision" });
            _columnMappings.Add(new string[] { "BuildNumber", "BuildNumber" });
            _columnMappings.Add(new string[] { "OA_CostCentreID", "OA_CostCentreID" });
            _columnMappings.Add(new string[] { "OA_CostUnitID", "OA_CostUnitID" });
            _columnMappings.Add(new string[] { "MakeActionLog", "MakeActionLog" });
            _columnMappings.Add(new string[] { "SetTransactionCreateAndLastUpdateDateTime", "SetTransactionCreateAndLastUpdateDateTime" });

            _columnTypes.Clear();
            // DataBaseType is forced to Int32 because SpecialActionsForDatabaseType leaves the
            // text "1" or "0" in that column.
            _columnTypes.Add("DataBaseType", typeof(System.Int32));

            List<SpecialActions> specialActions = new List<SpecialActions>();

            // The merge is listed first because it collapses the parameters row and the client row
            // into Rows[0]. Several later actions read or write Rows[0] only.
            specialActions.Add(SpecialActionsForMergedParametersClientsTables);
            specialActions.Add(SpecialActionsForVATType);
            specialActions.Add(SpecialActionsForCityID);
            specialActions.Add(SpecialActionsForZip);
            specialActions.Add(SpecialActionsForDatabaseType);
            specialActions.Add(SpecialActionsForRegisterCurrenciesID);
            specialActions.Add(SpecialActionsForRegisterCurrenciesID2);
            specialActions.Add(SpecialActionsForMajor_Minor_Revision_BuildNumber);
            specialActions.Add(SpecialActionsForAddCostCentreIDCostUnitID);
            specialActions.Add(SpecialActionsForParametersSetDefaultValues);

            if (!CopyTableOM2OA(omTableName, oaTableName,
                _columnMappings, _columnTypes, null, specialActions
                ))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Expression columns built from the constant "True" are computed and read-only. Every row
        /// reports true for both flags, whatever it held before.
        /// </summary>
        private void SpecialActionsForParametersSetDefaultValues(DataTable omSourceTable)
        {
            omSourceTable.Columns.Add("MakeActionLog", typeof(bool), "True");
            omSourceTable.Columns.Add("SetTransactionCreateAndLastUpdateDateTime", typeof(bool), "True");
        }

        /// <summary>
        /// The constant expression "1" gives every row cost centre 1 and cost unit 1.
        /// </summary>
        private void SpecialActionsForAddCostCentreIDCostUnitID(DataTable omSourceTable)
        {
            omSourceTable.Columns.Add("OA_CostCentreID", typeof(System.Int32), "1");
            omSourceTable.Columns.Add("OA_CostUnitID", typeof(System.Int32), "1");
        }

        /// <summary>
        /// Only BuildNumber is created here. Major, Minor and Revision must already exist as
        /// columns of the source table.
        /// </summary>
        private void SpecialActionsForMajor_Minor_Revision_BuildNumber(DataTable omSourceTable)
        {
            omSourceTable.Columns.Add("BuildNumber", typeof(System.Int32));

            string[] SystemVersion = ActiveDatabase_OA.SystemVersion.Split('.');

            omSourceTable.Rows[0]["Major"] = int.Parse(SystemVersion[0]);
            omSourceTable.Rows[0]["Minor"] = int.Parse(SystemVersion[1]);
            omSourceTable.Rows[0]["Revision"] = int.Parse(SystemVersion[2]);
            omSourceTable.Rows[0]["BuildNumber"] = int.Parse(SystemVersion[3]);
        }

        private void SpecialActionsForRegisterCurrenciesID2(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OM_Currencies", "OA_Currencies", "CurrenciesID", "OA_CurrenciesID", omSourceTable, "RegisterCurrenciesID2");
        }

        private void SpecialActionsForRegisterCurrenciesID(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OM_Currencies", "OA_Currencies", "CurrenciesID", "OA_CurrenciesID", omSourceTable, "RegisterCurrenciesID");
        }

        /// <summary>
        /// Only Rows[0] is converted. "Public" becomes "1", and any other text, including an empty
        /// value, becomes "0".
        /// </summary>
        private void SpecialActionsForDatabaseType(DataTable omSourceTable)
        {
            string DatabaseType = omSourceTable.Rows[0]["DatabaseType"].ToString();

            if (DatabaseType == "Public")
            {
                omSourceTable.Rows[0]["DatabaseType"] = "1";
            }
            else
            {
                omSourceTable.Rows[0]["DatabaseType"] = "0";
            }
        }

        /// <summary>
        /// Takes the client ID from the first OMPClientsParameters row and picks the matching
        /// OMPClients row. The comparison is done as quoted text.
        /// </summary>
        private void SpecialActionsForMergedParametersClientsTables(DataTable omSourceTable)
        {
            DataTable dataTableOMPClientsParameters = new DataTable();
            GetOMTable(dataTableOMPClientsParameters, "OMPClientsParameters");
            string PClientsID = dataTableOMPClientsParameters.Rows[0]["OMPClientsID"].ToString();

            DataTable dataTableOMPClients = new DataTable();
            GetOMTable(dataTableOMPClients, "OMPClients");
            // CopyToDataTable throws InvalidOperationException when no client row matches the ID.
            dataTableOMPClients = dataTableOMPClients.Select("OMPClientsID = '" + PClientsID + "'").CopyToDataTable(); ;

            // MissingSchemaAction.Add brings over client columns that the parameters table lacks.
            // The loop below expects exactly one parameters row at index 0 and the merged client
            // row at index 1.
            omSourceTable.Merge(dataTableOMPClients, false, MissingSchemaAction.Add);

            // Each non-empty client value overwrites the parameters value. Empty and DBNull values
            // (ToString gives "") are skipped, so the parameters value stays. For example,
            // Rows[0].Name null and Rows[1].Name "X" gives Rows[0].Name "X".
            foreach (DataColumn column in omSourceTable.Columns)
            {
                // use the Columns collection of DataTable using the column name as index and not the DataColumn itself
                if (omSourceTable.Rows[1][column.ColumnName].ToString() != "")
                {
                    omSourceTable.Rows[0][column.ColumnName] = omSourceTable.Rows[1][column.ColumnName];
                }
            }

            // AcceptChanges after Delete removes the client row outright instead of leaving it in
            // the Deleted state. The source table ends with only the merged row.
            omSourceTable.Rows[1].Delete();
            omSourceTable.AcceptChanges();

        }

        /// <summary>
        /// Replaces each OMPZipCodesID with the ZipCode text of that ID, so the column is first
        /// retyped to String to hold text.
        /// </summary>
        private void SpecialActionsForZip(DataTable omSourceTable)
        {
            DataTable dataTableOMPZipCodes = new DataTable();
            GetOMTable(dataTableOMPZipCodes, "OMPZipCodes");

            string OMPZipCodesID = "";
            ChangeColumnType(omSourceTable, "OMPZipCodesID", typeof(System.String));

            foreach (DataRow dataRow in omSourceTable.Rows)
            {
                OMPZipCodesID = dataRow["OMPZipCodesID"].ToString();
                string ZipCode = "";

                // An empty ID becomes an empty zip. A non-empty ID with no matching OMPZipCodes
                // row makes the [0] index throw.
                if (OMPZipCodesID != "")
                {
                    ZipCode = dataTableOMPZipCodes.Select("OMPZipCodesID = '" + OMPZipCodesID + "'")[0]["ZipCode"].ToString();
                }

                dataRow["OMPZipCodesID"] = ZipCode;
            }
        }

        /// <summary>
        /// Warehouses and projects both become OA cost centres. The warehouse table is the source
        /// and OM_Projects rows are merged into it, each kind keeping its own OM identity column.
        /// </summary>
        private bool Fill_CostCentre(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 5/120");

            String OM_Table_ID_Field_ = AddOMTableIDField2OATable(omTableName, oaTableName);
            String OM_ProjectsOM_Table_ID_Field_ = AddOMTableIDField2OATable("OM_Projects", oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "WarehousesID", OM_Table_ID_Field_ });
            _columnMappings.Add(new string[] { "ProjectsID", OM_ProjectsOM_Table_ID_Field_ });

            _columnMappings.Add(new string[] { "Name", "Name" });
            _columnMappings.Add(new string[] { "ParentID", "ParentID" });
            _columnMappings.Add(new string[] { "Comment", "Comment" });
            _columnMappings.Add(new string[] { "Address", "Address" });
            _columnMappings.Add(new string[] { "WarehouseGroupsID", "OA_CostCentreGroupID" });


            // "Name" is registered as the duplicate-check field for this copy, with the flag value
            // false, for CopyTableOM2OA.
            _duplicateFieldNames.Clear();
            _duplicateFieldNames.Add("Name", false);

            List<SpecialActions> specialActions = new List<SpecialActions>();

            specialActions.Add(SpecialActionsForCostCentreGroupID);
            specialActions.Add(SpecialActionsForMergedWarehousesProjectsTables);

            if (!CopyTableOM2OA(omTableName, oaTableName,
                _columnMappings, null, _duplicateFieldNames, specialActions))
            {
                return false;
            }

            // Parent links are fixed only after all rows exist in the OA table, since they refer
            // to OA identities of other copied rows.
            if (!UpdateCostCentreParentIDs(omTableName, oaTableName))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// MissingSchemaAction.Add lets the project columns, including ProjectsID, join the
        /// warehouse table. Project rows get null in warehouse-only columns.
        /// </summary>
        private void SpecialActionsForMergedWarehousesProjectsTables(DataTable omSourceTable)
        {
            DataTable dataTableOM_Projects = new DataTable();
            GetOMTable(dataTableOM_Projects, "OM_Projects");

            omSourceTable.Merge(dataTableOM_Projects, false, MissingSchemaAction.Add);
        }

        private void SpecialActionsForCostCentreGroupID(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OM_WarehouseGroups", "OA_CostCentreGroup", "WarehouseGroupsID", "OA_CostCentreGroupID", omSourceTable, "WarehouseGroupsID");
        }

        /// <summary>
        /// Runs after the copy, so the OA table's row count shows whether anything was copied.
        /// </summary>
        private bool UpdateCostCentreParentIDs(string omTableName, string oaTableName)
        {
            DataTable dataTableOCC = new DataTable();
            GetOATable(dataTableOCC, oaTableName);

            // For an empty table, a single root cost centre with ParentID 0, Level 0 and Leaf 1 is
            // inserted. OA_CostCentreID is excluded from the insert so the database assigns it.
            if (dataTableOCC.Rows.Count == 0)
            {
                DataRowCollection rows = dataTableOCC.Rows;

                DataRow newDataRow = dataTableOCC.NewRow();
                newDataRow["Name"] = "საერთო ღირებულების ცენტრი";
                newDataRow["ParentID"] = 0;
                newDataRow["Level"] = 0;
                newDataRow["Leaf"] = 1;
                 rows.Add(newDataRow);

                 // InsertRows2SQLTable reports its own errors and returns nothing, so this branch
                 // always returns true.
                 InsertRows2SQLTable(rows, oaTableName, new List<string> { "OA_CostCentreID" });
            }
            else
            {
                // Warehouse parents and project parents are computed and written separately, each
                // keyed by its own OM identity column. The first failed write stops the method
                // with false.
                dataTableOCC = GeneratePaternIDs(omTableName, oaTableName, "WarehousesID", "OA_CostCentreID");
                if (!UpdateParentIDs2SQLTable(dataTableOCC, oaTableName))
                {
                    return false;
                }

                dataTableOCC = GeneratePaternIDs("OM_Projects", oaTableName, "ProjectsID", "OA_CostCentreID");
                if (!UpdateParentIDs2SQLTable(dataTableOCC, oaTableName))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds one parameterised INSERT from the column layout of the first row's table and runs
        /// it once per row. By default the first column, taken to be the identity, is left out.
        /// </summary>
        private void InsertRows2SQLTable(DataRowCollection rowCollection, string oaTableName, List<string> fieldNamesToExclude = null)
        {
            if (rowCollection.Count == 0)
            {
                return;
            }

            if (fieldNamesToExclude == null)
            {
                fieldNamesToExclude = new List<string>();
                fieldNamesToExclude.Add(rowCollection[0].Table.Columns[0].ColumnName);
            }

            // The parameter array holds one slot for each column that is not excluded. The
            // position counter shifts later names left past excluded ones, so the slots stay
            // packed.
            String[] FieldNames = new String[rowCollection[0].Table.Columns.Count - fieldNamesToExclude.Count];

            int position = 0;
            for (int i = 0; i < rowCollection[0].Table.Columns.Count; i++)
            {
                if (fieldNamesToExclude != null && (fieldNamesToExclude.Contains(rowCollection[0].Table.Columns[i].ColumnName)))
                {
                    position++;
                }
                else
                {
                    FieldNames[i - position] = "@" + rowCollection[0].Table.Columns[i].ColumnName;
                }
            }


            // For columns [OA_CostCentreID, Name, ParentID, Level, Leaf] with OA_CostCentreID
            // excluded, this gives "INSERT INTO T (Name,ParentID,Level,Leaf) VALUES
            // (@Name,@ParentID,@Level,@Leaf)".
            string SQlWriteQuery =
                "INSERT INTO " + oaTableName +
                " (" + String.Join(",", FieldNames).Replace("@", "") + ")" +
                " VALUES (" + String.Join(",", FieldNames) + ")";

            using (SqlConnection sqlConnectionOA = new SqlConnection(_connectionDataOA.ConnectionString))
            {
                try
                {
                    sqlConnectionOA.Open();
                    // One connection serves all rows, and each row gets a new command whose
                    // parameters are read from the row by the column name without "@".
                    foreach (DataRow dataRow in rowCollection)
                    {
                        SqlCommand sqlCommandOA = sqlConnectionOA.CreateCommand();
                        sqlCommandOA.CommandText = SQlWriteQuery;
                        sqlCommandOA.CommandTimeout = _connectionDataOA.CommandTimeout;

                        foreach (string FieldName in FieldNames)
                        {
                            sqlCommandOA.Parameters.AddWithValue(FieldName, dataRow[FieldName.Replace("@", "")]);
                        }

                        sqlCommandOA.ExecuteNonQuery();
                    }
                }
                catch (Exception Exp)
                {
                    MessageBox.Show(Exp.Message, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                finally
                {
                    sqlConnectionOA.Close();
                }
            }
        }

        /// <summary>
        /// Copies expenditure rows into cost units, mapping Abridgment to Code, and then rewrites
        /// their parent links.
        /// </summary>
        private bool Fill_CostUnit(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 4/120");
            String OM_Table_ID_Field_ = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[] {"ExpendituresID", OM_Table_ID_Field_});
            _columnMappings.Add(new string[] { "Abridgment", "Code" });
            _columnMappings.Add(new string[] { "Comment", "Comment" });
            _columnMappings.Add(new string[] { "Name", "Name" });
            _columnMappings.Add(new string[] { "ParentID", "ParentID" });

            _duplicateFieldNames.Clear();
            // The duplicate-check key names two fields, joined by a comma in one string.
            _duplicateFieldNames.Add("Abridgment,Name", false);

            if (!CopyTableOM2OA(omTableName, oaTableName,
                _columnMappings, null, _duplicateFieldNames))
            {
                return false;
            }

            if (!UpdateCostUnitParentIDs(omTableName, oaTableName))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the parent ID table by way of GeneratePaternIDs, matching the expenditure
        /// identities against OA_CostUnitID, and writes it back. A failed write returns false.
        /// </summary>
        private bool UpdateCostUnitParentIDs(string omTableName, string oaTableName)
        {
            DataTable dataTableParentIDs = GeneratePaternIDs(omTableName, oaTableName, "ExpendituresID", "OA_CostUnitID");
            if (!UpdateParentIDs2SQLTable(dataTableParentIDs, oaTableName))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies warehouse groups into OA cost centre groups with Name as the duplicate-check
        /// field. This table has no parent pass.
        /// </summary>
        private bool Fill_CostCentreGroup(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 3/120");
            String OM_Table_ID_Field_ = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "WarehouseGroupsID", OM_Table_ID_Field_ });
            _columnMappings.Add(new string[] { "Name", "Name" });
            _columnMappings.Add(new string[] { "Comment", "Comment" });

            _duplicateFieldNames.Clear();
            _duplicateFieldNames.Add("Name", false);

            if (!CopyTableOM2OA(omTableName, oaTableName,
                _columnMappings, null, _duplicateFieldNames))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds debtors and creditors from persons (the source table) plus all OMPClients rows.
        /// The row's own OM identity column holds HR_PersonsID, and a second OM_Table_ID_Field_
        /// column holds the client identity.
        /// </summary>
        private bool Fill_DebitorCreditor(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 16/120");
            String OM_Table_ID_Field_ = AddOMTableIDField2OATable(omTableName, oaTableName);
            String OMPClientsOM_Table_ID_Field_ = AddOMTableIDField2OATable("OMPClients", oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "HR_PersonsID", OM_Table_ID_Field_ });
            _columnMappings.Add(new string[] { "OMPClientsID", OMPClientsOM_Table_ID_Field_ });
            _columnMappings.Add(new string[] { "Code", "Code" });
            _columnMappings.Add(new string[] { "FirstPerson1", "FirstPerson" });
            _columnMappings.Add(new string[] { "Resident", "IsForeigner" });
            _columnMappings.Add(new string[] { "Name", "Name" });
            _columnMappings.Add(new string[] { "OMPCitiesID", "OA_CityID" });
            _columnMappings.Add(new string[] { "OMPCountriesID", "OA_CountryID" });
            _columnMappings.Add(new string[] { "SecondPerson1", "SecondPerson" });
            _columnMappings.Add(new string[] { "Comment", "Comment" });
            _columnMappings.Add(new string[] { "OMPVatTypesID", "VATType" });
            _columnMappings.Add(new string[] { "LegalAddress", "Address" });
            _columnMappings.Add(new string[] { "IsPerson", "IsPerson" });
            _columnMappings.Add(new string[] { "DateOfBirth", "BirthDay" });
            _columnMappings.Add(new string[] { "ClockNumber", "ClockNumber" });
            _columnMappings.Add(new string[] { "OMPZipCodesID", "Zip" });

            _columnMappings.Add(new string[] { "OMPClientsGroupID", "OA_DebitorCreditorGroupID" });

            _columnTypes.Clear();
            // ClockNumber is forced to String for the copy.
            _columnTypes.Add("ClockNumber", typeof(System.String));

            _duplicateFieldNames.Clear();
            _duplicateFieldNames.Add("Code", false);

            List<SpecialActions> specialActions = new List<SpecialActions>();

            // If CopyTableOM2OA runs the actions in list order, the merge renames person columns
            // first. Zip then converts client zip IDs to text, and the person-address step
            // afterwards puts PostalCode text straight into person rows. IsPerson must read
            // HR_PersonsID before the later ID synchronisations.
            specialActions.Add(SpecialActionsForMergedClientsPersonsTables);
            specialActions.Add(SpecialActionsForZip);
            specialActions.Add(SpecialActionsForPersonsCityIDCountryIDZipAddress);
            specialActions.Add(SpecialActionsForIsPerson);
            specialActions.Add(SpecialActionsForCityID);
            specialActions.Add(SpecialActionsForCountryID);
            specialActions.Add(SpecialActionsForVATType);
            specialActions.Add(SpecialActionsForIsForeigner);
            specialActions.Add(SpecialActionsForDebitorCreditorGroupID);

            if (!CopyTableOM2OA(omTableName, oaTableName,
                _columnMappings, _columnTypes, _duplicateFieldNames, specialActions
                ))
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Only rows that came from persons (HR_PersonsID not null) are changed. Rows with no
        /// HR_PersonAddress entry keep their current city, country, zip and address.
        /// </summary>
        private void SpecialActionsForPersonsCityIDCountryIDZipAddress(DataTable omSourceTable)
        {

            DataTable dataTableOMPersons = new DataTable();
            GetOMTable(dataTableOMPersons, "HR_PersonAddress");
            DataRow rowPersons;

            foreach ( DataRow row in omSourceTable.Select("HR_PersonsID IS NOT NULL"))
            {
              // PersonsID is compared as a number here, with no quotes. When several address rows
              // match, only the first is used.
              if ( dataTableOMPersons.Select("PersonsID = " + row["HR_PersonsID"]).Count() > 0)
              {
                  rowPersons = dataTableOMPersons.Select("PersonsID = " + row["HR_PersonsID"])[0];
                  row["OMPCitiesID"] = rowPersons["OMPCitiesID"];
                  row["OMPCountriesID"] = rowPersons["OMPCountriesID"];
                  row["OMPZipCodesID"] = rowPersons["PostalCode"];
                  row["LegalAddress"] = rowPersons["StreetName"];


              }

            }

        }

        private void SpecialActionsForDebitorCreditorGroupID( DataTable omSourceTable)
        {
            MakeIDSynchronisation("OMPClientsGroup", "OA_DebitorCreditorGroup", "OMPClientsGroupID", "OA_DebitorCreditorGroupID", omSourceTable, "OMPClientsGroupID");
        }

        /// <summary>
        /// Resident is parsed and stored negated in the same column, which is mapped to
        /// IsForeigner. For example, Resident "True" ends as false. A null Resident gives "" and
        /// makes bool.Parse throw FormatException.
        /// </summary>
        private void SpecialActionsForIsForeigner(DataTable omSourceTable)
        {
            foreach (DataRow row in omSourceTable.Rows)
            {
                row.SetField("Resident", !bool.Parse(row["Resident"].ToString()));
            }
        }

        /// <summary>
        /// IdentityNumber and LegalName are renamed to Code and Name before the merge. This puts
        /// person and client values into the same Code and Name columns instead of side by side.
        /// </summary>
        private void SpecialActionsForMergedClientsPersonsTables(DataTable omSourceTable)
        {
            DataTable dataTableOMPClients = new DataTable();
            GetOMTable(dataTableOMPClients, "OMPClients");

            omSourceTable.Columns["IdentityNumber"].ColumnName = "Code";
            omSourceTable.Columns["LegalName"].ColumnName = "Name";

            omSourceTable.Merge(dataTableOMPClients, false, MissingSchemaAction.Add);
        }

        /// <summary>
        /// Numbers rows with a null ID upward from the current maximum. For a maximum of 40 and two
        /// null rows, they get 41 and 42. At least one row needs a non-null ID, since MAX over only
        /// nulls cannot be converted to Int32.
        /// </summary>
        private void FillMergedTablesIDFields(DataTable omSourceTable, string omSourceTableIDFieldName)
        {
          if (omSourceTable.Rows.Count == 0) { return; }

          int NewID = System.Convert.ToInt32(omSourceTable.Compute("MAX(" + omSourceTableIDFieldName + ")", string.Empty));
          foreach (DataRow row in omSourceTable.Select(omSourceTableIDFieldName + " IS NULL"))
          {
            row[omSourceTableIDFieldName] = ++NewID;
          }
        }

        /// <summary>
        /// Rows with an empty or null HR_PersonsID came from OMPClients and are marked as not a
        /// person. All other rows are marked as persons.
        /// </summary>
        private void SpecialActionsForIsPerson(DataTable omSourceTable)
        {
            omSourceTable.Columns.Add("IsPerson", typeof(System.Boolean));

            foreach (DataRow row in omSourceTable.Rows)
            {
                if (row["HR_PersonsID"].ToString() == "")
                {
                    row.SetField("IsPerson", "false");
                }
                else
                {
                    row.SetField("IsPerson", "true");
                }
            }
        }

        private void SpecialActionsForVATType(DataTable omSourceTable)
        {
            GenerateVatTypes(omSourceTable, "OMPVatTypesID");
        }

        /// <summary>
        /// Maps each OM VAT type ID to an OA code of "0", "1" or "2". The OM type name is converted
        /// with GeoTimes2Unicode and looked up among three fixed names. A name outside those three
        /// throws KeyNotFoundException.
        /// </summary>
        private void GenerateVatTypes(DataTable omSourceTable, string omSourceTableFieldName)
        {
            DataTable dataTableVatTypes = new DataTable();
            GetOMTable(dataTableVatTypes, "OMPVatTypes");
            Dictionary<string, string> OAVatTypes = new Dictionary<string, string>();
            OAVatTypes.Add("ეკუთვნის დღგ", "0");
            OAVatTypes.Add("ნულოვანი განაკვეთი", "1");
            OAVatTypes.Add("განთავისუფლებული", "2");
            Dictionary<string, string> VatTypes = new Dictionary<string, string>();
            // The "" key turns null source values into "0".
            VatTypes.Add("", "0");

            foreach (DataRow row in dataTableVatTypes.Rows)
            {
                VatTypes.Add(row["OMPVatTypesID"].ToString(), OAVatTypes[GeoTimes2Unicode(row["Name"].ToString())]);
            }
            // Source IDs that are unknown to OMPVatTypes are added to the map as "0" and written
            // as "0". For example, if ID 5's converted name is the second fixed name, every row
            // with 5 gets "1".
            foreach (DataRow row in omSourceTable.Rows)
            {
                if (!VatTypes.ContainsKey(row[omSourceTableFieldName].ToString())) VatTypes.Add(row[omSourceTableFieldName].ToString(), "0");

                row.SetField(omSourceTableFieldName, VatTypes[row[omSourceTableFieldName].ToString()]);
            }
        }

        /// <summary>
        /// Sends the OMPCountriesID column, with the country table and identity names, to
        /// MakeIDSynchronisation.
        /// </summary>
        private void SpecialActionsForCountryID(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OMPCountries", "OA_Country", "OMPCountriesID", "OA_CountryID", omSourceTable, "OMPCountriesID");
        }

        /// <summary>
        /// Sends the OMPCitiesID column, with the city table and identity names, to
        /// MakeIDSynchronisation.
        /// </summary>
        private void SpecialActionsForCityID(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OMPCities", "OA_City", "OMPCitiesID", "OA_CityID", omSourceTable, "OMPCitiesID");
        }

        /// <summary>
        /// Copies departments with Name as the duplicate-check field, then rewrites their parent
        /// links once all rows exist in OA.
        /// </summary>
        private bool Fill_Departments(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 8/120");
            String OM_Table_ID_Field_ = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "DepartmentsID", OM_Table_ID_Field_ });
            _columnMappings.Add(new string[] { "Comment", "Comment" });
            _columnMappings.Add(new string[] { "Name", "Name" });
            _columnMappings.Add(new string[] { "ParentID", "ParentID" });
            _columnMappings.Add(new string[] { "SequenceNumber", "SequenceNumber" });

            _duplicateFieldNames.Clear();
            _duplicateFieldNames.Add("Name", false);

            if (!CopyTableOM2OA(omTableName, oaTableName,
                _columnMappings, null, _duplicateFieldNames))
            {
                return false;
            }

            if (!UpdateDepartmentsParentIDs(omTableName, oaTableName))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Matches DepartmentsID against OA_DepartmentsID through GeneratePaternIDs and writes the
        /// result back. A failed write returns false.
        /// </summary>
        private bool UpdateDepartmentsParentIDs(string omTableName, string oaTableName)
        {
            DataTable dataTableDepartments = GeneratePaternIDs(omTableName, oaTableName, "DepartmentsID", "OA_DepartmentsID");
            if (!UpdateParentIDs2SQLTable(dataTableDepartments, oaTableName))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies users with UserName as the duplicate-check field. The listed actions remap each
        /// department ID, rename the "sa" login and add a ShowUser column set to true.
        /// </summary>
        private bool Fill_Users(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 9/120");
            String OM_Table_ID_Field_ = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "UsersID", OM_Table_ID_Field_ });
            _columnMappings.Add(new string[] { "DepartmentsID", "OA_DepartmentsID" });
            _columnMappings.Add(new string[] { "Description", "Comment" });
            _columnMappings.Add(new string[] { "Password", "Password" });
            _columnMappings.Add(new string[] { "UserName", "UserName" });
            _columnMappings.Add(new string[] { "Disabled", "Disable" });
            _columnMappings.Add(new string[] { "ShowUser", "ShowUser" });
            
            _duplicateFieldNames.Clear();
            _duplicateFieldNames.Add("UserName", false);

            List<SpecialActions> specialActions = new List<SpecialActions>();

            specialActions.Add(SpecialActionsForDepartmentsID);
            specialActions.Add(SpecialActionsForUserNameSA);
            specialActions.Add(SpecialActionsForShowUser);

            if (!CopyTableOM2OA(omTableName, oaTableName,
                _columnMappings, null, _duplicateFieldNames, specialActions))
            {
                return false;
            }


            return true;
        }

        /// <summary>
        /// Works on Rows[0] only. The key is the UsersID text padded with '0' to a multiple of
        /// eight characters, and the IV is all zeros of the same length. Any exception, including a
        /// Password cell that is not a byte array, ends in an error box.
        /// </summary>
        private void SpecialActionsForPassword( DataTable omSourceTable)
        {
            string UserKey = GenerateDESKey(omSourceTable.Rows[0]["UsersID"].ToString());

            try
            {
                // DES takes only an 8-byte key and IV, so only IDs up to eight ASCII characters
                // give a usable key. Longer IDs fail inside the try.
                byte[] Key = Encoding.UTF8.GetBytes(UserKey);
                byte[] IV = new byte[Key.Length];
                byte[] bytesToBeDecrypted = Encoding.UTF8.GetBytes(omSourceTable.Rows[0]["Password"].ToString());
                string UserPassword = Encoding.UTF8.GetString((byte[])omSourceTable.Rows[0]["Password"]);
                string passwordDecrypt = DecryptPassword((byte[])omSourceTable.Rows[0]["Password"], Key, IV);
            }
            catch (System.Exception Exp)
            {
                System.Windows.Forms.MessageBox.Show("Password decryption error: " + Exp.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }

        /// <summary>
        /// The output buffer is as long as the ciphertext, since the decrypted text with padding
        /// removed can only be shorter. Reading continues until CryptoStream returns 0. The number
        /// of bytes actually read is decoded as UTF-8.
        /// </summary>
        private string DecryptPassword( byte[] encrypted, byte[] key, byte[] iv)
        {
            try
            {
                byte[] bytesDecrypted = new byte[encrypted.Length];
                int totalBytesDecrypted = 0;

                using (System.IO.MemoryStream ms = new System.IO.MemoryStream(encrypted))
                {
                    using (System.Security.Cryptography.DES desCryptoServiceProvider = System.Security.Cryptography.DES.Create())
                    {
                        using (ICryptoTransform des = desCryptoServiceProvider.CreateDecryptor(key, iv))
                        {
                            using (System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, des, System.Security.Cryptography.CryptoStreamMode.Read))
                            {
                                int bytesRead = 1;
                                while (bytesRead > 0)
                                {
                                    bytesRead = cs.Read(bytesDecrypted, totalBytesDecrypted, bytesDecrypted.Length - totalBytesDecrypted);
                                    totalBytesDecrypted += bytesRead;
                                }
                            }
                        }
                    }
                }

                return Encoding.UTF8.GetString(bytesDecrypted, 0, totalBytesDecrypted);
            }
            catch (CryptographicException)
            {
                // A wrong key, IV or padding surfaces here as CryptographicException and goes to
                // the caller.
                throw;
            }
        }

        /// <summary>
        /// Right-pads the ID with '0' to the next multiple of 8. "123" (length 3) gets 8 - 3 = 5
        /// zeros and becomes "12300000". A length of 8 gets none, and a length of 9 gets 16 - 9 =
        /// 7.
        /// </summary>
        private string GenerateDESKey(string userID)
        {
            double userIDLength = userID.Length;

            int missNumbers = ((int)(userIDLength / 8) == (userIDLength / 8)) ? 0 : (int)((((int)(userIDLength / 8) + 1) * 8) - userIDLength);

            return userID + new String('0', missNumbers);
            
        }

        /// <summary>
        /// A computed column with the constant "True", so every copied user is shown.
        /// </summary>
        private void SpecialActionsForShowUser( DataTable omSourceTable)
        {
            omSourceTable.Columns.Add("ShowUser", typeof(System.Boolean), "True");
        }

        /// <summary>
        /// Only the first user named exactly "sa" (case-sensitive) is renamed to "sa_OM". The break
        /// leaves any later match unchanged.
        /// </summary>
        private void SpecialActionsForUserNameSA(DataTable omSourceTable)
        {
            foreach (DataRow row in omSourceTable.Rows)
            {
                if (row["UserName"].ToString() == "sa")
                {
                    row["UserName"] = "sa_OM";
                    break;
                }
            }
        }

        /// <summary>
        /// Sends DepartmentsID, with the department tables and identity names, to
        /// MakeIDSynchronisation.
        /// </summary>
        private void SpecialActionsForDepartmentsID(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OM_Departments", "OA_Departments", "DepartmentsID", "OA_DepartmentsID", omSourceTable, "DepartmentsID");
        }

        /// <summary>
        /// Copies analytics rows with Abridgment as the duplicate-check field, then fixes parent
        /// links through UpdateCashflowCategoriesParentIDs.
        /// </summary>
        private bool Fill_CashflowCategories(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 29/120");
            String OM_Table_ID_Field_ = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "AnalyticsID", OM_Table_ID_Field_ });
            _columnMappings.Add(new string[] { "Abridgment", "Abridgment" });
            _columnMappings.Add(new string[] { "ParentID", "ParentID" });
            _columnMappings.Add(new string[] { "Comment", "Comment" });
            
            _duplicateFieldNames.Clear();
            _duplicateFieldNames.Add("Abridgment", false);

            if (!CopyTableOM2OA(omTableName, oaTableName,
                _columnMappings, null, _duplicateFieldNames))
            {
                return false;
            }

            if (!UpdateCashflowCategoriesParentIDs(omTableName, oaTableName))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Derives the column name from the OM table's identity column. For example, identity
        /// "WarehousesID" gives "OM_Table_ID_Field_WarehousesID". The INT column is added to the OA
        /// table only if the schema lacks it, so repeated calls add nothing more.
        /// </summary>
        private string AddOMTableIDField2OATable(string omTableName, string oaTableName)
        {

            DataTable dataTableOATableSchema = GetOATableSchema(oaTableName);
            string omFieldName = GetOMTableIDFiledName(omTableName);

            if (dataTableOATableSchema.Select("ColumnName = 'OM_Table_ID_Field_" + omFieldName + "'").Count() == 0)
            {
                AddColumn2OATable(oaTableName, "OM_Table_ID_Field_" + omFieldName, "INT");
            }

            return "OM_Table_ID_Field_" + omFieldName;
        }

        private string GetOMTableIDFiledName(string omTableName)
        {
            DataTable OMTableSchema = GetOMTableSchema(omTableName);

            return GetTableIDFiledName(OMTableSchema);
        }

        private string GetOATableIDFiledName( string oaTableName)
        {
            DataTable OATableSchema = GetOATableSchema(oaTableName);

            return GetTableIDFiledName(OATableSchema);
        }

        /// <summary>
        /// Takes the first schema row that is both identity and auto-increment. A table without
        /// such a column makes the [0] index throw IndexOutOfRangeException.
        /// </summary>
        private string GetTableIDFiledName(DataTable tableSchema)
        {
            return tableSchema.Select("IsIdentity = 'True' AND IsAutoIncrement = 'True'")[0]["ColumnName"].ToString();
        }

         #endregion


    }
}
