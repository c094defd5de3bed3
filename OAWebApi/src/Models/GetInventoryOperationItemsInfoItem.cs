/*
 * One inventory line: inventory number, item id, counted actual stock balance, price, and the
 * balance's unit by name or id.
 */
namespace OAWebAPI.Models
{
    public class GetInventoryOperationItemsInfoItem
    {
        public string InventoryNumber { get; set; }
        public int? OA_ItemsID { get; set; }
        public double? ActualStockBalance { get; set; }
        public double? Price { get; set; }
        public string ActualStockBalanceUnit { get; set; }
        public int? OA_StockUnitsIDActualStockUnit { get; set; }
    }
}
