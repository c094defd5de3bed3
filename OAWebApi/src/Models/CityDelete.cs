/*
 * Request body naming a city to delete by OA_CityID, with the token.
 */
namespace OAWebAPI.Models
{
    public class CityDelete
    {
        public string Token { get; set; } = "";

        public int OA_CityID { get; set; }
    }
}
