/*
 * Request body for editing a city. OA_CityID picks the city and the nullable fields carry the new
 * values.
 */
namespace OAWebAPI.Models
{
    public class CityUpdate
    {
        public string Token { get; set; } = "";

        public int OA_CityID { get; set; }

        public string? Name { get; set; }

        public int? OA_CountryID { get; set; }

        public string? CountryName { get; set; }
    }
}
