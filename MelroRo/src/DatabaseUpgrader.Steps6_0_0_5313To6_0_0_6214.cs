/*
 * Holds the database upgrade steps for versions 6.0.0.5313 through 6.0.0.6214, one private method
 * per target version. Each step sets the progress bar and status label, then applies its changes
 * in a fixed order. The changes are grid styles, view field definitions, macros, tasks, table
 * columns, indexes and raw SQL, made through helper methods and MyDORVOTRO_Tools.RunSQLCommand.
 * Every helper result is checked at once, and the step returns false at the first failure without
 * running the later changes. All steps but UpgradeTo_6_0_0_5313 then pass ActiveDatabase to
 * ErrorAnalizer and report true only if that check passes too.
 */
using System;
using OA_BusinessObject;
using OA_InterfaceTools;
using System.Windows.Forms;
using VELVETRO;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        //6.0.0.6214
        private Boolean UpgradeTo_6_0_0_6214()
        {
            // Starts the 6.0.0.6214 step: four form grid styles, the expense account field on the
            // supply operations view, nine return item fields rebuilt in two passes, and two
            // macros.
            MyORIS_Interface.Progress(-1);
            // The label names the target version, so a step that stops with false can be matched
            // to the version it was applying.
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.6214");

            // Each change is guarded the same way: a false result ends the step at once, so the
            // later changes in this method are not attempted and the caller gets false.
            if (!Upgrade_Style("FormWriteOffOperations", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormReturnToSupplierOperations", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormReturnFromCustomers", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormParameters", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            // This call and the next form a pair for the same view and description: the first
            // passes an empty source column, an empty id and false in the position before "-1",
            // and the second supplies the column, an id and true.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperations", "", "Expense account for fixed asset write off", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            // The second call of the pair binds the field to
            // OA_ExpenseAccountForFixedAssetWriteOffID and shows it through the Account column of
            // OA_Accounts.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperations", "", "Expense account for fixed asset write off", "OA_ExpenseAccountForFixedAssetWriteOffID", "6302b4d9-161b-484a-8a4a-52ba873997ca", false, false, false, false, "Account", "OA_Accounts", "", "", false, "", -1, false, false, true, "-1")) return false;

            // First pass over the return item fields: all nine descriptions get the empty-source,
            // false form. The second pass below uses the full form, so every description is
            // handled by the first pass before any is defined again.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Price", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Excise", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "ExciseRate", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Quantity", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "VAT", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "VATRate", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Unit prime cost", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Prime cost", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Register parent account", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            

            // Second pass, in the same order as the first. Most fields map to a column of the same
            // name; Unit prime cost, Prime cost and Register parent account map to differently
            // named columns.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Price", "Price", "3dcfd081-757d-414d-be80-0a2504c44522", false, false, false, false, "", "", "", "", false, "", -1, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Excise", "Excise", "77cb151e-28cd-45f3-bde7-556ac25339da", false, false, false, false, "", "", "", "", false, "", -1, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "ExciseRate", "ExciseRate", "0006910c-092d-4c30-b83f-9b053de554f1", false, false, false, false, "", "", "", "", false, "", -1, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Quantity", "Quantity", "8404fff4-1bc1-4143-8935-e7eecd7f0553", false, false, false, false, "", "", "", "", false, "", -1, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "VAT", "VAT", "b30efb26-444b-456b-8d22-9c2281076ea1", false, false, false, false, "", "", "", "", false, "", -1, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "VATRate", "VATRate", "ff21b2ef-523d-4c52-bfb7-d8443a5d41cb", false, false, false, false, "", "", "", "", false, "", -1, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Unit prime cost", "UnitPrimeCost", "c048cf8f-616f-4ada-a09d-c56c7c988f2e", false, false, false, false, "", "", "", "", false, "", -1, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Prime cost", "PrimeCost", "3c6312ba-ee29-4fa2-8a79-8156fbcd86cb", false, false, false, false, "", "", "", "", false, "", -1, false, false, true, "-1")) return false;
            // Unlike the other eight fields, Register parent account points to OA_AccountsID with
            // an OA_Accounts lookup shown by Account, and passes 1 where the rest pass -1.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperationItems", "", "Register parent account", "OA_AccountsID", "4b0ef407-df0d-4b6e-bf19-dd482e2afa1a", false, false, false, false, "Account", "OA_Accounts", "", "", false, "", 1, false, false, true, "-1")) return false;

            // Both toolbox option macros are applied with the same empty arguments and false flag.
            if (!Upgrade_Macro("FormDebitorCreditorBalances_ToolBoxButtonOptions", "", "", false)) return false;
            if (!Upgrade_Macro("FormItemsBalances_ToolBoxButtonOptions", "", "", false)) return false;
            
            // Final check of the step: even when every helper returned true, a failure reported by
            // ErrorAnalizer makes the step return false.
            if (!ErrorAnalizer(ActiveDatabase)) return false;
            return true;
        }

        //6.0.0.6176
        private Boolean UpgradeTo_6_0_0_6176()
        {
            // Starts the 6.0.0.6176 step, which only applies grid styles to entry, document,
            // report, fixed asset, salary and manufacturing forms.
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.6176");

            // FormEntries gets two styles, StyleDorvotroBreaf first and StyleDorvotro second, in
            // separate guarded calls.
            if (!Upgrade_Style("FormEntries", "StyleDorvotroBreaf", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormEntries", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            
            if (!Upgrade_Style("FormFormMacroTransactions", "DorvotroStyle", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormBankTransfers", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormBankTransferForeign", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormCashIncomeOrders", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormCashOutlayOrders", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormProformaInvoices", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormAcceptOperations", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormSupplyOperations", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormReturnToSupplierOperations", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormReturnFromCustomers", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            if (!Upgrade_Style("FormBalances", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormTurnover", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormAccountBalances", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormAccountStatement", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormAccountStatementDetailed", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormJournalOrder", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormCashFlow", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormMemorial", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormItemsBalances", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormTrialBalance", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormProfitAndLoss", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            
            if (!Upgrade_Style("FormTransactions", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormFixedAssets", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormFixedAssetsStatement", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormFixedAssetsStatementDetailed", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            // A name with a slash addresses a data table inside a form, here the employee accrueds
            // table of FormEmployeeAccrueds, rather than the form's own grid.
            if (!Upgrade_Style("FormEmployeeAccrueds/DataTableEmployeeAccrueds", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormSalaryResults", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormSalaryResultsArchive", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormSalaryAccruedsArchive", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            if (!Upgrade_Style("FormManufacturingDesigns", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            // Each manufacturing form is styled first, then its BOM data table through the
            // form/table path form.
            if (!Upgrade_Style("FormManufacturingDesigns/DataTableManufacturingDesignsBOM", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            if (!Upgrade_Style("FormManufacturingExecutions", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormManufacturingExecutions/DataTableManufacturingExecutionsBOM", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            
            // No change in this step is left unchecked: a false from any style call returns before
            // this final ErrorAnalizer call.
            if (!ErrorAnalizer(ActiveDatabase)) return false;

            return true;
        }
        
        //6.0.0.6038
        private Boolean UpgradeTo_6_0_0_6038()
        {
            // Starts the 6.0.0.6038 step: a new OA_Parameters column, two macros and one grid
            // style.
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.6038");

            // Adds the WOBConvertorStatus column of type bit to OA_Parameters.
            if (!Upgrade_AddRemoveTableFields("OA_Parameters", "WOBConvertorStatus", "bit", "true", "", true, false)) return false;
            // SalaryAccruedReport is also applied in UpgradeTo_6_0_0_6037; this step applies it
            // again with the same arguments.
            if (!Upgrade_Macro("SalaryAccruedReport", "", "", false)) return false;
            if (!Upgrade_Macro("RecalculateWriteOffAmontByStockValues", "", "", false)) return false;

            if (!Upgrade_Style("FormSalaryAccruedFields", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            if (!ErrorAnalizer(ActiveDatabase)) return false;

            return true;
        }

        //6.0.0.6037
        private Boolean UpgradeTo_6_0_0_6037()
        {
            // Starts the 6.0.0.6037 step: three salary macros, then grid styles for three salary
            // forms.
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.6037");

            // Macros come before styles, and a failing macro stops the step before any style is
            // applied.
            if (!Upgrade_Macro("SalaryAccruedReport", "", "", false)) return false;
            if (!Upgrade_Macro("SalaryAccruedEntries", "", "", false)) return false;
            if (!Upgrade_Macro("SalaryPaymentEntries", "", "", false)) return false;
            

            if (!Upgrade_Style("FormSalaryResults", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormSalaryResultsArchive", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormSalaryAccruedsArchive", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            if (!ErrorAnalizer(ActiveDatabase)) return false;

            

            return true;
        }

        //6.0.0.5936
        private Boolean UpgradeTo_6_0_0_5936()
        {
            // Starts the 6.0.0.5936 step: rebuilds the cost centre fields on the return operations
            // view, adds a department comment, and makes department and position title names
            // unique before indexing them.
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.5936");

            // Both cost centre descriptions get the empty form first, so both are handled before
            // either is defined again below.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "OA_CostCentreID", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Cost centre", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            // Cost centre shows the Name of OA_CostCentre through ViewOA_CostCentre, keyed by
            // OA_CostCentreID; the next call exposes that same id under its own description.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "Cost centre", "OA_CostCentreID", "601ff230-1f1e-4e10-bcad-02d347417236", false, false, false, false, "Name", "OA_CostCentre", "ViewOA_CostCentre", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ReturnFromCustomerOperations", "", "OA_CostCentreID", "OA_CostCentreID", "eb93f9c7-8ae4-43a7-aaea-002b6d18f7db", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            

            //OA_EmployeeDepartment shesworeba.
            if (!Upgrade_AddRemoveTableFields("OA_EmployeeDepartment", "Comment", "nvarchar(500)", "true", "", true, false)) return false;
            // The Comment column must exist in the table before this view field binds to it, so
            // the table change runs first.
            if (!Upgrade_AddRemoveViewFields("ViewOA_EmployeeDepartment", "", "Comment", "Comment", "46c50ab9-eefe-4ae8-9780-baa94e958098", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            // Renames duplicate department names so that only the row with the lowest id keeps the
            // plain name. Example: ids 3 and 7 both named Sales give Sales and Sales_7. The call's
            // return value is not used; the next line is the check.
            MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_EmployeeDepartment] SET [Name]=[Name] + '_' + CAST([OA_EmployeeDepartmentID] AS NVARCHAR) WHERE [OA_EmployeeDepartmentID] NOT IN (SELECT MIN([OA_EmployeeDepartmentID]) FROM OA_EmployeeDepartment GROUP BY [Name])", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
            if (!ErrorAnalizer(ActiveDatabase)) return false;
            // The index on Name is built only after the rename, so rows that shared a name no
            // longer collide on it.
            if (!Upgrade_AddRemoveIndexes("OA_EmployeeDepartment", "IndxOA_EmployeeDepartment1", "Name", true, true)) return false;
            
            //OA_EmployeePositionTitle shesworeba
            MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_EmployeePositionTitle] SET [Name]=[Name] + '_' + CAST([OA_EmployeePositionTitleID] AS NVARCHAR) WHERE [OA_EmployeePositionTitleID] NOT IN (SELECT MIN([OA_EmployeePositionTitleID]) FROM OA_EmployeePositionTitle GROUP BY [Name],[OA_EmployeeDepartmentID])", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
            // The UPDATE just above groups by Name and OA_EmployeeDepartmentID, so a title
            // repeated in two departments keeps its name in both; only repeats within one
            // department get the _id suffix, matching the two columns of this index.
            if (!Upgrade_AddRemoveIndexes("OA_EmployeePositionTitle", "IndxOA_EmployeePositionTitle1", "Name, OA_EmployeeDepartmentID", true, true)) return false;
            
            // One ErrorAnalizer call covers both the position title UPDATE and the index change
            // above.
            if (!ErrorAnalizer(ActiveDatabase)) return false;
            return true;
        }

        //6.0.0.5775
        private Boolean UpgradeTo_6_0_0_5775()
        {
            // Starts the 6.0.0.5775 step: four salary result macros and four tasks.
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.5775");

            if (!Upgrade_Macro("FormSalaryResults_EmployeeSalaryAccrueds", "", "", false)) return false;
            if (!Upgrade_Macro("FormSalaryResults_EmployeeSalaryPayments", "", "", false)) return false;
            if (!Upgrade_Macro("FormSalaryResultsArchive_EmployeeSalaryAccrueds", "", "", false)) return false;
            if (!Upgrade_Macro("FormSalaryResultsArchive_EmployeeSalaryPayments", "", "", false)) return false;
            // The tasks are identified by GUID, with the second id shared in pairs: the first two
            // tasks share one value and the last two share another.
            if (!Upgrade_Task("39d55777-3d3d-4d52-887d-64f00d5e2bdb", "", "4F2C7595-BEDB-4595-9E6C-BF0CD1F85DE3", false)) return false;
            if (!Upgrade_Task("399e6f9c-3032-465d-bc37-bb119b3706da", "", "4F2C7595-BEDB-4595-9E6C-BF0CD1F85DE3", false)) return false;
            if (!Upgrade_Task("23a5fbbc-96f8-4d5e-9599-c449f0d73ce0", "", "DB3C8D0E-ACF2-4AD4-9CDD-0C7D03BFC7D8", false)) return false;
            if (!Upgrade_Task("948c23d0-13c2-4546-9f68-3c21964d3a95", "", "DB3C8D0E-ACF2-4AD4-9CDD-0C7D03BFC7D8", false)) return false;

            if (!ErrorAnalizer(ActiveDatabase)) return false;
            return true;
        }

        //6.0.0.5632
        private Boolean UpgradeTo_6_0_0_5632()
        {
            // Starts the 6.0.0.5632 step, which rebuilds the account name field of the salary
            // accounts view on top of two new lookup fields.
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.5632");

            // The old Account name field goes first, so the expression added below does not meet
            // an existing definition.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccounts", "", "Account name", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            // The debtor-creditor and item lookups are added before Account name, whose expression
            // reads from OA_DebitorCreditor1 and OA_Items1.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccounts", "", "OA_DebitorCreditorID", "OA_DebitorCreditorID", "17911cc1-04ad-421d-994b-52bece8ef9e7", false, false, false, false, "OA_DebitorCreditorID", "OA_DebitorCreditor", "ViewOA_Organizations", "", false, "Account", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccounts", "", "OA_ItemsID", "OA_ItemsID", "a6aa857f-da29-4f65-85f7-bb4b1c90d405", false, false, false, false, "OA_ItemsID", "OA_Items", "ViewOA_Items", "", false, "Account", 0, false, true, true, "-1")) return false;
            // The name is picked in order: item code and name if OA_ItemsID is set, else
            // debtor-creditor code and name, else the account's own name, cast to nvarchar(500).
            // Example: item A1 named Flour gives "A1 Flour", even if a debtor-creditor is also
            // set.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccounts", "", "Account name", "CAST((CASE WHEN [OA_Accounts1].[OA_ItemsID] IS NOT NULL THEN [OA_Items1].[Code]+ ' ' + [OA_Items1].[Name] WHEN [OA_Accounts1].[OA_DebitorCreditorID] IS NOT NULL THEN [OA_DebitorCreditor1].[Code]+ ' ' + [OA_DebitorCreditor1].[Name] ELSE [OA_Accounts1].[Name] END)AS nvarchar(500))", "42bbe477-d288-46e0-afcf-6b8812269ce6", false, false, true, false, "", "", "", "", false, "", 1, false, false, true, "-1")) return false;
            
            if (!ErrorAnalizer(ActiveDatabase)) return false;

            return true;
        }

        //6.0.0.5631
        private Boolean UpgradeTo_6_0_0_5631()
        {
            // Starts the 6.0.0.5631 step: three employee accrued macros with three tasks, then
            // eight bank and salary export and import macros.
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.5631");


            if (!Upgrade_Macro("FormEmployeeAccrueds_PersonSalaryPayment", "", "", false)) return false;
            if (!Upgrade_Macro("FormEmployeeAccrueds_PersonSalaryAccrueds", "", "", false)) return false;
            if (!Upgrade_Macro("FormEmployeeAccrueds_PersonSalaryResults", "", "", false)) return false;
            // All three tasks pass the same second id.
            if (!Upgrade_Task("3bb1b0c2-c180-499a-a11f-da165b7ef62c", "", "74E12908-EE59-4329-8B8E-7DC64BB1FA44", false)) return false;
            if (!Upgrade_Task("4c00d870-63e3-43ec-a0fd-5dfb0812d133", "", "74E12908-EE59-4329-8B8E-7DC64BB1FA44", false)) return false;
            if (!Upgrade_Task("32562f30-d9da-479b-bb87-d52f2291bc9f", "", "74E12908-EE59-4329-8B8E-7DC64BB1FA44", false)) return false;
            
            // Each bank export and import macro is applied in its own guarded call, so one failure
            // leaves the macros after it unapplied.
            if (!Upgrade_Macro("FormBankTransferForeign_ExportPaymentForeignWSForTBC", "", "", false)) return false;
            if (!Upgrade_Macro("FormBankTransferForeign_ExportPaymentForeignWSForBOG", "", "", false)) return false;
            if (!Upgrade_Macro("FormBankTransfers_ExportPaymentWSForBOG", "", "", false)) return false;
            if (!Upgrade_Macro("FormBankTransfers_ExportPaymentWSForTBC", "", "", false)) return false;
            if (!Upgrade_Macro("FormSalaryResults_ExportSalaryWSTBC", "", "", false)) return false;
            if (!Upgrade_Macro("FormSalaryResults_ExportSalaryWSBOG", "", "", false)) return false;
            if (!Upgrade_Macro("ImportWSFromBOG", "", "", false)) return false;
            if (!Upgrade_Macro("ImportWSFromTBC", "", "", false)) return false;

            if (!ErrorAnalizer(ActiveDatabase)) return false;
            return true;
        }

        //6.0.0.5478
        private Boolean UpgradeTo_6_0_0_5478()
        {
            // Starts the 6.0.0.5478 step: two account drill-down macros and two tasks that share
            // one second id.
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.5478");
            if (!Upgrade_Macro("FormAccounts_DrillDownButtonAccountStatement", "", "", false)) return false;
            if (!Upgrade_Macro("FormAccounts_DrillDownButtonAccountStatementDetailed", "", "", false)) return false;
            if (!Upgrade_Task("927ba2eb-2220-4016-a3fe-5b09a5f3dd6e", "", "fca7e6f8-e42a-4238-af77-bf5d003fd876", false)) return false;
            if (!Upgrade_Task("95ec88ce-8d3f-4685-822f-c920afd9c511", "", "fca7e6f8-e42a-4238-af77-bf5d003fd876", false)) return false;
            if (!ErrorAnalizer(ActiveDatabase)) return false;
            return true;
        }

        //6.0.0.5335
        private Boolean UpgradeTo_6_0_0_5335()
        {
            // Starts the 6.0.0.5335 step, which edits view field metadata rows directly with SQL
            // instead of a helper.
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.5335");
            // Sets FieldUpdateType to 1 only on the Product parent account field of
            // ViewOA_ManufacturingExecution, found through the view's id in OA_Views.
            MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_ViewFields] SET [FieldUpdateType] = 1 WHERE OA_ViewsID IN (SELECT OA_ViewsID FROM OA_Views WHERE ViewName='ViewOA_ManufacturingExecution') AND Description = 'Product parent account'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
            if (!ErrorAnalizer(ActiveDatabase)) return false;
            // Same update for the Material parent account field of the BOM view, checked on its
            // own so a failure here is reported after the first update ran.
            MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_ViewFields] SET [FieldUpdateType] = 1 WHERE OA_ViewsID IN (SELECT OA_ViewsID FROM OA_Views WHERE ViewName='ViewOA_ManufacturingExecutionBOM') AND Description = 'Material parent account'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
            if (!ErrorAnalizer(ActiveDatabase)) return false;
            return true;
        }

        //6.0.0.5313
        private Boolean UpgradeTo_6_0_0_5313()
        {
            // Starts the 6.0.0.5313 step: four payer and supplier id fields on bank transfer,
            // proforma and supply views.
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.5313");

            // Each call passes the empty-source, false form used elsewhere as the first call of a
            // pair; here no call with a source column follows.
            if (!Upgrade_AddRemoveViewFields("ViewOA_BankTransfers", "", "PayerID", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_BankTransferForeign", "", "PayerID", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoices", "", "SupplierID", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperations", "", "SupplierID", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) return false;
            // This step returns true straight after the four view calls, without the ErrorAnalizer
            // call that ends every other step.
            return true;
        }
    }
}
