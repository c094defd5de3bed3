/*
 * A cost driver as listed; text fields default to empty strings and OA_ItemsID to 0.
 */
namespace OAWebAPI.Models
{
    public class CostDriverListItem
    {
        public int OA_CostDriverID { get; set; }

        public string Code { get; set; } = "";

        public string Description { get; set; } = "";

        public string Name { get; set; } = "";

        public int OA_ItemsID { get; set; }
    }
}
