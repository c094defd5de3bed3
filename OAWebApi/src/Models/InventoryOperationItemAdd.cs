/*
 * One counted line for a new inventory operation: inventory number, item, actual stock balance
 * with its unit by name or id, an optional per-line cost centre and a comment.
 */
namespace OAWebAPI.Models
{
    public class InventoryOperationItemAdd
    {
        public InventoryOperationItemAdd()
        {
            
        }
        public string InventoryNumber { get; set; }
        public int? OA_ItemsID { get; set; }
        public double? ActualStockBalance { get; set; }
        public string ActualStockBalanceUnit { get; set; }
        public int? OA_StockUnitsIDActualStockUnit { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string CostCentre { get; set; }
        public string Comment { get; set; }
    }
}
