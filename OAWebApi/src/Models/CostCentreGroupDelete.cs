/*
 * Request body naming a cost centre group to delete by its ID.
 */
namespace OAWebAPI.Models
{
    public class CostCentreGroupDelete
    {
        public string Token { get; set; } = "";

        public int OA_CostCentreGroupID { get; set; }
    }
}
