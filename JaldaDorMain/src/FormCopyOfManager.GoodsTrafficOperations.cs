/*
 * Copies goods-traffic operation rows from an OM table into the OA transactions table in three
 * stages. First a temporary table, OA_Transactions_Temp, is created from the mapped target
 * columns. CopyTableOM2OA then fills it from the source, together with the listed per-column
 * special actions, and UpdateOATable writes the temp rows into the target. The shared
 * _columnMappings and _columnTypes fields are cleared and refilled at the start, so they hold only
 * this table's settings until the next Fill call. A failed stage returns false and the later
 * stages do not run.
 */
using System.Data;
using System.Linq;

namespace JaldaDor
{
    public partial class FormCopyOfManager
    {
        /// <summary>
        /// Returns true only when temp-table creation, the copy and the update all succeed. A false
        /// from any of them ends the method at once.
        /// </summary>
        private bool Fill_TransactionsFromGoodsTrafficOperations(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". " + "74/120");
            // The returned column name is the target paired with the source key
            // SAP_GoodsTrafficOperationsID in the first mapping.
            string transactionsIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "SAP_GoodsTrafficOperationsID", transactionsIDFieldName });
            _columnMappings.Add(new string[] { "OA_TransactionTypesID", "OA_TransactionTypesID" });
            _columnMappings.Add(new string[] { "Amount", "Amount" });
            _columnMappings.Add(new string[] { "Comment", "Comment" });
            _columnMappings.Add(new string[] { "CurrenciesID", "OA_CurrenciesID" });
            _columnMappings.Add(new string[] { "DocumentNumber", "DocumentNumber" });
            _columnMappings.Add(new string[] { "DocumentNumberNumeric", "NumericDocumentNumber" });
            _columnMappings.Add(new string[] { "TransactionDate", "DocumentDate" });
            _columnMappings.Add(new string[] { "WarehousesID", "OA_CostCentreID" });
            // WarehousesID and WarehousesID2 feed two separate cost-centre columns, and each has
            // its own special action below.
            _columnMappings.Add(new string[] { "WarehousesID2", "ToOA_CostCentreID" });
            _columnMappings.Add(new string[] { "SAP_SalePriceTypesID", "OA_SalePriceTypesID" });
            _columnMappings.Add(new string[] { "UsersID", "OA_UsersID" });
            _columnMappings.Add(new string[] { "HasEntries", "HasEntries" });
            _columnMappings.Add(new string[] { "RS_WAYBILL_ID", "RS_Waybill_ID" });
            _columnMappings.Add(new string[] { "RS_WAYBILL_NUMBER", "RS_Waybill_Number" });
            _columnMappings.Add(new string[] { "Blank serial", "RS_VAT_Number" });
            _columnMappings.Add(new string[] { "Delay", "Delay" });
            _columnMappings.Add(new string[] { "TransactionsID", "OM_Table_ID_Field_TransactionsID" });

            _columnTypes.Clear();
            // Only Amount gets an explicit type, and this dictionary is passed to CopyTableOM2OA
            // as its type map.
            _columnTypes.Add("Amount", typeof(decimal));

            var specialActions = new System.Collections.Generic.List<SpecialActions>();
            specialActions.Add(SpecialActionsForTransactionTypesIDForGoodsTrafficOperations);
            specialActions.Add(SpecialActionsForCostCentreIDFromWarehousesID);
            specialActions.Add(SpecialActionsForCostCentreIDFromWarehousesID2);
            specialActions.Add(SpecialActionsForSalePriceTypesID);
            specialActions.Add(SpecialActionsForUsersID);
            specialActions.Add(SpecialActionsForHasEntries);
            specialActions.Add(SpecialActionsForRSWAYBILLsWithBlankSerialNumber);
            specialActions.Add(SpecialActionsForTransactionDelay);

            // Skips the first mapping (index 0), so the temp table is created without the key
            // column, which the AddOMTableIDField2OATable call after creation adds. For example,
            // mappings [key, OA_TransactionTypesID, Amount, ...] give a string that starts
            // "OA_TransactionTypesID,Amount,...".
            string oaFields = string.Join(",", _columnMappings.Where((item, index) => index > 0).Select(item => item[1]).ToList());

            if (!CreateTempOATransactionTable("OA_Transactions_Temp", oaFields))
            {
                return false;
            }

            AddOMTableIDField2OATable(omTableName, "OA_Transactions_Temp");

            if (!CopyTableOM2OA(omTableName, "OA_Transactions_Temp", _columnMappings, _columnTypes, null, specialActions, false))
            {
                return false;
            }

            System.Collections.Generic.List<string> oaFieldsForUpdate = new System.Collections.Generic.List<string>();
            // Drops only the OM_Table_ID_Field_TransactionsID mapping, which is passed instead as
            // both key arguments of UpdateOATable. The key column from the first mapping stays in
            // the update list.
            oaFieldsForUpdate.AddRange(_columnMappings.Where(item => item[1] != "OM_Table_ID_Field_TransactionsID").Select(item => item[1]).ToList());

            if (!UpdateOATable(oaTableName, "OA_Transactions_Temp", oaFieldsForUpdate, "OM_Table_ID_Field_TransactionsID", "OM_Table_ID_Field_TransactionsID", true))
            {
                return false;
            }

            return true;
        }

        private void SpecialActionsForRSWAYBILLsWithBlankSerialNumber(System.Data.DataTable omSourceTable)
        {
            // Passes true to GenerateRSWAYBILLs, and the write-off fill registers this same
            // action.
            GenerateRSWAYBILLs(omSourceTable, true);
        }

        private void SpecialActionsForCostCentreIDFromWarehousesID2(System.Data.DataTable omSourceTable)
        {
            // Uses the OM_Warehouses to OA_CostCentre ID pairing with WarehousesID2 as the
            // source-table column argument. WarehousesIDIsNotNull runs only after that call
            // returns.
            MakeIDSynchronisation("OM_Warehouses", "OA_CostCentre", "WarehousesID", "OA_CostCentreID", omSourceTable, "WarehousesID2");
            WarehousesIDIsNotNull(omSourceTable);
        }

        private void SpecialActionsForTransactionTypesIDForGoodsTrafficOperations(System.Data.DataTable omSourceTable)
        {
            // The fixed GUID string is the only thing that differs from the write-off action,
            // which calls the same helper.
            GenerateTransactionTypesIDForOperations(omSourceTable, "FD27857F-2AA4-45E6-9C51-C6DF6284D0B9");
        }
    }
}
