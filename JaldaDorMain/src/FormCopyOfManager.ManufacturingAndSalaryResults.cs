/*
 * Copies manufacturing data (product designs with their material, scrap, routing and
 * direct-expense lines, planning orders, planned products and their lines, execution orders) and
 * salary results from OM tables into OA tables, one Fill method per step. Each Fill method shows
 * its step on the status bar and asks AddOMTableIDField2OATable for the OA column that receives
 * the source key. It then refills the shared _columnMappings (and, where needed, _columnTypes or
 * _duplicateFieldNames) with source-to-target pairs, lists SpecialActions callbacks that rework
 * the source DataTable, and returns the result of CopyTableOM2OA. Later steps pass OA tables
 * filled by earlier ones to MakeIDSynchronisation, so reordering the calls changes what those
 * lookups find.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO.Compression;
using MelroRo;
using GalmeBex;
using Ionic.Zip;

namespace JaldaDor
{
    public partial class FormCopyOfManager : Form
    {
        #region OMMigration
        /// <summary>
        /// Copies product designs into OA_ManufacturingDesign-style targets and returns false as
        /// soon as CopyTableOM2OA fails. No _columnTypes are registered here, so null is passed and
        /// the collection is left as the previous step set it.
        /// </summary>
        private bool Fill_ManufacturingDesign(string omTableName, string oaTableName)
        {
            // The "45/120" suffix is this step's fixed position in the overall run. The later Fill
            // methods continue the count from 46 to 57.
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 45/120");
            // The returned name is the OA column that stores each row's OM key. The first mapping
            // pair of every Fill method targets it, so OA rows keep a link back to their source
            // rows.
            string omTableIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            // _columnMappings is a field shared by every Fill method. Without this Clear, the
            // pairs from the previous step would be copied again into this table.
            _columnMappings.Clear();
            // Each entry is a two-element array of the form { OM source column, OA target column
            // }.
            _columnMappings.Add(new string[] { "OMF_ProductsID", omTableIDFieldName });
            _columnMappings.Add(new string[] { "Comment", "Comment" });
            // GJ_CommodityID values are reworked by the first special action below before they are
            // written to OA_ItemsID.
            _columnMappings.Add(new string[] { "GJ_CommodityID", "OA_ItemsID" });
            _columnMappings.Add(new string[] { "Quantity", "Quantity" });
            _columnMappings.Add(new string[] { "StockUnitsID", "OA_StockUnitsID" });

            // Callbacks that receive the OM source DataTable and adjust its ID columns before the
            // copy. They are registered in the order shown.
            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(SpecialActionsForItemsIDFromCommodityIDForManufacturingDesign);
            specialActions.Add(SpecialActionsForOA_StockUnitsIDFromStockUnitsIDForManufacturingDesign);

            // The two nulls mean this step has no column type overrides and no duplicate-field
            // rule.
            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialActions, false))
                return false;
            return true;
        }
        /// <summary>
        /// Passes the GJ_Commodity/OA_Items table pair and their key columns to
        /// MakeIDSynchronisation for the source column GJ_CommodityID. It has the same body as
        /// SpecialActionsForItemsIDFromCommodityIDForManufacturingDesignBOM and
        /// SpecialActionsForOA_ItemsIDFromGJ_CommodityID, so editing one leaves the others
        /// unchanged.
        /// </summary>
        private void SpecialActionsForItemsIDFromCommodityIDForManufacturingDesign(DataTable omSourceTable)
        {
            MakeIDSynchronisation("GJ_Commodity", "OA_Items", "GJ_CommodityID", "OA_ItemsID", omSourceTable, "GJ_CommodityID");
        }
        /// <summary>
        /// Same MakeIDSynchronisation call as
        /// SpecialActionsStockUnitsIDForForManufacturingDesignBOM and
        /// SpecialActionsForOA_StockUnitsIDFromStockUnitsID, acting on the source StockUnitsID
        /// column that is mapped to OA_StockUnitsID.
        /// </summary>
        private void SpecialActionsForOA_StockUnitsIDFromStockUnitsIDForManufacturingDesign(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OM_StockUnits", "OA_StockUnits", "StockUnitsID", "OA_StockUnitsID", omSourceTable, "StockUnitsID");
        }

        /// <summary>
        /// Copies the material lines of each design. OMF_ProductsID is mapped to
        /// OA_ManufacturingDesignID, which points each line at the design rows copied in step 45.
        /// </summary>
        private bool Fill_ManufacturingOMF_BomDesignBOM(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 46/120");
            string omTableIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "OMF_BomID", omTableIDFieldName });
            _columnMappings.Add(new string[] { "GJ_CommodityID", "OA_ItemsID" });
            _columnMappings.Add(new string[] { "OMF_ProductsID", "OA_ManufacturingDesignID" });
            _columnMappings.Add(new string[] { "Quantity", "Quantity" });
            _columnMappings.Add(new string[] { "StockUnitsID", "OA_StockUnitsID" });
            // _columnTypes is also shared across steps, and "Quantity" is registered again by
            // several of them. Clearing first keeps one entry per key for this step only.
            _columnTypes.Clear();
            // The source Quantity column is declared as decimal for this copy. The design step has
            // no such entry.
            _columnTypes.Add("Quantity", typeof(decimal));

            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(SpecialActionsStockUnitsIDForForManufacturingDesignBOM);
            specialActions.Add(SpecialActionsForItemsIDFromCommodityIDForManufacturingDesignBOM);
            // Uses OA_ManufacturingDesign as its lookup target, so that table must already hold
            // the rows written by Fill_ManufacturingDesign.
            specialActions.Add(SpecialActionsForOA_ManufacturingDesignIDFromOMF_ProductsIDForManufacturingDesignBOM);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, _columnTypes, null, specialActions, false))
                return false;
            return true;
        }
        /// <summary>
        /// Same as the material-line step, plus the IsAScrap column and its own special action. The
        /// mapping and callback lists otherwise match entry for entry.
        /// </summary>
        private bool Fill_ManufacturingOMF_ScrapDesignBOM(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 47/120");
            string omTableIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "OMF_ScrapID", omTableIDFieldName });
            _columnMappings.Add(new string[] { "GJ_CommodityID", "OA_ItemsID" });
            _columnMappings.Add(new string[] { "OMF_ProductsID", "OA_ManufacturingDesignID" });
            _columnMappings.Add(new string[] { "Quantity", "Quantity" });
            _columnMappings.Add(new string[] { "StockUnitsID", "OA_StockUnitsID" });
            _columnMappings.Add(new string[] { "IsAScrap", "IsAScrap" });
            _columnTypes.Clear();
            _columnTypes.Add("Quantity", typeof(decimal));

            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(SpecialActionsStockUnitsIDForForManufacturingDesignBOM);
            specialActions.Add(SpecialActionsForItemsIDFromCommodityIDForManufacturingDesignBOM);
            specialActions.Add(SpecialActionsForOA_ManufacturingDesignIDFromOMF_ProductsIDForManufacturingDesignBOM);
            // SpecialActionsForIsAScrap is the only callback here that is not shared with the
            // material-line step.
            specialActions.Add(SpecialActionsForIsAScrap);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, _columnTypes, null, specialActions, false))
                return false;
            return true;
        }
        /// <summary>
        /// Copies routing lines. Unlike the material lines, the item comes from the source ItemsID
        /// column and not from GJ_CommodityID, so no commodity synchronisation is registered.
        /// </summary>
        private bool Fill_ManufacturingOMF_RoutingsDesignBOM(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 48/120");
            string omTableIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "OMF_RoutingsID", omTableIDFieldName });
            _columnMappings.Add(new string[] { "OMF_ProductsID", "OA_ManufacturingDesignID" });
            _columnMappings.Add(new string[] { "Quantity", "Quantity" });
            // ItemsID and StockUnitsID are filled on the source table by
            // SpecialActionsForOMF_RoutingsItemsID before they are mapped.
            _columnMappings.Add(new string[] { "ItemsID", "OA_ItemsID" });
            _columnMappings.Add(new string[] { "StockUnitsID", "OA_StockUnitsID" });
            _columnTypes.Clear();
            _columnTypes.Add("Quantity", typeof(decimal));

            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(SpecialActionsForOA_ManufacturingDesignIDFromOMF_ProductsIDForManufacturingDesignBOM);
            // Rewrites Quantity as quantity times unit price before the copy. The OA Quantity of a
            // routing line therefore holds an amount, not a count.
            specialActions.Add(SpecialActionsForOMF_RoutingsQuantity);
            specialActions.Add(SpecialActionsForOMF_RoutingsItemsID);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, _columnTypes, null, specialActions, false))
                return false;
            return true;
        }
        /// <summary>
        /// Works row by row on the source table. An empty Quantity or UnitPrice (including a DBNull
        /// value, whose ToString is "") is first set to "0". Quantity is then replaced by the
        /// double product of the two. For example, Quantity 3 and UnitPrice 12.5 give 37.5, and an
        /// empty UnitPrice gives 0. Parsing follows the current culture, and non-numeric text makes
        /// Double.Parse throw a FormatException.
        /// </summary>
        private void SpecialActionsForOMF_RoutingsQuantity(DataTable omSourceTable)
        {
            foreach (DataRow row in omSourceTable.Rows)
            {
                // The "0" defaults keep Double.Parse from receiving an empty string.
                if (row["Quantity"].ToString() == "")
                {
                    row["Quantity"] = "0";
                }
                if (row["UnitPrice"].ToString() == "")
                {
                    row["UnitPrice"] = "0";
                }
                // UnitPrice is left as it is. Only Quantity is overwritten, so a second run over
                // the same table would multiply by the price again.
                row["Quantity"] = (Double.Parse(row["Quantity"].ToString())
                    * Double.Parse(row["UnitPrice"].ToString()));
            }
        }
        /// <summary>
        /// Copies direct-expense lines. The source Amount column becomes the OA Quantity as is,
        /// with no type override and no multiplication by a price.
        /// </summary>
        private bool Fill_ManufacturingOMF_DirectExpencesDesignBOM(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 49/120");
            string omTableIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "OMF_DirectExpencesID", omTableIDFieldName });
            _columnMappings.Add(new string[] { "OMF_ProductsID", "OA_ManufacturingDesignID" });
            _columnMappings.Add(new string[] { "Amount", "Quantity" });
            _columnMappings.Add(new string[] { "ItemsID", "OA_ItemsID" });
            _columnMappings.Add(new string[] { "StockUnitsID", "OA_StockUnitsID" });
            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(SpecialActionsForOA_ManufacturingDesignIDFromOMF_ProductsIDForManufacturingDesignBOM);
            specialActions.Add(SpecialActionsForOMF_DirectExpencesItemsID);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialActions, false))
                return false;
            return true;
        }
        /// <summary>
        /// Hands GetItemIDAndStockUnitIDForSpecialItemType the direct-expense item-type literal and
        /// the OMF_DirectExpencesID key column. The planned direct-expense step passes the same
        /// literal.
        /// </summary>
        private void SpecialActionsForOMF_DirectExpencesItemsID(DataTable omSourceTable)
        {
            GetItemIDAndStockUnitIDForSpecialItemType(omSourceTable, "ზედნადები ხარჯი", "OMF_DirectExpencesID");
        }

        /// <summary>
        /// Adds a string column "Item" and labels rows by which key column is filled. Rows with
        /// OMF_RoutingsID get the routing literal and rows with OMF_DirectExpencesID get the
        /// direct-expense literal. A row with both keys ends with the direct-expense value, because
        /// that pass runs second. Columns.Add throws if the table already has an "Item" column.
        /// </summary>
        private void SpecialActionsForOMF_RoutingsOMF_DirectExpencesItem(DataTable omSourceTable)
        {
            omSourceTable.Columns.Add("Item", typeof(System.String));
            // DataTable.Select with an "IS NOT NULL" filter returns only rows whose key holds a
            // value.
            DataRow[] rows = omSourceTable.Select("OMF_RoutingsID IS NOT NULL");
            foreach (DataRow row in rows)
            {
                row["Item"] = "საქმე";
            }
            rows = omSourceTable.Select("OMF_DirectExpencesID IS NOT NULL");
            foreach (DataRow row in rows)
            {
                row["Item"] = "ზედნადები ხარჯი";
            }
        }
        /// <summary>
        /// Same helper as the direct-expense action, but with the routing item-type literal and the
        /// OMF_RoutingsID key column. The planned-routings step passes the same literal.
        /// </summary>
        private void SpecialActionsForOMF_RoutingsItemsID(DataTable omSourceTable)
        {
            GetItemIDAndStockUnitIDForSpecialItemType(omSourceTable, "საქმე", "OMF_RoutingsID");
        }
        /// <summary>
        /// Identical to SpecialActionsForOA_StockUnitsIDFromStockUnitsIDForManufacturingDesign. It
        /// is kept as a separate method and registered by the design-BOM steps.
        /// </summary>
        private void SpecialActionsStockUnitsIDForForManufacturingDesignBOM(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OM_StockUnits", "OA_StockUnits", "StockUnitsID", "OA_StockUnitsID", omSourceTable, "StockUnitsID");
        }

        private void SpecialActionsForItemsIDFromCommodityIDForManufacturingDesignBOM(DataTable omSourceTable)
        {
            MakeIDSynchronisation("GJ_Commodity", "OA_Items", "GJ_CommodityID", "OA_ItemsID", omSourceTable, "GJ_CommodityID");
        }
        /// <summary>
        /// Synchronises the source OMF_ProductsID against OMF_Products/OA_ManufacturingDesign. The
        /// material, scrap, routing and direct-expense steps all register this method.
        /// </summary>
        private void SpecialActionsForOA_ManufacturingDesignIDFromOMF_ProductsIDForManufacturingDesignBOM(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OMF_Products", "OA_ManufacturingDesign", "OMF_ProductsID", "OA_ManufacturingDesignID", omSourceTable, "OMF_ProductsID");
        }
        
        /// <summary>
        /// Copies planning orders. Only the client reference needs an ID translation, done by
        /// SpecialActionsForDebitorCreditorIDFromOMPClients on OMPClientsID before it reaches
        /// OA_DebitorCreditorID.
        /// </summary>
        private bool Fill_OA_ManufacturingPlanningOrder(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 50/120");
            string omTableIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "OMF_PlanningOrdersID", omTableIDFieldName });
            _columnMappings.Add(new string[] { "Description", "Comment" });
            // NumericDocNumber, Description and OrderDate are renamed to NumericDocumentNumber,
            // Comment and Date in the OA table.
            _columnMappings.Add(new string[] { "NumericDocNumber", "NumericDocumentNumber" });
            _columnMappings.Add(new string[] { "OMPClientsID", "OA_DebitorCreditorID" });
            _columnMappings.Add(new string[] { "OrderDate", "Date" });
            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(SpecialActionsForDebitorCreditorIDFromOMPClients);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, specialActions, false))
                return false;
            return true;
        }
        /// <summary>
        /// Copies planned products. OMF_PlanningOrdersID is synchronised against
        /// OA_ManufacturingPlanningOrder, so this step depends on the rows written in step 50.
        /// </summary>
        private bool FillOA_ManufacturingPlanning(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 51/120");
            string omTableIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "OMF_PlannedProductsID", omTableIDFieldName });
            _columnMappings.Add(new string[] { "GJ_CommodityID", "OA_ItemsID" });
            _columnMappings.Add(new string[] { "OMF_PlanningOrdersID", "OA_ManufacturingPlanningOrderID" });
            _columnMappings.Add(new string[] { "PlannedQuantity", "Quantity" });
            _columnMappings.Add(new string[] { "StockUnitsID", "OA_StockUnitsID" });
            _columnTypes.Clear();
            // Here the decimal override is keyed by the source name PlannedQuantity, not by the
            // target name Quantity.
            _columnTypes.Add("PlannedQuantity", typeof(decimal));
            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(SpecialActionsForOA_ItemsIDFromGJ_CommodityID);
            specialActions.Add(SpecialActionsForOA_ManufacturingPlanningOrderIDFromOMF_PlanningOrdersID);
            specialActions.Add(SpecialActionsForOA_StockUnitsIDFromStockUnitsID);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, _columnTypes, null, specialActions, false))
                return false;
            return true;
        }
        /// <summary>
        /// Same commodity-to-item call as the design-step variants. The planning steps register it
        /// from 51 onward.
        /// </summary>
        private void SpecialActionsForOA_ItemsIDFromGJ_CommodityID(DataTable omSourceTable)
        {
            MakeIDSynchronisation("GJ_Commodity", "OA_Items", "GJ_CommodityID", "OA_ItemsID", omSourceTable, "GJ_CommodityID");
        }
        private void SpecialActionsForOA_StockUnitsIDFromStockUnitsID(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OM_StockUnits", "OA_StockUnits", "StockUnitsID", "OA_StockUnitsID", omSourceTable, "StockUnitsID");
        }
        /// <summary>
        /// Synchronises planning-order keys via OMF_PlanningOrders/OA_ManufacturingPlanningOrder,
        /// acting on the source OMF_PlanningOrdersID column.
        /// </summary>
        private void SpecialActionsForOA_ManufacturingPlanningOrderIDFromOMF_PlanningOrdersID(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OMF_PlanningOrders", "OA_ManufacturingPlanningOrder", "OMF_PlanningOrdersID", "OA_ManufacturingPlanningOrderID", omSourceTable, "OMF_PlanningOrdersID");
        }

        /// <summary>
        /// Copies planned material lines into the planning BOM. The per-product Quantity goes to
        /// QuantityForOneProduct, while TotalQuantity becomes the OA Quantity. The six
        /// PreliminaryCost columns fill the purchase price and equivalent columns with and without
        /// VAT.
        /// </summary>
        private bool FillOA_ManufacturingPlanningBOM(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 52/120");
            string omTableIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "OMF_PlannedBomID", omTableIDFieldName });
            _columnMappings.Add(new string[] { "CurrenciesID", "OA_CurrenciesID" });
            _columnMappings.Add(new string[] { "GJ_CommodityID", "OA_ItemsID" });
            _columnMappings.Add(new string[] { "OMF_PlannedProductsID", "OA_ManufacturingPlanningID" });
            _columnMappings.Add(new string[] { "Quantity", "QuantityForOneProduct" });
            _columnMappings.Add(new string[] { "QuantityInRegisterUnit", "QuantityInRegisterUnit" });
            _columnMappings.Add(new string[] { "StockUnitsID", "OA_StockUnitsID" });
            _columnMappings.Add(new string[] { "TotalQuantity", "Quantity" });
            _columnMappings.Add(new string[] { "PreliminaryCostInPurchaseCurrency", "PurchasePrice" });
            _columnMappings.Add(new string[] { "PreliminaryCostInPurchaseCurrencyEquivalent1", "PurchaseEquivalent" });
            _columnMappings.Add(new string[] { "PreliminaryCostInPurchaseCurrencyEquivalent2", "PurchaseEquivalent2" });
            _columnMappings.Add(new string[] { "PreliminaryCostInPurchaseCurrencyWithoutVAT", "PurchaseAmountWithoutVAT" });
            _columnMappings.Add(new string[] { "PreliminaryCostInPurchaseCurrencyWithoutVATEquivalent1", "PurchaseEquivalentWithoutVAT" });
            _columnMappings.Add(new string[] { "PreliminaryCostInPurchaseCurrencyWithoutVATEquivalent2", "PurchaseEquivalent2WithoutVAT" });
            // All nine numeric source columns are forced to decimal, keyed by their OM names.
            _columnTypes.Clear();
            _columnTypes.Add("Quantity", typeof(decimal));
            _columnTypes.Add("QuantityInRegisterUnit", typeof(decimal));
            _columnTypes.Add("TotalQuantity", typeof(decimal));
            _columnTypes.Add("PreliminaryCostInPurchaseCurrency", typeof(decimal));
            _columnTypes.Add("PreliminaryCostInPurchaseCurrencyEquivalent1", typeof(decimal));
            _columnTypes.Add("PreliminaryCostInPurchaseCurrencyEquivalent2", typeof(decimal));
            _columnTypes.Add("PreliminaryCostInPurchaseCurrencyWithoutVAT", typeof(decimal));
            _columnTypes.Add("PreliminaryCostInPurchaseCurrencyWithoutVATEquivalent1", typeof(decimal));
            _columnTypes.Add("PreliminaryCostInPurchaseCurrencyWithoutVATEquivalent2", typeof(decimal));

            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(SpecialActionsForOA_CurrenciesIDFromCurrenciesID);
            specialActions.Add(SpecialActionsForOA_ItemsIDFromGJ_CommodityID);
            specialActions.Add(SpecialActionsForOMF_PlannedProductsIDFromOA_ManufacturingPlanningID);
            specialActions.Add(SpecialActionsForOA_StockUnitsIDFromStockUnitsID);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, _columnTypes, null, specialActions, false))
                return false;
            return true;
        }
        /// <summary>
        /// Synchronises currencies via OM_Currencies/OA_Currencies on the source CurrenciesID
        /// column. The three planning BOM steps that map CurrenciesID register it.
        /// </summary>
        private void SpecialActionsForOA_CurrenciesIDFromCurrenciesID(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OM_Currencies", "OA_Currencies", "CurrenciesID", "OA_CurrenciesID", omSourceTable, "CurrenciesID");
        }
        /// <summary>
        /// Links planning lines to planned products through
        /// OMF_PlannedProducts/OA_ManufacturingPlanning, so step 51 must have filled
        /// OA_ManufacturingPlanning first.
        /// </summary>
        private void SpecialActionsForOMF_PlannedProductsIDFromOA_ManufacturingPlanningID(DataTable omSourceTable)
        {
            MakeIDSynchronisation("OMF_PlannedProducts", "OA_ManufacturingPlanning", "OMF_PlannedProductsID", "OA_ManufacturingPlanningID", omSourceTable, "OMF_PlannedProductsID");
        }
        /// <summary>
        /// Adds planned routing lines to the planning BOM. The pattern mirrors the design routing
        /// step: quantity times unit price, then the routing item type.
        /// </summary>
        private bool FillOA_ManufacturingPlanningBOMFromOMF_PlannedRoutings(string omTableName,string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 53/120");
            string omTableIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "OMF_PlannedRoutingsID", omTableIDFieldName });
            _columnMappings.Add(new string[] { "OMF_PlannedProductsID", "OA_ManufacturingPlanningID" });
            _columnMappings.Add(new string[] { "Quantity", "Quantity" });
            _columnMappings.Add(new string[] { "ItemsID", "OA_ItemsID" });
            _columnMappings.Add(new string[] { "StockUnitsID", "OA_StockUnitsID" });
            _columnTypes.Clear();
            _columnTypes.Add("Quantity", typeof(decimal));

            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(SpecialActionsForOMF_PlannedProductsIDFromOA_ManufacturingPlanningID);
            specialActions.Add(SpecialActionsForOMF_PlannedRoutingsQuantity);
            specialActions.Add(SpecialActionsForOMF_PlannedRoutingsItemsID);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, _columnTypes, null, specialActions, false))
                return false;
            return true;
        }
        /// <summary>
        /// Uses the same routing literal as SpecialActionsForOMF_RoutingsItemsID, but keyed by
        /// OMF_PlannedRoutingsID.
        /// </summary>
        private void SpecialActionsForOMF_PlannedRoutingsItemsID(DataTable omSourceTable)
        {
            GetItemIDAndStockUnitIDForSpecialItemType(omSourceTable, "საქმე", "OMF_PlannedRoutingsID");
        }
        /// <summary>
        /// Same rule as SpecialActionsForOMF_RoutingsQuantity: empty Quantity and UnitPrice become
        /// "0", and Quantity becomes their double product. For example, 4 × 2.25 gives 9. It is a
        /// separate copy, so both must be kept in step when the rule changes.
        /// </summary>
        private void SpecialActionsForOMF_PlannedRoutingsQuantity(DataTable omSourceTable)
        {
            foreach (DataRow row in omSourceTable.Rows)
            {
                if (row["Quantity"].ToString() == "")
                {
                    row["Quantity"] = "0";
                }
                if (row["UnitPrice"].ToString() == "")
                {
                    row["UnitPrice"] = "0";
                }
                row["Quantity"] = (Double.Parse(row["Quantity"].ToString())
                    * Double.Parse(row["UnitPrice"].ToString()));
            }
        }
        /// <summary>
        /// Adds planned scrap lines to the planning BOM. UnitCost becomes PurchasePrice and
        /// PreliminaryCost becomes PurchaseAmount, and IsAScrap is carried over with its own
        /// callback.
        /// </summary>
        private bool FillOA_ManufacturingPlanningBOMFromOMF_PlannedScrap(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 54/120");
            string omTableIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "OMF_PlannedScrapID", omTableIDFieldName });
            _columnMappings.Add(new string[] { "CurrenciesID", "OA_CurrenciesID" });
            _columnMappings.Add(new string[] { "GJ_CommodityID", "OA_ItemsID" });
            _columnMappings.Add(new string[] { "OMF_PlannedProductsID", "OA_ManufacturingPlanningID" });
            _columnMappings.Add(new string[] { "PreliminaryCost", "PurchaseAmount" });
            _columnMappings.Add(new string[] { "Quantity", "Quantity" });
            _columnMappings.Add(new string[] { "IsAScrap", "IsAScrap" });
            _columnMappings.Add(new string[] { "QuantityInRegisterUnit", "QuantityInRegisterUnit" });
            _columnMappings.Add(new string[] { "StockUnitsID", "OA_StockUnitsID" });
            _columnMappings.Add(new string[] { "UnitCost", "PurchasePrice" });
            _columnTypes.Clear();
            _columnTypes.Add("PreliminaryCost", typeof(decimal));
            _columnTypes.Add("Quantity", typeof(decimal));
            _columnTypes.Add("QuantityInRegisterUnit", typeof(decimal));
            _columnTypes.Add("UnitCost", typeof(decimal));

            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(SpecialActionsForOA_CurrenciesIDFromCurrenciesID);
            specialActions.Add(SpecialActionsForOA_ItemsIDFromGJ_CommodityID);
            specialActions.Add(SpecialActionsForOMF_PlannedProductsIDFromOA_ManufacturingPlanningID);
            specialActions.Add(SpecialActionsForOA_StockUnitsIDFromStockUnitsID);
            specialActions.Add(SpecialActionsForIsAScrap);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, _columnTypes, null, specialActions, false))
                return false;
            return true;
        }
        /// <summary>
        /// Adds planned direct expenses to the planning BOM. As in the design direct-expense step,
        /// Amount becomes Quantity. Only PreliminaryCost gets a decimal override.
        /// </summary>
        private bool FillOA_ManufacturingPlanningBOMFromOMF_PlannedDirExpences(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 55/120");
            string omTableIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "OMF_PlannedDirExpencesID", omTableIDFieldName });
            _columnMappings.Add(new string[] { "CurrenciesID", "OA_CurrenciesID" });
            _columnMappings.Add(new string[] { "OMF_PlannedProductsID", "OA_ManufacturingPlanningID" });
            _columnMappings.Add(new string[] { "Amount", "Quantity" });
            _columnMappings.Add(new string[] { "PreliminaryCost", "PurchaseAmount" });
            _columnMappings.Add(new string[] { "ItemsID", "OA_ItemsID" });
            _columnMappings.Add(new string[] { "StockUnitsID", "OA_StockUnitsID" });
            _columnTypes.Clear();
            _columnTypes.Add("PreliminaryCost", typeof(decimal));

            List<SpecialActions> specialActions = new List<SpecialActions>();
            specialActions.Add(SpecialActionsForOA_CurrenciesIDFromCurrenciesID);
            specialActions.Add(SpecialActionsForOMF_PlannedProductsIDFromOA_ManufacturingPlanningID);
            specialActions.Add(SpecialActionsForOMF_PlannedDirExpencesItemsID);

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, _columnTypes, null, specialActions, false))
                return false;
            return true;
        }
        /// <summary>
        /// Direct-expense counterpart of SpecialActionsForOMF_PlannedRoutingsItemsID, using the
        /// direct-expense literal and the OMF_PlannedDirExpencesID key.
        /// </summary>
        private void SpecialActionsForOMF_PlannedDirExpencesItemsID(DataTable omSourceTable)
        {
            GetItemIDAndStockUnitIDForSpecialItemType(omSourceTable, "ზედნადები ხარჯი", "OMF_PlannedDirExpencesID");
        }

        /// <summary>
        /// Copies execution orders with a plain column rename and no ID translation. All three
        /// optional arguments of CopyTableOM2OA are null.
        /// </summary>
        private bool FillOA_ManufacturingExecutionOrderFromOOMF_ExecutionOrder(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 56/120");
            string omTableIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "OMF_ExecutionOrderID", omTableIDFieldName });
            _columnMappings.Add(new string[] { "Date", "Date" });
            _columnMappings.Add(new string[] { "Description", "Comment" });
            _columnMappings.Add(new string[] { "Number", "NumericDocumentNumber" });

            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, null, null, false))
                return false;
            return true;
        }
        
        /// <summary>
        /// Copies salary results. Most amount columns go to short OA column names given as
        /// literals, and the maternity fields go to MAT_-prefixed columns. Employee, bank,
        /// department, cost-centre and report references are adjusted by the six special actions,
        /// and a duplicate rule is registered on five key fields.
        /// </summary>
        private bool FillOA_SalaryResultsFromOMPSalaryResults(string omTableName, string oaTableName)
        {
            SetStatusBarLabel(omTableName + " -> " + oaTableName + ". 57/120");
            string omTableIDFieldName = AddOMTableIDField2OATable(omTableName, oaTableName);
            _columnMappings.Clear();
            _columnMappings.Add(new string[] { "OMPSalaryResultsID", omTableIDFieldName });
            _columnMappings.Add(new string[] { "Accrued", "C" });
            _columnMappings.Add(new string[] { "Accruedbeginofyear", "L" });
            _columnMappings.Add(new string[] { "AccruedValueForTaxation", "I" });
            _columnMappings.Add(new string[] { "AccruedYear", "Year" });
            _columnMappings.Add(new string[] { "Advance", "E" });
            _columnMappings.Add(new string[] { "Alpine50percent", "P" });
            _columnMappings.Add(new string[] { "BankAccount", "BankAccount" });
            _columnMappings.Add(new string[] { "Bulletin", "G" });
            _columnMappings.Add(new string[] { "Deduction", "AL" });
            _columnMappings.Add(new string[] { "Handsalarytoemployee", "K" });
            _columnMappings.Add(new string[] { "Incometax", "J" });
            _columnMappings.Add(new string[] { "Incometaxsumsalary", "M" });
            _columnMappings.Add(new string[] { "Leave", "F" });
            _columnMappings.Add(new string[] { "MaternityCalendaryDays", "MAT_C" });
            _columnMappings.Add(new string[] { "MaternityCompensation", "MAT_F" });
            _columnMappings.Add(new string[] { "MaternityDateFrom", "MAT_A" });
            _columnMappings.Add(new string[] { "MaternityDateTo", "MAT_B" });
            _columnMappings.Add(new string[] { "MaternityPurchesHelp", "MAT_E" });
            _columnMappings.Add(new string[] { "MaternityWorkDays", "MAT_D" });
            _columnMappings.Add(new string[] { "Monthaccrued", "A" });
            _columnMappings.Add(new string[] { "Noaccrued1500", "N" });
            _columnMappings.Add(new string[] { "Noaccrued3000", "O" });
            _columnMappings.Add(new string[] { "OMPBanksID", "OA_BankID" });
            _columnMappings.Add(new string[] { "OMPEmployeeID", "OA_EmployeeID" });
            _columnMappings.Add(new string[] { "OMPEmployeePostID", "OA_EmployeePositionTitleID" });
            // The month list key lands in a plain Month column, next to AccruedYear in Year.
            _columnMappings.Add(new string[] { "OMPMonthListID", "Month" });
            _columnMappings.Add(new string[] { "OMPSalaryDepartmentID", "OA_EmployeeDepartmentID" });
            _columnMappings.Add(new string[] { "ReportNumber", "ReportNumber" });
            _columnMappings.Add(new string[] { "OvertimeAmount", "AR" });
            _columnMappings.Add(new string[] { "ProjectsID", "OA_CostCentreID" });
            _columnMappings.Add(new string[] { "RiseInWages", "D" });
            _columnMappings.Add(new string[] { "Sumaccrued", "H" });
            _columnMappings.Add(new string[] { "WorkingDays", "B" });
            _columnMappings.Add(new string[] { "DailyRateOvertime", "AP" });
            _columnMappings.Add(new string[] { "EmployeePensionFund", "BA" });
            _columnMappings.Add(new string[] { "EmployerPensionFund", "BB" });
            _columnMappings.Add(new string[] { "PensionFund", "BF" });
            _columnMappings.Add(new string[] { "CarUseIncomeTax", "AG" });
            _columnMappings.Add(new string[] { "IncomeTaxPrivilege", "BG" });
            _columnMappings.Add(new string[] { "DeductionPersent", "AJ" });
            _columnMappings.Add(new string[] { "PersentDeductionAmount", "AK" });
            _columnMappings.Add(new string[] { "Insurance", "AI" });
            _columnMappings.Add(new string[] { "InsuranceFromHandsalary", "AH" });
            _columnMappings.Add(new string[] { "OMPSalaryReportsID", "OA_MacrosID" });
            // _duplicateFieldNames is shared like the other collections and must be cleared before
            // this step adds its one entry.
            _duplicateFieldNames.Clear();
            // The five source fields are registered as a single comma-joined key with the value
            // true. CopyTableOM2OA receives them as one combined rule, not as five separate ones.
            _duplicateFieldNames.Add("AccruedYear,OMPMonthListID,OMPSalaryReportsID,OMPEmployeeID,ReportNumber", true);
            List<SpecialActions> specialActions = new List<SpecialActions>();
            // These callbacks are all defined outside this file. They are registered in this order
            // for CopyTableOM2OA.
            specialActions.Add(SpecialActionsForReportNumberFromOA_SalaryResults);
            specialActions.Add(SpecialActionsForBanksID);
            specialActions.Add(SpecialActionsForOMPEmployeeID);
            specialActions.Add(SpecialActionsForEmployeeDepartmentIDFromOA_SalaryResults);
            specialActions.Add(SpecialActionsForProjectsIDInOMPSalaryResults);
            specialActions.Add(SpecialActionsForOMPSalaryReportsID);
            // This is the only step in this file that passes _duplicateFieldNames. The other steps
            // pass null in that position.
            if (!CopyTableOM2OA(omTableName, oaTableName, _columnMappings, null, _duplicateFieldNames, specialActions, false))
                return false;

            return true;
        }
        #endregion
    }
}
