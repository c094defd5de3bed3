/*
 * One supply line; unlike the other item info lines it can name the item by ItemCode as well as by
 * OA_ItemsID.
 */
namespace OAWebAPI.Models
{
    public class GetSupplyOperationItemsInfoItem
    {
        public int? OA_ItemsID { get; set; }
        public string ItemCode { get; set; }
        public double? Quantity { get; set; }
        public double? Price { get; set; }
        public string Unit { get; set; }
        public int? OA_StockUnitsID { get; set; }
    }
}
