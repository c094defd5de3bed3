using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.ServiceProcess;
using MelroRo.Properties;

using VELVETRO;
using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceTools;


namespace MelroRo
{
    //
    //Database updates
    public partial class DatabaseUpgrader
    {
        //upgrades database from version 7.0.0.0 to 7.0.0.4191
        private bool UpgradeTo_7_0_0_4191()
        {
            //Manufacturing design BOM and Managerial Entries. Remove fourth parameter from reference
            if (!Upgrade_AddRemoveReference("OA_ManufacturingDesignBOM", "FK_OA_ManagerialEntries_OA_CostDriver", "OA_CostDriverID", "OA_CostDriver", false)) { return false; }
            //Managerial Entries. Remove fourth parameter from reference
            if (!Upgrade_AddRemoveReference("OA_ManagerialEntries", "FK_OA_ManagerialEntries_OA_CostDriver", "OA_CostDriverID", "OA_CostDriver", false)) { return false; }
            //Managerial Entries. Add fourth parameter to reference
            if (!Upgrade_AddRemoveReference("OA_ManagerialEntries", "FK_OA_ManagerialEntries_OA_CostDriver", "OA_CostDriverID", "OA_CostDriver", true)) { return false; }

            //Entries info and table style to string type style
            if (!Upgrade_Style("FormEntries", "საგნების კორესპონდენცია მომწოდებლებთან", StyleTypeENUM.GridStyle)) { return false; }
            //Form accept operations _waybill download and bulk download forms macros
            if (!Upgrade_Macro("FormAcceptOperations_WaybillDownload", "", "", false)) { return false; }
            // The bulk download macro is refreshed together with the single download macro,
            // because the style rows for both forms are rewritten further down.
            if (!Upgrade_Macro("FormAcceptOperations_WaybillBulkDownload", "", "", false)) { return false; }
            //Form bank transfers print order form macro
            if (!Upgrade_Macro("FormBankTransfers_PrintOrder", "", "", false)) { return false; }

            //ViewOA_SupplyOperations. Add OALanguages filter to SelleresName
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperations", "", "OA_DebitorCreditorGroupID", "BuyerID", "78d4f8c6-4656-4cd9-8302-888e0dc18c10", false, false, false, false, "OA_DebitorCreditorGroupID", "OA_DebitorCreditor", "", "", false, "", 0, false, true, false, "-1")) { return false; }
            // This repeats the call above with only the next-to-last flag changed from false to
            // true. The false call must come first, matching the remove-then-add pair for the
            // reference at the top of this method. Swapping the two calls would leave the field in
            // the opposite state.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperations", "", "OA_DebitorCreditorGroupID", "BuyerID", "78d4f8c6-4656-4cd9-8302-888e0dc18c10", false, false, false, false, "OA_DebitorCreditorGroupID", "OA_DebitorCreditor", "", "", false, "", 0, false, true, true, "-1")) { return false; }
            
            //ViewOA_ProformaInvoices. Price type to List type and for references remove OALanguages filter
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoices", "", "Price type", "OA_SalePriceTypesID", "9d58ceac-fbdf-4ead-a297-0bb3f09fc1fc", false, false, false, false, "Description", "OA_SalePriceTypes", "", "", false, "", 0, false, false, false, "-1")) { return false; }
            // This is the same false-then-true pair for the price type field. Only the
            // next-to-last argument differs between the two calls, so both calls must keep the
            // same ID and source fields.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoices", "", "Price type", "OA_SalePriceTypesID", "9d58ceac-fbdf-4ead-a297-0bb3f09fc1fc", false, false, false, false, "Description", "OA_SalePriceTypes", "", "", false, "", 0, false, false, true, "-1")) { return false; }
            
            //ViewOA_ProformaInvoicesItemsAnalyse. Item sale price from text to double (add decimal places field)
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoicesItemsAnalyse", "", "Item sale price", "ItemSalePrice", "d6b52355-ab12-4caf-8db6-4d391bb16948", false, false, false, false, "", "", "", "", false, "", 0, false, true, false, "-1")) { return false; }
            // This is the same false-then-true pair for the item sale price field. The ID must
            // match the call above so both calls act on the same view field.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoicesItemsAnalyse", "", "Item sale price", "ItemSalePrice", "d6b52355-ab12-4caf-8db6-4d391bb16948", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1")) { return false; }

            //FormAcceptOperations_WaybillBulkDownload forms table names changes
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Styles] SET [TableName]='FormAcceptOperations_WaybillBulkDownload/SelleresDataTable/0' WHERE [TableName]='FormAcceptOperations_WaybillDownload/SelleresDataTable/0'",
                                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
            // This rename runs before the style upgrades below, so they find the existing rows
            // under the bulk-download table name. Its result is not checked, so a failed update
            // does not stop the upgrade. Running it again changes nothing once the old name is
            // gone.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Styles] SET [TableName]='FormAcceptOperations_WaybillBulkDownload/ItemsDataTable/1' WHERE [TableName]='FormAcceptOperations_WaybillDownload/ItemsDataTable/1'",
                                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);

