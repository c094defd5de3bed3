/*
 * Item input in which every field, Token included, is nullable and starts null, so any of them may
 * be absent. Besides currency, rate and cost centre, it identifies the buyer by both BuyerCode and
 * BuyerID, and the sale price type by both name and OA_SalePriceTypesID. The type does not check
 * that each name matches its key.
 */
namespace OAWebAPI.Models
{
    public class GetOrderFromByuerOperationItemAdd
    {
        public string? Token { get; set; } = null;
        public DateTime? DocumentDate { get; set; } = null;
        public string? Currency { get; set; } = null;
        public int? OA_CurrenciesID { get; set; } = null;
        public bool? IsRateFixed { get; set; } = null;
        public double? Rate { get; set; } = null;
        public string? CostCentreName { get; set; } = null;
        public int? OA_CostCentreID { get; set; } = null;
        public string? BuyerCode { get; set; } = null;
        public int? BuyerID { get; set; } = null;
        public string? SalePriceType { get; set; } = null;
        public int? OA_SalePriceTypesID { get; set; } = null;
        public int? OA_ItemsID { get; set; } = null;           
        public double? Quantity { get; set; } = null;
        public double? Price { get; set; } = null;
        public string? Unit { get; set; } = null;
        public int? OA_StockUnitsID { get; set; } = null;
    }
}
