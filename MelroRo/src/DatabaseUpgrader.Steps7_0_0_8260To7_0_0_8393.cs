/*
 * Three database upgrade steps, for versions 7.0.0.8393, 7.0.0.8330 and 7.0.0.8260, plus a helper
 * that rewrites a macro's description. Each step is a fixed sequence of changes: schema, view
 * fields, macros, tasks, grid styles and raw SQL. A step returns false at the first checked call
 * that fails, so the calls after it in that step do not run; calls whose result is ignored never
 * stop a step. Raw SQL goes through RunSQLCommand with the command timeout and both connection and
 * transaction pairs taken from ActiveDatabase. Within a step, a table or column is created before
 * the references, indexes, views and view fields that use it.
 */
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using VELVETRO;
using GalmeBex;
using OA_InterfaceTools;
using OA_BusinessObject;
using TreeGridViewLib;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// Adds cost-centre, cost-unit and comment columns to the salary calculation view, then
        /// refreshes one form style and five macros. Returns true only if the style call and every
        /// macro call succeed.
        /// </summary>
        private bool UpgradeTo_7_0_0_8393()
        {
            // The results of these five view-field calls are not checked, so a failure here does
            // not stop the step. Each key column (OA_CostCentreID, OA_CostUnitID) passes true in
            // the second-to-last flag. Its paired display column passes false there and reads Name
            // from the table given in the eleventh argument through that key.
            Upgrade_AddRemoveViewFields("ViewOA_EmployeeSalaryCalculation", "", "OA_CostCentreID", "OA_CostCentreID", "f6aaed64-a416-4f89-87db-33e8929a07ff", false, false, false, false, "", "", "", "", false, "", 0, false, true, true);
            // The "Cost centre" display column is sourced from OA_CostCentreID, the key added just
            // above. It reads Name from OA_CostCentre, so keep it after the key entry.
            Upgrade_AddRemoveViewFields("ViewOA_EmployeeSalaryCalculation", "", "Cost centre", "OA_CostCentreID", "9402ea16-426e-4d5b-9fbb-b7912b9d008a", false, false, false, false, "Name", "OA_CostCentre", "", "", false, "", 0, false, false, true);
            Upgrade_AddRemoveViewFields("ViewOA_EmployeeSalaryCalculation", "", "OA_CostUnitID", "OA_CostUnitID", "f660d0a8-de7d-4aa3-97da-6c097c279a57", false, false, false, false, "", "", "", "", false, "", 0, false, true, true);
            Upgrade_AddRemoveViewFields("ViewOA_EmployeeSalaryCalculation", "", "Cost unit", "OA_CostUnitID", "fc1092a3-8fb0-4d99-bbb9-833d55a27df8", false, false, false, false, "Name", "OA_CostUnit", "", "", false, "", 0, false, false, true);
            Upgrade_AddRemoveViewFields("ViewOA_EmployeeSalaryCalculation", "", "Comment", "Comment", "b6f3d420-bbd4-470d-afbf-e306b703ee87", false, false, false, false, "", "", "", "", false, "", 0, false, false, true);

            // Reapplies the grid style to the salary calculation form. A failure aborts the step
            // before any macro below is refreshed.
            if (!Upgrade_Style("FormSalaryCalculation", "StyleOris", StyleTypeENUM.GridStyle))
            {
                return false;
            }

            // Each Upgrade_Macro call refreshes one named macro with the same empty-string and
            // false arguments. The first one that fails ends the step with false.
            if (!Upgrade_Macro("SalaryAccruedReport", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("PensionDeclarationSimple_Sakaso", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("PensionDeclarationDetailed_Sakaso", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormDebitorCreditorTurnover_ToolBoxButton1", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("ImportBankStatement", "", "", false))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Upgrades the schema to 7.0.0.8330 in several parts. It trims salary parameters, adds a
        /// status and scrap flags to manufacturing tables and shows them in views, and adds sale
        /// data to the execution analysis view. It then refreshes styles, macros and tasks, and
        /// adds new salary accrued and result fields with their description rows. Only some
        /// table-field calls and every style, macro, task and salary-field call abort on failure.
        /// </summary>
        private bool UpgradeTo_7_0_0_8330()
        {
            // Deletes every OA_SalaryParameters row whose id is greater than 1. For example, rows
            // with ids 1, 2 and 3 leave only row 1. The outcome of the command is not checked.
            MyORIS_Tools.RunSQLCommand("DELETE [OA_SalaryParameters] WHERE [OA_SalaryParametersID]>1", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // A failure to add OA_StatusID does not stop the step. The error state is cleared and
            // execution continues, while the foreign key call below it does abort on failure.
            if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanning", "OA_StatusID", "int", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }

            // Links OA_ManufacturingPlanning.OA_StatusID to OA_Status. The column must exist
            // first, which is why this follows the field call above.
            if (!Upgrade_AddRemoveReference("OA_ManufacturingPlanning", "FK_OA_ManufacturingPlanning_OA_StatusID", "OA_StatusID", "OA_Status", true))
            {
                return false;
            }

            // The three IsAScrap bit columns use the same clear-and-continue handling as
            // OA_StatusID. A failure on one table still lets the others and the view-field calls
            // run.
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "IsAScrap", "bit", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }

            if (!Upgrade_AddRemoveTableFields("OA_ManufacturingDesignBOM", "IsAScrap", "bit", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }

            if (!Upgrade_AddRemoveTableFields("OA_ManufacturingPlanningBOM", "IsAScrap", "bit", "true", "", true, false))
            {
                ActiveDatabase.ErrorClear();
            }

            // Adds scrap columns to the execution BOM view. The labels "Scrap unit prime cost" and
            // "Scrap prime cost" map onto the existing UnitPrimeCost and PrimeCost fields. None of
            // these view-field results are checked.
            Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecutionBOM", "", "Is a scrap", "IsAScrap", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 60, false, true, true);
            Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecutionBOM", "", "Scrap unit prime cost", "UnitPrimeCost", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 30, false, true, true);
            Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecutionBOM", "", "Scrap prime cost", "PrimeCost", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 30, false, true, true);

            Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecutionBOMAnalize", "", "Is a scrap", "IsAScrap", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true);
            Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecutionBOMAnalize", "", "Scrap unit prime cost", "UnitPrimeCost", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true);
            Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecutionBOMAnalize", "", "Scrap prime cost", "PrimeCost", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true);

            Upgrade_AddRemoveViewFields("ViewOA_ManufacturingDesignBOM", "", "Is a scrap", "IsAScrap", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 60, false, true, true);

            Upgrade_AddRemoveViewFields("ViewOA_ManufacturingDesignBOMAnalize", "", "Is a scrap", "IsAScrap", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true);

            Upgrade_AddRemoveViewFields("ViewOA_ManufacturingPlanningBOM", "", "Is a scrap", "IsAScrap", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 60, false, true, true);

            Upgrade_AddRemoveViewFields("ViewOA_ManufacturingPlanningBOMAnalize", "", "Is a scrap", "IsAScrap", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true);

            // This field is passed twice with identical arguments except the last flag. It is
            // false here and true in the next call, so the pair runs both settings in that order.
            Upgrade_AddRemoveViewFields("ViewOA_ManufacturingPlannedAndManufacturedMaterial", "", "Is a scrap", "IsAScrap", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, false);

            Upgrade_AddRemoveViewFields("ViewOA_ManufacturingPlannedAndManufacturedMaterial", "", "Is a scrap", "IsAScrap", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true);

            // Key column first, then a "Status" display column that reads Name from OA_Status
            // through OA_StatusID. The same pattern follows for ViewOA_ManufacturingExecution.
            Upgrade_AddRemoveViewFields("ViewOA_ManufacturingPlanning", "", "OA_StatusID", "OA_StatusID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true);
            Upgrade_AddRemoveViewFields("ViewOA_ManufacturingPlanning", "", "Status", "OA_StatusID", "cc4528e3-6e3b-4587-b7cc-e78387ca5926", false, false, false, false, "Name", "OA_Status", "", "", false, "", 20, false, false, true);

            Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecution", "", "OA_StatusID", "OA_StatusID", "90c4674e-54f2-4faa-b53d-1689773bc14f", false, false, false, false, "", "", "", "", false, "", 0, false, true, true);
            Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecution", "", "Status", "OA_StatusID", "cc4528e3-6e3b-4587-b7cc-e78387ca5926", false, false, false, false, "Name", "OA_Status", "", "", false, "", 20, false, false, true);

            // Sale price is read from OA_Items through OA_ItemsID. The item's currency and sale
            // unit are reached in two hops: an OA_Items lookup first exposes the foreign key, then
            // a second entry resolves it to a name.
            Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecutionAnalize", "", "Sale price", "OA_ItemsID", "7f1099fc-af27-4ed0-a2a6-11345236f76a", false, false, false, false, "SalePrice", "OA_Items", "", "", false, "", 0, false, false, true);
            Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecutionAnalize", "", "OA_CurrenciesID", "OA_ItemsID", "7f1099fc-af27-4ed0-a2a6-11345236f76a", false, false, false, false, "OA_CurrenciesID", "OA_Items", "", "", false, "", 0, false, true, true);
            // Depends on the OA_CurrenciesID column added by the call above, named again in the
            // sixteenth argument. Example: item → OA_CurrenciesID from OA_Items → Currency from
            // OA_Currencies. Swapping the two lines would reference a column not yet added.
            Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecutionAnalize", "", "Currency", "OA_CurrenciesID", "7f1099fc-af27-4ed0-a2a6-11345236f76a", false, false, false, false, "Currency", "OA_Currencies", "", "", false, "OA_CurrenciesID", 0, false, false, true);
            Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecutionAnalize", "", "OA_StockUnitsID_SaleUnit", "OA_ItemsID", "7f1099fc-af27-4ed0-a2a6-11345236f76a", false, false, false, false, "OA_StockUnitsID_SaleUnit", "OA_Items", "", "", false, "", 0, false, true, true);
            // The same two-hop lookup as the currency pair: OA_StockUnitsID_SaleUnit is taken from
            // OA_Items, then Unit is read from OA_StockUnits through it.
            Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecutionAnalize", "", "Sale unit", "OA_StockUnitsID_SaleUnit", "7f1099fc-af27-4ed0-a2a6-11345236f76a", false, false, false, false, "Unit", "OA_StockUnits", "", "", false, "OA_StockUnitsID_SaleUnit", 0, false, false, true);

            // From here every macro, style and task call is checked. The first failure returns
            // false and skips all remaining salary field additions below.
            if (!Upgrade_Macro("ManufacturingPlannedMaterialBalances", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormManufacturingPlannings_ToolBoxButtonMaterialBalances", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Style("FormManufacturingPlannings", "StyleOris", StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormManufacturingExecutions", "StyleOris", StyleTypeENUM.GridStyle))
            {
                return false;
            }

            // Style targets can name a grid inside a form as "Form/DataTable", or a view name
            // directly, as in the three ViewOA_..._BOMAnalize calls below.
            if (!Upgrade_Style("FormManufacturingDesigns/DataTableManufacturingDesignsBOM", "StyleOris", StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormManufacturingPlannings/DataTableManufacturingPlanningsBOM", "StyleOris", StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormManufacturingExecutions/DataTableManufacturingExecutionsBOM", "StyleOris", StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style(@"ViewOA_ManufacturingDesignBOMAnalize", "StyleOris", StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style(@"ViewOA_ManufacturingPlanningBOMAnalize", "StyleOris", StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style(@"ViewOA_ManufacturingExecutionBOMAnalize", "StyleOris", StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Macro("FormManufacturingExecutions_SupplyOperation", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormManufacturingExecutions_ShowSupplyOperations", "", "", false))
            {
                return false;
            }

            // Upgrade_Task takes two ids and two further arguments, here an empty string and
            // false. The call aborts the step on failure like the macro calls.
            if (!Upgrade_Task("7435a783-553c-4642-85f9-7c9e971caacc", "96ae1700-ba81-4245-a60e-d51f0b297a31", "", false))
            {
                return false;
            }

            if (!Upgrade_Task("8866122a-1db8-4513-b156-7e5ad488d404", "fea7adcc-2970-42cd-b852-b3a34eb17ae3", "", false))
            {
                return false;
            }

            if (!Upgrade_Style("FormEmployeeAccrueds/DataTableEmployeeAccrueds", "StyleOris", StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormSalaryResults", "StyleOris", StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("ViewOA_ManufacturingExecutionAnalize", "StyleOris", StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Macro("FormAcceptOperations_WaybillBulkDownload", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormAcceptOperations_VATBulkDownload", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso", "", "", false))
            {
                return false;
            }

            // These two pension declaration macros and SalaryAccruedReport are also refreshed in
            // the 8393 step. ImportAssetsStartBalances is called twice in a row, and each call is
            // checked.
            if (!Upgrade_Macro("PensionDeclarationDetailed_Sakaso", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("PensionDeclarationSimple_Sakaso", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("ImportAssetsStartBalances", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("ImportAssetsStartBalances", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("SalaryAccruedReport", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("ImportItemsStartBalances", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormItemsTurnoverByPeriods_DrillDownButton1", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormItemsTurnover_DrillDownButton1", "", "", false))
            {
                return false;
            }

            // Each new salary field follows the same three-part order. The numeric(38, 8) column
            // is added to the table, then a view field of the same name is added to the matching
            // view, with its result checked here unlike the earlier view-field calls. Finally a
            // row describing the field is inserted.
            if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "AN", "numeric(38, 8)", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "AN", "AN", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true))
            {
                return false;
            }

            // Registers AN in OA_SalaryAccruedFields with its declaration text and RepeatableField
            // 'False'. The insert's outcome is not checked, so the step continues even if it
            // fails.
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'AN',N'ზენორმატიული დღიური თანხა','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "AO", "numeric(38, 8)", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "AO", "AO", "C805223B-BA2D-49BA-B202-63BF832285A4", false, false, false, false, "", "", "", "", false, "", 0, false, false, true))
            {
                return false;
            }

            // Registers AO the same way as AN, in the accrued fields table with RepeatableField
            // 'False'.
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'AO',N'ზენორმატიული ნამუშევარი დღეები','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // AP, AQ and AR go to OA_SalaryResults and ViewOA_SalaryResults rather than the
            // accrued tables. They use the view id shared by the three result-field calls instead
            // of the accrued view id.
            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "AP", "numeric(38, 8)", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "AP", "AP", "C706FDB3-4C09-4BF5-AC39-F22FBD165C48", false, false, false, false, "", "", "", "", false, "", 0, false, false, true))
            {
                return false;
            }

            // Result fields are registered in OA_SalaryResultFields with EnablePrint 'True' rather
            // than a RepeatableField value.
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'AP',N'ზენორმატიული დღიური თანხა','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "AQ", "numeric(38, 8)", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "AQ", "AQ", "C706FDB3-4C09-4BF5-AC39-F22FBD165C48", false, false, false, false, "", "", "", "", false, "", 0, false, false, true))
            {
                return false;
            }

            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'AQ',N'ზენორმატიული ნამუშევარი დღეები','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "AR", "numeric(38, 8)", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "AR", "AR", "C706FDB3-4C09-4BF5-AC39-F22FBD165C48", false, false, false, false, "", "", "", "", false, "", 0, false, false, true))
            {
                return false;
            }

            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'AR',N'ზენორმატიული ჯამური თანხა','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            
            // Reached only when every checked call in the step has succeeded.
            return true;
        }

        /// <summary>
        /// Upgrades the schema to 7.0.0.8260. It creates OA_ItemMinimumStock with its columns,
        /// keys, index and view, and adds currency, cost unit and tax document columns to the
        /// account statement views. It then refreshes macros, tasks and styles, rewrites eleven
        /// macro descriptions, and adjusts one fixed-asset formula text.
        /// </summary>
        private bool UpgradeTo_7_0_0_8260()
        {
            // Creates the table before its columns are added below. The result of this call is not
            // checked, so the following field calls run either way.
            Upgrade_AddRemoveTables("OA_ItemMinimumStock", true, false, true);

            if (!Upgrade_AddRemoveTableFields("OA_ItemMinimumStock", "OA_ItemsID", "int", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveTableFields("OA_ItemMinimumStock", "OA_CostCentreID", "int", "true", "", true, false))
            {
                return false;
            }

            // MinimumStock uses numeric(38,8), the same precision as the salary fields added in
            // the 8330 step.
            if (!Upgrade_AddRemoveTableFields("OA_ItemMinimumStock", "MinimumStock", "numeric(38,8)", "true", "", true, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveTableFields("OA_ItemMinimumStock", "SequenceNumber", "int", "true", "", true, false))
            {
                return false;
            }

            // Both foreign keys come after their columns exist. A failure on either aborts the
            // step before the index and view are created.
            if (!Upgrade_AddRemoveReference("OA_ItemMinimumStock", "FK_OA_ItemMinimumStock_OA_Items", "OA_ItemsID", "OA_Items", true))
            {
                return false;
            }

            if (!Upgrade_AddRemoveReference("OA_ItemMinimumStock", "FK_OA_ItemMinimumStock_OA_CostCentreID", "OA_CostCentreID", "OA_CostCentre", true))
            {
                return false;
            }

            // Builds IndxOA_ItemMinimumStock1 over the pair OA_ItemsID, OA_CostCentreID. Its
            // result is not checked, so a failure here still lets the view be created.
            Upgrade_AddRemoveIndexes("OA_ItemMinimumStock", "IndxOA_ItemMinimumStock1", "OA_ItemsID, OA_CostCentreID", true, true);

            // Creates or updates the view named after the new table once its columns and
            // references are in place. A false result ends the step.
            if (!AddUpdateView("ViewOA_ItemMinimumStock", true))
            {
                return false;
            }

            // Every account statement view gets the same two display columns: Currency read from
            // OA_Currencies and Cost unit read from OA_CostUnit. The cost-unit entries pass true
            // in the second-to-last flag, the currency ones false.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatement", "", "Currency", "OA_CurrenciesID", "7f1099fc-af27-4ed0-a2a6-11345236f76a", false, false, false, false, "Currency", "OA_Currencies", "", "", false, "", 0, false, false, true))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatement", "", "Cost unit", "OA_CostUnitID", "7f1099fc-af27-4ed0-a2a6-11345236f76a", false, false, false, false, "Name", "OA_CostUnit", "", "", false, "", 0, false, true, true))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailed", "", "Currency", "OA_CurrenciesID", "7f1099fc-af27-4ed0-a2a6-11345236f76a", false, false, false, false, "Currency", "OA_Currencies", "", "", false, "", 0, false, false, true))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailed", "", "Cost unit", "OA_CostUnitID", "7f1099fc-af27-4ed0-a2a6-11345236f76a", false, false, false, false, "Name", "OA_CostUnit", "", "", false, "", 0, false, true, true))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailedStock", "", "Currency", "OA_CurrenciesID", "7f1099fc-af27-4ed0-a2a6-11345236f76a", false, false, false, false, "Currency", "OA_Currencies", "", "", false, "", 0, false, false, true))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailedStock", "", "Cost unit", "OA_CostUnitID", "7f1099fc-af27-4ed0-a2a6-11345236f76a", false, false, false, false, "Name", "OA_CostUnit", "", "", false, "", 0, false, true, true))
            {
                return false;
            }

            // Like the pair in the 8330 step, the tax document column is passed twice with only
            // the last flag differing. It is false first and true in the next call, and both
            // results are checked.
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailed", "", "RS Tax document number", "OA_TransactionsID", "a5ee6b52-e21f-4cee-a63f-32a8dab8f643", false, false, false, false, "RS_TaxDocument_Number", "OA_Transactions", "", "", false, "", 0, false, false, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailed", "", "RS Tax document number", "OA_TransactionsID", "a5ee6b52-e21f-4cee-a63f-32a8dab8f643", false, false, false, false, "RS_TaxDocument_Number", "OA_Transactions", "", "", false, "", 0, false, false, true))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailedStock", "", "RS Tax document number", "OA_TransactionsID", "a5ee6b52-e21f-4cee-a63f-32a8dab8f643", false, false, false, false, "RS_TaxDocument_Number", "OA_Transactions", "", "", false, "", 0, false, false, false))
            {
                return false;
            }

            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailedStock", "", "RS Tax document number", "OA_TransactionsID", "a5ee6b52-e21f-4cee-a63f-32a8dab8f643", false, false, false, false, "RS_TaxDocument_Number", "OA_Transactions", "", "", false, "", 0, false, false, true))
            {
                return false;
            }

            if (!Upgrade_Macro("FormPaymentAnalize_ToolBoxButtonTurnoverRevaluation", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("ConsiderationOfAdvanceRateInAccept_supplyOperation", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("RecoverProfitAndLossBalances", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("FormDebitorCreditors_ToolBoxButtonBulkUpdate", "", "", false))
            {
                return false;
            }

            // Each task call pairs two ids, and any failure ends the step.
            if (!Upgrade_Task("DBFF0EAD-C28B-4DC5-B141-0D325FDADC9F", "77bdeb0d-0444-4eba-bc89-bf70d17c7e81", "", false))
            {
                return false;
            }

            if (!Upgrade_Task("0e4895f0-f36e-4165-a161-e71e9aaba65a", "cb01e800-21ee-4347-852a-9886e386700f", "", false))
            {
                return false;
            }

            if (!Upgrade_Task("5931c240-98e8-4861-87f8-adbbef59da98", "4934e437-6f1a-4dd7-9387-d6ddeb974bd4", "", false))
            {
                return false;
            }

            if (!Upgrade_Task("f11d4245-eeba-4cb1-b481-d0573b1949d7", "cb63e1f1-134f-4967-b820-efe5e2588327", "", false))
            {
                return false;
            }

            if (!Upgrade_Task("e6a21ecd-2a21-4a0f-975e-84c679b526a8", "4b851559-e254-4ff6-83bf-b12b050c9587", "", false))
            {
                return false;
            }

            if (!Upgrade_Task("f6e12b29-223f-4008-a4d7-73ff7db7cc4a", "7dbb081f-a9d8-436b-8295-c454273129cc", "", false))
            {
                return false;
            }

            if (!Upgrade_Task("7f646fb6-4297-4cf2-8659-78ef14d0870e", "4f899ef5-e679-492a-ae3b-a258e5b13a0b", "", false))
            {
                return false;
            }

            if (!Upgrade_Task("9581a0fa-e3df-4266-b1e4-db040395a50f", "8aea5d32-b082-4b8c-9df3-d4f42d2fcf5c", "", false))
            {
                return false;
            }

            // Both ids here also occur in the two calls above it: cb63e1f1 as the second id of the
            // f11d4245 call and 9581a0fa as the first id of the previous call. Moving this line
            // changes the order in which those ids are processed.
            if (!Upgrade_Task("cb63e1f1-134f-4967-b820-efe5e2588327", "9581a0fa-e3df-4266-b1e4-db040395a50f", "", false))
            {
                return false;
            }

            if (!Upgrade_Task("63bf0c74-9849-4480-9bbf-cd69ffe5ecc2", "13f02777-471f-4168-83f0-beca21dc1e56", "", false))
            {
                return false;
            }

            if (!Upgrade_Style("FormAccountStatement", "StyleOris", StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormAccountStatementDetailed", "StyleOris", StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormItemsBalances", "StyleOris", StyleTypeENUM.GridStyle))
            {
                return false;
            }

            if (!Upgrade_Style("FormItemsMinimumStock", "StyleOris", StyleTypeENUM.GridStyle))
            {
                return false;
            }

            // Each call rewrites the macro's comment and the menu text that points at it.
            // Apostrophes inside descriptions are written doubled (''), because the helper places
            // the text straight into a quoted SQL literal.
            ChangeSalaryMacroDescriptions("Person results from archive", "FormEmployeeAccrueds_PersonSalaryResults");
            ChangeSalaryMacroDescriptions("Accounting entries of payment of a person''s salary in the analytical period", "FormEmployeeAccrueds_PersonSalaryPayment");
            ChangeSalaryMacroDescriptions("Accounting entries of a person''s salary accrued in the analytical period", "FormEmployeeAccrueds_PersonSalaryAccrueds");
            ChangeSalaryMacroDescriptions("Accounting entries of a employee salary accrued by salary source", "FormSalaryResults_EmployeeSalaryAccrueds");
            ChangeSalaryMacroDescriptions("Accounting entries of a employee payment by salary source", "FormSalaryResults_EmployeeSalaryPayments");
            ChangeSalaryMacroDescriptions("Accounting entries of a employee salary accrued", "FormSalaryResultsArchive_EmployeeSalaryAccrueds");
            ChangeSalaryMacroDescriptions("Accounting entries of a employee payment", "FormSalaryResultsArchive_EmployeeSalaryPayments");
            ChangeSalaryMacroDescriptions("Salary accrued report", "SalaryAccruedReport");
            ChangeSalaryMacroDescriptions("Premium", "Premium");
            ChangeSalaryMacroDescriptions("Advance account", "ViewOA_BusinessTrip_PrintAdvanceAccount");
            ChangeSalaryMacroDescriptions("Business trip", "ViewOA_BusinessTrip_PrintBusinessTrip");

            // Replaces the formula text only in OA_FixedAssetsFormula rows whose E column exactly
            // equals the old text. The only change is "D<=E" becoming "D<E". Rows holding any
            // other text, including spacing variants, are left unchanged.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_FixedAssetsFormula] SET [E]=N'D<E ? D : ((A-R)/(J*12))*C' WHERE [E]=N'D<=E ? D : ((A-R)/(J*12))*C'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // SalaryPaymentInformation_Sakaso is refreshed here and again in the 8330 step.
            if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso", "", "", false))
            {
                return false;
            }

            if (!Upgrade_Macro("SalaryPaymentEntries", "", "", false))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets a macro's Comment, then sets the task menu text of every OA_TaskMenu row linked to
        /// that macro by id. This keeps the menu matching the comment. If no macro has the given
        /// name, both updates change zero rows. The results are not returned to the caller.
        /// </summary>
        private void ChangeSalaryMacroDescriptions(string MacroDescription, string MacroName)
        {
            // MacroDescription and MacroName are concatenated directly into the N'...' literals
            // without escaping. The caller must double any apostrophe, since a single one would
            // end the literal early.
            MyORIS_Tools.RunSQLCommand(@"UPDATE [OA_Macros] SET [Comment]=N'" + MacroDescription + "' WHERE [Name]=N'" + MacroName + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // The subquery matches macros by name, so a name shared by several OA_Macros rows
            // updates the menu rows of all of them.
            MyORIS_Tools.RunSQLCommand(@"UPDATE [OA_TaskMenu] SET [MenuText]=N'" + MacroDescription + "' WHERE [OA_MacrosID] IN (SELECT [OA_MacrosID] FROM [OA_Macros] WHERE [Name]=N'" + MacroName + "')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
        }
    }
}
