/*
 * Holds one item line sent when adding an OrderFromByuer document. It is a subset of
 * OrderFromByuerItem without the line and document IDs, Item, ItemType, ErrorPointer, ItemVATType,
 * HasADoubleRegistrationUnit, RegisterUnit, OA_StockUnitsIDRegisterUnit or SequenceNumber. All
 * properties are nullable and there is no constructor, so every value starts null.
 */
namespace OAWebAPI.Models
{

    public class OrderFromByuerItemAdd
    {
        public string Code { get; set; }   
        public int? OA_ItemsID { get; set; }
        public double? Quantity { get; set; }
        public string Unit { get; set; }
        public int? OA_StockUnitsID { get; set; }
        public double? Price { get; set; }
        /// <summary>
        /// Amount is sent alongside Quantity and Price and is not computed from them here.
        /// </summary>
        public double? Amount { get; set; }
        public double? VATRate { get; set; }
        public double? VAT { get; set; }
        public double? ExciseRate { get; set; }
        public double? Excise { get; set; }
        public double? QuantityInRegisterUnit { get; set; }
        public string RSItemCode { get; set; }
        public string RSItemName { get; set; }
        public string RSItemUnit { get; set; }
        public int? RSItemVATType { get; set; }
        public double? ItemSalePrice { get; set; }
        public int? ItemSalePriceOA_CurrenciesID { get; set; }
        public string ItemSalePriceCurrency { get; set; }
        public int? ItemSalePriceOA_StockUnitsID { get; set; }
        public string ItemSalePriceUnit { get; set; }
        public double? ItemSalePriceInSaleCurrencyAndUnit { get; set; }
        public int? OA_AccountsID { get; set; }
        public string RegisterParentAccount { get; set; }
        public string CostCentre { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string Comment { get; set; }

    }
}
