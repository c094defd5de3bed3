/*
 * Copies owner addresses, bank accounts and phones, invoice and goods-movement line items, and
 * salary-report macro links from the OM database into OA tables for FormCopyOfManager. Each Fill
 * method clears the shared _columnMappings (and _columnTypes when it uses them), lists OM-to-OA
 * column pairs, collects SpecialActions delegates that reshape the OM source DataTable, and hands
 * everything to CopyTableOM2OA, returning its result. The special actions add derived columns,
 * delete rows that belong to another client or have no matching OA parent, and translate OM ids
 * into OA ids using tables loaded with GetOATable or GetOMTable. Line items are tied to
 * OA_Transactions through columns named OM_Table_ID_Field_ followed by the OM id column, and rows
 * whose transaction is not found there are dropped. GetTableFromSQLSelect runs a single ad hoc
 * query through the shared _sqlDataAdapter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using GalmeBex;
using System.Windows.Forms;
using OA_InterfaceTools;
using ClassDorvotroGlobal;
using OA_BusinessObject;

using VELVETRO;

using System.IO.Compression;


namespace JaldaDor
{
    //---------------------------------------------------------------------
    /// <summary>
    /// 17/12/2014. This interface is made for copying two tables under two different databases, OM and OA, but at universal interface level.
    /// As it is planned that only one manager should be changed between any of these two, the criterion for change is whether
    /// it is update only or update and copy what's missing or reset all and copy everything.
    /// 
    /// But effectively every table copying may require individual attention - be it foreign keys, or additional information such as
    /// employee ID, or any twist that the bijection must make. 
    /// </summary>
    //---------------------------------------------------------------------
    public partial class FormCopyOfManager : Form
    {
        #region OAMacros here we have matching of macro attributes based on id

        /// <summary>
        /// Rewrites each row's OMPSalaryReportsID from an OM report id into an OA_MacrosID. Ids 1,
        /// 3, 5 and 9 map to fixed macro names through SetOMPSalaryReportsID. Every other id is
        /// looked up in the relation dictionary, and the macro is created in OA_Macros when no row
        /// has that name. Example: id 6 gives the name AdvanceReport; if OA_Macros lacks it, a row
        /// is inserted, the table is reloaded, and the new OA_MacrosID replaces 6 in the row.
        /// </summary>
        private void SpecialActionsForOMPSalaryReportsID(DataTable omSourceTable)
        {
            string tableName = "OA_Macros";
            DataTable oaMacrosTable = new DataTable();
            GetOATable(oaMacrosTable, tableName, "");
            // Keys are OM report ids. Element 0 is the OA macro Name, and element 1 is the Comment
            // used when the macro has to be created.
            Dictionary<int, string[]> relation = new Dictionary<int, string[]>();
            relation.Add(4, new string[] { "Assistance", "დახმარება" });
            relation.Add(6, new string[] { "AdvanceReport", "ავანსის უწყისი" });
            relation.Add(7, new string[] { "Manufacturing", "წარმოება" });
            relation.Add(8, new string[] { "VacationReport", "შვებულების უწყისი" });
            relation.Add(10, new string[] { "AdditionReport", "დანამატის უწყისი" });
            int omId;
            foreach (DataRow row in omSourceTable.Rows)
            {
                // The id is compared as text, so a numeric and a string value with the same digits
                // take the same branch.
                if (row["OMPSalaryReportsID"].ToString() == "1")
                { SetOMPSalaryReportsID(oaMacrosTable, row, "SalaryAccruedReport"); }
                else if (row["OMPSalaryReportsID"].ToString() == "3")
                { SetOMPSalaryReportsID(oaMacrosTable, row, "Premium"); }
                else if (row["OMPSalaryReportsID"].ToString() == "5")
                { SetOMPSalaryReportsID(oaMacrosTable, row, "MaternityAccruedReport"); }
                else if (row["OMPSalaryReportsID"].ToString() == "9")
                { SetOMPSalaryReportsID(oaMacrosTable, row, "BulletinAccruedReport"); }
                else
                {
                    // Any id other than 1, 3, 5 and 9 is parsed and used as a key into relation.
                    omId = int.Parse(row["OMPSalaryReportsID"].ToString());
                    if (AddMacros2OAMacros(oaMacrosTable, relation[omId][0], relation[omId][1]))
                    {
                        // AddMacros2OAMacros writes to the database, not to oaMacrosTable, so the
                        // table is reloaded to pick up the new row and its OA_MacrosID. A false
                        // result means the name already exists, and no reload is done.
                        GetOATable(oaMacrosTable, tableName, "");
                    }
                    // The first OA_Macros row with the English name supplies the id, which
                    // overwrites the OM value in place.
                    row["OMPSalaryReportsID"] = oaMacrosTable.Select("Name = '" + relation[omId][0] + "'")[0]["OA_MacrosID"];
                }
            }
        }

        /// <summary>
        /// Writes the OA_MacrosID of the macro called macroName into the row, creating the macro
        /// first when OA_Macros has no row with that name.
        /// </summary>
        private void SetOMPSalaryReportsID(DataTable oaMacrosTable, DataRow row, string macroName)
        { 
            if (oaMacrosTable.Select("Name = '" + macroName + "'").Count() > 0)
            {
                row["OMPSalaryReportsID"] = oaMacrosTable.Select("Name = '" + macroName + "'")[0]["OA_MacrosID"];
            }
            else
            {
                // When the named macro is missing, it is created under macroName, so later rows
                // find it by the first branch.
                string macrosName = macroName;
                AddMacros2OAMacros(oaMacrosTable, macrosName, macrosName);
                // Reloading is what makes the inserted macro visible to the Select below and to
                // later rows, because AddMacros2OAMacros works on a clone.
                GetOATable(oaMacrosTable, "OA_Macros", "");
                row["OMPSalaryReportsID"] = oaMacrosTable.Select("Name = '" + macrosName + "'")[0]["OA_MacrosID"];
            }
        }

        /// <summary>
        /// Inserts one macro called name into OA_Macros with fixed attributes (MacroType 4, hidden,
        /// ParentID 0, Level 0, leaf) and returns true. It returns false without writing when
        /// oaMacrosTable already holds that name. The caller's table is unchanged either way, so
        /// callers reload it after a true result.
        /// </summary>
        private bool AddMacros2OAMacros(DataTable oaMacrosTable, string name, string comment)
        {
            if (oaMacrosTable.Select("Name = '" + name + "'").Count() > 0) { return false; }
            // Clone copies the schema without any rows, so the collection passed on holds only the
            // new macro.
            DataTable oaMacrosTableClone = oaMacrosTable.Clone();
            DataRowCollection rows = oaMacrosTableClone.Rows;
            DataRow newRow = oaMacrosTableClone.NewRow();
            newRow["Name"] = name;
            newRow["Comment"] = comment;
            newRow["MacroType"] = 4;
            newRow["Hide"] = true;
            newRow["ParentID"] = 0;
            newRow["Level"] = 0;
            newRow["Leaf"] = true;
            rows.Add(newRow);
            // OA_MacrosID and MacroCode are given in the column list passed to
            // InsertRows2SQLTable, and the new row leaves both unset.
            InsertRows2SQLTable(rows, "OA_Macros", new List<string> { "OA_MacrosID", "MacroCode" });
            return true;
        }

        #endregion

        #region OAEmployeeDepartment here we have matching of department based on ID
        /// <summary>
        /// Passes the OMPSalaryDepartmentID column to MakeIDSynchronisation, with HR_Departments /
        /// HR_DepartmentsID on the OM side and OA_EmployeeDepartment / OA_EmployeeDepartmentID on
        /// the OA side.
        /// </summary>
        private void SpecialActionsForEmployeeDepartmentIDFromOA_SalaryResults(DataTable omSourceTable)
        {
            MakeIDSynchronisation("HR_Departments", "OA_EmployeeDepartment", "HR_DepartmentsID", "OA_EmployeeDepartmentID", omSourceTable, "OMPSalaryDepartmentID");
        }
        #endregion

        #region
        /// <summary>
        /// Adds a ReportNumber text column and fills it for each row whose OMPSalaryReportNumbersID
        /// finds a non-blank Number in OMPSalaryReportNumbers, passing that Number through
        /// GeoTimes2Unicode. Rows with a blank id or no match keep a null ReportNumber.
        /// </summary>
        private void SpecialActionsForReportNumberFromOA_SalaryResults(DataTable omSourceTable)
        {
            // Columns.Add throws when the name already exists, so the source table must not yet
            // have a ReportNumber column.
            omSourceTable.Columns.Add("ReportNumber", typeof(string));
            DataRow[] findRows;
            DataTable omPSalaryReportNumbersTable = new DataTable();
            GetOMTable(omPSalaryReportNumbersTable, "OMPSalaryReportNumbers", "", null, null, false);
            // With no report numbers loaded, the new column stays null for every row and the
            // per-row lookups are skipped.
            if (omPSalaryReportNumbersTable.Rows.Count == 0) { return; }
            foreach (DataRow row in omSourceTable.Rows)
            {
                // A blank id would leave the filter below without a value, so such rows are
                // skipped.
                if (row["OMPSalaryReportNumbersID"].ToString() != "")
                {
                    findRows = omPSalaryReportNumbersTable.Select("OMPSalaryReportNumbersID = "
                        + row["OMPSalaryReportNumbersID"].ToString());
                    if ((findRows.Length != 0) && (findRows[0]["Number"].ToString() != ""))
                    {
                        row["ReportNumber"] = GeoTimes2Unicode(findRows[0]["Number"].ToString());
                    }
                }
            }
        }
        #endregion

        #region
        /// <summary>
        /// Passes the ProjectsID column to MakeIDSynchronisation, matching OM_Projects / ProjectsID
        /// against OA_CostCentre / OA_CostCentreID.
        /// </summary>
        private void SpecialActionsForProjectsIDInOMPSalaryResults(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OM_Projects", "OA_CostCentre", "ProjectsID", "OA_CostCentreID", omSourceTable, "ProjectsID");
        }
        #endregion

        #region InterfaceIsDORVOTRO
        /// <summary>
        /// Copies client address data into OA owner addresses. The OM rows are first cut down to
        /// the configured client and given Zip and Address columns; then the city and country ids
        /// are handled by their own actions. The status label shows this table pair as step 58 of
        /// 120.
        /// </summary>
        private bool FillOA_OwnerAddressesFromOMPClients(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 58/120");

            //***************     ColumnMappings
            _columnMappings.Clear();
            // Each entry pairs an OM source column with its OA target column. _columnMappings is a
            // shared field, cleared above so that pairs from an earlier table do not carry over.
            _columnMappings.Add(new string[] { "Address", "Address" });
            _columnMappings.Add(new string[] { "OMPCitiesID", "OA_CityID" });
            _columnMappings.Add(new string[] { "OMPCountriesID", "OA_CountryID" });
            _columnMappings.Add(new string[] { "Zip", "Zip" });
            //***************     SpecialActions
            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(SpecialActionsForFillOA_OwnerAddressesFromOMPClients);
            specialActions.Add(SpecialActionsForCityID);
            specialActions.Add(SpecialActionsForCountryID);

            // The method returns exactly CopyTableOM2OA's result.
            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialActions, false))
            { return false; }
            return true;
        }

        /// <summary>
        /// Keeps only the source rows whose OMPClientsID equals the OMPClientsID in the first row
        /// of OMPClientsParameters, then builds Zip and Address for the first remaining row.
        /// Example: LegalAddress "A" with Street "B" gives Address "A B"; a blank LegalAddress
        /// gives just "B".
        /// </summary>
        private void SpecialActionsForFillOA_OwnerAddressesFromOMPClients(DataTable omSourceTable)
        {
            omSourceTable.Columns.Add("Zip", typeof(string));
            omSourceTable.Columns.Add("Address", typeof(string));

            DataTable omPClientsParametersion = new DataTable();
            GetOMTable(omPClientsParametersion, "OMPClientsParameters", "", null, null, false);
            // clientID stays 0 when OMPClientsParameters is empty or its OMPClientsID is blank, so
            // only rows with OMPClientsID 0 survive the filter.
            int clientID = 0;
            int zipID = 0;
            string street = "";
            if (omPClientsParametersion.Rows.Count > 0)
            {
                if (omPClientsParametersion.Rows[0]["OMPClientsID"].ToString() != "") { clientID = Convert.ToInt32(omPClientsParametersion.Rows[0]["OMPClientsID"]); }
            }
            // Delete on a loaded row only marks it, so the loop over Rows can carry on, and
            // AcceptChanges below removes the marked rows. A row with a blank OMPClientsID is
            // always dropped.
            foreach (DataRow row in omSourceTable.Rows)
            {
                if (row["OMPClientsID"].ToString() != "")
                    { if (clientID != Convert.ToInt32(row["OMPClientsID"])){row.Delete();}
                }
                else { row.Delete(); }
            }
            omSourceTable.AcceptChanges();
            // Only Rows[0] gets Zip and Address. Any further rows for the same client keep null in
            // both columns.
            if (omSourceTable.Rows.Count > 0)
                {
                if (omSourceTable.Rows[0]["OMPZipCodesID"].ToString() != "")
                { zipID = Convert.ToInt32(omSourceTable.Rows[0]["OMPZipCodesID"]); }
                // A blank or zero zip id skips loading OMPZipCodes, and Zip stays null.
                if (zipID > 0)
                {
                    DataTable omZipCodeTable = new DataTable();
                    GetOMTable(omZipCodeTable, "OMPZipCodes", "", null, null, false);
                    // Zip is set only when the code is found and is not blank.
                    DataRow[] zipCode = omZipCodeTable.Select("OMPZipCodesID = " + zipID.ToString());
                    if ((zipCode.Length != 0) && (zipCode[0]["ZipCode"].ToString() != ""))
                    {
                        omSourceTable.Rows[0]["Zip"] = zipCode[0]["ZipCode"];
                    }
                }
                // LegalAddress comes first and Street is appended after one space. Because street
                // starts as "", two blank parts give an empty Address rather than null.
                if (omSourceTable.Rows[0]["LegalAddress"].ToString() != "") { street = omSourceTable.Rows[0]["LegalAddress"].ToString(); }
                if (omSourceTable.Rows[0]["Street"].ToString() != "")
                {
                    if (street == "") { street = omSourceTable.Rows[0]["Street"].ToString(); }
                    else { street = street + " " + omSourceTable.Rows[0]["Street"].ToString(); }
                }
                omSourceTable.Rows[0]["Address"] = street;
            }
        }
        #endregion

        #region
        /// <summary>
        /// Copies the configured client's bank accounts into OA owner bank accounts, with bank and
        /// currency ids handled by their own actions and OA_ParametersID fixed at 1. The status
        /// label shows step 86 of 120.
        /// </summary>
        private bool FillOA_OwnerBankAccountsFromOMPClientAccounts(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 86/120");

            //****    ColumnMappings
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "AccountNumber", "Account" });
            _columnMappings.Add(new string[] { "OMPBanksID", "OA_BanksID" });
            _columnMappings.Add(new string[] { "ParametersID", "OA_ParametersID" });
            _columnMappings.Add(new string[] { "CurrenciesID", "OA_CurrenciesID" });
            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(SpecialActionsForFillOA_OwnerBankAccountsFromOMPClientAccounts);
            specialActions.Add(SpecialActionsForBanksID);
            specialActions.Add(SpecialActionsForParametersID);
            specialActions.Add(SpecialActionsForCurrenciesID);
            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialActions, false))
            { return false; }
            return true;
        }

        /// <summary>
        /// An expression column with the constant expression '1' gives every row ParametersID 1.
        /// Being computed, the column is read-only for later actions.
        /// </summary>
        private void SpecialActionsForParametersID(DataTable omSourceTable)
        {
            omSourceTable.Columns.Add("ParametersID", typeof(int), "'1'");
        }

        /// <summary>
        /// Uses the same client filter as the address action. Rows whose OMPClientsID is blank or
        /// differs from the first OMPClientsParameters row are deleted and then removed by
        /// AcceptChanges; clientID 0 is used when the parameters table is empty. No columns are
        /// added.
        /// </summary>
        private void SpecialActionsForFillOA_OwnerBankAccountsFromOMPClientAccounts(DataTable omSourceTable)
        {
            DataTable omPClientsParametersion = new DataTable();
            GetOMTable(omPClientsParametersion, "OMPClientsParameters", "", null, null, false);
            int clientID = 0;
            if (omPClientsParametersion.Rows.Count > 0)
            {
                if (omPClientsParametersion.Rows[0]["OMPClientsID"].ToString() != "") { clientID = Convert.ToInt32(omPClientsParametersion.Rows[0]["OMPClientsID"]); }
            }
            foreach (DataRow row in omSourceTable.Rows)
            {
                if (row["OMPClientsID"].ToString() != "")
                { if (clientID != Convert.ToInt32(row["OMPClientsID"])) { row.Delete(); } }
                else { row.Delete(); }
            }
            omSourceTable.AcceptChanges();
        }
        #endregion

        #region InterfaceIsDORVOTRO
        /// <summary>
        /// Copies the configured client's phones into OA owner phones, with Note going to Comment
        /// and Number going to Phone. The status label shows step 87 of 120.
        /// </summary>
        private bool FillOA_OwnerPhonesFromOMPPhones(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 87/120");

            //****    ColumnMappings
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "Note", "Comment" });
            _columnMappings.Add(new string[] { "Number", "Phone" });
            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(SpecialActionsForFillOA_OwnerPhonesFromOMPPhones);
            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialActions, false))
            { return false; }
            return true;
        }

        /// <summary>
        /// Applies the same client filter as the address and bank-account actions and adds no
        /// columns.
        /// </summary>
        private void SpecialActionsForFillOA_OwnerPhonesFromOMPPhones(DataTable omSourceTable)
        {
            DataTable omPClientsParametersion = new DataTable();
            GetOMTable(omPClientsParametersion, "OMPClientsParameters", "", null, null, false);
            int clientID = 0;
            if (omPClientsParametersion.Rows.Count > 0)
            {
                if (omPClientsParametersion.Rows[0]["OMPClientsID"].ToString() != "") { clientID = Convert.ToInt32(omPClientsParametersion.Rows[0]["OMPClientsID"]); }
            }
            foreach (DataRow row in omSourceTable.Rows)
            {
                if (row["OMPClientsID"].ToString() != "")
                { if (clientID != Convert.ToInt32(row["OMPClientsID"])) { row.Delete(); } }
                else { row.Delete(); }
            }
            omSourceTable.AcceptChanges();
        }
        #endregion

        #region InterfaceIsDORVOTRO
        /// <summary>
        /// Copies invoice commodity lines into OA managerial entries. Each line is attached to the
        /// OA transaction created from its GJ invoice, and lines whose invoice has no such
        /// transaction are dropped. The status label shows step 88 of 120.
        /// </summary>
        private bool FillOA_ManagerialEntriesFromGJ_InvoiceCommodity(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 88/120");
            // The returned OA column receives GJ_InvoiceCommodityID through the first mapping.
            // Lookups in this file match OA rows to OM rows through columns named
            // OM_Table_ID_Field_ followed by the OM id column.
            string oaTableIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            //****    ColumnMappings
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "GJ_InvoiceCommodityID", oaTableIDFieldName });
            _columnMappings.Add(new string[] { "Amount", "Amount" });
            _columnMappings.Add(new string[] { "Excise", "Excise" });
            _columnMappings.Add(new string[] { "ExciseRate", "ExciseRate" });
            _columnMappings.Add(new string[] { "OA_TransactionsID", "OA_TransactionsID"});
            _columnMappings.Add(new string[] { "Price", "Price" });
            _columnMappings.Add(new string[] { "Quantity", "Quantity" });
            _columnMappings.Add(new string[] { "StockUnitsID", "OA_StockUnitsID" });
            _columnMappings.Add(new string[] { "VAT", "VAT" });
            _columnMappings.Add(new string[] { "VATRate", "VATRate" });
            _columnMappings.Add(new string[] { "Commodity", "Item" });
            _columnMappings.Add(new string[] { "GJ_CommodityID", "OA_ItemsID" });
            _columnMappings.Add(new string[] { "ItemCode", "ItemCode" });

            List<SpecialActions> specialActions = new List<SpecialActions>();
            // SpecialActionsForItemCode reads GJ_CommodityID as an OA_ItemsID, and in this list it
            // is added after the item-id synchronisation action.
            specialActions.Add(SpecialActionsForFillOA_ManagerialEntriesFromGJ_InvoiceCommodity);
            specialActions.Add(SpecialActionsForStockUnitsID_GJ_Commodity);
            specialActions.Add(SpecialActionsForItemsIDForFillOA_ManagerialEntriesFromGJ_InvoiceCommodity);
            specialActions.Add(SpecialActionsForItemCode);



            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialActions, false))
            { return false; }
            return true;
        }

        /// <summary>
        /// Adds OA_TransactionsID by matching GJ_InvoiceID against the
        /// OM_Table_ID_Field_GJ_InvoiceID column of OA_Transactions, loading only transactions
        /// where that field is above 0. Rows with a blank invoice id or no matching transaction are
        /// deleted, and AcceptChanges then takes them out of the table.
        /// </summary>
        private void SpecialActionsForFillOA_ManagerialEntriesFromGJ_InvoiceCommodity(DataTable omSourceTable)
        {
            omSourceTable.Columns.Add("OA_TransactionsID", typeof(int));
            DataTable GJ_InvoiceTable = new DataTable();
            GetOATable(GJ_InvoiceTable, "OA_Transactions", "[OM_Table_ID_Field_GJ_InvoiceID]>0");
            DataRow[] GJ_InvoiceCommodityTable;
            foreach (DataRow omRow in omSourceTable.Rows)
            {
                if (omRow["GJ_InvoiceID"].ToString() != "")
                {
                    GJ_InvoiceCommodityTable = GJ_InvoiceTable.Select("OM_Table_ID_Field_GJ_InvoiceID = " + omRow["GJ_InvoiceID"].ToString());
                    // When several transactions carry the same OM invoice id, the first one
                    // returned by Select is used.
                    if (GJ_InvoiceCommodityTable.Length > 0)
                    {
                        omRow["OA_TransactionsID"] = GJ_InvoiceCommodityTable[0]["OA_TransactionsID"];
                    }
                    else
                    {
                        omRow.Delete();
                    }
                }
                else
                {
                    omRow.Delete();
                }
            }
            omSourceTable.AcceptChanges();
        }

        private void SpecialActionsForItemsIDForFillOA_ManagerialEntriesFromGJ_InvoiceCommodity(DataTable omSourceTable)
        {
            // Passes GJ_CommodityID to MakeIDSynchronisation, matching GJ_Commodity /
            // GJ_CommodityID against OA_Items / OA_ItemsID.
            MakeIDSynchronisation("GJ_Commodity", "OA_Items", "GJ_CommodityID", "OA_ItemsID", omSourceTable, "GJ_CommodityID");
        }

        private void SpecialActionsForOA_StockUnitsIDFillOA_ManagerialEntriesFromGJ_InvoiceCommodity(DataTable omSourceTable)
        {
            // Passes StockUnitsID to MakeIDSynchronisation, matching OM_StockUnits against
            // OA_StockUnits.
            MakeIDSynchronisation("OM_StockUnits", "OA_StockUnits", "StockUnitsID", "OA_StockUnitsID", omSourceTable, "StockUnitsID");
        }

        /// <summary>
        /// Adds an ItemCode column taken from OA_Items.Code for each row with a GJ_CommodityID,
        /// looking that value up as an OA_ItemsID. Rows with a null GJ_CommodityID keep a null
        /// ItemCode.
        /// </summary>
        private void SpecialActionsForItemCode(DataTable omSourceTable)
        {
            omSourceTable.Columns.Add("ItemCode", typeof(string));

            DataTable oaItemsTable = new DataTable();
            GetOATable(oaItemsTable, "OA_Items", "");
            DataRow[] findRows;

            // Select returns an array, so writing to the rows inside the loop does not disturb the
            // enumeration.
            foreach (DataRow omRow in omSourceTable.Select("GJ_CommodityID IS NOT NULL"))
            {
                findRows = oaItemsTable.Select("OA_ItemsID = " + omRow["GJ_CommodityID"].ToString());
                omRow["ItemCode"] = findRows[0]["Code"];
            }
        }
        #endregion

        /// <summary>
        /// Runs one SQL text against the given connection, fills dataTable with the result and
        /// returns true. Any exception gives false, with a message box only when
        /// DisplayErrorMessage is true. Because Reset runs before Fill, dataTable may be left empty
        /// or partly filled after a failure.
        /// </summary>
        private bool GetTableFromSQLSelect(string connectionstring, int commandTimeout, DataTable dataTable, string SQLSelectString, bool DisplayErrorMessage = true)
        {
            using (SqlConnection sqlConnection = new SqlConnection(connectionstring))
            {
                try
                {
                    sqlConnection.Open();
                    // Reset drops the columns as well as the rows, so the resulting schema comes
                    // only from this query.
                    dataTable.Reset();
                    SqlCommand sqlCommand = new SqlCommand(SQLSelectString, sqlConnection);
                    sqlCommand.CommandTimeout = commandTimeout;
                    // _sqlDataAdapter is a shared field, and its SelectCommand is replaced on each
                    // call.
                    _sqlDataAdapter.SelectCommand = sqlCommand;
                    _sqlDataAdapter.Fill(dataTable);
                }
                catch (Exception e)
                {
                    if (DisplayErrorMessage)
                    { MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                    return false;
                }
                finally
                { sqlConnection.Close(); }
            }
            return true;
        }

        #region
        /// <summary>
        /// Copies goods-acceptance commodity operations into OA managerial entries. Rows are tied
        /// to the OA transactions made from their acceptance operation, and derived Amount (Final
        /// price × Quantity), VATRate, ItemType and AccountsID columns are added alongside the id
        /// translations. The status label shows step 89 of 120.
        /// </summary>
        private bool FillOA_ManagerialEntriesFromSAP_AcceptTheGoods_CommodityOperations(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 89/120");

            string oaTableIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            //****    ColumnMappings
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "SAP_AcceptTheGoods_CommodityOperationsID", oaTableIDFieldName });
            _columnMappings.Add(new string[] { "Comment", "Comment" });
            _columnMappings.Add(new string[] { "EntriesID", "OA_EntriesID" });
            _columnMappings.Add(new string[] { "Final price", "Price" });
            _columnMappings.Add(new string[] { "FreeAccept", "FreeSupply" });
            _columnMappings.Add(new string[] { "GJ_CommodityID", "OA_ItemsID" });
            _columnMappings.Add(new string[] { "Quantity", "Quantity" });
            _columnMappings.Add(new string[] { "OA_TransactionsID", "OA_TransactionsID" });
            _columnMappings.Add(new string[] { "StockUnitID", "OA_StockUnitsID" });
            _columnMappings.Add(new string[] { "VAT", "VAT" });
            _columnMappings.Add(new string[] { "OMPVatTypesID", "ItemVATType" });
            _columnMappings.Add(new string[] { "WarehousesID", "OA_CostCentreID" });
            _columnMappings.Add(new string[] { "Amount", "Amount" });
            _columnMappings.Add(new string[] { "VATRate", "VATRate" });
            _columnMappings.Add(new string[] { "ItemType", "ItemType" });
            _columnMappings.Add(new string[] { "AccountsID", "OA_AccountsID" });
            // _columnTypes is shared like _columnMappings and is cleared for the same reason. Here
            // it pairs OM column names with decimal.
            _columnTypes.Clear();
            _columnTypes.Add("Final price", typeof(decimal));
            _columnTypes.Add("Quantity", typeof(decimal));
            _columnTypes.Add("VAT", typeof(decimal));
            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(SpecialActionsForFillOA_ManagerialEntriesFromSAP_AcceptTheGoods_CommodityOperations);
            specialActions.Add(SpecialActionsForOA_entriesIDFromEntriesID);
            specialActions.Add(SpecialActionsForOA_StockUnitsIDFromStockUnitID);
            specialActions.Add(SpecialActionsForVATType);
            specialActions.Add(SpecialActionsGetOA_CostCentreIDFromWarehousesID);
            specialActions.Add(SpecialActionsForAcceptTheGoods_CommodityOperationsAmount);
            specialActions.Add(SpecialActionsForAcceptTheGoods_CommodityOperationsVATRate);
            // ItemType and AccountsID come from OA_Items by the OM commodity id, and this action
            // is added before SpecialActionsForItemsIDFromCommodityID. The AccountsID override for
            // ItemType 2 is added after it.
            specialActions.Add(SpecialActionsForAcceptTheGoods_CommodityOperationsItemType);
            specialActions.Add(SpecialActionsForAccountsIDFromExpenditureAccountsID);
            specialActions.Add(SpecialActionsForAcceptTheGoods_CommodityOperationsAccountsID);
            specialActions.Add(SpecialActionsForItemsIDFromCommodityID);
            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, _columnTypes, null, specialActions, false))
            { return false; }
            return true;
        }

        /// <summary>
        /// For rows whose ItemType is 2, replaces AccountsID with ExpenditureAccountsID; rows of
        /// other item types keep the account read from OA_Items. ExpenditureAccountsID holds
        /// whatever the transaction-linking action left, and that action clears it for commodities
        /// that are not services.
        /// </summary>
        private void SpecialActionsForAcceptTheGoods_CommodityOperationsAccountsID(DataTable omSourceTable)
        {
            foreach (DataRow omRow in omSourceTable.Select("ItemType IS NOT NULL"))
            {
                if (omRow["ItemType"].ToString() == "2")
                {
                    omRow["AccountsID"] = omRow["ExpenditureAccountsID"];
                }
            }
        }

        private void SpecialActionsForAcceptTheGoods_CommodityOperationsItemType(DataTable omSourceTable)
        {
            ItemTypeAndAccountsIDFromCommodityID(omSourceTable, "ItemType", "AccountsID");
        }

        private void SpecialActionsForAcceptTheGoods_CommodityOperationsVATRate(DataTable omSourceTable)
        {
            VATRateIs18IfVATAboveZero(omSourceTable, "VATRate");
        }

        /// <summary>
        /// Adds a double column named by VATRate and sets it to 18 on rows whose VAT is above 0.
        /// Rows with zero, negative or null VAT keep null. Example: VAT 36 gives 18, and VAT 0
        /// gives null.
        /// </summary>
        private void VATRateIs18IfVATAboveZero(DataTable omSourceTable, string VATRate)
        {
            omSourceTable.Columns.Add(VATRate, typeof(double));
            foreach (DataRow omRow in omSourceTable.Select("VAT > 0"))
            {
                omRow[VATRate] = 18;
            }
        }

        private void SpecialActionsForAcceptTheGoods_CommodityOperationsAmount(DataTable omSourceTable)
        {
            AmountEqualsPriceMulQuantity(omSourceTable, "Amount", "Final price", "Quantity");
        }

        /// <summary>
        /// Adds a double column named by Amount holding Price × Quantity, both parsed from their
        /// text forms. A blank or whitespace value in either column gives 0. Example: Final price
        /// 2.5 and Quantity 4 give 10.
        /// </summary>
        private void AmountEqualsPriceMulQuantity(DataTable omSourceTable, string Amount, string Price, string Quantity)
        {
            omSourceTable.Columns.Add(Amount, typeof(double));
            foreach (DataRow omRow in omSourceTable.Rows)
            {
                if ((string.IsNullOrWhiteSpace(omRow[Price].ToString())) || (string.IsNullOrWhiteSpace(omRow[Quantity].ToString()))) { omRow[Amount] = 0; }
                else
                {
                    omRow[Amount] = double.Parse(omRow[Price].ToString()) * double.Parse(omRow[Quantity].ToString());
                }
            }
        }

        /// <summary>
        /// Adds OA_TransactionsID by matching SAP_AcceptTheGoodsOperationsID against
        /// OM_Table_ID_Field_SAP_AcceptTheGoodsOperationsID in OA_Transactions, deleting rows that
        /// have a blank id or no match. For matched rows, ExpenditureAccountsID is cleared unless
        /// the commodity is a service.
        /// </summary>
        private void SpecialActionsForFillOA_ManagerialEntriesFromSAP_AcceptTheGoods_CommodityOperations(DataTable omSourceTable)
        {
            omSourceTable.Columns.Add("OA_TransactionsID", typeof(int));
            DataTable sap_AcceptTheGoodsTable = new DataTable();
            GetOATable(sap_AcceptTheGoodsTable, "OA_Transactions", "[OM_Table_ID_Field_SAP_AcceptTheGoodsOperationsID]>0");
            DataRow[] sap_AcceptTheGoodsCommodityOperationsTable;
            foreach (DataRow omRow in omSourceTable.Rows)
            {
                if (omRow["SAP_AcceptTheGoodsOperationsID"].ToString() != "")
                {
                    sap_AcceptTheGoodsCommodityOperationsTable = sap_AcceptTheGoodsTable.Select("OM_Table_ID_Field_SAP_AcceptTheGoodsOperationsID = " + omRow["SAP_AcceptTheGoodsOperationsID"].ToString());
                    if (sap_AcceptTheGoodsCommodityOperationsTable.Length > 0)
                    {
                        omRow["OA_TransactionsID"] = sap_AcceptTheGoodsCommodityOperationsTable[0]["OA_TransactionsID"];
                        // IsServiceFromGJ_CommodityID queries OM once for each matched row that
                        // has an expenditure account.
                        if ((omRow["ExpenditureAccountsID"].ToString() != "") && (!IsServiceFromGJ_CommodityID(omRow["GJ_CommodityID"])))
                        {
                            // The expenditure account is kept only for service commodities.
                            omRow["ExpenditureAccountsID"] = DBNull.Value;
                        }
                    }
                    else
                    {
                        omRow.Delete();
                    }
                }
                else
                {
                    omRow.Delete();
                }
            }
            omSourceTable.AcceptChanges();
        }

        /// <summary>
        /// Returns true only when ViewGJ_Commodity reports a true Service flag for the given id. A
        /// blank or non-numeric id, a failed query, no returned row or a null flag all give false,
        /// and no error message is shown.
        /// </summary>
        private bool IsServiceFromGJ_CommodityID(object GJ_CommodityID)
        {
            if (GJ_CommodityID.ToString() == "") { return false; }
            long commodityID;
            // Parsing into a long means the id is written into the query text as a plain number.
            if (!long.TryParse(GJ_CommodityID.ToString(), out commodityID)) { return false; }
            DataTable IsServiceTable = new DataTable();
            if (GetTableFromSQLSelect(_connectionDataOM.ConnectionString, _connectionDataOM.CommandTimeout, IsServiceTable,
                "SELECT ISNULL([Service],0) AS IsService FROM [ViewGJ_Commodity] WHERE [GJ_CommodityID]=" + commodityID.ToString(), false))
            {
                // Finding no row for the id counts as not a service.
                if (IsServiceTable.Rows.Count == 0) { return false; }
                if (Convert.ToBoolean(IsServiceTable.Rows[0]["IsService"])) { return true; }
            }
            return false;
        }

        private void SpecialActionsForAccountsIDFromExpenditureAccountsID(DataTable omSourceTable)
        {
            // Passes ExpenditureAccountsID to MakeIDSynchronisation, with OM_Accounts / AccountsID
            // on the OM side and OA_Accounts / OA_AccountsID on the OA side.
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable, "ExpenditureAccountsID");
        }

        private void SpecialActionsForOA_StockUnitsIDFromStockUnitID(DataTable omSourceTable)
        {
            // Passes StockUnitID to MakeIDSynchronisation, matching OM_StockUnits against
            // OA_StockUnits.
            MakeIDSynchronisation("OM_StockUnits", "OA_StockUnits", "StockUnitsID", "OA_StockUnitsID", omSourceTable, "StockUnitID");
        }

        private void SpecialActionsGetOA_CostCentreIDFromWarehousesID(DataTable omSourceTable)
        {
            // Passes WarehousesID to MakeIDSynchronisation, matching OM_Warehouses against
            // OA_CostCentre.
            MakeIDSynchronisation("OM_Warehouses", "OA_CostCentre", "WarehousesID", "OA_CostCentreID", omSourceTable, "WarehousesID");
        }
        #endregion

        #region
        /// <summary>
        /// Copies goods-supply commodity operations into OA managerial entries. Amount (Quantity ×
        /// Final Price) is added by the first action; the others link rows to transactions and
        /// resolve entries, accounts, stock units, VAT type, cost centre, ItemType and item ids.
        /// The status label shows step 90 of 120.
        /// </summary>
        private bool FillOA_ManagerialEntriesFromSAP_SupplyTheGoods_CommodityOperations(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 90/120");

            string oaTableIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            //****    ColumnMappings
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "SAP_SupplyTheGoods_CommodityOperationsID", oaTableIDFieldName });
            _columnMappings.Add(new string[] { "OA_TransactionsID", "OA_TransactionsID" });
            _columnMappings.Add(new string[] { "Comment", "Comment" });
            _columnMappings.Add(new string[] { "OA_AccountsID", "OA_AccountsID" });
            _columnMappings.Add(new string[] { "EntriesID", "OA_EntriesID" });
            _columnMappings.Add(new string[] { "Final Price", "Price" });
            _columnMappings.Add(new string[] { "GJ_CommodityID", "OA_ItemsID" });
            _columnMappings.Add(new string[] { "Amount", "Amount" });
            _columnMappings.Add(new string[] { "Quantity", "Quantity" });
            _columnMappings.Add(new string[] { "StockUnitID", "OA_StockUnitsID" });
            _columnMappings.Add(new string[] { "VAT", "VAT" });
            _columnMappings.Add(new string[] { "VAT Rate", "VATRate" });
            _columnMappings.Add(new string[] { "OMPVatTypesID", "ItemVATType" });
            _columnMappings.Add(new string[] { "Excise", "Excise" });
            _columnMappings.Add(new string[] { "Unit Excise", "ExciseRate" });
            _columnMappings.Add(new string[] { "WarehousesID", "OA_CostCentreID" });
            _columnMappings.Add(new string[] { "ItemType", "ItemType" });

            _columnTypes.Clear();
            _columnTypes.Add("Final price", typeof(decimal));
            _columnTypes.Add("Price", typeof(decimal));
            _columnTypes.Add("Quantity", typeof(decimal));
            _columnTypes.Add("VAT", typeof(decimal));
            _columnTypes.Add("VAT Rate", typeof(decimal));
            _columnTypes.Add("Excise", typeof(decimal));
            _columnTypes.Add("Unit Excise", typeof(decimal));
            _columnTypes.Add("Amount", typeof(decimal));
            List<SpecialActions> specialActions = new List<SpecialActions>();
            // Amount here comes from a dedicated action, added first, instead of from
            // AmountEqualsPriceMulQuantity, and its column is decimal rather than double.
            specialActions.Add(SpecialActionsForCalculateAmountForFillOA_ManagerialEntriesFromSAP_SupplyTheGoods_CommodityOperations);
            specialActions.Add(SpecialActionsForFillOA_ManagerialEntriesFromSAP_SupplyTheGoods_CommodityOperations);
            specialActions.Add(SpecialActionsForOA_entriesIDFromEntriesID);
            specialActions.Add(SpecialActionsOA_AccountsIDFromOA_ItemsID);
            specialActions.Add(SpecialActionsForOA_StockUnitsIDFromStockUnitID);
            specialActions.Add(SpecialActionsForVATType);
            specialActions.Add(SpecialActionsGetOA_CostCentreIDFromWarehousesID);
            specialActions.Add(SpecialActionsForSupplyTheGoods_CommodityOperationsItemType);
            specialActions.Add(SpecialActionsForItemsIDFromCommodityID);
            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, _columnTypes, null, specialActions,
                false))
            { return false; }
            return true;
        }

        /// <summary>
        /// Calls the shared lookup without an AccountsID name, so only the ItemType column is added
        /// and filled.
        /// </summary>
        private void SpecialActionsForSupplyTheGoods_CommodityOperationsItemType(DataTable omSourceTable)
        {
            ItemTypeAndAccountsIDFromCommodityID(omSourceTable, "ItemType");
        }

        /// <summary>
        /// Adds an int ItemType column and, when AccountsID is named and absent, an int AccountsID
        /// column. For each row with a GJ_CommodityID, it copies ItemType and OA_AccountsID from
        /// the OA_Items row whose OM_Table_ID_Field_GJ_CommodityID equals that id; rows without a
        /// match keep null. Because the match uses the OM commodity id, both goods lists add this
        /// action before SpecialActionsForItemsIDFromCommodityID.
        /// </summary>
        private void ItemTypeAndAccountsIDFromCommodityID(DataTable omSourceTable, string ItemType, string AccountsID = "")
        {
            omSourceTable.Columns.Add(ItemType, typeof(int));
            // AccountsID is checked with DataTableColumnExist first. ItemType, by contrast, must
            // not already exist, since Columns.Add throws on a duplicate name.
            if ((AccountsID != "") && (!DataTableColumnExist(omSourceTable, AccountsID))) { omSourceTable.Columns.Add(AccountsID, typeof(int)); }
            DataTable findTypeTable = new DataTable();
            GetOATable(findTypeTable, "OA_Items", "");
            foreach (DataRow omRow in omSourceTable.Select("GJ_CommodityID IS NOT NULL"))
            {
                if (findTypeTable.Select("OM_Table_ID_Field_GJ_CommodityID = " + omRow["GJ_CommodityID"].ToString()).Count() > 0)
                {
                    // The same Select can run up to three times per row, and only its first match
                    // is used each time.
                    omRow[ItemType] = findTypeTable.Select("OM_Table_ID_Field_GJ_CommodityID = " + omRow["GJ_CommodityID"].ToString())[0]["ItemType"];
                    if (AccountsID != "") { omRow[AccountsID] = findTypeTable.Select("OM_Table_ID_Field_GJ_CommodityID = " + omRow["GJ_CommodityID"].ToString())[0]["OA_AccountsID"]; }
                }
            }
        }

        /// <summary>
        /// Adds a decimal Amount column holding Quantity × Final Price for each row, so the source
        /// table must not already have an Amount column.
        /// </summary>
        private void SpecialActionsForCalculateAmountForFillOA_ManagerialEntriesFromSAP_SupplyTheGoods_CommodityOperations(DataTable omSourceTable)
        {
            omSourceTable.Columns.Add("Amount", typeof(decimal));
            foreach (DataRow omRow in omSourceTable.Rows)
            {
                // As in AmountEqualsPriceMulQuantity, a blank Quantity or Final Price gives an
                // Amount of 0. The double product is stored into a decimal column. Example:
                // 3 × 1.2 gives 3.6.
                if ((string.IsNullOrWhiteSpace(omRow["Quantity"].ToString())) || (string.IsNullOrWhiteSpace(omRow["Final Price"].ToString()))) { omRow["Amount"] = 0; }
                else
                {
                    omRow["Amount"] = double.Parse(omRow["Quantity"].ToString()) * double.Parse(omRow["Final Price"].ToString());
                }
            }
        }
        #endregion
    }
}
