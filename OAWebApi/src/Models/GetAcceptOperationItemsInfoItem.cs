/*
 * One accept operation line; every field is nullable and starts null.
 */
namespace OAWebAPI.Models
{
    public class GetAcceptOperationItemsInfoItem
    {
        public int? OA_ItemsID { get; set; }
        public double? Quantity { get; set; }
        public double? Price { get; set; }
        public string Unit { get; set; }
        public int? OA_StockUnitsID { get; set; }
    }
}
