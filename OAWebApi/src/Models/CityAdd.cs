/*
 * Request body for adding a city with its name and its country, given both by ID and by name.
 */
namespace OAWebAPI.Models
{
    public class CityAdd
    {
        public string Token { get; set; } = "";

        public string? Name { get; set; }

        public int? OA_CountryID { get; set; }

        public string? CountryName { get; set; }
    }
}
