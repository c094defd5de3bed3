/*
 * Request body naming a cost unit to delete by OA_CostUnitID.
 */
namespace OAWebAPI.Models
{
    public class CostUnitDelete
    {
        public string Token { get; set; } = "";

        public int OA_CostUnitID { get; set; }
    }
}
