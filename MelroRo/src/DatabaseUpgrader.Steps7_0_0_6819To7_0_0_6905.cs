/*
 * Carries the database forward through five version steps, UpgradeTo_7_0_0_6819 up to
 * UpgradeTo_7_0_0_6905, each a bool method of the partial DatabaseUpgrader. Each step works on
 * ActiveDatabase through MyORIS_Tools SQL calls and helpers such as Upgrade_AddRemoveTableFields,
 * Upgrade_AddRemoveViewFields, Upgrade_Macro and Upgrade_Task. Most helper calls are checked, and
 * a false result ends the step with false at once. Column additions are the exception: their
 * failure only clears the database error, and the step goes on. Raw SQL results are never checked,
 * and order matters: data tidy-up runs before the references it protects, and columns come before
 * the view fields built on them.
 */
using System;
using System.Linq;
using OA_InterfaceTools;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Data;
using VELVETRO;
using OA_BusinessObject;
using GalmeBex;
using System.Security;
using System.Security.Cryptography;

namespace MelroRo
{
    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// Moves the schema to 7.0.0.6905 and returns false at the first checked call that fails,
        /// so the changes after that call in this step are not applied.
        /// </summary>
        bool UpgradeTo_7_0_0_6905()
        {
            // Renames three field descriptions in ViewOA_DualEntries to credit-side names ending
            // in ID (for example CreditOA_CostCentre becomes CreditOA_CostCentreID) and then
            // removes the SequenceNumber field. Each statement is limited to that view through the
            // OA_Views subquery, so fields of other views with the same Description stay as they
            // are. A statement that matches no row changes nothing.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_ViewFields] SET [Description]=N'CreditOA_DebitorCreditorID' WHERE [Description]=N'OA_DebitorCreditorID' AND [OA_ViewsID] IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName]=N'ViewOA_DualEntries')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            MyORIS_Tools.RunSQLCommand("UPDATE [OA_ViewFields] SET [Description]=N'CreditOA_CostCentreID' WHERE [Description]=N'CreditOA_CostCentre' AND [OA_ViewsID] IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName]=N'ViewOA_DualEntries')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            MyORIS_Tools.RunSQLCommand("UPDATE [OA_ViewFields] SET [Description]=N'CreditOA_CostUnitID' WHERE [Description]=N'CreditOA_CostUnit' AND [OA_ViewsID] IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName]=N'ViewOA_DualEntries')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            MyORIS_Tools.RunSQLCommand("DELETE [OA_ViewFields] WHERE [Description]=N'SequenceNumber' AND [OA_ViewsID] IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName]=N'ViewOA_DualEntries')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // Reads the GUID of the transaction type stored under a fixed Georgian name; an empty
            // result skips the rewrite below.
            string sGUID = MyORIS_Tools.GetValue("[GUID]", "[OA_TransactionTypes]", "WHERE [Name]=N'"+ "ბარათით გადახდა"+ "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // Only a row that exists under that name but carries a different GUID is rewritten.
            // This lets the Upgrade_OA_TransactionTypes call below and the later lookup by GUID
            // reach the row that already exists.
            if (sGUID != "" && sGUID != "FEA657D4-6E09-47FB-B257-C38F4CDCCD6B")
            {
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_TransactionTypes] SET [GUID]=N'FEA657D4-6E09-47FB-B257-C38F4CDCCD6B' WHERE [Name]=N'" + "ბარათით გადახდა"+"'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }

            // Both transaction types are handled before the merge below, which looks up the first
            // one by its GUID.
            if (!Upgrade_OA_TransactionTypes("FEA657D4-6E09-47FB-B257-C38F4CDCCD6B"))
                return false;
            if (!Upgrade_OA_TransactionTypes("334ED4A1-0422-4620-BD7D-0C3B19E0F0BA"))
                return false;

            // The first lookup finds, by name, the type to be merged away; the second finds, by
            // GUID, the type that takes over its transactions.
            String Tr_OA_TransactionTypesID = MyORIS_Tools.GetValue("[OA_TransactionTypesID]", "[OA_TransactionTypes]", "WHERE [Name]=N'" + "ბარათიდან ჩამოჭრილი თანხის ჩარიცხვა"+"'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            String CardUploadSum_OA_TransactionTypesID = MyORIS_Tools.GetValue("[OA_TransactionTypesID]", "[OA_TransactionTypes]", "WHERE [GUID]=N'FEA657D4-6E09-47FB-B257-C38F4CDCCD6B'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            // Both IDs must be non-empty, or the merge is skipped. For example, with IDs 15 by
            // name and 42 by GUID, every transaction of type 15 becomes type 42, and then type 15
            // is deleted. The IDs go into the SQL text exactly as returned.
            if (Tr_OA_TransactionTypesID != "" && CardUploadSum_OA_TransactionTypesID != "")
            {
                // Transactions are repointed before the type row is deleted, so no OA_Transactions
                // row is left naming the removed ID.
                MyORIS_Tools.RunSQLCommand("UPDATE [OA_Transactions] SET [OA_TransactionTypesID]=" + CardUploadSum_OA_TransactionTypesID.ToString() + " WHERE [OA_TransactionTypesID]=" + Tr_OA_TransactionTypesID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                MyORIS_Tools.RunSQLCommand("DELETE [OA_TransactionTypes] WHERE [OA_TransactionTypesID]=" + Tr_OA_TransactionTypesID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            }

            // Only the Item type field of ViewOA_SupplyOperationItems gets FieldUpdateType 20;
            // Item type fields of other views are untouched.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_ViewFields] SET [FieldUpdateType]=20 WHERE [Description]=N'Item type' AND [OA_ViewsID] IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName]=N'ViewOA_SupplyOperationItems')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // Clears OA_ItemsID on managerial entries whose item cannot be found: the LEFT JOIN
            // leaves OA_Items.Code NULL for a missing item. An existing item whose own Code is
            // NULL is treated the same way. This runs before the FK_OA_ManagerialEntries_OA_Items
            // reference is added further down, so by then each remaining non-null OA_ItemsID
            // points at an item row.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_ManagerialEntries] SET [OA_ItemsID]=NULL WHERE [OA_ManagerialEntriesID] IN (SELECT [OA_ManagerialEntries].[OA_ManagerialEntriesID] FROM [OA_ManagerialEntries] LEFT JOIN [OA_Items] ON [OA_ManagerialEntries].[OA_ItemsID]=[OA_Items].[OA_ItemsID] WHERE [OA_Items].[Code] IS NULL AND [OA_ManagerialEntries].[OA_ItemsID] IS NOT NULL)", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            // A false result from a column addition is not fatal: the database error is cleared
            // and the next column is tried. Every column in this step passes "true" and an empty
            // string as its fourth and fifth arguments.
            if (!Upgrade_AddRemoveTableFields("OA_InvoiceExpensesItems", "OA_CostCentreID", "int", "true", "", true))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "ToOA_CostCentreID", "int", "true", "", true))
            {
                ActiveDatabase.ErrorClear();
            }
            // ViewUpdateOA_MacrosID must exist before the FK_OA_TaskMenu_ViewUpdateOA_Macros
            // reference and the ViewOA_TaskMenu fields below are built on it.
            if (!Upgrade_AddRemoveTableFields("OA_TaskMenu", "ViewUpdateOA_MacrosID", "int", "true", "", true))
            {
                ActiveDatabase.ErrorClear();
            }
            // The OA_Transactions columns from OA_EmployeeID to Destination each clear their own
            // failure, so one column that fails does not keep the others from being tried.
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_EmployeeID", "int", "true", "", true))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "AddvanceAccountNumber", "nvarchar(50)", "true", "", true))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "AddvanceAmount", "numeric(38,8)", "true", "", true))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "RecievedAmount", "numeric(38,8)", "true", "", true))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OrderDate", "datetime", "true", "", true))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "DateFrom", "datetime", "true", "", true))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "DateTo", "datetime", "true", "", true))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "Destination", "nvarchar(255)", "true", "", true))
            {
                ActiveDatabase.ErrorClear();
            }

            // Unlike the column additions above, a failing reference ends the step with false.
            if (!Upgrade_AddRemoveReference("OA_TaskMenu", "FK_OA_TaskMenu_ViewUpdateOA_Macros", "ViewUpdateOA_MacrosID", "OA_Macros", true))
                return false;

            if (!Upgrade_AddRemoveReference("OA_ManagerialEntries", "FK_OA_ManagerialEntries_OA_Items", "OA_ItemsID", "OA_Items", true))
                return false;

            // Adds OA_CostCentreID to ViewOA_InvoiceExpensesItems, naming OA_EntriesID and
            // OA_Entries. The Cost centre field after it names OA_CostCentreID and takes Name from
            // OA_CostCentre, so it follows this one.
            if (!Upgrade_AddRemoveViewFields("ViewOA_InvoiceExpensesItems", "", "OA_CostCentreID", "OA_EntriesID", "69e2ad87-8276-4e6f-b30b-ede044abed6b", false, false, false, false, "OA_CostCentreID", "OA_Entries", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_InvoiceExpensesItems", "", "Cost centre", "OA_CostCentreID", "fa52bb41-a02c-4f72-9ebd-39c9e00705b0", false, false, false, false, "Name", "OA_CostCentre", "", "", false, "OA_CostCentreID", 0, false, true, true, "-1"))
                return false;

            // The plain ViewUpdateOA_MacrosID field is added before View update Macro, which pairs
            // the same column with Name from OA_Macros.
            if (!Upgrade_AddRemoveViewFields("ViewOA_TaskMenu", "", "ViewUpdateOA_MacrosID", "ViewUpdateOA_MacrosID", "b0c485d8-f87b-405a-92ea-913c167ac20a", false, false, false, false, "", "", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_TaskMenu", "", "View update Macro", "ViewUpdateOA_MacrosID", "f5141e1e-e7a9-4e29-9480-78a3b6b0cc2f", false, false, false, false, "Name", "OA_Macros", "", "", false, "", 0, false, false, true, "-1"))
                return false;

            // Repeats, with identical arguments and GUID, the Item type call made in
            // UpgradeTo_7_0_0_6856.
            if (!Upgrade_AddRemoveViewFields("ViewOA_InvoiceExpensesItems", "", "Item type", "OA_ItemsID", "a8175cfe-f91c-4ef4-9f46-2f95fb769e49", false, false, false, false, "ItemType", "OA_Items", "", "", false, "OA_ItemsID", 0, false, false, true, "-1"))
                return false;

            // The first two ViewAccountBalances fields read HasDoubleRegisterUnit and
            // OA_StockUnitsID_SaleUnit from OA_Items through OA_ItemsID. Sale unit then takes Unit
            // from OA_StockUnits keyed on OA_StockUnitsID_SaleUnit, so it comes after the second
            // field.
            if (!Upgrade_AddRemoveViewFields("ViewAccountBalances", "", "Has a double registration unit", "OA_ItemsID", "0c2a57b8-cf71-4803-8b92-73c8b69225a2", false, false, false, false, "HasDoubleRegisterUnit", "OA_Items", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            if (!Upgrade_AddRemoveViewFields("ViewAccountBalances", "", "OA_StockUnitsID_SaleUnit", "OA_ItemsID", "52235038-d508-4c52-9850-d33ef5c21dc9", false, false, false, false, "OA_StockUnitsID_SaleUnit", "OA_Items", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            if (!Upgrade_AddRemoveViewFields("ViewAccountBalances", "", "Sale unit", "OA_StockUnitsID_SaleUnit", "94988f5e-d7bd-42a2-a294-0ea955ccd6c7", false, false, false, false, "Unit", "OA_StockUnits", "", "", false, "OA_StockUnitsID_SaleUnit", 0, false, true, true, "-1"))
                return false;

            // The outcome of AddUpdateView is not checked, so a problem with ViewOA_BusinessTrip
            // does not stop the step.
            AddUpdateView("ViewOA_BusinessTrip", true);
            


            // Views with one cost centre get two fields each, and the transfer and transfer-order
            // views get the from/to set of four; the first view that fails ends the step.
            if (!AddCostCentreInManagViews("ViewOA_AcceptOperationItems"))
                return false;
            if (!AddCostCentreInManagViews("ViewOA_ProformaInvoicesItems"))
                return false;
            if (!AddTwoCostCentresInManagViews("ViewOA_TransferOperationItems"))
                return false;
            if (!AddCostCentreInManagViews("ViewOA_SupplyOperationItems"))
                return false;
            if (!AddCostCentreInManagViews("ViewOA_WriteOffOperationItems"))
                return false;
            if (!AddCostCentreInManagViews("ViewOA_ReturnToSupplierOperationItems"))
                return false;
            if (!AddCostCentreInManagViews("ViewOA_ReturnFromCustomerOperationItems"))
                return false;
            if (!AddCostCentreInManagViews("ViewOA_OrdersFromByuersItems"))
                return false;
            if (!AddTwoCostCentresInManagViews("ViewOA_OrdersOfTransfersItems"))
                return false;
            if (!AddCostCentreInManagViews("ViewOA_OrdersToSupplyersItems"))
                return false;

            // Every macro from here down is passed two empty strings and false, except
            // FormFixedAssets_Completion.
            if (!Upgrade_Macro("POS_DATA_IMPORT", "", "", false))
                return false;

            if (!Upgrade_Macro("FormOrdersOfTransfers_CreateTransferOperation", "", "", false))
                return false;
            if (!Upgrade_Macro("FormOrdersToSupplyers_CreateAcceptOperations", "", "", false))
                return false;
            if (!Upgrade_Macro("FormOrdersFromByuers_CreateSupplyOperations", "", "", false))
                return false;
            if (!Upgrade_Macro("FormOrdersFromByuers_CreateTransferOperation", "", "", false))
                return false;

            if (!Upgrade_Macro("ViewOA_BusinessTripUpdate", "", "", false))
                return false;
            if (!Upgrade_Macro("ViewOA_BusinessTrip_PrintAdvanceAccount", "", "", false))
                return false;
            if (!Upgrade_Macro("ViewOA_BusinessTrip_PrintBusinessTrip", "", "", false))
                return false;
            if (!Upgrade_Macro("ViewOA_BusinessTrip_AccruedEntries", "", "", false))
                return false;

            if (!Upgrade_Macro("FormAcceptOperations_WaybillDownload", "", "", false))
                return false;
            if (!Upgrade_Macro("FormAcceptOperations_TaxDocDownload", "", "", false))
                return false;


            if (!Upgrade_Macro("FormSupplyOperations_DownloadWaybill", "", "", false))
                return false;
            if (!Upgrade_Macro("FormSupplyOperations_DownloadTaxDocument", "", "", false))
                return false;

            // Macro names are passed exactly as written, including the spaces in the two
            // FormReturnToSupplierOperations names.
            if (!Upgrade_Macro("FormReturnToSupplierOperations_Download waybill", "", "", false))
                return false;
            if (!Upgrade_Macro("FormReturnToSupplierOperations_Download TaxDoc", "", "", false))
                return false;
            if (!Upgrade_Macro("FormReturnFromCustomers_DownloadWaybill", "", "", false))
                return false;

            if (!Upgrade_Macro("FormTransferOperations_DownloadWaybill", "", "", false))
                return false;

            // FormFixedAssets_Completion gets FormFixedAssets_Capitalization as its second
            // argument. UpgradeTo_7_0_0_6835 in turn passes that macro
            // FormFixedAssets_AccrueOfDepreciation.
            if (!Upgrade_Macro("FormFixedAssets_Completion", "FormFixedAssets_Capitalization", "", false))
                return false;

            if (!Upgrade_Macro("FormItems_ToolBoxButtonBulkUpdate", "", "", false))
                return false;

            // Task 11922079-… is upgraded first because the next three tasks name it as their
            // third argument. These four are the only Upgrade_Task calls in this document that
            // pass true as the last argument.
            if (!Upgrade_Task("11922079-5db2-431e-9b09-d6a3c2f8fa2c", "2b0e3ccd-c66b-44a1-8217-8c4caa0ca49f", "", true))
                return false;
            if (!Upgrade_Task("4a53ed39-d151-4cc9-a576-622cf36f5855", "", "11922079-5db2-431e-9b09-d6a3c2f8fa2c", true))
                return false;
            if (!Upgrade_Task("98ef7b2c-0533-4632-b3b5-9860ce7f2476", "", "11922079-5db2-431e-9b09-d6a3c2f8fa2c", true))
                return false;
            if (!Upgrade_Task("03a4ce9c-3799-49fd-a77a-e4fa347b16a8", "", "11922079-5db2-431e-9b09-d6a3c2f8fa2c", true))
                return false;

            if (!Upgrade_OA_TransactionTypes("E27B4FB6-2305-4272-B511-A84BB8E33FC0"))
                return false;

            // The second argument, e9dc3fb4-…, is the task that UpgradeTo_7_0_0_6835 upgrades.
            if (!Upgrade_Task("25b5348c-bb10-4b35-bd91-b616cbaf8b1e", "e9dc3fb4-4efa-4df7-84c9-fb38f685781d", "", false))
                return false;

            // The ViewOA_BusinessTrip grid style is set after AddUpdateView has handled that view
            // earlier in this step.
            if (!Upgrade_Style("ViewOA_BusinessTrip", "StyleOris", StyleTypeENUM.GridStyle))
                return false;

            return true;
        }

        /// <summary>
        /// Adds two fields to the given view: an OA_CostCentreID field, and a Cost centre field
        /// showing Name from OA_CostCentre. Both use fixed GUIDs, so every view passed in gets the
        /// same two GUIDs. It returns false at the first call that fails.
        /// </summary>
        bool AddCostCentreInManagViews(String ViewName )
        {
            if (!Upgrade_AddRemoveViewFields(ViewName, "", "OA_CostCentreID", "OA_CostCentreID", "e9363c6e-8db6-4980-9082-e668c1c32464", false, false, false, false, "", "OA_CostCentre", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            if (!Upgrade_AddRemoveViewFields(ViewName, "", "Cost centre", "OA_CostCentreID", "0f6a6efd-b697-4a4a-aab9-124c8d038092", false, false, false, false, "Name", "OA_CostCentre", "", "", false, "", 22, false, true, true, "-1"))
                return false;

            return true;
        }

        /// <summary>
        /// Works like AddCostCentreInManagViews, but for a from/to pair: OA_CostCentreID with Cost
        /// centre from, then ToOA_CostCentreID with Cost centre to. Both ID fields share GUID
        /// e9363c6e-… and both display fields share 0f6a6efd-…, the same GUIDs the single-centre
        /// helper uses. Within one view, only the field names tell the pair apart.
        /// </summary>
        bool AddTwoCostCentresInManagViews(String ViewName)
        {
            if (!Upgrade_AddRemoveViewFields(ViewName, "", "OA_CostCentreID", "OA_CostCentreID", "e9363c6e-8db6-4980-9082-e668c1c32464", false, false, false, false, "", "OA_CostCentre", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            if (!Upgrade_AddRemoveViewFields(ViewName, "", "Cost centre from", "OA_CostCentreID", "0f6a6efd-b697-4a4a-aab9-124c8d038092", false, false, false, false, "Name", "OA_CostCentre", "", "", false, "", 22, false, true, true, "-1"))
                return false;

            if (!Upgrade_AddRemoveViewFields(ViewName, "", "ToOA_CostCentreID", "ToOA_CostCentreID", "e9363c6e-8db6-4980-9082-e668c1c32464", false, false, false, false, "", "OA_CostCentre", "", "", false, "", 0, false, true, true, "-1"))
                return false;

            if (!Upgrade_AddRemoveViewFields(ViewName, "", "Cost centre to", "ToOA_CostCentreID", "0f6a6efd-b697-4a4a-aab9-124c8d038092", false, false, false, false, "Name", "OA_CostCentre", "", "", false, "", 22, false, true, true, "-1"))
                return false;

            return true;
        }
        
        /// <summary>
        /// Moves the schema to 7.0.0.6856. It creates OA_SalePriceFormulas with its columns, adds
        /// the item price-increase column and its view field, refreshes three views, and registers
        /// styles, macros and tasks.
        /// </summary>
        bool UpgradeTo_7_0_0_6856()
        {
            // Creating the table is checked and ends the step on failure, while the column
            // additions after it only clear the error; those columns need the table to exist.
            if ( !Upgrade_AddRemoveTables( "OA_SalePriceFormulas" ,true , false , true))
                return false;
            // SalePriceField is the only column in this document that passes "false" and the
            // literal '' as its fourth and fifth arguments.
            if (!Upgrade_AddRemoveTableFields("OA_SalePriceFormulas", "SalePriceField", "nvarchar(255)", "false", "''", true))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_SalePriceFormulas", "Formula", "ntext", "true", "", true))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_SalePriceFormulas", "SequenceNumber", "int", "true", "", true))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_SalePriceFormulas", "EnableFormula", "bit", "true", "", true))
            {
                ActiveDatabase.ErrorClear();
            }
            if (!Upgrade_AddRemoveTableFields("OA_SalePriceFormulas", "Equals", "nvarchar(1)", "true", "", true))
            {
                ActiveDatabase.ErrorClear();
            }

            // PriceIncreasePercentage is added to OA_Items before the ViewOA_Items field of the
            // same name is built on it.
            if (!Upgrade_AddRemoveTableFields("OA_Items", "PriceIncreasePercentage", "numeric(38,8)", "true", "", true))
            {
                ActiveDatabase.ErrorClear();
            }


            if (!Upgrade_AddRemoveViewFields("ViewOA_Items", "", "Price increase percentage", "PriceIncreasePercentage", "99b35e16-2208-4d45-9d0a-69fdae394e40", false, false, false, false, "", "", "", "", false, "", 0, false, false, true, "-1"))
                return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_InvoiceExpensesItems", "", "Item type", "OA_ItemsID", "a8175cfe-f91c-4ef4-9f46-2f95fb769e49", false, false, false, false, "ItemType", "OA_Items", "", "", false, "OA_ItemsID", 0, false, false, true, "-1"))
                return false;

            // The results of these two rebuilds and the AddUpdateView call are not checked, so
            // none of them can stop the step.
            RebuildViewDescription("ViewOA_AccountStatementDetailed", true);
            RebuildViewDescription("ViewOA_AccountStatementDetailedStock", true );
            AddUpdateView("ViewOA_DualEntries", true);


            if (!Upgrade_Style("FormSalePrices", "StyleOris", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormItems", "StyleOris", StyleTypeENUM.GridStyle))
                return false;

            // Style names are passed as written, including the two slash-separated
            // FormSalePriceFormulas names.
            if (!Upgrade_Style("FormSalePriceFormulas/Firmulas", "StyleOris", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormSalePriceFormulas/ViewOA_Items", "StyleOris", StyleTypeENUM.GridStyle))
                return false;

            if (!Upgrade_Style("FormDualEntries", "StyleOris", StyleTypeENUM.GridStyle))
                return false;


            if (!Upgrade_Macro("FormAcceptOperations_RecalculateSalePrices", "", "", false))
                return false;
            if (!Upgrade_Macro("FormTransferOperations_RecalculateSalePrices", "", "", false))
                return false;
            if (!Upgrade_Macro("FormReturnFromCustomers_RecalculateSalePrices", "", "", false))
                return false;

            if (!Upgrade_Macro("FormTransferOperations_UploadWaybill", "", "", false))
                return false;

            // Here the macro gets no second argument, while UpgradeTo_7_0_0_6820 passes it
            // FormAcceptOperations_VATDownload.
            if (!Upgrade_Macro("FormAcceptOperations_SpecInvoiceDownload", "", "", false))
                return false;

            // Each task is paired with a different task GUID as its second argument and passes
            // false.
            if (!Upgrade_Task("63bf0c74-9849-4480-9bbf-cd69ffe5ecc2", "4934e437-6f1a-4dd7-9387-d6ddeb974bd4", "", false))
                return false;
            if (!Upgrade_Task("d3043ff8-b474-47da-a696-2363bd4646ef", "231b6188-91d4-463a-836f-25351c668ca3", "", false))
                return false;
            if (!Upgrade_Task("7dbb081f-a9d8-436b-8295-c454273129cc", "7bbe7b76-a530-4f27-b617-45fc96abcebf", "", false))
                return false;
            if (!Upgrade_Task("E35F6DE6-560D-40B1-B7AE-95ABA9A33B82", "e43d5c83-9215-47a9-b110-5f369e4b8d43", "", false))
                return false;

            return true;
        }

        /// <summary>
        /// Moves the schema to 7.0.0.6835 with one macro, four transaction types identified by GUID
        /// and one task, returning false at the first failure.
        /// </summary>
        bool UpgradeTo_7_0_0_6835()
        {
            if (!Upgrade_Macro("FormFixedAssets_Capitalization", "FormFixedAssets_AccrueOfDepreciation", "", false))
                return false;

            if (!Upgrade_OA_TransactionTypes("7367AC14-1FE8-4A63-81A5-956B1975668B"))
                return false;

            if (!Upgrade_OA_TransactionTypes("0B76B45B-35B5-4EC0-9B85-0086E3D3BE00"))
                return false;

            if (!Upgrade_OA_TransactionTypes("C455CEE2-31D1-43BB-A901-964C06B56236"))
                return false;

            if (!Upgrade_OA_TransactionTypes("98D4A2F0-7573-4ED5-88B2-24A06B60A67F"))
                return false;


            // UpgradeTo_7_0_0_6905 later names this task as the second argument of task
            // 25b5348c-….
            if (!Upgrade_Task("e9dc3fb4-4efa-4df7-84c9-fb38f685781d", "ac4606a7-1f08-46d9-a1cb-bc6893aaadae", "", false))
                return false;

            return true;
        }

        /// <summary>
        /// Moves the schema to 7.0.0.6820 with four macro upgrades and one task.
        /// ImportAssetsStartBalances and SalaryAdditionalParameters are also upgraded in
        /// UpgradeTo_7_0_0_6819.
        /// </summary>
        bool UpgradeTo_7_0_0_6820()
        {
            if (!Upgrade_Macro("FormAcceptOperations_SpecInvoiceDownload", "FormAcceptOperations_VATDownload", "", false))
                return false;

            if (!Upgrade_Macro("SalaryPaymentInformation_Sakaso", "", "", false))
                return false;

            if (!Upgrade_Macro("ImportAssetsStartBalances", "", "", false))
                return false;

            if (!Upgrade_Macro("SalaryAdditionalParameters", "", "", false))
                return false;

            if (!Upgrade_Task("b412f3d5-458a-4c78-b868-fa32befb95f1", "67fc88c2-b6b7-48ad-9609-5b263a9dcb90", "", false))
                return false;

            return true;
        }

        /// <summary>
        /// Moves the schema to 7.0.0.6819. It adds one salary-parameter column, upgrades import,
        /// salary and VAT macros, rewrites three macro comments and upgrades one task.
        /// </summary>
        bool UpgradeTo_7_0_0_6819()
        {
            // Like the other column additions, a failure here is cleared and the step continues.
            if (!Upgrade_AddRemoveTableFields("OA_SalaryParameters", "MissEmployerPensionFundAccruingEntries", "bit", "true", "", true))
            {
                ActiveDatabase.ErrorClear();
            }

            if (!Upgrade_Macro("ImportAssetsStartBalances", "", "", false))
                return false;

            if (!Upgrade_Macro("ImportItemsStartBalances", "", "", false))
                return false;

            if (!Upgrade_Macro("ImportDebitorCreditorStartBalances", "", "", false))
                return false;

            if (!Upgrade_Macro("SalaryAccruedReport", "", "", false))
                return false;

            if (!Upgrade_Macro("SalaryAdditionalParameters", "", "", false))
                return false;



            // MaintenanceOfVATOnTheDebitedAdvance is upgraded before the three macros that pass
            // its name as their third argument.
            if (!Upgrade_Macro("MaintenanceOfVATOnTheDebitedAdvance", "MaintenanceOfVATOnTheCreditedAdvance", "", false))
                return false;

            if (!Upgrade_Macro("DeductionOfPaidAdvanceVAT", "", "MaintenanceOfVATOnTheDebitedAdvance", false))
                return false;

            if (!Upgrade_Macro("DownloadAdvanceTaxDocument", "", "MaintenanceOfVATOnTheDebitedAdvance", false))
                return false;

            if (!Upgrade_Macro("DownloadAdvanceVAT", "", "MaintenanceOfVATOnTheDebitedAdvance", false))
                return false;


            // Rewrites three macro comments, but only where the old text matches exactly. A repeat
            // run finds no row with the old text and changes nothing, and the statement results
            // are not checked.
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Macros] SET [Comment]=N'Upload VAT invoice of credited advance' WHERE [Comment]=N'Upload VAT invoice of advance'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Macros] SET [Comment]=N'Upload tax document of credited advance' WHERE [Comment]=N'Upload tax document of advance'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
            MyORIS_Tools.RunSQLCommand("UPDATE [OA_Macros] SET [Comment]=N'Deduction of VAT credited advance' WHERE [Comment]=N'Deduction of VAT advance'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);

            if (!Upgrade_Task("f1926dd4-e1af-404e-b82a-f78c7b8d4771", "12c37344-6c2f-441c-86a9-9ee686bb48f8", "", false))
                return false;

            return true;
        }

    }
}
