/*
 * Request body for adding a cost centre group with a name and a comment.
 */
namespace OAWebAPI.Models
{
    public class CostCentreGroupAdd
    {
        public string Token { get; set; } = "";

        public string? Name { get; set; }

        public string? Comment { get; set; }
    }
}
