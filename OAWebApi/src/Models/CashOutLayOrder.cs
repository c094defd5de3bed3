/*
 * Request body naming one cash outlay order by transaction ID, with the caller's token.
 */
namespace OAWebAPI.Models
{
    public class CashOutLayOrder
    {
        public string Token { get; set; } = "";

        public int OA_TransactionsID { get; set; }
    }
}
