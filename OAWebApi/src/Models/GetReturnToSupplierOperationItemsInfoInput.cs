/*
 * Request body for item details of a return to a supplier, holding date, currency, optional fixed
 * rate and cost centre by name or id. Items starts empty; Token and the other fields start null.
 */
namespace OAWebAPI.Models
{
    public class GetReturnToSupplierOperationItemsInfoInput
    {
        public GetReturnToSupplierOperationItemsInfoInput()
        {
            Items = new List<GetReturnToSupplierOperationItemsInfoItem>();
        }
        public string Token { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string Currency { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public bool? IsRateFixed { get; set; }
        public double? Rate { get; set; }
        public string CostCentreName { get; set; }
        public int? OA_CostCentreID { get; set; }
        public List<GetReturnToSupplierOperationItemsInfoItem> Items { get; set; }
    }
}
