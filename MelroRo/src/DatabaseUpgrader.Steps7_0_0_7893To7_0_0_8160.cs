/*
 * Runs the step-by-step database upgrades for versions 7.0.0.7893 through 7.0.0.8160, with one
 * private method per version shown. Each method calls the DatabaseUpgrader helpers in a fixed
 * order: table fields, references, view fields, macros, styles, tasks and system options. Most
 * calls are checked, and the method returns false at the first one that fails, so no later step
 * runs. Raw SQL through MyORIS_Tools.RunSQLCommand, RebuildViewDescription and
 * AddCommentToManajerialViews are not checked, so the sequence continues past them. Order matters
 * where a column is added before the views or rows that use it, and where task calls refer to task
 * IDs that appear as first arguments elsewhere.
 */
using System.Linq;
using System.Windows.Forms;
using System.ServiceProcess;

namespace MelroRo
{
    /// <summary>
    /// მონაცემთა ბაზის განახლების კლასი
    /// </summary>
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// ვერსია 7.0.0.8160 განახლება
        /// </summary>
        /// <returns></returns>
        private bool UpgradeTo_7_0_0_8160()
        {

            #region CostUnit
            // Adds an OA_CostUnitID int column to OA_Items, and the next call links it to
            // OA_CostUnit through the named foreign key. The column has to exist before the
            // reference that names it, so keep each column-then-reference pair in this order. The
            // same pair is repeated below for OA_ManagerialEntries and OA_Employee.
            if (!Upgrade_AddRemoveTableFields("OA_Items", "OA_CostUnitID", "int", "true", "", true)) return false;
            // A false result here ends the whole upgrade. The column added by the previous call is
            // not removed by this method.
            if (!Upgrade_AddRemoveReference("OA_Items", "FK_OA_Items_OA_CostUnit", "OA_CostUnitID", "OA_CostUnit", true)) return false;

            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "OA_CostUnitID", "int", "true", "", true)) return false;
            if (!Upgrade_AddRemoveReference("OA_ManagerialEntries", "FK_OA_ManagerialEntries_OA_CostUnit", "OA_CostUnitID", "OA_CostUnit", true)) return false;

            if (!Upgrade_AddRemoveTableFields("OA_Employee", "OA_CostUnitID", "int", "true", "", true)) return false;
            if (!Upgrade_AddRemoveReference("OA_Employee", "FK_OA_Employee_OA_CostUnit", "OA_CostUnitID", "OA_CostUnit", true)) return false;

            //ცალმხრივი ჩანაწერები
            if (!Upgrade_AddRemoveTableFields("OA_CostCentre", "FieldDouble", "numeric(38, 8)", "true", "", true)) return false;
            // Together with the FieldDouble column above, this gives OA_CostCentre one numeric(38,
            // 8) column and one bit column. OA_CostUnit gets the same pair next, so both tables
            // end up with matching extra fields.
            if (!Upgrade_AddRemoveTableFields("OA_CostCentre", "FieldBoolean", "bit", "true", "", true)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_CostUnit", "FieldDouble", "numeric(38, 8)", "true", "", true)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_CostUnit", "FieldBoolean", "bit", "true", "", true)) return false;

            //ვიუები
            if (!AddCostUnitFieldToView("ViewOA_FixedAssets", 22)) return false;
            // Each view gets the OA_CostUnitID key field and a Cost unit display field through
            // AddCostUnitFieldToView. Views given 22 pass that value on as the field-update
            // argument of the display field, and the rest use the default 0. A failure on any view
            // stops the upgrade before the views after it are changed.
            if (!AddCostUnitFieldToView("ViewOA_Items")) return false;
            if (!AddCostUnitFieldToView("ViewOA_Service")) return false;
            if (!AddCostUnitFieldToView("ViewOA_AcceptOperationItems", 22)) return false;
            if (!AddCostUnitFieldToView("ViewOA_AcceptOperationItemsAnalyse")) return false;
            if (!AddCostUnitFieldToView("ViewOA_SupplyOperationItems", 22)) return false;
            if (!AddCostUnitFieldToView("ViewOA_SupplyOperationItemsAnalyse")) return false;
            if (!AddCostUnitFieldToView("ViewOA_WriteOffOperationItems", 22)) return false;
            if (!AddCostUnitFieldToView("ViewOA_WriteOffOperationsAnalyse")) return false;
            if (!AddCostUnitFieldToView("ViewOA_ReturnToSupplierOperationItems", 22)) return false;
            if (!AddCostUnitFieldToView("ViewOA_ReturnToSupplierOperationsAnalyse")) return false;
            if (!AddCostUnitFieldToView("ViewOA_ReturnFromCustomerOperationItems", 22)) return false;
            if (!AddCostUnitFieldToView("ViewOA_ReturnFromCustomerOperationItemsAnalyse")) return false;
            if (!AddCostUnitFieldToView("ViewOA_InventoryOperationItems", 22)) return false;
            if (!AddCostUnitFieldToView("ViewOA_Employee")) return false;

            // Each Upgrade_Macro call passes only the macro name, exactly as written, with both
            // further arguments empty. A false result stops the method.
            if (!Upgrade_Macro("FormItems_ToolBoxButtonBulkUpdate", "", "")) return false;
            if (!Upgrade_Macro("FormFixedAssets_BatchUpdate", "", "")) return false;
            if (!Upgrade_Macro("FormEmployeeAccrueds_ToolBoxButtonBulkUpdate", "", "")) return false;

            if (!Upgrade_Macro("RetailSale_Easy", "", "")) return false;
            if (!Upgrade_Macro("RetailSaleParameters_Eeasy", "", "")) return false;
            if (!Upgrade_Macro("PrintCashRegisterCheck", "", "")) return false;
            if (!Upgrade_Macro("FormFixedAssets_DrillDownFixedAssetStatementDetailed", "", "")) return false;
            if (!Upgrade_Macro("FormFixedAssets_DrillDownFixedAssetStatement", "", "")) return false;
            if (!Upgrade_Macro("FormItems_PrintButtonItem", "", "")) return false;
            if (!Upgrade_Macro("FormFixedAssets_PrintButtonFixedAssets", "", "")) return false;
            if (!Upgrade_Macro("FormManufacturingPlannings_ToolBoxButtonMaterialBalances", "", "")) return false;
            if (!Upgrade_Macro("FormFixedAssets_DrillDownEntries", "", "")) return false;
            if (!Upgrade_Macro("FormFixedAssets_DrillDownTurnover", "", "")) return false;

            // Applies StyleOris as a GridStyle to three grids. These calls run after the cost-unit
            // view fields above have been added.
            if (!Upgrade_Style("ViewOA_Items", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormFixedAssets", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormItemsBalances", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            
            #endregion CostUnit

            #region 3.6 Task solve
            // Upgrade_Task takes three ID strings and a false flag. In these two calls, one of the
            // second and third arguments is filled and the other is left empty.
            if (!Upgrade_Task("3def644a-c961-4100-9265-ad682dab7e91", "015c506a-dcbf-4c72-a5a6-211a0d36209c", "", false)) return false;
            if (!Upgrade_Task("db6258fb-3006-4c28-8b91-46a85187a8de", "", "80814BA8-1EF8-4908-A065-D190433C7B9C", false)) return false;
            #endregion 3.6 Task solve

            #region Salary

            // These salary macros, and the Sakaso ones further down, are called again at the end
            // of this method.
            if (!Upgrade_Macro("SalaryAdditionalParameters", "", "")) return false;
            if (!Upgrade_Macro("SalaryAccruedReport", "", "")) return false;
            if (!Upgrade_Macro("SalaryAccruedEntries", "", "")) return false;
            #endregion Salary

            #region AccrualIncome

            if (!Upgrade_Macro("ExpenseAccrualFromExcel", "", "")) return false;
            if (!Upgrade_Macro("ExpenseIncomeFromExcel", "", "")) return false;
            #endregion AccrualIncome

            #region BusinessTrip

            if (!Upgrade_Macro("ViewOA_BusinessTripUpdate", "", "")) return false;

            #endregion BusinessTrip

            #region Exchange
            // Exchange is also upgraded by UpgradeTo_7_0_0_8095.
            if (!Upgrade_Macro("Exchange", "", "")) return false;
            #endregion Exchange

            #region Sakaso

            if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso", "", "")) return false;
            if (!Upgrade_Macro("PensionDeclarationDetailed_Sakaso", "", "")) return false;
            if (!Upgrade_Macro("PensionDeclarationSimple_Sakaso", "", "")) return false;
            #endregion Sakaso

            #region ManufacturingExecution
            if (!Upgrade_Macro("FormProfitAndLoss_DrillDownButton1", "", "")) return false;
            if (!Upgrade_Macro("FormProfitAndLoss_ToolBoxButtonParameters", "", "")) return false;
            #endregion ManufacturingExecution

            #region ManufacturingExecution
            // A style path can point to a nested grid by separating names with a slash, as in
            // FormEmployeeAccrueds/DataTableEmployeeAccrueds.
            if (!Upgrade_Style("FormEmployeeAccrueds/DataTableEmployeeAccrueds", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormProfitAndLossViewOA_CostUnit", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormProfitAndLossViewOA_CostCentre", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            #endregion ManufacturingExecution
            
            #region SalaryDay

            // Adds OA_CostUnitID to OA_SalaryResults before the two view fields below are mapped
            // onto it. The next call adds an IncomeTaxRate numeric(38,8) column to
            // OA_SalaryParameters.
            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "OA_CostUnitID", "int", "true", "", true)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_SalaryParameters", "IncomeTaxRate", "numeric(38,8)", "true", "", true)) return false;
            // Builds the same key-plus-display pair as AddCostUnitFieldToView, but writes it out
            // here with its own field ID strings. The display field passes ViewOA_CostUnit where
            // the helper passes an empty string, and uses false as the last argument where the
            // helper uses true.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "OA_CostUnitID", "OA_CostUnitID", "3f05a393-f217-467a-aaf1-abd1bdc8c0ee", false, false, false, false, "", "OA_CostUnit", "", "", false, "", 0, false, true)) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "Cost unit", "OA_CostUnitID", "311b7a05-bfaf-4fcf-9b15-651d962ab392", false, false, false, false, "Name", "OA_CostUnit", "ViewOA_CostUnit", "", false, "", 0, false, false)) return false;

            // Adds the AM numeric column to OA_SalaryAccrueds and shows it in
            // ViewOA_SalaryAccrueds through the short overload. Both happen before the raw insert
            // below registers AM by name.
            if (!Upgrade_AddRemoveTableFields("OA_SalaryAccrueds", "AM", "numeric(38, 8)", "true", "", true)) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryAccrueds", "", "AM", "AM", "C805223B-BA2D-49BA-B202-63BF832285A4")) return false;
            // Registers AM in OA_SalaryAccruedFields with RepeatableField set to 'True'. It passes
            // both the compact and the server connection and transaction from ActiveDatabase, plus
            // its command timeout. The result is not checked, so the method continues whatever the
            // insert does.
            MyORIS_Tools.RunSQLCommand("INSERT INTO [OA_SalaryAccruedFields] (Name,Declaration,RepeatableField) VALUES (N'AM',N'საშემოსავლოს განაკვეთი','True')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            #endregion SalaryDay

            #region WholeSale_7_0_0_8160
            // A single task call that fills only the third ID argument.
            if (!Upgrade_Task("5c9b8511-45f3-46ad-8903-51334d254ba9", "", "09435a56-ca35-49da-86b0-31de99565dc3", false)) return false;
            #endregion WholeSale_7_0_0_8160

            #region 3.2.1

            // მონაცემთა ბაზის ობიექტის დამატება 

            #region DataBaseObjectAdd
            if (!Upgrade_Task("9ec3328b-7513-4a01-b5a2-4a4b65d63cd5", "b4876c71-df6f-4bbb-aeeb-ef7c1a73f1e2", "", false)) return false;
            // Widens NumericCode to nvarchar(3) NULL first, so the three-character zero-padded
            // codes written by the next two updates fit in the column.
            MyORIS_Tools.RunSQLCommand("ALTER TABLE [OA_Country] ALTER COLUMN  [NumericCode] [nvarchar] (3) NULL", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // Pads one-digit codes: a stored '4' casts to 4, passes the < 10 test and becomes '00'
            // + '4' = '004'. A code that is already '004' casts back to 4 and is rewritten as the
            // same '004', so repeating this step changes nothing. NULL codes make the comparison
            // NULL and are skipped. Every non-null code must convert to int for the CAST to
            // succeed.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Country] SET [NumericCode] = '00' + CAST(CAST([NumericCode] AS int) AS nvarchar)  WHERE CAST([NumericCode] AS int) < 10", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // Pads two-digit codes: '40' becomes '0' + '40' = '040'. Running this after the
            // one-digit step does no harm, because '004' casts to 4 and falls outside 10 to 99.
            // Codes of 100 and above are left as they are.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Country] SET [NumericCode] = '0' + CAST(CAST([NumericCode] AS int) AS nvarchar)  WHERE CAST([NumericCode] AS int) >= 10 AND CAST([NumericCode] AS int) < 100", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            #endregion DataBaseObjectAdd

            #region WriteOffAll
            // WriteOffAllItems is upgraded only here among the methods shown.
            if (!Upgrade_Macro("WriteOffAllItems", "", "")) return false;
            #endregion WriteOffAll

            #region 3.2.1 (Sakasos)

            // Repeats the Salary and Sakaso macro calls made earlier in this method, in the same
            // order, so each of those macros is processed twice per run.
            if (!Upgrade_Macro("SalaryAdditionalParameters", "", "")) return false;
            if (!Upgrade_Macro("SalaryAccruedReport", "", "")) return false;

            if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso", "", "")) return false;
            if (!Upgrade_Macro("PensionDeclarationDetailed_Sakaso", "", "")) return false;
            if (!Upgrade_Macro("PensionDeclarationSimple_Sakaso", "", "")) return false;

            // Premium is the one new macro in this closing group.
            if (!Upgrade_Macro("Premium", "", "")) return false;
            #endregion

            #endregion 3.2.1
            // Reached only if every checked step above returned true.
            return true;

        }

        /// <summary>
        /// ხარჯის ერთეულის ველების ვიუში დამატება
        /// </summary>
        /// <param name="ViewName"></param>
        /// <param name="FieldUpdateTpe"></param>
        /// <returns></returns>
        private bool AddCostUnitFieldToView(string ViewName, int FieldUpdateTpe = 0)
        {
            // Adds the raw OA_CostUnitID key field, referencing table OA_CostUnit. It uses
            // field-update value 0 and true as the last argument.
            if (!Upgrade_AddRemoveViewFields(ViewName, "", "OA_CostUnitID", "OA_CostUnitID", "3e8edcd5-f29f-4405-af3c-36e5471e77f9", false, false, false, false, "", "OA_CostUnit", "", "", false, "", 0, false, true)) return false;
            // Adds the Cost unit display field on the same OA_CostUnitID column, showing Name from
            // OA_CostUnit. It reuses the key field's ID string, and only this call receives the
            // caller's FieldUpdateTpe. If the first call fails, this call never runs and the
            // method returns false.
            if (!Upgrade_AddRemoveViewFields(ViewName, "", "Cost unit", "OA_CostUnitID", "3e8edcd5-f29f-4405-af3c-36e5471e77f9", false, false, false, false, "Name", "OA_CostUnit", "", "", false, "", FieldUpdateTpe, false, true)) return false;
            return true;
        }

        /// <summary>
        /// ვერსია 7.0.0.8095 განახლება
        /// </summary>
        /// <returns></returns>
        private bool UpgradeTo_7_0_0_8095()
        {
            #region Comment from manajerial views delete
            // AddCommentToManajerialViews returns void, so a failing view does not stop this
            // method. Views whose names end in Analyse, Analise or Analize, and
            // ViewOA_ManagerialEntries, get 0; every other view here gets 22.
            AddCommentToManajerialViews("ViewOA_AcceptOperationItems", 22);
            AddCommentToManajerialViews("ViewOA_AcceptOperationItemsAnalyse", 0);
            AddCommentToManajerialViews("ViewOA_ManagerialEntries", 0);
            AddCommentToManajerialViews("ViewOA_ManufacturingExecutionBOM", 22);
            AddCommentToManajerialViews("ViewOA_ManufacturingExecutionBOMAnalize", 0);
            AddCommentToManajerialViews("ViewOA_OrdersFromByuersItems", 22);
            AddCommentToManajerialViews("ViewOA_OrdersFromByuersItemsAnalise", 0);
            AddCommentToManajerialViews("ViewOA_OrdersOfTransfersItems", 22);
            AddCommentToManajerialViews("ViewOA_OrdersOfTransfersItemsAnalise", 0);
            AddCommentToManajerialViews("ViewOA_OrdersToSupplyersItems", 22);
            AddCommentToManajerialViews("ViewOA_OrdersToSupplyersItemsAnalise", 0);
            AddCommentToManajerialViews("ViewOA_ProformaInvoicesItems", 22);
            AddCommentToManajerialViews("ViewOA_ProformaInvoicesItemsAnalyse", 0);
            AddCommentToManajerialViews("ViewOA_ReturnFromCustomerOperationItems", 22);
            AddCommentToManajerialViews("ViewOA_ReturnFromCustomerOperationItemsAnalyse", 0);
            AddCommentToManajerialViews("ViewOA_ReturnToSupplierOperationItems", 22);
            AddCommentToManajerialViews("ViewOA_ReturnToSupplierOperationsAnalyse", 0);
            AddCommentToManajerialViews("ViewOA_SupplyOperationItems", 22);
            AddCommentToManajerialViews("ViewOA_SupplyOperationItemsAnalyse", 0);
            AddCommentToManajerialViews("ViewOA_TransferOperationItems", 22);
            AddCommentToManajerialViews("ViewOA_TransferOperationItemsAnalise", 0);
            AddCommentToManajerialViews("ViewOA_WriteOffOperationItems", 22);
            AddCommentToManajerialViews("ViewOA_WriteOffOperationsAnalyse", 0);

            #endregion Comment from manajerial views delete


            #region InventoryManufacturingOrganisation
            // Exchange and RetailSale_Easy are also upgraded again by UpgradeTo_7_0_0_8160.
            if (!Upgrade_Macro("Exchange", "", "")) return false;
            if (!Upgrade_Macro("FormTransferOperations_DownloadWaybill", "", "")) return false;
            if (!Upgrade_Macro("FormSupplyOperations_DownloadWaybill", "", "")) return false;
            if (!Upgrade_Macro("FormSupplyOperations_DownloadTaxDocument", "", "")) return false;
            if (!Upgrade_Macro("FormAcceptOperations_VATBulkDownload", "", "")) return false;
            if (!Upgrade_Macro("RetailSale_Easy", "", "")) return false;
            if (!Upgrade_Macro("ImportZSums", "", "")) return false;
            #endregion InventoryManufacturingOrganisation

            #region MOHToManufacExecution
            // A single macro step, checked like the others.
            if (!Upgrade_Macro("FormManufacturingExecutions_MOH", "", "")) return false;
            #endregion MOHToManufacExecution

            

            #region POSKioskImport

            // POS_DATA_IMPORT is upgraded only in this method.
            if (!Upgrade_Macro("POS_DATA_IMPORT", "", "")) return false;
            #endregion POSKioskImport

            #region MakeUpgrades_for_7_0_0_8095

            //მონაცემთა ბაზისთვის დასაუპგრეიდებელი ობიექტები

            if (!Upgrade_Macro("FormOrdersFromByuers_OrderItemsAnalizeReport", "", "")) return false;
            // Together with the previous macro call, upgrades the order analysis reports for
            // buyers and suppliers, followed by the BOM import.
            if (!Upgrade_Macro("FormOrdersToSupplyers_OrderItemsAnalizeReport", "", "")) return false;
            if (!Upgrade_Macro("FormManufacturingExecutions_ImportBOMFromExcel", "", "")) return false;
            #endregion

            #region Upgrades related 4.1.65c

            // FormInventoryOperations_ImportFromExcel sits alongside the other ImportFromExcel
            // macros upgraded in UpgradeTo_7_0_0_7926.
            if (!Upgrade_Macro("FormInventoryOperations_ImportFromExcel", "", "")) return false;
            // These tasks link IDs across versions. The second argument here, d55124ea-…, is the
            // first argument of a task call in UpgradeTo_7_0_0_7926. The same holds for 6c31d800-…
            // on the next line.
            if (!Upgrade_Task("1cc1fe69-c88b-4f0a-9e47-c6da4d5bcaa4", "d55124ea-5b85-47a0-9efc-bec6ab68b3f5", "", false)) return false;
            if (!Upgrade_Task("d000fa2c-6f76-449c-864c-2e8fe903ddcf", "6c31d800-89b1-494b-90e7-78323e1984ab", "", false)) return false;
            if (!Upgrade_Task("ba23ca70-1981-4353-8f25-caaa71d6b227", "", "6d5b547d-bec3-4f82-98b7-b139bd508412", false)) return false;

            // Fills only the third ID argument, like the call before it.
            if (!Upgrade_Task("0cb818cf-857d-4e6b-99ec-3108da5f027b", "", "0E534767-98E6-452E-A872-406F2114FE0A", false)) return false;
            #endregion

            // Returns true only if no checked step returned false.
            return true;
        }

        /// <summary>
        /// ვერსია 7.0.0.8081 განახლება
        /// </summary>
        /// <returns></returns>
        private bool UpgradeTo_7_0_0_8081()
        {
           
            // Contains no steps, so the upgrade to this version always returns true.
            return true;
        }

        /// <summary>
        /// ვერსია 7.0.0.8073 განახლება
        /// </summary>
        /// <returns></returns>
        private bool UpgradeTo_7_0_0_8073()
        {
           
            // Also empty: it returns true without running anything against the database.
            return true;
        }

        /// <summary>
        /// ვერსია 7.0.0.7926 განახლება
        /// </summary>
        /// <returns></returns>
        private bool UpgradeTo_7_0_0_7926()
        {
          

            #region OperationCommentViews
            // Adds OA_CurrenciesID to OA_ManagerialEntries. In this region only this call can stop
            // the method, because the results of the RebuildViewDescription calls that follow are
            // not checked.
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "OA_CurrenciesID", "int", "true", "", true)) return false;
            // Each of the three views is rebuilt with true, after the column above has been added.
            RebuildViewDescription("ViewOA_AccountStatementDetailed", true);
            RebuildViewDescription("ViewOA_AccountStatementDetailedStock", true);
            RebuildViewDescription("ViewOA_DualEntries", true);
            #endregion OperationCommentViews

            #region Parameters
            // Upgrades one system option, passing its group and its name as two strings. A false
            // result stops the method.
            if (!Upgrade_OA_SystemOptions("Accept operations", "Payed excise account")) return false;

            // Uses the same slash-separated path form to style the Import grid inside FormOptions.
            if (!Upgrade_Style("FormOptions/Import", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;

            #endregion Parameters

            #region Upgrade ItemTurnoverReport And Debitor_CreditorTurnover
            // The turnover forms are styled before their drill-down macros are upgraded.
            if (!Upgrade_Style("FormDebitorCreditorTurnover", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormItemsTurnoverByPeriods", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;

            if (!Upgrade_Macro("FormDebitorCreditorTurnover_DrillDownButton1", "", "")) return false;
            if (!Upgrade_Macro("FormDebitorCreditorTurnover_DrillDownButton2", "", "")) return false;
            if (!Upgrade_Macro("FormItemsTurnoverByPeriods_DrillDownButton1", "", "")) return false;
            if (!Upgrade_Macro("FormItemsTurnoverByPeriods_DrillDownButton2", "", "")) return false;
            if (!Upgrade_Macro("FormItemsTurnoverByPeriods_DrillDownButton3", "", "")) return false;

            #endregion Upgrade ItemTurnoverReport And Debitor_CreditorTurnover

            #region Upgrade RevaluationAndDepreciation

            // Upgrades the fixed-asset error, start-balance, revaluation, depreciation and
            // balance-check macros, in that order.
            if (!Upgrade_Macro("ShowFixedAssetsErrors", "", "")) return false;
            if (!Upgrade_Macro("FormFixedAssets_AddNewStartBalances", "", "")) return false;
            if (!Upgrade_Macro("FormFixedAssets_Revaluation", "", "")) return false;
            if (!Upgrade_Macro("FormFixedAssets_AccrueOfDepreciation", "", "")) return false;
            if (!Upgrade_Macro("FormFixedAssets_CheckBalances", "", "")) return false;

            #endregion Upgrade RevaluationAndDepreciation

            #region Upgrades related 4.1.6
            if (!Upgrade_Macro("FormOrdersFromByuers_PrintAnalizeReport", "", "")) return false;
            if (!Upgrade_Macro("FormOrdersToSupplyers_PrintAnalizeReport", "", "")) return false;
            #endregion Upgrades related 4.1.6

            #region Revaluate one and all accounts balance in foregin currency
            // Some macro names include spaces and a " - MakeTrans" suffix. They are passed exactly
            // as written.
            if (!Upgrade_Macro("RevaluateAccountsBalances", "", "")) return false;
            if (!Upgrade_Macro("RevaluateAccountsBalances2", "", "")) return false;
            if (!Upgrade_Macro("RevaluateOneAccountBalance", "", "")) return false;
            if (!Upgrade_Macro("RevaluateOneAccountBalance2", "", "")) return false;
            if (!Upgrade_Macro("FormAccountStatement_RevaluateOneAccountBalance", "", "")) return false;
            if (!Upgrade_Macro("RevaluateOneAccountBalance - MakeTrans", "", "")) return false;
            if (!Upgrade_Macro("RevaluateOneAccountBalance2 - MakeTrans", "", "")) return false;
            if (!Upgrade_Macro("RevaluateEquivalentBalancesByEquivalent2", "", "")) return false;
           
            #endregion Revaluate one and all accounts balance in foregin currency

            #region Upgrade_FixedAssetsDrillDown
           
            // A single macro step under this region.
            if (!Upgrade_Macro("FormItemsTurnoverByPeriods_Parameters", "", "")) return false;
            #endregion Upgrade_FixedAssetsDrillDown

            #region Upgrade_TaskLock

            // 1bad30b3-…, given here as the second argument, is the first argument of a task call
            // in UpgradeTo_7_0_0_7893. The next line repeats, argument for argument, a task call
            // made in that method.
            if (!Upgrade_Task("d55124ea-5b85-47a0-9efc-bec6ab68b3f5", "1bad30b3-14a8-4a2e-bc33-168b6a7ce7d8", "", false)) return false;
            if (!Upgrade_Task("6c31d800-89b1-494b-90e7-78323e1984ab", "a69d847d-4337-43ec-81f1-6f1781a46b79", "", false)) return false;
            #endregion Upgrade_TaskLock

            #region ChangeHoursDivideMode

            // The style path ShowFixedAssetsErrors/TableErrors/0 on the next line adds a numeric
            // segment after the grid name.
            if (!Upgrade_Task("ad3d68d4-3b41-4def-8842-4dbae8c292ab", "", "af22e7c5-9cd9-42bf-847a-6c4340c0eb3b", false)) return false;
            if (!Upgrade_Style("ShowFixedAssetsErrors/TableErrors/0", "StyleOris", VELVETRO.StyleTypeENUM.GridStyle)) return false;
            #endregion ChangeHoursDivideMode


            #region Upgrade_MOH
            // These task calls form a chain. 77bdeb0d-… is the first argument of the next line and
            // then the third argument of two later calls. ecf55283-… and 14cff439-… are each a
            // first argument on one line and the second argument on the line after. The calls run
            // in this chain order.
            if (!Upgrade_Task("129299ce-dde9-4f3f-ab87-14f9377a4fdf", "1394910b-b8d0-414b-ab9c-5cf86ed8c2ce", "", false)) return false;
            if (!Upgrade_Task("77bdeb0d-0444-4eba-bc89-bf70d17c7e81", "AA3F14E2-A490-433F-B29C-A4A01BCF3785", "", false)) return false;
            if (!Upgrade_Task("ecf55283-acb1-4928-99c5-2d78f9c5fb66", "", "77bdeb0d-0444-4eba-bc89-bf70d17c7e81", false)) return false;
            if (!Upgrade_Task("14cff439-ae30-4bd2-9309-7cf16d1e90b1", "ecf55283-acb1-4928-99c5-2d78f9c5fb66", "", false)) return false;
            if (!Upgrade_Task("31c10ba3-1c7a-42a7-8641-85d4c50d7057", "14cff439-ae30-4bd2-9309-7cf16d1e90b1", "", false)) return false;
            if (!Upgrade_Task("64a1d5c2-2451-4974-a2be-f5374293d901", "", "77bdeb0d-0444-4eba-bc89-bf70d17c7e81", false)) return false;
            if (!Upgrade_Macro("FormTurnover_DrillDownAccountBalances", "", "")) return false;

            #endregion Upgrade_MOH

            #region Upgrades related 4.1.65b

            // Upgrades the Excel import macros for write-off, transfer, supply and accept
            // operations.
            if (!Upgrade_Macro("FormWriteOffOperations_ImportFromExcel", "", "")) return false;
            if (!Upgrade_Macro("FormTransferOperations_ImportFromExcel", "", "")) return false;
            if (!Upgrade_Macro("FormSupplyOperations_ImportFromExcel", "", "")) return false;
            if (!Upgrade_Macro("FormAcceptOperations_ImportFromExcel", "", "")) return false;
            
            #endregion 

            #region Upgrades related 4.1.65

            // FormSupplyOperations_DownloadWaybill is upgraded again in UpgradeTo_7_0_0_8095.
            if (!Upgrade_Macro("FormSupplyOperations_DownloadWaybill", "", "")) return false;
            if (!Upgrade_Macro("FormOrdersFromByuers_RelatedTransfersOperations", "", "")) return false;
            if (!Upgrade_Macro("FormOrdersFromByuers_RelatedSupplyOperations", "", "")) return false;
            if (!Upgrade_Macro("FormOrdersToSupplyers_CreateAcceptOperations", "", "")) return false;
            if (!Upgrade_Macro("FormOrdersFromByuers_CreateSupplyOperations", "", "")) return false;
            if (!Upgrade_Macro("FormOrdersOfTransfers_CreateTransferOperationsByOrders", "", "")) return false;
            if (!Upgrade_Macro("FormOrdersOfTransfers_RelatedTransfersOperations", "", "")) return false;
            // Each of these task calls fills one of the two ID arguments and leaves the other
            // empty.
            if (!Upgrade_Task("47015b5b-bec1-4fbb-9ee3-f1a992fbdda0", "", "73719d41-55a3-4a70-9b15-a9b0517d1092", false)) return false;
            if (!Upgrade_Task("f4fee7e1-acda-4b77-86c6-3247a51e6055", "", "BBA3A5CD-6CAF-401F-A2FB-8853E1CA0672", false)) return false;
            if (!Upgrade_Task("fca46246-9c2e-4746-8c2f-91bfe7acd191", "", "51FB3A8D-1B84-4668-B7F9-1F69D269E9B6", false)) return false;
            if (!Upgrade_Task("80ebbe74-e782-4060-80d0-88f66d9ce07b", "", "4506723e-5b93-4272-8a0a-b9366134e29f", false)) return false;
            if (!Upgrade_Task("299eaa2b-b020-4b1e-8442-c19a997e38f4", "403a3f28-214c-4786-9610-d8e8f744b960", "", false)) return false;

            #endregion 

            #region MergeCoversUnited
            // A single task call that fills the third argument.
            if (!Upgrade_Task("48d548be-f86d-4054-bf69-06cbbe7c5182", "", "C996BECD-7441-4D07-988D-4A1C2190383D", false)) return false;
            #endregion MergeCoversUnited

            #region ORIS-7.0.0.7899
            // Upgrades the macros that create transfer operations from transfer orders and from
            // buyer orders.
            if (!Upgrade_Macro("FormOrdersOfTransfers_CreateTransferOperation", "", "")) return false;
            if (!Upgrade_Macro("FormOrdersFromByuers_CreateTransferOperation", "", "")) return false;
            #endregion EndORIS-7.0.0.7899

            // Both ID arguments are empty here, so only the task's own ID is passed.
            if (!Upgrade_Task("ce6de288-80b8-4bbb-91a9-85ab59325820", "", "", false)) return false;
            if (!Upgrade_Task("c6afe483-159b-4431-8b71-8da11722ed0e", "", "", false)) return false;
            // RevaluateAccountsBalances and FormFixedAssets_CheckBalances were already upgraded
            // earlier in this method and run again here.
            if (!Upgrade_Macro("RevaluateAccountsBalances", "", "")) return false;
            if (!Upgrade_Macro("FormFixedAssets_CheckBalances", "", "")) return false;
            if (!Upgrade_Macro("FormInventoryOperations_InventoryReport", "", "")) return false;
            if (!Upgrade_Macro("FormInventoryOperations_InventoryReport_Quantuty", "", "")) return false;
            if (!Upgrade_Macro("ViewOA_BusinessTripUpdate", "", "")) return false;
            if (!Upgrade_Macro("RetailSale_Easy", "", "")) return false;

            return true;
        }

        /// <summary>
        /// ვერსია 7.0.0.7893 განახლება
        /// </summary>
        /// <returns></returns>
        private bool UpgradeTo_7_0_0_7893()
        {
            #region ORIS-7.0.0.7893-5
            // Adds an nvarchar(255) Comment column to OA_ManagerialEntries, then a Comment view
            // field on ViewOA_InventoryOperationItems with 22. That field ID string is the same
            // one AddCommentToManajerialViews uses.
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "Comment", "nvarchar(255)", "true", "", true)) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_InventoryOperationItems", "", "Comment", "Comment", "7f1099fc-af27-4ed0-a2a6-11345236f76a", false, false, false, false, "", "", "", "", false, "", 22, false, false)) return false;
            // The export, planning, inventory-report and category macros follow, each stopping the
            // method on a false result.
            if (!Upgrade_Macro("FormBankTransferForeign_ExportPaymentForeignWSForBOG", "", "")) return false;
            if (!Upgrade_Macro("FormBankTransfers_ExportPaymentWSForBOG", "", "")) return false;
            if (!Upgrade_Macro("FormSalaryResults_ExportSalaryWSBOG", "", "")) return false;
            if (!Upgrade_Macro("FormTransactionsLinks_ToolBoxButtonMaxExpendedTreeLevel", "", "")) return false;
            if (!Upgrade_Macro("FormManufacturingPlannings_ToolBoxButtonMaterialBalances", "", "")) return false;
            if (!Upgrade_Macro("ManufacturingPlannedMaterialBalances", "", "")) return false;
            if (!Upgrade_Macro("FormInventoryOperations_InventoryReport", "", "")) return false;
            if (!Upgrade_Macro("FormInventoryOperations_InventoryReport_Quantuty", "", "")) return false;
            if (!Upgrade_Macro("IIICategory", "", "")) return false;
            if (!Upgrade_Macro("IVCategory", "", "")) return false;
            if (!Upgrade_Macro("FRIIIMakeTables", "", "")) return false;

            // FRIVMakeTables runs after FRIIIMakeTables and the two category macros.
            if (!Upgrade_Macro("FRIVMakeTables", "", "")) return false;
            #endregion End ORIS-7.0.0.7893-5

            #region 6.9.129.7811
            // Upgrades the macros that open operations and payments related to buyer and supplier
            // orders.
            if (!Upgrade_Macro("FormOrdersFromByuers_RelatedSupplyOperations", "", "")) return false;
            if (!Upgrade_Macro("FormOrdersFromByuers_RelatedTransfersOperations", "", "")) return false;
            if (!Upgrade_Macro("FormOrdersFromByuers_RelatedPaymentOperations", "", "")) return false;
            if (!Upgrade_Macro("FormOrdersToSupplyers_RelatedPayments", "", "")) return false;
            if (!Upgrade_Macro("FormOrdersToSupplyers_RelatedAcceptOperations", "", "")) return false;
            if (!Upgrade_Macro("FormOrdersToSupplyers_PrintAnalizeReport", "", "")) return false;

            // Chained task calls: each call's first argument becomes the second argument of the
            // next, going from 1bad30b3-… to e4bb2277-… to 2aa1f0a0-…. They run in that order.
            if (!Upgrade_Task("1bad30b3-14a8-4a2e-bc33-168b6a7ce7d8", "c285c9d9-699c-425a-862a-adfc4514613b", "", false)) return false;
            if (!Upgrade_Task("e4bb2277-2723-45a9-a074-edbe5c6681bd", "1bad30b3-14a8-4a2e-bc33-168b6a7ce7d8", "", false)) return false;
            if (!Upgrade_Task("2aa1f0a0-cf29-4b9f-ba90-d0b092491907", "e4bb2277-2723-45a9-a074-edbe5c6681bd", "", false)) return false;

            // A second chain of the same kind, from 4a00d707-… to a69d847d-… to 6c31d800-…. The
            // last pair matches a task call in UpgradeTo_7_0_0_7926.
            if (!Upgrade_Task("4a00d707-5f8d-42a6-a618-c44f7eba2dc0", "415c7ea8-8ebb-480a-9947-7934f330e2c6", "", false)) return false;
            if (!Upgrade_Task("a69d847d-4337-43ec-81f1-6f1781a46b79", "4a00d707-5f8d-42a6-a618-c44f7eba2dc0", "", false)) return false;
            if (!Upgrade_Task("6c31d800-89b1-494b-90e7-78323e1984ab", "a69d847d-4337-43ec-81f1-6f1781a46b79", "", false)) return false;
            #endregion End 6.9.129.7811

            // Returns true only if every step above succeeded.
            return true;
        }

        /// <summary>
        /// თითოეული ViewOA_AcceptOperationItems ვიუსთვის ფიქსირებული კვთხული ველის წაშლა
        /// </summary>
        /// <param name="ViewName">ვიუს სახელი</param>
        /// <param name="FieldType">ველის ტიპი</param>
        private void AddCommentToManajerialViews(string ViewName, int FieldType)
        {
            // Uses the Comment field ID from UpgradeTo_7_0_0_7893 and passes one more trailing
            // true than that call does. The bool result is dropped, so callers never see a failure
            // from this helper.
            Upgrade_AddRemoveViewFields(ViewName, "", "Comment", "Comment", "7f1099fc-af27-4ed0-a2a6-11345236f76a", false, false, false, false, "", "", "", "", false, "", FieldType, false, false, true);
        }
    }
}
