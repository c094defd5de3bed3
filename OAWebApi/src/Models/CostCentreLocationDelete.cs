/*
 * Request body for deleting one cost centre location by id; Token starts empty.
 */
namespace OAWebAPI.Models
{
    public class CostCentreLocationDelete
    {
        public CostCentreLocationDelete()
        {
            Token = "";
            
        }
        public string Token { get; set; }

        public int OA_CostCentreLocationsID { get; set; }
    }
}
