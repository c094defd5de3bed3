/*
 * Wraps a single OA_TransactionsID, which is 0 when not set.
 */
namespace OAWebAPI.Models
{
    public class RelatedTransaction
    {
        public int OA_TransactionsID {  get; set; }
    }
}
