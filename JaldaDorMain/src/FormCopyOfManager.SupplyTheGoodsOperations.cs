/*
 * Converts supply-the-goods operation rows from an OM table into OA transactions, using the same
 * create-temp, copy and update sequence as the other transaction fills. It has a much larger
 * mapping set and twenty-eight special actions that act on the in-memory source DataTable.
 * Receiver name, code and address are read from OMPClients through GetFieldValueFromRelatedTable.
 * Several account IDs are set as constant DataColumn expressions looked up in OA_Accounts or
 * OMPVatTypes. Most account columns go through MakeIDSynchronisation with the same OM_Accounts to
 * OA_Accounts pairing, and these calls differ only in the source column they name.
 */
using System.Data;
using System.Linq;

namespace JaldaDor
{
    public partial class FormCopyOfManager
    {
        /// <summary>
        /// Follows the same stage order and early-false rule as the goods-traffic fill. The shared
        /// mapping and type fields are overwritten here.
        /// </summary>
        private bool Fill_TransactionsFromSupplyTheGoodsOperations(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". " + "73/120");
            string transactionsIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "SAP_SupplyTheGoodsOperationsID", transactionsIDFieldName });
            // The source column "Advance Order ID" feeds OA_TransactionTypesID. The first special
            // action passes the same column name to GenerateTransactionTypesIDForGoodsOperations,
            // so renaming one requires renaming the other.
            _columnMappings.Add(new string[] { "Advance Order ID", "OA_TransactionTypesID" });
            _columnMappings.Add(new string[] { "Amount", "Amount" });
            _columnMappings.Add(new string[] { "Comment", "Comment" });
            _columnMappings.Add(new string[] { "CurrenciesID", "OA_CurrenciesID" });
            _columnMappings.Add(new string[] { "DocumentNumber", "DocumentNumber" });
            _columnMappings.Add(new string[] { "DocumentNumberNumeric", "NumericDocumentNumber" });
            _columnMappings.Add(new string[] { "ExpAccForCommitmentDecreasingForFreeSuppliedGoods", "OA_ExpenseAccountForFreeSupplyID" });
            _columnMappings.Add(new string[] { "Account for Expenses for supplied goods", "OA_ExpenseForWriteOffAccountsID" });
            _columnMappings.Add(new string[] { "Receiver", "Receiver" });
            _columnMappings.Add(new string[] { "ReceiverCode", "ReceiverCode" });
            _columnMappings.Add(new string[] { "ReceiverAddress", "ReceiverAddress" });
            // OMPClientsID appears twice as a source, here for BuyerID and again for ReceiverID,
            // so both targets are paired with the same source column.
            _columnMappings.Add(new string[] { "OMPClientsID", "BuyerID" });
            _columnMappings.Add(new string[] { "DefaultUserName", "Supplier" });
            _columnMappings.Add(new string[] { "DefaultUserAddress", "SupplierAddress" });
            _columnMappings.Add(new string[] { "OMPClientsID", "ReceiverID" });
            // Source names with spaces, such as this one, are also passed verbatim to the matching
            // MakeIDSynchronisation actions and must stay spelled identically in both places.
            _columnMappings.Add(new string[] { "Parent Account for Customer", "OA_ParentForBuyerAccountsID" });
            _columnMappings.Add(new string[] { "PaymentDate", "DueDate" });
            _columnMappings.Add(new string[] { "HasEntries", "HasEntries" });
            _columnMappings.Add(new string[] { "WarehousesID", "OA_CostCentreID" });
            _columnMappings.Add(new string[] { "SAP_SalePriceTypesID", "OA_SalePriceTypesID" });
            _columnMappings.Add(new string[] { "TransactionDate", "DocumentDate" });
            _columnMappings.Add(new string[] { "VAT Account for Pay", "OA_PayableVATAccountsID" });
            _columnMappings.Add(new string[] { "Customer_OMPVatTypesID", "DebitorCreditorVATType" });
            _columnMappings.Add(new string[] { "Supplier_OMPVatTypesID", "OwnerVATType" });
            _columnMappings.Add(new string[] { "SupplierID", "SupplierID" });
            _columnMappings.Add(new string[] { "Memorial", "Memorial" });
            _columnMappings.Add(new string[] { "UsersID", "OA_UsersID" });
            _columnMappings.Add(new string[] { "Excise Account for Pay", "OA_PayableExciseAccountsID" });
            _columnMappings.Add(new string[] { "StatusOrderCustomerID", "OA_StatusID" });
            _columnMappings.Add(new string[] { "RS_WAYBILL_ID", "RS_Waybill_ID" });
            _columnMappings.Add(new string[] { "RS_WAYBILL_NUMBER", "RS_Waybill_Number" });
            _columnMappings.Add(new string[] { "DevenueDepartmentID", "RS_VAT_ID" });
            _columnMappings.Add(new string[] { "Blank serial", "RS_VAT_Number" });
            _columnMappings.Add(new string[] { "Delay", "Delay" });
            // IncomesAccountForSupplyID, IncomeAccountForZeroVATID, IncomeAccountForUntaxedID and
            // ExpenseAccountForFixedAssetWriteOffID are column names that the last four special
            // actions add to or set on the source DataTable.
            _columnMappings.Add(new string[] { "IncomesAccountForSupplyID", "OA_IncomesAccountForSupplyID" });
            _columnMappings.Add(new string[] { "IncomeAccountForZeroVATID", "OA_IncomeAccountForZeroVATID" });
            _columnMappings.Add(new string[] { "ExpenseAccountForFixedAssetWriteOffID", "OA_ExpenseAccountForFixedAssetWriteOffID" });
            _columnMappings.Add(new string[] { "IncomeAccountForUntaxedID", "OA_IncomeAccountForUntaxedID" });
            _columnMappings.Add(new string[] { "TransactionsID", "OM_Table_ID_Field_TransactionsID" });

            // As in the goods-traffic fill, only Amount is typed, as decimal.
            _columnTypes.Clear();
            _columnTypes.Add("Amount", typeof(decimal));

            // Actions are handed to CopyTableOM2OA in this list order. The four account-ID actions
            // at the end are the ones that add the source columns named in the last account
            // mappings.
            var specialActions = new System.Collections.Generic.List<SpecialActions>();
            specialActions.Add(SpecialActionsForTransactionTypesIDForSupplyTheGoodsOperations);
            specialActions.Add(SpecialActionsForCurrenciesID);
            specialActions.Add(SpecialActionsForExpAccForCommitmentDecreasingForFreeSuppliedGoods);
            specialActions.Add(SpecialActionsForAccountForExpensesForSuppliedGoods);
            specialActions.Add(SpecialActionsForSupplyTheGoodsOperationsReceiver);
            specialActions.Add(SpecialActionsForSupplyTheGoodsOperationsReceiverCode);
            specialActions.Add(SpecialActionsForSupplyTheGoodsOperationsReceiverAddress);
            specialActions.Add(SpecialActionsForDefaultUserName);
            specialActions.Add(SpecialActionsForDefaultUserAddress);
            specialActions.Add(SpecialActionsForDebitorCreditorIDFromOMPClients);
            specialActions.Add(SpecialActionsForParentAccountForCustomer);
            specialActions.Add(SpecialActionsForCostCentreIDFromWarehousesID);
            specialActions.Add(SpecialActionsForSalePriceTypesID);
            specialActions.Add(SpecialActionsForHasEntries);
            specialActions.Add(SpecialActionsForVATAccountForPay);
            specialActions.Add(SpecialActionsForCustomer_OMPVatTypesID);
            specialActions.Add(SpecialActionsForSupplier_OMPVatTypesID);
            specialActions.Add(SpecialActionsForSupplierID);
            specialActions.Add(SpecialActionsForUsersID);
            specialActions.Add(SpecialActionsForExciseAccountForPay);
            specialActions.Add(SpecialActionsForStatusOrderCustomerID);
            specialActions.Add(SpecialActionsForRSWAYBILLs);
            specialActions.Add(SpecialActionsForRSVATs);
            specialActions.Add(SpecialActionsForTransactionDelay);
            specialActions.Add(SpecialActionsForIncomesAccountForSupplyID);
            specialActions.Add(SpecialActionsForIncomeAccountForZeroVATID);
            specialActions.Add(SpecialActionsForIncomeAccountForUntaxedID);
            specialActions.Add(SpecialActionsForExpenseAccountForFixedAssetWriteOffID);

            // Skips index 0 so the key column is left out of the temp-table definition, and the
            // following AddOMTableIDField2OATable call adds it.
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
            // Every target column except OM_Table_ID_Field_TransactionsID is updated, including
            // both BuyerID and ReceiverID.
            oaFieldsForUpdate.AddRange(_columnMappings.Where(item => item[1] != "OM_Table_ID_Field_TransactionsID").Select(item => item[1]).ToList());

            if (!UpdateOATable(oaTableName, "OA_Transactions_Temp", oaFieldsForUpdate, "OM_Table_ID_Field_TransactionsID", "OM_Table_ID_Field_TransactionsID", true))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Precondition: omSourceTable must not already contain this column, since
        /// DataColumnCollection.Add throws on a duplicate name. The supply and write-off fills both
        /// register this action.
        /// </summary>
        private void SpecialActionsForExpenseAccountForFixedAssetWriteOffID(System.Data.DataTable omSourceTable)
        {
            omSourceTable.Columns.Add("ExpenseAccountForFixedAssetWriteOffID", typeof(int));

            System.Data.DataTable tempDataTable = new System.Data.DataTable();
            // Only the first matching row is used if more than one OA_Accounts row has Account
            // N'8290'.
            GetOATable(tempDataTable, "OA_Accounts", "Account = N'8290'");

            if (tempDataTable.Rows.Count > 0)
            {
                // The account ID becomes a constant expression: if the ID is 57, Expression is
                // "57" and every row reads 57. If no row matched, the column keeps no expression
                // and its values stay DBNull.
                omSourceTable.Columns["ExpenseAccountForFixedAssetWriteOffID"].Expression = tempDataTable.Rows[0]["OA_AccountsID"].ToString();
            }
        }

        private void SpecialActionsForIncomeAccountForZeroVATID(System.Data.DataTable omSourceTable)
        {
            // Unlike the two sibling actions, this one checks for an existing column first. If the
            // column exists, setting its Expression turns it into a computed column and replaces
            // any stored values; otherwise a new int column is added with that expression.
            if (DataTableColumnExist(omSourceTable, "IncomeAccountForZeroVATID"))
            {
                // Both branches use the AccountsID of VAT type 3 from OMPVatTypes.
                omSourceTable.Columns["IncomeAccountForZeroVATID"].Expression = GetAccountsIDFromByVatType(3);
            }
            else
            {
                omSourceTable.Columns.Add("IncomeAccountForZeroVATID", typeof(int), GetAccountsIDFromByVatType(3));
            }
        }

        private void SpecialActionsForIncomesAccountForSupplyID(System.Data.DataTable omSourceTable)
        {
            // Uses the AccountsID of VAT type 1. Columns.Add throws if the column already exists,
            // because there is no existence check here.
            omSourceTable.Columns.Add("IncomesAccountForSupplyID", typeof(int), GetAccountsIDFromByVatType(1));
        }

        /// <summary>
        /// Reads OMPVatTypes filtered by ID and returns that row's AccountsID as text, for use as a
        /// DataColumn expression. It returns an empty string when no row matches. The ID is
        /// concatenated into the filter, so 3 gives "OMPVatTypesID = 3".
        /// </summary>
        private string GetAccountsIDFromByVatType(int vatTypeID)
        {
            System.Data.DataTable tempDataTable = new System.Data.DataTable();
            GetOMTable(tempDataTable, "OMPVatTypes", "OMPVatTypesID = " + vatTypeID);
            string result = "";
            if (tempDataTable.Rows.Count > 0)
            {
                result = tempDataTable.Rows[0]["AccountsID"].ToString();
            }
            return result;
        }

        private void SpecialActionsForSupplyTheGoodsOperationsReceiverAddress(System.Data.DataTable omSourceTable)
        {
            // Both lookups must run before the fallback loop, because the loop reads
            // ReceiverLegalAddress. ReceiverLegalAddress is not among the mappings.
            GetFieldValueFromRelatedTable(omSourceTable, "ReceiverAddress", "OMPClients", "SAP_SupplyTheGoodsOperationsID", "OMPClientsID", "OMPClientsID", "Street");
            GetFieldValueFromRelatedTable(omSourceTable, "ReceiverLegalAddress", "OMPClients", "SAP_SupplyTheGoodsOperationsID", "OMPClientsID", "OMPClientsID", "LegalAddress");

            // The filter catches both DBNull and empty strings. For example, a row whose client
            // has an empty Street and a LegalAddress "X" ends with ReceiverAddress "X", while a
            // row with a non-empty Street keeps it. A row whose legal address is also null is left
            // null.
            foreach (System.Data.DataRow emptyReceiverAddressItem in omSourceTable.Select("ReceiverAddress IS NULL OR ReceiverAddress = ''"))
            {
                emptyReceiverAddressItem["ReceiverAddress"] = emptyReceiverAddressItem["ReceiverLegalAddress"];
            }
        }

        /// <summary>
        /// Precondition: OMPClientsParameters must hold at least one row, because Rows[0] is read
        /// directly, and only that first row's OMPClientsID is used. The method returns the named
        /// field of that client, or an empty string when OMPClients has no such ID.
        /// </summary>
        private string GetDefaultClientInfo(string fieldName)
        {
            System.Data.DataTable tempDataTable = new System.Data.DataTable();
            GetOMTable(tempDataTable, "OMPClientsParameters");
            string ompClientsID = tempDataTable.Rows[0]["OMPClientsID"].ToString();

            System.Data.DataTable ompClientsDataTable = new System.Data.DataTable();
            GetOMTable(ompClientsDataTable, "OMPClients");
            // The whole OMPClients table is loaded and filtered in memory. The ID is placed
            // unquoted in the filter, so it has to be numeric text, and the same Select runs again
            // to read the row.
            if (ompClientsDataTable.Select("OMPClientsID = " + ompClientsID).Count() > 0)
            {
                return ompClientsDataTable.Select("OMPClientsID = " + ompClientsID)[0][fieldName].ToString();
            }
            
            return "";
        }

        private void SpecialActionsForSupplyTheGoodsOperationsReceiverCode(System.Data.DataTable omSourceTable)
        {
            // Uses the same client lookup as the address action, taking the Code field.
            GetFieldValueFromRelatedTable(omSourceTable, "ReceiverCode", "OMPClients", "SAP_SupplyTheGoodsOperationsID", "OMPClientsID", "OMPClientsID", "Code");
        }

        private void SpecialActionsForSupplyTheGoodsOperationsReceiver(System.Data.DataTable omSourceTable)
        {
            // Uses the same client lookup, taking the Name field into Receiver.
            GetFieldValueFromRelatedTable(omSourceTable, "Receiver", "OMPClients", "SAP_SupplyTheGoodsOperationsID", "OMPClientsID", "OMPClientsID", "Name");
        }

        private void SpecialActionsForStatusOrderCustomerID(System.Data.DataTable omSourceTable)
        {
            // The same column name, StatusOrderCustomerID, is both the ID column of
            // StatusOrderCustomer and the source-table column argument.
            MakeIDSynchronisation("StatusOrderCustomer", "OA_Status", "StatusOrderCustomerID", "OA_StatusID", omSourceTable, "StatusOrderCustomerID");
        }

        private void SpecialActionsForExciseAccountForPay(System.Data.DataTable omSourceTable)
        {
            // This action and the three after it, plus the free-supply one, call
            // MakeIDSynchronisation with identical table and ID arguments. They differ only in the
            // last argument, which must match a source column name in the mappings exactly, spaces
            // included.
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable, "Excise Account for Pay");
        }

        private void SpecialActionsForVATAccountForPay(System.Data.DataTable omSourceTable)
        {
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable, "VAT Account for Pay");
        }

        private void SpecialActionsForParentAccountForCustomer(System.Data.DataTable omSourceTable)
        {
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable, "Parent Account for Customer");
        }

        private void SpecialActionsForAccountForExpensesForSuppliedGoods(System.Data.DataTable omSourceTable)
        {
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable, "Account for Expenses for supplied goods");
        }

        private void SpecialActionsForExpAccForCommitmentDecreasingForFreeSuppliedGoods(System.Data.DataTable omSourceTable)
        {
            MakeIDSynchronisation("OM_Accounts", "OA_Accounts", "AccountsID", "OA_AccountsID", omSourceTable, "ExpAccForCommitmentDecreasingForFreeSuppliedGoods");
        }

        private void SpecialActionsForTransactionTypesIDForSupplyTheGoodsOperations(System.Data.DataTable omSourceTable)
        {
            // Passes the "Advance Order ID" column name and two fixed GUID strings. Unlike the
            // other two fills, it uses GenerateTransactionTypesIDForGoodsOperations.
            GenerateTransactionTypesIDForGoodsOperations(omSourceTable, "Advance Order ID", "7C1CFD45-8B15-4D7B-9752-4B11CE5CA7B3", "51FB3A8D-1B84-4668-B7F9-1F69D269E9B6");
        }
    }
}
