/*
 * Upgrades an open database to the 6.0.0.7328 layout as one partial step of the upgrader, running
 * schema, metadata and data changes in a fixed order against ActiveDatabase's connections and
 * transactions. Each helper call that reports success is checked, and the first false aborts the
 * step with false. Plain SQL commands run in between without their outcome being inspected. The
 * step drops the type-of-consumption feature, refreshes macros, tasks and styles, adds currency,
 * sale-unit, rate and cost-centre columns to item, asset and document views, widens transaction
 * columns, and reworks the salary pension fields and salary accounts.
 */
using System;
using System.Data.SqlServerCe;
namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// Returns true only when every checked helper call succeeds. Any false return leaves the
        /// database with whatever earlier statements already applied, and undoing them depends on
        /// the shared transactions the caller owns.
        /// </summary>
        private bool UpgradeTo_6_0_0_7328()
        {
            // Resets the progress display and names the target version in the status bar before
            // any work starts, so a failure can be traced to this step.
            MyORIS_Interface.Progress(-1);
            MyORIS_Interface.SetStatusBarLabel("Upgrade to 6.0.0.7328");
            
            // The same "Type of consumption" argument list is applied to three employee and salary
            // views. Unlike the later view-field calls, these pass no source column and no GUID.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Employee", "", "Type of consumption", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_EmployeeSalaryCalculation", "", "Type of consumption", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "Type of consumption", "", "", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1"))
            {
                return false;
            }

            // Task-menu rows are deleted before the macro on the next lines because the subquery
            // finds them through OA_Macros. If the macro row were gone first, the subquery would
            // match nothing and the menu rows would remain.
            MyORIS_Tools.RunSQLCommand("DELETE [OA_TaskMenu] WHERE [OA_MacrosID] IN (SELECT [OA_MacrosID] FROM [OA_Macros] WHERE [Name]='TypeOfConsumption')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // The options section and the individual keys are deleted separately. Keys named here
            // are therefore removed even if they sit under a different SectionName.
            MyORIS_Tools.RunSQLCommand("DELETE [OA_SystemOptions] WHERE [SectionName]='Employee and salary accrueds'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            MyORIS_Tools.RunSQLCommand("DELETE [OA_SystemOptions] WHERE [KeyName]='Type of consumption'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            MyORIS_Tools.RunSQLCommand("DELETE [OA_SystemOptions] WHERE [KeyName]='Category of persons receiving income'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            MyORIS_Tools.RunSQLCommand("DELETE [OA_Macros] WHERE [Name]='TypeOfConsumption'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // LIKE with a trailing % removes every style whose table name starts with the prefix,
            // for example any per-table path under that form, not only an exact match.
            MyORIS_Tools.RunSQLCommand("DELETE [OA_Styles] WHERE [TableName] LIKE 'TypeOfConsumption%'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // Each listed macro is passed with empty second and third arguments and false. A false
            // result from any of them stops the upgrade at that macro, so later macros are not
            // touched.
            if (!Upgrade_Macro("FormSupplyOperations_DownloadWaybill", "", "", false))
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

            if (!Upgrade_Macro("FormFixedAssets_DrillDownTurnover", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormFixedAssets_DrillDownEntries", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormEmployeeAccrueds_PersonSalaryResults", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("SalaryPaymentInformation", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormSalaryResultsArchive_EmployeeSalaryPayments", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormSalaryResultsArchive_EmployeeSalaryAccrueds", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormSalaryResults_EmployeeSalaryPayments", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormSalaryResults_EmployeeSalaryAccrueds", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormEmployeeAccrueds_PersonSalaryPayment", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormEmployeeAccrueds_PersonSalaryAccrueds", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormReturnFromCustomers_Separator1", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormReturnFromCustomers_DownloadWaybill", "", "", false))
            {
                return false;
            }

            // This name was already passed near the start of the macro list. It is processed again
            // here with identical arguments.
            if (!Upgrade_Macro("FormSupplyOperations_DownloadWaybill", "", "", false))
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

            if (!Upgrade_Macro("FormEntries_ToolBoxButtonEntriesBulkUpdate", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormTransactions_ToolBoxButtonBulkUpdate", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormTurnover_DrillDownAccountStatementDetailed", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormTurnover_DrillDownEntries", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormTurnover_DrillDownButtonTurnover", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormTurnover_DrillDownAccountBalances", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormTurnover_DrillDownAccount", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormBalances_DrillDownAccountBalances", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormBalances_DrillDownEntries", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormBalances_DrillDownAccountStatement", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormBalances_DrillDownButtonAccountStatementDetailed", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormBalances_DrillDownButtonBalances", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("ShowMenegerialTransactionGrid", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormAccountStatement_DrillDownEntries", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormAccountStatementDetailed_DrillDownEntries", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormJournalOrder_DrillDownEntries", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormCashFlow_DrillDownEntries", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormTransactions_DrillDownButtonManagerialOperation", "", "", false))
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

            if (!Upgrade_Macro("FormFixedAssets_Desintegration", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormFixedAssets_Revaluation", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormFixedAssets_AccrueOfDepreciation", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormFixedAssets_AddNewStartBalances", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormFixedAssets_Integration", "", "", false))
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

            if (!Upgrade_Macro("Premium", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormSupplyOperations_PrintWeybill", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormProformaInvoices_PrintOrder", "", "", false))
            {
                return false;
            }

            // The two pension declaration macros pass a second name and the "Salary" group, unlike
            // the calls above. The second call names the first call's macro, so
            // PensionDeclarationDetailed is handled before PensionDeclarationSimple.
            if (!Upgrade_Macro("PensionDeclarationDetailed", "SalaryPaymentInformation", "Salary", false))
            {
                return false;
            }

            if (!Upgrade_Macro("PensionDeclarationSimple", "PensionDeclarationDetailed", "Salary", false))
            {
                return false;
            }

            // These cleanups identify rows by exact GUID, macro name or full style path, written
            // as N'' Unicode literals. Only rows with exactly those keys are deleted.
            MyORIS_Tools.RunSQLCommand("DELETE [OA_TaskMenu] WHERE [GUID]=N'3c074f62-59e3-447b-b3f4-cb12d750cc0b'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            MyORIS_Tools.RunSQLCommand("DELETE [OA_Macros] WHERE [Name]=N'FormBalances_DrillDownAccount'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // Style keys follow the form "Form/Table/index". Deleting only the listed indexes
            // leaves the other tables' styles of the same form in place.
            MyORIS_Tools.RunSQLCommand("DELETE [OA_Styles] WHERE [TableName] =N'FormSupplyOperations_DownloadWaybill/ItemsProperties/0'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            MyORIS_Tools.RunSQLCommand("DELETE [OA_Styles] WHERE [TableName] =N'FormFixedAssets_CheckBalances/FormDataTable/1'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            MyORIS_Tools.RunSQLCommand("DELETE [OA_Styles] WHERE [TableName] =N'FormFixedAssets_CheckBalances/Table2/2'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            MyORIS_Tools.RunSQLCommand("DELETE [OA_Styles] WHERE [TableName] =N'RetailSaleParameters_Eeasy/Table1/0'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            MyORIS_Tools.RunSQLCommand("DELETE [OA_Styles] WHERE [TableName] =N'RetailSale_Easy/SupplyOperationTable/0'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // The first five task calls share one third argument, and the next two share another.
            if (!Upgrade_Task("faeda974-47a2-42d3-80cc-f72c2e85e408", "", "80814BA8-1EF8-4908-A065-D190433C7B9C", false))
            {
                return false;
            }

            if (!Upgrade_Task("ad9efedf-8569-4292-93ba-c6a7704e48dc", "", "80814BA8-1EF8-4908-A065-D190433C7B9C", false))
            {
                return false;
            }

            if (!Upgrade_Task("ec4a4d50-b7dc-41bf-ba1d-d9e822a8bc58", "", "80814BA8-1EF8-4908-A065-D190433C7B9C", false))
            {
                return false;
            }

            if (!Upgrade_Task("ae36e3c3-9e5f-48b6-8799-168d970947c1", "", "80814BA8-1EF8-4908-A065-D190433C7B9C", false))
            {
                return false;
            }

            if (!Upgrade_Task("5179192f-e861-4173-af20-9d749da130b2", "", "80814BA8-1EF8-4908-A065-D190433C7B9C", false))
            {
                return false;
            }

            if (!Upgrade_Task("c012cc66-a5de-428c-ac27-f05ece703852", "", "22113f15-5366-4abf-968a-27240d18b7e4", false))
            {
                return false;
            }

            if (!Upgrade_Task("7bbe7b76-a530-4f27-b617-45fc96abcebf", "", "22113f15-5366-4abf-968a-27240d18b7e4", false))
            {
                return false;
            }

            // The last call below passes this call's first GUID as its second argument. These two
            // calls must keep this order so the referenced task is processed first.
            if (!Upgrade_Task("bc766ae4-3c72-4c8e-997b-64b34b2411d8", "7662b816-6893-467d-97d4-792c91abae15", "a6804bf7-f9a7-43ac-94a9-4d1c2e299007", false))
            {
                return false;
            }

            if (!Upgrade_Task("309fb98a-214b-4c7c-8d5b-a8240edf9ff7", "bc766ae4-3c72-4c8e-997b-64b34b2411d8", "a6804bf7-f9a7-43ac-94a9-4d1c2e299007", false))
            {
                return false;
            }

            // Nullable int columns are added to OA_Items before the view-field calls further down
            // reference OA_CurrenciesID and OA_StockUnitsID_SaleUnit. Reordering would make those
            // view fields point at columns that do not yet exist.
            if (!Upgrade_AddRemoveTableFields("OA_Items", "OA_CurrenciesID", "int", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveTableFields("OA_Items", "OA_StockUnitsID_SaleUnit", "int", "true", "", true, false))
            {
                return false;
            }

            // View fields are added in pairs. The first entry of a pair exposes the raw id column.
            // The second gives a caption that reuses the same id column and also names a display
            // column with its table and view, such as Currency from OA_Currencies via
            // ViewOA_Currencies.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "OA_CurrenciesID", "OA_CurrenciesID", "c4503a37-b631-4955-a69f-9b0cc15297ed", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "Currency", "OA_CurrenciesID", "553ab996-0bf9-4f6f-b702-2122516fdde2", false, false, false, false, "Currency", "OA_Currencies", "ViewOA_Currencies", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_FixedAssets", "", "OA_CurrenciesID", "OA_CurrenciesID", "cac69e16-e668-4f41-b484-216aab28bda6", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
            {
                return false;
            }

            // This pair matches the ViewOA_Items pair except for the integer argument, which is 22
            // here instead of 0.
            if (!Upgrade_AddRemoveViewFields("ViewOA_FixedAssets", "", "Currency", "OA_CurrenciesID", "c0c35cff-4c30-42d0-84b3-67a4998433a9", false, false, false, false, "Currency", "OA_Currencies", "ViewOA_Currencies", "", false, "", 22, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_Service", "", "OA_CurrenciesID", "OA_CurrenciesID", "347f6758-edd3-49d8-b013-f82801fa66ff", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_Service", "", "Currency", "OA_CurrenciesID", "999b5e72-b5c9-4d27-b9c9-4cb87678315e", false, false, false, false, "Currency", "OA_Currencies", "ViewOA_Currencies", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            // Supply operations gain plain Rate and IsRateFixed fields without a lookup table, and
            // then the currency id and currency-caption pair.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperations", "", "Rate", "Rate", "4f7aed42-8929-4174-959d-bbc98cf56a88", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperations", "", "Is rate fixed", "IsRateFixed", "6f4e902b-cd9d-4d66-a85e-1f7174ba3610", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperations", "", "OA_CurrenciesID", "OA_CurrenciesID", "05bb59f7-567d-47b9-bd1b-2cab4dcd4980", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperations", "", "Currency", "OA_CurrenciesID", "bcdb7b27-898e-4058-8db3-0860c9fd123a", false, false, false, false, "Currency", "OA_Currencies", "ViewOA_Currencies", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "OA_StockUnitsID_SaleUnit", "OA_StockUnitsID_SaleUnit", "3ee545f6-5719-492a-8f23-b6e5476b98af", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "Sale unit", "OA_StockUnitsID_SaleUnit", "41446dc1-33e3-4145-9eb3-3ba6d0749c15", false, false, false, false, "Unit", "OA_StockUnits", "ViewOA_StockUnits", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            // Proforma invoices receive the same rate and currency fields as supply operations,
            // plus a cost-centre pair whose display column is Name from OA_CostCentre.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoices", "", "Rate", "Rate", "f947d10b-6dca-43cc-b989-6c719bedc5d6", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoices", "", "Is rate fixed", "IsRateFixed", "507fe378-d45e-43e9-bcad-a6b4ff0df7a4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoices", "", "OA_CurrenciesID", "OA_CurrenciesID", "82d17fdb-4221-4445-ac6a-432ac03f4067", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoices", "", "Currency", "OA_CurrenciesID", "0afc6d7e-b3bf-498b-97e8-fed1edbd00a6", false, false, false, false, "Currency", "OA_Currencies", "ViewOA_Currencies", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoices", "", "OA_CostCentreID", "OA_CostCentreID", "c92712fe-1343-4961-9ba0-ca4dec77f6cf", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoices", "", "Cost centre", "OA_CostCentreID", "51bb39e8-92b2-4263-9707-2d8f72498e50", false, false, false, false, "Name", "OA_CostCentre", "ViewOA_CostCentre", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            // This field reads ItemType through OA_ItemsID from the items tables and passes 1 as
            // the integer argument.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoicesItems", "", "Item type", "OA_ItemsID", "ffd9ea0f-7183-49ff-9624-5af8bd67abdd", false, false, false, false, "ItemType", "OA_Items", "ViewOA_Items", "", false, "", 1, false, false, true, "-1"))
            {
                return false;
            }

            // Grid styles are upgraded for nine targets with the same style name and type. Entries
            // with slashes address one table inside a form, using the same key format as the
            // OA_Styles deletes above.
            if (!Upgrade_Style("FormItems", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormFixedAssets", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormItemsBalances", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormWriteOffOperationUpdate/WriteOffOperation", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormReturnToSupplierOperationUpdate/ReturnToSupplierItems", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormProformaInvoices", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("SalaryPaymentInformation/TableResults/1", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormSalaryResults", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormSalaryResultsArchive", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle))
            {
                return false;
            }

            // The foreign key is given with empty remaining arguments and false. A false result
            // stops the step before the view rebuild.
            if (!Upgrade_AddRemoveReference("OA_ManagerialEntries", "FK_OA_ManagerialEntries_OA_Items", "", "", false))
            {
                return false;
            }

            // The declaration is read from InitDatabase's compact connection, not from
            // ActiveDatabase. The active database then receives the reference copy of
            // ViewOA_AccountStatementDetailed.
            string updatedViewStatementDetailed = MyORIS_Tools.GetValue(
                "[ViewDeclaration]",
                "[OA_Views]",
                " WHERE [ViewName]='ViewOA_AccountStatementDetailed'",
                InitDatabase.DBCeConnection, InitDatabase.ConnectionTimeout);
            // The stored declaration is overwritten only when a non-blank text was found. Single
            // quotes are doubled so the text survives inside the N'...' literal, for example it's
            // becomes it''s.
            if (updatedViewStatementDetailed.Trim() != "")
            {
                MyORIS_Tools.RunSQLCommand(
                    "UPDATE [OA_Views] SET [ViewDeclaration]=N'" +
                        updatedViewStatementDetailed.Replace("'", "''") +
                        "' WHERE [ViewName]='ViewOA_AccountStatementDetailed'",
                ActiveDatabase.DBCeConnection,
                ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }

            // Only the server edition rebuilds the real view, and compact databases keep just the
            // stored declaration. Dropping first with IF EXISTS lets CREATE VIEW succeed whether
            // or not the view is already there.
            if (!ActiveDatabase.isDBCompactEdition)
            {
                MyORIS_Tools.RunSQLCommand(
                    "IF EXISTS (SELECT TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS WHERE TABLE_NAME = 'ViewOA_AccountStatementDetailed') DROP VIEW [ViewOA_AccountStatementDetailed]",
                    ActiveDatabase.DBConnection, 0, false, ActiveDatabase.oTrans);
                // Newlines in the declaration are replaced by spaces, so a declaration spanning
                // lines becomes a single-line statement after "AS ".
                MyORIS_Tools.RunSQLCommand("CREATE VIEW ViewOA_AccountStatementDetailed AS " + updatedViewStatementDetailed.Replace("\n", " "), ActiveDatabase.DBConnection, 0, false, ActiveDatabase.oTrans);
            }

            // Three OA_Transactions columns change type. Comment and TransactionDate pass false
            // together with a default, '' and GETDATE(). DocumentComment passes true with no
            // default.
            if(!Upgrade_EditFieldType("OA_Transactions", "Comment", "nvarchar(300)", false, "''"))
            {
                return false;
            }

            if(!Upgrade_EditFieldType("OA_Transactions", "DocumentComment", "nvarchar(300)", true, ""))
            {
                return false;
            }

            if(!Upgrade_EditFieldType("OA_Transactions", "TransactionDate", "datetime", false, "GETDATE()"))
            {
                return false;
            }
         
            // This block is guarded by the AF column's existence, so the K-to-AF move runs only
            // once. A second run finds AF and skips it, which keeps the copied values from being
            // overwritten by the emptied K.
            if (!TableFieldExists("OA_SalaryAccrueds", "AF", this.ActiveDatabase))
            {
                if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "AF", "numeric(38, 8)", "true", "", true, false))
                {
                    return false;
                }
                // The order matters: K is copied into AF first and then cleared, so the int type
                // change has no existing decimal values to convert. For example, K=150.5 ends as
                // AF=150.5 and K=NULL before K becomes int.
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_SalaryAccrueds] SET [AF]=[K]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_SalaryAccrueds] SET [K]=NULL", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (!Upgrade_EditFieldType("OA_SalaryAccrueds", "K", "int", true, ""))
                {
                    return false;
                }
            }

            // The field-definition rows are written outside the guard, so they run on every pass
            // through this step. AF gets a non-repeatable definition, and K is marked repeatable
            // with a new declaration.
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'AF',N'პრემია','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_SalaryAccruedFields] SET Declaration= N'დაგროვებითი პენსია (1-0)', RepeatableField = 'True' WHERE Name = 'K'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // Four nullable numeric(38, 8) columns are added to salary results, and the existing
            // AF column there is changed to the same type. A false result stops at the first
            // column that fails.
            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "BA", "numeric(38, 8)", "true", "", true, false)) { return false; }
            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "BB", "numeric(38, 8)", "true", "", true, false)) { return false; }
            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "BC", "numeric(38, 8)", "true", "", true, false)) { return false; }
            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "BF", "numeric(38, 8)", "true", "", true, false)) { return false; }
            if(!Upgrade_EditFieldType("OA_SalaryResults", "AF", "numeric(38, 8)", true, "")) { return false; }

            // One definition row is registered for each new result column with EnablePrint
            // 'False'. The names BA, BB, BC and BF match the columns added just above.
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'BA',N'დასაქმებულის საპენსიო ფონდი','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'BB',N'დამსაქმებლის საპენსიო ფონდი','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'BC',N'თვის სულ დარიცხული','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'BF',N'დაგროვებითი პენსია (1-0)','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // Each new salary-result column is exposed in ViewOA_SalaryResults under its own name
            // as the caption. This works only because the table columns were added earlier in the
            // step.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "BA", "BA", "997b3e16-7ecb-4f04-9c1e-1332c278d858", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "BB", "BB", "9064e056-3e42-469f-90e4-a220d91798e5", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "BC", "BC", "97d16dc0-a495-41dd-9240-1d4a6c618807", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "BF", "BF", "e8ac9e82-6270-4aa7-8696-7991964c29c7", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
            {
                return false;
            }

            // Premium and SalaryAccruedReport were already in the macro list. They are processed
            // again here, now that the AF, K and BA–BF changes above are in place.
            if (!Upgrade_Macro("Premium", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("SalaryAccruedReport", "", "", false))
            {
                return false;
            }

            // Macro comments and task-menu texts are updated by the same macro names, so both show
            // the same wording. The first statement compares the name with a plain literal and the
            // second with an N'' literal.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Macros] SET [Comment]= N'პიროვნების ხელფასის დარიცხვის ბუღალტრული გატარებები ანალიზური პერიოდის ჭრილში' WHERE [Name]='FormEmployeeAccrueds_PersonSalaryAccrueds'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Macros] SET [Comment]= N'პიროვნების ხელფასის გადახდის ბუღალტრული გატარებები ანალიზური პერიოდის ჭრილში' WHERE [Name]=N'FormEmployeeAccrueds_PersonSalaryPayment'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            MyORIS_Tools.RunSQLCommand("UPDATE [OA_TaskMenu] SET [MenuText]= N'პიროვნების ხელფასის დარიცხვის ბუღალტრული გატარებები ანალიზური პერიოდის ჭრილში' WHERE [Macro]='FormEmployeeAccrueds_PersonSalaryAccrueds'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            MyORIS_Tools.RunSQLCommand("UPDATE [OA_TaskMenu] SET [MenuText]= N'პიროვნების ხელფასის გადახდის ბუღალტრული გატარებები ანალიზური პერიოდის ჭრილში' WHERE [Macro]=N'FormEmployeeAccrueds_PersonSalaryPayment'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // The lookup uses the English name as the stable key, while the description stored
            // later may be localized. A parsed result of 0 is taken to mean no such salary account
            // exists yet, and only then is one inserted.
            string accrualName = "Accrued for a pension fund";
            string SalaryAccountsID_AFP = MyORIS_Tools.GetValue("OA_SalaryAccountsID", "OA_SalaryAccounts", "Name=N'" + accrualName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (MyORIS_Tools.GetIntValue(SalaryAccountsID_AFP) == 0)
            {
                // The ledger account is looked up by the code 3370. It may be absent, which is
                // handled below.
                string AccountsID_AFP = MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "Account='3370'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                string SalaryAccruedDescription_AFP = "დარიცხული საპენსიო ფონდისთვის";
                // The description defaults to the text set above. DatabaseLanguage "1" switches it
                // to English and "2" to Russian, and any other value, such as "0", keeps the
                // default.
                switch(ActiveDatabase.DatabaseLanguage)
                {
                    case "1": { SalaryAccruedDescription_AFP = "Accrued for a pension fund"; break; }
                    case "2": { SalaryAccruedDescription_AFP = "Начислено на пенсионный фонд"; break; }
                }

                // When account 3370 was found, its id is written into OA_AccountsID. Otherwise the
                // row is inserted without that column. Either way, the row is marked IsDefault
                // 'True' with CreateSubAccounts 'False'.
                if(MyORIS_Tools.GetIntValue(AccountsID_AFP)!=0)
                {
                    MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccounts] (Name,Description,OA_AccountsID,CreateSubAccounts,IsDefault) VALUES (N'" + accrualName + "',N'" + SalaryAccruedDescription_AFP + "'," + AccountsID_AFP + ",'False','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
                else
                {
                    MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccounts] (Name,Description,CreateSubAccounts,IsDefault) VALUES (N'" + accrualName + "',N'" + SalaryAccruedDescription_AFP + "','False','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
            }

            // The second salary account repeats the same pattern with ledger code 7415. Its insert
            // sets neither IsDefault column form used above, only Name, Description, the optional
            // OA_AccountsID and CreateSubAccounts.
            accrualName = "Employee Pension Fund Expenditures";
            SalaryAccountsID_AFP = MyORIS_Tools.GetValue("OA_SalaryAccountsID", "OA_SalaryAccounts", "Name=N'" + accrualName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            if (MyORIS_Tools.GetIntValue(SalaryAccountsID_AFP) == 0)
            {
                string AccountsID_AFP = MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "Account='7415'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                string SalaryAccruedDescription_AFP = "ხარჯი დასაქმებულის საპენსიო ფონდისთვის";
                switch (ActiveDatabase.DatabaseLanguage)
                {
                    case "1": { SalaryAccruedDescription_AFP = "Employee Pension Fund Expenditures"; break; }
                    case "2": { SalaryAccruedDescription_AFP = "Расходы пенсионного фонда сотрудников"; break; }
                }

                if (MyORIS_Tools.GetIntValue(AccountsID_AFP) != 0)
                {
                    MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccounts] (Name,Description,OA_AccountsID,CreateSubAccounts) VALUES (N'" + accrualName + "',N'" + SalaryAccruedDescription_AFP + "'," + AccountsID_AFP + ",'False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
                else
                {
                    MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccounts] (Name,Description,CreateSubAccounts) VALUES (N'" + accrualName + "',N'" + SalaryAccruedDescription_AFP + "','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
            }
            // Reaching this line means every checked helper returned true. The unchecked SQL
            // statements have no effect on the result.
            return true;
        }
    }
}