            //FormAcceptOperations_WaybillBulkDownload seller and items style
            if (!Upgrade_Style("FormAcceptOperations_WaybillBulkDownload/SelleresDataTable/0", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
            // The items table rename above pairs with this style, in the same order as the seller
            // table.
            if (!Upgrade_Style("FormAcceptOperations_WaybillBulkDownload/ItemsDataTable/1", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
        
            //Change constant display size and name for constants Sqldatetime min and max value Easter date calculation method used
            if (!Upgrade_Task("29c670aa-debd-4e71-af43-f8b7219e22b0", "882cba96-5493-4ec8-97e3-f95ae0501b47", "", false)) { return false; }

            // Each step above returns false on failure, so reaching this line means every step
            // succeeded, apart from the unchecked SQL renames.
            return true;
        }

        //upgrades database from version 7.0.0.3622 to 7.0.0.4191
        private bool UpgradeTo_7_0_0_4130()
        {
            //if style previously not updated to new version we need to update BG field
            if (MyORIS_Tools.GetValue("OA_SalaryResultFieldsID", "OA_SalaryResultFields", "WHERE [Name]=N'BG'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans) == "")
            {
                //OA_SalaryResults. Add BG fields
                if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "BG", "numeric(38, 8)", "true", "", false, false)) { ActiveDatabase.ErrorClear(); }

                //ViewOA_SalaryResults. Add BG field
                if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "BG", "BG", "C706FDB3-4C09-4BF5-AC39-F22FBD165C48", false, false, false, false, "", "", "", "", false, "", 0, false, false, false, "-1")) { ActiveDatabase.ErrorClear(); }
            }
            
         
            //FormAcceptOperations_WaybillDownload forms table changes
            if (!Upgrade_Macro("FormAcceptOperations_WaybillDownload", "", "", false)) { return false; }

            //FormAcceptOperations_WaybillDownload seller and items style
            if (!Upgrade_Style("FormAcceptOperations_WaybillDownload/SelleresDataTable/0", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
            // This pairs with the seller table style above. Any failure here stops the upgrade,
            // unlike the optional BG steps at the top of this method.
            if (!Upgrade_Style("FormAcceptOperations_WaybillDownload/ItemsDataTable/1", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }

            return true;
        }

        //upgrades database from version 7.0.0.3531 to 7.0.0.3622
        private bool UpgradeTo_7_0_0_3531()
        {
            //OA_Parameters. Add ComboButtonListItemsCount field
            if (!Upgrade_AddRemoveTableFields("OA_Parameters", "ComboButtonListItemsCount", "int", "true", "", false, false)) { return false; }

            //OA_CostDriver. Create. Add OA_ItemsID field. Add OA_StockUnitsID field. Add Description field. Add Quantity field. Add FieldDouble field. Add FieldBoolean field. 
            //Add reference Product to item
            if (!Upgrade_AddRemoveTables("OA_CostDriver", true, false, true)) { return false; }
            // The table is created first in this method. Each field is added to it before any
            // reference that uses the field.
            if (!Upgrade_AddRemoveTableFields("OA_CostDriver", "OA_ItemsID", "int", "true", "", true, false)) { return false; }
            if (!Upgrade_AddRemoveTableFields("OA_CostDriver", "OA_StockUnitsID", "int", "true", "", true, false)) { return false; }
            // This is the only non-nullable column here. The '' default gives existing rows an
            // empty description instead of failing the add.
            if (!Upgrade_AddRemoveTableFields("OA_CostDriver", "Description", "nvarchar(500)", "false", "''", true, false)) { return false; }
            if (!Upgrade_AddRemoveTableFields("OA_CostDriver", "Quantity", "numeric(38, 8)", "true", "", true, false)) { return false; }
            if (!Upgrade_AddRemoveTableFields("OA_CostDriver", "FieldDouble", "numeric(38, 8)", "true", "", true, false)) { return false; }
            if (!Upgrade_AddRemoveTableFields("OA_CostDriver", "FieldBoolean", "bit", "true", "", true, false)) { return false; }
            // The reference needs OA_ItemsID, added above. Moving this call before the field add
            // would make it fail.
            if (!Upgrade_AddRemoveReference("OA_CostDriver", "FK_OA_CostDriver_OA_Items", "OA_ItemsID", "OA_Items", true)) { return false; }

            //OA_CostDriverProducts. Create. Add OA_CostDriverID field. Add OA_ItemsID field. Add Coefficient field. Add OA_StockUnitsID field. Add SequenceNumber field. Add Quantity field.
            //Add reference CostDriver, Item and StockUnit. Add index ID_OA_CostDriverID_OA_ItemsID
            if (!Upgrade_AddRemoveTables("OA_CostDriverProducts", true, false, true)) { return false; }
            // This table's fields must exist before the three references and the index below.
            if (!Upgrade_AddRemoveTableFields("OA_CostDriverProducts", "OA_CostDriverID", "int", "true", "", true, false)) { return false; }
            if (!Upgrade_AddRemoveTableFields("OA_CostDriverProducts", "OA_ItemsID", "int", "true", "", true, false)) { return false; }
            if (!Upgrade_AddRemoveTableFields("OA_CostDriverProducts", "Coefficient", "numeric(38, 8)", "true", "", true, false)) { return false; }
            if (!Upgrade_AddRemoveTableFields("OA_CostDriverProducts", "OA_StockUnitsID", "int", "true", "", true, false)) { return false; }
            if (!Upgrade_AddRemoveTableFields("OA_CostDriverProducts", "SequenceNumber", "int", "true", "", true, false)) { return false; }
            if (!Upgrade_AddRemoveTableFields("OA_CostDriverProducts", "Quantity", "numeric(38, 8)", "true", "", true, false)) { return false; }
            // OA_CostDriver is created earlier in this method, so this reference can only run
            // after that step.
            if (!Upgrade_AddRemoveReference("OA_CostDriverProducts", "FK_OA_CostDriverProducts_OA_CostDriver", "OA_CostDriverID", "OA_CostDriver", true)) { return false; }
            if (!Upgrade_AddRemoveReference("OA_CostDriverProducts", "FK_OA_CostDriverProducts_OA_Items", "OA_ItemsID", "OA_Items", true)) { return false; }
            if (!Upgrade_AddRemoveReference("OA_CostDriverProducts", "FK_OA_CostDriverProducts_OA_StockUnits", "OA_StockUnitsID", "OA_StockUnits", true)) { return false; }
            // The index is optional. Its error is cleared, so the upgrade continues without it.
            if (!Upgrade_AddRemoveIndexes("OA_CostDriverProducts", "IndxOA_CostDriverProducts1", "OA_CostDriverID, OA_ItemsID", true, true)) { ActiveDatabase.ErrorClear(); }

            //OA_ManagerialEntries. Add OA_CostDriverID field. Add reference CostDriver
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "OA_CostDriverID", "int", "true", "", true, false)) { return false; }
            // The field must be added first, and OA_CostDriver must already exist from the
            // creation step above.
            if (!Upgrade_AddRemoveReference("OA_ManagerialEntries", "FK_OA_ManagerialEntries_OA_CostDriver", "OA_CostDriverID", "OA_CostDriver", true)) { return false; }
            
            //OA_ManufacturingDesignBOM. Add OA_CostDriverID field. Add reference CostDriver
            if (!Upgrade_AddRemoveTableFields("OA_ManufacturingDesignBOM", "OA_CostDriverID", "int", "true", "", true, false)) { return false; }
            // This follows the same order as for OA_ManagerialEntries: field first, then
            // reference.
            if (!Upgrade_AddRemoveReference("OA_ManufacturingDesignBOM", "FK_OA_ManufacturingDesignBOM_OA_CostDriver", "OA_CostDriverID", "OA_CostDriver", true)) { return false; }
            
            //ViewOA_Parameters and briefview. Add table field ComboButtonListItemsCount
            if (!Upgrade_AddRemoveViewFields("ViewOA_Parameters", "", "Combobutton list items count", "ComboButtonListItemsCount", "3d10ab2a-9811-4558-b45c-61f0e37f9b38", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) { return false; }
            // The brief view gets the same field under its own ID. Each view field keeps a
            // distinct ID.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ParametersBrief", "", "Combobutton list items count", "ComboButtonListItemsCount", "43a15b91-498f-43c0-bffa-c52fcab89e03", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) { return false; }

            //ViewOA_ManufacturingDesign. Add item type field
            if (!Upgrade_AddRemoveViewFields("ViewOA_ManufacturingDesign", "", "Item type", "OA_ItemsID", "7fcb3037-ae93-4c50-9bb9-4a9e11587b07", false, false, false, false, "ItemType", "OA_Items", "", "", false, "", 1, false, true, true, "-1")) { return false; }
            
            //ViewOA_ManufacturingDesignBOM. Add item type field
            if (!Upgrade_AddRemoveViewFields("ViewOA_ManufacturingDesignBOM", "", "Item type", "OA_ItemsID", "72b093dd-012a-453e-b03b-1834c9912045", false, false, false, false, "ItemType", "OA_Items", "", "", false, "", 1, false, true, true, "-1")) { return false; }
            
            //ViewOA_ManufacturingExecution. Add item type field
            if (!Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecution", "", "Item type", "OA_ItemsID", "b0528781-fa16-4ff1-bffb-3fdc18b54b2b", false, false, false, false, "ItemType", "OA_Items", "", "", false, "", 1, false, true, true, "-1")) { return false; }
            
            //ViewOA_ManufacturingExecutionBOM. Add cost driver field. Add item type field
            if (!Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecutionBOM", "", "Item type", "OA_ItemsID", "61e12b22-cf6f-40e5-aa6f-0a480956de61", false, false, false, false, "ItemType", "OA_Items", "", "", false, "", 1, false, true, true, "-1")) { return false; }
            // Two view fields share the OA_CostDriverID column. This one shows the raw ID, and the
            // next shows Description from OA_CostDriver.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecutionBOM", "", "OA_CostDriverID", "OA_CostDriverID", "3152ebe2-8f25-425e-aad8-f293c876d2a1", false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1")) { return false; }
            // The lookup field uses OA_CostDriver.Description, so it depends on the Description
            // column added to that table above.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ManufacturingExecutionBOM", "", "Cost driver", "OA_CostDriverID", "6ccbb8eb-49c9-409f-8df9-94328e74e149", false, false, false, false, "Description", "OA_CostDriver", "", "", false, "", 22, false, false, true, "-1")) { return false; }

            //ViewOA_ManufacturingDesignBOM. Add cost driver fields
            if (!Upgrade_AddRemoveViewFields("ViewOA_ManufacturingDesignBOM", "", "OA_CostDriverID", "OA_CostDriverID", "bbdd0a16-8a15-485f-8355-37d1347f3743", false, false, false, false, "", "", "", "", false, "", 1, false, true, true, "-1")) { return false; }
            // This is the same raw-ID and description pair as for
            // ViewOA_ManufacturingExecutionBOM, with its own IDs.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ManufacturingDesignBOM", "", "Cost driver", "OA_CostDriverID", "19d251af-fd44-4bfa-b1ce-ccbb50b0f7ab", false, false, false, false, "Description", "OA_CostDriver", "", "", false, "", 22, false, false, true, "-1")) { return false; }

            //ViewOA_CostDriver and ViewOA_CostDriverProducts create
            if (!AddUpdateView("ViewOA_CostDriver", true)) { return false; }
            // This depends on the OA_CostDriverProducts columns added earlier in this method.
            if (!AddUpdateView("ViewOA_CostDriverProducts", true)) { return false; }

            //recalculate accounting balances and corr balances functions moved to sql..managment
            if (!Upgrade_Macro("RevaluateAccountsBalances", "", "", false)) { return false; }
            // Both balance macros are refreshed as a pair.
            if (!Upgrade_Macro("RevaluateAccountsBalances2", "", "", false)) { return false; }

            //FinProductsRuls main macro
            if (!Upgrade_Macro("ImportXMLFromTBC", "", "", false)) { return false; }
            // The TBC and BOG import macros are refreshed together.
            if (!Upgrade_Macro("ImportXMLFromBOG", "", "", false)) { return false; }

            //retail sale easy writes manag calcs to executions
            if (!Upgrade_Macro("RetailSale_Easy", "", "", false)) { return false; }

            //managerial execution cost driver process
            if (!Upgrade_Macro("SalaryPaymentInformation", "", "", false)) { return false; }
           
            //bovrieba execution cost drivers text changed
            if (!Upgrade_Macro("FormSupplyOperations_PrintOutlayBill", "", "", false)) { return false; }
            
            //tax macros - changed tax calc
            if (!Upgrade_Macro("IncomeTaxExemptionEntries", "", "", false)) { return false; }

            //Manufacturing design creation / execution
            if (!Upgrade_Macro("FormManufacturingExecutions_Execute", "", "", false)) { return false; }

            //Receipt, waybill change macro changed changed during execution currency costs not added
            if (!Upgrade_Macro("FormAcceptOperations_ToolBoxButtonCashOutlayOrder", "", "", false)) { return false; }

            //Manufacturing design BOM table style
            if (!Upgrade_Style("FormManufacturingDesigns/DataTableManufacturingDesignsBOM", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }

            //Manufacturing execution BOM table style
            if (!Upgrade_Style("FormManufacturingExecutions/DataTableManufacturingExecutionsBOM", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }

            //execution form table styles changed
            if (!Upgrade_Style("FormManufacturingExecutions_Execute/TableCostDriver/0", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
            // The execution form table styles are refreshed together with the TableCostDriver
            // style above.
            if (!Upgrade_Style("FormManufacturingExecutions_Execute/TableMaterialCosts/0", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
            // This is the last of the execution form tables. Any failure stops the upgrade.
            if (!Upgrade_Style("FormManufacturingExecutions_Execute/TableProductCosts/0", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }

            //Cost driver form table style
            if (!Upgrade_Style("FormCostDriver", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
            // The child table style follows the form style for the new cost driver form.
            if (!Upgrade_Style("FormCostDriver/DataTableCostDriverProducts", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }

            //Change constant display size and name for constants Maximum number of items in ComboButton list and Default number of rows showed in TreeView 
            if (!Upgrade_Task("89fc62ca-5e84-4e58-8bee-2ef9f8d571f9", "5e3eb815-6802-4d51-a692-78beaabafdae", "", false)) { return false; }

            //Change constant display size and name for constants TreeDislpayMaxLevels and TreeDislpayMaxItems
            if (!Upgrade_Task("3D5D213F-F68C-4B75-8048-0F5AD518E426", "881EE35D-A00C-4E25-889D-E095BC988ED0", "", false)) { return false; }

            // All steps above must succeed. Only the index step may fail without stopping the
            // upgrade.
            return true;
        }

        //upgrades database from version 7.0.0.3211 to 7.0.0.3531
        private bool UpgradeTo_7_0_0_3211()
        {
            //OA_Users. Add ShowUser field. Add Question field. Add Answer field. Add NeedsChange field.
            if (!Upgrade_AddRemoveTableFields("OA_Users", "ShowUser", "bit", "true", "", false, false)) { return false; }
            // These user fields are added as nullable, so existing rows get NULL until the
            // backfill at the end of this method.
            if (!Upgrade_AddRemoveTableFields("OA_Users", "Question", "int", "true", "", false, false)) { return false; }
            // Answer is stored as an image column.
            if (!Upgrade_AddRemoveTableFields("OA_Users", "Answer", "image", "true", "", false, false)) { return false; }
            // NeedsChange starts as NULL for existing users and is set later in this method.
            if (!Upgrade_AddRemoveTableFields("OA_Users", "NeedsChange", "bit", "true", "", false, false)) { return false; }

            //ViewOA_AccountStatement. Add table field FieldDouble
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatement", "", "Unit cost", "FieldDouble", "bddb044a-9c15-447a-ae75-26a35b7f3762", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) { return false; }
            
            //ViewOA_AccountStatement. Add Unit cost by equivalent field
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatement", "", "Unit cost by equivalent", "FieldDouble", "4a4d309a-50e6-4053-868e-e82ee2e52a58", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) { return false; }

            //ViewOA_AccountStatement. Add Unit cost by equivalent 2 field
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatement", "", "Unit cost by equivalent2", "FieldDouble", "e9142453-4dbb-4aa0-ae33-cfac05335ccd", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) { return false; }

            //ViewOA_AccountStatement. Add cost centre field
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatement", "", "Cost centre", "OA_CostCentreID", "d8799d2e-9811-4174-b8ad-92dda24a7698", false, false, false, false, "Name", "OA_CostCentre", "", "", false, "", 0, false, false, true, "-1")) { return false; }



            //ViewOA_AccountStatementDetailed. Add table field FieldDouble
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailed", "", "Unit cost", "FieldDouble", "8552abc3-33a7-48d3-8b59-adc0e9407378", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) { return false; }

            //ViewOA_AccountStatementDetailed. Add Unit cost by equivalent field
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailed", "", "Unit cost by equivalent", "FieldDouble", "85676508-95b3-47e4-81f8-089abbe87aa7", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) { return false; }

            //ViewOA_AccountStatementDetailed. Add Unit cost by equivalent 2 field
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailed", "", "Unit cost by equivalent2", "FieldDouble", "572906fb-2630-4ddc-91c4-52ea3a01313a", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) { return false; }

            //ViewOA_AccountStatementDetailed. Add cost centre field
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailed", "", "Cost centre", "OA_CostCentreID", "9e9fcbe3-7782-4e5d-95d1-e5a689bfd3b0", false, false, false, false, "Name", "OA_CostCentre", "", "", false, "", 0, false, false, true, "-1")) { return false; }


            //ViewOA_AccountStatementDetailedStock. Add table field FieldDouble
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailedStock", "", "Unit cost", "FieldDouble", "f7a51914-b52c-4b5b-8eba-69553025d08d", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) { return false; }

            //ViewOA_AccountStatementDetailedStock. Add Unit cost by equivalent field
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailedStock", "", "Unit cost by equivalent", "FieldDouble", "6ccde146-2d9e-4c93-8380-5fa876941708", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) { return false; }

            //ViewOA_AccountStatementDetailedStock. Add Unit cost by equivalent 2 field
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailedStock", "", "Unit cost by equivalent2", "FieldDouble", "1a3fe98e-4425-489f-b60b-d099d1935914", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) { return false; }

            //ViewOA_AccountStatementDetailedStock. Add cost centre field
            if (!Upgrade_AddRemoveViewFields("ViewOA_AccountStatementDetailedStock", "", "Cost centre", "OA_CostCentreID", "8b9dc26c-3073-48ef-b25a-4ea83adc926a", false, false, false, false, "Name", "OA_CostCentre", "", "", false, "", 0, false, false, true, "-1")) { return false; }

            //ViewOA_Users (users list). Add ShowUser field
            if (!Upgrade_AddRemoveViewFields("ViewOA_Users", "", "Show User name in users list", "ShowUser", "e486567c-8ecc-4da5-a52e-2647db325a48", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1")) { return false; }

            
            //RecalculateWriteOffAmontByStockValues moved to OfBoard_Common lib
            if (!Upgrade_Macro("RecalculateWriteOffAmontByStockValues", "", "", false)) { return false; }

            //CashOutlays changed
            if (!Upgrade_Macro("FormAcceptOperations_ToolBoxButtonCashOutlayOrder", "", "", false)) { return false; }

            //admin links (browse on page)
            if (!Upgrade_Macro("FormTransactionsLinks_DrillDownButton2", "", "", false)) { return false; }

            
            //form users. Can change date format in dbl click 
            //accound status. Shows "R" when used in direct cost calculation
            if (!Upgrade_Style("FormUsers", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
            // The account statement styles follow the view fields added above. Those view fields
            // must exist first.
            if (!Upgrade_Style("FormAccountStatement", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }
            // The detailed statement style matches the view fields added to
            // ViewOA_AccountStatementDetailed above.
            if (!Upgrade_Style("FormAccountStatementDetailed", "StyleOris", StyleTypeENUM.GridStyle)) { return false; }

            //fill ShowUser = 1 and NeedsChange = 1
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Users] SET [ShowUser]=1 WHERE [ShowUser] IS NULL", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
            // Only NULL values are changed, so values already set are kept and a rerun is
            // harmless. This must run after the columns are added above. Its result is not
            // checked.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Users] SET [NeedsChange]=1 WHERE [NeedsChange] IS NULL", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);


            //remove Add guide and Add other entries parameters constants changed to parameters Add guide has cost when using and Add guide has persons count when using
            if (!Upgrade_Task("4934e437-6f1a-4dd7-9387-d6ddeb974bd4", "", "4506723e-5b93-4272-8a0a-b9366134e29f", false)) { return false; }

            // The backfill updates above do not affect the result. Only the checked steps can make
            // this method return false.
            return true;
        }
    }
}
