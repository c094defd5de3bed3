/*
 * Request body naming one vehicle by id, together with the user's token.
 */
namespace OAWebAPI.Models
{
    public class VehicleDelete
    {
        public string Token { get; set; }
        public int OA_VehiclesID { get; set; }

        public VehicleDelete()
        {
            Token = "";
        }
    }
}
