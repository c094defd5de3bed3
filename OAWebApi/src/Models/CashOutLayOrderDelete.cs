/*
 * Request body naming a cash outlay order to delete. Its Token starts as null, not an empty
 * string.
 */
namespace OAWebAPI.Models
{
    public class CashOutLayOrderDelete
    {
        public string? Token { get; set; }

        public int OA_TransactionsID { get; set; }
    }
}
