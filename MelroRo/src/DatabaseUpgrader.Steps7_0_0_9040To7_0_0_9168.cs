/*
 * Schema and content upgrade steps for four successive database versions, each a private bool
 * method on the partial DatabaseUpgrader class. Each method runs a fixed sequence of helper calls
 * that add tables, columns, foreign keys, indexes and views, then refresh macros, tasks and
 * styles. A false from most helpers ends the step at once with false, leaving the remaining calls
 * unrun. A false from Upgrade_AddRemoveTableFields is instead followed by
 * ActiveDatabase.ErrorClear() and the sequence goes on, so one failed column does not abort the
 * version. Within a method, tables come before their columns, foreign keys and indexes, and views
 * and styles come after them.
 */
using System;
using System.Data.SqlServerCe;
using System.Windows.Forms;

using OA_BusinessObject;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        #region version 7.0.0.9168
        
        /// <summary>
        /// Adds the OA_ItemRelations table and its views on top of a run of macro and task
        /// refreshes. It returns true only when every checked call has succeeded. Any false from a
        /// macro, task, view or style call returns false immediately, so later calls in the list do
        /// not run.
        /// </summary>
        private bool UpgradeTo_7_0_0_9168()
        {
            // 7.0.0.9168
            if (!Upgrade_Macro("ImportXMLFromPCB", "", "")) return false;
            if (!Upgrade_Macro("ImportWSFromPCB", "", "")) return false;
            // The extra arguments ("", "Salary") select a different argument shape of
            // Upgrade_Macro than the single-name calls below. The values are passed through
            // exactly as written.
            if (!Upgrade_Macro("SalaryTaxAndPensionAcrcuedEntries", "", "Salary")) return false;
            if (!Upgrade_Macro("SalaryAdditionalParameters")) return false;
            if (!Upgrade_Macro("SalaryAccruedEntries")) return false;
            if (!Upgrade_Macro("Exchange")) return false;
            // Task IDs are passed as literal GUID strings, and the empty third argument matches
            // the other calls in this method.
            if (!Upgrade_Task("11fc101b-ee93-461b-826f-f237bdaba95f", "e14f742e-7093-4871-8e03-89dee25a53d0", "")) return false;
            if (!Upgrade_Macro("Premium")) return false;
            if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso")) return false;
            if (!Upgrade_Macro("FormFixedAssets_RelatedItems")) return false;
            if (!Upgrade_Task("90d04a6a-9fc8-4700-a684-9ddc1aa85ecf", "faeda974-47a2-42d3-80cc-f72c2e85e408", "")) return false;
            if (!Upgrade_Task("40e14cae-f685-41a2-b572-d5f192db95a5", "C9EC59A6-DED2-4E16-85BA-BE8EFF4773E4", "")) return false;
            // Its outcome is not checked, so the column calls below always run. They rely on the
            // table existing by then.
            Upgrade_AddRemoveTables("OA_ItemRelations");
            // Each column call uses the same trailing flags (true, false). On failure only the
            // shared error on ActiveDatabase is cleared, so later checked calls do not see a
            // failure left over from this column.
            if (!Upgrade_AddRemoveTableFields("OA_ItemRelations", "OA_ItemsIDRelated", "int", "true", "", true, false)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_ItemRelations", "OA_ItemsID", "int", "true", "", true, false)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_ItemRelations", "OA_StockUnitsID", "int", "true", "", true, false)) ActiveDatabase.ErrorClear();
            // numeric(38, 8) gives 38 total digits with 8 after the decimal point, so the largest
            // whole part holds 30 digits.
            if (!Upgrade_AddRemoveTableFields("OA_ItemRelations", "Quantity", "numeric(38, 8)", "true", "", true, false)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_ItemRelations", "Comment", "nvarchar(255)", "true", "", true, false)) ActiveDatabase.ErrorClear();
            // The views are rebuilt only after all five OA_ItemRelations columns have been
            // attempted above.
            if (!AddUpdateView("ViewOA_ItemRelations")) return false;
            if (!AddUpdateView("ViewOA_ItemRelationsAnalize")) return false;
            // The style is applied after the view it is named for has been added or updated on the
            // line before.
            if (!Upgrade_Style("ViewOA_ItemRelationsAnalize", "StyleOris")) return false;

            // Reached only when every checked call returned true. Failures from unchecked calls,
            // and column failures that were cleared, do not change this result.
            return true;
        }
        
        #endregion

        #region version 7.0.0.9099

        /// <summary>
        /// Builds two related tables, OA_CostCentreLocations and OA_ItemLocations, adds a column to
        /// OA_DebitorCreditor, and refreshes views, macros, styles and tasks. It also writes four
        /// account settings whose values depend on ActiveDatabase.DatabaseType.
        /// </summary>
        private bool UpgradeTo_7_0_0_9099()
        {
            #region 7.0.0.9099

            // Created first because OA_ItemLocations below holds a foreign key to this table. The
            // reference at the OA_ItemLocations step needs this table already present.
            Upgrade_AddRemoveTables("OA_CostCentreLocations");
            if (!Upgrade_AddRemoveTableFields("OA_CostCentreLocations", "OA_CostCentreID", "int", "true", "", true, false)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_CostCentreLocations", "Location", "nvarchar(100)", "true", "", true, false)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_CostCentreLocations", "Comment", "nvarchar(255)", "true", "", true, false)) ActiveDatabase.ErrorClear();
            // Foreign key failures are not cleared like column failures. They end the step with
            // false, since the index and dependent table that follow build on this relation.
            if (!Upgrade_AddRemoveReference("OA_CostCentreLocations", "FK_OA_CostCentreLocations_OA_CostCentre", "OA_CostCentreID", "OA_CostCentre")) return false;
            // A composite index over OA_CostCentreID and Location, passed as one comma-separated
            // column list. Its outcome is not checked.
            Upgrade_AddRemoveIndexes("OA_CostCentreLocations", "IndxOA_CostCentreLocations1", "OA_CostCentreID,Location");

            Upgrade_AddRemoveTables("OA_ItemLocations");
            if (!Upgrade_AddRemoveTableFields("OA_ItemLocations", "OA_CostCentreLocationsID", "int", "true", "", true, false)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_ItemLocations", "OA_ItemsID", "int", "true", "", true, false)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_ItemLocations", "SequenceNumber", "int", "true", "", true, false)) ActiveDatabase.ErrorClear();
            // Two foreign keys tie each item location to a cost-centre location and to an item.
            // Both must succeed, or the method returns false before the index is created.
            if (!Upgrade_AddRemoveReference("OA_ItemLocations", "FK_OA_ItemLocations_OA_CostCentreLocations", "OA_CostCentreLocationsID", "OA_CostCentreLocations")) return false;
            if (!Upgrade_AddRemoveReference("OA_ItemLocations", "FK_OA_ItemLocations_OA_Items", "OA_ItemsID", "OA_Items")) return false;
            Upgrade_AddRemoveIndexes("OA_ItemLocations", "IndxOA_ItemLocations1", "OA_CostCentreLocationsID,OA_ItemsID");

            // A single column is added to an existing table, with the same cleared-on-failure rule
            // used for the new tables.
            if (!Upgrade_AddRemoveTableFields("OA_DebitorCreditor", "IncomeTaxRate", "numeric(38, 8)", "true", "", true, false)) ActiveDatabase.ErrorClear();
            if (!AddUpdateView("ViewOA_CostCentreLocations")) return false;
            if (!AddUpdateView("ViewOA_ItemLocations")) return false;
            if (!AddUpdateView("ViewOA_ItemLocationsAnalise")) return false;
            if (!AddUpdateView("ViewOA_DebitorCreditors")) return false;
            if (!AddUpdateView("ViewOA_Person")) return false;
            if (!AddUpdateView("ViewOA_AcceptOperations")) return false;
            if (!Upgrade_Macro("FormAcceptOperations_VATBulkDownload")) return false;
            if (!Upgrade_Macro("ExpenseAccrualFromExcel")) return false;
            if (!Upgrade_Macro("IVCategory")) return false;
            if (!Upgrade_Macro("ImportBankStatement")) return false;
            if (!Upgrade_Macro("AccountsMatchingInBankStatement", "BasisBankStatement", "", true)) return false;
            // Picks one of three sets of values for the same four "Accept operations" keys.
            // DatabaseType is compared as a string, so only the exact texts "1" and "2" get their
            // own branch.
            switch (ActiveDatabase.DatabaseType)
            {
                // Each value is written with single quotes inside the C# string, so the quotes
                // form part of the value passed to AddOA_SystemOptionsKeyName.
                case "1":
                    {
                        AddOA_SystemOptionsKeyName("Accept operations", "Income tax account", "'2-13-2100'");
                        AddOA_SystemOptionsKeyName("Accept operations", "Accumulated pension account", "'2-13-3950'");
                        AddOA_SystemOptionsKeyName("Accept operations", "Income tax expense account", "'5-11-0000'");
                        AddOA_SystemOptionsKeyName("Accept operations", "Accumulated pension expense account", "'5-13-0000'");
                        break;
                    }
                case "2":
                    {
                        AddOA_SystemOptionsKeyName("Accept operations", "Income tax account", "'2559'");
                        AddOA_SystemOptionsKeyName("Accept operations", "Accumulated pension account", "'4002'");
                        AddOA_SystemOptionsKeyName("Accept operations", "Income tax expense account", "'9201'");
                        AddOA_SystemOptionsKeyName("Accept operations", "Accumulated pension expense account", "'9209'");
                        break;
                    }
                // Every DatabaseType other than "1" or "2", including any unexpected value, lands
                // here and receives this set of codes.
                default:
                    {
                        AddOA_SystemOptionsKeyName("Accept operations", "Income tax account", "'3320'");
                        AddOA_SystemOptionsKeyName("Accept operations", "Accumulated pension account", "'3370'");
                        AddOA_SystemOptionsKeyName("Accept operations", "Income tax expense account", "'7410'");
                        AddOA_SystemOptionsKeyName("Accept operations", "Accumulated pension expense account", "'7415'");
                        break;
                    }
            }
            // Style names with a slash name a part inside a form. These calls come after the views
            // for the new location tables have been updated.
            if (!Upgrade_Style("FormItemsUpdate/Locations", "StyleOris")) return false;
            if (!Upgrade_Style("FormFixedAssetsUpdate/Locations", "StyleOris")) return false;
            if (!Upgrade_Style("ViewOA_ItemLocationsAnalise", "StyleOris")) return false;
            if (!Upgrade_Style("FormCostCentreLocations", "StyleOris")) return false;
            // Like the task calls elsewhere, a false here ends the upgrade step even though the
            // schema changes above have already been attempted.
            if (!Upgrade_Task("1b49e9cb-0616-4077-b368-1b40910d2c09", "c340dc0a-b4f5-47e4-82a3-65004059a318", "")) return false;
            if (!Upgrade_Task("d5a74da1-a43e-477f-8e4c-0dfd9f964a3b", "DBFF0EAD-C28B-4DC5-B141-0D325FDADC9F", "")) return false;
            #endregion
            // Sits outside the 7.0.0.9099 region but still belongs to the same method and follows
            // the same return-false rule.
            if (!Upgrade_Macro("MaternityAccruedReport")) return false;
            if (!Upgrade_Macro("SalaryPaymentEntries")) return false;
            if (!Upgrade_Macro("ImportXMLFromBOG")) return false;
            if (!Upgrade_Macro("ImportWSFromBOG")) return false;
            if (!Upgrade_Macro("FormBankTransfers_ExportPaymentWSForBOG")) return false;
            if (!Upgrade_Macro("FormBankTransferForeign_ExportPaymentForeignWSForBOG")) return false;
            if (!Upgrade_Macro("FormSalaryResults_ExportSalaryWSBOG")) return false;
            if (!Upgrade_Macro("ImportBankStatement")) return false;
            if (!Upgrade_Macro("ImportWSFromTBC")) return false;
            if (!Upgrade_Macro("FormBankTransfers_ExportPaymentWSForTBC")) return false;
            if (!Upgrade_Macro("FormBankTransferForeign_ExportPaymentForeignWSForTBC")) return false;
            if (!Upgrade_Macro("FormSalaryResults_ExportSalaryWSTBC")) return false;
            if (!Upgrade_Macro("ImportWSFromLiberty")) return false;
            if (!Upgrade_Macro("ImportWSBasisBank")) return false;
            // The third argument takes a value here, while the other single-name calls in this
            // list pass only the macro name.
            if (!Upgrade_Macro("RunBankComunicator", "", "ImportBankStatements")) return false;
            if (!Upgrade_Macro("Exchange")) return false;
            if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso")) return false;

            // Returned only after all the macros after the region have succeeded. The switch above
            // does not affect this result, because its calls are not checked.
            return true;
        }

        #endregion

        #region version 7.0.0.9062
        
        /// <summary>
        /// Adds two columns, updates view fields and views for the "different chart of accounts"
        /// feature, then refreshes budget macros, a chain of tasks, styles and bank import macros.
        /// It returns false on the first failing checked call.
        /// </summary>
        private bool UpgradeTo_7_0_0_9062()
        {
            // 7.0.0.9062
            if (!Upgrade_AddRemoveTableFields("OA_AgreementItems", "BudgetTransactionDate", "datetime", "true", "", true, false)) ActiveDatabase.ErrorClear();
            // This column is attempted in the same way as the one before it. Each failure is
            // cleared on its own, so both columns are always attempted.
            if (!Upgrade_AddRemoveTableFields("OA_DifferentChartOfAccountsRelatedAccounts", "SequenceNumber", "int", "true", "", true, false)) ActiveDatabase.ErrorClear();

            // Registers the new BudgetTransactionDate column as a view field under a fixed GUID.
            // The two calls differ only in the numeric argument, 40 here and 0 on the next line.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AgreementItems", "", "Budget transaction date", "BudgetTransactionDate", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 40, false, false, true, "-1")) return false;
            // Same field and GUID as the previous call, but with 0 in place of 40 and for the
            // analysis view.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AgreementItemsAnalyse", "", "Budget transaction date", "BudgetTransactionDate", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!AddUpdateView("ViewOA_DifferentChartOfAccounts")) return false;
            if (!AddUpdateView("ViewOA_DifferentChartOfAccountsRelatedAccounts")) return false;
            if (!AddUpdateView("ViewOA_DifferentChartOfAccountsType")) return false;


            if (!Upgrade_Macro("FormBudgetResults_Agreement")) return false;
            if (!Upgrade_Macro("FormBudgetResults_PurchasePlan")) return false;
            if (!Upgrade_Macro("FormBudgetResults_CommitmentWithoutAgreement")) return false;
            if (!Upgrade_Macro("FormPurchasePlanResults_Agreement")) return false;
            // These task calls form a chain: the second or third argument of a later call repeats
            // the first argument of an earlier one. For example, 0def32f1-… is the first argument
            // here and the second argument on the next call. The order therefore keeps each
            // referenced ID after the call that handles it.
            if (!Upgrade_Task("0def32f1-5cb2-435c-a1e7-7db119e68936", "24f5fbb8-3d47-4a54-a702-db4731afe30c", "")) return false;
            if (!Upgrade_Task("a3a7b1fc-9829-4c9e-8123-c64be46e962e", "0def32f1-5cb2-435c-a1e7-7db119e68936", "")) return false;
            if (!Upgrade_Task("34802351-31f5-4324-83ce-3cdbe2096e45", "a3a7b1fc-9829-4c9e-8123-c64be46e962e", "")) return false;
            if (!Upgrade_Task("0f18e3e0-b15b-4374-a5ad-ed327b3a6558", "09435a56-ca35-49da-86b0-31de99565dc3", "")) return false;
            // The empty second argument and filled third argument is the other shape used in this
            // chain. The third argument repeats the first argument of the call just above.
            if (!Upgrade_Task("6BF399C2-8BAF-4ABE-A160-B213224DA38E", "", "0f18e3e0-b15b-4374-a5ad-ed327b3a6558")) return false;
            if (!Upgrade_Task("ece1c2fd-7b61-4d24-b46d-3885f8551876", "6BF399C2-8BAF-4ABE-A160-B213224DA38E", "")) return false;
            if (!Upgrade_Task("49a6113a-a9c4-485a-a3de-245256e236ae", "", "ece1c2fd-7b61-4d24-b46d-3885f8551876")) return false;
            if (!Upgrade_Task("9c0a66e6-a5cd-4e5b-a4b6-6c6a2da79d02", "49a6113a-a9c4-485a-a3de-245256e236ae", "")) return false;
            if (!Upgrade_Task("380ac6fc-1eca-4bfc-8f7e-9f12912370a7", "ece1c2fd-7b61-4d24-b46d-3885f8551876", "")) return false;
            if (!Upgrade_Task("121b4f36-d822-416b-b82f-f5013dfd3965", "", "380ac6fc-1eca-4bfc-8f7e-9f12912370a7")) return false;

            // Styles for the agreement and chart-of-accounts forms run after the matching views
            // were updated above.
            if (!Upgrade_Style("FormAgreementsUpdate/AgreementItems", "StyleOris")) return false;
            if (!Upgrade_Style("ViewOA_AgreementItemsAnalyse", "StyleOris")) return false;
            if (!Upgrade_Style("FormDifferentChartOfAccounts", "StyleOris")) return false;
            if (!Upgrade_Style("FormDifferentChartOfAccounts/RelatedAccountsView", "StyleOris")) return false;
            if (!Upgrade_Style("FormDifferentChartOfAccountsBalances", "StyleOris")) return false;
            if (!Upgrade_Style("FormDifferentChartOfAccountsTurnover", "StyleOris")) return false;
            if (!Upgrade_Style("FormDifferentChartOfAccountsType", "StyleOris")) return false;
            if (!Upgrade_Style("FormDifferentChartOfAccountsUpdate/RelatedAccounts", "StyleOris")) return false;

            // A long list of macro refreshes. Each one is checked, so the first false stops the
            // method before the remaining imports.
            if (!Upgrade_Macro("ImportXMLFromLiberty")) return false;
            if (!Upgrade_Macro("ImportXMLFromTBC")) return false;
            if (!Upgrade_Macro("ImportXMLFromBOG")) return false;
            if (!Upgrade_Macro("ImportXMLFromAS")) return false;
            if (!Upgrade_Macro("ImportBankStatement")) return false;
            if (!Upgrade_Macro("ImportWSFromBOG")) return false;
            if (!Upgrade_Macro("ImportWSFromTBC")) return false;
            if (!Upgrade_Macro("ImportWSFromLiberty")) return false;
            if (!Upgrade_Macro("ImportWSFromTERA")) return false;
            if (!Upgrade_Macro("ImportWSFromPCB")) return false;
            if (!Upgrade_Macro("ImportWSBasisBank")) return false;
            if (!Upgrade_Macro("FormBudgetResults_Commitment(Agreement)")) return false;
            if (!Upgrade_Macro("ImportBankStatement")) return false;
            if (!Upgrade_Macro("FormBudgetResults_Actual")) return false;
            if (!Upgrade_Macro("FormBudgetResults_Commitment(Actual)")) return false;
            if (!Upgrade_Macro("FormAcceptOperations_VATBulkDownload")) return false;
            // Passes BasisBankStatement as the second argument without the further arguments that
            // the 7.0.0.9099 step supplies for the same macro.
            if (!Upgrade_Macro("AccountsMatchingInBankStatement", "BasisBankStatement")) return false;
                        
            return true;
        }

        #endregion

        #region version 7.0.0.9040
        
        /// <summary>
        /// Reworks indexes and columns on existing tables and creates the three "different chart of
        /// accounts" tables with their foreign keys. It then adds a DeliveryDate column and
        /// refreshes the order views and styles.
        /// </summary>
        private bool UpgradeTo_7_0_0_9040()
        {
            #region 7.0.0.9040

            // Both calls name the same index, IndxOA_Agreements1. This one passes the old column
            // DocumentNumber with explicit flags (true, false); the next passes Number with
            // default arguments. Keeping them in this order matters because both affect the same
            // index name.
            Upgrade_AddRemoveIndexes("OA_Agreements", "IndxOA_Agreements1", "DocumentNumber", true, false);
            Upgrade_AddRemoveIndexes("OA_Agreements", "IndxOA_Agreements1", "Number");

            // These three column calls pass the trailing flags as (false, true), the reverse of
            // the (true, false) used by OperType and the other columns. Only the flag values
            // separate the two groups.
            if (!Upgrade_AddRemoveTableFields("OA_AccountsMatchingInBankStatement", "CorrespondentAccountName", "nvarchar(255)", "true", "", false, true)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_AccountsMatchingInBankStatement", "TransactionDate", "datetime", "true", "", false, true)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_AccountsMatchingInBankStatement", "Comment", "nvarchar(300)", "true", "", false, true)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_AccountsMatchingInBankStatement", "OperType", "nvarchar(100)", "true", "", true, false)) ActiveDatabase.ErrorClear();
            // The same pairing as for IndxOA_Agreements1: the old column list is passed with
            // explicit flags, then the new list with defaults. The new list adds AccountInOA and
            // the OperType column created just above.
            Upgrade_AddRemoveIndexes("OA_AccountsMatchingInBankStatement", "IndxOA_AccountsMatchingInBankStatement1", "AccountInBank, CorrespondentAccount, IsDebitAmount, IsCreditAmount", true, false);
            Upgrade_AddRemoveIndexes("OA_AccountsMatchingInBankStatement", "IndxOA_AccountsMatchingInBankStatement1", "AccountInBank, CorrespondentAccount, AccountInOA, IsDebitAmount, IsCreditAmount, OperType");

            // The type table comes first because OA_DifferentChartOfAccounts below references it
            // through a foreign key.
            Upgrade_AddRemoveTables("OA_DifferentChartOfAccountsType");
            if (!Upgrade_AddRemoveTableFields("OA_DifferentChartOfAccountsType", "Name", "nvarchar(255)", "true", "", true, false)) ActiveDatabase.ErrorClear();
            Upgrade_AddRemoveIndexes("OA_DifferentChartOfAccountsType", "IndxOA_DifferentChartOfAccountsType1", "Name");

            Upgrade_AddRemoveTables("OA_DifferentChartOfAccounts");
            if (!Upgrade_AddRemoveTableFields("OA_DifferentChartOfAccounts", "OA_DifferentChartOfAccountsTypeID", "int", "true", "", true, false)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_DifferentChartOfAccounts", "Account", "nvarchar(100)", "true", "", true, false)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_DifferentChartOfAccounts", "ParentID", "int", "true", "", true, false)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_DifferentChartOfAccounts", "Name", "nvarchar(255)", "true", "", true, false)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_DifferentChartOfAccounts", "Level", "int", "true", "", true, false)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_DifferentChartOfAccounts", "Comment", "nvarchar(500)", "true", "", true, false)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_DifferentChartOfAccounts", "Leaf", "bit", "true", "", true, false)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_DifferentChartOfAccounts", "Type", "tinyint", "true", "", true, false)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_DifferentChartOfAccounts", "Nonbalance", "bit", "true", "", true, false)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_DifferentChartOfAccounts", "FieldString", "nvarchar(1)", "true", "", true, false)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_DifferentChartOfAccounts", "FieldDouble", "numeric(38, 8)", "true", "", true, false)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_DifferentChartOfAccounts", "FieldInt", "int", "true", "", true, false)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_DifferentChartOfAccounts", "FieldBoolean", "bit", "true", "", true, false)) ActiveDatabase.ErrorClear();
            // The foreign key from a chart entry to its type is checked. A failure returns false,
            // so the index on the type ID and Account is not created.
            if (!Upgrade_AddRemoveReference("OA_DifferentChartOfAccounts", "FK_OA_DifferentChartOfAccounts_OA_DifferentChartOfAccountsType", "OA_DifferentChartOfAccountsTypeID", "OA_DifferentChartOfAccountsType")) return false;
            Upgrade_AddRemoveIndexes("OA_DifferentChartOfAccounts", "IndxOA_DifferentChartOfAccounts1", "OA_DifferentChartOfAccountsTypeID, Account");

            Upgrade_AddRemoveTables("OA_DifferentChartOfAccountsRelatedAccounts");
            if (!Upgrade_AddRemoveTableFields("OA_DifferentChartOfAccountsRelatedAccounts", "OA_DifferentChartOfAccountsID", "int", "true", "", true, false)) ActiveDatabase.ErrorClear();
            if (!Upgrade_AddRemoveTableFields("OA_DifferentChartOfAccountsRelatedAccounts", "OA_AccountsID", "int", "true", "", true, false)) ActiveDatabase.ErrorClear();
            // The constraint names and column pairs are passed exactly as written. Both references
            // must succeed for the step to continue.
            if (!Upgrade_AddRemoveReference("OA_DifferentChartOfAccountsRelatedAccounts", "FK_OA_DifferentChartOfAccountsRelatedAccounts_OA_DifferentChartOfAccounts", "OA_AccountsID", "OA_Accounts")) return false;
            if (!Upgrade_AddRemoveReference("OA_DifferentChartOfAccountsRelatedAccounts", "FK_OA_DifferentChartOfAccountsRelatedAccounts_OA_Accounts", "OA_DifferentChartOfAccountsID", "OA_DifferentChartOfAccounts")) return false;

            // A single column on OA_Transactions, which the three order views below then expose as
            // a field.
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "DeliveryDate", "datetime", "true", "", true, false)) ActiveDatabase.ErrorClear();

            // These three view-field calls share the same GUID and are not checked. A failure here
            // does not stop the method, unlike the checked view-field calls in the 7.0.0.9062
            // step.
            Upgrade_AddRemoveViewFields("ViewOA_OrdersFromByuers", "", "Delivery date", "DeliveryDate", "90c4674e-54f2-4faa-b53d-1689773bc14f");
            Upgrade_AddRemoveViewFields("ViewOA_OrdersOfTransfers", "", "Delivery date", "DeliveryDate", "90c4674e-54f2-4faa-b53d-1689773bc14f");
            Upgrade_AddRemoveViewFields("ViewOA_OrdersToSupplyers", "", "Delivery date", "DeliveryDate", "90c4674e-54f2-4faa-b53d-1689773bc14f");
            // Views are updated only after every table, column and reference change in this step
            // has been attempted.
            if (!AddUpdateView("ViewOA_AcceptOperationItemsAnalyse")) return false;
            if (!AddUpdateView("ViewOA_TransferOperationItemsAnalise")) return false;
            if (!AddUpdateView("ViewOA_SupplyOperationItemsAnalyse")) return false;
            if (!AddUpdateView("ViewOA_ReturnToSupplierOperationsAnalyse")) return false;
            if (!AddUpdateView("ViewOA_ReturnFromCustomerOperationItemsAnalyse")) return false;
            if (!AddUpdateView("ViewOA_OrdersToSupplyersItemsAnalise")) return false;
            if (!AddUpdateView("ViewOA_OrdersOfTransfersItemsAnalise")) return false;
            if (!AddUpdateView("ViewOA_OrdersFromByuersItemsAnalise")) return false;
            // The order forms get their style last, after their views have been updated.
            if (!Upgrade_Style("FormOrdersToSupplyers", "StyleOris")) return false;
            if (!Upgrade_Style("FormOrdersOfTransfers", "StyleOris")) return false;
            if (!Upgrade_Style("FormOrdersFromByuers", "StyleOris")) return false;

            #endregion

            // Returned once the last style call succeeds. The unchecked index, table and
            // view-field calls have no effect on this value.
            return true;
        }
        
        #endregion
    }
}
