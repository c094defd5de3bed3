/*
 * Request body naming a currency to delete by OA_CurrenciesID.
 */
namespace OAWebAPI.Models
{
    public class CurrencyDelete
    {
        public string Token { get; set; } = "";

        public int OA_CurrenciesID { get; set; }
    }
}
