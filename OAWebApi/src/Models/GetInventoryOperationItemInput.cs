/*
 * Input for one inventory operation item. Every field, Token included, is nullable and starts
 * null. Besides currency, rate, cost centre and sale price type, it carries InventoryNumber, Code
 * and OA_ItemsID side by side. Nothing in the type requires any one of them or checks that they
 * agree.
 */
namespace OAWebAPI.Models
{
    public class GetInventoryOperationItemInput
    {
        public string? Token { get; set; } = null;
        public DateTime? DocumentDate { get; set; } = null;
        public string? Currency { get; set; } = null;
        public int? OA_CurrenciesID { get; set; } = null;
        public bool? IsRateFixed { get; set; } = null;
        public double? Rate { get; set; } = null;
        public string? CostCentreName { get; set; } = null;
        public int? OA_CostCentreID { get; set; } = null;
        public string? SalePriceType { get; set; } = null;
        public int? OA_SalePriceTypesID { get; set; } = null;
        public string? InventoryNumber { get; set; } = null;
        public string? Code { get; set; } = null;
        public int? OA_ItemsID { get; set; } = null;
        public double? ActualStockBalance { get; set; } = null;
        public double? Price { get; set; } = null;
        public string? ActualStockBalanceUnit { get; set; } = null;
        public int? OA_StockUnitsIDActualStockUnit { get; set; } = null;
    }
}
