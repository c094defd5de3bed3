/*
 * Request body for adding a country with its code, name and numeric code, all sent as text.
 */
namespace OAWebAPI.Models
{
    public class CountryAdd
    {
        public string Token { get; set; } = "";

        public string? CountryCode { get; set; }

        public string? Name { get; set; }

        public string? NumericCode { get; set; }
    }
}
