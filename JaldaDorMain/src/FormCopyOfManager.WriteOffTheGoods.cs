/*
 * Moves write-off-of-goods rows from an OM table into OA transactions, using the same temp-table,
 * copy and update sequence as the supply and goods-traffic fills. Its mappings cover the expense
 * account, cost centre, waybill, delay and fixed-asset write-off columns. The write-off expense
 * account goes through MakeIDSynchronisation, and the fixed-asset account comes from the shared
 * action that sets a constant OA_Accounts ID. Unlike the other two fills, it maps no Amount column
 * and passes no column-type map.
 */
using System.Data;
using System.Linq;

namespace JaldaDor
{
    public partial class FormCopyOfManager
    {
        /// <summary>
        /// Returns false as soon as the temp-table creation, copy or update fails, and true only
        /// after all three succeed.
        /// </summary>
        private bool Fill_TransactionsFromWriteOffTheGoods(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". " + "75/120");
            string transactionsIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "SAP_Write_OffTheGoodsID", transactionsIDFieldName });
            _columnMappings.Add(new string[] { "OA_TransactionTypesID", "OA_TransactionTypesID" });
            // SpecialActionsForAccountForExpensesForWriteOff resolves this source column, and the
            // last argument of that action must match this name exactly.
            _columnMappings.Add(new string[] { "Account for Expenses for WriteOff", "OA_ExpenseForWriteOffAccountsID" });
            _columnMappings.Add(new string[] { "Comment", "Comment" });
            _columnMappings.Add(new string[] { "HasEntries", "HasEntries" });
            _columnMappings.Add(new string[] { "DocumentNumber", "DocumentNumber" });
            _columnMappings.Add(new string[] { "DocumentNumberNumeric", "NumericDocumentNumber" });
            _columnMappings.Add(new string[] { "TransactionDate", "DocumentDate" });
            _columnMappings.Add(new string[] { "WarehousesID", "OA_CostCentreID" });
            _columnMappings.Add(new string[] { "UsersID", "OA_UsersID" });
            _columnMappings.Add(new string[] { "RS_WAYBILL_ID", "RS_Waybill_ID" });
            _columnMappings.Add(new string[] { "RS_WAYBILL_NUMBER", "RS_Waybill_Number" });
            _columnMappings.Add(new string[] { "Blank serial", "RS_VAT_Number" });
            _columnMappings.Add(new string[] { "Delay", "Delay" });
            // The source column is added to the DataTable by
            // SpecialActionsForExpenseAccountForFixedAssetWriteOffID, which is listed last among
            // the actions. That action fails if the column already exists.
            _columnMappings.Add(new string[] { "ExpenseAccountForFixedAssetWriteOffID", "OA_ExpenseAccountForFixedAssetWriteOffID" });

            _columnMappings.Add(new string[] { "TransactionsID", "OM_Table_ID_Field_TransactionsID" });

            var specialActions = new System.Collections.Generic.List<SpecialActions>();
            specialActions.Add(SpecialActionsForTransactionTypesIDForWriteOffTheGoods);
            specialActions.Add(SpecialActionsForAccountForExpensesForWriteOff);
            specialActions.Add(SpecialActionsForCostCentreIDFromWarehousesID);
            specialActions.Add(SpecialActionsForUsersID);
            specialActions.Add(SpecialActionsForHasEntries);
            specialActions.Add(SpecialActionsForRSWAYBILLsWithBlankSerialNumber);
            specialActions.Add(SpecialActionsForTransactionDelay);
            specialActions.Add(SpecialActionsForExpenseAccountForFixedAssetWriteOffID);

            // Index 0 is skipped, so the key column is added only by the AddOMTableIDField2OATable
            // call on the temp table after creation.
            string oaFields = string.Join(",", _columnMappings.Where((item, index) => index > 0).Select(item => item[1]).ToList());

            if (!CreateTempOATransactionTable("OA_Transactions_Temp", oaFields))
            {
                return false;
            }

            AddOMTableIDField2OATable(omTableName, "OA_Transactions_Temp");

            // Passes null for column types. _columnTypes is neither cleared nor used here, so
            // whatever an earlier fill left in it does not reach this copy.
            if (!CopyTableOM2OA(omTableName, "OA_Transactions_Temp", _columnMappings, null, null, specialActions, false))
            {
                return false;
            }

            System.Collections.Generic.List<string> oaFieldsForUpdate = new System.Collections.Generic.List<string>();
            // The update list keeps the first mapping's target column and omits only
            // OM_Table_ID_Field_TransactionsID, which is passed as both key arguments.
            oaFieldsForUpdate.AddRange(_columnMappings.Where(item => item[1] != "OM_Table_ID_Field_TransactionsID").Select(item => item[1]).ToList());

            if (!UpdateOATable(oaTableName, "OA_Transactions_Temp", oaFieldsForUpdate, "OM_Table_ID_Field_TransactionsID", "OM_Table_ID_Field_TransactionsID", true))
            {
                return false;
            }

            return true;
        }



        private void SpecialActionsForAccountForExpensesForWriteOff(System.Data.DataTable omSourceTable)
        {
            // Uses the OM_Accounts to OA_Accounts pairing on the "Account for Expenses for
            // WriteOff" column.
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable, "Account for Expenses for WriteOff");
        }


        private void SpecialActionsForTransactionTypesIDForWriteOffTheGoods(System.Data.DataTable omSourceTable)
        {
            // Uses the same helper as the goods-traffic action, and only this fixed GUID string
            // differs.
            GenerateTransactionTypesIDForOperations(omSourceTable, "D8EBEA85-FF7A-4459-8293-6F280D17A818");
        }
    }
}
