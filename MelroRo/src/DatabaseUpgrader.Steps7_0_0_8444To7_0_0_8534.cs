/*
 * Schema and metadata upgrade steps for a database, each a partial-class method that moves the
 * data model forward by one version label and reports success as a bool. Inside a step the calls
 * run in a fixed order: tables and columns first, then foreign keys and indexes, then views and
 * view fields, and finally tasks, macros and grid styles. All raw SQL goes through
 * MyORIS_Tools.RunSQLCommand with the connections and transactions held on ActiveDatabase, so
 * every step shares that object's connection, transaction and error state. A failed column
 * addition is cleared with ActiveDatabase.ErrorClear and the step goes on, while a failed
 * reference, view, task, macro or style call makes the step return false at once. Results of
 * view-field, table, index and raw SQL calls are not checked, and UpgradeTo_7_0_0_8534 names
 * columns that UpgradeTo_7_0_0_8495 adds.
 */
using System.Windows.Forms;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// Adds two lookup fields to the named view: a cost unit code read through OA_CostUnitID
        /// and an item group code read through OA_ItemGroupID, each taking the Code column of the
        /// table passed beside it. Only the view name varies; the other arguments follow the same
        /// pattern as the other view-field calls in this file, including the same GUID. The
        /// helper's result is not checked, so a failure here does not reach the caller.
        /// </summary>
        void SetAddCostUnitAndGroupCodes(string ViewName)
         {

             Upgrade_AddRemoveViewFields(ViewName, "", "Cost unit code", "OA_CostUnitID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "Code", "OA_CostUnit", "", "", false, "", 1, false, false, true, "-1");
             Upgrade_AddRemoveViewFields(ViewName, "", "Item group code", "OA_ItemGroupID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "Code", "OA_ItemGroup", "", "", false, "", 1, false, false, true, "-1");

        }

        /// <summary>
        /// The foreign keys below name OA_CostUnitIDCommitment on OA_ManagerialEntries and
        /// OA_ManagerialEntriesIDCommitment on OA_Entries, both of which are added by
        /// UpgradeTo_7_0_0_8495. The method returns false on the first reference, style or macro
        /// call that fails; the raw SQL and the view-field calls do not stop it.
        /// </summary>
        private bool UpgradeTo_7_0_0_8534()
        {
            // Changes the Description of one view-field row from 'OA_ManagerialEntries
            // OA_TransactionsID' to 'OA_TransactionsIDCommitment', limited by the subquery on
            // OA_Views to rows of ViewOA_TransactionEntries, so rows of other views with the same
            // Description stay as they are. If no row matches, the UPDATE changes nothing and the
            // step carries on, because the result is not checked.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_ViewFields] SET [Description]=N'OA_TransactionsIDCommitment' WHERE [Description]=N'OA_ManagerialEntries OA_TransactionsID' AND [OA_ViewsID] IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName]=N'ViewOA_TransactionEntries')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans,0,"","",0,false);
            // The FK_OA_Transactions_OA_Budget call has the same arguments as the one near the end
            // of UpgradeTo_7_0_0_8495.
            if (!Upgrade_AddRemoveReference("OA_Transactions", "FK_OA_Transactions_OA_Budget", "OA_BudgetID", "OA_Budget", true)) { return false; }
            if (!Upgrade_AddRemoveReference("OA_ManagerialEntries", "FK_OA_ManagerialEntries_OA_CostUnit", "OA_CostUnitID", "OA_CostUnit", true)) { return false; }
            // OA_ManagerialEntries gets two keys to the same OA_CostUnit table, one through
            // OA_CostUnitID and one through OA_CostUnitIDCommitment, so each has its own
            // constraint name.
            if (!Upgrade_AddRemoveReference("OA_ManagerialEntries", "FK_OA_ManagerialEntries_OA_CostUnitCommitment", "OA_CostUnitIDCommitment", "OA_CostUnit", true)) { return false; }
            if (!Upgrade_AddRemoveReference("OA_Entries", "FK_OA_Entries_OA_ManagerialEntriesIDCommitment", "OA_ManagerialEntriesIDCommitment", "OA_ManagerialEntries", true)) { return false; }


            // Adds a Comment field to ViewOA_BudgetEntries that reads the Comment column of
            // OA_Transactions through OA_TransactionsID.
            Upgrade_AddRemoveViewFields("ViewOA_BudgetEntries", "", "Comment", "OA_TransactionsID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "Comment", "OA_Transactions", "", "", false, "", 0, false, false, true, "-1");
            // These two calls on ViewOA_BudgetTransaction pass identical arguments except for the
            // last boolean before "-1", which is false in the first call and true in the second,
            // and they run in that order.
            Upgrade_AddRemoveViewFields("ViewOA_BudgetTransaction", "", "Comment", "Comment", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_BudgetTransaction", "", "Comment", "Comment", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1");
            // ViewOA_Entries gets a chain of derived fields in which each later call names a field
            // added by an earlier one, either in its column argument or in the string just before
            // the number. Worked chain: OA_ManagerialEntriesIDCommitment is added as a plain
            // column; OA_TransactionsIDCommitment reads OA_TransactionsID from
            // OA_ManagerialEntries through it; OA_BudgetIDCommitment reads OA_BudgetID from
            // OA_Transactions through OA_TransactionsIDCommitment; and Budget reads Name from
            // OA_Budget through OA_BudgetIDCommitment. New links belong after the field they name.
            Upgrade_AddRemoveViewFields("ViewOA_Entries", "", "OA_ManagerialEntriesIDCommitment", "OA_ManagerialEntriesIDCommitment", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_Entries", "", "OA_TransactionsIDCommitment", "OA_ManagerialEntriesIDCommitment", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "OA_TransactionsID", "OA_ManagerialEntries", "", "", false, "", 1, false, true, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_Entries", "", "OA_BudgetIDCommitment", "OA_TransactionsID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "OA_BudgetID", "OA_Transactions", "", "", false, "OA_TransactionsIDCommitment", 1, false, true, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_Entries", "", "Budget", "OA_BudgetID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "Name", "OA_Budget", "", "", false, "OA_BudgetIDCommitment", 0, false, false, true, "-1");
            // Second chain: OA_TransactionsIDApprovedBudget comes from OA_ManagerialEntries. The
            // transaction date and OA_CostCentreIDApprovedBudget are read from OA_Transactions
            // through it, and the cost centre Name is then read through
            // OA_CostCentreIDApprovedBudget.
            Upgrade_AddRemoveViewFields("ViewOA_Entries", "", "OA_TransactionsIDApprovedBudget", "OA_ManagerialEntriesIDCommitment", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "OA_TransactionsIDApprovedBudget", "OA_ManagerialEntries", "", "", false, "", 1, false, true, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_Entries", "", "Approved budget transaction date", "OA_TransactionsIDApprovedBudget", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "TransactionDate", "OA_Transactions", "", "", false, "OA_TransactionsIDApprovedBudget", 1, false, false, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_Entries", "", "OA_CostCentreIDApprovedBudget", "OA_TransactionsIDApprovedBudget", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "OA_CostCentreID", "OA_Transactions", "", "", false, "OA_TransactionsIDApprovedBudget", 1, false, true, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_Entries", "", "Approved budget cost centre", "OA_CostCentreID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "Name", "OA_CostCentre", "", "", false, "OA_CostCentreIDApprovedBudget", 1, false, false, true, "-1");

            // Third chain, for the commitment cost unit: OA_CostUnitIDCommitment is read from
            // OA_ManagerialEntries, and the Code and Name of OA_CostUnit are read through it. The
            // two display fields pass 22 where most calls in this file pass 0 or 1.
            Upgrade_AddRemoveViewFields("ViewOA_Entries", "", "OA_CostUnitIDCommitment", "OA_ManagerialEntriesIDCommitment", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "OA_CostUnitIDCommitment", "OA_ManagerialEntries", "", "", false, "", 1, false, true, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_Entries", "", "Commitment cost unit code", "OA_CostUnitIDCommitment", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "Code", "OA_CostUnit", "", "", false, "OA_CostUnitIDCommitment", 22, false, false, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_Entries", "", "Commitment cost unit", "OA_CostUnitIDCommitment", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "Name", "OA_CostUnit", "", "", false, "OA_CostUnitIDCommitment", 22, false, false, true, "-1");

            // Style targets range from a bare name such as FormEntries to slash-separated paths
            // such as FormTransactionsUpdate/Entries, and every call here uses StyleOris and
            // GridStyle.
            if (!Upgrade_Style("FormTransactionsUpdate/Entries", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }

            // Refreshes import and form macros by name, with empty second and third arguments. The
            // first macro that fails stops the step, so the macros after it are not processed.
            // Most of these names are also refreshed in UpgradeTo_7_0_0_8444.
            if (!Upgrade_Macro("ImportWSFromBOG", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportXMLFromBOG", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportXMLFromTBC", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportWSFromTBC", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportXMLFromPCB", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportWSFromPCB", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportXMLFromAS", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportWSFromTERA", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportXMLFromLiberty", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportWSFromLiberty", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportWSBasisBank", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormAcceptOperations_VATBulkDownload", "", "", false)) { return false; }
            if (!Upgrade_Macro("POS_DATA_IMPORT", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportBankStatement", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormProfitAndLoss_DrillDownButton1", "", "", false)) { return false; }

            if (!Upgrade_Style("FormEntries", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }

            if (!Upgrade_Style("StyleOrisBreaf", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("StyleOrisShowCorrAccount", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }

            if (!Upgrade_Style("FormEmployeeAccrueds/DataTableEmployeeAccrueds", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }

            return true;
        }


        /// <summary>
        /// Introduces budgeting. It creates OA_SourceOfFinancing and OA_Budget, adds budget links
        /// to entries, managerial entries and transactions, and then defines views, view fields,
        /// tasks and styles over them. Each table and column is added before any foreign key, index
        /// or view field that names it.
        /// </summary>
        private bool UpgradeTo_7_0_0_8495()
        {
            // The results of the table and index calls are not checked, so the step continues even
            // if one of them fails.
            Upgrade_AddRemoveTables("OA_SourceOfFinancing", true, false, true);
            // A failed column addition is not fatal: ErrorClear resets ActiveDatabase's error
            // state and the step moves on instead of returning false. Every column addition below
            // follows the same pattern.
            if(!Upgrade_AddRemoveTableFields("OA_SourceOfFinancing", "Name", "nvarchar(100)", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            Upgrade_AddRemoveIndexes("OA_SourceOfFinancing", "IndxOA_SourceOfFinancing1", "Name", true, true);
            
            Upgrade_AddRemoveTables("OA_Budget", true, false, true);
            if(!Upgrade_AddRemoveTableFields("OA_Budget", "OA_SourceOfFinancingID", "int", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            // Comment is the only column in this step with "''" in the fifth argument; the other
            // columns pass an empty string there.
            if (!Upgrade_AddRemoveTableFields("OA_Budget", "Comment", "nvarchar(250)", "true", "''", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_Budget", "Close", "bit", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_Budget", "OA_CurrenciesID", "int", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_Budget", "Name", "nvarchar(100)", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_Budget", "PeriodStartDate", "datetime", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_Budget", "PeriodEndDate", "datetime", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_Budget", "SplitCriteria", "int", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }

            // These two foreign keys follow the additions of the OA_CurrenciesID and
            // OA_SourceOfFinancingID columns and the OA_SourceOfFinancing table above. If they
            // were moved earlier, they would name columns that do not exist yet.
            if (!Upgrade_AddRemoveReference("OA_Budget", "FK_OA_Budget_OA_Currencies", "OA_CurrenciesID", "OA_Currencies", true)) { return false; }
            if (!Upgrade_AddRemoveReference("OA_Budget", "FK_OA_Budget_OA_SourceOfFinancing", "OA_SourceOfFinancingID", "OA_SourceOfFinancing", true)) { return false; }
            // IndxOA_Budget1 covers Name, with the same two true flags as
            // IndxOA_SourceOfFinancing1.
            Upgrade_AddRemoveIndexes("OA_Budget", "IndxOA_Budget1", "Name", true, true);

            // These three int columns hold the links that the view-field chains below read and
            // that the foreign keys in UpgradeTo_7_0_0_8534 constrain.
            if (!Upgrade_AddRemoveTableFields("OA_Entries", "OA_ManagerialEntriesIDCommitment", "int", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "OA_TransactionsIDApprovedBudget", "int", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "OA_CostUnitIDCommitment", "int", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }

            // The key on OA_BudgetID is added only after both this column and the OA_Budget table
            // exist.
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_BudgetID", "int", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "BudgetTransactionType", "tinyint", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveReference("OA_Transactions", "FK_OA_Transactions_OA_Budget", "OA_BudgetID", "OA_Budget", true)) { return false; }

            // Processes two transaction types identified by GUID; if either fails, the step ends.
            if (!Upgrade_OA_TransactionTypes("58840F4F-1719-423E-927E-2B4983ADE94C")) { return false; }
            if (!Upgrade_OA_TransactionTypes("001A7FFF-755E-4408-84ED-6B4B94ED0AE2")) { return false; }

            // The six budget views are created or updated before any view field or style that
            // targets them, and any failure returns false.
            if (!AddUpdateView("ViewOA_SourceOfFinancing", true)) { return false; }
            if (!AddUpdateView("ViewOA_Budget", true)) { return false; }
            if (!AddUpdateView("ViewOA_BudgetEntries", true)) { return false; }
            if (!AddUpdateView("ViewOA_BudgetTransactionEntries", true)) { return false; }
            if (!AddUpdateView("ViewOA_BudgetTransaction", true)) { return false; }
            if (!AddUpdateView("ViewBudgetResults", true)) { return false; }

            // These are the same three chains that UpgradeTo_7_0_0_8534 adds to ViewOA_Entries,
            // here on ViewOA_TransactionEntries: commitment transaction and budget,
            // approved-budget date and cost centre, and commitment cost unit code and name. Each
            // call names a field added by an earlier call, so the order is kept. That later step
            // also rewrites one Description among this view's fields.
            Upgrade_AddRemoveViewFields("ViewOA_TransactionEntries", "", "OA_ManagerialEntriesIDCommitment", "OA_ManagerialEntriesIDCommitment", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_TransactionEntries", "", "OA_TransactionsIDCommitment", "OA_ManagerialEntriesIDCommitment", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "OA_TransactionsID", "OA_ManagerialEntries", "", "", false, "", 1, false, true, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_TransactionEntries", "", "OA_BudgetIDCommitment", "OA_TransactionsID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "OA_BudgetID", "OA_Transactions", "", "", false, "OA_TransactionsIDCommitment", 1, false, true, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_TransactionEntries", "", "Budget", "OA_BudgetID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "Name", "OA_Budget", "", "", false, "OA_BudgetIDCommitment", 0, false, false, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_TransactionEntries", "", "OA_TransactionsIDApprovedBudget", "OA_ManagerialEntriesIDCommitment", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "OA_TransactionsIDApprovedBudget", "OA_ManagerialEntries", "", "", false, "", 1, false, true, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_TransactionEntries", "", "Approved budget transaction date", "OA_TransactionsIDApprovedBudget", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "TransactionDate", "OA_Transactions", "", "", false, "OA_TransactionsIDApprovedBudget", 1, false, false, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_TransactionEntries", "", "OA_CostCentreIDApprovedBudget", "OA_TransactionsIDApprovedBudget", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "OA_CostCentreID", "OA_Transactions", "", "", false, "OA_TransactionsIDApprovedBudget", 1, false, true, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_TransactionEntries", "", "Approved budget cost centre", "OA_CostCentreID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "Name", "OA_CostCentre", "", "", false, "OA_CostCentreIDApprovedBudget", 1, false, false, true, "-1");

            Upgrade_AddRemoveViewFields("ViewOA_TransactionEntries", "", "OA_CostUnitIDCommitment", "OA_ManagerialEntriesIDCommitment", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "OA_CostUnitIDCommitment", "OA_ManagerialEntries", "", "", false, "", 1, false, true, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_TransactionEntries", "", "Commitment cost unit code", "OA_CostUnitIDCommitment", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "Code", "OA_CostUnit", "", "", false, "OA_CostUnitIDCommitment", 22, false, false, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_TransactionEntries", "", "Commitment cost unit", "OA_CostUnitIDCommitment", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "Name", "OA_CostUnit", "", "", false, "OA_CostUnitIDCommitment", 22, false, false, true, "-1");

            // Tasks are linked by GUID: each call's second or third argument names either a task
            // not in this list or one handled by an earlier call. For example, the second call
            // names d88dc312… from the first call in its third argument, the third call names
            // CA3A599A… from the second call, and the eighth call goes back to 923bbe0a… from the
            // fourth call. The list is ordered so that a task comes after any task it names.
            if (!Upgrade_Task("d88dc312-5f14-4abb-9097-21b0190c9d8d", "286725bf-4c03-4177-ac28-cc03717926d7", "", false)) { return false; }
            if (!Upgrade_Task("CA3A599A-722F-408C-AC6F-DB85BB3D8EEF", "", "d88dc312-5f14-4abb-9097-21b0190c9d8d", false)) { return false; }
            if (!Upgrade_Task("2650D78B-CA46-49FE-A86D-54E00EE444F4", "CA3A599A-722F-408C-AC6F-DB85BB3D8EEF", "", false)) { return false; }
            if (!Upgrade_Task("923bbe0a-0b4d-49e1-a763-1af327894899", "2650D78B-CA46-49FE-A86D-54E00EE444F4", "", false)) { return false; }
            if (!Upgrade_Task("84DE8539-2302-4F42-A290-452A2953AFCD", "", "923bbe0a-0b4d-49e1-a763-1af327894899", false)) { return false; }
            if (!Upgrade_Task("69c93341-7149-4df8-bd18-4390876b362e", "84DE8539-2302-4F42-A290-452A2953AFCD", "", false)) { return false; }
            if (!Upgrade_Task("F528B934-F7E1-4A2B-92DC-F108852C3239", "69c93341-7149-4df8-bd18-4390876b362e", "", false)) { return false; }
            if (!Upgrade_Task("1b5cc1e3-fd83-4f01-9879-128e4e20d669", "923bbe0a-0b4d-49e1-a763-1af327894899", "", false)) { return false; }
            if (!Upgrade_Task("25DCA357-D350-499D-A121-17894F904530", "", "1b5cc1e3-fd83-4f01-9879-128e4e20d669", false)) { return false; }

            // Grid styles for the budget and source-of-financing forms, each based on StyleOris.
            if (!Upgrade_Style("FormBudgetEntries", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormBudget", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormBudgetResults", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormBudgetTransactions", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormSourceOfFinancing", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }

            // Three styles target BudgetTransactionEntries under FormBudgetTransactionUpdate with
            // the suffixes 0, 1 and 2, and each is set by its own call.
            if (!Upgrade_Style("FormBudgetTransactionUpdate/BudgetTransactionEntries/0", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormBudgetTransactionUpdate/BudgetTransactionEntries/1", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormBudgetTransactionUpdate/BudgetTransactionEntries/2", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            
            return true;
        }


        /// <summary>
        /// Adds codes and a parent hierarchy to cost units and item groups and back-fills the new
        /// item-group columns. It then adds matching view fields and an account-name field to three
        /// account statement views, and finally refreshes a task, macros and styles.
        /// </summary>
        private bool UpgradeTo_7_0_0_8444()
        {
            // As in the other steps, a failed column addition is cleared and skipped rather than
            // ending the step.
            if (!Upgrade_AddRemoveTableFields("OA_CostUnit", "Code", "nvarchar(50)", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            // The same index name is handled twice: first over Name with both flags false, then
            // over Name,Code with both flags true. Keeping this order means the Name,Code
            // definition is the one applied last.
            Upgrade_AddRemoveIndexes("OA_CostUnit", "IndxOA_CostUnit1", "Name", false, false);
            Upgrade_AddRemoveIndexes("OA_CostUnit", "IndxOA_CostUnit1", "Name,Code", true, true);
            if (!Upgrade_AddRemoveTableFields("OA_ItemGroup", "Code", "nvarchar(50)", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_ItemGroup", "ParentID", "int", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_ItemGroup", "Level", "int", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_ItemGroup", "Leaf", "bit", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_ItemGroup", "Code", "nvarchar(50)", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            // The same two-call pattern is used for IndxOA_ItemGroup1. It comes after the Code
            // column is added, so the Name,Code definition can include that column.
            Upgrade_AddRemoveIndexes("OA_ItemGroup", "IndxOA_ItemGroup1", "Name", false, false);
            Upgrade_AddRemoveIndexes("OA_ItemGroup", "IndxOA_ItemGroup1", "Name,Code", true, true);
            // Sets NULLs in the three new item-group columns to 0, so an existing row ends up with
            // ParentID 0, Level 0 and Leaf 0, while a row that already holds a value is left as it
            // is. These updates have to run after the columns are added above, and their results
            // are not checked.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_ItemGroup] SET [ParentID]=0 WHERE [ParentID] IS NULL", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_ItemGroup] SET [Level]=0 WHERE [Level] IS NULL", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_ItemGroup] SET [Leaf]=0 WHERE [Leaf] IS NULL", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);

            // ViewOA_CostUnit shows its Code and a Parent Code read from the Code column of
            // OA_CostUnit through ParentID.
            Upgrade_AddRemoveViewFields("ViewOA_CostUnit", "", "Code", "Code", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_CostUnit", "", "Parent Code", "ParentID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "Code", "OA_CostUnit", "", "", false, "", 0, false, true, true, "-1");

            // In ViewOA_ItemGroup, the Code column is shown under the label CPV code. Parent Item
            // Group and Parent Code read the Name and Code of OA_ItemGroup through ParentID.
            Upgrade_AddRemoveViewFields("ViewOA_ItemGroup", "", "CPV code", "Code", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_ItemGroup", "", "ParentID", "ParentID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_ItemGroup", "", "Level", "Level", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_ItemGroup", "", "Leaf", "Leaf", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_ItemGroup", "", "Parent Item Group", "ParentID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "Name", "OA_ItemGroup", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_ItemGroup", "", "Parent Code", "ParentID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "Code", "OA_ItemGroup", "", "", false, "", 0, false, true, true, "-1");

            // These two helper fields read OA_ItemsID and OA_DebitorCreditorID, each from its own
            // table, and pass Account in the string before the number, the same string the Account
            // name field below uses.
            Upgrade_AddRemoveViewFields("ViewOA_AccountStatement", "", "AccountOA_ItemsID", "OA_ItemsID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "OA_ItemsID", "OA_Items", "", "", false, "Account", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields("ViewOA_AccountStatement", "", "AccountOA_DebitorCreditorID", "OA_DebitorCreditorID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "OA_DebitorCreditorID", "OA_DebitorCreditor", "", "", false, "Account", 0, false, true, true, "-1");
            // Account name is an SQL expression rather than a column, and these three calls are
            // the only ones in the file with true in the third boolean. Worked case: an account
            // whose OA_ItemsID points to an item with Code A1 and Name Cash yields 'A1 Cash'. If
            // OA_ItemsID is NULL but OA_DebitorCreditorID is set, the debtor/creditor's code and
            // name are joined the same way. If both are NULL, the result is the account's own
            // Name. The CAST fixes the type at nvarchar(500).
            Upgrade_AddRemoveViewFields("ViewOA_AccountStatement", "", "Account name", "CAST((CASE WHEN [OA_Accounts2].[OA_ItemsID] IS NOT NULL THEN [OA_Items2].[Code]+ ' ' + [OA_Items2].[Name] WHEN [OA_Accounts2].[OA_DebitorCreditorID] IS NOT NULL THEN [OA_DebitorCreditor2].[Code]+ ' ' + [OA_DebitorCreditor2].[Name] ELSE [OA_Accounts2].[Name] END)AS nvarchar(500))", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, true, false, "", "", "", "", false, "Account", 0, false, true, true, "-1");

            // The same expression is used in the detailed and detailed-stock statement views, so a
            // change to one copy has to be made to all three.
            Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailed", "", "Account name", "CAST((CASE WHEN [OA_Accounts2].[OA_ItemsID] IS NOT NULL THEN [OA_Items2].[Code]+ ' ' + [OA_Items2].[Name] WHEN [OA_Accounts2].[OA_DebitorCreditorID] IS NOT NULL THEN [OA_DebitorCreditor2].[Code]+ ' ' + [OA_DebitorCreditor2].[Name] ELSE [OA_Accounts2].[Name] END)AS nvarchar(500))", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, true, false, "", "", "", "", false, "Account", 0, false, true, true, "-1");

            Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailedStock", "", "Account name", "CAST((CASE WHEN [OA_Accounts2].[OA_ItemsID] IS NOT NULL THEN [OA_Items2].[Code]+ ' ' + [OA_Items2].[Name] WHEN [OA_Accounts2].[OA_DebitorCreditorID] IS NOT NULL THEN [OA_DebitorCreditor2].[Code]+ ' ' + [OA_DebitorCreditor2].[Name] ELSE [OA_Accounts2].[Name] END)AS nvarchar(500))", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, true, false, "", "", "", "", false, "Account", 0, false, true, true, "-1");

            // The macro name is passed exactly as written, including its trailing space.
            if (!Upgrade_Macro("FormDebitorCreditors_ToolBoxButtonCustomerByCode ", "", "", false)) { return false; }
            // Links task 249ab09e… to de3869dd… in the second argument; if this fails, the step
            // ends.
            if (!Upgrade_Task("249ab09e-0337-485b-aad4-44eb61f9612a", "de3869dd-f5e1-455d-a094-b59743568157", "", false)) { return false; }
            // Changes a lower-case j stored in WorkedDaysColumnInAccruedTable to an upper-case J,
            // so a row holding 'j' ends up holding 'J'; other values are unchanged.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_SalaryParameters] SET [WorkedDaysColumnInAccruedTable] = 'J' WHERE [WorkedDaysColumnInAccruedTable] = 'j'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);


            // Most of these macro names are refreshed again in UpgradeTo_7_0_0_8534; each call
            // here stops the step on failure.
            if (!Upgrade_Macro("FormFixedAssets_WriteOff", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormFixedAssets_Income", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormFixedAssets_Revaluation", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormFixedAssets_AccrueOfDepreciation", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportXMLFromTBC", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportXMLFromPCB", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportXMLFromLiberty", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportXMLFromBOG", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportXMLFromAS", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportWSFromTBC", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportWSFromPCB", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportWSFromBOG", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportWSFromTERA", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportWSFromLiberty", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportWSBasisBank", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportBankStatement", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormSupplyOperations_UploadVAT", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormAcceptOperations_WaybillBulkDownload", "", "", false)) { return false; }

            // Styles for the cost unit, item group and account statement forms, each based on
            // StyleOris.
            if (!Upgrade_Style("FormCostUnit", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormItemGroup", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormAccountStatement", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("FormAccountStatementDetailed", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }

            // Reaching this point means every checked call succeeded; the unchecked calls above
            // may still have failed without stopping the step.
            return true;
        }
    }
}
