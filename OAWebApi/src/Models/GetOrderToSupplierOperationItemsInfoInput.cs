/*
 * Request body for item details of an order to a supplier, with document date, currency, optional
 * fixed rate and cost centre by name or id; it has no buyer or receiver field. Items starts empty.
 */
namespace OAWebAPI.Models
{
    public class GetOrderToSupplierOperationItemsInfoInput
    {
        public GetOrderToSupplierOperationItemsInfoInput()
        {
            Items = new List<GetOrderToSupplierOperationItemsInfoItem>();
            
        }
        public string Token { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string Currency { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public bool? IsRateFixed { get; set; }
        public double? Rate { get; set; }
        public string CostCentreName { get; set; }
        public int? OA_CostCentreID { get; set; }
        public List<GetOrderToSupplierOperationItemsInfoItem> Items { get; set; }
    }
}
