/*
 * Request body for editing a cost unit picked by OA_CostUnitID; name, comment and parent ID are
 * nullable.
 */
namespace OAWebAPI.Models
{
    public class CostUnitUpdate
    {
        public string Token { get; set; } = "";

        public int OA_CostUnitID { get; set; }

        public string? Comment { get; set; }

        public string? Name { get; set; }

        public int? ParentID { get; set; }
    }
}
