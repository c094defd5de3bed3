/*
 * Request body naming one cash income order by its transaction ID, with the caller's token.
 */
namespace OAWebAPI.Models
{
    public class CashIncomeOrder
    {
        public string Token { get; set; } = "";

        public int OA_TransactionsID { get; set; }
    }
}
