/*
 * Input for one accept operation item, carrying a document date, currency and rate, cost centre,
 * item, quantity, price and unit. Every field, Token included, is nullable and starts null.
 * Currency, cost centre and unit each come as a name plus an integer key.
 */
namespace OAWebAPI.Models
{
    public class GetAcceptOperationItemAdd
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
