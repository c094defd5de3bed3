/*
 * Request body for item details of a write-off from one cost centre, given by name or id, with a
 * document date and an item list that starts empty.
 */
namespace OAWebAPI.Models
{
    public class GetWriteOffOperationItemsInfoInput
    {
        public GetWriteOffOperationItemsInfoInput()
        {
            Items = new List<GetWriteOffOperationItemsInfoItem>();
            
        }
        public string Token { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string CostCentre { get; set; }
        public int? OA_CostCentreID { get; set; }
        public List<GetWriteOffOperationItemsInfoItem> Items { get; set; }
    }
}
