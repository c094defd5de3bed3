/*
 * A cost centre group as listed; its name and comment default to empty strings.
 */
namespace OAWebAPI.Models
{
    public class CostCentreGroupListItem
    {
        public int OA_CostCentreGroupID { get; set; }

        public string Name { get; set; } = "";

        public string Comment { get; set; } = "";
    }
}
