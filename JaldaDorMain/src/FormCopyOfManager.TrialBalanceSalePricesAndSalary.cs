/*
 * Copies rows from OM source tables into OA tables one table at a time, and builds stock-unit
 * chains whose positions become extra Measure rows for commodities. Most Fill_ methods set a
 * status label and get an ID column name from AddOMTableIDField2OATable. They then refill the
 * shared _columnMappings, and where needed _columnTypes and _duplicateFieldNames, and hand these
 * with a list of SpecialActions delegates to CopyTableOM2OA, returning false as soon as a step
 * reports failure. Each SpecialActions method takes the OM source DataTable and rewrites it in
 * place, mostly by handing a key column and table names to MakeIDSynchronisation. The mapping
 * collections are fields cleared at the start of each Fill_ method, so one Fill_ call must be done
 * with them before the next begins.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using OA_InterfaceTools;
using JaldaDor;
using GalmeBex;

namespace JaldaDor
{
    public partial class FormCopyOfManager : Form
    {
        #region Additionals

        /// <summary>
        /// Returns stock units which are not destination stock units in some transaction
        /// </summary>
        /// <param name="table">OM_StockUnits table</param>
        /// <returns></returns>
        private List<int> GetStockUnitsIDWithMaxVolume(DataTable table)
        {
            // Separator for the ID list that is spliced into the NOT IN filter below.
            string delimeter = ",";
            List<int> query;

            // Distinct destination IDs, meaning every unit some row points to. Field<int> throws
            // on DBNull, so each row needs a non-null integer DestStockUnitID.
            query = table.DefaultView.ToTable(true, "DestStockUnitID")
                .AsEnumerable().Select(f => f.Field<int>("DestStockUnitID")).ToList();

            // Example: destinations {2, 3} join to "2,3", which gives the filter StockUnitsID NOT
            // IN (2,3).
            string s = String.Join(delimeter, query);

            // Keeps rows whose own ID is never a destination; these are the starting points of the
            // chains. With units 1, 2 and 3 and destinations {2, 3}, the result is [1].
            query = table.Select("StockUnitsID NOT IN (" + s + ")")
                .AsEnumerable().Select(f => f.Field<int>("StockUnitsID")).ToList();

            return query;
        }

        /// <summary>
        /// Generates chains
        /// </summary>
        /// <param name="table">OM_StockUnits table</param>
        /// <param name="chains">Chains</param>
        private void GenerateChains(DataTable table, Dictionary<int, List<Chain>> chains)
        {
            //Get all stock unit system ids
            var tmpTable = table.DefaultView.ToTable(true, "StockUnitSystemsID");
            // Parsing the text form accepts any column type whose values print as integers; DBNull
            // prints as empty text, and int.Parse throws on that.
            List<int> stockUnitSystemIDS = tmpTable.AsEnumerable().Select(
                f => int.Parse(f[0].ToString())).ToList();

            //Get chains for each stock unit system
            if (stockUnitSystemIDS.Count == 0)
            {
                // An empty table leaves chains untouched.
                return;
            }

            DataTable tmp;
            List<int> query;
            List<Chain> list;

            // The IDs are distinct, because ToTable is called with distinct set to true, so one
            // call adds each system at most once. A key already present from an earlier call makes
            // Dictionary.Add throw ArgumentException.
            foreach (int s in stockUnitSystemIDS)
            {
                // CopyToDataTable gives each system its own table, so the start-point search and
                // GenerateChain see only that system's rows. The filter always matches, because s
                // was read from this same table.
                tmp = table.Select("StockUnitSystemsID = " + s).CopyToDataTable();

                query = GetStockUnitsIDWithMaxVolume(tmp);

                if (query.Count == 0)
                {
                    return;
                }

                // One Chain per starting unit, each built by GenerateChain from the system's rows.
                list = new List<Chain>();

                foreach (int q in query)
                {
                    list.Add(new Chain().GenerateChain(tmp, q));
                }

                chains.Add(s, list);
            }
        }

        /// <summary>
        /// Calculates related stock unit measure
        /// </summary>
        /// <param name="omSourceTable"></param>
        /// <param name="commodityRows"></param>
        /// <param name="chains"></param>
        private void RelatedStockUnitDataCollector(DataTable omSourceTable, DataRow[] commodityRows, List<Chain> chainList)
        {
            // For each commodity row, finds every chain holding its stock unit and walks outward
            // from that position. Each other unit in the chain gets one new row in omSourceTable
            // with the commodity ID and the running Measure. A unit present in several chains gets
            // rows from each. commodityRows is an array, so rows added to omSourceTable here are
            // not revisited by this loop.
            int stockUnitsID;
            int index;
            double measure;

            foreach (DataRow row in commodityRows)
            {
                // The text form is parsed, so any numeric column type works; a DBNull StockUnitsID
                // would make int.Parse throw.
                stockUnitsID = int.Parse(row["StockUnitsID"].ToString());

                foreach (Chain chain in chainList)
                {
                    index = chain.IndexOf(stockUnitsID);

                    // -1 means this chain does not contain the unit, and nothing is added for it.
                    if (index != -1)
                    {
                        // Measure is a running product: the commodity's own unit counts as 1, and
                        // each step of the walk folds in one link of the chain.
                        measure = 1;

                        // At the head only the forward walk applies. A one-element chain also
                        // takes this branch and adds nothing, because its loop starts at 1 and
                        // Count() is 1.
                        if (index == 0)
                        {
                            for (int i = 1; i < chain.Count(); i++)
                            {
                                StockUnitMeasureCalculation(omSourceTable, row, chain, ref measure, i, false);
                            }
                        }
                        else if (index == chain.Count() - 1)
                        {
                            // At the tail only the backward walk applies, from the neighbour down
                            // to index 0.
                            for (int i = index - 1; i > -1; i--)
                            {
                                StockUnitMeasureCalculation(omSourceTable, row, chain, ref measure, i, true);
                            }
                        }
                        else
                        {
                            // In the middle, the backward walk toward index 0 runs first.
                            for (int i = index - 1; i > -1; i--)
                            {
                                StockUnitMeasureCalculation(omSourceTable, row, chain, ref measure, i, true);
                            }

                            // Reset, so the forward walk starts from the commodity's own unit
                            // rather than from where the backward walk ended.
                            measure = 1;

                            // Example with floating-point Values 10 for A and 5 for B on chain A,
                            // B, C: a commodity on B gets A with 1*10 = 10 on the way back, then C
                            // with 1*(1/5) = 0.2 going forward.
                            for (int i = index + 1; i < chain.Count(); i++)
                            {
                                StockUnitMeasureCalculation(omSourceTable, row, chain, ref measure, i, false);
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calculated measure for one concrete commodity
        /// </summary>
        /// <param name="omSourceTable"></param>
        /// <param name="commodityRow"></param>
        /// <param name="chain"></param>
        /// <param name="measure"></param>
        /// <param name="index"></param>
        /// <param name="reverseCalculation"></param>
        private void StockUnitMeasureCalculation(DataTable omSourceTable, DataRow commodityRow, Chain chain, ref double measure,
            int index, bool reverseCalculation)
        {
            // Appends one row for chain[index] and folds one link into measure, which the caller
            // carries to the next step through ref. Forward steps divide by the Value of the
            // previous element; backward steps multiply by the element's own Value. With A's Value
            // 10 and B's 5, walking from A gives B 0.1 and C 0.02, and walking from C gives B 5
            // and A 50.
            DataRow tmpRow = omSourceTable.NewRow();
            // NewRow uses the schema of omSourceTable, so that table must already have
            // GJ_CommodityID, StockUnitsID and Measure columns.
            tmpRow["GJ_CommodityID"] = commodityRow["GJ_CommodityID"];
            tmpRow["StockUnitsID"] = chain[index].Key;

            if (!reverseCalculation)
            {
                // Every forward call from RelatedStockUnitDataCollector passes an index of at
                // least 1, so index - 1 stays within the chain.
                measure = measure * (1 / chain[index - 1].Value);
            }
            else
            {
                // Backward calls run down to index 0 and read only the element at index itself.
                measure = measure * chain[index].Value;
            }

            tmpRow["Measure"] = measure;

            // The row is added at each step, so every intermediate unit gets its own row, not just
            // the far end.
            omSourceTable.Rows.Add(tmpRow);
        }
        
        #endregion

        #region SpecialAction

        /// <summary>
        /// Makes ID Synchronisation between tables
        /// </summary>
        /// <param name="omSourceTable"></param>
        private void SpecialActionsForStockUnitsID(DataTable omSourceTable)
        {
            // Uses the same table and key pair as SpecialActionsForDestStockUnitID; only the
            // source column differs.
            MakeIDSynchronisation(   "OM_StockUnits", "OA_StockUnits", "StockUnitsID", "OA_StockUnitsID",
                                    omSourceTable, "StockUnitsID");
        }

        /// <summary>
        /// Adds computed column to table
        /// </summary>
        /// <param name="omSourceTable"></param>
        private void SpecialActionsForStockRegisterRate(DataTable omSourceTable)
        {
            // An expression column: its values follow Measure and cannot be set directly, so
            // Measure must already exist when this is added.
            omSourceTable.Columns.Add("StockRegisterRate", typeof(double), "Measure");
        }

        /// <summary>
        /// Makes ID Synchronisation between tables
        /// </summary>
        /// <param name="omSourceTable"></param>
        private void SpecialActionsForDestStockUnitID(DataTable omSourceTable)
        {
            // Destination unit IDs go through the same OM_StockUnits and OA_StockUnits pair as
            // StockUnitsID.
            MakeIDSynchronisation("OM_StockUnits", "OA_StockUnits", "StockUnitsID", "OA_StockUnitsID",
                                    omSourceTable, "DestStockUnitID");
        }

        #endregion

        /// <summary>
        /// Fills TrialBalanceCategories table
        /// </summary>
        /// <param name="omTableName">OM table name</param>
        /// <param name="oaTableName">OA table name</param>
        private bool Fill_TrialBalanceCategories(string omTableName, string oaTableName)
        {
            // The label shows the source and target table names followed by a fixed step counter.
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 67/120");

            // The returned name becomes the OA side of the first mapping pair, opposite the OM key
            // column.
            string oaTableNameID = AddOMTableIDField2OATable(omTableName, oaTableName);

            // _columnMappings is a shared field, so it is cleared and refilled right before use.
            // Each pair names a column of the OM source table first and its OA column second; the
            // special actions below rewrite the first-named columns, such as Account1ID and
            // Account2ID.
            _columnMappings.Clear();
            _columnMappings.Add(new string[]{"GJ_CategoriesID",      oaTableNameID});
            _columnMappings.Add(new string[]{"Account1ID",           "AccountsID1"});
            _columnMappings.Add(new string[]{"Account2ID",           "AccountsID2"});

            // Both account columns are translated through the same OM_Accounts and OA_Accounts
            // pair, with one delegate per column.
            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(new SpecialActions(SpecialActionsForAccountsID1));
            specialActions.Add(new SpecialActions(SpecialActionsForAccountsID2));

            // The column-types and duplicate arguments are null here. The final false is passed by
            // every Fill_ method in this file.
            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialActions, false))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Makes ID Synchronisation between tables
        /// </summary>
        /// <param name="omSourceTable"></param>
        private void SpecialActionsForAccountsID2(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID",
                                    omSourceTable, "Account2ID");
        }

        /// <summary>
        /// Makes ID Synchronisation between tables
        /// </summary>
        /// <param name="omSourceTable"></param>
        private void SpecialActionsForAccountsID1(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID",
                                    omSourceTable, "Account1ID");
        }
        
        /// <summary>
        /// Fills TrialBalanceAccountsRelations table
        /// </summary>
        /// <param name="omTableName">OM table name</param>
        /// <param name="oaTableName">OA table name</param>
        private bool Fill_TrialBalanceAccountsRelations(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 66/120");

            string oaTableNameID = AddOMTableIDField2OATable(omTableName, oaTableName);
            
            _columnMappings.Clear();
            _columnMappings.Add(new string[]{"GJ_TrialBalance_Accounts_RelationID",     oaTableNameID});
            _columnMappings.Add(new string[]{"CorrAccountID",                           "CorrAccountID"});
            _columnMappings.Add(new string[]{"DebitCredit",                             "DebitCredit"});
            _columnMappings.Add(new string[]{"MainAccountID",                           "MainAccountID"});

            // _columnTypes is shared and cleared like _columnMappings; DebitCredit is its only
            // entry and is given the bool type for the copy.
            _columnTypes.Clear();
            _columnTypes.Add("DebitCredit", typeof(bool));

            // Each account key column gets its own delegate, and both delegates use the
            // OM_Accounts and OA_Accounts pair.
            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(new SpecialActions(SpecialActionsForCorrAccountID));
            specialActions.Add(new SpecialActions(SpecialActionsForMainAccountID));

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, _columnTypes, null, specialActions, false))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Makes ID Synchronisation between tables
        /// </summary>
        /// <param name="omSourceTable"></param>
        private void SpecialActionsForMainAccountID(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID",
                                    omSourceTable, "MainAccountID");
        }

        /// <summary>
        /// Makes ID Synchronisation between tables
        /// </summary>
        /// <param name="omSourceTable"></param>
        private void SpecialActionsForCorrAccountID(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID",
                                    omSourceTable, "CorrAccountID");
        }

        /// <summary>
        /// Fills TrialBalanceAccounts table
        /// </summary>
        /// <param name="omTableName">OM table name</param>
        /// <param name="oaTableName">OA table name</param>
        private bool Fill_TrialBalanceAccounts(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 65/120");

            string oaTableNameID = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[]{"GJ_TrialBalanceAccountsID",    oaTableNameID});
            _columnMappings.Add(new string[]{"AccountsID",                   "OA_AccountsID"});
            // Comment lands in Comment1 on the OA side; Comment2 and the other columns keep their
            // names.
            _columnMappings.Add(new string[]{"Comment",                      "Comment1"});
            _columnMappings.Add(new string[]{"Comment2",                     "Comment2"});
            _columnMappings.Add(new string[]{"SequenceNumber",               "SequenceNumber"});
            _columnMappings.Add(new string[]{"Type",                         "Type"});

            List<SpecialActions> specialActions = new List<SpecialActions>();
            // Only AccountsID is rewritten; its mapping already names the OA column OA_AccountsID.
            specialActions.Add(new SpecialActions(SpecialActionsForAccountsID));

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialActions, false))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills DocumentLinkedPersons table
        /// </summary>
        /// <param name="omTableName">OM table name</param>
        /// <param name="oaTableName">OA table name</param>
        private bool Fill_DocumentLinkedPersons(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 64/120");

            string oaTableNameID = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[]{"HR_DocumentsPersonsID",   oaTableNameID});
            _columnMappings.Add(new string[]{"DocumentsID",             "OA_DocumentsID"});
            // PersonsID lands in OA_DebitorCreditorID after
            // SpecialActionsForDebitorCreditorIDFromHRPersons has rewritten it.
            _columnMappings.Add(new string[]{"PersonsID",               "OA_DebitorCreditorID"});

            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(new SpecialActions(SpecialActionsForDocumentsID));
            specialActions.Add(new SpecialActions(SpecialActionsForDebitorCreditorIDFromHRPersons));

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialActions, false))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Makes ID Synchronisation between tables
        /// </summary>
        /// <param name="omSourceTable"></param>
        private void SpecialActionsForDocumentsID(DataTable omSourceTable)
        {
            // Uses the HR_Documents and OA_Documents key names on the DocumentsID column of the
            // linked-persons source.
            MakeIDSynchronisation("HR_Documents", "OA_Documents", "HR_DocumentsID", "OA_DocumentsID",
                                    omSourceTable, "DocumentsID");
        }
        
        /// <summary>
        /// Fills Documents table
        /// </summary>
        /// <param name="omTableName">OM table name</param>
        /// <param name="oaTableName">OA table name</param>
        private bool Fill_Documents(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 63/120");

            string oaTableNameID = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[]{"HR_DocumentsID",      oaTableNameID});
            // The date, text and validity columns are renamed on the way; DocumentTypesID is
            // rewritten by SpecialActionsForDocumentTypesID.
            _columnMappings.Add(new string[]{"DocumentDate",        "Date"});
            _columnMappings.Add(new string[]{"DocumentDescription", "Description"});
            _columnMappings.Add(new string[]{"DocumentNumber",      "Number"});
            _columnMappings.Add(new string[]{"DocumentSubject",     "Subject"});
            _columnMappings.Add(new string[]{"DocumentTypesID",     "OA_DocumentTypesID"});
            _columnMappings.Add(new string[]{"ValidFrom",           "TermOfValidityFrom"});
            _columnMappings.Add(new string[]{"ValidTo",             "TermOfValidityTo"});

            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(new SpecialActions(SpecialActionsForDocumentTypesID));

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialActions, false))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Makes ID Synchronisation between tables
        /// </summary>
        /// <param name="omSourceTable"></param>
        private void SpecialActionsForDocumentTypesID(DataTable omSourceTable)
        {
            MakeIDSynchronisation("HR_DocumentTypes", "OA_DocumentTypes", "HR_DocumentTypesID", "OA_DocumentTypesID",
                                    omSourceTable, "DocumentTypesID");
        }

        /// <summary>
        /// Fills DocumentTypes table
        /// </summary>
        /// <param name="omTableName">OM table name</param>
        /// <param name="oaTableName">OA table name</param>
        private bool Fill_DocumentTypes(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 62/120");

            string oaTableNameID = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[]{"HR_DocumentTypesID",  oaTableNameID});
            _columnMappings.Add(new string[]{"Name",                "Name"});

            // _duplicateFieldNames maps a comma-separated list of OM column names to a flag. Here
            // it holds only Name, flagged false.
            _duplicateFieldNames.Clear();
            _duplicateFieldNames.Add("Name", false);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, _duplicateFieldNames, null, false))
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Fills SalePrices table
        /// </summary>
        /// <param name="omTableName">OM table name</param>
        /// <param name="oaTableName">OA table name</param>
        private bool Fill_SalePrices(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 61/120");

            _columnMappings.Clear();
            // No AddOMTableIDField2OATable call is made here, so there is no ID pair. The OM
            // columns named here exist only after SpecialActionsForPrepareOMTable rebuilds the
            // source table.
            _columnMappings.Add(new string[]{"SAP_SalePriceTypesID",    "OA_SalePriceTypesID"});
            _columnMappings.Add(new string[]{"GJ_CommodityID",          "OA_ItemsID"});
            _columnMappings.Add(new string[]{"SalePrice",               "SalePrice"});

            _duplicateFieldNames.Clear();
            // Two columns form one key, flagged true, unlike the single-column entries flagged
            // false for Name, Comment and Number.
            _duplicateFieldNames.Add("GJ_CommodityID,SAP_SalePriceTypesID", true);

            // The list is ordered: first the System default row is removed, then the table is
            // reshaped, then come the two key translations that read the reshaped columns.
            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(new SpecialActions(SpecialActionsForRemoveDefaultSalePriceType));
            specialActions.Add(new SpecialActions(SpecialActionsForPrepareOMTable));
            specialActions.Add(new SpecialActions(SpecialActionsForSalePriceTypesID));
            specialActions.Add(new SpecialActions(SpecialActionsForItemsIDFromCommodityID));

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, _duplicateFieldNames, specialActions, false))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Makes ID Synchronisation between tables
        /// </summary>
        /// <param name="omSourceTable"></param>
        private void SpecialActionsForSalePriceTypesID(DataTable omSourceTable)
        {
            // Rows whose price type ID equals 1 are set to DBNull before the key synchronisation
            // runs on this column.
            foreach (DataRow r in omSourceTable.Select("SAP_SalePriceTypesID = 1")) 
            {
                r["SAP_SalePriceTypesID"] = DBNull.Value;
            }

            MakeIDSynchronisation("SAP_SalePriceTypes", "OA_SalePriceTypes", "SAP_SalePriceTypesID", "OA_SalePriceTypesID",
                                    omSourceTable, "SAP_SalePriceTypesID");
        }

        /// <summary>
        /// Makes needed data collection from OM SalePrices table
        /// </summary>
        /// <param name="omSourceTable"></param>
        private void SpecialActionsForPrepareOMTable(DataTable omSourceTable)
        {
            // Turns the price-type rows of the source table into one row per commodity and price.
            // Each non-dynamic price type selects a price column of GJ_Commodity, and each
            // commodity with a value in that column yields a row of type ID, commodity ID and
            // price.
            DataTable preparedTable = new DataTable();
            preparedTable.Columns.Add("SAP_SalePriceTypesID", typeof(int));
            preparedTable.Columns.Add("GJ_CommodityID", typeof(int));
            preparedTable.Columns.Add("SalePrice", typeof(double));

            DataTable GJ_Commodity = new DataTable();
            // All commodity rows are loaded once into a fresh table and filtered per price type
            // below.
            GetOMTable(GJ_Commodity, "GJ_Commodity", "", null, null, false);

            DataRow row;
            string columnName, rowFilter;

            //Fill preparedTable
            foreach (DataRow r in omSourceTable.Select("Dynamic = 'False'"))
            {
                // Default column name, used when System default prints as anything other than
                // False or empty text.
                columnName = "Sale price";

                // DBNull prints as empty text, so a missing flag is treated like False.
                if (r["System default"].ToString() == "False" || r["System default"].ToString() == "")
                {
                    // Example: a price type named Retail reads the GJ_Commodity column
                    // SalePrice_Retail.
                    columnName = ("SalePrice_" + r["Sale price type"].ToString());
                }

                // The brackets let the filter name columns that contain spaces, such as Sale
                // price.
                rowFilter = "[" + columnName + "]" + " IS NOT NULL";

                // Commodities with no value in the chosen column produce no row.
                foreach (DataRow cr in GJ_Commodity.Select(rowFilter))
                {
                    row = preparedTable.NewRow();
                    row["SAP_SalePriceTypesID"] = r["SAP_SalePriceTypesID"];
                    row["GJ_CommodityID"] = cr["GJ_CommodityID"];
                    row["SalePrice"] = cr[columnName];
                    preparedTable.Rows.Add(row);
                }
            }

            //Reset OM table and insert preparedTable
            omSourceTable.Reset();
            // The preceding Reset drops the old columns and rows, so Merge with
            // MissingSchemaAction.Add leaves the table with exactly the three columns and the rows
            // of preparedTable. Later delegates and the mappings see only this shape.
            omSourceTable.Merge(preparedTable, false, MissingSchemaAction.Add);
        }

        /// <summary>
        /// Fills SalePriceTypes table
        /// </summary>
        /// <param name="omTableName">OM table name</param>
        /// <param name="oaTableName">OA table name</param>
        private bool Fill_SalePriceTypes(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 60/120");

            string oaTableNameID = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[]{"SAP_SalePriceTypesID",    oaTableNameID});
            _columnMappings.Add(new string[]{"Comment",                 "Description"});

            _duplicateFieldNames.Clear();
            _duplicateFieldNames.Add("Comment", false);

            List<SpecialActions> specialActions = new List<SpecialActions>();
            // The same removal is listed first for Fill_SalePrices, so both fillers drop the same
            // row from their source table.
            specialActions.Add(new SpecialActions(SpecialActionsForRemoveDefaultSalePriceType));

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, _duplicateFieldNames, specialActions, false))
            {
                return false;
            }

            return true;
        }

        //<summary>
        //Removes system default row
        //</summary>
        //<param name="omSourceTable"></param>
        private void SpecialActionsForRemoveDefaultSalePriceType(DataTable omSourceTable)
        {
            // Only the first row with a non-null System default is removed; any further such rows
            // stay in the table.
            omSourceTable.Rows.Remove(omSourceTable.Select("[System default] IS NOT NULL")[0]);
        }

        /// <summary>
        /// Fills Vehicles table
        /// </summary>
        /// <param name="omTableName">OM table name</param>
        /// <param name="oaTableName">OA table name</param>
        private bool Fill_Vehicles(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 59/120");

            string oaTableNameID = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[]{"TMP_VehiclesID",  oaTableNameID});
            _columnMappings.Add(new string[]{"Comment",         "Comment"});
            _columnMappings.Add(new string[]{"Mark",            "Mark"});
            _columnMappings.Add(new string[]{"Number",          "Number"});
            _columnMappings.Add(new string[]{"Trailer",         "Trailer"});

            _duplicateFieldNames.Clear();
            // Vehicle rows are checked on Number alone, flagged false.
            _duplicateFieldNames.Add("Number", false);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, _duplicateFieldNames, null, false))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills Diary table
        /// </summary>
        /// <param name="omTableName">OM table name</param>
        /// <param name="oaTableName">OA table name</param>
        private bool Fill_Diary(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 39/120");

            string oaTableNameID = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[]{"OMPDiaryTasksID", oaTableNameID});
            _columnMappings.Add(new string[]{"Date",            "Date"});
            _columnMappings.Add(new string[]{"Done",            "Done"});
            _columnMappings.Add(new string[]{"Task",            "Task"});
            _columnMappings.Add(new string[]{"UsersID",         "OA_UsersID"});

            List<SpecialActions> specialActions = new List<SpecialActions>();
            // UsersID is rewritten by SpecialActionsForUsersID and lands in OA_UsersID.
            specialActions.Add(new SpecialActions(SpecialActionsForUsersID));

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialActions, false))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills OperPeriods table
        /// </summary>
        /// <param name="omTableName">OM table name</param>
        /// <param name="oaTableName">OA table name</param>
        private bool Fill_OperPeriods(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 40/120");

            string oaTableNameID = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[]{"OperPeriodsID",   oaTableNameID});
            _columnMappings.Add(new string[]{"DateFrom",        "DateFrom"});
            _columnMappings.Add(new string[]{"DateTo",          "DateTo"});
            _columnMappings.Add(new string[]{"DepartmentsID",   "OA_DepartmentsID"});
            _columnMappings.Add(new string[]{"Type",            "Type"});
            _columnMappings.Add(new string[]{"UsersID",         "OA_UsersID"});
            _columnMappings.Add(new string[]{"ProgPeriodSQLStart",  "ProgPeriodSQLStart"});
            _columnMappings.Add(new string[]{"ProgPeriodSQLEnd",    "ProgPeriodSQLEnd"});

            List<SpecialActions> specialActions = new List<SpecialActions>();
            // Department and user keys are rewritten by separate delegates and land in
            // OA_DepartmentsID and OA_UsersID.
            specialActions.Add(new SpecialActions(SpecialActionsForDepartmentsID));
            specialActions.Add(new SpecialActions(SpecialActionsForUsersID));

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialActions, false))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills ProfitAndLoss table
        /// </summary>
        /// <param name="omTableName">OM table name</param>
        /// <param name="oaTableName">OA table name</param>
        private bool Fill_ProfitAndLoss(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 41/120");

            string oaTableNameID = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[]{"GJ_ProfitAndLossListID",  oaTableNameID});
            _columnMappings.Add(new string[]{"Category",                "Name"});
            _columnMappings.Add(new string[]{"ParentID",                "ParentID"});

            // No special actions are used here; ParentID is copied as it stands and fixed
            // afterwards.
            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, null, false))
            {
                return false;
            }

            // Runs only when the copy returned true, so parent IDs are updated only after the rows
            // have been copied.
            if (!UpdateProfitAndLossParentIDs(omTableName, oaTableName))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets Parent ID's in 'oaTableName'
        /// </summary>
        /// <param name="omTableName"></param>
        /// <param name="oaTableName"></param>
        private bool UpdateProfitAndLossParentIDs(string omTableName, string oaTableName)
        {
            // GeneratePaternIDs gets the OM key GJ_ProfitAndLossListID and the OA key
            // OA_ProfitAndLossCategoriesID. The table it builds goes straight to
            // UpdateParentIDs2SQLTable, whose false result is passed up.
            DataTable table = GeneratePaternIDs(omTableName, oaTableName, "GJ_ProfitAndLossListID", "OA_ProfitAndLossCategoriesID");

            if (!UpdateParentIDs2SQLTable(table, oaTableName))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills SalaryParameters table
        /// </summary>
        /// <param name="omTableName">OM table name</param>
        /// <param name="oaTableName">OA table name</param>
        private bool Fill_SalaryParameters(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 42/120");

            string oaTableNameID = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "OMPSalaryParametersID",         oaTableNameID });
            // Several source columns get longer OA names, for example CurrentYear becoming Year.
            _columnMappings.Add(new string[] { "CurrentYear",                   "Year" });
            _columnMappings.Add(new string[] { "IncomeTaxPercent",              "IncomeTaxRate" });
            _columnMappings.Add(new string[] { "OMPMonthListID",                "Month" });
            _columnMappings.Add(new string[] { "SaveZeroAccruedResult",         "SaveReportRezultInArchiveIfEmployeeSumAccruedValueIsZero" });
            _columnMappings.Add(new string[] { "MissEmplyerPensionFunAccruingdEntries",   "MissEmployerPensionFundAccruingEntries" });
            _columnMappings.Add(new string[] { "MonthWorkingDaysColumnInAccruedTable",    "MonthWorkingDaysColumnInAccruedTable" });
            _columnMappings.Add(new string[] { "WorkedDaysColumnInAccruedTable",          "WorkedDaysColumnInAccruedTable" });

            List<SpecialActions> specialActions = new List<SpecialActions>();
            // This delegate adds the two columns that the last two mappings read from the source
            // table.
            specialActions.Add(new SpecialActions(SpecialActionsForSalaryParametersDefaults));

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialActions, false))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds modified columns default values
        /// </summary>
        /// <param name="omSourceTable"></param>
        private void SpecialActionsForSalaryParametersDefaults(DataTable omSourceTable)
        {
            // Adding a column that has a DefaultValue fills that value into rows already in the
            // table as well as new ones, so every row carries AA here.
            DataColumn col1 = new DataColumn("MonthWorkingDaysColumnInAccruedTable", typeof(string));
            col1.DefaultValue = "AA";
            omSourceTable.Columns.Add(col1);

            DataColumn col2 = new DataColumn("WorkedDaysColumnInAccruedTable", typeof(string));
            // J matches the OA column that Fill_SalaryAccrueds maps WorkingDays to.
            col2.DefaultValue = "J";
            omSourceTable.Columns.Add(col2);
        }

        /// <summary>
        /// Fills SalaryAccrueds table
        /// </summary>
        /// <param name="omTableName">OM table name</param>
        /// <param name="oaTableName">OA table name</param>
        private bool Fill_SalaryAccrueds(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 43/120");

            // The ID column is requested for OMPEmployeeAccrueds rather than omTableName; its
            // returned name heads the mapping list.
            string OAEmployeeAccrueds = AddOMTableIDField2OATable("OMPEmployeeAccrueds", oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "OMPEmployeeAccruedsID", OAEmployeeAccrueds });
            _columnMappings.Add(new string[] { "OMPEmployeeID", "OA_EmployeeID" });
            // The OA columns here use short codes; these pairs are the only link between them and
            // the OM column names.
            _columnMappings.Add(new string[] { "Accrued", "A" });
            _columnMappings.Add(new string[] { "AccruedYear", "Year" });
            _columnMappings.Add(new string[] { "AP", "AP" });
            _columnMappings.Add(new string[] { "Advance", "AD" });
            _columnMappings.Add(new string[] { "AlpineFiftPerc", "H" });
            _columnMappings.Add(new string[] { "Bulletin", "AB" });
            _columnMappings.Add(new string[] { "BulletinDays", "B" });
            _columnMappings.Add(new string[] { "Deduction", "AJ" });
            _columnMappings.Add(new string[] { "IncomeTax", "Y" });
            _columnMappings.Add(new string[] { "Insurance", "AH" });
            _columnMappings.Add(new string[] { "InsuranceFromHandsalary", "AG" });
            _columnMappings.Add(new string[] { "Leave (Manual)", "AC" });
            _columnMappings.Add(new string[] { "LeaveDays", "C" });
            _columnMappings.Add(new string[] { "LeaveInANextMont", "I" });
            _columnMappings.Add(new string[] { "MaternityCalendarDaysInMonth", "MAT_F" });
            _columnMappings.Add(new string[] { "MaternityDateTo", "MAT_B" });
            _columnMappings.Add(new string[] { "MaternityDateFrom", "MAT_A" });
            _columnMappings.Add(new string[] { "MaternityPurchHelp", "MAT_E" });
            _columnMappings.Add(new string[] { "MaternityWorkDaysInMonth", "MAT_G" });
            _columnMappings.Add(new string[] { "MonthAccruedMaternity", "MAT_H" });
            _columnMappings.Add(new string[] { "NecessarySalary", "E" });
            _columnMappings.Add(new string[] { "NoAccruedTax1500", "F" });
            _columnMappings.Add(new string[] { "NoAccruedTax3000", "G" });
            _columnMappings.Add(new string[] { "OMPMonthListID", "Month" });
            _columnMappings.Add(new string[] { "Premium", "AF" });
            _columnMappings.Add(new string[] { "RiseInWages", "AE" });
            _columnMappings.Add(new string[] { "SumAccrued", "Z" });
            _columnMappings.Add(new string[] { "WorkingDays", "J" });
            _columnMappings.Add(new string[] { "DailyRateOvertime", "AN" });
            _columnMappings.Add(new string[] { "PensionFund", "K" });
            _columnMappings.Add(new string[] { "WorkedDaysOvertime", "AO" });
            _columnMappings.Add(new string[] { "CarUseIncomeTax", "L" });
            _columnMappings.Add(new string[] { "DeductionPersent", "AI" });

            _duplicateFieldNames.Clear();
            // Employee, year and month together form the duplicate key, flagged true.
            _duplicateFieldNames.Add("OMPEmployeeID,AccruedYear,OMPMonthListID", true);

            List<SpecialActions> specialActions = new List<SpecialActions>();
            // MaternityDateTo is mapped above and built by the last delegate in this list.
            specialActions.Add(new SpecialActions(SpecialActionsForAP));
            specialActions.Add(new SpecialActions(SpecialActionsForOMPEmployeeID));
            specialActions.Add(new SpecialActions(SpecialActionsForMaternityDateTo));

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, _duplicateFieldNames, specialActions, false))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Computes Maternity DateTo
        /// </summary>
        /// <param name="omSourceTable"></param>
        private void SpecialActionsForMaternityDateTo(DataTable omSourceTable)
        {
            // The column is added fresh, so the source table must not already have a
            // MaternityDateTo column; otherwise DataColumnCollection.Add throws
            // DuplicateNameException.
            omSourceTable.Columns.Add("MaternityDateTo", typeof(DateTime));

            foreach (DataRow r in omSourceTable.Select("MaternityDateFrom IS NOT NULL"))
            {
                // The date goes through its text form and back through DateTime.Parse, then moves
                // forward by MaternityCalendarDays whole days; a value of 10 gives a date ten days
                // after MaternityDateFrom. That column must print as an integer, because int.Parse
                // throws FormatException on empty text.
                r["MaternityDateTo"] = DateTime.Parse(r["MaternityDateFrom"].ToString()).AddDays(int.Parse(r["MaternityCalendarDays"].ToString()));
            }
        }

        /// <summary>
        /// Gets all information about SalaryAccruedCurrency
        /// </summary>
        /// <param name="omSourceTable"></param>
        private void SpecialActionsForAP(DataTable omSourceTable)
        {
            // Hands the AccurdCurrID-to-CurrenciesID link into OM_Currencies to
            // GetFieldValueFromRelatedTable, with AP as the first column argument.
            GetFieldValueFromRelatedTable(omSourceTable, "AP", "OM_Currencies", "OMPEmployeeAccruedsID", "CurrenciesID", "AccurdCurrID", "Currency");
        }

        /// <summary>
        /// Converts month from OM system
        /// </summary>
        /// <param name="omSourceTable"></param>
        private void SpecialActionsForSalaryAccruedsMonth(DataTable omSourceTable)
        {
            DataTable omtable = new DataTable();
            // MonthNumeric stays DBNull for rows whose Month is empty.
            omSourceTable.Columns.Add("MonthNumeric", typeof(int));

            foreach (DataRow r in omSourceTable.Rows)
            {
                if (r["Month"].ToString() != "")
                {
                    // Only the first two characters count: text beginning 03 gives 3. A value
                    // shorter than two characters makes Substring throw, and non-digits make
                    // Convert.ToInt32 throw FormatException.
                    r["MonthNumeric"] = Convert.ToInt32(r["Month"].ToString().Substring(0, 2));
                }
            }
        }

        /// <summary>
        /// Converts currency from OM system
        /// </summary>
        /// <param name="omSourceTable"></param>
        private void SpecialActionsForSalaryAccrueds(DataTable omSourceTable)
        {
            DataTable omtable = new DataTable();
            omSourceTable.Columns.Add("Currency", typeof(string));

            // All currency rows are loaded once and searched for each source row below.
            GetOMTable(omtable, "OM_Currencies", "", null, null, false);

            DataRow[] r;

            foreach (DataRow currRow in omSourceTable.Rows)
            {
                // Blank or DBNull currency IDs are skipped, leaving Currency null.
                if (currRow["AccurdCurrID"].ToString() != "")
                {
                    // The ID is spliced unquoted into the filter, so it must be numeric text.
                    r = omtable.Select("CurrenciesID = " + currRow["AccurdCurrID"].ToString());

                    if (r.Length > 0)
                    {
                        // Only the first match is used; with no match, Currency stays DBNull.
                        currRow["Currency"] = r[0]["Currency"];
                    }
                }
            }
        }

        /// <summary>
        /// Makes ID Synchronisation between tables
        /// </summary>
        /// <param name="omSourceTable"></param>
        private void SpecialActionsForOMPEmployeeID(DataTable omSourceTable)
        {
            // Employee keys use the OMPEmployee and OA_Employee table pair, matching the
            // OMPEmployeeID to OA_EmployeeID mapping in Fill_SalaryAccrueds.
            MakeIDSynchronisation("OMPEmployee", "OA_Employee", "OMPEmployeeID", "OA_EmployeeID",
                                    omSourceTable, "OMPEmployeeID");
        }
        
        /// <summary>
        /// Fills ItemMinimumStock table
        /// </summary>
        /// <param name="omTableName">OM table name</param>
        /// <param name="oaTableName">OA table name</param>
        private bool Fill_ItemMinimumStock(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 44/120");

            AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "GJ_CommodityID", "OA_ItemsID" });
            _columnMappings.Add(new string[] { "MinStorage", "MinimumStock" });
            _columnMappings.Add(new string[] { "WarehousesID", "OA_CostCentreID" });

            List<SpecialActions> specialActions = new List<SpecialActions>();
            // Commodity IDs go through SpecialActionsForItemsIDFromCommodityID, the same delegate
            // Fill_SalePrices lists, and warehouse IDs go through the cost-centre delegate below.
            specialActions.Add(new SpecialActions(SpecialActionsForItemsIDFromCommodityID));
            specialActions.Add(new SpecialActions(SpecialActionsForOA_CostCentreIDsFromWarehousesIDForItemMinimumStock));

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialActions, false))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Makes ID Synchronisation between tables
        /// </summary>
        /// <param name="omSourceTable"></param>
        private void SpecialActionsForItemsIDFromCommodityIDForItemMinimumStock(DataTable omSourceTable)
        {
            MakeIDSynchronisation("GJ_Commodity", "OA_ItemMinimumStock", "GJ_CommodityID", "OA_ItemMinimumStockID",
                                    omSourceTable, "GJ_CommodityID");
        }

        /// <summary>
        /// Makes ID Synchronisation between tables
        /// </summary>
        /// <param name="omSourceTable"></param>
        private void SpecialActionsForOA_CostCentreIDsFromWarehousesIDForItemMinimumStock(DataTable omSourceTable)
        {
            // Pairs OM_Warehouses and WarehousesID with OA_CostCentre and OA_CostCentreID,
            // matching the WarehousesID to OA_CostCentreID mapping in Fill_ItemMinimumStock.
            MakeIDSynchronisation("OM_Warehouses", "OA_CostCentre", "WarehousesID", "OA_CostCentreID",
                                    omSourceTable, "WarehousesID");
        }
    }
}
