/*
 * Request body for item details of an inventory operation, with the same date, currency, rate and
 * cost centre fields as the accept request plus a sale price type by name or id. Items starts
 * empty; Token starts null.
 */
namespace OAWebAPI.Models
{
    public class GetInventoryOperationItemsInfoInput
    {
        public GetInventoryOperationItemsInfoInput()
        {
            Items = new List<GetInventoryOperationItemsInfoItem>();
            
        }
        public string Token { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string Currency { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public bool? IsRateFixed { get; set; }
        public double? Rate { get; set; }
        public string CostCentreName { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string SalePriceType { get; set; }
        public int? OA_SalePriceTypesID { get; set; }
        public List<GetInventoryOperationItemsInfoItem> Items { get; set; }
    }
}
