/*
 * Applies the changes for database version 6.0.0.7761 as one method of the partial
 * DatabaseUpgrader class, calling the shared Upgrade_ helpers in a fixed order. It refreshes a set
 * of macros, creates the OA_TransactionLinks table with two int columns and an index on each, and
 * adds per-transaction link counts to ViewOA_Transactions. It then pairs drill-down macros with
 * tasks, builds a chain of tasks, refreshes grid styles and more macros, and adds fields to the
 * audit and salary tables. Each checked helper call that returns false ends the method with false
 * at once, so later steps never run.
 */
using System;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.IO.Compression;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Timers;
using System.Windows.Forms;
using System.Xml.Serialization;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        //----------------------------------------------------------------------------
        // 6.0.0.7761
        //----------------------------------------------------------------------------
        bool UpgradeTo_6_0_0_7761()
        {
            // Update progress bar
            MyORIS_Interface.Progress(-1);
            // Status bar
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.7761");

            // Update macros
            if (!Upgrade_Macro("FormFixedAssets_Integration", "", "", false))
            {
                // The same stop-at-first-failure pattern repeats for every checked call below. The
                // caller only sees false, not which step failed, and nothing in this method undoes
                // the steps that already ran before the failure.
                return false;
            }
            if (!Upgrade_Macro("FormFixedAssets_Revaluation", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormFixedAssets_AddNewStartBalances", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormFixedAssets_AccrueOfDepreciation", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("RetailSaleParameters_Eeasy", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("RetailSale_Easy", "", "", false))
            {
                return false;
            }
            // All of these macro calls pass two empty strings and false, so each differs from the
            // next only in the macro name.
            if (!Upgrade_Macro("Premium", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("SalaryAccruedReport", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("SalaryAccruedEntries", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("SalaryPaymentsApendixA", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormSalaryResults_PremiumReport", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormManufacturingExecutions_DeleteExecution", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormSalaryResults_AccruedReport", "", "", false))
            {
                return false;
            }

            // Add new table name
            if (!Upgrade_AddRemoveTables("OA_TransactionLinks", true, false, true))
            {
                // The table must exist before the two field calls add columns to it. Those columns
                // must exist before the indexes and the view subqueries name them, so this order
                // has to be kept.
                return false;
            }

            // Add new table fields
            if (!Upgrade_AddRemoveTableFields("OA_TransactionLinks", "OA_TransactionsIDLink", "int", "False", "0", true, false))
            {
                return false;
            }
            // Add new table fields
            if (!Upgrade_AddRemoveTableFields("OA_TransactionLinks", "OA_TransactionsID", "int", "False", "0", true, false))
            {
                // Both link columns are int and pass "False" with default "0". The later audit and
                // salary fields pass "true" and an empty default instead.
                return false;
            }

            // Add new indexes
            if (!Upgrade_AddRemoveIndexes("OA_TransactionLinks", "IndxOA_TransactionLinks1", "OA_TransactionsID", false, true))
            {
                // Index 1 covers OA_TransactionsID and index 2 covers OA_TransactionsIDLink. These
                // are the same columns the two view subqueries below group by and join on.
                return false;
            }
            if (!Upgrade_AddRemoveIndexes("OA_TransactionLinks", "IndxOA_TransactionLinks2", "OA_TransactionsIDLink", false, true))
            {
                return false;
            }

            // Add new ViewOA_Transactions fields
            if (!Upgrade_AddRemoveViewFields("ViewOA_Transactions", "", "Related transactions", 
                "CASE WHEN [OA_TransactionLinks1].RecCount IS NULL THEN 0 ELSE [OA_TransactionLinks1].RecCount END",
                "35192a03-eba9-4c40-b382-5c10236664de",
                false, false, true, false, "",
                "(SELECT COUNT(*) AS [RecCount],[OA_TransactionsID] FROM [OA_TransactionLinks] GROUP BY [OA_TransactionsID]) AS [OA_TransactionLinks1]", "",
                "[OA_TransactionLinks1].[OA_TransactionsID]=[OA_Transactions].[OA_TransactionsID]",
               false, "", 0, false, false, true, "-1"))
            {
                // "Related transactions" counts, for each transaction, the link rows whose
                // OA_TransactionsID equals it. It uses a derived table grouped by that column and
                // joined by the condition string, and the CASE turns a NULL count into 0. Example
                // with rows (OA_TransactionsID, OA_TransactionsIDLink) = (5,7) and (5,9):
                // transaction 5 shows 2, while transaction 7 has no group of its own and shows 0
                // if the join leaves its count NULL.
                return false;
            }
            // Add new ViewOA_Transactions fields
            if (!Upgrade_AddRemoveViewFields("ViewOA_Transactions", "", "Have link", 
                "CASE WHEN [OA_TransactionLinks2].RecCount IS NULL THEN 0 ELSE [OA_TransactionLinks2].RecCount END",
                "65f44a73-2a1f-4494-a7f0-e599f20677f8",
                false, false, true, false, "", 
                "(SELECT COUNT(*) AS [RecCount],[OA_TransactionsIDLink] FROM [OA_TransactionLinks] GROUP BY [OA_TransactionsIDLink]) AS [OA_TransactionLinks2]", "",
                "[OA_TransactionLinks2].[OA_TransactionsIDLink]=[OA_Transactions].[OA_TransactionsID]",
               false, "", 0, false, false, true, "-1"))
            {
                // "Have link" counts rows by OA_TransactionsIDLink instead, so in the same example
                // transactions 7 and 9 each show 1 and transaction 5 shows 0. The derived tables
                // are aliased OA_TransactionLinks1 and OA_TransactionLinks2, so both can sit in
                // the one view without a name clash.
                return false;
            }

            // FormTransactions
            if (!Upgrade_Style("FormTransactions", "StyleOris", StyleTypeENUM.GridStyle))
            {
                return false;
            }

            // Add new task to OA_TransactionTypes
            if (!Upgrade_OA_TransactionTypes("C1C67BCA-7022-497D-82EF-903A0EAF71BA"))
            {
                // Only this single GUID identifies the entry; its failure stops the upgrade like
                // every other checked step.
                return false;
            }

            // Update OA_SystemOptions
            Upgrade_OA_SystemOptions("Transfer operations", "");
            // Neither Upgrade_OA_SystemOptions result is checked, so a failure here does not stop
            // the upgrade. Both calls share the first argument: the first passes an empty second
            // value and the second passes the option text.
            Upgrade_OA_SystemOptions("Transfer operations", "Always reflect information in accounting entries after performing a managerial operation");

            // Update macros
            if (!Upgrade_Macro("FormBankTransfers_DrillDownButtonTransaction", "", "", false))
            {
                return false;
            }
            // Task
            if (!Upgrade_Task("059cccb8-0d2f-4ae4-9bed-7cd4a6d36c75", "", "7a529cf3-b497-43ce-bf98-4c5d971ed636", false))
            {
                // Each of the ten drill-down macros in this block is followed by an Upgrade_Task
                // call. That call takes the task GUID, an empty second argument and a third GUID
                // specific to that form.
                return false;
            }


            // Update macros
            if (!Upgrade_Macro("FormBankTransferForeign_DrillDownButtonTransaction", "", "", false))
            {
                return false;
            }
            // Task
            if (!Upgrade_Task("94accc7b-e82e-49dd-bbf4-4266a00685ae", "", "1682baef-ea0b-4431-afe7-87a59814feeb", false))
            {
                return false;
            }



            // Update macros
            if (!Upgrade_Macro("FormCashIncomeOrders_DrillDownButtonTransaction", "", "", false))
            {
                return false;
            }
            // Task
            if (!Upgrade_Task("19bae006-7fb6-4c50-87a8-6fd20bfeb528", "", "a12a9e4c-3a81-4da0-89b8-4a0f1be005d4", false))
            {
                return false;
            }

            // Update macros
            if (!Upgrade_Macro("FormCashOutlayOrders_DrillDownButtonTransaction", "", "", false))
            {
                return false;
            }
            // Task
            if (!Upgrade_Task("3417cdef-59fd-4637-be04-af622819ea0b", "", "2b0e3ccd-c66b-44a1-8217-8c4caa0ca49f", false))
            {
                return false;
            }


            // Update macros
            if (!Upgrade_Macro("FormAcceptOperations_DrillDownButtonTransaction", "", "", false))
            {
                return false;
            }
            // Task
            if (!Upgrade_Task("c0e86895-396a-43bc-b376-2563d2de43a1", "", "4506723e-5b93-4272-8a0a-b9366134e29f", false))
            {
                return false;
            }

            // Update macros
            if (!Upgrade_Macro("FormTransferOperations_DrillDownButtonTransaction", "", "", false))
            {
                return false;
            }
            // Task
            if (!Upgrade_Task("1de9fe0d-9fc1-4822-ac5c-aa96a0644bfa", "", "BBA3A5CD-6CAF-401F-A2FB-8853E1CA0672", false))
            {
                return false;
            }

            // Update macros
            if (!Upgrade_Macro("FormSupplyOperations_DrillDownButtonTransaction", "", "", false))
            {
                return false;
            }
            // Task
            if (!Upgrade_Task("28d61f48-7724-446a-ba69-f7d0e94c987b", "", "51FB3A8D-1B84-4668-B7F9-1F69D269E9B6", false))
            {
                return false;
            }

            // Update macros
            if (!Upgrade_Macro("FormWriteOffOperations_DrillDownButtonTransaction", "", "", false))
            {
                return false;
            }
            // Task
            if (!Upgrade_Task("a55ea576-ef1d-4830-9bbc-380050c0d654", "", "73719d41-55a3-4a70-9b15-a9b0517d1092", false))
            {
                return false;
            }

            // Update macros
            if (!Upgrade_Macro("FormReturnToSupplierOperations_DrillDownButtonTransaction", "", "", false))
            {
                return false;
            }
            // Task
            if (!Upgrade_Task("4e270264-6553-438c-b03e-794be9d04e35", "", "2c91a652-c4f5-47d6-aa43-11e24dff634f", false))
            {
                return false;
            }

            // Update macros
            if (!Upgrade_Macro("FormReturnFromCustomers_DrillDownButtonTransaction", "", "", false))
            {
                return false;
            }
            // Task
            if (!Upgrade_Task("74466921-f380-4ced-bd0e-3275c9d7b466", "", "22113f15-5366-4abf-968a-27240d18b7e4", false))
            {
                return false;
            }



            // Folder
            if (!Upgrade_Task("d8ea3ab2-1b4d-4fde-bcd7-0d9b879df123", "04a8d857-135f-4e58-a650-6b83b81723ae", "a6804bf7-f9a7-43ac-94a9-4d1c2e299007", false))
            {
                // Only this first call passes a third GUID different from the four after it. Each
                // of those four passes d8ea3ab2-1b4d-4fde-bcd7-0d9b879df123 as third argument.
                // From 803d32f2 on, the second argument is the GUID given as first argument in the
                // call just before, so these five calls must stay in this order.
                return false;
            }
            if (!Upgrade_Task("7662b816-6893-467d-97d4-792c91abae15", "", "d8ea3ab2-1b4d-4fde-bcd7-0d9b879df123", false))
            {
                return false;
            }
            if (!Upgrade_Task("803d32f2-b894-444f-924c-8569c950b74b", "7662b816-6893-467d-97d4-792c91abae15", "d8ea3ab2-1b4d-4fde-bcd7-0d9b879df123", false))
            {
                return false;
            }
            if (!Upgrade_Task("bc766ae4-3c72-4c8e-997b-64b34b2411d8", "803d32f2-b894-444f-924c-8569c950b74b", "d8ea3ab2-1b4d-4fde-bcd7-0d9b879df123", false))
            {
                return false;
            }
            if (!Upgrade_Task("309fb98a-214b-4c7c-8d5b-a8240edf9ff7", "bc766ae4-3c72-4c8e-997b-64b34b2411d8", "d8ea3ab2-1b4d-4fde-bcd7-0d9b879df123", false))
            {
                return false;
            }

            // Task view
            if (!Upgrade_Style("FormTransactionLinks/RelatedTransaction", "StyleOris", StyleTypeENUM.GridStyle))
            {
                // Both FormTransactionLinks grids get the StyleOris grid style, matching the style
                // call made for FormTransactions above.
                return false;
            }
            if (!Upgrade_Style("FormTransactionLinks/DependendingTransactions", "StyleOris", StyleTypeENUM.GridStyle))
            {
                return false;
            }

            // Update macros
            if (!Upgrade_Macro("PensionDeclarationDetailed", "", "", false))
            {
                // The two pension declaration macros are refreshed here, after the task entries
                // above, with the same empty arguments as the earlier macro calls.
                return false;
            }
            if (!Upgrade_Macro("PensionDeclarationSimple", "", "", false))
            {
                return false;
            }
            // These ten drill-down macros were already passed to Upgrade_Macro earlier in this
            // method. This second round runs after the tasks and the task chain above have been
            // processed.
            if (!Upgrade_Macro("FormBankTransfers_DrillDownButtonTransaction", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormBankTransferForeign_DrillDownButtonTransaction", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormCashIncomeOrders_DrillDownButtonTransaction", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormCashOutlayOrders_DrillDownButtonTransaction", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormAcceptOperations_DrillDownButtonTransaction", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormTransferOperations_DrillDownButtonTransaction", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormSupplyOperations_DrillDownButtonTransaction", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormWriteOffOperations_DrillDownButtonTransaction", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormReturnToSupplierOperations_DrillDownButtonTransaction", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormReturnFromCustomers_DrillDownButtonTransaction", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormReturnFromCustomers_UploadWaybill", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormReturnToSupplierOperations_Download ", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormFixedAssets_DrillDownFixedAssetStatement", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormFixedAssets_DrillDownFixedAssetStatementDetailed", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormFixedAssets_DrillDownEntries", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormFixedAssets_DrillDownTurnover", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("FormReturnFromCustomers_DownloadWaybill", "", "", false))
            {
                return false;
            }
            if (!Upgrade_Macro("SalaryPaymentInformation", "", "", false))
            {
                return false;
            }




            // The result of this delete is not checked, so neither a failure nor a missing row
            // ends the upgrade. When no row has that GUID, the statement affects zero rows. Both
            // ActiveDatabase connections and both transactions are passed together with its
            // command timeout.
            MyORIS_Tools.RunSQLCommand("DELETE [OA_TaskMenu] WHERE [GUID]=N'ae36e3c3-9e5f-48b6-8799-168d970947c1'",
               ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
               ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);

            // Add new table fields (OA_EntriesAudit)
            if (!Upgrade_AddRemoveTableFields("OA_EntriesAudit", "IsReverseEntry", "bit", "true", "", true, false))
            {
                // IsReverseEntry is a bit column passing "true" with no default value, unlike the
                // int link columns created earlier in this method.
                return false;
            }


            // PrintSequenceNumber must be added to OA_SalaryResultFields before the view field
            // below, whose expression names that column directly.
            if (!Upgrade_AddRemoveTableFields("OA_SalaryResultFields", "PrintSequenceNumber", "int", "true", "", true, false))
            {
                return false;
            }
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResultFields", "", "Print sequence number",
                 "PrintSequenceNumber",
                 "df528bc2-691a-428c-a85b-f557c909d752",
                 false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
            {
                // This view field passes empty strings for the join text and condition, so it
                // reads the column straight from the underlying table rather than through a
                // derived table.
                return false;
            }


            // Reached only when every checked step above returned true.
            return true;
        }
    }
}
