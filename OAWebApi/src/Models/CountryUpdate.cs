/*
 * Request body for editing a country picked by OA_CountryID; NumericCode arrives as a string.
 */
namespace OAWebAPI.Models
{
    public class CountryUpdate
    {
        public string Token { get; set; } = "";

        public int OA_CountryID { get; set; }

        public string? CountryCode { get; set; }

        public string? Name { get; set; }

        public string? NumericCode { get; set; }
    }
}
