/*
 * Holds one proforma invoice line: item, quantity, unit, price, amount, VAT and excise, cost
 * centre and comment. It also carries item details such as ItemType, ItemVATType, the item's own
 * sale price with its currency and unit, and a second register unit. Every field is nullable,
 * including the ids OA_ManagerialEntriesID and OA_TransactionsID, so any of them can be null.
 */
using OA_BusinessObject;

namespace OAWebAPI.Models
{
    public class ProformaInvoiceItem
    {
        public int? OA_ManagerialEntriesID { get; set; }
        public int? OA_TransactionsID { get; set; }
        public string Code { get; set; }
        public string Item { get; set; }
        public int? OA_ItemsID { get; set; }
        public double? Quantity { get; set; }
        public string Unit { get; set; }
        public int? OA_StockUnitsID { get; set; }
        public double? Price { get; set; }
        public double? Amount { get; set; }
        public double? VATRate { get; set; }
        public double? VAT { get; set; }
        public double? ExciseRate { get; set; }
        public double? Excise { get; set; }
        /// <summary>
        /// QuantityInRegisterUnit is stored beside Quantity; nothing here converts one into the
        /// other.
        /// </summary>
        public double? QuantityInRegisterUnit { get; set; }
        public int? ItemType { get; set; }
        public int? ItemVATType { get; set; }
        public double? ItemSalePrice { get; set; }
        public string ItemSalePriceCurrency { get; set; }
        public int? ItemSalePriceOA_CurrenciesID { get; set; }
        public string ItemSalePriceUnit { get; set; }
        public int? ItemSalePriceOA_StockUnitsID { get; set; }
        public double? ItemSalePriceInSaleCurrencyAndUnit { get; set; }
        public bool? HasADoubleRegistrationUnit { get; set; }
        public int? OA_StockUnitsIDRegisterUnit { get; set; }
        public string RegisterUnit { get; set; }
        public string CostCentre { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? SequenceNumber { get; set; }
        public string Comment { get; set; }
    }
}
