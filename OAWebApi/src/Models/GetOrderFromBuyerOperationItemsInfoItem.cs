/*
 * One ordered line with item id, quantity and price, the unit given by name or OA_StockUnitsID.
 */
namespace OAWebAPI.Models
{
    public class GetOrderFromBuyerOperationItemsInfoItem
    {
        public int? OA_ItemsID { get; set; }
        public double? Quantity { get; set; }
        public double? Price { get; set; }
        public string Unit { get; set; }
        public int? OA_StockUnitsID { get; set; }
    }
}
