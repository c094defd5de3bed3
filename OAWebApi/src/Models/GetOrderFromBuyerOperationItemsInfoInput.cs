/*
 * Request body for item details of an order from a buyer: document date, currency and rate, cost
 * centre, the buyer by BuyerCode or BuyerID and a sale price type by name or id. Only Items is
 * initialised, to an empty list; Token and the rest start null.
 */
namespace OAWebAPI.Models
{
    public class GetOrderFromBuyerOperationItemsInfoInput
    {
        public GetOrderFromBuyerOperationItemsInfoInput()
        {
            Items = new List<GetOrderFromBuyerOperationItemsInfoItem>();
            
        }
        public string Token { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string Currency { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public bool? IsRateFixed { get; set; }
        public double? Rate { get; set; }
        public string CostCentreName { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string BuyerCode { get; set; }
        public int? BuyerID { get; set; }
        public string SalePriceType { get; set; }
        public int? OA_SalePriceTypesID { get; set; }
        public List<GetOrderFromBuyerOperationItemsInfoItem> Items { get; set; }
    }
}
