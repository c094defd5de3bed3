/*
 * Holds three version upgrade steps of the partial DatabaseUpgrader class and a back-fill routine.
 * The back-fill links transactions of one transaction type, and their managerial entries, to
 * matching accounting entries. Every direct query or command here passes both the compact (Ce) and
 * the regular connection and transaction objects from ActiveDatabase, so the work runs inside
 * whatever transaction is open there. The upgrade methods run their steps in order and return
 * false at the first checked helper that reports failure, so later steps don't run. Several calls
 * reuse a GUID or name given to an earlier call in the same method, which ties them to that order.
 */
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using System.ServiceProcess;

using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;
using VELVETRO;
using System.Data.SqlServerCe;
using System.Data.OleDb;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// Back-fills link columns for transactions of the type whose row has the GUID below, in
        /// three passes. Each pass reads candidate pairs into a DataTable and then issues one
        /// UPDATE per row. Only targets whose link column is still NULL are selected, so running it
        /// again leaves linked rows alone. If several entries match one target, each gets its own
        /// UPDATE and the row processed last decides the stored value.
        /// </summary>
        private void SetEntriesIDToOA_TransactionsAndOA_ManagerialEntries()
        {
            MyORIS_Interface.SetStatusBarLabel("Set OA_EntriesID for manufacturing executrion");

            // Looks up the numeric ID of the transaction type by its GUID. That ID is concatenated
            // straight into the three SELECT statements below.
            string OA_TransactionTypesID = MyDORVOTRO_Tools.GetValue("[OA_TransactionTypesID]",
                                                                 "[OA_TransactionTypes]",
                                                                 "[GUID]='B5D522B1-79EE-432C-BAB3-FA42A677128E'",
                                                                 ActiveDatabase.DBCeConnection,
                                                                 ActiveDatabase.DBConnection,
                                                                 ActiveDatabase.CommandTimeout,
                                                                 ActiveDatabase.oCeTrans,
                                                                 ActiveDatabase.oTrans);
            // An empty result means no type row was found, so there is nothing to link and the
            // method ends without touching any table.
            if (OA_TransactionTypesID == "")
            {
                return;
            }

            DataTable MyDataTable = new DataTable();

            // Pass one pairs each transaction of this type that has no product entry yet with each
            // of its entries whose account carries the same item as the transaction. The WHERE
            // equality between [T] and [A] columns drops the rows the right joins fill with NULLs,
            // so only matched pairs come back. Example: transaction 10 with item 5 has entries 100
            // (account item 7) and 101 (account item 5); this yields one row, for entry 101.
            MyDORVOTRO_Tools.FillDataTableFromDatabase(@"SELECT [T].[OA_TransactionsID],[T].[OA_ItemsID] AS [OA_ItemsIDProduct],[T].[OA_EntriesIDProduct] AS [OA_EntriesIDProduct],[E].[OA_EntriesID],[A].[OA_ItemsID] AS [EntryOA_ItemsID] FROM [OA_Accounts] AS [A] RIGHT JOIN  ([OA_Transactions] AS [T] RIGHT JOIN [OA_Entries] AS [E] ON [T].[OA_TransactionsID]  = [E].[OA_TransactionsID]) ON [A].[OA_AccountsID]= [E].[OA_AccountsID] WHERE [T].[OA_TransactionTypesID]= " + OA_TransactionTypesID + "AND [T].[OA_ItemsID]=[A].[OA_ItemsID] AND [T].[OA_EntriesIDProduct] IS NULL",
                                                            MyDataTable,
                                                            ActiveDatabase.DBCeConnection, 
                                                            ActiveDatabase.DBConnection,
                                                            ActiveDatabase.ConnectionTimeout,
                                                            ActiveDatabase.oCeTrans,
                                                            ActiveDatabase.oTrans);
            foreach (DataRow T in MyDataTable.Rows)
            {
                // Stores the matched entry on the transaction. In the example this runs SET
                // [OA_EntriesIDProduct]=101 WHERE [OA_TransactionsID]=10.
                MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Transactions] SET [OA_EntriesIDProduct]=" + T["OA_EntriesID"].ToString() + " WHERE [OA_TransactionsID]=" + T["OA_TransactionsID"].ToString(),
                                            ActiveDatabase.DBCeConnection,
                                            ActiveDatabase.DBConnection,
                                            ActiveDatabase.CommandTimeout,
                                            false,
                                            ActiveDatabase.oCeTrans,
                                            ActiveDatabase.oTrans);
            }

            // A fresh table is used so the columns and rows of the previous query don't mix with
            // the next result set.
            MyDataTable = null;
            MyDataTable = new DataTable();
            // Pass two links each still-unlinked managerial entry of this transaction type to an
            // entry of the same transaction that is booked on the same account ID.
            MyDORVOTRO_Tools.FillDataTableFromDatabase(@"SELECT  [M].[OA_ManagerialEntriesID] AS [OA_ManagerialEntriesID],[M].[OA_AccountsID] AS [OA_AccountsIDMaterial],[M].[OA_EntriesID] AS [OA_EntriesIDMaterial],[E].[OA_EntriesID],[E].[OA_AccountsID]  AS [OA_AccountsIDEntry] FROM  [OA_Entries] AS [E] RIGHT JOIN [OA_ManagerialEntries] AS [M] ON [E].[OA_TransactionsID]  = [M].[OA_TransactionsID]   WHERE  [M].[OA_TransactionsID] IN (SELECT [OA_TransactionsID] FROM [OA_Transactions] WHERE [OA_TransactionTypesID]  = " + OA_TransactionTypesID + ") AND [M].[OA_AccountsID]=[E].[OA_AccountsID] AND [M].[OA_EntriesID] IS NULL",
                                                             MyDataTable,
                                                             ActiveDatabase.DBCeConnection,
                                                             ActiveDatabase.DBConnection,
                                                             ActiveDatabase.ConnectionTimeout,
                                                             ActiveDatabase.oCeTrans,
                                                             ActiveDatabase.oTrans);
            foreach (DataRow T in MyDataTable.Rows)
            {
                // Each row is updated by its primary key, through the same transaction objects
                // that the reads used.
                MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_ManagerialEntries] SET [OA_EntriesID]=" + T["OA_EntriesID"].ToString() + " WHERE [OA_ManagerialEntriesID]=" + T["OA_ManagerialEntriesID"].ToString(),
                                            ActiveDatabase.DBCeConnection,
                                            ActiveDatabase.DBConnection,
                                            ActiveDatabase.CommandTimeout,
                                            false,
                                            ActiveDatabase.oCeTrans,
                                            ActiveDatabase.oTrans);
            }

            MyDataTable = null;
            MyDataTable = new DataTable();
            // Pass three matches on item instead, reading the item through the entry's account.
            // This SELECT runs after pass two's updates and requires [M].[OA_EntriesID] IS NULL,
            // so a managerial entry already linked by account is skipped here. Account matches
            // therefore take precedence over item matches, and swapping the passes would reverse
            // that.
            MyDORVOTRO_Tools.FillDataTableFromDatabase(@"SELECT [M].[OA_ManagerialEntriesID] AS [OA_ManagerialEntriesID],[M].[OA_ItemsID] AS [OA_ItemsIDMaterial],[M].[OA_EntriesID] AS [OA_EntriesIDMaterial],[E].[OA_EntriesID],[A].[OA_ItemsID] AS [EntryOA_ItemsID] FROM [OA_Accounts] AS [A] RIGHT JOIN  ([OA_Entries] AS [E] RIGHT JOIN  [OA_ManagerialEntries] AS [M]ON [E].[OA_TransactionsID]  = [M].[OA_TransactionsID]) ON [A].[OA_AccountsID]= [E].[OA_AccountsID] WHERE [M].[OA_TransactionsID] IN  (SELECT [OA_TransactionsID] FROM [OA_Transactions] WHERE [OA_TransactionTypesID]=" + OA_TransactionTypesID + ") AND [M].[OA_ItemsID]=[A].[OA_ItemsID] AND [M].[OA_EntriesID] IS NULL",
                                                            MyDataTable,
                                                            ActiveDatabase.DBCeConnection,
                                                            ActiveDatabase.DBConnection,
                                                            ActiveDatabase.ConnectionTimeout,
                                                            ActiveDatabase.oCeTrans,
                                                            ActiveDatabase.oTrans);
            foreach (DataRow T in MyDataTable.Rows)
            {
                // Same UPDATE shape as pass two; only the way the entry was found differs.
                MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_ManagerialEntries] SET [OA_EntriesID]=" + T["OA_EntriesID"].ToString() + " WHERE [OA_ManagerialEntriesID]=" + T["OA_ManagerialEntriesID"].ToString(),
                                            ActiveDatabase.DBCeConnection,
                                            ActiveDatabase.DBConnection,
                                            ActiveDatabase.CommandTimeout,
                                            false,
                                            ActiveDatabase.oCeTrans,
                                            ActiveDatabase.oTrans);
            }
            MyDataTable = null;
        }

        /// <summary>
        /// Upgrade step to 7.0.0.7653. It adds inventory-related columns, redoes an audit index and
        /// column, and installs views, a transaction type, tasks, option keys, a view field, grid
        /// styles and macros. Any checked step that fails makes it return false at once. The audit
        /// index and column block is the exception: its outcome never stops the method.
        /// </summary>
        private bool UpgradeTo_7_0_0_7653()
        {
            // Five columns go on OA_Transactions: three int IDs, a numeric(38, 8) rate and an
            // nvarchar(50). All pass the same trailing flags, and a false from any of them aborts
            // before the later columns are touched.
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_NonOperatingProfitAccountID", "int", "true", "", true, false))
            {
                return false;
            }
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_ProfitTaxPayableAccountID", "int", "true", "", true, false))
            {
                return false;
            }
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "ProfitTaxRate", "numeric(38, 8)", "true", "", true, false))
            {
                return false;
            }
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_CorrespondentExpenseAccountID", "int", "true", "", true, false))
            {
                return false;
            }
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OrderNumber", "nvarchar(50)", "true", "", true, false))
            {
                return false;
            }
            // Six columns go on OA_ManagerialEntries: four numeric(38, 8) quantities and two int
            // IDs, with the same flags as above.
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "StockBalance", "numeric(38, 8)", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "OA_StockUnitsIDStockBalance", "int", "true", "", true, false))
            {
                return false;
            }
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "Excess", "numeric(38, 8)", "true", "", true, false))
            {
                return false;
            }
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "Shortage", "numeric(38, 8)", "true", "", true, false))
            {
                return false;
            }
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "OA_DebitorCreditorID", "int", "true", "", true, false))
            {
                return false;
            }
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "ActualStockBalance", "numeric(38, 8)", "true", "", true, false))
            {
                return false;
            }
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "BalanceStockInActualUnit", "numeric(38, 8)", "true", "", true, false))
            {
                return false;
            }
            // If the audit index call fails, its error is cleared and the method goes on, so this
            // call never stops the upgrade.
            if (!Upgrade_AddRemoveIndexes("OA_EntriesAudit", "IndxOA_EntriesAuditOA_TransactionsID", "OA_TransactionsID", false, false))
            {
                ActiveDatabase.ErrorClear();
            }
            // The OA_TransactionsID field call first runs with false in the sixth position, where
            // every other field call here passes true. Only if it succeeds are the field call
            // repeated with true and the index call repeated with its last flag true. Neither
            // inner result is checked.
            if (Upgrade_AddRemoveTableFields("OA_EntriesAudit", "OA_TransactionsID", "int", "true", "", false, false))
            {
                Upgrade_AddRemoveTableFields("OA_EntriesAudit", "OA_TransactionsID", "int", "true", "", true, false);
                Upgrade_AddRemoveIndexes("OA_EntriesAudit", "IndxOA_EntriesAuditOA_TransactionsID", "OA_TransactionsID", false, true);
            }
            // Clears any error this block left on ActiveDatabase, whether or not the inner calls
            // ran.
            ActiveDatabase.ErrorClear();

            // Both inventory views are added or updated before the transaction type and task that
            // follow.
            if (!AddUpdateView("ViewOA_InventoryOperations", true))
            {
                return false;
            }
            if (!AddUpdateView("ViewOA_InventoryOperationItems", true))
            {
                return false;
            }
            // Registers the transaction type by GUID. The next task call, and one of the tasks at
            // the end, pass this same GUID, so this call comes before them.
            if (!Upgrade_OA_TransactionTypes("0E534767-98E6-452E-A872-406F2114FE0A"))
            {
                return false;
            }
            if (!Upgrade_Task("0E534767-98E6-452E-A872-406F2114FE0A", "22113f15-5366-4abf-968a-27240d18b7e4", "", false))
            {
                return false;
            }

            // The section is created before any key is added to it; its return value is not
            // checked, nor are those of the key calls.
            AddOA_SystemOptionsSection("Inventory operations");
            // DatabaseType "2" gets every key with an empty quoted value. Any other type gets
            // preset quoted codes and a rate of '15'. Both branches add the same twelve key names,
            // and the fixed asset write-off key name ends with a space in both, so lookups must
            // use it exactly.
            if (ActiveDatabase.DatabaseType == "2")
            {
                AddOA_SystemOptionsKeyName("Inventory operations", "Non-operating profit account", "''");
                AddOA_SystemOptionsKeyName("Inventory operations", "Responsible person parent account", "''");
                AddOA_SystemOptionsKeyName("Inventory operations", "Incomes account for supply", "''");
                AddOA_SystemOptionsKeyName("Inventory operations", "Incomes account for zero VAT supply", "''");
                AddOA_SystemOptionsKeyName("Inventory operations", "Incomes account for untaxed supply", "''");
                AddOA_SystemOptionsKeyName("Inventory operations", "Expense account for item write off", "''");
                AddOA_SystemOptionsKeyName("Inventory operations", "Expense account for fixed asset write off ", "''");
                AddOA_SystemOptionsKeyName("Inventory operations", "Payable VAT account", "''");
                AddOA_SystemOptionsKeyName("Inventory operations", "Payable excise account", "''");
                AddOA_SystemOptionsKeyName("Inventory operations", "VAT correspondent expense account", "''");
                AddOA_SystemOptionsKeyName("Inventory operations", "Profit tax payable account", "''");
                AddOA_SystemOptionsKeyName("Inventory operations", "Profit tax rate", "''");
            }
            else
            {
                AddOA_SystemOptionsKeyName("Inventory operations", "Non-operating profit account", "'8130'");
                AddOA_SystemOptionsKeyName("Inventory operations", "Responsible person parent account", "'1430'");
                AddOA_SystemOptionsKeyName("Inventory operations", "Incomes account for supply", "'8130'");
                AddOA_SystemOptionsKeyName("Inventory operations", "Incomes account for zero VAT supply", "'8130'");
                AddOA_SystemOptionsKeyName("Inventory operations", "Incomes account for untaxed supply", "'8130'");
                AddOA_SystemOptionsKeyName("Inventory operations", "Expense account for item write off", "'7210'");
                AddOA_SystemOptionsKeyName("Inventory operations", "Expense account for fixed asset write off ", "'8290'");
                AddOA_SystemOptionsKeyName("Inventory operations", "Payable VAT account", "'3330'");
                AddOA_SystemOptionsKeyName("Inventory operations", "Payable excise account", "'3350'");
                AddOA_SystemOptionsKeyName("Inventory operations", "VAT correspondent expense account", "'8290'");
                AddOA_SystemOptionsKeyName("Inventory operations", "Profit tax payable account", "'3310'");
                AddOA_SystemOptionsKeyName("Inventory operations", "Profit tax rate", "'15'");
            }
            // The same view field call runs twice, differing only in the third-to-last flag
            // (false, then true); both results are checked.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItems", "", "Item type", "ItemType", "d98aec4f-0946-4d12-9f16-253f7d56f149", false, false, false, false, "", "", "",
                                        "", false, "", 0, false, false, false, "-1"))
            {
                return false;
            }
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItems", "", "Item type", "ItemType", "d98aec4f-0946-4d12-9f16-253f7d56f149", false, false, false, false, "", "", "",
                                        "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            // Grid styles for three inventory and turnover forms, all taken from StyleDorvotro.
            if (!Upgrade_Style("FormInventoryOperations", "StyleDorvotro", StyleTypeENUM.GridStyle))
            {
                return false;
            }
            if (!Upgrade_Style("FormInventoryOperationUpdate/InventoryOperation", "StyleDorvotro", StyleTypeENUM.GridStyle))
            {
                return false;
            }
            if (!Upgrade_Style("FormItemsTurnover", "StyleDorvotro", StyleTypeENUM.GridStyle))
            {
                return false;
            }
            // Each macro is refreshed by its own call with empty second and third arguments,
            // except the supply VAT one further down, whose second argument names another macro.
            if (!Upgrade_Macro("FormItems_PrintButtonBarCode", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("RecoverProfitAndLossBalances", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("RecoverIncomeAndExpencesBalances", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("WriteOffAllItems", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormTransferOperationsByPrice_PrintOrder", "", "", false))
            {
                return false;
            }
            // Task calls take two GUIDs, an optional third string and a flag; a false result stops
            // the upgrade like the macro calls.
            if (!Upgrade_Task("0adb8bf1-7c64-4a8c-84d7-e34b2b5b03bb", "0e1cc4f7-6825-4913-aef4-5d600cac9ba0", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormSalaryResults_HandSalary", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("Salary_EmployeeStatement", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormSalaryResults_PremiumReport", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormSalaryResults_AccruedReport", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("RecoverDebitor", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("RecoverCreditor", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormSupplyOperations_VATBulkDownload", "FormSupplyOperations_DownloadOwnVAT", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormInventoryOperations_InventoryReport", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormInventoryOperations_InventoryReport_Quantuty", "", "", false))
            {
                return false;
            }
            // Of the last three task calls, the second passes the transaction type GUID registered
            // earlier as its third argument. The third passes the second's task GUID as its second
            // argument, so these keep this order.
            if (!Upgrade_Task("4f899ef5-e679-492a-ae3b-a258e5b13a0b", "940a8d7f-5f9b-4f87-85d5-9f43627c3f61", "", false))
            {
                return false;
            }
            if (!Upgrade_Task("bb271a67-3190-4389-8f07-bc1c9afa9590", "", "0E534767-98E6-452E-A872-406F2114FE0A", false))
            {
                return false;
            }
            if (!Upgrade_Task("65af96fc-061f-4491-800f-45b9ed899dc6", "bb271a67-3190-4389-8f07-bc1c9afa9590", "", false))
            {
                return false;
            }
            // Reached only when every checked step returned true.
            return true;
        }

        /// <summary>
        /// Upgrade step to 7.0.0.7544. It creates OA_TransactionUpdateDisable with GUID, department
        /// and user columns and two foreign keys, and adds a parameter flag. It also adds a
        /// transaction type field to three account statement views, styles, macros, a salary AO
        /// column with its view field and result row, an insurance salary account if absent, and
        /// tasks. The first checked call that fails returns false.
        /// </summary>
        private bool UpgradeTo_7_0_0_7544()
        {
            // The table has to exist before its fields, and the ID fields before the two
            // references that point OA_DepartmentsID and OA_UsersID at their tables.
            if (!Upgrade_AddRemoveTables("OA_TransactionUpdateDisable", true, false, true))
            {
                return false;
            }
            if (!Upgrade_AddRemoveTableFields("OA_TransactionUpdateDisable", "GUID", "nvarchar(40)", "true", "''", true, false))
            {
                return false;
            }
            if (!Upgrade_AddRemoveTableFields("OA_TransactionUpdateDisable", "OA_DepartmentsID", "int", "true", "", true, false))
            {
                return false;
            }
            if (!Upgrade_AddRemoveTableFields("OA_TransactionUpdateDisable", "OA_UsersID", "int", "true", "", true, false))
            {
                return false;
            }
            if (!Upgrade_AddRemoveReference("OA_TransactionUpdateDisable", "FK_OA_TransactionUpdateDisable_OA_Departments", "OA_DepartmentsID", "OA_Departments", true))
            {
                return false;
            }
            if (!Upgrade_AddRemoveReference("OA_TransactionUpdateDisable", "FK_OA_TransactionUpdateDisable_OA_Users", "OA_UsersID", "OA_Users", true))
            {
                return false;
            }
            // A bit column on OA_Parameters, added with the same flags as the other field calls.
            if (!Upgrade_AddRemoveTableFields("OA_Parameters", "ComboButtonListEnableItemCodeContecstSearch", "bit", "true", "", true, false))
            {
                return false;
            }

            // The three account statement views get the same field, bound to OA_TransactionTypes
            // by Name; only the view name and field GUID differ between the calls.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatement", "", "Transaction type", "OA_TransactionTypesID", "1975341e-20f0-4a58-b979-8492bdf8e1d3", false, false, false, false, 
                                        "Name", "OA_TransactionTypes", "", "", false, "TransactionTypesID", 0, true, false, true, "-1"))
            {
                return false;
            }
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailed", "", "Transaction type", "OA_TransactionTypesID", "22cf379c-c0f7-4106-99a5-f26f88432ae3", false, false, false, false, 
                                        "Name", "OA_TransactionTypes", "", "", false, "TransactionTypesID", 0, true, false, true, "-1"))
            {
                return false;
            }
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailedStock", "", "Transaction type", "OA_TransactionTypesID", "c4ff7b08-32bd-48e7-ba9e-3d2839ddd12d", false, false, false, false, 
                                        "Name", "OA_TransactionTypes", "", "", false, "TransactionTypesID", 0, true, false, true, "-1"))
            {
                return false;
            }

            // Rebuilds the descriptions of two of the three views after their fields changed. The
            // return values are ignored, so these calls never stop the upgrade.
            RebuildViewDescription("ViewOA_AccountStatementDetailed", true);
            RebuildViewDescription("ViewOA_AccountStatementDetailedStock", true);

            if (!Upgrade_Style("FormAccountStatement", "StyleDorvotro", StyleTypeENUM.GridStyle))
            {
                return false;
            }
            if (!Upgrade_Style("FormAccountStatementDetailed", "StyleDorvotro", StyleTypeENUM.GridStyle))
            {
                return false;
            }
            if (!Upgrade_Style("FormFixedAssetsStatement", "StyleDorvotro", StyleTypeENUM.GridStyle))
            {
                return false;
            }
            if (!Upgrade_Style("FormFixedAssetsStatementDetailed", "StyleDorvotro", StyleTypeENUM.GridStyle))
            {
                return false;
            }
            if (!Upgrade_Style("FormPermissions/AccTransUpdate", "StyleDorvotro", StyleTypeENUM.GridStyle))
            {
                return false;
            }

            // Fixed asset macros are refreshed one per call; any failure ends the step.
            if (!Upgrade_Macro("FormFixedAssets_Capitalization", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormFixedAssets_Completion", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormFixedAssets_CheckBalances", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormFixedAssets_BatchUpdate", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormFixedAssets_AccrueOfDepreciation", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormFixedAssets_Revaluation", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("SalaryAccruedEntries", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("SalaryAccruedReport", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("PensionDeclarationSimple_Sakaso", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("PensionDeclarationDetailed_Sakaso", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("ImportDebitorCreditorStartBalances", "", "", false))
            {
                return false;
            }
            // The AO column is added to the table before the view field that shows it.
            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "AO", "numeric(38, 8)", "true", "", true, false))
            {
                return false;
            }
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "AO", "AO", "07b94f51-9e43-4eb4-9b8d-037cd1a7cfe7", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            // Registers AO among the salary result fields with print order 23. This INSERT has no
            // existence check and its outcome isn't read, so running the step again adds another
            // row.
            MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint,PrintSequenceNumber) VALUES (N'AO',N'დარიცხული დაზღვევა','True',23)",
                                        ActiveDatabase.DBCeConnection,
                                        ActiveDatabase.DBConnection,
                                        ActiveDatabase.CommandTimeout,
                                        false,
                                        ActiveDatabase.oCeTrans,
                                        ActiveDatabase.oTrans);

            // The English name serves as the lookup key and, for language "1", also as the
            // description.
            string AccountName = "Insurance expence";
            string OA_SalaryAccountsID = MyDORVOTRO_Tools.GetValue("OA_SalaryAccountsID", 
                                                                "OA_SalaryAccounts", 
                                                                "Name=N'" + AccountName + "'",
                                                                ActiveDatabase.DBCeConnection,
                                                                ActiveDatabase.DBConnection, 
                                                                ActiveDatabase.CommandTimeout, 
                                                                ActiveDatabase.oCeTrans, 
                                                                ActiveDatabase.oTrans);
            // The account is inserted only when GetIntValue gives 0 for the looked-up ID, so an
            // existing account with this name is kept as it is.
            if (MyDORVOTRO_Tools.GetIntValue(OA_SalaryAccountsID) == 0)
            {
                string AccountDescription = "დაზღვევის ხარჯის ანგარიში";
                // Language "1" uses the English name and "2" a fixed Russian text; any other value
                // keeps the default description set above.
                switch (ActiveDatabase.DatabaseLanguage)
                {
                    case "1":
                        AccountDescription = AccountName;
                        break;
                    case "2":
                        AccountDescription = "Страховые расходы";
                        break;
                }
                // Inserted as a default account that creates no sub-accounts, with the name and
                // description spliced into the statement as N'' literals.
                MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccounts] (Name,Description,CreateSubAccounts,IsDefault) VALUES (N'" + AccountName + "',N'" + AccountDescription + "','False','True')",
                                            ActiveDatabase.DBCeConnection,
                                            ActiveDatabase.DBConnection,
                                            ActiveDatabase.CommandTimeout,
                                            false,
                                            ActiveDatabase.oCeTrans,
                                            ActiveDatabase.oTrans);
            }
            // The next macro call passes this call's macro name as its second argument, so the two
            // stay in this order.
            if (!Upgrade_Macro("FormSupplyOperations_VATUploadForSelectedRecords", "FormSupplyOperations_UploadVAT", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormSupplyOperations_VATBulkUpload", "FormSupplyOperations_VATUploadForSelectedRecords", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("ImportWSFromLiberty", "ImportXMLFromLiberty", "", false))
            {
                return false;
            }
            // The BasisBankStatement macro is refreshed before the import macro that names it in
            // its third argument.
            if (!Upgrade_Macro("BasisBankStatement", "LibertyStatement", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("ImportWSBasisBank", "", "BasisBankStatement", false))
            {
                return false;
            }
            if (!Upgrade_Style("FormSalaryResults", "StyleDorvotro", StyleTypeENUM.GridStyle))
            {
                return false;
            }
            if (!Upgrade_Style("FormSalaryResultsArchive", "StyleDorvotro", StyleTypeENUM.GridStyle))
            {
                return false;
            }
            if (!Upgrade_Macro("FormTrialBalance_ToolBoxButtonBalances", "", "", false))
            {
                return false;
            }
            // RecoverDebitor and RecoverCreditor are refreshed here with the same arguments as in
            // the 7653 step.
            if (!Upgrade_Macro("RecoverDebitor", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("RecoverCreditor", "", "", false))
            {
                return false;
            }
            // The second task call passes the first call's task GUID as its second argument.
            if (!Upgrade_Task("0aa44c21-48f4-4c1e-9e9b-d99e41419dc7", "b3556958-91e8-42c2-8b81-02e7f701d534", "", false))
            {
                return false;
            }
            if (!Upgrade_Task("47b5d5d2-a1d8-4e41-807b-a7f1e336540f", "0aa44c21-48f4-4c1e-9e9b-d99e41419dc7", "", false))
            {
                return false;
            }
            if (!Upgrade_Task("22f061ea-c976-4cb3-9a4f-7927af1749b1", "4ea89a5e-9b66-44df-b4df-d7e3a672cb0d", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormAcceptOperations_WaybillBulkDownload", "", "", false))
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Step to 7.0.0.7528 makes no database change and always reports success.
        /// </summary>
        private bool UpgradeTo_7_0_0_7528()
        {
            return true;
        }

    }
}
