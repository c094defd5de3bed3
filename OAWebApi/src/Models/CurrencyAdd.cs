/*
 * Request body for adding a currency with Currency_, a name and an image string.
 */
namespace OAWebAPI.Models
{
    public class CurrencyAdd
    {
        public string Token { get; set; } = "";

        public string? Currency_ { get; set; }

        public string? Name { get; set; }

        public string? ImageString { get; set; }
    }
}
