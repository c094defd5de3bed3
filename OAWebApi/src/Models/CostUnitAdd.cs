/*
 * Request body for adding a cost unit with a name, a comment and an optional parent ID.
 */
namespace OAWebAPI.Models
{
    public class CostUnitAdd
    {
        public string Token { get; set; } = "";

        public string? Comment { get; set; }

        public string? Name { get; set; }

        public int? ParentID { get; set; }
    }
}
