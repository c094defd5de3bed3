/*
 * Request body for adding a vehicle: a token plus number, mark, trailer and comment text, with no
 * vehicle id.
 */
namespace OAWebAPI.Models
{
    public class VehicleAdd
    {
        public string Token { get; set; }
        public string Number { get; set; }
        public string Mark { get; set; }
        public string Trailer { get; set; }
        public string Comment { get; set; }

        public VehicleAdd()
        {
         
            Token = "";
        }
    }
}
