/*
 * Request body for item details of a transfer between cost centres: source by CostCentreFrom or
 * OA_CostCentreID, destination by CostCentreTo or ToOA_CostCentreID. Items starts empty.
 */
namespace OAWebAPI.Models
{
    public class GetTransferOperationItemsInfoInput
    {
        public GetTransferOperationItemsInfoInput()
        {
            Items = new List<GetTransferOperationItemsInfoItem>();
            
        }
        public string Token { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string CostCentreFrom { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string CostCentreTo { get; set; }
        public int? ToOA_CostCentreID { get; set; }
        public List<GetTransferOperationItemsInfoItem> Items { get; set; }
    }
}
