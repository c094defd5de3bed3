/*
 * Request body for updating the cost centre location named by OA_CostCentreLocationsID; Token
 * starts empty, that id at zero.
 */
namespace OAWebAPI.Models
{
    public class CostCentreLocationUpdate
    {
        public CostCentreLocationUpdate()
        {
            Token = "";
            
        }
        public string Token { get; set; }

        public int OA_CostCentreLocationsID { get; set; }
        public string CostCentre { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string Location { get; set; }
        public string Comment { get; set; }
    }
}
