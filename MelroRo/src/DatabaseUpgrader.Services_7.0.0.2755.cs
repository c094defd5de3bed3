/*
 * Brings a database schema and its application metadata up to version 7.0.0.2755 by running one
 * long, ordered list of helper calls on the partial DatabaseUpgrader class, then copying country
 * numeric codes. UpgradeTo_7_0_0_2755 works in phases: it reshapes OA_SalePriceTypes and creates
 * OA_SalePrices, then adds table fields and the foreign keys over them. It then adds view fields,
 * rebuilds four views, refreshes macros, tasks and grid styles, inserts one row and finally calls
 * FillCountryNumericCode. Most steps return false at the first failed helper, so later steps never
 * run; three steps instead clear the error on ActiveDatabase and continue. FillCountryNumericCode
 * reads through InitDatabase and writes through ActiveDatabase and its transactions.
 */
using VELVETRO;

namespace MelroRo
{
    using System;
    using System.Globalization;

    public partial class DatabaseUpgrader
    {
        /// <summary>
        /// ვერსია 7.0.0.2755
        /// </summary>
        private bool UpgradeTo_7_0_0_2755()
        {
            // A false result from this four-column call on IndxOA_SalePriceTypes1 does not stop
            // the upgrade: the error on ActiveDatabase is cleared and the next step runs. The
            // index lists the three ID columns handled just below, so it comes before them. The
            // same index name returns at the end of this block with only Description.
            if (!Upgrade_AddRemoveIndexes("OA_SalePriceTypes", "IndxOA_SalePriceTypes1", "Description, OA_CostCentreID, OA_DebitorCreditorGroupID, OA_DebitorCreditorID", true, false)) ActiveDatabase.ErrorClear();
            // These three reference calls name the same columns as the field calls after them, and
            // both groups pass false in the last position. References on a column come ahead of
            // the field call on that column, so the two groups keep this order.
            if (!Upgrade_AddRemoveReference("OA_SalePriceTypes", "FK_OA_SalePriceTypes_OA_CostCentre", "OA_CostCentreID", "OA_CostCentre", false)) return false;
            if (!Upgrade_AddRemoveReference("OA_SalePriceTypes", "FK_OA_SalePriceTypes_OA_DebitorCreditorGroup", "OA_DebitorCreditorGroupID", "OA_DebitorCreditorGroup", false)) return false;
            if (!Upgrade_AddRemoveReference("OA_SalePriceTypes", "FK_OA_SalePriceTypes_OA_DebitorCreditor", "OA_DebitorCreditorID", "OA_DebitorCreditor", false)) return false;
            // These field calls on OA_CostCentreID, OA_DebitorCreditorGroupID and
            // OA_DebitorCreditorID pass false where the later additions pass true in the same
            // position. A failure in any of them returns false from the whole upgrade.
            if (!Upgrade_AddRemoveTableFields("OA_SalePriceTypes", "OA_CostCentreID", "int", "true", "", false, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_SalePriceTypes", "OA_DebitorCreditorGroupID", "int", "true", "", false, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_SalePriceTypes", "OA_DebitorCreditorID", "int", "true", "", false, false)) return false;
            // IndxOA_SalePriceTypes1 is handled again, with Description alone and the final flag
            // true. As in the first call, a failure is cleared rather than returned.
            if (!Upgrade_AddRemoveIndexes("OA_SalePriceTypes", "IndxOA_SalePriceTypes1", "Description", true, true)) ActiveDatabase.ErrorClear();

            // OA_SalePrices is set up here, before the four field calls and three references that
            // name it further down.
            if (!Upgrade_AddRemoveTables("OA_SalePrices", true, false, true)) return false;

            // From here to the reference block, every field call passes true in the sixth
            // position. NumericCode is the column that FillCountryNumericCode reads and writes at
            // the very end, so this call has to run before it. BG on OA_SalaryResults pairs with
            // the ViewOA_SalaryResults field and the OA_SalaryResultFields row added later.
            if (!Upgrade_AddRemoveTableFields("OA_Country", "NumericCode", "int", "True", "", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_SalaryResults", "BG", "numeric(38, 8)", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_Transactions", "OA_SalePriceTypesID", "int", "true", "", true, false)) return false;
            // These four ItemSalePrice columns on OA_ManagerialEntries back the sale-price view
            // fields and the Discount expressions that the supply-operation and proforma views get
            // below.
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "ItemSalePrice", "numeric(38, 8)", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "ItemSalePriceOA_CurrenciesID", "int", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "ItemSalePriceOA_StockUnitsID", "int", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_ManagerialEntries", "ItemSalePriceInSaleCurrencyAndUnit", "numeric(38, 8)", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_SalePrices", "OA_SalePriceTypesID", "int", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_SalePrices", "OA_CurrenciesID", "int", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_SalePrices", "OA_ItemsID", "int", "true", "", true, false)) return false;
            // SalePrice is the only field call in this file with a non-empty fifth argument, "0".
            if (!Upgrade_AddRemoveTableFields("OA_SalePrices", "SalePrice", "numeric(38, 8)", "true", "0", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_Items", "FieldCurrency", "nvarchar(3)", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_Items", "FieldInt", "int", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_DebitorCreditor", "OA_SalePriceTypesID", "int", "true", "", true, false)) return false;
            if (!Upgrade_AddRemoveTableFields("OA_CostCentre", "OA_SalePriceTypesID", "int", "true", "", true, false)) return false;

            // Foreign keys are added only after the columns they name exist. For example,
            // OA_SalePriceTypesID on OA_Transactions, OA_DebitorCreditor and OA_CostCentre was
            // added above, and the OA_SalePrices columns were added after the table itself. The
            // target tables OA_Currencies and OA_Items are not created in this method.
            if (!Upgrade_AddRemoveReference("OA_Transactions", "FK_OA_Transactions_OA_SalePriceTypes", "OA_SalePriceTypesID", "OA_SalePriceTypes", true)) return false;
            if (!Upgrade_AddRemoveReference("OA_SalePrices", "FK_OA_SalePrices_OA_Currencies", "OA_CurrenciesID", "OA_Currencies", true)) return false;
            if (!Upgrade_AddRemoveReference("OA_SalePrices", "FK_OA_SalePrices_OA_Items", "OA_ItemsID", "OA_Items", true)) return false;
            if (!Upgrade_AddRemoveReference("OA_SalePrices", "FK_OA_SalePrices_OA_SalePriceTypes", "OA_SalePriceTypesID", "OA_SalePriceTypes", true)) return false;
            if (!Upgrade_AddRemoveReference("OA_DebitorCreditor", "FK_OA_DebitorCreditor_OA_SalePriceTypes", "OA_SalePriceTypesID", "OA_SalePriceTypes", true)) return false;
            if (!Upgrade_AddRemoveReference("OA_CostCentre", "FK_OA_CostCentre_OA_SalePriceTypes", "OA_SalePriceTypesID", "OA_SalePriceTypes", true)) return false;

            // View field calls follow the columns they show. Each one passes a caption, a source
            // column or expression, and its own GUID string. Some calls also put a column name and
            // a table in the tenth and eleventh positions, such as Description with
            // OA_SalePriceTypes, next to an ID source column.
            if (!Upgrade_AddRemoveViewFields("ViewOA_Country", "", "Numeric code", "NumericCode", "0296a2d6-da07-4d5a-89e2-f494419cc164", false, false, false, false,
             "", "", "", "", false, "", 0, false, false, true, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_SalaryResults", "", "BG", "BG", "C706FDB3-4C09-4BF5-AC39-F22FBD165C48", false, false, false, false,
             "", "", "", "", false, "", 0, false, false, true, "-1")) return false;

            // Most entities get a pair of fields on OA_SalePriceTypesID. The first shows the ID
            // column under its own name, and the next pairs the ID with Description from
            // OA_SalePriceTypes under a readable caption. The two differ in the eighteenth
            // argument: true for the ID field and false for the Description one.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperations", "", "OA_SalePriceTypesID", "OA_SalePriceTypesID", "9706c9f4-b88d-4f0d-a49f-a2bad0a3814e", false, false, false, false,
             "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperations", "", "Price type", "OA_SalePriceTypesID", "e272d26c-d7f0-46c0-871b-0a26f97809a2", false, false, false, false,
             "Description", "OA_SalePriceTypes", "", "", false, "", 0, false, false, true, "-1")) return false;
            // This field is captioned OA_DebitorCreditorGroupID, but its source is BuyerID, paired
            // with the OA_DebitorCreditorGroupID column of OA_DebitorCreditor.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperations", "", "OA_DebitorCreditorGroupID", "BuyerID", "78d4f8c6-4656-4cd9-8302-888e0dc18c10", false, false, false, false,
             "OA_DebitorCreditorGroupID", "OA_DebitorCreditor", "", "", false, "", 0, false, true, true, "-1")) return false;

            // Each item view gets six fields. ItemSalePrice comes first. Its currency ID and unit
            // ID are each shown raw and then paired with Currency from OA_Currencies or Unit from
            // OA_StockUnits. ItemSalePriceInSaleCurrencyAndUnit comes last. The same six fields
            // appear on the supply-operation items, both Analyse views and the proforma items.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItems", "", "Item sale price", "ItemSalePrice", "31eb15a4-14c1-418d-b1e9-4e2c16498808", false, false, false, false,
             "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItems", "", "ItemSalePriceOA_CurrenciesID", "ItemSalePriceOA_CurrenciesID", "926fb4f0-5bb6-44a2-86f2-91866cfd9620", false, false, false, false,
             "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItems", "", "Item sale price currency", "ItemSalePriceOA_CurrenciesID", "cf89b32a-06d7-4ae7-b215-422de451f5e7", false, false, false, false,
             "Currency", "OA_Currencies", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItems", "", "ItemSalePriceOA_StockUnitsID", "ItemSalePriceOA_StockUnitsID", "f4edc071-d1a3-490d-ace7-f41166ee540e", false, false, false, false,
             "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItems", "", "Item sale price unit", "ItemSalePriceOA_StockUnitsID", "43f817a9-4147-44b2-9556-6300f643bb53", false, false, false, false,
             "Unit", "OA_StockUnits", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItems", "", "Item sale price in sale currency and unit", "ItemSalePriceInSaleCurrencyAndUnit", "042287a1-e18a-4c67-af13-da5d4600c15e", false, false, false, false,
             "", "", "", "", false, "", 0, false, true, true, "-1")) return false;

            // This Analyse view repeats the six item sale-price fields, then adds two computed
            // discount fields and the price-type pair.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItemsAnalyse", "", "Item sale price", "ItemSalePrice", "0c3fa5ff-8628-412d-89bb-b2d923f0b7fe", false, false, false, false,
             "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItemsAnalyse", "", "ItemSalePriceOA_CurrenciesID", "ItemSalePriceOA_CurrenciesID", "0da03636-2667-4ddc-ae59-1f50f72e9b07", false, false, false, false,
             "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItemsAnalyse", "", "Item sale price currency", "ItemSalePriceOA_CurrenciesID", "c1ef07b5-bce7-4001-8371-77c65ac41a2a", false, false, false, false,
             "Currency", "OA_Currencies", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItemsAnalyse", "", "ItemSalePriceOA_StockUnitsID", "ItemSalePriceOA_StockUnitsID", "64a20fb5-b564-4e26-aa4a-700601079387", false, false, false, false,
             "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItemsAnalyse", "", "Item sale price unit", "ItemSalePriceOA_StockUnitsID", "7b79c489-7495-4068-9319-c0f77a871961", false, false, false, false,
             "Unit", "OA_StockUnits", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItemsAnalyse", "", "Item sale price in sale currency and unit", "ItemSalePriceInSaleCurrencyAndUnit", "104d088b-0cc7-4b72-8266-d86dbf83479b", false, false, false, false,
             "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            // Discount is an SQL expression rather than a column:
            // ItemSalePriceInSaleCurrencyAndUnit minus Price, both from OA_ManagerialEntries. With
            // 50 and 40 it gives 10. Unlike the neighbouring calls, this call and the percent
            // field pass true as the eighth argument.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItemsAnalyse", "", "Discount", "[OA_ManagerialEntries].[ItemSalePriceInSaleCurrencyAndUnit]-[OA_ManagerialEntries].[Price] ", "b55802b9-ebf6-4b3c-b7c5-2029650b2f35", false, false, true, false,
             "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            // Discount percent divides the same difference by ItemSalePriceInSaleCurrencyAndUnit
            // and multiplies it by 100, so (50 - 40) * 100 / 50 = 20.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItemsAnalyse", "", "Discount percent", "([OA_ManagerialEntries].[ItemSalePriceInSaleCurrencyAndUnit]-[OA_ManagerialEntries].[Price] )*100/[OA_ManagerialEntries].[ItemSalePriceInSaleCurrencyAndUnit] ", "29c8f8f1-f53d-45c1-b9ed-69b1ef413e00", false, false, true, false,
             "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            // Although captioned OA_SalePriceTypesID, this field takes OA_TransactionsID as its
            // source and pairs it with the OA_SalePriceTypesID column of OA_Transactions.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItemsAnalyse", "", "OA_SalePriceTypesID", "OA_TransactionsID", "f1eae431-e714-4616-b88b-3709be508eb2", false, false, false, false,
             "OA_SalePriceTypesID", "OA_Transactions", "", "", false, "", 0, false, true, true, "-1")) return false;
            // Price type pairs OA_SalePriceTypesID with Description from OA_SalePriceTypes. Unlike
            // the other Description fields, it also passes OA_SalePriceTypesID as the fifteenth
            // argument, which is the name of the field added just before, so these two calls stay
            // together and in this order.
            if (!Upgrade_AddRemoveViewFields("ViewOA_SupplyOperationItemsAnalyse", "", "Price type", "OA_SalePriceTypesID", "58f8c0cd-b58f-4852-83d3-b684540df142", false, false, false, false,
             "Description", "OA_SalePriceTypes", "", "", false, "OA_SalePriceTypesID", 0, false, false, true, "-1")) return false;

            // The debitor/creditor, organization, person and cost-centre views each get the
            // OA_SalePriceTypesID pair under the caption Sale price type. The supply-operation and
            // proforma header views use the caption Price type instead.
            if (!Upgrade_AddRemoveViewFields("ViewOA_DebitorCreditors", "", "OA_SalePriceTypesID", "OA_SalePriceTypesID", "bc2773b1-339a-4540-ac3e-4fb534a4fcda", false, false, false, false,
             "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_DebitorCreditors", "", "Sale price type", "OA_SalePriceTypesID", "a8afb4a1-f710-4985-815f-1874ea403728", false, false, false, false,
             "Description", "OA_SalePriceTypes", "", "", false, "", 0, false, false, true, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_Organizations", "", "OA_SalePriceTypesID", "OA_SalePriceTypesID", "60b0ad30-af62-49fc-86f8-9086e0328fc8", false, false, false, false,
             "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_Organizations", "", "Sale price type", "OA_SalePriceTypesID", "6439de88-960c-4632-b74d-52ebe95bcb74", false, false, false, false,
             "Description", "OA_SalePriceTypes", "", "", false, "", 0, false, false, true, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_Person", "", "OA_SalePriceTypesID", "OA_SalePriceTypesID", "87a731bc-b7f7-4487-84c0-36b9b949ef68", false, false, false, false,
             "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_Person", "", "Sale price type", "OA_SalePriceTypesID", "28a9a3ac-4183-45dd-96bc-0e32bb9a12ea", false, false, false, false,
             "Description", "OA_SalePriceTypes", "", "", false, "", 0, false, false, true, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_CostCentre", "", "OA_SalePriceTypesID", "OA_SalePriceTypesID", "5352d540-a777-4b1f-9e7f-5aee5d7beb03", false, false, false, false,
             "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_CostCentre", "", "Sale price type", "OA_SalePriceTypesID", "b4bcc2d9-ea7b-4701-9811-e11e3722686b", false, false, false, false,
             "Description", "OA_SalePriceTypes", "", "", false, "", 0, false, false, true, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoices", "", "OA_SalePriceTypesID", "OA_SalePriceTypesID", "5e4bf415-20a7-4485-95de-9544b4f9e9c0", false, false, false, false,
             "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoices", "", "Price type", "OA_SalePriceTypesID", "9d58ceac-fbdf-4ead-a297-0bb3f09fc1fc", false, false, false, false,
             "Description", "OA_SalePriceTypes", "", "", false, "", 0, false, false, true, "-1")) return false;

            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoicesItems", "", "Item sale price", "ItemSalePrice", "7a4278c8-129d-4549-aeb5-e5704a481493", false, false, false, false,
             "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoicesItems", "", "ItemSalePriceOA_CurrenciesID", "ItemSalePriceOA_CurrenciesID", "79e22496-a422-49fa-a8ef-3bf451b9ad05", false, false, false, false,
             "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoicesItems", "", "Item sale price currency", "ItemSalePriceOA_CurrenciesID", "37a78826-cfa4-4ca6-b592-3620519d3e62", false, false, false, false,
             "Currency", "OA_Currencies", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoicesItems", "", "ItemSalePriceOA_StockUnitsID", "ItemSalePriceOA_StockUnitsID", "3fd4b443-4c0e-4b1c-94fa-12a12cdea223", false, false, false, false,
             "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoicesItems", "", "Item sale price unit", "ItemSalePriceOA_StockUnitsID", "b22f9bfd-0ba8-40e7-be64-1c8d3003f7bb", false, false, false, false,
             "Unit", "OA_StockUnits", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoicesItems", "", "Item sale price in sale currency and unit", "ItemSalePriceInSaleCurrencyAndUnit", "29ba1572-3ddf-44b5-b9cf-b330eb180764", false, false, false, false,
             "", "", "", "", false, "", 0, false, true, true, "-1")) return false;

            // The proforma Analyse view mirrors the supply-operation Analyse view call for call,
            // each call with its own GUID string.
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoicesItemsAnalyse", "", "Item sale price", "ItemSalePrice", "d6b52355-ab12-4caf-8db6-4d391bb16948", false, false, false, false,
             "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoicesItemsAnalyse", "", "ItemSalePriceOA_CurrenciesID", "ItemSalePriceOA_CurrenciesID", "ed2bc9fb-e535-42cb-b4dd-7186c9266d3e", false, false, false, false,
             "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoicesItemsAnalyse", "", "Item sale price currency", "ItemSalePriceOA_CurrenciesID", "76e90c9e-6e65-4f6e-9eb9-f0af1ba5088c", false, false, false, false,
             "Currency", "OA_Currencies", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoicesItemsAnalyse", "", "ItemSalePriceOA_StockUnitsID", "ItemSalePriceOA_StockUnitsID", "74662bc7-2850-47e4-a80b-a290c173ab7e", false, false, false, false,
             "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoicesItemsAnalyse", "", "Item sale price unit", "ItemSalePriceOA_StockUnitsID", "0f54a647-f8a5-4530-89d0-3e930c6f65a6", false, false, false, false,
             "Unit", "OA_StockUnits", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoicesItemsAnalyse", "", "Item sale price in sale currency and unit", "ItemSalePriceInSaleCurrencyAndUnit", "67153482-a214-4e4d-97fc-b0c01acc1da4", false, false, false, false,
             "", "", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoicesItemsAnalyse", "", "Discount", "[OA_ManagerialEntries].[ItemSalePriceInSaleCurrencyAndUnit]-[OA_ManagerialEntries].[Price] ", "52ae55c4-c9af-4a6f-8649-bfe442d0f185", false, false, true, false,
             "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoicesItemsAnalyse", "", "Discount percent", "([OA_ManagerialEntries].[ItemSalePriceInSaleCurrencyAndUnit]-[OA_ManagerialEntries].[Price] )*100/[OA_ManagerialEntries].[ItemSalePriceInSaleCurrencyAndUnit] ", "f3a4196c-9eb1-4c2f-884b-35daaf22a6b4", false, false, true, false,
             "", "", "", "", false, "", 0, false, false, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoicesItemsAnalyse", "", "OA_SalePriceTypesID", "OA_TransactionsID", "9514a135-9297-47fb-bd25-5839be99d77b", false, false, false, false,
             "OA_SalePriceTypesID", "OA_Transactions", "", "", false, "", 0, false, true, true, "-1")) return false;
            if (!Upgrade_AddRemoveViewFields("ViewOA_ProformaInvoicesItemsAnalyse", "", "Price type", "OA_SalePriceTypesID", "fca68c5f-6c39-4d60-bd26-ecac80f90aee", false, false, false, false,
             "Description", "OA_SalePriceTypes", "", "", false, "OA_SalePriceTypesID", 0, false, false, true, "-1")) return false;

            // Four views are rebuilt after their fields are defined. Only a failure on
            // ViewOA_SupplyOperationItemsAnalyse is cleared instead of ending the upgrade.
            // ViewOA_ProformaInvoicesItemsAnalyse is not passed to AddUpdateView in this method.
            if (!AddUpdateView("ViewOA_EmployeePositions", true)) return false;
            if (!AddUpdateView("ViewOA_SalePrices", true)) return false;
            if (!AddUpdateView("ViewOA_SalePriceTypes", true)) return false;
            if (!AddUpdateView("ViewOA_SupplyOperationItemsAnalyse", true)) ActiveDatabase.ErrorClear();

            // Macros are refreshed by name, each with empty second and third arguments and false
            // last. A failure on any of them ends the upgrade with false.
            if (!Upgrade_Macro("FormAcceptOperations_VATDownload", "", "", false)) return false;
            if (!Upgrade_Macro("IncomeTaxExemptionEntries", "", "", false)) return false;
            if (!Upgrade_Macro("FormAccounts_ToolBoxButtonBuklUpdate", "", "", false)) return false;
            if (!Upgrade_Macro("FormEmployeeAccrueds_ToolBoxButtonBulkUpdate", "", "", false)) return false;
            if (!Upgrade_Macro("IncomeTaxExemptionEntries", "", "", false)) return false;
            if (!Upgrade_Macro("ImportXMLFromAS", "", "", false)) return false;
            if (!Upgrade_Macro("FormSupplyOperations_UploadWeybill", "", "", false)) return false;
            if (!Upgrade_Macro("RetailSale_Easy", "", "", false)) return false;
            if (!Upgrade_Macro("ImportBankStatement", "", "", false)) return false;

            // Each task call passes a GUID string first and another in either the second or the
            // third position. The last three calls chain: the first argument of the da304d99 call
            // is the third argument of the 2cc188d9 call, and that call's first argument is the
            // second argument of the a5cbfc47 call.
            if (!Upgrade_Task("7c023293-d8e1-4aad-b671-06b3977cf179", "", "fca7e6f8-e42a-4238-af77-bf5d003fd876", false)) return false;
            if (!Upgrade_Task("45a97cc6-750e-47d4-b319-fb68199f0c4f", "238e70fd-f94c-4515-8808-0de84752d38f", "", false)) return false;
            if (!Upgrade_Task("8eb329d1-aff1-44d6-9c56-293bf8e37219", "", "74E12908-EE59-4329-8B8E-7DC64BB1FA44", false)) return false;
            if (!Upgrade_Task("f5b36709-337e-4afd-9e9d-78b6f5a6ce55", "", "8d4bd6f3-c948-4704-9cfb-3978f91d7ae4", false)) return false;
            if (!Upgrade_Task("da304d99-d79b-4c43-a6f7-fd4453397fa9", "", "f97ed53d-87ff-4483-86ff-e2a3b58b696c", false)) return false;
            if (!Upgrade_Task("2cc188d9-eae6-4acb-aca1-9be9cc46d474", "", "da304d99-d79b-4c43-a6f7-fd4453397fa9", false)) return false;
            if (!Upgrade_Task("a5cbfc47-5286-4f80-afae-f39dac080fbb", "2cc188d9-eae6-4acb-aca1-9be9cc46d474", "", false)) return false;

            // Each form and view in this list gets the StyleDorvotro grid style. The two Analyse
            // view names match the views whose fields were added above. A failure here returns
            // false before FillCountryNumericCode runs.
            if (!Upgrade_Style("FormEmployeePositionTitle", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormCountry", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormSalePriceTypes", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormSalePrices", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormSupplyOperationUpdate/SupplyOperation", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormProformaInvoicesUpdate/ProformaInvoices", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormSupplyOperations", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormProformaInvoices", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("ViewOA_ProformaInvoicesItemsAnalyse", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("ViewOA_SupplyOperationItemsAnalyse", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormDebitorCreditors", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;
            if (!Upgrade_Style("FormCostCentre", "StyleDorvotro", StyleTypeENUM.GridStyle)) return false;

            // Adds the BG row to OA_SalaryResultFields, matching the BG column and view field
            // added earlier, with EnablePrint set to 'False'. Its result is not checked, so a
            // failed insert does not stop the upgrade.
            MyDORVOTRO_Tools.RunSQLCommand("INSERT INTO [OA_SalaryResultFields] (Name,Declaration,EnablePrint) VALUES (N'BG',N'საშემოსავლო შეღავათი','False')", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);

            // This runs last because it needs the NumericCode column from the field step. Its
            // command results are not checked, and the method then reports success.
            FillCountryNumericCode();
            return true;
        }




        /// <summary>
        /// For each row read, copies NumericCode from the database behind InitDatabase to the one
        /// behind ActiveDatabase. The rows are read once into a DataTable through InitDatabase's
        /// connections. Then one UPDATE per row is sent through ActiveDatabase's connections and
        /// transactions.
        /// </summary>
        private void FillCountryNumericCode()
        {
            System.Data.DataTable MyTable = new System.Data.DataTable();

            // Only CountryCode and NumericCode are read, and the loop uses nothing else.
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [CountryCode],[NumericCode] FROM [OA_Country]", MyTable, InitDatabase.DBCeConnection, InitDatabase.DBConnection, InitDatabase.CommandTimeout);

            // Each row yields one UPDATE, so an empty source table leaves the active database
            // untouched.
            foreach (System.Data.DataRow rw in MyTable.Rows)
            {
                // A DBNull code becomes the SQL literal NULL, so the target column is set to NULL
                // as well. Any other value goes through Int64 with the invariant culture, so 268
                // is sent as 268 with no culture-specific formatting.
                string numericCode = rw["NumericCode"] == DBNull.Value ? "NULL" : Convert.ToInt64(rw["NumericCode"], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                // Single quotes are doubled for the SQL string literal, so a code O'K is sent as
                // 'O''K'.
                string countryCode = rw["CountryCode"].ToString().Replace("'", "''");
                // The WHERE clause matches by CountryCode. In the active database, every row with
                // that code is updated, and rows whose codes are absent from the source keep their
                // value. The command's result is not checked.
                MyDORVOTRO_Tools.RunSQLCommand("UPDATE [OA_Country] SET [NumericCode]=" + numericCode + " WHERE [CountryCode] = '" + countryCode + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, false, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, 0, "", "", 0, false);
            }
        }

    }
}
