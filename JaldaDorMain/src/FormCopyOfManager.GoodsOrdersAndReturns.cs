/*
 * Copies goods traffic orders, returns from customers and returns to suppliers from OM source
 * tables into OA transaction tables, using per-column callbacks that reshape the loaded source
 * DataTable first. Each Fill_ method shows a status label and adds the OM ID column to the target.
 * It then refills the shared _columnMappings (and _columnTypes where needed), builds a
 * SpecialActions list and calls CopyTableOM2OA. The goods traffic copy writes straight into the OA
 * table. The two return copies stage rows in OA_Transactions_Temp and then call UpdateOATable on
 * the real table, matching on OM_Table_ID_Field_TransactionsID. The SpecialActionsFor* callbacks
 * change the source table in place by adding computed or filled columns, setting defaults or
 * passing a column to MakeIDSynchronisation.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Collections.Generic;
using GalmeBex.GalmeBex;
using OABusinessObject;
using IxsaLor;
using OAInterfaceTools;
using System.Linq;

namespace JaldaDor
{
    public partial class FormCopyOfManager : Form
    {
        /// <summary>
        /// For each source row, and for each of the four transaction ID fields that is null while
        /// its execution table has rows for the same OMF_ExecutionID, appends an extra copy of the
        /// row. Example: a row with OMF_ExecutionID 7 whose BOMTransactionsID and
        /// ScrapTransactionsID are null, with both tables holding ID 7, yields two new rows. One
        /// has OMF_ExecutionIDFrom_OMF_ExecutionBomID = 7 and the other has
        /// OMF_ExecutionIDFrom_OMF_ExecutionScrapID = 7. The original row stays, with those new
        /// columns null.
        /// </summary>
        private void SpecialActionsForAdditionaIDFieldsAreNull(DataTable omSourceTable)
        {
            // Each table is loaded with an empty filter string, and the later Select calls search
            // these in-memory copies.
            DataTable bom_table = new DataTable(), mohtable = new DataTable(), scraptable = new DataTable(), routing_table = new DataTable();
            GetOMTable(bom_table, "OMF_ExecutionBom", "", null, null, false);
            GetOMTable(mohtable, "OMF_ExecutionDirExpences", "", null, null, false);
            GetOMTable(scraptable, "OMF_ExecutionScrap", "", null, null, false);
            GetOMTable(routing_table, "HR_Workload", "", null, null, false);

            // Key is the nullable ID column in the source row; value pairs the execution table to
            // probe with the ID name used to build the marker column's name.
            Dictionary<string, Tuple<DataTable, string>> itemNamesToGetExecutionID = new Dictionary<string, Tuple<DataTable, string>>()
            {
                {"BOMTransactionsID", new Tuple<DataTable, string>(bom_table,"OMF_ExecutionBomID")},
                {"MOHTransactionsID", new Tuple<DataTable, string>(mohtable,"OMF_ExecutionDirExpencesID")},
                {"ScrapTransactionsID", new Tuple<DataTable, string>(scraptable, "OMF_ExecutionScrapID")},
                {"RoutingsTransactionsID", new Tuple<DataTable, string>(routing_table, "HR_WorkloadID")}
            };

            foreach (var itemName in itemNamesToGetExecutionID)
            {
                // Adds one int column per entry, e.g. OMF_ExecutionIDFrom_HR_WorkloadID, so a
                // generated row records which execution table it came from.
                omSourceTable.Columns.Add(("OMF_ExecutionIDFrom_" + itemName.Value.Item2), typeof(int));
            }

            omSourceTable.Columns.Add("AdditionaIDFieldsWithNullValue", typeof(bool));

            // The snapshot is taken after the new columns are added, so its ItemArray layout
            // matches omSourceTable for the copy below. Looping over the snapshot keeps the
            // appended rows from being visited again. CopyToDataTable throws
            // InvalidOperationException when there are no rows, so this step needs at least one
            // source row.
            DataTable tempTable = omSourceTable.Select().CopyToDataTable();
            foreach (DataRow row in tempTable.Rows)
            {
                foreach (var itemName in itemNamesToGetExecutionID)
                {
                    // The filter is built by plain concatenation, e.g. "OMF_ExecutionID = 7", so
                    // the ID is expected to be a numeric, non-null value.
                    if ((row[itemName.Key] == DBNull.Value) && (itemName.Value.Item1.Select("OMF_ExecutionID = " + row["OMF_ExecutionID"].ToString()).Count() > 0))
                    {
                        DataRow newOMSourceTableRow = omSourceTable.NewRow();
                        // The cloned array carries every column value, including the just-added
                        // marker and flag columns, which are null in the snapshot and then set
                        // below.
                        newOMSourceTableRow.ItemArray = row.ItemArray.Clone() as object[];
                        newOMSourceTableRow["OMF_ExecutionIDFrom_" + itemName.Value.Item2] = row["OMF_ExecutionID"];
                        newOMSourceTableRow["AdditionaIDFieldsWithNullValue"] = true;
                        // All five transaction ID columns are cleared on the copy, so it does not
                        // carry over any transaction ID from the original row.
                        newOMSourceTableRow["FGTransactionsID"] = System.DBNull.Value;
                        newOMSourceTableRow["BOMTransactionsID"] = System.DBNull.Value;
                        newOMSourceTableRow["MOHTransactionsID"] = System.DBNull.Value;
                        newOMSourceTableRow["ScrapTransactionsID"] = System.DBNull.Value;
                        newOMSourceTableRow["RoutingsTransactionsID"] = System.DBNull.Value;
                        omSourceTable.Rows.Add(newOMSourceTableRow);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when fieldValue equals any entry (ordinal, case-sensitive), true
        /// otherwise; an empty array always gives true.
        /// </summary>
        private bool FilterColumnList(string fieldValue, string[] additionalIDFileds)
        {
            foreach (string field in additionalIDFileds)
            {
                if (fieldValue == field)
                {
                    return false;
                }
            }
            return true;
        }

        private void SpecialActionsForDeleteOMTransactionIDsFromOATransactionsTableForExecution(DataTable omSourceTable)
        {
            // Joins every non-empty FGTransactionsID with ", ", e.g. rows with 12, null and 15
            // give "12, 15". If no row has a value, an empty string is passed on.
            string table_ids_string = String.Join(", ", omSourceTable.Rows.OfType<DataRow>().Where(item => item["FGTransactionsID"].ToString() != "").Select(r => r["FGTransactionsID"].ToString()));

            DeleteOMTransactionIDsFromOATransactionTable(table_ids_string);
        }

        private void SpecialActionsForDone(DataTable omSourceTable)
        {
            // Only rows whose Done is null are changed; rows that already hold true or false keep
            // their value.
            foreach (DataRow row in omSourceTable.Select("Done IS NULL"))
            {
                row["Done"] = false;
            }
        }

        private void SpecialActionsForPlanningOrdersID(DataTable omSourceTable)
        {
            // Delegates the OMF_PlanningOrdersID column to MakeIDSynchronisation, naming the OM
            // and OA tables and their ID columns.
            MakeIDSynchronisation("OMF_PlanningOrders", "OA_ManufacturingPlanningOrder", "OMF_PlanningOrdersID", "OA_ManufacturingPlanningOrderID", omSourceTable, "OMF_PlanningOrdersID");
        }

        private void SpecialActionsForExecutionOrderID(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OMF_ExecutionOrder", "OA_ManufacturingExecutionOrder", "OMF_ExecutionOrderID", "OA_ManufacturingExecutionOrderID", omSourceTable, "OMF_ExecutionOrderID");
        }

        private void SpecialActionsForTransactionTypesIDForExecution(DataTable omSourceTable)
        {
            // Passes the fixed identifier string for execution operations to the shared
            // transaction type generator.
            GenerateTransactionTypesIDForOperations(omSourceTable, "B5D522B1-79EE-432C-BAB3-FA42A677128E");
        }

        /// <summary>
        /// Copies goods traffic orders straight into oaTableName without a staging table, and
        /// returns false as soon as the copy reports failure.
        /// </summary>
        private bool Fill_TransactionsFromGoodsTrafficOrders(string omTableName, string oaTableName)
        {
            // The label text is the table pair followed by a fixed counter suffix.
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 78/120");

            // ADD TABLE ORDER ID FIELD TO OA TABLE
            string omTableIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);

            // _columnMappings is a shared field reused by every Fill_ method, so it must be
            // cleared before this copy's pairs are added. Each pair is {source column, target
            // column}.
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "SAP_GoodsTrafficOrdersID", omTableIDFieldName });
            _columnMappings.Add(new string[] { "OA_TransactionTypesID", "OA_TransactionTypesID" });
            _columnMappings.Add(new string[] { "Amount", "Amount" });
            _columnMappings.Add(new string[] { "Comment", "Comment" });
            _columnMappings.Add(new string[] { "HasEntries", "HasEntries" });
            _columnMappings.Add(new string[] { "CurrenciesID", "OA_CurrenciesID" });
            _columnMappings.Add(new string[] { "DocumentNumber", "DocumentNumber" });
            _columnMappings.Add(new string[] { "DocumentNumberNumeric", "NumericDocumentNumber" });
            _columnMappings.Add(new string[] { "TransactionDate", "TransactionDate" });
            // TransactionDate feeds two target columns, so the same source value fills both the
            // transaction date and the document date.
            _columnMappings.Add(new string[] { "TransactionDate", "DocumentDate" });
            _columnMappings.Add(new string[] { "UsersID", "OA_UsersID" });
            _columnMappings.Add(new string[] { "WarehousesID", "OA_CostCentreID" });
            _columnMappings.Add(new string[] { "WarehousesID2", "ToOA_CostCentreID" });
            _columnMappings.Add(new string[] { "StatusOrderTransferID", "OA_StatusID" });

            List<SpecialActions> sa = new List<SpecialActions>();
            sa.Add(SpecialActionsForTransactionTypesIDForGoodsTrafficOrders);
            sa.Add(SpecialActionsForCurrenciesID);
            sa.Add(SpecialActionsForUsersID);
            sa.Add(SpecialActionsForHasEntriesValueFalse);
            sa.Add(SpecialActionsForTransactionDateFromTransactionDate);
            sa.Add(SpecialActionsForCostCentreIDFromWarehousesID);
            sa.Add(SpecialActionsForCostCentreIDFromWarehousesID2);
            sa.Add(SpecialActionsForStatusOrderTransferID);

            // No column type overrides and no filter are passed here, unlike the return copies
            // that set Amount to decimal.
            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, sa, false))
            {
                return false; // операция прошла неуспешно
            }

            return true; // операция успешно завершена
        }

        private void SpecialActionsForHasEntriesValueFalse(DataTable omSourceTable)
        {
            // Adds a computed column whose expression is the constant False, so every row reads
            // HasEntries = false and the column cannot be written directly.
            omSourceTable.Columns.Add("HasEntries", typeof(bool), "False");
        }

        private void SpecialActionsForStatusOrderTransferID(DataTable omSourceTable)
        {
            // Delegates the StatusOrderTransferID column to MakeIDSynchronisation against the
            // OA_Status table.
            MakeIDSynchronisation("StatusOrderTransfer", "OA_Status", "StatusOrderTransferID", "OA_StatusID", omSourceTable, "StatusOrderTransferID");
        }

        private void SpecialActionsForTransactionTypesIDForGoodsTrafficOrders(DataTable omSourceTable)
        {
            // Passes the fixed identifier string for goods traffic orders to the shared
            // transaction type generator.
            GenerateTransactionTypesIDForOperations(omSourceTable, "C996BECD-7441-4D07-988D-4A1C2190383D");
        }

        /// <summary>
        /// Copies returns from customers in two stages. The rows first go into
        /// OA_Transactions_Temp, then matching rows in oaTableName are updated from it. A false
        /// from any stage stops the method with false.
        /// </summary>
        private bool Fill_TransactionsFromReturnTheGoodsFromCustomerOperations(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 77/120");

            // ADD TABLE ORDER ID FIELD TO OA TABLE
            string omTableIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "SAP_ReturnTheGoodsFromCustomerOperationsID", omTableIDFieldName });
            _columnMappings.Add(new string[] { "OA_TransactionTypesID", "OA_TransactionTypesID" });
            _columnMappings.Add(new string[] { "Amount", "Amount" });
            _columnMappings.Add(new string[] { "Comment", "Comment" });
            _columnMappings.Add(new string[] { "HasEntries", "HasEntries" });
            _columnMappings.Add(new string[] { "CurrenciesID", "OA_CurrenciesID" });
            _columnMappings.Add(new string[] { "DocumentNumber", "DocumentNumber" });
            _columnMappings.Add(new string[] { "DocumentNumberNumeric", "NumericDocumentNumber" });
            // Several source names contain spaces because they are the column names produced for
            // the source table, and the special actions below fill them.
            _columnMappings.Add(new string[] { "Loss Account of return of sold commodity", "OA_ReturnedGoodLossAccountID" });
            _columnMappings.Add(new string[] { "ReceiverAddress", "ReceiverAddress" });
            _columnMappings.Add(new string[] { "Ship goods from", "ReceiverID" });
            _columnMappings.Add(new string[] { "DefaultUserName", "Supplier" });
            _columnMappings.Add(new string[] { "DefaultUserAddress", "SupplierAddress" });
            _columnMappings.Add(new string[] { "OMPClientsID", "BuyerID" });
            _columnMappings.Add(new string[] { "Parent Account for Customer", "OA_ParentAccountForBuyerID" });
            _columnMappings.Add(new string[] { "TransactionDate", "DocumentDate" });
            _columnMappings.Add(new string[] { "VAT Account Paid", "OA_PayedVATAccountID" });
            _columnMappings.Add(new string[] { "WarehousesID", "OA_CostCentreID" });
            _columnMappings.Add(new string[] { "DefaultVatType", "OwnerVATType" });
            _columnMappings.Add(new string[] { "Customer_OMPVatTypesID", "DebitorCreditorVATType" });
            _columnMappings.Add(new string[] { "UsersID", "OA_UsersID" });
            _columnMappings.Add(new string[] { "Excise Account Paid", "OA_PayedExciseAccountID" });
            _columnMappings.Add(new string[] { "RS_WAYBILL_ID", "RS_Waybill_ID" });
            _columnMappings.Add(new string[] { "RS_WAYBILL_NUMBER", "RS_Waybill_Number" });
            _columnMappings.Add(new string[] { "DevenueDepartmentID", "RS_VAT_ID" });
            _columnMappings.Add(new string[] { "Blank serial", "RS_VAT_Number" });
            _columnMappings.Add(new string[] { "Delay", "Delay" });
            _columnMappings.Add(new string[] { "IncomeAccountForEqualizeID", "OA_IncomeAccountForEqualizeID" });
            _columnMappings.Add(new string[] { "IncomeAccountForZeroVATID", "OA_IncomeAccountForZeroVATID" });
            _columnMappings.Add(new string[] { "IncomeAccountForUntaxedID", "OA_IncomeAccountForUntaxedID" });
            // This last pair carries the source TransactionsID into
            // OM_Table_ID_Field_TransactionsID, which is the join key for the update from the temp
            // table.
            _columnMappings.Add(new string[] { "TransactionsID", "OM_Table_ID_Field_TransactionsID" });

            // _columnTypes is also shared between Fill_ methods, so it is cleared before Amount is
            // forced to decimal for this copy.
            _columnTypes.Clear();
            _columnTypes.Add("Amount", typeof(decimal));

            List<SpecialActions> sa = new List<SpecialActions>();
            sa.Add(SpecialActionsForTransactionTypesIDForReturnTheGoodsFromCustomerOperations);
            sa.Add(SpecialActionsForCurrenciesID);
            sa.Add(SpecialActionsForHasEntries);
            sa.Add(SpecialActionsForLossAccountOfReturnOfSoldCommodity);
            sa.Add(SpecialActionsForReturnTheGoodsFromCustomerOperationsReceiverAddress);
            sa.Add(SpecialActionsForReturnTheGoodsFromCustomerOperationsShipGoodsFrom);
            sa.Add(SpecialActionsForDefaultUserName);
            sa.Add(SpecialActionsForDefaultUserAddress);
            sa.Add(SpecialActionsForDebitorCreditorIDFromOMPClients);
            sa.Add(SpecialActionsForParentAccountForCustomer);
            sa.Add(SpecialActionsForVATAccountPaid);
            sa.Add(SpecialActionsForCostCentreIDFromWarehousesID);
            sa.Add(SpecialActionsForCustomer_OMPVatTypesID);
            sa.Add(SpecialActionsForDefaultVatType);
            sa.Add(SpecialActionsForUsersID);
            sa.Add(SpecialActionsForExciseAccountPaid);
            sa.Add(SpecialActionsForRSWAYBILLs);
            sa.Add(SpecialActionsForRSVATs);
            sa.Add(SpecialActionsForTransactionDelay);
            sa.Add(SpecialActionsForIncomeAccountForEqualizeID);
            sa.Add(SpecialActionsForIncomeAccountForZeroVATID);
            sa.Add(SpecialActionsForIncomeAccountForUntaxedID);


            // Skips index 0, the OM ID mapping, because that column is added to the temp table
            // separately by the AddOMTableIDField2OATable call below. The rest becomes a comma
            // list such as "OA_TransactionTypesID,Amount,...".
            string oaFieldsNames = String.Join(",", _columnMappings.Where((item, index) => index > 0).Select(item => item[1]).ToList());
            if (!CreateTempOATransactionTable("OA_Transactions_Temp", oaFieldsNames))
                return false;

            // Must follow table creation, so the temp table has the OM ID column before rows are
            // copied into it.
            AddOMTableIDField2OATable(omTableName, "OA_Transactions_Temp");

            if (!CopyTableOM2OA(omTableName, "OA_Transactions_Temp", _columnMappings, _columnTypes, null, sa, false))
            {
                return false; // операция прошла неуспешно
            }

            List<string> updateFields = new List<string>();
            // Every mapped target except the join key is updated, including the OM ID column at
            // index 0; a target that appears twice is listed twice.
            updateFields.AddRange(_columnMappings.Where(item => item[1] != "OM_Table_ID_Field_TransactionsID").Select(item => item[1]).ToList());

            // The same column name is used as key on both sides, matching temp rows to existing OA
            // rows by the carried transaction ID.
            if (!UpdateOATable(oaTableName, "OA_Transactions_Temp", updateFields, "OM_Table_ID_Field_TransactionsID", "OM_Table_ID_Field_TransactionsID", true))
            {
                return false; // операция прошла неуспешно
            }

            return true; // операция успешно завершена
        }

        /// <summary>
        /// Uses the string from GetAccountsIDFromByVatType(2) as a column expression. If the column
        /// already exists its Expression is replaced, which turns it into a computed, read-only
        /// column. Otherwise it is added as an int computed column.
        /// </summary>
        private void SpecialActionsForIncomeAccountForUntaxedID(DataTable omSourceTable)
        {
            if (DataTableColumnExist(omSourceTable, "IncomeAccountForUntaxedID"))
            {
                omSourceTable.Columns["IncomeAccountForUntaxedID"].Expression = GetAccountsIDFromByVatType(2);
            }
            else
            {
                omSourceTable.Columns.Add("IncomeAccountForUntaxedID", typeof(int), GetAccountsIDFromByVatType(2));
            }
        }

        /// <summary>
        /// Same pattern as the untaxed account column, with argument 1 to
        /// GetAccountsIDFromByVatType.
        /// </summary>
        private void SpecialActionsForIncomeAccountForEqualizeID(DataTable omSourceTable)
        {
            if (DataTableColumnExist(omSourceTable, "IncomeAccountForEqualizeID"))
            {
                omSourceTable.Columns["IncomeAccountForEqualizeID"].Expression = GetAccountsIDFromByVatType(1);
            }
            else
            {
                omSourceTable.Columns.Add("IncomeAccountForEqualizeID", typeof(int), GetAccountsIDFromByVatType(1));
            }
        }

        /// <summary>
        /// Looks up the default client's OMPClients row, runs GenerateVatTypes over its
        /// OMPVatTypesID column, and then stores that value as a constant expression column.
        /// </summary>
        private void SpecialActionsForDefaultVatType(DataTable omSourceTable)
        {
            string defaultClientID = GetDefaultClientInfo("OMPClientsID");
            DataTable clientInfoTable = new DataTable();
            GetOMTable(clientInfoTable, "OMPClients", "OMPClientsID = " + defaultClientID, null, null, false);
            GenerateVatTypes(clientInfoTable, "OMPVatTypesID");
            // Reads Rows[0], so the default client must exist in OMPClients or this throws. The
            // value becomes the text of the column expression, applied to every row.
            omSourceTable.Columns.Add("DefaultVatType", typeof(int), clientInfoTable.Rows[0]["OMPVatTypesID"].ToString());
        }

        private void SpecialActionsForReturnTheGoodsFromCustomerOperationsShipGoodsFrom(DataTable omSourceTable)
        {
            // The "Ship goods from" column holds OMPClients IDs and is mapped against
            // OA_DebitorCreditor.
            MakeIDSynchronisation("OMPClients", "OA_DebitorCreditor", "OMPClientsID", "OA_DebitorCreditorID", omSourceTable, "Ship goods from");
        }

        private void SpecialActionsForReturnTheGoodsFromCustomerOperationsReceiverAddress(DataTable omSourceTable)
        {
            // Fills two helper columns from the client named in "Ship goods from": Street into
            // ReceiverAddress and LegalAddress into ReceiverLegalAddress.
            GetFieldValueFromRelatedTable(omSourceTable, "ReceiverAddress", "OMPClients", "SAP_ReturnTheGoodsFromCustomerOperationsID", "OMPClientsID", "Ship goods from", "Street");
            GetFieldValueFromRelatedTable(omSourceTable, "ReceiverLegalAddress", "OMPClients", "SAP_ReturnTheGoodsFromCustomerOperationsID", "OMPClientsID", "Ship goods from", "LegalAddress");

            // Falls back to the legal address only when the street is null or empty, e.g. Street
            // "" with LegalAddress "X" gives ReceiverAddress "X"; a non-empty street is kept.
            foreach (DataRow row in omSourceTable.Select("ReceiverAddress IS NULL OR ReceiverAddress = ''"))
            {
                row["ReceiverAddress"] = row["ReceiverLegalAddress"];
            }
        }

        private void SpecialActionsForExciseAccountPaid(DataTable omSourceTable)
        {
            // Delegates the "Excise Account Paid" column to MakeIDSynchronisation between
            // OM_Accounts and OA_Accounts.
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable, "Excise Account Paid");
        }

        private void SpecialActionsForLossAccountOfReturnOfSoldCommodity(DataTable omSourceTable)
        {
            // Delegates the "Loss Account of return of sold commodity" column to
            // MakeIDSynchronisation between OM_Accounts and OA_Accounts.
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable, "Loss Account of return of sold commodity");
        }

        private void SpecialActionsForTransactionTypesIDForReturnTheGoodsFromCustomerOperations(DataTable omSourceTable)
        {
            // Passes the fixed identifier string for returns from customers to the shared
            // transaction type generator.
            GenerateTransactionTypesIDForOperations(omSourceTable, "D535E216-9A2E-4049-AF77-70B03859F948");
        }

        /// <summary>
        /// Same two-stage pattern as the customer return copy, with supplier-side mappings, staging
        /// in OA_Transactions_Temp and updating oaTableName by OM_Table_ID_Field_TransactionsID.
        /// </summary>
        private bool Fill_TransactionsFromReturnTheGoodsToSupplierOperations(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 76/120");

            // ADD TABLE ORDER ID FIELD TO OA TABLE
            string omTableIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);

            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "SAP_ReturnTheGoodsToSupplierOperationsID", omTableIDFieldName });
            _columnMappings.Add(new string[] { "OA_TransactionTypesID", "OA_TransactionTypesID" });
            _columnMappings.Add(new string[] { "Account of return of purchased commodity", "OA_PurchasedItemReturnAccountID" });
            _columnMappings.Add(new string[] { "Amount", "Amount" });
            _columnMappings.Add(new string[] { "Comment", "Comment" });
            _columnMappings.Add(new string[] { "HasEntries", "HasEntries" });
            _columnMappings.Add(new string[] { "CurrenciesID", "OA_CurrenciesID" });
            _columnMappings.Add(new string[] { "DocumentNumber", "DocumentNumber" });
            _columnMappings.Add(new string[] { "DocumentNumberNumeric", "NumericDocumentNumber" });
            _columnMappings.Add(new string[] { "SupplierAddress", "SupplierAddress" });
            // OMPClientsID is mapped twice, filling both SellerID and SupplierID from one source
            // value.
            _columnMappings.Add(new string[] { "OMPClientsID", "SellerID" });
            _columnMappings.Add(new string[] { "DefaultUserName", "Receiver" });
            _columnMappings.Add(new string[] { "DefaultUserAddress", "ReceiverAddress" });
            _columnMappings.Add(new string[] { "OMPClientsID", "SupplierID" });
            _columnMappings.Add(new string[] { "Parent Account for Supplier", "OA_ParentAccountOfSupplierID" });
            _columnMappings.Add(new string[] { "TransactionDate", "DocumentDate" });
            _columnMappings.Add(new string[] { "VAT Account Paid", "OA_PayedVATAccountID" });
            _columnMappings.Add(new string[] { "WarehousesID", "OA_CostCentreID" });
            // Here Customer_OMPVatTypesID feeds OwnerVATType, while the customer return copy takes
            // OwnerVATType from DefaultVatType.
            _columnMappings.Add(new string[] { "Customer_OMPVatTypesID", "OwnerVATType" });
            _columnMappings.Add(new string[] { "Supplier_OMPVatTypesID", "DebitorCreditorVATType" });
            _columnMappings.Add(new string[] { "Account for written off commodity prime cost ID", "OA_ExpenseForWriteOffAccountsID" });
            _columnMappings.Add(new string[] { "UsersID", "OA_UsersID" });
            _columnMappings.Add(new string[] { "RS_WAYBILL_ID", "RS_Waybill_ID" });
            _columnMappings.Add(new string[] { "RS_WAYBILL_NUMBER", "RS_Waybill_Number" });
            _columnMappings.Add(new string[] { "DevenueDepartmentID", "RS_VAT_ID" });
            _columnMappings.Add(new string[] { "Blank serial", "RS_VAT_Number" });
            _columnMappings.Add(new string[] { "Delay", "Delay" });
            _columnMappings.Add(new string[] { "ExpenseAccountForFixedAssetWriteOffID", "OA_ExpenseAccountForFixedAssetWriteOffID" });
            _columnMappings.Add(new string[] { "PayedExciseAccountsID", "OA_PayedExciseAccountsID" });
            _columnMappings.Add(new string[] { "TransactionsID", "OM_Table_ID_Field_TransactionsID" });

            _columnTypes.Clear();
            _columnTypes.Add("Amount", typeof(decimal));

            List<SpecialActions> sa = new List<SpecialActions>();
            sa.Add(SpecialActionsForTransactionTypesIDForReturnTheGoodsToSupplierOperations);
            sa.Add(SpecialActionsForAccountOfReturnOfPurchasedCommodity);
            sa.Add(SpecialActionsForCurrenciesID);
            sa.Add(SpecialActionsForDefaultUserName);
            sa.Add(SpecialActionsForDefaultUserAddress);
            sa.Add(SpecialActionsForReturnTheGoodsToSupplierOperationsSupplierAddress);
            sa.Add(SpecialActionsForDebitorCreditorIDFromOMPClients);
            sa.Add(SpecialActionsForParentAccountForSupplier);
            sa.Add(SpecialActionsForVATAccountPaid);
            sa.Add(SpecialActionsForHasEntries);
            sa.Add(SpecialActionsForCostCentreIDFromWarehousesID);
            sa.Add(SpecialActionsForCustomer_OMPVatTypesID);
            sa.Add(SpecialActionsForSupplier_OMPVatTypesID);
            sa.Add(SpecialActionsForAccountForWrittenOffCommodityPrimeCostID);
            sa.Add(SpecialActionsForUsersID);
            sa.Add(SpecialActionsForRSWAYBILLs);
            sa.Add(SpecialActionsForRSVATs);
            sa.Add(SpecialActionsForExpenseAccountForFixedAssetWriteOffID);
            sa.Add(SpecialActionsForPayedExciseAccountsID);
            sa.Add(SpecialActionsForTransactionDelay);

            // As in the customer return copy, index 0 is left out because the OM ID column is
            // added to the temp table separately.
            string oaFieldsNames = String.Join(",", _columnMappings.Where((item, index) => index > 0).Select(item => item[1]).ToList());
            if (!CreateTempOATransactionTable("OA_Transactions_Temp", oaFieldsNames))
                return false;

            AddOMTableIDField2OATable(omTableName, "OA_Transactions_Temp");

            if (!CopyTableOM2OA(omTableName, "OA_Transactions_Temp", _columnMappings, _columnTypes, null, sa, false))
            {
                return false; // операция прошла неуспешно
            }

            List<string> updateFields = new List<string>();
            updateFields.AddRange(_columnMappings.Where(item => item[1] != "OM_Table_ID_Field_TransactionsID").Select(item => item[1]).ToList());

            if (!UpdateOATable(oaTableName, "OA_Transactions_Temp", updateFields, "OM_Table_ID_Field_TransactionsID", "OM_Table_ID_Field_TransactionsID", true))
            {
                return false; // операция прошла неуспешно
            }

            return true; // операция успешно завершена
        }

        private void SpecialActionsForPayedExciseAccountsID(DataTable omSourceTable)
        {
            // The column is added empty first, so it exists even when no matching account is
            // found.
            omSourceTable.Columns.Add("PayedExciseAccountsID", typeof(int));

            DataTable accountTable = new DataTable();

            // Loads the OA_Accounts row whose Account equals the literal code in the filter.
            GetOATable(accountTable, "OA_Accounts", "Account = N'3360'");

            // With a match, the first row's OA_AccountsID becomes a constant expression for every
            // row; with no match the column stays null.
            if (accountTable.Rows.Count > 0)
            {
                omSourceTable.Columns["PayedExciseAccountsID"].Expression = accountTable.Rows[0]["OA_AccountsID"].ToString();
            }
        }

        private void SpecialActionsForReturnTheGoodsToSupplierOperationsSupplierAddress(DataTable omSourceTable)
        {
            // Fills SupplierAddress and SupplierLegalAddress from the OMPClients row named by the
            // source OMPClientsID.
            GetFieldValueFromRelatedTable(omSourceTable, "SupplierAddress", "OMPClients", "SAP_ReturnTheGoodsToSupplierOperationsID", "OMPClientsID", "OMPClientsID", "Street");
            GetFieldValueFromRelatedTable(omSourceTable, "SupplierLegalAddress", "OMPClients", "SAP_ReturnTheGoodsToSupplierOperationsID", "OMPClientsID", "OMPClientsID", "LegalAddress");

            // Uses the legal address only where the street value is null or empty.
            foreach (DataRow row in omSourceTable.Select("SupplierAddress IS NULL OR SupplierAddress = ''"))
            {
                row["SupplierAddress"] = row["SupplierLegalAddress"];
            }
        }

        private void SpecialActionsForDefaultUserAddress(DataTable omSourceTable)
        {
            // Falls back to LegalAddress only when Street comes back as an empty string. The
            // chosen value is written into every row as ordinary data, not as an expression.
            string userAddress = GetDefaultClientInfo("Street");
            if (userAddress == "")
            {
                userAddress = GetDefaultClientInfo("LegalAddress");
            }
            omSourceTable.Columns.Add("DefaultUserAddress", typeof(string));
            foreach (DataRow row in omSourceTable.Rows)
            {
                row["DefaultUserAddress"] = userAddress;
            }
        }

        private void SpecialActionsForDefaultUserName(DataTable omSourceTable)
        {
            // Writes the default client's Name into a plain string column on every row; rows added
            // later get no value.
            string userName = GetDefaultClientInfo("Name");
            omSourceTable.Columns.Add("DefaultUserName", typeof(string));
            foreach (DataRow row in omSourceTable.Rows)
            {
                row["DefaultUserName"] = userName;
            }
        }

        private void SpecialActionsForAccountForWrittenOffCommodityPrimeCostID(DataTable omSourceTable)
        {
            // Delegates the written-off prime cost account column to MakeIDSynchronisation between
            // OM_Accounts and OA_Accounts.
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable, "Account for written off commodity prime cost ID");
        }

        private void SpecialActionsForAccountOfReturnOfPurchasedCommodity(DataTable omSourceTable)
        {
            // Delegates the returned purchased commodity account column to MakeIDSynchronisation
            // between OM_Accounts and OA_Accounts.
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable, "Account of return of purchased commodity");
        }

        private void SpecialActionsForTransactionTypesIDForReturnTheGoodsToSupplierOperations(DataTable omSourceTable)
        {
            // Passes the fixed identifier string for returns to suppliers to the shared
            // transaction type generator.
            GenerateTransactionTypesIDForOperations(omSourceTable, "BC1B5A6E-07AE-4933-A34C-9ED7F923C5B8");
        }
    }
}
