/*
 * Database upgrade steps that move a schema to version 7.0.0.8964, as part of the partial
 * DatabaseUpgrader class; the 7.0.0.8953 step makes no changes. UpgradeTo_7_0_0_8964 runs a fixed
 * sequence: it adds a bank statement matching table with its fields and index, adds columns to
 * agreement items and transactions, then adds view fields, converts a date column, and refreshes
 * views, macros, styles and tasks. Failures while adding table columns are cleared through
 * ActiveDatabase.ErrorClear and the step goes on. A false result from a view-field, view, macro,
 * style or task step returns false at once, so none of the later steps run. The two view helpers
 * and the column conversion ignore the results of their own calls.
 */
using System.Windows.Forms;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        private bool UpgradeTo_7_0_0_8964()
        {
            // The result of creating the table is ignored; if that failed, the field calls below
            // fail too and their errors are cleared.
            Upgrade_AddRemoveTables("OA_AccountsMatchingInBankStatement", true, false, true);

            // Each column is added on its own, and a false result only clears the error left on
            // ActiveDatabase. This lets the upgrade go on past a column it cannot add, for example
            // on a second run.
            if (!Upgrade_AddRemoveTableFields("OA_AccountsMatchingInBankStatement", "AccountInBank", "nvarchar(50)", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            // This is the only column here given a quoted empty SQL string as its default
            // argument; the other calls pass an empty argument.
            if (!Upgrade_AddRemoveTableFields("OA_AccountsMatchingInBankStatement", "CorrespondentAccount", "nvarchar(50)", "true", "''", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_AccountsMatchingInBankStatement", "CorrespondentAccountName", "nvarchar(255)", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_AccountsMatchingInBankStatement", "AccountInOA", "nvarchar(50)", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_AccountsMatchingInBankStatement", "AccountNameInOA", "nvarchar(255)", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_AccountsMatchingInBankStatement", "IsDebitAmount", "bit", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_AccountsMatchingInBankStatement", "IsCreditAmount", "bit", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            // The index covers four of the columns added just above, so it has to come after them.
            // Its result is ignored.
            Upgrade_AddRemoveIndexes("OA_AccountsMatchingInBankStatement", "IndxOA_AccountsMatchingInBankStatement1", "AccountInBank, CorrespondentAccount, IsDebitAmount, IsCreditAmount", true, true);

            if (!Upgrade_AddRemoveTableFields("OA_AgreementItems", "ReflectInBudgetResource", "bit", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            // These three transaction columns back the OA_ManagerialEntriesIDCommitment,
            // OA_CostUnitIDApprovedBudget and OA_CostUnitID view fields that
            // AddBankLinkFieldsToView adds below.
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_ManagerialEntriesIDCommitment", "int", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_CostUnitIDApprovedBudget", "int", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_CostUnitID", "int", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }

            // Unlike the table columns, a failure to add this view field ends the upgrade with
            // false. The two calls differ only in the view name and the numeric argument, 60 here
            // and 0 for the analyse view.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AgreementItems", "", "Reflect in budget resource", "ReflectInBudgetResource", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 60, false, false, true, "-1")) { return false; }
            if (!Upgrade_AddRemoveViewFields("ViewOA_AgreementItemsAnalyse", "", "Reflect in budget resource", "ReflectInBudgetResource", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) { return false; }

            // These helpers return void and ignore their inner results, so a view that cannot take
            // the fields does not stop the upgrade. ViewOA_BusinessTrip goes through both helpers
            // and so gets both sets of fields.
            AddUserFieldToManagerialTransactionView("ViewOA_AcceptOperations");
            AddUserFieldToManagerialTransactionView("ViewOA_BudgetTransaction");
            AddUserFieldToManagerialTransactionView("ViewOA_BusinessTrip");
            AddUserFieldToManagerialTransactionView("ViewOA_InventoryOperations");
            AddUserFieldToManagerialTransactionView("ViewOA_OrdersFromByuers");
            AddUserFieldToManagerialTransactionView("ViewOA_OrdersOfTransfers");
            AddUserFieldToManagerialTransactionView("ViewOA_OrdersToSupplyers");
            AddUserFieldToManagerialTransactionView("ViewOA_ProformaInvoices");
            AddUserFieldToManagerialTransactionView("ViewOA_PurchasePlanTransaction");
            AddUserFieldToManagerialTransactionView("ViewOA_ReturnFromCustomerOperations");
            AddUserFieldToManagerialTransactionView("ViewOA_ReturnToSupplierOperations");
            AddUserFieldToManagerialTransactionView("ViewOA_SupplyOperations");
            AddUserFieldToManagerialTransactionView("ViewOA_TransferOperations");
            AddUserFieldToManagerialTransactionView("ViewOA_WriteOffOperations");
            AddBankLinkFieldsToView("ViewOA_BankTransfers");
            AddBankLinkFieldsToView("ViewOA_BankTransferForeign");
            AddBankLinkFieldsToView("ViewOA_CashIncomeOrders");
            AddBankLinkFieldsToView("ViewOA_CashOutlayOrders");
            AddBankLinkFieldsToView("ViewOA_BusinessTrip");

            // This runs after all view-field changes and before the views are rebuilt, and it
            // never affects the result.
            UpdateBudgetTransactionDateInEntriesTable();

            // From here on, every step returns false as soon as one fails. Steps above the failing
            // one have already run.
            if (!Upgrade_Macro("FormDebitorCreditors_ToolBoxButtonBulkUpdate", "", "", false)) { return false; }

            // Both views are rebuilt after the column conversion above.
            if (!AddUpdateView("ViewOA_BudgetEntries", true)) { return false; }
            if (!AddUpdateView("ViewOA_BudgetTransaction", true)) { return false; }

            if (!Upgrade_Macro("FormEntries_ToolBoxButtonEntriesBulkUpdate", "", "", false)) { return false; }


            if (!Upgrade_Style("FormAgreementsUpdate/AgreementItems", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }

            // These five are the views that received bank link fields above. The helper itself
            // does not restyle them, unlike AddUserFieldToManagerialTransactionView.
            if (!Upgrade_Style("ViewOA_BankTransfers", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("ViewOA_BankTransferForeign", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("ViewOA_CashIncomeOrders", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("ViewOA_CashOutlayOrders", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }
            if (!Upgrade_Style("ViewOA_BusinessTrip", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) { return false; }

            if (!Upgrade_Macro("FormFixedAssets_CheckBalances", "", "", false)) { return false; }

            if (!Upgrade_Macro("FormFixedAssets_Desintegration", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormFixedAssets_Integration", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportTreasuryPaymentsFromExcel", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormEmployeeAccrueds_ToolBoxButtonBulkUpdate", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormBudgetResults_Actual", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormBudgetResults_Approved", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormBudgetResults_Modified", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormBudgetResults_Commitment", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormPurchasePlanResults_Modified", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormPurchasePlanResults_Approved", "", "", false)) { return false; }
            if (!Upgrade_Macro("NonBalance_WriteOffOnRespPerson", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormWriteOffOperations_WriteOffOnRespPerson", "", "", false)) { return false; }

            // Task identifiers are passed as they stand. The second argument of the second call
            // below repeats the first identifier of the first call, so these two calls keep their
            // order.
            if (!Upgrade_Task("f3a7bffe-9fdc-4c51-a0a8-61b41c192114", "", "73719d41-55a3-4a70-9b15-a9b0517d1092", false)) { return false; }

            if (!Upgrade_Macro("ImportBankStatement", "", "", false)) { return false; }
            if (!Upgrade_Macro("ImportTreasuryPaymentsFromExcel", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormBudgetResults_Commitment(Agreement)", "", "", false)) { return false; }
            if (!Upgrade_Macro("FormBudgetResults_Commitment(Actual)", "", "", false)) { return false; }

            if (!Upgrade_Task("7c929c21-237d-4395-8354-25fe72c283b6", "c1cf28af-c679-4f0b-b8f9-2488ca60f024", "", false)) { return false; }
            if (!Upgrade_Task("24f5fbb8-3d47-4a54-a702-db4731afe30c", "7c929c21-237d-4395-8354-25fe72c283b6", "", false)) { return false; }

            if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso", "", "", false)) { return false; }

            return true;

            
        }


        /// <summary>
        /// Adds the same set of fields to the given view. Each key column appears first as a plain
        /// field with empty lookup arguments, followed by display fields that name a column and a
        /// table, such as Code and Name from OA_CostUnit. Every call's result is ignored, and the
        /// caller never checks it either.
        /// </summary>
        private void AddBankLinkFieldsToView(string ViewName)
        {
            Upgrade_AddRemoveViewFields(ViewName, "", "OA_ManagerialEntriesIDCommitment", "OA_ManagerialEntriesIDCommitment", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1");
            // This field looks up OA_TransactionsID in OA_ManagerialEntries through
            // OA_ManagerialEntriesIDCommitment. Its caption is what the next call names as its
            // source, so this call must come first.
            Upgrade_AddRemoveViewFields(ViewName, "", "OA_TransactionsIDCommitment", "OA_ManagerialEntriesIDCommitment", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "OA_TransactionsID", "OA_ManagerialEntries", "", "", false, "", 0, false, true, true, "-1");
            // The Commitment field reads DocumentNumber from OA_Transactions through the
            // OA_TransactionsIDCommitment field above, giving a two-step lookup: commitment entry,
            // then transaction, then document number.
            Upgrade_AddRemoveViewFields(ViewName, "", "Commitment", "OA_TransactionsID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "DocumentNumber", "OA_Transactions", "", "", false, "OA_TransactionsIDCommitment", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields(ViewName, "", "OA_CostUnitIDApprovedBudget", "OA_CostUnitIDApprovedBudget", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields(ViewName, "", "Approved budget cost unit code", "OA_CostUnitIDApprovedBudget", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "Code", "OA_CostUnit", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields(ViewName, "", "Approved budget cost unit", "OA_CostUnitIDApprovedBudget", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "Name", "OA_CostUnit", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields(ViewName, "", "OA_CostUnitID", "OA_CostUnitID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields(ViewName, "", "Cost unit code", "OA_CostUnitID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "Code", "OA_CostUnit", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields(ViewName, "", "Cost unit", "OA_CostUnitID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "Name", "OA_CostUnit", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields(ViewName, "", "OA_CostCentreID", "OA_CostCentreID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1");
            // This Cost centre call passes false where every other call in this helper passes true
            // in the same position. Keep that difference when copying rows.
            Upgrade_AddRemoveViewFields(ViewName, "", "Cost centre", "OA_CostCentreID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "Name", "OA_CostCentre", "", "", false, "", 0, false, false, true, "-1");
            Upgrade_AddRemoveViewFields(ViewName, "", "OA_BudgetID", "OA_BudgetID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields(ViewName, "", "Budget", "OA_BudgetID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "Name", "OA_Budget", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields(ViewName, "", "OA_AgreementsID", "OA_AgreementsID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields(ViewName, "", "Agreement", "OA_AgreementsID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "Number", "OA_Agreements", "", "", false, "", 0, false, true, true, "-1");

        }

        /// <summary>
        /// Adds user and department key fields with their lookups, plus the CreateDate and
        /// LastUpdateDate fields, to the given view, then restyles it. No result is checked, so the
        /// caller cannot see a failure.
        /// </summary>
        private void AddUserFieldToManagerialTransactionView(string ViewName)
        {
            Upgrade_AddRemoveViewFields(ViewName, "", "OA_UsersID", "OA_UsersID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields(ViewName, "", "User", "OA_UsersID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "UserName", "OA_Users", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields(ViewName, "", "OA_DepartmentsID", "OA_DepartmentsID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields(ViewName, "", "Department", "OA_DepartmentsID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "Name", "OA_Departments", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields(ViewName, "", "Create date", "CreateDate", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_AddRemoveViewFields(ViewName, "", "Last update date", "LastUpdateDate", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1");
            Upgrade_Style(ViewName, "StyleOris", VELVETRO.StyleTypeENUM.GridStyle);
        }

        /// <summary>
        /// Converts OA_Entries.BudgetTransactionDate only while its stored type is int. Once the
        /// type reads anything else the step does nothing, so running the upgrade again is
        /// harmless.
        /// </summary>
        private void UpdateBudgetTransactionDateInEntriesTable()
        {
            // The type is read from INFORMATION_SCHEMA.COLUMNS through whichever connection and
            // transaction ActiveDatabase holds. The check below is an exact, case-sensitive string
            // match on "int".
            string dataType = MyORIS_Tools.GetValue("SELECT DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'OA_Entries' AND COLUMN_NAME='BudgetTransactionDate'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (dataType == "int")
            {
                // The int column is re-added as datetime under the same name, its values copied
                // through a saved column and converted, so existing budget transaction dates are
                // kept.
                ChangeFieldType("OA_Entries", "BudgetTransactionDate", "int", "datetime", "true", "");
                // Errors left by the conversion are cleared here and not reported. The
                // conversion never stops the upgrade.
                ActiveDatabase.ErrorClear();
            }
        }

        /// <summary>
        /// No schema changes belong to this version, so this step always returns true.
        /// </summary>
        private bool UpgradeTo_7_0_0_8953()
        {
            return true;
        }
    }
}
