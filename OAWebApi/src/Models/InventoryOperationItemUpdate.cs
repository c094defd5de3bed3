/*
 * One line of an inventory update: OA_ManagerialEntriesID is a plain int that reads 0 when
 * omitted, DeleteRow is an optional flag, and the remaining fields match
 * InventoryOperationItemAdd.
 */
namespace OAWebAPI.Models
{
    public class InventoryOperationItemUpdate
    {
        public InventoryOperationItemUpdate()
        {
            
        }
        public int OA_ManagerialEntriesID { get; set; }
        public bool? DeleteRow { get; set; }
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
