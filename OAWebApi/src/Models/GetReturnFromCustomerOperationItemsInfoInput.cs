/*
 * Request body for item details of a return from a customer; it has the same fields as the
 * proforma invoice request, naming the customer through ReceiverCode or ReceiverID and pricing
 * through a sale price type. Items starts as an empty list and the other fields start null.
 */
namespace OAWebAPI.Models
{
    public class GetReturnFromCustomerOperationItemsInfoInput
    {
        public GetReturnFromCustomerOperationItemsInfoInput()
        {
            Items = new List<GetReturnFromCustomerOperationItemsInfoItem>();
            
        }
        public string Token { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string Currency { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public bool? IsRateFixed { get; set; }
        public double? Rate { get; set; }
        public string CostCentreName { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string ReceiverCode { get; set; }
        public int? ReceiverID { get; set; }
        public string SalePriceType { get; set; }
        public int? OA_SalePriceTypesID { get; set; }
        public List<GetReturnFromCustomerOperationItemsInfoItem> Items { get; set; }
    }
}
