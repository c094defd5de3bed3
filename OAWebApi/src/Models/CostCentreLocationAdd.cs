/*
 * Request body for adding a cost centre location; Token starts as an empty string, the other
 * fields null.
 */
namespace OAWebAPI.Models
{
    public class CostCentreLocationAdd
    {
        public CostCentreLocationAdd()
        {
            Token = "";
            
        }
        public string Token { get; set; }

        public string CostCentre { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string Location { get; set; }
        public string Comment { get; set; }
    }
}
