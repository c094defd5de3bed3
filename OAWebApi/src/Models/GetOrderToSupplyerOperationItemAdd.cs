/*
 * Item input with the same fields as the accept operation input: nullable currency, rate, cost
 * centre, item, quantity, price and unit, all starting null. Currency, cost centre and unit each
 * pair a name with an integer key, and the type does not keep the two in step.
 */
namespace OAWebAPI.Models
{
    public class GetOrderToSupplyerOperationItemAdd
    {
        public string? Token { get; set; } = null;
        public DateTime? DocumentDate { get; set; } = null;
        public string? Currency { get; set; } = null;
        public int? OA_CurrenciesID { get; set; } = null;
        public bool? IsRateFixed { get; set; } = null;
        public double? Rate { get; set; } = null;
        public string? CostCentreName { get; set; } = null;
        public int? OA_CostCentreID { get; set; } = null;
        public int? OA_ItemsID { get; set; } = null;           
        public double? Quantity { get; set; } = null;
        public double? Price { get; set; } = null;
        public string? Unit { get; set; } = null;
        public int? OA_StockUnitsID { get; set; } = null;
    }
}
