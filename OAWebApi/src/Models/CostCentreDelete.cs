/*
 * Request body naming a cost centre to delete by OA_CostCentreID.
 */
namespace OAWebAPI.Models
{
    public class CostCentreDelete
    {
        public string Token { get; set; } = "";

        public int OA_CostCentreID { get; set; }
    }
}
