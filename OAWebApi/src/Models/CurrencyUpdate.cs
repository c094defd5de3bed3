/*
 * Request body for editing a currency picked by OA_CurrenciesID, with a nullable Currency_, name
 * and image string.
 */
namespace OAWebAPI.Models
{
    public class CurrencyUpdate
    {
        public string Token { get; set; } = "";

        public int OA_CurrenciesID { get; set; }

        public string? Currency_ { get; set; }

        public string? Name { get; set; }

        public string? ImageString { get; set; }
    }
}
