/*
 * One write-off line: item id, quantity and unit, with no price.
 */
namespace OAWebAPI.Models
{
    public class GetWriteOffOperationItemsInfoItem
    {
        public int? OA_ItemsID { get; set; }
        public double? Quantity { get; set; }
        public string Unit { get; set; }
        public int? OA_StockUnitsID { get; set; }
    }
}
