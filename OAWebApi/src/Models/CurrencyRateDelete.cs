/*
 * Request body naming a currency rate to delete by OA_RatesID.
 */
namespace OAWebAPI.Models
{
    public class CurrencyRateDelete
    {
        public string Token { get; set; } = "";

        public int OA_RatesID { get; set; }
    }
}
