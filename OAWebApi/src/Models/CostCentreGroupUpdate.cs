/*
 * Request body for editing a cost centre group picked by OA_CostCentreGroupID, with nullable name
 * and comment.
 */
namespace OAWebAPI.Models
{
    public class CostCentreGroupUpdate
    {
        public string Token { get; set; } = "";

        public int OA_CostCentreGroupID { get; set; }

        public string? Name { get; set; }

        public string? Comment { get; set; }
    }
}
