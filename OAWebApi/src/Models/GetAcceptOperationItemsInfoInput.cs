/*
 * Request body for item details of an accept operation: document date, currency by name or id,
 * optional fixed rate, cost centre by name or id, and item lines. Items starts as an empty list;
 * Token starts null.
 */
namespace OAWebAPI.Models
{
    public class GetAcceptOperationItemsInfoInput
    {
        public GetAcceptOperationItemsInfoInput()
        {
            Items = new List<GetAcceptOperationItemsInfoItem>();
            
        }
        public string Token { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string Currency { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public bool? IsRateFixed { get; set; }
        public double? Rate { get; set; }
        public string CostCentreName { get; set; }
        public int? OA_CostCentreID { get; set; }
        public List<GetAcceptOperationItemsInfoItem> Items { get; set; }
    }
}
