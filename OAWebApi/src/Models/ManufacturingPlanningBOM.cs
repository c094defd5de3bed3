/*
 * Holds one bill-of-materials line of a manufacturing plan. It carries the item, its quantities in
 * two units, the cost driver, and purchase price data in up to two equivalents, with and without
 * VAT. All properties are nullable and there is no constructor, so a new line starts with every
 * value null.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace OAWebAPI.Models
{
    public class ManufacturingPlanningBOM
    {
        public int? OA_ManufacturingPlanningBOMID { get; set; }
        public int? OA_ManufacturingPlanningID { get; set; }
        public int? OA_ItemsID { get; set; }
        public int? OA_StockUnitsID { get; set; }
        public int? OA_CostDriverID { get; set; }
        public double? Quantity { get; set; }
        public string Unit { get; set; }
        public double? QuantityForOneProduct { get; set; }
        /// <summary>
        /// StockRegisterRate, QuantityInRegisterUnit and RegisterUnit are independent fields. Their
        /// agreement with Quantity and Unit is not checked here.
        /// </summary>
        public double? StockRegisterRate { get; set; }
        public double? QuantityInRegisterUnit { get; set; }
        public int? OA_StockUnitsIDItem { get; set; }
        public string RegisterUnit { get; set; }
        public int? SequenceNumber { get; set; }
        public string Code { get; set; }
        public string MaterialName { get; set; }
        public int? ItemType { get; set; }
        public string CostDriver { get; set; }
        /// <summary>
        /// Price, amount, equivalents, VAT and the two rates are stored as given. Nothing here
        /// computes one from another; for example, the amounts without VAT are not derived from
        /// VATRate.
        /// </summary>
        public double? PurchasePrice { get; set; }
        public double? PurchaseAmount { get; set; }
        public double? PurchaseEquivalent { get; set; }
        public double? PurchaseEquivalent2 { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public string PurchaseCurrency { get; set; }
        public double? VATRate { get; set; }
        public double? VAT { get; set; }
        public double? PurchaseAmountWithoutVAT { get; set; }
        public double? PurchaseEquivalentWithoutVAT { get; set; }
        public double? PurchaseEquivalent2WithoutVAT { get; set; }
        public DateTime? PriceLastUpdateDate { get; set; }
        public double? PurchaseRate { get; set; }
        public double? PurchaseRate2 { get; set; }
        public bool? PurchaseRateIsFixed { get; set; }
    }
}
