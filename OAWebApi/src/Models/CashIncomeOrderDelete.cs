/*
 * Request body naming the cash income order to delete by transaction ID, with the token.
 */
namespace OAWebAPI.Models
{
    public class CashIncomeOrderDelete
    {
        public string Token { get; set; } = "";

        public int OA_TransactionsID { get; set; }
    }
}
