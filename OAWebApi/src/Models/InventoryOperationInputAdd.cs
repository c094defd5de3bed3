/*
 * Request body for creating an inventory operation. The header holds cost centre, document
 * comment, document number and date, order number and date, status and sale price type by name or
 * id, and an optional CreateAccountingEntries flag. The counted lines follow in
 * InventoryOperationItems. Token starts empty and the item list starts empty.
 */
namespace OAWebAPI.Models
{
    public class InventoryOperationInputAdd
    {
        public InventoryOperationInputAdd()
        {
            Token = "";
            InventoryOperationItems = new List<InventoryOperationItemAdd>();
        }
        /// <summary>
        /// Only sets the list reference to null.
        /// </summary>
        ~InventoryOperationInputAdd()
        {
            InventoryOperationItems = null;
        }

        public string Token { get; set; }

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
        public List<InventoryOperationItemAdd> InventoryOperationItems { get; set; }
        
    }
}
