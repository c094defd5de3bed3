/*
 * A cost unit as listed. ParentID is non-nullable, so a missing parent reads as 0.
 */
namespace OAWebAPI.Models
{
    public class CostUnitListItem
    {
        public int OA_CostUnitID { get; set; }

        public string Comment { get; set; } = "";

        public string Name { get; set; } = "";

        public int ParentID { get; set; }
    }
}
