/*
 * Request body for deleting an inventory operation by OA_TransactionsID; Token starts null, unlike
 * the add and update requests.
 */
namespace OAWebAPI.Models
{
    public class InventoryOperationInputDelete
    {
        public InventoryOperationInputDelete()
        {
            
        }
        public string Token { get; set; }

        public int OA_TransactionsID { get; set; }
    }
}
