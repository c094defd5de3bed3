/*
 * Request body for changing the inventory operation named by OA_TransactionsID. It repeats the add
 * request's header fields and adds an optional ClearItems flag. Its lines are
 * InventoryOperationItemUpdate records, each carrying OA_ManagerialEntriesID and an optional
 * DeleteRow flag. Token starts empty and the item list starts empty, and the finalizer only drops
 * the list reference.
 */
namespace OAWebAPI.Models
{
    public class InventoryOperationInputUpdate
    {
        public InventoryOperationInputUpdate()
        {
            Token = "";
            InventoryOperationItems = new List<InventoryOperationItemUpdate>();
        }
        ~InventoryOperationInputUpdate()
        {
            InventoryOperationItems = null;
        }
        public string Token { get; set; }

        public int OA_TransactionsID { get; set; }
        public string CostCentre { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string TransactionDocumentNumber { get; set; }
        public DateTime? OrderDate { get; set; }
        public string OrderNumber { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_StatusID { get; set; }
        public string Status { get; set; }
        public int? OA_SalePriceTypesID { get; set; }
        public string SalePriceType { get; set; }
        public bool? CreateAccountingEntries { get; set; }
        public bool? ClearItems { get; set; }
        public List<InventoryOperationItemUpdate> InventoryOperationItems { get; set; }
    }
}
