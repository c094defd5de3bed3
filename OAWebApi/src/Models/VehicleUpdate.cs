/*
 * Request body to change a vehicle: a token, the vehicle's id, and new number, mark, trailer and
 * comment values.
 */
namespace OAWebAPI.Models
{
    public class VehicleUpdate
    {
        public string Token { get; set; }
        public int OA_VehiclesID { get; set; }
        public string Number { get; set; }
        public string Mark { get; set; }
        public string Trailer { get; set; }
        public string Comment { get; set; }

        public VehicleUpdate()
        {
            Token = "";
        }
    }
}
